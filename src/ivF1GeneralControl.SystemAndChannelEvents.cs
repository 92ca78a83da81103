/*
 * Connects the general panel to an acquisition system and keeps its views in step with that
 * system. Assigning ElectronicSystem subscribes the panel's handlers to system,
 * acquisition-manager and scan-manager events and to the completion of each command in
 * s_panel_command_ids. It also hands the same system to every per-board sub-control. Assigning
 * null removes those subscriptions and clears the sub-controls. Physical-channel property changes
 * arrive in one handler that keeps only those for the active channel and picks the views to
 * rebuild by change kind; when the active channel changes, the board tab holding its receive
 * module is brought to the front.
 */
using System;
using System.Windows.Forms;
using ivKernel;
using mutGUIKernel;
using mutKernel;
using ivF1;
using ivGUIKernel;
using ivCommands;
using ivF1Commands;
using ivF1Commands.Entities;

namespace ivF1
{
    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
    {
        /// <summary>The commands whose completion the panel follows, attached and detached together.</summary>
        private static readonly ivF1CommandId[] s_panel_command_ids = { ivF1CommandId.SetCalPRF, ivF1CommandId.SetAcqPRF, ivF1CommandId.AddChannel,
            ivF1CommandId.RemoveChannel, ivF1CommandId.ProgramChannels, ivF1CommandId.DiscardChannelChanges, ivF1CommandId.SetChannelsMode,
            ivF1CommandId.SetAcqTriggerSource, ivF1CommandId.SetTxPhysicalChannel, ivF1CommandId.SetRxPhysicalChannel,
            ivF1CommandId.SetAutoAdjustChannelsDuration, ivF1CommandId.SetChannelScan };

        /// <summary>
        /// The setter is the one place where subscriptions are made and removed, so any handler
        /// added in the else branch must also be removed in the null branch, or detaching will
        /// leave it attached to the old system.
        /// </summary>
        public ivAcquisitionSystem ElectronicSystem
        {
            get { return m_electronic_system; }
            set
            {
                // Null means detach. Handlers are removed while m_electronic_system still points
                // at the old system, and only then is the field cleared; clearing it first would
                // leave nothing to unsubscribe from, and the old system's events would keep
                // calling into this panel.
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        // Each -= mirrors a += in the else branch. Removing through a freshly
                        // built delegate works because delegate equality compares target and
                        // method, so it matches the instance added at attach time.
                        m_electronic_system.AfterProgram -= new EventHandler(OnElectronicSystemProgrammed);
                        m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
                        m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
                        m_electronic_system.StartedAcquisition -= new EventHandler(OnElectronicSystemStartedAcquisition);
                        m_electronic_system.StopedAcquisition -= new EventHandler(OnElectronicSystemStoppedAcquisition);
                        m_electronic_system.ActivePhysicalChannelChanged -= new EventHandler(OnActivePhysicalChannelChanged);
                        m_electronic_system.PhysicalChannelsCreated -= OnElectronicSystemPhysicalChannelsCreated;
                        m_electronic_system.ActivePhysicalChannelPropertiesChanged -= OnActivePhisicalChannelPropertiesChanged;
                        m_electronic_system.ProbeConnexionChange -= OnElectronicSystemProbeConnexionChange;
                        m_electronic_system.ArrayProbeConnexionChange -= OnElectronicSystemArrayProbeConnexionChange;

                        // The handlers are removed from the manager objects these properties
                        // return at this moment, which have to be the same objects subscribed to
                        // when the system was attached.
                        m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange -= OnAcquisitionManagerPhysicalChannelPropertiesChange;
                        m_electronic_system.AcquisitionManager.CalibrationModeChanged -= OnAcquisitionManagerCalibrationModeChanged;

                        m_electronic_system.ScanManager.ScanListChanged-=OnScanManagerChanged;

                        // Completion tracking is detached for the same command list used when
                        // attaching, so the two stay symmetric as long as both loops read
                        // s_panel_command_ids.
                        foreach (ivF1CommandId id in s_panel_command_ids)
                            m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(id, OnProcessCommandFinished);
                    }

                    // From here on the field is null, and each assignment below passes null on to
                    // a per-board sub-control, the scan manager control and the time-slot control.
                    m_electronic_system = null;
                    m_fpr8_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fpr8A_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_ftt2_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fprhf1_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fpa128m_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fpa128m_scan_manager_ctrl.ElectronicSystem = m_electronic_system;
                    ivF1SettingTimeSlotsControl.ElectronicSystem = m_electronic_system;
                    // Board controls hosted on the FPR tab pages get null too. Only a page's first
                    // control is examined, and pages with no controls are skipped so Controls[0]
                    // is never read from an empty collection.
                    foreach (TabPage p in FPRTabControl.TabPages)
                    {
                        if (p.Controls.Count > 0)
                        {
                            // The type tests run in order and the first match wins; a first
                            // control matching none of the five board types is left as it is.
                            if (p.Controls[0] is ivFPR8Control) (p.Controls[0] as ivFPR8Control).ElectronicSystem = m_electronic_system;
                            else if (p.Controls[0] is ivFPR8AControl) (p.Controls[0] as ivFPR8AControl).ElectronicSystem = m_electronic_system;
                            else if (p.Controls[0] is ivFTT2Control) (p.Controls[0] as ivFTT2Control).ElectronicSystem = m_electronic_system;
                            else if (p.Controls[0] is ivFPRHF1Control) (p.Controls[0] as ivFPRHF1Control).ElectronicSystem = m_electronic_system;
                            else if (p.Controls[0] is ivFPA128MControl) (p.Controls[0] as ivFPA128MControl).ElectronicSystem = m_electronic_system;
                        }
                    }
                }
                else
                {


                    // The cast requires value to be an ivF1. Any other ivAcquisitionSystem throws
                    // InvalidCastException before the field is assigned, so the panel keeps its
                    // previous system.
                    m_electronic_system = (ivF1)value;
                    m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
                    m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                    m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
                    m_electronic_system.StartedAcquisition += new EventHandler(OnElectronicSystemStartedAcquisition);
                    m_electronic_system.StopedAcquisition += new EventHandler(OnElectronicSystemStoppedAcquisition);
                    m_electronic_system.ActivePhysicalChannelChanged += new EventHandler(OnActivePhysicalChannelChanged);
                    m_electronic_system.PhysicalChannelsCreated += OnElectronicSystemPhysicalChannelsCreated;
                    m_electronic_system.ActivePhysicalChannelPropertiesChanged += OnActivePhisicalChannelPropertiesChanged;
                    m_electronic_system.ProbeConnexionChange += OnElectronicSystemProbeConnexionChange;
                    m_electronic_system.ArrayProbeConnexionChange += OnElectronicSystemArrayProbeConnexionChange;

                    m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange += OnAcquisitionManagerPhysicalChannelPropertiesChange;
                    m_electronic_system.AcquisitionManager.CalibrationModeChanged += OnAcquisitionManagerCalibrationModeChanged;

                    

                    // These commands report completion through OnProcessCommandFinished, which
                    // lets the panel update once the hardware has applied a value.
                    foreach (ivF1CommandId id in s_panel_command_ids)
                        m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(id, OnProcessCommandFinished);
                    

                    // Every sub-control receives the same system instance as this panel, so all of
                    // them read from one shared system object.
                    m_fpr8_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fpr8A_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpr8A_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_ftt2_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_ftt2_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fprhf1_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fprhf1_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fpa128m_pulser_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_receiver_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_ad_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_gates_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_dac_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_raw_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_iterative_filters_ctrl.ElectronicSystem = m_electronic_system;
                    m_fpa128m_iir_filters_ctrl.ElectronicSystem = m_electronic_system;

                    m_fpa128m_scan_manager_ctrl.ElectronicSystem = m_electronic_system;
                    // Scan list changes rebuild the scan value items through OnScanManagerChanged.
                    // The scan manager control has received the system on the line above.
                    m_electronic_system.ScanManager.ScanListChanged += OnScanManagerChanged;

                    ivF1SettingTimeSlotsControl.ElectronicSystem = m_electronic_system;
                    // FillChannels runs last, after every sub-control and subscription is in
                    // place, so the channel list is built against the newly assigned system.
                    FillChannels();
                }
 
            }
        }

        /// <summary>
        /// Handler for ScanListChanged. The event passes no arguments, so the scan items are
        /// recreated without knowing what changed.
        /// </summary>
        void OnScanManagerChanged()
        {
            CreateValueItemsScan();
        }

        /// <summary>
        /// Narrows physical-channel property changes to the active channel, then chooses the views
        /// to rebuild from the kind of change. Example: with three channels and
        /// ActivePhysicalChannel 1, a change on channel 2 passes the Contains test but fails the
        /// identity check below and is ignored.
        /// </summary>
        void OnAcquisitionManagerPhysicalChannelPropertiesChange(object sender,ivPhysicalChannelEventsArgs eventargs)
        {
            // Guards the case where no system is assigned; nothing is refreshed then.
            if (m_electronic_system == null)
                return;
            if (m_electronic_system.PhysicalChannels.Contains(eventargs.Channel))
            {
                // ActivePhysicalChannel is an index that can lie outside the channel list, for
                // example -1. Such values return early so the indexer below never gets a bad
                // index.
                if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                    return;
                ivF1PhysicalChannel iv = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                // A reference comparison: only a change on the active channel object reaches the
                // switch.
                if (iv != eventargs.Channel)
                    return;
                // The kinds in the first group fall through to break and cause no refresh here.
                // Kinds not named at all are ignored too, since the switch has no default.
                switch(eventargs.Changed)
                {
                    case ivPhysicalChannel.Changes.Assign:
                    case ivPhysicalChannel.Changes.Calibration:
                    case ivPhysicalChannel.Changes.Digitizer:
                    case ivPhysicalChannel.Changes.Display:
                    case ivPhysicalChannel.Changes.Limit:
                    case ivPhysicalChannel.Changes.Receiver:
                    case ivPhysicalChannel.Changes.Sender:
                    case ivPhysicalChannel.Changes.Settings:
                        break;
                    // An antialias change only recolours the calibration PRF box.
                    case ivPhysicalChannel.Changes.Antialias:
                        UpdateCALPRFTextBoxForecolor();
                        break;
                    // A probe change rebuilds both the general panels and the channel list, and
                    // only then updates the PRF box colour.
                    case ivPhysicalChannel.Changes.Probe:
                        RefreshGeneralPanels(iv);
                        FillChannels();
                        UpdateCALPRFTextBoxForecolor();
                        break;
                    // A user calibration change redraws the panels and the PRF box colour but
                    // leaves the channel list alone.
                    case ivPhysicalChannel.Changes.UserCalibration:
                        RefreshGeneralPanels(iv);
                        UpdateCALPRFTextBoxForecolor();
                        break;
                    case ivPhysicalChannel.Changes.Name:
                        RefreshGeneralPanels(iv);
                        break;
                    case ivPhysicalChannel.Changes.Video:
                        RefreshGeneralPanels(iv);
                        break;
                    // An encoder change only refills the encoder choices; the channel panels are
                    // not redrawn.
                    case ivPhysicalChannel.Changes.Encoder:
                        FillEncoders();
                        break;
                    case ivPhysicalChannel.Changes.FiringMode:
                    case ivPhysicalChannel.Changes.Z_1:
                        RefreshGeneralPanels(iv);
                        break;
                    case ivPhysicalChannel.Changes.DigitalFilter:
                        FillComboboxes();
                        break;
                    // Acquisition mode and TCG changes rebuild the board tabs of all five board
                    // families, not only the family of the active channel; TCG also refills the
                    // channel list first.
                    case ivPhysicalChannel.Changes.AcquisitionMode:
                        RefreshFPR8BoardsTabs();

                        RefreshFPR8ABoardsTabs();

                        RefreshFTT2BoardsTabs();
                        RefreshFPRHF1BoardsTabs();
                        RefreshFPA128MBoardsTabs();
                        break;
                    case ivPhysicalChannel.Changes.TCG:
                        FillChannels();
                        RefreshFPR8BoardsTabs();

                        RefreshFPR8ABoardsTabs();

                        RefreshFTT2BoardsTabs();
                        RefreshFPRHF1BoardsTabs();
                        RefreshFPA128MBoardsTabs();
                        break;
                    // A position change updates both the panels and the channel list, because the
                    // list is rebuilt by FillChannels after the panels are refreshed.
                    case ivPhysicalChannel.Changes.Position:
                        RefreshGeneralPanels(iv);
                        FillChannels();
                        break;
                    case ivPhysicalChannel.Changes.GeometryMatrix:
                        RefreshGeneralPanels(iv);
                        break;
                }
            }
        }
        
        void FillComboboxes()
        {

        }

        /// <summary>
        /// After the system creates its physical channels, the channel-dependent views are rebuilt
        /// against the new channel set.
        /// </summary>
        void OnElectronicSystemPhysicalChannelsCreated(object sender, EventArgs e)
        {
            FillComboboxes();
            FillChannels();
        }

        /// <summary>
        /// Forwards ActivePhysicalChannelChanged to SystemPhysicalChannelChanged, which holds the
        /// logic and needs no event arguments.
        /// </summary>
        void OnActivePhysicalChannelChanged(object sender, EventArgs e)
        {
            SystemPhysicalChannelChanged();
        }


        /// <summary>
        /// Refreshes the panels for the active channel and brings forward the tab whose board
        /// control matches that channel's receive module. Example: tabs 0 and 1 hold FPR8 controls
        /// for boards A and B, and tab 2 holds an FTT2 control for board C. If the active channel's
        /// SettingRX.F1Module is C, the loop skips tabs 0 and 1 and selects tab 2.
        /// </summary>
        void SystemPhysicalChannelChanged()
        {
            if (m_electronic_system == null)
                return;
            // These are the same range guards as in the property-change handler, so the indexer
            // below only runs with a valid active index.
            if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;
            ivF1PhysicalChannel iv = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            RefreshGeneralPanels(iv);
            // -1 marks that no tab matched. If it is still -1 after the loop, the tab selection is
            // left unchanged.
            int index = -1;
            for (int i = 0; i < FPRTabControl.TabPages.Count; i++)
            {
                TabPage page = FPRTabControl.TabPages[i];
                // Empty pages are skipped before Controls[0] is read.
                if (page.Controls.Count == 0) continue;

                // Each branch compares the board by reference with the receive module. A
                // non-matching board continues to the next tab, and the first match ends the
                // search, so a later tab with the same board is never selected.
                if (page.Controls[0] is ivFPR8Control)
                {
                    ivFPR8Control fpr8 = (ivFPR8Control)page.Controls[0];
                    if (fpr8.Board != iv.SettingRX.F1Module) continue;
                    index = i;
                    break;
                }
                else
                    if (page.Controls[0] is ivFPR8AControl)
                    {
                        ivFPR8AControl fpr8 = (ivFPR8AControl)page.Controls[0];
                        if (fpr8.Board != iv.SettingRX.F1Module) continue;
                        index = i;
                        break;
                    }
                    else
                        if (page.Controls[0] is ivFTT2Control)
                        {
                            ivFTT2Control fpr8 = (ivFTT2Control)page.Controls[0];
                            if (fpr8.Board != iv.SettingRX.F1Module) continue;
                            index = i;
                            break;
                        }
                        else
                            if (page.Controls[0] is ivFPRHF1Control)
                            {
                                ivFPRHF1Control fpr8 = (ivFPRHF1Control)page.Controls[0];
                                if (fpr8.Board != iv.SettingRX.F1Module) continue;
                                index = i;
                                break;
                            }
                            else
                                if (page.Controls[0] is ivFPA128MControl)
                                {
                                    // The FPA128M branch works like the others: only the first
                                    // control of the page is checked against the receive module.
                                    ivFPA128MControl fpa128m = (ivFPA128MControl)page.Controls[0];
                                    if (fpa128m.Board != iv.SettingRX.F1Module) continue;
                                    index = i;
                                    break;
                                }
                        
            }
            if (index != -1)
                FPRTabControl.SelectedIndex = index;
        }

        /// <summary>
        /// Refreshes the FPRHF1 views for a channel. True redraws the receive side (receiver, AD
        /// conversion, gates, raw, iterative filters) and false redraws only the pulser. Unlike the
        /// other families, this one has no DAC or IIR filter panel in its receive set.
        /// </summary>
        void RefreshFPRHF1GeneralPanels(ivF1PhysicalChannel channel, bool reception)
        {
            if (reception)
            {
                m_fprhf1_receiver_ctrl.RefreshReceiver(channel);
                m_fprhf1_ad_ctrl.RefreshADConversion(channel);
                m_fprhf1_gates_ctrl.FillGates(channel);
                m_fprhf1_raw_ctrl.RefreshRAW(channel);
                m_fprhf1_iterative_filters_ctrl.RefreshIterativeFilters(channel);
            }
            else
            {
                m_fprhf1_pulser_ctrl.RefreshPulser(channel);
            }
        }

        /// <summary>
        /// Refreshes the FPR8 views. True redraws the seven receive-side panels, false only the
        /// pulser, so showing both sides of a channel takes two calls with different flags.
        /// </summary>
        void RefreshFPR8GeneralPanels(ivF1PhysicalChannel channel, bool reception)
        {
            if (reception)
            {
                m_fpr8_receiver_ctrl.RefreshReceiver(channel);
                m_fpr8_ad_ctrl.RefreshADConversion(channel);
                m_fpr8_gates_ctrl.FillGates(channel);
                m_fpr8_dac_ctrl.RefreshDAC(channel);
                m_fpr8_raw_ctrl.RefreshRAW(channel);
                m_fpr8_iterative_filters_ctrl.RefreshIterativeFilters(channel);
                m_fpr8_iir_filters_ctrl.RefreshFilters(channel);
            }
            else
            {
                m_fpr8_pulser_ctrl.RefreshPulser(channel);
            }
        }

        /// <summary>
        /// Same split as the FPR8 refresh, applied to the FPR8A panel fields.
        /// </summary>
        void RefreshFPR8AGeneralPanels(ivF1PhysicalChannel channel, bool reception)
        {
            if (reception)
            {
                m_fpr8A_receiver_ctrl.RefreshReceiver(channel);
                m_fpr8A_ad_ctrl.RefreshADConversion(channel);
                m_fpr8A_gates_ctrl.FillGates(channel);
                m_fpr8A_dac_ctrl.RefreshDAC(channel);
                m_fpr8A_raw_ctrl.RefreshRAW(channel);
                m_fpr8A_iterative_filters_ctrl.RefreshIterativeFilters(channel);
                m_fpr8A_iir_filters_ctrl.RefreshFilters(channel);
            }
            else
            {
                m_fpr8A_pulser_ctrl.RefreshPulser(channel);
            }
        }

        /// <summary>
        /// Same split as the FPR8 refresh, applied to the FTT2 panel fields.
        /// </summary>
        void RefreshFTT2GeneralPanels(ivF1PhysicalChannel channel, bool reception)
        {
            if (reception)
            {
                m_ftt2_receiver_ctrl.RefreshReceiver(channel);
                m_ftt2_ad_ctrl.RefreshADConversion(channel);
                m_ftt2_gates_ctrl.FillGates(channel);
                m_ftt2_dac_ctrl.RefreshDAC(channel);
                m_ftt2_raw_ctrl.RefreshRAW(channel);
                m_ftt2_iterative_filters_ctrl.RefreshIterativeFilters(channel);
                m_ftt2_iir_filters_ctrl.RefreshFilters(channel);
            }
            else
            {
                m_ftt2_pulser_ctrl.RefreshPulser(channel);
            }
        }

        /// <summary>
        /// Same split as the FPR8 refresh, applied to the FPA128M panel fields; its scan manager
        /// control is not refreshed here.
        /// </summary>
        void RefreshFPA128MGeneralPanels(ivF1PhysicalChannel channel, bool reception)
        {
            if (reception)
            {
                m_fpa128m_receiver_ctrl.RefreshReceiver(channel);
                m_fpa128m_ad_ctrl.RefreshADConversion(channel);
                m_fpa128m_gates_ctrl.FillGates(channel);
                m_fpa128m_dac_ctrl.RefreshDAC(channel);
                m_fpa128m_raw_ctrl.RefreshRAW(channel);
                m_fpa128m_iterative_filters_ctrl.RefreshIterativeFilters(channel);
                m_fpa128m_iir_filters_ctrl.RefreshFilters(channel);
            }
            else
            {
                m_fpa128m_pulser_ctrl.RefreshPulser(channel);
            }
        }
    }
}
