namespace ivF1
{
    partial class ivF1FPA128MAD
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ACQ8BitsModeSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.label18 = new System.Windows.Forms.Label();
            this.ASCANDecimationEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.SignalTypeComboBox = new System.Windows.Forms.ComboBox();
            this.ACQCompressSwitch = new NationalInstruments.UI.WindowsForms.Switch();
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
            this.FieldACQEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.StartACQEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PostRectSmoothingLevelEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.PostRectSmoothLabel = new System.Windows.Forms.Label();
            this.LogarithmicSmoothingSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.SignalInversionSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ACQ8BitsModeSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ASCANDecimationEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ACQCompressSwitch)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KnobADFrequencyPreescaler)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateThresholdEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateFieldEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateDelayEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateEnableSwitch)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FieldACQEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartACQEdit)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PostRectSmoothingLevelEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogarithmicSmoothingSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignalInversionSwitch)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.Color.Transparent;
            this.groupBox6.Controls.Add(this.ACQ8BitsModeSwitch);
            this.groupBox6.ForeColor = System.Drawing.Color.White;
            this.groupBox6.Location = new System.Drawing.Point(527, 4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(110, 93);
            this.groupBox6.TabIndex = 16;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Data resolution";
            // 
            // ACQ8BitsModeSwitch
            // 
            this.ACQ8BitsModeSwitch.Caption = "16 Bit";
            this.ACQ8BitsModeSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ACQ8BitsModeSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.ACQ8BitsModeSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Bottom;
            this.ACQ8BitsModeSwitch.Enabled = false;
            this.ACQ8BitsModeSwitch.Location = new System.Drawing.Point(11, 19);
            this.ACQ8BitsModeSwitch.Name = "ACQ8BitsModeSwitch";
            this.ACQ8BitsModeSwitch.OffColor = System.Drawing.Color.Black;
            this.ACQ8BitsModeSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.ACQ8BitsModeSwitch.Size = new System.Drawing.Size(88, 68);
            this.ACQ8BitsModeSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.ACQ8BitsModeSwitch.TabIndex = 0;
            this.ACQ8BitsModeSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnACQ8BitsModeSwitchStateChanged);
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(100, 31);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(44, 20);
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
            this.ASCANDecimationEdit.Location = new System.Drawing.Point(150, 31);
            this.ASCANDecimationEdit.Name = "ASCANDecimationEdit";
            this.ASCANDecimationEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.ASCANDecimationEdit.Range = new NationalInstruments.UI.Range(1D, 64D);
            this.ASCANDecimationEdit.Size = new System.Drawing.Size(39, 26);
            this.ASCANDecimationEdit.TabIndex = 20;
            this.ASCANDecimationEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ASCANDecimationEdit.Value = 1D;
            this.ASCANDecimationEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnASCANDecimationEditAfterChangeValue);
            // 
            // SignalTypeComboBox
            // 
            this.SignalTypeComboBox.BackColor = System.Drawing.Color.Black;
            this.SignalTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SignalTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SignalTypeComboBox.ForeColor = System.Drawing.Color.White;
            this.SignalTypeComboBox.Items.AddRange(new object[] {
            "RF",
            "TRUE ENVELOPE",
            "RECTIFIED FULL WAVE",
            "RECTIFIED POSITIVE WAVE",
            "RECTIFIED NEGATIVE WAVE",
            "LOGARITHMIC FULL WAVE",
            "LOGARITHMIC TRUE ENVELOPE"});
            this.SignalTypeComboBox.Location = new System.Drawing.Point(7, 19);
            this.SignalTypeComboBox.Name = "SignalTypeComboBox";
            this.SignalTypeComboBox.Size = new System.Drawing.Size(201, 24);
            this.SignalTypeComboBox.TabIndex = 17;
            this.SignalTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnSignalTypeComboBoxSelectionChangeCommitted);
            // 
            // ACQCompressSwitch
            // 
            this.ACQCompressSwitch.Caption = "Compress";
            this.ACQCompressSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ACQCompressSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.ACQCompressSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Bottom;
            this.ACQCompressSwitch.Enabled = false;
            this.ACQCompressSwitch.ForeColor = System.Drawing.Color.White;
            this.ACQCompressSwitch.Location = new System.Drawing.Point(6, 19);
            this.ACQCompressSwitch.Name = "ACQCompressSwitch";
            this.ACQCompressSwitch.OffColor = System.Drawing.Color.Black;
            this.ACQCompressSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.ACQCompressSwitch.Size = new System.Drawing.Size(88, 68);
            this.ACQCompressSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.ACQCompressSwitch.TabIndex = 1;
            this.ACQCompressSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnACQCompressSwitchStateChanged);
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
            this.groupBox5.Size = new System.Drawing.Size(207, 257);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Sampling Frequency";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(6, 226);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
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
            "125.0",
            "62.5",
            "42.6",
            "31.2",
            "25.0",
            "20.8",
            "17.8",
            "15.2",
            "13.8",
            "12.5",
            "11.3",
            "10.4",
            "9.6",
            "8.9 ",
            "8.3",
            "7.8"});
            this.FrequencyComboBox.Location = new System.Drawing.Point(111, 225);
            this.FrequencyComboBox.Name = "FrequencyComboBox";
            this.FrequencyComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FrequencyComboBox.Size = new System.Drawing.Size(90, 24);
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
            this.KnobADFrequencyPreescaler.Location = new System.Drawing.Point(9, 19);
            this.KnobADFrequencyPreescaler.MajorDivisions.Interval = 1D;
            this.KnobADFrequencyPreescaler.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobADFrequencyPreescaler.Name = "KnobADFrequencyPreescaler";
            this.KnobADFrequencyPreescaler.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.KnobADFrequencyPreescaler.PointerColor = System.Drawing.Color.Red;
            this.KnobADFrequencyPreescaler.Range = new NationalInstruments.UI.Range(1D, 16D);
            this.KnobADFrequencyPreescaler.ScaleBaseLineVisible = true;
            this.KnobADFrequencyPreescaler.Size = new System.Drawing.Size(191, 199);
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
            this.groupBox4.Location = new System.Drawing.Point(527, 103);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(330, 157);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Interface Gate";
            // 
            // LabelUnit5
            // 
            this.LabelUnit5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelUnit5.ForeColor = System.Drawing.Color.White;
            this.LabelUnit5.Location = new System.Drawing.Point(218, 54);
            this.LabelUnit5.Name = "LabelUnit5";
            this.LabelUnit5.Size = new System.Drawing.Size(106, 20);
            this.LabelUnit5.TabIndex = 18;
            this.LabelUnit5.Text = "samples";
            this.LabelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelUnit4
            // 
            this.LabelUnit4.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelUnit4.ForeColor = System.Drawing.Color.White;
            this.LabelUnit4.Location = new System.Drawing.Point(218, 26);
            this.LabelUnit4.Name = "LabelUnit4";
            this.LabelUnit4.Size = new System.Drawing.Size(106, 20);
            this.LabelUnit4.TabIndex = 17;
            this.LabelUnit4.Text = "samples";
            this.LabelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(93, 113);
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
            this.InterfaceGatePolarityComboBox.Location = new System.Drawing.Point(158, 113);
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
            this.InterfaceGateThresholdEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 \'%\'");
            this.InterfaceGateThresholdEdit.Location = new System.Drawing.Point(158, 83);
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
            this.label15.Location = new System.Drawing.Point(93, 84);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(67, 20);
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
            this.InterfaceGateFieldEdit.Location = new System.Drawing.Point(158, 54);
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
            this.label14.Location = new System.Drawing.Point(93, 26);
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
            this.InterfaceGateDelayEdit.Location = new System.Drawing.Point(158, 25);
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
            this.InterfaceGateEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Bottom;
            this.InterfaceGateEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
            this.InterfaceGateEnableSwitch.Enabled = false;
            this.InterfaceGateEnableSwitch.Location = new System.Drawing.Point(4, 19);
            this.InterfaceGateEnableSwitch.Name = "InterfaceGateEnableSwitch";
            this.InterfaceGateEnableSwitch.OffColor = System.Drawing.Color.Black;
            this.InterfaceGateEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.InterfaceGateEnableSwitch.Size = new System.Drawing.Size(88, 68);
            this.InterfaceGateEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.InterfaceGateEnableSwitch.TabIndex = 0;
            this.InterfaceGateEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnInterfaceGateEnableSwitchStateChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.LabelUnit3);
            this.groupBox2.Controls.Add(this.LabelUnit2);
            this.groupBox2.Controls.Add(this.FieldACQEdit);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.StartACQEdit);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(216, 156);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(305, 104);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Field";
            // 
            // LabelUnit3
            // 
            this.LabelUnit3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelUnit3.ForeColor = System.Drawing.Color.White;
            this.LabelUnit3.Location = new System.Drawing.Point(167, 60);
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
            this.LabelUnit2.Location = new System.Drawing.Point(167, 31);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(124, 20);
            this.LabelUnit2.TabIndex = 10;
            this.LabelUnit2.Text = "samples";
            this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FieldACQEdit
            // 
            this.FieldACQEdit.BackColor = System.Drawing.Color.Black;
            this.FieldACQEdit.Enabled = false;
            this.FieldACQEdit.ForeColor = System.Drawing.Color.White;
            this.FieldACQEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.FieldACQEdit.Location = new System.Drawing.Point(85, 58);
            this.FieldACQEdit.Name = "FieldACQEdit";
            this.FieldACQEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.FieldACQEdit.Size = new System.Drawing.Size(74, 26);
            this.FieldACQEdit.TabIndex = 8;
            this.FieldACQEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FieldACQEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.FieldACQEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFieldACQEditAfterChangeValue);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(8, 60);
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
            this.label11.Location = new System.Drawing.Point(8, 31);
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
            this.StartACQEdit.Location = new System.Drawing.Point(85, 29);
            this.StartACQEdit.Name = "StartACQEdit";
            this.StartACQEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.StartACQEdit.Size = new System.Drawing.Size(74, 26);
            this.StartACQEdit.TabIndex = 6;
            this.StartACQEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.StartACQEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.StartACQEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnDelayACQEditAfterChangeValue);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.PostRectSmoothingLevelEdit);
            this.groupBox1.Controls.Add(this.PostRectSmoothLabel);
            this.groupBox1.Controls.Add(this.LogarithmicSmoothingSwitch);
            this.groupBox1.Controls.Add(this.SignalInversionSwitch);
            this.groupBox1.Controls.Add(this.SignalTypeComboBox);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(216, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(305, 146);
            this.groupBox1.TabIndex = 17;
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
            this.PostRectSmoothingLevelEdit.Location = new System.Drawing.Point(149, 114);
            this.PostRectSmoothingLevelEdit.Name = "PostRectSmoothingLevelEdit";
            this.PostRectSmoothingLevelEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PostRectSmoothingLevelEdit.Range = new NationalInstruments.UI.Range(1D, 10D);
            this.PostRectSmoothingLevelEdit.Size = new System.Drawing.Size(93, 26);
            this.PostRectSmoothingLevelEdit.TabIndex = 21;
            this.PostRectSmoothingLevelEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PostRectSmoothingLevelEdit.Value = 1D;
            this.PostRectSmoothingLevelEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PostRectSmoothingLevelAfterChangeValue);
            // 
            // PostRectSmoothLabel
            // 
            this.PostRectSmoothLabel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.PostRectSmoothLabel.ForeColor = System.Drawing.Color.White;
            this.PostRectSmoothLabel.Location = new System.Drawing.Point(11, 118);
            this.PostRectSmoothLabel.Name = "PostRectSmoothLabel";
            this.PostRectSmoothLabel.Size = new System.Drawing.Size(136, 20);
            this.PostRectSmoothLabel.TabIndex = 20;
            this.PostRectSmoothLabel.Text = "Post Rectifier Smooth";
            this.PostRectSmoothLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LogarithmicSmoothingSwitch
            // 
            this.LogarithmicSmoothingSwitch.Caption = "Smoothing";
            this.LogarithmicSmoothingSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LogarithmicSmoothingSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.LogarithmicSmoothingSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Bottom;
            this.LogarithmicSmoothingSwitch.Enabled = false;
            this.LogarithmicSmoothingSwitch.Location = new System.Drawing.Point(120, 43);
            this.LogarithmicSmoothingSwitch.Name = "LogarithmicSmoothingSwitch";
            this.LogarithmicSmoothingSwitch.OffColor = System.Drawing.Color.Black;
            this.LogarithmicSmoothingSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.LogarithmicSmoothingSwitch.Size = new System.Drawing.Size(88, 68);
            this.LogarithmicSmoothingSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.LogarithmicSmoothingSwitch.TabIndex = 19;
            this.LogarithmicSmoothingSwitch.Visible = false;
            this.LogarithmicSmoothingSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnLogarithmicSmoothingSwitchStateChanged);
            // 
            // SignalInversionSwitch
            // 
            this.SignalInversionSwitch.Caption = "Inversion";
            this.SignalInversionSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.SignalInversionSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.SignalInversionSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Bottom;
            this.SignalInversionSwitch.Enabled = false;
            this.SignalInversionSwitch.Location = new System.Drawing.Point(6, 43);
            this.SignalInversionSwitch.Name = "SignalInversionSwitch";
            this.SignalInversionSwitch.OffColor = System.Drawing.Color.Black;
            this.SignalInversionSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.SignalInversionSwitch.Size = new System.Drawing.Size(88, 68);
            this.SignalInversionSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.SignalInversionSwitch.TabIndex = 18;
            this.SignalInversionSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnSignalInversionSwitchStateChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.ASCANDecimationEdit);
            this.groupBox3.Controls.Add(this.ACQCompressSwitch);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(643, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(214, 93);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Data compression";
            // 
            // ivF1FPA128MAD
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FPA128MAD";
            this.Size = new System.Drawing.Size(860, 268);
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ACQ8BitsModeSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ASCANDecimationEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ACQCompressSwitch)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KnobADFrequencyPreescaler)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateThresholdEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateFieldEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateDelayEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceGateEnableSwitch)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FieldACQEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartACQEdit)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PostRectSmoothingLevelEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogarithmicSmoothingSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignalInversionSwitch)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label18;
        private NationalInstruments.UI.WindowsForms.NumericEdit ASCANDecimationEdit;
        private System.Windows.Forms.ComboBox SignalTypeComboBox;
        private NationalInstruments.UI.WindowsForms.Switch ACQCompressSwitch;
        private NationalInstruments.UI.WindowsForms.Switch ACQ8BitsModeSwitch;
        private System.Windows.Forms.GroupBox groupBox5;
        private NationalInstruments.UI.WindowsForms.Knob KnobADFrequencyPreescaler;
        private System.Windows.Forms.GroupBox groupBox4;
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
        private NationalInstruments.UI.WindowsForms.NumericEdit FieldACQEdit;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private NationalInstruments.UI.WindowsForms.NumericEdit StartACQEdit;
        private System.Windows.Forms.ComboBox FrequencyComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LabelUnit3;
        private System.Windows.Forms.Label LabelUnit2;
        private System.Windows.Forms.Label LabelUnit5;
        private System.Windows.Forms.Label LabelUnit4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private NationalInstruments.UI.WindowsForms.NumericEdit PostRectSmoothingLevelEdit;
        private System.Windows.Forms.Label PostRectSmoothLabel;
        private NationalInstruments.UI.WindowsForms.Switch LogarithmicSmoothingSwitch;
        private NationalInstruments.UI.WindowsForms.Switch SignalInversionSwitch;
    }
}
