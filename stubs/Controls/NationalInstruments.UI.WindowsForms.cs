// Stand-in for NationalInstruments.UI.WindowsForms (Measurement Studio): numeric edit, knob, switch, LED and LED array
// controls, plainly painted on Windows Forms, raising the events the plug-in subscribes to.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;
using Action = NationalInstruments.UI.Action;

namespace NationalInstruments.UI
{
    /// <summary>Arguments handed to a switch style to paint a switch.</summary>
    public class SwitchStyleDrawArgs
    {
        public SwitchStyleDrawArgs(Graphics graphics, Rectangle bounds, bool value) { Graphics = graphics; Bounds = bounds; Value = value; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public bool Value { get; }
    }

    /// <summary>Paints a switch; derive and override Draw for a custom look.</summary>
    public abstract class SwitchStyle
    {
        public static SwitchStyle HorizontalRocker3D { get { return new RockerSwitchStyle(); } }
        public abstract void Draw(object context, SwitchStyleDrawArgs args);

        class RockerSwitchStyle : SwitchStyle
        {
            public override void Draw(object context, SwitchStyleDrawArgs args)
            {
                NationalInstruments.UI.WindowsForms.Switch sw = context as NationalInstruments.UI.WindowsForms.Switch;
                Color on = sw != null ? sw.OnColor : Color.Lime, off = sw != null ? sw.OffColor : Color.Green;
                Rectangle r = args.Bounds;
                if (r.Width < 2 || r.Height < 2) return;
                args.Graphics.FillRectangle(SystemBrushes.ControlDark, r);
                Rectangle half = new Rectangle(args.Value ? r.X + r.Width / 2 : r.X, r.Y, r.Width / 2, r.Height);
                using (SolidBrush b = new SolidBrush(args.Value ? on : off))
                    args.Graphics.FillRectangle(b, half);
                args.Graphics.DrawRectangle(Pens.Black, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }
    }

    /// <summary>Builds the LEDs of an LED array.</summary>
    public class ControlArrayScaleMode
    {
        ControlArrayScaleMode(int count) { Count = count; }
        public int Count { get; }
        public static ControlArrayScaleMode CreateFixedMode(int count) { return new ControlArrayScaleMode(count); }
    }
}

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>Common part of the captioned controls: caption text, colours and place, and the area left for the body.</summary>
    public class CaptionedControl : Control, ISupportInitialize
    {
        string m_caption = "";
        bool m_caption_visible = true;
        CaptionPosition m_caption_position = CaptionPosition.Top;

        public CaptionedControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public string Caption { get { return m_caption; } set { m_caption = value ?? ""; Invalidate(); } }
        public Color CaptionBackColor { get; set; } = SystemColors.Control;
        public Color CaptionForeColor { get; set; } = SystemColors.ControlText;
        public bool CaptionVisible { get { return m_caption_visible; } set { m_caption_visible = value; Invalidate(); } }
        public CaptionPosition CaptionPosition { get { return m_caption_position; } set { m_caption_position = value; Invalidate(); } }
        /// <summary>
        /// CaptionVerticalOrientation is stored but never read here, so a Left or Right caption is
        /// always drawn as horizontal text. Measurement Studio's captioned controls use this
        /// property to turn such captions vertically.
        /// </summary>
        public VerticalCaptionOrientation CaptionVerticalOrientation { get; set; }
        /// <summary>
        /// Border is stored but never painted in this stub, whereas Measurement Studio's controls
        /// draw the border style that is set here.
        /// </summary>
        public Border Border { get; set; }
        public bool CanShowFocus { get; set; } = true;

        public virtual void BeginInit() { }
        public virtual void EndInit() { Invalidate(); }

        /// <summary>Paints the caption and returns the rectangle left for the body.</summary>
        protected Rectangle PaintCaption(Graphics g)
        {
            Rectangle r = ClientRectangle;
            if (!m_caption_visible || m_caption.Length == 0) return r;
            Size sz = TextRenderer.MeasureText(m_caption, Font);
            Rectangle cap;
            switch (m_caption_position)
            {
                case CaptionPosition.Left: cap = new Rectangle(r.X, r.Y, Math.Min(sz.Width + 2, r.Width / 2), r.Height); r = new Rectangle(cap.Right, r.Y, r.Width - cap.Width, r.Height); break;
                case CaptionPosition.Right: cap = new Rectangle(r.Right - Math.Min(sz.Width + 2, r.Width / 2), r.Y, Math.Min(sz.Width + 2, r.Width / 2), r.Height); r = new Rectangle(r.X, r.Y, r.Width - cap.Width, r.Height); break;
                case CaptionPosition.Bottom: cap = new Rectangle(r.X, r.Bottom - Math.Min(sz.Height, r.Height / 2), r.Width, Math.Min(sz.Height, r.Height / 2)); r = new Rectangle(r.X, r.Y, r.Width, r.Height - cap.Height); break;
                default: cap = new Rectangle(r.X, r.Y, r.Width, Math.Min(sz.Height, r.Height / 2)); r = new Rectangle(r.X, cap.Bottom, r.Width, r.Height - cap.Height); break;
            }
            using (SolidBrush b = new SolidBrush(CaptionBackColor)) g.FillRectangle(b, cap);
            TextRenderer.DrawText(g, m_caption, Font, cap, CaptionForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            return r;
        }
    }

    /// <summary>The value coercion shared by the numeric edit and the knob.</summary>
    static class NumericCoercion
    {
        /// <summary>
        /// Rounds a finite value to the interval (counted from the range minimum, or from 0 when that is infinite) and
        /// brings it into the range; false when it is out of range and to be ignored, an exception when that is the mode.
        /// </summary>
        internal static bool Coerce(ref double value, Range range, NumericCoercionMode coercionMode, double interval, NumericOutOfRangeMode outOfRangeMode)
        {
            if (coercionMode == NumericCoercionMode.ToInterval && interval > 0 && !double.IsInfinity(value) && !double.IsNaN(value))
            {
                double origin = double.IsInfinity(range.Minimum) ? 0 : range.Minimum;
                value = origin + Math.Round((value - origin) / interval) * interval;
            }
            if (!range.Contains(value))
            {
                if (outOfRangeMode == NumericOutOfRangeMode.IgnoreNewValue) return false;
                if (outOfRangeMode == NumericOutOfRangeMode.ThrowException) throw new ArgumentOutOfRangeException("value");
                value = Math.Max(range.Minimum, Math.Min(range.Maximum, value));
            }
            return true;
        }
    }

    /// <summary>A text box holding a number: range, coercion and format; typed values and arrow keys change it.</summary>
    public class NumericEdit : TextBox, ISupportInitialize
    {
        double m_value;
        Range m_range = new Range(double.NegativeInfinity, double.PositiveInfinity);
        NumericFormatMode m_format_mode = NumericFormatMode.CreateSimpleDoubleMode(2);
        NumericEditInteractionModes m_interaction_mode = NumericEditInteractionModes.Text | NumericEditInteractionModes.ArrowKeys | NumericEditInteractionModes.Buttons;

        public NumericEdit() { Text = m_format_mode.FormatDouble(0); }

        public event AfterChangeNumericValueEventHandler AfterChangeValue;

        public double Value { get { return m_value; } set { SetValue(value, Action.Programmatic); } }
        public Range Range { get { return m_range; } set { m_range = value; SetValue(m_value, Action.Programmatic); } }
        public NumericOutOfRangeMode OutOfRangeMode { get; set; }
        public NumericCoercionMode CoercionMode { get; set; }
        public double CoercionInterval { get; set; } = 1;
        public NumericEditValidationMode ValidationMode { get; set; }
        /// <summary>
        /// UpDownAlign is stored but read nowhere, and this TextBox-based stub draws no up/down
        /// buttons. Measurement Studio's NumericEdit shows up/down buttons, and this property sets
        /// which side they appear on.
        /// </summary>
        public LeftRightAlignment UpDownAlign { get; set; }
        public NumericFormatMode FormatMode { get { return m_format_mode; } set { m_format_mode = value ?? NumericFormatMode.CreateSimpleDoubleMode(2); ShowValue(); } }
        public NumericEditInteractionModes InteractionMode { get { return m_interaction_mode; } set { m_interaction_mode = value; ReadOnly = (value & NumericEditInteractionModes.Text) == 0; } }

        public void BeginInit() { }
        public void EndInit() { ShowValue(); }

        /// <summary>Coerces the value to the interval and to the range (or ignores it) and raises AfterChangeValue with the action.</summary>
        protected void SetValue(double value, Action action)
        {
            if (!NumericCoercion.Coerce(ref value, m_range, CoercionMode, CoercionInterval, OutOfRangeMode)) { ShowValue(); return; }
            double old = m_value;
            m_value = value;
            ShowValue();
            if (old != value && AfterChangeValue != null)
                AfterChangeValue(this, new AfterChangeNumericValueEventArgs(value, action));
        }

        string m_shown_text;

        void ShowValue() { base.Text = m_shown_text = m_format_mode.FormatDouble(m_value); }

        // Only text the user changed is read back, so leaving the box does not re-round the value.
        void Commit()
        {
            if (base.Text == m_shown_text) return;
            double v;
            if (NumericFormatMode.TryParse(base.Text, out v)) SetValue(v, Action.ByKeyboard); else ShowValue();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter) { Commit(); e.Handled = e.SuppressKeyPress = true; }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && (m_interaction_mode & (NumericEditInteractionModes.ArrowKeys | NumericEditInteractionModes.Buttons)) != 0)
            {
                SetValue(m_value + (e.KeyCode == Keys.Up ? 1 : -1) * (CoercionInterval > 0 ? CoercionInterval : 1), Action.ByKeyboard);
                e.Handled = true;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if ((m_interaction_mode & NumericEditInteractionModes.MouseWheel) != 0 && e.Delta != 0)
                SetValue(m_value + Math.Sign(e.Delta) * (CoercionInterval > 0 ? CoercionInterval : 1), Action.ByMouse);
        }

        protected override void OnLeave(EventArgs e) { if (!ReadOnly) Commit(); base.OnLeave(e); }
    }

    /// <summary>A round dial: dragging or the mouse wheel turns it over its range.</summary>
    public class Knob : CaptionedControl
    {
        double m_value;
        Range m_range = new Range(0, 10);

        public event AfterChangeNumericValueEventHandler AfterChangeValue;

        public double Value { get { return m_value; } set { SetValue(value, Action.Programmatic); } }
        public Range Range { get { return m_range; } set { m_range = value; SetValue(m_value, Action.Programmatic); } }
        public NumericOutOfRangeMode OutOfRangeMode { get; set; }
        public NumericCoercionMode CoercionMode { get; set; }
        public double CoercionInterval { get; set; } = 1;
        public KnobStyle KnobStyle { get; set; }
        public Color DialColor { get; set; } = Color.Silver;
        public Color PointerColor { get; set; } = Color.Black;
        public bool AutoDivisionSpacing { get; set; } = true;
        public bool ScaleBaseLineVisible { get; set; } = true;
        /// <summary>
        /// MajorDivisions is kept here, as are AutoDivisionSpacing and ScaleBaseLineVisible, but
        /// the stub's OnPaint draws no scale, divisions or base line at all. Measurement Studio's
        /// Knob draws its scale around the dial according to these settings.
        /// </summary>
        public ScaleMajorDivisions MajorDivisions { get; } = new ScaleMajorDivisions();
        public NumericFormatMode EditRangeNumericFormatMode { get; set; }
        public FormatString ToolTipFormat { get; set; }
        public NumericEditInteractionModes InteractionMode { get; set; } = NumericEditInteractionModes.SingleClickAndDrag;

        protected void SetValue(double value, Action action)
        {
            if (!NumericCoercion.Coerce(ref value, m_range, CoercionMode, CoercionInterval, OutOfRangeMode)) return;
            double old = m_value;
            m_value = value;
            Invalidate();
            if (old != value && AfterChangeValue != null)
                AfterChangeValue(this, new AfterChangeNumericValueEventArgs(value, action));
        }

        Rectangle DialBounds()
        {
            Rectangle r = ClientRectangle;
            r.Height -= Font.Height + 2;
            if (Caption.Length > 0 && CaptionVisible) { r.Y += Font.Height + 2; r.Height -= Font.Height + 2; }
            int d = Math.Max(4, Math.Min(r.Width, r.Height) - 4);
            return new Rectangle(r.X + (r.Width - d) / 2, r.Y + (r.Height - d) / 2, d, d);
        }

        // The dial sweeps 270 degrees, the minimum at lower left and the maximum at lower right.
        double Fraction() { double span = m_range.Maximum - m_range.Minimum; return span > 0 && !double.IsInfinity(span) ? (m_value - m_range.Minimum) / span : 0; }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush back = new SolidBrush(BackColor)) e.Graphics.FillRectangle(back, ClientRectangle);
            // The knob's caption is always drawn centred across the top and CaptionPosition is
            // ignored, unlike Measurement Studio's Knob, which places the caption where
            // CaptionPosition says.
            if (Caption.Length > 0 && CaptionVisible)
                TextRenderer.DrawText(e.Graphics, Caption, Font, new Rectangle(0, 0, Width, Font.Height + 2), CaptionForeColor, TextFormatFlags.HorizontalCenter);
            Rectangle d = DialBounds();
            using (SolidBrush b = new SolidBrush(DialColor)) e.Graphics.FillEllipse(b, d);
            e.Graphics.DrawEllipse(Pens.DimGray, d);
            double angle = (225 - 270 * Fraction()) * Math.PI / 180;
            PointF c = new PointF(d.X + d.Width / 2f, d.Y + d.Height / 2f);
            using (Pen p = new Pen(PointerColor, 2))
                e.Graphics.DrawLine(p, c, new PointF(c.X + (float)(Math.Cos(angle) * d.Width * 0.45), c.Y - (float)(Math.Sin(angle) * d.Height * 0.45)));
            string text = ToolTipFormat != null ? ToolTipFormat.FormatDouble(m_value) : m_value.ToString("G4");
            TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(0, Height - Font.Height - 2, Width, Font.Height + 2), ForeColor, TextFormatFlags.HorizontalCenter);
        }

        void SetFromPoint(Point pt)
        {
            Rectangle d = DialBounds();
            double a = Math.Atan2(-(pt.Y - (d.Y + d.Height / 2.0)), pt.X - (d.X + d.Width / 2.0)) * 180 / Math.PI;
            double f = (225 - a) / 270;
            if (f < 0) f += 360.0 / 270;
            if (f > 1) f = f > 1 + 45.0 / 270 ? 0 : 1;
            SetValue(m_range.Minimum + f * (m_range.Maximum - m_range.Minimum), Action.ByMouse);
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Focus(); if (e.Button == MouseButtons.Left) SetFromPoint(e.Location); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); if (e.Button == MouseButtons.Left) SetFromPoint(e.Location); }
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); if (e.Delta != 0) SetValue(m_value + Math.Sign(e.Delta) * Step(), Action.ByMouse); }
        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) SetValue(m_value + (e.KeyCode == Keys.Up ? 1 : -1) * Step(), Action.ByKeyboard);
        }
        double Step() { return CoercionInterval > 0 ? CoercionInterval : (m_range.Maximum - m_range.Minimum) / 100; }
    }

    /// <summary>Common part of the switch and the LED: an on/off value and its colours; a change raises StateChanged.</summary>
    public abstract class BooleanControl : CaptionedControl
    {
        bool m_value;

        protected BooleanControl(Color offColor) { OffColor = offColor; }

        public event ActionEventHandler StateChanged;

        public bool Value { get { return m_value; } set { SetValue(value, Action.Programmatic); } }
        public Color OnColor { get; set; } = Color.Lime;
        public Color OffColor { get; set; }

        protected void SetValue(bool value, Action action)
        {
            if (m_value == value) return;
            m_value = value;
            Invalidate();
            if (StateChanged != null) StateChanged(this, new ActionEventArgs(action));
        }
    }

    /// <summary>An on/off switch: a click or the space key toggles it and raises StateChanged.</summary>
    public class Switch : BooleanControl
    {
        SwitchStyle m_style = SwitchStyle.HorizontalRocker3D;

        public Switch() : base(Color.Green) { CaptionPosition = CaptionPosition.Top; }

        public SwitchStyle SwitchStyle { get { return m_style; } set { m_style = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush back = new SolidBrush(BackColor)) e.Graphics.FillRectangle(back, ClientRectangle);
            Rectangle r = PaintCaption(e.Graphics);
            r.Inflate(-2, -2);
            if (m_style != null) m_style.Draw(this, new SwitchStyleDrawArgs(e.Graphics, r, Value));
            if (Focused && CanShowFocus) ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }

        protected override void OnClick(EventArgs e) { Focus(); SetValue(!Value, Action.ByMouse); base.OnClick(e); }
        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (e.KeyCode == Keys.Space) SetValue(!Value, Action.ByKeyboard); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }

    /// <summary>An indicator light; it can blink while on, and toggles on click when latching.</summary>
    public class Led : BooleanControl
    {
        bool m_blink_phase;
        LedBlinkMode m_blink_mode;
        Timer m_blink_timer;

        public Led() : base(Color.DarkGreen) { CaptionPosition = CaptionPosition.Bottom; }

        /// <summary>
        /// Only Square3D changes the look in this stub: it gives a flat square, and every other
        /// value gives a flat circle. Neither is shaded, whereas Measurement Studio draws each
        /// LedStyle with its own 3D shading.
        /// </summary>
        public LedStyle LedStyle { get; set; }
        public BooleanInteractionMode InteractionMode { get; set; }
        public LedBlinkMode BlinkMode
        {
            get { return m_blink_mode; }
            set
            {
                m_blink_mode = value;
                if (value == LedBlinkMode.None) { if (m_blink_timer != null) m_blink_timer.Stop(); m_blink_phase = false; Invalidate(); return; }
                if (m_blink_timer == null) { m_blink_timer = new Timer { Interval = 500 }; m_blink_timer.Tick += (s, e) => { m_blink_phase = !m_blink_phase; Invalidate(); }; }
                m_blink_timer.Start();
            }
        }

        /// <summary>Copies the look of another LED (used by the LED array's item template).</summary>
        internal void CopyLook(Led template)
        {
            Size = template.Size; OnColor = template.OnColor; OffColor = template.OffColor; LedStyle = template.LedStyle;
            CaptionBackColor = template.CaptionBackColor; CaptionForeColor = template.CaptionForeColor; CaptionPosition = template.CaptionPosition;
            CaptionVisible = template.CaptionVisible; InteractionMode = template.InteractionMode;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush back = new SolidBrush(BackColor)) e.Graphics.FillRectangle(back, ClientRectangle);
            Rectangle r = PaintCaption(e.Graphics);
            int d = Math.Max(2, Math.Min(r.Width, r.Height) - 4);
            Rectangle c = new Rectangle(r.X + (r.Width - d) / 2, r.Y + (r.Height - d) / 2, d, d);
            bool lit = Value && !(m_blink_mode == LedBlinkMode.BlinkWhenOn && m_blink_phase);
            using (SolidBrush b = new SolidBrush(lit ? OnColor : OffColor))
            {
                if (LedStyle == LedStyle.Square3D) e.Graphics.FillRectangle(b, c); else e.Graphics.FillEllipse(b, c);
            }
            if (LedStyle == LedStyle.Square3D) e.Graphics.DrawRectangle(Pens.DimGray, c); else e.Graphics.DrawEllipse(Pens.DimGray, c);
        }

        protected override void OnClick(EventArgs e)
        {
            if (InteractionMode != BooleanInteractionMode.DisplayOnly) SetValue(!Value, Action.ByMouse);
            base.OnClick(e);
        }

        protected override void Dispose(bool disposing) { if (disposing && m_blink_timer != null) m_blink_timer.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A row of LEDs built from the item template, set all at once by SetValues.</summary>
    public class LedArray : Control, ISupportInitialize
    {
        readonly List<Led> m_leds = new List<Led>();
        ControlArrayScaleMode m_scale_mode;

        public Led ItemTemplate { get; } = new Led();
        /// <summary>
        /// LayoutMode is stored but ignored: LayoutLeds always places the LEDs left to right and
        /// wraps them to a new row. Measurement Studio's LedArray arranges its items as the layout
        /// mode says.
        /// </summary>
        public ControlArrayLayoutMode LayoutMode { get; set; }
        public int Count { get { return m_leds.Count; } }
        public Led this[int index] { get { return m_leds[index]; } }

        public ControlArrayScaleMode ScaleMode
        {
            get { return m_scale_mode; }
            set
            {
                m_scale_mode = value;
                foreach (Led l in m_leds) { Controls.Remove(l); l.Dispose(); }
                m_leds.Clear();
                for (int i = 0; i < value.Count; i++) { Led l = new Led(); m_leds.Add(l); Controls.Add(l); }
                ApplyTemplate();
            }
        }

        public void SetValues(bool[] values)
        {
            for (int i = 0; i < values.Length && i < m_leds.Count; i++) m_leds[i].Value = values[i];
        }

        public void BeginInit() { }
        public void EndInit() { ApplyTemplate(); }

        void ApplyTemplate()
        {
            foreach (Led l in m_leds) l.CopyLook(ItemTemplate);
            LayoutLeds();
        }

        void LayoutLeds()
        {
            int x = 0, y = 0;
            foreach (Led l in m_leds)
            {
                if (x > 0 && x + l.Width > ClientSize.Width) { x = 0; y += l.Height; }
                l.Location = new Point(x, y);
                x += l.Width;
            }
        }

        // The template may be set after the LEDs are built: its look is applied when the array is shown (or at EndInit);
        // a layout pass only places the LEDs.
        protected override void OnLayout(LayoutEventArgs levent) { base.OnLayout(levent); LayoutLeds(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ApplyTemplate(); }
    }
}
