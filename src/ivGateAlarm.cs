/*
 * Exposes a gate alarm's settings as grouped property-grid properties and saves or restores them
 * as XML. Every property reads and writes straight through the held wrapper, so this class keeps
 * no settings of its own. Serialize writes each property as a string attribute of one GateAlarm
 * node. DeSerialize checks a node and passes it to AssignMembers, which parses the same attribute
 * names back, so renaming an attribute on one side needs the same change on the other.
 */
using System;
using System.Xml;
using System.ComponentModel;

using mutKernel;

namespace ivF1
{
	// This class encapulate the gate Alarm control
	//========================================
	[TypeConverter(typeof(ivGateAlarmConverter))]
	public class ivGateAlarm :  ivProgrammableResource, mutISerializable
	{
		// Members
		//=========

		protected WivF1.WivGateAlarm m_wrapper;

		// Object Management
		//===================
		[Browsable (false)]
		public WivF1.WivGateAlarm Wrapper
		{
			// Hidden from property grids by Browsable(false); setting it makes every property
			// below act on the new object.
			get { return m_wrapper; }
			set { m_wrapper = value; }
		}

		public ivGateAlarm(WivF1.WivGateAlarm wrapper)
		{
			m_wrapper = wrapper;
		}

		/// <summary>
		/// Takes the other instance's Wrapper instead of reading its properties one by one, so both
		/// instances start on the same wrapper value.
		/// </summary>
		public ivGateAlarm(ivGateAlarm right)
		{
			m_wrapper = right.Wrapper;
		}

		// Properties
		//===========
		[Browsable (true), Category("Gate Alarm"), DisplayName("Alarm enable")]
		public bool Enable
		{
			get { return m_wrapper.Enable;			}
			set { m_wrapper.Enable = value;			}
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("AND Mask")]
		public UInt32 AndMask
		{
			get { return m_wrapper.AndMask; }
			set { m_wrapper.AndMask = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("OR Mask")]
		public UInt32 OrMask
		{
			get { return m_wrapper.OrMask; }
			set { m_wrapper.OrMask = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("AND Mask Mode")]
		public UInt32 AndMaskMode
		{
			get { return m_wrapper.AndMaskMode; }
			set { m_wrapper.AndMaskMode = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("OR Mask Mode")]
		public UInt32 OrMaskMode
		{
			get { return m_wrapper.OrMaskMode; }
			set { m_wrapper.OrMaskMode = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("Setting Filter On")]
		public bool  SettingFilterOn
		{
			get { return m_wrapper.SettingFilterOn; }
			set { m_wrapper.SettingFilterOn = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("Setting ID")]
		public UInt32 SettingId
		{
			get { return m_wrapper.SettingId; }
			set { m_wrapper.SettingId = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("Persistence Filter")]
		public UInt32 PersistenceFilter
		{
			get { return m_wrapper.PersistenceFilter; }
			set { m_wrapper.PersistenceFilter = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("Logical Signal")]
		public UInt32 LogicalSignal
		{
			get { return m_wrapper.LogicalSignal; }
			set { m_wrapper.LogicalSignal = value; }
		}

		[Browsable (true),Category("Gate Alarm"), DisplayName("Model Local On")]
		public bool  ModeLocalOn
		{
			get { return m_wrapper.ModeLocalOn; }
			set { m_wrapper.ModeLocalOn = value; }
		}

		public XmlNode Serialize(XmlNode parent, XmlDocument doc)
		{
			// Creates the GateAlarm node with "1" and this object's runtime type; DeSerialize
			// looks for the same GateAlarm name.
			XmlNode me = mutXMLTools.AddObjectNode("GateAlarm","1",GetType(),doc);

			// ToString writes booleans as True or False and masks as plain decimal, e.g. AndMask
			// 255 becomes "255", which the TryParse calls in AssignMembers read back.
			mutXMLTools.CreateAttribute("Enable",me,doc).Value  = Enable.ToString();
			mutXMLTools.CreateAttribute("AndMask",me,doc).Value = AndMask.ToString();
			mutXMLTools.CreateAttribute("OrMask",me,doc).Value = OrMask.ToString();
			mutXMLTools.CreateAttribute("AndMaskMode",me,doc).Value = AndMaskMode.ToString();
			mutXMLTools.CreateAttribute("OrMaskMode",me,doc).Value = OrMaskMode.ToString();
			mutXMLTools.CreateAttribute("SettingFilterOn",me,doc).Value = SettingFilterOn.ToString();
			mutXMLTools.CreateAttribute("SettingId",me,doc).Value = SettingId.ToString();
			mutXMLTools.CreateAttribute("PersistenceFilter",me,doc).Value = PersistenceFilter.ToString();
			mutXMLTools.CreateAttribute("LogicalSignal",me,doc).Value = LogicalSignal.ToString();
			mutXMLTools.CreateAttribute("ModeLocalOn",me,doc).Value = ModeLocalOn.ToString();
	
			// The node is attached to parent only after all ten attributes are set, and is
			// returned as well.
			parent.AppendChild(me);

			return me;
		}
	
		public XmlNode DeSerialize(XmlNode parent)
		{
			XmlNode XmlGateAlarm = parent;
			// VerifyNode may move XmlGateAlarm to another node through the ref argument; only a
			// result of 1 assigns members, and any other result leaves every property unchanged.
			int isMachingNode = mutXMLTools.VerifyNode(null,"GateAlarm",ref XmlGateAlarm);
		
			if (isMachingNode == 1)
			{
				AssignMembers(XmlGateAlarm);
			}

			// Returns the node as VerifyNode left it, whether or not it matched.
			return XmlGateAlarm;
		}

		// Protected Methods
		//===================
		protected void AssignMembers(XmlNode parent)
		{
			// These locals only reach a property after a successful TryParse, so their starting
			// values are never written.
			bool boolvalue = false;
			UInt32 uint32value = 0;

			// Each attribute is optional: a missing one, or one that does not parse, leaves that
			// property's current value untouched, so a partial node updates only what it names.
			XmlAttribute xmlAttribute = parent.Attributes["Enable"];
			if ((xmlAttribute != null) && bool.TryParse(xmlAttribute.Value, out boolvalue))
				Enable = boolvalue;

			xmlAttribute = parent.Attributes["AndMask"];
			// UInt32.TryParse fails on negative or too large text, e.g. "-1" or "4294967296", and
			// such a value is skipped.
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				AndMask = uint32value;

			xmlAttribute = parent.Attributes["OrMask"];
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				OrMask = uint32value;

			xmlAttribute = parent.Attributes["AndMaskMode"];
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				AndMaskMode = uint32value;

			xmlAttribute = parent.Attributes["OrMaskMode"];
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				OrMaskMode = uint32value;

			xmlAttribute = parent.Attributes["SettingFilterOn"];
			if ((xmlAttribute != null) && bool.TryParse(xmlAttribute.Value, out boolvalue))
				SettingFilterOn = boolvalue; 

			xmlAttribute = parent.Attributes["SettingId"];
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				SettingId = uint32value;

			xmlAttribute = parent.Attributes["PersistenceFilter"];
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				PersistenceFilter = uint32value;

			xmlAttribute = parent.Attributes["LogicalSignal"];
			if ((xmlAttribute != null) && UInt32.TryParse(xmlAttribute.Value, out uint32value))
				LogicalSignal = uint32value;

			xmlAttribute = parent.Attributes["ModeLocalOn"];
			if ((xmlAttribute != null) && bool.TryParse(xmlAttribute.Value, out boolvalue))
				ModeLocalOn = boolvalue; 
		}
	}
}
