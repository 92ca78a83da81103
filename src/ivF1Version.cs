/*
 * A four-part version number with a beta flag and value equality. GetCompatibility grades the
 * difference between two versions into a level, and into a sublevel that names which side should
 * change.
 */
namespace ivF1
{
  public struct ivF1Version
  {
    public int AA;
    public int BB;
    public int CC;
    public int DD;
    public bool IsBeta;

    public ivF1Version(int AA, int BB, int CC, int DD, bool IsBeta)
    {
      this.AA = AA;
      this.BB = BB;
      this.CC = CC;
      this.DD = DD;
      this.IsBeta = IsBeta;
    }
    public ivF1Version(int AA, int BB, int CC, int DD)
      : this(AA, BB, CC, DD, false)
    {
    }
    public ivF1Version(int AA, int BB)
      : this(AA, BB, 0, 0, false)
    {
    }

    public override string ToString()
    {
      return string.Format("{0}.{1}.{2}.{3} {4}", AA, BB, CC, DD, IsBeta ? "BETA" : string.Empty);
    }
    public override bool Equals(object obj)
    {
      if (obj == null || !obj.GetType().IsAssignableFrom(typeof(ivF1Version))) return false;

      var b = (ivF1Version)obj;

      // Equality needs all four parts and the beta flag to match.
      return (AA == b.AA && BB == b.BB && CC == b.CC && DD == b.DD && IsBeta == b.IsBeta);
    }
    public override int GetHashCode()
    {
      // XOR of the field hashes, so versions that are equal under Equals always hash alike.
      return AA.GetHashCode() ^ BB.GetHashCode() ^ CC.GetHashCode() ^ DD.GetHashCode() ^ IsBeta.GetHashCode();
    }
    /// <summary>
    /// Fields are compared from most to least significant, and the first difference decides the
    /// result. A different AA means Incompatible; BB, or CC and DD when their flags are set, mean
    /// LackOfFunctionality. The sublevel is MustHupdateLowLevel when highLevel is larger and
    /// MustUpdateHighLevel when it is smaller. IsBeta is ignored.
    /// </summary>
    public static ivF1VersionCompatibility GetCompatibility(ivF1Version highLevel, ivF1Version lowLevel, bool considerCC, bool considerDD)
    {
      if (highLevel.AA > lowLevel.AA)
      {
        return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Incompatible, ivF1CompatibilitySublevel.MustHupdateLowLevel);
      }
      if (highLevel.AA < lowLevel.AA)
      {
        return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Incompatible, ivF1CompatibilitySublevel.MustUpdateHighLevel);
      }

      if (highLevel.BB > lowLevel.BB)
      {
        return new ivF1VersionCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, ivF1CompatibilitySublevel.MustHupdateLowLevel);
      }
      if (highLevel.BB < lowLevel.BB)
      {
        return new ivF1VersionCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, ivF1CompatibilitySublevel.MustUpdateHighLevel);
      }

      if (considerCC)
      {
        if (highLevel.CC > lowLevel.CC)
        {
          return new ivF1VersionCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, ivF1CompatibilitySublevel.MustHupdateLowLevel);
        }
        if (highLevel.CC < lowLevel.CC)
        {
          return new ivF1VersionCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, ivF1CompatibilitySublevel.MustUpdateHighLevel);
        }
      }

      if (considerDD)
      {
        if (highLevel.DD > lowLevel.DD)
        {
          return new ivF1VersionCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, ivF1CompatibilitySublevel.MustHupdateLowLevel);
        }
        if (highLevel.DD < lowLevel.DD)
        {
          return new ivF1VersionCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, ivF1CompatibilitySublevel.MustUpdateHighLevel);
        }
      }
      
      // Reached only when AA and BB match, along with any part whose flag is set.
      return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Compatible, ivF1CompatibilitySublevel.None);
    }
  }
}
