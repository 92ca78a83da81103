// Stand-in for the host application's framework (ivKernel): focal laws and their logical channels.
using System;
using System.Collections.Generic;
using System.Xml;
using mutKernel;
using mutApplication;

namespace ivKernel
{
    public class ivFocalLaw : mutFocalLaw
    {
        /// <summary>A channel of a focal law with the project it is stored in.</summary>
        public class ivLogicalChannel
        {
            public ivACQChannel Channel { get; set; }
            public mutAppProject Project { get; set; }
        }

        protected List<ivLogicalChannel> m_logical_channels = new List<ivLogicalChannel>();
        protected List<ivFocalLaw> m_children = new List<ivFocalLaw>();
        protected double m_start_ascan;
        protected double m_end_ascan;
        protected double m_prev_start_ascan;
        protected double m_prev_end_ascan;
        protected double m_interface_gate_sample_position;
        protected bool m_interface_gate_detected;

        public ivFocalLaw()
        {
            InterfaceGate = new mutInterfaceGate();
        }

        public List<ivLogicalChannel> LogicalChannels { get { return m_logical_channels; } }
        public List<ivFocalLaw> Children { get { return m_children; } }
        public mutInterfaceGate InterfaceGate { get; set; }
        public int ShotId { get; set; }
        public int FocusId { get; set; }
        public bool Calibrated { get; set; }
        public double InterfaceGateSample { get { return m_interface_gate_sample_position; } set { m_interface_gate_sample_position = value; } }
        public bool InterfaceGateDetected { get { return m_interface_gate_detected; } set { m_interface_gate_detected = value; } }

        public void AddChild(ivFocalLaw child) { m_children.Add(child); }
        public void RemoveChild(int index) { m_children.RemoveAt(index); }

        public virtual void SolveProjectsIdentifiers(List<mutAppProject> acquisition_projects, mutShot shot, mutUTScan scan) { }
        public virtual void VerifyASCANWindow(bool traslation) { }
        public virtual void UpdateASCANWindow() { }
        public virtual void UpdateProperties() { }

        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("FocalLaw", "1", GetType(), doc);
            parent.AppendChild(node);
            mutXMLTools.CreateAttribute("ShotId", node, doc).Value = ShotId.ToString();
            mutXMLTools.CreateAttribute("FocusId", node, doc).Value = FocusId.ToString();
            mutXMLTools.CreateAttribute("Calibrated", node, doc).Value = Calibrated.ToString();
            return node;
        }

        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = parent;
            if (node.Name != "FocalLaw")
                node = parent.SelectSingleNode("FocalLaw") ?? parent;
            if (node.Attributes == null)
                return node;
            int i = 0;
            bool b = false;
            if (mutXMLTools.AttributeToInt(node.Attributes["ShotId"], ref i)) ShotId = i;
            if (mutXMLTools.AttributeToInt(node.Attributes["FocusId"], ref i)) FocusId = i;
            if (mutXMLTools.AttributeToBool(node.Attributes["Calibrated"], ref b)) Calibrated = b;
            return node;
        }
    }
}
