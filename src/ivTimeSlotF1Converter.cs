using System;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Gives the collapsed property-grid line for a time slot, for example "Time Slot F1. ID:1
    /// Duration:2500".
    /// </summary>
    public class ivTimeSlotF1Converter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ivTimeSlotF1)
            {
                ivTimeSlotF1 time_slot = (ivTimeSlotF1)value;
                return "Time Slot F1. ID:" + time_slot.ID + " Duration:" + time_slot.Duration;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
