namespace ivF1
{
    partial class ivF1ConventionalChannelCalibration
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
            this.TechniqueComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.GroupBoxVelocity = new System.Windows.Forms.GroupBox();
            this.UnitsComboBox = new System.Windows.Forms.ComboBox();
            this.DelayEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label11 = new System.Windows.Forms.Label();
            this.VelocityTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CalibrationModeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.GroupBoxRaw = new System.Windows.Forms.GroupBox();
            this.ComboBoxChannelCalibrated = new System.Windows.Forms.ComboBox();
            this.CalibrateButton = new Glass.GlassButton();
            this.ProgramDelayCheckBox = new System.Windows.Forms.CheckBox();
            this.EchoPanels = new System.Windows.Forms.FlowLayoutPanel();
            this.GroupBoxVelocity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DelayEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VelocityTextBox)).BeginInit();
            this.GroupBoxRaw.SuspendLayout();
            this.SuspendLayout();
            // 
            // TechniqueComboBox
            // 
            this.TechniqueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TechniqueComboBox.Enabled = false;
            this.TechniqueComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TechniqueComboBox.FormattingEnabled = true;
            this.TechniqueComboBox.Items.AddRange(new object[] {
            "Pulse echo inmersion",
            "Pulse echo contact",
            "Transmision inmersion",
            "Transmision contact",
            "TOFD Backwall Echo",
            "TOFD Lateral Wave"});
            this.TechniqueComboBox.Location = new System.Drawing.Point(5, 84);
            this.TechniqueComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.TechniqueComboBox.Name = "TechniqueComboBox";
            this.TechniqueComboBox.Size = new System.Drawing.Size(217, 24);
            this.TechniqueComboBox.TabIndex = 1;
            this.TechniqueComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnTechnique);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(4, 64);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 16);
            this.label8.TabIndex = 31;
            this.label8.Text = "Technique";
            // 
            // GroupBoxVelocity
            // 
            this.GroupBoxVelocity.Controls.Add(this.UnitsComboBox);
            this.GroupBoxVelocity.Controls.Add(this.DelayEdit);
            this.GroupBoxVelocity.Controls.Add(this.label11);
            this.GroupBoxVelocity.Controls.Add(this.VelocityTextBox);
            this.GroupBoxVelocity.Controls.Add(this.LabelUnit3);
            this.GroupBoxVelocity.Controls.Add(this.label6);
            this.GroupBoxVelocity.ForeColor = System.Drawing.Color.White;
            this.GroupBoxVelocity.Location = new System.Drawing.Point(5, 383);
            this.GroupBoxVelocity.Margin = new System.Windows.Forms.Padding(4);
            this.GroupBoxVelocity.Name = "GroupBoxVelocity";
            this.GroupBoxVelocity.Padding = new System.Windows.Forms.Padding(4);
            this.GroupBoxVelocity.Size = new System.Drawing.Size(225, 90);
            this.GroupBoxVelocity.TabIndex = 29;
            this.GroupBoxVelocity.TabStop = false;
            this.GroupBoxVelocity.Text = "Data";
            // 
            // UnitsComboBox
            // 
            this.UnitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UnitsComboBox.FormattingEnabled = true;
            this.UnitsComboBox.Location = new System.Drawing.Point(140, 53);
            this.UnitsComboBox.Name = "UnitsComboBox";
            this.UnitsComboBox.Size = new System.Drawing.Size(77, 24);
            this.UnitsComboBox.TabIndex = 21;
            this.UnitsComboBox.SelectionChangeCommitted += new System.EventHandler(this.UnitsComboBox_SelectionChangeCommitted);
            // 
            // DelayEdit
            // 
            this.DelayEdit.BackColor = System.Drawing.Color.Black;
            this.DelayEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DelayEdit.Enabled = false;
            this.DelayEdit.ForeColor = System.Drawing.Color.Lime;
            this.DelayEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Indicator;
            this.DelayEdit.Location = new System.Drawing.Point(73, 55);
            this.DelayEdit.Margin = new System.Windows.Forms.Padding(4);
            this.DelayEdit.Name = "DelayEdit";
            this.DelayEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.DelayEdit.Range = new NationalInstruments.UI.Range(0D, double.PositiveInfinity);
            this.DelayEdit.Size = new System.Drawing.Size(64, 26);
            this.DelayEdit.TabIndex = 20;
            this.DelayEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DelayEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 59);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(58, 16);
            this.label11.TabIndex = 18;
            this.label11.Text = "W. Delay";
            // 
            // VelocityTextBox
            // 
            this.VelocityTextBox.BackColor = System.Drawing.Color.Black;
            this.VelocityTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.VelocityTextBox.Enabled = false;
            this.VelocityTextBox.ForeColor = System.Drawing.Color.Lime;
            this.VelocityTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.VelocityTextBox.Location = new System.Drawing.Point(73, 23);
            this.VelocityTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.VelocityTextBox.Name = "VelocityTextBox";
            this.VelocityTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.VelocityTextBox.Range = new NationalInstruments.UI.Range(1D, double.PositiveInfinity);
            this.VelocityTextBox.Size = new System.Drawing.Size(64, 26);
            this.VelocityTextBox.TabIndex = 17;
            this.VelocityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VelocityTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.VelocityTextBox.Value = 1D;
            this.VelocityTextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.VelocityTextBox_AfterChangeValue);
            // 
            // LabelUnit3
            // 
            this.LabelUnit3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit3.ForeColor = System.Drawing.Color.White;
            this.LabelUnit3.Location = new System.Drawing.Point(142, 21);
            this.LabelUnit3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelUnit3.Name = "LabelUnit3";
            this.LabelUnit3.Size = new System.Drawing.Size(75, 25);
            this.LabelUnit3.TabIndex = 11;
            this.LabelUnit3.Text = "samples";
            this.LabelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 27);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 16);
            this.label6.TabIndex = 6;
            this.label6.Text = "Sound V";
            // 
            // CalibrationModeComboBox
            // 
            this.CalibrationModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CalibrationModeComboBox.Enabled = false;
            this.CalibrationModeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalibrationModeComboBox.FormattingEnabled = true;
            this.CalibrationModeComboBox.Items.AddRange(new object[] {
            "One Echo + Speed",
            "Two Echoes"});
            this.CalibrationModeComboBox.Location = new System.Drawing.Point(5, 31);
            this.CalibrationModeComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.CalibrationModeComboBox.Name = "CalibrationModeComboBox";
            this.CalibrationModeComboBox.Size = new System.Drawing.Size(217, 24);
            this.CalibrationModeComboBox.TabIndex = 0;
            this.CalibrationModeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnCalibrationMode);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 25;
            this.label1.Text = "Mode";
            // 
            // GroupBoxRaw
            // 
            this.GroupBoxRaw.Controls.Add(this.ComboBoxChannelCalibrated);
            this.GroupBoxRaw.ForeColor = System.Drawing.Color.White;
            this.GroupBoxRaw.Location = new System.Drawing.Point(4, 481);
            this.GroupBoxRaw.Margin = new System.Windows.Forms.Padding(4);
            this.GroupBoxRaw.Name = "GroupBoxRaw";
            this.GroupBoxRaw.Padding = new System.Windows.Forms.Padding(4);
            this.GroupBoxRaw.Size = new System.Drawing.Size(226, 59);
            this.GroupBoxRaw.TabIndex = 3;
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
            this.ComboBoxChannelCalibrated.Location = new System.Drawing.Point(7, 24);
            this.ComboBoxChannelCalibrated.Margin = new System.Windows.Forms.Padding(4);
            this.ComboBoxChannelCalibrated.Name = "ComboBoxChannelCalibrated";
            this.ComboBoxChannelCalibrated.Size = new System.Drawing.Size(211, 24);
            this.ComboBoxChannelCalibrated.TabIndex = 0;
            this.ComboBoxChannelCalibrated.SelectionChangeCommitted += new System.EventHandler(this.ComboBoxChannelCalibrated_SelectionChangeCommitted);
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.Enabled = false;
            this.CalibrateButton.FadeOnFocus = true;
            this.CalibrateButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalibrateButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.CalibrateButton.Image = global::ivF1.Properties.Resources.Calibration;
            this.CalibrateButton.Location = new System.Drawing.Point(4, 574);
            this.CalibrateButton.Margin = new System.Windows.Forms.Padding(4);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(225, 48);
            this.CalibrateButton.TabIndex = 2;
            this.CalibrateButton.Text = "Calibrate";
            this.CalibrateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CalibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CalibrateButton.Click += new System.EventHandler(this.OnCalibrate);
            // 
            // ProgramDelayCheckBox
            // 
            this.ProgramDelayCheckBox.AutoSize = true;
            this.ProgramDelayCheckBox.ForeColor = System.Drawing.Color.White;
            this.ProgramDelayCheckBox.Location = new System.Drawing.Point(7, 547);
            this.ProgramDelayCheckBox.Name = "ProgramDelayCheckBox";
            this.ProgramDelayCheckBox.Size = new System.Drawing.Size(155, 20);
            this.ProgramDelayCheckBox.TabIndex = 32;
            this.ProgramDelayCheckBox.Text = "Program Wedge Delay";
            this.ProgramDelayCheckBox.UseVisualStyleBackColor = true;
            // 
            // EchoPanels
            // 
            this.EchoPanels.Location = new System.Drawing.Point(6, 115);
            this.EchoPanels.Margin = new System.Windows.Forms.Padding(0);
            this.EchoPanels.Name = "EchoPanels";
            this.EchoPanels.Size = new System.Drawing.Size(224, 264);
            this.EchoPanels.TabIndex = 33;
            // 
            // ivF1ConventionalChannelCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.EchoPanels);
            this.Controls.Add(this.ProgramDelayCheckBox);
            this.Controls.Add(this.GroupBoxRaw);
            this.Controls.Add(this.TechniqueComboBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.GroupBoxVelocity);
            this.Controls.Add(this.CalibrationModeComboBox);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ivF1ConventionalChannelCalibration";
            this.Size = new System.Drawing.Size(236, 627);
            this.GroupBoxVelocity.ResumeLayout(false);
            this.GroupBoxVelocity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DelayEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VelocityTextBox)).EndInit();
            this.GroupBoxRaw.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox TechniqueComboBox;
        private System.Windows.Forms.Label label8;
        private Glass.GlassButton CalibrateButton;
        private System.Windows.Forms.GroupBox GroupBoxVelocity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CalibrationModeComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox GroupBoxRaw;
        private System.Windows.Forms.Label LabelUnit3;
        private NationalInstruments.UI.WindowsForms.NumericEdit VelocityTextBox;
        private System.Windows.Forms.ComboBox ComboBoxChannelCalibrated;
        private NationalInstruments.UI.WindowsForms.NumericEdit DelayEdit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox ProgramDelayCheckBox;
        private System.Windows.Forms.ComboBox UnitsComboBox;
        private System.Windows.Forms.FlowLayoutPanel EchoPanels;
    }
}
