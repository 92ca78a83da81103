namespace ivF1
{
    partial class ivF1ArrayChannelCalibration
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.FocalLawTabPage = new System.Windows.Forms.TabPage();
            this.ivF1DistanceFocalLawCalibrationControl1 = new ivF1DistanceFocalLawCalibrationControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ivF1ScanAdvancedCalibrationControl3 = new ivF1ScanAdvancedCalibrationControl();
            this.tabPageExtrapolation = new System.Windows.Forms.TabPage();
            this.ivF1ScanExtrapolatedCalibrationControl = new ivF1ScanExtrapolatedCalibrationControl();
            this.tabPageInterpolation = new System.Windows.Forms.TabPage();
            this.ivF1ScanInterpolatedCalibrationControl1 = new ivF1ScanInterpolatedCalibrationControl();
            this.tabPageAutomaticCalibration = new System.Windows.Forms.TabPage();
            this.ivF1ScanAutomaticCalibrationControl1 = new ivF1ScanAutomaticCalibrationControl();
            this.GroupBoxRaw = new System.Windows.Forms.GroupBox();
            this.ComboBoxChannelCalibrated = new System.Windows.Forms.ComboBox();
            this.buttonCancelCalibration = new Glass.GlassButton();
            this.buttonConfirmCalibration = new Glass.GlassButton();
            this.FocalLawTabPage.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPageExtrapolation.SuspendLayout();
            this.tabPageInterpolation.SuspendLayout();
            this.tabPageAutomaticCalibration.SuspendLayout();
            this.GroupBoxRaw.SuspendLayout();
            this.SuspendLayout();
            // 
            // FocalLawTabPage
            // 
            this.FocalLawTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.FocalLawTabPage.Controls.Add(this.ivF1DistanceFocalLawCalibrationControl1);
            this.FocalLawTabPage.Location = new System.Drawing.Point(4, 67);
            this.FocalLawTabPage.Name = "FocalLawTabPage";
            this.FocalLawTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.FocalLawTabPage.Size = new System.Drawing.Size(424, 746);
            this.FocalLawTabPage.TabIndex = 0;
            this.FocalLawTabPage.Text = "Distance Focal Law Calibration";
            // 
            // ivF1DistanceFocalLawCalibrationControl1
            // 
            this.ivF1DistanceFocalLawCalibrationControl1.AutoScroll = true;
            this.ivF1DistanceFocalLawCalibrationControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivF1DistanceFocalLawCalibrationControl1.Calibration = null;
            this.ivF1DistanceFocalLawCalibrationControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivF1DistanceFocalLawCalibrationControl1.ElectronicSystem = null;
            this.ivF1DistanceFocalLawCalibrationControl1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivF1DistanceFocalLawCalibrationControl1.Location = new System.Drawing.Point(3, 3);
            this.ivF1DistanceFocalLawCalibrationControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ivF1DistanceFocalLawCalibrationControl1.Name = "ivF1DistanceFocalLawCalibrationControl1";
            this.ivF1DistanceFocalLawCalibrationControl1.Size = new System.Drawing.Size(418, 740);
            this.ivF1DistanceFocalLawCalibrationControl1.TabIndex = 0;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(841, 561);
            this.panel1.TabIndex = 0;
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.FocalLawTabPage);
            this.TabControl.Controls.Add(this.tabPage1);
            this.TabControl.Controls.Add(this.tabPageExtrapolation);
            this.TabControl.Controls.Add(this.tabPageInterpolation);
            this.TabControl.Controls.Add(this.tabPageAutomaticCalibration);
            this.TabControl.HotTrack = true;
            this.TabControl.Location = new System.Drawing.Point(14, 70);
            this.TabControl.Multiline = true;
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(432, 817);
            this.TabControl.TabIndex = 42;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tabPage1.Controls.Add(this.ivF1ScanAdvancedCalibrationControl3);
            this.tabPage1.Location = new System.Drawing.Point(4, 67);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(424, 746);
            this.tabPage1.TabIndex = 4;
            this.tabPage1.Text = "Advanced";
            // 
            // ivF1ScanAdvancedCalibrationControl3
            // 
            this.ivF1ScanAdvancedCalibrationControl3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivF1ScanAdvancedCalibrationControl3.Calibration = null;
            this.ivF1ScanAdvancedCalibrationControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivF1ScanAdvancedCalibrationControl3.ElectronicSystem = null;
            this.ivF1ScanAdvancedCalibrationControl3.Location = new System.Drawing.Point(3, 3);
            this.ivF1ScanAdvancedCalibrationControl3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ivF1ScanAdvancedCalibrationControl3.Name = "ivF1ScanAdvancedCalibrationControl3";
            this.ivF1ScanAdvancedCalibrationControl3.Size = new System.Drawing.Size(418, 740);
            this.ivF1ScanAdvancedCalibrationControl3.TabIndex = 0;
            this.tabPageExtrapolation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tabPageExtrapolation.Controls.Add(this.ivF1ScanExtrapolatedCalibrationControl);
            this.tabPageExtrapolation.Location = new System.Drawing.Point(4, 67);
            this.tabPageExtrapolation.Name = "tabPageExtrapolation";
            this.tabPageExtrapolation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExtrapolation.Size = new System.Drawing.Size(424, 746);
            this.tabPageExtrapolation.TabIndex = 5;
            this.tabPageExtrapolation.Text = "Extrapolated Scan Calibration";
            this.tabPageExtrapolation.UseVisualStyleBackColor = true;
            // 
            // ivF1ScanExtrapolatedCalibrationControl
            // 
            this.ivF1ScanExtrapolatedCalibrationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivF1ScanExtrapolatedCalibrationControl.Calibration = null;
            this.ivF1ScanExtrapolatedCalibrationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivF1ScanExtrapolatedCalibrationControl.ElectronicSystem = null;
            this.ivF1ScanExtrapolatedCalibrationControl.Location = new System.Drawing.Point(3, 3);
            this.ivF1ScanExtrapolatedCalibrationControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);

            this.ivF1ScanExtrapolatedCalibrationControl.Name = "ivF1ScanExtrapolatedCalibrationControl";
            this.ivF1ScanExtrapolatedCalibrationControl.Size = new System.Drawing.Size(418, 740);
            this.ivF1ScanExtrapolatedCalibrationControl.TabIndex = 0;
            // 
            // tabPageInterpolation
            // 
            this.tabPageInterpolation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tabPageInterpolation.Controls.Add(this.ivF1ScanInterpolatedCalibrationControl1);
            this.tabPageInterpolation.Location = new System.Drawing.Point(4, 67);
            this.tabPageInterpolation.Name = "tabPageInterpolation";
            this.tabPageInterpolation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInterpolation.Size = new System.Drawing.Size(424, 746);
            this.tabPageInterpolation.TabIndex = 5;
            this.tabPageInterpolation.Text = "Interpolated Scan Calibration";
            // 
            // ivF1ScanInterpolatedCalibrationControl1
            // 
            this.ivF1ScanInterpolatedCalibrationControl1.AutoScroll = true;
            this.ivF1ScanInterpolatedCalibrationControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ivF1ScanInterpolatedCalibrationControl1.Calibration = null;
            this.ivF1ScanInterpolatedCalibrationControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivF1ScanInterpolatedCalibrationControl1.ElectronicSystem = null;
            this.ivF1ScanInterpolatedCalibrationControl1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.ivF1ScanInterpolatedCalibrationControl1.Location = new System.Drawing.Point(3, 3);
            this.ivF1ScanInterpolatedCalibrationControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ivF1ScanInterpolatedCalibrationControl1.Name = "ivF1ScanInterpolatedCalibrationControl1";
            this.ivF1ScanInterpolatedCalibrationControl1.Size = new System.Drawing.Size(418, 740);
            this.ivF1ScanInterpolatedCalibrationControl1.TabIndex = 0;
            // 
            // tabPageAutomaticCalibration
            // 
            this.tabPageAutomaticCalibration.Controls.Add(this.ivF1ScanAutomaticCalibrationControl1);
            this.tabPageAutomaticCalibration.Location = new System.Drawing.Point(4, 67);
            this.tabPageAutomaticCalibration.Name = "tabPageAutomaticCalibration";
            this.tabPageAutomaticCalibration.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAutomaticCalibration.Size = new System.Drawing.Size(424, 746);
            this.tabPageAutomaticCalibration.TabIndex = 6;
            this.tabPageAutomaticCalibration.Text = "Automatic Calibration";
            this.tabPageAutomaticCalibration.UseVisualStyleBackColor = true;
            // 
            // ivF1ScanAutomaticCalibrationControl1
            // 
            this.ivF1ScanAutomaticCalibrationControl1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ivF1ScanAutomaticCalibrationControl1.Calibration = null;
            this.ivF1ScanAutomaticCalibrationControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivF1ScanAutomaticCalibrationControl1.ElectronicSystem = null;
            this.ivF1ScanAutomaticCalibrationControl1.Location = new System.Drawing.Point(3, 3);
            this.ivF1ScanAutomaticCalibrationControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ivF1ScanAutomaticCalibrationControl1.Name = "ivF1ScanAutomaticCalibrationControl1";
            this.ivF1ScanAutomaticCalibrationControl1.Size = new System.Drawing.Size(418, 740);
            this.ivF1ScanAutomaticCalibrationControl1.TabIndex = 0;
            // 
            // GroupBoxRaw
            // 
            this.GroupBoxRaw.Controls.Add(this.ComboBoxChannelCalibrated);
            this.GroupBoxRaw.ForeColor = System.Drawing.Color.White;
            this.GroupBoxRaw.Location = new System.Drawing.Point(14, 4);
            this.GroupBoxRaw.Margin = new System.Windows.Forms.Padding(4);
            this.GroupBoxRaw.Name = "GroupBoxRaw";
            this.GroupBoxRaw.Padding = new System.Windows.Forms.Padding(4);
            this.GroupBoxRaw.Size = new System.Drawing.Size(128, 59);
            this.GroupBoxRaw.TabIndex = 43;
            this.GroupBoxRaw.TabStop = false;
            this.GroupBoxRaw.Text = "Calibrate Channel";
            // 
            // ComboBoxChannelCalibrated
            // 
            this.ComboBoxChannelCalibrated.BackColor = System.Drawing.Color.White;
            this.ComboBoxChannelCalibrated.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxChannelCalibrated.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ComboBoxChannelCalibrated.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxChannelCalibrated.Items.AddRange(new object[] {
            "ASCAN + AT",
            "RAW",
            "Interface Gate"});
            this.ComboBoxChannelCalibrated.Location = new System.Drawing.Point(8, 21);
            this.ComboBoxChannelCalibrated.Margin = new System.Windows.Forms.Padding(4);
            this.ComboBoxChannelCalibrated.Name = "ComboBoxChannelCalibrated";
            this.ComboBoxChannelCalibrated.Size = new System.Drawing.Size(112, 24);
            this.ComboBoxChannelCalibrated.TabIndex = 0;
            // 
            // buttonCancelCalibration
            // 
            this.buttonCancelCalibration.Enabled = false;
            this.buttonCancelCalibration.FadeOnFocus = true;
            this.buttonCancelCalibration.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold);
            this.buttonCancelCalibration.GlowColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.buttonCancelCalibration.Image = global::ivF1.Properties.Resources.erase;
            this.buttonCancelCalibration.Location = new System.Drawing.Point(302, 11);
            this.buttonCancelCalibration.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancelCalibration.Name = "buttonCancelCalibration";
            this.buttonCancelCalibration.Size = new System.Drawing.Size(144, 52);
            this.buttonCancelCalibration.TabIndex = 45;
            this.buttonCancelCalibration.Text = "Discard calibration";
            this.buttonCancelCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancelCalibration.Click += new System.EventHandler(this.buttonCancelCalibration_Click);
            // 
            // buttonConfirmCalibration
            // 
            this.buttonConfirmCalibration.Enabled = false;
            this.buttonConfirmCalibration.FadeOnFocus = true;
            this.buttonConfirmCalibration.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold);
            this.buttonConfirmCalibration.GlowColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.buttonConfirmCalibration.Image = global::ivF1.Properties.Resources.Calibration;
            this.buttonConfirmCalibration.Location = new System.Drawing.Point(150, 11);
            this.buttonConfirmCalibration.Margin = new System.Windows.Forms.Padding(4);
            this.buttonConfirmCalibration.Name = "buttonConfirmCalibration";
            this.buttonConfirmCalibration.Size = new System.Drawing.Size(144, 52);
            this.buttonConfirmCalibration.TabIndex = 44;
            this.buttonConfirmCalibration.Text = "Confirm calibration";
            this.buttonConfirmCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonConfirmCalibration.Click += new System.EventHandler(this.buttonConfirmCalibration_Click);
            // 
            // ivF1ArrayChannelCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.buttonCancelCalibration);
            this.Controls.Add(this.buttonConfirmCalibration);
            this.Controls.Add(this.GroupBoxRaw);
            this.Controls.Add(this.TabControl);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1ArrayChannelCalibration";
            this.Size = new System.Drawing.Size(455, 900);
            this.FocalLawTabPage.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPageExtrapolation.ResumeLayout(false);
            this.tabPageInterpolation.ResumeLayout(false);
            this.tabPageAutomaticCalibration.ResumeLayout(false);
            this.GroupBoxRaw.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.TabPage FocalLawTabPage;
        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private ivF1ScanAdvancedCalibrationControl ivF1ScanAdvancedCalibrationControl3;
        private ivF1DistanceFocalLawCalibrationControl ivF1DistanceFocalLawCalibrationControl1;
        private ivF1ScanExtrapolatedCalibrationControl ivF1ScanExtrapolatedCalibrationControl;
        private ivF1ScanInterpolatedCalibrationControl ivF1ScanInterpolatedCalibrationControl1;
        private System.Windows.Forms.GroupBox GroupBoxRaw;
        private System.Windows.Forms.ComboBox ComboBoxChannelCalibrated;
        private Glass.GlassButton buttonCancelCalibration;
        private Glass.GlassButton buttonConfirmCalibration;
        private System.Windows.Forms.TabPage tabPageExtrapolation;
        private System.Windows.Forms.TabPage tabPageInterpolation;
        private System.Windows.Forms.TabPage tabPageAutomaticCalibration;
        private ivF1ScanAutomaticCalibrationControl ivF1ScanAutomaticCalibrationControl1;
    }
}
