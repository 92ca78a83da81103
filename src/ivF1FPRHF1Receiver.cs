/*
 * Shows and edits the receiver gain of a channel whose module is FPRHF1, using a knob and a
 * numeric edit that both cover 0–80 dB in steps of 0.1. RefreshReceiver converts the channel's
 * stored gain into dB and writes it into both controls. A user change on either control sends the
 * new value as an analog gain command for the system's active physical channel. The system object
 * comes from ElectronicSystem and must be set before any control can be used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;

using ivF1.CommandServer;
using ivF1Commands.Entities;

namespace ivF1
{
    [ToolboxItem(false)]
    public class ivF1FPRHF1Receiver : MutGUIKernel.ivCustomizableFormatUserControl
    {
        private ivF1 m_electronic_system = null;
        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        public ivF1FPRHF1Receiver()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns without touching the controls if the active focal law lacks either its ChannelFW
        /// or ChannelRAW entry, or if the channel is not an FPRHF1 module.
        /// </summary>
        public void RefreshReceiver(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            if (focal_law.ChannelFW == null || focal_law.ChannelRAW == null)
                return;

            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                return;

            ivSettingFPRHF1 setting_fprh_f1 = (ivSettingFPRHF1)channel.SettingRX;

            // In calibration mode the gain controls are switched on here even if EnableUI turned
            // them off. Outside calibration mode their enabled state is left as it is.
            if (m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                if (!NumericEditDB.Enabled)
                    NumericEditDB.Enabled = true;

                if (!KnobDB.Enabled)
                    KnobDB.Enabled = true;
            }

            // The stored gain is divided by ten for display, so 405 shows as 40.5 dB. Both
            // controls get the same value so they agree, and because these are code assignments
            // their handlers see Programmatic and send nothing.
            KnobDB.Value = setting_fprh_f1.Gain / 10.0;
            NumericEditDB.Value = setting_fprh_f1.Gain / 10.0;
        }

        public void EnableUI(bool enable)
        {
            KnobDB.Enabled = enable;
            NumericEditDB.Enabled = enable;
        }

        private IContainer components;
        private GroupBox groupBox7;
        private Knob KnobDB;
        private NumericEdit NumericEditDB;
        private Label label19;


        // RECEIVER
        //---------------------------------
        private void OnKnobDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                // "run command and exit".

                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                    return;

                ivF1CommandProcessor cpr = m_electronic_system.CommandServer.CommandProcessor;
                // The knob's new value is sent in the units it displays, after the knob has
                // coerced it to a 0.1 dB step within 0–80.
                cpr.SetAnalogGain((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (double)e.NewValue);
            }
        }

        private void OnNumericEditDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                // "run command and exit".

                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                    return;

                ivF1CommandProcessor cpr = m_electronic_system.CommandServer.CommandProcessor;
                // Sends the same command as the knob handler, so typing or scrolling in the edit
                // sets the gain in the same way.
                cpr.SetAnalogGain((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (double)e.NewValue);
            }
        }

        //---------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox7 = new GroupBox();
            KnobDB = new Knob();
            NumericEditDB = new NationalInstruments.UI.WindowsForms.NumericEdit();
            label19 = new Label();
            groupBox7.SuspendLayout();
            ((ISupportInitialize)(KnobDB)).BeginInit();
            ((ISupportInitialize)(NumericEditDB)).BeginInit();
            SuspendLayout();
            // 
            // groupBox7
            // 
            groupBox7.BackColor = System.Drawing.Color.Transparent;
            groupBox7.Controls.Add(KnobDB);
            groupBox7.Controls.Add(NumericEditDB);
            groupBox7.Controls.Add(label19);
            groupBox7.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            groupBox7.ForeColor = System.Drawing.Color.White;
            groupBox7.Location = new System.Drawing.Point(3, 4);
            groupBox7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox7.Name = "groupBox7";
            groupBox7.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox7.Size = new System.Drawing.Size(224, 250);
            groupBox7.TabIndex = 28;
            groupBox7.TabStop = false;
            groupBox7.Text = "Gain";
            // 
            // KnobDB
            // 
            KnobDB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            KnobDB.Caption = "Gain";
            KnobDB.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            KnobDB.CaptionForeColor = System.Drawing.Color.White;
            KnobDB.CoercionInterval = 0.1D;
            KnobDB.CoercionMode = NumericCoercionMode.ToInterval;
            KnobDB.DialColor = System.Drawing.Color.Black;
            KnobDB.EditRangeNumericFormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
            KnobDB.Enabled = false;
            KnobDB.ForeColor = System.Drawing.Color.White;
            KnobDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            KnobDB.Location = new System.Drawing.Point(5, 16);
            KnobDB.MajorDivisions.Interval = 1.0D;
            KnobDB.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "F0");
            KnobDB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            KnobDB.Name = "KnobDB";
            KnobDB.OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
            KnobDB.PointerColor = System.Drawing.Color.Red;
            KnobDB.Range = new Range(0D, 80D);
            KnobDB.ScaleBaseLineVisible = true;
            KnobDB.Size = new System.Drawing.Size(215, 198);
            KnobDB.TabIndex = 3;
            KnobDB.ToolTipFormat = new FormatString(FormatStringMode.Numeric, "0.0 dB");
            KnobDB.Value = 40D;
            KnobDB.AfterChangeValue += new AfterChangeNumericValueEventHandler(OnKnobDBAfterChangeValue);
            // 
            // NumericEditDB
            // 
            NumericEditDB.BackColor = System.Drawing.Color.Black;
            NumericEditDB.CoercionInterval = 0.1D;
            NumericEditDB.CoercionMode = NumericCoercionMode.ToInterval;
            NumericEditDB.Enabled = false;
            NumericEditDB.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            NumericEditDB.ForeColor = System.Drawing.Color.White;
            NumericEditDB.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
            NumericEditDB.InteractionMode = NumericEditInteractionModes.MouseWheelAndKeyInputs;
            NumericEditDB.Location = new System.Drawing.Point(89, 218);
            NumericEditDB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            NumericEditDB.Name = "NumericEditDB";
            NumericEditDB.OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
            NumericEditDB.Range = new Range(0D, 80D);
            NumericEditDB.Size = new System.Drawing.Size(87, 26);
            NumericEditDB.TabIndex = 4;
            NumericEditDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            NumericEditDB.ValidationMode = NumericEditValidationMode.CoercionAndValueChanged;
            NumericEditDB.Value = 40D;
            NumericEditDB.AfterChangeValue += new AfterChangeNumericValueEventHandler(OnNumericEditDBAfterChangeValue);
            // 
            // label19
            // 
            label19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            label19.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            label19.ForeColor = System.Drawing.Color.White;
            label19.Location = new System.Drawing.Point(45, 218);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(38, 25);
            label19.TabIndex = 5;
            label19.Text = "Gain";
            label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ivF1FPRHF1Receiver
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            Controls.Add(groupBox7);
            Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MaximumSize = new System.Drawing.Size(234, 311);
            Name = "ivF1FPRHF1Receiver";
            Size = new System.Drawing.Size(234, 262);
            groupBox7.ResumeLayout(false);
            ((ISupportInitialize)(KnobDB)).EndInit();
            ((ISupportInitialize)(NumericEditDB)).EndInit();
            ResumeLayout(false);

        }

    }
}
