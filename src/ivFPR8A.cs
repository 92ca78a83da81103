/*
 * Presents one hardware module to the rest of the program by forwarding its board flags, pulser
 * voltage and per-channel pulse-echo state to a WivFPR8A wrapper, and by mirroring the wrapper's
 * digital inputs, digital outputs and gate alarms as managed objects. CreateConfiguration builds
 * those lists in wrapper order and sizes four per-channel probe lists to GetMaxPhysicalInputs, so
 * a list position equals the index later handed back to the wrapper. Each Program overload logs,
 * in some cases clamps the item's values, asks the wrapper to push that item, and logs an error
 * when the wrapper returns false. Serialize and AssignMembers save and restore the flags,
 * per-channel data and child items as XML, and loading requires the file's child counts to match
 * the lists built from the wrapper.
 */
using System;
using System.Collections.Generic;
using ivKernel;
using mutKernel;
using ivF1Commands;
using WivF1;
using System.Xml;
using System.ComponentModel;
using mutGUIKernel;

namespace ivF1
{
    /// <summary>
    /// Module class that keeps the wrapper and the managed item lists in step; most state lives in
    /// the wrapper, and the lists only hold objects bound to the wrapper's items.
    /// </summary>
    public class ivFPR8A
        : ivF1Module
    {
        #region Fields

        /// <summary>
        /// maximum sampling frequency for digital filter
        /// </summary>
        public const double MAX_SAMPLING_FREQUENCY = 125;
        public const Int32 MAX_SAMPLING_FREQUENCY_PRESCALER = 16;

        public const uint MIN_NON_LIMITING_PULSER_VOLTAGE = 40;
        public const uint MIN_LIMITED_PULSE_WIDTH = 20;
        public const uint MAX_LIMITED_PULSE_WIDTH = 1000;

        public const uint MIN_PULSER_VOLTAGE = 20;
        public const uint MAX_PULSER_VOLTAGE = 300;

        public const uint MIN_PULSE_WIDTH = 15;
        public const uint MAX_PULSE_WIDTH = 1000;

        public const uint STEP_PULSE_WIDTH = 1;

        public const uint MAX_GAIN = 80;

        public const uint DEFAULT_PULSE_WIDTH = 100;

        //! digital_inputs
        protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
        //! digital_output
        protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;
        //! gate alarm
        protected ivElectronicList<ivGateAlarm> m_gate_alarms;

        //! rx probe id list
        protected List<Int32> m_rx_id_probes;
        //! tx probe id list
        protected List<Int32> m_tx_id_probes;

        //! rx probe list
        protected List<mutProbe> m_rx_probes;
        //! tx probe list
        protected List<mutProbe> m_tx_probes;
        #endregion // end Fields

        #region Properties

        /// <summary>
        /// Element name used both when writing the module node and when verifying a node during
        /// deserialization, so changing it makes files saved under the old name stop loading.
        /// </summary>
        protected override string NodeName
        {
            get
            {
                return "FPR8A";
            }
        }

        /// <summary>
        /// Returns a new list on every read, so changes a caller makes to the result are not kept.
        /// </summary>
        protected override List<WF1_MODULE_TYPE> AllowedTxModules
        {
            get
            {
                return new List<WivF1.WF1_MODULE_TYPE>() { WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A, WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A };
            }
        }
        #endregion // end Properties

        #region Properties

        /// <summary>
        /// Per-channel probe objects, one slot per physical input; CreateConfiguration and
        /// AssignMembers fill every slot with null.
        /// </summary>
        public List<mutProbe> RXProbes
        {
            get { return m_rx_probes; }
        }

        public List<mutProbe> TXProbes
        {
            get { return m_tx_probes; }
        }

        /// <summary>
        /// Per-channel probe ids; -1 marks a channel with no probe id, and these ids, not the probe
        /// objects, are what gets saved to XML.
        /// </summary>
        public List<Int32> RXIdProbes
        {
            get { return m_rx_id_probes; }
        }

        public List<Int32> TXIdProbes
        {
            get { return m_tx_id_probes; }
        }

        #endregion // end Properties


        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ivFPR8A(ivF1Driver driver)
            : base(driver)
        {
            // The wrapper must exist before CreateConfiguration, because that method casts
            // m_wrapper to WivFPR8A and reads its item counts.
            m_wrapper = new WivFPR8A(driver.Wrapper);
            CreateConfiguration();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ivFPR8A(WivFPR8A wrapper)
            : base(wrapper)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="right">instance to copy.</param>
        public ivFPR8A(ivFPR8A right)
            : base(right)
        {
            // The copy gets a new wrapper built from the source's driver wrapper, and its lists
            // are rebuilt from that wrapper instead of being copied from the source instance.
            m_wrapper = new WivFPR8A(right.Driver.Wrapper);
            CreateConfiguration();
        }
        #endregion // end Constructor

        #region Accessor

        public override WivF1Module Wrapper
        {
            set
            {
                // Only a different wrapper empties the lists; assigning the same wrapper leaves
                // the bound items in place.
                if (m_wrapper != value)
                {
                    // The lists are cleared here, not rebuilt, so after a wrapper change the
                    // counts read zero until CreateConfiguration runs again.
                    ClearDigitalInputs();
                    ClearDigitalOutputs();
                    ClearGateAlarms();
                }
                base.Wrapper = value;
            }
        }

        /// <summary>
        /// The index is cast to int for the list indexer, so an index at or past the count makes
        /// the list throw instead of reaching the wrapper.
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


        /// <summary>
        /// The converter lets a property grid expand the list into its items; the setter replaces
        /// the list without rebinding it to the wrapper.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1DigitalInput> DigitalInputs
        {
            get { return m_digital_inputs; }
            set { m_digital_inputs = value; }
        }

        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1DigitalOutput> DigitalOutputs
        {
            get { return m_digital_outputs; }
            set { m_digital_outputs = value; }
        }

        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivGateAlarm> GateAlarms
        {
            get { return m_gate_alarms; }
            set { m_gate_alarms = value; }
        }

        public bool GlobalTXEnable
        {
            // Every board-level property reads and writes the wrapper directly, so nothing is
            // cached in this class and a change only reaches hardware through the matching Program
            // call.
            get { return ((WivFPR8A)m_wrapper).GlobalTXEnable; }
            set { ((WivFPR8A)m_wrapper).GlobalTXEnable = value; }
        }

        public bool HighVoltageOff
        {
            get { return ((WivFPR8A)m_wrapper).HighVoltageOff; }
            set { ((WivFPR8A)m_wrapper).HighVoltageOff = value; }
        }

        public bool NearFieldMatchinOn
        {
            get { return ((WivFPR8A)m_wrapper).NearFieldMatchinOn; }
            set { ((WivFPR8A)m_wrapper).NearFieldMatchinOn = value; }
        }

        public uint PulserVoltage
        {
            get { return ((WivFPR8A)m_wrapper).PulserVoltage; }
            set { ((WivFPR8A)m_wrapper).PulserVoltage = value; }
        }

        #endregion // end Accessors

        #region Methods


        /// <summary>
        /// gets the number of digital inputs
        /// </summary>
        /// <returns>the number of digital inputs</returns>
        public Int32 GetNumDigitalInputs()
        {
            // Counts what CreateConfiguration built from the wrapper, which can differ from the
            // fixed value returned by GetNumberOfDigitalInputs.
            return m_digital_inputs.Count;
        }

        /// <summary>
        /// gets the number of digital outputs
        /// </summary>
        /// <returns>the number of digital outputs</returns>
        public Int32 GetNumDigitalOuputs()
        {
            return m_digital_outputs.Count;
        }

        /// <summary>
        /// gets the number of gate alarms
        /// </summary>
        /// <returns>the number of gate alarms</returns>
        public Int32 GetNumGateAlarms()
        {
            return m_gate_alarms.Count;
        }

        /// <summary>
        /// Sets the number of channels used by the probe lists and by the per-channel loops in
        /// InitializeDefaultsValues and both serialization methods.
        /// </summary>
        public UInt32 GetMaxPhysicalInputs()
        {
            return ((WivFPR8A)m_wrapper).GetMaxPhysicalInputs();
        }

        /// <summary>
        /// Stores the pulse-echo flag for one channel in the wrapper only; ProgramPulseEchoModeOn
        /// must follow for the change to be programmed.
        /// </summary>
        public void SetPulseEchoModeOn(UInt32 channel, bool value)
        {
            ((WivFPR8A)m_wrapper).SetPulseEchoModeOn(channel, value);
        }

        public bool GetPulseEchoModeOn(UInt32 channel)
        {
            return ((WivFPR8A)m_wrapper).GetPulseEchoModeOn(channel);
        }

        #region Create / Clear

        /// <summary>
        /// clears digital input configuration
        /// </summary>
        protected void ClearDigitalInputs()
        {
            m_digital_inputs.Clear();
        }

        /// <summary>
        /// clears digital output configuration
        /// </summary>
        protected void ClearDigitalOutputs()
        {
            m_digital_outputs.Clear();
        }

        /// <summary>
        /// clears gate alarm configuration
        /// </summary>
        protected void ClearGateAlarms()
        {
            m_gate_alarms.Clear();
        }
        #endregion

        /// <summary>
        /// Rebuilds all lists from the current wrapper, so any item objects or probe ids held
        /// before the call are replaced.
        /// </summary>
        protected override void CreateConfiguration()
        {
            base.CreateConfiguration();

            // The cast fails if m_wrapper is not a WivFPR8A, so both constructors that call this
            // method set that wrapper type first.
            WivFPR8A wrapper = (WivFPR8A)m_wrapper;
            m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
            m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();
            m_gate_alarms = new ivElectronicList<ivGateAlarm>();
            m_rx_id_probes = new List<Int32>();
            m_tx_id_probes = new List<Int32>();
            m_rx_probes = new List<mutProbe>();
            m_tx_probes = new List<mutProbe>();



            // Items are added in wrapper index order, which is what lets the Program overloads
            // turn a list position from IndexOf into the wrapper index.
            for (UInt32 i = 0; i < wrapper.GetNumDigitalInputs(); ++i)
            {
                // Each item is built from the wrapper's item and its Wrapper property is then set
                // to the same object, so the managed item and the wrapper share one underlying
                // element.
                ivF1DigitalInput new_digital_input = new ivF1DigitalInput(wrapper.GetDigitalInput(i));
                new_digital_input.Wrapper = wrapper.GetDigitalInput(i);
                m_digital_inputs.Add(new_digital_input);
            }
            for (UInt32 i = 0; i < wrapper.GetNumDigitalOutputs(); ++i)
            {
                ivF1DigitalOutput new_digital_output = new ivF1DigitalOutput(wrapper.GetDigitalOutput(i));
                new_digital_output.Wrapper = wrapper.GetDigitalOutput(i);
                m_digital_outputs.Add(new_digital_output);
            }
            for (UInt32 i = 0; i < wrapper.GetNumGateAlarms(); ++i)
            {
                ivGateAlarm new_ga = new ivGateAlarm(wrapper.GetGateAlarm(i));
                new_ga.Wrapper = wrapper.GetGateAlarm(i);
                m_gate_alarms.Add(new_ga);
            }
            // Each of the four per-channel lists gets one entry per physical input; for example, 8
            // physical inputs give 8 ids of -1 and 8 null probes in each list, which AssignMembers
            // later indexes by channel.
            for (UInt32 i = 0; i < wrapper.GetMaxPhysicalInputs(); ++i)
            {
                m_rx_id_probes.Add(-1);
                m_rx_probes.Add(null);
                m_tx_id_probes.Add(-1);
                m_tx_probes.Add(null);
            }

        }
        
        /// <summary>
        /// The timer argument is not read; the wrapper programs its own timer state.
        /// </summary>
        public bool Program(ivTimer timer)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8A Timer", mutLog.CategoryTypes.Program);

            bool ret = ((WivFPR8A)m_wrapper).ProgramTimer();

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Timer", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

        public bool Program(ivF1DigitalInput input)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.ERROR, "Program FPR8A Digital Input", mutLog.CategoryTypes.Program);

            // The index is the input's position in m_digital_inputs, which matches the wrapper
            // index because CreateConfiguration added inputs in wrapper order.
            UInt32 index = (uint)m_digital_inputs.IndexOf(input);

            //! test if value is valid
            if (input.MinimumSignallingPeriod < 416667)
                input.MinimumSignallingPeriod = 416667;
            // Values are clamped on the input object before programming, so the caller's object
            // keeps the clamped value afterwards; for example, a MinimumSignallingPeriod of 100000
            // becomes 416667, LogicalSignalId 5000 becomes 4095 and Filter 20 becomes 15.
            if (input.MinimumSignallingPeriod > 62500000)
                input.MinimumSignallingPeriod = 62500000;

            //! test if value is valid
            if (input.LogicalSignalId > 4095)
                input.LogicalSignalId = 4095;

            //! test if value is valid
            if (input.Filter > 15)
                input.Filter = 15;

            // The wrapper is given only the index, so the clamped values have to be stored on the
            // input object before this call for the wrapper to see them.
            bool ret = ((WivFPR8A)m_wrapper).ProgramDigitalInput(index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Digital Input", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

        public bool Program(ivF1DigitalOutput output)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8A Digital Output", mutLog.CategoryTypes.Program);

            // Position in m_digital_outputs, matching the wrapper index for the same reason as for
            // digital inputs.
            UInt32 index = (uint)m_digital_outputs.IndexOf(output);

            //! test if value is valid
            if (output.LogicalSignalId > 4095)
                output.LogicalSignalId = 4095;

            // PulseDelay has only an upper bound, while PulseWidth and MinimumTogglePeriod are
            // held in [312500, 62500000]; for example, a PulseWidth of 1000 becomes 312500.
            if (output.PulseDelay > 62500000)
                output.PulseDelay = 62500000;
            if (output.PulseWidth < 312500)
                output.PulseWidth = 312500;
            if (output.PulseWidth > 62500000)
                output.PulseWidth = 62500000;
            // PulseResetSourceIndex is capped at 3, so 7 becomes 3, while values from 0 to 3 pass
            // through unchanged.
            if (output.PulseResetSourceIndex > 3)
                output.PulseResetSourceIndex = 3;

            if (output.MinimumTogglePeriod < 312500)
                output.MinimumTogglePeriod = 312500;
            if (output.MinimumTogglePeriod > 62500000)
                output.MinimumTogglePeriod = 62500000;


            bool ret = ((WivFPR8A)m_wrapper).ProgramDigitalOutput(index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Digital Output", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

        public bool Program(ivGateAlarm gate_alarm)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8A Gate Alarm", mutLog.CategoryTypes.Program);

            // Gate alarms are programmed without any clamping here; the wrapper receives only the
            // alarm's list position.
            UInt32 index = (uint)m_gate_alarms.IndexOf(gate_alarm);

            bool ret = ((WivFPR8A)m_wrapper).ProgramGateAlarm(index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Gate Alarm", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

        public bool Program(ivLed led)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8A Led", mutLog.CategoryTypes.Program);

            // Looks up the led in m_leds, which this class does not create, so leds follow the
            // base class's list order.
            UInt32 index = (uint)m_leds.IndexOf(led);

            bool ret = ((WivFPR8A)m_wrapper).ProgramLed(index);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Led", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

        /// <summary>
        /// Programs the board-level configuration held in the wrapper (flags and pulser voltage set
        /// through the properties); the argument itself is not read.
        /// </summary>
        public bool Program(ivFPR8A fpr8A)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8A Config", mutLog.CategoryTypes.Program);

            bool ret = ((WivFPR8A)m_wrapper).ProgramConfig();

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Config", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

         public bool ProgramPulseEchoModeOn(UInt32 channel)
        {
            //! Build log message
            mutLog.Add(mutLog.MessageTypes.INFORMATION, "Program FPR8A Pulse Echo mode", mutLog.CategoryTypes.Program);

            // Sends the pulse-echo flag stored by SetPulseEchoModeOn for this channel to the
            // hardware.
            bool ret = ((WivFPR8A)m_wrapper).ProgramPulseEchoModeOn(channel);

            if (!ret)
            {
                mutLog.Add(mutLog.MessageTypes.ERROR, "Error Programming FPR8A Pulse Echo mode", mutLog.CategoryTypes.Program);
            }

            return ret;
        }

        /// <summary>
        /// Static but not const, so the value is shared by all instances and can be changed at run
        /// time.
        /// </summary>
        public static UInt32 PULSER_VOLTAGE_STEP = 1;


        /// <summary>
        /// Sets the board properties, programs the configuration once, then turns pulse-echo off
        /// and programs it for each physical channel in turn; the properties must be set before
        /// Program(this) so that call sends the new values.
        /// </summary>
        public void InitializeDefaultsValues()
        {
            PulserVoltage = ivFPR8A.DEFAULT_PULSE_WIDTH;
            NearFieldMatchinOn = false;
            HighVoltageOff = false;
            GlobalTXEnable = true;

            // The Program result is not checked, so a failed configuration still lets the
            // per-channel loop run.
            Program(this);

            WivFPR8A wrapper = (WivFPR8A)m_wrapper;
            for (UInt32 i = 0; i < wrapper.GetMaxPhysicalInputs(); ++i)
            {
                SetPulseEchoModeOn(i, false);
                // Each channel is programmed right after its flag is set, so a failure on one
                // channel does not stop the rest.
                ProgramPulseEchoModeOn(i);
            }
        }
        #endregion // end Methods

        #region Serialization

        /// <summary>
        /// Serialize Object.
        /// </summary>
        /// <param name="parent">parent object.</param>
        /// <param name="doc">Xml document where to serialize.</param>
        /// <returns>Xml node created.</returns>
        public override System.Xml.XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {
            // The module node is built first and its attributes hold the board flags as text from
            // bool and uint ToString, which AssignMembers parses back.
            System.Xml.XmlNode node_obj = mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);
            mutXMLTools.CreateAttribute("GlobalTXEnable", node_obj, doc).Value = GlobalTXEnable.ToString();
            // The attribute is named HighVoltageOn but carries the HighVoltageOff value, and
            // AssignMembers reads the same name back into HighVoltageOff, so the pair round-trips.
            mutXMLTools.CreateAttribute("HighVoltageOn", node_obj, doc).Value = HighVoltageOff.ToString();
            mutXMLTools.CreateAttribute("NearFieldMatchinOn", node_obj, doc).Value = NearFieldMatchinOn.ToString();
            mutXMLTools.CreateAttribute("PulserVoltage", node_obj, doc).Value = PulserVoltage.ToString();

            // The node is attached to the parent before children are added, so the Channel and
            // item nodes end up under the module node in this order.
            parent.AppendChild(node_obj);

            // One Channel node per physical input, written in channel order; AssignMembers relies
            // on that order, since it assigns channel numbers by position and not by any
            // attribute.
            for (UInt32 i = 0; i < GetMaxPhysicalInputs(); ++i)
            {
                XmlNode node_channel = mutXMLTools.AddObjectNode("Channel", "1", GetType(), doc);
                mutXMLTools.CreateAttribute("PulseEcho", node_channel, doc).Value = GetPulseEchoModeOn(i).ToString();
                // Only probe ids are written, not probe objects; -1 is written for a channel with
                // no id.
                mutXMLTools.CreateAttribute("ProbeRXId", node_channel, doc).Value = m_rx_id_probes[(int)i].ToString();
                mutXMLTools.CreateAttribute("ProbeTXId", node_channel, doc).Value = m_tx_id_probes[(int)i].ToString();
                node_obj.AppendChild(node_channel);
            }

            // Each item writes its own node under the module node; AssignMembers later matches
            // these nodes to the lists by position and count.
            foreach (var item in m_digital_inputs)
            {
                item.Serialize(node_obj, doc);
            }

            foreach (var item in m_digital_outputs)
            {
                item.Serialize(node_obj, doc);
            }

            foreach (var item in m_gate_alarms)
            {
                item.Serialize(node_obj, doc);
            }
                
            // The base class gets the module node as its parent, so base data is nested inside
            // this module's node.
            return base.Serialize(node_obj, doc);
        }


        /// <summary>
        /// DeSerialize object.
        /// </summary>
        /// <param name="board_node">node used for deserializing.</param>
        public override XmlNode DeSerialize(XmlNode board_node)
        {
            XmlNode node = board_node;
            // When verification fails, no member is assigned and current values stay, but the base
            // class still deserializes from the node.
            if (mutXMLTools.VerifyNode(null, NodeName, ref node) == mutXMLTools.VERIFY_NODE_VALID)
            {
                AssignMembers(node);
            }

            return base.DeSerialize(node);
        }

        /// <summary>
        /// Function called after DeSerialize to assign values to the members of the class.
        /// </summary>
        /// <param name="node_fpr8A">node of type ivF1Fpr8A.</param>
        protected void AssignMembers(XmlNode node_fpr8A)
        {
            // Each attribute is optional: a missing attribute or one that fails to parse leaves
            // the current property value unchanged.
            bool value_bool = false;
            uint value_uint = 0;
            int value_int = 0;

            XmlAttribute xml_attr = node_fpr8A.Attributes["GlobalTXEnable"];
            if (xml_attr != null)
            {
                if (bool.TryParse(xml_attr.Value, out value_bool))
                    GlobalTXEnable = value_bool;
            }

            xml_attr = node_fpr8A.Attributes["HighVoltageOn"];
            if (xml_attr != null)
            {
                if (bool.TryParse(xml_attr.Value, out value_bool))
                    HighVoltageOff = value_bool;
            }

            xml_attr = node_fpr8A.Attributes["NearFieldMatchinOn"];
            if (xml_attr != null)
            {
                if (bool.TryParse(xml_attr.Value, out value_bool))
                    NearFieldMatchinOn = value_bool;
            }

            // A PulserVoltage that does not parse as uint, such as "-5" or "abc", is ignored and
            // the wrapper keeps its voltage.
            xml_attr = node_fpr8A.Attributes["PulserVoltage"];
            if (xml_attr != null)
            {
                if (uint.TryParse(xml_attr.Value, out value_uint))
                    PulserVoltage = value_uint;
            }

            // All probe ids are reset to -1 and probe objects to null before reading, so a channel
            // with no Channel node or no id attribute ends up with no probe.
            for (int i = 0; i < (int)GetMaxPhysicalInputs(); ++i)
            {
                m_rx_id_probes[i] = -1;
                m_rx_probes[i] = null;
                m_tx_id_probes[i] = -1;
                m_tx_probes[i] = null;
            }

            // Channel numbers come from document order; the third Channel node sets channel 2,
            // whatever else it contains.
            XmlNodeList list = node_fpr8A.SelectNodes("Channel");
            Int32 channel = 0;
            foreach (XmlNode node_channel in list)
            {
                xml_attr = node_channel.Attributes["PulseEcho"];
                if (xml_attr != null)
                {
                    // Only the stored flag is set; nothing here calls ProgramPulseEchoModeOn, so
                    // hardware is not updated by loading.
                    if (bool.TryParse(xml_attr.Value, out value_bool))
                        SetPulseEchoModeOn((UInt32)channel, value_bool);
                }
                xml_attr = node_channel.Attributes["ProbeRXId"];
                if (xml_attr != null)
                {
                    if (int.TryParse(xml_attr.Value, out value_int))
                        m_rx_id_probes[channel] = value_int;
                }
                xml_attr = node_channel.Attributes["ProbeTXId"];
                if (xml_attr != null)
                {
                    if (int.TryParse(xml_attr.Value, out value_int))
                        m_tx_id_probes[channel] = value_int;
                }
                // The counter advances even when a Channel node has no usable attributes, which
                // keeps later nodes on their positions.
                channel++;
            }

            // Digital Input
            list = node_fpr8A.SelectNodes("DigitalInput");
            // The file must hold exactly as many DigitalInput nodes as the wrapper gave; for
            // example, 3 nodes against 4 built inputs throw ivCalibrationFileException before any
            // input is loaded.
            if (list.Count != m_digital_inputs.Count)
                throw (new ivCalibrationFileException("Digital Input number invalid"));

            channel = 0;
            foreach (XmlNode node_channel in list)
            {
                // Nodes are applied by position, so the first DigitalInput node goes to the input
                // at wrapper index 0.
                m_digital_inputs[channel].DeSerialize(node_channel);
                channel++;
            }

            // Digital Output
            list = node_fpr8A.SelectNodes("DigitalOutput");
            if (list.Count != m_digital_outputs.Count)
                throw (new ivCalibrationFileException("Digital Output number invalid"));

            channel = 0;
            foreach (XmlNode node_channel in list)
            {
                m_digital_outputs[channel].DeSerialize(node_channel);
                channel++;
            }

            // Gate Alarm
            list = node_fpr8A.SelectNodes("GateAlarm");
            if (list.Count != m_gate_alarms.Count)
                throw (new ivCalibrationFileException("Gate Alarm number invalid"));

            channel = 0;
            foreach (XmlNode node_channel in list)
            {
                m_gate_alarms[channel].DeSerialize(node_channel);
                channel++;
            }

        }
        #endregion // end Serialization

        /// <summary>
        /// Reads the current input states through the wrapper; the array length is set by the
        /// wrapper, not by m_digital_inputs.
        /// </summary>
        public bool[] ReadDigitalInputs()
        {
            return ((WivFPR8A)m_wrapper).ReadDigitalInputs();
        }

        public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
        {
            System.Xml.XmlNode node_obj = mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);
            mutXMLTools.CreateAttribute("GlobalTXEnable", node_obj, doc).Value = GlobalTXEnable.ToString();
            mutXMLTools.CreateAttribute("HighVoltageOn", node_obj, doc).Value = HighVoltageOff.ToString();
            mutXMLTools.CreateAttribute("NearFieldMatchinOn", node_obj, doc).Value = NearFieldMatchinOn.ToString();
            mutXMLTools.CreateAttribute("PulserVoltage", node_obj, doc).Value = PulserVoltage.ToString();

            // Attached to the parent before the child items are added, as in Serialize.
            parent.AppendChild(node_obj);

            foreach (var item in m_digital_inputs)
            {
                item.Serialize(node_obj, doc);
            }

            foreach (var item in m_digital_outputs)
            {
                item.Serialize(node_obj, doc);
            }

            foreach (var item in m_gate_alarms)
            {
                item.Serialize(node_obj, doc);
            }

            // Base settings are nested under this module's node, matching the structure
            // DeSerializeSettingsUp expects.
            return base.SerializeSettingsUp(node_obj, doc);
        }

        /// <summary>
        /// Verifies the node by name as DeSerialize does, then always passes it on to the base
        /// class.
        /// </summary>
        public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
        {
            XmlNode node = board_node;
            if (mutXMLTools.VerifyNode(null, NodeName, ref node) == mutXMLTools.VERIFY_NODE_VALID)
            {
                AssignMembersSettingsUp(node);
            }

            return base.DeSerializeSettingsUp(node);
        }

        /// <summary>
        /// Takes no values from the node, so loading through this path changes only what the base
        /// class reads.
        /// </summary>
        protected void AssignMembersSettingsUp(XmlNode node)
        {

        }

        override public Int32 GetNumberOfDigitalInputs()
        {
            // Returns a fixed count that does not depend on the wrapper or on
            // m_digital_inputs.Count.
            return 4;
        }
    }
}
