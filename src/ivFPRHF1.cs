// System Libraries
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;

using ivKernel;
using mutKernel;
using WivF1;

namespace ivF1
{
    /// <summary>
    /// Module object for an FPRHF1 board that holds a WivFPRHF1 wrapper in m_wrapper and forwards
    /// its settings and programming calls to it. It mirrors the wrapper's digital inputs, digital
    /// outputs and gate alarms as lists, keeps per-channel probe links, and saves and loads all of
    /// this as XML.
    /// </summary>
    public class ivFPRHF1 : ivF1Module
    {
        public const double MAX_SAMPLING_FREQUENCY = 2000.0;
        public const int MAX_SAMPLING_FREQUENCY_PRESCALER = 16;

        public const uint MAX_GAIN = 80;

        /// <summary>
        /// Built in CreateConfiguration with one entry per wrapper item, in wrapper order. An
        /// item's position here is the index that the Program overloads pass to the wrapper.
        /// </summary>
        protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
        protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;
        protected ivElectronicList<ivGateAlarm> m_gate_alarms;
        /// <summary>
        /// Per-channel probe ids, one slot per physical input, where -1 means no probe. They are
        /// written to and read from the Channel XML elements.
        /// </summary>
        protected List<int> m_rx_id_probes;
        protected List<int> m_tx_id_probes;

        /// <summary>
        /// Probe objects for the same channels as the id lists, with null meaning no link.
        /// AssignMembers resets these to null but does not fill them from the ids.
        /// </summary>
        protected List<mutProbe> m_rx_probes;
        protected List<mutProbe> m_tx_probes;

        /// <summary>
        /// Element name written by Serialize and SerializeSettingsUp, and checked by VerifyNode
        /// when loading, so saved files depend on it.
        /// </summary>
        protected override string NodeName { get { return "FPRHF1"; } }

        /// <summary>
        /// Only FPRHF1 modules are listed as allowed transmit modules.
        /// </summary>
        protected override List<WF1_MODULE_TYPE> AllowedTxModules
        {
            get
            {
                return new List<WF1_MODULE_TYPE> { WF1_MODULE_TYPE.WF1_MODULE_FPRHF1 };
            }
        }

        #region Public Properties
        /// <summary>
        /// These getters return the internal lists themselves, so changes made by callers change
        /// this module's state.
        /// </summary>
        public List<mutProbe> RXProbes { get { return m_rx_probes; } }

        public List<mutProbe> TXProbes { get { return m_tx_probes; } }

        public List<int> RXIdProbes { get { return m_rx_id_probes; } }

        public List<int> TXIdProbes { get { return m_tx_id_probes; } }

        /// <summary>
        /// ExpandableObjectConverter lets a property grid expand the list. Replacing the list also
        /// changes what the Program overloads find through IndexOf.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1DigitalInput> DigitalInputs { get { return m_digital_inputs; } set { m_digital_inputs = value; } }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1DigitalOutput> DigitalOutputs { get { return m_digital_outputs; } set { m_digital_outputs = value; } }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivGateAlarm> GateAlarms { get { return m_gate_alarms; } set { m_gate_alarms = value; } }

		/// <summary>
		/// Not stored locally: every read and write goes to the wrapper. The cast throws
		/// InvalidCastException if m_wrapper is not a WivFPRHF1.
		/// </summary>
		public bool GlobalTXEnable
        {
            get
            {
                return ((WivFPRHF1)m_wrapper).GlobalTXEnable;
            }
            set
            {
                ((WivFPRHF1)m_wrapper).GlobalTXEnable = value;
            }
        }

        public bool HighVoltageOff
        {
            get
            {
                return ((WivFPRHF1)m_wrapper).HighVoltageOff;
            }
            set
            {
                ((WivFPRHF1)m_wrapper).HighVoltageOff = value;
            }
        }

        public WF1_FPRHF1_PULSE_ENERGY PulserEnergy
        {
            get
            {
                return ((WivFPRHF1)m_wrapper).PulserEnergy;
            }
            set
            {
                ((WivFPRHF1)m_wrapper).PulserEnergy = value;
            }
        }
        #endregion
        #region Public Methods

        #region Constructors / Destructors
        /// <summary>
        /// The wrapper must be created before CreateConfiguration, because that method reads counts
        /// and items from m_wrapper.
        /// </summary>
        public ivFPRHF1(ivF1Driver driver)
            : base(driver)
        {
            m_wrapper = new WivFPRHF1(driver.Wrapper);

            CreateConfiguration();
        }

        /// <summary>
        /// Copies no list contents from right. A new wrapper is made over right's driver wrapper,
        /// and the lists are rebuilt from it.
        /// </summary>
        public ivFPRHF1(ivFPRHF1 right)
            : base(right)
        {
            m_wrapper = new WivFPRHF1(right.Driver.Wrapper);

            CreateConfiguration();
        }

        /// <summary>
        /// Unlike the other two constructors, this one does not call CreateConfiguration itself.
        /// </summary>
        public ivFPRHF1(WivFPRHF1 wrapper) : base(wrapper) { }

        /// <summary>
        /// Switching to a different wrapper empties the three mirrored lists before the base class
        /// stores the new one. The lists are not rebuilt here.
        /// </summary>
        public override WivF1Module Wrapper
        {
            set
            {
                // This is a reference comparison, so assigning the same wrapper again keeps the
                // existing lists.
                if ((m_wrapper != value))
                {
                    ClearDigitalInputs();
                    ClearDigitalOutputs();
                    ClearGateAlarms();
                }

                base.Wrapper = value;
            }
        }
        #endregion

        /// <summary>
        /// The uint index is converted to int for list access. Positions follow the order in which
        /// CreateConfiguration added the items.
        /// </summary>
        public ivF1DigitalInput GetDigitalInput(uint index)
        {
            return m_digital_inputs[(int)index];
        }

        public ivF1DigitalOutput GetDigitalOutput(uint index)
        {
            return m_digital_outputs[(int)index];
        }
        public ivGateAlarm GetGateAlarm(uint index)
        {
            return m_gate_alarms[(int)index];
        }
        public int GetNumDigitalInputs()
        {
            return m_digital_inputs.Count;
        }
        public int GetNumDigitalOuputs()
        {
            return m_digital_outputs.Count;
        }
        public int GetNumGateAlarms()
        {
            return m_gate_alarms.Count;
        }

        protected void ClearDigitalInputs()
        {
            m_digital_inputs.Clear();
        }

        protected void ClearDigitalOutputs()
        {
            m_digital_outputs.Clear();
        }

        protected void ClearGateAlarms()
        {
            m_gate_alarms.Clear();
        }

        /// <summary>
        /// Read live from the wrapper on each call. Serialize and AssignMembers use it as the
        /// channel count, so it should match the length of the probe lists built in
        /// CreateConfiguration.
        /// </summary>
        public uint GetMaxPhysicalInputs()
        {
            return ((WivFPRHF1)(m_wrapper)).GetMaxPhysicalInputs();
        }

        /// <summary>
        /// Pulse-echo state is kept only in the wrapper, per channel. Serialize reads it back
        /// through GetPulseEchoModeOn.
        /// </summary>
        public void SetPulseEchoModeOn(uint channel, bool value)
        {
            ((WivFPRHF1)(m_wrapper)).SetPulseEchoModeOn(channel, value);
        }

        public bool GetPulseEchoModeOn(uint channel)
        {
            return ((WivFPRHF1)(m_wrapper)).GetPulseEchoModeOn(channel);
        }
        #region Config
        /// <summary>
        /// The base configuration is created first. Every call then replaces all seven lists with
        /// new ones, so earlier items and probe links are dropped.
        /// </summary>
        protected override void CreateConfiguration()
        {
            base.CreateConfiguration();

            uint num_digital_inputs;
            uint num_digital_outputs;
            uint num_gate_alarms;
            uint max_channel;

            WivFPRHF1 wrapper = (WivFPRHF1)m_wrapper;

            m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
            m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();
            m_gate_alarms = new ivElectronicList<ivGateAlarm>();

            m_rx_id_probes = new List<int>();
            m_tx_id_probes = new List<int>();
            m_rx_probes = new List<mutProbe>();
            m_tx_probes = new List<mutProbe>();

            num_digital_inputs = wrapper.GetNumDigitalInputs();
            for (uint i = 0; i < num_digital_inputs; i++)
            {
                ivF1DigitalInput input = new ivF1DigitalInput(wrapper.GetDigitalInput(i));
                input.Wrapper = wrapper.GetDigitalInput(i);
                m_digital_inputs.Add(input);
            }

            num_digital_outputs = wrapper.GetNumDigitalOuputs();
            for (uint i = 0; i < num_digital_outputs; i++)
            {
                ivF1DigitalOutput output = new ivF1DigitalOutput(wrapper.GetDigitalOutput(i));
                output.Wrapper = wrapper.GetDigitalOutput(i);
                m_digital_outputs.Add(output);
            }

            num_gate_alarms = wrapper.GetNumGateAlarms();
            for (uint i = 0; i < num_gate_alarms; i++)
            {
                ivGateAlarm gate = new ivGateAlarm(wrapper.GetGateAlarm(i));
                gate.Wrapper = wrapper.GetGateAlarm(i);
                m_gate_alarms.Add(gate);
            }

            // Each physical input gets an empty slot in all four lists. For example, 4 inputs give
            // four -1 ids and four nulls in each pair.
            max_channel = wrapper.GetMaxPhysicalInputs();
            for (uint i = 0; i < max_channel; i++)
            {
                m_rx_id_probes.Add(-1);
                m_rx_probes.Add(null);

                m_tx_id_probes.Add(-1);
                m_tx_probes.Add(null);
            }
        }

        /// <summary>
        /// Asks the wrapper to program the timer. It logs before the call, logs an error when the
        /// call returns false, and passes that result through.
        /// </summary>
        public bool Program(ivTimer timer)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "ivFPRHF1: Program Timer", mutLog.CategoryTypes.FILE);

            bool ret = ((WivFPRHF1)(m_wrapper)).ProgramTimer();

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "ivFPRHF1: Error Programming Timer", mutLog.CategoryTypes.FILE);
            }

            return ret;
        }

        public bool Program(ivF1DigitalInput input)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "ivFPRHF1: Program Digital Input", mutLog.CategoryTypes.FILE);
			// If input is not in the list, IndexOf returns -1 and the cast turns it into
			// 4294967295.
			uint index = (uint)m_digital_inputs.IndexOf(input);

			// Check timer range
			if (input.MinimumSignallingPeriod < 1562)
			{
				// Clamping writes back into the caller's input object. For example, a period of
				// 1000 becomes 1562, and 70000000 becomes 62500000.
				input.MinimumSignallingPeriod = 1562;
			}
			if (input.MinimumSignallingPeriod > 62500000)
			{
				input.MinimumSignallingPeriod = 62500000;
			}

			// Check logical signal id
			if (input.LogicalSignalId > 4095)
			{
				input.LogicalSignalId = 4095;
			}

			// Check filter
			if (input.Filter > 15)
			{
				input.Filter = 15;
			}

			// Only the index is passed to the wrapper. The range checks above have already changed
			// the input object in place.
			bool ret = ((WivFPRHF1)(m_wrapper)).ProgramDigitalInput(index);
            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "ivFPRHF1: Error Programming Digital Input", mutLog.CategoryTypes.FILE);
            }

            return ret;
        }

        /// <summary>
        /// Clamps the output fields in place before programming: LogicalSignalId to at most 4095,
        /// PulseDelay to at most 62500000, PulseWidth and MinimumTogglePeriod to 312500..62500000,
        /// the encoder index to at most 11, and the reset index to at most 3.
        /// </summary>
        public bool Program(ivF1DigitalOutput output)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "ivFPRHF1: Program Digital Output", mutLog.CategoryTypes.FILE);

			// Check id range
			if (output.LogicalSignalId > 4095)
				output.LogicalSignalId = 4095;

			// Keep pulse_delay in range
			if (output.PulseDelay > 62500000)
				output.PulseDelay = 62500000;

			// Keep pulse_width in range
			if (output.PulseWidth < 312500)
				output.PulseWidth = 312500;
			// Lower and upper bounds are checked separately. For example, a width of 100 becomes
			// 312500, and 90000000 becomes 62500000.
			if (output.PulseWidth > 62500000)
				output.PulseWidth = 62500000;

			// Check Encoder Index Range
			if (output.PulseDelayEncoderIndex > 11)
				output.PulseDelayEncoderIndex = 11;

			// Check Reset Index Range
			if (output.PulseResetSourceIndex > 3)
				output.PulseResetSourceIndex = 3;

			// Keep pulse_period in range
			if (output.MinimumTogglePeriod < 312500)
				output.MinimumTogglePeriod = 312500;
			if (output.MinimumTogglePeriod > 62500000)
				output.MinimumTogglePeriod = 62500000;
            // The index is looked up after clamping, and it becomes 4294967295 if output is not in
            // the list.
            uint index = (uint)m_digital_outputs.IndexOf(output);

            bool ret = ((WivFPRHF1)(m_wrapper)).ProgramDigitalOutput(index);
            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "ivFPRHF1: Error Programming Digital Output", mutLog.CategoryTypes.FILE);
            }

            return ret;
        }

        /// <summary>
        /// Gate alarms are not range-checked here. The index from IndexOf goes straight to the
        /// wrapper.
        /// </summary>
        public bool Program(ivGateAlarm gate_alarm)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "ivFPRHF1: Program FPRHF1 Gate Alarm", mutLog.CategoryTypes.FILE);

            uint index = (uint)m_gate_alarms.IndexOf(gate_alarm);

            bool ret = ((WivFPRHF1)(m_wrapper)).ProgramGateAlarm(index);
            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "ivFPRHF1: Error Programming FPRHF1 Gate Alarm", mutLog.CategoryTypes.FILE);
            }

            return ret;
        }

        /// <summary>
        /// m_leds comes from the base module. Its position is the index passed to ProgramLed.
        /// </summary>
        public bool Program(ivLed led)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "ivFPRHF1: Program Led", mutLog.CategoryTypes.FILE);

            uint index = (uint)m_leds.IndexOf(led);

            bool ret = ((WivFPRHF1)(m_wrapper)).ProgramLed(index);
            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "ivFPRHF1: Error Programming Led", mutLog.CategoryTypes.FILE);
            }

            return ret;
        }

        /// <summary>
        /// Programs the module-wide configuration through a single wrapper call, logging an error
        /// when that call returns false.
        /// </summary>
        public bool Program(ivFPRHF1 fprhf1)
        {
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "ivFPRHF1: Program FPRHF1 Config", mutLog.CategoryTypes.FILE);

            bool ret = ((WivFPRHF1)(m_wrapper)).ProgramConfig();

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "ivFPRHF1: Error Programming FPRHF1 Config", mutLog.CategoryTypes.FILE);
            }

            return ret;
        }

        /// <summary>
        /// The three wrapper properties are set first, so the Program(this) call that follows sends
        /// the configuration with these defaults.
        /// </summary>
        public void InitializeDefaultsValues()
        {
            PulserEnergy = WF1_FPRHF1_PULSE_ENERGY.WF1_FPRHF1_PULSE_ENERGY_CONTROLLED_BY_CHANNEL;
            HighVoltageOff = false;

            GlobalTXEnable = true;

            Program(this);
        }
        #endregion

        #region Serialization

        /// <summary>
        /// The output order is: the three module attributes, one Channel element per physical
        /// input, then the input, output and gate-alarm elements, and finally the base data under
        /// the same node. AssignMembers matches the children by position.
        /// </summary>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode(NodeName, "1", this.GetType(), doc);
            parent.AppendChild(node);

            mutXMLTools.CreateAttribute("GlobalTXEnable", node, doc).Value = GlobalTXEnable.ToString();
            mutXMLTools.CreateAttribute("HighVoltageOff", node, doc).Value = HighVoltageOff.ToString();
            mutXMLTools.CreateAttribute("PulserEnergy", node, doc).Value = PulserEnergy.ToString();

            uint num_channels = GetMaxPhysicalInputs();
            for (uint i = 0; i < num_channels; i++)
            {
                // Each Channel element holds the channel's pulse-echo flag and its RX and TX probe
                // ids. A -1 is written for an unlinked channel.
                XmlNode node_channel = mutXMLTools.AddObjectNode("Channel", "1", this.GetType(), doc);

                mutXMLTools.CreateAttribute("PulseEcho", node_channel, doc).Value = GetPulseEchoModeOn(i).ToString();
                mutXMLTools.CreateAttribute("ProbeRXId", node_channel, doc).Value = m_rx_id_probes[(int)i].ToString();
                mutXMLTools.CreateAttribute("ProbeTXId", node_channel, doc).Value = m_tx_id_probes[(int)i].ToString();

                node.AppendChild(node_channel);
            }

            foreach (ivF1DigitalInput digital_input in m_digital_inputs)
            {
                digital_input.Serialize(node, doc);
            }

            foreach (ivF1DigitalOutput digital_output in m_digital_outputs)
            {
                digital_output.Serialize(node, doc);
            }

            foreach (ivGateAlarm gate_alarm in m_gate_alarms)
            {
                gate_alarm.Serialize(node, doc);
            }

            XmlNode node_return = base.Serialize(node, doc);

            return (node_return);
        }

        public override XmlNode DeSerialize(XmlNode board_node)
        {
            XmlNode current_node = board_node;
            // Members are assigned only when VerifyNode returns 1. The base deserialization still
            // runs on current_node, which VerifyNode may have changed through ref.
            if (mutXMLTools.VerifyNode(null, NodeName, ref current_node) == 1)
            {
                AssignMembers(current_node);
            }

            return (base.DeSerialize(current_node));
        }

        /// <summary>
        /// A missing or unparsable attribute leaves the current value unchanged. Counts are checked
        /// per element type, but settings parsed before a failed check have already been applied.
        /// </summary>
        protected void AssignMembers(XmlNode node_fprhf1)
        {
            bool enable;
            int id;

            XmlAttribute attribute = node_fprhf1.Attributes["GlobalTXEnable"];
            if ((attribute != null) && (bool.TryParse(attribute.Value, out enable)))
            {
                this.GlobalTXEnable = enable;
            }

            attribute = node_fprhf1.Attributes["HighVoltageOff"];
            if ((attribute != null) && (bool.TryParse(attribute.Value, out enable)))
            {
                this.HighVoltageOff = enable;
            }

            attribute = node_fprhf1.Attributes["PulserEnergy"];
            if (attribute != null)
            {
                try
                {
                    // Enum.Parse throws on an unknown name. The empty catch keeps the existing
                    // PulserEnergy in that case.
                    this.PulserEnergy = (WF1_FPRHF1_PULSE_ENERGY)Enum.Parse(typeof(WF1_FPRHF1_PULSE_ENERGY), attribute.Value);
                }
                catch
                {
                }
            }

            // Reset ids, and probe linking
            for (int channel = 0; channel < this.GetMaxPhysicalInputs(); channel++)
            {
                // Ids and probes are reset first, so channels missing from the file end up as -1
                // and null.
                m_rx_id_probes[channel] = -1;
                m_rx_probes[channel] = null;

                m_tx_id_probes[channel] = -1;
                m_tx_probes[channel] = null;
            }

            // Read settings
            XmlNodeList nodes = node_fprhf1.SelectNodes("Channel");
            // Channel elements are matched to channels by order: the first is channel 0. More
            // elements than probe slots makes the list indexing throw ArgumentOutOfRangeException.
            int index = 0;
            foreach (XmlNode node_channel in nodes)
            {
                attribute = node_channel.Attributes["PulseEcho"];
                if ((attribute != null) && (bool.TryParse(attribute.Value, out enable)))
                {
                    this.SetPulseEchoModeOn((uint)index, enable);
                }

                attribute = node_channel.Attributes["ProbeRXId"];
                if ((attribute != null) && (int.TryParse(attribute.Value, out id)))
                {
                    m_rx_id_probes[index] = id;
                }

                attribute = node_channel.Attributes["ProbeTXId"];
                if ((attribute != null) && (int.TryParse(attribute.Value, out id)))
                {
                    m_tx_id_probes[index] = id;
                }

                index++;
            }

            // Digital Inputs
            nodes = node_fprhf1.SelectNodes("DigitalInput");
            // The file must contain exactly as many DigitalInput elements as the wrapper reported.
            // For example, 3 elements against 4 inputs throws before any input is deserialized.
            if (nodes.Count != m_digital_inputs.Count)
            {
                throw new ivCalibrationFileException("Digital Input number invalid");
            }
            index = 0;
            foreach (XmlNode node_di in nodes)
            {
                m_digital_inputs[index].DeSerialize(node_di);
                index++;
            }


            // Digital Outputs
            nodes = node_fprhf1.SelectNodes("DigitalOutput");
            // The same exact-count rule applies to DigitalOutput elements, checked before any
            // output is changed.
            if (nodes.Count != m_digital_outputs.Count)
            {
                throw new ivCalibrationFileException("Digital Output number invalid");
            }
            index = 0;
            foreach (XmlNode node_do in nodes)
            {
                m_digital_outputs[index].DeSerialize(node_do);
                index++;
            }

            // Gate Alarms
            nodes = node_fprhf1.SelectNodes("GateAlarm");
            // The same exact-count rule applies to GateAlarm elements.
            if (nodes.Count != m_gate_alarms.Count)
            {
                throw new ivCalibrationFileException("Gate Alarm number invalid");
            }
            index = 0;
            foreach (XmlNode node_gate in nodes)
            {
                m_gate_alarms[index].DeSerialize(node_gate);
                index++;
            }
            
        }

        /// <summary>
        /// Returns the wrapper's array of digital input states without caching it.
        /// </summary>
        public bool[] ReadDigitalInputs()
        {
            return ((WivFPRHF1)(m_wrapper)).ReadDigitalInputs();
        }

        #region Settings Save / Load
        /// <summary>
        /// Same layout as Serialize but without Channel elements, so pulse-echo flags and probe ids
        /// are not part of saved settings.
        /// </summary>
        public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode(NodeName, "1", this.GetType(), doc);
            parent.AppendChild(node);

            mutXMLTools.CreateAttribute("GlobalTXEnable", node, doc).Value = GlobalTXEnable.ToString();
            mutXMLTools.CreateAttribute("HighVoltageOff", node, doc).Value = HighVoltageOff.ToString();
            mutXMLTools.CreateAttribute("PulserEnergy", node, doc).Value = PulserEnergy.ToString();

            foreach (ivF1DigitalInput digital_input in m_digital_inputs)
            {
                digital_input.Serialize(node, doc);
            }

            foreach (ivF1DigitalOutput digital_output in m_digital_outputs)
            {
                digital_output.Serialize(node, doc);
            }

            foreach (ivGateAlarm gate_alarm in m_gate_alarms)
            {
                gate_alarm.Serialize(node, doc);
            }

            XmlNode node_return = base.SerializeSettingsUp(node, doc);
            return (node_return);
        }

        public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
        {
            XmlNode current_node = board_node;
            // Whether VerifyNode matches or not, the base settings load still receives
            // current_node.
            if (mutXMLTools.VerifyNode(null, NodeName, ref current_node) == 1)
            {
                AssignMembersSettingsUp(current_node);
            }
			return (base.DeSerializeSettingsUp(current_node));
        }

        protected void AssignMembersSettingsUp(XmlNode node)
        {
        }
        #endregion
        #endregion
        #endregion

        #region Overrides
        /// <summary>
        /// Returns a fixed count of 4, whereas GetNumDigitalInputs reports the size of
        /// m_digital_inputs as built from the wrapper.
        /// </summary>
        public override int GetNumberOfDigitalInputs()
        {
            return (4);
        }
		#endregion
	}
}
