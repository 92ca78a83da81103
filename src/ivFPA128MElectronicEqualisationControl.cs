/*
 * Hosts the electronic equalisation workflow for one 128-element board: choose an element range,
 * create an equalisation channel through host-supplied delegates, set a gate, capture dynamic
 * echoes, apply gain and/or time corrections, then confirm or discard them. ElectronicSystem must
 * be set before FPA128MBoardId so the setter can resolve the board and enable the inputs. The
 * create button builds m_equalisation and subscribes to its events, and its gate-enabled event
 * starts a timer that redraws the echo chart from m_equalisation.Shots on the UI thread. Buttons
 * unlock in order: create, set gate, start, finish, apply, then confirm or discard.
 * CalibrationModified reports every change to element values.
 */
using ivF1.FPA128M;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Timers;
using System.Threading;
using CustomControls;

namespace ivF1
{
    /// <summary>
    /// Hidden from the designer toolbox; the host places it and supplies the system, the board id
    /// and both channel delegates.
    /// </summary>
    [ToolboxItem(false)]
    public class ivFPA128MElectronicEqualisationControl : UserControl
    {
        #region Delegate given to a Create/DeleteGateEqualisationChannelDelegate
        /// <summary>
        /// Called with the board and the first and last zero-based element index; returns the
        /// created channel or null.
        /// </summary>
        public CreateElectronicEqualisationChannelDelegate ElectronicEqualisationChannelCreated;
        /// <summary>
        /// Called with the board whose equalisation channel is to be removed.
        /// </summary>
        public DeleteElectronicEqualisationChannelDelegate ElectronicEqualisationChannelDeleted;
        #endregion

        #region Private and public methods

        /// <summary>
        /// Raised after Apply, after Discard and whenever the current equalisation reports a
        /// change, so listeners can reload element values.
        /// </summary>
        public event FPA128MCalibrationModifed CalibrationModified;

        #endregion

        #region Fields
        /// <summary>
        /// Null while no gate is enabled; created by the gate-enabled handler and released either
        /// there or in Dispose.
        /// </summary>
        private System.Timers.Timer m_timer;
        /// <summary>
        /// Current equalisation; null before a channel is created and after it is deleted. The
        /// gate, start and apply handlers dereference it without a check and rely on button
        /// enabling to keep it set.
        /// </summary>
        private ivF1ElectronicEqualisation m_equalisation;
        private ivF1 m_electronic_system;
        /// <summary>
        /// True between Start and Finish on the shared start button.
        /// </summary>
        private bool m_calibrating;
        /// <summary>
        /// Resolved from the board id, and cleared when the window handle is destroyed.
        /// </summary>
        private ivFPA128M m_board;
        private uint m_board_id;
        #endregion

        #region Designer fields
        private IContainer components;
        private Panel panel1;
        private GroupBox groupBoxCalibrationTool;
        private CheckBox checkBoxTimeEqualisation;
        private CheckBox checkBoxGainEqualisation;
        private Glass.GlassButton deleteEqualisationChannelButton;
        private Glass.GlassButton createEqualisationChannelButton;
        private NumericUpDown SizeChannelNumericUpDown;
        private Label label4;
        private NumericUpDown StartChannelNumericUpDown;
        private Label label3;
        private GroupBox groupBoxEqualisationChannel;
        private GroupBox groupBox1;
        private ComboBox comboBoxCriterium;
        private Label labelCriterium;
        private Label LabelUnit4;
        private Glass.GlassButton buttonDeleteGate;
        private Glass.GlassButton buttonSetGate;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxEnd;
        private Label LabelUnit3;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxThreshold;
        private Label label5;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxStart;
        private Label label1;
        private Label LabelUnit2;
        private Label label2;
        private Panel panel2;
        private RadioButton radioButtonGateDepth;
        private RadioButton radioButtonGateSP;
        private Label label6;
        private SplitContainer splitContainer3;
        private Chart chartEqEchos;
        private Panel panel3;
        private CheckBox checkBoxDelays;
        private Panel panelShowDelays;
        private Panel panel4;
        private CheckBox checkBox1;
        private CheckBox checkBox3;
        private Glass.GlassButton buttonApplyCorrection;
        private Glass.GlassButton buttonStartCalibration;
        private Glass.GlassButton buttonDiscard;
        private Glass.GlassButton buttonConfirm;
        private Panel panelControls;
        private Panel panelButtons;
        private Panel panel5;
        private Panel panel6;
        private Panel panel7;
        #endregion

        #region Private and public methods

        /// <summary>
        /// The create button reads ScanManager from this system, so it must be set before a channel
        /// can be created.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { if (value == null) { m_electronic_system = null; return; } m_electronic_system = value; }
        }

        public ivFPA128M Board
        {
            get { return m_board; }
        }

        /// <summary>
        /// Setting the id looks up the board at once, so a system set afterwards has no effect
        /// until the id is assigned again.
        /// </summary>
        public uint FPA128MBoardId
        {
            set
            {
                m_board_id = value;
                if (m_electronic_system == null) return;
                // The configuration is passed to its own lookup method together with the id.
                m_board = m_electronic_system.F1Configuration.ElectronicConfiguration.
                          GetFPA128MModule(m_electronic_system.F1Configuration.ElectronicConfiguration, m_board_id);
                // With no system set, the board stays as it was and the UI is not toggled. A board
                // id that is not found disables the UI.
                EnableUI(m_board != null ? true : false);
                RefreshValues();
            }
            get { return m_board_id; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// All inputs start disabled in the designer, so the control stays inert until a board id
        /// resolves.
        /// </summary>
        public ivFPA128MElectronicEqualisationControl()
        {
            InitializeComponent();
        }
        #endregion

        public void RefreshValues()
        {
        }

        /// <summary>
        /// Lets the host push the latest frame into the gate echoes. The timer later reads the
        /// updated Shots to draw the chart, and nothing happens while no channel exists.
        /// </summary>
        public void UpdateLastFrame()
        {
            if (m_equalisation != null)
                m_equalisation.UpdateCalibrationGateEchoes();
        }

        /// <summary>
        /// Enables or disables UI 
        /// </summary>
        /// <param name="enabled"></param>
        internal void EnableUI(bool enabled) 
        {
            // Only the channel, tool and gate inputs are toggled here. The Set and Delete gate,
            // Start, Apply, Confirm and Discard buttons follow the workflow state instead.
            createEqualisationChannelButton.Enabled = enabled;
            deleteEqualisationChannelButton.Enabled = enabled;
            StartChannelNumericUpDown.Enabled = enabled;
            SizeChannelNumericUpDown.Enabled = enabled;
            checkBoxGainEqualisation.Enabled = enabled;
            checkBoxTimeEqualisation.Enabled = enabled;
            // --
            textBoxStart.Enabled = enabled;
            textBoxEnd.Enabled = enabled;
            textBoxThreshold.Enabled = enabled;
            radioButtonGateDepth.Enabled = enabled;
            radioButtonGateSP.Enabled = enabled;
            // The combo box is also hidden in the designer, so enabling it has no visible effect.
            comboBoxCriterium.Enabled = enabled;
        }

        /// <summary>
        /// Computes the dynamic echo graph for instant and maximum series
        /// </summary>
        private void ComputeEchoDynamicGraph()
        {
            // Both series are cleared even when no equalisation exists, leaving an empty chart.
            chartEqEchos.Series[0].Points.Clear();
            chartEqEchos.Series[1].Points.Clear();

            if (m_equalisation == null) 
                return;

            for (int shot = 0; shot < m_equalisation.Shots.Count; shot++)
            {
                // Each point carries a single Y value of 0, so 16 shots give 16 flat points in
                // each series.
                chartEqEchos.Series[0].Points.Add(new double[1]);
                chartEqEchos.Series[1].Points.Add(new double[1]);
            }
        }

        /// <summary>
        /// Plots the accumulated echo time per shot and fits the Y axis to the data. The minimum is
        /// capped at 0 so the zero line always shows.
        /// </summary>
        private void ShowAccumulatedDelays()
        {
            if (m_equalisation != null)
            {
                // Only series 0 receives data below, so the maximum series stays empty while
                // delays are shown.
                chartEqEchos.Titles[0].Text = "Accumulated delays";

                chartEqEchos.Series[0].Points.Clear();
                chartEqEchos.Series[1].Points.Clear();

                // With no shots, max and min keep their sentinel values and the axis gets MinValue
                // as its maximum.
                double max = double.MinValue;
                double min = double.MaxValue;
                {
                    double current;
                    for (int shot = 0; shot < m_equalisation.Shots.Count; shot++)
                    {
                        // Example: times -2, 5 and 3 give an axis from -2 to 5. Times 1 and 4 give
                        // an axis from 0 to 4, because the minimum is capped at 0.
                        current = m_equalisation.Shots[shot].AccumulatedEcho.Time;
                        chartEqEchos.Series[0].Points.AddXY(shot + 1, current);
                        if (current > max)
                            max = current;
                        if (current < min)
                            min = current;
                    }
                }
                // AxisY is set explicitly here. Switching back to echoes restores the fixed 0 to
                // 100 range.
                chartEqEchos.ChartAreas[0].AxisY.Maximum = max;
                chartEqEchos.ChartAreas[0].AxisY.Minimum = Math.Min(0.0, min);
                chartEqEchos.Invalidate();
            }
        }

        /// <summary>
        /// Event of finner timer
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Runs every timer tick until the timer is stopped or disposed.
            try
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so chart access is
                // marshalled to the UI thread. The empty catch swallows failures from Invoke while
                // the handle is being destroyed, and failures inside the callback.
                chartEqEchos.Invoke(new Action(() =>
                {
                    // While accumulated delays are shown, the timer leaves the chart alone so the
                    // delay plot is not overwritten every 200 ms.
                    if (!checkBoxDelays.Checked)
                    {

                        chartEqEchos.Series[0].Points.Clear();
                        chartEqEchos.Series[1].Points.Clear();

                        // Series 0 gets the accumulated amplitude and series 1 the current
                        // amplitude for each shot, with X numbered from 1.
                        for (int shot = 0; shot < m_equalisation.Shots.Count; shot++)
                        {
                            // X runs from 1 to the shot count, matching the numbering used by the
                            // delay plot.
                            chartEqEchos.Series[0].Points.AddXY(shot + 1, m_equalisation.Shots[shot].AccumulatedEcho.Amplitude);
                            chartEqEchos.Series[1].Points.AddXY(shot + 1, m_equalisation.Shots[shot].CurrentEcho.Amplitude);
                        }
                        chartEqEchos.Invalidate();
                    }
                }));
            }
            catch
            { }
        }

        /// <summary>
        /// Called before Dispose when the control leaves its form.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // The board reference is dropped when the handle goes away; the timer runs on until
            // Dispose releases it.
            m_board = null;
        }

        /// <summary>
        /// Reads m_electronic_system and Board directly, so the system and board id must already be
        /// set.
        /// </summary>
        private void createEqualisationChannelButton_Click(object sender, EventArgs e)
        {
            // Both delegates are required, because an existing equalisation scan may have to be
            // deleted before a new channel is created.
            if (ElectronicEqualisationChannelCreated != null && ElectronicEqualisationChannelDeleted != null)
            {
                // Only one electronic equalisation scan may exist at a time. If the operator
                // refuses to delete it, nothing is created.
                if (m_electronic_system.ScanManager.ElectronicEqualisationScan != null)
                {
                    if (MessageForm.ShowMessageForm(this, "An electronic equalisation scan already exists. It must be deleted in order to continue. Delete?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Unlike the channel Delete button, this path neither clears the gate nor
                        // resets m_equalisation. The old object is replaced further down only when
                        // a new channel is created.
                        ElectronicEqualisationChannelDeleted(Board);
                        buttonSetGate.Enabled = buttonDeleteGate.Enabled = false;
                    }
                    else
                    {
                        return;
                    }
                }

                // The start box counts channels from 1 to 128, so one is subtracted to get the
                // zero-based element index passed on to the channel and the equalisation.
                int start = Convert.ToInt32(StartChannelNumericUpDown.Value)-1;
                // The size box allows 2 to 128, and the range check below limits the end of the
                // range.
                int size = Convert.ToInt32(SizeChannelNumericUpDown.Value);
                // start is zero-based and the last element is start + size - 1, which must not
                // pass element 127. Example: start channel 100 (start 99) with size 30 gives 128,
                // which is refused; size 29 gives 127, which is accepted.
                if (start + size - 1 > 127) 
                {
                    MessageForm.ShowMessageForm(this, "Start and length not supported (it overtakes the 128 channels)");
                    return;
                }

                // The create delegate may return null. In that case the gate buttons stay as they
                // were and no equalisation object is made.
                ivF1PhysicalChannel channel = ElectronicEqualisationChannelCreated(Board, start, start + size - 1);
                // The gate buttons unlock only when a channel was actually created.
                if (channel != null)
                {
                    buttonSetGate.Enabled = buttonDeleteGate.Enabled = true;
                    // A new equalisation object replaces any earlier one without unhooking the
                    // earlier one's handlers.
                    m_equalisation = new ivF1ElectronicEqualisation(m_electronic_system, channel, m_board, start);
                    // Changes reported by the equalisation are forwarded as CalibrationModified.
                    m_equalisation.OnEqualisationChanged += new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_equalisation_OnEqualisationChanged);
                    // Gate enabling drives the chart refresh timer through
                    // m_calibration_CalibrationGateEnabled.
                    m_equalisation.OnCalibrationGateEnabled += new ivF1ScanCalibration.ivF1ScanCalibrationGateEnabled(m_calibration_CalibrationGateEnabled);

                    // The chart is sized to one empty point per shot so the timer refresh starts
                    // from a matching number of points.
                    ComputeEchoDynamicGraph();
                }
            }
        }

        /// <summary>
        /// The timer is created only when the gate is enabled on the current equalisation. Events
        /// from any other calibration object are ignored.
        /// </summary>
        private void m_calibration_CalibrationGateEnabled(ivF1ScanCalibration sender, bool enabled)
        {
            // Reference comparison keeps a stale equalisation that is still subscribed from
            // starting or stopping the timer.
            if (object.ReferenceEquals(sender, m_equalisation))
            {
                if (m_equalisation != null && enabled)
                {
                    // The null check keeps repeated enable events from starting a second timer.
                    if (m_timer == null)
                    {
                        // Elapsed fires on a thread-pool thread and repeats until stopped, which
                        // is why OnTimedEvent marshals to the UI thread.
                        m_timer = new System.Timers.Timer();
                        m_timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                        // 200 ms between chart refreshes.
                        m_timer.Interval = 200;
                        m_timer.Enabled = true;
                    }
                }
                else
                {
                    // Disabling the gate, or a null current equalisation, stops the timer and
                    // drops it so a later enable creates a fresh one.
                    if (m_timer != null)
                    {
                        // The Elapsed handler is not removed here; the stopped timer object is
                        // simply dropped.
                        m_timer.Stop();
                        m_timer.Enabled = false;
                        m_timer = null;
                    }
                }
            }
        }

        /// <summary>
        /// The gate is cleared before the channel delete delegate runs, while the equalisation
        /// still refers to a live channel.
        /// </summary>
        private void deleteEqualisationChannelButton_Click(object sender, EventArgs e)
        {
            // The cursor is reset after the block, so it also returns to default when no delete
            // delegate is set.
            Cursor = Cursors.WaitCursor;
            if (ElectronicEqualisationChannelDeleted != null)
            {
                if (m_equalisation != null)
                    m_equalisation.ClearCalibrationGate();
                // Start and Apply are locked together with the gate buttons, because they have no
                // channel to act on after deletion.
                buttonStartCalibration.Enabled = false;
                buttonSetGate.Enabled = buttonDeleteGate.Enabled = buttonApplyCorrection.Enabled = false;
                ElectronicEqualisationChannelDeleted(m_board);

                // Only the changed handler is removed; the gate-enabled handler stays attached to
                // the dropped object.
                if (m_equalisation != null)
                    m_equalisation.OnEqualisationChanged -= new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_equalisation_OnEqualisationChanged);
                m_equalisation = null;
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// A single button toggles between starting and finishing dynamic echo capture.
        /// m_calibrating holds which state it is in.
        /// </summary>
        private void buttonStartCalibration_Click(object sender, EventArgs e)
        {
            // The flag, not the button text, selects the branch, so the text and colour must
            // change together with m_calibrating.
            if (m_calibrating == false)
            {
                if (m_equalisation == null)
                {
                    MessageForm.ShowMessageForm("Please, set a calibration channel to perform the automatic calibration");
                    return;
                }

                if (m_equalisation.HasCalibrationGate == false)
                {
                    MessageForm.ShowMessageForm(this,"Please, set a calibration gate to perform the automatic calibration");
                    return;
                }

                buttonStartCalibration.Text = "Finish...";
                buttonStartCalibration.BackColor = Color.Red;
                buttonApplyCorrection.Enabled = false;

                // The delays view is switched off and locked during capture, so the timer keeps
                // drawing live echoes.
                m_calibrating = true;
                checkBoxDelays.Enabled = false;
                checkBoxDelays.Checked = false;

                // From here the equalisation collects echoes for each shot, and the timer draws
                // them live.
                m_equalisation.EnableDynamicEcho(true);
            }
            else
            {
                buttonStartCalibration.Text = "Start";
                buttonStartCalibration.BackColor = Color.Gray;
                // Apply is enabled only after capture is finished.
                buttonApplyCorrection.Enabled = true;

                m_calibrating = false;
                checkBoxDelays.Enabled = true;

                // The delays checkbox is unlocked again but left unchecked; the operator chooses
                // whether to view delays.
                m_equalisation.EnableDynamicEcho(false);
            }
        }

        /// <summary>
        /// Runs the selected gain and/or time equalisation. Each returns false when some element's
        /// correction was truncated at the threshold, and the names of those are collected for one
        /// warning.
        /// </summary>
        private void buttonApplyCorrection_Click(object sender, EventArgs e)
        {
            // At least one of the Gain and Time tools must be selected. Both are checked by
            // default in the designer.
            if (!checkBoxGainEqualisation.Checked && !checkBoxTimeEqualisation.Checked)
            {
                MessageForm.ShowMessageForm(this, "Please, select at least one tool");
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
            	// Frame writing is paused while corrections are computed. The finally block turns
            	// it back on even if a correction throws.
            	m_equalisation.EnableWriteFrames(false);
            
	            // Collects the names of the failed tools. If only time fails, it becomes "time";
	            // if both fail, it becomes "gain time".
	            String str = string.Empty;
	            if (checkBoxGainEqualisation.Checked 
	                && !m_equalisation.GainElectronicEqualisation())
	                str = "gain";
	
	            if (checkBoxTimeEqualisation.Checked 
	                && !m_equalisation.TimeElectronicEqualisation())
	            {
	                if (str.Equals(string.Empty))
	                    str = "time";
	                else
	                    str += " time";
	            }
	            
				// Listeners are notified before the warning so the view reflects the new values
				// while the message box is open.
				if (CalibrationModified != null)
					CalibrationModified();
	
	            // The warning is shown only when at least one selected tool reported truncation.
	            if (!string.Empty.Equals(str) )
		            MessageForm.ShowMessageForm(this, string.Format("The {0} equalisation of some elements has been truncated because it overtakes the correction threshold. Maybe some probe elements are damaged.", str));
           	}
            finally
            {
            	m_equalisation.EnableWriteFrames(true);
            }
            
            // Confirm and Discard become available only after a correction has been applied. If
            // the block above throws, these lines and the cursor reset do not run.
            buttonConfirm.Enabled = true;
            buttonDiscard.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handles the Show Accumulated Delays checkbox. Checking it plots delays once, because the
        /// timer skips the chart while it is checked.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDelays.Checked)
            {
                ShowAccumulatedDelays();
            }
            else
            {
                // Only the title and axis are restored here. The points still hold delays until
                // the next timer tick redraws the echoes.
                chartEqEchos.Titles[0].Text = "Echoes (absolute value)";
                chartEqEchos.ChartAreas[0].AxisY.Maximum = 100;
                chartEqEchos.ChartAreas[0].AxisY.Minimum = 0;
            }
        }

        /// <summary>
        /// Start and End are in millimetres and Threshold in percent per the unit labels. The
        /// threshold box coerces its value into the range 1 to 99.
        /// </summary>
        private void buttonSetGate_Click(object sender, EventArgs e)
        {
            // End must be strictly greater than start. Equal values are rejected.
            if (textBoxEnd.Value <= textBoxStart.Value)
            {
                MessageForm.ShowMessageForm(this, "'End' must be greater than 'start'");
                return;
            }
            
            // The criterion is always MAX_ABSOLUTE, because the criterion combo box is hidden and
            // its value is not read.
            ivF1AutomaticCalibrationGateCriterium? criterium = ivF1AutomaticCalibrationGateCriterium.MAX_ABSOLUTE;
            // Constant Depth sets a depth gate, and otherwise a constant sound-path (distance)
            // gate is set.
            if (radioButtonGateDepth.Checked)
            {
                Cursor = Cursors.WaitCursor;
                // Depth and distance gates take the same arguments. Only the method called
                // differs.
                m_equalisation.SetCalibrationGateDepth(textBoxStart.Value, textBoxEnd.Value, textBoxThreshold.Value, criterium.Value);
                Cursor = Cursors.Default;
            }
            else
            {
                Cursor = Cursors.WaitCursor;
                m_equalisation.SetCalibrationGateDistance(textBoxStart.Value, textBoxEnd.Value, textBoxThreshold.Value, criterium.Value);
                Cursor = Cursors.Default;
            }

            // Start becomes available only once a gate is set. Deleting the gate disables it
            // again.
            buttonStartCalibration.Enabled = true;
        }

        /// <summary>
        /// The Set and Delete gate buttons stay enabled, so a new gate can be set right away.
        /// </summary>
        private void buttonDeleteGate_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            m_equalisation.ClearCalibrationGate();
            Cursor = Cursors.Default;

            // Apply keeps its current state, so corrections from an earlier capture can still be
            // applied.
            buttonStartCalibration.Enabled = false;
        }

        /// <summary>
        /// Confirm and Discard stay enabled afterwards, and Confirm raises no CalibrationModified.
        /// </summary>
        private void buttonConfirm_Click(object sender, EventArgs e)
        {
            if (m_equalisation != null)
            {
                Cursor = Cursors.WaitCursor;
                m_equalisation.CommitElementsChanges();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Discarding notifies listeners because element values revert. Confirm does not raise this
        /// event.
        /// </summary>
        private void buttonDiscard_Click(object sender, EventArgs e)
        {
            if (m_equalisation != null)
            {
                Cursor = Cursors.WaitCursor;
                m_equalisation.DiscardElementsChanges();

                if (CalibrationModified != null)
                    CalibrationModified();
                    
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Forwards every change of the current equalisation to this control's listeners.
        /// </summary>
        private void m_equalisation_OnEqualisationChanged(ivF1ScanCalibration sender)
        {
            if (CalibrationModified != null)
                CalibrationModified();
        }

        /// <summary>
        /// The Elapsed handler is removed and the timer stopped before disposal, so no tick runs
        /// against a disposed chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            if (disposing && m_timer != null)
            {
                m_timer.Stop();
                m_timer.Elapsed -= new ElapsedEventHandler(OnTimedEvent);
                m_timer.Dispose();
                m_timer = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The control has a 323-pixel settings column on the left and, on the right, the chart
        /// above the delays checkbox, with a 34-pixel button strip docked at the bottom. The
        /// right-hand panel is padded 323 pixels on its left to leave room for the settings column.
        /// Each chart series starts with 26 empty points until a channel is created. The criterion
        /// combo box and its label are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Series series1 = new Series();
            Series series2 = new Series();
            Title title1 = new Title();
            panel1 = new Panel();
            groupBox1 = new GroupBox();
            comboBoxCriterium = new ComboBox();
            labelCriterium = new Label();
            LabelUnit4 = new Label();
            buttonDeleteGate = new Glass.GlassButton();
            buttonSetGate = new Glass.GlassButton();
            textBoxEnd = new NationalInstruments.UI.WindowsForms.NumericEdit();
            LabelUnit3 = new Label();
            textBoxThreshold = new NationalInstruments.UI.WindowsForms.NumericEdit();
            label5 = new Label();
            textBoxStart = new NationalInstruments.UI.WindowsForms.NumericEdit();
            label1 = new Label();
            LabelUnit2 = new Label();
            label2 = new Label();
            panel2 = new Panel();
            radioButtonGateDepth = new RadioButton();
            radioButtonGateSP = new RadioButton();
            label6 = new Label();
            groupBoxEqualisationChannel = new GroupBox();
            label3 = new Label();
            StartChannelNumericUpDown = new NumericUpDown();
            createEqualisationChannelButton = new Glass.GlassButton();
            label4 = new Label();
            deleteEqualisationChannelButton = new Glass.GlassButton();
            SizeChannelNumericUpDown = new NumericUpDown();
            groupBoxCalibrationTool = new GroupBox();
            checkBoxTimeEqualisation = new CheckBox();
            checkBoxGainEqualisation = new CheckBox();
            splitContainer3 = new SplitContainer();
            chartEqEchos = new Chart();
            panel3 = new Panel();
            checkBoxDelays = new CheckBox();
            panelShowDelays = new Panel();
            buttonApplyCorrection = new Glass.GlassButton();
            buttonStartCalibration = new Glass.GlassButton();
            panel4 = new Panel();
            checkBox1 = new CheckBox();
            checkBox3 = new CheckBox();
            buttonConfirm = new Glass.GlassButton();
            buttonDiscard = new Glass.GlassButton();
            panelControls = new Panel();
            panel6 = new Panel();
            panel7 = new Panel();
            panel5 = new Panel();
            panelButtons = new Panel();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)textBoxEnd).BeginInit();
            ((ISupportInitialize)textBoxThreshold).BeginInit();
            ((ISupportInitialize)textBoxStart).BeginInit();
            panel2.SuspendLayout();
            groupBoxEqualisationChannel.SuspendLayout();
            ((ISupportInitialize)StartChannelNumericUpDown).BeginInit();
            ((ISupportInitialize)SizeChannelNumericUpDown).BeginInit();
            groupBoxCalibrationTool.SuspendLayout();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            ((ISupportInitialize)chartEqEchos).BeginInit();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            panelControls.SuspendLayout();
            panel6.SuspendLayout();
            panel7.SuspendLayout();
            panel5.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.BackColor = Color.FromArgb(64, 64, 64);
            panel1.Controls.Add(groupBox1);
            panel1.Controls.Add(groupBoxEqualisationChannel);
            panel1.Controls.Add(groupBoxCalibrationTool);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(323, 281);
            panel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(comboBoxCriterium);
            groupBox1.Controls.Add(labelCriterium);
            groupBox1.Controls.Add(LabelUnit4);
            groupBox1.Controls.Add(buttonDeleteGate);
            groupBox1.Controls.Add(buttonSetGate);
            groupBox1.Controls.Add(textBoxEnd);
            groupBox1.Controls.Add(LabelUnit3);
            groupBox1.Controls.Add(textBoxThreshold);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(textBoxStart);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(LabelUnit2);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(panel2);
            groupBox1.Controls.Add(label6);
            groupBox1.ForeColor = Color.White;
            groupBox1.Location = new Point(9, 138);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(296, 137);
            groupBox1.TabIndex = 59;
            groupBox1.TabStop = false;
            groupBox1.Text = "Gate";
            // 
            // comboBoxCriterium
            // 
            comboBoxCriterium.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCriterium.Enabled = false;
            comboBoxCriterium.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            comboBoxCriterium.FormattingEnabled = true;
            comboBoxCriterium.Location = new Point(206, 73);
            comboBoxCriterium.Margin = new Padding(4);
            comboBoxCriterium.Name = "comboBoxCriterium";
            comboBoxCriterium.Size = new Size(49, 24);
            comboBoxCriterium.TabIndex = 53;
            comboBoxCriterium.Visible = false;
            // 
            // labelCriterium
            // 
            labelCriterium.AutoSize = true;
            labelCriterium.Location = new Point(141, 78);
            labelCriterium.Name = "labelCriterium";
            labelCriterium.Size = new Size(65, 16);
            labelCriterium.TabIndex = 61;
            labelCriterium.Text = "Criterium:";
            labelCriterium.Visible = false;
            // 
            // LabelUnit4
            // 
            LabelUnit4.BackColor = Color.FromArgb(64, 64, 64);
            LabelUnit4.ForeColor = Color.White;
            LabelUnit4.Location = new Point(110, 71);
            LabelUnit4.Name = "LabelUnit4";
            LabelUnit4.Size = new Size(51, 20);
            LabelUnit4.TabIndex = 60;
            LabelUnit4.Text = "%";
            LabelUnit4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonDeleteGate
            // 
            buttonDeleteGate.BackColor = Color.Gray;
            buttonDeleteGate.Enabled = false;
            buttonDeleteGate.FadeOnFocus = true;
            buttonDeleteGate.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonDeleteGate.GlowColor = Color.FromArgb(255, 128, 0);
            buttonDeleteGate.ImageAlign = ContentAlignment.TopCenter;
            buttonDeleteGate.Location = new Point(159, 108);
            buttonDeleteGate.Name = "buttonDeleteGate";
            buttonDeleteGate.Size = new Size(75, 23);
            buttonDeleteGate.TabIndex = 59;
            buttonDeleteGate.Text = "Delete";
            buttonDeleteGate.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonDeleteGate.Click += new EventHandler(buttonDeleteGate_Click);
            // 
            // buttonSetGate
            // 
            buttonSetGate.BackColor = Color.Gray;
            buttonSetGate.Enabled = false;
            buttonSetGate.FadeOnFocus = true;
            buttonSetGate.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonSetGate.GlowColor = Color.FromArgb(255, 128, 0);
            buttonSetGate.ImageAlign = ContentAlignment.TopCenter;
            buttonSetGate.Location = new Point(56, 108);
            buttonSetGate.Name = "buttonSetGate";
            buttonSetGate.Size = new Size(75, 23);
            buttonSetGate.TabIndex = 57;
            buttonSetGate.Text = "Set";
            buttonSetGate.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonSetGate.Click += new EventHandler(buttonSetGate_Click);
            // 
            // textBoxEnd
            // 
            textBoxEnd.BackColor = Color.Black;
            textBoxEnd.BorderStyle = BorderStyle.FixedSingle;
            textBoxEnd.Enabled = false;
            textBoxEnd.ForeColor = Color.Lime;
            textBoxEnd.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            textBoxEnd.Location = new Point(205, 43);
            textBoxEnd.Name = "textBoxEnd";
            textBoxEnd.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            textBoxEnd.Size = new Size(34, 26);
            textBoxEnd.TabIndex = 58;
            textBoxEnd.TextAlign = HorizontalAlignment.Right;
            textBoxEnd.UpDownAlign = LeftRightAlignment.Left;
            // 
            // LabelUnit3
            // 
            LabelUnit3.BackColor = Color.FromArgb(64, 64, 64);
            LabelUnit3.ForeColor = Color.White;
            LabelUnit3.Location = new Point(245, 46);
            LabelUnit3.Name = "LabelUnit3";
            LabelUnit3.Size = new Size(41, 20);
            LabelUnit3.TabIndex = 57;
            LabelUnit3.Text = "mm";
            LabelUnit3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxThreshold
            // 
            textBoxThreshold.BackColor = Color.Black;
            textBoxThreshold.BorderStyle = BorderStyle.FixedSingle;
            textBoxThreshold.Enabled = false;
            textBoxThreshold.ForeColor = Color.Lime;
            textBoxThreshold.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            textBoxThreshold.Location = new Point(74, 74);
            textBoxThreshold.Name = "textBoxThreshold";
            textBoxThreshold.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            textBoxThreshold.Range = new NationalInstruments.UI.Range(1D, 99D);
            textBoxThreshold.Size = new Size(34, 26);
            textBoxThreshold.TabIndex = 56;
            textBoxThreshold.TextAlign = HorizontalAlignment.Right;
            textBoxThreshold.UpDownAlign = LeftRightAlignment.Left;
            textBoxThreshold.Value = 1D;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(8, 78);
            label5.Name = "label5";
            label5.Size = new Size(70, 16);
            label5.TabIndex = 55;
            label5.Text = "Threshold:";
            // 
            // textBoxStart
            // 
            textBoxStart.BackColor = Color.Black;
            textBoxStart.BorderStyle = BorderStyle.FixedSingle;
            textBoxStart.Enabled = false;
            textBoxStart.ForeColor = Color.Lime;
            textBoxStart.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            textBoxStart.Location = new Point(74, 43);
            textBoxStart.Name = "textBoxStart";
            textBoxStart.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            textBoxStart.Size = new Size(34, 26);
            textBoxStart.TabIndex = 54;
            textBoxStart.TextAlign = HorizontalAlignment.Right;
            textBoxStart.UpDownAlign = LeftRightAlignment.Left;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(141, 48);
            label1.Name = "label1";
            label1.Size = new Size(34, 16);
            label1.TabIndex = 54;
            label1.Text = "End:";
            // 
            // LabelUnit2
            // 
            LabelUnit2.BackColor = Color.FromArgb(64, 64, 64);
            LabelUnit2.ForeColor = Color.White;
            LabelUnit2.Location = new Point(110, 46);
            LabelUnit2.Name = "LabelUnit2";
            LabelUnit2.Size = new Size(51, 20);
            LabelUnit2.TabIndex = 53;
            LabelUnit2.Text = "mm";
            LabelUnit2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(8, 48);
            label2.Name = "label2";
            label2.Size = new Size(38, 16);
            label2.TabIndex = 53;
            label2.Text = "Start:";
            // 
            // panel2
            // 
            panel2.Controls.Add(radioButtonGateDepth);
            panel2.Controls.Add(radioButtonGateSP);
            panel2.Location = new Point(65, 13);
            panel2.Margin = new Padding(3, 2, 3, 2);
            panel2.Name = "panel2";
            panel2.Size = new Size(223, 25);
            panel2.TabIndex = 46;
            // 
            // radioButtonGateDepth
            // 
            radioButtonGateDepth.AutoSize = true;
            radioButtonGateDepth.Enabled = false;
            radioButtonGateDepth.Location = new Point(114, 4);
            radioButtonGateDepth.Margin = new Padding(3, 2, 3, 2);
            radioButtonGateDepth.Name = "radioButtonGateDepth";
            radioButtonGateDepth.Size = new Size(115, 20);
            radioButtonGateDepth.TabIndex = 1;
            radioButtonGateDepth.TabStop = true;
            radioButtonGateDepth.Text = "Constant Depth";
            radioButtonGateDepth.UseVisualStyleBackColor = true;
            // 
            // radioButtonGateSP
            // 
            radioButtonGateSP.AutoSize = true;
            radioButtonGateSP.Checked = true;
            radioButtonGateSP.Enabled = false;
            radioButtonGateSP.Location = new Point(3, 4);
            radioButtonGateSP.Margin = new Padding(3, 2, 3, 2);
            radioButtonGateSP.Name = "radioButtonGateSP";
            radioButtonGateSP.Size = new Size(105, 20);
            radioButtonGateSP.TabIndex = 0;
            radioButtonGateSP.TabStop = true;
            radioButtonGateSP.Text = "Constant S. P.";
            radioButtonGateSP.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.ForeColor = Color.White;
            label6.Location = new Point(8, 19);
            label6.Margin = new Padding(4, 0, 4, 0);
            label6.Name = "label6";
            label6.Size = new Size(41, 16);
            label6.TabIndex = 53;
            label6.Text = "Type:";
            // 
            // groupBoxEqualisationChannel
            // 
            groupBoxEqualisationChannel.Controls.Add(label3);
            groupBoxEqualisationChannel.Controls.Add(StartChannelNumericUpDown);
            groupBoxEqualisationChannel.Controls.Add(createEqualisationChannelButton);
            groupBoxEqualisationChannel.Controls.Add(label4);
            groupBoxEqualisationChannel.Controls.Add(deleteEqualisationChannelButton);
            groupBoxEqualisationChannel.Controls.Add(SizeChannelNumericUpDown);
            groupBoxEqualisationChannel.ForeColor = Color.White;
            groupBoxEqualisationChannel.Location = new Point(9, 3);
            groupBoxEqualisationChannel.Name = "groupBoxEqualisationChannel";
            groupBoxEqualisationChannel.Size = new Size(294, 92);
            groupBoxEqualisationChannel.TabIndex = 58;
            groupBoxEqualisationChannel.TabStop = false;
            groupBoxEqualisationChannel.Text = "Equalisation channel";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = Color.White;
            label3.Location = new Point(6, 29);
            label3.Name = "label3";
            label3.Size = new Size(84, 16);
            label3.TabIndex = 2;
            label3.Text = "Start Channel";
            // 
            // StartChannelNumericUpDown
            // 
            StartChannelNumericUpDown.Enabled = false;
            StartChannelNumericUpDown.Location = new Point(96, 22);
            StartChannelNumericUpDown.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            StartChannelNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            StartChannelNumericUpDown.Name = "StartChannelNumericUpDown";
            StartChannelNumericUpDown.Size = new Size(54, 26);
            StartChannelNumericUpDown.TabIndex = 3;
            StartChannelNumericUpDown.TextAlign = HorizontalAlignment.Center;
            StartChannelNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // createEqualisationChannelButton
            // 
            createEqualisationChannelButton.BackColor = Color.Gray;
            createEqualisationChannelButton.Enabled = false;
            createEqualisationChannelButton.FadeOnFocus = true;
            createEqualisationChannelButton.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            createEqualisationChannelButton.GlowColor = Color.FromArgb(255, 128, 0);
            createEqualisationChannelButton.ImageAlign = ContentAlignment.TopCenter;
            createEqualisationChannelButton.Location = new Point(56, 60);
            createEqualisationChannelButton.Margin = new Padding(4);
            createEqualisationChannelButton.Name = "createEqualisationChannelButton";
            createEqualisationChannelButton.Size = new Size(75, 25);
            createEqualisationChannelButton.TabIndex = 53;
            createEqualisationChannelButton.Text = "Create";
            createEqualisationChannelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            createEqualisationChannelButton.Click += new EventHandler(createEqualisationChannelButton_Click);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = Color.White;
            label4.Location = new Point(156, 29);
            label4.Name = "label4";
            label4.Size = new Size(31, 16);
            label4.TabIndex = 4;
            label4.Text = "Size";
            // 
            // deleteEqualisationChannelButton
            // 
            deleteEqualisationChannelButton.BackColor = Color.Gray;
            deleteEqualisationChannelButton.Enabled = false;
            deleteEqualisationChannelButton.FadeOnFocus = true;
            deleteEqualisationChannelButton.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            deleteEqualisationChannelButton.GlowColor = Color.FromArgb(255, 128, 0);
            deleteEqualisationChannelButton.ImageAlign = ContentAlignment.TopCenter;
            deleteEqualisationChannelButton.Location = new Point(159, 60);
            deleteEqualisationChannelButton.Margin = new Padding(4);
            deleteEqualisationChannelButton.Name = "deleteEqualisationChannelButton";
            deleteEqualisationChannelButton.Size = new Size(75, 25);
            deleteEqualisationChannelButton.TabIndex = 54;
            deleteEqualisationChannelButton.Text = "Delete";
            deleteEqualisationChannelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            deleteEqualisationChannelButton.Click += new EventHandler(deleteEqualisationChannelButton_Click);
            // 
            // SizeChannelNumericUpDown
            // 
            SizeChannelNumericUpDown.Enabled = false;
            SizeChannelNumericUpDown.Location = new Point(193, 22);
            SizeChannelNumericUpDown.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            SizeChannelNumericUpDown.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            SizeChannelNumericUpDown.Name = "SizeChannelNumericUpDown";
            SizeChannelNumericUpDown.Size = new Size(54, 26);
            SizeChannelNumericUpDown.TabIndex = 5;
            SizeChannelNumericUpDown.TextAlign = HorizontalAlignment.Center;
            SizeChannelNumericUpDown.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // groupBoxCalibrationTool
            // 
            groupBoxCalibrationTool.Controls.Add(checkBoxTimeEqualisation);
            groupBoxCalibrationTool.Controls.Add(checkBoxGainEqualisation);
            groupBoxCalibrationTool.ForeColor = Color.White;
            groupBoxCalibrationTool.Location = new Point(9, 96);
            groupBoxCalibrationTool.Name = "groupBoxCalibrationTool";
            groupBoxCalibrationTool.Size = new Size(296, 41);
            groupBoxCalibrationTool.TabIndex = 56;
            groupBoxCalibrationTool.TabStop = false;
            groupBoxCalibrationTool.Text = "Equalisation";
            // 
            // checkBoxTimeEqualisation
            // 
            checkBoxTimeEqualisation.AutoSize = true;
            checkBoxTimeEqualisation.Checked = true;
            checkBoxTimeEqualisation.CheckState = CheckState.Checked;
            checkBoxTimeEqualisation.Location = new Point(84, 17);
            checkBoxTimeEqualisation.Margin = new Padding(3, 2, 3, 2);
            checkBoxTimeEqualisation.Name = "checkBoxTimeEqualisation";
            checkBoxTimeEqualisation.Size = new Size(56, 20);
            checkBoxTimeEqualisation.TabIndex = 1;
            checkBoxTimeEqualisation.Text = "Time";
            checkBoxTimeEqualisation.UseVisualStyleBackColor = true;
            // 
            // checkBoxGainEqualisation
            // 
            checkBoxGainEqualisation.AutoSize = true;
            checkBoxGainEqualisation.Checked = true;
            checkBoxGainEqualisation.CheckState = CheckState.Checked;
            checkBoxGainEqualisation.Location = new Point(7, 17);
            checkBoxGainEqualisation.Margin = new Padding(3, 2, 3, 2);
            checkBoxGainEqualisation.Name = "checkBoxGainEqualisation";
            checkBoxGainEqualisation.Size = new Size(53, 20);
            checkBoxGainEqualisation.TabIndex = 0;
            checkBoxGainEqualisation.Text = "Gain";
            checkBoxGainEqualisation.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            splitContainer3.Dock = DockStyle.Fill;
            splitContainer3.Location = new Point(323, 0);
            splitContainer3.Margin = new Padding(3, 2, 3, 2);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = Orientation.Horizontal;
            splitContainer3.Panel1.Controls.Add(chartEqEchos);
            splitContainer3.Panel2.Controls.Add(panel3);
            splitContainer3.Size = new Size(227, 316);
            splitContainer3.SplitterDistance = 272;
            splitContainer3.SplitterWidth = 3;
            splitContainer3.TabIndex = 1;
            // 
            // chartEqEchos
            // 
            chartEqEchos.BackColor = Color.Black;
            chartArea1.AxisX.LabelStyle.ForeColor = Color.White;
            chartArea1.AxisX.LineColor = Color.White;
            chartArea1.AxisX.MajorGrid.LineColor = Color.White;
            chartArea1.AxisX.MajorTickMark.LineColor = Color.White;
            chartArea1.AxisX.TitleForeColor = Color.White;
            chartArea1.AxisY.LabelStyle.ForeColor = Color.White;
            chartArea1.AxisY.LineColor = Color.White;
            chartArea1.AxisY.MajorGrid.LineColor = Color.White;
            chartArea1.AxisY.MajorTickMark.LineColor = Color.White;
            chartArea1.AxisY.Maximum = 100D;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.BackColor = Color.Black;
            chartArea1.BorderColor = Color.White;
            chartArea1.Name = "ChartArea1";
            chartEqEchos.ChartAreas.Add(chartArea1);
            chartEqEchos.Dock = DockStyle.Fill;
            chartEqEchos.Location = new Point(0, 0);
            chartEqEchos.Margin = new Padding(3, 2, 3, 2);
            chartEqEchos.Name = "chartEqEchos";
            series1.BackGradientStyle = GradientStyle.LeftRight;
            series1.ChartArea = "ChartArea1";
            series1.Color = Color.FromArgb(0, 64, 0);
            series1.Name = "InstantSerie";
            for (int point = 0; point < 26; point++)
                series1.Points.Add(new DataPoint());
            series1.ShadowOffset = 5;
            series2.BorderWidth = 2;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Line;
            series2.Color = Color.Red;
            series2.LabelForeColor = Color.Yellow;
            series2.MarkerBorderColor = Color.Yellow;
            series2.MarkerColor = Color.Red;
            series2.MarkerStyle = MarkerStyle.Circle;
            series2.Name = "MaximumSerie";
            for (int point = 0; point < 26; point++)
                series2.Points.Add(new DataPoint());
            series2.YValuesPerPoint = 2;
            chartEqEchos.Series.Add(series1);
            chartEqEchos.Series.Add(series2);
            chartEqEchos.Size = new Size(227, 272);
            chartEqEchos.TabIndex = 1;
            chartEqEchos.Text = "Dynamic Echo";
            title1.ForeColor = Color.White;
            title1.Name = "Title1";
            title1.Text = "Echoes (absolute value)";
            chartEqEchos.Titles.Add(title1);
            // 
            // panel3
            // 
            panel3.Controls.Add(checkBoxDelays);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Margin = new Padding(3, 2, 3, 2);
            panel3.Name = "panel3";
            panel3.Size = new Size(227, 41);
            panel3.TabIndex = 0;
            // 
            // checkBoxDelays
            // 
            checkBoxDelays.AutoSize = true;
            checkBoxDelays.Enabled = false;
            checkBoxDelays.ForeColor = Color.White;
            checkBoxDelays.Location = new Point(12, 9);
            checkBoxDelays.Margin = new Padding(3, 2, 3, 2);
            checkBoxDelays.Name = "checkBoxDelays";
            checkBoxDelays.Size = new Size(176, 20);
            checkBoxDelays.TabIndex = 0;
            checkBoxDelays.Text = "Show Accumulated Delays";
            checkBoxDelays.UseVisualStyleBackColor = true;
            checkBoxDelays.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // panelShowDelays
            // 
            panelShowDelays.Dock = DockStyle.Fill;
            panelShowDelays.Location = new Point(0, 0);
            panelShowDelays.Margin = new Padding(3, 2, 3, 2);
            panelShowDelays.Name = "panelShowDelays";
            panelShowDelays.Size = new Size(355, 26);
            panelShowDelays.TabIndex = 0;
            // 
            // buttonApplyCorrection
            // 
            buttonApplyCorrection.BackColor = Color.Gray;
            buttonApplyCorrection.Enabled = false;
            buttonApplyCorrection.FadeOnFocus = true;
            buttonApplyCorrection.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonApplyCorrection.GlowColor = Color.FromArgb(255, 128, 0);
            buttonApplyCorrection.ImageAlign = ContentAlignment.TopCenter;
            buttonApplyCorrection.Location = new Point(105, 3);
            buttonApplyCorrection.Name = "buttonApplyCorrection";
            buttonApplyCorrection.Size = new Size(90, 25);
            buttonApplyCorrection.TabIndex = 59;
            buttonApplyCorrection.Text = "Apply";
            buttonApplyCorrection.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonApplyCorrection.Click += new EventHandler(buttonApplyCorrection_Click);
            // 
            // buttonStartCalibration
            // 
            buttonStartCalibration.BackColor = Color.Gray;
            buttonStartCalibration.Enabled = false;
            buttonStartCalibration.FadeOnFocus = true;
            buttonStartCalibration.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonStartCalibration.GlowColor = Color.FromArgb(255, 128, 0);
            buttonStartCalibration.ImageAlign = ContentAlignment.TopCenter;
            buttonStartCalibration.Location = new Point(9, 3);
            buttonStartCalibration.Name = "buttonStartCalibration";
            buttonStartCalibration.Size = new Size(90, 25);
            buttonStartCalibration.TabIndex = 58;
            buttonStartCalibration.Text = "Start";
            buttonStartCalibration.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonStartCalibration.Click += new EventHandler(buttonStartCalibration_Click);
            // 
            // panel4
            // 
            panel4.Controls.Add(checkBox1);
            panel4.Controls.Add(checkBox3);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(0, 0);
            panel4.Margin = new Padding(3, 2, 3, 2);
            panel4.Name = "panel4";
            panel4.Size = new Size(355, 26);
            panel4.TabIndex = 0;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Enabled = false;
            checkBox1.ForeColor = Color.White;
            checkBox1.Location = new Point(161, 4);
            checkBox1.Margin = new Padding(3, 2, 3, 2);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(85, 17);
            checkBox1.TabIndex = 1;
            checkBox1.Text = "Show Depth";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.Visible = false;
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Enabled = false;
            checkBox3.ForeColor = Color.White;
            checkBox3.Location = new Point(12, 4);
            checkBox3.Margin = new Padding(3, 2, 3, 2);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(153, 17);
            checkBox3.TabIndex = 0;
            checkBox3.Text = "Show Accumulated Delays";
            checkBox3.UseVisualStyleBackColor = true;
            checkBox3.Visible = false;
            // 
            // buttonConfirm
            // 
            buttonConfirm.BackColor = Color.Gray;
            buttonConfirm.Enabled = false;
            buttonConfirm.FadeOnFocus = true;
            buttonConfirm.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonConfirm.GlowColor = Color.FromArgb(255, 128, 0);
            buttonConfirm.ImageAlign = ContentAlignment.TopCenter;
            buttonConfirm.Location = new Point(201, 3);
            buttonConfirm.Name = "buttonConfirm";
            buttonConfirm.Size = new Size(90, 25);
            buttonConfirm.TabIndex = 60;
            buttonConfirm.Text = "Confirm";
            buttonConfirm.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonConfirm.Click += new EventHandler(buttonConfirm_Click);
            // 
            // buttonDiscard
            // 
            buttonDiscard.BackColor = Color.Gray;
            buttonDiscard.Enabled = false;
            buttonDiscard.FadeOnFocus = true;
            buttonDiscard.Font = new Font("Lucida Sans Unicode", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            buttonDiscard.GlowColor = Color.FromArgb(255, 128, 0);
            buttonDiscard.ImageAlign = ContentAlignment.TopCenter;
            buttonDiscard.Location = new Point(297, 3);
            buttonDiscard.Name = "buttonDiscard";
            buttonDiscard.Size = new Size(90, 25);
            buttonDiscard.TabIndex = 61;
            buttonDiscard.Text = "Discard";
            buttonDiscard.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonDiscard.Click += new EventHandler(buttonDiscard_Click);
            // 
            // panelControls
            // 
            panelControls.AutoSize = true;
            panelControls.Controls.Add(panel6);
            panelControls.Dock = DockStyle.Fill;
            panelControls.Location = new Point(0, 0);
            panelControls.Name = "panelControls";
            panelControls.Size = new Size(550, 350);
            panelControls.TabIndex = 60;
            // 
            // panel6
            // 
            panel6.AutoScroll = true;
            panel6.Controls.Add(panel7);
            panel6.Controls.Add(panel5);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 0);
            panel6.Name = "panel6";
            panel6.Padding = new Padding(0, 0, 0, 34);
            panel6.Size = new Size(550, 350);
            panel6.TabIndex = 62;
            // 
            // panel7
            // 
            panel7.AutoScroll = true;
            panel7.Controls.Add(panel1);
            panel7.Location = new Point(0, 0);
            panel7.Margin = new Padding(0);
            panel7.Name = "panel7";
            panel7.Padding = new Padding(0, 0, 0, 34);
            panel7.Size = new Size(323, 315);
            panel7.TabIndex = 62;
            // 
            // panel5
            // 
            panel5.Controls.Add(splitContainer3);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Padding = new Padding(323, 0, 0, 0);
            panel5.Size = new Size(550, 316);
            panel5.TabIndex = 1;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(buttonDiscard);
            panelButtons.Controls.Add(buttonConfirm);
            panelButtons.Controls.Add(buttonApplyCorrection);
            panelButtons.Controls.Add(buttonStartCalibration);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 316);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(550, 34);
            panelButtons.TabIndex = 62;
            // 
            // ivFPA128MElectronicEqualisationControl
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(64, 64, 64);
            Controls.Add(panelButtons);
            Controls.Add(panelControls);
            Font = new Font("Lucida Sans Unicode", 9F);
            Margin = new Padding(3, 4, 3, 4);
            Name = "ivFPA128MElectronicEqualisationControl";
            Size = new Size(550, 350);
            panel1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)textBoxEnd).EndInit();
            ((ISupportInitialize)textBoxThreshold).EndInit();
            ((ISupportInitialize)textBoxStart).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            groupBoxEqualisationChannel.ResumeLayout(false);
            groupBoxEqualisationChannel.PerformLayout();
            ((ISupportInitialize)StartChannelNumericUpDown).EndInit();
            ((ISupportInitialize)SizeChannelNumericUpDown).EndInit();
            groupBoxCalibrationTool.ResumeLayout(false);
            groupBoxCalibrationTool.PerformLayout();
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            ((ISupportInitialize)chartEqEchos).EndInit();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panelControls.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
