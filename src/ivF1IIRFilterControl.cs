/*
 * Shows the frequency content of the active RF channel's last acquired frame next to the amplitude
 * response of its receiver IIR filter. The ElectronicSystem setter wires the acquisition system's
 * events. A channel change picks the enabled FW logical channel and redraws the axes, the filter
 * curve and the filter window. UpdateLastFrame copies the newest frame into member buffers under a
 * monitor on this, and OnDrawLastFrame and RefreshSignal cut the sample window from it, compute
 * the selected spectrum and plot it at index 0 of m_signals. Index 1 holds the filter curve, whose
 * crossings of a dB reference give the bandwidth readout, and the text boxes edit the window's
 * sample and frequency limits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ivKernel;
using mutKernel;
using MutGUIKernel;
using NationalInstruments.Analysis.Dsp;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using WeifenLuo.WinFormsUI.Docking;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1IIRFilterControl : ivF1AcquisitionSystemControl, ivPanelControl
    {
        /// <summary>
        /// Index into PhysicalChannels of the active channel, also used as the combo box selection;
        /// -1 until an active-channel change arrives.
        /// </summary>
        private int m_channel_id;
        private ivPhysicalChannel m_physical_channel;
        /// <summary>
        /// Channel of the enabled FW logical channel in the active shot's receive focal law; null
        /// when there is none, which makes drawing, cursor readouts and the limit editors return
        /// early.
        /// </summary>
        private ivF1Channel m_rf_channel;
        private ivFocalLaw.ivLogicalChannel m_logic_rf_channel;

        /// <summary>
        /// Bound to OnDrawLastFrame in the constructor and held as an EventHandler so it can be
        /// passed around as a delegate.
        /// </summary>
        private EventHandler DrawLastFrame;

        /// <summary>
        /// Copies of the last frame made by CopySignals; RefreshSignal reads only the first array
        /// of m_signals_amp.
        /// </summary>
        private List<double[]> m_signals_amp;
        private List<double[]> m_signals_sp;
        private List<uint> m_valid_values;
        /// <summary>
        /// Result of the most recent GetSignalFrame call; RefreshSignal draws nothing while it is
        /// false, even though the buffers still hold the previous frame.
        /// </summary>
        private bool m_signals_ok;
        /// <summary>
        /// Request block reused for every GetSignalFrame call; UpdateLastFrame rewrites its fields
        /// before each request because the call takes it by ref.
        /// </summary>
        private mutKernel.mutReconstructerManager.GetSignalParameters m_get_signal_parameters;

        #region Controles Miembros

        private XAxis m_xAxis;
        private YAxis m_yAxis;
        /// <summary>
        /// Extra Y axis added to the graph in InitializeGraphics and kept hidden; RefreshAxis gives
        /// it the range 0..1.
        /// </summary>
        private YAxis m_yAxisThicknesd = new YAxis();
        /// <summary>
        /// Nesting depth of LockUpdate and UnlockUpdate; graph updates stay suspended while it is
        /// above zero.
        /// </summary>
        private long m_lock_update;
        /// <summary>
        /// Plots indexed by DRAW_SIGNALS: 0 spectrum, 1 filter amplitude, 2 filter phase, fixed by
        /// the order in which InitializeGraphics calls AddPlot.
        /// </summary>
        protected List<PlotEntry> m_signals;
        bool m_freeze_signal;
        bool m_show_filter = true;
        /// <summary>
        /// Salmon horizontal line at the channel-bandwidth reference level; it is bound to no plot,
        /// so it floats at the dB value from ChannelBandWidthNumericEdit.
        /// </summary>
        private XYCursor CursorReference;
        /// <summary>
        /// Fuchsia box drawn over the FFT filter window's frequency span, from -80 to 0 dB.
        /// </summary>
        private XYRangeAnnotation m_filter_window;
        /// <summary>
        /// Bin spacing in Hz of the last computed spectrum; RefreshSignal divides it by 1e6 to
        /// place points in MHz.
        /// </summary>
        private double m_df;
        /// <summary>
        /// Smallest gap, in MHz, between two filter crossings that counts as a bandwidth; crossings
        /// closer to the first one are skipped.
        /// </summary>
        private double m_minimum_bandwidth = 0.1;
        /// <summary>
        /// Frequency in MHz of the largest bin found by the last amplitude-spectrum computation.
        /// </summary>
        private double m_frequency_maximum_amplitude = 0;

        #endregion

        #region IPanelControl interface

        /// <summary>
        /// The constructor gives a value to LargeImage and GroupType; it leaves Icon and SmallImage
        /// unset.
        /// </summary>
        public Icon Icon { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public PanelGoup GroupType { get; set; }

        #endregion

        /// <summary>
        /// Settings passed to SpectrumUnitConversion in the CONVERT_SPECTRUM case; the combo box
        /// handlers cast the selected index straight into these enums.
        /// </summary>
        protected SpectrumType SpectrumType { get; set; }
        protected ScalingMode SpectrumScalingMode { get; set; }
        protected DisplayUnits SpectrumDisplayUnits { get; set; }
        /// <summary>
        /// Selects the branch of RefreshSignal's switch; ProcessStripComboBox lists its items in
        /// the same order as the SPECTRUM_PROCESS values 0 to 3.
        /// </summary>
        protected SPECTRUM_PROCESS Process { get; set; }

        /// <summary>
        /// The constructor sets Caption to F.F.T and DockState to Hidden.
        /// </summary>
        public string Caption { get; set; }
        public DockState DockState { get; set; }
        /// <summary>
        /// Returns the electronic system
        /// </summary>
        public new ivAcquisitionSystem ElectronicSystem
        {
            get { return base.m_electronic_system; }
            set
            {
                // Assigning null detaches every handler from the current system before clearing
                // it. Handlers are removed only in this branch; a non-null assignment subscribes
                // to the new system.
                if (value == null)
                {
                    if (base.m_electronic_system != null)
                    {
                        // Removing with a new delegate works because delegates to the same method
                        // on the same instance compare equal.
                        base.m_electronic_system.AfterProgram -= new EventHandler(OnElectronicSystemProgrammed);
                        base.m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
                        base.m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
                        base.m_electronic_system.StartedAcquisition -= new EventHandler(OnElectronicSystemStartedAcquisition);
                        base.m_electronic_system.StopedAcquisition -= new EventHandler(OnElectronicSystemStoppedAcquisition);

                        base.m_electronic_system.PhysicalChannelsCreated -= new EventHandler(OnPhisicalChannelsCreated);
                        base.m_electronic_system.ActivePhysicalChannelChanged -= new EventHandler(OnActivePhisicalChannelChanged);
                        base.m_electronic_system.ActivePhysicalChannelPropertiesChanged -= new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
                        base.m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange -= new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
                    }
                    base.m_electronic_system = null;
                    return;
                }
                // The value is cast to ivF1 and every subscription below goes through the stored
                // reference; the AcquisitionManager's property-change event shares the handler
                // used for the active channel.
                base.m_electronic_system = value as ivF1;
                base.m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
                base.m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                base.m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
                base.m_electronic_system.StartedAcquisition += new EventHandler(OnElectronicSystemStartedAcquisition);
                base.m_electronic_system.StopedAcquisition += new EventHandler(OnElectronicSystemStoppedAcquisition);

                base.m_electronic_system.PhysicalChannelsCreated += new EventHandler(OnPhisicalChannelsCreated);
                base.m_electronic_system.ActivePhysicalChannelChanged += new EventHandler(OnActivePhisicalChannelChanged);
                base.m_electronic_system.ActivePhysicalChannelPropertiesChanged += new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
                base.m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange += new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
            }
        }

        /// <summary>
        /// Sets the panel's caption, dock state, group and image, builds the designer controls and
        /// the graph plots, then selects the default combo entries and creates the filter-window
        /// box.
        /// </summary>
        public ivF1IIRFilterControl()
        {
            Caption = "F.F.T";
            DockState = DockState.Hidden;
            GroupType = PanelGoup.Analysis;
            LargeImage = Properties.Resources.FFT;

            InitializeComponent();

            #region Control members

            m_channel_id = -1;
            m_physical_channel = null;
            m_rf_channel = null;
            m_logic_rf_channel = null;

            // Delegates handed to BeginInvoke by the connect and disconnect handlers; Connected
            // and Disconnected are members of the base class.
            DrawLastFrame = OnDrawLastFrame;
            Connected = OnConnected;
            Disconnected = OnDisconnected;

            #endregion

            // Has to run after InitializeComponent, which creates the graph whose axes it takes,
            // and before the combo indices below, because the axis-type handlers write to m_xAxis
            // and m_yAxis.
            InitializeGraphics();
            // Each SelectedIndex assignment fires its SelectedIndexChanged handler, which writes
            // the matching property; the explicit assignments after them set the same properties
            // directly.
            SpectrumTypeComboBox.SelectedIndex = 1;
            SpectrumScalingComboBox.SelectedIndex = 0;
            SpectrumDisplayComboBox.SelectedIndex = 0;
            SpectrumType = SpectrumType.Amplitude;
            SpectrumScalingMode = ScalingMode.Linear;
            SpectrumDisplayUnits = DisplayUnits.VRms;

            AmplitudeAxisTypeComboBox.SelectedIndex = 0;

            FrequencyAxisTypeComboBox.SelectedIndex = 0;
            m_xAxis.ScaleType = NationalInstruments.UI.ScaleType.Linear;
            m_yAxis.ScaleType = NationalInstruments.UI.ScaleType.Linear;
            m_yAxisThicknesd.ScaleType = NationalInstruments.UI.ScaleType.Linear;

            // Runs SpectrumDisplayComboBox's handler again, so SpectrumDisplayUnits ends as the
            // DisplayUnits value cast from 1 and no longer holds the VRms set above.
            SpectrumDisplayComboBox.SelectedIndex = 1;

            // Index 3 is Amplitude Spectrum, the one process that fills the Maximum box and gives
            // dB values normalized to the peak.
            ProcessStripComboBox.SelectedIndex = (int)SPECTRUM_PROCESS.AMPLITUDE_SPECTRUM;
            Process = SPECTRUM_PROCESS.AMPLITUDE_SPECTRUM;

            // Added to the graph's annotations last; DrawFilterWindow later sets its ranges and
            // visibility.
            m_filter_window = new XYRangeAnnotation();
            m_filter_window.ArrowVisible = false;
            m_filter_window.Visible = true;
            m_filter_window.RangeFillColor = Color.Blue;
            m_filter_window.RangeZOrder = AnnotationZOrder.BelowDataPlots;
            m_filter_window.RangeFillStyle = NationalInstruments.UI.FillStyle.None;
            m_filter_window.RangeLineColor = Color.Fuchsia;
            FFT.Annotations.Add(m_filter_window);
        }

        /// <summary>
        /// Styles the designer's X and Y axes, adds the hidden extra Y axis, then creates the three
        /// plots in DRAW_SIGNALS order. m_xAxis and m_yAxis must be assigned before AddPlot,
        /// because every plot is bound to them.
        /// </summary>
        void InitializeGraphics()
        {
            // Configure x-axis.
            m_xAxis = FFT.XAxes[0];
            m_xAxis.MajorDivisions.LabelFont = new Font("Arial", 8);
            m_xAxis.BaseLineColor = System.Drawing.Color.Lime;
            m_xAxis.BaseLineVisible = true;
            m_xAxis.CaptionForeColor = Color.Lime;
            m_xAxis.MajorDivisions.GridVisible = true;
            m_xAxis.MajorDivisions.GridColor = Color.Olive;
            m_xAxis.MajorDivisions.LabelForeColor = Color.Lime;
            m_xAxis.MajorDivisions.TickColor = Color.Lime;
            m_xAxis.MinorDivisions.GridVisible = true;
            m_xAxis.MinorDivisions.GridColor = Color.FromArgb(76, 76, 0);
            m_xAxis.MinorDivisions.TickColor = Color.Lime;
            m_xAxis.Mode = AxisMode.Fixed;
            m_xAxis.OriginLineVisible = true;



            // Configure y-axis.  
            m_yAxis = FFT.YAxes[0];
            m_yAxis.MajorDivisions.LabelFont = new Font("Arial", 8);
            m_yAxis.BaseLineColor = Color.Lime;
            m_yAxis.BaseLineVisible = true;
            m_yAxis.CaptionForeColor = Color.Lime;
            m_yAxis.MajorDivisions.GridVisible = true;
            m_yAxis.MajorDivisions.GridColor = Color.Olive;
            m_yAxis.MajorDivisions.LabelForeColor = Color.Lime;
            m_yAxis.MajorDivisions.TickColor = Color.Lime;
            m_yAxis.MinorDivisions.GridVisible = true;
            m_yAxis.MinorDivisions.GridColor = Color.FromArgb(76, 76, 0);
            m_yAxis.MinorDivisions.TickColor = Color.Lime;
            m_yAxis.Mode = AxisMode.Fixed;
            m_yAxis.OriginLineVisible = true;

            // Added before it is styled; it stays hidden through the Visible setting at the end of
            // this block.
            FFT.YAxes.Add(m_yAxisThicknesd);

            m_yAxisThicknesd.MajorDivisions.LabelFont = new Font("Arial", 8);
            m_yAxisThicknesd.BaseLineColor = Color.Lime;
            m_yAxisThicknesd.BaseLineVisible = true;
            m_yAxisThicknesd.CaptionForeColor = Color.Lime;
            m_yAxisThicknesd.MajorDivisions.GridVisible = true;
            m_yAxisThicknesd.MajorDivisions.GridColor = Color.Olive;
            m_yAxisThicknesd.MajorDivisions.LabelForeColor = Color.Lime;
            m_yAxisThicknesd.MajorDivisions.TickColor = Color.Lime;
            m_yAxisThicknesd.MinorDivisions.GridVisible = true;
            m_yAxisThicknesd.MinorDivisions.GridColor = Color.FromArgb(76, 76, 0);
            m_yAxisThicknesd.MinorDivisions.TickColor = Color.Lime;
            m_yAxisThicknesd.Mode = AxisMode.Fixed;
            m_yAxisThicknesd.OriginLineVisible = true;
            m_yAxisThicknesd.Visible = false;

            // inicializando signals
            AddPlot(new PlotEntry(), Color.Lime);

            // The spectrum plot is the one plot allowed to rescale Y, because AddPlot turns
            // scaling off for every plot.
            m_signals[(int)DRAW_SIGNALS.FFT].Plot.CanScaleYAxis = true;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.Visible = true;
            // Both measurement cursors snap to the spectrum's points; their AfterMove handlers
            // refresh the C1, C2 and D boxes.
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.SnapMode = CursorSnapMode.ToPlot;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.LabelVisible = false;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.HorizontalCrosshairMode = CursorCrosshairMode.Custom;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.HorizontalCrosshairLength = 10;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.VerticalCrosshairMode = CursorCrosshairMode.Full;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.VerticalCrosshairLength = 10;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam1.AfterMove += CursorBeam1_AfterMove;
            
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.Visible = true;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.SnapMode = CursorSnapMode.ToPlot;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.LabelVisible = false;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.HorizontalCrosshairMode = CursorCrosshairMode.Custom;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.HorizontalCrosshairLength = 10;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.VerticalCrosshairMode = CursorCrosshairMode.Full;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.VerticalCrosshairLength = 10;
            m_signals[(int)DRAW_SIGNALS.FFT].CursorBeam2.AfterMove += CursorBeam2_AfterMove;

            // The filter plot's first cursor becomes a full-width yellow horizontal line at -3 dB
            // with no vertical line; dragging it updates the bandwidth reference through
            // OnReferenceBandWidthAfterMove.
            AddPlot(new PlotEntry(), Color.Cyan);
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.Visible = true;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.PointStyle = PointStyle.None;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.Color = System.Drawing.Color.Yellow;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.HorizontalCrosshairMode = CursorCrosshairMode.Full;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.YPosition = -3.0;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.VerticalCrosshairMode = CursorCrosshairMode.None;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.LabelVisible = false;
            m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.AfterMove += OnReferenceBandWidthAfterMove;

            // Keeps the numeric edit at the same -3 dB as the cursor placed just above.
            BandWidthNumericEdit.Value = -3.0;
            
            // Third plot, at index FILTER_PHASE; it gets only the defaults from AddPlot.
            AddPlot(new PlotEntry(), Color.Yellow);

            // Floating cursor with only a horizontal line, so it can rest at any dB level without
            // snapping to a plot; it starts at -3 dB like its numeric edit.
            CursorReference = new XYCursor();
            CursorReference.PointStyle = PointStyle.None;
            CursorReference.VerticalCrosshairMode = CursorCrosshairMode.None;
            CursorReference.HorizontalCrosshairMode = CursorCrosshairMode.Full;
            CursorReference.Color = Color.Salmon;
            CursorReference.SnapMode = CursorSnapMode.Floating;
            CursorReference.YPosition = -3;
            ChannelBandWidthNumericEdit.Value = -3;
            FFT.Cursors.Add(CursorReference);
            
        }

        /// <summary>
        /// Dragging the filter's reference line copies its dB level into BandWidthNumericEdit and
        /// recomputes the bandwidth from the filter curve.
        /// </summary>
        void OnReferenceBandWidthAfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            // Moves reported as Arrowing are ignored; other move actions update the edit.
            if (e.Action == NationalInstruments.UI.Action.Arrowing)
            {
                return;
            }
            
            BandWidthNumericEdit.Value = e.YPosition;
            ComputeBandwidth(BandWidthNumericEdit.Value);
        }

        void CursorBeam1_AfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            RefreshMeasuresCursors();
        }

        void CursorBeam2_AfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            RefreshMeasuresCursors();
        }

        /// <summary>
        /// Event handler used to manage changes of the acitve channels
        /// </summary>
        private void OnActivePhisicalChannelChanged(object sender, EventArgs e)
        {
            // The same index selects both the PhysicalChannels entry and the combo box row, so the
            // combo items have to be in PhysicalChannels order.
            m_channel_id = base.m_electronic_system.ActivePhysicalChannel;
            m_physical_channel = base.m_electronic_system.PhysicalChannels[m_channel_id];


            m_channel_combobox.ToolTipText = m_physical_channel.Description;

            // The combo is filled here only when it is empty; OnPhisicalChannelsCreated rebuilds
            // it when the channel list is recreated.
            if (m_channel_combobox.Items.Count == 0)
            {
                foreach (ivPhysicalChannel phy_channel in base.m_electronic_system.PhysicalChannels)
                {
                    m_channel_combobox.Items.Add(phy_channel.Name);
                }

            }
            m_channel_combobox.SelectedIndex = m_channel_id;

            // Cleared first, so a focal law without a matching channel leaves both null and the
            // later draws skip their work.
            m_rf_channel = null;
            m_logic_rf_channel = null;
            ivFocalLaw focal_law = m_physical_channel.Scan.Shots[m_physical_channel.ActiveShot].FocalLawRX as ivFocalLaw;

            // The loop does not break, so when several enabled FW channels exist the last one in
            // the list wins.
            for (int idx = 0; idx < focal_law.LogicalChannels.Count; idx++)
            {
                ivFocalLaw.ivLogicalChannel log_channel = focal_law.LogicalChannels[idx];

                if (log_channel != null)
                {
                    if (log_channel.Channel.Technique == TechniqueType.FW && log_channel.Channel.Enable == true)
                    {
                        m_logic_rf_channel = log_channel;
                        m_rf_channel = log_channel.Channel as ivF1Channel;
                    }
                }
            }

            // dibuja los filtros o resalta error
            RefreshAxis();
            // Redraws in this order: axes, then the filter curve with its bandwidth readout, then
            // the window box and its text fields.
            DrawIIRFilter();
            DrawFilterWindow();
            
            return;
        }

        /// <summary>
        /// Sets the X axis from 0 to half the RF channel's sampling frequency, so a value of 100
        /// gives 0..50 MHz. Y is fixed at -80..0 dB, the same range as the two reference edits.
        /// Nothing changes while no RF channel is selected.
        /// </summary>
        private void RefreshAxis()
        {
            if (m_rf_channel != null)
            {
                mutUnit sound_path_unit = m_physical_channel.SoundPathUnit;
                mutUnit amplitude_unit = m_physical_channel.AmplitudeUnit;
                
                
                m_xAxis.Range = new NationalInstruments.UI.Range(0, m_rf_channel.SamplingFrequency / 2 );
                m_yAxis.Range = new NationalInstruments.UI.Range(-80, 0);
                m_yAxisThicknesd.Range = new NationalInstruments.UI.Range(0, 1);
            }
            
        }

        /// <summary>
        /// Rebuilds the channel combo list whenever the system recreates its channels; does nothing
        /// while no system is attached.
        /// </summary>
        private void OnPhisicalChannelsCreated(object sender, EventArgs e)
        {
            if (base.m_electronic_system == null)
            {
                return;
            }

            m_channel_combobox.Items.Clear();
            foreach (ivPhysicalChannel phy_channel in base.m_electronic_system.PhysicalChannels)
            {
                m_channel_combobox.Items.Add(phy_channel.Name);
            }
        }

        /// <summary>
        /// Event handler used when the electronic system start an acquisition
        /// </summary>
        private void OnElectronicSystemStartedAcquisition(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler used when the electronic system stops an acquisition
        /// </summary>
        private void OnElectronicSystemStoppedAcquisition(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler used when the electronic system was disconnected
        /// </summary>
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            // BeginInvoke queues the handler on the control's thread and needs a window handle,
            // hence the check; it returns without waiting for the handler.
            if (IsHandleCreated)
            {
                BeginInvoke(Disconnected);
            }
        }

        /// <summary>
        /// Event handler used when the electronic system was connected
        /// </summary>
        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            // Same queued dispatch as the disconnect handler.
            if (IsHandleCreated)
            {
                BeginInvoke(Connected);
            }
        }

        /// <summary>
        /// Event handler used when the electronic system was programmed
        /// </summary>
        private void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fetches the newest frame for the RF channel and copies it into member buffers without
        /// drawing it. Skipped when frozen, invisible, zero-sized or without a channel. The monitor
        /// is tried rather than waited on, so a frame that arrives while OnDrawLastFrame holds the
        /// lock is dropped instead of blocking the caller.
        /// </summary>
        public void UpdateLastFrame()
        {
            // if freeze signal, don't update signals
            if (m_freeze_signal)
            {
                return;
            }

            if (!Visible)
            {
                return;
            }

            if (m_physical_channel == null)
            {
                return;
            }

            // si el panel es visible se actualiza la grafica
            if (ParentForm is ivPanelForm)
            {
                // Besides the control's own Visible flag, a parent ivPanelForm marked IsHidden
                // also suppresses the update.
                ivPanelForm form = ParentForm as ivPanelForm;
                if (form.IsHidden)
                {
                    return;
                }
            }

            List<double[]> signals_amp;
            List<double[]> signals_sp;
            List<uint> valid_values;
            List<double[]> test_ends;
            bool discontinuity;
            
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }

            if (!Monitor.TryEnter(this))
            {
                return;
            }

            // The lock is held from here on, so each early return has to call Monitor.Exit itself.
            if (m_rf_channel == null)
            {
                Monitor.Exit(this);
                return;
            }

            // Every request field is rewritten before each call, so values passed back by ref in
            // the previous call do not carry into this one.
            m_get_signal_parameters.Frame = uint.MaxValue;
            m_get_signal_parameters.Channel = m_rf_channel.Id;
            m_get_signal_parameters.IdImage = -1;
            m_get_signal_parameters.StretchedSamples = 0;
            // The result is stored for RefreshSignal; after a failure the buffers keep the
            // previous frame, but the false flag stops drawing.
            m_signals_ok = m_logic_rf_channel.Project.ReconstructerManager.GetSignalFrame(ref m_get_signal_parameters, out signals_amp, out signals_sp, out test_ends, out valid_values, out discontinuity);

            if (m_signals_ok)
            {
                // Copied into buffers owned by this control, so RefreshSignal can read them after
                // this call returns.
                CopySignals(signals_amp, signals_sp, valid_values);
            }

            Monitor.Exit(this);
            return;
        }

        /// <summary>
        /// Draws from the stored buffers without taking the monitor that OnDrawLastFrame and
        /// UpdateLastFrame use.
        /// </summary>
        public void RefreshLastFrame()
        {
            RefreshSignal();
        }

        /// <summary>
        /// Drawing counterpart of UpdateLastFrame, run through the DrawLastFrame delegate. It
        /// shares the monitor on this, so a draw never reads the buffers while they are being
        /// copied, and it skips the draw when the lock is busy. The finally releases the lock even
        /// if RefreshSignal throws.
        /// </summary>
        private void OnDrawLastFrame(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(this))
            {
                return;
            }

            if (m_physical_channel == null)
            {
                Monitor.Exit(this);
                return;
            }

            try
            {
                RefreshSignal();
            }
            finally
            {
                Monitor.Exit(this);
            }
            return;
        }

        /// <summary>
        /// Turns the stored frame into the plotted spectrum. It clamps the window's sample limits
        /// to the frame, copies that slice, processes it according to Process, builds the MHz axis
        /// from m_df, updates the Maximum box and plots the result at index 0. The same guards as
        /// UpdateLastFrame make it a no-op while frozen or hidden.
        /// </summary>
        void RefreshSignal()
        {
            // if freeze signal, don't update signals
            if (m_freeze_signal)
            {
                return;
            }

            if (!Visible)
            {
                return;
            }

            if (m_physical_channel == null)
            {
                return;
            }

            // si el panel es visible se actualiza la grafica
            if (ParentForm is ivPanelForm)
            {
                ivPanelForm form = ParentForm as ivPanelForm;
                if (form.IsHidden)
                {
                    return;
                }
            }


            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }

            mutUnit sound_path_unit = m_physical_channel.SoundPathUnit;
            mutUnit amplitude_unit = m_physical_channel.AmplitudeUnit;


            if (m_signals_ok && m_rf_channel != null)
            {
                #region calculo de las senales rf
                // calculando el rango de la señal inicio y fin
                int start_id = (int)m_rf_channel.FFTFilterWindow.StartSignal;
                int end_id = (int)m_rf_channel.FFTFilterWindow.EndSignal;

                // For a 1000-sample frame: a start of -5 becomes 0; an end of 0 or below, or above
                // 999, becomes 999; a start past the end resets to 0; equal limits such as 500 and
                // 500 become 499 and 500, giving a two-sample slice.
                if (start_id < 0)
                {
                    start_id = 0;
                }
                if (end_id <= 0)
                {
                    end_id = m_signals_amp[0].Length - 1;
                }

                if (end_id > m_signals_amp[0].Length - 1)
                {
                    end_id = m_signals_amp[0].Length - 1;
                }

                if (start_id > end_id)
                {
                    start_id = 0;
                }

                if (start_id == end_id)
                {
                    start_id = end_id - 1;
                }

                // creando array de senales filtrasas por ventana
                double[] signal_windows = new double[(end_id - start_id) + 1];
                // Stays -1 unless the amplitude branch finds a peak, so the other modes clear the
                // Maximum box.
                int max_tmp_id = -1;


                Array.Copy(m_signals_amp[0], start_id, signal_windows, 0, (end_id - start_id) + 1);

                // procesando senal
                double[] signal;
                switch (Process)
                {
                    #region None(No procesa senal)
                    case SPECTRUM_PROCESS.NONE:

                        // NONE plots the whole raw frame rather than the window slice, with x
                        // values built from whatever m_df holds.
                        signal = m_signals_amp[0];

                        break;

                    #endregion

                    #region Spectrum(Spectro de la señal)

                    case SPECTRUM_PROCESS.SPECTRUM:

                        // calculando amplitud
                        signal = Measurements.AutoPowerSpectrum(signal_windows, 1 / (1e6 * m_rf_channel.SamplingFrequency), out m_df);
                        break;

                    #endregion

                    #region Unit Conversion Spectrum(Conversion de Unidades del spectro)

                    case SPECTRUM_PROCESS.CONVERT_SPECTRUM:

                        signal = Measurements.AutoPowerSpectrum(signal_windows, 1 / (1e6 * m_rf_channel.SamplingFrequency), out m_df);

                        // Starts with the amplitude unit's label and is passed to
                        // SpectrumUnitConversion.
                        StringBuilder unit_str = new StringBuilder(amplitude_unit.Label, 256);
                        ScaledWindow awin = ScaledWindow.CreateBlackmanWindow();

                        double coherent_gain, noise_bw;

                        // The Blackman window is applied to the spectrum array, and its coherent
                        // gain and equivalent noise bandwidth feed the unit conversion below.
                        awin.Apply(signal, out coherent_gain, out noise_bw);

                        signal = Measurements.SpectrumUnitConversion(
                            signal,
                            SpectrumType,
                            SpectrumScalingMode,
                            SpectrumDisplayUnits,
                            m_df,
                            coherent_gain,
                            noise_bw,
                            unit_str
                            );
                        break;

                    #endregion

                    #region Amplitude Spectrum

                    case SPECTRUM_PROCESS.AMPLITUDE_SPECTRUM:

                        // calculando amplitud
                        double[] phase;

                        // Fills signal with the amplitude of each bin and m_df with the bin
                        // spacing in Hz; the phase output is not used here.
                        Measurements.AmplitudePhaseSpectrum(
                            signal_windows,
                            false,
                            1 / (1e6 * m_rf_channel.SamplingFrequency),
                            out signal,
                            out phase,
                            out m_df
                            );

                        // Each bin is divided by the peak and multiplied by √2 before the dB
                        // conversion, so the peak reads 20·log10(1.414) ≈ +3.01 dB and a bin at
                        // half the peak reads about -3.01 dB.
                        double multiLin = Math.Sqrt(2.0);

                        // hallando maximo 
                        double max_val = double.MinValue;
                        double max_db_lin = double.MinValue;
                        // The comparison is strict, so on ties the first maximum wins.
                        for (int idx1 = 0; idx1 < signal.Length; idx1++)
                        {
                            if (signal[idx1] > max_val)
                            {
                                max_val = signal[idx1];
                                max_tmp_id = idx1;
                            }
                        }

                        double freq = 0;

                        for (int idx = 0; idx < signal.Length; idx++)
                        {
                            freq = m_df * idx / 1e6;
                            signal[idx] = signal[idx] / max_val;
                            signal[idx] = signal[idx] * multiLin;
                            // Math.Abs keeps Log10 defined for negative bins; a zero bin becomes
                            // negative infinity.
                            signal[idx] = 20.0 * Math.Log10(Math.Abs(signal[idx]));

                            // The test uses freq in MHz, the same unit as the window's StartFreq
                            // and EndFreq.
                            if (m_rf_channel.FFTFilterWindow.Enable && freq >= m_rf_channel.FFTFilterWindow.StartFreq && freq <= m_rf_channel.FFTFilterWindow.EndFreq)
                            {
                                if (signal[idx] > max_db_lin)
                                {
                                    max_db_lin = signal[idx];
                                }
                            }
                        }
                        break;

                    #endregion

                    #region Default

                    default:
                        signal = m_signals_amp[0];
                        break;

                        #endregion
                }


                // Bin idx sits at m_df·idx Hz, shown in MHz: with m_df = 97656.25, bin 256 lands
                // at 25.0 MHz.
                double[] domain = new double[signal.Length];
                for (int idx = 0; idx < signal.Length; idx++)
                {
                    domain[idx] = m_df * idx / 1e6;
                }

                #region Muestra posicion de maxima amplitud

                // With the peak at bin 51 and that spacing, the frequency is about 4.98 MHz and
                // the box shows 5.0 Mhz.
                if (max_tmp_id != -1)
                {
                    m_frequency_maximum_amplitude = domain[max_tmp_id];
                    MaximumTextBox.Text = ivCultureHelper.DoubleToString("{0:F1} Mhz", m_frequency_maximum_amplitude);
                }
                else
                {
                    MaximumTextBox.Text = "";
                }
                #endregion


                // Adding signals

                if (!m_signals[(int)DRAW_SIGNALS.FFT].Plot.Visible)
                {
                    m_signals[(int)DRAW_SIGNALS.FFT].Plot.Visible = true;
                }
                // Replaces the previous data of index 0; the channel bandwidth readout is not
                // recomputed for the new frame.
                m_signals[(int)DRAW_SIGNALS.FFT].Plot.PlotXY(domain, signal);
                #endregion
            }
        }

        /// <summary>
        /// Copies the returned lists into member buffers, reusing arrays whose length is unchanged,
        /// so a run of equal-sized frames allocates nothing after the first. The member lists only
        /// grow: entries beyond the incoming count keep their old contents.
        /// </summary>
        void CopySignals(
            List<double[]> signals_rf,
            List<double[]> signals_sp,
            List<uint> valid_values
            )
        {
            if (m_signals_amp == null)
            {
                m_signals_amp = new List<double[]> ();
            }

            if (m_signals_sp == null)
            {
                m_signals_sp = new List<double[]>();
            }

            // Capacity is raised ahead of the Add calls so the list does not resize step by step.
            if (m_signals_amp.Capacity < signals_rf.Capacity)
            {
                m_signals_amp.Capacity = signals_rf.Capacity;
            }

            if (m_signals_sp.Capacity < signals_sp.Capacity)
            {
                m_signals_sp.Capacity = signals_sp.Capacity;
            }

            // New slots get arrays sized from the source; the copy loop below fills them.
            for (int idx = m_signals_amp.Count; idx < signals_rf.Count; idx++)
            {
                m_signals_amp.Add(new double[signals_rf[idx].Length]);
            }

            for (int idx = m_signals_sp.Count; idx < signals_sp.Count; idx++)
            {
                m_signals_sp.Add(new double[signals_sp[idx].Length]);
            }

            for (int idx = 0; idx < signals_rf.Count; idx++ )
            {
                // A length change, such as a new sample count, replaces the array so that CopyTo
                // always copies into an array of exactly the source's size.
                if (m_signals_amp[idx].Length != signals_rf[idx].Length)
                {
                    m_signals_amp[idx] = new double[signals_rf[idx].Length];
                }
                signals_rf[idx].CopyTo(m_signals_amp[idx], 0);
            }

            for (int idx = 0; idx < signals_sp.Count; idx++)
            {
                if (m_signals_sp[idx].Length != signals_sp[idx].Length)
                {
                    m_signals_sp[idx] = new double[signals_sp[idx].Length];
                }
                signals_sp[idx].CopyTo(m_signals_sp[idx], 0);
            }

            if (m_valid_values == null)
            {
                m_valid_values = new List<uint>();
            }

            // Here capacity is compared with Count, while the lists above compare capacity with
            // capacity.
            if (m_valid_values.Capacity < valid_values.Count)
            {
                m_valid_values.Capacity = valid_values.Count;
            }

            for (int idx = m_valid_values.Count; idx < valid_values.Count; idx++)
            {
                m_valid_values.Add(0);
            }

            for (int idx = 0; idx < valid_values.Count; idx++ )
            {
                m_valid_values[idx] = valid_values[idx];
            }
        }

        /// <summary>
        /// Event handler used when the control is connected with the electronic system
        /// </summary>
        void OnConnected(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler used when the control is disconnected from the electronic system
        /// </summary>
        private void OnDisconnected(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handle for we can know when a property of the active physical
        /// channel has been hanged
        /// </summary>
        private void OnElectronicSystemActivePhisicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs e)
        {
            // Only changes to the channel this panel shows are handled; changes to other channels
            // are ignored.
            if (e.Channel != m_physical_channel)
            {
                return;
            }

            // Filter and cable-unit changes redraw the axes, the filter curve and the window; a
            // first-sample change only refreshes the window's distance fields; ShowFilter redraws
            // the filter and window without touching the axes.
            switch (e.Changed)
            {
                case ivPhysicalChannel.Changes.IIRFilter:
                    RefreshAxis();
                    DrawIIRFilter();
                    DrawFilterWindow();
                    break;

                case ivPhysicalChannel.Changes.CableCorrectionUnit:
                    RefreshAxis();
                    DrawIIRFilter();
                    DrawFilterWindow();
                    break;

                case ivPhysicalChannel.Changes.CalFirstSampleAdquisition: // cambio en rango, offset o start y length
                    DrawFilterWindow();
                    break;

                case ivPhysicalChannel.Changes.ShowFilter:
                    DrawIIRFilter();
                    DrawFilterWindow();
                    break;
            }
        }

        /// <summary>
        /// Plots the receiver filter's designed amplitude response at index 1, for whichever module
        /// type the channel's RX setting belongs to. It then moves the yellow reference line to
        /// BandWidthNumericEdit's level and recomputes the bandwidth. The curve is cyan when the
        /// filter is enabled and red when it is not; module types without a case leave the previous
        /// curve.
        /// </summary>
        private void DrawIIRFilter()
        {
            // While Show Filter is off nothing is replotted, so the hidden curve keeps its last
            // data.
            if (!m_show_filter)
            {
                return;
            }

            if (m_physical_channel == null || m_rf_channel == null)
            {
                return;
            }

            if (!m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.Visible)
            {
                m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.Visible = true;
            }

            double[] domain;
            double[] range;

            // The cast to ivF1PhysicalChannel throws if the active channel is another type; each
            // case then casts SettingRX to the setting class of its module.
            switch (((ivF1PhysicalChannel)m_physical_channel).SettingRX.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                case WivF1.WF1_MODULE_TYPE.FPR8_C:
                    ivSettingFPR8 setting_fpr8 = (ivSettingFPR8)((ivF1PhysicalChannel)m_physical_channel).SettingRX;
                    if (setting_fpr8 == null)
                    {
                        return;
                    }
                    domain = new double[setting_fpr8.IIRFilter.FilterDesign.Amplitude.Length];
                    range = new double[setting_fpr8.IIRFilter.FilterDesign.Amplitude.Length];

                    for(int idx = 0; idx < setting_fpr8.IIRFilter.FilterDesign.Amplitude.Length; idx++)
                    {
                        range[idx] = (setting_fpr8.IIRFilter.FilterDesign.Amplitude[idx]);
                        // The N response points are spread evenly from 0 to half the filter's
                        // sampling frequency, in MHz. With N = 513 and 100 MHz, point 512 is
                        // 50 MHz and point 256 is 25 MHz.
                        domain[idx] = (setting_fpr8.IIRFilter.FilterDesign.SamplingFrequency) * (idx / (2.0 * (domain.Length - 1)));
                    }

                    // Has to come before ComputeBandwidth, which reads the curve back from the
                    // plot rather than from the setting.
                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.PlotXY(domain, range);
                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.YPosition = BandWidthNumericEdit.Value;
                    
                    ComputeBandwidth(BandWidthNumericEdit.Value);

                    if (setting_fpr8.IIRFilter.Enable)
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Cyan;
                    }
                    else
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Red;
                    }

                    break;

                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:

                    ivSettingFPR8A setting_pra = (ivSettingFPR8A)((ivF1PhysicalChannel)m_physical_channel).SettingRX;
                    if (setting_pra == null)
                    {
                        return;
                    }
                    domain = new double[setting_pra.IIRFilter.FilterDesign.Amplitude.Length];
                    range = new double[setting_pra.IIRFilter.FilterDesign.Amplitude.Length];

                    for (int idx = 0; idx < setting_pra.IIRFilter.FilterDesign.Amplitude.Length; idx++)
                    {
                        range[idx] = (setting_pra.IIRFilter.FilterDesign.Amplitude[idx]);
                        domain[idx] = (setting_pra.IIRFilter.FilterDesign.SamplingFrequency) * (idx / (2.0 * (domain.Length - 1)));
                    }

                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.PlotXY(domain, range);
                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.YPosition = BandWidthNumericEdit.Value;

                    ComputeBandwidth(BandWidthNumericEdit.Value);

                    if (setting_pra.IIRFilter.Enable)
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Cyan;
                    }
                    else
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Red;
                    }

                    break;

                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    
                    ivSettingFTT2 achillies_setting = (ivSettingFTT2)((ivF1PhysicalChannel)m_physical_channel).SettingRX;
                    if (achillies_setting == null)
                    {
                        return;
                    }
                    domain = new double[achillies_setting.IIRFilter.FilterDesign.Amplitude.Length];
                    range = new double[achillies_setting.IIRFilter.FilterDesign.Amplitude.Length];

                    for (int idx = 0; idx < achillies_setting.IIRFilter.FilterDesign.Amplitude.Length; idx++)
                    {
                        range[idx] = (achillies_setting.IIRFilter.FilterDesign.Amplitude[idx]);
                        domain[idx] = (achillies_setting.IIRFilter.FilterDesign.SamplingFrequency) * (idx / (2.0 * (domain.Length - 1)));
                    }

                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.PlotXY(domain, range);
                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.YPosition = BandWidthNumericEdit.Value;

                    ComputeBandwidth(BandWidthNumericEdit.Value);

                    if (achillies_setting.IIRFilter.Enable)
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Cyan;
                    }
                    else
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Red;
                    }

                    break;

                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                case WivF1.WF1_MODULE_TYPE.FPA128M_T:
                case WivF1.WF1_MODULE_TYPE.FPA128M_HV:

                    ivSettingFPA128M setting_fpa128m = (ivSettingFPA128M)((ivF1PhysicalChannel)m_physical_channel).SettingRX;
                    if (setting_fpa128m == null)
                    {
                        return;
                    }
                    domain = new double[setting_fpa128m.IIRFilter.FilterDesign.Amplitude.Length];
                    range = new double[setting_fpa128m.IIRFilter.FilterDesign.Amplitude.Length];

                    for (int idx = 0; idx < setting_fpa128m.IIRFilter.FilterDesign.Amplitude.Length; idx++)
                    {
                        range[idx] = (setting_fpa128m.IIRFilter.FilterDesign.Amplitude[idx]);
                        domain[idx] = (setting_fpa128m.IIRFilter.FilterDesign.SamplingFrequency) * (idx / (2.0 * (domain.Length - 1)));
                    }

                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.PlotXY(domain, range);
                    m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].CursorBeam1.YPosition = BandWidthNumericEdit.Value;

                    ComputeBandwidth(BandWidthNumericEdit.Value);

                    if (setting_fpa128m.IIRFilter.Enable)
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Cyan;
                    }
                    else
                    {
                        m_signals[(int)DRAW_SIGNALS.FILTER_AMPLITUDE].Plot.LineColor = Color.Red;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the window's sample limits as sound-path distances and its frequency limits in
        /// MHz, with half-wavelength tooltips, then places the fuchsia box on the graph. Returns
        /// early when there is no channel or window.
        /// </summary>
        private void DrawFilterWindow()
        {
            if (m_physical_channel == null || m_rf_channel == null || m_rf_channel.FFTFilterWindow == null)
            {
                return;
            }

            mutUnit sound_path_unit = m_physical_channel.SoundPathUnit;

            // StartSignal is stored relative to the first acquired sample, so
            // CalFirstSampleAcquisition is added back before converting to a path; the KeyDown
            // handlers subtract it when storing.
            double path = m_rf_channel.SampleToSoundPath(m_rf_channel.CalFirstSampleAcquisition + m_rf_channel.FFTFilterWindow.StartSignal);
            // The doubled braces build a composite format from the unit: a FormatLabel such as F2
            // yields {0:F2}.
            string str = ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}}", sound_path_unit.FormatLabel),
                m_rf_channel.ConvertSoundPathToUnit(path, sound_path_unit)
                );
            StartSignalTextBox.Text = str;
            UnitsStartLabel.Text = sound_path_unit.Label;

            path = m_rf_channel.SampleToSoundPath(m_rf_channel.CalFirstSampleAcquisition + m_rf_channel.FFTFilterWindow.EndSignal);
            str = ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}}", sound_path_unit.FormatLabel),
                m_rf_channel.ConvertSoundPathToUnit(path, sound_path_unit)
                );
            EndSignalTextBox.Text = str;
            UnitsEndLabel.Text = sound_path_unit.Label;

            LowerFrequencyTextBox.Text = m_rf_channel.FFTFilterWindow.StartFreq.ToString();
            UpperFrequencyTextBox.Text = m_rf_channel.FFTFilterWindow.EndFreq.ToString();
            
            // v/(2f) is half the wavelength at the start frequency, with f converted from MHz to
            // Hz; a speed of 5900 at 5 MHz gives 5.9e-4 before unit conversion. A frequency of 0
            // gives infinity, since this is double division.
            double depth = (m_rf_channel.MaterialSoundSpeed / 2) / (m_rf_channel.FFTFilterWindow.StartFreq * 1E6);                            
            ToolTip.SetToolTip(LowerFrequencyTextBox, ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}} {{1}}", sound_path_unit.FormatLabel), 
                m_rf_channel.ConvertSoundPathToUnit(depth, sound_path_unit),
                sound_path_unit.Label
                ));

            depth = (m_rf_channel.MaterialSoundSpeed / 2) / (m_rf_channel.FFTFilterWindow.EndFreq * 1E6);
            ToolTip.SetToolTip(UpperFrequencyTextBox, ivCultureHelper.DoubleToString(
                string.Format("{{0:{0}}} {{1}}", sound_path_unit.FormatLabel), 
                m_rf_channel.ConvertSoundPathToUnit(depth, sound_path_unit), 
                sound_path_unit.Label
                ));

            // If setting either range throws, the box is hidden and the window marked disabled;
            // success marks it enabled. Enable is therefore rewritten on every draw and ends up
            // reflecting only this outcome.
            try
            {
                m_filter_window.XRange = new NationalInstruments.UI.Range(m_rf_channel.FFTFilterWindow.StartFreq, m_rf_channel.FFTFilterWindow.EndFreq);
                m_filter_window.YRange = new NationalInstruments.UI.Range(-80, 0);
                if (!m_filter_window.Visible)
                {
                    m_filter_window.Visible = true;
                }

                m_rf_channel.FFTFilterWindow.Enable = true;
            }
            catch
            {
                m_rf_channel.FFTFilterWindow.Enable = false;
                if (m_filter_window.Visible)
                {
                    m_filter_window.Visible = false;
                }
            }
        }

        /// <summary>
        /// Nestable suspend: only the first call starts FFT.BeginUpdate, and each call has to be
        /// paired with UnlockUpdate.
        /// </summary>
        public void LockUpdate()
        {
            if (m_lock_update == 0)
            {
                FFT.BeginUpdate();
            }

            m_lock_update++;
        }

        /// <summary>
        /// The last unlock ends the batch and repaints the control; extra calls are clamped at
        /// zero.
        /// </summary>
        public void UnlockUpdate()
        {
            m_lock_update--;
            if (m_lock_update < 0)
            {
                m_lock_update = 0;
            }

            if (m_lock_update == 0)
            {
                FFT.EndUpdate();
                Refresh();
            }
        }

        /// <summary>
        /// Creates a plot bound to m_xAxis and m_yAxis, with hidden range and point annotations and
        /// two hidden cursors tied to it, and appends the entry to m_signals, so the call order
        /// sets the DRAW_SIGNALS indices. The Lock/UnlockUpdate pair makes the graph repaint once.
        /// </summary>
        private void AddPlot(PlotEntry plot, System.Drawing.Color LineColor)
        {
            LockUpdate();

            if (m_signals == null)
            {
                m_signals = new List<PlotEntry>();
            }

            plot.Plot = new ScatterPlot();
            plot.Plot.ProcessSpecialValues = false;
            plot.Plot.CanScaleXAxis = false;
            plot.Plot.CanScaleYAxis = false;
            plot.Plot.LineColor = LineColor;
            plot.Plot.PointColor = System.Drawing.Color.Red;
            plot.Plot.PointStyle = PointStyle.None;
            plot.Plot.XAxis = m_xAxis;
            plot.Plot.YAxis = m_yAxis;
            FFT.Plots.Add(plot.Plot);

            plot.CursorDistance = new XYRangeAnnotation();
            plot.CursorDistance.CaptionForeColor = LineColor;
            plot.CursorDistance.ArrowColor = LineColor;
            plot.CursorDistance.ArrowHeadStyle = ArrowStyle.None;
            plot.CursorDistance.ArrowLineStyle = LineStyle.None;
            plot.CursorDistance.RangeZOrder = AnnotationZOrder.BelowDataPlots;
            plot.CursorDistance.RangeFillStyle = NationalInstruments.UI.FillStyle.None;
            plot.CursorDistance.RangeLineColor = LineColor;
            plot.CursorDistance.ToolTipMode = AnnotationToolTipMode.ActiveTargetsOrHotSpots;
            plot.CursorDistance.InteractionMode = AnnotationInteractionMode.TransparentWhenLocked;
            plot.CursorDistance.CaptionAlignment = new AnnotationCaptionAlignment(BoundsAlignment.BottomLeft, 0, 0);
            plot.CursorDistance.Visible = false;
            FFT.Annotations.Add(plot.CursorDistance);

            plot.CursorPosition = new XYPointAnnotation();
            plot.CursorPosition.CaptionForeColor = LineColor;
            plot.CursorPosition.ArrowColor = LineColor;
            plot.CursorPosition.ArrowHeadStyle = ArrowStyle.EmptyTriangle;
            plot.CursorPosition.ShapeZOrder = AnnotationZOrder.AboveDataPlots;
            plot.CursorPosition.ShapeStyle = ShapeStyle.Oval;
            plot.CursorPosition.ShapeFillStyle = NationalInstruments.UI.FillStyle.None;
            plot.CursorPosition.ShapeLineColor = LineColor;
            plot.CursorPosition.ToolTipMode = AnnotationToolTipMode.ActiveTargetsOrHotSpots;
            plot.CursorPosition.InteractionMode = AnnotationInteractionMode.TransparentWhenLocked;
            plot.CursorPosition.ShapeSize = new System.Drawing.Size(10, 10);
            plot.CursorPosition.CaptionAlignment = new AnnotationCaptionAlignment(BoundsAlignment.BottomLeft, 0, 0);
            plot.CursorPosition.Visible = false;
            FFT.Annotations.Add(plot.CursorPosition);

            plot.CursorBeam1 = new XYCursor();
            plot.CursorBeam1.Color = Color.Red;
            // Binding a cursor to the plot is what lets CursorSnapMode.ToPlot make it follow that
            // plot's points.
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

            m_signals.Add(plot);
            
            UnlockUpdate();
        }

        /// <summary>
        /// Plots a slice of caller-supplied buffers at the given m_signals index; startIndex and
        /// length select the points, and the plot is made visible first.
        /// </summary>
        public void DrawSignal(int signal, double[] sp_buffer, double[] signal_buffer, uint startIndex, uint length)
        {
            // Adding signals
            if (!m_signals[signal].Plot.Visible)
            {
                m_signals[signal].Plot.Visible = true;
            }
            m_signals[signal].Plot.PlotXY(sp_buffer, signal_buffer, (int)startIndex, (int)length);
        }

        /// <summary>
        /// Index-to-enum cast: the combo's items must stay in the order of the enum's numeric
        /// values.
        /// </summary>
        private void SpectrumDisplayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SpectrumDisplayUnits = (DisplayUnits)SpectrumDisplayComboBox.SelectedIndex;
        }

        private void SpectrumScalingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SpectrumScalingMode = (ScalingMode)SpectrumScalingComboBox.SelectedIndex;
        }

        private void SpectrumTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SpectrumType = (SpectrumType)SpectrumTypeComboBox.SelectedIndex;
        }

        /// <summary>
        /// Index -1, meaning no selection, and any other index fall back to linear.
        /// </summary>
        private void FrequencyAxisTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (FrequencyAxisTypeComboBox.SelectedIndex)
            {
                case 0:
                    m_xAxis.ScaleType = NationalInstruments.UI.ScaleType.Linear;
                    return;

                case 1:
                    m_xAxis.ScaleType = NationalInstruments.UI.ScaleType.Logarithmic;
                    return;

                default:
                    m_xAxis.ScaleType = NationalInstruments.UI.ScaleType.Linear;
                    return;
            }
        }

        /// <summary>
        /// Same mapping as the frequency axis, applied to the main Y axis.
        /// </summary>
        private void AmplitudeAxisTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (AmplitudeAxisTypeComboBox.SelectedIndex)
            {
                case 0:
                    m_yAxis.ScaleType = NationalInstruments.UI.ScaleType.Linear;
                    return;

                case 1:
                    m_yAxis.ScaleType = NationalInstruments.UI.ScaleType.Logarithmic;
                    return;

                default:
                    m_yAxis.ScaleType = NationalInstruments.UI.ScaleType.Linear;
                    return;
            }
        }
        
        /// <summary>
        /// Writes each spectrum cursor as frequency and dB, plus their difference: C1 at 10.0 MHz
        /// -3 dB and C2 at 14.5 MHz -9 dB give 4.5 MHz 6.0 dB. The dB difference is signed C1 minus
        /// C2; the MHz difference is absolute.
        /// </summary>
        private void RefreshMeasuresCursors()
        {

            if (m_rf_channel == null)
            {
                return;
            }

            mutUnit amplitude_unit = m_physical_channel.AmplitudeUnit;
            
            XYCursor cursor1 = m_signals[0].CursorBeam1;
            XYCursor cursor2 = m_signals[0].CursorBeam2;

            // actualizando grafica
            string str = ivCultureHelper.DoubleToString("{0:F1} dB", cursor1.YPosition);
            string str_freq = ivCultureHelper.DoubleToString("{0:F1} MHz", cursor1.XPosition);
            TextBoxCursor1.Text = str_freq + " " + str;

            str = ivCultureHelper.DoubleToString("{0:F1} dB", cursor2.YPosition);
            str_freq = ivCultureHelper.DoubleToString("{0:F1} MHz", cursor2.XPosition);
            TextBoxCursor2.Text = str_freq + " " + str;

            string tmp_str2 = ivCultureHelper.DoubleToString("{0:F1} dB", (cursor1.YPosition - cursor2.YPosition));
            string tmp_str3 = ivCultureHelper.DoubleToString("{0:F1} MHz", Math.Abs((cursor1.XPosition-cursor2.XPosition)));

            TextBoxCursorDifference.Text = tmp_str3 + " " + tmp_str2;
        }

        private void ProcessStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Process = (SPECTRUM_PROCESS)ProcessStripComboBox.SelectedIndex;
        }

        /// <summary>
        /// Cambio del ancho de banda del filtro en BandWidthNumericEdit
        /// </summary>
        private void OnBandWidthAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Moves reported as Arrowing are ignored, as in the cursor handler.
            if (e.Action == NationalInstruments.UI.Action.Arrowing)
            {
                return;
            }
            // m_signals[1] is the filter curve; its yellow line moves to the typed level before
            // the recomputation.
            m_signals[1].CursorBeam1.YPosition = BandWidthNumericEdit.Value;
            ComputeBandwidth(BandWidthNumericEdit.Value);
        }

        /// <summary>
        /// Indicador de ancho de banda a la derecha de la gráfica (Inferior)
        /// </summary>
        private void ComputeBandwidth(double p)
        {
            double[] range = m_signals[1].Plot.GetYData();
            double[] domain = m_signals[1].Plot.GetXData();
            int start = -1;
            int end = -1;
            double f1 = 0;
            double f2 = 0;
            double bandwidth_tmp = 0;
            bool tmp_cond = false;
            for (int idx = 0; idx < range.Length - 1; idx++)
            {
                tmp_cond = false;
                // Either direction counts, so both the rising and the falling edge of a passband
                // are found.
                if ((range[idx] <= p && range[idx + 1] >= p) || (range[idx] >= p && range[idx + 1] <= p))
                {
                    tmp_cond = true;
                }
                
                if(tmp_cond)
                {
                    // Points at 10 and 11 MHz with -2 and -4 dB and p = -3 give 10 + 1·(-1)/(-2) =
                    // 10.5 MHz.
                    double freq = domain[idx] + ((domain[idx + 1] - domain[idx]) * (p - range[idx]) / (range[idx + 1] - range[idx]));
                    if (start == -1)
                    {
                        start = idx;
                        f1 = freq;
                    }
                    else if (end == -1 && freq - f1>= m_minimum_bandwidth) 
                    {
                        // With f1 = 5.0, a crossing at 5.05 is skipped and one at 12.3 is taken,
                        // giving 7.3 MHz; crossings after that are ignored.
                        end = idx;
                        f2 = freq;
                    }
                }
                
            } //fin del for
            if (start != -1 && end != -1)
            {
                bandwidth_tmp = f2 - f1;
            }
            BandWidthTextBox.Text = ivCultureHelper.DoubleToString("{0:F1} Mhz", bandwidth_tmp);
        }

        /// <summary>
        /// Indicador de ancho de banda a la derecha de la gráfica (Superior)
        /// </summary>
        private void ComputeChannelBandwidth(double p)
        {
            double[] range = m_signals[0].Plot.GetYData();
            double[] domain = m_signals[0].Plot.GetXData();
            int start = -1;
            int end = -1;
            double f1 = 0;
            double f2 = 0;
            double bandwidth_tmp = 0;
            bool tmp_cond = false;
            for (int idx = 0; idx < range.Length - 1; idx++)
            {
                tmp_cond = false;
                if ((range[idx] <= p && range[idx + 1] >= p) || (range[idx] >= p && range[idx + 1] <= p))
                {
                    tmp_cond = true;
                }

                if (tmp_cond)
                {
                    double freq = domain[idx] + ((domain[idx + 1] - domain[idx]) * (p - range[idx]) / (range[idx + 1] - range[idx]));
                    if (start == -1)
                    {
                        start = idx;
                        f1 = freq;
                    }
                    else if (freq - f1 >= m_minimum_bandwidth)
                    {
                        // Unlike ComputeBandwidth, end is overwritten by every later crossing far
                        // enough from f1, so f2 is the last qualifying one: crossings at 5.0, 12.3
                        // and 30.0 give 25.0 MHz.
                        end = idx;
                        f2 = freq;
                    }
                }

            } //fin del for
            if (start != -1 && end != -1)
            {
                bandwidth_tmp = f2 - f1;
            }
            ChannelBandWidthTextBox.Text = ivCultureHelper.DoubleToString("{0:F1} Mhz", bandwidth_tmp);
        }

        /// <summary>
        /// Shows or hides the filter curve and its reference line; the flag also stops
        /// DrawIIRFilter from replotting while the curve is hidden.
        /// </summary>
        private void OnShowFilter(object sender, EventArgs e)
        {
            m_show_filter = ShowFilterButton.Checked;

            m_signals[1].Plot.Visible = ShowFilterButton.Checked;
            m_signals[1].CursorBeam1.Visible = ShowFilterButton.Checked;
        }

        /// <summary>
        /// Freezing stops UpdateLastFrame and RefreshSignal at their first check, so the last
        /// spectrum stays on screen; cyan marks the frozen trace and lime the live one.
        /// </summary>
        private void OnFreezeSignal(object sender, EventArgs e)
        {
            if (FreezeSignalButton.Checked)
            {
                m_freeze_signal = true;
                m_signals[0].Plot.LineColor = System.Drawing.Color.Cyan;
                
                return;

            }
            else
            {
                m_freeze_signal = false;
                m_signals[0].Plot.LineColor = System.Drawing.Color.Lime;
            }
        }

        /// <summary>
        /// Wheel up zooms by 1.1; anything else, including a zero delta, zooms by 0.9. The lock
        /// pair groups the change into one repaint.
        /// </summary>
        private void OnPlotAreaMouseWheel(object sender, MouseEventArgs e)
        {
            LockUpdate();
            if (e.Delta > 0)
            {
                FFT.ZoomAroundPoint(1.1f);
            }
            else
            {
                FFT.ZoomAroundPoint(0.9f);
            }
            UnlockUpdate();
        }

        /// <summary>
        /// Cambio del ancho de banda de los la channelBandWidthNumerixEdit
        /// </summary>
        private void OnChannelBandWidthAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Arrowing)
            {
                return;
            }

            // The channel reference line and readout change only here, from the edit's value; a
            // new frame does not recompute them.
            CursorReference.YPosition = (ChannelBandWidthNumericEdit.Value);
            ComputeChannelBandwidth(ChannelBandWidthNumericEdit.Value);
        }

        /// <summary>
        /// Enter turns the typed sound path, in the channel's unit, into a sample index relative to
        /// the first acquired sample. The window is then redrawn even when parsing fails; an
        /// unparsable number is ignored.
        /// </summary>
        private void StartSignalTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_rf_channel == null || m_rf_channel.FFTFilterWindow == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                mutUnit sound_path_unit = m_physical_channel.SoundPathUnit;
                
                try
                {
                    double path = Convert.ToDouble(StartSignalTextBox.Text);
                    m_rf_channel.FFTFilterWindow.StartSignal = m_rf_channel.SoundPathToSample(m_rf_channel.ConvertSoundPathToBase(path, sound_path_unit)) - m_rf_channel.CalFirstSampleAcquisition;

                    double start = m_rf_channel.FFTFilterWindow.StartSignal;
                    double end = m_rf_channel.FFTFilterWindow.EndSignal;

                    // With EndSignal 200, a value mapping to -10 becomes 0 and one mapping to 250
                    // becomes 199, one below the end; both tests use the unclamped start read
                    // above.
                    if (start < 0)
                    {
                        m_rf_channel.FFTFilterWindow.StartSignal = 0;
                    }

                    if (start >= end)
                    {
                        end--;
                        if (end < 0)
                        {
                            end = 0;
                        }
                        m_rf_channel.FFTFilterWindow.StartSignal = end;
                    }

                    // A start still at or past the end, such as both at 0, disables the window;
                    // DrawFilterWindow in the finally then sets Enable again from its range check.
                    if (m_rf_channel.FFTFilterWindow.StartSignal >= m_rf_channel.FFTFilterWindow.EndSignal)
                    {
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
        /// Enter applies the typed sound path to the window's end limit, converted in the same way
        /// as the start limit, then redraws the window; an unparsable number is ignored.
        /// </summary>
        private void EndSignalTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_rf_channel == null || m_rf_channel.FFTFilterWindow == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                mutUnit sound_path_unit = m_physical_channel.SoundPathUnit;
                
                try
                {
                    double path = Convert.ToDouble(EndSignalTextBox.Text);
                    m_rf_channel.FFTFilterWindow.EndSignal = m_rf_channel.SoundPathToSample(m_rf_channel.ConvertSoundPathToBase(path, sound_path_unit)) - m_rf_channel.CalFirstSampleAcquisition;

                    double end = m_rf_channel.FFTFilterWindow.EndSignal;
                    double start = m_rf_channel.FFTFilterWindow.StartSignal;
                    // With StartSignal 300, an end mapping to 250 moves the start to 301, capped
                    // at NSamples-1; the check below then disables the window.
                    if (end < start)
                    {
                        start++;
                        if (start >= m_rf_channel.NSamples)
                        {
                            start = m_rf_channel.NSamples - 1;
                        }
                        m_rf_channel.FFTFilterWindow.StartSignal = start;
                    }

                    // Clamps to the last sample: with NSamples 1000, an end of 1200 becomes 999.
                    if (end >= m_rf_channel.NSamples)
                    {
                        m_rf_channel.FFTFilterWindow.EndSignal = (m_rf_channel.NSamples - 1);
                    }

                    if (m_rf_channel.FFTFilterWindow.StartSignal >= m_rf_channel.FFTFilterWindow.EndSignal)
                    {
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
        /// Enter stores the typed lower frequency in MHz without checking it against the upper
        /// frequency. The window is redrawn whether or not parsing succeeds; an unparsable number is
        /// ignored.
        /// </summary>
        private void LowerFrequencyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_rf_channel == null || m_rf_channel.FFTFilterWindow == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    double freq = Convert.ToDouble(LowerFrequencyTextBox.Text);
                    m_rf_channel.FFTFilterWindow.StartFreq = freq;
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
        /// Enter stores the typed upper frequency in MHz, with the same parse and redraw behaviour
        /// as the lower box. No order against the lower frequency is kept here; DrawFilterWindow
        /// hides the box if the range cannot be built.
        /// </summary>
        private void UpperFrequencyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_rf_channel == null || m_rf_channel.FFTFilterWindow == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    double freq = Convert.ToDouble(UpperFrequencyTextBox.Text);
                    m_rf_channel.FFTFilterWindow.EndFreq = freq;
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
    }
}
