/*
 * Applies user edits of an FTT2 module's receive and pulse settings to the hardware setting
 * objects and keeps the acquisition views in step with them. Most public methods return early
 * unless the channel's setting is an FTT2 one, clamp the edited values into range, call the
 * setting's Program method, and then rebuild the FW and AT channel fields, DAC curves, frame
 * definitions and reconstructors. Work that rebuilds frames is wrapped in BlockWriteFrames and
 * ReleaseWriteFrames pairs. Each path ends by raising OnActivePhysicalChannelPropertiesChanged
 * with the kind of change, so listeners refresh after the hardware and views agree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.Analysis.Math;
using NationalInstruments.UI;
using System.Drawing.Text;
using ivF1.LogicalSignals.Interfaces;
using ivKernel;
using ivCommands;
using ivF1Commands;
using mutApplication; 
using mutKernel;
using mutGUIKernel;
using WivF1;
using F1Information;
using ivGUIKernel;

namespace ivF1
{
	public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
	{
        /// <summary>
        /// Reprograms the FTT2 signal mode and everything that depends on it: the polarity of each
        /// gate, the interface-gate polarity, the FW, AT and RAW meta channels, and the channel's
        /// amplitude unit. Acquisition is paused for the whole rebuild.
        /// </summary>
        public void ProgramSettingFTT2SignalMode(ivF1PhysicalChannel channel)
        {
            // Only FTT2 receive settings are handled here, because SettingRX is cast to
            // ivSettingFTT2 just below and any other module type would fail that cast.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            // The acquisition timer and frame writing stay stopped until the very end of the
            // method, where ReleaseWriteFrames and StartTimer undo them. Any new exit path added
            // in between must undo both as well.
            m_acquisition_manager.StopTimer();
            BlockWriteFrames();

            // The mode is sent to the module first. The loop below then sets each gate's polarity
            // from the same SignalMode value.
            setting_FTT2.ProgramSignalMode(setting_FTT2.SignalMode);

            //Stablish Polarity
            for (int i = 0; i < setting_FTT2.Gates.Count; i++)
            {
                // Every mode gives gates BOTH polarity except logarithmic full wave, which gives
                // POSITIVE. For example, switching from RF to logarithmic full wave turns every
                // gate to positive-only.
                switch (setting_FTT2.SignalMode)
                {
                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                    default:
                        setting_FTT2.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                        break;

                }
                // Only enabled gates are sent to the module. A disabled gate keeps the new
                // polarity in the setting and gets it on the hardware the next time it is
                // programmed.
                if (setting_FTT2.Gates[i].Enable)
                {
                    setting_FTT2.Program(setting_FTT2.Gates[i]);
                }
            }

            // Runs after the gate loop, so the interface gate is checked against the mode that has
            // just been programmed.
            setting_FTT2.CheckInterfacePolarityAccordingSignalMode();

            // Prepare metachannels
            if (OneFilePerChannel == false)
            {
                ((mutProject)focal_law.ProjectFW).MetaChannel.ChannelsRemove(focal_law.ChannelFW);
                ((mutProject)focal_law.ProjectAT).MetaChannel.ChannelsRemove(focal_law.ChannelAT);
                ((mutProject)focal_law.ProjectRAW).MetaChannel.ChannelsRemove(focal_law.ChannelRAW);

                // With shared files, the focal law's FW, AT and RAW channels are first detached
                // from their current meta channels. A project whose meta channel is now empty is
                // dropped from AcquisitionProjects. Otherwise its frame definition and
                // reconstructor are refreshed for the channels that remain.
                if (((mutProject)focal_law.ProjectFW).MetaChannel.ChannelsCount() <= 0)
                {
                    m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectFW);
                }
                else
                {
                    ((mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                    ((mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectFW).MetaChannel);
                }

                // Same detach rule for the AT project: drop it if empty, otherwise refresh it for
                // its remaining channels.
                if (((mutProject)focal_law.ProjectAT).MetaChannel.ChannelsCount() <= 0)
                {
                    m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectAT);
                }
                else
                {
                    ((mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                    ((mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectAT).MetaChannel);
                }

                // Same detach rule for the RAW project.
                if (((mutProject)focal_law.ProjectRAW).MetaChannel.ChannelsCount() <= 0)
                {
                    m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectRAW);
                }
                else
                {
                    ((mutProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                    ((mutProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectRAW).MetaChannel);
                }

                // Chooses the FPR8 signal-mode value that is passed to RegisterNewMetachannel for
                // all three new meta channels.
                WF1_FPR8_SIGNAL_MODE val;

                // Each FTT2 mode maps to the FPR8 value listed in its case. For example, RF gives
                // the FPR8 true-envelope value. Logarithmic true envelope and any unlisted mode
                // both give the FPR8 logarithmic true-envelope value.
                switch (setting_FTT2.SignalMode)
                {
                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                        break;

                    case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                        break;

                    default:
                        val = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                        break;
                }

                // One new meta channel is registered per technique (FW, AT, RAW). All three use
                // the PRF1 validation flag and the mapped mode.
                ivF1MetaChannel focal_law_meta_channel_fw = RegisterNewMetachannel(TechniqueType.FW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, val);
                ivF1MetaChannel focal_law_meta_channel_at = RegisterNewMetachannel(TechniqueType.AT, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, val);
                ivF1MetaChannel focal_law_meta_channel_raw = RegisterNewMetachannel(TechniqueType.RAW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, val);

                // The focal law moves to the projects of the new meta channels before
                // UpdateChannelsProjects runs, so the channel picks up these projects rather than
                // the detached ones.
                focal_law.ProjectFW = (mutAppProject)focal_law_meta_channel_fw.Project;
                focal_law.ProjectAT = (mutAppProject)focal_law_meta_channel_at.Project;
                focal_law.ProjectRAW = (mutAppProject)focal_law_meta_channel_raw.Project;

                // Called after the projects are reassigned and before the channels are added to
                // the new meta channels. Keep this order when adding steps.
                channel.UpdateChannelsProjects();

                // Re-attaches the same channel objects that were removed above, now to the newly
                // registered meta channels.
                focal_law_meta_channel_fw.ChannelsAdd(focal_law.ChannelFW);
                focal_law_meta_channel_at.ChannelsAdd(focal_law.ChannelAT);
                focal_law_meta_channel_raw.ChannelsAdd(focal_law.ChannelRAW);

                // The setting keeps these meta channels and channels. The interface-gate and
                // A-scan methods below reach the channels through setting_FTT2, not through the
                // focal law.
                setting_FTT2.MetachannelFW = focal_law_meta_channel_fw;
                setting_FTT2.MetachannelAT = focal_law_meta_channel_at;
                setting_FTT2.MetachannelRAW = focal_law_meta_channel_raw;

                setting_FTT2.ChannelFW = focal_law.ChannelFW;
                setting_FTT2.ChannelAT = focal_law.ChannelAT;
                setting_FTT2.ChannelRAW = focal_law.ChannelRAW;

                ((ivF1Channel)setting_FTT2.ChannelFW).UpateFieldFromSetting(true);
                ((ivF1Channel)setting_FTT2.ChannelAT).UpateFieldFromSetting(true);
                ((ivF1Channel)setting_FTT2.ChannelRAW).UpateFieldFromSetting(true);

                ((mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

                // Here a project without a reconstructor is skipped. The same call elsewhere in
                // this method and in the other methods is made without a null check.
                if (((mutProject)focal_law.ProjectFW).ReconstructerManager != null)
                {
                    ((mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectFW).MetaChannel);
                }
                if (((mutProject)focal_law.ProjectAT).ReconstructerManager != null)
                {
                    ((mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectAT).MetaChannel);
                }
                if (((mutProject)focal_law.ProjectRAW).ReconstructerManager != null)
                {
                    ((mutProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectRAW).MetaChannel);
                }

                // Committed only after all three meta channels have been built, filled and
                // refreshed.
                m_acquisition_manager.CommitNewMetachannels();
            }
            else
            {
                ((ivF1Channel)(setting_FTT2.ChannelFW)).UpateFieldFromSetting(true);
                ((ivF1Channel)(setting_FTT2.ChannelAT)).UpateFieldFromSetting(true);
                ((ivF1Channel)(setting_FTT2.ChannelRAW)).UpateFieldFromSetting(true);

                ((mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

                ((mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectFW).MetaChannel);
                ((mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectAT).MetaChannel);
                ((mutProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectRAW).MetaChannel);
            }

            // True envelope and RF use amplitude unit index 1 of the planning's measure units.
            // Every other mode uses index 2.
            switch (setting_FTT2.SignalMode)
            {
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                    channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[1];
                    break;

                default:
                    channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
                    break;
            };

            // Frames are released before the change event is raised. The channel is made active
            // again and the timer restarted only after that event.
            ReleaseWriteFrames();

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_UNDERSAMPLIG, 0);
            m_acquisition_manager.ActivePhysicalChannel(channel);
            m_acquisition_manager.StartTimer();

        }


        /// <summary>
        /// Clamps the interface gate to the module's limits, reprograms it, and rebuilds the FW and
        /// AT views. Frame writing is blocked only on the FW and AT reconstructors.
        /// </summary>
        public void ProgramSettingFTT2InterfaceGate(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            // The RAW project is not blocked or refreshed by this method.
            BlockWriteFrames(((mutProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutProject)focal_law.ProjectAT).ReconstructerManager);

            // Clamps Start to 0..999999, End to 1..1000000 and Threshold to 0..100. For example,
            // Start -5 becomes 0, End 0 becomes 1 and Threshold 150 becomes 100. Start and End are
            // clamped independently, so Start is not forced below End.
            if (setting_FTT2.InterfaceGate.Start < 0)
            {
                setting_FTT2.InterfaceGate.Start = 0;
            }
            if (setting_FTT2.InterfaceGate.Start > 999999)
            {
                setting_FTT2.InterfaceGate.Start = 999999;
            }
            if (setting_FTT2.InterfaceGate.End < 1)
            {
                setting_FTT2.InterfaceGate.End = 1;
            }
            if (setting_FTT2.InterfaceGate.End > 1000000)
            {
                setting_FTT2.InterfaceGate.End = 1000000;
            }
            if (setting_FTT2.InterfaceGate.Threshold < 0)
            {
                setting_FTT2.InterfaceGate.Threshold = 0;
            }
            if (setting_FTT2.InterfaceGate.Threshold > 100)
            {
                setting_FTT2.InterfaceGate.Threshold = 100;
            }

            // The interface polarity is checked again against the current signal mode after the
            // clamping.
            setting_FTT2.CheckInterfacePolarityAccordingSignalMode();

            // Marks the hardware interface gate as acknowledged before the focal law recomputes
            // its interface gate. Time-slot durations are then readjusted.
            channel.HWInterfaceGateDetectedACK = true;
            focal_law.UpdateInterfaceGate();
            AutoAdjustTimeSlotsDuration(true);

            ((ivF1Channel)(setting_FTT2.ChannelFW)).UpateFieldFromSetting(true);
            ((ivF1Channel)(setting_FTT2.ChannelAT)).UpateFieldFromSetting(true);

            ((ivF1Channel)(setting_FTT2.ChannelFW)).UpdateDAC();
            ((ivF1Channel)(setting_FTT2.ChannelAT)).UpdateDAC();

            ((mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectFW).MetaChannel);
            ((mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectAT).MetaChannel);

            // Released only after the channel fields, DAC curves and reconstructors have been
            // updated.
            ReleaseWriteFrames(((mutProject)focal_law.ProjectFW).ReconstructerManager);
            ReleaseWriteFrames(((mutProject)focal_law.ProjectAT).ReconstructerManager);

            // Listeners are told about a gate change.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_GATE, 0);
        }

        /// <summary>
        /// Clamps the pulse width to 50..10000, rounds it down to the pulser's step, and programs
        /// it. This acts on the transmit setting, not the receive one.
        /// </summary>
        public void ProgramSettingFTT2PulseWidth(ivF1PhysicalChannel channel)
        {
            // Checks SettingTX, because the pulse width belongs to the transmit side. SettingTX is
            // cast to ivSettingFTT2 and its F1Module to ivFTT2.
            if (channel.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }

            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingTX;
            // Beam-forming pulser mode needs widths in steps of 5. Every other mode accepts any
            // whole value (step 1).
            uint step_Mask = (uint)(((channel.SettingTX.F1Module as ivFTT2).PulserMode == WF1_PULSE_MODE._WF1_PULSE_MODE_BEAM_FORMING) ? 5 : 1);

            // Both limits are multiples of 5, so rounding down to the step afterwards never leaves
            // the range.
            uint minimum_width = (uint)50;
            uint maximum_width = (uint)10000;

            if (setting_FTT2.PulseWidth < minimum_width)
            {
                setting_FTT2.PulseWidth = minimum_width;
            }

            if (setting_FTT2.PulseWidth > maximum_width)
            {
                setting_FTT2.PulseWidth = maximum_width;
            }

            // Rounds down to the step. For example, 1234 in beam-forming mode gives 1234 % 5 = 4,
            // so 1230 is stored. With step 1 the remainder is always 0.
            if (setting_FTT2.PulseWidth % step_Mask != 0)
            {
                setting_FTT2.PulseWidth -= (setting_FTT2.PulseWidth % step_Mask);
            }

            // The clamped and rounded value is written back to the setting before it is
            // programmed, so the UI reads back what the module received.
            setting_FTT2.ProgramPulseWidth(setting_FTT2.PulseWidth);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_PULSE, 0);
        }

        /// <summary>
        /// Appends a DAC point. The point is passed by ref so the caller sees the time and gain
        /// filled in when they were chosen automatically.
        /// </summary>
        public void ProgramSettingFTT2NewDACPoint(ivF1PhysicalChannel channel, ref WDACFPR8_POINT point)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            // The DAC holds at most 16 points. Further additions are ignored without a change
            // event.
            if (setting_FTT2.DAC.PointsNumber == 16)
            {
                return;
            }


            // A time of 0 asks for automatic placement after the existing points.
            if (point.Time == 0)
            {
                if (setting_FTT2.DAC.PointsNumber == 0)
                {
                    // The first point goes at time 12 with gain 0. Time 12 is the lowest time
                    // VerifyDACPoint accepts for a first point.
                    point.Time = 12;
                    point.Gain = 0;
                }
                else
                {
                    // Later points copy the last point's gain and sit 50 after it.
                    WDACFPR8_POINT last_point = setting_FTT2.DAC.GetPoint(setting_FTT2.DAC.PointsNumber - 1);

                    point.Time = last_point.Time + 50;
                    // Caps the automatic time. For example, a last point at 1048550 gives 1048600,
                    // which is cut to 1048574.
                    if (point.Time > 1048574)
                    {
                        point.Time = 1048574;
                    }

                    point.Gain = last_point.Gain;
                }
            }

            // AddPoint receives the setting as well. The whole DAC table is then programmed, not
            // just the new point.
            setting_FTT2.DAC.AddPoint(point, setting_FTT2);
            setting_FTT2.Program(setting_FTT2.DAC);

            // FW and AT channels may be null here and are skipped if so. Only the DAC curves of
            // existing channels are redrawn.
            if (focal_law.ChannelFW != null)
            {
                focal_law.ChannelFW.UpdateDAC();
            }
            if (focal_law.ChannelAT != null)
            {
                focal_law.ChannelAT.UpdateDAC();
            }


            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_DAC, 0);
        }

        /// <summary>
        /// Replaces one DAC point after checking it against its neighbours. Returns false for
        /// non-FTT2 channels or a rejected point, and true once the point is stored and programmed.
        /// </summary>
        public bool ProgramSettingFTT2EditDACPoint(ivF1PhysicalChannel channel, uint point_index, ref WDACFPR8_POINT point)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return false;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            // On rejection the DAC is left unchanged, but the curves are still redrawn and the
            // change event raised, so views show the stored points again instead of the edited
            // value.
            if (!VerifyDACPoint(point_index, point, setting_FTT2))
            {
                if (focal_law.ChannelFW != null)
                {
                    focal_law.ChannelFW.UpdateDAC();
                }
                if (focal_law.ChannelAT != null)
                {
                    focal_law.ChannelAT.UpdateDAC();
                }

                OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_DAC, 0);

                return false;
            }

            // Only a verified point reaches SetPoint, so the table stays strictly increasing in
            // time.
            setting_FTT2.DAC.SetPoint(point_index, point, setting_FTT2);
            setting_FTT2.Program(setting_FTT2.DAC);

            if (focal_law.ChannelFW != null)
            {
                focal_law.ChannelFW.UpdateDAC();
            }
            if (focal_law.ChannelAT != null)
            {
                focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_DAC, 0);

            // Success after the point is stored, the DAC programmed and the views refreshed.
            return true;
        }

        /// <summary>
        /// Accepts a new time for the point at point_index only if it keeps the DAC times strictly
        /// ordered between the neighbouring points. A point with no previous neighbour must be at
        /// 12 or later. A point with no next neighbour must be at 1000000 or earlier.
        /// </summary>
        private bool VerifyDACPoint(uint point_index, WDACFPR8_POINT point, ivSettingFTT2 setting_rx)
        {
            // Obtener punto anterior
            WDACFPR8_POINT point_min = null;
            // Index 0 has no previous point.
            if (point_index > 0)
            {
                point_min = setting_rx.DAC.GetPoint(point_index - 1);
            }

            // Obtener punto posterior
            WDACFPR8_POINT point_max = null;
            // The last index has no next point.
            if (point_index < setting_rx.DAC.PointsNumber - 1)
            {
                point_max = setting_rx.DAC.GetPoint(point_index + 1);
            }

            // Check rango
            if (point_min == null && point.Time < 12)
            {
                // Rejects a first point earlier than 12. For example, time 5 at index 0 fails.
                return false;
            }

            // Rejects a last point later than 1000000. This limit is lower than the 1048574 cap
            // used when a point is placed automatically.
            if (point_max == null && point.Time > 1000000)
            {
                return false;
            }

            // Verificar que se encuetra despues del punto anterior y antes del posterior
            if (point_min != null && point_max != null)
            {
                // Between two neighbours the time must be strictly between them. With neighbours
                // at 100 and 200, 150 passes, but 100 or 200 fail.
                if (point.Time <= point_min.Time || point.Time >= point_max.Time)
                {
                    return false;
                }
            }

            // Verificar que se encuetra despues del punto anterior
            if (point_min != null && point_max == null && point.Time <= point_min.Time)
            {
                // The last point must come strictly after the previous one.
                return false;
            }

            // Verificar que se encuetra antes del punto posterior
            if (point_min == null && point_max != null && point.Time >= point_max.Time)
            {
                // The first point must come strictly before the next one.
                return false;
            }

            // Passes when every check that applies is met. A point that is the only one only needs
            // a time in 12..1000000.
            return true;
        }

        /// <summary>
        /// Programs the DAC table as it is now in the setting, so a change to its enable state
        /// reaches the module, and redraws the FW and AT curves.
        /// </summary>
        public void ProgramSettingFTT2DACEnable(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            // Sends the whole DAC block. No clamping is done here.
            setting_FTT2.Program(setting_FTT2.DAC);

            if (focal_law.ChannelFW != null)
            {
                focal_law.ChannelFW.UpdateDAC();
            }
            if (focal_law.ChannelAT != null)
            {
                focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_DAC, 0);
        }

        /// <summary>
        /// Programs the A-scan window and post-trigger and rebuilds the FW and AT views inside a
        /// frame-write block. There is no module-type check in this method; SettingRX is cast to
        /// ivSettingFTT2 directly.
        /// </summary>
        private void ProgramASCANSettingFTT2(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            BlockWriteFrames(((mutProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutProject)focal_law.ProjectAT).ReconstructerManager);

            // Keeps the window at least one sample long. For example, Start 500 and End 400 give
            // End 501.
            if (setting_FTT2.AcqASCAN.Start >= setting_FTT2.AcqASCAN.End)
            {
                setting_FTT2.AcqASCAN.End = setting_FTT2.AcqASCAN.Start + 1;
            }

            // The A-scan window is programmed before the post-trigger.
            setting_FTT2.Program(setting_FTT2.AcqASCAN);
            setting_FTT2.ProgramPostTrigger(setting_FTT2.PostTrigger);


            ((ivF1Channel)(setting_FTT2.ChannelFW)).UpateFieldFromSetting(true);
            ((ivF1Channel)(setting_FTT2.ChannelAT)).UpateFieldFromSetting(true);

            ((ivF1Channel)(setting_FTT2.ChannelFW)).UpdateDAC();
            ((ivF1Channel)(setting_FTT2.ChannelAT)).UpdateDAC();

            ((mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

            ((mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectAT).MetaChannel);
            ((mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectFW).MetaChannel);

            // Time-slot durations are adjusted after the views are rebuilt and before the frame
            // writers are released.
            AutoAdjustTimeSlotsDuration(true);

            ReleaseWriteFrames(((mutProject)focal_law.ProjectAT).ReconstructerManager);
            ReleaseWriteFrames(((mutProject)focal_law.ProjectFW).ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_ASCAN, 0);
        }

            /// <summary>
            /// Copies high-level AT gate number gate_programming into FTT2 gate settings in
            /// samples, clamps them and programs them. It then writes the values the module
            /// actually uses back to the high-level gate and mirrors them onto the FW gate. The
            /// same index is used for the high-level gates and setting_FTT2.Gates.
            /// </summary>
            private void ProgramSettingFTT2Gate(int gate_programming, ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }


            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            mutGate AT_high_level_gate = ((mutChannel)(focal_law.ChannelAT)).GatesHW(gate_programming);

            // High-level gates are in sound path. The module gates are in samples of the AT
            // channel.
            double gate_start = focal_law.ChannelAT.SoundPathToSample(AT_high_level_gate.Start);
            double gate_end = focal_law.ChannelAT.SoundPathToSample(AT_high_level_gate.End);

            // Without an interface gate, the gate positions are shifted back by the post-trigger
            // scaled by the AT to RAW sampling-frequency ratio. For example, a post-trigger of 100
            // and a ratio of 2 subtract 200 samples.
            if (!setting_FTT2.InterfaceGate.Enable)
            {
                gate_start -= setting_FTT2.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / focal_law.ChannelRAW.DigitalizationFrequency);
                gate_end -= setting_FTT2.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / focal_law.ChannelRAW.DigitalizationFrequency);
            }

            ivF1Gate at_gate = setting_FTT2.Gates[gate_programming];


            at_gate.Enable = AT_high_level_gate.EnableHW;
            // Rounds up, floors at 0, then converts to uint. For example, 10.1 gives 11, and -3.2
            // gives -3, which becomes 0.
            at_gate.Start = (uint)Math.Max(0.0, Math.Ceiling(gate_start));
            at_gate.End = (uint)Math.Max(0.0, Math.Ceiling(gate_end));
            // High-level echoes count from 1 and the module counts from 0. For example, 3 echoes
            // are stored as 2.
            at_gate.NumberOfEchoes = AT_high_level_gate.EchoesNumber - 1;

            // Positive and both polarities take the upper threshold. Negative takes the magnitude
            // of the lower one; for example, -20.4 rounds up to -20 and is stored as 20.
            switch (at_gate.Polarity)
            {
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                    at_gate.Threshold = (uint)Math.Ceiling(AT_high_level_gate.UpperThreshold);
                    break;

                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                    at_gate.Threshold = (uint)Math.Abs(Math.Ceiling(AT_high_level_gate.LowerThreshold));
                    break;

                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                    at_gate.Threshold = (uint)Math.Ceiling(AT_high_level_gate.UpperThreshold);
                    break;

                default:
                    at_gate.Threshold = (uint)Math.Ceiling(AT_high_level_gate.UpperThreshold);
                    break;
            }

            // Limits the echo count to 0..8.
            if (at_gate.NumberOfEchoes > 8)
            {
                at_gate.NumberOfEchoes = 8;
            }
            if (at_gate.NumberOfEchoes < 0)
            {
                at_gate.NumberOfEchoes = 0;
            }
            if (at_gate.Start < 0)
            {
                at_gate.Start = 0;
            }
            // Start is capped at 32766 and End at 32767. A gate whose Start ends up after End is
            // disabled rather than swapped. For example, Start 200 and End 100 leave the gate off.
            if (at_gate.Start > 32766)
            {
                at_gate.Start = 32766;
            }
            if (at_gate.End > 32767)
            {
                at_gate.End = 32767;
            }
            if (at_gate.Start > at_gate.End)
            {
                at_gate.Enable = false;
            }
            // The threshold is kept in 1..100, so a zero threshold becomes 1.
            if (at_gate.Threshold <= 0)
            {
                at_gate.Threshold = 1;
            }
            if (at_gate.Threshold > 100)
            {
                at_gate.Threshold = 100;
            }

            // Programs the gate after all clamping, so the module never sees out-of-range values.
            setting_FTT2.Program(setting_FTT2.Gates[gate_programming]);

            // Despite its name, this is the AT channel's high-level gate for the same index, the
            // one the values were read from.
            mutGate RAW_high_level_gate = ((mutChannel)(focal_law.ChannelAT)).GatesHW(gate_programming);

            // The high-level gates are rebuilt from the clamped and rounded values, so the display
            // shows what the module actually uses. The post-trigger shift taken off above (none
            // with the interface gate on) is added back.
            double post_trigger_shift = setting_FTT2.InterfaceGate.Enable ? 0 : setting_FTT2.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / focal_law.ChannelRAW.DigitalizationFrequency);
            // The sample positions are turned back into sound path, so rounding and clamping show
            // up in the displayed gate.
            gate_start = focal_law.ChannelAT.SampleToSoundPath(at_gate.Start + post_trigger_shift);
            gate_end = focal_law.ChannelAT.SampleToSoundPath(at_gate.End + post_trigger_shift);

            // The enable flag may have been turned off by the Start/End check above. The echo
            // count goes back to being counted from 1.
            RAW_high_level_gate.EnableHW = at_gate.Enable;
            RAW_high_level_gate.EchoesNumber = at_gate.NumberOfEchoes + 1;
            RAW_high_level_gate.Start = gate_start;
            RAW_high_level_gate.End = gate_end;
            // Positive polarity mirrors the threshold as a negative lower bound, negative polarity
            // clears the upper one, and both polarities clear the lower one.
            switch (at_gate.Polarity)
            {
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                    RAW_high_level_gate.UpperThreshold = at_gate.Threshold;
                    RAW_high_level_gate.LowerThreshold = (double)(-at_gate.Threshold);
                    RAW_high_level_gate.Polarity = mutGate.PolarityType.POSITIVE;
                    break;

                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                    RAW_high_level_gate.UpperThreshold = 0;
                    RAW_high_level_gate.LowerThreshold = (double)(-at_gate.Threshold);
                    RAW_high_level_gate.Polarity = mutGate.PolarityType.NEGATIVE;
                    break;

                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                    RAW_high_level_gate.UpperThreshold = at_gate.Threshold;
                    RAW_high_level_gate.LowerThreshold = 0;
                    RAW_high_level_gate.Polarity = mutGate.PolarityType.BOTH;
                    break;
            }

            // The FW gate copies every field from the AT gate, including EnableSW, which this
            // method does not change.
            if (focal_law.ChannelFW != null)
            {
                mutGate FW_high_level_gate = ((mutChannel)(focal_law.ChannelFW)).GatesHW(gate_programming);
                FW_high_level_gate.EnableHW = RAW_high_level_gate.EnableHW;
                FW_high_level_gate.EnableSW = RAW_high_level_gate.EnableSW;
                FW_high_level_gate.EchoesNumber = RAW_high_level_gate.EchoesNumber;
                FW_high_level_gate.Start = RAW_high_level_gate.Start;
                FW_high_level_gate.End = RAW_high_level_gate.End;
                FW_high_level_gate.UpperThreshold = RAW_high_level_gate.UpperThreshold;
                FW_high_level_gate.LowerThreshold = RAW_high_level_gate.LowerThreshold;
                FW_high_level_gate.Polarity = RAW_high_level_gate.Polarity;
            }
        }

        /// <summary>
        /// Clamps and programs the FTT2 iterative filter, then sizes the time slot's repetitions to
        /// the longest enabled filter among every setting in that slot.
        /// </summary>
        public void ProgramSettingFTT2IterativeFilter(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            BlockWriteFrames(((mutProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutProject)focal_law.ProjectAT).ReconstructerManager);

            // The order is kept in 2..16 only while the filter is enabled. A disabled filter's
            // order is left as it is.
            if (setting_FTT2.IterativeFilter.Enable)
            {
                if (setting_FTT2.IterativeFilter.Order < 2)
                {
                    setting_FTT2.IterativeFilter.Order = 2;
                }
                if (setting_FTT2.IterativeFilter.Order > 16)
                {
                    setting_FTT2.IterativeFilter.Order = 16;
                }
            }

            setting_FTT2.Program(setting_FTT2.IterativeFilter);

            // Highest Order - 1 among enabled filters in the slot. It stays 0 if none is enabled.
            uint max_line_iterative_filter_repetition = 0;
            foreach (ivSetting setting in setting_FTT2.TimeSlot.Settings)
            {
                // FPR8, FPR8A, FTT2, FPRHF1 and FPA128M settings are checked. Other module types
                // do not count.
                switch (setting.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        if (((ivSettingFPR8)setting).IterativeFilter.Enable && max_line_iterative_filter_repetition < ((ivSettingFPR8)setting).IterativeFilter.Order - 1)
                        {
                            max_line_iterative_filter_repetition = ((ivSettingFPR8)setting).IterativeFilter.Order - 1;
                        }
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        if (((ivSettingFPR8A)setting).IterativeFilter.Enable && max_line_iterative_filter_repetition < ((ivSettingFPR8A)setting).IterativeFilter.Order - 1)
                        {
                            max_line_iterative_filter_repetition = ((ivSettingFPR8A)setting).IterativeFilter.Order - 1;
                        }
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        if (((ivSettingFTT2)setting).IterativeFilter.Enable && max_line_iterative_filter_repetition < ((ivSettingFTT2)setting).IterativeFilter.Order - 1)
                        {
                            max_line_iterative_filter_repetition = ((ivSettingFTT2)setting).IterativeFilter.Order - 1;
                        }
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        if (((ivSettingFPRHF1)setting).IterativeFilter.Enable && max_line_iterative_filter_repetition < ((ivSettingFPRHF1)setting).IterativeFilter.Order - 1)
                        {
                            max_line_iterative_filter_repetition = ((ivSettingFPRHF1)setting).IterativeFilter.Order - 1;
                        }
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        if (((ivSettingFPA128M)setting).IterativeFilter.Enable && max_line_iterative_filter_repetition < ((ivSettingFPA128M)setting).IterativeFilter.Order - 1)
                        {
                            max_line_iterative_filter_repetition = ((ivSettingFPA128M)setting).IterativeFilter.Order - 1;
                        }
                        break;
                }
            }
            // Repetitions only grow when several settings share the slot. For example, orders 4
            // and 9 give 8, which raises 3 repetitions to 8.
            if (max_line_iterative_filter_repetition > setting_FTT2.TimeSlot.Repetitions)
            {
                setting_FTT2.TimeSlot.Repetitions = (int)max_line_iterative_filter_repetition;
            }
            else if (setting_FTT2.TimeSlot.Settings.Count == 1)
            {
                // When this setting is alone in the slot, the repetitions are set to exactly the
                // needed value, which can lower them, down to 0 with the filter off.
                setting_FTT2.TimeSlot.Repetitions = (int)max_line_iterative_filter_repetition;
            }

            // Slot durations follow the new repetition count.
            AutoAdjustTimeSlotsDuration(true);

            ReleaseWriteFrames(((mutProject)focal_law.ProjectAT).ReconstructerManager);
            ReleaseWriteFrames(((mutProject)focal_law.ProjectFW).ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_PULSE, 0);
        }

        /// <summary>
        /// Programs the DAC and copies its reference level into the FW and AT channels' DAC views.
        /// Returns false only when the channel is not FTT2.
        /// </summary>
        public bool ProgramSettingFTT2DACReference(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return false;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            setting_FTT2.Program(setting_FTT2.DAC);

            // The reference level is mirrored into each existing channel's DACHW before UpdateDAC
            // redraws the curve from it.
            if (focal_law.ChannelFW != null) focal_law.ChannelFW.DACHW.ReferenceLevelLinear = setting_FTT2.DAC.ReferenceLevel;
            if (focal_law.ChannelAT != null) focal_law.ChannelAT.DACHW.ReferenceLevelLinear = setting_FTT2.DAC.ReferenceLevel;

            if (focal_law.ChannelFW != null)
            {
                focal_law.ChannelFW.UpdateDAC();
            }
            if (focal_law.ChannelAT != null)
            {
                focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_DAC, 0);

            return true;
        }

        /// <summary>
        /// Programs the DAC and copies its mode into the FW and AT channels' DAC views. Returns
        /// false only when the channel is not FTT2.
        /// </summary>
        public bool ProgramSettingFTT2DACMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
            {
                return false;
            }

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)channel.SettingRX;

            setting_FTT2.Program(setting_FTT2.DAC);

            // The mode is mirrored into DACHW as a uint before the curves are redrawn.
            if (focal_law.ChannelFW != null) focal_law.ChannelFW.DACHW.Mode = (uint)setting_FTT2.DAC.Mode;
            if (focal_law.ChannelAT != null) focal_law.ChannelAT.DACHW.Mode = (uint)setting_FTT2.DAC.Mode;

            if (focal_law.ChannelFW != null)
            {
                focal_law.ChannelFW.UpdateDAC();
            }
            if (focal_law.ChannelAT != null)
            {
                focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.CHANGES_DAC, 0);

            return true;
        }

    }
}
