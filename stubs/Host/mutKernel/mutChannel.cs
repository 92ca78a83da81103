// Stand-in for the host application's framework (mutKernel): channels, metachannels, projects, object factory and frame definitions.
using System;
using System.Collections.Generic;
using System.Xml;
using WutKernel;

namespace mutKernel
{
    /// <summary>Hardware distance-amplitude correction of a channel: gain (dB) points along the sound path.</summary>
    public class mutDAC
    {
        private List<KeyValuePair<double, double>> m_points = new List<KeyValuePair<double, double>>();

        public bool Actived { get; set; }
        public uint Mode { get; set; }
        public double ReferenceLevelLog { get; set; }
        public double ReferenceLevelLinear { get; set; }
        public double UpperGain { get; set; }
        public double LowerGain { get; set; }
        public List<KeyValuePair<double, double>> Points { get { return m_points; } }

        public void Clear() { m_points.Clear(); }
        public void AddPoint(double sound_path, double gain) { m_points.Add(new KeyValuePair<double, double>(sound_path, gain)); }
    }

    /// <summary>The part of an A-scan (samples) and the frequency band (MHz) an FFT filter works on.</summary>
    public class mutFFTFilterWindow
    {
        public bool Enable { get; set; }
        public double StartSignal { get; set; }
        public double EndSignal { get; set; }
        public double StartFreq { get; set; }
        public double EndFreq { get; set; }
    }

    /// <summary>
    /// An ultrasonic channel: its data technique, sampling, calibration of the sound path (base unit: mm),
    /// amplitude coding, gates and probes. Sound path of sample s = SoundPathOrigin + s * SoundPathResolution.
    /// </summary>
    public class mutChannel : mutISerializable
    {
        public enum UTTechniqueType
        {
            RAILS,
            REFERENCEECHO,
            KNOWNMATERIALVELOCITY,
            TWOKNOWREFLECTOR,
            KNOWNDELAYLINEMATERIALVELOCITY,
        }

        public enum CursorMode
        {
            MAX_POSITIVE,
            MAX_NEGATIVE,
            MAX_ABSOLUTE,
        }

        private WChannelUT m_wrapper;
        private List<mutGate> m_gates_hw = new List<mutGate>();
        private List<mutSWGate> m_gates_sw = new List<mutSWGate>();
        private bool m_monitor;
        private double m_cal_first_sample_acquisition;

        public mutChannel()
        {
            Name = "";
            SoundPathResolution = 1;
            AmplitudeResolution = 1;
            MaxAmplitude = 100;
            SamplingFrequency = 100;
            Enable = true;
            m_wrapper = CreateWrapper();
        }

        public mutChannel(mutChannel other)
        {
            Name = other.Name;
            Technique = other.Technique;
            Wave = other.Wave;
            Enable = other.Enable;
            Active = other.Active;
            SamplingFrequency = other.SamplingFrequency;
            SoundPathResolution = other.SoundPathResolution;
            SoundPathOrigin = other.SoundPathOrigin;
            SoundPathExtraDelay = other.SoundPathExtraDelay;
            AmplitudeOrigin = other.AmplitudeOrigin;
            AmplitudeResolution = other.AmplitudeResolution;
            MaxAmplitude = other.MaxAmplitude;
            MinAmplitude = other.MinAmplitude;
            MinCode = other.MinCode;
            MaxCode = other.MaxCode;
            Bipolar = other.Bipolar;
            Logarithmic = other.Logarithmic;
            NSamples = other.NSamples;
            RXProbe = other.RXProbe;
            TXProbe = other.TXProbe;
            RXProbeId = other.RXProbeId;
            TXProbeId = other.TXProbeId;
            foreach (mutGate gate in other.m_gates_hw)
                m_gates_hw.Add(new mutGate(gate));
            m_wrapper = CreateWrapper(other);
        }

        public WChannelUT Wrapper { get { return m_wrapper; } }
        protected virtual WChannelUT CreateWrapper() { return new WChannelUT(); }
        protected virtual WChannelUT CreateWrapper(mutChannel other) { return new WChannelUT(); }
        public virtual void Dispose() { }

        public uint Id { get; set; }
        public string Name { get; set; }
        public TechniqueType Technique { get; set; }
        public UTTechniqueType UTTechnique { get; set; }
        public WaveType Wave { get; set; }
        public bool Enable { get; set; }
        public bool Active { get; set; }
        public virtual bool Monitor { get { return m_monitor; } set { m_monitor = value; } }
        public mutShot Shot { get; set; }

        // Sampling (MHz) and sound path calibration
        public double SamplingFrequency { get; set; }
        public double SoundPathResolution { get; set; }
        public double SoundPathOrigin { get; set; }
        public double SoundPathExtraDelay { get; set; }
        public virtual double CalFirstSampleAcquisition { get { return m_cal_first_sample_acquisition; } set { m_cal_first_sample_acquisition = value; } }
        public uint NSamples { get; set; }
        public int DelayRF { get; set; }
        public uint NEchoes { get; set; }
        public uint NCoordinates { get; set; }
        public uint NDigitalInputs { get; set; }

        // Amplitude coding: amplitude = AmplitudeOrigin + code * AmplitudeResolution
        public double AmplitudeOrigin { get; set; }
        public double AmplitudeResolution { get; set; }
        public double MaxAmplitude { get; set; }
        public double MinAmplitude { get; set; }
        public int MinCode { get; set; }
        public int MaxCode { get; set; }
        public bool Bipolar { get; set; }
        public bool Logarithmic { get; set; }

        // Probes
        public mutProbe RXProbe { get; set; }
        public mutProbe TXProbe { get; set; }
        public int RXProbeId { get; set; }
        public int TXProbeId { get; set; }

        // Hardware parts
        public mutInterfaceGate InterfaceGate { get; set; }
        public mutDAC DACHW { get; set; } = new mutDAC();
        public mutFFTFilterWindow FFTFilterWindow { get; set; } = new mutFFTFilterWindow();

        // Cursors, indexed by CursorMode
        public CursorMode Cursor1Mode { get; set; }
        public CursorMode Cursor2Mode { get; set; }
        public int RangeCursor1 { get; set; }
        public int RangeCursor2 { get; set; }
        public int AverageSignals { get; set; }
        public double SoundPathCursor1 { get; set; }
        public double SoundPathCursor2 { get; set; }
        public int SoundPathCursor1Sample { get; set; }
        public int SoundPathCursor2Sample { get; set; }
        public double[] MeasuresCursor1Amplitude { get; set; } = new double[3];
        public double[] MeasuresCursor2Amplitude { get; set; } = new double[3];
        public int[] MeasuresCursor1Samples { get; set; } = new int[3];
        public int[] MeasuresCursor2Samples { get; set; } = new int[3];

        #region Gates
        public int GatesHWCount { get { return m_gates_hw.Count; } }
        public mutGate GatesHW(int index) { return m_gates_hw[index]; }
        public void GatesHWAdd(mutGate gate) { m_gates_hw.Add(gate); }
        public void GatesHWClear() { m_gates_hw.Clear(); }

        public int GatesSWCount { get { return m_gates_sw.Count; } }
        public mutSWGate GatesSW(int index) { return m_gates_sw[index]; }
        public List<mutSWGate> GatesSWList() { return m_gates_sw; }
        public void GatesSWAdd(mutSWGate gate) { m_gates_sw.Add(gate); }
        public void GatesSWRemove(mutSWGate gate) { m_gates_sw.Remove(gate); }

        /// <summary>Writes the software gates as a "SWGates" node under parent.</summary>
        public XmlNode SerializeSWGates(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("SWGates", "1", GetType(), doc);
            foreach (mutSWGate gate in m_gates_sw)
            {
                XmlNode g = doc.CreateElement("SWGate");
                mutXMLTools.CreateAttribute("EnableSW", g, doc).Value = gate.EnableSW.ToString();
                mutXMLTools.CreateAttribute("EchoesNumber", g, doc).Value = gate.EchoesNumber.ToString();
                mutXMLTools.CreateAttribute("Start", g, doc).Value = ivCultureHelper.DoubleToString(gate.Start);
                mutXMLTools.CreateAttribute("End", g, doc).Value = ivCultureHelper.DoubleToString(gate.End);
                mutXMLTools.CreateAttribute("UpperThreshold", g, doc).Value = ivCultureHelper.DoubleToString(gate.UpperThreshold);
                mutXMLTools.CreateAttribute("LowerThreshold", g, doc).Value = ivCultureHelper.DoubleToString(gate.LowerThreshold);
                mutXMLTools.CreateAttribute("Polarity", g, doc).Value = gate.Polarity.ToString();
                mutXMLTools.CreateAttribute("Color", g, doc).Value = gate.Color.ToArgb().ToString();
                mutXMLTools.CreateAttribute("MSE", g, doc).Value = ivCultureHelper.DoubleToString(gate.MSE);
                mutXMLTools.CreateAttribute("DetectionType", g, doc).Value = gate.DetectionType.ToString();
                node.AppendChild(g);
            }
            parent.AppendChild(node);
            return node;
        }

        /// <summary>Replaces the software gates with those of the "SWGates" node under parent.</summary>
        public void DeSerializeSWGates(XmlNode parent)
        {
            XmlNode node = null;
            mutXMLTools.VerifyNode(parent, "SWGates", ref node);
            m_gates_sw.Clear();
            foreach (XmlNode g in node.ChildNodes)
            {
                mutSWGate gate = new mutSWGate();
                bool b = false; int i = 0; double d = 0; string s = null;
                if (mutXMLTools.AttributeToBool(g.Attributes["EnableSW"], ref b)) gate.EnableSW = b;
                if (mutXMLTools.AttributeToInt(g.Attributes["EchoesNumber"], ref i)) gate.EchoesNumber = (uint)i;
                if (mutXMLTools.AttributeToDouble(g.Attributes["Start"], ref d)) gate.Start = d;
                if (mutXMLTools.AttributeToDouble(g.Attributes["End"], ref d)) gate.End = d;
                if (mutXMLTools.AttributeToDouble(g.Attributes["UpperThreshold"], ref d)) gate.UpperThreshold = d;
                if (mutXMLTools.AttributeToDouble(g.Attributes["LowerThreshold"], ref d)) gate.LowerThreshold = d;
                if (mutXMLTools.AttributeToString(g.Attributes["Polarity"], ref s)) gate.Polarity = (mutGate.PolarityType)Enum.Parse(typeof(mutGate.PolarityType), s);
                if (mutXMLTools.AttributeToInt(g.Attributes["Color"], ref i)) gate.Color = System.Drawing.Color.FromArgb(i);
                if (mutXMLTools.AttributeToDouble(g.Attributes["MSE"], ref d)) gate.MSE = d;
                if (mutXMLTools.AttributeToString(g.Attributes["DetectionType"], ref s)) gate.DetectionType = (mutSWGate.Detection)Enum.Parse(typeof(mutSWGate.Detection), s);
                m_gates_sw.Add(gate);
            }
        }
        #endregion

        #region Conversions
        public virtual double SampleToSoundPath(double sample)
        {
            return SoundPathOrigin + sample * SoundPathResolution;
        }

        public virtual double SoundPathToSample(double sound_path)
        {
            return (sound_path - SoundPathOrigin) / SoundPathResolution;
        }

        public virtual double ConvertSoundPathToUnit(double sound_path, mutUnit unit)
        {
            return unit.ConvertFromBase(sound_path);
        }

        public virtual double ConvertSoundPathToBase(double value, mutUnit unit)
        {
            return unit.ConvertToBase(value);
        }

        public virtual double ConvertAmplitudeToUnit(double amplitude, mutUnit unit)
        {
            return unit.ConvertFromBase(amplitude);
        }

        public virtual void GetAmplitudeLimits(ref double min_amp, ref double max_amp, mutUnit unit)
        {
            min_amp = ConvertAmplitudeToUnit(MinAmplitude, unit);
            max_amp = ConvertAmplitudeToUnit(MaxAmplitude, unit);
        }

        /// <summary>The sound path window of the channel's data, as seen from reference.</summary>
        public virtual bool GetAcquisitionWindow(out double start, out double end, mutChannel reference)
        {
            start = SampleToSoundPath(0);
            end = SampleToSoundPath(NSamples);
            return true;
        }
        #endregion

        #region Serialization
        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("Channel", "1", GetType(), doc);
            mutXMLTools.CreateAttribute("Name", node, doc).Value = Name;
            mutXMLTools.CreateAttribute("Technique", node, doc).Value = Technique.ToString();
            mutXMLTools.CreateAttribute("Enable", node, doc).Value = Enable.ToString();
            parent.AppendChild(node);
            return node;
        }

        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            if (mutXMLTools.VerifyNode(parent, "Channel", ref node) == 1)
            {
                string s = Name;
                bool b = Enable;
                if (mutXMLTools.AttributeToString(node.Attributes["Name"], ref s)) Name = s;
                if (mutXMLTools.AttributeToBool(node.Attributes["Enable"], ref b)) Enable = b;
                s = null;
                if (mutXMLTools.AttributeToString(node.Attributes["Technique"], ref s)) Technique = (TechniqueType)Enum.Parse(typeof(TechniqueType), s);
            }
            return node;
        }
        #endregion
    }

    /// <summary>A group of channels acquired and stored together (one data file); belongs to a project.</summary>
    public class mutMetaChannel
    {
        public enum ElectronicType
        {
            F1_ELECTRONIC,
        }

        private WMetaChannelUT m_wrapper;
        protected List<mutChannel> m_channel_list = new List<mutChannel>();
        protected List<mutUTScan> m_scans = new List<mutUTScan>();
        protected mutFrameDefinition m_frame_definition = new mutFrameDefinition();

        public mutMetaChannel()
        {
            m_wrapper = CreateWrapper();
        }

        public mutMetaChannel(mutMetaChannel other)
        {
            Technique = other.Technique;
            Electronic = other.Electronic;
            Array = other.Array;
            Project = other.Project;
            m_wrapper = CreateWrapper(other);
        }

        public WMetaChannelUT Wrapper { get { return m_wrapper; } }
        protected virtual WMetaChannelUT CreateWrapper() { return new WMetaChannelUT(); }
        protected virtual WMetaChannelUT CreateWrapper(mutMetaChannel other) { return new WMetaChannelUT(); }

        public mutProject Project { get; set; }
        public TechniqueType Technique { get; set; }
        public ElectronicType Electronic { get; set; }
        public bool Array { get; set; }
        /// <summary>Whether the data units of the frames carry a saturation bit.</summary>
        public bool ContainsSaturationBit { get; set; }
        public List<mutUTScan> Scans { get { return m_scans; } }

        public int ChannelsCount() { return m_channel_list.Count; }
        public List<mutChannel> ChannelsList() { return m_channel_list; }
        public mutChannel Channels(int index) { return m_channel_list[index]; }
        /// <summary>Adds the channel unless the metachannel holds it already: a channel's position in the list is its ID.</summary>
        public void ChannelsAdd(mutChannel channel) { if (!m_channel_list.Contains(channel)) m_channel_list.Add(channel); }
        public void ChannelsRemove(mutChannel channel) { m_channel_list.Remove(channel); }
        public void ScansAdd(mutUTScan scan) { if (!m_scans.Contains(scan)) m_scans.Add(scan); }

        /// <summary>Rebuilds the frame definition; derived metachannels describe their frame layout.</summary>
        public virtual void UpdateFrameDefinition(bool calibration_mode)
        {
            m_frame_definition.Reset();
        }

        public virtual void AdaptoAcqusition() { }
    }

    /// <summary>An element of a frame component: what it holds, its data format and how many values.</summary>
    public class mutFrameElement
    {
        public enum TType
        {
            TimeStamp,
            SequenceNumber,
            PRFList,
            PGdelayOfPRF,
            ShotID,
            ChannelHeader,
            SampleData,
            MeasuredDistances,
            SingleValuesNoAscan,
            EncoderValues,
            VirtualEncoderValues,
            DigitalInputValues,
        }
        public enum TDataFormat
        {
            Single8BitU,
            Single8BitS,
            Single16BitU,
            Single16BitS,
            Single32BitU,
            Single32BitS,
            Single64Bit,
            Float32Bit,
            Double64Bit,
            Compressed16BitU,
            Compressed16BitS,
        }

        public TType Type { get; set; }
        public TDataFormat DataFormat { get; set; }
        public int Count { get; set; }

        public void Set(TType type, TDataFormat format, int count)
        {
            Type = type;
            DataFormat = format;
            Count = count;
        }
    }

    public class mutFrameComponent
    {
        public enum TType
        {
            Header,
            TriggerHeader,
            DataUnit,
        }

        private List<mutFrameElement> m_elements = new List<mutFrameElement>();

        public TType Type { get; set; }
        public List<mutFrameElement> Elements { get { return m_elements; } }

        /// <summary>Adds a copy of element, so the caller may reuse it for the next one.</summary>
        public void AddElement(mutFrameElement element)
        {
            mutFrameElement copy = new mutFrameElement();
            copy.Set(element.Type, element.DataFormat, element.Count);
            m_elements.Add(copy);
        }
    }

    /// <summary>The layout of a metachannel's frames: a list of components.</summary>
    public class mutFrameDefinition
    {
        private List<mutFrameComponent> m_components = new List<mutFrameComponent>();

        public List<mutFrameComponent> Components { get { return m_components; } }

        public void Reset() { m_components.Clear(); }

        /// <summary>Called once the components are complete; the stand-in has nothing to recompute.</summary>
        public void Update() { }

        /// <summary>Adds the component and returns its index.</summary>
        public uint AddComponent(mutFrameComponent component)
        {
            m_components.Add(component);
            return (uint)(m_components.Count - 1);
        }
    }

    public class mutObjectFactory
    {
        public virtual mutMetaChannel CreateMetaChannel() { return new mutMetaChannel(); }
        public virtual mutMetaChannel CreateMetaChannel(mutMetaChannel other) { return new mutMetaChannel(other); }
        public virtual mutMetaChannel CreateMetaChannel(mutProject project) { mutMetaChannel meta = CreateMetaChannel(); meta.Project = project; return meta; }
        public virtual mutChannel CreateChannel() { return new mutChannel(); }
        public virtual mutChannel CreateChannel(mutChannel channel) { return new mutChannel(channel); }
        public virtual mutGate CreateGate() { return new mutGate(); }
    }

    /// <summary>A project: one metachannel with the piece, units, planning and reconstructer that go with it.</summary>
    public class mutProject
    {
        private static int s_next_id;

        public mutProject()
        {
            Id = s_next_id++;
            Name = "";
            Piece = new mutPiece();
            MeasureUnits = new mutMeasureUnits();
            InspectionPlanning = new mutInspectionPlanning();
            DirectoryPaths = new mutDirectoryPaths();
            ReconstructerManager = new mutReconstructerManager();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public TechniqueType Technique { get; set; }
        public mutMetaChannel MetaChannel { get; set; }
        public mutReconstructerManager ReconstructerManager { get; set; }
        public mutPiece Piece { get; set; }
        public mutMeasureUnits MeasureUnits { get; set; }
        public mutReferenceSystem ReferenceSystem { get; set; }
        public mutInspectionPlanning InspectionPlanning { get; set; }
        public mutDirectoryPaths DirectoryPaths { get; set; }

        /// <summary>Builds the reference system from the project's units.</summary>
        public void InitializeReferenceSystem()
        {
            ReferenceSystem = new mutReferenceSystem(MeasureUnits);
        }
    }
}
