using System;
using System.Linq;
using System.Xml;
using System.ComponentModel;

using WivF1;
using mutKernel;

namespace ivF1
{
    /// <summary>
    /// ivMachineFrame. 
    /// </summary>
    public class ivMachineFrameFMI12 : ivProgrammableResource, mutISerializable
    {
        protected WivMachineFrameFMI12 m_wrapper = null;
        /// <summary>
        ///  Access to wrapped object
        /// </summary>
        public WivMachineFrameFMI12 Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// EncoderMask
        /// </summary>
        public UInt32 EncoderMask
        {
            get { return m_wrapper.EncoderMask; }
            set { m_wrapper.EncoderMask = value; }
        }

        /// <summary>
        /// AnalogInputMask
        /// </summary>
        public UInt32 AnalogInputMask
        {
            get { return m_wrapper.AnalogInputMask; }
            set { m_wrapper.AnalogInputMask = value; }
        }

        /// <summary>
        /// TriggerFlags
        /// </summary>
        public UInt32 TriggerFlags
        {
            get { return m_wrapper.TriggerFlags; }
            set { m_wrapper.TriggerFlags = value; }
        }

        /// <summary>
        /// Constructor, takes WivMachineFrameFMI12 argument.
        /// </summary>
        /// <param name="wrapper"></param>
        public ivMachineFrameFMI12(WivMachineFrameFMI12 wrapper)
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Constructor, takes ivMachineFrameFMI12 argument.
        /// </summary>
        /// <param name="right"></param>
        public ivMachineFrameFMI12(ivMachineFrameFMI12 right)
        {
            // The copy keeps a reference to the source's wrapped object rather than a new one, so
            // both instances edit the same masks and flags.
            m_wrapper = (WivMachineFrameFMI12)right.Wrapper;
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
            //Create MachineFrame node
            XmlNode machFrameNode = mutXMLTools.AddObjectNode("MachineFrame", "1", this.GetType(), doc);
            XmlAttribute a;

            // Set Attributes
            a = mutXMLTools.CreateAttribute("EncoderMask", machFrameNode, doc);
            // The masks are stored as decimal text, for example a mask of 0x0000000F is saved as
            // "15", and read back with UInt32.TryParse.
            a.Value = EncoderMask.ToString();
            a = mutXMLTools.CreateAttribute("AnalogInputMask", machFrameNode, doc);
            a.Value = AnalogInputMask.ToString();
            a = mutXMLTools.CreateAttribute("TriggerFlags", machFrameNode, doc);
            a.Value = TriggerFlags.ToString();
            
            // Set XML node in parent document
            parent.AppendChild(machFrameNode);

            return machFrameNode;
        }

        /// <summary>
        /// Deserialize object.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        /// <returns>Node pointer after read</returns>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode currNode = null;
            // The search starts under the parent node; if no MachineFrame node is found, the
            // members keep their values.
            int nRetVal = mutXMLTools.VerifyNode(parent, "MachineFrame", ref currNode);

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
            UInt32 uValue = 0;
            XmlAttribute a;

            // Get EncoderMask
            a = parent.Attributes["EncoderMask"];
            // Each attribute is read on its own: a missing one, text that is not a number, a
            // negative value or anything above 4294967295 fails the parse and keeps the present
            // value.
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    EncoderMask = uValue;

            // Get AnalogInputMask             
            a = parent.Attributes["AnalogInputMask"];
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    AnalogInputMask = uValue;

            // Get TriggerFlags             
            a = parent.Attributes["TriggerFlags"];
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    TriggerFlags = uValue;
        }

        #endregion
    }
    /// <summary>
    /// ivMachineFrame. 
    /// </summary>
    public class ivMachineFrameFSC : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Wrapped object
        /// </summary>
        protected WivMachineFrameFSC m_wrapper = null;

        /// <summary>
        ///  Access to wrapped object
        /// </summary>
        [Browsable(false)]
        public WivMachineFrameFSC Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// EncoderMask
        /// </summary>
        public UInt32 EncoderMask
        {
            get { return m_wrapper.EncoderMask; }
            set { m_wrapper.EncoderMask = value; }
        }

        /// <summary>
        /// TriggerFlags
        /// </summary>
        public UInt32 TriggerFlags
        {
            get { return m_wrapper.TriggerFlags; }
            set { m_wrapper.TriggerFlags = value; }
        }

        /// <summary>
        /// Constructor, takes WivMachineFrameFSC argument.
        /// </summary>
        /// <param name="wrapper"></param>
        public ivMachineFrameFSC(WivMachineFrameFSC wrapper)
        {
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Constructor, takes ivMachineFrameFSC argument.
        /// </summary>
        /// <param name="right"></param>
        public ivMachineFrameFSC(ivMachineFrameFSC right)
        {
            // As with the FMI12 frame, the copy shares the wrapped object with the source.
            m_wrapper = (WivMachineFrameFSC)right.Wrapper;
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
            //Create MachineFrame node
            XmlNode machFrameNode = mutXMLTools.AddObjectNode("MachineFrame", "1", this.GetType(), doc);
            // The FSC frame writes the same node name as the FMI12 frame but without
            // AnalogInputMask, so reading one frame type's file with the other only fills the
            // fields both share.
            XmlAttribute a;

            // Set Attributes
            a = mutXMLTools.CreateAttribute("EncoderMask", machFrameNode, doc);
            a.Value = EncoderMask.ToString();
            a = mutXMLTools.CreateAttribute("TriggerFlags", machFrameNode, doc);
            a.Value = TriggerFlags.ToString();

            // Set XML node in parent document
            parent.AppendChild(machFrameNode);

            return machFrameNode;
        }

        /// <summary>
        /// Deserialize object.
        /// </summary>
        /// <param name="parent">Parent XML node</param>
        /// <returns>Node pointer after read</returns>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode currNode = null;
            int nRetVal = mutXMLTools.VerifyNode(parent, "MachineFrame", ref currNode);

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
            UInt32 uValue = 0;
            XmlAttribute a;

            // Get EncoderMask
            a = parent.Attributes["EncoderMask"];
            // A missing or unparsable attribute keeps the current value.
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    EncoderMask = uValue;

            // Get TriggerFlags             
            a = parent.Attributes["TriggerFlags"];
            if (a != null)
                if (UInt32.TryParse(a.Value, out uValue))
                    TriggerFlags = uValue;
        }


        #endregion
    }
}
