/*
 * Shows the shots of a scan calibration in a read-only grid, lets the user pick a reference shot
 * and an extrapolation algorithm, and runs that algorithm on the calibration. Assigning
 * Calibration subscribes to its change event and calls FillData, which rebuilds the reference-shot
 * list, binds the grid and selects the first shot. The control also subscribes to the selected
 * shot's PropertyChanged, so a change to its DelayCorrection resets the mixed-mode inputs and
 * their allowed range. In mixed mode the time box and the percentage box mirror each other through
 * that DelayCorrection. CalibrateButton_Click checks its preconditions, suspends frame writing,
 * runs the chosen algorithm, offers to discard a partial result and then raises the system's
 * properties-changed notification.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ivF1.FPA128M;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Range = NationalInstruments.UI.Range;


namespace ivF1
{
    public partial class ivF1ScanExtrapolatedCalibrationControl : UserControl
    {
        #region Members
        /// <summary>
        /// Read only in CalibrateButton_Click to raise the properties-changed notification, so it
        /// must be assigned before an extrapolation is run.
        /// </summary>
        private ivF1 m_electronic_system;
        private ivF1ScanCalibration m_calibration = null;
        private ivFPACalibrationChannel m_calibration_channel;
        /// <summary>
        /// The one shot whose PropertyChanged this control listens to; every reassignment first
        /// unsubscribes the old shot, so at most one subscription is held.
        /// </summary>
        private ivF1ShotCalibration m_current_reference_shot = null;
        #endregion

        #region Properties
        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        internal ivFPACalibrationChannel CalibrationChannel
        {
            get { return m_calibration_channel; }
            set { m_calibration_channel = value; }
        }

        public ivF1ScanCalibration Calibration
        {
            set
            {
                // Assigning the same instance again does nothing, so there is no second
                // subscription and no refill; assigning null only unsubscribes and leaves the
                // combo box and grid showing the old data.
                if (!object.ReferenceEquals(m_calibration, value))
                {
                    if (m_calibration != null)
                        m_calibration.OnCalibrationChanged -= new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_calibration_OnCalibrationChanged);
                    if (value!=null)
                        value.OnCalibrationChanged += new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_calibration_OnCalibrationChanged);

                    m_calibration = value;
                    if (m_calibration != null)
                        FillData();
                }
            }
            get { return m_calibration; }
        }
        #endregion

        #region Constructors & Destructor
        public ivF1ScanExtrapolatedCalibrationControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// A number box becomes enabled only if its unit button is checked, so passing true with
        /// Time checked enables textBoxNs but leaves textBoxPercentage disabled; passing false
        /// disables both.
        /// </summary>
        public void EnableUI(Boolean enabled)
        {
            comboboxReferenceShot.Enabled = enabled;
            radioButtonAbsolute.Enabled   = enabled;
            radioButtonProportional.Enabled= enabled;
            radioButtonMixed.Enabled      = enabled;
            radioButtonNs.Enabled         = enabled;    
            radioButtonPercentage.Enabled = enabled;
            textBoxNs.Enabled             = !radioButtonNs.Checked ? false : enabled;
            textBoxPercentage.Enabled     = !radioButtonPercentage.Checked ? false : enabled;
            CalibrateButton.Enabled       = enabled;
        }

        internal void FillMeasures(ivF1PhysicalChannel channel)
        {
        }

        internal void FillProperties(ivF1PhysicalChannel channel)
        {
        }

        /// <summary>
        /// Requires m_calibration to be non-null with at least one shot, because Shots[0] is read
        /// directly. The Calibration setter calls this only when the value is not null.
        /// </summary>
        private void FillData()
        {
            comboboxReferenceShot.Items.Clear();
            for (int i = 0; i < m_calibration.Shots.Count; i++)
            {
                comboboxReferenceShot.Items.Add(String.Format("Shot#{0}", i + 1));
            }
            // Moves the shot subscription to the first shot, so events from the previously tracked
            // shot stop arriving.
            if (m_current_reference_shot != null)
                m_current_reference_shot.PropertyChanged -= m_current_reference_shot_PropertyChanged;
            m_current_reference_shot = m_calibration.Shots[0];
            m_current_reference_shot.PropertyChanged += m_current_reference_shot_PropertyChanged;
            comboboxReferenceShot.SelectedIndex = 0;
            // The direct call makes sure the mixed inputs are reset and ranged for the first shot
            // even if the index assignment above raised no event.
            comboboxReferenceShot_SelectedIndexChanged(null, null);

            // With auto-generation off, only the columns built below appear, and each column binds
            // through its DataPropertyName, which must match a property name on the shot objects.
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.DataError += this.dataGridView1_DataError;
            this.dataGridView1.DataSource = m_calibration.Shots;
            this.dataGridView1.Invalidate();
            
            // Columns are created only on the first fill; later fills after calibration changes
            // just rebind DataSource to the new shot list.
            if (dataGridView1.Columns.Count == 0)
            {
                DataGridViewColumn columnIndex = new DataGridViewColumn(new DataGridViewTextBoxCell());
                {
                    columnIndex.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    columnIndex.DataPropertyName = "ShotIndexBase1";
                    columnIndex.Frozen = false;
                    columnIndex.HeaderText = "Index";
                    columnIndex.Resizable = DataGridViewTriState.False;
                    columnIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
                    columnIndex.ToolTipText = "Shot index";
                    columnIndex.ValueType = typeof(int);
                    columnIndex.Visible = true;
                    columnIndex.ReadOnly = true;

                    this.dataGridView1.Columns.Add(columnIndex);
                }
                    
                DataGridViewColumn columnBaseDelay = new DataGridViewColumn(new DataGridViewTextBoxCell());
                {
                    columnBaseDelay.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    columnBaseDelay.DataPropertyName = "BaseDelay";
                    columnBaseDelay.ReadOnly = true;
                    columnBaseDelay.Frozen = false;
                    columnBaseDelay.HeaderText = "Base delay";
                    columnBaseDelay.Resizable = DataGridViewTriState.False;
                    columnBaseDelay.SortMode = DataGridViewColumnSortMode.NotSortable;
                    columnBaseDelay.ToolTipText = "Base delay of the focal law (ns)";
                    columnBaseDelay.ValueType = typeof(uint);
                    columnBaseDelay.Visible = true;
                    dataGridView1.Columns.Add(columnBaseDelay);
                }
                DataGridViewColumn columnCorrection = new DataGridViewColumn(new DataGridViewTextBoxCell());
                {
                    columnCorrection.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    columnCorrection.DataPropertyName = "DelayCorrection";
                    columnCorrection.ReadOnly = true;
                    columnCorrection.Frozen = false;
                    columnCorrection.HeaderText = "Delay correction";
                    columnCorrection.Resizable = DataGridViewTriState.False;
                    columnCorrection.SortMode = DataGridViewColumnSortMode.NotSortable;
                    columnCorrection.ToolTipText = "Delay correction of the focal law (ns)";
                    columnCorrection.ValueType = typeof(int);
                    columnCorrection.Visible = true;
                    dataGridView1.Columns.Add(columnCorrection);
                }
                DataGridViewColumn columnTotalDelay = new DataGridViewColumn(new DataGridViewTextBoxCell());
                {
                    columnTotalDelay.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    columnTotalDelay.DataPropertyName = "TotalDelay";
                    columnTotalDelay.ReadOnly = true;
                    columnTotalDelay.HeaderText = "Total delay";
                    columnTotalDelay.Resizable = DataGridViewTriState.False;
                    columnTotalDelay.SortMode = DataGridViewColumnSortMode.NotSortable;
                    columnTotalDelay.ToolTipText = "Total delay of the focal law, base delay + delay correction";
                    columnTotalDelay.ValueType = typeof(uint);
                    columnTotalDelay.Visible = true;
                    dataGridView1.Columns.Add(columnTotalDelay);
                }
            }            
        }

        /// <summary>
        /// Any change to the calibration reruns FillData, which moves the reference back to the
        /// first shot and resets the algorithm to Absolute.
        /// </summary>
        private void m_calibration_OnCalibrationChanged(ivF1ScanCalibration sender)
        {
            FillData();
        }

        /// <summary>
        /// Events from any shot other than the current reference are ignored, and only
        /// DelayCorrection matters because it bounds the time box.
        /// </summary>
        private void m_current_reference_shot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (object.ReferenceEquals(m_current_reference_shot, sender))
            {
                if (e.PropertyName == "DelayCorrection")
                    comboboxReferenceShot_SelectedIndexChanged(null, null);
            }
        }

        private void comboboxReferenceShot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 keeps the previously tracked shot; the reset below runs in both
            // cases.
            if (comboboxReferenceShot.SelectedIndex != -1)
            {
                if (m_current_reference_shot != null)
                    m_current_reference_shot.PropertyChanged -= m_current_reference_shot_PropertyChanged;
                m_current_reference_shot = m_calibration.Shots[comboboxReferenceShot.SelectedIndex];
                m_current_reference_shot.PropertyChanged += m_current_reference_shot_PropertyChanged;
            }
            radioButtonAbsolute.Checked = true;
            textBoxNs.Value             = 0;
            textBoxPercentage.Value     = 0;
            // A zero correction leaves nothing to split into an absolute part, so the time box is
            // disabled and its range is left unchanged.
            if (m_current_reference_shot.DelayCorrection == 0)
            {   
                textBoxNs.Enabled = false;
                return;
            }
            else
            {
                textBoxNs.Enabled = true;
                // The range always runs from zero to the full correction, whatever its sign: a
                // correction of 30 gives 0..30 and a correction of -12 gives -12..0. The value was
                // set to 0 above, so it lies in either range.
                if (m_current_reference_shot.DelayCorrection > 0)
                    textBoxNs.Range = new Range(0, m_current_reference_shot.DelayCorrection);
                else
                    textBoxNs.Range = new Range(m_current_reference_shot.DelayCorrection, 0);
            }
        }

        /// <summary>
        /// All three algorithm buttons share this handler, which shows the mixed-part panel only
        /// while Mixed is checked.
        /// </summary>
        private void radioButtonAbsolute_CheckedChanged(object sender, EventArgs e)
        {
            panelMixed.Visible = radioButtonMixed.Checked;
        }

        /// <summary>
        /// Time and Percentage share this handler, so exactly one of the two value boxes can be
        /// edited at a time.
        /// </summary>
        private void radioButtonNs_CheckedChanged(object sender, EventArgs e)
        {
            textBoxNs.Enabled = radioButtonNs.Checked;
            textBoxPercentage.Enabled = !radioButtonNs.Checked;
        }

        /// <summary>
        /// This updates the percentage only while Time is the edited unit, and the reverse handler
        /// acts only while Percentage is checked, so the two boxes do not update each other in a
        /// loop. For a correction of 40, a time of 10 gives 25%; for a correction of -40, a time of
        /// -10 also gives 25%.
        /// </summary>
        private void textBoxNs_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if(m_current_reference_shot!=null)
                if (radioButtonNs.Checked)
                {
                    textBoxPercentage.Value = 100.0 * textBoxNs.Value / m_current_reference_shot.DelayCorrection;
                }
        }

        /// <summary>
        /// This is the reverse of the time handler. For a correction of 40, 25% gives 10 ns, and
        /// the box coerces input into 0..100.
        /// </summary>
        private void textBoxPercentage_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (m_current_reference_shot != null)
                if (radioButtonPercentage.Checked)
                {
                    textBoxNs.Value = (m_current_reference_shot.DelayCorrection * textBoxPercentage.Value / 100.0);
                }
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Cancel stops the grid's default error dialog from appearing for any binding error.
            anError.Cancel = true;
            
            string error = "Error happened in " + anError.Context.ToString();
            
            if (anError.Context == DataGridViewDataErrorContexts.Commit)
            {
                error += ". Commit error";
            }
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
            {
                error += "Cell change";
            }
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
            {
                error += "parsing error";
            }
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                error += "leave control error";
            }

            // A ConstraintException marks both the row and the cell with error text and is not
            // rethrown.
            if ((anError.Exception) is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                {
                    view.Rows[anError.RowIndex].ErrorText = "an error";
                    view.Rows[anError.RowIndex].Cells[anError.ColumnIndex].ErrorText = "an error";
                    anError.ThrowException = false;
                }
            }

        }

        /// <summary>
        /// The guards run in order: no calibration, no reference selected, interface gate enabled,
        /// and finally an uncalibrated reference, which may still go ahead if the user answers Yes.
        /// </summary>
        private void CalibrateButton_Click(object sender, EventArgs e)
        {
            if (m_calibration == null)
                return;
            if (comboboxReferenceShot.SelectedIndex == -1)
                return;
            if (m_calibration.InterfaceGate)
            {
                CustomControls.MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            if (!m_calibration.Shots[comboboxReferenceShot.SelectedIndex].Calibrated)
            {
                DialogResult dr = CustomControls.MessageForm.ShowMessageForm(this, "The reference shot seems to be not calibrated. Continue anyway?", "Warning!", MessageBoxButtons.YesNo);
                if (dr != DialogResult.Yes)
                    return;
            }
            try
            {
                // Frame writing is switched off while shots are recomputed, and the finally block
                // switches it back on even if an extrapolation throws.
                m_calibration.EnableWriteFrames(false);
                Boolean ok = true;
                Cursor = Cursors.WaitCursor;
                // Absolute and Proportional are tested first, so the mixed branches are reached
                // only when Mixed is checked. Mixed then uses the time part if Time is checked and
                // the percentage part otherwise.
                if (radioButtonAbsolute.Checked)
                {
                    ok = m_calibration.AbsoluteExtrapolation(comboboxReferenceShot.SelectedIndex);
                }
                else if (radioButtonProportional.Checked)
                {
                    ok = m_calibration.ProportionalExtrapolation(comboboxReferenceShot.SelectedIndex);
                }
                else if (radioButtonNs.Checked)
                {
                    // The time part is rounded to whole nanoseconds with banker's rounding: 12.6
                    // becomes 13, 12.5 becomes 12 and 13.5 becomes 14.
                    ok = m_calibration.MixedExtrapolation(comboboxReferenceShot.SelectedIndex,
                        Convert.ToInt32(Math.Round(textBoxNs.Value)));
                }
                else
                {
                    ok = m_calibration.MixedExtrapolation(comboboxReferenceShot.SelectedIndex, textBoxPercentage.Value);
                }
                Cursor = Cursors.Default;
                // A false result means the adjustment went past the electronic limits and was
                // applied only in part. Answering Yes discards the shot changes that have not been
                // confirmed, and answering No keeps the partial result.
                if (!ok)
                {
                    if (CustomControls.MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. Do you want to cancel the operation? (not confirmed modifications over the calibration will be lost)"), "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        m_calibration.DiscardShotChanges();
                    }
                    // The reconstruction setup is updated only when the RX setting has a
                    // metachannel. The active-channel notification is sent whether the user
                    // discards or keeps the partial result, and on the success path.
                    if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
                        (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
                    m_electronic_system.OnActivePhysicalChannelPropertiesChanged(m_calibration.Channel, ivKernel.ivPhysicalChannel.Changes.PropertiesSection, -1);
                }
                else
                {
                    if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
                        (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
                    m_electronic_system.OnActivePhysicalChannelPropertiesChanged(m_calibration.Channel, ivKernel.ivPhysicalChannel.Changes.PropertiesSection, -1);               
                }
            }
            finally
            {
                m_calibration.EnableWriteFrames(true);              
            }
        }
    }
    #endregion
}
