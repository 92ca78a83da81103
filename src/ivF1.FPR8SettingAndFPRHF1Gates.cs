/*
 * Builds and reprograms the per-channel settings of this acquisition system's pulser-receiver
 * modules. CreateFPR8Setting turns one channel-table row into a setting object, reusing the one
 * already attached to the row's channel when there is one. It places that setting in a time slot,
 * derives its enable and trigger flags, and wires up the FW, AT and RAW logical channels, the shot
 * and the focal law of the physical channel. ProgramASCANSettingFPRHF1 and the
 * ProgramSettingFPRHF1 gate, gain and prescaler methods later push single changes of an FPRHF1
 * setting to the hardware. The gate, gain and prescaler methods copy the result into a separate TX
 * setting when the channel has one. Methods that change sample timing call BlockWriteFrames on the
 * projects' reconstructer managers before reprogramming and ReleaseWriteFrames after
 * AutoAdjustTimeSlotsDuration.
 */
using System;
using mutKernel;
using mutApplication;
using WutKernel;
using static ivF1.ivUTFrame;
using WivF1;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.Windows.Forms;
using ivF1Commands;
using ivKernel;
using ivF1.LogicalSignals.Interfaces;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Returns the FPR8 setting for one table row; mode is a flag set, and RX and TX can both
        /// be present, in which case the same setting serves both directions. Steps run in a fixed
        /// order: setting, time slot and module, then enables and trigger flags, then logical
        /// channels, then shot and focal law, and finally registration of the physical channel.
        /// </summary>
        private ivSetting CreateFPR8Setting(ivF1ChannelTable channel, ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source, ivTimeSlotF1 time_slot, ivF1PhysicalChannel physical_channel, ivFSC fsc, ivF1MetaChannel metachannel_rf, ivF1MetaChannel metachannel_at, ivF1MetaChannel metachannel_raw, ivF1Configuration cfg, CreateSettingMode mode)
        {
            // Stays null when the row has no existing channel, so a new setting is created below.
            ivSettingFPR8 setting_p = null;

            if (channel.Channel != null)
            {
                // The RX flag decides which slot of the existing channel is reused; with both
                // flags set, the RX setting wins.
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    setting_p = channel.Channel.SettingRX as ivSettingFPR8;
                }
                else
                {
                    setting_p = channel.Channel.SettingTX as ivSettingFPR8;
                }
            }

            // Records whether the setting was created here, because the calibration raw window,
            // the IIR defaults and the repetition check below depend on it.
            bool setting_is_new = false;
            if (setting_p == null)
            {
                setting_p = new ivSettingFPR8(m_driver);
                // A new setting must be added to the FSC; a reused one is assumed to be there
                // already.
                fsc.AddSetting(setting_p);
                setting_is_new = true;
            }

            // Only the receive side carries acquisition, AT, raw and monitor enables; a TX-only
            // setting has them all cleared.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                setting_p.ACQEnable = channel.ACQAscan;
                setting_p.ATEnable = channel.AT;
                setting_p.RAWEnable = channel.RawAscan;
                setting_p.MonitorEnable = channel.Monitor;
            }
            else
            {
                setting_p.ACQEnable = false;
                setting_p.ATEnable = false;
                setting_p.RAWEnable = false;
                setting_p.MonitorEnable = false;
            }

            // The time slot and the setting reference each other, so both sides are set.
            time_slot.AddSetting(setting_p);
            setting_p.TimeSlot = time_slot;
            // The module comes from the RX table entry in RX mode and from the TX entry otherwise.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                setting_p.F1Module = m_rx_tx[(int)channel.RX].Board;
                setting_p.ModuleId = m_rx_tx[(int)channel.RX].Board.Id;
            }
            else
            {
                setting_p.F1Module = m_rx_tx[(int)channel.TX].Board;
                setting_p.ModuleId = m_rx_tx[(int)channel.TX].Board.Id;
            }

            physical_channel.Name = channel.Label;
            // Both channel numbers are always filled from the table, whatever the mode.
            setting_p.RX = (uint)m_rx_tx[(int)channel.RX].Channel;
            setting_p.TX = (uint)m_rx_tx[(int)channel.TX].Channel;
            setting_p.SignalMode = channel.SignalMode;
            setting_p.Gain = channel.Gain;
            setting_p.PulseWidth = channel.PulseWidth;

            // The A-scan is acquired when it is requested, when the channel is monitored, or in
            // calibration mode; raw is acquired when requested or in calibration mode.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                setting_p.AcqASCAN.Enable = (channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode);
                setting_p.RawSCAN.Enable = (channel.RawAscan || m_acquisition_manager.CalibrationMode);
            }
            else
            {
                setting_p.AcqASCAN.Enable = false;
                setting_p.RawSCAN.Enable = false;
            }

            // Clamps the frequency into 7.8125..125, written back into the row, so the prescaler
            // below stays within 1..16.
            if (channel.Frequency > 125)
                channel.Frequency = 125;
            else if (channel.Frequency < 7.8125)
                channel.Frequency = 7.8125;

            // For example, a frequency of 10 gives Floor(12.5) = 12; 200 is clamped to 125 and
            // gives 1; 5 is clamped to 7.8125 and gives 16.
            setting_p.FrequencyPreescaler = (uint)Math.Floor(125 / channel.Frequency);

            // The three logarithmic signal modes take the amplitude unit at index 1 of the
            // planning's unit list; every other mode takes index 2.
            switch (channel.SignalMode)
            {
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    physical_channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[1];
                    break;
                default:
                    physical_channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
                    break;
            }
            // In calibration mode, only a freshly created setting gets the class's raw window, so
            // a reused setting keeps its own window.
            if (m_acquisition_manager.CalibrationMode)
            {
                if (setting_is_new)
                {
                    setting_p.RawSCAN.Start = RawStart;
                    setting_p.RawSCAN.End = RawEnd;

                    // The compressed length is the window width, capped at 2048; for example,
                    // 100..1100 gives 1000, and 0..5000 gives 2048.
                    if (RawEnd - RawStart < 2048)
                    {
                        setting_p.RawSCAN.LengthAfterCompression = RawEnd - RawStart;
                    }
                    else
                    {
                        setting_p.RawSCAN.LengthAfterCompression = 2048;
                    }
                }
            }

            // Becomes true if any gate is still enabled after the loop; it feeds EnableUT and the
            // AT trigger flags.
            bool at_enabled = false;
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                for (int i = 0; i < setting_p.Gates.Count; i++)
                {
                    // Without AT and outside calibration, every gate is switched off. In
                    // calibration, gates marked CalibrationEnable are switched on. With AT on and
                    // outside calibration, each gate keeps its enable state.
                    if (!channel.AT && !m_acquisition_manager.CalibrationMode)
                    {
                        if (setting_p.Gates[i].Enable)
                            setting_p.Gates[i].Enable = false;
                    }
                    else if (m_acquisition_manager.CalibrationMode && setting_p.Gates[i].CalibrationEnable)
                        setting_p.Gates[i].Enable = true;

                    // Gate polarity follows the signal mode: RF alone gets BOTH, and every other
                    // listed mode and the default get POSITIVE.
                    switch (setting_p.SignalMode)
                    {
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        default:
                            setting_p.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                    }
                    if (setting_p.Gates[i].Enable)
                        at_enabled = true;
                }
            }

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // UT data is enabled when the A-scan is acquired or when at least one gate is
                // active.
                setting_p.UTFrame.EnableUT = (setting_p.AcqASCAN.Enable ? true : at_enabled);
                setting_p.UTFrame.EnableRAW = setting_p.RawSCAN.Enable;
            }
            else
            {
                at_enabled = false;
                setting_p.UTFrame.EnableUT = false;
                setting_p.UTFrame.EnableRAW = false;
            }

            // The A-scan trigger is chosen in this priority: calibration uses trigger_source
            // alone, monitor uses only FSC_PRF2_FLAG, a normal acquisition uses both, and
            // otherwise no flags are set.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if (m_acquisition_manager.CalibrationMode)
                {
                    setting_p.UTFrame.AcqAscanTriggerFlags = trigger_source;
                }
                else if (channel.Monitor)
                {
                    setting_p.UTFrame.AcqAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
                else if (setting_p.AcqASCAN.Enable)
                {
                    setting_p.UTFrame.AcqAscanTriggerFlags = trigger_source | ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
                else
                {
                    setting_p.UTFrame.AcqAscanTriggerFlags = 0;
                }
            }
            else
            {
                setting_p.UTFrame.AcqAscanTriggerFlags = 0;
            }

            // The AT trigger is set only in calibration or when a gate is enabled; otherwise it is
            // zero, so no AT data is triggered.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if (m_acquisition_manager.CalibrationMode)
                {
                    setting_p.UTFrame.ATTriggerFlags = trigger_source;
                }
                else if (at_enabled)
                {
                    setting_p.UTFrame.ATTriggerFlags = trigger_source;
                }
                else
                {
                    setting_p.UTFrame.ATTriggerFlags = 0;
                }
            }
            else
            {
                setting_p.UTFrame.ATTriggerFlags = 0;
            }

            // The raw trigger falls back to FSC_PRF2_FLAG outside calibration, and this also
            // applies to TX-only settings.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if (m_acquisition_manager.CalibrationMode)
                {
                    setting_p.UTFrame.RawAscanTriggerFlags = trigger_source;
                }
                else
                {
                    setting_p.UTFrame.RawAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
            }
            else
            {
                setting_p.UTFrame.RawAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
            }

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // On a reused setting with the iterative filter on, the time slot needs at least
                // Order - 1 repetitions; for example, Order 4 raises a Repetitions value of 2 to
                // 3, and a larger value is kept.
                if (!setting_is_new && setting_p.IterativeFilter.Enable)
                {
                    int min_rep = (int)setting_p.IterativeFilter.Order - 1;
                    if (time_slot.Repetitions < min_rep)
                    {
                        time_slot.Repetitions = min_rep;
                    }
                }

                // Only a new setting gets IIR defaults, so user-tuned filters on a reused setting
                // survive. For example, a PulseWidth of 50 gives a central frequency of 1000 / 100
                // = 10.
                if (setting_is_new)
                {
                    setting_p.IIRFilter.Narrow = false;
                    setting_p.IIRFilter.CentralFrequency = (int)(1000 / (2 * channel.PulseWidth));
                }
            }

            // TXOn is cleared first and set again only when the TX flag is present, so an RX-only
            // call leaves the transmitter off.
            setting_p.TXOn = false;

            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                physical_channel.SettingRX = setting_p;
            }
            if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
            {
                setting_p.TXOn = true;
                physical_channel.SettingTX = setting_p;
            }

            // Every digital input on the setting's module is switched on.
            ivFPR8 fpr8_p = (ivFPR8)setting_p.F1Module;
            foreach (ivF1DigitalInput d in fpr8_p.DigitalInputs)
            {
                if (!d.Enable) d.Enable = true;
            }

            // The FW, AT and RAW channels start as null and marked new; they are taken from the
            // active focal law when the row already has a channel.
            ivF1Channel channel_fw = null, channel_at = null, channel_raw = null;
            bool new_channel_fw = true, new_channel_at = true, new_channel_raw = true;

            ivF1FocalLaw focal_law = null;
            if ((channel.Channel != null)) 
            {
                focal_law = channel.Channel.ActiveFocalLaw;
                channel_fw = focal_law.ChannelFW;
                channel_at = focal_law.ChannelAT;
                channel_raw = focal_law.ChannelRAW;
                new_channel_fw = false;
                new_channel_at = false;
                new_channel_raw = false;
            }

            // The FW channel is needed under the same conditions that enable the A-scan above.
            if (channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode)
            {
                setting_p.MetachannelFW = metachannel_rf;

                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    // A missing channel is registered in the metachannel under the physical
                    // channel's name; an existing one is re-added to the metachannel.
                    if (channel_fw == null)
                    {
                        channel_fw = (ivF1Channel)RegisterChannel(setting_p.MetachannelFW, physical_channel.Name);
                        channel_fw.Technique = TechniqueType.FW;
                        new_channel_fw = true;
                    }
                    else
                    {
                        setting_p.MetachannelFW.ChannelsAdd(channel_fw);
                        new_channel_fw = false;
                    }
                    // The channel's ID is its index in the metachannel's channel list, so it
                    // depends on the order of the adds above.
                    channel_fw.ID = (uint)setting_p.MetachannelFW.ChannelsList().IndexOf(channel_fw);
                    channel_fw.SettingRX = setting_p;
                }
                setting_p.ChannelFW = channel_fw;
                // In TX-only mode no FW channel is created, so channel_fw can still be null here.
                if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX && channel_fw != null)
                {
                    channel_fw.SettingTX = setting_p;
                }

                // Encoders and digital inputs are rebuilt from the system lists on each call. When
                // m_wpc_provider is set, the channel gets 6 virtual encoders.
                // UpatePropertiesFromSettings receives the new-channel flag, so it can tell a
                // first setup from a refresh.
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    channel_fw.ClearEncoders();
                    foreach (ivF1EncoderInBoard e in m_encoders)
                    {
                        channel_fw.AddEncoder(e);
                    }
                    channel_fw.ClearVirtualEncoders();
                    if (m_wpc_provider != null)
                        channel_fw.VirtualEncoders = 6;
                    channel_fw.ClearDigitalInputs();
                    foreach (ivF1DigitalInputInBoard di in m_digital_inputs)
                    {
                        channel_fw.AddDigitalInput(di);
                    }
                    channel_fw.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_channel_fw);
                    channel_fw.Enable = true;
                    channel_fw.Monitor = channel.Monitor;
                }
            }
            else if (channel_fw != null)
            {
                // An FW channel that is no longer needed stays attached and goes into the focal
                // law below disabled; the AT and RAW branches drop theirs instead.
                setting_p.ChannelFW = channel_fw;
                channel_fw.Enable = false;
                channel_fw.Monitor = channel.Monitor;
            }

            // The AT channel follows the same pattern as FW, but it is needed only when AT is on
            // or in calibration mode.
            if (channel.AT || m_acquisition_manager.CalibrationMode)
            {
                setting_p.MetachannelAT = metachannel_at;

                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    if (channel_at == null)
                    {
                        channel_at = (ivF1Channel)RegisterChannel(setting_p.MetachannelAT, physical_channel.Name);
                        channel_at.Technique = TechniqueType.AT;
                        new_channel_at = true;
                    }
                    else
                    {
                        setting_p.MetachannelAT.ChannelsAdd(channel_at);
                        new_channel_at = false;
                    }
                    channel_at.ID = (uint)setting_p.MetachannelAT.ChannelsList().IndexOf(channel_at);
                }
                setting_p.ChannelAT = channel_at;
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    channel_at.SettingRX = setting_p;
                }
                if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
                {
                    channel_at.SettingTX = setting_p;
                }

                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    channel_at.ClearEncoders();
                    foreach (ivF1EncoderInBoard e in m_encoders)
                    {
                        channel_at.AddEncoder(e);
                    }
                    channel_at.ClearVirtualEncoders();
                    if (m_wpc_provider != null)
                        channel_at.VirtualEncoders = 6;
                    channel_at.ClearDigitalInputs();
                    foreach (ivF1DigitalInputInBoard di in m_digital_inputs)
                    {
                        channel_at.AddDigitalInput(di);
                    }
                    channel_at.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_channel_at);
                    channel_at.Enable = true;
                }
            }
            else if (channel_at != null)
            {
                // The disabled AT channel stays on the setting, but the local variable is nulled,
                // so the focal law below loses its AT channel.
                channel_at.Enable = false;
                setting_p.ChannelAT = channel_at;
                channel_at = null;
            }

            // The RAW channel follows the same pattern, keyed on the raw A-scan request or
            // calibration mode.
            if (channel.RawAscan || m_acquisition_manager.CalibrationMode)
            {
                setting_p.MetachannelRAW = metachannel_raw;

                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    if (channel_raw == null)
                    {
                        channel_raw = (ivF1Channel)RegisterChannel(setting_p.MetachannelRAW, physical_channel.Name);
                        channel_raw.Technique = TechniqueType.RAW;
                        new_channel_raw = true;
                    }
                    else
                    {
                        setting_p.MetachannelRAW.ChannelsAdd(channel_raw);
                        new_channel_raw = false;
                    }
                    channel_raw.ID = (uint)setting_p.MetachannelRAW.ChannelsList().IndexOf(channel_raw);
                }
                setting_p.ChannelRAW = channel_raw;
                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    channel_raw.SettingRX = setting_p;
                }
                if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
                {
                    channel_raw.SettingTX = setting_p;
                }

                if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
                {
                    channel_raw.ClearEncoders();
                    foreach (ivF1EncoderInBoard e in m_encoders)
                    {
                        channel_raw.AddEncoder(e);
                    }
                    channel_raw.ClearVirtualEncoders();
                    if (m_wpc_provider != null)
                        channel_raw.VirtualEncoders = 6;
                    channel_raw.ClearDigitalInputs();
                    foreach (ivF1DigitalInputInBoard di in m_digital_inputs)
                    {
                        channel_raw.AddDigitalInput(di);
                    }
                    channel_raw.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_channel_raw);
                    channel_raw.Enable = true;
                }
            }
            else if (channel_raw != null)
            {
                // As with AT, the disabled RAW channel stays on the setting, and nulling the local
                // removes it from the focal law.
                setting_p.ChannelRAW = channel_raw;
                channel_raw.Enable = false;
                channel_raw = null;
            }

            // An RX setup makes sure the scan has at least one shot with a receive focal law,
            // because Shots[0] is used below.
            if (((mode & CreateSettingMode.RX) == CreateSettingMode.RX) && (physical_channel.Scan.Shots.Count == 0))
            {
                mutShot shot = new mutShot();
                shot.FocalLawRX = new ivF1FocalLaw();
                shot.FocalLawTX = null;
                physical_channel.Scan.Shots.Add(shot);
            }

            // The focal law is read again from the physical channel, because a shot may just have
            // been added.
            focal_law = physical_channel.ActiveFocalLaw;
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                // Each project is taken from its metachannel; a missing metachannel, or a project
                // that is not an mutAppProject, leaves that project null.
                if (metachannel_rf != null)
                {
                    focal_law.ProjectFW = metachannel_rf.Project as mutAppProject;
                }
                else
                {
                    focal_law.ProjectFW = null;
                }
                if (metachannel_at != null)
                {
                    focal_law.ProjectAT = metachannel_at.Project as mutAppProject;
                }
                else
                {
                    focal_law.ProjectAT = null;
                }
                if (metachannel_raw != null)
                {
                    focal_law.ProjectRAW = metachannel_raw.Project as mutAppProject;
                }
                else
                {
                    focal_law.ProjectRAW = null;
                }                    
                // The focal law takes the channels as resolved above, including null for a dropped
                // AT or RAW channel, and each remaining channel points at the first shot.
                focal_law.ChannelFW = channel_fw;
                focal_law.ChannelAT = channel_at;
                focal_law.ChannelRAW = channel_raw;
                if (channel_fw != null) channel_fw.Shot = physical_channel.Scan.Shots[0];
                if (channel_at != null) channel_at.Shot = physical_channel.Scan.Shots[0];
                if (channel_raw != null) channel_raw.Shot = physical_channel.Scan.Shots[0];
                focal_law.SettingRX = physical_channel.SettingRX;
            }
            if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
            {
                focal_law.SettingTX = physical_channel.SettingTX;
            }
            // The focal law is refreshed only after its channels, projects and settings are all
            // assigned.
            focal_law.UpdateChannelsProjects();
            focal_law.UpdateProperties();
            // A physical channel is added to m_physical_channels only on a first RX build that
            // produced at least one logical channel.
            if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
            {
                if ((channel_fw != null) || (channel_at != null) || (channel_raw != null))
                {
                    if (channel.Channel == null)
                    {
                        physical_channel.Name = channel.Label;
                        // The ID is the count before the add, so it equals the channel's index in
                        // the list; for example, the first channel gets ID 0.
                        physical_channel.ID = (uint)m_physical_channels.Count;
                        m_physical_channels.Add(physical_channel);
                    }
                }
            }
            return setting_p;
        }

        /// <summary>
        /// Reprograms the A-scan window of an FPRHF1 RX setting, then refreshes the FW and AT
        /// channels, frame definitions and time slot durations while FW and AT frame writing is
        /// blocked.
        /// </summary>
        private void ProgramASCANSettingFPRHF1(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;

            ivSettingFPRHF1 setting_p = (ivSettingFPRHF1)channel.SettingRX;

            // Both projects are cast directly, so ProjectFW and ProjectAT must be set on the
            // active focal law.
            BlockWriteFrames(((mutAppProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutAppProject)focal_law.ProjectAT).ReconstructerManager);
            // An empty or inverted window is widened to one sample; for example, Start 500 and End
            // 400 becomes End 501.
            if (setting_p.AcqASCAN.Start >= setting_p.AcqASCAN.End)
            {
                setting_p.AcqASCAN.End = setting_p.AcqASCAN.Start+1;
            }
            // The window is programmed before the post-trigger, and the channels are then updated
            // from the programmed setting.
            setting_p.Program(setting_p.AcqASCAN);
            setting_p.ProgramPostTrigger(setting_p.PostTrigger);
            ((ivF1Channel)setting_p.ChannelRF).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_p.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_p.ChannelRF).UpdateDAC();
            ((ivF1Channel)setting_p.ChannelAT).UpdateDAC();

            ((mutAppProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutAppProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutAppProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectAT).MetaChannel);
            ((mutAppProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectFW).MetaChannel);
            // Time slot durations are recomputed after the frame definitions change, while writing
            // is still blocked.
            AutoAdjustTimeSlotsDuration(true);
            // Release runs in the reverse order of the blocks above.
            ReleaseWriteFrames(((mutAppProject)focal_law.ProjectAT).ReconstructerManager);
            ReleaseWriteFrames(((mutAppProject)focal_law.ProjectFW).ReconstructerManager);

            // NONE is passed as the change kind after the window update.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.NONE);
        }

        /// <summary>
        /// Programs one hardware gate, by index, of an FPRHF1 channel from its AT logical gate. It
        /// clamps the values to the module's ranges, copies them to a separate TX setting when
        /// there is one, and writes the clamped result back into the AT gate and the FW gate so
        /// that they show what the hardware received.
        /// </summary>
        private void ProgramSettingFPRHF1Gate(int gate_programming, ivF1PhysicalChannel channel)
        {
            // Any other module type returns here, before the cast below.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;

            ivSettingFPRHF1 setting_p = (ivSettingFPRHF1)channel.SettingRX;

            // Gate limits are converted into sample positions, even though the variables carry an
            // ns suffix.
            mutGate gate = focal_law.ChannelAT.GatesHW(gate_programming);
            double start_ns = focal_law.ChannelAT.SoundPathToSample(gate.Start);
            double end_ns = focal_law.ChannelAT.SoundPathToSample(gate.End);
            // Without an interface gate, positions are shifted back by PostTrigger *
            // DigitalizationFrequency / 2000; for example, a PostTrigger of 1000 with a
            // DigitalizationFrequency of 100 subtracts 50.
            if (!setting_p.InterfaceGate.Enable)
            {
                start_ns -= setting_p.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / 2000);
                end_ns -= setting_p.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / 2000);
            }   

            ivF1Gate setting_gate = setting_p.Gates[gate_programming];
            setting_gate.Enable = gate.EnableHW;
            // Negative positions become 0 before the uint conversion, and fractions round up; for
            // example, -3.2 gives 0 and 12.1 gives 13.
            setting_gate.Start = (uint)Math.Ceiling(Math.Max(0.0, start_ns));
            setting_gate.End = (uint)Math.Ceiling(Math.Max(0.0, end_ns));
            // The hardware counts echoes from zero, so one echo is stored as 0.
            setting_gate.NumberOfEchoes = gate.EchoesNumber - 1;

            // The threshold comes from the upper limit, except for NEGATIVE, which takes the
            // magnitude of the lower limit; for example, -30.5 rounds up to -30 and is stored as
            // 30.
            switch (setting_gate.Polarity)
            {
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                    setting_gate.Threshold = (uint)Math.Ceiling(gate.UpperThreshold);
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                    setting_gate.Threshold = (uint)Math.Abs(Math.Ceiling(gate.LowerThreshold));
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                    setting_gate.Threshold = (uint)Math.Ceiling(gate.UpperThreshold);
                    break;
                default:
                    setting_gate.Threshold = (uint)Math.Ceiling(gate.UpperThreshold);
                    break;
            }

            // The echo index is held within 0..8; for example, 12 echoes gives 11, which becomes
            // 8, and the read-back below reports 9.
            if (setting_gate.NumberOfEchoes > 8)
                setting_gate.NumberOfEchoes = 8;

            if (setting_gate.NumberOfEchoes < 0)
                setting_gate.NumberOfEchoes = 0;

            if (setting_gate.Start < 0)
                setting_gate.Start = 0;

            // Start is capped at 32766 and End at 32767, so a valid gate can still be at least one
            // sample wide.
            if (setting_gate.Start > 32766)
                setting_gate.Start = 32766;

            if (setting_gate.End > 32767)
                setting_gate.End = 32767;

            // An inverted gate is disabled rather than reordered; for example, Start 40000 clamped
            // to 32766 with End 20000 switches the gate off.
            if (setting_gate.Start > setting_gate.End)
                setting_gate.Enable = false;

            // A zero threshold becomes 1, and anything above 100 becomes 100.
            if (setting_gate.Threshold <= 0) 
                setting_gate.Threshold = 1;
            if (setting_gate.Threshold > 100) 
                setting_gate.Threshold = 100;

            // The RX setting is programmed first; a distinct TX setting gets a field-by-field copy
            // of the gate and is programmed after it.
            setting_p.Program(setting_p.Gates[gate_programming]);
            if (!object.ReferenceEquals(channel.SettingRX, channel.SettingTX))
            {
                ivSettingFPRHF1 setting_tx = (ivSettingFPRHF1)channel.SettingTX;
                setting_tx.Gates[gate_programming].Enable = setting_p.Gates[gate_programming].Enable;
                setting_tx.Gates[gate_programming].Start = setting_p.Gates[gate_programming].Start;
                setting_tx.Gates[gate_programming].End = setting_p.Gates[gate_programming].End;
                setting_tx.Gates[gate_programming].NumberOfEchoes = setting_p.Gates[gate_programming].NumberOfEchoes;
                setting_tx.Gates[gate_programming].MSE = setting_p.Gates[gate_programming].MSE;
                setting_tx.Gates[gate_programming].Polarity = setting_p.Gates[gate_programming].Polarity;
                setting_tx.Gates[gate_programming].Threshold = setting_p.Gates[gate_programming].Threshold;
                setting_tx.Gates[gate_programming].TOFMode = setting_p.Gates[gate_programming].TOFMode;
                setting_tx.Program(setting_tx.Gates[gate_programming]);
            }

            // The AT gate is fetched again by the same index, to receive the clamped hardware
            // values.
            mutGate gate_at = focal_law.ChannelAT.GatesHW(gate_programming);

            // The AT gate is read back from the clamped sample positions. Any post-trigger shift
            // applied above is re-added here.
            double post_trigger_shift = setting_p.InterfaceGate.Enable ? 0 : setting_p.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / 2000);
            start_ns = focal_law.ChannelAT.SampleToSoundPath(setting_gate.Start + post_trigger_shift);
            end_ns = focal_law.ChannelAT.SampleToSoundPath(setting_gate.End + post_trigger_shift);

            // The echo count is turned back into a one-based number for the logical gate.
            gate_at.EnableHW = setting_gate.Enable;
            gate_at.EchoesNumber = setting_gate.NumberOfEchoes + 1;
            gate_at.Start = start_ns;
            gate_at.End = end_ns;

            // Thresholds are rebuilt from the single hardware threshold with the sign of the
            // polarity; a polarity outside these three leaves the gate's thresholds and polarity
            // as they were.
            switch (setting_gate.Polarity)
            {
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                    gate_at.UpperThreshold = setting_gate.Threshold;
                    gate_at.LowerThreshold = -(int)setting_gate.Threshold;
                    gate_at.Polarity = mutGate.PolarityType.BOTH;
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                    gate_at.UpperThreshold = 0;
                    gate_at.LowerThreshold = -(int)setting_gate.Threshold;
                    gate_at.Polarity = mutGate.PolarityType.NEGATIVE;
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                    gate_at.UpperThreshold = setting_gate.Threshold;
                    gate_at.LowerThreshold = 0;
                    gate_at.Polarity = mutGate.PolarityType.POSITIVE;
                    break;
            }

            // Update FW gate
            if (focal_law.ChannelFW != null)
            {
                // The FW gate copies the AT gate, including EnableSW, which this method does not
                // set itself.
                mutGate gate_fw = focal_law.ChannelFW.GatesHW(gate_programming);
                gate_fw.EnableHW = gate_at.EnableHW;
                gate_fw.EnableSW = gate_at.EnableSW;
                gate_fw.EchoesNumber = gate_at.EchoesNumber;
                gate_fw.Start = gate_at.Start;
                gate_fw.End = gate_at.End;
                gate_fw.UpperThreshold = gate_at.UpperThreshold;
                gate_fw.LowerThreshold = gate_at.LowerThreshold;
                gate_fw.Polarity = gate_at.Polarity;
            }
        }

        /// <summary>
        /// Clamps the gain of an FPRHF1 RX setting to 0..800, programs it, copies it to a distinct
        /// TX setting, and reports a GAIN change.
        /// </summary>
        public void ProgramSettingFPRHF1Gain(ivF1PhysicalChannel channel)
        {
            // Only FPRHF1 modules are handled; other module types are left untouched.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                return;

            ivSettingFPRHF1 setting_p = (ivSettingFPRHF1)channel.SettingRX;

            // For example, -5 becomes 0 and 950 becomes 800, and the clamped value is stored back
            // in the setting before programming.
            if (setting_p.Gain < 0)
                setting_p.Gain = 0;

            if (setting_p.Gain > 800)
                setting_p.Gain = 800;

            setting_p.ProgramGain(setting_p.Gain);

            // When RX and TX are the same object, one ProgramGain call covers both directions.
            if (!object.ReferenceEquals(channel.SettingRX, channel.SettingTX))
            {
                ivSettingFPRHF1 s_tx = (ivSettingFPRHF1)channel.SettingTX;
                s_tx.Gain = setting_p.Gain;
                s_tx.ProgramGain(s_tx.Gain);
            }

            // Listeners are told that the gain changed, with the GAIN change kind.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.GAIN);
        }

        /// <summary>
        /// Reprograms the sampling prescaler, clamped to 1..16 as in CreateFPR8Setting. Changing it
        /// rescales the sample timing, so the A-scan window and every gate are reprogrammed
        /// afterwards. All three reconstructers (RAW only where the law has one) are blocked while this happens.
        /// </summary>
        public void ProgramSettingFPRHF1FrequencyPreescaler(ivF1PhysicalChannel channel)
        {
            // Only FPRHF1 modules are handled, because both settings are cast to ivSettingFPRHF1.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;

            ivSettingFPRHF1 setting_p = (ivSettingFPRHF1)channel.SettingRX;
            ivSettingFPRHF1 s_tx = (ivSettingFPRHF1)channel.SettingTX;
            

            // The value is clamped in the setting itself, so callers see the clamped prescaler
            // afterwards.
            if (setting_p.FrequencyPreescaler < 1)
                setting_p.FrequencyPreescaler = 1;

            if (setting_p.FrequencyPreescaler > 16)
                setting_p.FrequencyPreescaler = 16;


            // RAW is blocked only when the focal law has a RAW project; FW and AT must be present.
            BlockWriteFrames(((mutAppProject)focal_law.ProjectFW).ReconstructerManager);
            if (focal_law.ProjectRAW != null) BlockWriteFrames(((mutAppProject)focal_law.ProjectRAW).ReconstructerManager);
            BlockWriteFrames(((mutAppProject)focal_law.ProjectAT).ReconstructerManager);
            
            // The prescaler is programmed before the frequency properties are updated and the
            // window and gates are reprogrammed, so those are written with the new timing.
            setting_p.ProgramFrequencyPreescaler(setting_p.FrequencyPreescaler);

            if (!object.ReferenceEquals(channel.SettingRX, channel.SettingTX))
            {
                s_tx.FrequencyPreescaler = setting_p.FrequencyPreescaler;
                s_tx.ProgramFrequencyPreescaler(s_tx.FrequencyPreescaler);
            }

            // The RX setting is updated from the FW channel's current frequency.
            setting_p.UpdateFrequencyProperties(((ivF1Channel)setting_p.ChannelRF).CurrentFrequency);

            // The A-scan window and every gate are programmed again in index order.
            setting_p.Program(setting_p.AcqASCAN);
            for (int i = 0; i < setting_p.Gates.Count; i++)
            {
                setting_p.Program(setting_p.Gates[i]);
            }

            // A distinct TX setting repeats the same update and reprogramming steps.
            if (!object.ReferenceEquals(channel.SettingRX, channel.SettingTX))
            {
                s_tx.UpdateFrequencyProperties(s_tx);
                s_tx.Program(s_tx.AcqASCAN);
                for (int i = 0; i < s_tx.Gates.Count; i++)
                {
                    s_tx.Program(s_tx.Gates[i]);
                }
            }

            ((ivF1Channel)setting_p.ChannelRF).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_p.ChannelAT).UpateFieldFromSetting(true);

            ((mutAppProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutAppProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            
            ((mutAppProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectFW).MetaChannel);
            ((mutAppProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectAT).MetaChannel);
            // Time slot durations are recomputed while frame writing is still blocked.
            AutoAdjustTimeSlotsDuration(true);
            
            // Each manager is released under the same RAW-present condition used when blocking.
            ReleaseWriteFrames(((mutAppProject)focal_law.ProjectFW).ReconstructerManager);
            if (focal_law.ProjectRAW != null) ReleaseWriteFrames(((mutAppProject)focal_law.ProjectRAW).ReconstructerManager);
            ReleaseWriteFrames(((mutAppProject)focal_law.ProjectAT).ReconstructerManager);

            // NONE is passed as the change kind after the prescaler update.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.NONE);
        }
    }
}
