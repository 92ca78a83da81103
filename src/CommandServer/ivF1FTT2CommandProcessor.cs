using System;
using System.Linq;

using mutKernel;
using ivKernel;
using ivCommands;
using ivCommands.Logic.Utils;
using ivF1Commands.Entities;
using WivF1;
using ivF1;
using ivF1.FTT2;
using F1Information;

namespace ivF1.CommandServer
{
    /// <summary>
    /// Class that processes commands directed to a FTT2 with the F1Test application.
    /// The FTT2 is programmed with the current settings.
    /// </summary>
    class ivF1FTT2CommandProcessor : ivF1AbstractCommandProcessor
    {
        /// <summary>
        /// These are the limits for IIR order, band-pass width selector, pulse width in ns, the
        /// last A-scan sample, the reference sampling clock and the 1-based electronic channel
        /// index.
        /// </summary>
        private const int MIN_ORDER_IIR_FILTER = 1;
        private const int MAX_ORDER_IIR_FILTER = 2;
        private const int MIN_WIDTH_SELECTOR_BAND_PASS_FILTER = 0;
        private const int MAX_WIDTH_SELECTOR_BAND_PASS_FILTER = 1;
        private const double MIN_PULSE_WIDTH = 50;
        private const double MAX_PULSE_WIDTH = 10000;
        private const uint MAX_FTT2_AC1_END = 32767;
        private const double MAX_FTT2_SAMPLING_FREQUENCY = 62.5;
        private const int MIN_ELECTRONIC_CHANNEL = 1;
        private const int MAX_ELECTRONIC_CHANNEL = 2;
  
        /// <summary>
        /// Constructor specific to this command processor
        /// </summary>
        public ivF1FTT2CommandProcessor(ivF1 electronic_system) : base()
        {
            // The electronic system supplies all channels, settings and modules this processor
            // acts on.
            m_electronic_system = electronic_system;
        }


        #region Setting values
        #region Channel Settings
        /// <summary>
        /// Sets the digital gain over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gain">Digital gain [0..42] db (this value is in db)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetDigitalGain(ivF1RequestObjectChannel channel, double gain)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gain < 0)
            {
                gain = 0;
            }

            // Digital gain is stored in tenths of a dB, rounded up. For example, 12.34 dB becomes
            // 124, and GetDigitalGain returns 12.4. Negative input is clamped to 0 first.
            setting.DigitalGain = (uint)Math.Ceiling(gain * 10);

            // program the module
            m_electronic_system.ProgramSettingFTT2DigitalGain(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the digital gain over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to db is the gain which the FTT2 has
        /// over indicated physical channel [0..42]dB. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetDigitalGain(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // get the setting
            double value = setting.DigitalGain / 10.0;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the pulse width over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="pulseWidth">Pulse width [50..10000] (this value is in ns)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetPulseWidth(ivF1RequestObjectChannel channel, double pulseWidth)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (pulseWidth < MIN_PULSE_WIDTH)
            {
                pulseWidth = MIN_PULSE_WIDTH;
            }
            else if (pulseWidth > MAX_PULSE_WIDTH)
            {
                pulseWidth = MAX_PULSE_WIDTH;
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting_tx = (ivSettingFTT2)physical_channel.SettingTX;

            // The pulse width is first clamped to 50..10000 ns, then rounded up to whole ns.
            setting_tx.PulseWidth = (uint)Math.Ceiling(pulseWidth);

            // program the module
            m_electronic_system.ProgramSettingFTT2PulseWidth(physical_channel);

            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // Al cambiar el valor del PW el factor de acondicionamiento tambi鐮 cambia
            setting.IIRFilter.ConditioningFactor = ivFTT2ConditioningFactorCalculator.Instance.CalculateConditiongfFactor(setting_tx.PulseWidth);
            
            // programmo la electr鏮ica de FTT2
            m_electronic_system.ProgramSettingFTT2IIRFilter(physical_channel);

            // tambi郵 cambiar el pulse width tiene efecto en el FT_HR_SIGNAL_SMOOTH_STEP de cada electr鏮ica FTT2
            F1.FTT2_HR_SIGNAL_SMOOTH_STEP_T calculated_smooth_step = ivFTT2HrSignalSmoothStepCalculator.Instance.Calculate(setting_tx.PulseWidth);
            // The smooth step also derives from the stored pulse width, so it is computed after
            // setting_tx.PulseWidth is written.
            setting.HRSignalSmoothStep = calculated_smooth_step;
            setting.ProgramHRSignalSmoothStep();
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the pulse width over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Pulse width the FTT2 has [50..10000]ns. Also gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetPulseWidth(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingTX;

            // get the setting
            double value = setting.PulseWidth;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }
        #endregion
        #region TX Settings
        /// <summary>
        /// Sets the wave form over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="waveType">Wave type (0 - Half wave(single phase), 1 - Full wave (bi-phase), 
        /// 2 - True square wave (square), (>2) reserved</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetWaveform(ivF1RequestObjectChannel channel, int waveType)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            // The range check counts the enum members, so it assumes their values run contiguously
            // from 0.
            if (waveType < 0 || waveType >= Enum.GetValues(typeof(WivF1.WF1_FTT2_SIGNAL_MODE)).Length)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.SignalMode = (WivF1.WF1_FTT2_SIGNAL_MODE)waveType;

            // program the module
            m_electronic_system.ProgramSettingFTT2SignalMode(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the wave form over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Wave form the FTT2 has [0..2]. Also gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetWaveform(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // get the setting
            int value = (int)setting.SignalMode;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_SUCCESS, value);
        }
        #endregion
        #region RX Settings
        /// <summary>
        /// Sets the post-trigger five channels of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="postTrigger">Post-trigger [0..100]us (this value is in us)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetPosttrigger(ivF1RequestObjectChannel channel, double postTrigger)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            // Only shot 0 is used to pick the receive focal law.
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = physical_channel.SoundPathUnit;
            double sample = focalLaw.ChannelRAW.ConvertUnitToSample(postTrigger, unit, null);
            if (sample < 0)
            {
                sample = 0;
            }

            // In compressed-sample units the converted value is per compressed sample. Multiplying
            // by the compression factor gives raw hardware samples, and the getter divides by the
            // same factor.
            if (unit.SubType == mutUnit.SubTypeUnit.UT_SAMPLE_USM)
            {
                sample *= focalLaw.ChannelRAW.CurrentFactorCompression;
            }

            setting.PostTrigger = (uint)Math.Ceiling(sample);

            // program the module
            m_electronic_system.ProgramSettingFTT2PostTrigger(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the post-trigger over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to us is the post-trigger which the FTT2 has
        /// over indicated physical channel [0..100]us. Also gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetPosttrigger(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = physical_channel.SoundPathUnit;
            double postTrigger = setting.PostTrigger;
            if (unit.SubType == mutUnit.SubTypeUnit.UT_SAMPLE_USM)
            {
                // This undoes the compression multiply applied in SetPosttrigger.
                postTrigger /= focalLaw.ChannelRAW.CurrentFactorCompression;
            }

            double value = focalLaw.ChannelRAW.ConvertSampleToUnit(postTrigger, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }
        #endregion
        #region ACQ A-SCAN Settings
        /// <summary>
        /// Sets the delay over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="delay">Delay [0..524280]ozs (this value is in ozs)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double delay)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (shot.Value != 0)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_SHOT);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            double sample = focalLaw.ChannelFW.ConvertUnitToSample(delay, unit, null);

            if (sample < 0)
            {
                sample = 0;
            }

            // The start is capped one below MAX_FTT2_AC1_END, so a window of at least one sample
            // still fits.
            if (sample > MAX_FTT2_AC1_END - 1)
            {
                sample = MAX_FTT2_AC1_END - 1;
            }

            // The acquisition window is inclusive at both ends, so its width is End - Start + 1.
            // For example, Start 100 and End 611 give a width of 512 samples.
            uint width = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;

            uint finalEnd = (uint)sample + width - 1;

            // The window keeps its width. If moving it would push End past 32767, it is pinned to
            // the top instead. For example, start 32500 with width 512 would end at 33011, so
            // Start becomes 32256 and End becomes 32767.
            if (finalEnd > MAX_FTT2_AC1_END)
            {
                setting.AcqASCAN.Start = MAX_FTT2_AC1_END - width + 1;
                setting.AcqASCAN.End = MAX_FTT2_AC1_END;
            }
            else
            {
                setting.AcqASCAN.Start = (uint)Math.Round(sample);
                setting.AcqASCAN.End = setting.AcqASCAN.Start + width - 1;
            }

            // program the module
            m_electronic_system.ProgramSettingFTT2FieldACQ(physical_channel);

            // With apply-to-all set, this channel's A-scan window is copied to the other channels.
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramASCANApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the delay over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to ozs is the delay which the FTT2 has
        /// over indicated physical channel [0..524280]ozs. Also gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_SHOT, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // get the setting
            double value = focalLaw.ChannelFW.ConvertSampleToUnit(setting.AcqASCAN.Start, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the field over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="field">Field [125..524280]ozs (this value is in ozs)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double field)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (shot.Value != 0)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_SHOT);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // With the FW channel disabled the field cannot be converted, so nothing is changed.
            if (focalLaw.ChannelFW == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE);
            }

            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            mutUnit unit = physical_channel.SoundPathUnit;

            double samples = focalLaw.ChannelFW.ConvertUnitToSample(field, unit, null);

            uint newEnd = 0;

            // This sum is only checked against the hardware limit. A negative or zero sum leaves
            // newEnd at 0, so it never wraps when cast to uint.
            if (setting.AcqASCAN.Start + samples > 0)
            {
                newEnd = (uint)(setting.AcqASCAN.Start + samples);
            }

            if (newEnd > MAX_FTT2_AC1_END)
            {
                setting.AcqASCAN.End = MAX_FTT2_AC1_END;
            }
            else if (Math.Round(samples) + setting.AcqASCAN.Start > 0)
            {
                setting.AcqASCAN.End = (uint)Math.Round(samples) + setting.AcqASCAN.Start - 1;
            }
            else
            {
                // A non-positive field collapses the window end to sample 0.
                setting.AcqASCAN.End = 0;
            }

            // program the module
            m_electronic_system.ProgramSettingFTT2FieldACQ(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramASCANApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the field over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to ozs is the field which the FTT2 has
        /// over indicated physical channel [125..524280]ozs ). Also gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            // Pregunto por el focallaw 0. Esto lo voy a hacer hasta que se definan los scanners y los shots.
            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_SHOT, 0);
            }

            // Inicializo el retorno a cero por si el canal digital no tiene asociado un focalawCH.
            double value = 0;

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            if (focalLaw.ChannelFW == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE, value);
            }

            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            value = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
            mutUnit unit = physical_channel.SoundPathUnit;

            double user_field = focalLaw.ChannelFW.ConvertSampleToUnit(value, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, user_field);
        }

        /// <summary>
        /// Gets the Base Sampling Frequency required to interpretatete frequency between the
        /// different frequencies in Hz.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Base sampling frequency in Hz. Also gets command result error 
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetBaseSamplingFrequency(ivF1RequestObjectChannel channel)
        {
            // The base sampling frequency is a fixed 125 for every channel. The channel index is
            // not checked.
            double value = (double)(125);

            // return the value
            
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the frequency prescaler of one physical channel. This parameter is in Hz
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="frequency">This value is the frecuency of prescaler given by the FTT2 and cannot be changed with
        /// the F1Test application.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetFrecuencyPrescaler(ivF1RequestObjectChannel channel, double frequency)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (frequency < 0)
            {
                frequency = 0;
            }

            // The prescaler is clamped at 0 and rounded up to an integer.
            setting.FrequencyPreescaler = (uint)Math.Ceiling(frequency);

            // program the module
            m_electronic_system.ProgramSettingFTT2FrequencyPreescaler(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the frequency prescaler of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The prescaler frequency given in Hz. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetFrecuencyPrescaler(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, (double)setting.FrequencyPreescaler);
        }
        /// <summary>
        /// Enables the interface gate or ignores it
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enabled">Whether interface gate have to be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateEnabled(ivF1RequestObjectChannel channel, bool enabled)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.InterfaceGate.Enable = enabled;

            // program the module 
            m_electronic_system.ProgramSettingFTT2InterfaceGate(physical_channel);
            // The interface gate settings are propagated the same way when apply-to-all is set.
            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the state of interface gate of one physical channel.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The state of interface gate. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetInterfaceGateEnabled(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // get the value
            bool value = setting.InterfaceGate.Enable;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the delay of interface gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="delay">Start of the gate [0..524280]ozs (this value is in ozs)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateDelay(ivF1RequestObjectChannel channel, double delay)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (focalLaw.ChannelRAW == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE);
            }

            mutUnit unit = physical_channel.SoundPathUnit;

            double samples = focalLaw.ChannelRAW.ConvertUnitToSample(delay, unit, null);
            if (samples < 0)
            {
                samples = 0;
            }

            // The same compression scaling is used as for the post-trigger. GetInterfaceGateDelay
            // divides it back out.
            if (unit.SubType == mutUnit.SubTypeUnit.UT_SAMPLE_USM)
            {
                samples *= focalLaw.ChannelRAW.CurrentFactorCompression;
            }

            // The current gate length is kept, so changing the delay shifts the gate without
            // resizing it.
            uint width = setting.InterfaceGate.End - setting.InterfaceGate.Start;

            setting.InterfaceGate.Start = (uint)Math.Ceiling(samples);
            setting.InterfaceGate.End = setting.InterfaceGate.Start + width;

            // program the module
            m_electronic_system.ProgramSettingFTT2InterfaceGate(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets interface gate's delay of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to ozs is the delay
        /// which has indicated physical channel [0..524280]ozs. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateDelay(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (focalLaw.ChannelRAW == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE, 0);
            }

            mutUnit unit = physical_channel.SoundPathUnit;
            double start = setting.InterfaceGate.Start;

            if (unit.SubType == mutUnit.SubTypeUnit.UT_SAMPLE_USM)
            {
                start /= focalLaw.ChannelRAW.CurrentFactorCompression;
            }

            double value = focalLaw.ChannelRAW.ConvertSampleToUnit(start, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets interface gate's width over indicated physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="width">Width of the gate [0..524280]ozs (this value is in ozs)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateWidth(ivF1RequestObjectChannel channel, double width)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = physical_channel.SoundPathUnit;
            double samples = focalLaw.ChannelRAW.ConvertUnitToSample(width, unit, null);
            // The width is at least one sample before compression scaling, so End is always
            // greater than Start.
            if (samples < 1)
            {
                samples = 1;
            }

            if (unit.SubType == mutUnit.SubTypeUnit.UT_SAMPLE_USM)
            {
                samples *= focalLaw.ChannelRAW.CurrentFactorCompression;
            }

            setting.InterfaceGate.End = setting.InterfaceGate.Start + (uint)Math.Ceiling(samples);

            // program the module
            m_electronic_system.ProgramSettingFTT2InterfaceGate(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets interface gate's width over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to ozs is the interface gate's
        /// width of indicated physical channel [0..524280]ozs). Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateWidth(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = physical_channel.SoundPathUnit;
            double width = setting.InterfaceGate.End - setting.InterfaceGate.Start;
            if (unit.SubType == mutUnit.SubTypeUnit.UT_SAMPLE_USM)
            {
                width /= focalLaw.ChannelRAW.CurrentFactorCompression;
            }

            double value = focalLaw.ChannelRAW.ConvertSampleToUnit(width, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets interface gate's threshold level of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="threshold">Threshold level [1..100]% (this value is in % of full screen)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateThreshold(ivF1RequestObjectChannel channel, double threshold)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;

            double minAmplitude = 0;
            double maxAmplitude = 100;
            focalLaw.ChannelRAW.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);
            double value = threshold;

            switch (setting.SignalMode)
            {
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        double diff = (maxAmplitude - minAmplitude) / 100;
                        // For RF modes, amplitude is mapped linearly from [min, max] to 0..100 %.
                        // For example, min -100 and max 100 give diff 2, so a threshold of 0
                        // becomes 50 %.
                        value = (value - minAmplitude) / diff;
                    }
                    break;
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBPOS)
                        {
                            // For dB relative to the maximum, the value is converted to percent of
                            // full screen. For example, max 0 and -6 dB give 100 * 10^(-0.3),
                            // about 50.1, which is stored as 51.
                            value = 100 * Math.Pow(10, (value - maxAmplitude) / 20);
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBSPAN)
                        {
                            // For dB span, 0 dB corresponds to 100 %.
                            value = 100 * Math.Pow(10, value / 20);
                        }
                    }

                    break;
            }
        
            // The stored threshold is kept within 1..100 %, so a zero or negative result becomes
            // 1.
            if (value <= 0)
            {
                value = 1;
            }
            
            if (value > 100)
            {
                value = 100;
            }

            setting.InterfaceGate.Threshold = (uint)Math.Ceiling(value);

            // program the module
            m_electronic_system.ProgramSettingFTT2InterfaceGate(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets interface gate's threshold level of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to us is the threshold level
        /// which has indicated physical channel [1..100]%. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateThreshold(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;
            
            double minAmplitude = 0;
            double maxAmplitude = 100;
            focalLaw.ChannelRAW.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);
            double threshold = setting.InterfaceGate.Threshold;

            double value = threshold;

            switch (setting.SignalMode)
            {
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        double diff = (maxAmplitude - minAmplitude) / 100;
                        // This is the inverse of the linear percent mapping in
                        // SetInterfaceGateThreshold.
                        value = value * diff + minAmplitude;
                    }
                    break;
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        // s쑛o puede ser %FS o dB(V/FS) o %FS/dB
                        if(unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBPOS)
                        {
                            // This is the inverse of the dB-to-percent conversion. A stored 50 %
                            // with max 0 reads back as about -6 dB.
                            value = 20 * Math.Log10(value /100) + maxAmplitude;
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBSPAN)
                        {
                            value = 20 * Math.Log10(value /100);
                        }
                    }
                    break;
            }
          
            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets interface gate's polarity over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="polarity">Polarity Mode (0 - Above the threshold, 1 - Under the threshold, 2 - Always detect (logic high)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGatePolarity(ivF1RequestObjectChannel channel, int polarity)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            // The polarity index is validated against the enum member count, which assumes
            // contiguous values from 0.
            if (polarity < 0 || polarity >= Enum.GetValues(typeof(WivF1.WF1_FPR8_GATE_POLARITY_MODE)).Length)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.InterfaceGate.Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)polarity;

            // program the module
            m_electronic_system.ProgramSettingFTT2InterfaceGate(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramInterfaceGateApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets interface gate's polarity over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to us is the polarity which the FTT2 has
        /// over indicated physical channel [0..2]. Also gets command result error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetInterfaceGatePolarity(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_SUCCESS, (int)setting.InterfaceGate.Polarity);
        }
        /// <summary>
        /// Sets the 8 Bits Mode of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enable">Sets the mode</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            
            setting.AcqASCAN.Mode8BitsOn = enable;

            // program the module
            m_electronic_system.ProgramSettingFTT2ACQ8BitsMode(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets if the 8 Bits Mode is declared
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, setting.AcqASCAN.Mode8BitsOn);
        }

        /// <summary>
        /// Sets the Compression Mode of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enable">Sets the mode</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
          
            setting.AcqASCAN.CompressionOn = enable;

            // program the module
            m_electronic_system.ProgramSettingFTT2ACQCompressMode(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets if the Compression Mode is declared
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, setting.AcqASCAN.CompressionOn);
        }

        /// <summary>
        /// Sets the Compression Factor of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="compression">Sets the factor</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double compression)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (compression < 0)
            {
                compression = 0;
            }

            // The compression factor is stored as the acquisition prescaler, clamped at 0 and
            // rounded up.
            setting.AcqASCAN.Preescaler = (uint)Math.Ceiling(compression);

            // program the module
            m_electronic_system.ProgramSettingFTT2PreescalerACQ(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the Compression Factor of one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0.0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, (double)setting.AcqASCAN.Preescaler);
        }
        #endregion
        #region Hardware Gate Settings
        /// <summary>
        /// Sets the delay of indicated virtual gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <param name="delay">Start of the gate [0..524280]us (this value is in us)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double delay)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (shot.Value != 0)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_SHOT);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivF1Gate localGate = setting.Gates[gate];
            // When the interface gate is enabled, gate positions are not offset by the
            // post-trigger. Otherwise the post-trigger is subtracted from the requested delay.
            uint offset = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger;

            // Without a ChannelAT there is no sound path conversion, so the request is refused
            // before anything is changed.
            if (focalLaw.ChannelAT == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_PARSING);
            }

            delay = focalLaw.ChannelAT.ConvertSoundPathToBase(delay, physical_channel.SoundPathUnit);
            // The post-trigger count is scaled by 2 / FrequencyPreescaler to turn it into gate
            // samples. For example, PostTrigger 100 with prescaler 4 subtracts 50 samples from the
            // converted delay.
            double sample = focalLaw.ChannelAT.SoundPathToSample(delay) - (offset * (2.0 / setting.FrequencyPreescaler));

            if (sample < 0)
            {
                sample = 0;
            }

            // The gate length is read before Start moves, so a delay change shifts the gate
            // without resizing it.
            int duracion = (int)(localGate.End - localGate.Start);
            localGate.Start = (uint)Math.Ceiling(sample);
            localGate.End = localGate.Start + (uint)duracion;

            // program the module
            m_electronic_system.ProgramSettingFTT2Gate(physical_channel, localGate, gate);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets delay of indicated virtual gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <returns>Value that once is converted from counts to us is the start of indicated
        /// virtual gate which has and this is over indicated physical channel [0..524280]us. Also
        /// gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_SHOT, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_VALUE, 0);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivF1Gate localGate = setting.Gates[gate];
            if (focalLaw.ChannelAT == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_PARSING, 0);
            }

            // The post-trigger term the setter took away (none when the interface gate is enabled)
            // is added back with the same 2 / FrequencyPreescaler scaling, then multiplied by the
            // sound path resolution to return user units.
            double sample = localGate.Start + ((setting.InterfaceGate.Enable ? 0 : setting.PostTrigger) * (2.0 / setting.FrequencyPreescaler));
            sample *= focalLaw.ChannelAT.SoundPathResolution;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, sample);
        }

        /// <summary>
        /// Sets the width of indicated virtual gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <param name="width">Width of the gate [1..524280]us (this value is in us)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double width)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (shot.Value != 0)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_SHOT);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivF1Gate localGate = setting.Gates[gate];

            if (focalLaw.ChannelAT == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_PARSING);
            }

            // The width is converted from user units to samples by dividing by the sound path
            // resolution. A negative result becomes a one-sample gate.
            width /= (double)focalLaw.ChannelAT.SoundPathResolution;

            if (width < 0)
            {
                width = 1;
            }

            localGate.End = localGate.Start + (uint)Math.Ceiling(width);

            // program the module
            m_electronic_system.ProgramSettingFTT2Gate(physical_channel, localGate, gate);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets width of indicated virtual gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <returns>Value that once is converted from counts to us is the width of indicated
        /// virtual gate which has and this is over indicated physical channel [1..524280]us. Also
        /// gets command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_SHOT, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_VALUE, 0);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivF1Gate localGate = setting.Gates[gate];
            if (focalLaw.ChannelAT == null)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_PARSING, 0);
            }

            double sample = localGate.End - localGate.Start;
            sample *= focalLaw.ChannelAT.SoundPathResolution;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, sample);
        }

        /// <summary>
        /// Sets threshold level of indicated virtual gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3 ]</param>
        /// <param name="threshold">Threshold level [1..100]% (this value is in % of full screen)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double threshold)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (shot.Value != 0)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_SHOT);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;

            double minAmplitude = 0;
            double maxAmplitude = 100;
            focalLaw.ChannelAT.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);
            double value = threshold;
            double diff;

            switch (setting.SignalMode)
            {
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        diff = (maxAmplitude - minAmplitude) / 100;
                        // This is the same linear mapping as for the interface gate threshold. The
                        // unconverted threshold is used in each branch.
                        value = (threshold - minAmplitude) / diff;
                    }
                    break;
              
                default:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBPOS)
                        {
                            value = 100 * Math.Pow(10, (threshold - maxAmplitude) / 20);
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBSPAN)
                        {
                            value = 100 * Math.Pow(10, threshold / 20);
                        }
                    }
                
                    break;
            }

            // Hardware gate thresholds are likewise kept within 1..100 %.
            if (value <= 0)
            {
                value = 1;
            }

            if (value > 100)
            {
                value = 100;
            }

            ivF1Gate localGate = setting.Gates[gate];
            localGate.Threshold = (uint)Math.Ceiling(value);

            // program the module
            m_electronic_system.ProgramSettingFTT2Gate(physical_channel, localGate, gate);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets threshold level of indicated virtual gate over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <returns>Value that once is converted from counts to us is the threshold level of indicated
        /// virtual gate which has and this is over indicated physical channel [0..524280]%. Also gets
        /// command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_SHOT, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_VALUE, 0);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            mutUnit unit = physical_channel.AmplitudeUnit;

            double minAmplitude = 0;
            double maxAmplitude = 100;
            focalLaw.ChannelAT.GetAmplitudeLimits(ref minAmplitude, ref maxAmplitude, unit);
            ivF1Gate localGate = setting.Gates[gate];
            double threshold = localGate.Threshold;
            double amplitude = threshold;

            switch (setting.SignalMode)
            {
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        double diff = (maxAmplitude - minAmplitude) / 100;
                        // This is the inverse linear mapping for RF signal modes.
                        amplitude = threshold * diff + minAmplitude;
                    }
                    break;
                
                default:
                    
                    if (unit.SubType != mutUnit.SubTypeUnit.UT_PERCENT_ABSOLUTE)
                    {
                        if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBPOS)
                        {
                            // This is the inverse dB conversion. The stored threshold is at least
                            // 1, so the logarithm argument is positive.
                            amplitude = 20 * Math.Log10(threshold/100) + maxAmplitude;
                        }
                        else if (unit.SubType == mutUnit.SubTypeUnit.UT_PERCENT_FULLDBSPAN)
                        {
                            amplitude = 20 * Math.Log10(threshold/100);
                        }
                    }

                    
                    break;
            }
        
            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, amplitude);
        }

        /// <summary>
        /// Enables the indicated virtual gate
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <param name="enable">Whether indicated virtual gate have to be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (shot.Value != 0)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_SHOT);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivF1Gate localGate = setting.Gates[gate];
            localGate.Enable = enable;

            // program the module
            m_electronic_system.ProgramSettingFTT2Gate(physical_channel, localGate, gate);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the state of indicated virtual gate
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Virtual gate [0..3]</param>
        /// <returns>State of indicated virtual gate. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }

            if (shot.Value != 0)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_SHOT, false);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            if (gate < 0 || gate >= setting.Gates.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_VALUE, false);
            }

            _ = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivF1Gate localGate = setting.Gates[gate];

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, localGate.Enable);
        }
        #endregion
        #region Global VGate Settings
        /// <summary>
        /// Sets the delay of indicated THICKNESS gate over one physical channel. This parameter is the same
        /// referent to virtual Gate 2 or virtual Gate 3.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Gate to access the VGates 0 or 1 [0..2]</param>
        /// <param name="deep">Gate to access the VGates 0 or 1 [0..1]</param>
        /// <param name="delay">Start of the gate [0..524280]us (this value is in us)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateDelay(ivF1RequestObjectChannel channel, int gate, bool deep,
            double delay)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            // Global gate commands always target shot 0 and reuse the per-gate validation.
            return SetHWGateDelay(channel, (ivF1RequestObjectShot)0, gate, delay);
        }

        /// <summary>
        /// Sets the width of indicated THICKNESS gate over one physical channel. This parameter is the same
        /// referent to virtual Gate 2 or virtual Gate 3.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Gate to access the VGates 0 or 1 [0..2]</param>
        /// <param name="deep">Gate to access the VGates 0 or 1 [0..1]</param>
        /// <param name="width">Width of the gate [1..524280]us (this value is in us)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateWidth(ivF1RequestObjectChannel channel, int gate, bool deep,
            double width)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            return SetHWGateWidth(channel, (ivF1RequestObjectShot)0, gate, width);
        }

        /// <summary>
        /// Sets threshold level of indicated THICKNESS gate over one physical channel. This parameter is the same
        /// referent to virtual Gate 2 or virtual Gate 3.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Gate to access the VGates 0 or 1 [0..2]</param>
        /// <param name="threshold">Threshold level [1..100]% (this value is in % of full screen)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateThreshold(ivF1RequestObjectChannel channel, int gate,
            double threshold)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            return SetHWGateThreshold(channel, (ivF1RequestObjectShot)0, gate, threshold);
        }


        /// <summary>
        /// Enables the indicated THICKNESS gate. This parameter is the same
        /// referent to virtual Gate 2 or virtual Gate 3.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="gate">Gate to access the VGates 0 or 1 [0..2]</param>
        /// <param name="enable">Whether indicated virtual gate have to be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetGlobalEnableHWGate(ivF1RequestObjectChannel channel, int gate, bool enable)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            return SetEnableHWGate(channel, (ivF1RequestObjectShot)0, gate, enable);
        }
        #endregion
        #region Filters Settings
        /// <summary>
        /// Enables the iterative filter
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enable">Whether iterative filter have to be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnableIterattiveFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.IterativeFilter.Enable = enable;

            // program the module
            m_electronic_system.ProgramSettingFTT2IterativeFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the state of iterative filter
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The state of iterative filter in indicated physical channel. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIterativeFilters(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, setting.IterativeFilter.Enable);
        }

        /// <summary>
        /// Sets Iterative filter's type over one physical channel 
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="type">Type of iterative filter [0..1]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetIterativeFilterType(ivF1RequestObjectChannel channel, int type)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            // Only iterative filter modes 0 and 1 are accepted.
            if (type < 0 || type > 1)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.IterativeFilter.Mode = (WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE)type;

            // program the module
            m_electronic_system.ProgramSettingFTT2IterativeFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets Iterative filter's type over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that means iterative filter's type which has indicated physical channel [0..1]. Also gets command result error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterType(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_SUCCESS, (int)setting.IterativeFilter.Mode);
        }

        /// <summary>
        /// Sets Iterative filter's order over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="order">Order of iterative filter [0..512[</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetIterattiveFilterOrder(ivF1RequestObjectChannel channel, int order)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // Negative orders are clamped to 0 before the cast to uint.
            if (order < 0)
            {
                order = 0;
            }

            setting.IterativeFilter.Order = (uint)order;

             // program the module
            m_electronic_system.ProgramSettingFTT2IterativeFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets Iterative filter's order over one physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that means iterative filter's order which has indicated physical channel [0..512[. Also gets command result error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterOrder(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // Reading the order also reprograms the iterative filter from the stored settings.
            m_electronic_system.ProgramSettingFTT2IterativeFilter(physical_channel);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_SUCCESS, (int)setting.IterativeFilter.Order);
        }

        /// <summary>
        /// Enables the IIR filters. First this command enables IIR filters, then other commands set
        /// the IIR filter's settings
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enable">Whether IIR filter have to be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnableIIRFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.IIRFilter.Enable = enable;

            // program the module
            m_electronic_system.ProgramSettingFTT2IIRFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the state of IIR filters
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The state of IIR filters in indicated physical channel. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIIRFilters(ivF1RequestObjectChannel channel)
        {
            // validate the parameters

            if (channel.Value >= 0 && channel.Value < m_electronic_system.PhysicalChannels.Count)
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
                ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

                // return the value
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, setting.IIRFilter.Enable);
            }

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
        }

        /// <summary>
        /// Sets an IIR filter as high-pass filter
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="active">If this parameter is true, it means high-pass filter's evaluation is required.</param>
        /// <param name="frequency">Cut frequency of high-pass filter [0.5..5 MHz]</param>
        /// <param name="order">Order of high-pass filter [1..2])</param>
        /// <param name="type">Type of high-pass filter. [0 - Butterworth | 1 - Chebichev | 2 - Bessel] </param>
        /// <param name="ripple">Ripple [3db | 4db | 5db]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetHighPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            // Type and order must both be in range before any filter field is touched, so an
            // invalid request changes nothing.
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFTT2.FILTER_TYPE)).Length || order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // With both high- and low-pass active, the upper cut stays at least 0.4 below the
            // lower cut. For example, lower 5.0 and a requested 4.8 give an upper cut of 4.6.
            if (setting.IIRFilter.HighPass && setting.IIRFilter.LowPass)
            {
                setting.IIRFilter.UpperFrequency = (float)frequency;
                if (setting.IIRFilter.LowerFrequency - setting.IIRFilter.UpperFrequency < 0.4f)
                {
                    setting.IIRFilter.UpperFrequency = setting.IIRFilter.LowerFrequency - 0.4f;
                }
            }
            else
            {
                setting.IIRFilter.UpperFrequency = (float)frequency;
            }

            setting.IIRFilter.Order = order;
            setting.IIRFilter.FilterType = (ivIIRFilterFTT2.FILTER_TYPE)type;
            if (setting.IIRFilter.Order == 1)
            {
                setting.IIRFilter.FilterType = ivIIRFilterFTT2.FILTER_TYPE.BESSEL;
            }

            setting.IIRFilter.PassBandRipple = (float)ripple;
            setting.IIRFilter.HighPass = active;

            // Activating high-pass or low-pass turns band-pass off. SetBandPassFilter does the
            // reverse, so the two modes never stay active together.
            if (active)
            {
                setting.IIRFilter.PassBand = false;
                
            }

            // program the module
            m_electronic_system.ProgramSettingFTT2IIRFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Sets an IIR filter as low-pass filter
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="active">If this parameter is true, it means low-pass filter's evaluation is required.</param>

        /// <param name="frequency">Cut frequency of low-pass filter [0.5..5 MHz]</param>
        /// <param name="order">Order of low-pass filter [1..2])</param>
        /// <param name="type">Type of low-pass filter. [0 - Butterworth | 1 - Chebichev | 2 - Bessel] </param>
        /// <param name="ripple">Ripple [3db | 4db | 5db]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetLowPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFTT2.FILTER_TYPE)).Length || order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            
            setting.IIRFilter.LowerFrequency = (float)frequency;
            setting.IIRFilter.Order = order;
            setting.IIRFilter.Order = order;

            setting.IIRFilter.FilterType = (ivIIRFilterFTT2.FILTER_TYPE)type;
            if (setting.IIRFilter.Order == 1)
            {
                setting.IIRFilter.FilterType = ivIIRFilterFTT2.FILTER_TYPE.BESSEL;
            }

            setting.IIRFilter.PassBandRipple = (float)ripple;
            setting.IIRFilter.LowPass = active;
            if (active)
            {
                setting.IIRFilter.PassBand = false;
            }

            // program the module
            m_electronic_system.ProgramSettingFTT2IIRFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Sets an IIR filter as band-pass filter
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="active">If this parameter is true, it means band-pass filter's evaluation is required,
        /// and low-pass and high-pass filters are disabled.</param>
        /// <param name="frequency">Cut frequency of Band-pass filter [0.5..5 MHz]</param>
        /// <param name="width">Zoom in to the cut frequency. [0 - Wide | 1 - Narrow </param>
        /// <param name="order">Order of Band-pass filter [1..2])</param>
        /// <param name="type">Type of Band-pass filter. [0 - Butterworth | 1 - Chebichev | 2 - Bessel] </param>
        /// <param name="ripple">Ripple [3db | 4db | 5db]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetBandPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int width, int order, int type, double ripple)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            // The width selector is only 0 or 1, and it is validated together with type and order.
            if (type < 0 || type >= Enum.GetValues(typeof(ivIIRFilterFTT2.FILTER_TYPE)).Length || 
                order < MIN_ORDER_IIR_FILTER || order > MAX_ORDER_IIR_FILTER || width < MIN_WIDTH_SELECTOR_BAND_PASS_FILTER || 
                width > MAX_WIDTH_SELECTOR_BAND_PASS_FILTER)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.IIRFilter.CentralFrequency = (float)frequency;
            setting.IIRFilter.Order = order;
            setting.IIRFilter.FilterType = (ivIIRFilterFTT2.FILTER_TYPE)type;
            if (setting.IIRFilter.Order == 1)
            {
                setting.IIRFilter.FilterType = ivIIRFilterFTT2.FILTER_TYPE.BESSEL;
            }

            setting.IIRFilter.PassBandRipple = (float)ripple;
            // Selector 1 (MAX_WIDTH_SELECTOR_BAND_PASS_FILTER) means narrow and 0 means wide.
            setting.IIRFilter.Narrow = (width == MAX_WIDTH_SELECTOR_BAND_PASS_FILTER);

            // Band-pass excludes low-pass and high-pass. Deactivating it leaves those flags as
            // they were.
            if (active)
            {
                setting.IIRFilter.LowPass = false;
                setting.IIRFilter.HighPass = false;

            }

            setting.IIRFilter.PassBand = active;
            
            // program the module
            m_electronic_system.ProgramSettingFTT2IIRFilter(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }
        #endregion
      
        #region TCG settings
        /// <summary>
        /// Enables the DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enable">Whether DAC should be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnableTCG(ivF1RequestObjectChannel channel, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            setting.DAC.Enable = enable;
            // program the module
            m_electronic_system.ProgramSettingFTT2DACEnable(physical_channel);
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }
        /// <summary>
        /// Gets the state of DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The state of DAC. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableTCG(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, setting.DAC.Enable);            
        }
      
        /// <summary>
        /// Sets the mode of DAC
        /// </summary>
        /// <param name="mode">Whether DAC mode should be Points Mode or Attenuation Mode.</param>
        /// <param name="referenceLevel">Sets the Reference Level (This value just is changed when Mode is DAC_ATTENUATION)that will become the maximum value of TCG</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetTCGMode(ivF1RequestObjectChannel channel, int mode, double referenceLevel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            if (mode < 0 || mode > 1)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }
            setting.DAC.Mode = (ivF1DAC.MODE)mode;

            // The reference level is applied only in attenuation mode. In points mode the stored
            // reference level is left unchanged.
            if (((ivF1DAC.MODE)mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                double value = referenceLevel;
                // The value is passed by ref, so the callee may adjust the level it applies.
                m_electronic_system.SetDACReferenceLevel(physical_channel, ref value, 0);
            }

            // program the module
            m_electronic_system.ProgramSettingFTT2DACMode(physical_channel);
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);            
        }
        /// <summary>
        /// Gets the DAC mode
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The DAC mode. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode> GetTCGMode(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, new ivF1ResponseObjectTCGMode());
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1ResponseObjectTCGMode response = new ivF1ResponseObjectTCGMode();
            response.Mode = (int)setting.DAC.Mode;

            // The reference level is only filled in for attenuation mode. Otherwise the response
            // keeps its default.
            if (((ivF1DAC.MODE)setting.DAC.Mode).Equals(ivF1DAC.MODE.DAC_ATTENUATION))
            {
                response.ReferenceLevel = setting.DAC.ReferenceLevel;
            }
            // return the value
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.ERR_SUCCESS, response);            
        }
        /// <summary>
        /// Adds one point of the DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> AddTCGPoint(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            mutUnit thicknessUnit = physical_channel.SoundPathUnit;

            // create the point with the default values
            WivF1.WDACFPR8_POINT point = new WivF1.WDACFPR8_POINT();
            // program the module
            m_electronic_system.ProgramSettingFTT2NewDACPoint(physical_channel, ref point);
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }
        /// <summary>
        /// Deletes one point of the DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="point">Index of the point to delete [0..1024[</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> RemoveTCGPoint(ivF1RequestObjectChannel channel, int point)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // program the module
            m_electronic_system.ProgramSettingFTT2DeleteDACPoint(physical_channel, (uint)point);
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }
        /// <summary>
        /// Sets the value (Time and Gain) of one point from the DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="point">Index of the point to set [0..1024[</param>
        /// <param name="gain">Value of gain of one point of the DAC. Value is in dB.)[0db..24db]</param>
        /// <param name="delay">Value of time of one point of the DAC. The Position is the according position of this concrete point in us.
        /// Must be in increasing order and within the screen range [0us..10000[.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetTCGPointValue(ivF1RequestObjectChannel channel, int point, double gain, double delay)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            if (point < 0 || point >= setting.DAC.PointsNumber)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.ERR_INVALID_VALUE, new ivF1ResponseObjectTCGPointValue());
            }
            
            mutUnit thicknessUnit = physical_channel.SoundPathUnit;
            ivF1Channel channelF1 = focalLaw.ChannelFW;

            // Time conversion needs the FW channel. Without it the point is left unchanged.
            if (channelF1 == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE);
            }

            WivF1.WDACFPR8_POINT realPoint = new WivF1.WDACFPR8_POINT();

            // Gain is stored in tenths of a dB and rounded up. For example, 12.34 dB becomes 124.
            realPoint.Gain = (int)Math.Ceiling(gain * 10);

            double time = channelF1.ConvertSoundPathToBase(delay, thicknessUnit);

            // The DAC time is absolute, so the acquisition window start is added to the point's
            // position inside the A-scan.
            time = channelF1.SoundPathToSample(time, true) + setting.AcqASCAN.Start;

            if (time < 0)
            {
                time = 0;
            }

            time *= MAX_FTT2_SAMPLING_FREQUENCY / channelF1.SamplingFrequency;

            realPoint.Time = (uint)Math.Ceiling(time);
            // Integer division by 2 then times 2 forces an even time value. For example, 601
            // becomes 600.
            realPoint.Time = (realPoint.Time / 2) * 2;

            // The edit can be rejected by the module, for example when a point is out of order.
            // Rejection is reported as an invalid value.
            if (!m_electronic_system.ProgramSettingFTT2EditDACPoint(physical_channel, (uint)point, ref realPoint))
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS); 
        }
        /// <summary>
        /// Gets the value of time and gain of one point of the DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="point">Index of the point to return [0..1024[</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue> GetTCGPointValue(ivF1RequestObjectChannel channel, int point)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, new ivF1ResponseObjectTCGPointValue());
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            if (point < 0 || point >= setting.DAC.PointsNumber)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.ERR_INVALID_VALUE, new ivF1ResponseObjectTCGPointValue());
            }

            mutUnit thicknessUnit = physical_channel.SoundPathUnit;

            ivF1Channel channelF1 = focalLaw.ChannelFW;
            if (channelF1 == null)
            {
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE, new ivF1ResponseObjectTCGPointValue());
            }

            WivF1.WDACFPR8_POINT Fpoint = setting.DAC.GetPoint((uint)point);

            ivF1ResponseObjectTCGPointValue response = new ivF1ResponseObjectTCGPointValue();

            response.Gain = Fpoint.Gain/10.0;

            uint time = Fpoint.Time;
            time = (time * 2) / 2;

            // This reverses the clock scaling done in SetTCGPointValue. The window start is then
            // removed before converting back to sound path.
            double currentTime = time / (MAX_FTT2_SAMPLING_FREQUENCY / channelF1.SamplingFrequency);

            currentTime = channelF1.SampleToSoundPath(currentTime - setting.AcqASCAN.Start, true);
            double userTime = currentTime;

            response.Delay = userTime;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.ERR_SUCCESS, response);       
        }

        /// <summary>
        /// Gets Number of points in the DAC
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Number of points in the DAC. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetNumberOfTCGPoints(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            _ = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the number of points
            return new ivCommandValueResult<ivF1CommandError,int>(ivF1CommandError.ERR_SUCCESS, (int)setting.DAC.PointsNumber);
        }
        #endregion

        #region RAW ASCAN Settings
        /// <summary>
        /// Enables the raw a-scan
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="enable">Whether raw a-scan have to be evaluated or not.</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetEnableRawASCAN(ivF1RequestObjectChannel channel, bool enable)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            setting.RawSCAN.Enable = enable;

            // program the module
            m_electronic_system.ProgramSettingFTT2EnableRaw(physical_channel);

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the state of raw a-scan
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>The state of raw a-scan. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableRawASCAN(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, false);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, setting.RawSCAN.Enable);
        }

        /// <summary>
        /// Sets raw a-scan's delay over indicated physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="delay">Delay to start raw a-scan [0..524280]ozs (this value is in ozs)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetRawASCANDelay(ivF1RequestObjectChannel channel, double delay)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
            if (delay < 0)
            {
                delay = 0;
            }

            mutUnit unit = physical_channel.SoundPathUnit;
            double sample = focalLaw.ChannelRAW.ConvertUnitToSample(delay, unit, null);

            uint width = setting.RawSCAN.End - setting.RawSCAN.Start;

            // A delay change keeps the raw window width and shifts both ends.
            setting.RawSCAN.Start = (uint)Math.Ceiling(sample);
            setting.RawSCAN.End = setting.RawSCAN.Start + width;

            // program the module
            m_electronic_system.ProgramSettingFTT2FieldRAW(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramRawASCANApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets raw a-scan's delay over indicated physical channel.
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to ozs is the delay to start raw a-scan which has
        /// indicated physical channel [0..524280]ozs. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANDelay(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            // get the setting
            mutUnit unit = physical_channel.SoundPathUnit;
            double sample = setting.RawSCAN.Start;
            double userTime = focalLaw.ChannelRAW.ConvertSampleToUnit(sample, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, userTime);
        }

        /// <summary>
        /// Sets raw a-scan's field over indicated physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <param name="field">Field of raw a-scan [125..524280]ozs (this value is in ozs)</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetRawASCANField(ivF1RequestObjectChannel channel, double field)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = physical_channel.SoundPathUnit;

            if (field < 1)
            {
                field = 1;
            }

            double samples = focalLaw.ChannelRAW.ConvertUnitToSample(field, unit, null);

            // The field is at least 1 unit before conversion, and the end is rounded up to whole
            // samples.
            setting.RawSCAN.End = setting.RawSCAN.Start + (uint)Math.Ceiling(samples);

            // program the module
            m_electronic_system.ProgramSettingFTT2FieldRAW(physical_channel);

            if (m_electronic_system.AcquisitionManager.ApplyToAllChannels)
            {
                m_electronic_system.ProgramRawASCANApplyToAll(physical_channel);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets raw a-scan's field over indicated physical channel
        /// </summary>
        /// <param name="channel">Physical channel [0..numOfPhysicalChannels-1]</param>
        /// <returns>Value that once is converted from counts to ozs is the field of raw a-scan
        /// which has indicated physical channel [125..524280]ozs. Also gets command error
        /// [ERR_SUCCESS | ERR_INVALID_PHYSICAL_CHANNEL | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANField(ivF1RequestObjectChannel channel)
        {
            // validate the parameters
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
            {
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_INVALID_PHYSICAL_CHANNEL, 0);
            }

            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            ivSettingFTT2 setting = (ivSettingFTT2)physical_channel.SettingRX;
            ivF1FocalLaw focalLaw = physical_channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

            mutUnit unit = physical_channel.SoundPathUnit;

            double samples = setting.RawSCAN.End - setting.RawSCAN.Start;

            double userTime = focalLaw.ChannelRAW.ConvertSampleToUnit(samples, unit, null);

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, userTime);
        }
        #endregion

        #region Electronic Parameters
        /// <summary>
        /// Sets the Pulser Voltage of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="voltage">Value of Pulser Voltage in volt [45V..300V]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetPulserVoltage(uint mac, double voltage)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            if (voltage < 0)
            {
                voltage = 0;
            }
            // Negative voltages become 0. Fractional volts round up.
            module.PulserVoltageCpp = (uint)Math.Ceiling(voltage);

            // The module is reprogrammed with its own settings, then the system is notified so
            // dependent state can follow.
            module.Program(module);
            m_electronic_system.OnAfterProgram();

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the Pulser Voltage of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <returns>Value that once is converted from counts to db is the Pulser Voltage which has the FMC module. 
        /// Also gets command result error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST]</returns>
        public override ivCommandValueResult<ivF1CommandError, double> GetPulserVoltage(uint mac)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            double value = module.PulserVoltageCpp;

            // return the value
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the Pulser Mode  of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="mode">0 - Unipolar Positive ,1 - Unipolar Negative
        /// 					,2 - Bipolar (square) ,3 - Bipolar (presets) ,4 - Bipolar (alternating) ,5 - HFP</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetPulserMode(uint mac, uint mode)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // The mode is checked with Enum.IsDefined, so gaps in the enum values are rejected as
            // well.
            if (!Enum.IsDefined(typeof(WivF1.WF1_PULSE_MODE), (int)mode))
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            module.PulserMode = (WivF1.WF1_PULSE_MODE)(int)mode;

            module.Program(module);
            m_electronic_system.OnAfterProgram();
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the Pulser Mode  of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <returns>Pulser Mode 0 - Unipolar Positive ,1 - Unipolar Negative
        /// 					,2 - Bipolar (square) ,3 - Bipolar (presets) ,4 - Bipolar (alternating) ,5 - HFP
        /// Also gets command result error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST]</returns>
        public override ivCommandValueResult<ivF1CommandError, uint> GetPulserMode(uint mac)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            uint value = (uint)module.PulserMode;

            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the Pulser Cycles  of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="cycles">Value of pulser cycles [1 .. 16]</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetPulserCycles(uint mac, uint cycles)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            // Valid cycles are 1..16. Anything else leaves the module untouched.
            if (cycles < 1 || cycles > 16)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            // Burst mode is enabled only for more than one cycle. GetPulserCycles reports 1
            // whenever burst is off, whatever PulserBurstCycles holds.
            module.PulserBurstEnable = (cycles > 1);
            module.PulserBurstCycles = cycles;

            module.Program(module);
            m_electronic_system.OnAfterProgram();
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the Pulser Cycles  of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <returns>Value of pulser cycles. Also gets command result error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST]</returns>
        public override ivCommandValueResult<ivF1CommandError, uint> GetPulserCycles(uint mac)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            // With burst disabled the effective cycle count is 1.
            uint value = (uint)(module.PulserBurstEnable ? module.PulserBurstCycles : 1);

            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the High Voltage Off of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="enable">High Voltage Off</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetHighVoltageOff(uint mac, bool enable)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            module.HighVoltageOff = enable;

            module.Program(module);
            m_electronic_system.OnAfterProgram();
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the High Voltage Off of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <returns>High Voltage Off. Also gets command result error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetHighVoltageOff(uint mac)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            bool value = module.HighVoltageOff;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the Global TX Enable of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="enable">Global TX Enable</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetGlobalTXEnable(uint mac, bool enable)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);

            module.GlobalTXEnable = enable;

            module.Program(module);
            m_electronic_system.OnAfterProgram();
            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
        }

        /// <summary>
        /// Gets the Global TX Enable of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <returns>Global TX Enable. Also gets command result error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetGlobalTXEnable(uint mac)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            bool value = module.GlobalTXEnable;

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, value);
        }

        /// <summary>
        /// Sets the High Pass Analog Filter Frequency
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="physicalChannel"> Electronic channel of the module [1..2] </param>
        /// <param name="frequency">Value to set the analog filter frequency. Values: [WF1_FTT2_HPAF_FREQ_OFF, WF1_FTT2_HPAF_FREQ_1M, WF1_FTT2_HPAF_FREQ_5M].</param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetHighPassAnalogFilterFrequency(uint mac, int physicalChannel, int frequency)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            if (module == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_DEVICE_ERROR);
            }

            if (physicalChannel < MIN_ELECTRONIC_CHANNEL || physicalChannel > MAX_ELECTRONIC_CHANNEL)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            // Electronic channels are numbered from 1 for callers but indexed from 0 in the
            // module.
            ivFTT2ElectronicChannel ec = module.PhysicalChannels[physicalChannel - 1];

            // Only defined enum values are accepted. An undefined frequency is rejected before
            // anything is programmed.
            if (Enum.IsDefined(typeof(WivF1.WF1_FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY), frequency))
            {
                ec.HighPassAnalogFilterFrequency = (WivF1.WF1_FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY)frequency;
            }
            else
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            // programa la electr鏮ica
            if (ec.ProgramHighLevel())
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
            }

            // return the value
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE);
        }

        /// <summary>
        /// Gets the High Pass Analog Filter Frequency
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="physicalChannel"> Electronic channel of the module [1..2] </param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, int> GetHighPassAnalogFilterFrequency(uint mac, int physicalChannel)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            if (module == null)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_DEVICE_ERROR);
            }

            if (physicalChannel < MIN_ELECTRONIC_CHANNEL || physicalChannel > MAX_ELECTRONIC_CHANNEL)
            {
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivFTT2ElectronicChannel ec = module.PhysicalChannels[physicalChannel - 1];

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.ERR_SUCCESS, (int) ec.HighPassAnalogFilterFrequency);
        }

        /// <summary>
        /// Sets the supply for preamplifier
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="physicalChannel"> Electronic channel of the module [1..2] </param>
        /// <param name="enable"> Enable/Disable the power supply for RX probe preamplifier </param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandResult<ivF1CommandError> SetRxProbePreamplifierSupplyOn(uint mac, int physicalChannel, bool enable)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            if (module == null)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_DEVICE_ERROR);
            }

            if (physicalChannel < MIN_ELECTRONIC_CHANNEL || physicalChannel > MAX_ELECTRONIC_CHANNEL)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            } 

            ivFTT2ElectronicChannel ec = module.PhysicalChannels[physicalChannel - 1];
            ec.RxProbePreamplifierSupplyOn = enable;
            // The stored flag is set before programming and stays set even when programming fails.
            if (ec.ProgramHighLevel())
            {
                // return the value
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_SUCCESS);
            }

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_CURRENT_FOCALLAW_IS_DISABLE);

        }

        /// <summary>
        /// Gets the supply for preamplifier of the indicated module.
        /// </summary>
        /// <param name="mac">MAC of module in the electronic system [MAC ...]</param>
        /// <param name="physicalChannel"> Electronic channel of the module [1..2] </param>
        /// <returns>Command error [ERR_SUCCESS | ERR_PHYSICAL_CHANNEL_DOES_NOT_EXIST | ERR_INVALID_VALUE]</returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetRxProbePreamplifierSupplyOn(uint mac, int physicalChannel)
        {
            ivFTT2 module = (ivFTT2)m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac);
            if (module == null)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_DEVICE_ERROR);
            }

            if (physicalChannel < MIN_ELECTRONIC_CHANNEL || physicalChannel > MAX_ELECTRONIC_CHANNEL)
            {
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_INVALID_VALUE);
            }

            ivFTT2ElectronicChannel ec = module.PhysicalChannels[physicalChannel - 1];

            // return the value
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, ec.RxProbePreamplifierSupplyOn);
        }

        #endregion

        #region SNS
        /// <summary>
        /// Calibrates the SNS of the channel's setting with a built-in SNSI file.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> CalibrateSNSFromBuiltInFile(ivF1RequestObjectChannel channel, uint snsiFileId, double effort)
        {
            return CalibrateSNS(channel, global::ivF1.SNS.Implementations.ivF1BuiltInSNSIFileDetector.Instance.GetSNSIFileById((int)snsiFileId), effort);
        }
        /// <summary>
        /// Calibrates the SNS of the channel's setting with an external SNSI file.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> CalibrateSNSFromPath(ivF1RequestObjectChannel channel, string snsiFilePath, double effort)
        {
            return CalibrateSNS(channel, System.IO.File.Exists(snsiFilePath) ? global::ivF1.SNS.Entities.ivF1SNSIFile.CreateSNSIFileFromPath(snsiFilePath) : null, effort);
        }
        /// <summary>
        /// Enables or disables the SNS of the channel's setting.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableSNS(ivF1RequestObjectChannel channel, bool enable)
        {
            global::ivF1.SNS.Entities.ivF1SNS sns = GetSNS(channel);
            if (sns == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_NOT_SNS_CONFIGURED);
            return new ivCommandResult<ivF1CommandError>(sns.EnableSNS(enable) ? ivF1CommandError.ERR_SUCCESS : ivF1CommandError.ERR_DEVICE_ERROR);
        }

        /// <summary>
        /// Reads whether the SNS of the channel's setting is enabled.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableSNS(ivF1RequestObjectChannel channel)
        {
            global::ivF1.SNS.Entities.ivF1SNS sns = GetSNS(channel);
            if (sns == null)
                return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_NOT_SNS_CONFIGURED, false);
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.ERR_SUCCESS, sns.Enabled);
        }

        private global::ivF1.SNS.Entities.ivF1SNS GetSNS(ivF1RequestObjectChannel channel)
        {
            if (channel.Value < 0 || channel.Value >= m_electronic_system.PhysicalChannels.Count)
                return null;
            ivSettingFTT2 setting = ((ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value]).SettingRX as ivSettingFTT2;
            return setting == null ? null : setting.SNS;
        }

        private ivCommandResult<ivF1CommandError> CalibrateSNS(ivF1RequestObjectChannel channel, global::ivF1.SNS.Entities.ivF1SNSIFile snsiFile, double effort)
        {
            global::ivF1.SNS.Entities.ivF1SNS sns = GetSNS(channel);
            if (sns == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_NOT_SNS_CONFIGURED);
            if (snsiFile == null || effort < 0 || effort > 100)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ERR_INVALID_VALUE);
            return new ivCommandResult<ivF1CommandError>(sns.CalibrateSNS(effort, snsiFile) ? ivF1CommandError.ERR_SUCCESS : ivF1CommandError.ERR_DEVICE_ERROR);
        }
        #endregion
        #endregion
    }
}
