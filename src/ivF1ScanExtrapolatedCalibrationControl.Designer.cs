using System;
using System.ComponentModel;
using System.Windows.Forms;
using Glass;
using NationalInstruments.UI.WindowsForms;

namespace ivF1
{
    partial class ivF1ScanExtrapolatedCalibrationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GlassButton CalibrateButton;
        private DataGridView dataGridView1;
        private ComboBox comboboxReferenceShot;
        private GroupBox groupBoxGeneral;
        private Panel panelAlgorithm;
        private RadioButton radioButtonMixed;
        private RadioButton radioButtonProportional;
        private RadioButton radioButtonAbsolute;
        private Panel panelMixed;
        private Panel panel;
        private RadioButton radioButtonPercentage;
        private RadioButton radioButtonNs;
        private Label label2;
        private NumericEdit textBoxPercentage;
        private Label label1;
        private NumericEdit textBoxNs;
        private Label LabelUnit2;
        private GroupBox GroupBoxBaseDelay;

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
            this.CalibrateButton = new Glass.GlassButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.comboboxReferenceShot = new System.Windows.Forms.ComboBox();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.panelAlgorithm = new System.Windows.Forms.Panel();
            this.radioButtonMixed = new System.Windows.Forms.RadioButton();
            this.radioButtonProportional = new System.Windows.Forms.RadioButton();
            this.radioButtonAbsolute = new System.Windows.Forms.RadioButton();
            this.panelMixed = new System.Windows.Forms.Panel();
            this.panel = new System.Windows.Forms.Panel();
            this.radioButtonPercentage = new System.Windows.Forms.RadioButton();
            this.radioButtonNs = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPercentage = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxNs = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit2 = new System.Windows.Forms.Label();
            this.GroupBoxBaseDelay = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBoxGeneral.SuspendLayout();
            this.panelAlgorithm.SuspendLayout();
            this.panelMixed.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNs)).BeginInit();
            this.GroupBoxBaseDelay.SuspendLayout();
            this.SuspendLayout();
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.BackColor = System.Drawing.Color.Gray;
            this.CalibrateButton.Enabled = false;
            this.CalibrateButton.FadeOnFocus = true;
            this.CalibrateButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalibrateButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.CalibrateButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.CalibrateButton.Location = new System.Drawing.Point(127, 561);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(98, 28);
            this.CalibrateButton.TabIndex = 53;
            this.CalibrateButton.Text = "Extrapolate";
            this.CalibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(15, 12);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(327, 268);
            this.dataGridView1.TabIndex = 2;
            // 
            // comboboxReferenceShot
            // 
            this.comboboxReferenceShot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxReferenceShot.Enabled = false;
            this.comboboxReferenceShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboboxReferenceShot.FormattingEnabled = true;
            this.comboboxReferenceShot.Location = new System.Drawing.Point(12, 24);
            this.comboboxReferenceShot.Margin = new System.Windows.Forms.Padding(4);
            this.comboboxReferenceShot.Name = "comboboxReferenceShot";
            this.comboboxReferenceShot.Size = new System.Drawing.Size(143, 24);
            this.comboboxReferenceShot.TabIndex = 45;
            this.comboboxReferenceShot.SelectedIndexChanged += new System.EventHandler(this.comboboxReferenceShot_SelectedIndexChanged);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.comboboxReferenceShot);
            this.groupBoxGeneral.ForeColor = System.Drawing.Color.White;
            this.groupBoxGeneral.Location = new System.Drawing.Point(15, 286);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(327, 60);
            this.groupBoxGeneral.TabIndex = 44;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "Reference Shot";
            // 
            // panelAlgorithm
            // 
            this.panelAlgorithm.Controls.Add(this.radioButtonMixed);
            this.panelAlgorithm.Controls.Add(this.radioButtonProportional);
            this.panelAlgorithm.Controls.Add(this.radioButtonAbsolute);
            this.panelAlgorithm.Location = new System.Drawing.Point(12, 17);
            this.panelAlgorithm.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelAlgorithm.Name = "panelAlgorithm";
            this.panelAlgorithm.Size = new System.Drawing.Size(81, 81);
            this.panelAlgorithm.TabIndex = 18;
            // 
            // radioButtonMixed
            // 
            this.radioButtonMixed.AutoSize = true;
            this.radioButtonMixed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonMixed.Location = new System.Drawing.Point(0, 57);
            this.radioButtonMixed.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonMixed.Name = "radioButtonMixed";
            this.radioButtonMixed.Size = new System.Drawing.Size(53, 17);
            this.radioButtonMixed.TabIndex = 2;
            this.radioButtonMixed.Text = "Mixed";
            this.radioButtonMixed.UseVisualStyleBackColor = true;
            this.radioButtonMixed.CheckedChanged += new System.EventHandler(this.radioButtonAbsolute_CheckedChanged);
            // 
            // radioButtonProportional
            // 
            this.radioButtonProportional.AutoSize = true;
            this.radioButtonProportional.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonProportional.Location = new System.Drawing.Point(0, 29);
            this.radioButtonProportional.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonProportional.Name = "radioButtonProportional";
            this.radioButtonProportional.Size = new System.Drawing.Size(81, 17);
            this.radioButtonProportional.TabIndex = 1;
            this.radioButtonProportional.Text = "Proportional";
            this.radioButtonProportional.UseVisualStyleBackColor = true;
            this.radioButtonProportional.CheckedChanged += new System.EventHandler(this.radioButtonAbsolute_CheckedChanged);
            // 
            // radioButtonAbsolute
            // 
            this.radioButtonAbsolute.AutoSize = true;
            this.radioButtonAbsolute.Checked = true;
            this.radioButtonAbsolute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonAbsolute.Location = new System.Drawing.Point(0, 2);
            this.radioButtonAbsolute.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonAbsolute.Name = "radioButtonAbsolute";
            this.radioButtonAbsolute.Size = new System.Drawing.Size(66, 17);
            this.radioButtonAbsolute.TabIndex = 0;
            this.radioButtonAbsolute.TabStop = true;
            this.radioButtonAbsolute.Text = "Absolute";
            this.radioButtonAbsolute.UseVisualStyleBackColor = true;
            this.radioButtonAbsolute.CheckedChanged += new System.EventHandler(this.radioButtonAbsolute_CheckedChanged);
            // 
            // panelMixed
            // 
            this.panelMixed.Controls.Add(this.panel);
            this.panelMixed.Controls.Add(this.label2);
            this.panelMixed.Controls.Add(this.textBoxPercentage);
            this.panelMixed.Controls.Add(this.label1);
            this.panelMixed.Controls.Add(this.textBoxNs);
            this.panelMixed.Controls.Add(this.LabelUnit2);
            this.panelMixed.Location = new System.Drawing.Point(12, 101);
            this.panelMixed.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelMixed.Name = "panelMixed";
            this.panelMixed.Size = new System.Drawing.Size(244, 95);
            this.panelMixed.TabIndex = 19;
            this.panelMixed.Visible = false;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.radioButtonPercentage);
            this.panel.Controls.Add(this.radioButtonNs);
            this.panel.Location = new System.Drawing.Point(18, 31);
            this.panel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(86, 43);
            this.panel.TabIndex = 21;
            // 
            // radioButtonPercentage
            // 
            this.radioButtonPercentage.AutoSize = true;
            this.radioButtonPercentage.Location = new System.Drawing.Point(3, 27);
            this.radioButtonPercentage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonPercentage.Name = "radioButtonPercentage";
            this.radioButtonPercentage.Size = new System.Drawing.Size(80, 17);
            this.radioButtonPercentage.TabIndex = 1;
            this.radioButtonPercentage.Text = "Percentage";
            this.radioButtonPercentage.UseVisualStyleBackColor = true;
            this.radioButtonPercentage.CheckedChanged += new System.EventHandler(this.radioButtonNs_CheckedChanged);
            // 
            // radioButtonNs
            // 
            this.radioButtonNs.AutoSize = true;
            this.radioButtonNs.Checked = true;
            this.radioButtonNs.Location = new System.Drawing.Point(3, 5);
            this.radioButtonNs.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonNs.Name = "radioButtonNs";
            this.radioButtonNs.Size = new System.Drawing.Size(48, 17);
            this.radioButtonNs.TabIndex = 0;
            this.radioButtonNs.TabStop = true;
            this.radioButtonNs.Text = "Time";
            this.radioButtonNs.UseVisualStyleBackColor = true;
            this.radioButtonNs.CheckedChanged += new System.EventHandler(this.radioButtonNs_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(1, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Absolute part:";
            // 
            // textBoxPercentage
            // 
            this.textBoxPercentage.BackColor = System.Drawing.Color.Black;
            this.textBoxPercentage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPercentage.Enabled = false;
            this.textBoxPercentage.ForeColor = System.Drawing.Color.Lime;
            this.textBoxPercentage.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithIncrementDecrementButtons;
            this.textBoxPercentage.Location = new System.Drawing.Point(110, 58);
            this.textBoxPercentage.Name = "textBoxPercentage";
            this.textBoxPercentage.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.textBoxPercentage.Range = new NationalInstruments.UI.Range(0D, 100D);
            this.textBoxPercentage.Size = new System.Drawing.Size(44, 20);
            this.textBoxPercentage.TabIndex = 19;
            this.textBoxPercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxPercentage.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.textBoxPercentage.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.textBoxPercentage_AfterChangeValue);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(160, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 20);
            this.label1.TabIndex = 18;
            this.label1.Text = "%";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxNs
            // 
            this.textBoxNs.BackColor = System.Drawing.Color.Black;
            this.textBoxNs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxNs.Enabled = false;
            this.textBoxNs.ForeColor = System.Drawing.Color.Lime;
            this.textBoxNs.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(0);
            this.textBoxNs.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithIncrementDecrementButtons;
            this.textBoxNs.Location = new System.Drawing.Point(110, 36);
            this.textBoxNs.Name = "textBoxNs";
            this.textBoxNs.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.textBoxNs.Size = new System.Drawing.Size(44, 20);
            this.textBoxNs.TabIndex = 17;
            this.textBoxNs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxNs.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.textBoxNs.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.textBoxNs_AfterChangeValue);
            // 
            // LabelUnit2
            // 
            this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit2.ForeColor = System.Drawing.Color.White;
            this.LabelUnit2.Location = new System.Drawing.Point(160, 32);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(18, 20);
            this.LabelUnit2.TabIndex = 11;
            this.LabelUnit2.Text = "ns";
            this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxBaseDelay
            // 
            this.GroupBoxBaseDelay.Controls.Add(this.panelMixed);
            this.GroupBoxBaseDelay.Controls.Add(this.panelAlgorithm);
            this.GroupBoxBaseDelay.ForeColor = System.Drawing.Color.White;
            this.GroupBoxBaseDelay.Location = new System.Drawing.Point(15, 353);
            this.GroupBoxBaseDelay.Name = "GroupBoxBaseDelay";
            this.GroupBoxBaseDelay.Size = new System.Drawing.Size(327, 202);
            this.GroupBoxBaseDelay.TabIndex = 40;
            this.GroupBoxBaseDelay.TabStop = false;
            this.GroupBoxBaseDelay.Text = "Extrapolation Algorithm";
            // 
            // ivF1ScanExtrapolatedCalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.groupBoxGeneral);
            this.Controls.Add(this.GroupBoxBaseDelay);
            this.Controls.Add(this.dataGridView1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ivF1ScanExtrapolatedCalibrationControl";
            this.Size = new System.Drawing.Size(360, 601);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBoxGeneral.ResumeLayout(false);
            this.panelAlgorithm.ResumeLayout(false);
            this.panelAlgorithm.PerformLayout();
            this.panelMixed.ResumeLayout(false);
            this.panelMixed.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPercentage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNs)).EndInit();
            this.GroupBoxBaseDelay.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
