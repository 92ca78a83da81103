/*
 * Dockable calibration panel for an F1 acquisition system: a channel list on top and, below it,
 * either a conventional or an array calibration view, chosen by the module type of the active
 * physical channel. Assigning ElectronicSystem passes the system to both child views and
 * subscribes to events of the system and its acquisition manager; assigning null removes those
 * subscriptions and detaches the children. Channel creation refills the list, and an
 * active-channel change switches the visible view. Property changes refresh either properties or
 * measures of the visible view. Connection, disconnection and calibration-mode events enable or
 * disable both views; connection events are first queued onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ivKernel;

namespace ivF1
{
    [ToolboxItem(false)]
    public class ivF1CalibrationControl : ivF1AcquisitionSystemControl, ivPanelControl
    {
        #region ivPanelControl Members
        /// <summary>
        /// The ivPanelControl members are plain auto-properties. The constructor sets Caption,
        /// DockState, GroupType and LargeImage; Icon and SmallImage stay null unless a caller sets
        /// them.
        /// </summary>
        public Icon Icon
        {
            get;
            set;
        }

        public Image LargeImage
        {
            get;
            set;
        }

        public Image SmallImage
        {
            get;
            set;
        }
        public PanelGoup GroupType
        {
            get ;
            set ;
        }

        public string Caption
        {
            get;
            set;
        }


        #endregion

        /// <summary>
        /// Both child views are created hidden in the constructor and docked to fill
        /// m_panel_calibration. The active-channel handler shows one of them and hides the other.
        /// </summary>
        private ivF1ConventionalChannelCalibration m_conventional_calibration;
        private ivF1ArrayChannelCalibration m_array_calibration;

        #region ivPanelControl Members


        public WeifenLuo.WinFormsUI.Docking.DockState DockState
        {
            get ;
            set ;
        }

        #endregion
        /// <summary>
        /// Read-only access to the array view for callers outside the panel.
        /// </summary>
        public ivF1ArrayChannelCalibration ArrayCalibration
        {
            get { return m_array_calibration; }
        }
        /// <summary>
        /// Hides the base class property, but stores into the inherited m_electronic_system. A
        /// non-null value is cast to ivF1, so any other system type throws InvalidCastException.
        /// The non-null branch only adds handlers, so to switch systems, set null first; that
        /// removes the handlers from the current system.
        /// </summary>
        public new ivKernel.ivAcquisitionSystem ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                // Removing freshly created delegates works because delegate removal matches on
                // target and method, not on instance.
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
                        m_electronic_system.AfterProgram-=new EventHandler(OnElectronicSystemProgrammed);
                        m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
                        m_electronic_system.PhysicalChannelsCreated -= new EventHandler(OnPhisicalChannelsCreated);
                        m_electronic_system.ActivePhysicalChannelChanged -= new EventHandler(OnActivePhisicalChannelChanged);
                        m_electronic_system.ActivePhysicalChannelPropertiesChanged -= new ivKernel.ivPhysicalChannelPropertiesChange(OnActivePhisicalChannelPropertiesChanged);
                        m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange -= new ivKernel.ivPhysicalChannelPropertiesChange(OnActivePhisicalChannelPropertiesChanged);
                        m_electronic_system.AcquisitionManager.CalibrationModeChanged-=new EventHandler(OnAcquisitionManagerCalibrationModeChanged);
                    }
                    if (m_conventional_calibration != null)
                        m_conventional_calibration.ElectronicSystem = null;

                    if (m_array_calibration != null)
                        m_array_calibration.ElectronicSystem = null;
                    m_electronic_system = null;

                    return;
                }
                // Both child views get the same system before the events are hooked, so they are
                // ready when the first notification arrives.
                m_electronic_system = (ivF1)value;

                m_conventional_calibration.ElectronicSystem = (ivF1)value;
                m_array_calibration.ElectronicSystem = (ivF1)value;

                m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
                m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
                m_electronic_system.PhysicalChannelsCreated += new EventHandler(OnPhisicalChannelsCreated);
                m_electronic_system.ActivePhysicalChannelChanged += new EventHandler(OnActivePhisicalChannelChanged);
                // The same handler is attached to the system's and the acquisition manager's
                // property-change events, so a change reported through either one is handled
                // alike.
                m_electronic_system.ActivePhysicalChannelPropertiesChanged += new ivKernel.ivPhysicalChannelPropertiesChange(OnActivePhisicalChannelPropertiesChanged);
                m_electronic_system.AcquisitionManager.PhysicalChannelPropertiesChange += new ivKernel.ivPhysicalChannelPropertiesChange(OnActivePhisicalChannelPropertiesChanged);
                m_electronic_system.AcquisitionManager.CalibrationModeChanged+=new EventHandler(OnAcquisitionManagerCalibrationModeChanged);
            }
        }

        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label label25;
        private ComboBox ChannelComboBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Panel m_panel_calibration;

		/// <summary>
		/// InitializeComponent has to run before the child views are added, because it creates
		/// m_panel_calibration.
		/// </summary>
		public ivF1CalibrationControl()
		{
			Caption = "Calibration";
			DockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            GroupType = PanelGoup.Acquisition;
            LargeImage = Properties.Resources.Calibration;

			InitializeComponent();

            m_conventional_calibration = new ivF1ConventionalChannelCalibration();
            m_conventional_calibration.Visible = false;
            m_conventional_calibration.Dock = DockStyle.Fill;
            m_panel_calibration.Controls.Add(m_conventional_calibration);
            
            m_array_calibration = new ivF1ArrayChannelCalibration();
            m_array_calibration.Visible = false;
            m_array_calibration.Dock = DockStyle.Fill;
            m_panel_calibration.Controls.Add(m_array_calibration);

            // To Avoid Connected and Disconnected fail
			Connected = new EventHandler(OnConnected);
			// Connected and Disconnected hold the delegates that the system event handlers queue
			// with BeginInvoke. WinForms supplies a sender and EventArgs.Empty when it invokes an
			// EventHandler queued without arguments.
			Disconnected = new EventHandler(OnDisconnected);			
		}
        private void OnPhisicalChannelsCreated(object sender, EventArgs e)
        {
            FillComboBox();
        }
		
		
        /// <summary>
        /// Names are added in PhysicalChannels order, so a combo index equals a channel index;
        /// OnActivePhisicalChannelChanged relies on this when it sets SelectedIndex. Each element
        /// is cast to ivF1PhysicalChannel by the foreach, and ElectronicSystem must be set.
        /// </summary>
        private void FillComboBox()
        {
            ChannelComboBox.Items.Clear();
            foreach (ivF1PhysicalChannel physical in ElectronicSystem.PhysicalChannels)
            {
                ChannelComboBox.Items.Add(physical.Name);
            }
        }
        /// <summary>
        /// Returns early for a negative index or one past the list. For example, an index of 3 with
        /// only 3 names (indices 0 to 2) is ignored, so the list must be filled before this fires.
        /// FPR8, FPR8A, FTT2 and FPRHF1 show the conventional view and FPA128M shows the array
        /// view; each then fills the shown view. FSC, FMI12 and unlisted types leave the current
        /// view as it is, without refreshing it.
        /// </summary>
        private void OnActivePhisicalChannelChanged(object sender, EventArgs e)
        {
            if (m_electronic_system.ActivePhysicalChannel < 0)
                return;
            if (ChannelComboBox.Items.Count <= m_electronic_system.ActivePhysicalChannel)
                return;
            ChannelComboBox.SelectedIndex = m_electronic_system.ActivePhysicalChannel;
            ivF1PhysicalChannel sel_physical = (ivF1PhysicalChannel) m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            switch (sel_physical.SettingRX.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    if (m_array_calibration.Visible)
                        m_array_calibration.Visible = false;
                    if (!m_conventional_calibration.Visible)
                        m_conventional_calibration.Visible = true;
                    m_conventional_calibration.FillProperties(sel_physical);
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    if (m_array_calibration.Visible)
                        m_array_calibration.Visible = false;
                    if (!m_conventional_calibration.Visible)
                        m_conventional_calibration.Visible = true;
                    m_conventional_calibration.FillProperties(sel_physical);
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    if (m_array_calibration.Visible)
                        m_array_calibration.Visible = false;
                    if (!m_conventional_calibration.Visible)
                        m_conventional_calibration.Visible = true;
                    m_conventional_calibration.FillProperties(sel_physical);
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    if (m_array_calibration.Visible)
                        m_array_calibration.Visible = false;
                    if (!m_conventional_calibration.Visible)
                        m_conventional_calibration.Visible = true;
                    m_conventional_calibration.FillProperties(sel_physical);
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    if (m_conventional_calibration.Visible)
                        m_conventional_calibration.Visible = false;
                    if (!m_array_calibration.Visible)
                        m_array_calibration.Visible = true;
                    m_array_calibration.FillProperties(sel_physical);
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    break;
            }
        }
        /// <summary>
        /// The index is checked against PhysicalChannels rather than the combo. NumChannels refills
        /// the list. Module, TX, RX, reset, analog input, data and Sizeof changes refill the
        /// properties, while amplitude, slope, counts and rate changes refresh only the measures;
        /// other changes are ignored. A ModuleType change refills the view already shown and does
        /// not switch views.
        /// </summary>
        private void OnActivePhisicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs eventargs)
        {
            if(m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;
            ivF1PhysicalChannel sel_physical = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            switch (eventargs.Changed)
            {
                case ivPhysicalChannel.Changes.NumChannels:
                    FillComboBox();
                    break;
                case ivPhysicalChannel.Changes.ModuleType:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.TX:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.RX:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.Reset:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.AnalogInput:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.RectifData:
                case ivPhysicalChannel.Changes.RawData:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.MaxAmp:
                case ivPhysicalChannel.Changes.MaxSlope:
                    FillMeasures(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.MinAmp:
                case ivPhysicalChannel.Changes.MinSlope:
                    FillMeasures(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.Counts:
                case ivPhysicalChannel.Changes.TRate:
                    FillMeasures(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.Sizeof:
                    FillProperties(sel_physical);
                    break;
                case ivPhysicalChannel.Changes.Enable:
                    break;
                case ivPhysicalChannel.Changes.ACQAscan:
                    break;
                case ivPhysicalChannel.Changes.CR:
                    break;
                case ivPhysicalChannel.Changes.TCG:
                    break;
                case ivPhysicalChannel.Changes.VideoOut:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only a visible view is refreshed. A hidden one may be stale, which is why the
        /// active-channel handler fills a view as it shows it.
        /// </summary>
        private void FillProperties(ivF1PhysicalChannel channel)
        {
            if (m_conventional_calibration.Visible)
                m_conventional_calibration.FillProperties(channel);
            if (m_array_calibration.Visible)
                m_array_calibration.FillProperties(channel);
        }

        private void FillMeasures(ivF1PhysicalChannel channel)
        {
            if(m_conventional_calibration.Visible)
                m_conventional_calibration.FillMeasures(channel);
            if (m_array_calibration.Visible)
                m_array_calibration.FillMeasures(channel);
        }
        /// <summary>
        /// BeginInvoke queues the call on the control's UI thread without waiting. Before the
        /// window handle exists it cannot be used, so the notification is dropped.
        /// </summary>
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(Disconnected);

        }

        

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(Connected);

        }

        private void OnConnected(object sender, EventArgs e)
        {
            EnableUI(true);
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            EnableUI(false);
        }
		/// <summary>
		/// Finishing a program run changes nothing in this panel.
		/// </summary>
		private void OnElectronicSystemProgrammed(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Both views get the same state, whether or not they are visible.
        /// </summary>
        private void EnableUI(bool p)
        {
            m_conventional_calibration.EnableUI(p);
            m_array_calibration.EnableUI(p);
        }

        /// <summary>
        /// Calibration mode on enables both views and off disables them. Whichever of connect,
        /// disconnect or mode change runs last decides the enabled state.
        /// </summary>
        private void OnAcquisitionManagerCalibrationModeChanged(object sender, EventArgs e)
        {
            EnableUI(m_electronic_system.AcquisitionManager.CalibrationMode);
        }
        /// <summary>
        /// TryEnter skips the update instead of waiting when another thread holds the lock on this
        /// control, so overlapping calls drop frames. Only the array view receives frames.
        /// </summary>
        public void UpdateLastFrame()
        {
            if (!System.Threading.Monitor.TryEnter(this))
                return;
            if(m_array_calibration != null)
                m_array_calibration.UpdateLastFrame();
            System.Threading.Monitor.Exit(this);
        }
        /// <summary>
        /// Child views in Controls are disposed by the base Control.Dispose. The system event
        /// subscriptions are removed only by setting ElectronicSystem to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ChannelComboBox = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.m_panel_calibration = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(181, 287);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_panel_calibration, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(181, 287);
            this.tableLayoutPanel1.TabIndex = 23;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ChannelComboBox);
            this.panel2.Controls.Add(this.label25);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(175, 58);
            this.panel2.TabIndex = 0;
            // 
            // ChannelComboBox
            // 
            this.ChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.ChannelComboBox.Enabled = false;
            this.ChannelComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ChannelComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChannelComboBox.FormattingEnabled = true;
            this.ChannelComboBox.Location = new System.Drawing.Point(7, 24);
            this.ChannelComboBox.Name = "ChannelComboBox";
            this.ChannelComboBox.Size = new System.Drawing.Size(162, 24);
            this.ChannelComboBox.TabIndex = 21;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.White;
            this.label25.Location = new System.Drawing.Point(4, 8);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(46, 13);
            this.label25.TabIndex = 22;
            this.label25.Text = "Channel";
            // 
            // m_panel_calibration
            // 
            this.m_panel_calibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel_calibration.Location = new System.Drawing.Point(3, 67);
            this.m_panel_calibration.Name = "m_panel_calibration";
            this.m_panel_calibration.Size = new System.Drawing.Size(175, 217);
            this.m_panel_calibration.TabIndex = 1;
            // 
            // ivF1CalibrationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.panel1);
            this.Name = "ivF1CalibrationControl";
            this.Size = new System.Drawing.Size(181, 287);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
