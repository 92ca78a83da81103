/*
 * Holds the settings of an IIR filter and of an error alarm for hardware reached through wrapper
 * objects, and turns the filter settings into integer coefficients. The wrapper holds Enable, the
 * coefficients, the conditioning factor and the timeout, and every read and write of them goes
 * straight to it. The other filter settings live in this object. Compute copies order, sampling
 * rate, filter family and band edges into an ivIIRFilters design, runs it, and pushes the
 * resulting coefficients into the wrapper. Both classes save and restore themselves as XML nodes
 * of attributes, and restoring the filter loads the stored coefficients directly instead of
 * recomputing them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using MutGUIKernel;
using MutGUIKernel.Formatting;
using ivF1.Properties;
using mutKernel;
using ivCommands;

using NationalInstruments.UI; 
using NationalInstruments.UI.WindowsForms;

using WivF1;

namespace ivF1
{
    /// <summary>
    /// Filter whose design parameters are kept locally while Enable, Coeficients and
    /// ConditioningFactor pass through to the wrapper; Compute must run after parameters change for
    /// the wrapper's coefficients to follow them.
    /// </summary>
    public class ivIIRFilterFTT2 : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Filter family; Compute maps each value to a design type and picks which ripple figure
        /// applies.
        /// </summary>
        public enum FILTER_TYPE
        {
             BESSEL, 
             BUTTHERWORTH,
             CHEBYSHEV_I,
             CHEBYSHEV_II
        }

        /// <summary>
        /// Every accessor for Enable, Coeficients and ConditioningFactor dereferences this, so it
        /// must be set before any of them is used.
        /// </summary>
        protected WivIIRFilterFTT2 m_wrapper;

        /// <summary>
        /// Reused by every Compute call, which overwrites its order, sampling rate, type, ripple
        /// and response but only the band edges of the chosen response.
        /// </summary>
        protected ivIIRFilters m_filter_design;

        public FILTER_TYPE FilterType {get; set;}

        /// <summary>
        /// Compute accepts only four mixes of these flags: low only, high only, high and low
        /// together, or band only; any other mix logs a warning.
        /// </summary>
        public bool PassBand { get; set; }
        public bool HighPass { get; set; }
        public bool LowPass { get; set; }

        /// <summary>
        /// In band mode, selects a bandwidth of 1.1 times the central frequency instead of 1.6.
        /// </summary>
        public bool Narrow { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Low-pass cutoff, and the upper band edge when both HighPass and LowPass are set; Compute
        /// may change it in place when it lies out of range.
        /// </summary>
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float LowerFrequency { get; set; }
        /// <summary>
        /// High-pass cutoff, and the lower band edge when both HighPass and LowPass are set;
        /// Compute clamps it in place.
        /// </summary>
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float UpperFrequency { get; set; }

        /// <summary>
        /// Centre of the band used when only PassBand is set; Compute clamps it to 1..15.
        /// </summary>
        [ReadOnly(true)]
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        public float CentralFrequency { get; set; }

        /// <summary>
        /// Sent as the design ripple only for CHEBYSHEV_I.
        /// </summary>
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        [ReadOnly(true)]
        public float PassBandRipple { get; set; }

        /// <summary>
        /// Sent as the design ripple only for CHEBYSHEV_II.
        /// </summary>
        [ReadOnly(true)]
        [TypeConverter(typeof(ivCustomizableNumberTypeConverter))]
        public float StopBandRejection { get; set; }

        public ivIIRFilters FilterDesign
        {
            get { return m_filter_design; }
        }

        [Browsable(false)]
        public WivIIRFilterFTT2 Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Stored in the wrapper; Compute divides the sampling rate according to this value.
        /// </summary>
        public WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR ConditioningFactor
        {
            get
            {
                return m_wrapper.ConditioningFactor;
            }

            set
            {
                m_wrapper.ConditioningFactor = value;
            }
        }

        /// <summary>
        /// Builds a band-pass Bessel filter of order 2 and computes its coefficients at once. The
        /// design object is created before Compute runs because Compute dereferences it. The
        /// wrapper must be non-null since Enable and ConditioningFactor write into it.
        /// </summary>
        public ivIIRFilterFTT2(WivIIRFilterFTT2 wrapper)
        {
            m_wrapper = wrapper;
            
            Enable = false;

            FilterType = FILTER_TYPE.BESSEL;

            HighPass = false;
            LowPass = false;
            PassBand = true;

            Narrow = false;
            Order = 2;

            LowerFrequency = 1.0f;
            UpperFrequency = 0.6f;
            CentralFrequency = 1.0f;

            PassBandRipple = 0.1f;
            StopBandRejection = 3.1f;

            // Rate before Compute divides it by the conditioning factor.
            m_sampling_frequency = 62.5;

            m_filter_design = new ivIIRFilters();

            ConditioningFactor = 0;
            Compute();
        }

        /// <summary>
        /// Copies settings from another filter but shares its wrapper, so the Enable, Coeficients
        /// and ConditioningFactor assignments here write back into the object that right also uses.
        /// Compute then overwrites most copied design fields and, for a supported flag mix,
        /// replaces the copied coefficients.
        /// </summary>
        public ivIIRFilterFTT2(ivIIRFilterFTT2 right)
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

            ConditioningFactor = right.ConditioningFactor;
            
            Compute();

        }

        #region wrapper overriden methods
        /// <summary>
        /// Hides the base Enable so the flag is held by the wrapper.
        /// </summary>
        public new bool Enable
        {
            get
            {
                return m_wrapper.Enable;
            }

            set
            {
                m_wrapper.Enable = value;
            }
        }
        #endregion
        /// <summary>
        /// Raw rate as set; Compute divides only the copy it puts into the design, leaving this
        /// field unchanged.
        /// </summary>
        private double m_sampling_frequency;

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
        /// The whole array is replaced by Compute and AssignMembers rather than edited element by
        /// element.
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
        /// Fills the design object from the settings, runs it with 1000 points and stores the
        /// resulting coefficients in the wrapper. Along the way it clamps LowerFrequency,
        /// UpperFrequency or CentralFrequency in place, so the visible settings can change after a
        /// call.
        /// </summary>
        public void Compute()
        {
            m_filter_design.Order = this.Order;
            // Divided below by the conditioning factor, e.g. 62.5 with DIV_BY_4 gives 15.625.
            m_filter_design.SamplingFrequency = (float)this.SamplingFrequency;

            switch (ConditioningFactor)
            {
                case WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_NO_DIV:
                    break;
                case WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_2:
                    m_filter_design.SamplingFrequency /= 2.0f;
                    break;
                case WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_4:
                    m_filter_design.SamplingFrequency /= 4.0f;
                    break;
                case WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_8:
                    m_filter_design.SamplingFrequency /= 8.0f;
                    break;
                case WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_16:
                    m_filter_design.SamplingFrequency /= 16.0f;
                    break;
                // Any other factor throws after order and sampling rate are already in the design,
                // and before coefficients change.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (FilterType)
            {
                case FILTER_TYPE.BESSEL:
                    // The design object is reused, so the ripple is reset to 0 rather than kept
                    // from an earlier Chebyshev design.
                    m_filter_design.Ripple = 0.0f;
                    m_filter_design.Type = WivIIRFilters.WFILTER_TYPES.WFILTER_TYPE_BESSEL;
                    break;
                case FILTER_TYPE.BUTTHERWORTH:
                    m_filter_design.Ripple = 0.0f;
                    m_filter_design.Type = WivIIRFilters.WFILTER_TYPES.WFILTER_TYPE_BUTTERWORTH;
                    break;
                case FILTER_TYPE.CHEBYSHEV_I:
                    m_filter_design.Ripple = this.PassBandRipple;
                    m_filter_design.Type = WivIIRFilters.WFILTER_TYPES.WFILTER_TYPE_CHEBYSHEV_I;
                    break;
                case FILTER_TYPE.CHEBYSHEV_II:
                    m_filter_design.Ripple = this.StopBandRejection;
                    m_filter_design.Type = WivIIRFilters.WFILTER_TYPES.WFILTER_TYPE_CHEBYSHEV_II;
                    break;
                // Reached only by an int cast outside the four declared values, which falls back
                // to Bessel.
                default:
                    m_filter_design.Ripple = 0.0f;
                    m_filter_design.Type = WivIIRFilters.WFILTER_TYPES.WFILTER_TYPE_BESSEL;
                    break;

            }

            // Low-pass only: cutoff clamped to 1..25 and sent as the design's lower frequency.
            if (HighPass == false && LowPass == true && PassBand == false)
            {
                m_filter_design.Response = WivIIRFilters.WRESPONSE_TYPES.WRESPONSE_TYPE_LOW_PASS;
                
                if( LowerFrequency < 1.0f )
                    LowerFrequency = 1.0f;
                if (LowerFrequency > 25.0f)
                    LowerFrequency = 25.0f;

                m_filter_design.LowerFrequency = LowerFrequency;
            }
            else if (HighPass == true && LowPass == false && PassBand == false)
            {
                // High-pass only: cutoff clamped to 0.6..20 and sent as the design's upper
                // frequency.
                m_filter_design.Response = WivIIRFilters.WRESPONSE_TYPES.WRESPONSE_TYPE_HIGH_PASS;

                if (UpperFrequency < 0.6f)
                    UpperFrequency = 0.6f;
                if (UpperFrequency > 20.0f)
                    UpperFrequency = 20.0f;

                m_filter_design.UpperFrequency = UpperFrequency;
            }
            else if (HighPass == true && LowPass == true && PassBand == false)
            {

                // Both cutoffs set: band from the high-pass cutoff up to the low-pass cutoff, with
                // no range clamping.
                m_filter_design.Response = WivIIRFilters.WRESPONSE_TYPES.WRESPONSE_TYPE_BAND_PASS;

                // Keeps the band at least 0.4 wide: UpperFrequency 0.6 and LowerFrequency 0.8 give
                // a gap of 0.2, so LowerFrequency becomes 1.0 and the band is 0.6 to 1.0.
                if( ( LowerFrequency - this.UpperFrequency ) < 0.4f )
                {
                    LowerFrequency = UpperFrequency + 0.4f;
                }

                // The high-pass cutoff is the lower band edge and the low-pass cutoff the upper
                // one, hence the crossed names.
                m_filter_design.LowerFrequency = UpperFrequency;
                m_filter_design.UpperFrequency = LowerFrequency;
            }
            else if (HighPass == false && LowPass == false && PassBand == true)
            {
                m_filter_design.Response = WivIIRFilters.WRESPONSE_TYPES.WRESPONSE_TYPE_BAND_PASS;

                if (this.CentralFrequency < 1.0f)
                    this.CentralFrequency = 1.0f;
                if (this.CentralFrequency > 15.0f)
                    this.CentralFrequency = 15.0f;

                // Bandwidth as a multiple of the central frequency.
                double q_factor = this.Narrow ? 1.10f : 1.60;

                // Lower edge solves x² + q·fc·x − fc² = 0, so the edges differ by q·fc and
                // multiply to fc², making fc their geometric mean. With fc 1 and q 1.6, lower ≈
                // 0.4806 and upper ≈ 2.0806, and 0.4806 × 2.0806 ≈ 1.
                m_filter_design.LowerFrequency = (float)((this.CentralFrequency / 2.0) * (Math.Sqrt(Math.Pow(q_factor, 2.0) + 4) - q_factor));
                m_filter_design.UpperFrequency = (float)(m_filter_design.LowerFrequency + q_factor * this.CentralFrequency);

            }
            else
            {
                // Returns before design Compute and the coefficient update, so the wrapper keeps
                // its previous coefficients although the design's order, rate, type and ripple
                // already changed.
                mutLog.Add(mutLog.MessageTypes.Warning, "Filter IIR type not supported", mutLog.CategoryTypes.Library);
                // could not find a filter desing for this combination
                return;
            }

            // Number of points the design evaluates; set on every supported call.
            m_filter_design.Points = 1000;
            m_filter_design.Compute();

            // Writes through to the wrapper.
            Coeficients = m_filter_design.Coefficients;
        }

        #region ivSerialize
        /// <summary>
        /// Writes each setting as an attribute of an IIRFilter node and each coefficient as a
        /// Coeficient child, appends the node to parent and returns it. Floats go through
        /// ivCultureHelper so that its TryParseFloat in AssignMembers reads them back; the
        /// conditioning factor is not written.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode parentNode = mutXMLTools.AddObjectNode("IIRFilter", "1", this.GetType(), doc);

            mutXMLTools.CreateAttribute("Enable", parentNode, doc).Value = this.Enable.ToString();

            mutXMLTools.CreateAttribute("FilterType", parentNode, doc).Value = this.FilterType.ToString();
            mutXMLTools.CreateAttribute("PassBand", parentNode, doc).Value = this.PassBand.ToString();
            mutXMLTools.CreateAttribute("HighPass", parentNode, doc).Value = this.HighPass.ToString();
            mutXMLTools.CreateAttribute("LowPass", parentNode, doc).Value = this.LowPass.ToString();
            mutXMLTools.CreateAttribute("Narrow", parentNode, doc).Value = this.Narrow.ToString();

            mutXMLTools.CreateAttribute("Order", parentNode, doc).Value = this.Order.ToString();
            mutXMLTools.CreateAttribute("LowerFrequency", parentNode, doc).Value = ivCultureHelper.FloatToString(this.LowerFrequency);
            mutXMLTools.CreateAttribute("UpperFrequency", parentNode, doc).Value = ivCultureHelper.FloatToString(this.UpperFrequency);
            mutXMLTools.CreateAttribute("CentralFrequency", parentNode, doc).Value = ivCultureHelper.FloatToString(this.CentralFrequency);
            
            mutXMLTools.CreateAttribute("PassBandRipple", parentNode, doc).Value = ivCultureHelper.FloatToString(this.PassBandRipple);
            mutXMLTools.CreateAttribute("StopBandRejection", parentNode, doc).Value = ivCultureHelper.FloatToString(this.StopBandRejection);
            mutXMLTools.CreateAttribute("SamplingFrequency", parentNode, doc).Value = ivCultureHelper.DoubleToString(this.SamplingFrequency);
            
            // One child per element, in array order; AssignMembers restores them by position.
            foreach (int n in Coeficients)
            {
                XmlNode coefNode = mutXMLTools.AddObjectNode("Coeficient", "1", this.GetType(), doc);
                mutXMLTools.CreateAttribute("Value", coefNode, doc).Value = n.ToString();
                parentNode.AppendChild(coefNode);
            }

            parent.AppendChild(parentNode);

            return parentNode;
        }


        /// <summary>
        /// Assigns members only when VerifyNode returns 1 for an IIRFilter node and returns the
        /// node it set either way; Compute is not called, so saved coefficients are used as stored.
        /// </summary>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode findNode = null;

            int validation = mutXMLTools.VerifyNode(parent, "IIRFilter", ref findNode);

            if (validation == 1)
            {
                AssignMembers(findNode);
            }

            return findNode;
        }

        /// <summary>
        /// Each attribute is optional: when it is missing or fails to parse, the current value
        /// stays. No clamping happens here, so out-of-range frequencies remain until the next
        /// Compute.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            bool results_bool = false;

            float results_float = 0.0f;
            int results_int = 0;

            XmlAttribute attribute = parent.Attributes["Enable"];
            if (attribute != null && Boolean.TryParse(attribute.Value, out results_bool))
            {
                Enable = results_bool;
            }

            attribute = parent.Attributes["FilterType"];
            if (attribute != null )
            {
                // An unknown name makes Enum.Parse throw; the exception is swallowed and
                // FilterType keeps its value.
                try
                {
                    FilterType = (FILTER_TYPE)Enum.Parse(typeof(FILTER_TYPE), attribute.Value);
                }
                catch
                {

                }
            }

            attribute = parent.Attributes["PassBand"];
            if (attribute != null && Boolean.TryParse(attribute.Value, out results_bool))
            {
                PassBand = results_bool;
            }

            attribute = parent.Attributes["HighPass"];
            if (attribute != null && Boolean.TryParse(attribute.Value, out results_bool))
            {
                HighPass = results_bool;
            }

            attribute = parent.Attributes["LowPass"];
            if (attribute != null && Boolean.TryParse(attribute.Value, out results_bool))
            {
                LowPass = results_bool;
            }

            attribute = parent.Attributes["Narrow"];
            if (attribute != null && Boolean.TryParse(attribute.Value, out results_bool))
            {
                Narrow = results_bool;
            }

            attribute = parent.Attributes["Order"];
            if (attribute != null && Int32.TryParse(attribute.Value, out results_int))
            {
                Order = results_int;
            }

            attribute = parent.Attributes["LowerFrequency"];
            if (attribute != null && ivCultureHelper.TryParseFloat(attribute.Value, ref results_float))
            {
                LowerFrequency = results_float;
            }

            attribute = parent.Attributes["UpperFrequency"];
            if (attribute != null && ivCultureHelper.TryParseFloat( attribute.Value, ref results_float) )
            {
                UpperFrequency = results_float;
            }

            attribute = parent.Attributes["CentralFrequency"];
            if (attribute != null && ivCultureHelper.TryParseFloat(attribute.Value, ref results_float))
            {
                CentralFrequency = results_float;
            }

            attribute = parent.Attributes["PassBandRipple"];
            if (attribute != null && ivCultureHelper.TryParseFloat(attribute.Value, ref results_float))
            {
                this.PassBandRipple = results_float;
            }

            attribute = parent.Attributes["StopBandRejection"];
            if (attribute != null && ivCultureHelper.TryParseFloat(attribute.Value, ref results_float))
            {
                this.StopBandRejection = results_float;
            }

            // Read with the float parser and widened to double.
            attribute = parent.Attributes["SamplingFrequency"];
            if (attribute != null && ivCultureHelper.TryParseFloat(attribute.Value, ref results_float))
            {
                this.SamplingFrequency = results_float;
            }

            // Direct children named Coeficient, in document order.
            XmlNodeList list_nodes = parent.SelectNodes("Coeficient");

            int i = 0;
            // A fresh 11-element array each time: slots without a usable node stay 0, fewer nodes
            // leave trailing zeros, and a twelfth node indexes past the end and throws.
            int[] new_values = new int[11];

            foreach (XmlNode node in list_nodes)
            {
                XmlNode n = node;
                // A child that fails this check or whose Value does not parse leaves 0 in its slot
                // but still advances i, keeping later values at their saved positions.
                int module_assignation = mutXMLTools.VerifyNode(null, "Coeficient", ref n);
                if (module_assignation == 1)
                {
                    attribute = node.Attributes["Value"];
                    if (attribute != null && Int32.TryParse(attribute.Value, out results_int))
                    {
                        new_values[i] = results_int;
                    }
                }
                i++;
            }

            // Replaces the wrapper's coefficients even when no Coeficient node exists, leaving all
            // 11 at 0.
            Coeficients = new_values;
        }


        #endregion

    }

    /// <summary>
    /// Exposes an alarm's Enable flag and Timeout stored in the wrapper and saves them as an
    /// AlarmError XML node; apart from the wrapper it holds no state.
    /// </summary>
    public class ivF1AlarmError : ivProgrammableResource, mutISerializable
    {

        protected WivAlarmError m_wrapper;

        [Browsable(false)]
        public WivAlarmError Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Hides the base Enable so reads and writes go to the wrapper.
        /// </summary>
        public new bool Enable 
        {
            get
            {
                return m_wrapper.Enable;
            }
            set
            {
                m_wrapper.Enable = value;
            }
        }

        /// <summary>
        /// Hidden from property grids by Browsable(false) but still saved and restored.
        /// </summary>
        [Browsable(false)]
        [Description("Timeout in miliseconds")]
        public uint Timeout
        {
            get { return m_wrapper.Timeout; }
            set { m_wrapper.Timeout = value; }
        }
        
        public ivF1AlarmError(WivAlarmError wrapper)
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Shares right's wrapper rather than copying it, so both objects change the same alarm
        /// settings.
        /// </summary>
        public ivF1AlarmError(ivF1AlarmError right)
        {
            m_wrapper = right.Wrapper;
        }

        #region mutISerializable Members
        /// <summary>
        /// Writes Enable and Timeout as attributes of an AlarmError node appended to parent.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode parentNode = mutXMLTools.AddObjectNode("AlarmError", "1", this.GetType(), doc);

            mutXMLTools.CreateAttribute("Enable", parentNode, doc).Value = this.Enable.ToString();
            mutXMLTools.CreateAttribute("Timeout", parentNode, doc).Value = this.Timeout.ToString();

            parent.AppendChild(parentNode);

            return parentNode;
        }

        /// <summary>
        /// Assigns members only when VerifyNode returns 1 for an AlarmError node and returns the
        /// node it set either way.
        /// </summary>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode findNode = null;

            int validation = mutXMLTools.VerifyNode(parent, "AlarmError", ref findNode);

            if (validation == 1)
            {
                AssignMembers(findNode);
            }

            return findNode;
        }


        /// <summary>
        /// Missing or unparsable attributes leave the wrapper's values; a negative or too large
        /// Timeout fails UInt32.TryParse and is ignored.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            bool results_bool = false;
            uint results_uint = 0;

            XmlAttribute attribute = parent.Attributes["Enable"];

            if (attribute != null && Boolean.TryParse(attribute.Value, out results_bool))
            {
                Enable = results_bool;
            }

            attribute = parent.Attributes["Timeout"];
            if (attribute != null && UInt32.TryParse(attribute.Value, out results_uint))
            {
                Timeout = results_uint;
            }
        }
        #endregion
    }
}
