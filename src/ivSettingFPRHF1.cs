/*
 * Presents one hardware setting held in a WivF1.WivSettingFPRHF1 wrapper as an editable,
 * property-grid-friendly object, and saves and restores it as XML. Most scalar properties read and
 * write the wrapper directly, while CreateConfiguration builds the child objects (acquisition and
 * raw A-scans, interface gate, UT frame, iterative filter and the gate list) from the wrapper's
 * own sub-objects. The Program methods and the Program* helpers send the wrapper's current values
 * to the device and return its success flag. Channel and metachannel references are kept both here
 * and in the wrapper, and the four enable flags live only in this class, so they are saved to XML
 * separately. The converter supplies the one-line text a property grid shows for the collapsed
 * setting.
 */
using System;
using System.Linq;

using ivKernel;
using mutKernel;

using System.Xml;

using System.ComponentModel;
using System.Drawing.Design;

using System.Drawing;
using System.Windows.Forms;
using WutKernel;

namespace ivF1
{
    /// <summary>
    /// Lets a property grid expand the setting into its sub-properties while showing a short
    /// summary when it is collapsed.
    /// </summary>
    public class ivSettingFPRHF1Converter : ExpandableObjectConverter
    {
        /// <summary>
        /// Only conversion to string is customised; any other target type, or a value of another
        /// type, falls through to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is ivSettingFPRHF1)
                {
                    ivSettingFPRHF1 setting = (ivSettingFPRHF1)value;
                    // For RX 3 and TX 5 the grid shows "Setting FPRHF1. RX:3 TX:5", read live from
                    // the wrapper.
                    return "Setting FPRHF1. RX:" + setting.RX + " TX:" + setting.TX;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [TypeConverter(typeof(ivSettingFPRHF1Converter))]
    public class ivSettingFPRHF1 : ivSetting
    {
        /// <summary>
        /// The four enable flags are plain auto-properties, not wrapper values, so the copy
        /// constructor and the XML attributes must carry them by hand; AdapToAcquisition reads them
        /// to decide which techniques run.
        /// </summary>
        public bool ACQEnable { get; set; }
        public bool ATEnable { get; set;  }
        public bool RAWEnable { get; set; }
        public bool MonitorEnable { get; set; }

        /// <summary>
        /// Each channel or metachannel reference is paired with a numeric id. The reference is set
        /// through the matching property, while the id is only filled by AssignMembers from the
        /// XML.
        /// </summary>
        private mutMetaChannel m_metachannel_fw;
        private uint m_metachannel_fw_id;

        private mutMetaChannel m_metachannel_at;
        private uint m_metachannel_at_id;

        private mutMetaChannel m_metachannel_raw;
        private uint m_metachannel_raw_id;

        private mutChannel m_channel_rf;
        private uint m_channel_rf_id;

        private mutChannel m_channel_at;
        private uint m_channel_at_id;

        private mutChannel m_channel_raw;
        private uint m_channel_raw_id;

        /// <summary>
        /// The six id properties are read-only and hidden from the grid; they expose the ids read
        /// by AssignMembers, since loading stores only the numbers and does not resolve them to
        /// channel objects.
        /// </summary>
        [ReadOnlyAttribute(true)]
        [BrowsableAttribute(false)]
        public uint MetaChannelRFId
        {
            get { return m_metachannel_fw_id; }
        }

        [ReadOnlyAttribute(true)]
        [BrowsableAttribute(false)]
        public uint MetaChannelATId
        {
            get { return m_metachannel_at_id; }
        }

        [ReadOnlyAttribute(true)]
        [BrowsableAttribute(false)]
        public uint MetaChannelRAWId
        {
            get { return m_metachannel_raw_id; }
        }

        [ReadOnlyAttribute(true)]
        [BrowsableAttribute(false)]
        public uint ChannelRFId
        {
            get { return m_channel_rf_id; }
        }

        [ReadOnlyAttribute(true)]
        [BrowsableAttribute(false)]
        public uint ChannelATId
        {
            get { return m_channel_at_id; }
        }

        [ReadOnlyAttribute(true)]
        [BrowsableAttribute(false)]
        public uint ChannelRAWId
        {
            get { return m_channel_raw_id; }
        }

        [Description("Frequency preescaler"), DisplayName("Frequency preescaler"), Browsable(true)]
        public uint FrequencyPreescaler
        {
            // No backing field: every getter and setter here goes straight to the wrapper, so a
            // value changes as soon as it is set, and the cast requires m_wrapper to be a
            // WivSettingFPRHF1.
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).FrequencyPreescaler; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).FrequencyPreescaler = value; }
        }

        [Description("Gain in dB/100"), DisplayName("Gain"), Browsable(true)]
        public uint Gain
        {
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).Gain; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).Gain = value; }
        }

        [DisplayName("Post rectified smoothing"), Description("Post rectified smoothing"), Browsable(true)]
        public uint PostRectifiedSmoothing
        {
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).PostRectifiedSmoothing; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).PostRectifiedSmoothing = value; }
        }

        [Description("Post trigger"), DisplayName("Post trigger"), Browsable(true)]
        public uint PostTrigger
        {
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).PostTrigger; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).PostTrigger = value; }
        }

        [Description("Receiver from 0 to 7"), DisplayName("Receiver"), Browsable(true)]
        public uint RX
        {
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).RX; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).RX = value; }
        }

        [Description("Transmitter from 0 to 7"), DisplayName("Transmitter"), Browsable(true)]
        public uint TX
        {
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).TX; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).TX = value; }
        }

        [Description("Signal Mode"), DisplayName("Signal Mode"), Browsable(true)]
        public WivF1.WF1_FPRHF1_SIGNAL_MODE SignalMode
        {
            get { return (WivF1.WF1_FPRHF1_SIGNAL_MODE)((WivF1.WivSettingFPRHF1)m_wrapper).SignalMode; }
            // Setting the value only changes the wrapper; ProgramSignalMode is what sends a mode
            // to the device.
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).SignalMode = (WivF1.WF1_FPRHF1_SIGNAL_MODE)value; }
        }


        [Description("Transmitter On/Off"), DisplayName("Transmitter On"), Browsable(true)]
        public bool TXOn
        {
            get { return ((WivF1.WivSettingFPRHF1)m_wrapper).TXOn; }
            set { ((WivF1.WivSettingFPRHF1)m_wrapper).TXOn = value; }
        }

        /// <summary>
        /// Builds a fresh wrapper on the driver's wrapper, and only then can CreateConfiguration
        /// build the child objects, because it reads their native parts from m_wrapper.
        /// </summary>
        public ivSettingFPRHF1(ivF1Driver driver)
            : base(driver)
        {
            m_wrapper = new WivF1.WivSettingFPRHF1(driver.Wrapper);
            CreateConfiguration();
        }

        public ivSettingFPRHF1(WivF1.WivSettingFPRHF1 wrapper)
            : base(wrapper)
        {
            
        }

        /// <summary>
        /// Copy constructor: makes a new wrapper from the other setting's wrapper and rebuilds the
        /// child objects around it. The enable flags are copied afterwards because the wrapper does
        /// not hold them. Channel references and ids are not copied.
        /// </summary>
        public ivSettingFPRHF1(ivSettingFPRHF1 right)
            : base(right)
        {
            m_wrapper = new WivF1.WivSettingFPRHF1((WivF1.WivSettingFPRHF1)right.Wrapper);
            CreateConfiguration();

            ACQEnable = right.ACQEnable;
            ATEnable = right.ATEnable;
            RAWEnable = right.RAWEnable;
            MonitorEnable = right.MonitorEnable;
        }

        /// <summary>
        /// Indexes the gate list directly, so gate must be within 0 and Gates.Count - 1.
        /// </summary>
        public ivF1Gate GetGate(int gate)
        {
            return m_gates[gate];
        }

        /// <summary>
        /// After this the list is empty: Program(ivF1Gate) can no longer find a gate, and
        /// AssignMembers throws unless the XML holds no saved gates.
        /// </summary>
        public void ClearGates()
        {
            m_gates.Clear();
        }

        [DisplayName("Iterative Filter")]
        [TypeConverter(typeof(ExpandableObjectConverter)),Browsable(true)]
        public ivIterativeFilterFPR8 IterativeFilter
        {
            get { return m_iterative_filter; }
            set { m_iterative_filter = value; }
        }

        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter)),DisplayName("FIR Filter")]
        public ivIIRFilterFPR8 FIRFilter
        {
            get { return m_fir_filter; }
            set { m_fir_filter = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)), DisplayName("ACQ SCAN"), Browsable(true)]
        public ivF1ACQAscan AcqASCAN
        {
            get { return m_acq_ascan; }
            set { m_acq_ascan = value; }
        }

        [DisplayName("RAW ASCAN"), Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivRawAscan RawSCAN
        {
            get { return m_raw_ascan; }
            set { m_raw_ascan = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Interface gate"), Browsable(true)]
        public ivInterfaceGate InterfaceGate
        {
            get { return m_interface_gate; }
            set { m_interface_gate = value; }
        }

        [Browsable(true)]
        [DisplayName("Gate")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1Gate> Gates
        {
            get { return m_gates; }
            set { m_gates = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("UT Frame"), Browsable(true)]
        public ivUTFrame UTFrame
        {
            get { return m_ut_frame; }
            set { m_ut_frame = value; }
        }

        public uint GetMaxNumGates()
        {
            // Upper bound reported by the wrapper; CreateConfiguration builds exactly this many
            // gates.
            return ((WivF1.WivSettingFPRHF1)m_wrapper).GetMaxNumGates();

        }

        [BrowsableAttribute(true)]
        public mutMetaChannel MetachannelFW
        {
            get { return m_metachannel_fw; }
            // The setter stores the reference here and passes its wrapper down to the native
            // setting; a null value clears both sides. The other five channel setters follow the
            // same pattern.
            set
            {
                m_metachannel_fw = value;
                if (m_metachannel_fw != null)
                    ((WivF1.WivSettingFPRHF1)m_wrapper).MetachannelRF = m_metachannel_fw.Wrapper;
                else
                    ((WivF1.WivSettingFPRHF1)m_wrapper).MetachannelRF = null;
            }
        }

        [BrowsableAttribute(true)]
        public mutMetaChannel MetachannelAT
        {
            get { return m_metachannel_at; }
            set
            {
                m_metachannel_at = value;
                if (m_metachannel_at != null)
                    ((WivF1.WivSettingFPRHF1)m_wrapper).MetachannelAT = m_metachannel_at.Wrapper;
                else
                    ((WivF1.WivSettingFPRHF1)m_wrapper).MetachannelAT = null;
            }
        }

        [BrowsableAttribute(true)]
        public mutMetaChannel MetachannelRAW
        {
            get { return m_metachannel_raw; }
            set
            {
                m_metachannel_raw = value;
                if (m_metachannel_raw != null)
                    ((WivF1.WivSettingFPRHF1)m_wrapper).MetachannelRAW = m_metachannel_raw.Wrapper;
                else
                    ((WivF1.WivSettingFPRHF1)m_wrapper).MetachannelRAW = null;
            }
        }

        /// <summary>
        /// The three plain channels are hidden from the grid, unlike the metachannels above.
        /// </summary>
        [BrowsableAttribute(false)]
        public mutChannel ChannelRF
        {
            get { return m_channel_rf; }
            set
            {
                m_channel_rf = value;
                if (m_channel_rf != null)
                    ((WivF1.WivSettingFPRHF1)m_wrapper).ChannelRF = m_channel_rf.Wrapper;
                else
                    ((WivF1.WivSettingFPRHF1)m_wrapper).ChannelRF = null;
            }
        }

        [BrowsableAttribute(false)]
        public mutChannel ChannelAT
        {
            get { return m_channel_at; }
            set
            {
                m_channel_at = value;
                if (m_channel_at != null)
                    ((WivF1.WivSettingFPRHF1)m_wrapper).ChannelAT = m_channel_at.Wrapper;
                else
                    ((WivF1.WivSettingFPRHF1)m_wrapper).ChannelAT = null;
            }
        }

        [BrowsableAttribute(false)]
        public mutChannel ChannelRAW
        {
            get
            {
                return m_channel_raw;
            }
            set
            {
                m_channel_raw = value;
                if (m_channel_raw != null)
                    ((WivF1.WivSettingFPRHF1)m_wrapper).ChannelRAW = m_channel_raw.Wrapper;
                else
                    ((WivF1.WivSettingFPRHF1)m_wrapper).ChannelRAW = null;
            }
        }

        /// <summary>
        /// The child objects are created by CreateConfiguration and replaced each time it runs, so
        /// references taken earlier point at the old objects.
        /// </summary>
        private ivF1ACQAscan m_acq_ascan;
        private ivRawAscan m_raw_ascan;
        private ivInterfaceGate m_interface_gate;
        private ivElectronicList<ivF1Gate> m_gates;
        private ivUTFrame m_ut_frame;
        private ivIIRFilterFPR8 m_fir_filter;
        private ivIterativeFilterFPR8 m_iterative_filter;

        /// <summary>
        /// Rebuilds all child views from the wrapper's current sub-objects, so m_wrapper must be
        /// set before this is called. Calling base.CreateConfiguration first keeps the base class
        /// set up before these are built.
        /// </summary>
        public override void CreateConfiguration()
        {
            base.CreateConfiguration();

            WivF1.WivSettingFPRHF1 setting = (WivF1.WivSettingFPRHF1)m_wrapper;

            m_acq_ascan = new ivF1ACQAscan(setting.AcqASCAN);
            m_raw_ascan = new ivRawAscan(setting.RawASCAN);
            m_interface_gate = new ivInterfaceGate(setting.InterfaceGate);
            m_ut_frame = new ivUTFrame(setting.UTFrame);
            m_iterative_filter = new ivIterativeFilterFPR8(setting.IterativeFilter);

            // One gate per slot the wrapper reports. Slot i takes the i-th predefined colour and
            // fill colour, so those tables need at least GetMaxNumGates entries. Fill starts off
            // for every gate.
            m_gates = new ivElectronicList<ivF1Gate>();
            for (uint i = 0; i < setting.GetMaxNumGates(); i++)
            {
                ivF1Gate gate = new ivF1Gate(setting.GetGate(i));
                gate.Color = ivF1Gate.PredefinedColors[i];
                gate.Fill = false;
                gate.FillColor = ivF1Gate.PredefinedFillColors[i];
                gate.Wrapper = setting.GetGate(i);
                m_gates.Add(gate);
            }
        }

        /// <summary>
        /// Both values are passed by reference and filled by the wrapper; callers supply the
        /// variables to receive them.
        /// </summary>
        public void GetStartEndTime(ref uint start, ref uint end)
        {
            ((WivF1.WivSettingFPRHF1)m_wrapper).GetStartEndTime(ref start, ref end);
        }

        public uint GetMaximumDuration()
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).GetMaximumDuration();
        }

        /// <summary>
        /// The argument only selects the overload; the wrapper programs its own current A-scan
        /// values, which are the same object this class wraps. The other Program overloads work the
        /// same way.
        /// </summary>
        public bool Program(ivF1ACQAscan ascan)
        {
            bool ok = ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramACQASCAN();

            return ok;
        }

        public bool Program(ivRawAscan ascan)
        {
            bool ok = ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramRAWASCAN();

            return ok;
        }

        public bool Program(ivUTFrame frame)
        {
            bool ok = ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramUTFrame();

            return ok;
        }

        public bool Program(ivIterativeFilterFPR8 filter)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramIterativeFilter();
        }

        public bool Program(ivInterfaceGate gate)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramInterfaceGate();
        }

        /// <summary>
        /// The gate's position in Gates is its hardware index. A gate not in the list gives IndexOf
        /// -1, which the cast turns into 4294967295 before it reaches ProgramGate.
        /// </summary>
        public bool Program(ivF1Gate gate)
        {
            uint id = (uint)Gates.IndexOf(gate);

            bool ok = ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramGate(id);

            return ok;
        }

        /// <summary>
        /// The object is unboxed, so it must hold exactly a uint; a boxed int throws
        /// InvalidCastException. ProgramPostTrigger, ProgramFrequencyPreescaler and
        /// ProgramPostRectifiedSmoothing have the same rule, ProgramTXOn needs a bool and
        /// ProgramSignalMode a signal-mode value.
        /// </summary>
        public bool ProgramGain(object p)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramGain((uint)p);
        }

        public bool ProgramTXOn(object p)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramTXOn((bool)p);
        }

        public bool ProgramSignalMode(object p)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramSignalMode((WivF1.WF1_FPRHF1_SIGNAL_MODE)p);
        }

        public bool ProgramPostTrigger(object p)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramPostTrigger((uint)p);
        }

        public bool ProgramFrequencyPreescaler(object p)
        {
            bool ok = ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramFrequencyPreescaler((uint)p);

            return ok;
        }

        public bool ProgramPostRectifiedSmoothing(object p)
        {
            return ((WivF1.WivSettingFPRHF1)m_wrapper).ProgramPostRectifiedSmoothing((uint)p);
        }

        /// <summary>
        /// The wrapper takes ref parameters, so local copies start at 0 and are copied to the out
        /// parameters after the call, whatever the wrapper's result.
        /// </summary>
        public override bool GetAcquisitionWindow(out double start, out double end, TechniqueType clock, TechniqueType reference_clock, int focal_law_index)
        {
            double _start, _end;
            _start = 0;
            _end = 0;

            bool ok = ((WivF1.WivSettingFPRHF1)m_wrapper).GetAcquisitionWindow(ref _start, ref _end, clock, reference_clock, focal_law_index);

            start = _start;
            end = _end;
            return ok;
        }

        /// <summary>
        /// RF, full-wave and positive-rectified modes force the interface gate to positive
        /// polarity. Negative-rectified leaves it as set. The gate is programmed in every case,
        /// even when nothing changed.
        /// </summary>
        public override void CheckInterfacePolarityAccordingSignalMode()
        {
            switch (SignalMode)
            {
                case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF:
                    if (InterfaceGate.Polarity != WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        InterfaceGate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    break;
                case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (InterfaceGate.Polarity != WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        InterfaceGate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    break;
                case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    if (InterfaceGate.Polarity != WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        InterfaceGate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    break;
                case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    break;
            }
            Program(InterfaceGate);
        }


        #region Serialization

        /// <summary>
        /// Writes one SettingFPRHF1 node under parent, then the children in the same order
        /// AssignMembers reads them: acquisition A-scan, raw A-scan, interface gate, gates, UT
        /// frame, iterative filter, and finally the base data. All six channel references must be
        /// set, since each is dereferenced for its id.
        /// </summary>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node_wfprhf1 = mutXMLTools.AddObjectNode("SettingFPRHF1", "1", this.GetType(), doc);
            parent.AppendChild(node_wfprhf1);
            // Metachannels are saved by their project's id, plain channels by their own id;
            // AssignMembers reads both back only into the id fields.
            mutXMLTools.CreateAttribute("MetaChannelRFId", node_wfprhf1, doc).Value = m_metachannel_fw.Project.Id.ToString();
            mutXMLTools.CreateAttribute("MetaChannelATId", node_wfprhf1, doc).Value = m_metachannel_at.Project.Id.ToString();
            mutXMLTools.CreateAttribute("MetaChannelRAWId", node_wfprhf1, doc).Value = m_metachannel_raw.Project.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelRFId", node_wfprhf1, doc).Value = m_channel_rf.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelATId", node_wfprhf1, doc).Value = m_channel_at.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelRAWId", node_wfprhf1, doc).Value = m_channel_raw.Id.ToString();
            mutXMLTools.CreateAttribute("FrequencyPreescaler", node_wfprhf1, doc).Value = FrequencyPreescaler.ToString();
            mutXMLTools.CreateAttribute("Gain", node_wfprhf1, doc).Value = Gain.ToString();
            mutXMLTools.CreateAttribute("PostRectifiedSmoothing", node_wfprhf1, doc).Value = PostRectifiedSmoothing.ToString();
            mutXMLTools.CreateAttribute("PostTrigger", node_wfprhf1, doc).Value = PostTrigger.ToString();
            mutXMLTools.CreateAttribute("RX", node_wfprhf1, doc).Value = RX.ToString();
            mutXMLTools.CreateAttribute("TX", node_wfprhf1, doc).Value = TX.ToString();
            // Booleans and the signal mode are written with ToString, the same text form that
            // bool.TryParse and Enum.Parse read back.
            mutXMLTools.CreateAttribute("TXOn", node_wfprhf1, doc).Value = TXOn.ToString();
            mutXMLTools.CreateAttribute("SignalMode", node_wfprhf1, doc).Value = SignalMode.ToString();
            mutXMLTools.CreateAttribute("ACQEnable", node_wfprhf1, doc).Value = ACQEnable.ToString();
            mutXMLTools.CreateAttribute("ATEnable", node_wfprhf1, doc).Value = ATEnable.ToString();
            mutXMLTools.CreateAttribute("RAWEnable", node_wfprhf1, doc).Value = RAWEnable.ToString();
            mutXMLTools.CreateAttribute("MonitorEnable", node_wfprhf1, doc).Value = MonitorEnable.ToString();

            m_acq_ascan.Serialize(node_wfprhf1, doc);
            m_raw_ascan.Serialize(node_wfprhf1, doc);
            m_interface_gate.Serialize(node_wfprhf1, doc);

            foreach (ivF1Gate gate in m_gates)
                gate.Serialize(node_wfprhf1, doc);

            m_ut_frame.Serialize(node_wfprhf1, doc);

            m_iterative_filter.Serialize(node_wfprhf1, doc);

            // The node returned by the base call is what the caller gets, not node_wfprhf1.
            XmlNode extra_set_node = base.Serialize(node_wfprhf1, doc);

            return extra_set_node;
        }

        /// <summary>
        /// VerifyNode may move the node reference to the matching child, so the updated node is
        /// used both for the members and for the base call. Members are assigned only when it
        /// returns 1; base.DeSerialize runs in every case.
        /// </summary>
        public override XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node_wfprhf1 = parent;
            int result = mutXMLTools.VerifyNode(null, "SettingFPRHF1", ref node_wfprhf1);

            if (result == 1)
                AssignMembers(node_wfprhf1);

            return base.DeSerialize(node_wfprhf1);
        }

        /// <summary>
        /// Each attribute is optional: a missing or unparsable value leaves the current value,
        /// which for wrapper-backed properties is whatever the wrapper holds. Scalars are set
        /// through their properties, so they go straight into the wrapper.
        /// </summary>
        protected void AssignMembers(System.Xml.XmlNode node_fprhf1)
        {
            bool bool_result = false;
            uint uint_result = 0;

            XmlAttribute attribute = node_fprhf1.Attributes["MetaChannelRFId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                m_metachannel_fw_id = uint_result;

            attribute = node_fprhf1.Attributes["MetaChannelATId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                m_metachannel_at_id = uint_result;

            attribute = node_fprhf1.Attributes["MetaChannelRAWId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                m_metachannel_raw_id = uint_result;

            attribute = node_fprhf1.Attributes["ChannelRFId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                m_channel_rf_id = uint_result;

            attribute = node_fprhf1.Attributes["ChannelATId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                m_channel_at_id = uint_result;

            attribute = node_fprhf1.Attributes["ChannelRAWId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                m_channel_raw_id = uint_result;

            attribute = node_fprhf1.Attributes["FrequencyPreescaler"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                FrequencyPreescaler = uint_result;

            attribute = node_fprhf1.Attributes["Gain"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                Gain = uint_result;

            attribute = node_fprhf1.Attributes["PostRectifiedSmoothing"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                PostRectifiedSmoothing = uint_result;

            attribute = node_fprhf1.Attributes["PostTrigger"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                PostTrigger = uint_result;

            attribute = node_fprhf1.Attributes["RX"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                RX = uint_result;

            attribute = node_fprhf1.Attributes["TX"];
            if (attribute != null && uint.TryParse(attribute.Value, out uint_result))
                TX = uint_result;

            attribute = node_fprhf1.Attributes["TXOn"];
            if (attribute != null && bool.TryParse(attribute.Value, out bool_result))
                TXOn = bool_result;

            attribute = node_fprhf1.Attributes["SignalMode"];
            if (attribute != null)
            {
                try
                {
                    // Enum.Parse accepts the saved name and also a numeric string. Any other text
                    // throws, the empty catch swallows it, and the mode keeps its previous value.
                    SignalMode = (WivF1.WF1_FPRHF1_SIGNAL_MODE)Enum.Parse(typeof(WivF1.WF1_FPRHF1_SIGNAL_MODE), attribute.Value);
                }
                catch
                {
                }
            }

            attribute = node_fprhf1.Attributes["ACQEnable"];
            if (attribute != null && bool.TryParse(attribute.Value, out bool_result))
                ACQEnable = bool_result;

            attribute = node_fprhf1.Attributes["ATEnable"];
            if (attribute != null && bool.TryParse(attribute.Value, out bool_result))
                ATEnable = bool_result;

            attribute = node_fprhf1.Attributes["RAWEnable"];
            if (attribute != null && bool.TryParse(attribute.Value, out bool_result))
                RAWEnable = bool_result;

            attribute = node_fprhf1.Attributes["MonitorEnable"];
            if (attribute != null && bool.TryParse(attribute.Value, out bool_result))
                MonitorEnable = bool_result;

            m_acq_ascan.DeSerialize(node_fprhf1);
            m_raw_ascan.DeSerialize(node_fprhf1);
            m_interface_gate.DeSerialize(node_fprhf1);

            // The number of saved gates must equal m_gates.Count, or loading stops with
            // ivCalibrationFileException. Gates are matched by their order in the document, not by
            // any id.
            XmlNodeList gates_xml = node_fprhf1.SelectNodes("Gate");

            // For example, with four gates built by CreateConfiguration and three Gate nodes
            // saved, loading stops here before any gate is read.
            if (gates_xml.Count != m_gates.Count)
                throw new ivKernel.ivCalibrationFileException("Gates number invalid");

            int i = 0;
            foreach (XmlNode gate in gates_xml)
            {
                m_gates[i].DeSerialize(gate);
                i++;
            }

            m_ut_frame.DeSerialize(node_fprhf1);
            m_iterative_filter.DeSerialize(node_fprhf1);
        }
        #endregion



        /// <summary>
        /// Sets the UT frame and child enables for the channel's technique and returns false when
        /// that technique is turned off here; techniques other than FW, AT and RAW return true with
        /// nothing changed.
        /// </summary>
        public bool AdapToAcquisition(ivKernel.ivACQChannel channel, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS source_trigger)
        {

            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    // With neither acquisition nor monitor on, the acquisition A-scan is disabled,
                    // UT stays enabled only if AT is enabled, and its trigger flags are cleared.
                    // Whenever ACQEnable is set, the caller's trigger source is combined with
                    // PRF2. Monitor alone triggers on PRF2 only.
                    if (!ACQEnable && !MonitorEnable)
                    {
                        AcqASCAN.Enable = false;
                        UTFrame.EnableUT = ATEnable;
                        UTFrame.AcqAscanTriggerFlags = (ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS)0;
                        return false;
                    }
                    else if (ACQEnable && !MonitorEnable)
                        UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    else if (ACQEnable && MonitorEnable)
                        UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    else if (!ACQEnable && MonitorEnable)
                        UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    break;
                case TechniqueType.AT:

                    // Disabling AT turns off every enabled gate and clears the AT trigger flags;
                    // when enabled, AT triggers on the caller's source plus PRF2.
                    if (!ATEnable)
                    {
                        for (int i = 0; i < Gates.Count; i++)
                        {
                            if (Gates[i].Enable == true)
                                Gates[i].Enable = false;
                        }
                        UTFrame.ATTriggerFlags = (ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS)0;
                        return false;
                    }
                        UTFrame.ATTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    break;
                case TechniqueType.RAW:
                    // RAW ignores source_trigger and triggers on PRF2 alone when enabled.
                    if (!RAWEnable)
                    {
                        RawSCAN.Enable = false;
                        UTFrame.EnableRAW = false;
                        UTFrame.RawAscanTriggerFlags = (ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS)0;
                        return false;
                    }
                    UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    break;
            }
            return true;

        }
        /// <summary>
        /// Rescales the time values by (2000 / FrequencyPreescaler) / frequency. With a prescaler
        /// of 4 and a frequency of 100 the factor is 5, so a start of 10 becomes 50, and 10.2 times
        /// 5 = 51 rounds up to 51. A prescaler of 0 makes the factor infinite. Applying it twice
        /// compounds the factor.
        /// </summary>
        public void UpdateFrequencyProperties(double frequency)
        {
            double factor = (2000.0d / ((double)FrequencyPreescaler)) / frequency;

            AcqASCAN.Start = (uint)(Math.Ceiling(factor * AcqASCAN.Start));
            AcqASCAN.End = (uint)(Math.Ceiling(factor * AcqASCAN.End));

            // The clamps keep the A-scan within 32767 samples and a start of at least one below
            // the largest end. For example, a start of 10000 times 5 gives 50000, clamped to
            // 32766. Gate start, end and MSE are scaled the same way, with no clamp.
            if (AcqASCAN.Start > 32766) AcqASCAN.Start = 32766;
            if (AcqASCAN.End > 32767) AcqASCAN.End = 32767;


            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start = (uint)(Math.Ceiling(factor * Gates[i].Start));
                Gates[i].End = (uint)(Math.Ceiling(factor * Gates[i].End));
                Gates[i].MSE = (uint)(Math.Ceiling(factor * Gates[i].MSE));
            }
        }

        /// <summary>
        /// Copies the acquisition window and each gate's start, end and MSE from another setting
        /// instead of rescaling; that setting must have at least as many gates as this one.
        /// </summary>
        public void UpdateFrequencyProperties(ivSettingFPRHF1 setting)
        {

            AcqASCAN.Start = setting.AcqASCAN.Start;
            AcqASCAN.End = setting.AcqASCAN.End;

           
            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start = setting.Gates[i].Start;
                Gates[i].End = setting.Gates[i].End;
                Gates[i].MSE = setting.Gates[i].MSE;
            }
        }

        /// <summary>
        /// The transmit module's physical channel is fixed at 0, and the receive module's is too;
        /// neither depends on TX or RX.
        /// </summary>
        public override int GetTxModulePhysicalChannel()
        {
            // PRI0
            return 0;
        }
        public override int GetRxModulePhysicalChannel()
        {
            // PRE0
            return 0;
        }


        }
}
