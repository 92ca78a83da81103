/*
 * Turns channel-level command requests into edits of a physical channel's FPR8 setting object,
 * then has the electronic system push each edited block to hardware through a matching Program
 * call. Methods that take a channel index first check it against PhysicalChannels.Count.
 * Shot-aware methods then accept only shot 0, and gate-aware ones check the gate index against the
 * setting's gate list. Times and distances pass through the receive focal law of shot 0, whose FW,
 * RAW or AT channel converts between user units and samples, so setters and getters are built as
 * inverse pairs. Module-wide commands instead find an FPR8 module by MAC and program it directly.
 */
using mutKernel;
using System;

namespace ivF1.CommandServer
{
    /// <summary>
    /// Each override maps one remote command onto fields of ivSettingFPR8 or of an ivFPR8 module
    /// and reports the outcome as an ivF1CommandError. The index and range checks at the top of
    /// each method return their error before any setting is changed, so a rejected request leaves
    /// both the stored setting and the hardware as they were.
    /// </summary>
    internal class ivF1FPR8CommandProcessor : ivF1AbstractCommandProcessor
    {
        /// <summary>
        /// Inclusive bounds on the IIR filter order accepted by SetHighPassFilter, SetLowPassFilter
        /// and SetBandPassFilter. An order outside 1..2 makes those commands return
        /// InvalidParameterValue, and an order of 1 also forces the filter type to BESSEL whatever
        /// type was requested.
        /// </summary>
        private const Int32 MIN_ORDER_IIR_FILTER = 1;
        private const Int32 MAX_ORDER_IIR_FILTER = 2;
        /// <summary>
        /// Inclusive bounds on the width selector of SetBandPassFilter. Only 0 and 1 pass the
        /// check; 1 sets IIRFilter.Narrow and 0 clears it.
        /// </summary>
        private const Int32 MIN_WIDTH_SELECTOR_BAND_PASS_FILTER = 0;
        private const Int32 MAX_WIDTH_SELECTOR_BAND_PASS_FILTER = 1;

        /// <summary>
        /// Keeps the electronic system that all commands work through. Its PhysicalChannels list
        /// supplies the per-channel settings and focal laws, its Program... methods write changed
        /// blocks out, and its configuration resolves modules by MAC for the module-wide commands.
        /// </summary>
        public ivF1FPR8CommandProcessor(ivF1 electronic_system)
        {
            m_electronic_system = electronic_system;
        }

        // Analog Gain
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetAnalogGain(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double gain)
        {
            // Index guard shared by every channel command: valid indices run from 0 to
            // PhysicalChannels.Count - 1. With 8 channels, an index of 8 or -1 returns
            // InvalidPhysicalChannelIndex and nothing is read or programmed.
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);
            
            // Negative gains are floored at zero rather than rejected, which also keeps the later
            // cast to UInt32 from receiving a negative value; there is no upper clamp here.
            if (gain < 0.0)
                gain = 0;

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // Gain lives in the receive-side setting (SettingRX), cast to the FPR8 setting type.
            // Most commands in this class use SettingRX; pulse width is the exception and uses
            // SettingTX.
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Gain is stored in tenths and rounded up: 12.34 becomes 123.4 and then 124, so
            // reading it back gives 12.4 rather than the exact value sent.
            setting.Gain = (UInt32)Math.Ceiling(gain * 10.0);
            // The program call receives the channel rather than the new value, so the setting
            // field has to be written before it is made.
            m_electronic_system.ProgramSettingFPR8Gain(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetAnalogGain(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            Double gain = 0.0;
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Reverses the tenths encoding of SetAnalogGain: a stored 124 reads back as 12.4.
            gain = (Double)setting.Gain / 10.0;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, gain);
        }

        // DigitalGain
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetDigitalGain(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double gain)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // The result code stays Ok here; the only error path in this method is the index guard
            // above.
            ivF1Commands.Entities.ivF1CommandError error_result = ivF1Commands.Entities.ivF1CommandError.Ok;
            if (gain < 0.0)
                gain = 0;

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Digital gain uses the same tenths encoding and ceiling rounding as analog gain. For
            // example, 3.01 becomes 30.1, is stored as 31, and reads back as 3.1.
            setting.DigitalGain = (UInt32)Math.Ceiling(gain * 10.0);
            // Only the digital gain block is reprogrammed for this channel.
            m_electronic_system.ProgramSettingFPR8DigitalGain(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(error_result);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetDigitalGain(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            Double gain = 0.0;
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Divides by 10 to undo the tenths encoding applied by SetDigitalGain.
            gain = (Double)setting.DigitalGain / 10.0;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, gain);
        }

        // SET PULSE WIDTH
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetPulseWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double pulseWidth)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // Pulse width is clamped into 40..500 instead of being rejected when out of range. A
            // request of 30 becomes 40 and 750 becomes 500, and a value inside the range such as
            // 123.2 is then rounded up to 124.
            if (pulseWidth < 40.0)
                pulseWidth = 40.0;
            else if (pulseWidth > 500.0)
                pulseWidth = 500.0;

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // Unlike the other per-channel settings in this class, pulse width is kept on the
            // transmit setting (SettingTX). GetPulseWidth reads the same object, so the two
            // methods must stay in step if either one is moved.
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingTX;
            setting.PulseWidth = (UInt32)Math.Ceiling(pulseWidth);
            m_electronic_system.ProgramSettingFPR8PulseWidth(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetPulseWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingTX;
            
            // The stored whole number is returned without unit conversion, so a request of 123.2
            // reads back as 124.
            Double pulse_width = setting.PulseWidth;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, pulse_width);
        }

        //Mute Enable
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetMuteEnable(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Only the enable flag of the mute block changes. The mute length, held in samples and
            // set through SetMuteLength, stays as it was, and both commands program through
            // ProgramSettingFPR8Mute.
            setting.Mute.Enable = enable;
            m_electronic_system.ProgramSettingFPR8Mute(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetMuteEnable(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, bool>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            Boolean enable = setting.Mute.Enable;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, enable);
        }

        // Mute Length
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetMuteLength(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double length)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Conversions use the receive focal law of the first shot, whatever the number of
            // shots in the scan. The mute length is turned into samples through the front-wall
            // channel of that focal law.
            ivF1FocalLaw focal_law = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Without a front-wall channel the length cannot be converted, so the command returns
            // FrontWallMemberMissing and leaves the mute setting untouched.
            if (focal_law.ChannelFW == null)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing);

            mutUnit unit = physical_channel.SoundPathUnit;
            // Negative lengths are floored at zero before conversion.
            if (length < 0)
                length = 0;

            // The front-wall channel converts from the channel's sound-path unit to samples, with
            // the RAW channel passed as a further argument. The fractional sample count is rounded
            // up when stored, so 12.2 samples is stored as 13.
            Double value_samples = focal_law.ChannelFW.ConvertUnitToSample(length, unit, focal_law.ChannelRAW);
            setting.Mute.Length = (UInt32)Math.Ceiling(value_samples);
            m_electronic_system.ProgramSettingFPR8Mute(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetMuteLength(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (focal_law.ChannelFW == null)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing, 0);

            Double mute_width_sample = setting.Mute.Length;
            mutUnit unit = physical_channel.SoundPathUnit;
            // This is the inverse of SetMuteLength: the stored sample count goes back through the
            // same front-wall channel, unit and RAW channel. The result therefore reflects the
            // ceiling applied on the way in rather than the exact length that was requested.
            Double length = focal_law.ChannelFW.ConvertSampleToUnit(mute_width_sample, unit, focal_law.ChannelRAW);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, length);
        }

        // Extended Range
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetExtendedRangeEnable(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Extended range is a plain flag on the receive setting, written out by its own
            // program call.
            setting.ExtendedRange = enable;
            m_electronic_system.ProgramSettingFPR8ExtendedRange(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetExtendedRangeEnable(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, bool>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            Boolean enable = setting.ExtendedRange;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, enable);
        }

        // Waveform
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetWaveform(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 waveType)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // The wave type must index a member of WF1_FPR8_SIGNAL_MODE. Accepted values run from
            // 0 to the enum's member count minus one, counted through Enum.GetValues, and the
            // integer is then cast directly to the enum.
            if ((waveType < 0) || (waveType >= Enum.GetValues(typeof(WivF1.WF1_FPR8_SIGNAL_MODE)).Length))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The signal mode also selects which threshold formula the interface gate and hardware
            // gate threshold commands use. Changing it therefore changes how new thresholds are
            // converted and how stored ones are reported by their getters.
            setting.SignalMode = (WivF1.WF1_FPR8_SIGNAL_MODE)waveType;
            m_electronic_system.ProgramSettingFPR8SignalMode(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32> GetWaveform(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Returns the enum's underlying integer, which matches the numbering that SetWaveform
            // accepts.
            Int32 wave_type = (Int32)setting.SignalMode;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.Ok, wave_type);
        }

        // Post Trigger
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetPosttrigger(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double postTrigger)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Post-trigger is converted through the RAW channel of shot 0's receive focal law,
            // with null passed as the extra channel argument.
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            Double value_samples = focal_law.ChannelRAW.ConvertUnitToSample(postTrigger, unit, null);
            // The clamp is applied after conversion, so a negative request, or one that converts
            // to a negative sample count, is stored as zero.
            if (value_samples < 0)
                value_samples = 0;

            // When the sound-path unit is microseconds, the sample count is multiplied by the RAW
            // channel's CurrentFactorCompression, so 40 samples with a factor of 2 are stored as
            // 80. GetPosttrigger divides by the same factor, so the pair stays inverse only while
            // that factor is unchanged.
            if (unit.SubType == mutUnit.SubTypeUnit.eUs)
                value_samples *= focal_law.ChannelRAW.CurrentFactorCompression;

            // The value is rounded up to whole samples. While the interface gate is disabled, the
            // hardware gate delay commands subtract this value, scaled, so changing it shifts how
            // gate delays are computed and reported.
            setting.PostTrigger = (UInt32)Math.Ceiling(value_samples);
            m_electronic_system.ProgramSettingFPR8PostTrigger(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetPosttrigger(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0.0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            Double posttrigger = setting.PostTrigger;
            // Undoes the microsecond scaling from SetPosttrigger before converting back. A stored
            // 80 with factor 2 becomes 40 samples, and the RAW channel then turns that into the
            // caller's unit.
            if (unit.SubType == mutUnit.SubTypeUnit.eUs)
                posttrigger /= focal_law.ChannelRAW.CurrentFactorCompression;

            Double posttrigger_us = focal_law.ChannelRAW.ConvertSampleToUnit(posttrigger, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, posttrigger_us);
        }

        // SET FIELD / DELAY / FREQUENCY PRESCALER
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Double delay)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // Only shot 0 can be addressed; any other shot index returns InvalidShotIndex.
            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;

            // The requested delay becomes a sample offset through the front-wall channel, then is
            // clamped into 0..32766 before the window is placed.
            Double delay_value = focal_law.ChannelFW.ConvertUnitToSample(delay, unit, null);
            if (delay_value < 0)
                delay_value = 0;

            if (delay_value > 32766)
                delay_value = 32766;

            // Check if the new delay will exceed the maximum value for a 15bit number
            UInt32 ascan_range = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
            // The window keeps its current length. ascan_range counts samples inclusively (End -
            // Start + 1), so Start 100 and End 1099 give 1000, and a delay of 32000 would put the
            // last sample at 32999.
            UInt32 final_ascan_sample = (UInt32)delay_value + ascan_range - 1;

            // When the shifted window would run past sample 32767, it is pinned to end there.
            // Continuing the example, Start becomes 31768 and End becomes 32767, so the length is
            // kept but the delay actually applied is smaller than requested.
            if (final_ascan_sample > 32767)
            {
                setting.AcqASCAN.Start = 32767 - ascan_range + 1;
                setting.AcqASCAN.End = 32767;
            }
            else
            {
                // Otherwise Start takes the delay rounded to the nearest sample, and End is placed
                // to keep the same inclusive length. For example, a delay of 250.6 gives Start 251
                // and End 1250 for a 1000-sample window.
                setting.AcqASCAN.Start = (UInt32)Math.Round(delay_value);
                setting.AcqASCAN.End = setting.AcqASCAN.Start + ascan_range - 1;
            }

            // One program call covers the acquisition field of this channel, made after both Start
            // and End are final.
            m_electronic_system.ProgramSettingFPR8FieldACQ(physical_channel);

            // In apply-to-all mode, the A-scan window just programmed is also propagated from this
            // channel; otherwise only this channel changes.
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramASCANApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;

            // The reported delay is the window Start converted back through the front-wall
            // channel. It therefore shows the rounding and any pinning at 32767 done by SetDelay.
            Double user_unit_value = focal_law.ChannelFW.ConvertSampleToUnit(setting.AcqASCAN.Start, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, user_unit_value);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetField(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Double field)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            // SetField needs the front-wall channel to convert the field, so it returns
            // FrontWallMemberMissing without changes when that channel is absent.
            if (focal_law.ChannelFW == null)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing);

            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;
            // The field is the window length in samples. Start is left where it is and only End
            // moves.
            Double range_value_sample = focal_law.ChannelFW.ConvertUnitToSample(field, unit, null);

            UInt32 end = 0;
            // This first estimate truncates Start + length and is used only to decide whether the
            // end passes 32767; it stays 0 when the sum is not positive.
            if (setting.AcqASCAN.Start + range_value_sample > 0.0)
                end = (UInt32)(setting.AcqASCAN.Start + range_value_sample);

            // End is chosen in one of three cases. A sum above 32767 pins End there, and a
            // non-positive sum sets End to 0. Otherwise, with Start 100 and a field of 500.4
            // samples, the estimate is 600, so End becomes round(500.4) + 100 - 1 = 599, an
            // inclusive window of 500 samples.
            if (end > 32767)
                setting.AcqASCAN.End = 32767;
            else if (Math.Round(range_value_sample) + setting.AcqASCAN.Start > 0.0)
                setting.AcqASCAN.End = (UInt32)Math.Round(range_value_sample) + setting.AcqASCAN.Start - 1;
            else
                setting.AcqASCAN.End = 0;

            // As in SetDelay, the field is programmed for this channel first and then, in
            // apply-to-all mode, propagated to the others.
            m_electronic_system.ProgramSettingFPR8FieldACQ(physical_channel);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramASCANApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetField(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex, 0);

            Double field_value = 0;
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;

            if (focal_law.ChannelFW == null)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing, field_value);

            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The field read back is the inclusive sample count used when it was set, converted
            // with the front-wall channel just as the setter does.
            field_value = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
            mutUnit unit = physical_channel.SoundPathUnit;
            Double user_unit_value = focal_law.ChannelFW.ConvertSampleToUnit(field_value, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, user_unit_value);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetBaseSamplingFrequency(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0.0);

            // The base sampling frequency is a fixed 125.0 for any valid channel index; nothing in
            // the channel setting affects it.
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, 125.0);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetFrecuencyPrescaler(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double frequency)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Negative prescaler values are floored at zero and fractions are rounded up, so 2.3
            // is stored as 3.
            if (frequency < 0)
                frequency = 0;

            // Set the value
            setting.FrequencyPreescaler = (UInt32)Math.Ceiling(frequency);
            // The stored prescaler also feeds the hardware gate delay formula, which scales the
            // post-trigger by 2 / FrequencyPreescaler, so changing it moves the gate delays that
            // are reported.
            m_electronic_system.ProgramSettingFPR8FrequencyPreescaler(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetFrecuencyPrescaler(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Returned as stored, a whole number with no conversion.
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.FrequencyPreescaler);
        }

        // INTERFACE GATE
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetInterfaceGateEnabled(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enabled)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Toggling the interface gate also changes hardware gate timing: while it is enabled,
            // the gate delay commands stop subtracting the post-trigger offset.
            setting.InterfaceGate.Enable = enabled;
            m_electronic_system.ProgramSettingFPR8InterfaceGate(physical_channel);
            // Interface gate changes follow the same apply-to-all rule as the A-scan window, using
            // the interface-gate propagation call.
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetInterfaceGateEnabled(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, bool>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            Boolean enabled = setting.InterfaceGate.Enable;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, enabled);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetInterfaceGateDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double delay)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            // Without the RAW channel that the conversion below uses, the command returns
            // FrontWallMemberMissing and programs nothing.
            if (focal_law.ChannelRAW == null)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing);

            mutUnit unit = physical_channel.SoundPathUnit;
            Double delay_sample = focal_law.ChannelRAW.ConvertUnitToSample(delay, unit, null);

            // Negative sample counts are floored at zero before the microsecond compression
            // scaling below.
            if (delay_sample < 0)
                delay_sample = 0;

            // This is the same microsecond rule as for post-trigger: the sample count is
            // multiplied by CurrentFactorCompression, and GetInterfaceGateDelay divides it back
            // out.
            if (unit.SubType == mutUnit.SubTypeUnit.eUs)
                delay_sample *= focal_law.ChannelRAW.CurrentFactorCompression;

            // The gate keeps its width while it moves. Start 200 and End 260 give a width of 60,
            // so a new Start of 350 puts End at 410.
            UInt32 width = setting.InterfaceGate.End - setting.InterfaceGate.Start;
            setting.InterfaceGate.Start = (UInt32)Math.Ceiling(delay_sample);
            setting.InterfaceGate.End = setting.InterfaceGate.Start + width;
            m_electronic_system.ProgramSettingFPR8InterfaceGate(physical_channel);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetInterfaceGateDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0.0);
       
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            if (focal_law.ChannelRAW == null)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing, 0.0);

            mutUnit unit = physical_channel.SoundPathUnit;
            Double start = setting.InterfaceGate.Start;
            // This reverses the setter: in microseconds, the stored Start is divided by the
            // compression factor before the RAW channel converts it back to the caller's unit.
            if (unit.SubType == mutUnit.SubTypeUnit.eUs)
                start /= focal_law.ChannelRAW.CurrentFactorCompression;

            Double user_unit_value = focal_law.ChannelRAW.ConvertSampleToUnit(start, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, user_unit_value);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetInterfaceGateWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double width)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            // The requested width becomes RAW-channel samples and is raised to at least one sample
            // before any compression scaling, so a zero or negative request is not carried into
            // End as zero.
            Double width_sample = focal_law.ChannelRAW.ConvertUnitToSample(width, unit, null);
            if (width_sample < 1)
                width_sample = 1;


            if (unit.SubType == mutUnit.SubTypeUnit.eUs)
                width_sample *= focal_law.ChannelRAW.CurrentFactorCompression;

            // Only End moves; Start stays where SetInterfaceGateDelay put it. The width here is
            // End - Start, an exclusive count, unlike the inclusive A-scan window length used by
            // SetField.
            setting.InterfaceGate.End = setting.InterfaceGate.Start + (UInt32)Math.Ceiling(width_sample);
            m_electronic_system.ProgramSettingFPR8InterfaceGate(physical_channel);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetInterfaceGateWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0.0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            // The width is read back as End - Start, the same exclusive count the setter writes,
            // and the microsecond scaling is undone before conversion.
            Double width_sample = setting.InterfaceGate.End - setting.InterfaceGate.Start;

            if (unit.SubType == mutUnit.SubTypeUnit.eUs)
                width_sample /= focal_law.ChannelRAW.CurrentFactorCompression;

            Double user_unit_value = focal_law.ChannelRAW.ConvertSampleToUnit(width_sample, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, user_unit_value);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetInterfaceGateThreshold(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double threshold)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            // Thresholds use the channel's amplitude unit, not its sound-path unit.
            mutUnit unit = physical_channel.AmplitudeUnit;
            // Defaults of 0 and 100 are passed by reference, so GetAmplitudeLimits can replace
            // them with the RAW channel's limits for this unit.
            Double minALim = 0;
            Double maxALim = 100;
            focal_law.ChannelRAW.GetAmplitudeLimits(ref minALim, ref maxALim, unit);

            Double percentage = threshold;
            // The stored threshold is a percentage, and how the requested value becomes one
            // depends on the signal mode. In the three rectified modes, any unit other than
            // percent of full screen height is mapped linearly onto the amplitude range.
            if ((setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE))
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    // This is a linear mapping: with limits 0 and 50, each percent is 0.5 units,
                    // so a threshold of 20 becomes 40 percent.
                    Double resolution = (maxALim - minALim) / 100.0;
                    percentage = (threshold - minALim) / resolution;
                }
            }
            else
            {
                // In the non-rectified modes, the FSP and dB units are converted with an
                // amplitude-decibel formula. Percent of full screen height, and any other unit
                // subtype, keeps the threshold as a percentage unchanged.
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    if (unit.SubType == mutUnit.SubTypeUnit.ePercentageFSP)
                        percentage = 100.0 * Math.Pow(10.0, (threshold - maxALim) / 20.0);
                    else if (unit.SubType == mutUnit.SubTypeUnit.eAmplitudedB)
                        percentage = 100.0 * Math.Pow(10.0, threshold / 20.0);
                }
            }

            // Percentages at or below zero become 1 and anything over 100 becomes 100, so the
            // stored value stays within 1..100. The ceiling below then turns 50.1 into 51.
            if (percentage <= 0)
                percentage = 1;
            if (percentage > 100)
                percentage = 100;

            setting.InterfaceGate.Threshold = (UInt32)Math.Ceiling(percentage);
            m_electronic_system.ProgramSettingFPR8InterfaceGate(physical_channel);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetInterfaceGateThreshold(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0.0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;
            Double minALim = 0;
            Double maxALim = 100;
            focal_law.ChannelRAW.GetAmplitudeLimits(ref minALim, ref maxALim, unit);
            Double percentage = setting.InterfaceGate.Threshold;
            // The getter starts from the stored percentage, which is returned as it is for percent
            // of full screen height and for unit subtypes the formulas below do not cover.
            Double user_unit_value = percentage;
            //Check gate RF and FSH
            if ((setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE))
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    Double resolution = (maxALim - minALim) / 100.0;
                    // This inverts the setter's linear mapping: 40 percent with limits 0 and 50
                    // reads back as 20.
                    user_unit_value = percentage * resolution + minALim;
                }
            }
            else
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    if (unit.SubType == mutUnit.SubTypeUnit.ePercentageFSP)
                        user_unit_value = 20.0 * Math.Log10(percentage / 100.0) + maxALim;
                    else if (unit.SubType == mutUnit.SubTypeUnit.eAmplitudedB)
                        user_unit_value = 20.0 * Math.Log10(percentage / 100.0);
                }
            }

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, user_unit_value);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetInterfaceGatePolarity(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 polarity)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // Polarity must index a member of WF1_FPR8_GATE_POLARITY_MODE, checked by member count
            // in the same way SetWaveform checks the signal mode.
            if ((polarity < 0) || (polarity >= Enum.GetValues(typeof(WivF1.WF1_FPR8_GATE_POLARITY_MODE)).Length))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            setting.InterfaceGate.Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)polarity;
            m_electronic_system.ProgramSettingFPR8InterfaceGate(physical_channel);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32> GetInterfaceGatePolarity(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            Int32 polarity = (Int32)setting.InterfaceGate.Polarity;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.Ok, polarity);
        }

        // Compressor
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnable8BitsMode(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The 8-bit flag sits on the A-scan acquisition block and has its own program call,
            // separate from the compression flag and the prescaler.
            setting.AcqASCAN.Mode8BitsOn = enable;
            m_electronic_system.ProgramSettingFPR8ACQ8BitsMode(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnable8BitsMode(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.AcqASCAN.Mode8BitsOn);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnableCompressionMode(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Compression on/off is a separate flag from the compression factor;
            // SetCompressionFactor writes the prescaler that goes with it.
            setting.AcqASCAN.CompressionOn = enable;
            m_electronic_system.ProgramSettingFPR8ACQCompressMode(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnableCompressionMode(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.AcqASCAN.CompressionOn);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetCompressionFactor(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Double compression)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // Negative factors are floored at zero and fractions are rounded up, so 1.5 is stored
            // as 2 in AcqASCAN.Preescaler.
            if (compression < 0)
                compression = 0;

            setting.AcqASCAN.Preescaler = (UInt32)Math.Ceiling(compression);
            m_electronic_system.ProgramSettingFPR8PreescalerACQ(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetCompressionFactor(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.AcqASCAN.Preescaler);
        }

        // HW GATES
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHWGateDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate, Double delay)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Gate indices are checked against the setting's Gates list after the channel and shot
            // checks. A bad gate index is reported as InvalidParameterValue rather than as an
            // index error.
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivF1Gate current_gate = setting.Gates[gate];
            // This is the post-trigger offset. While the interface gate is enabled, no offset is
            // applied; otherwise the stored PostTrigger is later subtracted after being scaled by
            // 2 / FrequencyPreescaler.
            UInt32 interface_gate_offset = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger;

            // Hardware gate positions need the AT channel for conversion; without it the command
            // returns AtMemberMissing.
            if (focal_law.ChannelAT == null)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.AtMemberMissing);

            delay = focal_law.ChannelAT.ConvertSoundPathToBase(delay, physical_channel.SoundPathUnit);
            // The delay is converted to base sound path, then to AT-channel samples, and the
            // scaled post-trigger is taken away. For example, 300 samples with PostTrigger 50 and
            // prescaler 4 give 300 - 50 * 0.5 = 275. A negative result is clamped to zero.
            Double delay_value = (focal_law.ChannelAT.SoundPathToSample(delay) - (interface_gate_offset * (2.0 / setting.FrequencyPreescaler)));
            if (delay_value < 0)
                delay_value = 0;

            // Width is captured before Start moves so the gate keeps its length. Start 200 and End
            // 240 give 40, so a new Start of 275 sets End to 315.
            Int32 width = (Int32)(current_gate.End - current_gate.Start);

            current_gate.Start = (UInt32)Math.Ceiling(delay_value);
            current_gate.End = current_gate.Start + (UInt32)width;
            // The gate object is passed along with its index, so only that gate is reprogrammed.
            m_electronic_system.ProgramSettingFPR8Gate(physical_channel, current_gate, gate);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetHWGateDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, 0);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivF1Gate gate_current = setting.Gates[gate];
            if (focal_law.ChannelAT == null)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.AtMemberMissing, 0);

            // The read-back adds back the scaled post-trigger the setter took away (none when the
            // interface gate is enabled), and returns the result in sound-path resolution units
            // rather than through the channel's unit conversion.
            Double delay = (gate_current.Start + ((setting.InterfaceGate.Enable ? 0 : setting.PostTrigger) * (2.0 / setting.FrequencyPreescaler)));
            delay *= focal_law.ChannelAT.SoundPathResolution;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, delay);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHWGateWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate, Double width)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivF1Gate current_gate = setting.Gates[gate];
            if (focal_law.ChannelAT == null)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.AtMemberMissing);

            // The width is divided by the AT channel's SoundPathResolution with no unit conversion
            // first, mirroring GetHWGateWidth, which multiplies by the same resolution. For
            // example, 10 at resolution 0.25 gives 40 samples, so End becomes Start + 40.
            width = width / focal_law.ChannelAT.SoundPathResolution;
            if (width < 0)
                width = 1;

            current_gate.End = current_gate.Start + (UInt32)Math.Ceiling(width);
            m_electronic_system.ProgramSettingFPR8Gate(physical_channel, current_gate, gate);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetHWGateWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, 0);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivF1Gate gate_current = setting.Gates[gate];
            if (focal_law.ChannelAT == null)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.AtMemberMissing, 0);

            // The getter returns End - Start multiplied by SoundPathResolution, so a 40-sample
            // gate at resolution 0.25 reads back as 10.
            Double width = gate_current.End - gate_current.Start;
            width *= focal_law.ChannelAT.SoundPathResolution;

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, width);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHWGateThreshold(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate, Double threshold)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;
            Double minALim = 0;
            Double maxALim = 100;
            // The hardware gate threshold uses the AT channel's amplitude limits, where the
            // interface gate uses the RAW channel's, with the same defaults of 0 and 100.
            focal_law.ChannelAT.GetAmplitudeLimits(ref minALim, ref maxALim, unit);

            // The conversion is the same as in SetInterfaceGateThreshold. Rectified modes use the
            // linear mapping, other modes use the decibel formulas for FSP and dB units, and
            // percent of full screen height passes through. The result is then clamped to 1..100
            // and rounded up.
            Double percentage = threshold;
            if ((setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE))
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    Double resolution = (maxALim - minALim) / 100.0;
                    percentage = (threshold - minALim) / resolution;
                }
            }
            else
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    if (unit.SubType == mutUnit.SubTypeUnit.ePercentageFSP)
                        percentage = 100.0 * Math.Pow(10.0, (threshold - maxALim) / 20.0);
                    else if (unit.SubType == mutUnit.SubTypeUnit.eAmplitudedB)
                        percentage = 100.0 * Math.Pow(10.0, threshold / 20.0);
                }
            }

            if (percentage <= 0)
                percentage = 1;
            if (percentage > 100)
                percentage = 100;

            // The gate is fetched from the list here, and only its threshold changes before it is
            // reprogrammed.
            ivF1Gate gate_current = setting.Gates[gate];
            gate_current.Threshold = (UInt32)Math.Ceiling(percentage);
            m_electronic_system.ProgramSettingFPR8Gate(physical_channel, gate_current, gate);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetHWGateThreshold(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0.0);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex, 0.0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, 0.0);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;
            Double minALim = 0;
            Double maxALim = 100;
            focal_law.ChannelAT.GetAmplitudeLimits(ref minALim, ref maxALim, unit);
            ivF1Gate gate_current = setting.Gates[gate];
            // The getter reads the AT-channel limits and the gate's stored percentage, then
            // applies the same inverse formulas as GetInterfaceGateThreshold. The result therefore
            // depends on the current signal mode and amplitude unit.
            Double percentage = gate_current.Threshold;
            Double user_unit_value = percentage;
            if ((setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE)
                || (setting.SignalMode == WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE))
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    Double resolution = (maxALim - minALim) / 100.0;
                    user_unit_value = percentage * resolution + minALim;
                }
            }
            else
            {
                if (unit.SubType != mutUnit.SubTypeUnit.ePercentageFSH)
                {
                    if (unit.SubType == mutUnit.SubTypeUnit.ePercentageFSP)
                        user_unit_value = 20.0 * Math.Log10(percentage / 100.0) + maxALim;
                    else if (unit.SubType == mutUnit.SubTypeUnit.eAmplitudedB)
                        user_unit_value = 20.0 * Math.Log10(percentage / 100.0);
                }
            }

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, user_unit_value);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHWGateMse(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate, Double mse)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1Gate gate_current = setting.Gates[gate];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            // With an AT channel, the MSE is taken in the sound-path unit, brought to base, and
            // divided by SoundPathResolution to get samples; 5 base units at resolution 0.25 gives
            // 20.
            if (focal_law.ChannelAT != null)
            {
                Double mse_value = focal_law.ChannelAT.ConvertSoundPathToBase(mse, unit);
                mse_value /= focal_law.ChannelAT.SoundPathResolution;
                gate_current.MSE = (UInt32)Math.Ceiling(mse_value);
            }
            else
            {
                // Without an AT channel, the unit's own base conversion is used and its result is
                // stored directly after rounding up. GetHWGateMse mirrors both branches.
                gate_current.MSE = (UInt32)Math.Ceiling(unit.ConvertToBase(mse));
            }

            m_electronic_system.ProgramSettingFPR8Gate(physical_channel, gate_current, gate);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetHWGateMse(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1Gate gate_current = setting.Gates[gate];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            Double mse_samples = 0;
            Double mse_value = 0;
            if (focal_law.ChannelAT != null)
            {
                // Reverse order of the setter: samples times resolution gives sound path, which is
                // then converted to the caller's unit.
                mse_samples = gate_current.MSE;
                mse_samples *= focal_law.ChannelAT.SoundPathResolution;
                mse_value = focal_law.ChannelAT.ConvertSoundPathToUnit(mse_samples, unit);
            }
            else
            {
                mse_value = gate_current.MSE;
                // This is the inverse of the fallback branch: the stored value goes back through
                // the unit's ConvertFromBase with no resolution scaling.
                mse_value = unit.ConvertFromBase(mse_value);
            }

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, mse_value);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHWGateEchoes(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate, Int32 echoes)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The echo count must be at least one. This check shares the InvalidParameterValue
            // code with the gate index check.
            if ((gate < 0) || (gate >= setting.Gates.Count) || (echoes < 1))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1Gate gate_current = setting.Gates[gate];
            gate_current.NumberOfEchoes = (UInt32)echoes;
            m_electronic_system.ProgramSettingFPR8Gate(physical_channel, gate_current, gate);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32> GetHWGateEchoes(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1Gate gate_current = setting.Gates[gate];
            // The echo count is cast back to signed; the setter stores only counts of 1 or more.
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.Ok, (Int32)gate_current.NumberOfEchoes);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnableHWGate(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivF1Gate gate_current = setting.Gates[gate];
            // Only the enable flag changes; the gate's delay, width, threshold and other fields
            // are left as they were.
            gate_current.Enable = enable;
            m_electronic_system.ProgramSettingFPR8Gate(physical_channel, gate_current, gate);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnableHWGate(ivF1Commands.Entities.ivF1RequestObjectChannel channel, ivF1Commands.Entities.ivF1RequestObjectShot shot, Int32 gate)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            if (shot.Value != 0)
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidShotIndex, false);
            
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((gate < 0) || (gate >= setting.Gates.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, false);

            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivF1Gate gate_current = setting.Gates[gate];
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, gate_current.Enable);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalHWGateDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 gate, Boolean deep, Double delay)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // After checking the channel, this forwards to SetHWGateDelay with shot 0, so the gate
            // and AT-channel checks of that method also apply and its error code is returned as
            // is.
            return SetHWGateDelay(channel, (ivF1Commands.Entities.ivF1RequestObjectShot)0, gate, delay);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalHWGateWidth(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 gate, Boolean deep, Double width)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // This forwards to SetHWGateWidth with shot 0, so the gate and AT-channel checks there
            // decide the result.
            return SetHWGateWidth(channel, (ivF1Commands.Entities.ivF1RequestObjectShot)0, gate, width);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalHWGateThreshold(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 gate, Double threshold)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // This forwards to SetHWGateThreshold with shot 0, which checks the gate index and
            // applies the mode-dependent threshold conversion.
            return SetHWGateThreshold(channel, (ivF1Commands.Entities.ivF1RequestObjectShot)0, gate, threshold);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalHWGateMse(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 gate, Double mse)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // This forwards to SetHWGateMse with shot 0, including its fallback when there is no
            // AT channel.
            return SetHWGateMse(channel, (ivF1Commands.Entities.ivF1RequestObjectShot)0, gate, mse);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalHWGateEchoes(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 gate, Int32 echoes)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // This forwards to SetHWGateEchoes with shot 0, so counts below one are still
            // rejected.
            return SetHWGateEchoes(channel, (ivF1Commands.Entities.ivF1RequestObjectShot)0, gate, echoes);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalEnableHWGate(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 gate, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // This forwards to SetEnableHWGate with shot 0, which changes only the gate's enable
            // flag.
            return SetEnableHWGate(channel, (ivF1Commands.Entities.ivF1RequestObjectShot)0, gate, enable);
        }

        //Filtros
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnableIterattiveFilters(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // The iterative filter has enable, mode and order fields. Each is changed by its own
            // command, and all are written through ProgramSettingFPR8IterativeFilter.
            setting.IterativeFilter.Enable = enable;
            m_electronic_system.ProgramSettingFPR8IterativeFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);

        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnableIterativeFilters(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.IterativeFilter.Enable);

        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetIterativeFilterType(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 type)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // The filter type must be 0 or 1 before it is cast to WF1_FPR8_ITERATIVE_FILTER_MODE.
            // Unlike SetWaveform, this range is fixed in code rather than taken from the enum.
            if ((type < 0) || (type > 1))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            setting.IterativeFilter.Mode = (WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE)type;
            m_electronic_system.ProgramSettingFPR8IterativeFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32> GetIterativeFilterType(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.Ok, (Int32)setting.IterativeFilter.Mode);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetIterattiveFilterOrder(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 order)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Negative orders are floored at zero, and there is no upper limit here, unlike the
            // IIR filter order.
            if (order < 0)
                order = 0;

            setting.IterativeFilter.Order = (UInt32)order;
            m_electronic_system.ProgramSettingFPR8IterativeFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32> GetIterativeFilterOrder(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            m_electronic_system.ProgramSettingFPR8IterativeFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.Ok, (Int32)setting.IterativeFilter.Order);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnableIIRFilters(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The IIR enable flag is separate from the pass flags that the three filter commands
            // below manage. Those commands set frequency, order, type and ripple, and decide which
            // of low, high and band pass are on.
            setting.IIRFilter.Enable = enable;
            m_electronic_system.ProgramSettingFPR8IIRFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnableIIRFilters(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, bool>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.IIRFilter.Enable);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHighPassFilter(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean active, Double frequency, Int32 order, Int32 type, Double ripple)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // The type must index a FILTER_TYPE member and the order must lie within
            // MIN_ORDER_IIR_FILTER..MAX_ORDER_IIR_FILTER; otherwise nothing is changed.
            if ((type < 0) || (type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length) || (order < MIN_ORDER_IIR_FILTER) || (order > MAX_ORDER_IIR_FILTER))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // When high and low pass are both already on, the new upper frequency is kept at least
            // 0.4 below the lower frequency. For example, with a lower frequency of 5.0, a request
            // of 4.8 leaves a gap of 0.2, so the upper frequency becomes 4.6. The check uses the
            // flags as they were before this call.
            if (setting.IIRFilter.HighPass && setting.IIRFilter.LowPass)
            {
                setting.IIRFilter.UpperFrequency = (Single)frequency;
                if ((setting.IIRFilter.LowerFrequency - setting.IIRFilter.UpperFrequency) < 0.4f)
                    setting.IIRFilter.UpperFrequency = setting.IIRFilter.LowerFrequency - 0.4f;
            }
            else
                setting.IIRFilter.UpperFrequency = (Single)frequency;
            
            // Order and type are shared by all three filter commands, so the most recent command
            // decides them. Order 1 forces BESSEL whatever type was requested.
            setting.IIRFilter.Order = order;
            setting.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            if (setting.IIRFilter.Order == 1)
                setting.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;

            setting.IIRFilter.PassBandRipple = (Single)ripple;
            // Turning high pass on clears band pass. Turning it off leaves band pass and low pass
            // as they were, so low pass may stay on alongside high pass.
            setting.IIRFilter.HighPass = active;
            if (active)
                setting.IIRFilter.PassBand = false;

            m_electronic_system.ProgramSettingFPR8IIRFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetLowPassFilter(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean active, Double frequency, Int32 order, Int32 type, Double ripple)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            if ((type < 0) || (type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length) || (order < MIN_ORDER_IIR_FILTER) || (order > MAX_ORDER_IIR_FILTER))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            if (order < 0)
                order = 0;

            // LowerFrequency is written as requested; the 0.4 gap against the upper frequency is
            // enforced only when the high-pass command runs.
            setting.IIRFilter.LowerFrequency = (Single)frequency;
            setting.IIRFilter.Order = order;
            setting.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            if (setting.IIRFilter.Order == 1)
                setting.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;

            setting.IIRFilter.PassBandRipple = (Single)ripple;
            // Turning low pass on clears band pass but leaves high pass alone, so the two can be
            // combined.
            setting.IIRFilter.LowPass = active;
            if (active)
                setting.IIRFilter.PassBand = false;

            m_electronic_system.ProgramSettingFPR8IIRFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetBandPassFilter(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean active, Double frequency, Int32 width, Int32 order, int type, Double ripple)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            // Besides the type and order checks shared with the other filter commands, the width
            // selector must be 0 or 1.
            if ((type < 0) || (type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length) || (order < MIN_ORDER_IIR_FILTER) || (order > MAX_ORDER_IIR_FILTER) || (width < MIN_WIDTH_SELECTOR_BAND_PASS_FILTER) || (width > MAX_WIDTH_SELECTOR_BAND_PASS_FILTER))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            setting.IIRFilter.CentralFrequency = (Single)frequency;
            setting.IIRFilter.Order = order;
            setting.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            if (setting.IIRFilter.Order == 1)
                setting.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;

            setting.IIRFilter.PassBandRipple = (Single)ripple;
            // Width selector 1 sets Narrow and 0 clears it.
            setting.IIRFilter.Narrow = width == 1;
            // Turning band pass on switches off both low and high pass, so band pass runs on its
            // own. Turning it off only clears PassBand.
            if (active)
            {
                setting.IIRFilter.LowPass = false;
                setting.IIRFilter.HighPass = false;
            }
            setting.IIRFilter.PassBand = active;
            m_electronic_system.ProgramSettingFPR8IIRFilter(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        //AVG CURVE
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnableTCG(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // The TCG curve is held in the setting's DAC block. Enabling or disabling it does not
            // change the curve's points or mode.
            setting.DAC.Enable = enable;
            m_electronic_system.ProgramSettingFPR8DACEnable(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnableTCG(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.DAC.Enable);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetTCGMode(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 mode, Double referenceLevel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The mode must be 0 or 1, and it is cast to ivF1DAC.MODE. The check runs before the
            // mode is stored.
            if ((mode < 0) || (mode > 1))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            setting.DAC.Mode = (ivF1DAC.MODE)mode;
            //Seteamos el valor de referencia y reprogramamos los puntos
            if (((ivF1DAC.MODE)mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                // The reference level is applied only in attenuation mode. It is passed through a
                // local copy by reference, so whatever the call writes back stays local and is not
                // returned to the caller.
                Double value = referenceLevel;
                m_electronic_system.SetDACReferenceLevel(physical_channel, ref value, 0);
            }
            // The mode is programmed after any reference-level update.
            m_electronic_system.ProgramSettingFPR8DACMode(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGMode> GetTCGMode(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGMode>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, new ivF1Commands.Entities.ivF1ResponseObjectTCGMode());

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // The response always carries the mode. ReferenceLevel is filled only in attenuation
            // mode and otherwise keeps the response object's default.
            ivF1Commands.Entities.ivF1ResponseObjectTCGMode tcg_mode = new ivF1Commands.Entities.ivF1ResponseObjectTCGMode();
            tcg_mode.Mode = (Int32)setting.DAC.Mode;

            if (((ivF1DAC.MODE)setting.DAC.Mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
                tcg_mode.ReferenceLevel = setting.DAC.ReferenceLevel;

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGMode>(ivF1Commands.Entities.ivF1CommandError.Ok, tcg_mode);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> AddTCGPoint(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;
            // A default-initialised point is handed by reference to the system's add routine. No
            // result from that call is checked, and the command reports Ok.
            WivF1.WDACFPR8_POINT point = new WivF1.WDACFPR8_POINT();
            m_electronic_system.ProgramSettingFPR8NewDACPoint(physical_channel, ref point);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> RemoveTCGPoint(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 point)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // Point indices run from 0 to PointsNumber - 1, and an out-of-range index returns
            // InvalidParameterValue before anything is deleted.
            if ((point < 0) || (point >= setting.DAC.PointsNumber))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, new ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue());

            m_electronic_system.ProgramSettingFPR8DeleteDACPoint(physical_channel, (UInt32)point);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetTCGPointValue(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 point, Double gain, Double delay)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            // Uses the same point index range as RemoveTCGPoint, checked before any conversion is
            // done.
            if ((point < 0) || (point >= setting.DAC.PointsNumber))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, new ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue());

            mutUnit unit = physical_channel.SoundPathUnit;
            // Point timing is computed through the front-wall channel; without one, the command
            // returns FrontWallMemberMissing and the point is left unchanged.
            ivF1Channel channelFW = focal_law.ChannelFW;
            if (channelFW == null)
            {
                channelFW = focal_law.ChannelAT;
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing);
            }

            WivF1.WDACFPR8_POINT point_value = new WivF1.WDACFPR8_POINT();
            // Gain is stored in tenths and rounded up, as for analog gain, so 6.05 becomes 61.
            point_value.Gain = (Int32)Math.Ceiling(gain * 10.0);
            Double user_unit_value = channelFW.ConvertSoundPathToBase(delay, unit);
            // The delay is turned into base sound path, then into front-wall samples, and the
            // A-scan window Start is added. The point is therefore placed relative to sample 0
            // rather than to the window. Negative results are clamped to zero.
            user_unit_value = (channelFW.SoundPathToSample(user_unit_value, true) + setting.AcqASCAN.Start);
            if (user_unit_value < 0)
                user_unit_value = 0;

            // The sample position is then scaled by 62.5 / SamplingFrequency, rounded up and
            // forced even. For example, with SamplingFrequency 125, sample 1001 becomes 500.5,
            // then 501, then 500.
            user_unit_value *= (62.5 / channelFW.SamplingFrequency);
            point_value.Time = (UInt32)Math.Ceiling(user_unit_value);
            point_value.Time = (point_value.Time / 2) * 2;
            // The edit routine reports success as a Boolean, and a false result reaches the caller
            // as InvalidParameterValue.
            if (!m_electronic_system.ProgramSettingFPR8EditDACPoint(physical_channel, (UInt32)point, ref point_value))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue> GetTCGPointValue(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Int32 point)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, new ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue());

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            if ((point < 0) || (point >= setting.DAC.PointsNumber))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue>(ivF1Commands.Entities.ivF1CommandError.InvalidParameterValue, new ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue());

            mutUnit unit = physical_channel.SoundPathUnit;
            ivF1Channel channelFW = focal_law.ChannelFW;
            if (channelFW == null)
            {
                channelFW = focal_law.ChannelAT;
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue>(ivF1Commands.Entities.ivF1CommandError.FrontWallMemberMissing, new ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue());
            }

            WivF1.WDACFPR8_POINT point_value = setting.DAC.GetPoint((UInt32)point);
            ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue tcg_point = new ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue();
            // Gain is read back in tenths, so a stored 61 reads as 6.1.
            tcg_point.Gain = (Double)point_value.Gain / 10.0;
            UInt32 sample = point_value.Time;
            sample = ((sample * 2) / 2);
            Double user_unit_value = sample / (62.5 / channelFW.SamplingFrequency);
            // This reverses the setter's scaling: the time is divided by 62.5 / SamplingFrequency,
            // the window Start is subtracted, and the front-wall channel turns the samples back
            // into sound path. For example, time 500 at SamplingFrequency 125 gives 1000 samples,
            // which is 900 with Start 100.
            user_unit_value = channelFW.SampleToSoundPath(user_unit_value - setting.AcqASCAN.Start, true);
            Double Delay = user_unit_value;
            tcg_point.Delay = Delay;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, ivF1Commands.Entities.ivF1ResponseObjectTCGPointValue>(ivF1Commands.Entities.ivF1CommandError.Ok, tcg_point);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32> GetNumberOfTCGPoints(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // The point count comes straight from the DAC block and bounds the indices that the
            // point commands accept.
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Int32>(ivF1Commands.Entities.ivF1CommandError.Ok, (Int32)setting.DAC.PointsNumber);
        }

        //RAW
        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetEnableRawASCAN(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Boolean enable)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            // The raw A-scan window is separate from the main acquisition window; its enable,
            // delay and field each have their own program calls.
            setting.RawSCAN.Enable = enable;
            m_electronic_system.ProgramSettingFPR8EnableRaw(physical_channel);
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetEnableRawASCAN(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, bool>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;

            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, setting.RawSCAN.Enable);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetRawASCANDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double delay)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;

            // Negative delays are floored at zero before conversion through the RAW channel.
            if (delay < 0)
                delay = 0;

            mutUnit unit = physical_channel.SoundPathUnit;
            Double delay_value = focal_law.ChannelRAW.ConvertUnitToSample(delay, unit, null);
            // The raw window keeps its width as it moves, measured exclusively as End - Start.
            // Start 10 and End 110 give 100, so a new Start of 40 gives End 140.
            UInt32 width = setting.RawSCAN.End - setting.RawSCAN.Start;
            setting.RawSCAN.Start = (UInt32)Math.Ceiling(delay_value);
            setting.RawSCAN.End = setting.RawSCAN.Start + width;
            m_electronic_system.ProgramSettingFPR8FieldRAW(physical_channel);
            // In apply-to-all mode, the raw window is propagated with its own call, distinct from
            // the ones used for the A-scan window and the interface gate.
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramRawASCANApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetRawASCANDelay(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            UInt32 start = setting.RawSCAN.Start;
            // The delay is the raw window Start converted back through the RAW channel, so it
            // shows the ceiling applied by the setter.
            Double delay = focal_law.ChannelRAW.ConvertSampleToUnit(start, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, delay);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetRawASCANField(ivF1Commands.Entities.ivF1RequestObjectChannel channel, Double field)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            
            // Fields below 1 are raised to 1 in the caller's unit before conversion. The interface
            // gate width, by contrast, is floored at one sample after conversion.
            if (field < 1.0)
                field = 1.0;

            Double range_value_us = focal_law.ChannelRAW.ConvertUnitToSample(field, unit, null);
            
            // Only End moves. The converted length is rounded up and added to Start, so the width
            // stays exclusive, which matches GetRawASCANField.
            setting.RawSCAN.End = setting.RawSCAN.Start + (UInt32)Math.Ceiling(range_value_us);
            m_electronic_system.ProgramSettingFPR8FieldRAW(physical_channel);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
                m_electronic_system.ProgramRawASCANApplyToAll(physical_channel);

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetRawASCANField(ivF1Commands.Entities.ivF1RequestObjectChannel channel)
        {
            if ((channel.Value < 0) || (channel.Value >= m_electronic_system.PhysicalChannels.Count))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, 0);

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8 setting = (ivSettingFPR8)physical_channel.SettingRX;
            ivF1FocalLaw focal_law = (physical_channel.Scan.Shots[0].FocalLawRX) as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;

            // Reads the exclusive width back and converts it with the RAW channel; GetField, by
            // contrast, adds one because the A-scan window is inclusive.
            UInt32 width = setting.RawSCAN.End - setting.RawSCAN.Start;
            Double field = focal_law.ChannelRAW.ConvertSampleToUnit(width, unit, null);
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, field);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetPulserVoltage(UInt32 mac, Double voltage)
        {
            // Module-wide commands address an FPR8 module by MAC rather than by channel index. The
            // module returned by the configuration is cast to ivFPR8, and no channel check
            // applies.
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Negative voltages are floored at zero and fractions are rounded up, so 99.2 becomes
            // 100; there is no upper clamp here.
            if (voltage < 0.0)
                voltage = 0.0;

            fpr8_module.PulserVoltage = (UInt32)Math.Ceiling(voltage);
            // The module is programmed with itself as the argument, and the electronic system is
            // then notified through OnAfterProgram. The same two calls follow every module-wide
            // setter except SetSingleProbeMode.
            fpr8_module.Program(fpr8_module);
            m_electronic_system.OnAfterProgram();

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double> GetPulserVoltage(UInt32 mac)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Returns the stored whole-number value, which reflects the ceiling applied by
            // SetPulserVoltage.
            Double voltage = fpr8_module.PulserVoltage;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Double>(ivF1Commands.Entities.ivF1CommandError.Ok, voltage);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetSingleProbeMode(UInt32 mac, Int32 channelIndex, Boolean singleProbe)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // The index here counts the module's physical inputs, bounded by GetMaxPhysicalInputs,
            // not the system-wide PhysicalChannels list.
            if ((channelIndex < 0) || (channelIndex >= fpr8_module.GetMaxPhysicalInputs()))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            // The pulse-echo flag is set for this input, and only this input is reprogrammed. The
            // system is then notified through OnProbeConnexionChange instead of OnAfterProgram.
            fpr8_module.SetPulseEchoModeOn((UInt32)channelIndex, singleProbe);
            fpr8_module.ProgramPulseEchoModeOn((UInt32)channelIndex);
            m_electronic_system.OnProbeConnexionChange();

            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetSingleProbeMode(UInt32 mac, Int32 channelIndex)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            if ((channelIndex < 0) || (channelIndex >= fpr8_module.GetMaxPhysicalInputs()))
                return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.InvalidPhysicalChannelIndex, false);

            // Reads the same per-input pulse-echo flag that SetSingleProbeMode writes, after the
            // same input range check.
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, fpr8_module.GetPulseEchoModeOn((UInt32)channelIndex));
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetHighVoltageOff(UInt32 mac, Boolean enable)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // The flag is stored on the module, and the whole module is then reprogrammed and
            // announced.
            fpr8_module.HighVoltageOff = enable;
            fpr8_module.Program(fpr8_module);
            m_electronic_system.OnAfterProgram();
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetHighVoltageOff(UInt32 mac)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            Boolean state = fpr8_module.HighVoltageOff;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, state);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetGlobalTXEnable(UInt32 mac, Boolean enable)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Uses the same store, program and notify sequence as the other module-wide flags.
            fpr8_module.GlobalTXEnable = enable;
            fpr8_module.Program(fpr8_module);
            m_electronic_system.OnAfterProgram();
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetGlobalTXEnable(UInt32 mac)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            Boolean state = fpr8_module.GlobalTXEnable;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, state);
        }

        public override ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError> SetNearFieldMatchingOn(UInt32 mac, Boolean enable)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Uses the same store, program and notify sequence as SetHighVoltageOff and
            // SetGlobalTXEnable.
            fpr8_module.NearFieldMatchinOn = enable;
            fpr8_module.Program(fpr8_module);
            m_electronic_system.OnAfterProgram();
            return new ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>(ivF1Commands.Entities.ivF1CommandError.Ok);
        }

        public override ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean> GetNearFieldMatchingOn(UInt32 mac)
        {
            ivFPR8 fpr8_module = (ivFPR8)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            Boolean state = fpr8_module.NearFieldMatchinOn;
            return new ivCommands.Logic.Utils.ivCommandValueResult<ivF1Commands.Entities.ivF1CommandError, Boolean>(ivF1Commands.Entities.ivF1CommandError.Ok, state);
        }
    }
}
