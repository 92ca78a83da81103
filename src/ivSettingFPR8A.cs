/*
 * Manages one FPR8A ultrasonic setting as a managed layer over a WivSettingFPR8A wrapper, which
 * holds the scalar values and performs every Program call. CreateConfiguration builds managed
 * objects around the wrapper's sub-objects: the ACQ and RAW ascans, DAC, interface gate, gate
 * list, UT frame, filters and mute. Callers edit values through properties, then call a Program
 * overload or a Program* method to push one part to the device. Serialize and AssignMembers move
 * the same members to and from XML in the same order, and AdapToAcquisition switches parts off
 * according to four local enable flags.
 */
using System;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using ivKernel;
using ivF1Commands;
using mutKernel;
using WivF1;

namespace ivF1
{
    /// <summary>
    /// Scalar properties keep no local copy and read and write the wrapper directly. The composite
    /// properties return managed objects that CreateConfiguration must build first, so every
    /// constructor that is used must leave m_wrapper set and CreateConfiguration called.
    /// </summary>
    [TypeConverter(typeof(ivSettingFPR8AConverter))]
    public class ivSettingFPR8A : ivSetting
    {
        /// <summary>
        /// These four flags live only in this managed object and never reach the wrapper. They are
        /// serialized, copied by the copy constructor and read by AdapToAcquisition to decide which
        /// techniques stay active.
        /// </summary>
        public bool ACQEnable { get; set; }
        public bool ATEnable { get; set; }
        public bool RAWEnable { get; set; }
        public bool MonitorEnable { get; set; }
        #region Constructores

        /// <summary>
        /// Builds a new wrapper from the driver's wrapper, then builds the managed sub-objects
        /// around it. CreateConfiguration must run after m_wrapper is set, because it casts and
        /// reads m_wrapper.
        /// </summary>
        public ivSettingFPR8A(ivF1Driver driver)
            : base(driver)
        {
            m_wrapper = new WivF1.WivSettingFPR8A(driver.Wrapper);
            CreateConfiguration();
        }

        /// <summary>
        /// Hands the existing wrapper to the base constructor. Unlike the other two constructors,
        /// it does not itself call CreateConfiguration.
        /// </summary>
        public ivSettingFPR8A(WivF1.WivSettingFPR8A wrapper)
            : base(wrapper)
        {

        }

        /// <summary>
        /// base(right) runs first, then m_wrapper is replaced by a new wrapper built from right's
        /// wrapper. This object's sub-objects therefore wrap their own wrapper and do not share
        /// right's.
        /// </summary>
        public ivSettingFPR8A(ivSettingFPR8A right) : base(right)
        {
            m_wrapper = new WivF1.WivSettingFPR8A((WivSettingFPR8A)right.Wrapper);

            // Builds the sub-objects over the new wrapper before the flags are copied. The
            // metachannel and channel references and their ids are not copied here.
            CreateConfiguration();
            // The four enable flags exist only at this level, so the wrapper copy does not carry
            // them and they are copied by hand.
            ACQEnable = right.ACQEnable;
            ATEnable = right.ATEnable;
            RAWEnable = right.RAWEnable;
            MonitorEnable = right.MonitorEnable;
        }
        #endregion

        #region Acceso a Gates

        /// <summary>
        /// Indexes m_gates directly, so gate must be from 0 to the gate count minus one. After
        /// ClearGates no index is valid.
        /// </summary>
        public ivF1Gate GetGate(int gate)
        {
            return m_gates[gate];
        }

        /// <summary>
        /// Empties only the managed list. The wrapper's gates stay untouched, and GetGate,
        /// Program(ivF1Gate) and AssignMembers all depend on this list.
        /// </summary>
        public void ClearGates()
        {
            m_gates.Clear();
        }
        #endregion

        #region Filter properties
        /// <summary>
        /// Each composite setter only replaces the managed field. The wrapper's own sub-object is
        /// not changed, and Program calls still act on the wrapper's object.
        /// </summary>
        [DisplayName("Iterative Filter")]
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivIterativeFilterFPR8 IterativeFilter
        {
            get { return m_iterative_filter; }
            set { m_iterative_filter = value; }
        }

        [DisplayName("IIR Filter")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ivIIRFilterFPR8 IIRFilter
        {
            get { return m_iir_filter; }
            set { m_iir_filter = value; }
        }
        #endregion

        [DisplayName("Mute")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ivMuteFPR8 Mute
        {
            get { return m_mute; }
            set { m_mute = value; }
        }

        [DisplayName("ACQ SCAN")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ivF1ACQAscan AcqASCAN
        {
            get { return m_acq_ascan; }
            set { m_acq_ascan = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("RAW ASCAN")]
        [Browsable(true)]
        public ivRawAscan RawSCAN
        {
            get { return m_raw_ascan; }
            set { m_raw_ascan = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("T.C.G.")]
        [Browsable(true)]
        public ivF1DAC DAC
        {
            get { return m_dac; }
            set { m_dac = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Interface gate")]
        [Browsable(true)]
        public ivInterfaceGate InterfaceGate
        {
            get { return m_interface_gate; }
            set { m_interface_gate = value; }
        }

        /// <summary>
        /// AssignMembers requires the XML to hold exactly as many Gate nodes as this list has
        /// entries. Replacing the list with one of a different length changes what files it will
        /// accept.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Gate")]
        [Browsable(true)]
        public ivElectronicList<ivF1Gate> Gates
        {
            get { return m_gates; }
            set { m_gates = value; }
        }

        [DisplayName("UT Frame")]
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivUTFrame UTFrame
        {
            get { return m_ut_frame; }
            set { m_ut_frame = value; }
        }

        /// <summary>
        /// The wrapper decides the gate count. CreateConfiguration builds one managed gate for each
        /// index below this value.
        /// </summary>
        public uint GetMaxNumGates()
        {
            return ((WivSettingFPR8A)m_wrapper).GetMaxNumGates();
        }

        #region Technique configuration
        /// <summary>
        /// Each setter stores the object and also points the wrapper at its Wrapper, or at null
        /// when the value is null. This keeps the managed and wrapper references in step. The FW
        /// property feeds the wrapper's RF slot.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public mutMetaChannel MetachannelFW
        {
            get { return m_metachannel_fw; }
            set
            {
                m_metachannel_fw = value;

                if (m_metachannel_fw != null)
                    ((WivF1.WivSettingFPR8A)m_wrapper).MetachannelRF = m_metachannel_fw.Wrapper;
                else
                    ((WivF1.WivSettingFPR8A)m_wrapper).MetachannelRF = null;
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public mutMetaChannel MetachannelAT
        {
            get { return m_metachannel_at; }
            set
            {
                m_metachannel_at = value;

                if (m_metachannel_at != null)
                    ((WivF1.WivSettingFPR8A)m_wrapper).MetachannelAT = m_metachannel_at.Wrapper;
                else
                    ((WivF1.WivSettingFPR8A)m_wrapper).MetachannelAT = null;
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public mutMetaChannel MetachannelRAW
        {
            get { return m_metachannel_raw; }
            set
            {
                m_metachannel_raw = value;

                if (m_metachannel_raw != null)
                    ((WivF1.WivSettingFPR8A)m_wrapper).MetachannelRAW = m_metachannel_raw.Wrapper;
                else
                    ((WivF1.WivSettingFPR8A)m_wrapper).MetachannelRAW = null;
            }
        }

        /// <summary>
        /// Same pattern as the metachannels. A null channel clears the wrapper's slot instead of
        /// throwing.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public mutChannel ChannelFW
        {
            get { return m_channel_fw; }
            set
            {
                m_channel_fw = value;

                if (m_channel_fw != null)
                    ((WivF1.WivSettingFPR8A)m_wrapper).ChannelRF = m_channel_fw.Wrapper;
                else
                    ((WivF1.WivSettingFPR8A)m_wrapper).ChannelRF = null;
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public mutChannel ChannelAT
        {
            get { return m_channel_at; }
            set
            {
                m_channel_at = value;

                if (m_channel_at != null)
                    ((WivF1.WivSettingFPR8A)m_wrapper).ChannelAT = m_channel_at.Wrapper;
                else
                    ((WivF1.WivSettingFPR8A)m_wrapper).ChannelAT = null;
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public mutChannel ChannelRAW
        {
            get { return m_channel_raw; }
            set
            {
                m_channel_raw = value;

                if (m_channel_raw != null)
                    ((WivF1.WivSettingFPR8A)m_wrapper).ChannelRAW = m_channel_raw.Wrapper;
                else
                    ((WivF1.WivSettingFPR8A)m_wrapper).ChannelRAW = null;
            }
        }

        /// <summary>
        /// These ids are filled only by AssignMembers from XML and are never derived from the
        /// channel objects. They let a loader find the matching channels after deserializing.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public uint MetaChannelRFId
        {
            get { return m_metachannel_rf_id; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public uint MetaChannelATId
        {
            get { return m_metachannel_at_id; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public uint MetaChannelRAWId
        {
            get { return m_metachannel_raw_id; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public uint ChannelFWId
        {
            get { return m_channel_fw_id; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public uint ChannelATId
        {
            get { return m_channel_at_id; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public uint ChannelRAWId
        {
            get { return m_channel_raw_id; }
        }
        #endregion

        /// <summary>
        /// Pass-through to the wrapper. Setting a value stores it in the wrapper, while the
        /// matching Program* method below is a separate call that takes its own argument.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Extended range")]
        [Description("Extended range")]
        public Boolean ExtendedRange
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).ExtendedRange; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).ExtendedRange = value; }
        }

        [DisplayName("Frequency preescaler")]
        [Description("Frequency preescaler")]
        [Browsable(true)]
        public uint FrequencyPreescaler
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).FrequencyPreescaler; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).FrequencyPreescaler = value; }
        }

        /// <summary>
        /// Per its description the unit is hundredths of a dB, so 2000 stands for 20 dB. The same
        /// holds for DigitalGain.
        /// </summary>
        [DisplayName("Gain")]
        [Description("Gain in dB/100")]
        [Browsable(true)]
        public uint Gain
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).Gain; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).Gain = value; }
        }

        [DisplayName("Digital Gain")]
        [Description("Digital Gain in dB/100")]
        [Browsable(true)]
        public uint DigitalGain
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).DigitalGain; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).DigitalGain = value; }
        }

        [Browsable(true)]
        [DisplayName("Post rectified smoothing")]
        [Description("Post rectified smoothing")]
        public uint PostRectifiedSmoothing
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).PostRectifiedSmoothing; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).PostRectifiedSmoothing = value; }
        }

        [Browsable(true)]
        [DisplayName("Logarithmic smoothing")]
        [Description("Logarithmic smoothing")]
        public bool LogSmoothingOn
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).LogSmoothingOn; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).LogSmoothingOn = value; }
        }

        [Browsable(true)]
        [DisplayName("Post trigger")]
        [Description("Post trigger")]
        public uint PostTrigger
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).PostTrigger; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).PostTrigger = value; }
        }

        [Browsable(true)]
        [DisplayName("Pulse width")]
        [Description("Pulse width")]
        public uint PulseWidth
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).PulseWidth; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).PulseWidth = value; }
        }

        /// <summary>
        /// Per their descriptions RX and TX range from 0 to 7. The setter itself checks no range.
        /// GetRxModulePhysicalChannel and GetTxModulePhysicalChannel return these values as int.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Reciever")]
        [Description("Receiver from 0 to 7")]
        public uint RX
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).RX; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).RX = value; }
        }

        [Browsable(true)]
        [DisplayName("Transmitter")]
        [Description("Transmitter from 0 to 7")]
        public uint TX
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).TX; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).TX = value; }
        }

        [DisplayName("Signal Mode")]
        [Browsable(true)]
        [Description("Signal Mode")]
        public WF1_FPR8A_SIGNAL_MODE SignalMode
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).SignalMode; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).SignalMode = value; }
        }

        [DisplayName("Signal Inversion")]
        [Browsable(true)]
        [Description("Signal Inversion")]
        public bool SignalInversion
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).SignalInversion; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).SignalInversion = value; }
        }

        [DisplayName("Transmitter On")]
        [Browsable(true)]
        [Description("Transmitter On/Off")]
        public bool TXOn
        {
            get { return ((WivF1.WivSettingFPR8A)m_wrapper).TXOn; }
            set { ((WivF1.WivSettingFPR8A)m_wrapper).TXOn = value; }
        }

        #region Metodos sobrecargados a clases wrappers
        /// <summary>
        ///  crea los miembros de configuracion
        /// </summary>
        public override void CreateConfiguration()
        {
            // The base part is configured before this class builds its own sub-objects over the
            // wrapper.
            base.CreateConfiguration();

            WivF1.WivSettingFPR8A wrapper = (WivF1.WivSettingFPR8A)m_wrapper;

            // Each managed object wraps the matching sub-object that the wrapper exposes, so edits
            // made through the properties reach the wrapper's data.
            m_acq_ascan = new ivF1ACQAscan(wrapper.AcqASCAN);
            m_raw_ascan = new ivRawAscan(wrapper.RawASCAN);
            m_dac = new ivF1DAC(wrapper.DAC);
            m_interface_gate = new ivInterfaceGate(wrapper.InterfaceGate);
            m_ut_frame = new ivUTFrame(wrapper.UTFrame);
            m_iir_filter = new ivIIRFilterFPR8(wrapper.IIRFilter);
            m_iterative_filter = new ivIterativeFilterFPR8(wrapper.IterativeFilter);
            m_mute = new ivMuteFPR8(wrapper.Mute);

            // Replaces any earlier list, so calling this again discards existing managed gates and
            // their colors and builds fresh ones.
            m_gates = new ivElectronicList<ivF1Gate>();
            for (uint i = 0; i < wrapper.GetMaxNumGates(); i++)
            {
                ivF1Gate gate = new ivF1Gate(wrapper.GetGate(i));
                // Colors are chosen by gate index. PredefinedColors and PredefinedFillColors must
                // have at least GetMaxNumGates entries, or indexing throws.
                gate.Color = ivF1Gate.PredefinedColors[i];
                gate.Fill = false;
                gate.FillColor = ivF1Gate.PredefinedFillColors[i];
                gate.Wrapper = wrapper.GetGate(i);
                m_gates.Add(gate);
            }
        }

        /// <summary>
        /// Passes the caller's refs straight to the wrapper, which fills start and end.
        /// </summary>
        public void GetStartEndTime(ref uint start, ref uint end)
        {
            ((WivF1.WivSettingFPR8A)m_wrapper).GetStartEndTime(ref start, ref end);
        }

        public uint GetMaximumDuration()
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).GetMaximumDuration();
        }


        #region Function overloads to apply commands
        /// <summary>
        /// function overload
        /// </summary>
        /// <param name="ascan"> a object ivF1ACQAscan </param>
        public bool Program(ivF1ACQAscan ascan)
        {
            // The argument only selects this overload. The wrapper programs its own ACQ ascan and
            // returns whether that succeeded. The other single-part overloads below work the same
            // way.
            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).ProgramACQASCAN();

            return bRet;
        }

        /// <summary>
        /// function overload
        /// </summary>
        /// <param name="ascan"> a object ivRawAscan </param>
        public bool Program(ivRawAscan ascan)
        {
            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).ProgramRAWASCAN();

            return bRet;
        }

        /// <summary>
        /// function overload
        /// </summary>
        /// <param name="frame"> a object ivUTFrame </param>
        public bool Program(ivUTFrame frame)
        {
            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).ProgramUTFrame();

            return bRet;
        }

        /// <summary>
        /// function overload
        /// </summary>
        /// <param name="filter"> an object ivIterativeFilterFPR8 </param>
        public bool Program(ivIterativeFilterFPR8 filter)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramIterativeFilter();
        }

        public bool Program(ivIIRFilterFPR8 filter)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramIIRFilter();
        }

        public bool Program(ivMuteFPR8 mute)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramMute();
        }

        /// <summary>
        /// function overload
        /// </summary>
        /// <param name="gate"> an object ivInterfaceGate </param>
        public bool Program(ivInterfaceGate gate)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramInterfaceGate();
        }

        /// <summary>
        /// The gate's position in Gates becomes the wrapper's gate number. This needs the same
        /// object instance that is stored in the list, because IndexOf matches by equality.
        /// </summary>
        public bool Program(ivF1Gate gate)
        {
            uint num = (uint)Gates.IndexOf(gate);

            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).ProgramGate(num);

            return bRet;
        }

        public bool Program(ivF1DAC dac)
        {
            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).ProgramDAC();

            return bRet;
        }
        #endregion

        #region Configuration functions
        /// <summary>
        /// p must be a boxed uint. Unboxing any other type, even a boxed int, throws
        /// InvalidCastException. Each Program* method below unboxes to its own exact type the same
        /// way.
        /// </summary>
        public bool ProgramGain(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramGain((uint)p);
        }

        public bool ProgramDigitalGain(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramDigitalGain((uint)p);
        }

        public bool ProgramRX(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramRX((uint)p);
        }

        public bool ProgramTX(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramTX((uint)p);
        }

        /// <summary>
        /// p must be a boxed bool. The value goes to the wrapper as an argument and is not read
        /// from the TXOn property.
        /// </summary>
        public bool ProgramTXOn(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramTXOn((bool)p);
        }

        /// <summary>
        /// p must be a boxed WF1_FPR8A_SIGNAL_MODE, matching the type of the SignalMode property.
        /// </summary>
        public bool ProgramSignalMode(object p)
        {
          return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramSignalMode((WF1_FPR8A_SIGNAL_MODE)p);
        }

        public bool ProgramSignalInversion(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramSignalInversion((bool)p);
        }

        public bool ProgramPulseWidth(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramPulseWidth((uint)p);
        }

        public bool ProgramPostTrigger(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramPostTrigger((uint)p);
        }

        public bool ProgramFrequencyPreescaler(object p)
        {
            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).ProgramFrequencyPreescaler((uint)p);
            return bRet;
        }

        public bool ProgramExtendedRange(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramExtendedRange((bool)p);
        }

        public bool ProgramPostRectifiedSmoothing(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramPostRectifiedSmoothing((uint)p);
        }

        public bool ProgramLogSmoothingOn(object p)
        {
            return ((WivF1.WivSettingFPR8A)m_wrapper).ProgramLogSmoothing((bool)p);
        }
        #endregion 

        public override bool GetAcquisitionWindow(out double start, out double end, TechniqueType clock, TechniqueType reference_clock, int focal_law_index)
        {
            // Out parameters start unassigned, and the wrapper takes refs, so zeroed locals are
            // passed and copied out afterwards. The wrapper's return value tells whether the
            // window is valid.
            double dStart = 0;
            double dEnd = 0;
            bool bRet = ((WivF1.WivSettingFPR8A)m_wrapper).GetAcquisitionWindow(ref dStart, ref dEnd, clock, reference_clock, focal_law_index);
            start = dStart;
            end = dEnd;
            return bRet;
        }
        /// <summary>
        /// Update the frequency properties of the configuration according
        /// to the frequency provided.
        /// </summary>
        /// <param name="frequency">New frequency</param>
        public void UpdateFrequencyProperties(double frequency)
        {
            // Ratio rescales the stored time values to the new frequency. With FrequencyPreescaler
            // 1 and frequency 62.5 the ratio is 125.0 / 1 / 62.5 = 2, so a start of 100 becomes
            // 200.
            double Ratio = (double)(125.0 / FrequencyPreescaler) / frequency;
            // Ceiling rounds every rescaled value up. With a ratio of 0.5 a start of 101 gives
            // 50.5, which becomes 51.
            AcqASCAN.Start = (uint)Math.Ceiling(Ratio * AcqASCAN.Start);
            AcqASCAN.End = (uint)Math.Ceiling(Ratio * AcqASCAN.End);

            // Only the ASCAN window is clamped: Start is capped one below End's cap of 32767. Gate
            // times and DAC point times are rescaled without a limit.
            if (AcqASCAN.Start > 32766) AcqASCAN.Start = 32766;
            if (AcqASCAN.End > 32767) AcqASCAN.End = 32767;

            // Gate start, end and MSE all use the same ratio, so their spacing scales with them.
            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start = (uint)Math.Ceiling(Ratio * Gates[i].Start);
                Gates[i].End = (uint)Math.Ceiling(Ratio * Gates[i].End);
                Gates[i].MSE = (uint)Math.Ceiling(Ratio * Gates[i].MSE);
            }

            // Every DAC point time is scaled in place through GetPoint. The point count itself
            // does not change.
            for (uint i = 0; i < DAC.PointsNumber; i++)
            {
                DAC.GetPoint(i).Time = (uint)Math.Ceiling(Ratio * DAC.GetPoint(i).Time);
            }
        }

        /// <summary>
        /// Update the time base fields of this object configuration without taking into account
        /// the frequency.
        /// </summary>
        /// <param name="setting"></param>
        public void UpdateFrequencyProperties(ivSettingFPR8A setting)
        {
            // Copies time values from another setting as they stand, with no scaling. Gates and
            // DAC points are matched by index, so setting must have at least as many gates and DAC
            // points as this one.
            AcqASCAN.Start  = setting.AcqASCAN.Start;
            AcqASCAN.End    = setting.AcqASCAN.End;

            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start  = setting.Gates[i].Start;
                Gates[i].End    = setting.Gates[i].End;
                Gates[i].MSE    = setting.Gates[i].MSE;
            }

            for (uint i = 0; i < DAC.PointsNumber; i++)
            {
                DAC.GetPoint(i).Time = setting.DAC.GetPoint(i).Time;
            }
        }

        public override void CheckInterfacePolarityAccordingSignalMode()
        {
            // Each of the seven listed modes forces the interface gate polarity to positive. Any
            // other mode leaves the polarity as it is.
            switch (SignalMode)
            {
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    {
                        if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                        {
                            InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                        }
                    }
                    break;
            }

            // Runs for every mode, so the interface gate is programmed to the device even when
            // nothing changed.
            Program(InterfaceGate);
        }
        #endregion

        #region Serialization functions
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Writes a SettingFPR8A node, tagged with "1" and this runtime type, and appends it
            // under parent before any attributes are added.
            XmlNode node_fpr8A = mutXMLTools.AddObjectNode("SettingFPR8A", "1", this.GetType(), doc);
            parent.AppendChild(node_fpr8A);

            // Metachannel ids come from each metachannel's Project.Id, while channel ids use the
            // channel's own Id. All six references must be assigned here, since each is
            // dereferenced.
            mutXMLTools.CreateAttribute("MetaChannelRFId", node_fpr8A, doc).Value = m_metachannel_fw.Project.Id.ToString();
            mutXMLTools.CreateAttribute("MetaChannelATId", node_fpr8A, doc).Value = m_metachannel_at.Project.Id.ToString();
            mutXMLTools.CreateAttribute("MetaChannelRAWId", node_fpr8A, doc).Value = m_metachannel_raw.Project.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelRFId", node_fpr8A, doc).Value = m_channel_fw.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelATId", node_fpr8A, doc).Value = m_channel_at.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelRAWId", node_fpr8A, doc).Value = m_channel_raw.Id.ToString();
            // Boolean values are written as "True" or "False", which Boolean.TryParse reads back.
            // Enum values are written by name for Enum.Parse.
            mutXMLTools.CreateAttribute("ExtendedRange", node_fpr8A, doc).Value = ExtendedRange.ToString();
            mutXMLTools.CreateAttribute("FrequencyPreescaler", node_fpr8A, doc).Value = FrequencyPreescaler.ToString();
            mutXMLTools.CreateAttribute("Gain", node_fpr8A, doc).Value = Gain.ToString();
            mutXMLTools.CreateAttribute("DigitalGain", node_fpr8A, doc).Value = DigitalGain.ToString();
            mutXMLTools.CreateAttribute("PostRectifiedSmoothing", node_fpr8A, doc).Value = PostRectifiedSmoothing.ToString();
            mutXMLTools.CreateAttribute("PostTrigger", node_fpr8A, doc).Value = PostTrigger.ToString();
            mutXMLTools.CreateAttribute("PulseWidth", node_fpr8A, doc).Value = PulseWidth.ToString();
            mutXMLTools.CreateAttribute("RX", node_fpr8A, doc).Value = RX.ToString();
            mutXMLTools.CreateAttribute("TX", node_fpr8A, doc).Value = TX.ToString();
            mutXMLTools.CreateAttribute("TXOn", node_fpr8A, doc).Value = TXOn.ToString();
            mutXMLTools.CreateAttribute("SignalMode", node_fpr8A, doc).Value = SignalMode.ToString();
            mutXMLTools.CreateAttribute("ACQEnable", node_fpr8A, doc).Value = ACQEnable.ToString();
            mutXMLTools.CreateAttribute("ATEnable", node_fpr8A, doc).Value = ATEnable.ToString();
            mutXMLTools.CreateAttribute("RAWEnable", node_fpr8A, doc).Value = RAWEnable.ToString();
            mutXMLTools.CreateAttribute("MonitorEnable", node_fpr8A, doc).Value = MonitorEnable.ToString();

            // Child objects are written in a fixed order: ACQ ascan, RAW ascan, DAC, interface
            // gate, gates, UT frame, IIR filter, iterative filter, mute. AssignMembers reads them
            // in the same order.
            m_acq_ascan.Serialize(node_fpr8A, doc);

            m_raw_ascan.Serialize(node_fpr8A, doc);

            m_dac.Serialize(node_fpr8A, doc);

            m_interface_gate.Serialize(node_fpr8A, doc);

            foreach (ivF1Gate gate in m_gates)
            {
                gate.Serialize(node_fpr8A, doc);
            }

            m_ut_frame.Serialize(node_fpr8A, doc);

            m_iir_filter.Serialize(node_fpr8A, doc);

            m_iterative_filter.Serialize(node_fpr8A, doc);

            m_mute.Serialize(node_fpr8A, doc);
            
            // The base part is written inside this node, and the node that base returns becomes
            // the result.
            XmlNode node_base = base.Serialize(node_fpr8A, doc);
            return node_base;
        }

        public override XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node_fpr8A = parent;
            // VerifyNode takes the node by ref and checks it against the SettingFPR8A name. The
            // node it leaves is the one passed on.
            int nVerifyNodeResult = mutXMLTools.VerifyNode(null, "SettingFPR8A", ref node_fpr8A);

            // Members are assigned only when verification succeeds. Otherwise they keep their
            // current values.
            if (nVerifyNodeResult == (int)ResultXmlValue.RESULT_XML_OK)
                AssignMembers(node_fpr8A);
            // The base part is deserialized whatever the verification result.
            return base.DeSerialize(node_fpr8A);
        }

        protected void AssignMembers(XmlNode node_fpr8A)
        {
            // Each attribute is optional. A missing or unparsable value leaves the current field
            // or wrapper value unchanged instead of failing.
            bool bValue = false;
            uint nValue;
            XmlAttribute attribute;

            // The six ids are only stored here. No channel objects are resolved or assigned.
            attribute = node_fpr8A.Attributes["MetaChannelRFId"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    m_metachannel_rf_id = nValue;
            attribute = node_fpr8A.Attributes["MetaChannelATId"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    m_metachannel_at_id = nValue;
            attribute = node_fpr8A.Attributes["MetaChannelRAWId"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    m_metachannel_raw_id = nValue;
            attribute = node_fpr8A.Attributes["ChannelRFId"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    m_channel_fw_id = nValue;
            attribute = node_fpr8A.Attributes["ChannelATId"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    m_channel_at_id = nValue;
            attribute = node_fpr8A.Attributes["ChannelRAWId"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    m_channel_raw_id = nValue;
            // Assigning through the properties writes straight into the wrapper. The values are
            // not sent to the device until the matching Program call.
            attribute = node_fpr8A.Attributes["ExtendedRange"];
            if (attribute != null)
                if (Boolean.TryParse(attribute.Value, out bValue))
                    ExtendedRange = bValue;
            attribute = node_fpr8A.Attributes["FrequencyPreescaler"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    FrequencyPreescaler = nValue;
            attribute = node_fpr8A.Attributes["Gain"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    Gain = nValue;
            attribute = node_fpr8A.Attributes["DigitalGain"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    DigitalGain = nValue;
            attribute = node_fpr8A.Attributes["PostRectifiedSmoothing"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    PostRectifiedSmoothing = nValue;
            attribute = node_fpr8A.Attributes["PostTrigger"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    PostTrigger = nValue;
            attribute = node_fpr8A.Attributes["PulseWidth"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    PulseWidth = nValue;
            attribute = node_fpr8A.Attributes["RX"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    RX = nValue;
            attribute = node_fpr8A.Attributes["TX"];
            if (attribute != null)
                if (UInt32.TryParse(attribute.Value, out nValue))
                    TX = nValue;
            attribute = node_fpr8A.Attributes["TXOn"];
            if (attribute != null)
                if (Boolean.TryParse(attribute.Value, out bValue))
                    TXOn = bValue;
            attribute = node_fpr8A.Attributes["SignalMode"];
            if (attribute != null)
            {
                // Enum.Parse throws on an unknown name. The empty catch keeps the current signal
                // mode and lets loading continue.
                try
                {
                    SignalMode = (WF1_FPR8A_SIGNAL_MODE)Enum.Parse(typeof(WF1_FPR8A_SIGNAL_MODE), attribute.Value);
                }
                catch
                { }
            }
            attribute = node_fpr8A.Attributes["ACQEnable"];
            if (attribute != null)
                if (Boolean.TryParse(attribute.Value, out bValue))
                    ACQEnable = bValue;
            attribute = node_fpr8A.Attributes["ATEnable"];
            if (attribute != null)
                if (Boolean.TryParse(attribute.Value, out bValue))
                    ATEnable = bValue;
            attribute = node_fpr8A.Attributes["RAWEnable"];
            if (attribute != null)
                if (Boolean.TryParse(attribute.Value, out bValue))
                    RAWEnable = bValue;
            attribute = node_fpr8A.Attributes["MonitorEnable"];
            if (attribute != null)
                if (Boolean.TryParse(attribute.Value, out bValue))
                    MonitorEnable = bValue;

            // Each child object reads its own section from this node, in the order Serialize wrote
            // them.
            m_acq_ascan.DeSerialize(node_fpr8A);

            m_raw_ascan.DeSerialize(node_fpr8A);

            m_dac.DeSerialize(node_fpr8A);

            m_interface_gate.DeSerialize(node_fpr8A);

            // Only direct child Gate nodes are selected, and they are matched to m_gates by
            // document order.
            XmlNodeList nodes = node_fpr8A.SelectNodes("Gate");

            // A count mismatch aborts loading with ivCalibrationFileException. For example, three
            // Gate nodes against a list of four always fails.
            if (nodes.Count != m_gates.Count)
                throw new ivCalibrationFileException("Gates number invalid");

            int j = 0;
            foreach (XmlNode node_gate in nodes)
            {
                m_gates[j].DeSerialize(node_gate);
                j++;
            }

            m_ut_frame.DeSerialize(node_fpr8A);

            // If reading the IIR filter raises mutXMLFileException, the error is ignored and the
            // iterative filter and mute still load.
            try
            {
                m_iir_filter.DeSerialize(node_fpr8A);
            }
            catch (mutXMLFileException)
            {
            }

            m_iterative_filter.DeSerialize(node_fpr8A);
            m_mute.DeSerialize(node_fpr8A);
        }
        #endregion

        #region Additional methods

        /// <summary>
        /// Returns false when the channel's technique is disabled by the flags, after switching
        /// that technique's parts off and clearing its trigger flags. Returns true otherwise, and
        /// also for any technique not listed.
        /// </summary>
        public bool AdapToAcquisition(ivACQChannel channel, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS source_trigger)
        {
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    // With neither acquisition nor monitoring enabled, the ACQ ascan is disabled.
                    // EnableUT then follows ATEnable, so UT stays on only when AT is enabled.
                    if (!ACQEnable && !MonitorEnable)
                    {
                        AcqASCAN.Enable = false;
                        UTFrame.EnableUT = ATEnable;
                        UTFrame.AcqAscanTriggerFlags = 0;
                        return false;
                    }
                    else if (ACQEnable && !MonitorEnable)
                    {
                        UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    else if (ACQEnable && MonitorEnable)
                    {
                        UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    else if (!ACQEnable && MonitorEnable)
                    {
                        UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    break;
                case TechniqueType.AT:
                    // Disabling AT turns off every gate that is enabled, and clears the AT trigger
                    // flags.
                    if (!ATEnable)
                    {
                        for (int gate = 0; gate < Gates.Count; gate++)
                        {
                            if (Gates[gate].Enable)
                            {
                                Gates[gate].Enable = false;
                            }
                        }
                        UTFrame.ATTriggerFlags = 0;

                        return false;
                    }
                    else
                    {
                        UTFrame.ATTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    break;
                case TechniqueType.RAW:
                    // RAW never uses source_trigger. When enabled it triggers on FSC_PRF2 alone,
                    // and when disabled the raw ascan and the UT frame's RAW path are both
                    // switched off.
                    if (!RAWEnable)
                    {
                        RawSCAN.Enable = false;
                        UTFrame.EnableRAW = false;
                        UTFrame.RawAscanTriggerFlags = 0;
                        return false;
                    }
                    else
                    {
                        UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    break;
            }
            return true;
        }

        public override int GetTxModulePhysicalChannel()
        {
            return (int)TX;
        }

        public override int GetRxModulePhysicalChannel()
        {
            return (int)RX;
        }
        #endregion

        #region Internal variables
        /// <summary>
        /// Each object field is set through its property setter, which also updates the wrapper.
        /// The paired id is filled only from XML. The two halves of a pair are never cross-checked
        /// here.
        /// </summary>
        private mutMetaChannel m_metachannel_fw;
        private uint m_metachannel_rf_id;

        private mutMetaChannel m_metachannel_at;
        private uint m_metachannel_at_id;

        private mutMetaChannel m_metachannel_raw;
        private uint m_metachannel_raw_id;

        private mutChannel m_channel_fw;
        private uint m_channel_fw_id;

        private mutChannel m_channel_at;
        private uint m_channel_at_id;

        private mutChannel m_channel_raw;
        private uint m_channel_raw_id;

        /// <summary>
        /// These are built by CreateConfiguration around the wrapper's sub-objects and exposed by
        /// the browsable properties above.
        /// </summary>
        private ivF1ACQAscan m_acq_ascan;
        private ivRawAscan m_raw_ascan;
        private ivF1DAC m_dac;
        private ivInterfaceGate m_interface_gate;
        private ivElectronicList<ivF1Gate> m_gates;

        private ivUTFrame m_ut_frame;

        private ivIIRFilterFPR8 m_iir_filter;
        private ivIterativeFilterFPR8 m_iterative_filter;
        private ivMuteFPR8 m_mute;
        #endregion
    };
}
