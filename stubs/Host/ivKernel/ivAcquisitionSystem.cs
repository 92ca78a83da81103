// Stand-in for the host application's framework (ivKernel): the acquisition system base class.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using mutKernel;
using mutApplication;
using ivKernel.ivAcquisitionUTAdditionalSettings;

namespace ivKernel
{
    public enum CONTROLS_PANELS_MODE { Default, Reduced }

    [AttributeUsage(AttributeTargets.Class)]
    public class NameAcquisitionSystemAttribute : Attribute
    {
        public NameAcquisitionSystemAttribute(string name, string version) { Name = name; Version = version; }
        public string Name { get; }
        public string Version { get; }
    }

    public interface IivActionInvoker
    {
        void InvokeAction(Action action);
    }

    /// <summary>Runs each action on the thread of the host's first open window, or at once when no window is open.</summary>
    public class ivUIThreadActionInvoker : IivActionInvoker
    {
        public void InvokeAction(Action action)
        {
            Form form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (form != null && form.IsHandleCreated && form.InvokeRequired)
                form.BeginInvoke(action);
            else
                action();
        }
    }

    public class ivAcquisitionSystem : IDisposable
    {
        protected int m_id;
        protected string m_name;
        protected bool m_conected;
        protected ivAcquisitionManager m_acquisition_manager;
        protected ivConfiguration m_configuration;
        protected List<ivPhysicalChannel> m_physical_channels = new List<ivPhysicalChannel>();
        protected int m_active_physical_channel = -1;
        protected List<UserControl> m_control_panels_visuals = new List<UserControl>();
        protected List<UserControl> m_control_panels_forms = new List<UserControl>();
        protected mutAppObjectFactory m_factory_object;
        protected mutWorldCoordinatesProvider m_wpc_provider;
        protected ivScanManager m_scan_manager;
        protected mutProbeHolder m_probe_holder;
        protected ivAcquisitionSystemSpecificSettings m_specific_settings;

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler BeforeProgram;
        public event EventHandler AfterProgram;
        public event EventHandler StartedAcquisition;
        public event EventHandler StopedAcquisition;
        public event EventHandler PhysicalChannelsCreated;
        public event EventHandler MetachannelsCreated;
        public event EventHandler ActivePhysicalChannelChanged;
        public event ivPhysicalChannelPropertiesChange ActivePhysicalChannelPropertiesChanged;
        public event EventHandler ProbeConnexionChange;
        public event EventHandler ArrayProbeConnexionChange;
        public event EventHandler UnexpectedDisconnectionDetected;

        public ivAcquisitionSystem(int id, mutWorldCoordinatesProvider wpc_provider)
        {
            m_id = id;
            m_wpc_provider = wpc_provider;
            AcquisitionManager = new ivAcquisitionManager(this);
            ActionInvoker = new ivUIThreadActionInvoker();
        }

        public int ID { get { return m_id; } }
        public virtual string Name { get { return m_name ?? GetType().Name; } set { m_name = value; } }
        public bool IsConnected { get { return m_conected; } }
        public IivActionInvoker ActionInvoker { get; set; }
        /// <summary>The manager; the system follows its acquisition and recording events.</summary>
        public ivAcquisitionManager AcquisitionManager
        {
            get { return m_acquisition_manager; }
            set
            {
                if (m_acquisition_manager != null)
                {
                    m_acquisition_manager.AfterAcquisitionStart -= OnAcqManagerAfterAcquisitionStart;
                    m_acquisition_manager.AcquisitionStopped -= OnAcqManagerAcquisitionStopped;
                    m_acquisition_manager.BeforeRecordStart -= OnAcqManagerBeforeRecordStart;
                    m_acquisition_manager.AfterRecordStart -= OnAcqManagerAfterRecordStart;
                    m_acquisition_manager.RecordStopped -= OnAcqManagerRecordStopped;
                    m_acquisition_manager.RecordPaused -= OnAcqManagerRecordPaused;
                    m_acquisition_manager.RecordResumed -= OnAcqManagerRecordResumed;
                }
                m_acquisition_manager = value;
                if (m_acquisition_manager != null)
                {
                    m_acquisition_manager.AfterAcquisitionStart += OnAcqManagerAfterAcquisitionStart;
                    m_acquisition_manager.AcquisitionStopped += OnAcqManagerAcquisitionStopped;
                    m_acquisition_manager.BeforeRecordStart += OnAcqManagerBeforeRecordStart;
                    m_acquisition_manager.AfterRecordStart += OnAcqManagerAfterRecordStart;
                    m_acquisition_manager.RecordStopped += OnAcqManagerRecordStopped;
                    m_acquisition_manager.RecordPaused += OnAcqManagerRecordPaused;
                    m_acquisition_manager.RecordResumed += OnAcqManagerRecordResumed;
                }
            }
        }
        public ivConfiguration Configuration { get { return m_configuration; } set { m_configuration = value; } }
        public mutWorldCoordinatesProvider WPCProvider { get { return m_wpc_provider; } set { m_wpc_provider = value; } }
        public ivScanManager ScanManager { get { return m_scan_manager; } }
        public mutProbeHolder ProbeHolder { get { return m_probe_holder ?? m_acquisition_manager.Planning.ProbeHolder; } set { m_probe_holder = value; } }
        public List<UserControl> ControlPanelsVisuals { get { return m_control_panels_visuals; } }
        public List<UserControl> ControlPanelsForms { get { return m_control_panels_forms; } }

        public virtual List<ivPhysicalChannel> PhysicalChannels { get { return m_physical_channels; } set { m_physical_channels = value; } }

        public virtual int ActivePhysicalChannel
        {
            get { return m_active_physical_channel; }
            set
            {
                if (m_active_physical_channel == value) return;
                m_active_physical_channel = value;
                if (value >= 0 && value < PhysicalChannels.Count)
                    m_acquisition_manager.ActivePhysicalChannel(PhysicalChannels[value]);
                ActivePhysicalChannelChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // Lifecycle
        public virtual bool Connect() { m_conected = true; OnConnect(); return true; }
        public virtual bool Disconnect() { m_conected = false; OnDisconnect(); return true; }
        public virtual bool PhysicalConnected() { return m_conected; }
        public virtual bool PhysicalDisconnected() { return !m_conected; }
        public virtual bool CheckConnection() { return m_conected; }
        public virtual bool Program() { OnBeforeProgram(); OnAfterProgram(); return true; }
        public virtual bool StartAcquisition() { OnStartAcquisition(); return true; }
        public virtual bool StopAcquisition() { OnStopAcquisition(); return true; }
        public virtual void SolveIdentifiers() { }
        public virtual void ClearPhysicalChannels() { m_physical_channels.Clear(); m_active_physical_channel = -1; }
        public virtual void Dispose() { }

        // Panels
        public virtual bool CreateControlPanels(CONTROLS_PANELS_MODE mode) { return true; }
        public virtual bool CreateControlPanelsForms(CONTROLS_PANELS_MODE mode) { return true; }
        public virtual bool DestroyControlPanels() { m_control_panels_visuals.Clear(); return true; }
        public virtual bool DestroyControlPanelsForms() { m_control_panels_forms.Clear(); return true; }
        public virtual void UpdateLastFrame() { }
        public virtual void RefreshLastFrame() { }

        // Gates, A-scan and DAC
        public virtual void ProgramGate(ivPhysicalChannel channel, int gate_programming, bool sw_gate_programming, int shot_id) { }
        public virtual void ProgramASCAN(ivPhysicalChannel channel, int shot_id) { }
        public virtual void AddNewGate(ivPhysicalChannel channel, double sp, int shot_id) { }
        public virtual mutSWGate AddNewGateSW(ivPhysicalChannel channel, double sp, int shot_id) { return null; }
        public virtual mutSWGate AddNewGateSW(ivPhysicalChannel channel, double p_start, double p_end, double lower_threshold, double upper_threshold, int shot_id) { return null; }
        public virtual void DeleteGateSW(ivPhysicalChannel channel, int shot_id, mutSWGate gate) { }
        public virtual void AddNewDACPoint(ivPhysicalChannel channel, double sp, double amp, int shot_id) { }
        public virtual void ModifyDACPoint(ivPhysicalChannel channel, uint index, double sp, double amp, int shot_id) { }
        public virtual void SetDACReferenceLevel(ivPhysicalChannel channel, ref double reference, int shot_id) { }
        public virtual bool DACEnable(ivPhysicalChannel channel, bool enable, int shot_id) { return false; }
        public virtual bool IsDACEnable(ivPhysicalChannel channel, int shot_id) { return false; }
        public virtual bool IsDACPresent(ivPhysicalChannel channel, int shot_id) { return false; }
        public virtual void GetATSignal(ivPhysicalChannel phys_channel, out List<mutEcho[]> signals_at, out List<uint> valid_values, int shot_id)
        {
            signals_at = new List<mutEcho[]>();
            valid_values = new List<uint>();
        }

        // Resources
        public virtual bool VerifyResources(ivACQChannel channel) { return true; }
        public virtual bool VerifyResources(ivPhysicalChannel channel) { return true; }
        public virtual bool AdapToAcquisition() { return true; }
        public virtual bool AdapToAcquisition(ivACQChannel channel) { return true; }
        public virtual void ApplyPRFConditions() { }

        // Serialization
        /// <summary>The system writes under a node of its own, which DeSerialize finds again under the same parent.</summary>
        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("AcquisitionSystem", "1", GetType(), doc);
            mutXMLTools.CreateAttribute("Name", node, doc).Value = Name;
            return parent.AppendChild(node);
        }
        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            mutXMLTools.VerifyNode(parent, "AcquisitionSystem", ref node);
            return node;
        }

        // Calibration
        public virtual bool CalibrateWithSoundSpeed(double sound_speed, ivPhysicalChannel phys_channel, ivACQChannel log_channel, ivACQChannel.CALIBRATION_TECHNIQUE technique, int shot_id) { return false; }
        public virtual bool CalibrateTwoEchoes(ref double material_speed, int gate, double distance, ivPhysicalChannel phys_channel, ivACQChannel.CALIBRATION_TECHNIQUE technique, mutEcho echo1, mutEcho echo2, int shot_id) { return false; }
        public virtual bool MeasureTwoEchoes(ivPhysicalChannel phys_channel, int gate, mutEcho echo1, mutEcho echo2, out double distance, int shot_id) { distance = 0; return false; }
        public virtual mutCalibrationReport CreateCalibrationReport() { return new mutCalibrationReport(); }
        public virtual ivSaveCalibrationStatus GetSaveCalibrationStatus() { return ivSaveCalibrationStatus.AbleToSave; }
        public virtual void OnCalibrationLoaded() { }
        public virtual string GetElectronicPRFLabel() { return "Trigger: -"; }

        // Settings and commands
        protected virtual ivAcquisitionSystemSpecificSettings GetDefaultSpecificSettings() { return new ivAcquisitionSystemSpecificSettings(); }
        public virtual ivAcquisitionSystemSpecificSettings GetSpecificSettings() { return m_specific_settings; }
        public virtual void SetSpecificSettings(ivAcquisitionSystemSpecificSettings settings) { m_specific_settings = settings; }
        public void SetDefaultSpecificSettings() { SetSpecificSettings(GetDefaultSpecificSettings()); }
        public virtual ivCommands.Logic.Server.ivLogicCommandServerInterface GetLogicCommandServer() { return null; }

        // Acquisition manager events
        public virtual void OnAcqManagerAfterAcquisitionStart(object sender, EventArgs e) { }
        public virtual void OnAcqManagerAcquisitionStopped(object sender, EventArgs e) { }
        public virtual void OnAcqManagerBeforeRecordStart(object sender, EventArgs e) { }
        public virtual void OnAcqManagerAfterRecordStart(object sender, EventArgs e) { }
        public virtual void OnAcqManagerRecordStopped(object sender, EventArgs e) { }
        public virtual void OnAcqManagerRecordPaused(object sender, EventArgs e) { }
        public virtual void OnAcqManagerRecordResumed(object sender, EventArgs e) { }

        // Raisers
        public void OnConnect() { Connected?.Invoke(this, EventArgs.Empty); }
        public void OnDisconnect() { Disconnected?.Invoke(this, EventArgs.Empty); }
        public void OnBeforeProgram() { BeforeProgram?.Invoke(this, EventArgs.Empty); }
        public void OnAfterProgram() { AfterProgram?.Invoke(this, EventArgs.Empty); }
        public void OnStartAcquisition() { StartedAcquisition?.Invoke(this, EventArgs.Empty); }
        public void OnStopAcquisition() { StopedAcquisition?.Invoke(this, EventArgs.Empty); }
        /// <summary>The channels the system holds belong to it: each takes its id, and a name where it has none.</summary>
        public void OnPhysicalChannelsCreated()
        {
            foreach (ivPhysicalChannel channel in m_physical_channels)
            {
                channel.ACQSysId = (uint)m_id;
                if (string.IsNullOrEmpty(channel.Name)) channel.Name = "Channel " + (channel.ID + 1);
            }
            PhysicalChannelsCreated?.Invoke(this, EventArgs.Empty);
        }
        public void OnMetachannelsCreated() { MetachannelsCreated?.Invoke(this, EventArgs.Empty); }
        public void OnActivePhysicalChannelChanged() { ActivePhysicalChannelChanged?.Invoke(this, EventArgs.Empty); }
        public void OnProbeConnexionChange() { ProbeConnexionChange?.Invoke(this, EventArgs.Empty); }
        public void CallUnexpectedDisconnectionDetected() { UnexpectedDisconnectionDetected?.Invoke(this, EventArgs.Empty); }

        public void OnActivePhysicalChannelPropertiesChanged(ivPhysicalChannel channel, ivPhysicalChannel.Changes changes, int shot = -1)
        {
            ivPhysicalChannelEventsArgs args = new ivPhysicalChannelEventsArgs(channel, changes, shot);
            ActivePhysicalChannelPropertiesChanged?.Invoke(this, args);
            m_acquisition_manager.RaisePhysicalChannelPropertiesChange(this, args);
        }

        // Metachannels and channels
        public mutMetaChannel RegisterMetaChannel(string name, mutAppObjectFactory factory)
        {
            return m_acquisition_manager.RegisterMetaChannel(name, factory);
        }

        public mutChannel RegisterChannel(mutMetaChannel metachannel, string name)
        {
            return m_acquisition_manager.RegisterChannel(metachannel, name);
        }
    }
}
