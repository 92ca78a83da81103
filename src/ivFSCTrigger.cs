/*
 * Exposes the mode, enables, hardware source, two periods and flag registers of a
 * WivF1.WivFSCTrigger in a property grid under the Trigger category, and stores them in XML. Every
 * property forwards to the wrapper. Serialize writes a Trigger element of version 2, which
 * DeSerialize reads through AssignMembers. When the Trigger lookup raises mutXMLFileException,
 * DeSerialize reads a PRF element of version 1 through AssignMembers1 instead. The counter and
 * last-cause values are written out, but neither reader restores them.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms.Design;

namespace ivF1
{
    public class ivFSCTrigger : ivProgrammableResource, mutKernel.mutISerializable
    {
        /// <summary>
        /// Must be set before any property or Serialize is used, because the getters and setters
        /// below use it without a check.
        /// </summary>
        protected WivF1.WivFSCTrigger m_wrapper;
        /// <summary>
        /// Browsable(false) keeps the raw wrapper object itself out of the property grid.
        /// </summary>
        [Browsable( false )]
        public WivF1.WivFSCTrigger Wrapper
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

        public ivFSCTrigger( WivF1.WivFSCTrigger wrapper )
        {
            m_wrapper = wrapper;
        }
        /// <summary>
        /// Takes right's wrapper as its own, so no new WivFSCTrigger is created.
        /// </summary>
        public ivFSCTrigger( ivFSCTrigger right )
        {
            m_wrapper = right.Wrapper;
        }

        #region Public Properties

        /// <summary>
        /// The grid shows this value in bold unless it equals first-period, the DefaultValue, and
        /// the grid's reset sets it back to that value.
        /// </summary>
        [Category("Trigger")]
        [DisplayName( "Mode" )]
        [DefaultValue( WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_FIRST_PERIOD )]
        [Browsable( true )]
        public WivF1.WF1_TRIGGER_MODE Mode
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

        [Category( "Trigger" )]
        [DisplayName( "Enable" )]
        [DefaultValue( true )]
        [Browsable( true )]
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

        [Category( "Trigger" )]
        [DisplayName( "Hardware enable" )]
        [DefaultValue( true )]
        [Browsable( true )]
        public bool HWEnable
        {
            get
            {
                return m_wrapper.HWEnable;
            }
            set
            {
                m_wrapper.HWEnable = value;
            }
        }
    [Category("Trigger")]
        [DisplayName( "Hardware source" )]
        [DefaultValue( true )]
        [Browsable( true )]
        public WivF1.WF1_SOURCE_TRIGGER HWEnableSource
        {
            get
            {
                return m_wrapper.HWEnableSource;
            }
            set
            {
                m_wrapper.HWEnableSource = value;
            }
        }
    [Category("Trigger")]
        [DisplayName( "Hardware enable mode" )]
        [DefaultValue( true )]
        [Browsable( true )]
        public WivF1.WF1_SOURCE_TRIGGER_MODE HWEnableMode
        {
            get
            {
                return m_wrapper.HWEnableMode;
            }
            set
            {
                m_wrapper.HWEnableMode = value;
            }
        }
    
   /// <summary>
   /// The Description gives the unit as ticks of a 62.5 MHz clock, where one tick is 16 ns. On that
   /// basis, Period1 = 62500 is 1 ms.
   /// </summary>
   [Category("Trigger")]
        [DisplayName( "Period 1 Max PRF" )]
        [DefaultValue( true )]
        [Browsable( true )]
        [Description( "Period 1 in ticks at 62,5 Mhz")]
        public uint Period1
        {
            get
            {
                return m_wrapper.Period1;
            }
            set
            {
                m_wrapper.Period1 = value;
            }
        }
    [Category("Trigger")]
        [DisplayName( "Period 2" )]
        [DefaultValue( true )]
        [Browsable( true )]
        [Description( "Period 2 in ticks at 62,5 Mhz")]
        public uint Period2
        {
            get
            {
                return m_wrapper.Period2;
            }
            set
            {
                m_wrapper.Period2 = value;
            }
        }
    /// <summary>
    /// ReadOnly stops editing in the grid only, and the setter still writes the wrapper's Counter.
    /// In XML this value appears under the name TriggerCounter.
    /// </summary>
    [Category("Trigger")]
        [DisplayName( "Trigger Counter" )]
        [DefaultValue( true )]
        [Browsable( true )]
        [ReadOnly(true)]
        public uint TriggerCounter
        {
            get
            {
                return m_wrapper.Counter;
            }
            set
            {
                m_wrapper.Counter = value;
            }
        }
    [Category("Trigger")]
        [DisplayName( "Trigger Source flags" )]
        [DefaultValue( true )]
        [Browsable( true )]
        public uint TriggerSourceFlags
        {
            get
            {
                return m_wrapper.SourceFlags;
            }
            set
            {
                m_wrapper.SourceFlags = value;
            }
        }
    /// <summary>
    /// Also read-only in the grid only. Serialize writes it under the name LastTriggerCauseFlags
    /// rather than LastCauseFlags.
    /// </summary>
    [Category("Trigger")]
        [DisplayName("Last cause flags")]
        [DefaultValue(true)]
        [Browsable(true)]
        [ReadOnly(true)]
        public uint LastCauseFlags
        {
            get
            {
                return m_wrapper.LastCauseFlags;
            }
            set
            {
                m_wrapper.LastCauseFlags = value;
            }
        }

        #endregion

        #region mutISerializable Implementation

        /// <summary>
        /// DeSerialize requires version "2" before AssignMembers runs, so the version written here
        /// and the attributes AssignMembers reads must stay in step.
        /// </summary>
        public XmlNode Serialize( XmlNode parent, XmlDocument doc )
        {
            XmlNode resultNode = mutKernel.mutXMLTools.AddObjectNode( "Trigger", "2", GetType(), doc );

            mutKernel.mutXMLTools.CreateAttribute( "Mode", resultNode, doc ).Value = Mode.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Enable", resultNode, doc ).Value = Enable.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "HWEnable", resultNode, doc ).Value = HWEnable.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "HWEnableSource", resultNode, doc ).Value = HWEnableSource.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "HWEnableMode", resultNode, doc ).Value = HWEnableMode.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Period1", resultNode, doc ).Value = Period1.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "Period2", resultNode, doc ).Value = Period2.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "TriggerCounter", resultNode, doc ).Value = TriggerCounter.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "TriggerSourceFlags", resultNode, doc ).Value = TriggerSourceFlags.ToString();
            mutKernel.mutXMLTools.CreateAttribute( "LastTriggerCauseFlags", resultNode, doc ).Value = LastCauseFlags.ToString();
      
            parent.AppendChild( resultNode );
            return resultNode;
        }

        /// <summary>
        /// node starts as null and comes back from VerifyNode. A Trigger element of any version
        /// other than 2 is returned without assigning anything. The catch handles only
        /// mutXMLFileException from the first lookup; if the PRF lookup also throws, that exception
        /// leaves this method.
        /// </summary>
        public XmlNode DeSerialize( XmlNode parent )
        {
            XmlNode node = null;
            try
            {
                int ver = mutKernel.mutXMLTools.VerifyNode( parent, "Trigger", ref node );
                if (ver == 2)
                    AssignMembers( node );
            }
            catch (mutKernel.mutXMLFileException )
            {
                int ver = mutKernel.mutXMLTools.VerifyNode(parent, "PRF", ref node);
                if (ver == 1)
                    AssignMembers1(node);
            }
            return node;
        }


        /// <summary>
        /// Reads the PRF layout. It uses the same attribute names as the Trigger layout for the
        /// hardware enable settings and periods, but takes the source flags from
        /// ValidationSourceFlags.
        /// </summary>
        protected void AssignMembers1(XmlNode parent)
        {
            bool bdummy = false;
            uint udummy = 0;

            XmlAttribute attr = parent.Attributes["Enable"];

            attr = parent.Attributes["HWEnable"];
            if (attr != null)
                if (bool.TryParse(attr.Value, out bdummy))
                    HWEnable = bdummy;

            attr = parent.Attributes["HWEnableSource"];
            if (attr != null)
                try
                {
                    HWEnableSource = (WivF1.WF1_SOURCE_TRIGGER)Enum.Parse(typeof(WivF1.WF1_SOURCE_TRIGGER), attr.Value);
                }
                catch { }

            attr = parent.Attributes["HWEnableMode"];
            if (attr != null)
                try
                {
                    HWEnableMode = (WivF1.WF1_SOURCE_TRIGGER_MODE)Enum.Parse(typeof(WivF1.WF1_SOURCE_TRIGGER_MODE), attr.Value);
                }
                catch { }

            attr = parent.Attributes["Period1"];
            if (attr != null)
                if (uint.TryParse(attr.Value, out udummy))
                    Period1 = udummy;

            attr = parent.Attributes["Period2"];
            if (attr != null)
                if (uint.TryParse(attr.Value, out udummy))
                    Period2 = udummy;

            attr = parent.Attributes["ValidationSourceFlags"];
            if (attr != null)
                if (uint.TryParse(attr.Value, out udummy))
                    TriggerSourceFlags = udummy;

            // This path reads no Mode attribute, so once the attributes are applied Mode is set to
            // first-period, the same value the grid treats as its default.
            Mode = WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_FIRST_PERIOD;
        }
        /// <summary>
        /// Each value is applied only when its attribute exists and parses. An enum name that
        /// Enum.Parse rejects, with matching case-sensitive, is swallowed and leaves the property
        /// as it was. TriggerCounter and LastTriggerCauseFlags are not read back, so loading leaves
        /// those wrapper values untouched.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            bool bdummy = false;
            uint udummy = 0;

            XmlAttribute attr = parent.Attributes["Enable"];

            attr = parent.Attributes["Mode"];
            if (attr != null)
                try
                {
                    Mode = (WivF1.WF1_TRIGGER_MODE)Enum.Parse(typeof(WivF1.WF1_TRIGGER_MODE), attr.Value);
                }
                catch { }

            attr = parent.Attributes["HWEnable"];
            if (attr != null)
                if (bool.TryParse(attr.Value, out bdummy))
                    HWEnable = bdummy;

            attr = parent.Attributes["HWEnableSource"];
            if (attr != null)
                try
                {
                    HWEnableSource = (WivF1.WF1_SOURCE_TRIGGER)Enum.Parse(typeof(WivF1.WF1_SOURCE_TRIGGER), attr.Value);
                }
                catch { }

            attr = parent.Attributes["HWEnableMode"];
            if (attr != null)
                try
                {
                    HWEnableMode = (WivF1.WF1_SOURCE_TRIGGER_MODE)Enum.Parse(typeof(WivF1.WF1_SOURCE_TRIGGER_MODE), attr.Value);
                }
                catch { }

            attr = parent.Attributes["Period1"];
            if (attr != null)
                if (uint.TryParse(attr.Value, out udummy))
                    Period1 = udummy;

            attr = parent.Attributes["Period2"];
            if (attr != null)
                if (uint.TryParse(attr.Value, out udummy))
                    Period2 = udummy;

            attr = parent.Attributes["TriggerSourceFlags"];
            if (attr != null)
                if (uint.TryParse(attr.Value, out udummy))
                    TriggerSourceFlags = udummy;
        }

        #endregion
    }
}
