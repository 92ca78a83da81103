namespace ivF1 {

  partial class ivFTT2Control {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      if(disposing && !InputsGrid.IsDisposed) {
        InputsGrid.Dispose();
      }
      if(disposing && !GateAlarmsGrid.IsDisposed) {
        GateAlarmsGrid.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivFTT2Control));
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.TXOnLed = new NationalInstruments.UI.WindowsForms.Led();
      this.PulserVoltageOffLed = new NationalInstruments.UI.WindowsForms.Led();
      this.PulserVoltageEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.label10 = new System.Windows.Forms.Label();
      this.InputsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPagePI = new System.Windows.Forms.TabPage();
      this.TabPageAlarms = new System.Windows.Forms.TabPage();
      this.GateAlarmsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
      this.TabImageList = new System.Windows.Forms.ImageList(this.components);
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.CyclesEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.PulserModeComboBox = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.tabPowerSupply = new System.Windows.Forms.TabPage();
      this.tabAnalogFilters = new System.Windows.Forms.TabPage();
      ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).BeginInit();
      this.tabControl1.SuspendLayout();
      this.tabPagePI.SuspendLayout();
      this.TabPageAlarms.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).BeginInit();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CyclesEdit)).BeginInit();
      this.SuspendLayout();
      // 
      // label2
      // 
      this.label2.BackColor = System.Drawing.Color.Black;
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(309, 19);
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
      this.label1.Location = new System.Drawing.Point(242, 19);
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
      this.TXOnLed.CaptionPosition = NationalInstruments.UI.CaptionPosition.Right;
      this.TXOnLed.CaptionVisible = false;
      this.TXOnLed.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
      this.TXOnLed.Location = new System.Drawing.Point(330, 14);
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
      this.PulserVoltageOffLed.CaptionPosition = NationalInstruments.UI.CaptionPosition.Right;
      this.PulserVoltageOffLed.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.BottomToTop;
      this.PulserVoltageOffLed.CaptionVisible = false;
      this.PulserVoltageOffLed.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
      this.PulserVoltageOffLed.Location = new System.Drawing.Point(269, 13);
      this.PulserVoltageOffLed.Name = "PulserVoltageOffLed";
      this.PulserVoltageOffLed.OffColor = System.Drawing.Color.Black;
      this.PulserVoltageOffLed.OnColor = System.Drawing.Color.YellowGreen;
      this.PulserVoltageOffLed.Size = new System.Drawing.Size(32, 31);
      this.PulserVoltageOffLed.TabIndex = 1;
      this.PulserVoltageOffLed.Value = true;
      this.PulserVoltageOffLed.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnPulserVoltageOn);
      // 
      // PulserVoltageEdit
      // 
      this.PulserVoltageEdit.BackColor = System.Drawing.Color.Black;
      this.PulserVoltageEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
      this.PulserVoltageEdit.Enabled = false;
      this.PulserVoltageEdit.ForeColor = System.Drawing.Color.White;
      this.PulserVoltageEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0Vpp");
      this.PulserVoltageEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.DragAndMouseWheelEditAlwaysHighlighted;
      this.PulserVoltageEdit.Location = new System.Drawing.Point(106, 16);
      this.PulserVoltageEdit.Name = "PulserVoltageEdit";
      this.PulserVoltageEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValueToRange;
      this.PulserVoltageEdit.Range = new NationalInstruments.UI.Range(20, 300);
      this.PulserVoltageEdit.Size = new System.Drawing.Size(86, 26);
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
      this.InputsGrid.Text = "FTT2 Inputs";
      this.InputsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Black;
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
      this.tabControl1.Controls.Add(this.tabPagePI);
      this.tabControl1.Controls.Add(this.TabPageAlarms);
      this.tabControl1.Controls.Add(this.tabPowerSupply);
      this.tabControl1.Controls.Add(this.tabAnalogFilters);
      this.tabControl1.HotTrack = true;
      this.tabControl1.ImageList = this.TabImageList;
      this.tabControl1.ItemSize = new System.Drawing.Size(54, 22);
      this.tabControl1.Location = new System.Drawing.Point(6, 89);
      this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
      this.tabControl1.Multiline = true;
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.Padding = new System.Drawing.Point(0, 0);
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.ShowToolTips = true;
      this.tabControl1.Size = new System.Drawing.Size(495, 115);
      this.tabControl1.TabIndex = 22;
      // 
      // tabPagePI
      // 
      this.tabPagePI.Controls.Add(this.InputsGrid);
      this.tabPagePI.ImageIndex = 1;
      this.tabPagePI.Location = new System.Drawing.Point(4, 26);
      this.tabPagePI.Margin = new System.Windows.Forms.Padding(0);
      this.tabPagePI.Name = "tabPagePI";
      this.tabPagePI.Size = new System.Drawing.Size(487, 85);
      this.tabPagePI.TabIndex = 1;
      this.tabPagePI.Text = "P. Inputs";
      this.tabPagePI.UseVisualStyleBackColor = true;
      // 
      // TabPageAlarms
      // 
      this.TabPageAlarms.Controls.Add(this.GateAlarmsGrid);
      this.TabPageAlarms.ImageIndex = 2;
      this.TabPageAlarms.Location = new System.Drawing.Point(4, 26);
      this.TabPageAlarms.Margin = new System.Windows.Forms.Padding(0);
      this.TabPageAlarms.Name = "TabPageAlarms";
      this.TabPageAlarms.Size = new System.Drawing.Size(487, 85);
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
      this.GateAlarmsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Black;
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
      this.groupBox1.Controls.Add(this.CyclesEdit);
      this.groupBox1.Controls.Add(this.PulserModeComboBox);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label10);
      this.groupBox1.Controls.Add(this.TXOnLed);
      this.groupBox1.Controls.Add(this.PulserVoltageEdit);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.PulserVoltageOffLed);
      this.groupBox1.Location = new System.Drawing.Point(6, -3);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(492, 89);
      this.groupBox1.TabIndex = 23;
      this.groupBox1.TabStop = false;
      // 
      // CyclesEdit
      // 
      this.CyclesEdit.BackColor = System.Drawing.Color.Black;
      this.CyclesEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
      this.CyclesEdit.Enabled = false;
      this.CyclesEdit.ForeColor = System.Drawing.Color.White;
      this.CyclesEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0");
      this.CyclesEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.DragAndMouseWheelEditAlwaysHighlighted;
      this.CyclesEdit.Location = new System.Drawing.Point(298, 54);
      this.CyclesEdit.Name = "CyclesEdit";
      this.CyclesEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValueToRange;
      this.CyclesEdit.Range = new NationalInstruments.UI.Range(1, 16);
      this.CyclesEdit.Size = new System.Drawing.Size(62, 26);
      this.CyclesEdit.TabIndex = 23;
      this.CyclesEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.CyclesEdit.Value = 1D;
      this.CyclesEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.CyclesEdit_AfterChangeValue);
      // 
      // PulserModeComboBox
      // 
      this.PulserModeComboBox.BackColor = System.Drawing.Color.Black;
      this.PulserModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PulserModeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.PulserModeComboBox.ForeColor = System.Drawing.Color.White;
      this.PulserModeComboBox.Location = new System.Drawing.Point(106, 55);
      this.PulserModeComboBox.Name = "PulserModeComboBox";
      this.PulserModeComboBox.Size = new System.Drawing.Size(123, 24);
      this.PulserModeComboBox.TabIndex = 22;
      this.PulserModeComboBox.SelectedIndexChanged += new System.EventHandler(this.PulserModeComboBox_SelectedIndexChanged);
      // 
      // label4
      // 
      this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.label4.ForeColor = System.Drawing.Color.White;
      this.label4.Location = new System.Drawing.Point(242, 56);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(50, 20);
      this.label4.TabIndex = 20;
      this.label4.Text = "Cycles";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label3
      // 
      this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.label3.ForeColor = System.Drawing.Color.White;
      this.label3.Location = new System.Drawing.Point(7, 56);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(93, 20);
      this.label3.TabIndex = 19;
      this.label3.Text = "Pulser Mode";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabPowerSupply
      // 
      this.tabPowerSupply.Location = new System.Drawing.Point(4, 26);
      this.tabPowerSupply.Name = "tabPowerSupply";
      this.tabPowerSupply.Padding = new System.Windows.Forms.Padding(3);
      this.tabPowerSupply.Size = new System.Drawing.Size(487, 85);
      this.tabPowerSupply.TabIndex = 3;
      this.tabPowerSupply.Text = "Rx Probe Pre-Amplifier";
      this.tabPowerSupply.UseVisualStyleBackColor = true;
      this.tabPowerSupply.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      // 
      // tabAnalogFilters
      // 
      this.tabAnalogFilters.Location = new System.Drawing.Point(4, 26);
      this.tabAnalogFilters.Name = "tabAnalogFilters";
      this.tabAnalogFilters.Padding = new System.Windows.Forms.Padding(3);
      this.tabAnalogFilters.Size = new System.Drawing.Size(487, 85);
      this.tabAnalogFilters.TabIndex = 3;
      this.tabAnalogFilters.Text = "Analog Filters";
      this.tabAnalogFilters.UseVisualStyleBackColor = true;
      this.tabAnalogFilters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      // 
      // ivFTT2Control
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoScroll = true;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.tabControl1);
      this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
      this.Name = "ivFTT2Control";
      this.Size = new System.Drawing.Size(506, 212);
      ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).EndInit();
      this.tabControl1.ResumeLayout(false);
      this.tabPagePI.ResumeLayout(false);
      this.TabPageAlarms.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).EndInit();
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.CyclesEdit)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private C1.Win.C1TrueDBGrid.C1TrueDBGrid InputsGrid;
    private NationalInstruments.UI.WindowsForms.NumericEdit PulserVoltageEdit;
    private System.Windows.Forms.Label label10;
    private NationalInstruments.UI.WindowsForms.Led TXOnLed;
    private NationalInstruments.UI.WindowsForms.Led PulserVoltageOffLed;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPagePI;
    private System.Windows.Forms.TabPage TabPageAlarms;
    private System.Windows.Forms.ImageList TabImageList;
    private C1.Win.C1TrueDBGrid.C1TrueDBGrid GateAlarmsGrid;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private NationalInstruments.UI.WindowsForms.NumericEdit CyclesEdit;
    private System.Windows.Forms.ComboBox PulserModeComboBox;
    private System.Windows.Forms.TabPage tabPowerSupply;
    private System.Windows.Forms.TabPage tabAnalogFilters;
  }
}
