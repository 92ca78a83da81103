/*
 * Builds and programs the acquisition setup of the ivF1 system from a list of logic channel
 * tables. CreateParallelSettings walks that list in order. For each entry it prepares a physical
 * channel, registers FW, AT and RAW metachannels as the channel flags or calibration mode require,
 * takes the time slot named by the timeslot association table, and calls the module-specific
 * creators for combined, RX or TX settings. Time slots are sized and emptied before the loop, and
 * DDR TX-off channels are linked to their TX-on settings after it, so the association table kept
 * by UpdateTimeslotsAssociation must match the list row for row. Other methods turn the PRF into
 * trigger periods, program trigger sources into machine frames recursively through the module
 * tree, and push slots, settings and metachannels to the hardware.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Threading;
using mutKernel;
using static ivF1.ivUTFrame;
using ivKernel;
using ivF1.LogicalSignals.Interfaces;
using System.Diagnostics;
using WivF1;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        #region Methods
        /// <summary>
        /// Create Pipeline Settings
        /// </summary>
        /// <param name="channel_list"></param>
        /// <exception cref="System.Exception">channel_list is null</exception>
        public void CreateParallelSettings(List<ivF1ChannelTable> channel_list)
        {
            // Channel creation is bracketed by StartCreateSettings here and EndCreateSetting after
            // the loop. DDR TX settings are unassigned first and are only reassigned by
            // AssignDDRTxSettings once every entry has its own settings.
            StartCreateSettings();
            DeAssignDDRTxSettings(channel_list);

            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            // Slots are resized to the count the association uses and then emptied, so every call
            // rebuilds slot contents from scratch. AssociateTimeSlot later indexes them with the
            // 1-based slot number from the association, so no row may name a slot above this
            // count.
            AdjustNumberOfTimeslots(cfg.TimeslotsAssociation);
            RemoveAllSettingsFromTimeslots();

            // Iterate over all logic channel tables
            for (int i = 0; i < channel_list.Count; i++)
            {
                // The loop index i is also the row index into cfg.TimeslotsAssociation.Channels,
                // both for the slot lookup and for the TxOn test. The association must therefore
                // list channels in the same order as channel_list.
                ivF1ChannelTable channel = channel_list[i];

                // Create the corresponding physical channel
                ivF1PhysicalChannel phys_channel = channel.Channel;
                // A table without a physical channel gets a new one built with the planning's
                // measure units. A reused channel keeps its scan but has ActiveShot reset to 0.
                if (phys_channel == null)
                {
                    phys_channel = new ivF1PhysicalChannel(this, base.m_acquisition_manager.Planning.MeasureUnits);
                }
                else
                    phys_channel.ActiveShot = 0;
                
                // The RX board's module type decides the channel kind. The four single-element
                // types set IsArray false and, only when the scan has no shots, add one default
                // shot. That shot has fresh RX and TX focal laws and a UT path with zero delay,
                // longitudinal and shear speeds of 3000, a default Matrix3D position and
                // orientation (0, 0, 1). FPA128M sets IsArray true and adds no shot. Any other
                // type leaves IsArray as it was.
                switch (this.m_rx_tx[(int)channel.RX].Board.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        phys_channel.IsArray = false;
                        if (phys_channel.Scan.Shots.Count == 0)
                        {
                            mutShot pemut_shot = new mutShot(base.m_acquisition_manager.Planning.MeasureUnits);
                            // The shot is added to the scan before its focal laws and path are
                            // filled in. Later steps see the same object, so the values set on it
                            // below still apply.
                            phys_channel.Scan.AddShot(pemut_shot);
                            pemut_shot.FocalLawRX = new ivF1FocalLaw();
                            pemut_shot.FocalLawTX = new ivF1FocalLaw();
                            mutUTPath pemut_path = new mutUTPath();
                            pemut_path.Delay = 0.0;
                            pemut_path.LongitudinalSoundSpeed = 3000;
                            pemut_path.ShearSoundSpeed = 3000;
                            pemut_path.Position = new Matrix3D();
                            pemut_path.Orientation = new Vector3D(0, 0, 1);
                            pemut_shot.UTPath = pemut_path;
                           
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        phys_channel.IsArray = false;
                        if (phys_channel.Scan.Shots.Count == 0)
                        {
                            mutShot pemut_shot = new mutShot(base.m_acquisition_manager.Planning.MeasureUnits);
                            phys_channel.Scan.AddShot(pemut_shot);
                            pemut_shot.FocalLawRX = new ivF1FocalLaw();
                            pemut_shot.FocalLawTX = new ivF1FocalLaw();
                            mutUTPath pemut_path = new mutUTPath();
                            pemut_path.Delay = 0.0;
                            pemut_path.LongitudinalSoundSpeed = 3000;
                            pemut_path.ShearSoundSpeed = 3000;
                            pemut_path.Position = new Matrix3D();
                            pemut_path.Orientation = new Vector3D(0, 0, 1);
                            pemut_shot.UTPath = pemut_path;
                           
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        phys_channel.IsArray = false;
                        if (phys_channel.Scan.Shots.Count == 0)
                        {
                            mutShot pemut_shot = new mutShot(base.m_acquisition_manager.Planning.MeasureUnits);
                            phys_channel.Scan.AddShot(pemut_shot);
                            pemut_shot.FocalLawRX = new ivF1FocalLaw();
                            pemut_shot.FocalLawTX = new ivF1FocalLaw();
                            mutUTPath pemut_path = new mutUTPath();
                            pemut_path.Delay = 0.0;
                            pemut_path.LongitudinalSoundSpeed = 3000;
                            pemut_path.ShearSoundSpeed = 3000;
                            pemut_path.Position = new Matrix3D();
                            pemut_path.Orientation = new Vector3D(0, 0, 1);
                            pemut_shot.UTPath = pemut_path;
                           
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        phys_channel.IsArray = false;
                        if (phys_channel.Scan.Shots.Count == 0)
                        {
                            mutShot pemut_shot = new mutShot(base.m_acquisition_manager.Planning.MeasureUnits);
                            phys_channel.Scan.AddShot(pemut_shot);
                            pemut_shot.FocalLawRX = new ivF1FocalLaw();
                            pemut_shot.FocalLawTX = new ivF1FocalLaw();
                            mutUTPath pemut_path = new mutUTPath();
                            pemut_path.Delay = 0.0;
                            pemut_path.LongitudinalSoundSpeed = 3000;
                            pemut_path.ShearSoundSpeed = 3000;
                            pemut_path.Position = new Matrix3D();
                            pemut_path.Orientation = new Vector3D(0, 0, 1);
                            pemut_shot.UTPath = pemut_path;
                           
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        phys_channel.IsArray = true;
                        break;
                }
                // Create metachannels
                ivF1MetaChannel metachannel_fw = null;
                ivF1MetaChannel metachannel_at = null;
                ivF1MetaChannel metachannel_ra = null;
                // An FW metachannel is registered when A-scan acquisition is on or in calibration
                // mode, using m_trigger_source. Failing that, a monitor channel outside
                // calibration gets one on FSC_PRF2_FLAG. With neither, metachannel_fw stays null
                // and the creators receive null.
                if (channel.ACQAscan || base.m_acquisition_manager.CalibrationMode)
                {
                    if (m_acquisition_manager.CalibrationMode)
                    {
                        metachannel_fw = RegisterMetachannel(channel, TechniqueType.FW, m_trigger_source, phys_channel.IsArray);
                    }
                    else
                    {
                        metachannel_fw = RegisterMetachannel(channel, TechniqueType.FW, m_trigger_source, phys_channel.IsArray);
                    }

                    metachannel_fw.Technique = TechniqueType.FW;
                    // The project is written into every shot already in the scan. Shots added
                    // after this point do not get it from this loop.
                    foreach (mutShot pshot in phys_channel.Scan.Shots)
                    {
                        // The RX focal law is read with an as-cast, so each shot is expected to
                        // carry an ivF1FocalLaw, as the default shot built above does.
                        ivF1FocalLaw pfl = pshot.FocalLawRX as ivF1FocalLaw;
                        pfl.ProjectFW = (mutApplication.mutAppProject)metachannel_fw.Project;
                    }
                }
                else if (channel.Monitor && !m_acquisition_manager.CalibrationMode)
                {
                    metachannel_fw = RegisterMetachannel(channel, TechniqueType.FW, ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG, phys_channel.IsArray);
                    metachannel_fw.Technique = TechniqueType.FW;
                    foreach (mutShot pshot in phys_channel.Scan.Shots)
                    {
                        ivF1FocalLaw pfl = pshot.FocalLawRX as ivF1FocalLaw;
                        pfl.ProjectFW = (mutApplication.mutAppProject)metachannel_fw.Project;
                    }
                }

                // The AT metachannel follows only the AT flag or calibration mode and always uses
                // m_trigger_source, whatever the acquisition trigger is.
                if (channel.AT || base.m_acquisition_manager.CalibrationMode)
                {
                    metachannel_at = RegisterMetachannel(channel, TechniqueType.AT, m_trigger_source, phys_channel.IsArray);
                    metachannel_at.Technique = TechniqueType.AT;
                    foreach (mutShot pshot in phys_channel.Scan.Shots)
                    {
                        ivF1FocalLaw pfl = pshot.FocalLawRX as ivF1FocalLaw;
                        pfl.ProjectAT = (mutApplication.mutAppProject)metachannel_at.Project;
                    }
                }

                // Unlike FW, RAW ignores m_trigger_source. It uses FSC_PRF1_FLAG in calibration
                // and FSC_PRF2_FLAG otherwise.
                if (channel.RawAscan || base.m_acquisition_manager.CalibrationMode)
                {
                    if (m_acquisition_manager.CalibrationMode)
                    {
                        metachannel_ra = RegisterMetachannel(channel, TechniqueType.RAW, ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, phys_channel.IsArray);
                    }
                    else
                    {
                        metachannel_ra = RegisterMetachannel(channel, TechniqueType.RAW, ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG, phys_channel.IsArray);
                    }
                    metachannel_ra.Technique = TechniqueType.RAW;
                    foreach (mutShot pshot in phys_channel.Scan.Shots)
                    {
                        ivF1FocalLaw pfl = pshot.FocalLawRX as ivF1FocalLaw;
                        pfl.ProjectRAW = (mutApplication.mutAppProject)metachannel_ra.Project;
                    }
                }

                // Associate a timeslot
                ivTimeSlotF1 timeslot = null;
                // Association row i stores a 1-based slot number. For example, Timeslot 2 selects
                // TimeSlots[1], the second slot created by AdjustNumberOfTimeslots.
                timeslot = AssociateTimeSlot(i, channel, cfg.TimeslotsAssociation);

                // Create parallel settings
                // Remove metachannel from setting if not applicable if it is not null
                if (channel.Channel != null)
                {
                    // A reused physical channel may still hold a setting built for a module type
                    // that no longer matches its board. Such a setting is removed from the
                    // electronic configuration. A setting shared by RX and TX is checked once,
                    // against the RX board, and skipped on the TX side.
                    if (channel.Channel.SettingRX != null)
                    {
                        if (m_rx_tx[(int)channel.RX].Board.ModuleType != channel.Channel.SettingRX.ModuleType)
                        {
                            cfg.ElectronicConfiguration.RemoveSetting(channel.Channel.SettingRX);
                        }
                    }
                    if (channel.Channel.SettingTX != null)
                    {
                        if (!ReferenceEquals(channel.Channel.SettingRX, channel.Channel.SettingTX))
                        {
                            if (m_rx_tx[(int)channel.TX].Board.ModuleType != channel.Channel.SettingTX.ModuleType)
                            {
                                cfg.ElectronicConfiguration.RemoveSetting(channel.Channel.SettingTX);
                            }
                        }
                    }
                }
                // If there is only one board for rx and tx use a unique setting
                CreateSettingMode mode = (ReferenceEquals(m_rx_tx[(int)channel.RX].Board, m_rx_tx[(int)channel.TX].Board) ? CreateSettingMode.TX_AND_RX : CreateSettingMode.RX);
                // Dispatch on the RX board's module type. Each creator receives the slot, the
                // physical channel and all three metachannels, any of which can be null when its
                // technique is off. An unlisted module type creates no setting.
                switch (this.m_rx_tx[(int)channel.RX].Board.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        CreateFPR8Setting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, mode);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        CreateFPR8ASetting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, mode);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        CreateFTT2Setting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, mode);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        CreateFPRHF1Setting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, mode);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        CreateFPA128MSetting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, mode);
                        break;
                }
                // The physical channel is stored on the table here, before the TX pass and the
                // FPA128M scan step. AssignDDRTxSettings and RemoveUnusedChannels later find it
                // through channel.Channel.
                channel.Channel = phys_channel;

                // If mode is RX-Only, create also a TX setting by the moment
                if (mode == CreateSettingMode.RX && cfg.TimeslotsAssociation.Channels[i].TxOn)
                {
                    switch (this.m_rx_tx[(int)channel.TX].Board.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            CreateFPR8Setting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, CreateSettingMode.TX);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            CreateFPR8ASetting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, CreateSettingMode.TX);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            CreateFTT2Setting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, CreateSettingMode.TX);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            CreateFPRHF1Setting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, CreateSettingMode.TX);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            CreateFPA128MSetting(channel, m_trigger_source, timeslot, phys_channel, cfg.ElectronicConfiguration, metachannel_fw, metachannel_at, metachannel_ra, cfg, CreateSettingMode.TX);
                            break;
                    }
                }

                // mutPhysicalChannel reads this property
                if (m_rx_tx[(int)channel.RX].Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                {
                    // Program scan in WF1
                    this.ProgramScan(phys_channel, channel, metachannel_fw, metachannel_at, metachannel_ra);
                    // -1 (no probe) where no probe lies over the scan.
                    phys_channel.RXProbeId = channel.RxProbe?.ProbeId ?? -1;
                    // The TX probe follows the same rule. Both probe IDs are only written for
                    // FPA128M RX boards, and other channels keep whatever values they had.
                    phys_channel.TXProbeId = channel.TxProbe?.ProbeId ?? -1;
                }

                // Properties and projects are refreshed last, once settings, scan and probe IDs
                // for this channel are all in place.
                phys_channel.UpdateProperties();
                phys_channel.UpdateChannelsProjects();
            }

            // This runs after the loop because a TX-off channel can come before its TX-on partner
            // in the list. The partner's SettingTX only exists once that partner has been
            // processed.
            AssignDDRTxSettings(channel_list, cfg.TimeslotsAssociation);

            EndCreateSetting(channel_list);
        }


        /// <summary>
        /// Assigns the Tx settings for any Tx DDR channel
        /// It is done here because we can't track the channel
        /// when the setting is created
        /// </summary>
        /// <param name="channel_list"></param>
        /// <param name="association"></param>
        private void AssignDDRTxSettings(List<ivF1ChannelTable> channel_list, ivF1LogicChannelTimeslotAssociationTable association)
        {            
            // LogicChannel numbers are 1-based positions in channel_list, so LogicChannel 3 maps
            // to channel_list[2]. For each TX-off row, the association names the TX-on row whose
            // TX setting it borrows.
            ivF1LogicChannelTimeslotAssociationTableItem tx_off_item;
            foreach (var tx_off_channel_item in association.GetTxOffChannels())
            {
                var tx_off_channel = channel_list[tx_off_channel_item.LogicChannel - 1];
                tx_off_item = association.GetDDRAssociatedTxOnChannel(tx_off_channel_item);
                var tx_on_channel = channel_list[tx_off_item.LogicChannel - 1];
                // Both tables already hold a physical channel, because CreateParallelSettings
                // assigns channel.Channel for every entry before calling this. The TX-off channel
                // is flagged and takes the TX-on channel's setting object itself, not a copy made
                // here.
                tx_off_channel.Channel.DDRTxOff = true;
                tx_off_channel.Channel.SettingTX = tx_on_channel.Channel.SettingTX;

                // Add continuous reference
                foreach (ivF1FocalLaw fl in tx_off_channel.Channel.AllRxFocalLaws)
                {
                    if (fl.ChannelFW != null)
                    {
                        fl.ChannelFW.SettingTX = tx_on_channel.Channel.SettingTX;
                    }
                    if (fl.ChannelAT != null)
                    {
                        fl.ChannelAT.SettingTX = tx_on_channel.Channel.SettingTX;
                    }
                    if (fl.ChannelRAW != null)
                    {
                        fl.ChannelRAW.SettingTX = tx_on_channel.Channel.SettingTX;
                    }
                }
            }
        }

        /// <summary>
        /// Brings the time-slot association up to the channel table, as the General panel does on
        /// every change of the table or the mode. The reset parameter decides whether the
        /// association is rebuilt or only refreshed for the given programming mode.
        /// </summary>
        public void UpdateTimeslotsAssociation(ivF1Configuration.F1_PROGRAMMING_MODE mode, bool reset)
        {
            ivF1Configuration cfg = F1Configuration;
            // A reset, or a table missing or made for another channel list, builds a new
            // association table with the serial auto-association. The selected mode below is then
            // applied on top of it. Otherwise the existing table keeps its slots and is only
            // re-pointed at the current manager and provider.
            if (reset || cfg.TimeslotsAssociation == null || cfg.TimeslotsAssociation.Channels.Count != Channels.Count)
            {
                cfg.TimeslotsAssociation = new ivF1LogicChannelTimeslotAssociationTable(this, ActiveChannelConditionManager);
                // On a reset the serial auto-association runs here, then again in the switch when
                // the mode is serial. Parallel modes re-associate on top of it. For example, a
                // reset with PROGRAMM_PARALLEL_DDR builds a new table, associates it serially,
                // then in parallel with DDR on.
                cfg.TimeslotsAssociation.AutoAssociateSerialMode();
            }
            else
            {
                // Re-pointing keeps every slot assignment in the existing table while tying it to
                // this instance's current ActiveChannelConditionManager and channel provider.
                cfg.TimeslotsAssociation.ActiveChannelConditionManager = ActiveChannelConditionManager;
                cfg.TimeslotsAssociation.ChannelProvider = this;
            }
            switch (mode)
            {
                case ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_SERIAL:
                    cfg.TimeslotsAssociation.AutoAssociateSerialMode();
                    break;
                case ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_PARALLEL:
                    cfg.TimeslotsAssociation.AutoAssociateParallelMode(false);
                    break;
                case ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_PARALLEL_DDR:
                    cfg.TimeslotsAssociation.AutoAssociateParallelMode(true);
                    break;
                case ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_ADVANCED:
                    // Advanced mode cannot survive a reset: the DDR parallel association is
                    // applied. Without a reset, the manual assignment is left as it is.
                    if (reset)
                    {
                        cfg.TimeslotsAssociation.AutoAssociateParallelMode(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Adjust the number of time slots to the current assignments
        /// </summary>
        /// <param name="association"></param>
        private void AdjustNumberOfTimeslots(ivF1LogicChannelTimeslotAssociationTable association)
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            // Extra slots are removed from the end and missing ones are appended, so slots below
            // the used count keep their positions. For example, 5 slots with 3 used removes
            // indexes 4 and then 3, while 2 slots with 3 used appends one.
            int numberOfUsedTimeslots = association.GetNumberOfUsedTimeslots();

            // Delete additional timeslots
            while (cfg.ElectronicConfiguration.TimeSlots.Count > numberOfUsedTimeslots)
            {
                cfg.ElectronicConfiguration.RemoveTimeSlot(cfg.ElectronicConfiguration.TimeSlots.Count - 1);
            }

            // Add additional timeslots
            while (cfg.ElectronicConfiguration.TimeSlots.Count < numberOfUsedTimeslots)
            {
                // New slots start with zero repetitions and sync-out disabled, the same defaults
                // AssociateTimeSlotOldWay gives the slots it appends.
                ivTimeSlotF1 timeslotF1 = new ivTimeSlotF1();
                timeslotF1.Repetitions = 0;
                timeslotF1.EnableSyncOut = false;
                cfg.ElectronicConfiguration.AddTimeSlot(timeslotF1);
            }
        }

        /// <summary>
        /// Remove all settings from time slots
        /// </summary>
        private void RemoveAllSettingsFromTimeslots()
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            foreach (ivTimeSlotF1 ts in cfg.ElectronicConfiguration.TimeSlots)
            {
                // Removal goes from the last index, so the index stays valid as the list shrinks.
                // The slots themselves are kept and only their settings are removed.
                while (ts.Settings.Count > 0)
                {
                    ts.RemoveSetting(ts.Settings.Count - 1);
                }
            }
        }

        /// <summary>
        /// Associates the timeslot to a Channel table in a new way
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        private ivTimeSlotF1 AssociateTimeSlot(int channelIndex, ivF1ChannelTable channel, ivF1LogicChannelTimeslotAssociationTable association)
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            // The index is Timeslot - 1 because slot numbers in the association start at 1. A slot
            // number of 0, or one above the slot count, makes the list indexer throw.
            return cfg.ElectronicConfiguration.TimeSlots[association.Channels[channelIndex].Timeslot - 1];
        }

        /// <summary>
        /// Associates the timeslot to a Channel table in the old way
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        private ivTimeSlotF1 AssociateTimeSlotOldWay(int channelIndex, ivF1ChannelTable channel, ivF1LogicChannelTimeslotAssociationTable association)
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            // Picks the first slot that holds no setting on the RX board, with boards compared by
            // MAC, and appends a new default slot when every slot already has one. For example,
            // with slot A holding a setting on board X and slot B one on board Y, a channel
            // received on X lands in B.
            ivTimeSlotF1 timeslot = null;
            // Iterate over the time slots
            foreach (ivTimeSlotF1 ts in cfg.ElectronicConfiguration.TimeSlots)
            {
                bool b = true;
                // Verify that the timeslot don't contain settings with the same MAC (meaning the same electronic) than the Rx
                foreach (ivSetting se in ts.Settings)
                {
                    if (se.F1Module.InfoModule.MAC == m_rx_tx[(int)channel.RX].Board.InfoModule.MAC)
                        b = false;
                }
                if (b)
                {
                    timeslot = ts;
                    break;
                }
            }
            if (timeslot == null)
            {
                timeslot = new ivTimeSlotF1();
                timeslot.Repetitions = 0;
                timeslot.EnableSyncOut = false;
                cfg.ElectronicConfiguration.AddTimeSlot(timeslot);
            }
            return timeslot;
        }

        /// <summary>
        /// Only ivF1 metachannels owned by this system are touched. RAW ones are never stored. An
        /// FW one is not stored when every one of its channels is a monitor channel. Other
        /// techniques, and FW metachannels with any non-monitor channel, keep their current Store
        /// value.
        /// </summary>
        private void AdjustDefaultStatusForFiles()
        {
            mutLog.Add(mutLog.MessageTypes.Debug, "Adjusting Storing Files Default Properties", mutLog.CategoryTypes.ACQUISITION);
            // Only ivF1MetaChannels created by this adquisitor
            // Disable Raw A-Scans
            // Disable A-Scans if all the channels are monitoring channels

            foreach (mutProject project in m_acquisition_manager.AcquisitionProjects)
            {
                if (project.MetaChannel is ivF1MetaChannel)
                {
                    ivF1MetaChannel metachannel = (project.MetaChannel as ivF1MetaChannel);
                    if (metachannel.AcquisitionSystem != null)
                    {
                        if (metachannel.AcquisitionSystem == this)
                        {
                            if (metachannel.Technique == TechniqueType.RAW)
                            {
                                metachannel.Store = false;
                            }
                            else if (metachannel.Technique == TechniqueType.FW)
                            {
                                // Monitor channels are counted and compared with the total. An FW
                                // metachannel with no channels gives n = 0 = count, so it is also
                                // set not to store.
                                int n = 0;
                                for (int i = 0; i < metachannel.ChannelsCount(); i++)
                                {
                                    ivF1Channel channel = metachannel.Channels(i) as ivF1Channel;
                                    if (channel.Monitor)
                                        n++;
                                }
                                if (n == metachannel.ChannelsCount())
                                {
                                    metachannel.Store = false;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Physical channels that no channel table references are dropped, IDs are shifted to start
        /// at 0, and then every setting that no remaining physical channel uses as RX or TX is
        /// removed from the electronic configuration.
        /// </summary>
        private void RemoveUnusedChannels(List<ivF1ChannelTable> channel_list)
        {
            List<ivPhysicalChannel> remove = new List<ivPhysicalChannel>();
            // Remove unused physical channels from table
            for (int i = 0; i < m_physical_channels.Count; i++)
            {
                // pc_remove becomes true when some table entry references this physical channel,
                // and only channels left false are collected. They are removed after the loop so
                // the index walk over m_physical_channels is not disturbed.
                bool pc_remove = false;
                for (int j = 0; j < channel_list.Count; j++)
                {
                    if (channel_list[j].Channel == m_physical_channels[i])
                    {
                        pc_remove = true;
                    }
                }
                if (!pc_remove)
                {
                    remove.Add(m_physical_channels[i]);
                }
            }
            for (int i = 0; i < remove.Count; i++)
            {
                m_physical_channels.Remove(remove[i]);
            }
            remove.Clear();

            // Id's from 0
            MakePhysicalChannelIdStartWithZero();

            // Remove unused settings
            List<ivSetting> remove2 = new List<ivSetting>();
            // remove_set marks a setting used as SettingRX or SettingTX by a remaining channel,
            // and only unmarked settings are collected. They are removed in a second loop because
            // the Settings collection is being enumerated here.
            foreach (ivSetting set in F1Configuration.ElectronicConfiguration.Settings)
            {
                bool remove_set = false;
                foreach (ivF1PhysicalChannel pc in m_physical_channels)
                {
                    if (pc.SettingRX == set)
                        remove_set = true;
                    if (pc.SettingTX == set)
                        remove_set = true;
                }
                if (!remove_set)
                    remove2.Add(set);
            }
            foreach (ivSetting set in remove2)
            {
                F1Configuration.ElectronicConfiguration.RemoveSetting(set);
            }
        }


        private void MakePhysicalChannelIdStartWithZero()
        {
            // IDs are shifted so the lowest becomes 0 while the gaps between them are kept; with
            // no physical channels left there is nothing to shift.
            UInt32 minId = m_physical_channels.Select(ch => ch.ID).DefaultIfEmpty().Min();
            // For example, IDs 3, 5 and 6 give minId 3 and become 0, 2 and 3. DefaultIfEmpty makes
            // an empty list yield 0 instead of Min throwing, and the unsigned subtraction cannot
            // underflow because minId is the smallest ID.
            m_physical_channels.ForEach(ch => ch.ID -= minId);
        }
        /// <summary>
        /// Verify AFG is setted on pulser settings
        /// </summary>
        private void VerifyPulserStatus()
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            cfg.ElectronicConfiguration.VerifyPulserStatus();
        }
        /// <summary>
        /// Recomputes time slot durations and updates the time slots time related preferences (i.e. maximum allowed prf depending on frame freq
        /// AND SETS SETTING PRIORITIES BY CALLING  CALIBRATION/NORMAL PRF USAGE (table maybe should be called) wizard to reorganice/initialize setting priorities
        /// </summary>
        /// <param name="cfg"></param>
        private void AutoAdjustTimeSlotsDuration(ivF1Configuration cfg, ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source, bool programm)
        {
            // Both branches first fit slot durations to the settings, then take the configured
            // PRF. That PRF may be corrected by AdjustTimeSlotsFreeTime, which returns the rate
            // actually used, before it is turned into trigger periods.
            if (m_acquisition_manager.CalibrationMode)
            {
                cfg.ElectronicConfiguration.AutoAdjustTimeSlotDurationToSettings(programm);
                double true_prf = cfg.CalibrationPRF;
                if (cfg.ElectronicConfiguration.AutoAdjustTimeSlotsFreeTime)
                {
                    true_prf = cfg.ElectronicConfiguration.AdjustTimeSlotsFreeTime(true_prf);
                }

                // Same in source and dest
                cfg.ElectronicConfiguration.Trigger.Mode = WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_FIRST_PERIOD;
                // Period1 is ceil((1 / prf) × 62500000). For example, a PRF of 1000 gives 62500.
                // Calibration copies that value into Period2 and uses the first-period mode with
                // the given source alone.
                cfg.ElectronicConfiguration.Trigger.Period1 = (uint)Math.Ceiling((1.0 / true_prf) * 62500000.0);
                cfg.ElectronicConfiguration.Trigger.Period2 = cfg.ElectronicConfiguration.Trigger.Period1;
                cfg.ElectronicConfiguration.Trigger.TriggerSourceFlags = (uint)trigger_source;
                if (programm)
                {
                    cfg.ElectronicConfiguration.Program(cfg.ElectronicConfiguration.Trigger);
                }
            }
            else
            {
                cfg.ElectronicConfiguration.AutoAdjustTimeSlotDurationToSettings(programm);
                double true_prf = cfg.AcquisitionPRF;
                if (cfg.ElectronicConfiguration.AutoAdjustTimeSlotsFreeTime)
                {
                    true_prf = cfg.ElectronicConfiguration.AdjustTimeSlotsFreeTime(true_prf);
                }

                cfg.ElectronicConfiguration.Trigger.Period1 = (uint)Math.Ceiling((1.0 / true_prf) * 62500000.0);
                // Outside calibration Period2 is at least 2500000. A PRF of 1000 gives Period1 =
                // 62500 and Period2 stays 2500000, while a PRF of 20 gives Period1 = 3125000,
                // which Period2 then copies.
                cfg.ElectronicConfiguration.Trigger.Period2 = 2500000u;
                if (cfg.ElectronicConfiguration.Trigger.Period2 < cfg.ElectronicConfiguration.Trigger.Period1)
                {
                    cfg.ElectronicConfiguration.Trigger.Period2 = cfg.ElectronicConfiguration.Trigger.Period1;
                }

                // The PRF2 flag is always combined with the given source here. For example, a
                // machine-flag source becomes machine | PRF2.
                cfg.ElectronicConfiguration.Trigger.TriggerSourceFlags = (uint)trigger_source | (uint)ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                // In coordinates or external mode: double trigger
                if (cfg.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES || cfg.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL)
                {
                    // Trigger.Mode changes only for coordinate and external triggering. For PRF
                    // triggering it keeps whatever value the trigger object already had.
                    cfg.ElectronicConfiguration.Trigger.Mode = WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_BOTH_PERIODS;
                }
                if (programm)
                {
                    // When programming, every FPA128M setting has its scan programmed before the
                    // global program call that sends the trigger.
                    foreach (ivSetting set in cfg.ElectronicConfiguration.Settings)
                    {
                        if (set.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        {
                            ivSettingFPA128M fpa = (set as ivSettingFPA128M);
                            fpa.Program(fpa.Scan);
                        }
                    }

                    cfg.ElectronicConfiguration.Program(cfg.ElectronicConfiguration.Trigger);
                }
            }
            // Array scan PRF is maximised in both modes, whether or not programm is set.
            MaximiseScanPrfArrayChannels(cfg);
        }
        /// <summary>
        /// Api for old calls (to remove)
        /// </summary>
        /// <param name="programm">Program the hardware boards</param>
        public void AutoAdjustTimeSlotsDuration(bool programm)
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;
            // The acquisition trigger is mapped to a validation source. Calibration, PRF and any
            // unlisted value give PRF1, coordinates give the machine flag, and external gives
            // sync-in. ProgramSettingsAndTimeSlots uses the same mapping.
            ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            if (m_acquisition_manager.CalibrationMode)
            {
                trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            }
            else
                switch (cfg.AcquisitionTrigger)
                {
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_PRF:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                        break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_MACHINE_FLAG;
                        break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_SYNC_IN_FLAG;
                        break;
                    default:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                        break;
                }
            AutoAdjustTimeSlotsDuration(cfg, trigger_source, programm);

            // Slot durations are pushed to the boards only after the overload above has computed
            // them and programmed the trigger.
            if (programm)
            {
                cfg.ElectronicConfiguration.ProgramTimeSlotsDuration();
            }
        }

        /// <summary>
        /// Programs 
        /// </summary>
        public void ProgramSettingsAndTimeSlots()
        {
            ivF1Configuration cfg = (ivF1Configuration)m_configuration;

            mutLog.Add(mutLog.MessageTypes.Information, "ivF1: Programing settings", mutLog.CategoryTypes.ACQUISITION);

            // The order matters. Focal laws are cleared and settings and slots reset first, then
            // come the encoder trigger, slots and settings. Metachannels are committed next, and
            // store defaults are adjusted last over the acquisition projects then present.
            ClearFocalLaws();

            cfg.ElectronicConfiguration.ResetSettingsAndTimeSlots();

            ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            if (m_acquisition_manager.CalibrationMode)
            {
                trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            }
            else
                switch (cfg.AcquisitionTrigger)
                {
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_PRF:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                        break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_MACHINE_FLAG;
                        break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_SYNC_IN_FLAG;
                        break;
                    default:
                        trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                        break;
                }
            // Program trigger for machine encoders
            ProgramTriggerForEncoders(cfg, trigger_source);

            // Program timeslots
            cfg.ElectronicConfiguration.ProgramTimeSlots();

            // Program settings
            cfg.ElectronicConfiguration.ProgramSettings();

            // Commit metachannels to PH
            m_acquisition_manager.CommitMetachannels();

            // Adjust status for unsed metachannels
            AdjustDefaultStatusForFiles();
        }

        /// <summary>
        /// Copy discoveres
        /// </summary>
        public void CopyDiscoveredToConfiguration()
        {
            mutLog.Add(mutLog.MessageTypes.Information, "ivF1: Copy discovered to configuration", mutLog.CategoryTypes.ACQUISITION);
            // Copy from discovered to configuration
            bool last_trigger_enable = ((ivF1Configuration)m_configuration).ElectronicConfiguration.Trigger.Enable;
            F1Configuration = new ivF1Configuration(m_discovered_electronic);
            // Set equipment
            F1Configuration.ElectronicConfiguration.Equipment = this;
            // Restore trigger_enable
            ((ivF1Configuration)m_configuration).ElectronicConfiguration.Trigger.Enable = last_trigger_enable;
			OnAfterProgram();
		}
        #endregion

        #region Private methods
        /// <summary>
        /// Compute encoders
        /// </summary>
        private void ComputeEncoders(ivF1Configuration cfg)
        {
            // Each Compute method clears its list before refilling it, so each call rebuilds it
            // from the current electronic configuration instead of appending duplicates.
            m_encoders.Clear();
            AddEncoders(cfg.ElectronicConfiguration, m_encoders, false);
        }
        /// <summary>
        /// Compute digital inputs
        /// </summary>
        private void ComputeDigitalInputs(ivF1Configuration cfg)
        {
            m_digital_inputs.Clear();
            AddDigitalInputs(cfg.ElectronicConfiguration, m_digital_inputs);
            for (int i = 0; i < m_digital_inputs.Count; i++)
            {
                // Digital input IDs are renumbered by list position, so the inputs found get IDs
                // 0, 1, 2 and so on in the order AddDigitalInputs returned them.
                m_digital_inputs[i].Input.Id = Convert.ToUInt32(i);
            }
        }
        /// <summary>
        /// Compute digital outputs
        /// </summary>
        private void ComputeDigitalOutputs(ivF1Configuration cfg)
        {
            m_digital_outputs.Clear();
            AddDigitalOutputs(cfg.ElectronicConfiguration, m_digital_outputs);
        }

        /// <summary>
        /// Create a table of digital RXTX pairs
        /// </summary>
        private void ComputeRXTX(ivF1Configuration cfg)
        {
            m_rx_tx.Clear();
            AddRXTX(cfg.ElectronicConfiguration, m_rx_tx);
        }
        /// <summary>
        /// Program trigger for encoders
        /// </summary>
        private void ProgramTriggerForEncoders(ivF1Configuration cfg, ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger)
        {
            // The electronic configuration is passed as the root module, and the recursive walk
            // below covers every module under it.
            ProgramTriggerSourceMachineFrames(cfg.ElectronicConfiguration, trigger);
        }

        /// <summary>
        /// Program trigger for machine frames (only module is FSC or FMI12)
        /// </summary>
        /// <param name="trigger">Original trigger</param>
        private void ProgramTriggerSourceMachineFrames(ivF1Module module, ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger)
        {
            ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_encoders = trigger;

            // Only FSC and FMI12 modules have a machine frame programmed. The trigger flags are
            // set when at least one encoder is enabled and cleared to 0 when none is, and the
            // frame is programmed in both cases. Other module types are only walked for
            // submodules.
            switch (module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    ivFSC fsc = ((ivFSC)module);
                    int nEnc = 0;
                    foreach (ivF1Encoder encoder in fsc.Encoders)
                    {
                        if (encoder.Enable)
                            nEnc++;
                    }
                    if (nEnc > 0)
                    {
                        fsc.MachineFrame.TriggerFlags = (UInt32)trigger_encoders;
                    }
                    else
                    {
                        fsc.MachineFrame.TriggerFlags = 0;
                    }
                    fsc.Program(fsc.MachineFrame);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    ivFMI12 fmi12 = ((ivFMI12)module);
                    int nEnc2 = 0;
                    foreach (ivF1Encoder encoder in fmi12.Encoders)
                    {
                        if (encoder.Enable)
                            nEnc2++;
                    }
                    if (nEnc2 > 0)
                    {
                        fmi12.MachineFrame.TriggerFlags = (UInt32)trigger_encoders;
                    }
                    else
                    {
                        fmi12.MachineFrame.TriggerFlags = 0;
                    }
                    fmi12.Program(fmi12.MachineFrame);
                    break;
            }

            // Recursion passes the same trigger to each submodule, so the whole tree is covered
            // depth first. A module with ModulesNumber 0 ends that branch.
            for (uint i = 0; i < module.ModulesNumber; i++)
            {
                ProgramTriggerSourceMachineFrames(module.GetModule(i), trigger);
            }
        }
        #endregion
    }
}
