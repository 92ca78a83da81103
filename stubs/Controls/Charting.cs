// Stand-in for System.Windows.Forms.DataVisualization.Charting (the chart control of .NET Framework; Mono ships it
// unimplemented). Only what the plug-in uses: a chart of named areas, series of points (columns or lines), titles and
// strip lines, drawn plainly with GDI+, with the tool-tip text event raised for the point under the mouse.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Draws only the first chart area with every series in it, and hit testing finds only data
    /// points; many stored properties, such as gradients, shadows and axis types, never reach the
    /// drawing.
    /// </summary>
    public enum SeriesChartType { Point, Line, Column }
    public enum AxisType { Primary, Secondary }
    public enum ChartValueType { Auto, Double, Int32 }
    public enum ChartColorPalette { None, Bright }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum MarkerStyle { None, Square, Circle }
    public enum GradientStyle { None, LeftRight, TopBottom }
    public enum ChartElementType { Nothing, DataPoint }

    public class ChartNamedElement
    {
        public string Name { get; set; } = "";
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                    if (item.Name == name)
                        return item;
                // A name that is not in the collection gives null in this stub, unlike the chart
                // library, which throws an ArgumentException.
                return null;
            }
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { }
    public class TitleCollection : ChartNamedElementCollection<Title> { }
    public class StripLinesCollection : Collection<StripLine> { }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class TickMark : Grid { }

    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color BorderColor { get; set; } = Color.Black;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public string Text { get; set; } = "";
    }

    public class Axis
    {
        public string Title { get; set; } = "";
        public Color TitleForeColor { get; set; } = Color.Black;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Color LineColor { get; set; } = Color.Black;
        public Grid MajorGrid { get; } = new Grid { LineColor = Color.Gray };
        public TickMark MajorTickMark { get; } = new TickMark();
        /// <summary>NaN: taken from the data.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public StripLinesCollection StripLines { get; } = new StripLinesCollection();
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Color BackColor { get; set; } = Color.Transparent;
        public Color BorderColor { get; set; } = Color.Black;
        public Color ShadowColor { get; set; } = Color.Transparent;
    }

    public class DataPoint
    {
        public DataPoint() { YValues = new double[1]; }
        public DataPoint(double x, double y) { XValue = x; YValues = new[] { y }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public DataPoint Add(params double[] y)
        {
            DataPoint point = new DataPoint { XValue = Count + 1, YValues = y };
            Add(point);
            return point;
        }

        public int AddXY(double x, params double[] y)
        {
            Add(new DataPoint { XValue = x, YValues = y });
            return Count - 1;
        }

        public void DataBindXY(IEnumerable xValues, params IEnumerable[] yValues)
        {
            Clear();
            List<double> xs = new List<double>();
            foreach (object x in xValues)
                xs.Add(Convert.ToDouble(x, CultureInfo.InvariantCulture));
            // Only the first Y collection is read, and later ones are ignored, whereas the library
            // fills one Y value per collection given.
            IEnumerator y = yValues[0].GetEnumerator();
            foreach (double x in xs)
                if (y.MoveNext())
                    Add(new DataPoint(x, Convert.ToDouble(y.Current, CultureInfo.InvariantCulture)));
        }
    }

    public class Series : ChartNamedElement
    {
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public string ChartArea { get; set; } = "";
        public AxisType XAxisType { get; set; }
        public AxisType YAxisType { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public Color Color { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public int ShadowOffset { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color LabelForeColor { get; set; } = Color.Black;
        public Color MarkerBorderColor { get; set; } = Color.Empty;
        public Color MarkerColor { get; set; } = Color.Empty;
        public MarkerStyle MarkerStyle { get; set; }
        public int YValuesPerPoint { get; set; } = 1;
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; } = -1;
    }

    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(HitTestResult result) { HitTestResult = result; Text = ""; }
        public HitTestResult HitTestResult { get; }
        public string Text { get; set; }
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] s_bright = { Color.Green, Color.Blue, Color.Purple, Color.Lime, Color.Fuchsia, Color.Teal, Color.Yellow };
        private readonly ToolTip m_tool_tip = new ToolTip();
        private string m_tool_tip_text = "";

        public Chart()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public TitleCollection Titles { get; } = new TitleCollection();
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.Bright;
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        private Color SeriesColor(Series series)
        {
            // Palette is never read: a series without its own color takes one from this fixed list
            // by its index, even when Palette is None.
            return series.Color.IsEmpty ? s_bright[Math.Max(0, Series.IndexOf(series)) % s_bright.Length] : series.Color;
        }

        /// <summary>The plot rectangle and the X/Y ranges of an area: the axis limits, or the span of its points.</summary>
        private void PlotLayout(ChartArea area, out Rectangle plot, out double x0, out double x1, out double y0, out double y1)
        {
            int top = 24 + 18 * Titles.Count;
            plot = new Rectangle(56, top, Math.Max(1, Width - 70), Math.Max(1, Height - top - 40));
            x0 = double.MaxValue; x1 = double.MinValue; y0 = double.MaxValue; y1 = double.MinValue;
            foreach (Series series in Series)
                if (ChartAreas[series.ChartArea] == area || ChartAreas.Count == 1)
                    foreach (DataPoint point in series.Points)
                    {
                        x0 = Math.Min(x0, point.XValue); x1 = Math.Max(x1, point.XValue);
                        y0 = Math.Min(y0, point.YValues[0]); y1 = Math.Max(y1, point.YValues[0]);
                    }
            if (x0 > x1) { x0 = 0; x1 = 1; y0 = 0; y1 = 1; }
            x0 = double.IsNaN(area.AxisX.Minimum) ? x0 - 1 : area.AxisX.Minimum;
            x1 = double.IsNaN(area.AxisX.Maximum) ? x1 + 1 : area.AxisX.Maximum;
            y0 = double.IsNaN(area.AxisY.Minimum) ? Math.Min(0, y0) : area.AxisY.Minimum;
            y1 = double.IsNaN(area.AxisY.Maximum) ? y1 : area.AxisY.Maximum;
            if (x1 <= x0) x1 = x0 + 1;
            if (y1 <= y0) y1 = y0 + 1;
        }

        private static float Map(double v, double v0, double v1, float p0, float p1)
        {
            return (float)(p0 + (v - v0) / (v1 - v0) * (p1 - p0));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            for (int i = 0; i < Titles.Count; i++)
                using (Brush brush = new SolidBrush(Titles[i].ForeColor))
                    g.DrawString(Titles[i].Text, Font, brush, 4, 4 + 18 * i);
            if (ChartAreas.Count == 0)
                return;
            // Only the first area is drawn, and every series lands in it whatever its ChartArea
            // says, whereas the library lays out and draws each area.
            ChartArea area = ChartAreas[0];
            PlotLayout(area, out Rectangle plot, out double x0, out double x1, out double y0, out double y1);
            if (area.BackColor.A > 0)
                using (Brush brush = new SolidBrush(area.BackColor))
                    g.FillRectangle(brush, plot);
            using (Pen grid = new Pen(area.AxisY.MajorGrid.LineColor))
            using (Brush yLabel = new SolidBrush(area.AxisY.LabelStyle.ForeColor))
            using (Brush xLabel = new SolidBrush(area.AxisX.LabelStyle.ForeColor))
                for (int i = 0; i <= 4; i++)
                {
                    double yv = y0 + (y1 - y0) * i / 4, xv = x0 + (x1 - x0) * i / 4;
                    float y = Map(yv, y0, y1, plot.Bottom, plot.Top), x = Map(xv, x0, x1, plot.Left, plot.Right);
                    g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    g.DrawString(yv.ToString(area.AxisY.LabelStyle.Format), Font, yLabel, 2, y - 6);
                    g.DrawString(xv.ToString(area.AxisX.LabelStyle.Format), Font, xLabel, x - 8, plot.Bottom + 2);
                }
            using (Pen axis = new Pen(area.AxisX.LineColor))
                g.DrawRectangle(axis, plot);
            using (Brush title = new SolidBrush(area.AxisX.TitleForeColor))
                g.DrawString(area.AxisX.Title, Font, title, plot.Left + plot.Width / 2 - 20, plot.Bottom + 18);
            using (Brush title = new SolidBrush(area.AxisY.TitleForeColor))
                g.DrawString(area.AxisY.Title, Font, title, 2, plot.Top - 16);
            Region clip = g.Clip;
            g.SetClip(plot);
            foreach (StripLine strip in area.AxisY.StripLines)
                using (Pen pen = new Pen(strip.BorderColor, strip.BorderWidth))
                {
                    if (strip.BorderDashStyle != ChartDashStyle.Solid && strip.BorderDashStyle != ChartDashStyle.NotSet)
                        pen.DashStyle = DashStyle.Dash;
                    // Each strip line is drawn once at its offset with Interval ignored, and every
                    // dash style but solid becomes a plain dash; the library repeats a strip every
                    // Interval when that is not zero and keeps each dash style.
                    float y = Map(strip.IntervalOffset, y0, y1, plot.Bottom, plot.Top);
                    g.DrawLine(pen, plot.Left, y, plot.Right, y);
                    using (Brush brush = new SolidBrush(strip.BorderColor))
                        g.DrawString(strip.Text, Font, brush, plot.Left + 2, y - 14);
                }
            float width = Math.Max(2f, (float)(plot.Width / (x1 - x0)) * 0.8f / Math.Max(1, Series.Count));
            for (int s = 0; s < Series.Count; s++)
            {
                Series series = Series[s];
                Color color = SeriesColor(series);
                PointF[] points = new PointF[series.Points.Count];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointF(Map(series.Points[i].XValue, x0, x1, plot.Left, plot.Right), Map(series.Points[i].YValues[0], y0, y1, plot.Bottom, plot.Top));
                if (series.ChartType == SeriesChartType.Column)
                {
                    float zero = Map(Math.Max(y0, Math.Min(y1, 0)), y0, y1, plot.Bottom, plot.Top);
                    using (Brush brush = new SolidBrush(color))
                        foreach (PointF p in points)
                            g.FillRectangle(brush, p.X - width * Series.Count / 2 + width * s, Math.Min(p.Y, zero), width, Math.Abs(zero - p.Y));
                }
                else
                {
                    using (Pen pen = new Pen(color, series.BorderWidth))
                        if (points.Length > 1 && series.ChartType == SeriesChartType.Line)
                            g.DrawLines(pen, points);
                    if (series.MarkerStyle != MarkerStyle.None || series.ChartType == SeriesChartType.Point)
                        using (Brush brush = new SolidBrush(series.MarkerColor.IsEmpty ? color : series.MarkerColor))
                            foreach (PointF p in points)
                                g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                }
            }
            g.Clip = clip;
        }

        /// <summary>The point of a series nearest the mouse within a few pixels (columns: over its bar).</summary>
        public HitTestResult HitTest(int x, int y)
        {
            // Only data points are reported, with the last match in series order winning; any
            // other spot, axes and titles included, gives Nothing, where the library names the
            // element found there.
            HitTestResult result = new HitTestResult();
            if (ChartAreas.Count == 0)
                return result;
            PlotLayout(ChartAreas[0], out Rectangle plot, out double x0, out double x1, out double y0, out double y1);
            foreach (Series series in Series)
                for (int i = 0; i < series.Points.Count; i++)
                {
                    float px = Map(series.Points[i].XValue, x0, x1, plot.Left, plot.Right);
                    float py = Map(series.Points[i].YValues[0], y0, y1, plot.Bottom, plot.Top);
                    bool over = series.ChartType == SeriesChartType.Column ? Math.Abs(px - x) <= 4 && y >= Math.Min(py, plot.Bottom) - 4 : Math.Abs(px - x) <= 4 && Math.Abs(py - y) <= 4;
                    if (over && plot.Contains(x, y))
                    {
                        result.ChartElementType = ChartElementType.DataPoint;
                        result.Series = series;
                        result.PointIndex = i;
                    }
                }
            return result;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (GetToolTipText == null)
                return;
            ToolTipEventArgs args = new ToolTipEventArgs(HitTest(e.X, e.Y));
            GetToolTipText(this, args);
            if (args.Text != m_tool_tip_text)
            {
                m_tool_tip_text = args.Text;
                m_tool_tip.SetToolTip(this, args.Text);
            }
        }
    }
}
