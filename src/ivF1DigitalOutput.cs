/*
 * Exposes one F1 digital output as an editable object that can be saved to and loaded from XML, in
 * the same way as the digital input. A user name is kept in this object. Every other setting, from
 * the value and source to the pulse delay, width, reset and toggle timing, is read and written
 * straight through a wrapper object. A property-grid converter shows the output as a one-line
 * summary of its Value, and a holder type pairs an output with its module. Serialize writes each
 * setting as a string attribute of a DigitalOutput node. DeSerialize passes the node to
 * VerifyNode, and only when that returns 1 does AssignMembers parse the attributes back into the
 * properties. The wrapper must be set before any forwarding property is used.
 */
using System;
using System.Linq;
using System.Text;
using mutKernel;
using WivF1;
using System.Xml;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Holds an output together with the module it belongs to. Both properties stay null after the
    /// parameterless constructor runs until a caller sets them.
    /// </summary>
    public class ivF1DigitalOutputInBoard
    {
        public ivF1DigitalOutput Output { get; set; }

        public ivF1Module Board { get; set; }

        public ivF1DigitalOutputInBoard()
        { }
    }

    /// <summary>
    /// Gives a digital output a collapsed one-line summary in a property grid while keeping its
    /// properties expandable underneath.
    /// </summary>
    public class ivDigitalOutputF1Converter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only string conversion of an ivF1DigitalOutput is customised, so an output with
            // Value 1 reads "Digital Output: Value: 1". All other requests are handled by
            // ExpandableObjectConverter.
            if (destinationType == typeof(string) && value is ivF1DigitalOutput)
            {
                ivF1DigitalOutput m = (ivF1DigitalOutput)value;
                return ("Digital Output: Value: " + m.Value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Represents a programmable digital output.
    /// </summary>
    [TypeConverterAttribute(typeof(ivDigitalOutputF1Converter))]
    public class ivF1DigitalOutput : ivProgrammableResource, mutKernel.mutISerializable
    {
        #region Protected fields

        /// <summary>
        /// Stores the wrapper associated to VHDL environment.
        /// </summary>
        protected WivDigitalOutputF1 m_wrapper;

        /// <summary>
        /// The user name is the one setting stored here instead of in the wrapper.
        /// </summary>
        private string  m_name;

        #endregion

        /// <summary>
        /// Gets or sets the wrapper associated to VHDL environment.
        /// </summary>
        [Browsable(false)]
        public WivDigitalOutputF1 Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Constructors and destructors

        /// <summary>
        /// Creates a new instance of the class ivF1DigitalOutput.
        /// </summary>
        /// <param name="wrapper">Stores the wrapper associated to VHDL environment.</param>
        public ivF1DigitalOutput(WivDigitalOutputF1 wrapper)
        {
            // Starts the name as empty, so a freshly built output serialises an empty Name
            // attribute.
            m_name = "";
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Creates a new instance of the class ivF1DigitalOutput with the parameters of the instance passed as argument.
        /// </summary>
        /// <param name="right">Instance to copy the parameters from.</param>
        public ivF1DigitalOutput(ivF1DigitalOutput right)
        {
            // Copies only the wrapper and the name. The remaining settings are read from that
            // wrapper, so the copy reports the same values the source's wrapper holds.
            m_wrapper = right.Wrapper;
            m_name = right.m_name;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Name exists only in this object and in the XML written by Serialize; it never reaches
        /// the wrapper.
        /// </summary>
        [Browsable(true),
        Category("Digital Output"), DisplayName("User Name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        
        /// <summary>
        /// Unlike the input's Value, this one is editable in the property grid, and the setter
        /// writes straight to the wrapper.
        /// </summary>
        [Browsable(true),
        Category("Digital Output"), DisplayName("Value")]
        public uint Value
        {
            get { return m_wrapper.Value; }
            set { m_wrapper.Value = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Active Level")]
        public WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL ActiveLevel
        {
            get { return m_wrapper.ActiveLevel; }
            set { m_wrapper.ActiveLevel = value; }
        }

        /// <summary>
        /// Source, the logical signal settings and the pulse settings below are each handed to the
        /// wrapper as given. This class applies no range checks or cross-checks between them, so
        /// any combination is passed through.
        /// </summary>
        [Browsable(true),
        Category("Digital Output"), DisplayName("Source")]
        public WF1_DIGITAL_OUTPUT_SOURCE Source
        {
            get { return m_wrapper.Source; }
            set { m_wrapper.Source = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Logical Signal ID")]
        public uint LogicalSignalId
        {
            get { return m_wrapper.LogicalSignalId; }
            set { m_wrapper.LogicalSignalId = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Logical Signal Mode")]
        public WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE LogicalSignalMode
        {
            get { return m_wrapper.LogicalSignalMode; }
            set { m_wrapper.LogicalSignalMode = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Delay Mode")]
        public WF1_DIGITAL_OUTPUT_PULSE_DELAY_MODE PulseDelayMode
        {
            get { return m_wrapper.PulseDelayMode; }
            set { m_wrapper.PulseDelayMode = value; }
        }

        /// <summary>
        /// PulseDelay, the encoder index and variation, the width and the toggle period are
        /// unsigned. XML text with a minus sign therefore fails UInt32.TryParse and leaves these
        /// settings as they are.
        /// </summary>
        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Delay")]
        public uint PulseDelay
        {
            get { return m_wrapper.PulseDelay; }
            set { m_wrapper.PulseDelay = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Delay Encoder Index")]
        public uint PulseDelayEncoderIndex
        {
            get { return m_wrapper.PulseDelayEncoderIndex; }
            set { m_wrapper.PulseDelayEncoderIndex = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Delay Encoder Variation")]
        public uint PulseDelayEncoderVariation
        {
            get { return m_wrapper.PulseDelayEncoderVariation; }
            set { m_wrapper.PulseDelayEncoderVariation = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Reset Mode")]
        public WF1_DIGITAL_OUTPUT_PULSE_RESET_MODE PulseResetMode
        {
            get { return m_wrapper.PulseResetMode; }
            set { m_wrapper.PulseResetMode = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Width")]
        public uint PulseWidth
        {
            get { return m_wrapper.PulseWidth; }
            set { m_wrapper.PulseWidth = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Reset Source Index")]
        public uint PulseResetSourceIndex
        {
            get { return m_wrapper.PulseResetSourceIndex; }
            set { m_wrapper.PulseResetSourceIndex = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Pulse Reset Source Mode")]
        public WF1_DIGITAL_OUTPUT_PULSE_RESET_SOURCE_MODE PulseResetSourceMode
        {
            get { return m_wrapper.PulseResetSourceMode; }
            set { m_wrapper.PulseResetSourceMode = value; }
        }

        [Browsable(true),
        Category("Digital Output"), DisplayName("Minimum Toggle Period")]
        public uint MinimumTogglePeriod
        {
            get { return m_wrapper.MinimumTogglePeriod; }
            set { m_wrapper.MinimumTogglePeriod = value; }
        }
        
        #endregion

        #region IPXML Serialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Each setting becomes an attribute of one DigitalOutput node. The six enum settings
            // are written by member name, which is the form Enum.Parse reads back in
            // AssignMembers.
            XmlNode thisNode = mutXMLTools.AddObjectNode("DigitalOutput", "1", this.GetType(), doc);

            mutXMLTools.CreateAttribute("Name", thisNode, doc).Value = Name.ToString();
            // Unsigned numbers are written as plain digits, for example 250, which UInt32.TryParse
            // in AssignMembers reads back exactly.
            mutXMLTools.CreateAttribute("Value", thisNode, doc).Value = Value.ToString();
            mutXMLTools.CreateAttribute("ActiveLevel", thisNode, doc).Value = ActiveLevel.ToString();
            mutXMLTools.CreateAttribute("Source", thisNode, doc).Value = Source.ToString();
            mutXMLTools.CreateAttribute("LogicalSignalId", thisNode, doc).Value = LogicalSignalId.ToString();
            mutXMLTools.CreateAttribute("LogicalSignalMode", thisNode, doc).Value = LogicalSignalMode.ToString();
            mutXMLTools.CreateAttribute("PulseDelayMode", thisNode, doc).Value = PulseDelayMode.ToString();
            mutXMLTools.CreateAttribute("PulseDelay", thisNode, doc).Value = PulseDelay.ToString();
            mutXMLTools.CreateAttribute("PulseDelayEncoderIndex", thisNode, doc).Value = PulseDelayEncoderIndex.ToString();
            mutXMLTools.CreateAttribute("PulseDelayEncoderVariation", thisNode, doc).Value = PulseDelayEncoderVariation.ToString();
            mutXMLTools.CreateAttribute("PulseResetMode", thisNode, doc).Value = PulseResetMode.ToString();
            mutXMLTools.CreateAttribute("PulseWidth", thisNode, doc).Value = PulseWidth.ToString();
            mutXMLTools.CreateAttribute("PulseResetSourceIndex", thisNode, doc).Value = PulseResetSourceIndex.ToString();
            mutXMLTools.CreateAttribute("PulseResetSourceMode", thisNode, doc).Value = PulseResetSourceMode.ToString();
            mutXMLTools.CreateAttribute("MinimumTogglePeriod", thisNode, doc).Value = MinimumTogglePeriod.ToString();

            // The node is appended to the caller's parent and returned for further use.
            parent.AppendChild(thisNode);
            return thisNode;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            // The given node goes to VerifyNode by reference, with null as the first argument.
            // AssignMembers runs only when the result is 1, and the node returned is whatever
            // VerifyNode leaves in thisNode.
            XmlNode thisNode = parent;
            int verify = mutXMLTools.VerifyNode(null, "DigitalOutput", ref thisNode);
            if (verify == 1)
            {
                // Assign the members properly
                AssignMembers(thisNode);
            }
            return thisNode;
        }

        /// <summary>
        /// Restores the settings from one DigitalOutput node. Each attribute is handled on its own:
        /// when it is missing or cannot be parsed, the property keeps its current value and the
        /// next attribute is still read. Only an unsigned scratch variable is needed because the
        /// output has no boolean or signed settings.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            uint ui_data = 0;

            // Name is taken verbatim, so an empty attribute clears the name.
            XmlAttribute attrib = parent.Attributes["Name"];
            if (attrib != null)
                Name = attrib.Value;

            attrib = parent.Attributes["Value"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.Value = ui_data;

            // For enums, Enum.Parse takes the member name written by Serialize, or a number. An
            // unknown name throws, and the empty catch leaves the setting unchanged.
            attrib = parent.Attributes["ActiveLevel"];
            if (attrib != null)
                try
                {
                    this.ActiveLevel = (WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL)(Enum.Parse(typeof(WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL), attrib.Value));
                }
                catch { }

            attrib = parent.Attributes["Source"];
            if (attrib != null)
                try
                {
                    this.Source = (WF1_DIGITAL_OUTPUT_SOURCE)(Enum.Parse(typeof(WF1_DIGITAL_OUTPUT_SOURCE), attrib.Value));
                }
                catch { }

            attrib = parent.Attributes["LogicalSignalId"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.LogicalSignalId = ui_data;

            attrib = parent.Attributes["LogicalSignalMode"];
            if (attrib != null)
                try
                {
                    this.LogicalSignalMode = (WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE)(Enum.Parse(typeof(WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE), attrib.Value));
                }
                catch { }

            attrib = parent.Attributes["PulseDelayMode"];
            if (attrib != null)
                try
                {
                    this.PulseDelayMode = (WF1_DIGITAL_OUTPUT_PULSE_DELAY_MODE)(Enum.Parse(typeof(WF1_DIGITAL_OUTPUT_PULSE_DELAY_MODE), attrib.Value));
                }
                catch { }

            // For example, PulseDelay="1200" sets 1200, while PulseDelay="" or "-1" fails to parse
            // and keeps the previous delay.
            attrib = parent.Attributes["PulseDelay"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.PulseDelay = ui_data;

            attrib = parent.Attributes["PulseDelayEncoderIndex"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.PulseDelayEncoderIndex = ui_data;

            attrib = parent.Attributes["PulseDelayEncoderVariation"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.PulseDelayEncoderVariation = ui_data;

            attrib = parent.Attributes["PulseResetMode"];
            if (attrib != null)
                try
                {
                    this.PulseResetMode = (WF1_DIGITAL_OUTPUT_PULSE_RESET_MODE)(Enum.Parse(typeof(WF1_DIGITAL_OUTPUT_PULSE_RESET_MODE), attrib.Value));
                }
                catch { }

            attrib = parent.Attributes["PulseWidth"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.PulseWidth = ui_data;

            attrib = parent.Attributes["PulseResetSourceIndex"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.PulseResetSourceIndex = ui_data;

            // A misspelt reset source mode is swallowed by the catch, so a partly wrong file still
            // loads the rest of the attributes.
            attrib = parent.Attributes["PulseResetSourceMode"];
            if (attrib != null)
                try
                {
                    this.PulseResetSourceMode = (WF1_DIGITAL_OUTPUT_PULSE_RESET_SOURCE_MODE)(Enum.Parse(typeof(WF1_DIGITAL_OUTPUT_PULSE_RESET_SOURCE_MODE), attrib.Value));
                }
                catch { }

            // MinimumTogglePeriod is read last. As with the other settings, a missing attribute is
            // not treated as zero.
            attrib = parent.Attributes["MinimumTogglePeriod"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.MinimumTogglePeriod = ui_data;

        }
        #endregion
    }
}
