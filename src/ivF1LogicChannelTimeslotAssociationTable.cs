/*
 * Assigns logical channels to numbered timeslots and checks whether an assignment breaks the
 * sharing rules for reception and emission modules. The table keeps one item per logical channel,
 * and the number of timeslots always equals the number of channels. The auto-association methods
 * place channels through the nested helper, which accepts or rejects each channel. Validate
 * rebuilds the helpers from the timeslots already stored on the items, adds channels without any
 * check, and collects one text report. Removing a condition from the condition manager resets
 * every channel to a serial layout, and the table can be cloned and written to or read from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ivF1.ActiveChannelCondition.Interfaces;
using mutKernel;
using System.Xml;

namespace ivF1
{
    public class ivF1LogicChannelTimeslotAssociationTable : ICloneable, mutISerializable
    {
        /// <summary>
        /// Holds one item per logical channel. It stays null after the parameterless constructor
        /// until DeSerialize fills it, and its count sets the number of timeslots.
        /// </summary>
        private List<ivF1LogicChannelTimeslotAssociationTableItem> m_channels;
        private IivF1LogicChannelProvider m_channelProvider;
        private IivF1ActiveChannelConditionManager m_activeChannelConditionManager;

        public IivF1LogicChannelProvider ChannelProvider
        {
            get { return m_channelProvider; }
            // The new provider is pushed to every existing item so the items and the table stay in
            // step.
            set
            {
                if (m_channels != null)
                    foreach (var channel in m_channels)
                    {
                        channel.ChannelProvider = value;
                    }

                m_channelProvider = value;
            }
        }

        public IivF1ActiveChannelConditionManager ActiveChannelConditionManager
        {
            get { return m_activeChannelConditionManager; }
            // The handler moves from the old manager to the new one, so a manager that is replaced
            // no longer resets this table's channels.
            set
            {
                if (m_activeChannelConditionManager != null)
                    m_activeChannelConditionManager.ConditionRemoved -= OnConditionRemoved;

                if (m_channels != null)
                    foreach (var channel in m_channels)
                    {
                        channel.ActiveChannelConditionManager = value;
                    }

                m_activeChannelConditionManager = value;

                if (m_activeChannelConditionManager != null)
                    m_activeChannelConditionManager.ConditionRemoved += OnConditionRemoved;
            }
        }

        /// <summary>
        /// Once a condition is removed, channels can no longer rely on conditions to share a
        /// module, so every channel is cleared back to one per timeslot.
        /// </summary>
        private void OnConditionRemoved(IivF1ActiveChannelCondition condition)
        {
            SetChannelsToSerial();
        }

        /// <summary>
        /// Returns a new list each time, so adding or removing entries does not change the table.
        /// The items are the same references, so changes to an item do.
        /// </summary>
        public List<ivF1LogicChannelTimeslotAssociationTableItem> Channels
        {
            get { return new List<ivF1LogicChannelTimeslotAssociationTableItem>(m_channels); }
        }

        public ivF1LogicChannelTimeslotAssociationTable()
        {            
        }

        public ivF1LogicChannelTimeslotAssociationTable(IivF1LogicChannelProvider provider)
            : this(provider, null)
        {
        }

        /// <summary>
        /// The provider must not be null, because its channel list is copied right away. The
        /// manager may be null, and then no handler is subscribed.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTable(IivF1LogicChannelProvider provider, IivF1ActiveChannelConditionManager activeChannelConditionManager)
        {
            m_channelProvider = provider;
            m_activeChannelConditionManager = activeChannelConditionManager;
            if (m_activeChannelConditionManager != null)
            {
                m_activeChannelConditionManager.ConditionRemoved += OnConditionRemoved;
            }
            m_channels = new List<ivF1LogicChannelTimeslotAssociationTableItem>(provider.GetLogicalChannelList());
        }

        /// <summary>
        /// Channel i goes to timeslot i+1; for example, three channels land in timeslots 1, 2 and
        /// 3. The result of TryAddChannel is ignored because each helper starts empty and accepts
        /// its first channel.
        /// </summary>
        public void AutoAssociateSerialMode()
        {
            if (m_channels == null || m_channels.Count == 0)
                return;

            ivF1TimeslotHelper[] timeslots = GetTimeslots();

            for (int i = 0; i < timeslots.Length; i++)
            {
                timeslots[i].TryAddChannel(m_channels[i], false);
                m_channels[i].TxOn = true;
            }
        }

        /// <summary>
        /// Each channel goes, in list order, to the lowest-numbered timeslot that accepts it. For
        /// example, A(Rx m1, Tx t1), B(Rx m2, Tx t2) and C(Rx m1, Tx t3) give A and B timeslot 1
        /// and C timeslot 2. With DDR, AdjustTxOn sets TxOn, so it is not forced on here.
        /// </summary>
        public void AutoAssociateParallelMode(bool useDDR)
        {
            if (m_channels == null || m_channels.Count == 0)
                return;

            ivF1TimeslotHelper[] timeslots = GetTimeslots();
            foreach (var channel in m_channels)
            {
                AssociateChannelToTimeslot(timeslots, channel, useDDR);
                if (!useDDR)
                    channel.TxOn = true;
            }
        }

        /// <summary>
        /// Tries the timeslots in order and stops at the first one that accepts. It throws
        /// ArgumentException when none accepts the channel.
        /// </summary>
        private static void AssociateChannelToTimeslot(ivF1TimeslotHelper[] timeslotsList,
                                                       ivF1LogicChannelTimeslotAssociationTableItem channel,
                                                       bool useDDR)
        {
            foreach (var timeslot in timeslotsList)
            {
                if (timeslot.TryAddChannel(channel, useDDR))
                    return;
            }

            throw new ArgumentException("Timeslot list wrong");
        }

        /// <summary>
        /// Yields the 1-based numbers 1 through the channel count.
        /// </summary>
        public IEnumerable<int> GetTimeslotsIndexes()
        {
            for (int i = 1; i <= GetMaxNumberOfTimeslots(); i++)
            {
                yield return i;
            }
        }

        /// <summary>
        /// Returns an empty string when no timeslot has a failure. Otherwise it returns one block
        /// per failing timeslot. Each channel's Timeslot must lie in 1..channel count, or the array
        /// index throws.
        /// </summary>
        public string Validate()
        {
            ivF1TimeslotHelper[] timeslots = GetTimeslots();

            foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in m_channels)
            {
                // ForceAddChannel skips the restriction checks so that an invalid layout still
                // gets reported rather than rearranged.
                timeslots[channel.Timeslot - 1].ForceAddChannel(channel);
            }

            var sb = new StringBuilder();
            foreach (ivF1TimeslotHelper timeslot in timeslots)
            {
                sb.Append(timeslot.GetRestrictionFails());
            }
            return sb.ToString();
        }

        #region Private Methods
        /// <summary>
        /// Helper i holds timeslot number i+1, which matches the 1-based Timeslot values stored on
        /// the items.
        /// </summary>
        private ivF1TimeslotHelper[] GetTimeslots()
        {
            var timeslots = new ivF1TimeslotHelper[GetMaxNumberOfTimeslots()];
            for (int i = 0; i < timeslots.Length; i++)
            {
                timeslots[i] = new ivF1TimeslotHelper(i + 1);
            }

            return timeslots;
        }

        private int GetMaxNumberOfTimeslots()
        {
            return m_channels.Count;
        }

        /// <summary>
        /// Collects the channels of one timeslot and checks whether a channel may join them, and it
        /// reports broken rules for the channels already placed.
        /// </summary>
        class ivF1TimeslotHelper
        {
            private List<ivF1LogicChannelTimeslotAssociationTableItem> m_channels;

            public int Index { get; private set; }

            public ivF1TimeslotHelper(int index)
            {
                m_channels = new List<ivF1LogicChannelTimeslotAssociationTableItem>();
                Index = index;
            }

            /// <summary>
            /// The Rx check runs before the Tx check, and the channel's Timeslot only changes when
            /// both pass. A rejected channel keeps its old value.
            /// </summary>
            public bool TryAddChannel(ivF1LogicChannelTimeslotAssociationTableItem channel, bool useDDR)
            {
                if (!CheckNewChannelRxRestrictions(channel))
                    return false;

                if (!CheckNewChannelTxRestrictions(channel, useDDR))
                    return false;

                m_channels.Add(channel);
                channel.Timeslot = Index;

                if (useDDR)
                    AdjustTxOn(channel);

                return true;
            }

            /// <summary>
            /// Clears TxOn on every channel in this timeslot with the same ChannelTx, then turns it
            /// on for exactly one. It prefers the channel whose Rx and Tx modules match, and
            /// otherwise the newly added channel.
            /// </summary>
            private void AdjustTxOn(ivF1LogicChannelTimeslotAssociationTableItem channel)
            {
                foreach (ivF1LogicChannelTimeslotAssociationTableItem ch in m_channels.Where(
                    ch => ch.Timeslot == channel.Timeslot && ch.ChannelTx == channel.ChannelTx))
                {
                    ch.TxOn = false;
                }

                // The Rx check allows only one channel per Rx module in a timeslot, and channels
                // that share ChannelTx share the Tx module. So at most one channel matches, and
                // SingleOrDefault does not throw.
                ivF1LogicChannelTimeslotAssociationTableItem hasTxSameModuleRx = m_channels.SingleOrDefault(
                    ch => ch.Timeslot == channel.Timeslot && ch.ChannelTx == channel.ChannelTx && ch.GetChannelRxMac() == ch.GetChannelTxMac());

                if (hasTxSameModuleRx != null)
                {
                    hasTxSameModuleRx.TxOn = true;
                }
                else
                {
                    channel.TxOn = true;
                }
            }

            /// <summary>
            /// Two channels with the same Tx module are allowed together only under DDR, and only
            /// when they also have the same ChannelTx.
            /// </summary>
            private bool CheckNewChannelTxRestrictions(ivF1LogicChannelTimeslotAssociationTableItem channel, bool ddr)
            {
                foreach (ivF1LogicChannelTimeslotAssociationTableItem ch in m_channels)
                {
                    if (ch.GetChannelTxMac() == channel.GetChannelTxMac())
                        if (ddr && ch.ChannelTx == channel.ChannelTx)
                            continue;
                        else
                            return false;
                }

                return true;
            }

            /// <summary>
            /// No two channels in one timeslot may share an Rx module during auto-association.
            /// Conditions are not considered here.
            /// </summary>
            private bool CheckNewChannelRxRestrictions(ivF1LogicChannelTimeslotAssociationTableItem channel)
            {
                foreach (ivF1LogicChannelTimeslotAssociationTableItem ch in m_channels)
                {
                    if (ch.GetChannelRxMac() == channel.GetChannelRxMac())
                        return false;
                }

                return true;
            }

            public void ForceAddChannel(ivF1LogicChannelTimeslotAssociationTableItem channel)
            {
                m_channels.Add(channel);
            }

            /// <summary>
            /// Runs the four checks in a fixed order and adds the "- Timeslot N:" header only when
            /// something failed. Each check reports at most its first failure.
            /// </summary>
            public string GetRestrictionFails()
            {
                string restrictionFails = string.Empty;

                restrictionFails += GetRxRestrictionFails();
                restrictionFails += GetTxRestrictionFails();
                restrictionFails += GetTxOnRestrictionFails();
                restrictionFails += GetActiveChannelConditionsRestrictionFalis();

                if (string.IsNullOrEmpty(restrictionFails))
                    return restrictionFails;

                return string.Format("- Timeslot {0}:{1}", Index, restrictionFails);
            }

            private string GetActiveChannelConditionsRestrictionFalis()
            {
                return string.Empty;
            }

            /// <summary>
            /// Within each group of channels sharing a Tx module, at least one channel must have
            /// TxOn. A channel whose Rx and Tx modules are the same must itself have TxOn.
            /// </summary>
            private string GetTxOnRestrictionFails()
            {
                IEnumerable<IGrouping<uint, ivF1LogicChannelTimeslotAssociationTableItem>> sameTxMacs =
                    m_channels.GroupBy(p => p.GetChannelTxMac()).Select(set => set);

                foreach (var channelGroup in sameTxMacs)
                {
                    if (!channelGroup.Any(ch => ch.TxOn))
                        return
                            string.Format("\n     · There is no channel with active emission for module {0}",
                                          channelGroup.First().GetChannelTxModuleName());

                    var channelSharingModules = channelGroup.FirstOrDefault(ch => ch.GetChannelRxMac() == ch.GetChannelTxMac());

                    if (channelSharingModules != null && !channelSharingModules.TxOn)
                    {
                        return
                            string.Format(
                                "\n     · The channel {0} has the same module for Tx and Rx. TxOn must be checked",
                                channelSharingModules.LogicChannelName);
                    } 
                }

                return string.Empty;
            }

            /// <summary>
            /// Each channel's group includes the channel itself, so Any is always true. Zero or one
            /// emitting channel passes. With two or more emitting channels, the channels in the
            /// group that have a condition need different names and pairwise disjoint conditions.
            /// If none has a condition, the check fails.
            /// </summary>
            private string GetTxRestrictionFails()
            {
                foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in m_channels)
                {
                    IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> sameTxMacs =
                        m_channels.Where(ch => ch.GetChannelTxMac() == channel.GetChannelTxMac());

                    if (sameTxMacs.Any())
                    {
                        switch (sameTxMacs.Count(ch => ch.TxOn))
                        {
                            case 0:
                                continue;
                            case 1:
                                continue;
                            default:
                                var sharingEmisionChannelsWithConditions = sameTxMacs.Where(ch => !string.IsNullOrEmpty(ch.ConditionName));
                                if (sharingEmisionChannelsWithConditions.Any())
                                {
                                    if (!EachChannelHasADifferentCondition(sharingEmisionChannelsWithConditions))
                                    {
                                        return
                                            string.Format(
                                                "\n     · Channel {0} shares emission module with other(s) channel(s) in the same timeslot, DDR cannot be applied because there are more than one of these channels with active emission, and they are associated to the same condition",
                                                channel.LogicChannelName);
                                    
                                    }

                                    if(!AllConditionsAreDisjoint(sharingEmisionChannelsWithConditions, channel.ActiveChannelConditionManager))
                                    {
                                        return
                                            string.Format(
                                                "\n     · Channel {0} shares emission module with other(s) channel(s) in the same timeslot, DDR cannot be applied because there are more than one of these channels with active emission, and they are associated to not-disjoint conditions",
                                                channel.LogicChannelName);
                                    }

                                }
                                else
                                {
                                    return
                                        string.Format(
                                            "\n     · Channel {0} shares emission module with other(s) channel(s) in the same timeslot and DDR cannot be applied because there are more than one of these channels with active emission",
                                            channel.LogicChannelName);
                                }
                                // This break leaves only the switch, so the loop goes on to check
                                // the next channel.
                                break;
                        }
                    }
                }

                return string.Empty;

            }

            /// <summary>
            /// Another channel on the same Rx module is allowed only when this channel and at least
            /// one of the others have conditions. Those conditioned channels, this one included,
            /// must then have different and pairwise disjoint conditions. Others on the module
            /// without a condition are not checked.
            /// </summary>
            private string GetRxRestrictionFails()
            {
                foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in m_channels)
                {
                    IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> sameRxMacs =
                        m_channels.Where(
                            ch => !ReferenceEquals(ch, channel) && ch.GetChannelRxMac() == channel.GetChannelRxMac());

                    if (sameRxMacs.Any())
                    {
                        var sharingReceptionChannelsWithConditions =
                            sameRxMacs.Where(
                                ch => !string.IsNullOrEmpty(ch.ConditionName))
                                      .ToArray();

                        if (sharingReceptionChannelsWithConditions.Any() && !string.IsNullOrEmpty(channel.ConditionName))
                        {
                            if (!EachChannelHasADifferentCondition(sharingReceptionChannelsWithConditions.Concat(new[] { channel })))
                            {
                                return
                                    string.Format(
                                        "\n     ·  Channel {0} shares reception module with other(s) channel(s) in the same timeslot and they are associated to the same condition",
                                        channel.LogicChannelName);
                            }
                            if (!AllConditionsAreDisjoint(sharingReceptionChannelsWithConditions.Concat(new[] { channel }),
                                                          channel.ActiveChannelConditionManager))
                            {
                                return
                                    string.Format(
                                        "\n     · Channel {0} shares reception module with other(s) channel(s) in the same timeslot and they are associated to not-disjoint conditions",
                                        channel.LogicChannelName);
                            }
                        }
                        else
                        {
                            return
                                string.Format(
                                    "\n     · Channel {0} shares reception module with other(s) channel(s) in the same timeslot",
                                    channel.LogicChannelName);
                        }
                    }
                }

                return string.Empty;
            }

            /// <summary>
            /// Looks up each condition by name through the manager and tests every ordered pair.
            /// For three conditions that means six IsDisjoint calls, so both directions are
            /// checked.
            /// </summary>
            private bool AllConditionsAreDisjoint(IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> channels, IivF1ActiveChannelConditionManager manager)
            {
                var conditions =
                    new List<IivF1ActiveChannelCondition>(
                        channels.Select(ch => manager.GetConditionByName(ch.ConditionName)));
                
                for (int i = 0; i < conditions.Count; i++)
                {
                    for (int j = 0; j < conditions.Count; j++)
                    {
                        if (i != j)
                        {
                            if (!conditions[i].IsDisjoint(conditions[j]))
                                return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Returns false at the first repeated name; for example, "A", "B", "A" fails on the
            /// third entry.
            /// </summary>
            private bool EachChannelHasADifferentCondition(IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> channels)
            {
                var conditionNames = new List<String>();

                foreach (string condition in channels.Select(ch => ch.ConditionName))
                {
                    if (conditionNames.Contains(condition))
                        return false;

                    conditionNames.Add(condition);
                }

                return true;
            }
        }
        #endregion

        /// <summary>
        /// Gives the highest timeslot number in use, not the count of distinct timeslots. Timeslots
        /// {1, 3} give 3.
        /// </summary>
        public int GetNumberOfUsedTimeslots()
        {
            return m_channels.Count == 0 ? 0 :  m_channels.Select(ch => ch.Timeslot).Max();
        }

        /// <summary>
        /// Closes gaps by shifting later timeslots down one at a time. With timeslots {1, 3, 3, 4},
        /// the gap at 2 turns them into {1, 2, 2, 3}. The next gap, at 4, has nothing above it, so
        /// RemoveNotUsedTimeslot returns false and the loop ends.
        /// </summary>
        public void RemoveAllNotUsedTimeslots()
        {
            int? timeslotIndex;
            while ((timeslotIndex = GetFirstNotUsedTimeslot()) != null)
            {
                if (!RemoveNotUsedTimeslot((int) timeslotIndex))
                    return;
            }
        }

        /// <summary>
        /// Returns a 0-based index: 0 means timeslot 1. It returns null when every timeslot from 1
        /// to the channel count is used.
        /// </summary>
        private int? GetFirstNotUsedTimeslot()
        {
            for (int i = 0; i < m_channels.Count; i++)
            {
                if (!TimeslotIsUsed(i))
                    return i;
            }

            return null;
        }

        private bool TimeslotIsUsed(int i)
        {
            foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in m_channels)
            {
                if (channel.Timeslot == i + 1)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The parameter is the 0-based index of the empty timeslot, so every channel above
        /// timeslot value+1 moves down by one. It returns false when no channel was above the gap.
        /// </summary>
        private bool RemoveNotUsedTimeslot(int value)
        {
            bool findGreater = false;
            foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in m_channels)
            {
                if (channel.Timeslot > value + 1)
                {
                    findGreater = true;
                    channel.Timeslot--;
                }
            }

            return findGreater;
        }

        /// <summary>
        /// The query is lazy, so it reflects TxOn values at the moment it is enumerated.
        /// </summary>
        public IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> GetTxOffChannels()
        {
            return m_channels.Where(ch => ch.TxOn == false);
        }

        /// <summary>
        /// Finds the emitting channel on the same Tx module in the same timeslot. It throws if
        /// there are none or more than one.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTableItem GetDDRAssociatedTxOnChannel(ivF1LogicChannelTimeslotAssociationTableItem txOffChannel)
        {
            return m_channels.Single(ch => ch.GetChannelTxMac() == txOffChannel.GetChannelTxMac() && ch.TxOn && ch.Timeslot == txOffChannel.Timeslot);
        }

        /// <summary>
        /// Clears every condition, sets TxOn and gives channels timeslots 1, 2, 3… in list order.
        /// </summary>
        private void SetChannelsToSerial()
        {
            int autoTimeslot = 1;
            foreach (var channel in m_channels)
            {
                channel.ConditionName = String.Empty;
                channel.Timeslot = autoTimeslot;
                channel.TxOn = true;
                autoTimeslot++;
            }
        }


        #region Clone

        /// <summary>
        /// The constructor reads the provider's channel list and subscribes to the manager. That
        /// list is then replaced by clones of the current items, so the clone shares the provider
        /// and manager but not the items.
        /// </summary>
        public object Clone()
        {
            ivF1LogicChannelTimeslotAssociationTable table =
                new ivF1LogicChannelTimeslotAssociationTable(m_channelProvider, m_activeChannelConditionManager);

            table.m_channels = new List<ivF1LogicChannelTimeslotAssociationTableItem>();

            foreach (ivF1LogicChannelTimeslotAssociationTableItem item in m_channels)
            {
                table.m_channels.Add(item.Clone() as ivF1LogicChannelTimeslotAssociationTableItem);
            }

            return table;
        }

        #endregion

        #region Serialization / Deserialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Writes a node with version "1", and DeSerialize reads only that version.
            XmlNode node = mutXMLTools.AddObjectNode("TimeslotAssociation", "1", GetType(), doc);
         
            foreach (ivF1LogicChannelTimeslotAssociationTableItem channel in Channels)
            {
                channel.Serialize(node, doc);
            }

            parent.AppendChild(node);

            return node;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            // For any version other than 1, the channel list is left unchanged and the node is
            // still returned.
            int version = mutXMLTools.VerifyNode(parent, "TimeslotAssociation", ref node);

            if (version == 1)
                AssignMembers(node);

            return node;
        }

        /// <summary>
        /// Replaces the whole list. No provider or condition manager is given to the new items
        /// here, because the property setters are what pass them to each item.
        /// </summary>
        private void AssignMembers(XmlNode node)
        {
            m_channels = new List<ivF1LogicChannelTimeslotAssociationTableItem>();

            foreach (XmlNode subNode in node.ChildNodes)
            {
                m_channels.Add(mutXMLTools.CreateObjectFromNode(subNode) as ivF1LogicChannelTimeslotAssociationTableItem);
                // Channels.Count - 1 is the index of the item just added. Each Channels call
                // builds a new copy of the list.
                m_channels[Channels.Count - 1].DeSerialize(subNode);
            }
        }

        #endregion
    }
}
