/*
 * Keeps the control's board tabs and settings panels in step with the connection state of the
 * electronic system, and refreshes them when the active physical channel changes. Connect and
 * disconnect events are posted to the UI thread with BeginInvoke. On connect, SystemConnected
 * enables the UI, refills the channel and encoder lists, and rebuilds FPRTabControl with one tab
 * per configured module of each board family. It also shows or hides the settings tabs that depend
 * on the configuration. Physical-channel change events choose between refreshing the general
 * panels, refilling the channel list, refilling encoders or comboboxes, or doing nothing. The PRF
 * text boxes are highlighted yellow when the value exceeds the configured maximum PRF for the mode
 * they belong to.
 */
namespace ivF1
{
    using global::ivF1.FPA128M;
    using ivF1Commands;
    using ivKernel;
    using NationalInstruments.UI.WindowsForms;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
    {
        /// <summary>
        /// Enables or disables the transmit panels and then the receive panels of all five board
        /// families through their EnableUI methods, with one shared flag.
        /// </summary>
        private void EnableGeneralPanels(bool enable)
        {
            // Panels are enabled only when the caller asks for it and the acquisition manager is
            // in calibration mode. For example, enable = true with CalibrationMode false becomes
            // false, and every panel is disabled.
            enable = enable && base.m_electronic_system.AcquisitionManager.CalibrationMode;
            this.EnableFPR8TxPanels(enable);
            this.EnableFPR8ATxPanels(enable);
            this.EnableFTT2TxPanels(enable);
            this.EnableFPRHF1TxPanels(enable);
            this.EnableFPA128MTxPanels(enable);
            this.EnableFPR8RxPanels(enable);
            this.EnableFPR8ARxPanels(enable);
            this.EnableFTT2RxPanels(enable);
            this.EnableFPRHF1RxPanels(enable);
            this.EnableFPA128MRxPanels(enable);
        }

        /// <summary>
        /// FPR8 transmit side is a single pulser control.
        /// </summary>
        private void EnableFPR8TxPanels(bool enable)
        {
            this.m_fpr8_pulser_ctrl.EnableUI(enable);
        }

        /// <summary>
        /// FPR8 receive side: receiver, A/D, gates, DAC, raw, iterative-filter and IIR-filter
        /// controls all follow the same flag.
        /// </summary>
        private void EnableFPR8RxPanels(bool enable)
        {
            this.m_fpr8_receiver_ctrl.EnableUI(enable);
            this.m_fpr8_ad_ctrl.EnableUI(enable);
            this.m_fpr8_gates_ctrl.EnableUI(enable);
            this.m_fpr8_dac_ctrl.EnableUI(enable);
            this.m_fpr8_raw_ctrl.EnableUI(enable);
            this.m_fpr8_iterative_filters_ctrl.EnableUI(enable);
            this.m_fpr8_iir_filters_ctrl.EnableUI(enable);
        }

        private void EnableFPR8ATxPanels(bool enable)
        {
            this.m_fpr8A_pulser_ctrl.EnableUI(enable);
        }

        /// <summary>
        /// Same seven receive controls as FPR8, for the FPR8A board family.
        /// </summary>
        private void EnableFPR8ARxPanels(bool enable)
        {
            this.m_fpr8A_receiver_ctrl.EnableUI(enable);
            this.m_fpr8A_ad_ctrl.EnableUI(enable);
            this.m_fpr8A_gates_ctrl.EnableUI(enable);
            this.m_fpr8A_dac_ctrl.EnableUI(enable);
            this.m_fpr8A_raw_ctrl.EnableUI(enable);
            this.m_fpr8A_iterative_filters_ctrl.EnableUI(enable);
            this.m_fpr8A_iir_filters_ctrl.EnableUI(enable);
        }

        private void EnableFTT2TxPanels(bool enable)
        {
            this.m_ftt2_pulser_ctrl.EnableUI(enable);
        }

        /// <summary>
        /// Same seven receive controls as FPR8, for the FTT2 board family.
        /// </summary>
        private void EnableFTT2RxPanels(bool enable)
        {
            this.m_ftt2_receiver_ctrl.EnableUI(enable);
            this.m_ftt2_ad_ctrl.EnableUI(enable);
            this.m_ftt2_gates_ctrl.EnableUI(enable);
            this.m_ftt2_dac_ctrl.EnableUI(enable);
            this.m_ftt2_raw_ctrl.EnableUI(enable);
            this.m_ftt2_iterative_filters_ctrl.EnableUI(enable);
            this.m_ftt2_iir_filters_ctrl.EnableUI(enable);
        }

        private void EnableFPRHF1TxPanels(bool enable)
        {
            this.m_fprhf1_pulser_ctrl.EnableUI(enable);
        }

        /// <summary>
        /// FPRHF1 has no DAC or IIR-filter control, so only five receive controls are switched
        /// here.
        /// </summary>
        private void EnableFPRHF1RxPanels(bool enable)
        {
            this.m_fprhf1_receiver_ctrl.EnableUI(enable);
            this.m_fprhf1_ad_ctrl.EnableUI(enable);
            this.m_fprhf1_gates_ctrl.EnableUI(enable);
            this.m_fprhf1_raw_ctrl.EnableUI(enable);
            this.m_fprhf1_iterative_filters_ctrl.EnableUI(enable);
        }

        private void EnableFPA128MTxPanels(bool enable)
        {
            this.m_fpa128m_pulser_ctrl.EnableUI(enable);
        }

        /// <summary>
        /// FPA128M receive side adds the scan manager control to the usual seven, so it is enabled
        /// and disabled together with the receive panels.
        /// </summary>
        private void EnableFPA128MRxPanels(bool enable)
        {
            this.m_fpa128m_receiver_ctrl.EnableUI(enable);
            this.m_fpa128m_ad_ctrl.EnableUI(enable);
            this.m_fpa128m_gates_ctrl.EnableUI(enable);
            this.m_fpa128m_dac_ctrl.EnableUI(enable);
            this.m_fpa128m_raw_ctrl.EnableUI(enable);
            this.m_fpa128m_iterative_filters_ctrl.EnableUI(enable);
            this.m_fpa128m_iir_filters_ctrl.EnableUI(enable);
            this.m_fpa128m_scan_manager_ctrl.EnableUI(enable);
        }

        /// <summary>
        /// Reacts to a property change on the physical channels. The change kind in
        /// eventargs.Changed decides how much of the UI is rebuilt.
        /// </summary>
        private void OnActivePhisicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs eventargs)
        {
            // Runs only when ActivePhysicalChannel is a valid index. A value of -1, or one equal
            // to PhysicalChannels.Count, ignores the event entirely, including the kinds that do
            // not use the channel.
            if ((base.m_electronic_system.ActivePhysicalChannel >= 0) && (base.m_electronic_system.ActivePhysicalChannel < base.m_electronic_system.PhysicalChannels.Count))
            {
                // The active channel is cast to ivF1PhysicalChannel because RefreshGeneralPanels
                // takes that type.
                ivF1PhysicalChannel activePhysicalChannel = (ivF1PhysicalChannel) base.m_electronic_system.PhysicalChannels[base.m_electronic_system.ActivePhysicalChannel];
                switch (eventargs.Changed)
                {
                    // New time slots only change the combobox contents, so the panels and the
                    // channel list are left untouched.
                    case ivPhysicalChannel.Changes.TimeslotsCreate:
                        this.FillComboboxes();
                        break;

                    // Attenuator/PGA totals change what the channel list shows, so the list is
                    // refilled after the panels are refreshed.
                    case ivPhysicalChannel.Changes.AttenuatorTotalPgaTotal:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        this.FillChannels();
                        break;

                    case ivPhysicalChannel.Changes.Amp:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        break;

                    case ivPhysicalChannel.Changes.Gate:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        break;

                    case ivPhysicalChannel.Changes.Heq:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        break;

                    // A resonance change refills the encoder list only. The panels for the active
                    // channel are not refreshed.
                    case ivPhysicalChannel.Changes.Resonance:
                        this.FillEncoders();
                        break;

                    case ivPhysicalChannel.Changes.Pulser:
                    case ivPhysicalChannel.Changes.TxOn:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        break;

                    // Gain, like attenuation, is reflected both in the panels and in the channel
                    // list.
                    case ivPhysicalChannel.Changes.Gain:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        this.FillChannels();
                        break;

                    case ivPhysicalChannel.Changes.Atr:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        this.FillChannels();
                        break;

                    // NoSelect and NoRefresh deliberately skip every refresh.
                    case ivPhysicalChannel.Changes.NoSelect:
                        break;

                    case ivPhysicalChannel.Changes.NoRefresh:
                        break;

                    // Any change kind not listed above gets the full treatment: panel refresh
                    // followed by a channel-list refill.
                    default:
                        this.RefreshGeneralPanels(activePhysicalChannel);
                        this.FillChannels();
                        break;
                }
            }
        }

        private void OnElectronicSystemStartedAcquisition(object sender, EventArgs e)
        {
        }

        private void OnElectronicSystemStoppedAcquisition(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the Disconnected delegate is queued with
        /// BeginInvoke and runs asynchronously. Without a window handle BeginInvoke would throw, so
        /// in that case the event is dropped.
        /// </summary>
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (base.IsHandleCreated)
            {
                base.BeginInvoke(this.Disconnected);
            }
        }

        private void OnConnected(object sender, EventArgs e)
        {
            this.SystemConnected();
        }

        /// <summary>
        /// Rebuilds the UI for a newly connected system. Layout is suspended on the form,
        /// SplitContainer1 and FPRTabControl, then resumed in reverse order, so the many tab
        /// additions cause a single layout pass.
        /// </summary>
        private void SystemConnected()
        {
            this.EnableUI(true);
            base.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.FPRTabControl.SuspendLayout();
            this.FillChannels();
            this.FillEncoders();
            // Existing tabs are cleared first so a reconnect does not add a second set of board
            // tabs. New tabs are appended in family order FPR8, FPR8A, FTT2, FPRHF1, FPA128M.
            this.ClearTabs();
            this.CreateFPR8BoardsTabs();
            this.CreateFPR8ABoardsTabs();
            this.CreateFTT2BoardsTabs();
            this.CreateFPRHF1BoardsTabs();
            this.CreateFPA128MBoardsTabs();
            // The scan manager tab is present only when at least one FPA128M module is configured.
            // The Contains checks make removal and addition idempotent across repeated connects.
            if (base.m_electronic_system.F1Configuration.ElectronicConfiguration.FPA128MModulesNumber <= 0)
            {
                if (this.TabSettings.TabPages.Contains(this.TabPageScanManager))
                {
                    this.TabSettings.TabPages.Remove(this.TabPageScanManager);
                }
            }
            else if (!this.TabSettings.TabPages.Contains(this.TabPageScanManager))
            {
                this.TabSettings.TabPages.Add(this.TabPageScanManager);
            }
            // The SNS settings tab is always removed on connect, whatever the configuration.
            if (this.TabSettings.TabPages.Contains(this.TabPageSNS))
            {
                this.TabSettings.TabPages.Remove(this.TabPageSNS);
            }
            // Value items are built after the board tabs exist and before layout is resumed.
            this.CreateValueItemsRXTX();
            this.CreateValueItemsScan();
            this.FPRTabControl.ResumeLayout();
            this.SplitContainer1.ResumeLayout();
            base.ResumeLayout();
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            this.SystemDisconnected();
        }

        /// <summary>
        /// Mirror of SystemConnected. It disables the UI, refills the lists and clears the tabs,
        /// but creates no board tabs.
        /// </summary>
        private void SystemDisconnected()
        {
            this.EnableUI(false);
            base.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.FPRTabControl.SuspendLayout();
            this.FillChannels();
            this.FillEncoders();
            this.ClearTabs();
            this.FPRTabControl.ResumeLayout();
            this.SplitContainer1.ResumeLayout();
            base.ResumeLayout();
        }

        /// <summary>
        /// Same thread marshalling as the disconnect handler: the Connected delegate is posted to
        /// the UI thread, and the event is ignored if no handle exists yet.
        /// </summary>
        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (base.IsHandleCreated)
            {
                base.BeginInvoke(this.Connected);
            }
        }

        /// <summary>
        /// Adds one tab per FPR8 module listed in the configuration. Nothing is created if the
        /// electronic system or the configuration is null, or if the module count is 0.
        /// </summary>
        private void CreateFPR8BoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (uint board_number = 0; board_number < this.m_configuration.ElectronicConfiguration.FPR8ModulesNumber; board_number++)
                    {
                        // Tab captions are 1-based while board ids are 0-based, so board_number 0
                        // gives "FPR8#1" and has FPR8BoardId 0.
                        TabPage page = new TabPage(string.Format("FPR8#{0}", board_number + 1));
                        this.FPRTabControl.TabPages.Add(page);
                        // The control is placed on the page, then given the system, board id and
                        // probe holder. RefreshValues runs last, so it reads values with all three
                        // already assigned.
                        ivFPR8Control control = new ivFPR8Control();
                        page.Controls.Add(control);
                        control.ElectronicSystem = base.m_electronic_system;
                        control.FPR8BoardId = board_number;
                        control.ProbeHolder = base.m_electronic_system.ProbeHolder;
                        control.Dock = DockStyle.Fill;
                        control.RefreshValues();
                    }
                }
            }
        }

        /// <summary>
        /// Same construction as the FPR8 tabs, using FPR8AModulesNumber and the caption prefix
        /// "FPR8A#".
        /// </summary>
        private void CreateFPR8ABoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (uint board_number = 0; board_number < this.m_configuration.ElectronicConfiguration.FPR8AModulesNumber; board_number++)
                    {
                        TabPage page = new TabPage(string.Format("FPR8A#{0}", board_number + 1));
                        this.FPRTabControl.TabPages.Add(page);
                        ivFPR8AControl control = new ivFPR8AControl();
                        page.Controls.Add(control);
                        control.ElectronicSystem = base.m_electronic_system;
                        control.FPR8ABoardId = board_number;
                        control.ProbeHolder = base.m_electronic_system.ProbeHolder;
                        control.Dock = DockStyle.Fill;
                        control.RefreshValues();
                    }
                }
            }
        }

        /// <summary>
        /// Same construction as the FPR8 tabs, using FTT2ModulesNumber and the caption prefix
        /// "FTT2#".
        /// </summary>
        private void CreateFTT2BoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (uint board_number = 0; board_number < this.m_configuration.ElectronicConfiguration.FTT2ModulesNumber; board_number++)
                    {
                        TabPage page = new TabPage(string.Format("FTT2#{0}", board_number + 1));
                        this.FPRTabControl.TabPages.Add(page);
                        ivFTT2Control control = new ivFTT2Control();
                        page.Controls.Add(control);
                        control.ElectronicSystem = base.m_electronic_system;
                        control.FTT2BoardId = board_number;
                        control.ProbeHolder = base.m_electronic_system.ProbeHolder;
                        control.Dock = DockStyle.Fill;
                        control.RefreshValues();
                    }
                }
            }
        }

        /// <summary>
        /// Same construction as the FPR8 tabs, using FPRHF1ModulesNumber and the caption prefix
        /// "FPRHF1#".
        /// </summary>
        private void CreateFPRHF1BoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (uint board_number = 0; board_number < this.m_configuration.ElectronicConfiguration.FPRHF1ModulesNumber; board_number++)
                    {
                        TabPage page = new TabPage(string.Format("FPRHF1#{0}", board_number + 1));
                        this.FPRTabControl.TabPages.Add(page);
                        ivFPRHF1Control control = new ivFPRHF1Control();
                        page.Controls.Add(control);
                        control.ElectronicSystem = base.m_electronic_system;
                        control.FPRHF1BoardId = board_number;
                        control.ProbeHolder = base.m_electronic_system.ProbeHolder;
                        control.Dock = DockStyle.Fill;
                        control.RefreshValues();
                    }
                }
            }
        }


        /// <summary>
        /// Same construction as the other board families. In addition, each FPA128M control gets
        /// delegates bound to this control's CreateElectronicEqualisationChannel and
        /// DeleteElectronicEqualisationChannel methods.
        /// </summary>
        private void CreateFPA128MBoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (uint board_number = 0; board_number < this.m_configuration.ElectronicConfiguration.FPA128MModulesNumber; board_number++)
                    {
                        TabPage page = new TabPage(string.Format("FPA128M#{0}", board_number + 1));
                        this.FPRTabControl.TabPages.Add(page);
                        ivFPA128MControl control = new ivFPA128MControl();
                        // The delegates are assigned before the control joins the page and before
                        // RefreshValues, so they are already set when the control first refreshes.
                        control.CreateElectronicEqualisationChannelDelegate = new CreateElectronicEqualisationChannelDelegate(this.CreateElectronicEqualisationChannel);
                        control.DeleteElectronicEqualisationChannelDelegate = new DeleteElectronicEqualisationChannelDelegate(this.DeleteElectronicEqualisationChannel);
                        page.Controls.Add(control);
                        control.ElectronicSystem = base.m_electronic_system;
                        control.FPA128MBoardId = board_number;
                        control.ProbeHolder = base.m_electronic_system.ProbeHolder;
                        control.Dock = DockStyle.Fill;
                        control.RefreshValues();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes every existing FPR8 tab without recreating it. Pages are matched by the type
        /// of their first child control, which requires each page in FPRTabControl to hold at least
        /// one control.
        /// </summary>
        private void RefreshFPR8BoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (int i = 0; i < this.FPRTabControl.TabPages.Count; i++)
                    {
                        if (this.FPRTabControl.TabPages[i].Controls[0] is ivFPR8Control)
                        {
                            ivFPR8Control control = (ivFPR8Control) this.FPRTabControl.TabPages[i].Controls[0];
                            control.RefreshValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Type-matched refresh as for FPR8, applied to pages whose first control is an
        /// ivFPR8AControl.
        /// </summary>
        private void RefreshFPR8ABoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (int i = 0; i < this.FPRTabControl.TabPages.Count; i++)
                    {
                        if (this.FPRTabControl.TabPages[i].Controls[0] is ivFPR8AControl)
                        {
                            ivFPR8AControl control = (ivFPR8AControl) this.FPRTabControl.TabPages[i].Controls[0];
                            control.RefreshValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Type-matched refresh as for FPR8, applied to pages whose first control is an
        /// ivFTT2Control.
        /// </summary>
        private void RefreshFTT2BoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (int i = 0; i < this.FPRTabControl.TabPages.Count; i++)
                    {
                        if (this.FPRTabControl.TabPages[i].Controls[0] is ivFTT2Control)
                        {
                            ivFTT2Control control = (ivFTT2Control) this.FPRTabControl.TabPages[i].Controls[0];
                            control.RefreshValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Type-matched refresh as for FPR8, applied to pages whose first control is an
        /// ivFPRHF1Control.
        /// </summary>
        private void RefreshFPRHF1BoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (int i = 0; i < this.FPRTabControl.TabPages.Count; i++)
                    {
                        if (this.FPRTabControl.TabPages[i].Controls[0] is ivFPRHF1Control)
                        {
                            ivFPRHF1Control control = (ivFPRHF1Control) this.FPRTabControl.TabPages[i].Controls[0];
                            control.RefreshValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Type-matched refresh as for FPR8, applied to pages whose first control is an
        /// ivFPA128MControl.
        /// </summary>
        private void RefreshFPA128MBoardsTabs()
        {
            if (base.m_electronic_system != null)
            {
                if (this.m_configuration != null)
                {
                    for (int i = 0; i < this.FPRTabControl.TabPages.Count; i++)
                    {
                        if (this.FPRTabControl.TabPages[i].Controls[0] is ivFPA128MControl)
                        {
                            ivFPA128MControl control = (ivFPA128MControl) this.FPRTabControl.TabPages[i].Controls[0];
                            control.RefreshValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the system has been programmed, when the maximum PRF may have changed. It
        /// shows the new limit and re-evaluates both PRF highlights against it.
        /// </summary>
        private void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            this.FillEncoders();
            // F0 rounds to a whole number, so a maximum PRF of 1234.6 is shown as "1235".
            this.MaximumPRFTextBox.Text = string.Format("{0:F0}", this.m_configuration.ElectronicConfiguration.GetMaximumPRF());
            this.UpdateACQPRFTextBoxForecolor();
            this.UpdateCALPRFTextBoxForecolor();
        }

        /// <summary>
        /// Resets the acquisition PRF box to white on black and highlights it only outside
        /// calibration mode. With a maximum of 2000, a value of 2500 turns it yellow, while exactly
        /// 2000 stays black because the comparison is strict.
        /// </summary>
        private void UpdateACQPRFTextBoxForecolor()
        {
            this.ACQPRFTextBox.BackColor = Color.Black;
            this.ACQPRFTextBox.ForeColor = Color.White;
            if (!base.m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                double maximumPRF = this.m_configuration.ElectronicConfiguration.GetMaximumPRF();
                if (this.ACQPRFTextBox.Value > maximumPRF)
                {
                    this.ACQPRFTextBox.BackColor = Color.Yellow;
                    this.ACQPRFTextBox.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Counterpart of the acquisition check. The calibration PRF box can be highlighted only in
        /// calibration mode and only when at least one physical channel exists. Otherwise it stays
        /// white on black.
        /// </summary>
        private void UpdateCALPRFTextBoxForecolor()
        {
            this.CALPRFTextBox.BackColor = Color.Black;
            this.CALPRFTextBox.ForeColor = Color.White;
            if (base.m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                double maximumPRF = this.m_configuration.ElectronicConfiguration.GetMaximumPRF();
                if ((base.m_electronic_system.PhysicalChannels.Count > 0) && (this.CALPRFTextBox.Value > maximumPRF))
                {
                    this.CALPRFTextBox.BackColor = Color.Yellow;
                    this.CALPRFTextBox.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Copies the shared acquisition settings from the system and configuration into the form's
        /// controls. Nothing happens when no electronic system is attached.
        /// </summary>
        private void FillCommonProperties()
        {
            if (base.m_electronic_system != null)
            {
                this.OneFilePerChannelBttn.Checked = base.m_electronic_system.OneFilePerChannel;
                // Trigger and programming-mode comboboxes are indexed by the enum values. Their
                // item order must therefore match the enum order, and each value must be a valid
                // index.
                this.TriggerSourceComboBox.SelectedIndex = (int) this.m_configuration.AcquisitionTrigger;
                this.ACQPRFTextBox.Text = this.m_configuration.AcquisitionPRF.ToString();
                // The highlight is recomputed right after the new PRF text is set, so it reflects
                // the value just loaded.
                this.UpdateACQPRFTextBoxForecolor();
                this.CALPRFTextBox.Text = base.m_electronic_system.AcquisitionManager.RefreshPRF.ToString();
                this.ComboModeSettings.SelectedIndex = (int) this.m_configuration.ProgrammingMode;
                this.AutoAdjustTimeSlotsCheckBox.Checked = base.m_electronic_system.F1Configuration.ElectronicConfiguration.AutoAdjustTimeSlotsFreeTime;
                // Time slot settings are refreshed last, after the free-time auto-adjust flag they
                // may depend on has been set.
                this.ivF1SettingTimeSlotsControl.RefreshSettingsTimeSlots();
            }
        }

        /// <summary>
        /// Refills the channel list, then the time slot table, then the common properties.
        /// </summary>
        private void FillChannels()
        {
            // The programming mode is read from the combobox before FillCommonProperties resets
            // that combobox from the configuration. This call therefore uses the mode currently
            // shown in the UI.
            ivF1Configuration.F1_PROGRAMMING_MODE selectedIndex = (ivF1Configuration.F1_PROGRAMMING_MODE) this.ComboModeSettings.SelectedIndex;
            if (selectedIndex == ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_SERIAL)
            {
                // Serial programming mode fills the channel list with FillSerialChannels.
                this.FillSerialChannels();
            }
            else
            {
                // Every mode other than serial also fills the channel list with
                // FillSerialChannels.
                this.FillSerialChannels();
            }
            // The time slot table is updated with false after the channel list has been filled.
            this.UpdateTimeSlotTable(false);
            // Common properties come last, so the PRF boxes, comboboxes and time slot settings
            // show the configuration values after the channel list is rebuilt.
            this.FillCommonProperties();
        }
    }
}
