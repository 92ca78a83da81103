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
    /// ivRawAscan. 
    /// </summary>
    public class ivRawAscan : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Wrapped object
        /// </summary>
        protected WivRawAscan m_wrapper = null;

        /// <summary>
        ///  Access to wrapped object
        /// </summary>
        [Browsable(false)]
        public WivRawAscan Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Enable. True to enable the raw input values.
        /// </summary>
        public Boolean Enable
        {
            get { return m_wrapper.Enable; }
            set { m_wrapper.Enable = value; }
        }

        /// <summary>
        /// Start. Start of region to output from corrected input values, in clock ticks from zero, from 0 to 1024.
        /// </summary>
        public UInt32 Start
        {
            // Start and End are not checked against each other or against 0 to 1024; values go to
            // the wrapped object as given.
            get { return m_wrapper.Start; }
            set { m_wrapper.Start = value; }
        }

        /// <summary>
        /// End. End of region to output from corrected input values, in clock ticks from zero, from 0 to 1024.
        /// </summary>
        public UInt32 End
        {
            get { return m_wrapper.End; }
            set { m_wrapper.End = value; }
        }

        /// <summary>
        /// LengthAfterCompression. Number of output bytes in ascan after compression and averaging, in bytes, from 1 to 1024.
        /// </summary>
        public UInt32 LengthAfterCompression
        {
            get { return m_wrapper.LengthAfterCompression; }
            set { m_wrapper.LengthAfterCompression = value; }
        }

        /// <summary>
        /// Constructor, takes WivRawAscan argument.
        /// </summary>
        /// <param name="wrapper"></param>
        public ivRawAscan(WivRawAscan wrapper)
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Constructor, takes ivRawAscan argument.
        /// </summary>
        /// <param name="right"></param>
        public ivRawAscan(ivRawAscan right)
        {
            // The copy shares the wrapped object with the source, so both edit the same scan
            // window.
            m_wrapper = (WivRawAscan)right.Wrapper;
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
            //Create RawAscan node
            XmlNode rawAscanNode = mutXMLTools.AddObjectNode("RAWASCAN", "1", this.GetType(), doc);
            // The node name is written as "RAWASCAN" in capitals and must match the name searched
            // for when reading back.
            XmlAttribute a;

            // Set Attributes
            a = mutXMLTools.CreateAttribute("Enable", rawAscanNode, doc);
            a.Value = Enable.ToString();
            a = mutXMLTools.CreateAttribute("Start", rawAscanNode, doc);
            a.Value = Start.ToString();
            a = mutXMLTools.CreateAttribute("End", rawAscanNode, doc);
            a.Value = End.ToString();
            a = mutXMLTools.CreateAttribute("LengthAfterCompression", rawAscanNode, doc);
            a.Value = LengthAfterCompression.ToString();

            // Set XML node in parent document
            parent.AppendChild(rawAscanNode);

            return rawAscanNode;
        }

        /// <summary>
        /// Deserialize object.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        /// <returns>Node pointer after read</returns>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode currNode = null;
            // If no RAWASCAN node is found, all four members keep their values.
            int nRetVal = mutXMLTools.VerifyNode(parent, "RAWASCAN", ref currNode);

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

            // Get Start             
            a = parent.Attributes["Start"];
            // Start and End are read separately, so a file may load an End lower than Start
            // without any error here.
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    Start = uValue;

            // Get End             
            a = parent.Attributes["End"];
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    End = uValue;

            // Get LengthAfterCompression             
            a = parent.Attributes["LengthAfterCompression"];
            // A missing or unparsable attribute leaves the current value in place.
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    LengthAfterCompression = uValue;
        }

        #endregion
    }
}
