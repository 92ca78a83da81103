/*
 * Supplies display text for a focal law: converting one to a string yields "Focal Law: #" plus its
 * Id, and every other conversion falls back to ExpandableObjectConverter.
 */
using System;

namespace ivF1
{
  using System;
  using System.ComponentModel;
  using System.Globalization;


  public class ivFPA128MFocalLawConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is ivFPA128MFocalLaw)
      {
        ivFPA128MFocalLaw focal_law = (ivFPA128MFocalLaw)value;
        return "Focal Law: #" + focal_law.Id;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
