/*
 * Presents and edits one board's settings. The panel has eight per-channel controls, a
 * physical-inputs grid, a gate-alarms grid, and top-row controls for pulser voltage, high voltage,
 * global TX and near-field matching. ElectronicSystem must be set before FPR8BoardId, because the
 * board is looked up only while a system is present. RefreshValues then copies the board's state
 * into every control. Top-row edits send a command through the command processor and read the
 * board's value back. Probe edits write ids into the board's arrays, update the matching physical
 * channels' probe id, first-shot orientation and meta channels, and then refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using C1.Win.C1TrueDBGrid;

using WivF1;
using mutKernel;
using ivF1.CommandServer;
using ivF1Commands.Entities;//ivF1CommandId/Error

namespace ivF1
{
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ivFPR8Control : ivF1AcquisitionSystemControl
    {
        #region members
        /// <summary>
        /// Probe list that feeds the TX/RX combo items of the inputs grid and the probe lookups in
        /// RefreshValues. It is cleared when the handle is destroyed.
        /// </summary>
        private mutProbeHolder m_probe_holder;
        /// <summary>
        /// Board found for m_board_id. It stays null until FPR8BoardId is set with a system
        /// present, and it is nulled again in OnHandleDestroyed. Most handlers return early while
        /// it is null.
        /// </summary>
        private ivFPR8 m_board;
        /// <summary>
        /// Kept so OnConnected and OnElectronicSystemProgrammed can repeat the board lookup by
        /// assigning it back to FPR8BoardId.
        /// </summary>
        private uint m_board_id;
        /// <summary>
        /// The eight channel controls in designer order. A control's index in this list is the
        /// board channel index, which is also the index into TXIdProbes/RXIdProbes and the row of
        /// the inputs grid.
        /// </summary>
        private List<ivFPR8ChannelControl> m_channels_ctrl;
        /// <summary>
        /// Counter managed by Lock/Unlock. A value above zero means a cell-style fetch is in
        /// progress.
        /// </summary>
        private int m_locked;
        #endregion

        #region embeded properties
        /// <summary>
        /// Setting this rebuilds the probe combo lists of inputs-grid columns 2 and 3 at once. The
        /// channel controls receive the holder only on the next RefreshValues.
        /// </summary>
        public mutProbeHolder ProbeHolder
        {
            set{
                m_probe_holder = value;
                CreateValueItems();
            }
            get { return m_probe_holder; }
        }

        /// <summary>
        /// A null value unsubscribes every handler from the current system and clears it. A
        /// non-null value subscribes to connection, programming and channel-creation events, plus
        /// the command-finished event for the same id that OnProcessCommandFinished tests. The
        /// getter returns the base-class field that this setter writes.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.Connected -= OnElectronicSystemConnected;
                        m_electronic_system.Disconnected -= OnElectronicSystemDisconnected;
                        m_electronic_system.AfterProgram -= OnElectronicSystemProgrammed;
                        m_electronic_system.PhysicalChannelsCreated -= OnPhysicalChannelsCreated;
                        // Uses the same command id and handler as the association below, so the
                        // two calls cancel each other.
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent((ivF1CommandId)65646, OnProcessCommandFinished);
                    }
                    m_electronic_system = null;
                }
                else
                {
                    m_electronic_system = value;
                    m_electronic_system.Connected += OnElectronicSystemConnected;
                    m_electronic_system.Disconnected += OnElectronicSystemDisconnected;
                    m_electronic_system.AfterProgram += OnElectronicSystemProgrammed;
                    m_electronic_system.PhysicalChannelsCreated += OnPhysicalChannelsCreated;
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent((ivF1CommandId)65646, OnProcessCommandFinished);
                }
            }
            get
            {
                return base.m_electronic_system;
            }
        }

        /// <summary>
        /// Rebuilds the alarm grid's channel combo each time the system recreates its physical
        /// channels.
        /// </summary>
        private void OnPhysicalChannelsCreated(object sender, EventArgs e)
        {
            CreateChannelsValueItems();
        }

        public ivFPR8 Board
        {
            get
            {
                return m_board;
            }
        }

        /// <summary>
        /// Stores the id and, when a system is set, looks the board up again, enables the UI only
        /// if a board was found, and refreshes. Assigning the current id again, as the connection
        /// and programming handlers do, repeats this lookup.
        /// </summary>
        public uint FPR8BoardId
        {
            set
            {
                m_board_id = value;

                if (m_electronic_system == null) return;

                // A null result disables the UI, and RefreshValues then only clears the inputs
                // grid.
                m_board = m_electronic_system.F1Configuration.ElectronicConfiguration.GetFPR8Module(m_electronic_system.F1Configuration.ElectronicConfiguration, m_board_id);
                EnableUI(m_board != null);
                RefreshValues();
            }
            get
            {
                return m_board_id;
            }
        }
        #endregion

        //#### ------------------------------------------------------------ ####
        #region construction/destruction/initialisation
        public ivFPR8Control()
        {
            // Must run first: every following line uses the grids and channel controls that it
            // creates.
            InitializeComponent();
            //Disable DataBinding of grids if not this doesnt work in designer.
            InputsGrid.DataSource = null;
            // With the binding cleared, RefreshValues fills the rows itself through AddRows and
            // indexed cell writes.
            InputsGrid.DataMember = null;
            InputsGrid.SetDataBinding();
            GateAlarmsGrid.DataSource = null;
            GateAlarmsGrid.DataMember = null;
            GateAlarmsGrid.SetDataBinding();

            // The system's event handlers pass these delegates to BeginInvoke, so
            // OnConnected/OnDisconnected run on the UI thread.
            Connected = OnConnected;
            Disconnected = OnDisconnected;

            // The order of these additions fixes the mapping from board channel to control: index
            // 0 is channel 0 and grid row 0.
            m_channels_ctrl = new List<ivFPR8ChannelControl>();
            m_channels_ctrl.Add(this.ivFPR8ChannelControl1);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl2);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl3);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl4);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl5);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl6);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl7);
            m_channels_ctrl.Add(this.ivFPR8ChannelControl8);

            for (int i = 0; i < m_channels_ctrl.Count; i++)
            {
                ivFPR8ChannelControl ctrl = m_channels_ctrl[i];
                // Displayed ids are 1-based: the control at index 0 shows "1".
                ctrl.ChannelId = string.Format("{0}", i + 1);
                ctrl.SingleModeChanged += OnChannelSingleModeChanged;
                ctrl.ProbeChanged += OnChannelProbeChanged;
            }

            // The alarms tab is removed from the tab control, so it can't be selected.
            // RefreshValues still fills its grid.
            tabControl1.Controls.Remove(TabPageAlarms);


        }

        /// <summary>
        /// Records the probes chosen on a channel control in the board, at that control's index. It
        /// then updates every physical channel whose TX or RX setting points at that board channel.
        /// Frame writes are blocked for the whole loop and released after it. The probe-connection
        /// change is then signalled and the panel refreshed.
        /// </summary>
        private void OnChannelProbeChanged(object sender, EventArgs e)
        {
            ivFPR8ChannelControl ctrl = sender as ivFPR8ChannelControl;
            // -1 means no probe. It is the same value as the "NOT ASSIGNED" item that
            // CreateValueItems builds.
            int id_tx_probe = ctrl.ProbeTX != null ? ctrl.ProbeTX.Id : -1;
            int id_rx_probe = ctrl.ProbeRX != null ? ctrl.ProbeRX.Id : -1;

            int id_ch = m_channels_ctrl.IndexOf(ctrl);
            m_board.TXIdProbes[id_ch] = id_tx_probe;
            m_board.RXIdProbes[id_ch] = id_rx_probe;

            // The probe objects are resolved by id from the system's probe holder, and -1 is
            // passed through as it is.
            m_board.TXProbes[id_ch] = m_electronic_system.ProbeHolder.ProbesById(id_tx_probe);
            m_board.RXProbes[id_ch] = m_electronic_system.ProbeHolder.ProbesById(id_rx_probe);

            //Find associated physical channel
            m_electronic_system.BlockWriteFrames();
            foreach (ivF1PhysicalChannel ch in m_electronic_system.PhysicalChannels)
            {
                // Only FPR8 settings are ivSettingFPR8; a channel may transmit on one module type
                // and receive on another, and each branch below casts only a setting on this board.
                if (ch.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8 && ch.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) continue;

                //check tx for transmitter stuff
                if(ch.SettingTX.F1Module==m_board && ((ivSettingFPR8)ch.SettingTX).TX==id_ch)
                {
                    //tx probe
                    ch.TXProbeId = id_tx_probe;

                    //Caracteristics of the beam: Sound output (longitudinal) orientated as Z transposed in output plan (TX)
                    System.Windows.Media.Media3D.Vector3D v3D = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                    // The beam starts as unit Z (0,0,1), is rotated about Y by AngleLongWave and
                    // then about Z by Skew. Example: 45 and 90 degrees give roughly
                    // (0.707,0,0.707) and then (0,0.707,0.707). With no probe, the identity matrix
                    // leaves (0,0,1).
                    System.Windows.Media.Media3D.Matrix3D m3D = new System.Windows.Media.Media3D.Matrix3D();
                    if (m_board.TXProbes[id_ch] != null)
                    {
                        m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), m_board.TXProbes[id_ch].AngleLongWave));
                        m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), m_board.TXProbes[id_ch].Skew));
                    }
                    // Only the first shot gets the orientation. A scan without shots gets none, and
                    // the meta channels are still refreshed below.
                    if (ch.Scan.Shots.Count != 0)
                        ch.Scan.Shots[0].UTPath.Orientation = m3D.Transform(v3D);

                    //metachannels depend on the probe, so, refresh on TX probe change
                    (ch.SettingTX as ivSettingFPR8).MetachannelFW.Project.ReconstructerManager.SetMetaChannel( (ch.SettingTX as ivSettingFPR8).MetachannelFW);
                    (ch.SettingTX as ivSettingFPR8).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((ch.SettingTX as ivSettingFPR8).MetachannelAT);
                    (ch.SettingTX as ivSettingFPR8).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((ch.SettingTX as ivSettingFPR8).MetachannelRAW);
                }

                //check rx for receiver stuff
                if (ch.SettingRX.F1Module == m_board && ((ivSettingFPR8)ch.SettingRX).RX == id_ch)
                {
                    //rx probe
                    ch.RXProbeId = id_rx_probe;

                    //Caracteristics of the beam: Sound output (longitudinal) orientated as Z transposed in output plan (TX)
                    System.Windows.Media.Media3D.Vector3D v3D = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                    // This runs after the TX branch. When a channel's TX and RX both use this
                    // board channel, the first shot therefore keeps the RX probe's orientation.
                    System.Windows.Media.Media3D.Matrix3D m3D = new System.Windows.Media.Media3D.Matrix3D();
                    if (m_board.RXProbes[id_ch] != null)
                    {
                        m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), m_board.RXProbes[id_ch].AngleLongWave));
                        m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), m_board.RXProbes[id_ch].Skew));
                    }
                    if (ch.Scan.Shots.Count != 0)
                        ch.Scan.Shots[0].UTPath.Orientation = m3D.Transform(v3D);

                    //metachannels depend on the probe, so, refresh on RX probe change
                    (ch.SettingRX as ivSettingFPR8).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPR8).MetachannelFW);
                    (ch.SettingRX as ivSettingFPR8).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPR8).MetachannelAT);
                    (ch.SettingRX as ivSettingFPR8).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPR8).MetachannelRAW);
                }
            }
            // Releases the block taken before the loop. It must come before the change
            // notification so that the frames written by the update are not held back.
            m_electronic_system.ReleaseWriteFrames();
            m_electronic_system.OnProbeConnexionChange();
            RefreshValues();
        }

        /// <summary>
        /// Ignores controls that are not in the list and calls made while no system is set.
        /// Switching to single mode with a TX probe copies that probe id to RX for the same
        /// channel. The single-probe mode command is then sent, keyed by the board's MAC, whether
        /// the mode was turned on or off.
        /// </summary>
        private void OnChannelSingleModeChanged(object sender, EventArgs e)
        {
            ivFPR8ChannelControl ctrl = sender as ivFPR8ChannelControl;
            int id_ch = m_channels_ctrl.IndexOf(ctrl);
            if (id_ch == -1) return;
            if (m_electronic_system == null) return;

            bool single = ((ivFPR8ChannelControl)sender).Single;

            if (single) //rx will be forced by tx
            {
                if (ctrl.ProbeTX != null)
                {
                    int id_tx_probe = ctrl.ProbeTX.Id;
                    FillRxProbeChannel(id_tx_probe,id_ch);
                }
            }

            ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetSingleProbeMode(m_board.InfoModule.MAC, id_ch, single); ///send TX1 RX
        }
        #endregion

        //#### ------------------------------------------------------------ ####
        #region MDI Container events
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle, so events that arrive before the handle exists or
            // after it is destroyed are dropped.
            if(this.IsHandleCreated)
                this.BeginInvoke(Disconnected);
        }

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if(this.IsHandleCreated)
                this.BeginInvoke(Connected);
        }

        /// <summary>
        /// After the system is programmed, repeats the board lookup with the stored id so the panel
        /// shows the new board state. Nothing happens when no board was found before.
        /// </summary>
        private void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            if (m_board == null) return;

            FPR8BoardId = m_board_id;
        }
        #endregion

     //#### ------------------------------------------------------------ ####
        #region UI Disable
        public void EnableUI(bool p)
        {
            // Toggles the editable controls and each channel control. The TX and high-voltage LEDs
            // are not part of this.
            InputsGrid.Enabled = p;
            PulserVoltageEdit.Enabled = p;
            NearFieldSwitch.Enabled = p;
            GateAlarmsGrid.Enabled = p;

            m_channels_ctrl.ForEach((ctrl) => { ctrl.EnableUI(p); });
        }

        private void OnConnected(object sender, EventArgs e)
        {
            // The UI is enabled before the board test. When a board was found, the setter's own
            // EnableUI call then reflects whether the lookup still succeeds.
            EnableUI(true);

            if (m_board == null) return;

            FPR8BoardId = m_board_id;

        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            EnableUI(false);
        }
        #endregion

        //#### ------------------------------------------------------------ ####
        #region UI Events
        private void OnPulserVoltageChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // The designer limits the edit to 100–300 V in steps of 5. Without a board or a system
            // the new value is not sent at all.
            if (m_board == null) return;
            if (m_electronic_system == null) return;

            ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetPulserVoltage(m_board.InfoModule.MAC, e.NewValue);
            // Shows the board's stored voltage after the command, so the edit displays the board's
            // value rather than the typed one.
            PulserVoltageEdit.Value = m_board.PulserVoltage;            
        }

        private void OnNearFieldChanged(object sender, ActionEventArgs e)
        {

            // Changes made in code, in RefreshValues and in the read-back below, are ignored. Only
            // user toggles send the command.
            if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            // The command receives the switch's new value. The read-back below then shows the
            // board's actual state.
            processor.SetNearFieldMatchingOn(m_board.InfoModule.MAC, NearFieldSwitch.Value);
            NearFieldSwitch.Value = m_board.NearFieldMatchinOn;
        }

        /// <summary>
        /// The LED shows voltage present, so its value is inverted for the command and inverted
        /// again on read-back. Example: a lit LED (true) sends SetHighVoltageOff(mac, false).
        /// </summary>
        private void OnPulserVoltageOn(object sender, ActionEventArgs e)
        {            
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetHighVoltageOff(m_board.InfoModule.MAC, !PulserVoltageOffLed.Value);
            PulserVoltageOffLed.Value = ! m_board.HighVoltageOff;

        }

        /// <summary>
        /// The LED value is sent as the global TX enable, then replaced with the board's value.
        /// </summary>
        private void OnTXOnChanged(object sender, ActionEventArgs e)
        {
            if (m_board == null) return;
            if (m_electronic_system == null) return;
            ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetGlobalTXEnable(m_board.InfoModule.MAC, TXOnLed.Value);
            TXOnLed.Value = m_board.GlobalTXEnable;
        }
        #endregion

        //#### ------------------------------------------------------------ ####
        #region Refresh all params in UI
        public void RefreshValues()
        {
            // Without a board, only the inputs grid is emptied. The top-row controls, channel
            // controls and alarms keep their last values.
            if (m_board == null)
            {
                InputsGrid.Rows.Clear();
                return;
            }

            TXOnLed.Value = m_board.GlobalTXEnable;
            PulserVoltageEdit.Value = m_board.PulserVoltage;
            PulserVoltageOffLed.Value = ! m_board.HighVoltageOff;
            NearFieldSwitch.Value = m_board.NearFieldMatchinOn;

            InputsGrid.Rows.Clear();
            if (m_board == null) return;

            // One row per physical input. Column 1 is the 1-based index of the first RXTX entry
            // for this channel on this board. Example: a match at k=5 shows 6. With no match id_ch
            // stays 0, so the column shows 1, exactly as a match at k=0 would.
            for (uint i = 0; i < m_board.GetMaxPhysicalInputs(); i++)
            {
                int rowIndex = InputsGrid.AddRows(1);
                InputsGrid[rowIndex, 0] = i + 1;
                int id_ch = 0;
                for (int k = 0; k < m_electronic_system.RXTX.Count; k++)
                {
                    ivF1.BoardChannelRXTX rxtx = m_electronic_system.RXTX[k];
                    if (rxtx.Channel == i && rxtx.Board == m_board)
                    {
                        id_ch = k;
                        break;
                    }
                }
                InputsGrid[rowIndex, 1] = id_ch + 1;
                // Columns 2 and 3 hold the TX and RX probe ids. The combo items built by
                // CreateValueItems translate them to names.
                InputsGrid[rowIndex, 3] = m_board.RXIdProbes[(int)i];
                InputsGrid[rowIndex, 2] = m_board.TXIdProbes[(int)i];

                ivFPR8ChannelControl channel_ctrl = m_channels_ctrl[(int)i];
                channel_ctrl.Single = m_board.GetPulseEchoModeOn(i);
                // The TX/RX flags are cleared here and set again only in the physical-channel loop
                // below, so a flag is lit only when some channel uses it.
                channel_ctrl.TX = false;
                channel_ctrl.RX = false;

                // Each tooltip is rebuilt from scratch: the input number, then probe names, then
                // the names of channels added in the loop below.
                channel_ctrl.TooltipReset();
                string msg = string.Format("Input:{0}", id_ch + 1);
                channel_ctrl.AddToolTipTX(msg);
                channel_ctrl.AddToolTipRX(msg);

                channel_ctrl.ProbeHolder = m_probe_holder;
                // Without a probe holder, both probes are cleared so the control shows none.
                if (m_probe_holder != null)
                {
                    /////RX/////
                    mutProbe rx_probe = m_probe_holder.ProbesById(m_board.RXIdProbes[(int)i]);

                    ////TX/////
                    mutProbe tx_probe = m_probe_holder.ProbesById(m_board.TXIdProbes[(int)i]);

                    channel_ctrl.ProbeRX = rx_probe;
                    channel_ctrl.ProbeTX = tx_probe;

                    if (rx_probe != null)
                    {
                        msg = string.Format("{0}", rx_probe.Name);
                        channel_ctrl.AddToolTipRX(msg);
                    }

                    if (tx_probe != null)
                    {
                        msg = string.Format("{0}", tx_probe.Name);
                        channel_ctrl.AddToolTipTX(msg);
                    }
                }
                else
                {
                    m_channels_ctrl[(int)i].ProbeTX = null;
                    m_channels_ctrl[(int)i].ProbeRX = null;
                }

            }

            // A TX flag is lit only for settings with TXOn. An RX flag is lit only when the
            // control is not in single mode and the setting enables UT or RAW frames.
            if (m_electronic_system == null) return;

            ////Must update only when IF TX or RX rowId corresponds to this !!!!
            ////Ex: IF TXOn==RowId() && Module==m_board
            foreach (ivF1PhysicalChannel ch in m_electronic_system.PhysicalChannels)
            {
                //TX==rowId
                if (ch.SettingTX != null && ch.SettingTX.F1Module == m_board && ch.SettingTX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                {
                    ivSettingFPR8 setting = (ivSettingFPR8)ch.SettingTX;
                    if (setting.TXOn)
                    {
                        m_channels_ctrl[(int)setting.TX].TX = true;
                        m_channels_ctrl[(int)setting.TX].AddToolTipTX(ch.Name);
                    }
                }
                //Single==False && RX==RowId
                if (ch.SettingRX != null && ch.SettingRX.F1Module == m_board && ch.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                {
                    ivSettingFPR8 setting = (ivSettingFPR8)ch.SettingRX;
                    if (m_channels_ctrl[(int)setting.RX].Single == false )
                    {
                        if (setting.UTFrame.EnableUT || setting.UTFrame.EnableRAW)
                        {
                            m_channels_ctrl[(int)setting.RX].RX = true;
                            m_channels_ctrl[(int)setting.RX].AddToolTipRX(ch.Name);
                        }
                    }
                }
            }
            //Gate Alarms
            if (GateAlarmsGrid.RowCount != m_board.GateAlarms.Count * 2)
            {
                GateAlarmsGrid.Rows.Clear();
                GateAlarmsGrid.AddRows(m_board.GateAlarms.Count * 2);
            }
            int i1 = 0;
            foreach (ivGateAlarm g in m_board.GateAlarms)
            {
                GateAlarmsGrid[2 * i1, 0] = string.Format("Alarm{0}", i1 + 1);
                GateAlarmsGrid[2 * i1, 1] = 0; //states up
                GateAlarmsGrid[2 * i1, 2] = g.PersistenceFilter;

                // Bits 0–7 map to columns 3–10. The cell is 0 when the bit is clear, 1 when it is
                // set with its mode bit clear, and 2 when both are set. Example: AndMask 0x05 with
                // AndMaskMode 0x04 gives column 3=1, column 4=0, column 5=2.
                uint mask = 0x01;
                for (int j = 0; j < 8; j++)
                {
                    int mask_val = 0;

                    if ((g.AndMask & mask) != 0)
                    {
                        if ((g.AndMaskMode & mask) == 0)
                        {
                            mask_val = 1; //main state in use
                        }
                        else
                        {
                            mask_val = 2; //spare state in use
                        }
                    }
                    GateAlarmsGrid[2 * i1, 3 + j] = mask_val;
                    mask = mask << 1;

                }

                   
                // -1 matches the empty combo item that CreateChannelsValueItems adds.
                GateAlarmsGrid[2 * i1, 11] = g.SettingFilterOn ? (object)g.SettingId : -1;


                GateAlarmsGrid[2 * i1, 12] = g.Enable;

                // The odd row repeats the name, persistence, setting and enable values. Only the
                // mask columns differ from the even row.
                GateAlarmsGrid[2 * i1 + 1, 0] = string.Format("Alarm{0}", i1 + 1);
                GateAlarmsGrid[2 * i1 + 1, 1] = 1; //states down
                GateAlarmsGrid[2 * i1 + 1, 2] = g.PersistenceFilter;
                mask = 0x01;
                for (int j = 0; j < 8; j++)
                {
                    int mask_val = 0;
                    if ((g.OrMask & mask) != 0)
                    {
                        if ((g.OrMaskMode & mask) == 0)
                        {
                            mask_val = 1; //main state in use
                        }
                        else
                        {
                            mask_val = 2; //spare state in use
                        }
                    }

                    GateAlarmsGrid[2 * i1 + 1, 3 + j] = mask_val;
                    mask = mask << 1;
                }


                GateAlarmsGrid[2 * i1 + 1, 11] = g.SettingFilterOn ? (object)g.SettingId : -1;

                GateAlarmsGrid[2 * i1 + 1, 12] = g.Enable;
                i1++;
            }
        }
        #endregion

        //#### ------------------------------------------------------------ ####
        #region inputs
        private void InputsGrid_AfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            // The grid's current row is the board channel. Column 3 sets the RX probe. Column 2
            // sets the TX probe, and also the RX probe when that row's control is in single mode.
            // Both paths end with the probe-change signal and a refresh.
            if (m_electronic_system == null) return;
            //skip null values
            if (e.Column.DataColumn.Value is System.DBNull) return;


            //Create id probe user's selection
            switch (e.ColIndex)
            {
                case 3: //Rx Col
                    FillRxProbeChannel((int)e.Column.DataColumn.Value);
                    break;

                case 2: //Tx Col
                    FillTxProbeChannel((int)e.Column.DataColumn.Value);
                    int id_ch = m_board.TXIdProbes.IndexOf((int)e.Column.DataColumn.Value) ;
                    ivFPR8ChannelControl ctrl = m_channels_ctrl[InputsGrid.Row];
                    bool single = ctrl.Single;

                    if (single)//rx will be forced by tx
                        FillRxProbeChannel((int)e.Column.DataColumn.Value);
                    break;
            }

            //force probe refresh
            m_electronic_system.OnProbeConnexionChange();
            RefreshValues(); //it seems here is correct to update

        }

        //retrieve selected probe by user for TX and fill system 
        private void FillTxProbeChannel(int id_probe)
        {
            // Updates the same things as the TX branch of OnChannelProbeChanged, but without
            // blocking frame writes. The orientation is computed only when shots exist, and the Z
            // rotation uses Skew + MechanicalSkew. Example: 10 + 5 gives 15 degrees.
            m_board.TXIdProbes[InputsGrid.Row] = id_probe;
            m_board.TXProbes[InputsGrid.Row] = m_electronic_system.ProbeHolder.ProbesById(id_probe);

            //Find associated physical channel
            foreach (ivF1PhysicalChannel ch in m_electronic_system.PhysicalChannels)
            {
                // The && short-circuit means the ivSettingFPR8 cast is reached only after the
                // module-type test has passed.
                if ((ch.SettingTX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                   && ch.SettingTX.F1Module == m_board && ((ivSettingFPR8)ch.SettingTX).TX == InputsGrid.Row)
                {
                    ch.TXProbeId = id_probe;

                    //Caracteristics of the beam: Sound output (longitudinal) orientated as Z transposed in output plan (TX)
                    if (ch.Scan.Shots.Count != 0)
                    {
                        System.Windows.Media.Media3D.Vector3D v3D = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                        System.Windows.Media.Media3D.Matrix3D m3D = new System.Windows.Media.Media3D.Matrix3D();
                        if (m_board.TXProbes[InputsGrid.Row] != null)
                        {
                            m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), m_board.TXProbes[InputsGrid.Row].AngleLongWave));
                            m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), m_board.TXProbes[InputsGrid.Row].Skew + m_board.TXProbes[InputsGrid.Row].MechanicalSkew));
                        }

                        ch.Scan.Shots[0].UTPath.Orientation = m3D.Transform(v3D);
                    }

                    //metachannels depend on the probe, so, refresh on TX probe change
                    (ch.SettingTX as ivSettingFPR8).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((ch.SettingTX as ivSettingFPR8).MetachannelFW);
                    (ch.SettingTX as ivSettingFPR8).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((ch.SettingTX as ivSettingFPR8).MetachannelAT);
                    (ch.SettingTX as ivSettingFPR8).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((ch.SettingTX as ivSettingFPR8).MetachannelRAW);
                }
            }
        }

        //retrieve selected probe by user  for RX and fill system 
        private void FillRxProbeChannel(int id_probe)
        {
            // Uses the grid's selected row as the channel. Grid edits call this form.
            FillRxProbeChannel(id_probe, InputsGrid.Row);
        }

        /// <summary>
        /// The two-argument form lets OnChannelSingleModeChanged pass its control's index instead
        /// of the grid row. It uses the same orientation rule as FillTxProbeChannel.
        /// </summary>
        private void FillRxProbeChannel(int id_probe, int id_channel)
        {
            m_board.RXIdProbes[id_channel] = id_probe;
            m_board.RXProbes[id_channel] = m_electronic_system.ProbeHolder.ProbesById(id_probe);

            //Find associated physical channel
            foreach (ivF1PhysicalChannel ch in m_electronic_system.PhysicalChannels)
            {
                // The module-type test, through short-circuit, guards the cast to ivSettingFPR8.
                if ((ch.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                     && ch.SettingRX.F1Module == m_board && ((ivSettingFPR8)ch.SettingRX).RX == id_channel)
                {
                    ch.RXProbeId = id_probe;

                    //Caracteristics of the beam: Sound output (longitudinal) orientated as Z transposed in output plan (TX)
                    if (ch.Scan.Shots.Count != 0)
                    {
                        System.Windows.Media.Media3D.Vector3D v3D = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                        System.Windows.Media.Media3D.Matrix3D m3D = new System.Windows.Media.Media3D.Matrix3D();
                        if (m_board.RXProbes[id_channel] != null)
                        {
                            m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), m_board.RXProbes[id_channel].AngleLongWave));
                            m3D.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), m_board.RXProbes[id_channel].Skew + m_board.RXProbes[id_channel].MechanicalSkew));
                        }

                        ch.Scan.Shots[0].UTPath.Orientation = m3D.Transform(v3D);
                    }

                    //metachannels depend on the probe, so, refresh on RX probe change
                    (ch.SettingRX as ivSettingFPR8).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPR8).MetachannelFW);
                    (ch.SettingRX as ivSettingFPR8).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPR8).MetachannelAT);
                    (ch.SettingRX as ivSettingFPR8).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPR8).MetachannelRAW);
                }
            }
        }


        //Create ValueItem Row lists: equivalent to: combox in forms. row(id_probe,probe names)
        private void CreateValueItems()
        {
            // Clearing first keeps repeated ProbeHolder assignments from adding duplicate items.
            // The list then has "-1" (NOT ASSIGNED), followed by every probe in module order and
            // then probe order, numbered by a running index from 0. Example: modules with 3 and 2
            // probes give values 0–4.
            InputsGrid.Columns[3].ValueItems.Values.Clear();
            InputsGrid.Columns[2].ValueItems.Values.Clear();
            if (m_probe_holder == null) return;

            InputsGrid.Columns[3].ValueItems.Presentation = PresentationEnum.ComboBox;
            InputsGrid.Columns[3].ValueItems.Translate = true;

            InputsGrid.Columns[2].ValueItems.Presentation = PresentationEnum.ComboBox;
            InputsGrid.Columns[2].ValueItems.Translate = true;

            ValueItem val = new ValueItem();
            val.Value = "-1";
            val.DisplayValue = "NOT ASSIGNED";
            InputsGrid.Columns[3].ValueItems.Values.Add(val);
            // The same ValueItem instance is added to both columns.
            InputsGrid.Columns[2].ValueItems.Values.Add(val);

            int index = 0;
            for (int i = 0; i < m_probe_holder.ProbeModulesCount; i++)
            {
                mutProbeModule module = m_probe_holder.ProbeModules(i);
                for (int j = 0; j < module.ProbesCount; j++)
                {
                    mutProbe probe = module.ProbesByIndex(j);
                    val = new ValueItem();
                    val.Value = index.ToString();
                    val.DisplayValue = probe.Name + "/ " + probe.Item;
                    InputsGrid.Columns[3].ValueItems.Values.Add(val);
                    InputsGrid.Columns[2].ValueItems.Values.Add(val);
                    index++;
                }
            }
        }

        //lock when writing to prevent render wrong style cell when clicking on styled cells
        private void InputsGrid__FetchCellStyle(object sender, FetchCellStyleEventArgs e)
        {
            // If a fetch is already in progress, this returns with the style untouched. Only
            // column 3 is styled: a row whose control is in single mode is locked and grey,
            // because its RX follows TX there.
            if (IsLocked()) return;
            Lock();
            int col = e.Col;
            switch (col)
            {
                case 3://RX method
                    {
                        ivFPR8ChannelControl ctrl = m_channels_ctrl[e.Row];
                        if (ctrl.Single)
                        {
                            e.CellStyle.Locked = true;
                            e.CellStyle.BackColor = System.Drawing.Color.Gray;
                        }
                        else
                        {
                            e.CellStyle.Locked = false;
                            e.CellStyle.BackColor = System.Drawing.Color.White;
                        }
                        break;
                    }
            }
            Unlock();
        }

        #endregion inputs

        #region alarms
        private void OnGateAlarmsGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            if (m_electronic_system == null) return;

            // The row maps to an alarm as id/2, with even rows for AND and odd rows for OR.
            // Example: row 5 is alarm 2's OR row.
            int id = GateAlarmsGrid.Row; //0,1,2,3...
            //even number for mask high states, odd for low
            int mod_2=0;
            int quotient= Math.DivRem(id, 2,out mod_2);
            int int_div = id / 2;
            ivGateAlarm ga = m_board.GateAlarms[int_div];

            switch (e.ColIndex)
            {
                // Columns 12, 11 and 2 are shared by an alarm's two rows. The edit is copied to
                // the partner row (id+1 when even, id-1 when odd), written to the alarm and
                // programmed to the board.
                case 12:
                    if (mod_2 == 0)
                        GateAlarmsGrid[id + 1, 12] = GateAlarmsGrid[id, 12];
                    else
                        GateAlarmsGrid[id - 1, 12] = GateAlarmsGrid[id, 12];
                    GateAlarmsGrid.Refresh();
                    ga.Enable = (bool)GateAlarmsGrid[id, 12];
                    m_board.Program(ga);
                    m_electronic_system.OnAfterProgram();
                    break;
                case 11:
                    if (mod_2== 0)
                        GateAlarmsGrid[id + 1, 11] = GateAlarmsGrid[id, 11];
                    else
                        GateAlarmsGrid[id - 1, 11] = GateAlarmsGrid[id, 11];
                    GateAlarmsGrid.Refresh();
                    ga.SettingId = (uint)GateAlarmsGrid[id, 11];
                    m_board.Program(ga);
                    m_electronic_system.OnAfterProgram();
                    break;
                case 2:
                    if (mod_2 == 0)
                        GateAlarmsGrid[id + 1, 2] = GateAlarmsGrid[id, 2];
                    else
                        GateAlarmsGrid[id - 1, 2] = GateAlarmsGrid[id, 2];
                    GateAlarmsGrid.Refresh();
                    ga.PersistenceFilter = (uint)GateAlarmsGrid[id, 2];
                    m_board.Program(ga);
                    m_electronic_system.OnAfterProgram();
                    break;
                // Column 1 only labels the row as AND or OR, so an edit there changes nothing.
                case 1:
                    break;
                // The bit position is ColIndex - 3, so column 3 is bit 0 and column 10 is bit 7.
                case 3: case 4: case 5: case 6: case 7: case 8: case 9: case 10: // mask columns
                        if (mod_2 == 0) //and
                        {
                            int val = (int)e.Column.DataColumn.Value;
                            int shift = e.ColIndex - 3;
                            uint mask = 0x01; ;
                            // 0 clears the mask bit and leaves the mode bit. 1 sets the mask bit
                            // and clears the mode bit. 2 sets both. Example: value 2 in column 5
                            // sets bit 2 (0x04) in both masks.
                            switch (val)
                            {
                                case 0: //off
                                    ga.AndMask = ga.AndMask & ~(mask << shift); //turn to 0
                                    break;
                                case 1: //main
                                    ga.AndMask = ga.AndMask | (mask << shift); //turn to 1
                                    ga.AndMaskMode = ga.AndMaskMode & ~(mask << shift); //main mode is 0
                                    break;
                                case 2: //spare
                                    ga.AndMask = ga.AndMask | (mask << shift); //turn to 1
                                    ga.AndMaskMode = ga.AndMaskMode | (mask << shift); //spare mode is 1
                                    break;
                            }

                            // Each mask edit is programmed immediately, and the system is notified
                            // after programming.
                            m_board.Program(ga);
                            m_electronic_system.OnAfterProgram();
                        }
                        else //or
                        {
                            // Uses the same 0/1/2 encoding as the AND branch, but on
                            // OrMask/OrMaskMode for odd rows.
                            int val = (int)e.Column.DataColumn.Value;
                            int shift = e.ColIndex - 3;
                            uint mask = 0x01; ;
                            switch (val)
                            {
                                case 0: //off
                                    ga.OrMask = ga.OrMask & ~(mask << shift); //turn to 0
                                    break;
                                case 1: //main
                                    ga.OrMask = ga.OrMask | (mask << shift); //turn to 1
                                    ga.OrMaskMode = ga.OrMaskMode & ~(mask << shift); //main mode is 0
                                    break;
                                case 2: //spare
                                    ga.OrMask = ga.OrMask | (mask << shift); //turn to 1
                                    ga.OrMaskMode = ga.OrMaskMode | (mask << shift); //spare mode is 1
                                    break;
                            }

                            m_board.Program(ga);
                            m_electronic_system.OnAfterProgram();
                        }
                        break;
                }
            }

        private void CreateChannelsValueItems()
        {
            // Clears the list, and stops there without a system. Otherwise it adds an empty "-1"
            // item, then one item per physical channel whose RX setting is on this board, valued
            // by the RX setting's Id.
            GateAlarmsGrid.Columns[11].ValueItems.Values.Clear();
            if (m_electronic_system == null) return;

            GateAlarmsGrid.Columns[11].ValueItems.Presentation = PresentationEnum.ComboBox;
            GateAlarmsGrid.Columns[11].ValueItems.Translate = true;
            GateAlarmsGrid.Columns[11].ValueItems.CycleOnClick = true; //one click instaed of two

            ValueItem val = new ValueItem();
            val.Value = "-1";
            val.DisplayValue = "";

            GateAlarmsGrid.Columns[11].ValueItems.Values.Add(val);

            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
            {
                ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[i];
                if (ch.SettingRX.F1Module == m_board)
                {
                    val = new ValueItem();
                    val.Value = ch.SettingRX.Id.ToString();
                    val.DisplayValue = ch.Name;
                    GateAlarmsGrid.Columns[11].ValueItems.Values.Add(val);
                }
            }

            GateAlarmsGrid.Refresh();
        }
        #endregion alarms

        #region helpers for grid multithreading concurrency and appearance sync locking
        /// <summary>
        /// A plain counter with no thread synchronization. Only InputsGrid__FetchCellStyle uses it,
        /// around its own body.
        /// </summary>
        private bool IsLocked()
        {
            return m_locked > 0;
        }

        private void Lock()
        {
            m_locked++;
        }

        private void Unlock()
        {
            m_locked--;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Channel-control event links and probe references are cleared even when disposing is
        /// false. Each grid is disposed only if it is not already disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            for(int i=0;i< m_channels_ctrl.Count;i++)
            {
                ivFPR8ChannelControl channel_ctrl = m_channels_ctrl[i];
                channel_ctrl.SingleModeChanged -= OnChannelSingleModeChanged;
                channel_ctrl.ProbeChanged -= OnChannelProbeChanged;

                channel_ctrl.ProbeTX = null;
                channel_ctrl.ProbeRX = null;
                channel_ctrl.ProbeHolder = null;
            }

            //dispose when treee quits 
            if (disposing && !InputsGrid.IsDisposed)
                InputsGrid.Dispose();
            if (disposing && !GateAlarmsGrid.IsDisposed)
                GateAlarmsGrid.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// With the board nulled, later handlers return early. OnElectronicSystemProgrammed and
        /// OnConnected then no longer repeat the lookup, although m_board_id is kept.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            m_probe_holder = null;
            m_board = null;
            base.OnHandleDestroyed(e);
        }
        #endregion
        //############### ------------------------------------------------ #################
        #region Manage commands
        private void OnProcessCommandFinished(object sender, ivCommands.Logic.Server.ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e)
        {
            // Refreshes the panel only for the command id subscribed in ElectronicSystem.
            if ((ivF1CommandId)e.CommandId == (ivF1CommandId)65646) RefreshValues();
        }
        #endregion
    }
}
