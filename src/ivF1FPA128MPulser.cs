/*
 * Shows and edits the transmit pulse of the active physical channel when its transmit module is an
 * FPA128M. RefreshPulser loads the stored pulse width, the frequency derived from it and the TX
 * enable flag into the controls. The width and frequency handlers each turn a user edit into a
 * pulse width and send it through the command processor of ElectronicSystem. The TX switch only
 * displays the stored flag, since no handler is attached to it here. ElectronicSystem must be set
 * before the user edits anything, and EnableUI(true) must be called to unlock the initially
 * disabled controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ivF1
{
    /// <summary>
    /// Summary description for ivF1FPA128MPulser.
    /// </summary>
    [ToolboxItem(false)]
    public class ivF1FPA128MPulser : MutGUIKernel.ivCustomizableFormatUserControl
    {
        #region Class Atributes

        /// <summary>
        /// Supplies the active channel index, the channel list and the command processor used by
        /// both handlers.
        /// </summary>
        private ivF1 m_electronic_system;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Class Properties

        public ivF1 ElectronicSystem
        {
            get { return this.m_electronic_system; }
            set
            {
                this.m_electronic_system = value;
            }
        }

        #endregion

        #region Class Constructors

        public ivF1FPA128MPulser()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region Class Methods


        public void RefreshPulser(ivF1PhysicalChannel channel)
        {
            if(channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivSettingFPA128M setting_tx = (ivSettingFPA128M)channel.SettingTX;

            this.TXOnSwitch.Value = setting_tx.Scan.EnableTX;

            this.PulseWidthEdit.Value = (double)setting_tx.PulseWidth;
            // Frequency is 1000 / (2 × width), so a 40 ns width gives 12.5, and the width range
            // 20..500 maps onto the frequency range 25..1.
            this.FrequencyEdit.Value = 1000d / (setting_tx.PulseWidth * 2d);
        }

        private void OnPulseWidthChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // Ignores values set in code, as in RefreshPulser, so loading a channel does not
            // resend its settings.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel active_channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];

            // Checks the transmit setting, not the receive setting that the filter panel checks.
            if (active_channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            CommandServer.ivF1CommandProcessor command_processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Editing the width does not update FrequencyEdit in this class, and the two agree
            // again only after RefreshPulser runs.
            command_processor.SetPulseWidth((ivF1Commands.Entities.ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
        }

        internal void EnableUI(bool enable)
        {
            this.PulseWidthEdit.Enabled = enable;
            this.TXOnSwitch.Enabled = enable;
            this.FrequencyEdit.Enabled = enable;
        }

        private void OnFrequencyEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel active_channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];

            if (active_channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            CommandServer.ivF1CommandProcessor command_processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Inverts the frequency formula and rounds up: a frequency of 4 gives 1000/8 = 125,
            // and 3 gives 166.67, which is sent as 167.
            command_processor.SetPulseWidth((ivF1Commands.Entities.ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, (uint)System.Math.Ceiling(1000d/(2d*e.NewValue)));
        }
        #endregion

        #region Clean up any resources being used

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.FrequencyEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.PulseWidthEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.TXOnSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FrequencyEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulseWidthEdit)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TXOnSwitch)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.FrequencyEdit);
            this.groupBox9.Controls.Add(this.label1);
            this.groupBox9.Controls.Add(this.PulseWidthEdit);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.ForeColor = System.Drawing.Color.White;
            this.groupBox9.Location = new System.Drawing.Point(0, 3);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(182, 94);
            this.groupBox9.TabIndex = 22;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Pulse tunning";
            // 
            // FrequencyEdit
            // 
            this.FrequencyEdit.BackColor = System.Drawing.Color.Black;
            this.FrequencyEdit.CoercionInterval = 0.1;
            this.FrequencyEdit.Enabled = false;
            this.FrequencyEdit.ForeColor = System.Drawing.Color.White;
            this.FrequencyEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.00 Mhz");
            this.FrequencyEdit.Location = new System.Drawing.Point(88, 58);
            this.FrequencyEdit.Name = "FrequencyEdit";
            this.FrequencyEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.FrequencyEdit.Range = new NationalInstruments.UI.Range(1D, 25D);
            this.FrequencyEdit.Size = new System.Drawing.Size(88, 26);
            this.FrequencyEdit.TabIndex = 10;
            this.FrequencyEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FrequencyEdit.Value = 4D;
            this.FrequencyEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFrequencyEditAfterChangeValue);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "Frequency";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PulseWidthEdit
            // 
            this.PulseWidthEdit.BackColor = System.Drawing.Color.Black;
            this.PulseWidthEdit.CoercionInterval = 2;
            this.PulseWidthEdit.Enabled = false;
            this.PulseWidthEdit.ForeColor = System.Drawing.Color.White;
            this.PulseWidthEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 ns");
            this.PulseWidthEdit.Location = new System.Drawing.Point(88, 22);
            this.PulseWidthEdit.Name = "PulseWidthEdit";
            this.PulseWidthEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PulseWidthEdit.Range = new NationalInstruments.UI.Range(20D, 500D);
            this.PulseWidthEdit.Size = new System.Drawing.Size(88, 26);
            this.PulseWidthEdit.TabIndex = 10;
            this.PulseWidthEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PulseWidthEdit.Value = 40D;
            this.PulseWidthEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnPulseWidthChangeValue);
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(10, 22);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(59, 20);
            this.label22.TabIndex = 9;
            this.label22.Text = "Width";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.TXOnSwitch);
            this.groupBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox8.ForeColor = System.Drawing.Color.White;
            this.groupBox8.Location = new System.Drawing.Point(1, 103);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(181, 96);
            this.groupBox8.TabIndex = 21;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "TX";
            this.groupBox8.Visible = false;
            // 
            // TXOnSwitch
            // 
            this.TXOnSwitch.Caption = "TX";
            this.TXOnSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.TXOnSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.TXOnSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.TXOnSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
            this.TXOnSwitch.Enabled = false;
            this.TXOnSwitch.Location = new System.Drawing.Point(51, 19);
            this.TXOnSwitch.Name = "TXOnSwitch";
            this.TXOnSwitch.OffColor = System.Drawing.Color.Black;
            this.TXOnSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.TXOnSwitch.Size = new System.Drawing.Size(83, 69);
            this.TXOnSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.TXOnSwitch.TabIndex = 11;
            // 
            // ivF1FPA128MPulser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox8);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FPA128MPulser";
            this.Size = new System.Drawing.Size(185, 205);
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FrequencyEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulseWidthEdit)).EndInit();
            this.groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TXOnSwitch)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private GroupBox groupBox9;
        private NationalInstruments.UI.WindowsForms.NumericEdit PulseWidthEdit;
        private Label label22;
        private GroupBox groupBox8;
        /// <summary>
        /// Reflects Scan.EnableTX but sends nothing, and its group box is hidden.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.Switch TXOnSwitch;
        private NationalInstruments.UI.WindowsForms.NumericEdit FrequencyEdit;
        private Label label1;
    }
}
