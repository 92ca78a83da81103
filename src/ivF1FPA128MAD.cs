/*
 * Shows and edits the receive-side settings of an FPA128M module on the active physical channel of
 * the electronic system held in m_electronic_system. RefreshADConversion pulls values from the
 * channel's RX setting and active focal law into the controls, turning sample counts into
 * sound-path units and the gate threshold into the channel's amplitude unit. Each event handler
 * goes the other way: it re-checks the active channel index and module type, then sends the new
 * value through the command server's processor or writes the setting and asks the system to
 * program it. ElectronicSystem must be assigned before any control event fires, because every
 * handler dereferences the field without a null check.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using mutKernel;
using ivKernel;
using ivGUIKernel;
using ivCommands;

using MutGUIKernel;
using WutKernel;
using ivF1;
using ivF1.CommandServer;
using ivF1Commands;
using ivF1Commands.Entities;
using WivF1;

using Action = NationalInstruments.UI.Action;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1FPA128MAD : ivCustomizableFormatUserControl
    {
        #region Private Atributtes
        /// <summary>
        /// Electronic system whose active physical channel all handlers act on; it stays null until
        /// ElectronicSystem is assigned.
        /// </summary>
        private ivF1 m_electronic_system;
        #endregion

        #region Public properties

        /// <summary>
        /// Plain accessor over m_electronic_system; assigning it does not refresh the controls, so
        /// RefreshADConversion must be called afterwards to show the new system's values.
        /// </summary>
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

        #endregion

        #region Contructor / Destructor

        /// <summary>
        /// The designer leaves most input controls disabled, so they stay inert until
        /// RefreshADConversion or EnableUI turns them on.
        /// </summary>
        public ivF1FPA128MAD()
        {
            InitializeComponent();
        }

		#endregion

        #region Public Methods

        /// <summary>
        /// Refreshes every control from the channel in a fixed sequence: sampling preescaler,
        /// acquisition window, interface gate, threshold and units, data resolution and
        /// compression, then waveform options. It returns without touching any control when the
        /// module is not an FPA128M or when the active focal law lacks either its FW or its RAW
        /// channel.
        /// </summary>
        public void RefreshADConversion(ivF1PhysicalChannel channel)
        {
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
				return;

			// The cast relies on the module-type check above.
			ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;
			ivF1FocalLaw midle_focal_law = channel.ActiveFocalLaw;
			ivFPA128MFocalLaw fpa128mfocal_law = midle_focal_law.FocalLaw;

			// Both channels are needed further down: FW converts the acquisition window and
			// supplies amplitude limits, while RAW converts the interface gate and supplies the
			// compression factor.
			if (midle_focal_law.ChannelFW == null || midle_focal_law.ChannelRAW == null)
				return;

            mutUnit sound_path_unit = channel.SoundPathUnit;
			mutUnit amplitude_unit = channel.AmplitudeUnit;
            // The limits start at 0 and 100 and are passed by ref, so the FW channel can overwrite
            // them for amplitude_unit before the threshold conversion uses them.
            double amplitude_min = 0;
            double amplitude_max = 100;
			((mutChannel)midle_focal_law.ChannelFW).GetAmplitudeLimits(ref amplitude_min, ref amplitude_max, amplitude_unit);
            
			KnobADFrequencyPreescaler.Value = setting_rx.FrequencyPreescaler;
            // The combo lists one frequency per preescaler step in the same 1..16 range as the
            // knob, so the index is the preescaler minus one. For example, preescaler 1 gives
            // index 0 ("125.0") and preescaler 2 gives index 1 ("62.5").
            FrequencyComboBox.SelectedIndex = (int)setting_rx.FrequencyPreescaler - 1;

            // The acquisition window can only be edited when the setting has at least one RX focal
            // law, because its values come from that focal law's ASCAN acquisition.
            StartACQEdit.Enabled = (setting_rx.FocalLawsRX.Count > 0);
            FieldACQEdit.Enabled = (setting_rx.FocalLawsRX.Count > 0);

			if (setting_rx.FocalLawsRX.Count > 0)
			{
				StartACQEdit.Value = midle_focal_law.ChannelFW.ConvertSampleToUnit(fpa128mfocal_law.AcqASCAN.Start, sound_path_unit, null);
				// The field length counts both ends of the window. Start 100 and End 499 give 400
				// samples, which are then converted into the sound-path unit.
				FieldACQEdit.Value = midle_focal_law.ChannelFW.ConvertSampleToUnit(fpa128mfocal_law.AcqASCAN.End - fpa128mfocal_law.AcqASCAN.Start + 1, sound_path_unit, null);
			}
			
			InterfaceGateEnableSwitch.Value = setting_rx.InterfaceGate.Enable;
			InterfaceGateDelayEdit.Value = midle_focal_law.ChannelRAW.ConvertSampleToUnit(setting_rx.InterfaceGate.Start, sound_path_unit, null);
			// The gate width is End minus Start with no +1, unlike the acquisition field above.
			// Start 50 and End 150 give 100 samples, converted through the RAW channel.
			InterfaceGateFieldEdit.Value = midle_focal_law.ChannelRAW.ConvertSampleToUnit(setting_rx.InterfaceGate.End - setting_rx.InterfaceGate.Start, sound_path_unit, null);
			// The polarity enum value is used directly as the combo index, in the order Positive,
			// Negative, Bipolar.
			InterfaceGatePolarityComboBox.SelectedIndex = (int)setting_rx.InterfaceGate.Polarity;

            // The stored threshold is treated as a percentage, as the divisions by 100 below show.
            // It is displayed unchanged unless a branch below converts it.
            double threshold = setting_rx.InterfaceGate.Threshold;
            switch (setting_rx.SignalMode)
			{
				case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
				// In logarithmic modes a percentage unit shows the raw value. Any other unit maps
				// it linearly onto the channel's amplitude span. With a minimum of -10, a maximum
				// of 70 and a threshold of 50, the step is 0.8, giving -10 + 40 = 30 dB.
				case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    if (amplitude_unit.SubType == mutUnit.SubTypeUnit.PORCENTAGE)
                    {
                        InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
                    }
                    else
                    {
                        InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");

                        double dgain_step = (amplitude_max - amplitude_min) / 100.0;
                        threshold = amplitude_min + setting_rx.InterfaceGate.Threshold * dgain_step;
                    }
                    break;
                // In non-logarithmic modes a decibel unit gives the threshold in dB below the
                // maximum. For example, 50 % with a maximum of 0 gives 20·log10(0.5) ≈ -6.0 dB. A
                // linear unit gives the same dB figure with no offset, so 10 % shows as -20 dB. A
                // threshold of 0 makes Math.Log10 return negative infinity. Other unit subtypes
                // keep the raw value and the previous format.
                default:
                    if (amplitude_unit.SubType == mutUnit.SubTypeUnit.PORCENTAGE)
                    {
                        InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
                    }
                    else if (amplitude_unit.SubType == mutUnit.SubTypeUnit.DECIBEL)
                    {
                        threshold = amplitude_max + 20.0 * Math.Log10(setting_rx.InterfaceGate.Threshold / 100.0);
                        InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                    }
                    else if (amplitude_unit.SubType == mutUnit.SubTypeUnit.LINEAL)
                    {
                        threshold = 20.0 * Math.Log10(setting_rx.InterfaceGate.Threshold / 100.0);
                        InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                    }
                    break;
            }

            InterfaceGateThresholdEdit.Value = threshold;
            
            // When the sound path is in microseconds, the gate delay and width just converted are
            // divided by the RAW channel's compression factor. A converted 20 with a factor of 2
            // shows as 10. The acquisition edits are not divided.
            if (sound_path_unit.SubType == mutUnit.SubTypeUnit.MICROS)
            {
				InterfaceGateDelayEdit.Value /= midle_focal_law.ChannelRAW.CurrentFactorCompression;
				InterfaceGateFieldEdit.Value /= midle_focal_law.ChannelRAW.CurrentFactorCompression;
			}
			

            // Microsecond labels append the sampling frequency with one decimal, for example "
            // (62.5 MHz)". The FW frequency labels the acquisition fields and the RAW frequency
            // labels the gate fields, because the two channels may sample differently.
            if (sound_path_unit.SubType == mutUnit.SubTypeUnit.MICROS)
            {
                string smpUnit = String.Format(" ({0:F1} MHz)", ((mutChannel)midle_focal_law.ChannelFW).SamplingFrequency);
				LabelUnit2.Text = sound_path_unit.Label + smpUnit;
				LabelUnit3.Text = sound_path_unit.Label + smpUnit;

				smpUnit = String.Format(" ({0:F1} MHz)", ((mutChannel)midle_focal_law.ChannelRAW).SamplingFrequency);
                LabelUnit4.Text = sound_path_unit.Label + smpUnit;
                LabelUnit5.Text = sound_path_unit.Label + smpUnit;
            }
            else
            {
                LabelUnit2.Text = sound_path_unit.Label;
                LabelUnit3.Text = sound_path_unit.Label;
                LabelUnit4.Text = sound_path_unit.Label;
                LabelUnit5.Text = sound_path_unit.Label;
            }

			// These three controls can only be edited when RX focal laws exist. The conditions
			// that follow can then disable decimation again.
			ACQ8BitsModeSwitch.Enabled = (setting_rx.FocalLawsRX.Count > 0);
			ACQCompressSwitch.Enabled = (setting_rx.FocalLawsRX.Count > 0);
			ASCANDecimationEdit.Enabled = (setting_rx.FocalLawsRX.Count > 0);

			if (setting_rx.FocalLawsRX.Count > 0)
			{
				ACQ8BitsModeSwitch.Value = fpa128mfocal_law.AcqASCAN.Mode8BitsOn;
				// The caption follows the stored mode rather than the switch, so it reads "8 Bit
				// Mode" or "16 Bit Mode".
				if (fpa128mfocal_law.AcqASCAN.Mode8BitsOn == true)
					ACQ8BitsModeSwitch.Caption = "8 Bit Mode";
				else
					ACQ8BitsModeSwitch.Caption = "16 Bit Mode";

				if ((fpa128mfocal_law.AcqASCAN.Mode8BitsOn == true) && (ACQCompressSwitch.Enabled == false))
					ACQCompressSwitch.Enabled = false;

				ACQCompressSwitch.Value = fpa128mfocal_law.AcqASCAN.CompressionOn;
				// The decimation edit accepts 1 to 64 and coerces anything outside that range.
				ASCANDecimationEdit.Value = fpa128mfocal_law.AcqASCAN.Preescaler;

				if ((fpa128mfocal_law.AcqASCAN.CompressionOn == true) && (ACQ8BitsModeSwitch.Enabled == false))
				{
					ACQ8BitsModeSwitch.Enabled = false;
				}

				if ((fpa128mfocal_law.AcqASCAN.CompressionOn == true) && (ASCANDecimationEdit.Enabled == false))
				{
					ASCANDecimationEdit.Enabled = true;
				}

				// Decimation stays editable only while compression is on, so after this block its
				// Enabled state matches CompressionOn.
				if ((fpa128mfocal_law.AcqASCAN.CompressionOn == false))
				{
					ASCANDecimationEdit.Enabled = false;
				}
			}

            // The signal mode enum value is used directly as the combo index. The combo order,
            // starting RF, TRUE ENVELOPE, RECTIFIED FULL WAVE, must match the enum's numbering.
            SignalTypeComboBox.SelectedIndex = (int)setting_rx.SignalMode;
            // Inversion is offered only for RF. In other modes the switch is hidden and disabled,
            // and its value is not refreshed.
            if (setting_rx.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF)
            {
                SignalInversionSwitch.Enabled = true;
                SignalInversionSwitch.Visible = true;
                SignalInversionSwitch.Value = setting_rx.SignalInversion;
            }
            else
            {
                SignalInversionSwitch.Enabled = false;
                SignalInversionSwitch.Visible = false;
            }

            // The post-rectifier smoothing edit and its label appear only for non-RF modes, the
            // opposite of the inversion switch.
            if (setting_rx.SignalMode != WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF)
            {
                PostRectSmoothingLevelEdit.Enabled = true;
                PostRectSmoothingLevelEdit.Visible = true;
                PostRectSmoothLabel.Visible = true;
            }
            else
            {
                PostRectSmoothingLevelEdit.Enabled = false;
                PostRectSmoothingLevelEdit.Visible = false;
                PostRectSmoothLabel.Visible = false;
            }

            // Maps the stored smoothing level, 1 to 100, onto the edit's 10.0 down to 1.0 scale in
            // 0.1 steps. A level of 1 gives 10.0, 100 gives 1.0, and 50 gives ceil(100 − 90·49/99)
            // / 10 = ceil(55.45) / 10 = 5.6. PostRectSmoothingLevelAfterChangeValue applies the
            // inverse.
            PostRectSmoothingLevelEdit.Value = Math.Ceiling(100.0 - 90.0 * (setting_rx.PostRectifiedSmoothing - 1.0) / 99.0) / 10.0;
        }

		#endregion

		#region Edit Controls Event Handlers

		/// <summary>
		/// Acts on every knob action except ScrollFinished and sends the knob's new value, a
		/// 1-based preescaler, to the command processor. OnFrequencyPreescalerChange sends the same
		/// command from the combo.
		/// </summary>
		private void OnADFrequencyPreescalerAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.ScrollFinished)
            {
                // Skips the whole handler when the active channel index falls outside the physical
                // channel list.
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    // The wait cursor is shown only for the duration of the synchronous command
                    // call.
                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
					cmd.SetFrecuencyPrescaler(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends a post-trigger value for the active channel, but only when the edit commits its
        /// value and the active focal law has a RAW channel.
        /// </summary>
        private void OnPostTriggerEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.ValueCommit)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;
					
					ivF1FocalLaw midle_focal_law = physical_channel.ActiveFocalLaw;
					if (midle_focal_law.ChannelRAW == null)
						return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetPosttrigger(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }
        
		/// <summary>
		/// Handles StartACQEdit. It reacts only to a committed value and requires at least one RX
		/// focal law and an FW channel, the same conditions under which RefreshADConversion enables
		/// the edit.
		/// </summary>
		private void OnDelayACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.ValueCommit)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

					ivSettingFPA128M ivsetting_rx = (ivSettingFPA128M)physical_channel.SettingRX;

					if (ivsetting_rx.FocalLawsRX.Count <= 0)
						return;

					ivF1FocalLaw midle_focal_law = physical_channel.ActiveFocalLaw;

					if (midle_focal_law.ChannelFW == null)
						return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
					// The active shot is passed alongside the channel, so the delay is applied to
					// that shot's acquisition.
					cmd.SetDelay(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), new ivF1RequestObjectShot(physical_channel.ActiveShot), e.NewValue);
					this.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Evento que se dispara cuando el control FieldEdit cambia.
        /// x = Field.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="AfterChangeNumericValueEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnFieldACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Reacts only to ValueCommit. The new value is in the sound-path unit shown on the
            // edit and is passed on as is.
            if (e.Action == Action.ValueCommit)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    // Like the delay, the field is sent together with the active shot.
                    cmd.SetField(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), new ivF1RequestObjectShot(physical_channel.ActiveShot), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }
        
		/// <summary>
        /// Evento que se dispara cuando el control ACQ8BitsModeSwitch cambia de estado.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="NationalInstruments.UI.ActionEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnACQ8BitsModeSwitchStateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // Any action except Cancel sends the switch's current Value, not a value from the
            // event, as the 8-bit mode flag for the active shot.
            if (e.Action != Action.Cancel)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    // The switch caption is not updated here; it changes only when
                    // RefreshADConversion runs again.
                    cmd.SetEnable8BitsMode(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), new ivF1RequestObjectShot(physical_channel.ActiveShot), ACQ8BitsModeSwitch.Value);
					this.UseWaitCursor = false;
                }
            }
        }
        
		/// <summary>
        /// Evento que se dispara cuando el control ACQCompressSwitch cambia de estado.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="NationalInstruments.UI.ActionEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnACQCompressSwitchStateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // Sends the switch's current state as the compression flag for the active shot.
            // Whether the decimation edit is enabled is recomputed only by RefreshADConversion.
            if (e.Action != Action.Cancel)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetEnableCompressionMode(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), new ivF1RequestObjectShot(physical_channel.ActiveShot), ACQCompressSwitch.Value);
                    this.UseWaitCursor = false;
                }
            }
        }

		/// <summary>
		/// Evento que se dispara cuando el control ASCANDecimationEdit cambia.
		/// x = Factor.
		/// </summary>
		/// <param name="sender">El emisor del evento.</param>
		/// <param name="e">Un objeto <see cref="AfterChangeNumericValueEventArgs"/> 
		/// que contiene los datos del evento.</param>
		private void OnASCANDecimationEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Sends the decimation factor for the active shot on any action except ScrollFinished,
            // provided the setting has RX focal laws.
            if (e.Action != Action.ScrollFinished)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

					ivSettingFPA128M ivsetting_rx = (ivSettingFPA128M)physical_channel.SettingRX;
					if (ivsetting_rx.FocalLawsRX.Count <= 0)
						return;

                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetCompressionFactor(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), new ivF1RequestObjectShot(physical_channel.ActiveShot), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the selected index as the waveform mode, relying on the combo order matching the
        /// mode numbering. The inversion and smoothing controls change visibility only when
        /// RefreshADConversion runs again.
        /// </summary>
        private void OnSignalTypeComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                    return;

                this.UseWaitCursor = true;
                ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
				cmd.SetWaveform(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), (int)SignalTypeComboBox.SelectedIndex);
				this.UseWaitCursor = false;
            }
        }
        
		/// <summary>
        /// Evento que se dispara cuando el control InterfaceGateDelayEdit cambia.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="AfterChangeNumericValueEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnInterfaceGateDelayEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Sends the gate delay as displayed on the edit, which may already be divided by the
            // compression factor. It requires the active focal law to have a RAW channel.
            if (e.Action != Action.ScrollFinished)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;
					
					ivF1FocalLaw midle_focal_law = physical_channel.ActiveFocalLaw;
					if (midle_focal_law.ChannelRAW == null)
					{
						return;
					}
                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetInterfaceGateDelay(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Evento que se dispara cuando el control InterfaceGateFieldEdit cambia.
        /// x = Width.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="AfterChangeNumericValueEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnInterfaceGateFieldEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Sends the gate width in the displayed unit. Unlike the delay handler, it does not
            // check for a RAW channel.
            if (e.Action != Action.ScrollFinished)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetInterfaceGateWidth(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }
        
		/// <summary>
        /// Evento que se dispara cuando el control InterfaceGateThresholdEdit cambia.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="AfterChangeNumericValueEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnInterfaceGateThresholdEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // The new value is in whatever unit RefreshADConversion formatted: percent in
            // percentage mode, otherwise dB. It is forwarded without converting it back to a
            // percentage.
            if (e.Action != Action.ScrollFinished)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetInterfaceGateThreshold(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), e.NewValue);
                    this.UseWaitCursor = false;
                }
            }
        }
        
		/// <summary>
        /// Evento que se dispara cuando el control InterfaceGatePolarityComboBox cambia.
        /// x = Polarity.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="EventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnInterfaceGatePolarityComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Sends the selected index, 0 Positive, 1 Negative or 2 Bipolar, matching the enum
            // cast used in RefreshADConversion.
            if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
			{
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                    return;

                this.UseWaitCursor = true;
                ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
				cmd.SetInterfaceGatePolarity(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), InterfaceGatePolarityComboBox.SelectedIndex);
				this.UseWaitCursor = false;
            }
        }
		
		/// <summary>
        /// Evento que se dispara cuando el control InterfaceGateEnableSwitch cambia de estado.
        /// </summary>
        /// <param name="sender">El emisor del evento.</param>
        /// <param name="e">Un objeto <see cref="NationalInstruments.UI.ActionEventArgs"/> 
        /// que contiene los datos del evento.</param>
        private void OnInterfaceGateEnableSwitchStateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // Sends the switch's current Value as the gate enable flag on any action except
            // Cancel.
            if (e.Action != Action.Cancel)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    this.UseWaitCursor = true;
                    ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
                    cmd.SetInterfaceGateEnabled(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), InterfaceGateEnableSwitch.Value);
                    this.UseWaitCursor = false;
                }
            }
        }
		/// <summary>
		/// Sends the combo selection as a 1-based preescaler. Index 0 ("125.0") sends 1, the same
		/// scale the knob uses, so both controls drive one command.
		/// </summary>
		private void OnFrequencyPreescalerChange(object sender, EventArgs e)
		{
			if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
			{
				ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
				if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
					return;

				this.UseWaitCursor = true;
				ivSettingFPA128M setting_rx = (ivSettingFPA128M)physical_channel.SettingRX;
				ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
				cmd.SetFrecuencyPrescaler(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), FrequencyComboBox.SelectedIndex + 1);
				this.UseWaitCursor = false;
			}
		}
		#endregion




		/// <summary>
		/// Switches twelve controls on or off together. The decimation edit, the smoothing edit and
		/// the inversion switch are left untouched. Calling this after RefreshADConversion
		/// overrides the enabled states that RefreshADConversion derived from the focal laws and
		/// the signal mode.
		/// </summary>
		public void EnableUI(bool enable)
		{
			KnobADFrequencyPreescaler.Enabled = enable;
			FrequencyComboBox.Enabled = enable;
			StartACQEdit.Enabled = enable;
			FieldACQEdit.Enabled = enable;
			InterfaceGateEnableSwitch.Enabled = enable;
			InterfaceGateDelayEdit.Enabled = enable;
			InterfaceGateFieldEdit.Enabled = enable;
			InterfaceGateThresholdEdit.Enabled = enable;
			InterfaceGatePolarityComboBox.Enabled = enable;
			ACQ8BitsModeSwitch.Enabled = enable;
			ACQCompressSwitch.Enabled = enable;
			SignalTypeComboBox.Enabled = enable;
		}

        /// <summary>
        /// Writes the smoothing level straight into the RX setting and then asks the electronic
        /// system to program it, instead of going through the command processor.
        /// </summary>
        private void PostRectSmoothingLevelAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.ScrollFinished)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    ivSettingFPA128M lSetting_rx = (ivSettingFPA128M)physical_channel.SettingRX;
                    // Inverse of the mapping in RefreshADConversion. 10.0 gives 1, 1.0 gives 100,
                    // and 5.6 gives ceil(1 + 11·4.4) = ceil(49.4) = 50, so a refresh followed by
                    // an edit round-trips the level.
                    lSetting_rx.PostRectifiedSmoothing = (uint)Math.Ceiling(1.0 + 11.0 * (10.0 - PostRectSmoothingLevelEdit.Value));
                    m_electronic_system.ProgramSettingFPA128MPostRectifiedSmoothing(physical_channel);
                }
            }
        }

        /// <summary>
        /// Stores the switch state in the RX setting, then has the electronic system program the
        /// signal inversion for this channel.
        /// </summary>
        private void OnSignalInversionSwitchStateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            if (e.Action != Action.Cancel)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    ivSettingFPA128M lSetting_rx = (ivSettingFPA128M)physical_channel.SettingRX;
                    lSetting_rx.SignalInversion = SignalInversionSwitch.Value;
                    m_electronic_system.ProgramSettingFPA128MSignalInversion(physical_channel);
                }
            }
        }

        private void OnLogarithmicSmoothingSwitchStateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            if (e.Action != Action.Cancel)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (physical_channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                        return;

                    ivSettingFPA128M lSetting_rx = (ivSettingFPA128M)physical_channel.SettingRX;
                }
            }
        }
    }
}
