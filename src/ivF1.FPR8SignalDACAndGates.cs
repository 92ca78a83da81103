/*
 * Validates and programs the FPR8 receiver and transmitter settings of a physical channel, then
 * brings the software-side channels, meta-channels and gates into line with what was written to
 * the module. Each entry point first checks that the relevant setting is an FPR8 module and
 * returns quietly if it is not; ProgramASCANSettingFPR8 is the one exception. It then clamps the
 * user values into fixed ranges and calls the setting's Program methods. Next it refreshes the FW
 * and AT channels: DAC curves, field configuration, frame definitions, reconstructers and
 * time-slot durations. Last, it raises OnActivePhysicalChannelPropertiesChanged with a change
 * category. Methods that alter frame layout wrap their work in
 * BlockWriteFrames/ReleaseWriteFrames. The signal-mode change also stops and restarts the
 * acquisition manager's timer. All of them work on the channel's active focal law, its FW, AT and
 * RAW channels and projects, and the shared acquisition manager.
 */
using ivF1.LogicalSignals.Interfaces;
using ivKernel;
using mutKernel;
using WivF1;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mutApplication;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
#region PhysicalSignal methods overloding (FPR8)

        /// <summary>
        /// FPR8 setting signal mode
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8SignalMode(ivF1PhysicalChannel channel)
        {
            // A non-FPR8 receiver makes this a silent no-op: nothing is programmed, no frames are
            // blocked and no change event is raised.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The timer is stopped and frame writing is blocked for the whole reconfiguration,
            // because meta-channels can be replaced below. Both are undone at the end, in reverse
            // order.
            m_acquisition_manager.StopTimer();
            BlockWriteFrames();

            // Program signal mode
            setting_rx.ProgramSignalMode((object)setting_rx.SignalMode);

            // Only the logarithmic mode has a side effect here. The IIR filter is switched off and
            // rewritten, and only when it was on, so an already-off filter causes no extra write.
            // All other modes leave the IIR filter as it is.
            switch (setting_rx.SignalMode)
            {
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                    // Force IIR filter to OFF
                    if (setting_rx.IIRFilter.Enable == true)
                    {
                        setting_rx.IIRFilter.Enable = false;
                        setting_rx.Program(setting_rx.IIRFilter);
                    }
                    break;
            }

            // Gate polarity according to signal mode
            for (int gate = 0; gate < setting_rx.Gates.Count; gate++)
            {
                // Every mode, and the default, gives positive gate polarity except
                // rectified-negative, which gives negative. Switching to rectified-negative
                // therefore flips each gate to negative, and switching back restores positive.
                switch (setting_rx.SignalMode)
                {
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;;
                        break;
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;;
                        break;
                    default:
                        setting_rx.Gates[gate].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;;
                        break;
                }

                // The new polarity is stored on all gates, but only enabled gates are written to
                // hardware now. A disabled gate keeps the polarity in the setting until it is
                // programmed later.
                if (setting_rx.Gates[gate].Enable)
                    setting_rx.Program(setting_rx.Gates[gate]);
            }

            // Apply interface gate according to signal mode
            setting_rx.CheckInterfacePolarityAccordingSignalMode();

            // Contempla la posibilidad de configurar los ficheros de guardado como un fichero por canal.
            if (!OneFilePerChannel)
            {
                // =======> Eliminar las señales de la cadena	
                ((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel.ChannelsRemove(focal_law.ChannelFW);
                ((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel.ChannelsRemove(focal_law.ChannelAT);
                ((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel.ChannelsRemove(focal_law.ChannelRAW);

                // If the Metachannel no longer exists remove this project from acquisition manager
                if (((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel.ChannelsCount() <= 0)
                    m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectFW);
                else
                {
                    ((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                    ((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel);
                }

                // Each of the three projects is handled on its own. If removing this channel
                // leaves the project's meta-channel empty, the project is dropped from the
                // acquisition projects. Otherwise its frame definition and reconstructer are
                // refreshed for the channels that remain.
                if (((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel.ChannelsCount() <= 0)
                    m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectAT);
                else
                {
                    ((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                    ((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel);
                }

                if (((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel.ChannelsCount() <= 0)
                    m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectRAW);
                else
                {
                    ((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                    ((mutKernel.mutProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel);
                }
                // =======> Crear nuevas señales virtuales	
                ivF1MetaChannel metachannel_new_fw = RegisterNewMetachannel(TechniqueType.FW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, setting_rx.SignalMode);
                // A new meta-channel is registered for each technique (FW, AT, RAW), tagged with
                // the current signal mode and the PRF1 validation flag. The channel is then moved
                // into it.
                ivF1MetaChannel metachannel_new_at = RegisterNewMetachannel(TechniqueType.AT, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, setting_rx.SignalMode);
                ivF1MetaChannel metachannel_new_raw = RegisterNewMetachannel(TechniqueType.RAW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, setting_rx.SignalMode);
                // The focal law's project references are switched to the projects owning the new
                // meta-channels. This happens before UpdateChannelsProjects and before the
                // channels are re-added, so both see the new projects.
                focal_law.ProjectFW = (mutApplication.mutAppProject)((mutKernel.mutMetaChannel)metachannel_new_fw).Project;
                focal_law.ProjectAT = (mutApplication.mutAppProject)((mutKernel.mutMetaChannel)metachannel_new_at).Project;
                focal_law.ProjectRAW = (mutApplication.mutAppProject)((mutKernel.mutMetaChannel)metachannel_new_raw).Project;
                // Propagates the focal law's new project references to the physical channel. This
                // is called once, after all three references are switched.
                channel.UpdateChannelsProjects();

                // =======> Ajustar las señales virtuales en la cadena	
				metachannel_new_fw.ChannelsAdd(focal_law.ChannelFW);
                // The channels removed from the old meta-channels above are added to the new ones,
                // which completes the move.
                metachannel_new_at.ChannelsAdd(focal_law.ChannelAT);
                metachannel_new_raw.ChannelsAdd(focal_law.ChannelRAW);

                // Actualizar las referencias a las nuevas señales virtuales
                setting_rx.MetachannelFW = metachannel_new_fw; 
                // The receive setting keeps its own meta-channel references. Repointing them makes
                // later programming through the setting reach the new meta-channels instead of the
                // removed ones.
                setting_rx.MetachannelAT = metachannel_new_at; 
                setting_rx.MetachannelRAW = metachannel_new_raw; 

                // Actualizar las referencias a los canales
                 setting_rx.ChannelFW = focal_law.ChannelFW; 
                 // The setting's channel references are reassigned from the focal law, so both
                 // refer to the same channel objects after the move.
                 setting_rx.ChannelAT = focal_law.ChannelAT; 
                 setting_rx.ChannelRAW = focal_law.ChannelRAW; 

                // Update channel files configuration.
                ((ivF1Channel)setting_rx.ChannelFW).UpateFieldFromSetting(true);
                ((ivF1Channel)setting_rx.ChannelAT).UpateFieldFromSetting(true);
                ((ivF1Channel)setting_rx.ChannelRAW).UpateFieldFromSetting(true);

                // Update Metachannel frame definition

                ((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

                // In this branch each reconstructer refresh is skipped when the project has no
                // reconstructer manager.
                if (((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager != null) ((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel);
                if (((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager != null) ((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel);
                if (((mutKernel.mutProject)focal_law.ProjectRAW).ReconstructerManager != null) ((mutKernel.mutProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel);

                // Commits the three newly registered meta-channels to the acquisition manager in a
                // single call, after all of them are fully set up.
                m_acquisition_manager.CommitNewMetachannels();
            }
            else
            {
                // Update channel files configuration.
                ((ivF1Channel)setting_rx.ChannelFW).UpateFieldFromSetting(true);
                ((ivF1Channel)setting_rx.ChannelAT).UpateFieldFromSetting(true);
                ((ivF1Channel)setting_rx.ChannelRAW).UpateFieldFromSetting(true);

                // Update Metachannel frame definition

                ((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                ((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

                ((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel);
                ((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel);
                ((mutKernel.mutProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectRAW).MetaChannel);
            }		  

            // The three logarithmic modes select amplitude unit 1 from the planning's measure
            // units; every other mode selects unit 2. For example, RF selects unit 2 and
            // logarithmic true-envelope selects unit 1.
            if (setting_rx.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC ||
               setting_rx.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE ||
               setting_rx.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE)
            {
                channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[1];
            }
            else
            {
                channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
            }

            // Frame writing is released before the change event and the timer restart, so
            // listeners and acquisition work with the rebuilt meta-channels.
            ReleaseWriteFrames();
            // Listeners are told the change is of kind Signal. The active channel is then
            // re-announced to the acquisition manager before the timer restarts.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Signal, (0));
            m_acquisition_manager.ActivePhysicalChannel(channel);
            m_acquisition_manager.StartTimer();
        }

        /// <summary>
        /// FPR8 setting for the interface gate
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8InterfaceGate(ivF1PhysicalChannel channel)
        {
            // A non-FPR8 receiver returns without programming anything or raising an event.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;


            // Only the FW and AT reconstructers are blocked here. RAW is left running, since only
            // FW and AT are refreshed below.
            BlockWriteFrames(((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager);

            // Start is clamped to 0..999999, End to 1..1000000 and Threshold to 0..100. For
            // example, Start -5 becomes 0, End 0 becomes 1 and Threshold 140 becomes 100.
            if (setting_rx.InterfaceGate.Start < 0)
            {
                setting_rx.InterfaceGate.Start = 0;
            }

            if (setting_rx.InterfaceGate.Start > 999999)
            {
                setting_rx.InterfaceGate.Start = 999999;
            }

            if (setting_rx.InterfaceGate.End < 1)
            {
                setting_rx.InterfaceGate.End = 1;
            }

            if (setting_rx.InterfaceGate.End > 1000000)
            {
                setting_rx.InterfaceGate.End = 1000000;
            }

            if (setting_rx.InterfaceGate.Threshold < 0)
            {
                setting_rx.InterfaceGate.Threshold = 0;
            }

            if (setting_rx.InterfaceGate.Threshold > 100)
            {
                setting_rx.InterfaceGate.Threshold = 100;
            }

            // Apply interface gate according to signal mode
            setting_rx.CheckInterfacePolarityAccordingSignalMode();

            // Update 'interface detected' signal states
            channel.HWInterfaceGateDetectedACK = true;

            // Update gate values.
            focal_law.UpdateInterfaceGate();

            // Update position
            AutoAdjustTimeSlotsDuration(true);

            // Update channel files configuration.
            ((ivF1Channel)setting_rx.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_rx.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_rx.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting_rx.ChannelAT).UpdateDAC();

            // Update reconstruction
            ((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel);
            ((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel);

            // Releases the same two reconstructers that were blocked at the start, once the
            // meta-channels have been reassigned.
            ReleaseWriteFrames(((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager);
            ReleaseWriteFrames(((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager);

            // Raised after frames are released, with the InterfaceGate change kind, so listeners
            // can tell it from other runtime changes.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.InterfaceGate, (0));

        }		  

        /// <summary>
        /// FPR8 setting gain
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8Gain(ivF1PhysicalChannel channel)
        {
            // Only an FPR8 receiver is programmed; otherwise the method returns without raising an
            // event.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The gain is clamped to 0..800 before it is sent, so a value of 950 is programmed and
            // kept in the setting as 800.
            if (setting_rx.Gain < 0)
            {
                setting_rx.Gain = 0;
            }

            if (setting_rx.Gain > 800)
            {
                setting_rx.Gain = 800;
            }

            // Program gain.
            setting_rx.ProgramGain((object)setting_rx.Gain);

            // Gain needs no frame blocking or channel refresh; listeners only receive a
            // HardwareRuntime change.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareRuntime, (0));
        }		  

       /// <summary>
        /// FPR8 setting pulse width
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8PulseWidth(ivF1PhysicalChannel channel)
        {
            // Pulse width is a transmit property, so the module check and the cast use SettingTX
            // rather than SettingRX.
            if (channel.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivSettingFPR8 setting_tx = (ivSettingFPR8)channel.SettingTX;

            // The pulse width is clamped to 40..500. For example, 20 becomes 40 and 600 becomes
            // 500, and the clamped value stays in the setting.
            if (setting_tx.PulseWidth < 40)
            {
                setting_tx.PulseWidth = 40;
            }

            if (setting_tx.PulseWidth > 500)
            {
                setting_tx.PulseWidth = 500;
            }

            // Writes the clamped width to the module, then notifies listeners with a
            // HardwareRuntime change.
            setting_tx.ProgramPulseWidth((object)setting_tx.PulseWidth);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareRuntime, (0));
        }

        /// <summary>
        /// Set the Mute length for the equipment
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8Mute(ivF1PhysicalChannel channel)
        {
            // Only an FPR8 receiver is programmed; otherwise the method returns silently.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The mute length is clamped to 1..1024, so 0 becomes 1 and 2000 becomes 1024 before
            // the mute block is written.
            if (setting_rx.Mute.Length < 1)
            {
                setting_rx.Mute.Length = 1;
            }

            if (setting_rx.Mute.Length > 1024)
            {
                setting_rx.Mute.Length = 1024;
            }

            setting_rx.Program(setting_rx.Mute);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareRuntime, (0));
        }

        /// <summary>
        /// Program new DAC point.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="point"></param>
        public void ProgramSettingFPR8NewDACPoint(ivF1PhysicalChannel channel, ref WDACFPR8_POINT point)
        {
            // Non-FPR8 receivers return without adding a point.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;


            // The DAC holds at most 16 points. Adding to a full curve returns silently: the point
            // is not stored, nothing is programmed and no event is raised.
            if (setting_rx.DAC.PointsNumber == 16)
            {
                return;
            }

            // A time of 0 asks for automatic placement. The computed time and gain are written
            // back through the ref parameter, so the caller sees the point that was actually
            // added.
            if (point.Time == 0)
            {
                if (setting_rx.DAC.PointsNumber == 0)
                {
                    // The first automatic point is placed at time 12 with gain 0, which matches
                    // the lowest time VerifyDACPoint accepts for a first point.
                    point.Time = 12;
                    point.Gain = 0;
                }
                else
                {
                    // Later automatic points go 50 after the last point and keep its gain. For
                    // example, a last point at time 300 with gain 6 gives a new point at 350 with
                    // gain 6.
                    WDACFPR8_POINT last_point = setting_rx.DAC.GetPoint((uint)(setting_rx.DAC.PointsNumber - 1u));
                    point.Time = last_point.Time + 50;

                    // The automatic time is capped at 1048574, so a last point near the end of the
                    // range cannot push the new one past it.
                    if (point.Time > 1048574)
                    {
                        point.Time = 1048574;
                    }

                    point.Gain = last_point.Gain;
                }
            }

            // The point is added to the setting's DAC and the whole DAC is rewritten to the
            // module, rather than only the new point.
            setting_rx.DAC.AddPoint(point, setting_rx);
            setting_rx.Program(setting_rx.DAC);

            

            // Each derived channel that exists rebuilds its DAC from the setting, so the displayed
            // curve includes the new point.
            if (focal_law.ChannelFW != null) focal_law.ChannelFW.UpdateDAC();
            if (focal_law.ChannelAT != null) focal_law.ChannelAT.UpdateDAC();

            // Listeners receive a HardwareSetting change for DAC edits.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareSetting, (0));
        }

        /// <summary>
        /// Edit DAC point.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="point"></param>
        public bool ProgramSettingFPR8EditDACPoint(ivF1PhysicalChannel channel, uint point_index, ref WDACFPR8_POINT point)
        {
            // Returns false for a non-FPR8 receiver. That is the same result as a rejected point,
            // but this path raises no event.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return false;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // A rejected point leaves the DAC unchanged. The channels still refresh their DAC and
            // the event is still raised, so any view that showed the edited value returns to the
            // stored curve.
            if (VerifyDACPoint(point_index, point, setting_rx) == false)
            {
                if (focal_law.ChannelFW != null) focal_law.ChannelFW.UpdateDAC();
                if (focal_law.ChannelAT != null) focal_law.ChannelAT.UpdateDAC();

                OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareSetting, (0));
                return false;
            }

            // Only a verified point replaces the one at point_index, and the full DAC is then
            // rewritten to the module.
            setting_rx.DAC.SetPoint(point_index, point, setting_rx);
            setting_rx.Program(setting_rx.DAC);

            if (focal_law.ChannelFW != null) focal_law.ChannelFW.UpdateDAC();
            if (focal_law.ChannelAT != null) focal_law.ChannelAT.UpdateDAC();

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareSetting, (0));
            // True means the point was stored and programmed.
            return true;
        }

		/// <summary>
        /// Verify the new DAC point.
        /// </summary>
        /// <param name="point_index"></param>
        /// <param name="point"></param>
        /// <param name="setting_rx"></param>
        private bool VerifyDACPoint(uint point_index, WDACFPR8_POINT point, ivSettingFPR8 setting_rx)
        {
            // The neighbours bound the new time. The previous point exists only when the index is
            // above 0, and the next one only when the index is below the last.
            WDACFPR8_POINT prev_point = null;
            if (point_index > 0)
            {
                prev_point = setting_rx.DAC.GetPoint((uint)(point_index - 1u));
            }

            WDACFPR8_POINT next_point = null;
            if (point_index < setting_rx.DAC.PointsNumber - 1)
            {
                next_point = setting_rx.DAC.GetPoint((uint)(point_index + 1u));
            }

            // With no previous point, the new point is the first and must be at time 12 or later.
            if (prev_point == null && point.Time < 12)
                return false;

            // With no next point, the new point is the last and must not go beyond time 1000000.
            if (next_point == null && point.Time > 1000000)
                return false;

            // Between two neighbours the time must lie strictly inside them. With points at 12,
            // 100 and 200, editing index 1 to 150 passes, while 100 or 200 fails.
            if (prev_point != null && next_point != null)
            {
                if (point.Time <= prev_point.Time || point.Time >= next_point.Time)
                    return false;
            }

            // These two cases keep strict ordering when only one neighbour exists: a last point
            // must come after its predecessor, and a first point before its successor.
            if (prev_point != null && next_point == null && point.Time <= prev_point.Time)
                return false;

            if (prev_point == null && next_point != null && point.Time >= next_point.Time)
                return false;

            // Only the times are checked; the gain is accepted as given.
            return true;
        }

        /// <summary>
        /// Program DAC enable.
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8DACEnable(ivF1PhysicalChannel channel)
        {
            // Only an FPR8 receiver is reprogrammed; otherwise the method returns without an
            // event.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The enable flag is part of the DAC block, so the whole DAC is rewritten and the
            // derived channels rebuild their curves from it.
            setting_rx.Program(setting_rx.DAC);

            if (focal_law.ChannelFW != null) focal_law.ChannelFW.UpdateDAC();
            if (focal_law.ChannelAT != null) focal_law.ChannelAT.UpdateDAC();

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareSetting, (0));
        }

        /// <summary>
        /// Program the settings modified by the A-Scan panel.
        /// </summary>
        /// <param name="channel"></param>
        private void ProgramASCANSettingFPR8(ivF1PhysicalChannel channel)
        {
            // This method has no module check, unlike the public methods. The direct cast throws
            // InvalidCastException if the receive setting is not an ivSettingFPR8, so callers must
            // only use it for FPR8 channels.
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The FW and AT reconstructers are blocked while the A-scan window and the frame
            // definitions change, and are released at the end.
            BlockWriteFrames(((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager);

            // Correct property values.
            if (setting_rx.AcqASCAN.Start >= setting_rx.AcqASCAN.End)
            {
                // An empty or inverted window is repaired by placing End one sample after Start.
                // For example, Start 500 and End 400 becomes End 501.
                setting_rx.AcqASCAN.End = (uint)(setting_rx.AcqASCAN.Start + 1);
            }

            // The A-scan window is programmed before the post-trigger, and both are written before
            // the channels and frame definitions are rebuilt from the setting.
            setting_rx.Program(setting_rx.AcqASCAN);
            setting_rx.ProgramPostTrigger((object)setting_rx.PostTrigger);

            // Update channel files configuration.
            ((ivF1Channel)setting_rx.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_rx.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting_rx.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting_rx.ChannelAT).UpdateDAC();

            ((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectAT).MetaChannel);
            ((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutKernel.mutProject)focal_law.ProjectFW).MetaChannel);
            // Time-slot durations are recomputed after the window change, because the acquisition
            // length may have changed.
            AutoAdjustTimeSlotsDuration(true);

            // Releases in the opposite order from blocking, AT first and then FW.
            ReleaseWriteFrames(((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager);
            ReleaseWriteFrames(((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager);

            // Unlike the hardware-only methods, this one raises a Runtime change.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Runtime, (0));
        }

        /// <summary>
        /// Program an specific gate for a focalization
        /// </summary>
        /// <param name="gate_programming">index of the configurable gate</param>
        /// <param name="channel"></param>
        private void ProgramSettingFPR8Gate(int gate_programming, ivF1PhysicalChannel channel)
        {
            // Only FPR8 receivers are programmed; otherwise the gate is left untouched.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The gate is read from the AT channel in sound-path units and converted to samples
            // for the module.
            mutKernel.mutGate gate_123 = focal_law.ChannelAT.GatesHW(gate_programming);
            double gate_start_sample = focal_law.ChannelAT.SoundPathToSample(gate_123.Start);
            double gate_end_sample = focal_law.ChannelAT.SoundPathToSample(gate_123.End);
            //Need to correct the position due to the interface gate
            if (setting_rx.InterfaceGate.Enable == false)
            {
                // With the interface gate off, the post-trigger is subtracted after scaling by the
                // ratio of the AT and RAW digitization frequencies. For example, post-trigger 100,
                // AT 50 and RAW 100 give a shift of 50, so sample 250 becomes 200.
                gate_start_sample -= setting_rx.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / focal_law.ChannelRAW.DigitalizationFrequency);
                gate_end_sample -= setting_rx.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / focal_law.ChannelRAW.DigitalizationFrequency);
            }	
            ivF1Gate gate = setting_rx.Gates[gate_programming];
            gate.Enable = gate_123.EnableHW;
            // Both ends are rounded up to whole samples, so a fractional start never moves ahead
            // of the requested sound path. Negative sample positions are raised to 0 before the
            // cast to uint, so they cannot wrap to large values.
            gate.Start = (uint)System.Math.Ceiling(System.Math.Max(0.0, gate_start_sample));
            // The module stores one less than the software echo count, and the write-back below
            // adds the one again.
            gate.End = (uint)System.Math.Ceiling(System.Math.Max(0.0, gate_end_sample));
            // The module holds one threshold. Negative and positive polarity take the ceiling of
            // the upper threshold, for example 30.2 gives 31. Both takes the magnitude of the
            // ceiling of the lower threshold, for example -20.4 gives -20 and then 20.
            gate.NumberOfEchoes = gate_123.EchoesNumber - 1;
            switch (gate.Polarity)
            {
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                    gate.Threshold = (uint)System.Math.Ceiling(gate_123.UpperThreshold);
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                    gate.Threshold = (uint)System.Math.Abs(System.Math.Ceiling(gate_123.LowerThreshold));
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                    gate.Threshold = (uint)System.Math.Ceiling(gate_123.UpperThreshold);
                    break;
                default:
                    gate.Threshold = (uint)System.Math.Ceiling(gate_123.UpperThreshold);
                    break;
            }
            // Hardware limits are applied after conversion: echoes 0..8, start at most 32766, end
            // at most 32767 and threshold 1..100. A start beyond the end disables the gate instead
            // of swapping the two ends.
            if (gate.NumberOfEchoes > 8) gate.NumberOfEchoes = 8;
            if (gate.NumberOfEchoes < 0) gate.NumberOfEchoes = 0;
            if (gate.Start < 0) gate.Start = 0;
            if (gate.Start > 32766) gate.Start = 32766;
            if (gate.End > 32767) gate.End = 32767;
            if (gate.Start > gate.End)
                gate.Enable = false;    // Disable de gate if is no consistent
            if (gate.Threshold <= 0) gate.Threshold = 1;
            if (gate.Threshold > 100) gate.Threshold = 100;
            
            // Only this one gate is written to the module, using the clamped values.
            setting_rx.Program(setting_rx.Gates[gate_programming]);

            // Actualizar las referencias a la puerta en el canal (la puerta en el canal existe siempre)
            // IMPORTANTE. Las puertas en el canal programador y en el código maestro son distintas, por 
            // lo que si se quieren actualizar se debe usar el código al efecto, si no, no se actualizan. 
            mutKernel.mutGate gate_123_t = focal_law.ChannelAT.GatesHW(gate_programming);

            // The post-trigger shift taken off above (none with the interface gate on) is added back.
            double post_trigger_shift = setting_rx.InterfaceGate.Enable ? 0 : setting_rx.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / focal_law.ChannelRAW.DigitalizationFrequency);
            // The clamped sample positions are converted back to sound path after the same
            // post-trigger shift is added back. The software gate therefore shows where the
            // module's gate really lies, including any rounding or clamping.
            double gate_start = focal_law.ChannelAT.SampleToSoundPath(gate.Start + post_trigger_shift);
            double gate_end = focal_law.ChannelAT.SampleToSoundPath(gate.End + post_trigger_shift);

            // The AT gate takes the programmed enable and the echo count with the one added back.
            gate_123_t.EnableHW = gate.Enable;
            gate_123_t.EchoesNumber = gate.NumberOfEchoes + 1;
            gate_123_t.Start = gate_start;
            gate_123_t.End = gate_end;
            // Thresholds are rebuilt from the single hardware value: negative gets ±T, both gets 0
            // and -T, and positive gets T and 0. A polarity outside these three cases leaves the
            // thresholds and polarity unchanged, since there is no default case.
            switch (gate.Polarity)
            {
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                    gate_123_t.UpperThreshold = (double)gate.Threshold;
                    gate_123_t.LowerThreshold = -(double)gate.Threshold;
                    gate_123_t.Polarity = mutKernel.mutGate.PolarityType.NEGATIVE ;
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                    gate_123_t.UpperThreshold = 0.0;
                    gate_123_t.LowerThreshold = -(double)gate.Threshold;
                    gate_123_t.Polarity = mutKernel.mutGate.PolarityType.BOTH ;
                    break;
                case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                    gate_123_t.UpperThreshold = (double)gate.Threshold;
                    gate_123_t.LowerThreshold = 0.0;
                    gate_123_t.Polarity = mutKernel.mutGate.PolarityType.POSITIVE;
                    break;

            }
            // The FW channel's gate, when present, copies every field from the updated AT gate,
            // including EnableSW. This keeps the two channels' gates identical.
            if (focal_law.ChannelFW != null)
            {
                mutKernel.mutGate gate_123_r = focal_law.ChannelFW.GatesHW(gate_programming);
                gate_123_r.EnableHW = gate_123_t.EnableHW;
                gate_123_r.EnableSW = gate_123_t.EnableSW;
                gate_123_r.EchoesNumber = gate_123_t.EchoesNumber;
                gate_123_r.Start = gate_123_t.Start;
                gate_123_r.End = gate_123_t.End;
                gate_123_r.UpperThreshold = gate_123_t.UpperThreshold;
                gate_123_r.LowerThreshold = gate_123_t.LowerThreshold;
                gate_123_r.Polarity = gate_123_t.Polarity;
            }

        }

        /// <summary>
        /// FPR8 setting extended range(x 10 amplification)
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8ExtendedRange(ivF1PhysicalChannel channel)
        {
            // Only FPR8 receivers are programmed; the extended-range flag is sent without any
            // range check.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            setting_rx.ProgramExtendedRange((object)setting_rx.ExtendedRange);

            // Listeners receive a HardwareRuntime change; no frames or channels are refreshed.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareRuntime, (0));
        }

        /// <summary>
        /// Iterative filter configuration.
        /// </summary>
        /// <param name="channel"></param>
        public void ProgramSettingFPR8IterativeFilter(ivF1PhysicalChannel channel)
        {
            // Non-FPR8 receivers return before any frames are blocked.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;

            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // Frames are blocked because the filter order can change the time slot's repetitions
            // and durations below.
            BlockWriteFrames(((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager);

            // The order is clamped to 2..16 only while the filter is enabled. A disabled filter
            // keeps whatever order it had.
            if (setting_rx.IterativeFilter.Enable)
            {
                if (setting_rx.IterativeFilter.Order < 2)
                {
                    setting_rx.IterativeFilter.Order = 2;
                }

                if (setting_rx.IterativeFilter.Order > 16)
                {
                    setting_rx.IterativeFilter.Order = 16;
                }
            }

            setting_rx.Program(setting_rx.IterativeFilter);

            // The largest enabled order minus 1 is taken over every setting in the same time slot,
            // across the five module types handled. For example, enabled orders 4 and 9 give
            // max_order 8. Other module types are not counted.
            uint max_order = 0;

            foreach (ivSetting setting in setting_rx.TimeSlot.Settings)
            {
                switch (setting.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        if (((ivSettingFPR8)setting).IterativeFilter.Enable && max_order < ((ivSettingFPR8)setting).IterativeFilter.Order-1)
                        {
                            max_order = ((ivSettingFPR8)setting).IterativeFilter.Order-1;
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        if (((ivSettingFPR8A)setting).IterativeFilter.Enable &&  max_order < ((ivSettingFPR8A)setting).IterativeFilter.Order-1 )
                        {
                            max_order = ((ivSettingFPR8A)setting).IterativeFilter.Order-1;
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        if (((ivSettingFTT2)setting).IterativeFilter.Enable && max_order < ((ivSettingFTT2)setting).IterativeFilter.Order-1)
                        {
                            max_order = ((ivSettingFTT2)setting).IterativeFilter.Order-1;
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        if (((ivSettingFPRHF1)setting).IterativeFilter.Enable && max_order < ((ivSettingFPRHF1)setting).IterativeFilter.Order-1)
                        {
                            max_order = ((ivSettingFPRHF1)setting).IterativeFilter.Order-1;
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        if (((ivSettingFPA128M)setting).IterativeFilter.Enable && max_order < ((ivSettingFPA128M)setting).IterativeFilter.Order-1)
                        {
                            max_order = ((ivSettingFPA128M)setting).IterativeFilter.Order-1;
                        }
                        break;
                }
            }

            // Repetitions are raised when another setting needs more. They are only lowered when
            // this is the only setting in the slot; there they follow its own order exactly, and
            // drop to 0 when its filter is disabled.
            if (max_order > setting_rx.TimeSlot.Repetitions)
            {
                setting_rx.TimeSlot.Repetitions = (int)max_order;
            }
            else if (setting_rx.TimeSlot.Settings.Count == 1)
            {
                setting_rx.TimeSlot.Repetitions = (int)max_order;
            }

            // Durations are recalculated after the repetition count may have changed.
            AutoAdjustTimeSlotsDuration(true);

            // Releases in the opposite order from blocking, AT then FW.
            ReleaseWriteFrames(((mutKernel.mutProject)focal_law.ProjectAT).ReconstructerManager);
            ReleaseWriteFrames(((mutKernel.mutProject)focal_law.ProjectFW).ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareRuntime, (0));
        }

        /// <summary>
        /// Set a different DAC reference level using gains.
        /// </summary>
        /// <param name="channel"></param>
        public bool ProgramSettingFPR8DACReference(ivF1PhysicalChannel channel)
        {
            // Returns false only for a non-FPR8 receiver; every FPR8 call returns true.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return false;
            
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPR8 setting_rx = (ivSettingFPR8)channel.SettingRX;

            // The DAC, including its reference level, is programmed before the level is copied to
            // the channels.
            setting_rx.Program(setting_rx.DAC);

            // Each existing derived channel takes the setting's reference level as its linear DAC
            // reference. The DACs are rebuilt afterwards, so the curves use the new level.
            if (focal_law.ChannelFW != null) ((mutKernel.mutChannel)focal_law.ChannelFW).DACHW.ReferenceLevelLinear = setting_rx.DAC.ReferenceLevel;
            if (focal_law.ChannelAT != null) ((mutKernel.mutChannel)focal_law.ChannelAT).DACHW.ReferenceLevelLinear = setting_rx.DAC.ReferenceLevel;

            if (focal_law.ChannelFW != null) focal_law.ChannelFW.UpdateDAC();
            if (focal_law.ChannelAT != null) focal_law.ChannelAT.UpdateDAC();

            // Listeners receive a HardwareSetting change, the same kind used for the other DAC
            // edits.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HardwareSetting, (0));
            return true;
        }

#endregion PhysicalSignal methods overlonding (FPR8)
    }
}
