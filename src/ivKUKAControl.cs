/*
 * Provides a docking panel for configuring and operating the driver held as the WPCProvider of an
 * attached ivF1 system. It lets the user choose the clock and trigger encoders, the scan-active
 * digital input, the acquisition mode, period and position grid, and an XML configuration file,
 * and it connects, synchronizes and enables the driver. Assigning ElectronicSystem subscribes to
 * the system's Connected, Disconnected and AfterProgram events and calls FillCombos, which
 * rebuilds the encoder and input lists and then has RefreshData copy the driver's current settings
 * into the controls. Connection events are marshalled with BeginInvoke, and a timer polls the
 * driver to keep the three LEDs current.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using WivF1;
using static WivF1.WivF1KUKADriver;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivKUKAControl : UserControl, ivKernel.ivPanelControl
    {
        #region Events
        /// <summary>
        /// These are bound to OnConnected and OnDisconnected in the constructor and kept as
        /// delegates so they can be handed to BeginInvoke when the system raises its connection
        /// events.
        /// </summary>
        EventHandler Connected;
        EventHandler Disconnected;
        #endregion

        /// <summary>
        /// This is written only through ElectronicSystem. While it is null, most handlers return
        /// without touching the driver.
        /// </summary>
        ivF1 m_electronic_system;
        
        /// <summary>
        /// These members satisfy the panel interface. The constructor sets Caption, DockState,
        /// GroupType and LargeImage, and the host may set the others.
        /// </summary>
        public System.Drawing.Icon Icon { get; set; }
        public string Caption { get; set; }
        public WeifenLuo.WinFormsUI.Docking.DockState DockState { get; set; }
        public System.Drawing.Image LargeImage { get; set; }
        public System.Drawing.Image SmallImage { get; set; }
        public ivKernel.PanelGoup GroupType { get; set; }

        public ivKUKAControl()
        {
            Caption = "KUKA F.S.D";
            DockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            GroupType = ivKernel.PanelGoup.Board;
            LargeImage = global::ivF1.Properties.Resources.Kuka;

            InitializeComponent();
            // Binding to the enum values makes SelectedItem a WFSD_ACQ_MODE, so RefreshData can
            // assign pr.ACQMode directly, and AcqModeComboBox_SelectedIndexChanged parses the item
            // text back into the enum.
            AcqModeComboBox.DataSource = Enum.GetValues(typeof(WivF1KUKADriver.WFSD_ACQ_MODE));
            // The designer enables this timer without setting Interval, so ticks follow the
            // Windows Forms default period.
            timerStatusKuka.Tick += new EventHandler(timerStatusKuka_Tick);

            Connected = OnConnected;
            Disconnected = OnDisconnected;
        }

        /// <summary>
        /// This function asked the ivF1KUKADriver if the KUKA is connected or
        /// synchronised to refresh the leds field of the panel
        /// </summary>
        private void timerStatusKuka_Tick(object sender, EventArgs e)
        {
            // The three guards let ticks pass silently until a system with a driver of this type
            // is attached.
            if(m_electronic_system == null) { return; }
            if (m_electronic_system.WPCProvider == null) { return; }
            if (! (m_electronic_system.WPCProvider is ivF1KUKADriver)) { return; }
            ivF1KUKADriver kukaDriver = (ivF1KUKADriver)m_electronic_system.WPCProvider;
            ledSyncronize.Value = kukaDriver.IsSyncronized();
            ledConnect.Value = kukaDriver.IsConnected();
            // The enabled light is lit only while the driver is also connected, so an enabled flag
            // left set after a disconnect shows as off.
            ledEnabled.Value = kukaDriver.IsConnected() && kukaDriver.IsEnabled();
        }


        #region Event Handlers
        /// <summary>
        /// This callback is called after the electronic system is programmed.
        /// </summary>
        private void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {

            // Programming may change the driver's settings, so the controls are reloaded from it
            // here.
            RefreshData();

        }

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle. Before the handle exists the notification is
            // dropped, and CreateHandle later does the same work as OnConnected.
            if (this.IsHandleCreated)
            {
                // Queuing runs OnConnected on the thread that owns the control, whichever thread
                // raised the system event.
                this.BeginInvoke(Connected);
            }
        }
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(Disconnected);
            }
        }

        private void OnConnected(object sender, EventArgs e)
        {
            EnableUI(true);
            FillCombos();
        }

        #endregion Event Handlers

        protected override void CreateHandle()
        {
            // Once the handle exists, the combos are enabled and filled. This covers any
            // connection notifications that were dropped before then.
            base.CreateHandle();
            EnableUI(true);
            FillCombos();
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            EnableUI(false);
        }

        #region public properties

        public ivKernel.ivAcquisitionSystem ElectronicSystem
        {
            get { return m_electronic_system; }
            set
            {
                if (value == null)
                {
                    // Unsubscribing stops the detached system from calling back into this control.
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.Connected -= OnElectronicSystemConnected;
                        m_electronic_system.Disconnected -= OnElectronicSystemDisconnected;
                        m_electronic_system.AfterProgram -= OnElectronicSystemProgrammed;
                    }
                    m_electronic_system = null;
                }
                else
                {
                    // The cast requires the value to be an ivF1; any other acquisition system
                    // throws InvalidCastException here.
                    m_electronic_system = (ivF1)value;
                    m_electronic_system.Connected += OnElectronicSystemConnected;
                    m_electronic_system.Disconnected += OnElectronicSystemDisconnected;
                    m_electronic_system.AfterProgram += OnElectronicSystemProgrammed;
                    // The combos are filled immediately, so the lists match the new system's
                    // encoders and inputs before any selection is made.
                    this.FillCombos();
                }
            }
        }

        #endregion

        /// <summary>
        /// Only the three encoder and input combos are toggled; the acquisition and action controls
        /// keep their current state.
        /// </summary>
        private void EnableUI(bool p)
        {
            ComboBoxClock.Enabled = p;
            ComboBoxTrigger.Enabled = p;
            ComboBoxActiveScan.Enabled = p;

        }
        private void RefreshData()
        {
            if (m_electronic_system == null)
            {
                EnableUI(false);
                return;
            }
            if (!(m_electronic_system.WPCProvider is ivF1KUKADriver))
            {
                EnableUI(false);
                return;
            }
            ivF1KUKADriver pr = (ivF1KUKADriver)m_electronic_system.WPCProvider;

            // Only the bare file name is shown here, while IPTextBox_MouseDown shows the full path
            // it picked.
            if(File.Exists(m_electronic_system.WPCProvider.ConfigurationFile))
            {
                IPTextBox.Text = Path.GetFileName(m_electronic_system.WPCProvider.ConfigurationFile);
            }
            else
            {
                IPTextBox.Text = Properties.Resources.TR_FILE_NOT_FOUND;
            }

            AcqModeComboBox.SelectedItem = pr.ACQMode;
            // The stored period maps back to a list index. For example, 6 selects index 2 ("6
            // ms"), and any value other than 2, 4 or 6 selects index 3 ("12 ms").
            if (pr.ACQPeriod == (uint)PERIOD._2)
                ACQPeriodComboBox.SelectedIndex = 0;
            else if (pr.ACQPeriod == (uint)PERIOD._4)
                ACQPeriodComboBox.SelectedIndex = 1;
            else if (pr.ACQPeriod == (uint)PERIOD._6)
                ACQPeriodComboBox.SelectedIndex = 2;
            else
                ACQPeriodComboBox.SelectedIndex = 3;


            PositionGridTextBox.Text = pr.PositionGrid.ToString();

            // Combo item i stands for Encoders[i] because FillCombos adds items in list order. The
            // index check stops a selection beyond the items present, and when nothing matches the
            // existing selection is left as it was.
            for (int i = 0; i < m_electronic_system.Encoders.Count; i++)
            {
                if (m_electronic_system.Encoders[i] == pr.Clock && i < ComboBoxClock.Items.Count)
                {
                    ComboBoxClock.SelectedIndex = i;
                }
                if (m_electronic_system.Encoders[i] == pr.Trigger && i < ComboBoxTrigger.Items.Count)
                {
                    ComboBoxTrigger.SelectedIndex = i;
                }
            }
            // Digital inputs follow the same index correspondence as the encoders.
            for (int i = 0; i < m_electronic_system.DigitalInputs.Count; i++)
            {
                if (m_electronic_system.DigitalInputs[i] == pr.ScanActive && i < ComboBoxActiveScan.Items.Count)
                {
                    ComboBoxActiveScan.SelectedIndex = i;
                }
            }
        }

        public void FillCombos()
        {
            // The lists are cleared first so that repeated calls, from system assignment, handle
            // creation and each connect, never duplicate entries.
            ComboBoxClock.Items.Clear();
            ComboBoxTrigger.Items.Clear();
            ComboBoxActiveScan.Items.Clear();
            if (m_electronic_system == null)
            {
                return;
            }

            int c = 0;
            foreach (ivF1EncoderInBoard pE in m_electronic_system.Encoders)
            {
                // Labels are 1-based, so Encoders[0] appears as "Encoder:1".
                ComboBoxClock.Items.Add(string.Format("Encoder:{0}", c + 1));
                ComboBoxTrigger.Items.Add(string.Format("Encoder:{0}", c + 1));
                c++;
            }
            c = 0;
            foreach (ivF1DigitalInputInBoard pDI in m_electronic_system.DigitalInputs)
            {
                ComboBoxActiveScan.Items.Add(string.Format("Input:{0}", c + 1));
                c++;
            }


            // RefreshData runs after the items exist, so its index checks can find the driver's
            // current selections.
            RefreshData();

        }

        private void OnSyncronizeKUKAFSD(object sender, EventArgs e)
        {
            if (m_electronic_system == null || !(m_electronic_system.WPCProvider is ivF1KUKADriver)) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            // The light shows the result straight away; the next timer tick replaces it with the
            // driver's reported state.
            ledSyncronize.Value = driver.Syncronize();

        }


        private void OnEnableKUKAFSD(object sender, EventArgs e)
        {
            if (m_electronic_system == null || !(m_electronic_system.WPCProvider is ivF1KUKADriver)) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            // CheckedChanged fires on both check and uncheck, so the new Checked state is passed
            // straight to the driver.
            driver.EnableFSD((sender as CheckBox).Checked);
            // The light follows the requested state at once, and the next timer tick replaces it
            // with what the driver reports.
            ledEnabled.Value = (sender as CheckBox).Checked;
        }

        private void OnEncoderClock(object sender, EventArgs e)
        {
            if(ComboBoxClock.SelectedIndex == -1) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            ivF1EncoderInBoard encoder =  m_electronic_system.Encoders[ComboBoxClock.SelectedIndex];
            // The clock, trigger and scan-active input must all be on one Board. On a mismatch the
            // selection is cleared and the driver keeps its previous Clock; for example, picking
            // an encoder on another board than the chosen trigger leaves the combo blank.
            if(driver.Trigger != null && driver.Trigger.Board != encoder.Board)
            {
                ComboBoxClock.SelectedIndex = -1;
                return;
            }
            if (driver.ScanActive != null && driver.ScanActive.Board != encoder.Board)
            {
                ComboBoxClock.SelectedIndex = -1;
                return;
            }
            driver.Clock = encoder;
            // Both the encoder object and its list index are stored on the driver.
            driver.ClockEncoderId = ComboBoxClock.SelectedIndex;
        }

        private void OnEncoderTrigger(object sender, EventArgs e)
        {
            if (ComboBoxTrigger.SelectedIndex == -1) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            ivF1EncoderInBoard encoder = m_electronic_system.Encoders[ComboBoxTrigger.SelectedIndex];
            if (driver.Clock != null && driver.Clock.Board != encoder.Board)
            {
                ComboBoxTrigger.SelectedIndex = -1;
                return;
            }
            if (driver.ScanActive != null && driver.ScanActive.Board != encoder.Board)
            {
                ComboBoxTrigger.SelectedIndex = -1;
                return;
            }
            // The same one-board rule applies here, checked against the clock and the scan-active
            // input.
            driver.Trigger = encoder;
            driver.TriggerEncoderId = ComboBoxTrigger.SelectedIndex;
        }

        private void OnInputActiveScan (object sender, EventArgs e)
        {
            if (ComboBoxActiveScan.SelectedIndex == -1) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            ivF1DigitalInputInBoard input = m_electronic_system.DigitalInputs[ComboBoxActiveScan.SelectedIndex];
            if (driver.Clock != null && driver.Clock.Board != input.Board)
            {
                ComboBoxActiveScan.SelectedIndex = -1;
                return;
            }
            if (driver.Trigger != null && driver.Trigger.Board != input.Board)
            {
                ComboBoxActiveScan.SelectedIndex = -1;
                return;
            }
            // The input is accepted only after it matches the boards of both chosen encoders.
            driver.ScanActive = input;
            driver.ScanActiveInputId = ComboBoxActiveScan.SelectedIndex;
        }

        private void OnConnect(object sender, EventArgs e)
        {
            if (m_electronic_system == null || !(m_electronic_system.WPCProvider is ivF1KUKADriver)) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            // This toggles the connection: the driver disconnects if it is connected or in any
            // state other than WFSD_STATE_DISCONNECTED, and otherwise connects.
            if(driver.IsConnected() || driver.GetState() != WFSD_STATE.WFSD_STATE_DISCONNECTED)
            {
                driver.Disconnect();
            }
            else
            {
                driver.Connect();
            }
            ledConnect.Value = driver.IsConnected();
            // Checked and Text are set from the driver after the call, so a failed Connect returns
            // the button to unchecked "Connect" even though the click toggled it.
            ConnectCheckBox.Checked = driver.IsConnected();
            ConnectCheckBox.Text = driver.IsConnected() ? "Disconnect" : "Connect";
        }

        /// <summary>
        /// Each value equals the period in milliseconds shown by the matching ACQPeriodComboBox
        /// item.
        /// </summary>
        enum PERIOD
        {
            _2 = 2,
            _4 = 4,
            _6 = 6,
            _12 = 12,
        }


        private void ACQPeriodComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_electronic_system == null || !(m_electronic_system.WPCProvider is ivF1KUKADriver)) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            // The start value of 2 is kept when the index is outside 0..3, such as -1 when nothing
            // is selected.
            UInt32 period = 2;
            switch ((sender as ComboBox).SelectedIndex)
            {
                case 0:
                    period = (uint)PERIOD._2;
                    break;
                case 1:
                    period = (uint)PERIOD._4;
                    break;
                case 2:
                    period = (uint)PERIOD._6;
                    break;
                case 3:
                    period = (uint)PERIOD._12;
                    break;
            }
            driver.ACQPeriod = period;
        }

        private void AcqModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any exception from this block is caught and ignored, whether from a null item, a
                // failed parse or a provider of another type, and the driver is then left
                // unchanged.
                object s = Enum.Parse(typeof(WivF1KUKADriver.WFSD_ACQ_MODE), (sender as ComboBox).SelectedItem.ToString());
                if (m_electronic_system != null)
                    ((ivF1KUKADriver)m_electronic_system.WPCProvider).ACQMode = (WivF1KUKADriver.WFSD_ACQ_MODE)s;
            }
            catch
            {

            }
        }

        private void PositionGridTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_electronic_system == null || !(m_electronic_system.WPCProvider is ivF1KUKADriver)) { return; }
            ivF1KUKADriver driver = (ivF1KUKADriver)(m_electronic_system.WPCProvider);
            uint value;
            // TryParse rejects empty, negative, non-numeric or too-large text, so typing "-5"
            // keeps the driver's previous grid, while "12" sets it to 12.
            if (UInt32.TryParse((sender as TextBox).Text, out value))
            {
                driver.PositionGrid = value;
            }
        }

        /// <summary>
        /// The read-only box works as a button: any mouse press opens the file chooser.
        /// </summary>
        private void IPTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // The chooser starts in an FSD folder beside the running assembly.
            string startPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\FSD";
            openFileDialog.InitialDirectory = startPath;
            openFileDialog.Filter = "XML FSD Configuration file (*.xml)|*.xml|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(openFileDialog.FileName))
                {
                    IPTextBox.Text = openFileDialog.FileName;
                    if (m_electronic_system != null && m_electronic_system.WPCProvider != null)
                    {
                        ivF1KUKADriver driver = m_electronic_system.WPCProvider as ivF1KUKADriver;
                        if (driver != null)
                        {
                            // The path is stored on the driver only when a driver of this type is
                            // attached; otherwise only the displayed text changes.
                            driver.ConfigurationFile = openFileDialog.FileName;
                        }
                    }
                }
            }
        }
    }
    
    
}
