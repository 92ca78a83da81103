/*
 * Presents one gate of a WivF1.WivGate to the property grid and to XML project files. ivF1Gate
 * forwards Enable, Start, End, Threshold, Polarity, NumberOfEchoes, MSE and TOFMode straight to
 * the wrapper it was built with. Color, Fill, FillColor and CalibrationEnable live only on this
 * object. Serialize writes the forwarded values, Fill and both colours into a Gate element of
 * version 1. DeSerialize checks that version and passes the element to AssignMembers, which sets
 * each value whose attribute parses and leaves the rest alone. ivF1GateConverter supplies the
 * short text the grid shows for a collapsed gate.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms.Design;
using System.Drawing;

namespace ivF1
{
    #region GateConverter
    /// <summary>
    /// Lets a property grid expand a gate into its individual properties, while the collapsed row
    /// shows a one-line summary.
    /// </summary>
    public class ivF1GateConverter : ExpandableObjectConverter
    {
       public override object ConvertTo(ITypeDescriptorContext context,
                                     System.Globalization.CultureInfo culture,
                                     object value,
                                     Type destinationType)
      {
         // Only conversion of an ivF1Gate to string is handled here. Because bool concatenation
         // uses bool.ToString, a gate whose Enable is true reads "Gate Enable: True". Every other
         // value and type pair falls through to ExpandableObjectConverter.
         if (destinationType == typeof(string) && value is ivF1Gate)
         {
            ivF1Gate gate = (ivF1Gate)value;
                // Enable is read through the gate's wrapper, so the summary shows the wrapper's
                // current state.
                return "Gate Enable: " + gate.Enable;
         }
         return base.ConvertTo(context, culture, value, destinationType);
      }
    }
    #endregion

    [TypeConverter(typeof(ivF1GateConverter))]
    public class ivF1Gate : ivProgrammableResource, mutKernel.mutISerializable
    {
        /// <summary>
        /// Shared eight-entry palettes, and both arrays hold the same colours in the same order.
        /// They are static and writable, so changing an entry changes it for every user of the
        /// array.
        /// </summary>
        public static Color[] PredefinedColors = new Color[8]
                                                   {
                                                       Color.Red, Color.Yellow, Color.Lime, Color.Violet,
                                                       Color.AliceBlue, Color.Cyan, Color.DarkOrange, Color.LawnGreen
                                                   };

        public static Color[] PredefinedFillColors = new Color[8]
                                                   {
                                                       Color.Red, Color.Yellow, Color.Lime, Color.Violet,
                                                       Color.AliceBlue, Color.Cyan, Color.DarkOrange, Color.LawnGreen
                                                   };

        /// <summary>
        /// Every forwarded property below reads and writes this object without a null check. It
        /// must be set before those properties, Serialize or AssignMembers are used, or they throw
        /// NullReferenceException.
        /// </summary>
        protected WivF1.WivGate m_wrapper;

        #region wrapper

        /// <summary>
        /// Color, Fill and FillColor are stored on this object, not in the wrapper. Serialize keeps
        /// only R, G and B, so alpha is lost: a colour with alpha 128 and red 255 comes back from
        /// AssignMembers as opaque red.
        /// </summary>
        public Color Color { get; set; }
        public bool Fill { get; set; }
        public Color FillColor { get; set; }

        [Browsable(false)]
        public WivF1.WivGate Wrapper
        {
            get
            {
                return m_wrapper;
            }
            set
            {
                m_wrapper = value;
            }
        }
        #endregion

        #region UI related stuff

        /// <summary>
        /// The gate settings below are pass-throughs. Each value lives in m_wrapper and nothing is
        /// cached here, so a read returns whatever the wrapper holds at that moment.
        /// </summary>
        public bool Enable
        {
            get { return m_wrapper.Enable; }
            set { m_wrapper.Enable = value; }
        }


        public uint Start
        {
            get { return m_wrapper.Start; }
            set { m_wrapper.Start = value; }
        }

        public uint End
        {
            get { return m_wrapper.End; }
            set { m_wrapper.End = value; }
        }
        public uint Threshold
        {
            get { return m_wrapper.Threshold; }
            set { m_wrapper.Threshold = value; }
        }

        public WivF1.WF1_FPR8_GATE_POLARITY_MODE Polarity
        {
            get { return m_wrapper.Polarity; }
            set { m_wrapper.Polarity = value; }
        }

        public uint NumberOfEchoes
        {
            get { return m_wrapper.NumberOfEchoes; }
            set { m_wrapper.NumberOfEchoes = value; }
        }

        public uint MSE
        {
            get { return m_wrapper.MSE; }
            set { m_wrapper.MSE = value; }
        }
        public WivF1.WF1_FPR8_TOF_MODE TOFMode
        {
            get { return m_wrapper.TOFMode; }
            set { m_wrapper.TOFMode = value; }
        }
        /// <summary>
        /// Not forwarded to the wrapper and not written by Serialize. AssignMembers sets it from
        /// the same Enable attribute it applies to Enable.
        /// </summary>
        public bool CalibrationEnable { get; set; }
        #endregion

        public ivF1Gate( WivF1.WivGate wrapper )
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// No new wrapper is created: the new gate takes right.Wrapper as its own. The locally held
        /// Color, Fill, FillColor and CalibrationEnable start at their defaults rather than right's
        /// values.
        /// </summary>
        public ivF1Gate( ivF1Gate right )
        {
            m_wrapper = right.Wrapper;
        }

        #region mutISerializable Implementation

        /// <summary>
        /// Builds a Gate node of version 1, appends it to parent and returns it. Enums are stored
        /// by name through ToString and booleans as True or False, which are the forms
        /// AssignMembers parses back.
        /// </summary>
        public XmlNode Serialize( XmlNode parent, XmlDocument doc )
        {
            XmlNode resultNode = mutKernel.mutXMLTools.AddObjectNode( "Gate", "1", GetType(), doc );
            mutKernel.mutXMLTools.CreateAttribute( "Enable", resultNode, doc ).Value = Enable.ToString();
            
            // Each colour becomes a child element rather than attributes on the gate node. It
            // holds only the red, green and blue bytes, each in the range 0 to 255.
            XmlElement elel = doc.CreateElement("Color");
            resultNode.AppendChild(elel);
            mutKernel.mutXMLTools.CreateAttribute("Red", elel, doc).Value = Color.R.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Green", elel, doc).Value = Color.G.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Blue", elel, doc).Value = Color.B.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Fill", resultNode, doc).Value = Fill.ToString();

            XmlElement elel2 = doc.CreateElement("FillColor");
            resultNode.AppendChild(elel2);
            mutKernel.mutXMLTools.CreateAttribute("Red", elel2, doc).Value = FillColor.R.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Green", elel2, doc).Value = FillColor.G.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Blue", elel2, doc).Value = FillColor.B.ToString();

            mutKernel.mutXMLTools.CreateAttribute("Start", resultNode, doc).Value = Start.ToString();
            mutKernel.mutXMLTools.CreateAttribute("End", resultNode, doc).Value = End.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Threshold", resultNode, doc).Value = Threshold.ToString();
            mutKernel.mutXMLTools.CreateAttribute("Polarity", resultNode, doc ).Value = Polarity.ToString();
            mutKernel.mutXMLTools.CreateAttribute("NumberOfEchoes", resultNode, doc).Value = NumberOfEchoes.ToString();
            mutKernel.mutXMLTools.CreateAttribute("MSE", resultNode, doc).Value = MSE.ToString();
            mutKernel.mutXMLTools.CreateAttribute("TOFMode", resultNode, doc ).Value = TOFMode.ToString();
            
            parent.AppendChild( resultNode );
            return resultNode;
        }

        /// <summary>
        /// Unlike the other resources, this method hands parent to VerifyNode through the ref
        /// argument, with null as the first argument. Whatever VerifyNode leaves in node is
        /// returned. Members are assigned only when the reported version is 1, matching Serialize,
        /// and any other version leaves the gate unchanged.
        /// </summary>
        public XmlNode DeSerialize( XmlNode parent )
        {
            XmlNode node = parent;

            int ver = mutKernel.mutXMLTools.VerifyNode( null, "Gate", ref node );
            if (ver == 1)
            {
                AssignMembers( node );
            }

            return node;
        }

        /// <summary>
        /// Each attribute is optional and handled on its own, so a missing or unparsable one leaves
        /// the current value. For example, Start="-5" fails uint.TryParse and Start keeps its
        /// earlier value.
        /// </summary>
        protected void AssignMembers( XmlNode parent )
        {
            bool bdummy = false;
            uint udummy = 0;
            int red = 0;
            int green = 0;
            int blue = 0;
            int dummy;
            XmlAttribute attr = parent.Attributes["Enable"];
            if (attr != null)
                if (bool.TryParse( attr.Value, out bdummy ))
                {
                    Enable = bdummy;
                    CalibrationEnable = bdummy;
                }

            attr = parent.Attributes["Fill"];
            if (attr != null)
                if (bool.TryParse( attr.Value, out bdummy ))
                    Fill = bdummy;

            attr = parent.Attributes["Start"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy ))
                    Start = udummy;

            attr = parent.Attributes["End"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy ))
                    End = udummy;

            attr = parent.Attributes["Threshold"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy ))
                    Threshold = udummy;

            // Enum.Parse matches names case-sensitively and throws for an unknown name; the empty
            // catch then keeps the current Polarity. A numeric string parses even when no named
            // member has that value.
            attr = parent.Attributes["Polarity"];
            if (attr != null)
                try
                {
                    
                    Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)Enum.Parse(typeof(WivF1.WF1_FPR8_GATE_POLARITY_MODE), attr.Value);
                }
                catch { }
            attr = parent.Attributes["NumberOfEchoes"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy ))
                    NumberOfEchoes = udummy;

            attr = parent.Attributes["MSE"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy ))
                    MSE = udummy;

            attr = parent.Attributes["TOFMode"];
            if (attr != null)
                try
                {
                    TOFMode = (WivF1.WF1_FPR8_TOF_MODE)Enum.Parse(typeof(WivF1.WF1_FPR8_TOF_MODE), attr.Value);
                }
                catch { }
            // The colour parts start at 0, so a Color element without a Blue attribute gives blue
            // 0. A value outside 0 to 255 makes Color.FromArgb throw ArgumentException, which is
            // not caught here. The resulting colour has alpha 255.
            XmlNode rootMSENode = parent.SelectSingleNode("Color");
            if (rootMSENode != null)
            {
                attr = rootMSENode.Attributes["Red"];
                if (attr != null)
                    if (int.TryParse(attr.Value, out dummy))
                        red = dummy;

                attr = rootMSENode.Attributes["Green"];
                if (attr != null)
                    if (int.TryParse(attr.Value, out dummy))
                        green = dummy;

                attr = rootMSENode.Attributes["Blue"];
                if (attr != null)
                    if (int.TryParse(attr.Value, out dummy))
                        blue = dummy;
                Color = Color.FromArgb(red, green, blue);
            }
            // red, green and blue are not reset before this element, so a FillColor part that is
            // missing or fails to parse takes the value just read for Color. For example, Color
            // 10,20,30 and a FillColor with only Red=200 gives a fill colour of 200,20,30. Without
            // a FillColor element, the fill colour stays as it was.
            rootMSENode = parent.SelectSingleNode("FillColor");
            if (rootMSENode != null)
            {
                attr = rootMSENode.Attributes["Red"];
                if (attr != null)
                    if (int.TryParse(attr.Value, out dummy))
                        red = dummy;

                attr = rootMSENode.Attributes["Green"];
                if (attr != null)
                    if (int.TryParse(attr.Value, out dummy))
                        green = dummy;

                attr = rootMSENode.Attributes["Blue"];
                if (attr != null)
                    if (int.TryParse(attr.Value, out dummy))
                        blue = dummy;
                FillColor = Color.FromArgb(red, green, blue);
            }
        }

        #endregion
    }
}
