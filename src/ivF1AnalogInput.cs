/*
 * Wraps a WivF1.WivAnalogInputF1 to expose its short Value. The class's type converter shows the
 * object in property grids as "Analog Input: <value>", and the value is saved and restored as the
 * "Value" attribute of an "AnalogInput" XML node.
 */
using System;
using System.Xml;
using System.ComponentModel;
using mutKernel;

namespace ivF1
{
	/// <summary>
	/// Only converts an ivF1AnalogInput to string, so a Value of -12 shows as "Analog Input: -12".
	/// Every other request falls back to ExpandableObjectConverter, which lets the grid expand the
	/// object.
	/// </summary>
	public class ivAnalofInputF1Converter : ExpandableObjectConverter 
	{

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && (value is ivF1AnalogInput))
			{
                ivF1AnalogInput wrapper = (ivF1AnalogInput)value;
				return ("Analog Input: " + wrapper.Value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

	[TypeConverter(typeof(ivAnalofInputF1Converter))]
	public class ivF1AnalogInput			    : mutISerializable
	{
		/// <summary>
		/// Value reads and writes through this wrapper, so it must be set before Value is used.
		/// </summary>
		protected WivF1.WivAnalogInputF1 m_wrapper;

        public ivF1AnalogInput(WivF1.WivAnalogInputF1  wrapper)
		{
			m_wrapper = wrapper;
		}

        public ivF1AnalogInput(ivF1AnalogInput right)
		{
			m_wrapper = right.Wrapper;
		}
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[System.ComponentModel.Browsable(false)]
		public virtual WivF1.WivAnalogInputF1 Wrapper
		{
			get {return m_wrapper;}
			set 
			{
				if (m_wrapper != value)
				{
					m_wrapper = value;
				}
			}
		}

		public short	 Value
		{
			get {return m_wrapper.Value;}
			set {m_wrapper.Value = value;}
		}
		




        #region mutISerializable Members

        public XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {
			XmlNode		 node = mutXMLTools.AddObjectNode("AnalogInput","1", GetType(),doc);
			// Write the contents
			mutXMLTools.CreateAttribute("Value",node,doc).Value = Value.ToString();			
			parent.AppendChild(node);
			return node;
        }

        /// <summary>
        /// Value changes only when VerifyNode returns 1 and the attribute parses as a short.
        /// "40000" is out of range, so TryParse fails and the current value stays.
        /// </summary>
        public XmlNode DeSerialize(System.Xml.XmlNode node)
        {
			XmlNode		 result = null;
            int ret = mutXMLTools.VerifyNode(node,"AnalogInput",ref result);
			if (ret==1)
			{
				short	shortdato=0;
				XmlAttribute att = result.Attributes["Value"];
				if (att != null)
				{
					if(short.TryParse(att.Value, out shortdato))
					{
						Value = shortdato;
					}
				}
			}
			return result;
        }

        #endregion
    }
	
}
