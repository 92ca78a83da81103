/*
 * Hosts five calibration sub-controls in tabs: distance focal law, advanced, extrapolated,
 * interpolated and automatic. It hands the same electronic system, calibration object, calibration
 * channel and enable state to each of them. FillProperties creates or reuses the shared
 * calibration and remembers the physical channel it was given. The confirm and discard buttons
 * then commit or roll back shot changes on that calibration. Changing the combo selection refills
 * every tab with the remembered channel.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ivKernel;
using ivF1.FPA128M;
namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1ArrayChannelCalibration : UserControl
    {
        /// <summary>
        /// Shared scan calibration; every sub-control is given this same instance.
        /// </summary>
        private ivF1ScanCalibration m_calibration;
        private ivFPACalibrationChannel m_calibration_channel;
        private ivF1 m_electronic_system;
        /// <summary>
        /// Last channel passed to FillProperties; null until the first call, and reused when the
        /// combo selection changes.
        /// </summary>
        private ivF1PhysicalChannel m_physical_channel;

        public ivF1 ElectronicSystem
        {
            get
            {
               return m_electronic_system;
            }
            set
            {
                // Each sub-control receives the system before it is stored; the getter only
                // returns the stored value.
                ivF1ScanAdvancedCalibrationControl3.ElectronicSystem = value;
                this.ivF1DistanceFocalLawCalibrationControl1.ElectronicSystem = value;
                this.ivF1ScanExtrapolatedCalibrationControl.ElectronicSystem = value;
                this.ivF1ScanInterpolatedCalibrationControl1.ElectronicSystem = value;
                this.ivF1ScanAutomaticCalibrationControl1.ElectronicSystem = value;
                m_electronic_system = value;
            }
        }
        public ivF1ScanCalibration Calibration
        {
            get
            {
                return m_calibration;
            }
            set
            {
                // Pushed to every sub-control so all tabs edit one calibration object.
                this.ivF1ScanAdvancedCalibrationControl3.Calibration = value;
                this.ivF1DistanceFocalLawCalibrationControl1.Calibration = value;
                this.ivF1ScanExtrapolatedCalibrationControl.Calibration = value;
                this.ivF1ScanInterpolatedCalibrationControl1.Calibration = value;
                this.ivF1ScanAutomaticCalibrationControl1.Calibration = value;
                m_calibration = value;
            }
        }

        public ivF1ArrayChannelCalibration()
        {
            InitializeComponent();
            // Selects the first combo item so the list has a selection from the start; the channel
            // field is set on its own just below.
            ComboBoxChannelCalibrated.SelectedIndex = 0;
            m_calibration_channel = ivFPACalibrationChannel.ALL;
            m_physical_channel = null;
        }

        /// <summary>
        /// Only refreshes measurements in each tab; the calibration object is left untouched.
        /// </summary>
        public void FillMeasures(ivF1PhysicalChannel channel)
        {
            this.ivF1DistanceFocalLawCalibrationControl1.FillMeasures(channel);
            this.ivF1ScanAdvancedCalibrationControl3.FillMeasures(channel);
            this.ivF1ScanExtrapolatedCalibrationControl.FillMeasures(channel);
            this.ivF1ScanInterpolatedCalibrationControl1.FillMeasures(channel);
            this.ivF1ScanAutomaticCalibrationControl1.FillMeasures(channel);
            
        }

        public void FillProperties(ivF1PhysicalChannel channel)
        {
            // A fresh calibration is built if none exists, if it belongs to a different channel
            // object (reference comparison), or if the scan's shot count no longer matches, e.g.
            // 64 calibrated shots against a scan that now has 128; otherwise the existing one and
            // its uncommitted shot changes are kept.
            if (Calibration == null)
            {
                Calibration = new ivF1ScanCalibration(ElectronicSystem, channel);
                Calibration.UnifySoundVelocity();
            }
            else if (!ReferenceEquals(Calibration.Channel, channel) || channel.Scan.Shots.Count != Calibration.Shots.Count)
            {
                Calibration = new ivF1ScanCalibration(ElectronicSystem, channel);
                Calibration.UnifySoundVelocity();
            }

            // Every sub-control must hold this instance before its own FillProperties runs.
            ivF1ScanAdvancedCalibrationControl3.Calibration = Calibration;
            this.ivF1DistanceFocalLawCalibrationControl1.Calibration = Calibration;
            this.ivF1ScanExtrapolatedCalibrationControl.Calibration = Calibration;
            this.ivF1ScanInterpolatedCalibrationControl1.Calibration = Calibration;
            this.ivF1ScanAutomaticCalibrationControl1.Calibration = Calibration;

            this.ivF1DistanceFocalLawCalibrationControl1.FillProperties(channel);

            ivF1ScanAdvancedCalibrationControl3.FillProperties(channel);
            
            this.ivF1ScanExtrapolatedCalibrationControl.FillProperties(channel);
            this.ivF1ScanInterpolatedCalibrationControl1.FillProperties(channel);
            this.ivF1ScanAutomaticCalibrationControl1.FillProperties(channel);
            
            // Stored after the tabs are filled, so a later combo change can refill with the same
            // channel.
            this.m_physical_channel = channel;
            
        }

        /// <summary>
        /// Also toggles the confirm and discard buttons, which the designer creates disabled.
        /// </summary>
        public void EnableUI(bool p)
        {
            this.ivF1ScanAdvancedCalibrationControl3.EnableUI(p);
            this.ivF1DistanceFocalLawCalibrationControl1.EnableUI(p);
            this.ivF1ScanExtrapolatedCalibrationControl.EnableUI(p);
            this.ivF1ScanInterpolatedCalibrationControl1.EnableUI(p);
            this.ivF1ScanAutomaticCalibrationControl1.EnableUI(p);

            buttonConfirmCalibration.Enabled = p;
            buttonCancelCalibration.Enabled = p;
        }

        private void OnComboBoxChannelCalibrated(object sender, EventArgs e)
        {
            // The combo index is cast straight to the enum, so the item order must follow the
            // enum's values.
            m_calibration_channel = (ivFPACalibrationChannel)ComboBoxChannelCalibrated.SelectedIndex;
            ivF1ScanAdvancedCalibrationControl3.CalibrationChannel = m_calibration_channel;
            this.ivF1DistanceFocalLawCalibrationControl1.CalibrationChannel = m_calibration_channel;
            this.ivF1ScanExtrapolatedCalibrationControl.CalibrationChannel = m_calibration_channel;
            this.ivF1ScanInterpolatedCalibrationControl1.CalibrationChannel = m_calibration_channel;
            this.ivF1ScanAutomaticCalibrationControl1.CalibrationChannel = m_calibration_channel;
            // Refills the tabs so they reflect the newly selected calibration channel.
            this.FillProperties(m_physical_channel);
        }

        private void buttonConfirmCalibration_Click(object sender, EventArgs e)
        {
            // Does nothing until FillProperties has created a calibration.
            if(Calibration!=null)
            {
                this.Cursor = Cursors.WaitCursor;
                this.Calibration.CommitShotChanges();
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonCancelCalibration_Click(object sender, EventArgs e)
        {
            if (Calibration != null)
            {
                this.Cursor = Cursors.WaitCursor;
                // Frame writing stays off while changes are discarded and observers are notified;
                // the finally block turns it back on even if a step throws.
                try
                {
                    this.Calibration.EnableWriteFrames(false);
                    this.Calibration.DiscardShotChanges();
                    this.Cursor = Cursors.Default;
                    // The reconstructer setup is refreshed only when the FPA128M RX setting has a
                    // metachannel.
                    if (((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW) != null)
                    {
                        (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
                    }

                    // Tells the electronic system that this channel's calibration changed, so
                    // dependent views can update.
                    this.m_electronic_system.OnActivePhysicalChannelPropertiesChanged((ivPhysicalChannel)m_calibration.Channel,ivPhysicalChannel.Changes.Calibration,-1);
                }
                finally
                {
                    this.Calibration.EnableWriteFrames(true);
                }
            }
        }

        public void UpdateLastFrame()
        {
            // Null check before forwarding the last-frame update to the automatic calibration tab.
            if(this.ivF1ScanAutomaticCalibrationControl1!=null)
            {
                this.ivF1ScanAutomaticCalibrationControl1.UpdateLastFrame();
            }
        }
    }
}
