/*
 * Panel for the raw A-scan settings of the active physical channel when that channel uses the
 * FPA128M module. RefreshRAW copies the active shot's receive focal law and its RAW channel
 * settings into the controls, converting sample positions into the channel's sound-path unit.
 * Edits to delay and field, and clicks on the enable switch, do not change settings directly: they
 * are sent through the electronic system's command processor for the active channel.
 * ElectronicSystem must be set before any user event fires, because every handler reads it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1FPA128MRAW : MutGUIKernel.ivCustomizableFormatUserControl
    {
        #region Data
        /// <summary>
        /// Null until the owner assigns ElectronicSystem.
        /// </summary>
        private ivF1 m_electronic_system = null;
        #endregion        
    
        #region Access
        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system;                

            }
            set
            {
                m_electronic_system = value;                
            }
        }
        #endregion
    
        #region Constructor / Destructor
        public ivF1FPA128MRAW()
        {
            InitializeComponent();                       
        }        
        #endregion

        #region Update
        /// <summary>
        /// The active shot's focal law must have a RAW channel; if it has none, the method returns
        /// without touching any control, so the previous values stay on screen.
        /// </summary>
        public void RefreshRAW(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw focallaw = channel.Scan.Shots[channel.ActiveShot].FocalLawRX as ivF1FocalLaw;
            if (focallaw.ChannelRAW == null)
                return;

            ivSettingFPA128M settings = (ivSettingFPA128M)focallaw.ChannelRAW.SettingRX;         
            RawEnableSwitch.Value = settings.RawSCAN.Enable;

            mutKernel.mutUnit unit = channel.SoundPathUnit;            
            if(unit.SubType == mutKernel.mutUnit.SubTypeUnit.Samples)
            {
                // Sample units get the sampling frequency appended with one decimal; a unit label
                // of samples at 50 MHz becomes "samples (50.0 MHz)".
                string sampling_frequency = string.Format(" ({0:F1} MHz)", (focallaw.ChannelFW as mutKernel.mutChannel).SamplingFrequency);
                LabelUnit1.Text = unit.Label + sampling_frequency;
                LabelUnit2.Text = unit.Label + sampling_frequency;
            }
            else
            {                
                LabelUnit1.Text = unit.Label;
                LabelUnit2.Text = unit.Label;
            }

            double start = (double)settings.RawSCAN.Start;
            double end = (double)settings.RawSCAN.End;
            // Delay is the start sample and field is end minus start, each converted to the
            // display unit; Start 100 and End 599 give a delay of 100 and a field of 499 samples
            // before conversion.
            RawStartEdit.Value = focallaw.ChannelRAW.ConvertSampleToUnit(start, unit, null);
            RawFieldEdit.Value = focallaw.ChannelRAW.ConvertSampleToUnit(end - start, unit, null);
            SamplesEdit.Value = settings.RawSCAN.LengthAfterCompression;
            // Compression is the inclusive sample count divided by the compressed length: Start
            // 100, End 599 and LengthAfterCompression 250 give 500 / 250 = 2.0.
            CompressionEdit.Value = ((double)(settings.RawSCAN.End - settings.RawSCAN.Start + 1) / (double)settings.RawSCAN.LengthAfterCompression);
        }
        #endregion

        #region Events
        private void OnDelayRAWEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // Changes not made by the user, such as values written by RefreshRAW, are ignored, so
            // a refresh sends no command back.
            if (e.Action != NationalInstruments.UI.Action.UserAction)
                return;

            // An out-of-range active index, including a negative one, makes the handler do
            // nothing.
            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel] as ivF1PhysicalChannel;
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;
            
            ivF1FocalLaw focallaw = channel.Scan.Shots[channel.ActiveShot].FocalLawRX as ivF1FocalLaw;
            if (focallaw.ChannelRAW == null)
                return;
            // The wait cursor covers the command call; e.NewValue is passed on as shown in the
            // display unit, with no conversion back to samples here.
            this.UseWaitCursor = true;
            global::ivF1.CommandServer.ivF1CommandProcessor ce = m_electronic_system.CommandServer.CommandProcessor;
            ce.SetRawASCANDelay(m_electronic_system.ActivePhysicalChannel, e.NewValue);
            this.UseWaitCursor = false;

        }
        
        private void OnFieldRAWEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != NationalInstruments.UI.Action.UserAction)
                return;

            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel] as ivF1PhysicalChannel;
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            if (focallaw.ChannelRAW == null)
                return;

            this.UseWaitCursor = true;
            global::ivF1.CommandServer.ivF1CommandProcessor ce = m_electronic_system.CommandServer.CommandProcessor;
            ce.SetRawASCANField(m_electronic_system.ActivePhysicalChannel, e.NewValue);
            this.UseWaitCursor = false;
        }

        private void OnRawEnable(object sender, EventArgs e)
        {
            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel] as ivF1PhysicalChannel;
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            if (focallaw.ChannelRAW == null)
                return;

            this.UseWaitCursor = true;
            global::ivF1.CommandServer.ivF1CommandProcessor ce = m_electronic_system.CommandServer.CommandProcessor;
            // Sends the switch's Value as it stands when Click is handled.
            ce.SetEnableRawASCAN(m_electronic_system.ActivePhysicalChannel, RawEnableSwitch.Value);
            this.UseWaitCursor = false;
        }
        #endregion        

        /// <summary>
        /// Affects only the switch and the delay and field edits; samples and compression remain
        /// read-only indicators.
        /// </summary>
        public void EnableUI(bool enable)
        {
            RawEnableSwitch.Enabled = enable;
            RawStartEdit.Enabled = enable;
            RawFieldEdit.Enabled = enable;            
        }
    }
}
