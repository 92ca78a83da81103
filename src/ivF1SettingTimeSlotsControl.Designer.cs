namespace ivF1
{
    partial class ivF1SettingTimeSlotsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1SettingTimeSlotsControl));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.SettingsTrueDBGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.DigitalWaveformSettings = new NationalInstruments.UI.WindowsForms.DigitalWaveformGraph();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsTrueDBGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalWaveformSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(537, 405);
            this.splitContainer2.SplitterDistance = 394;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 2;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.SettingsTrueDBGrid);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.DigitalWaveformSettings);
            this.splitContainer3.Size = new System.Drawing.Size(537, 405);
            this.splitContainer3.SplitterDistance = 198;
            this.splitContainer3.SplitterWidth = 1;
            this.splitContainer3.TabIndex = 1;
            // 
            // SettingsTrueDBGrid
            // 
            this.SettingsTrueDBGrid.AllowColMove = false;
            this.SettingsTrueDBGrid.AllowColSelect = false;
            this.SettingsTrueDBGrid.AllowFilter = false;
            this.SettingsTrueDBGrid.AllowSort = false;
            this.SettingsTrueDBGrid.AllowUpdate = false;
            this.SettingsTrueDBGrid.AllowUpdateOnBlur = false;
            this.SettingsTrueDBGrid.AlternatingRows = true;
            this.SettingsTrueDBGrid.Caption = "Settings";
            this.SettingsTrueDBGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsTrueDBGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.SettingsTrueDBGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("SettingsTrueDBGrid.Images"))));
            this.SettingsTrueDBGrid.Location = new System.Drawing.Point(0, 0);
            this.SettingsTrueDBGrid.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRowRaiseCell;
            this.SettingsTrueDBGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.SettingsTrueDBGrid.Name = "SettingsTrueDBGrid";
            this.SettingsTrueDBGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.SettingsTrueDBGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.SettingsTrueDBGrid.PreviewInfo.ZoomFactor = 75D;
            this.SettingsTrueDBGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("SettingsTrueDBGrid.PrintInfo.PageSettings")));
            this.SettingsTrueDBGrid.Size = new System.Drawing.Size(533, 194);
            this.SettingsTrueDBGrid.TabIndex = 0;
            this.SettingsTrueDBGrid.Text = "Settings";
            this.SettingsTrueDBGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Black;
            this.SettingsTrueDBGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnSettingsTrueDBGridAfterColEdit);
            this.SettingsTrueDBGrid.SelChange += new C1.Win.C1TrueDBGrid.CancelEventHandler(this.OnSettingsTrueDBGridSelChange);
            this.SettingsTrueDBGrid.RowColChange += new C1.Win.C1TrueDBGrid.RowColChangeEventHandler(this.OnSettingsTrueDBGridRowColChange);
            this.SettingsTrueDBGrid.PropBag = resources.GetString("SettingsTrueDBGrid.PropBag");
            // 
            // DigitalWaveformSettings
            // 
            this.DigitalWaveformSettings.Border = NationalInstruments.UI.Border.None;
            this.DigitalWaveformSettings.Caption = "Settings & Time Slots";
            this.DigitalWaveformSettings.CaptionVisible = false;
            this.DigitalWaveformSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DigitalWaveformSettings.ForeColor = System.Drawing.Color.White;
            this.DigitalWaveformSettings.GroupLineColor = System.Drawing.Color.White;
            this.DigitalWaveformSettings.GroupNodeColor = System.Drawing.Color.White;
            this.DigitalWaveformSettings.Location = new System.Drawing.Point(0, 0);
            this.DigitalWaveformSettings.Name = "DigitalWaveformSettings";
            this.DigitalWaveformSettings.PlotAreaBorder = NationalInstruments.UI.Border.None;
            this.DigitalWaveformSettings.Size = new System.Drawing.Size(533, 202);
            this.DigitalWaveformSettings.TabIndex = 0;
            this.DigitalWaveformSettings.VerticalScrollMode = NationalInstruments.UI.ScrollMode.Always;
            this.DigitalWaveformSettings.XAxis.DisplayMode = NationalInstruments.UI.DigitalAxisDisplayMode.Time;
            this.DigitalWaveformSettings.XAxis.MajorDivisions.GridVisible = false;
            this.DigitalWaveformSettings.XAxis.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.DateTime, "s.ffff");
            this.DigitalWaveformSettings.YAxis.MajorGridColor = System.Drawing.Color.White;
            this.DigitalWaveformSettings.YAxis.MinorGridColor = System.Drawing.Color.Silver;
            this.DigitalWaveformSettings.ZoomAnimation = false;
            // 
            // ivF1SettingTimeSlotsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.splitContainer2);
            this.Name = "ivF1SettingTimeSlotsControl";
            this.Size = new System.Drawing.Size(537, 405);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SettingsTrueDBGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalWaveformSettings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid SettingsTrueDBGrid;
        private NationalInstruments.UI.WindowsForms.DigitalWaveformGraph DigitalWaveformSettings;
    }
}
