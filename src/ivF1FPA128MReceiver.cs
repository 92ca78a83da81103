/*
 * A Windows Forms panel that shows and edits the receiver settings of a physical channel whose RX
 * module is FPA128M: analog gain, a per-shot correction gain, digital gain, a read-only total
 * gain, and the mute switch and mute length. RefreshReceiver copies values from the channel's RX
 * settings and active focal law into the controls. Each editable control's change handler sends
 * the new value to the command processor for the active physical channel. ElectronicSystem must be
 * set before RefreshReceiver runs or any handler fires, because all of them dereference it without
 * a null check.
 */
using MutGUIKernel;
using mutKernel;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ivF1Commands.Entities;
using WivF1;

namespace ivF1
{
	[ToolboxItem(false)]
	public class ivF1FPA128MReceiver : ivCustomizableFormatUserControl
    {
        /// <summary>
        /// Starts as null and is only set through ElectronicSystem. It supplies the active channel
        /// index, the channel list, the acquisition manager and the command processor.
        /// </summary>
        ivF1 m_electronic_system = null;
        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                m_electronic_system = value;
            }
        }
       
        

        


        
        /// <summary>
        /// Every interactive control is created disabled. Nothing can be edited until
        /// RefreshReceiver or EnableUI turns the controls on.
        /// </summary>
        public ivF1FPA128MReceiver()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        private System.Windows.Forms.GroupBox groupBox10;
        /// <summary>
        /// Accepts values from 0 upward with no upper limit; values below 0 are coerced to 0.
        /// RefreshReceiver displays the value in the channel's sound-path unit, not in raw samples.
        /// </summary>
        private NumericEdit MuteLengthEdit;
        private System.Windows.Forms.Label label23;
        private NationalInstruments.UI.WindowsForms.Switch MuteEnableSwitch;
        private System.Windows.Forms.GroupBox groupBox7;
        private Knob KnobDB;
        private NumericEdit NumericEditDB;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label LabelUnit1;
        private Knob KnobDigitalDB;
        private NumericEdit NumericEditDigitalDB;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Display only: its interaction mode is None and no handler is attached. RefreshReceiver
        /// is the only code that writes it.
        /// </summary>
        private NumericEdit TotalGainEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private Knob KnobCorrectionDB;
        private NumericEdit NumericEditCorrectionDB;
        private System.Windows.Forms.Label label3;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Ranges set here: analog gain 0–100 dB, correction and digital gain 0–40 dB, and total
        /// gain 0–120 dB. All of them coerce out-of-range values and snap to 0.1 dB steps. Each
        /// knob and its numeric edit are wired to separate handlers that issue the same command.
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.KnobCorrectionDB = new NationalInstruments.UI.WindowsForms.Knob();
            this.NumericEditCorrectionDB = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MuteLengthEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MuteEnableSwitch)).BeginInit();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TotalGainEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDigitalDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDigitalDB)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KnobCorrectionDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditCorrectionDB)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.LabelUnit1);
            this.groupBox10.Controls.Add(this.MuteLengthEdit);
            this.groupBox10.Controls.Add(this.label23);
            this.groupBox10.Controls.Add(this.MuteEnableSwitch);
            this.groupBox10.ForeColor = System.Drawing.Color.White;
            this.groupBox10.Location = new System.Drawing.Point(549, -1);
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
            this.MuteLengthEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditValue;
            this.MuteLengthEdit.Location = new System.Drawing.Point(57, 86);
            this.MuteLengthEdit.Name = "MuteLengthEdit";
            this.MuteLengthEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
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
            this.label23.Location = new System.Drawing.Point(4, 88);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(47, 20);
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
            this.groupBox7.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.groupBox7.ForeColor = System.Drawing.Color.White;
            this.groupBox7.Location = new System.Drawing.Point(3, -4);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(176, 226);
            this.groupBox7.TabIndex = 20;
            this.groupBox7.TabStop = false;
            // 
            // KnobDB
            // 
            this.KnobDB.Caption = "Gain dB";
            this.KnobDB.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.KnobDB.CaptionForeColor = System.Drawing.Color.LightGray;
            this.KnobDB.CoercionInterval = 0.1D;
            this.KnobDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.KnobDB.DialColor = System.Drawing.Color.Black;
            this.KnobDB.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.KnobDB.Enabled = false;
            this.KnobDB.ForeColor = System.Drawing.Color.White;
            this.KnobDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            this.KnobDB.Location = new System.Drawing.Point(6, 14);
            this.KnobDB.MajorDivisions.Interval = 1;
            this.KnobDB.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobDB.Name = "KnobDB";
            this.KnobDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.KnobDB.PointerColor = System.Drawing.Color.Red;
            this.KnobDB.Range = new NationalInstruments.UI.Range(0D, 100D);
            this.KnobDB.ScaleBaseLineVisible = true;
            this.KnobDB.Size = new System.Drawing.Size(164, 177);
            this.KnobDB.TabIndex = 3;
            this.KnobDB.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "0.0 dB");
            this.KnobDB.Value = 100;
            this.KnobDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnKnobDBAfterChangeValue);
            // 
            // NumericEditDB
            // 
            this.NumericEditDB.BackColor = System.Drawing.Color.Black;
            this.NumericEditDB.CoercionInterval = 0.1D;
            this.NumericEditDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.NumericEditDB.Enabled = false;
            this.NumericEditDB.ForeColor = System.Drawing.Color.White;
            this.NumericEditDB.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.NumericEditDB.InteractionMode = ((NationalInstruments.UI.NumericEditInteractionModes)((NationalInstruments.UI.NumericEditInteractionModes.EditValue | NationalInstruments.UI.NumericEditInteractionModes.EditRange)));
            this.NumericEditDB.Location = new System.Drawing.Point(71, 194);
            this.NumericEditDB.Name = "NumericEditDB";
            this.NumericEditDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.NumericEditDB.Range = new NationalInstruments.UI.Range(0D, 100D);
            this.NumericEditDB.Size = new System.Drawing.Size(81, 26);
            this.NumericEditDB.TabIndex = 4;
            this.NumericEditDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NumericEditDB.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.MinMax;
            this.NumericEditDB.Value = 100D;
            this.NumericEditDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnNumericEditDBAfterChangeValue);
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(23, 198);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(42, 20);
            this.label19.TabIndex = 5;
            this.label19.Text = "Gain";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TotalGainEdit
            // 
            this.TotalGainEdit.BackColor = System.Drawing.Color.Black;
            this.TotalGainEdit.CoercionInterval = 0.1D;
            this.TotalGainEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.TotalGainEdit.Enabled = false;
            this.TotalGainEdit.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.TotalGainEdit.ForeColor = System.Drawing.Color.White;
            this.TotalGainEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.TotalGainEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.None;
            this.TotalGainEdit.Location = new System.Drawing.Point(245, 14);
            this.TotalGainEdit.Name = "TotalGainEdit";
            this.TotalGainEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.TotalGainEdit.Range = new NationalInstruments.UI.Range(0D, 120D);
            this.TotalGainEdit.Size = new System.Drawing.Size(81, 26);
            this.TotalGainEdit.TabIndex = 9;
            this.TotalGainEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TotalGainEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.TotalGainEdit.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.MinMax;
            this.TotalGainEdit.Value = 100D;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(167, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 20);
            this.label2.TabIndex = 10;
            this.label2.Text = "Total Gain";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KnobDigitalDB
            // 
            this.KnobDigitalDB.Caption = "Digital Gain dB";
            this.KnobDigitalDB.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.KnobDigitalDB.CaptionForeColor = System.Drawing.Color.LightGray;
            this.KnobDigitalDB.CoercionInterval = 0.1D;
            this.KnobDigitalDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.KnobDigitalDB.DialColor = System.Drawing.Color.Black;
            this.KnobDigitalDB.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.KnobDigitalDB.Enabled = false;
            this.KnobDigitalDB.ForeColor = System.Drawing.Color.White;
            this.KnobDigitalDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            this.KnobDigitalDB.Location = new System.Drawing.Point(6, 14);
            this.KnobDigitalDB.MajorDivisions.Interval = 1;
            this.KnobDigitalDB.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobDigitalDB.Name = "KnobDigitalDB";
            this.KnobDigitalDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.KnobDigitalDB.PointerColor = System.Drawing.Color.Red;
            this.KnobDigitalDB.Range = new NationalInstruments.UI.Range(0D, 40D);
            this.KnobDigitalDB.ScaleBaseLineVisible = true;
            this.KnobDigitalDB.Size = new System.Drawing.Size(164, 177);
            this.KnobDigitalDB.TabIndex = 6;
            this.KnobDigitalDB.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "0.0 dB");
            this.KnobDigitalDB.Value = 40;
            this.KnobDigitalDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnKnobDigitalDBAfterChangeValue);
            // 
            // NumericEditDigitalDB
            // 
            this.NumericEditDigitalDB.BackColor = System.Drawing.Color.Black;
            this.NumericEditDigitalDB.CoercionInterval = 0.1D;
            this.NumericEditDigitalDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.NumericEditDigitalDB.Enabled = false;
            this.NumericEditDigitalDB.ForeColor = System.Drawing.Color.White;
            this.NumericEditDigitalDB.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.NumericEditDigitalDB.InteractionMode = ((NationalInstruments.UI.NumericEditInteractionModes)((NationalInstruments.UI.NumericEditInteractionModes.EditValue | NationalInstruments.UI.NumericEditInteractionModes.EditRange)));
            this.NumericEditDigitalDB.Location = new System.Drawing.Point(102, 192);
            this.NumericEditDigitalDB.Name = "NumericEditDigitalDB";
            this.NumericEditDigitalDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.NumericEditDigitalDB.Range = new NationalInstruments.UI.Range(0D, 40D);
            this.NumericEditDigitalDB.Size = new System.Drawing.Size(70, 26);
            this.NumericEditDigitalDB.TabIndex = 7;
            this.NumericEditDigitalDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NumericEditDigitalDB.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.MinMax;
            this.NumericEditDigitalDB.Value = 40D;
            this.NumericEditDigitalDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnNumericEditDigitalDBAfterChangeValue);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(6, 194);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "Digital Gain";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.KnobDigitalDB);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.NumericEditDigitalDB);
            this.groupBox2.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(367, -2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(176, 224);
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
            this.groupBox3.Size = new System.Drawing.Size(539, 46);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Total Gain";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.KnobCorrectionDB);
            this.groupBox4.Controls.Add(this.NumericEditCorrectionDB);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.groupBox4.ForeColor = System.Drawing.Color.White;
            this.groupBox4.Location = new System.Drawing.Point(185, -3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(176, 225);
            this.groupBox4.TabIndex = 27;
            this.groupBox4.TabStop = false;
            // 
            // KnobCorrectionDB
            // 
            this.KnobCorrectionDB.Caption = "Correction Gain dB";
            this.KnobCorrectionDB.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.KnobCorrectionDB.CaptionForeColor = System.Drawing.Color.LightGray;
            this.KnobCorrectionDB.CoercionInterval = 0.1D;
            this.KnobCorrectionDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.KnobCorrectionDB.DialColor = System.Drawing.Color.Black;
            this.KnobCorrectionDB.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.KnobCorrectionDB.Enabled = false;
            this.KnobCorrectionDB.ForeColor = System.Drawing.Color.White;
            this.KnobCorrectionDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            this.KnobCorrectionDB.Location = new System.Drawing.Point(6, 14);
            this.KnobCorrectionDB.MajorDivisions.Interval = 1;
            this.KnobCorrectionDB.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobCorrectionDB.Name = "KnobCorrectionDB";
            this.KnobCorrectionDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.KnobCorrectionDB.PointerColor = System.Drawing.Color.Red;
            this.KnobCorrectionDB.Range = new NationalInstruments.UI.Range(0D, 40D);
            this.KnobCorrectionDB.ScaleBaseLineVisible = true;
            this.KnobCorrectionDB.Size = new System.Drawing.Size(164, 177);
            this.KnobCorrectionDB.TabIndex = 3;
            this.KnobCorrectionDB.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "0.0 dB");
            this.KnobCorrectionDB.Value = 40;
            this.KnobCorrectionDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnKnobCorrectionDBAfterChangeValue);
            // 
            // NumericEditCorrectionDB
            // 
            this.NumericEditCorrectionDB.BackColor = System.Drawing.Color.Black;
            this.NumericEditCorrectionDB.CoercionInterval = 0.1D;
            this.NumericEditCorrectionDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.NumericEditCorrectionDB.Enabled = false;
            this.NumericEditCorrectionDB.ForeColor = System.Drawing.Color.White;
            this.NumericEditCorrectionDB.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.NumericEditCorrectionDB.InteractionMode = ((NationalInstruments.UI.NumericEditInteractionModes)((NationalInstruments.UI.NumericEditInteractionModes.EditValue | NationalInstruments.UI.NumericEditInteractionModes.EditRange)));
            this.NumericEditCorrectionDB.Location = new System.Drawing.Point(71, 193);
            this.NumericEditCorrectionDB.Name = "NumericEditCorrectionDB";
            this.NumericEditCorrectionDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.NumericEditCorrectionDB.Range = new NationalInstruments.UI.Range(0D, 40D);
            this.NumericEditCorrectionDB.Size = new System.Drawing.Size(77, 26);
            this.NumericEditCorrectionDB.TabIndex = 4;
            this.NumericEditCorrectionDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NumericEditCorrectionDB.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.MinMax;
            this.NumericEditCorrectionDB.Value = 40D;
            this.NumericEditCorrectionDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnNumericEditCorrectionDBAfterChangeValue);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(29, 197);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Gain";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ivF1FPA128MReceiver
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.groupBox7);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.MaximumSize = new System.Drawing.Size(715, 280);
            this.Name = "ivF1FPA128MReceiver";
            this.Size = new System.Drawing.Size(715, 280);
            this.groupBox10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MuteLengthEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MuteEnableSwitch)).EndInit();
            this.groupBox7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KnobDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TotalGainEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDigitalDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDigitalDB)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KnobCorrectionDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditCorrectionDB)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        

        /// <summary>
        /// Returns early without touching any control if the active focal law lacks a raw or
        /// firmware channel, or if the RX module is not FPA128M.
        /// </summary>
        public void RefreshReceiver(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw active_shot = channel.ActiveFocalLaw;
            // Read before the null checks below, so this line does not depend on them.
            ivFPA128MFocalLaw fw_law = active_shot.FocalLaw;

            if (active_shot.ChannelFW == null || active_shot.ChannelRAW == null)
                return;

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            // The cast is only valid because of the module-type check just above.
            ivSettingFPA128M setting_rx = (ivSettingFPA128M)(channel.SettingRX);
            // The mute length can only be edited while mute is enabled in the settings.
            if(setting_rx.Mute.Enable)
            {
                if(!this.MuteLengthEdit.Enabled)
                    this.MuteLengthEdit.Enabled = true;
            }
            else
            {
                if(this.MuteLengthEdit.Enabled)
                    this.MuteLengthEdit.Enabled = false;
            }
            
            // The mute switch is re-enabled on every refresh that passes the early-return checks.
            if(!this.MuteEnableSwitch.Enabled)
                this.MuteEnableSwitch.Enabled = true;

            // Calibration mode enables all six gain controls. Outside calibration mode, this block
            // leaves their enabled state unchanged.
            if (m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                if (!this.NumericEditDB.Enabled)
                    this.NumericEditDB.Enabled = true;

                if (!this.NumericEditCorrectionDB.Enabled)
                    this.NumericEditCorrectionDB.Enabled = true;

                if (!this.NumericEditDigitalDB.Enabled)
                    this.NumericEditDigitalDB.Enabled = true;

                if (!this.KnobDB.Enabled)
                    this.KnobDB.Enabled = true;

                if (!this.KnobCorrectionDB.Enabled)
                    this.KnobCorrectionDB.Enabled = true;

                if (!this.KnobDigitalDB.Enabled)
                    this.KnobDigitalDB.Enabled = true;

            }

            // gain data
            

            this.KnobDB.Enabled = setting_rx.FocalLawsRX.Count > 0;
            // These two assignments override the calibration-mode block for the analog gain
            // controls. With no RX focal laws, they are disabled even in calibration mode. With at
            // least one RX focal law, they are enabled even outside calibration mode.
            this.NumericEditDB.Enabled = setting_rx.FocalLawsRX.Count > 0;

            // Gains are stored as integer tenths of a dB. For example, a Gain of 235 is shown as
            // 23.5 dB.
            this.KnobDB.Value = (double)setting_rx.Gain / 10;
            this.NumericEditDB.Value = (double)setting_rx.Gain / 10;

            this.KnobDigitalDB.Value = (double)setting_rx.DigitalGain / 10;
            this.NumericEditDigitalDB.Value = (double)setting_rx.DigitalGain / 10;

            // The correction gain is only read when RX focal laws exist. Otherwise the correction
            // controls keep whatever value they showed before.
            if (setting_rx.FocalLawsRX.Count > 0)
            {
                this.KnobCorrectionDB.Value = (double)fw_law.CorrectionGain / 10;
                this.NumericEditCorrectionDB.Value = (double)fw_law.CorrectionGain / 10;
                // Total gain is the sum of the three gains in dB. For example, Gain 300,
                // correction 50 and digital 120 give 30.0 + 5.0 + 12.0 = 47.0 dB. Any sum above
                // 120 is coerced to 120 by the control's range.
                this.TotalGainEdit.Value = (double)(setting_rx.Gain) / 10 + (double)(fw_law.CorrectionGain) / 10 + (double)(setting_rx.DigitalGain) / 10;

            }
            else
                this.TotalGainEdit.Value = (double)(setting_rx.Gain) / 10 + (double)(setting_rx.DigitalGain) / 10;

            // The unit label beside the mute length follows the channel's sound-path unit.
            mutUnit u = channel.SoundPathUnit;
            LabelUnit1.Text = u.Label;
            
            this.MuteEnableSwitch.Value = setting_rx.Mute.Enable;

            // Mute length is stored in samples and converted to the displayed unit using the
            // firmware and raw channels of the active shot.
            MuteLengthEdit.Value = active_shot.ChannelFW.ConvertSampleToUnit(setting_rx.Mute.Length, u, active_shot.ChannelRAW);


        }

        

        

        #region events
        /// <summary>
        /// Only final value changes are acted on; DataChanging events are skipped. The new value in
        /// dB goes out as the analog gain for the active channel.
        /// </summary>
        private void OnKnobDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            // Skips the command when the active channel index falls outside the channel list, for
            // example when the index is negative.
            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            // For non-FPA128M channels the edit stays on screen but is never sent.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;


            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetAnalogGain((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,
                e.NewValue);
        }

        /// <summary>
        /// Issues the same analog-gain command as the knob handler, for edits made in the numeric
        /// field.
        /// </summary>
        private void OnNumericEditDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetAnalogGain((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,
                e.NewValue);
        }

        /// <summary>
        /// Sends the switch's current Value rather than anything carried by the event.
        /// </summary>
        private void OnMuteEnableStateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {

            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            // Mute enable is sent for the whole active channel, not for a single shot.
            processor.SetMuteEnable((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,
            this.MuteEnableSwitch.Value);
        }

        /// <summary>
        /// Sends e.NewValue exactly as shown, in the displayed unit. No conversion back to samples
        /// is made in this handler.
        /// </summary>
        private void OnMuteLengthAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

           ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
           processor.SetMuteLength((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,
            e.NewValue);

        }

        /// <summary>
        /// Switches all eight editable controls together. TotalGainEdit is left unchanged because
        /// it is display only.
        /// </summary>
        public void EnableUI(bool enable)
        {
            this.NumericEditDB.Enabled = enable;
            this.NumericEditDigitalDB.Enabled = enable;
            this.NumericEditCorrectionDB.Enabled = enable;

            this.MuteEnableSwitch.Enabled = enable;
            this.MuteLengthEdit.Enabled = enable;

            this.KnobDB.Enabled = enable;
            this.KnobDigitalDB.Enabled = enable;
            this.KnobCorrectionDB.Enabled = enable;
        }
        /// <summary>
        /// Sends the knob's new value in dB as the digital gain of the active channel.
        /// </summary>
        private void OnKnobDigitalDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetDigitalGain((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,
            e.NewValue);
        }
        /// <summary>
        /// Issues the same digital-gain command as the knob handler, for edits made in the numeric
        /// field.
        /// </summary>
        private void OnNumericEditDigitalDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetDigitalGain((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,
            e.NewValue);
        }
        /// <summary>
        /// Unlike the other gain handlers, this command targets one shot: the channel's ActiveShot,
        /// wrapped in a shot request object. The module type is not checked here; only the channel
        /// index is.
        /// </summary>
        private void OnKnobCorrectionDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            // The correction is applied only to the shot that is active when the event fires.
            processor.SetAnalogGainCorrection((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, new ivF1RequestObjectShot(channel.ActiveShot),
                e.NewValue);
        }

        /// <summary>
        /// Issues the same per-shot correction command as the knob handler, for edits made in the
        /// numeric field.
        /// </summary>
        private void OnNumericEditCorrectionDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.DataChanging)
                return;

            if ((int)m_electronic_system.ActivePhysicalChannel < 0 || (int)m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[(int)m_electronic_system.ActivePhysicalChannel];

            global::ivF1.CommandServer.ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
            processor.SetAnalogGainCorrection((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, new ivF1RequestObjectShot(channel.ActiveShot),
                e.NewValue);
        }
        #endregion
    }
}
