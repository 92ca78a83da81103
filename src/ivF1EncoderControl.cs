/*
 * Shows one encoder's raw count and its converted position in two read-only boxes. Setting Value
 * stores the count and redraws at once. RefreshValues reads the EncoderConversion each time for
 * the caption, the factor and the unit, so EncoderConversor must be set before anything appears.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using mutKernel;

namespace ivF1
{
    /// <summary>
    /// One enabled encoder in the Coordinates panel: its last count in pulses and, when a machine
    /// axis is tied to it, the position in the axis' user unit (count × ConversionFactor).
    /// </summary>
    [ToolboxItem(false)]
    public class ivF1EncoderControl : System.Windows.Forms.UserControl
    {
        ivF1 m_electronic_system;
        EncoderConversion m_encoder_conversor;
        /// <summary>
        /// Raw count in pulses; the position is worked out from it on every refresh and never
        /// stored.
        /// </summary>
        int m_value;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox EncoderGroupBox;
        private System.Windows.Forms.Label PulsesLabel;
        private System.Windows.Forms.TextBox PulsesTextBox;
        private System.Windows.Forms.Label PositionLabel;
        private System.Windows.Forms.TextBox PositionTextBox;

        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        public EncoderConversion EncoderConversor
        {
            get { return m_encoder_conversor; }
            set { m_encoder_conversor = value; }
        }

        /// <summary>
        /// Last encoder count in pulses; setting it updates the display.
        /// </summary>
        public int Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                // Redraws on every set, even when the count is unchanged.
                RefreshValues();
            }
        }

        public ivF1EncoderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the caption and the count and position of the current value; runs on the UI thread.
        /// </summary>
        public void RefreshValues()
        {
            // Until a conversion is set, the designer's caption and empty boxes stay. Setting
            // EncoderConversor alone does not redraw, so set Value or call RefreshValues after it.
            if (m_encoder_conversor == null)
                return;

            // EncoderIndex counts from zero, so index 0 shows as "Encoder 1".
            EncoderGroupBox.Text = "Encoder " + (m_encoder_conversor.EncoderIndex + 1) + (m_encoder_conversor.TriggerEnable ? " (trigger)" : "");
            PulsesTextBox.Text = m_value.ToString();

            // Example: 200 pulses with a factor of 0.05 give 10, which UserUnit.FromBaseToString
            // then turns into text.
            double position = m_value * m_encoder_conversor.ConversionFactor;
            // Without a user unit the position is shown as the plain converted number.
            PositionTextBox.Text = m_encoder_conversor.UserUnit != null ? m_encoder_conversor.UserUnit.FromBaseToString(position, true) : position.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.EncoderGroupBox = new System.Windows.Forms.GroupBox();
            this.PulsesLabel = new System.Windows.Forms.Label();
            this.PulsesTextBox = new System.Windows.Forms.TextBox();
            this.PositionLabel = new System.Windows.Forms.Label();
            this.PositionTextBox = new System.Windows.Forms.TextBox();
            this.EncoderGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // EncoderGroupBox
            //
            this.EncoderGroupBox.Controls.Add(this.PulsesLabel);
            this.EncoderGroupBox.Controls.Add(this.PulsesTextBox);
            this.EncoderGroupBox.Controls.Add(this.PositionLabel);
            this.EncoderGroupBox.Controls.Add(this.PositionTextBox);
            this.EncoderGroupBox.ForeColor = System.Drawing.Color.White;
            this.EncoderGroupBox.Location = new System.Drawing.Point(3, 3);
            this.EncoderGroupBox.Name = "EncoderGroupBox";
            this.EncoderGroupBox.Size = new System.Drawing.Size(234, 84);
            this.EncoderGroupBox.TabIndex = 0;
            this.EncoderGroupBox.TabStop = false;
            this.EncoderGroupBox.Text = "Encoder";
            //
            // PulsesLabel
            //
            this.PulsesLabel.Location = new System.Drawing.Point(8, 22);
            this.PulsesLabel.Name = "PulsesLabel";
            this.PulsesLabel.Size = new System.Drawing.Size(70, 22);
            this.PulsesLabel.Text = "Pulses";
            //
            // PulsesTextBox
            //
            this.PulsesTextBox.BackColor = System.Drawing.Color.Black;
            this.PulsesTextBox.ForeColor = System.Drawing.Color.Lime;
            this.PulsesTextBox.Location = new System.Drawing.Point(84, 20);
            this.PulsesTextBox.Name = "PulsesTextBox";
            this.PulsesTextBox.ReadOnly = true;
            this.PulsesTextBox.Size = new System.Drawing.Size(140, 22);
            this.PulsesTextBox.TabIndex = 1;
            this.PulsesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // PositionLabel
            //
            this.PositionLabel.Location = new System.Drawing.Point(8, 52);
            this.PositionLabel.Name = "PositionLabel";
            this.PositionLabel.Size = new System.Drawing.Size(70, 22);
            this.PositionLabel.Text = "Position";
            //
            // PositionTextBox
            //
            this.PositionTextBox.BackColor = System.Drawing.Color.Black;
            this.PositionTextBox.ForeColor = System.Drawing.Color.Lime;
            this.PositionTextBox.Location = new System.Drawing.Point(84, 50);
            this.PositionTextBox.Name = "PositionTextBox";
            this.PositionTextBox.ReadOnly = true;
            this.PositionTextBox.Size = new System.Drawing.Size(140, 22);
            this.PositionTextBox.TabIndex = 2;
            this.PositionTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // ivF1EncoderControl
            //
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.EncoderGroupBox);
            this.Name = "ivF1EncoderControl";
            this.Size = new System.Drawing.Size(240, 90);
            this.EncoderGroupBox.ResumeLayout(false);
            this.EncoderGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
