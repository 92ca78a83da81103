// Stand-in for the host application's framework (MutGUIKernel): customizable-format controls and GUI helpers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using mutKernel;
using NationalInstruments.UI;

namespace MutGUIKernel
{
    /// <summary>Base of the plug-in's setting panels.</summary>
    public class ivCustomizableFormatUserControl : UserControl
    {
    }

    /// <summary>A numeric format that keeps the wrapped format.</summary>
    public class DecimalPointFormatMode
    {
        private readonly NumericFormatMode m_mode;

        public DecimalPointFormatMode(NumericFormatMode mode) { m_mode = mode; }

        public static implicit operator NumericFormatMode(DecimalPointFormatMode mode) { return mode.m_mode; }
    }

    /// <summary>A graph of spectra.</summary>
    public class FFTControl : NationalInstruments.UI.WindowsForms.ScatterGraph
    {
    }

    /// <summary>A host window that holds one panel; hidden windows skip their drawing.</summary>
    public class ivPanelForm : Form
    {
        public bool IsHidden { get { return !Visible; } }
    }

    public static class mutGUIUtils
    {
        /// <summary>Runs the action on the control's thread.</summary>
        public static void InvokeIfRequired(Control control, System.Action action)
        {
            if (control.InvokeRequired) control.Invoke(action);
            else action();
        }

        public static void InvokeIfRequired(Control control, Delegate action)
        {
            if (control.InvokeRequired) control.Invoke(action);
            else action.DynamicInvoke();
        }

        private class EnumItem
        {
            public Enum Value;
            public string Text;
            public override string ToString() { return Text; }
        }

        /// <summary>Fills the combo box with the values of the enum, shown by their display values when asked and present.</summary>
        public static void SetEnumToComboBox(ComboBox combo, Type enum_type, bool use_display_values = false)
        {
            combo.Items.Clear();
            foreach (Enum value in Enum.GetValues(enum_type))
            {
                mutDataEnumDisplayValueAttribute display = use_display_values ? mutKernelUtils.GetAttribute<mutDataEnumDisplayValueAttribute>(value) : null;
                combo.Items.Add(new EnumItem { Value = value, Text = display != null ? display.Value : value.ToString() });
            }
        }

        public static void SetComboBoxSelectedEnum(ComboBox combo, Enum value)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                EnumItem item = combo.Items[i] as EnumItem;
                if (item != null && item.Value.Equals(value)) { combo.SelectedIndex = i; return; }
            }
        }

        public static T? GetSelectedEnum<T>(ComboBox combo) where T : struct
        {
            EnumItem item = combo.SelectedItem as EnumItem;
            return item == null ? (T?)null : (T)(object)item.Value;
        }
    }
}

namespace MutGUIKernel.Formatting
{
    /// <summary>Shows numbers with the current culture's format and reads them back.</summary>
    public class ivCustomizableNumberTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type source_type)
        {
            return source_type == typeof(string) || base.CanConvertFrom(context, source_type);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destination_type)
        {
            return destination_type == typeof(string) || base.CanConvertTo(context, destination_type);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);
            Type type = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : typeof(double);
            return Convert.ChangeType(double.Parse(text, culture ?? CultureInfo.CurrentCulture), type, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destination_type)
        {
            if (destination_type == typeof(string) && value is IFormattable)
                return ((IFormattable)value).ToString(null, culture ?? CultureInfo.CurrentCulture);
            return base.ConvertTo(context, culture, value, destination_type);
        }
    }
}

namespace mutGUIKernel
{
    // The same library spelled lower-case; no type of it is named by the plug-in.
    public static class mutGUIUtils
    {
    }
}
