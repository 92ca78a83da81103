/*
 * Shows the spectrum of the latest acquired frame on a docked panel and turns the frequency of the
 * strongest in-band bin into a thickness readout. The acquisition-system events bind the panel to
 * one RF channel, and the filter-window text boxes and readouts follow that channel.
 * UpdateLastFrame copies the frame into private buffers under a non-blocking monitor on this
 * object. OnDrawLastFrame or RefreshLastFrame then runs RefreshSignal, which takes the spectrum of
 * a sample window, finds the whole-spectrum and in-band peaks, refines the in-band peak with a
 * spline and can also take a second spectrum of the spectrum. The key handlers edit the channel's
 * FFTFilterWindow and end in DrawFilterWindow, and the two measuring cursors and the graph cursors
 * each convert their own X position into a thickness.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.Analysis.Dsp;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.Analysis.Math;

using mutKernel;
using ivKernel;
using ivCommands;
using ivF1Commands;
using ivGUIKernel;
using MutGUIKernel;
using WeifenLuo.WinFormsUI.Docking;

namespace ivF1 {
    /// <summary>
    /// Docked panel that shows the amplitude spectrum of the latest acquired frame. It finds the
    /// resonance peak inside the filter band and turns its frequency into a thickness with
    /// thickness = (sound speed / 2) / frequency.
    /// </summary>
    [ToolboxItem(false)]
    public class ivThicknessMeasures : ivF1AcquisitionSystemControl,
         ivPanelControl
    {
	/// <summary>
	/// Index into the acquisition system's PhysicalChannels, copied from ActivePhysicalChannel. It
	/// stays -1 until the first active-channel change.
	/// </summary>
	int m_channel_id;
      /// <summary>
      /// Supplies the sound-path and amplitude units used by every readout. It is set in the same
      /// handler as m_rf_channel, so code that has checked m_rf_channel uses it without a further
      /// check.
      /// </summary>
      ivPhysicalChannel m_physical_channel;
      /// <summary>
      /// Source of SamplingFrequency, MaterialSoundSpeed, CalibrationTechnique and the
      /// FFTFilterWindow settings that every computation in this panel reads. While it is null,
      /// each refresh and key handler returns early.
      /// </summary>
      ivF1Channel m_rf_channel;
        /// <summary>
        /// Logical channel that was selected together with m_rf_channel. Its
        /// Project.ReconstructerManager is where UpdateLastFrame fetches frames from.
        /// </summary>
        ivFocalLaw.ivLogicalChannel m_logic_rf_channel;
      /// <summary>
      /// Delegate value that refers to OnDrawLastFrame. It is assigned once in the constructor.
      /// </summary>
      System.EventHandler DrawLastFrame;

        /// <summary>
        /// Private copies of the last frame, filled by CopySignals under the monitor. RefreshSignal
        /// reads only element 0 of m_signals_amp.
        /// </summary>
        List<double[]> m_signals_amp;
        /// <summary>
        /// Sound-path arrays that CopySignals copies in step with m_signals_amp. The arrays are
        /// reused from frame to frame in the same way.
        /// </summary>
        List<double[]> m_signals_sp;
        /// <summary>
        /// Per-signal values from the last successful read. CopySignals copies them element by
        /// element into this list, which only grows.
        /// </summary>
        List<uint> m_valid_values;
        /// <summary>
        /// Set by UpdateLastFrame. RefreshSignal draws nothing until a frame has been read
        /// successfully.
        /// </summary>
        bool m_signals_ok;
        /// <summary>
        /// Request object that is reused for every GetSignalFrame call and passed by ref, so the
        /// call may write back into it.
        /// </summary>
        mutReconstructerManager.GetSignalParameters m_get_signal_parameters;
        /// <summary>
        /// The FFT graph's first X axis, captured by InitializeGraphics. AddPlot attaches every
        /// plot it creates to this axis and to m_yAxis.
        /// </summary>
        XAxis m_xAxis;
        YAxis m_yAxis;
        /// <summary>
        /// Nesting depth for LockUpdate and UnlockUpdate. FFT.BeginUpdate runs only on the 0 to 1
        /// step and FFT.EndUpdate only on the return to 0.
        /// </summary>
        long m_lock_update;
        /// <summary>
        /// Plot entries in creation order. Index 0 is the spectrum plot that the constructor
        /// creates, and RefreshSignal, RefreshMeasuresCursors and OnFreezeSignal index it directly.
        /// </summary>
        protected List<PlotEntry> m_signals;
        /// <summary>
        /// Mirrors the freeze button. While true, both UpdateLastFrame and RefreshSignal return
        /// before touching buffers or plots.
        /// </summary>
        bool m_freeze_signal;
        /// <summary>
        /// Band annotation on the FFT graph. DrawFilterWindow moves its X range to
        /// StartFreq..EndFreq, and hiding it goes together with turning the band search off.
        /// </summary>
        XYRangeAnnotation m_filter_window;
        XYCursor m_cursor_thickness;

        /// <summary>
        /// Bin spacing in Hz from the last spectrum. Dividing by 1,000,000 gives the MHz values
        /// shown on the FFT axis.
        /// </summary>
        double m_df;
        /// <summary>
        /// Mirrors the Resonance Detector check box and gates the second spectrum in RefreshSignal.
        /// </summary>
        bool m_resonance_detector;

        /// <summary>
        /// Window function that is applied to the sample copy when m_enable_window is set.
        /// GetSelectedWindow replaces it with a new object each time it runs.
        /// </summary>
        ScaledWindow m_windowing;
        /// <summary>
        /// Window type that GetSelectedWindow chose most recently.
        /// </summary>
        ScaledWindowType m_scaled_window;
        /// <summary>
        /// Starts true, which matches the designer's checked state of NormalizeAmpCheckBox, so the
        /// first spectrum is drawn on a 0..1 scale.
        /// </summary>
        bool m_normalize_amplitude;
        /// <summary>
        /// Left at its default of false, which matches the unchecked EnableWindowCheckBox, so no
        /// window function is applied until the box is checked.
        /// </summary>
        bool m_enable_window;
        /// <summary>
        /// Frequency in MHz of the largest bin over the whole spectrum.
        /// </summary>
        double m_frequency_maximum_amplitude;
        /// <summary>
        /// Frequency in MHz of the largest bin inside the filter band. This is the peak the
        /// thickness is derived from.
        /// </summary>
        double m_frequency_maximum_amplitude_filter_window;

        /// <summary>
        /// Container that owns the ToolTip component and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripContainer m_tool_strip_container;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TextBoxCursorDifference;
        private System.Windows.Forms.Label LabelCursorDifference;
        private System.Windows.Forms.TextBox TextBoxCursor2;
        private System.Windows.Forms.Label LabelCursor2;
        private System.Windows.Forms.TextBox TextBoxCursor1;
        private System.Windows.Forms.Label LabelCursor1;
        /// <summary>
        /// Main spectrum graph. Plot 0, the two measuring cursors, the thickness marker and the
        /// band annotation are all added to it in code.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.ScatterGraph FFT;
        private NationalInstruments.UI.ScatterPlot scatterPlot1;
        private NationalInstruments.UI.XAxis xAxis1;
        private NationalInstruments.UI.YAxis yAxis1;
        private System.Windows.Forms.TextBox MaximumTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton FreezeSignalButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label UnitsEndLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox EndSignalTextBox;
        private System.Windows.Forms.Label UnitsStartLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox StartSignalTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox UpperFrequencyTextBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox LowerFrequencyTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox ThicknessTextBox;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Graph on the first tab that overlays the raw bins around the in-band peak with their
        /// spline interpolation.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.WaveformGraph InterpolatorGraph;
        /// <summary>
        /// Raw spectrum bins around the in-band peak, drawn as crosses.
        /// </summary>
        private NationalInstruments.UI.WaveformPlot OriginalPlot;
        private NationalInstruments.UI.XAxis xAxis2;
        private NationalInstruments.UI.YAxis yAxis2;
        /// <summary>
        /// Spline curve sampled at one sixteenth of the bin spacing.
        /// </summary>
        private NationalInstruments.UI.WaveformPlot InterpolatePlot;
        /// <summary>
        /// Cursor bound to InterpolatePlot. RefreshSignal moves it to the spline maximum, and its
        /// moves drive InterpolatedThicknessTextBox.
        /// </summary>
        private NationalInstruments.UI.XYCursor InterpolateCursor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox InterpolatedThicknessTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox CheckBoxPeakDetetctor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox WindowComboBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox ResonanceDetectorThicknessTextBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Graph on the second tab for the spectrum of the spectrum. Its cursor feeds
        /// ResonanceDetectorThicknessTextBox.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.WaveformGraph ResonanceDetectorGraph;
        private NationalInstruments.UI.XYCursor xyCursor1;
        private NationalInstruments.UI.WaveformPlot waveformPlot2;
        private NationalInstruments.UI.XAxis xAxis3;
        private NationalInstruments.UI.YAxis yAxis3;
        private System.Windows.Forms.CheckBox NormalizeAmpCheckBox;
        private System.Windows.Forms.CheckBox EnableWindowCheckBox;
        /// <summary>
        /// Plot of the second spectrum. Its visibility follows the Resonance Detector check box.
        /// </summary>
        private NationalInstruments.UI.WaveformPlot ResonanceDetectorPlot;

        /// <summary>
        /// The constructor sets Caption, DockState, GroupType and LargeImage. Icon and SmallImage
        /// are never assigned here.
        /// </summary>
        public System.Drawing.Icon Icon { get; set; }
        public System.Drawing.Image LargeImage { get; set; }
        public System.Drawing.Image SmallImage { get; set; }
        public ivKernel.PanelGoup GroupType { get; set; }
        public string Caption { get; set; }
        public WeifenLuo.WinFormsUI.Docking.DockState DockState { get; set; }

        /// <summary>
        /// One graph trace with its annotations and two cursors. AddPlot fills every field and
        /// creates the annotations and cursors hidden.
        /// </summary>
        public class PlotEntry
        {
            public ScatterPlot Plot;
            public XYPointAnnotation CursorPosition;
            public XYCursor CursorBeam1;
            public XYCursor CursorBeam2;
            public XYRangeAnnotation CursorDistance;
        }

        /// <summary>
        /// Its single value 0 matches the index of the spectrum plot that AddPlot creates first.
        /// </summary>
        private enum DRAW_SIGNALS
        {
            FFT = 0
        }

        /// <summary>
        /// InitializeComponent must run before anything that touches designer controls, such as
        /// InitializeGraphics, the filter annotation and the window combo box.
        /// </summary>
        public ivThicknessMeasures() {
            // The values must agree with the designer's check-box states, because the flags are
            // only copied from the boxes when they are clicked.
            m_normalize_amplitude = true;
            m_resonance_detector = false;
            m_frequency_maximum_amplitude = 0;
            m_frequency_maximum_amplitude_filter_window = 0;
            m_freeze_signal = false;

            // Panel metadata is set before InitializeComponent, and the DockState of Hidden means
            // the panel starts out not shown.
            this.Caption = "Thickness";
            DockState = WeifenLuo.WinFormsUI.Docking.DockState.Hidden;
            this.GroupType = ivKernel.PanelGoup.FIRECTONED;
            this.LargeImage = Properties.Resources.Thickness;
            InitializeComponent();

            // No channel is bound yet. A channel id of -1 and null references make every refresh
            // path return early until OnActivePhisicalChannelChanged runs.
            m_channel_id   = -1;
            m_physical_channel = null;
            m_rf_channel = null;
            m_logic_rf_channel = null;

            // Stored as a delegate so it can be passed to Invoke or BeginInvoke.
            DrawLastFrame = OnDrawLastFrame;

            // Delegates that the connect and disconnect handlers pass to BeginInvoke. Both methods
            // are empty.
            Connected = OnConnected;
            Disconnected = OnDisconnected;

            // Initialize the graph.
            InitializeGraphics();

            ((XAxis)m_xAxis).ScaleType = NationalInstruments.UI.ScaleType.Linear;                      // Lineal scale
            ((YAxis)m_yAxis).ScaleType = NationalInstruments.UI.ScaleType.Linear;                      // Lineal scale
            // Filter window
            m_filter_window = new XYRangeAnnotation();
            // The band outline is drawn in fuchsia with no fill and no arrow, below the plot. Its
            // X range stays at its default until DrawFilterWindow runs.
            m_filter_window.ArrowVisible = false;
            m_filter_window.Visible = true;
            m_filter_window.RangeFillColor = Color.Blue;
            m_filter_window.RangeZOrder = AnnotationZOrder.BelowPlot;
            m_filter_window.RangeFillStyle = FillStyle.None;
            m_filter_window.RangeLineColor = Color.Fuchsia;
            ((XYGraph)FFT).Annotations.Add(m_filter_window);

            // The combo box must be filled before GetSelectedWindow reads its selection.
            // SelectedIndex 0 picks the first enum name.
            FillComboBoxesWindows();
            // With SelectedIndex 0, this is the first name returned by Enum.GetNames for
            // ScaledWindowType. It is not applied until the Enable Window box is checked.
            m_windowing = GetSelectedWindow();
        }

        /// <summary>
        /// Styles the designer axes and creates plot 0 with its two measuring cursors and the
        /// fuchsia thickness marker. It must run after InitializeComponent because it reads
        /// FFT.XAxes[0] and FFT.YAxes[0].
        /// </summary>
        private void InitializeGraphics() {
            // Initialize axis.
            m_xAxis = ((XYGraph)FFT).XAxes[0];
            ((ScaleLabeledDivisions)(m_xAxis.MajorDivisions)).LabelFont = new System.Drawing.Font("Arial", 8);
            ((Scale)m_xAxis).BaseLineColor = Color.Lime;
            ((Scale)m_xAxis).BaseLineVisible = true;
            ((Axis)m_xAxis).CaptionForeColor = Color.Lime;
            ((Axis)m_xAxis).MajorDivisions.GridVisible = true;
            ((Axis)m_xAxis).MajorDivisions.GridColor = Color.Olive;
            ((ScaleLabeledDivisions)((Axis)m_xAxis).MajorDivisions).LabelForeColor = Color.Lime;
            ((ScaleDivisions)((Axis)m_xAxis).MajorDivisions).TickColor = Color.Lime;
            ((Axis)m_xAxis).MinorDivisions.GridVisible = true;
            ((Axis)m_xAxis).MinorDivisions.GridColor = Color.FromArgb(76, 76, 00);
            ((ScaleDivisions)((Axis)m_xAxis).MinorDivisions).TickColor = Color.Lime;
            ((Axis)m_xAxis).Mode = AxisMode.Fixed;
            ((Axis)m_xAxis).OriginLineVisible = true;

            // The Y axis gets the same lime and olive styling as X. It starts in Fixed mode, and
            // RefreshAxis later switches it to autoscale when normalisation is off.
            m_yAxis = ((XYGraph)FFT).YAxes[0];
            ((ScaleLabeledDivisions)(m_yAxis.MajorDivisions)).LabelFont = new System.Drawing.Font("Arial", 8);
            ((Scale)m_yAxis).BaseLineColor = Color.Lime;
            ((Scale)m_yAxis).BaseLineVisible = true;
            ((Axis)m_yAxis).CaptionForeColor = Color.Lime;
            ((Axis)m_yAxis).MajorDivisions.GridVisible = true;
            ((Axis)m_yAxis).MajorDivisions.GridColor = Color.Olive;
            ((ScaleLabeledDivisions)((Axis)m_yAxis).MajorDivisions).LabelForeColor = Color.Lime;
            ((ScaleDivisions)((Axis)m_yAxis).MajorDivisions).TickColor = Color.Lime;
            ((Axis)m_yAxis).MinorDivisions.GridVisible = true;
            ((Axis)m_yAxis).MinorDivisions.GridColor = Color.FromArgb(76, 76, 00);
            ((ScaleDivisions)((Axis)m_yAxis).MinorDivisions).TickColor = Color.Lime;
            ((Axis)m_yAxis).Mode = AxisMode.Fixed;
            ((Axis)m_yAxis).OriginLineVisible = true;

            // Create Channel A
            AddPlot(new PlotEntry(), Color.Lime); //Plot index 0
            // Only this plot may rescale Y. AddPlot disables scaling on every plot it creates.
            m_signals[0].Plot.CanScaleYAxis = true;
            // Cursor 1 snaps to the nearest spectrum point, with a full vertical line and a short
            // horizontal tick. Each move refreshes the cursor readouts.
            m_signals[0].CursorBeam1.Visible = true;
            m_signals[0].CursorBeam1.SnapMode = CursorSnapMode.NearestPoint;
            m_signals[0].CursorBeam1.LabelVisible = false;
            m_signals[0].CursorBeam1.HorizontalCrosshairMode = CursorCrosshairMode.Segmented;
            m_signals[0].CursorBeam1.HorizontalCrosshairLength = 10;
            m_signals[0].CursorBeam1.VerticalCrosshairMode = CursorCrosshairMode.Full;
            m_signals[0].CursorBeam1.VerticalCrosshairLength = 10;
            m_signals[0].CursorBeam1.AfterMove += CursorBeam1_AfterMove;

            // Cursor 2 is set up the same way. Both AfterMove handlers call one method, so moving
            // either cursor also updates the difference box.
            m_signals[0].CursorBeam2.Visible = true;
            m_signals[0].CursorBeam2.SnapMode = CursorSnapMode.NearestPoint;
            m_signals[0].CursorBeam2.LabelVisible = false;
            m_signals[0].CursorBeam2.HorizontalCrosshairMode = CursorCrosshairMode.Segmented;
            m_signals[0].CursorBeam2.HorizontalCrosshairLength = 10;
            m_signals[0].CursorBeam2.VerticalCrosshairMode = CursorCrosshairMode.Full;
            m_signals[0].CursorBeam2.VerticalCrosshairLength = 10;
            m_signals[0].CursorBeam2.AfterMove += CursorBeam2_AfterMove;

            // Marker placed by RefreshSignal on the band peak and hidden when no peak is found in
            // the band.
            m_cursor_thickness = new XYCursor(m_signals[0].Plot);
            // The marker has no crosshair lines, only an 8 by 8 empty circle with a visible
            // fuchsia label. That label shows the peak position.
            m_cursor_thickness.Color = Color.Fuchsia;
            m_cursor_thickness.HorizontalCrosshairMode = CursorCrosshairMode.None;
            m_cursor_thickness.VerticalCrosshairMode = CursorCrosshairMode.None;
            m_cursor_thickness.LabelVisible = true;
            m_cursor_thickness.PointStyle = PointStyle.EmptyCircle;
            m_cursor_thickness.PointSize = new System.Drawing.Size(8, 8);
            m_cursor_thickness.LabelForeColor = Color.Fuchsia;
            ((XYGraph)FFT).Cursors.Add(m_cursor_thickness);
        }

        /// <summary>
        /// Any move of cursor 1 recomputes all three readouts, because the difference line depends
        /// on both cursors.
        /// </summary>
        void CursorBeam1_AfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            RefreshMeasuresCursors();
        }

        void CursorBeam2_AfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            RefreshMeasuresCursors();
        }

        /// <summary>
        /// Rebinds the panel to the newly active physical channel. It scans the receive focal law
        /// of the active shot and keeps the last enabled FIXED_DEPTH logical channel. When none
        /// matches, both RF references stay null and the refresh paths return early.
        /// </summary>
        private void OnActivePhisicalChannelChanged(object sender, EventArgs e) {
            // The index and the channel object are read from the system stored by the
            // ElectronicSystem setter, so that property must be set before this event can be
            // handled.
            m_channel_id = m_electronic_system.ActivePhysicalChannel;
            m_physical_channel = m_electronic_system.PhysicalChannels[m_channel_id];
            m_rf_channel = null;
            m_logic_rf_channel = null;
            // The focal law is cast with "as". The loop then dereferences it without a null check,
            // so this assumes FocalLawRX is an ivFocalLaw.
            ivFocalLaw ffl = m_physical_channel.Scan.Shots[m_physical_channel.ActiveShot].FocalLawRX as ivFocalLaw;
            // Later matches overwrite earlier ones, so with several enabled FW channels the one
            // with the highest index wins.
            for (int i = 0; i < ffl.LogicalChannels.Count; i++) {
                ivFocalLaw.ivLogicalChannel Channel = ffl.LogicalChannels[i];
                if (Channel != null) {
                    // Only enabled logical channels with technique FW qualify. If the matched
                    // channel is not an ivF1Channel, the as-cast leaves m_rf_channel null while
                    // m_logic_rf_channel is still set.
                    if ((Channel.Channel.Technique == TechniqueType.FW) && (Channel.Channel.Enable)) {
                        m_logic_rf_channel = Channel;
                        m_rf_channel = Channel.Channel as ivF1Channel;
                    }
                }
            }
            // The axes are refreshed before the filter window, so the band annotation is placed on
            // the new frequency range.
            RefreshAxis();
            DrawFilterWindow();
        }

        /// <summary>
        /// Sets the X axis to 0..SamplingFrequency/2, the Nyquist limit of the spectrum. With
        /// normalisation on, the main and interpolation graphs get a fixed 0..1 Y range because
        /// every bin is divided by the peak. Otherwise they autoscale.
        /// </summary>
        private void RefreshAxis() {
            // Does nothing while no channel is bound. The constructor therefore leaves the
            // designer ranges in place until the first binding.
            if (m_rf_channel != null) {
                mutUnit sp_unit = m_physical_channel.SoundPathUnit;
                mutUnit amp_unit = m_physical_channel.AmplitudeUnit;
                ((Scale)m_xAxis).Range = new NationalInstruments.UI.Range(0, m_rf_channel.SamplingFrequency / 2);
                // The fixed 0..1 range matches normalised magnitudes, whose peak is exactly 1.
                if (m_normalize_amplitude) {
                    ((Axis)m_yAxis).Mode = AxisMode.Fixed;
                    ((Scale)m_yAxis).Range = new NationalInstruments.UI.Range(0, 1);
                    ((Axis)InterpolatorGraph.YAxes[0]).Mode = AxisMode.Fixed;
                    ((Scale)InterpolatorGraph.YAxes[0]).Range = new NationalInstruments.UI.Range(0, 1);
                }
                else {
                    ((Axis)m_yAxis).Mode = AxisMode.AutoScaleVisibleLoose;
                    ((Axis)InterpolatorGraph.YAxes[0]).Mode = AxisMode.AutoScaleVisibleLoose;
                }

                ((Axis)ResonanceDetectorGraph.YAxes[0]).Mode = AxisMode.AutoScaleExact;
                ((Axis)ResonanceDetectorGraph.XAxes[0]).Mode = AxisMode.AutoScaleExact;
                ((Scale)ResonanceDetectorGraph.XAxes[0]).Range = new NationalInstruments.UI.Range(0, m_rf_channel.SamplingFrequency / 2);
            }
        }


        /// <summary>
        /// Subscribed by the ElectronicSystem setter and has no body.
        /// </summary>
        private void OnPhisicalChannelsCreated(object sender, EventArgs e) {
        }

        void OnElectronicSystemStartedAcquisition(object sender, EventArgs e) {
        }

        void OnElectronicSystemStoppedAcquisition(object sender, EventArgs e) {
        }

        /// <summary>
        /// Acquisition system events may come from another thread, so the handlers are marshalled
        /// with BeginInvoke. BeginInvoke throws if the window handle does not exist yet, hence the
        /// IsHandleCreated check.
        /// </summary>
        void OnElectronicSystemDisconnected(object sender, EventArgs e) {
            // Connected and Disconnected are queued to the UI thread and do not block the
            // acquisition thread.
            if (this.IsHandleCreated) {
                BeginInvoke(Disconnected);
            }
        }

        void OnElectronicSystemConnected(object sender, EventArgs e) {
            if (this.IsHandleCreated) {
                BeginInvoke(Connected);
            }
        }

        void OnElectronicSystemProgrammed(object sender, EventArgs e) {
        }

        /// <summary>
        /// Called after the acquisition has finish for updating the last acquired frame
        /// </summary>
        public void UpdateLastFrame() {
            // Reads the latest frame into the private buffers. The guards skip the read while
            // frozen, hidden, unbound, docked-hidden or zero-sized, so a frozen view keeps its
            // last data.
            if (m_freeze_signal == true) {
                return;
            }
            if (!this.Visible) {
                return;
            }
            if ((m_physical_channel == null) || (m_rf_channel == null)) {
                return;
            }
            if (this.ParentForm is ivPanelForm) {
                ivPanelForm Parent = this.ParentForm as ivPanelForm;
                if (Parent.IsHidden == true) {
                    return;
                }
            }

            // GetSignalFrame fills range_rf and error as well, but only the amplitude, sound-path
            // and valid-value lists are passed on to CopySignals.
            List<double[]> range_rf = null;
            List<double[]> signals_amp = null;
            List<double[]> signals_sp = null;
            List<uint> valid_values =  null;
            bool error = false;
            Rectangle bounds = this.ClientRectangle;
            // A collapsed panel has a zero-sized client rectangle, so nothing is read for it.
            if ((bounds.Width == 0) || (this.ClientRectangle.Height == 0)) {
                return;
            }

            // TryEnter does not block. If a draw currently holds the monitor, this frame is
            // skipped rather than queued.
            if (Monitor.TryEnter(this)) {
                // Checked again inside the lock because the channel can be rebound between the
                // first check and acquiring the monitor.
                if (m_rf_channel == null){
                    Monitor.Exit(this);
                    return;
                }
                // The reused request is rewritten with these four fields on every call, so values
                // written back by the previous call never carry over.
                m_get_signal_parameters.Frame = UInt32.MaxValue;
                m_get_signal_parameters.Channel = m_rf_channel.Id;
                m_get_signal_parameters.IdImage = -1;
                m_get_signal_parameters.StretchedSamples = 0;
                // m_logic_rf_channel is set together with m_rf_channel in
                // OnActivePhisicalChannelChanged, so the non-null check above covers it too.
                m_signals_ok = m_logic_rf_channel.Project.ReconstructerManager.GetSignalFrame(ref m_get_signal_parameters,
                        out signals_amp, out signals_sp, out range_rf, out valid_values, out error);
                // The buffers are copied only on success. On failure the previous frame stays in
                // place and m_signals_ok is false, which blocks drawing.
                if (m_signals_ok) {
                    // The copy is made while the monitor is still held, so OnDrawLastFrame cannot
                    // read half-updated arrays.
                    CopySignals(signals_amp, signals_sp, valid_values);
                }
                // The monitor is released after the copy, whether or not the read succeeded.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Redraws from the buffered frame without taking the monitor. The caller is expected to
        /// avoid overlapping an UpdateLastFrame.
        /// </summary>
        public void RefreshLastFrame() {
            // Takes the same guarded path as a queued draw, but on the caller's thread.
            RefreshSignal();
        }

        private void OnDrawLastFrame(object sender, System.EventArgs e) {
            // Same non-blocking lock as UpdateLastFrame, so a draw never works on buffers that
            // CopySignals is rewriting.
            if (Monitor.TryEnter(this)){
                // Only the physical channel is checked here. RefreshSignal checks m_rf_channel
                // itself before touching it.
                if (m_physical_channel == null) {
                    Monitor.Exit(this);
                    return;
                }
                try {
                    // The finally releases the monitor even when drawing throws, so later frames
                    // are not skipped forever.
                    RefreshSignal();
                } finally {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Computes the spectrum of the sample window, finds the global and in-band peaks, writes
        /// the thickness and refines the band peak by spline interpolation. All values are taken
        /// from the last copied frame.
        /// </summary>
        private void RefreshSignal() {
            // These are the same early returns as in UpdateLastFrame, so a frozen, hidden, unbound
            // or collapsed panel keeps the last spectrum it drew.
            if (m_freeze_signal == true)
            {
                return;
            }
            if (!this.Visible)
            {
                return;
            }
            if ((m_physical_channel == null) || (m_rf_channel == null)) {
                return;
            }
            if (this.ParentForm is ivPanelForm) {
                ivPanelForm Parent = this.ParentForm as ivPanelForm;
                if (Parent.IsHidden == true) {
                    return;
                }
            }

            Rectangle bounds = this.ClientRectangle;
            if ((bounds.Width == 0) || (this.ClientRectangle.Height == 0)) {
                return;
            }
            double[] magnitudes = null, phases = null;
            // Only sp_unit is used below, to format the band-peak thickness.
            mutUnit sp_unit = m_physical_channel.SoundPathUnit;
            mutUnit amp_unit = m_physical_channel.AmplitudeUnit;

            // m_signals_ok is false before the first successful read, when m_signals_amp is still
            // null, so this check also prevents indexing a null list.
            if(m_signals_ok)
            {
                // The window bounds are sample indices relative to the first acquired sample. They
                // are clamped so that 0 <= istart < iend <= length-1. An end of 0 or less means
                // "to the last sample".
                int istart = (int)m_rf_channel.FFTFilterWindow.StartSignal;
                // The bounds are cast from the stored values to int. For a 1024-sample frame with
                // start 100 and end 0, the checks below give istart 100 and iend 1023, so 924
                // samples are taken.
                int iend = (int)m_rf_channel.FFTFilterWindow.EndSignal;
                //Checks for bounds
                if (istart < 0)
                {
                    istart = 0;
                }
                if (iend <= 0)
                {
                    iend = m_signals_amp[0].Length-1;
                }
                // An end past the last sample is pulled back. For example, 2000 on a 1024-sample
                // frame becomes 1023.
                if (iend > m_signals_amp[0].Length - 1)
                {
                    iend = m_signals_amp[0].Length - 1;
                }
                // A start past the end resets to the beginning rather than swapping the two
                // bounds.
                if (istart > iend)
                {
                    istart = 0;
                }
                // Keeps at least two samples. With iend = 0 this gives istart = -1; that only
                // happens when the signal has a single sample.
                if (istart == iend)
                {
                    istart = iend - 1;
                }
                // Local copies of the band limits. The in-band search below reads the channel
                // properties again, and after the write-backs those agree with these copies.
                double f1 = m_rf_channel.FFTFilterWindow.StartFreq;
                double f2 = m_rf_channel.FFTFilterWindow.EndFreq;
                // The band is in MHz. A lower bound of 1 MHz or less becomes 1 MHz and a
                // non-positive upper bound becomes 30 MHz. The defaults are written back to the
                // channel so later reads agree.
                if (f1 <= 1)
                {
                    f1 = 1;
                    m_rf_channel.FFTFilterWindow.StartFreq = 1;
                }
                if (f2 <= 0)
                {
                    f2 = 30;
                    m_rf_channel.FFTFilterWindow.EndFreq = 30;
                }

                //We copy the signal on a new vector. //It creates a lot of overhead but for correct visualization
                double[] fft_image = new double[iend - istart + 1];
                // -1 means no peak found. It stays -1 only if the spectrum comes back empty, or,
                // for the in-band index, if no bin lies in an enabled band.
                int imax = -1;
                int imax_fitler = -1;
                Array.Copy(m_signals_amp[0], istart, fft_image, 0, iend - istart + 1);
                // The window function is applied in place to the copy, never to the stored frame.
                if (m_enable_window)
                    m_windowing.Apply(fft_image);
                // SamplingFrequency is in MHz. The sample interval in seconds is therefore 1 /
                // (1e6 * fs); for 100 MHz that is 1e-8 s. m_df comes back in Hz: 512 samples at
                // 100 MHz give about 195,312 Hz, about 0.195 MHz per bin.
                Measurements.AmplitudePhaseSpectrum(fft_image, false, 1.0 / (1000000 * m_rf_channel.SamplingFrequency), out magnitudes, out phases, out m_df);
                // The global maximum is taken before normalising, so the in-band search below
                // compares values already divided by it.
                double max_magnitude = Double.MinValue;
                // Starting at Double.MinValue means the first bin that qualifies always becomes
                // the candidate.
                double max_magnitude_filter_window = Double.MinValue;
                for (int i = 0; i < magnitudes.Length; i++) {
                    if (magnitudes[i] > max_magnitude) {
                        max_magnitude = magnitudes[i];
                        imax = i;
                    }
                }
                // Frequency of bin i in MHz, i * m_df / 1e6. With m_df at 195,312 Hz, bin 25 is
                // about 4.88 MHz.
                double frequency_cursor = 0;
                for (int i = 0; i < magnitudes.Length; i++) {
                    frequency_cursor = ((double)(m_df * i) / ((double)1000000));
                    // Normalisation is done in place. If every bin is zero the division gives NaN.
                    if (m_normalize_amplitude) {
                        magnitudes[i] /= max_magnitude;
                    }
                    // In-band peak search, inclusive at both ends, in MHz. If no bin falls inside
                    // the band, imax_fitler stays -1 and the thickness is cleared.
                    if (m_rf_channel.FFTFilterWindow.Enable) {
                        if ((frequency_cursor >= m_rf_channel.FFTFilterWindow.StartFreq) &&
                            (frequency_cursor <= m_rf_channel.FFTFilterWindow.EndFreq) &&
                            (magnitudes[i] > max_magnitude_filter_window)) {
                            max_magnitude_filter_window = magnitudes[i];
                            imax_fitler = i;
                        }
                    }
                }
                // The same bin-to-MHz mapping as frequency_cursor, kept as an array for PlotXY and
                // for the interpolation window.
                double[] x_axis_data = new double[magnitudes.Length];
                for (int i = 0; i < magnitudes.Length; i++) {
                    x_axis_data[i] = ((double)(m_df * i) / ((double)1000000));
                }
                if (imax != -1)
                {
                    m_frequency_maximum_amplitude = x_axis_data[imax];
                    // Shown with one decimal and the "Mhz" suffix.
                    MaximumTextBox.Text = ivCultureHelper.DoubleToString("{0:F1} Mhz", m_frequency_maximum_amplitude);
                } else {
                    MaximumTextBox.Text = "";
                }
                if (imax_fitler != -1) {
                    m_frequency_maximum_amplitude_filter_window = x_axis_data[imax_fitler];
                    // Half the sound speed because the resonance spans a round trip. With a speed
                    // of 5920 per second and a peak at 5 MHz this gives 2960 / 5e6 = 0.000592 in
                    // the channel's base sound-path units, before unit conversion. This line
                    // always halves, unlike the cursor readouts, which depend on the calibration
                    // technique.
                    double thickness_user = (m_rf_channel.MaterialSoundSpeed / 2) / ((double)m_frequency_maximum_amplitude_filter_window * 1000000);
                    // The format string is built from the unit's FormatLabel. For example,
                    // FormatLabel "F2" yields "{0:F2} {1}", which shows the value with two
                    // decimals followed by the unit label.
                    ThicknessTextBox.Text = ivCultureHelper.DoubleToString(string.Format("{{0:{0}}} {{1}}", sp_unit.FormatLabel),
                              m_rf_channel.ConvertSoundPathToUnit(thickness_user, sp_unit), sp_unit.Label);
                    // The marker's X is the band-peak frequency in MHz on the spectrum plot's
                    // axis.
                    m_cursor_thickness.XPosition = m_frequency_maximum_amplitude_filter_window;
                    if (!m_cursor_thickness.Visible) {
                        m_cursor_thickness.Visible = true;
                    }
                } else {
                    if (m_cursor_thickness.Visible) {
                        m_cursor_thickness.Visible = false;
                    }
                    ThicknessTextBox.Text = "";
                }
                // Visible is only assigned when it changes, so drawing a frame does not trigger a
                // redundant property change.
                if (m_signals[0].Plot.Visible == false) {
                    m_signals[0].Plot.Visible = true;
                }

                // Replaces the plot data with the (possibly normalised) magnitudes against
                // frequency in MHz.
                m_signals[0].Plot.PlotXY(x_axis_data, magnitudes);
                // Optional spectrum of the magnitude spectrum. The bin spacing m_df acts as the
                // sample interval, so resonance spacing shows up as a peak.
                if (m_resonance_detector) {
                    Measurements.AmplitudePhaseSpectrum(magnitudes, false, 1.0 / m_df, out double[] magnitudes_sp, out double[] phases_sp, out double df_sp);
                    double df_sp_updated = df_sp / 10000;
                    // Drawn from X 0 with a step of df_sp_updated per sample.
                    ResonanceDetectorPlot.PlotY(magnitudes_sp, 0, magnitudes_sp.Length, 0, df_sp_updated);
                }


                // Refines the band peak: takes up to 7 bins centred on it (N/2 = 3 on each side,
                // fewer at the array edges), fits a cubic spline and samples it 16 times per bin.
                if (imax_fitler != -1) {
                    // These are aliases of the arrays just plotted, not copies, so the window uses
                    // the normalised magnitudes when normalisation is on.
                    double[] fft_values = magnitudes;
                    double[] df_values = x_axis_data;
                    // With integer division N/2 is 3. A peak at bin 40 gives bins 37..43, N_signal
                    // 7 and 96 interpolated points.
                    int N = 7; //Number of points before the peak amplitude and after it.
                    int ipeak_inf = imax_fitler - N/2;
                    int ipeak_sup = imax_fitler + N/2;
                    if (ipeak_inf < 0) {
                        ipeak_inf = 0;
                    }
                    // The window is clipped at the top end in the same way as at the bottom.
                    if (ipeak_sup >= fft_values.Length) {
                        ipeak_sup = fft_values.Length - 1;
                    }
                    // Near the start of the array the window shrinks. A peak at bin 1 gives bins
                    // 0..4, so N_signal = 5 and 64 interpolated points.
                    int N_signal = ipeak_sup - ipeak_inf + 1;
                    //Graphics
                    double[] fft_partial_values = new double[N_signal];
                    double[] df_partial_values = new double[N_signal];
                    // 16 * (N_signal - 1) points run from the first bin up to one step short of
                    // the last bin. If the peak is the only bin (N_signal 1) these arrays are
                    // empty and df below divides by zero.
                    double[] interpolate_values = new double[16 * (N_signal-1)];
                    double[] interpolate_xaxis_values = new double[16 * (N_signal-1)];
                    // Spacing of the original bins in MHz, taken from the clipped ends.
                    double df = (df_values[ipeak_sup] - df_values[ipeak_inf]) / (N_signal - 1);
                    // Copies N_signal bins and their frequencies starting at the clipped lower
                    // index, for the spline and for OriginalPlot.
                    Array.Copy(fft_values, ipeak_inf, fft_partial_values, 0, N_signal);
                    Array.Copy(df_values, ipeak_inf, df_partial_values, 0, N_signal);
                    // The X range spans exactly the clipped bins. The Y range is fixed to 0..1
                    // whether or not normalisation is on.
                    OriginalPlot.XAxis.Range = new NationalInstruments.UI.Range(df_values[ipeak_inf], df_values[ipeak_sup]);
                    OriginalPlot.YAxis.Range = new NationalInstruments.UI.Range(0, 1);
                    // Starting at the first bin's frequency with a step of one bin spacing places
                    // every cross at its true frequency.
                    OriginalPlot.PlotY(fft_partial_values, df_values[ipeak_inf], df);

                    // The two 1e30 arguments are the boundary derivative values handed to the
                    // spline fit.
                    double[] SplineInterpolant = CurveFit.SplineInterpolant(df_partial_values, fft_partial_values, 1e30, 1e30);
                    // From here df is the interpolation step, one sixteenth of the bin spacing.
                    df = df / 16;
                    // Sampling starts at the first bin of the window. For 7 bins, the 96 samples
                    // stop one sixteenth of a bin short of the last bin.
                    double x = df_values[ipeak_inf];
                    double max_value = Double.MinValue;
                    double max_value_x = 0;
                    // The maximum is taken from the sampled spline values. max_value_x is recorded
                    // before x advances, so it is the X of that sample.
                    for (int i = 0; i < interpolate_xaxis_values.Length; i++) {
                        interpolate_xaxis_values[i]= x;
                        interpolate_values[i] = CurveFit.SplineInterpolation(df_partial_values, fft_partial_values, SplineInterpolant, x);
                        x += df;
                        if (interpolate_values[i] > max_value) {
                            max_value = interpolate_values[i];
                            max_value_x = interpolate_xaxis_values[i];
                        }
                    }
                    // InterpolatePlot starts at the same X as OriginalPlot and uses the finer
                    // step, so the two curves overlay on one axis.
                    InterpolatePlot.PlotY(interpolate_values, df_values[ipeak_inf], df);
                    // Moving the cursor in code raises the graph's AfterMoveCursor, which
                    // refreshes the interpolated thickness text box.
                    InterpolateCursor.XPosition = max_value_x;
                }
            }
        }

        /// <summary>
        /// Copies the acquired frame into reusable private buffers. Arrays are reallocated only
        /// when a length changes, so a steady frame size allocates nothing. Buffers beyond the
        /// incoming count are left as they are and never shrink.
        /// </summary>
        private void CopySignals(List<double[]> signals_rf, List<double[]> signals_sp, List<uint> valid_values) {
            // Signals
            if (m_signals_amp == null) {
                m_signals_amp = new List<double[]>();
            }
            if (m_signals_sp == null) {
                m_signals_sp = new List<double[]>();
            }
            // Capacity is raised to the incoming list's Capacity, not its Count, and is never
            // lowered.
            if (m_signals_amp.Capacity < signals_rf.Capacity) {
                m_signals_amp.Capacity = signals_rf.Capacity;
            }
            if (m_signals_sp.Capacity < signals_sp.Capacity) {
                m_signals_sp.Capacity = signals_sp.Capacity;
            }
            // New slots are added only for indices beyond the current count, each sized to the
            // incoming array.
            for (int i = m_signals_amp.Count; i < signals_rf.Count; i++) {
                m_signals_amp.Add(new double[signals_rf[i].Length]);
            }
            for (int i = m_signals_sp.Count; i < signals_sp.Count; i++) {
                m_signals_sp.Add(new double[signals_sp[i].Length]);
            }
            // An array is reallocated only when its length changes. Otherwise the values are
            // copied into the existing array.
            for (int i = 0; i < signals_rf.Count; i++) {
                if (m_signals_amp[i].Length != signals_rf[i].Length) {
                    m_signals_amp[i] = new double[signals_rf[i].Length];
                }
                signals_rf[i].CopyTo(m_signals_amp[i], 0);
            }
            for (int i = 0; i < signals_sp.Count; i++) {
                if (m_signals_sp[i].Length != signals_sp[i].Length) {
                    m_signals_sp[i] = new double[signals_sp[i].Length];
                }
                signals_sp[i].CopyTo(m_signals_sp[i], 0);
            }
            // Valid values
            if (m_valid_values == null) {
                m_valid_values = new List<uint>();
            }
            // Capacity grows only, so repeated frames of equal size do not reallocate.
            if (m_valid_values.Capacity < valid_values.Count) {
                m_valid_values.Capacity = valid_values.Count;
            }
            // New slots are padded with 0 and then overwritten by the copy loop below.
            for (int i = m_valid_values.Count; i < valid_values.Count; i++) {
                m_valid_values.Add(0);
            }
            for (int i = 0; i < valid_values.Count; i++) {
                m_valid_values[i] = valid_values[i];
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke and has no body.
        /// </summary>
        void OnConnected(object sender, EventArgs e) {
        }

        void OnDisconnected(object sender, EventArgs e) {
        }

        protected override void Dispose(bool disposing) {
            // Disposing the container also disposes the ToolTip that was registered with it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only changes to the bound channel matter. Every listed change refreshes the axes and the
        /// filter-window readout; any other change is ignored.
        /// </summary>
        private void OnElectronicSystemActivePhisicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs e) {
            if (e.Channel != m_physical_channel) return;

            // All six listed changes fall through to one block.
            switch (e.Changed) {
                case ivPhysicalChannel.Changes.ACQ_MODE:
                case ivPhysicalChannel.Changes.PULSE_DELAY:
                case ivPhysicalChannel.Changes.SOUND_PATH_OFFSET:

                case ivPhysicalChannel.Changes.SOUND_PATH_UNIT:
                case ivPhysicalChannel.Changes.AMPLITUDE_UNIT:

                case ivPhysicalChannel.Changes.GROUP_COMPUTE: {
                        RefreshAxis();
                        DrawFilterWindow();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the filter window back to the text boxes, converting sample indices to sound path
        /// in the user unit and frequencies to thickness tooltips. It then places the band
        /// annotation.
        /// </summary>
        private void DrawFilterWindow() {
            // FFTFilterWindow is checked as well, because every line below reads it.
            if ((m_physical_channel == null) || (m_rf_channel == null) || (m_rf_channel.FFTFilterWindow == null)) {
                return;
            }
            mutUnit unit = m_physical_channel.SoundPathUnit;
            // The stored start index is relative to the first acquired sample, so
            // CalFirstSampleAcquisition is added back before converting.
            double _sp = m_rf_channel.SampleToSoundPath(m_rf_channel.CalFirstSampleAcquisition + m_rf_channel.FFTFilterWindow.StartSignal);
            // The sound path is shown with two decimals in the current unit, next to its unit
            // label.
            string str = ivCultureHelper.DoubleToString(m_rf_channel.ConvertSoundPathToUnit(_sp, unit), 2);
            StartSignalTextBox.Text = str;
            UnitsStartLabel.Text = unit.Label;
            _sp = m_rf_channel.SampleToSoundPath(m_rf_channel.CalFirstSampleAcquisition + m_rf_channel.FFTFilterWindow.EndSignal);
            str = ivCultureHelper.DoubleToString(m_rf_channel.ConvertSoundPathToUnit(_sp, unit), 2);
            EndSignalTextBox.Text = str;
            UnitsEndLabel.Text = unit.Label;
            // The frequency bounds are shown in MHz with two decimals.
            LowerFrequencyTextBox.Text = ivCultureHelper.DoubleToString(m_rf_channel.FFTFilterWindow.StartFreq,2);
            UpperFrequencyTextBox.Text = ivCultureHelper.DoubleToString(m_rf_channel.FFTFilterWindow.EndFreq,2);
            // The lower frequency maps to the larger thickness. At 1 MHz with a speed of 5920 per
            // second this gives 0.00296 in base units.
            double start_thickness = (m_rf_channel.MaterialSoundSpeed / 2) / ((double)m_rf_channel.FFTFilterWindow.StartFreq * 1000000);
            ToolTip.SetToolTip(LowerFrequencyTextBox, ivCultureHelper.DoubleToString(string.Format("{{0:{0}}} {{1}}", unit.FormatLabel), m_rf_channel.ConvertSoundPathToUnit(start_thickness, unit), unit.Label));
            // The upper frequency gives the smaller thickness. At 30 MHz with a speed of 5920 per
            // second, this gives about 0.0000987 in base units.
            double end_thickness = (m_rf_channel.MaterialSoundSpeed / 2) / ((double)m_rf_channel.FFTFilterWindow.EndFreq * 1000000);
            ToolTip.SetToolTip(UpperFrequencyTextBox, ivCultureHelper.DoubleToString(string.Format("{{0:{0}}} {{1}}", unit.FormatLabel), m_rf_channel.ConvertSoundPathToUnit(end_thickness, unit), unit.Label));

            // If the library rejects the range, the band filter is disabled and hidden instead of
            // the exception reaching the key handler.
            try {
                m_filter_window.XRange = new NationalInstruments.UI.Range(m_rf_channel.FFTFilterWindow.StartFreq, m_rf_channel.FFTFilterWindow.EndFreq);
                m_filter_window.YRange = new NationalInstruments.UI.Range(0, 1);
                if (m_filter_window.Visible == false) {
                    m_filter_window.Visible = true;
                }
                // Every successful placement sets Enable to true. This includes the calls from the
                // key handlers' finally blocks.
                m_rf_channel.FFTFilterWindow.Enable = true;
            } catch {
                m_rf_channel.FFTFilterWindow.Enable = false;
                if (m_filter_window.Visible == true) {
                    m_filter_window.Visible = false;
                }
            }
        }

        /// <summary>
        /// Calls nest. Each LockUpdate needs a matching UnlockUpdate before the graph repaints.
        /// </summary>
        public void LockUpdate() {
            // Only the outermost lock suspends the graph, so nested callers such as AddPlot inside
            // the constructor do not stack BeginUpdate calls.
            if (m_lock_update == 0) {
                FFT.BeginUpdate();
            }
            m_lock_update++;
        }

        public void UnlockUpdate() {
            m_lock_update--;
            // Extra unlocks are clamped at zero, and each of them causes another EndUpdate and
            // Refresh.
            if (m_lock_update < 0) {
                m_lock_update = 0;
            }
            if (m_lock_update == 0) {
                FFT.EndUpdate();
                // Refresh repaints the whole control once, after the graph updates resume.
                Refresh();
            }
        }

        /// <summary>
        /// Builds one plot with its distance and position annotations and two cursors, all on the
        /// shared axes. Everything starts hidden and is appended to m_signals, so the first call
        /// becomes index 0.
        /// </summary>
        private void AddPlot(PlotEntry plot, Color LineColor) {
            // The lock keeps the graph from repainting while the plot, annotations and cursors are
            // added one by one.
            LockUpdate();
            if (m_signals == null) {
                m_signals = new List<PlotEntry>();
            }
            plot.Plot = new ScatterPlot();
            // Scaling is disabled on every new plot, so only the plot that is explicitly allowed
            // later can rescale an axis.
            plot.Plot.ProcessSpecialValues = false;
            plot.Plot.CanScaleXAxis = false;
            plot.Plot.CanScaleYAxis = false;
            plot.Plot.LineColor = LineColor;
            plot.Plot.PointColor = Color.Red;
            plot.Plot.PointStyle = PointStyle.None;

            // All plots share the styled axes captured in InitializeGraphics, so that method must
            // run before AddPlot.
            plot.Plot.XAxis = m_xAxis;
            plot.Plot.YAxis = m_yAxis;
            FFT.Plots.Add(plot.Plot);

            // Create amplitude annotation
            plot.CursorDistance = new XYRangeAnnotation();
            plot.CursorDistance.CaptionForeColor = LineColor;
            plot.CursorDistance.ArrowColor = LineColor;
            plot.CursorDistance.ArrowHeadStyle = ArrowStyle.None;
            plot.CursorDistance.ArrowLineStyle = LineStyle.None;
            plot.CursorDistance.RangeZOrder = AnnotationZOrder.BelowPlot;
            plot.CursorDistance.RangeFillStyle = FillStyle.None;
            plot.CursorDistance.RangeLineColor = LineColor;
            plot.CursorDistance.ToolTipMode = AnnotationToolTipMode.AsCaption;
            plot.CursorDistance.InteractionMode = AnnotationInteractionMode.None;
            plot.CursorDistance.CaptionAlignment = new AnnotationCaptionAlignment(BoundsAlignment.BottomLeft, 0, 0);
            plot.CursorDistance.Visible = false;
            FFT.Annotations.Add(plot.CursorDistance);

            // Create position annotation
            plot.CursorPosition = new XYPointAnnotation();
            plot.CursorPosition.CaptionForeColor = LineColor;
            plot.CursorPosition.ArrowColor = LineColor;
            plot.CursorPosition.ArrowHeadStyle = ArrowStyle.EmptyTriangle;
            plot.CursorPosition.ShapeZOrder = AnnotationZOrder.BelowScale;
            plot.CursorPosition.ShapeStyle = ShapeStyle.Oval;
            plot.CursorPosition.ShapeFillStyle = FillStyle.None;
            plot.CursorPosition.ShapeLineColor = LineColor;
            plot.CursorPosition.ToolTipMode = AnnotationToolTipMode.AsCaption;
            plot.CursorPosition.InteractionMode = AnnotationInteractionMode.None;
            plot.CursorPosition.ShapeSize = new System.Drawing.Size(10, 10);
            plot.CursorPosition.CaptionAlignment = new AnnotationCaptionAlignment(BoundsAlignment.BottomLeft, 0, 0);
            plot.CursorPosition.Visible = false;
            FFT.Annotations.Add(plot.CursorPosition);

            // Create a cursor beams
            plot.CursorBeam1 = new XYCursor();
            // Red and orange match the C1 and C2 labels and text boxes in the readout row.
            plot.CursorBeam1.Color = Color.Red;
            plot.CursorBeam1.Plot = plot.Plot;
            plot.CursorBeam1.HorizontalCrosshairMode = CursorCrosshairMode.Full;
            plot.CursorBeam1.VerticalCrosshairMode = CursorCrosshairMode.Full;
            plot.CursorBeam1.LabelVisible = true;
            plot.CursorBeam1.LabelForeColor = LineColor;
            plot.CursorBeam1.Visible = false;
            FFT.Cursors.Add(plot.CursorBeam1);

            plot.CursorBeam2 = new XYCursor();
            plot.CursorBeam2.Color = Color.Orange;
            plot.CursorBeam2.Plot = plot.Plot;
            plot.CursorBeam2.HorizontalCrosshairMode = CursorCrosshairMode.Full;
            plot.CursorBeam2.VerticalCrosshairMode = CursorCrosshairMode.Full;
            plot.CursorBeam2.LabelVisible = true;
            plot.CursorBeam2.LabelForeColor = LineColor;
            plot.CursorBeam2.Visible = false;
            FFT.Cursors.Add(plot.CursorBeam2);

            // The entry is appended only after it is fully built, so its index is its creation
            // order.
            m_signals.Add(plot);
            UnlockUpdate();
        }

        /// <summary>
        /// Shows frequency, thickness and amplitude for both cursors and their difference.
        /// </summary>
        private void RefreshMeasuresCursors()
        {
            // m_signals[0] always exists after construction, so only the channel binding needs a
            // check here.
            if (m_rf_channel == null)
            {
                return;
            }
            // Uses m_physical_channel without a check; it is set together with m_rf_channel.
            mutUnit amp_unit = m_physical_channel.AmplitudeUnit;
            mutUnit sp_unit = m_physical_channel.SoundPathUnit;

            XYCursor c1 = m_signals[0].CursorBeam1;
            XYCursor c2 = m_signals[0].CursorBeam2;

            // Cursor Y is formatted with the "dB" suffix and one decimal, whatever the amplitude
            // unit is.
            string str_amp = ivCultureHelper.DoubleToString(
                                "{0:F1} dB", c1.YPosition);
            string str_fre = ivCultureHelper.DoubleToString(
                                "{0:F1} MHz", c1.XPosition);

            // Pulse-echo and pitch-catch travel twice through the material, so the speed is
            // halved. Other techniques use the full speed.
            double factor = m_rf_channel.MaterialSoundSpeed;
            // For example, with a speed of 5920 per second and a technique that is not halved, a
            // cursor at 4 MHz gives 5920 / 4e6 = 0.00148 in base units.
            switch (m_rf_channel.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                case ivACQChannel.CALIBRATION_TECHNIQUE.TWO_CRYSTAL_PITCH_CATCH:
                    // The float literal 2.0f is widened to double before the division.
                    factor /= 2.0f;
                    break;
            }
            // Cursor X is in MHz. A cursor at 0 MHz gives an infinite thickness.
            double val1_user = factor / (c1.XPosition * 1000000);
            string str1 = ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}} {{1}}", sp_unit.FormatLabel),
                              m_rf_channel.ConvertSoundPathToUnit(val1_user, sp_unit),
                              sp_unit.Label);
            // Each readout shows frequency, thickness and amplitude, separated by spaces.
            TextBoxCursor1.Text = str_fre + " " + str1 + " " + str_amp;

            str_amp = ivCultureHelper.DoubleToString(
                                "{0:F1} dB", c2.YPosition);
            str_fre = ivCultureHelper.DoubleToString(
                                "{0:F1} MHz", c2.XPosition);
            double val2_user = factor / (c2.XPosition * 1000000);
            str1 = ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}} {{1}}", sp_unit.FormatLabel),
                              m_rf_channel.ConvertSoundPathToUnit(val2_user, sp_unit),
                              sp_unit.Label);
            TextBoxCursor2.Text = str_fre + " " + str1 + " " + str_amp;

            // The amplitude difference is signed, cursor 1 minus cursor 2.
            string str_amp_d = ivCultureHelper.DoubleToString(
                                "{0:F1} dB", c1.YPosition - c2.YPosition);
            string str_fre_d = ivCultureHelper.DoubleToString(
                                "{0:F1} MHz", Math.Abs(c1.XPosition - c2.XPosition));
            // The thickness difference is cursor 2 minus cursor 1, while the frequency difference
            // is absolute, so this value can be negative.
            str1 = ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}} {{1}}", sp_unit.FormatLabel),
                              m_rf_channel.ConvertSoundPathToUnit(val2_user - val1_user, sp_unit),
                              sp_unit.Label);
            TextBoxCursorDifference.Text = str_fre_d + " " + str1 + " " + str_amp_d;
        }

        /// <summary>
        /// Freezing stops UpdateLastFrame and RefreshSignal from changing the plots. Cyan lines
        /// mark the frozen state.
        /// </summary>
        private void OnFreezeSignal(object sender, EventArgs e)
        {
            if (FreezeSignalButton.Checked)
            {
                m_freeze_signal = true;
                // InterpolatePlot keeps its colour. Only the spectrum, resonance and original-bin
                // plots turn cyan.
                m_signals[0].Plot.LineColor = Color.Cyan;
                ResonanceDetectorPlot.LineColor = Color.Cyan;
                OriginalPlot.LineColor = Color.Cyan;
            }
            else
            {
                m_freeze_signal = false;
                m_signals[0].Plot.LineColor = Color.Lime;
                ResonanceDetectorPlot.LineColor = Color.Lime;
                OriginalPlot.LineColor = Color.Lime;
            }
        }

        #region Graph operations
        /// <summary>
        /// Zooms by 10% per wheel notch inside one update lock, so the graph repaints once.
        /// </summary>
        private void OnPlotAreaMouseWheel(object sender, MouseEventArgs e) {
            LockUpdate();
            // A positive wheel delta zooms by 1.1 around the pointer. Any other delta, including
            // zero, zooms by 0.9.
            if (e.Delta > 0) {
                FFT.ZoomAroundPoint(1.1f );
            } else {
                FFT.ZoomAroundPoint(0.9f);
            }            
            UnlockUpdate();
        }
        #endregion

        public ivAcquisitionSystem ElectronicSystem
        {
            // Returns the system that the setter stored.
            get { return m_electronic_system; }
            // Setting null unsubscribes every handler. A non-null value is cast to ivF1, so
            // other ivAcquisitionSystem types throw InvalidCastException.
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        // Every handler attached below is removed here, so a cleared panel
                        // receives no further events.
                        m_electronic_system.AfterProgram -= OnElectronicSystemProgrammed;
                        m_electronic_system.Connected -= OnElectronicSystemConnected;
                        m_electronic_system.Disconnected -= OnElectronicSystemDisconnected;
                        m_electronic_system.StartedAcquisition -= OnElectronicSystemStartedAcquisition;
                        m_electronic_system.StopedAcquisition -= OnElectronicSystemStoppedAcquisition;
                        m_electronic_system.PhysicalChannelsCreated -= OnPhisicalChannelsCreated;
                        m_electronic_system.ActivePhysicalChannelChanged -= OnActivePhisicalChannelChanged;
                        m_electronic_system.ActivePhysicalChannelPropertiesChanged -= this.OnElectronicSystemActivePhisicalChannelPropertiesChanged;
                        m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange -= this.OnElectronicSystemActivePhisicalChannelPropertiesChanged;
                    }
                    m_electronic_system = null;
                    return;
                }
                // Assigning a second system without clearing first leaves the handlers subscribed
                // on the old one.
                m_electronic_system = (ivF1)value;
                m_electronic_system.AfterProgram += OnElectronicSystemProgrammed;
                m_electronic_system.Connected += OnElectronicSystemConnected;
                m_electronic_system.Disconnected += OnElectronicSystemDisconnected;
                m_electronic_system.StartedAcquisition += OnElectronicSystemStartedAcquisition;
                m_electronic_system.StopedAcquisition += OnElectronicSystemStoppedAcquisition;
                m_electronic_system.PhysicalChannelsCreated += OnPhisicalChannelsCreated;
                m_electronic_system.ActivePhysicalChannelChanged += OnActivePhisicalChannelChanged;
                m_electronic_system.ActivePhysicalChannelPropertiesChanged += this.OnElectronicSystemActivePhisicalChannelPropertiesChanged;
                // The same properties handler is attached to both the system event and the
                // acquisition manager's event.
                m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange += this.OnElectronicSystemActivePhisicalChannelPropertiesChanged;
            }
        }

        /// <summary>
        /// On Enter, converts the typed sound path to a sample index relative to the first acquired
        /// sample and stores it as the window start. DrawFilterWindow runs in finally so the boxes
        /// always show the stored values. An unparsable number is ignored and the stored values are
        /// redrawn.
        /// </summary>
        private void StartSignalTextBox_KeyDown(object sender, KeyEventArgs e) {
            // m_physical_channel is used below without a check, because it is set together with
            // m_rf_channel.
            if ((m_rf_channel == null) || (m_rf_channel.FFTFilterWindow == null)) {
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                mutUnit sp_unit = m_physical_channel.SoundPathUnit;
                try
                {
                    // The text is parsed with the current culture. A FormatException leaves the
                    // stored start unchanged, and finally then redraws the stored values.
                    double _value = Convert.ToDouble(StartSignalTextBox.Text);
                    // The conversion runs from the user unit to base sound path, then to a sample
                    // index, then subtracts the first acquired sample. For example, sample 300
                    // with a first sample of 100 is stored as 200.
                    m_rf_channel.FFTFilterWindow.StartSignal = m_rf_channel.SoundPathToSample(m_rf_channel.ConvertSoundPathToBase(_value, sp_unit)) - m_rf_channel.CalFirstSampleAcquisition;
                    double start = m_rf_channel.FFTFilterWindow.StartSignal;
                    double end = m_rf_channel.FFTFilterWindow.EndSignal;
                    // start and end are copies taken before clamping. A negative start is set to
                    // 0, but the check below still uses the unclamped value.
                    if (start < 0)
                    {
                        m_rf_channel.FFTFilterWindow.StartSignal = 0;
                    }
                    // A start at or past the end is set to one sample before the end, but not
                    // below 0.
                    if (start >= end)
                    {
                        // For example, with end 50, a typed start of 80 becomes 49.
                        end--;
                        if (end < 0)
                        {
                            end = 0;
                        }
                        m_rf_channel.FFTFilterWindow.StartSignal = end;
                    }
                    // A zero-width window turns off the band filter.
                    if (m_rf_channel.FFTFilterWindow.StartSignal >= m_rf_channel.FFTFilterWindow.EndSignal)
                    {
                        // The handler sets Enable to false here, and DrawFilterWindow then runs in
                        // finally.
                        m_rf_channel.FFTFilterWindow.Enable = false;
                    }
                }
                catch (FormatException)
                {
                }
                finally
                {
                    DrawFilterWindow();
                }
            }
        }


        /// <summary>
        /// Same conversion for the window end. If the end falls before the start, the start moves
        /// forward by one sample, capped at NSamples-1, and the end is clamped to the last sample.
        /// </summary>
        private void EndSignalTextBox_KeyDown(object sender, KeyEventArgs e) {
            if ((m_rf_channel == null) || (m_rf_channel.FFTFilterWindow == null)) {
                return;
            }
            if (e.KeyCode == Keys.Return) {
                mutUnit sp_unit = m_physical_channel.SoundPathUnit;
                try {
                    double _value = Convert.ToDouble(EndSignalTextBox.Text);
                    // The same chain as for the start, so the stored end is also relative to the
                    // first acquired sample.
                    m_rf_channel.FFTFilterWindow.EndSignal = m_rf_channel.SoundPathToSample(m_rf_channel.ConvertSoundPathToBase(_value, sp_unit)) - m_rf_channel.CalFirstSampleAcquisition;
                    double end = m_rf_channel.FFTFilterWindow.EndSignal;
                    double start = m_rf_channel.FFTFilterWindow.StartSignal;
                    // For example, with start 200, a typed end of 150 moves the start to 201. The
                    // start is still past the end, so the check below sets Enable to false.
                    if (end < start) {
                        start++;
                        if (start >= m_rf_channel.NSamples) {
                            start = m_rf_channel.NSamples - 1;
                        }
                        m_rf_channel.FFTFilterWindow.StartSignal = start;
                    }
                    // This compares the unclamped end read above with NSamples.
                    if (end >= m_rf_channel.NSamples)
                    {
                        m_rf_channel.FFTFilterWindow.EndSignal = m_rf_channel.NSamples-1;
                    }
                    if(m_rf_channel.FFTFilterWindow.StartSignal >= m_rf_channel.FFTFilterWindow.EndSignal)
                    {
                        m_rf_channel.FFTFilterWindow.Enable = false;
                    }
                } catch (FormatException) {
                } finally {
                    DrawFilterWindow();
                }
            }
        }

        /// <summary>
        /// Lower band bound in MHz. A value above the upper bound becomes upper - 1, and anything
        /// below 1 MHz becomes 1. For example, upper 10 and input 12 give 9.
        /// </summary>
        private void LowerFrequencyTextBox_KeyDown(object sender, KeyEventArgs e) {
            if ((m_rf_channel == null) || (m_rf_channel.FFTFilterWindow == null)) {
                return;
            }
            if (e.KeyCode == Keys.Return) {
                try {
                    // The lower bound is clamped after the upper-bound check. With upper 1.5 and
                    // input 3, the result is first 0.5 and then 1.
                    double start = Convert.ToDouble(LowerFrequencyTextBox.Text);
                    if (start > m_rf_channel.FFTFilterWindow.EndFreq) {
                        start = m_rf_channel.FFTFilterWindow.EndFreq - 1;
                    }
                    if (start < 1) {
                        start = 1;
                    }
                    m_rf_channel.FFTFilterWindow.StartFreq = start;
                } catch (FormatException) {
                } finally {
                    DrawFilterWindow();
                }
            }
        }

        /// <summary>
        /// Upper band bound in MHz. A value not above the lower bound becomes lower + 5. For
        /// example, lower 4 and input 3 give 9.
        /// </summary>
        private void UpperFrequencyTextBox_KeyDown(object sender, KeyEventArgs e) {
            if ((m_rf_channel == null) || (m_rf_channel.FFTFilterWindow == null)) {
                return;
            }
            if (e.KeyCode == Keys.Return) {
                try {
                    // Only the lower bound limits the input. No cap against the Nyquist frequency
                    // is applied.
                    double end = Convert.ToDouble(UpperFrequencyTextBox.Text);
                    if (end <= m_rf_channel.FFTFilterWindow.StartFreq) {
                        end = m_rf_channel.FFTFilterWindow.StartFreq + 5;
                    }
                    m_rf_channel.FFTFilterWindow.EndFreq = end;

                } catch (FormatException) {
                } finally {
                    DrawFilterWindow();
                }
            }
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e) {

        }

        private void dBCheckBox_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Converts the interpolated peak frequency into thickness, using the same
        /// technique-dependent halving as the measuring cursors.
        /// </summary>
        private void InterpolatorGraph_AfterMoveCursor(object sender, AfterMoveXYCursorEventArgs e)
        {
            // FFTFilterWindow is checked as well, although only the unit, speed and technique are
            // read below.
            if ((m_physical_channel == null) || (m_rf_channel == null) || (m_rf_channel.FFTFilterWindow == null))
            {
                return;
            }
            mutUnit sp_unit = m_physical_channel.SoundPathUnit;

            double factor = m_rf_channel.MaterialSoundSpeed;
            switch (m_rf_channel.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                case ivACQChannel.CALIBRATION_TECHNIQUE.TWO_CRYSTAL_PITCH_CATCH:
                    factor /= 2.0f;
                    break;
            }
            // The X position of InterpolateCursor is in MHz, so it is scaled to Hz before the
            // division.
            double thickness_value = factor / (InterpolateCursor.XPosition * 1000000);
            string thickness_string = ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}} {{1}}", sp_unit.FormatLabel),
                              m_rf_channel.ConvertSoundPathToUnit(thickness_value, sp_unit),
                              sp_unit.Label);
            InterpolatedThicknessTextBox.Text = thickness_string;
        }

        private void WidthTextBox_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// The flag controls both computing the second spectrum in RefreshSignal and showing its
        /// plot.
        /// </summary>
        private void CheckBoxPeakDetetctor_Click(object sender, EventArgs e)
        {
            // The check box state is read on Click. The flag affects the next RefreshSignal, not
            // the plot already drawn.
            m_resonance_detector = CheckBoxPeakDetetctor.Checked;
            ResonanceDetectorPlot.Visible = m_resonance_detector;
        }

        void FillComboBoxesWindows() {
            // The list is cleared first, so refilling never duplicates names.
            WindowComboBox.Items.Clear();

            foreach (string name in Enum.GetNames(typeof(ScaledWindowType))) {
                WindowComboBox.Items.Add(name);
            }
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
            // constructor builds m_windowing itself.
            WindowComboBox.SelectedIndex = 0;

        }

        /// <summary>
        /// Relies on the combo box holding the enum names in Enum.GetNames order, as
        /// FillComboBoxesWindows adds them. Names and values are then matched by position. No
        /// selection, or an unmatched name, falls back to Rectangular.
        /// </summary>
        ScaledWindowType GetSelectedWindowType() {
            string selected = WindowComboBox.SelectedItem as string;

            if (selected == null) {
                return ScaledWindowType.Rectangular;
            }

            // The loop runs over the combo items but compares against the enum name array at the
            // same index.
            for (int i = 0; i < WindowComboBox.Items.Count; i++) {
                if (selected == Enum.GetNames(typeof(ScaledWindowType))[i]) {
                    // The cast to int[] holds only while the enum's underlying type is int.
                    return (ScaledWindowType)((int[])Enum.GetValues(typeof(ScaledWindowType)))[i];
                }
            }
            return ScaledWindowType.Rectangular; ;
        }

        /// <summary>
        /// Creates a fresh window object for the selected type and records that type in
        /// m_scaled_window.
        /// </summary>
        ScaledWindow GetSelectedWindow() {
            m_scaled_window = GetSelectedWindowType();
            switch (m_scaled_window) {
                case ScaledWindowType.Blackman:
                    // Each case creates a new window object from the library factory.
                    return ScaledWindow.CreateBlackmanWindow();
                case ScaledWindowType.BlackmanHarris:
                    return ScaledWindow.CreateBlackmanHarrisWindow();
                case ScaledWindowType.BlackmanHarris4Term:
                    return ScaledWindow.CreateBlackmanHarris4TermWindow();
                case ScaledWindowType.BlackmanHarris7Term:
                    return ScaledWindow.CreateBlackmanHarris7TermWindow();
                case ScaledWindowType.BlackmanNuttall:
                    return ScaledWindow.CreateBlackmanNuttallWindow();
                case ScaledWindowType.DolphChebyshev:
                    return ScaledWindow.CreateDolphChebyshevWindow();
                case ScaledWindowType.ExactBlackman:
                    return ScaledWindow.CreateExactBlackmanWindow();
                case ScaledWindowType.FlatTop:
                    return ScaledWindow.CreateFlatTopWindow();
                case ScaledWindowType.Gaussian:
                    return ScaledWindow.CreateGaussianWindow();
                case ScaledWindowType.Hamming:
                    return ScaledWindow.CreateHammingWindow();
                case ScaledWindowType.Hanning:
                    return ScaledWindow.CreateHanningWindow();
                case ScaledWindowType.Kaiser:
                    return ScaledWindow.CreateKaiserWindow();
                case ScaledWindowType.LowSideLobe:
                    return ScaledWindow.CreateLowSideLobeWindow();
                case ScaledWindowType.Rectangular:
                    return ScaledWindow.CreateRectangularWindow();
                case ScaledWindowType.Triangle:
                    return ScaledWindow.CreateTriangleWindow();
                // Any type without its own case falls back to a rectangular window.
                default:
                    return ScaledWindow.CreateRectangularWindow();

            }
        }

        private void WindowComboBox_SelectionChangeCommitted(object sender, EventArgs e) {
            // The window is rebuilt on every user selection, but it is only applied while
            // m_enable_window is set.
            m_windowing = GetSelectedWindow();
        }

        private void NormalizeAmpCheckBox_Click(object sender, EventArgs e) {
            m_normalize_amplitude = NormalizeAmpCheckBox.Checked;
            // Only the axis modes change here. The magnitudes are normalised or left raw from the
            // next RefreshSignal on.
            RefreshAxis();
        }

        /// <summary>
        /// The window is rebuilt when enabled, so a combo change made while it was disabled takes
        /// effect now.
        /// </summary>
        private void EnableWindowCheckBox_Click(object sender, EventArgs e) {
            m_enable_window = EnableWindowCheckBox.Checked;
            // When the box is unchecked the existing window object is kept, but it is no longer
            // applied.
            if (m_enable_window)
                m_windowing = GetSelectedWindow();
        }

        private void m_tool_strip_container_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows a thickness computed from the cursor's X position on the resonance graph.
        /// </summary>
        private void ResonanceDetectorGraph_AfterMoveCursor(object sender, AfterMoveXYCursorEventArgs e) {
            if ((m_physical_channel == null) || (m_rf_channel == null))
            {
                return;
            }
            mutUnit sp_unit = m_physical_channel.SoundPathUnit;
            // Always uses half the sound speed, whatever the calibration technique. The cursor X
            // is treated as MHz.
            double thickness_user = ((m_rf_channel.MaterialSoundSpeed/2)  / ((double)(e.XPosition*1000000)));
            // Formatted with the sound-path unit's FormatLabel and Label, like the other thickness
            // readouts.
            ResonanceDetectorThicknessTextBox.Text = ivCultureHelper.DoubleToString(string.Format("{{0:{0}}} {{1}}", sp_unit.FormatLabel),
                        m_rf_channel.ConvertSoundPathToUnit(thickness_user, sp_unit), sp_unit.Label);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a four-row layout: the filter-window group, the resonance-detector group, a split
        /// container with the FFT graph beside the interpolation and resonance tabs, and the cursor
        /// readout row. It also wires the key, click, wheel and cursor handlers used above, and the
        /// constructor calls it before any code that touches these controls.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.m_tool_strip_container = new System.Windows.Forms.ToolStripContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.InterpolatedThicknessTextBox = new System.Windows.Forms.TextBox();
            this.MaximumTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TextBoxCursorDifference = new System.Windows.Forms.TextBox();
            this.LabelCursorDifference = new System.Windows.Forms.Label();
            this.TextBoxCursor2 = new System.Windows.Forms.TextBox();
            this.LabelCursor2 = new System.Windows.Forms.Label();
            this.TextBoxCursor1 = new System.Windows.Forms.TextBox();
            this.LabelCursor1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NormalizeAmpCheckBox = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.ThicknessTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.UpperFrequencyTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.LowerFrequencyTextBox = new System.Windows.Forms.TextBox();
            this.UnitsEndLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.EndSignalTextBox = new System.Windows.Forms.TextBox();
            this.UnitsStartLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.StartSignalTextBox = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.FFT = new NationalInstruments.UI.WindowsForms.ScatterGraph();
            this.scatterPlot1 = new NationalInstruments.UI.ScatterPlot();
            this.xAxis1 = new NationalInstruments.UI.XAxis();
            this.yAxis1 = new NationalInstruments.UI.YAxis();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.InterpolatorGraph = new NationalInstruments.UI.WindowsForms.WaveformGraph();
            this.InterpolateCursor = new NationalInstruments.UI.XYCursor();
            this.InterpolatePlot = new NationalInstruments.UI.WaveformPlot();
            this.xAxis2 = new NationalInstruments.UI.XAxis();
            this.yAxis2 = new NationalInstruments.UI.YAxis();
            this.OriginalPlot = new NationalInstruments.UI.WaveformPlot();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ResonanceDetectorGraph = new NationalInstruments.UI.WindowsForms.WaveformGraph();
            this.xyCursor1 = new NationalInstruments.UI.XYCursor();
            this.ResonanceDetectorPlot = new NationalInstruments.UI.WaveformPlot();
            this.xAxis3 = new NationalInstruments.UI.XAxis();
            this.yAxis3 = new NationalInstruments.UI.YAxis();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.EnableWindowCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ResonanceDetectorThicknessTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.WindowComboBox = new System.Windows.Forms.ComboBox();
            this.CheckBoxPeakDetetctor = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.FreezeSignalButton = new System.Windows.Forms.ToolStripButton();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.waveformPlot2 = new NationalInstruments.UI.WaveformPlot();
            this.m_tool_strip_container.ContentPanel.SuspendLayout();
            this.m_tool_strip_container.TopToolStripPanel.SuspendLayout();
            this.m_tool_strip_container.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FFT)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InterpolatorGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterpolateCursor)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResonanceDetectorGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tool_strip_container
            // 
            this.m_tool_strip_container.BottomToolStripPanelVisible = false;
            // 
            // m_tool_strip_container.ContentPanel
            // 
            this.m_tool_strip_container.ContentPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_tool_strip_container.ContentPanel.Size = new System.Drawing.Size(1090, 421);
            this.m_tool_strip_container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tool_strip_container.Location = new System.Drawing.Point(0, 0);
            this.m_tool_strip_container.Margin = new System.Windows.Forms.Padding(0);
            this.m_tool_strip_container.Name = "m_tool_strip_container";
            this.m_tool_strip_container.Size = new System.Drawing.Size(1090, 449);
            this.m_tool_strip_container.TabIndex = 0;
            this.m_tool_strip_container.Text = "toolStripContainer1";
            // 
            // m_tool_strip_container.TopToolStripPanel
            // 
            this.m_tool_strip_container.TopToolStripPanel.BackColor = System.Drawing.Color.Black;
            this.m_tool_strip_container.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.m_tool_strip_container.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.Lime;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1090, 421);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.InterpolatedThicknessTextBox);
            this.panel1.Controls.Add(this.MaximumTextBox);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.TextBoxCursorDifference);
            this.panel1.Controls.Add(this.LabelCursorDifference);
            this.panel1.Controls.Add(this.TextBoxCursor2);
            this.panel1.Controls.Add(this.LabelCursor2);
            this.panel1.Controls.Add(this.TextBoxCursor1);
            this.panel1.Controls.Add(this.LabelCursor1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 385);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1090, 36);
            this.panel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Fuchsia;
            this.label1.Location = new System.Drawing.Point(758, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 28;
            this.label1.Text = "Thickness";
            // 
            // InterpolatedThicknessTextBox
            // 
            this.InterpolatedThicknessTextBox.BackColor = System.Drawing.Color.Black;
            this.InterpolatedThicknessTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InterpolatedThicknessTextBox.CausesValidation = false;
            this.InterpolatedThicknessTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.InterpolatedThicknessTextBox.Enabled = false;
            this.InterpolatedThicknessTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InterpolatedThicknessTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.InterpolatedThicknessTextBox.Location = new System.Drawing.Point(820, 7);
            this.InterpolatedThicknessTextBox.Name = "InterpolatedThicknessTextBox";
            this.InterpolatedThicknessTextBox.ReadOnly = true;
            this.InterpolatedThicknessTextBox.Size = new System.Drawing.Size(101, 20);
            this.InterpolatedThicknessTextBox.TabIndex = 29;
            this.InterpolatedThicknessTextBox.TabStop = false;
            this.InterpolatedThicknessTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MaximumTextBox
            // 
            this.MaximumTextBox.BackColor = System.Drawing.Color.Black;
            this.MaximumTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MaximumTextBox.CausesValidation = false;
            this.MaximumTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.MaximumTextBox.Enabled = false;
            this.MaximumTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumTextBox.ForeColor = System.Drawing.Color.Red;
            this.MaximumTextBox.Location = new System.Drawing.Point(652, 7);
            this.MaximumTextBox.Name = "MaximumTextBox";
            this.MaximumTextBox.ReadOnly = true;
            this.MaximumTextBox.Size = new System.Drawing.Size(98, 20);
            this.MaximumTextBox.TabIndex = 11;
            this.MaximumTextBox.TabStop = false;
            this.MaximumTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(595, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Maximum";
            // 
            // TextBoxCursorDifference
            // 
            this.TextBoxCursorDifference.BackColor = System.Drawing.Color.Black;
            this.TextBoxCursorDifference.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCursorDifference.CausesValidation = false;
            this.TextBoxCursorDifference.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextBoxCursorDifference.Enabled = false;
            this.TextBoxCursorDifference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxCursorDifference.ForeColor = System.Drawing.Color.Lime;
            this.TextBoxCursorDifference.Location = new System.Drawing.Point(420, 7);
            this.TextBoxCursorDifference.Name = "TextBoxCursorDifference";
            this.TextBoxCursorDifference.ReadOnly = true;
            this.TextBoxCursorDifference.Size = new System.Drawing.Size(169, 20);
            this.TextBoxCursorDifference.TabIndex = 5;
            this.TextBoxCursorDifference.TabStop = false;
            this.TextBoxCursorDifference.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabelCursorDifference
            // 
            this.LabelCursorDifference.AutoSize = true;
            this.LabelCursorDifference.BackColor = System.Drawing.Color.Black;
            this.LabelCursorDifference.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelCursorDifference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCursorDifference.ForeColor = System.Drawing.Color.Lime;
            this.LabelCursorDifference.Location = new System.Drawing.Point(399, 9);
            this.LabelCursorDifference.Name = "LabelCursorDifference";
            this.LabelCursorDifference.Size = new System.Drawing.Size(15, 13);
            this.LabelCursorDifference.TabIndex = 4;
            this.LabelCursorDifference.Text = "D";
            // 
            // TextBoxCursor2
            // 
            this.TextBoxCursor2.BackColor = System.Drawing.Color.Black;
            this.TextBoxCursor2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCursor2.CausesValidation = false;
            this.TextBoxCursor2.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextBoxCursor2.Enabled = false;
            this.TextBoxCursor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxCursor2.ForeColor = System.Drawing.Color.Orange;
            this.TextBoxCursor2.Location = new System.Drawing.Point(224, 7);
            this.TextBoxCursor2.Name = "TextBoxCursor2";
            this.TextBoxCursor2.ReadOnly = true;
            this.TextBoxCursor2.Size = new System.Drawing.Size(169, 20);
            this.TextBoxCursor2.TabIndex = 3;
            this.TextBoxCursor2.TabStop = false;
            this.TextBoxCursor2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabelCursor2
            // 
            this.LabelCursor2.AutoSize = true;
            this.LabelCursor2.BackColor = System.Drawing.Color.Black;
            this.LabelCursor2.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelCursor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCursor2.ForeColor = System.Drawing.Color.Orange;
            this.LabelCursor2.Location = new System.Drawing.Point(198, 9);
            this.LabelCursor2.Name = "LabelCursor2";
            this.LabelCursor2.Size = new System.Drawing.Size(20, 13);
            this.LabelCursor2.TabIndex = 2;
            this.LabelCursor2.Text = "C2";
            // 
            // TextBoxCursor1
            // 
            this.TextBoxCursor1.BackColor = System.Drawing.Color.Black;
            this.TextBoxCursor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCursor1.CausesValidation = false;
            this.TextBoxCursor1.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextBoxCursor1.Enabled = false;
            this.TextBoxCursor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxCursor1.ForeColor = System.Drawing.Color.Red;
            this.TextBoxCursor1.Location = new System.Drawing.Point(23, 7);
            this.TextBoxCursor1.Name = "TextBoxCursor1";
            this.TextBoxCursor1.ReadOnly = true;
            this.TextBoxCursor1.Size = new System.Drawing.Size(169, 20);
            this.TextBoxCursor1.TabIndex = 1;
            this.TextBoxCursor1.TabStop = false;
            this.TextBoxCursor1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabelCursor1
            // 
            this.LabelCursor1.AutoSize = true;
            this.LabelCursor1.BackColor = System.Drawing.Color.Black;
            this.LabelCursor1.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelCursor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCursor1.ForeColor = System.Drawing.Color.Red;
            this.LabelCursor1.Location = new System.Drawing.Point(3, 9);
            this.LabelCursor1.Name = "LabelCursor1";
            this.LabelCursor1.Size = new System.Drawing.Size(20, 13);
            this.LabelCursor1.TabIndex = 0;
            this.LabelCursor1.Text = "C1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NormalizeAmpCheckBox);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.ThicknessTextBox);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.UpperFrequencyTextBox);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.LowerFrequencyTextBox);
            this.groupBox1.Controls.Add(this.UnitsEndLabel);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.EndSignalTextBox);
            this.groupBox1.Controls.Add(this.UnitsStartLabel);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.StartSignalTextBox);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1084, 50);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter Window";
            // 
            // NormalizeAmpCheckBox
            // 
            this.NormalizeAmpCheckBox.AutoSize = true;
            this.NormalizeAmpCheckBox.Checked = true;
            this.NormalizeAmpCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.NormalizeAmpCheckBox.Location = new System.Drawing.Point(794, 21);
            this.NormalizeAmpCheckBox.Name = "NormalizeAmpCheckBox";
            this.NormalizeAmpCheckBox.Size = new System.Drawing.Size(95, 17);
            this.NormalizeAmpCheckBox.TabIndex = 28;
            this.NormalizeAmpCheckBox.Text = "Normalize amp";
            this.NormalizeAmpCheckBox.UseVisualStyleBackColor = true;
            this.NormalizeAmpCheckBox.Click += new System.EventHandler(this.NormalizeAmpCheckBox_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Black;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Fuchsia;
            this.label8.Location = new System.Drawing.Point(614, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 26;
            this.label8.Text = "Thickness";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Black;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Fuchsia;
            this.label13.Location = new System.Drawing.Point(320, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 13);
            this.label13.TabIndex = 25;
            this.label13.Text = "Lower";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Fuchsia;
            this.label10.Location = new System.Drawing.Point(581, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 13);
            this.label10.TabIndex = 24;
            this.label10.Text = "Mhz";
            // 
            // ThicknessTextBox
            // 
            this.ThicknessTextBox.BackColor = System.Drawing.Color.Black;
            this.ThicknessTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ThicknessTextBox.CausesValidation = false;
            this.ThicknessTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.ThicknessTextBox.Enabled = false;
            this.ThicknessTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ThicknessTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.ThicknessTextBox.Location = new System.Drawing.Point(678, 19);
            this.ThicknessTextBox.Name = "ThicknessTextBox";
            this.ThicknessTextBox.ReadOnly = true;
            this.ThicknessTextBox.Size = new System.Drawing.Size(101, 20);
            this.ThicknessTextBox.TabIndex = 27;
            this.ThicknessTextBox.TabStop = false;
            this.ThicknessTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Black;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Fuchsia;
            this.label11.Location = new System.Drawing.Point(468, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 22;
            this.label11.Text = "Upper";
            // 
            // UpperFrequencyTextBox
            // 
            this.UpperFrequencyTextBox.BackColor = System.Drawing.Color.Black;
            this.UpperFrequencyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UpperFrequencyTextBox.CausesValidation = false;
            this.UpperFrequencyTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.UpperFrequencyTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpperFrequencyTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.UpperFrequencyTextBox.Location = new System.Drawing.Point(510, 20);
            this.UpperFrequencyTextBox.Name = "UpperFrequencyTextBox";
            this.UpperFrequencyTextBox.Size = new System.Drawing.Size(67, 20);
            this.UpperFrequencyTextBox.TabIndex = 23;
            this.UpperFrequencyTextBox.TabStop = false;
            this.UpperFrequencyTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UpperFrequencyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UpperFrequencyTextBox_KeyDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Black;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Fuchsia;
            this.label12.Location = new System.Drawing.Point(433, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(27, 13);
            this.label12.TabIndex = 21;
            this.label12.Text = "Mhz";
            // 
            // LowerFrequencyTextBox
            // 
            this.LowerFrequencyTextBox.BackColor = System.Drawing.Color.Black;
            this.LowerFrequencyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LowerFrequencyTextBox.CausesValidation = false;
            this.LowerFrequencyTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.LowerFrequencyTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LowerFrequencyTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.LowerFrequencyTextBox.Location = new System.Drawing.Point(360, 20);
            this.LowerFrequencyTextBox.Name = "LowerFrequencyTextBox";
            this.LowerFrequencyTextBox.Size = new System.Drawing.Size(67, 20);
            this.LowerFrequencyTextBox.TabIndex = 20;
            this.LowerFrequencyTextBox.TabStop = false;
            this.LowerFrequencyTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.LowerFrequencyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LowerFrequencyTextBox_KeyDown);
            // 
            // UnitsEndLabel
            // 
            this.UnitsEndLabel.AutoSize = true;
            this.UnitsEndLabel.BackColor = System.Drawing.Color.Black;
            this.UnitsEndLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsEndLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsEndLabel.Location = new System.Drawing.Point(271, 22);
            this.UnitsEndLabel.Name = "UnitsEndLabel";
            this.UnitsEndLabel.Size = new System.Drawing.Size(29, 13);
            this.UnitsEndLabel.TabIndex = 19;
            this.UnitsEndLabel.Text = "units";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(166, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "End";
            // 
            // EndSignalTextBox
            // 
            this.EndSignalTextBox.BackColor = System.Drawing.Color.Black;
            this.EndSignalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EndSignalTextBox.CausesValidation = false;
            this.EndSignalTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.EndSignalTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EndSignalTextBox.ForeColor = System.Drawing.Color.White;
            this.EndSignalTextBox.Location = new System.Drawing.Point(198, 20);
            this.EndSignalTextBox.Name = "EndSignalTextBox";
            this.EndSignalTextBox.Size = new System.Drawing.Size(67, 20);
            this.EndSignalTextBox.TabIndex = 18;
            this.EndSignalTextBox.TabStop = false;
            this.EndSignalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.EndSignalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EndSignalTextBox_KeyDown);
            // 
            // UnitsStartLabel
            // 
            this.UnitsStartLabel.AutoSize = true;
            this.UnitsStartLabel.BackColor = System.Drawing.Color.Black;
            this.UnitsStartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsStartLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsStartLabel.Location = new System.Drawing.Point(123, 22);
            this.UnitsStartLabel.Name = "UnitsStartLabel";
            this.UnitsStartLabel.Size = new System.Drawing.Size(29, 13);
            this.UnitsStartLabel.TabIndex = 16;
            this.UnitsStartLabel.Text = "units";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(15, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Start";
            // 
            // StartSignalTextBox
            // 
            this.StartSignalTextBox.BackColor = System.Drawing.Color.Black;
            this.StartSignalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StartSignalTextBox.CausesValidation = false;
            this.StartSignalTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.StartSignalTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartSignalTextBox.ForeColor = System.Drawing.Color.White;
            this.StartSignalTextBox.Location = new System.Drawing.Point(50, 20);
            this.StartSignalTextBox.Name = "StartSignalTextBox";
            this.StartSignalTextBox.Size = new System.Drawing.Size(67, 20);
            this.StartSignalTextBox.TabIndex = 15;
            this.StartSignalTextBox.TabStop = false;
            this.StartSignalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.StartSignalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartSignalTextBox_KeyDown);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.ForeColor = System.Drawing.Color.White;
            this.splitContainer1.Location = new System.Drawing.Point(3, 115);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.FFT);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1084, 267);
            this.splitContainer1.SplitterDistance = 724;
            this.splitContainer1.TabIndex = 7;
            // 
            // FFT
            // 
            this.FFT.Border = NationalInstruments.UI.Border.None;
            this.FFT.Caption = "FFT";
            this.FFT.CaptionVisible = false;
            this.FFT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FFT.ImmediateUpdates = true;
            this.FFT.InteractionMode = ((NationalInstruments.UI.GraphInteractionModes)((((((((NationalInstruments.UI.GraphInteractionModes.ZoomX | NationalInstruments.UI.GraphInteractionModes.ZoomY)
                        | NationalInstruments.UI.GraphInteractionModes.ZoomAroundPoint)
                        | NationalInstruments.UI.GraphInteractionModes.PanX)
                        | NationalInstruments.UI.GraphInteractionModes.PanY)
                        | NationalInstruments.UI.GraphInteractionModes.DragCursor)
                        | NationalInstruments.UI.GraphInteractionModes.DragAnnotationCaption)
                        | NationalInstruments.UI.GraphInteractionModes.EditRange)));
            this.FFT.Location = new System.Drawing.Point(0, 0);
            this.FFT.Name = "FFT";
            this.FFT.PlotAreaBorder = NationalInstruments.UI.Border.Solid;
            this.FFT.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.scatterPlot1});
            this.FFT.Size = new System.Drawing.Size(720, 263);
            this.FFT.TabIndex = 4;
            this.FFT.UseColorGenerator = true;
            this.FFT.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxis1});
            this.FFT.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxis1});
            this.FFT.ZoomAnimation = false;
            this.FFT.PlotAreaMouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnPlotAreaMouseWheel);
            // 
            // scatterPlot1
            // 
            this.scatterPlot1.ToolTipsEnabled = true;
            this.scatterPlot1.XAxis = this.xAxis1;
            this.scatterPlot1.YAxis = this.yAxis1;
            // 
            // xAxis1
            // 
            this.xAxis1.Caption = "Frequency MHz";
            this.xAxis1.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
            this.xAxis1.MajorDivisions.GridVisible = true;
            this.xAxis1.MinorDivisions.GridVisible = true;
            this.xAxis1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            // 
            // yAxis1
            // 
            this.yAxis1.Caption = "Amplitude";
            this.yAxis1.MajorDivisions.GridVisible = true;
            this.yAxis1.MinorDivisions.GridVisible = true;
            this.yAxis1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(352, 263);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Black;
            this.tabPage1.Controls.Add(this.InterpolatorGraph);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(344, 237);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Interpolation of Maximum";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // InterpolatorGraph
            // 
            this.InterpolatorGraph.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.InterpolateCursor});
            this.InterpolatorGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InterpolatorGraph.Location = new System.Drawing.Point(0, 0);
            this.InterpolatorGraph.Margin = new System.Windows.Forms.Padding(0);
            this.InterpolatorGraph.Name = "InterpolatorGraph";
            this.InterpolatorGraph.Plots.AddRange(new NationalInstruments.UI.WaveformPlot[] {
            this.OriginalPlot,
            this.InterpolatePlot});
            this.InterpolatorGraph.Size = new System.Drawing.Size(344, 237);
            this.InterpolatorGraph.TabIndex = 0;
            this.InterpolatorGraph.UseColorGenerator = true;
            this.InterpolatorGraph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxis2});
            this.InterpolatorGraph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxis2});
            this.InterpolatorGraph.AfterMoveCursor += new NationalInstruments.UI.AfterMoveXYCursorEventHandler(this.InterpolatorGraph_AfterMoveCursor);
            // 
            // InterpolateCursor
            // 
            this.InterpolateCursor.Color = System.Drawing.Color.Yellow;
            this.InterpolateCursor.LabelVisible = true;
            this.InterpolateCursor.Plot = this.InterpolatePlot;
            // 
            // InterpolatePlot
            // 
            this.InterpolatePlot.XAxis = this.xAxis2;
            this.InterpolatePlot.YAxis = this.yAxis2;
            // 
            // xAxis2
            // 
            this.xAxis2.MajorDivisions.GridVisible = true;
            this.xAxis2.MinorDivisions.GridVisible = true;
            this.xAxis2.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.xAxis2.Range = new NationalInstruments.UI.Range(0D, 62.5D);
            // 
            // yAxis2
            // 
            this.yAxis2.MajorDivisions.GridVisible = true;
            this.yAxis2.MinorDivisions.GridVisible = true;
            this.yAxis2.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxis2.Range = new NationalInstruments.UI.Range(0D, 1D);
            // 
            // OriginalPlot
            // 
            this.OriginalPlot.PointSize = new System.Drawing.Size(6, 6);
            this.OriginalPlot.PointStyle = NationalInstruments.UI.PointStyle.Cross;
            this.OriginalPlot.XAxis = this.xAxis2;
            this.OriginalPlot.YAxis = this.yAxis2;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Black;
            this.tabPage2.Controls.Add(this.ResonanceDetectorGraph);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(344, 237);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "FFT to FFT";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ResonanceDetectorGraph
            // 
            this.ResonanceDetectorGraph.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.xyCursor1});
            this.ResonanceDetectorGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResonanceDetectorGraph.Location = new System.Drawing.Point(0, 0);
            this.ResonanceDetectorGraph.Margin = new System.Windows.Forms.Padding(0);
            this.ResonanceDetectorGraph.Name = "ResonanceDetectorGraph";
            this.ResonanceDetectorGraph.Plots.AddRange(new NationalInstruments.UI.WaveformPlot[] {
            this.ResonanceDetectorPlot});
            this.ResonanceDetectorGraph.Size = new System.Drawing.Size(344, 237);
            this.ResonanceDetectorGraph.TabIndex = 1;
            this.ResonanceDetectorGraph.UseColorGenerator = true;
            this.ResonanceDetectorGraph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxis3});
            this.ResonanceDetectorGraph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxis3});
            this.ResonanceDetectorGraph.AfterMoveCursor += new NationalInstruments.UI.AfterMoveXYCursorEventHandler(this.ResonanceDetectorGraph_AfterMoveCursor);
            // 
            // xyCursor1
            // 
            this.xyCursor1.Color = System.Drawing.Color.Yellow;
            this.xyCursor1.LabelVisible = true;
            this.xyCursor1.Plot = this.ResonanceDetectorPlot;
            // 
            // ResonanceDetectorPlot
            // 
            this.ResonanceDetectorPlot.XAxis = this.xAxis3;
            this.ResonanceDetectorPlot.YAxis = this.yAxis3;
            // 
            // xAxis3
            // 
            this.xAxis3.MajorDivisions.GridVisible = true;
            this.xAxis3.MinorDivisions.GridVisible = true;
            this.xAxis3.Mode = NationalInstruments.UI.AxisMode.AutoScaleVisibleLoose;
            this.xAxis3.Range = new NationalInstruments.UI.Range(0D, 62.5D);
            // 
            // yAxis3
            // 
            this.yAxis3.MajorDivisions.GridVisible = true;
            this.yAxis3.MinorDivisions.GridVisible = true;
            this.yAxis3.Mode = NationalInstruments.UI.AxisMode.AutoScaleVisibleLoose;
            this.yAxis3.Range = new NationalInstruments.UI.Range(0D, 1D);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.EnableWindowCheckBox);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.ResonanceDetectorThicknessTextBox);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.WindowComboBox);
            this.groupBox2.Controls.Add(this.CheckBoxPeakDetetctor);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(3, 59);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1084, 50);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Resonance Detector";
            // 
            // EnableWindowCheckBox
            // 
            this.EnableWindowCheckBox.AutoSize = true;
            this.EnableWindowCheckBox.Location = new System.Drawing.Point(495, 20);
            this.EnableWindowCheckBox.Name = "EnableWindowCheckBox";
            this.EnableWindowCheckBox.Size = new System.Drawing.Size(101, 17);
            this.EnableWindowCheckBox.TabIndex = 39;
            this.EnableWindowCheckBox.Text = "Enable Window";
            this.EnableWindowCheckBox.UseVisualStyleBackColor = true;
            this.EnableWindowCheckBox.Click += new System.EventHandler(this.EnableWindowCheckBox_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Fuchsia;
            this.label7.Location = new System.Drawing.Point(140, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 13);
            this.label7.TabIndex = 37;
            this.label7.Text = "Thickness";
            // 
            // ResonanceDetectorThicknessTextBox
            // 
            this.ResonanceDetectorThicknessTextBox.BackColor = System.Drawing.Color.Black;
            this.ResonanceDetectorThicknessTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ResonanceDetectorThicknessTextBox.CausesValidation = false;
            this.ResonanceDetectorThicknessTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.ResonanceDetectorThicknessTextBox.Enabled = false;
            this.ResonanceDetectorThicknessTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResonanceDetectorThicknessTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.ResonanceDetectorThicknessTextBox.Location = new System.Drawing.Point(202, 19);
            this.ResonanceDetectorThicknessTextBox.Name = "ResonanceDetectorThicknessTextBox";
            this.ResonanceDetectorThicknessTextBox.ReadOnly = true;
            this.ResonanceDetectorThicknessTextBox.Size = new System.Drawing.Size(101, 20);
            this.ResonanceDetectorThicknessTextBox.TabIndex = 38;
            this.ResonanceDetectorThicknessTextBox.TabStop = false;
            this.ResonanceDetectorThicknessTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(316, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 36;
            this.label5.Text = "Window";
            // 
            // WindowComboBox
            // 
            this.WindowComboBox.FormattingEnabled = true;
            this.WindowComboBox.Location = new System.Drawing.Point(368, 18);
            this.WindowComboBox.Name = "WindowComboBox";
            this.WindowComboBox.Size = new System.Drawing.Size(121, 21);
            this.WindowComboBox.TabIndex = 35;
            this.WindowComboBox.SelectionChangeCommitted += new System.EventHandler(this.WindowComboBox_SelectionChangeCommitted);
            // 
            // CheckBoxPeakDetetctor
            // 
            this.CheckBoxPeakDetetctor.AutoSize = true;
            this.CheckBoxPeakDetetctor.Location = new System.Drawing.Point(6, 20);
            this.CheckBoxPeakDetetctor.Name = "CheckBoxPeakDetetctor";
            this.CheckBoxPeakDetetctor.Size = new System.Drawing.Size(125, 17);
            this.CheckBoxPeakDetetctor.TabIndex = 33;
            this.CheckBoxPeakDetetctor.Text = "Resonance Detector";
            this.CheckBoxPeakDetetctor.UseVisualStyleBackColor = true;
            this.CheckBoxPeakDetetctor.Click += new System.EventHandler(this.CheckBoxPeakDetetctor_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(100, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Width";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FreezeSignalButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(147, 28);
            this.toolStrip1.TabIndex = 0;
            // 
            // FreezeSignalButton
            // 
            this.FreezeSignalButton.CheckOnClick = true;
            this.FreezeSignalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FreezeSignalButton.Image = global::ivF1.Properties.Resources.Hielo1;
            this.FreezeSignalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FreezeSignalButton.Name = "FreezeSignalButton";
            this.FreezeSignalButton.Size = new System.Drawing.Size(28, 25);
            this.FreezeSignalButton.Text = "toolStripButton2";
            this.FreezeSignalButton.ToolTipText = "Freeze Signal";
            this.FreezeSignalButton.Click += new System.EventHandler(this.OnFreezeSignal);
            // 
            // ToolTip
            // 
            this.ToolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // waveformPlot2
            // 
            this.waveformPlot2.PointSize = new System.Drawing.Size(6, 6);
            this.waveformPlot2.PointStyle = NationalInstruments.UI.PointStyle.Cross;
            this.waveformPlot2.XAxis = this.xAxis3;
            this.waveformPlot2.YAxis = this.yAxis3;
            // 
            // ivThicknessMeasures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.m_tool_strip_container);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ivThicknessMeasures";
            this.Size = new System.Drawing.Size(1090, 449);
            this.m_tool_strip_container.ContentPanel.ResumeLayout(false);
            this.m_tool_strip_container.TopToolStripPanel.ResumeLayout(false);
            this.m_tool_strip_container.ResumeLayout(false);
            this.m_tool_strip_container.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FFT)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InterpolatorGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterpolateCursor)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ResonanceDetectorGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
