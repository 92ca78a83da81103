/*
 * Holds one row of a table that associates a logical channel with its TX and RX physical channels,
 * a timeslot, a transmit-on flag and an optional condition name. Timeslot, TxOn, ConditionName and
 * ActiveChannelConditionManager raise PropertyChanged when set, while the logical channel index,
 * name and TX/RX channel setters discard their value, so those fields change only through a
 * constructor or DeSerialize. The constructors chain down to one that checks a non-empty condition
 * name against the condition manager before storing anything. The channel provider resolves MAC
 * values and module names for the physical channels, and the item serializes to and from a
 * LogicChannel XML node.
 */
using mutKernel;
using ivF1.ActiveChannelCondition.Interfaces;
using ivF1.Settings__Time_Slots.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;

namespace ivF1
{
    public class ivF1LogicChannelTimeslotAssociationTableItem : INotifyPropertyChanged, mutISerializable, ICloneable
    {
        /// <summary>
        /// Shared, not owned: Clone hands the same provider to the copy, and the getters below fall
        /// back to 0 or "" when it is null.
        /// </summary>
        private IivF1LogicChannelProvider m_channel_provider;
        private string m_logic_channel_name;

        private int m_logic_channel;
        
        private int m_channelTx;
        private int m_channelRx;

        private int m_timeslot;

        private bool m_txOn;

        private string m_condition_name;

        private IivF1ActiveChannelConditionManager m_activeChannelConditionManager;

        public string LogicChannelName
        {
            get
            {
                return m_logic_channel_name;
            }
            set
            {

            }
        }

        public int LogicChannel
        {
            get
            {
                return m_logic_channel;
            }
            set
            {

            }
        }

        public int ChannelTx
        {
            get
            {
                return m_channelTx;
            }
            set
            {


            }
        }

        public int ChannelRx
        {
            get
            {
                return m_channelRx;
            }
            set
            {
                


            }
        }

        public int Timeslot
        {
            get
            {
                return m_timeslot;
            }
            set
            {
                m_timeslot = value;
                NotifyPropertyChanged("Timeslot");
            }
        }

        public bool TxOn
        {
            get
            {
                return m_txOn;
            }
            set
            {
                m_txOn = value;
                NotifyPropertyChanged("TxOn");
            }
        }

        public string ConditionName
        {
            get
            {
                return m_condition_name;
            }
            set
            {
                m_condition_name = value;
                NotifyPropertyChanged("ConditionName");
            }
        }

        public IivF1LogicChannelProvider ChannelProvider
        {
            get { return m_channel_provider; }
            set { m_channel_provider = value; }
        }

        public IivF1ActiveChannelConditionManager ActiveChannelConditionManager
        {
            get { return m_activeChannelConditionManager; }
            set {
                    m_activeChannelConditionManager = value;
                    NotifyPropertyChanged("IivF1ActiveChannelConditionManager");
                }
        }

        /// <summary>
        /// Leaves the provider and condition manager null, so the MAC getters return 0, the
        /// module-name getters return "" and Clone takes the memberwise path.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTableItem()
        {
        }

        /// <summary>
        /// Defaults to logical channel 0, no name and physical channels 0 for TX and RX, and
        /// through the next overload to timeslot 0 and TxOn true.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTableItem(IivF1LogicChannelProvider channelProvider)
            : this(channelProvider, 0, null, 0, 0)
        {
        }

        /// <summary>
        /// The timeslot defaults to the logical channel index: (p, 3, "A", 5, 6) gives timeslot 3
        /// with TxOn true and no condition.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTableItem(IivF1LogicChannelProvider channelProvider, int logicChannel, String logicChannelName, int channelTx, int channelRx)
            : this(channelProvider, logicChannel, logicChannelName, channelTx, channelRx, logicChannel, true)
        {
        }

        public ivF1LogicChannelTimeslotAssociationTableItem(IivF1LogicChannelProvider channelProvider, int logicChannel, String logicChannelName, int channelTx, int channelRx, int timeslot, bool txOn)
            : this(channelProvider, logicChannel, logicChannelName, channelTx, channelRx, timeslot, txOn, null, null)
        {
        }

        public ivF1LogicChannelTimeslotAssociationTableItem(IivF1LogicChannelProvider channelProvider, int logicChannel, String logicChannelName, int channelTx, int channelRx, int timeslot, bool txOn, IivF1ActiveChannelConditionManager activeChannelConditionManager, String conditionName)
        {
            // Checked before anything is stored, as is the condition below, so a failing argument
            // leaves no fields set.
            if (channelProvider == null) throw new ArgumentNullException("channelProvider");

            CheckLogicalSignalConstraints(activeChannelConditionManager, conditionName);

            m_channel_provider = channelProvider;
            m_activeChannelConditionManager = activeChannelConditionManager;
            m_logic_channel = logicChannel;
            m_logic_channel_name = logicChannelName;
            m_channelTx = channelTx;
            m_channelRx = channelRx;
            m_timeslot = timeslot;
            m_txOn = txOn;
            m_condition_name = conditionName;
        }

        private void CheckLogicalSignalConstraints(IivF1ActiveChannelConditionManager conditionManager, string conditionName)
        {
            // A null or empty name skips the check entirely, so the manager may then be null.
            if(!string.IsNullOrEmpty(conditionName))
            {
                if (conditionManager == null) throw new ArgumentNullException("conditionManager");

                // string.Equals here is ordinal and case-sensitive, so "Cond" does not match a
                // condition named "cond".
                IEnumerable<IivF1ActiveChannelCondition> conditionQuery = conditionManager.GetConditions().Where(condition => string.Equals(condition.Name, conditionName));

                if(!conditionQuery.Any())
                {
                    // Raised when the name is non-empty but no condition the manager returns
                    // carries it.
                    throw new ivF1ConditionAssociatedException(conditionName);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Both MAC getters return 0 when no provider is set; otherwise the provider maps the
        /// stored physical channel number.
        /// </summary>
        public uint GetChannelRxMac() 
        {
            if(m_channel_provider != null)
                return m_channel_provider.GetMacOfPhysicalChannel(m_channelRx);

            return 0;
        }

        public uint GetChannelTxMac() 
        {
            if(m_channel_provider != null)
                return m_channel_provider.GetMacOfPhysicalChannel(m_channelTx);

            return 0;
        }

        /// <summary>
        /// Module-name counterpart of the MAC getters, returning an empty string without a
        /// provider.
        /// </summary>
        public string GetChannelRxModuleName() 
        {
            if (m_channel_provider != null)
                return m_channel_provider.GetModuleNameOfPhysicalChannel(m_channelRx);

            return "";
        }

        public string GetChannelTxModuleName() 
        {
            if (m_channel_provider != null)
                return m_channel_provider.GetModuleNameOfPhysicalChannel(m_channelTx);
                    
            return "";
        }

        /// <summary>
        /// Create a clone of this object, i.e another instance with the same values.
        /// </summary>
        /// <returns>Cloned object</returns>
        public object Clone()
        {
            // The provider and condition manager are shared with the clone, not copied. When both
            // are set, passing them through the full constructor re-checks the condition against
            // the manager as it is now, so the clone can throw if that condition has since been removed.
            if (m_channel_provider == null || m_activeChannelConditionManager == null)
            {
                // MemberwiseClone copies the event field too, so it is cleared to keep the
                // original's subscribers from being notified of changes to the copy. This path
                // also skips the condition check.
                ivF1LogicChannelTimeslotAssociationTableItem copy = (ivF1LogicChannelTimeslotAssociationTableItem)this.MemberwiseClone();
                copy.PropertyChanged = null;
                return copy;
            }
            return new ivF1LogicChannelTimeslotAssociationTableItem(this.m_channel_provider,
                this.m_logic_channel,
                this.m_logic_channel_name,
                this.m_channelTx,
                this.m_channelRx,
                this.m_timeslot,
                this.TxOn,
                this.m_activeChannelConditionManager,
                this.m_condition_name);
        }

        /// <summary>
        /// Serialize the object via XML
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The node name must match the "LogicChannel" that DeSerialize verifies, and each
            // attribute name below must match what AssignMembers reads.
            XmlNode thisNode = mutXMLTools.AddObjectNode("LogicChannel", "1", this.GetType(), doc);


            // The LogicChannel property is written under the attribute name LogicChannelIndex.
            mutXMLTools.CreateAttribute("LogicChannelIndex", thisNode, doc).Value = this.LogicChannel.ToString();
            mutXMLTools.CreateAttribute("LogicChannelName", thisNode, doc).Value = this.LogicChannelName;
            mutXMLTools.CreateAttribute("ChannelTx", thisNode, doc).Value = this.ChannelTx.ToString();
            mutXMLTools.CreateAttribute("ChannelRx", thisNode, doc).Value = this.ChannelRx.ToString();
            mutXMLTools.CreateAttribute("Timeslot", thisNode, doc).Value = this.Timeslot.ToString();
            mutXMLTools.CreateAttribute("TxOn", thisNode, doc).Value = this.TxOn.ToString();
            mutXMLTools.CreateAttribute("ConditionName", thisNode, doc).Value = m_condition_name;

            // The node is appended to parent here and also returned, so the caller receives a node
            // that is already attached.
            parent.AppendChild(thisNode);

            return thisNode;
        }

        /// <summary>
        /// Deserialize the object via XML
        /// </summary>
        public XmlNode DeSerialize(XmlNode node)
        {
            // node goes by reference and may be replaced by VerifyNode; members are assigned only
            // when it returns 1, and the node it leaves is returned either way.
            int ret = mutXMLTools.VerifyNode(null, "LogicChannel", ref node);

            if (ret == 1) AssignMembers(node);

            return node;
        }

        /// <summary>
        /// Writes fields directly, bypassing the setters, so no PropertyChanged is raised, the
        /// discarding setters are sidestepped and the condition name is not checked against any
        /// manager; the provider and manager are not restored.
        /// </summary>
        protected void AssignMembers(XmlNode node)
        {
            XmlAttribute att;

            att = node.Attributes["LogicChannelIndex"];
            mutXMLTools.AttributeToInt(att, ref m_logic_channel);

            att = node.Attributes["LogicChannelName"];
            mutXMLTools.AttributeToString(att, ref m_logic_channel_name);

            att = node.Attributes["ChannelTx"];
            mutXMLTools.AttributeToInt(att, ref m_channelTx);

            att = node.Attributes["ChannelRx"];
            mutXMLTools.AttributeToInt(att, ref m_channelRx);

            att = node.Attributes["Timeslot"];
            mutXMLTools.AttributeToInt(att, ref m_timeslot);

            att = node.Attributes["TxOn"];
            mutXMLTools.AttributeToBool(att, ref m_txOn);

            att = node.Attributes["ConditionName"];
            // A missing ConditionName attribute leaves the current condition name untouched.
            if(att != null)
                m_condition_name = att.Value;
        }
    }
}
