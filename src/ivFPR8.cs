/*
 * Presents one FPR8 board as a module: it builds digital input, digital output and gate alarm
 * objects from the board's device wrapper, keeps per-channel probe ID slots, and forwards board
 * settings and pulse-echo flags to that wrapper. Property setters and SetPulseEchoModeOn only
 * change wrapper state, and the Program overloads are what push a setting to the board, logging
 * each failure. Every member reaches the board through m_wrapper cast to WivFPR8, so that wrapper
 * must be set before any of them is called. Serialize writes an FPR8 XML element with board
 * attributes, per-channel probe IDs and child items, and DeSerialize reads it back, requiring the
 * item counts to match the lists built by CreateConfiguration.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ivKernel;
using ivF1;
using WivF1;
using mutKernel;
using System.Collections.Generic;

namespace ivF1
{
    public class ivFPR8 : ivF1Module
    {
        //_________________________________________
        // Public Constants
        //_________________________________________
        public const double MAX_SAMPLING_FREQUENCY = 125;//MHz
        public const int MAX_SAMPLING_FREQUENCY_PRESCALER = 16;
        public const uint MIN_PULSE_WIDTH = 40;
        public const uint MAX_PULSE_WIDTH = 500;
        public const uint STEP_PULSE_WIDTH = 1; //ns
        public const uint MAX_GAIN = 80; //dB
        public const uint DEFAULT_PULSE_WIDTH = 100;  //ns
        
        protected override String NodeName
        {
            // The same string is the XML element name written by Serialize and the name VerifyNode
            // checks when reading, so changing it breaks loading of files written before the
            // change.
            get { return "FPR8"; }
        }
        
        protected override List<WF1_MODULE_TYPE> AllowedTxModules
        {
            get
            {
                return new List<WF1_MODULE_TYPE>()
                {
                    WF1_MODULE_TYPE.WF1_MODULE_FPR8,
                    WF1_MODULE_TYPE.WF1_MODULE_FPR8
                };
            }
        }

        //_________________________________________
        // Protected Members
        //_________________________________________
        protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
        /// <summary>
        /// Each list holds one entry per item the wrapper reports, in wrapper index order, because
        /// the Program overloads find an item's wrapper index by its position here.
        /// </summary>
        protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;
        protected ivElectronicList<ivGateAlarm> m_gate_alarms;
        /// <summary>
        /// These four lists hold one slot per physical input, created by CreateConfiguration with
        /// -1 for no probe ID and null for no probe; slot i belongs to channel i.
        /// </summary>
        protected List<int> m_rx_id_probes;
        protected List<int> m_tx_id_probes;
        protected List<mutProbe> m_rx_probes;
        protected List<mutProbe> m_tx_probes;

        /// <summary>
        /// The four probe properties return the live lists themselves, so a caller that writes a
        /// slot changes what Serialize later saves.
        /// </summary>
        public List<mutProbe> RXProbes
        {
            get { return m_rx_probes; }
        }

        public List<mutProbe> TXProbes
        {
            get { return m_tx_probes; }
        }

        public List<int> RXIdProbes
        {
            get { return m_rx_id_probes; }
        }

        public List<int> TXIdProbes
        {
            get { return m_tx_id_probes; }
        }

        //_____________________________________
        // Constructors/Destructor
        //_____________________________________

        /// <summary>
        /// Build a FPR8 ivF1Module from a driver ivF1Driver passed in.
        /// </summary>
        /// <param name="driver"></param>
        public ivFPR8(ivF1Driver driver)
            : base(driver)
        {
            // A new FPR8 wrapper is built on the driver's wrapper before CreateConfiguration runs,
            // because CreateConfiguration reads its item counts and items from m_wrapper.
            m_wrapper = new WivFPR8(driver.Wrapper);

            // Set up the wrapper passing in an argument the previously
            // instantiated wrapper from the driver upon which this module is to be built.
            CreateConfiguration();
        }

        public ivFPR8(WivFPR8 wrapper)
            : base(wrapper)
        {}

        public ivFPR8(ivFPR8 right)
            : base(right)
        {
            // The copy gets a fresh wrapper built on the source module's driver wrapper, and new
            // item lists built from it, so it shares no item objects with the source.
            m_wrapper = new WivFPR8(right.Driver.Wrapper);
            CreateConfiguration();
        }

        public override WivF1Module Wrapper
        {
            set
            {
                // Only a different wrapper empties the item lists, since their entries were built
                // from the old wrapper's items; assigning the same wrapper keeps them. The lists
                // are emptied, not rebuilt, so they stay empty until CreateConfiguration runs
                // again.
                if (m_wrapper != value)
                {
                    ClearDigitalInputs();
                    ClearDigitalOutputs();
                    ClearGateAlarms();
                }
                base.Wrapper = value;
            }
        }

        //_________________________________________
        // Accessors/Modifiers
        //_________________________________________
        public ivF1DigitalInput GetDigitalInput(uint index)
        {
            return m_digital_inputs[(int)index];
        }
        //-----------------------------------------
        public ivF1DigitalOutput GetDigitalOutput(uint index)
        {
            return m_digital_outputs[(int)index];
        }
        //-----------------------------------------
        public ivGateAlarm GetGateAlarm(uint index)
        {
            return m_gate_alarms[(int)index];
        }
        //-----------------------------------------
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1DigitalInput> DigitalInputs
        {
            get { return m_digital_inputs; }
            set { m_digital_inputs = value; }
        }
        //-----------------------------------------
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1DigitalOutput> DigitalOutputs
        {
            get { return m_digital_outputs; }
            set { m_digital_outputs = value; }
        }
        //-----------------------------------------
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivGateAlarm> GateAlarms
        {
            get { return m_gate_alarms; }
            set { m_gate_alarms = value; }
        }
        //-----------------------------------------
        public Boolean GlobalTXEnable
        {
            // The four board properties keep no copy of their own: they read and write the
            // wrapper, and a change reaches the board only when Program(ivFPR8) runs.
            get { return ((WivFPR8)m_wrapper).GlobalTXEnable; }
            set { ((WivFPR8)m_wrapper).GlobalTXEnable = value; }
        }
        //-----------------------------------------
        public Boolean HighVoltageOff
        {
            get { return ((WivFPR8)m_wrapper).HighVoltageOff; }
            set { ((WivFPR8)m_wrapper).HighVoltageOff = value; }
        }
        //-----------------------------------------
        public Boolean NearFieldMatchinOn
        {
            get { return ((WivFPR8)m_wrapper).NearFieldMatchinOn; }
            set { ((WivFPR8)m_wrapper).NearFieldMatchinOn = value; }
        }
        //-----------------------------------------
        public UInt32 PulserVoltage
        {
            get { return ((WivFPR8)m_wrapper).PulserVoltage; }
            set { ((WivFPR8)m_wrapper).PulserVoltage = value; }
        }

        //-----------------------------------------
        public int GetNumDigitalInputs()
        {
            // Counts the items built into the list, which can differ from the fixed 4 returned by
            // GetNumberOfDigitalInputs.
            return m_digital_inputs.Count;
        }
        //-----------------------------------------
        public int GetNumDigitalOuputs()
        {
            return m_digital_outputs.Count;
        }
        //-----------------------------------------
        public int GetNumGateAlarms()
        {
            return m_gate_alarms.Count;
        }
        //-----------------------------------------
        public uint GetMaxPhysicalInputs()
        {
            // The same physical-input count sizes the probe slots and bounds the channel loops in
            // InitializeDefaultsValues and Serialize.
            return ((WivFPR8)m_wrapper).GetMaxPhysicalInputs();
        }


        //-----------------------------------------
        public void SetPulseEchoModeOn(uint channel, Boolean value)
        {
            ((WivFPR8)m_wrapper).SetPulseEchoModeOn(channel, value);
        }

        //-----------------------------------------
        public Boolean GetPulseEchoModeOn(uint channel)
        {
            // Returns the wrapper's stored flag, which Serialize writes out as each channel's
            // PulseEcho attribute.
            return ((WivFPR8)m_wrapper).GetPulseEchoModeOn(channel);
        }
        
        //-----------------------------------------
        protected void ClearDigitalInputs()
        {
            m_digital_inputs.Clear();
        }
        //-----------------------------------------
        protected void ClearDigitalOutputs()
        {
            m_digital_outputs.Clear();
        }
        //-----------------------------------------
        protected void ClearGateAlarms()
        {
            m_gate_alarms.Clear();
        }
        //-----------------------------------------

        protected override void CreateConfiguration()
        {
            // Base configuration is built first; the lists below are then replaced with new ones,
            // so anything held in the old lists is dropped.
            base.CreateConfiguration();

            var dev = ((WivFPR8)m_wrapper);

            m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
            m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();
            m_gate_alarms = new ivElectronicList<ivGateAlarm>();
            m_rx_id_probes = new List<int>();
            m_tx_id_probes = new List<int>();
            m_rx_probes = new List<mutProbe>();
            m_tx_probes = new List<mutProbe>();


            for (uint i = 0; i < dev.GetNumDigitalInputs(); i++)
            {
                // Each item object is built on the wrapper's item at index i and has its Wrapper
                // set to that same item, so item objects and wrapper items pair up by index.
                var dii = new ivF1DigitalInput(dev.GetDigitalInput(i));
                dii.Wrapper = dev.GetDigitalInput(i);
                m_digital_inputs.Add(dii);
            }

            for (uint i = 0; i < dev.GetNumDigitalOutputs(); i++)
            {
                var dio = new ivF1DigitalOutput(dev.GetDigitalOutput(i));
                dio.Wrapper = dev.GetDigitalOutput(i);
                m_digital_outputs.Add(dio);
            }

            for (uint i = 0; i < dev.GetNumGateAlarms(); i++)
            {
                ivGateAlarm ga = new ivGateAlarm(dev.GetGateAlarm(i));
                ga.Wrapper = dev.GetGateAlarm(i);
                m_gate_alarms.Add(ga);
            }

            // For example, a wrapper reporting 8 physical inputs gives 8 slots in each probe list,
            // every ID -1 and every probe null.
            for (uint i = 0; i < dev.GetMaxPhysicalInputs(); i++)
            {
                m_rx_id_probes.Add(-1);
                m_rx_probes.Add(null);
                m_tx_id_probes.Add(-1);
                m_tx_probes.Add(null);
            }
        }

        //-----------------------------------------
        public Boolean Program(ivTimer timer)
        {
            // The timer argument is not read; this programs the timer held by the wrapper and
            // returns the wrapper's result.
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8 Timer", mutLog.CategoryTypes.PRODUCTS);
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramTimer();
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Timer", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------
        public Boolean Program(ivF1DigitalInput input)
        {
            mutLog.Add(mutLog.MessageTypes.ERROR, "Program FPR8 Digital Input", mutLog.CategoryTypes.PRODUCTS);
            // IndexOf returns -1 for an input not in the list, and the cast turns that into
            // 4294967295 before it reaches the wrapper.
            UInt32 input_index = (UInt32)m_digital_inputs.IndexOf(input);
            // The limits are written back into the input object itself, so the clamped values stay
            // after programming; for example a MinimumSignallingPeriod of 100 becomes 416667 and a
            // Filter of 20 becomes 15.
            if (input.MinimumSignallingPeriod < 416667u)
                input.MinimumSignallingPeriod = 416667u;
            if (input.MinimumSignallingPeriod > 62500000u)
                input.MinimumSignallingPeriod = 62500000u;
            if (input.LogicalSignalId > 4095u)
                input.LogicalSignalId = 4095u;
            if (input.Filter > 15u)
                input.Filter = 15u;
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramDigitalInput(input_index);
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Digital Input", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------
        public Boolean Program(ivF1DigitalOutput output)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8 Digital Output", mutLog.CategoryTypes.PRODUCTS);
            // Each limit is clamped on the output object before programming: for example a
            // PulseWidth of 1000 becomes 312500, and a PulseResetSourceIndex of 7 becomes 3.
            if (output.LogicalSignalId > 4095u)
                output.LogicalSignalId = 4095u;
            if (output.PulseDelay > 62500000u)
                output.PulseDelay = 62500000u;
            if (output.PulseWidth < 312500u)
                output.PulseWidth = 312500u;
            if (output.PulseWidth > 62500000u)
                output.PulseWidth = 62500000u;
            if (output.PulseResetSourceIndex > 3u)
                output.PulseResetSourceIndex = 3u;
            if (output.MinimumTogglePeriod < 312500u)
                output.MinimumTogglePeriod = 312500u;
            if (output.MinimumTogglePeriod > 62500000u)
                output.MinimumTogglePeriod = 62500000u;
            UInt32 output_index = (UInt32)m_digital_outputs.IndexOf(output);
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramDigitalOutput(output_index);
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Digital Output", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------
        public Boolean Program(ivGateAlarm gate_alarm)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8 Gate Alarm", mutLog.CategoryTypes.PRODUCTS);
            UInt32 gate_alarm_index = (UInt32)m_gate_alarms.IndexOf(gate_alarm);
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramGateAlarm(gate_alarm_index);
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Gate Alarm", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------
        public Boolean Program(ivLed led)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8 Led", mutLog.CategoryTypes.PRODUCTS);
            // m_leds comes from the base module; the LED's position there is the index passed to
            // the wrapper.
            UInt32 led_index = (UInt32)m_leds.IndexOf(led);
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramLed(led_index);
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Led", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------
        public Boolean Program(ivFPR8 fpr8)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8 Config", mutLog.CategoryTypes.PRODUCTS);
            // The argument is not read; this programs the configuration held by this instance's
            // wrapper, which carries the values set through the four board properties.
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramConfig();
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Config", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------
        public Boolean ProgramPulseEchoModeOn(uint channel)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8 Pulse Echo mode", mutLog.CategoryTypes.PRODUCTS);
            // This pushes only the flag already stored for that channel with SetPulseEchoModeOn.
            Boolean rslt = ((WivFPR8)m_wrapper).ProgramPulseEchoModeOn(channel);
            if (!rslt)
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8 Pulse Echo mode", mutLog.CategoryTypes.PRODUCTS);
            return rslt;
        }

        //-----------------------------------------

        public void InitializeDefaultsValues()
        {
            // The four settings are stored in the wrapper first, and Program(this) then sends them
            // to the board together; PulserVoltage is given the value of DEFAULT_PULSE_WIDTH,
            // which is 100.
            PulserVoltage = DEFAULT_PULSE_WIDTH;
            NearFieldMatchinOn = false;
            HighVoltageOff = false;
            GlobalTXEnable = true;

            Program(this);

            WivFPR8 dev = ((WivFPR8)m_wrapper);
            // Each channel's pulse-echo flag is cleared and then programmed separately, because
            // Program(this) does not send these flags.
            for (UInt32 i = 0; i < dev.GetMaxPhysicalInputs(); i++)
            {
                SetPulseEchoModeOn(i, false);
                ProgramPulseEchoModeOn(i);
            }
        }

        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The board element is appended to the parent before its channel and item children are
            // added, and everything the base class writes goes inside the board element.
            var board_node = mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);

            var node = mutXMLTools.CreateAttribute("GlobalTXEnable", board_node, doc);
            node.Value = this.GlobalTXEnable.ToString();

            // The attribute named HighVoltageOn carries the HighVoltageOff value, and
            // AssignMembers reads it back into HighVoltageOff, so both names must change together.
            node = mutXMLTools.CreateAttribute("HighVoltageOn", board_node, doc);
            node.Value = this.HighVoltageOff.ToString();

            node = mutXMLTools.CreateAttribute("NearFieldMatchinOn", board_node, doc);
            node.Value = this.NearFieldMatchinOn.ToString();

            node = mutXMLTools.CreateAttribute("PulserVoltage", board_node, doc);
            node.Value = this.PulserVoltage.ToString();

            parent.AppendChild(board_node);

            // One Channel element is written per physical input, in index order, because
            // AssignMembers maps Channel elements back to slots by position.
            for (uint i = 0; i < this.GetMaxPhysicalInputs(); i++)
            {
                var node_channel = mutXMLTools.AddObjectNode("Channel", "1", GetType(), doc);

                node = mutXMLTools.CreateAttribute("PulseEcho", node_channel, doc);
                node.Value = this.GetPulseEchoModeOn(i).ToString();

                node = mutXMLTools.CreateAttribute("ProbeRXId", node_channel, doc);
                // Only probe IDs are saved; the probe objects in m_rx_probes and m_tx_probes are
                // not written.
                node.Value = this.m_rx_id_probes[(int)i].ToString();

                node = mutXMLTools.CreateAttribute("ProbeTXId", node_channel, doc);
                node.Value = this.m_tx_id_probes[(int)i].ToString();

                board_node.AppendChild(node_channel);
            }
            foreach (ivF1DigitalInput dii in m_digital_inputs)
            {
                dii.Serialize(board_node, doc);
            }

            foreach (ivF1DigitalOutput dio in m_digital_outputs)
            {
                dio.Serialize(board_node, doc);
            }
            

            foreach (ivGateAlarm ga in m_gate_alarms)
            {
                ga.Serialize(board_node, doc);
            }

            // The base class serializes into the board element rather than into the parent, and
            // its return value is returned as this method's result.
            XmlNode ret = base.Serialize(board_node, doc);
            return ret;
        }

        //-----------------------------------------

        public override XmlNode DeSerialize(XmlNode board_node)
        {
            var node_fpr8 = board_node;
            // VerifyNode may change node_fpr8 through ref. Members are assigned only when it
            // returns 1, but the base class is deserialized from node_fpr8 either way.
            var ret = mutXMLTools.VerifyNode(null, this.NodeName, ref node_fpr8);
            if (ret == 1)
            {
                AssignMembers(node_fpr8);
            }

            return base.DeSerialize(node_fpr8);

        }

        //-----------------------------------------

        protected void AssignMembers(XmlNode node_fpr8)
        {
            var b = (Boolean)false;
            var u = (uint)0;
            int i = 0;
            

            // A missing attribute or one that fails to parse leaves the current value as it is;
            // for example GlobalTXEnable="yes" is ignored.
            var node = node_fpr8.Attributes["GlobalTXEnable"];
            if (node != null)
                if (Boolean.TryParse(node.Value, out b))
                    GlobalTXEnable = b;

            node = node_fpr8.Attributes["HighVoltageOn"];
            if (node != null)
                if (Boolean.TryParse(node.Value, out b))
                    HighVoltageOff = b;

            node = node_fpr8.Attributes["NearFieldMatchinOn"];
            if (node != null)
                if (Boolean.TryParse(node.Value, out b))
                    NearFieldMatchinOn = b;

            node = node_fpr8.Attributes["PulserVoltage"];
            if (node != null)
                if (uint.TryParse(node.Value, out u))
                    PulserVoltage = u;


            // All probe slots are reset before the Channel elements are read, so a channel with no
            // element or no ID attribute ends with -1 and a null probe, not a value from earlier.
            for (i = 0; i < this.GetMaxPhysicalInputs(); i++)
            {
                m_rx_id_probes[i]= -1;
                m_rx_probes[i] = null;
                m_tx_id_probes[i] = -1;
                m_tx_probes[i] = null;
            }

            var node_list_channels = node_fpr8.SelectNodes("Channel");
            i = 0;

            // Channel elements fill slots by document order, starting at slot 0; there must not be
            // more of them than physical inputs, since i indexes the probe lists directly.
            foreach (XmlNode node_channel in node_list_channels)
            {
                node = node_channel.Attributes["PulseEcho"];
                if (node != null)
                    if (Boolean.TryParse(node.Value, out b))
                        SetPulseEchoModeOn((uint)i, b);

                node = node_channel.Attributes["ProbeRXId"];
                if (node != null)
                {
                    int p;
                    if (int.TryParse(node.Value, out p))
                        m_rx_id_probes[i] = p;
                }

                node = node_channel.Attributes["ProbeTXId"];
                if (node != null)
                {
                    int p;
                    if (int.TryParse(node.Value, out p))
                        m_tx_id_probes[i] = p;
                }
                i++;
            }

            //-------------------------
            // Digital Inputs
            var node_list_digital_inputs = node_fpr8.SelectNodes("DigitalInput");

            // The count is checked before any digital input is read, but the board attributes and
            // channel data above are already applied when this throws; for example 3 DigitalInput
            // elements against 4 built inputs throws here.
            if (node_list_digital_inputs.Count != m_digital_inputs.Count)
                throw new ivCalibrationFileException("Digital Input number invalid");


            i = 0;
            foreach (XmlNode node_digital_input in node_list_digital_inputs)
            {
                // Elements are paired with the existing input objects by position, so the file
                // must list them in wrapper index order.
                m_digital_inputs[i].DeSerialize(node_digital_input);
                i++;
            }

            // Digital Outputs
            var node_list_digital_outputs = node_fpr8.SelectNodes("DigitalOutput");

            // As with inputs, a count mismatch throws after the inputs have already been read,
            // leaving the module partly updated.
            if (node_list_digital_outputs.Count != m_digital_outputs.Count)
                throw new ivCalibrationFileException("Digital Output number invalid");


            i = 0;
            foreach (XmlNode node_digital_output in node_list_digital_outputs)
            {
                m_digital_outputs[i].DeSerialize(node_digital_output);
                i++;
            }
            // Gate Alarms
            var node_list_gate_alarms = node_fpr8.SelectNodes("GateAlarm");

            // A mismatch here throws after both inputs and outputs have been read.
            if (node_list_gate_alarms.Count != m_gate_alarms.Count)
                throw new ivCalibrationFileException("Gate Alarm number invalid");

            i = 0;
            foreach (XmlNode node_gate_alarm in node_list_gate_alarms)
            {
                m_gate_alarms[i].DeSerialize(node_gate_alarm);
                i++;
            }
        }

        //-----------------------------------------

        public Boolean[] ReadDigitalInputs()
        {
            // The array comes straight from the wrapper; its length and order are what the wrapper
            // returns.
            return ((WivFPR8)m_wrapper).ReadDigitalInputs();
        }

        public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
        {
            var board_node = mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);

            var node = mutXMLTools.CreateAttribute("GlobalTXEnable", board_node, doc);
            node.Value = this.GlobalTXEnable.ToString();

            node = mutXMLTools.CreateAttribute("HighVoltageOn", board_node, doc);
            node.Value = this.HighVoltageOff.ToString();

            node = mutXMLTools.CreateAttribute("NearFieldMatchinOn", board_node, doc);
            node.Value = this.NearFieldMatchinOn.ToString();

            node = mutXMLTools.CreateAttribute("PulserVoltage", board_node, doc);
            node.Value = this.PulserVoltage.ToString();

            // As in Serialize, the board element is attached to the parent first and the base
            // class writes into the board element.
            parent.AppendChild(board_node);

            foreach (ivF1DigitalInput dii in m_digital_inputs)
            {
                dii.Serialize(board_node, doc);
            }

            foreach (ivF1DigitalOutput dio in m_digital_outputs)
            {
                dio.Serialize(board_node, doc);
            }

            foreach (ivGateAlarm ga in m_gate_alarms)
            {
                ga.Serialize(board_node, doc);
            }
            XmlNode ret = base.SerializeSettingsUp(board_node, doc);
            return ret;
        }

        //-----------------------------------------

        public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
        {
            var node_fpr8 = board_node;
            // AssignMembersSettingsUp reads nothing, so after a successful check only the base
            // class takes values from this element.
            var ret = mutXMLTools.VerifyNode(null, this.NodeName, ref node_fpr8);
            if (ret == 1)
            {
                AssignMembersSettingsUp(node_fpr8);
            }
            return base.DeSerializeSettingsUp(node_fpr8);
        }

        //-----------------------------------------

        protected void AssignMembersSettingsUp(XmlNode node)
        {
        }
        /// <summary>
        /// the fpr8 has four digital inputs
        /// that can be used to select one of four settings
        /// between 1 and 4, this function returns four.
        /// </summary>
        /// <returns>4</returns>
        public override Int32 GetNumberOfDigitalInputs()
        {
            // The value is fixed and does not consult the wrapper or the m_digital_inputs list.
            return 4;
        }
    }
}
