using System;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Gives the collapsed property-grid line for an FPR8A setting, for example "Setting FPR8A. RX:1
    /// TX:2".
    /// </summary>
    public class ivSettingFPR8AConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ivSettingFPR8A)
            {
                ivSettingFPR8A setting = (ivSettingFPR8A)value;
                return "Setting FPR8A. RX:" + setting.RX + " TX:" + setting.TX;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
