/*
 * Exposes one F1 digital input as an editable object that can be saved to and loaded from XML. A
 * user name is kept in this object, and every other setting is read and written straight through a
 * wrapper object. A property-grid converter shows the input as a one-line summary of its Value,
 * and a small holder type pairs an input with its module. Serialize writes the settings other than
 * Id as string attributes of a DigitalInput node. DeSerialize passes the node to VerifyNode, and
 * only when that returns 1 does AssignMembers parse each attribute back into its property. The
 * forwarding properties need the wrapper to be set before they are used.
 */
using System;
using System.Linq;
using mutKernel;
using WivF1;
using System.Xml;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Pairs a digital input with the module it sits on. The parameterless constructor leaves both
    /// properties null, so callers fill them in after creation.
    /// </summary>
    public class ivF1DigitalInputInBoard
    {
        public ivF1DigitalInput Input { get; set; }

        public ivF1Module Board { get; set; }

        public ivF1DigitalInputInBoard()
        { }
    }

    /// <summary>
    /// Lets a property grid show a digital input as an expandable entry whose collapsed text is a
    /// short summary.
    /// </summary>
    public class ivDigitalInputF1Converter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only a string request for an ivF1DigitalInput gets the custom text, so an input
            // whose Value is 3 shows as "Digital Input: Value: 3". Any other value or target type
            // goes to ExpandableObjectConverter.
            if (destinationType == typeof(string) && value is ivF1DigitalInput)
            {
                ivF1DigitalInput m = (ivF1DigitalInput)value;
                return ("Digital Input: Value: " + m.Value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Represents a programmable digital input.
    /// </summary>
    [TypeConverterAttribute(typeof(ivDigitalInputF1Converter))]
    public class ivF1DigitalInput : ivProgrammableResource, mutKernel.mutISerializable
    {
        #region Protected fields

        /// <summary>
        /// Stores the wrapper associated to VHDL environment.
        /// </summary>
        protected WivDigitalInputF1 m_wrapper;

        /// <summary>
        /// The user name is the only setting held in this object itself; every other property reads
        /// and writes the wrapper.
        /// </summary>
        private string  m_name;

        #endregion

        /// <summary>
        /// Gets or sets the wrapper associated to VHDL environment.
        /// </summary>
        [Browsable(false)]
        public WivDigitalInputF1 Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Constructors and destructors
        /// <summary>
        /// Creates a new instance of the class ivF1DigitalInput.
        /// </summary>
        /// <param name="wrapper">Stores the wrapper associated to VHDL environment.</param>
        public ivF1DigitalInput(WivDigitalInputF1 wrapper)
        {
            // Starting with an empty name rather than null means Serialize writes an empty Name
            // attribute instead of skipping it.
            m_name = "";
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Creates a new instance of the class ivF1DigitalInput with the parameters of the instance passed as argument.
        /// </summary>
        /// <param name="right">Instance to copy the parameters from.</param>
        public ivF1DigitalInput(ivF1DigitalInput right)
        {
            // Takes the source's Wrapper and name. The other properties live in the wrapper, so
            // they report whatever that wrapper holds rather than being copied one by one.
            m_wrapper = right.Wrapper;
            m_name = right.m_name;
        }

        #endregion

        #region Public Members

        /// <summary> Assigning identifier to the current digital input </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Id")]
        public uint Id
        {
            get { return m_wrapper.Id; }
            set { m_wrapper.Id = value; }
        }

        /// <summary> Enable card's digital input </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Enable")]
        public bool Enable
        {
            get { return m_wrapper.Enable; }
            set { m_wrapper.Enable = value; }
        }

        /// <summary>
        /// Name is stored locally and never passed to the wrapper; it only reaches XML through
        /// Serialize.
        /// </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("User Name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary> Assigning digital input filter value </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Filter")]
        public uint Filter
        {
            get { return m_wrapper.Filter; }
            set { m_wrapper.Filter = value; }
        }

        /// <summary> Assigning digital input signalling mode </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Signalling Mode")]
        public WF1_DIGITAL_INPUT_SIGNALLING_MODE SignallingMode
        {
            get { return m_wrapper.SignallingMode; }
            set { m_wrapper.SignallingMode = value; }
        }

        /// <summary> Assigning digital input logical signal id </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Logical Signal Id")]
        public uint LogicalSignalId
        {
            get { return m_wrapper.LogicalSignalId; }
            set { m_wrapper.LogicalSignalId = value; }
        }

        /// <summary> Assigning digital input active level parameter </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Active Level")]
        public WF1_DIGITAL_INPUT_ACTIVE_LEVEL ActiveLevel
        {
            get { return m_wrapper.ActiveLevel; }
            set { m_wrapper.ActiveLevel = value; }
        }

        /// <summary> Assigning digital input minimum signalling period value </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Minimum Signalling Period")]
        public uint MinimumSignallingPeriod
        {
            get { return m_wrapper.MinimumSignallingPeriod; }
            set { m_wrapper.MinimumSignallingPeriod = value; }
        }

        /// <summary> Assigning digital input local mode activation</summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Local Mode On")]
        public bool LocalModeOn
        {
            get { return m_wrapper.LocalModeOn; }
            set { m_wrapper.LocalModeOn = value; }
        }

        /// <summary> Assigning digital input value </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Value"), ReadOnly(true)]
        public uint Value
        {
            // ReadOnly(true) only stops editing in the property grid; code, including
            // AssignMembers, can still set Value through the setter.
            get { return m_wrapper.Value; }
            set { m_wrapper.Value = value; }
        }

        /// <summary>
        /// The thresholds are signed, unlike the other numeric settings, so negative values such as
        /// -5 round-trip through Int32 parsing.
        /// </summary>
        [Browsable(true),
        Category("Digital Input"), DisplayName("Upper threshold")]
        public int UpperThreshold
        {
            get { return m_wrapper.UpperThreshold; }
            set { m_wrapper.UpperThreshold = value; }
        }

        [Browsable(true),
        Category("Digital Input"), DisplayName("Lower threshold")]
        public int LowerThreshold
        {
            get { return m_wrapper.LowerThreshold; }
            set { m_wrapper.LowerThreshold = value; }
        }

        #endregion

        #region IPXML Serialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Settings are stored as attributes on one DigitalInput node, Id excepted. Enums are
            // written by member name and booleans as True or False, which are the forms
            // AssignMembers parses back.
            XmlNode thisNode = mutXMLTools.AddObjectNode("DigitalInput", "1", this.GetType(), doc);

            // A null name is left out entirely. On loading, a missing attribute is skipped, so the
            // current name is kept.
            if (Name != null)
                mutXMLTools.CreateAttribute("Name", thisNode, doc).Value = Name.ToString();

            mutXMLTools.CreateAttribute("Enable", thisNode, doc).Value = Enable.ToString();
            mutXMLTools.CreateAttribute("Filter", thisNode, doc).Value = Filter.ToString();
            mutXMLTools.CreateAttribute("SignallingMode", thisNode, doc).Value = SignallingMode.ToString();
            mutXMLTools.CreateAttribute("LogicalSignalId", thisNode, doc).Value = LogicalSignalId.ToString();
            mutXMLTools.CreateAttribute("ActiveLevel", thisNode, doc).Value = ActiveLevel.ToString();
            mutXMLTools.CreateAttribute("MinimumSignallingPeriod", thisNode, doc).Value = MinimumSignallingPeriod.ToString();
            mutXMLTools.CreateAttribute("LocalModeOn", thisNode, doc).Value = LocalModeOn.ToString();
            mutXMLTools.CreateAttribute("Value", thisNode, doc).Value = Value.ToString();
            mutXMLTools.CreateAttribute("UpperThreshold", thisNode, doc).Value = UpperThreshold.ToString();
            mutXMLTools.CreateAttribute("LowerThreshold", thisNode, doc).Value = LowerThreshold.ToString();

            // The node is attached to the caller's parent and also returned so callers can add
            // more children to it.
            parent.AppendChild(thisNode);
            return thisNode;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            // VerifyNode receives null and the given node by reference. Members are assigned only
            // when it returns 1, and the returned node is whatever VerifyNode leaves in thisNode,
            // whether or not assignment happened.
            XmlNode thisNode = parent;
            int verify = mutXMLTools.VerifyNode(null, "DigitalInput", ref thisNode);
            if (verify == 1)
            {
                // Assign the members properly
                AssignMembers(thisNode);
            }
            return thisNode;
        }

        /// <summary>
        /// Sets the deserialized members like this library.
        /// </summary>
        /// <param name="parent">Stores the xml parent node to get the information.</param>
        protected void AssignMembers(XmlNode parent)
        {
            // Every attribute is optional and parsed on its own. A missing attribute, or one that
            // fails to parse, leaves that property at its current value instead of resetting it.
            // For example, Filter="abc" fails UInt32.TryParse, so Filter keeps what the wrapper
            // already holds while the following attributes are still read.
            bool b_data = false;
            uint ui_data = 0;
            int i_data = 0;

            // Name is copied as given without parsing, so an empty attribute sets an empty name.
            XmlAttribute attrib = parent.Attributes["Name"];
            if (attrib != null)
                Name = attrib.Value;

            // Boolean.TryParse ignores case, so True, true and TRUE all enable the input.
            attrib = parent.Attributes["Enable"];
            if (attrib != null)
                if (Boolean.TryParse(attrib.Value, out b_data))
                    this.Enable = b_data;

            attrib = parent.Attributes["Filter"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.Filter = ui_data;

            // Enum.Parse accepts a member name, matched case-sensitively, or a numeric string. An
            // unknown name throws, and the empty catch keeps the current mode.
            attrib = parent.Attributes["SignallingMode"];
            if (attrib != null)
                try
                {
                    this.SignallingMode = (WF1_DIGITAL_INPUT_SIGNALLING_MODE)(Enum.Parse(typeof(WF1_DIGITAL_INPUT_SIGNALLING_MODE), attrib.Value));
                }
                catch { }

            attrib = parent.Attributes["LogicalSignalId"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.LogicalSignalId = ui_data;

            // Follows the same pattern as SignallingMode: a bad name is ignored rather than
            // stopping the rest of the load.
            attrib = parent.Attributes["ActiveLevel"];
            if (attrib != null)
                try
                {
                    this.ActiveLevel = (WF1_DIGITAL_INPUT_ACTIVE_LEVEL)(Enum.Parse(typeof(WF1_DIGITAL_INPUT_ACTIVE_LEVEL), attrib.Value));
                }
                catch { }

            attrib = parent.Attributes["MinimumSignallingPeriod"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.MinimumSignallingPeriod = ui_data;

            attrib = parent.Attributes["LocalModeOn"];
            if (attrib != null)
                if (Boolean.TryParse(attrib.Value, out b_data))
                    this.LocalModeOn = b_data;

            // Value is restored like the other settings even though the grid shows it as
            // read-only.
            attrib = parent.Attributes["Value"];
            if (attrib != null)
                if (UInt32.TryParse(attrib.Value, out ui_data))
                    this.Value = ui_data;

            // Int32.TryParse accepts a leading minus sign, so -5 is restored. A value above
            // Int32.MaxValue fails and leaves the threshold unchanged.
            attrib = parent.Attributes["UpperThreshold"];
            if (attrib != null)
                if (Int32.TryParse(attrib.Value, out i_data))
                    this.UpperThreshold = i_data;

            attrib = parent.Attributes["LowerThreshold"];
            if (attrib != null)
                if (Int32.TryParse(attrib.Value, out i_data))
                    this.LowerThreshold = i_data;
        }
        #endregion
    }
}
