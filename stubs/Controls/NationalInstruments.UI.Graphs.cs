// Stand-in for the graphs of NationalInstruments.UI (Measurement Studio): scales and axes, XY plots, cursors and
// annotations, the XY graphs that paint them on Windows Forms, and the digital waveform graph with its data types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Action = NationalInstruments.UI.Action;

namespace NationalInstruments
{
    /// <summary>
    /// This stub has only these two states, while the library's DigitalState has further ones, such
    /// as the off and compare states; DigitalWaveformGraph draws every state other than ForceUp as
    /// low.
    /// </summary>
    public enum DigitalState { ForceDown = 0, ForceUp = 1 }

    /// <summary>The states of all signals at one sample.</summary>
    public class DigitalWaveformSample
    {
        internal DigitalWaveformSample(int signals, DigitalState initial) { States = Enumerable.Repeat(initial, signals).ToArray(); }
        public DigitalState[] States { get; }
    }

    /// <summary>Regular sample timing; only the interval is kept, as the graph places sample k at k intervals.</summary>
    public class WaveformTiming
    {
        WaveformTiming(TimeSpan interval) { SampleInterval = interval; }
        public TimeSpan SampleInterval { get; }
        public static WaveformTiming CreateWithRegularInterval(TimeSpan interval, DateTime start) { return new WaveformTiming(interval); }
    }

    /// <summary>A block of samples of several digital signals.</summary>
    public class DigitalWaveform
    {
        public DigitalWaveform(int samples, int signals, DigitalState initial)
        {
            Samples = new DigitalWaveformSample[samples];
            for (int i = 0; i < samples; i++) Samples[i] = new DigitalWaveformSample(signals, initial);
        }
        public DigitalWaveformSample[] Samples { get; }
        public WaveformTiming Timing { get; set; } = WaveformTiming.CreateWithRegularInterval(TimeSpan.FromSeconds(1), new DateTime(0));
    }
}

namespace NationalInstruments.UI
{
    public enum AnnotationZOrder { BelowDataPlots, AboveDataPlots, BelowScale, BelowPlot = BelowDataPlots }
    public enum ArrowStyle { None, EmptyTriangle }
    public enum ShapeStyle { Oval, Rectangle }
    public enum AnnotationToolTipMode { AsCaption, ActiveTargetsOrHotSpots }
    public enum CursorCrosshairMode { None, Full, Segmented, Custom }
    public enum BoundsAlignment { TopLeft, TopRight, BottomLeft, BottomRight }

    public class AnnotationCaptionAlignment
    {
        public AnnotationCaptionAlignment(BoundsAlignment alignment, float xOffset, float yOffset) { Alignment = alignment; XOffset = xOffset; YOffset = yOffset; }
        public BoundsAlignment Alignment { get; }
        public float XOffset { get; }
        public float YOffset { get; }
    }

    /// <summary>Owner of graph parts: repainted when a part changes.</summary>
    internal interface IGraphOwner { void PartChanged(); }

    public class GraphPart
    {
        internal IGraphOwner Owner { get; set; }
        protected void Changed() { if (Owner != null) Owner.PartChanged(); }
    }

    public class ScaleDivisions : GraphPart
    {
        public bool GridVisible { get; set; }
        public Color GridColor { get; set; } = Color.Gray;
        public Color TickColor { get; set; } = Color.Empty;
        public double Interval { get; set; }
    }
    public class ScaleLabeledDivisions : ScaleDivisions
    {
        public Font LabelFont { get; set; }
        /// <summary>Label colour; empty means the graph's ForeColor.</summary>
        public Color LabelForeColor { get; set; } = Color.Empty;
        public FormatString LabelFormat { get; set; } = new FormatString(FormatStringMode.Numeric, "G4");
    }
    public class ScaleMajorDivisions : ScaleLabeledDivisions { }
    public class ScaleMinorDivisions : ScaleDivisions { }

    /// <summary>A numeric scale: range, linear or logarithmic mapping and divisions.</summary>
    public class Scale : GraphPart
    {
        Range m_range = new Range(0, 10);
        public Range Range { get { return m_range; } set { m_range = value; RangeSet = true; Changed(); } }
        internal bool RangeSet { get; private set; }
        public ScaleType ScaleType { get; set; }
        public Color BaseLineColor { get; set; } = Color.Black;
        public bool BaseLineVisible { get; set; }
        public bool Visible { get; set; } = true;
        public ScaleMajorDivisions MajorDivisions { get; } = new ScaleMajorDivisions();
        public ScaleMinorDivisions MinorDivisions { get; } = new ScaleMinorDivisions();

        /// <summary>Position of a value within the range, 0 at the minimum and 1 at the maximum.</summary>
        internal double Fraction(double value)
        {
            double min = m_range.Minimum, max = m_range.Maximum;
            if (ScaleType == ScaleType.Logarithmic)
            {
                if (value <= 0 || min <= 0 || max <= 0) return double.NaN;
                value = Math.Log10(value); min = Math.Log10(min); max = Math.Log10(max);
            }
            return max > min ? (value - min) / (max - min) : 0.5;
        }

        internal double FromFraction(double f)
        {
            double min = m_range.Minimum, max = m_range.Maximum;
            if (ScaleType == ScaleType.Logarithmic && min > 0 && max > 0)
                return Math.Pow(10, Math.Log10(min) + f * (Math.Log10(max) - Math.Log10(min)));
            return min + f * (max - min);
        }
    }

    public class Axis : Scale
    {
        public string Caption { get; set; } = "";
        public Color CaptionForeColor { get; set; } = Color.Black;
        public AxisMode Mode { get; set; } = AxisMode.AutoScaleVisibleLoose;
        public bool OriginLineVisible { get; set; }
        public NumericFormatMode EditRangeNumericFormatMode { get; set; }

        /// <summary>Sets the range from the data when the axis scales itself.</summary>
        internal void AutoScale(double min, double max)
        {
            if (Mode == AxisMode.Fixed || double.IsNaN(min) || double.IsInfinity(min) || double.IsInfinity(max) || min > max) return;
            if (min == max) { min -= 0.5; max += 0.5; }
            if (Mode == AxisMode.AutoScaleVisibleLoose)
            {
                double step = Math.Pow(10, Math.Floor(Math.Log10(max - min)) - 1);
                min = Math.Floor(min / step) * step; max = Math.Ceiling(max / step) * step;
            }
            base.Range = new Range(min, max);
        }
    }
    public class XAxis : Axis { }
    public class YAxis : Axis { }

    /// <summary>A plot of XY data on an X and a Y axis.</summary>
    public class XYPlot : GraphPart
    {
        double[] m_x = new double[0], m_y = new double[0];
        XAxis m_x_axis;
        YAxis m_y_axis;

        public XAxis XAxis { get { return m_x_axis ?? (Owner as XYGraph)?.XAxes.FirstOrDefault(); } set { m_x_axis = value; Changed(); } }
        public YAxis YAxis { get { return m_y_axis ?? (Owner as XYGraph)?.YAxes.FirstOrDefault(); } set { m_y_axis = value; Changed(); } }
        public Color LineColor { get; set; } = Color.Red;
        public Color PointColor { get; set; } = Color.Red;
        public PointStyle PointStyle { get; set; }
        public Size PointSize { get; set; } = new Size(5, 5);
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        public bool Visible { get { return m_visible; } set { m_visible = value; Changed(); } }
        bool m_visible = true;
        public bool CanScaleXAxis { get; set; } = true;
        public bool CanScaleYAxis { get; set; } = true;
        public bool ProcessSpecialValues { get; set; }
        public bool ToolTipsEnabled { get; set; }
        public string Label { get; set; } = "";

        public double[] GetXData() { return (double[])m_x.Clone(); }
        public double[] GetYData() { return (double[])m_y.Clone(); }
        internal double[] X { get { return m_x; } }
        internal double[] Y { get { return m_y; } }

        public void PlotXY(double[] x, double[] y) { PlotXY(x, y, 0, Math.Min(x.Length, y.Length)); }
        public void PlotXY(double[] x, double[] y, int start, int length)
        {
            double[] xs = new double[length], ys = new double[length];
            Array.Copy(x, start, xs, 0, length);
            Array.Copy(y, start, ys, 0, length);
            SetData(xs, ys);
        }

        protected void SetData(double[] x, double[] y)
        {
            m_x = x; m_y = y;
            XYGraph g = Owner as XYGraph;
            if (g != null) g.DataChanged(this); else Changed();
        }
    }

    public class ScatterPlot : XYPlot { }

    /// <summary>A plot of Y data at regular X steps.</summary>
    public class WaveformPlot : XYPlot
    {
        public void PlotY(double[] y) { PlotY(y, 0, 1); }
        public void PlotY(double[] y, double start, double increment) { PlotY(y, 0, y.Length, start, increment); }
        public void PlotY(double[] y, int startIndex, int length, double start, double increment)
        {
            double[] xs = new double[length], ys = new double[length];
            for (int i = 0; i < length; i++) { xs[i] = start + i * increment; ys[i] = y[startIndex + i]; }
            SetData(xs, ys);
        }
    }

    public class AfterMoveXYCursorEventArgs : ActionEventArgs
    {
        public AfterMoveXYCursorEventArgs(XYCursor cursor, double xPosition, double yPosition, Action action) : base(action) { Cursor = cursor; XPosition = xPosition; YPosition = yPosition; }
        public XYCursor Cursor { get; }
        public double XPosition { get; }
        public double YPosition { get; }
    }
    public delegate void AfterMoveXYCursorEventHandler(object sender, AfterMoveXYCursorEventArgs e);

    /// <summary>A crosshair cursor on a plot; moving it, in code or by dragging, raises AfterMove.</summary>
    public class XYCursor : GraphPart, ISupportInitialize
    {
        double m_x, m_y;
        public XYCursor() { }
        public XYCursor(XYPlot plot) { Plot = plot; }

        public event AfterMoveXYCursorEventHandler AfterMove;

        public XYPlot Plot { get; set; }
        public Color Color { get; set; } = Color.White;
        public bool LabelVisible { get; set; }
        public Color LabelForeColor { get; set; } = Color.White;
        public bool Visible { get { return m_visible; } set { m_visible = value; Changed(); } }
        bool m_visible = true;
        public CursorSnapMode SnapMode { get; set; } = CursorSnapMode.NearestPoint;
        public CursorCrosshairMode HorizontalCrosshairMode { get; set; } = CursorCrosshairMode.Full;
        public CursorCrosshairMode VerticalCrosshairMode { get; set; } = CursorCrosshairMode.Full;
        public int HorizontalCrosshairLength { get; set; } = 10;
        public int VerticalCrosshairLength { get; set; } = 10;
        public PointStyle PointStyle { get; set; }
        public Size PointSize { get; set; } = new Size(5, 5);
        public double XPosition { get { return m_x; } set { MoveTo(value, m_y, false, Action.Programmatic); } }
        public double YPosition { get { return m_y; } set { MoveTo(m_x, value, true, Action.Programmatic); } }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Moves the cursor, snapping it to its plot by X unless it floats, and raises AfterMove.</summary>
        internal void MoveTo(double x, double y, bool keepY, Action action)
        {
            if (SnapMode != CursorSnapMode.Floating && Plot != null && Plot.X.Length > 0 && !keepY)
            {
                double[] xs = Plot.X, ys = Plot.Y;
                int best = 0;
                for (int i = 1; i < xs.Length; i++) if (Math.Abs(xs[i] - x) < Math.Abs(xs[best] - x)) best = i;
                if (SnapMode == CursorSnapMode.NearestPoint || xs.Length == 1) { x = xs[best]; y = ys[best]; }
                else
                {
                    int j = best + (x > xs[best] ? 1 : -1);
                    if (j >= 0 && j < xs.Length && xs[j] != xs[best]) y = ys[best] + (ys[j] - ys[best]) * (x - xs[best]) / (xs[j] - xs[best]);
                    else { x = xs[best]; y = ys[best]; }
                }
            }
            m_x = x; m_y = y;
            Changed();
            AfterMoveXYCursorEventArgs e = new AfterMoveXYCursorEventArgs(this, x, y, action);
            if (AfterMove != null) AfterMove(this, e);
            XYGraph g = Owner as XYGraph;
            if (g != null) g.RaiseAfterMoveCursor(e);
        }
    }

    /// <summary>An annotation drawn on the plot area, with a caption.</summary>
    public class XYAnnotation : GraphPart
    {
        public string Caption { get; set; } = "";
        public Color CaptionForeColor { get; set; } = Color.White;
        public AnnotationCaptionAlignment CaptionAlignment { get; set; } = new AnnotationCaptionAlignment(BoundsAlignment.TopLeft, 0, 0);
        public Color ArrowColor { get; set; } = Color.White;
        public ArrowStyle ArrowHeadStyle { get; set; }
        public LineStyle ArrowLineStyle { get; set; } = LineStyle.Solid;
        public bool ArrowVisible { get; set; } = true;
        public AnnotationToolTipMode ToolTipMode { get; set; }
        public AnnotationInteractionMode InteractionMode { get; set; }
        public bool Visible { get { return m_visible; } set { m_visible = value; Changed(); } }
        bool m_visible = true;
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }
        internal virtual AnnotationZOrder ZOrder { get { return AnnotationZOrder.AboveDataPlots; } }
    }

    /// <summary>A rectangle over an X range and a Y range.</summary>
    public class XYRangeAnnotation : XYAnnotation
    {
        public Range XRange { get; set; } = new Range(0, 1);
        public Range YRange { get; set; } = new Range(0, 1);
        public AnnotationZOrder RangeZOrder { get; set; }
        public FillStyle RangeFillStyle { get; set; } = FillStyle.Solid;
        public Color RangeFillColor { get; set; } = Color.FromArgb(64, Color.Gray);
        public Color RangeLineColor { get; set; } = Color.White;
        internal override AnnotationZOrder ZOrder { get { return RangeZOrder; } }
    }

    /// <summary>A shape at one point.</summary>
    public class XYPointAnnotation : XYAnnotation
    {
        public double XPosition { get; set; }
        public double YPosition { get; set; }
        public AnnotationZOrder ShapeZOrder { get; set; }
        public ShapeStyle ShapeStyle { get; set; }
        public FillStyle ShapeFillStyle { get; set; }
        public Color ShapeLineColor { get; set; } = Color.White;
        public Size ShapeSize { get; set; } = new Size(10, 10);
        internal override AnnotationZOrder ZOrder { get { return ShapeZOrder; } }
    }

    /// <summary>One signal row of a digital waveform plot.</summary>
    public class DigitalSignalPlot
    {
        public string Label { get; set; } = "";
        public bool Visible { get; set; } = true;
        public Color LineColor { get; set; } = Color.Lime;
    }

    /// <summary>A group of signal rows drawn from one digital waveform.</summary>
    public class DigitalWaveformPlot
    {
        public string Label { get; set; } = "";
        public bool Visible { get; set; } = true;
        public Color LineColor { get; set; } = Color.Lime;
        public List<DigitalSignalPlot> SignalPlots { get; } = new List<DigitalSignalPlot>();
        internal DigitalWaveform Waveform { get; set; }
    }

    public class DigitalXAxis : Scale { public DigitalAxisDisplayMode DisplayMode { get; set; } }
    public class DigitalYAxis
    {
        public Color MajorGridColor { get; set; } = Color.White;
        public Color MinorGridColor { get; set; } = Color.Silver;
    }

    /// <summary>A list of graph parts that repaints its graph when changed.</summary>
    public class GraphPartCollection<T> : Collection<T> where T : class
    {
        readonly IGraphOwner m_owner;
        internal GraphPartCollection(IGraphOwner owner) { m_owner = owner; }
        public void AddRange(T[] items) { foreach (T i in items) Add(i); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Attach(item, m_owner); }
        protected override void SetItem(int index, T item) { Attach(this[index], null); base.SetItem(index, item); Attach(item, m_owner); }
        protected override void RemoveItem(int index) { Attach(this[index], null); base.RemoveItem(index); m_owner.PartChanged(); }
        protected override void ClearItems() { foreach (T i in this) Attach(i, null); base.ClearItems(); m_owner.PartChanged(); }
        void Attach(T item, IGraphOwner owner)
        {
            GraphPart p = item as GraphPart;
            if (p != null) p.Owner = owner;
            if (owner != null) owner.PartChanged();
        }
    }
}

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// A graph of XY plots on X and Y axes, with cursors (dragged with the mouse) and annotations. Axes that scale
    /// themselves follow the data of the plots on them.
    /// </summary>
    public class XYGraph : CaptionedControl, IGraphOwner
    {
        int m_update_count;
        XYCursor m_dragged;

        public XYGraph()
        {
            Plots = new GraphPartCollection<XYPlot>(this);
            XAxes = new AxisCollection<XAxis>(this);
            YAxes = new AxisCollection<YAxis>(this);
            Cursors = new GraphPartCollection<XYCursor>(this);
            Annotations = new GraphPartCollection<XYAnnotation>(this);
            XAxes.AddDefault(new XAxis());
            YAxes.AddDefault(new YAxis());
            BackColor = Color.Black;
            ForeColor = Color.White;
            CaptionVisible = false;
        }

        /// <summary>The axes; the first axis added replaces the default one the graph starts with.</summary>
        public class AxisCollection<T> : GraphPartCollection<T> where T : Axis
        {
            // Set once the default axis is in; the next insertion clears it, replacing the default if it is still alone.
            bool m_default_pending;
            internal AxisCollection(IGraphOwner owner) : base(owner) { }
            internal void AddDefault(T axis) { Add(axis); m_default_pending = true; }
            protected override void InsertItem(int index, T item)
            {
                if (m_default_pending) { m_default_pending = false; if (Count == 1) { RemoveAt(0); index = 0; } }
                base.InsertItem(index, item);
            }
        }

        public event AfterMoveXYCursorEventHandler AfterMoveCursor;
        public event MouseEventHandler PlotAreaMouseWheel;

        public GraphPartCollection<XYPlot> Plots { get; }
        public AxisCollection<XAxis> XAxes { get; }
        public AxisCollection<YAxis> YAxes { get; }
        public GraphPartCollection<XYCursor> Cursors { get; }
        public GraphPartCollection<XYAnnotation> Annotations { get; }
        public GraphInteractionModes InteractionMode { get; set; } = GraphInteractionModes.DragCursor | GraphInteractionModes.DragAnnotationCaption;
        public Border PlotAreaBorder { get; set; }
        public bool UseColorGenerator { get; set; }
        public bool ImmediateUpdates { get; set; }
        public bool ZoomAnimation { get; set; }

        public void BeginUpdate() { m_update_count++; }
        public void EndUpdate() { if (m_update_count > 0 && --m_update_count == 0) Invalidate(); }

        void IGraphOwner.PartChanged() { if (m_update_count == 0) Invalidate(); }

        internal void RaiseAfterMoveCursor(AfterMoveXYCursorEventArgs e) { if (AfterMoveCursor != null) AfterMoveCursor(this, e); }

        /// <summary>New data rescales the axes that scale themselves.</summary>
        internal void DataChanged(XYPlot plot)
        {
            foreach (XAxis a in XAxes) Scale(a, true);
            foreach (YAxis a in YAxes) Scale(a, false);
            ((IGraphOwner)this).PartChanged();
        }

        void Scale(Axis axis, bool x)
        {
            double min = double.PositiveInfinity, max = double.NegativeInfinity;
            foreach (XYPlot p in Plots)
            {
                if (!p.Visible || (x ? p.XAxis != axis || !p.CanScaleXAxis : p.YAxis != axis || !p.CanScaleYAxis)) continue;
                foreach (double v in x ? p.X : p.Y)
                    if (!double.IsNaN(v) && !double.IsInfinity(v) && (axis.ScaleType != ScaleType.Logarithmic || v > 0)) { min = Math.Min(min, v); max = Math.Max(max, v); }
            }
            if (min <= max) axis.AutoScale(min, max);
        }

        /// <summary>Narrows (factor above 1) or widens every axis about its centre.</summary>
        public void ZoomAroundPoint(float factor)
        {
            foreach (Axis a in XAxes.Cast<Axis>().Concat(YAxes))
            {
                double c = (a.Range.Minimum + a.Range.Maximum) / 2, h = (a.Range.Maximum - a.Range.Minimum) / 2 / factor;
                a.Mode = AxisMode.Fixed;
                a.Range = new Range(c - h, c + h);
            }
        }

        protected Rectangle PlotArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                int top = CaptionVisible && Caption.Length > 0 ? Font.Height + 4 : 4;
                return new Rectangle(r.X + 56, r.Y + top, Math.Max(1, r.Width - 64), Math.Max(1, r.Height - top - Font.Height - 8));
            }
        }

        PointF ToScreen(Rectangle area, Scale xa, Scale ya, double x, double y)
        {
            return new PointF(area.Left + (float)(xa.Fraction(x) * area.Width), area.Bottom - (float)(ya.Fraction(y) * area.Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, ClientRectangle);
            if (CaptionVisible && Caption.Length > 0)
                TextRenderer.DrawText(g, Caption, Font, new Rectangle(0, 0, Width, Font.Height + 4), CaptionForeColor, TextFormatFlags.HorizontalCenter);
            Rectangle area = PlotArea;
            // Only the first X axis and the first visible Y axis are painted here, and the X axis
            // is painted even when its Visible is false; the library draws each visible axis.
            XAxis xa = XAxes.FirstOrDefault();
            YAxis ya = YAxes.FirstOrDefault(a => a.Visible) ?? YAxes.FirstOrDefault();
            if (xa != null) PaintAxis(g, area, xa, true);
            if (ya != null) PaintAxis(g, area, ya, false);
            GraphicsState state = g.Save();
            g.SetClip(area);
            foreach (XYAnnotation a in Annotations) if (a.ZOrder != AnnotationZOrder.AboveDataPlots) PaintAnnotation(g, area, a);
            foreach (XYPlot p in Plots) PaintPlot(g, area, p);
            foreach (XYAnnotation a in Annotations) if (a.ZOrder == AnnotationZOrder.AboveDataPlots) PaintAnnotation(g, area, a);
            foreach (XYCursor c in Cursors) PaintCursor(g, area, c);
            g.Restore(state);
            if (PlotAreaBorder != Border.None) g.DrawRectangle(Pens.Gray, area);
        }

        /// <summary>
        /// Each axis gets six evenly spaced labels and grid lines here, from its range alone. Minor
        /// divisions, tick colours, the origin line and the axis caption are never drawn in this
        /// stub, though the library draws minor divisions and the axis caption.
        /// </summary>
        void PaintAxis(Graphics g, Rectangle area, Axis axis, bool x)
        {
            Font font = axis.MajorDivisions.LabelFont ?? Font;
            Color label_color = axis.MajorDivisions.LabelForeColor.IsEmpty ? ForeColor : axis.MajorDivisions.LabelForeColor;
            const int n = 5;
            for (int i = 0; i <= n; i++)
            {
                double f = (double)i / n, v = axis.FromFraction(f);
                string text = axis.MajorDivisions.LabelFormat != null ? axis.MajorDivisions.LabelFormat.FormatDouble(v) : v.ToString("G4");
                if (x)
                {
                    int px = area.Left + (int)(f * area.Width);
                    if (axis.MajorDivisions.GridVisible) using (Pen p = new Pen(axis.MajorDivisions.GridColor)) g.DrawLine(p, px, area.Top, px, area.Bottom);
                    TextRenderer.DrawText(g, text, font, new Point(px - 20, area.Bottom + 2), label_color);
                }
                else
                {
                    int py = area.Bottom - (int)(f * area.Height);
                    if (axis.MajorDivisions.GridVisible) using (Pen p = new Pen(axis.MajorDivisions.GridColor)) g.DrawLine(p, area.Left, py, area.Right, py);
                    TextRenderer.DrawText(g, text, font, new Rectangle(0, py - font.Height / 2, area.Left - 4, font.Height), label_color, TextFormatFlags.Right);
                }
            }
            if (axis.BaseLineVisible)
                using (Pen p = new Pen(axis.BaseLineColor)) { if (x) g.DrawLine(p, area.Left, area.Bottom, area.Right, area.Bottom); else g.DrawLine(p, area.Left, area.Top, area.Left, area.Bottom); }
        }

        void PaintPlot(Graphics g, Rectangle area, XYPlot plot)
        {
            if (!plot.Visible || plot.XAxis == null || plot.YAxis == null) return;
            double[] xs = plot.X, ys = plot.Y;
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < xs.Length && i < ys.Length; i++)
            {
                PointF p = ToScreen(area, plot.XAxis, plot.YAxis, xs[i], ys[i]);
                if (float.IsNaN(p.X) || float.IsNaN(p.Y) || float.IsInfinity(p.X) || float.IsInfinity(p.Y)) continue;
                points.Add(new PointF(Math.Max(-1e5f, Math.Min(1e5f, p.X)), Math.Max(-1e5f, Math.Min(1e5f, p.Y))));
            }
            // Every line style other than None is drawn as a solid line in this stub, unlike the
            // library, which draws dashed and dotted styles as such.
            if (plot.LineStyle != LineStyle.None && points.Count > 1)
                using (Pen pen = new Pen(plot.LineColor)) g.DrawLines(pen, points.ToArray());
            if (plot.PointStyle != PointStyle.None)
                using (Pen pen = new Pen(plot.PointColor))
                    foreach (PointF p in points)
                    {
                        RectangleF r = new RectangleF(p.X - plot.PointSize.Width / 2f, p.Y - plot.PointSize.Height / 2f, plot.PointSize.Width, plot.PointSize.Height);
                        // Only the cross has its own shape here. Every other point style, filled
                        // ones included, is drawn as an empty ellipse, while the library draws
                        // squares, diamonds and filled shapes.
                        if (plot.PointStyle == PointStyle.Cross) { g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom); g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top); }
                        else g.DrawEllipse(pen, r);
                    }
        }

        void PaintCursor(Graphics g, Rectangle area, XYCursor c)
        {
            if (!c.Visible) return;
            Scale xa, ya;
            CursorAxes(c, out xa, out ya);
            if (xa == null || ya == null) return;
            PointF p = ToScreen(area, xa, ya, c.XPosition, c.YPosition);
            using (Pen pen = new Pen(c.Color))
            {
                if (c.VerticalCrosshairMode == CursorCrosshairMode.Full) g.DrawLine(pen, p.X, area.Top, p.X, area.Bottom);
                else if (c.VerticalCrosshairMode != CursorCrosshairMode.None) g.DrawLine(pen, p.X, p.Y - c.VerticalCrosshairLength, p.X, p.Y + c.VerticalCrosshairLength);
                if (c.HorizontalCrosshairMode == CursorCrosshairMode.Full) g.DrawLine(pen, area.Left, p.Y, area.Right, p.Y);
                else if (c.HorizontalCrosshairMode != CursorCrosshairMode.None) g.DrawLine(pen, p.X - c.HorizontalCrosshairLength, p.Y, p.X + c.HorizontalCrosshairLength, p.Y);
            }
            if (c.LabelVisible)
                TextRenderer.DrawText(g, string.Format("{0:G4}, {1:G4}", c.XPosition, c.YPosition), Font, new Point((int)p.X + 4, (int)p.Y - Font.Height - 2), c.LabelForeColor);
        }

        /// <summary>
        /// No arrows are drawn in this stub, so the arrow properties have no effect. The library
        /// draws an arrow from the caption to the annotated point or range.
        /// </summary>
        void PaintAnnotation(Graphics g, Rectangle area, XYAnnotation a)
        {
            if (!a.Visible) return;
            Scale xa = (Scale)a.XAxis ?? XAxes.FirstOrDefault(), ya = (Scale)a.YAxis ?? YAxes.FirstOrDefault();
            if (xa == null || ya == null) return;
            RectangleF bounds;
            XYRangeAnnotation ra = a as XYRangeAnnotation;
            XYPointAnnotation pa = a as XYPointAnnotation;
            if (ra != null)
            {
                PointF p1 = ToScreen(area, xa, ya, ra.XRange.Minimum, ra.YRange.Maximum), p2 = ToScreen(area, xa, ya, ra.XRange.Maximum, ra.YRange.Minimum);
                bounds = RectangleF.FromLTRB(Clamp(Math.Min(p1.X, p2.X)), Clamp(Math.Min(p1.Y, p2.Y)), Clamp(Math.Max(p1.X, p2.X)), Clamp(Math.Max(p1.Y, p2.Y)));
                if (ra.RangeFillStyle != FillStyle.None) using (SolidBrush b = new SolidBrush(ra.RangeFillColor)) g.FillRectangle(b, bounds);
                using (Pen pen = new Pen(ra.RangeLineColor)) g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
            else if (pa != null)
            {
                PointF p = ToScreen(area, xa, ya, pa.XPosition, pa.YPosition);
                bounds = new RectangleF(Clamp(p.X) - pa.ShapeSize.Width / 2f, Clamp(p.Y) - pa.ShapeSize.Height / 2f, pa.ShapeSize.Width, pa.ShapeSize.Height);
                if (pa.ShapeFillStyle != FillStyle.None)
                    using (SolidBrush b = new SolidBrush(pa.ShapeLineColor)) { if (pa.ShapeStyle == ShapeStyle.Oval) g.FillEllipse(b, bounds); else g.FillRectangle(b, bounds); }
                using (Pen pen = new Pen(pa.ShapeLineColor))
                {
                    if (pa.ShapeStyle == ShapeStyle.Oval) g.DrawEllipse(pen, bounds); else g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
            }
            else return;
            if (a.Caption.Length > 0)
            {
                bool bottom = a.CaptionAlignment.Alignment == BoundsAlignment.BottomLeft || a.CaptionAlignment.Alignment == BoundsAlignment.BottomRight;
                PointF at = new PointF(bounds.Left + a.CaptionAlignment.XOffset, (bottom ? bounds.Bottom - Font.Height : bounds.Top) + a.CaptionAlignment.YOffset);
                TextRenderer.DrawText(g, a.Caption, Font, Point.Round(at), a.CaptionForeColor);
            }
        }

        // A cursor is drawn on its plot's axes, or on the graph's first axes when it has no plot.
        void CursorAxes(XYCursor c, out Scale xa, out Scale ya)
        {
            xa = c.Plot != null ? (Scale)c.Plot.XAxis : XAxes.FirstOrDefault();
            ya = c.Plot != null ? (Scale)c.Plot.YAxis : YAxes.FirstOrDefault();
        }

        static float Clamp(float v) { return float.IsNaN(v) ? 0 : Math.Max(-1e5f, Math.Min(1e5f, v)); }

        XYCursor CursorAt(Point pt)
        {
            Rectangle area = PlotArea;
            foreach (XYCursor c in Cursors)
            {
                if (!c.Visible) continue;
                Scale xa, ya;
                CursorAxes(c, out xa, out ya);
                if (xa == null || ya == null) continue;
                PointF p = ToScreen(area, xa, ya, c.XPosition, c.YPosition);
                if (Math.Abs(p.X - pt.X) <= 5 || (c.HorizontalCrosshairMode != CursorCrosshairMode.None && Math.Abs(p.Y - pt.Y) <= 5)) return c;
            }
            return null;
        }

        void DragTo(XYCursor c, Point pt, Action action)
        {
            Rectangle area = PlotArea;
            Scale xa, ya;
            CursorAxes(c, out xa, out ya);
            double fx = Math.Max(0, Math.Min(1, (pt.X - area.Left) / (double)area.Width)), fy = Math.Max(0, Math.Min(1, (area.Bottom - pt.Y) / (double)area.Height));
            c.MoveTo(xa.FromFraction(fx), ya.FromFraction(fy), false, action);
        }

        /// <summary>
        /// DragCursor is the only interaction mode acted on here. This stub never drags annotation
        /// captions, zooms or pans, though the library does all three in the matching modes.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left && (InteractionMode & GraphInteractionModes.DragCursor) != 0) m_dragged = CursorAt(e.Location);
        }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); if (m_dragged != null && e.Button == MouseButtons.Left) DragTo(m_dragged, e.Location, Action.ByMouse); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); m_dragged = null; }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (PlotArea.Contains(e.Location) && PlotAreaMouseWheel != null) PlotAreaMouseWheel(this, e);
        }
    }

    public class ScatterGraph : XYGraph { }
    public class WaveformGraph : XYGraph { }

    /// <summary>Draws digital waveforms as rows of high/low traces, one row per signal plot.</summary>
    public class DigitalWaveformGraph : CaptionedControl, IGraphOwner
    {
        public DigitalWaveformGraph() { BackColor = Color.Black; ForeColor = Color.White; XAxis.Owner = this; }

        public List<DigitalWaveformPlot> Plots { get; } = new List<DigitalWaveformPlot>();
        public DigitalXAxis XAxis { get; } = new DigitalXAxis();
        public DigitalYAxis YAxis { get; } = new DigitalYAxis();
        public Color GroupLineColor { get; set; } = Color.White;
        public Color GroupNodeColor { get; set; } = Color.White;
        public Border PlotAreaBorder { get; set; }
        public ScrollMode VerticalScrollMode { get; set; }
        public bool ZoomAnimation { get; set; }

        void IGraphOwner.PartChanged() { Invalidate(); }

        /// <summary>Hands waveform i to plot i and repaints.</summary>
        public void PlotWaveforms(DigitalWaveform[] waveforms)
        {
            for (int i = 0; i < Plots.Count; i++) Plots[i].Waveform = waveforms != null && i < waveforms.Length ? waveforms[i] : null;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, ClientRectangle);
            Rectangle r = PaintCaption(g);
            const int label_width = 110, row = 18;
            int y = r.Top + 2;
            foreach (DigitalWaveformPlot plot in Plots)
            {
                if (!plot.Visible) continue;
                TextRenderer.DrawText(g, plot.Label, Font, new Point(r.Left + 2, y), ForeColor);
                y += row;
                for (int s = 0; s < plot.SignalPlots.Count; s++, y += row)
                {
                    DigitalSignalPlot sp = plot.SignalPlots[s];
                    if (!sp.Visible) continue;
                    TextRenderer.DrawText(g, sp.Label, Font, new Point(r.Left + 10, y), ForeColor);
                    DigitalWaveform w = plot.Waveform;
                    if (w == null || w.Samples.Length == 0) continue;
                    using (Pen pen = new Pen(sp.LineColor))
                    {
                        int n = w.Samples.Length, x0 = r.Left + label_width, width = Math.Max(1, r.Width - label_width - 4);
                        double first = XAxis.Range.Minimum, last = XAxis.Range.Maximum;
                        double interval = XAxis.DisplayMode == DigitalAxisDisplayMode.Time ? w.Timing.SampleInterval.TotalSeconds : 1;
                        if (!XAxis.RangeSet || last <= first) { first = 0; last = n * interval; }
                        float prev_y = float.NaN, prev_x = x0;
                        for (int k = 0; k < n; k++)
                        {
                            float px = x0 + (float)((k * interval - first) / (last - first) * width);
                            float py = y + (w.Samples[k].States.Length > s && w.Samples[k].States[s] == DigitalState.ForceUp ? 2 : row - 4);
                            if (!float.IsNaN(prev_y)) { g.DrawLine(pen, prev_x, prev_y, px, prev_y); if (py != prev_y) g.DrawLine(pen, px, prev_y, px, py); }
                            prev_x = px; prev_y = py;
                        }
                        g.DrawLine(pen, prev_x, prev_y, x0 + (float)((n * interval - first) / (last - first) * width), prev_y);
                    }
                }
            }
        }
    }
}
