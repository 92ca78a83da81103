/*
 * Pushes edited FPA128M and FTT2 receive-module settings of an ivF1 physical channel to the
 * module, then brings the channel, gate, metachannel and project state built on them back into
 * line. Each method first checks the module type of channel.SettingRX and returns without change
 * when it does not match, then casts that setting to the module-specific type. The FPA128M methods
 * walk every shot of the channel's scan, while the FTT2 methods work on the channel's active focal
 * law and its FW and AT projects. Several methods wrap their work in BlockWriteFrames and
 * ReleaseWriteFrames calls, and each ends by raising OnActivePhysicalChannelPropertiesChanged with
 * flags naming what changed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using WivF1;
using mutApplication;
using mutKernel;
using mutGUIKernel;
using ivKernel;
using ivGUIKernel;
using ivF1Commands;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using ivF1.LogicalSignals.Interfaces;
using ivF1.LogicalSignals.Implementations;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Removes DAC point p from the RX setting and reprograms the DAC. It then pushes the DAC
        /// mode into the FW and AT channel hardware of every shot and refreshes their DAC. Returns
        /// false with nothing changed when the module is not an FPA128M, and true otherwise.
        /// </summary>
        public bool ProgramSettingFPA128MDeleteDACPoint(ivF1PhysicalChannel channel, uint p)
        {
            // The cast below depends on this module-type check, so it must stay ahead of any use
            // of ivSettingFPA128M.
            if (channel.SettingRX.ModuleType!=WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return false;

            // The point is removed from the setting's DAC before the module is programmed, so the
            // module always receives the reduced point list.
            ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;
            setting.DAC.RemovePoint(p);
            setting.Program(setting.DAC);
            foreach (mutShot shot in channel.Scan.Shots)
            {
                // A shot may lack an FW or an AT channel, so each one is null-checked on its own.
                ivF1FocalLaw shot_focallaw = shot.FocalLawRX as ivF1FocalLaw;
                // Both channels get the new mode before either UpdateDAC call runs, so each
                // refresh works with the current DAC mode.
                if (shot_focallaw.ChannelFW!=null)
                    shot_focallaw.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode;
                if (shot_focallaw.ChannelAT!=null)
                    shot_focallaw.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode;
                if (shot_focallaw.ChannelFW!=null)
                    shot_focallaw.ChannelFW.UpdateDAC();
                if (shot_focallaw.ChannelAT!=null)
                    shot_focallaw.ChannelAT.UpdateDAC();
            }
            // Listeners are told that only the DAC changed, for the channel's active shot.
            OnActivePhysicalChannelPropertiesChanged((ivPhysicalChannel) channel, ivPhysicalChannel.Changes.DAC, channel.ActiveShot);
            return true;
        }

        /// <summary>
        /// Program the signal mode for FPA128M module type.
        /// We must update all metachannels and projects
        /// </summary>
        public void ProgramSettingFPA128MSignalMode(ivF1PhysicalChannel channel)
        {
            // For other module types the method returns before the timer is stopped or frames are
            // blocked, so there is nothing to undo.
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;
            // The acquisition timer and frame writing stay suspended while the module, gates and
            // metachannels are rebuilt. ReleaseWriteFrames and StartTimer at the end of the method
            // restore them.
            m_acquisition_manager.StopTimer();
            BlockWriteFrames();

            // calculate the signal mode for FPR8:
            WF1_FPR8_SIGNAL_MODE sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
            // Maps each FPA128M signal mode to the FPR8 mode of the same name. A value not listed
            // keeps the default RECTIFIED_NEGATIVE. sm is only used when new metachannels are
            // registered in the shared-file branch below.
            switch (setting.SignalMode)
            {
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF:
                    sm = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                    break;
            }
            
            // program the module:
            setting.ProgramSignalMode(setting.SignalMode);

            // update gates polarity mode:
            foreach (mutShot shot in channel.Scan.Shots)
            {
                // The gates of every shot's focal law are updated, not only those of the active
                // shot.
                ivF1FocalLaw shot_focallaw = shot.FocalLawRX as ivF1FocalLaw;
                ivFPA128MFocalLaw focal_law = shot_focallaw.FocalLaw;
                // An empty gate list is simply skipped.
                for (int i = 0; i < focal_law.Gates.Count; i++)
                {
                    // Only RECTIFIED_NEGATIVE gives gate polarity BOTH. Every other mode,
                    // including any value not listed, gives POSITIVE.
                    switch (setting.SignalMode)
                    {
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                        default:
                            focal_law.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                            break;
                    }
                    // Disabled gates keep their new polarity in memory only; just enabled gates
                    // are programmed into the module now.
                    if (focal_law.Gates[i].Enable == true)
                        focal_law.Program(focal_law.Gates[i]);
                }
            }
            // Runs after all gates have their new polarity, so the interface check sees the final
            // gate state.
            setting.CheckInterfacePolarityAccordingSignalMode();
            // update metachannels and projects
            // we must create one metachannel/project for each physical channel
            if (!OneFilePerChannel)
            {
                // First detaches this channel's FW, AT and RAW channels, for every shot, from the
                // metachannels of the projects they belong to now. A project left with no channels
                // is dropped from the acquisition projects. A project that still has channels gets
                // its frame definition rebuilt and its reconstructer rebound to the reduced
                // metachannel.
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivF1FocalLaw focal_law = shot.FocalLawRX as ivF1FocalLaw;
                    // if the last channel do it, the project is empty. We must remove the project:
                    ((mutAppProject)focal_law.ProjectFW).MetaChannel.ChannelsRemove((mutChannel)focal_law.ChannelFW);
                    ((mutAppProject)focal_law.ProjectAT).MetaChannel.ChannelsRemove((mutChannel)focal_law.ChannelAT);
                    ((mutAppProject)focal_law.ProjectRAW).MetaChannel.ChannelsRemove((mutChannel)focal_law.ChannelRAW);
                    // The count is read after all three removals for this shot. If, for example, a
                    // project held one channel, it reaches 0 here and is removed.
                    if (((mutAppProject)focal_law.ProjectFW).MetaChannel.ChannelsCount() <= 0)
                        m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectFW);
                    else
                    {
                        ((mutAppProject)focal_law.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                        ((mutAppProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectFW).MetaChannel);
                    }
                    if (((mutAppProject)focal_law.ProjectAT).MetaChannel.ChannelsCount() <= 0)
                        m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectAT);
                    else
                    {
                        ((mutAppProject)focal_law.ProjectAT).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                        ((mutAppProject)focal_law.ProjectAT).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectAT).MetaChannel);
                    }
                    if (((mutAppProject)focal_law.ProjectRAW).MetaChannel.ChannelsCount() <= 0)
                        m_acquisition_manager.AcquisitionProjects.Remove(focal_law.ProjectRAW);
                    else
                    {
                        ((mutAppProject)focal_law.ProjectRAW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                        ((mutAppProject)focal_law.ProjectRAW).ReconstructerManager.SetMetaChannel(((mutAppProject)focal_law.ProjectRAW).MetaChannel);
                    }
                }


                // Registers one new metachannel per technique (FW, AT, RAW), each with the PRF1
                // validation flag and the FPR8 signal mode mapped above.
                ivF1MetaChannel metachannel_fw = RegisterNewMetachannel(TechniqueType.FW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, sm);
                ivF1MetaChannel metachannel_at = RegisterNewMetachannel(TechniqueType.AT, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, sm);
                ivF1MetaChannel metachannel_raw = RegisterNewMetachannel(TechniqueType.RAW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG,sm);

                // Every focal law is pointed at the new projects first. UpdateChannelsProjects
                // then places the channels in those projects, and only after that are they added
                // to the metachannels.
                foreach (mutShot shot in channel.Scan.Shots)
                { 
                    ivF1FocalLaw focal_law = shot.FocalLawRX as ivF1FocalLaw;
                    // assign metachannels to channels:
                    focal_law.ProjectFW = (mutAppProject)metachannel_fw.Project;
                    focal_law.ProjectAT = (mutAppProject)metachannel_at.Project;
                    focal_law.ProjectRAW = (mutAppProject)metachannel_raw.Project;
                }
                // add channels to projects:
                channel.UpdateChannelsProjects();
                // add channels to metachannels:
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    // Adds each shot's three channels to the matching new metachannel, so each
                    // metachannel holds one channel per shot of this physical channel.
                    ivF1FocalLaw focal_law = shot.FocalLawRX as ivF1FocalLaw;
                    metachannel_fw.ChannelsAdd((mutChannel)focal_law.ChannelFW);
                    metachannel_at.ChannelsAdd((mutChannel)focal_law.ChannelAT);
                    metachannel_raw.ChannelsAdd((mutChannel)focal_law.ChannelRAW);
                }
                // assign metachannel to setting for GUI convenience
                setting.MetachannelFW = metachannel_fw;
                // The setting keeps the metachannels so that the refresh below, and later calls in
                // the one-file-per-channel branch, can reach them.
                setting.MetachannelAT = metachannel_at;
                setting.MetachannelRAW = metachannel_raw;
                

                // urg bug fixing
                
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    // Each channel property is assigned its current value.
                    // UpateFieldFromSetting(true) then refreshes the channel fields from the
                    // setting.
                    ivF1FocalLaw focal_law = shot.FocalLawRX as ivF1FocalLaw;
                    focal_law.ChannelFW = focal_law.ChannelFW;
                    focal_law.ChannelAT = focal_law.ChannelAT;
                    focal_law.ChannelRAW = focal_law.ChannelRAW;
                    // Fields are refreshed after the channels join their new metachannels, so the
                    // frame definitions rebuilt next are based on the updated fields.
                    focal_law.ChannelFW.UpateFieldFromSetting(true);
                    focal_law.ChannelAT.UpateFieldFromSetting(true);
                    focal_law.ChannelRAW.UpateFieldFromSetting(true);
                }
                // Frame definitions are rebuilt only once every shot's channels have been added
                // and refreshed.
                setting.MetachannelFW.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                setting.MetachannelAT.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                setting.MetachannelRAW.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

                // A new project may have no reconstructer manager. Rebinding and
                // InitializeReferenceSystem run only when one exists.
                if (setting.MetachannelFW.Project.ReconstructerManager !=null)
                {
                    setting.MetachannelFW.Project.ReconstructerManager.SetMetaChannel(setting.MetachannelFW);
                    setting.MetachannelFW.Project.InitializeReferenceSystem();
                }
                if (setting.MetachannelAT.Project.ReconstructerManager != null)
                {
                    setting.MetachannelAT.Project.ReconstructerManager.SetMetaChannel(setting.MetachannelAT);
                    setting.MetachannelAT.Project.InitializeReferenceSystem();
                }
                if (setting.MetachannelRAW.Project.ReconstructerManager != null)
                {
                    setting.MetachannelRAW.Project.ReconstructerManager.SetMetaChannel(setting.MetachannelRAW);
                    setting.MetachannelRAW.Project.InitializeReferenceSystem();
                }

                // update communication control manager
                m_acquisition_manager.CommitNewMetachannels();
               
            }
            else
            {
                // With one file per channel, the metachannels stored on the setting are kept.
                // Channel fields are refreshed, frame definitions rebuilt and reconstructers
                // rebound, with no null check on the reconstructer manager.
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivF1FocalLaw focal_law = shot.FocalLawRX as ivF1FocalLaw;
                    focal_law.ChannelFW = focal_law.ChannelFW;
                    focal_law.ChannelAT = focal_law.ChannelAT;
                    focal_law.ChannelRAW = focal_law.ChannelRAW;
                    focal_law.ChannelFW.UpateFieldFromSetting(true);
                    focal_law.ChannelAT.UpateFieldFromSetting(true);
                    focal_law.ChannelRAW.UpateFieldFromSetting(true);
                }
                // Frame definitions are rebuilt after all shots' fields are refreshed, in the same
                // order as the shared-file branch.
                setting.MetachannelFW.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                setting.MetachannelAT.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                setting.MetachannelRAW.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
                setting.MetachannelFW.Project.ReconstructerManager.SetMetaChannel(setting.MetachannelFW);
                setting.MetachannelAT.Project.ReconstructerManager.SetMetaChannel(setting.MetachannelAT);
                setting.MetachannelRAW.Project.ReconstructerManager.SetMetaChannel(setting.MetachannelRAW);
                    
            }

            // update amplitude units:
            switch (setting.SignalMode)
            {
                // Both logarithmic modes select amplitude unit index 1 from the planning's measure
                // units. Every other mode selects index 2.
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[1];                    
                    break;
                default:
                    channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];                    
                    break;
            }
            
            // Frames are released only after metachannels, projects and amplitude unit are all
            // consistent again.
            ReleaseWriteFrames();
            // Reports gate, data-format and PRF changes with shot index -1, unlike the 0 or active
            // shot used by the other methods.
            OnActivePhysicalChannelPropertiesChanged((ivPhysicalChannel)channel, ivPhysicalChannel.Changes.Gates|ivPhysicalChannel.Changes.DataFormat|ivPhysicalChannel.Changes.PRF, -1);
            // The channel is activated again before the timer restarts.
            m_acquisition_manager.ActivePhysicalChannel(channel);
            m_acquisition_manager.StartTimer();
        }

        /// <summary>
        /// Clamps the post-rectified smoothing of the RX setting to 0..100 and programs it. If the
        /// TX setting is a separate object, the same value is copied to it and programmed too.
        /// </summary>
        public void ProgramSettingFPA128MPostRectifiedSmoothing(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;
            // Example: 130 becomes 100 and -5 becomes 0 before anything is programmed.
            if (setting.PostRectifiedSmoothing < 0)
                setting.PostRectifiedSmoothing = 0;
            if (setting.PostRectifiedSmoothing > 100)
                setting.PostRectifiedSmoothing = 100;
            setting.ProgramPostRectifiedSmoothing(setting.PostRectifiedSmoothing);
            // When RX and TX share one setting object, programming it once is enough; otherwise
            // the TX copy is kept equal to RX.
            if (channel.SettingRX!=channel.SettingTX) 
            {
                ivSettingFPA128M setting_tx = (ivSettingFPA128M)channel.SettingTX;
                setting_tx.PostRectifiedSmoothing = setting.PostRectifiedSmoothing;
                setting_tx.ProgramPostRectifiedSmoothing(setting_tx.PostRectifiedSmoothing);
            }
            // Reports data-format and PRF changes for shot 0.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.DataFormat|ivPhysicalChannel.Changes.PRF, 0);
        }

        /// <summary>
        /// Programs signal inversion for an FPA128M channel and mirrors it to a separate TX
        /// setting.
        /// </summary>
        public void ProgramSettingFPA128MSignalInversion(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;
            // Inversion is allowed only in RECTIFIED_NEGATIVE mode. Example: TRUE_ENVELOPE with
            // SignalInversion true is stored and programmed as false.
            if (setting.SignalMode != WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE)
                setting.SignalInversion = false;
            setting.ProgramSignalInversion(setting.SignalInversion);
            // The TX setting gets the RX value after the mode rule has been applied, so both end
            // up with the same possibly-cleared flag.
            if (channel.SettingRX != channel.SettingTX)
            {
                ivSettingFPA128M setting_tx = (ivSettingFPA128M)channel.SettingTX;
                setting_tx.SignalInversion = setting.SignalInversion;
                setting_tx.ProgramSignalInversion(setting_tx.SignalInversion);
            }
            // Same change flags and shot index as the smoothing method.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.DataFormat|ivPhysicalChannel.Changes.PRF, 0);
        }

		/// <summary>
		/// Program the ACQ 8 bits mode for FTT2.
		/// </summary>
		/// <param name="channel">physical channel to be programmed</param>
        public void ProgramSettingFTT2ACQ8BitsMode(ivF1PhysicalChannel channel)
        {
            // For a non-FTT2 module the method returns before any frame writing is blocked.
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            // All project and reconstructer work below goes through the channel's active focal
            // law.
            ivF1FocalLaw prev_focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            
            // stop frames processing:
			BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager);
            // Both the FW and AT reconstructer managers are blocked here and both are released at
            // the end.
            BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager);
            // Compression and bits 8 mode can't be working simultaneously:
            if (setting.AcqASCAN.Mode8BitsOn && setting.AcqASCAN.CompressionOn)
            {
                // When 8-bit mode and compression are both on, compression is switched off and the
                // preescaler is reset to 1, the value used with compression off. Example: 8-bit
                // on, compression on, preescaler 4 gives compression off and preescaler 1.
                setting.AcqASCAN.CompressionOn = false;
                setting.AcqASCAN.Preescaler = 1;
            }
            // update channels fields
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            // update metachannel binding sounds (NPoints * Preescaler)
            ((mutAppProject)prev_focallaw.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager.SetMetaChannel(((mutAppProject)prev_focallaw.ProjectFW).MetaChannel);

			// program the module
            setting.Program(setting.AcqASCAN);
			
            // restart frames processing:
			ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager);
            // Only the FW project's frame definition and reconstructer are rebuilt in this method.
            // The AT manager is only blocked and released.
            ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager);

            // Raised with no change flags, for shot 0.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.None, 0);
            
        }

        /// <summary>
        /// Programs A-scan compression for an FTT2 channel. After the checks below, compression and
        /// 8-bit mode are never both on, and the preescaler is 1 with compression off and at least
        /// 2 with it on.
        /// </summary>
        public void ProgramSettingFTT2ACQCompressMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw prev_focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;

            // Only the FW reconstructer manager is blocked in this method, and only it is
            // released.
            BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager);
            // Example: compression off with preescaler 8 and 8-bit on gives preescaler 1 and 8-bit
            // off.
            if (setting.AcqASCAN.CompressionOn == false)
            {
                setting.AcqASCAN.Preescaler = 1;
                setting.AcqASCAN.Mode8BitsOn = false;
            }
            // Example: compression on with preescaler 1 raises the preescaler to 2. A preescaler
            // already above 1 is kept.
            if (setting.AcqASCAN.CompressionOn == true && setting.AcqASCAN.Preescaler <= 1)
                setting.AcqASCAN.Preescaler = 2;
            // Turning compression on always clears 8-bit mode, the converse of the rule in
            // ProgramSettingFTT2ACQ8BitsMode.
            if (setting.AcqASCAN.CompressionOn == true)
                setting.AcqASCAN.Mode8BitsOn = false;
            // Here the module is programmed before the channel fields and the FW frame definition
            // are refreshed. ProgramSettingFTT2ACQ8BitsMode does these steps in the other order.
            setting.Program(setting.AcqASCAN);

            
            // update channels fields
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            // update metachannel binding sounds (NPoints * Preescaler)
            ((mutAppProject)prev_focallaw.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager.SetMetaChannel(((mutAppProject)prev_focallaw.ProjectFW).MetaChannel);

            // Releases the one manager blocked at the start of this method.
            ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager);

            // Raised with no change flags, for shot 0.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.None, 0);
        }

		/// <summary>
		/// Clamps the A-scan preescaler, refreshes the dependent channels and DAC, programs the
		/// module and readjusts time slots. The range depends on compression: 2..64 with it on,
		/// 1..64 with it off.
		/// </summary>
		public void ProgramSettingFTT2PreescalerACQ(ivF1PhysicalChannel channel)
		{
			// For a non-FTT2 module the method returns before any frame writing is blocked.
			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw prev_focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            
            // Both the FW and AT reconstructer managers are blocked until the end of the method.
            BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager);
            BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager);
            // validate preescaler
            if (setting.AcqASCAN.CompressionOn)
            {
                // Example: with compression on, a preescaler of 1 becomes 2 and 100 becomes 64.
                if (setting.AcqASCAN.Preescaler < 2)
                    setting.AcqASCAN.Preescaler = 2;
                if (setting.AcqASCAN.Preescaler > 64)
                    setting.AcqASCAN.Preescaler = 64;
            }
            else
            {
                // Example: with compression off, 0 becomes 1 and 100 becomes 64.
                if (setting.AcqASCAN.Preescaler < 1)
                    setting.AcqASCAN.Preescaler = 1;
                if (setting.AcqASCAN.Preescaler > 64)
                    setting.AcqASCAN.Preescaler = 64;
            }
            // this will update numpoints field in module:
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((mutAppProject)prev_focallaw.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            ((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager.SetMetaChannel(((mutAppProject)prev_focallaw.ProjectFW).MetaChannel);

            // The RAW channel is optional. FW and AT are refreshed without a null check.
            if (setting.ChannelRAW != null)
                ((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();


            // program the module
            setting.Program(setting.AcqASCAN);
            // Time slots are readjusted after the module holds the new preescaler and before
            // frames are released.
            AutoAdjustTimeSlotsDuration(true);
            // Managers are released in the reverse order of blocking.
            ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager);
            ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectFW).ReconstructerManager);
            // Raised with no change flags, for shot 0.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.None, 0);
		}



        /// <summary>
        /// Clamps an FTT2 gate, programs it into the module and, if programming succeeds, copies it
        /// into the AT channel's hardware gate at gate_index and, when present, the FW channel's
        /// one. Time slots are readjusted whether or not programming succeeds.
        /// </summary>
        public void ProgramSettingFTT2Gate(ivF1PhysicalChannel channel, ivF1Gate gate, int gate_index)
        {
            // For a non-FTT2 module the method returns before any frame writing is blocked.
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            // All channel and project updates below go through the channel's active focal law.
            ivF1FocalLaw prev_focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // The AT project is used without a null check. The FW project is reached with ?., so a
            // missing FW project skips its block, rebind and release.
            BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager);
            // This call receives null when ProjectFW is null.
            BlockWriteFrames(((mutAppProject)prev_focallaw.ProjectFW)?.ReconstructerManager);
            // validate gate:
            if (gate.NumberOfEchoes > 8)
                gate.NumberOfEchoes = 8;
            // Echo count is clamped to 1..8. Example: 0 becomes 1 and 12 becomes 8.
            if (gate.NumberOfEchoes < 1)
                gate.NumberOfEchoes = 1;
            // Start is clamped to 0..32766 and End to 1..32767, so End can always lie one sample
            // past the largest Start.
            if (gate.Start < 0)
                gate.Start = 0;
            if (gate.Start > 32766)
                gate.Start = 32766;
            if (gate.End < 1)
                gate.End = 1;
            if (gate.End > 32767)
                gate.End = 32767;
            // An inverted gate is not reordered. It is disabled and keeps its clamped Start and
            // End. Example: Start 500 and End 300 give Enable false.
            if (gate.Start > gate.End)
                gate.Enable = false;
            // Threshold is clamped to 1..100. A zero or negative value becomes 1.
            if (gate.Threshold <= 0)
                gate.Threshold = 1;
            if (gate.Threshold > 100)
                gate.Threshold = 100;
            // MSE is clamped to 2..64.
            if (gate.MSE < 2)
                gate.MSE = 2;
            if (gate.MSE > 64)
                gate.MSE = 64;
            // The calibration enable always follows the final Enable, including a gate just
            // disabled by the Start > End check.
            gate.CalibrationEnable = gate.Enable;
            // program module gate
            if (setting.Program(gate))
            {
                // Reached only when setting.Program(gate) returns true. Otherwise the channel
                // gates keep their old values.
                mutGate g = ((mutChannel)prev_focallaw.ChannelAT).GatesHW(gate_index);
                // update channel coordinates unit: sample. The post-trigger shift the caller took
                // off (none with the interface gate on) is added back.
                double post_trigger_shift = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger * (2.0 / setting.FrequencyPreescaler);
                // Gate limits are in samples and are turned into sound path by the AT channel
                // after the post-trigger shift is added. Example: PostTrigger 100 and
                // FrequencyPreescaler 4 give 100 × (2.0 / 4) = 50, so Start 200 becomes
                // SampleToSoundPath(250). With the interface gate on, the shift is 0.
                double gate_start = ((mutChannel)prev_focallaw.ChannelAT).SampleToSoundPath(gate.Start + post_trigger_shift);
                double gate_end = ((mutChannel)prev_focallaw.ChannelAT).SampleToSoundPath(gate.End + post_trigger_shift);
                // update local gates: never for calibration (gateCal)
                g.EnableHW = gate.Enable;
                g.EchoesNumber = gate.NumberOfEchoes + 1; // Interface starts in 0!
                g.Start = gate_start;
                g.End = gate_end;
                // BOTH sets thresholds to +T and −T, NEGATIVE to 0 and −T, and POSITIVE to +T and
                // 0. Example: T = 40 with BOTH gives 40 and −40. A polarity not listed leaves the
                // previous thresholds and polarity.
                switch (gate.Polarity)
                {
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        g.UpperThreshold = gate.Threshold;
                        g.LowerThreshold = -gate.Threshold;
                        g.Polarity = mutGate.PolarityType.BOTH;
                        break;

                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        g.UpperThreshold = 0;
                        g.LowerThreshold = -gate.Threshold;
                        g.Polarity = mutGate.PolarityType.NEGATIVE;
                        break;

                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        g.UpperThreshold = gate.Threshold;
                        g.LowerThreshold = 0;
                        g.Polarity = mutGate.PolarityType.POSITIVE;
                        break;
                }


                // gAT holds the FW channel's gate at the same index. It gets every value of the AT
                // gate, including EnableSW, which this method does not set and is copied as it
                // stands.
                if (prev_focallaw.ChannelFW != null)
                {
                    mutGate gAT = ((mutChannel)prev_focallaw.ChannelFW).GatesHW(gate_index);
                    gAT.EnableHW = g.EnableHW;
                    gAT.EnableSW = g.EnableSW;
                    gAT.EchoesNumber = g.EchoesNumber;
                    gAT.Start = g.Start;
                    gAT.End = g.End;
                    gAT.UpperThreshold = g.UpperThreshold;
                    gAT.LowerThreshold = g.LowerThreshold;
                    gAT.Polarity = g.Polarity;
                }
                // update gates fields from channels gates
                prev_focallaw.ChannelAT.UpdateGatesField(true);
                ((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager.SetMetaChannel(((mutAppProject)prev_focallaw.ProjectAT).MetaChannel);
                ((mutAppProject)prev_focallaw.ProjectFW)?.ReconstructerManager.SetMetaChannel(((mutAppProject)prev_focallaw.ProjectFW).MetaChannel);
            }
            // Runs even when programming the gate failed.
            AutoAdjustTimeSlotsDuration(true);
            // Released in the reverse order of blocking. The FW release is skipped, like its
            // block, when there is no FW project.
            ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectFW)?.ReconstructerManager);
            ReleaseWriteFrames(((mutAppProject)prev_focallaw.ProjectAT).ReconstructerManager);
            // Reports a gate change for shot 0.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Gates, 0);
        }
    }
}
