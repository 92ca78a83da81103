/*
 * Edits the settings of one FTT2 board of a connected electronic system: the pulser controls,
 * which probe is on each physical input, and the gate alarms, with receiver power supply and
 * analog filter editing handed to two child controls placed in their own tabs. The
 * ElectronicSystem property must be set before FTT2BoardId, because the id setter looks the board
 * up through the system and then calls RefreshValues to fill every view. Edits in the UI go out at
 * once, either as command processor calls keyed by the board's MAC or as changes to the board
 * object followed by Program. System connect, disconnect, program and channel creation events
 * bring the view back in line with the board.
 */
namespace ivF1 {
  using System;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Drawing;
  using C1.Win.C1TrueDBGrid;
  using global::ivF1.FTT2;
  using global::ivF1.CommandServer;

  [ToolboxItem(false)]
  public partial class ivFTT2Control : ivF1AcquisitionSystemControl {
    /// <summary>
    /// Probe catalogue used to fill the probe choices in InputsGrid; setting it through ProbeHolder
    /// rebuilds those choices.
    /// </summary>
    private mutKernel.mutProbeHolder m_probe_holder;
    /// <summary>
    /// Board found for m_board_id; null while no system is set, or when the lookup finds nothing,
    /// and every handler then returns early.
    /// </summary>
    private ivFTT2 m_board;
    private uint m_board_id;
    /// <summary>
    /// Re-entry counter for InputsGrid__FetchCellStyle; greater than zero while a style is being
    /// applied.
    /// </summary>
    private int m_locked;

    /// <summary>
    /// Child controls created in the constructor; they receive the same system and board as this
    /// control.
    /// </summary>
    private ivFTT2ReceiverPowerSupplyControl m_receiver_power_supply_control;
    private ivFTT2AnalogFiltersControl       m_analog_filters_control;

    //-------------------------------------------------------------------------
    public mutKernel.mutProbeHolder ProbeHolder {
      get {
        return m_probe_holder;
      }
      
      set {
        m_probe_holder = value;
        // The probe combo items depend on the holder, so they are rebuilt each time it is
        // assigned, including to null, which leaves the lists empty.
        CreateValueItems();
      }
    }
    //-------------------------------------------------------------------------
    public ivF1 ElectronicSystem {
      get {
        return m_electronic_system;
      }
      
      set {
        // Null detaches the four handlers from the old system, but the child controls keep their
        // previous system reference.
        if(value == null) {
          if(m_electronic_system != null) {
            m_electronic_system.Connected           -= OnElectronicSystemConnected;
            m_electronic_system.Disconnected        -= OnElectronicSystemDisconnected;
            m_electronic_system.AfterProgram        -= OnElectronicSystemProgrammed;
            m_electronic_system.PhysicalChannelsCreated -= OnPhysicalChannelsCreated;
          }
          
          m_electronic_system = null;
          return;
        }

        m_electronic_system = value;
        // The child controls get the system before the event handlers are attached, so they are
        // ready when the first event arrives.
        m_receiver_power_supply_control.ElectronicSystem = value;
        m_analog_filters_control.ElectronicSystem = value;

        m_electronic_system.Connected              += OnElectronicSystemConnected;
        m_electronic_system.Disconnected           += OnElectronicSystemDisconnected;
        m_electronic_system.AfterProgram           += OnElectronicSystemProgrammed;
        m_electronic_system.PhysicalChannelsCreated += OnPhysicalChannelsCreated;

      }
    }
    //-------------------------------------------------------------------------
    void OnPhysicalChannelsCreated(object sender, EventArgs e) {
      // The alarm channel list in column 11 depends on the system's physical channels, so it is
      // rebuilt each time they are created.
      CreateChannelsValueItems();
    }
    //-------------------------------------------------------------------------
    public ivFTT2 Board {
      get {
        return m_board;
      }
    }
    //-------------------------------------------------------------------------
    public uint FTT2BoardId {
      get {
        return m_board_id;
      }

      set {
        // The id is stored even without a system, but the board is only looked up here, so an id
        // set before ElectronicSystem stays unresolved until this setter runs again.
        m_board_id = value;
        
        if(m_electronic_system == null) {
          return;
        }
        
        // The lookup result may be null, and that null is passed on to the child controls and
        // turns the UI off.
        m_board = m_electronic_system.F1Configuration.ElectronicConfiguration.GetFTT2Module(m_electronic_system.F1Configuration.ElectronicConfiguration, m_board_id);
        m_analog_filters_control.Board          = m_board;
        m_receiver_power_supply_control.Board   = m_board;
        
        EnableUI(m_board != null);
        
        // Runs even when the board is null, so the inputs grid is still cleared.
        RefreshValues();
      }
    }
    //-------------------------------------------------------------------------
    public ivFTT2Control() {
      // The designer-made tab pages must exist before the child controls can be added to them.
      InitializeComponent();

      m_receiver_power_supply_control = new global::ivF1.FTT2.ivFTT2ReceiverPowerSupplyControl();
      m_receiver_power_supply_control.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabPowerSupply.Controls.Add(m_receiver_power_supply_control);

      m_analog_filters_control = new global::ivF1.FTT2.ivFTT2AnalogFiltersControl();
      m_analog_filters_control.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabAnalogFilters.Controls.Add(m_analog_filters_control);
      // This avoids showing the Generic C1TrueDBGrid.
      InputsGrid.DataSource = null;
      InputsGrid.DataMember = null;
      InputsGrid.SetDataBinding();

      GateAlarmsGrid.DataSource = null;
      GateAlarmsGrid.DataMember = null;
      GateAlarmsGrid.SetDataBinding();

      // These delegates are what OnElectronicSystemConnected and OnElectronicSystemDisconnected
      // queue on the UI thread.
      Connected    = OnConnected;
      Disconnected = OnDisconnected;
      // Replaces the designer range of 20 to 300 with 20 to 400, and values are coerced to
      // multiples of the board's voltage step.
      PulserVoltageEdit.Range = new NationalInstruments.UI.Range(20, 400);
      PulserVoltageEdit.CoercionInterval = ivFTT2.PULSER_VOLTAGE_STEP;
      // The item order gives the mode number sent to the board: index 0 is Unipolar and index 1 is
      // Bipolar.
      PulserModeComboBox.Items.Add("Unipolar");
      PulserModeComboBox.Items.Add("Bipolar");
      PulserModeComboBox.SelectedIndex = 0;
      // The alarms tab is taken out of view, but GateAlarmsGrid is still filled and still handles
      // edits.
      tabControl1.Controls.Remove(TabPageAlarms);
    }
    //----------------------------------------------------------------------------------------------
    void OnElectronicSystemDisconnected(object sender, EventArgs e) {
      // The system event may arrive on another thread, so the work is queued on the UI thread, and
      // it is dropped when no window handle exists yet.
      if(IsHandleCreated)
        BeginInvoke(Disconnected);
    }
    //--------------------------------------------------------------------------
    void OnElectronicSystemConnected(object sender, EventArgs e) {
      if(IsHandleCreated)
        BeginInvoke(Connected);
    }
    //--------------------------------------------------------------------------
    public void EnableUI(bool p) {
      // Enables or disables every editable control here and in both child controls; the LEDs are
      // not touched.
      InputsGrid.Enabled                    = p;
      PulserVoltageEdit.Enabled             = p;
      PulserModeComboBox.Enabled            = p;
      CyclesEdit.Enabled                    = p;
      GateAlarmsGrid.Enabled                = p;
      m_receiver_power_supply_control.EnableUI(p);
      m_analog_filters_control.EnableUI(p);
    }
    //--------------------------------------------------------------------------
    void OnConnected(object sender, EventArgs e) {
      // Enables the UI even when no board is resolved; the edit handlers then return early.
      EnableUI(true);

      if(m_board == null) {
        return;
      }
      // Assigning the id to itself looks the board up again and reloads every view from the
      // reconnected system.
      FTT2BoardId = m_board_id;
    }
    //--------------------------------------------------------------------------
    void OnDisconnected(object sender, EventArgs e) {
      EnableUI(false);
    }
    //--------------------------------------------------------------------------
    void OnPulserVoltageChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e) {
      // The same guard opens every pulser handler: with no board or no system the edit only
      // changes the control.
      if(m_board == null) {
        return;
      }

      if(m_electronic_system == null) return;

      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      // Sends the new voltage to the board by MAC, then reads every pulser value back so the
      // controls show what the board reports.
      CommandProcessor.SetPulserVoltage(m_board.InfoModule.MAC, e.NewValue);

      RefreshPulserValues();
    }
    //--------------------------------------------------------------------------
    private void PulserModeComboBox_SelectedIndexChanged(object sender, EventArgs e) {
      if(m_board == null) {
        return;
      }

      if(m_electronic_system == null) return;

      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      // The combo index is sent as the mode number, following the order set in the constructor.
      CommandProcessor.SetPulserMode(m_board.InfoModule.MAC, (uint)PulserModeComboBox.SelectedIndex);

      RefreshPulserValues();
    }

    //--------------------------------------------------------------------------
    private void CyclesEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e) {
      if(m_board == null) {
        return;
      }
    
      if(m_electronic_system == null) return;

      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      // Convert.ToUInt32 rounds the double to the nearest whole number; the designer keeps the
      // value between 1 and 16.
      CommandProcessor.SetPulserCycles(m_board.InfoModule.MAC, Convert.ToUInt32(e.NewValue));

      RefreshPulserValues();
    }
    //--------------------------------------------------------------------------
    private void OnPulserVoltageOn(object sender, NationalInstruments.UI.ActionEventArgs e) {
      if(m_board == null) {
        return;
      }
    
      if(m_electronic_system == null) return;

      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      // The LED shows voltage on, while the command takes a high-voltage-off flag, so the LED
      // value is negated.
      CommandProcessor.SetHighVoltageOff(m_board.InfoModule.MAC, !PulserVoltageOffLed.Value);
      
      RefreshPulserValues();
    }
    //--------------------------------------------------------------------------
    private void OnTXOnChanged(object sender, NationalInstruments.UI.ActionEventArgs e) {
      if(m_board == null) {
        return;
      }

      if(m_electronic_system == null) return;

      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      CommandProcessor.SetGlobalTXEnable(m_board.InfoModule.MAC, TXOnLed.Value);
      
      RefreshPulserValues();
    }
    //--------------------------------------------------------------------------
    private void RefreshPulserValues() {
      // Reads all five pulser settings from the board through the command processor and writes
      // them into the controls.
      if(m_board == null) {
        return;
      }
      
      if(m_electronic_system == null) return;

      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      PulserVoltageEdit.Value = CommandProcessor.GetPulserVoltage(m_board.InfoModule.MAC).Value;
      PulserModeComboBox.SelectedIndex = (int)CommandProcessor.GetPulserMode(m_board.InfoModule.MAC).Value;
      CyclesEdit.Value= (double)CommandProcessor.GetPulserCycles(m_board.InfoModule.MAC).Value;
      TXOnLed.Value          = CommandProcessor.GetGlobalTXEnable(m_board.InfoModule.MAC).Value;
      // Negated to match OnPulserVoltageOn: a true high-voltage-off flag shows as an unlit LED.
      PulserVoltageOffLed.Value  = !CommandProcessor.GetHighVoltageOff(m_board.InfoModule.MAC).Value;
    }
    //--------------------------------------------------------------------------
    private void RefreshReceiverValues() {
      if(m_board == null) {
        return;
      }
      
      if(m_electronic_system == null) return;
      ivF1CommandProcessor CommandProcessor = m_electronic_system.CommandServer.CommandProcessor;

      // The child controls reload their own data first, then the pulser controls are read again
      // just as in RefreshPulserValues.
      m_analog_filters_control.RefreshData();
      m_receiver_power_supply_control.RefreshData();

      PulserVoltageEdit.Value          = CommandProcessor.GetPulserVoltage(m_board.InfoModule.MAC).Value;
      PulserModeComboBox.SelectedIndex = (int)CommandProcessor.GetPulserMode(m_board.InfoModule.MAC).Value;
      CyclesEdit.Value                 = (double)CommandProcessor.GetPulserCycles(m_board.InfoModule.MAC).Value;
      TXOnLed.Value                    = CommandProcessor.GetGlobalTXEnable(m_board.InfoModule.MAC).Value;
      PulserVoltageOffLed.Value        = !CommandProcessor.GetHighVoltageOff(m_board.InfoModule.MAC).Value;
    }
     
    // ------------------------------------------------------------------------
    public void RefreshValues() {
      // The refresh steps run before the null check on the board because each of them has its own
      // guard.
      RefreshPulserValues();
      RefreshReceiverValues();

      InputsGrid.Rows.Clear();
      if(m_board == null) {
        return;
      }
      // One row per physical input. Column 0 is the 1-based input number, column 1 is the 1-based
      // position of the first RXTX entry on this board and input, and columns 2 and 3 are the TX
      // and RX probe ids.
      for (uint i = 0; i < m_board.GetMaxPhysicalInputs(); i++) {
        int nRow = InputsGrid.AddRows(1);
        InputsGrid[nRow, 0] = i + 1;
        // With no RXTX match the index stays 0, so column 1 shows 1, the same as a match at the
        // first entry.
        int nIndex = 0;
        for(int j = 0; j < m_electronic_system.RXTX.Count; j++) {
          if(m_electronic_system.RXTX[j].Channel == i && m_electronic_system.RXTX[j].Board == m_board) {
            nIndex = j;
            break;
          }
        }
        // For example, if input 2 of this board first appears at RXTX[5], column 1 of the third
        // row shows 6.
        InputsGrid[nRow, 1] = nIndex + 1;
        InputsGrid[nRow, 3] = m_board.RXIdProbes[(int)i];
        InputsGrid[nRow, 2] = m_board.TXIdProbes[(int)i];
      }

      if(m_electronic_system == null) {
        return;
      }

      // Each alarm takes two rows, the AND mask on the even row and the OR mask on the odd row,
      // and the rows are only rebuilt when the count changes.
      if(GateAlarmsGrid.RowCount != m_board.GateAlarms.Count * 2) {
        GateAlarmsGrid.Rows.Clear();
        GateAlarmsGrid.AddRows(m_board.GateAlarms.Count * 2);
      }

      int nGateAlarmCount = 0;
      foreach(ivGateAlarm GateAlarm in m_board.GateAlarms) {
        GateAlarmsGrid[2 * nGateAlarmCount, 0] = String.Format("Alarm{0}", nGateAlarmCount + 1);
        // Column 1 holds the row type, 0 for AND and 1 for OR; OnGateAlarmsGridAfterColEdit works
        // it out again from the row parity.
        GateAlarmsGrid[2 * nGateAlarmCount, 1] = 0;
        GateAlarmsGrid[2 * nGateAlarmCount, 2] = GateAlarm.PersistenceFilter;

        // Columns 3 to 10 show bits 0 to 7. Value 0 means the bit is out of the mask, 1 means it
        // is in with its mode bit clear, and 2 means it is in with its mode bit set. With AndMask
        // 0b101 and AndMaskMode 0b100, the columns read 1,0,2,0,0,0,0,0.
        uint Mask = 0x1;
        for(int i = 0; i < 8; i++) {
          int nMode = 0;
          if((GateAlarm.AndMask & Mask) != 0) {
            if((GateAlarm.AndMaskMode & Mask) == 0) {
              nMode = 1;
            } else {
              nMode = 2;
            }
          }

          GateAlarmsGrid[2 * nGateAlarmCount, 3 + i] = nMode;
          Mask <<= 1;
        }

        // Column 11 holds the setting id only while the setting filter is on; otherwise -1, which
        // CreateChannelsValueItems shows as a blank entry.
        if(GateAlarm.SettingFilterOn) {
          GateAlarmsGrid[2 * nGateAlarmCount, 11] = GateAlarm.SettingId;
        } else {
          GateAlarmsGrid[2 * nGateAlarmCount, 11] = -1;
        }

        GateAlarmsGrid[2 * nGateAlarmCount, 12] = GateAlarm.Enable;

        // The OR row repeats the name, persistence filter, setting and enable of the AND row, so
        // both rows of an alarm show the same shared fields.
        GateAlarmsGrid[2 * nGateAlarmCount + 1, 0] = String.Format("Alarm{0}", nGateAlarmCount + 1);
        GateAlarmsGrid[2 * nGateAlarmCount + 1, 1] = 1;
        GateAlarmsGrid[2 * nGateAlarmCount + 1, 2] = GateAlarm.PersistenceFilter;

        Mask = 0x1;
        for(int i = 0; i < 8; i++) {
          int nMode = 0;
          if((GateAlarm.OrMask & Mask) != 0) {
            if((GateAlarm.OrMaskMode & Mask) == 0) {
              nMode = 1;
            } else {
              nMode = 2;
            }
          }

          GateAlarmsGrid[2 * nGateAlarmCount + 1, 3 + i] = nMode;
          Mask <<= 1;
        }

        if(GateAlarm.SettingFilterOn) {
          GateAlarmsGrid[2 * nGateAlarmCount + 1, 11] = GateAlarm.SettingId;
        } else {
          GateAlarmsGrid[2 * nGateAlarmCount + 1, 11] = -1;
        }
        GateAlarmsGrid[2 * nGateAlarmCount + 1, 12] = GateAlarm.Enable;

        nGateAlarmCount++;
      }
    }
    //-------------------------------------------------------------------------
    void OnElectronicSystemProgrammed(object sender, EventArgs e) {
      // Programming the system may change this board's configuration, so the board is looked up
      // and redrawn the same way as on connect.
      if(m_board == null) {
        return;
      }
      FTT2BoardId = m_board_id;
    }
    //-------------------------------------------------------------------------
    private void CreateValueItems() {
      // Both probe columns, 2 for TX and 3 for RX, get the same item list, and it is cleared first
      // so repeated calls do not duplicate entries.
      InputsGrid.Columns[3].ValueItems.Values.Clear();
      InputsGrid.Columns[2].ValueItems.Values.Clear();

      if(m_probe_holder == null) {
        return;
      }
      
      // With Translate on, the grid stores the numeric id but shows the matching probe name.
      InputsGrid.Columns[3].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
      InputsGrid.Columns[3].ValueItems.Translate = true;
      InputsGrid.Columns[2].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
      InputsGrid.Columns[2].ValueItems.Translate = true;

      ValueItem ValueItem = new ValueItem();
      // Id -1 marks an input with no probe and shows as NOT ASSIGNED.
      ValueItem.Value = "-1";
      ValueItem.DisplayValue = "NOT ASSIGNED";
      InputsGrid.Columns[3].ValueItems.Values.Add(ValueItem);
      InputsGrid.Columns[2].ValueItems.Values.Add(ValueItem);

      // Ids are a running count across all modules in order: if module 0 has 3 probes they get 0
      // to 2, and the first probe of module 1 gets 3.
      int Id = 0;
      for(int i = 0; i < m_probe_holder.ProbeModulesCount; i++) {
        mutKernel.mutProbeModule ProbeModule = m_probe_holder.ProbeModules(i);
        for(int j = 0; j < ProbeModule.ProbesCount; j++) {
          mutKernel.mutProbe Probe = (mutKernel.mutProbe)ProbeModule.ProbesByIndex(j);

          ValueItem = new ValueItem();
          ValueItem.Value = Id.ToString();
          ValueItem.DisplayValue = Probe.Name + "/ " + Probe.Item;
          InputsGrid.Columns[3].ValueItems.Values.Add(ValueItem);
          InputsGrid.Columns[2].ValueItems.Values.Add(ValueItem);

          Id++;
        }
      }
    }
    //----------------------------------------------------------------------------
    private void InputsGrid_AfterColEdit(object sender, ColEventArgs e) {
      // An empty cell ends the edit without changing the board.
      if(m_electronic_system == null) {
        return;
      }

      int nId = 0;
      if(e.Column.DataColumn.Value is System.DBNull) {
        return;
      }

      switch(e.ColIndex) {
        // The edited row index is the 0-based physical input, so it indexes the board's RX arrays
        // directly.
        case 3: nId = (int) e.Column.DataColumn.Value; 
                m_board.RXIdProbes[InputsGrid.Row] = nId; 
                m_board.RXProbes[InputsGrid.Row] = m_electronic_system.ProbeHolder.ProbesById(nId);
          foreach(ivF1PhysicalChannel Channel in m_electronic_system.PhysicalChannels) {
            // Only channels whose RX setting is on this FTT2 board and on the edited input pick up
            // the new probe.
            if(Channel.SettingRX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2 && Channel.SettingRX.F1Module == m_board && ((ivSettingFTT2)Channel.SettingRX).RX == InputsGrid.Row) {
              Channel.RXProbeId = nId;  
              // Channels without shots keep their orientation. Otherwise the first shot's beam
              // direction starts as (0,0,1), is turned about Y by the probe's AngleLongWave and
              // then about Z by Skew plus MechanicalSkew, both in degrees. With no probe, the
              // matrix stays identity and the direction stays (0,0,1).
              if(Channel.Scan.Shots.Count != 0) {
                System.Windows.Media.Media3D.Vector3D OriginalV = new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0);
                System.Windows.Media.Media3D.Matrix3D MatrixOrientationU = (new System.Windows.Media.Media3D.Matrix3D()); 
                if(m_board.RXProbes[InputsGrid.Row] != null) {
                  MatrixOrientationU.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), m_board.RXProbes[InputsGrid.Row].AngleLongWave));
                  MatrixOrientationU.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), m_board.RXProbes[InputsGrid.Row].Skew + m_board.RXProbes[InputsGrid.Row].MechanicalSkew));
                }
                Channel.Scan.Shots[0].UTPath.Orientation = MatrixOrientationU.Transform(OriginalV);  
              }

              ((Channel.SettingRX as ivSettingFTT2)).MetachannelFW.Project.ReconstructerManager.SetMetaChannel(((Channel.SettingRX as ivSettingFTT2)).MetachannelFW);
              ((Channel.SettingRX as ivSettingFTT2)).MetachannelAT.Project.ReconstructerManager.SetMetaChannel(((Channel.SettingRX as ivSettingFTT2)).MetachannelAT);
              ((Channel.SettingRX as ivSettingFTT2)).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel(((Channel.SettingRX as ivSettingFTT2)).MetachannelRAW);
                
            }
          }
          // Only an RX change updates the power supply status for that input; the TX case does
          // not.
          m_receiver_power_supply_control.UpdatePowerSupplyStatus(InputsGrid.Row);
        break;
        // Same as the RX case, but it writes the TX arrays and matches channels on their TX
        // setting and input.
        case 2: nId = (int) e.Column.DataColumn.Value; 
                m_board.TXIdProbes[InputsGrid.Row] = nId; 
                m_board.TXProbes[InputsGrid.Row] = m_electronic_system.ProbeHolder.ProbesById(nId);

          foreach(ivF1PhysicalChannel Channel in m_electronic_system.PhysicalChannels) {
            if(Channel.SettingTX.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2 && Channel.SettingTX.F1Module == m_board && ((ivSettingFTT2)Channel.SettingTX).TX == InputsGrid.Row) {
              Channel.TXProbeId = nId;
              if(Channel.Scan.Shots.Count != 0) {
                System.Windows.Media.Media3D.Vector3D OriginalV = new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0);
                System.Windows.Media.Media3D.Matrix3D MatrixOrientationU = (new System.Windows.Media.Media3D.Matrix3D());
                if(m_board.TXProbes[InputsGrid.Row] != null) {
                  MatrixOrientationU.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), m_board.TXProbes[InputsGrid.Row].AngleLongWave));
                  MatrixOrientationU.Rotate(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), m_board.TXProbes[InputsGrid.Row].Skew + m_board.TXProbes[InputsGrid.Row].MechanicalSkew));
                }
                Channel.Scan.Shots[0].UTPath.Orientation = MatrixOrientationU.Transform(OriginalV);
              }

              ((Channel.SettingTX as ivSettingFTT2)).MetachannelFW.Project.ReconstructerManager.SetMetaChannel(((Channel.SettingTX as ivSettingFTT2)).MetachannelFW);
              ((Channel.SettingTX as ivSettingFTT2)).MetachannelAT.Project.ReconstructerManager.SetMetaChannel(((Channel.SettingTX as ivSettingFTT2)).MetachannelAT);
              ((Channel.SettingTX as ivSettingFTT2)).MetachannelRAW.Project.ReconstructerManager.SetMetaChannel(((Channel.SettingTX as ivSettingFTT2)).MetachannelRAW);
            }
          }
        break;
      }
      // The system is told of the new probe link before the grid is rebuilt from the board arrays.
      m_electronic_system.OnProbeConnexionChange();
      RefreshValues();
    }
    //-------------------------------------------------------------------------
    private void CreateChannelsValueItems() {
      // Cleared first so a repeat call does not duplicate items, and left empty when there is no
      // system.
      GateAlarmsGrid.Columns[11].ValueItems.Values.Clear();

      if(m_electronic_system == null) {
        return;
      }
      
      GateAlarmsGrid.Columns[11].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
      GateAlarmsGrid.Columns[11].ValueItems.Translate = true;
      // CycleOnClick lets the user step through the channel choices by clicking the cell.
      GateAlarmsGrid.Columns[11].ValueItems.CycleOnClick = true;
                                                          
      ValueItem ValueItem = new ValueItem();

      // -1 pairs with the value RefreshValues writes when the setting filter is off.
      ValueItem.Value = "-1";
      ValueItem.DisplayValue = "";
      GateAlarmsGrid.Columns[11].ValueItems.Values.Add(ValueItem);

      for(int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++) {
        ivF1PhysicalChannel PhysicalChannel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[i];
        // Only channels whose RX setting is on this board are offered, each stored by its setting
        // id and shown by its channel name.
        if(PhysicalChannel.SettingRX.F1Module == m_board) {
          ValueItem = new ValueItem();

          ValueItem.Value = PhysicalChannel.SettingRX.Id.ToString();
          ValueItem.DisplayValue = PhysicalChannel.Name;
          GateAlarmsGrid.Columns[11].ValueItems.Values.Add(ValueItem);
        }
      }
      GateAlarmsGrid.Refresh();
    }
    //-------------------------------------------------------------------------
    private void InputsGrid__FetchCellStyle(object sender, FetchCellStyleEventArgs e) {
      // The lock counter skips this handler if it is entered again while a style is being applied.
      // Column 3, the RX probe, is then editable on a white background.
      if(!IsLocked()) {
        this.Lock();
        int nCol = e.Col;

        if(nCol == 3) {
          e.CellStyle.Locked = false;
          e.CellStyle.BackColor = Color.White;
        }
        this.Unlock();
      }
    }
    //-------------------------------------------------------------------------
    private void OnGateAlarmsGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e) {
      if(m_electronic_system == null) {
        return;
      }

      // Each row maps to an alarm and a mask type: row 5, for example, is alarm index 2 (5 / 2)
      // with remainder 1, the OR row.
      int nRow = GateAlarmsGrid.Row;
      int nType = 0;
      Math.DivRem(nRow, 2, out nType);
      int nRow2 = nRow / 2;
      // Alarm index nRow / 2 must exist in the board's list; the grid gets its rows from that same
      // list in RefreshValues.
      ivGateAlarm GateAlarm = m_board.GateAlarms[nRow2];
      switch(e.ColIndex) {
        // Enable, setting and persistence are shared by both rows of an alarm, so the edited value
        // is copied to the twin row before the alarm is updated and programmed.
        case 12:
          if(nType == 0) {
            GateAlarmsGrid[nRow + 1, 12] = GateAlarmsGrid[nRow, 12];
          } else {
            GateAlarmsGrid[nRow - 1, 12] = GateAlarmsGrid[nRow, 12];
          }
          GateAlarmsGrid.Refresh();
          GateAlarm.Enable = (bool)GateAlarmsGrid[nRow, 12];
          m_board.Program(GateAlarm);
          m_electronic_system.OnAfterProgram();
          break;
        case 11:
          if(nType == 0) {
            GateAlarmsGrid[nRow + 1, 11] = GateAlarmsGrid[nRow, 11];
          } else {
            GateAlarmsGrid[nRow - 1, 11] = GateAlarmsGrid[nRow, 11];
          }
          GateAlarmsGrid.Refresh();
          // The -1 choice of CreateChannelsValueItems meets this uint cast and the setting filter
          // flag is left unchanged.
          GateAlarm.SettingId = (uint)GateAlarmsGrid[nRow, 11];
          m_board.Program(GateAlarm);
          m_electronic_system.OnAfterProgram();
          break;
        case 2:
          if(nType == 0) {
            GateAlarmsGrid[nRow + 1, 2] = GateAlarmsGrid[nRow, 2];
          } else {
            GateAlarmsGrid[nRow - 1, 2] = GateAlarmsGrid[nRow, 2];
          }
          GateAlarmsGrid.Refresh();

          GateAlarm.PersistenceFilter = (uint)GateAlarmsGrid[nRow, 2];
          m_board.Program(GateAlarm);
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
         if(nType == 0) {
            // AND Mask
            int nValue = (int)e.Column.DataColumn.Value;
            // The bit index is the column index minus 3, so column 3 edits bit 0. The cell value
            // uses the same 0/1/2 encoding as RefreshValues. Value 0 clears only the mask bit and
            // leaves the mode bit as it was.
            int nBit = e.ColIndex - 3;
            uint Mask = 0x01;
            switch(nValue) {
              case 0: GateAlarm.AndMask &= ~(Mask << nBit);
                    break;
              case 1: GateAlarm.AndMask |= (Mask << nBit);
                      GateAlarm.AndMaskMode &= ~(Mask << nBit);
                    break;
              
              case 2: GateAlarm.AndMask |= (Mask << nBit);
                      GateAlarm.AndMaskMode |= (Mask << nBit);
                    break;
            }
            m_board.Program(GateAlarm);
            m_electronic_system.OnAfterProgram();
          } else {
             // OR Mask
            int nValue = (int)e.Column.DataColumn.Value;
            // The OR row uses the same 0/1/2 bit encoding as the AND branch above, applied to
            // OrMask and OrMaskMode.
            int nBit = e.ColIndex - 3;
            uint Mask = 0x01;
            switch(nValue) {
              case 0: GateAlarm.OrMask &= ~(Mask << nBit);
                    break;
              case 1: GateAlarm.OrMask |= (Mask << nBit);
                      GateAlarm.OrMaskMode &= ~(Mask << nBit);
                    break;
              
              case 2: GateAlarm.OrMask |= (Mask << nBit);
                      GateAlarm.OrMaskMode |= (Mask << nBit);
                    break;
            }
            m_board.Program(GateAlarm);
            m_electronic_system.OnAfterProgram();
          }
        break;
      }
    }
    //-------------------------------------------------------------------------
    protected override void OnHandleDestroyed(EventArgs e) {
      // The references are dropped with the window handle, so the edit handlers and
      // OnElectronicSystemProgrammed return early from then on. The system event handlers stay
      // attached until ElectronicSystem is set to null.
      m_probe_holder = null;
      m_board = null;
      base.OnHandleDestroyed(e);
    }
    //-------------------------------------------------------------------------
    private bool IsLocked() {
      // Counts instead of using a flag, so nested Lock and Unlock calls only release when the
      // count returns to zero.
      return (m_locked > 0);
    }
    //-------------------------------------------------------------------------
    private void Lock() {
      m_locked++;
    }
    //-------------------------------------------------------------------------
    private void Unlock() {
      m_locked--;
    }
  }
}
