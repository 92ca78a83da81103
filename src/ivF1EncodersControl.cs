/*
 * Shows live encoder coordinates of an acquisition system as a dockable panel. Assigning
 * ElectronicSystem subscribes the control to the system's events. Connecting, programming or
 * changing the active channel makes FillEncoders rebuild one EncoderConversion per enabled
 * encoder, each bound to its own ivF1EncoderControl; when the system has a WPC provider, a single
 * WCP control is shown instead. UpdateLastFrame copies the newest encoder frame from the first
 * suitable logical channel into shared buffers, and RefreshEncoders pushes those buffers into the
 * controls. UpdateLastFrame and OnDrawLastFrame take the lock on this control with
 * Monitor.TryEnter, so a caller that finds it held skips that frame instead of waiting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using mutKernel;
using ivKernel;
using WeifenLuo.WinFormsUI.Docking;
using static ivKernel.ivFocalLaw;

namespace ivF1
{
    /// <summary>
    /// Pairs one enabled board encoder with what it needs for display: the machine axis that reads
    /// it, a pulse-to-unit factor and the user unit. FillEncoders builds these, and each one is
    /// handed to one ivF1EncoderControl.
    /// </summary>
    public class EncoderConversion
    {
        /// <summary>
        /// Set the same way for every encoder: true only when the F1 acquisition trigger source is
        /// TRIGGER_COORDINATES.
        /// </summary>
        public Boolean TriggerEnable { get; set; }
        /// <summary>
        /// Position in the system's full Encoders list, disabled encoders included, so it can
        /// differ from this entry's position in m_enconders_conversion.
        /// </summary>
        public int EncoderIndex {get;set;}
        public ivF1EncoderInBoard Encoder { get; set; }
        /// <summary>
        /// Stays 1 when no machine axis is mapped to the encoder; otherwise it is the axis's
        /// PulsesToUnits.
        /// </summary>
        public double ConversionFactor { get; set; }
        /// <summary>
        /// Left null when no axis matches or the matching axis has its reference axis disabled.
        /// </summary>
        public mutUnit UserUnit { get; set; }        //User unit to display: Number of samples, mm, deg, rad...
        public mutMachineAxis Axis { get; set; }     //Axis associated with the encoder
    }

    [ToolboxItem(false)]
    public class ivF1EncodersControl : ivF1AcquisitionSystemControl, ivPanelControl
    {
        /// <summary>
        /// Index of the active physical channel. It is -1 until SystemPhysicalChannelChanged reads
        /// one.
        /// </summary>
        private int m_channel_id = -1;
        /// <summary>
        /// Channel whose active focal law feeds the encoder frames. While it is null,
        /// UpdateLastFrame, OnDrawLastFrame and RefreshEncoders do nothing.
        /// </summary>
        private ivF1PhysicalChannel m_physical_channel = null;

        #region UserPanelInterface

        public System.Drawing.Icon Icon { get; set; }
        public System.Drawing.Image LargeImage { get; set; }
        public System.Drawing.Image SmallImage { get; set; }
        public ivKernel.PanelGoup GroupType { get; set; }
        /// <summary>
        /// Handler wrapping OnDrawLastFrame, built in the constructor.
        /// </summary>
        private System.EventHandler DrawLastFrame;


        /// <summary>
        /// Sets the panel metadata, creates the empty lists and two-element encoder buffers, and
        /// builds the delegates that BeginInvoke later runs on the UI thread. UpdateLastFrame grows
        /// the buffers when a frame holds more than two encoders.
        /// </summary>
        public ivF1EncodersControl()
        {
            Caption = "Coordinates";
            DockState = DockState.DockLeftAutoHide;
            GroupType = PanelGoup.OUTPUT;
            LargeImage = global::ivF1.Properties.Resources.Encoder;

            InitializeComponent();

            m_encoder_controls = new List<ivF1EncoderControl>();
            
            m_enconders_conversion = new List<EncoderConversion>();
            m_channel_id = -1;
            m_physical_channel = null;

            // Starts with room for two encoders. UpdateLastFrame replaces it with a larger array
            // when a frame is longer.
            m_encoders = new int[2];
            m_encoders_speed = new int[2];
            // Zero valid encoders means RefreshEncoders writes no values until a frame has been
            // read.
            m_valid_encoders = 0;

            DrawLastFrame = new EventHandler(OnDrawLastFrame);
            Connected = new EventHandler(OnConnected);
            Disconnected = new EventHandler(OnDisconnected);
        }
        

        /// <summary>
        /// Setting null detaches every handler and clears the physical channel. Any other value is
        /// cast to ivF1, which throws InvalidCastException for other system types, and then has all
        /// handlers attached.
        /// </summary>
        public ivKernel.ivAcquisitionSystem ElectronicSystem
        {
            get { return base.m_electronic_system; }
            set
            {
                if (value == null)
                {
                    if (base.m_electronic_system != null)
                    {
                        base.m_electronic_system.AfterProgram -= new EventHandler(OnElectronicSystemProgrammed);
                        base.m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
                        base.m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
                        base.m_electronic_system.StartedAcquisition -= new EventHandler(OnElectronicSystemStartedAcquisition);
                        base.m_electronic_system.StopedAcquisition -= new EventHandler(OnElectronicSystemStoppedAcquisition);
                        base.m_electronic_system.PhysicalChannelsCreated -= new EventHandler(OnPhisicalChannelsCreated);
                        base.m_electronic_system.ActivePhysicalChannelChanged -= new EventHandler(OnActivePhisicalChannelChanged);
                        base.m_electronic_system.ActivePhysicalChannelPropertiesChanged -= new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
                    }

                    base.m_electronic_system = null;
                    this.m_physical_channel = null;

                    // The WCP control is kept after a null assignment, but it is handed the
                    // now-null system.
                    if (this.m_wcp_control != null)
                    {
                        this.m_wcp_control.ElectronicSystem = base.m_electronic_system;
                    }
                }
                else
                {
                    base.m_electronic_system = (ivF1)value;

                    base.m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
                    base.m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                    base.m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
                    base.m_electronic_system.StartedAcquisition += new EventHandler(OnElectronicSystemStartedAcquisition);
                    base.m_electronic_system.StopedAcquisition += new EventHandler(OnElectronicSystemStoppedAcquisition);
                    base.m_electronic_system.PhysicalChannelsCreated += new EventHandler(OnPhisicalChannelsCreated);
                    base.m_electronic_system.ActivePhysicalChannelChanged += new EventHandler(OnActivePhisicalChannelChanged);
                    base.m_electronic_system.ActivePhysicalChannelPropertiesChanged += new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);

                    // The WCP control is only created for systems with a WPC provider.
                    // FillEncoders later shows it in place of the per-encoder controls.
                    if (base.m_electronic_system.WPCProvider != null)
                    {
                        this.m_wcp_control = new ivF1WCPControl();
                        this.m_wcp_control.ElectronicSystem = base.m_electronic_system;
                    }
                }
            }
        }

      
        /// <summary>
        /// A notice with no channel and an ACTIVED change always refills the encoders. Otherwise
        /// the notice counts only if it names the current physical channel, that channel is set,
        /// and the change is ACTIVED.
        /// </summary>
        private void OnElectronicSystemActivePhisicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs e)
        {
            if ((e.Channel == null) && ((e.Changed) == ivPhysicalChannel.Changes.ACTIVED))
            {
                FillEncoders();
                return;
            }

            if (e.Channel != m_physical_channel)
            {
                return;
            }

            if (m_physical_channel == null)
            {
                return;
            }

            if ((e.Changed) != ivPhysicalChannel.Changes.ACTIVED)
            {
                return;
            }

            FillEncoders();
        }
                
        public string Caption { get; set; }
        public WeifenLuo.WinFormsUI.Docking.DockState DockState { get; set; }
        #endregion
        
        private void OnActivePhisicalChannelChanged(object sender, EventArgs e)
        {
            SystemPhysicalChannelChanged();
        }
        /// <summary>
        /// Reads the system's active channel index. An index outside 0..PhysicalChannels.Count-1
        /// still updates m_channel_id, but m_physical_channel keeps its previous value and the
        /// encoders are not refilled.
        /// </summary>
        private void SystemPhysicalChannelChanged()
        {
            if (base.m_electronic_system == null)
            {
                return;
            }

            m_channel_id = base.m_electronic_system.ActivePhysicalChannel;

            if ((m_channel_id >= base.m_electronic_system.PhysicalChannels.Count) || (m_channel_id < 0))
            {
                return;
            }

            m_physical_channel = (ivF1PhysicalChannel)(base.m_electronic_system.PhysicalChannels[m_channel_id]);

            FillEncoders();
        }

        private void OnPhisicalChannelsCreated(object sender, EventArgs e)
        {

        }
        private void OnElectronicSystemStartedAcquisition(object sender, EventArgs e)
        {            
        }
        private void OnElectronicSystemStoppedAcquisition(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// BeginInvoke needs a window handle. Before the handle exists the notice is dropped;
        /// CreateHandle runs SystemConnected afterwards to catch up.
        /// </summary>
        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            //It could occur that this event were launched from a non graphic thread so we Invoke  to sinchronize  
            if (this.IsHandleCreated == true)            
                this.BeginInvoke(Disconnected);            
        }
        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            //It could occur that this event were launched from a non graphic thread so we Invoke  to sinchronize
            if (this.IsHandleCreated == true)
                this.BeginInvoke(Connected);               
        }
        private void OnConnected(object sender, EventArgs e)
        {
            SystemConnected();
        }
        /// <summary>
        /// Enables the existing controls first, then rebuilds them. The controls FillEncoders
        /// creates are never disabled, so they start enabled.
        /// </summary>
        private void SystemConnected()
        {
            EnableUI(true);
            FillEncoders();
        }
        private void OnDisconnected(object sender, EventArgs e)
        {
            SystemDisconnected();
        }
        /// <summary>
        /// Only disables the current controls. They stay in the panel with their last values.
        /// </summary>
        private void SystemDisconnected()
        {
            EnableUI(false);
        }

        
        /// <summary>
        /// Clears the conversion list before anything else, so it is left empty when there is no
        /// system. In that case the panel's controls are left as they were.
        /// </summary>
        private void FillEncoders()
        {
            m_enconders_conversion.Clear();

            if (base.m_electronic_system == null)
            {
                return;
            }

            // conversion factors *********************************************
            
            mutMachine machine = base.m_electronic_system.AcquisitionManager.Planning.Machine;
            mutReferenceSystem reference = base.m_electronic_system.AcquisitionManager.Planning.ReferenceSystem;
            int encoder_index = 0;
            EncoderConversion enc;

            // encoder_index counts only enabled encoders. An axis is matched by its Encoder value
            // against that count, not against i. For example, with encoders 0 and 2 enabled, board
            // encoder 2 pairs with the axis whose Encoder is 1.
            for(int i=0; i<base.m_electronic_system.Encoders.Count; i++)
            {
                ivF1EncoderInBoard electronic_encoder = (ivF1EncoderInBoard)base.m_electronic_system.Encoders[i];
                if (electronic_encoder.Encoder.Enable)
                {
                    enc = new EncoderConversion();
                    enc.TriggerEnable = (base.m_electronic_system.F1Configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES);
                    enc.Encoder = electronic_encoder;
                    enc.ConversionFactor = 1;
                    m_enconders_conversion.Add(enc);
                    enc.EncoderIndex = i;

                    // Every axis is scanned, so when several axes name the same encoder, the last
                    // one in machine.Axes sets the axis, factor and unit.
                    foreach (mutMachineAxis axis in machine.Axes)
                    {
                        if (axis.Encoder == encoder_index)
                        {
                            enc.Axis = axis;
                            enc.ConversionFactor = axis.PulsesToUnits;
                            if (axis.ReferenceAxis != mutReferenceAxis.Disabled)
                            {
                                // The reference axis enum value is used directly as the index into
                                // the reference system's axes.
                                enc.UserUnit = reference.Axes[(int)axis.ReferenceAxis].Unit;
                            }
                        }
                    }

                    encoder_index++;
                }
            }

            // ivF1EncoderControl ***********************************

            m_encoder_controls.Clear();
            // Both the control list and the panel are emptied before rebuilding. With a WPC
            // provider, m_encoder_controls stays empty, so EnableUI and the per-encoder refresh
            // have nothing to update.
            FlowLayoutPanel.Controls.Clear();

            if (base.m_electronic_system.WPCProvider != null)
            {
                FlowLayoutPanel.Controls.Add(m_wcp_control);
            }
            else
            {
                // i advances only for enabled encoders, matching the order of the conversion list
                // built above. The nth enabled encoder's control therefore gets the nth
                // conversion.
                int i = 0;
                foreach (ivF1EncoderInBoard encoder in base.m_electronic_system.Encoders)
                {
                    if (encoder.Encoder.Enable)
                    {
                        ivF1EncoderControl control = new ivF1EncoderControl();
                        control.ElectronicSystem = base.m_electronic_system;
                        control.EncoderConversor = m_enconders_conversion[i];
                        control.RefreshValues();
                        FlowLayoutPanel.Controls.Add(control);
                        m_encoder_controls.Add(control);
                        i++;
                    }                    
                }
            }
        }
        private void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            FillEncoders();
        }
        /// <summary>
        /// Acts only on the per-encoder controls; the WCP control is not affected.
        /// </summary>
        private void EnableUI(bool p)
        {
            foreach (ivF1EncoderControl to_update in m_encoder_controls)
            {
                to_update.Enabled = p;
            }
        }
        #region Frame Encoders Managemente

        /// <summary>
        /// Latest raw encoder values, written by UpdateLastFrame and read by RefreshEncoders. The
        /// array only ever grows.
        /// </summary>
        private int[] m_encoders;
        /// <summary>
        /// Resized together with m_encoders, but not filled in the code here.
        /// </summary>
        private int[] m_encoders_speed;
        /// <summary>
        /// Number of leading entries in m_encoders that the last frame marked valid. It is set to 0
        /// when reading a frame fails.
        /// </summary>
        private uint m_valid_encoders;        
        private List<EncoderConversion> m_enconders_conversion;
        private List<ivF1EncoderControl> m_encoder_controls;

        private ivF1WCPControl m_wcp_control;
        /// <summary>
        /// Last world-coordinate frame, handed to the WCP control on refresh.
        /// </summary>
        private int[] m_wcp_coordinates;

        /// <summary>
        /// TryEnter returns immediately when the lock is held, so a frame can be skipped. Every
        /// path that takes the lock releases it with Monitor.Exit before leaving.
        /// </summary>
        public void UpdateLastFrame()
        {
            if (Monitor.TryEnter(this))
            {
                if (m_physical_channel == null)
                {
                    Monitor.Exit(this);
                    return;
                }

                ivF1FocalLaw activeFocalLaw = m_physical_channel.ActiveFocalLaw;

                for (int logical_channel_number = 0; logical_channel_number < activeFocalLaw.LogicalChannels.Count; logical_channel_number++)
                {
                    ivLogicalChannel logical_channel = activeFocalLaw.LogicalChannels[logical_channel_number];
                    // Channels without a project or reconstructer manager cannot supply frames and
                    // are passed over.
                    if ((logical_channel == null) || (logical_channel.Project == null) || (logical_channel.Project.ReconstructerManager == null))
                    {
                        continue;
                    }

                    if (logical_channel.Channel.Monitor == true)
                    {
                        continue;
                    }

                    int[] encoders = null;
                    double[] dummy = null;
                    uint dummyU = 0;
                    // World coordinates are read from every eligible channel before the technique
                    // check. Channels of other techniques can update m_wcp_coordinates while the
                    // loop goes on.
                    if (logical_channel.Project.ReconstructerManager.GetWorldCoordsFrame(UInt32.MaxValue, logical_channel.Channel.Id, ref encoders, ref dummy, ref dummyU))
                    {
                        m_wcp_coordinates = encoders;
                    }

                    // The FW, AT and RAW branches do the same thing. The first channel with one of
                    // these techniques ends the loop, whether its frame read succeeds or not.
                    if (logical_channel.Channel.Technique == TechniqueType.FW)
                    {
                        if (logical_channel.Project.ReconstructerManager.GetEncodersFrame(uint.MaxValue, logical_channel.Channel.Id, out encoders, out m_valid_encoders) == true)
                        {
                            // Grows both buffers when needed; a frame shorter than the buffer
                            // leaves the old values after its end in place.
                            if (m_encoders.Length < encoders.Length)
                            {
                                m_encoders = new int[encoders.Length];
                                m_encoders_speed = new int[encoders.Length];
                            }
                            encoders.CopyTo(m_encoders, 0);

                            break;
                        }
                        else
                        {
                            m_valid_encoders = 0;
                            break;
                        }
                    }

                    if (logical_channel.Channel.Technique == TechniqueType.AT)
                    {
                        if (logical_channel.Project.ReconstructerManager.GetEncodersFrame(uint.MaxValue, logical_channel.Channel.Id, out encoders, out m_valid_encoders) == true)
                        {
                            if (m_encoders.Length < encoders.Length)
                            {
                                m_encoders = new int[encoders.Length];
                                m_encoders_speed = new int[encoders.Length];
                            }
                            encoders.CopyTo(m_encoders, 0);

                            break;
                        }
                        else
                        {
                            m_valid_encoders = 0;
                            break;
                        }
                    }

                    if (logical_channel.Channel.Technique == TechniqueType.RAW)
                    {
                        if (logical_channel.Project.ReconstructerManager.GetEncodersFrame(uint.MaxValue, logical_channel.Channel.Id, out encoders, out m_valid_encoders) == true)
                        {
                            if (m_encoders.Length < encoders.Length)
                            {
                                m_encoders = new int[encoders.Length];
                                m_encoders_speed = new int[encoders.Length];
                            }
                            encoders.CopyTo(m_encoders, 0);
                            break;
                        }
                        else
                        {
                            m_valid_encoders = 0;
                            break;
                        }
                    }
                }

                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Refreshes without taking the lock, unlike OnDrawLastFrame.
        /// </summary>
        public void RefreshLastFrame()
        {
            RefreshEncoders();
        }
        private void OnDrawLastFrame(object sender, EventArgs e)
        {
            if (Monitor.TryEnter(this))
            {
                if (m_physical_channel == null)
                {
                    Monitor.Exit(this);
                    return;
                }

                RefreshEncoders();

                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Skips the work while the control has zero width or height. Values are pushed for the
        /// first channel in the active focal law that is not null; the WCP coordinates are set on
        /// each pass until one of the listed techniques is reached.
        /// </summary>
        private void RefreshEncoders()
        {
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }

            if (m_physical_channel == null)
            {
                return;
            }

            ivLogicalChannel logical_channel = null;

            ivF1FocalLaw activeFocalLaw = m_physical_channel.ActiveFocalLaw;
            for (int logical_channel_number = 0; logical_channel_number < activeFocalLaw.LogicalChannels.Count; logical_channel_number++)
            {
                logical_channel = activeFocalLaw.LogicalChannels[logical_channel_number];
                if (logical_channel == null)
                {
                    continue;
                }

                if (this.m_wcp_control != null)
                {
                    this.m_wcp_control.Coordinates = m_wcp_coordinates;
                }

                switch (logical_channel.Channel.Technique)
                {
                    case TechniqueType.FW:
                    case TechniqueType.AT:
                    case TechniqueType.RAW:

                        // Writes at most the smallest of the valid count, the control count and
                        // the conversion count. For example, with 3 valid encoders and 2 controls,
                        // indices 0 and 1 are written and the loop stops at 2.
                        for (int physicalEnconderIdx = 0; physicalEnconderIdx < m_valid_encoders; physicalEnconderIdx++)
                        {
                            if (physicalEnconderIdx >= m_encoder_controls.Count)
                            {
                                break;
                            }

                            if (physicalEnconderIdx >= m_enconders_conversion.Count)
                            {
                                return;
                            }

                            m_encoder_controls[physicalEnconderIdx].Value = m_encoders[physicalEnconderIdx];
                        }
                        // A listed technique ends the refresh after one channel. Other techniques
                        // move on to the next channel.
                        return;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// A panel being shown again refreshes right away instead of waiting for the next frame.
        /// </summary>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                RefreshEncoders();
            }
        }
        /// <summary>
        /// Events that arrived before the handle existed were dropped by the IsHandleCreated
        /// checks. Once the handle exists, the connected state and the active channel are re-read
        /// here.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            SystemConnected();
            // Runs after SystemConnected, so an active channel found here triggers a second
            // FillEncoders.
            SystemPhysicalChannelChanged();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel;

        /// <summary>
        /// Releases the designer components container when disposing, then lets the base class
        /// finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a single scrolling panel that fills the control and holds the encoder or WCP
        /// controls, and hooks VisibleChanged to OnVisibleChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // FlowLayoutPanel
            // 
            this.FlowLayoutPanel.AutoScroll = true;
            this.FlowLayoutPanel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.FlowLayoutPanel.Name = "FlowLayoutPanel";
            this.FlowLayoutPanel.Size = new System.Drawing.Size(744, 472);
            this.FlowLayoutPanel.TabIndex = 0;
            // 
            // ivF1EncodersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FlowLayoutPanel);
            this.Name = "ivF1EncodersControl";
            this.Size = new System.Drawing.Size(744, 472);
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
