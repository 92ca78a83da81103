/*
 * Shows the live state of each acquisition module's digital inputs as rows of LEDs, with one tab
 * per module, inside a dockable panel. When the assigned system raises Connected or Disconnected,
 * the handler hands the work to the UI thread with BeginInvoke. On connect the tabs are rebuilt
 * from the configuration's module tree; on disconnect they are cleared. While connected, a 250 ms
 * WinForms timer stops itself on each tick, reads every tab's module into that tab's LED array,
 * and restarts only if m_disconnect is still 0. Each tab's Tag holds the module that the tick
 * reads back, so tab creation and polling depend on each other.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.UI.WindowsForms;
using WivF1;
using ivKernel;
using NationalInstruments.UI;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// ToolboxItem(false) keeps this control out of the designer toolbox, so it is only created
    /// from code.
    /// </summary>
    [ToolboxItem(false)]
    public class ivF1IOControl : ivF1AcquisitionSystemControl, ivPanelControl
    {
        /// <summary>
        /// Typed copy of the system's Configuration, set by the ElectronicSystem setter and read
        /// again in CreateBoardsTabs; it stays null until a system is assigned.
        /// </summary>
        ivF1Configuration m_configuration = null;
        /// <summary>
        /// Stop flag for polling. It is 0 while ticks may read boards and 1 after a disconnect or
        /// Dispose. It is written with Interlocked.Exchange and checked by OnTimer both before and
        /// after each read pass.
        /// </summary>
        int m_disconnect;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, which is why OnTimer can
        /// touch tab pages and LED arrays without marshalling.
        /// </summary>
        private Timer IOTimer;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer SplitContainer1;
        private System.Windows.Forms.TabControl BoardsTabControl;
        private NationalInstruments.UI.WindowsForms.DigitalWaveformGraph DigitalInputsWaveformGraph;

        /// <summary>
        /// Presentation values for the panel. The constructor sets Caption, DockState, GroupType
        /// and LargeImage; Icon and SmallImage keep their defaults unless set from outside.
        /// </summary>
        public System.Drawing.Icon Icon { get; set; }

        public string Caption { get; set; }

        public WeifenLuo.WinFormsUI.Docking.DockState DockState { get; set; }

        public System.Drawing.Image LargeImage { get; set; }

        public System.Drawing.Image SmallImage { get; set; }

        public PanelGoup GroupType { get; set; }

        /// <summary>
        /// Assigning null unhooks both events from the current system and forgets it. Assigning a
        /// value casts it to ivF1, so any other ivAcquisitionSystem type throws
        /// InvalidCastException; it then hooks Connected and Disconnected and caches its
        /// configuration.
        /// </summary>
        public ivAcquisitionSystem ElectronicSystem
        {
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        // Unhooking before dropping the reference stops the old system from
                        // calling back into this control after it is replaced by null.
                        m_electronic_system.Connected -= OnElectronicSystemConnected;
                        m_electronic_system.Disconnected -= OnElectronicSystemDisconnected;
                    }
                    m_electronic_system = null;
                }
                else
                {
                    m_electronic_system = (ivF1)value;
                    m_electronic_system.Connected += OnElectronicSystemConnected;
                    m_electronic_system.Disconnected += OnElectronicSystemDisconnected;
                    // Cached here so the configuration is available before the first connect;
                    // CreateBoardsTabs reads it again anyway.
                    m_configuration = (ivF1Configuration)m_electronic_system.Configuration;
                }
            }
            get
            {
                return m_electronic_system;
            }
        }

        /// <summary>
        /// Creates the timer before InitializeComponent but does not start it. Polling begins only
        /// through SystemConnected, which runs from CreateHandle or from a Connected event.
        /// </summary>
        public ivF1IOControl()
        {
            this.Caption = "IO";
            this.DockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            this.GroupType = PanelGoup.System;
            this.LargeImage = global::ivF1.Properties.Resources.IO;
            IOTimer = new Timer();
            m_disconnect = 0;

            InitializeComponent();

            // Connected and Disconnected are delegate members that the system-event handlers pass
            // to BeginInvoke. With an EventHandler and no arguments, WinForms calls it with this
            // control as sender and EventArgs.Empty.
            Connected = new EventHandler(OnConnected);
            Disconnected = new EventHandler(OnDisconnected);
        }

        /// <summary>
        /// System events may arrive on any thread. BeginInvoke queues the rebuild onto the UI
        /// thread without blocking whoever raised the event. Before the handle exists the event is
        /// dropped, and CreateHandle calls SystemConnected itself to catch up.
        /// </summary>
        void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(Connected);
            }
        }

        /// <summary>
        /// Same marshalling as the connect path: the disconnect work always runs on the UI thread,
        /// in the order the events were queued.
        /// </summary>
        void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(Disconnected);
            }
        }

        void OnConnected(object sender, EventArgs e)
        {
            SystemConnected();
        }

        /// <summary>
        /// Runs on the UI thread from OnConnected and from CreateHandle, so it may run more than
        /// once for one system. It rebuilds the tabs while layout is suspended, clears the stop
        /// flag and arms the polling timer.
        /// </summary>
        void SystemConnected()
        {
            SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.BoardsTabControl.SuspendLayout();
            // Old tabs must go first; otherwise every connect would append a second set of tabs
            // for the same modules.
            this.BoardsTabControl.TabPages.Clear();

            CreateBoardsTabs();

            this.BoardsTabControl.ResumeLayout();
            this.SplitContainer1.ResumeLayout();
            ResumeLayout();
            // The flag is cleared before the timer is enabled so that the first tick is not
            // discarded as a post-disconnect tick.
            System.Threading.Interlocked.Exchange(ref m_disconnect, 0);
            IOTimer.Enabled = true;
            IOTimer.Interval = 250;
            // Removing and then adding the handler keeps exactly one OnTimer subscription.
            // Removing an absent handler does nothing, so after three connects Tick still calls
            // OnTimer once per interval.
            IOTimer.Tick -= new EventHandler(OnTimer);
            IOTimer.Tick += new EventHandler(OnTimer);

        }

        /// <summary>
        /// Stopping first means the next tick is timed from the end of this pass, not its start, so
        /// slow board reads never stack up. Each early return leaves the timer stopped, so polling
        /// stays off until SystemConnected enables it again, even if the driver later reports
        /// connected.
        /// </summary>
        void OnTimer(object sender, EventArgs e)
        {
            IOTimer.Stop();
            if (m_disconnect == 1)
            {
                return;
            }
            if (m_electronic_system == null)
            {
                return;
            }
            if (!(m_electronic_system.Driver.IsConnected))
            {
                return;
            }
            m_electronic_system.IsRetainCommandModeEnabled();

            // Every tab was made by AddBoards, which creates tabs only for the seven types below.
            // Each page's Tag is therefore one of those modules, and Controls[0] is its LED array.
            // ModuleType chooses the concrete cast, which must match the object in Tag.
            foreach (TabPage page in this.BoardsTabControl.TabPages)
            {
                switch (((ivF1Module)page.Tag).ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                        {
                            ivFSC board = (ivFSC)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            // The array's LED count was fixed at creation from
                            // DigitalInputs.Count, so the values read here line up one to one with
                            // LEDs I1, I2 and so on.
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        {
                            ivFPR8 board = (ivFPR8)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        {
                            ivFPR8A board = (ivFPR8A)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        {
                            ivFTT2 board = (ivFTT2)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        {
                            ivFPRHF1 board = (ivFPRHF1)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                        {
                            ivFMI12 board = (ivFMI12)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        {
                            ivFPA128M board = (ivFPA128M)page.Tag;
                            NationalInstruments.UI.WindowsForms.LedArray array = (NationalInstruments.UI.WindowsForms.LedArray)page.Controls[0];
                            array.SetValues(board.ReadDigitalInputs());
                        }
                        break;
                    // This branch is not reached for tabs built by AddBoards; it only matters if a
                    // tab with another module type is ever added.
                    case WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN:
                    default:
                        break;
                }
            }
            // Rechecked after the reads so that a disconnect or Dispose that set the flag during
            // this pass keeps the timer stopped instead of restarting it.
            if (m_disconnect == 1)
            {
                return;
            }
            // Restarting here makes the next tick fire 250 ms after this pass ends.
            IOTimer.Start();
            return;
        }

        void OnDisconnected(object sender, EventArgs e)
        {
            SystemDisconnected();
        }

        /// <summary>
        /// The flag is set before the timer is disabled and the tabs are cleared. Any tick that
        /// still runs then returns at its first check instead of reading pages that are being
        /// removed.
        /// </summary>
        void SystemDisconnected()
        {
            System.Threading.Interlocked.Exchange(ref m_disconnect, 1);
            IOTimer.Enabled = false;
            SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.BoardsTabControl.SuspendLayout();
            this.BoardsTabControl.TabPages.Clear();
            this.BoardsTabControl.ResumeLayout();
            this.SplitContainer1.ResumeLayout();
            ResumeLayout();

        }

        /// <summary>
        /// The configuration is read again from the system rather than taken from the setter's
        /// cache, so the tabs follow the system's current Configuration. With no system or no
        /// configuration it returns and the control shows no tabs.
        /// </summary>
        void CreateBoardsTabs()
        {
            if (m_electronic_system == null)
            {
                return;
            }

            m_configuration = (ivF1Configuration)m_electronic_system.Configuration;

            if (m_configuration == null)
            {
                return;
            }

            // ElectronicConfiguration is the root module; AddBoards walks the whole tree from it.
            AddBoards(m_configuration.ElectronicConfiguration);

            
        }

        /// <summary>
        /// Depth-first and pre-order: this module's tab comes first, then each child is visited in
        /// index order. For example, a root FSC with Id 0 whose children are an FPR8 with Id 0 and
        /// an FTT2 with Id 1 gives the tabs "FSC#1", "FPR8#1" and "FTT2#2". The module must be
        /// non-null, because ModuleType is read at once.
        /// </summary>
        void AddBoards(ivF1Module module)
        {
   
            switch (module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    {
                        ivFSC core = (ivFSC)module;

                        // The title shows Id + 1, so a module with Id 0 is labelled "FSC#1".
                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FSC#{0}", core.Id + 1));
                        // OnTimer reads this Tag back and casts it according to ModuleType, so the
                        // Tag must be the module object itself.
                        page.Tag = module;
                        page.BackColor = System.Drawing.Color.White;

                        this.BoardsTabControl.TabPages.Add(page);

                       NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();

                       array.Enabled = true;
                       array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                       array.Dock = DockStyle.Fill;
                       array.BackColor = System.Drawing.Color.Black;
                       // Fixes the number of LEDs to the module's input count: 16 inputs give 16
                       // LEDs. With 0 inputs the array is empty and the caption loop below does
                       // not run.
                       array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                       array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                       array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                       array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                       array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                       array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                       array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                       // DisplayOnly stops clicks from toggling LEDs, so they only show what the
                       // last read returned.
                       array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;


                        // The array must be the page's first child control, because OnTimer finds
                        // it as Controls[0].
                        page.Controls.Add(array);

                        // Captions are one-based, so index 0 is "I1" and index 7 is "I8".
                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));
                            
                        }
                    }
                    break;
                // Same steps as the FSC case; only the cast type and the tab prefix change, and
                // the page keeps its default background.
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivFPR8 core = (ivFPR8)module;

                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FPR8#{0}", core.Id + 1));
                        page.Tag = module;

                        this.BoardsTabControl.TabPages.Add(page);

                        NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();
                        array.Enabled = true;
                        array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                        array.Dock = DockStyle.Fill;
                        array.BackColor = System.Drawing.Color.Black;
                        array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                        array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                        array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                        array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                        array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                        array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                        array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                        array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;

                        page.Controls.Add(array);

                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));

                        }
                    }
                    break;
                // Same pattern; for example, a module with Id 2 gets the tab "FPR8A#3".
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivFPR8A core = (ivFPR8A)module;

                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FPR8A#{0}", core.Id + 1));
                        page.Tag = module;

                        this.BoardsTabControl.TabPages.Add(page);

                        NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();
                        array.Enabled = true;
                        array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                        array.Dock = DockStyle.Fill;
                        array.BackColor = System.Drawing.Color.Black;
                        array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                        array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                        array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                        array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                        array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                        array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                        array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                        array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;

                        page.Controls.Add(array);

                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));

                        }
                    }
                    break;
                // Same tab and LED setup; the cast to ivFTT2 must match the cast OnTimer makes for
                // this ModuleType.
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivFTT2 core = (ivFTT2)module;

                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FTT2#{0}", core.Id + 1));
                        page.Tag = module;

                        this.BoardsTabControl.TabPages.Add(page);

                        NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();
                        array.Enabled = true;
                        array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                        array.Dock = DockStyle.Fill;
                        array.BackColor = System.Drawing.Color.Black;
                        array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                        array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                        array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                        array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                        array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                        array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                        array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                        array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;

                        page.Controls.Add(array);


                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));

                        }
                    }
                    break;
                // Same pattern for ivFPRHF1; its LED count comes from its own DigitalInputs list.
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivFPRHF1 core = (ivFPRHF1)module;

                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FPRHF1#{0}", core.Id + 1));
                        page.Tag = module;

                        this.BoardsTabControl.TabPages.Add(page);

                        NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();
                        array.Enabled = true;
                        array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                        array.Dock = DockStyle.Fill;
                        array.BackColor = System.Drawing.Color.Black;
                        array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                        array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                        array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                        array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                        array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                        array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                        array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                        array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;

                        page.Controls.Add(array);


                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));

                        }
                    }
                    break;
                // Same pattern for ivFMI12; the tab is titled "FMI12#" followed by Id + 1.
                case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    {
                        ivFMI12 core = (ivFMI12)module;

                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FMI12#{0}", core.Id + 1));
                        page.Tag = module;

                        this.BoardsTabControl.TabPages.Add(page);

                        NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();
                        array.Enabled = true;
                        array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                        array.Dock = DockStyle.Fill;
                        array.BackColor = System.Drawing.Color.Black;
                        array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                        array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                        array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                        array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                        array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                        array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                        array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                        array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;

                        page.Controls.Add(array);


                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));

                        }
                    }
                    break;
                // Same pattern for ivFPA128M, the last of the types that get a tab.
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivFPA128M core = (ivFPA128M)module;

                        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.Format("FPA128M#{0}", core.Id + 1));
                        page.Tag = module;

                        this.BoardsTabControl.TabPages.Add(page);

                        NationalInstruments.UI.WindowsForms.LedArray array = new NationalInstruments.UI.WindowsForms.LedArray();
                        array.Enabled = true;
                        array.LayoutMode = NationalInstruments.UI.ControlArrayLayoutMode.FixedGrid;
                        array.Dock = DockStyle.Fill;
                        array.BackColor = System.Drawing.Color.Black;
                        array.ScaleMode = NationalInstruments.UI.ControlArrayScaleMode.CreateFixedMode(core.DigitalInputs.Count);
                        array.ItemTemplate.Size = new System.Drawing.Size(32, 52);
                        array.ItemTemplate.OnColor = System.Drawing.Color.Red;
                        array.ItemTemplate.OffColor = System.Drawing.Color.Maroon;
                        array.ItemTemplate.CaptionBackColor = System.Drawing.Color.Black;
                        array.ItemTemplate.CaptionForeColor = System.Drawing.Color.Red;
                        array.ItemTemplate.CaptionPosition = CaptionPosition.Top;
                        array.ItemTemplate.InteractionMode = BooleanInteractionMode.DisplayOnly;

                        page.Controls.Add(array);


                        for (int i = 0; i < array.Count; i++)
                        {
                            array[i].Caption = string.Format("I{0}", (i + 1));

                        }
                    }
                    break;
                // An unknown or unlisted module gets no tab, but the loop below still visits its
                // children, so modules nested under it are shown.
                case WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN:
                default:
                    break;
            }

            // A ModulesNumber of 0 makes this module a leaf. Children are fetched by a uint index
            // from 0 to ModulesNumber - 1.
            for (uint i = 0; i < module.ModulesNumber; i++)
            {
                AddBoards(module.GetModule(i));
            }

            return;



        }

        /// <summary>
        /// Once the window handle exists, this builds the tabs and arms the timer straight away.
        /// That covers a system that connected while Connected events were still being dropped. If
        /// the driver is not connected, the first tick finds that and leaves the timer stopped.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            SystemConnected();
        }

        /// <summary>
        /// The flag is set first and the timer is stopped, unhooked and disposed before anything
        /// else, so no tick runs against a disposed control. Unhooking the system events stops the
        /// system from queuing BeginInvoke calls to this control afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                System.Threading.Interlocked.Exchange(ref m_disconnect, 1);
                IOTimer.Stop();
                IOTimer.Tick -= new EventHandler(OnTimer);
                IOTimer.Dispose();
                if (m_electronic_system != null)
                {
                    m_electronic_system.Connected -= OnElectronicSystemConnected;
                    m_electronic_system.Disconnected -= OnElectronicSystemDisconnected;
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a horizontal split: the top panel, fixed at 99 pixels on resize, holds the
        /// board tabs, and the bottom panel holds the digital waveform graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.BoardsTabControl = new System.Windows.Forms.TabControl();
            this.DigitalInputsWaveformGraph = new NationalInstruments.UI.WindowsForms.DigitalWaveformGraph();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalInputsWaveformGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer1.Name = "SplitContainer1";
            this.SplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer1.Panel1
            // 
            this.SplitContainer1.Panel1.Controls.Add(this.BoardsTabControl);
            // 
            // SplitContainer1.Panel2
            // 
            this.SplitContainer1.Panel2.Controls.Add(this.DigitalInputsWaveformGraph);
            this.SplitContainer1.Size = new System.Drawing.Size(615, 418);
            this.SplitContainer1.SplitterDistance = 99;
            this.SplitContainer1.TabIndex = 0;
            // 
            // BoardsTabControl
            // 
            this.BoardsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BoardsTabControl.Location = new System.Drawing.Point(0, 0);
            this.BoardsTabControl.Name = "BoardsTabControl";
            this.BoardsTabControl.SelectedIndex = 0;
            this.BoardsTabControl.Size = new System.Drawing.Size(615, 99);
            this.BoardsTabControl.TabIndex = 0;
            // 
            // DigitalInputsWaveformGraph
            // 
            this.DigitalInputsWaveformGraph.BackColor = System.Drawing.Color.Black;
            this.DigitalInputsWaveformGraph.Caption = "Channel Digital inputs";
            this.DigitalInputsWaveformGraph.CaptionBackColor = System.Drawing.Color.Black;
            this.DigitalInputsWaveformGraph.CaptionForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.DigitalInputsWaveformGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DigitalInputsWaveformGraph.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.DigitalInputsWaveformGraph.GroupLineColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.DigitalInputsWaveformGraph.GroupNodeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.DigitalInputsWaveformGraph.Location = new System.Drawing.Point(0, 0);
            this.DigitalInputsWaveformGraph.Name = "DigitalInputsWaveformGraph";
            this.DigitalInputsWaveformGraph.PlotAreaBorder = NationalInstruments.UI.Border.Solid;
            this.DigitalInputsWaveformGraph.Size = new System.Drawing.Size(615, 315);
            this.DigitalInputsWaveformGraph.TabIndex = 0;
            // 
            // ivF1IOControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.SplitContainer1);
            this.Name = "ivF1IOControl";
            this.Size = new System.Drawing.Size(615, 418);
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            this.SplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DigitalInputsWaveformGraph)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
