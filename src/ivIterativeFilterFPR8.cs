/*
 * Exposes the enable flag, order and mode of a WivF1.WivIterativeFilterFPR8 as properties and
 * saves them as an IterativeFilter element of version 1. The three properties forward to the
 * wrapper. Serialize writes them, with enums by name. DeSerialize checks the version through
 * VerifyNode before AssignMembers applies each attribute that parses.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms.Design;

namespace ivF1
{
    public class ivIterativeFilterFPR8 : ivProgrammableResource, mutKernel.mutISerializable
    {
        /// <summary>
        /// Must be non-null before the properties, Serialize or AssignMembers are used, since each
        /// of them dereferences it.
        /// </summary>
        protected WivF1.WivIterativeFilterFPR8 m_wrapper;
        [Browsable( false )]
        public WivF1.WivIterativeFilterFPR8 Wrapper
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

        public bool Enable
        {
            get
            {
                return m_wrapper.Enable;
            }
            set
            {
                m_wrapper.Enable = value;
            }
        }

        public uint Order
        {
            get
            {
                return m_wrapper.Order;
            }
            set
            {
                m_wrapper.Order = value;
            }
        }

        public WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE Mode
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

        public ivIterativeFilterFPR8( WivF1.WivIterativeFilterFPR8 wrapper )
        {
            m_wrapper = wrapper;
        }
        /// <summary>
        /// Reuses right's wrapper instead of creating a new one.
        /// </summary>
        public ivIterativeFilterFPR8( ivIterativeFilterFPR8 right )
        {
            m_wrapper = right.Wrapper;
        }

        #region mutISerializable Implementation

        public XmlNode Serialize( XmlNode parent, XmlDocument doc )
        {
            XmlNode resultNode = mutKernel.mutXMLTools.AddObjectNode( "IterativeFilter", "1", GetType(), doc );
            mutKernel.mutXMLTools.CreateAttribute( "Enable", resultNode, doc ).Value = Enable.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Order", resultNode, doc ).Value = Order.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Mode", resultNode, doc ).Value = Mode.ToString();
            parent.AppendChild( resultNode );
            return resultNode;
        }

        /// <summary>
        /// Only version 1 is loaded. For any other version the node VerifyNode found is returned
        /// and the filter is left unchanged.
        /// </summary>
        public XmlNode DeSerialize( XmlNode parent )
        {
            XmlNode node = null;
            int ver = mutKernel.mutXMLTools.VerifyNode( parent, "IterativeFilter", ref node );
            if (ver == 1)
            {
                AssignMembers( node );
            }

            return node;
        }

        /// <summary>
        /// Missing or unparsable attributes keep the current values. For example, Enable="yes"
        /// fails bool.TryParse while "true" and "True" both parse, and Order="-1" does not fit a
        /// uint and is skipped.
        /// </summary>
        protected void AssignMembers( XmlNode parent )
        {
            bool bdummy = false;
            uint udummy = 0;
            XmlAttribute attr = parent.Attributes["Enable"];
            if (attr != null)
                if (bool.TryParse( attr.Value, out bdummy ))
                    Enable = bdummy;

            attr = parent.Attributes["Order"];
            if (attr != null)
                if (uint.TryParse( attr.Value, out udummy ))
                    Order = udummy;

            // An unknown Mode name makes Enum.Parse throw, and the empty catch keeps the existing
            // Mode.
            attr = parent.Attributes["Mode"];
            if (attr != null)
                try
                {
                    Mode = (WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE)Enum.Parse(typeof(WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE), attr.Value);
                }
                catch { }
        }

        #endregion
    }
}
