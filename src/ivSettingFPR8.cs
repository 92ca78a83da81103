/*
 * Holds the configuration of one FPR8 channel and keeps it in step with a WivSettingFPR8 wrapper.
 * Most scalar properties store nothing here and read or write the wrapper directly. The four
 * enable flags, the channel ids loaded from XML and the subobject objects live in this class.
 * CreateConfiguration builds the subobjects around the wrapper's own parts, so it must run after
 * m_wrapper is set and before any subobject, gate or Program call is used. Settings are saved to
 * and loaded from a SettingFPR8 XML node, rescaled for a new acquisition frequency, and adapted to
 * a channel's technique before acquisition.
 */
using System;
using mutKernel;
using System.ComponentModel;
using ivKernel;
using WivF1;
using System.Xml;

namespace ivF1
{
    /// <summary>
    /// Setting for a single ivFPR8 channel
    /// </summary>
    [TypeConverter(typeof(ivSettingFPR8Converter))]
    public class ivSettingFPR8 : ivSetting
    {
        #region Communication Registers

        /// <summary>
        /// General setting plus RF opening
        /// </summary>
        private mutMetaChannel m_metachannel_fw;
        /// <summary>
        /// Metachannel id read from the MetaChannelRFId attribute by AssignMembers; it is kept
        /// apart from m_metachannel_fw and is not changed when that object is assigned.
        /// </summary>
        private UInt32 m_metachannel_rf_id;
        /// <summary>
        /// General setting plus AT opening
        /// </summary>
        private mutMetaChannel m_metachannel_at;
        /// <summary>
        /// Loaded from the MetaChannelATId attribute only; assigning MetachannelAT leaves it as it
        /// is.
        /// </summary>
        private UInt32 m_metachannel_at_id;
        /// <summary>
        /// General setting plus RAW opening
        /// </summary>
        private mutMetaChannel m_metachannel_raw;
        /// <summary>
        /// Loaded from the MetaChannelRAWId attribute only; assigning MetachannelRAW leaves it as
        /// it is.
        /// </summary>
        private UInt32 m_metachannel_raw_id;
        /// <summary>
        /// FW channel object; its setter also links the wrapper's ChannelRF, and Serialize writes
        /// this object's Id as ChannelRFId.
        /// </summary>
        private mutChannel m_channel_fw;
        /// <summary>
        /// Id read from the ChannelRFId attribute; Serialize writes m_channel_fw.Id under that name
        /// rather than this field.
        /// </summary>
        private UInt32 m_channel_fw_id;
        private mutChannel m_channel_at;
        private UInt32 m_channel_at_id;
        private mutChannel m_channel_raw;
        private UInt32 m_channel_raw_id;

        #endregion

        #region Subobjects
        /// <summary>
        /// Each subobject below is created by CreateConfiguration around the matching part of the
        /// wrapper; its property setter only replaces the field and does not touch the wrapper.
        /// </summary>
        private ivF1ACQAscan m_acq_ascan;
        private ivRawAscan m_raw_ascan;
        private ivF1DAC m_dac;
        private ivInterfaceGate m_interface_gate;
        /// <summary>
        /// One entry per wrapper gate, up to GetMaxNumGates; AssignMembers requires the XML to hold
        /// exactly this many Gate nodes.
        /// </summary>
        private ivElectronicList<ivF1Gate> m_gates;
        private ivUTFrame m_ut_frame;
        private ivIIRFilterFPR8 m_iir_filter;
        private ivIterativeFilterFPR8 m_iterative_filter;
        private ivMuteFPR8 m_mute;
        #endregion

        #region Parameters
        /// <summary>
        /// Enables the ACQ reading
        /// </summary>
        private bool m_acq_enable;
        /// <summary>
        /// Kept only in this object, not in the wrapper, which is why the copy constructor copies
        /// it by hand; AdapToAcquisition reads it for the FW technique.
        /// </summary>
        public bool ACQEnable
        {
            get { return m_acq_enable; }
            set { m_acq_enable = value; }
        }
        /// <summary>
        /// Enables the AT reading
        /// </summary>
        private bool m_at_enable;
        /// <summary>
        /// Read by AdapToAcquisition for the AT technique, and also copied into UTFrame.EnableUT
        /// when both ACQ and monitor are off.
        /// </summary>
        public bool ATEnable
        {
            get { return m_at_enable; }
            set { m_at_enable = value; }
        }
        /// <summary>
        /// Enables the RAW reading
        /// </summary>
        private bool m_raw_enable;
        /// <summary>
        /// When false, AdapToAcquisition disables the raw A-scan, sets UTFrame.EnableRAW to false
        /// and clears the raw trigger flags.
        /// </summary>
        public bool RAWEnable
        {
            get { return m_raw_enable; }
            set { m_raw_enable = value; }
        }
        /// <summary>
        /// Enables ACQ MONITOR
        /// </summary>
        private bool m_monitor_enable;
        /// <summary>
        /// Together with ACQEnable it picks the ACQ trigger flags in AdapToAcquisition; the monitor
        /// alone yields only FSC_PRF2_FLAG.
        /// </summary>
        public bool MonitorEnable
        {
            get { return m_monitor_enable; }
            set { m_monitor_enable = value; }
        }
        #endregion

        #region IDS

        /// <summary>
        /// Provides read access to id for FW channel
        /// </summary>
        [Browsable(false),
         ReadOnly(true)]
        public UInt32 MetaChannelRFId
        {
            get
            {
                // Its value comes only from AssignMembers; no setter or channel assignment in this
                // class updates it.
                return m_metachannel_rf_id;
            }
        }

        /// <summary>
        /// Provides read access to id for AT channel
        /// </summary>
        [Browsable(false),
         ReadOnly(true)]
        public UInt32 MetaChannelATId
        {
            get
            {
                return m_metachannel_at_id;
            }
        }
        /// <summary>
        /// Provides read access to id for RAW channel
        /// </summary>
        [Browsable(false),
         ReadOnly(true)]
        public UInt32 MetaChannelRAWId
        {
            get
            {
                return m_metachannel_raw_id;
            }
        }

        [Browsable(false),
           ReadOnly(true)]
        public UInt32 ChannelFWId
        {
            get
            {
                // Loaded from the ChannelRFId attribute, the XML name used for the FW channel.
                return m_channel_fw_id;
            }
        }
        [Browsable(false),
           ReadOnly(true)]
        public UInt32 ChannelATId
        {
            get
            {
                return m_channel_at_id;
            }
        }
        [Browsable(false),
         ReadOnly(true)]
        public UInt32 ChannelRAWId
        {
            get
            {
                return m_channel_raw_id;
            }
        }
        #endregion

        [Description("Extended range"),
         DisplayName("Extended range"),
         Browsable(true)]
        public bool ExtendedRange
        {
            get
            {
                // Stored only in the wrapper; the as-cast yields null if m_wrapper is not a
                // WivSettingFPR8, and the member access then throws NullReferenceException.
                return (m_wrapper as WivSettingFPR8).ExtendedRange;
            }
            // Sets the wrapper's value only; ProgramExtendedRange is a separate call that this
            // setter does not make.
            set
            {
                (m_wrapper as WivSettingFPR8).ExtendedRange = value;
            }
        }

        [Description("Frequency preescaler"),
         DisplayName("Frequency preescaler"),
         Browsable(true)]
        public UInt32 FrequencyPreescaler
        {
            get
            {
                // UpdateFrequencyProperties divides by this value, so a zero here gives an
                // infinite scale factor there.
                return (m_wrapper as WivSettingFPR8).FrequencyPreescaler;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).FrequencyPreescaler = value;
            }
        }

        [DisplayName("Gain"),
         Browsable(true),
         Description("Gain in dB/100")]
        public UInt32 Gain
        {
            get
            {
                // The unit is hundredths of a dB according to the description, so 1250 stands for
                // 12.5 dB.
                return (m_wrapper as WivSettingFPR8).Gain;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).Gain = value;
            }
        }
        [DisplayName("Digital Gain"),
        Browsable(true),
        Description("Digital Gain in dB/100")]
        public UInt32 DigitalGain
        {
            get
            {
                // Same hundredths-of-dB unit as Gain; ProgramDigitalGain is the separate
                // programming call.
                return (m_wrapper as WivSettingFPR8).DigitalGain;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).DigitalGain = value;
            }
        }

        [DisplayName("Post rectified smoothing"),
         Browsable(true),
         Description("Post rectified smoothing")]
        public UInt32 PostRectifiedSmoothing
        {
            get
            {
                // Forwarded to the wrapper; AssignMembers restores it from the
                // PostRectifiedSmoothing attribute.
                return (m_wrapper as WivSettingFPR8).PostRectifiedSmoothing;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).PostRectifiedSmoothing = value;
            }
        }

        [DisplayName("Logarithmic smoothing"),
         Browsable(true),
         Description("Logarithmic smoothing")]
        public bool LogSmoothingOn
        {
            get
            {
                // Forwarded to the wrapper; ProgramLogSmoothingOn passes a value to the wrapper's
                // ProgramLogSmoothing.
                return (m_wrapper as WivSettingFPR8).LogSmoothingOn;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).LogSmoothingOn = value;
            }
        }

        [DisplayName("Post trigger"),
         Browsable(true),
         Description("Post trigger")]
        public UInt32 PostTrigger
        {
            get
            {
                // Forwarded to the wrapper; restored from the PostTrigger attribute.
                return (m_wrapper as WivSettingFPR8).PostTrigger;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).PostTrigger = value;
            }
        }

        [Description("Pulse width"),
         DisplayName("Pulse width"),
         Browsable(true)]
        public UInt32 PulseWidth
        {
            get
            {
                // Forwarded to the wrapper; ProgramPulseWidth takes a boxed UInt32 for
                // programming.
                return (m_wrapper as WivSettingFPR8).PulseWidth;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).PulseWidth = value;
            }
        }

        [Description("Receiver from 0 to 7"),
         DisplayName("Reciever"),
         Browsable(true)]
        public UInt32 RX
        {
            get
            {
                // The description gives 0 to 7; nothing in this class checks the range, and
                // GetRxModulePhysicalChannel returns the value as an int.
                return (m_wrapper as WivSettingFPR8).RX;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).RX = value;
            }
        }
        [DisplayName("Transmitter"),
         Browsable(true),
         Description("Transmitter from 0 to 7")]
        public UInt32 TX
        {
            get
            {
                // Same 0 to 7 range per the description, unchecked here;
                // GetTxModulePhysicalChannel returns it as an int.
                return (m_wrapper as WivSettingFPR8).TX;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).TX = value;
            }
        }

        [DisplayName("Signal Mode"),
         Browsable(true),
         Description("Signal Mode")]
        public WF1_FPR8_SIGNAL_MODE SignalMode
        {
            get
            {
                // CheckInterfacePolarityAccordingSignalMode reads this to choose the interface
                // gate polarity; setting it does not call that method.
                return (m_wrapper as WivSettingFPR8).SignalMode;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).SignalMode = value;
            }
        }

        [Description("Signal Inversion"),
         Browsable(true),
         DisplayName("Signal Inversion")]
        public bool SignalInversion
        {
            get
            {
                // Forwarded to the wrapper; ProgramSignalInversion takes a boxed Boolean.
                return (m_wrapper as WivSettingFPR8).SignalInversion;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).SignalInversion = value;
            }
        }

        [DisplayName("Transmitter On"),
        Browsable(true),
        Description("Transmitter On/Off")]
        public bool TXOn
        {
            get
            {
                // Forwarded to the wrapper; restored from the TXOn attribute by AssignMembers.
                return (m_wrapper as WivSettingFPR8).TXOn;
            }
            set
            {
                (m_wrapper as WivSettingFPR8).TXOn = value;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ivSettingFPR8(ivF1Driver driver)
            : base(driver)
        {
            // The wrapper must exist before CreateConfiguration, which casts m_wrapper and builds
            // every subobject from its parts.
            m_wrapper = new WivSettingFPR8((driver).Wrapper);

            CreateConfiguration();
        }

        /// <summary>
        /// Passes the wrapper to the base only; no subobjects or gates are built here, so
        /// CreateConfiguration must be called before they are used.
        /// </summary>
        public ivSettingFPR8(WivSettingFPR8 wrapper) : base(wrapper)
        {
        }

        /// <summary>
        /// Copy constructor for internal configuration and creation.
        /// </summary>
        /// <param name="right"></param>
        public ivSettingFPR8(ivSettingFPR8 right)
            : base(right)
        {

            // A new wrapper object is made from the source's wrapper, so the two settings do not
            // hold the same wrapper instance.
            m_wrapper = new WivSettingFPR8(right.Wrapper as WivSettingFPR8);

            // Subobjects are built around the new wrapper, not shared with right.
            CreateConfiguration();

            // The enable flags live only in this class, so they are copied by hand after the
            // wrapper-backed state is set up.
            ACQEnable = right.ACQEnable;
            ATEnable = right.ATEnable;
            RAWEnable = right.RAWEnable;
            MonitorEnable = right.MonitorEnable;
        }
        /// <summary>
        /// Get a gate according to the index passed by parameter
        /// </summary>
        /// <param name="gate"> index of the gate requested</param>
        /// <returns></returns>
        public ivF1Gate GetGate(int gate)
        {
            // Index into the list built by CreateConfiguration, valid from 0 to Gates.Count - 1.
            return m_gates[gate];
        }
        /// <summary>
        /// Erases all gates
        /// </summary>
        public void ClearGates()
        {
            // Empties the managed list only; after this a later AssignMembers throws unless the
            // XML holds no Gate nodes, because the counts must match.
            m_gates.Clear();
        }
        #region EditorParameters
        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("Iterative Filter")]
        public ivIterativeFilterFPR8 IterativeFilter
        {
            // Replacing the object here does not change the wrapper's iterative filter, which
            // Program(ivIterativeFilterFPR8) programs.
            get { return m_iterative_filter; }
            set { m_iterative_filter = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("IIR Filter")]
        public ivIIRFilterFPR8 IIRFilter
        {
            // Same pattern: the field is replaced, the wrapper's IIR filter is not.
            get { return m_iir_filter; }
            set { m_iir_filter = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("Mute")]
        public ivMuteFPR8 Mute
        {
            get { return m_mute; }
            set { m_mute = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("ACQ SCAN")]
        public ivF1ACQAscan AcqASCAN
        {
            // Rescaled and clamped by UpdateFrequencyProperties(double); disabled by
            // AdapToAcquisition when both ACQ and monitor are off.
            get { return m_acq_ascan; }
            set { m_acq_ascan = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("RAW ASCAN")]
        public ivRawAscan RawSCAN
        {
            get { return m_raw_ascan; }
            set { m_raw_ascan = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("T.C.G.")]
        public ivF1DAC DAC
        {
            // Its point times are rescaled by UpdateFrequencyProperties.
            get { return m_dac; }
            set { m_dac = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("Interface gate")]
        public ivInterfaceGate InterfaceGate
        {
            get { return m_interface_gate; }
            set { m_interface_gate = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("Gate")]
        public ivElectronicList<ivF1Gate> Gates
        {
            // Setting a new list replaces the field only; Program(ivF1Gate) then looks gates up in
            // whatever list is set here.
            get { return m_gates; }
            set { m_gates = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter)),
         Browsable(true),
         DisplayName("UT Frame")]
        public ivUTFrame UTFrame
        {
            // AdapToAcquisition writes the enable and trigger-flag fields of this frame.
            get { return m_ut_frame; }
            set { m_ut_frame = value; }
        }

        public UInt32 GetMaxNumGates()
        {
            // Also the loop bound CreateConfiguration uses when building m_gates.
            return (m_wrapper as WivSettingFPR8).GetMaxNumGates();
        }
        #endregion

        #region FW
        [Browsable(false),
         ReadOnly(true)]
        public mutMetaChannel MetachannelFW
        {
            get { return m_metachannel_fw; }
            set
            {
                // Keeps the local object and the wrapper's RF metachannel in step; null clears the
                // wrapper's link too.
                m_metachannel_fw = value;
                if (m_metachannel_fw != null)
                {
                    (m_wrapper as WivSettingFPR8).MetachannelRF = m_metachannel_fw.Wrapper;
                }
                else
                {
                    (m_wrapper as WivSettingFPR8).MetachannelRF = null;
                }
            }
            }

        /// <summary>
        /// Provides read/write access to metachannel for AT
        /// </summary>
        [Browsable(false),
         ReadOnly(true)]
        public mutMetaChannel MetachannelAT
        {
            get { return m_metachannel_at; }
            set
            {
                // Local object and wrapper's AT metachannel change together; null clears both.
                m_metachannel_at = value;
                if (m_metachannel_at != null)
                {
                    (m_wrapper as WivSettingFPR8).MetachannelAT = m_metachannel_at.Wrapper;
                }
                else
                {
                    (m_wrapper as WivSettingFPR8).MetachannelAT = null;
                }
            }
        }

        /// <summary>
        /// Provides read/write access to metachannel for RAW
        /// </summary>
        [Browsable(false),
         ReadOnly(true)]
        public mutMetaChannel MetachannelRAW
        {
            get { return m_metachannel_raw; }
            set
            {
                // Local object and wrapper's RAW metachannel change together; null clears both.
                m_metachannel_raw = value;
                if (m_metachannel_raw != null)
                {
                    (m_wrapper as WivSettingFPR8).MetachannelRAW = m_metachannel_raw.Wrapper;
                }
                else
                {
                    (m_wrapper as WivSettingFPR8).MetachannelRAW = null;
                }
            }
        }

        [Browsable(false),
         ReadOnly(true)]
        public mutChannel ChannelFW
        {
            get { return m_channel_fw; }
            set
            {
                // The FW channel maps to the wrapper's ChannelRF; null clears it.
                m_channel_fw = value;
                if (m_channel_fw != null)
                {
                    (m_wrapper as WivSettingFPR8).ChannelRF = m_channel_fw.Wrapper;
                }
                else
                {
                    (m_wrapper as WivSettingFPR8).ChannelRF = null;
                }
            }
        }

        [Browsable(false),
         ReadOnly(true)]
        public mutChannel ChannelAT
        {
            get { return m_channel_at; }
            set
            {
                // The AT channel maps to the wrapper's ChannelAT; null clears it.
                m_channel_at = value;
                if (m_channel_at != null)
                {
                    (m_wrapper as WivSettingFPR8).ChannelAT = m_channel_at.Wrapper;
                }
                else
                {
                    (m_wrapper as WivSettingFPR8).ChannelAT = null;
                }
            }
        }

        [Browsable(false),
         ReadOnly(true)]
        public mutChannel ChannelRAW
        {
            get { return m_channel_raw; }
            set
            {
                // The RAW channel maps to the wrapper's ChannelRAW; null clears it.
                m_channel_raw = value;
                if (m_channel_raw != null)
                {
                    (m_wrapper as WivSettingFPR8).ChannelRAW = m_channel_raw.Wrapper;
                }
                else
                {
                    (m_wrapper as WivSettingFPR8).ChannelRAW = null;
                }
            }
        }
        #endregion

        #region Header Functions
        /// <summary>
        /// Creates the sub objects of the setting from the wrapper.
        /// </summary>
        public override void CreateConfiguration()
        {
            // The base configuration is built first; the rest of this method relies on m_wrapper
            // being a WivSettingFPR8.
            base.CreateConfiguration();
            #region SUBOBJECTS
            WivSettingFPR8 wrapper = m_wrapper as WivSettingFPR8;

            m_acq_ascan = new ivF1ACQAscan(wrapper.AcqASCAN);
            m_raw_ascan = new ivRawAscan(wrapper.RawASCAN);
            m_dac = new ivF1DAC(wrapper.DAC);
            m_interface_gate = new ivInterfaceGate(wrapper.InterfaceGate);
            m_ut_frame = new ivUTFrame(wrapper.UTFrame);
            m_iir_filter = new ivIIRFilterFPR8(wrapper.IIRFilter);
            m_iterative_filter = new ivIterativeFilterFPR8(wrapper.IterativeFilter);
            m_mute = new ivMuteFPR8(wrapper.Mute);
            // A fresh list replaces any previous one, so gate objects handed out earlier are no
            // longer in Gates.
            m_gates = new ivElectronicList<ivF1Gate>();
            // One gate per wrapper gate; with a maximum of 4 the loop visits k = 0 to 3 and reads
            // entries 0 to 3 of both color tables, which must hold at least that many.
            for (UInt32 k = 0; k < wrapper.GetMaxNumGates(); k++)
            {
                ivF1Gate gate = new ivF1Gate(wrapper.GetGate(k));
                gate.Color = ivF1Gate.PredefinedColors[k];
                // Every gate starts unfilled, whatever fill color it gets.
                gate.Fill = false;
                gate.FillColor = ivF1Gate.PredefinedFillColors[k];
                // The gate stays bound to the same wrapper gate it was built from.
                gate.Wrapper = wrapper.GetGate(k);
                m_gates.Add(gate);
            }
            #endregion
        }
        /// <summary>
        /// The Start and the End must be programmed to the FPGA
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void GetStartEndTime(ref UInt32 start, ref UInt32 end)
        {
            (m_wrapper as WivSettingFPR8).GetStartEndTime(ref start, ref end);
        }
        public UInt32 GetMaximumDuration()
        {
            // Forwarded directly; the result comes from the wrapper.
            return (m_wrapper as WivSettingFPR8).GetMaximumDuration();
        }
        #endregion

        #region FPGA Programming functions
        public Boolean Program(ivF1ACQAscan ascan)
        {
            // The ascan argument only selects this overload; the wrapper programs its own ACQ
            // A-scan part and its Boolean result is returned.
            Boolean res = (m_wrapper as WivSettingFPR8).ProgramACQASCAN();
            return res;
        }
        public Boolean Program(ivRawAscan ascan)
        {
            // The argument only selects the overload; the wrapper programs its raw A-scan part.
            Boolean res = (m_wrapper as WivSettingFPR8).ProgramRAWASCAN();            
            return res;
        }
        public Boolean Program(ivUTFrame frame)
        {
            // The argument only selects the overload; the wrapper programs its UT frame part.
            Boolean res = (m_wrapper as WivSettingFPR8).ProgramUTFrame();
            return res;
        }
        public Boolean Program(ivIterativeFilterFPR8 filter)
        {
            return (m_wrapper as WivSettingFPR8).ProgramIterativeFilter();
        }
        public Boolean Program(ivIIRFilterFPR8 filter)
        {
            return (m_wrapper as WivSettingFPR8).ProgramIIRFilter();
        }
        public Boolean Program(ivMuteFPR8 mute)
        {
            return (m_wrapper as WivSettingFPR8).ProgramMute();
        }
        public Boolean Program(ivInterfaceGate gate)
        {
            return (m_wrapper as WivSettingFPR8).ProgramInterfaceGate();
        }
        public Boolean Program(ivF1Gate gate)
        {
            // The gate is found by its position in Gates, so it must be an element of this
            // setting's list; that position picks the wrapper gate to program.
            UInt32 g = (UInt32)Gates.IndexOf(gate);
            Boolean res = (m_wrapper as WivSettingFPR8).ProgramGate(g);
            return res;
        }
        public Boolean Program(ivF1DAC dac)
        {
            // The argument only selects the overload; the wrapper programs its DAC part.
            Boolean res = (m_wrapper as WivSettingFPR8).ProgramDAC();               
            return res;
        }
        public Boolean ProgramGain(Object p)
        {
            // Unboxing needs p to hold exactly a UInt32; a boxed int or long throws
            // InvalidCastException, as does null.
            return (m_wrapper as WivSettingFPR8).ProgramGain((UInt32)p);
        }
        public Boolean ProgramDigitalGain(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramDigitalGain((UInt32)p);
        }
        public Boolean ProgramRX(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramRX((UInt32)p);
        }
        public Boolean ProgramTX(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramTX((UInt32)p);
        }
        public Boolean ProgramTXOn(Object p)
        {
            // p must be a boxed Boolean for the unboxing to succeed.
            return (m_wrapper as WivSettingFPR8).ProgramTXOn((Boolean)p);
        }
        public Boolean ProgramSignalMode(Object p)
        {
            // p must be a boxed WF1_FPR8_SIGNAL_MODE or a boxed value of its underlying type.
            return (m_wrapper as WivSettingFPR8).ProgramSignalMode((WF1_FPR8_SIGNAL_MODE)p);
        }
        public Boolean ProgramSignalInversion(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramSignalInversion((Boolean)p);
        }
        public Boolean ProgramPulseWidth(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramPulseWidth((UInt32)p);
        }
        public Boolean ProgramPostTrigger(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramPostTrigger((UInt32)p);
        }
        public Boolean ProgramFrequencyPreescaler(Object p)
        {
            // p must be a boxed UInt32; the wrapper's result is returned as is.
            Boolean res = (m_wrapper as WivSettingFPR8).ProgramFrequencyPreescaler((UInt32)p);
            return res;
        }
        public Boolean ProgramExtendedRange(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramExtendedRange((Boolean)p);
        }
        public Boolean ProgramPostRectifiedSmoothing(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramPostRectifiedSmoothing((UInt32)p);
        }
        public Boolean ProgramLogSmoothingOn(Object p)
        {
            return (m_wrapper as WivSettingFPR8).ProgramLogSmoothing((Boolean)p);
        }
        #endregion

        #region Setting Interface Methods
        public override bool GetAcquisitionWindow(out double start, out double end, TechniqueType clock, TechniqueType reference_clock, int focal_law_index)
        {
            // Out parameters cannot be passed by ref before they are assigned, so temporaries
            // start at 0 and are copied out after the wrapper call.
            double aux1 = 0;
            double aux2 = 0;
            // Uses the base WivSetting call; its Boolean result is passed back unchanged.
            bool res = (m_wrapper as WivSetting).GetAcquisitionWindow(ref aux1, ref aux2, clock, reference_clock, focal_law_index);
            start = aux1;
            end = aux2;
            return res;
        }
        /// <summary>
        /// Synchronize setting frequency properties.
        /// This allows to match results in different aquisition boards with different base frequencies.
        /// </summary>
        /// <param name="frequency"></param>
        public void UpdateFrequencyProperties(double frequency)
        {
            // Worked example: with FrequencyPreescaler 1 and frequency 62.5 the factor is 125 / 1
            // / 62.5 = 2, so an A-scan start of 100 becomes 200.
            double scale_factor = (double)125 / (double)FrequencyPreescaler / (double)(frequency);
            //ascans
            AcqASCAN.Start = (uint)Math.Ceiling(scale_factor * (double)AcqASCAN.Start);
            // Ceiling rounds up, so an end of 101 with a factor of 0.5 becomes 51, not 50.
            AcqASCAN.End = (uint)Math.Ceiling(scale_factor * (double)AcqASCAN.End);
            // The clamp applies after scaling, keeping Start at most 32766 and End at most 32767.
            if (AcqASCAN.Start > 32766)
            { 
                AcqASCAN.Start = 32766;
            }
            if (AcqASCAN.End > 32767)
            {
                AcqASCAN.End = 32767;
            }
            //gates
            for (int k = 0; k < Gates.Count; k++)
            {
                // Start, End and MSE of every gate are scaled by the same factor and rounded up,
                // with no clamp.
                Gates[k].Start = (uint)Math.Ceiling(scale_factor * (double)Gates[k].Start);
                Gates[k].End = (uint)Math.Ceiling(scale_factor * (double)Gates[k].End);
                Gates[k].MSE = (uint)Math.Ceiling(scale_factor * (double)Gates[k].MSE);
            }
            //Dacs
            for (uint k = 0; k < DAC.PointsNumber; k++)
            {
                // Each DAC point time is scaled the same way; point k is read and written through
                // GetPoint.
                DAC.GetPoint(k).Time = (uint)Math.Ceiling(scale_factor * (double)DAC.GetPoint(k).Time);
            }
        }
        public void UpdateFrequencyProperties(ivSettingFPR8 setting)
        {
            // Copies the already-scaled values of another setting instead of computing them;
            // setting must have at least as many gates and DAC points as this one, since both are
            // indexed by this setting's counts.
            AcqASCAN.Start = setting.AcqASCAN.Start;
            AcqASCAN.End = setting.AcqASCAN.End;
            for (int k = 0; k < Gates.Count; k++)
            {
                Gates[k].Start = setting.Gates[k].Start;
                Gates[k].End = setting.Gates[k].End;
                Gates[k].MSE = setting.Gates[k].MSE;
            }
            //Dacs
            for (uint k = 0; k < DAC.PointsNumber; k++)
            {
                DAC.GetPoint(k).Time = setting.DAC.GetPoint(k).Time;
            }
        }
        public override void CheckInterfacePolarityAccordingSignalMode()
        {
            // Each listed mode forces the interface gate to positive polarity; any other mode
            // leaves the polarity as it is.
            switch (SignalMode)
            {
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    if (InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                    break;
            }
            // The interface gate is programmed every time, whether or not the polarity changed,
            // and the result is not returned.
            Program(InterfaceGate);
        }
        /// <summary>
        /// Save the object into an Xml node.
        /// </summary>
        /// <param name="parent">Parent node to the object</param>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Create the main node
            XmlNode node_fpr8 = mutXMLTools.AddObjectNode("SettingFPR8", "1", GetType(), doc);
            // The new node is attached under parent before any attributes or child nodes are
            // added.
            parent.AppendChild(node_fpr8);

            // All six metachannel and channel objects must be set, since their ids are read
            // directly; metachannel ids come from each metachannel's Project.
            mutXMLTools.CreateAttribute("MetaChannelRFId", node_fpr8, doc).Value = m_metachannel_fw.Project.Id.ToString();
            mutXMLTools.CreateAttribute("MetaChannelATId", node_fpr8, doc).Value = m_metachannel_at.Project.Id.ToString();
            mutXMLTools.CreateAttribute("MetaChannelRAWId", node_fpr8, doc).Value = m_metachannel_raw.Project.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelRFId", node_fpr8, doc).Value = m_channel_fw.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelATId", node_fpr8, doc).Value = m_channel_at.Id.ToString();
            mutXMLTools.CreateAttribute("ChannelRAWId", node_fpr8, doc).Value = m_channel_raw.Id.ToString();
            // Scalars are written with ToString, the same text that the Boolean, UInt32 and Enum
            // parsers in AssignMembers read back.
            mutXMLTools.CreateAttribute("ExtendedRange", node_fpr8, doc).Value = ExtendedRange.ToString();
            mutXMLTools.CreateAttribute("FrequencyPreescaler", node_fpr8, doc).Value = FrequencyPreescaler.ToString();
            mutXMLTools.CreateAttribute("Gain", node_fpr8, doc).Value = Gain.ToString();
            mutXMLTools.CreateAttribute("DigitalGain", node_fpr8, doc).Value = DigitalGain.ToString();
            mutXMLTools.CreateAttribute("PostRectifiedSmoothing", node_fpr8, doc).Value = PostRectifiedSmoothing.ToString();
            mutXMLTools.CreateAttribute("PostTrigger", node_fpr8, doc).Value = PostTrigger.ToString();
            mutXMLTools.CreateAttribute("PulseWidth", node_fpr8, doc).Value = PulseWidth.ToString();
            mutXMLTools.CreateAttribute("RX", node_fpr8, doc).Value = RX.ToString();
            mutXMLTools.CreateAttribute("TX", node_fpr8, doc).Value = TX.ToString();
            mutXMLTools.CreateAttribute("TXOn", node_fpr8, doc).Value = TXOn.ToString();
            mutXMLTools.CreateAttribute("SignalMode", node_fpr8, doc).Value = SignalMode.ToString();
            // The enable flags are written from their fields, since the wrapper does not hold
            // them.
            mutXMLTools.CreateAttribute("ACQEnable", node_fpr8, doc).Value = m_acq_enable.ToString();
            mutXMLTools.CreateAttribute("ATEnable", node_fpr8, doc).Value = m_at_enable.ToString();
            mutXMLTools.CreateAttribute("RAWEnable", node_fpr8, doc).Value = m_raw_enable.ToString();
            mutXMLTools.CreateAttribute("MonitorEnable", node_fpr8, doc).Value = m_monitor_enable.ToString();

            // Subobjects are written as child nodes in this order; gates become one node each, and
            // AssignMembers later matches them by document order.
            m_acq_ascan.Serialize(node_fpr8, doc);
            m_raw_ascan.Serialize(node_fpr8, doc);
            m_dac.Serialize(node_fpr8, doc);
            m_interface_gate.Serialize(node_fpr8, doc);
            foreach (ivF1Gate gate in m_gates)
            {
                gate.Serialize(node_fpr8, doc);
            }
            m_ut_frame.Serialize(node_fpr8, doc);
            m_iir_filter.Serialize(node_fpr8, doc);
            m_iterative_filter.Serialize(node_fpr8, doc);
            m_mute.Serialize(node_fpr8, doc);

            // The base writes its own part under the same node, and its return value is passed on.
            return base.Serialize(node_fpr8, doc);
        }
        /// <summary>
        /// Load the object from a xml node. 
        /// Creates the configuration if there is not a compatible one created.
        /// </summary>
        /// <param name="parent">Node parent to the object Xml node</param>
        public override XmlNode DeSerialize(System.Xml.XmlNode parent)
        {
            // Create the configuration if it wasn't.
            XmlNode node = parent;
            // VerifyNode may replace node through ref; the node it leaves is the one both
            // AssignMembers and the base read.
            int result = mutXMLTools.VerifyNode(null, "SettingFPR8", ref node);

            // Assign members
            if (result == 1)
            {
                // Members are read only when VerifyNode returns 1; any other result skips them but
                // still hands the node to the base.
                AssignMembers(node);
            }
            return base.DeSerialize(node);
        }
        /// <summary>
        /// Assigns the member from the Xml node
        /// </summary>
        /// <param name="node_fpr8">Node to be deserialized</param>
        protected void AssignMembers(XmlNode node_fpr8)
        {
            bool bool_attr;
            UInt32 uint32_attr;


            // Every attribute is optional: a missing attribute or text that does not parse leaves
            // the current value in place.
            XmlAttribute attrib = node_fpr8.Attributes["MetaChannelRFId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                // Only the id is stored; the matching metachannel and channel objects are not
                // looked up here.
                m_metachannel_rf_id = uint32_attr;
            }

            attrib = node_fpr8.Attributes["MetaChannelATId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                m_metachannel_at_id = uint32_attr;
            }

            attrib = node_fpr8.Attributes["MetaChannelRAWId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                m_metachannel_raw_id = uint32_attr;
            }

            attrib = node_fpr8.Attributes["ChannelRFId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                m_channel_fw_id = uint32_attr;
            }

            attrib = node_fpr8.Attributes["ChannelATId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                m_channel_at_id = uint32_attr;
            }

            attrib = node_fpr8.Attributes["ChannelRAWId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                m_channel_raw_id = uint32_attr;
            }

            attrib = node_fpr8.Attributes["ExtendedRange"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out bool_attr))
            {
                // Wrapper-backed properties are set through their setters, so the values land in
                // the wrapper.
                ExtendedRange = bool_attr;
            }

            attrib = node_fpr8.Attributes["FrequencyPreescaler"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                FrequencyPreescaler = uint32_attr;
            }

            attrib = node_fpr8.Attributes["Gain"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                Gain = uint32_attr;
            }

            attrib = node_fpr8.Attributes["DigitalGain"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                DigitalGain = uint32_attr;
            }

            attrib = node_fpr8.Attributes["PostRectifiedSmoothing"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                PostRectifiedSmoothing = uint32_attr;
            }

            attrib = node_fpr8.Attributes["PostTrigger"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                PostTrigger = uint32_attr;
            }

            attrib = node_fpr8.Attributes["PulseWidth"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                PulseWidth = uint32_attr;
            }

            attrib = node_fpr8.Attributes["RX"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                RX = uint32_attr;
            }

            attrib = node_fpr8.Attributes["TX"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out uint32_attr))
            {
                TX = uint32_attr;
            }

            attrib = node_fpr8.Attributes["TXOn"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out bool_attr))
            {
                TXOn = bool_attr;
            }

            attrib = node_fpr8.Attributes["SignalMode"];
            if (attrib != null)
            {
                try
                {
                    // Enum.Parse accepts the name written by Serialize or a numeric string;
                    // anything else throws, and the empty catch keeps the current mode.
                    SignalMode = (WF1_FPR8_SIGNAL_MODE)Enum.Parse(typeof(WF1_FPR8_SIGNAL_MODE), attrib.Value);
                }
                catch { }
            }

            attrib = node_fpr8.Attributes["ACQEnable"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out bool_attr))
            {
                // These four flags go to fields only.
                ACQEnable = bool_attr;
            }

            attrib = node_fpr8.Attributes["ATEnable"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out bool_attr))
            {
                ATEnable = bool_attr;
            }

            attrib = node_fpr8.Attributes["RAWEnable"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out bool_attr))
            {
                RAWEnable = bool_attr;
            }

            attrib = node_fpr8.Attributes["MonitorEnable"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out bool_attr))
            {
                MonitorEnable = bool_attr;
            }


            // Subobjects read from the same node that Serialize wrote them under.
            m_acq_ascan.DeSerialize(node_fpr8);
            m_raw_ascan.DeSerialize(node_fpr8);
            m_dac.DeSerialize(node_fpr8);
            m_interface_gate.DeSerialize(node_fpr8);

            // Verify the Gates count
            XmlNodeList gates = node_fpr8.SelectNodes("Gate");
            // The file must hold exactly as many Gate nodes as m_gates.Count, otherwise loading
            // stops with an exception. Gates are matched to m_gates by document order, not by any
            // stored index.
            if (gates.Count != m_gates.Count)
            {
                throw(new ivCalibrationFileException("Gates number invalid"));
            }
            int k = 0;
            foreach (XmlNode node in gates)
            {
                // The k-th Gate node goes to m_gates[k], so a file with reordered Gate nodes loads
                // them into different gates.
                m_gates[k].DeSerialize(node);
                k++;
            }

            m_ut_frame.DeSerialize(node_fpr8);
            try
            {
                // An XML file exception from the IIR filter is ignored, so loading goes on to the
                // iterative filter and mute; other exception types still propagate.
                m_iir_filter.DeSerialize(node_fpr8);
            }
            catch (mutXMLFileException){
            }
            m_iterative_filter.DeSerialize(node_fpr8);
            m_mute.DeSerialize(node_fpr8);
        }

        /// <summary>
        ///  Adapts setting to acquisition
        /// </summary>
        /// <param name="channel"></param>
        public bool AdapToAcquisition(ivACQChannel channel, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS source_trigger)
        {
            //--UT_FRAME FILE--------------------------------
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    {
                        // Neither ACQ nor monitor: the ACQ A-scan is disabled, UT output follows
                        // ATEnable, the ACQ trigger flags are cleared and false tells the caller
                        // this technique is off.
                        if (!ACQEnable && !MonitorEnable)
                        {
                            AcqASCAN.Enable = false;
                            UTFrame.EnableUT = ATEnable;
                            UTFrame.AcqAscanTriggerFlags = 0;
                            return false;
                        }
                        else if (ACQEnable && !MonitorEnable)
                        {
                            // ACQ on: the caller's trigger source is combined with FSC_PRF2_FLAG;
                            // the next branch gives the same result when the monitor is also on.
                            UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        }
                        else if (ACQEnable && MonitorEnable)
                        {
                            UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        }
                        else if (!ACQEnable && MonitorEnable)
                        {
                            // Monitor only: the caller's source is not used and only FSC_PRF2_FLAG
                            // is set.
                            UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        }
                        break;
                    }
                case TechniqueType.AT:
                    {
                        if (!ATEnable)
                        {
                            // With AT off every enabled gate is switched off, so none stays active
                            // for this channel.
                            for (int k = 0; k < this.Gates.Count; k++)
                            {
                                if (Gates[k].Enable)
                                {
                                    Gates[k].Enable = false;
                                }
                            }
                            UTFrame.ATTriggerFlags = 0;
                            return false;

                        }
                        else
                        {
                            // AT on: gates keep their own Enable state; only the trigger flags are
                            // set.
                            UTFrame.ATTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        }
                        break;
                    }
                case TechniqueType.RAW:
                    {
                        if (!RAWEnable)
                        {
                            // RAW off: the raw A-scan and UTFrame.EnableRAW are switched off and
                            // the raw trigger flags cleared.
                            RawSCAN.Enable = false;
                            UTFrame.EnableRAW = false;
                            UTFrame.RawAscanTriggerFlags = 0;
                            return false;
                        }
                        else
                        {
                            // RAW on sets only FSC_PRF2_FLAG; source_trigger is not used for this
                            // technique.
                            UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        }
                        break;
                    }
            }
            // Reached for any enabled technique and for any technique not listed above, which is
            // left unchanged.
            return true;
        }

        /// <summary>
        /// Gets the physical board Tx channel
        /// </summary>
        /// <returns>physical board Tx channel</returns>
        public override int GetTxModulePhysicalChannel()
        {
            // TX is a UInt32 cast to int; within the described 0 to 7 range the value is
            // unchanged.
            return (int)TX;
        }


        /// <summary>
        /// Gets the physical board Rx channel
        /// </summary>
        /// <returns>physical board Rx channel</returns>
        public override int GetRxModulePhysicalChannel()
        {
            // RX is a UInt32 cast to int; within 0 to 7 the value is unchanged.
            return (int)RX;
        }
        #endregion




    }
}
