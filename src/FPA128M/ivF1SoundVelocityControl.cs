/*
 * Computes a sound velocity from the two sample cursors of a shot and a distance typed by the
 * user. The shot's CalculateSoundVelocity produces the velocity. The label shows it live, and Ok
 * copies it into Result only when it is finite and positive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ivF1.FPA128M
{
    /// <summary>
    /// Dialog that measures the sound velocity of a shot from the two cursors of its FW channel
    /// and the known distance between the two echoes they mark.
    /// </summary>
    public class ivF1SoundVelocityControl : Form
    {
        private ivF1ShotCalibration m_shot;
        private double m_sample1;
        private double m_sample2;

        private NumericUpDown numericDistance;
        private RadioButton radioButtonDepth;
        private Label labelVelocity;

        /// <summary>
        /// Velocity in m/s. It keeps the shot's velocity unless Ok is pressed on a valid measure,
        /// so callers can always copy it.
        /// </summary>
        public double Result { get; private set; }

        public ivF1SoundVelocityControl(ivF1ShotCalibration shot)
        {
            m_shot = shot;
            Result = shot.SoundVelocity;
            // The cursors are read once here, so moving them while the dialog is open does not
            // change the samples used.
            m_sample1 = shot.GetSampleCursor1();
            m_sample2 = shot.GetSampleCursor2();

            // The controls must exist before OnValueChanged writes to labelVelocity.
            InitializeComponent();

            ShowInTaskbar = false;
            // Fills the velocity label before any edit. With the distance at its minimum of 0 it
            // usually shows an unusable value.
            OnValueChanged(this, EventArgs.Empty);
        }

        private double Calculate()
        {
            // Only the Depth radio is wired. Picking "Sound path" unchecks Depth, which still
            // fires CheckedChanged and recalculates with the flag false.
            return m_shot.CalculateSoundVelocity(m_sample1, m_sample2, (double)numericDistance.Value, radioButtonDepth.Checked);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            labelVelocity.Text = string.Format("{0:F1} m/s", Calculate());
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // Recomputed rather than parsed from the label, so Result keeps full precision instead
            // of the one decimal shown.
            double velocity = Calculate();
            // Equal cursors or a zero distance give no usable velocity.
            if (double.IsInfinity(velocity) || double.IsNaN(velocity) || velocity <= 0)
            {
                CustomControls.MessageForm.ShowMessageForm(this, "Place the two cursors on different echoes and set the distance between them.");
                return;
            }
            Result = velocity;
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            GroupBox box = new GroupBox { Text = "Sound velocity", Dock = DockStyle.Fill, ForeColor = Color.Snow };
            box.Controls.Add(new Label { Text = string.Format("Cursor 1: {0:F1} samples   Cursor 2: {1:F1} samples", m_sample1, m_sample2), Location = new Point(10, 22), Size = new Size(320, 20) });
            box.Controls.Add(new Label { Text = "Distance (mm):", Location = new Point(10, 50), Size = new Size(100, 20), TextAlign = ContentAlignment.MiddleRight });
            numericDistance = new NumericUpDown { Minimum = 0, Maximum = 10000, DecimalPlaces = 2, Location = new Point(115, 50), Size = new Size(80, 20) };
            numericDistance.ValueChanged += OnValueChanged;
            box.Controls.Add(numericDistance);
            radioButtonDepth = new RadioButton { Text = "Depth", Checked = true, Location = new Point(210, 50), Size = new Size(60, 20) };
            radioButtonDepth.CheckedChanged += OnValueChanged;
            box.Controls.Add(radioButtonDepth);
            box.Controls.Add(new RadioButton { Text = "Sound path", Location = new Point(270, 50), Size = new Size(90, 20) });
            box.Controls.Add(new Label { Text = "Velocity:", Location = new Point(10, 78), Size = new Size(100, 20), TextAlign = ContentAlignment.MiddleRight });
            labelVelocity = new Label { Location = new Point(115, 78), Size = new Size(150, 20), ForeColor = Color.Lime };
            box.Controls.Add(labelVelocity);
            Button buttonOk = new Button { Text = "Ok", ForeColor = SystemColors.WindowText, Location = new Point(195, 108), Size = new Size(70, 32) };
            buttonOk.Click += ButtonOk_Click;
            Button buttonCancel = new Button { Text = "Cancel", Image = global::ivF1.Properties.Resources.DeleteHS, TextImageRelation = TextImageRelation.ImageBeforeText, ForeColor = SystemColors.WindowText, Location = new Point(275, 108), Size = new Size(70, 32) };
            buttonCancel.Click += ButtonCancel_Click;
            box.Controls.Add(buttonOk);
            box.Controls.Add(buttonCancel);

            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(370, 160);
            this.Controls.Add(box);
            this.Padding = new Padding(5);
            this.Name = "ivF1SoundVelocityControl";
            this.Text = "Sound Velocity";
        }
    }
}
