/*
 * Turns command-server requests into FPR8A hardware settings. A channel command checks the channel
 * index, casts the channel's TX or RX setting to ivSettingFPR8A, and converts the caller's value
 * (dB, sound-path units, percent of full scale and so on) into the integer form held in that
 * setting. It then calls the matching ProgramSettingFPR8A method on the shared ivF1 system so the
 * change reaches the hardware. Getters read the same fields and undo the conversion, using the
 * channel objects of shot 0's receive focal law for positions. Module-wide settings are found by
 * MAC and pushed with Program followed by OnAfterProgram.
 */
using System;
using System.Linq;
using ivF1.CommandServer;
using ivCommands.Logic.Utils;
using mutKernel;
using ivF1Commands.Entities;
using ivCommands.Logic.Entities;

using ivF1Commands;

using ivF1CommandResult = ivCommands.Logic.Utils.ivCommandResult<ivF1Commands.Entities.ivF1CommandError>;

namespace ivF1.CommandServer
{
    /// <summary>
    /// Clase que implementa la capa de comandos del equipo FPR8
    /// </summary>
    internal class ivF1FPR8ACommandProcessor : ivF1AbstractCommandProcessor
    {
        /// <summary>
        /// Inclusive limits on the IIR filter order accepted by the high, low and band pass
        /// setters. An order equal to the minimum also forces the Bessel filter type, whatever type
        /// the caller asked for.
        /// </summary>
        private const int MIN_ORDER_IIR_FILTER = 1;
        private const int MAX_ORDER_IIR_FILTER = 2;
        /// <summary>
        /// Inclusive range of the band pass width selector. SetBandPassFilter sets Narrow only when
        /// the selector is 1, so 0 gives the wide band and anything outside 0..1 is rejected as
        /// InvalidValue.
        /// </summary>
        private const int MIN_WIDTH_SELECTOR_BAND_PASS_FILTER = 0;
        private const int MAX_WIDTH_SELECTOR_BAND_PASS_FILTER = 1;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="electronic_system"></param>
        public ivF1FPR8ACommandProcessor(ivF1 electronic_system)
        {
            // Every command reads channels, the acquisition manager and the module configuration
            // through this one ivF1 instance. Apart from constants, this class adds no fields, so
            // the settings it edits are the ones the system itself holds.
            m_electronic_system = electronic_system;
        }
        #region Channel

        /// <summary>
        /// Sets channel analog gain.
        /// </summary>
        /// <param name="channel"> channel value. </param>
        /// <param name="gain"> gain value. </param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetAnalogGain(ivF1RequestObjectChannel channel, double gain)
        {
            // The channel index must lie in [0, PhysicalChannels.Count). With four channels, both
            // 4 and -1 return InvalidChannel before any setting is touched. The same guard opens
            // most channel commands below, and getters pair it with a default payload such as 0 or
            // false.
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // The list element is cast to ivF1PhysicalChannel and its RX setting to
            // ivSettingFPR8A. An element or setting of another runtime type would raise
            // InvalidCastException at these casts instead of producing an error code.
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Negative gains are raised to 0 so that the uint cast on the next line never receives
            // a negative number. The method applies no upper limit.
            if (gain < 0.0f) gain = 0.0f;
            // Gain is stored in tenths, rounded up. For example 12.34 becomes ceiling(123.4) =
            // 124, which GetAnalogGain later reports as 12.4, so a read-back can be up to 0.1
            // above the requested value.
            rx.Gain = (uint)Math.Ceiling(gain * 10);
            // Only the analog gain field is pushed. Editing rx without this call would change the
            // in-memory setting while the hardware kept its old gain.
            this.m_electronic_system.ProgramSettingFPR8AGain(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel analog gain.
        /// </summary>
        /// <param name="channel">. channel value </param>
        /// <returns>ivCommandValueResult with analog gain value in dB.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetAnalogGain(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Reverses the tenths encoding used by SetAnalogGain: a stored 124 is returned as
            // 12.4. Nothing is read from the hardware here; the value comes from the cached RX
            // setting.
            double analog_gain = rx.Gain / 10.0;

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, analog_gain);
        }

        /// <summary>
        /// Sets channel digital gain.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="gain">digital gain value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetDigitalGain(ivF1RequestObjectChannel channel, double gain)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            if (gain < 0.0f) gain = 0.0f;
            // Uses the same tenths encoding as the analog gain, held in a separate field. For
            // example 6.01 becomes ceiling(60.1) = 61 and reads back as 6.1. It is pushed by its
            // own ProgramSettingFPR8ADigitalGain call.
            rx.DigitalGain = (uint)Math.Ceiling(gain * 10);
            this.m_electronic_system.ProgramSettingFPR8ADigitalGain(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel digital gain.
        /// </summary>
        /// <param name="channel"> channel value </param>
        /// <returns>ivCommandValueResult with digital gain value in dB.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetDigitalGain(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Divides the stored tenths by 10.0. The floating-point division keeps the decimal, so
            // 61 reads as 6.1 rather than being truncated to 6.
            double digital_gain = rx.DigitalGain / 10.0;
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, digital_gain);
        }

        /// <summary>
        /// Sets channel pulse width.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="pulseWidth">pulse width value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetPulseWidth(ivF1RequestObjectChannel channel, double pulseWidth)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Pulse width is clamped to 15..1000 before rounding up. So 3 becomes 15, 1200 becomes
            // 1000, and 250.2 becomes ceiling(250.2) = 251.
            if (pulseWidth < 15)
            {
                pulseWidth = 15;
            }
            else if (pulseWidth > 1000)
            {
                pulseWidth = 1000;
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // Pulse width is a transmit parameter, so it is written to SettingTX. The other
            // channel setters in this class edit SettingRX, and both are cast to the same
            // ivSettingFPR8A type.
            ivSettingFPR8A tx = (ivSettingFPR8A)pc.SettingTX;
            tx.PulseWidth = (uint)Math.Ceiling(pulseWidth);
            this.m_electronic_system.ProgramSettingFPR8APulseWidth(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel pulse width.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the pulse width value in nanoseconds.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetPulseWidth(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A tx = (ivSettingFPR8A)pc.SettingTX;
            // Returned as the stored integer with no scaling, so it is the clamped and rounded-up
            // value written by SetPulseWidth, for example 251 for a requested 250.2.
            double pulseWidth = tx.PulseWidth;
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, pulseWidth);
        }

        /// <summary>
        /// Enables/Disables channel mute.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="enable">mute status (true - enabled, false - disabled).</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetMuteEnable(ivF1RequestObjectChannel channel, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Only the enable flag changes here. The mute length written by SetMuteLength stays as
            // it was, and both go out through the same ProgramSettingFPR8AMute call.
            rx.Mute.Enable = enable;
            this.m_electronic_system.ProgramSettingFPR8AMute(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel mute status.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <returns>ivCommandValueResult with mute status (true - enabled, false - disabled).</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetMuteEnable(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Read from the cached RX setting, the same flag SetMuteEnable writes.
            bool enable = rx.Mute.Enable;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, enable);
        }

        /// <summary>
        /// Sets channel mute length.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="length">mute length value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetMuteLength(ivF1RequestObjectChannel channel, double length)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Mute conversions use the receive focal law of shot 0 of the channel's scan. The
            // ChannelFW of that focal law performs the conversion, and its ChannelRAW is passed as
            // the third argument.
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Si AT: error
            if (focal_law.ChannelFW == null)
            {
                // Without a ChannelFW the sound-path length cannot be turned into samples. The
                // call therefore returns ComponentNotAvailable, and neither rx nor the hardware
                // changes.
                return new ivF1CommandResult(ivF1CommandError.ComponentNotAvailable);
            }
            // Getting units
            mutUnit unit = pc.SoundPathUnit;
            // Negative lengths are clamped to 0 in the caller's unit, before the unit-to-sample
            // conversion.
            if (length < 0) length = 0;
            // Calculating mute length in drive units
            double mute = focal_law.ChannelFW.ConvertUnitToSample(length, unit, focal_law.ChannelRAW);
            // Programming settings
            rx.Mute.Length = (uint)Math.Ceiling(mute);
            // rx.Mute.Length now holds the converted sample count, rounded up. This call pushes
            // the whole mute block, enable flag included. A read-back through GetMuteLength can
            // therefore be slightly larger than the length set.
            this.m_electronic_system.ProgramSettingFPR8AMute(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel mute length.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <returns>ivCommandValueResult with the mute length value in the current units.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetMuteLength(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Si AT: error
            if (focal_law.ChannelFW == null)
            {
                // Matches SetMuteLength: without a ChannelFW the stored sample count cannot be
                // expressed in sound-path units, so the getter returns 0 with
                // ComponentNotAvailable.
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ComponentNotAvailable, 0.0f);
            }
            // Getting mut
            double mute = rx.Mute.Length;
            // Getting units
            mutUnit unit = pc.SoundPathUnit;
            // Calculating mute length in selected units
            double value = focal_law.ChannelFW.ConvertSampleToUnit(mute, unit, focal_law.ChannelRAW);
            // The stored sample count is converted back through ChannelFW using the channel's
            // current SoundPathUnit. The same stored mute therefore reads differently once that
            // unit changes, while the hardware value stays the same.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets extended range enable.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="enable">true: extended range, false: fullrange</param>
        /// <returns></returns>
        public override ivF1CommandResult SetExtendedRangeEnable(ivF1RequestObjectChannel channel, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Stored as a plain flag and pushed with its own program call; no other field depends
            // on it here.
            rx.ExtendedRange = enable;
            this.m_electronic_system.ProgramSettingFPR8AExtendedRange(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets extended range enable.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <returns>true: extended range, false: fullrange</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetExtendedRangeEnable(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            bool value = rx.ExtendedRange;
            // Returns the cached flag written by SetExtendedRangeEnable.
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel waveform.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="waveType">
        /// waveform type:<br></br>
        ///		- 0 RFNB<br></br>
        ///		- 1 RFWB<br></br>
        ///		- 2 RF<br></br>
        ///		- 3 Video
        /// </param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetWaveform(ivF1RequestObjectChannel channel, int waveType)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Any int from 0 up to one less than the number of WF1_FPR8A_SIGNAL_MODE members is
            // accepted and cast straight to the enum. This keeps out-of-range numbers from
            // becoming undefined enum values, provided the members are numbered 0, 1, 2 and so on.
            if (waveType < 0 || waveType >= Enum.GetValues(typeof(WivF1.WF1_FPR8A_SIGNAL_MODE)).Length)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // The signal mode also chooses how interface gate and hardware gate thresholds are
            // converted: rectified modes use a linear map and other modes use the dB formula.
            // Changing it therefore changes how the stored thresholds read back in non-percent
            // units.
            rx.SignalMode = (WivF1.WF1_FPR8A_SIGNAL_MODE)waveType;
            this.m_electronic_system.ProgramSettingFPR8ASignalMode(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel waveform.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the wave type:<br></br>
        /// - 0 RFNB<br></br>
        /// - 1 RFWB<br></br>
        /// - 2 RF<br></br>
        /// - 3 Video
        /// </returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetWaveform(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Returned as the enum's integer value, the same numbering that SetWaveform accepts.
            int signal_mode = (int)rx.SignalMode;
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.OK, signal_mode);
        }

        /// <summary>
        /// Sets channel posttrigger.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="postTrigger">posttrigger value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetPosttrigger(ivF1RequestObjectChannel channel, double postTrigger)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Posttrigger conversions go through the ChannelRAW of shot 0's receive focal law,
            // with null as the extra channel argument.
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = pc.SoundPathUnit;

            // Converts the caller's value into raw-channel samples using the channel's
            // SoundPathUnit.
            double value = focal_law.ChannelRAW.ConvertUnitToSample(postTrigger, unit, null);
            // Negative results are clamped to 0 before the compression scaling, so the uint cast
            // below stays non-negative.
            if (value < 0) value = 0;
            // Only microsecond units multiply the sample count by CurrentFactorCompression; other
            // units are stored unscaled. With a factor of 4, 25 samples are stored as 100.
            if (unit.SubType == mutUnit.SubTypeUnit.MICROSECOND)
            {
                value = value * focal_law.ChannelRAW.CurrentFactorCompression;
            }

            // The stored posttrigger is rounded up to a whole number. SetHWGateDelay and
            // GetHWGateDelay later use it as an offset when the interface gate is off.
            rx.PostTrigger = (uint)Math.Ceiling(value);

            this.m_electronic_system.ProgramSettingFPR8APostTrigger(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel posttrigger.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with channel posttrigger value.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetPosttrigger(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = pc.SoundPathUnit;

            double value = rx.PostTrigger;
            // Reverses SetPosttrigger. For microsecond units the stored value is divided by the
            // compression factor before the sample-to-unit conversion, so 100 stored with a factor
            // of 4 becomes 25 samples again.
            if (unit.SubType == mutUnit.SubTypeUnit.MICROSECOND)
            {
                value = value / focal_law.ChannelRAW.CurrentFactorCompression;
            }
            value = focal_law.ChannelRAW.ConvertSampleToUnit(value, unit, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel delay (A-SCAN).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="shot">shot value.</param>
        /// <param name="delay">delay value.</param>
        /// <returns></returns>
        public override ivF1CommandResult SetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double delay)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // The A-scan window exists only for shot 0, so any other shot returns InvalidShot
            // before the channel's settings are read.
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            mutUnit unit = pc.SoundPathUnit;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // The delay becomes a sample index through ChannelFW in the channel's SoundPathUnit.
            double value = focal_law.ChannelFW.ConvertUnitToSample(delay, unit, null);
            if (value < 0) value = 0;
            // Start is clamped to 0..32766 so that at least one sample fits below the upper bound
            // of 32767 used in the window check next.
            if (value > 32766) value = 32766;

            // Start and End are both inclusive, hence the +1. The current width is captured before
            // Start moves, so changing the delay shifts the window without resizing it.
            uint acqWidth = rx.AcqASCAN.End - rx.AcqASCAN.Start + 1;
            uint acqEnd = (uint)value + acqWidth - 1;
            // A window that would run past 32767 is pinned to the top instead. Width 1000 with
            // delay 32000 gives acqEnd 32999, so Start becomes 31768 and End 32767, keeping the
            // width. Otherwise Start takes the rounded delay and End follows it.
            if (acqEnd > 32767)
            {
                rx.AcqASCAN.Start = 32767 - acqWidth + 1;
                rx.AcqASCAN.End = 32767;
            }
            else
            {
                rx.AcqASCAN.Start = (uint)Math.Round(value);
                rx.AcqASCAN.End = rx.AcqASCAN.Start + acqWidth - 1;
            }

            // Delay and field both end in this one ProgramSettingFPR8AFieldACQ call, which sends
            // the start and end pair together for this channel.
            this.m_electronic_system.ProgramSettingFPR8AFieldACQ(pc);
            // When the acquisition manager's ApplyToAllChannels flag is set, this channel's A-scan
            // window is copied to the other channels afterwards. The copy comes after this channel
            // is programmed, so it uses the values just written.
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramASCANApplyToAll(pc);
            }

            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel delay (A-SCAN).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="shot">shot value.</param>
        /// <returns></returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            mutUnit unit = pc.SoundPathUnit;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Only the window start is converted. Start is already a sample index, so it goes
            // through ChannelFW and the SoundPathUnit with no compression scaling.
            double value = focal_law.ChannelFW.ConvertSampleToUnit(rx.AcqASCAN.Start, unit, null);
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel field (A-SCAN).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="shot">shot value.</param>
        /// <param name="field">field value.</param>
        /// <returns></returns>
        public override ivF1CommandResult SetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double field)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            // The field needs ChannelFW for conversion. Its absence returns ComponentNotAvailable
            // before the window is touched.
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Si AT: error
            if (focal_law.ChannelFW == null)
            {
                return new ivF1CommandResult(ivF1CommandError.ComponentNotAvailable);
            }
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            mutUnit unit = pc.SoundPathUnit;

            // The requested field length becomes a sample count through ChannelFW. It is measured
            // from the current Start, which SetField does not move.
            double value = focal_law.ChannelFW.ConvertUnitToSample(field, unit, null);
            
            // acqEnd stays 0 when Start plus the count is not positive. This keeps a negative sum
            // out of the uint cast, and such a sum leads to End = 0 below.
            uint acqEnd = 0;
            if(rx.AcqASCAN.Start + value > 0)
                acqEnd = (uint)(rx.AcqASCAN.Start + value);
            // End is inclusive. Start 100 with 500.4 samples gives End = round(500.4) + 100 - 1 =
            // 599, and GetField reports 599 - 100 + 1 = 500. A sum past 32767 pins End to 32767,
            // shortening the field instead of moving Start.
            if (acqEnd > 32767) rx.AcqASCAN.End = 32767;
            else if (Math.Round(value) + rx.AcqASCAN.Start > 0)
            rx.AcqASCAN.End = (uint)Math.Round(value) + rx.AcqASCAN.Start - 1;
            else rx.AcqASCAN.End = 0;

            // This uses the same program call as SetDelay and, under ApplyToAllChannels, the same
            // copy to the other channels.
            this.m_electronic_system.ProgramSettingFPR8AFieldACQ(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramASCANApplyToAll(pc);
            }

            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel field (A-SCAN).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="shot">shot value.</param>
        /// <returns></returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0f);
            }
            double value = 0.0f;
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];

            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Si AT: error
            if (focal_law.ChannelFW == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ComponentNotAvailable, value);
            }
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);

            // The field is End - Start + 1 samples because both ends are inclusive, matching the
            // -1 applied in SetField.
            value = rx.AcqASCAN.End - rx.AcqASCAN.Start + 1;

            mutUnit unit = pc.SoundPathUnit;

            // The sample count is converted to the current SoundPathUnit through ChannelFW, the
            // same channel SetField used, so the set and get conversions mirror each other.
            value = focal_law.ChannelFW.ConvertSampleToUnit(value, unit, null);
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Gets channel base sampling frequency.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with sampling frequency value in MHz.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetBaseSamplingFrequency(ivF1RequestObjectChannel channel)
        {
            // The 125 returned is fixed in code. The channel argument is not read, so any channel
            // value, even one out of range, gets OK.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, 125);
        }

        /// <summary>
        /// Sets channel acquisition frequency prescaler.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="frequency">digitizing prescaler value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetFrecuencyPrescaler(ivF1RequestObjectChannel channel, double frequency)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Negative prescalers clamp to 0 and fractions round up, so 2.1 is stored as 3. The
            // stored prescaler also sets the posttrigger offset 2 / FrequencyPreescaler used by
            // the hardware gate delay commands.
            if (frequency < 0.0f) frequency = 0.0f;
            rx.FrequencyPreescaler = (uint)Math.Ceiling(frequency);
            this.m_electronic_system.ProgramSettingFPR8AFrequencyPreescaler(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel acquisition frequency prescaler.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the digitizing prescaler value in MHz.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetFrecuencyPrescaler(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Returned as the stored integer cast to double, not as a frequency derived from the
            // 125 base rate.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, (double)rx.FrequencyPreescaler);
        }

        /// <summary>
        /// Enables/Disables channel interface gate (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="enabled">enabled status (true - enabled, false - disabled).</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetInterfaceGateEnabled(ivF1RequestObjectChannel channel, bool enabled)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Interface gate changes are programmed for this channel first and copied to the
            // others only when ApplyToAllChannels is set. The same pair of calls ends every
            // interface gate setter in this class.
            rx.InterfaceGate.Enable = enabled;
            this.m_electronic_system.ProgramSettingFPR8AInterfaceGate(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramInterfaceGateApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel interface gate status (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with interface gate status (true - enabled, false - disabled).</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetInterfaceGateEnabled(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Reads the cached enable flag. The gate's start, width, threshold and polarity are
            // kept whether it is on or off.
            bool value = rx.InterfaceGate.Enable;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel interface gate start position (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="delay">starting position.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetInterfaceGateDelay(ivF1RequestObjectChannel channel, double delay)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Si AT: error
            if (focal_law.ChannelRAW == null)
            {
                return new ivF1CommandResult(ivF1CommandError.ComponentNotAvailable);
            }
            // Getting units
            mutUnit unit = pc.SoundPathUnit;
            double value = focal_law.ChannelRAW.ConvertUnitToSample(delay, unit, null);
            // Negative sample positions are clamped to 0 before compression scaling. The ceiling
            // below then keeps Start a non-negative whole number.
            if (value < 0) value = 0;
            // In microsecond units the sample start is multiplied by CurrentFactorCompression, as
            // the posttrigger is, so both positions are held on the same scale.
            if (unit.SubType == mutUnit.SubTypeUnit.MICROSECOND)
            {
                value = value * focal_law.ChannelRAW.CurrentFactorCompression;
            }
            // Width here is End - Start, without the +1 used for the A-scan window. It is captured
            // before Start moves, so the gate shifts without resizing: Start 200, End 260 and a
            // new start of 300 give End 360.
            uint width = rx.InterfaceGate.End - rx.InterfaceGate.Start;
            rx.InterfaceGate.Start = (uint)Math.Ceiling(value);
            rx.InterfaceGate.End = rx.InterfaceGate.Start + width;
            this.m_electronic_system.ProgramSettingFPR8AInterfaceGate(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramInterfaceGateApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel interface gate start position (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the starting position.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateDelay(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Si AT: error
            if (focal_law.ChannelRAW == null)
            {
                // Mirrors the setter: without a ChannelRAW the start cannot be converted, so 0 is
                // returned with ComponentNotAvailable.
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ComponentNotAvailable, 0.0f);
            }


            // Getting units
            mutUnit unit = pc.SoundPathUnit;
            double value = rx.InterfaceGate.Start;
            // Reverses SetInterfaceGateDelay: divide by the compression factor for microsecond
            // units, then convert samples to the caller's unit.
            if (unit.SubType == mutUnit.SubTypeUnit.MICROSECOND)
            {
                value = value / focal_law.ChannelRAW.CurrentFactorCompression;
            }

            value = focal_law.ChannelRAW.ConvertSampleToUnit(value, unit, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel interface gate width (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="width">interface gate width.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetInterfaceGateWidth(ivF1RequestObjectChannel channel, double width)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.SoundPathUnit;
            // The width uses the same raw-channel conversion as the delay. Results below one
            // sample are raised to 1 before compression scaling, so the gate never collapses to
            // zero width.
            double value = focal_law.ChannelRAW.ConvertUnitToSample(width, unit, null);
            if (value < 1)
                value = 1;
            if (unit.SubType == mutUnit.SubTypeUnit.MICROSECOND)
            {
                value = value * focal_law.ChannelRAW.CurrentFactorCompression;
            }
            // End is recomputed from the current Start. Setting width then delay, or delay then
            // width, therefore gives the same gate, because SetInterfaceGateDelay keeps End -
            // Start.
            rx.InterfaceGate.End = rx.InterfaceGate.Start + (uint)Math.Ceiling(value);
            this.m_electronic_system.ProgramSettingFPR8AInterfaceGate(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramInterfaceGateApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel interface gate width (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the channel interface gate length.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateWidth(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.SoundPathUnit;
            // Width reads as End - Start, the same measure the setter writes. Compression is
            // divided out for microsecond units before the unit conversion.
            double value = rx.InterfaceGate.End - rx.InterfaceGate.Start;
            if (unit.SubType == mutUnit.SubTypeUnit.MICROSECOND)
            {
                value = value / focal_law.ChannelRAW.CurrentFactorCompression;
            }
            value = focal_law.ChannelRAW.ConvertSampleToUnit(value, unit, null);
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel interface gate threshold (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="threshold">interface gate threshold in percentage of full scale.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetInterfaceGateThreshold(ivF1RequestObjectChannel channel, double threshold)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Thresholds use the channel's AmplitudeUnit, not the SoundPathUnit used for positions
            // and widths.
            mutUnit unit = pc.AmplitudeUnit;

            // Defaults of 0 and 100 are passed by reference to GetAmplitudeLimits. Whatever values
            // it leaves in them set the conversion range for the current AmplitudeUnit.
            double minAmplitude = 0.0f;
            double maxAmplitude = 100.0f;

            focal_law.ChannelRAW.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);

            double value = threshold;
            // Rectified modes map the amplitude range linearly onto 0..100 percent. With limits 0
            // and 200 the resolution is 2 per percent, so a threshold of 50 becomes 25. When the
            // unit is percent of full scale, the value is used as given in both branches.
            switch (rx.SignalMode)
            {
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:        
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        double amplitudeResolution = (maxAmplitude - minAmplitude) / 100.0f;
                        value = (threshold - minAmplitude) / amplitudeResolution;
                    }    
                    break;
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.DECIBEL)
                        {
                            // In dB the threshold is measured down from maxAmplitude. With
                            // maxAmplitude 0, -6 dB gives 100 · 10^(-0.3) ≈ 50.1, which is stored
                            // as 51 after rounding up.
                            value = 100.0f*Math.Pow(10, (threshold - maxAmplitude) / 20.0f);
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.ANGLE)
                        {
                            // The ANGLE unit uses the same power formula without the maxAmplitude
                            // offset, so 0 maps to 100 percent. A unit that is neither percent, dB
                            // nor ANGLE leaves the threshold unconverted in this branch.
                            value = 100.0f*Math.Pow(10, threshold / 20.0f);
                        }
                    }
                    break;
            }

            // Results are clamped to 1..100 percent. Zero or negative results become 1, not 0, so
            // the stored threshold is never 0.
            if (value <= 0)
                value = 1;
            if (value > 100)
                value = 100;

            // Stored as a whole percent, rounded up, and then pushed with the rest of the
            // interface gate settings.
            rx.InterfaceGate.Threshold = (uint)Math.Ceiling(value);

            this.m_electronic_system.ProgramSettingFPR8AInterfaceGate(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramInterfaceGateApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel interface gate threshold (INTERFACE GATE).
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the threshold in percentage of full scale.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateThreshold(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.AmplitudeUnit;

            double minAmplitude = 0.0f;
            double maxAmplitude = 100.0f;

            // The limits come from ChannelRAW here, as in the setter, so the read-back conversion
            // uses the same range.
            focal_law.ChannelRAW.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);

            double value = rx.InterfaceGate.Threshold;
            switch (rx.SignalMode)
            {
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        double amplitudeResolution = (maxAmplitude - minAmplitude) / 100.0f;
                        // This is the inverse linear map: 25 percent with limits 0 and 200 reads
                        // back as 25 · 2 + 0 = 50.
                        value = value * amplitudeResolution + minAmplitude;
                    }
                    break;
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.DECIBEL)
                        {
                            // Inverse of the dB rule in the setter. A stored 51 with maxAmplitude
                            // 0 gives 20 · log10(0.51) ≈ -5.85 dB, so read-backs are only as
                            // precise as whole percents allow.
                            value = 20 * Math.Log10(value / 100.0f) + maxAmplitude;
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.ANGLE)
                        {
                            value = 20 * Math.Log10(value / 100.0f);
                        }
                    }
                    break;
            }

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets channel interface gate polarity.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="polarity">
        /// interface gate polarity type:
        /// 0 - Positive
        /// 1 - Negative
        /// 2 - Both
        /// </param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetInterfaceGatePolarity(ivF1RequestObjectChannel channel, int polarity)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Polarity must index an existing WF1_FPR8_GATE_POLARITY_MODE member. Out-of-range
            // values return InvalidValue before the gate is edited.
            if (polarity < 0 || polarity >= Enum.GetValues(typeof(WivF1.WF1_FPR8_GATE_POLARITY_MODE)).Length)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            rx.InterfaceGate.Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)polarity;
            this.m_electronic_system.ProgramSettingFPR8AInterfaceGate(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramInterfaceGateApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel interface gate polarity.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the channel interface gate polarity type:
        /// - 0 Positive<br></br>
        /// - 1 Negative<br></br>
        /// - 2 Both
        /// </returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetInterfaceGatePolarity(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Returned as the enum's integer value, the same numbering the setter accepts.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.OK, (int)rx.InterfaceGate.Polarity);
        }


        /// <summary>
        /// Sets channel 8bits mode enable.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="shot">shot value</param>
        /// <param name="enable">8 bits enable</param>
        /// <returns></returns>
        public override ivF1CommandResult SetEnable8BitsMode(ivF1RequestObjectChannel channel, 
                    ivF1RequestObjectShot shot, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Only the channel is validated. The flag is stored on the channel's A-scan
            // acquisition block and pushed with its own 8-bit-mode program call.
            rx.AcqASCAN.Mode8BitsOn = enable;
            this.m_electronic_system.ProgramSettingFPR8AACQ8BitsMode(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel 8bits mode enable.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="shot">shot value</param>
        /// <returns>true:  8 bits, false: 12 bits</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnable8BitsMode(ivF1RequestObjectChannel channel, 
                    ivF1RequestObjectShot shot)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, rx.AcqASCAN.Mode8BitsOn);
        }


        /// <summary>
        /// Sets channel compression mode enable.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="shot">shot value</param>
        /// <param name="enable">compression mode</param>
        /// <returns></returns>
        public override ivF1CommandResult SetEnableCompressionMode(ivF1RequestObjectChannel channel, 
                    ivF1RequestObjectShot shot, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // The compression enable is pushed separately from the compression factor, which
            // SetCompressionFactor writes to AcqASCAN.Preescaler.
            rx.AcqASCAN.CompressionOn = enable;
            this.m_electronic_system.ProgramSettingFPR8AACQCompressMode(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel compression mode enable.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="shot">shot value</param>
        /// <returns>compression mode</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableCompressionMode(ivF1RequestObjectChannel channel, 
                    ivF1RequestObjectShot shot)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, rx.AcqASCAN.CompressionOn);
        }

        /// <summary>
        /// Sets channel compression mode factor.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="shot">shot value</param>
        /// <param name="compression">compression factor</param>
        /// <returns></returns>
        public override ivF1CommandResult SetCompressionFactor(ivF1RequestObjectChannel channel,
                    ivF1RequestObjectShot shot, double compression)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // The factor is clamped at 0 and rounded up before it is stored as the A-scan
            // Preescaler, so 1.5 becomes 2.
            if (compression < 0) compression = 0;
            rx.AcqASCAN.Preescaler = (uint)Math.Ceiling(compression);
            this.m_electronic_system.ProgramSettingFPR8APreescalerACQ(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel compression mode factor.
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="shot">shot value</param>
        /// <returns>Compression factor</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetCompressionFactor(ivF1RequestObjectChannel channel,
                    ivF1RequestObjectShot shot)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Returns the stored integer Preescaler as the compression factor.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, (double)rx.AcqASCAN.Preescaler);
        }

        /// <summary>
        /// Sets gate start position of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <param name="delay">hw gate start position</param>
        /// <returns></returns>
        public override ivF1CommandResult SetHWGateDelay(ivF1RequestObjectChannel channel, 
                ivF1RequestObjectShot shot, int gate, double delay)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            // Gate indices are checked against this channel's RX Gates list. An out-of-range gate
            // returns InvalidValue, and so does a bad value in the echo setter.
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            // Gate positions are offset by the posttrigger unless the interface gate is enabled,
            // in which case the offset is 0.
            uint end = rx.InterfaceGate.Enable ? 0u : rx.PostTrigger;
            // Si AT: error
            if (focal_law.ChannelAT == null)
            {
                // Without a ChannelAT there is no sound-path-to-sample conversion for gates. The
                // call returns ComponentNotFound, not the ComponentNotAvailable used for the FW
                // and RAW checks, and the gate stays unchanged.
                return new ivF1CommandResult(ivF1CommandError.ComponentNotFound);
            }
            // Converting mm to internal.
            delay = focal_law.ChannelAT.ConvertSoundPathToBase(delay, pc.SoundPathUnit);
            // The delay becomes samples through ChannelAT, minus the posttrigger offset end · 2 /
            // FrequencyPreescaler. Posttrigger 100 with prescaler 4 subtracts 50, so a delay of
            // 300 samples stores Start 250.
            double value = focal_law.ChannelAT.SoundPathToSample(delay) - (end * (2.0 / rx.FrequencyPreescaler));
            // Protecting low values.
            if (value < 0) value = 0;

            // The width End - Start is captured before Start moves, so a new delay shifts the gate
            // without resizing it.
            int width = (int)(hw_gate.End - hw_gate.Start);
            hw_gate.Start = (uint)Math.Ceiling(value);
            hw_gate.End = hw_gate.Start + (uint)width;
            // Each gate is programmed on its own by index, using the same ivF1Gate object edited
            // above. The gate setters rely on Gates returning a reference that these edits change.
            this.m_electronic_system.ProgramSettingFPR8AGate(pc, hw_gate, gate);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets gate start position of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <returns>gate start position</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidValue, 0.0f);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            // The getter adds back the posttrigger offset that SetHWGateDelay removed and
            // multiplies by ChannelAT's SoundPathResolution. With the same offset of 50, Start 250
            // gives 300 samples times the resolution.
            if (focal_law.ChannelAT == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ComponentNotFound, 0.0f);
            }
            // Current Gate Position
            double value = hw_gate.Start + ((rx.InterfaceGate.Enable ? 0u : rx.PostTrigger) * (2.0 / rx.FrequencyPreescaler));
            // Getting delay in mm.
            value *= focal_law.ChannelAT.SoundPathResolution;
            // Final value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets gate width of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <param name="width">hw gate width</param>
        /// <returns></returns>
        public override ivF1CommandResult SetHWGateWidth(ivF1RequestObjectChannel channel, 
                            ivF1RequestObjectShot shot, int gate, double width)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            // The width is divided by ChannelAT's SoundPathResolution to get samples: 12 with a
            // resolution of 0.5 gives 24. A negative result becomes 1 sample, and End is then
            // Start plus the count rounded up.
            if (focal_law.ChannelAT == null)
            {
                return new ivF1CommandResult(ivF1CommandError.ComponentNotFound);
            }
            // Getting Gate width in samples.
            width /= focal_law.ChannelAT.SoundPathResolution;
            
            // Protecting low values
            if (width < 0) width = 1;
            // Final value            
            hw_gate.End = hw_gate.Start + (uint)Math.Ceiling(width);
           
            // The posttrigger offset does not affect the width; it applies only to the gate start,
            // so this call leaves Start unchanged.
            this.m_electronic_system.ProgramSettingFPR8AGate(pc, hw_gate, gate);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets gate width of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <returns>gate width</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidValue, 0.0f);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            // The width reads as End - Start times SoundPathResolution, the inverse of the
            // setter's division. The posttrigger plays no part.
            if (focal_law.ChannelAT == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ComponentNotFound, 0.0f);
            }
            // Current Gate width
            double value = hw_gate.End - hw_gate.Start;
            // Getting gate width in mm.
            value *= focal_law.ChannelAT.SoundPathResolution;
            // Final value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets gate threshold of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <param name="threshold">hw gate threshold</param>
        /// <returns></returns>
        public override ivF1CommandResult SetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double threshold)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.AmplitudeUnit;

            double minAmplitude = 0.0f;
            double maxAmplitude = 100.0f;

            // Same conversion as the interface gate threshold, except that the amplitude limits
            // come from ChannelAT. Each gate keeps its own stored percent.
            focal_law.ChannelAT.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);

            double value = threshold;
            // The signal mode chooses the conversion. Rectified modes use the linear map and the
            // others use the dB or ANGLE power formula, so one threshold request can store
            // different percents depending on SetWaveform.
            switch (rx.SignalMode)
            {
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        double amplitudeResolution = (maxAmplitude - minAmplitude) / 100.0f;
                        value = (threshold - minAmplitude) / amplitudeResolution;
                    }
                    break;
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.DECIBEL)
                        {
                            value = 100 * Math.Pow(10, (threshold - maxAmplitude) / 20.0f);
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.ANGLE)
                        {
                            value = 100 * Math.Pow(10, threshold / 20.0f);
                        }
                    }
                    break;
            }

            // The result is clamped to 1..100 percent before rounding up, so the stored gate
            // threshold is never 0.
            if (value <= 0) value = 1;
            if (value > 100) value = 100;

            ivF1Gate hw_gate = rx.Gates[gate];
            hw_gate.Threshold = (uint)Math.Ceiling(value);

            this.m_electronic_system.ProgramSettingFPR8AGate(pc, hw_gate, gate);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets gate threshold of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <returns>gate threshold</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidValue, 0.0f);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;            
            mutUnit unit = pc.AmplitudeUnit;

            double minAmplitude = 0.0f;
            double maxAmplitude = 100.0f;

            focal_law.ChannelAT.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);

            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            // The stored percent is converted back with the inverse of the setter's rule. In dB,
            // for example, 51 with maxAmplitude 0 reads as about -5.85.
            double componentThreshold = hw_gate.Threshold;
            double value = componentThreshold;
            switch (rx.SignalMode)
            {
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        double amplitudeResolution = (maxAmplitude - minAmplitude) / 100.0f;
                        value = componentThreshold * amplitudeResolution + minAmplitude;
                    }
                    break;
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE_FULL_SCALE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.DECIBEL)
                        {
                            value = 20 * Math.Log10(componentThreshold / 100.0f) + maxAmplitude;
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.ANGLE)
                        {
                            value = 20 * Math.Log10(componentThreshold / 100.0f);
                        }
                    }
                    break;
            }

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets gate mse of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <param name="mse">HW Gate MSE</param>
        /// <returns></returns>
        public override ivF1CommandResult SetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double mse)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // MSE is given in the channel's SoundPathUnit.
            mutUnit unit = pc.SoundPathUnit;
            // Si AT:
            if (focal_law.ChannelAT != null)
            {
                // With a ChannelAT, the value goes to the sound-path base and then to samples by
                // dividing by SoundPathResolution. Without one, the unit's own base conversion is
                // stored directly. Both are rounded up.
                double value = focal_law.ChannelAT.ConvertSoundPathToBase(mse, unit);
                value /= focal_law.ChannelAT.SoundPathResolution;
                hw_gate.MSE = (uint)Math.Ceiling(value);
            }
            // Si RAW
            else
            {
                hw_gate.MSE = (uint)Math.Ceiling(unit.ConvertToBase(mse));
            }
            this.m_electronic_system.ProgramSettingFPR8AGate(pc, hw_gate, gate);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets gate mse of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <returns>gate mse</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidValue);
            }
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.SoundPathUnit;
            double base_value = 0.0f;
            double base2km_value = 0.0f;
            // Si AT:
            if (focal_law.ChannelAT != null)
            {
                // Inverse of the AT branch of the setter: samples times SoundPathResolution, then
                // from sound path to the caller's unit.
                base_value = hw_gate.MSE;
                base_value = base_value * focal_law.ChannelAT.SoundPathResolution;
                // Converts samples back to sound path and then to the caller's unit.
                base2km_value = focal_law.ChannelAT.ConvertSoundPathToUnit(base_value, unit);
            }
            // Si RAW
            else
            {
                // Inverse of the RAW branch: the stored count goes back through the unit's
                // ConvertFromBase.
                base2km_value = hw_gate.MSE;
                base2km_value = unit.ConvertFromBase(base2km_value);
            }
            // Final value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, base2km_value);
        }

        /// <summary>
        /// Sets number of echoes of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <param name="echoes">HW Gate echoes</param>
        /// <returns></returns>
        public override ivF1CommandResult SetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, int echoes)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            // An echo count below 1 is rejected, along with a bad gate index, so the stored count
            // is at least 1.
            if (gate < 0 || gate >= rx.Gates.Count || echoes < 1)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];            

            // The count is stored as given, with no upper bound in this method, and pushed through
            // the per-gate program call.
            hw_gate.NumberOfEchoes = (uint)echoes;
            this.m_electronic_system.ProgramSettingFPR8AGate(pc, hw_gate, gate);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets number of echoes of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <returns>gate echoes</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {

                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count )
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidValue);
            }
            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            
            // Final value
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.OK, (int)hw_gate.NumberOfEchoes);
        }

        /// <summary>
        /// Enables/Disables one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <param name="enable">HW Gate enable</param>
        /// <returns></returns>
        public override ivF1CommandResult SetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (shot.Value != 0)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidShot);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];
            // Only the enable flag of this gate changes; its position, width and threshold are
            // kept.
            hw_gate.Enable = enable;
            this.m_electronic_system.ProgramSettingFPR8AGate(pc, hw_gate, gate);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets enable status of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="shot">shot</param>
        /// <param name="gate">gate</param>
        /// <returns>gate enable status</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            if (shot.Value != 0)
            {

                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidShot, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)(pc.SettingRX);
            if (gate < 0 || gate >= rx.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidValue, false);
            }
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // Getting hardware gate
            ivF1Gate hw_gate = rx.Gates[gate];

            // Final value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, hw_gate.Enable);
        }

        /// <summary>
        /// Sets gate start position of one gate.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="gate">gate</param>
        /// <param name="deep">global gate</param>
        /// <param name="delay">hw gate start position</param>
        /// <returns></returns>
        public override ivF1CommandResult SetGlobalHWGateDelay(ivF1RequestObjectChannel channel, int gate, bool deep, double delay)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Delegates with shot 0, the only shot the per-shot setter accepts. The channel check
            // is repeated inside, and the per-shot method decides the result.
            return SetHWGateDelay(channel, 0, gate, delay);
        }

        /// <summary>
        /// Sets global gate width
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="gate">gate</param>
        /// <param name="deep">global gate</param>
        /// <param name="width">gate width</param>
        /// <returns></returns>
        public override ivF1CommandResult SetGlobalHWGateWidth(ivF1RequestObjectChannel channel, int gate, bool deep, double width)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Delegates to the per-shot width setter with shot 0, so the same sample conversion
            // and minimum of 1 sample apply.
            return SetHWGateWidth(channel, 0, gate, width);
        }

        /// <summary>
        /// Sets global gate threshold
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="gate">gate</param>
        /// <param name="threshold">gate threshold</param>
        /// <returns></returns>
        public override ivF1CommandResult SetGlobalHWGateThreshold(ivF1RequestObjectChannel channel, int gate, double threshold)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Delegates to SetHWGateThreshold with shot 0; the signal mode and amplitude unit of
            // the channel still drive the conversion.
            return SetHWGateThreshold(channel, 0, gate, threshold);
        }

        /// <summary>
        /// Sets global hardware gate mse
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="gate">gate</param>
        /// <param name="mse">mse</param>
        /// <returns></returns>
        public override ivF1CommandResult SetGlobalHWGateMse(ivF1RequestObjectChannel channel, int gate, double mse)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Delegates to SetHWGateMse with shot 0, which chooses between the AT and RAW
            // conversions.
            return SetHWGateMse(channel, 0, gate, mse);
        }

        /// <summary>
        /// Sets global hardware gate echoes
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="gate">gate</param>
        /// <param name="echoes">echoes</param>
        /// <returns></returns>
        public override ivF1CommandResult SetGlobalHWGateEchoes(ivF1RequestObjectChannel channel, int gate, int echoes)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Delegates with shot 0; an echo count below 1 is still rejected by the per-shot
            // setter.
            return SetHWGateEchoes(channel, 0, gate, echoes);
        }

        /// <summary>
        /// Sets global hardware gate enable
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="gate">gate</param>
        /// <param name="enable">enable</param>
        /// <returns></returns>
        public override ivF1CommandResult SetGlobalEnableHWGate(ivF1RequestObjectChannel channel, int gate, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Delegates to SetEnableHWGate with shot 0.
            return SetEnableHWGate(channel, 0, gate, enable);
        }

        /// <summary>
        /// Sets channel iterative filter enable.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="enable">status iterative filters (true - enabled, false - disabled).</param>
        /// <returns></returns>
        public override ivF1CommandResult SetEnableIterattiveFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // The enable flag shares the IterativeFilter block with the type and order, and all
            // three are pushed by the same program call.
            rx.IterativeFilter.Enable = enable;
            this.m_electronic_system.ProgramSettingFPR8AIterativeFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel iterative filter status.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the channel iterative filter status (true - enabled, false - disabled).</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIterativeFilters(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, rx.IterativeFilter.Enable);
        }

        /// <summary>
        /// Sets channel iterative filter type.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="type">
        /// iterative filter type:
        /// 0 - Average
        /// 1 - Median
        /// </param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetIterativeFilterType(ivF1RequestObjectChannel channel, int type)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Only 0 and 1 are accepted, checked against literal bounds rather than against the
            // number of WF1_FPR8_ITERATIVE_FILTER_MODE members.
            if (type < 0 || type > 1)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            rx.IterativeFilter.Mode = (WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE)type;
            this.m_electronic_system.ProgramSettingFPR8AIterativeFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel iterative filter type.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the channel iterative filter type:
        /// - 0 Average<br></br>
        /// - 1 Median
        /// </returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterType(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.OK, (int)rx.IterativeFilter.Mode);
        }

        /// <summary>
        /// Sets channel iterative filter order.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="order">iterative filter order.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetIterattiveFilterOrder(ivF1RequestObjectChannel channel, int order)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Negative orders clamp to 0 so the uint cast stays in range; this method sets no
            // upper limit.
            if (order < 0)
            {
                order = 0;
            }
            rx.IterativeFilter.Order = (uint)order;
            this.m_electronic_system.ProgramSettingFPR8AIterativeFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel iterative filter order.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the iterative filter order</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterOrder(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            this.m_electronic_system.ProgramSettingFPR8AIterativeFilter(pc);
            // The order is returned from the cached setting, cast from uint to int.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.OK, (int)rx.IterativeFilter.Order);
        }

        /// <summary>
        /// Sets channel enable iir filter.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="enable">iir filter status (true - enabled, false - disabled).</param>
        /// <returns></returns>
        public override ivF1CommandResult SetEnableIIRFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Turns the IIR block on or off as a whole. Which of the high, low or band pass parts
            // apply is held in separate flags set by the filter setters.
            rx.IIRFilter.Enable = enable;
            this.m_electronic_system.ProgramSettingFPR8AIIRFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel iir filter status.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the iir filter status</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIIRFilters(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, rx.IIRFilter.Enable);
        }

        /// <summary>
        /// Sets iir high pass filter.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="active">Iir filter status (true - enabled, false - disabled).</param>
        /// <param name="frequency">high pass filter frequency.</param>
        /// <param name="order">high pass filter order.</param>
        /// <param name="type">
        /// high pass filter type:
        /// 0 - Bessel
        /// 1 - Butterworth
        /// 2 - Chebyshev
        /// </param>
        /// <param name="ripple">high pass filter ripple (only for Chebyshev).</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetHighPassFilter(ivF1RequestObjectChannel channel,
            bool active, double frequency, int order, int type, double ripple)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // Type must index an existing FILTER_TYPE member and order must be 1 or 2. Anything
            // else returns InvalidValue before the filter is changed.
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length ||
                order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;

            // When high and low pass are both on, UpperFrequency from this setter is kept at least
            // 0.4 below LowerFrequency from SetLowPassFilter. LowerFrequency 5 and a request of
            // 4.8 leave a gap of 0.2, so UpperFrequency becomes 4.6. The flags are read before
            // HighPass is updated.
            if (rx.IIRFilter.HighPass && rx.IIRFilter.LowPass)
            {
                rx.IIRFilter.UpperFrequency = (float)frequency;

                if (rx.IIRFilter.LowerFrequency - rx.IIRFilter.UpperFrequency < 0.4f)
                    rx.IIRFilter.UpperFrequency = rx.IIRFilter.LowerFrequency - 0.4f;
            }
            else
            {
                rx.IIRFilter.UpperFrequency = (float)frequency;
            }

            // Order, FilterType and PassBandRipple are single fields of IIRFilter. The high, low
            // and band pass setters all write them, so each call replaces what the others set.
            rx.IIRFilter.Order = order;

            rx.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            // A first-order filter has no selectable family, so order 1 is Bessel whatever type
            // is requested.
            if (rx.IIRFilter.Order == MIN_ORDER_IIR_FILTER)
            {
                rx.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;
            }
            // The ripple is stored whatever the filter type is.
            rx.IIRFilter.PassBandRipple = (float)ripple;
            rx.IIRFilter.HighPass = active;
            // Enabling high pass turns band pass off but leaves low pass as it was, so high and
            // low pass can be on together. Disabling high pass changes only HighPass.
            if (active)
            {
                rx.IIRFilter.PassBand = false;
            }
            this.m_electronic_system.ProgramSettingFPR8AIIRFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Sets iir low pass filter.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="active">high pass filter status (true - enabled, false - disabled).</param>
        /// <param name="frequency">low pass filter frequency.</param>
        /// <param name="order">low pass filter order.</param>
        /// <param name="type">
        /// low pass filter type: <br>
        /// - 0 Bessel<br></br>
        /// - 1 Butterworth<br></br>
        /// - 2 Chebyshev
        /// </param>
        /// <param name="ripple">low pass filter ripple (only for Chebyshev)</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetLowPassFilter(ivF1RequestObjectChannel channel,
            bool active, double frequency, int order, int type, double ripple)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length ||
                order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // The low pass frequency goes into LowerFrequency. Only SetHighPassFilter enforces the
            // 0.4 gap between the two frequencies.
            rx.IIRFilter.LowerFrequency = (float)frequency;
            rx.IIRFilter.Order = order;

            rx.IIRFilter.Order = order;
            rx.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            // As in the high pass setter, order 1 forces the Bessel type, overriding the requested
            // type.
            if (rx.IIRFilter.Order == MIN_ORDER_IIR_FILTER)
            {
                rx.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;
            }
            rx.IIRFilter.PassBandRipple = (float)ripple;
            rx.IIRFilter.LowPass = active;
            // Enabling low pass clears band pass only; high pass keeps its current flag.
            if (active)
            {
                rx.IIRFilter.PassBand = false;
            }
            this.m_electronic_system.ProgramSettingFPR8AIIRFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Sets iir band pass filter.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="active">band pass filter status(true - enabled, false - disabled)</param>
        /// <param name="frequency">band pass filter frequency</param>
        /// <param name="width">band pass filter width<br></br>
        /// - 0: Wide<br></br>
        /// - 1: Narrow
        /// </param>
        /// <param name="order">band pass filter order</param>
        /// <param name="type">
        /// band pass filter type<br></br>
        /// - 0: Bessel<br></br>
        /// - 1: Butterworth<br></br>
        /// - 2: Chebyshev
        /// </param>
        /// <param name="ripple">band pass filter ripple (only for Chebyshev)</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetBandPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int width, int order, int type, double ripple)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            // The band pass setter also checks the width selector against the 0..1 range.
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFPR8.FILTER_TYPE)).Length ||
                order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER ||
                width < MIN_WIDTH_SELECTOR_BAND_PASS_FILTER || width > MAX_WIDTH_SELECTOR_BAND_PASS_FILTER)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;

            // Band pass writes its own CentralFrequency field and leaves the high and low pass
            // frequencies as they were.
            rx.IIRFilter.CentralFrequency = (float)frequency;

            rx.IIRFilter.Order = order;
            rx.IIRFilter.FilterType = (ivIIRFilterFPR8.FILTER_TYPE)type;
            if (rx.IIRFilter.Order == MIN_ORDER_IIR_FILTER)
            {
                rx.IIRFilter.FilterType = ivIIRFilterFPR8.FILTER_TYPE.BESSEL;
            }
            rx.IIRFilter.PassBandRipple = (float)ripple;
            // Any width other than 1, which the range check limits to 0, leaves Narrow false.
            rx.IIRFilter.Narrow = (width == 1);
            // Enabling band pass turns high and low pass off. Disabling it only clears PassBand
            // and leaves those flags as they are.
            if (active)
            {
                rx.IIRFilter.LowPass = false;
                rx.IIRFilter.HighPass = false;
            }
            rx.IIRFilter.PassBand = active;
            this.m_electronic_system.ProgramSettingFPR8AIIRFilter(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }


        /// <summary>
        /// Sets channel TCG enable.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="enable">TCG status (true - enabled, false - disabled).</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetEnableTCG(ivF1RequestObjectChannel channel, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // TCG lives in the DAC block of the RX setting; this toggles its enable and pushes
            // only that.
            rx.DAC.Enable = enable;
            this.m_electronic_system.ProgramSettingFPR8ADACEnable(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel TCG status.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the TCG status (true - enabled, false - disabled).</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableTCG(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, rx.DAC.Enable);
        }

        /// <summary>
        /// Sets channel TCG mode.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="mode">
        /// TCG mode:
        /// 0 - Gain
        /// 1 - Attenuation
        ///</param>
        /// <param name="referenceLevel">reference level</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetTCGMode(ivF1RequestObjectChannel channel, int mode, double referenceLevel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Analog Gain-Attenuator
            if ((mode < (int)ivF1DAC.MODE.DAC_GAIN) || (mode > (int)ivF1DAC.MODE.DAC_ATTENUATION))
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            // The mode was checked to lie between DAC_GAIN and DAC_ATTENUATION by integer value,
            // so this cast stays within that range.
            rx.DAC.Mode = (ivF1DAC.MODE)mode;
            // Only attenuation mode uses the reference level. It is passed by reference on a local
            // copy with 0 as the last argument, so any value SetDACReferenceLevel writes back
            // stays local. In gain mode referenceLevel is not read.
            if (((ivF1DAC.MODE)mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                // Setting attenuation mode.
                double value = referenceLevel;
                this.m_electronic_system.SetDACReferenceLevel(pc, ref value, 0);
            }
            // The mode is programmed after any reference level update, so both reach the hardware
            // by the end of the call.
            this.m_electronic_system.ProgramSettingFPR8ADACMode(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel TCG mode
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the channel TCG mode:
        /// - 0 Gain<br></br>
        /// - 1 Attenuation
        /// </returns>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode> GetTCGMode(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.InvalidChannel, new ivF1ResponseObjectTCGMode());
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1ResponseObjectTCGMode value = new ivF1ResponseObjectTCGMode();
            value.Mode = (int)rx.DAC.Mode;
            // ReferenceLevel is filled only in attenuation mode. In gain mode it keeps the default
            // of a new ivF1ResponseObjectTCGMode.
            if (((ivF1DAC.MODE)rx.DAC.Mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                value.ReferenceLevel = rx.DAC.ReferenceLevel;
            }
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Adds TCG point.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult AddTCGPoint(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            mutUnit unit = pc.SoundPathUnit;

            // A default-constructed point is passed by reference to
            // ProgramSettingFPR8ANewDACPoint. Its gain and time can then be edited with
            // SetTCGPointValue.
            WivF1.WDACFPR8_POINT new_point = new WivF1.WDACFPR8_POINT();
            this.m_electronic_system.ProgramSettingFPR8ANewDACPoint(pc, ref new_point);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Deletes channel TCG point.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="point">TCG point value </param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult RemoveTCGPoint(ivF1RequestObjectChannel channel, int point)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // The index is passed on cast to uint. Unlike the point value setter and getter, this
            // method does not compare it with DAC.PointsNumber.
            this.m_electronic_system.ProgramSettingFPR8ADeleteDACPoint(pc, (uint)point);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Sets channel TCG point value.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="point">point value</param>
        /// <param name="gain">gain value.</param>
        /// <param name="delay">delay value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetTCGPointValue(ivF1RequestObjectChannel channel, int point, double gain, double delay)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Point must lie in [0, DAC.PointsNumber); otherwise InvalidValue is returned before
            // any conversion.
            if ((point < 0) || (point >= (int)rx.DAC.PointsNumber))
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.InvalidValue,
                    new ivF1ResponseObjectTCGPointValue());
            }
            // Converting hmi units to drive units.
            mutUnit unit = pc.SoundPathUnit;

            // TCG timing is converted through ChannelFW. Without it the call returns
            // ComponentNotAvailable and the point stays unchanged.
            ivF1Channel channelFW = focal_law.ChannelFW;
            if (channelFW == null)
            {
                channelFW = focal_law.ChannelAT;
                return new ivF1CommandResult(ivF1CommandError.ComponentNotAvailable);
            }
            WivF1.WDACFPR8_POINT new_point = new WivF1.WDACFPR8_POINT();
            // Gain is stored in tenths, rounded up, as for the analog gain: 3.25 becomes 33.
            new_point.Gain = (int)Math.Ceiling(gain * 10.0f);
            // The delay goes to the sound-path base and then to a sample count. AcqASCAN.Start is
            // added, so point times are held relative to the start of the channel's timebase
            // rather than the window.
            double value = channelFW.ConvertSoundPathToBase(delay, unit);
            
            value = channelFW.SoundPathToSample(value, true) + rx.AcqASCAN.Start;

            // Protecting value
            if (value < 0)
            {
                value = 0;
            }
            // Applying resolution fpga gates
            value = value * (62.5f / channelFW.SamplingFrequency);
            // Samples are rescaled by 62.5 / SamplingFrequency, rounded up and forced even. With a
            // SamplingFrequency of 125 and 301 samples, 150.5 rounds up to 151, and (151 / 2) * 2
            // gives 150.
            new_point.Time = (uint)Math.Ceiling(value);
            new_point.Time = ((new_point.Time / 2) * 2);

            // Programming settings.
            if (!this.m_electronic_system.ProgramSettingFPR8AEditDACPoint(pc, (uint)point, ref new_point))
            {
                // ProgramSettingFPR8AEditDACPoint reports failure by returning false, which
                // becomes InvalidValue. The point is not reported as set.
                return new ivF1CommandResult(ivF1CommandError.InvalidValue);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets channel TCG point value.
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="point">point value</param>
        /// <returns>ivCommandValueResult with the gain and delay values:<br></br>
        /// - key: gain corresponds to a gain value in dB<br></br>
        /// - value: corresponds to a delay value in the current units
        /// </returns>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue> GetTCGPointValue(ivF1RequestObjectChannel channel, int point)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.InvalidChannel,
                    new ivF1ResponseObjectTCGPointValue());
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            if ((point < 0) || (point >= (int)rx.DAC.PointsNumber))
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.InvalidValue,
                    new ivF1ResponseObjectTCGPointValue());
            }
            // Getting units
            mutUnit unit = pc.SoundPathUnit;
            // Getting channel.
            ivF1Channel channelFW = focal_law.ChannelFW;
            if (channelFW == null)
            {
                channelFW = focal_law.ChannelAT;
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.ComponentNotAvailable,
                    new ivF1ResponseObjectTCGPointValue());
            }
            // Getting settings.
            WivF1.WDACFPR8_POINT pointValues = rx.DAC.GetPoint((uint)point);
            ivF1ResponseObjectTCGPointValue value = new ivF1ResponseObjectTCGPointValue();
            // Gain comes back as the stored tenths divided by 10, so 33 reads as 3.3.
            value.Gain = pointValues.Gain / 10.0;

            // Removing resolution
            uint time = pointValues.Time;
            time = (time * 2) / 2;
            // Converting units
            double value2 = time / (62.5 / channelFW.SamplingFrequency);
            // The stored time is divided by 62.5 / SamplingFrequency to get samples,
            // AcqASCAN.Start is subtracted, and the rest goes to sound path. At 125, 150 gives 300
            // samples, so a delay set at 301 samples reads back at 300.
            value2 = channelFW.SampleToSoundPath(value2 - rx.AcqASCAN.Start, true);

            value.Delay = value2;

            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Gets channel number of TCG points
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the number of TCG points.</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetNumberOfTCGPoints(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // The count comes from DAC.PointsNumber, which also bounds the point index in
            // SetTCGPointValue and GetTCGPointValue.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.OK, (int)rx.DAC.PointsNumber);
        }


        /// <summary>
        /// Enables/Disables raw a-scan
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="enable">raw a-scan status (true - enabled, false - disabled)</param>
        /// <returns></returns>
        public override ivF1CommandResult SetEnableRawASCAN(ivF1RequestObjectChannel channel, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            // Setting raw ascan status
            rx.RawSCAN.Enable = enable;
            // Raw A-scan state lives in the RawSCAN block of the RX setting. Its enable flag is
            // pushed with its own program call.
            this.m_electronic_system.ProgramSettingFPR8AEnableRaw(pc);
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets raw a-scan status
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the raw a-scan status (true - enabled, false - disabled)</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableRawASCAN(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, rx.RawSCAN.Enable);
        }

        /// <summary>
        /// Sets raw a-scan start position
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="delay">raw a-scan start position</param>
        /// <returns></returns>
        public override ivF1CommandResult SetRawASCANDelay(ivF1RequestObjectChannel channel, double delay)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            // Negative delays clamp to 0 in the caller's unit before the conversion through
            // ChannelRAW.
            if (delay < 0) delay = 0;
            // Getting units
            mutUnit unit = pc.SoundPathUnit;
            double value = focal_law.ChannelRAW.ConvertUnitToSample(delay, unit, null);

            // Width End - Start is kept while Start moves, as for the interface gate. Unlike the
            // interface gate delay, no compression scaling is applied here.
            uint width = rx.RawSCAN.End - rx.RawSCAN.Start;
            rx.RawSCAN.Start = (uint)Math.Ceiling(value);
            rx.RawSCAN.End = rx.RawSCAN.Start + width;

            // Delay and field both end in ProgramSettingFPR8AFieldRAW, followed by
            // ProgramRawASCANApplyToAll when ApplyToAllChannels is set.
            this.m_electronic_system.ProgramSettingFPR8AFieldRAW(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramRawASCANApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets raw a-scan start position
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the raw a-scan start position</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANDelay(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.SoundPathUnit;
            double value = rx.RawSCAN.Start;

            // The stored start is converted back through ChannelRAW in the current SoundPathUnit.
            value = focal_law.ChannelRAW.ConvertSampleToUnit(value, unit, null);
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets raw a-scan field duration
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <param name="field">raw a-scan field duration</param>
        /// <returns></returns>
        public override ivF1CommandResult SetRawASCANField(ivF1RequestObjectChannel channel, double field)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivF1CommandResult(ivF1CommandError.InvalidChannel);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.SoundPathUnit;
            // A field under 1 in the caller's unit is raised to 1 before conversion. End is then
            // recomputed from the current Start, so the start does not move.
            if (field < 1) field = 1;
            double value = focal_law.ChannelRAW.ConvertUnitToSample(field, unit, null);


            rx.RawSCAN.End = rx.RawSCAN.Start + (uint)Math.Ceiling(value);
            this.m_electronic_system.ProgramSettingFPR8AFieldRAW(pc);
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                this.m_electronic_system.ProgramRawASCANApplyToAll(pc);
            }
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets raw a-scan field
        /// </summary>
        /// <param name="channel">channel value.</param>
        /// <returns>ivCommandValueResult with the raw a-scan field</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANField(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0f);
            }
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFPR8A rx = (ivSettingFPR8A)pc.SettingRX;
            ivF1FocalLaw focal_law = pc.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = pc.SoundPathUnit;
            // The field reads as End - Start, without the +1 used for the A-scan field.
            double value = rx.RawSCAN.End - rx.RawSCAN.Start;

            value = focal_law.ChannelRAW.ConvertSampleToUnit(value, unit, null);

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }


        /// <summary>
        /// Sets pulser voltage.
        /// </summary>
        /// <param name="mac"> mac of the module to configure pulser voltage.</param>
        /// <param name="voltage">Pulser voltage value.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetPulserVoltage(uint mac, double voltage)
        {
            // Module-level commands look up the FPR8A module by MAC in the electronic
            // configuration and cast it to ivFPR8A. They take no channel and do no channel check.
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // Voltage clamps at 0 and rounds up, so 99.2 is stored as 100.
            if (voltage < 0) voltage = 0;
            module.PulserVoltage = (uint)Math.Ceiling(voltage);
            // The module is programmed with itself as the argument, and then OnAfterProgram runs
            // on the system. SetHighVoltageOff, SetGlobalTXEnable and SetNearFieldMatchingOn
            // repeat this same pair after changing their field.
            module.Program(module);
            m_electronic_system.OnAfterProgram();
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets pulser voltage.
        /// </summary>
        /// <param name="mac"> mac of the module to configure pulser voltage.</param>
        /// <returns>ivCommandValueResult with the pulser voltage value.</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetPulserVoltage(uint mac)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // Returns the cached module field, the rounded-up whole number written by
            // SetPulserVoltage.
            double value = module.PulserVoltage;
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets single probe mode
        /// </summary>
        /// <param name="mac"> mac of the module to configure single probe mode.</param>
        /// <param name="channelIndex">channel index, it must be the same in the four modules. </param>
        /// <param name="singleProbe">single probe mode enable</param>
        /// <returns></returns>
        public override ivF1CommandResult SetSingleProbeMode(uint mac, int channelIndex, bool singleProbe)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // channelIndex is checked against the module's GetMaxPhysicalInputs, not against
            // PhysicalChannels, since it addresses an input of this module.
            if (channelIndex < 0 || channelIndex >= module.GetMaxPhysicalInputs())
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            // Setting pulse echo mode
            module.SetPulseEchoModeOn((uint)channelIndex, singleProbe);
            // The pulse-echo flag is set on the module first and then programmed for that one
            // input. Afterwards OnProbeConnexionChange is raised instead of OnAfterProgram.
            module.ProgramPulseEchoModeOn((uint)channelIndex);
            m_electronic_system.OnProbeConnexionChange();

            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets single probe mode
        /// </summary>
        /// <param name="mac"> mac of the module to configure single probe mode.</param>
        /// <param name="channelIndex">channel index, it must be the same in the four modules</param>
        /// <returns>ivCommandValueResult with a boolean indicating if single probe is selected</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetSingleProbeMode(uint mac, int channelIndex)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            if (channelIndex < 0 || channelIndex >= module.GetMaxPhysicalInputs())
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.InvalidChannel, false);
            }
            // Uses the same input range check as the setter, then reads the flag from the module.
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, module.GetPulseEchoModeOn((uint)channelIndex));
        }

        /// <summary>
        /// Sets high voltage.
        /// </summary>
        /// <param name="mac"> mac of the module to set high voltage.</param>
        /// <param name="enable">true to enable high voltage, false to disable.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetHighVoltageOff(uint mac, bool enable)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // The argument is written straight to HighVoltageOff with no inversion, so passing
            // true sets HighVoltageOff to true.
            module.HighVoltageOff = enable;
            module.Program(module);
            m_electronic_system.OnAfterProgram();
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets high voltage.
        /// </summary>
        /// <param name="mac"> mac of the module to set high voltage.</param>
        /// <returns>ivCommandValueResult with a boolean indicating whether high voltage is on or off</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetHighVoltageOff(uint mac)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            bool value = module.HighVoltageOff;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Disables TX.
        /// </summary>
        /// <param name="mac"> mac of the module to disable TX.</param>
        /// <param name="enable">true to enable TX, false to disable.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetGlobalTXEnable(uint mac, bool enable)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // The argument is stored in GlobalTXEnable, then the module is programmed and
            // OnAfterProgram runs.
            module.GlobalTXEnable = enable;
            module.Program(module);
            m_electronic_system.OnAfterProgram();
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets if tx is enabled.
        /// </summary>
        /// <param name="mac"> mac of the module to get tx status.</param>
        /// <returns>ivCommandResult</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetGlobalTXEnable(uint mac)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            bool value = module.GlobalTXEnable;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, value);
        }

        /// <summary>
        /// Sets near field matching on
        /// </summary>
        /// <param name="mac"> mac of the module to set near field matching on.</param>
        /// <param name="enable">true to enable na, false to disable.</param>
        /// <returns>ivCommandResult</returns>
        public override ivF1CommandResult SetNearFieldMatchingOn(uint mac, bool enable)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // The argument is stored in the module's NearFieldMatchinOn property before the same
            // Program and OnAfterProgram pair.
            module.NearFieldMatchinOn = enable;
            module.Program(module);
            m_electronic_system.OnAfterProgram();
            return new ivF1CommandResult(ivF1CommandError.OK);
        }

        /// <summary>
        /// Gets if near field matching is on.
        /// </summary>
        /// <param name="mac"> mac of the module to get na status.</param>
        /// <returns>ivCommandValueResult with a boolean indicating if na is on</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetNearFieldMatchingOn(uint mac)
        {
            ivFPR8A module =
                (ivFPR8A)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            bool value = module.NearFieldMatchinOn;
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.OK, value);
        }
        #endregion
    }
}
