/*
 * Wraps a WivF1.WivFSCSyncOut so that its Mode, PulseLength and ActiveLevel can be edited and
 * stored as a SyncOut element of version 1. Each property reads and writes the wrapper directly.
 * Serialize writes the three values, with enums by name. DeSerialize locates the SyncOut node
 * through VerifyNode and, for version 1 only, lets AssignMembers apply each attribute that parses.
 */
using System;
using System.Xml;
using System.Windows.Forms.Design;

namespace ivF1
{
    public class ivFSCSyncOut : ivProgrammableResource, mutKernel.mutISerializable
    {
        /// <summary>
        /// Must be non-null before any property, Serialize or AssignMembers runs, since all of them
        /// go through it without a check.
        /// </summary>
        protected WivF1.WivFSCSyncOut m_wrapper;
        public WivF1.WivFSCSyncOut Wrapper
        {
            get
            {
                return m_wrapper;
            }
            set
            {
                m_wrapper = value;
            }
        }

        public ivFSCSyncOut( WivF1.WivFSCSyncOut wrapper )
        {
            m_wrapper = wrapper;
        }
        /// <summary>
        /// The copy takes right's wrapper as its own, and no new WivFSCSyncOut is created.
        /// </summary>
        public ivFSCSyncOut( ivFSCSyncOut right )
        {
            m_wrapper = right.Wrapper;
        }

        #region Public Properties

        public uint PulseLength
        {
            get
            {
                return m_wrapper.PulseLength;
            }
            set
            {
                m_wrapper.PulseLength = value;
            }
        }

        public WivF1.WF1_SYNC_OUT_ACTIVE_LEVEL ActiveLevel
        {
            get
            {
                return m_wrapper.ActiveLevel;
            }
            set
            {
                m_wrapper.ActiveLevel = value;
            }
        }
    
    public WivF1.WF1_SYNC_OUT_MODE Mode
        {
            get
            {
                return m_wrapper.Mode;
            }
            set
            {
                m_wrapper.Mode = value;
            }
        }

        #endregion

        #region mutISerializable Implementation

        public XmlNode Serialize( XmlNode parent, XmlDocument doc )
        {
            XmlNode resultNode = mutKernel.mutXMLTools.AddObjectNode( "SyncOut", "1", GetType(), doc );
            mutKernel.mutXMLTools.CreateAttribute( "Mode", resultNode, doc ).Value = Mode.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "PulseLength", resultNode, doc ).Value = PulseLength.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "ActiveLevel", resultNode, doc ).Value = ActiveLevel.ToString();
            parent.AppendChild( resultNode );
            return resultNode;
        }

        /// <summary>
        /// node is filled in by VerifyNode and returned as is. A SyncOut node with a version other
        /// than 1 is returned without changing any property.
        /// </summary>
        public XmlNode DeSerialize( XmlNode parent )
        {
            XmlNode node = null;

            int ver = mutKernel.mutXMLTools.VerifyNode( parent, "SyncOut", ref node );
            if (ver == 1)
            {
                AssignMembers( node );
            }
            return node;
        }

        /// <summary>
        /// Attributes are applied in the order Mode, ActiveLevel, PulseLength, and each one is
        /// skipped when it is missing or fails to parse. For example, PulseLength="4294967296"
        /// overflows uint and is ignored, and an unknown enum name is swallowed by the empty catch.
        /// </summary>
        protected void AssignMembers( XmlNode parent )
        {
            uint udummy = 0;
            XmlAttribute attr = parent.Attributes["Mode"];
            if (attr != null)
                try
                {
                    Mode = (WivF1.WF1_SYNC_OUT_MODE)Enum.Parse(typeof(WivF1.WF1_SYNC_OUT_MODE), attr.Value);
                }
                catch { }
            attr = parent.Attributes["ActiveLevel"];
            if (attr != null)
                try
                {
                    ActiveLevel = (WivF1.WF1_SYNC_OUT_ACTIVE_LEVEL)Enum.Parse(typeof(WivF1.WF1_SYNC_OUT_ACTIVE_LEVEL), attr.Value);
                }
                catch { }
            attr = parent.Attributes["PulseLength"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy))
                    PulseLength = udummy;
        }

        #endregion
    }
}
