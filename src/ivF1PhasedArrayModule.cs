/*
 * Tracks the probes attached to a phased-array module and checks pin use against its channel
 * count. GetCurrentPinStatus builds a per-pin map from the Probes list, which
 * CheckAreThereFreePins and IsRangeAvailable then query. The two scan checks test a scan's
 * transmit or receive range, taken for the module's aperture size, against the channel bounds.
 */
using mutKernel;
using System.Collections.Generic;
using System;
using ivKernel;

namespace ivF1
{
  public abstract class ivF1PhasedArrayModule : ivF1Module
  {
    protected List<ivF1ArrayProbe> m_probes;
    public List<ivF1ArrayProbe> Probes
    {
      get { return m_probes; }
    }
    public abstract int NumberOfChannels
    {
      get;
    }
    public abstract int ApertureSize
    {
      get;
    }

    protected ivF1PhasedArrayModule(ivF1Driver driver)
      : base(driver)
    {
      
    }

    protected ivF1PhasedArrayModule(WivF1.WivF1Module wrapper) : base(wrapper)
    {

    }

    protected ivF1PhasedArrayModule(ivF1Module right)
      : base(right)
    {
    }

   


    /// <summary>
    /// Swaps a probe in place so its list position is kept; IndexOf finds oldProbe through
    /// ivF1ArrayProbe.Equals, not by reference.
    /// </summary>
    public void ReplaceProbe(ivF1ArrayProbe oldProbe, ivF1ArrayProbe newProbe)
    {
      int index = Probes.IndexOf(oldProbe);
      if (index == -1)
        throw new ArgumentException("oldProbe does no exists");

      Probes[index] = newProbe;
    }
    
    /// <summary>
    /// An entry of pinIsUsed ends true for a free pin: every pin starts true, and each 0-based
    /// element from FirstElement to LastElement of every other probe is set false. excludedProbe is
    /// skipped by reference, and a null excludedProbe skips none.
    /// </summary>
    private bool[] GetCurrentPinStatus(ivF1ArrayProbe excludedProbe)
    {
      bool[] pinIsUsed = new bool[NumberOfChannels];
      for (int pin = 0; pin < pinIsUsed.Length; pin++)
      {
        pinIsUsed[pin] = true;
      }
      foreach (var probe in Probes)
      {

        if (probe == excludedProbe)
          continue;

        var pinRange = probe.PinRange;
        for (int element = pinRange.FirstElement; element <= probe.PinRange.LastElement; element++)
        {
          pinIsUsed[element] = false;
        }
      }
      return pinIsUsed;
    }

    public bool CheckAreThereFreePins()
    {
      bool[] pinIsUsed = GetCurrentPinStatus(null);
      return (Array.Exists<bool>(pinIsUsed, delegate(bool b)
      {
        return b;
      }));
    }

    public bool IsRangeAvailable(int from, int to, ivF1ArrayProbe excludedProbe)
    {
      bool[] pinIsUsed = GetCurrentPinStatus(excludedProbe);
      // from and to are 1-based and inclusive: from 3 and to 5 checks indexes 2, 3 and 4.
      for (int pin = from - 1; pin < to; pin++)
      {
        if (!pinIsUsed[pin])
        {
          return false;
        }
      }
      return true;
    }


    /// <summary>
    /// Valid when the transmit range for ApertureSize lies within 0 to NumberOfChannels - 1; with
    /// 64 channels, a maximum element of 64 fails.
    /// </summary>
    public bool CheckValidScanTx(ivDataScan scan)
    {
      ivDataScan.ivDataPhasedArrayChannelRange chPinRange = scan.GetTxChannelRange(ApertureSize, true);

      if (chPinRange.GetMinElement() < 0)
      {
        return false;
      }
      if (chPinRange.GetMaxElement() >= NumberOfChannels)
      {
        return false;
      }
      return true;
    }

    public bool CheckValidScanRx(ivDataScan scan)
    {
      ivDataScan.ivDataPhasedArrayChannelRange chPinRange = scan.GetRxChannelRange(ApertureSize, true);

      if (chPinRange.GetMinElement() < 0)
      {
        return false;
      }
      if (chPinRange.GetMaxElement() >= NumberOfChannels)
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Collects every probe whose pin range contains the given range; an empty list means none
    /// does.
    /// </summary>
    public List<ivF1ArrayProbe> FindProbeInRange(ivDataScan.ivDataPhasedArrayChannelRange range)
    {
      List<ivF1ArrayProbe> probes = new List<ivF1ArrayProbe>();
      foreach (var probe in Probes)
      {
        if(probe.PinRange.Contains(range))
          probes.Add(probe);
      }
      return probes;
    }
  }
}
