/*
 * Builds and wires the FTT2 receive/transmit setting for one channel-table row, and handles the
 * pre-amplifier power supply check, the logical signal types and the physical signal status.
 * CreateFTT2Setting reuses or creates an ivSettingFTT2 and fills it from the row, the board table
 * m_rx_tx and the acquisition manager's calibration mode. It then attaches FW, AT and RAW channels
 * to their metachannels, binds them to the physical channel's active focal law, and appends new
 * physical channels to m_physical_channels. InitializeSignalManager registers the logical signal
 * types whose handlers react to digital inputs. RefreshPhysicalSignalHighLevelStatus samples
 * m_wrapper and replaces the m_status snapshot that GetPhysicalSignalHighLevelStatus returns.
 */
namespace ivF1
{

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ivKernel;
    using WivF1;
    using mutKernel;
    using mutApplication;
    using System.Linq;
    using global::ivF1.LogicalSignals.Interfaces;
    using global::ivF1.FTT2;
    using CustomControls;
    using global::ivF1.LogicalSignals.Entities;
    using global::ivF1.LogicalSignals.Implementations;
    using global::ivF1.Messages.Implementations;

    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider, IivF1LogicChannelProvider
    {
        /// <summary>
        /// Returns the setting for one row, reusing the row channel's existing setting when there
        /// is one. mode is a flag set and the RX and TX bits are tested separately, so a call with
        /// both bits follows every RX branch and also marks the setting as transmitting. Each
        /// "else" branch below applies only when the RX bit is absent, so it acts as the
        /// transmit-only path.
        /// </summary>
        private ivSetting CreateFTT2Setting(ivF1ChannelTable channel, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source,
                                                ivTimeSlotF1 time_slot, ivF1PhysicalChannel physical_channel, ivFSC fsc,
                                                    ivF1MetaChannel metachannel_rf, ivF1MetaChannel metachannel_at, ivF1MetaChannel metachannel_raw, 
                                                    ivF1Configuration cfg, CreateSettingMode mode)
        {
            // With an existing channel, the RX bit picks SettingRX and otherwise SettingTX; the
            // "as" cast yields null for a setting of another type, and a fresh one is then built.
            ivSettingFTT2 setting = null;
            if (channel.Channel != null)
            {
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    setting = channel.Channel.SettingRX as ivSettingFTT2;
                }
                else
                {
                    setting = channel.Channel.SettingTX as ivSettingFTT2;
                }
            }
            // True only when a new setting is built in this call; it later gates the raw window
            // copy and the IIR filter defaults, and it skips the iterative filter repetition
            // check.
            bool load_from_calibration = false;
            if (setting == null)
            {
                // A new setting gets its own SNS object using the shared message manager and is
                // registered with the fsc before any field is filled.
                setting = new ivSettingFTT2( m_driver );
                setting.SNS = new SNS.Entities.ivF1SNS( new SNS.Implementations.ivF1SNSElectronicManager( m_message_manager ), setting );
                fsc.AddSetting(setting);
                load_from_calibration = true;
            }

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                setting.ACQEnable = channel.ACQAscan;
                setting.ATEnable = channel.AT;
                setting.RAWEnable = channel.RawAscan;
                setting.MonitorEnable = channel.Monitor;
            }
            else
            {
                // A transmit-only setting never acquires, so every acquisition enable flag is
                // forced off whatever the row requests.
                setting.ACQEnable = false;
                setting.ATEnable = false;
                setting.RAWEnable = false;
                setting.MonitorEnable = false;
            }

            // The link is set both ways: the slot lists the setting and the setting points back to
            // its slot.
            time_slot.AddSetting(setting);
            setting.TimeSlot = time_slot;

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // The module comes from the board at the RX index of m_rx_tx for receive, or at
                // the TX index for transmit-only; m_rx_tx is indexed by the row's RX/TX values
                // cast to int.
                setting.F1Module = m_rx_tx[(int)channel.RX].Board;
                setting.ModuleId = m_rx_tx[(int)channel.RX].Board.Id;
            }
            else
            {
                setting.F1Module = m_rx_tx[(int)channel.TX].Board;
                setting.ModuleId = m_rx_tx[(int)channel.TX].Board.Id;
            }

            physical_channel.Name = channel.Label;
            // Both board-local channel numbers are stored in every mode, so a transmit-only
            // setting still knows its receive channel.
            setting.RX = (UInt32)m_rx_tx[(int)channel.RX].Channel;
            setting.TX = (UInt32)m_rx_tx[(int)channel.TX].Channel;

            // Maps the row's FPR8 signal mode to the FTT2 enum. The generic LOGARITHMIC mode
            // becomes LOGARITHMIC_FULL_WAVE, and any unlisted value falls back to RF.
            switch (channel.SignalMode)
            {
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                    break;
                default:
                    setting.SignalMode = WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF;
                    break;
            }

            setting.PulseWidth = channel.PulseWidth;

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // A-scan acquisition is also needed for monitoring and for calibration, and raw
                // capture is forced on in calibration. Transmit-only settings keep both off.
                setting.AcqASCAN.Enable = channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode;
                setting.RawSCAN.Enable = channel.RawAscan || m_acquisition_manager.CalibrationMode;
            }
            else
            {
                setting.AcqASCAN.Enable = false;
                setting.RawSCAN.Enable = false;
            }

            // Clamps the row's frequency in place, so the channel table itself is changed. The
            // limits keep the prescaler within 1..16: 125 gives 1 and 7.8125 gives exactly 16.
            if (channel.Frequency > 125.0) channel.Frequency = 125.0;
            else if (channel.Frequency < 7.8125) channel.Frequency = 7.8125;//minimum frequency

            // The prescaler is the whole part of 125 divided by the frequency. For example, 10
            // gives 12.5, floored to 12, and 100 gives 1.25, floored to 1.
            setting.FrequencyPreescaler = (UInt32)Math.Floor(125 / (channel.Frequency));

            // The unit is chosen from the row's source mode, not the mapped setting mode. All
            // three logarithmic variants take Amplitude[1] and every other mode takes
            // Amplitude[2].
            switch (channel.SignalMode)
            {
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    physical_channel.AmplitudeUnit = this.m_acquisition_manager.Planning.MeasureUnits.Amplitude[1];
                    break;
                default:
                    physical_channel.AmplitudeUnit = this.m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
                    break;
            }

            // Only a newly built setting in calibration mode copies the raw window from
            // RawStart/RawEnd, so reused settings keep their own window. The compressed length is
            // the window length capped at 2048: start 100 with end 1000 gives 900, and end 5000
            // gives 2048.
            if (m_acquisition_manager.CalibrationMode)
            {
                if (load_from_calibration)
                {
                    setting.RawSCAN.Start = RawStart;
                    setting.RawSCAN.End = RawEnd;
                    if((RawEnd - RawStart) < 2048)
                    {
                        setting.RawSCAN.LengthAfterCompression = (RawEnd - RawStart);
                    }
                    else
                    {
                        setting.RawSCAN.LengthAfterCompression = 2048;
                    }
                }
            }

            // Becomes true if any gate ends up enabled; it later drives EnableUT and the AT
            // trigger flags.
            bool at_enabled = false;
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                for (int g = 0; g < setting.Gates.Count; g++)
                {
                    // With AT off outside calibration, every gate is switched off. In calibration,
                    // gates marked CalibrationEnable are switched on. With AT on outside
                    // calibration, each gate keeps its current Enable value.
                    if (!channel.AT && !m_acquisition_manager.CalibrationMode)
                    {
                        if (setting.Gates[g].Enable) setting.Gates[g].Enable = false;
                    }
                    else
                    {
                        if (m_acquisition_manager.CalibrationMode && setting.Gates[g].CalibrationEnable) setting.Gates[g].Enable = true;
                    }

                    // Gates use both polarities only for the RF mode; every other mode, including
                    // unlisted ones, uses positive polarity.
                    switch (setting.SignalMode)
                    {
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        default:
                            setting.Gates[g].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                    }

                    if (setting.Gates[g].Enable)
                    {
                        at_enabled = true;
                    }
                }
            }

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // UT frames are on whenever A-scan acquisition is on; otherwise they are on only
                // when at least one gate was left enabled.
                setting.UTFrame.EnableUT = setting.AcqASCAN.Enable ? true : at_enabled;
                setting.UTFrame.EnableRAW = setting.RawSCAN.Enable;
            }
            else
            {
                at_enabled = false;
                setting.UTFrame.EnableUT = false;
                setting.UTFrame.EnableRAW = false;
            }

            // Sets the A-scan trigger. Calibration uses the caller's trigger_source alone,
            // monitoring uses only the FSC_PRF2 flag, and normal acquisition ORs trigger_source
            // with FSC_PRF2. Disabled acquisition and transmit-only settings get 0.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if (m_acquisition_manager.CalibrationMode)
                {
                    setting.UTFrame.AcqAscanTriggerFlags = trigger_source;
                }
                else
                {
                    if (channel.Monitor)
                    {
                        setting.UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    else
                    {
                        if (setting.AcqASCAN.Enable)
                        {
                            setting.UTFrame.AcqAscanTriggerFlags = trigger_source | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        }
                        else
                        {
                            setting.UTFrame.AcqAscanTriggerFlags = 0;
                        }
                    }
                }
            }
            else
            {
                setting.UTFrame.AcqAscanTriggerFlags = 0;
            }

            // The AT trigger follows trigger_source in calibration, or when a gate is enabled, and
            // is 0 otherwise, including for transmit-only settings.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if (m_acquisition_manager.CalibrationMode)
                {
                    setting.UTFrame.ATTriggerFlags = trigger_source;
                }
                else
                {
                    if (at_enabled)
                    {
                        setting.UTFrame.ATTriggerFlags = trigger_source;
                    }
                    else
                    {
                        setting.UTFrame.ATTriggerFlags = 0;
                    }
                }
            }
            else
            {
                setting.UTFrame.ATTriggerFlags = 0;
            }

            // The raw trigger uses trigger_source only in calibration. Every other case,
            // transmit-only included, gets FSC_PRF2.
            if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if (m_acquisition_manager.CalibrationMode)
                {
                    setting.UTFrame.RawAscanTriggerFlags = trigger_source;
                }
                else
                {
                    setting.UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
            }
            else
            {
                setting.UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
            }

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // For a reused setting with the iterative filter on, the time slot repetitions are
                // raised to at least Order minus 1 and never lowered. For example, Order 5 lifts
                // repetitions of 2 to 4 and leaves 6 unchanged.
                if (!load_from_calibration && setting.IterativeFilter.Enable)
                {
                    int order_filter = (int)setting.IterativeFilter.Order - 1;
                    if (time_slot.Repetitions < order_filter)
                    {
                        time_slot.Repetitions = order_filter;
                    }
                }
                // A newly built receive setting starts with a wide IIR filter whose central
                // frequency is 1000 / (2 × PulseWidth), truncated. For example, a PulseWidth of 50
                // gives 10.
                if (load_from_calibration)
                {
                    setting.IIRFilter.Narrow = false;
                    setting.IIRFilter.CentralFrequency = (Int32)(1000.0 / (2.0 * channel.PulseWidth));
                }
            }

            // Cleared first so that a receive-only call never leaves TXOn set from an earlier
            // call; only the TX bit turns it back on.
            setting.TXOn = false;

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                physical_channel.SettingRX = setting;
            }
            if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
            {
                setting.TXOn = true;
                physical_channel.SettingTX = setting;
            }

            // The cast assumes the board picked above is an FTT2. Every digital input on that
            // board is switched on.
            ivFTT2 ftt2 = (ivFTT2)setting.F1Module;
            foreach (ivF1DigitalInput input in ftt2.DigitalInputs)
            {
                if (!input.Enable)
                {
                    input.Enable = true;
                }
            }

            // The three channels start null and the new_metachannel flags start true; both are
            // overridden when the row already owns a channel.
            ivF1MetaChannel mc_FW = null;
            ivF1MetaChannel mc_AT = null;
            ivF1MetaChannel mc_RAW = null;
            ivF1Channel channel_FW = null, channel_AT = null, channel_RAW = null;
            bool new_metachannel_fw = true, new_metachannel_at = true, new_metachannel_raw = true;
            ivF1FocalLaw focallaw = null;

            // A row that already has a channel reuses the FW/AT/RAW channels of its active focal
            // law, which must not be null here. These count as existing channels when their
            // properties are updated.
            if(channel.Channel != null)
            {
                focallaw = channel.Channel.ActiveFocalLaw;
                channel_FW = focallaw.ChannelFW;
                channel_AT = focallaw.ChannelAT;
                channel_RAW = focallaw.ChannelRAW;
                new_metachannel_fw = false;
                new_metachannel_at = false;
                new_metachannel_raw = false;
            }

            // Canal de RF
            if( channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode )
            {
                // The FW channel exists when the row acquires A-scans, monitors, or the system is
                // calibrating.
                setting.MetachannelFW = metachannel_rf;
                if((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    // Without a reusable channel, a new one is registered under the physical
                    // channel name with technique FW; otherwise the existing channel is re-added
                    // to the metachannel. The ID is the channel's index in the metachannel list
                    // after that step.
                    if( channel_FW == null )
                    {
                        channel_FW = RegisterChannel(setting.MetachannelFW, physical_channel.Name) as ivF1Channel;
                        channel_FW.Technique = (TechniqueType)TechniqueType.FW;
                        new_metachannel_fw = true;
                    }
                    else
                    {
                        setting.MetachannelFW.ChannelsAdd(channel_FW);
                        new_metachannel_fw = false;
                    }
                    channel_FW.ID = (UInt32)setting.MetachannelFW.ChannelsList().IndexOf( channel_FW );
                    channel_FW.SettingRX = setting;
                }
                setting.ChannelFW = channel_FW;
                // In a transmit-only call the FW channel is known only when the row already owned
                // one, so the null check guards that case.
                if((mode & CreateSettingMode.TX) == CreateSettingMode.TX && channel_FW != null)
                {
                    channel_FW.SettingTX = setting;
                }

                if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    // Encoders, virtual encoders and digital inputs are rebuilt from scratch on
                    // every receive call. Every entry of m_encoders and m_digital_inputs is
                    // attached, plus six virtual encoders when m_wpc_provider is present.
                    channel_FW.ClearEncoders();
                    foreach(ivF1EncoderInBoard encoder in m_encoders)
                    {
                        channel_FW.AddEncoder(encoder);
                    }
                    channel_FW.ClearVirtualEncoders();
                    if(m_wpc_provider != null)
                    {
                        channel_FW.VirtualEncoders = 6;
                    }
                    channel_FW.ClearDigitalInputs();
                    foreach (ivF1DigitalInputInBoard digital_input in m_digital_inputs)
                    {
                        channel_FW.AddDigitalInput(digital_input);
                    }

                    // Properties are refreshed after the inputs are attached, passing calibration
                    // mode and whether the channel was just registered.
                    channel_FW.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_metachannel_fw);                   
                    channel_FW.Enable = true;
                    channel_FW.Monitor = channel.Monitor;
                }
            }
            else
            {
                // When FW is not wanted, an existing FW channel stays attached to the setting and
                // is only disabled. channel_FW keeps its value, so the focal law keeps referencing
                // it below.
                if( channel_FW != null )
                {
                    setting.ChannelFW = channel_FW;
                    channel_FW.Enable = false;
                    channel_FW.Monitor = channel.Monitor;
                }
            }

            // Canal de AT
            if( channel.AT || m_acquisition_manager.CalibrationMode )
            {
                // The AT channel exists when the row requests AT or the system is calibrating; it
                // follows the same register-or-reuse path as the FW channel.
                setting.MetachannelAT = metachannel_at;
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    if( channel_AT == null )
                    {
                        channel_AT = RegisterChannel(setting.MetachannelAT, physical_channel.Name) as ivF1Channel;
                        channel_AT.Technique = (TechniqueType)TechniqueType.AT;
                        new_metachannel_at = true;
                    }
                    else
                    {
                        setting.MetachannelAT.ChannelsAdd(channel_AT);
                        new_metachannel_at = false;
                    }
                    // The ID is the AT channel's index in its metachannel list after registering
                    // or re-adding it.
                    channel_AT.ID = (UInt32)setting.MetachannelAT.ChannelsList().IndexOf( channel_AT );
                }
                setting.ChannelAT = channel_AT;
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    channel_AT.SettingRX = setting;
                }
                if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX )
                {
                    channel_AT.SettingTX = setting;
                }

                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    // As for FW, the AT channel's encoders and inputs are rebuilt before its
                    // properties are refreshed from the setting.
                    channel_AT.ClearEncoders();
                    foreach(ivF1EncoderInBoard encoder in m_encoders)
                    {
                        channel_AT.AddEncoder(encoder);
                    }
                    channel_AT.ClearVirtualEncoders();
                    if(m_wpc_provider != null)
                    {
                        channel_AT.VirtualEncoders = 6;
                    }
                    channel_AT.ClearDigitalInputs();
                    foreach (ivF1DigitalInputInBoard digital_input in m_digital_inputs)
                    {
                        channel_AT.AddDigitalInput(digital_input);
                    }

                    channel_AT.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_metachannel_at);
                    channel_AT.Enable = true;
                }
            }
            else
            {
                // Unlike FW, an unwanted AT channel is disabled and then dropped from the local
                // variable, so a receive call clears the focal law's ChannelAT below.
                if( channel_AT != null )
                {
                    channel_AT.Enable = false;
                    setting.ChannelAT = channel_AT;
                    channel_AT = null;
                }
            }

            // Canal de RAW
            if( channel.RawAscan || m_acquisition_manager.CalibrationMode )
            {
                // The RAW channel exists when the row requests raw A-scans or the system is
                // calibrating, and follows the same register-or-reuse path.
                setting.MetachannelRAW = metachannel_raw;
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    if( channel_RAW == null )
                    { 
                        channel_RAW = RegisterChannel(setting.MetachannelRAW, physical_channel.Name) as ivF1Channel;
                        channel_RAW.Technique = (TechniqueType)TechniqueType.RAW;
                        new_metachannel_raw = true;
                    }
                    else
                    {
                        setting.MetachannelRAW.ChannelsAdd(channel_RAW);
                        new_metachannel_raw = false;
                    }
                    // The ID is the RAW channel's index in its metachannel list after registering
                    // or re-adding it.
                    channel_RAW.ID = (UInt32)setting.MetachannelRAW.ChannelsList().IndexOf( channel_RAW );
                }
                setting.ChannelRAW = channel_RAW;
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    channel_RAW.SettingRX = setting;
                }
                if((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
                {
                    channel_RAW.SettingTX = setting;
                }

                if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    // The RAW channel's encoders and inputs are rebuilt the same way before its
                    // properties are refreshed.
                    channel_RAW.ClearEncoders();
                    foreach(ivF1EncoderInBoard encoder in m_encoders)
                    {
                        channel_RAW.AddEncoder(encoder);
                    }
                    channel_RAW.ClearVirtualEncoders();
                    if(m_wpc_provider != null)
                    {
                        channel_RAW.VirtualEncoders = 6;
                    }
                    channel_RAW.ClearDigitalInputs();
                    foreach (ivF1DigitalInputInBoard digital_input in m_digital_inputs)
                    {
                        channel_RAW.AddDigitalInput(digital_input);
                    }

                    channel_RAW.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_metachannel_raw);
                    channel_RAW.Enable = true;
                }
            }
            else
            {
                // An unwanted RAW channel is disabled and dropped locally like AT, so a receive
                // call clears the focal law's ChannelRAW.
                if( channel_RAW != null )
                {
                    setting.ChannelRAW = channel_RAW;
                    channel_RAW.Enable = false;
                    channel_RAW = null;
                }
            }

            // Adquisition conditions & Focal law      
            {
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    // A receive call guarantees at least one shot with a fresh RX focal law,
                    // because Shots[0] is read further down.
                    if( physical_channel.Scan.Shots.Count == 0 )
                    {
                        mutShot new_shot = new mutShot();
                        new_shot.FocalLawRX = new ivF1FocalLaw();
                        new_shot.FocalLawTX = null;
                        physical_channel.Scan.Shots.Add( new_shot );
                    }
                }

                // The focal law is re-read from the physical channel, which may differ from the
                // row channel's focal law read earlier.
                focallaw = physical_channel.ActiveFocalLaw;

                if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    // Each technique's project is taken from its metachannel; a null metachannel,
                    // or a project that is not a mutAppProject, leaves that project null.
                    if( metachannel_rf != null )
                    {
                        focallaw.ProjectFW = (metachannel_rf.Project as mutAppProject);
                    }
                    else
                    {
                        focallaw.ProjectFW = null;
                    }
                    if( metachannel_at != null )
                    {
                        focallaw.ProjectAT = (metachannel_at.Project as mutAppProject);
                    }
                    else
                    {
                        focallaw.ProjectAT = null;
                    }
                    if( metachannel_raw != null )
                    {
                        focallaw.ProjectRAW = (metachannel_raw.Project as mutAppProject);
                    }
                    else
                    {
                        focallaw.ProjectRAW = null;
                    }
                    focallaw.ChannelFW = channel_FW;
                    focallaw.ChannelAT = channel_AT;
                    focallaw.ChannelRAW = channel_RAW;
                    // Every channel that is still present is bound to the first shot of the
                    // physical channel's scan.
                    if( channel_FW != null )
                    {
                        channel_FW.Shot = physical_channel.Scan.Shots[0];
                    }
                    if( channel_AT != null )
                    {
                        channel_AT.Shot = physical_channel.Scan.Shots[0];
                    }
                    if( channel_RAW != null )
                    {
                        channel_RAW.Shot = physical_channel.Scan.Shots[0];
                    }
                    focallaw.SettingRX = physical_channel.SettingRX;
                }
                if((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
                {
                    focallaw.SettingTX = physical_channel.SettingTX;
                }
                // Channel projects and properties are recomputed only after all channels, projects
                // and settings have been assigned to the focal law.
                focallaw.UpdateChannelsProjects();
                focallaw.UpdateProperties();
                // A physical channel is appended only on a receive call that produced at least one
                // channel, and only for a row without a channel. Its ID is the list count before
                // the add, so IDs run 0, 1, 2 in insertion order.
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX )
                {
                    if(channel_FW != null || channel_AT != null || channel_RAW != null)
                    {
                        if( channel.Channel == null )
                        {
                            physical_channel.Name = channel.Label;
                            physical_channel.ID = (uint)m_physical_channels.Count;
                            m_physical_channels.Add( physical_channel );
                        }
                    }
                }
                return setting;
            }
        }

        /// <summary>
        /// Asks the user once, and only if some FTT2 has power supply channels loaded from
        /// calibration. After a Yes, it switches on the probe pre-amplifier supply for each
        /// physical channel that the module reports as needing confirmation.
        /// </summary>
        private void CheckFTT2ChannelPowerSupply()
        {
            // Where is deferred, so the Any check and the loop below each run the module query
            // again.
            var ftt2s = GetAllFTT2s();
            bool exist_ampliflyer = ftt2s.Any(ftt2 => ftt2.HasPowerSupplyChannelsLoadedFromCalibration());
            if (!exist_ampliflyer) 
            {
                return;
            }
            if(!AskUserIsPowerSupplyMustBeEnabled())
            {
                return;
            }

            foreach(var ftt2 in ftt2s)
            {
                foreach(var channel in ftt2.PhysicalChannels)
                {
                    if(ftt2.MustConfirmLoadedRxProbePreamplifierSupplyOn(channel))
                    {
                        // The command addresses the module by MAC and takes a 1-based channel
                        // index, so ChannelIndex 0 is sent as 1.
                        CommandServer.CommandProcessor.SetRxProbePreamplifierSupplyOn(ftt2.InfoModule.MAC, (int)channel.ChannelIndex + 1, true);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a modal Yes/No warning; only Yes returns true, and any other result leaves the
        /// supply off.
        /// </summary>
        private static bool AskUserIsPowerSupplyMustBeEnabled()
        {
            const string text = "This calibration was created for probes with pre-amplifier. "
                    + "If the current probes have no pre-amplifier, the power supply could damage them. Enable pre-amplifier power supply?";
            return MessageForm.ShowMessageForm(text, "Warning!", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        /// <summary>
        /// Filters the electronic configuration's modules by type before casting, so the cast sees
        /// only FTT2 entries.
        /// </summary>
        private IEnumerable<ivFTT2> GetAllFTT2s()
        {
            ivFSC isc = F1Configuration.ElectronicConfiguration;

            IEnumerable<ivFTT2> ftt2s = isc.GetAllModules().Where(m => m.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FTT2).Cast<ivFTT2>();
            return ftt2s;
        }

        public IivF1LogicalSignalManager SignalManager
        {
            get
            {
                return m_signal_manager;
            }
        }

        /// <summary>
        /// Returns the last snapshot built by RefreshPhysicalSignalHighLevelStatus, not a live
        /// reading.
        /// </summary>
        public IivF1PhysicalSignalHighLevelStatus GetPhysicalSignalHighLevelStatus()
        {
            return m_status;
        }

        /// <summary>
        /// Builds the seven logical signal types and registers them with m_signal_manager. Channel
        /// Selector Up, Channel Selector Down and Gain Control 10 dB are given action handlers; the
        /// others pass null, so they carry only a level or edge definition.
        /// </summary>
        private void InitializeSignalManager()
        {
            ivF1LogicalSignalType stortOffType = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.StoreOff,
                                                                            false,
                                                                            ivF1LogicalSignalType.SignalDetectionType.HighLevel,
                                                                            true,
                                                                            null,
                                                                            "If physical signal associated is 0, data is adquired. " +
                                                                            "If physical signal is 1, data is discarded. " +
                                                                            "This allows adquisition to be always possible, although input physical signal is not hard-wire",
                                                                            false);

            ivF1LogicalSignalType channelSelectorUpType = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.ChannelSelectorUp,
                                                                                    false,
                                                                                    ivF1LogicalSignalType.SignalDetectionType.RisingEdge,
                                                                                    true,
                                                                                    ExecuteActionChannelSelectorUp,
                                                                                    "A pulse in this input makes the next channel to be selected for its visualization",
                                                                                    false);

            ivF1LogicalSignalType channelSelectorDownType = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.ChannelSelectorDown,
                                                                                        false,
                                                                                        ivF1LogicalSignalType.SignalDetectionType.RisingEdge,
                                                                                        true,
                                                                                        ExecuteActionChannelSelectorDown,
                                                                                        "A pulse in this input makes the previous channel to be selected for its visualization",
                                                                                        false);

            ivF1LogicalSignalType gainControlUpDownType = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.GainControlUpDown,
                                                                                    false,
                                                                                    ivF1LogicalSignalType.SignalDetectionType.HighLevel,
                                                                                    true,
                                                                                    null,
                                                                                    "This input signal controls the increasing/decreasing of active channel gain. " +
                                                                                    "Gain can vary by steps of 10, 1 or 0.1 dB, " +
                                                                                    "depending on logical signals of types Gain Control 10 dB, Gain Control 1 dB and Gain Control 0.1 dB",
                                                                                    false);

            ivF1LogicalSignalType gainControl10dB = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.GainControl10dB,
                                                                                false,
                                                                                ivF1LogicalSignalType.SignalDetectionType.RisingEdge,
                                                                                true,
                                                                                ExecuteActionGainControl10dB,
                                                                                "When a pulse is received on this input signal, " +
                                                                                "active channel gain is increased/decreased (depending on Gain Control Up/Down) by 10 dB. " +
                                                                                "If there is no Gain Control Up/Down signal defined, nothing will be done and this signal will be marked with a warning.",
                                                                                false);

            ivF1LogicalSignalType gainControl1dB = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.GainControl1dB,
                                                                                false,
                                                                                ivF1LogicalSignalType.SignalDetectionType.RisingEdge,
                                                                                true,
                                                                                null,
                                                                                "When a pulse is received on this input signal, " +
                                                                                "active channel gain is increased/decreased (depending on Gain Control Up/Down) by 1 dB. " +
                                                                                "If there is no Gain Control Up/Down signal defined, nothing will be done and this signal will be marked with a warning.",
                                                                                false);

            ivF1LogicalSignalType gainControl1cB = new ivF1LogicalSignalType(ivF1LogicalSignalType.Id.GainControl1cB,
                                                                                false,
                                                                                ivF1LogicalSignalType.SignalDetectionType.RisingEdge,
                                                                                true,
                                                                                null,
                                                                                "When a pulse is received on this input signal, " +
                                                                                "active channel gain is increased/decreased (depending on Gain Control Up/Down) by 0.1 dB. " +
                                                                                "If there is no Gain Control Up/Down signal defined, nothing will be done and this signal will be marked with a warning.",
                                                                                false);

            m_signal_manager.RegisterLogicalSignalType(stortOffType);
            m_signal_manager.RegisterLogicalSignalType(channelSelectorUpType);
            m_signal_manager.RegisterLogicalSignalType(channelSelectorDownType);
            m_signal_manager.RegisterLogicalSignalType(gainControlUpDownType);
            m_signal_manager.RegisterLogicalSignalType(gainControl10dB);
            m_signal_manager.RegisterLogicalSignalType(gainControl1dB);
            m_signal_manager.RegisterLogicalSignalType(gainControl1cB);
        }

        /// <summary>
        /// Creates the status worker over this object and the signal manager and starts it
        /// immediately.
        /// </summary>
        private void InitializeRefreshStatusLogicalSignalWorker()
        {
            m_refresh_status_logical_signal_worker = new ivF1RefreshStatusLogicalSignalWorker(this, m_signal_manager);
            m_refresh_status_logical_signal_worker.Start();
        }

        /// <summary>
        /// Clears both the registered signals and the types that InitializeSignalManager added.
        /// </summary>
        private void DestroySignalManager()
        {
            m_signal_manager.ClearSignalsAndTypes();
        }

        /// <summary>
        /// Stops the worker only if it was created; the field keeps its reference afterwards.
        /// </summary>
        private void DestroyRefreshStatusLogicalSignalWorker()
        {
            if (m_refresh_status_logical_signal_worker != null)
            {
                m_refresh_status_logical_signal_worker.Stop();
            }        
        }

        private void ExecuteActionGainControl10dB(IivF1LogicalSignalManager manager, ivF1LogicalSignal signal)
        {
            
        }

        /// <summary>
        /// Selects the next physical channel with no wrap-around. With four channels and channel 3
        /// active, index 4 is not below the count, so nothing happens.
        /// </summary>
        private void ExecuteActionChannelSelectorUp(IivF1LogicalSignalManager manager, ivF1LogicalSignal signal)
        {
            int next_physical_channel = ActivePhysicalChannel + 1;
            if (next_physical_channel < PhysicalChannels.Count)
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel) PhysicalChannels[next_physical_channel];
                AcquisitionManager.ActivePhysicalChannel(physical_channel);
            }
        }

        /// <summary>
        /// Selects the previous physical channel; at index 0 the target would be -1, so nothing
        /// happens.
        /// </summary>
        private void ExecuteActionChannelSelectorDown(IivF1LogicalSignalManager manager, ivF1LogicalSignal signal)
        {
            int prev_physical_channel = ActivePhysicalChannel - 1;
            if (prev_physical_channel >= 0)
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)PhysicalChannels[prev_physical_channel];
                AcquisitionManager.ActivePhysicalChannel(physical_channel);
            }
        }

        /// <summary>
        /// Refreshes the wrapper first so the reads below see the same sample. Active state and
        /// rising and falling edges are collected for each signal index from 0 to the count minus
        /// 1. m_status is then replaced with a new object rather than changed in place.
        /// </summary>
        public void RefreshPhysicalSignalHighLevelStatus()
        {
            m_wrapper.RefreshSignalStatus();

            List<bool> isActive = new List<bool>();
            List<bool> isRisingEdge = new List<bool>();
            List<bool> isFallingEdge = new List<bool>();

            for (int lsCounter = 0; lsCounter < NumberOfPhysicalSignals(); lsCounter++)
            {
                isActive.Add(m_wrapper.IsPhysicalSignalActive(lsCounter));
                isRisingEdge.Add(m_wrapper.RisingEdgeDetectedInPhysicalSignal(lsCounter));
                isFallingEdge.Add(m_wrapper.FallingEdgeDetectedInPhysicalSignal(lsCounter));
            }

            m_status = new ivF1PhysicalSignalHighLevelStatus(isActive, isRisingEdge, isFallingEdge);
        }

        /// <summary>
        /// The signal count comes from the wrapper and is re-read on each loop test in the refresh
        /// method.
        /// </summary>
        public int NumberOfPhysicalSignals()
        {
            return m_wrapper.GetNumberOfSignals();
        }

        /// <summary>
        /// Marks the given digital input of the module with this MAC as a store-off source in the
        /// wrapper.
        /// </summary>
        public void AddStoreOffSignal(UInt32 mac, UInt32 digitalInput)
        {
            m_wrapper.AddStoreOffSignal(mac, digitalInput);
        }

        /// <summary>
        /// Removes the store-off marking for the given module MAC and digital input from the
        /// wrapper.
        /// </summary>
        public void RemoveStoreOffSignal(UInt32 mac, UInt32 digitalInput)
        {
            m_wrapper.RemoveStoreOffSignal(mac, digitalInput);
        }

        /// <summary>
        /// channel is 1-based and maps to RXTX[channel - 1].
        /// </summary>
        public uint GetMacOfPhysicalChannel(int channel)
        {
            return RXTX[channel - 1].Board.InfoModule.MAC;
        }

        /// <summary>
        /// The module type name loses its "MODULE_" part and gets a 1-based suffix. For example,
        /// WF1_MODULE_FTT2 with Id 0 becomes "WF1_FTT2#1".
        /// </summary>
        public string GetModuleNameOfPhysicalChannel(int channel)
        {
            ivF1Module module = RXTX[channel - 1].Board;
            return module.ModuleType.ToString().Replace("MODULE_", "") + "#" + (module.Id + 1).ToString();
        }

        /// <summary>
        /// Builds one row per channel with a 1-based index and 1-based TX/RX numbers. The condition
        /// and txOn values are declared outside the loop, so a channel with no association entry
        /// keeps the previous row's values (null and false before any entry).
        /// </summary>
        public IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> GetLogicalChannelList()
        {
            List<ivF1LogicChannelTimeslotAssociationTableItem> result = new List<ivF1LogicChannelTimeslotAssociationTableItem>();
            string condition = null;
            bool txOn = false;

            for (int i = 0; i < Channels.Count; i++)
            {
                if (F1Configuration.TimeslotsAssociation != null && F1Configuration.TimeslotsAssociation.Channels.Count > i)
                {
                    condition = F1Configuration.TimeslotsAssociation.Channels[i].ConditionName;
                    txOn      = F1Configuration.TimeslotsAssociation.Channels[i].TxOn;
                }
                result.Add(new ivF1LogicChannelTimeslotAssociationTableItem(this, i + 1, Channels[i].Label, (int)Channels[i].TX + 1, (int)Channels[i].RX + 1, (int)Channels[i].TimeSlot, txOn, ActiveChannelConditionManager, condition));
            }

            return result;
        }

        /// <summary>
        /// Exposes the shared message manager inside the assembly; new settings also use it when
        /// their SNS object is created.
        /// </summary>
        internal ivF1MessageManager MessageManager
        {
            get
            {
                return m_message_manager;
            }
        }
    }
}
