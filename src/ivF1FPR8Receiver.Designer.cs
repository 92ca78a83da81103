namespace ivF1
{
    partial class ivF1FPR8Receiver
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.LabelUnit1 = new System.Windows.Forms.Label();
            this.MuteLengthEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label23 = new System.Windows.Forms.Label();
            this.MuteEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.KnobDB = new NationalInstruments.UI.WindowsForms.Knob();
            this.NumericEditDB = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label19 = new System.Windows.Forms.Label();
            this.TotalGainEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.KnobDigitalDB = new NationalInstruments.UI.WindowsForms.Knob();
            this.NumericEditDigitalDB = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ExtendedRangeSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MuteLengthEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MuteEnableSwitch)).BeginInit();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TotalGainEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDigitalDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDigitalDB)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExtendedRangeSwitch)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.LabelUnit1);
            this.groupBox10.Controls.Add(this.MuteLengthEdit);
            this.groupBox10.Controls.Add(this.label23);
            this.groupBox10.Controls.Add(this.MuteEnableSwitch);
            this.groupBox10.ForeColor = System.Drawing.Color.White;
            this.groupBox10.Location = new System.Drawing.Point(366, 3);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(158, 117);
            this.groupBox10.TabIndex = 23;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Mute";
            // 
            // LabelUnit1
            // 
            this.LabelUnit1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit1.ForeColor = System.Drawing.Color.White;
            this.LabelUnit1.Location = new System.Drawing.Point(104, 89);
            this.LabelUnit1.Name = "LabelUnit1";
            this.LabelUnit1.Size = new System.Drawing.Size(50, 20);
            this.LabelUnit1.TabIndex = 16;
            this.LabelUnit1.Text = "samples";
            this.LabelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MuteLengthEdit
            // 
            this.MuteLengthEdit.BackColor = System.Drawing.Color.Black;
            this.MuteLengthEdit.Enabled = false;
            this.MuteLengthEdit.ForeColor = System.Drawing.Color.White;
            this.MuteLengthEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.AutoIncrementOnHold;
            this.MuteLengthEdit.Location = new System.Drawing.Point(57, 85);
            this.MuteLengthEdit.Name = "MuteLengthEdit";
            this.MuteLengthEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.MuteLengthEdit.Range = new NationalInstruments.UI.Range(0D, double.PositiveInfinity);
            this.MuteLengthEdit.Size = new System.Drawing.Size(43, 26);
            this.MuteLengthEdit.TabIndex = 15;
            this.MuteLengthEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MuteLengthEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.MuteLengthEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnMuteLengthAfterChangeValue);
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(2, 88);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(52, 20);
            this.label23.TabIndex = 14;
            this.label23.Text = "Length";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MuteEnableSwitch
            // 
            this.MuteEnableSwitch.Caption = "Enable";
            this.MuteEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.MuteEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.MuteEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.MuteEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Up;
            this.MuteEnableSwitch.Enabled = false;
            this.MuteEnableSwitch.Location = new System.Drawing.Point(35, 14);
            this.MuteEnableSwitch.Name = "MuteEnableSwitch";
            this.MuteEnableSwitch.OffColor = System.Drawing.Color.Black;
            this.MuteEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.MuteEnableSwitch.Size = new System.Drawing.Size(83, 69);
            this.MuteEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.MuteEnableSwitch.TabIndex = 13;
            this.MuteEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnMuteEnableStateChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.BackColor = System.Drawing.Color.Transparent;
            this.groupBox7.Controls.Add(this.KnobDB);
            this.groupBox7.Controls.Add(this.NumericEditDB);
            this.groupBox7.Controls.Add(this.label19);
            this.groupBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox7.ForeColor = System.Drawing.Color.White;
            this.groupBox7.Location = new System.Drawing.Point(3, 3);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(176, 218);
            this.groupBox7.TabIndex = 20;
            this.groupBox7.TabStop = false;
            // 
            // KnobDB
            // 
            this.KnobDB.Caption = "Gain dB";
            this.KnobDB.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.KnobDB.CaptionForeColor = System.Drawing.Color.LightGray;
            this.KnobDB.CoercionInterval = 0.10D;
            this.KnobDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.KnobDB.DialColor = System.Drawing.Color.Black;
            this.KnobDB.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.KnobDB.Enabled = false;
            this.KnobDB.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.KnobDB.ForeColor = System.Drawing.Color.White;
            this.KnobDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            this.KnobDB.Location = new System.Drawing.Point(6, 12);
            this.KnobDB.MajorDivisions.Interval = 1D;
            this.KnobDB.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobDB.Name = "KnobDB";
            this.KnobDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.KnobDB.PointerColor = System.Drawing.Color.Red;
            this.KnobDB.Range = new NationalInstruments.UI.Range(0D, 80D);
            this.KnobDB.ScaleBaseLineVisible = true;
            this.KnobDB.Size = new System.Drawing.Size(164, 172);
            this.KnobDB.TabIndex = 3;
            this.KnobDB.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "0.0 dB");
            this.KnobDB.Value = 40D;
            this.KnobDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnKnobDBAfterChangeValue);
            // 
            // NumericEditDB
            // 
            this.NumericEditDB.BackColor = System.Drawing.Color.Black;
            this.NumericEditDB.CoercionInterval = 0.10D;
            this.NumericEditDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.NumericEditDB.Enabled = false;
            this.NumericEditDB.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.NumericEditDB.ForeColor = System.Drawing.Color.White;
            this.NumericEditDB.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.NumericEditDB.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.AutoIncrementOnHoldAndEditOnDoubleClick;
            this.NumericEditDB.Location = new System.Drawing.Point(71, 186);
            this.NumericEditDB.Name = "NumericEditDB";
            this.NumericEditDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.NumericEditDB.Range = new NationalInstruments.UI.Range(0D, 80D);
            this.NumericEditDB.Size = new System.Drawing.Size(75, 26);
            this.NumericEditDB.TabIndex = 4;
            this.NumericEditDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NumericEditDB.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.CoerceToRangeWhenValueChanges;
            this.NumericEditDB.Value = 80D;
            this.NumericEditDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnNumericEditDBAfterChangeValue);
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label19.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(30, 188);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(35, 20);
            this.label19.TabIndex = 5;
            this.label19.Text = "Gain";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TotalGainEdit
            // 
            this.TotalGainEdit.BackColor = System.Drawing.Color.Black;
            this.TotalGainEdit.CoercionInterval = 0.10D;
            this.TotalGainEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.TotalGainEdit.Enabled = false;
            this.TotalGainEdit.ForeColor = System.Drawing.Color.White;
            this.TotalGainEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.TotalGainEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.None;
            this.TotalGainEdit.Location = new System.Drawing.Point(180, 16);
            this.TotalGainEdit.Name = "TotalGainEdit";
            this.TotalGainEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.TotalGainEdit.Range = new NationalInstruments.UI.Range(0D, 120D);
            this.TotalGainEdit.Size = new System.Drawing.Size(70, 26);
            this.TotalGainEdit.TabIndex = 9;
            this.TotalGainEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TotalGainEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.TotalGainEdit.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.CoerceToRangeWhenValueChanges;
            this.TotalGainEdit.Value = 100D;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(104, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.TabIndex = 10;
            this.label2.Text = "Total Gain";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KnobDigitalDB
            // 
            this.KnobDigitalDB.Caption = "Digital Gain dB";
            this.KnobDigitalDB.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.KnobDigitalDB.CaptionForeColor = System.Drawing.Color.LightGray;
            this.KnobDigitalDB.CoercionInterval = 0.10D;
            this.KnobDigitalDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.KnobDigitalDB.DialColor = System.Drawing.Color.Black;
            this.KnobDigitalDB.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.KnobDigitalDB.Enabled = false;
            this.KnobDigitalDB.ForeColor = System.Drawing.Color.White;
            this.KnobDigitalDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            this.KnobDigitalDB.Location = new System.Drawing.Point(6, 14);
            this.KnobDigitalDB.MajorDivisions.Interval = 1D;
            this.KnobDigitalDB.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobDigitalDB.Name = "KnobDigitalDB";
            this.KnobDigitalDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.KnobDigitalDB.PointerColor = System.Drawing.Color.Red;
            this.KnobDigitalDB.Range = new NationalInstruments.UI.Range(0D, 40D);
            this.KnobDigitalDB.ScaleBaseLineVisible = true;
            this.KnobDigitalDB.Size = new System.Drawing.Size(164, 167);
            this.KnobDigitalDB.TabIndex = 6;
            this.KnobDigitalDB.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "0.0 dB");
            this.KnobDigitalDB.Value = 10D;
            this.KnobDigitalDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnKnobDigitalDBAfterChangeValue);
            // 
            // NumericEditDigitalDB
            // 
            this.NumericEditDigitalDB.BackColor = System.Drawing.Color.Black;
            this.NumericEditDigitalDB.CoercionInterval = 0.10D;
            this.NumericEditDigitalDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.NumericEditDigitalDB.Enabled = false;
            this.NumericEditDigitalDB.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NumericEditDigitalDB.ForeColor = System.Drawing.Color.White;
            this.NumericEditDigitalDB.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.NumericEditDigitalDB.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.AutoIncrementOnHoldAndEditOnDoubleClick;
            this.NumericEditDigitalDB.Location = new System.Drawing.Point(95, 187);
            this.NumericEditDigitalDB.Name = "NumericEditDigitalDB";
            this.NumericEditDigitalDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.NumericEditDigitalDB.Range = new NationalInstruments.UI.Range(0D, 40D);
            this.NumericEditDigitalDB.Size = new System.Drawing.Size(75, 26);
            this.NumericEditDigitalDB.TabIndex = 7;
            this.NumericEditDigitalDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NumericEditDigitalDB.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.CoerceToRangeWhenValueChanges;
            this.NumericEditDigitalDB.Value = 80D;
            this.NumericEditDigitalDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnNumericEditDigitalDBAfterChangeValue);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(10, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "Digital Gain";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ExtendedRangeSwitch);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(366, 126);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(158, 95);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ext Range";
            // 
            // ExtendedRangeSwitch
            // 
            this.ExtendedRangeSwitch.Caption = "Ex Range";
            this.ExtendedRangeSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ExtendedRangeSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.ExtendedRangeSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.ExtendedRangeSwitch.Enabled = false;
            this.ExtendedRangeSwitch.Location = new System.Drawing.Point(35, 19);
            this.ExtendedRangeSwitch.Name = "ExtendedRangeSwitch";
            this.ExtendedRangeSwitch.OffColor = System.Drawing.Color.Black;
            this.ExtendedRangeSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.ExtendedRangeSwitch.Size = new System.Drawing.Size(83, 69);
            this.ExtendedRangeSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.ExtendedRangeSwitch.TabIndex = 13;
            this.ExtendedRangeSwitch.Click += new System.EventHandler(this.OnExtendedRange);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.KnobDigitalDB);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.NumericEditDigitalDB);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(184, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(176, 221);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.TotalGainEdit);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(4, 228);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(356, 46);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Total Gain";
            // 
            // ivF1FPR8Receiver
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.groupBox7);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.MaximumSize = new System.Drawing.Size(531, 280);
            this.Name = "ivF1FPR8Receiver";
            this.Size = new System.Drawing.Size(531, 280);
            this.groupBox10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MuteLengthEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MuteEnableSwitch)).EndInit();
            this.groupBox7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KnobDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TotalGainEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDigitalDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDigitalDB)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ExtendedRangeSwitch)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox10;
        private NationalInstruments.UI.WindowsForms.NumericEdit MuteLengthEdit;
        private System.Windows.Forms.Label label23;
        private NationalInstruments.UI.WindowsForms.Switch MuteEnableSwitch;
        private System.Windows.Forms.GroupBox groupBox7;
        private NationalInstruments.UI.WindowsForms.Knob KnobDB;
        private NationalInstruments.UI.WindowsForms.NumericEdit NumericEditDB;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.GroupBox groupBox1;
        private NationalInstruments.UI.WindowsForms.Switch ExtendedRangeSwitch;
        private System.Windows.Forms.Label LabelUnit1;
        private NationalInstruments.UI.WindowsForms.Knob KnobDigitalDB;
        private NationalInstruments.UI.WindowsForms.NumericEdit NumericEditDigitalDB;
        private System.Windows.Forms.Label label1;
        private NationalInstruments.UI.WindowsForms.NumericEdit TotalGainEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
