/*
 * Drives an automatic scan calibration on an ivF1ScanCalibration object. The user sets a gate,
 * starts dynamic echo capture and watches per-shot echo amplitudes on a chart, then applies gain
 * equalisation and/or time calibration. The Calibration setter subscribes to the calibration's
 * events and creates or stops a 200 ms timer depending on whether a calibration gate exists; the
 * gate-enabled event toggles the same timer. Timer ticks run off the UI thread and marshal chart
 * redraws through Invoke. Most handlers dereference m_calibration directly, so Calibration must be
 * assigned before the user can press any button.
 */
using ivF1.FPA128M;
using MutGUIKernel;
using mutKernel;
using System;
using System.Windows.Forms;
using CustomControls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Timers;

namespace ivF1
{
    public class ivF1ScanAutomaticCalibrationControl : UserControl
    {
        /// <summary>
        /// Read when relabelling the position field and notified after a time calibration so the
        /// rest of the system sees the changed sound-path settings.
        /// </summary>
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


        private ivF1 m_electronic_system;
        /// <summary>
        /// The calibration whose shots, gate and corrections this control displays and drives;
        /// every chart and button handler reads it.
        /// </summary>
        private ivF1ScanCalibration m_calibration;
        private ivFPACalibrationChannel m_calibration_channel;
        /// <summary>
        /// Toggled by CalibrateButton_Click; false means the next press starts capture, true means
        /// it finishes capture.
        /// </summary>
        private bool m_calibrating;
        /// <summary>
        /// Non-null only while the current calibration has a gate; System.Timers.Timer raises
        /// Elapsed on a thread-pool thread, which is why OnTimedEvent goes through Invoke.
        /// </summary>
        private System.Timers.Timer m_timer;

        public ivF1ScanCalibration Calibration
        {
            get { return m_calibration; }
            set
            {
                // A null calibration or one without a gate stops the refresh timer; otherwise a
                // timer is created only if none exists, so repeated assignments never stack
                // timers.
                if (value == null || !value.HasCalibrationGate)
                {
                    if (m_timer != null)
                    {
                        m_timer.Stop();
                        m_timer = null;
                    }
                }
                else
                {
                    if (m_timer == null)
                    {
                        m_timer = new System.Timers.Timer();

                        m_timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);

                        // Set the Interval to 200 milliseconds.
                        m_timer.Interval = 200;
                        // Enabling starts the timer, so OnTimedEvent fires every 200 ms from here
                        // on.
                        m_timer.Enabled = true;
                    }
                }

                // Events are subscribed only for a new non-null instance, so assigning the same
                // object again does not attach the handlers twice; the handlers compare sender
                // with m_calibration, so events from a previously assigned calibration are
                // ignored.
                if (value != null && !ReferenceEquals(m_calibration, value))
                {
                    m_calibration = value;

                    m_calibration.OnCalibrationGateEnabled += m_calibration_CalibrationGateEnabled;
                    m_calibration.OnCalibrationChanged += m_calibration_OnCalibrationChanged;

                    //Update UI
                    SoundVelocityTextBox.Value = m_calibration.SoundVelocity;
                    // Resets the chart to one zero-valued placeholder per shot for the new
                    // calibration.
                    ComputeEchoDynamicGraph();
                }
                else
                {
                    // Null or the same instance: just stored, with no event wiring and no UI
                    // refresh.
                    m_calibration = value;
                }


               
            }
        }

        /// <summary>
        /// Fills the criterium combo (default MAX_POSITIVE) and the reflector combo (default FBH);
        /// buttonSetGate_Click uses MAX_ABSOLUTE and never reads the criterium combo.
        /// </summary>
        public ivF1ScanAutomaticCalibrationControl()
        {
            InitializeComponent();

            mutGUIUtils.SetEnumToComboBox(comboBoxCriterium, typeof(ivF1AutomaticCalibrationGateCriterium));
            mutGUIUtils.SetComboBoxSelectedEnum(comboBoxCriterium, ivF1AutomaticCalibrationGateCriterium.MAX_POSITIVE);
            mutGUIUtils.SetEnumToComboBox(ReflectorComboBox, typeof(ivF1DistanceFocalLawCalibrationControl.CalibrationReflector), true);
            mutGUIUtils.SetComboBoxSelectedEnum(ReflectorComboBox, ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.FBH);

        }

        /// <summary>
        /// Switches every editable input at once; buttonApplyCorrection is absent here because
        /// CalibrateButton_Click manages its Enabled state.
        /// </summary>
        public void EnableUI(bool enabled)
        {
            checkBoxGainEqualisation.Enabled = enabled;

            checkBoxTimeCalibration.Enabled = enabled;
            ReflectorComboBox.Enabled = enabled;

            textBoxRadius.Enabled = enabled;
            SoundPathRadioButton.Enabled = enabled;
            DepthRadioButton.Enabled = enabled;

            PositionEchoTextBox.Enabled = enabled;
            textBoxStart.Enabled = enabled;
            textBoxEnd.Enabled = enabled;
            textBoxThreshold.Enabled = enabled;
            buttonSetGate.Enabled = enabled;
            buttonDeleteGate.Enabled = enabled;
            buttonStartCalibration.Enabled = enabled;
            radioButtonGateDepth.Enabled = enabled;
            radioButtonGateSP.Enabled = enabled;
            comboBoxCriterium.Enabled = enabled;
            checkBoxShowDelays.Enabled = enabled;
            checkBoxDepth.Enabled = enabled;

            SoundVelocityTextBox.Enabled = enabled;
        }

        /// <summary>
        /// Puts the channel's sound-path unit on the position, gate-start and gate-end unit labels,
        /// and its amplitude unit on the threshold label.
        /// </summary>
        internal void FillMeasures(ivF1PhysicalChannel channel)
        {
            mutUnit soundPathUnit = channel.SoundPathUnit;
            mutUnit gainUnit = channel.AmplitudeUnit;

            LabelUnit1.Text = soundPathUnit.Label;
            LabelUnit2.Text = soundPathUnit.Label;
            LabelUnit3.Text = soundPathUnit.Label;
            LabelUnit4.Text = gainUnit.Label;
        }

        internal void FillProperties(ivF1PhysicalChannel channel)
        {

        }

        //Call this frmae when a new frame has been received.
        public void UpdateLastFrame()
        {
            // Called per received frame; refreshes the gate echoes that the timer later reads from
            // Shots to plot.
            if (m_calibration != null)
                m_calibration.UpdateCalibrationGateEchoes();
        }

        /// <summary>
        /// Series[0] and Series[1] are later filled with accumulated and current echo values, one
        /// point per shot; both are cleared even when there is no calibration.
        /// </summary>
        private void ComputeEchoDynamicGraph()
        {
            DynamicEchoChart3.Series[0].Points.Clear();
            DynamicEchoChart3.Series[1].Points.Clear();

            if (m_calibration == null)
                return;


            for (int i = 0; i < m_calibration.Shots.Count; i++)
            {
                // A one-element double array adds a point with Y = 0, so the chart shows one empty
                // slot per shot until the first timer tick.
                DynamicEchoChart3.Series[0].Points.Add(new double[1]);
                DynamicEchoChart3.Series[1].Points.Add(new double[1]);
            }
        }

        /// <summary>
        /// Only the SDH reflector shows the radius input; BW also forces constant sound path mode.
        /// No selection is treated as FBH, and any other enum value throws.
        /// </summary>
        private void ShowRadius()
        {
            ivF1DistanceFocalLawCalibrationControl.CalibrationReflector? reflector = mutGUIUtils.GetSelectedEnum<ivF1DistanceFocalLawCalibrationControl.CalibrationReflector>(ReflectorComboBox);
            if (!reflector.HasValue)
                reflector = ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.FBH;

            switch (reflector.Value)
            {
                case ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.FBH:
                    labelRadius1.Visible = false;
                    labelRadiusMM.Visible = false;
                    textBoxRadius.Visible = false;
                    break;

                case ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.SDH:
                    labelRadius1.Visible = true;
                    labelRadiusMM.Visible = true;
                    textBoxRadius.Visible = true;
                    break;
                case ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.BW:
                    labelRadius1.Visible = false;
                    labelRadiusMM.Visible = false;
                    textBoxRadius.Visible = false;
                    SoundPathRadioButton.Checked = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only changes the label between "Depth" and "Sound path"; it does nothing until
        /// ElectronicSystem has been set.
        /// </summary>
        private void UpdateSoundPathTextbox()
        {
            if (m_electronic_system == null)
                return;

            labelPosition.Text = DepthRadioButton.Checked ? "Depth" : "Sound path";
        }

        /// <summary>
        /// Plots one accumulated echo time per shot and fits the Y axis to the data. Example: times
        /// 2.0, 3.5 and 2.8 give maximum 3.5 and minimum 0; a time of -1.2 would lower the minimum
        /// to -1.2, because the minimum is never above 0. Its callers run it only after
        /// IsDynamicEchoDetectionValid succeeds.
        /// </summary>
        private void ShowAccumulatedDelays()
        {
            DynamicEchoChart3.Titles[0].Text = "Accumulated delays";

            DynamicEchoChart3.Series[0].Points.Clear();
            DynamicEchoChart3.Series[1].Points.Clear();

            double axisMax = double.MinValue;
            double axisMin = double.MaxValue;

            for (int i = 0; i < m_calibration.Shots.Count; i++)
            {
                // With Show Depth checked the time is scaled by the shot's OrientationZ; for
                // example, time 10 with OrientationZ 0.8 plots 8. Otherwise the raw time is
                // plotted.
                var accumulatedDelayFinal = checkBoxDepth.Checked ? (m_calibration.Shots[i].AccumulatedEcho.Time * m_calibration.Shots[i].OrientationZ) : (m_calibration.Shots[i].AccumulatedEcho.Time);

                // X is the 1-based shot number.
                DynamicEchoChart3.Series[0].Points.AddXY(i + 1, accumulatedDelayFinal);

                if (accumulatedDelayFinal > axisMax)
                    axisMax = accumulatedDelayFinal;

                if (accumulatedDelayFinal < axisMin)
                    axisMin = accumulatedDelayFinal;
            }

            DynamicEchoChart3.ChartAreas[0].AxisY.Maximum = axisMax;
            DynamicEchoChart3.ChartAreas[0].AxisY.Minimum = Math.Min(0.0, axisMin);
            // Invalidate forces a repaint with the new axis limits.
            DynamicEchoChart3.Invalidate();
        }

        #region Events

        /// <summary>
        /// Mirrors the timer logic of the Calibration setter, for gate changes made after
        /// assignment; events from any other calibration are ignored.
        /// </summary>
        private void m_calibration_CalibrationGateEnabled(ivF1ScanCalibration sender, bool enabled)
        {
            if (ReferenceEquals(sender, m_calibration))
            {
                if (m_calibration == null || enabled == false)
                {
                    if (m_timer != null)
                    {
                        m_timer.Stop();
                        m_timer = null;
                    }
                }
                else
                {
                    if (m_timer == null)
                    {
                        m_timer = new System.Timers.Timer();

                        // Hook up the Elapsed event for the timer. 
                        m_timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);

                        // Set the Interval to 200 milliseconds.
                        m_timer.Interval = 200;
                        m_timer.Enabled = true;
                    }
                }

            }
        }

        //Treatment process
        public void OnTimedEvent(Object source, ElapsedEventArgs e)
        {

            // Invoke blocks the timer thread until the UI thread has run the delegate; exceptions
            // from it, such as a tick arriving after the control is disposed, are swallowed by the
            // empty catch.
            try
            {
                DynamicEchoChart3.Invoke(new Action(() =>
                {

                    // While the accumulated-delays view is shown, ticks leave the chart untouched
                    // so the delay plot is not overwritten by amplitudes.
                    if (checkBoxShowDelays.Checked == false)
                    {
                        DynamicEchoChart3.Series[0].Points.Clear();
                        DynamicEchoChart3.Series[1].Points.Clear();

                        // Rebuilds both series on every tick: Series[0] gets the accumulated echo
                        // amplitude and Series[1] the current echo amplitude, each at X = shot
                        // number starting at 1.
                        for (int i = 0; i < m_calibration.Shots.Count; i++)
                        {
                            DynamicEchoChart3.Series[0].Points.AddXY(i + 1, m_calibration.Shots[i].AccumulatedEcho.Amplitude);
                            DynamicEchoChart3.Series[1].Points.AddXY(i + 1, m_calibration.Shots[i].CurrentEcho.Amplitude);
                        }
                        DynamicEchoChart3.Invalidate();
                    }
                }));
            }
            catch { }
        }

        /// <summary>
        /// A missing selection falls back to FBH, matching ShowRadius.
        /// </summary>
        private void ReflectorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ivF1DistanceFocalLawCalibrationControl.CalibrationReflector? reflector = mutGUIUtils.GetSelectedEnum<ivF1DistanceFocalLawCalibrationControl.CalibrationReflector>(ReflectorComboBox);
            if (!reflector.HasValue)
                reflector = ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.FBH;

            //With BW option, only constant sound path may be selected
            DepthRadioButton.CheckedChanged -= DepthRadioButton1_CheckedChanged;

            // BW locks both radio buttons with sound path checked; other reflectors unlock them
            // without changing the choice.
            if (reflector.Value == ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.BW)
            {
                DepthRadioButton.Checked = false;
                SoundPathRadioButton.Checked = true;
                DepthRadioButton.Enabled = false;
                SoundPathRadioButton.Enabled = false;
            }
            else
            {
                DepthRadioButton.Enabled = true;
                SoundPathRadioButton.Enabled = true;
            }

            // The handler is reattached only after the programmatic changes, so it does not run
            // halfway through; ShowRadius and UpdateSoundPathTextbox then run once below.
            DepthRadioButton.CheckedChanged += DepthRadioButton1_CheckedChanged;

            ShowRadius();
            UpdateSoundPathTextbox();
        }



        private void textBoxRadius1_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {

            UpdateSoundPathTextbox();
        }

        /// <summary>
        /// Re-applies radius visibility as well as the label, since BW forces the sound path choice
        /// inside ShowRadius.
        /// </summary>
        private void DepthRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            ShowRadius();
            UpdateSoundPathTextbox();
        }

        private void PositionEcho1TextBox_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            UpdateSoundPathTextbox();
        }

        /// <summary>
        /// Toggles capture on and off. Starting requires a calibration gate. During capture, Apply
        /// is disabled and the delay views are hidden, so the timer always draws amplitudes.
        /// </summary>
        private void CalibrateButton_Click(object sender, EventArgs e)
        {

            if (m_calibrating == false)
            {
                if (!m_calibration.HasCalibrationGate)
                {
                    MessageForm.ShowMessageForm(this, "Please, set a calibration gate to perform the automatic calibration");
                    return;
                }

                buttonStartCalibration.Text = "Press to finish...";
                buttonStartCalibration.BackColor = System.Drawing.Color.Red;
                buttonApplyCorrection.Enabled = false;
                m_calibrating = true;
                checkBoxShowDelays.Visible = false;
                // If the box was checked, unchecking it fires checkBoxShowDelays_CheckedChanged,
                // which restores the amplitude title and the 0–100 axis when detection is valid.
                checkBoxShowDelays.Checked = false;
                checkBoxDepth.Visible = false;
                // Capture state lives in the calibration; this control only mirrors it in the
                // button text and colour.
                m_calibration.EnableDynamicEcho(true);

            }
            else
            {
                // Finishing re-enables Apply and the delay and depth views that read the captured
                // echoes.
                buttonStartCalibration.Text = "Start calibration";
                buttonStartCalibration.BackColor = System.Drawing.Color.Gray;
                buttonApplyCorrection.Enabled = true;
                m_calibrating = false;
                checkBoxShowDelays.Visible = true;
                checkBoxDepth.Visible = true;
                m_calibration.EnableDynamicEcho(false);
            }
        }

        /// <summary>
        /// The echo position input and its unit are shown only when time calibration is selected,
        /// because only ScanTimeCalibration uses the position.
        /// </summary>
        private void checkBoxCalibration_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTimeCalibration.Checked)
            {
                labelPosition.Visible = true;
                PositionEchoTextBox.Visible = true;
                LabelUnit1.Visible = true;
            }
            else
            {
                labelPosition.Visible = false;
                PositionEchoTextBox.Visible = false;
                LabelUnit1.Visible = false;
            }
        }

        /// <summary>
        /// Rejects an empty or reversed gate; for example, start 10 and end 10 is refused, while 10
        /// to 12 is accepted.
        /// </summary>
        private void buttonSetGate_Click(object sender, EventArgs e)
        {
            if (textBoxEnd.Value <= textBoxStart.Value)
            {
                MessageForm.ShowMessageForm(this, "'End' must be greater than 'start'");
                return;
            }

            // The criterium is fixed to MAX_ABSOLUTE; the hidden criterium combo does not affect
            // the gate.
            ivF1AutomaticCalibrationGateCriterium? criterium = ivF1AutomaticCalibrationGateCriterium.MAX_ABSOLUTE;

            this.Cursor = Cursors.WaitCursor;

            // The radio buttons choose whether start and end are read as depths or as distances
            // along the sound path.
            if (radioButtonGateDepth.Checked)
            {
                m_calibration.SetCalibrationGateDepth(textBoxStart.Value,
                                                      textBoxEnd.Value,
                                                      textBoxThreshold.Value,
                                                      criterium.Value);
            }
            else
            {
                m_calibration.SetCalibrationGateDistance(textBoxStart.Value,
                                                       textBoxEnd.Value,
                                                       textBoxThreshold.Value,
                                                       criterium.Value);
            }
            this.Cursor = Cursors.Default;
        }

        private void buttonDeleteGate_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            m_calibration.ClearCalibrationGate();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The checks run in order and the first failure shows a message and returns: interface
        /// gate with time calibration, undetected echoes in some shot, no tool selected, then no
        /// reflector for time calibration.
        /// </summary>
        private void buttonApplyCorrection_Click(object sender, EventArgs e)
        {
            //Check the interface gate
            if (m_calibration.InterfaceGate && checkBoxTimeCalibration.Checked)
            {
                MessageForm.ShowMessageForm(this, "Time calibration is only available when interface gate is not enabled. If you want to perform gain calibration, please uncheck time calibration and try again");
                return;
            }

            //Check gates
            if (!m_calibration.IsDynamicEchoDetectionValid())
            {
                MessageForm.ShowMessageForm(this, "The calibration gate has not detected echoes in all the shots. Please change the gate threshold");
                return;
            }

            if (checkBoxGainEqualisation.Checked == false && checkBoxTimeCalibration.Checked == false)
            {
                MessageForm.ShowMessageForm(this, "Please, select at least one tool");
                return;
            }

            ivF1DistanceFocalLawCalibrationControl.CalibrationReflector? reflector = mutGUIUtils.GetSelectedEnum<ivF1DistanceFocalLawCalibrationControl.CalibrationReflector>(ReflectorComboBox);
            // A reflector is required only for time calibration; gain equalisation alone does not
            // read it.
            if (checkBoxTimeCalibration.Checked && !reflector.HasValue)
            {
                MessageForm.ShowMessageForm(this, "Please, select a reflector type");
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Frame writing is suspended while corrections run; the finally block turns it
                // back on even if a correction throws.
                m_calibration.EnableWriteFrames(false);

                // The sound speed is read once up front but is passed only to the time
                // calibration.
                double soundSpeed = SoundVelocityTextBox.Value;
                if (checkBoxGainEqualisation.Checked == true)
                {
                    // Gain equalisation runs before time calibration when both tools are selected.
                    m_calibration.ScanGainEqualisation();
                }

                if (checkBoxTimeCalibration.Checked == true)
                {
                    double radius = textBoxRadius.Value;
                    bool depth = DepthRadioButton.Checked;
                    double position = PositionEchoTextBox.Value;

                    m_calibration.ScanTimeCalibration(reflector.Value, radius, depth, position, soundSpeed);

                    //Update reconstruction
                    if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
                        (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();

                    // Announces the changed sound-path settings for the calibrated channel, after
                    // the reconstruction setup has been refreshed.
                    m_electronic_system.OnActivePhysicalChannelPropertiesChanged(m_calibration.Channel, ivF1PhysicalChannel.Changes.SOUND_PATH_MEASURES_SETTINGS_CHANGED, -1);

                }

            }
            finally
            {
                m_calibration.EnableWriteFrames(true);
            }

            // The cursor is restored only after the finally block, on the normal path.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Both branches require valid detection on every shot; on failure a message is shown and
        /// the chart is left unchanged.
        /// </summary>
        private void checkBoxShowDelays_CheckedChanged(object sender, EventArgs e)
        {

            if (!m_calibration.IsDynamicEchoDetectionValid())
            {
                MessageForm.ShowMessageForm(this, "The calibration gate has not detected echoes in all the shots. Please change the gate threshold");
                return;
            }

            if (checkBoxShowDelays.Checked)
            {
                ShowAccumulatedDelays();
            }
            else
            {
                // Restores the amplitude view's fixed 0–100 axis, matching the designer default;
                // the next timer tick refills the series with amplitudes.
                DynamicEchoChart3.Titles[0].Text = "Echoes (absolute value)";

                DynamicEchoChart3.ChartAreas[0].AxisY.Maximum = 100;
                DynamicEchoChart3.ChartAreas[0].AxisY.Minimum = 0;
            }
        }

        /// <summary>
        /// Depth scaling only affects the delays view, so nothing is redrawn while amplitudes are
        /// shown.
        /// </summary>
        private void checkBoxDepth_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_calibration.IsDynamicEchoDetectionValid())
            {
                MessageForm.ShowMessageForm(this, "The calibration gate has not detected echoes in all the shots. Please change the gate threshold");
                return;
            }

            if (checkBoxShowDelays.Checked)
            {
                ShowAccumulatedDelays();
            }
        }

        /// <summary>
        /// Keeps the velocity field in step with the calibration's own sound velocity whenever the
        /// calibration reports a change.
        /// </summary>
        private void m_calibration_OnCalibrationChanged(ivF1ScanCalibration sender)
        {
            if (ReferenceEquals(sender, m_calibration))
            {
                SoundVelocityTextBox.Value = m_calibration.SoundVelocity;
            }
        }

        /// <summary>
        /// Opens the velocity helper for the selected shot only while the velocity field is enabled
        /// through EnableUI; the dialog's Result always overwrites the field when the dialog
        /// closes.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (SoundVelocityTextBox.Enabled)
            {
                var shot = m_calibration.GetSelectedShot();
                ivF1SoundVelocityControl soundVelocityControl = new ivF1SoundVelocityControl(shot);
                soundVelocityControl.ShowDialog(this);
                SoundVelocityTextBox.Value = soundVelocityControl.Result;
            }
        }





        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The timer is stopped and disposed before the designer components, so no further ticks
        /// are scheduled against a disposed chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_timer != null)
            {
                m_timer.Stop();
                m_timer.Dispose();
                m_timer = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the chart has two series of 26 placeholder points each on a 0–100 Y
        /// axis, and most inputs start disabled until EnableUI(true) is called.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint13 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint14 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint15 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint16 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint17 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint18 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint19 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint20 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint21 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint22 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint23 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint24 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint25 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint26 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint27 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint28 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint29 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint30 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint31 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint32 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint33 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint34 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint35 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint36 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint37 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint38 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint39 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint40 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint41 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint42 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint43 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint44 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint45 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint46 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint47 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint48 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint49 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint50 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint51 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint52 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint53 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint54 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint55 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint56 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint57 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint58 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint59 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint60 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint61 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint62 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint63 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint64 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.GroupBoxReflector = new System.Windows.Forms.GroupBox();
            this.labelRadius1 = new System.Windows.Forms.Label();
            this.labelRadiusMM = new System.Windows.Forms.Label();
            this.PositionEchoTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit1 = new System.Windows.Forms.Label();
            this.PositionCriteriumPanel1 = new System.Windows.Forms.Panel();
            this.DepthRadioButton = new System.Windows.Forms.RadioButton();
            this.SoundPathRadioButton = new System.Windows.Forms.RadioButton();
            this.textBoxRadius = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label15 = new System.Windows.Forms.Label();
            this.labelPosition = new System.Windows.Forms.Label();
            this.labelReflector1 = new System.Windows.Forms.Label();
            this.ReflectorComboBox = new System.Windows.Forms.ComboBox();
            this.groupBoxCalibrationTool = new System.Windows.Forms.GroupBox();
            this.checkBoxTimeCalibration = new System.Windows.Forms.CheckBox();
            this.checkBoxGainEqualisation = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxCriterium = new System.Windows.Forms.ComboBox();
            this.labelCriterium = new System.Windows.Forms.Label();
            this.LabelUnit4 = new System.Windows.Forms.Label();
            this.buttonDeleteGate = new Glass.GlassButton();
            this.buttonSetGate = new Glass.GlassButton();
            this.textBoxEnd = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit3 = new System.Windows.Forms.Label();
            this.textBoxThreshold = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxStart = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.LabelUnit2 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonGateDepth = new System.Windows.Forms.RadioButton();
            this.radioButtonGateSP = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.DynamicEchoChart3 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panelShowDelays = new System.Windows.Forms.Panel();
            this.checkBoxDepth = new System.Windows.Forms.CheckBox();
            this.checkBoxShowDelays = new System.Windows.Forms.CheckBox();
            this.buttonApplyCorrection = new Glass.GlassButton();
            this.buttonStartCalibration = new Glass.GlassButton();
            this.groupBoxVelocity = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SoundVelocityTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.GroupBoxReflector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEchoTextBox)).BeginInit();
            this.PositionCriteriumPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadius)).BeginInit();
            this.groupBoxCalibrationTool.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStart)).BeginInit();
            this.panel1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicEchoChart3)).BeginInit();
            this.panelShowDelays.SuspendLayout();
            this.groupBoxVelocity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SoundVelocityTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBoxReflector
            // 
            this.GroupBoxReflector.Controls.Add(this.labelRadius1);
            this.GroupBoxReflector.Controls.Add(this.labelRadiusMM);
            this.GroupBoxReflector.Controls.Add(this.PositionEchoTextBox);
            this.GroupBoxReflector.Controls.Add(this.LabelUnit1);
            this.GroupBoxReflector.Controls.Add(this.PositionCriteriumPanel1);
            this.GroupBoxReflector.Controls.Add(this.textBoxRadius);
            this.GroupBoxReflector.Controls.Add(this.label15);
            this.GroupBoxReflector.Controls.Add(this.labelPosition);
            this.GroupBoxReflector.Controls.Add(this.labelReflector1);
            this.GroupBoxReflector.Controls.Add(this.ReflectorComboBox);
            this.GroupBoxReflector.ForeColor = System.Drawing.Color.White;
            this.GroupBoxReflector.Location = new System.Drawing.Point(5, 335);
            this.GroupBoxReflector.Name = "GroupBoxReflector";
            this.GroupBoxReflector.Size = new System.Drawing.Size(353, 89);
            this.GroupBoxReflector.TabIndex = 56;
            this.GroupBoxReflector.TabStop = false;
            this.GroupBoxReflector.Text = "Reflector";
            // 
            // labelRadius1
            // 
            this.labelRadius1.AutoSize = true;
            this.labelRadius1.ForeColor = System.Drawing.Color.White;
            this.labelRadius1.Location = new System.Drawing.Point(144, 20);
            this.labelRadius1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRadius1.Name = "labelRadius1";
            this.labelRadius1.Size = new System.Drawing.Size(15, 13);
            this.labelRadius1.TabIndex = 52;
            this.labelRadius1.Text = "R";
            this.labelRadius1.Visible = false;
            // 
            // labelRadiusMM
            // 
            this.labelRadiusMM.AutoSize = true;
            this.labelRadiusMM.ForeColor = System.Drawing.Color.White;
            this.labelRadiusMM.Location = new System.Drawing.Point(207, 20);
            this.labelRadiusMM.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRadiusMM.Name = "labelRadiusMM";
            this.labelRadiusMM.Size = new System.Drawing.Size(23, 13);
            this.labelRadiusMM.TabIndex = 51;
            this.labelRadiusMM.Text = "mm";
            this.labelRadiusMM.Visible = false;
            // 
            // PositionEchoTextBox
            // 
            this.PositionEchoTextBox.BackColor = System.Drawing.Color.Black;
            this.PositionEchoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PositionEchoTextBox.Enabled = false;
            this.PositionEchoTextBox.ForeColor = System.Drawing.Color.Lime;
            this.PositionEchoTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithValidation;
            this.PositionEchoTextBox.Location = new System.Drawing.Point(77, 65);
            this.PositionEchoTextBox.Name = "PositionEchoTextBox";
            this.PositionEchoTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Adjust;
            this.PositionEchoTextBox.Size = new System.Drawing.Size(55, 20);
            this.PositionEchoTextBox.TabIndex = 16;
            this.PositionEchoTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PositionEchoTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.PositionEchoTextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PositionEcho1TextBox_AfterChangeValue);
            // 
            // LabelUnit1
            // 
            this.LabelUnit1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit1.ForeColor = System.Drawing.Color.White;
            this.LabelUnit1.Location = new System.Drawing.Point(139, 64);
            this.LabelUnit1.Name = "LabelUnit1";
            this.LabelUnit1.Size = new System.Drawing.Size(51, 20);
            this.LabelUnit1.TabIndex = 10;
            this.LabelUnit1.Text = "mm";
            this.LabelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PositionCriteriumPanel1
            // 
            this.PositionCriteriumPanel1.Controls.Add(this.DepthRadioButton);
            this.PositionCriteriumPanel1.Controls.Add(this.SoundPathRadioButton);
            this.PositionCriteriumPanel1.Location = new System.Drawing.Point(73, 36);
            this.PositionCriteriumPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PositionCriteriumPanel1.Name = "PositionCriteriumPanel1";
            this.PositionCriteriumPanel1.Size = new System.Drawing.Size(273, 35);
            this.PositionCriteriumPanel1.TabIndex = 45;
            // 
            // DepthRadioButton
            // 
            this.DepthRadioButton.AutoSize = true;
            this.DepthRadioButton.Enabled = false;
            this.DepthRadioButton.Location = new System.Drawing.Point(144, 9);
            this.DepthRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.DepthRadioButton.Name = "DepthRadioButton";
            this.DepthRadioButton.Size = new System.Drawing.Size(99, 17);
            this.DepthRadioButton.TabIndex = 1;
            this.DepthRadioButton.TabStop = true;
            this.DepthRadioButton.Text = "Constant Depth";
            this.DepthRadioButton.UseVisualStyleBackColor = true;
            this.DepthRadioButton.CheckedChanged += new System.EventHandler(this.DepthRadioButton1_CheckedChanged);
            // 
            // SoundPathRadioButton
            // 
            this.SoundPathRadioButton.AutoSize = true;
            this.SoundPathRadioButton.Checked = true;
            this.SoundPathRadioButton.Enabled = false;
            this.SoundPathRadioButton.Location = new System.Drawing.Point(3, 9);
            this.SoundPathRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SoundPathRadioButton.Name = "SoundPathRadioButton";
            this.SoundPathRadioButton.Size = new System.Drawing.Size(126, 17);
            this.SoundPathRadioButton.TabIndex = 0;
            this.SoundPathRadioButton.TabStop = true;
            this.SoundPathRadioButton.Text = "Constant Sound Path";
            this.SoundPathRadioButton.UseVisualStyleBackColor = true;
            // 
            // textBoxRadius
            // 
            this.textBoxRadius.BackColor = System.Drawing.Color.Black;
            this.textBoxRadius.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRadius.ForeColor = System.Drawing.Color.Lime;
            this.textBoxRadius.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithValidation;
            this.textBoxRadius.Location = new System.Drawing.Point(159, 15);
            this.textBoxRadius.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxRadius.Name = "textBoxRadius";
            this.textBoxRadius.Range = new NationalInstruments.UI.Range(0D, double.PositiveInfinity);
            this.textBoxRadius.Size = new System.Drawing.Size(44, 20);
            this.textBoxRadius.TabIndex = 50;
            this.textBoxRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxRadius.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.textBoxRadius.Visible = false;
            this.textBoxRadius.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.textBoxRadius1_AfterChangeValue);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(7, 48);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(47, 13);
            this.label15.TabIndex = 43;
            this.label15.Text = "Position:";
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.Location = new System.Drawing.Point(7, 70);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(65, 13);
            this.labelPosition.TabIndex = 0;
            this.labelPosition.Text = "Sound path:";
            // 
            // labelReflector1
            // 
            this.labelReflector1.AutoSize = true;
            this.labelReflector1.ForeColor = System.Drawing.Color.White;
            this.labelReflector1.Location = new System.Drawing.Point(6, 20);
            this.labelReflector1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelReflector1.Name = "labelReflector1";
            this.labelReflector1.Size = new System.Drawing.Size(34, 13);
            this.labelReflector1.TabIndex = 49;
            this.labelReflector1.Text = "Type:";
            // 
            // ReflectorComboBox
            // 
            this.ReflectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReflectorComboBox.Enabled = false;
            this.ReflectorComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflectorComboBox.FormattingEnabled = true;
            this.ReflectorComboBox.Location = new System.Drawing.Point(75, 15);
            this.ReflectorComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.ReflectorComboBox.Name = "ReflectorComboBox";
            this.ReflectorComboBox.Size = new System.Drawing.Size(49, 24);
            this.ReflectorComboBox.TabIndex = 44;
            this.ReflectorComboBox.SelectedIndexChanged += new System.EventHandler(this.ReflectorComboBox_SelectedIndexChanged);
            // 
            // groupBoxCalibrationTool
            // 
            this.groupBoxCalibrationTool.Controls.Add(this.checkBoxTimeCalibration);
            this.groupBoxCalibrationTool.Controls.Add(this.checkBoxGainEqualisation);
            this.groupBoxCalibrationTool.ForeColor = System.Drawing.Color.White;
            this.groupBoxCalibrationTool.Location = new System.Drawing.Point(4, 239);
            this.groupBoxCalibrationTool.Name = "groupBoxCalibrationTool";
            this.groupBoxCalibrationTool.Size = new System.Drawing.Size(353, 39);
            this.groupBoxCalibrationTool.TabIndex = 55;
            this.groupBoxCalibrationTool.TabStop = false;
            this.groupBoxCalibrationTool.Text = "Tools";
            // 
            // checkBoxTimeCalibration
            // 
            this.checkBoxTimeCalibration.AutoSize = true;
            this.checkBoxTimeCalibration.Location = new System.Drawing.Point(144, 17);
            this.checkBoxTimeCalibration.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxTimeCalibration.Name = "checkBoxTimeCalibration";
            this.checkBoxTimeCalibration.Size = new System.Drawing.Size(124, 17);
            this.checkBoxTimeCalibration.TabIndex = 1;
            this.checkBoxTimeCalibration.Text = "Scan time calibration";
            this.checkBoxTimeCalibration.UseVisualStyleBackColor = true;
            // 
            // checkBoxGainEqualisation
            // 
            this.checkBoxGainEqualisation.AutoSize = true;
            this.checkBoxGainEqualisation.Location = new System.Drawing.Point(7, 17);
            this.checkBoxGainEqualisation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxGainEqualisation.Name = "checkBoxGainEqualisation";
            this.checkBoxGainEqualisation.Size = new System.Drawing.Size(133, 17);
            this.checkBoxGainEqualisation.TabIndex = 0;
            this.checkBoxGainEqualisation.Text = "Scan gain equalisation";
            this.checkBoxGainEqualisation.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxCriterium);
            this.groupBox1.Controls.Add(this.labelCriterium);
            this.groupBox1.Controls.Add(this.LabelUnit4);
            this.groupBox1.Controls.Add(this.buttonDeleteGate);
            this.groupBox1.Controls.Add(this.buttonSetGate);
            this.groupBox1.Controls.Add(this.textBoxEnd);
            this.groupBox1.Controls.Add(this.LabelUnit3);
            this.groupBox1.Controls.Add(this.textBoxThreshold);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textBoxStart);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.LabelUnit2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(5, 430);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 101);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scan Gate";
            // 
            // comboBoxCriterium
            // 
            this.comboBoxCriterium.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCriterium.Enabled = false;
            this.comboBoxCriterium.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxCriterium.FormattingEnabled = true;
            this.comboBoxCriterium.Location = new System.Drawing.Point(189, 68);
            this.comboBoxCriterium.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxCriterium.Name = "comboBoxCriterium";
            this.comboBoxCriterium.Size = new System.Drawing.Size(49, 24);
            this.comboBoxCriterium.TabIndex = 53;
            this.comboBoxCriterium.Visible = false;
            // 
            // labelCriterium
            // 
            this.labelCriterium.AutoSize = true;
            this.labelCriterium.Location = new System.Drawing.Point(141, 73);
            this.labelCriterium.Name = "labelCriterium";
            this.labelCriterium.Size = new System.Drawing.Size(50, 13);
            this.labelCriterium.TabIndex = 61;
            this.labelCriterium.Text = "Criterium:";
            this.labelCriterium.Visible = false;
            // 
            // LabelUnit4
            // 
            this.LabelUnit4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit4.ForeColor = System.Drawing.Color.White;
            this.LabelUnit4.Location = new System.Drawing.Point(104, 66);
            this.LabelUnit4.Name = "LabelUnit4";
            this.LabelUnit4.Size = new System.Drawing.Size(51, 20);
            this.LabelUnit4.TabIndex = 60;
            this.LabelUnit4.Text = "%";
            this.LabelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonDeleteGate
            // 
            this.buttonDeleteGate.BackColor = System.Drawing.Color.Gray;
            this.buttonDeleteGate.Enabled = false;
            this.buttonDeleteGate.FadeOnFocus = true;
            this.buttonDeleteGate.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDeleteGate.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonDeleteGate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonDeleteGate.Location = new System.Drawing.Point(271, 68);
            this.buttonDeleteGate.Name = "buttonDeleteGate";
            this.buttonDeleteGate.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteGate.TabIndex = 59;
            this.buttonDeleteGate.Text = "Delete";
            this.buttonDeleteGate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDeleteGate.Click += new System.EventHandler(this.buttonDeleteGate_Click);
            // 
            // buttonSetGate
            // 
            this.buttonSetGate.BackColor = System.Drawing.Color.Gray;
            this.buttonSetGate.Enabled = false;
            this.buttonSetGate.FadeOnFocus = true;
            this.buttonSetGate.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSetGate.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonSetGate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonSetGate.Location = new System.Drawing.Point(271, 40);
            this.buttonSetGate.Name = "buttonSetGate";
            this.buttonSetGate.Size = new System.Drawing.Size(75, 23);
            this.buttonSetGate.TabIndex = 57;
            this.buttonSetGate.Text = "Set";
            this.buttonSetGate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSetGate.Click += new System.EventHandler(this.buttonSetGate_Click);
            // 
            // textBoxEnd
            // 
            this.textBoxEnd.BackColor = System.Drawing.Color.Black;
            this.textBoxEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxEnd.Enabled = false;
            this.textBoxEnd.ForeColor = System.Drawing.Color.Lime;
            this.textBoxEnd.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithValidation;
            this.textBoxEnd.Location = new System.Drawing.Point(189, 40);
            this.textBoxEnd.Name = "textBoxEnd";
            this.textBoxEnd.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Adjust;
            this.textBoxEnd.Size = new System.Drawing.Size(34, 20);
            this.textBoxEnd.TabIndex = 58;
            this.textBoxEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxEnd.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // LabelUnit3
            // 
            this.LabelUnit3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit3.ForeColor = System.Drawing.Color.White;
            this.LabelUnit3.Location = new System.Drawing.Point(230, 40);
            this.LabelUnit3.Name = "LabelUnit3";
            this.LabelUnit3.Size = new System.Drawing.Size(51, 20);
            this.LabelUnit3.TabIndex = 57;
            this.LabelUnit3.Text = "mm";
            this.LabelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxThreshold
            // 
            this.textBoxThreshold.BackColor = System.Drawing.Color.Black;
            this.textBoxThreshold.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxThreshold.Enabled = false;
            this.textBoxThreshold.ForeColor = System.Drawing.Color.Lime;
            this.textBoxThreshold.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithValidation;
            this.textBoxThreshold.Location = new System.Drawing.Point(65, 69);
            this.textBoxThreshold.Name = "textBoxThreshold";
            this.textBoxThreshold.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Adjust;
            this.textBoxThreshold.Range = new NationalInstruments.UI.Range(1D, 99D);
            this.textBoxThreshold.Size = new System.Drawing.Size(34, 20);
            this.textBoxThreshold.TabIndex = 56;
            this.textBoxThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxThreshold.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.textBoxThreshold.Value = 1D;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 55;
            this.label5.Text = "Threshold:";
            // 
            // textBoxStart
            // 
            this.textBoxStart.BackColor = System.Drawing.Color.Black;
            this.textBoxStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxStart.Enabled = false;
            this.textBoxStart.ForeColor = System.Drawing.Color.Lime;
            this.textBoxStart.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithValidation;
            this.textBoxStart.Location = new System.Drawing.Point(65, 40);
            this.textBoxStart.Name = "textBoxStart";
            this.textBoxStart.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Adjust;
            this.textBoxStart.Size = new System.Drawing.Size(34, 20);
            this.textBoxStart.TabIndex = 54;
            this.textBoxStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxStart.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(141, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 54;
            this.label3.Text = "End:";
            // 
            // LabelUnit2
            // 
            this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit2.ForeColor = System.Drawing.Color.White;
            this.LabelUnit2.Location = new System.Drawing.Point(104, 40);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(51, 20);
            this.LabelUnit2.TabIndex = 53;
            this.LabelUnit2.Text = "mm";
            this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = "Start:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonGateDepth);
            this.panel1.Controls.Add(this.radioButtonGateSP);
            this.panel1.Location = new System.Drawing.Point(65, 9);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 25);
            this.panel1.TabIndex = 46;
            // 
            // radioButtonGateDepth
            // 
            this.radioButtonGateDepth.AutoSize = true;
            this.radioButtonGateDepth.Enabled = false;
            this.radioButtonGateDepth.Location = new System.Drawing.Point(127, 9);
            this.radioButtonGateDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonGateDepth.Name = "radioButtonGateDepth";
            this.radioButtonGateDepth.Size = new System.Drawing.Size(99, 17);
            this.radioButtonGateDepth.TabIndex = 1;
            this.radioButtonGateDepth.TabStop = true;
            this.radioButtonGateDepth.Text = "Constant Depth";
            this.radioButtonGateDepth.UseVisualStyleBackColor = true;
            // 
            // radioButtonGateSP
            // 
            this.radioButtonGateSP.AutoSize = true;
            this.radioButtonGateSP.Checked = true;
            this.radioButtonGateSP.Enabled = false;
            this.radioButtonGateSP.Location = new System.Drawing.Point(3, 9);
            this.radioButtonGateSP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonGateSP.Name = "radioButtonGateSP";
            this.radioButtonGateSP.Size = new System.Drawing.Size(126, 17);
            this.radioButtonGateSP.TabIndex = 0;
            this.radioButtonGateSP.TabStop = true;
            this.radioButtonGateSP.Text = "Constant Sound Path";
            this.radioButtonGateSP.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 19);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "Type:";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Location = new System.Drawing.Point(3, 2);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.DynamicEchoChart3);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panelShowDelays);
            this.splitContainer3.Size = new System.Drawing.Size(355, 236);
            this.splitContainer3.SplitterDistance = 207;
            this.splitContainer3.SplitterWidth = 3;
            this.splitContainer3.TabIndex = 0;
            // 
            // DynamicEchoChart3
            // 
            this.DynamicEchoChart3.BackColor = System.Drawing.Color.Black;
            chartArea2.AxisX.LabelStyle.ForeColor = System.Drawing.Color.White;
            chartArea2.AxisX.LineColor = System.Drawing.Color.White;
            chartArea2.AxisX.MajorGrid.LineColor = System.Drawing.Color.White;
            chartArea2.AxisX.MajorTickMark.LineColor = System.Drawing.Color.White;
            chartArea2.AxisX.TitleForeColor = System.Drawing.Color.White;
            chartArea2.AxisY.LabelStyle.ForeColor = System.Drawing.Color.White;
            chartArea2.AxisY.LineColor = System.Drawing.Color.White;
            chartArea2.AxisY.MajorGrid.LineColor = System.Drawing.Color.White;
            chartArea2.AxisY.MajorTickMark.LineColor = System.Drawing.Color.White;
            chartArea2.AxisY.Maximum = 100D;
            chartArea2.AxisY.Minimum = 0D;
            chartArea2.BackColor = System.Drawing.Color.Black;
            chartArea2.BorderColor = System.Drawing.Color.White;
            chartArea2.Name = "ChartArea1";
            this.DynamicEchoChart3.ChartAreas.Add(chartArea2);
            this.DynamicEchoChart3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DynamicEchoChart3.Location = new System.Drawing.Point(0, 0);
            this.DynamicEchoChart3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.DynamicEchoChart3.Name = "DynamicEchoChart3";
            series2.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.LeftRight;
            series2.ChartArea = "ChartArea1";
            series2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            series2.Name = "InstantSerie";
            series2.Points.Add(dataPoint13);
            series2.Points.Add(dataPoint14);
            series2.Points.Add(dataPoint15);
            series2.Points.Add(dataPoint16);
            series2.Points.Add(dataPoint17);
            series2.Points.Add(dataPoint18);
            series2.Points.Add(dataPoint19);
            series2.Points.Add(dataPoint20);
            series2.Points.Add(dataPoint21);
            series2.Points.Add(dataPoint22);
            series2.Points.Add(dataPoint23);
            series2.Points.Add(dataPoint24);
            series2.Points.Add(dataPoint25);
            series2.Points.Add(dataPoint26);
            series2.Points.Add(dataPoint27);
            series2.Points.Add(dataPoint28);
            series2.Points.Add(dataPoint29);
            series2.Points.Add(dataPoint30);
            series2.Points.Add(dataPoint31);
            series2.Points.Add(dataPoint32);
            series2.Points.Add(dataPoint33);
            series2.Points.Add(dataPoint34);
            series2.Points.Add(dataPoint35);
            series2.Points.Add(dataPoint36);
            series2.Points.Add(dataPoint37);
            series2.Points.Add(dataPoint38);
            series2.ShadowOffset = 5;
            series3.BorderWidth = 2;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series3.Color = System.Drawing.Color.Red;
            series3.LabelForeColor = System.Drawing.Color.Yellow;
            series3.MarkerBorderColor = System.Drawing.Color.Yellow;
            series3.MarkerColor = System.Drawing.Color.Red;
            series3.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            series3.Name = "MaximumSerie";
            series3.Points.Add(dataPoint39);
            series3.Points.Add(dataPoint40);
            series3.Points.Add(dataPoint41);
            series3.Points.Add(dataPoint42);
            series3.Points.Add(dataPoint43);
            series3.Points.Add(dataPoint44);
            series3.Points.Add(dataPoint45);
            series3.Points.Add(dataPoint46);
            series3.Points.Add(dataPoint47);
            series3.Points.Add(dataPoint48);
            series3.Points.Add(dataPoint49);
            series3.Points.Add(dataPoint50);
            series3.Points.Add(dataPoint51);
            series3.Points.Add(dataPoint52);
            series3.Points.Add(dataPoint53);
            series3.Points.Add(dataPoint54);
            series3.Points.Add(dataPoint55);
            series3.Points.Add(dataPoint56);
            series3.Points.Add(dataPoint57);
            series3.Points.Add(dataPoint58);
            series3.Points.Add(dataPoint59);
            series3.Points.Add(dataPoint60);
            series3.Points.Add(dataPoint61);
            series3.Points.Add(dataPoint62);
            series3.Points.Add(dataPoint63);
            series3.Points.Add(dataPoint64);
            series3.YValuesPerPoint = 2;
            this.DynamicEchoChart3.Series.Add(series2);
            this.DynamicEchoChart3.Series.Add(series3);
            this.DynamicEchoChart3.Size = new System.Drawing.Size(355, 207);
            this.DynamicEchoChart3.TabIndex = 1;
            this.DynamicEchoChart3.Text = "Dynamic Echo";
            title2.ForeColor = System.Drawing.Color.White;
            title2.Name = "Title1";
            title2.Text = "Echoes (absolute value)";
            this.DynamicEchoChart3.Titles.Add(title2);
            // 
            // panelShowDelays
            // 
            this.panelShowDelays.Controls.Add(this.checkBoxDepth);
            this.panelShowDelays.Controls.Add(this.checkBoxShowDelays);
            this.panelShowDelays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelShowDelays.Location = new System.Drawing.Point(0, 0);
            this.panelShowDelays.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelShowDelays.Name = "panelShowDelays";
            this.panelShowDelays.Size = new System.Drawing.Size(355, 26);
            this.panelShowDelays.TabIndex = 0;
            // 
            // checkBoxDepth
            // 
            this.checkBoxDepth.AutoSize = true;
            this.checkBoxDepth.Enabled = false;
            this.checkBoxDepth.ForeColor = System.Drawing.Color.White;
            this.checkBoxDepth.Location = new System.Drawing.Point(161, 4);
            this.checkBoxDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxDepth.Name = "checkBoxDepth";
            this.checkBoxDepth.Size = new System.Drawing.Size(85, 17);
            this.checkBoxDepth.TabIndex = 1;
            this.checkBoxDepth.Text = "Show Depth";
            this.checkBoxDepth.UseVisualStyleBackColor = true;
            this.checkBoxDepth.Visible = false;
            this.checkBoxDepth.CheckedChanged += new System.EventHandler(this.checkBoxDepth_CheckedChanged);
            // 
            // checkBoxShowDelays
            // 
            this.checkBoxShowDelays.AutoSize = true;
            this.checkBoxShowDelays.Enabled = false;
            this.checkBoxShowDelays.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowDelays.Location = new System.Drawing.Point(12, 4);
            this.checkBoxShowDelays.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxShowDelays.Name = "checkBoxShowDelays";
            this.checkBoxShowDelays.Size = new System.Drawing.Size(153, 17);
            this.checkBoxShowDelays.TabIndex = 0;
            this.checkBoxShowDelays.Text = "Show Accumulated Delays";
            this.checkBoxShowDelays.UseVisualStyleBackColor = true;
            this.checkBoxShowDelays.Visible = false;
            this.checkBoxShowDelays.CheckedChanged += new System.EventHandler(this.checkBoxShowDelays_CheckedChanged);
            // 
            // buttonApplyCorrection
            // 
            this.buttonApplyCorrection.BackColor = System.Drawing.Color.Gray;
            this.buttonApplyCorrection.Enabled = false;
            this.buttonApplyCorrection.FadeOnFocus = true;
            this.buttonApplyCorrection.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonApplyCorrection.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonApplyCorrection.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonApplyCorrection.Location = new System.Drawing.Point(185, 541);
            this.buttonApplyCorrection.Name = "buttonApplyCorrection";
            this.buttonApplyCorrection.Size = new System.Drawing.Size(119, 25);
            this.buttonApplyCorrection.TabIndex = 57;
            this.buttonApplyCorrection.Text = "Apply correction";
            this.buttonApplyCorrection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonApplyCorrection.Click += new System.EventHandler(this.buttonApplyCorrection_Click);
            // 
            // buttonStartCalibration
            // 
            this.buttonStartCalibration.BackColor = System.Drawing.Color.Gray;
            this.buttonStartCalibration.Enabled = false;
            this.buttonStartCalibration.FadeOnFocus = true;
            this.buttonStartCalibration.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartCalibration.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonStartCalibration.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonStartCalibration.Location = new System.Drawing.Point(56, 541);
            this.buttonStartCalibration.Name = "buttonStartCalibration";
            this.buttonStartCalibration.Size = new System.Drawing.Size(119, 25);
            this.buttonStartCalibration.TabIndex = 53;
            this.buttonStartCalibration.Text = "Start calibration";
            this.buttonStartCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStartCalibration.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // groupBoxVelocity
            // 
            this.groupBoxVelocity.Controls.Add(this.pictureBox1);
            this.groupBoxVelocity.Controls.Add(this.SoundVelocityTextBox);
            this.groupBoxVelocity.Controls.Add(this.label4);
            this.groupBoxVelocity.ForeColor = System.Drawing.Color.White;
            this.groupBoxVelocity.Location = new System.Drawing.Point(3, 284);
            this.groupBoxVelocity.Name = "groupBoxVelocity";
            this.groupBoxVelocity.Size = new System.Drawing.Size(353, 45);
            this.groupBoxVelocity.TabIndex = 56;
            this.groupBoxVelocity.TabStop = false;
            this.groupBoxVelocity.Text = "Sound speed";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::ivF1.Properties.Resources.Calibre1;
            this.pictureBox1.Location = new System.Drawing.Point(125, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 33);
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // SoundVelocityTextBox
            // 
            this.SoundVelocityTextBox.BackColor = System.Drawing.Color.Black;
            this.SoundVelocityTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SoundVelocityTextBox.Enabled = false;
            this.SoundVelocityTextBox.ForeColor = System.Drawing.Color.Lime;
            this.SoundVelocityTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithValidation;
            this.SoundVelocityTextBox.Location = new System.Drawing.Point(12, 18);
            this.SoundVelocityTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.SoundVelocityTextBox.Name = "SoundVelocityTextBox";
            this.SoundVelocityTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Adjust;
            this.SoundVelocityTextBox.Size = new System.Drawing.Size(61, 20);
            this.SoundVelocityTextBox.TabIndex = 22;
            this.SoundVelocityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SoundVelocityTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(81, 18);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 25);
            this.label4.TabIndex = 21;
            this.label4.Text = "m/s";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ivF1ScanAutomaticCalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBoxVelocity);
            this.Controls.Add(this.buttonApplyCorrection);
            this.Controls.Add(this.buttonStartCalibration);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.GroupBoxReflector);
            this.Controls.Add(this.groupBoxCalibrationTool);
            this.Controls.Add(this.splitContainer3);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ivF1ScanAutomaticCalibrationControl";
            this.Size = new System.Drawing.Size(360, 575);
            this.GroupBoxReflector.ResumeLayout(false);
            this.GroupBoxReflector.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEchoTextBox)).EndInit();
            this.PositionCriteriumPanel1.ResumeLayout(false);
            this.PositionCriteriumPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadius)).EndInit();
            this.groupBoxCalibrationTool.ResumeLayout(false);
            this.groupBoxCalibrationTool.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStart)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DynamicEchoChart3)).EndInit();
            this.panelShowDelays.ResumeLayout(false);
            this.panelShowDelays.PerformLayout();
            this.groupBoxVelocity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SoundVelocityTextBox)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox GroupBoxReflector;
        private System.Windows.Forms.Label labelRadius1;
        private System.Windows.Forms.Label labelRadiusMM;
        private NationalInstruments.UI.WindowsForms.NumericEdit PositionEchoTextBox;
        private System.Windows.Forms.Label LabelUnit1;
        private System.Windows.Forms.Panel PositionCriteriumPanel1;
        private System.Windows.Forms.RadioButton DepthRadioButton;
        private System.Windows.Forms.RadioButton SoundPathRadioButton;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxRadius;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.Label labelReflector1;
        private System.Windows.Forms.ComboBox ReflectorComboBox;
        private System.Windows.Forms.GroupBox groupBoxCalibrationTool;
        private System.Windows.Forms.CheckBox checkBoxTimeCalibration;
        private System.Windows.Forms.CheckBox checkBoxGainEqualisation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonGateDepth;
        private System.Windows.Forms.RadioButton radioButtonGateSP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Glass.GlassButton buttonDeleteGate;
        private Glass.GlassButton buttonSetGate;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxEnd;
        private System.Windows.Forms.Label LabelUnit3;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxThreshold;
        private System.Windows.Forms.Label label5;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxStart;
        private System.Windows.Forms.Label LabelUnit2;
        private System.Windows.Forms.Label LabelUnit4;
        private System.Windows.Forms.ComboBox comboBoxCriterium;
        private System.Windows.Forms.Label labelCriterium;
        /// <summary>
        /// Series index 0 holds accumulated values and index 1 holds current values;
        /// ShowAccumulatedDelays uses only index 0.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart DynamicEchoChart3;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Panel panelShowDelays;
        private System.Windows.Forms.CheckBox checkBoxShowDelays;
        private System.Windows.Forms.CheckBox checkBoxDepth;
        private Glass.GlassButton buttonApplyCorrection;
        private Glass.GlassButton buttonStartCalibration;
        private System.Windows.Forms.GroupBox groupBoxVelocity;
        /// <summary>
        /// Its value is sent to ScanTimeCalibration as the sound speed and is updated from the
        /// calibration and from the velocity dialog.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.NumericEdit SoundVelocityTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
