/*
 * Shows and edits the pulse settings of the active FPR-8 transmitter channel. The same pulse can
 * be set in two linked forms: a width in nanoseconds and a frequency in MHz, related by f =
 * 1000/(2·width). RefreshPulser fills both from the stored width, and either edit sends a width
 * through the command processor. The handlers skip programmatic changes, an out-of-range active
 * channel index and any transmitter that is not an FPR-8.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using ivF1Commands.Entities;
using NationalInstruments.UI;

namespace ivF1
{
    // Control para el ajuste de los parámetros asociados al pulsador
    [System.ComponentModel.ToolboxItem(false)]
    public class ivF1FPR8Pulser : MutGUIKernel.ivCustomizableFormatUserControl
    {
        /// <summary>
        /// Read by both handlers without a null check, so it has to be assigned through
        /// ElectronicSystem before the controls are enabled.
        /// </summary>
        ivF1 m_electronic_system;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox9;
        private NationalInstruments.UI.WindowsForms.NumericEdit PulseWidthEdit;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBox8;
        private NationalInstruments.UI.WindowsForms.Switch TXOnSwitch;
        private NationalInstruments.UI.WindowsForms.NumericEdit FrequencyEdit;
        private System.Windows.Forms.Label label1;

        public ivF1 ElectronicSystem
        {
        	get
        	{ return  m_electronic_system; }

        	set
        	{ 
        		m_electronic_system = value;
        	}
        }

        public ivF1FPR8Pulser()
        {
            InitializeComponent();

            // The width range in nanoseconds (ivFPR8.MIN/MAX_PULSE_WIDTH) sets the frequency range
            // shown below: 1000/(2*500) = 1 MHz up to 1000/(2*40) = 12.5 MHz.
            PulseWidthEdit.Range = new Range(ivFPR8.MIN_PULSE_WIDTH, ivFPR8.MAX_PULSE_WIDTH);
            // The bounds are swapped because frequency falls as width grows: the maximum width
            // gives the minimum frequency.
            FrequencyEdit .Range = new Range(1000.0/(2*ivFPR8.MAX_PULSE_WIDTH), 1000.0/(2*ivFPR8.MIN_PULSE_WIDTH));
        }

        // Refrescar los datos del pulsador en el panel
        public void RefreshPulser(ivF1PhysicalChannel channel)
        {
            // Only FPR-8 transmitter settings are shown. For other modules the controls keep
            // their previous values.
            if (channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            // The cast holds because the module type was checked just above.
            ivSettingFPR8 setting_tx = (ivSettingFPR8) channel.SettingTX;

            TXOnSwitch.Value    = setting_tx.TXOn;

            PulseWidthEdit.Value =  setting_tx.PulseWidth;
            // Example: a stored width of 125 ns shows as 1000/250 = 4 MHz. Setting both edits from
            // code raises AfterChangeValue with a Programmatic action, which the handlers ignore.
            FrequencyEdit. Value = (1000.0/(setting_tx.PulseWidth*2.0)); // ns (frequency in Mhz)
        }

        // Cambiar el valor del ancho de pulso
        private void OnPulseWidthChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Skipping programmatic changes stops RefreshPulser from resending the stored width.
            // Editing one field does not update the other here; the two are brought back in step
            // only by RefreshPulser.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel active_physical_channel = (ivF1PhysicalChannel) m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            if (active_physical_channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                    return;

            global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

            // The width goes to the hardware as given. The edit has already held it within
            // 40..500 ns.
            command_processor.SetPulseWidth((ivF1RequestObjectChannel) m_electronic_system.ActivePhysicalChannel, e.NewValue);
        }

        // actvar/desactiovar la UI
        internal void EnableUI(bool enable)
        {
            // All three controls start disabled in InitializeComponent, and this turns them on or
            // off together.
            PulseWidthEdit.Enabled = enable;
            TXOnSwitch    .Enabled = enable;
            FrequencyEdit .Enabled = enable;
        }

        // Cambiar el valor de la frecuencia
        private void OnFrequencyEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel active_physical_channel = (ivF1PhysicalChannel) m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            if (active_physical_channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                    return;

            global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

            // The frequency is turned back into a width and rounded up to whole nanoseconds. For
            // example, 4 MHz gives 1000/8 = 125 ns, and 3 MHz gives 166.67, which becomes 167 ns.
            // The edit coerces input into a range whose lower bound is 1 MHz, so e.NewValue is not
            // zero.
            command_processor.SetPulseWidth((ivF1RequestObjectChannel) m_electronic_system.ActivePhysicalChannel, 
                                                    (uint) Math.Ceiling(1000.0/( 2 * e.NewValue)));

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The width edit is limited to 40..500 ns and starts at 100, and the
        /// frequency edit shows two decimals and starts at 4. Both coerce out-of-range input, and
        /// the group holding the TX switch starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox9      = new System.Windows.Forms.GroupBox();
            this.FrequencyEdit  = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1         = new System.Windows.Forms.Label();
            this.PulseWidthEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label22        = new System.Windows.Forms.Label();
            this.groupBox8      = new System.Windows.Forms.GroupBox();
            this.TXOnSwitch     = new NationalInstruments.UI.WindowsForms.Switch();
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
            this.FrequencyEdit.CoercionInterval = 0.1;
            this.FrequencyEdit.Enabled = false;
            this.FrequencyEdit.ForeColor = System.Drawing.Color.White;
            this.FrequencyEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.00 Mhz");
            this.FrequencyEdit.Location = new System.Drawing.Point(75, 58);
            this.FrequencyEdit.Name = "FrequencyEdit";
            this.FrequencyEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.FrequencyEdit.Size = new System.Drawing.Size(82, 26);
            this.FrequencyEdit.TabIndex = 10;
            this.FrequencyEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FrequencyEdit.Value = 4;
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
            this.PulseWidthEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PulseWidthEdit.Range = new NationalInstruments.UI.Range(40, 500);
            this.PulseWidthEdit.Size = new System.Drawing.Size(82, 26);
            this.PulseWidthEdit.TabIndex = 10;
            this.PulseWidthEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PulseWidthEdit.Value = 100;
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
            this.TXOnSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.TXOnSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.TXOnSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
            this.TXOnSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
            this.TXOnSwitch.Enabled = false;
            this.TXOnSwitch.Location = new System.Drawing.Point(35, 17);
            this.TXOnSwitch.Name = "TXOnSwitch";
            this.TXOnSwitch.OffColor = System.Drawing.Color.Black;
            this.TXOnSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.TXOnSwitch.Size = new System.Drawing.Size(83, 69);
            this.TXOnSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.TXOnSwitch.TabIndex = 11;
            //
            // ivF1FPR8Pulser
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox8);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FPR8Pulser";
            this.Size = new System.Drawing.Size(169, 205);
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FrequencyEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PulseWidthEdit)).EndInit();
            this.groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TXOnSwitch)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
