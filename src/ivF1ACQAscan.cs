/*
 * Exposes an A-scan acquisition setting as six properties that read and write straight through to
 * a held WivF1.WivACQAscan, and saves or restores them as XML. Serialize builds an "ASCAN" object
 * node of version "1" with one attribute per property and appends it to the given parent.
 * DeSerialize has mutXMLTools.VerifyNode find the node and loads the attributes through
 * AssignMembers only when it reports success.
 */
using System;
using System.Xml;
using mutKernel;

namespace ivF1
{	
	public class ivF1ACQAscan :    ivProgrammableResource , mutISerializable
    {
		/// <summary>
		/// Every property below goes through this wrapper, so it has to be set before any of them
		/// is read or written.
		/// </summary>
		protected WivF1.WivACQAscan m_wrapper;
		[System.ComponentModel.Browsable(false)]
		public WivF1.WivACQAscan Wrapper
		{
			get {return m_wrapper;}
			set {m_wrapper = value;}
		}

        public ivF1ACQAscan(WivF1.WivACQAscan wrapper)
		{
			m_wrapper = wrapper;
		}

        public ivF1ACQAscan(ivF1ACQAscan right)
		{
			m_wrapper = right.Wrapper;
		}


		public bool	 Enable
		{
			get {return m_wrapper.Enable;}
			set {m_wrapper.Enable = value;}
		}

		public uint	 Start
		{
			get {return m_wrapper.Start;}
			set {m_wrapper.Start = value;}
		}
	
		public uint	 End
		{
			get {return m_wrapper.End;}
			set {m_wrapper.End = value;}
		}

		public uint	 Preescaler
		{
			get {return m_wrapper.Preescaler;}
			set {m_wrapper.Preescaler = value;}
		}

		public bool	 CompressionOn
		{
			get {return m_wrapper.CompressionOn;}
			set {m_wrapper.CompressionOn = value;}
		}

		public bool	 Mode8BitsOn
		{
			get {return m_wrapper.Mode8BitsOn;}
			set {m_wrapper.Mode8BitsOn = value;}
		}
		

        #region mutISerializable Members

        /// <summary>
        /// Values are written with ToString, so booleans come out as "True" or "False", which
        /// bool.TryParse in AssignMembers accepts when reading them back.
        /// </summary>
        public XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {
			XmlNode		 node = mutXMLTools.AddObjectNode("ASCAN","1", GetType(),doc);
			// Write the contents
				mutXMLTools.CreateAttribute("Enable",node,doc).Value = Enable.ToString();			
                mutXMLTools.CreateAttribute("Start",node,doc).Value = Start.ToString();			
				mutXMLTools.CreateAttribute("End",node,doc).Value = End.ToString();			
				mutXMLTools.CreateAttribute("Preescaler",node,doc).Value = Preescaler.ToString();			
				mutXMLTools.CreateAttribute("CompressionOn",node,doc).Value = CompressionOn.ToString();			
				mutXMLTools.CreateAttribute("Mode8BitsOn",node,doc).Value = Mode8BitsOn.ToString();			
			parent.AppendChild(node);
			return node;
        }

        public XmlNode DeSerialize(System.Xml.XmlNode parent)
        {
			XmlNode		 node = null;
            // The node handed back by VerifyNode is used only when it returns 1. Otherwise no
            // property changes, and whatever VerifyNode left in node (null if it left it
            // untouched) is returned.
            int ret = mutKernel.mutXMLTools.VerifyNode(parent,"ASCAN",ref node);
			if (ret==1)
			{
				AssignMembers(node);
			}
			return node;
        }
		/// <summary>
		/// Each attribute is optional and loaded on its own: a missing one, or one that fails to
		/// parse, leaves that property as it was. For example, Start="-1" fails UInt32.TryParse, so
		/// Start keeps its value while End and the others still load.
		/// </summary>
		protected void AssignMembers(XmlNode parent)
		{
			bool	bbool=false;
            UInt32  uint32dato=0;
			XmlAttribute att = parent.Attributes["Enable"];
			if (att != null)
			{
				if(bool.TryParse(att.Value, out bbool))
				{
					Enable = bbool;
				}
			}
			
            att = parent.Attributes["Start"];
			if (att != null)
			{
				if(UInt32.TryParse(att.Value, out uint32dato))
				{
					Start = uint32dato;
				}
			}
						
			att = parent.Attributes["End"];
			if (att != null)
			{
				if(UInt32.TryParse(att.Value, out uint32dato))
				{
					End = uint32dato;
				}
			}
			att = parent.Attributes["Preescaler"];
			if (att != null)
			{
				if(UInt32.TryParse(att.Value, out uint32dato))
				{
					Preescaler = uint32dato;
				}
			}
            att = parent.Attributes["CompressionOn"];
			if (att != null)
			{
				if(bool.TryParse(att.Value, out bbool))
				{
					CompressionOn = bbool;
				}
			}
			att = parent.Attributes["Mode8BitsOn"];
			if (att != null)
			{
				if(bool.TryParse(att.Value, out bbool))
				{
					Mode8BitsOn = bbool;
				}
			}			
		}
        #endregion
    }
}
