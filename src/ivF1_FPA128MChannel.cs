/*
 * Presents one physical channel of the device as an editable, serializable object. Its calibration
 * and enable properties read and write straight through to the wrapped WivFPA128MPhysicalChannel,
 * and this class holds no values of its own. Serialize writes those properties as attributes of a
 * Channel XML element, and DeSerialize reads them back through AssignMembers, which sets only the
 * attributes that are present and parse.
 */
using WivF1;
using System;
using System.ComponentModel;

namespace ivF1 {
	/// <summary>
	/// Lets a property grid expand the channel while showing the fixed text Channel in its
	/// collapsed row; every other conversion goes to the base converter.
	/// </summary>
	public class ivFPA128MPhysicalChannelConverter : System.ComponentModel.ExpandableObjectConverter {
		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType ) {
			if ( destinationType == typeof( string ) && value is ivFPA128MPhysicalChannel ) {
				return "Channel";
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

    [TypeConverter(typeof(ivFPA128MPhysicalChannelConverter))]
    public class ivFPA128MPhysicalChannel : ivProgrammableResource, mutKernel.mutISerializable {
		protected WivFPA128MPhysicalChannel m_wrapper;

		//
		// Constructor
		//
        public ivFPA128MPhysicalChannel(WivFPA128MPhysicalChannel wrapper) {
			m_wrapper = wrapper;
		}
		/// <summary>
		/// Builds a second object around whatever right.Wrapper returns; no property values are
		/// read or copied here.
		/// </summary>
		public ivFPA128MPhysicalChannel(ivFPA128MPhysicalChannel right) {
			m_wrapper = right.Wrapper;
		}

		/**
         * @brief Get and Set methods for member variables
         */
		#region Get and Set methods for member variables

		[System.ComponentModel.Browsable( false )]
        public WivFPA128MPhysicalChannel Wrapper {
			get { return m_wrapper; }
			set { m_wrapper = value; }
		}
		public int CalibrationDigitalGain {
			get {
				return m_wrapper.CalibrationDigitalGain;
			}

			set {
				m_wrapper.CalibrationDigitalGain = value;
			}
		}
		public int CalibrationTXDelay {
			get {
				return m_wrapper.CalibrationTXDelay;
			}

			set {
				m_wrapper.CalibrationTXDelay = value;
			}
		}
		public int CalibrationRXDelay {
			get {
				return m_wrapper.CalibrationRXDelay;
			}

			set {
				m_wrapper.CalibrationRXDelay = value;
			}
		}
		public bool Disable {
			get {
				return m_wrapper.Disable;
			}

			set {
				m_wrapper.Disable = value;
			}
		}
		#endregion
		#region Serialization
		/**
         * @brief Serialization
         */
		public System.Xml.XmlNode Serialize( System.Xml.XmlNode parent, System.Xml.XmlDocument doc ) {

			// The node is built and filled with attributes before it is appended to parent; values
			// use ToString, so the bool is written as True or False.
			System.Xml.XmlNode channel_node = mutKernel.mutXMLTools.AddObjectNode( "Channel", "1",  GetType(), doc );

			mutKernel.mutXMLTools.CreateAttribute( "CalibrationDigitalGain", channel_node, doc ).Value = CalibrationDigitalGain.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "CalibrationRXDelay", channel_node, doc ).Value = CalibrationRXDelay.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "CalibrationTXDelay", channel_node, doc ).Value = CalibrationTXDelay.ToString();
			mutKernel.mutXMLTools.CreateAttribute( "Disable", channel_node, doc ).Value = Disable.ToString();

			parent.AppendChild( channel_node );

			return channel_node;
		}
		public System.Xml.XmlNode DeSerialize( System.Xml.XmlNode parent ) {

            System.Xml.XmlNode channel_node = parent;
			// Passes null as the parent and seeds the reference argument with parent itself,
			// whereas the focusing and scan classes pass parent and seed with null.
			int ret = mutKernel.mutXMLTools.VerifyNode( (System.Xml.XmlNode)null, "Channel", ref channel_node );

			if ( ret == 1 ) {
				AssignMembers( channel_node );
			}

			// Whatever VerifyNode left in channel_node is returned even when ret is not 1, and in
			// that case no property was changed.
			return channel_node;
		}

        /**
        * @brief Assign Channel Parameter Setting
        */
		protected void AssignMembers( System.Xml.XmlNode parent ) {
            bool bool_value = false;
            int int_value = 0;

			// A missing attribute or a value that fails to parse leaves that wrapper property as
			// it was; bool.TryParse ignores case, so the True and False written by Serialize read
			// back.
			System.Xml.XmlAttribute a = parent.Attributes["CalibrationDigitalGain"];
			if ( a != null )
				if ( int.TryParse( a.Value, out int_value ) )
					CalibrationDigitalGain = int_value;
			a = parent.Attributes["CalibrationRXDelay"];
			if ( a != null )
				if ( int.TryParse( a.Value, out int_value ) )
					CalibrationRXDelay = int_value;
			a = parent.Attributes["CalibrationTXDelay"];
			if ( a != null )
				if ( int.TryParse( a.Value, out int_value ) )
					CalibrationTXDelay = int_value;
            a = parent.Attributes["Disable"];
            if (a != null)
                if (bool.TryParse(a.Value, out bool_value))
                    Disable = bool_value;

		}
		#endregion

	}

	
}
