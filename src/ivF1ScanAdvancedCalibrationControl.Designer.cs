using NationalInstruments.UI.WindowsForms;
using Glass;

namespace ivF1
{
    partial class ivF1ScanAdvancedCalibrationControl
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
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.increaseBaseDelayButton = new Glass.GlassButton();
            this.GroupBoxBaseDelay = new System.Windows.Forms.GroupBox();
            this.baseDelaySetTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.setBaseDelayButton = new Glass.GlassButton();
            this.baseDelayIncreaseTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.delayCorrectionSetTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.setDelayCorrectionButton = new Glass.GlassButton();
            this.delayCorrectionIncreaseTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.increaseDelayCorrectionButton = new Glass.GlassButton();
            this.label3 = new System.Windows.Forms.Label();
            this.minimizeWedgeDelayButton = new Glass.GlassButton();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.setSoundVelocityButton = new Glass.GlassButton();
            this.soundVelocityTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBoxGainCorrection = new System.Windows.Forms.GroupBox();
            this.textBoxSetGainCorrection = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonSetGainCorrecion = new Glass.GlassButton();
            this.textBoxIncreaseGainCorrection = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.buttonIncreaseGainCorrecion = new Glass.GlassButton();
            this.label6 = new System.Windows.Forms.Label();
            this.ButtonSaveCalibration = new System.Windows.Forms.Button();
            this.ButtonLoadCalibration = new System.Windows.Forms.Button();
            this.buttonResetSPOrigin = new Glass.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.GroupBoxBaseDelay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.baseDelaySetTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.baseDelayIncreaseTextBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delayCorrectionSetTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delayCorrectionIncreaseTextBox)).BeginInit();
            this.groupBoxGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.soundVelocityTextBox)).BeginInit();
            this.groupBoxGainCorrection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSetGainCorrection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIncreaseGainCorrection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(15, 37);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(333, 299);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // increaseBaseDelayButton
            // 
            this.increaseBaseDelayButton.BackColor = System.Drawing.Color.Gray;
            this.increaseBaseDelayButton.Enabled = false;
            this.increaseBaseDelayButton.FadeOnFocus = true;
            this.increaseBaseDelayButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.increaseBaseDelayButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.increaseBaseDelayButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.increaseBaseDelayButton.Location = new System.Drawing.Point(8, 23);
            this.increaseBaseDelayButton.Name = "increaseBaseDelayButton";
            this.increaseBaseDelayButton.Size = new System.Drawing.Size(74, 24);
            this.increaseBaseDelayButton.TabIndex = 39;
            this.increaseBaseDelayButton.Text = "Increase";
            this.increaseBaseDelayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.increaseBaseDelayButton.Click += new System.EventHandler(this.increaseBaseDelayButton_Click);
            // 
            // GroupBoxBaseDelay
            // 
            this.GroupBoxBaseDelay.Controls.Add(this.baseDelaySetTextBox);
            this.GroupBoxBaseDelay.Controls.Add(this.label1);
            this.GroupBoxBaseDelay.Controls.Add(this.setBaseDelayButton);
            this.GroupBoxBaseDelay.Controls.Add(this.baseDelayIncreaseTextBox);
            this.GroupBoxBaseDelay.Controls.Add(this.increaseBaseDelayButton);
            this.GroupBoxBaseDelay.Controls.Add(this.LabelUnit2);
            this.GroupBoxBaseDelay.ForeColor = System.Drawing.Color.White;
            this.GroupBoxBaseDelay.Location = new System.Drawing.Point(15, 432);
            this.GroupBoxBaseDelay.Name = "GroupBoxBaseDelay";
            this.GroupBoxBaseDelay.Size = new System.Drawing.Size(163, 85);
            this.GroupBoxBaseDelay.TabIndex = 40;
            this.GroupBoxBaseDelay.TabStop = false;
            this.GroupBoxBaseDelay.Text = "Base delay";
            // 
            // baseDelaySetTextBox
            // 
            this.baseDelaySetTextBox.BackColor = System.Drawing.Color.Black;
            this.baseDelaySetTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.baseDelaySetTextBox.Enabled = false;
            this.baseDelaySetTextBox.ForeColor = System.Drawing.Color.Lime;
            this.baseDelaySetTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(0);
            this.baseDelaySetTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.baseDelaySetTextBox.Location = new System.Drawing.Point(85, 59);
            this.baseDelaySetTextBox.Name = "baseDelaySetTextBox";
            this.baseDelaySetTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.baseDelaySetTextBox.Size = new System.Drawing.Size(41, 20);
            this.baseDelaySetTextBox.TabIndex = 42;
            this.baseDelaySetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.baseDelaySetTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(133, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 20);
            this.label1.TabIndex = 41;
            this.label1.Text = "ns";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // setBaseDelayButton
            // 
            this.setBaseDelayButton.BackColor = System.Drawing.Color.Gray;
            this.setBaseDelayButton.Enabled = false;
            this.setBaseDelayButton.FadeOnFocus = true;
            this.setBaseDelayButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setBaseDelayButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.setBaseDelayButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.setBaseDelayButton.Location = new System.Drawing.Point(7, 55);
            this.setBaseDelayButton.Name = "setBaseDelayButton";
            this.setBaseDelayButton.Size = new System.Drawing.Size(74, 24);
            this.setBaseDelayButton.TabIndex = 40;
            this.setBaseDelayButton.Text = "Set";
            this.setBaseDelayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setBaseDelayButton.Click += new System.EventHandler(this.setBaseDelayButton_Click);
            // 
            // baseDelayIncreaseTextBox
            // 
            this.baseDelayIncreaseTextBox.BackColor = System.Drawing.Color.Black;
            this.baseDelayIncreaseTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.baseDelayIncreaseTextBox.Enabled = false;
            this.baseDelayIncreaseTextBox.ForeColor = System.Drawing.Color.Lime;
            this.baseDelayIncreaseTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(0);
            this.baseDelayIncreaseTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.baseDelayIncreaseTextBox.Location = new System.Drawing.Point(85, 27);
            this.baseDelayIncreaseTextBox.Name = "baseDelayIncreaseTextBox";
            this.baseDelayIncreaseTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.baseDelayIncreaseTextBox.Size = new System.Drawing.Size(41, 20);
            this.baseDelayIncreaseTextBox.TabIndex = 17;
            this.baseDelayIncreaseTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.baseDelayIncreaseTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // LabelUnit2
            // 
            this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit2.ForeColor = System.Drawing.Color.White;
            this.LabelUnit2.Location = new System.Drawing.Point(133, 27);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(24, 20);
            this.LabelUnit2.TabIndex = 11;
            this.LabelUnit2.Text = "ns";
            this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.delayCorrectionSetTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.setDelayCorrectionButton);
            this.groupBox1.Controls.Add(this.delayCorrectionIncreaseTextBox);
            this.groupBox1.Controls.Add(this.increaseDelayCorrectionButton);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(185, 432);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(163, 85);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Delay correction";
            // 
            // delayCorrectionSetTextBox
            // 
            this.delayCorrectionSetTextBox.BackColor = System.Drawing.Color.Black;
            this.delayCorrectionSetTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.delayCorrectionSetTextBox.Enabled = false;
            this.delayCorrectionSetTextBox.ForeColor = System.Drawing.Color.Lime;
            this.delayCorrectionSetTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(0);
            this.delayCorrectionSetTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.delayCorrectionSetTextBox.Location = new System.Drawing.Point(87, 55);
            this.delayCorrectionSetTextBox.Name = "delayCorrectionSetTextBox";
            this.delayCorrectionSetTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.delayCorrectionSetTextBox.Size = new System.Drawing.Size(41, 20);
            this.delayCorrectionSetTextBox.TabIndex = 42;
            this.delayCorrectionSetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delayCorrectionSetTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(134, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 20);
            this.label2.TabIndex = 41;
            this.label2.Text = "ns";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // setDelayCorrectionButton
            // 
            this.setDelayCorrectionButton.BackColor = System.Drawing.Color.Gray;
            this.setDelayCorrectionButton.Enabled = false;
            this.setDelayCorrectionButton.FadeOnFocus = true;
            this.setDelayCorrectionButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setDelayCorrectionButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.setDelayCorrectionButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.setDelayCorrectionButton.Location = new System.Drawing.Point(6, 55);
            this.setDelayCorrectionButton.Name = "setDelayCorrectionButton";
            this.setDelayCorrectionButton.Size = new System.Drawing.Size(74, 24);
            this.setDelayCorrectionButton.TabIndex = 40;
            this.setDelayCorrectionButton.Text = "Set";
            this.setDelayCorrectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setDelayCorrectionButton.Click += new System.EventHandler(this.setDelayCorrectionButton_Click);
            // 
            // delayCorrectionIncreaseTextBox
            // 
            this.delayCorrectionIncreaseTextBox.BackColor = System.Drawing.Color.Black;
            this.delayCorrectionIncreaseTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.delayCorrectionIncreaseTextBox.Enabled = false;
            this.delayCorrectionIncreaseTextBox.ForeColor = System.Drawing.Color.Lime;
            this.delayCorrectionIncreaseTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(0);
            this.delayCorrectionIncreaseTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.delayCorrectionIncreaseTextBox.Location = new System.Drawing.Point(87, 25);
            this.delayCorrectionIncreaseTextBox.Name = "delayCorrectionIncreaseTextBox";
            this.delayCorrectionIncreaseTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.delayCorrectionIncreaseTextBox.Size = new System.Drawing.Size(41, 20);
            this.delayCorrectionIncreaseTextBox.TabIndex = 17;
            this.delayCorrectionIncreaseTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delayCorrectionIncreaseTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // increaseDelayCorrectionButton
            // 
            this.increaseDelayCorrectionButton.BackColor = System.Drawing.Color.Gray;
            this.increaseDelayCorrectionButton.Enabled = false;
            this.increaseDelayCorrectionButton.FadeOnFocus = true;
            this.increaseDelayCorrectionButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.increaseDelayCorrectionButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.increaseDelayCorrectionButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.increaseDelayCorrectionButton.Location = new System.Drawing.Point(6, 21);
            this.increaseDelayCorrectionButton.Name = "increaseDelayCorrectionButton";
            this.increaseDelayCorrectionButton.Size = new System.Drawing.Size(74, 24);
            this.increaseDelayCorrectionButton.TabIndex = 39;
            this.increaseDelayCorrectionButton.Text = "Increase";
            this.increaseDelayCorrectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.increaseDelayCorrectionButton.Click += new System.EventHandler(this.increaseDelayCorrectionButton_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(134, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 20);
            this.label3.TabIndex = 11;
            this.label3.Text = "ns";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // minimizeWedgeDelayButton
            // 
            this.minimizeWedgeDelayButton.BackColor = System.Drawing.Color.Gray;
            this.minimizeWedgeDelayButton.Enabled = false;
            this.minimizeWedgeDelayButton.FadeOnFocus = true;
            this.minimizeWedgeDelayButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minimizeWedgeDelayButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.minimizeWedgeDelayButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.minimizeWedgeDelayButton.Location = new System.Drawing.Point(93, 528);
            this.minimizeWedgeDelayButton.Name = "minimizeWedgeDelayButton";
            this.minimizeWedgeDelayButton.Size = new System.Drawing.Size(176, 28);
            this.minimizeWedgeDelayButton.TabIndex = 44;
            this.minimizeWedgeDelayButton.Text = "Minimize wedge delay";
            this.minimizeWedgeDelayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.minimizeWedgeDelayButton.Click += new System.EventHandler(this.minimizeWedgeDelayButton_Click);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.pictureBox1);
            this.groupBoxGeneral.Controls.Add(this.setSoundVelocityButton);
            this.groupBoxGeneral.Controls.Add(this.soundVelocityTextBox);
            this.groupBoxGeneral.Controls.Add(this.label5);
            this.groupBoxGeneral.ForeColor = System.Drawing.Color.White;
            this.groupBoxGeneral.Location = new System.Drawing.Point(16, 341);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(163, 85);
            this.groupBoxGeneral.TabIndex = 44;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "Sound velocity";
            // 
            // setSoundVelocityButton
            // 
            this.setSoundVelocityButton.BackColor = System.Drawing.Color.Gray;
            this.setSoundVelocityButton.Enabled = false;
            this.setSoundVelocityButton.FadeOnFocus = true;
            this.setSoundVelocityButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setSoundVelocityButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.setSoundVelocityButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.setSoundVelocityButton.Location = new System.Drawing.Point(39, 52);
            this.setSoundVelocityButton.Name = "setSoundVelocityButton";
            this.setSoundVelocityButton.Size = new System.Drawing.Size(74, 24);
            this.setSoundVelocityButton.TabIndex = 44;
            this.setSoundVelocityButton.Text = "Set";
            this.setSoundVelocityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setSoundVelocityButton.Click += new System.EventHandler(this.setSoundVelocityButton_Click);
            // 
            // soundVelocityTextBox
            // 
            this.soundVelocityTextBox.BackColor = System.Drawing.Color.Black;
            this.soundVelocityTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.soundVelocityTextBox.Enabled = false;
            this.soundVelocityTextBox.ForeColor = System.Drawing.Color.Lime;
            this.soundVelocityTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.soundVelocityTextBox.Location = new System.Drawing.Point(7, 21);
            this.soundVelocityTextBox.Name = "soundVelocityTextBox";
            this.soundVelocityTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.soundVelocityTextBox.Size = new System.Drawing.Size(64, 20);
            this.soundVelocityTextBox.TabIndex = 17;
            this.soundVelocityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.soundVelocityTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(74, 22);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 20);
            this.label5.TabIndex = 11;
            this.label5.Text = "mm/s";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxGainCorrection
            // 
            this.groupBoxGainCorrection.Controls.Add(this.textBoxSetGainCorrection);
            this.groupBoxGainCorrection.Controls.Add(this.label4);
            this.groupBoxGainCorrection.Controls.Add(this.buttonSetGainCorrecion);
            this.groupBoxGainCorrection.Controls.Add(this.textBoxIncreaseGainCorrection);
            this.groupBoxGainCorrection.Controls.Add(this.buttonIncreaseGainCorrecion);
            this.groupBoxGainCorrection.Controls.Add(this.label6);
            this.groupBoxGainCorrection.ForeColor = System.Drawing.Color.White;
            this.groupBoxGainCorrection.Location = new System.Drawing.Point(185, 341);
            this.groupBoxGainCorrection.Name = "groupBoxGainCorrection";
            this.groupBoxGainCorrection.Size = new System.Drawing.Size(163, 85);
            this.groupBoxGainCorrection.TabIndex = 45;
            this.groupBoxGainCorrection.TabStop = false;
            this.groupBoxGainCorrection.Text = "Gain correction";
            // 
            // textBoxSetGainCorrection
            // 
            this.textBoxSetGainCorrection.BackColor = System.Drawing.Color.Black;
            this.textBoxSetGainCorrection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSetGainCorrection.Enabled = false;
            this.textBoxSetGainCorrection.ForeColor = System.Drawing.Color.Lime;
            this.textBoxSetGainCorrection.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.textBoxSetGainCorrection.Location = new System.Drawing.Point(87, 56);
            this.textBoxSetGainCorrection.Name = "textBoxSetGainCorrection";
            this.textBoxSetGainCorrection.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.textBoxSetGainCorrection.Size = new System.Drawing.Size(41, 20);
            this.textBoxSetGainCorrection.TabIndex = 42;
            this.textBoxSetGainCorrection.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxSetGainCorrection.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(134, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 20);
            this.label4.TabIndex = 41;
            this.label4.Text = "dB";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSetGainCorrecion
            // 
            this.buttonSetGainCorrecion.BackColor = System.Drawing.Color.Gray;
            this.buttonSetGainCorrecion.Enabled = false;
            this.buttonSetGainCorrecion.FadeOnFocus = true;
            this.buttonSetGainCorrecion.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSetGainCorrecion.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonSetGainCorrecion.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonSetGainCorrecion.Location = new System.Drawing.Point(6, 52);
            this.buttonSetGainCorrecion.Name = "buttonSetGainCorrecion";
            this.buttonSetGainCorrecion.Size = new System.Drawing.Size(74, 24);
            this.buttonSetGainCorrecion.TabIndex = 40;
            this.buttonSetGainCorrecion.Text = "Set";
            this.buttonSetGainCorrecion.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSetGainCorrecion.Click += new System.EventHandler(this.buttonSetGainCorrecion_Click);
            // 
            // textBoxIncreaseGainCorrection
            // 
            this.textBoxIncreaseGainCorrection.BackColor = System.Drawing.Color.Black;
            this.textBoxIncreaseGainCorrection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxIncreaseGainCorrection.Enabled = false;
            this.textBoxIncreaseGainCorrection.ForeColor = System.Drawing.Color.Lime;
            this.textBoxIncreaseGainCorrection.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.SingleClickAndDrag;
            this.textBoxIncreaseGainCorrection.Location = new System.Drawing.Point(87, 21);
            this.textBoxIncreaseGainCorrection.Name = "textBoxIncreaseGainCorrection";
            this.textBoxIncreaseGainCorrection.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.textBoxIncreaseGainCorrection.Size = new System.Drawing.Size(41, 20);
            this.textBoxIncreaseGainCorrection.TabIndex = 17;
            this.textBoxIncreaseGainCorrection.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxIncreaseGainCorrection.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // buttonIncreaseGainCorrecion
            // 
            this.buttonIncreaseGainCorrecion.BackColor = System.Drawing.Color.Gray;
            this.buttonIncreaseGainCorrecion.Enabled = false;
            this.buttonIncreaseGainCorrecion.FadeOnFocus = true;
            this.buttonIncreaseGainCorrecion.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonIncreaseGainCorrecion.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonIncreaseGainCorrecion.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonIncreaseGainCorrecion.Location = new System.Drawing.Point(6, 18);
            this.buttonIncreaseGainCorrecion.Name = "buttonIncreaseGainCorrecion";
            this.buttonIncreaseGainCorrecion.Size = new System.Drawing.Size(74, 24);
            this.buttonIncreaseGainCorrecion.TabIndex = 39;
            this.buttonIncreaseGainCorrecion.Text = "Increase";
            this.buttonIncreaseGainCorrecion.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonIncreaseGainCorrecion.Click += new System.EventHandler(this.buttonIncreaseGainCorrecion_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(134, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 20);
            this.label6.TabIndex = 11;
            this.label6.Text = "dB";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ButtonSaveCalibration
            // 
            this.ButtonSaveCalibration.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSaveCalibration.Image = global::ivF1.Properties.Resources.Save;
            this.ButtonSaveCalibration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonSaveCalibration.Location = new System.Drawing.Point(114, 2);
            this.ButtonSaveCalibration.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ButtonSaveCalibration.Name = "ButtonSaveCalibration";
            this.ButtonSaveCalibration.Size = new System.Drawing.Size(114, 31);
            this.ButtonSaveCalibration.TabIndex = 46;
            this.ButtonSaveCalibration.Text = "Save to file...";
            this.ButtonSaveCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonSaveCalibration.UseVisualStyleBackColor = true;
            this.ButtonSaveCalibration.Click += new System.EventHandler(this.ButtonSaveCalibration_Click);
            // 
            // ButtonLoadCalibration
            // 
            this.ButtonLoadCalibration.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonLoadCalibration.Image = global::ivF1.Properties.Resources.folder3;
            this.ButtonLoadCalibration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonLoadCalibration.Location = new System.Drawing.Point(234, 2);
            this.ButtonLoadCalibration.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ButtonLoadCalibration.Name = "ButtonLoadCalibration";
            this.ButtonLoadCalibration.Size = new System.Drawing.Size(114, 31);
            this.ButtonLoadCalibration.TabIndex = 45;
            this.ButtonLoadCalibration.Text = "Load from file...";
            this.ButtonLoadCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonLoadCalibration.UseVisualStyleBackColor = true;
            this.ButtonLoadCalibration.Click += new System.EventHandler(this.ButtonLoadCalibration_Click);
            // 
            // buttonResetSPOrigin
            // 
            this.buttonResetSPOrigin.BackColor = System.Drawing.Color.Gray;
            this.buttonResetSPOrigin.Enabled = false;
            this.buttonResetSPOrigin.FadeOnFocus = true;
            this.buttonResetSPOrigin.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonResetSPOrigin.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonResetSPOrigin.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonResetSPOrigin.Location = new System.Drawing.Point(93, 564);
            this.buttonResetSPOrigin.Name = "buttonResetSPOrigin";
            this.buttonResetSPOrigin.Size = new System.Drawing.Size(176, 26);
            this.buttonResetSPOrigin.TabIndex = 47;
            this.buttonResetSPOrigin.Text = "Reset sound path origin";
            this.buttonResetSPOrigin.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonResetSPOrigin.Click += new System.EventHandler(this.buttonResetSPOrigin_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::ivF1.Properties.Resources.Calibre1;
            this.pictureBox1.Location = new System.Drawing.Point(117, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 33);
            this.pictureBox1.TabIndex = 45;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // ivF1ScanAdvancedCalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.buttonResetSPOrigin);
            this.Controls.Add(this.groupBoxGainCorrection);
            this.Controls.Add(this.ButtonSaveCalibration);
            this.Controls.Add(this.ButtonLoadCalibration);
            this.Controls.Add(this.groupBoxGeneral);
            this.Controls.Add(this.minimizeWedgeDelayButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.GroupBoxBaseDelay);
            this.Controls.Add(this.dataGridView1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ivF1ScanAdvancedCalibrationControl";
            this.Size = new System.Drawing.Size(360, 601);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.GroupBoxBaseDelay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.baseDelaySetTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.baseDelayIncreaseTextBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.delayCorrectionSetTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delayCorrectionIncreaseTextBox)).EndInit();
            this.groupBoxGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.soundVelocityTextBox)).EndInit();
            this.groupBoxGainCorrection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSetGainCorrection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIncreaseGainCorrection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private GlassButton increaseBaseDelayButton;
        private System.Windows.Forms.GroupBox GroupBoxBaseDelay;
        private NumericEdit baseDelayIncreaseTextBox;
        private System.Windows.Forms.Label LabelUnit2;
        private GlassButton setBaseDelayButton;
        private NumericEdit baseDelaySetTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private NumericEdit delayCorrectionSetTextBox;
        private System.Windows.Forms.Label label2;
        private GlassButton setDelayCorrectionButton;
        private NumericEdit delayCorrectionIncreaseTextBox;
        private GlassButton increaseDelayCorrectionButton;
        private System.Windows.Forms.Label label3;
        private GlassButton minimizeWedgeDelayButton;
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private NumericEdit soundVelocityTextBox;
        private System.Windows.Forms.Label label5;
        private GlassButton setSoundVelocityButton;
        private System.Windows.Forms.Button ButtonLoadCalibration;
        private System.Windows.Forms.Button ButtonSaveCalibration;
        private System.Windows.Forms.GroupBox groupBoxGainCorrection;
        private NumericEdit textBoxSetGainCorrection;
        private System.Windows.Forms.Label label4;
        private GlassButton buttonSetGainCorrecion;
        private NumericEdit textBoxIncreaseGainCorrection;
        private GlassButton buttonIncreaseGainCorrecion;
        private System.Windows.Forms.Label label6;
        private GlassButton buttonResetSPOrigin;
        private System.Windows.Forms.PictureBox pictureBox1;
	}
}
