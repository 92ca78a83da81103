/*
 * Holds one probe's assignment on a phased-array module: an id, the channel pin range it occupies
 * and the probe definition. It compares by value over all three, and Clone returns a new instance
 * carrying the same three values.
 */
using System;
using ivCommands;
using ivKernel;
using mutKernel;
using mutApplication;
using System.Windows.Forms;
using WivF1;

namespace ivF1
{
  public class ivF1ArrayProbe : ICloneable
  {
    public int ProbeId
    { get; set; }
    public ivDataScan.ivDataPhasedArrayChannelRange PinRange
    { get; set; }
    public mutProbe Probe
    { get; set; }

    /// <summary>
    /// Two instances are equal only when id, pin range and probe all match; Probe is compared with
    /// object.Equals, so two null probes count as equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      ivF1ArrayProbe right = obj as ivF1ArrayProbe;
      if (right == null)
      {
        return false;
      }
      
      if(ProbeId != right.ProbeId)
        return false;

      if (!PinRange.Equals(right.PinRange))
        return false;

      if (!object.Equals(Probe, right.Probe))
        return false;

      return true;
    }

    public override int GetHashCode()
    {
      return (ProbeId.GetHashCode() ^ PinRange.GetHashCode() ^ (Probe == null ? 0 : Probe.GetHashCode()));
    }
    
    public object Clone()
    {
      ivF1ArrayProbe probe = new ivF1ArrayProbe
      {
        PinRange = this.PinRange,
        ProbeId = this.ProbeId,
        Probe = this.Probe
      };

      return probe;
    }
  }

}
