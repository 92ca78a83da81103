/*
 * Gives the property grid an expandable LED entry whose collapsed row reads "Led F1: State: "
 * followed by the ivLed's State.
 */
#region using directives
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using WivF1;
#endregion using directives

namespace ivF1
{
   #region LedF1Converter
   public class ivLedF1Converter : ExpandableObjectConverter
   {
      public override object ConvertTo(ITypeDescriptorContext context,
                                       System.Globalization.CultureInfo culture,
                                       object value,
                                       Type destinationType)
      {
         // Only conversion of an ivLed to string is handled here, and every other request goes to
         // ExpandableObjectConverter.
         if (destinationType == typeof(string) && value is ivLed)
         {
            ivLed led = (ivLed)value;
            return "Led F1: State: " + led.State;
         }
         return base.ConvertTo(context, culture, value, destinationType);
      }
   }
   #endregion LedF1Converter
}
