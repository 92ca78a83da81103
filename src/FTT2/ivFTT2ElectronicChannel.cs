/*
 * Holds the settings of one FTT2 physical channel, identified by its owner MAC and channel index.
 * ProgramHighLevel writes the filter frequency and then the preamplifier supply flag through the
 * driver API, each with a 5000 timeout, and logs any failure. Serialize and DeSerialize store
 * these settings as attributes of an XML node. After loading, the saved supply flag is kept only
 * in LoadedRxProbePreamplifierSupplyOn and the live flag is forced off, so the next programming
 * turns the supply off.
 */
using F1;
using mutKernel;
using System.Xml;
using WivF1;
using ivF1.DriverApi.Implementations;

namespace ivF1.FTT2
{
    public class ivFTT2ElectronicChannel : ivF1HighLevelProgrammable, ivProgrammableResource, mutISerializable
    {
        public readonly static string NodeName = "FTT2PhysicalChannel";
        public WF1_FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY HighPassAnalogFilterFrequency { get; set; }
        public bool RxProbePreamplifierSupplyOn { get; set; }
        public bool LoadedRxProbePreamplifierSupplyOn { get; set; }
        /// <summary>
        /// Both identifiers are set only by the constructor and are sent with every driver command.
        /// </summary>
        public uint ChannelIndex { get; private set; }
        public uint OwnerMac { get; private set; }
      
        public ivFTT2ElectronicChannel(uint ownerMac, uint channelIndex)
        {
            OwnerMac = ownerMac;
            ChannelIndex = channelIndex;
        }

        public void InitializeDefaultValues()
        {
            // LoadedRxProbePreamplifierSupplyOn is left unchanged here.
            HighPassAnalogFilterFrequency = WF1_FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY.WF1_FTT2_HPAF_0_HZ;
            RxProbePreamplifierSupplyOn = false;
        }

        public override bool ProgramHighLevel()
        {
            mutLog.Add(mutLog.MessageTypes.Debug, "Program FTT2 Physical Channel", mutLog.CategoryTypes.DRIVER_API_HIGHLEVEL);
            bool all_ok = true;
            // The driver takes the value by ref as a uint, so the enum is sent as its number.
            uint value = (uint)HighPassAnalogFilterFrequency;
            // The result is ANDed into all_ok, so the supply command below is still sent even if
            // this one fails.
            all_ok &= DRVF1_ERROR_T.DRVF1_ERROR_NONE == m_driver_api.SendUInt32Command(
                DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_W,
                DRVF1_COMMAND_T.DRVF1_COMMAND_FTT2M_HIGH_PASS_ANALOG_FILTER_FREQUENCY,
                OwnerMac,
                ChannelIndex,
                ref value,
                5000u);
            if (all_ok == false)
                mutLog.Add(mutLog.MessageTypes.Error, "Error Programming FTT2M_HIGH_PASS_ANALOG_FILTER_FREQUENCY", mutLog.CategoryTypes.DRIVER_API_HIGHLEVEL);
            bool rxSupply = RxProbePreamplifierSupplyOn;
            all_ok &= DRVF1_ERROR_T.DRVF1_ERROR_NONE == m_driver_api.SendBoolCommand(
                DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_W,
                DRVF1_COMMAND_T.DRVF1_COMMAND_FTT2M_RX_PROBE_PREAMPLIFIER_SUPPLY_ON,
                OwnerMac,
                ChannelIndex,
                ref rxSupply,
                5000u);
            // Because all_ok carries over, this message also appears when only the filter command
            // failed.
            if (all_ok == false)
                mutLog.Add(mutLog.MessageTypes.Error, "Error Programming FTT2M_RX_PROBE_PREAMPLIFIER_SUPPLY_ON", mutLog.CategoryTypes.DRIVER_API_HIGHLEVEL);
            // Logged once whenever either command failed.
            if (all_ok == false)
                mutLog.Add(mutLog.MessageTypes.Error, "Error Programming FTT2 Ohysical channel", mutLog.CategoryTypes.DRIVER_API_HIGHLEVEL);

            return all_ok;
        }

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode settingsNode = mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);
            // The enum is written as its integer, which AssignMembers reads back with
            // int.TryParse.
            mutXMLTools.CreateAttribute("HighPassAnalogFilterFrequency", settingsNode, doc).Value = ((int)HighPassAnalogFilterFrequency).ToString();
            mutXMLTools.CreateAttribute("RxProbePreamplifierSupplyOn", settingsNode, doc).Value = RxProbePreamplifierSupplyOn.ToString();
            parent.AppendChild(settingsNode);
            return settingsNode;
        }

        public XmlNode DeSerialize(XmlNode node)
        {
            // The node is passed by ref and may be replaced, and the members are assigned only
            // when VerifyNode returns 1; otherwise they keep their current values.
            int returnVal = mutXMLTools.VerifyNode(null, NodeName, ref node);
            if (returnVal == 1)
                AssignMembers(node);
            return node;
        }

        private void AssignMembers(XmlNode node)
        {
            int intVal;
            bool boolVal;

            // A missing or unparsable attribute leaves the current value, and any parsed integer
            // is cast even if no enum member has that number.
            XmlAttribute att = node.Attributes["HighPassAnalogFilterFrequency"];
            if (att != null)
            {
                if (int.TryParse(att.Value, out intVal) == true)
                    HighPassAnalogFilterFrequency = (WF1_FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY)intVal;
            }

            att = node.Attributes["RxProbePreamplifierSupplyOn"];
            if (att != null)
            {
                // bool.TryParse accepts the "True" and "False" text written by Serialize.
                if (bool.TryParse(att.Value, out boolVal) == true)
                    LoadedRxProbePreamplifierSupplyOn = boolVal;
            }
            RxProbePreamplifierSupplyOn = false; //always after a deserialize the rx power supply is turned off
        }
    }
}
