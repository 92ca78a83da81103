using System;
using System.Collections.Generic;
using System.Xml;
using WivF1;
using mutKernel;
using System.ComponentModel;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using ivKernel;

namespace ivF1
{
	/// <summary>
	/// FMI12 module: builds analog and digital inputs and outputs, encoders, encoder simulation and
	/// machine frame from the wrapper, clamps parameters before programming, and serializes them.
	/// </summary>
	public class ivFMI12 : ivF1Module
	{
		#region Properties
		
		protected ivElectronicList<ivF1AnalogInput> m_analog_inputs;
		protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
		protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;

		// Constant members
		protected Int16 m_max_analog_inputs;
		protected Int16 m_max_digital_inputs;
		protected Int16 m_max_digital_outputs;
		protected Int16 m_max_encoders;
		protected Int16 m_max_leds;		

		protected ivElectronicList<ivF1Encoder> m_encoders;

		private ivF1EncoderSimulation m_encoder_simulation;
		private ivMachineFrameFMI12 m_machine_frame;

		protected override string NodeName { get { return "FMI12"; } }

		/// <summary>
		/// A new empty list is returned on each read, so this module accepts no transmit modules.
		/// </summary>
		protected override List<WF1_MODULE_TYPE> AllowedTxModules
		{
			get
			{
				List<WF1_MODULE_TYPE> tx_modules = new List<WF1_MODULE_TYPE>();
				return tx_modules;
			}
		}
		#endregion    "Properties"

		#region Constructors
		/// <summary>
		/// Constructor from the driver
		/// </summary>
		public ivFMI12(ivF1Driver driver)
			: base(driver)
		{
			// The wrapper must be assigned before CreateConfiguration, which casts it to WivFMI12
			// and builds the resource lists from it.
			m_wrapper = new WivF1.WivFMI12(driver.Wrapper);
			CreateConfiguration();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="right"></param>
		public ivFMI12(ivFMI12 right)
			: base(right)
		{
			m_wrapper = new WivF1.WivFMI12(right.Driver.Wrapper);
			CreateConfiguration();
		}

        /// <summary>
        /// Deserialize constructor, deserializes already created wrapper object
        /// </summary>
        /// <param name="wrapper"></param>
        public ivFMI12(WivF1.WivFMI12 wrapper)
            : base(wrapper)
        {

        }

        #endregion    "Constructors"

		#region Methods
		#region Properties
		public override WivF1Module Wrapper
		{
			set
			{
				// Swapping to another wrapper empties the digital I/O and encoder lists, since
				// those objects belonged to the old wrapper; analog inputs are not cleared here
				// and no new lists are built.
				if (m_wrapper != value)
				{
					ClearDigitalInputs();
					ClearDigitalOutputs();
					ClearEncoders();
				}

				base.Wrapper = value;
			}
		}

		/// <summary>
		/// Accessor for a reference to an analog input object.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private ivF1AnalogInput GetAnalogInput(int index)
		{
			return (m_analog_inputs[index]);
		}

		/// <summary>
		/// Accessor for a reference to a digital input object.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private ivF1DigitalInput
			GetDigitalInput(int index)
		{
			return (m_digital_inputs[index]);
		}

		/// <summary>
		/// Accessor for a reference to a digital output object.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private ivF1DigitalOutput GetDigitalOutput(int index)
		{
			return (m_digital_outputs[index]);
		}

		/// <summary>
		/// Accessor for a reference to an encoder object.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private ivF1Encoder GetEncoder(int index)
		{
			return (m_encoders[index]);
		}
        /// <summary>
        /// Machine frame
        /// </summary>
		[Browsable(true)]
		[DisplayName("Machine frame definition")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivMachineFrameFMI12 MachineFrame
		{
			get{return m_machine_frame;}
			set{m_machine_frame = value;}
		}
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivF1EncoderSimulation EncoderSimulation
        {
            get { return m_encoder_simulation; }
            set { m_encoder_simulation = value; }
        }
        /// <summary>
        /// Encoders list
        /// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1Encoder> Encoders
		{
			get{return this.m_encoders;}
			set{this.m_encoders = value;}
		}
        /// <summary>
        /// Analog inputs list
        /// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1AnalogInput> AnalogInputs
		{
			get{return m_analog_inputs;}
			set{m_analog_inputs = value;}
		}
        /// <summary>
        /// Digital input list
        /// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1DigitalInput> DigitalInputs
		{
			get{return m_digital_inputs;}
			set{m_digital_inputs = value;}
		}
        /// <summary>
        /// Digital output list
        /// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ivElectronicList<ivF1DigitalOutput> DigitalOutputs
		{
			get{return m_digital_outputs;}
			set{m_digital_outputs = value;}
		}
        #endregion

        #region Pre-defined Parameter Accessors
        /// <summary>
		/// Returns the number of analog inputs
		/// </summary>
		/// <returns></returns>
		private int GetNumAnalogInputs()
		{
			return m_analog_inputs.Count;
		}

		/// <summary>
		/// Returns the number of digital inputs
		/// </summary>
		/// <returns></returns>
		private int GetNumDigitalInputs()
		{
			return m_digital_inputs.Count;
		}

		/// <summary>
		/// Returns the number of digital outputs
		/// </summary>
		/// <returns></returns>
		private int GetNumDigitalOuputs()
		{
			return m_digital_outputs.Count;
		}

		/// <summary>
		/// Returns the number of encoders
		/// </summary>
		/// <returns></returns>
		private int GetNumEncoders()
		{
			return m_encoders.Count;
		}
        #endregion

        #region Clear Section
        /// <summary>
		/// Clears all the resource objects in the analog input list
		/// </summary>
		public void ClearAnalogInputs()
		{
			m_analog_inputs.Clear();
		}
        /// <summary>
		/// Clears all the resource objects in the digital input list
		/// </summary>
		public void ClearDigitalInputs()
		{
			m_digital_inputs.Clear();
		}

		/// <summary>
		/// Clears all the resource objects in the digital output list
		/// </summary>
		public void ClearDigitalOutputs()
		{
			m_digital_outputs.Clear();
		}

		/// <summary>
		/// Clears all the resource objects in the encoder list
		/// </summary>
		public void ClearEncoders()
		{
			m_encoders.Clear();
		}
		#endregion

        /// <summary>
		/// Creates the resource objects of the module from the wrapper.
		/// </summary>
		protected override void CreateConfiguration()
		{
			// The four lists are replaced on every call, so objects built earlier are dropped, not
			// reused.
			base.CreateConfiguration();

			WivF1.WivFMI12 w = (WivF1.WivFMI12)m_wrapper;

			m_analog_inputs = new ivElectronicList<ivF1AnalogInput>();
			m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
			m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();
			m_encoders = new ivElectronicList<ivF1Encoder>();

			m_encoder_simulation = new ivF1EncoderSimulation(w.EncoderSimulation);
			m_machine_frame = new ivMachineFrameFMI12(w.MachineFrame); 

			for (uint i = 0; i < w.GetNumAnalogInputs(); i++)
			{
				ivF1AnalogInput analog_input = new ivF1AnalogInput(w.GetAnalogInput(i));
				m_analog_inputs.Add(analog_input);
			}

			for (uint i = 0; i < w.GetNumDigitalInputs(); i++)
			{
				ivF1DigitalInput digital_input = new ivF1DigitalInput(w.GetDigitalInput(i));
				m_digital_inputs.Add(digital_input);
			}


			for (uint i = 0; i < w.GetNumDigitalOuputs(); i++)
			{
				ivF1DigitalOutput digital_output = new ivF1DigitalOutput(w.GetDigitalOutput(i));
				m_digital_outputs.Add(digital_output);
			}


			for (uint i = 0; i < w.GetNumEncoders(); i++)
			{
				ivF1Encoder encoder = new ivF1Encoder(w.GetEncoder(i));
				m_encoders.Add(encoder);
			}
		}

		/// <summary>
		/// Program the timer
		/// </summary>
		/// <returns>True if the programming was successful</returns>
		public bool Program(ivTimer timer)
		{
			return ((WivF1.WivFMI12)m_wrapper).ProgramTimer();
		}

		/// <summary>
		/// Program the machine frame.
		/// </summary>
		/// <returns>True if the programming was successful</returns>
		public bool Program(ivMachineFrameFMI12 frame)
		{
			return ((WivF1.WivFMI12)m_wrapper).ProgramMachineFrame();
		}

        /// <summary>
        /// Program the simulated encoder.
        /// </summary>
        /// <returns>True if the programming was successful</returns>
        public bool Program(ivF1EncoderSimulation encoder)
        {
            return ((WivF1.WivFMI12)m_wrapper).ProgramEncoderSimulation();
        }
        
        /// <summary>
		/// Program an encoder.
		/// </summary>
		/// <param name="encoder"></param>
		/// <returns>True if the programming was successful</returns>
		public bool Program(ivF1Encoder encoder)
		{
			// An encoder not in the list gives IndexOf -1, which becomes 4294967295 after the cast
			// to uint.
			uint encoder_index = (uint)m_encoders.IndexOf(encoder);

			return ((WivF1.WivFMI12)m_wrapper).ProgramEncoder(encoder_index);
		}

		/// <summary>
		/// Program the digital input with the specified index (0,15)
		/// </summary>
		/// <returns>True if the programming was successful</returns>
		public bool Program(ivF1DigitalInput input)
		{
			mutLog.Add(mutLog.MessageTypes.ERROR, "Program FMI12 Digital Input", mutLog.CategoryTypes.HARDWARE);
			uint input_index = (uint)m_digital_inputs.IndexOf(input);

			// Check the parameters
			if (input.MinimumSignallingPeriod < 1562u)
				input.MinimumSignallingPeriod = 1562u;
			if (input.MinimumSignallingPeriod > 62500000u)
				input.MinimumSignallingPeriod = 62500000u;

			if (input.LogicalSignalId > 4095u)
				input.LogicalSignalId = 4095u;

			if (input.Filter > 15u)
				input.Filter = 15u;

			bool result = ((WivF1.WivFMI12)m_wrapper).ProgramDigitalInput(input_index);

			if (!result)
				mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FMI12 Digital Input", mutLog.CategoryTypes.HARDWARE);
			return result;
		}

		/// <summary>
		/// Program the digital output
		/// </summary>
		/// <returns>True if the programming was successful</returns>
		public bool Program(ivF1DigitalOutput output)
		{
			mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FMI12 Digital Output", mutLog.CategoryTypes.HARDWARE);

			// Check the parameters
			if (output.LogicalSignalId > 4095u)
				output.LogicalSignalId = 4095u;

			if (output.PulseDelay > 62500000u)
				output.PulseDelay = 62500000u;

			if (output.PulseWidth < 31250u)
				output.PulseWidth = 31250u;
			if (output.PulseWidth > 62500000u)
				output.PulseWidth = 62500000u;

			if (output.PulseDelayEncoderIndex > 11u)
				output.PulseDelayEncoderIndex = 11u;

			if (output.PulseResetSourceIndex > 7u)
				output.PulseResetSourceIndex = 7u;

			if (output.MinimumTogglePeriod < 31250u)
				output.MinimumTogglePeriod = 31250u;
			if (output.MinimumTogglePeriod > 62500000u)
				output.MinimumTogglePeriod = 62500000u;

			uint output_index = (uint)m_digital_outputs.IndexOf(output);
			bool result = ((WivF1.WivFMI12)m_wrapper).ProgramDigitalOutput(output_index);
			if (!result)
				mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FMI12 Digital Output", mutLog.CategoryTypes.HARDWARE);
			return result;
		}

		public bool Program(ivLed led)
		{
			uint led_index = (uint)m_leds.IndexOf(led);
			return ((WivF1.WivFMI12)m_wrapper).ProgramLed(led_index);
		}

		#region Serialize / DeSerialize
		/// <summary>
		/// Write the calibration data to an XML stream
		/// </summary>
		/// <param name="parent_node">Calibration parent node</param>
		/// <param name="doc">XML Documnet where the information is to be written</param>
		/// <returns>Calibration node</returns>
		public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
		{
			// The module node is attached first so every child serializer and base.Serialize write
			// inside it.
			XmlNode fmi12_node = mutXMLTools.AddObjectNode(this.NodeName, "1", this.GetType(), doc);
			parent.AppendChild(fmi12_node);

			// Child order here is machine frame, digital inputs, digital outputs, analog inputs,
			// encoders, encoder simulation; AssignMembers reads by element name, so this order is
			// not required for loading.
			m_machine_frame.Serialize(fmi12_node, doc);

			foreach (ivF1DigitalInput module in m_digital_inputs)
				module.Serialize(fmi12_node, doc);

			foreach (ivF1DigitalOutput module in m_digital_outputs)
				module.Serialize(fmi12_node, doc);


			foreach (ivF1AnalogInput module in m_analog_inputs)
				module.Serialize(fmi12_node, doc);


			foreach (ivF1Encoder module in m_encoders)
				module.Serialize(fmi12_node, doc);

            m_encoder_simulation.Serialize(fmi12_node, doc);

			XmlNode my_node = base.Serialize(fmi12_node, doc);

			return my_node;
		}

		/// <summary>
		/// Resovler DeSerialize.
		/// </summary>
		/// <param name="board_node">node</param>
		/// <returns>Calibration node</returns>
		public override XmlNode DeSerialize(XmlNode board_node)
		{
			XmlNode fmi12_module_node = board_node;

			// A null parent means board_node itself is verified as the FMI12 node.
			int return_val = mutXMLTools.VerifyNode(null, NodeName, ref fmi12_module_node);
			if (return_val == 1)
			{
				AssignMembers(fmi12_module_node);
			}

			return base.DeSerialize(fmi12_module_node);
		}

		/// <summary>
		/// Assigns the members from a configuration file to the class MEMBERS
		/// </summary>
		/// <param name="node_fmb4">The whole file stream</param>
		protected void AssignMembers(XmlNode node_fmi12)
		{
			m_machine_frame.DeSerialize(node_fmi12);

			// Each list in the file must match the hardware count exactly or loading stops with
			// ivCalibrationFileException; entries are matched to objects by position.
			XmlNodeList list = node_fmi12.SelectNodes("DigitalInput");
			if (list.Count != m_digital_inputs.Count)
			{
				throw (new ivCalibrationFileException("Digital Input number invalid"));
			}
			int i = 0;
			foreach (XmlNode node in list)
			{
				m_digital_inputs[i].DeSerialize(node);
				i++;
			}

			list = node_fmi12.SelectNodes("DigitalOutput");
			if (list.Count != m_digital_outputs.Count)
			{
				throw (new ivCalibrationFileException("Digital Output number invalid"));
			}
			i = 0;
			foreach (XmlNode node in list)
			{
				m_digital_outputs[i].DeSerialize(node);
				i++;
			}

			// Analog inputs are written by Serialize but not read back here.
			list = node_fmi12.SelectNodes("Encoder");
			if (list.Count != m_encoders.Count)
			{
				throw (new ivCalibrationFileException("Encoder number invalid"));
			}
			i = 0;
			foreach (XmlNode node in list)
			{
				m_encoders[i].DeSerialize(node);
				i++;
			}

            m_encoder_simulation.DeSerialize(node_fmi12);
        }

        public bool[] ReadDigitalInputs()
        {
            return ((WivF1.WivFMI12)m_wrapper).ReadDigitalInputs();
        }
		#endregion

		#region Set Up
		/// <summary>
		/// Write the calibration data to an XML stream
		/// </summary>
		/// <param name="parent_node">Calibration parent node</param>
		/// <param name="doc">XML Documnet where the information is to be written</param>
		/// <returns>Calibration node</returns>
		public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
		{
			// Same as Serialize except that the machine frame is left out.
			XmlNode fmi12_node = mutXMLTools.AddObjectNode(this.NodeName, "1", this.GetType(), doc);
			parent.AppendChild(fmi12_node);
			
			foreach (ivF1DigitalInput module in m_digital_inputs)
				module.Serialize(fmi12_node, doc);

			foreach (ivF1DigitalOutput module in m_digital_outputs)
				module.Serialize(fmi12_node, doc);

			foreach (ivF1AnalogInput module in m_analog_inputs)
				module.Serialize(fmi12_node, doc);

			foreach (ivF1Encoder module in m_encoders)
				module.Serialize(fmi12_node, doc);

            m_encoder_simulation.Serialize(fmi12_node, doc);

			XmlNode my_node = base.SerializeSettingsUp(fmi12_node, doc);

			return my_node;
		}

		public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
		{
			XmlNode fmi12_module_node = board_node;
			int return_val = mutXMLTools.VerifyNode(null, NodeName, ref fmi12_module_node);
			if (return_val == 1)
			{
				AssignMembersSettingsUp(fmi12_module_node);
			}
			return base.DeSerializeSettingsUp(fmi12_module_node);
		}

		protected void AssignMembersSettingsUp(XmlNode node)
		{

		}
		#endregion

		#region FREE
		/// <summary>
		/// Fixed count of 16, not taken from m_digital_inputs.Count.
		/// </summary>
		public override int GetNumberOfDigitalInputs()
		{
			return 16;
		}
		#endregion
		#endregion
	}
}
