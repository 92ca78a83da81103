using System;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Gives the collapsed property-grid line for a gate alarm, for example "Gate Alarm F1. Enable:
    /// True Setting:3".
    /// </summary>
    public class ivGateAlarmConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ivGateAlarm)
            {
                ivGateAlarm alarm = (ivGateAlarm)value;
                return "Gate Alarm F1. Enable:" + alarm.Enable + " Setting:" + alarm.SettingId;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
