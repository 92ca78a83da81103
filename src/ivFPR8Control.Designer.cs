namespace ivF1
{
    partial class ivFPR8Control
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivFPR8Control));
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TabPageTR = new System.Windows.Forms.TabPage();
            this.ivFPR8ChannelControl1 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl2 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl3 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl4 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl5 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl6 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl7 = new ivFPR8ChannelControl();
            this.ivFPR8ChannelControl8 = new ivFPR8ChannelControl();
            this.tabPagePI = new System.Windows.Forms.TabPage();
            this.InputsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.TabPageAlarms = new System.Windows.Forms.TabPage();
            this.GateAlarmsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.TabImageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NearFieldSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageEdit)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.TabPageTR.SuspendLayout();
            this.tabPagePI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).BeginInit();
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
            this.PulserVoltageOffLed.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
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
            this.PulserVoltageEdit.CoercionInterval = 5D;
            this.PulserVoltageEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.PulserVoltageEdit.Enabled = false;
            this.PulserVoltageEdit.ForeColor = System.Drawing.Color.White;
            this.PulserVoltageEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 V");
            this.PulserVoltageEdit.Location = new System.Drawing.Point(106, 16);
            this.PulserVoltageEdit.Name = "PulserVoltageEdit";
            this.PulserVoltageEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PulserVoltageEdit.Range = new NationalInstruments.UI.Range(100D, 300D);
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
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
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
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl1);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl2);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl3);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl4);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl5);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl6);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl7);
            this.TabPageTR.Controls.Add(this.ivFPR8ChannelControl8);
            this.TabPageTR.ImageIndex = 0;
            this.TabPageTR.Location = new System.Drawing.Point(4, 26);
            this.TabPageTR.Margin = new System.Windows.Forms.Padding(0);
            this.TabPageTR.Name = "TabPageTR";
            this.TabPageTR.Size = new System.Drawing.Size(487, 118);
            this.TabPageTR.TabIndex = 0;
            this.TabPageTR.Text = "T/R";
            this.TabPageTR.ToolTipText = "T/R";
            this.TabPageTR.UseVisualStyleBackColor = true;
            // 
            // ivFPR8ChannelControl1
            // 
            this.ivFPR8ChannelControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl1.Location = new System.Drawing.Point(52, 3);
            this.ivFPR8ChannelControl1.Name = "ivFPR8ChannelControl1";
            this.ivFPR8ChannelControl1.ProbeHolder = null;
            this.ivFPR8ChannelControl1.ProbeRX = null;
            this.ivFPR8ChannelControl1.ProbeTX = null;
            this.ivFPR8ChannelControl1.Single = false;
            this.ivFPR8ChannelControl1.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl1.TabIndex = 0;
            // 
            // ivFPR8ChannelControl2
            // 
            this.ivFPR8ChannelControl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl2.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl2.Location = new System.Drawing.Point(106, 3);
            this.ivFPR8ChannelControl2.Name = "ivFPR8ChannelControl2";
            this.ivFPR8ChannelControl2.ProbeHolder = null;
            this.ivFPR8ChannelControl2.ProbeRX = null;
            this.ivFPR8ChannelControl2.ProbeTX = null;
            this.ivFPR8ChannelControl2.Single = false;
            this.ivFPR8ChannelControl2.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl2.TabIndex = 1;
            // 
            // ivFPR8ChannelControl3
            // 
            this.ivFPR8ChannelControl3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl3.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl3.Location = new System.Drawing.Point(160, 3);
            this.ivFPR8ChannelControl3.Name = "ivFPR8ChannelControl3";
            this.ivFPR8ChannelControl3.ProbeHolder = null;
            this.ivFPR8ChannelControl3.ProbeRX = null;
            this.ivFPR8ChannelControl3.ProbeTX = null;
            this.ivFPR8ChannelControl3.Single = false;
            this.ivFPR8ChannelControl3.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl3.TabIndex = 2;
            // 
            // ivFPR8ChannelControl4
            // 
            this.ivFPR8ChannelControl4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl4.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl4.Location = new System.Drawing.Point(214, 3);
            this.ivFPR8ChannelControl4.Name = "ivFPR8ChannelControl4";
            this.ivFPR8ChannelControl4.ProbeHolder = null;
            this.ivFPR8ChannelControl4.ProbeRX = null;
            this.ivFPR8ChannelControl4.ProbeTX = null;
            this.ivFPR8ChannelControl4.Single = false;
            this.ivFPR8ChannelControl4.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl4.TabIndex = 3;
            // 
            // ivFPR8ChannelControl5
            // 
            this.ivFPR8ChannelControl5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl5.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl5.Location = new System.Drawing.Point(268, 3);
            this.ivFPR8ChannelControl5.Name = "ivFPR8ChannelControl5";
            this.ivFPR8ChannelControl5.ProbeHolder = null;
            this.ivFPR8ChannelControl5.ProbeRX = null;
            this.ivFPR8ChannelControl5.ProbeTX = null;
            this.ivFPR8ChannelControl5.Single = false;
            this.ivFPR8ChannelControl5.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl5.TabIndex = 4;
            // 
            // ivFPR8ChannelControl6
            // 
            this.ivFPR8ChannelControl6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl6.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl6.Location = new System.Drawing.Point(322, 3);
            this.ivFPR8ChannelControl6.Name = "ivFPR8ChannelControl6";
            this.ivFPR8ChannelControl6.ProbeHolder = null;
            this.ivFPR8ChannelControl6.ProbeRX = null;
            this.ivFPR8ChannelControl6.ProbeTX = null;
            this.ivFPR8ChannelControl6.Single = false;
            this.ivFPR8ChannelControl6.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl6.TabIndex = 5;
            // 
            // ivFPR8ChannelControl7
            // 
            this.ivFPR8ChannelControl7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl7.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl7.Location = new System.Drawing.Point(376, 3);
            this.ivFPR8ChannelControl7.Name = "ivFPR8ChannelControl7";
            this.ivFPR8ChannelControl7.ProbeHolder = null;
            this.ivFPR8ChannelControl7.ProbeRX = null;
            this.ivFPR8ChannelControl7.ProbeTX = null;
            this.ivFPR8ChannelControl7.Single = false;
            this.ivFPR8ChannelControl7.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl7.TabIndex = 6;
            // 
            // ivFPR8ChannelControl8
            // 
            this.ivFPR8ChannelControl8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivFPR8ChannelControl8.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivFPR8ChannelControl8.Location = new System.Drawing.Point(430, 3);
            this.ivFPR8ChannelControl8.Name = "ivFPR8ChannelControl8";
            this.ivFPR8ChannelControl8.ProbeHolder = null;
            this.ivFPR8ChannelControl8.ProbeRX = null;
            this.ivFPR8ChannelControl8.ProbeTX = null;
            this.ivFPR8ChannelControl8.Single = false;
            this.ivFPR8ChannelControl8.Size = new System.Drawing.Size(54, 106);
            this.ivFPR8ChannelControl8.TabIndex = 7;
            // 
            // tabPagePI
            // 
            this.tabPagePI.Controls.Add(this.InputsGrid);
            this.tabPagePI.ImageIndex = 1;
            this.tabPagePI.Location = new System.Drawing.Point(4, 26);
            this.tabPagePI.Margin = new System.Windows.Forms.Padding(0);
            this.tabPagePI.Name = "tabPagePI";
            this.tabPagePI.Size = new System.Drawing.Size(487, 118);
            this.tabPagePI.TabIndex = 1;
            this.tabPagePI.Text = "P. Inputs";
            this.tabPagePI.UseVisualStyleBackColor = true;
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
            this.InputsGrid.Text = "FPR8 Inputs";
            this.InputsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Black;
            this.InputsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.InputsGrid_AfterColEdit);
            this.InputsGrid.FetchCellStyle += new C1.Win.C1TrueDBGrid.FetchCellStyleEventHandler(this.InputsGrid__FetchCellStyle);
            this.InputsGrid.PropBag = resources.GetString("InputsGrid.PropBag");
            // 
            // TabPageAlarms
            // 
            this.TabPageAlarms.Controls.Add(this.GateAlarmsGrid);
            this.TabPageAlarms.ImageIndex = 2;
            this.TabPageAlarms.Location = new System.Drawing.Point(4, 26);
            this.TabPageAlarms.Margin = new System.Windows.Forms.Padding(0);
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
            // ivFPR8Control
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivFPR8Control";
            this.Size = new System.Drawing.Size(506, 212);
            ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NearFieldSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageEdit)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.TabPageTR.ResumeLayout(false);
            this.TabPageTR.PerformLayout();
            this.tabPagePI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).EndInit();
            this.TabPageAlarms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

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
        private ivFPR8ChannelControl ivFPR8ChannelControl8;
        private ivFPR8ChannelControl ivFPR8ChannelControl7;
        private ivFPR8ChannelControl ivFPR8ChannelControl6;
        private ivFPR8ChannelControl ivFPR8ChannelControl5;
        private ivFPR8ChannelControl ivFPR8ChannelControl4;
        private ivFPR8ChannelControl ivFPR8ChannelControl3;
        private ivFPR8ChannelControl ivFPR8ChannelControl2;
        private ivFPR8ChannelControl ivFPR8ChannelControl1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TabPageTR;
        private System.Windows.Forms.TabPage tabPagePI;
        private System.Windows.Forms.TabPage TabPageAlarms;
        private System.Windows.Forms.ImageList TabImageList;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid GateAlarmsGrid;
        private System.Windows.Forms.GroupBox groupBox1;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid InputsGrid;
    }
}
