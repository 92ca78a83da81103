// Stand-in for NationalInstruments.UI (Measurement Studio): the plain types, enums and event arguments the plug-in uses.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NationalInstruments.UI
{
    /// <summary>What caused a value change: code, the keyboard or the mouse.</summary>
    public enum Action
    {
        Programmatic = 0,
        ByKeyboard = 1,
        ByMouse = 2,
        // A step by the arrows; not what code does, so a change made in code is no step.
        Arrowing = 3,
        ProgrammaticChange = Programmatic, SetPropertyValue = Programmatic, ValuePropertyChanged = Programmatic,
        InitializeComplete = Programmatic, DataChanging = Programmatic, Coercion = Programmatic, Error = Programmatic,
        MouseLeave = Programmatic, Cancel = Programmatic, DiscardChanges = Programmatic, ScrollFinished = Programmatic,
        KeyEdit = ByKeyboard, KeyPress = ByKeyboard, Accept = ByKeyboard, Commit = ByKeyboard, ValueCommit = ByKeyboard,
        UserAction = ByKeyboard, UserInitiated = ByKeyboard, Undefined = ByKeyboard,
    }

    public class ActionEventArgs : EventArgs
    {
        public ActionEventArgs(Action action) { Action = action; }
        public Action Action { get; }
    }
    public delegate void ActionEventHandler(object sender, ActionEventArgs e);

    public class AfterChangeNumericValueEventArgs : ActionEventArgs
    {
        public AfterChangeNumericValueEventArgs(double newValue, Action action) : base(action) { NewValue = newValue; }
        public double NewValue { get; }
    }
    public delegate void AfterChangeNumericValueEventHandler(object sender, AfterChangeNumericValueEventArgs e);

    /// <summary>A closed interval of doubles.</summary>
    public class Range
    {
        public Range(double minimum, double maximum) { Minimum = Math.Min(minimum, maximum); Maximum = Math.Max(minimum, maximum); }
        public double Minimum { get; }
        public double Maximum { get; }
        public bool Contains(double value) { return value >= Minimum && value <= Maximum; }
        public override string ToString() { return Minimum + ", " + Maximum; }
    }

    public enum FormatStringMode { Numeric, DateTime }

    /// <summary>A .NET format string applied to a double.</summary>
    public class FormatString
    {
        public FormatString(FormatStringMode mode, string format) { Mode = mode; Format = format; }
        public FormatStringMode Mode { get; }
        public string Format { get; }
        public string FormatDouble(double value)
        {
            if (Mode == FormatStringMode.DateTime)
                return new DateTime(1, 1, 1).AddSeconds(Math.Max(0, value)).ToString(Format, CultureInfo.CurrentCulture);
            return value.ToString(Format, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>How a numeric control writes its value; the text is read back by its leading number.</summary>
    public class NumericFormatMode
    {
        string m_format;
        NumericFormatMode(string format) { m_format = format; }
        public static NumericFormatMode CreateGenericMode(string format) { return new NumericFormatMode(format); }
        public static NumericFormatMode CreateSimpleDoubleMode(int digits) { return new NumericFormatMode("F" + digits); }
        public string FormatDouble(double value)
        {
            return string.IsNullOrEmpty(m_format) ? value.ToString(CultureInfo.CurrentCulture) : value.ToString(m_format, CultureInfo.CurrentCulture);
        }
        internal static bool TryParse(string text, out double value)
        {
            value = 0;
            Match m = Regex.Match(text ?? "", @"[-+]?(\d+([.,]\d*)?|[.,]\d+)([eE][-+]?\d+)?");
            if (!m.Success) return false;
            string s = m.Value.Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
            if (CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator == "." && m.Value.Contains(",")) s = m.Value.Replace(".", "").Replace(",", ".");
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }

    public enum NumericOutOfRangeMode
    {
        CoerceToRange = 0, IgnoreNewValue = 1, ThrowException = 2,
        Coerce = CoerceToRange, CoerceValue = CoerceToRange, CoerceValueToRange = CoerceToRange, CoerceToNearest = CoerceToRange,
        Clip = CoerceToRange, Adjust = CoerceToRange,
    }
    public enum NumericCoercionMode { None, ToInterval }
    public enum NumericEditValidationMode
    {
        MinMax = 0, ValidateOnLeave = MinMax, CoerceToRangeWhenValueChanges = MinMax, CoercionAndValueChanged = MinMax, MaximumCharacters = MinMax,
    }

    [Flags]
    public enum NumericEditInteractionModes
    {
        None = 0, Text = 1, ArrowKeys = 2, Buttons = 4, MouseWheel = 8,
        Indicator = None, NoEdit = None,
        EditValue = Text, EditOnly = Text, EditWithValidation = Text, EditRange = Text,
        AutoIncrement = Buttons, AutoIncrementOnHold = Buttons, AutoIncrementValueUsingUpDownButtons = Buttons,
        EditWithButtons = Text | Buttons, EditWithIncrementDecrementButtons = Text | Buttons, AutoIncrementOnHoldAndEditOnDoubleClick = Text | Buttons,
        MouseWheelAndKeyInputs = Text | ArrowKeys | MouseWheel, DragAndMouseWheelEditAlwaysHighlighted = ArrowKeys | MouseWheel,
        SingleClickAndDrag = ArrowKeys | MouseWheel,
    }

    public enum CaptionPosition { Left, Right, Top, Bottom, Above = Top, Below = Bottom }
    public enum VerticalCaptionOrientation
    {
        BottomToTop, TopToBottom,
        Up = BottomToTop, RotateCounterclockwise = BottomToTop, Bottom = BottomToTop, Normal = BottomToTop, Center = BottomToTop,
        Down = TopToBottom, TopDown = TopToBottom, Clockwise = TopToBottom,
    }
    public enum Border { None, Solid, SunkenLite }
    public enum KnobStyle { RaisedWithThinNeedle }
    public enum LedStyle { Round3D, Square3D }
    public enum LedBlinkMode { None, BlinkWhenOn }
    public enum BooleanInteractionMode { DisplayOnly, LatchWhenPressed, SwitchWhenPressed }
    public enum ScaleType { Linear, Logarithmic }
    public enum AxisMode { Fixed, AutoScaleExact, AutoScaleVisibleLoose }
    public enum PointStyle { None, Cross, EmptyCircle, SolidCircle }
    public enum LineStyle { None, Solid }
    public enum FillStyle { None, Solid }
    public enum ScrollMode { None, Always, Auto }
    public enum DigitalAxisDisplayMode { Sample, Time }
    public enum CursorSnapMode { Floating, NearestPoint, ToPlot }
    public enum AnnotationInteractionMode { None, TransparentWhenLocked }
    [Flags]
    public enum GraphInteractionModes
    {
        None = 0, ZoomX = 1, ZoomY = 2, ZoomAroundPoint = 4, PanX = 8, PanY = 16, DragCursor = 32, DragAnnotationCaption = 64, EditRange = 128,
    }
    public enum ControlArrayLayoutMode { FixedGrid }
}
