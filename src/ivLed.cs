using System;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.ComponentModel.Design;

using WivF1;
using mutKernel;
using ivCommands;

namespace ivF1
{
    /// <summary>
    /// Inspection Virtuoso F1 led class
    /// </summary>
    [TypeConverterAttribute(typeof(ivLedF1Converter))]
    public class ivLed : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Wrapped object
        /// </summary>
        protected WivLed m_wrapper = null;

        /// <summary>
        ///  Access to wrapped object
        /// </summary>
        [Browsable(false)]
        public WivLed Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Constructor, takes WivLed argument.
        /// </summary>
        /// <param name="wrapper"></param>
        public ivLed(WivLed wrapper)
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Constructor, takes ivLed argument.
        /// </summary>
        /// <param name="right"></param>
        public ivLed(ivLed right)
        {
            // The copy shares the same wrapped object as the source, so changes through either
            // instance reach the same settings; the two assignments below write back the values it
            // already holds.
            m_wrapper = (WivLed)right.Wrapper;
            EnableUserMode = right.EnableUserMode;
            State = right.State;
        }

        /// <summary>
        /// Enables User mode
        /// </summary>
        [Browsable(true)]
        [DisplayName("Enable user mode")]
        public bool EnableUserMode
        {
            get { return m_wrapper.EnableUserMode; }
            set { m_wrapper.EnableUserMode = value; }
        }

        /// <summary>
        /// State
        /// </summary>
        [DisplayName("State")]
        [Browsable(true)]
        public bool State
        {
            get { return m_wrapper.State; }
            set { m_wrapper.State = value; }
        }

        #region mutISerializable Members

        /// <summary>
        /// Serialize object.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        /// <param name="doc">XML document</param>
        /// <returns>Created node</returns>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            //Create LED node
            XmlNode ledNode = mutXMLTools.AddObjectNode("Led", "1", this.GetType(), doc);
            // Values are written with bool.ToString, giving "True" or "False", which
            // Boolean.TryParse reads back without regard to case.
            XmlAttribute a;

            // Set Attributes
            a = mutXMLTools.CreateAttribute("EnableUserMode", ledNode, doc);
            a.Value = EnableUserMode.ToString();
            a = mutXMLTools.CreateAttribute("State", ledNode, doc);
            a.Value = State.ToString();

            // Set XML node in parent document
            parent.AppendChild(ledNode);

            return ledNode;
        }

        /// <summary>
        /// Deserialize object.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        /// <returns>Node pointer after read</returns>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode currNode = parent;
            // Unlike the other classes, the lookup starts from the given node itself rather than
            // searching under it, so the caller must pass the Led node.
            int nRetVal = mutXMLTools.VerifyNode(null, "Led", ref currNode);

            // On a failed lookup no member is changed and the returned node is passed back as is;
            // the caller decides how to go on.
            if (nRetVal == mutXMLTools.XML_OK)
                AssignMembers(currNode);

            return currNode;
        }

        /// <summary>
        /// Assign saved members from xml node.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        protected void AssignMembers(XmlNode parent)
        {
            bool bValue;
            XmlAttribute a;
            // Get Enable
            a = parent.Attributes["EnableUserMode"];
            // A missing or unparsable attribute leaves the current value untouched, so older or
            // partial files load without error.
            if (a != null)
                if (Boolean.TryParse(a.Value, out bValue))
                    EnableUserMode = bValue;

            // Get State             
            a = parent.Attributes["State"];
            if (a != null)
                if (Boolean.TryParse(a.Value, out bValue))
                    State = bValue;
        }


        #endregion
    }
}
