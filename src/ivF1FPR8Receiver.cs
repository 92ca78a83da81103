/*
 * Shows and edits the receive settings of a channel whose receive module is the FPR8: analog gain,
 * digital gain, their total, mute enable and length, and extended range. RefreshReceiver copies a
 * channel's setting into the controls, and each event handler sends a user's edit to the command
 * processor of the system stored in ElectronicSystem. Most handlers skip ProgrammaticChange
 * events, so the values RefreshReceiver writes are not sent back as commands. ElectronicSystem
 * must be set before RefreshReceiver or any handler runs, because all of them dereference it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MutGUIKernel;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;


using ivF1.CommandServer;
using ivF1Commands.Entities;

using mutKernel;
using WivF1;
using ivF1;



namespace ivF1
{
    [ToolboxItem( false )]
    public partial class ivF1FPR8Receiver : ivCustomizableFormatUserControl
    {
        /// <summary>
        /// System whose active channel index, channel list and command processor every handler
        /// uses; it stays null until the ElectronicSystem setter runs.
        /// </summary>
        private ivF1 m_electronic_system;
        public ivF1 ElectronicSystem
        {
            set
            {
                    m_electronic_system = value;
            }
            get
            {
                return m_electronic_system;
            }
        }
        public ivF1FPR8Receiver()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Returns early and leaves every control unchanged if the focal law lacks ChannelFW or
        /// ChannelRAW, or if the receive module is not FPR8. Gains are stored in tenths of a dB and
        /// shown in dB.
        /// </summary>
        public void RefreshReceiver(ivF1PhysicalChannel channel)
        {
			ivF1FocalLaw focalLaw=channel.ActiveFocalLaw;
			if(focalLaw.ChannelFW==null ||focalLaw.ChannelRAW==null)return;
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
            // The mute length box is editable only while mute is enabled. Each Enabled flag is
            // checked before it is written, so a flag is only set when it actually changes.
            if(setting.Mute.Enable)
            {if(!MuteLengthEdit.Enabled)MuteLengthEdit.Enabled=true;}
            else
            {if(MuteLengthEdit.Enabled)MuteLengthEdit.Enabled=false;}
            if(!MuteEnableSwitch.Enabled)MuteEnableSwitch.Enabled=true;
            // Gain controls are only switched here in calibration mode: disabled in logarithmic
            // signal mode, enabled otherwise. Outside calibration mode they keep whatever state
            // EnableUI last gave them.
            if(m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                if (setting.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
                {
                    if (NumericEditDB.Enabled) NumericEditDB.Enabled = false;
                    if (NumericEditDigitalDB.Enabled) NumericEditDigitalDB.Enabled = false;
                    if (KnobDB.Enabled) KnobDB.Enabled = false;
                    if (KnobDigitalDB.Enabled) KnobDigitalDB.Enabled = false;
                }
                else
                {
                    if (!NumericEditDB.Enabled) NumericEditDB.Enabled = true;
                    if (!NumericEditDigitalDB.Enabled) NumericEditDigitalDB.Enabled = true;
                    if (!KnobDB.Enabled) KnobDB.Enabled = true;
                    if (!KnobDigitalDB.Enabled) KnobDigitalDB.Enabled = true;
                }
            }
            // The extended range handler listens to Click rather than to a value change, so
            // setting Value here does not go through it.
            ExtendedRangeSwitch.Value = setting.ExtendedRange;
            // Logarithmic mode shows zero in all five gain displays instead of the stored gains.
            if (setting.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
            {
                KnobDB.Value = 0;
                NumericEditDB.Value = 0;
                TotalGainEdit.Value = 0;
                KnobDigitalDB.Value = 0;
                NumericEditDigitalDB.Value = 0;
            }
            else
            {
                // Example: Gain 350 and DigitalGain 120 show 35.0 dB analog, 12.0 dB digital and
                // 47.0 dB total. The designer sets every gain control to coerce out-of-range
                // values, so a total above 120 dB shows as 120.
                KnobDB.Value = setting.Gain/10d;
                NumericEditDB.Value = setting.Gain/10d;
                TotalGainEdit.Value = setting.Gain/10d + setting.DigitalGain /10d ;
                KnobDigitalDB.Value = setting.DigitalGain /10d ;
                NumericEditDigitalDB.Value = setting.DigitalGain/10d ;
            }
			// Mute length is stored in samples and shown in the channel's sound path unit, and the
			// unit label shows that unit's name.
			mutUnit unit =channel.SoundPathUnit;
			LabelUnit1.Text=unit.Label;
			MuteEnableSwitch.Value=setting.Mute.Enable;
			// The conversion needs both ChannelFW and ChannelRAW, which is why the method returns
			// early when either is null.
			MuteLengthEdit.Value=focalLaw.ChannelFW.ConvertSampleToUnit(setting.Mute.Length,unit,focalLaw.ChannelRAW);
        }

		/// <summary>
		/// Sends the knob's new value in dB, not in tenths, as the analog gain of the active
		/// channel. The active index must lie inside PhysicalChannels and the channel's module must
		/// be FPR8, otherwise nothing is sent.
		/// </summary>
		void OnKnobDBAfterChangeValue( object sender, AfterChangeNumericValueEventArgs e )
		{
            if (e.Action != NationalInstruments.UI.Action.ProgrammaticChange)
            {
                if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel
                    < m_electronic_system.PhysicalChannels.Count)
                {
                    ivF1PhysicalChannel channel =
                        (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                    ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                    processor.SetAnalogGain
                        ((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
                }
            }
		}

		/// <summary>
		/// Sends the same analog gain command as the knob. Knob and box only show the same value
		/// again once RefreshReceiver runs.
		/// </summary>
		void OnNumericEditDBAfterChangeValue( object sender, AfterChangeNumericValueEventArgs e )
		{
            if (e.Action != NationalInstruments.UI.Action.ProgrammaticChange)
            {
                if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel
                    < m_electronic_system.PhysicalChannels.Count)
                {
                    ivF1PhysicalChannel channel =
                        (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                    ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                    processor.SetAnalogGain
                        ((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
                }
            }
		}

        /// <summary>
        /// Sends the switch's current Value rather than data from the event arguments.
        /// </summary>
        private void OnMuteEnableStateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action != NationalInstruments.UI.Action.ProgrammaticChange)
            {
                if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel
                    < m_electronic_system.PhysicalChannels.Count)
                {
                    ivF1PhysicalChannel channel =
                        (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                    ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                    processor.SetMuteEnable((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, MuteEnableSwitch.Value);
                }
            }
        }
        /// <summary>
        /// Sends the edited length in the displayed unit; no conversion back to samples is done
        /// here, unlike the sample-to-unit conversion in RefreshReceiver.
        /// </summary>
        private void OnMuteLengthAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != NationalInstruments.UI.Action.ProgrammaticChange)
            {
                if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel
                    < m_electronic_system.PhysicalChannels.Count)
                {
                    ivF1PhysicalChannel channel =
                        (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                    ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                    processor.SetMuteLength
                        ((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
                }
            }
        }


        /// <summary>
        /// Runs on each Click with no ProgrammaticChange check and sends the switch's Value as read
        /// after the click. The checks on channel index and module type match those of the other
        /// handlers.
        /// </summary>
        private void OnExtendedRange(object sender, EventArgs e)
        {
            if (m_electronic_system.ActivePhysicalChannel >= 0 && (m_electronic_system.ActivePhysicalChannel <
                                                                   m_electronic_system.PhysicalChannels.Count))
            {
                ivF1PhysicalChannel channel =
                    (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                processor.SetExtendedRangeEnable(
                    (ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, ExtendedRangeSwitch.Value);
            }
        }

        /// <summary>
        /// Sets the seven interactive controls together; TotalGainEdit is left out and stays
        /// display-only. A later RefreshReceiver can disable the mute length box again while mute
        /// is off, and in calibration mode it can disable the gain controls.
        /// </summary>
        public void EnableUI(bool enable)
        {
            NumericEditDB.Enabled=enable;
            NumericEditDigitalDB.Enabled = enable;
            MuteEnableSwitch.Enabled = enable;
            MuteLengthEdit.Enabled = enable;
            KnobDB.Enabled = enable;
            KnobDigitalDB.Enabled = enable;
            ExtendedRangeSwitch.Enabled = enable;
        }



        /// <summary>
        /// Sends the digital gain knob's value (0 to 40 dB in the designer) as the digital gain of
        /// the active FPR8 channel.
        /// </summary>
        private void OnKnobDigitalDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != NationalInstruments.UI.Action.ProgrammaticChange)
            {
                if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel
                    < m_electronic_system.PhysicalChannels.Count)
                {
                    ivF1PhysicalChannel channel =
                        (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                    ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                    processor.SetDigitalGain
                        ((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
                }
            }
        }

        /// <summary>
        /// Sends the same digital gain command as the digital gain knob, with the same checks on
        /// channel index and module type.
        /// </summary>
        private void OnNumericEditDigitalDBAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != NationalInstruments.UI.Action.ProgrammaticChange)
            {
                if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel
                    < m_electronic_system.PhysicalChannels.Count)
                {
                    ivF1PhysicalChannel channel =
                        (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8) return;
                    ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
                    processor.SetDigitalGain
                        ((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
                }
            }
        }
    }
}
