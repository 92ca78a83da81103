using System;
using System.Collections.Generic;
using System.ComponentModel;
using WivF1;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using mutKernel;
using System.Xml;
using System.Windows.Forms.Design;
using ivCommands;

namespace ivF1
{
    /// <summary>
    /// Representation of a Fast F1 time slot for specific settings.
    /// </summary>
    [TypeConverter(typeof(ivTimeSlotF1Converter))]
    public class ivTimeSlotF1: ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Access to the Fast F1
        /// </summary>
        protected ivFSC m_fsc;
        /// <summary>
        /// Access to the associated time slot wrapper
        /// </summary>
        protected WivTimeSlotF1 m_wrapper;
        /// <summary>
        /// Associated settings to the time slot
        /// </summary>
        protected ivElectronicList<ivSetting> m_settings;
        /// <summary>
        /// Associated settings id to the time slot
        /// </summary>
        protected List<UInt32> m_settings_id;


        /// <summary>
        /// Subministration of the API Fast F1
        /// </summary>
        [Browsable(false)]
        public ivFSC FSC
        {
            get { return this.m_fsc; }
            set { this.m_fsc= value; }
        }


        /// <summary>
        /// Pointer to the wrapper in order to get access to Fast F1
        /// </summary>
        [Browsable(false)]
        public WivTimeSlotF1 Wrapper
        {
            get { return this.m_wrapper; }
            set { this.m_wrapper = value; }
        }

        /// <summary>
        /// Identifier of the time slot
        /// </summary>
        [DisplayName ("Identifier")]
        [Browsable(true)]
        public UInt32 ID
        {
            get { return this.m_wrapper.ID; }
            set { this.m_wrapper.ID = value; }
        }


        /// <summary>
        /// Duration of the time slot
        /// </summary>
        [DisplayName("Duration in Tics")] 
        [Browsable(true)]
        public UInt32 Duration
        {
            get { return this.m_wrapper.Duration; }
            set { this.m_wrapper.Duration = value; }
        }

        /// <summary>
        /// Number of repetitions of the time slot
        /// </summary>
        [DisplayName("Repetitions for the time slot")] 
        [Browsable(true)]
        public int  Repetitions
        {
            get {
                    return this.m_wrapper.Repetitions;
                 
            }
            set { this.m_wrapper.Repetitions = value; }
        }

        /// <summary>
        /// Option to activate the output of synchronism
        /// </summary>
        [DisplayName("Enable syncronism output")] 
        [Browsable(true)]
        public Boolean EnableSyncOut
        {
            get { return m_wrapper.EnableSyncOut; }
            set 
            { 
                m_wrapper.EnableSyncOut = value; 
                
            }
        }

        /// <summary>
        /// Settings associated to the time slot
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(ivSettingsTypeEditor), typeof(UITypeEditor))]
        [ReadOnly(true)]
        [DisplayName("Settings associated")]
        public ivElectronicList<ivSetting> Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                // The list is replaced without updating m_settings_id or the wrapper, so settings
                // assigned this way are not reflected in either.
                m_settings  = value;
                
            }
        }


        /// <summary>
        /// Percentage of free time between settings of the timeslot
        /// </summary>
        [DisplayName("Free time %")] 
        [Browsable(true)]
        public UInt32 FreeTimePercentage
        {
            get { return m_wrapper.FreeTimePercentage; }
            set
            {
                m_wrapper.FreeTimePercentage = value;
               

            }
        }
       
        /// <summary>
        /// Default constructor
        /// </summary>
        public ivTimeSlotF1()
        {
            // The default constructor creates its own wrapper so that every wrapper-backed
            // property can be read immediately, for example by the property grid or by
            // DeSerialize.
            this.m_wrapper = new WivF1.WivTimeSlotF1();
            this.m_settings = new ivElectronicList<ivSetting>();
            this.m_settings_id = new List<uint>();
        }

        /// <summary>
        /// Constructor by value.
        /// </summary>
        /// <param name="wrapper">Pointer to wrapper of the Fast F1</param>
        public ivTimeSlotF1(WivF1.WivTimeSlotF1 wrapper)
        {
            this.m_wrapper = wrapper;
            this.m_settings = new ivElectronicList<ivSetting>();
            this.m_settings_id = new List<uint>();
        }
     

        /// <summary>
        /// Constructor by copy of another time slot
        /// </summary>
        /// <param name="right">Time slot to copy</param>
        public ivTimeSlotF1(ivTimeSlotF1 right)
        {
            // The copy gets its own wrapper with the values of right, and the settings of right
            // are associated to it in the same order.
            this.m_wrapper = new WivF1.WivTimeSlotF1();
            this.m_settings = new ivElectronicList<ivSetting>();
            this.m_settings_id = new List<uint>();
            this.ID = right.ID;
            this.Duration = right.Duration;
            this.Repetitions = right.Repetitions;
            this.EnableSyncOut = right.EnableSyncOut;
            this.FreeTimePercentage = right.FreeTimePercentage;
            foreach (ivSetting set in right.m_settings)
            {
                this.AddSetting(set);
            }

        }

       
        /// <summary>
        /// Returns the setting associated to the index
        /// </summary>
        /// <param name="index">Position in the collection</param>
        /// <returns>Setting asociated to the index</returns>
        public ivSetting GetSetting(int index)
        {
            // The index is not checked here; an index outside the list throws from the collection.
            return this.m_settings[index];
        }

        /// <summary>
        /// Associates a setting to the time slot
        /// </summary>
        /// <param name="set">Setting to associate</param>
        public void AddSetting(ivSetting set)
        {
            // The setting is added to the local list, the id list and the wrapper in that order,
            // and every removal depends on all three holding it at the same position.
            this.m_settings.Add(set);
            this.m_settings_id.Add(set.Id);
            this.m_wrapper.AddSetting(set.Wrapper, set.Id);

        }

        /// <summary>
        /// Removes a setting from the time slot's settings.
        /// </summary>
        /// <param name="index">Position in the collection</param>
        public void RemoveSetting(int index)
        {
            // The three lists are removed from at the same index, so positions in m_settings,
            // m_settings_id and the wrapper must stay aligned; AddSetting keeps this by appending
            // to all three in the same order.
            this.m_settings.RemoveAt(index);
            this.m_settings_id.RemoveAt(index);
            this.m_wrapper.RemoveSetting(index);
        }

        /// <summary>
        /// Removes a setting from the timeslot's settings.
        /// </summary>
        /// <param name="setting">Setting to remove</param>
        public void RemoveSetting(ivSetting setting)
        {
            // If the setting is not found (IndexOf returns -1), nothing is removed and no
            // exception is raised.
            int index = this.m_settings.IndexOf(setting);
            
            if (index != -1)
            {
                this.RemoveSetting(index);
            }
        }

        /// <summary>
        /// Removes all settings associated to the time slot
        /// </summary>
        public void ClearSettings()
        {
            // m_settings_id is not cleared here, so after ClearSettings it still holds the old ids
            // while m_settings is empty, and the indexes of the two lists no longer match on later
            // adds and removes.
            this.m_settings.Clear();
            this.m_wrapper.ClearSettings();
        }


        /// <summary>
        /// Returns a XMLNode representing this object. It allows XML serialization.
        /// </summary>
        /// <param name="parent">Parent node that we want to serialize this object</param>
        /// <param name="doc">General root that contains parent</param>
        /// <returns>XMLNode with the representation. Can be null if there were an error</returns>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Only the scalar fields are written; associated settings and their ids are not part
            // of this node, so a reload restores the slot values but not its settings.
            XmlNode n 
= mutXMLTools.AddObjectNode("TimeSlot", "1", this.GetType(), doc);

            mutXMLTools.CreateAttribute("ID", n, doc).Value = this.ID.ToString();
            mutXMLTools.CreateAttribute("Duration", n, doc).Value = this.Duration.ToString();
            
            mutXMLTools.CreateAttribute("Repetitions", n, doc).Value = this.Repetitions.ToString();
            mutXMLTools.CreateAttribute("EnableSyncOut", n, doc).Value = this.EnableSyncOut.ToString();
            // The free-time percentage is stored under the attribute name "FreeTime", and
            // AssignMembers reads that same name; the two must change together.
            mutXMLTools.CreateAttribute("FreeTime", n, doc).Value = this.FreeTimePercentage.ToString();

            parent.AppendChild(n);
            return n;
          
        }

         
        /// <summary>
        /// Assigns this objet's members from XML node that represents it
        /// </summary>
        /// <param name="node_time_slot">Node that has the serialized representation</param>
        /// <returns>XML node used to initialize this object</returns>
          public XmlNode DeSerialize(XmlNode node_time_slot)
        {
            XmlNode n = node_time_slot;
            // Here VerifyNode is given the time slot node itself through ref n with a null parent,
            // unlike ivTimer, which passes the parent and looks the node up; callers must pass the
            // "TimeSlot" node directly.
            int verify = mutXMLTools.VerifyNode((XmlNode)null, "TimeSlot", ref n);
            if (verify == 1)
            {
                this.AssignMembers(n);
            }
            return n;
        }

        /// <summary>
        /// Assigns this object's members from an XMLNode that represents it
        /// </summary>
        /// <param name="parent">Parent node that has the serialized representation</param>
        protected void AssignMembers(XmlNode parent)
        {
            // A missing or unparsable attribute leaves that property unchanged, so a partial node
            // updates only the values it contains.
            Boolean bool_value = false;
            UInt32 value = 0;
            int repetitions = 0;

            XmlAttribute attribute = parent.Attributes["ID"];
            if (attribute != null)
            {
                if (UInt32.TryParse(attribute.Value, out value))
                {
                    this.ID = value;
                }
            }
            attribute = parent.Attributes["Duration"];
            if (attribute != null)
            {
                if (UInt32.TryParse(attribute.Value, out value))
                {
                    this.Duration = value;
                }
            }
            attribute = parent.Attributes["Repetitions"];
            if (attribute != null)
            {
                // Repetitions is a signed int, unlike the other counts, so a negative value in the
                // XML parses and is passed to the wrapper as is.
                if (int.TryParse(attribute.Value, out repetitions))
                {
                  
                    this.Repetitions = repetitions;
                }
            }
            attribute = parent.Attributes["EnableSyncOut"];
            if (attribute != null)
            {
                if (Boolean.TryParse(attribute.Value, out bool_value))
                {
                    this.EnableSyncOut = bool_value;
                }
            }
            attribute = parent.Attributes["FreeTime"];
            if (attribute != null)
            {
                if (UInt32.TryParse(attribute.Value, out value))
                {
                    this.FreeTimePercentage = value;
                }
            }
            
        }
    }

    
}
