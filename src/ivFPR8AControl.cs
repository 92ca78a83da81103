/*
 * A Windows Forms panel for one FPR8A board: it shows and edits the pulser voltage, the
 * high-voltage and global TX switches, near-field matching, eight per-channel controls, a grid of
 * physical inputs with their TX/RX probes, and a grid of gate alarms. Set ElectronicSystem before
 * FPR8ABoardId, because the board-id setter only stores the id while no system is present. The
 * system setter subscribes to connect, disconnect, program, channel-creation and command-finished
 * notifications. Each of these ends by re-resolving the board or calling RefreshValues, which
 * rewrites every control from the board model. User edits go to the command processor, addressed
 * by the board's MAC, or are written into the board's probe arrays and the matching physical
 * channels. The controls are then re-read from the board. A counter (m_locked) guards the inputs
 * grid's cell-style callback against re-entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using mutKernel;
using ivCommands.Logic.Server;
using ivF1Commands.Entities;
using ivF1.CommandServer;
using System.Windows.Media.Media3D;


namespace ivF1
{
    /// <summary>
    /// Hidden from the designer toolbox, so the control is only created in code or by its host's
    /// designer file.
    /// </summary>
    [ToolboxItem(false)]

    public class ivFPR8AControl : ivF1AcquisitionSystemControl
    {
        /// <summary>
        /// Source of the probe list that fills the probe combo boxes and the per-channel controls;
        /// null leaves both empty.
        /// </summary>
        mutProbeHolder m_probe_holder;
        /// <summary>
        /// Module resolved from m_board_id in the current configuration; most handlers return early
        /// while it is null.
        /// </summary>
        ivFPR8A m_board;
        /// <summary>
        /// Kept even when no system is set or no module matches, so OnConnected and
        /// OnElectronicSystemProgrammed can resolve it again later.
        /// </summary>
        uint m_board_id;
        /// <summary>
        /// Index i is board input i: the constructor adds the eight designer controls in order, and
        /// IndexOf on a sender gives back its input number.
        /// </summary>
        List<ivFPR8AChannelControl> m_channels_ctrl;
        /// <summary>
        /// Nesting counter for Lock/Unlock; any value above zero means a cell-style fetch is
        /// already in progress.
        /// </summary>
        int m_locked;
        private IContainer components;
        /// <summary>
        /// One row per physical input: column 0 is the input number, 1 the digitizer number, 2 the
        /// TX probe id and 3 the RX probe id. The edit and style handlers rely on these column
        /// indices.
        /// </summary>
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid InputsGrid;
        private NationalInstruments.UI.WindowsForms.NumericEdit PulserVoltageEdit;
        private System.Windows.Forms.Label label10;
        private NationalInstruments.UI.WindowsForms.Switch NearFieldSwitch;
        private NationalInstruments.UI.WindowsForms.Led TXOnLed;
        private NationalInstruments.UI.WindowsForms.Led PulserVoltageOffLed;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private ivFPR8AChannelControl ivFPR8AChannelControl8;
        private ivFPR8AChannelControl ivFPR8AChannelControl7;
        private ivFPR8AChannelControl ivFPR8AChannelControl6;
        private ivFPR8AChannelControl ivFPR8AChannelControl5;
        private ivFPR8AChannelControl ivFPR8AChannelControl4;
        private ivFPR8AChannelControl ivFPR8AChannelControl3;
        private ivFPR8AChannelControl ivFPR8AChannelControl2;
        private ivFPR8AChannelControl ivFPR8AChannelControl1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TabPageTR;
        private System.Windows.Forms.TabPage tabPagePI;
        private System.Windows.Forms.TabPage TabPageAlarms;
        private System.Windows.Forms.ImageList TabImageList;
        /// <summary>
        /// Two rows per gate alarm: the even row edits the AND mask and the odd row the OR mask.
        /// Columns 3 to 10 hold the eight mask bits, 2 the persistence filter, 11 the setting
        /// filter and 12 the enable flag.
        /// </summary>
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid GateAlarmsGrid;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Replacing the holder rebuilds the probe choices in the inputs grid but does not refresh
        /// the rows; the per-channel controls get the holder on the next RefreshValues.
        /// </summary>
        public mutProbeHolder ProbeHolder
        {
            get { return m_probe_holder; }
            set
            {
                m_probe_holder = value;
                CreateValueItems();
            }
        }

        /// <summary>
        /// A null value first detaches every handler from the previous system, then clears the
        /// field. A non-null value is stored and the same five handlers are attached.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.Connected -= this.OnElectronicSystemConnected;
                        m_electronic_system.Disconnected -= this.OnElectronicSystemDisconnected;
                        m_electronic_system.AfterProgram -= this.OnElectronicSystemProgrammed;
                        m_electronic_system.PhysicalChannelsCreated -= this.OnPhysicalChannelsCreated;
                        // Unregisters the completion handler for the FPR8A command, so a detached
                        // system no longer triggers RefreshValues here.
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.ELECTRONIC_SET_FPR8A, OnProcessCommandFinished);
                    }
                    m_electronic_system = null;
                    return;
                }

                m_electronic_system = value;
                m_electronic_system.Connected += this.OnElectronicSystemConnected;
                m_electronic_system.Disconnected += this.OnElectronicSystemDisconnected;
                m_electronic_system.AfterProgram += this.OnElectronicSystemProgrammed;
                m_electronic_system.PhysicalChannelsCreated += this.OnPhysicalChannelsCreated;
                m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.ELECTRONIC_SET_FPR8A, OnProcessCommandFinished);
               
            }
        }

        /// <summary>
        /// Physical channels feed the alarm grid's setting-filter choices, so that list is rebuilt
        /// whenever the system recreates them.
        /// </summary>
        void OnPhysicalChannelsCreated(object sender, EventArgs e)
        {
            CreateChannelsValueItems();
        }

        /// <summary>
        /// Null until FPR8ABoardId finds a module, and null again after the window handle is
        /// destroyed.
        /// </summary>
        public ivFPR8A Board
        {
            get { return m_board; }
        }

        /// <summary>
        /// Setting the id looks up the module in the system's electronic configuration. The UI is
        /// enabled only if a module is found, and then all values are redrawn. With no system set,
        /// only the id is stored.
        /// </summary>
        public uint FPR8ABoardId
        {
            set
            {
                m_board_id = value;
                if (m_electronic_system == null) return;
                m_board = m_electronic_system.F1Configuration.ElectronicConfiguration.GetFPR8AModule(
                m_electronic_system.F1Configuration.ElectronicConfiguration, m_board_id);
                EnableUI(m_board != null);
                RefreshValues();
            }
            get
            {
                return m_board_id;
            }
        }

        /// <summary>
        /// Builds the designer layout, then unbinds both grids so RefreshValues can add rows and
        /// write cells directly. Next it wires the connect/disconnect delegates and the per-channel
        /// events. Finally it restricts the pulser voltage to 20–300 V in steps of
        /// ivFPR8A.PULSER_VOLTAGE_STEP.
        /// </summary>
        public ivFPR8AControl()
        {
            InitializeComponent();
            // Clearing DataSource and DataMember and then calling SetDataBinding leaves the grid
            // without a bound source; its rows come only from AddRows and the cell indexer.
            this.InputsGrid.DataSource = null;
            this.InputsGrid.DataMember = null;
            this.InputsGrid.SetDataBinding();
            this.GateAlarmsGrid.DataSource = null;
            this.GateAlarmsGrid.DataMember = null;
            this.GateAlarmsGrid.SetDataBinding();
            // These delegates are what OnElectronicSystemConnected and
            // OnElectronicSystemDisconnected post to the UI thread with BeginInvoke.
            Connected = this.OnConnected;
            Disconnected = this.OnDisconnected;
            m_channels_ctrl = new List<ivFPR8AChannelControl>();
            m_channels_ctrl.Add(ivFPR8AChannelControl1);
            m_channels_ctrl.Add(ivFPR8AChannelControl2);
            m_channels_ctrl.Add(ivFPR8AChannelControl3);
            m_channels_ctrl.Add(ivFPR8AChannelControl4);
            m_channels_ctrl.Add(ivFPR8AChannelControl5);
            m_channels_ctrl.Add(ivFPR8AChannelControl6);
            m_channels_ctrl.Add(ivFPR8AChannelControl7);
            m_channels_ctrl.Add(ivFPR8AChannelControl8);

            // Labels are one-based text while the list index stays zero-based, for example index 0
            // gets ChannelId "1".
            for (int i = 0; i < m_channels_ctrl.Count; i++)
            {
                ivFPR8AChannelControl ctrl = m_channels_ctrl[i];
                ctrl.ChannelId = String.Format("{0}", i + 1);
                ctrl.SingleModeChanged += OnChannelSingleModeChanged;
                ctrl.ProbeChanged += OnChannelProbeChanged;	
            }
            // Values outside 20–300 are coerced to the nearest bound. Values inside are coerced to
            // a multiple of the step before AfterChangeValue sends them.
            this.PulserVoltageEdit.Range = new NationalInstruments.UI.Range(20, 300);
            this.PulserVoltageEdit.CoercionInterval = ivFPR8A.PULSER_VOLTAGE_STEP;
            // The alarms page is taken out of the tab control, so GateAlarmsGrid is never shown,
            // although RefreshValues still fills it.
            this.tabControl1.Controls.Remove(this.TabPageAlarms);
        }

        /// <summary>
        /// Copies the sender's TX and RX probes into the board arrays at its input index, using -1
        /// for a missing probe. It then updates every FPR8A physical channel on this board that
        /// transmits or receives on that input. Last, it announces the probe change and redraws.
        /// </summary>
        private void OnChannelProbeChanged(object sender, EventArgs e)
        {
            ivFPR8AChannelControl ctrl = sender as ivFPR8AChannelControl;
            // A probe cleared in the channel control becomes id -1, which ProbesById then resolves
            // for the board's probe object arrays.
            int tx_id = ctrl.ProbeTX != null ? ctrl.ProbeTX.Id : -1;
            int rx_id = ctrl.ProbeRX != null ? ctrl.ProbeRX.Id : -1;
            int channel = m_channels_ctrl.IndexOf(ctrl);
            m_board.TXIdProbes[channel] = tx_id;
            m_board.RXIdProbes[channel] = rx_id;
            m_board.RXProbes[channel] = m_electronic_system.ProbeHolder.ProbesById(rx_id);
            m_board.TXProbes[channel] = m_electronic_system.ProbeHolder.ProbesById(tx_id);

            // All physical-channel updates sit between BlockWriteFrames and ReleaseWriteFrames, so
            // these two calls must stay paired around the loop.
            m_electronic_system.BlockWriteFrames();
            foreach (ivF1PhysicalChannel pc in m_electronic_system.PhysicalChannels)
            {
                if (pc.SettingRX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A || pc.SettingTX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    // The TX and RX branches are independent. A physical channel that both
                    // transmits and receives on this input gets both updates, and the RX
                    // orientation is written last.
                    if (pc.SettingTX.F1Module == m_board && ((ivSettingFPR8A)pc.SettingTX).TX == channel)
                    {
                        pc.TXProbeId = tx_id;

                        // The beam direction starts as the unit Z vector. It is rotated about Y by
                        // AngleLongWave and then about Z by Skew, with angles in degrees as WPF
                        // quaternions take them. For example, 90 degrees about Y with skew 0 turns
                        // it to lie along the X axis. With no probe the matrix stays identity and
                        // the direction stays (0, 0, 1).
                        Vector3D vl = new Vector3D(0, 0, 1);

                        Matrix3D m3d = new Matrix3D();

                        if (m_board.TXProbes[channel] != null)
                        {
                            m3d.Rotate(new Quaternion(new Vector3D(0, 1, 0), m_board.TXProbes[channel].AngleLongWave));
                            m3d.Rotate(new Quaternion(new Vector3D(0, 0, 1), m_board.TXProbes[channel].Skew));
                        }
                        // Only the first shot's path orientation is set; a scan without shots
                        // gets none, and its meta channels are still refreshed.
                        if (pc.Scan.Shots.Count != 0)
                            pc.Scan.Shots[0].UTPath.Orientation = m3d.Transform(vl);
                        (pc.SettingTX as ivSettingFPR8A).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((pc.SettingTX as ivSettingFPR8A).MetachannelFW);
                        (pc.SettingTX as ivSettingFPR8A).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((pc.SettingTX as ivSettingFPR8A).MetachannelAT);
                        (pc.SettingTX as ivSettingFPR8A).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((pc.SettingTX as ivSettingFPR8A).MetachannelRAW);
                    }
                    // Same update for receivers: the probe id, the first shot's orientation and
                    // the three meta channels, but driven by the RX input and RX probe.
                    if (pc.SettingRX.F1Module == m_board && ((ivSettingFPR8A)pc.SettingRX).RX == channel)
                    {
                        pc.RXProbeId = rx_id;
                        Vector3D vl = new Vector3D(0, 0, 1);

                        Matrix3D m3d = new Matrix3D();
                        if (m_board.RXProbes[channel] != null)
                        {
                            m3d.Rotate(new Quaternion(new Vector3D(0, 1, 0), m_board.RXProbes[channel].AngleLongWave));
                            m3d.Rotate(new Quaternion(new Vector3D(0, 0, 1), m_board.RXProbes[channel].Skew));
                        }
                        if (pc.Scan.Shots.Count != 0)
                            pc.Scan.Shots[0].UTPath.Orientation = m3d.Transform(vl);
                        (pc.SettingRX as ivSettingFPR8A).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((pc.SettingRX as ivSettingFPR8A).MetachannelFW);
                        (pc.SettingRX as ivSettingFPR8A).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((pc.SettingRX as ivSettingFPR8A).MetachannelAT);
                        (pc.SettingRX as ivSettingFPR8A).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((pc.SettingRX as ivSettingFPR8A).MetachannelRAW);
                    }
                }
            }
            m_electronic_system.ReleaseWriteFrames();
            // Notifies the system of the new probe wiring before RefreshValues rereads the board
            // arrays into the grid and channel controls.
            m_electronic_system.OnProbeConnexionChange();
            RefreshValues();

        }

        /// <summary>
        /// Switching an input to single mode copies its TX probe onto the RX side of the same
        /// input, if a TX probe is set. In both directions the mode is then sent to the board by
        /// MAC. Turning single mode off leaves the RX probe as it was.
        /// </summary>
        private void OnChannelSingleModeChanged(object sender, EventArgs e)
        {
            ivFPR8AChannelControl ctrl = sender as ivFPR8AChannelControl;
            int channel = m_channels_ctrl.IndexOf(ctrl);
            // Ignores senders that are not one of the eight channel controls.
            if (channel == -1) return;
            if (m_electronic_system == null) return;
            bool value = ((ivFPR8AChannelControl)sender).Single;
            if (value && ctrl.ProbeTX != null)
            {
                int id_probe = ctrl.ProbeTX.Id;
                FillRxProbeChannel(id_probe, channel);
            }
            ivF1CommandProcessor cmd_proc = m_electronic_system.CommandServer.CommandProcessor;
            cmd_proc.SetSingleProbeMode(m_board.InfoModule.MAC, channel, value);
        }

        /// <summary>
        /// The system may raise this off the UI thread, so the work is posted to the control's
        /// thread. Before the handle exists, the notification is dropped.
        /// </summary>
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (IsHandleCreated) BeginInvoke(Disconnected);
        }

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (IsHandleCreated) BeginInvoke(Connected);
        }

        /// <summary>
        /// Enables or disables the voltage edit, the near-field switch, both grids and all eight
        /// channel controls together.
        /// </summary>
        public void EnableUI(bool judge_param)
        {
            InputsGrid.Enabled = judge_param;
            PulserVoltageEdit.Enabled = judge_param;
            NearFieldSwitch.Enabled = judge_param;
            GateAlarmsGrid.Enabled = judge_param;
            m_channels_ctrl.ForEach(delegate(ivFPR8AChannelControl ctrl)
            {
                ctrl.EnableUI(judge_param);
            });
        }

        /// <summary>
        /// Enables the UI, then reassigns the stored id so the board is looked up again in the
        /// configuration. A failed lookup disables the UI again. Nothing is re-resolved if no board
        /// had been found before.
        /// </summary>
        private void OnConnected(object sender, EventArgs e)
        {
            EnableUI(true);
            if (m_board == null) return;
            FPR8ABoardId = m_board_id;
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            EnableUI(false);
        }

        /// <summary>
        /// Sends the coerced voltage to the board, then shows the voltage the board model holds, so
        /// the edit reflects the model rather than the typed value.
        /// </summary>
        private void OnPulserVoltageChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor cmd_proc = m_electronic_system.CommandServer.CommandProcessor;
            cmd_proc.SetPulserVoltage(m_board.InfoModule.MAC, e.NewValue);
            PulserVoltageEdit.Value = m_board.PulserVoltage;
        }

        private void OnNearFieldChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // StateChanged reports with Action MouseLeave are ignored, so no command is sent for
            // them.
            if (e.Action == NationalInstruments.UI.Action.MouseLeave) return;
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor cmd_proc = m_electronic_system.CommandServer.CommandProcessor;
            cmd_proc.SetNearFieldMatchingOn(m_board.InfoModule.MAC, NearFieldSwitch.Value);
            NearFieldSwitch.Value = m_board.NearFieldMatchinOn;
        }

        private void OnPulserVoltageOn(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor cmd_proc = m_electronic_system.CommandServer.CommandProcessor;
            // The LED shows "voltage on", so its value is inverted for the HighVoltageOff argument
            // and inverted back for display. For example, LED on sends false.
            cmd_proc.SetHighVoltageOff(m_board.InfoModule.MAC, !PulserVoltageOffLed.Value);
            PulserVoltageOffLed.Value = !m_board.HighVoltageOff;
        }

        private void OnTXOnChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor cmd_proc = m_electronic_system.CommandServer.CommandProcessor;
            // Sends the LED's state as the global TX enable, then redraws the LED from the board's
            // stored flag.
            cmd_proc.SetGlobalTXEnable(m_board.InfoModule.MAC, TXOnLed.Value);
            TXOnLed.Value = m_board.GlobalTXEnable;
        }

        /// <summary>
        /// Redraws everything from the board model: the board-level controls, one inputs-grid row
        /// and channel control per physical input, the TX/RX activity marks from physical channels,
        /// and both rows of every gate alarm. With no board the inputs grid is left empty. The loop
        /// expects GetMaxPhysicalInputs to be no larger than the eight channel controls.
        /// </summary>
        public void RefreshValues()
        {
            InputsGrid.Rows.Clear();
            if (m_board == null) return;

            TXOnLed.Value = m_board.GlobalTXEnable;
            PulserVoltageOffLed.Value = !m_board.HighVoltageOff;
            NearFieldSwitch.Value = m_board.NearFieldMatchinOn;
            PulserVoltageEdit.Value = m_board.PulserVoltage;

            for (uint i = 0; i < m_board.GetMaxPhysicalInputs(); i++)
            {
                int row = InputsGrid.AddRows(1);
                InputsGrid[row, 0] = i + 1;
                // The digitizer number is the index of the first RXTX entry on this board whose
                // Channel is this input. If no entry matches, the index stays 0 and the cell shows
                // 1, the same as a match at index 0.
                int id_digitizer = 0;

                for (int j = 0; j < m_electronic_system.RXTX.Count; j++)
                {
                    if (m_electronic_system.RXTX[j].Channel == i && m_electronic_system.RXTX[j].Board == m_board)
                    {
                        id_digitizer = j;
                        break;
                    }
                }

                InputsGrid[row, 1] = id_digitizer + 1;
                InputsGrid[row, 3] = m_board.RXIdProbes[(int)i];
                InputsGrid[row, 2] = m_board.TXIdProbes[(int)i];
                ivFPR8AChannelControl ctrl = m_channels_ctrl[(int)i];
                ctrl.Single = m_board.GetPulseEchoModeOn(i);
                // TX and RX marks are cleared here and set again from the physical channels
                // further down. The tooltips restart with the input text, and probe and channel
                // names are appended after it.
                ctrl.TX = false;
                ctrl.RX = false;
                ctrl.TooltipReset();
                ctrl.AddToolTipTX(String.Format("Input:{0}", id_digitizer + 1));
                ctrl.AddToolTipRX(String.Format("Input:{0}", id_digitizer + 1));
                ctrl.ProbeHolder = m_probe_holder;
                // Without a probe holder, both probes are shown as empty even when the board
                // arrays hold ids.
                if (m_probe_holder != null)
                {
                    mutKernel.mutProbe rxprobe = m_probe_holder.ProbesById(m_board.RXIdProbes[(int)i]);
                    mutKernel.mutProbe txprobe = m_probe_holder.ProbesById(m_board.TXIdProbes[(int)i]);
                    ctrl.ProbeRX = rxprobe;
                    ctrl.ProbeTX = txprobe;
                    if (rxprobe != null) ctrl.AddToolTipRX(rxprobe.Name);
                    if (txprobe != null) ctrl.AddToolTipTX(txprobe.Name);
                }
                else
                {
                    m_channels_ctrl[(int)i].ProbeTX = null;
                    m_channels_ctrl[(int)i].ProbeRX = null;
                }
            }


            if (m_electronic_system == null) return;
            // An input is marked TX if a physical channel on this board has TXOn for it. It is
            // marked RX only when the input is not in single mode and the channel has UT or RAW
            // acquisition enabled. Each mark adds the physical channel's name to the tooltip.
            foreach (ivF1PhysicalChannel pc in m_electronic_system.PhysicalChannels)
            {
                if (pc.SettingTX != null)
                    if ((pc.SettingTX.F1Module == this.m_board) && (pc.SettingTX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A))
                    {
                        ivSettingFPR8A setting_fpr8 = (ivSettingFPR8A)pc.SettingTX;
                        if (setting_fpr8.TXOn)
                        {
                            m_channels_ctrl[(int)setting_fpr8.TX].TX = true;
                            m_channels_ctrl[(int)setting_fpr8.TX].AddToolTipTX(pc.Name);
                        }
                    }

                if (pc.SettingRX != null)
                    if ((pc.SettingRX.F1Module == this.m_board) && (pc.SettingRX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A))
                    {
                        ivSettingFPR8A setting_fpr8 = (ivSettingFPR8A)pc.SettingRX;
                        if(!m_channels_ctrl[(int)setting_fpr8.RX].Single)
                        {
                            if(setting_fpr8.UTFrame.EnableUT || setting_fpr8.UTFrame.EnableRAW)
                            {
                                m_channels_ctrl[(int)setting_fpr8.RX].RX = true;
                                m_channels_ctrl[(int)setting_fpr8.RX].AddToolTipRX(pc.Name);
                            }
                        }
                       
                    }
            }

            // Rows are recreated only when the alarm count changed. Otherwise the existing rows
            // are overwritten in place, which keeps the grid's current row.
            if (GateAlarmsGrid.RowCount != m_board.GateAlarms.Count * 2)
            {
                GateAlarmsGrid.Rows.Clear();
                this.GateAlarmsGrid.AddRows(m_board.GateAlarms.Count*2);
            }

            int j1 = 0;
            foreach (ivGateAlarm alarm in m_board.GateAlarms)
            {
                GateAlarmsGrid[j1 * 2, 0] = String.Format("Alarm{0}", j1 +1);
                GateAlarmsGrid[j1 * 2, 1] = 0;
                GateAlarmsGrid[j1 * 2, 2] = alarm.PersistenceFilter;
                int u = 1;
                // Each of the eight mask bits becomes a cell value. 0 means the bit is not in the
                // mask, 1 means it is set with its mode bit clear, and 2 means both are set. For
                // example, AndMask 0b101 with AndMaskMode 0b100 shows 1, 0, 2 in columns 3 to 5.
                for(int i=0;i<8;i++)
                {
                    int value =0;
                    if ((alarm.AndMask & u) != 0)
                    {
                        if ((alarm.AndMaskMode & u) == 0) value = 1;
                        else value = 2;
                    }
                    GateAlarmsGrid[j1 * 2, 3 + i] = value;
                    u = u << 1;
                }


                // -1 matches the blank choice added by CreateChannelsValueItems, so a disabled
                // setting filter shows an empty cell.
                if (alarm.SettingFilterOn) GateAlarmsGrid[j1 * 2, 11] = alarm.SettingId;
                else GateAlarmsGrid[j1 * 2, 11] = -1;
                GateAlarmsGrid[j1*2, 12] = alarm.Enable;

                GateAlarmsGrid[j1 * 2 + 1, 0] = String.Format("Alarm{0}", j1 + 1);
                GateAlarmsGrid[j1 * 2 + 1, 1] = 1;
                GateAlarmsGrid[j1 * 2 + 1, 2] = alarm.PersistenceFilter;
                u = 1;
                // The odd row decodes OrMask and OrMaskMode with the same 0/1/2 scheme. Columns 0,
                // 2, 11 and 12 repeat the even row's values.
                for (int i = 0; i < 8; i++)
                {
                    int value = 0;
                    if ((alarm.OrMask & u) != 0)
                    {
                        if ((alarm.OrMaskMode & u) == 0) value = 1;
                        else value = 2;
                    }
                    GateAlarmsGrid[j1 * 2 + 1, 3 + i] = value;
                   
                    u = u << 1;
                }
                if (alarm.SettingFilterOn) GateAlarmsGrid[j1 * 2 + 1, 11] = alarm.SettingId;
                else GateAlarmsGrid[j1 * 2 + 1, 11] = -1;
                GateAlarmsGrid[j1 * 2 + 1, 12] = alarm.Enable;
                j1++;
            }
        }

        /// <summary>
        /// After the system is programmed, the board is looked up again by id and redrawn, as long
        /// as one was found before.
        /// </summary>
        private void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            if (m_board == null) return;
            FPR8ABoardId = m_board_id;
        }

        /// <summary>
        /// Rebuilds the TX and RX probe combo lists. The first entry is -1, "NOT ASSIGNED", and it
        /// is followed by every probe of every module. The edit handlers pass a chosen value to
        /// ProbesById as a probe id, so the running index given here must match those ids.
        /// </summary>
        private void CreateValueItems()
        {
            InputsGrid.Columns[3].ValueItems.Values.Clear();
            InputsGrid.Columns[2].ValueItems.Values.Clear();
            if (m_probe_holder == null) return;
            
            this.InputsGrid.Columns[3].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
            this.InputsGrid.Columns[3].ValueItems.Translate = true;
            this.InputsGrid.Columns[2].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
            this.InputsGrid.Columns[2].ValueItems.Translate = true;

            C1.Win.C1TrueDBGrid.ValueItem value_item = new C1.Win.C1TrueDBGrid.ValueItem();
            value_item.Value = "-1";
            value_item.DisplayValue = "NOT ASSIGNED";
            InputsGrid.Columns[3].ValueItems.Values.Add(value_item);
            InputsGrid.Columns[2].ValueItems.Values.Add(value_item);
            // Values count on across modules rather than restarting per module. A module with 2
            // probes followed by one with 3 gives values 0 to 4.
            int i = 0;
            for (int j = 0; j < m_probe_holder.ProbeModulesCount; j++)
            {
                mutProbeModule probe_module = m_probe_holder.ProbeModules(j);
                for (int k = 0; k < probe_module.ProbesCount; k++)
                {
                    mutProbe probe = probe_module.ProbesByIndex(k);
                    value_item = new C1.Win.C1TrueDBGrid.ValueItem();
                    value_item.Value = i.ToString();
                    value_item.DisplayValue = probe.Name + "/ " + probe.Item;
                    InputsGrid.Columns[3].ValueItems.Values.Add(value_item);
                    InputsGrid.Columns[2].ValueItems.Values.Add(value_item);
                    i++;
                }
            }
        }

        /// <summary>
        /// Handles an edit of a probe cell on the row of the current grid input. Column 3 sets the
        /// RX probe. Column 2 sets the TX probe, and in single mode the RX probe as well. Empty
        /// (DBNull) cells are ignored. Afterwards the change is announced and everything is
        /// redrawn.
        /// </summary>
        private void InputsGrid_AfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            if (m_electronic_system == null) return;
            if (e.Column.DataColumn.Value is System.DBNull) return;
            switch (e.ColIndex)
            {
                case 3:
                    FillRxProbeChannel((int)e.Column.DataColumn.Value);
                    break;
                case 2:
                    FillTxProbeChannel((int)e.Column.DataColumn.Value);
                    ivFPR8AChannelControl ctrl = m_channels_ctrl[InputsGrid.Row];
                    bool is_single = ctrl.Single;
                    if (is_single)
                    {
                        FillRxProbeChannel((int)e.Column.DataColumn.Value);
                    }
                    break;
            }
            m_electronic_system.OnProbeConnexionChange();
            RefreshValues();
            
        }

        /// <summary>
        /// Fills the setting-filter choices of the alarm grid. The first choice is blank with value
        /// -1, followed by each physical channel whose RX side is on this board, keyed by its RX
        /// setting id and shown by name.
        /// </summary>
        private void CreateChannelsValueItems()
        {
            GateAlarmsGrid.Columns[11].ValueItems.Values.Clear();
            if (m_electronic_system == null) return;
            GateAlarmsGrid.Columns[11].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
            GateAlarmsGrid.Columns[11].ValueItems.Translate = true;
            GateAlarmsGrid.Columns[11].ValueItems.CycleOnClick = true;

            C1.Win.C1TrueDBGrid.ValueItem value_item = new C1.Win.C1TrueDBGrid.ValueItem();
            value_item.Value = "-1";
            value_item.DisplayValue = "";
            GateAlarmsGrid.Columns[11].ValueItems.Values.Add(value_item);

            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
            {
                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[i];
                if (channel.SettingRX.F1Module == this.m_board)
                {
                    value_item = new C1.Win.C1TrueDBGrid.ValueItem();
                    value_item.Value = channel.SettingRX.Id.ToString();
                    value_item.DisplayValue = channel.Name;
                    GateAlarmsGrid.Columns[11].ValueItems.Values.Add(value_item);
                }
            }
            this.GateAlarmsGrid.Refresh();
        }

        /// <summary>
        /// Greys out and locks the RX probe cell of inputs in single mode, because their RX probe
        /// follows the TX probe. The lock counter makes a re-entrant style fetch skip instead of
        /// nesting.
        /// </summary>
        private void InputsGrid__FetchCellStyle(object sender, C1.Win.C1TrueDBGrid.FetchCellStyleEventArgs e)
        {
            if (!IsLocked())
            {
                Lock();
                switch (e.Col)
                {
                    case 3:
                        ivFPR8AChannelControl ctrl = m_channels_ctrl[e.Row];
                        if (ctrl.Single)
                        {
                            e.CellStyle.Locked = true;
                            e.CellStyle.BackColor = Color.Gray;
                        }
                        else
                        {
                            e.CellStyle.Locked = false;
                            e.CellStyle.BackColor = Color.White;
                        }
                        break;
                }
                Unlock();
            }
        }

        /// <summary>
        /// Maps the current row to an alarm: row r is alarm r / 2, and the remainder picks the AND
        /// row (0) or the OR row (1). For example, row 5 is the OR row of alarm 2. Each edit is
        /// written into the alarm, the board is reprogrammed and the system is told it was
        /// programmed.
        /// </summary>
        private void OnGateAlarmsGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            if (m_electronic_system == null) return;
            int r = this.GateAlarmsGrid.Row;
            int ischannel = 0;
            Math.DivRem(r, 2, out ischannel);
            int quo = (int)r / 2;
            ivGateAlarm alarm = m_board.GateAlarms[quo];
            switch (e.ColIndex)
            {
                case 12:
                    // Enable, setting filter and persistence are shared by an alarm's two rows, so
                    // the edited value is copied into the sibling row before it is stored.
                    if (ischannel == 0) GateAlarmsGrid[r + 1, 12] = GateAlarmsGrid[r, 12];
                    else GateAlarmsGrid[r - 1, 12] = GateAlarmsGrid[r, 12];
                    this.GateAlarmsGrid.Refresh();
                    alarm.Enable = (bool)GateAlarmsGrid[r, 12];
                    m_board.Program(alarm);
                    m_electronic_system.OnAfterProgram();
                    break;
                case 11:
                    if (ischannel == 0) GateAlarmsGrid[r + 1, 11] = GateAlarmsGrid[r, 11];
                    else GateAlarmsGrid[r - 1, 11] = GateAlarmsGrid[r, 11];
                    this.GateAlarmsGrid.Refresh();
                    alarm.SettingId = (uint)GateAlarmsGrid[r, 11];
                    m_board.Program(alarm);
                    m_electronic_system.OnAfterProgram();
                    break;
                case 2:
                    if (ischannel == 0) GateAlarmsGrid[r + 1, 2] = GateAlarmsGrid[r, 2];
                    else GateAlarmsGrid[r - 1, 2] = GateAlarmsGrid[r, 2];
                    this.GateAlarmsGrid.Refresh();
                    alarm.PersistenceFilter = (uint)GateAlarmsGrid[r, 2];
                    m_board.Program(alarm);
                    m_electronic_system.OnAfterProgram();
                    break;
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    // Even rows edit AndMask and AndMaskMode, odd rows OrMask and OrMaskMode,
                    // using the same 0/1/2 encoding that RefreshValues decodes.
                    if (ischannel == 0)
                    {
                        int val = (int)e.Column.DataColumn.Value;
                        // The column index maps straight to a mask bit, so column 5 gives bit 2
                        // and column 10 gives bit 7. Cell value 0 clears the mask bit. Value 1
                        // sets it and clears the mode bit. Value 2 sets both.
                        int bit = (e.ColIndex - 3);
                        uint mask = 1;                        
                        switch (val)
                        {

                            case 0:
                                // Clearing a bit leaves its mode bit as it was; the mode has no
                                // effect while the mask bit is off.
                                alarm.AndMask &= ~(mask << bit);                                
                                break;
                            case 1:
                                alarm.AndMask |= (mask << bit);
                                alarm.AndMaskMode &= ~(mask << bit);
                                break;
                            case 2:
                                alarm.AndMask |= (mask << bit);
                                alarm.AndMaskMode |= (mask << bit);
                                break;
                        }
                        m_board.Program(alarm);
                        m_electronic_system.OnAfterProgram();
                    }
                    else
                    {
                        int val = (int)e.Column.DataColumn.Value;
                        int bit = (e.ColIndex - 3);
                        uint mask = 1;
                        switch (val)
                        {

                            case 0:
                                alarm.OrMask &= ~(mask << bit);
                                break;
                            case 1:
                                alarm.OrMask |= (mask << bit);
                                alarm.OrMaskMode &= ~(mask << bit);
                                break;
                            case 2:
                                alarm.OrMask |= (mask << bit);
                                alarm.OrMaskMode |= (mask << bit);
                                break;
                        }
                        m_board.Program(alarm);
                        m_electronic_system.OnAfterProgram();
                    }
                    break;
            }
        }

        /// <summary>
        /// Drops the board and probe holder once the window is gone, so handlers that test m_board
        /// return early afterward.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            m_probe_holder = null;
            m_board = null;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Redraws when the board-settings command finishes, so the controls show what the command
        /// left in the board model.
        /// </summary>
        private void OnProcessCommandFinished(object sender, ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e)
        {
            if (e.CommandId == ivF1CommandId.ELECTRONIC_SET_FPR8A)
            {
                RefreshValues();
            }
        }

        /// <summary>
        /// Assigns a TX probe to the input at the current grid row. It updates the board arrays and
        /// every FPR8A physical channel on this board that transmits from that input. The first
        /// shot's orientation is set only if the scan has shots, and here the Z rotation adds
        /// MechanicalSkew to Skew. The meta channels are refreshed either way.
        /// </summary>
        private void FillTxProbeChannel(int id_probe)
        {
            m_board.TXIdProbes[InputsGrid.Row] = id_probe;
            m_board.TXProbes[InputsGrid.Row] = m_electronic_system.ProbeHolder.ProbesById(id_probe);
            foreach (ivF1PhysicalChannel pc in m_electronic_system.PhysicalChannels)
            {
                // Only physical channels whose TX setting is WF1_MODULE_FPR8A on this board and
                // transmits from the selected input are updated.
                if ((pc.SettingTX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A) && (pc.SettingTX.F1Module == m_board) &&
                    (((ivSettingFPR8A)pc.SettingTX).TX == InputsGrid.Row))
                {
                    pc.TXProbeId = id_probe;


                    if (pc.Scan.Shots.Count > 0)
                    {
                        Vector3D vl = new Vector3D(0, 0, 1);
                     
                        Matrix3D m3d = new Matrix3D();

                        if (m_board.TXProbes[InputsGrid.Row] != null)
                        {
                            m3d.Rotate(new Quaternion(new Vector3D(0, 1, 0), m_board.TXProbes[InputsGrid.Row].AngleLongWave));
                            m3d.Rotate(new Quaternion(new Vector3D(0, 0, 1), m_board.TXProbes[InputsGrid.Row].Skew + m_board.TXProbes[InputsGrid.Row].MechanicalSkew));
                        }
                       
                        pc.Scan.Shots[0].UTPath.Orientation = m3d.Transform(vl);
                    }

                    (pc.SettingTX as ivSettingFPR8A).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((pc.SettingTX as ivSettingFPR8A).MetachannelFW);
                    (pc.SettingTX as ivSettingFPR8A).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((pc.SettingTX as ivSettingFPR8A).MetachannelAT);
                    (pc.SettingTX as ivSettingFPR8A).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((pc.SettingTX as ivSettingFPR8A).MetachannelRAW);

                }
            }
        }

        /// <summary>
        /// Uses the current inputs-grid row as the input number.
        /// </summary>
        private void FillRxProbeChannel(int id_probe)
        {
            FillRxProbeChannel(id_probe, InputsGrid.Row);
        }

        /// <summary>
        /// Receiver counterpart of FillTxProbeChannel with an explicit input, so the single-mode
        /// handler can target an input that is not the current grid row.
        /// </summary>
        private void FillRxProbeChannel(int id_probe, int id_channel)
        {
            m_board.RXIdProbes[id_channel] = id_probe;
            m_board.RXProbes[id_channel] = m_electronic_system.ProbeHolder.ProbesById(id_probe);
            foreach (ivF1PhysicalChannel pc in m_electronic_system.PhysicalChannels)
            {
                if ((pc.SettingRX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A) && (pc.SettingRX.F1Module == m_board) &&
                    (((ivSettingFPR8A)pc.SettingRX).RX == id_channel))
                {
                    pc.RXProbeId = id_probe;
                    if (pc.Scan.Shots.Count > 0)
                    {
                        Vector3D vl = new Vector3D(0, 0, 1);
                       
                        Matrix3D m3d = new Matrix3D();

                        if (m_board.RXProbes[id_channel] != null)
                        {
                            m3d.Rotate(new Quaternion(new Vector3D(0, 1, 0), m_board.RXProbes[id_channel].AngleLongWave));
                            m3d.Rotate(new Quaternion(new Vector3D(0, 0, 1), m_board.RXProbes[id_channel].Skew + m_board.RXProbes[id_channel].MechanicalSkew));
                        }
                        
                        pc.Scan.Shots[0].UTPath.Orientation = m3d.Transform(vl);
                    }
                    (pc.SettingRX as ivSettingFPR8A).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((pc.SettingRX as ivSettingFPR8A).MetachannelFW);
                    (pc.SettingRX as ivSettingFPR8A).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((pc.SettingRX as ivSettingFPR8A).MetachannelAT);
                    (pc.SettingRX as ivSettingFPR8A).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((pc.SettingRX as ivSettingFPR8A).MetachannelRAW);
                }
            }
        }

        /// <summary>
        /// True while at least one Lock has not yet been matched by an Unlock.
        /// </summary>
        private bool IsLocked()
        {
            return m_locked > 0;
        }

        private void Lock()
        {
            m_locked++;
        }

        /// <summary>
        /// Must be called once for each Lock, or IsLocked stays true and cell styles stop updating.
        /// </summary>
        private void Unlock()
        {
            m_locked--;

        }
    
        /// <summary>
        /// Detaches the channel-control handlers and clears their probe references on every call,
        /// whether disposing or not. The two grids are disposed explicitly only when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            for (int i=0;i<m_channels_ctrl.Count;i++)
            {
                ivFPR8AChannelControl ctrl = m_channels_ctrl[i];
                ctrl.SingleModeChanged -= OnChannelSingleModeChanged;
                ctrl.ProbeChanged -= OnChannelProbeChanged;
                ctrl.ProbeTX = null;
                ctrl.ProbeRX = null;
                ctrl.ProbeHolder = null;
            }
            if (disposing && !InputsGrid.IsDisposed) this.InputsGrid.Dispose();
            if (disposing && !GateAlarmsGrid.IsDisposed) this.GateAlarmsGrid.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout. A top group box holds the voltage edit, the two LEDs and the near-field
        /// switch. A tab control holds the T/R page with the eight channel controls 54 pixels
        /// apart, the inputs page and the alarms page. The grids' columns come from their PropBag
        /// resources, so the column indices used in the handlers depend on those resources. The
        /// edit, LEDs, switch and grids get their event handlers here, and the edit and switch
        /// start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivFPR8AControl));
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.TXOnLed = new NationalInstruments.UI.WindowsForms.Led();
            this.PulserVoltageOffLed = new NationalInstruments.UI.WindowsForms.Led();
            this.NearFieldSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.PulserVoltageEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.InputsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TabPageTR = new System.Windows.Forms.TabPage();
            this.ivFPR8AChannelControl1 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl2 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl3 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl4 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl5 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl6 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl7 = new ivFPR8AChannelControl();
            this.ivFPR8AChannelControl8 = new ivFPR8AChannelControl();
            this.tabPagePI = new System.Windows.Forms.TabPage();
            this.TabPageAlarms = new System.Windows.Forms.TabPage();
            this.GateAlarmsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.TabImageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NearFieldSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.TabPageTR.SuspendLayout();
            this.tabPagePI.SuspendLayout();
            this.TabPageAlarms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(15, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "R";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(13, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "T/R";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(306, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 20);
            this.label3.TabIndex = 19;
            this.label3.Text = "N.F.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(246, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 20);
            this.label2.TabIndex = 18;
            this.label2.Text = "TX";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(179, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 20);
            this.label1.TabIndex = 17;
            this.label1.Text = "V";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TXOnLed
            // 
            this.TXOnLed.Caption = "TX";
            this.TXOnLed.CaptionBackColor = System.Drawing.Color.Black;
            this.TXOnLed.CaptionForeColor = System.Drawing.Color.Lime;
            this.TXOnLed.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.TXOnLed.CaptionVisible = false;
            this.TXOnLed.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
            this.TXOnLed.Location = new System.Drawing.Point(267, 13);
            this.TXOnLed.Name = "TXOnLed";
            this.TXOnLed.OffColor = System.Drawing.Color.Black;
            this.TXOnLed.OnColor = System.Drawing.Color.YellowGreen;
            this.TXOnLed.Size = new System.Drawing.Size(32, 31);
            this.TXOnLed.TabIndex = 2;
            this.TXOnLed.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnTXOnChanged);
            // 
            // PulserVoltageOffLed
            // 
            this.PulserVoltageOffLed.Caption = "V";
            this.PulserVoltageOffLed.CaptionBackColor = System.Drawing.Color.Black;
            this.PulserVoltageOffLed.CaptionForeColor = System.Drawing.Color.Lime;
            this.PulserVoltageOffLed.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.PulserVoltageOffLed.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopDown;
            this.PulserVoltageOffLed.CaptionVisible = false;
            this.PulserVoltageOffLed.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
            this.PulserVoltageOffLed.Location = new System.Drawing.Point(206, 12);
            this.PulserVoltageOffLed.Name = "PulserVoltageOffLed";
            this.PulserVoltageOffLed.OffColor = System.Drawing.Color.Black;
            this.PulserVoltageOffLed.OnColor = System.Drawing.Color.YellowGreen;
            this.PulserVoltageOffLed.Size = new System.Drawing.Size(32, 31);
            this.PulserVoltageOffLed.TabIndex = 1;
            this.PulserVoltageOffLed.Value = true;
            this.PulserVoltageOffLed.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnPulserVoltageOn);
            // 
            // NearFieldSwitch
            // 
            this.NearFieldSwitch.CanShowFocus = true;
            this.NearFieldSwitch.Caption = "Near Field";
            this.NearFieldSwitch.CaptionBackColor = System.Drawing.Color.Black;
            this.NearFieldSwitch.CaptionForeColor = System.Drawing.Color.Lime;
            this.NearFieldSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.NearFieldSwitch.CaptionVisible = false;
            this.NearFieldSwitch.Enabled = false;
            this.NearFieldSwitch.Location = new System.Drawing.Point(350, 9);
            this.NearFieldSwitch.Name = "NearFieldSwitch";
            this.NearFieldSwitch.OffColor = System.Drawing.Color.Black;
            this.NearFieldSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.NearFieldSwitch.Size = new System.Drawing.Size(51, 41);
            this.NearFieldSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.NearFieldSwitch.TabIndex = 3;
            this.NearFieldSwitch.Value = true;
            this.NearFieldSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnNearFieldChanged);
            // 
            // PulserVoltageEdit
            // 
            this.PulserVoltageEdit.BackColor = System.Drawing.Color.Black;
            this.PulserVoltageEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.PulserVoltageEdit.Enabled = false;
            this.PulserVoltageEdit.ForeColor = System.Drawing.Color.White;
            this.PulserVoltageEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 V");
            this.PulserVoltageEdit.Location = new System.Drawing.Point(106, 16);
            this.PulserVoltageEdit.Name = "PulserVoltageEdit";
            this.PulserVoltageEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToNearest;
            this.PulserVoltageEdit.Range = new NationalInstruments.UI.Range(20D, 300D);
            this.PulserVoltageEdit.Size = new System.Drawing.Size(62, 26);
            this.PulserVoltageEdit.TabIndex = 0;
            this.PulserVoltageEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PulserVoltageEdit.Value = 100D;
            this.PulserVoltageEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnPulserVoltageChangeValue);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(7, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(93, 20);
            this.label10.TabIndex = 7;
            this.label10.Text = "Pulser Voltage";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InputsGrid
            // 
            this.InputsGrid.AllowColMove = false;
            this.InputsGrid.AllowColSelect = false;
            this.InputsGrid.AllowFilter = false;
            this.InputsGrid.AllowSort = false;
            this.InputsGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.InputsGrid.Caption = "Physical Inputs";
            this.InputsGrid.CaptionHeight = 17;
            this.InputsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputsGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.InputsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("InputsGrid.Images"))));
            this.InputsGrid.Location = new System.Drawing.Point(0, 0);
            this.InputsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.InputsGrid.Name = "InputsGrid";
            this.InputsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.InputsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.InputsGrid.PreviewInfo.ZoomFactor = 75D;
            this.InputsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("InputsGrid.PrintInfo.PageSettings")));
            this.InputsGrid.RecordSelectors = false;
            this.InputsGrid.RowHeight = 15;
            this.InputsGrid.Size = new System.Drawing.Size(487, 118);
            this.InputsGrid.TabIndex = 1;
            this.InputsGrid.Text = "FPR8A Inputs";
            this.InputsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Custom;
            this.InputsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.InputsGrid_AfterColEdit);
            this.InputsGrid.FetchCellStyle += new C1.Win.C1TrueDBGrid.FetchCellStyleEventHandler(this.InputsGrid__FetchCellStyle);
            this.InputsGrid.PropBag = resources.GetString("InputsGrid.PropBag");
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.CausesValidation = false;
            this.tabControl1.Controls.Add(this.TabPageTR);
            this.tabControl1.Controls.Add(this.tabPagePI);
            this.tabControl1.Controls.Add(this.TabPageAlarms);
            this.tabControl1.HotTrack = true;
            this.tabControl1.ImageList = this.TabImageList;
            this.tabControl1.ItemSize = new System.Drawing.Size(54, 22);
            this.tabControl1.Location = new System.Drawing.Point(6, 56);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(495, 148);
            this.tabControl1.TabIndex = 22;
            // 
            // TabPageTR
            // 
            this.TabPageTR.AutoScroll = true;
            this.TabPageTR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.TabPageTR.Controls.Add(this.label4);
            this.TabPageTR.Controls.Add(this.label5);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl1);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl2);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl3);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl4);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl5);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl6);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl7);
            this.TabPageTR.Controls.Add(this.ivFPR8AChannelControl8);
            this.TabPageTR.ImageIndex = 0;
            this.TabPageTR.Location = new System.Drawing.Point(4, 26);
            this.TabPageTR.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.TabPageTR.Name = "TabPageTR";
            this.TabPageTR.Size = new System.Drawing.Size(487, 118);
            this.TabPageTR.TabIndex = 0;
            this.TabPageTR.Text = "T/R";
            this.TabPageTR.ToolTipText = "T/R";
            this.TabPageTR.UseVisualStyleBackColor = true;
            // 
            // ivFPR8AChannelControl1
            // 
            this.ivFPR8AChannelControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl1.Location = new System.Drawing.Point(52, 3);
            this.ivFPR8AChannelControl1.Name = "ivFPR8AChannelControl1";
            this.ivFPR8AChannelControl1.ProbeHolder = null;
            this.ivFPR8AChannelControl1.ProbeRX = null;
            this.ivFPR8AChannelControl1.ProbeTX = null;
            this.ivFPR8AChannelControl1.Single = false;
            this.ivFPR8AChannelControl1.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl1.TabIndex = 0;
            // 
            // ivFPR8AChannelControl2
            // 
            this.ivFPR8AChannelControl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl2.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl2.Location = new System.Drawing.Point(106, 3);
            this.ivFPR8AChannelControl2.Name = "ivFPR8AChannelControl2";
            this.ivFPR8AChannelControl2.ProbeHolder = null;
            this.ivFPR8AChannelControl2.ProbeRX = null;
            this.ivFPR8AChannelControl2.ProbeTX = null;
            this.ivFPR8AChannelControl2.Single = false;
            this.ivFPR8AChannelControl2.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl2.TabIndex = 1;
            // 
            // ivFPR8AChannelControl3
            // 
            this.ivFPR8AChannelControl3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl3.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl3.Location = new System.Drawing.Point(160, 3);
            this.ivFPR8AChannelControl3.Name = "ivFPR8AChannelControl3";
            this.ivFPR8AChannelControl3.ProbeHolder = null;
            this.ivFPR8AChannelControl3.ProbeRX = null;
            this.ivFPR8AChannelControl3.ProbeTX = null;
            this.ivFPR8AChannelControl3.Single = false;
            this.ivFPR8AChannelControl3.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl3.TabIndex = 2;
            // 
            // ivFPR8AChannelControl4
            // 
            this.ivFPR8AChannelControl4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl4.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl4.Location = new System.Drawing.Point(214, 3);
            this.ivFPR8AChannelControl4.Name = "ivFPR8AChannelControl4";
            this.ivFPR8AChannelControl4.ProbeHolder = null;
            this.ivFPR8AChannelControl4.ProbeRX = null;
            this.ivFPR8AChannelControl4.ProbeTX = null;
            this.ivFPR8AChannelControl4.Single = false;
            this.ivFPR8AChannelControl4.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl4.TabIndex = 3;
            // 
            // ivFPR8AChannelControl5
            // 
            this.ivFPR8AChannelControl5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl5.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl5.Location = new System.Drawing.Point(268, 3);
            this.ivFPR8AChannelControl5.Name = "ivFPR8AChannelControl5";
            this.ivFPR8AChannelControl5.ProbeHolder = null;
            this.ivFPR8AChannelControl5.ProbeRX = null;
            this.ivFPR8AChannelControl5.ProbeTX = null;
            this.ivFPR8AChannelControl5.Single = false;
            this.ivFPR8AChannelControl5.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl5.TabIndex = 4;
            // 
            // ivFPR8AChannelControl6
            // 
            this.ivFPR8AChannelControl6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl6.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl6.Location = new System.Drawing.Point(322, 3);
            this.ivFPR8AChannelControl6.Name = "ivFPR8AChannelControl6";
            this.ivFPR8AChannelControl6.ProbeHolder = null;
            this.ivFPR8AChannelControl6.ProbeRX = null;
            this.ivFPR8AChannelControl6.ProbeTX = null;
            this.ivFPR8AChannelControl6.Single = false;
            this.ivFPR8AChannelControl6.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl6.TabIndex = 5;
            // 
            // ivFPR8AChannelControl7
            // 
            this.ivFPR8AChannelControl7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl7.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl7.Location = new System.Drawing.Point(376, 3);
            this.ivFPR8AChannelControl7.Name = "ivFPR8AChannelControl7";
            this.ivFPR8AChannelControl7.ProbeHolder = null;
            this.ivFPR8AChannelControl7.ProbeRX = null;
            this.ivFPR8AChannelControl7.ProbeTX = null;
            this.ivFPR8AChannelControl7.Single = false;
            this.ivFPR8AChannelControl7.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl7.TabIndex = 6;
            // 
            // ivFPR8AChannelControl8
            // 
            this.ivFPR8AChannelControl8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8AChannelControl8.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8AChannelControl8.Location = new System.Drawing.Point(430, 3);
            this.ivFPR8AChannelControl8.Name = "ivFPR8AChannelControl8";
            this.ivFPR8AChannelControl8.ProbeHolder = null;
            this.ivFPR8AChannelControl8.ProbeRX = null;
            this.ivFPR8AChannelControl8.ProbeTX = null;
            this.ivFPR8AChannelControl8.Single = false;
            this.ivFPR8AChannelControl8.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8AChannelControl8.TabIndex = 7;
            // 
            // tabPagePI
            // 
            this.tabPagePI.Controls.Add(this.InputsGrid);
            this.tabPagePI.ImageIndex = 1;
            this.tabPagePI.Location = new System.Drawing.Point(4, 26);
            this.tabPagePI.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tabPagePI.Name = "tabPagePI";
            this.tabPagePI.Size = new System.Drawing.Size(487, 118);
            this.tabPagePI.TabIndex = 1;
            this.tabPagePI.Text = "P. Inputs";
            this.tabPagePI.UseVisualStyleBackColor = true;
            // 
            // TabPageAlarms
            // 
            this.TabPageAlarms.Controls.Add(this.GateAlarmsGrid);
            this.TabPageAlarms.ImageIndex = 2;
            this.TabPageAlarms.Location = new System.Drawing.Point(4, 26);
            this.TabPageAlarms.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.TabPageAlarms.Name = "TabPageAlarms";
            this.TabPageAlarms.Size = new System.Drawing.Size(487, 118);
            this.TabPageAlarms.TabIndex = 2;
            this.TabPageAlarms.Text = "Alarms";
            this.TabPageAlarms.UseVisualStyleBackColor = true;
            // 
            // GateAlarmsGrid
            // 
            this.GateAlarmsGrid.AllowColMove = false;
            this.GateAlarmsGrid.AllowFilter = false;
            this.GateAlarmsGrid.AllowSort = false;
            this.GateAlarmsGrid.AlternatingRows = true;
            this.GateAlarmsGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.GateAlarmsGrid.CaptionHeight = 17;
            this.GateAlarmsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GateAlarmsGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.GateAlarmsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("GateAlarmsGrid.Images"))));
            this.GateAlarmsGrid.Location = new System.Drawing.Point(0, 0);
            this.GateAlarmsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.GateAlarmsGrid.Name = "GateAlarmsGrid";
            this.GateAlarmsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.GateAlarmsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.GateAlarmsGrid.PreviewInfo.ZoomFactor = 75D;
            this.GateAlarmsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GateAlarmsGrid.PrintInfo.PageSettings")));
            this.GateAlarmsGrid.RowHeight = 15;
            this.GateAlarmsGrid.Size = new System.Drawing.Size(487, 118);
            this.GateAlarmsGrid.TabIndex = 0;
            this.GateAlarmsGrid.Text = "c1TrueDBGrid1";
            this.GateAlarmsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Custom;
            this.GateAlarmsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGateAlarmsGridAfterColEdit);
            this.GateAlarmsGrid.PropBag = resources.GetString("GateAlarmsGrid.PropBag");
            // 
            // TabImageList
            // 
            this.TabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TabImageList.ImageStream")));
            this.TabImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TabImageList.Images.SetKeyName(0, "Lemo.png");
            this.TabImageList.Images.SetKeyName(1, "port.jpg");
            this.TabImageList.Images.SetKeyName(2, "Alarma2.jpg");
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.TXOnLed);
            this.groupBox1.Controls.Add(this.PulserVoltageEdit);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.PulserVoltageOffLed);
            this.groupBox1.Controls.Add(this.NearFieldSwitch);
            this.groupBox1.Location = new System.Drawing.Point(6, -3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(492, 53);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            // 
            // ivFPR8AControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivFPR8AControl";
            this.Size = new System.Drawing.Size(506, 212);
            ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NearFieldSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.TabPageTR.ResumeLayout(false);
            this.TabPageTR.PerformLayout();
            this.tabPagePI.ResumeLayout(false);
            this.TabPageAlarms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
