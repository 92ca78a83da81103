/*
 * Provides a docked "General" panel that gathers settings controls for several acquisition board
 * families, a channels grid, encoder and software-gate grids, and electronic equalisation channels
 * for FPA128M boards. The constructor builds every board sub-control up front, hidden and
 * fill-docked. Only the scan manager control is placed into a panel there. It also unbinds the
 * grids, fills the programming-mode list and leaves the UI disabled until the connection handlers
 * run. Equalisation channels are added to and removed from m_electronic_system.Channels. Their
 * positions are tracked in m_electronic_equalisation_rows, which must stay in step with that list
 * and with the grid rows whenever a channel is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mutKernel;
using ivKernel;
using ivF1;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1TrueDBGrid;
using WeifenLuo.WinFormsUI.Docking;
using Glass;
using ivCommands;
using ivF1.FPA128M;
using ivF1.FTT2;
using System.Drawing;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
    {

        #region Controls

        ivF1Configuration m_configuration;

        private bool m_channels_changed;
        /// <summary>
        /// True while channel edits are waiting to be programmed. The setter only recolours
        /// ApplyChannelsButton: red when edits are pending, black when not. It sends nothing to the
        /// hardware. Because it dereferences the button, it must not be set before that button
        /// exists. The constructor sets it only after InitializeComponent.
        /// </summary>
        public bool ChannelsChanged
        {
            get { return m_channels_changed; }
            set
            {
                if (value)
                {
                    ApplyChannelsButton.BackColor = Color.Red;
                    ApplyChannelsButton.ForeColor = Color.White;
                    
                }
                else 
                {
                    ApplyChannelsButton.BackColor = Color.Black;
                    ApplyChannelsButton.ForeColor = Color.White;
                   
                }
                
                m_channels_changed = value;
            }
        }

        private int m_lock_gate_grid;

        /// <summary>
        /// Label written onto every channel created by CreateElectronicEqualisationChannel.
        /// </summary>
        private const string EQUALISATION_CHANNEL_NAME = "EQ. CH";

        #region FPR

        /// <summary>
        /// One group of sub-controls per board family. Each is created in the constructor with
        /// Visible false and DockStyle.Fill.
        /// </summary>
        private ivF1FPR8Pulser m_fpr8_pulser_ctrl;
        private ivF1FPR8Receiver m_fpr8_receiver_ctrl;
        private ivF1FPR8AD m_fpr8_ad_ctrl;
        private ivF1FPR8Gates m_fpr8_gates_ctrl;
        private ivF1FPR8DAC m_fpr8_dac_ctrl;
        private ivF1FPR8RAW m_fpr8_raw_ctrl;
        private ivF1FPR8IterativeFilters m_fpr8_iterative_filters_ctrl;
        private ivF1FPR8IIRFilters m_fpr8_iir_filters_ctrl;
        #endregion

        #region FPR8A
        private ivF1FPR8APulser m_fpr8A_pulser_ctrl;
        private ivF1FPR8AReceiver m_fpr8A_receiver_ctrl;
        private ivF1FPR8AAD m_fpr8A_ad_ctrl;
        private ivF1FPR8AGates m_fpr8A_gates_ctrl;
        private ivF1FPR8ADAC m_fpr8A_dac_ctrl;
        private ivF1FPR8ARAW m_fpr8A_raw_ctrl;
        private ivF1FPR8AIterativeFilters m_fpr8A_iterative_filters_ctrl;
        private ivF1FPR8AIIRFilters m_fpr8A_iir_filters_ctrl;
        #endregion

        #region FPRFFT2
        private ivF1FTT2Pulser m_ftt2_pulser_ctrl;
        private ivF1FTT2Receiver m_ftt2_receiver_ctrl;
        private ivF1FTT2AD m_ftt2_ad_ctrl;
        private ivF1FTT2Gates m_ftt2_gates_ctrl;
        private ivF1FTT2DAC m_ftt2_dac_ctrl;
        private ivF1FTT2RAW m_ftt2_raw_ctrl;
        private ivF1FTT2IterativeFilters m_ftt2_iterative_filters_ctrl;
        private ivF1FTT2IIRFilters m_ftt2_iir_filters_ctrl;

        #endregion

        #region FPRHF1
        /// <summary>
        /// Unlike the other families, this group has no DAC or IIR filter control.
        /// </summary>
        private ivF1FPRHF1Pulser m_fprhf1_pulser_ctrl;
        private ivF1FPRHF1Receiver m_fprhf1_receiver_ctrl;
        private ivF1FPRHF1AD m_fprhf1_ad_ctrl;
        private ivF1FPRHF1Gates m_fprhf1_gates_ctrl;
        private ivF1FPRHF1RAW m_fprhf1_raw_ctrl;
        private ivF1FPRHF1IterativeFilters m_fprhf1_iterative_filters_ctrl;

        #endregion

        #region FPA128M

        private ivF1FPA128MIIRFilters m_fpa128m_iir_filters_ctrl;
        private ivF1FPA128MIterativeFilters m_fpa128m_iterative_filters_ctrl;
        private ivF1FPA128MPulser m_fpa128m_pulser_ctrl;       
        private ivF1FPA128MReceiver m_fpa128m_receiver_ctrl;
        private ivF1FPA128MAD m_fpa128m_ad_ctrl;
        private ivF1FPA128MGates m_fpa128m_gates_ctrl;
        private ivF1FPA128MDAC m_fpa128m_dac_ctrl;
        private ivF1FPA128MRAW m_fpa128m_raw_ctrl;
        /// <summary>
        /// The only board sub-control the constructor makes visible and adds to a panel
        /// (m_panel_scan_manager).
        /// </summary>
        private FPA128M.ivF1ScanManagerControl m_fpa128m_scan_manager_ctrl;
        private List<double> m_gap_list;

        /// <summary>
        /// Maps each FPA128M board to the index of its equalisation channel in
        /// m_electronic_system.Channels, which is also its grid row. Because the board is the key,
        /// a board has at most one recorded entry, and creating a second channel for it overwrites
        /// the index. Indices above a deleted row are decremented so they keep pointing at the same
        /// channels.
        /// </summary>
        private Dictionary<ivFPA128M, int> m_electronic_equalisation_rows = new Dictionary<ivFPA128M, int>();
        
        #endregion

        #endregion

        #region Controls

        #region Events

        #region Events auto-generated

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl TabSettings;
        private System.Windows.Forms.TabPage TabPageAD;
        private System.Windows.Forms.TabPage TabPageHWGates;
        private System.Windows.Forms.TabPage TabPageDAC;
        private System.Windows.Forms.TabPage TabPageChannels;
        private System.Windows.Forms.TabPage TabPageSettings;
        private System.Windows.Forms.TabControl FPRTabControl;
        private System.Windows.Forms.TabPage TabPagePulserReceiver;
        private System.Windows.Forms.TabPage TabPageRAW;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private C1TrueDBGrid ChannelsGrid;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button NewChannelStripButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox TriggerSourceComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox OneFilePerChannelBttn;
        private GlassButton ApplyChannelsButton;
        private System.Windows.Forms.Button DeleteChannelStripButton;
        private System.Windows.Forms.MaskedTextBox MaximumPRFTextBox;
        private System.Windows.Forms.Label MaximuPRFLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox ComboModeSettings;
        private System.Windows.Forms.MaskedTextBox NumbersOfChannels;
        private System.Windows.Forms.TabPage TabPageEncoders;
        private ToolStripContainer toolStripContainer1;
        private C1TrueDBGrid EncodersGrid;
        private ToolStrip toolStrip1;
        private ToolStripButton ApplyBttn;
        private System.Windows.Forms.Panel m_panel_ad;
        private System.Windows.Forms.Panel m_panel_gates;
        private System.Windows.Forms.Panel m_panel_dac;
        private System.Windows.Forms.Panel m_panel_raw;
        private SplitContainer PulserReceiverSplitContainer;
        private System.Windows.Forms.Panel m_panel_pulser;
        private System.Windows.Forms.Panel m_panel_receiver;
        private ContextMenuStrip ContextMenuChannels;
        private ToolStripMenuItem CopyChannelMenuItem;
        private ToolStripMenuItem CopyValueMenuItem;
        private System.Windows.Forms.TabPage TabPageIterativeFilters;
        private System.Windows.Forms.Panel m_panel_iterative_filters;
        private System.Windows.Forms.ToolTip ToolTip;
        private CheckBox AutoAdjustTimeSlotsCheckBox;
        private GlassButton ACQTestBttn;
        private NationalInstruments.UI.WindowsForms.NumericEdit ACQPRFTextBox;
        private NationalInstruments.UI.WindowsForms.NumericEdit CALPRFTextBox;
        private ImageList ImageListACQ;
        private ivF1SettingTimeSlotsControl ivF1SettingTimeSlotsControl;
        private GroupBox groupBox2;
        private System.Windows.Forms.TabPage TabPageIIRFilters;
        private System.Windows.Forms.Panel m_panel_iir_filters;
        private SplitContainer SplitContainer1;
        private TabPage TabPageScanManager;
        private TabPage TabPageSWGates;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid GatesSWGrid;
        private Panel m_panel_scan_manager;
        private ColorDialog SWGatesColorDialogSelector;
        private Button buttonManualMode;
        private TableLayoutPanel tableLayoutSoftwareGates;
        private SplitContainer splitContainerSoftwareGates;
        private C1TrueDBGrid GridBackWallFilteringParameters;
        private Button buttonLoadSwGates;
        private Button buttonSaveSwGates;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        private GlassButton DebugButton;
        private System.Windows.Forms.TabPage TabPageSNS;
        private System.Windows.Forms.Panel m_panel_sns;
        
        #endregion

        #endregion

        #endregion

        #region Constructor
        public ivF1GeneralControl()
        {
            // Panel identity is set before InitializeComponent. The DockState and GroupType values
            // make the panel start docked at the bottom in the main group.
            this.Caption = "General" ;
            DockState = DockState.DockBottom;
            GroupType = PanelGoup.MAIN_GROUP;

            InitializeComponent();

            // The debug button is hidden on every construction, whatever the designer set.
            DebugButton.Visible = false;

            ChannelsChanged = false;

            #region Tooltips
            this.ToolTip.SetToolTip(this.NewChannelStripButton, "Adds a Channel");
            this.ToolTip.SetToolTip(this.DeleteChannelStripButton ,"Deletes a Channel");
            this.ToolTip.SetToolTip(this.ApplyChannelsButton, "Programs Channels");
            this.ToolTip.SetToolTip(buttonLoadSwGates, Properties.Resources.ivF1GeneralControlLoadSWGatesConfigButtonTooltip);
            this.ToolTip.SetToolTip(buttonSaveSwGates, Properties.Resources.ivF1GeneralControlSaveSWGatesConfigButtonTooltip);


            #endregion

            // Every family's controls are created here even though only one board type may be in
            // use. None of them except the scan manager is added to a panel in this constructor.
            m_fprhf1_pulser_ctrl = new ivF1FPRHF1Pulser();
            m_fprhf1_receiver_ctrl = new ivF1FPRHF1Receiver();
            m_fprhf1_ad_ctrl = new ivF1FPRHF1AD();
            m_fprhf1_gates_ctrl = new ivF1FPRHF1Gates();
            m_fprhf1_raw_ctrl = new ivF1FPRHF1RAW();
            m_fprhf1_iterative_filters_ctrl = new ivF1FPRHF1IterativeFilters();

            m_fpr8_pulser_ctrl = new ivF1FPR8Pulser();
            m_fpr8_receiver_ctrl = new ivF1FPR8Receiver();
            m_fpr8_ad_ctrl = new ivF1FPR8AD();
            m_fpr8_gates_ctrl = new ivF1FPR8Gates();
            m_fpr8_dac_ctrl = new ivF1FPR8DAC();
            m_fpr8_raw_ctrl = new ivF1FPR8RAW();
            m_fpr8_iterative_filters_ctrl = new ivF1FPR8IterativeFilters();
            m_fpr8_iir_filters_ctrl = new ivF1FPR8IIRFilters();

            m_fpr8A_pulser_ctrl = new ivF1FPR8APulser();
            m_fpr8A_receiver_ctrl = new ivF1FPR8AReceiver();
            m_fpr8A_ad_ctrl = new ivF1FPR8AAD();
            m_fpr8A_gates_ctrl = new ivF1FPR8AGates();
            m_fpr8A_dac_ctrl = new ivF1FPR8ADAC();
            m_fpr8A_raw_ctrl = new ivF1FPR8ARAW();
            m_fpr8A_iterative_filters_ctrl = new ivF1FPR8AIterativeFilters();
            m_fpr8A_iir_filters_ctrl = new ivF1FPR8AIIRFilters();

            m_ftt2_pulser_ctrl = new ivF1FTT2Pulser();
            m_ftt2_receiver_ctrl = new ivF1FTT2Receiver();
            m_ftt2_ad_ctrl = new ivF1FTT2AD();
            m_ftt2_gates_ctrl = new ivF1FTT2Gates();
            m_ftt2_dac_ctrl = new ivF1FTT2DAC();
            m_ftt2_raw_ctrl = new ivF1FTT2RAW();
            m_ftt2_iterative_filters_ctrl = new ivF1FTT2IterativeFilters();
            m_ftt2_iir_filters_ctrl = new ivF1FTT2IIRFilters();

            m_fpa128m_pulser_ctrl = new ivF1FPA128MPulser();
            m_fpa128m_receiver_ctrl = new ivF1FPA128MReceiver();
            m_fpa128m_ad_ctrl = new ivF1FPA128MAD();
            
            m_fpa128m_gates_ctrl = new ivF1FPA128MGates();
            m_fpa128m_dac_ctrl = new ivF1FPA128MDAC();
            m_fpa128m_raw_ctrl = new ivF1FPA128MRAW();
            m_fpa128m_iterative_filters_ctrl = new ivF1FPA128MIterativeFilters();
            m_fpa128m_iir_filters_ctrl = new ivF1FPA128MIIRFilters();
            m_fpa128m_scan_manager_ctrl = new FPA128M.ivF1ScanManagerControl();

            m_fpr8_receiver_ctrl.Visible = false;
            m_fpr8_receiver_ctrl.Dock = DockStyle.Fill;

            m_fpr8_pulser_ctrl.Visible = false;
            m_fpr8_pulser_ctrl.Dock = DockStyle.Fill;

            m_fpr8_ad_ctrl.Visible = false;
            m_fpr8_ad_ctrl.Dock = DockStyle.Fill;

            m_fpr8_gates_ctrl.Visible = false;
            m_fpr8_gates_ctrl.Dock = DockStyle.Fill;

            m_fpr8_dac_ctrl.Visible = false;
            m_fpr8_dac_ctrl.Dock = DockStyle.Fill;

            m_fpr8_raw_ctrl.Visible = false;
            m_fpr8_raw_ctrl.Dock = DockStyle.Fill;

            m_fpr8_iterative_filters_ctrl.Visible = false;
            m_fpr8_iterative_filters_ctrl.Dock = DockStyle.Fill;

            m_fpr8_iir_filters_ctrl.Visible = false;
            m_fpr8_iir_filters_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_receiver_ctrl.Visible = false;
            m_fpr8A_receiver_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_pulser_ctrl.Visible = false;
            m_fpr8A_pulser_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_ad_ctrl.Visible = false;
            m_fpr8A_ad_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_gates_ctrl.Visible = false;
            m_fpr8A_gates_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_dac_ctrl.Visible = false;
            m_fpr8A_dac_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_raw_ctrl.Visible = false;
            m_fpr8A_raw_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_iterative_filters_ctrl.Visible = false;
            m_fpr8A_iterative_filters_ctrl.Dock = DockStyle.Fill;

            m_fpr8A_iir_filters_ctrl.Visible = false;
            m_fpr8A_iir_filters_ctrl.Dock = DockStyle.Fill;

            m_ftt2_receiver_ctrl.Visible = false;
            m_ftt2_receiver_ctrl.Dock = DockStyle.Fill;

            m_ftt2_pulser_ctrl.Visible = false;
            m_ftt2_pulser_ctrl.Dock = DockStyle.Fill;

            m_ftt2_ad_ctrl.Visible = false;
            m_ftt2_ad_ctrl.Dock = DockStyle.Fill;

            m_ftt2_gates_ctrl.Visible = false;
            m_ftt2_gates_ctrl.Dock = DockStyle.Fill;

            m_ftt2_dac_ctrl.Visible = false;
            m_ftt2_dac_ctrl.Dock = DockStyle.Fill;

            m_ftt2_raw_ctrl.Visible = false;
            m_ftt2_raw_ctrl.Dock = DockStyle.Fill;

            m_ftt2_iterative_filters_ctrl.Visible = false;
            m_ftt2_iterative_filters_ctrl.Dock = DockStyle.Fill;

            m_ftt2_iir_filters_ctrl.Visible = false;
            m_ftt2_iir_filters_ctrl.Dock = DockStyle.Fill;

            m_fprhf1_receiver_ctrl.Visible = false;
            m_fprhf1_receiver_ctrl.Dock = DockStyle.Fill;

            m_fprhf1_pulser_ctrl.Visible = false;
            m_fprhf1_pulser_ctrl.Dock = DockStyle.Fill;

            m_fprhf1_ad_ctrl.Visible = false;
            m_fprhf1_ad_ctrl.Dock = DockStyle.Fill;

            m_fprhf1_gates_ctrl.Visible = false;
            m_fprhf1_gates_ctrl.Dock = DockStyle.Fill;

            m_fprhf1_raw_ctrl.Visible = false;
            m_fprhf1_raw_ctrl.Dock = DockStyle.Fill;

            m_fprhf1_iterative_filters_ctrl.Visible = false;
            m_fprhf1_iterative_filters_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_receiver_ctrl.Visible = false;
            m_fpa128m_receiver_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_pulser_ctrl.Visible = false;
            m_fpa128m_pulser_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_ad_ctrl.Visible = false;
            m_fpa128m_ad_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_gates_ctrl.Visible = false;
            m_fpa128m_gates_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_dac_ctrl.Visible = false;
            m_fpa128m_dac_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_raw_ctrl.Visible = false;
            m_fpa128m_raw_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_iterative_filters_ctrl.Visible = false;
            m_fpa128m_iterative_filters_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_iir_filters_ctrl.Visible = false;
            m_fpa128m_iir_filters_ctrl.Dock = DockStyle.Fill;

            m_fpa128m_scan_manager_ctrl.Visible = true;
            m_fpa128m_scan_manager_ctrl.Dock = DockStyle.Fill;

            m_panel_scan_manager.Controls.Add(m_fpa128m_scan_manager_ctrl);

            // Each grid has its DataSource and DataMember cleared and then rebinds. The grids
            // therefore start empty until data is attached.
            ChannelsGrid.DataSource = null;
            ChannelsGrid.DataMember = null;
            ChannelsGrid.SetDataBinding();

            EncodersGrid.DataSource = null;
            EncodersGrid.DataMember = null;
            EncodersGrid.SetDataBinding();

            GatesSWGrid.DataSource = null;
            GatesSWGrid.DataMember = null;
            GatesSWGrid.SetDataBinding();

            GridBackWallFilteringParameters.DataSource = null;
            GridBackWallFilteringParameters.DataMember = null;
            GridBackWallFilteringParameters.SetDataBinding();
         
            // The mode list holds one entry per description returned for F1_PROGRAMMING_MODE, in
            // that order. Selecting index 0 needs at least one entry, or ComboBox throws
            // ArgumentOutOfRangeException.
            foreach (string s in ivF1Utils.GetEnumDescriptions(typeof(ivF1Configuration.F1_PROGRAMMING_MODE)))
            {
                ComboModeSettings.Items.Add(s);
            }
            ComboModeSettings.SelectedIndex = 0;  
            // Editing controls start disabled. Both Connected and Disconnected are then assigned a
            // handler.
            EnableUI(false);

            // Plain assignment replaces any handler already held by Connected or Disconnected
            // instead of adding another.
            this.Connected = new EventHandler(OnConnected);
            this.Disconnected = new EventHandler(OnDisconnected);

            // The software-gates grid is initialised last, after its binding was cleared above.
            IniGatesSWGrid();
        }
        #endregion

        public string Caption { get; set; }

        /// <summary>
        /// Icon, LargeImage and SmallImage are not set by the constructor, so they stay null unless
        /// assigned from outside.
        /// </summary>
        public Icon Icon { get; set; }

        public Image LargeImage { get; set; }

        public Image SmallImage { get; set; }

        public DockState DockState { get; set; }

        public PanelGoup GroupType { get; set; }

        /// <summary>
        /// Forwards a last-frame refresh to the FPA128M views hosted in FPRTabControl. Only the
        /// first control on each tab page is checked. Pages that are empty, or whose first control
        /// is not an ivFPA128MControl, are skipped.
        /// </summary>
        public void UpdateLastFrame()
        {
            foreach (TabPage t in FPRTabControl.TabPages)
            {
                if (t.Controls.Count > 0 && t.Controls[0] is ivFPA128MControl)
                {
                    (t.Controls[0] as ivFPA128MControl).UpdateLastFrame();
                }
            }
        }

        /// <summary>
        /// Adds a channel for electronic equalisation of one board and returns its physical
        /// channel, or null if programming fails. It first creates a scan covering
        /// firstElement..lastElement and then appends a channel through OnAddChannel. The new
        /// channel is always the last item, so every later step addresses index Count - 1. For
        /// example, with three existing channels the new one is index 3, and the dictionary stores
        /// fpa → 3.
        /// </summary>
        public ivF1PhysicalChannel CreateElectronicEqualisationChannel(ivFPA128M fpa, int firstElement, int lastElement)
        {
            // Create a new equalisation scan
            Guid scan_id = m_electronic_system.ScanManager.CreateElectronicEqualisationScan(firstElement, lastElement);

            // Create a new channel and update channel grid
            OnAddChannel(null, null);
            

            // Attribut all necessary information to the new channel
            m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].ScanId = scan_id.ToString();
            // The ScanId is kept as a string and turned back into a Guid when the channel is
            // deleted. IsEqualisationScan and the fixed label mark the row as an equalisation
            // channel.
            m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].IsEqualisationScan = true;
            m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].Label = EQUALISATION_CHANNEL_NAME;
            

            // Select the RXTX port belonging to the board
            for (int i = 0; m_electronic_system.RXTX.ContainsKey(i) ; i++)
            {
                // The loop tries RXTX keys 0, 1, 2, … and stops at the first missing key, so a
                // port after a gap is never checked. With keys 0, 1 and 3, key 3 is not reached.
                // The first port whose Board is fpa supplies both RX and TX. If none matches, RX
                // and TX keep whatever values OnAddChannel gave the new channel.
                if (m_electronic_system.RXTX[i].Board == fpa)
                {
                    m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].RX = Convert.ToUInt32(i);
                    m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].TX = Convert.ToUInt32(i);
                    break;
                }
            }

            // If programming fails, everything added above is undone: the scan, the last channel
            // and the last grid row are removed. The dictionary is untouched because it is updated
            // only after success.
            if (!OnApplyChannels())
            {
                m_electronic_system.ScanManager.DeleteScan(scan_id);
                m_electronic_system.Channels.RemoveAt(m_electronic_system.Channels.Count - 1);
                ChannelsGrid.Rows.RemoveAt(ChannelsGrid.Rows.Count - 1);
                return null;
            }
            

            // Keep track of the newly created channel
            m_electronic_equalisation_rows[fpa] = m_electronic_system.Channels.Count-1;
            // The row is recorded before activation, so a board counts as having an equalisation
            // channel once programming has succeeded.
            m_electronic_system.AcquisitionManager.ActivePhysicalChannel(m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].Channel, true);

            return m_electronic_system.Channels[m_electronic_system.Channels.Count - 1].Channel;
        }

        /// <summary>
        /// True when at least one board has a recorded equalisation channel.
        /// </summary>
        public bool ContainsEqualisationChannels()
        {
            return m_electronic_equalisation_rows.Keys.Count > 0;
        }

        public void DeleteAllEqualisationChannels()
        {
            // The keys are copied first because each deletion removes its entry from the
            // dictionary. Enumerating Keys directly while it changes would throw.
            List<ivFPA128M> fpas = new List<ivFPA128M>(m_electronic_equalisation_rows.Keys);
            fpas.ForEach(fpa => DeleteElectronicEqualisationChannel(fpa));
        }

        public void DeleteElectronicEqualisationChannel(ivFPA128M fpa)
        {
            // A board with no recorded channel is ignored, so deleting twice or deleting an
            // unknown board does nothing.
            if (!m_electronic_equalisation_rows.ContainsKey(fpa))
                return;

            // The scan id is read before DeleteChannel. After the removal, that index refers to a
            // different channel or is out of range.
            int deleted_row = m_electronic_equalisation_rows[fpa];
            string deleted_scan_id = m_electronic_system.Channels[deleted_row].ScanId;
            DeleteChannel(deleted_row);
            // Keeps the remaining indices aligned with the shortened Channels list. For example,
            // with A at 2 and B at 5, deleting row 2 moves B to 4, while rows below 2 stay
            // unchanged. The loop runs over a copy of the keys because it writes to the
            // dictionary.
            foreach (ivFPA128M key in new List<ivFPA128M>(m_electronic_equalisation_rows.Keys))
            {
                if (m_electronic_equalisation_rows[key] > deleted_row)
                    m_electronic_equalisation_rows[key]--;
            }
            // Renumbers the first grid column from 1. After deleting the second of four rows, the
            // remaining rows read 1, 2, 3.
            for (int i = 0; i < ChannelsGrid.Rows.Count; i++)
            {
                ChannelsGrid[i, 0] = i + 1;
            }
                                 
            // The channel-count box is updated to the new row count, and its colours are reset to
            // white on black.
            NumbersOfChannels.Text = String.Format("{0}",ChannelsGrid.Rows.Count);
            NumbersOfChannels.BackColor = Color.Black;
            NumbersOfChannels.ForeColor = Color.White;
            // The change is flagged and applied straight away through the event-handler overload
            // of OnApplyChannels. Its outcome is not checked here: the scan and the dictionary
            // entry are removed afterwards in any case.
            ChannelsChanged = true;
            OnApplyChannels(null, null);
            // Deletes the scan that was created for the equalisation channel of fpa.
            if (!String.IsNullOrEmpty(deleted_scan_id))
            {
                // A null or empty id skips the scan deletion. A non-empty string must be in GUID
                // format, or the Guid constructor throws FormatException.
                m_electronic_system.ScanManager.DeleteScan(new Guid(deleted_scan_id));
            }
            // The entry is removed last, after its index has been used for the deletion and for
            // shifting the other boards.
            m_electronic_equalisation_rows.Remove(fpa);
        }

        /// <summary>
        /// Enables or disables all channel, encoder, mode, trigger, PRF and software-gate editing
        /// controls together, then passes the same flag to EnableGeneralPanels. The constructor
        /// calls it with false, so nothing can be edited until something enables it.
        /// </summary>
        private void EnableUI(bool p)
        {
            
            ChannelsGrid.Enabled = p;
            EncodersGrid.Enabled = p;
            NumbersOfChannels.Enabled = p;
            NewChannelStripButton.Enabled = p;
            DeleteChannelStripButton.Enabled = p;
            ComboModeSettings.Enabled = p;
            ApplyChannelsButton.Enabled = p;
            GatesSWGrid.Enabled = p;
            TriggerSourceComboBox.Enabled = p;
            ACQPRFTextBox.Enabled = p;
            EnableGeneralPanels(p);
        }
    }
}
