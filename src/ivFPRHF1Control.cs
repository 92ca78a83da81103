/*
 * Displays and edits one FPRHF1 board of an ivF1 electronic system: pulser energy, two status
 * LEDs, a grid mapping each physical input to a probe, and a gate-alarm grid with two rows per
 * alarm. The caller sets ElectronicSystem first, which subscribes to its connect, disconnect,
 * program and channels-created events. The caller then sets FPRHF1BoardId, which looks up the
 * board and calls RefreshValues to copy its state into the controls. ProbeHolder fills the probe
 * choices for input column 2, and PhysicalChannelsCreated fills the channel choices for alarm
 * column 11. Grid and combo edits write back into the board, reprogram it and notify the system.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using C1.Win.C1TrueDBGrid;
using WivF1;
using mutKernel;
using ivKernel;
using ivF1Commands;
using System.Windows.Media.Media3D;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivFPRHF1Control : ivF1AcquisitionSystemControl
    {
        /// <summary>
        /// Its probes supply the choice list of InputsGrid column 2, rebuilt by CreateValueItems
        /// whenever this is set.
        /// </summary>
        private mutProbeHolder m_probe_holder = null;
        /// <summary>
        /// Board found by FPRHF1BoardId in the system configuration; stays null when no system is
        /// set or the lookup finds no FPRHF1 module, and is cleared when the handle is destroyed.
        /// </summary>
        ivFPRHF1 m_board = null;
        /// <summary>
        /// Kept even when the lookup cannot run, so OnConnected and OnElectronicSystemProgrammed
        /// can repeat the lookup by assigning the id back to FPRHF1BoardId.
        /// </summary>
        private uint m_board_id;

        public mutProbeHolder ProbeHolder
        {
            get
            {
                return m_probe_holder;
            }
            set
            {
                m_probe_holder = value;
                CreateValueItems();
            }
        }

        /// <summary>
        /// The getter returns null when the stored system is not an ivF1. Assigning null detaches
        /// the four handlers, but assigning a new system does not detach from a previous one, so
        /// switch systems by assigning null first.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system as ivF1;
            }
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        // Removing with a fresh delegate works because delegates compare equal
                        // when they share target and method.
                        m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
                        m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
                        m_electronic_system.AfterProgram -= new EventHandler(OnElectronicSystemProgrammed);
                        m_electronic_system.PhysicalChannelsCreated -= new EventHandler(OnPhysicalChannelsCreated);
                    }
                    m_electronic_system = null;
                }
                else
                {
                    m_electronic_system = value;
                    m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                    m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
                    m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
                    m_electronic_system.PhysicalChannelsCreated += new EventHandler(OnPhysicalChannelsCreated);
                }
            }
        }

       

        public ivFPRHF1 Board
        {
            get { return m_board; }
        }

        /// <summary>
        /// The setter stores the id, and when a system is set it looks up the module, enables the
        /// controls only if a board was found, and refreshes. With no system it returns before the
        /// lookup, leaving m_board unchanged.
        /// </summary>
        public uint FPRHF1BoardId
        {
            get
            {
                return m_board_id;
            }
            set
            {
                m_board_id = value;

                if (m_electronic_system == null)
                    return;

                m_board = m_electronic_system.F1Configuration.ElectronicConfiguration.GetFPRHF1Module(m_electronic_system.F1Configuration.ElectronicConfiguration, m_board_id) as ivFPRHF1;

                EnableUI(m_board == null ? false : true);

                RefreshValues();
            }
        }

        /// <summary>
        /// Both grids run unbound: rows are created with AddRows and cells are written by index in
        /// RefreshValues.
        /// </summary>
        public ivFPRHF1Control()
        {
            InitializeComponent();

            InputsGrid.DataSource = null;
            InputsGrid.DataMember = null;
            InputsGrid.SetDataBinding();

            GateAlarmsGrid.DataSource = null;
            GateAlarmsGrid.DataMember = null;
            GateAlarmsGrid.SetDataBinding();

            // Connected and Disconnected hold the handlers that the electronic-system callbacks
            // post to the UI thread.
            Connected = new EventHandler(OnConnected);
            Disconnected = new EventHandler(OnDisconnected);
            // The alarms page is taken out of the tab control, so GateAlarmsGrid is still filled
            // but not shown; this is why Dispose frees that grid itself.
            tabControl1.Controls.Remove(TabPageAlarms);
        }

        /// <summary>
        /// System events may arrive off the UI thread, so the handler is posted with BeginInvoke;
        /// with no window handle BeginInvoke would throw, so the event is dropped instead.
        /// </summary>
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(Disconnected);
            }
        }

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(Connected);
            }
        }

        /// <summary>
        /// Touches only the input grid, combo and LEDs; the alarm grid and labels keep their state.
        /// </summary>
        public void EnableUI(bool p)
        {
            InputsGrid.Enabled = p;
            PulserEnergyComboBox.Enabled = p;
            PulserVoltageOffLed.Enabled = p;
            TXOnLed.Enabled = p;
        }

        /// <summary>
        /// Enables the controls even when no board is known; when one is, assigning the id again
        /// re-fetches the board and refreshes every value.
        /// </summary>
        void OnConnected(object sender, EventArgs e)
        {
            EnableUI(true);
            if (m_board == null)
                return;

            FPRHF1BoardId = m_board_id;
        }

        void OnDisconnected(object sender, EventArgs e)
        {
            EnableUI(false);
        }

        /// <summary>
        /// Clears the input rows first, so with no board the grid ends up empty while the LEDs and
        /// combo keep their previous values.
        /// </summary>
        public void RefreshValues()
        {
            InputsGrid.Rows.Clear();

            if (m_board == null)
                return;

            TXOnLed.Value = m_board.GlobalTXEnable;
            PulserVoltageOffLed.Value = m_board.HighVoltageOff;
            // The combo items Low and High sit at indices 0 and 1, so this cast assumes the enum
            // values follow that order.
            PulserEnergyComboBox.SelectedIndex = (int)m_board.PulserEnergy;

            // One row per physical input: column 0 shows the 1-based input number, column 1 the
            // 1-based RXTX index, column 2 the probe id.
            for (uint i = 0; i < m_board.GetMaxPhysicalInputs(); i++)
            {
                int iRow = InputsGrid.AddRows(1);
                InputsGrid[iRow, 0] = i+1;
                // Current Channel
                int iCurrentChannel = 0;
                // Searches for the first RXTX entry on this board whose Channel equals input i; if
                // none matches, iCurrentChannel stays 0 and the cell shows 1, the same as a match
                // at index 0.
                for (int j = 0; j < m_electronic_system.RXTX.Count; j++)
                {
                    if (m_electronic_system.RXTX[j].Channel == i && (ivF1Module)m_electronic_system.RXTX[j].Board == m_board)
                    {
                        iCurrentChannel = j;
                         break;
                    }
                }
                InputsGrid[iRow, 1] = iCurrentChannel+1;
                // The raw id is translated by the column's value items into a probe name, with -1
                // shown as NOT ASSIGNED.
                InputsGrid[iRow, 2] = m_board.RXIdProbes[(int)i];

            }

            // Gate Alarms

            if (GateAlarmsGrid.RowCount != m_board.GateAlarms.Count * 2 )
            {
                // Rows are rebuilt only when the count changes. Each alarm owns two rows: row 2k
                // holds its AND mask and row 2k+1 its OR mask, so with 3 alarms there are 6 rows
                // and alarm index 1 uses rows 2 and 3.
                GateAlarmsGrid.Rows.Clear();
                GateAlarmsGrid.AddRows(m_board.GateAlarms.Count * 2);
            }

            int alarm_index = 0;
            foreach(ivGateAlarm alarm in m_board.GateAlarms)
            {
                
                GateAlarmsGrid[2 * alarm_index, 0] = string.Format("Alarm{0}", alarm_index + 1);
                GateAlarmsGrid[2 * alarm_index, 1] = 0; // And Mask
                GateAlarmsGrid[2 * alarm_index, 2] = alarm.PersistenceFilter;
                uint mask = 0x1;
                // Bits 0 to 7 fill columns 3 to 10. A clear mask bit gives 0, a set mask bit with
                // a clear mode bit gives 1, and both set gives 2. For example, AndMask 0x05 with
                // AndMaskMode 0x04 gives column 3 = 1, column 4 = 0, column 5 = 2 and the rest 0.
                for (int i = 0; i < 8; i++)
                {
                    int iValue = 0;	// 0 Disable 1 Enable 2 InvertedEnable
                    if ((alarm.AndMask & mask) != 0)
                        if ((alarm.AndMaskMode & mask) == 0)
                            iValue = 1;
                        else
                            iValue = 2;
                    GateAlarmsGrid[2 * alarm_index, 3 + i] = iValue;
                    mask <<= 1;
                }
                // -1 matches the blank item that CreateChannelsValueItems adds, so a disabled
                // setting filter shows an empty cell.
                if (alarm.SettingFilterOn)
                {
                    GateAlarmsGrid[2 * alarm_index, 11] = alarm.SettingId;
                }
                else
                {
                    GateAlarmsGrid[2 * alarm_index, 11] = -1;
                }
                GateAlarmsGrid[2 * alarm_index, 12] = alarm.Enable;

                // The OR row repeats name, persistence, setting and enable so both rows show the
                // shared fields; OnGateAlarmsGridAfterColEdit keeps the twin rows equal.
                GateAlarmsGrid[2 * alarm_index + 1, 0] = string.Format("Alarm{0}", alarm_index + 1);
                GateAlarmsGrid[2 * alarm_index + 1, 1] = 1; // Or Mask
                GateAlarmsGrid[2 * alarm_index + 1, 2] = alarm.PersistenceFilter;
                mask = 0x1;
                for (int i = 0; i < 8; i++)
                {
                    int iValue = 0;	// 0 Disable 1 Enable 2 InvertedEnable
                    if ((alarm.OrMask & mask) != 0)
                        if ((alarm.OrMaskMode & mask) == 0)
                            iValue = 1;
                        else
                            iValue = 2;
                    GateAlarmsGrid[2 * alarm_index + 1, 3 + i] = iValue;
                    mask <<= 1;
                }
                if (alarm.SettingFilterOn)
                {
                    GateAlarmsGrid[2 * alarm_index + 1, 11] = alarm.SettingId;
                }
                else
                {
                    GateAlarmsGrid[2 * alarm_index + 1, 11] = -1;
                }
                GateAlarmsGrid[2 * alarm_index + 1, 12] = alarm.Enable;

                alarm_index++;
            }

        }

        /// <summary>
        /// Reassigning the id re-fetches the board after the system is reprogrammed, because the
        /// configuration may now return a different object.
        /// </summary>
        void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            if (m_board == null)
                return;

            FPRHF1BoardId = m_board_id;
        }

        /// <summary>
        /// The list starts with -1 for NOT ASSIGNED, then one item per probe, numbered by a running
        /// counter across all modules. With modules of 2 and 3 probes the values are 0 to 4, and
        /// the second module's first probe gets 2. Translate makes the grid show DisplayValue while
        /// the cell holds Value.
        /// </summary>
        private void CreateValueItems()
        {
            InputsGrid.Columns[2].ValueItems.Values.Clear();
            if (m_probe_holder == null)
                return;

            InputsGrid.Columns[2].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
            InputsGrid.Columns[2].ValueItems.Translate = true;

            ValueItem vinotassigned = new ValueItem();
            vinotassigned.Value = "-1";
            vinotassigned.DisplayValue = "NOT ASSIGNED";
            InputsGrid.Columns[2].ValueItems.Values.Add(vinotassigned);

            int PIcounter = 0;
            for (int j = 0; j < m_probe_holder.ProbeModulesCount; j++)
            {
                mutProbeModule pmod = m_probe_holder.ProbeModules(j);
                for (int k = 0; k < pmod.ProbesCount; k++)
                {
                    mutProbe probe = pmod.ProbesByIndex(k);
                    ValueItem vi = new ValueItem();
                    vi.Value = PIcounter.ToString();
                    vi.DisplayValue = probe.Name + "/ " + probe.Item;
                    InputsGrid.Columns[2].ValueItems.Values.Add(vi);
                    PIcounter++;
                }
            }
        }

        #region GUI events

        /// <summary>
        /// Handles only column 2. The grid row is used as the physical input index, since
        /// RefreshValues adds one row per input in order.
        /// </summary>
        private void InputsGrid_AfterColEdit(object sender, ColEventArgs e)
        {
            if (m_electronic_system == null)
                return;

            int value = 0;
            if (e.Column.DataColumn.Value is System.DBNull)
                return;

            switch (e.ColIndex)
            {
                case 2: // Probe RX|TX
                    value = (int)e.Column.DataColumn.Value;
                    m_board.RXIdProbes[InputsGrid.Row] = value;
                    m_board.TXIdProbes[InputsGrid.Row] = value;
                    // Probe objects come from the electronic system's ProbeHolder, not from
                    // m_probe_holder.
                    m_board.RXProbes[InputsGrid.Row] = m_electronic_system.ProbeHolder.ProbesById(value);
                    m_board.TXProbes[InputsGrid.Row] = m_electronic_system.ProbeHolder.ProbesById(value);
                    // The physical-channel updates run between BlockWriteFrames and
                    // ReleaseWriteFrames.
                    m_electronic_system.BlockWriteFrames();
                    foreach(ivF1PhysicalChannel ch in m_electronic_system.PhysicalChannels)
                    {
                        // Only channels with an FPRHF1 side are examined; the TX and RX sides each
                        // update separately, when they are on this board and use this input.
                        if(ch.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPRHF1 || ch.SettingTX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                        {
                            if (ch.SettingTX.F1Module == m_board && (ch.SettingTX as ivSettingFPRHF1).TX == InputsGrid.Row)
                                ch.TXProbeId = value;
                            if (ch.SettingRX.F1Module == m_board && (ch.SettingRX as ivSettingFPRHF1).RX == InputsGrid.Row)
                            {
                                ch.RXProbeId = value;
                                // Starts from +Z, rotates about Y by AngleLongWave and then about
                                // Z by Skew plus MechanicalSkew, with angles in degrees as the WPF
                                // Quaternion takes them. With no probe the identity matrix leaves
                                // the orientation at (0,0,1).
                                Vector3D v = new Vector3D(0, 0, 1);
                                Matrix3D m = new Matrix3D();
                                if (m_board.RXProbes[InputsGrid.Row] != null)
                                {
                                    m.Rotate(new Quaternion(new Vector3D(0, 1, 0), m_board.RXProbes[InputsGrid.Row].AngleLongWave));
                                    m.Rotate(new Quaternion(new Vector3D(0, 0, 1), m_board.RXProbes[InputsGrid.Row].Skew + m_board.RXProbes[InputsGrid.Row].MechanicalSkew));
                                }
                                // After setting the first shot's orientation, each of the
                                // channel's three metachannels is registered again with its
                                // project's reconstructer manager.
                                ch.Scan.Shots[0].UTPath.Orientation = m.Transform(v);
                                (ch.SettingRX as ivSettingFPRHF1).MetachannelFW.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPRHF1).MetachannelFW);
                                (ch.SettingRX as ivSettingFPRHF1).MetachannelAT.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPRHF1).MetachannelAT);
                                (ch.SettingRX as ivSettingFPRHF1).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel((ch.SettingRX as ivSettingFPRHF1).MetachannelRAW);
                            }
                        }
                    }
                    m_electronic_system.ReleaseWriteFrames();
                    // Sent after the write block is released, once every channel holds the new
                    // probe id.
                    m_electronic_system.OnProbeConnexionChange();
                    break;
                default:
                    return;
            }


        }

        /// <summary>
        /// Reads the value back after Program so the combo shows what the board holds once
        /// programming has run.
        /// </summary>
        private void OnPulserEnergyComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_board == null)
                return;
            
            m_board.PulserEnergy = (WF1_FPRHF1_PULSE_ENERGY)PulserEnergyComboBox.SelectedIndex;
            m_board.Program(m_board);
            PulserEnergyComboBox.SelectedIndex = (int)m_board.PulserEnergy;
        }

        private void OnPhysicalChannelsCreated(object sender, EventArgs e)
        {
            CreateChannelsValueItems();
        }

        /// <summary>
        /// The list starts with a blank item of value -1, then one item per physical channel whose
        /// RX setting is on this board, holding that setting's Id. CycleOnClick steps through the
        /// items on each click.
        /// </summary>
        private void CreateChannelsValueItems()
        {
            GateAlarmsGrid.Columns[11].ValueItems.Values.Clear();
            if (m_electronic_system == null)
                return;

            GateAlarmsGrid.Columns[11].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
            GateAlarmsGrid.Columns[11].ValueItems.Translate = true;
            GateAlarmsGrid.Columns[11].ValueItems.CycleOnClick = true;

            ValueItem vinotassigned = new ValueItem();
            vinotassigned.Value = "-1";
            vinotassigned.DisplayValue = "";
            GateAlarmsGrid.Columns[11].ValueItems.Values.Add(vinotassigned);


            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
            {
                ivF1PhysicalChannel pch = m_electronic_system.PhysicalChannels[i] as ivF1PhysicalChannel;
                if (pch.SettingRX.F1Module == m_board)
                {
                    ValueItem vi = new ValueItem();
                    vi.Value = pch.SettingRX.Id.ToString();
                    vi.DisplayValue = pch.Name;
                    GateAlarmsGrid.Columns[11].ValueItems.Values.Add(vi);
                }
            }
            GateAlarmsGrid.Refresh();
        }


        /// <summary>
        /// Row 5, for example, gives alarmIndex 2 and rowtest 1, meaning the OR row of the third
        /// alarm; rowtest 0 means the AND row.
        /// </summary>
        private void OnGateAlarmsGridAfterColEdit(object sender, ColEventArgs e)
        {
            if (m_electronic_system == null)
                return;
            int rowIndex = GateAlarmsGrid.Row;
            int rowtest =0;
            Math.DivRem(rowIndex, 2, out rowtest);

            int alarmIndex = rowIndex / 2;

            ivGateAlarm alarm = m_board.GateAlarms[alarmIndex];

            switch (e.ColIndex)
            {
                case 12: // Enable
                    // Copies the edit to the twin row first, then reads it from the edited row,
                    // programs the alarm and notifies the system.
                    if( rowtest == 0)
                        GateAlarmsGrid[ rowIndex + 1 , 12] = GateAlarmsGrid[rowIndex,12];
                    else
                        GateAlarmsGrid[ rowIndex - 1 , 12] = GateAlarmsGrid[rowIndex,12];
                    GateAlarmsGrid.Refresh();
                    alarm.Enable = (bool)GateAlarmsGrid[rowIndex, 12];
                    m_board.Program(alarm);
                    this.m_electronic_system.OnAfterProgram();
                    break;
                case 11:
                    if (rowtest == 0)
                        GateAlarmsGrid[rowIndex + 1, 11] = GateAlarmsGrid[rowIndex, 11];
                    else
                        GateAlarmsGrid[rowIndex - 1, 11] = GateAlarmsGrid[rowIndex, 11];
                    GateAlarmsGrid.Refresh();
                    // The blank item's -1 turns the setting filter off and zeroes the id; any
                    // other value switches the filter on for that setting id.
                    int setting_id = (int)GateAlarmsGrid[rowIndex, 11];
                    if (setting_id == -1)
                    {
                        alarm.SettingId =0;
                        alarm.SettingFilterOn = false;
                    }
                    else
                    {
                        alarm.SettingId = (uint)setting_id;
                        alarm.SettingFilterOn = true;
                    }
                    m_board.Program(alarm);
                    this.m_electronic_system.OnAfterProgram();
                    break;

                case 2: // Persistence filter
                    if( rowtest == 0)
                        GateAlarmsGrid[ rowIndex + 1 , 2] = GateAlarmsGrid[rowIndex,2];
                    else
                        GateAlarmsGrid[ rowIndex - 1 , 2] = GateAlarmsGrid[rowIndex,2];
                    GateAlarmsGrid.Refresh();
                    alarm.PersistenceFilter = (uint)GateAlarmsGrid[rowIndex, 2];
                    m_board.Program(alarm);
                    this.m_electronic_system.OnAfterProgram();
                   break;
                // Column 1 only marks the row as AND or OR, so an edit there changes nothing.
                case 1: // And/Or mask
                    break;
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    
             // AND rows edit AndMask and AndMaskMode, OR rows edit OrMask and OrMaskMode. Value 0
             // clears only the mask bit, 1 sets the mask bit and clears the mode bit, and 2 sets
             // both. For example, column 7 with value 2 sets bit 4 (0x10) in both masks.
             if (rowtest == 0)
                    {
                        int value = (int )e.Column.DataColumn.Value;
                        // Columns 3 to 10 map to bits 0 to 7, so column 5 gives bit 2, mask 0x04.
                        int bitNumber = e.ColIndex - 3;
                        uint mask = 1;
                        switch (value)
                        {
                            case 0:
                                alarm.AndMask &= ~(mask << bitNumber );
                                break;
                            case 1:
                                alarm.AndMask |= mask << bitNumber ;
                                alarm.AndMaskMode &= ~(mask << bitNumber );
                                break;
                            case 2:
                                alarm.AndMask |= mask << bitNumber ;
                                alarm.AndMaskMode |= mask << bitNumber ;
                                break;
                        }
                        m_board.Program(alarm);
                        this.m_electronic_system.OnAfterProgram();
                        break;
                       
                    }
             else
                    {
                        int value = (int)e.Column.DataColumn.Value;
                        int bitNumber = e.ColIndex - 3;
                        uint mask = 1;
                        switch (value)
                        {
                            case 0:
                                alarm.OrMask &= ~(mask << bitNumber);
                                break;
                            case 1:
                                alarm.OrMask |= mask << bitNumber;
                                alarm.OrMaskMode &= ~(mask << bitNumber);
                                break;
                            case 2:
                                alarm.OrMask |= mask << bitNumber;
                                alarm.OrMaskMode |= mask << bitNumber;
                                break;
                        }
                        m_board.Program(alarm);
                        this.m_electronic_system.OnAfterProgram();
                        break;
                    }
                default:
                    return;
            }
            
        }


        #endregion

        /// <summary>
        /// References to the probe holder and board are dropped, but the system subscriptions
        /// remain; later connection events are skipped because IsHandleCreated is then false.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            m_probe_holder = null;
            m_board = null;
        }

   }
}
