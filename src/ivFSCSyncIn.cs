/*
 * Exposes the Filter and Mode of a WivF1.WivFSCSyncIn as properties and saves them as a SyncIn
 * element of version 1. Both properties forward to the wrapper. DeSerialize asks VerifyNode for
 * the SyncIn node under parent, and when its version is 1, AssignMembers copies each attribute
 * that parses.
 */
using System;
using System.Xml;
using System.Windows.Forms.Design;

namespace ivF1
{
    public class ivFSCSyncIn : ivProgrammableResource, mutKernel.mutISerializable
    {
        protected WivF1.WivFSCSyncIn m_wrapper;
        public WivF1.WivFSCSyncIn Wrapper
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

        public ivFSCSyncIn( WivF1.WivFSCSyncIn wrapper )
        {
            m_wrapper = wrapper;
        }
        /// <summary>
        /// Unlike the other resources here, this copy builds a new WivFSCSyncIn from right's
        /// wrapper instead of reusing right's object.
        /// </summary>
        public ivFSCSyncIn( ivFSCSyncIn right )
        {
            m_wrapper = new  WivF1.WivFSCSyncIn( right.Wrapper );
        }

        #region Public Properties

        public uint Filter
        {
            get
            {
                return m_wrapper.Filter;
            }
            set
            {
                m_wrapper.Filter = value;
            }
        }
    
     public WivF1.WF1_SYNC_IN_MODE Mode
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
            XmlNode resultNode = mutKernel.mutXMLTools.AddObjectNode( "SyncIn", "1", GetType(), doc );
            mutKernel.mutXMLTools.CreateAttribute( "Filter", resultNode, doc ).Value = Filter.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Mode", resultNode, doc ).Value = Mode.ToString();
            parent.AppendChild( resultNode );
            return resultNode;
        }

        /// <summary>
        /// node starts as null and is filled in by VerifyNode. The node it yields is returned even
        /// when the version is not 1 and nothing is assigned.
        /// </summary>
        public XmlNode DeSerialize( XmlNode parent )
        {
            XmlNode node = null;
            int ver = mutKernel.mutXMLTools.VerifyNode( parent, "SyncIn", ref node );
            if (ver == 1)
            {
                AssignMembers( node );
            }
            return node;
        }

        protected void AssignMembers( XmlNode parent )
        {
            uint udummy = 0;
            XmlAttribute attr = parent.Attributes["Filter"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy))
                    Filter = udummy;
            // If Enum.Parse rejects the Mode name, the exception is swallowed and Mode keeps its
            // value. Filter likewise stays unchanged when its text is not a valid uint.
            attr = parent.Attributes["Mode"];
            if (attr != null)
                try
                {
                    Mode = (WivF1.WF1_SYNC_IN_MODE)Enum.Parse(typeof(WivF1.WF1_SYNC_IN_MODE), attr.Value);
                }
                catch { }        
        }

        #endregion

    }
}
