/*
 * Rebuilds the acquisition settings for a list of channel table rows and sends them to the
 * equipment. CreateSerialSettings is the entry point. StartCreateSettings blocks frame writes,
 * stops acquisition, computes encoders, clears the time slots and stores the trigger flag in
 * m_trigger_source, which the per-row loop and EndCreateSetting then read. For each row the loop
 * prepares the physical channel's shots for its board family, registers a meta channel per enabled
 * technique, adds one time slot and creates one combined setting or separate RX and TX settings.
 * EndCreateSetting programs the hardware, restarts acquisition and releases frame writes; the
 * MaximiseScanPrfArrayChannels overloads raise array scan PRF to the limit each time slot allows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WivF1;
using mutKernel;
using System.Threading;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using System.Windows.Media.Media3D;

using ivF1.LogicalSignals.Interfaces;
using F1Information;
using System.Windows.Forms;
using mutGUIKernel;
using static ivF1.ivUTFrame;
using ivKernel;
using mutKernel;
using System.Collections.Concurrent;
using mutKernel;
using System.Net.NetworkInformation;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Returns the first acquisition project whose ivF1MetaChannel is compatible with the given
        /// trigger, technique and signal mode. If none matches, it registers a new meta channel
        /// named from the current project count plus one (with 2 projects the name is "File 3") and
        /// gives it the requested mode, technique and trigger.
        /// </summary>
        private ivF1MetaChannel RegisterNewMetachannel(TechniqueType technique, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger, WF1_FPR8_SIGNAL_MODE signal_mode)
        {
            string temp;
            ivF1MetaChannel project = null;

            // The loop returns on the first match, so when several projects are compatible, the
            // order of AcquisitionProjects decides which one is reused.
            foreach (mutApplication.mutAppProject sConfig in m_acquisition_manager.AcquisitionProjects)
            {
                project = sConfig.MetaChannel as ivF1MetaChannel;

                if (project.IsCompatible(trigger, technique, signal_mode, true))
                {
                    return project;
                }
            }

            // The count is read before RegisterMetaChannel runs, so the number is one past the
            // projects that existed before this call.
            temp = String.Format("File {0}", m_acquisition_manager.AcquisitionProjects.Count + 1);

            project = RegisterMetaChannel(temp, m_factory_object) as ivF1MetaChannel;

            project.SignalMode = signal_mode;
            project.Technique = technique;
            project.TriggerFlags = trigger;
       
            // Links the new meta channel back to this acquisition system; a reused project is
            // returned as found, without this assignment.
            project.AcquisitionSystem = this;

            return project;
        }

        /// <summary>
        /// Prepare the equipment for the settings creation and select the acquisition trigger source
        /// </summary>
        private void StartCreateSettings()
        {
            // The configuration is cast with "as", and every step below uses the result directly.
            ivF1Configuration cfg_general = m_configuration as ivF1Configuration;

            // Block channels if the coordinates are active
            BlockWriteFrames();
            // Stop acquisition
            StopAcquisition();
            // Compute encoders
            ComputeEncoders(cfg_general);
            // Clear the current configuration
            cfg_general.ElectronicConfiguration.ClearTimeSlots();

            // Calibration mode always uses the PRF1 trigger, whatever trigger is configured.
            if (m_acquisition_manager.CalibrationMode)
            {
                m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            }
            else
            {
                // Maps each configured trigger to its validation flag. Any value not listed here
                // falls back to PRF1, the same as TRIGGER_PRF.
                switch (cfg_general.AcquisitionTrigger)
                {
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_PRF: m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG; break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES: m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_MACHINE_FLAG; break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL: m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_SYNC_IN_FLAG; break;
                    default: m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG; break;
                }
            }           
        }

        /// <summary>
        /// Walks the channel rows and changes only array channels that have an RX setting. Each
        /// one's scan PRF is raised to the per-shot limit of its time slot, and a separate FPA128M
        /// TX setting gets the same PRF, so both sides of the channel scan at one rate.
        /// </summary>
        private void MaximiseScanPrfArrayChannels(List<ivF1ChannelTable> channel_list)
        {
            UInt32 prf_max;
            ivSettingFPA128M setting_array;
            foreach (ivF1ChannelTable channel in channel_list)
            {
                if (channel.Channel.IsArray && channel.Channel.SettingRX != null)
                {
                    setting_array = channel.Channel.SettingRX as ivSettingFPA128M;
                    // Slot duration divided by shot count, minus a margin of 10, gives the largest
                    // PRF value the slot allows per shot. For example, 10000 / 4 - 10 = 2490. The
                    // division is unsigned, so if Duration / Shots is 10 or less the result is held
                    // at zero, and a Shots of zero throws.
                    prf_max = setting_array.TimeSlot.Duration;
                    prf_max = prf_max / setting_array.Scan.Shots;
                    prf_max = prf_max > ivFPA128M.SCAN_PRF_SAFETY_WINDOW ? prf_max - ivFPA128M.SCAN_PRF_SAFETY_WINDOW : 0;
                    // The PRF is only raised up to the limit. A PRF already above the limit is
                    // left as it is.
                    if (setting_array.Scan.PRF <= prf_max)
                    {
                        setting_array.Scan.PRF = prf_max;
                    }

                    // Copied only when TX is a different FPA128M object; when TX and RX are the
                    // same object, the line above has already set it.
                    if (channel.Channel.SettingTX is ivSettingFPA128M && !ReferenceEquals(channel.Channel.SettingTX, channel.Channel.SettingRX))
                    {
                        (channel.Channel.SettingTX as ivSettingFPA128M).Scan.PRF = setting_array.Scan.PRF;
                    }
                }
            }
        }

        /// <summary>
        /// Does the same work as the list overload, but walks every setting in the configuration
        /// instead of the channel rows. It picks the FPA128M reception settings and reaches each TX
        /// setting through the setting's PhysicalChannel. The test below is strictly less-than, so
        /// a PRF equal to the limit is left untouched, which gives the same value as the list
        /// overload.
        /// </summary>
        private void MaximiseScanPrfArrayChannels(ivF1Configuration cfg)
        {
            UInt32 prf_max;
            ivSettingFPA128M setting_array;
            foreach (ivSetting setting in cfg.ElectronicConfiguration.Settings)
            {
                setting_array = setting as ivSettingFPA128M;
                if (setting_array != null && setting_array.IsReceptionSetting())
                {
                    prf_max = setting_array.TimeSlot.Duration;
                    prf_max = prf_max / setting_array.Scan.Shots;
                    prf_max = prf_max > ivFPA128M.SCAN_PRF_SAFETY_WINDOW ? prf_max - ivFPA128M.SCAN_PRF_SAFETY_WINDOW : 0;
                    if (setting_array.Scan.PRF < prf_max)
                    {
                        setting_array.Scan.PRF = prf_max;
                    }

                    // PhysicalChannel is checked for null first, because a setting here is not
                    // reached through a channel row and may have no physical channel.
                    if (setting_array.PhysicalChannel != null && setting_array.PhysicalChannel.SettingTX is ivSettingFPA128M && !ReferenceEquals(setting_array.PhysicalChannel.SettingTX, setting_array))
                    {
                        (setting_array.PhysicalChannel.SettingTX as ivSettingFPA128M).Scan.PRF = setting_array.Scan.PRF;
                    }
                }
            }
        }

        /// <summary>
        /// Send the configuration to the equipment, also if the application is on run mode this function restart the acquisition
        /// </summary>
        private void EndCreateSetting(List<ivF1ChannelTable> channel_list)
        {
            ivF1Configuration config;
            config = m_configuration as ivF1Configuration;
            // The order is fixed. Rows without use are removed before the time slot durations are
            // adjusted for m_trigger_source, and the slots and settings are programmed only after
            // that. Acquisition is restarted before ReleaseWriteFrames, which pairs with
            // BlockWriteFrames in StartCreateSettings.
            RemoveUnusedChannels(channel_list);

            AutoAdjustTimeSlotsDuration(config, m_trigger_source, true);

            ProgramSettingsAndTimeSlots();
            VerifyPulserStatus();
            // Now, the physical channels are fully configured. We can call the OnPhysicalChannelsCreated handler for signaling
            OnPhysicalChannelsCreated();

            // Guarded so an empty physical channel list never indexes element zero; in that case
            // no channel is made active.
            if (m_acquisition_manager.PhysicalChannels.Count > 0)
            {
                m_acquisition_manager.ActivePhysicalChannel(m_acquisition_manager.PhysicalChannels[0]);
            }

            StartAcquisition();

            // Enable to write fields
            ReleaseWriteFrames();
        }

        /// <summary>
        /// Create serial Settings. Prepare the required setting to send
        /// </summary>
        public void CreateSerialSettings(List<ivF1ChannelTable> channel_list)
        {

            // Must run first. It clears every time slot, which the loop below adds back at one per
            // row, and sets m_trigger_source for the meta channels and settings.
            StartCreateSettings();

            // Runs before the loop so that channels flagged DDRTxOff have no TX setting when the
            // MAC and family checks below look at them.
            DeAssignDDRTxSettings(channel_list);

            ivF1Configuration cfg_general = m_configuration as ivF1Configuration;

            for (int count_channel = 0; count_channel < channel_list.Count; count_channel++)
            {
                ivF1ChannelTable channel = channel_list[count_channel];
                ivF1PhysicalChannel physical_channel = channel.Channel;

                // Check the physical channel
                if (physical_channel == null)
                {
                    // A row without a channel gets a new physical channel. It is stored in
                    // channel.Channel only after its settings are created, so the channel.Channel
                    // checks up to that point still see null for this row.
                    physical_channel = new ivF1PhysicalChannel(this, m_acquisition_manager.Planning.MeasureUnits);
                }
                else
                {
                    // Restarts a reused channel at its first shot.
                    physical_channel.ActiveShot = 0;
                }

                // An RX index past the end of the board list is clamped to the last board. The TX
                // index is clamped the same way before it is used to index m_rx_tx.
                if (channel.RX >= m_rx_tx.Count)
                {
                    channel.RX = (uint)(m_rx_tx.Count - 1);
                }
                if (channel.TX >= m_rx_tx.Count)
                {
                    channel.TX = (uint)(m_rx_tx.Count - 1);
                }

                // Prepares the shots by the RX board family. The single-element families clear
                // shots that belong to a setting from another family and build one default shot
                // when none are left. FPA128M only marks the channel as an array and clears
                // foreign shots; its shots come from ProgramScan further down.
                switch (m_rx_tx[(int)channel.RX].Board.ModuleType)
                {
                    #region fpr8 specific parameters
                    // FPR8 and FPR8A settings are treated as one family here, so a channel moved
                    // between these two boards keeps its shots.
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:

                        if (channel.Channel != null && channel.Channel.SettingTX != null &&
                            !(channel.Channel.SettingTX is ivSettingFPR8) &&
                            !(channel.Channel.SettingTX is ivSettingFPR8A)
                        )
                        {
                            physical_channel.Scan.ShotClear();
                        }

                        physical_channel.IsArray = false;
                        // The default shot has new empty RX and TX focal laws and a UT path with
                        // zero delay, 3000 for both sound speeds, a default Matrix3D position and
                        // an orientation along +Z.
                        if (physical_channel.Scan.Shots.Count == 0)
                        {
                            mutShot new_shot = new mutShot(m_acquisition_manager.Planning.MeasureUnits);
                            physical_channel.Scan.AddShot(new_shot);

                            ivF1FocalLaw focal_law_rx = new ivF1FocalLaw();
                            new_shot.FocalLawRX = focal_law_rx;

                            ivF1FocalLaw focal_law_tx = new ivF1FocalLaw();
                            new_shot.FocalLawTX = focal_law_tx;

                            mutUTPath ut_path = new mutUTPath();
                            ut_path.Delay = 0.0;
                            ut_path.LongitudinalSoundSpeed = 3000;
                            ut_path.ShearSoundSpeed = 3000;
                            ut_path.Position = new Matrix3D();
                            ut_path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);

                            new_shot.UTPath = ut_path;
                        }

                        break;
                    #endregion
                    #region fpr8A specific parameters
                    // The steps match the FPR8 case, and FPR8 settings are again accepted as the
                    // same family.
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:

                        if (channel.Channel != null && channel.Channel.SettingTX != null &&
                            !(channel.Channel.SettingTX is ivSettingFPR8) &&
                            !(channel.Channel.SettingTX is ivSettingFPR8A)
                        )
                        {
                            physical_channel.Scan.ShotClear();
                        }

                        physical_channel.IsArray = false;
                        if (physical_channel.Scan.Shots.Count == 0)
                        {
                            mutShot new_shot = new mutShot(m_acquisition_manager.Planning.MeasureUnits);
                            physical_channel.Scan.AddShot(new_shot);

                            ivF1FocalLaw focal_law_rx = new ivF1FocalLaw();
                            new_shot.FocalLawRX = focal_law_rx;

                            ivF1FocalLaw focal_law_tx = new ivF1FocalLaw();
                            new_shot.FocalLawTX = focal_law_tx;

                            mutUTPath ut_path = new mutUTPath();
                            ut_path.Delay = 0.0;
                            ut_path.LongitudinalSoundSpeed = 3000;
                            ut_path.ShearSoundSpeed = 3000;
                            ut_path.Position = new Matrix3D();
                            ut_path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);

                            new_shot.UTPath = ut_path;
                        }

                        break;
                    #endregion
                    #region ftt2 specific parameters
                    // Only an FTT2 setting counts as the same family here; a TX setting of any
                    // other type clears the shots.
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:

                        if (channel.Channel != null && channel.Channel.SettingTX != null &&
                            !(channel.Channel.SettingTX is ivSettingFTT2)
                        )
                        {
                            physical_channel.Scan.ShotClear();
                        }

                        physical_channel.IsArray = false;
                        if (physical_channel.Scan.Shots.Count == 0)
                        {
                            mutShot new_shot = new mutShot(m_acquisition_manager.Planning.MeasureUnits);
                            physical_channel.Scan.AddShot(new_shot);

                            ivF1FocalLaw focal_law_rx = new ivF1FocalLaw();
                            new_shot.FocalLawRX = focal_law_rx;

                            ivF1FocalLaw focal_law_tx = new ivF1FocalLaw();
                            new_shot.FocalLawTX = focal_law_tx;

                            mutUTPath ut_path = new mutUTPath();
                            ut_path.Delay = 0.0;
                            ut_path.LongitudinalSoundSpeed = 3000;
                            ut_path.ShearSoundSpeed = 3000;
                            ut_path.Position = new Matrix3D();
                            ut_path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);

                            new_shot.UTPath = ut_path;
                        }

                        break;
                    #endregion
                    #region fprhf1 specific parameters
                    // Only an FPRHF1 setting counts as the same family; the default shot is the
                    // same as in the other single-element cases.
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:

                        if (channel.Channel != null && channel.Channel.SettingTX != null &&
                            !(channel.Channel.SettingTX is ivSettingFPRHF1)
                        )
                        {
                            physical_channel.Scan.ShotClear();
                        }

                        physical_channel.IsArray = false;
                        if (physical_channel.Scan.Shots.Count == 0)
                        {
                            mutShot new_shot = new mutShot(m_acquisition_manager.Planning.MeasureUnits);
                            physical_channel.Scan.AddShot(new_shot);

                            ivF1FocalLaw focal_law_rx = new ivF1FocalLaw();
                            new_shot.FocalLawRX = focal_law_rx;

                            ivF1FocalLaw focal_law_tx = new ivF1FocalLaw();
                            new_shot.FocalLawTX = focal_law_tx;

                            mutUTPath ut_path = new mutUTPath();
                            ut_path.Delay = 0.0;
                            ut_path.LongitudinalSoundSpeed = 3000;
                            ut_path.ShearSoundSpeed = 3000;
                            ut_path.Position = new Matrix3D();
                            ut_path.Orientation = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);

                            new_shot.UTPath = ut_path;
                        }

                        break;
                    #endregion
                    #region fpa128m specific parameters
                    // No default shot is made for arrays. A channel whose shots were cleared here
                    // has none until ProgramScan runs.
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:

                        if (channel.Channel != null && channel.Channel.SettingTX != null &&
                            !(channel.Channel.SettingTX is ivSettingFPA128M)
                        )
                        {
                            physical_channel.Scan.ShotClear();
                        }
                      
                        physical_channel.IsArray = true;
                        break;
                    #endregion

                    // Other module types leave the channel unchanged. The setting switch below has
                    // no case for them either, so no setting is created for such a row.
                    default:
                        break;
                }

                // Each meta channel stays null when its technique is not enabled for the row. All
                // three are passed as they are to the setting creators and to ProgramScan.
                ivF1MetaChannel channel_ascan = null;
                ivF1MetaChannel channel_at = null;
                ivF1MetaChannel channel_raw = null;

                //---------------------------------------------------------------
                // ASCAN & MONITORIZATION
                if (channel.ACQAscan || m_acquisition_manager.CalibrationMode) 
                {
                    if (m_acquisition_manager.CalibrationMode)
                    {
                        channel_ascan = RegisterMetachannel(channel, TechniqueType.FW, m_trigger_source, physical_channel.IsArray);
                    }
                    else
                    {
                        channel_ascan = RegisterMetachannel(channel, TechniqueType.FW, m_trigger_source, physical_channel.IsArray);
                    }
                    
                    channel_ascan.Technique = TechniqueType.FW;

                    // Links the RX focal law of each shot that exists now to the FW project. Shots
                    // created later, for example by ProgramScan, are not covered by this loop.
                    foreach (mutShot shot in physical_channel.Scan.Shots)
                    {
                        ivF1FocalLaw focal_law_rx = shot.FocalLawRX as ivF1FocalLaw;
                        focal_law_rx.ProjectFW = (mutApplication.mutAppProject)channel_ascan.Project;
                    }
                }
                else if (channel.Monitor && !m_acquisition_manager.CalibrationMode)
                {
                    channel_ascan = RegisterMetachannel(channel, TechniqueType.FW, ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG, physical_channel.IsArray);

                    channel_ascan.Technique = TechniqueType.FW;

                    foreach (mutShot shot in physical_channel.Scan.Shots)
                    {
                        ivF1FocalLaw focal_law_rx = shot.FocalLawRX as ivF1FocalLaw;
                        focal_law_rx.ProjectFW = (mutApplication.mutAppProject)channel_ascan.Project;
                    }
                }
                //---------------------------------------------------------------
                // ATTENUATION
                if (channel.AT || m_acquisition_manager.CalibrationMode) 
                {
                    channel_at = RegisterMetachannel(channel, TechniqueType.AT, m_trigger_source, physical_channel.IsArray);
                    channel_at.Technique = TechniqueType.AT;

                    foreach (mutShot shot in physical_channel.Scan.Shots)
                    {
                        ivF1FocalLaw focal_law_rx = shot.FocalLawRX as ivF1FocalLaw;
                        focal_law_rx.ProjectAT = (mutApplication.mutAppProject)channel_at.Project;
                    }
                }
                //---------------------------------------------------------------
                // RAW
                if (channel.RawAscan || m_acquisition_manager.CalibrationMode) 
                {
                    // RAW never uses the configured trigger. It is PRF1 in calibration and PRF2
                    // otherwise.
                    if (m_acquisition_manager.CalibrationMode)
                    {
                        channel_raw = RegisterMetachannel(channel, TechniqueType.RAW, ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, physical_channel.IsArray);
                    }
                    else
                    {
                        channel_raw = RegisterMetachannel(channel, TechniqueType.RAW, ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG, physical_channel.IsArray);
                    }
                    channel_raw.Technique = TechniqueType.RAW;

                    foreach (mutShot shot in physical_channel.Scan.Shots)
                    {
                        ivF1FocalLaw focal_law_rx = shot.FocalLawRX as ivF1FocalLaw;
                        focal_law_rx.ProjectRAW = (mutApplication.mutAppProject)channel_raw.Project;
                    }
                }

                //---------------------------------------------------------------
                // TIME SLOT CREATION
                ivTimeSlotF1 time_slot = new ivTimeSlotF1();
                // One time slot per row, with no repetitions and sync out off. Its duration is set
                // later by AutoAdjustTimeSlotsDuration in EndCreateSetting.
                time_slot.Repetitions = 0;
                time_slot.EnableSyncOut = false;

                // The slot is added before the settings are created because the setting creators
                // receive it.
                cfg_general.ElectronicConfiguration.AddTimeSlot(time_slot);

                //---------------------------------------------------------------
                // SETTING CREATION
                {
                    // Remove the current RX setting, not necessary anymore
                    if (channel.Channel != null)
                    {
                        // Taken before the RX setting can be cleared. When RX and TX are the same
                        // object, this keeps that object from being removed from the configuration
                        // a second time in the TX step.
                        bool tx_is_diferent_rx = channel.Channel.SettingTX != null && !ReferenceEquals(channel.Channel.SettingRX, channel.Channel.SettingTX);

                        // A setting is dropped when the board now chosen for the row has a
                        // different MAC from the module the setting belongs to. A setting on the
                        // same board is kept so the creators can reuse it.
                        if (channel.Channel.SettingRX != null && m_rx_tx[(int)channel.RX].Board.InfoModule.MAC != channel.Channel.SettingRX.F1Module.InfoModule.MAC)
                        {
                            (m_configuration as ivF1Configuration).ElectronicConfiguration.RemoveSetting(channel.Channel.SettingRX);
                            channel.Channel.SettingRX = null;
                        }

                        if (channel.Channel.SettingTX != null && m_rx_tx[(int)channel.TX].Board.InfoModule.MAC != channel.Channel.SettingTX.F1Module.InfoModule.MAC)
                        {
                            if (tx_is_diferent_rx)
                            {
                                // Remove the current TX setting, not necessary anymore
                                (m_configuration as ivF1Configuration).ElectronicConfiguration.RemoveSetting(channel.Channel.SettingTX);
                            }
                            channel.Channel.SettingTX = null;
                        }
                    }

                    // If the configuration is the same we should create only one setting that assume the RX and TX module behavior.
                    // If the configuration is not the same we should create two settings. One for RX and other for TX
                    CreateSettingMode creation_settings = (m_rx_tx[(int)channel.RX].Board != m_rx_tx[(int)channel.TX].Board) ? CreateSettingMode.RX : CreateSettingMode.TX_AND_RX;

                    // The first call builds the combined setting when RX and TX are on the same
                    // board, or only the RX side when they are on different boards.
                    switch (m_rx_tx[(int)channel.RX].Board.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            CreateFPR8Setting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, creation_settings);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            CreateFPR8ASetting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, creation_settings);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            CreateFTT2Setting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, creation_settings);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            CreateFPRHF1Setting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, creation_settings);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            CreateFPA128MSetting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, creation_settings);
                            break;
                    }

                    // Stored after the first creator call and before the TX call, so from here on
                    // the row refers to this physical channel.
                    channel.Channel = physical_channel;

                    // Two settins, one for RX and one for TX
                    if (creation_settings == CreateSettingMode.RX)
                    {
                        // The TX setting is chosen by the TX board's family, so RX and TX can be
                        // on boards of different families.
                        switch (m_rx_tx[(int)channel.TX].Board.ModuleType)
                        {
                            case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                                CreateFPR8Setting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, CreateSettingMode.TX);
                                break;

                            case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                                CreateFPR8ASetting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, CreateSettingMode.TX);
                                break;

                            case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                                CreateFTT2Setting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, CreateSettingMode.TX);
                                break;

                            case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                                CreateFPRHF1Setting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, CreateSettingMode.TX);
                                break;

                            case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                                CreateFPA128MSetting(channel, m_trigger_source, time_slot, physical_channel, cfg_general.ElectronicConfiguration, channel_ascan, channel_at, channel_raw, cfg_general, CreateSettingMode.TX);
                                break;

                        }
                    }

                    // Only FPA128M receivers get a scan and probe IDs; a channel with no probe over
                    // its scan gets -1 (no probe).
                    if (m_rx_tx[(int)channel.RX].Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                    {
                        // ProgramScan gets the meta channels so that the shots it builds can be
                        // linked to their projects.
                        ProgramScan(physical_channel, channel, channel_ascan, channel_at, channel_raw);
                        physical_channel.RXProbeId = channel.RxProbe?.ProbeId ?? -1;
                        physical_channel.TXProbeId = channel.TxProbe?.ProbeId ?? -1;
                    }

                    // Runs for every row after its settings, and scan where present, are in place,
                    // so the channel properties and project links reflect the new settings.
                    physical_channel.UpdateProperties();
                    physical_channel.UpdateChannelsProjects();
                }
            }

            // Gets the same list that was rebuilt above, so rows left without use can be removed
            // before the hardware is programmed.
            EndCreateSetting(channel_list);
        }

        /// <summary>
        /// Detaches the TX setting of each channel flagged DDRTxOff and clears the flag, so a later
        /// call does not detach it again. The setting is only unlinked from the channel here; it is
        /// not removed from the configuration.
        /// </summary>
        private void DeAssignDDRTxSettings(List<ivF1ChannelTable> channels)
        {
            channels.ForEach((ch) => {
                if (ch.Channel != null && ch.Channel.DDRTxOff)
                {
                    ch.Channel.DDRTxOff = false;
                    ch.Channel.SettingTX = null;
                }
            });
        }
    }
}
