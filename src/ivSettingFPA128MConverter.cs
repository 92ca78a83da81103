using System;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Gives the collapsed property-grid line for an FPA128M setting, for example "Setting FPA128M.
    /// RX:1 TX:2".
    /// </summary>
    public class ivSettingFPA128MConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ivSettingFPA128M)
            {
                ivSettingFPA128M setting = (ivSettingFPA128M)value;
                return "Setting FPA128M. RX:" + setting.RX + " TX:" + setting.TX;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
