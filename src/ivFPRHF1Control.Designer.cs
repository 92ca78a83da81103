namespace ivF1
{
    partial class ivFPRHF1Control
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && !this.InputsGrid.IsDisposed) 
                this.InputsGrid.Dispose();
            if (disposing && !this.GateAlarmsGrid.IsDisposed)
                this.GateAlarmsGrid.Dispose();
            base.Dispose(disposing);
        }

        #region Código generado por el diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivFPRHF1Control));
            this.InputsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.PulserEnergyComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.PulserVoltageOffLed = new NationalInstruments.UI.WindowsForms.Led();
            this.label1 = new System.Windows.Forms.Label();
            this.TXOnLed = new NationalInstruments.UI.WindowsForms.Led();
            this.label10 = new System.Windows.Forms.Label();
            this.TabImageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TabPagePI = new System.Windows.Forms.TabPage();
            this.TabPageAlarms = new System.Windows.Forms.TabPage();
            this.GateAlarmsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.TabPagePI.SuspendLayout();
            this.TabPageAlarms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).BeginInit();
            this.SuspendLayout();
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
            this.InputsGrid.Location = new System.Drawing.Point(3, 4);
            this.InputsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.InputsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.InputsGrid.Name = "InputsGrid";
            this.InputsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.InputsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.InputsGrid.PreviewInfo.ZoomFactor = 75;
            this.InputsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("InputsGrid.PrintInfo.PageSettings")));
            this.InputsGrid.RecordSelectors = false;
            this.InputsGrid.RowHeight = 15;
            this.InputsGrid.Size = new System.Drawing.Size(392, 153);
            this.InputsGrid.TabIndex = 1;
            this.InputsGrid.Text = "FPRHF1 Inputs";
            this.InputsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2007Blue;
            this.InputsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.InputsGrid_AfterColEdit);
            this.InputsGrid.PropBag = resources.GetString("InputsGrid.PropBag");
            // 
            // PulserEnergyComboBox
            // 
            this.PulserEnergyComboBox.BackColor = System.Drawing.Color.Black;
            this.PulserEnergyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PulserEnergyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PulserEnergyComboBox.ForeColor = System.Drawing.Color.White;
            this.PulserEnergyComboBox.FormattingEnabled = true;
            this.PulserEnergyComboBox.Items.AddRange(new object[] {
            "Low",
            "High"});
            this.PulserEnergyComboBox.Location = new System.Drawing.Point(113, 23);
            this.PulserEnergyComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.PulserEnergyComboBox.Name = "PulserEnergyComboBox";
            this.PulserEnergyComboBox.Size = new System.Drawing.Size(101, 24);
            this.PulserEnergyComboBox.TabIndex = 24;
            this.PulserEnergyComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnPulserEnergyComboBoxSelectionChangeCommitted);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(312, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 25);
            this.label2.TabIndex = 22;
            this.label2.Text = "TX";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PulserVoltageOffLed
            // 
            this.PulserVoltageOffLed.Caption = "V";
            this.PulserVoltageOffLed.CaptionBackColor = System.Drawing.Color.Black;
            this.PulserVoltageOffLed.CaptionForeColor = System.Drawing.Color.Lime;
            this.PulserVoltageOffLed.CaptionPosition = NationalInstruments.UI.CaptionPosition.Right;
            this.PulserVoltageOffLed.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Down;
            this.PulserVoltageOffLed.CaptionVisible = false;
            this.PulserVoltageOffLed.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
            this.PulserVoltageOffLed.Location = new System.Drawing.Point(267, 16);
            this.PulserVoltageOffLed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.PulserVoltageOffLed.Name = "PulserVoltageOffLed";
            this.PulserVoltageOffLed.OffColor = System.Drawing.Color.Black;
            this.PulserVoltageOffLed.OnColor = System.Drawing.Color.YellowGreen;
            this.PulserVoltageOffLed.Size = new System.Drawing.Size(37, 39);
            this.PulserVoltageOffLed.TabIndex = 19;
            this.PulserVoltageOffLed.Value = true;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(232, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 25);
            this.label1.TabIndex = 21;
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
            this.TXOnLed.Location = new System.Drawing.Point(347, 17);
            this.TXOnLed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TXOnLed.Name = "TXOnLed";
            this.TXOnLed.OffColor = System.Drawing.Color.Black;
            this.TXOnLed.OnColor = System.Drawing.Color.YellowGreen;
            this.TXOnLed.Size = new System.Drawing.Size(37, 39);
            this.TXOnLed.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(12, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 25);
            this.label10.TabIndex = 7;
            this.label10.Text = "Pulser Energy";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.groupBox1.Controls.Add(this.PulserEnergyComboBox);
            this.groupBox1.Controls.Add(this.TXOnLed);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.PulserVoltageOffLed);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(408, 66);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.TabPagePI);
            this.tabControl1.Controls.Add(this.TabPageAlarms);
            this.tabControl1.HotTrack = true;
            this.tabControl1.ImageList = this.TabImageList;
            this.tabControl1.Location = new System.Drawing.Point(5, 80);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(406, 193);
            this.tabControl1.TabIndex = 4;
            // 
            // TabPagePI
            // 
            this.TabPagePI.BackColor = System.Drawing.Color.DimGray;
            this.TabPagePI.Controls.Add(this.InputsGrid);
            this.TabPagePI.ImageIndex = 1;
            this.TabPagePI.Location = new System.Drawing.Point(4, 28);
            this.TabPagePI.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabPagePI.Name = "TabPagePI";
            this.TabPagePI.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabPagePI.Size = new System.Drawing.Size(398, 161);
            this.TabPagePI.TabIndex = 0;
            this.TabPagePI.Text = "P. Inputs";
            this.TabPagePI.UseVisualStyleBackColor = true;
            // 
            // TabPageAlarms
            // 
            this.TabPageAlarms.BackColor = System.Drawing.Color.DimGray;
            this.TabPageAlarms.Controls.Add(this.GateAlarmsGrid);
            this.TabPageAlarms.ImageIndex = 2;
            this.TabPageAlarms.Location = new System.Drawing.Point(4, 28);
            this.TabPageAlarms.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabPageAlarms.Name = "TabPageAlarms";
            this.TabPageAlarms.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabPageAlarms.Size = new System.Drawing.Size(398, 161);
            this.TabPageAlarms.TabIndex = 1;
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
            this.GateAlarmsGrid.Location = new System.Drawing.Point(3, 4);
            this.GateAlarmsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GateAlarmsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.GateAlarmsGrid.Name = "GateAlarmsGrid";
            this.GateAlarmsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.GateAlarmsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.GateAlarmsGrid.PreviewInfo.ZoomFactor = 75;
            this.GateAlarmsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GateAlarmsGrid.PrintInfo.PageSettings")));
            this.GateAlarmsGrid.RowHeight = 15;
            this.GateAlarmsGrid.Size = new System.Drawing.Size(392, 153);
            this.GateAlarmsGrid.TabIndex = 1;
            this.GateAlarmsGrid.Text = "c1TrueDBGrid1";
            this.GateAlarmsGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2007Blue;
            this.GateAlarmsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGateAlarmsGridAfterColEdit);
            this.GateAlarmsGrid.PropBag = resources.GetString("GateAlarmsGrid.PropBag");
            // 
            // ivFPRHF1Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivFPRHF1Control";
            this.Size = new System.Drawing.Size(416, 281);
            ((System.ComponentModel.ISupportInitialize)(this.InputsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulserVoltageOffLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TXOnLed)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.TabPagePI.ResumeLayout(false);
            this.TabPageAlarms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GateAlarmsGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1TrueDBGrid.C1TrueDBGrid InputsGrid;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private NationalInstruments.UI.WindowsForms.Led PulserVoltageOffLed;
        private System.Windows.Forms.Label label1;
        private NationalInstruments.UI.WindowsForms.Led TXOnLed;
        private System.Windows.Forms.ComboBox PulserEnergyComboBox;
        private System.Windows.Forms.ImageList TabImageList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TabPagePI;
        private System.Windows.Forms.TabPage TabPageAlarms;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid GateAlarmsGrid;

    }
}
