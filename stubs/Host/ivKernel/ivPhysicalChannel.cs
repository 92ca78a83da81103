// Stand-in for the host application's framework (ivKernel): physical channels and their change events.
using System;
using System.Collections.Generic;
using System.Xml;
using mutKernel;
using mutApplication;

namespace ivKernel
{
    public class ivPhysicalChannel
    {
        /// <summary>
        /// What changed on a physical channel. Each value is one flag; other spellings the plug-in uses are aliases.
        /// The values from Unraised on are read by panels but raised by no part of the plug-in.
        /// </summary>
        [Flags]
        public enum Changes : long
        {
            NONE = 0, None = NONE, NO_CHANGE = NONE,
            SETTING_RX = 1L << 0, Setting_RX = SETTING_RX, ReceptionSettingControls = SETTING_RX, RX = SETTING_RX, Receiver = SETTING_RX,
            SETTING_TX = 1L << 1, CHANGES_PULSE = SETTING_TX, TX = SETTING_TX, Sender = SETTING_TX, Pulser = SETTING_TX,
            CALIBRATION = 1L << 2, Calibration = CALIBRATION, CalImpactPointApex_1Value = CALIBRATION, VelocityCalibration = CALIBRATION,
            DAC = 1L << 3, CHANGES_DAC = DAC, DAC_CHANGED = DAC, ChannelDAC = DAC, TCG = DAC,
            GATES = 1L << 4, Gates = GATES, CHANGES_GATE = GATES, GATE_OR_MARKER_MODIFIED = GATES, ATGATES = GATES, Gate_Mode = GATES, Gate = GATES, GateB1Start = GATES,
            GATE_SW = 1L << 5, SWGatesConfiguration = GATE_SW,
            InterfaceGate = 1L << 6, HWInterfaceGateDetected = InterfaceGate,
            ACQ_ASCAN = 1L << 7, ACQAscan = ACQ_ASCAN, CHANGES_ASCAN = ACQ_ASCAN, ASCAN_Timing = ACQ_ASCAN, AscanPoints = ACQ_ASCAN,
            ACTIVED = 1L << 8, Active = ACTIVED, ActiveChannel = ACTIVED, Enable = ACTIVED,
            AMPLITUDE_UNIT = 1L << 9, AmplitudeUnit = AMPLITUDE_UNIT,
            SOUND_PATH_UNIT = 1L << 10, UnmsUnit = SOUND_PATH_UNIT,
            Channel = 1L << 11, RxTxChannel = Channel, Assign = Channel,
            DataFormat = 1L << 12, FORMAT = DataFormat,
            PRF = 1L << 13, PRFType = PRF,
            Encoders = 1L << 14, Encoder = Encoders, Conversions = Encoders,
            Filter = 1L << 15, IIRFilter = Filter, IIR_FILTER_CHANGED = Filter, SettingFilter = Filter, DigitalFilter = Filter,
            ITERATIVE_FILTER_CHANGED = 1L << 16,
            PostRectifiedSmoothing = 1L << 17,
            GAIN = 1L << 18, Gain = GAIN,
            Signal = 1L << 19, WaveForm = Signal, SettingFPRHF1_SignalMode = Signal, Video = Signal,
            Scan = 1L << 20,
            LawProperties = 1L << 21,
            HardwareRuntime = 1L << 22, Runtime = HardwareRuntime,
            Setting = 1L << 23, HardwareSetting = Setting, Settings = Setting,
            General = 1L << 24,
            PropertiesSection = 1L << 25,
            Shutter = 1L << 26,
            Blank = 1L << 27,
            Sampling = 1L << 28, SamplingType = Sampling, CHANGES_UNDERSAMPLIG = Sampling, SamplingFrequency = Sampling, Digitizer = Sampling,
            FWModifications = 1L << 29,
            Method = 1L << 30,
            SOUND_PATH_MEASURES_SETTINGS_CHANGED = 1L << 31, GROUP_COMPUTE = SOUND_PATH_MEASURES_SETTINGS_CHANGED,
            ACQ_MODE = 1L << 32, AcquisitionMode = ACQ_MODE,
            PULSE_DELAY = 1L << 33, Delay = PULSE_DELAY,
            SOUND_PATH_OFFSET = 1L << 34, CalFirstSampleAdquisition = SOUND_PATH_OFFSET,
            Attenuation = 1L << 35, Atr = Attenuation,

            Unraised = 1L << 62,
            NumChannels, ModuleType, Reset, AnalogInput, RectifData, RawData, MaxAmp, MaxSlope, MinAmp, MinSlope, Counts, TRate, Sizeof, CR, VideoOut,
            Display, Limit, Antialias, Probe, UserCalibration, Name, FiringMode, Z_1, Position, GeometryMatrix,
            CableCorrectionUnit, ShowFilter, PulseWidth, Frequency, Diameter, NominalAperture, AmplitudeInPoints, PreFilter, PostFilter, Angle,
            DistanceToTheoricSource, AperturesNumber, RefraxionAperture, VelocityLong1, VelocityTrans1, UseRefraxionAperture,
            TimeslotsCreate, AttenuatorTotalPgaTotal, Amp, Heq, Resonance, TxOn, NoSelect, NoRefresh,
        }

        protected uint m_id;
        protected string m_name = "";
        protected uint m_acq_sys_id;
        protected int m_active_shot;
        protected mutUTScan m_scan;
        protected mutMeasureUnits m_units;
        protected mutUnit m_amplitude_unit;
        protected mutUnit m_sound_path_unit;
        protected List<mutUnit> m_amplitude_units = new List<mutUnit>();
        protected List<mutUnit> m_sound_path_units = new List<mutUnit>();

        public ivPhysicalChannel() : this(new mutMeasureUnits()) { }

        public ivPhysicalChannel(mutMeasureUnits units)
        {
            m_units = units;
            m_scan = new mutUTScan();
            EnableApplyAll = true;
        }

        public ivPhysicalChannel(ivPhysicalChannel other)
        {
            m_id = other.m_id;
            m_name = other.m_name;
            m_acq_sys_id = other.m_acq_sys_id;
            m_active_shot = other.m_active_shot;
            m_scan = other.m_scan;
            m_units = other.m_units;
            m_amplitude_units = new List<mutUnit>(other.m_amplitude_units);
            m_sound_path_units = new List<mutUnit>(other.m_sound_path_units);
            m_amplitude_unit = other.m_amplitude_unit;
            m_sound_path_unit = other.m_sound_path_unit;
            GroupId = other.GroupId;
            EnableApplyAll = other.EnableApplyAll;
            IsArray = other.IsArray;
            DataScan = other.DataScan;
        }

        public uint ID { get { return m_id; } set { m_id = value; } }
        public string Name { get { return m_name; } set { m_name = value; } }
        public uint ACQSysId { get { return m_acq_sys_id; } set { m_acq_sys_id = value; } }
        public int GroupId { get; set; }
        public bool EnableApplyAll { get; set; }
        public bool IsArray { get; set; }
        public ivDataScan DataScan { get; set; }
        public mutMeasureUnits MeasureUnits { get { return m_units; } }
        public int ActiveShot { get { return m_active_shot; } set { m_active_shot = value; } }
        public virtual mutUTScan Scan { get { return m_scan; } set { m_scan = value; } }
        public virtual string Description { get { return m_name; } }
        public virtual bool IsRawScanEnable { get { return false; } }

        public List<mutUnit> AmplitudeUnits { get { return m_amplitude_units; } }
        public List<mutUnit> SoundPathUnits { get { return m_sound_path_units; } }
        public mutUnit AmplitudeUnit { get { return m_amplitude_unit; } set { m_amplitude_unit = value; } }
        public mutUnit SoundPathUnit { get { return m_sound_path_unit; } set { m_sound_path_unit = value; } }

        public virtual void UpdateProperties() { }
        public virtual void SolveProjectsIdentifiers(List<mutAppProject> acquisition_projects) { }
        public virtual void Dispose() { }

        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("PhysicalChannel", "1", GetType(), doc);
            parent.AppendChild(node);
            mutXMLTools.CreateAttribute("Id", node, doc).Value = m_id.ToString();
            mutXMLTools.CreateAttribute("Name", node, doc).Value = m_name;
            mutXMLTools.CreateAttribute("GroupId", node, doc).Value = GroupId.ToString();
            mutXMLTools.CreateAttribute("EnableApplyAll", node, doc).Value = EnableApplyAll.ToString();
            return node;
        }

        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = parent;
            if (node.Name != "PhysicalChannel")
                node = parent.SelectSingleNode("PhysicalChannel") ?? parent;
            if (node.Attributes == null)
                return node;
            string s = null;
            int i = 0;
            bool b = false;
            uint id;
            if (mutXMLTools.AttributeToString(node.Attributes["Id"], ref s) && uint.TryParse(s, out id)) m_id = id;
            mutXMLTools.AttributeToString(node.Attributes["Name"], ref m_name);
            if (mutXMLTools.AttributeToInt(node.Attributes["GroupId"], ref i)) GroupId = i;
            if (mutXMLTools.AttributeToBool(node.Attributes["EnableApplyAll"], ref b)) EnableApplyAll = b;
            return node;
        }

        public override string ToString() { return m_name; }
    }

    public class ivPhysicalChannelEventsArgs : EventArgs
    {
        public ivPhysicalChannelEventsArgs(ivPhysicalChannel channel, ivPhysicalChannel.Changes changed, int shot)
        {
            Channel = channel;
            Changed = changed;
            Shot = shot;
        }

        public ivPhysicalChannel Channel { get; private set; }
        public ivPhysicalChannel.Changes Changed { get; private set; }
        public int Shot { get; private set; }
    }

    public delegate void ivPhysicalChannelPropertiesChange(object sender, ivPhysicalChannelEventsArgs e);
}
