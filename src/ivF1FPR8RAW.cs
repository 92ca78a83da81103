/*
 * Shows and edits the raw A-scan settings of the active channel's focal law on an FPR8 module.
 * RefreshRAW reads the raw channel's settings into the controls, converting sample positions into
 * the channel's sound-path unit. The three event handlers send user changes for the active
 * physical channel through the electronic system's command processor. ElectronicSystem must be set
 * before any handler fires, because every handler reads it without a null check. EnableUI decides
 * which controls the user can operate.
 */
using ivF1.CommandServer;
using ivF1Commands.Entities;
using MutGUIKernel;
using mutKernel;
using NationalInstruments.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WivF1;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1FPR8RAW : ivCustomizableFormatUserControl
    {
        private ivF1 m_electronic_system;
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


        public ivF1FPR8RAW()
        {
            this.InitializeComponent();
        }

		/// <summary>
		/// Leaves every control untouched when the active focal law has no raw channel. The caller
		/// must pass a channel whose raw SettingRX is an ivSettingFPR8, or the cast throws.
		/// </summary>
		public void RefreshRAW(ivF1PhysicalChannel channel)
		{
			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
			if (focalLaw.ChannelRAW == null) return;
			ivSettingFPR8 settingFP = (ivSettingFPR8)focalLaw.ChannelRAW.SettingRX;

            this.RawEnableSwitch.Value = settingFP.RawSCAN.Enable;
			
			mutUnit unit = channel.SoundPathUnit;
            // For time units, each label gets the sampling frequency with one decimal, for example
            // the unit label followed by " (100.0 MHz)".
            if (unit.SubType == mutUnit.SubTypeUnit.TIME)
            {
                string samplingFrequency = string.Format(" ({0:F1} MHz)", focalLaw.ChannelFW.SamplingFrequency);
                LabelUnit1.Text = unit.Label + samplingFrequency;
                LabelUnit2.Text = unit.Label + samplingFrequency;
            }
            else
            {
                LabelUnit1.Text = unit.Label;
                LabelUnit2.Text = unit.Label;
            }
			
			double start = settingFP.RawSCAN.Start;
			double end = settingFP.RawSCAN.End;
			
			// Delay is Start converted from samples, and field is the span End minus Start
			// converted the same way. For example, Start 100 and End 1099 show a field of 999
			// samples in the chosen unit.
			this.RawStartEdit.Value = focalLaw.ChannelRAW.ConvertSampleToUnit(start, unit, null);
			this.RawFieldEdit.Value = focalLaw.ChannelRAW.ConvertSampleToUnit(end - start, unit, null);
            this.SamplesEdit.Value = settingFP.RawSCAN.LengthAfterCompression;
			// The sample count here includes both Start and End. With Start 100, End 1099 and
			// LengthAfterCompression 250, the ratio is 1000 / 250 = 4.0. Because the divisor is a
			// double, a length of zero gives infinity rather than an exception.
			this.CompressionEdit.Value = (settingFP.RawSCAN.End - settingFP.RawSCAN.Start + 1) / (double)settingFP.RawSCAN.LengthAfterCompression;
		}

        private void OnDelayRAWEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
			// Only changes whose Action is KeyPress are sent. The index check keeps the
			// PhysicalChannels lookup in range.
			if (e.Action == NationalInstruments.UI.Action.KeyPress && m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
			{
				ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                    return;
				ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
                if (focalLaw.ChannelRAW == null)
                    return;

                this.UseWaitCursor = true;
                
                ivF1CommandProcessor cmdProcessor = m_electronic_system.CommandServer.CommandProcessor;
                // The active channel index is cast to the request type. NewValue is sent as shown
                // in the control, in the unit that RefreshRAW set up.
                cmdProcessor.SetRawASCANDelay((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);

                this.UseWaitCursor = false;
			}
        }

        private void OnFieldRAWEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
			if (e.Action == NationalInstruments.UI.Action.KeyPress && m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
			{
				ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                    return;
				ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;

                this.UseWaitCursor = true;
                
                ivF1CommandProcessor cmdProcessor = m_electronic_system.CommandServer.CommandProcessor;
                cmdProcessor.SetRawASCANField((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);

                this.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Responds to every click without filtering by action, and sends the switch's current
        /// Value.
        /// </summary>
        private void OnRawEnable(object sender, EventArgs e)
        {
			if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
			{
				ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                    return;

                this.UseWaitCursor = true;
                
                ivF1CommandProcessor cmdProcessor = m_electronic_system.CommandServer.CommandProcessor;
                cmdProcessor.SetEnableRawASCAN((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.RawEnableSwitch.Value);

                this.UseWaitCursor = false;
			}
        }

        /// <summary>
        /// Samples and Compression stay disabled whatever the argument, since both are
        /// display-only.
        /// </summary>
        public void EnableUI(bool enable)
        {
            this.RawEnableSwitch.Enabled = enable;
            this.RawStartEdit.Enabled = enable;
            this.RawFieldEdit.Enabled = enable;
        }
    }
}
