/*
 * Shows one alarm LED per physical channel of an attached acquisition system and polls those
 * channels on a half-second timer. Assigning ElectronicSystem subscribes to the system's events.
 * When physical channels are created, CreateLeds rebuilds a two-column table of name labels and
 * LEDs and starts the timer. The timer is switched off while the system is being programmed and
 * back on afterwards. Each tick lights a LED when its channel's hardware interface gate is enabled
 * but not detecting, and clicking a LED acknowledges that channel's alarm; both handlers rely on
 * LED index i matching channel index i.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using ivKernel;
using NationalInstruments.UI;


namespace ivF1
{
    [ToolboxItem(false)]
    public class ivInterfaceGateAlarmsControl : ivF1AcquisitionSystemControl, ivPanelControl
    {
        /// <summary>
        /// Filled only by CreateLeds, in the same order as PhysicalChannels, so a LED's list
        /// position is its channel index.
        /// </summary>
        private List<NationalInstruments.UI.WindowsForms.Led> m_leds;
        private List<Label> m_labels;
        #region ivPanelControl Members

        public Icon Icon { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public string Caption { get; set; }
        public DockState DockState { get; set; }
        public PanelGoup GroupType { get; set; }

        #endregion

        #region ivDockPanelControl Implementation

        /// <summary>
        /// Assigning null detaches the four handlers from the current system before clearing the
        /// field.
        /// </summary>
        public ivAcquisitionSystem ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.Connected -= OnElectronicSystemConnected;
                        m_electronic_system.BeforeProgram -= OnBeforeElectronicSystemProgrammed; ;
                        m_electronic_system.AfterProgram -= OnAfterElectronicSystemProgrammed;
                        m_electronic_system.PhysicalChannelsCreated -= OnPhysicalChannelsCreated;
                    }

                    m_electronic_system = null;
                    return;
                }

                // The cast throws InvalidCastException for any system that is not ivF1.
                // Assigning a new system without first assigning null leaves the old system's
                // handlers attached.
                m_electronic_system = (ivF1)value;

                m_electronic_system.Connected += OnElectronicSystemConnected;
                m_electronic_system.BeforeProgram += OnBeforeElectronicSystemProgrammed;
                m_electronic_system.AfterProgram += OnAfterElectronicSystemProgrammed;
                m_electronic_system.PhysicalChannelsCreated += OnPhysicalChannelsCreated;
            }
        }

        #endregion

        #region Constructors

        public ivInterfaceGateAlarmsControl()
        {
            Caption = "IG Alarms";
            DockState = DockState.DockRightAutoHide;
            GroupType = PanelGoup.Diagnostics;
            LargeImage = Properties.Resources.Alarms;

            InitializeComponent();

            m_leds = new List<NationalInstruments.UI.WindowsForms.Led>();
            m_labels = new List<Label>();

            // Connected is the delegate that OnElectronicSystemConnected later queues on the UI
            // thread through BeginInvoke.
            Connected = OnConnected;
            Disconnected = OnDisconnected;
        }

        #endregion

        #region Event hanlders
        /// <summary>
        /// Builds the LEDs before enabling the timer, so the first tick already has one LED per
        /// channel.
        /// </summary>
        private void OnPhysicalChannelsCreated(object sender, EventArgs e)
        {
            CreateLeds();
            Timer.Enabled = true;
        }

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle; without one the notification is dropped, and
            // CreateHandle calls SystemConnected instead.
            if (IsHandleCreated)
            {
                BeginInvoke(Connected);
            }
        }

        /// <summary>
        /// With the timer off, no tick reads channel or focal-law state while the system is being
        /// programmed.
        /// </summary>
        private void OnBeforeElectronicSystemProgrammed(object sender, EventArgs e)
        {
            Timer.Enabled = false;
        }

        private void OnAfterElectronicSystemProgrammed(object sender, EventArgs e)
        {
            Timer.Enabled = true;
        }

        private void OnConnected(object sender, EventArgs e)
        {
            SystemConnected();
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            SystemDisconnected();
        }

        #endregion

        #region Private Methods

        private void SystemConnected()
        {
        }

        private void SystemDisconnected()
        {

        }
        #endregion

        #region Overrides

        /// <summary>
        /// Runs connection handling once the handle exists, which covers a Connected event skipped
        /// before then.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            SystemConnected();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Everything is cleared first, so with no system attached the table is left empty.
        /// </summary>
        private void CreateLeds()
        {
            TableLayoutPanel.Controls.Clear();
            TableLayoutPanel.RowCount = 0;
            m_leds.Clear();
            m_labels.Clear();

            if (m_electronic_system == null)
            {
                return;
            }

            TableLayoutPanel.RowCount = m_electronic_system.PhysicalChannels.Count;
            TableLayoutPanel.RowStyles.Clear();
            for (int i = 0; i < TableLayoutPanel.RowCount; i++)
            {
                // Every row gets an equal share of the height: with 4 channels, each row gets 100
                // × (1/4) = 25 percent.
                TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f * (1.0f / TableLayoutPanel.RowCount)));
            }

            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
            {

                NationalInstruments.UI.WindowsForms.Led led = new NationalInstruments.UI.WindowsForms.Led();
                led.Enabled = true;
                // While Value is true the LED blinks red; when false it shows black.
                led.BlinkMode = NationalInstruments.UI.LedBlinkMode.BlinkWhenOn;
                led.Size = new Size(32, 32);
                led.OnColor = Color.Red;
                led.OffColor = Color.Black;
                led.CaptionBackColor = Color.DimGray;
                led.CaptionForeColor = Color.White;
                led.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
                led.CaptionVisible = false;
                led.Anchor = AnchorStyles.Left;
                // The click handler finds the channel by this LED's position in m_leds.
                led.Click += OnLeedClick;
                led.Enabled = true;
                m_leds.Add(led);

                // Row labels
                Label lbl = new Label();
                lbl.Text = m_electronic_system.PhysicalChannels[i].Name;
                lbl.Anchor = AnchorStyles.Right;
                lbl.ForeColor = Color.White;
                lbl.AutoSize = true;
                m_labels.Add(lbl);

                TableLayoutPanel.Controls.Add(led);
                TableLayoutPanel.Controls.Add(lbl);
                // Label in column 0, which takes 100 percent of the width from the designer
                // styles; LED in column 1, whose default ColumnStyle sizes it automatically.
                TableLayoutPanel.SetCellPosition(lbl, new TableLayoutPanelCellPosition(0, i));
                TableLayoutPanel.SetCellPosition(led, new TableLayoutPanelCellPosition(1, i));
                lbl.Dock = DockStyle.None;
                led.Dock = DockStyle.None;
            }
        }

        #endregion

        #region Event Handlers


        private void OnLeedClick(object sender, EventArgs e)
        {
            // A sender that is not in the list, such as a LED from an earlier rebuild, gives -1
            // and is ignored.
            int ix = m_leds.IndexOf(sender as NationalInstruments.UI.WindowsForms.Led);
            if (ix == -1)
            {
                return;
            }

            ivF1PhysicalChannel pch = m_electronic_system.PhysicalChannels[ix] as ivF1PhysicalChannel;
            // Sets the channel's acknowledgment flag and turns the LED off at once; the next tick
            // sets it again from HWInterfaceGateDetected.
            pch.HWInterfaceGateDetectedACK = true;
            m_leds[ix].Value = false;
        }
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (m_electronic_system == null)
            {
                return;
            }
            // The timer is stopped for the scan and restarted at the end, so the 500 ms interval
            // counts from the end of each scan.
            Timer.Stop();
            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
            {
                ivF1PhysicalChannel pch = m_electronic_system.PhysicalChannels[i] as ivF1PhysicalChannel;
                // Channels without shots are skipped and their LED keeps its last value.
                if (pch.Scan.Shots.Count > 0)
                {
                    // The alarm follows the receive focal law of the channel's active shot.
                    ivKernel.ivFocalLaw focalLaw
                        = pch.Scan.Shots[pch.ActiveShot].FocalLawRX as ivKernel.ivFocalLaw;

                    if (focalLaw.InterfaceGate.EnableHW)
                    {
                        // The LED is lit when the gate is enabled and HWInterfaceGateDetected is
                        // false; once detection is true, the LED goes dark.
                        m_leds[i].Value = !pch.HWInterfaceGateDetected;
                        if (m_leds[i].Value)
                        {
                            // A lit LED uses SwitchWhenPressed; a dark one is set to
                            // LatchWhenPressed, and only when it does not already have that mode.
                            m_leds[i].InteractionMode = BooleanInteractionMode.SwitchWhenPressed;
                        }
                        else if (m_leds[i].InteractionMode != BooleanInteractionMode.LatchWhenPressed)
                        {
                            m_leds[i].InteractionMode = BooleanInteractionMode.LatchWhenPressed;
                        }
                    }
                    else
                    {
                        if (i < m_leds.Count)
                        {
                            // When the hardware gate is disabled, the LED is forced off whatever
                            // the detection flag says.
                            m_leds[i].Value = false;
                            m_leds[i].InteractionMode = BooleanInteractionMode.LatchWhenPressed;
                        }
                    }
                }
            }

            Timer.Start();
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Unhooks OnTimerTick and each LED's click handler before disposing them, then clears the
        /// list before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Timer is also owned by components, so with disposing true it may already be
            // disposed; stopping, unhooking and nulling it here also covers the disposing-false
            // path.
            if (Timer != null)
            {
                Timer.Stop();
                Timer.Tick -= OnTimerTick;
                Timer.Dispose();
                Timer = null;
            }

            if (m_leds != null && m_leds.Count > 0)
            {
                for (int i = 0; i < m_leds.Count; i++)
                {
                    m_leds[i].Click -= OnLeedClick;
                    m_leds[i].Dispose();
                }
                m_leds.Clear();
            }
            base.Dispose(disposing);

        }

        #endregion

        #region Autogenerated code

        /// <summary>
        /// The timer is created with a 500 ms interval but is not enabled here; it starts only from
        /// OnPhysicalChannelsCreated or OnAfterElectronicSystemProgrammed. CreateLeds replaces the
        /// row count and row styles set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.ColumnCount = 2;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 2;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(251, 199);
            this.TableLayoutPanel.TabIndex = 0;
            // 
            // Timer
            // 
            this.Timer.Interval = 500;
            this.Timer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // ivInterfaceGateAlarmsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.TableLayoutPanel);
            this.Name = "ivInterfaceGateAlarmsControl";
            this.Size = new System.Drawing.Size(251, 199);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        /// <summary>
        /// Created inside components, whose disposal also disposes it.
        /// </summary>
        private System.Windows.Forms.Timer Timer;
        #endregion
    }
}
