/*
 * Edits the per-shot calibration held by an ivF1ScanCalibration and pushes each change to the
 * electronics. Assigning Calibration subscribes to its change event and binds the grid to its
 * Shots, so any later calibration change refreshes the grid. The buttons and grid edits call into
 * the calibration and then, for delay, sound velocity, sound path origin and grid edits, notify
 * m_electronic_system with both RX and TX settings flagged. The handlers dereference m_calibration
 * and m_electronic_system, so both properties need to be set before EnableUI(true) unlocks the
 * controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ivKernel;
using ivGUIKernel;
using MutGUIKernel;
using CustomControls;
using ivF1.FPA128M;

namespace ivF1
{
    public partial class ivF1ScanAdvancedCalibrationControl : ivCustomizableFormatUserControl
    {        
        /// <summary>
        /// Receives OnActivePhysicalChannelPropertiesChanged after each applied delay, velocity,
        /// sound path origin or grid change.
        /// </summary>
        private ivF1 m_electronic_system = null;        
        /// <summary>
        /// Changed only through the Calibration setter, so the OnCalibrationChanged subscription
        /// always follows the instance held here.
        /// </summary>
        private ivF1ScanCalibration m_calibration = null;
        /// <summary>
        /// Read and written only through CalibrationChannel in this class.
        /// </summary>
        private ivFPACalibrationChannel m_calibration_channel;

        public ivF1ScanAdvancedCalibrationControl()
            : base()
        {
            InitializeComponent();
        }

        public ivF1 ElectronicSystem { get { return m_electronic_system; } set { m_electronic_system = value; } }

        internal ivFPACalibrationChannel CalibrationChannel { get { return m_calibration_channel; } set { m_calibration_channel = value; } }

        /// <summary>
        /// Swapping the calibration moves the event subscription from the old instance to the new
        /// one and rebinds the grid.
        /// </summary>
        public ivF1ScanCalibration Calibration 
        { 
            get
            {
                return m_calibration; 
            } 
            set
            {
                // Assigning the same instance again does nothing, which avoids a second
                // subscription to the same event and a needless refill.
                if (!object.ReferenceEquals(m_calibration, value))
                {
                    if (m_calibration != null)
                    {
                        // Detaching here stops a calibration that has been replaced from
                        // refreshing this control.
                        m_calibration.OnCalibrationChanged -= m_calibration_OnCalibrationChanged;
                    }
                    if (value != null)
                    {
                        value.OnCalibrationChanged += m_calibration_OnCalibrationChanged;
                    }
                    m_calibration = value;
                    // Assigning null only detaches the event and leaves the grid bound to whatever
                    // FillData last set as its DataSource.
                    if (m_calibration != null)
                    {
                        this.FillData();
                    }
                }
            } 
        }

        /// <summary>
        /// The designer creates all of these controls disabled. The grid and the save and load
        /// buttons are not affected. pictureBox1_Click checks soundVelocityTextBox.Enabled, so this
        /// method also decides whether the sound velocity dialog can open.
        /// </summary>
        public void EnableUI(bool enabled)
        {
            setSoundVelocityButton.Enabled = enabled;
            soundVelocityTextBox.Enabled = enabled;
            buttonIncreaseGainCorrecion.Enabled = enabled;
            textBoxIncreaseGainCorrection.Enabled = enabled;
            buttonSetGainCorrecion.Enabled = enabled;
            textBoxSetGainCorrection.Enabled = enabled;
            increaseBaseDelayButton.Enabled = enabled;
            baseDelayIncreaseTextBox.Enabled = enabled;
            setBaseDelayButton.Enabled = enabled;
            baseDelaySetTextBox.Enabled = enabled;
            increaseDelayCorrectionButton.Enabled = enabled;
            delayCorrectionIncreaseTextBox.Enabled = enabled;
            setDelayCorrectionButton.Enabled = enabled;
            delayCorrectionSetTextBox.Enabled = enabled;
            minimizeWedgeDelayButton.Enabled = enabled;
            buttonResetSPOrigin.Enabled = enabled;
         }
               
        internal void FillMeasures(ivF1PhysicalChannel channel) {    }
        
        internal void FillProperties(ivF1PhysicalChannel channel) {  }

        /// <summary>
        /// Runs on every Calibration assignment and on every OnCalibrationChanged. It copies the
        /// sound velocity into its box and rebinds the grid each time, but builds the columns only
        /// once.
        /// </summary>
        private void FillData()
        {
            this.soundVelocityTextBox.Value = m_calibration.SoundVelocity;

            // With auto-generation off, the grid shows only the columns added below, each bound to
            // a Shots property through DataPropertyName.
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
            this.dataGridView1.DataSource = m_calibration.Shots;
            this.dataGridView1.Invalidate();
            // The order in which columns are added matters. dataGridView1_CellValueChanged
            // dispatches on column index: 0 shot index, 1 gain correction, 2 base delay, 3 delay
            // correction, 4 sound path origin, 5 calibrated. Inserting or reordering columns
            // changes which programming calls run.
            if (this.dataGridView1.Columns.Count == 0)
            {
                DataGridViewColumn col = new DataGridViewColumn(new DataGridViewTextBoxCell());

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "ShotIndexBase1";
                col.Frozen = false;
                col.HeaderText = "#";
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Shot index";
                col.ValueType = typeof(int);
                col.Visible = true;
                // Only the shot index column is read-only; every other column can be edited and so
                // raises CellValueChanged.
                col.ReadOnly = true;
                this.dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "GainCorrection";
                col.Frozen = false;
                col.HeaderText = "Gain correction";
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Gain correction of the focal law (cB)";
                col.ValueType = typeof(double);
                col.Visible = true;
                this.dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "BaseDelay";
                col.Frozen = false;
                col.HeaderText = "Base delay";
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Base delay of the focal law (ns)";
                col.ValueType = typeof(uint);
                col.Visible = true;
                this.dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "DelayCorrection";
                col.Frozen = false;
                col.HeaderText = "Delay correction";
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Delay correction of the focal law (ns)";
                col.ValueType = typeof(int);
                col.Visible = true;
                this.dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "SoundPathOrigin";
                col.Frozen = false;
                col.HeaderText = "Sound path origin";
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Sound path origin (mm)";
                col.ValueType = typeof(double);
                col.Visible = true;
                this.dataGridView1.Columns.Add(col);

                // Bound to the shot's Calibrated flag and shown as a check box, which is why the
                // cell template differs from the other columns.
                col = new DataGridViewColumn(new DataGridViewCheckBoxCell(false));

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "Calibrated";
                col.Frozen = false;
                col.HeaderText = "Calibrated";
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Indicates whether the shot has been already calibrated";
                col.ValueType = typeof(bool);
                col.Visible = true;
                this.dataGridView1.Columns.Add(col);
            }
        }

        /// <summary>
        /// Lets changes made elsewhere, such as loading a file, show up in the grid and the sound
        /// velocity box.
        /// </summary>
        private void m_calibration_OnCalibrationChanged(ivF1ScanCalibration sender)
        {
            this.FillData();
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Setting Cancel means the failing grid operation is not carried out.
            anError.Cancel = true;

            string errMessage = "Error happened in " + anError.Context.ToString();
            if (anError.Context == DataGridViewDataErrorContexts.Commit)
            {
                errMessage += ". Commit error";
            }
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
            {
                errMessage += "Cell change";
            }
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
            {
                errMessage += "parsing error";
            }
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                errMessage += "leave control error";
            }

            // For constraint failures the row and the cell both get error text, so the grid shows
            // its error marker on them.
            if ((anError.Exception) is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                view.Rows[anError.RowIndex].ErrorText = "an error";
                view.Rows[anError.RowIndex].Cells[anError.ColumnIndex].ErrorText = "an error";
                anError.ThrowException = false;
            }
        }

        #region gain correction
        /// <summary>
        /// The requested step is passed by ref. When the electronic limits allow only part of it,
        /// IncreaseGainCorrection returns false and the message shows the value written back.
        /// Unlike the delay tools, the gain tools ignore InterfaceGate and send nothing to
        /// m_electronic_system.
        /// </summary>
        private void buttonIncreaseGainCorrecion_Click(object sender, EventArgs e)
        {
            double increase = this.textBoxIncreaseGainCorrection.Value;
            this.Cursor = Cursors.WaitCursor;
            
            if (!m_calibration.IncreaseGainCorrection(ref increase))
            {
                MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. The programmed increment has been {0}",increase));
                this.Cursor = Cursors.Default;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Works like the increase handler but presets an absolute gain correction, again reporting
        /// the value actually programmed when it returns false.
        /// </summary>
        private void buttonSetGainCorrecion_Click(object sender, EventArgs e)
        {
            double value = (double)this.textBoxSetGainCorrection.Value;
            this.Cursor = Cursors.WaitCursor;
            
            if (!m_calibration.PresetGainCorrection(ref value))
            {
                MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. The programmed value has been {0}", value));
                this.Cursor = Cursors.Default;
            }
            this.Cursor = Cursors.Default;
        }
        #endregion
        #region delay
        /// <summary>
        /// All the delay tools are refused while the calibration's interface gate is on, before any
        /// value is read.
        /// </summary>
        private void increaseBaseDelayButton_Click(object sender, EventArgs e)
        {
            if (m_calibration.InterfaceGate)
            {
                MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            // Math.Round uses banker's rounding here, so 2.5 becomes 2 and 3.5 becomes 4 before
            // the signed step is passed by ref.
            int baseDelay = Convert.ToInt32(Math.Round(this.baseDelayIncreaseTextBox.Value));
            this.Cursor = Cursors.WaitCursor;
            
            if (!m_calibration.IncreaseBaseDelay(ref baseDelay))
            {
                MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. The programmed increment has been {0}", baseDelay));
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
                this.Cursor = Cursors.Default;
            }
            // The -1 shot argument is used where a change is not tied to one grid row. The grid
            // handler passes the edited row index instead.
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            this.Cursor = Cursors.Default;
        }

        private void setBaseDelayButton_Click(object sender, EventArgs e)
        {
            if (m_calibration.InterfaceGate)
            {
                MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            // A value that rounds to less than zero cannot become a uint, so it is refused here.
            if (Math.Round(this.baseDelaySetTextBox.Value) < 0)
            {
                MessageForm.ShowMessageForm(this, "The base delay cannot be negative");
                return;
            }
            // A box value of -0.4 rounds to -0, which is not below zero and converts to 0. A value
            // of -0.6 rounds to -1 and is refused by the check above.
            uint baseDelay = Convert.ToUInt32(Math.Round(this.baseDelaySetTextBox.Value));
            this.Cursor = Cursors.WaitCursor;
            
            // On a partial preset, baseDelay comes back holding the value the electronics actually
            // took, and the message shows it.
            if (!m_calibration.PresetBaseDelay(ref baseDelay))
            {
                MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. The programmed value has been {0}", baseDelay));
                this.Cursor = Cursors.Default;
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            }
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            this.Cursor = Cursors.Default;
        }

        private void increaseDelayCorrectionButton_Click(object sender, EventArgs e)
        {
            if (m_calibration.InterfaceGate)
            {
                MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            // The delay correction is signed, so unlike the base delay a negative increase is
            // passed through.
            int delayCorrection = Convert.ToInt32(Math.Round(this.delayCorrectionIncreaseTextBox.Value));
            this.Cursor = Cursors.WaitCursor;
            
            if (!m_calibration.IncreaseDelayCorrection(ref delayCorrection))
            {
                MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. The programmed increase has been {0}", delayCorrection));
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
                this.Cursor = Cursors.Default;
            }
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            this.Cursor = Cursors.Default;
          }

        private void setDelayCorrectionButton_Click(object sender, EventArgs e)
        {
            if (m_calibration.InterfaceGate)
            {
                MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // The preset value is signed and rounded the same way as the increase, then passed by
            // ref and replaced with the programmed value.
            int delayCorrection = Convert.ToInt32(Math.Round(this.delayCorrectionSetTextBox.Value));
            if (!m_calibration.PresetDelayCorrection(ref delayCorrection))
            {
                MessageForm.ShowMessageForm(this, string.Format("The adjusment has not been totally performed becase it overtakes the electronic limits. The programmed value has been {0}", delayCorrection));
                this.Cursor = Cursors.Default;
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            }
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Takes no input and checks no result. It only runs the calibration's own minimisation and
        /// then notifies the electronics.
        /// </summary>
        private void minimizeWedgeDelayButton_Click(object sender, EventArgs e)
        {
            if (m_calibration.InterfaceGate)
            {
                MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            m_calibration.MinimizeWedgeDelay();
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            this.Cursor = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// The velocity is stored, the reconstruction setup is refreshed when the RX setting has a
        /// MetachannelFW, and the calibration is marked as not calibrated before the electronics
        /// are notified. Channel.SettingRX has to be an ivSettingFPA128M, since the cast result is
        /// used without a null check.
        /// </summary>
        private void setSoundVelocityButton_Click(object sender, EventArgs e)
        {            
            double soundVelocity = soundVelocityTextBox.Value;

            m_calibration.SoundVelocity = soundVelocity;
            if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
            {
                (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
            }
            // Clearing the calibrated flag follows the velocity change, so the Calibrated column
            // reflects that the shots need calibrating again.
            this.m_calibration.SetCalibrated(false);
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);            
        }    

        /// <summary>
        /// Follows the same order as the sound velocity handler: change the calibration, refresh
        /// the reconstruction setup if MetachannelFW exists, then notify the electronics.
        /// </summary>
        private void buttonResetSPOrigin_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            m_calibration.ResetSoundPathOrigin();
            if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
            {
                (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
            }
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, -1);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Both file buttons open the same dialog. The second argument is false here and true in
        /// the load handler, and that is the only difference between them.
        /// </summary>
        private void ButtonSaveCalibration_Click(object sender, EventArgs e)
        {
            if (m_calibration != null)
            {
                ivF1ScanCalibrationFileForm form = new ivF1ScanCalibrationFileForm(m_calibration, false);
                form.ShowDialog();                
            }
        }

        private void ButtonLoadCalibration_Click(object sender, EventArgs e)
        {
            if (m_calibration != null)
            {
                ivF1ScanCalibrationFileForm form = new ivF1ScanCalibrationFileForm(m_calibration, true);
                form.ShowDialog();                
            }
        }

        /// <summary>
        /// Runs after a bound shot property has already been updated by the grid. Frame writing is
        /// turned off for the whole reprogramming and turned back on in finally, even if a
        /// programming call throws.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                m_calibration.EnableWriteFrames(false);
                // Header cells report RowIndex -1 and are skipped.
                if (e.RowIndex >= 0)
                {
                    // A gain edit reprograms only the gain and sends no notification to the
                    // electronics.
                    if (e.ColumnIndex == 1) // gain correction
                    {
                        m_calibration.Shots[e.RowIndex].ProgramGainCorrection();
                    }
                    // Columns 2 to 5 all recompute the sound path origin and notify the
                    // electronics for that single row. Only base delay (2) and delay correction
                    // (3) also reprogram the post trigger. For example, editing Delay correction
                    // in row 7 calls ProgramPostTrigger, then UpdateCalSoundPathOrigin, then the
                    // reconstruction update, and finally notifies with shot index 7.
                    if (e.ColumnIndex >= 2)
                    {
                        if (e.ColumnIndex < 4)
                        {
                            m_calibration.Shots[e.RowIndex].ProgramPostTrigger();
                        }
                        m_calibration.Shots[e.RowIndex].UpdateCalSoundPathOrigin();

                        if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
                        {
                            (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
                        }
                        m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_calibration.Channel, ivPhysicalChannel.Changes.SETTING_RX | ivPhysicalChannel.Changes.SETTING_TX, e.RowIndex);
                    }
                }
            }
            finally
            {
                m_calibration.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Available only while the UI is enabled. The dialog works on the shot the calibration
        /// reports as selected.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (soundVelocityTextBox.Enabled)
            {
                ivF1ShotCalibration shotCalibration = m_calibration.GetSelectedShot();
                ivF1SoundVelocityControl ctrl = new ivF1SoundVelocityControl(shotCalibration);
                ctrl.ShowDialog(this);
                // Result is copied whatever way the dialog closes. It only fills the box, so
                // setSoundVelocityButton still has to be clicked to apply it.
                soundVelocityTextBox.Value = ctrl.Result;
            }
        }
    }
}
