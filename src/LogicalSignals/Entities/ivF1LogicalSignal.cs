/*
 * Holds one named signal mapped onto an inclusive range of physical inputs, together with its type
 * and the last value computed for it, and writes and reads itself as XML. Each instance takes its
 * UniqueId from a static counter, so ids run 0, 1, 2 in construction order across all instances.
 * The id is not written to XML, so a reloaded signal gets a fresh one. On save the node holds the
 * name plus optional range and type children; on load the name is read first, then each child is
 * created and filled in turn.
 */
using System;
using System.Xml;
using mutKernel;

namespace ivF1.LogicalSignals.Entities
{
    public class ivF1LogicalSignal : mutISerializable
    {
        /// <summary>
        /// Shared by every instance and incremented in the parameterless constructor, which the
        /// three-argument constructor also runs.
        /// </summary>
        private static int m_counter = 0;

        public int UniqueId { get; private set; }

        public ivF1LogicalSignal()
        {
            UniqueId = m_counter++;
        }

        public ivF1LogicalSignalType Type { get; set; }
        public String Name { get; set; }
        /// <summary>
        /// Set by the manager on each refresh and not saved to XML.
        /// </summary>
        public int CurrentValue { get; set; }
        public ivF1PhysicalSignalRange Range { get; set; }

        public ivF1LogicalSignal(ivF1LogicalSignalType type, string name, ivF1PhysicalSignalRange range)
            : this()
        {
            Type = type;
            Name = name;
            Range = range;
        }

        /// <summary>
        /// The hash is the per-process id. Equals is not overridden, so equality stays by
        /// reference.
        /// </summary>
        public override int GetHashCode()
        {
            return UniqueId;
        }

        #region Serialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {            
            XmlNode nodeObject = mutXMLTools.AddObjectNode("LogicalSignal", "1", this.GetType(), doc);

            XmlAttribute attributeName = mutXMLTools.CreateAttribute("Name", nodeObject, doc);
            attributeName.Value = this.Name;
            
            // Range and Type are written only when set, and AssignMembers leaves a missing one
            // null on reload.
            if (Range != null)
            {
                Range.Serialize(nodeObject, doc);
            }

            if (Type != null)
            {
                Type.Serialize(nodeObject, doc);
            }

            parent.AppendChild(nodeObject);
            return nodeObject;
        }

        /// <summary>
        /// Receives the signal's own node. The range and type, by contrast, are handed this node as
        /// their parent and look up their own child under it.
        /// </summary>
        public XmlNode DeSerialize(XmlNode node)
        {
            int r = mutXMLTools.VerifyNode(null, "LogicalSignal", ref node);
            if (r == mutXMLTools.CreateObjectResult.FOUND)
            {
                AssignMembers(node);
            }
            return node;
        }

        private void AssignMembers(XmlNode node)
        {
            XmlAttribute attribute;
            attribute = attribute = node.Attributes["Name"];
            string aName = null;
            mutXMLTools.AttributeToString(attribute, ref aName);
            this.Name = aName;

            Range = mutXMLTools.CreateObjectFromNode(node, "PhysicalSignalRange") as LogicalSignals.Entities.ivF1PhysicalSignalRange;
            if (Range != null)
            {
                Range.DeSerialize(node);
            }

            // Type is rebuilt from its UniqueId alone; the manager replaces it with the registered
            // type of that id, which carries the Action, detection type and flags.
            Type = mutXMLTools.CreateObjectFromNode(node, "LogicalSignalType") as LogicalSignals.Entities.ivF1LogicalSignalType;
            if (Type != null)
            {
                Type.DeSerialize(node);
            }
        }

        #endregion
    }
}
