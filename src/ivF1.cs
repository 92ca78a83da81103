/*
 * Switches ultrasonic channels on and off in their timeslots according to active-channel
 * conditions, and programs acquisition and gate settings on FPR8A modules. Reprogramming disables
 * the PRF trigger and sends the current master and slave tool to the low-level wrapper. Then, for
 * each condition, it groups that condition's channels by timeslot, detaches them, and reattaches
 * them only when the machine-tool condition holds. The trigger is turned back on only if it was on
 * before. Each FPR8A method blocks frame writing on its reconstructer managers, corrects and
 * programs the setting, refreshes the channel fields, releases the managers, and raises a
 * channel-change notification.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;

using ivKernel;
using mutKernel;
using ivGUIKernel;
using ivF1Commands;

using WivF1;
using ivF1.ActiveChannelCondition.Interfaces;
using ivF1.MachineTool.Implementations;
using ivF1.LogicalSignals.Interfaces;
using ivF1.LogicalSignals.Implementations;
using ivF1.FTT2.SubmoduleDetection.Interfaces;
using ivF1.Messages.Implementations;




namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem,
    IivF1PhysicalSignalHighLevelStatusProvider
    {
        #region Attributes

        private System.EventHandler m_onDisableCine;


        /// <summary>
        /// Created by InitializeActiveChannelConditionManager and set to null by
        /// DestroyActiveChannelConditionMananger.
        /// ReprogramUTConfigurationAccordingActiveChannelConditions reads its conditions, so it
        /// must only run between those two calls.
        /// </summary>
        private IivF1ActiveChannelConditionManager m_active_channel_condition_manager;

        internal List<ivF1ChannelTable> Channels;
        /// <summary>
        /// InitializeCommandDescriptionManager calls Initialize on this field without a null check,
        /// so it must already be assigned when discovery runs.
        /// </summary>
        private ivF1CommandDescriptionManager m_cmd_description_manager;
        private ivF1PhysicalSignalHighLevelStatus m_status;
        private ivF1RefreshStatusLogicalSignalWorker m_refresh_status_logical_signal_worker;
        private IivF1LogicalSignalManager m_signal_manager;
        private ivF1MessageManager m_message_manager;
        private ivF1SystemVersionManager m_system_version_manager;

        #region module variables
        /// <summary>
        /// Low-level wrapper that NotifyToolsToLowLevel sends the master and slave machine tools to
        /// before channels are reassigned.
        /// </summary>
        protected WivF1.WivF1 m_wrapper;
        protected ivF1Configuration m_discovered_electronic;      
        protected ivF1Driver m_driver;
        protected ivElectronicList<ivF1EncoderInBoard> m_encoders;       
        protected ivElectronicList<ivF1DigitalInputInBoard> m_digital_inputs;
        protected ivElectronicList<ivF1DigitalOutputInBoard> m_digital_outputs;
        protected SortedDictionary<int, BoardChannelRXTX> m_rx_tx;
        protected ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS m_trigger_source;              
        #endregion

        #region GUIs

        // General Control
        private ivF1GeneralControl m_general_control;
        // TCG & Echoes
        private ivEchoesControl m_panel_echoes_control;
        private ivEchoesControl m_form_echoes_control;
        // Encoders
        private ivF1EncodersControl m_panel_encoders_control;
        private ivF1EncodersControl m_form_encoders_control;
        // Machine Position
        private ivF1MachinePositionControl m_panel_machine_position_control;
        private ivF1MachinePositionControl m_form_machine_position_control;
		// IIR Filters
        private ivF1IIRFilterControl m_panel_iir_filters_control;
        private ivF1IIRFilterControl m_form_iir_filters_control;
		// Thikness Menu
        private ivThicknessMeasures m_panel_thickness_control;
        private ivThicknessMeasures m_form_thickness_control;
        // Measures
        private ivCursorsMeasuresControl m_form_cursor_measures;
        private ivCursorsMeasuresControl m_panel_cursor_measures;
        // Data Files
        private ivF1DataFileControl m_panel_data_files;
        // Digital IO
        private ivF1IOControl m_form_io_digital;
        private ivF1IOControl m_panel_io_digital;
        // Interface Gate Alarms
        private ivInterfaceGateAlarmsControl m_form_interface_gate_alarms;
        private ivInterfaceGateAlarmsControl m_panel_interface_gate_alarms;
        // Control KUKA
        private ivKUKAControl m_panel_kuka_fsd;
        private ivKUKAControl m_form_kuka_fsd;
        // Calibration
        private ivF1CalibrationControl m_calibration_control;
        #endregion

        private ivF1SpecificSettings m_specific_f1_settings;
     
        private IivFTT2SubmoduleDetector m_submodule_detector;
        private bool m_discovered;

        #endregion

        /// <summary>
        /// Supplies the master and slave tools that are pushed to the wrapper, and is handed to
        /// each condition verifier. It is null after DestroyCurrentToolManager, so any
        /// reprogramming after that dereferences null.
        /// </summary>
        public MachineTool.Implementations.ivF1CurrentToolManager CurrentToolManager { get; set; }
        private void InitializeCurrentToolManager()
        {
            CurrentToolManager = new ivF1CurrentToolManager();
        }
        private void DestroyCurrentToolManager()
        {
            CurrentToolManager = null;
        }
        /// <summary>
        /// Builds a new verifier over the current tool manager on every call. Its answer alone
        /// decides whether a machine-tool condition's channels are reattached after being detached.
        /// </summary>
        bool VerifyIfMachineToolConditionIsSatisfied(MachineTool.Implementations.ivF1MachineToolActiveChannelCondition ivF1MachineToolActiveChannelCondition)
        {
            var machineToolConditionVerifier = new MachineTool.Implementations.ivF1MachineToolActiveChannelConditionVerifier(CurrentToolManager);
            return machineToolConditionVerifier.ConditionsIsSatisfied(ivF1MachineToolActiveChannelCondition);
        }
        void ConfigureMachineToolActiveConditionsBeforeReprogrammingChannels()
        {
            NotifyToolsToLowLevel(CurrentToolManager.MasterTool, CurrentToolManager.SlaveTool);
        }
        /// <summary>
        /// Sends the master tool first and then the slave tool; both come from CurrentToolManager
        /// at the time of the call.
        /// </summary>
        void NotifyToolsToLowLevel(F1Enums.F1_MACHINE_TOOL_ENUM masterTool, F1Enums.F1_MACHINE_TOOL_ENUM slaveTool)
        {
            m_wrapper.SetMasterTool(masterTool);
            m_wrapper.SetSlaveTool(slaveTool);
        }

        public IivF1ActiveChannelConditionManager ActiveChannelConditionManager { get { return m_active_channel_condition_manager; } }
        /// <summary>
        /// Order matters: the trigger state is read and the PRF disabled before any timeslot
        /// association changes. Tools are pushed before conditions are evaluated. The PRF is
        /// re-enabled only if it was enabled at entry. If reassignment throws, the restart is never
        /// reached and the trigger stays disabled.
        /// </summary>
        public void ReprogramUTConfigurationAccordingActiveChannelConditions()
        {
            // MustReprogramActiveChannels always returns true, so this guard never returns early.
            if (!MustReprogramActiveChannels())
                return;
            // The trigger Enable flag is captured before DisablePrf, so the returned value is the
            // state before this call.
            bool wasStarted = StopPRFToConfigureActiveChannelsAndGetPreviousStatus();
           
            ConfigureSystemForeachSpecificTypeOfCondition();   
            ReassignActiveChannelsAccordingConditions();

            if (wasStarted)
                StartPRFToConfigureActiveChannels();
        }
        void ConfigureSystemForeachSpecificTypeOfCondition()
        {
            ConfigureMachineToolActiveConditionsBeforeReprogrammingChannels();
        }
        void ReassignActiveChannelsAccordingConditions()
        {
            // Conditions are handled one at a time. A condition whose check fails leaves its
            // channels detached from their timeslots, because detaching happens before the check.
            foreach (IivF1ActiveChannelCondition condition in ActiveChannelConditionManager.GetConditions())
            {
                ReassignActiveChannelsAccordingCondition(ActiveChannelConditionManager, condition);
            }
        }
        void StartPRFToConfigureActiveChannels()
        {
            // m_configuration is cast to ivF1Configuration here and in the other association
            // helpers; any other configuration type raises InvalidCastException.
            var electronicConfiguration = ((ivF1Configuration)m_configuration).ElectronicConfiguration;
            electronicConfiguration.EnablePrf();
        }
        bool StopPRFToConfigureActiveChannelsAndGetPreviousStatus()
        {
            var electronicConfiguration = ((ivF1Configuration)m_configuration).ElectronicConfiguration;
            bool prevStatus = electronicConfiguration.Trigger.Enable;
            electronicConfiguration.DisablePrf();
            return prevStatus;
        }
        bool MustReprogramActiveChannels()
        {
            return true;
        }
        void InitializeActiveChannelConditionManager()
        {
            m_active_channel_condition_manager = new ActiveChannelCondition.Implementations.ivF1ActiveChannelConditionManager();
        }
        void DestroyActiveChannelConditionMananger()
        {
            m_active_channel_condition_manager = null;
        }
        /// <summary>
        /// Channels are grouped and detached before the condition type is tested. For a condition
        /// that is not a machine-tool condition, its channels are already detached when the
        /// ArgumentException is thrown. Example: condition "A" with logic channel 3 in timeslot T:
        /// channel 3 is detached from T, then reattached to T only if the verifier accepts "A".
        /// </summary>
        void ReassignActiveChannelsAccordingCondition(IivF1ActiveChannelConditionManager conditionManager, IivF1ActiveChannelCondition condition)
        {
            var timeslots = GroupChannelsByTimeslots(condition);
            DisassociateChannelsFromTimeslots(timeslots);

            if (condition is MachineTool.Implementations.ivF1MachineToolActiveChannelCondition)
            {
                if (VerifyIfMachineToolConditionIsSatisfied(condition as MachineTool.Implementations.ivF1MachineToolActiveChannelCondition))
                    ReassignChannelsWithSatisfiedCondition(condition, timeslots);
            }
            else
            {
                throw new ArgumentException("Condition not supported");
            }
        }
        void DisassociateChannelsFromTimeslots(Dictionary<ivTimeSlotF1, List<ivF1LogicChannelTimeslotAssociationTableItem>> timeslots)
        {
            foreach (ivTimeSlotF1 timeslot in timeslots.Keys)
            {
                timeslots[timeslot].ForEach(channel =>
                {
                    DisassociateChannelFromTimeslot(channel);
                });
            }
        }
        /// <summary>
        /// Returns a map from each timeslot to the channels of this condition that currently sit in
        /// it, where the timeslot is the RX setting's TimeSlot. Grouping must run before any
        /// detaching, because a detached channel no longer reports a timeslot.
        /// </summary>
        Dictionary<ivTimeSlotF1, List<ivF1LogicChannelTimeslotAssociationTableItem>> GroupChannelsByTimeslots(IivF1ActiveChannelCondition condition)
        {
            Dictionary<ivTimeSlotF1, List<ivF1LogicChannelTimeslotAssociationTableItem>> timeslots = new Dictionary<ivTimeSlotF1, List<ivF1LogicChannelTimeslotAssociationTableItem>>();
            // Without an association table no channel table was programmed into this
            // configuration, so no channel belongs to the condition.
            if (F1Configuration.TimeslotsAssociation == null)
                return timeslots;
            // Condition names are matched with string equality, so case and spacing must match
            // exactly.
            foreach (var channel in F1Configuration.TimeslotsAssociation.Channels.Where(channel => channel.ConditionName == condition.Name))
            {
                var timeslot = GetAssociatedTimeSlot(channel);
                // The first channel without a timeslot stops the grouping. The partial map built
                // so far is returned and later channels of the condition are skipped, so they are
                // neither detached nor reattached.
                if (timeslot == null)
                {
                    mutLog.Add(mutLog.MessageTypes.Error, "OnActiveChannelConditionChanged:Timeslot not found", mutLog.CategoryTypes.Debug);
                    return timeslots;
                }
               
                if (!timeslots.ContainsKey(timeslot))
                {
                    timeslots[timeslot] = new List<ivF1LogicChannelTimeslotAssociationTableItem>();
                }
                timeslots[timeslot].Add(channel);
            }
            return timeslots;
        }
        /// <summary>
        /// The timeslot is looked up again; if none is found there is nothing to detach and the
        /// call returns quietly.
        /// </summary>
        void DisassociateChannelFromTimeslot(ivF1LogicChannelTimeslotAssociationTableItem channel)
        {
            ivTimeSlotF1 ts = GetAssociatedTimeSlot(channel);
            if (ts == null)
                return;          
            
            ivF1Configuration config = (ivF1Configuration)m_configuration;
            ivSetting rxSetting = GetRxSetting(channel);
            ivSetting txSetting = GetTxSetting(channel);

            config.ElectronicConfiguration.DisassociateSetting(ts, rxSetting);
            // RX and TX can be the same setting object. The reference check keeps that single
            // setting from being detached twice from the same timeslot.
            if (!object.ReferenceEquals(rxSetting, txSetting))
            {
                config.ElectronicConfiguration.DisassociateSetting(ts, txSetting);
            }
        }
        /// <summary>
        /// Allows at most one channel of the condition per timeslot. Example: timeslot T holds
        /// logic channels 2 and 4, both under "A". Channel 2 is reattached to T; channel 4 logs an
        /// error and the method returns, so channel 4 and the channels of any timeslot not yet
        /// visited stay detached.
        /// </summary>
        void ReassignChannelsWithSatisfiedCondition(IivF1ActiveChannelCondition condition, Dictionary<ivTimeSlotF1, List<ivF1LogicChannelTimeslotAssociationTableItem>> timeslots)
        {
            foreach (ivTimeSlotF1 timeslot in timeslots.Keys)
            {
                int associatedChannelsCount = 0;
                
                foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in timeslots[timeslot])
                {
                    // The grouped lists hold only channels of this condition, so every entry
                    // passes this name check.
                    if (string.Equals(channel.ConditionName, condition.Name))
                    {
                        if (associatedChannelsCount > 0)
                        {
                            mutLog.Add(mutLog.MessageTypes.Error, "ReassignChannelsWithSatisfiedCondition:Several channels associated to same condition", mutLog.CategoryTypes.Debug);
                            return;
                        }
                        AssociateChannelToTimeslot(channel, timeslot);
                        ++associatedChannelsCount;
                    }
                }

                if (associatedChannelsCount == 0)
                {
                    mutLog.Add(mutLog.MessageTypes.Warning, string.Format("ReassignChannelsWithSatisfiedCondition:No channel associated to condittion {0}", condition.Name), mutLog.CategoryTypes.Debug);
                    return;
                }
            }       
        }
        /// <summary>
        /// Mirrors DisassociateChannelFromTimeslot: RX is attached first, and TX only when it is a
        /// different object, so a shared setting is attached once.
        /// </summary>
        void AssociateChannelToTimeslot(ivF1LogicChannelTimeslotAssociationTableItem channel, ivTimeSlotF1 timeslot)
        {
            ivSetting rxSetting = GetRxSetting(channel);
            ivSetting txSetting = GetTxSetting(channel);

            ivF1Configuration config = (ivF1Configuration)m_configuration;
            config.ElectronicConfiguration.AssociateSetting(timeslot, rxSetting);

            if (!object.ReferenceEquals(rxSetting, txSetting))
            {
                config.ElectronicConfiguration.AssociateSetting(timeslot, txSetting);
            }
        }
        /// <summary>
        /// LogicChannel is 1-based: logic channel 1 reads PhysicalChannels[0]. A logic channel of 0
        /// gives index -1 and throws. The entry must be an ivF1PhysicalChannel or the cast fails.
        /// </summary>
        ivSetting GetRxSetting(ivF1LogicChannelTimeslotAssociationTableItem channel)
        {
            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.PhysicalChannels[(int)channel.LogicChannel-1];
            return ch.SettingRX;
        }
        ivSetting GetTxSetting(ivF1LogicChannelTimeslotAssociationTableItem channel)
        {
            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.PhysicalChannels[(int)channel.LogicChannel-1];            
            return ch.SettingTX;
        }
        /// <summary>
        /// The timeslot comes from the RX setting only; a TX setting in another timeslot is not
        /// consulted.
        /// </summary>
        ivTimeSlotF1 GetAssociatedTimeSlot(ivF1LogicChannelTimeslotAssociationTableItem channel)
        {
            return GetRxSetting(channel).TimeSlot;
        }
    

        internal ivF1CommandDescriptionManager CommandDescriptionManager { get { return m_cmd_description_manager; } }
        void InitializeCommandDescriptionManager()
        {
            m_cmd_description_manager.Initialize();
        }
        void DestroyCommandDescriptionManager()
        {
            // Safe to call more than once. The manager is only cleared, so the next discovery
            // initializes it again.
            if (m_cmd_description_manager != null)
            {
                m_cmd_description_manager.Clear();
            }
        }


        /// <summary>
        /// Applies the 8-bit acquisition flag on an FPR8A channel; other module types return
        /// without changes. Both FW and AT reconstructer managers are blocked while fields, the
        /// frame definition and hardware change, and both are released only after programming.
        /// </summary>
        public void ProgramSettingFPR8AACQ8BitsMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            ivF1FocalLaw focalLaw1 = channel.ActiveFocalLaw;
            ivSettingFPR8A set = (ivSettingFPR8A)channel.SettingRX;

            this.BlockWriteFrames(focalLaw1.ProjectFW.ReconstructerManager);
            this.BlockWriteFrames(focalLaw1.ProjectAT.ReconstructerManager);

            // 8-bit mode and compression are not kept on together. Example: 8-bit on, compression
            // on, prescaler 4 becomes compression off, prescaler 1, before the FW and AT fields
            // are refreshed.
            if (set.AcqASCAN.Mode8BitsOn && set.AcqASCAN.CompressionOn)
            {
                set.AcqASCAN.CompressionOn = false;
                set.AcqASCAN.Preescaler = 1;
            }

            ((ivF1Channel)set.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)set.ChannelAT).UpateFieldFromSetting(true);

            // The frame definition is rebuilt using the acquisition manager's calibration mode,
            // and the updated meta channel is then handed to the FW reconstructer.
            focalLaw1.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focalLaw1.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw1.ProjectFW.MetaChannel);

            // The setting is programmed after the fields are refreshed, unlike the compression
            // method, which programs first.
            set.Program(set.AcqASCAN);
            
            this.ReleaseWriteFrames(focalLaw1.ProjectFW.ReconstructerManager);
            this.ReleaseWriteFrames(focalLaw1.ProjectAT.ReconstructerManager);

            this.OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Signal, 0);
        }

       
        /// <summary>
        /// Applies the compression flag on an FPR8A channel. Only the FW reconstructer manager is
        /// blocked here. Compression off forces prescaler 1 and 8-bit off. Compression on forces a
        /// prescaler of at least 2 and 8-bit off.
        /// </summary>
        public void ProgramSettingFPR8AACQCompressMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            ivF1FocalLaw focalLaw1 = channel.ActiveFocalLaw;
            ivSettingFPR8A set = (ivSettingFPR8A)channel.SettingRX;
            this.BlockWriteFrames(focalLaw1.ProjectFW.ReconstructerManager);

            if (!set.AcqASCAN.CompressionOn)
	        {
                set.AcqASCAN.Preescaler = 1;
		        set.AcqASCAN.Mode8BitsOn=false;
	        }
           
            // Example: compression on with prescaler 0 or 1 becomes 2; a prescaler of 4 stays 4.
            if (set.AcqASCAN.CompressionOn && set.AcqASCAN.Preescaler <= 1)
                set.AcqASCAN.Preescaler = 2;
            if (set.AcqASCAN.CompressionOn)
                set.AcqASCAN.Mode8BitsOn = false;

            set.Program(set.AcqASCAN);

            ((ivF1Channel)set.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)set.ChannelAT).UpateFieldFromSetting(true);       
                   
            // The frame definition is refreshed after programming and after the field updates, so
            // it reflects the corrected prescaler and flags.
            focalLaw1.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focalLaw1.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw1.ProjectFW.MetaChannel);
                        
            this.ReleaseWriteFrames(focalLaw1.ProjectFW.ReconstructerManager);

            this.OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Signal, 0);
        }

        /// <summary>
        /// Clamps the prescaler to 2..64 with compression on, or to 1..64 with it off, then
        /// refreshes FW, RAW (where there is one) and AT fields and DACs before programming. A prescaler of 0 becomes 2
        /// with compression and 1 without.
        /// </summary>
        public void ProgramSettingFPR8APreescalerACQ(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            ivF1FocalLaw focalLaw1 = channel.ActiveFocalLaw;
            ivSettingFPR8A set = (ivSettingFPR8A)channel.SettingRX;
                        
            this.BlockWriteFrames(focalLaw1.ProjectFW.ReconstructerManager);
            this.BlockWriteFrames(focalLaw1.ProjectAT.ReconstructerManager);

            // The two branches differ only in the lower bound. Example: compression on with
            // prescaler 1 gives 2, and 100 gives 64. Compression off with 0 gives 1.
            if (set.AcqASCAN.CompressionOn)
            {
                if (set.AcqASCAN.Preescaler < 2)
                   set.AcqASCAN.Preescaler = 2;

                if (set.AcqASCAN.Preescaler > 64)
                    set.AcqASCAN.Preescaler = 64;

                ((ivF1Channel)set.ChannelFW).UpateFieldFromSetting(true);
                // The FW meta channel is re-set right after the FW field refresh, before the RAW
                // and AT channels are updated.
                focalLaw1.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw1.ProjectFW.MetaChannel);
                if (set.ChannelRAW != null)
                    ((ivF1Channel)set.ChannelRAW).UpateFieldFromSetting(true);
                ((ivF1Channel)set.ChannelAT).UpateFieldFromSetting(true);
                ((ivF1Channel)set.ChannelFW).UpdateDAC();
                ((ivF1Channel)set.ChannelAT).UpdateDAC();
                
                set.Program(set.AcqASCAN);

            }
            else
            {
                if (set.AcqASCAN.Preescaler < 1)
                    set.AcqASCAN.Preescaler = 1;
                if (set.AcqASCAN.Preescaler > 64)
                    set.AcqASCAN.Preescaler = 64;
                
                ((ivF1Channel)set.ChannelFW).UpateFieldFromSetting(true);
                focalLaw1.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw1.ProjectFW.MetaChannel);
                if (set.ChannelRAW != null)
                    ((ivF1Channel)set.ChannelRAW).UpateFieldFromSetting(true);
                ((ivF1Channel)set.ChannelAT).UpateFieldFromSetting(true);
                ((ivF1Channel)set.ChannelFW).UpdateDAC();
                ((ivF1Channel)set.ChannelAT).UpdateDAC();
                
                set.Program(set.AcqASCAN);
            }
         
            // The timeslot duration adjustment runs after the new prescaler is programmed and
            // while both reconstructer managers are still blocked.
            AutoAdjustTimeSlotsDuration(true);

            // Managers are released in the reverse order of blocking: AT first, then FW.
            this.ReleaseWriteFrames(focalLaw1.ProjectAT.ReconstructerManager);
            this.ReleaseWriteFrames(focalLaw1.ProjectFW.ReconstructerManager);

            this.OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Signal, 0);
        }

        /// <summary>
        /// Corrects an FPR8A gate, programs it, and copies it to the logical AT gate and, when
        /// present, the FW gate. Unlike the other FPR8A methods, it allows ProjectFW and ChannelFW
        /// to be missing.
        /// </summary>
        public void ProgramSettingFPR8AGate(ivF1PhysicalChannel channel, ivF1Gate gate, int gate_index)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            ivF1FocalLaw focalLaw1 = channel.ActiveFocalLaw;
            ivSettingFPR8A set = (ivSettingFPR8A)channel.SettingRX;

            this.BlockWriteFrames(focalLaw1.ProjectAT.ReconstructerManager);
            // With no FW project, null is passed to the block and release calls.
            this.BlockWriteFrames(focalLaw1.ProjectFW?.ReconstructerManager);

            // Correcion del Gate
            if (gate.NumberOfEchoes > 8)
                gate.NumberOfEchoes = 8;
            if (gate.NumberOfEchoes < 1)
                gate.NumberOfEchoes = 1;

            if (gate.Start < 0)
                gate.Start = 0;
            if (gate.Start > 32766)
                gate.Start = 32766;

            if (gate.End < 1)
                gate.End = 1;
            if (gate.End > 32767)
                gate.End = 32767;

            // A reversed gate is disabled rather than swapped. Example: start 500, end 200 keeps
            // both values but sets Enable false.
            if (gate.Start > gate.End)
                gate.Enable = false;

            if (gate.Threshold <= 0)
                gate.Threshold = 1;
            if (gate.Threshold > 100)
                gate.Threshold = 100;
            if (gate.MSE < 2)
                gate.MSE = 2;
            if (gate.MSE > 64)
                gate.MSE = 64;

            // Calibration enabling follows the corrected Enable flag, so a gate disabled above is
            // also off for calibration.
            gate.CalibrationEnable = gate.Enable;
            // When programming fails, the logical gates are left unchanged, but the timeslot
            // adjustment, the release and the notification still run.
            if (set.Program(gate))
            {
                // Actualizacion de la lógica
                mutGate mutGateAT = channel.ActiveFocalLaw.ChannelAT.GatesHW(gate_index);
                // Gate limits are held in samples on the hardware side and converted to sound path
                // through the AT channel, with the post-trigger shift the caller took off (none
                // with the interface gate on) added back. The FW gate copies these AT values
                // rather than converting them again.
                double post_trigger_shift = set.InterfaceGate.Enable ? 0 : set.PostTrigger * (2.0 / set.FrequencyPreescaler);
                // Example: PostTrigger 10 and FrequencyPreescaler 4 give a shift of 10 × 2.0 / 4 =
                // 5 samples, so a gate start of 100 is converted at sample 105. The 2.0 keeps the
                // division in floating point.
                double startSoundPath = channel.ActiveFocalLaw.ChannelAT.SampleToSoundPath((double)(gate.Start) + post_trigger_shift);
                double endSoundPath = channel.ActiveFocalLaw.ChannelAT.SampleToSoundPath((double)(gate.End) + post_trigger_shift);

                mutGateAT.EnableHW = gate.Enable;
                // The logical gate holds one more echo than the hardware gate, so the corrected
                // range 1..8 becomes 2..9.
                mutGateAT.EchoesNumber = gate.NumberOfEchoes + 1;
                mutGateAT.Start = startSoundPath;
                mutGateAT.End = endSoundPath;
                // BOTH sets symmetric thresholds, NEGATIVE zeroes the upper one, and POSITIVE
                // zeroes the lower one. Any other polarity leaves the logical thresholds and
                // polarity as they were.
                switch (gate.Polarity)
                {
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        mutGateAT.UpperThreshold = gate.Threshold;
                        mutGateAT.LowerThreshold = -gate.Threshold;
                        mutGateAT.Polarity = mutGate.PolarityType.BOTH;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        mutGateAT.UpperThreshold = 0;
                        mutGateAT.LowerThreshold = -gate.Threshold;
                        mutGateAT.Polarity = mutGate.PolarityType.NEGATIVE;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        mutGateAT.UpperThreshold = gate.Threshold;
                        mutGateAT.LowerThreshold = 0;
                        mutGateAT.Polarity = mutGate.PolarityType.POSITIVE;
                        break;
                }
                // The FW gate copies the AT gate field by field, including EnableSW, which this
                // method never sets. Any earlier EnableSW value on AT is therefore carried over to
                // FW.
                if (channel.ActiveFocalLaw.ChannelFW != null)
                {
                    mutGate mutGateFW = channel.ActiveFocalLaw.ChannelFW.GatesHW(gate_index);
                    mutGateFW.EnableHW = mutGateAT.EnableHW;
                    mutGateFW.EnableSW = mutGateAT.EnableSW;
                    mutGateFW.EchoesNumber = mutGateAT.EchoesNumber;
                    mutGateFW.Start = mutGateAT.Start;
                    mutGateFW.End = mutGateAT.End;
                    mutGateFW.UpperThreshold = mutGateAT.UpperThreshold;
                    mutGateFW.LowerThreshold = mutGateAT.LowerThreshold;
                    mutGateFW.Polarity = mutGateAT.Polarity;
                }
                // Only the AT gates field is refreshed. The meta channels of both projects are
                // then handed back to their reconstructers so the new gate limits take effect.
                channel.ActiveFocalLaw.ChannelAT.UpdateGatesField(true);
                focalLaw1.ProjectAT.ReconstructerManager.SetMetaChannel(focalLaw1.ProjectAT.MetaChannel);
                focalLaw1.ProjectFW?.ReconstructerManager.SetMetaChannel(focalLaw1.ProjectFW.MetaChannel);
            }

            // Runs whether or not the gate was programmed, before either manager is released.
            AutoAdjustTimeSlotsDuration(true);
            
            this.ReleaseWriteFrames(focalLaw1.ProjectFW?.ReconstructerManager);             
            this.ReleaseWriteFrames(focalLaw1.ProjectAT.ReconstructerManager);

            // Reports both Scan and Signal changes, since gate limits affect both; the acquisition
            // methods above report only Signal.
            this.OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Scan | ivPhysicalChannel.Changes.Signal, 0);
        }
    }
}
