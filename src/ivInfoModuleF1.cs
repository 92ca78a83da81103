/*
 * Shows the expansion port count, physical address, module type and firmware version of a
 * WivF1.WivInfoModuleF1 as read-only entries in an Information grid category. Serialize writes the
 * same four values as an ivInfoModule element of version 1. Each property forwards to the wrapper;
 * the default constructor creates that wrapper, and the other constructors take it from outside.
 */
#region using directives
using System;
using System.ComponentModel;
using System.Xml;
#endregion

namespace ivF1
{
    public class ivInfoModuleF1 : mutKernel.mutISerializable
    {
        #region Data
        /// <summary>
        /// Every property and Serialize read through this field, so it must not be null when they
        /// are used.
        /// </summary>
        protected WivF1.WivInfoModuleF1 m_wrapper;
        [Browsable( false )]
        public WivF1.WivInfoModuleF1 Wrapper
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
        #endregion Data


        #region UI

        /// <summary>
        /// ReadOnly blocks editing in the grid only. Code can still assign through the setter,
        /// which writes to the wrapper.
        /// </summary>
        [Browsable( true )]
        [Category( "Information" ), DisplayName( "Expansion ports" ), ReadOnly( true )]
        public uint ExpansionPorts
        {
            get
            {
                return m_wrapper.ExpansionPorts;
            }
            set
            {
                m_wrapper.ExpansionPorts = value;
            }
        }

        [Browsable( true )]
        [ReadOnly( true )]
        [Category( "Information" ), DisplayName( "Physical address" )]
        public uint MAC
        {
            get
            {
                return m_wrapper.MAC;
            }
            set
            {
                m_wrapper.MAC = value;
            }
        }

        [Browsable( true )]
        [ReadOnly( true )]
        [Category( "Information" ), DisplayName( "Module type" )]
        public WivF1.WF1_MODULE_TYPE Type
        {
            get
            {
                return m_wrapper.Type;
            }
            set
            {
                m_wrapper.Type = value;
            }
        }

        [Browsable( true )]
        [ReadOnly( true )]
        [Category( "Information" ), DisplayName( "Firmware version" )]
        public uint FirmwareVersion
        {
            get
            {
                return m_wrapper.FirmwareVersion;       
            }
            set
            {
                m_wrapper.FirmwareVersion = value;      
            }
        }
        #endregion UI


        #region Constructor
        /// <summary>
        /// Gives the object a wrapper of its own, so the properties can be read right away.
        /// </summary>
        public ivInfoModuleF1()
        {
            m_wrapper = new WivF1.WivInfoModuleF1();
        }
        public ivInfoModuleF1( WivF1.WivInfoModuleF1 wrapper )
        {
            m_wrapper = wrapper;
        }
        /// <summary>
        /// Copies right's wrapper field directly. Unlike the default constructor, it creates no new
        /// WivInfoModuleF1.
        /// </summary>
        public ivInfoModuleF1( ivInfoModuleF1 right )
        {
            m_wrapper = right.m_wrapper;
        }
        #endregion Constructor


        #region mutISerializable Implementation
        /// <summary>
        /// Each attribute holds the property's ToString: numbers in decimal, so a firmware value of
        /// 258 is written as "258", and Type by enum name.
        /// </summary>
        public System.Xml.XmlNode Serialize( XmlNode parent, XmlDocument doc )
        {
            XmlNode resultNode = mutKernel.mutXMLTools.AddObjectNode( "ivInfoModule", "1", GetType(), doc );
            mutKernel.mutXMLTools.CreateAttribute( "ExpansionPorts", resultNode, doc ).Value = ExpansionPorts.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "MAC", resultNode, doc ).Value = MAC.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Type", resultNode, doc ).Value = Type.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "FirmwareVersion", resultNode, doc ).Value = FirmwareVersion.ToString();

            parent.AppendChild( resultNode );
            return resultNode;
        }

        public XmlNode DeSerialize( XmlNode node )
        {
            return null;
        }
        #endregion mutISerializable Implementation
    }
}
