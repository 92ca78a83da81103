/*
 * Connects F1 encoder and encoder-simulation settings to their wrapper objects, for editing and
 * for XML storage. ivF1Encoder and ivF1EncoderSimulation each hold a wrapper and pass nearly every
 * property read and write straight to it, so loading XML writes into the wrapper as each attribute
 * is parsed. Each class writes its values as string attributes of one element in Serialize. It
 * reads the same attribute names back in AssignMembers, which DeSerialize calls once VerifyNode
 * returns 1. ivEncoderF1Converter and the component-model attributes decide how an encoder appears
 * in a property grid, and ivF1EncoderInBoard pairs an encoder with a module.
 */
namespace ivF1
{
    using mutKernel;
    using System;
    using System.Drawing.Design;
    using System.Xml;
    using WivF1;

    /// <summary>
    /// Plain holder with no behaviour of its own; both references are set and read by callers.
    /// </summary>
    public class ivF1EncoderInBoard
    {
        public ivF1Encoder Encoder { get; set; }
        public ivF1Module Board { get; set; }
    }

    /// <summary>
    /// Lets a property grid show an encoder as an expandable entry whose collapsed text carries its
    /// current value. For example, an encoder whose Value is 120 shows as "Encoder F1 Value: 120".
    /// </summary>
    public class ivEncoderF1Converter : System.ComponentModel.ExpandableObjectConverter
    {
        // Methods
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            //  Check for type requirments
            if ((destinationType == typeof(string)) && (value is ivF1Encoder))
            {
                // Value is read through the encoder's wrapper at conversion time, so the text
                // follows the current value.
                ivF1Encoder conversionEncoder = (ivF1Encoder)value;

                return "Encoder F1 Value: " + conversionEncoder.Value;
            }

            // Every other case, including a null value or a non-string target, is handled by
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// The TypeConverter attribute ties the class to ivEncoderF1Converter. The Browsable and
    /// DisplayName attributes on its properties choose which entries a property grid shows and
    /// under which labels.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(ivEncoderF1Converter))]
    public class ivF1Encoder : ivProgrammableResource, mutISerializable
    {
        // Fields
        protected WivEncoderF1 m_wrapper;

        // Methods
        public ivF1Encoder(WivEncoderF1 wrapper)
        {
            // Every property except Enable reads and writes this wrapper, so it must be set before
            // any of them is used.
            this.m_wrapper = wrapper;
        }

        public ivF1Encoder(ivF1Encoder right)
        {
            // Takes right's wrapper. Enable lives only in this object and is not carried over, so
            // the copy starts with Enable false.
            this.m_wrapper = right.Wrapper;
        }

        /// <summary>
        /// Each attribute is optional and applied only when it parses. Text that fails TryParse
        /// keeps the current value, and enum text that Enum.Parse rejects is dropped by the empty
        /// catch. Since every setter but Enable writes to the wrapper, the wrapper receives the
        /// values in the order they are read here.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            bool flag;
            // value is used only for TriggerGrid, the one attribute parsed as unsigned. A negative
            // text such as "-5" fails uint.TryParse and leaves the grid unchanged.
            uint value = 0;
            int num;
            XmlAttribute attribute = parent.Attributes["Enable"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out flag))
            {
                // Enable is kept on this object, not on the wrapper.
                this.Enable = flag;
            }
            attribute = parent.Attributes["Value"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                // Value and ValueOnC are written to the wrapper here, before the encoder type and
                // mode settings that follow.
                this.Value = num;
            }
            attribute = parent.Attributes["ValueOnC"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                this.ValueOnC = num;
            }
            attribute = parent.Attributes["Type"];
            if (attribute != null)
            {
                try
                {
                    // Enum.Parse matches the member names written by Serialize and also accepts
                    // numeric text.
                    this.Type = (WF1_ENCODER_MODE)Enum.Parse(typeof(WF1_ENCODER_MODE), attribute.Value);
                }
                catch
                {
                }
            }
            attribute = parent.Attributes["ABSwap"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out flag))
            {
                this.ABSwap = flag;
            }
            attribute = parent.Attributes["CInvert"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out flag))
            {
                this.CInvert = flag;
            }
            attribute = parent.Attributes["CAssignment"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                // CAssignment is parsed as a signed int like most numeric attributes; text with a
                // fraction, such as "1.5", fails and keeps the old value.
                this.CAssignment = num;
            }
            attribute = parent.Attributes["PresetOnCMode"];
            if (attribute != null)
            {
                try
                {
                    this.PresetOnCMode = (WF1_ENCODER_PRESET_ON_C)Enum.Parse(typeof(WF1_ENCODER_PRESET_ON_C), attribute.Value);
                }
                catch
                {
                }
            }
            attribute = parent.Attributes["CircularModeOn"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out flag))
            {
                this.CircularModeOn = flag;
            }
            attribute = parent.Attributes["CircularModeMaxValue"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                this.CircularModeMaxValue = num;
            }
            attribute = parent.Attributes["PhotoReadOutOn"];
            if ((attribute != null) && bool.TryParse(attribute.Value, out flag))
            {
                this.PhotoReadOutOn = flag;
            }
            attribute = parent.Attributes["Filter"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                this.Filter = num;
            }
            attribute = parent.Attributes["TriggerMode"];
            if (attribute != null)
            {
                try
                {
                    // TriggerMode and TriggerGrid are read after the preset and circular mode
                    // settings and before the two preset values.
                    this.TriggerMode = (WF1_ENCODER_TRIGGER_MODE)Enum.Parse(typeof(WF1_ENCODER_TRIGGER_MODE), attribute.Value);
                }
                catch
                {
                }
            }
            attribute = parent.Attributes["TriggerGrid"];
            if ((attribute != null) && uint.TryParse(attribute.Value, out value))
            {
                this.TriggerGrid = value;
            }
            attribute = parent.Attributes["ForwardPreset"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                this.ForwardPreset = num;
            }
            attribute = parent.Attributes["BackwardPreset"];
            if ((attribute != null) && int.TryParse(attribute.Value, out num))
            {
                this.BackwardPreset = num;
            }
        }

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The element carries every attribute before it is appended to parent, and the new
            // element is returned.
            XmlNode node = mutXMLTools.AddObjectNode("Encoder", "1", base.GetType(), doc);
            // Enable comes from this object, and every other value is read through the wrapper at
            // save time. The attribute names here must match those in AssignMembers, or that value
            // is skipped on load.
            mutXMLTools.CreateAttribute("Enable", node, doc).Value = this.Enable.ToString();
            mutXMLTools.CreateAttribute("Value", node, doc).Value = this.Value.ToString();
            mutXMLTools.CreateAttribute("ValueOnC", node, doc).Value = this.ValueOnC.ToString();
            mutXMLTools.CreateAttribute("Type", node, doc).Value = this.Type.ToString();
            mutXMLTools.CreateAttribute("ABSwap", node, doc).Value = this.ABSwap.ToString();
            mutXMLTools.CreateAttribute("CInvert", node, doc).Value = this.CInvert.ToString();
            mutXMLTools.CreateAttribute("CAssignment", node, doc).Value = this.CAssignment.ToString();
            mutXMLTools.CreateAttribute("PresetOnCMode", node, doc).Value = this.PresetOnCMode.ToString();
            mutXMLTools.CreateAttribute("CircularModeOn", node, doc).Value = this.CircularModeOn.ToString();
            mutXMLTools.CreateAttribute("CircularModeMaxValue", node, doc).Value = this.CircularModeMaxValue.ToString();
            mutXMLTools.CreateAttribute("PhotoReadOutOn", node, doc).Value = this.PhotoReadOutOn.ToString();
            mutXMLTools.CreateAttribute("Filter", node, doc).Value = this.Filter.ToString();
            mutXMLTools.CreateAttribute("TriggerMode", node, doc).Value = this.TriggerMode.ToString();
            // TriggerGrid is written from a uint, so the text round-trips through uint.TryParse in
            // AssignMembers.
            mutXMLTools.CreateAttribute("TriggerGrid", node, doc).Value = this.TriggerGrid.ToString();
            mutXMLTools.CreateAttribute("ForwardPreset", node, doc).Value = this.ForwardPreset.ToString();
            mutXMLTools.CreateAttribute("BackwardPreset", node, doc).Value = this.BackwardPreset.ToString();
            parent.AppendChild(node);
            return node;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            // Unlike the other DeSerialize methods, this one seeds the ref node with the given
            // node and passes null as the parent. AssignMembers runs only when VerifyNode returns
            // 1, and whatever VerifyNode leaves in nodeSelf is returned.
            XmlNode nodeSelf = parent;
            if (mutXMLTools.VerifyNode(null, "Encoder", ref nodeSelf) == 1)
            {
                this.AssignMembers(nodeSelf);
            }
            return nodeSelf;
        }

        // Properties
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Forward preset value")]
        public int ForwardPreset
        {
            // Like every browsable property below, this one has no local field: reads and writes
            // go straight to the wrapper, and no range check is made here.
            get
            {
                return this.m_wrapper.ForwardPreset;
            }
            set
            {
                this.m_wrapper.ForwardPreset = value;
            }
        }

        /// <summary>
        /// Shown in the property grid under its DisplayName label; the value goes to the wrapper as
        /// given.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Backward preset value")]
        public int BackwardPreset
        {
            get
            {
                return this.m_wrapper.BackwardPreset;
            }
            set
            {
                this.m_wrapper.BackwardPreset = value;
            }
        }

        /// <summary>
        /// Stored in XML as True or False text through bool.ToString and read back with
        /// bool.TryParse.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Swap A & B phases")]
        public bool ABSwap
        {
            get
            {
                return this.m_wrapper.ABSwap;
            }
            set
            {
                this.m_wrapper.ABSwap = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("C phase assignment")]
        public int CAssignment
        {
            get
            {
                return this.m_wrapper.CAssignment;
            }
            set
            {
                this.m_wrapper.CAssignment = value;
            }
        }

        /// <summary>
        /// Kept in the wrapper separately from CircularModeOn; the two are saved and loaded as
        /// separate attributes.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Maximum value on circular mode")]
        public int CircularModeMaxValue
        {
            get
            {
                return this.m_wrapper.CircularModeMaxValue;
            }
            set
            {
                this.m_wrapper.CircularModeMaxValue = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Circular mode")]
        public bool CircularModeOn
        {
            get
            {
                return this.m_wrapper.CircularModeOn;
            }
            set
            {
                this.m_wrapper.CircularModeOn = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid and not held by the wrapper. It is still saved and loaded
        /// with the other attributes.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Enable { get; set; }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Invert C phase")]
        public bool CInvert
        {
            get
            {
                return this.m_wrapper.CInvert;
            }
            set
            {
                this.m_wrapper.CInvert = value;
            }
        }

        /// <summary>
        /// Saved as a signed int; AssignMembers reads it with int.TryParse.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Filter")]
        public int Filter
        {
            get
            {
                return this.m_wrapper.Filter;
            }
            set
            {
                this.m_wrapper.Filter = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Photo read out")]
        public bool PhotoReadOutOn
        {
            get
            {
                return this.m_wrapper.PhotoReadOutOn;
            }
            set
            {
                this.m_wrapper.PhotoReadOutOn = value;
            }
        }

        /// <summary>
        /// An enum from the wrapper library, saved by member name.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Preset value on C phase mode")]
        public WF1_ENCODER_PRESET_ON_C PresetOnCMode
        {
            get
            {
                return this.m_wrapper.PresetOnCMode;
            }
            set
            {
                this.m_wrapper.PresetOnCMode = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Trigger mode")]
        public WF1_ENCODER_TRIGGER_MODE TriggerMode
        {
            get
            {
                return this.m_wrapper.TriggerMode;
            }
            set
            {
                this.m_wrapper.TriggerMode = value;
            }
        }

        /// <summary>
        /// The only unsigned property of the encoder.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Trigger grid")]
        public uint TriggerGrid
        {
            get
            {
                return this.m_wrapper.TriggerGrid;
            }
            set
            {
                this.m_wrapper.TriggerGrid = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Type")]
        public WF1_ENCODER_MODE Type
        {
            get
            {
                return this.m_wrapper.Type;
            }
            set
            {
                this.m_wrapper.Type = value;
            }
        }

        /// <summary>
        /// Also used by ivEncoderF1Converter for the collapsed text shown in the property grid.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Value")]
        public int Value
        {
            get
            {
                return this.m_wrapper.Value;
            }
            set
            {
                this.m_wrapper.Value = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("Value on C phase")]
        public int ValueOnC
        {
            get
            {
                return this.m_wrapper.ValueOnC;
            }
            set
            {
                this.m_wrapper.ValueOnC = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid. Replacing the wrapper makes every property except Enable
        /// read and write the new object from then on.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public WivEncoderF1 Wrapper
        {
            get
            {
                return this.m_wrapper;
            }
            set
            {
                this.m_wrapper = value;
            }
        }
    }

    /// <summary>
    /// Same pattern as ivF1Encoder, except that Enable is also kept in the wrapper and no property
    /// carries grid attributes.
    /// </summary>
    public class ivF1EncoderSimulation : ivProgrammableResource, mutISerializable
    {
        // Fields
        protected WivEncoderSimulation m_wrapper;

        // Methods
        public ivF1EncoderSimulation(WivEncoderSimulation wrapper)
        {
            // Every property, Enable included, forwards to this wrapper, so it must be set before
            // use.
            this.m_wrapper = wrapper;
        }

        public ivF1EncoderSimulation(ivF1EncoderSimulation right)
        {
            // Takes right's wrapper; with no local fields, nothing else is carried over.
            this.m_wrapper = right.Wrapper;
        }

        /// <summary>
        /// Each attribute is optional and applied only when it parses. The index and scan limits,
        /// the step and the period are all unsigned, so negative text keeps the current value, and
        /// an unknown Mode name is dropped by the empty catch.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            bool result = false;
            uint num = 0;
            XmlAttribute attribute = parent.Attributes["Enable"];
            if (attribute != null)
            {
                if (bool.TryParse(attribute.Value, out result))
                {
                    this.Enable = result;
                }
            }
            // Limits are set one at a time as read, and this class does not compare each lower
            // limit with its upper limit.
            attribute = parent.Attributes["IndexLowerLimit"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.IndexLowerLimit = num;
                }
            }
            attribute = parent.Attributes["IndexUpperLimit"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.IndexUpperLimit = num;
                }
            }
            attribute = parent.Attributes["IndexStep"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.IndexStep = num;
                }
            }
            attribute = parent.Attributes["RepeatOn"];
            if (attribute != null)
            {
                if (bool.TryParse(attribute.Value, out result))
                {
                    this.RepeatOn = result;
                }
            }
            attribute = parent.Attributes["ScanLowerLimit"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.ScanLowerLimit = num;
                }
            }
            attribute = parent.Attributes["ScanUpperLimit"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.ScanUpperLimit = num;
                }
            }
            attribute = parent.Attributes["ScanPeriod"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.ScanPeriod = num;
                }
            }
            attribute = parent.Attributes["Mode"];
            if (attribute != null)
            {
                try
                {
                    this.Mode = (WF1_ENCODER_SIMULATION_MODE)Enum.Parse(typeof(WF1_ENCODER_SIMULATION_MODE), attribute.Value);
                }
                catch
                {
                }
            }
        }

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The attribute names written here are the ones AssignMembers looks up. The element is
            // complete before it is appended, and the new element is returned.
            XmlNode node = mutXMLTools.AddObjectNode("EncoderSimulation", "1", base.GetType(), doc);
            mutXMLTools.CreateAttribute("Enable", node, doc).Value = this.Enable.ToString();
            mutXMLTools.CreateAttribute("IndexLowerLimit", node, doc).Value = this.IndexLowerLimit.ToString();
            mutXMLTools.CreateAttribute("IndexUpperLimit", node, doc).Value = this.IndexUpperLimit.ToString();
            mutXMLTools.CreateAttribute("IndexStep", node, doc).Value = this.IndexStep.ToString();
            mutXMLTools.CreateAttribute("RepeatOn", node, doc).Value = this.RepeatOn.ToString();
            mutXMLTools.CreateAttribute("ScanLowerLimit", node, doc).Value = this.ScanLowerLimit.ToString();
            mutXMLTools.CreateAttribute("ScanUpperLimit", node, doc).Value = this.ScanUpperLimit.ToString();
            mutXMLTools.CreateAttribute("ScanPeriod", node, doc).Value = this.ScanPeriod.ToString();
            mutXMLTools.CreateAttribute("Mode", node, doc).Value = this.Mode.ToString();
            parent.AppendChild(node);
            return node;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode retNode = null;
            // VerifyNode looks for EncoderSimulation under parent. AssignMembers runs only for
            // version 1, but retNode is returned whatever version was found.
            if (mutXMLTools.VerifyNode(parent, "EncoderSimulation", ref retNode) == 1)
            {
                this.AssignMembers(retNode);
            }
            return retNode;
        }

        /// <summary>
        /// Unlike ivF1Encoder.Enable, this flag is held by the wrapper.
        /// </summary>
        public bool Enable
        {
            get
            {
                return this.m_wrapper.Enable;
            }
            set
            {
                this.m_wrapper.Enable = value;
            }
        }

        /// <summary>
        /// Each limit, step and period property passes its uint straight to the wrapper with no
        /// check of its own.
        /// </summary>
        public uint IndexLowerLimit
        {
            get
            {
                return this.m_wrapper.IndexLowerLimit;
            }
            set
            {
                this.m_wrapper.IndexLowerLimit = value;
            }
        }

        public uint IndexStep
        {
            get
            {
                return this.m_wrapper.IndexStep;
            }
            set
            {
                this.m_wrapper.IndexStep = value;
            }
        }

        public uint IndexUpperLimit
        {
            get
            {
                return this.m_wrapper.IndexUpperLimit;
            }
            set
            {
                this.m_wrapper.IndexUpperLimit = value;
            }
        }

        /// <summary>
        /// Saved by member name and read back with Enum.Parse.
        /// </summary>
        public WF1_ENCODER_SIMULATION_MODE Mode
        {
            get
            {
                return this.m_wrapper.Mode;
            }
            set
            {
                this.m_wrapper.Mode = value;
            }
        }

        public bool RepeatOn
        {
            get
            {
                return this.m_wrapper.RepeatOn;
            }
            set
            {
                this.m_wrapper.RepeatOn = value;
            }
        }

        public uint ScanLowerLimit
        {
            get
            {
                return this.m_wrapper.ScanLowerLimit;
            }
            set
            {
                this.m_wrapper.ScanLowerLimit = value;
            }
        }

        public uint ScanPeriod
        {
            get
            {
                return this.m_wrapper.ScanPeriod;
            }
            set
            {
                this.m_wrapper.ScanPeriod = value;
            }
        }

        public uint ScanUpperLimit
        {
            get
            {
                return this.m_wrapper.ScanUpperLimit;
            }
            set
            {
                this.m_wrapper.ScanUpperLimit = value;
            }
        }

        /// <summary>
        /// Replacing the wrapper redirects every property, Enable included, to the new object.
        /// </summary>
        public WivEncoderSimulation Wrapper
        {
            get
            {
                return this.m_wrapper;
            }
            set
            {
                this.m_wrapper = value;
            }
        }
    }
}
