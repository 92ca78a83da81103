// Stand-in for the host application's framework (ivKernel): the acquisition manager, its planning and its projects.
using System;
using System.Collections.Generic;
using mutKernel;
using mutApplication;

namespace ivKernel
{
    public class ivAcquisitionPlanning
    {
        public mutMeasureUnits MeasureUnits { get; set; } = new mutMeasureUnits();
        public mutMachine Machine { get; set; } = new mutMachine();
        public mutReferenceSystem ReferenceSystem { get; set; } = new mutReferenceSystem();
        public mutInspectionPlanning InspectionPlanning { get; set; } = new mutInspectionPlanning();
        public mutProbeHolder ProbeHolder { get; set; } = new mutProbeHolder();
        public mutDirectoryPaths DirectoryPaths { get; set; } = new mutDirectoryPaths();

        public event EventHandler InspectionPlanningChanged;

        public void OnInspectionPlanningChanged() { InspectionPlanningChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class ivAcquisitionManager : ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager
    {
        private readonly ivAcquisitionSystem m_acquisition_system;
        private bool m_calibration_mode;
        private ivPhysicalChannel m_active_physical_channel;
        private readonly List<mutAppProject> m_acquisition_projects = new List<mutAppProject>();
        private readonly List<mutAppProject> m_new_projects = new List<mutAppProject>();
        private mutAppObjectFactory m_factory;

        public event EventHandler CalibrationModeChanged;
        public event EventHandler ConfigurationLoaded;
        public event EventHandler AfterFocalLawsLoaded;
        public event EventHandler PhysicalChannelNameChanged;
        public event EventHandler ActivePhysicalChannelChanged;
        public event ivPhysicalChannelPropertiesChange PhysicalChannelPropertiesChange;

        public ivAcquisitionManager(ivAcquisitionSystem acquisition_system)
        {
            m_acquisition_system = acquisition_system;
            Planning = new ivAcquisitionPlanning();
        }

        public ivAcquisitionSystem AcquisitionSystem { get { return m_acquisition_system; } }
        public ivAcquisitionPlanning Planning { get; set; }

        public bool CalibrationMode
        {
            get { return m_calibration_mode; }
            set
            {
                if (m_calibration_mode == value) return;
                m_calibration_mode = value;
                CalibrationModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TestAdquisitionMode { get; set; }
        public bool ApplyToAllChannels { get; set; }
        public bool ApplyToAllShots { get; set; }
        public double RefreshPRF { get; set; }
        public List<string> FocalLawFiles { get; set; }

        /// <summary>The projects the acquisition writes, once committed.</summary>
        public List<mutAppProject> AcquisitionProjects { get { return m_acquisition_projects; } }
        /// <summary>The acquisition projects followed by the projects registered since the last commit.</summary>
        public List<mutAppProject> RegisteredAcquisitionProjects
        {
            get
            {
                List<mutAppProject> projects = new List<mutAppProject>(m_acquisition_projects);
                projects.AddRange(m_new_projects);
                return projects;
            }
        }

        public List<ivPhysicalChannel> PhysicalChannels { get { return m_acquisition_system.PhysicalChannels; } }

        public void ActivePhysicalChannel(ivPhysicalChannel channel) { ActivePhysicalChannel(channel, false); }

        public void ActivePhysicalChannel(ivPhysicalChannel channel, bool force)
        {
            if (m_active_physical_channel == channel && !force) return;
            m_active_physical_channel = channel;
            // The system's active index follows the channel chosen here.
            int index = PhysicalChannels.IndexOf(channel);
            if (index >= 0 && m_acquisition_system.ActivePhysicalChannel != index)
                m_acquisition_system.ActivePhysicalChannel = index;
            ActivePhysicalChannelChanged?.Invoke(this, EventArgs.Empty);
        }

        public void StartTimer() { }
        public void StopTimer() { }

        public void RaisePhysicalChannelNameChanged() { PhysicalChannelNameChanged?.Invoke(this, EventArgs.Empty); }
        public void RaisePhysicalChannelPropertiesChange(object sender, ivPhysicalChannelEventsArgs args) { PhysicalChannelPropertiesChange?.Invoke(sender, args); }

        /// <summary>
        /// Creates a project named name sharing the planning's units, reference system, inspection planning, paths and probe holder, with a
        /// metachannel the factory creates; the project waits for the next commit.
        /// </summary>
        public mutMetaChannel RegisterMetaChannel(string name, mutAppObjectFactory factory)
        {
            m_factory = factory;
            mutAppProject project = new mutAppProject();
            project.Name = name;
            project.MeasureUnits = Planning.MeasureUnits;
            project.ReferenceSystem = Planning.ReferenceSystem;
            project.InspectionPlanning = Planning.InspectionPlanning;
            project.DirectoryPaths = Planning.DirectoryPaths;
            project.ProbeHolder = Planning.ProbeHolder;
            mutMetaChannel metachannel = factory.CreateMetaChannel(project);
            metachannel.Project = project;
            project.MetaChannel = metachannel;
            project.Technique = metachannel.Technique;
            ivACQMetaChannel acq_metachannel = metachannel as ivACQMetaChannel;
            if (acq_metachannel != null)
            {
                acq_metachannel.AcqID = m_acquisition_system.ID;
                acq_metachannel.AcquisitionSystem = m_acquisition_system;
            }
            if (project.ReconstructerManager != null)
                project.ReconstructerManager.SetMetaChannel(metachannel);
            m_new_projects.Add(project);
            return metachannel;
        }

        /// <summary>Adds to the metachannel a channel named name, created by the factory of the last registered metachannel.</summary>
        public mutChannel RegisterChannel(mutMetaChannel metachannel, string name)
        {
            mutChannel channel = (m_factory ?? new mutAppObjectFactory()).CreateChannel();
            channel.Name = name;
            channel.Id = (uint)metachannel.ChannelsCount();
            metachannel.ChannelsAdd(channel);
            return channel;
        }

        /// <summary>Makes the projects registered since the last commit acquisition projects.</summary>
        public void CommitMetachannels()
        {
            CommitNewMetachannels();
        }

        /// <summary>Makes the projects registered since the last commit acquisition projects.</summary>
        public void CommitNewMetachannels()
        {
            m_acquisition_projects.AddRange(m_new_projects);
            m_new_projects.Clear();
            m_acquisition_system.OnMetachannelsCreated();
        }
    }
}
