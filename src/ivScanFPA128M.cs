/*
 * Exposes the scan settings of the device as properties that pass straight through to a
 * WivScanFPA128M: scan type, shot count, PRF, transmit and receive enables, first channels,
 * channel steps and first focal laws. Serialize stores all thirteen as attributes of one Scan
 * element appended to parent. DeSerialize finds that element with VerifyNode and hands it to
 * AssignMembers only when VerifyNode returns 1. AssignMembers reads each attribute on its own, so
 * a missing or unreadable one leaves the current wrapper value in place and never blocks the
 * others.
 */
using WivF1;
using System;

namespace ivF1 {
    public class ivScanFPA128M : ivProgrammableResource, mutKernel.mutISerializable {
		protected WivScanFPA128M m_wrapper;

		//
		// Constructor
		//
		public ivScanFPA128M(WivScanFPA128M wrapper) {
			m_wrapper = wrapper;
		}

		#region Get and Set methods for member variables
		/// <summary>
		/// Hidden from the property grid so that only the pass-through settings below are edited
		/// there.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public WivScanFPA128M Wrapper {
			get { return m_wrapper; }
			set { m_wrapper = value; }
		}
		public WF1_FPA128M_SCAN_TYPE Scan {
			get {
				return m_wrapper.Scan;
			}

			set {
				m_wrapper.Scan = value;
			}
		}
		public uint Shots {
			get {
				return m_wrapper.Shots;
			}

			set {
				m_wrapper.Shots = value;
			}
		}
        public uint PRF {
			get {
                return m_wrapper.PRF;
			}

            set {
                m_wrapper.PRF = value;
			}
		}
		public bool EnableTX {
			get {
				return m_wrapper.EnableTX;
			}

			set {
				m_wrapper.EnableTX = value;
			}
		}
		public bool EnableRX {
			get {
				return m_wrapper.EnableRX;
			}

			set {
				m_wrapper.EnableRX = value;
			}
		}
		public uint FirstTXChannel {
			get {
				return m_wrapper.FirstTXChannel;
			}

			set {
				m_wrapper.FirstTXChannel = value;
			}
		}
		public uint FirstRXChannel {
			get {
				return m_wrapper.FirstRXChannel;
			}

			set {
				m_wrapper.FirstRXChannel = value;
			}
		}
		/// <summary>
		/// Steps are signed ints while the first channels and focal laws are unsigned, so only the
		/// steps may hold negative values.
		/// </summary>
		public int TXChannelStep {
			get {
				return m_wrapper.TXChannelStep;
			}

			set {
				m_wrapper.TXChannelStep = value;
			}
		}
		public int RXChannelStep {
			get {
				return m_wrapper.RXChannelStep;
			}

			set {
				m_wrapper.RXChannelStep = value;
			}
		}
		public uint FirstTXFocalLaw {
			get {
				return m_wrapper.FirstTXFocalLaw;
			}

			set {
				m_wrapper.FirstTXFocalLaw = value;
			}
		}
		public uint FirstRXFocalLaw {
			get {
				return m_wrapper.FirstRXFocalLaw;
			}

			set {
				m_wrapper.FirstRXFocalLaw = value;
			}
		}
        /// <summary>
        /// The focal law ids are signed ints, separate from the unsigned FirstTXFocalLaw and
        /// FirstRXFocalLaw values, and each is saved and loaded as its own attribute.
        /// </summary>
        public int FirstTXFocalLawId {
			get {
				return m_wrapper.FirstTXFocalLawId;
			}

			set {
				m_wrapper.FirstTXFocalLawId = value;
			}
		}
        public int FirstRXFocalLawId {
			get {
				return m_wrapper.FirstRXFocalLawId;
			}

			set {
				m_wrapper.FirstRXFocalLawId = value;
			}
		}
		#endregion
		#region Serialization
		//
		// Serialization
		//
		public System.Xml.XmlNode Serialize( System.Xml.XmlNode parent, System.Xml.XmlDocument doc ) {

			System.Xml.XmlNode scan_node = mutKernel.mutXMLTools.AddObjectNode( "Scan", "1",  GetType(), doc );

			// The node is appended before its attributes are added; AssignMembers looks each
			// attribute up by name, so their order here does not matter on load.
			parent.AppendChild( scan_node );

            mutKernel.mutXMLTools.CreateAttribute("FirstTXFocalLawId", scan_node, doc).Value = FirstTXFocalLawId.ToString();
            mutKernel.mutXMLTools.CreateAttribute("FirstRXFocalLawId", scan_node, doc).Value = FirstRXFocalLawId.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "FirstTXFocalLaw", scan_node, doc ).Value = FirstTXFocalLaw.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "FirstRXFocalLaw", scan_node, doc ).Value = FirstRXFocalLaw.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "TXChannelStep", scan_node, doc ).Value = TXChannelStep.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "RXChannelStep", scan_node, doc ).Value = RXChannelStep.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "FirstTXChannel", scan_node, doc ).Value = FirstTXChannel.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "FirstRXChannel", scan_node, doc ).Value = FirstRXChannel.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "EnableTX", scan_node, doc ).Value = EnableTX.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "EnableRX", scan_node, doc ).Value = EnableRX.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "PRF", scan_node, doc ).Value = PRF.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "Shots", scan_node, doc ).Value = Shots.ToString();
			// Enum ToString normally writes the member name, which is what Enum.Parse reads back
			// below.
			mutKernel.mutXMLTools.CreateAttribute( "Scan", scan_node, doc ).Value = Scan.ToString();

			return scan_node;
		}
		public System.Xml.XmlNode DeSerialize( System.Xml.XmlNode parent ) {

			System.Xml.XmlNode scan_node = null;
			// The located node is returned whatever VerifyNode reports; members change only when
			// it returns 1.
			int ret = mutKernel.mutXMLTools.VerifyNode( parent, "Scan", ref scan_node );

			if ( ret == 1 ) {
				AssignMembers( scan_node );
			}

			return scan_node;
		}
		protected void AssignMembers( System.Xml.XmlNode node_scan ) {
            bool bool_value = false;
            uint uint_value = 0;
            int int_value = 0;
            System.Xml.XmlAttribute a = node_scan.Attributes["FirstTXFocalLawId"];
            if (a != null)
                if (int.TryParse(a.Value, out int_value))
                    FirstTXFocalLawId = int_value;
            a = node_scan.Attributes["FirstRXFocalLawId"];
            if (a != null)
                if (int.TryParse(a.Value, out int_value))
                    FirstRXFocalLawId = int_value;
            // uint.TryParse rejects a negative or oversized value such as -1, so FirstTXFocalLaw
            // keeps its old value rather than wrapping around.
            a = node_scan.Attributes["FirstTXFocalLaw"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    FirstTXFocalLaw = uint_value;
            a = node_scan.Attributes["FirstRXFocalLaw"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    FirstRXFocalLaw = uint_value;
            a = node_scan.Attributes["TXChannelStep"];
            if (a != null)
                if (int.TryParse(a.Value, out int_value))
                    TXChannelStep = int_value;
            a = node_scan.Attributes["RXChannelStep"];
            if (a != null)
                if (int.TryParse(a.Value, out int_value))
                    RXChannelStep = int_value;
            a = node_scan.Attributes["FirstTXChannel"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    FirstTXChannel = uint_value;
            a = node_scan.Attributes["FirstRXChannel"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    FirstRXChannel = uint_value;
            a = node_scan.Attributes["EnableTX"];
            if (a != null)
                if (bool.TryParse(a.Value, out bool_value))
                    EnableTX = bool_value;
            a = node_scan.Attributes["EnableRX"];
            if (a != null)
                if (bool.TryParse(a.Value, out bool_value))
                    EnableRX = bool_value;
            a = node_scan.Attributes["PRF"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    PRF = uint_value;
            a = node_scan.Attributes["Shots"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    Shots = uint_value;
            a = node_scan.Attributes["Scan"];
            if (a != null) {
                try {
                    // Enum.Parse matches names case-sensitively and also accepts a numeric string
                    // such as 7 even when no member has that value; any failure is swallowed and
                    // Scan keeps its current value.
                    Scan = (WF1_FPA128M_SCAN_TYPE)Enum.Parse(typeof(WF1_FPA128M_SCAN_TYPE), a.Value);
                }
                catch { }
            }

		}
		#endregion

	}
}
