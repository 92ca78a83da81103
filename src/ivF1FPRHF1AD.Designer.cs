namespace ivF1
{
  partial class ivF1FPRHF1AD
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.label18 = new System.Windows.Forms.Label();
      this.ASCANDecimationEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.ACQCompressSwitch = new NationalInstruments.UI.WindowsForms.Switch();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.PostRectSmoothingLevelEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.PostRectSmoothLabel = new System.Windows.Forms.Label();
      this.SignalTypeComboBox = new System.Windows.Forms.ComboBox();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.FrequencyComboBox = new System.Windows.Forms.ComboBox();
      this.KnobADFrequencyPreescaler = new NationalInstruments.UI.WindowsForms.Knob();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.LabelUnit5 = new System.Windows.Forms.Label();
      this.LabelUnit4 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.InterfaceGatePolarityComboBox = new System.Windows.Forms.ComboBox();
      this.InterfaceGateThresholdEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.label15 = new System.Windows.Forms.Label();
      this.InterfaceGateFieldEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.InterfaceGateDelayEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.InterfaceGateEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.LabelUnit3 = new System.Windows.Forms.Label();
      this.LabelUnit2 = new System.Windows.Forms.Label();
      this.LabelUnitPosttrigger = new System.Windows.Forms.Label();
      this.PostTriggerEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.FieldACQEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.labelPosttrigger = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.StartACQEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ASCANDecimationEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ACQCompressSwitch)).BeginInit();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PostRectSmoothingLevelEdit)).BeginInit();
      this.groupBox5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.KnobADFrequencyPreescaler)).BeginInit();
      this.groupBox4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateThresholdEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateFieldEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateDelayEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateEnableSwitch)).BeginInit();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PostTriggerEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.FieldACQEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.StartACQEdit)).BeginInit();
      this.SuspendLayout();
      //
      // groupBox3
      //
      this.groupBox3.Controls.Add(this.label18);
      this.groupBox3.Controls.Add(this.ASCANDecimationEdit);
      this.groupBox3.Controls.Add(this.ACQCompressSwitch);
      this.groupBox3.ForeColor = System.Drawing.Color.White;
      this.groupBox3.Location = new System.Drawing.Point(468, 3);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(366, 93);
      this.groupBox3.TabIndex = 23;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Data compression";
      //
      // label18
      //
      this.label18.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label18.ForeColor = System.Drawing.Color.White;
      this.label18.Location = new System.Drawing.Point(103, 31);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(61, 20);
      this.label18.TabIndex = 19;
      this.label18.Text = "Factor";
      this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // ASCANDecimationEdit
      //
      this.ASCANDecimationEdit.BackColor = System.Drawing.Color.Black;
      this.ASCANDecimationEdit.Enabled = false;
      this.ASCANDecimationEdit.ForeColor = System.Drawing.Color.White;
      this.ASCANDecimationEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("");
      this.ASCANDecimationEdit.Location = new System.Drawing.Point(102, 57);
      this.ASCANDecimationEdit.Name = "ASCANDecimationEdit";
      this.ASCANDecimationEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.ASCANDecimationEdit.Range = new NationalInstruments.UI.Range(1D, 64D);
      this.ASCANDecimationEdit.Size = new System.Drawing.Size(62, 26);
      this.ASCANDecimationEdit.TabIndex = 20;
      this.ASCANDecimationEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ASCANDecimationEdit.Value = 1D;
      this.ASCANDecimationEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnASCANDecimationEditAfterChangeValue);
      //
      // ACQCompressSwitch
      //
      this.ACQCompressSwitch.Caption = "Compression";
      this.ACQCompressSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.ACQCompressSwitch.CaptionForeColor = System.Drawing.Color.White;
      this.ACQCompressSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
      this.ACQCompressSwitch.Enabled = false;
      this.ACQCompressSwitch.ForeColor = System.Drawing.Color.White;
      this.ACQCompressSwitch.Location = new System.Drawing.Point(9, 19);
      this.ACQCompressSwitch.Name = "ACQCompressSwitch";
      this.ACQCompressSwitch.OffColor = System.Drawing.Color.Black;
      this.ACQCompressSwitch.OnColor = System.Drawing.Color.YellowGreen;
      this.ACQCompressSwitch.Size = new System.Drawing.Size(88, 69);
      this.ACQCompressSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
      this.ACQCompressSwitch.TabIndex = 1;
      this.ACQCompressSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnACQCompressSwitchStateChanged);
      //
      // groupBox1
      //
      this.groupBox1.Controls.Add(this.PostRectSmoothingLevelEdit);
      this.groupBox1.Controls.Add(this.PostRectSmoothLabel);
      this.groupBox1.Controls.Add(this.SignalTypeComboBox);
      this.groupBox1.ForeColor = System.Drawing.Color.White;
      this.groupBox1.Location = new System.Drawing.Point(201, 3);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(261, 93);
      this.groupBox1.TabIndex = 22;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Waveform";
      //
      // PostRectSmoothingLevelEdit
      //
      this.PostRectSmoothingLevelEdit.BackColor = System.Drawing.Color.Black;
      this.PostRectSmoothingLevelEdit.CoercionInterval = 0.1D;
      this.PostRectSmoothingLevelEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
      this.PostRectSmoothingLevelEdit.Enabled = false;
      this.PostRectSmoothingLevelEdit.ForeColor = System.Drawing.Color.White;
      this.PostRectSmoothingLevelEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
      this.PostRectSmoothingLevelEdit.Location = new System.Drawing.Point(127, 52);
      this.PostRectSmoothingLevelEdit.Name = "PostRectSmoothingLevelEdit";
      this.PostRectSmoothingLevelEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.PostRectSmoothingLevelEdit.Range = new NationalInstruments.UI.Range(1D, 10D);
      this.PostRectSmoothingLevelEdit.Size = new System.Drawing.Size(81, 26);
      this.PostRectSmoothingLevelEdit.TabIndex = 21;
      this.PostRectSmoothingLevelEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.PostRectSmoothingLevelEdit.Value = 1D;
      this.PostRectSmoothingLevelEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PostRectSmoothingLevelAfterChangeValue);
      //
      // PostRectSmoothLabel
      //
      this.PostRectSmoothLabel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.PostRectSmoothLabel.ForeColor = System.Drawing.Color.White;
      this.PostRectSmoothLabel.Location = new System.Drawing.Point(26, 55);
      this.PostRectSmoothLabel.Name = "PostRectSmoothLabel";
      this.PostRectSmoothLabel.Size = new System.Drawing.Size(95, 20);
      this.PostRectSmoothLabel.TabIndex = 20;
      this.PostRectSmoothLabel.Text = "Post Rectifier Smooth";
      this.PostRectSmoothLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // SignalTypeComboBox
      //
      this.SignalTypeComboBox.BackColor = System.Drawing.Color.Black;
      this.SignalTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.SignalTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.SignalTypeComboBox.ForeColor = System.Drawing.Color.White;
      this.SignalTypeComboBox.Items.AddRange(new object[] {
            "RF",
            "RECTIFIED FULL WAVE",
            "RECTIFIED POSITIVE WAVE",
            "RECTIFIED NEGATIVE WAVE"});
      this.SignalTypeComboBox.Location = new System.Drawing.Point(7, 19);
      this.SignalTypeComboBox.Name = "SignalTypeComboBox";
      this.SignalTypeComboBox.Size = new System.Drawing.Size(201, 24);
      this.SignalTypeComboBox.TabIndex = 17;
      this.SignalTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnSignalTypeComboBoxSelectionChangeCommitted);
      //
      // groupBox5
      //
      this.groupBox5.BackColor = System.Drawing.Color.Transparent;
      this.groupBox5.Controls.Add(this.label1);
      this.groupBox5.Controls.Add(this.FrequencyComboBox);
      this.groupBox5.Controls.Add(this.KnobADFrequencyPreescaler);
      this.groupBox5.ForeColor = System.Drawing.Color.White;
      this.groupBox5.Location = new System.Drawing.Point(3, 3);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(192, 257);
      this.groupBox5.TabIndex = 21;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "Sampling Frequency";
      //
      // label1
      //
      this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Location = new System.Drawing.Point(7, 226);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(95, 20);
      this.label1.TabIndex = 4;
      this.label1.Text = "Frequency Mhz";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // FrequencyComboBox
      //
      this.FrequencyComboBox.BackColor = System.Drawing.Color.Black;
      this.FrequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.FrequencyComboBox.Enabled = false;
      this.FrequencyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.FrequencyComboBox.ForeColor = System.Drawing.Color.White;
      this.FrequencyComboBox.FormatString = "0.0 \"Mhz\"";
      this.FrequencyComboBox.FormattingEnabled = true;
      this.FrequencyComboBox.Items.AddRange(new object[] {
            "2000.0",
            "1000.0",
            "666.6",
            "500.0",
            "400.0",
            "333.3",
            "285.7",
            "250.0",
            "222.2",
            "200.0",
            "181.1",
            "166.6",
            "153.8",
            "142.8 ",
            "133.3",
            "125.0"});
      this.FrequencyComboBox.Location = new System.Drawing.Point(113, 225);
      this.FrequencyComboBox.Name = "FrequencyComboBox";
      this.FrequencyComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.FrequencyComboBox.Size = new System.Drawing.Size(72, 24);
      this.FrequencyComboBox.TabIndex = 3;
      this.FrequencyComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnFrequencyPreescalerChange);
      //
      // KnobADFrequencyPreescaler
      //
      this.KnobADFrequencyPreescaler.AutoDivisionSpacing = false;
      this.KnobADFrequencyPreescaler.Caption = "Frequency Preescaler";
      this.KnobADFrequencyPreescaler.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.KnobADFrequencyPreescaler.CaptionForeColor = System.Drawing.Color.White;
      this.KnobADFrequencyPreescaler.DialColor = System.Drawing.Color.Black;
      this.KnobADFrequencyPreescaler.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("F0");
      this.KnobADFrequencyPreescaler.Enabled = false;
      this.KnobADFrequencyPreescaler.ForeColor = System.Drawing.Color.White;
      this.KnobADFrequencyPreescaler.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
      this.KnobADFrequencyPreescaler.Location = new System.Drawing.Point(7, 18);
      this.KnobADFrequencyPreescaler.MajorDivisions.Interval = 1D;
      this.KnobADFrequencyPreescaler.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
      this.KnobADFrequencyPreescaler.Name = "KnobADFrequencyPreescaler";
      this.KnobADFrequencyPreescaler.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.KnobADFrequencyPreescaler.PointerColor = System.Drawing.Color.Red;
      this.KnobADFrequencyPreescaler.Range = new NationalInstruments.UI.Range(1D, 16D);
      this.KnobADFrequencyPreescaler.ScaleBaseLineVisible = true;
      this.KnobADFrequencyPreescaler.Size = new System.Drawing.Size(180, 202);
      this.KnobADFrequencyPreescaler.TabIndex = 0;
      this.KnobADFrequencyPreescaler.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
      this.KnobADFrequencyPreescaler.Value = 1D;
      this.KnobADFrequencyPreescaler.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnADFrequencyPreescalerAfterChangeValue);
      //
      // groupBox4
      //
      this.groupBox4.BackColor = System.Drawing.Color.Transparent;
      this.groupBox4.Controls.Add(this.LabelUnit5);
      this.groupBox4.Controls.Add(this.LabelUnit4);
      this.groupBox4.Controls.Add(this.label16);
      this.groupBox4.Controls.Add(this.InterfaceGatePolarityComboBox);
      this.groupBox4.Controls.Add(this.InterfaceGateThresholdEdit);
      this.groupBox4.Controls.Add(this.label15);
      this.groupBox4.Controls.Add(this.InterfaceGateFieldEdit);
      this.groupBox4.Controls.Add(this.label13);
      this.groupBox4.Controls.Add(this.label14);
      this.groupBox4.Controls.Add(this.InterfaceGateDelayEdit);
      this.groupBox4.Controls.Add(this.InterfaceGateEnableSwitch);
      this.groupBox4.ForeColor = System.Drawing.Color.White;
      this.groupBox4.Location = new System.Drawing.Point(468, 102);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(366, 157);
      this.groupBox4.TabIndex = 20;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Interface Gate";
      //
      // LabelUnit5
      //
      this.LabelUnit5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnit5.ForeColor = System.Drawing.Color.White;
      this.LabelUnit5.Location = new System.Drawing.Point(228, 54);
      this.LabelUnit5.Name = "LabelUnit5";
      this.LabelUnit5.Size = new System.Drawing.Size(126, 20);
      this.LabelUnit5.TabIndex = 18;
      this.LabelUnit5.Text = "samples";
      this.LabelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // LabelUnit4
      //
      this.LabelUnit4.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnit4.ForeColor = System.Drawing.Color.White;
      this.LabelUnit4.Location = new System.Drawing.Point(228, 26);
      this.LabelUnit4.Name = "LabelUnit4";
      this.LabelUnit4.Size = new System.Drawing.Size(126, 20);
      this.LabelUnit4.TabIndex = 17;
      this.LabelUnit4.Text = "samples";
      this.LabelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // label16
      //
      this.label16.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label16.ForeColor = System.Drawing.Color.White;
      this.label16.Location = new System.Drawing.Point(93, 120);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(59, 21);
      this.label16.TabIndex = 16;
      this.label16.Text = "Polarity";
      this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // InterfaceGatePolarityComboBox
      //
      this.InterfaceGatePolarityComboBox.BackColor = System.Drawing.Color.Black;
      this.InterfaceGatePolarityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.InterfaceGatePolarityComboBox.Enabled = false;
      this.InterfaceGatePolarityComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.InterfaceGatePolarityComboBox.ForeColor = System.Drawing.Color.White;
      this.InterfaceGatePolarityComboBox.Items.AddRange(new object[] {
            "Positive",
            "Negative",
            "Bipolar"});
      this.InterfaceGatePolarityComboBox.Location = new System.Drawing.Point(168, 119);
      this.InterfaceGatePolarityComboBox.Name = "InterfaceGatePolarityComboBox";
      this.InterfaceGatePolarityComboBox.Size = new System.Drawing.Size(82, 24);
      this.InterfaceGatePolarityComboBox.TabIndex = 15;
      this.InterfaceGatePolarityComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnInterfaceGatePolarityComboBoxSelectionChangeCommitted);
      //
      // InterfaceGateThresholdEdit
      //
      this.InterfaceGateThresholdEdit.BackColor = System.Drawing.Color.Black;
      this.InterfaceGateThresholdEdit.Enabled = false;
      this.InterfaceGateThresholdEdit.ForeColor = System.Drawing.Color.White;
      this.InterfaceGateThresholdEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 '%'");
      this.InterfaceGateThresholdEdit.Location = new System.Drawing.Point(168, 86);
      this.InterfaceGateThresholdEdit.Name = "InterfaceGateThresholdEdit";
      this.InterfaceGateThresholdEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.InterfaceGateThresholdEdit.Size = new System.Drawing.Size(82, 26);
      this.InterfaceGateThresholdEdit.TabIndex = 14;
      this.InterfaceGateThresholdEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.InterfaceGateThresholdEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnInterfaceGateThresholdEditAfterChangeValue);
      //
      // label15
      //
      this.label15.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label15.ForeColor = System.Drawing.Color.White;
      this.label15.Location = new System.Drawing.Point(91, 90);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(71, 20);
      this.label15.TabIndex = 13;
      this.label15.Text = "Threshold";
      this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // InterfaceGateFieldEdit
      //
      this.InterfaceGateFieldEdit.BackColor = System.Drawing.Color.Black;
      this.InterfaceGateFieldEdit.Enabled = false;
      this.InterfaceGateFieldEdit.ForeColor = System.Drawing.Color.White;
      this.InterfaceGateFieldEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.InterfaceGateFieldEdit.Location = new System.Drawing.Point(168, 54);
      this.InterfaceGateFieldEdit.Name = "InterfaceGateFieldEdit";
      this.InterfaceGateFieldEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.InterfaceGateFieldEdit.Size = new System.Drawing.Size(59, 26);
      this.InterfaceGateFieldEdit.TabIndex = 12;
      this.InterfaceGateFieldEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.InterfaceGateFieldEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.InterfaceGateFieldEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnInterfaceGateFieldEditAfterChangeValue);
      //
      // label13
      //
      this.label13.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label13.ForeColor = System.Drawing.Color.White;
      this.label13.Location = new System.Drawing.Point(93, 54);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(59, 20);
      this.label13.TabIndex = 11;
      this.label13.Text = "Width";
      this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // label14
      //
      this.label14.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label14.ForeColor = System.Drawing.Color.White;
      this.label14.Location = new System.Drawing.Point(93, 23);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(59, 20);
      this.label14.TabIndex = 9;
      this.label14.Text = "Delay";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // InterfaceGateDelayEdit
      //
      this.InterfaceGateDelayEdit.BackColor = System.Drawing.Color.Black;
      this.InterfaceGateDelayEdit.Enabled = false;
      this.InterfaceGateDelayEdit.ForeColor = System.Drawing.Color.White;
      this.InterfaceGateDelayEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.InterfaceGateDelayEdit.Location = new System.Drawing.Point(168, 20);
      this.InterfaceGateDelayEdit.Name = "InterfaceGateDelayEdit";
      this.InterfaceGateDelayEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.InterfaceGateDelayEdit.Size = new System.Drawing.Size(59, 26);
      this.InterfaceGateDelayEdit.TabIndex = 10;
      this.InterfaceGateDelayEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.InterfaceGateDelayEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.InterfaceGateDelayEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnInterfaceGateDelayEditAfterChangeValue);
      //
      // InterfaceGateEnableSwitch
      //
      this.InterfaceGateEnableSwitch.Caption = "Enable";
      this.InterfaceGateEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.InterfaceGateEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
      this.InterfaceGateEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
      this.InterfaceGateEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
      this.InterfaceGateEnableSwitch.Enabled = false;
      this.InterfaceGateEnableSwitch.Location = new System.Drawing.Point(4, 19);
      this.InterfaceGateEnableSwitch.Name = "InterfaceGateEnableSwitch";
      this.InterfaceGateEnableSwitch.OffColor = System.Drawing.Color.Black;
      this.InterfaceGateEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
      this.InterfaceGateEnableSwitch.Size = new System.Drawing.Size(83, 69);
      this.InterfaceGateEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
      this.InterfaceGateEnableSwitch.TabIndex = 0;
      this.InterfaceGateEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnInterfaceGateEnableSwitchStateChanged);
      //
      // groupBox2
      //
      this.groupBox2.BackColor = System.Drawing.Color.Transparent;
      this.groupBox2.Controls.Add(this.LabelUnit3);
      this.groupBox2.Controls.Add(this.LabelUnit2);
      this.groupBox2.Controls.Add(this.LabelUnitPosttrigger);
      this.groupBox2.Controls.Add(this.PostTriggerEdit);
      this.groupBox2.Controls.Add(this.FieldACQEdit);
      this.groupBox2.Controls.Add(this.labelPosttrigger);
      this.groupBox2.Controls.Add(this.label12);
      this.groupBox2.Controls.Add(this.label11);
      this.groupBox2.Controls.Add(this.StartACQEdit);
      this.groupBox2.ForeColor = System.Drawing.Color.White;
      this.groupBox2.Location = new System.Drawing.Point(201, 102);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(261, 157);
      this.groupBox2.TabIndex = 19;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Field";
      //
      // LabelUnit3
      //
      this.LabelUnit3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnit3.ForeColor = System.Drawing.Color.White;
      this.LabelUnit3.Location = new System.Drawing.Point(131, 75);
      this.LabelUnit3.Name = "LabelUnit3";
      this.LabelUnit3.Size = new System.Drawing.Size(124, 20);
      this.LabelUnit3.TabIndex = 11;
      this.LabelUnit3.Text = "samples";
      this.LabelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // LabelUnit2
      //
      this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnit2.ForeColor = System.Drawing.Color.White;
      this.LabelUnit2.Location = new System.Drawing.Point(131, 46);
      this.LabelUnit2.Name = "LabelUnit2";
      this.LabelUnit2.Size = new System.Drawing.Size(124, 20);
      this.LabelUnit2.TabIndex = 10;
      this.LabelUnit2.Text = "samples";
      this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // LabelUnitPosttrigger
      //
      this.LabelUnitPosttrigger.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnitPosttrigger.ForeColor = System.Drawing.Color.White;
      this.LabelUnitPosttrigger.Location = new System.Drawing.Point(131, 18);
      this.LabelUnitPosttrigger.Name = "LabelUnitPosttrigger";
      this.LabelUnitPosttrigger.Size = new System.Drawing.Size(124, 20);
      this.LabelUnitPosttrigger.TabIndex = 9;
      this.LabelUnitPosttrigger.Text = "samples";
      this.LabelUnitPosttrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // PostTriggerEdit
      //
      this.PostTriggerEdit.BackColor = System.Drawing.Color.Black;
      this.PostTriggerEdit.Enabled = false;
      this.PostTriggerEdit.ForeColor = System.Drawing.Color.White;
      this.PostTriggerEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.PostTriggerEdit.Location = new System.Drawing.Point(79, 17);
      this.PostTriggerEdit.Name = "PostTriggerEdit";
      this.PostTriggerEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.PostTriggerEdit.Size = new System.Drawing.Size(48, 26);
      this.PostTriggerEdit.TabIndex = 4;
      this.PostTriggerEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.PostTriggerEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.PostTriggerEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnPostTriggerEditAfterChangeValue);
      //
      // FieldACQEdit
      //
      this.FieldACQEdit.BackColor = System.Drawing.Color.Black;
      this.FieldACQEdit.Enabled = false;
      this.FieldACQEdit.ForeColor = System.Drawing.Color.White;
      this.FieldACQEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.FieldACQEdit.Location = new System.Drawing.Point(79, 74);
      this.FieldACQEdit.Name = "FieldACQEdit";
      this.FieldACQEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.FieldACQEdit.Size = new System.Drawing.Size(48, 26);
      this.FieldACQEdit.TabIndex = 8;
      this.FieldACQEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.FieldACQEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.FieldACQEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFieldACQEditAfterChangeValue);
      //
      // labelPosttrigger
      //
      this.labelPosttrigger.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.labelPosttrigger.ForeColor = System.Drawing.Color.White;
      this.labelPosttrigger.Location = new System.Drawing.Point(5, 19);
      this.labelPosttrigger.Name = "labelPosttrigger";
      this.labelPosttrigger.Size = new System.Drawing.Size(71, 20);
      this.labelPosttrigger.TabIndex = 3;
      this.labelPosttrigger.Text = "Post Triger";
      this.labelPosttrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // label12
      //
      this.label12.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label12.ForeColor = System.Drawing.Color.White;
      this.label12.Location = new System.Drawing.Point(5, 76);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(71, 20);
      this.label12.TabIndex = 7;
      this.label12.Text = "Field";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // label11
      //
      this.label11.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label11.ForeColor = System.Drawing.Color.White;
      this.label11.Location = new System.Drawing.Point(5, 47);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(71, 20);
      this.label11.TabIndex = 5;
      this.label11.Text = "Delay";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // StartACQEdit
      //
      this.StartACQEdit.BackColor = System.Drawing.Color.Black;
      this.StartACQEdit.Enabled = false;
      this.StartACQEdit.ForeColor = System.Drawing.Color.White;
      this.StartACQEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.StartACQEdit.Location = new System.Drawing.Point(79, 45);
      this.StartACQEdit.Name = "StartACQEdit";
      this.StartACQEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.StartACQEdit.Size = new System.Drawing.Size(48, 26);
      this.StartACQEdit.TabIndex = 6;
      this.StartACQEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.StartACQEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.StartACQEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnDelayACQEditAfterChangeValue);
      //
      // ivF1FPRHF1AD
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.groupBox5);
      this.Controls.Add(this.groupBox4);
      this.Controls.Add(this.groupBox2);
      this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
      this.Name = "ivF1FPRHF1AD";
      this.Size = new System.Drawing.Size(847, 269);
      this.groupBox3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ASCANDecimationEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ACQCompressSwitch)).EndInit();
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.PostRectSmoothingLevelEdit)).EndInit();
      this.groupBox5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.KnobADFrequencyPreescaler)).EndInit();
      this.groupBox4.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateThresholdEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateFieldEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateDelayEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateEnableSwitch)).EndInit();
      this.groupBox2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.PostTriggerEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.FieldACQEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.StartACQEdit)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Label label18;
    private NationalInstruments.UI.WindowsForms.NumericEdit ASCANDecimationEdit;
    private NationalInstruments.UI.WindowsForms.Switch ACQCompressSwitch;
    private System.Windows.Forms.GroupBox groupBox1;
    private NationalInstruments.UI.WindowsForms.NumericEdit PostRectSmoothingLevelEdit;
    private System.Windows.Forms.Label PostRectSmoothLabel;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox FrequencyComboBox;
    private NationalInstruments.UI.WindowsForms.Knob KnobADFrequencyPreescaler;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.Label LabelUnit5;
    private System.Windows.Forms.Label LabelUnit4;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.ComboBox InterfaceGatePolarityComboBox;
    private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceGateThresholdEdit;
    private System.Windows.Forms.Label label15;
    private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceGateFieldEdit;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceGateDelayEdit;
    private NationalInstruments.UI.WindowsForms.Switch InterfaceGateEnableSwitch;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label LabelUnit3;
    private System.Windows.Forms.Label LabelUnit2;
    private System.Windows.Forms.Label LabelUnitPosttrigger;
    private NationalInstruments.UI.WindowsForms.NumericEdit PostTriggerEdit;
    private NationalInstruments.UI.WindowsForms.NumericEdit FieldACQEdit;
    private System.Windows.Forms.Label labelPosttrigger;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label11;
    private NationalInstruments.UI.WindowsForms.NumericEdit StartACQEdit;
    private System.Windows.Forms.ComboBox SignalTypeComboBox;
  }
}
