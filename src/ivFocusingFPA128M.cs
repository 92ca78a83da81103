/*
 * Wraps the focusing settings of the device, passing the dynamic-focusing flag, point count and
 * time-of-flight array through to a WivFocusingFPA128M, and stores them as a Focusing XML element.
 * Serialize writes the flag and count as attributes and the array as a comma-separated Data
 * attribute on a Points child; AssignMembers parses them back after DeSerialize has located the
 * node.
 */
using WivF1;

namespace ivF1 {
	public class ivFocusingFPA128M : ivProgrammableResource, mutKernel.mutISerializable {
		protected WivFocusingFPA128M m_wrapper;

		//
		// Constructor
		//
		public ivFocusingFPA128M(ivF1Driver driver) {
			// Creates a fresh wrapper from the driver's own wrapper, while the other constructors
			// reuse an existing one.
			m_wrapper = new WivFocusingFPA128M(driver.Wrapper);
		}
		public ivFocusingFPA128M(WivFocusingFPA128M wrapper) {
			m_wrapper = wrapper;
		}
		public ivFocusingFPA128M(ivFocusingFPA128M right) {
			m_wrapper = right.Wrapper;
		}

		/**
        * @brief Get and Set methods for member variables
        */
		#region Get and Set methods for member variables

		[System.ComponentModel.Browsable( false )]
		public WivFocusingFPA128M Wrapper {
			get { return m_wrapper; }
			set { m_wrapper = value; }
		}
		public bool DynamicFocusing {
			get {
				return m_wrapper.DynamicFocusing;
			}

			set {
				m_wrapper.DynamicFocusing = value;
			}
		}
		public uint DynamicFocusingPoints {
			get {
				return m_wrapper.DynamicFocusingPoints;
			}

			set {
				m_wrapper.DynamicFocusingPoints = value;
			}
		}
		public uint[] DynamicFocusingTOF {
			get {
				return m_wrapper.DynamicFocusingTOF;
			}

			set {
				m_wrapper.DynamicFocusingTOF = value;
			}
		}
		#endregion
		#region
		//
		// Serialization
		//
		public System.Xml.XmlNode Serialize( System.Xml.XmlNode parent, System.Xml.XmlDocument doc ) {

			System.Xml.XmlNode focusing_node = mutKernel.mutXMLTools.AddObjectNode( "Focusing", "1", this.GetType(), doc );

			parent.AppendChild( focusing_node );

			mutKernel.mutXMLTools.CreateAttribute( "DynamicFocusing", focusing_node, doc ).Value = DynamicFocusing.ToString();

			mutKernel.mutXMLTools.CreateAttribute( "DynamicFocusingPoints", focusing_node, doc ).Value = DynamicFocusingPoints.ToString();

			System.Xml.XmlNode node_points = doc.CreateNode( System.Xml.XmlNodeType.Element, "Points", "" );
			focusing_node.AppendChild( node_points );
			// Joins exactly the first 15 array entries with commas, whatever DynamicFocusingPoints
			// says; for entries 0, 40, 80 and so on the result starts 0,40,80 and has no trailing
			// comma. An array shorter than 15 throws IndexOutOfRangeException.
			string str = "";
			uint[] t = DynamicFocusingTOF;
			int i = 0;
			for (i = 0; i < 15; i++ ) {
				str += t[i].ToString();
				if ( i < 14 )
					str += ",";
			}
			mutKernel.mutXMLTools.CreateAttribute( "Data", node_points, doc ).Value = str;

			return focusing_node;
		}
		public System.Xml.XmlNode DeSerialize( System.Xml.XmlNode parent ) {

			System.Xml.XmlNode focusing_node = null;
			int ret = mutKernel.mutXMLTools.VerifyNode( parent, "Focusing", ref focusing_node );

			if ( ret == 1 ) {
				AssignMembers( focusing_node );
			}

			return focusing_node;
		}
        /**
        * @brief Assign Focusing Parameter Setting
        */
		protected void AssignMembers( System.Xml.XmlNode node )
		{
            bool bool_value = false;
            uint uint_value = 0;
            System.Xml.XmlAttribute a = node.Attributes["DynamicFocusing"];
            if (a != null)
                if (bool.TryParse(a.Value, out bool_value))
                    DynamicFocusing = bool_value;
            a = node.Attributes["DynamicFocusingPoints"];
            if (a != null)
                if (uint.TryParse(a.Value, out uint_value))
                    DynamicFocusingPoints = uint_value;

            System.Xml.XmlNode focuspoint_node = node.SelectSingleNode( "Points" );
            if ( focuspoint_node != null ) {
                a = focuspoint_node.Attributes["Data"];
                if (a != null) {
                    string focus_tof_string = a.Value;
                    uint[] focdata = DynamicFocusingTOF;
                    // Entries are written in order from index 0, so Data of 5,7 sets elements 0
                    // and 1 and leaves the rest as the getter returned them. Unlike the attributes
                    // above, Convert.ToUInt32 throws on an empty or non-numeric entry, and more
                    // entries than the array holds throw IndexOutOfRangeException.
                    string[] ss = focus_tof_string.Split(',');
                    for (int i = 0; i < ss.Length; i++)
                        focdata[i] = System.Convert.ToUInt32(ss[i]);
                    // Assigning the filled array back through the setter makes the change reach
                    // the wrapper even if the getter handed out a copy.
                    m_wrapper.DynamicFocusingTOF = focdata;
                }
            }

		}
		#endregion
	}
}
