/*
 * Charts the per-element delays or apodization factors of a scan's emission and reception focal
 * laws for one chosen shot and focalization point. Setting the scan, shot, point or side, or
 * toggling the Delays radio button, runs SelectFocalLaws, which looks up the laws and builds
 * element-number arrays into shared fields, then calls DrawSeries. The two checkboxes call only
 * DrawSeries, which redraws from those stored fields. DrawSeries binds a red Tx and a blue Rx
 * column series, sets both axis ranges, and in the delays view can mark or subtract the smallest
 * active reception delay.
 */
namespace ivF1.FPA128M
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// Nothing is drawn until Scan is assigned; the shot and focalization point are 1-based and
    /// start at 1.
    /// </summary>
    public class ivFocalLawChart : UserControl
    {
        #region Constants

        /// <summary>
        /// Alpha of the series for the selected side.
        /// </summary>
        private const int ALPHA_SHOWN_SERIES = 127;
        /// <summary>
        /// Alpha of the series for the other side, when it is shown alongside.
        /// </summary>
        private const int ALPHA_NOT_SHOWN_SERIES = 127;

        #endregion // Constants

        #region Private Fields

        private ivKernel.ivDataScan m_data_scan;
        /// <summary>
        /// Set only by SelectFocalLaws; null when the shot or focalization point is out of range,
        /// and DrawSeries then empties the chart.
        /// </summary>
        private ivKernel.ivDataFocalLaw m_emission_focal_law;
        private ivKernel.ivDataFocalLaw m_reception_focal_law;
        /// <summary>
        /// X values for the emission law: element numbers starting at the shot's FirstElement, one
        /// per entry of the law's Delays.
        /// </summary>
        private double[] m_emission_elements;
        private double[] m_reception_elements;
        /// <summary>
        /// 1-based; SelectFocalLaws subtracts one before indexing the shots.
        /// </summary>
        private int m_current_shot;
        private int m_current_focalization_point;
        private bool m_is_emission_selected;
        /// <summary>
        /// DrawSeries clears the chart's Series collection on every draw and re-adds series from
        /// these two references, so they must outlive the collection.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series m_tx_series;
        private System.Windows.Forms.DataVisualization.Charting.Series m_rx_series;
        /// <summary>
        /// Created once and reused; it is on the Y axis only in the delays view with reception
        /// shown and the common delay not excluded.
        /// </summary>
        private StripLine m_common_delay_strip_line;

        #endregion // Private Fields

        #region Components

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Chart chartFocalLaw;
        private Panel panelSelectShot;
        private Panel panelCharts;
        private Panel panelShotSelection;
        private Label label1;
        private Label labelShot;
        private GroupBox groupBoxTx;
        private Panel panelRadioButtons;
        private RadioButton radioButtonApodizations;
        private RadioButton radioButtonDelays;
        private Label labelCurrentFocalizationPoint;
        private Label labelCurrentShot;
        private CheckBox checkBoxShowTxRx;
        private CheckBox checkBoxExcludeCommonTxDelay;

        #endregion // Components

        #region Properties

        public ivKernel.ivDataScan Scan
        {
            get
            {
                return m_data_scan;
            }
            set
            {
                // Assigning the same scan again has no effect; a new scan is drawn at the shot,
                // focus and view already chosen, which the caller sets through their properties.
                if (!ReferenceEquals(m_data_scan, value))
                {
                    m_data_scan = value;
                    if (m_data_scan != null)
                    {
                        // The point label matters only under dynamic focusing, because otherwise
                        // SelectFocalLaws always uses the first focalization point.
                        if (Scan.Swept.DynamicFocusing)
                        {
                            this.label1.Visible = true;
                            this.labelCurrentFocalizationPoint.Visible = true;
                        }
                        else
                        {
                            this.label1.Visible = false;
                            this.labelCurrentFocalizationPoint.Visible = false;
                        }
                        this.SelectFocalLaws();
                    }
                }
            }
        }

        public int CurrentShot
        {
            get
            {
                return m_current_shot;
            }
            set
            {
                // Only a changed value redraws. There is no range check: a shot beyond the
                // emission shot count leaves the laws null and the chart empty.
                if (value != m_current_shot)
                {
                    m_current_shot = value;
                    labelCurrentShot.Text = value.ToString();
                    this.SelectFocalLaws();
                }
            }
        }

        public int CurrentFocalizationPoint
        {
            get
            {
                return m_current_focalization_point;
            }
            set
            {
                // Ignored when the scan has no dynamic focusing; a point beyond NumberOfFocuses
                // clears the chart.
                if (value != m_current_focalization_point)
                {
                    m_current_focalization_point = value;
                    labelCurrentFocalizationPoint.Text = value.ToString();
                    this.SelectFocalLaws();
                }
            }
        }

        public bool IsEmissionSelected
        {
            get
            {
                return m_is_emission_selected;
            }
            set
            {
                if (value != m_is_emission_selected)
                {
                    m_is_emission_selected = value;
                    // The checkbox names the opposite side, for example "Show also Rx" while
                    // emission is selected.
                    checkBoxShowTxRx.Text = string.Format("Show also {0}", m_is_emission_selected ? "Rx" : "Tx");
                    // The exclude checkbox is visible only when the reception series is drawn and
                    // delays are shown; the same rule is repeated in both checkbox and radio
                    // handlers.
                    checkBoxExcludeCommonTxDelay.Visible = (!m_is_emission_selected || checkBoxShowTxRx.Checked) && radioButtonDelays.Checked;
                    this.SelectFocalLaws();
                }
            }
        }

        #endregion // Properties

        #region Constructors

        public ivFocalLawChart()
        {
            // InitializeComponent must run first, because InitSeries reads the chart area it
            // creates.
            InitializeComponent();
            this.m_current_shot = 1;
            this.m_current_focalization_point = 1;
            this.m_is_emission_selected = true;
            this.InitSeries();
        }

        #endregion // Constructors

        #region Private Methods

        /// <summary>
        /// Adds series at indexes 0 and 1, which relies on the designer creating no series; the
        /// tooltip handler tells the sides apart by the name "Emission".
        /// </summary>
        private void InitSeries()
        {
            this.chartFocalLaw.ChartAreas[0].AxisX.Title = "Element";
            this.chartFocalLaw.ChartAreas[0].AxisX.LabelStyle.Format = "F0";
            this.chartFocalLaw.ChartAreas[0].AxisY.LabelStyle.Format = "F3";

            chartFocalLaw.Series.Add("Emission");

            var series = chartFocalLaw.Series[0];
            series.ChartType = SeriesChartType.Column;
            series.ChartArea = chartFocalLaw.ChartAreas[0].Name;
            series.XAxisType = AxisType.Primary;
            series.YAxisType = AxisType.Primary;
            series.XValueType = ChartValueType.Int32;
            series.YValueType = ChartValueType.Double;
            series.Color = Color.FromArgb(ALPHA_SHOWN_SERIES, Color.Red);

            chartFocalLaw.Series.Add("Reception");

            series = chartFocalLaw.Series[1];
            series.ChartType = SeriesChartType.Column;
            series.ChartArea = chartFocalLaw.ChartAreas[0].Name;
            series.XAxisType = AxisType.Primary;
            series.YAxisType = AxisType.Primary;
            series.XValueType = ChartValueType.Int32;
            series.YValueType = ChartValueType.Double;
            series.Color = Color.FromArgb(ALPHA_NOT_SHOWN_SERIES, Color.Blue);

            m_common_delay_strip_line = new StripLine();
            m_tx_series = chartFocalLaw.Series[0];
            m_rx_series = chartFocalLaw.Series[1];
        }

        /// <summary>
        /// Draws from the fields set by SelectFocalLaws, and also runs alone when a checkbox
        /// changes. Each side's data is bound only when that side is visible, so a hidden series
        /// keeps its old points but is not in the collection.
        /// </summary>
        private void DrawSeries()
        {
            // Either law missing removes every series and strip line; the series objects stay in
            // their fields for the next draw.
            if (m_emission_focal_law == null || m_reception_focal_law == null)
            {
                chartFocalLaw.Series.Clear();
                this.chartFocalLaw.ChartAreas[0].AxisY.StripLines.Clear();
                return;
            }

            // A side that is not drawn keeps a maximum of 0, so it does not widen the Y axis.
            double txMax = 0d, rxMax = 0d;
            this.chartFocalLaw.ChartAreas[0].AxisY.Title = radioButtonDelays.Checked ? "Delays (us)" : "Apod. Factor";

            if (m_is_emission_selected || checkBoxShowTxRx.Checked)
            {
                if (radioButtonDelays.Checked)
                {
                    m_tx_series.Points.DataBindXY(m_emission_elements, m_emission_focal_law.Delays);
                    txMax = m_emission_focal_law.Delays.Max();
                }
                else
                {
                    m_tx_series.Points.DataBindXY(m_emission_elements, m_emission_focal_law.Apodizations);
                    txMax = m_emission_focal_law.Apodizations.Max();
                }
            }

            // Cleared on each draw so that the common-delay line appears only in the one branch
            // that re-adds it.
            this.chartFocalLaw.ChartAreas[0].AxisY.StripLines.Clear();
            if (!m_is_emission_selected || checkBoxShowTxRx.Checked)
            {
                if (radioButtonDelays.Checked)
                {
                    // Smallest delay among elements whose ApertureMask entry is true; for delays
                    // {0.5, 0.2, 0.3} with mask {true, false, true} it is 0.3.
                    double minTxDelay = double.MaxValue;
                    for (int i = 0; i < m_reception_focal_law.Delays.Length; i++)
                    {
                        if (m_reception_focal_law.ApertureMask[i] && m_reception_focal_law.Delays[i] < minTxDelay)
                        {
                            minTxDelay = m_reception_focal_law.Delays[i];
                        }
                    }
                    if (!checkBoxExcludeCommonTxDelay.Checked)
                    {
                        m_rx_series.Points.DataBindXY(m_reception_elements, m_reception_focal_law.Delays);
                        rxMax = m_reception_focal_law.Delays.Max();

                        this.chartFocalLaw.ChartAreas[0].AxisY.StripLines.Add(m_common_delay_strip_line);
                        // A zero interval with an offset places a single horizontal line at the
                        // offset, here the common delay.
                        m_common_delay_strip_line.Interval = 0d;
                        m_common_delay_strip_line.IntervalOffset = minTxDelay;
                        m_common_delay_strip_line.BorderWidth = 2;
                        m_common_delay_strip_line.BorderColor = Color.Green;
                        m_common_delay_strip_line.BorderDashStyle = ChartDashStyle.Dash;
                        m_common_delay_strip_line.Text = "Common Rx Delay";
                    }
                    else
                    {
                        // Subtracts the common delay from every element, masked ones included.
                        // Tracing {0.5, 0.2, 0.3} with common 0.3 gives {0.2, -0.1, 0} and rxMax
                        // 0.2.
                        double[] rxDelaysNoCommon = new double[m_reception_focal_law.Delays.Length];
                        rxMax = double.MinValue;
                        for (int i = 0; i < rxDelaysNoCommon.Length; i++)
                        {
                            rxDelaysNoCommon[i] = m_reception_focal_law.Delays[i] - minTxDelay;
                            if (rxDelaysNoCommon[i] > rxMax)
                            {
                                rxMax = rxDelaysNoCommon[i];
                            }
                        }

                        m_rx_series.Points.DataBindXY(m_reception_elements, rxDelaysNoCommon);
                    }
                }
                else
                {
                    m_rx_series.Points.DataBindXY(m_reception_elements, m_reception_focal_law.Apodizations);
                    rxMax = m_reception_focal_law.Apodizations.Max();
                }
            }

            // X spans the first to the last element of both sides, padded by one. For Tx elements
            // 1..16 and Rx elements 5..20, the axis runs from 0 to 21. The arrays are built
            // ascending, so the first and last entries are the extremes.
            if (checkBoxShowTxRx.Checked)
            {
                chartFocalLaw.ChartAreas[0].AxisX.Minimum = Math.Min(m_emission_elements[0], m_reception_elements[0]) - 1;
                chartFocalLaw.ChartAreas[0].AxisX.Maximum = Math.Max(m_emission_elements[m_emission_elements.Length - 1], m_reception_elements[m_reception_elements.Length - 1]) + 1;

                // When every drawn maximum is zero, Y uses 0..1 so the axis still has a range.
                if (DoubleEquals(rxMax, 0d) && DoubleEquals(txMax, 0d))
                {
                    chartFocalLaw.ChartAreas[0].AxisY.Minimum = 0d;
                    chartFocalLaw.ChartAreas[0].AxisY.Maximum = 1d;
                }
                else
                {
                    chartFocalLaw.ChartAreas[0].AxisY.Minimum = 0d;
                    chartFocalLaw.ChartAreas[0].AxisY.Maximum = Math.Max(txMax, rxMax);
                }
            }
            else if (m_is_emission_selected)
            {
                chartFocalLaw.ChartAreas[0].AxisX.Minimum = m_emission_elements[0] - 1;
                chartFocalLaw.ChartAreas[0].AxisX.Maximum = m_emission_elements[m_emission_elements.Length - 1] + 1;

                if (DoubleEquals(txMax, 0d))
                {
                    chartFocalLaw.ChartAreas[0].AxisY.Minimum = 0d;
                    chartFocalLaw.ChartAreas[0].AxisY.Maximum = 1d;
                }
                else
                {
                    chartFocalLaw.ChartAreas[0].AxisY.Minimum = 0d;
                    chartFocalLaw.ChartAreas[0].AxisY.Maximum = txMax;
                }
            }
            else
            {
                chartFocalLaw.ChartAreas[0].AxisX.Minimum = m_reception_elements[0] - 1;
                chartFocalLaw.ChartAreas[0].AxisX.Maximum = m_reception_elements[m_reception_elements.Length - 1] + 1;

                if (DoubleEquals(rxMax, 0d))
                {
                    chartFocalLaw.ChartAreas[0].AxisY.Minimum = 0d;
                    chartFocalLaw.ChartAreas[0].AxisY.Maximum = 1d;
                }
                else
                {
                    chartFocalLaw.ChartAreas[0].AxisY.Minimum = 0d;
                    chartFocalLaw.ChartAreas[0].AxisY.Maximum = rxMax;
                }
            }

            m_tx_series.Color = Color.FromArgb(m_is_emission_selected ? ALPHA_SHOWN_SERIES : ALPHA_NOT_SHOWN_SERIES, Color.Red);
            m_rx_series.Color = Color.FromArgb(!m_is_emission_selected ? ALPHA_SHOWN_SERIES : ALPHA_NOT_SHOWN_SERIES, Color.Blue);

            // Only the visible series are re-added: both series, or just the selected side.
            chartFocalLaw.Series.Clear();
            if (checkBoxShowTxRx.Checked)
            {
                chartFocalLaw.Series.Add(m_tx_series);
                chartFocalLaw.Series.Add(m_rx_series);
            }
            else
                chartFocalLaw.Series.Add(m_is_emission_selected ? m_tx_series : m_rx_series);
        }

        /// <summary>
        /// Rebuilds all four law and element fields from Scan, CurrentShot and
        /// CurrentFocalizationPoint, then redraws. If Scan is null it does nothing and keeps the
        /// old fields.
        /// </summary>
        private void SelectFocalLaws()
        {
            if (Scan == null)
                return;

            // Converts to 0-based indexes; CurrentShot 3 reads Shots[2].
            int shotIndex = CurrentShot - 1;
            int fpIndex = CurrentFocalizationPoint - 1;
            ivKernel.ivDataFocalLaw emissionFocalLaw = null, receptionFocalLaw = null;
            double[] emissionElements = null, receptionElements = null;
            // A shot index at or past the emission shot count leaves all four fields null, so
            // DrawSeries clears the chart.
            if (Scan.Swept.Emission.Shots.Count > shotIndex)
            {
                emissionFocalLaw = Scan.Swept.Emission.Shots[shotIndex].FocalLaw;
                emissionElements = new double[emissionFocalLaw.Delays.Length];
                for (int i = 0; i < emissionFocalLaw.Delays.Length; i++)
                {
                    // Numbers the elements from the shot's FirstElement; FirstElement 5 with 4
                    // delays gives 5, 6, 7, 8.
                    emissionElements[i] = i + Scan.Swept.Emission.Shots[shotIndex].FirstElement;
                }
                if (Scan.Swept.DynamicFocusing)
                {
                    // Dynamic focusing picks the reception law of the chosen focalization point,
                    // or null when the index reaches NumberOfFocuses.
                    receptionFocalLaw = Scan.Swept.NumberOfFocuses <= fpIndex ? null : Scan.Swept.Reception.Shots[shotIndex].FocalizationPoints[fpIndex].FocalLaw;
                }
                else
                {
                    // Without dynamic focusing, every shot uses its first focalization point.
                    receptionFocalLaw = Scan.Swept.Reception.Shots[shotIndex].FocalizationPoints[0].FocalLaw;
                }
                if (receptionFocalLaw != null)
                {
                    receptionElements = new double[receptionFocalLaw.Delays.Length];
                    for (int i = 0; i < receptionFocalLaw.Delays.Length; i++)
                    {
                        receptionElements[i] = i + Scan.Swept.Reception.Shots[shotIndex].FirstElement;
                    }
                }
            }

            // All four fields are replaced together before drawing, so the laws and their element
            // arrays always match.
            m_emission_focal_law = emissionFocalLaw;
            m_reception_focal_law = receptionFocalLaw;
            m_emission_elements = emissionElements;
            m_reception_elements = receptionElements;

            this.DrawSeries();
        }

        /// <summary>
        /// Because double.Epsilon is the smallest positive double, this holds only when the
        /// difference is exactly zero.
        /// </summary>
        private static bool DoubleEquals(double value1, double value2)
        {
            return Math.Abs(value1 - value2) < double.Epsilon;
        }

        #endregion // Private Methods

        #region Events

        /// <summary>
        /// Fires when Delays is checked or unchecked, so choosing Apodizations also lands here. It
        /// reloads the laws rather than only redrawing.
        /// </summary>
        private void radioButtonDelays_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxExcludeCommonTxDelay.Visible = (!m_is_emission_selected || checkBoxShowTxRx.Checked) && radioButtonDelays.Checked;
            this.SelectFocalLaws();
        }

        /// <summary>
        /// Labels the point by side, using the series name, and by the current view; delays are
        /// shown in microseconds.
        /// </summary>
        private void chartEmission_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                int i = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[i];
                if (radioButtonDelays.Checked)
                {
                    if (e.HitTestResult.Series.Name == "Emission")
                        e.Text = string.Format("Emission. Element {0}. Delay: {1} us", dp.XValue, dp.YValues[0]);
                    else
                        e.Text = string.Format("Reception. Element {0}: Delay: {1} us", dp.XValue, dp.YValues[0]);
                }
                else
                {
                    if (e.HitTestResult.Series.Name == "Emission")
                        e.Text = string.Format("Emission. Element {0}. Ap. Factor: {1}", dp.XValue, dp.YValues[0]);
                    else
                        e.Text = string.Format("Reception. Element {0}. Ap. Factor: {1}", dp.XValue, dp.YValues[0]);
                }
            }
        }

        #endregion // Events

        /// <summary>
        /// Laws are unchanged, so only the visibility rule and the drawing are refreshed.
        /// </summary>
        private void checkBoxShowTxRx_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxExcludeCommonTxDelay.Visible = (!m_is_emission_selected || checkBoxShowTxRx.Checked) && radioButtonDelays.Checked;
            this.DrawSeries();
        }

        /// <summary>
        /// Switches between raw reception delays with a marker line and delays relative to the
        /// common delay.
        /// </summary>
        private void checkBoxExcludeCommonTxDelay_CheckedChanged(object sender, EventArgs e)
        {
            this.DrawSeries();
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Delays is checked here before its handler is attached, so no redraw runs during
        /// construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.chartFocalLaw = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panelSelectShot = new System.Windows.Forms.Panel();
            this.panelShotSelection = new System.Windows.Forms.Panel();
            this.checkBoxExcludeCommonTxDelay = new System.Windows.Forms.CheckBox();
            this.checkBoxShowTxRx = new System.Windows.Forms.CheckBox();
            this.labelCurrentFocalizationPoint = new System.Windows.Forms.Label();
            this.labelCurrentShot = new System.Windows.Forms.Label();
            this.panelRadioButtons = new System.Windows.Forms.Panel();
            this.radioButtonApodizations = new System.Windows.Forms.RadioButton();
            this.radioButtonDelays = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.labelShot = new System.Windows.Forms.Label();
            this.panelCharts = new System.Windows.Forms.Panel();
            this.groupBoxTx = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.chartFocalLaw)).BeginInit();
            this.panelSelectShot.SuspendLayout();
            this.panelShotSelection.SuspendLayout();
            this.panelRadioButtons.SuspendLayout();
            this.panelCharts.SuspendLayout();
            this.groupBoxTx.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartFocalLaw
            // 
            this.chartFocalLaw.BackColor = System.Drawing.Color.Gainsboro;
            chartArea2.Name = "ChartArea1";
            chartArea2.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.chartFocalLaw.ChartAreas.Add(chartArea2);
            this.chartFocalLaw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartFocalLaw.Location = new System.Drawing.Point(3, 16);
            this.chartFocalLaw.Name = "chartFocalLaw";
            this.chartFocalLaw.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Bright;
            this.chartFocalLaw.Size = new System.Drawing.Size(460, 262);
            this.chartFocalLaw.TabIndex = 0;
            this.chartFocalLaw.Text = "chart1";
            this.chartFocalLaw.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chartEmission_GetToolTipText);
            // 
            // panelSelectShot
            // 
            this.panelSelectShot.Controls.Add(this.panelShotSelection);
            this.panelSelectShot.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSelectShot.Location = new System.Drawing.Point(2, 2);
            this.panelSelectShot.Name = "panelSelectShot";
            this.panelSelectShot.Size = new System.Drawing.Size(466, 45);
            this.panelSelectShot.TabIndex = 1;
            // 
            // panelShotSelection
            // 
            this.panelShotSelection.Controls.Add(this.checkBoxExcludeCommonTxDelay);
            this.panelShotSelection.Controls.Add(this.checkBoxShowTxRx);
            this.panelShotSelection.Controls.Add(this.labelCurrentFocalizationPoint);
            this.panelShotSelection.Controls.Add(this.labelCurrentShot);
            this.panelShotSelection.Controls.Add(this.panelRadioButtons);
            this.panelShotSelection.Controls.Add(this.label1);
            this.panelShotSelection.Controls.Add(this.labelShot);
            this.panelShotSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShotSelection.ForeColor = System.Drawing.SystemColors.Window;
            this.panelShotSelection.Location = new System.Drawing.Point(0, 0);
            this.panelShotSelection.Margin = new System.Windows.Forms.Padding(0);
            this.panelShotSelection.Name = "panelShotSelection";
            this.panelShotSelection.Size = new System.Drawing.Size(466, 42);
            this.panelShotSelection.TabIndex = 29;
            // 
            // checkBoxExcludeCommonTxDelay
            // 
            this.checkBoxExcludeCommonTxDelay.AutoSize = true;
            this.checkBoxExcludeCommonTxDelay.Location = new System.Drawing.Point(108, 24);
            this.checkBoxExcludeCommonTxDelay.Name = "checkBoxExcludeCommonTxDelay";
            this.checkBoxExcludeCommonTxDelay.Size = new System.Drawing.Size(153, 17);
            this.checkBoxExcludeCommonTxDelay.TabIndex = 10;
            this.checkBoxExcludeCommonTxDelay.Text = "Exclude common Rx Delay";
            this.checkBoxExcludeCommonTxDelay.UseVisualStyleBackColor = true;
            this.checkBoxExcludeCommonTxDelay.CheckedChanged += new System.EventHandler(this.checkBoxExcludeCommonTxDelay_CheckedChanged);
            // 
            // checkBoxShowTxRx
            // 
            this.checkBoxShowTxRx.AutoSize = true;
            this.checkBoxShowTxRx.Location = new System.Drawing.Point(108, 6);
            this.checkBoxShowTxRx.Name = "checkBoxShowTxRx";
            this.checkBoxShowTxRx.Size = new System.Drawing.Size(92, 17);
            this.checkBoxShowTxRx.TabIndex = 9;
            this.checkBoxShowTxRx.Text = "Show Also Rx";
            this.checkBoxShowTxRx.UseVisualStyleBackColor = true;
            this.checkBoxShowTxRx.CheckedChanged += new System.EventHandler(this.checkBoxShowTxRx_CheckedChanged);
            // 
            // labelCurrentFocalizationPoint
            // 
            this.labelCurrentFocalizationPoint.AutoSize = true;
            this.labelCurrentFocalizationPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentFocalizationPoint.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.labelCurrentFocalizationPoint.Location = new System.Drawing.Point(63, 26);
            this.labelCurrentFocalizationPoint.Name = "labelCurrentFocalizationPoint";
            this.labelCurrentFocalizationPoint.Size = new System.Drawing.Size(14, 13);
            this.labelCurrentFocalizationPoint.TabIndex = 8;
            this.labelCurrentFocalizationPoint.Text = "1";
            // 
            // labelCurrentShot
            // 
            this.labelCurrentShot.AutoSize = true;
            this.labelCurrentShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentShot.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.labelCurrentShot.Location = new System.Drawing.Point(37, 6);
            this.labelCurrentShot.Name = "labelCurrentShot";
            this.labelCurrentShot.Size = new System.Drawing.Size(14, 13);
            this.labelCurrentShot.TabIndex = 7;
            this.labelCurrentShot.Text = "1";
            // 
            // panelRadioButtons
            // 
            this.panelRadioButtons.Controls.Add(this.radioButtonApodizations);
            this.panelRadioButtons.Controls.Add(this.radioButtonDelays);
            this.panelRadioButtons.Location = new System.Drawing.Point(298, 4);
            this.panelRadioButtons.Name = "panelRadioButtons";
            this.panelRadioButtons.Size = new System.Drawing.Size(110, 36);
            this.panelRadioButtons.TabIndex = 6;
            // 
            // radioButtonApodizations
            // 
            this.radioButtonApodizations.AutoSize = true;
            this.radioButtonApodizations.Location = new System.Drawing.Point(8, 18);
            this.radioButtonApodizations.Name = "radioButtonApodizations";
            this.radioButtonApodizations.Size = new System.Drawing.Size(85, 17);
            this.radioButtonApodizations.TabIndex = 1;
            this.radioButtonApodizations.Text = "Apodizations";
            this.radioButtonApodizations.UseVisualStyleBackColor = true;
            // 
            // radioButtonDelays
            // 
            this.radioButtonDelays.AutoSize = true;
            this.radioButtonDelays.Checked = true;
            this.radioButtonDelays.Location = new System.Drawing.Point(8, 2);
            this.radioButtonDelays.Name = "radioButtonDelays";
            this.radioButtonDelays.Size = new System.Drawing.Size(57, 17);
            this.radioButtonDelays.TabIndex = 0;
            this.radioButtonDelays.TabStop = true;
            this.radioButtonDelays.Text = "Delays";
            this.radioButtonDelays.UseVisualStyleBackColor = true;
            this.radioButtonDelays.CheckedChanged += new System.EventHandler(this.radioButtonDelays_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "DDF Point:";
            this.label1.Visible = false;
            // 
            // labelShot
            // 
            this.labelShot.AutoSize = true;
            this.labelShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShot.Location = new System.Drawing.Point(7, 6);
            this.labelShot.Name = "labelShot";
            this.labelShot.Size = new System.Drawing.Size(32, 13);
            this.labelShot.TabIndex = 2;
            this.labelShot.Text = "Shot:";
            // 
            // panelCharts
            // 
            this.panelCharts.Controls.Add(this.groupBoxTx);
            this.panelCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCharts.Location = new System.Drawing.Point(2, 47);
            this.panelCharts.Name = "panelCharts";
            this.panelCharts.Size = new System.Drawing.Size(466, 281);
            this.panelCharts.TabIndex = 2;
            // 
            // groupBoxTx
            // 
            this.groupBoxTx.Controls.Add(this.chartFocalLaw);
            this.groupBoxTx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTx.ForeColor = System.Drawing.Color.White;
            this.groupBoxTx.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTx.Name = "groupBoxTx";
            this.groupBoxTx.Size = new System.Drawing.Size(466, 281);
            this.groupBoxTx.TabIndex = 0;
            this.groupBoxTx.TabStop = false;
            this.groupBoxTx.Text = "Focal Law Chart";
            // 
            // ivFocalLawChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(470, 0);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.panelCharts);
            this.Controls.Add(this.panelSelectShot);
            this.Name = "ivFocalLawChart";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(426, 330);
            ((System.ComponentModel.ISupportInitialize)(this.chartFocalLaw)).EndInit();
            this.panelSelectShot.ResumeLayout(false);
            this.panelShotSelection.ResumeLayout(false);
            this.panelShotSelection.PerformLayout();
            this.panelRadioButtons.ResumeLayout(false);
            this.panelRadioButtons.PerformLayout();
            this.panelCharts.ResumeLayout(false);
            this.groupBoxTx.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
