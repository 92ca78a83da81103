/*
 * Shows a cylindrical position (rho, theta, zeta) in an embedded display control for the active
 * physical channel of an ivF1 acquisition system. Assigning ElectronicSystem subscribes to the
 * system's events. Connection changes are posted to the UI thread with BeginInvoke. Programming,
 * channel or conversion changes call FillMachinePositions, which builds one axis conversion per
 * enabled encoder from the planning's machine and units. A redraw (RefreshLastFrame,
 * OnDrawLastFrame or becoming visible) asks the first suitable logical channel's reconstructer for
 * world coordinates and pushes them into the display. The conversion list, position array and
 * valid count are shared with GetWorldCoordsFrame by reference, and a Monitor on this guards the
 * read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Threading;
using mutKernel;
using ivKernel;
using WeifenLuo.WinFormsUI.Docking;

namespace ivF1
{
	[ToolboxItem(false)]
	public partial class ivF1MachinePositionControl : ivF1AcquisitionSystemControl, ivPanelControl
	{
		#region Private Variables
	    /// <summary>
	    /// Index into PhysicalChannels of the active channel; it is -1 until
	    /// SystemPhysicalChannelChanged reads it, and it can keep an out-of-range value that was
	    /// rejected there.
	    /// </summary>
	    int m_channel_id;
		ivF1PhysicalChannel m_physical_channel;
		EventHandler DrawLastFrame;
        /// <summary>
        /// Filled by GetWorldCoordsFrame; GetCylindricalCoordinates reads entries 0, 1 and 2 as
        /// rho, theta and zeta.
        /// </summary>
        double[] m_machine_positions;
        /// <summary>
        /// Holds one entry per enabled encoder, in Encoders order; FillMachinePositions rebuilds it
        /// and it is passed by reference to GetWorldCoordsFrame.
        /// </summary>
        List<MachineAxisConversion> m_machine_conversion;
        /// <summary>
        /// Passed by reference to GetWorldCoordsFrame and reset to 0 when that call returns false.
        /// </summary>
        uint m_valid_machine_positions;
		#endregion


        #region INotifyImageTextChanged Members
        public System.Drawing.Icon Icon
        {
            get;
            set;
        }

        public System.Drawing.Image LargeImage
        {
            get;
            set;
        }

        public System.Drawing.Image SmallImage
        {
            get;
            set;
        }

        public PanelGoup GroupType
        {
            get;
            set;
        }
        #endregion

		#region Constructors
		public ivF1MachinePositionControl()
		{
            Caption = "TCP Cylindrical Position";
            DockState = DockState.DockLeftAutoHide;
            GroupType = PanelGoup.ReportTools;

            LargeImage = global::ivF1.Properties.Resources.CylindicalCoordinates32x32;
            SmallImage = global::ivF1.Properties.Resources.CylindicalCoordinates16x16;

			InitializeComponent();

            m_machine_conversion = new List<MachineAxisConversion>();

			m_channel_id = -1;
			m_physical_channel = null;


            m_machine_positions = new double[3];
            m_valid_machine_positions = 0;

			// Connected and Disconnected need handlers before any system event fires, because
			// OnElectronicSystemConnected and OnElectronicSystemDisconnected post these delegates
			// with BeginInvoke.
			DrawLastFrame = new EventHandler(OnDrawLastFrame);
			Connected = new EventHandler(OnConnected);
			Disconnected = new EventHandler(OnDisconnected);
		}
		#endregion

		#region ActiveX
		#region Conversion
		public ivAcquisitionSystem ElectronicSystem
		{
			get
			{
				return m_electronic_system;
			}
			// A null value unsubscribes every handler from the current system and forgets the
			// tracked channel. Any other value must be an ivF1, since the cast throws otherwise,
			// and all handlers are subscribed to it. Its channel is picked up later through
			// ActivePhysicalChannelChanged or CreateHandle.
			set
			{
				// Remove events handlers
				if (value == null)
				{
					// Remove events handlers
					if (m_electronic_system != null)
					{
                        m_electronic_system.AfterProgram -= new EventHandler(OnElectronicSystemProgrammed);
						m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
						m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
						m_electronic_system.StartedAcquisition -= new EventHandler(OnElectronicSystemStartedAcquisition);
						m_electronic_system.StopedAcquisition -= new EventHandler(OnElectronicSystemStoppedAcquisition);
						m_electronic_system.PhysicalChannelsCreated -= new EventHandler(OnPhisicalChannelsCreated);
						m_electronic_system.ActivePhysicalChannelChanged -= new EventHandler(OnActivePhisicalChannelChanged);
						m_electronic_system.ActivePhysicalChannelPropertiesChanged -= new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
					}

					m_electronic_system = null;
					m_physical_channel = null;

					// Return
					return;
				}


				// Store the new Electronic system
				m_electronic_system = (ivF1)value;

				// Add events handlers
                m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
				m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
				m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
				m_electronic_system.StartedAcquisition += new EventHandler(OnElectronicSystemStartedAcquisition);
				m_electronic_system.StopedAcquisition += new EventHandler(OnElectronicSystemStoppedAcquisition);
				m_electronic_system.PhysicalChannelsCreated += new EventHandler(OnPhisicalChannelsCreated);
				m_electronic_system.ActivePhysicalChannelChanged += new EventHandler(OnActivePhisicalChannelChanged);
				m_electronic_system.ActivePhysicalChannelPropertiesChanged += new ivPhysicalChannelPropertiesChange(OnElectronicSystemActivePhisicalChannelPropertiesChanged);
			}
		}

		void OnElectronicSystemActivePhisicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs e)
		{
            // A Conversions change with no channel rebuilds the list whatever channel is tracked.
            // Any other change counts only when it is for the tracked, non-null channel and
            // touches conversions.
            if ((e.Channel == null) && (e.Changed == ivPhysicalChannel.Changes.Conversions))
            {
                FillMachinePositions();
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
			if (e.Changed != ivPhysicalChannel.Changes.Conversions)
			{
				return;
			}
			FillMachinePositions();
		}
		#endregion



		public string Caption { get; set; }

		public DockState DockState { get; set; }



		void OnActivePhisicalChannelChanged(object sender, EventArgs e)
		{
			SystemPhysicalChannelChanged();
		}

		private void SystemPhysicalChannelChanged()
		{
			if (m_electronic_system == null)
			{
				return;
			}
			m_channel_id = m_electronic_system.ActivePhysicalChannel;

			// An out-of-range index, for example -1 when no channel is active, leaves the previous
			// m_physical_channel and conversion list in place.
			if (m_channel_id >= m_electronic_system.PhysicalChannels.Count || m_channel_id < 0)
			{
				return;
			}
			m_physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_channel_id];

			FillMachinePositions();
		}


		void OnPhisicalChannelsCreated(object sender, EventArgs e)
		{

		}

		void OnElectronicSystemStartedAcquisition(object sender, EventArgs e)
		{
		}
		void OnElectronicSystemStoppedAcquisition(object sender, EventArgs e)
		{
		}
		void OnElectronicSystemDisconnected(object sender, EventArgs e)
		{
			// BeginInvoke needs a window handle, so before one exists the notification is skipped
			// and CreateHandle catches up later.
			if (IsHandleCreated)
			{
				BeginInvoke(Disconnected);
			}
		}
		void OnElectronicSystemConnected(object sender, EventArgs e)
		{
			if (IsHandleCreated)
			{
				BeginInvoke(Connected);
			}
		}

		private void OnConnected(object sender, EventArgs e)
		{
			SystemConnected();
		}

		private void SystemConnected()
		{
			EnableUI(true);
			FillMachinePositions();
		}

		void OnDisconnected(object sender, EventArgs e)
		{
			SystemDisconnected();
		}

		private void SystemDisconnected()
		{
			EnableUI(false);

		}




		void FillMachinePositions()
		{

			// Cleared first so that a missing system leaves an empty list rather than stale
			// conversions.
			m_machine_conversion.Clear();

            if (m_electronic_system == null)
            {
                return;
            }

            mutMachine machine = m_electronic_system.AcquisitionManager.Planning.Machine;
            mutMeasureUnits measure_units = m_electronic_system.AcquisitionManager.Planning.MeasureUnits;
            mutReferenceSystem referenceSystem = m_electronic_system.AcquisitionManager.Planning.ReferenceSystem;

            if (measure_units != null)
            {
                WCPCylindricalMachinePositionControl.AngularUnit = measure_units.GetDefault(mutUnit.UnitsType.ANGULAR);
                WCPCylindricalMachinePositionControl.LengthUnit = measure_units.GetDefault(mutUnit.UnitsType.LENGTH);
            }

            // i counts only enabled encoders, so axis.Encoder is matched against the position
            // among enabled encoders. For example, with encoders A (enabled), B (disabled) and C
            // (enabled), an axis with Encoder 1 binds to C.
            int i = 0;
            
            MachineAxisConversion machen_conv;

            foreach (ivF1EncoderInBoard encoder_c in m_electronic_system.Encoders)
            {   
                if (encoder_c.Encoder.Enable == false)
                {
                    continue;
                }

                machen_conv = new MachineAxisConversion();
                // The factor stays 1.0 when no machine axis refers to this encoder. A matching
                // axis replaces it with its PulsesToUnits, and if several axes match, the last one
                // wins.
                machen_conv.ConversionFactor = 1.0;
                m_machine_conversion.Add(machen_conv);

                foreach (mutMachineAxis axis in machine.Axes)
                {
                    int edi_index = m_electronic_system.Encoders.IndexOf(encoder_c);
                    if (axis.Encoder == i)
                    {
                        machen_conv.Axis = axis;
                        machen_conv.ConversionFactor = axis.PulsesToUnits;

                        // UserUnit comes from the reference system axis indexed by the enum value;
                        // it stays unset for axes whose reference axis is Disabled.
                        if (axis.ReferenceAxis != mutReferenceAxis.Disabled)
                        {
                            machen_conv.UserUnit = referenceSystem.Axes[(int)axis.ReferenceAxis].Unit;
                        }
                    }
                }
                i++;
            }


		}

        void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            FillMachinePositions();
        }

		void EnableUI(Boolean p)
		{
		}

        /// <summary>
        /// Draw last frame evente from eletronic system
        /// </summary>
		public void UpdateLastFrame()
		{
		}

        /// <summary>
        /// Refresh las frame
        /// </summary>
		public void RefreshLastFrame()
		{
			RefreshMachineAxisPositions();
		}

        /// <summary>
        /// Draw last frame eveent from main panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		void OnDrawLastFrame(object sender, EventArgs e)
		{
			// Skips this frame instead of waiting when another thread holds the lock. The nested
			// TryEnter in GetCylindricalCoordinates still succeeds, because Monitor is re-entrant
			// for the thread that owns it.
			if (Monitor.TryEnter(this) == false)
			{
				return;
			}

			if (m_physical_channel == null)
			{
				Monitor.Exit(this);
				return;
			}

			RefreshMachineAxisPositions();

			// Unlock
			Monitor.Exit(this);

		}

        void RefreshMachineAxisPositions()
        {
            double position_rho;
            double position_theta;
            double position_zeta;

            Rectangle clientRect = ClientRectangle;
            // A client area with zero width or height skips the update entirely.
            if (clientRect.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }

            if (m_physical_channel == null)
            {
                return;
            }


            position_rho = 0.0;
            position_theta = 0.0;
            position_zeta = 0.0;

            // Every path that finds no rotation coordinates leaves the outputs at 0.0, and the
            // display then shows zeros.
            GetCylindricalCoordinates(out position_rho, out position_theta, out position_zeta);


            WCPCylindricalMachinePositionControl.RhoPosition = position_rho;
            WCPCylindricalMachinePositionControl.ThetaPosition = position_theta;
            WCPCylindricalMachinePositionControl.ZetaPosition = position_zeta;

             WCPCylindricalMachinePositionControl.UpdateData();
        }

        private bool GetCylindricalCoordinates(out double position_rho, out double position_theta,
                        out double position_zeta)
        {
            position_rho = 0.0;
            position_theta = 0.0;
            position_zeta = 0.0;

            // When the lock is busy the method gives up at once and the outputs stay 0.0.
            if (Monitor.TryEnter(this))
            {
                if (m_physical_channel == null)
                {
                    Monitor.Exit(this);
                    return false;
                }

                ivF1FocalLaw focal_law = m_physical_channel.ActiveFocalLaw;

                // Only the first logical channel that passes the checks below is queried; the loop
                // ends after that single GetWorldCoordsFrame call, whatever its result.
                for (int i = 0; i < focal_law.LogicalChannels.Count; ++i)
                {
                     ivKernel.ivFocalLaw.ivLogicalChannel logical_channel = focal_law.LogicalChannels[i];

                     if (logical_channel == null)
                     {
                         continue;
                     }
                     if (logical_channel.Project == null)
                     {
                         continue;
                     }
                     if (logical_channel.Project.ReconstructerManager == null)
                     {
                         continue;
                     }
                     if (logical_channel.Channel.Monitor == true)
                     {
                         continue;
                     }

                     // The ref arguments let the reconstructer fill, or replace, the conversion
                     // list, the position array and the valid count held by this control.
                     if (true == logical_channel.Project.ReconstructerManager.GetWorldCoordsFrame(
                         uint.MaxValue,
                         logical_channel.Channel.Id,
                         ref this.m_machine_conversion,
                         ref this.m_machine_positions,
                         ref this.m_valid_machine_positions
                         ))
                     {
                         if (logical_channel.Project.InspectionPlanning == null)
                         {
                             break;
                         }
                         mutInspectionPlanning.InspectionPlanningType e_InspectionPlanningType;
                         e_InspectionPlanningType = logical_channel.Project.InspectionPlanning.Type;
                         // Positions are copied only for ROTATION and ROTATION_IMAGE plannings;
                         // any other type, or a missing planning, leaves zeros even though the
                         // frame was read.
                         if (e_InspectionPlanningType !=
                            mutInspectionPlanning.InspectionPlanningType.ROTATION &&
                            e_InspectionPlanningType !=
                            mutInspectionPlanning.InspectionPlanningType.ROTATION_IMAGE)
                         {
                             break;
                         }
                         position_rho = this.m_machine_positions[0];
                         position_theta = this.m_machine_positions[1];
                         position_zeta = this.m_machine_positions[2];
                         break;
                     }
                     else
                     {
                         // A failed read marks no machine positions as valid.
                         this.m_valid_machine_positions = 0;
                         break;
                     }
                }
                // Unlock
                Monitor.Exit(this);
            }
            return false;
        }
		#endregion


        private void OnVisibleChanged(object sender, EventArgs e)
        {
            // Refreshes only when the control becomes visible, not when it is hidden.
            if (Visible == false)
            {
                return;
            }

            RefreshMachineAxisPositions();
        }

        /// <summary>
        /// Once the handle exists, the UI is enabled, conversions are built and the active channel
        /// is resolved. This covers connection events that OnElectronicSystemConnected skipped
        /// before the handle existed.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            SystemConnected();

            SystemPhysicalChannelChanged();
        }

        private void ivF1WCPCylindricalMachinePositionControl1_Load(object sender, EventArgs e)
        {

        }

    }

    /// <summary>
    /// Links one enabled encoder to a machine axis. ConversionFactor is the matched axis's
    /// PulsesToUnits, or 1.0 when none matches, and UserUnit is the reference-system unit of that
    /// axis.
    /// </summary>
    public class MachineAxisConversion
    {
        public int MachinePositionIndex { get; set; }

	// Conversion Factor
	public double ConversionFactor
	{
	    get;
	    set;
	}
	public mutUnit UserUnit
	{
	    get;
	    set;
	}
	public mutMachineAxis Axis
	{
	    get;
	    set;
	}
    }
}
