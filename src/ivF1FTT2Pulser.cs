/*
 * Shows and edits the pulse settings of an FTT2 transmit channel. The pulse can be set either as a
 * width in nanoseconds or as a frequency in MHz. Both edits send only a pulse width, for the
 * active physical channel, through the command processor. RefreshPulser loads the stored width and
 * derives the frequency display from it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using MutGUIKernel;
using mutKernel;
using ivKernel;
using ivGUIKernel;
using ivCommands;
using mutApplication;
using NationalInstruments;
using ivF1;
using ivF1.CommandServer;
using ivF1Commands;
using ivF1Commands.Entities;
using System.Linq;
using WivF1;

namespace ivF1
{
    #region ivF1FTT2Pulser
    /// <summary>
    /// Kept out of the designer toolbox. ElectronicSystem must be set before the handlers run,
    /// because they read it without a null check.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class ivF1FTT2Pulser : ivCustomizableFormatUserControl
    {
        private ivF1 m_electronic_system;
        public ivF1 ElectronicSystem
        {
            get { return this.m_electronic_system; }
            set 
            {  
                this.m_electronic_system = value;

                var app_ctrl = this.m_electronic_system; //just to not receive a warning
            }
        }
        #region Campos

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox9;
        private NationalInstruments.UI.WindowsForms.NumericEdit PulseWidthEdit;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBox8;
        private NationalInstruments.UI.WindowsForms.Switch TXOnSwitch;
        private NationalInstruments.UI.WindowsForms.NumericEdit FrequencyEdit;
        private System.Windows.Forms.Label label1;

        #endregion

        public ivF1FTT2Pulser()
        {
            this.InitializeComponent();
            // The width range 50..10000 ns matches the frequency range through f = 1000 / (2 ×
            // width). For example, 50 ns gives 10 MHz and 10000 ns gives 0.05 MHz.
            this.PulseWidthEdit.Range = new NationalInstruments.UI.Range(50, 10000);
            // The frequency range is set only here, after InitializeComponent, so it is in effect
            // once the control is constructed.
            this.FrequencyEdit.Range = new NationalInstruments.UI.Range(0.05, 10);
        }

        /// <summary>
        /// Refresh controls on pulser options group with current settings
        /// </summary>
        public void RefreshPulser(ivF1PhysicalChannel channel)
        {
            // Pulse settings come from SettingTX, unlike the filter control, which reads
            // SettingRX.
            if(channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            var settings = (ivSettingFTT2)channel.SettingTX;
            // The TX switch has no event handler in this class and sits in a group box the
            // designer hides, so it only displays the stored state.
            this.TXOnSwitch.Value = settings.TXOn;
            this.PulseWidthEdit.Value = settings.PulseWidth;
            // The frequency is derived rather than stored. A width of 125 ns gives 1000 / 250 = 4
            // MHz. Because the value is written programmatically, the frequency handler ignores
            // it.
            this.FrequencyEdit.Value = 1000.0 / (settings.PulseWidth * 2.0);
        }

        #region UI Events
        #region Pulser events


        private void OnPulseWidthChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // Skips values written by RefreshPulser so that a refresh is not sent back as a
            // command.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
            {
                return;
            }

            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (ch.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            ivF1CommandProcessor cp = this.m_electronic_system.CommandServer.CommandProcessor;
            // The new width goes to the device without rounding. The frequency box is recalculated
            // only on the next RefreshPulser call.
            cp.SetPulseWidth((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
        }
        #endregion
        /// <summary>
        /// The designer creates all three controls disabled, and this method is the only code in
        /// the class that turns them on or off.
        /// </summary>
        internal void EnableUI(bool enable)
        {
            this.PulseWidthEdit.Enabled = enable;
            this.TXOnSwitch.Enabled = enable;
            this.FrequencyEdit.Enabled = enable;
        }

        #endregion

        /// <summary>
        /// There is no separate frequency command, so the requested frequency is converted back
        /// into a pulse width before sending.
        /// </summary>
        private void OnFrequencyEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
            {
                return;
            }

            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (ch.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            ivF1CommandProcessor cp = this.m_electronic_system.CommandServer.CommandProcessor;
            // Width = ceil(1000 / (2 × MHz)). For example, 3 MHz gives 1000 / 6 = 166.67, which is
            // sent as 167 ns. The width box is not updated here and shows the new width only after
            // RefreshPulser runs again.
            cp.SetPulseWidth((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, Convert.ToUInt32(Math.Ceiling(1000.0 / (2.0 * e.NewValue))));
        }

        #region "Código generado por el Diseñador de Windows Forms"

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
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
            this.groupBox9.Size = new System.Drawing.Size(163, 94);
            this.groupBox9.TabIndex = 22;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Pulse tunning";
            // 
            // FrequencyEdit
            // 
            this.FrequencyEdit.BackColor = System.Drawing.Color.Black;
            this.FrequencyEdit.CoercionInterval = 0.1D;
            this.FrequencyEdit.Enabled = false;
            this.FrequencyEdit.ForeColor = System.Drawing.Color.White;
            this.FrequencyEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.00 Mhz");
            this.FrequencyEdit.Location = new System.Drawing.Point(75, 58);
            this.FrequencyEdit.Name = "FrequencyEdit";
            this.FrequencyEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.FrequencyEdit.Size = new System.Drawing.Size(82, 26);
            this.FrequencyEdit.TabIndex = 10;
            this.FrequencyEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FrequencyEdit.Value = 4D;
            this.FrequencyEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFrequencyEditAfterChangeValue);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(7, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "Frequency";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PulseWidthEdit
            // 
            this.PulseWidthEdit.BackColor = System.Drawing.Color.Black;
            this.PulseWidthEdit.Enabled = false;
            this.PulseWidthEdit.ForeColor = System.Drawing.Color.White;
            this.PulseWidthEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 ns");
            this.PulseWidthEdit.Location = new System.Drawing.Point(75, 22);
            this.PulseWidthEdit.Name = "PulseWidthEdit";
            this.PulseWidthEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.PulseWidthEdit.Range = new NationalInstruments.UI.Range(50, 10000);
            this.PulseWidthEdit.Size = new System.Drawing.Size(82, 26);
            this.PulseWidthEdit.TabIndex = 10;
            this.PulseWidthEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PulseWidthEdit.Value = 50D;
            this.PulseWidthEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnPulseWidthChangeValue);
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(7, 22);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(64, 20);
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
            this.groupBox8.Size = new System.Drawing.Size(162, 96);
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
            this.TXOnSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Bottom;
            this.TXOnSwitch.Enabled = false;
            this.TXOnSwitch.Location = new System.Drawing.Point(35, 17);
            this.TXOnSwitch.Name = "TXOnSwitch";
            this.TXOnSwitch.OffColor = System.Drawing.Color.Black;
            this.TXOnSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.TXOnSwitch.Size = new System.Drawing.Size(83, 69);
            this.TXOnSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.TXOnSwitch.TabIndex = 11;
            // 
            // ivF1FTT2Pulser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox8);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FTT2Pulser";
            this.Size = new System.Drawing.Size(169, 205);
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FrequencyEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulseWidthEdit)).EndInit();
            this.groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TXOnSwitch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
    #endregion
}
