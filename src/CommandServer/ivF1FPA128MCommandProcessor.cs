/*
 * Turns server commands into reads and writes of FPA128M acquisition state and pushes every change
 * to the hardware. Channel commands check the channel index first, then any shot, gate or TCG
 * point index. They then read or write the channel's RX or TX setting, the shot's focal law, a
 * gate on that focal law, or a module found by MAC, and each write is followed by the matching
 * Program call on m_electronic_system. Setters clamp the caller's value and round it up into the
 * stored integer form: tenths for gains, samples for positions and widths, percent for thresholds.
 * Getters reverse the same arithmetic. Failures come back as ivF1CommandError codes inside the
 * result object.
 */
using System.Linq;
using System;
using mutKernel;
using WivF1;
using ivF1Commands.Entities;
using ivCommands.Logic.Utils;
using ivF1.CommandServer.Utils;

namespace ivF1.CommandServer
{
    /// <summary>
    /// Every override follows one shape: check the indices, fetch the objects, write a field, then
    /// call Program. The Program call always comes after the field is written, so the hardware sees
    /// the new value. Getters with a bad index return an error code together with a placeholder
    /// value (0, 0.0, false or an empty response object).
    /// </summary>
    class ivF1FPA128MCommandProcessor : ivF1AbstractCommandProcessor
    {
        /// <summary>
        /// Inclusive bounds for the order argument of the three IIR filter setters. An order of 0
        /// or 3 returns InvalidParameter before anything is changed.
        /// </summary>
        const int MIN_ORDER_IIR_FILTER = 1;
        const int MAX_ORDER_IIR_FILTER = 2;
        /// <summary>
        /// Inclusive bounds for the band-pass width selector, where 1 sets Narrow and 0 clears it.
        /// SetIterativeFilterType also uses the upper bound, so it accepts only types 0 and 1.
        /// </summary>
        const int MIN_WIDTH_SELECTOR_BAND_PASS_FILTER = 0;
        const int MAX_WIDTH_SELECTOR_BAND_PASS_FILTER = 1;

        /// <summary>
        /// The system passed here is the only state this processor holds. Every command reads
        /// channels, modules and the acquisition manager through m_electronic_system and programs
        /// hardware through it, so the processor keeps no settings of its own.
        /// </summary>
        public ivF1FPA128MCommandProcessor(ivF1 electronic_system)
        {
            m_electronic_system = electronic_system;
        }

        /// <summary>
        /// Negative gains become 0. The value is stored as a ceiling of tenths. For example, 12.34
        /// becomes 123.4, which rounds up to 124, and GetAnalogGain will then report 12.4.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetAnalogGain(ivF1RequestObjectChannel channel, double gain)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // The bounds check above makes this index valid. The cast requires the list entry to
            // be an ivF1PhysicalChannel; otherwise it throws InvalidCastException instead of
            // returning an error code.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // Analog gain lives on the receive-side setting. SetPulseWidth uses SettingTX instead.
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set analog gain
            if (gain < 0)
                gain = 0;

            // Math.Ceiling rounds any fraction of a tenth upward. An input of 0.01 therefore
            // stores 1, which reads back as 0.1.
            setting.Gain = (uint)Math.Ceiling(gain * 10.0);
            // This programs only the gain field of the channel's setting. The digital gain and
            // other fields have their own Program calls.
            m_electronic_system.ProgramSettingFPA128MGain(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reverses the tenths encoding. A stored value of 124 is divided by 10.0 in floating point
        /// and returns 12.4.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetAnalogGain(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Get analog gain
            double gain = setting.Gain / 10.0;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, gain);
        }

        /// <summary>
        /// Uses the same tenths-and-ceiling encoding as SetAnalogGain, but writes the separate
        /// DigitalGain field. Analog gain is not touched. For example, 6.05 is stored as 61.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetDigitalGain(ivF1RequestObjectChannel channel, double gain)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set digital gain
            if (gain < 0)
                gain = 0;

            // The ceiling means the stored value is never below ten times the request. For
            // example, 3.0 stores 30 and 3.01 stores 31.
            setting.DigitalGain = (uint)Math.Ceiling(gain * 10.0);
            m_electronic_system.ProgramSettingFPA128MDigitalGain(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Divides the stored DigitalGain by 10.0, so 61 reads back as 6.1.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetDigitalGain(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Get digital gain
            double gain = setting.DigitalGain / 10.0;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, gain);
        }

        /// <summary>
        /// Gain correction is kept per shot on the shot's receive focal law, not on the channel
        /// setting. This means different shots of one channel can carry different corrections.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetAnalogGainCorrection(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double gain)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // The shot can only be checked once the channel is known, because the valid shot range
            // is this channel's Scan.Shots.Count.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            // The as cast yields null when FocalLawRX is not an ivF1FocalLaw. The next check turns
            // that case, and a missing inner FocalLaw, into NotExistsFocalLawOrSettings.
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            if (focal_law == null || focal_law.FocalLaw == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotExistsFocalLawOrSettings);


            // Set analog gain correction
            if (gain < 0)
                gain = 0;

            // Negative corrections were already raised to 0. The value is stored in tenths,
            // rounded up. For example, 1.25 is stored as 13.
            focal_law.FocalLaw.CorrectionGain = (uint)Math.Ceiling(gain * 10.0);

            // The shot index tells the system which focal law to reprogram. The other shots keep
            // their corrections.
            m_electronic_system.ProgramFocalLawFPA128MCorrectionGain(phys_ch, shot.Value);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Applies the same validation order as the setter: channel, then shot, then the presence
        /// of the focal law. Each failure returns 0.0 with its own error code.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetAnalogGainCorrection(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            if (focal_law == null || focal_law.FocalLaw == null)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotExistsFocalLawOrSettings, 0.0);

            // Divides the stored tenths by 10.0, so a stored 13 reads as 1.3.
            double gain = focal_law.FocalLaw.CorrectionGain / 10.0;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, gain);
        }

        /// <summary>
        /// Clamps the width to the inclusive range 20 to 500 before the channel is looked up, then
        /// rounds up to a whole number. For example, 10 becomes 20, 900 becomes 500, and 37.2
        /// becomes 38.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetPulseWidth(ivF1RequestObjectChannel channel, double pulseWidth)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Set pulse width
            // Limits
            if (pulseWidth < 20.0)
                pulseWidth = 20.0;
            else if (pulseWidth > 500.0)
                pulseWidth = 500.0;

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // Pulse width is a transmit property, so it is read from and written to SettingTX,
            // unlike the receive fields in this class.
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingTX;

            setting.PulseWidth = (uint)Math.Ceiling(pulseWidth);
            m_electronic_system.ProgramSettingFPA128MPulseWidth(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetPulseWidth(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            // Reads SettingTX to match SetPulseWidth. The whole-number value is returned as a
            // double.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingTX;

            double pulseWidth = (double)setting.PulseWidth;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, pulseWidth);
        }

        /// <summary>
        /// Changes only the Mute.Enable flag. Mute.Length keeps its last value and is programmed
        /// through the same ProgramSettingFPA128MMute call.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetMuteEnable(ivF1RequestObjectChannel channel, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            setting.Mute.Enable = enable;
            m_electronic_system.ProgramSettingFPA128MMute(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetMuteEnable(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            bool enable = setting.Mute.Enable;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, enable);
        }

        //in mm us
        public override ivCommandResult<ivF1CommandError> SetMuteLength(ivF1RequestObjectChannel channel, double length)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Only channel validation happens here. The shot used for unit conversion is always
            // shot 0, so the channel must have at least one shot.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Only the forward channel of shot 0's focal law is checked. Its raw channel is passed
            // through to the conversion as the third argument.
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (focal_law.ChannelFW == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotExistsFocalLawOrSettings);

            // The mute length arrives in the channel's sound-path unit. That unit tells the
            // conversion how to interpret the number.
            mutUnit mu = phys_ch.SoundPathUnit;

            // Set mute length
            if (length < 0)
                length = 0;

            // Converts the caller's unit to samples using shot 0's focal law. The result is then
            // rounded up, so a fractional sample adds one whole sample.
            double new_length = focal_law.ChannelFW.ConvertUnitToSample(length, mu, focal_law.ChannelRAW);
            setting.Mute.Length = (uint)Math.Ceiling(new_length);
            m_electronic_system.ProgramSettingFPA128MMute(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        //in mm us
        public override ivCommandValueResult<ivF1CommandError, double> GetMuteLength(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            // Looks up channel, setting and shot 0's focal law in the same way as SetMuteLength,
            // so the two conversions use the same channels.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (focal_law.ChannelFW == null)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotExistsFocalLawOrSettings, 0.0);

            // Get mute length
            double length = setting.Mute.Length;

            mutUnit mu = phys_ch.SoundPathUnit;
            // The reverse of SetMuteLength's conversion, using the same forward channel, unit and
            // raw channel. Because the setter rounded up, a set-then-get can return a slightly
            // larger value.
            double new_length = focal_law.ChannelFW.ConvertSampleToUnit(length, mu, focal_law.ChannelRAW);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, new_length);
        }

        /// <summary>
        /// The waveform code must be from 0 up to the number of WF1_FPA128M_SIGNAL_MODE values
        /// minus one. The cast then maps it to an enum member only when the enum is numbered
        /// contiguously from zero.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetWaveform(ivF1RequestObjectChannel channel, int waveType)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Validate waveType
            if (waveType < 0 || waveType >= Enum.GetValues(typeof(WF1_FPA128M_SIGNAL_MODE)).Length)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // The signal mode is stored on the RX setting. The threshold setters and getters in
            // this class read it to choose between the linear and decibel conversions.
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set waveform
            setting.SignalMode = (WF1_FPA128M_SIGNAL_MODE)waveType;
            // Programs only the signal mode. Thresholds already stored in percent are left
            // unchanged, but their conversion to and from the caller's unit changes with the new
            // mode.
            m_electronic_system.ProgramSettingFPA128MSignalMode(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the stored enum member as its integer value, the same numbering SetWaveform
        /// accepts.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetWaveform(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            int waveType = (int)setting.SignalMode;

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, waveType);
        }

        // in mm us
        public override ivCommandResult<ivF1CommandError> SetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double delay)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // The delay is kept per shot on the shot's focal law, in its AcqASCAN window. Only the
            // shot chosen here moves unless ApplyToAllChannels propagates it further below.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            // The delay is given in the channel's sound-path unit and converted with the forward
            // channel. Null is passed where SetMuteLength passes the raw channel.
            mutUnit mu = phys_ch.SoundPathUnit;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            // AcqASCAN holds an inclusive Start..End sample window. The setter moves Start and
            // keeps the window length.
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;
            
            // Set acquisition delay
            double new_start = focal_law.ChannelFW.ConvertUnitToSample(delay, mu, null);
            // The converted start is clamped to 0..32766 before the window length is added. A
            // negative delay therefore starts the window at sample 0.
            if (new_start < 0)
                new_start = 0;
            else if (new_start > 32766)
                new_start = 32766;

            // Because the window is inclusive, the length is End minus Start plus one. For
            // example, Start 100 and End 1099 give 1000 samples.
            uint amplitude = global_fpa128m_fl.AcqASCAN.End - global_fpa128m_fl.AcqASCAN.Start + 1;
            // This is the candidate last sample if the window keeps its length at the new start.
            // It decides whether the window has to be pulled back.
            uint end = (uint)new_start + amplitude - 1;

            // If the window would run past sample 32767, it is slid back so that it ends exactly
            // there with the same length. For example, a length of 1000 and a new start of 32000
            // give a candidate end of 32999, so Start becomes 31768 and End becomes 32767.
            if (end > 32767)
            {
                global_fpa128m_fl.AcqASCAN.Start = 32767u - amplitude + 1;
                global_fpa128m_fl.AcqASCAN.End = 32767u;
            }
            else
            {
                // Otherwise the start is rounded to the nearest sample and End is placed length
                // minus one samples later, which preserves the window length.
                global_fpa128m_fl.AcqASCAN.Start = (uint)Math.Round(new_start);
                global_fpa128m_fl.AcqASCAN.End = global_fpa128m_fl.AcqASCAN.Start + amplitude - 1;
            }

            // Programs the acquisition window for this shot only.
            m_electronic_system.ProgramSettingFPA128MFieldACQ(phys_ch, shot.Value);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                // When the acquisition manager's ApplyToAllChannels flag is set, the same A-scan
                // window is also pushed to the other channels from this channel.
                m_electronic_system.ProgramASCANApplyToAll(phys_ch);
            }
            
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the window Start of the chosen shot and converts it back into the channel's
        /// sound-path unit with the same forward channel used by SetDelay.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            // This uses the same sound-path unit that SetDelay converts from, so the returned
            // number is in the unit the caller set it in.
            mutUnit mu = phys_ch.SoundPathUnit;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            // The delay is taken from Start alone. The window length has no effect on it.
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;
            
            // Get acquisition delay
            double delay = focal_law.ChannelFW.ConvertSampleToUnit(global_fpa128m_fl.AcqASCAN.Start, mu, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, delay);
        }

        // in mm us
        public override ivCommandResult<ivF1CommandError> SetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double field)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // SetField keeps Start fixed and moves only End. SetDelay, by contrast, keeps the
            // length and moves Start.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // At least one receive focal law must exist on the setting. Otherwise the call returns
            // NotExistsFocalLawOrSettings before touching the shot.
            if (setting.FocalLawsRX.Count <= 0)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotExistsFocalLawOrSettings);
            
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            // Without a forward channel there is nothing to convert the field with, so the call
            // stops with an error code and leaves the window untouched.
            if (focal_law.ChannelFW == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotExistsFocalLawOrSettings);

            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;
            // The field, like the delay, is given in the channel's sound-path unit.
            mutUnit mu = phys_ch.SoundPathUnit;

            // Set acquisition field (samples)
            double new_field = focal_law.ChannelFW.ConvertUnitToSample(field, mu, null);

            // Despite its name, start holds the would-be end position (Start plus field samples),
            // truncated. A negative sum leaves it at 0.
            uint start = 0;
            if ((global_fpa128m_fl.AcqASCAN.Start + new_field) > 0)
            {
                start = (uint)(global_fpa128m_fl.AcqASCAN.Start + new_field);
            }

            // A window that would reach past sample 32767 is capped there. The requested length is
            // not preserved in that case.
            if (start > 32767)
                global_fpa128m_fl.AcqASCAN.End = 32767u;
            else
            {
                if (Math.Round(new_field) + global_fpa128m_fl.AcqASCAN.Start > 0)
                {
                    // End is inclusive, so one is subtracted. For example, Start 100 and a field
                    // of 500.4 samples round to 500, which gives End 599.
                    global_fpa128m_fl.AcqASCAN.End = (uint)Math.Round(new_field) + global_fpa128m_fl.AcqASCAN.Start - 1;
                }
                else
                {
                    // A field that would end at or before sample 0 collapses End to 0.
                    global_fpa128m_fl.AcqASCAN.End = 0;
                }
                
            }

            // Programs only this shot's acquisition window. Start is unchanged, so only the length
            // differs from the previous state.
            m_electronic_system.ProgramSettingFPA128MFieldACQ(phys_ch, shot.Value);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                // Propagation to the other channels follows the same ApplyToAllChannels rule as
                // SetDelay.
                m_electronic_system.ProgramASCANApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the window span as End minus Start, converted from samples into the channel's
        /// sound-path unit.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            // Starts at 0.0 so that the missing-forward-channel path returns 0.0 along with its
            // error code.
            double field = 0.0;
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            // Only the forward channel is checked. A shot without it returns
            // NotExistsFocalLawOrSettings.
            if (focal_law.ChannelFW == null)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotExistsFocalLawOrSettings, field);

            // The span is End minus Start with no plus one. For example, Start 100 and End 599
            // give 499 samples before conversion.
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;
            // Get acquisition field (samples)
            field = (double)(global_fpa128m_fl.AcqASCAN.End - global_fpa128m_fl.AcqASCAN.Start);
            mutUnit mu = phys_ch.SoundPathUnit;
            // Uses the same conversion as SetField, with null as the third argument.
            double field_mm_us = focal_law.ChannelFW.ConvertSampleToUnit(field, mu, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, field_mm_us);
        }

        /// <summary>
        /// Returns the constant 125.0 with Ok for any channel argument. No index check is done, so
        /// even an out-of-range channel succeeds.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetBaseSamplingFrequency(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, 125.0);
        }

        /// <summary>
        /// Negative values become 0, and the rest are rounded up to a whole number. For example,
        /// 2.1 stores 3 on the RX setting's FrequencyPreescaler.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetFrecuencyPrescaler(ivF1RequestObjectChannel channel, double frequency)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set acq frequency presclaer
            if (frequency < 0)
                frequency = 0;

            setting.FrequencyPreescaler = (uint)Math.Ceiling(frequency);
            m_electronic_system.ProgramSettingFPA128MFrequencyPreescaler(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the stored whole-number prescaler as a double, so a value set as 2.1 reads back
        /// as 3.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetFrecuencyPrescaler(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, setting.FrequencyPreescaler);
        }

        /// <summary>
        /// The interface gate belongs to the channel's RX setting. This method writes only its
        /// Enable flag.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateEnabled(ivF1RequestObjectChannel channel, bool enabled)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set interface gate enabled
            setting.InterfaceGate.Enable = enabled;
            // The gate is programmed before it is propagated and before calibration adapts, so
            // both later steps see the new enable state.
            m_electronic_system.ProgramSettingFPA128MInterfaceGate(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                // With ApplyToAllChannels set, the whole interface gate of this channel is copied
                // to the others, not just the flag.
                m_electronic_system.ProgramInterfaceGateApplyToAll(phys_ch);
            }

            // Of the interface gate setters, only this one notifies the calibration. It does so
            // only when a calibration object exists.
            if (m_electronic_system.Calibration != null)
                m_electronic_system.Calibration.AdaptToInterfaceGate();

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the Enable flag straight from the RX setting without touching the hardware.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetInterfaceGateEnabled(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            bool enabled = setting.InterfaceGate.Enable;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, enabled);
        }
        
        // in mm us
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateDelay(ivF1RequestObjectChannel channel, double delay)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Delay and width of the interface gate are converted with shot 0's raw channel. The
            // channel needs at least one shot.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // A missing raw channel stops the call, because every conversion below depends on it.
            if (focal_law.ChannelRAW == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotExistsFocalLawOrSettings);

            mutUnit mu = phys_ch.SoundPathUnit;

            // Set interface gate delay
            double delay_samples = focal_law.ChannelRAW.ConvertUnitToSample(delay, mu, null);
            // Negative converted delays are raised to sample 0.
            if (delay_samples < 0)
                delay_samples = 0;

            // Only microsecond units are multiplied by the raw channel's current compression
            // factor. Other units keep the converted sample count. GetInterfaceGateDelay divides
            // by the same factor.
            if (mu.SubType == mutUnit.SubTypeUnit.SUST_US)
                delay_samples *= focal_law.ChannelRAW.CurrentFactorCompression;

            // The local named end actually holds the gate width (End minus Start). It is reapplied
            // after Start moves, so the gate keeps its width.
            uint end = setting.InterfaceGate.End - setting.InterfaceGate.Start;
            // The start is rounded up to a whole sample. For example, a delay of 350.2 samples
            // gives Start 351. With a previous Start 200 and End 260, End then becomes 411.
            setting.InterfaceGate.Start = (uint)Math.Ceiling(delay_samples);
            setting.InterfaceGate.End = setting.InterfaceGate.Start + end;

            // Programs the full interface gate from the RX setting, including the new Start and
            // End.
            m_electronic_system.ProgramSettingFPA128MInterfaceGate(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                // Propagation follows the ApplyToAllChannels flag, as in the other interface gate
                // setters.
                m_electronic_system.ProgramInterfaceGateApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reverses SetInterfaceGateDelay. It divides Start by the compression factor for
        /// microsecond units, then converts the samples to the caller's unit with shot 0's raw
        /// channel.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateDelay(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (focal_law.ChannelRAW == null)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotExistsFocalLawOrSettings, 0.0);

            // The delay is Start alone. The gate width is not involved.
            double delay_samples = setting.InterfaceGate.Start;
            mutUnit mu = phys_ch.SoundPathUnit;

            // Divides by the same factor the setter multiplied by, so that a microsecond value
            // survives the round trip apart from the ceiling in the setter.
            if (mu.SubType == mutUnit.SubTypeUnit.SUST_US)
                delay_samples /= focal_law.ChannelRAW.CurrentFactorCompression;

            // Get interface gate delay
            double delay = focal_law.ChannelRAW.ConvertSampleToUnit(delay_samples, mu, null);
            
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, delay);
        }
        
        // in mm us
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateWidth(ivF1RequestObjectChannel channel, double width)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Changes only End, measured from the current Start, so the gate delay is unchanged.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit mu = phys_ch.SoundPathUnit;

            // Set interface gate width (RAW samples)
            double width_samples = focal_law.ChannelRAW.ConvertUnitToSample(width, mu, null);

            // The width is raised to at least one sample before compression scaling, so the gate
            // is never programmed with zero width from here.
            if (width_samples < 1)
                width_samples = 1;

            // As in the delay setter, only microsecond units are scaled by the compression factor.
            // For example, 40.3 samples at factor 2 becomes 80.6, which rounds up to 81.
            if (mu.SubType == mutUnit.SubTypeUnit.SUST_US)
                width_samples *= focal_law.ChannelRAW.CurrentFactorCompression;

            // End is Start plus the rounded-up width. Continuing the example, Start 351 gives End
            // 432.
            setting.InterfaceGate.End = setting.InterfaceGate.Start + (uint)Math.Ceiling(width_samples);
            m_electronic_system.ProgramSettingFPA128MInterfaceGate(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reverses the width setter: End minus Start, divided by the compression factor for
        /// microsecond units, then converted to the caller's unit with shot 0's raw channel.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateWidth(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // Get interface gate width
            double width = setting.InterfaceGate.End - setting.InterfaceGate.Start;
            mutUnit mu = phys_ch.SoundPathUnit;

            if (mu.SubType == mutUnit.SubTypeUnit.SUST_US)
                width /= focal_law.ChannelRAW.CurrentFactorCompression;

            // The conversion uses the raw channel, as the setter does. A width in mm is returned
            // without any compression scaling.
            double width_us = focal_law.ChannelRAW.ConvertSampleToUnit(width, mu, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, width_us);
        }
        
        /// <summary>
        /// Interface gate thresholds are stored as whole percent from 1 to 100. The caller's value
        /// is first converted from the channel's amplitude unit, and the formula depends on the RX
        /// signal mode.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateThreshold(ivF1RequestObjectChannel channel, double threshold)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // The amplitude unit is used here, not the sound-path unit, because a threshold is a
            // level rather than a position.
            mutUnit mu = phys_ch.AmplitudeUnit;
            double amplitude_min_pc = 0;
            // These defaults are passed by ref. The limits call can replace them, and the values
            // it leaves are the ones the conversion uses.
            double amplitude_max_pc = 100;

            focal_law.ChannelRAW.GetAmplitudeLimits(ref amplitude_min_pc, ref amplitude_max_pc, mu);

            // Set interface gate threshold (%)
            double new_threshold = threshold;

            // Rectified modes use a linear mapping. Every other mode uses the decibel formulas
            // below. A percent unit skips both and is stored as given.
            switch (setting.SignalMode)
            {
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    // Voltage in linear scale
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)
                    {
                        // Maps the amplitude range onto 0..100 percent. For example, limits 0 and
                        // 2 give a slope of 0.02, so a threshold of 1.0 becomes 50 percent.
                        double slope = (amplitude_max_pc - amplitude_min_pc) / 100.0;
                        new_threshold = (threshold - amplitude_min_pc) / slope;
                    }
                    break;
                default:
                    // In non-rectified modes only the two decibel subtypes are converted. Any
                    // other non-percent unit passes through unchanged into the clamp below.
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)  // Not %
                    {
                        switch (mu.SubType)
                        {
                            case mutUnit.SubTypeUnit.SUST_DB_FS:
                                // dbFS with 0 to -60 as limit values
                                new_threshold = 100.0 * Math.Pow(10.0, (threshold - amplitude_max_pc) / 20.0);
                                break;
                            case mutUnit.SubTypeUnit.SUST_DB_AMPLITUDE:
                                // dbAmplitude with 0 to +60 as limit values
                                new_threshold = 100.0 * Math.Pow(10.0, threshold / 20.0);
                                break;
                        }
                    }
                    break;
            }

            // Zero or negative results become 1 rather than 0, and anything above 100 becomes 100.
            // The stored threshold is therefore always from 1 to 100.
            if (new_threshold <= 0.0)
                new_threshold = 1.0;
            if (new_threshold > 100)
                new_threshold = 100;

            // The percentage is rounded up to a whole number. For example, 50.1 is stored as 51.
            setting.InterfaceGate.Threshold = (uint)Math.Ceiling(new_threshold);
            // Programs the interface gate with the new threshold, then propagates it when
            // ApplyToAllChannels is set.
            m_electronic_system.ProgramSettingFPA128MInterfaceGate(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reverses the threshold setter using the same mode and unit selection and the same limits
        /// from shot 0's raw channel. The stored percent is turned back into the caller's amplitude
        /// unit.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateThreshold(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit mu = phys_ch.AmplitudeUnit;
            double amplitude_min_pc = 0;
            double amplitude_max_pc = 100;

            focal_law.ChannelRAW.GetAmplitudeLimits(ref amplitude_min_pc, ref amplitude_max_pc, mu);

            // Get interface gate threshold (%)
            double threshold = setting.InterfaceGate.Threshold;
            // Starts from the stored percent. A percent unit, or a unit that has no conversion, is
            // returned unchanged.
            double result = threshold;

            switch (setting.SignalMode)
            {
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    // Voltage in linear scale
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)
                    {
                        double slope = (amplitude_max_pc - amplitude_min_pc) / 100.0;
                        // The inverse of the linear mapping. For example, 51 percent with limits 0
                        // and 2 gives 1.02.
                        result = (threshold) * slope + amplitude_min_pc;
                    }
                    break;
                default:
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)  // Not %
                    {
                        switch (mu.SubType)
                        {
                            case mutUnit.SubTypeUnit.SUST_DB_FS:
                                // dbFS with 0 to -60 as limit values
                                result = 20.0 * Math.Log10(threshold / 100.0) + amplitude_max_pc;
                                break;
                            case mutUnit.SubTypeUnit.SUST_DB_AMPLITUDE:
                                // dbAmplitude with 0 to +60 as limit values
                                result = 20.0 * Math.Log10(threshold / 100.0);
                                break;
                        }
                    }
                    break;
            }
            
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, result);
        }
        
        /// <summary>
        /// Accepts any code from 0 up to the number of WF1_FPR8_GATE_POLARITY_MODE values minus
        /// one. The code is then cast to that enum and stored on the interface gate.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGatePolarity(ivF1RequestObjectChannel channel, int polarity)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Validate polarity
            if (polarity < 0 || polarity >= Enum.GetValues(typeof(WF1_FPR8_GATE_POLARITY_MODE)).Length)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set interface gate polarity
            setting.InterfaceGate.Polarity = (WF1_FPR8_GATE_POLARITY_MODE)polarity;
            // Programs the whole interface gate and propagates it in the same way as the other
            // interface gate setters.
            m_electronic_system.ProgramSettingFPA128MInterfaceGate(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the stored polarity as its integer value, using the same numbering the setter
        /// accepts.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetInterfaceGatePolarity(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)setting.InterfaceGate.Polarity);
        }
        
        
        /// <summary>
        /// The 8-bit flag is stored per shot on the focal law's acquisition window, so each shot
        /// can differ.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);
            //default 0
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = default_focal_law.FocalLaw;
            // Only the flag is changed. The window's Start, End and prescaler are left as they
            // are.
            global_fpa128m_fl.AcqASCAN.Mode8BitsOn = enable;
                
            // Programs this shot's 8-bit mode. The other shots are not touched.
            m_electronic_system.ProgramFocalLawFPA128MACQ8BitsMode(phys_ch, shot.Value);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the 8-bit flag from the chosen shot's acquisition window.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidShot, false);
            //default 0
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = default_focal_law.FocalLaw;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, global_fpa128m_fl.AcqASCAN.Mode8BitsOn);
        }

        /// <summary>
        /// Compression is switched per shot on the acquisition window. The compression amount is
        /// set separately by SetCompressionFactor.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);
            //default 0
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = default_focal_law.FocalLaw;
            // Sets the flag in memory first. The Program call below then sends it for this shot.
            global_fpa128m_fl.AcqASCAN.CompressionOn = enable;
            m_electronic_system.ProgramFocalLawFPA128MACQCompressMode(phys_ch, shot.Value);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the compression flag from the chosen shot's acquisition window.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidShot, false);
            //default 0
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = default_focal_law.FocalLaw;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, global_fpa128m_fl.AcqASCAN.CompressionOn);
        }
        
        /// <summary>
        /// The compression factor is the per-shot acquisition prescaler. Negative values become 0,
        /// and fractions round up, so 1.2 stores 2.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double compression)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);
            //default 0
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = default_focal_law.FocalLaw;

            // Set compression preescaler
            if (compression < 0)
                compression = 0;

            // The prescaler is a whole number, stored on the shot's acquisition window.
            global_fpa128m_fl.AcqASCAN.Preescaler = (uint)Math.Ceiling(compression);
            // Programs only this shot's prescaler. The compression flag is not changed here.
            m_electronic_system.ProgramFocalLawFPA128MPreescalerACQ(phys_ch, shot.Value);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the shot's stored prescaler as a double.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);
            //default 0
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = default_focal_law.FocalLaw;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, global_fpa128m_fl.AcqASCAN.Preescaler);
        }

        /// <summary>
        /// Moves a hardware gate of one shot to a new start while keeping its width. The gate index
        /// is checked against that shot's own gate list.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double delay)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);
            
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Get sound path helper
            ivF1SoundPathHelper path_helper = ivF1SoundPathHelper.TryCreate(this.m_electronic_system, channel, shot);
            if (path_helper == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.WrongXMLContent);
            
            // Set HW gate delay
            double ascan_samples = path_helper.AscanRealUnitsToF1AscanSamplesFromTrigger(delay);
            // The width is taken before Start moves, so End can be placed the same distance after
            // the new Start.
            uint gate_width = (uint)(f1_gate.End - f1_gate.Start);
            // The delay in real units becomes a sample count measured from the trigger, rounded
            // up. For example, with a gate at 1000..1200, a delay of 1500.3 samples gives Start
            // 1501 and End 1701.
            f1_gate.Start = (uint)Math.Ceiling(ascan_samples);
            f1_gate.End = f1_gate.Start + gate_width;
            // Programs this single gate of this single shot. The gate index is passed so that the
            // hardware slot matches.
            m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, shot.Value, f1_gate, gate);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Converts the gate Start, in samples from the trigger, back into real units using the
        /// same sound-path helper as the setter.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter, 0.0);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Get sound path helper
            ivF1SoundPathHelper path_helper = ivF1SoundPathHelper.TryCreate(this.m_electronic_system, channel, shot);
            // A helper that cannot be built gives WrongXMLContent with a delay of 0.0.
            if (path_helper == null)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.WrongXMLContent, 0.0);
            
            // Get HW gate delay
            double delay = path_helper.F1AscanSamplesFromTriggerToAscanRealUnits(f1_gate.Start);
            
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, delay);
        }

        /// <summary>
        /// Changes End while Start stays fixed. The width is divided by ChannelAT's
        /// SoundPathResolution without any unit conversion, so it is taken in that resolution's
        /// unit.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double width)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Set HW gate width
            width /= focal_law.ChannelAT.SoundPathResolution;    // Convert to samples

            // Only negative results are raised to 1 sample. A width of exactly 0 stays 0, so End
            // then equals Start.
            if (width < 0)
                width = 1;

            // For example, a width of 5.0 at a resolution of 0.1 gives 50 samples, so End becomes
            // Start plus 50.
            f1_gate.End = f1_gate.Start + (uint)Math.Ceiling(width);
            m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, shot.Value, f1_gate, gate);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Multiplies the gate's End minus Start by ChannelAT's SoundPathResolution. For example,
        /// 50 samples at 0.1 returns 5.0.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter, 0.0);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];
            
            // Get HW gate width
            double width = (double)(f1_gate.End - f1_gate.Start);
            width *= focal_law.ChannelAT.SoundPathResolution;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, width);
        }
        
        /// <summary>
        /// Uses the same unit, mode and clamp conversion as the interface gate threshold. The
        /// difference is that the amplitude limits come from this shot's ChannelAT and the result
        /// lands on one hardware gate.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double threshold)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            mutUnit mu = phys_ch.AmplitudeUnit;
            double amplitude_min_pc = 0;
            double amplitude_max_pc = 100;

            // The limits come from the shot's own focal law, so shots whose channels report
            // different limits can store different percentages for the same input.
            focal_law.ChannelAT.GetAmplitudeLimits(ref amplitude_min_pc, ref amplitude_max_pc, mu);

            double new_threshold = threshold;

            // Rectified signal modes get the linear mapping. Other modes use the decibel formulas,
            // and a percent unit is left unchanged.
            switch (setting.SignalMode)
            {
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    // Voltage in linear scale
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)
                    {
                        double slope = (amplitude_max_pc - amplitude_min_pc) / 100.0;
                        new_threshold = (threshold - amplitude_min_pc) / slope;
                    }
                    break;
                default:
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)  // Not %
                    {
                        switch (mu.SubType)
                        {
                            case mutUnit.SubTypeUnit.SUST_DB_FS:
                                // dbFS with 0 to -60 as limit values
                                new_threshold = 100.0 * Math.Pow(10.0, (threshold - amplitude_max_pc) / 20.0);
                                break;
                            case mutUnit.SubTypeUnit.SUST_DB_AMPLITUDE:
                                // dbAmplitude with 0 to +60 as limit values
                                new_threshold = 100.0 * Math.Pow(10.0, threshold / 20.0);
                                break;
                        }
                    }
                    break;
            }

            // Clamps to 1..100 before storage, so 0 or negative results become 1.
            if (new_threshold <= 0.0)
                new_threshold = 1.0;
            if (new_threshold > 100)
                new_threshold = 100;

            // Set HW gate threshold (%)
            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];
            // Stored as whole percent, rounded up. For example, 50.1 becomes 51.
            f1_gate.Threshold = (uint)Math.Ceiling(new_threshold);
            m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, shot.Value, f1_gate, gate);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the gate's stored percent converted back to the channel's amplitude unit. It
        /// mirrors SetHWGateThreshold and uses the same shot's ChannelAT limits.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter, 0.0);

            mutUnit mu = phys_ch.AmplitudeUnit;
            double amplitude_min_pc = 0;
            double amplitude_max_pc = 100;

            focal_law.ChannelAT.GetAmplitudeLimits(ref amplitude_min_pc, ref amplitude_max_pc, mu);

            double new_threshold;

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Get HW gate threshold (%)
            double threshold = f1_gate.Threshold;
            // Defaults to the raw percent, which is what a percent unit, or a unit without a
            // conversion, returns.
            new_threshold = threshold;

            switch (setting.SignalMode)
            {
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    // Voltage in linear scale
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)
                    {
                        double slope = (amplitude_max_pc - amplitude_min_pc) / 100.0;
                        // The linear inverse: percent times slope plus the lower limit.
                        new_threshold = (threshold) * slope + amplitude_min_pc;
                    }
                    break;
                default:
                    if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)  // Not %
                    {
                        switch (mu.SubType)
                        {
                            case mutUnit.SubTypeUnit.SUST_DB_FS:
                                // dbFS with 0 to -60 as limit values
                                new_threshold = 20.0 * Math.Log10(threshold / 100.0) + amplitude_max_pc;
                                break;
                            case mutUnit.SubTypeUnit.SUST_DB_AMPLITUDE:
                                // dbAmplitude with 0 to +60 as limit values
                                new_threshold = 20.0 * Math.Log10(threshold / 100.0);
                                break;
                        }
                    }
                    break;
            }
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, new_threshold);
        }
        
        /// <summary>
        /// The MSE value arrives in the channel's sound-path unit and is stored on the gate in
        /// samples. When the shot has no ChannelAT, it falls back to a plain base-unit conversion.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double mse)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];
            mutUnit mu = phys_ch.SoundPathUnit;

            // Set HW gate MSE
            if (focal_law.ChannelAT != null)
            {
                // With ChannelAT present, the value goes to base units, then to samples by
                // dividing by the resolution, then rounds up. For example, a base value of 2.05 at
                // resolution 0.1 gives 20.5, which stores 21.
                double mse_result = focal_law.ChannelAT.ConvertSoundPathToBase(mse, mu);
                mse_result /= focal_law.ChannelAT.SoundPathResolution;
                f1_gate.MSE = (uint)Math.Ceiling(mse_result);  // Convert to samples
            }
            else
            {
                // Without ChannelAT, the base-unit value is stored directly, rounded up, with no
                // division by a resolution.
                f1_gate.MSE = (uint)Math.Ceiling(mu.ConvertToBase(mse));
            }
            m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, shot.Value, f1_gate, gate);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Chooses the reverse path by the same ChannelAT test as the setter, so values written
        /// without ChannelAT are read back without it.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];
            mutUnit mu = phys_ch.SoundPathUnit;
           
            // Get HW gate MSE
            double mse_f1 = 0.0, mse = 0.0;

            if (focal_law.ChannelAT != null)
            {
                // Reverses the setter's path: samples times resolution, then conversion to the
                // caller's unit.
                mse_f1 = f1_gate.MSE;
                mse_f1 *= focal_law.ChannelAT.SoundPathResolution;
                mse = focal_law.ChannelAT.ConvertSoundPathToUnit(mse_f1, mu);
            }
            else
            {
                mse = f1_gate.MSE;
                // The fallback inverse: the stored number is treated as a base-unit value and
                // converted to the sound-path unit.
                mse = mu.ConvertFromBase(mse);
            }
            
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, mse);
        }
        
        /// <summary>
        /// Counts below 1 are rejected together with the gate index check. There is no upper limit
        /// here.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, int echoes)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count || echoes < 1)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Set HW gate number of echoes
            f1_gate.NumberOfEchoes = (uint)echoes;
            // Programs the gate with its new echo count for this shot only.
            m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, shot.Value, f1_gate, gate);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the stored echo count of the chosen gate as an int.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Get HW gate number of echoes
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)f1_gate.NumberOfEchoes);
        }

        /// <summary>
        /// Switches one hardware gate of one shot on or off. Its position, width and threshold stay
        /// unchanged.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];
            
            // Set HW gate enable
            f1_gate.Enable = enable;
            m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, shot.Value, f1_gate, gate);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }


        /// <summary>
        /// Reads the enable flag of the chosen gate on the chosen shot.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // shot check
            if (shot.Value < 0 || shot.Value >= phys_ch.Scan.Shots.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidShot, false);

            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

            // Check gate
            if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidParameter, false);

            ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

            // Get HW gate enable
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, f1_gate.Enable);
        }

        //in mm
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateDelay(ivF1RequestObjectChannel channel, int gate, bool deep, double delay)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Applies one delay to the chosen gate on every shot of the channel. When deep is
            // true, the value is treated as a depth and projected along each shot's path.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            // ApplyToAllShots is saved and forced to false while the gates are edited. It is
            // restored on both exits: the invalid gate path and the normal path.
            bool old_apply_to_all_shots = m_electronic_system.AcquisitionManager.ApplyToAllShots;
            m_electronic_system.AcquisitionManager.ApplyToAllShots = false;
            // Negative delays become 0 before any shot is touched.
            if (delay < 0)
                delay = 0;

            // The gate index is checked on each shot in turn. If a later shot has fewer gates, the
            // method returns InvalidParameter after earlier shots' gates were changed in memory
            // but before any programming call.
            for (int i = 0; i < phys_ch.Scan.Shots.Count; i++)
            {
                ivF1FocalLaw focal_law = phys_ch.Scan.Shots[i].FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

                // Check gate
                if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                {
                    m_electronic_system.AcquisitionManager.ApplyToAllShots = old_apply_to_all_shots;
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);
                }

                // Set HW gate delay
                ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

                // The delay is divided by the shot's ChannelAT resolution with no unit conversion.
                // Each shot can therefore turn the same delay into a different sample count.
                double delay_samples = delay / focal_law.ChannelAT.SoundPathResolution;
                // The width is kept so that End can follow Start at the same distance after the
                // move.
                uint end_start_delta = (uint)(f1_gate.End - f1_gate.Start);
                
                if (deep)
                {
                    // Projection on the screen
                    f1_gate.Start = (uint)Math.Ceiling((delay_samples) / phys_ch.Scan.Shots[i].UTPath.Orientation.Z);
                }
                else
                {
                    // Without deep, the delay in samples is used directly and rounded up.
                    f1_gate.Start = (uint)Math.Ceiling(delay_samples);
                }
                f1_gate.End = f1_gate.Start + end_start_delta;
            }
            // All shots are programmed in one call for this gate index, after the loop has edited
            // every shot and while ApplyToAllShots is still false.
            m_electronic_system.ProgramFocalLawFPA128MGates(phys_ch, gate);
            m_electronic_system.AcquisitionManager.ApplyToAllShots = old_apply_to_all_shots;

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }
       
        //in mm
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateWidth(ivF1RequestObjectChannel channel, int gate, bool deep, double width)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Sets the width of the chosen gate on every shot. Each Start stays fixed, and deep
            // projects the width along each shot's path.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            // As in SetGlobalHWGateDelay, ApplyToAllShots is off during the edits and restored on
            // both exit paths.
            bool old_apply_to_all_shots = m_electronic_system.AcquisitionManager.ApplyToAllShots;
            m_electronic_system.AcquisitionManager.ApplyToAllShots = false;

            for (int i = 0; i < phys_ch.Scan.Shots.Count; i++)
            {
                ivF1FocalLaw focal_law = phys_ch.Scan.Shots[i].FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;
                // Check gate
                if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                {
                    m_electronic_system.AcquisitionManager.ApplyToAllShots = old_apply_to_all_shots;
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);
                }
                // Set HW gate width
                ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

                // The width becomes samples using each shot's own ChannelAT resolution, with no
                // unit conversion.
                double width_samples = width / focal_law.ChannelAT.SoundPathResolution;

                // Negative results become 1 sample. This test comes before the deep projection, so
                // the projected width can still be below 1 sample.
                if (width_samples < 0)
                    width_samples = 1;

                if (deep)
                {
                    // Projection on the screen
                    width_samples = width_samples / phys_ch.Scan.Shots[i].UTPath.Orientation.Z;
                }
                
                // End is placed the rounded-up width after each shot's own Start, so shots with
                // different starts keep different ends.
                f1_gate.End = f1_gate.Start + (uint)Math.Ceiling(width_samples);

            }

            // A single programming call covers this gate index on all shots, made after the loop.
            m_electronic_system.ProgramFocalLawFPA128MGates(phys_ch, gate);
            m_electronic_system.AcquisitionManager.ApplyToAllShots = old_apply_to_all_shots;

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }
        
        /// <summary>
        /// Converts and clamps the threshold separately for each shot, using that shot's ChannelAT
        /// limits, and programs each shot inside the loop. ApplyToAllShots is not changed here.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateThreshold(ivF1RequestObjectChannel channel, int gate, double threshold)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            mutUnit mu = phys_ch.AmplitudeUnit;
            double amplitude_min_pc = 0;
            // These locals are set once, outside the loop. Each shot's limits call therefore
            // receives the previous shot's results through ref.
            double amplitude_max_pc = 100;

            for (int i = 0; i < phys_ch.Scan.Shots.Count; i++)
            {
                ivF1FocalLaw focal_law = phys_ch.Scan.Shots[i].FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

                // Limits are refreshed per shot, so the same caller threshold can map to different
                // percentages on different shots.
                focal_law.ChannelAT.GetAmplitudeLimits(ref amplitude_min_pc, ref amplitude_max_pc, mu);

                // Set HW gate threshold (%)
                double new_threshold = threshold;

                // The same mode-dependent conversion as SetHWGateThreshold is used, with the
                // signal mode taken from the channel's RX setting.
                switch (setting.SignalMode)
                {
                    case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                        // Voltage in linear scale
                        if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)
                        {
                            double slope = (amplitude_max_pc - amplitude_min_pc) / 100.0;
                            new_threshold = (threshold - amplitude_min_pc) / slope;
                        }
                        break;
                    default:
                        if (mu.SubType != mutUnit.SubTypeUnit.SUST_PC)  // Not %
                        {
                            switch (mu.SubType)
                            {
                                case mutUnit.SubTypeUnit.SUST_DB_FS:
                                    // dbFS with 0 to -60 as limit values
                                    new_threshold = 100.0 * Math.Pow(10.0, (threshold - amplitude_max_pc) / 20.0);
                                    break;
                                case mutUnit.SubTypeUnit.SUST_DB_AMPLITUDE:
                                    // dbAmplitude with 0 to +60 as limit values
                                    new_threshold = 100.0 * Math.Pow(10.0, threshold / 20.0);
                                    break;
                            }
                        }
                        break;
                }

                // Clamps to 1..100 before the gate index is checked for this shot.
                if (new_threshold <= 0.0)
                    new_threshold = 1.0;
                if (new_threshold > 100)
                    new_threshold = 100;

                // Check gate
                if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

                // The gate index is checked per shot just above. A later shot with fewer gates
                // ends the call with InvalidParameter after earlier shots were already programmed.
                ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];
                f1_gate.Threshold = (uint)Math.Ceiling(new_threshold);
                // Each shot is programmed at once with its own index i.
                m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, i, f1_gate, gate);
            }
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Writes the same MSE to the chosen gate of every shot. Each shot converts it with its own
        /// ChannelAT when present, or by base-unit conversion when not.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateMse(ivF1RequestObjectChannel channel, int gate, double mse)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            mutUnit mu = phys_ch.AmplitudeUnit;

            for (int i = 0; i < phys_ch.Scan.Shots.Count; i++)
            {
                ivF1FocalLaw focal_law = phys_ch.Scan.Shots[i].FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

                // Check gate
                if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

                ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

                // MSE is a position, so the sound-path unit is used for conversion.
                mutUnit mch_mu = phys_ch.SoundPathUnit;
                if (focal_law.ChannelAT != null)
                {
                    // Same path as SetHWGateMse: to base units, divided by the shot's resolution,
                    // rounded up to samples.
                    double mse_result = focal_law.ChannelAT.ConvertSoundPathToBase(mse, mch_mu);
                    mse_result /= focal_law.ChannelAT.SoundPathResolution;
                    f1_gate.MSE = (uint)Math.Ceiling(mse_result);  // Convert to samples
                }
                else
                {
                    f1_gate.MSE = (uint)Math.Ceiling(mch_mu.ConvertToBase(mse));
                }
                // Programs each shot as soon as its gate is updated. A later invalid gate index
                // leaves earlier shots already programmed.
                m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, i, f1_gate, gate);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Sets the echo count of the chosen gate on every shot, programming each one in turn. With
        /// no shots the loop never runs, and Ok is returned without checking gate or echoes.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateEchoes(ivF1RequestObjectChannel channel, int gate, int echoes)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            mutUnit mu = phys_ch.AmplitudeUnit;

            for (int i = 0; i < phys_ch.Scan.Shots.Count; i++)
            {
                ivF1FocalLaw focal_law = phys_ch.Scan.Shots[i].FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

                // Check gate
                if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count || echoes < 1)
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

                ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

                // Set HW gate number of echoes
                f1_gate.NumberOfEchoes = (uint)echoes;
                m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, i, f1_gate, gate);
            }
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Enables or disables the chosen gate on every shot, programming each shot as it goes.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalEnableHWGate(ivF1RequestObjectChannel channel, int gate, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            for (int i = 0; i < phys_ch.Scan.Shots.Count; i++)
            {
                ivF1FocalLaw focal_law = phys_ch.Scan.Shots[i].FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw global_fpa128m_fl = focal_law.FocalLaw;

                // Check gate
                if (gate < 0 || gate >= global_fpa128m_fl.Gates.Count)
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

                ivF1Gate f1_gate = global_fpa128m_fl.Gates[gate];

                // Set HW gate enable
                f1_gate.Enable = enable;
                m_electronic_system.ProgramFocalLawFPA128MGate(phys_ch, i, f1_gate, gate);
            }
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }
        
        /// <summary>
        /// Turns the iterative filter on or off on the RX setting. Its mode and order are kept.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableIterattiveFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set iterative filter enable
            setting.IterativeFilter.Enable = enable;
            // Programs the iterative filter as a whole, so the current mode and order are sent
            // with the new enable flag.
            m_electronic_system.ProgramSettingFPA128MIterativeFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the iterative filter's enable flag from the RX setting.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIterativeFilters(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, setting.IterativeFilter.Enable);
        }

        /// <summary>
        /// Accepts only types 0 and 1, because the upper bound is
        /// MAX_WIDTH_SELECTOR_BAND_PASS_FILTER. The code is then cast to
        /// WF1_FPR8_ITERATIVE_FILTER_MODE.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetIterativeFilterType(ivF1RequestObjectChannel channel, int type)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Validate mode
            if (type < 0 || type > MAX_WIDTH_SELECTOR_BAND_PASS_FILTER)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set iterative filter type
            setting.IterativeFilter.Mode = (WF1_FPR8_ITERATIVE_FILTER_MODE)type;
            // Programs the filter with its new mode and its existing enable flag and order.
            m_electronic_system.ProgramSettingFPA128MIterativeFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the stored iterative filter mode as its integer code.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterType(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)setting.IterativeFilter.Mode);
        }

        /// <summary>
        /// Only negative orders are corrected here, to 0. Any non-negative order is stored as given
        /// and programmed.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetIterattiveFilterOrder(ivF1RequestObjectChannel channel, int order)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set iterative filter order (1, 2, 3, 4, 6, 8)
            if (order < 0)
                order = 0;

            setting.IterativeFilter.Order = (uint)order;
            m_electronic_system.ProgramSettingFPA128MIterativeFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the iterative filter order from the RX setting and returns it as an int.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterOrder(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            m_electronic_system.ProgramSettingFPA128MIterativeFilter(phys_ch);
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)setting.IterativeFilter.Order);
        }

        /// <summary>
        /// Switches the IIR filter block on or off. Which filters it runs is decided by the
        /// HighPass, LowPass and PassBand flags set by the three filter setters.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableIIRFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set IIR filter enable
            setting.IIRFilter.Enable = enable;
            m_electronic_system.ProgramSettingFPA128MIIRFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the IIR block's enable flag from the RX setting.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIIRFilters(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, setting.IIRFilter.Enable);
        }

        /// <summary>
        /// Configures the high-pass part of the shared IIR filter. Its cutoff is stored in
        /// UpperFrequency, while order, type and ripple are shared with the low-pass and band-pass
        /// setters.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHighPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Validate type
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length || order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // This reads HighPass before the method updates it at the end, so the gap rule applies
            // only when high-pass was already on together with low-pass.
            if (setting.IIRFilter.HighPass && setting.IIRFilter.LowPass)
            {
                setting.IIRFilter.UpperFrequency = (float)frequency;
                // Keeps UpperFrequency at least 0.4 below LowerFrequency. For example, with
                // LowerFrequency 5.0, a request of 4.8 leaves a gap of only 0.2, so it becomes
                // 4.6.
                if ((setting.IIRFilter.LowerFrequency - setting.IIRFilter.UpperFrequency) < 0.4f)
                    setting.IIRFilter.UpperFrequency = setting.IIRFilter.LowerFrequency - 0.4f;
            }
            else
            {
                setting.IIRFilter.UpperFrequency = (float)frequency;
            }

            // There is one Order field for all IIR filters, so this also changes the order used by
            // the low-pass and band-pass settings.
            setting.IIRFilter.Order = order;
            
            // Change type of filter
            setting.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            // An order of 1 always becomes BESSEL, whatever type was requested.
            if (setting.IIRFilter.Order == 1)
                setting.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;
            setting.IIRFilter.PassBandRipple = (float)ripple;

            // Turning high-pass on clears PassBand, because band-pass and high-pass are not kept
            // active together. Turning it off leaves PassBand as it was.
            setting.IIRFilter.HighPass = active;
            if (active)
                setting.IIRFilter.PassBand = false;
            
            // Programs the whole IIR filter from the setting, so every shared field changed above
            // is sent together.
            m_electronic_system.ProgramSettingFPA128MIIRFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Configures the low-pass part of the IIR filter. Its cutoff is stored in LowerFrequency.
        /// Unlike the high-pass setter, no minimum gap to UpperFrequency is enforced here.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetLowPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Validate type
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length || order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // The request is stored as a float, so precision beyond single precision is lost.
            setting.IIRFilter.LowerFrequency = (float)frequency;
            setting.IIRFilter.Order = order;
            
            setting.IIRFilter.Order = order;
            
            // Change type of filter
            setting.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            // As with high-pass, an order of 1 forces the BESSEL type.
            if (setting.IIRFilter.Order == 1)
                setting.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;
            setting.IIRFilter.PassBandRipple = (float)ripple;

            // Activating low-pass clears PassBand. HighPass is not touched, so both can be on
            // together.
            setting.IIRFilter.LowPass = active;
            if (active)
                setting.IIRFilter.PassBand = false;

            m_electronic_system.ProgramSettingFPA128MIIRFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Configures the band-pass mode around CentralFrequency. The width selector, 0 or 1, picks
        /// the normal or narrow band.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetBandPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int width, int order, int type, double ripple)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Validate type
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length || order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER 
                || width < MIN_WIDTH_SELECTOR_BAND_PASS_FILTER || width > MAX_WIDTH_SELECTOR_BAND_PASS_FILTER)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Only the centre is set here. UpperFrequency and LowerFrequency keep the values
            // written by the other two setters.
            setting.IIRFilter.CentralFrequency = (float)frequency;
            setting.IIRFilter.Order = order;
            
            // Change type of filter
            setting.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            // An order of 1 forces BESSEL here too, overriding the requested type.
            if (setting.IIRFilter.Order == 1)
                setting.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;
            setting.IIRFilter.PassBandRipple = (float)ripple;
            
            // A selector of 1 means narrow, and 0 means not narrow. The earlier check rejects
            // every other value.
            setting.IIRFilter.Narrow = (width == 1);

            // Activating band-pass turns off both low-pass and high-pass. Deactivating it leaves
            // them as they were.
            if (active)
            {
                setting.IIRFilter.LowPass = false;
                setting.IIRFilter.HighPass = false;
            }
            setting.IIRFilter.PassBand = active;

            // Programs the full IIR filter with the new band-pass state.
            m_electronic_system.ProgramSettingFPA128MIIRFilter(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// TCG is kept in the RX setting's DAC object. This changes only its enable flag, and the
        /// points and mode remain.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableTCG(ivF1RequestObjectChannel channel, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Set DAC enable
            setting.DAC.Enable = enable;
            // Programs only the DAC enable. Points and mode are programmed by their own calls.
            m_electronic_system.ProgramSettingFPA128MDACEnable(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the DAC enable flag, which is the TCG on/off state.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableTCG(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, setting.DAC.Enable);
        }

        /// <summary>
        /// Accepts mode 0 or 1 only. The reference level is used only when the mode is
        /// DAC_ATTENUATION; in the other mode it is ignored.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetTCGMode(ivF1RequestObjectChannel channel, int mode, double referenceLevel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Validate mode
            if (mode < 0 || mode > 1)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            // The mode is stored before the reference level is set, so SetDACReferenceLevel runs
            // with the new mode already in the setting.
            setting.DAC.Mode = (ivF1DAC.MODE)mode;

            if (((ivF1DAC.MODE)mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                // The value is copied into a local because SetDACReferenceLevel takes it by ref.
                // Whatever the call leaves in that local is not returned to the caller.
                double refLevel = referenceLevel;
                m_electronic_system.SetDACReferenceLevel(phys_ch, ref refLevel, 0);

            }
                        
            // The mode is programmed after the reference level has been handled.
            m_electronic_system.ProgramSettingFPA128MDACMode(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Fills ReferenceLevel only in DAC_ATTENUATION mode. In the other mode the response keeps
        /// the default value of a fresh object.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode> GetTCGMode(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.InvalidChannel, new ivF1ResponseObjectTCGMode());

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1ResponseObjectTCGMode mode = new ivF1ResponseObjectTCGMode();
            mode.Mode = (int)(setting.DAC.Mode);
            if (((ivF1DAC.MODE)setting.DAC.Mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                mode.ReferenceLevel = setting.DAC.ReferenceLevel;
            }
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.Ok, mode);
        }

        /// <summary>
        /// Appends a point built with default field values. Its gain and time are set afterwards
        /// with SetTCGPointValue, using the new point's index.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> AddTCGPoint(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            mutUnit mu = phys_ch.SoundPathUnit;

            WDACFPR8_POINT new_point = new WDACFPR8_POINT();
            // The point is passed by ref, so the system can fill it in while adding it.
            m_electronic_system.ProgramSettingFPA128MNewDACPoint(phys_ch, ref new_point);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// No range check is made on point here. The int is cast to uint, so -1 reaches
        /// ProgramSettingFPA128MDeleteDACPoint as 4294967295.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> RemoveTCGPoint(ivF1RequestObjectChannel channel, int point)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            m_electronic_system.ProgramSettingFPA128MDeleteDACPoint(phys_ch, (uint)point);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        // In mm us
        public override ivCommandResult<ivF1CommandError> SetTCGPointValue(ivF1RequestObjectChannel channel, int point, double gain, double delay)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // TCG points belong to the channel, but their time is computed relative to shot 0's
            // acquisition window. The channel needs at least one shot.
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            // Validate point
            if (point < 0 || point >= setting.DAC.PointsNumber)
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.InvalidParameter, new ivF1ResponseObjectTCGPointValue());

            mutUnit mu = phys_ch.SoundPathUnit;
            // The forward channel converts the sound-path delay. Without it the call returns
            // NotExistsFocalLawOrSettings and changes nothing.
            ivF1Channel focal_channel = focal_law.ChannelFW;
            if (focal_channel == null)
            {
                focal_channel = focal_law.ChannelAT;
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotExistsFocalLawOrSettings);
            }
                        
            WDACFPR8_POINT new_point = new WDACFPR8_POINT();

            // The gain is stored in tenths, rounded up, so 12.34 becomes 124. Negative gains are
            // not clamped here.
            new_point.Gain = (int)Math.Ceiling(gain * 10.0);

            double delay_base = focal_channel.ConvertSoundPathToBase(delay, mu);
            // The delay goes from the caller's unit to base units, then to a sample index on the
            // forward channel.
            double delay_sample = focal_channel.SoundPathToSample(delay_base, true);
            // Adding shot 0's acquisition Start gives a sample count that includes the start of
            // the acquisition window.
            delay_sample += focal_law.FocalLaw.AcqASCAN.Start;
            
            // A delay that would fall before sample 0 is pinned to 0.
            if (delay_sample < 0.0)
                delay_sample = 0.0;

            // Rescales the sample count by 62.5 over the channel's sampling frequency. For
            // example, 101 samples at 125 become 50.5.
            delay_sample *= 62.5 / focal_channel.SamplingFrequency;

            // Rounded up to a whole time step. Continuing the example, 50.5 becomes 51, and the
            // integer halving below brings it to 50.
            new_point.Time = (uint)Math.Ceiling(delay_sample);

            // Grid lines in 2.5MHz x10
            new_point.Time = new_point.Time / 2 * 2;
            
            // The edit call decides whether the point is accepted. A false result is reported as
            // InvalidParameter, and the point's stored value is left to whatever that call did.
            if (!m_electronic_system.ProgramSettingFPA128MEditDACPoint(phys_ch, (uint)point, ref new_point))
               return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        //mm
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue> GetTCGPointValue(ivF1RequestObjectChannel channel, int point)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.InvalidChannel, new ivF1ResponseObjectTCGPointValue());

            // Reads a TCG point and undoes the setter's steps: gain from tenths, time rescaled to
            // samples, then shot 0's acquisition Start removed before conversion to a sound path.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            
            // Validate point
            if (point < 0 || point >= setting.DAC.PointsNumber)
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.InvalidParameter, new ivF1ResponseObjectTCGPointValue());

            mutUnit mu = phys_ch.SoundPathUnit;
            ivF1Channel focal_channel = focal_law.ChannelFW;
            if (focal_channel == null)
            {
                focal_channel = focal_law.ChannelAT;
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.NotExistsFocalLawOrSettings, new ivF1ResponseObjectTCGPointValue());
            }
            
            // The point index was checked against DAC.PointsNumber above, so GetPoint receives a
            // value inside the stored list.
            WDACFPR8_POINT global_point = setting.DAC.GetPoint((uint)point);
            ivF1ResponseObjectTCGPointValue tcg_gain_delay = new ivF1ResponseObjectTCGPointValue();
            // Stored tenths become the gain. For example, 124 reads as 12.4.
            tcg_gain_delay.Gain = (double)global_point.Gain / 10.0;
            
            uint time = global_point.Time;
            time = time * 2 / 2; // Grid lines in 2.5MHz x10
            // Reverses the 62.5 over sampling frequency scale. For example, 50 at 125 gives 100
            // samples.
            double delay_sample = time / (62.5 / focal_channel.SamplingFrequency);
            // Subtracting the acquisition Start restores a delay relative to the window. The
            // result is a sound-path value, with no conversion to the channel's sound-path unit.
            delay_sample = focal_channel.SampleToSoundPath(delay_sample - focal_law.FocalLaw.AcqASCAN.Start, true);

            tcg_gain_delay.Delay = delay_sample;

            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.Ok, tcg_gain_delay);
        }

        /// <summary>
        /// Returns the number of points stored in the DAC of the RX setting. Valid point indices
        /// are 0 up to this count minus one.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetNumberOfTCGPoints(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw default_focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)setting.DAC.PointsNumber);
        }
        
        /// <summary>
        /// Switches the raw A-scan output on or off. Its window Start and End are kept.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableRawASCAN(ivF1RequestObjectChannel channel, bool enable)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            setting.RawSCAN.Enable = enable;
            // Programs the raw enable flag only. The raw window is programmed by
            // ProgramSettingFPA128MFieldRAW.
            m_electronic_system.ProgramSettingFPA128MEnableRaw(phys_ch);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Reads the raw A-scan enable flag from the RX setting.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableRawASCAN(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);

            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            bool enable = setting.RawSCAN.Enable;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, enable);
        }
        
        //in mm us
        public override ivCommandResult<ivF1CommandError> SetRawASCANDelay(ivF1RequestObjectChannel channel, double delay)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // The raw window lives on the channel's RX setting, not per shot. Shot 0's raw channel
            // is used only for unit conversion.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // Set acquisition delay
            if (delay < 0)
                delay = 0;

            mutUnit mu = phys_ch.SoundPathUnit;
            // The delay is converted with the raw channel, after negative delays were raised to 0.
            double delay_samples = focal_law.ChannelRAW.ConvertUnitToSample(delay, mu, null);

            // The raw window's length is End minus Start, with no plus one, and it is kept while
            // Start moves.
            uint amplitude = setting.RawSCAN.End - setting.RawSCAN.Start;

            // The start is rounded up to a whole sample. For example, 200.2 gives 201, and End
            // follows at the same distance.
            setting.RawSCAN.Start = (uint)Math.Ceiling(delay_samples);
            setting.RawSCAN.End = setting.RawSCAN.Start + amplitude;
            // The raw window is programmed from the setting, then propagated when
            // ApplyToAllChannels is set.
            m_electronic_system.ProgramSettingFPA128MFieldRAW(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramRawASCANApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        //in mm us
        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANDelay(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            // Converts the raw window's Start from samples into the channel's sound-path unit
            // using shot 0's raw channel.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;
            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Get acquisition delay
            mutUnit mu = phys_ch.SoundPathUnit;
            double delay_samples = setting.RawSCAN.Start;
            // This uses the same conversion and unit as SetRawASCANDelay, so the values match
            // apart from the setter's rounding up.
            double delay = focal_law.ChannelRAW.ConvertSampleToUnit(delay_samples, mu, null);
            
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, delay);
        }

        //in mm us
        public override ivCommandResult<ivF1CommandError> SetRawASCANField(ivF1RequestObjectChannel channel, double field)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);

            // Sets the raw window length from its current Start. Start itself is not moved.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // Set acquisition field (us)
            mutUnit mu = phys_ch.SoundPathUnit;

            // The minimum is 1.0 in the caller's unit, applied before conversion. The interface
            // gate width, by contrast, has a minimum of one sample.
            if (field < 1.0)
                field = 1.0;

            double new_field = focal_law.ChannelRAW.ConvertUnitToSample(field, mu, null);

            // End is Start plus the rounded-up length. For example, 300.1 samples from Start 201
            // give End 502.
            setting.RawSCAN.End = setting.RawSCAN.Start + (uint)Math.Ceiling(new_field);
            m_electronic_system.ProgramSettingFPA128MFieldRAW(phys_ch);

            // Apply to all focal laws (if single shot) and/or all shots or all channels
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                // Propagation to other channels follows the ApplyToAllChannels flag.
                m_electronic_system.ProgramRawASCANApplyToAll(phys_ch);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        //in mm us
        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANField(ivF1RequestObjectChannel channel)
        {
            // Validate channel
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);

            // Converts the raw window's End minus Start back to the caller's unit. The variable
            // named field_samples holds that converted value.
            ivF1PhysicalChannel phys_ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPA128M setting = (ivSettingFPA128M)phys_ch.SettingRX;

            ivF1FocalLaw focal_law = phys_ch.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            
            // Get acquisition field (us)
            double field = setting.RawSCAN.End - setting.RawSCAN.Start;
            mutUnit mu = phys_ch.SoundPathUnit;
            double field_samples = focal_law.ChannelRAW.ConvertSampleToUnit(field, mu, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, field_samples);
        }

        /// <summary>
        /// Module commands find an FPA128M module by MAC instead of by channel. The lookup result
        /// is cast to ivFPA128M without an error code for a missing module.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetPulserVoltage(uint mac, double voltage)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            
            // Set pulser voltage
            if (voltage < 0)
                voltage = 0;

            // Negative voltages become 0. Fractions are rounded up to a whole number, so 49.2
            // stores 50.
            global_fpa128m_module.PulserVoltage = (uint)Math.Ceiling(voltage);
            // The module programs itself. OnAfterProgram is then called on the system, as the
            // other module-wide setters also do.
            global_fpa128m_module.Program(global_fpa128m_module);
            m_electronic_system.OnAfterProgram();

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the module's stored whole-number pulser voltage as a double.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetPulserVoltage(uint mac)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            
            // Get pulser voltage
            double voltage = global_fpa128m_module.PulserVoltage;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, voltage);
        }

        /// <summary>
        /// Calibration gain is set per element on a module. The element index must be below the
        /// module's channel count.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetElementCalibrationGain(uint mac, int element, double gain)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            
            // Set element calibration gain
            if (gain < 0)
                gain = 0;

            // Stored in tenths as an int, with negatives raised to 0. For example, 0.35 becomes 4.
            global_fpa128m_module_channel.CalibrationDigitalGain = (int)Math.Ceiling(gain * 10.0);
            // Programs only this element's channel on the module. Unlike the module-wide setters,
            // OnAfterProgram is not called.
            global_fpa128m_module.Program(global_fpa128m_module_channel);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Divides the element's stored tenths by 10.0, so 4 reads back as 0.4.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationGain(uint mac, int element)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate elemnt
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter, 0.0);

            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Get element calibration gain
            double gain = global_fpa128m_module_channel.CalibrationDigitalGain / 10.0;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, gain);
        }

        /// <summary>
        /// The TX delay is cast to int, which truncates instead of rounding up. For example, 3.9 is
        /// stored as 3, and negatives were raised to 0 first.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetElementCalibrationTxDelay(uint mac, int element, double delay)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Set element calibration tx delay
            if (delay < 0)
                delay = 0;

            global_fpa128m_module_channel.CalibrationTXDelay = (int)delay;
            // Only the element's channel is reprogrammed, and OnAfterProgram is not called.
            global_fpa128m_module.Program(global_fpa128m_module_channel);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the element's whole-number TX delay as a double.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationTxDelay(uint mac, int element)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter, 0.0);
            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Get element calibration tx delay
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, global_fpa128m_module_channel.CalibrationTXDelay);
        }

        /// <summary>
        /// Same rules as the TX delay: negatives become 0, fractions are truncated by the int cast,
        /// and only the element's channel is programmed.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetElementCalibrationRxDelay(uint mac, int element, double delay)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);
            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Set element calibration rx delay
            if (delay < 0)
                delay = 0;

            global_fpa128m_module_channel.CalibrationRXDelay= (int)delay;
            global_fpa128m_module.Program(global_fpa128m_module_channel);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the element's whole-number RX delay as a double.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationRxDelay(uint mac, int element)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidParameter, 0.0);
            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Get element calibration rx delay
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, global_fpa128m_module_channel.CalibrationRXDelay);
        }

        /// <summary>
        /// The module stores a Disable flag, so the caller's enabled value is inverted on the way
        /// in.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetElementEnabled(uint mac, int element, bool enabled)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidParameter);

            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Set element enabled
            global_fpa128m_module_channel.Disable = !enabled;
            global_fpa128m_module.Program(global_fpa128m_module_channel);

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Inverts Disable again, so the caller sees true for an active element.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetElementEnabled(uint mac, int element)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Validate element
            if (element < 0 || element >= global_fpa128m_module.Channels.Count)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidParameter, false);

            ivFPA128MPhysicalChannel global_fpa128m_module_channel = global_fpa128m_module.GetChannel((uint)element);
            // Get element enabled
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, !global_fpa128m_module_channel.Disable);
        }

        /// <summary>
        /// The flag is passed straight through, so true turns the high voltage off. The module is
        /// then programmed and OnAfterProgram is called.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHighVoltageOff(uint mac, bool enable)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            global_fpa128m_module.HighVoltageOff = enable;
            global_fpa128m_module.Program(global_fpa128m_module);
            m_electronic_system.OnAfterProgram();

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the module's HighVoltageOff flag as stored, where true means high voltage is
        /// off.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetHighVoltageOff(uint mac)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            bool HVOff = global_fpa128m_module.HighVoltageOff;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, HVOff);
        }
        
        /// <summary>
        /// Sets the module-wide transmit enable, programs the module and then calls OnAfterProgram,
        /// in the same order as the other module-wide setters.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalTXEnable(uint mac, bool enable)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            global_fpa128m_module.GlobalTXEnable = enable;
            global_fpa128m_module.Program(global_fpa128m_module);
            m_electronic_system.OnAfterProgram();

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Returns the module's stored GlobalTXEnable flag without programming anything.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetGlobalTXEnable(uint mac)
        {
            ivFPA128M global_fpa128m_module = (ivFPA128M)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            bool globalTXEnable = global_fpa128m_module.GlobalTXEnable;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, globalTXEnable);
        }
    }
}
