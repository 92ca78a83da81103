/*
 * Holds the design parameters of an IIR filter resource, turns them into a request on an
 * ivIIRFilters design object, and writes the resulting integer coefficients to a wrapper. Compute
 * maps the filter family to a ripple value, and the LowPass, HighPass and PassBand flags to a
 * response type with corner frequencies, clamping the inputs it uses before asking the design
 * object for coefficients. Enable and Coeficients are not kept here: they are read and written
 * through m_wrapper, so the wrapper must be set before either is touched. Serialize writes the
 * parameters as attributes plus one child node per coefficient, and DeSerialize reads them back
 * without calling Compute.
 */
using System;
using System.Xml;
using mutKernel;
using System.ComponentModel;
using MutGUIKernel.Formatting;

namespace ivF1
{
    public class ivIIRFilterFPR8 : ivProgrammableResource, mutKernel.mutISerializable
    {
        //members
        protected WivF1.WivIIRFilterFPR8 m_wrapper;
        /// <summary>
        /// Design object that Compute fills in and then reads Coefficients from; FilterDesign
        /// exposes it as the result.
        /// </summary>
        protected ivIIRFilters m_filter_design;
        #region IIR filter design parameters
        /// <summary>
        /// sampling frequency in Hz
        /// </summary>
        double m_sampling_frequency;
        //group 1
        public FILTER_TYPE FilterType { get; set; }
        /// <summary>
        /// Compute accepts four combinations of PassBand, HighPass and LowPass: only LowPass, only
        /// HighPass, LowPass with HighPass, or only PassBand. Any other mix logs an error and
        /// leaves the coefficients unchanged.
        /// </summary>
        public bool PassBand { get; set; }
        public bool HighPass { get; set; }
        public bool LowPass { get; set; }
        /// <summary>
        /// Read only when PassBand is the sole flag set; it picks a bandwidth factor of 1.1 instead
        /// of 1.6.
        /// </summary>
        public bool Narrow { get; set; }
        public int Order { get; set; }
        //group 2
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float LowerFrequency { get; set; }
        /// <summary>
        /// In high-pass mode this is clamped to [0.6, 20]. In the LowPass-plus-HighPass band mode
        /// it becomes the lower band edge.
        /// </summary>
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float UpperFrequency { get; set; }
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float CentralFrequency { get; set; }
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float PassBandRipple { get; set; }
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float StopBandRejection { get; set; }
        //result
        public ivIIRFilters FilterDesign { get {return m_filter_design; } }
        #endregion
        /// <summary>
        /// Setting a new wrapper does not run Compute, so the new wrapper keeps its own Enable and
        /// coefficients until Compute or a deserialize writes them.
        /// </summary>
        [Browsable(false)]
        public WivF1.WivIIRFilterFPR8 Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// The defaults select a Bessel band pass of order 2, centred at 1 with the wide bandwidth,
        /// at a sampling frequency of 62.5. Enable is written to the wrapper, so the wrapper is
        /// dereferenced here. Compute runs last, so the wrapper gets coefficients as soon as the
        /// object exists.
        /// </summary>
        public ivIIRFilterFPR8(WivF1.WivIIRFilterFPR8 wrapper)
        {
            m_wrapper = wrapper;
            Enable = false;
            FilterType = FILTER_TYPE.BESSEL;
            HighPass = false;
            LowPass = false;
            PassBand = true;
            Narrow = false;
            Order = 2;
            LowerFrequency = 1;
            UpperFrequency = .6f;
            CentralFrequency = 1;
            PassBandRipple = .1f;
            StopBandRejection = 3.1f;
            m_sampling_frequency = 62.5;
            m_filter_design = new ivIIRFilters();
            Compute();
        }

        /// <summary>
        /// Takes right's wrapper instead of building one, so Enable and Coeficients read and write
        /// that wrapper. The design fields copied below are partly overwritten by the final
        /// Compute, which rebuilds them from the copied parameters for the selected mode.
        /// </summary>
        public ivIIRFilterFPR8(ivIIRFilterFPR8 right)
        {
            m_wrapper = right.Wrapper;
            Enable = right.Enable;
            Coeficients = right.Coeficients;
            FilterType = right.FilterType;
            HighPass = right.HighPass;
            LowPass = right.LowPass;
            PassBand = right.PassBand;
            Narrow = right.Narrow;
            Order = right.Order;
            LowerFrequency = right.LowerFrequency;
            UpperFrequency = right.UpperFrequency;
            CentralFrequency = right.CentralFrequency;
            PassBandRipple = right.PassBandRipple;
            StopBandRejection = right.StopBandRejection;
            m_sampling_frequency = right.m_sampling_frequency;
            m_filter_design = new ivIIRFilters();
            m_filter_design.Order = right.m_filter_design.Order;
            m_filter_design.SamplingFrequency = right.m_filter_design.SamplingFrequency;
            m_filter_design.Type = right.m_filter_design.Type;
            m_filter_design.UpperFrequency = right.m_filter_design.UpperFrequency;
            m_filter_design.LowerFrequency = right.m_filter_design.LowerFrequency;
            m_filter_design.Response = right.m_filter_design.Response;
            m_filter_design.Points = right.m_filter_design.Points;
            m_filter_design.Ripple = right.m_filter_design.Ripple;
            Compute();
        }

        /// <summary>
        /// Not stored in this object; every get and set goes to the wrapper.
        /// </summary>
        public bool Enable
        {
            get { return m_wrapper.Enable; }
            set { m_wrapper.Enable = value; }
        }

        /// <summary>
        /// Compute narrows this value to float when it passes it to the design object.
        /// </summary>
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public double SamplingFrequency
        {
            get
            {
                return m_sampling_frequency;
            }
            set
            {
                m_sampling_frequency = value;
            }
        }
        
        
        /// <summary>
        /// Filter coeficients
        /// </summary>
        public int[] Coeficients
        {
            get
            {
                return m_wrapper.Coeficients;
            }
            set
            {
                m_wrapper.Coeficients = value;
            }
        }
        /// <summary>
        /// Copies order and sampling rate to the design object, then sets ripple from the family
        /// and response and edges from the flags, requests 1000 points, and writes the computed
        /// coefficients to the wrapper. Clamped inputs are written back to the public properties,
        /// so callers see the adjusted values afterwards.
        /// </summary>
        public void Compute()
        {
            m_filter_design.Order = Order;
            m_filter_design.SamplingFrequency = (float)SamplingFrequency;
            switch (FilterType)
            {
                case FILTER_TYPE.BESSEL:
                    m_filter_design.Ripple = 0;
                    m_filter_design.Type = WivF1.WivIIRFilters.WFILTER_TYPES.BESSEL;
                    break;
                case FILTER_TYPE.BUTTHERWORTH:
                    m_filter_design.Ripple = 0;
                    m_filter_design.Type = WivF1.WivIIRFilters.WFILTER_TYPES.BUTTHERWORTH;
                    break;
                case FILTER_TYPE.CHEBYSHEV_I:
                    m_filter_design.Ripple = PassBandRipple;
                    m_filter_design.Type = WivF1.WivIIRFilters.WFILTER_TYPES.CHEBYSHEV_I;
                    break;
                case FILTER_TYPE.CHEBYSHEV_II:
                    m_filter_design.Ripple = StopBandRejection;
                    m_filter_design.Type = WivF1.WivIIRFilters.WFILTER_TYPES.CHEBYSHEV_II;
                    break;
                default:
                    m_filter_design.Ripple = 0;
                    m_filter_design.Type = WivF1.WivIIRFilters.WFILTER_TYPES.BESSEL;
                    break;
            }

            if (LowPass && !HighPass && !PassBand)
            {
                m_filter_design.Response = WivF1.WivIIRFilters.WRESPONSE_TYPES.LOW_PASS;
                // Low pass: LowerFrequency is clamped to [1, 25] and used as the cutoff.
                if (LowerFrequency < 1)
                {
                    LowerFrequency = 1;
                }
                if (LowerFrequency > 25)
                {
                    LowerFrequency = 25;
                }
                m_filter_design.LowerFrequency = LowerFrequency;
            }
            else if (!LowPass && HighPass && !PassBand)
            {
                m_filter_design.Response = WivF1.WivIIRFilters.WRESPONSE_TYPES.HIGH_PASS;
                if (UpperFrequency < .6f)
                {
                    UpperFrequency = .6f;
                }
                if (UpperFrequency > 20)
                {
                    UpperFrequency = 20;
                }
                m_filter_design.UpperFrequency = UpperFrequency;
            }
            else if (LowPass && HighPass && !PassBand)
            {
                // LowPass with HighPass: LowerFrequency serves as the upper edge and
                // UpperFrequency as the lower edge, with a gap of at least 0.4 enforced. Example:
                // UpperFrequency 2 and LowerFrequency 2.1 give a gap of 0.1, so LowerFrequency
                // becomes 2.4 and the band is 2 to 2.4. Neither edge is range-clamped here.
                m_filter_design.Response = WivF1.WivIIRFilters.WRESPONSE_TYPES.BAND_PASS;
                if ((LowerFrequency - UpperFrequency) < .4f)
                {
                    LowerFrequency = UpperFrequency + .4f;
                }
                m_filter_design.LowerFrequency = UpperFrequency;
                m_filter_design.UpperFrequency = LowerFrequency;
            }
            else if (!LowPass && !HighPass && PassBand)
            {
                m_filter_design.Response = WivF1.WivIIRFilters.WRESPONSE_TYPES.BAND_PASS;
                // Centred band pass: the centre is clamped to [1, 15].
                if (CentralFrequency < 1)
                {
                    CentralFrequency = 1;
                }
                if (CentralFrequency > 15)
                {
                    CentralFrequency = 15;
                }
                double BW = 0;
                if (Narrow)
                {
                    BW = 1.1f;
                }
                else
                {
                    BW = 1.6;
                }
                // These edges satisfy upper - lower = BW * fc and lower * upper = fc squared, so
                // fc is the geometric centre of the band. Example: fc 1 and BW 1.6 give sqrt(6.56)
                // ≈ 2.561, so lower ≈ 0.481 and upper ≈ 2.081. With Narrow (BW 1.1), lower ≈ 0.591
                // and upper ≈ 1.691.
                m_filter_design.LowerFrequency = (float)((CentralFrequency / 2.0) * (Math.Sqrt(Math.Pow(BW, 2) + 4) - BW));
                m_filter_design.UpperFrequency = (float)(m_filter_design.LowerFrequency + BW * CentralFrequency);
            }
            else
            {
                // Returns before the design computes, so the wrapper keeps whatever coefficients
                // it already had.
                mutLog.Add(mutLog.MessageTypes.ERROR, "Filter IIR type not supported", mutLog.CategoryTypes.HARDWARE);
                return;
            }
            m_filter_design.Points = 1000;
            m_filter_design.Compute();
            // Goes through the Coeficients setter, so the new values reach the wrapper.
            Coeficients = m_filter_design.Coefficients;
        }

        #region IIR Filters

        /// <summary>
        /// Serialize stores FilterType by member name and AssignMembers parses it by name, so
        /// renaming a member stops saved files from restoring that value.
        /// </summary>
        public enum FILTER_TYPE
        {
            BESSEL,
            BUTTHERWORTH,
            CHEBYSHEV_I,
            CHEBYSHEV_II
        }

        #region XML
        //Serialize
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Floats and the double are formatted through ivCultureHelper, and AssignMembers reads
            // them back with the matching parse helper.
            XmlNode my_node = mutXMLTools.AddObjectNode("IIRFilter", "1", GetType(), doc);
            mutXMLTools.CreateAttribute("Enable", my_node, doc).Value = Enable.ToString();
            mutXMLTools.CreateAttribute("FilterType", my_node, doc).Value = FilterType.ToString();
            mutXMLTools.CreateAttribute("PassBand", my_node, doc).Value = PassBand.ToString();
            mutXMLTools.CreateAttribute("HighPass", my_node, doc).Value = HighPass.ToString();
            mutXMLTools.CreateAttribute("LowPass", my_node, doc).Value = LowPass.ToString();
            mutXMLTools.CreateAttribute("Narrow", my_node, doc).Value = Narrow.ToString();
            mutXMLTools.CreateAttribute("Order", my_node, doc).Value = Order.ToString();
            mutXMLTools.CreateAttribute("LowerFrequency", my_node, doc).Value = ivCultureHelper.FloatToString(LowerFrequency);
            mutXMLTools.CreateAttribute("UpperFrequency", my_node, doc).Value = ivCultureHelper.FloatToString(UpperFrequency);
            mutXMLTools.CreateAttribute("CentralFrequency", my_node, doc).Value = ivCultureHelper.FloatToString(CentralFrequency);
            mutXMLTools.CreateAttribute("PassBandRipple", my_node, doc).Value = ivCultureHelper.FloatToString(PassBandRipple);
            mutXMLTools.CreateAttribute("StopBandRejection", my_node, doc).Value = ivCultureHelper.FloatToString(StopBandRejection);
            mutXMLTools.CreateAttribute("SamplingFrequency", my_node, doc).Value = ivCultureHelper.DoubleToString(SamplingFrequency);
            // Each coefficient read from the wrapper becomes its own Coeficient child node with a
            // Value attribute, in array order.
            foreach (int coef in Coeficients)
            {
                XmlNode coef_xml = mutXMLTools.AddObjectNode("Coeficient", "1", GetType(), doc);
                mutXMLTools.CreateAttribute("Value", coef_xml, doc).Value = coef.ToString();
                my_node.AppendChild(coef_xml);
            }
            parent.AppendChild(my_node);
            return my_node;
        }
        //DeSerialize
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode my_node = null;
            // AssignMembers runs only when VerifyNode returns 1. The node returned is whatever
            // VerifyNode left in my_node.
            int return_val = mutXMLTools.VerifyNode(parent, "IIRFilter", ref my_node);
            if (return_val == 1)
            {
                AssignMembers(my_node);
            }
            return my_node;
        }

        /// <summary>
        /// Every attribute is optional: a missing or unparsable one keeps the current value.
        /// Compute is not called, so the coefficients come from the file, and the design object is
        /// not refreshed until Compute runs again.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            bool bool_value = false;
            float float_value = 0;
            int int_value = 0;

            XmlAttribute attribute = parent.Attributes["Enable"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out bool_value))
            {
                Enable = bool_value;
            }

            // A value that Enum.Parse rejects is swallowed and leaves FilterType unchanged.
            attribute = parent.Attributes["FilterType"];
            if (attribute != null)
            {
                try
                {
                    FilterType = (FILTER_TYPE)Enum.Parse(typeof(FILTER_TYPE), attribute.Value);
                }
                catch
                {
                }
            }

            attribute = parent.Attributes["PassBand"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out bool_value))
            {
                PassBand = bool_value;
            }

            attribute = parent.Attributes["HighPass"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out bool_value))
            {
                HighPass = bool_value;
            }

            attribute = parent.Attributes["LowPass"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out bool_value))
            {
                LowPass = bool_value;
            }

            attribute = parent.Attributes["Narrow"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out bool_value))
            {
                Narrow = bool_value;
            }

            attribute = parent.Attributes["Order"];
            if ((attribute != null) && int.TryParse(attribute.Value, out int_value))
            {
                Order = int_value;
            }

            attribute = parent.Attributes["LowerFrequency"];
            if ((attribute != null) && ivCultureHelper.TryParseFloat(attribute.Value, ref float_value))
            {
                LowerFrequency = float_value;
            }

            attribute = parent.Attributes["UpperFrequency"];
            if ((attribute != null) && ivCultureHelper.TryParseFloat(attribute.Value, ref float_value))
            {
                UpperFrequency = float_value;
            }

            attribute = parent.Attributes["CentralFrequency"];
            if ((attribute != null) && ivCultureHelper.TryParseFloat(attribute.Value, ref float_value))
            {
                CentralFrequency = float_value;
            }

            attribute = parent.Attributes["PassBandRipple"];
            if ((attribute != null) && ivCultureHelper.TryParseFloat(attribute.Value, ref float_value))
            {
                PassBandRipple = float_value;
            }

            attribute = parent.Attributes["StopBandRejection"];
            if ((attribute != null) && ivCultureHelper.TryParseFloat(attribute.Value, ref float_value))
            {
                StopBandRejection = float_value;
            }

            // Parsed as float and widened to double, so the saved value is read back at float
            // precision.
            attribute = parent.Attributes["SamplingFrequency"];
            if ((attribute != null) && ivCultureHelper.TryParseFloat(attribute.Value, ref float_value))
            {
                SamplingFrequency = float_value;
            }

            // Coefficients are read in document order into a fixed array of 11. A node that fails
            // verification or lacks a parsable Value leaves a 0 but still advances the index, so
            // later coefficients keep their positions.
            XmlNodeList cosef_list = parent.SelectNodes("Coeficient");
            int i = 0;
            int[] coefs = new int[11];
            foreach (XmlNode node in cosef_list)
            {
                XmlNode node_cod = node;
                int return_val = mutXMLTools.VerifyNode(null, "Coeficient", ref node_cod);
                if (return_val == 1)
                {
                    attribute = node.Attributes["Value"];
                    if ((attribute != null) && int.TryParse(attribute.Value, out int_value))
                    {
                        coefs[i] = int_value;
                    }
                }
                i++;
            }
            // Written to the wrapper in every case: with no Coeficient nodes the wrapper receives
            // 11 zeros.
            Coeficients = coefs;
        }
        #endregion
        #endregion
    }
}
