/*
 * Models a 128-channel phased-array module whose settings live in a WivFPA128M wrapper.
 * Construction reads the wrapper's digital inputs, outputs, gate alarms, physical channels and
 * focal laws into local lists, and each local object wraps the matching wrapper element.
 * Properties such as pulser voltage and TX enable read and write the wrapper directly. Each
 * Program overload clamps the item's fields where limits apply, finds the item's position in the
 * local list and asks the wrapper to send it, logging an error when the call returns false.
 * Serialize and DeSerialize move the same state to and from XML, matching child elements to the
 * existing lists by position, so the lists must be built before loading. Adding, removing and
 * clearing focal laws changes the local list and the wrapper together, which keeps their indexes
 * aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WivF1;
using ivKernel;
using System.Xml;
using mutKernel;
using ivGUIKernel;
using ivF1;

using System.ComponentModel;


namespace ivF1
{
  /// <summary>
  /// Pairs each hardware element of the wrapper with a local object. m_wrapper comes from the base
  /// class and is cast to WivFPA128M wherever module-specific calls are made, so any other wrapper
  /// type fails those casts with InvalidCastException.
  /// </summary>
  public class ivFPA128M : ivF1PhasedArrayModule
  {
    public const int SCAN_PRF_SAFETY_WINDOW = 10;

    public const double MAX_SAMPLING_FREQUENCY = 125.0;
    public const int MAX_SAMPLING_FREQUENCY_PRESCALER = 16;

    public const uint MIN_PULSE_WIDTH = 20;
    public const uint MAX_PULSE_WIDTH = 500;
    public const uint STEP_PULSE_WIDTH = 2;
    public const uint MAX_GAIN = 100;

    public const uint DEFAULT_PULSE_WIDTH = 100;

    public const int APERTURE_SIZE = 32;
    public const int NUMBER_OF_CHANNELS = 128;
    
    /// <summary>
    /// Focal laws in the same order as the wrapper's own list. AddFocalLaw, RemoveFocalLawRX and
    /// ClearFocalLaws change both lists, so index i names the same law on each side.
    /// </summary>
    private List<ivFPA128MFocalLaw> m_focal_laws;

    protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
    protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;
    protected ivElectronicList<ivGateAlarm> m_gate_alarms;
    /// <summary>
    /// One entry per physical channel reported by the wrapper, filled by CreateConfiguration.
    /// Program(channel) and XML loading both rely on an entry's position here matching the
    /// wrapper's channel index.
    /// </summary>
    protected ivElectronicList<ivFPA128MPhysicalChannel> m_array_channels;

    protected override string NodeName
    { get { return "FPA128M"; } }

    protected override List<WF1_MODULE_TYPE> AllowedTxModules
    {
      get
      { return new List<WF1_MODULE_TYPE>() { WF1_MODULE_TYPE.WF1_MODULE_FPA128M }; }
    }
    public List<ivFPA128MFocalLaw> FocalLaws
    {
      get
      { return m_focal_laws; }
      set
      { m_focal_laws = value; }
    }
    /// <summary>
    /// Creates a new wrapper on the driver's wrapper and then builds the local lists from it, so
    /// the lists reflect whatever the wrapper reports at that moment.
    /// </summary>
    public ivFPA128M(ivF1Driver driver)
      : base(driver)
    {
      m_wrapper = new WivFPA128M(driver.Wrapper);
      CreateConfiguration();
    }
    public ivFPA128M(WivFPA128M wrapper)
      : base(wrapper)
    {}

    /// <summary>
    /// Builds a fresh wrapper from the source module's driver instead of reusing the source's
    /// wrapper, then rebuilds the lists from that new wrapper.
    /// </summary>
    public ivFPA128M(ivFPA128M right)
      : base(right)
    {
      m_wrapper = new WivFPA128M(right.Driver.Wrapper);

      CreateConfiguration();
    }

    public override WivF1Module Wrapper
    {
      set
      {
        // Clearing runs before base.Wrapper is assigned, so ClearFocalLaws also empties the focal
        // laws held by the outgoing wrapper. Assigning the same wrapper again keeps everything.
        if (m_wrapper != value)
        {
          ClearFocalLaws();
          ClearDigitalInputs();
          ClearDigitalOutputs();
          ClearGateAlarms();
          ClearChannels();
        }

        base.Wrapper = value;
      }
    }


    public ivF1DigitalInput GetDigitalInput(uint index)
    { return m_digital_inputs[(int)index]; }

    public ivF1DigitalOutput GetDigitalOutput(uint index)
    { return m_digital_outputs[(int)index]; }

    public ivGateAlarm GetGateAlarm(uint index)
    { return m_gate_alarms[(int)index]; }
    public ivFPA128MPhysicalChannel GetChannel(uint index)
    { return m_array_channels[(int)index]; }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ivElectronicList<ivF1DigitalInput> DigitalInputs
    {
      get
      { return m_digital_inputs; }
      set
      { m_digital_inputs = value; }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ivElectronicList<ivF1DigitalOutput> DigitalOutputs
    {
      get
      { return m_digital_outputs; }
      set
      { m_digital_outputs = value; }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
  public ivElectronicList<ivGateAlarm> GateAlarms
  {
    get
    { return m_gate_alarms; }
    set
    { m_gate_alarms = value; }
  }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ivElectronicList<ivFPA128MPhysicalChannel> Channels
    {
      get
      { return m_array_channels; }
      set
      { m_array_channels = value; }
    }

    /// <summary>
    /// Nothing is stored here: each read and write goes to the wrapper, so the value is whatever
    /// the wrapper currently holds, as with HighVoltageOff and PulserVoltage below.
    /// </summary>
    public bool GlobalTXEnable
    {
      get
      { return ((WivFPA128M)m_wrapper).GlobalTXEnable; }
      set
      { ((WivFPA128M)m_wrapper).GlobalTXEnable = value; }
    }

    public bool HighVoltageOff
    {
      get
      {
        return ((WivFPA128M)m_wrapper).HighVoltageOff;
      }
      set
      {
        ((WivFPA128M)m_wrapper).HighVoltageOff = value;
      }
    }

    public uint PulserVoltage
    {
      get
      {
        return ((WivFPA128M)m_wrapper).PulserVoltage;
      }
      set
      {
        ((WivFPA128M)m_wrapper).PulserVoltage = value;
      }
    }

    public int GetNumDigitalInputs()
    { return m_digital_inputs.Count; }
    public int GetNumDigitalOuputs()
    { return m_digital_outputs.Count; }
    public int GetNumGateAlarms()
    { return m_gate_alarms.Count; }
    public int GetNumChannels()
    { return m_array_channels.Count; }

    public uint GetMaxPhysicalInputs()
    {
      return ((WivFPA128M)m_wrapper).GetMaxPhysicalInputs();
    }

    protected void ClearChannels()
    {
      m_array_channels.Clear();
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
  /// Runs the base setup first, then recreates each list empty and fills it by index from the
  /// wrapper, so any earlier local objects are dropped. The channel loop counts up to
  /// GetMaxPhysicalChannels rather than a plain channel count.
  /// </summary>
  protected override void CreateConfiguration()
  {
    base.CreateConfiguration();

    WivFPA128M fpa128m = (WivFPA128M)m_wrapper;

    m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
    m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();

    m_gate_alarms = new ivElectronicList<ivGateAlarm>();
    m_array_channels = new ivElectronicList<ivFPA128MPhysicalChannel>();
    m_probes = new List<ivF1ArrayProbe>();

    for (uint index = 0; index < fpa128m.GetNumDigitalInputs(); index++)
    {
      // Each local object receives the same wrapper element twice, once through its constructor
      // and once through its Wrapper setter.
      ivF1DigitalInput value = new ivF1DigitalInput(fpa128m.GetDigitalInput(index));
      value.Wrapper = fpa128m.GetDigitalInput(index);
      m_digital_inputs.Add(value);
    }

    for (uint index = 0; index < fpa128m.GetNumDigitalOutputs(); index++)
    {
      ivF1DigitalOutput value = new ivF1DigitalOutput(fpa128m.GetDigitalOutput(index));
      value.Wrapper = fpa128m.GetDigitalOutput(index);
      m_digital_outputs.Add(value);
    }

    for (uint index = 0; index < fpa128m.GetNumGateAlarms(); index++)
    {
      ivGateAlarm value = new ivGateAlarm(fpa128m.GetGateAlarm(index));
      value.Wrapper = fpa128m.GetGateAlarm(index);
      m_gate_alarms.Add(value);
    }

    for (uint index = 0; index < fpa128m.GetMaxPhysicalChannels(); index++)
    {
      ivFPA128MPhysicalChannel channel = new ivFPA128MPhysicalChannel(fpa128m.GetChannel(index));
      channel.Wrapper = fpa128m.GetChannel(index);
      m_array_channels.Add(channel);
    }
      
    m_focal_laws = new List<ivFPA128MFocalLaw>();
    // Each focal law wraps the wrapper's entry at the same position, which keeps the two lists
    // aligned from the start.
    for (int i = 0; i < fpa128m.GetFocalLawsSize(); i++)
    {
      m_focal_laws.Add(new ivFPA128MFocalLaw(fpa128m.GetFocalLawIndex(i)));
    }
  }

  /// <summary>
  /// Zeroes every channel's calibration gain and TX and RX delays and enables the channel, then
  /// sends all channels in one wrapper call. With no channels, only that call is made.
  /// </summary>
  public bool ProgramResetCalibrationParameters()
  {
    mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Reset Calibration Parameters", mutLog.CategoryTypes.CAT_F1HW);

    for (int i = 0; i < m_array_channels.Count; i++)
    {
      m_array_channels[i].CalibrationDigitalGain = 0;
      m_array_channels[i].CalibrationRXDelay = 0;
      m_array_channels[i].CalibrationTXDelay = 0;
      m_array_channels[i].Disable = false;
    }
 
    bool result = ((WivFPA128M)m_wrapper).ProgramCalibrationParameters();

    if (result == false)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Reset Calibration Parameters", mutLog.CategoryTypes.CAT_F1HW);
    }
    return result;
  }

  /// <summary>
  /// Clamps gain to 120 and both delays to 200 on the channel object itself before sending, so the
  /// caller sees the clamped values afterwards; for example, an RX delay of 250 becomes 200. The
  /// wrapper is addressed by the channel's position in m_array_channels, and a channel not in that
  /// list yields -1.
  /// </summary>
  public bool Program(ivFPA128MPhysicalChannel channel)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Channel", mutLog.CategoryTypes.CAT_F1HW);

      if (channel.CalibrationDigitalGain > 120)
        channel.CalibrationDigitalGain = 120;

      if (channel.CalibrationRXDelay > 200)
      {
        channel.CalibrationRXDelay = 200;
      }
      
      if (channel.CalibrationTXDelay > 200)
        channel.CalibrationTXDelay = 200;

      bool result = ((WivFPA128M)m_wrapper).ProgramCalibrationParameters(m_array_channels.IndexOf(channel));

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Channel", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;
    }

    /// <summary>
    /// Asks the wrapper to send its timer settings and logs an error when that call returns false.
    /// </summary>
    public bool Program(ivTimer timer)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Timer", mutLog.CategoryTypes.CAT_F1HW);

      bool result = ((WivFPA128M)m_wrapper).ProgramTimer();

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Timer", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;

    }

    /// <summary>
    /// Clamps the input's fields in place before sending: the signalling period to 416667 through
    /// 62500000, the signal id to at most 0xFFF and the filter to at most 0xF. For example, a
    /// period of 100 becomes 416667.
    /// </summary>
    public bool Program(ivF1DigitalInput input)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Digital Input", mutLog.CategoryTypes.CAT_F1HW);

      // IndexOf gives -1 for an input not in the list, and the cast turns that into uint.MaxValue
      // in an unchecked context.
      uint index = (uint)m_digital_inputs.IndexOf(input);

      if (input.MinimumSignallingPeriod < 416667)
      {
        input.MinimumSignallingPeriod = 416667;
      }
      if (input.MinimumSignallingPeriod > 62500000)
      {
        input.MinimumSignallingPeriod = 62500000;
      }
      if (input.LogicalSignalId > 0xFFF)
      {
        input.LogicalSignalId = 0xFFF;
      }
      if (input.Filter > 0xF)
      {
        input.Filter = 0xF;
      }

      bool result = ((WivFPA128M)m_wrapper).ProgramDigitalInput(index);

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Digital Input", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;
    }

    /// <summary>
    /// Clamps in place: the signal id to 0xFFF, the pulse delay to 62500000, the pulse width and
    /// minimum toggle period both to 0x4C4B4 through 62500000, and the reset source index to 3. The
    /// index is looked up after clamping, which does not change it.
    /// </summary>
    public bool Program(ivF1DigitalOutput output)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Digital Output", mutLog.CategoryTypes.CAT_F1HW);

      if (output.LogicalSignalId > 0xFFF)
      {
        output.LogicalSignalId = 0xFFF;
      }
      if (output.PulseDelay > 62500000)
      {
        output.PulseDelay = 62500000;
      }
      if (output.PulseWidth < 0x04C4B4)
      {
        output.PulseWidth = 0x4C4B4;
      }
      if (output.PulseWidth > 62500000)
      {
        output.PulseWidth = 62500000;
      }
      if (output.PulseResetSourceIndex > 3)
      {
        output.PulseResetSourceIndex = 3;
      }
      if (output.MinimumTogglePeriod < 0x04C4B4)
      {
        output.MinimumTogglePeriod = 0x4C4B4;
      }
      if (output.MinimumTogglePeriod > 62500000)
      {
        output.MinimumTogglePeriod = 62500000;
      }


      uint index = (uint)m_digital_outputs.IndexOf(output);

      bool result = ((WivFPA128M)m_wrapper).ProgramDigitalOutput(index);

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Digital Output", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;
    }

    /// <summary>
    /// Gate alarms get no clamping here; only the alarm's position in m_gate_alarms is passed to
    /// the wrapper.
    /// </summary>
    public bool Program(ivGateAlarm gate_alarm)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Gate Alarm", mutLog.CategoryTypes.CAT_F1HW);

      uint index = (uint)m_gate_alarms.IndexOf(gate_alarm);

      bool result = ((WivFPA128M)m_wrapper).ProgramGateAlarm(index);

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Gate Alarm", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;
    }

    /// <summary>
    /// m_leds comes from the base class, and the LED's position in it selects which one the wrapper
    /// sends.
    /// </summary>
    public bool Program(ivLed led)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Led", mutLog.CategoryTypes.CAT_F1HW);

      uint index = (uint)m_leds.IndexOf(led);

      bool result = ((WivFPA128M)m_wrapper).ProgramLed(index);

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Led", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;
    }

    /// <summary>
    /// Sends the module configuration through the wrapper, which is where GlobalTXEnable,
    /// HighVoltageOff and PulserVoltage store their values.
    /// </summary>
    public bool Program(ivFPA128M fpa128m)
    {
      mutLog.Add(mutLog.MessageTypes.MSG_INFO, "Program FPA128M Config", mutLog.CategoryTypes.CAT_F1HW);

      bool result = ((WivFPA128M)m_wrapper).ProgramConfig();

      if (result == false)
      {
        mutLog.Add(mutLog.MessageTypes.MSG_ERROR, "Error Programming FPA128M Config", mutLog.CategoryTypes.CAT_F1HW);
      }
      return result;
    }

    /// <summary>
    /// Sets pulser voltage to 15, HighVoltageOff to false and TX enable to true on the wrapper
    /// first. It then programs the config and finally zeroes and sends every channel's calibration.
    /// The results of both programming calls are not returned, so failures only reach the log.
    /// </summary>
    public void InitializeDefaultsValues()
    {
      PulserVoltage = 15;
      HighVoltageOff = false;
      GlobalTXEnable = true;

      Program(this);
      ProgramResetCalibrationParameters();
    }


    /// <summary>
    /// Writes format version 2: the module element with its three attributes, one Probe element per
    /// probe with its id and first and last pin, then the elements of each input, output, gate
    /// alarm and channel in list order. The module node is appended to parent before its children
    /// are added, and base.Serialize receives the module node, so base data nests inside it.
    /// </summary>
    public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
  {
    XmlNode node_fpa128m = mutXMLTools.AddObjectNode(NodeName, "2", GetType(), doc);

    XmlAttribute node_global_tx_enable = mutXMLTools.CreateAttribute("GlobalTXEnable", node_fpa128m, doc);
    node_global_tx_enable.Value = GlobalTXEnable.ToString();

    // HighVoltageOff is stored under the attribute name HighVoltageOn, and AssignCommonMembers
    // reads it back from that same name, so both sides must change together.
    XmlAttribute node_high_voltage_off = mutXMLTools.CreateAttribute("HighVoltageOn", node_fpa128m, doc);
    node_high_voltage_off.Value = HighVoltageOff.ToString();

    XmlAttribute node_pulser_voltage = mutXMLTools.CreateAttribute("PulserVoltage", node_fpa128m, doc);
    node_pulser_voltage.Value = PulserVoltage.ToString();

    parent.AppendChild(node_fpa128m);

		XmlNode probe_node;
		for (uint i = 0; i < Probes.Count; i++)
		{
			probe_node = mutXMLTools.AddObjectNode("Probe", "1", GetType(), doc);
			XmlAttribute node_probe_id = mutXMLTools.CreateAttribute("ProbeId", probe_node, doc);
			node_probe_id.Value = m_probes[(int)i].ProbeId.ToString();
			XmlAttribute node_start_pin = mutXMLTools.CreateAttribute("StartPin", probe_node, doc);
			node_start_pin.Value = m_probes[(int)i].PinRange.FirstElement.ToString();
			XmlAttribute node_end_pin = mutXMLTools.CreateAttribute("EndPin", probe_node, doc);
			node_end_pin.Value = m_probes[(int)i].PinRange.LastElement.ToString();
			node_fpa128m.AppendChild(probe_node);
		}
    foreach (ivF1DigitalInput digi_in in m_digital_inputs)
    {
      digi_in.Serialize(node_fpa128m, doc);
    }

    foreach (ivF1DigitalOutput digi_out in m_digital_outputs)
    {
      digi_out.Serialize(node_fpa128m, doc);
    }
    foreach (ivGateAlarm gate_alarm in m_gate_alarms)
    {
      gate_alarm.Serialize(node_fpa128m, doc);
    }
    foreach (ivFPA128MPhysicalChannel ch in m_array_channels)
    {
      ch.Serialize(node_fpa128m, doc);
    }
    return base.Serialize(node_fpa128m, doc);
  }

  /// <summary>
  /// The version returned by VerifyNode selects how probes are read: 1 uses Input elements and 2
  /// uses Probe elements. Any other value loads nothing here, but base.DeSerialize still runs on
  /// the node.
  /// </summary>
  public override XmlNode DeSerialize(XmlNode board_node)
  {
    XmlNode node_fpa128m = board_node;
    int version = mutXMLTools.VerifyNode(null, NodeName, ref node_fpa128m);
    switch (version)
    {
      case 1: AssignMembers(node_fpa128m); break;
      case 2: AssignMembers2(node_fpa128m); break;
    }


    return base.DeSerialize(node_fpa128m);
  }

  private void AssignMembers2(XmlNode node_fpa128m)
  {
    AssignCommonMembers(node_fpa128m);
    AssignProbesVersion2(node_fpa128m);
  }

  protected void AssignMembers(XmlNode node_fpa128m)
  {
    AssignCommonMembers(node_fpa128m);
    AssignProbesVersion1(node_fpa128m);
  }

  /// <summary>
  /// Attributes are optional: a missing or unparsable one leaves the current value. Child elements
  /// are strict: the number of DigitalInput, DigitalOutput, GateAlarm and Channel elements must
  /// equal the lists built by CreateConfiguration, otherwise ivCalibrationFileException is thrown.
  /// The n-th element loads into the n-th entry.
  /// </summary>
  protected void AssignCommonMembers(XmlNode node_fpa128m)
  {
    bool bool_value = false;
    UInt32 value = 0;

    XmlAttribute node_global_tx_enable = node_fpa128m.Attributes["GlobalTXEnable"];
    if (node_global_tx_enable != null && Boolean.TryParse(node_global_tx_enable.Value, out bool_value))
    {
      GlobalTXEnable = bool_value;
    }

    XmlAttribute node_high_voltage_off = node_fpa128m.Attributes["HighVoltageOn"];
    if (node_high_voltage_off != null && Boolean.TryParse(node_high_voltage_off.Value, out bool_value))
    {
      HighVoltageOff = bool_value;
    }

    XmlAttribute node_pulser_voltage = node_fpa128m.Attributes["PulserVoltage"];
    if (node_pulser_voltage != null && UInt32.TryParse(node_pulser_voltage.Value, out value))
    {
      PulserVoltage = value;
    }

    XmlNodeList nodes = node_fpa128m.SelectNodes("DigitalInput");
    
    // Example: with 4 local inputs, a file holding 3 DigitalInput elements throws before any input
    // is changed, but the attributes above have already been applied.
    if (nodes.Count != m_digital_inputs.Count)
    {
      throw new ivCalibrationFileException("Digital Input number invalid");
    }

    int num_node = 0;
    foreach (XmlNode channel_node in nodes)
    {
      m_digital_inputs[num_node].DeSerialize(channel_node);
      ++num_node;
    }

    nodes = node_fpa128m.SelectNodes("DigitalOutput");

    if (nodes.Count != m_digital_outputs.Count)
    {
      throw new ivCalibrationFileException("Digital Output number invalid");
    }

    num_node = 0;
    foreach (XmlNode channel_node in nodes)
    {
      m_digital_outputs[num_node].DeSerialize(channel_node);
      ++num_node;
    }

    nodes = node_fpa128m.SelectNodes("GateAlarm");

    if (nodes.Count != m_gate_alarms.Count)
    {
      throw new ivCalibrationFileException("Gate Alarm number invalid");
    }

    num_node = 0;
    foreach (XmlNode channel_node in nodes)
    {
      m_gate_alarms[num_node].DeSerialize(channel_node);
      ++num_node;
    }

    nodes = node_fpa128m.SelectNodes("Channel");

    if (nodes.Count != m_array_channels.Count)
    {
      throw new ivCalibrationFileException("Channel number invalid");
    }

    num_node = 0;
    foreach (XmlNode channel_node in nodes)
    {
      m_array_channels[num_node].DeSerialize(channel_node);
      ++num_node;
    }
  }

  /// <summary>
  /// Version 1 files name probes only by ProbeRXId on Input elements. Each parseable id becomes a
  /// probe covering every pin from 0 to NumberOfChannels - 1, which is 0 to 127. Elements with a
  /// missing or bad id are skipped without error.
  /// </summary>
  private void AssignProbesVersion1(XmlNode node_fpa128m)
  {
    
    XmlNodeList nodes = node_fpa128m.SelectNodes("Input");
    XmlAttribute attr;
    int probe_id;
    m_probes.Clear();
    foreach (XmlNode probe_node in nodes)
    {
      attr = probe_node.Attributes["ProbeRXId"];
      if(attr != null && int.TryParse(attr.Value, out probe_id))
      {
        m_probes.Add(new ivF1ArrayProbe() { ProbeId = probe_id, PinRange = new ivDataScan.ivDataPhasedArrayChannelRange(0, NumberOfChannels - 1) });
      }
    }
  }

  /// <summary>
  /// Version 2 is strict: a missing or unparsable ProbeId, StartPin or EndPin throws
  /// ivCalibrationFileException. The id is also resolved to a probe object through the equipment's
  /// probe holder.
  /// </summary>
  private void AssignProbesVersion2(XmlNode node_fpa128m)
  {
    XmlNodeList nodes = node_fpa128m.SelectNodes("Probe");
    XmlAttribute attr;
    int probe_id;
    int start_pin;
    int end_pin;
    m_probes = new List<ivF1ArrayProbe>();
    foreach (XmlNode probe_node in nodes)
    {
      ivF1ArrayProbe f1_probe = new ivF1ArrayProbe();
      attr = probe_node.Attributes["ProbeId"];
      if (attr != null && int.TryParse(attr.Value, out probe_id))
      {
        f1_probe.ProbeId = probe_id; 
        f1_probe.Probe = m_equipment.ProbeHolder.ProbesById(probe_id);
      }
      else
      {
        throw new ivCalibrationFileException("ProbeId not found or not valid");
      }

      attr = probe_node.Attributes["StartPin"];
      if (attr == null || !int.TryParse(attr.Value, out start_pin))
      {
        throw new ivCalibrationFileException("StartPin not found or not valid");
      }

      attr = probe_node.Attributes["EndPin"];
      if (attr == null || !int.TryParse(attr.Value, out end_pin))
      {
        throw new ivCalibrationFileException("EndPin not found or not valid");
      }
      f1_probe.PinRange = new ivDataScan.ivDataPhasedArrayChannelRange(start_pin, end_pin);
      Probes.Add(f1_probe);
    }
  }

  /// <summary>
  /// Returns the wrapper's result as is, so its length and order are set by the wrapper.
  /// </summary>
  public bool[] ReadDigitalInputs()
    {
      return ((WivFPA128M)m_wrapper).ReadDigitalInputs();
    }

    /// <summary>
    /// Settings export uses version 1 and writes the same three attributes plus the inputs, outputs
    /// and gate alarms, but no probes or channels.
    /// </summary>
    public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
    {
      XmlNode node_fpa128m = mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);

      XmlAttribute node_global_tx_enable = mutXMLTools.CreateAttribute("GlobalTXEnable", node_fpa128m, doc);
      node_global_tx_enable.Value = GlobalTXEnable.ToString();

      XmlAttribute node_high_voltage_off = mutXMLTools.CreateAttribute("HighVoltageOn", node_fpa128m, doc);
      node_high_voltage_off.Value = HighVoltageOff.ToString();

      XmlAttribute node_pulser_voltage = mutXMLTools.CreateAttribute("PulserVoltage", node_fpa128m, doc);
      node_pulser_voltage.Value = PulserVoltage.ToString();

      parent.AppendChild(node_fpa128m);

      foreach (ivF1DigitalInput digi_in in m_digital_inputs)
      {
        digi_in.Serialize(node_fpa128m, doc);
      }

      foreach (ivF1DigitalOutput digi_out in m_digital_outputs)
      {
        digi_out.Serialize(node_fpa128m, doc);
      }
      foreach (ivGateAlarm gate_alarm in m_gate_alarms)
      {
        gate_alarm.Serialize(node_fpa128m, doc);
      }
      return base.SerializeSettingsUp(node_fpa128m, doc);
    }

    /// <summary>
    /// Only version 1 goes to AssignMembersSettingsUp; base.DeSerializeSettingsUp runs for every
    /// version.
    /// </summary>
    public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
    {
      XmlNode node_fpa128m = board_node;
      int version = mutXMLTools.VerifyNode(null, NodeName, ref node_fpa128m);
      if (version == 1)
      {
        AssignMembersSettingsUp(node_fpa128m);
      }


      return base.DeSerializeSettingsUp(node_fpa128m);
    }

    protected void AssignMembersSettingsUp(XmlNode node)
    {
    }

    /// <summary>
    /// Sets the law's back-reference to this module, then appends the law locally and to the
    /// wrapper, so both lists grow at the same index.
    /// </summary>
    public void AddFocalLaw(ivFPA128MFocalLaw focal_law)
    {
      focal_law.F1Module = this;
      m_focal_laws.Add(focal_law);
      ((WivFPA128M)m_wrapper).AddFocalLaw(focal_law.Wrapper);

    }

    /// <summary>
    /// Removes the same position from both lists. An out-of-range index makes List.RemoveAt throw
    /// ArgumentOutOfRangeException before the wrapper is touched.
    /// </summary>
    public void RemoveFocalLawRX(int index)
    {
      m_focal_laws.RemoveAt(index);
      ((WivFPA128M)m_wrapper).RemoveFocalLaw(index);
    }

    public void ClearFocalLaws()
    {
      m_focal_laws.Clear();
      ((WivFPA128M)m_wrapper).ClearFocalLaws();
    }
    /// <summary>
    /// Returns null instead of throwing for a negative index or one at or past the end.
    /// </summary>
    private ivFPA128MFocalLaw GetFocalLawIndexRX(int index)
    {
      if (index < 0 || index >= m_focal_laws.Count)
      {
        return null;
      }

      return m_focal_laws[index];
    }

    /// <summary>
    /// Single throws InvalidOperationException when no law, or more than one law, has this id.
    /// </summary>
    public ivFPA128MFocalLaw GetFocalLawById(int id)
    {
      return FocalLaws.Single(fl => fl.Id == id);
    }

    /// <summary>
    /// A fixed count of 4, independent of how many inputs the wrapper reported to
    /// CreateConfiguration.
    /// </summary>
    public override int GetNumberOfDigitalInputs()
    {
      return 4;
    }

    /// <summary>
    /// 128 channels, which is also the pin span given to version 1 probes.
    /// </summary>
    public override int NumberOfChannels
    {
      get { return NUMBER_OF_CHANNELS; }
    }
    public override int ApertureSize
    {
      get { return APERTURE_SIZE; }
    }
  }
}
