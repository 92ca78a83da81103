/*
 * Inclusive range of physical input indexes, First to Last, that a logical signal occupies; it
 * saves both bounds as XML attributes and reads them back. The two-argument constructor rejects
 * First greater than Last. The parameterless one used when loading leaves both bounds at 0, and
 * AssignMembers then sets them without that check.
 */
using System;
using System.Xml;
using mutKernel;

namespace ivF1.LogicalSignals.Entities
{
    public class ivF1PhysicalSignalRange
    {
        public uint First { get; private set; }
        public uint Last { get; private set; }

        public ivF1PhysicalSignalRange()
        {
        }

        public ivF1PhysicalSignalRange(uint first, uint last)
			: this ()
        {
            if (first > last)
            {
                throw new Exceptions.ivF1WrongPhysicalSignalRangeException("Range is incorrect. Last value must be greater or equal than first value");
            }
            First = first;
            Last = last;
        }

        /// <summary>
        /// Both ends count: First 3 and Last 5 give 5 - 3 + 1 = 3 bits, and a default range 0..0
        /// gives 1.
        /// </summary>
        public int GetNumberOfBits()
        {
            return (int) (Last - First) + 1;
        }


        #region Serialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            //  Object node
            XmlNode nodeObject = mutXMLTools.AddObjectNode("PhysicalSignalRange", "1", this.GetType(), doc);

            //  properties attributes
            XmlAttribute attributeFirst = mutXMLTools.CreateAttribute("First", nodeObject, doc);
            attributeFirst.Value = First.ToString();

            XmlAttribute attributeLast = mutXMLTools.CreateAttribute("Last", nodeObject, doc);
            attributeLast.Value = Last.ToString();

            parent.AppendChild(nodeObject);
            return nodeObject;
        }

        /// <summary>
        /// Passes the parent node and the child name to VerifyNode and fills the bounds only when
        /// it reports FOUND; otherwise the bounds keep their current values.
        /// </summary>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode myNode = null;
            int r = mutXMLTools.VerifyNode(parent, "PhysicalSignalRange", ref myNode);
            if (r == mutXMLTools.CreateObjectResult.FOUND)
            {
                AssignMembers(myNode);
            }
            return myNode;
        }

        private void AssignMembers(XmlNode node)
        {
            XmlAttribute attribute;
            attribute = attribute = node.Attributes["First"];
            int aFirst = 0;
            // The bound is read as an int and cast to uint, matching the decimal text that
            // ToString wrote.
            mutXMLTools.AttributeToInt(attribute, ref aFirst);
            First = (uint) aFirst;

            attribute = attribute = node.Attributes["Last"];
            int aLast = 0;
            mutXMLTools.AttributeToInt(attribute, ref aLast);
            Last = (uint) aLast;
        }

        #endregion
    }
}
