/*
 * Shows and edits F1 acquisition electronics in a dockable panel with tabs for digital inputs,
 * digital outputs, the board tree, channel statistics, setting-up files, versions and specific
 * settings. Assigning ElectronicSystem hooks the system's events and fills the trees and grids,
 * and those events later redraw the affected tab. Edits flow back the other way: a PropertyGrid
 * change is routed by board type and edited-object type to a Program call, and an I/O grid edit
 * updates the input or output and reprograms its board. A 500 ms timer, paused while the system is
 * programmed or channels are rebuilt, copies per-channel frame counters and flows into the
 * statistics grid.
 */
using System;
using System.Collections.Generic; 
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using WivF1;
using ivCommands;
using ivKernel;
using F1Information;
using System.Runtime.InteropServices;
using mutKernel;
using mutApplication;
using System.IO;

using WeifenLuo.WinFormsUI;

namespace ivF1
{
    /// <summary>
    /// ToolboxItem(false) keeps the control out of the designer toolbox; it is built in code and
    /// exposed as a panel through ivPanelControl, whose members are the auto-properties below.
    /// </summary>
    [ToolboxItem(false)]
    public class ivF1AdvancedF1Control : ivF1AcquisitionSystemControl, ivPanelControl
    {	
        #region Leyout implementation

        /// <summary>
        /// Docking metadata for ivPanelControl. The constructor sets Caption, DockState (hidden),
        /// GroupType and LargeImage; Icon and SmallImage are not set anywhere in this class and
        /// stay null unless a caller assigns them.
        /// </summary>
        public Icon Icon { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public string Caption { get; set; }
        public WeifenLuo.WinFormsUI.Docking.DockState DockState { get; set; }
        public PanelGoup GroupType { get; set; }

        #endregion

        #region Local datamember

        /// <summary>
        /// Counter ticks per second, read once in the constructor; RefreshStatistics divides a
        /// difference of two counter samples by it to get seconds.
        /// </summary>
        private long m_performance_frequency;

        /// <summary>
        /// Counter value sampled at the start of the latest statistics tick, before
        /// RefreshStatistics runs.
        /// </summary>
        private long m_timer_counter;

        /// <summary>
        /// Counter value of the previous tick, or -1 until the first tick completes.
        /// RefreshStatistics returns early while it is -1, so the first tick after construction
        /// never fills the grid.
        /// </summary>
        private long m_last_timer_counter;

        #endregion

        #region DllImports

        // The high-resolution counter and its frequency, read through Stopwatch (the same counter
        // kernel32 gives on Windows) so that they also work where kernel32 is absent.
        static short QueryPerformanceCounter(ref long x) { x = System.Diagnostics.Stopwatch.GetTimestamp(); return 1; }

        /// <summary>
        /// Both shims always return 1 and hand the value back through ref. Stopwatch.Frequency is
        /// fixed for the life of the process, so reading it once in the constructor is enough.
        /// </summary>
        static short QueryPerformanceFrequency(ref long x) { x = System.Diagnostics.Stopwatch.Frequency; return 1; }

        #endregion

        #region ConectedF1 property

        /// <summary>
        /// Attaches the control to a system. The getter returns the base-class field cast to
        /// ivAcquisitionSystem. The setter expects an ivF1 and throws InvalidCastException for any
        /// other non-null value.
        /// </summary>
        public ivAcquisitionSystem ElectronicSystem
        {
            get
            {
                return (ivAcquisitionSystem)(m_electronic_system);
            }
            set
            {
                // Null detaches the control: the handlers added on the non-null path are removed
                // from the current system, the two child panels are cleared and the field is
                // nulled. After that, the refresh methods and button handlers return early.
                if(value == null)
                {
                    if (m_electronic_system!=null)
                    {
                        m_electronic_system.Connected -= OnElectronicSystemConnected;
                        m_electronic_system.BeforeProgram -= OnBeforeElectronicSystemProgrammed;
                        m_electronic_system.AfterProgram -= OnAfterElectronicSystemProgrammed;
                        m_electronic_system.PhysicalChannelsCreated -= OnPhysicalChannelsCreated;
                        m_electronic_system.MetachannelsCreated -= OnMetachannelsCreated;
                        m_electronic_system.ActivePhysicalChannelPropertiesChanged -= OnActivePhysicalChannelPropertiesChanged;
                        m_electronic_system.SystemVersionManager.VersionInfoChanged -= OnSystemVersionManagerVersionInfoChanged;
                    }
                    if(ivF1SystemVersionPanel1 != null)
                    {
                        ivF1SystemVersionPanel1.ElectronicSystem = null;
                    }
                    if(m_f1_specific_settings_control != null)
                    {
                        m_f1_specific_settings_control.ElectronicSystem = null;
                    }
                    m_electronic_system = null;
                    return;
                }

                // The child panels get the system first, then the configuration property grid is
                // pointed at the root of the configured electronics, and only then are the
                // handlers attached.
                m_electronic_system = (ivF1)(value);

                ivF1SystemVersionPanel1.ElectronicSystem = m_electronic_system;
                m_f1_specific_settings_control.ElectronicSystem = m_electronic_system;

                //Configuration hardware
                ConfigurationBoardGrid.SelectedObject = m_electronic_system.F1Configuration.ElectronicConfiguration;

                // These seven subscriptions mirror the seven removals in the null branch. A
                // handler added here needs a matching removal there, or the old system keeps
                // calling into this control after it is detached.
                m_electronic_system.Connected += OnElectronicSystemConnected;
                m_electronic_system.BeforeProgram += OnBeforeElectronicSystemProgrammed;
                m_electronic_system.AfterProgram += OnAfterElectronicSystemProgrammed;
                m_electronic_system.PhysicalChannelsCreated += OnPhysicalChannelsCreated;
                m_electronic_system.MetachannelsCreated += OnMetachannelsCreated;
                m_electronic_system.ActivePhysicalChannelPropertiesChanged += OnActivePhysicalChannelPropertiesChanged;
                m_electronic_system.SystemVersionManager.VersionInfoChanged += OnSystemVersionManagerVersionInfoChanged;
                // Fill the version tree and the three data views at once, rather than waiting for
                // the first VersionInfoChanged, AfterProgram or Connected event.
                ivF1SystemVersionPanel1.UpdateVersionTree(m_electronic_system.SystemVersionManager);

                this.RefreshBoards();
                this.RefreshDigitalInputs();
                this.RefreshDigitalOutputs();
            }
        }
                
        /// <summary>
        /// Rebuilds both board trees only for Frequency, NominalAperture, AmplitudeInPoints,
        /// AscanPoints, PreFilter, AperturesNumber and SamplingFrequency changes. Every other
        /// change kind, including any that reaches default, is ignored.
        /// </summary>
        private void OnActivePhysicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs eventargs)
        {
            switch (eventargs.Changed)
            {
                case(ivPhysicalChannel.Changes.Active):
                    break;
                case(ivPhysicalChannel.Changes.PulseWidth):
                    break;
                case(ivPhysicalChannel.Changes.Delay):
                    break;
                case(ivPhysicalChannel.Changes.Frequency):
                    this.RefreshBoards();
                    break;
                case(ivPhysicalChannel.Changes.Diameter):
                    break;
                case(ivPhysicalChannel.Changes.NominalAperture):
                    this.RefreshBoards();
                    break;
                case(ivPhysicalChannel.Changes.AmplitudeInPoints):
                    this.RefreshBoards();
                    break;
                case(ivPhysicalChannel.Changes.AscanPoints):
                    this.RefreshBoards();
                    break;
                case(ivPhysicalChannel.Changes.PreFilter):
                    this.RefreshBoards();
                    break; 
                case(ivPhysicalChannel.Changes.PostFilter):
                    break;
                case(ivPhysicalChannel.Changes.Angle):
                    break;
                case(ivPhysicalChannel.Changes.Attenuation):
                    break;
                case(ivPhysicalChannel.Changes.DistanceToTheoricSource):
                    break;
                case(ivPhysicalChannel.Changes.AperturesNumber):
                    this.RefreshBoards();
                    break;
                case(ivPhysicalChannel.Changes.RefraxionAperture):
                    break;
                case(ivPhysicalChannel.Changes.VelocityCalibration):
                    break;
                case(ivPhysicalChannel.Changes.VelocityLong1):
                    break;
                case(ivPhysicalChannel.Changes.VelocityTrans1):
                    break;
                case(ivPhysicalChannel.Changes.SamplingFrequency):
                    this.RefreshBoards();
                    break;
                case(ivPhysicalChannel.Changes.UseRefraxionAperture):
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Redraws the version tree from the manager passed with the event; the null check skips
        /// the redraw when the version panel field is not set.
        /// </summary>
        private void OnSystemVersionManagerVersionInfoChanged(ivF1SystemVersionManager manager)
        {
            if(ivF1SystemVersionPanel1 != null)
            {
                ivF1SystemVersionPanel1.UpdateVersionTree(manager);
            }
        }

        /// <summary>
        /// A metachannel change alters the set of channels, so the statistics rows are rebuilt.
        /// Physical channel creation alone triggers nothing here.
        /// </summary>
        private void OnMetachannelsCreated(object sender, EventArgs e)
        {
            FillChannelsStatistics();
        }

        private void OnPhysicalChannelsCreated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// BeginInvoke queues the base-class Connected delegate (set to OnConnected in the
        /// constructor) onto the control's UI thread and returns without waiting. BeginInvoke needs
        /// a window handle, hence the IsHandleCreated check. When no handle exists yet, the
        /// CreateHandle override performs the same refresh once the handle is made.
        /// </summary>
        void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(Connected);
            }
        }

        /// <summary>
        /// Rebuilds two trees: BoardTreeView from the discovered configuration and
        /// ConfigurationTreeView from the configured one. The discovered tree is cleared before the
        /// null check, so with no system it ends up empty while the configured tree keeps its old
        /// nodes. Selecting node 0 fires AfterSelect, which points the matching property grid at
        /// the root module; the last step then sets the configuration grid to that root explicitly.
        /// </summary>
        void RefreshBoards()
        {
            this.BoardTreeView.Nodes.Clear();
            if (m_electronic_system == null)
            {
                return;
            }

            AddModule(m_electronic_system.DiscoverF1Configuration.ElectronicConfiguration, this.BoardTreeView.Nodes);
            if(this.BoardTreeView.Nodes.Count > 0)
            {
                this.BoardTreeView.SelectedNode = this.BoardTreeView.Nodes[0];
            }

            this.ConfigurationTreeView.Nodes.Clear();
            AddModule(m_electronic_system.F1Configuration.ElectronicConfiguration, this.ConfigurationTreeView.Nodes);
            if (this.ConfigurationTreeView.Nodes.Count > 0)
            {
                this.ConfigurationTreeView.SelectedNode = this.ConfigurationTreeView.Nodes[0];
            }

            ConfigurationBoardGrid.SelectedObject = m_electronic_system.F1Configuration.ElectronicConfiguration;
        }

        /// <summary>
        /// Adds one node per module, depth first. The node text comes from the module type, and the
        /// Tag holds the module so the AfterSelect handlers can show it in a property grid.
        /// Children come from GetModule(0) through GetModule(ModulesNumber-1). For example, an FSC
        /// with two child boards gives one FSC node with two child nodes. A module type missing
        /// from the switch gets a node with empty text, but that node and its children are still
        /// added.
        /// </summary>
        void AddModule(ivF1Module module, TreeNodeCollection treeNodeCollection)
        {
            TreeNode node = new TreeNode();
            switch (module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_NOBOARD:
                    node.Text = "NOT CONNECTED";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    node.Text = "FSC";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    node.Text = "FPR8";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    node.Text = "FPR8A";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    node.Text = "FTT2";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    node.Text = "FPRHF1";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    node.Text = "FMI12";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FDH4:
                    node.Text = "FDH4";
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    node.Text = "FPA128M";
                    break;
                default:
                    break;
            }
            node.Tag = module;
            treeNodeCollection.Add(node);
            
            for(uint module_index = 0; module_index < module.ModulesNumber; module_index++)
            {
                this.AddModule(module.GetModule(module_index), node.Nodes);
            }
        }

		/// <summary>
		/// Pausing the statistics timer stops RefreshStatistics from running while the electronics
		/// are being programmed; OnAfterElectronicSystemProgrammed turns it back on.
		/// </summary>
		private void OnBeforeElectronicSystemProgrammed(object sender, EventArgs e)
		{
			this.StatisticsTimer.Enabled = false;
		}

		/// <summary>
		/// After programming, the trees and I/O grids are redrawn from the new state and the
		/// statistics timer restarts. This is one of the places that turns the timer on, since the
		/// designer code leaves it disabled.
		/// </summary>
		private void OnAfterElectronicSystemProgrammed(object sender, EventArgs e)
		{
			this.RefreshBoards();
			this.RefreshDigitalInputs();
			this.RefreshDigitalOutputs();
			this.StatisticsTimer.Enabled = true;
		}

		/// <summary>
		/// Fills column 2 of the given grid with one combo-box value item per acquisition project,
		/// using the project name as both display and value. CycleOnClick lets a click step through
		/// the names. Rows are cleared first, but value items are appended to the column's existing
		/// list.
		/// </summary>
		private void RefreshValueItems( C1.Win.C1TrueDBGrid.C1TrueDBGrid grid )
		{
			if(m_electronic_system == null)
				return;
			
			grid.Rows.Clear();
			grid.Columns[2].ValueItems.Translate = true;
			grid.Columns[2].ValueItems.CycleOnClick = true;
			grid.Columns[2].ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;
			C1.Win.C1TrueDBGrid.ValueItem	item;
			foreach(mutAppProject project in m_electronic_system.AcquisitionManager.AcquisitionProjects)
			{
				item = new C1.Win.C1TrueDBGrid.ValueItem();
				item.DisplayValue = project.Name;
				item.Value = project.Name;
				grid.Columns[2].ValueItems.Values.Add(item);
			}
		}
        #endregion

        #region constructors

        /// <summary>
        /// Sets the statistics sentinel and the counter frequency, then the panel metadata. It then
        /// builds the designer controls and assigns the base-class Connected and Disconnected
        /// delegates, which OnElectronicSystemConnected relies on.
        /// </summary>
        public ivF1AdvancedF1Control()
		{
			m_last_timer_counter = -1;
            m_timer_counter = 0;
            
			QueryPerformanceFrequency(ref m_performance_frequency);

            Caption = "Advanced";
            DockState = WeifenLuo.WinFormsUI.Docking.DockState.Hidden;
            GroupType = PanelGoup.Tools;

            LargeImage = Properties.Resources.Advanced;

			InitializeComponent();
			Connected = OnConnected;
			Disconnected = OnDisconnected;

			// Removing this tab hides the discovery tree, its property grid and the Get and Copy
			// buttons. The controls still exist, and RefreshBoards still fills BoardTreeView.
			this.AdvancedTabControl.TabPages.Remove(this.DiscoverTabPage);

			// The three C1 grids are used unbound: DataSource and DataMember are cleared before
			// SetDataBinding(). The refresh methods then create rows with AddRows and write cells
			// through the [row, column] indexer.
			this.ChannelsStatisticsGrid.DataSource = null;
			this.ChannelsStatisticsGrid.DataMember = null;
			this.ChannelsStatisticsGrid.SetDataBinding();
			this.DigitalInputsGrid.DataSource = null;
			this.DigitalInputsGrid.DataMember = null;
			this.DigitalInputsGrid.SetDataBinding();

			this.DigitalOutputsGrid.DataSource = null;
			this.DigitalOutputsGrid.DataMember = null;
			this.DigitalOutputsGrid.SetDataBinding();
			// Errors raised by the statistics grid go to ChannelsStatisticsGrid_Error, which marks
			// them as handled.
			this.ChannelsStatisticsGrid.Error += new C1.Win.C1TrueDBGrid.ErrorEventHandler(ChannelsStatisticsGrid_Error);
		}
		#endregion

		/// <summary>
		/// Shows the module that AddModule stored in the selected node's Tag in the discovery
		/// property grid.
		/// </summary>
		private void OnDiscoveredBoardSelect(object sender, TreeViewEventArgs e)
		{
			this.BoardPropertyGrid.SelectedObject = e.Node.Tag;
		}

		/// <summary>
		/// Routes one edit in the configuration PropertyGrid to the hardware. If the edited
		/// property's parent object is an ivProgrammableResource, the type of the board shown in
		/// the grid chooses a Program*Resource helper. For an FSC the grandparent is passed too
		/// when it is a resource, so a value nested two levels down can be programmed through its
		/// owning setting. Otherwise the edit is on the board itself, and the board reprograms
		/// itself; this happens only for FPR8, FPR8A, FTT2, FPRHF1 and FPA128M, since FSC, FMI12
		/// and FDH4 have no such branch.
		/// </summary>
		private void OnBoardValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Example: editing Gain on an ivSettingFPR8 shown under an FSC makes Parent.Value the
			// setting, so ProgramFSCResource gets the setting itself. Editing a field of a gate
			// inside that setting makes Parent.Value the gate and Parent.Parent.Value the setting,
			// which becomes the grandparent.
			if((e.ChangedItem.Parent.Value != null) && (typeof(ivProgrammableResource).IsAssignableFrom(e.ChangedItem.Parent.Value.GetType())))
			{
				ivProgrammableResource	resource = (ivProgrammableResource)(e.ChangedItem.Parent.Value);
				// The board type tests run in this order and the first match wins. A board type
				// that derives from another listed type is therefore handled by whichever test
				// comes first.
				if(typeof(ivFSC).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					ivProgrammableResource 	gran_parent = null;
					if((e.ChangedItem.Parent.Parent != null) && (e.ChangedItem.Parent.Parent.Value != null) && 
						(typeof(ivProgrammableResource).IsAssignableFrom(e.ChangedItem.Parent.Parent.Value.GetType())))
					{
						gran_parent = (ivProgrammableResource)(e.ChangedItem.Parent.Parent.Value);
					}
					this.ProgramFSCResource(resource, gran_parent, e.ChangedItem);
				}
				else if(typeof(ivFMI12).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFMI12Resource(resource);
				}
				else if(typeof(ivFPR8).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFPR8Resource(resource);
				}
				else if(typeof(ivFPR8A).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFPR8AResource(resource);
				}
				else if(typeof(ivFTT2).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFTT2Resource(resource);
				}
				else if(typeof(ivFPRHF1).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFPRHF1Resource(resource);
				}
				else if(typeof(ivFPA128M).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFPA128MResource(resource);
				}
				else if(typeof(ivFDH4).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					this.ProgramFDH4Resource(resource);
				}
			}
			else if(this.ConfigurationBoardGrid.SelectedObject != null)
			{
				// Here the edited property's parent is not a resource, so the selected board is
				// passed to its own Program overload and reprogrammed as a whole.
				if(typeof(ivFPR8).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					ivFPR8	fpr8 = (ivFPR8)(this.ConfigurationBoardGrid.SelectedObject);
					fpr8.Program(fpr8);
				}
				else if(typeof(ivFPR8A).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					ivFPR8A	fpr8a = (ivFPR8A)(this.ConfigurationBoardGrid.SelectedObject);
					fpr8a.Program(fpr8a);
				}
				else if(typeof(ivFTT2).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					ivFTT2	ftt2 = (ivFTT2)(this.ConfigurationBoardGrid.SelectedObject);
					ftt2.Program(ftt2);
				}
				else if(typeof(ivFPRHF1).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					ivFPRHF1	fpr128m = (ivFPRHF1)(this.ConfigurationBoardGrid.SelectedObject);
					fpr128m.Program(fpr128m);
				}
				else if(typeof(ivFPA128M).IsAssignableFrom(this.ConfigurationBoardGrid.SelectedObject.GetType()))
				{
					ivFPA128M	fpa128m = (ivFPA128M)(this.ConfigurationBoardGrid.SelectedObject);
					fpa128m.Program(fpa128m);
				}
			}
		}

		/// <summary>
		/// Dispatches a resource that belongs to an FSC. Setting types are tested in pairs. First
		/// comes the case where the resource itself is the setting: the helper gets null and
		/// programs by property name. Then comes the case where the grandparent is that setting:
		/// the helper gets the setting and programs the resource through it. The pairs run FPR8,
		/// FPR8A, FTT2, FPRHF1, FPA128M, so an earlier pair's grandparent test beats a later pair's
		/// own-type test. Other resource types go straight to the matching fsc.Program overload,
		/// and unmatched types do nothing.
		/// </summary>
		private void ProgramFSCResource(ivProgrammableResource programable_resource, ivProgrammableResource gran_parent, GridItem item)
		{
			ivFSC			fsc = (ivFSC)(this.ConfigurationBoardGrid.SelectedObject);
			Type			type = programable_resource.GetType();
			// gran_parent may be null, and its type is then null too; each grandparent test checks
			// for that before calling IsAssignableFrom.
			Type			gran_parent_type = (gran_parent == null)? null : (gran_parent.GetType());
			if(typeof(ivSettingFPR8).IsAssignableFrom(type))
			{
				this.ProgramSettinFPR8Resource(programable_resource, null, fsc, item);
			}
			else if((gran_parent_type != null) &&  typeof(ivSettingFPR8).IsAssignableFrom(gran_parent_type))
			{
				this.ProgramSettinFPR8Resource(programable_resource, (ivSettingFPR8)(gran_parent), fsc, item);
			}
			else if(typeof(ivSettingFPR8A).IsAssignableFrom(type))
			{
				this.ProgramSettinFPR8AResource(programable_resource, null, fsc, item);
			}
			else if((gran_parent_type != null) &&  typeof(ivSettingFPR8A).IsAssignableFrom(gran_parent_type))
			{
				this.ProgramSettinFPR8AResource(programable_resource, (ivSettingFPR8A)(gran_parent), fsc, item);
			}
			else if(typeof(ivSettingFTT2).IsAssignableFrom(type))
			{
				this.ProgramSettinFTT2Resource(programable_resource, null, fsc, item);
			}
			else if((gran_parent_type != null) &&  typeof(ivSettingFTT2).IsAssignableFrom(gran_parent_type))
			{
				this.ProgramSettinFTT2Resource(programable_resource, (ivSettingFTT2)(gran_parent), fsc, item);
			}
			else if(typeof(ivSettingFPRHF1).IsAssignableFrom(type))
			{
				this.ProgramSettinFPRHF1Resource(programable_resource, null, fsc, item);
			}
			else if((gran_parent_type != null) &&  typeof(ivSettingFPRHF1).IsAssignableFrom(gran_parent_type))
			{
				this.ProgramSettinFPRHF1Resource(programable_resource, (ivSettingFPRHF1)(gran_parent), fsc, item);
			}
			else if(typeof(ivSettingFPA128M).IsAssignableFrom(type))
			{

				this.ProgramSettinFPA128MResource(programable_resource, null, fsc, item);
			}
			else if((gran_parent_type != null) &&  typeof(ivSettingFPA128M).IsAssignableFrom(gran_parent_type))
			{

				this.ProgramSettinFPA128MResource(programable_resource, (ivSettingFPA128M)(gran_parent), fsc, item);
			}
			else if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				fsc.Program(timer);
			}
			else if(typeof(ivFSCTrigger).IsAssignableFrom(type))
			{
				ivFSCTrigger		discover = (ivFSCTrigger)(programable_resource);
				fsc.Program(discover);
			}
			else if(typeof(ivFSCSyncIn).IsAssignableFrom(type))
			{
				ivFSCSyncIn		discover = (ivFSCSyncIn)(programable_resource);
				fsc.Program(discover);
			}
			else if(typeof(ivFSCSyncOut).IsAssignableFrom(type))
			{
				ivFSCSyncOut		discover = (ivFSCSyncOut)(programable_resource);
				fsc.Program(discover);
			}
			else if(typeof(ivMachineFrameFSC).IsAssignableFrom(type))
			{
				ivMachineFrameFSC		discover = (ivMachineFrameFSC)(programable_resource);
				fsc.Program(discover);
			}
			else if(typeof(ivF1EncoderSimulation).IsAssignableFrom(type))
			{
				ivF1EncoderSimulation	encoder = (ivF1EncoderSimulation)(programable_resource);
				fsc.Program(encoder);
			}
			else if(typeof(ivF1Encoder).IsAssignableFrom(type))
			{
				ivF1Encoder	encoder = (ivF1Encoder)(programable_resource);
				fsc.Program(encoder);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				fsc.Program(discover);
			}
			else if(typeof(ivF1DigitalOutput).IsAssignableFrom(type))
			{
				ivF1DigitalOutput	discover = (ivF1DigitalOutput)(programable_resource);
				fsc.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fsc.Program(led);
			}
			else if(typeof(ivTimeSlotF1).IsAssignableFrom(type))
			{
				ivTimeSlotF1	timeslot = (ivTimeSlotF1)(programable_resource);
				fsc.Program(timeslot);
			}
		}

		/// <summary>
		/// Works in one of two modes, chosen by whether setting is null. With setting null, the
		/// resource is itself the ivSettingFPR8 that was edited: the PropertyDescriptor name picks
		/// one Program call and passes the new value as an untyped object, and a name not in the
		/// list is ignored. With setting given, the resource is a child of that setting, and its
		/// type picks the setting.Program overload. Example: editing PulseWidth on the setting
		/// calls ProgramPulseWidth(item.Value), and editing a field of an ivMuteFPR8 under it calls
		/// setting.Program(mute).
		/// </summary>
		private void ProgramSettinFPR8Resource(ivProgrammableResource programable_resource, ivSettingFPR8 setting, ivFSC fsc, GridItem item)
		{
			Type			type = programable_resource.GetType();
			if(setting == null)
			{
				// These string comparisons must match the setting's property names exactly,
				// including case; an edit to a property whose name is not listed programs nothing.
				if(item.PropertyDescriptor.Name == "Gain")
				{
					((ivSettingFPR8)(programable_resource)).ProgramGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "DigitalGain")
				{
					((ivSettingFPR8)(programable_resource)).ProgramDigitalGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "RX")
				{
					((ivSettingFPR8)(programable_resource)).ProgramRX(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TX")
				{
					((ivSettingFPR8)(programable_resource)).ProgramTX(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TXOn")
				{
					((ivSettingFPR8)(programable_resource)).ProgramTXOn(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalMode")
				{
					((ivSettingFPR8)(programable_resource)).ProgramSignalMode(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalInversion")
				{
					((ivSettingFPR8)(programable_resource)).ProgramSignalInversion(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PulseWidth")
				{
					((ivSettingFPR8)(programable_resource)).ProgramPulseWidth(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostTrigger")
				{
					((ivSettingFPR8)(programable_resource)).ProgramPostTrigger(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "FrequencyPreescaler")
				{
					((ivSettingFPR8)(programable_resource)).ProgramFrequencyPreescaler(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "ExtendedRange")
				{
					((ivSettingFPR8)(programable_resource)).ProgramExtendedRange(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostRectifiedSmoothing")
				{
					((ivSettingFPR8)(programable_resource)).ProgramPostRectifiedSmoothing(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "LogSmoothingOn")
				{
					((ivSettingFPR8)(programable_resource)).ProgramLogSmoothingOn(item.Value);
				}
			}
			else if(typeof(ivF1ACQAscan).IsAssignableFrom(type))
			{
				// ivF1ACQAscan is tested before ivRawAscan, and ivInterfaceGate before ivF1Gate.
				// If one type in a pair derives from the other, the earlier test takes the object.
				ivF1ACQAscan	ascan = (ivF1ACQAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivRawAscan).IsAssignableFrom(type))
			{
				ivRawAscan	ascan = (ivRawAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivUTFrame).IsAssignableFrom(type))
			{
				ivUTFrame	frame = (ivUTFrame)(programable_resource);
				setting.Program(frame);
			}
			else if(typeof(ivIterativeFilterFPR8).IsAssignableFrom(type))
			{
				ivIterativeFilterFPR8	filter = (ivIterativeFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivIIRFilterFPR8).IsAssignableFrom(type))
			{
				ivIIRFilterFPR8	filter = (ivIIRFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivMuteFPR8).IsAssignableFrom(type))
			{
				ivMuteFPR8	mute = (ivMuteFPR8)(programable_resource);
				setting.Program(mute);
			}
			else if(typeof(ivInterfaceGate).IsAssignableFrom(type))
			{
				ivInterfaceGate	gate = (ivInterfaceGate)(programable_resource);
				setting.Program(gate);
			}
			else if(typeof(ivF1Gate).IsAssignableFrom(type))
			{
				ivF1Gate	gate = (ivF1Gate)(programable_resource);
				setting.Program(gate);
			}
		}

		/// <summary>
		/// Uses the same two-mode scheme as the FPR8 helper, with the same property names and child
		/// types, cast to ivSettingFPR8A; the FPR8 filter, mute and gate classes are used here too.
		/// </summary>
		private void ProgramSettinFPR8AResource(ivProgrammableResource programable_resource, ivSettingFPR8A setting, ivFSC fsc, GridItem item)
		{
			Type			type = programable_resource.GetType();
			if(setting == null)
			{
				if(item.PropertyDescriptor.Name == "Gain")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "DigitalGain")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramDigitalGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "RX")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramRX(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TX")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramTX(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TXOn")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramTXOn(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalMode")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramSignalMode(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalInversion")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramSignalInversion(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PulseWidth")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramPulseWidth(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostTrigger")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramPostTrigger(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "FrequencyPreescaler")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramFrequencyPreescaler(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "ExtendedRange")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramExtendedRange(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostRectifiedSmoothing")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramPostRectifiedSmoothing(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "LogSmoothingOn")
				{
					((ivSettingFPR8A)(programable_resource)).ProgramLogSmoothingOn(item.Value);
				}
			}
			else if(typeof(ivF1ACQAscan).IsAssignableFrom(type))
			{
				ivF1ACQAscan			ascan = (ivF1ACQAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivRawAscan).IsAssignableFrom(type))
			{
				ivRawAscan			ascan = (ivRawAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivUTFrame).IsAssignableFrom(type))
			{
				ivUTFrame			frame = (ivUTFrame)(programable_resource);
				setting.Program(frame);
			}
			else if(typeof(ivIterativeFilterFPR8).IsAssignableFrom(type))
			{
				ivIterativeFilterFPR8		filter = (ivIterativeFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivIIRFilterFPR8).IsAssignableFrom(type))
			{
				ivIIRFilterFPR8		filter = (ivIIRFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivMuteFPR8).IsAssignableFrom(type))
			{
				ivMuteFPR8			mute = (ivMuteFPR8)(programable_resource);
				setting.Program(mute);
			}
			else if(typeof(ivInterfaceGate).IsAssignableFrom(type))
			{
				ivInterfaceGate		gate = (ivInterfaceGate)(programable_resource);
				setting.Program(gate);
			}
			else if(typeof(ivF1Gate).IsAssignableFrom(type))
			{
				ivF1Gate			gate = (ivF1Gate)(programable_resource);
				setting.Program(gate);
			}
		}

		/// <summary>
		/// Uses the same scheme for ivSettingFTT2, with a shorter name list (no Gain, ExtendedRange
		/// or LogSmoothingOn). Children include an FTT2-specific IIR filter type, and there is no
		/// mute branch.
		/// </summary>
		private void ProgramSettinFTT2Resource(ivProgrammableResource programable_resource, ivSettingFTT2 setting, ivFSC fsc, GridItem item)
		{
			Type			type = programable_resource.GetType();
			if(setting == null)
			{
				if(item.PropertyDescriptor.Name == "DigitalGain")
				{
					((ivSettingFTT2)(programable_resource)).ProgramDigitalGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "RX")
				{
					((ivSettingFTT2)(programable_resource)).ProgramRX(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TX")
				{
					((ivSettingFTT2)(programable_resource)).ProgramTX(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TXOn")
				{
					((ivSettingFTT2)(programable_resource)).ProgramTXOn(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalMode")
				{
					((ivSettingFTT2)(programable_resource)).ProgramSignalMode(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalInversion")
				{
					((ivSettingFTT2)(programable_resource)).ProgramSignalInversion(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PulseWidth")
				{
					((ivSettingFTT2)(programable_resource)).ProgramPulseWidth(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostTrigger")
				{
					((ivSettingFTT2)(programable_resource)).ProgramPostTrigger(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "FrequencyPreescaler")
				{
					((ivSettingFTT2)(programable_resource)).ProgramFrequencyPreescaler(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostRectifiedSmoothing")
				{
					((ivSettingFTT2)(programable_resource)).ProgramPostRectifiedSmoothing(item.Value);
				}
			}
			else if(typeof(ivF1ACQAscan).IsAssignableFrom(type))
			{
				ivF1ACQAscan			ascan = (ivF1ACQAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivRawAscan).IsAssignableFrom(type))
			{
				ivRawAscan			ascan = (ivRawAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivUTFrame).IsAssignableFrom(type))
			{
				ivUTFrame			frame = (ivUTFrame)(programable_resource);
				setting.Program(frame);
			}
			else if(typeof(ivIterativeFilterFPR8).IsAssignableFrom(type))
			{
				ivIterativeFilterFPR8		filter = (ivIterativeFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivIIRFilterFTT2).IsAssignableFrom(type))
			{
				ivIIRFilterFTT2		filter = (ivIIRFilterFTT2)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivInterfaceGate).IsAssignableFrom(type))
			{
				ivInterfaceGate		gate = (ivInterfaceGate)(programable_resource);
				setting.Program(gate);
			}
			else if(typeof(ivF1Gate).IsAssignableFrom(type))
			{
				ivF1Gate			gate = (ivF1Gate)(programable_resource);
				setting.Program(gate);
			}

		}

		/// <summary>
		/// Uses the same scheme for ivSettingFPRHF1. Only six property names are programmed by
		/// name, and the children cover A-scans, the frame, the iterative filter and gates, with no
		/// IIR filter or mute.
		/// </summary>
		private void ProgramSettinFPRHF1Resource(ivProgrammableResource programable_resource, ivSettingFPRHF1 setting, ivFSC fsc, GridItem item)
		{
			Type			type = programable_resource.GetType();
			if(setting == null)
			{
				if(item.PropertyDescriptor.Name == "Gain")
				{
					((ivSettingFPRHF1)(programable_resource)).ProgramGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "TXOn")
				{
					((ivSettingFPRHF1)(programable_resource)).ProgramTXOn(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalMode")
				{
					((ivSettingFPRHF1)(programable_resource)).ProgramSignalMode(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostTrigger")
				{
					((ivSettingFPRHF1)(programable_resource)).ProgramPostTrigger(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "FrequencyPreescaler")
				{
					((ivSettingFPRHF1)(programable_resource)).ProgramFrequencyPreescaler(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostRectifiedSmoothing")
				{
					((ivSettingFPRHF1)(programable_resource)).ProgramPostRectifiedSmoothing(item.Value);
				}
			}
			else if(typeof(ivF1ACQAscan).IsAssignableFrom(type))
			{
				ivF1ACQAscan		ascan = (ivF1ACQAscan)(programable_resource);
				setting.Program(ascan); 
			}
			else if(typeof(ivRawAscan).IsAssignableFrom(type))
			{
				ivRawAscan		ascan = (ivRawAscan)(programable_resource);
				setting.Program(ascan); 
			}
			else if(typeof(ivUTFrame).IsAssignableFrom(type))
			{
				ivUTFrame		frame = (ivUTFrame)(programable_resource);
				setting.Program(frame);
			}
			else if(typeof(ivIterativeFilterFPR8).IsAssignableFrom(type))
			{
				ivIterativeFilterFPR8		filter = (ivIterativeFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivInterfaceGate).IsAssignableFrom(type))
			{
				ivInterfaceGate		gate = (ivInterfaceGate)(programable_resource);
				setting.Program(gate);
			}
			else if(typeof(ivF1Gate).IsAssignableFrom(type))
			{
				ivF1Gate			gate = (ivF1Gate)(programable_resource);
				setting.Program(gate);
			}
		}

		/// <summary>
		/// Uses the same scheme for ivSettingFPA128M. The child types add scan and focusing objects
		/// and leave out ivF1ACQAscan and ivF1Gate. The later branches use as instead of a cast;
		/// both give the same object here, because the IsAssignableFrom test before each one has
		/// already matched.
		/// </summary>
		private void ProgramSettinFPA128MResource(ivProgrammableResource programable_resource, ivSettingFPA128M setting, ivFSC fsc, GridItem item)
		{
			Type			type = programable_resource.GetType();
			if(setting == null)
			{
				if(item.PropertyDescriptor.Name == "Gain")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "DigitalGain")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramDigitalGain(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalMode")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramSignalMode(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "SignalInversion")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramSignalInversion(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PulseWidth")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramPulseWidth(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "FrequencyPreescaler")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramFrequencyPreescaler(item.Value);
				}
				else if(item.PropertyDescriptor.Name == "PostRectifiedSmoothing")
				{
					((ivSettingFPA128M)(programable_resource)).ProgramPostRectifiedSmoothing(item.Value);
				}
			}
			else if(typeof(ivRawAscan).IsAssignableFrom(type))
			{
				ivRawAscan		ascan = (ivRawAscan)(programable_resource);
				setting.Program(ascan);
			}
			else if(typeof(ivUTFrame).IsAssignableFrom(type))
			{
				ivUTFrame		frame = (ivUTFrame)(programable_resource);
				setting.Program(frame);
			}
			else if(typeof(ivIterativeFilterFPR8).IsAssignableFrom(type))
			{
				ivIterativeFilterFPR8		filter = (ivIterativeFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivIIRFilterFPR8).IsAssignableFrom(type))
			{
				ivIIRFilterFPR8		filter = (ivIIRFilterFPR8)(programable_resource);
				setting.Program(filter);
			}
			else if(typeof(ivMuteFPR8).IsAssignableFrom(type))
			{
				ivMuteFPR8		mute = programable_resource as ivMuteFPR8;
				setting.Program(mute);
			}
			else if(typeof(ivInterfaceGate).IsAssignableFrom(type))
			{
				ivInterfaceGate		gate = programable_resource as ivInterfaceGate;
				setting.Program(gate);
			}
			else if(typeof(ivScanFPA128M).IsAssignableFrom(type))
			{
				ivScanFPA128M		scan = programable_resource as ivScanFPA128M;
				setting.Program(scan);
			}
			else if(typeof(ivFocusingFPA128M).IsAssignableFrom(type))
			{
				ivFocusingFPA128M		focusing = programable_resource as ivFocusingFPA128M;
				setting.Program(focusing);
			}
		}

		/// <summary>
		/// Handles resources under an FMI12: timer, machine frame, encoder simulation (tested
		/// before the plain encoder), digital input and LED. Any other type is ignored, and there
		/// is no branch for the board itself.
		/// </summary>
		private void ProgramFMI12Resource(ivProgrammableResource programable_resource)
		{
			ivFMI12			fmi12 = (ivFMI12)(this.ConfigurationBoardGrid.SelectedObject);
			Type			type = programable_resource.GetType();
			if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				fmi12.Program(timer);
			}
			else if(typeof(ivMachineFrameFMI12).IsAssignableFrom(type))
			{
				ivMachineFrameFMI12		discover = (ivMachineFrameFMI12)(programable_resource);
				fmi12.Program(discover);
			}
			else if(typeof(ivF1EncoderSimulation).IsAssignableFrom(type))
			{
				ivF1EncoderSimulation	encoder = (ivF1EncoderSimulation)(programable_resource);
				fmi12.Program(encoder);
			}
			else if(typeof(ivF1Encoder).IsAssignableFrom(type))
			{
				ivF1Encoder	encoder = (ivF1Encoder)(programable_resource);
				fmi12.Program(encoder);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				fmi12.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fmi12.Program(led);
			}
		}

		/// <summary>
		/// When the edited object is an ivFPR8, the selected board is programmed as a whole with
		/// itself. Otherwise the resource type picks a timer, digital input, gate alarm or LED
		/// overload on that board, and any other type does nothing.
		/// </summary>
		private void ProgramFPR8Resource(ivProgrammableResource programable_resource)
		{
			ivFPR8			fpr8 = (ivFPR8)(this.ConfigurationBoardGrid.SelectedObject);
			Type			type = programable_resource.GetType();
			if(typeof(ivFPR8).IsAssignableFrom(type))
			{
				fpr8.Program((ivFPR8)(fpr8));
			}
			else if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				fpr8.Program(timer);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				fpr8.Program(discover);
			}
			else if(typeof(ivGateAlarm).IsAssignableFrom(type))
			{
				ivGateAlarm	discover = (ivGateAlarm)(programable_resource);
				fpr8.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fpr8.Program(led);
			}
		}

		/// <summary>
		/// Follows the same pattern as the FPR8 helper, for an ivFPR8A board.
		/// </summary>
		private void ProgramFPR8AResource(ivProgrammableResource programable_resource)
		{
			ivFPR8A			fpr8a = (ivFPR8A)(this.ConfigurationBoardGrid.SelectedObject);
			Type			type = programable_resource.GetType();
			if(typeof(ivFPR8A).IsAssignableFrom(type))
			{
				fpr8a.Program((ivFPR8A)(fpr8a));
			}
			else if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				fpr8a.Program(timer);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				fpr8a.Program(discover);
			}
			else if(typeof(ivGateAlarm).IsAssignableFrom(type))
			{
				ivGateAlarm	discover = (ivGateAlarm)(programable_resource);
				fpr8a.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fpr8a.Program(led);
			}
		}

		/// <summary>
		/// Follows the same pattern as the FPR8 helper, for an ivFTT2 board.
		/// </summary>
		private void ProgramFTT2Resource(ivProgrammableResource programable_resource)
		{
			ivFTT2		ftt2 = (ivFTT2)(this.ConfigurationBoardGrid.SelectedObject);
			Type		type = programable_resource.GetType();
			if(typeof(ivFTT2).IsAssignableFrom(type))
			{
				ftt2.Program((ivFTT2)(ftt2));
			}
			else if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				ftt2.Program(timer);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				ftt2.Program(discover);
			}
			else if(typeof(ivGateAlarm).IsAssignableFrom(type))
			{
				ivGateAlarm	discover = (ivGateAlarm)(programable_resource);
				ftt2.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				ftt2.Program(led);
			}
		}

		/// <summary>
		/// Follows the FPR8 pattern, with an extra first test for ivFPA128MPhysicalChannel so that
		/// a physical channel is programmed on its own before the test for the board itself.
		/// </summary>
		private void ProgramFPA128MResource(ivProgrammableResource programable_resource)
		{
			ivFPA128M			fpa128m = (ivFPA128M)(this.ConfigurationBoardGrid.SelectedObject);
			Type			type = programable_resource.GetType();
			if(typeof(ivFPA128MPhysicalChannel).IsAssignableFrom(type))
			{
				ivFPA128MPhysicalChannel		physical_channel = (ivFPA128MPhysicalChannel)(programable_resource);
				fpa128m.Program(physical_channel);
			}
			else if(typeof(ivFPA128M).IsAssignableFrom(type))
			{
				fpa128m.Program((ivFPA128M)(fpa128m));
			}
			else if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer			timer = (ivTimer)(programable_resource);
				fpa128m.Program(timer);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				fpa128m.Program(discover);
			}
			else if(typeof(ivGateAlarm).IsAssignableFrom(type))
			{
				ivGateAlarm	discover = (ivGateAlarm)(programable_resource);
				fpa128m.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fpa128m.Program(led);
			}
		}

		/// <summary>
		/// Follows the same pattern as the FPR8 helper, for an ivFPRHF1 board.
		/// </summary>
		private void ProgramFPRHF1Resource(ivProgrammableResource programable_resource)
		{
			ivFPRHF1	fpr128m = (ivFPRHF1)(this.ConfigurationBoardGrid.SelectedObject);
			Type		type = programable_resource.GetType();
			if(typeof(ivFPRHF1).IsAssignableFrom(type))
			{
				fpr128m.Program((ivFPRHF1)(fpr128m));
			}
			else if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				fpr128m.Program(timer);
			}
			else if(typeof(ivF1DigitalInput).IsAssignableFrom(type))
			{
				ivF1DigitalInput	discover = (ivF1DigitalInput)(programable_resource);
				fpr128m.Program(discover);
			}
			else if(typeof(ivGateAlarm).IsAssignableFrom(type))
			{
				ivGateAlarm	discover = (ivGateAlarm)(programable_resource);
				fpr128m.Program(discover);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fpr128m.Program(led);
			}
		}

		/// <summary>
		/// An FDH4 board accepts only timer and LED edits here; every other resource type is
		/// ignored.
		/// </summary>
		private void ProgramFDH4Resource(ivProgrammableResource programable_resource)
		{
			ivFDH4			fdh4 = (ivFDH4)(this.ConfigurationBoardGrid.SelectedObject);
			Type			type = programable_resource.GetType();
			if(typeof(ivTimer).IsAssignableFrom(type))
			{
				ivTimer		timer = (ivTimer)(programable_resource);
				fdh4.Program(timer);
			}
			else if(typeof(ivLed).IsAssignableFrom(type))
			{
				ivLed	led = (ivLed)(programable_resource);
				fdh4.Program(led);
			}
		}

		/// <summary>
		/// Asks the system to copy the discovered configuration into the configured one. This
		/// handler does not redraw the trees itself.
		/// </summary>
		private void OnCopyDiscoveredToConfiguration(object sender, EventArgs e)
		{
			if (m_electronic_system == null)
			{
				return;
			}
			m_electronic_system.CopyDiscoveredToConfiguration();
		}


		/// <summary>
		/// Shows the selected configured module in ConfigurationBoardGrid. Its type then decides
		/// how OnBoardValueChanged dispatches later edits.
		/// </summary>
		private void OnConfigurationBoardSelect(object sender, TreeViewEventArgs e)
		{
			ConfigurationBoardGrid.SelectedObject = e.Node.Tag;
		}

		/// <summary>
		/// Re-reads the hardware. DisablePrf and EnablePrf on the configured electronics bracket
		/// RefreshModules, and then only the discovered tree is rebuilt; the configured tree is
		/// left as it is.
		/// </summary>
		private void OnGetConfiguration(object sender, EventArgs e)
		{
			if (m_electronic_system == null)
			{
				return;
			}
			m_electronic_system.F1Configuration.ElectronicConfiguration.DisablePrf();
			m_electronic_system.RefreshModules();
			m_electronic_system.F1Configuration.ElectronicConfiguration.EnablePrf();
			this.BoardTreeView.Nodes.Clear();
			AddModule(m_electronic_system.DiscoverF1Configuration.ElectronicConfiguration, this.BoardTreeView.Nodes);
		}

		/// <summary>
		/// Writes one row per entry of the system's DigitalInputs list, in list order; the edit
		/// handlers rely on that order when they index the list by grid row. Rows are recreated
		/// only when the count differs, so with an unchanged count the existing rows are kept and
		/// their cells overwritten. Columns: 0 global label, 1 board, 2 Enable, 3 one-based
		/// position in the board's own list, 4 name, 5 signalling mode, 6 filter, 7 upper and 8
		/// lower threshold.
		/// </summary>
		private void RefreshDigitalInputs()
		{
			if (m_electronic_system == null)
			{
				return;
			}

			if(m_electronic_system.DigitalInputs.Count != this.DigitalInputsGrid.RowCount)
			{
				this.DigitalInputsGrid.SuspendLayout();
				this.DigitalInputsGrid.Rows.Clear();
				this.DigitalInputsGrid.AddRows( m_electronic_system.DigitalInputs.Count );
				this.DigitalInputsGrid.ResumeLayout();
			}

			int	digital_input_index = 0;
			foreach(ivF1DigitalInputInBoard digital_input_in_board in m_electronic_system.DigitalInputs)
			{
				// Example: the third input in the list, on an FMI12 with Id 0, gets I3 and
				// WF1_MODULE_FMI12-1. ModuleType.ToString() gives the enum member name, and the Id
				// is shown one-based.
				this.DigitalInputsGrid[digital_input_index, 0] = String.Format("I{0}", digital_input_index + 1);
				this.DigitalInputsGrid[digital_input_index, 1] = String.Format("{0}-{1}", digital_input_in_board.Board.ModuleType.ToString(), digital_input_in_board.Board.Id + 1);
				this.DigitalInputsGrid[digital_input_index, 2] = digital_input_in_board.Input.Enable;
				// Column 3 is IndexOf plus one within the board's own input list, so a board's
				// first input shows 1. IndexOf returns -1 when the input is absent, which gives 0.
				// Module types without a case here, such as FDH4, leave column 3 unwritten.
				switch (digital_input_in_board.Board.ModuleType)
				{
					case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
						ivFMI12		fmi12 = (ivFMI12)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = fmi12.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
						ivFPR8		fpr8 = (ivFPR8)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = fpr8.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
						ivFPR8A		fpr8a = (ivFPR8A)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = fpr8a.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
						ivFTT2		ftt2 = (ivFTT2)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = ftt2.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
						ivFPRHF1	fpr128m = (ivFPRHF1)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = fpr128m.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
						ivFPA128M	fpa128m = (ivFPA128M)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = fpa128m.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FSC:
						ivFSC		fsc = (ivFSC)(digital_input_in_board.Board);
						this.DigitalInputsGrid[digital_input_index, 3] = fsc.DigitalInputs.IndexOf(digital_input_in_board.Input) + 1;
						break;
				}
				this.DigitalInputsGrid[digital_input_index, 4] = digital_input_in_board.Input.Name;
				this.DigitalInputsGrid[digital_input_index, 5] = digital_input_in_board.Input.SignallingMode;
				this.DigitalInputsGrid[digital_input_index, 6] = digital_input_in_board.Input.Filter;
				this.DigitalInputsGrid[digital_input_index, 7] = digital_input_in_board.Input.UpperThreshold;
				this.DigitalInputsGrid[digital_input_index, 8] = digital_input_in_board.Input.LowerThreshold;
				digital_input_index ++;
			}
			this.DigitalInputsGrid.Refresh();
		}

		/// <summary>
		/// Uses the same row scheme for outputs, labelled O1, O2 and so on. Source and level are
		/// packed into two combo codes that OnDigitalOutputsGridAfterColEdit decodes. Column 4 is 0
		/// for an internal source, or 1 or 2 for a physical channel at the first or second logical
		/// level. Column 5 is -1 for internal, 0 for active high and 1 for active low.
		/// </summary>
		private void RefreshDigitalOutputs()
		{
			if(m_electronic_system == null)
			{
				return;
			}
			if(m_electronic_system.DigitalOutputs.Count != this.DigitalOutputsGrid.RowCount)
			{
				this.DigitalOutputsGrid.SuspendLayout();
				this.DigitalOutputsGrid.Rows.Clear();
				this.DigitalOutputsGrid.AddRows( m_electronic_system.DigitalOutputs.Count );
				this.DigitalOutputsGrid.ResumeLayout();
			}
			int	digital_output_index = 0;
			foreach(ivF1DigitalOutputInBoard digital_output_in_board in m_electronic_system.DigitalOutputs)
			{
				this.DigitalOutputsGrid[digital_output_index, 0] = String.Format("O{0}", digital_output_index + 1);
				this.DigitalOutputsGrid[digital_output_index, 1] = String.Format("{0}-{1}", digital_output_in_board.Board.ModuleType.ToString(), digital_output_in_board.Board.Id + 1);
				switch (digital_output_in_board.Board.ModuleType)
				{
					case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
						ivFMI12		fmi12 = (ivFMI12)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = fmi12.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
						ivFPR8		fpr8 = (ivFPR8)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = fpr8.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
						ivFPR8A		fpr8a = (ivFPR8A)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = fpr8a.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
						ivFTT2		ftt2 = (ivFTT2)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = ftt2.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
						ivFPRHF1	fpr128m = (ivFPRHF1)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = fpr128m.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
						ivFPA128M	fpa128m = (ivFPA128M)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = fpa128m.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
					case WF1_MODULE_TYPE.WF1_MODULE_FSC:
						ivFSC		fsc = (ivFSC)(digital_output_in_board.Board);
						this.DigitalOutputsGrid[digital_output_index, 2] = fsc.DigitalOutputs.IndexOf(digital_output_in_board.Output) + 1;
						break;
				}
				this.DigitalOutputsGrid[digital_output_index, 3] = digital_output_in_board.Output.Name;
				switch(digital_output_in_board.Output.Source)
				{
					case WF1_DIGITAL_OUTPUT_SOURCE.WF1_DIGITAL_OUTPUT_SOURCE_INTERNAL:
						this.DigitalOutputsGrid[digital_output_index, 4] = 0;
						this.DigitalOutputsGrid[digital_output_index, 5] = -1;
						break;
					case WF1_DIGITAL_OUTPUT_SOURCE.WF1_DIGITAL_OUTPUT_SOURCE_PHISICAL_CHANNEL:
						switch(digital_output_in_board.Output.LogicalSignalMode)
						{
							case WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE.WF1_DIGITAL_OUTPUT_LOGICAL_MODE_FIRST_LEVEL:
								this.DigitalOutputsGrid[digital_output_index, 4] = 1;
								switch(digital_output_in_board.Output.ActiveLevel)
								{
									case WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL.WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL_HIGH:
										this.DigitalOutputsGrid[digital_output_index, 5] = 0;
										break;
									case WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL.WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL_LOW:
										this.DigitalOutputsGrid[digital_output_index, 5] = 1;
										break;
								}
								break;
							case WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE.WF1_DIGITAL_OUTPUT_LOGICAL_MODE_SECOND_LEVEL:
								this.DigitalOutputsGrid[digital_output_index, 4] = 2;
								switch(digital_output_in_board.Output.ActiveLevel)
								{
									case WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL.WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL_HIGH:
										this.DigitalOutputsGrid[digital_output_index, 5] = 0;
										break;
									case WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL.WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL_LOW:
										this.DigitalOutputsGrid[digital_output_index, 5] = 1;
										break;
								}
								break;
						}							
						break;
				}
				// Pulse delay and width are shown as the stored value times 16, divided by 1000,
				// which reverses the conversion applied on edit: a stored 625 shows as 10. Whether
				// the division truncates depends on the type of the stored property.
				this.DigitalOutputsGrid[digital_output_index, 6] = (digital_output_in_board.Output.PulseDelay*16)/1000;
				this.DigitalOutputsGrid[digital_output_index, 7] = (digital_output_in_board.Output.PulseWidth*16)/1000;
				digital_output_index ++;
			}
			this.DigitalOutputsGrid.Refresh();
		}

		/// <summary>
		/// Column 2 (Enable) cannot be edited for FPR8, FPR8A, FTT2, FPRHF1 and FPA128M inputs.
		/// NOBOARD, FMI12, FDH4 and any type not listed, such as FSC, may be toggled. No other
		/// column is cancelled here.
		/// </summary>
		private void OnDigitalInputsGridBeforeColEdit(object sender, C1.Win.C1TrueDBGrid.BeforeColEditEventArgs e)
		{
			if(m_electronic_system == null)
			{
				return;
			}

			// The grid row is used directly as the index into DigitalInputs, which works because
			// RefreshDigitalInputs writes the rows in list order.
			ivF1DigitalInputInBoard digital_input_in_board = m_electronic_system.DigitalInputs[this.DigitalInputsGrid.Row];
			switch(e.ColIndex)
			{
				case 2:
					switch(digital_input_in_board.Board.ModuleType)
					{
						case WF1_MODULE_TYPE.WF1_MODULE_NOBOARD:
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
							e.Cancel = true;
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
							e.Cancel = true;
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
							e.Cancel = true;
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
							e.Cancel = true;
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
							e.Cancel = true;
							break;
						case WF1_MODULE_TYPE.WF1_MODULE_FDH4:
							break;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Copies the edited cell back into the input object. Every branch except the name one
		/// clears DataChanged after programming, once the refresh inside has rewritten the row from
		/// the model.
		/// </summary>
		private void OnDigitalInputsGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
		{
			if(m_electronic_system == null)
			{
				return;
			}

			ivF1DigitalInputInBoard digital_input_in_board = m_electronic_system.DigitalInputs[this.DigitalInputsGrid.Row];
			switch(e.ColIndex)
			{
				case 2:
					// Enable applies to the whole board: every input whose Board is the same
					// object as the edited one gets the new flag. EnableDigitalInputs then applies
					// it to that board, and the grid is redrawn so the sibling rows show the
					// change.
					foreach(ivF1DigitalInputInBoard digital_input_in_current_board in m_electronic_system.DigitalInputs)
					{
						if(digital_input_in_current_board.Board == digital_input_in_board.Board)
						{
							digital_input_in_current_board.Input.Enable = (bool)(DigitalInputsGrid[this.DigitalInputsGrid.Row, 2]);
						}
					}
					m_electronic_system.EnableDigitalInputs(digital_input_in_board.Board, (bool)(DigitalInputsGrid[this.DigitalInputsGrid.Row, 2]));
					this.RefreshDigitalInputs();
					this.DigitalInputsGrid.DataChanged = false; 
					break;
				case 4:
					digital_input_in_board.Input.Name = (string)(this.DigitalInputsGrid[this.DigitalInputsGrid.Row, 4]);
					break;
				case 5:
					// The cell is unboxed to int and cast to the enum, so the combo values in
					// column 5 must equal the enum's numeric values.
					int digital_input_signalling_mode_int = (int)(DigitalInputsGrid[this.DigitalInputsGrid.Row, 5]);
					digital_input_in_board.Input.SignallingMode = (WF1_DIGITAL_INPUT_SIGNALLING_MODE)(digital_input_signalling_mode_int);
					this.ProgramInput(digital_input_in_board);
					this.DigitalInputsGrid.DataChanged = false; 
					break;
				case 6:
					// Unboxing with (uint) needs the cell to hold a boxed uint; any other boxed
					// numeric type throws InvalidCastException here.
					uint digital_input_filter = (uint)(DigitalInputsGrid[this.DigitalInputsGrid.Row, 6]);
					digital_input_in_board.Input.Filter = digital_input_filter;
					this.ProgramInput(digital_input_in_board);
					this.DigitalInputsGrid.DataChanged = false; 
					break;
				case 7:
					int digital_input_uppper_threshold = (int)(DigitalInputsGrid[this.DigitalInputsGrid.Row, 7]);
					digital_input_in_board.Input.UpperThreshold = digital_input_uppper_threshold;
					this.ProgramInput(digital_input_in_board);
					this.DigitalInputsGrid.DataChanged = false; 
					break;
				case 8:
					int digital_input_lower_threshold = (int)(DigitalInputsGrid[this.DigitalInputsGrid.Row, 8]);
					digital_input_in_board.Input.LowerThreshold = digital_input_lower_threshold;
					this.ProgramInput(digital_input_in_board);
					this.DigitalInputsGrid.DataChanged = false; 
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sends the input to its board's Program overload, chosen by module type, then redraws the
		/// whole inputs grid. FDH4 and NOBOARD inputs are not programmed, but the redraw still
		/// happens.
		/// </summary>
		private void ProgramInput(ivF1DigitalInputInBoard input_in_board)
		{
			switch (input_in_board.Board.ModuleType)
			{
				case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
					ivFMI12 fmi12 = (ivFMI12)(input_in_board.Board);
					fmi12.Program(input_in_board.Input);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
					ivFPR8 fpr8 = (ivFPR8)(input_in_board.Board);
					fpr8.Program(input_in_board.Input);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
					ivFPR8A fpr8a = (ivFPR8A)(input_in_board.Board);
					fpr8a.Program(input_in_board.Input);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
					ivFTT2 ftt2 = (ivFTT2)(input_in_board.Board);
					ftt2.Program(input_in_board.Input);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
					ivFPRHF1 fpr128m = (ivFPRHF1)(input_in_board.Board);
					fpr128m.Program(input_in_board.Input);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
					ivFPA128M fpa128m = (ivFPA128M)(input_in_board.Board);
					fpa128m.Program(input_in_board.Input);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FSC:
					ivFSC fsc = (ivFSC)(input_in_board.Board);
					fsc.Program(input_in_board.Input);
					break;
			}
			this.RefreshDigitalInputs();
		}

		/// <summary>
		/// Column 3 only renames the output. Columns 4 to 7 change the output and reprogram its
		/// board through ProgramOutput, which also redraws the grid.
		/// </summary>
		private void OnDigitalOutputsGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
		{
			if(m_electronic_system == null)
			{
				return;
			}

			ivF1DigitalOutputInBoard digital_output_in_board = m_electronic_system.DigitalOutputs[this.DigitalOutputsGrid.Row];
			switch(e.ColIndex)
			{
				case 3:
					digital_output_in_board.Output.Name = (string)(this.DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 3]);
					break;
				case 4:
					// Decodes the column 4 code written by RefreshDigitalOutputs: 0 is internal,
					// and 1 or 2 is a physical channel at the first or second level. Any other
					// code leaves Source unchanged but still reprograms.
					int source_int = (int)(DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 4]);
					switch(source_int)
					{
						case 0:
							digital_output_in_board.Output.Source = WF1_DIGITAL_OUTPUT_SOURCE.WF1_DIGITAL_OUTPUT_SOURCE_INTERNAL;
							break;
						case 1:
							digital_output_in_board.Output.Source = WF1_DIGITAL_OUTPUT_SOURCE.WF1_DIGITAL_OUTPUT_SOURCE_PHISICAL_CHANNEL;
							digital_output_in_board.Output.LogicalSignalMode = WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE.WF1_DIGITAL_OUTPUT_LOGICAL_MODE_FIRST_LEVEL;
							break;
						case 2:
							digital_output_in_board.Output.Source = WF1_DIGITAL_OUTPUT_SOURCE.WF1_DIGITAL_OUTPUT_SOURCE_PHISICAL_CHANNEL;
							digital_output_in_board.Output.LogicalSignalMode = WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE.WF1_DIGITAL_OUTPUT_LOGICAL_MODE_SECOND_LEVEL;
							break;
					}
					this.ProgramOutput(digital_output_in_board);
					break;
				case 5:
					// An internal source has no active level, so the cell is forced back to -1 and
					// nothing is programmed. For a physical source, -1 becomes 0 and active high,
					// and any other value is cast straight to the enum.
					int active_level_int = (int)(DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 5]);
					if(digital_output_in_board.Output.Source == WF1_DIGITAL_OUTPUT_SOURCE.WF1_DIGITAL_OUTPUT_SOURCE_INTERNAL)
					{
						if(active_level_int != -1)
						{
							this.DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 5] = -1;
						}
					}
					else
					{
						if(active_level_int == -1)
						{
							this.DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 5] = 0;
							digital_output_in_board.Output.ActiveLevel = WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL.WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL_HIGH;
						}
						else
						{
							digital_output_in_board.Output.ActiveLevel = (WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL)(active_level_int);
						}
						this.ProgramOutput(digital_output_in_board);
					}
					break;
				case 6:
					// The entered value is stored as value*1000/16 in unsigned integer arithmetic:
					// 10 becomes 625, and 1 becomes 62 because the division truncates. value_in_ms
					// is declared in this case and reused by case 7; that compiles because all
					// sections of a switch share one declaration space.
					uint value_in_ms = (uint)(DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 6]);
					digital_output_in_board.Output.PulseDelay = (value_in_ms*1000)/16;
					this.ProgramOutput(digital_output_in_board);
					break;
				case 7:
					value_in_ms = (uint)(DigitalOutputsGrid[this.DigitalOutputsGrid.Row, 7]);
					digital_output_in_board.Output.PulseWidth = (value_in_ms * 1000)/16;
					this.ProgramOutput(digital_output_in_board);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Uses the same board dispatch as ProgramInput, but for outputs; the redraw afterwards
		/// shows each value as converted back from its stored form.
		/// </summary>
		private void ProgramOutput(ivF1DigitalOutputInBoard output_in_board)
		{
			switch (output_in_board.Board.ModuleType)
			{
				case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
					ivFMI12 fmi12 = (ivFMI12)(output_in_board.Board);
					fmi12.Program(output_in_board.Output);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
					ivFPR8 fpr8 = (ivFPR8)(output_in_board.Board);
					fpr8.Program(output_in_board.Output);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
					ivFPR8A fpr8a = (ivFPR8A)(output_in_board.Board);
					fpr8a.Program(output_in_board.Output);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
					ivFTT2 ftt2 = (ivFTT2)(output_in_board.Board);
					ftt2.Program(output_in_board.Output);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
					ivFPRHF1 fpr128m = (ivFPRHF1)(output_in_board.Board);
					fpr128m.Program(output_in_board.Output);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
					ivFPA128M fpa128m = (ivFPA128M)(output_in_board.Board);
					fpa128m.Program(output_in_board.Output);
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FSC:
					ivFSC fsc = (ivFSC)(output_in_board.Board);
					fsc.Program(output_in_board.Output);
					break;
			}
			this.RefreshDigitalOutputs();
		}

		/// <summary>
		/// Runs every 500 ms while enabled. The timer is switched off during the work, so the next
		/// interval starts counting only after the refresh. The counter is sampled before the
		/// refresh and saved as the previous sample after it, so each refresh sees the gap between
		/// the starts of two ticks.
		/// </summary>
		private void OnStatisticsTimer(object sender, EventArgs e)
		{
			this.StatisticsTimer.Enabled = false;
			QueryPerformanceCounter(ref m_timer_counter);

			this.RefreshStatistics();

			m_last_timer_counter = m_timer_counter;
			this.StatisticsTimer.Enabled = true;
		}

		/// <summary>
		/// Rebuilds the statistics rows: one per channel of every project's metachannel, in the
		/// same order RefreshStatistics later walks. Column 1 holds the channel name, a space and
		/// the technique. The timer is stopped during the rebuild and switched on at the end, even
		/// if it was off before.
		/// </summary>
		private void FillChannelsStatistics()
		{
			this.StatisticsTimer.Enabled = false;
			this.ChannelsStatisticsGrid.Rows.Clear();
			foreach (mutAppProject project in m_electronic_system.AcquisitionManager.AcquisitionProjects)
			{
				ivF1MetaChannel		f1_metachannel = (ivF1MetaChannel)(project.MetaChannel);
				for(int channel_index = 0; channel_index < f1_metachannel.ChannelsCount(); channel_index ++)
				{
					ivF1Channel	f1_channel = (ivF1Channel)(f1_metachannel.Channels(channel_index));
					// The index returned by AddRows is used as the row index, and the label is
					// that index plus one, so the first row added shows 1.
					int      new_index = this.ChannelsStatisticsGrid.AddRows(1);
					this.ChannelsStatisticsGrid[new_index, 0] = new_index + 1;
					this.ChannelsStatisticsGrid[new_index, 1] = f1_channel.Name + " " + f1_channel.Technique;
				}
			}
			this.StatisticsTimer.Enabled = true;
		}

		/// <summary>
		/// Marks every statistics-grid error as handled, with Continue set.
		/// </summary>
		private void ChannelsStatisticsGrid_Error(object sender, C1.Win.C1TrueDBGrid.ErrorEventArgs e)
		{
			e.Continue = true;
			e.Handled = true;
		}

		/// <summary>
		/// Copies the counters of each channel into the row with the same running index that
		/// FillChannelsStatistics used. It returns early when there is no system or manager, when
		/// the grid has fewer rows than there are projects, or while the previous sample is still
		/// -1.
		/// </summary>
		private void RefreshStatistics()
		{
			if(m_electronic_system == null || m_electronic_system.AcquisitionManager == null)
			{
				return;
			}
			if(this.ChannelsStatisticsGrid.Rows.Count < m_electronic_system.AcquisitionManager.AcquisitionProjects.Count)
			{
				return;
			}

			double timer_diference;
			if(m_last_timer_counter == -1)
			{
				return;
			}
			
			int	row_index = 0;
			double			performance_frequency = (double)(m_performance_frequency);
			// Seconds between the two samples: with a frequency of 10,000,000 and a difference of
			// 5,000,000 ticks, this gives 0.5.
			timer_diference = ((double)((m_timer_counter - m_last_timer_counter)))/performance_frequency;

			double	total_frames_acq_flow = 0.0;
			double	total_frames_rx_acq_flow = 0.0;
			double 	current_frame_acq_flow = 0.0;
			double	current_frame_rx_acq_flow= 0.0;

			foreach(mutAppProject project in m_electronic_system.AcquisitionManager.AcquisitionProjects)
			{
				ivF1MetaChannel		f1_metachannel = (ivF1MetaChannel)(project.MetaChannel);
				for(int channel_index = 0; channel_index < f1_metachannel.ChannelsCount(); channel_index ++)
				{
					ivF1Channel	f1_channel = (ivF1Channel)(f1_metachannel.Channels(channel_index));

					// Flows are divided by 1024 twice, so 2,097,152 becomes 2.0, which the {0:F2}
					// format writes as 2.00.
					current_frame_acq_flow = ((double)(f1_channel.FramesACQFlow))/((double)(1024))/((double)(1024));
					current_frame_rx_acq_flow = ((double)(f1_channel.FramesRXACQFlow))/((double)(1024))/((double)(1024));
					// Channels beyond the last grid row are not written, but their flows still
					// count toward the footer totals.
					if(row_index < this.ChannelsStatisticsGrid.RowCount)
					{
						this.ChannelsStatisticsGrid[row_index, 2] = f1_channel.FramesACQ;
						this.ChannelsStatisticsGrid[row_index, 3] = f1_channel.LostAcqFrames;
						this.ChannelsStatisticsGrid[row_index, 4] = f1_channel.LastLostFrame;
						this.ChannelsStatisticsGrid[row_index, 5] = f1_channel.LastAcqFrame;
						this.ChannelsStatisticsGrid[row_index, 6] = ivCultureHelper.DoubleToString("{0:F2}", f1_channel.FramesACQSpeed);
						this.ChannelsStatisticsGrid[row_index, 7] = ivCultureHelper.DoubleToString("{0:F2}", current_frame_acq_flow);
						this.ChannelsStatisticsGrid[row_index, 8] = ivCultureHelper.DoubleToString("{0:F2}", current_frame_rx_acq_flow);
					}
					total_frames_acq_flow += current_frame_acq_flow;
					total_frames_rx_acq_flow += current_frame_rx_acq_flow;
					row_index ++;
				}
			}

			// Footers show the summed flows, and the {0:G2} format asks for two significant
			// digits, so a total of 12.34 shows as 12.
			this.ChannelsStatisticsGrid.Columns[7].FooterText = ivCultureHelper.DoubleToString("{0:G2} Mbytes/s", total_frames_acq_flow);
			this.ChannelsStatisticsGrid.Columns[8].FooterText = ivCultureHelper.DoubleToString("{0:G2} Mbytes/s", total_frames_rx_acq_flow);
		}

		/// <summary>
		/// Handler for the Reset Flows button: resets the data-flow counters of every channel in
		/// every project, and the grid shows the new values on the next tick.
		/// </summary>
		private void OnResetStatics(object sender, EventArgs e)
		{
			if(m_electronic_system == null)
			{
				return;
			}

			foreach(mutAppProject project in m_electronic_system.AcquisitionManager.AcquisitionProjects)
			{
				ivF1MetaChannel		f1_metachannel = (ivF1MetaChannel)(project.MetaChannel);
				for(int channel_index = 0; channel_index < f1_metachannel.ChannelsCount(); channel_index ++)
				{
					ivF1Channel	f1_channel = (ivF1Channel)(f1_metachannel.Channels(channel_index));
					f1_channel.ResetFramesDataFlows();
				}
			}
		}

		/// <summary>
		/// Handler for the Reset Losts button: resets the lost-frame counters of every channel in
		/// every project.
		/// </summary>
		private void OnResetLosts(object sender, EventArgs e)
		{
			if(m_electronic_system == null)
			{
				return;
			}

			foreach(mutAppProject project in m_electronic_system.AcquisitionManager.AcquisitionProjects)
			{
				ivF1MetaChannel		f1_metachannel = (ivF1MetaChannel)(project.MetaChannel);
				for(int channel_index = 0; channel_index < f1_metachannel.ChannelsCount(); channel_index ++)
				{
					ivF1Channel	f1_channel = (ivF1Channel)(f1_metachannel.Channels(channel_index));
					f1_channel.ResetFramesLoses();
				}
			}
		}

        /// <summary>
        /// Loading and saving setting-up data is handed to the system. The designer code creates
        /// the Open button disabled, while the Save button is enabled.
        /// </summary>
        private void OpenSettingUpButton_Click(object sender, EventArgs e)
        {
            if (m_electronic_system == null)
            {
                return;
            }
            m_electronic_system.LoadSettingsUp();
        }

        private void SaveSettingsUpButton_Click(object sender, EventArgs e)
        {
            if (m_electronic_system == null)
            {
                return;
            }
            m_electronic_system.SaveSettingsUp();
        }

        #region Events Consumers
        /// <summary>
        /// Assigned to the base-class Connected delegate in the constructor, and run on the UI
        /// thread through BeginInvoke.
        /// </summary>
        private void OnConnected(object sender, EventArgs e)
		{
			SystemConnected();
		}

		private void OnDisconnected(object sender, EventArgs e)
		{
			SystemDisconnected();
		}

		#endregion

		#region Local management helping functions
		/// <summary>
		/// Redraws the trees and I/O grids. Each refresh returns early without a system, except
		/// that RefreshBoards first empties the discovered tree.
		/// </summary>
		private void SystemConnected()
		{
			this.RefreshBoards();
			this.RefreshDigitalInputs();
			this.RefreshDigitalOutputs();
		}
				
		private void SystemDisconnected()
		{

		}

		/// <summary>
		/// Once the window exists, the views are filled. This covers a connection that
		/// OnElectronicSystemConnected could not pass on with BeginInvoke because there was no
		/// handle yet.
		/// </summary>
		protected override void CreateHandle()
		{
			base.CreateHandle();
			SystemConnected();
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Owns the designer components created with it, including StatisticsTimer, and is disposed
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl AdvancedTabControl;
		private System.Windows.Forms.TabPage ElectronicTabPage;
		/// <summary>
		/// Property grid for the selected configured module. Its PropertyValueChanged drives
		/// OnBoardValueChanged, and its SelectedObject decides how each edit is dispatched.
		/// </summary>
		private System.Windows.Forms.PropertyGrid ConfigurationBoardGrid;
		private System.Windows.Forms.TabPage DiscoverTabPage;
		private System.Windows.Forms.TreeView BoardTreeView;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.PropertyGrid BoardPropertyGrid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Panel panel2;
		private Glass.GlassButton CopyToBttn;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.TreeView ConfigurationTreeView;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.TabPage StatisticsTabPage;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid ChannelsStatisticsGrid;
		/// <summary>
		/// Has a 500 ms interval and is not enabled by the designer code;
		/// OnAfterElectronicSystemProgrammed and FillChannelsStatistics turn it on.
		/// </summary>
		private System.Windows.Forms.Timer StatisticsTimer;
		private Glass.GlassButton DiscoverBttn;
		private System.Windows.Forms.TabPage DigitalInputsTabPage;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid DigitalInputsGrid;
		private System.Windows.Forms.TabPage DigitalOutputsTabPage;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid DigitalOutputsGrid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private Glass.GlassButton ResetLostBtn;
		private Glass.GlassButton ResetFlowBtn;
		private System.Windows.Forms.TabPage TabPageSettingUp;
		private Glass.GlassButton SaveSettingsUpButton;
		private Glass.GlassButton OpenSettingUpButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TabPage tabPageVersions;
		/// <summary>
		/// Child panel that receives the system in the ElectronicSystem setter, is cleared on null,
		/// and gets its version tree redrawn on VersionInfoChanged.
		/// </summary>
		private ivF1SystemVersionPanel ivF1SystemVersionPanel1;
		private System.Windows.Forms.TabPage tabPageAdvancedSettings;
		private ivF1SpecificSettingsControl m_f1_specific_settings_control;

		/// <summary>
		/// Disposes the components container when disposing is true, then lets the base class
		/// release the control and its children.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and does all the event wiring for this control: BeforeColEdit and
		/// AfterColEdit on the inputs grid, AfterColEdit on the outputs grid, AfterSelect on both
		/// trees, PropertyValueChanged on the configuration grid, the Get, Copy, Reset, Open and
		/// Save buttons, and the timer Tick. Tabs are added in this order: digital inputs, digital
		/// outputs, Electronic, Discover (removed by the constructor), statistics, setting up,
		/// versions, advanced settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1AdvancedF1Control));
			this.AdvancedTabControl = new System.Windows.Forms.TabControl();
			this.DigitalInputsTabPage = new System.Windows.Forms.TabPage();
			this.DigitalInputsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.DigitalOutputsTabPage = new System.Windows.Forms.TabPage();
			this.DigitalOutputsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.ElectronicTabPage = new System.Windows.Forms.TabPage();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.ConfigurationTreeView = new System.Windows.Forms.TreeView();
			this.ConfigurationBoardGrid = new System.Windows.Forms.PropertyGrid();
			this.DiscoverTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.BoardTreeView = new System.Windows.Forms.TreeView();
			this.BoardPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.DiscoverBttn = new Glass.GlassButton();
			this.CopyToBttn = new Glass.GlassButton();
			this.StatisticsTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ChannelsStatisticsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ResetLostBtn = new Glass.GlassButton();
			this.ResetFlowBtn = new Glass.GlassButton();
			this.TabPageSettingUp = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.SaveSettingsUpButton = new Glass.GlassButton();
			this.OpenSettingUpButton = new Glass.GlassButton();
			this.tabPageVersions = new System.Windows.Forms.TabPage();
			this.ivF1SystemVersionPanel1 = new ivF1SystemVersionPanel();
			this.tabPageAdvancedSettings = new System.Windows.Forms.TabPage();
			this.m_f1_specific_settings_control = new ivF1SpecificSettingsControl();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.StatisticsTimer = new System.Windows.Forms.Timer(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.AdvancedTabControl.SuspendLayout();
			this.DigitalInputsTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DigitalInputsGrid)).BeginInit();
			this.DigitalOutputsTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DigitalOutputsGrid)).BeginInit();
			this.ElectronicTabPage.SuspendLayout();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.DiscoverTabPage.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.StatisticsTabPage.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ChannelsStatisticsGrid)).BeginInit();
			this.panel1.SuspendLayout();
			this.TabPageSettingUp.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tabPageVersions.SuspendLayout();
			this.tabPageAdvancedSettings.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// AdvancedTabControl
			// 
			this.AdvancedTabControl.Controls.Add(this.DigitalInputsTabPage);
			this.AdvancedTabControl.Controls.Add(this.DigitalOutputsTabPage);
			this.AdvancedTabControl.Controls.Add(this.ElectronicTabPage);
			this.AdvancedTabControl.Controls.Add(this.DiscoverTabPage);
			this.AdvancedTabControl.Controls.Add(this.StatisticsTabPage);
			this.AdvancedTabControl.Controls.Add(this.TabPageSettingUp);
			this.AdvancedTabControl.Controls.Add(this.tabPageVersions);
			this.AdvancedTabControl.Controls.Add(this.tabPageAdvancedSettings);
			this.AdvancedTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AdvancedTabControl.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AdvancedTabControl.Location = new System.Drawing.Point(0, 0);
			this.AdvancedTabControl.Name = "AdvancedTabControl";
			this.AdvancedTabControl.SelectedIndex = 0;
			this.AdvancedTabControl.Size = new System.Drawing.Size(719, 516);
			this.AdvancedTabControl.TabIndex = 0;
			// 
			// DigitalInputsTabPage
			// 
			this.DigitalInputsTabPage.Controls.Add(this.DigitalInputsGrid);
			this.DigitalInputsTabPage.Location = new System.Drawing.Point(4, 25);
			this.DigitalInputsTabPage.Name = "DigitalInputsTabPage";
			this.DigitalInputsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.DigitalInputsTabPage.Size = new System.Drawing.Size(711, 487);
			this.DigitalInputsTabPage.TabIndex = 4;
			this.DigitalInputsTabPage.Text = "Digital Inputs";
			this.DigitalInputsTabPage.UseVisualStyleBackColor = true;
			// 
			// DigitalInputsGrid
			// 
			this.DigitalInputsGrid.AllowColMove = false;
			this.DigitalInputsGrid.AllowColSelect = false;
			this.DigitalInputsGrid.AllowRowSelect = false;
			this.DigitalInputsGrid.AllowSort = false;
			this.DigitalInputsGrid.BackColor = System.Drawing.Color.Black;
			this.DigitalInputsGrid.CaptionHeight = 17;
			this.DigitalInputsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DigitalInputsGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.DigitalInputsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("DigitalInputsGrid.Images"))));
			this.DigitalInputsGrid.Location = new System.Drawing.Point(3, 3);
			this.DigitalInputsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.DigitalInputsGrid.Name = "DigitalInputsGrid";
			this.DigitalInputsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.DigitalInputsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.DigitalInputsGrid.PreviewInfo.ZoomFactor = 75D;
			this.DigitalInputsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("DigitalInputsGrid.PrintInfo.PageSettings")));
			this.DigitalInputsGrid.RowHeight = 15;
			this.DigitalInputsGrid.Size = new System.Drawing.Size(705, 481);
			this.DigitalInputsGrid.TabIndex = 0;
			this.DigitalInputsGrid.Text = "c1TrueDBGrid1";
			this.DigitalInputsGrid.VisualStyle = ((C1.Win.C1TrueDBGrid.VisualStyle)(7));
			this.DigitalInputsGrid.BeforeColEdit += new C1.Win.C1TrueDBGrid.BeforeColEditEventHandler(this.OnDigitalInputsGridBeforeColEdit);
			this.DigitalInputsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnDigitalInputsGridAfterColEdit);
			this.DigitalInputsGrid.PropBag = resources.GetString("DigitalInputsGrid.PropBag");
			// 
			// DigitalOutputsTabPage
			// 
			this.DigitalOutputsTabPage.Controls.Add(this.DigitalOutputsGrid);
			this.DigitalOutputsTabPage.Location = new System.Drawing.Point(4, 25);
			this.DigitalOutputsTabPage.Name = "DigitalOutputsTabPage";
			this.DigitalOutputsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.DigitalOutputsTabPage.Size = new System.Drawing.Size(711, 487);
			this.DigitalOutputsTabPage.TabIndex = 5;
			this.DigitalOutputsTabPage.Text = "Digital Ouputs";
			this.DigitalOutputsTabPage.UseVisualStyleBackColor = true;
			// 
			// DigitalOutputsGrid
			// 
			this.DigitalOutputsGrid.AllowColMove = false;
			this.DigitalOutputsGrid.AllowSort = false;
			this.DigitalOutputsGrid.BackColor = System.Drawing.Color.Black;
			this.DigitalOutputsGrid.CaptionHeight = 17;
			this.DigitalOutputsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DigitalOutputsGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.DigitalOutputsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("DigitalOutputsGrid.Images"))));
			this.DigitalOutputsGrid.Location = new System.Drawing.Point(3, 3);
			this.DigitalOutputsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.DigitalOutputsGrid.Name = "DigitalOutputsGrid";
			this.DigitalOutputsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.DigitalOutputsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.DigitalOutputsGrid.PreviewInfo.ZoomFactor = 75D;
			this.DigitalOutputsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("DigitalOutputsGrid.PrintInfo.PageSettings")));
			this.DigitalOutputsGrid.RowHeight = 15;
			this.DigitalOutputsGrid.Size = new System.Drawing.Size(705, 481);
			this.DigitalOutputsGrid.TabIndex = 0;
			this.DigitalOutputsGrid.Text = "c1TrueDBGrid2";
			this.DigitalOutputsGrid.VisualStyle = ((C1.Win.C1TrueDBGrid.VisualStyle)(7));
			this.DigitalOutputsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnDigitalOutputsGridAfterColEdit);
			this.DigitalOutputsGrid.PropBag = resources.GetString("DigitalOutputsGrid.PropBag");
			// 
			// ElectronicTabPage
			// 
			this.ElectronicTabPage.AutoScroll = true;
			this.ElectronicTabPage.Controls.Add(this.splitContainer3);
			this.ElectronicTabPage.Location = new System.Drawing.Point(4, 25);
			this.ElectronicTabPage.Name = "ElectronicTabPage";
			this.ElectronicTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.ElectronicTabPage.Size = new System.Drawing.Size(711, 487);
			this.ElectronicTabPage.TabIndex = 1;
			this.ElectronicTabPage.Text = "Electronic";
			this.ElectronicTabPage.ToolTipText = "Electronic programming";
			this.ElectronicTabPage.UseVisualStyleBackColor = true;
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.Location = new System.Drawing.Point(3, 3);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Panel1.Controls.Add(this.ConfigurationTreeView);
			this.splitContainer3.Panel2.Controls.Add(this.ConfigurationBoardGrid);
			this.splitContainer3.Size = new System.Drawing.Size(705, 481);
			this.splitContainer3.SplitterDistance = 150;
			this.splitContainer3.TabIndex = 1;
			// 
			// ConfigurationTreeView
			// 
			this.ConfigurationTreeView.BackColor = System.Drawing.Color.Black;
			this.ConfigurationTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ConfigurationTreeView.ForeColor = System.Drawing.Color.White;
			this.ConfigurationTreeView.LineColor = System.Drawing.Color.White;
			this.ConfigurationTreeView.Location = new System.Drawing.Point(0, 0);
			this.ConfigurationTreeView.Name = "ConfigurationTreeView";
			this.ConfigurationTreeView.Size = new System.Drawing.Size(150, 481);
			this.ConfigurationTreeView.TabIndex = 0;
			this.ConfigurationTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnConfigurationBoardSelect);
			// 
			// ConfigurationBoardGrid
			// 
			this.ConfigurationBoardGrid.BackColor = System.Drawing.Color.DimGray;
			this.ConfigurationBoardGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ConfigurationBoardGrid.HelpVisible = false;
			this.ConfigurationBoardGrid.Location = new System.Drawing.Point(0, 0);
			this.ConfigurationBoardGrid.Name = "ConfigurationBoardGrid";
			this.ConfigurationBoardGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.ConfigurationBoardGrid.Size = new System.Drawing.Size(551, 481);
			this.ConfigurationBoardGrid.TabIndex = 0;
			this.ConfigurationBoardGrid.ToolbarVisible = false;
			this.ConfigurationBoardGrid.ViewBackColor = System.Drawing.Color.Black;
			this.ConfigurationBoardGrid.ViewForeColor = System.Drawing.Color.White;
			this.ConfigurationBoardGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnBoardValueChanged);
			// 
			// DiscoverTabPage
			// 
			this.DiscoverTabPage.AutoScroll = true;
			this.DiscoverTabPage.Controls.Add(this.tableLayoutPanel2);
			this.DiscoverTabPage.Location = new System.Drawing.Point(4, 25);
			this.DiscoverTabPage.Name = "DiscoverTabPage";
			this.DiscoverTabPage.Size = new System.Drawing.Size(711, 487);
			this.DiscoverTabPage.TabIndex = 2;
			this.DiscoverTabPage.Text = "Discover";
			this.DiscoverTabPage.ToolTipText = "Electronic discover information";
			this.DiscoverTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.splitContainer2, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(711, 487);
			this.tableLayoutPanel2.TabIndex = 2;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(3, 43);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.Controls.Add(this.BoardTreeView);
			this.splitContainer2.Panel2.Controls.Add(this.BoardPropertyGrid);
			this.splitContainer2.Size = new System.Drawing.Size(705, 441);
			this.splitContainer2.SplitterDistance = 232;
			this.splitContainer2.TabIndex = 1;
			// 
			// BoardTreeView
			// 
			this.BoardTreeView.BackColor = System.Drawing.Color.Black;
			this.BoardTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BoardTreeView.ForeColor = System.Drawing.Color.White;
			this.BoardTreeView.LineColor = System.Drawing.Color.White;
			this.BoardTreeView.Location = new System.Drawing.Point(0, 0);
			this.BoardTreeView.Name = "BoardTreeView";
			this.BoardTreeView.Size = new System.Drawing.Size(232, 441);
			this.BoardTreeView.TabIndex = 0;
			this.BoardTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnDiscoveredBoardSelect);
			// 
			// BoardPropertyGrid
			// 
			this.BoardPropertyGrid.CommandsDisabledLinkColor = System.Drawing.Color.Fuchsia;
			this.BoardPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BoardPropertyGrid.HelpVisible = false;
			this.BoardPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.BoardPropertyGrid.Name = "BoardPropertyGrid";
			this.BoardPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.BoardPropertyGrid.Size = new System.Drawing.Size(469, 441);
			this.BoardPropertyGrid.TabIndex = 0;
			this.BoardPropertyGrid.ToolbarVisible = false;
			this.BoardPropertyGrid.ViewBackColor = System.Drawing.Color.Black;
			this.BoardPropertyGrid.ViewForeColor = System.Drawing.Color.White;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Black;
			this.panel2.Controls.Add(this.DiscoverBttn);
			this.panel2.Controls.Add(this.CopyToBttn);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.ForeColor = System.Drawing.Color.Yellow;
			this.panel2.Location = new System.Drawing.Point(3, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(705, 34);
			this.panel2.TabIndex = 2;
			// 
			// DiscoverBttn
			// 
			this.DiscoverBttn.BackColor = System.Drawing.Color.Firebrick;
			this.DiscoverBttn.Location = new System.Drawing.Point(140, 5);
			this.DiscoverBttn.Name = "DiscoverBttn";
			this.DiscoverBttn.Size = new System.Drawing.Size(75, 23);
			this.DiscoverBttn.TabIndex = 1;
			this.DiscoverBttn.Text = "Get";
			this.DiscoverBttn.Click += new System.EventHandler(this.OnGetConfiguration);
			// 
			// CopyToBttn
			// 
			this.CopyToBttn.BackColor = System.Drawing.Color.Transparent;
			this.CopyToBttn.ForeColor = System.Drawing.Color.Blue;
			this.CopyToBttn.Location = new System.Drawing.Point(7, 5);
			this.CopyToBttn.Name = "CopyToBttn";
			this.CopyToBttn.Size = new System.Drawing.Size(127, 23);
			this.CopyToBttn.TabIndex = 0;
			this.CopyToBttn.Text = "Copy to configuration";
			this.CopyToBttn.Click += new System.EventHandler(this.OnCopyDiscoveredToConfiguration);
			// 
			// StatisticsTabPage
			// 
			this.StatisticsTabPage.AutoScroll = true;
			this.StatisticsTabPage.Controls.Add(this.tableLayoutPanel1);
			this.StatisticsTabPage.Location = new System.Drawing.Point(4, 25);
			this.StatisticsTabPage.Name = "StatisticsTabPage";
			this.StatisticsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.StatisticsTabPage.Size = new System.Drawing.Size(711, 487);
			this.StatisticsTabPage.TabIndex = 3;
			this.StatisticsTabPage.Text = "Statistics";
			this.StatisticsTabPage.ToolTipText = "Statistics";
			this.StatisticsTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.ChannelsStatisticsGrid, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(705, 481);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// ChannelsStatisticsGrid
			// 
			this.ChannelsStatisticsGrid.AllowColMove = false;
			this.ChannelsStatisticsGrid.AllowFilter = false;
			this.ChannelsStatisticsGrid.AllowRowSelect = false;
			this.ChannelsStatisticsGrid.AllowSort = false;
			this.ChannelsStatisticsGrid.AllowUpdate = false;
			this.ChannelsStatisticsGrid.AllowUpdateOnBlur = false;
			this.ChannelsStatisticsGrid.AlternatingRows = true;
			this.ChannelsStatisticsGrid.BackColor = System.Drawing.Color.Black;
			this.ChannelsStatisticsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ChannelsStatisticsGrid.Caption = "Channels";
			this.ChannelsStatisticsGrid.CaptionHeight = 17;
			this.ChannelsStatisticsGrid.ColumnFooters = true;
			this.ChannelsStatisticsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ChannelsStatisticsGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.ChannelsStatisticsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("ChannelsStatisticsGrid.Images"))));
			this.ChannelsStatisticsGrid.Location = new System.Drawing.Point(3, 59);
			this.ChannelsStatisticsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.ChannelsStatisticsGrid.Name = "ChannelsStatisticsGrid";
			this.ChannelsStatisticsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.ChannelsStatisticsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.ChannelsStatisticsGrid.PreviewInfo.ZoomFactor = 75D;
			this.ChannelsStatisticsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("ChannelsStatisticsGrid.PrintInfo.PageSettings")));
			this.ChannelsStatisticsGrid.RecordSelectors = false;
			this.ChannelsStatisticsGrid.RowHeight = 15;
			this.ChannelsStatisticsGrid.Size = new System.Drawing.Size(699, 419);
			this.ChannelsStatisticsGrid.TabIndex = 0;
			this.ChannelsStatisticsGrid.Text = "c1TrueDBGrid1";
			this.ChannelsStatisticsGrid.VisualStyle = ((C1.Win.C1TrueDBGrid.VisualStyle)(7));
			this.ChannelsStatisticsGrid.PropBag = resources.GetString("ChannelsStatisticsGrid.PropBag");
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.ResetLostBtn);
			this.panel1.Controls.Add(this.ResetFlowBtn);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(699, 50);
			this.panel1.TabIndex = 1;
			// 
			// ResetLostBtn
			// 
			this.ResetLostBtn.Image = Properties.Resources.link2;
			this.ResetLostBtn.Location = new System.Drawing.Point(135, 3);
			this.ResetLostBtn.Name = "ResetLostBtn";
			this.ResetLostBtn.Size = new System.Drawing.Size(124, 44);
			this.ResetLostBtn.TabIndex = 1;
			this.ResetLostBtn.Text = "Reset Losts";
			this.ResetLostBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.ResetLostBtn.Click += new System.EventHandler(this.OnResetLosts);
			// 
			// ResetFlowBtn
			// 
			this.ResetFlowBtn.Image = Properties.Resources.refresh;
			this.ResetFlowBtn.Location = new System.Drawing.Point(3, 3);
			this.ResetFlowBtn.Name = "ResetFlowBtn";
			this.ResetFlowBtn.Size = new System.Drawing.Size(126, 44);
			this.ResetFlowBtn.TabIndex = 0;
			this.ResetFlowBtn.Text = "Reset Flows";
			this.ResetFlowBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.ResetFlowBtn.Click += new System.EventHandler(this.OnResetStatics);
			// 
			// TabPageSettingUp
			// 
			this.TabPageSettingUp.AutoScroll = true;
			this.TabPageSettingUp.BackColor = System.Drawing.Color.Black;
			this.TabPageSettingUp.Controls.Add(this.panel3);
			this.TabPageSettingUp.Location = new System.Drawing.Point(4, 25);
			this.TabPageSettingUp.Name = "TabPageSettingUp";
			this.TabPageSettingUp.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageSettingUp.Size = new System.Drawing.Size(711, 487);
			this.TabPageSettingUp.TabIndex = 6;
			this.TabPageSettingUp.Text = "Setting up";
			this.TabPageSettingUp.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.SaveSettingsUpButton);
			this.panel3.Controls.Add(this.OpenSettingUpButton);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(3, 3);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(705, 481);
			this.panel3.TabIndex = 4;
			// 
			// SaveSettingsUpButton
			// 
			this.SaveSettingsUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.SaveSettingsUpButton.Image = Properties.Resources.Save;
			this.SaveSettingsUpButton.Location = new System.Drawing.Point(81, 12);
			this.SaveSettingsUpButton.Name = "SaveSettingsUpButton";
			this.SaveSettingsUpButton.Size = new System.Drawing.Size(67, 58);
			this.SaveSettingsUpButton.TabIndex = 3;
			this.SaveSettingsUpButton.Text = "Save";
			this.SaveSettingsUpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.SaveSettingsUpButton.Click += new System.EventHandler(this.SaveSettingsUpButton_Click);
			// 
			// OpenSettingUpButton
			// 
			this.OpenSettingUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.OpenSettingUpButton.Enabled = false;
			this.OpenSettingUpButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenSettingUpButton.Image")));
			this.OpenSettingUpButton.Location = new System.Drawing.Point(8, 12);
			this.OpenSettingUpButton.Name = "OpenSettingUpButton";
			this.OpenSettingUpButton.Size = new System.Drawing.Size(67, 58);
			this.OpenSettingUpButton.TabIndex = 2;
			this.OpenSettingUpButton.Text = "Open";
			this.OpenSettingUpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.OpenSettingUpButton.Click += new System.EventHandler(this.OpenSettingUpButton_Click);
			// 
			// tabPageVersions
			// 
			this.tabPageVersions.Controls.Add(this.ivF1SystemVersionPanel1);
			this.tabPageVersions.Location = new System.Drawing.Point(4, 25);
			this.tabPageVersions.Name = "tabPageVersions";
			this.tabPageVersions.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageVersions.Size = new System.Drawing.Size(711, 487);
			this.tabPageVersions.TabIndex = 7;
			this.tabPageVersions.Text = "Versions";
			this.tabPageVersions.UseVisualStyleBackColor = true;
			// 
			// ivF1SystemVersionPanel1
			// 
			this.ivF1SystemVersionPanel1.AutoScroll = true;
			this.ivF1SystemVersionPanel1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ivF1SystemVersionPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ivF1SystemVersionPanel1.Location = new System.Drawing.Point(3, 3);
			this.ivF1SystemVersionPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ivF1SystemVersionPanel1.Name = "ivF1SystemVersionPanel1";
			this.ivF1SystemVersionPanel1.Size = new System.Drawing.Size(705, 481);
			this.ivF1SystemVersionPanel1.TabIndex = 0;
			// 
			// tabPageAdvancedSettings
			// 
			this.tabPageAdvancedSettings.Controls.Add(this.m_f1_specific_settings_control);
			this.tabPageAdvancedSettings.Location = new System.Drawing.Point(4, 25);
			this.tabPageAdvancedSettings.Name = "tabPageAdvancedSettings";
			this.tabPageAdvancedSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageAdvancedSettings.Size = new System.Drawing.Size(711, 487);
			this.tabPageAdvancedSettings.TabIndex = 8;
			this.tabPageAdvancedSettings.Text = "Advanced Settings";
			this.tabPageAdvancedSettings.UseVisualStyleBackColor = true;
			// 
			// m_f1_specific_settings_control
			// 
			this.m_f1_specific_settings_control.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_f1_specific_settings_control.ElectronicSystem = null;
			this.m_f1_specific_settings_control.Location = new System.Drawing.Point(3, 3);
			this.m_f1_specific_settings_control.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.m_f1_specific_settings_control.Name = "m_f1_specific_settings_control";
			this.m_f1_specific_settings_control.Size = new System.Drawing.Size(705, 481);
			this.m_f1_specific_settings_control.TabIndex = 0;
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.AdvancedTabControl);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(719, 516);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(719, 541);
			this.toolStripContainer1.TabIndex = 0;
			this.toolStripContainer1.Text = "toolStripContainer1";
			this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.Black;
			// 
			// StatisticsTimer
			// 
			this.StatisticsTimer.Interval = 500;
			this.StatisticsTimer.Tick += new System.EventHandler(this.OnStatisticsTimer);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "settings";
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.SupportMultiDottedExtensions = true;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "settings";
			this.saveFileDialog1.SupportMultiDottedExtensions = true;
			// 
			// ivF1AdvancedF1Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer1);
			this.Name = "ivF1AdvancedF1Control";
			this.Size = new System.Drawing.Size(719, 541);
			this.AdvancedTabControl.ResumeLayout(false);
			this.DigitalInputsTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DigitalInputsGrid)).EndInit();
			this.DigitalOutputsTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DigitalOutputsGrid)).EndInit();
			this.ElectronicTabPage.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			this.DiscoverTabPage.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.StatisticsTabPage.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ChannelsStatisticsGrid)).EndInit();
			this.panel1.ResumeLayout(false);
			this.TabPageSettingUp.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tabPageVersions.ResumeLayout(false);
			this.tabPageAdvancedSettings.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
