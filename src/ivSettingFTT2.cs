/*
 * Exposes one acquisition setting as properties for a property grid, keeping most hardware
 * parameters in a native WivF1.WivSettingFTT2 held in m_wrapper rather than in fields.
 * CreateConfiguration wraps the native sub-objects (A-scans, DAC, interface gate, gates, UT frame,
 * filters) in managed objects, and the Program methods then push values from the native side to
 * the driver. The channel and metachannel setters copy each object's Wrapper into the native
 * setting. Serialize writes attributes and child nodes and then calls the base class. DeSerialize
 * reads them back, stores the channel ids as plain numbers, re-sends the HR smoothing step and
 * loads the sub-objects in the same order they were written. AdapToAcquisition turns the four
 * enable flags into enable states and trigger flags for one channel's technique.
 */
using System;
using ivKernel;
using ivF1;

namespace ivF1
{
    /// <summary>
    /// Almost every hardware-facing property casts m_wrapper to WivF1.WivSettingFTT2 on each
    /// access, so m_wrapper must hold that type before any of them is read. The four enable flags,
    /// HRSignalSmoothStep and SNS are ordinary managed state that the native object never sees.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(ivSettingFTT2Converter))]
    public class ivSettingFTT2 : ivSetting
    {

        /// <summary>
        /// Read by AdapToAcquisition for FW channels together with MonitorEnable; it is persisted
        /// as the "ACQEnable" attribute and copied by the copy constructor.
        /// </summary>
        public bool ACQEnable
        {
            get;
            set;
        }

        /// <summary>
        /// Decides whether AT channels keep their gates. It is also copied into UTFrame.EnableUT
        /// when an FW channel has both acquisition and monitoring off.
        /// </summary>
        public bool ATEnable
        {
            get;
            set;
        }

        /// <summary>
        /// When false, AdapToAcquisition disables the raw A-scan and raw output for RAW channels.
        /// </summary>
        public bool RAWEnable
        {
            get;
            set;
        }

        /// <summary>
        /// With ACQEnable it selects the FW trigger flags. Monitoring alone still gives the A-scan
        /// a PRF2-only trigger instead of disabling it.
        /// </summary>
        public bool MonitorEnable
        {
            get;
            set;
        }

        /// <summary>
        /// Each managed channel or metachannel field is set only through its matching property,
        /// which also hands the object's Wrapper to the native setting. The uint id beside it is
        /// separate and is filled only by AssignMembers.
        /// </summary>
        mutKernel.mutMetaChannel m_metachannel_fw;
        /// <summary>
        /// Starts at 0xFF and keeps that value unless a parsable "MetaChannelRFId" attribute is
        /// loaded. Assigning MetachannelFW never changes it.
        /// </summary>
        uint m_metachannel_rf_id = 0xFF;
        mutKernel.mutMetaChannel m_metachannel_at;
        uint m_metachannel_at_id = 0xFF;
        mutKernel.mutMetaChannel m_metachannel_raw;
        uint m_metachannel_raw_id = 0xFF;
        /// <summary>
        /// These three id properties report only what deserialization read; they are not derived
        /// from the metachannel objects currently assigned.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public uint MetaChannelRFId
        {
            get
            {
                return m_metachannel_rf_id;
            }
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public uint MetaChannelATId
        {
            get
            {
                return m_metachannel_at_id;
            }
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public uint MetaChannelRAWId
        {
            get
            {
                return m_metachannel_raw_id;
            }
        }


        /// <summary>
        /// Same pattern as the metachannel fields: the object goes to the native side through
        /// ChannelFW, ChannelAT or ChannelRAW, and the id comes only from XML.
        /// </summary>
        mutKernel.mutChannel m_channel_fw;
        uint m_channel_fw_id = 0xFF;
        mutKernel.mutChannel m_channel_at;
        uint m_channel_at_id = 0xFF;
        mutKernel.mutChannel m_channel_raw;
        uint m_channel_raw_id = 0xFF;
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public uint ChannelFWId
        {
            get
            {
                return m_channel_fw_id;
            }
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public uint ChannelATId
        {
            get
            {
                return m_channel_at_id;
            }
        }
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public uint ChannelRAWId
        {
            get
            {
                return m_channel_raw_id;
            }
        }

        /// <summary>
        /// Used as a divisor in UpdateFrequencyProperties, so changing it before that call changes
        /// the scaling factor applied to every time value.
        /// </summary>
        [System.ComponentModel.DisplayName("Frequency preescaler"), System.ComponentModel.Description("Frequency preescaler"),System.ComponentModel.Browsable(true)]
        public uint FrequencyPreescaler
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).FrequencyPreescaler = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).FrequencyPreescaler;
            }
        }

        /// <summary>
        /// The setter only writes the native wrapper value. ProgramDigitalGain sends its own
        /// argument to the device and never reads this property, and the same split holds for the
        /// other scalar parameters below.
        /// </summary>
        [System.ComponentModel.DisplayName("Digital Gain"), System.ComponentModel.Description("Digital Gain in dB/100"),System.ComponentModel.Browsable(true)]
        public uint DigitalGain
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).DigitalGain = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).DigitalGain;
            }
        }

        [System.ComponentModel.DisplayName("Post rectified smoothing"), System.ComponentModel.Description("Post rectified smoothing"),System.ComponentModel.Browsable(true)]
        public uint PostRectifiedSmoothing
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).PostRectifiedSmoothing = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).PostRectifiedSmoothing;
            }
        }

            
        [System.ComponentModel.DisplayName("Post trigger"), System.ComponentModel.Description("Post trigger"),System.ComponentModel.Browsable(true)]
        public uint PostTrigger
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).PostTrigger = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).PostTrigger;
            }
        }

        [System.ComponentModel.DisplayName("Pulse width"), System.ComponentModel.Description("Pulse width"),System.ComponentModel.Browsable(true)]
        public uint PulseWidth
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).PulseWidth = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).PulseWidth;
            }
        }

        /// <summary>
        /// Also returned, cast to int, by GetRxModulePhysicalChannel; no range check is made on
        /// this side.
        /// </summary>
        [System.ComponentModel.DisplayName("Reciever"), System.ComponentModel.Description("Receiver from 0 to 7"),System.ComponentModel.Browsable(true)]
        public uint RX
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).RX = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).RX;
            }
        }

        [System.ComponentModel.DisplayName("Transmitter"), System.ComponentModel.Description("Transmitter from 0 to 7"),System.ComponentModel.Browsable(true)]
        public uint TX
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).TX = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).TX;
            }
        }

        /// <summary>
        /// Drives CheckInterfacePolarityAccordingSignalMode and is persisted by enum name, not by
        /// number.
        /// </summary>
        [System.ComponentModel.DisplayName("Signal Mode"), System.ComponentModel.Description("Signal Mode"),System.ComponentModel.Browsable(true)]
        public WivF1.WF1_FTT2_SIGNAL_MODE SignalMode
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).SignalMode = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).SignalMode;
            }
        }

        [System.ComponentModel.DisplayName("Signal Inversion"),System.ComponentModel.Description("Signal Inversion"),System.ComponentModel.Browsable(true)]
        public bool SignalInversion
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).SignalInversion = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).SignalInversion;
            }
        }


        [System.ComponentModel.DisplayName("Transmitter On"), System.ComponentModel.Description("Transmitter On/Off")]
        [System.ComponentModel.Browsable(true)]
        public bool TXOn
        {
            set
            {
                ((WivF1.WivSettingFTT2)m_wrapper).TXOn = value;
            }
            get
            {
                return ((WivF1.WivSettingFTT2)m_wrapper).TXOn;
            }
        }

        /// <summary>
        /// Not forwarded to the wrapper. ProgramHRSignalSmoothStep sends it to the driver as a
        /// uint, and Serialize stores it as an int.
        /// </summary>
        public F1.FTT2_HR_SIGNAL_SMOOTH_STEP_T HRSignalSmoothStep { set; get; }

        /// <summary>
        /// The SNS calibration of this setting, sent to the driver under the setting's id; null when
        /// the setting has none.
        /// </summary>
        public global::ivF1.SNS.Entities.ivF1SNS SNS { set; get; }

        /// <summary>
        /// All of these stay null until CreateConfiguration runs. The constructor that takes an
        /// existing wrapper does not call it itself, so on that path the sub-object properties and
        /// Gates depend on the base class.
        /// </summary>
        ivF1ACQAscan m_acq_ascan = null;
        ivRawAscan m_raw_ascan = null;
        ivF1DAC m_dac = null;
        ivInterfaceGate m_interface_gate = null;
        ivElectronicList<ivF1Gate> m_gates = null;
        ivUTFrame m_ut_frame = null;
        ivIIRFilterFTT2 m_iir_filter = null;
        ivIterativeFilterFPR8 m_iterative_filter = null;

        /// <summary>
        /// The native setting must be created before CreateConfiguration, because that method casts
        /// m_wrapper and reads its sub-objects.
        /// </summary>
        public ivSettingFTT2(ivF1Driver driver)
            :base(driver)
        {
            // Create the wrapper setting


            m_wrapper = new WivF1.WivSettingFTT2(driver.Wrapper);
            
            CreateConfiguration();
        }
        /// <summary>
        /// Adopts an existing native setting without building the managed sub-objects in this body.
        /// </summary>
        public ivSettingFTT2(WivF1.WivSettingFTT2 wrapper)
            :base(wrapper)
        {
        }
        /// <summary>
        /// A new native setting is built from right's wrapper, and the sub-objects are then rebuilt
        /// around it rather than shared with right. Of the purely managed members, this body copies
        /// only the four enable flags.
        /// </summary>
        public ivSettingFTT2(ivSettingFTT2 right)
            : base(right)
        {
            // Create the wrapper setting
            m_wrapper = new WivF1.WivSettingFTT2((WivF1.WivSettingFTT2)right.Wrapper);
            CreateConfiguration();
            // Assign the properties
            ACQEnable = right.ACQEnable;
            ATEnable = right.ATEnable;
            RAWEnable = right.RAWEnable;
            MonitorEnable = right.MonitorEnable;
        }

        /// <summary>
        /// The index is a position in m_gates, which CreateConfiguration fills in native gate order
        /// 0, 1, 2 and so on.
        /// </summary>
        public ivF1Gate GetGate(int gate)
        {
            return (ivF1Gate)m_gates[gate];
        }

        /// <summary>
        /// Empties only the managed list. Afterwards Program(ivF1Gate) has no gate to find, and
        /// DeSerialize throws unless the XML holds exactly as many Gate nodes as the list now has,
        /// which is zero.
        /// </summary>
        public void ClearGates()
        {
            m_gates.Clear();
        }




        /// <summary>
        /// This setter and the other sub-object setters below only replace the managed reference.
        /// The matching Program overloads ignore their argument and program whatever the native
        /// setting holds, so an object assigned here that wraps a different native object is never
        /// sent by them.
        /// </summary>
        [System.ComponentModel.DisplayName("Iterative Filter"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivIterativeFilterFPR8 IterativeFilter
        { 
            set
            {
                m_iterative_filter = value;
                
            }
            get
            {
                return m_iterative_filter;
            }
        }

        [System.ComponentModel.DisplayName("IIR Filter"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivIIRFilterFTT2 IIRFilter
        {
            set
            {
                m_iir_filter = value;
            }
            get
            {
                return m_iir_filter;
            }
        }

        [System.ComponentModel.DisplayName("ACQ SCAN"),System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivF1ACQAscan AcqASCAN
        {
            set
            {
                m_acq_ascan = value;
            }
            get
            {
                return m_acq_ascan;
            }
        }

        [System.ComponentModel.DisplayName("RAW ASCAN"),System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivRawAscan RawSCAN
        {
            set
            {
                m_raw_ascan = value;
            }
            get
            {
                return m_raw_ascan;
            }
        }

        /// <summary>
        /// Its point times are rescaled by UpdateFrequencyProperties along with the acquisition
        /// window and gates.
        /// </summary>
        [System.ComponentModel.DisplayName("T.C.G."),System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivF1DAC DAC
        {
            set
            {
                m_dac = value;
            }
            get
            {
                return m_dac;
            }
        }

        [System.ComponentModel.DisplayName("Interface gate"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), System.ComponentModel.Browsable(true)]
        public ivInterfaceGate InterfaceGate
        {
            set
            {
                m_interface_gate = value;
            }
            get
            {
                return m_interface_gate;
            }
        }

        /// <summary>
        /// Position in this list is the native gate index used by Program(ivF1Gate), so reordering
        /// or replacing the list changes which hardware gate each entry programs.
        /// </summary>
        [System.ComponentModel.DisplayName("Gate"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivElectronicList<ivF1Gate> Gates
        {
            set
            {
                m_gates = value;
            }
            get
            {
                return m_gates;
            }
        }

        [System.ComponentModel.DisplayName("UT Frame"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),System.ComponentModel.Browsable(true)]
        public ivUTFrame UTFrame
        {
            set
            {
                m_ut_frame = value;
            }
            get
            {
                return m_ut_frame;
            }
        }

        #region Driver program and read calls
        /// <summary>
        /// Also bounds the loop in CreateConfiguration, so a freshly built Gates list has exactly
        /// this many entries.
        /// </summary>
        public uint GetMaxNumGates()
        {
            // return the wrapper value
            return ((WivF1.WivSettingFTT2)m_wrapper).GetMaxNumGates();
        }

        /// <summary>
        /// The managed FW metachannel is paired with the native MetachannelRF. Assigning null also
        /// clears the native side. Serialize dereferences this field, so it must be set before
        /// saving.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public  mutKernel.mutMetaChannel MetachannelFW
        {
            get
            {
                return m_metachannel_fw;
            }
            set
            {
                m_metachannel_fw = value;
                if (m_metachannel_fw != null) 
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).MetachannelRF = m_metachannel_fw.Wrapper;
                }
                else
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).MetachannelRF=null;
                }

            }
        }

        /// <summary>
        /// Keeps the native MetachannelAT in step with the managed reference, including clearing it
        /// on null.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public  mutKernel.mutMetaChannel MetachannelAT
        {
            get
            {
                return m_metachannel_at;
            }
            set 
            {
                m_metachannel_at = value;
                if (m_metachannel_at != null)
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).MetachannelAT = m_metachannel_at.Wrapper;
                }
                else
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).MetachannelAT = null;
                }
            }
        }

        /// <summary>
        /// Same pairing for the raw metachannel, which Serialize also requires to be non-null.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public mutKernel.mutMetaChannel MetachannelRAW
        {
            get
            {
                return m_metachannel_raw;
            }
            set
            {
                m_metachannel_raw = value;
                if (m_metachannel_raw != null)
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).MetachannelRAW = m_metachannel_raw.Wrapper;
                }
                else
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).MetachannelRAW = null;
                }
            }
        }

        /// <summary>
        /// FW on the managed side corresponds to ChannelRF on the native side. Serialize reads the
        /// Id of this channel and of the other two, so all three must be assigned before saving.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public  mutKernel.mutChannel ChannelFW
        {
            get
            {
                return m_channel_fw;
            }
            set
            {
                m_channel_fw = value;
                if (m_channel_fw != null)
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).ChannelRF = m_channel_fw.Wrapper;
                }
                else
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).ChannelRF = null;
                }
            }
        }

        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public  mutKernel.mutChannel ChannelAT
        {
            get
            {
                return m_channel_at;
            }
            set 
            {
                m_channel_at = value;
                if (m_channel_at != null)
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).ChannelAT = m_channel_at.Wrapper;
                }
                else
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).ChannelAT = null;
                }
            }
        }

        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public mutKernel.mutChannel ChannelRAW
        {
            get
            {
                return m_channel_raw;
            }
            set
            {
                m_channel_raw = value;
                if (m_channel_raw != null)
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).ChannelRAW = m_channel_raw.Wrapper;
                }
                else
                {
                    ((WivF1.WivSettingFTT2)m_wrapper).ChannelRAW = null;
                }
            }
        }




        /// <summary>
        /// The base configuration is built first. Each managed sub-object then wraps the native
        /// object exposed by the wrapper, so values written through them land in the native setting
        /// that the Program calls send.
        /// </summary>
        public override void CreateConfiguration()
        {
            base.CreateConfiguration();
            WivF1.WivSettingFTT2 wrapper = ((WivF1.WivSettingFTT2)m_wrapper);
            m_acq_ascan = new ivF1ACQAscan(wrapper.AcqASCAN);

            m_raw_ascan = new ivRawAscan(wrapper.RawASCAN);
            
            m_dac = new ivF1DAC(wrapper.DAC);
            m_interface_gate = new ivInterfaceGate(wrapper.InterfaceGate);
            m_ut_frame = new ivUTFrame(wrapper.UTFrame);
            m_iir_filter = new ivIIRFilterFTT2(wrapper.IIRFilter);
            m_iterative_filter = new ivIterativeFilterFPR8(wrapper.IterativeFilter);


            m_gates = new ivElectronicList<ivF1Gate>();
            // GetMaxNumGates is called again on every pass, and gate i wraps native gate i, which
            // keeps list position equal to native index.
            for (uint i = 0; i < wrapper.GetMaxNumGates(); i++)
            {
                ivF1Gate gate = new ivF1Gate(wrapper.GetGate(i));
                // PredefinedColors and PredefinedFillColors must each have at least GetMaxNumGates
                // entries, or indexing by i fails partway through the loop.
                gate.Color = ivF1Gate.PredefinedColors[i];
                gate.Fill = false;
                gate.FillColor = ivF1Gate.PredefinedFillColors[i];
                gate.Wrapper = wrapper.GetGate(i);
                m_gates.Add(gate);
            }
        }

        /// <summary>
        /// Both values come back through the ref parameters; the wrapper supplies them and nothing
        /// is computed here.
        /// </summary>
        public void GetStartEndTime(ref uint start, ref uint end)
        {
            ((WivF1.WivSettingFTT2)m_wrapper).GetStartEndTime(ref start, ref end);
        }

        public uint GetMaximumDuration()
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).GetMaximumDuration();
        }
        

        /// <summary>
        /// This overload and the other sub-object overloads take an argument only to select the
        /// overload. The native call reads the wrapper's own A-scan, frame, filter, gate or DAC,
        /// and it returns the native success flag unchanged.
        /// </summary>
        public bool Program(ivF1ACQAscan ascan)
        {

             bool ret = ((WivF1.WivSettingFTT2)m_wrapper).ProgramACQASCAN();
          


            return ret;
        }

        public bool Program(ivRawAscan ascan)
        {

            bool ret = ((WivF1.WivSettingFTT2)m_wrapper).ProgramRAWASCAN();

            return ret;
        }

        public bool Program(ivUTFrame frame)
        {
            bool ret = ((WivF1.WivSettingFTT2)m_wrapper).ProgramUTFrame();



            return ret;
        }
        
        public bool Program(ivIterativeFilterFPR8 filter)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramIterativeFilter();
        }

        public bool Program(ivIIRFilterFTT2 filter)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramIIRFilter();
        }
        public bool Program(ivInterfaceGate gate)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramInterfaceGate();
        }
        /// <summary>
        /// The gate is located by its position in Gates and that position is sent as the native
        /// gate index. For example, the third entry programs native gate 2, so this relies on the
        /// list order CreateConfiguration sets up.
        /// </summary>
        public bool Program(ivF1Gate gate)
        {
            uint g = (uint)Gates.IndexOf(gate);
             bool ret = ((WivF1.WivSettingFTT2)m_wrapper).ProgramGate(g);
            return ret;
        }

        public bool Program(ivF1DAC dac)
        {

             bool ret = ((WivF1.WivSettingFTT2)m_wrapper).ProgramDAC();

            return ret;
        }
        /// <summary>
        /// The (uint)p cast is an unboxing conversion, so p must hold a boxed uint: passing the int
        /// literal 5 throws InvalidCastException, while 5u works. The same holds for the other uint
        /// and bool Program methods below.
        /// </summary>
        public bool ProgramDigitalGain(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramDigitalGain((uint)p);
        }

        public bool ProgramRX(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramRX((uint)p);
        }

        public bool ProgramTX(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramTX((uint)p);
        }

        public bool ProgramTXOn(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramTXOn((bool)p);
        }
       
        /// <summary>
        /// The argument is unboxed straight to the signal-mode enum type.
        /// </summary>
        public bool ProgramSignalMode(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramSignalMode((WivF1.WF1_FTT2_SIGNAL_MODE)p);
        }


        public bool ProgramSignalInversion(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramSignalInversion((bool)p);
        }

        public bool ProgramPulseWidth(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramPulseWidth((uint)p);
        }

        public bool ProgramPostTrigger(object p)
        {
            return ((WivF1.WivSettingFTT2)m_wrapper).ProgramPostTrigger((uint)p);
        }

        public bool ProgramFrequencyPreescaler(object p)
        {

            bool ret = ((WivF1.WivSettingFTT2)m_wrapper).ProgramFrequencyPreescaler((uint)p);

            return ret;
        }

        public bool ProgramPostRectifiedSmoothing(object p)
        {
            return  ((WivF1.WivSettingFTT2)m_wrapper).ProgramPostRectifiedSmoothing((uint)p);
        }


        /// <summary>
        /// The high-level step of programming consists only of sending the HR smoothing step.
        /// </summary>
        public override bool ProgramHighLevel()
        {         
          return ProgramHRSignalSmoothStep();
            
        }

        /// <summary>
        /// Unlike the other Program methods, this one sends the command directly through
        /// m_driver_api, addressed by this setting's Id. The value comes from HRSignalSmoothStep at
        /// call time, not from the native wrapper.
        /// </summary>
        public bool ProgramHRSignalSmoothStep()
        { 
            uint val = (uint)HRSignalSmoothStep;

            F1.DRVF1_ERROR_T err = m_driver_api.SendUInt32Command(F1.DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_SET, F1.DRVF1_COMMAND_T.DRVF1_COMMAND_FTT2_HR_SIGNAL_SMOOTH_STEP, Id, 0, ref val, 5000);
            bool bres = (F1.DRVF1_ERROR_T.DRVF1_ERROR_NONE == err);
            // Any result other than DRVF1_ERROR_NONE is logged with the error value and reported
            // as false; nothing is thrown.
            if( ! bres )
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.ERROR, String.Format("Error Programming FTT2S_HR_SIGNAL_SMOOTH_STEP {0}", err), mutKernel.mutLog.CategoryTypes.FPR8S);
            }

            return bres;
        }
        

        /// <summary>
        /// The out parameters cannot be passed by ref until they are assigned, so zero-initialised
        /// locals go to the wrapper and are copied out afterwards. If the call fails, start and end
        /// hold whatever the locals contain at that point.
        /// </summary>
        public override bool GetAcquisitionWindow(out double start, out double end, mutKernel.TechniqueType clock, mutKernel.TechniqueType reference_clock,int focal_law_index)
        {
            double st = 0;
            double ed = 0;

            bool bres = ((WivF1.WivSetting)((WivF1.WivSettingFTT2)m_wrapper)).GetAcquisitionWindow(ref st, ref ed, clock,reference_clock,focal_law_index);
            start = st;
            end = ed;
            return bres;


        }

        /// <summary>
        /// Updates the frequencial properties to a new frequency, using the current Frequency Preescaler
        /// </summary>
        /// <param name="frequency">New frequency</param>
        public void UpdateFrequencyProperties(double frequency)
        {
            // The scaling factor is evaluated left to right as (125.0 / FrequencyPreescaler) /
            // frequency. For example, a preescaler of 2 and a frequency of 50 give 1.25, so a
            // Start of 101 becomes ceil(126.25) = 127. Rounding always goes up.
            double coeff = 125.0 / FrequencyPreescaler / frequency;
           
            AcqASCAN.Start = (uint)Math.Ceiling(coeff*AcqASCAN.Start);
           
            AcqASCAN.End = (uint)Math.Ceiling(coeff*AcqASCAN.End);
           

            // Start is capped at one less than End's cap, so when both saturate Start still stays
            // below End.
            if(AcqASCAN.Start > 32766)
            {
                AcqASCAN.Start = 32766;
            }
           
            if(AcqASCAN.End > 32767)
            {
                AcqASCAN.End = 32767;
            }
     

            // Gate times and DAC point times are scaled by the same factor but are not clamped.
            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start = (uint)Math.Ceiling(coeff*Gates[i].Start);
                Gates[i].End = (uint)Math.Ceiling(coeff*Gates[i].End);
                Gates[i].MSE = (uint)Math.Ceiling(coeff * Gates[i].MSE);

            }

            for (uint i = 0; i < DAC.PointsNumber; i++)
            {
                DAC.GetPoint(i).Time = (uint)Math.Ceiling(coeff*DAC.GetPoint(i).Time);
            }
        }

        /// <summary>
        /// Copies the already-scaled timing values from another setting by position, with no
        /// scaling. The other setting needs at least Gates.Count gates and DAC.PointsNumber DAC
        /// points.
        /// </summary>
        public void UpdateFrequencyProperties(ivSettingFTT2 setting)
        {
            AcqASCAN.Start = setting.AcqASCAN.Start;

            AcqASCAN.End = setting.AcqASCAN.End;



            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start = setting.Gates[i].Start;
                Gates[i].End = setting.Gates[i].End;
                Gates[i].MSE = setting.Gates[i].MSE;
            }

            for (uint i = 0; i < DAC.PointsNumber; i++)
            {
                DAC.GetPoint(i).Time = setting.DAC.GetPoint(i).Time;
            }
        }

        /// <summary>
        /// Every listed mode except LOGARITHMIC_TRUE_ENVELOPE forces the interface gate polarity to
        /// positive. That mode, and any mode not listed, leaves the polarity as it is.
        /// </summary>
        public override void CheckInterfacePolarityAccordingSignalMode()
        {
            switch (SignalMode)
            {
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                   if (InterfaceGate.Polarity!=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                   {
                       InterfaceGate.Polarity=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                   }
                    break;
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                   if (InterfaceGate.Polarity!=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                   {
                       InterfaceGate.Polarity=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                   }
                   break;
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    if (InterfaceGate.Polarity!=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                   break;
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    if (InterfaceGate.Polarity!=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                   break;
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    if (InterfaceGate.Polarity!=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                   break;
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    if (InterfaceGate.Polarity!=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE)
                    {
                        InterfaceGate.Polarity=WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
                    }
                   break;
                case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                   break;
            }
            // The interface gate is reprogrammed every time, even when the polarity did not
            // change.
            Program(InterfaceGate);
        }
        
        #endregion

        #region XML Functions
        /// <summary>
        /// The node is appended to the parent before it is filled. Each attribute stores the
        /// current value as text: bools as "True" or "False", the signal mode as its enum name and
        /// the smoothing step as an integer. SignalInversion and SNS are not written here.
        /// </summary>
        public override  System.Xml.XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {
            System.Xml.XmlNode xml_setting = mutKernel.mutXMLTools.AddObjectNode("SettingFTT2", "1", this.GetType(), doc);
            parent.AppendChild(xml_setting);

            // The FW fields are saved under "RF" attribute names. Metachannels contribute their
            // Project's Id and channels their own Id, so all six references must be non-null.
            mutKernel.mutXMLTools.CreateAttribute("MetaChannelRFId", xml_setting, doc).Value = m_metachannel_fw.Project.Id.ToString();
            mutKernel.mutXMLTools.CreateAttribute("MetaChannelATId", xml_setting, doc).Value = m_metachannel_at.Project.Id.ToString();
            mutKernel.mutXMLTools.CreateAttribute("MetaChannelRAWId", xml_setting, doc).Value = m_metachannel_raw.Project.Id.ToString();
            mutKernel.mutXMLTools.CreateAttribute("ChannelRFId", xml_setting, doc).Value = m_channel_fw.Id.ToString();
            mutKernel.mutXMLTools.CreateAttribute("ChannelATId", xml_setting, doc).Value = m_channel_at.Id.ToString();
            mutKernel.mutXMLTools.CreateAttribute("ChannelRAWId", xml_setting, doc).Value = m_channel_raw.Id.ToString();
            mutKernel.mutXMLTools.CreateAttribute("FrequencyPreescaler", xml_setting, doc).Value = this.FrequencyPreescaler.ToString();
            mutKernel.mutXMLTools.CreateAttribute("DigitalGain", xml_setting, doc).Value = this.DigitalGain.ToString();
            mutKernel.mutXMLTools.CreateAttribute("PostRectifiedSmoothing", xml_setting, doc).Value = this.PostRectifiedSmoothing.ToString();
            mutKernel.mutXMLTools.CreateAttribute("PostTrigger", xml_setting, doc).Value = this.PostTrigger.ToString();
            mutKernel.mutXMLTools.CreateAttribute("PulseWidth", xml_setting, doc).Value = this.PulseWidth.ToString();
            mutKernel.mutXMLTools.CreateAttribute("RX", xml_setting, doc).Value = this.RX.ToString();
            mutKernel.mutXMLTools.CreateAttribute("TX", xml_setting, doc).Value = this.TX.ToString();
            mutKernel.mutXMLTools.CreateAttribute("TXOn", xml_setting, doc).Value = this.TXOn.ToString();
            mutKernel.mutXMLTools.CreateAttribute("SignalMode", xml_setting, doc).Value = this.SignalMode.ToString();
            mutKernel.mutXMLTools.CreateAttribute("ACQEnable", xml_setting, doc).Value = this.ACQEnable.ToString();
            mutKernel.mutXMLTools.CreateAttribute("ATEnable", xml_setting, doc).Value = this.ATEnable.ToString();
            mutKernel.mutXMLTools.CreateAttribute("RAWEnable", xml_setting, doc).Value = this.RAWEnable.ToString();
            mutKernel.mutXMLTools.CreateAttribute("MonitorEnable", xml_setting, doc).Value = this.MonitorEnable.ToString();
            mutKernel.mutXMLTools.CreateAttribute("HRSignalSmoothStep", xml_setting, doc).Value = ((int)this.HRSignalSmoothStep).ToString();


            // The child node order (ACQ A-scan, raw A-scan, DAC, interface gate, each gate, UT
            // frame, IIR filter, iterative filter) mirrors the order AssignMembers reads them
            // back.
            m_acq_ascan.Serialize(xml_setting,doc);
            m_raw_ascan.Serialize(xml_setting, doc);
            m_dac.Serialize(xml_setting,doc);
            m_interface_gate.Serialize(xml_setting,doc);
            foreach (ivF1Gate gate in m_gates)
            {
                gate.Serialize(xml_setting,doc);
            }
            m_ut_frame.Serialize(xml_setting,doc);
            m_iir_filter.Serialize(xml_setting,doc);
            m_iterative_filter.Serialize(xml_setting,doc);

            // The base class writes its own data inside this setting's node, and its returned node
            // is what the caller receives.
            System.Xml.XmlNode xml_result = base.Serialize(xml_setting,doc);

            return xml_result;
        }

        /// <summary>
        /// Attributes and children are applied only when VerifyNode returns 1. The base class is
        /// deserialized in every case, using whatever node holds after the ref call.
        /// </summary>
        public override System.Xml.XmlNode DeSerialize(System.Xml.XmlNode parent)
        {
            System.Xml.XmlNode node = parent;
            if (mutKernel.mutXMLTools.VerifyNode(null, "SettingFTT2", ref node) == 1)
                AssignMembers(node);

            System.Xml.XmlNode result = base.DeSerialize(node);
            return result;
        }

        /// <summary>
        /// Every attribute is optional: a missing or unparsable value leaves the current value
        /// untouched. The six ids are stored only as numbers; no channel object is looked up here.
        /// </summary>
        protected void AssignMembers(System.Xml.XmlNode node_ftt2)
        {
            bool val_bool = false;
            uint val_uint = 0;
            int val_int = 0;
            System.Xml.XmlAttribute att = node_ftt2.Attributes["MetaChannelRFId"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    m_metachannel_rf_id = val_uint;
                }
            }
            att = node_ftt2.Attributes["MetaChannelATId"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    m_metachannel_at_id = val_uint;
                }
            }
            att = node_ftt2.Attributes["MetaChannelRAWId"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    m_metachannel_raw_id = val_uint;
                }
            }
            att = node_ftt2.Attributes["ChannelRFId"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    m_channel_fw_id = val_uint;
                }
            }
            att = node_ftt2.Attributes["ChannelATId"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    m_channel_at_id = val_uint;
                }
            }
            att = node_ftt2.Attributes["ChannelRAWId"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    m_channel_raw_id = val_uint;
                }
            }
            att = node_ftt2.Attributes["FrequencyPreescaler"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    FrequencyPreescaler = val_uint;
                }
            }
            att = node_ftt2.Attributes["DigitalGain"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    DigitalGain = val_uint;
                }
            }
            att = node_ftt2.Attributes["PostRectifiedSmoothing"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    PostRectifiedSmoothing = val_uint;
                }
            }
            att = node_ftt2.Attributes["PostTrigger"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    PostTrigger = val_uint;
                }
            }
            att = node_ftt2.Attributes["PulseWidth"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    PulseWidth = val_uint;
                }
            }
            att = node_ftt2.Attributes["RX"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    RX = val_uint;
                }
            }
            att = node_ftt2.Attributes["TX"];
            if (att != null)
            {
                if (uint.TryParse(att.Value, out val_uint))
                {
                    TX = val_uint;
                }
            }
            att = node_ftt2.Attributes["TXOn"];
            if (att != null)
            {
                if (bool.TryParse(att.Value, out val_bool))
                {
                    TXOn = val_bool;
                }
            }
            att = node_ftt2.Attributes["SignalMode"];
            if (att != null)
            {
                try
                {
                    // Enum.Parse accepts the enum name that Serialize writes. Any parse failure is
                    // swallowed, which leaves SignalMode unchanged.
                    SignalMode = (WivF1.WF1_FTT2_SIGNAL_MODE)Enum.Parse(typeof(WivF1.WF1_FTT2_SIGNAL_MODE), att.Value);
                }
                catch
                {
                }
            }
            att = node_ftt2.Attributes["ACQEnable"];
            if (att != null)
            {
                if (bool.TryParse(att.Value, out val_bool))
                {
                    ACQEnable = val_bool;
                }
            }
            att = node_ftt2.Attributes["ATEnable"];
            if (att != null)
            {
                if (bool.TryParse(att.Value, out val_bool))
                {
                    ATEnable = val_bool;
                }
            }
            att = node_ftt2.Attributes["RAWEnable"];
            if (att != null)
            {
                if (bool.TryParse(att.Value, out val_bool))
                {
                    RAWEnable = val_bool;
                }
            }

           
            att = node_ftt2.Attributes["MonitorEnable"];
            if (att != null)
            {
                if (bool.TryParse(att.Value, out val_bool))
                {
                    MonitorEnable = val_bool;
                }
            }


            att = node_ftt2.Attributes["HRSignalSmoothStep"];
            if (att != null)
            {
                if (int.TryParse(att.Value, out val_int))
                {
                    HRSignalSmoothStep = (F1.FTT2_HR_SIGNAL_SMOOTH_STEP_T)val_int;
                }
            }
            // Runs even when the attribute is absent, so loading always sends the current
            // smoothing step to the driver; the result is not checked.
            ProgramHRSignalSmoothStep();

            m_acq_ascan.DeSerialize(node_ftt2);

            m_raw_ascan.DeSerialize(node_ftt2);
            
            m_dac.DeSerialize(node_ftt2);
            m_interface_gate.DeSerialize(node_ftt2);
            // Only direct child nodes named Gate count. Their number must equal m_gates.Count, and
            // each node is applied to the gate at the same position.
            System.Xml.XmlNodeList nodes_gate = node_ftt2.SelectNodes("Gate");
            if (nodes_gate.Count != m_gates.Count)
            {
                throw new ivCalibrationFileException("Gates number invalid");
            }
            int c = 0;
            foreach (System.Xml.XmlNode gate in nodes_gate)
            {
                ((ivF1Gate)m_gates[c]).DeSerialize(gate);
                c += 1;
            }
            m_ut_frame.DeSerialize(node_ftt2);
            // Only a mutXMLFileException from the IIR filter is tolerated. Any other exception,
            // and any failure in the iterative filter, propagates to the caller.
            try
            {
                m_iir_filter.DeSerialize(node_ftt2);
            }
            catch (mutKernel.mutXMLFileException)
            {
                // If no filter found, do nothing and jump to iterative filter
            }
            m_iterative_filter.DeSerialize(node_ftt2);

        }

      
        #endregion

        /// <summary>
        /// The channel must actually be a mutKernel.mutChannel, or the cast throws. Each technique
        /// returns false, after switching off its outputs and clearing its trigger flags, when its
        /// enable flag is off. The enabled paths set trigger flags but do not switch anything back
        /// on. Techniques without a case are left alone and return true.
        /// </summary>
        public bool AdapToAcquisition(ivKernel.ivACQChannel channel, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS source_trigger)
        {
            //if this channel number is not enabled, disable all elements

            switch(((mutKernel.mutChannel)channel).Technique)
            {
                // FW truth table: neither flag set disables the A-scan. ACQEnable, with or without
                // MonitorEnable, combines source_trigger with PRF2. MonitorEnable alone uses PRF2
                // only.
                case mutKernel.TechniqueType.FW:
                    if (!this.ACQEnable && !this.MonitorEnable)
                    {
                        this.AcqASCAN.Enable = false;
                        this.UTFrame.EnableUT = this.ATEnable;
                        this.UTFrame.AcqAscanTriggerFlags = 0;
                        return false;
                    }


                    if (this.ACQEnable && !this.MonitorEnable)
                    {

                        
                        // For example, with ACQEnable on the flags become source_trigger |
                        // FSC_PRF2_FLAG. The monitor-only branch drops source_trigger.
                        this.UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    else if (this.ACQEnable && this.MonitorEnable)
                    {
                        this.UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }
                    else if (!this.ACQEnable && this.MonitorEnable)
                    {
                        this.UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    }

                    

                    break;

                case mutKernel.TechniqueType.AT:
                    if (!ATEnable)
                    {
                        // Only gates that are currently enabled get a write.
                        for (int i = 0; i < this.Gates.Count; i++)
                        {
                            if (this.Gates[i].Enable)
                            {
                                this.Gates[i].Enable = false;
                            }
                        }
                        this.UTFrame.ATTriggerFlags = 0;
                        return false;
                    }
                    this.UTFrame.ATTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                        
                    break;

                case mutKernel.TechniqueType.RAW:
                    if(!RAWEnable)
                    {
                        this.RawSCAN.Enable = false;
                        this.UTFrame.EnableRAW = false;
                        this.UTFrame.RawAscanTriggerFlags = 0;
                        return false;
                    }
                    
                    // Raw acquisition ignores source_trigger and always uses PRF2 alone.
                    this.UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                    break;
            }
            return true;

        }


        #region IFTTExtendedSetting Members

        /// <summary>
        /// TX is cast to int without a range check.
        /// </summary>
        public override int GetTxModulePhysicalChannel()
        {
            return (int)TX;
        }

        public override int GetRxModulePhysicalChannel()
        {
            return (int)RX;
        }

        #endregion
    }
}
