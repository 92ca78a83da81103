/*
 * Handles interpreted commands for FPR-HF1 receiver settings. Each handler reads or writes fields
 * of a physical channel's ivSettingFPRHF1 object, and setters then push the change to hardware
 * through a matching ProgramSettingFPRHF1 call on the electronic system given to the constructor.
 * Setters turn values in the channel's sound-path or amplitude unit into stored integer sample
 * counts or percents, mostly through shot 0's receive focal law, and getters run the same scaling
 * backwards. A set-then-get pair therefore returns the value after rounding. Acquisition,
 * interface-gate and raw A-scan windows are also copied to the other channels when the acquisition
 * manager's ApplyToAllChannels flag is set.
 */
using System;
using ivCommands.Logic.Utils;
using ivF1Commands.Entities;
using mutKernel;
using WivF1;

namespace ivF1.CommandServer
{
  /// <summary>
  /// Overrides the abstract processor's command hooks for channels whose receive setting is an
  /// ivSettingFPRHF1. Each handler casts SettingRX explicitly, so a channel carrying another
  /// non-null setting type makes that cast throw InvalidCastException instead of returning an error
  /// code.
  /// </summary>
  internal class ivF1FPRHF1CommandProcessor : ivF1AbstractCommandProcessor
  {
    /// <summary>
    /// Keeps the system whose PhysicalChannels, AcquisitionManager, F1Configuration and Program
    /// methods every handler below uses. Nothing is cached, so each command sees whatever channel
    /// and setting state that object holds when it runs.
    /// </summary>
    public ivF1FPRHF1CommandProcessor(ivF1 electronic_system)
    {
      m_electronic_system = electronic_system;
    }

    #region Overridden methods. Processing of FPR-HF1 commands after interpreting.
    /// <summary>
    /// Stores the gain in tenths. Negative input becomes 0 and the rest is multiplied by 10 and
    /// rounded up, so 12.34 is stored as 124 and GetAnalogGain later reports 12.4. The hardware
    /// sees the change only through the ProgramSettingFPRHF1Gain call that follows.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetAnalogGain(ivF1RequestObjectChannel channel, double gain)
    {
      // The channel index must lie in 0..PhysicalChannels.Count-1, so with an empty channel list
      // every index fails. The same check opens every channel-based handler in this class and
      // returns before any setting is touched.
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      // The list entry must be an ivF1PhysicalChannel. Its SettingRX is what all later reads and
      // writes in the handler work on.
      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if (gain < 0)
        gain = 0;

      // Math.Ceiling rounds any fraction up, so 0.01 becomes 1. The clamp above guarantees the
      // uint cast only ever sees a value of 0 or more.
      setting.Gain = (uint)Math.Ceiling(gain * 10.0);
      m_electronic_system.ProgramSettingFPRHF1Gain(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the last stored gain, not a hardware read-back.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetAnalogGain(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      // Reverses the tenths scaling, so a stored 124 reads back as 12.4 and a stored 0 as 0.0.
      double gain = setting.Gain / 10.0;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, gain);
    }

    /// <summary>
    /// Sets the receiver signal mode from a plain integer coming from the command layer.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetWaveform(ivF1RequestObjectChannel channel, int waveType)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      // Accepts 0 up to one less than the number of values WF1_FPRHF1_SIGNAL_MODE declares. The
      // integer is then cast straight to the enum, so this range matches real members only while
      // those values run 0, 1, 2 without gaps.
      if ((waveType < 0) || (waveType >= Enum.GetValues(typeof(WF1_FPRHF1_SIGNAL_MODE)).Length))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      // The enum field is written first and ProgramSettingFPRHF1SignalMode then sends the whole
      // updated setting for this channel.
      setting.SignalMode = (WF1_FPRHF1_SIGNAL_MODE)waveType;
      m_electronic_system.ProgramSettingFPRHF1SignalMode(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the mode as the same integer form SetWaveform accepts, so the value can be sent back
    /// unchanged.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, int> GetWaveform(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      int waveType = (int)setting.SignalMode;

      return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.None, waveType);
    }

    /// <summary>
    /// Turns a post-trigger value in the channel's sound-path unit into the stored hardware count.
    /// The steps are: convert it to samples with the RAW channel of shot 0's receive focal law,
    /// clamp negatives to 0, scale it, and round it up.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetPosttrigger(ivF1RequestObjectChannel channel, double postTrigger)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      // Only shot 0's receive focal law supplies the unit conversions here, so its RAW channel
      // settings decide how every post-trigger value is interpreted.
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      // ConvertUnitToSample works in the RAW channel's own sample rate. The scaling two lines down
      // moves that count onto the 2000 base figure that GetBaseSamplingFrequency reports.
      double sample = focalLawRX.ChannelRAW.ConvertUnitToSample(postTrigger, soundPathUnit, null);

      if (sample < 0)
        sample = 0;

      // Example: with DigitalizationFrequency 100 the factor is 20, so 3.2 samples become 64. In a
      // time unit with CurrentFactorCompression 2 this becomes 128, which Math.Ceiling leaves as
      // 128.
      sample *= 2000.0 / focalLawRX.ChannelRAW.DigitalizationFrequency;
      // The compression factor is applied only when the sound-path unit is a time unit. Other
      // units skip it, and the getter mirrors this choice.
      if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Time)
        sample *= focalLawRX.ChannelRAW.CurrentFactorCompression;

      setting.PostTrigger = (uint)Math.Ceiling(sample);
      m_electronic_system.ProgramSettingFPRHF1PostTrigger(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Undoes SetPosttrigger in the opposite order: divide by the compression factor for time
    /// units, divide by 2000 over DigitalizationFrequency, then convert back to the unit. With the
    /// numbers above, 128 becomes 64 and then 3.2 samples. Any rounding the setter did stays in the
    /// result.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetPosttrigger(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = setting.PostTrigger;

      if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Time)
        sample /= focalLawRX.ChannelRAW.CurrentFactorCompression;
      sample /= (2000.0 / focalLawRX.ChannelRAW.DigitalizationFrequency);

      double postTrigger = focalLawRX.ChannelRAW.ConvertSampleToUnit(sample, soundPathUnit, null);

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, postTrigger);
    }

    /// <summary>
    /// Moves the acquisition A-scan window so it starts at the given delay while keeping its
    /// length. The delay is converted with the FW channel and clamped to 0..32766 samples. If the
    /// shifted window would end past 32767, it is pinned so that its end is exactly 32767 instead.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double delay)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      // Only shot 0 exists for this module. Any other shot number is refused before the channel's
      // setting is read.
      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      // The acquisition window uses the FW channel for conversion, unlike the post-trigger and
      // interface-gate handlers, which use the RAW channel with extra scaling.
      double sample = focalLawRX.ChannelFW.ConvertUnitToSample(delay, soundPathUnit, null);

      if (sample < 0)
        sample = 0;

      if (sample > 32766)
        sample = 32766;

      // The window length counts both ends, so Start 100 and End 599 give 500 samples.
      uint sampleSize = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
      uint sampleEnd = (uint)sample + sampleSize - 1;

      // Example: a length of 500 and a sample of 32500 give an end of 32999. The window then
      // becomes 32268..32767. A sample of 1000 would give 1000..1499 instead.
      if (sampleEnd > 32767)
      {
        setting.AcqASCAN.Start = 32767 - sampleSize + 1;
        setting.AcqASCAN.End = 32767;
      }
      else
      {
        // Math.Round without a mode rounds midpoints to even, so 10.5 gives 10 and 11.5 gives 12.
        setting.AcqASCAN.Start = (uint)Math.Round(sample);
        setting.AcqASCAN.End = setting.AcqASCAN.Start + sampleSize - 1;
      }
      // Programs this channel's window first. ProgramASCANApplyToAll then copies it to the other
      // channels only when the acquisition manager asks for that.
      m_electronic_system.ProgramSettingFPRHF1FieldACQ(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramASCANApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns only the window start converted back through the FW channel. The window length is
    /// reported by GetField.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      double delay = focalLawRX.ChannelFW.ConvertSampleToUnit(setting.AcqASCAN.Start, soundPathUnit, null);

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, delay);
    }

    /// <summary>
    /// Sets the acquisition window length while keeping its start. The field is converted with the
    /// FW channel, raised to 1 sample when it is 0 or less, and rounded. End then becomes Start
    /// plus that count minus 1.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double field)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      // Without an FW channel the field cannot be converted, so the command fails with
      // InvalidSoundPath and leaves the setting untouched.
      if (focalLawRX.ChannelFW == null)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidSoundPath);

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = focalLawRX.ChannelFW.ConvertUnitToSample(field, soundPathUnit, null);

      // This lower bound catches only zero and negative counts. A small positive count such as 0.3
      // passes and can still round to 0 below.
      if (sample <= 0)
        sample = 1;
      // The sum is 0 or less only when Start is 0 and the count rounds to 0. End is then set to 0,
      // giving the one-sample window 0..0, and the unsigned "minus 1" is never computed on 0.
      // Example: Start 100 and a count of 250.4 give End 349, a 250-sample window.
      if ((Math.Round(sample) + setting.AcqASCAN.Start) > 0)
        setting.AcqASCAN.End = (uint)Math.Round(sample) + setting.AcqASCAN.Start - 1;
      else
        setting.AcqASCAN.End = 0;

      m_electronic_system.ProgramSettingFPRHF1FieldACQ(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramASCANApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reports the acquisition window length in the channel's sound-path unit. It returns 0 with
    /// InvalidSoundPath when there is no FW channel.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

      double sample = 0;
      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      if (focalLawRX.ChannelFW == null)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidSoundPath, sample);

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      // Counts both ends, the inverse of SetField, so 100..349 gives 250 samples before they are
      // converted through the FW channel.
      sample = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;
      double field = focalLawRX.ChannelFW.ConvertSampleToUnit(sample, soundPathUnit, null);

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, field);
    }

    /// <summary>
    /// Returns the fixed 2000.0 for any channel index, without the range check the other handlers
    /// make. The same constant scales the post-trigger and interface-gate values in this class.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetBaseSamplingFrequency(ivF1RequestObjectChannel channel)
    {
      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, 2000.0);
    }

    /// <summary>
    /// Stores the prescaler as a whole number: negatives become 0 and fractions round up, so 3.2
    /// gives 4. The stored prescaler also divides the post-trigger offset in the hardware gate
    /// delay handlers, so changing it shifts how existing gate starts are reported as delays.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetFrecuencyPrescaler(ivF1RequestObjectChannel channel, double frequency)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if (frequency < 0)
        frequency = 0;

      setting.FrequencyPreescaler = (uint)Math.Ceiling(frequency);
      m_electronic_system.ProgramSettingFPRHF1FrequencyPreescaler(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the stored integer as a double, with no reverse scaling.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetFrecuencyPrescaler(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, setting.FrequencyPreescaler);
    }

    /// <summary>
    /// Besides programming the gate, this flag decides whether the hardware gate delay handlers
    /// subtract and add back the post-trigger offset. Toggling it therefore changes how existing
    /// gate starts map to delays.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetInterfaceGateEnabled(ivF1RequestObjectChannel channel, bool enabled)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      setting.InterfaceGate.Enable = enabled;
      m_electronic_system.ProgramSettingFPRHF1InterfaceGate(physical_channel);

      // The interface gate is copied to every channel only when the acquisition manager's
      // ApplyToAllChannels flag is set. Otherwise only this channel changes.
      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reads the enable flag from the stored setting.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, bool> GetInterfaceGateEnabled(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      bool enabled = setting.InterfaceGate.Enable;

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, enabled);
    }

    /// <summary>
    /// Moves the interface gate start to the converted delay and keeps its width. The conversion
    /// matches SetPosttrigger: RAW samples clamped at 0, times 2000 over DigitalizationFrequency,
    /// times the compression factor for time units, rounded up.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetInterfaceGateDelay(ivF1RequestObjectChannel channel, double delay)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      // A missing RAW channel stops the command with InvalidSoundPath before anything changes.
      if (focalLawRX.ChannelRAW == null)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidSoundPath);

      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = focalLawRX.ChannelRAW.ConvertUnitToSample(delay, soundPathUnit, null);

      if (sample < 0)
        sample = 0;

      sample *= 2000.0 / focalLawRX.ChannelRAW.DigitalizationFrequency;
      if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Time)
        sample *= focalLawRX.ChannelRAW.CurrentFactorCompression;
      // The width is read before Start changes. Start 40 and End 90 give 50, so moving Start to 64
      // puts End at 114.
      uint width = setting.InterfaceGate.End - setting.InterfaceGate.Start;
      setting.InterfaceGate.Start = (uint)Math.Ceiling(sample);
      setting.InterfaceGate.End = setting.InterfaceGate.Start + width;
      m_electronic_system.ProgramSettingFPRHF1InterfaceGate(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reverses the setter's scaling on Start alone: divide by 2000 over DigitalizationFrequency,
    /// then by the compression factor for time units, then convert back to the unit.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateDelay(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      if (focalLawRX.ChannelRAW == null)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidSoundPath, 0.0);

      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = setting.InterfaceGate.Start;

      // Example: a stored start of 64 with DigitalizationFrequency 100 divides by 20 to give 3.2
      // samples before conversion.
      sample /= 2000.0 / focalLawRX.ChannelRAW.DigitalizationFrequency;
      if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Time)
        sample /= focalLawRX.ChannelRAW.CurrentFactorCompression;

      double delay = focalLawRX.ChannelRAW.ConvertSampleToUnit(sample, soundPathUnit, null);

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, delay);
    }

    /// <summary>
    /// Sets End relative to the current Start, so call SetInterfaceGateDelay first when both are
    /// changing. Otherwise the width is applied to the old start.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetInterfaceGateWidth(ivF1RequestObjectChannel channel, double width)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = focalLawRX.ChannelRAW.ConvertUnitToSample(width, soundPathUnit, null);

      // The minimum of 1 sample is applied before scaling. With a factor of 20 and no compression,
      // the smallest stored width is therefore 20 counts.
      if (sample < 1)
        sample = 1;

      sample *= 2000.0 / focalLawRX.ChannelRAW.DigitalizationFrequency;
      if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Time)
        sample *= focalLawRX.ChannelRAW.CurrentFactorCompression;
      // Example: 2.5 samples at a factor of 20 give 50, so End becomes Start + 50.
      setting.InterfaceGate.End = setting.InterfaceGate.Start + (uint)Math.Ceiling(sample);
      m_electronic_system.ProgramSettingFPRHF1InterfaceGate(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// The width here is End - Start, without the +1 used for the acquisition window. It goes back
    /// through the same scaling as the delay getter.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateWidth(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = setting.InterfaceGate.End - setting.InterfaceGate.Start;
      sample /= 2000.0 / focalLawRX.ChannelRAW.DigitalizationFrequency;
      if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Time)
        sample /= focalLawRX.ChannelRAW.CurrentFactorCompression;

      double width = focalLawRX.ChannelRAW.ConvertSampleToUnit(sample, soundPathUnit, null);

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, width);
    }

    /// <summary>
    /// Stores an integer percent for the interface gate threshold.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetInterfaceGateThreshold(ivF1RequestObjectChannel channel, double threshold)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      // Keeps the threshold in 1..100: 0 or less becomes 1, and anything above 100 becomes 100.
      if (threshold <= 0)
        threshold = 1;
      if (threshold > 100)
        threshold = 100;

      // Fractions round up, so 37.2 is stored as 38 and reads back as 38.
      setting.InterfaceGate.Threshold = (uint)Math.Ceiling(threshold);
      m_electronic_system.ProgramSettingFPRHF1InterfaceGate(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the stored integer percent as a double.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateThreshold(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, setting.InterfaceGate.Threshold);
    }

    /// <summary>
    /// Sets the interface gate polarity from a plain integer.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetInterfaceGatePolarity(ivF1RequestObjectChannel channel, int polarity)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      // Like SetWaveform, accepts 0 up to one less than the number of WF1_FPR8_GATE_POLARITY_MODE
      // values. Anything outside that range gets InvalidArguments before the setting is touched.
      if ((polarity < 0) || (polarity >= Enum.GetValues(typeof(WF1_FPR8_GATE_POLARITY_MODE)).Length))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      setting.InterfaceGate.Polarity = (WF1_FPR8_GATE_POLARITY_MODE)polarity;
      m_electronic_system.ProgramSettingFPRHF1InterfaceGate(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the polarity enum's integer value, the form the setter takes.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, int> GetInterfaceGatePolarity(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.None, (int)setting.InterfaceGate.Polarity);
    }

    /// <summary>
    /// Writes the A-scan compression flag into AcqASCAN and programs it with the ACQ compress-mode
    /// call. The window bounds are left as they are.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      setting.AcqASCAN.CompressionOn = enable;
      m_electronic_system.ProgramSettingFPRHF1ACQCompressMode(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reads back the compression flag stored in AcqASCAN.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, bool> GetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, setting.AcqASCAN.CompressionOn);
    }

    /// <summary>
    /// Stores the compression value in AcqASCAN.Preescaler. Negatives become 0 and fractions round
    /// up, so 1.5 gives 2.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double compression)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if (compression < 0)
        compression = 0;

      setting.AcqASCAN.Preescaler = (uint)Math.Ceiling(compression);
      m_electronic_system.ProgramSettingFPRHF1PreescalerACQ(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the stored prescaler integer as a double.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, setting.AcqASCAN.Preescaler);
    }

    /// <summary>
    /// Places hardware gate "gate" at a delay in the channel's sound-path unit. The delay is
    /// converted to base units with the AT channel, turned into samples, reduced by the
    /// post-trigger offset, clamped at 0 and rounded up. The gate's width is kept.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double delay)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      // The gate index must be in 0..Gates.Count-1. It is checked after the channel and shot
      // checks, so a bad channel still reports InvalidChannel first.
      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      ivF1Gate hwGate = setting.Gates[gate];
      // The post-trigger offset is zero when the interface gate is enabled. Otherwise it is the
      // stored PostTrigger, which is divided by the prescaler below. GetHWGateDelay adds the same
      // term back.
      uint outTrigger = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger;

      if (focalLawRX.ChannelAT == null)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidFocalLaw);

      // The delay is first brought to base units in the channel's sound-path unit.
      // SoundPathToSample then turns it into a sample position.
      delay = focalLawRX.ChannelAT.ConvertSoundPathToBase(delay, physical_channel.SoundPathUnit);

      // Example: PostTrigger 64 and FrequencyPreescaler 4 give an offset of 16, so a delay at
      // sample 120 is stored as 104. With the interface gate enabled it stays 120.
      double sample = focalLawRX.ChannelAT.SoundPathToSample(delay) - ((double)outTrigger / (double)setting.FrequencyPreescaler);
      if (sample < 0)
        sample = 0;

      // The width comes from the old Start and End, so a gate at 104..154 moved to 130 becomes
      // 130..180.
      int width = (int)(hwGate.End - hwGate.Start);
      hwGate.Start = (uint)Math.Ceiling(sample);
      hwGate.End = hwGate.Start + (uint)width;

      // Sends only this gate, with its index, to hardware. Other gates keep their programmed
      // values.
      m_electronic_system.ProgramSettingFPRHF1Gate(physical_channel, hwGate, gate);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns InvalidFocalLaw with 0.0 when shot 0's receive law has no AT channel. Otherwise the
    /// result depends on the current PostTrigger, FrequencyPreescaler and interface gate flag as
    /// well as the gate's own Start.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidArguments, 0.0);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      ivF1Gate hwGate = setting.Gates[gate];
      if (focalLawRX.ChannelAT == null)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidFocalLaw, 0.0);

      // The post-trigger offset the setter took away (none when the interface gate is enabled) is
      // added back, divided by the prescaler. Multiplying by SoundPathResolution then turns the
      // sample position into sound-path units.
      double outSampleTime = (hwGate.Start + ((double)(setting.InterfaceGate.Enable ? 0 : setting.PostTrigger) / (double)setting.FrequencyPreescaler));
      // Example: Start 104 with an offset of 16 gives 120. At a SoundPathResolution of 0.5 the
      // reported position is 60.
      double positionTime = outSampleTime * focalLawRX.ChannelAT.SoundPathResolution;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, positionTime);
    }

    /// <summary>
    /// Sets End from the current Start and a width divided directly by the AT channel's
    /// SoundPathResolution. For example, width 5 at resolution 0.5 gives 10 samples, so End = Start
    /// + 10.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double width)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      ivF1Gate hwGate = setting.Gates[gate];

      if (focalLawRX.ChannelAT == null)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidFocalLaw);

      // Calc sample width
      width = width / focalLawRX.ChannelAT.SoundPathResolution;

      // Only negative results are replaced by 1. Fractions round up below, so 0.2 becomes 1 sample
      // and 0 stays 0.
      if (width < 0)
        width = 1;

      hwGate.End = hwGate.Start + (uint)Math.Ceiling(width);

      m_electronic_system.ProgramSettingFPRHF1Gate(physical_channel, hwGate, gate);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reads the width back from the gate's stored Start and End.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidArguments, 0.0);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      ivF1Gate hwGate = setting.Gates[gate];

      if (focalLawRX.ChannelAT == null)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidFocalLaw, 0.0);

      // Multiplies End - Start by SoundPathResolution, the inverse of the setter, so 10 samples at
      // 0.5 give 5.
      double width = hwGate.End - hwGate.Start;
      width *= focalLawRX.ChannelAT.SoundPathResolution;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, width);
    }

    /// <summary>
    /// Converts a threshold in the channel's amplitude unit into the integer percent stored in the
    /// gate. PercentDB values count from the upper amplitude limit and DB values from 100 percent.
    /// PercentWithoutLimits and any other sub-type are taken as a percent unchanged. The result is
    /// kept in 1..100 and rounded up.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double threshold)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      mutUnit amplitudeUnit = physical_channel.AmplitudeUnit;

      // Get amplitude limit
      double min = 0.0;
      double max = 100;
      // max starts at 100 and is passed by ref, so GetAmplitudeLimits may replace it before the
      // PercentDB branch reads it.
      focalLawRX.ChannelAT.GetAmplitudeLimits(ref min, ref max, amplitudeUnit);

      // Convert to ivF1 percent value
      double v = threshold;
      if (amplitudeUnit.SubType != mutUnit.SubTypeUnit.PercentWithoutLimits)
      {
        // Example: PercentDB with max 0 and a threshold of -6 gives 100 × 10^(-0.3) ≈ 50.1, stored
        // as 51. DB -6 gives the same, and DB +3 gives about 141, which is clamped to 100.
        if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.PercentDB)
          v = 100 * Math.Pow(10.0, (threshold - max) / 20.0);
        else if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.DB)
          v = 100 * Math.Pow(10.0, threshold / 20.0);
      }

      // Very low dB values never reach 0 here. For instance, -60 dB gives 0.1, which the rounding
      // up below turns into 1.
      if (v <= 0)
        v = 1;
      if (v > 100)
        v = 100;

      ivF1Gate hwGate = setting.Gates[gate];
      // Only this gate's threshold changes before the gate is reprogrammed on its own.
      hwGate.Threshold = (uint)Math.Ceiling(v);
      m_electronic_system.ProgramSettingFPRHF1Gate(physical_channel, hwGate, gate);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Inverts the setter on the stored percent, using the amplitude limit from the same
    /// GetAmplitudeLimits call.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidArguments, 0.0);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      mutUnit amplitudeUnit = physical_channel.AmplitudeUnit;

      // Get amplitude limit
      double min = 0.0;
      double max = 100;
      focalLawRX.ChannelAT.GetAmplitudeLimits(ref min, ref max, amplitudeUnit);

      ivF1Gate hwGate = setting.Gates[gate];
      double threshold = hwGate.Threshold;
      double value = threshold;
      if (amplitudeUnit.SubType != mutUnit.SubTypeUnit.PercentWithoutLimits)
      {
        // Example: a stored 51 in DB gives 20 × log10(0.51) ≈ -5.85, and in PercentDB that value
        // plus max. Because the setter rounds up, a read-back can come out slightly above the
        // value that was set.
        if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.PercentDB)
          value = 20 * Math.Log10(threshold / 100) + max;
        else if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.DB)
          value = 20 * Math.Log10(threshold / 100);
      }

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, value);
    }

    /// <summary>
    /// Stores the gate's MSE as a whole-number count, using one of two conversion paths depending
    /// on whether an AT channel is present.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double mse)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1Gate hwGate = setting.Gates[gate];
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      if (focalLawRX.ChannelAT != null)
      {
        // With an AT channel, the value goes to base units, is divided by SoundPathResolution and
        // rounded up. For example, base 3.2 at resolution 0.5 gives 6.4, which is stored as 7.
        double bMSE = focalLawRX.ChannelAT.ConvertSoundPathToBase(mse, soundPathUnit);

        bMSE /= focalLawRX.ChannelAT.SoundPathResolution;

        hwGate.MSE = (uint)Math.Ceiling(bMSE);
      }
      else
      {
        // Without an AT channel, the sound-path unit's own ConvertToBase result is rounded up and
        // stored directly, with no resolution scaling.
        hwGate.MSE = (uint)Math.Ceiling(soundPathUnit.ConvertToBase(mse));
      }

      m_electronic_system.ProgramSettingFPRHF1Gate(physical_channel, hwGate, gate);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Follows the same branch as the setter, so the conversion used depends on whether the AT
    /// channel exists at read time.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidArguments);

      ivF1Gate hwGate = setting.Gates[gate];
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double bMSE = 0.0;
      double mse = 0.0;

      if (focalLawRX.ChannelAT != null)
      {
        // Example: a stored 7 times 0.5 gives 3.5 in base before ConvertSoundPathToUnit, so a
        // value set as 3.2 reads back as 3.5.
        bMSE = hwGate.MSE;
        bMSE *= focalLawRX.ChannelAT.SoundPathResolution;
        mse = focalLawRX.ChannelAT.ConvertSoundPathToUnit(bMSE, soundPathUnit);
      }
      else
      {
        // Without an AT channel, the stored count goes straight through ConvertFromBase, mirroring
        // the setter's ConvertToBase path.
        mse = hwGate.MSE;
        mse = soundPathUnit.ConvertFromBase(mse);
      }

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, mse);
    }

    /// <summary>
    /// Sets how many echoes the hardware gate uses.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, int echoes)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      // Echo counts below 1 are rejected together with bad gate indexes as InvalidArguments, so
      // this handler never stores 0. No upper bound is applied.
      if ((gate < 0) || (gate >= setting.Gates.Count) || (echoes < 1))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1Gate hwGate = setting.Gates[gate];
      hwGate.NumberOfEchoes = (uint)echoes;

      m_electronic_system.ProgramSettingFPRHF1Gate(physical_channel, hwGate, gate);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the stored echo count cast back to int.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, int> GetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidArguments);

      ivF1Gate hwGate = setting.Gates[gate];

      return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.None, (int)hwGate.NumberOfEchoes);
    }

    /// <summary>
    /// Changes only the gate's Enable flag and reprograms that single gate.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, bool enable)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      if (shot.Value != 0)
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      ivF1Gate hwGate = setting.Gates[gate];
      hwGate.Enable = enable;

      m_electronic_system.ProgramSettingFPRHF1Gate(physical_channel, hwGate, gate);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reads the gate's enable flag from the stored setting, not from hardware.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, bool> GetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

      if (shot.Value != 0)
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidShot, false);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      if ((gate < 0) || (gate >= setting.Gates.Count))
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidArguments, false);

      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      ivF1Gate hwGate = setting.Gates[gate];

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, hwGate.Enable);
    }

    /// <summary>
    /// Forwards to SetHWGateDelay with shot 0, so the global form always acts on the first shot.
    /// The channel check here gives the same result the callee would give.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalHWGateDelay(ivF1RequestObjectChannel channel, int gate, bool deep, double delay)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      return SetHWGateDelay(channel, (ivF1RequestObjectShot)0, gate, delay);
    }

    /// <summary>
    /// Forwards to SetHWGateWidth on shot 0 after the same channel check.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalHWGateWidth(ivF1RequestObjectChannel channel, int gate, bool deep, double width)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      return SetHWGateWidth(channel, (ivF1RequestObjectShot)0, gate, width);
    }

    /// <summary>
    /// Forwards to SetHWGateThreshold on shot 0, so the amplitude-unit conversion and the 1..100
    /// clamp apply unchanged.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalHWGateThreshold(ivF1RequestObjectChannel channel, int gate, double threshold)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      return SetHWGateThreshold(channel, (ivF1RequestObjectShot)0, gate, threshold);
    }

    /// <summary>
    /// Forwards to SetHWGateMse on shot 0, taking the same AT or no-AT conversion branch.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalHWGateMse(ivF1RequestObjectChannel channel, int gate, double mse)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      return SetHWGateMse(channel, (ivF1RequestObjectShot)0, gate, mse);
    }

    /// <summary>
    /// Forwards to SetHWGateEchoes on shot 0, so echo counts below 1 are still rejected there.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalHWGateEchoes(ivF1RequestObjectChannel channel, int gate, int echoes)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      return SetHWGateEchoes(channel, (ivF1RequestObjectShot)0, gate, echoes);
    }

    /// <summary>
    /// Forwards to SetEnableHWGate on shot 0.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalEnableHWGate(ivF1RequestObjectChannel channel, int gate, bool enable)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      return SetEnableHWGate(channel, (ivF1RequestObjectShot)0, gate, enable);
    }

    /// <summary>
    /// Each iterative filter setter changes one field and then reprograms the whole IterativeFilter
    /// setting through the same call.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetEnableIterattiveFilters(ivF1RequestObjectChannel channel, bool enable)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      setting.IterativeFilter.Enable = enable;
      m_electronic_system.ProgramSettingFPRHF1IterativeFilter(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIterativeFilters(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, setting.IterativeFilter.Enable);
    }

    public override ivCommandResult<ivF1CommandError> SetIterativeFilterType(ivF1RequestObjectChannel channel, int type)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      // Only 0 and 1 are accepted. These fixed bounds are used rather than the enum's value count
      // before the cast to WF1_FPR8_ITERATIVE_FILTER_MODE.
      if ((type < 0) || (type > 1))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidArguments);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      setting.IterativeFilter.Mode = (WF1_FPR8_ITERATIVE_FILTER_MODE)type;
      m_electronic_system.ProgramSettingFPRHF1IterativeFilter(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the filter mode as its integer value.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterType(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.None, (int)setting.IterativeFilter.Mode);
    }

    public override ivCommandResult<ivF1CommandError> SetIterattiveFilterOrder(ivF1RequestObjectChannel channel, int order)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      // Negative orders become 0. No upper bound is applied before the uint cast.
      if (order < 0)
        order = 0;

      setting.IterativeFilter.Order = (uint)order;
      m_electronic_system.ProgramSettingFPRHF1IterativeFilter(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the stored filter order as an int.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterOrder(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      m_electronic_system.ProgramSettingFPRHF1IterativeFilter(physical_channel);

      return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.None, (int)setting.IterativeFilter.Order);
    }

    /// <summary>
    /// Sets the raw A-scan enable flag and programs it with the enable-raw call. The raw window
    /// bounds are left as they are.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetEnableRawASCAN(ivF1RequestObjectChannel channel, bool enable)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      setting.RawSCAN.Enable = enable;
      m_electronic_system.ProgramSettingFPRHF1EnableRaw(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reads the raw A-scan enable flag from the stored setting.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, bool> GetEnableRawASCAN(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, setting.RawSCAN.Enable);
    }

    /// <summary>
    /// Moves the raw A-scan window start and keeps its width.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetRawASCANDelay(ivF1RequestObjectChannel channel, double delay)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

      // The delay itself is clamped at 0 before conversion, whereas the other delay setters clamp
      // the converted sample count.
      if (delay < 0)
        delay = 0;

      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      // Converts with the RAW channel. The stored start is 16 times this count, rounded up, so 2.3
      // samples become ceil(36.8) = 37.
      double sample = focalLawRX.ChannelRAW.ConvertUnitToSample(delay, soundPathUnit, null);

      // The width is read before Start changes, so End follows the new start by the same distance.
      uint width = setting.RawSCAN.End - setting.RawSCAN.Start;
      setting.RawSCAN.Start = (uint)Math.Ceiling(sample * 16);
      setting.RawSCAN.End = setting.RawSCAN.Start + width;

      // Programs the raw window on this channel, then copies it to all channels when
      // ApplyToAllChannels is set.
      m_electronic_system.ProgramSettingFPRHF1FieldRAW(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramRawASCANApplyToAll(physical_channel);

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reports the raw window start in the channel's sound-path unit.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANDelay(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      // Divides the stored start by 16 before converting, so 37 reads back as 2.3125 samples.
      double sample = setting.RawSCAN.Start / 16.0;
      double delay = focalLawRX.ChannelRAW.ConvertSampleToUnit(sample, soundPathUnit, null);

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, delay);
    }

    /// <summary>
    /// Sets the raw window end from the current start, so set the delay first when both are
    /// changing.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetRawASCANField(ivF1RequestObjectChannel channel, double field)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      // The floor of 1.0 is in the sound-path unit, applied before any conversion to samples.
      if (field < 1.0)
        field = 1.0;

      // Scales the converted count by 16 to match the stored start. For example, 4.1 samples give
      // 65.6, and End becomes Start + 66 after rounding up.
      double sample = (focalLawRX.ChannelRAW.ConvertUnitToSample(field, soundPathUnit, null) * 16.0);

      setting.RawSCAN.End = setting.RawSCAN.Start + (uint)Math.Ceiling(sample);

      m_electronic_system.ProgramSettingFPRHF1FieldRAW(physical_channel);

      if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
        m_electronic_system.ProgramRawASCANApplyToAll(physical_channel);
        
      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reports the raw window length in the channel's sound-path unit.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANField(ivF1RequestObjectChannel channel)
    {
      if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
        return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

      ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

      ivSettingFPRHF1 setting = (ivSettingFPRHF1)physical_channel.SettingRX;
      ivF1FocalLaw focalLawRX = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
      mutUnit soundPathUnit = physical_channel.SoundPathUnit;

      double sample = setting.RawSCAN.End - setting.RawSCAN.Start;
      double field = focalLawRX.ChannelRAW.ConvertSampleToUnit(sample, soundPathUnit, null);
      // The 16-times count is converted first and the result divided by 16 afterwards, whereas
      // GetRawASCANDelay divides the count before converting.
      field /= 16;

      return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.None, field);
    }

    /// <summary>
    /// Works on a module rather than a channel: the module found by MAC is cast to ivFPRHF1, its
    /// flag is set, and it is then programmed.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetHighVoltageOff(uint mac, bool enable)
    {
      ivFPRHF1 fpr = (ivFPRHF1)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

      fpr.HighVoltageOff = enable;
      // Program receives the module itself, and OnAfterProgram then runs on the system. The
      // handler returns None whenever it completes.
      fpr.Program(fpr);
      m_electronic_system.OnAfterProgram();

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Reads the module's stored flag without programming anything.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, bool> GetHighVoltageOff(uint mac)
    {
      ivFPRHF1 fpr = (ivFPRHF1)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

      bool enable = fpr.HighVoltageOff;

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, enable);
    }

    /// <summary>
    /// Same sequence as SetHighVoltageOff for the global TX flag: look up by MAC, set the flag,
    /// call Program with the module itself, then OnAfterProgram.
    /// </summary>
    public override ivCommandResult<ivF1CommandError> SetGlobalTXEnable(uint mac, bool enable)
    {
      ivFPRHF1 fpr = (ivFPRHF1)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

      fpr.GlobalTXEnable = enable;
      fpr.Program(fpr);
      m_electronic_system.OnAfterProgram();

      return new ivCommandResult<ivF1CommandError>(ivF1CommandError.None);
    }

    /// <summary>
    /// Returns the module's stored global TX flag.
    /// </summary>
    public override ivCommandValueResult<ivF1CommandError, bool> GetGlobalTXEnable(uint mac)
    {
      ivFPRHF1 fpr = (ivFPRHF1)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

      bool enable = fpr.GlobalTXEnable;

      return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.None, enable);
    }
    #endregion
  }
}
