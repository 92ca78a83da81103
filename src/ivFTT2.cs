/*
 * Drives an FTT2 hardware module through a WivFTT2 wrapper. Most properties and most Program
 * overloads forward to that wrapper. The class also keeps its own lists of digital inputs, digital
 * outputs, gate alarms, per-input RX/TX probe slots and two physical channels. CreateConfiguration
 * builds those lists from the wrapper's counts, so it must run before any getter, Program or
 * serialization call that uses them. The Program overloads clamp some fields on the given object,
 * find its position in the matching list and ask the wrapper to program that index, logging any
 * failure. Serialize and AssignMembers write and read one XML layout and match child nodes to list
 * entries by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;

using NationalInstruments.UI;

using WivF1;
using ivF1;
using ivF1.FTT2;
using mutKernel;
using System.Xml;

namespace ivF1
{
	/// <summary>
	/// ivFTT2 Class, Inherited from ivF1Module class 
	/// </summary>
	public class ivFTT2 : ivF1Module
	{
        /// <summary>
        /// A mutable static, unlike the constants around it, so assigning it changes the value for
        /// every instance.
        /// </summary>
        public static uint PULSER_VOLTAGE_STEP=1;
        public const double MAX_SAMPLING_FREQUENCY = 125;
        public const int MAX_SAMPLING_FREQUENCY_PRESCALER = 16;
            
		public const uint MIN_NON_LIMITING_PULSER_VOLTAGE = 40;
		public const uint MIN_PULSER_VOLTAGE = 20;
		public const uint MAX_PULSER_VOLTAGE = 400;
        public const uint MIN_PULSE_WIDTH = 50;
        public const uint MAX_PULSE_WIDTH = 10000;
        public const uint STEP_PULSE_WIDTH_UNIPOLAR = 1;
        public const uint STEP_PULSE_WIDTH_BIPOLAR = 5;
        public const uint DEFAULT_PULSE_WIDTH = 100;

		public const uint NUMBER_OF_PHYSICAL_CHANNELS = 2;


		/// <summary>
		/// Each of these three lists is filled in CreateConfiguration with one entry per wrapper
		/// item, in wrapper index order, so a list position equals the wrapper index used by
		/// Program.
		/// </summary>
		protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
		protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;
		protected ivElectronicList<ivGateAlarm> m_gate_alarms;
		/// <summary>
		/// These four lists run in step, with one slot per physical input. An id of -1 paired with
		/// a null probe marks an empty slot.
		/// </summary>
		protected List<int> m_rx_id_probes;
		protected List<int> m_tx_id_probes;
		protected List<mutProbe> m_rx_probes;
		protected List<mutProbe> m_tx_probes;
		/// <summary>
		/// Only exposed as a copy through PhysicalChannels, so callers cannot add or remove
		/// channels.
		/// </summary>
		private List<ivFTT2ElectronicChannel> m_physical_channels;

		protected override string NodeName
		{
			get
			{
				return "FTT2";
			}
		}

		protected override List<WF1_MODULE_TYPE> AllowedTxModules
		{
			get
			{
				return new List<WF1_MODULE_TYPE>() { WF1_MODULE_TYPE.WF1_MODULE_FTT2 };
			}
		}

		public List<mutProbe> RXProbes
		{
			get
			{
				return m_rx_probes;
			}
		}

		public List<mutProbe> TXProbes
		{
			get
			{
				return m_tx_probes;
			}
		}

		public List<int> RXIdProbes
		{
			get
			{
				return m_rx_id_probes;
			}
		}

		public List<int> TXIdProbes
		{
			get
			{
				return m_tx_id_probes;
			}
		}

		public List<ivFTT2ElectronicChannel> PhysicalChannels
		{
			get
			{
				// Shallow copy: the list is new, but the channel objects are the ones this module
				// holds.
				return new List<ivFTT2ElectronicChannel>(m_physical_channels);
			}
		}

		#region Constructor -Destructor

		/// <summary>
		/// ivFTT2 Constructor
		/// </summary>
		/// 
		public ivFTT2(ivF1Driver driver) : base(driver)
		{
			// The wrapper must exist before CreateConfiguration, because that method casts
			// m_wrapper to WivFTT2 and reads its counts.
			m_wrapper = new WivFTT2(driver.Wrapper);
			CreateConfiguration();
		}

		public ivFTT2(WivFTT2 wrapper) : base(wrapper)
		{
		}

		/// <summary>
		/// ivFTT2 Copy Constructor
		/// </summary>
		/// 
		public ivFTT2(ivFTT2 right) : base(right)
		{
			// Builds a fresh wrapper from the other module's driver. The lists are then rebuilt
			// from this new wrapper, not copied from right.
			m_wrapper = new WivFTT2(right.Driver.Wrapper);
			CreateConfiguration();
		}

		public override WivF1Module Wrapper
		{
			set
			{
				// Reference comparison. Assigning a different wrapper empties the input, output
				// and gate alarm lists, which were built from the old wrapper's items. Assigning
				// the same instance keeps them.
				if (m_wrapper != value)
				{
					ClearDigitalInputs();
					ClearDigitalOutputs();
					ClearGateAlarms();
				}

				base.Wrapper = value;
			}
		}

		public ivF1DigitalInput GetDigitalInput(uint index)
		{
			// The uint index is cast to int for the list indexer. No range check is made here.
			return m_digital_inputs[(int)index];
		}

		public  ivF1DigitalOutput GetDigitalOutput(uint index)
		{
			return m_digital_outputs[(int)index];
		}

		public  ivGateAlarm GetGateAlarm(uint index)
		{
			return m_gate_alarms[(int)index];
		}

		#endregion

		#region General properties


		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1DigitalInput> DigitalInputs
		{
			get
			{
				return m_digital_inputs;
			}

			set
			{
				m_digital_inputs = value;
			}
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1DigitalOutput> DigitalOutputs
		{
			get
			{
				return m_digital_outputs;
			}

			set
			{
				m_digital_outputs = value;
			}
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivGateAlarm> GateAlarms
		{
			get
			{
				return m_gate_alarms;
			}

			set
			{
				m_gate_alarms = value;
			}
		}

		public bool GlobalTXEnable
		{
			get
			{
				// Every forwarding property casts m_wrapper to WivFTT2. A wrapper of any other
				// type throws InvalidCastException.
				return ((WivFTT2)m_wrapper).GlobalTXEnable;
			}
			set
			{
				((WivFTT2)m_wrapper).GlobalTXEnable = value;
			}
		}

		public bool HighVoltageOff
		{
			get
			{
				return ((WivFTT2)m_wrapper).HighVoltageOff;
			}
			set
			{
				((WivFTT2)m_wrapper).HighVoltageOff = value;
			}
		}

		public uint PulserVoltageCpp
		{
			get
			{
				return ((WivFTT2)m_wrapper).PulserVoltageCpp;
			}
			set
			{

				((WivFTT2)m_wrapper).PulserVoltageCpp = value;
			}
		}
					
		public WF1_PULSE_MODE PulserMode
		{
			get { return ((WivFTT2)m_wrapper).PulserMode; }
			set { ((WivFTT2)m_wrapper).PulserMode = value; }
		}

		public bool PulserBurstEnable
		{
			get
			{
				return ((WivFTT2)m_wrapper).PulserBurstEnable;
			}
			set
			{
				((WivFTT2)m_wrapper).PulserBurstEnable = value;
			}
		}

		public uint PulserBurstCycles
		{
			get
			{
				return ((WivFTT2)m_wrapper).PulserBurstCycles;
			}
			set
			{
				((WivFTT2)m_wrapper).PulserBurstCycles = value;
			}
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

		public uint GetMaxPhysicalInputs()
		{
			// Also sets how many probe slots CreateConfiguration allocates and how many Channel
			// nodes Serialize writes. It is asked of the wrapper on each call.
			return ((WivFTT2)m_wrapper).GetMaxPhysicalInputs();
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
        #endregion

        #region Methods

        protected override void CreateConfiguration()
        {
            // Runs the base configuration first. Every list is then replaced rather than appended
            // to, so calling this again starts from empty lists.
            base.CreateConfiguration();

            WivFTT2 wrapper = (WivFTT2)m_wrapper;

            m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
            m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();
            m_gate_alarms = new ivElectronicList<ivGateAlarm>();
            m_rx_id_probes = new List<int>();
            m_tx_id_probes = new List<int>();
            m_rx_probes = new List<mutProbe>();
            m_tx_probes = new List<mutProbe>();
            m_physical_channels=new List<ivFTT2ElectronicChannel>();

            for ( uint input_index = 0; input_index < wrapper.GetNumDigitalInputs(); input_index++)
            {
                // Each input is built around the wrapper's input at the same index, and its
                // Wrapper is set to that same item. This keeps list position and wrapper index
                // aligned.
                ivF1DigitalInput input_new = new  ivF1DigitalInput(wrapper.GetDigitalInput(input_index));
                input_new.Wrapper = wrapper.GetDigitalInput(input_index);
                m_digital_inputs.Add(input_new);
            }

            for (uint output_index = 0; output_index < wrapper.GetNumDigitalOutputs(); output_index++)
            {

                ivF1DigitalOutput output_new = new ivF1DigitalOutput(wrapper.GetDigitalOutput(output_index));
                output_new.Wrapper = wrapper.GetDigitalOutput(output_index);
                m_digital_outputs.Add(output_new);
            }

             for (uint gat_index = 0; gat_index < wrapper.GetNumGateAlarms(); gat_index++)
            {

                ivGateAlarm gat_alarm = new ivGateAlarm(wrapper.GetGateAlarm(gat_index));
                gat_alarm.Wrapper = wrapper.GetGateAlarm(gat_index);
                m_gate_alarms.Add(gat_alarm);
            }

             // Adds one slot per physical input to all four probe lists, starting empty (-1 /
             // null). AssignMembers later overwrites these slots by position.
             for (uint gat_index = 0; gat_index < wrapper.GetMaxPhysicalInputs(); gat_index++)
             {
                 m_rx_id_probes.Add(-1);
                 m_rx_probes.Add(null);
                 m_tx_id_probes.Add(-1);
                 m_tx_probes.Add(null);
             }

			 for (uint channel_index = 0; channel_index < NUMBER_OF_PHYSICAL_CHANNELS; channel_index++)
             {
				 
                 // Always two channels, indexed 0 and 1, each given the module's MAC.
                 // m_info_module must already be set at this point.
                 m_physical_channels.Add(new ivFTT2ElectronicChannel(m_info_module.MAC,channel_index));
             }

       }
       

		public bool Program(ivTimer timer)
        {
            mutLog.Add(mutLog.MessageTypes.msg_inf, "Program FTT2 Timer", mutLog.CategoryTypes.GENERAL);

            // The timer argument is not passed on. Only the wrapper's own timer state is
            // programmed.
            bool ret = ((WivFTT2)m_wrapper).ProgramTimer();

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 Timer", mutLog.CategoryTypes.GENERAL);
            }

            return ret;

        }

		public bool Program(ivF1DigitalInput input)
		{
			mutLog.Add(mutLog.MessageTypes.msg_err, "Program FTT2 Digital Input", mutLog.CategoryTypes.GENERAL);

            // An input not held in m_digital_inputs gives IndexOf -1, which the uint cast turns
            // into uint.MaxValue.
            uint input_index = (uint)m_digital_inputs.IndexOf(input);

            // Clamps fields on the object itself before the wrapper call, which only receives the
            // index. For example, a period of 100 becomes 416667 and one of 70000000 becomes
            // 62500000. The caller sees the adjusted values afterwards.
            if (input.MinimumSignallingPeriod < 416667)
            {
                input.MinimumSignallingPeriod = 416667;
            }

            if (input.MinimumSignallingPeriod > 62500000)
            {
                input.MinimumSignallingPeriod = 62500000;
            }

            // The id is capped at 4095 and the filter at 15, with no lower bound for either.
            if (input.LogicalSignalId > 4095)
            {
                input.LogicalSignalId = 4095;
            }

            if (input.Filter > 15)
            {
                input.Filter = 15;
            }


            bool ret = ((WivFTT2)m_wrapper).ProgramDigitalInput(input_index);

            if (!ret)
            {
				mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 Digital Input", mutLog.CategoryTypes.GENERAL);
            }

			
			return ret;

		}

		public bool Program(ivF1DigitalOutput output)
		{

            mutLog.Add(mutLog.MessageTypes.msg_inf, "Program FTT2 Digital Output", mutLog.CategoryTypes.GENERAL);
            
			// Same clamping pattern as for inputs. Delay only has an upper cap. Width and toggle
			// period are both held within [312500, 62500000]. For example, a width of 1000 becomes
			// 312500.
			if ( output.LogicalSignalId > 4095)
			{
				output.LogicalSignalId = 4095;
			}

			if (output.PulseDelay > 62500000)
			{
				output.PulseDelay = 62500000;
			}

			if (output.PulseWidth < 312500)
			{
				output.PulseWidth = 312500;
			}

			if (output.PulseWidth > 62500000)
			{
				output.PulseWidth = 62500000;
			}

			// The reset source index can be at most 3, so any larger value selects 3.
			if ( output.PulseResetSourceIndex > 3 )
			{
				output.PulseResetSourceIndex = 3;
			}

			if ( output.MinimumTogglePeriod < 312500)
			{
				output.MinimumTogglePeriod = 312500;
			}

			if ( output.MinimumTogglePeriod > 62500000)
			{
                output.MinimumTogglePeriod = 62500000;
			}

            
            // The lookup happens after clamping, so the wrapper programs the adjusted object at
            // this position.
            uint output_index = (uint)m_digital_outputs.IndexOf(output);

            bool ret = ((WivFTT2)m_wrapper).ProgramDigitalOutput(output_index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 Digital Output", mutLog.CategoryTypes.GENERAL);
            }
            
			return ret;

		}

		public bool Program(ivGateAlarm gate_alarm)
		{
			mutLog.Add(mutLog.MessageTypes.msg_inf, "Program FTT2 Gate Alarm", mutLog.CategoryTypes.GENERAL);

            // No field checks are made for gate alarms. Only the list position is passed to the
            // wrapper.
            uint gate_alarm_index = (uint)m_gate_alarms.IndexOf(gate_alarm);


            bool ret = ((WivFTT2)m_wrapper).ProgramGateAlarm(gate_alarm_index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 Gate Alarm", mutLog.CategoryTypes.GENERAL);
            }
            
			return ret;
		}

		public bool Program(ivLed led)
		{
			mutLog.Add(mutLog.MessageTypes.msg_inf, "Program FTT2 Led", mutLog.CategoryTypes.GENERAL);

			// m_leds comes from the base module and is indexed the same way as the lists here.
			uint led_index = (uint)m_leds.IndexOf(led);

            bool ret = ((WivFTT2)m_wrapper).ProgramLed(led_index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 Led", mutLog.CategoryTypes.GENERAL);
            }

			return ret;
		}


		public bool Program(ivFTT2 FTT2)
		{
			mutLog.Add(mutLog.MessageTypes.msg_inf, "Program FTT2 Config", mutLog.CategoryTypes.GENERAL);

			// Writes the module-level configuration first, then each physical channel.
			bool ret=((WivFTT2)m_wrapper).ProgramConfig();
			
			// The compound &= evaluates its right side every time, so all channels are programmed
			// even after one fails. ret ends true only if the config and every channel succeeded.
			this.m_physical_channels.ForEach(ch => ret &= ch.ProgramHighLevel());

			if (!ret)
			{
				mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 Config", mutLog.CategoryTypes.GENERAL);
			}

            return ret;
		}

		
		public bool Program(ivFTT2ElectronicChannel channel)
		{
			mutLog.Add(mutLog.MessageTypes.msg_inf, "Program FTT2 electronic channel", mutLog.CategoryTypes.GENERAL);			
			bool ret=false;

			if (!ret)
			{
				mutLog.Add(mutLog.MessageTypes.msg_err, "Error Programming FTT2 electronic channel", mutLog.CategoryTypes.GENERAL);
			}

            return ret;
		}

        /// <summary>
        /// Sets module fields through the wrapper, resets each channel to its defaults, then pushes
        /// everything to the hardware with Program(this). The order matters, because Program reads
        /// the values just set.
        /// </summary>
        public void InitializeDefaultsValues()
        {
            HighVoltageOff = false;

            GlobalTXEnable = true;

            PulserVoltageCpp = DEFAULT_PULSE_WIDTH;
            PulserMode = WF1_PULSE_MODE.WF1_SINGLE_POLARITY;

            PulserBurstEnable = false;
            PulserBurstCycles = 1;

            this.m_physical_channels.ForEach(ch => ch.InitializeDefaultValues());
            this.Program(this);

        }
        #endregion

        #region Serialization



		public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
		{
			// Builds the FTT2 node with version "1" and the runtime type. Its attributes must use
			// the same names that AssignMembers looks up.
			XmlNode node_FTT2 = mutXMLTools.AddObjectNode(this.NodeName, "1", this.GetType(), doc);


			mutXMLTools.CreateAttribute("GlobalTXEnable", node_FTT2, doc).Value = this.GlobalTXEnable.ToString();
			// The HighVoltageOff value is stored under the attribute name HighVoltageOn, and
			// AssignMembers reads that same name back into HighVoltageOff.
			mutXMLTools.CreateAttribute("HighVoltageOn", node_FTT2, doc).Value = this.HighVoltageOff.ToString();

			mutXMLTools.CreateAttribute("PulserVoltageCpp", node_FTT2, doc).Value = this.PulserVoltageCpp.ToString();

			// The enum is stored as its integer value and cast back from int on load.
			mutXMLTools.CreateAttribute("PulserMode", node_FTT2, doc).Value = ((int)this.PulserMode).ToString();
			mutXMLTools.CreateAttribute("PulserBurstEnable", node_FTT2, doc).Value = this.PulserBurstEnable.ToString();
			mutXMLTools.CreateAttribute("PulserBurstCycles", node_FTT2, doc).Value = this.PulserBurstCycles.ToString();

			// The node is attached to the parent before its children are added. base.Serialize
			// then receives node_FTT2 as its parent, so base data nests inside it.
			parent.AppendChild(node_FTT2);

			// Writes one Channel node per physical input with the RX and TX probe ids, -1 for an
			// empty slot. AssignMembers reads these back in the same order.
			for (uint i= 0; i < this.GetMaxPhysicalInputs();i++)
			{
				XmlNode channelNode = mutXMLTools.AddObjectNode("Channel", "1", GetType(), doc);
			
				mutXMLTools.CreateAttribute("ProbeRXId", channelNode, doc).Value = this.m_rx_id_probes[(int)i].ToString();
				mutXMLTools.CreateAttribute("ProbeTXId", channelNode, doc).Value = this.m_tx_id_probes[(int)i].ToString();

				node_FTT2.AppendChild(channelNode);

			}


			// Child order is inputs, outputs, alarms, then channels. AssignMembers selects each
			// kind by node name, so this order only affects file layout.
			foreach (ivF1DigitalInput digital_input in this.m_digital_inputs)
			{
				
			   digital_input.Serialize(node_FTT2, doc);
			}
			foreach (ivF1DigitalOutput digital_output in this.m_digital_outputs)
			{
			   digital_output.Serialize(node_FTT2, doc);
			}

			foreach (ivGateAlarm gate_alarm in this.m_gate_alarms)
			{
			   gate_alarm.Serialize(node_FTT2, doc);
			}

			this.m_physical_channels.ForEach(ch => ch.Serialize(node_FTT2, doc));


			return base.Serialize(node_FTT2, doc);
		}

		public override XmlNode DeSerialize(XmlNode board_node)
		{
			XmlNode node_FTT2 = board_node;

			// Members are assigned only when VerifyNode returns 1. In every case base.DeSerialize
			// receives whatever node VerifyNode left in node_FTT2.
			int result = mutXMLTools.VerifyNode(null, this.NodeName, ref node_FTT2);

			if (result == 1)
			{
				AssignMembers(node_FTT2);
			}

			return base.DeSerialize(node_FTT2);
		}

		protected void AssignMembers(XmlNode node_FTT2)
		{
			bool member_result = false;
			uint member_result_uint = 0;
			int member_result_int = 0;

			// Each attribute is optional. A missing or unparsable value leaves the current
			// setting, which is already pushed to the wrapper through the property setter.
			XmlAttribute member = node_FTT2.Attributes["GlobalTXEnable"];
			if (member != null)
			{
				if (Boolean.TryParse(member.Value, out member_result))
				{
					this.GlobalTXEnable = member_result;
				}
			}

			member = node_FTT2.Attributes["HighVoltageOn"];
			if (member != null)
			{
				if (Boolean.TryParse(member.Value, out member_result))
				{
					this.HighVoltageOff = member_result;
				}

			 }

			member = node_FTT2.Attributes["PulserVoltageCpp"];
			if (member != null)
			{
				if (UInt32.TryParse(member.Value, out member_result_uint))
				{
					{
						this.PulserVoltageCpp = member_result_uint;
					}
				}

			}

			member = node_FTT2.Attributes["PulserMode"];
			if (member != null)
			{
				if (Int32.TryParse(member.Value, out member_result_int))
				{
					{
						this.PulserMode = (WF1_PULSE_MODE)member_result_int;
					}
				}
			}


			member = node_FTT2.Attributes["PulserBurstEnable"];
			if (member != null)
			{
				if (Boolean.TryParse(member.Value, out member_result))
				{
					this.PulserBurstEnable = member_result;
				}
			}
			member = node_FTT2.Attributes["PulserBurstCycles"];
			if (member != null)
			{
				if (UInt32.TryParse(member.Value, out member_result_uint))
				{
				   this.PulserBurstCycles = member_result_uint;
				}
			}

			// Clears every probe slot first, so slots with no matching Channel node end up empty
			// rather than keeping earlier probes.
			for (int index = 0; index < (int)this.GetMaxPhysicalInputs(); index++)
			{
				this.m_rx_id_probes[index] = -1;
				this.m_rx_probes[index] = null;
				this.m_tx_id_probes[index] = -1;
				this.m_tx_probes[index] = null;
			}


			XmlNodeList channelNodesList = node_FTT2.SelectNodes("Channel");

			int element = 0;
			// Channel nodes map by position: the first fills slot 0, the next slot 1. There must
			// be no more Channel nodes than probe slots.
			foreach (XmlNode channelNode in channelNodesList)
			{
	
				member = channelNode.Attributes["ProbeRXId"];
				if (member != null)
				{
					if (Int32.TryParse(member.Value, out member_result_int))
					{
						this.m_rx_id_probes[element] = member_result_int;
						// The probe object is looked up by id through the equipment's probe
						// holder, so the probes must be loaded before this runs.
						this.m_rx_probes[element] = m_equipment.ProbeHolder.ProbesById(member_result_int);
					}
				}

				member = channelNode.Attributes["ProbeTXId"];
				if (member != null)
				{
					if (Int32.TryParse(member.Value, out member_result_int))
					{
						this.m_tx_id_probes[element] = member_result_int;
						this.m_tx_probes[element] = m_equipment.ProbeHolder.ProbesById(member_result_int);
					}
				}
				element++;

			}


			// On a count mismatch this throws after the attributes and probe slots above have
			// already been applied, which leaves the module partly updated.
			XmlNodeList DigitalInputNodes = node_FTT2.SelectNodes("DigitalInput");
			if (DigitalInputNodes.Count != m_digital_inputs.Count )
			{
				throw new ivKernel.ivCalibrationFileException("Digital Input number invalid");
			}

			int i = 0;
			foreach (XmlNode digitalInputNode in DigitalInputNodes)
			{
				// Each node is matched to the list entry at the same position, so files must keep
				// the order that Serialize writes.
				m_digital_inputs[i].DeSerialize(digitalInputNode);
				i++;
			}


			XmlNodeList DigitalOutputNodes = node_FTT2.SelectNodes("DigitalOutput");
			if ( DigitalOutputNodes.Count != m_digital_outputs.Count)
			{
				throw new ivKernel.ivCalibrationFileException("Digital Output number invalid");
			}

			i=0;
			foreach (XmlNode digitalOutputNode in DigitalOutputNodes)
			{
				m_digital_outputs[i].DeSerialize(digitalOutputNode);
				i++;
			}

			XmlNodeList GateAlarmNodes = node_FTT2.SelectNodes("GateAlarm");
			if (GateAlarmNodes.Count != m_gate_alarms.Count)
			{
				throw new ivKernel.ivCalibrationFileException("Gate Alarm number invalid");
			}

			i=0;
			foreach (XmlNode gateAlarmNode in GateAlarmNodes)
			{
				m_gate_alarms[i].DeSerialize(gateAlarmNode);
				i++;
			}

			// Physical channel nodes are selected by the channel type's own node name, and there
			// must be exactly as many as there are channels, which is two.
			XmlNodeList Nodes = node_FTT2.SelectNodes(ivFTT2ElectronicChannel.NodeName);
			if (Nodes.Count != m_physical_channels.Count)
			{
				throw new ivKernel.ivCalibrationFileException("Physical chanels number invalid");
			}
			i = 0;
			foreach (XmlNode Node in Nodes)
			{
				m_physical_channels[i].DeSerialize(Node);
				i++;
			}

		}

	    public bool[] ReadDigitalInputs()
		{
			return ((WivFTT2)m_wrapper).ReadDigitalInputs();
		}
        public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
        {
            // Writes the same attributes and child objects as Serialize except the Channel
            // probe-id nodes, and ends with the base settings method.
            XmlNode node_FTT2 = mutXMLTools.AddObjectNode(this.NodeName, "1", this.GetType(), doc);

            mutXMLTools.CreateAttribute("GlobalTXEnable", node_FTT2, doc).Value = this.GlobalTXEnable.ToString();
            mutXMLTools.CreateAttribute("HighVoltageOn", node_FTT2, doc).Value = this.HighVoltageOff.ToString();

            mutXMLTools.CreateAttribute("PulserVoltageCpp", node_FTT2, doc).Value = this.PulserVoltageCpp.ToString();

            mutXMLTools.CreateAttribute("PulserMode", node_FTT2, doc).Value = ((int)this.PulserMode).ToString();
            mutXMLTools.CreateAttribute("PulserBurstEnable", node_FTT2, doc).Value = this.PulserBurstEnable.ToString();
            mutXMLTools.CreateAttribute("PulserBurstCycles", node_FTT2, doc).Value = this.PulserBurstCycles.ToString();

            parent.AppendChild(node_FTT2);



            foreach (ivF1DigitalInput digital_input in this.m_digital_inputs)
            {

                digital_input.Serialize(node_FTT2, doc);
            }
            foreach (ivF1DigitalOutput digital_output in this.m_digital_outputs)
            {
                digital_output.Serialize(node_FTT2, doc);
            }

            foreach (ivGateAlarm gate_alarm in this.m_gate_alarms)
            {
                gate_alarm.Serialize(node_FTT2, doc);
            }

			this.m_physical_channels.ForEach(ch => ch.Serialize(node_FTT2, doc));

            return base.SerializeSettingsUp(node_FTT2, doc);
        }

        public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
        {
            XmlNode node_FTT2 = board_node;

            // Same VerifyNode gating as DeSerialize, but the member step here reads nothing from
            // the node.
            int result = mutXMLTools.VerifyNode(null, this.NodeName, ref node_FTT2);

            if (result == 1)
            {
                AssignMembersSettingsUp(node_FTT2);
            }

            return base.DeSerializeSettingsUp(node_FTT2);
        }

        protected void AssignMembersSettingsUp(XmlNode node)
        {

        }
		public override int GetNumberOfDigitalInputs()
		{
			// A fixed count that does not come from the wrapper or from m_digital_inputs.
			return 4;
		}
		public bool HasPowerSupplyChannelsLoadedFromCalibration()
		{
			// True if at least one channel has LoadedRxProbePreamplifierSupplyOn set. With no
			// channels it would be false.
			return m_physical_channels.Any(ch => ch.LoadedRxProbePreamplifierSupplyOn);
		}
		public bool MustConfirmLoadedRxProbePreamplifierSupplyOn(ivFTT2ElectronicChannel ch)
		{
			// All three conditions must hold. For example, a channel loaded with supply on, now
			// off, whose RX probe has a preamplifier gives true. If its probe slot is empty, the
			// result is false.
			if (ch.LoadedRxProbePreamplifierSupplyOn && !ch.RxProbePreamplifierSupplyOn && ChannelHasProbeWithPreamplifier(ch.ChannelIndex))
			{
				return true;
			}

			return false;
		}
		public bool ChannelHasProbeWithPreamplifier(uint channelIndex)
		{
			// channelIndex selects an RX probe slot. An empty slot counts as having no
			// preamplifier.
			if (this.m_rx_probes[(int)channelIndex] == null) return false;
			return this.m_rx_probes[(int)channelIndex].HasPreamplifier();
		}
		public override bool ProgramHighLevel()
		{
			// Starts at true and ANDs in every channel's result. Like Program(ivFTT2), each
			// channel runs even after a failure, but the module-level ProgramConfig step is not
			// part of this method.
			bool result = true;
			this.m_physical_channels.ForEach(ch => result &= ch.ProgramHighLevel());
			return result;
		}

		#endregion
	}
}
