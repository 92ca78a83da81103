/*
 * Collects the fields of an electronic swept scan and builds an
 * ivF1ScanManager.ElectronicSweptDefinition from them when Ok is pressed. The caller reads Result
 * after the dialog closes. A rejected definition leaves the dialog open and shows the
 * constructor's message. While Pulse-echo is checked, the Rx fields are disabled and mirror the Tx
 * fields through OnTxValueChanged, so the definition gets Rx values equal to the Tx ones.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ivF1.FPA128M
{
    /// <summary>
    /// Dialog that asks for the fields of an electronic swept scan.
    /// </summary>
    public class ivF1NewScanForm : Form
    {
        /// <summary>
        /// Set only when Ok passes the checks of ElectronicSweptDefinition; it stays null after
        /// Cancel or closing the window.
        /// </summary>
        public ivF1ScanManager.ElectronicSweptDefinition Result { get; private set; }

        private TextBox textBoxName;
        private CheckBox checkBoxPulseEcho;
        private NumericUpDown numericShots, numericInitialTx, numericInitialRx, numericApertureTx, numericApertureRx,
                              numericStepTx, numericStepRx, numericIncrement, numericOffset, numericWedgeDelay;

        public ivF1NewScanForm()
        {
            InitializeComponent();

            ShowInTaskbar = false;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The decimal-to-int casts truncate, but every integer field has zero decimal
                // places, so only whole values arrive. The constructor rejects a bad combination
                // by throwing ArgumentException.
                Result = new ivF1ScanManager.ElectronicSweptDefinition(textBoxName.Text, checkBoxPulseEcho.Checked, (int)numericShots.Value,
                    (int)numericInitialTx.Value, (int)numericInitialRx.Value, (int)numericApertureTx.Value, (int)numericApertureRx.Value,
                    (int)numericStepTx.Value, (int)numericStepRx.Value,
                    (double)numericIncrement.Value, (double)numericOffset.Value, (double)numericWedgeDelay.Value);
            }
            catch (ArgumentException ex)
            {
                CustomControls.MessageForm.ShowMessageForm(this, ex.Message);
                // Returning before Close keeps the dialog open, so the user can correct the
                // fields.
                return;
            }
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OnPulseEchoCheckedChanged(object sender, EventArgs e)
        {
            // Pulse-echo receives on the emitting elements, so the Rx fields follow the Tx ones.
            numericInitialRx.Enabled = numericApertureRx.Enabled = numericStepRx.Enabled = !checkBoxPulseEcho.Checked;
            // Calling the Tx handler copies the current Tx values at once when pulse-echo is
            // switched on, so Rx does not keep stale values until the next Tx edit.
            OnTxValueChanged(sender, e);
        }

        private void OnTxValueChanged(object sender, EventArgs e)
        {
            if (!checkBoxPulseEcho.Checked)
                return;
            // Rx ranges match the Tx ranges (1–128, 1–32, −128–128), so copying can't exceed an Rx
            // Maximum.
            numericInitialRx.Value = numericInitialTx.Value;
            numericApertureRx.Value = numericApertureTx.Value;
            numericStepRx.Value = numericStepTx.Value;
        }

        /// <summary>
        /// Lays fields on a grid with 200 px columns and 28 px rows. For example, row 2, column 1
        /// puts the label at (210, 80) and the edit at (315, 80).
        /// </summary>
        private NumericUpDown AddField(GroupBox box, string text, int row, int column, decimal min, decimal max, decimal value, int decimals)
        {
            Label label = new Label { Text = text, Location = new Point(10 + column * 200, 24 + row * 28), Size = new Size(100, 20), TextAlign = ContentAlignment.MiddleRight };
            NumericUpDown edit = new NumericUpDown { Minimum = min, Maximum = max, Value = value, DecimalPlaces = decimals, Location = new Point(115 + column * 200, 24 + row * 28), Size = new Size(75, 20) };
            box.Controls.Add(label);
            box.Controls.Add(edit);
            return edit;
        }

        private void InitializeComponent()
        {
            GroupBox box = new GroupBox { Text = "New scan", Dock = DockStyle.Fill, ForeColor = Color.Snow };
            box.Controls.Add(new Label { Text = "Scan name:", Location = new Point(10, 24), Size = new Size(100, 20), TextAlign = ContentAlignment.MiddleRight });
            textBoxName = new TextBox { Location = new Point(115, 24), Size = new Size(150, 20) };
            box.Controls.Add(textBoxName);
            checkBoxPulseEcho = new CheckBox { Text = "Pulse-echo", Checked = true, Location = new Point(315, 24), Size = new Size(100, 20) };
            box.Controls.Add(checkBoxPulseEcho);
            numericShots = AddField(box, "Shots:", 1, 0, 1, 4096, 1, 0);
            numericInitialTx = AddField(box, "Tx first element:", 2, 0, 1, 128, 1, 0);
            numericApertureTx = AddField(box, "Tx aperture:", 3, 0, 1, 32, 16, 0);
            numericStepTx = AddField(box, "Tx element step:", 4, 0, -128, 128, 1, 0);
            numericInitialRx = AddField(box, "Rx first element:", 2, 1, 1, 128, 1, 0);
            numericApertureRx = AddField(box, "Rx aperture:", 3, 1, 1, 32, 16, 0);
            numericStepRx = AddField(box, "Rx element step:", 4, 1, -128, 128, 1, 0);
            numericIncrement = AddField(box, "Increment X (mm):", 5, 0, -1000, 1000, 0, 2);
            numericOffset = AddField(box, "Offset X (mm):", 5, 1, -1000, 1000, 0, 2);
            numericWedgeDelay = AddField(box, "Wedge delay (us):", 6, 0, 0, 16000, 0, 3);
            numericInitialTx.ValueChanged += OnTxValueChanged;
            numericApertureTx.ValueChanged += OnTxValueChanged;
            numericStepTx.ValueChanged += OnTxValueChanged;
            checkBoxPulseEcho.CheckedChanged += OnPulseEchoCheckedChanged;
            Button buttonOk = new Button { Text = "Ok", Image = global::ivF1.Properties.Resources.NewDocumentHS, TextImageRelation = TextImageRelation.ImageBeforeText, ForeColor = SystemColors.WindowText, Location = new Point(235, 215), Size = new Size(70, 32) };
            buttonOk.Click += ButtonOk_Click;
            Button buttonCancel = new Button { Text = "Cancel", Image = global::ivF1.Properties.Resources.DeleteHS, TextImageRelation = TextImageRelation.ImageBeforeText, ForeColor = SystemColors.WindowText, Location = new Point(315, 215), Size = new Size(70, 32) };
            buttonCancel.Click += ButtonCancel_Click;
            box.Controls.Add(buttonOk);
            box.Controls.Add(buttonCancel);
            OnPulseEchoCheckedChanged(this, EventArgs.Empty);

            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(420, 265);
            this.Controls.Add(box);
            this.Padding = new Padding(5);
            this.Name = "ivF1NewScanForm";
            this.Text = "New Scan";
        }
    }
}
