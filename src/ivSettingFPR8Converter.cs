/*
 * Gives an ivSettingFPR8 its one-line property-grid text from its RX and TX values, and passes
 * every other conversion to the expandable-object base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using WivF1;
using mutKernel;
using ivCommands;

namespace ivF1
{
    /// <summary>
    /// Conversion between ivSettingFPR8 to other n string
    /// </summary>
    public class ivSettingFPR8Converter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Both checks must hold, so a null value or another type goes to the base.
            if ((destinationType == typeof(string)) && (value is ivSettingFPR8))
            {
                ivSettingFPR8 itm = (ivSettingFPR8)value;
                return "Setting FPR8. RX:" + itm.RX + " TX:" + itm.TX;
            }
            // The base call is given invariant culture, not the caller's culture.
            return base.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, value, destinationType);
        }

    }
}
