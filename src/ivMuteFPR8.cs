using System;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.ComponentModel.Design;

using WivF1;
using mutKernel;
using ivCommands;

namespace ivF1
{
    /// <summary>
    /// ivMuteFPR8
    /// </summary>
    public class ivMuteFPR8 : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Wrapped object
        /// </summary>
        protected WivMuteFPR8 m_wrapper = null;

        /// <summary>
        ///  Access to wrapped object
        /// </summary>
        [Browsable(false)]
        public WivMuteFPR8 Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Enable. Set to 1 if mute shall be activated.
        /// </summary>
        public Boolean Enable
        {
            get { return m_wrapper.Enable; }
            set { m_wrapper.Enable = value; }
        }

        /// <summary>
        /// Length. Mute length in ticks at 62.5 Mhz, from 1 to 1024
        /// </summary>
        [Browsable(true)]
        [Description("Mute length in ticks at 62.5 Mhz, from 1 to 1024")]
        public UInt32 Length
        {
            get { return m_wrapper.Length; }
            // No range check is made here; any UInt32 is passed straight to the wrapped object,
            // including 0 or values above 1024. At 62.5 MHz one tick is 16 ns, so 1024 ticks is
            // 16.384 microseconds.
            set { m_wrapper.Length = value; }
        }

        /// <summary>
        /// Constructor, takes WivMuteFPR8 argument.
        /// </summary>
        /// <param name="wrapper"></param>
        public ivMuteFPR8(WivMuteFPR8 wrapper)
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Constructor, takes ivMuteFPR8 argument.
        /// </summary>
        /// <param name="right"></param>
        public ivMuteFPR8(ivMuteFPR8 right)
        {
            // The copy shares the wrapped object with the source instead of duplicating it.
            m_wrapper = (WivMuteFPR8)right.Wrapper;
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
            //Create Mute node
            XmlNode muteNode = mutXMLTools.AddObjectNode("Mute", "1", this.GetType(), doc);
            XmlAttribute a;

            // Set Attributes
            a = mutXMLTools.CreateAttribute("Enable", muteNode, doc);
            a.Value = Enable.ToString();
            a = mutXMLTools.CreateAttribute("Length", muteNode, doc);
            a.Value = Length.ToString();

            // Set XML node in parent document
            parent.AppendChild(muteNode);

            return muteNode;
        }

        /// <summary>
        /// Deserialize object.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        /// <returns>Node pointer after read</returns>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode currNode = null;
            // If no Mute node is found under the parent, Enable and Length keep their values.
            int nRetVal = mutXMLTools.VerifyNode(parent, "Mute", ref currNode);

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
            Boolean bValue = false;
            UInt32 uValue = 0;
            XmlAttribute a;

            // Get Enable
            a = parent.Attributes["Enable"];
            if (a != null)
                if (Boolean.TryParse(a.Value, out bValue))
                    Enable = bValue;

            // Get Length             
            a = parent.Attributes["Length"];
            // A Length saved outside the documented range is still loaded as long as it parses as
            // UInt32.
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    Length = uValue;
        }

        #endregion
    }
}
