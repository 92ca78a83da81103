/*
 * Exposes a gate's enable flag, start, end, threshold and polarity through a WivInterfaceGate
 * wrapper, and stores them as attributes of one XML element. Every property reads and writes the
 * wrapper directly, so loading writes each parsed attribute into it at once. Serialize and
 * DeSerialize use the same element name string; changing it on one side only leaves saved gates
 * unread.
 */
namespace ivF1
{
    using mutKernel;
    using System;
    using System.Xml;
    using WivF1;

    public class ivInterfaceGate : ivProgrammableResource, mutISerializable
    {
        protected WivInterfaceGate m_wrapper;

        public ivInterfaceGate(WivInterfaceGate wrapper)
        {
            // All properties forward to this wrapper, so it must be set before any of them is
            // used.
            this.m_wrapper = wrapper;
        }

        public ivInterfaceGate(ivInterfaceGate right)
        {
            // Takes right's wrapper; the class keeps no other state to copy.
            this.m_wrapper = right.Wrapper;
        }

        /// <summary>
        /// Each attribute is optional. Start, End and Threshold are unsigned, so text such as "-1"
        /// fails uint.TryParse and keeps the current value. A Polarity name that Enum.Parse rejects
        /// is dropped by the empty catch.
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
            attribute = parent.Attributes["Start"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.Start = num;
                }
            }
            attribute = parent.Attributes["End"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.End = num;
                }
            }
            attribute = parent.Attributes["Threshold"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out num))
                {
                    this.Threshold = num;
                }
            }
            attribute = parent.Attributes["Polarity"];
            if (attribute != null)
            {
                try
                {
                    this.Polarity = (WF1_FPR8_GATE_POLARITY_MODE)Enum.Parse(typeof(WF1_FPR8_GATE_POLARITY_MODE), attribute.Value);
                }
                catch
                {
                }
            }
        }

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The element name must match the one DeSerialize checks. The element is filled before
            // it is appended, and the new element is returned.
            XmlNode node = mutXMLTools.AddObjectNode("InferfaceGate", "1", base.GetType(), doc);
            mutXMLTools.CreateAttribute("Enable", node, doc).Value = this.Enable.ToString();
            mutXMLTools.CreateAttribute("Start", node, doc).Value = this.Start.ToString();
            mutXMLTools.CreateAttribute("End", node, doc).Value = this.End.ToString();
            mutXMLTools.CreateAttribute("Threshold", node, doc).Value = this.Threshold.ToString();
            mutXMLTools.CreateAttribute("Polarity", node, doc).Value = this.Polarity.ToString();
            parent.AppendChild(node);
            return node;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode retNode = null;
            // AssignMembers runs only when VerifyNode returns 1, and retNode is returned in every
            // case.
            if (mutXMLTools.VerifyNode(parent, "InferfaceGate", ref retNode) == 1)
            {
                this.AssignMembers(retNode);
            }
            return retNode;
        }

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
        /// End and Start pass to the wrapper as given; this class does not compare them.
        /// </summary>
        public uint End
        {
            get
            {
                return this.m_wrapper.End;
            }
            set
            {
                this.m_wrapper.End = value;
            }
        }

        public WF1_FPR8_GATE_POLARITY_MODE Polarity
        {
            get
            {
                return this.m_wrapper.Polarity;
            }
            set
            {
                this.m_wrapper.Polarity = value;
            }
        }

        public uint Start
        {
            get
            {
                return this.m_wrapper.Start;
            }
            set
            {
                this.m_wrapper.Start = value;
            }
        }

        public uint Threshold
        {
            get
            {
                return this.m_wrapper.Threshold;
            }
            set
            {
                this.m_wrapper.Threshold = value;
            }
        }

        public WivInterfaceGate Wrapper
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
