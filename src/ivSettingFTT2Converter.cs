/*
 * Gives ivSettingFTT2 a one-line property grid summary and defines ivSetting, the abstract base
 * for F1 settings. ivSetting keeps a native wrapper alongside a driver, module, time slot and
 * physical channel. Most properties read and write through the wrapper, while module id, module
 * type and time slot id fall back to plain fields when no module or wrapper is attached. Serialize
 * writes Id, Enable, TimeSlot, ModuleId and ModuleType as attributes of a Setting node, and
 * DeSerialize reads them back through AssignMembers. Id, Enable, TimeSlot and PhysicalChannel
 * dereference the wrapper, so it must be set before they are used.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

namespace ivF1
{
    /// <summary>
    /// Lets a property grid show an ivSettingFTT2 as a one-line summary while keeping it
    /// expandable.
    /// </summary>
    public class ivSettingFTT2Converter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ivSettingFTT2)
            {
                ivSettingFTT2 setting = (ivSettingFTT2)value;
                // For example, RX 3 and TX 5 give "Setting FTT2. RX:3 TX:5".
                return "Setting FTT2. RX:" + setting.RX + " TX:" + setting.TX;
            }

            // Other destination types, or values that are not ivSettingFTT2, get the
            // ExpandableObjectConverter default.
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }

    /// <summary>
    /// Abstract base for one F1 setting. Derived classes supply the acquisition window, the Tx and
    /// Rx module physical channels and the polarity check.
    /// </summary>
    public abstract class ivSetting : global::ivF1.DriverApi.Implementations.ivF1HighLevelProgrammable
                                    , ivProgrammableResource
                                    , mutKernel.mutISerializable
                                    , global::ivF1.SNS.Interfaces.IivF1SettingIdProvider
    {
        #region Protected vars
        // The driver
        protected ivF1Driver m_driver;

        // This module's wrapper
        protected WivF1.WivSetting m_wrapper;

        // F1Module
        protected ivF1Module m_f1_module;

        // Rx time slot used
        protected ivTimeSlotF1 m_time_slot;

        // TimeSlotId given from deserialization.
        protected UInt32 m_time_slot_id;

        // Module type
        protected WivF1.WF1_MODULE_TYPE m_module_type;

        // the f1module id
        protected UInt32 m_module_id;

        // the ivF1PhysicalChannel
        protected ivF1PhysicalChannel m_phys_channel;

        #endregion

        #region Interface abstract methods
        /// <summary>
        /// Particularization of Virtual Function
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="clock">not used in low-level F1</param>
        /// <param name="reference_clock">not used in low-level F1</param>
        /// <param name="focal_law_index">not used in low-level F1</param>
        /// <returns></returns>
        public abstract bool GetAcquisitionWindow(out double start, out double end, mutKernel.TechniqueType clock, mutKernel.TechniqueType reference_clock, int focal_law_index);
        public abstract int GetTxModulePhysicalChannel();
        public abstract int GetRxModulePhysicalChannel();
        public abstract void CheckInterfacePolarityAccordingSignalMode();
        #endregion

        #region Public properties
        /// <summary>
        /// Driver
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [ReadOnly(true)]
        [Browsable(false)]
        [DisplayName("Driver")]               
        public ivF1Driver Driver    {
            get    { return m_driver;     }
	        set    { m_driver = value;    }
        }

        /// <summary>
        /// Wrapper
        /// </summary>
        [ReadOnly(true)]
        [Browsable(false)]
        public WivF1.WivSetting Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Converts Wrapper ID into Setting ID
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public UInt32 Id
        {
            // Id is stored only in the wrapper, so both reading and writing need a wrapper.
            get { return m_wrapper.Id; }
            set { m_wrapper.Id = value; }
        }

        /// <summary>
        /// Converts Wrapper ID into Setting ID ModuleId
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public UInt32 ModuleId
        {
            // Reads the wrapper's ModuleId only after F1Module has been assigned. Before that it
            // returns the id kept from deserialization or the setter.
            get
            {
                if (m_f1_module != null)
                {
                    return m_wrapper.ModuleId;
                }

                return m_module_id;
            }
            // Always updates m_module_id, so the value is kept even before a module exists; once a
            // module is attached, the wrapper gets it too.
            set
            {
                if (m_f1_module != null)
                {
                    m_wrapper.ModuleId = value;
                }

                m_module_id = value;
            }
        }

        /// <summary>
        /// Time slot id
        /// </summary>
        public UInt32 TimeSlotId
        {
            // Prefers the wrapper's id when a wrapper exists; otherwise it returns the id kept in
            // m_time_slot_id, for example one read by AssignMembers.
            get
            {
                if (m_wrapper != null)
                {
                    return m_wrapper.TimeSlotId;
                }

                return m_time_slot_id;
            }
            set
            {
                if (m_wrapper != null)
                {
                    m_wrapper.TimeSlotId = value;
                }

                m_time_slot_id = value;
            }
        }

        /// <summary>
        /// F1 module
        /// </summary>
        [Category("F1 Module")]
        [Browsable(true)]
        [DisplayName("F1 Module")]
        [ReadOnly(true)]
        public ivF1Module F1Module
        {
            get
            {
                return m_f1_module;
            }
            // A non-null module pushes its wrapper into this setting's wrapper; null clears only
            // the field and leaves the wrapper's F1Module as it was.
            set
            {
                m_f1_module = value;

                if (m_f1_module != null)
                {
                    m_wrapper.F1Module = m_f1_module.Wrapper;
                }
            }
        }

        /// <summary>
        /// Physical channel
        /// </summary>
        public ivF1PhysicalChannel PhysicalChannel
        {
            get
            {
                return m_phys_channel;
            }
            // Dereferences both the value and m_wrapper, so neither may be null.
            set
            {
                m_phys_channel = value;
                m_wrapper.PhysicalChannel = m_phys_channel.Wrapper;
            }
        }

        [Browsable(true)]
        [DisplayName("Module type")]
        [ReadOnly(true)]
        [Category("F1 Module")]
        public WivF1.WF1_MODULE_TYPE ModuleType
        {
            // Returns the wrapper's type once a module is attached. Until then it returns
            // m_module_type, which the wrapper constructor sets to WF1_MODULE_UNKNOWN and
            // AssignMembers may overwrite.
            get
            {
                if (m_f1_module != null)
                {
                    return m_wrapper.ModuleType;
                }

                return m_module_type;
            }
        }

        [ReadOnly(true)]
        [Browsable(true)]
        public Boolean Enable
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
        /// Time slot
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public ivTimeSlotF1 TimeSlot
        {
            get
            {
                return m_time_slot;
            }
            // The value must not be null, since its Wrapper is read; m_time_slot_id is not updated
            // here.
            set
            {
                m_time_slot = value;
                m_wrapper.TimeSlot = value.Wrapper;
            }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ivSetting(ivF1Driver driver)
        {
            // No wrapper is assigned here, so Wrapper must be set before Id, Enable, TimeSlot or
            // PhysicalChannel are used.
            m_driver = driver;
            m_f1_module = null;
            m_time_slot_id = 0;
            m_module_id = 0; 
        }

        /// <summary>
        /// CreateConfiguration is a virtual call made from this constructor. A derived override
        /// therefore runs before the derived constructor body, though after derived field
        /// initializers.
        /// </summary>
        public ivSetting(WivF1.WivSetting wrapper)
        {
            m_f1_module = null;
            m_time_slot_id = 0;
            m_module_id = 0;
            m_module_type = WivF1.WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN;
            m_wrapper = wrapper;
            this.CreateConfiguration();
        }

        /// <summary>
        /// Copies only the stored time slot id, module id and module type. Driver, wrapper, module,
        /// time slot and physical channel are left unset.
        /// </summary>
        public ivSetting(ivSetting right)
        {
            m_time_slot_id = right.m_time_slot_id;
            m_module_id = right.m_module_id;
            m_module_type = right.m_module_type;
        }

        #region ivSetting overridables
        /// <summary>
        /// virtual method meant to call the specialized methods 
        /// setting the conversion parameters and a virtual
        /// data to acquire
        /// </summary>
        public virtual void CreateConfiguration()
        {
            // do nothing
        }

        /// <summary>
        /// Serializes this object to XML
        /// </summary>
        /// <param name="parent"></param>
        /// <returns>The created xml node</returns>
        public virtual System.Xml.XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {
            //Create the node
            XmlNode node = mutKernel.mutXMLTools.AddObjectNode("Setting", "1", this.GetType(), doc);

            //Insert the attributes
            XmlAttribute al_attribute;

            // Id
            al_attribute = mutKernel.mutXMLTools.CreateAttribute("Id", node, doc);
            // Id and Enable come from the wrapper, so serializing needs one.
            al_attribute.Value = this.Id.ToString();

            // Enable
            al_attribute = mutKernel.mutXMLTools.CreateAttribute("Enable", node, doc);
            al_attribute.Value = this.Enable.ToString();

            // TimeSlot
            al_attribute = mutKernel.mutXMLTools.CreateAttribute("TimeSlot", node, doc);
            // Uses the stored TimeSlotId when no TimeSlot is assigned.
            al_attribute.Value = (TimeSlot != null) ? TimeSlot.ID.ToString() : TimeSlotId.ToString();

            // ModuleId
            al_attribute = mutKernel.mutXMLTools.CreateAttribute("ModuleId", node, doc);
            al_attribute.Value = ModuleId.ToString();

            // ModuleType
            al_attribute = mutKernel.mutXMLTools.CreateAttribute("ModuleType", node, doc);
            // Written as the enum member name, which AssignMembers turns back into the enum with
            // Enum.Parse.
            al_attribute.Value = ModuleType.ToString();

            // Attach to the parent
            parent.AppendChild(node);

            return node;
        }

        /// <summary>
        /// DeSerializes this setting from XML
        /// </summary>
        /// <param name="parent">The parent node</param>
        /// <remarks>It is important to note that part of the information can be stored at the parent node</remarks>
        /// <returns>The processed node</returns>
        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;

            int ret_value;

            //Verify that we are deserializing the node we expect
            ret_value = mutKernel.mutXMLTools.VerifyNode(parent, "Setting", ref node);

            //Continue if the node is what is expected
            if (ret_value == 1)
            {
                // Members are assigned only when VerifyNode returns 1; otherwise nothing changes
                // and the node is returned as VerifyNode left it.
                AssignMembers(node);
            }

            return node;
        }

        protected void AssignMembers(XmlNode parent)
        {
            // Each attribute is optional. A missing or unparsable value leaves the current
            // property or field unchanged.
            Boolean bool_value;
            UInt32 uint_value;

            XmlAttribute attrib;

            // Enable

            attrib = parent.Attributes["Enable"];

            if (attrib != null)
            {
                if (Boolean.TryParse(attrib.Value, out bool_value))
                {
                    Enable = bool_value;
                }
            }
            
            // Id
            attrib = parent.Attributes["Id"];

            if (attrib != null)
            {
                if (UInt32.TryParse(attrib.Value, out uint_value))
                {
                    // Enable and Id are written through the wrapper-backed properties, so a
                    // wrapper must already exist.
                    Id = uint_value;
                }
            }

            // TimeSlot
            attrib = parent.Attributes["TimeSlot"];

            if (attrib != null)
            {
                if (UInt32.TryParse(attrib.Value, out uint_value))
                {
                    TimeSlotId = uint_value;
                }
            }

            // ModuleId
            attrib = parent.Attributes["ModuleId"];

            if (attrib != null)
            {
                if (UInt32.TryParse(attrib.Value, out uint_value))
                {
                    // Written to the field directly, not through ModuleId, so the wrapper's
                    // ModuleId is left untouched.
                    m_module_id = uint_value;
                }
            }

            // ModuleType
            attrib = parent.Attributes["ModuleType"];

            if (attrib != null)
            {
                try
                {
                    // Enum.Parse accepts a member name or a numeric string and throws on anything
                    // else. The exception is swallowed, so an unknown type keeps the previous
                    // m_module_type.
                    m_module_type = (WivF1.WF1_MODULE_TYPE)Enum.Parse(typeof(WivF1.WF1_MODULE_TYPE), attrib.Value);
                }
                catch
                {
                }
            }
        }
        #endregion



    }  // END ivSetting CLASS
}
