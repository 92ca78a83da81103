/*
 * Describes a kind of logical signal: an id from the Id enum, how the manager detects it, whether
 * it spans several bits, whether only one signal of the kind may exist, and the callback run when
 * it fires. Only UniqueId is saved to XML. It is written as the enum member name and parsed back
 * with Enum.Parse, so the readonly settings on a loaded instance stay at their defaults until the
 * manager swaps in the registered type with the same id. Name is not stored; it is read from the
 * NameAttribute on the UniqueId member.
 */
using System;
using mutKernel;
using System.Xml;

namespace ivF1.LogicalSignals.Entities
{
    public class ivF1LogicalSignalType
    {
        /// <summary>
        /// Members are saved by name and hashed by numeric value, so renaming one breaks reading
        /// saved files and reordering one changes hash codes. The obsolete first member stays in
        /// place and holds the numeric values of the rest; referencing it is a compile error.
        /// </summary>
        public enum Id
        {
            [NameAttribute("Active Channel")]
            [Obsolete("Not used", true)]
            ActiveChannel,
            
            [NameAttribute("Store Off")]
            StoreOff,
            
            [NameAttribute("Channel Selector Up")]
            ChannelSelectorUp,
            
            [NameAttribute("Channel Selector Down")]
            ChannelSelectorDown,
            
            [NameAttribute("Gain Control Up / Down")]
            GainControlUpDown,
            
            [NameAttribute("GainControl (10 dB)")]
            GainControl10dB,
            
            [NameAttribute("GainControl (1 dB)")]
            GainControl1dB,
            
            [NameAttribute("GainControl (0.1 dB)")]
            GainControl1cB,
        }

        public class NameAttribute : Attribute
        {
            public String Name { get; set; }

            public NameAttribute(String name)
            {
                Name = name;
            }
        }

        /// <summary>
        /// The manager's RefreshStatus switches on these values to decide when a signal fires.
        /// </summary>
        public enum SignalDetectionType { HighLevel, LowLevel, RisingEdge, FallingEdge, AnyChange }
        
        public Id UniqueId { get; private set; }
        public readonly bool AdmitsSeveralBits;
        public readonly SignalDetectionType DetectionType;
        public readonly bool Unique;
        /// <summary>
        /// Called with the manager and the firing signal; when it is null, nothing runs.
        /// </summary>
        public readonly Action<LogicalSignals.Interfaces.IivF1LogicalSignalManager, ivF1LogicalSignal> Action;

        public String Name
        {
            get
            {
                NameAttribute nameAttr = mutKernelUtils.GetAttribute<NameAttribute>(UniqueId);
                return nameAttr.Name;
            }
        }
        
		public String Description { get; set; }
		public bool Available { get; set; }


		/// <summary>
		/// Used when building from XML. It leaves AdmitsSeveralBits and Unique false, DetectionType
		/// at HighLevel, and Action null.
		/// </summary>
		public ivF1LogicalSignalType()
		{
		}

        public ivF1LogicalSignalType(Id uniqueId, bool admitsSeveralBits, SignalDetectionType detectionType, bool unique, Action<LogicalSignals.Interfaces.IivF1LogicalSignalManager, ivF1LogicalSignal> action, String description, bool available)
			: this()
        {
            UniqueId = uniqueId;
            AdmitsSeveralBits = admitsSeveralBits;
            DetectionType = detectionType;
            Unique = unique;
            Action = action;
            Description = description;
			Available = available;
        }

        /// <summary>
        /// Defaults to an empty description and Available false.
        /// </summary>
        public ivF1LogicalSignalType(Id uniqueId, bool admitsSeveralBits, SignalDetectionType detectionType, bool unique, Action<LogicalSignals.Interfaces.IivF1LogicalSignalManager, ivF1LogicalSignal> action)
			: this(uniqueId, admitsSeveralBits, detectionType, unique, action, "", false)
        {
		}

		/// <summary>
		/// Equals is not overridden, so the manager's Contains and Equals checks on types compare
		/// instances, not ids.
		/// </summary>
		public override int GetHashCode()
		{
			return (int) UniqueId;
		}
        
        #region Serialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            //  Object node
            XmlNode nodeObject = mutXMLTools.AddObjectNode("LogicalSignalType", "1", this.GetType(), doc);

            //  properties attributes
            XmlAttribute attributeUniqueId = mutXMLTools.CreateAttribute("UniqueId", nodeObject, doc);
            attributeUniqueId.Value = this.UniqueId.ToString();

            parent.AppendChild(nodeObject);
            return nodeObject;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode myNode = null;
            int r = mutXMLTools.VerifyNode(parent, "LogicalSignalType", ref myNode);
            if (r == mutXMLTools.CreateObjectResult.FOUND)
            {
                AssignMembers(myNode);
            }
            return myNode;
        }

        private void AssignMembers(XmlNode node)
        {
            XmlAttribute attribute;
            attribute = attribute = node.Attributes["UniqueId"];
            String auxId = null;
            mutXMLTools.AttributeToString(attribute, ref auxId);
            // Enum.Parse throws if the attribute does not hold the name of a member of Id.
            Id id = (Id) Enum.Parse(typeof(Id), auxId);
            UniqueId = id;
        }

        #endregion
    }
}
