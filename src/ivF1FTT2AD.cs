/*
 * Shows and edits the FTT2 A/D conversion settings of one physical channel in this panel.
 * RefreshADConversion reads the channel's SettingRX and active focal law, converts sample
 * positions into the sound-path unit and the gate threshold into the amplitude unit, and writes
 * them into the controls. The value handlers skip programmatic changes, so a refresh does not send
 * its own values back. User edits go either to the command processor of ElectronicSystem or, for
 * smoothing and inversion, straight into the setting followed by a program call. EnableUI should
 * run before a refresh, because the refresh copies the frequency list's Enabled state onto the
 * compression switch.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Action = NationalInstruments.UI.Action;


using MutGUIKernel;
using mutKernel;
using WutKernel;
using WivF1;
using ivKernel;

using ivF1Commands.Entities;


namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1FTT2AD : ivCustomizableFormatUserControl
    {
        /// <summary>
        /// Every handler dereferences this without a null check, so it must be assigned before the
        /// user can change any control.
        /// </summary>
        ivF1 m_electronic_system;
        /// <summary>
        /// Gives access to the system whose ActivePhysicalChannel, PhysicalChannels and
        /// CommandServer every handler uses.
        /// </summary>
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


        /// <summary>
        /// The designer creates most input controls disabled, so the panel stays read-only until
        /// EnableUI(true) is called.
        /// </summary>
        public ivF1FTT2AD()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pushes one channel's settings into the controls. It returns without touching anything
        /// when the module is not FTT2 or when either the FW or the RAW channel of the active focal
        /// law is null. Delay and field are converted through ChannelFW; post trigger and the
        /// interface gate are converted through ChannelRAW.
        /// </summary>
        public void RefreshADConversion(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            // The cast holds because the module type was checked just above.
            ivSettingFTT2 setting_r_d = (ivSettingFTT2)channel.SettingRX;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;

            // Both channels are used below, so the refresh needs both of them.
            if (focal_law.ChannelFW == null || focal_law.ChannelRAW == null)
                return;

            // The path unit decides whether sample values are shown as time, with compression and
            // sampling-frequency handling, or in another unit.
            mutUnit path_uni = channel.SoundPathUnit;
            mutUnit amp_uni = channel.AmplitudeUnit;
            double min_am;
            double max_am;
            // These defaults are the bounds the threshold conversions use if GetAmplitudeLimits
            // leaves them unchanged.
            min_am = 0;
            max_am = 100;
            focal_law.ChannelFW.GetAmplitudeLimits(ref min_am, ref max_am, amp_uni);

            // Setting Value from code raises AfterChangeValue with a Programmatic action, which
            // the knob handler ignores.
            KnobADFrequencyPreescaler.Value = setting_r_d.FrequencyPreescaler;

            // The prescaler is 1-based and the list is 0-based, so prescaler 1 selects "125.0" and
            // prescaler 2 selects "62.5". SelectedIndex must lie within the 16 entries, so the
            // prescaler is expected to be 1 to 16.
            FrequencyComboBox.SelectedIndex = (int)setting_r_d.FrequencyPreescaler - 1;

            PostTriggerEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(setting_r_d.PostTrigger, path_uni, null);
            // The post-trigger row is hidden while the interface gate is enabled and shown while
            // it is off.
            RefreshPostTriggerVisibility(!setting_r_d.InterfaceGate.Enable);

            // Start is a sample index that is converted into the sound-path unit.
            StartACQEdit.Value = focal_law.ChannelFW.ConvertSampleToUnit(setting_r_d.AcqASCAN.Start, path_uni, null);
            // The acquisition length counts both ends, so Start 100 and End 199 give 100 samples
            // before conversion.
            FieldACQEdit.Value = focal_law.ChannelFW.ConvertSampleToUnit(setting_r_d.AcqASCAN.End - setting_r_d.AcqASCAN.Start + 1,
                                                        path_uni, null);

            // In time units the converted post trigger is divided by the compression factor. For
            // example, 40 with factor 4 shows as 10.
            if (path_uni.SubType == mutUnit.SubTypeUnit.time && focal_law.ChannelRAW.CurrentFactorCompression != 1)
                PostTriggerEdit.Value /= focal_law.ChannelRAW.CurrentFactorCompression;

            InterfaceGateEnableSwitch.Value = setting_r_d.InterfaceGate.Enable;
            // Gate delay and width are converted through the RAW channel, the same channel used
            // for post trigger.
            InterfaceGateDelayEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(setting_r_d.InterfaceGate.Start, path_uni, null);
            // The gate width here is End minus Start, so Start 100 and End 200 give 100 samples.
            InterfaceGateFieldEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit((setting_r_d.InterfaceGate.End - setting_r_d.InterfaceGate.Start),
                                                                  path_uni, null);
            // The enum value is used directly as the list index, so Positive, Negative and Bipolar
            // must keep the enum's order. The polarity handler sends the index back in the same
            // way.
            InterfaceGatePolarityComboBox.SelectedIndex = (int)setting_r_d.InterfaceGate.Polarity;
            // The stored threshold is a percentage. It is shown unchanged unless one of the
            // branches below rescales it.
            double aux_threshold = setting_r_d.InterfaceGate.Threshold;
            // Logarithmic modes map the percentage linearly onto the amplitude range. Other modes
            // convert it to decibels.
            switch (setting_r_d.SignalMode)
            {
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    {
                        // A percent amplitude unit keeps the raw percentage.
                        if (amp_uni.SubType == mutUnit.SubTypeUnit.time_percent)
                            InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
                        else
                        {
                            InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                            double adLInt;
                            // One percent of the amplitude span. With limits 0 and 80, a threshold
                            // of 50 shows as 0 + 50 × 0.8 = 40.
                            adLInt = (max_am - min_am) / 100.0;
                            aux_threshold = min_am + setting_r_d.InterfaceGate.Threshold * adLInt;
                        }
                    }
                    break;
                default:
                    {
                        // The same percent test as in the logarithmic case. If the unit is none of
                        // percent, db or db_squared, the raw percentage is shown and the format
                        // from the last refresh stays.
                        if (amp_uni.SubType == mutUnit.SubTypeUnit.time_percent)
                            InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
                        else
                            if (amp_uni.SubType == mutUnit.SubTypeUnit.db)
                            {
                                // This gives decibels relative to the top of the amplitude range.
                                // A 50 % threshold gives max_am + 20·log10(0.5), about max_am −
                                // 6.02. A threshold of 0 gives Math.Log10(0), which is negative
                                // infinity.
                                double aux_th = max_am + 20 * Math.Log10(setting_r_d.InterfaceGate.Threshold / 100.0);
                                aux_threshold = aux_th;
                                InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                            }
                            else
                                if (amp_uni.SubType == mutUnit.SubTypeUnit.db_squared)
                                {
                                    double aux_th;
                                    // The same decibel conversion without the max_am offset, so 10
                                    // % shows as −20 dB.
                                    aux_th = 20 * Math.Log10(setting_r_d.InterfaceGate.Threshold / 100.0);
                                    aux_threshold = aux_th;
                                    InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                                }
                    }
                    break;
            }
            // Written once, after the branch has chosen both the format and the value.
            InterfaceGateThresholdEdit.Value = aux_threshold;


            // This matches the compression division applied to the post trigger above, so all
            // RAW-channel values in time units appear in the same compressed scale.
            if (path_uni.SubType == mutUnit.SubTypeUnit.time && focal_law.ChannelRAW.CurrentFactorCompression != 1)
            {
                InterfaceGateDelayEdit.Value /= focal_law.ChannelRAW.CurrentFactorCompression;
                InterfaceGateFieldEdit.Value /= focal_law.ChannelRAW.CurrentFactorCompression;
            }

            if (path_uni.SubType == mutUnit.SubTypeUnit.time)
            {
                // In time units each label also shows the sampling frequency of the channel its
                // value came from: FW for delay and field, RAW for post trigger and the interface
                // gate.
                string aux_sf = string.Format(" ({0:F1} MHz)",focal_law.ChannelFW.SamplingFrequency);
                LabelUnit2.Text = path_uni.Label + aux_sf;
                LabelUnit3.Text = path_uni.Label + aux_sf;
                aux_sf = string.Format(" ({0:F1} MHz)", focal_law.ChannelRAW.SamplingFrequency);
                LabelUnitPosttrigger.Text = path_uni.Label + aux_sf;
                LabelUnit4.Text = path_uni.Label + aux_sf;
                LabelUnit5.Text = path_uni.Label + aux_sf;
            }
            else
            {
                // For other units the labels show only the unit name.
                LabelUnitPosttrigger.Text = path_uni.Label;
                LabelUnit2.Text = path_uni.Label;
                LabelUnit3.Text = path_uni.Label;
                LabelUnit4.Text = path_uni.Label;
                LabelUnit5.Text = path_uni.Label;

            }

            // The caption is set right after this so it names the mode currently in effect.
            ACQ8BitsModeSwitch.Value = setting_r_d.AcqASCAN.Mode8BitsOn;

            if (setting_r_d.AcqASCAN.Mode8BitsOn == true)
                ACQ8BitsModeSwitch.Caption = "8 Bit Mode";
            else
                ACQ8BitsModeSwitch.Caption = "16 Bit Mode";

            // 8-bit mode turns compression off at the control.
            if (setting_r_d.AcqASCAN.Mode8BitsOn == true && ACQCompressSwitch.Enabled == true)
                ACQCompressSwitch.Enabled = false;
            // Out of 8-bit mode the switch follows EnableUI again, as the frequency list does.
            else if (setting_r_d.AcqASCAN.Mode8BitsOn == false)
                ACQCompressSwitch.Enabled = FrequencyComboBox.Enabled;

            // The value is set even when the switch is disabled, so the panel still shows the
            // stored compression state.
            ACQCompressSwitch.Value = setting_r_d.AcqASCAN.CompressionOn;
            // The edit's range of 1 to 64 with coercion bounds the preescaler that is shown.
            ASCANDecimationEdit.Value = setting_r_d.AcqASCAN.Preescaler;

            if(setting_r_d.AcqASCAN.CompressionOn == true && ACQ8BitsModeSwitch.Enabled == false)
                ACQ8BitsModeSwitch.Enabled = false;

            // EnableUI never touches the decimation edit, so its enabled state is set only here,
            // from CompressionOn.
            if(setting_r_d.AcqASCAN.CompressionOn == true && ASCANDecimationEdit.Enabled == false)
                ASCANDecimationEdit.Enabled = true;

            if (setting_r_d.AcqASCAN.CompressionOn == false)
                ASCANDecimationEdit.Enabled = false;

            // As with polarity, the signal-mode enum and the seven list entries must stay in the
            // same order, because the waveform handler sends SelectedIndex back as the mode.
            SignalTypeComboBox.SelectedIndex = (int)setting_r_d.SignalMode;
            // Inversion is offered only for the RF mode; in other modes the switch is hidden and
            // disabled, and its Value is left as it was.
            if (setting_r_d.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF)
            {
                SignalInversionSwitch.Enabled = true;
                SignalInversionSwitch.Visible = true;
                SignalInversionSwitch.Value = setting_r_d.SignalInversion;
            }
            else
            {
                SignalInversionSwitch.Enabled = false;
                SignalInversionSwitch.Visible = false;
            }
            // Post-rectifier controls are the reverse: shown only outside RF.
            if (setting_r_d.SignalMode != WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF)
            {
                PostRectSmoothingLevelEdit.Visible = true;
                PostRectSmoothLabel.Visible = true;
                SwitchPostRectifier.Visible = true;
                // A smoothing value of 0 means off. Any other value turns the rectifier switch on
                // and enables the level edit.
                PostRectSmoothingLevelEdit.Enabled = setting_r_d.PostRectifiedSmoothing == 0? false: true;
                SwitchPostRectifier.Value = setting_r_d.PostRectifiedSmoothing == 0? false: true;
            }
            else
            {
                PostRectSmoothingLevelEdit.Enabled = false;
                PostRectSmoothingLevelEdit.Visible = false;
                PostRectSmoothLabel.Visible = false;
                SwitchPostRectifier.Visible = false;
            }
            // Maps the stored smoothing back to a level from 1.0 to 10.0, the inverse of the level
            // handler. For example, 56 gives ceil(100 − 90·55/99)/10 = 5.0, 1 gives 10.0 and 100
            // gives 1.0. The value is set even when the controls are hidden.
            PostRectSmoothingLevelEdit.Value = Math.Ceiling( 100 - 90 * ( setting_r_d.PostRectifiedSmoothing - 1.0 ) / 99 ) / 10;
        }

        /// <summary>
        /// Shows or hides the post-trigger edit together with its label and unit label, so the row
        /// appears or disappears as a whole.
        /// </summary>
        private void RefreshPostTriggerVisibility(bool visible)
        {
            PostTriggerEdit.Visible = visible;
            labelPosttrigger.Visible = visible;
            LabelUnitPosttrigger.Visible = visible;
        }

        /// <summary>
        /// Sends the knob's new prescaler as the channel's frequency prescaler. Programmatic sets
        /// from the refresh are ignored so they do not send a command back.
        /// </summary>
        private void OnADFrequencyPreescalerAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            // Every handler checks that the active channel index is inside PhysicalChannels before
            // indexing, and returns silently if it is not.
            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                    (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            // The wait cursor covers the synchronous command call.
            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetFrecuencyPrescaler(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                     e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the typed post trigger to the command processor. Only KeyEdit actions pass, so any
        /// other action, including a programmatic set, returns early.
        /// </summary>
        private void OnPostTriggerEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.KeyEdit)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                    (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            // Post trigger depends on the RAW channel, so nothing is sent without one.
            if (focal_law.ChannelRAW == null)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetPosttrigger(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                              e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Bound to StartACQEdit. It sends the typed delay for the active channel and shot 0, and
        /// needs the FW channel because that channel converted the shown value.
        /// </summary>
        private void OnDelayACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.KeyEdit)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                    (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            if (focal_law.ChannelFW == null)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetDelay(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                                       new ivF1RequestObjectShot(0),
                                                                       e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the typed acquisition field length for shot 0 of the active channel. Like the
        /// delay handler, it reacts only to KeyEdit and needs the FW channel.
        /// </summary>
        private void OnFieldACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.KeyEdit)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                    (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            if (focal_law.ChannelFW == null)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetField(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                       new ivF1RequestObjectShot(0),
                                       e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the switch's new state for the channel's active shot. The command processor
        /// receives the switch value, not the event arguments.
        /// </summary>
        private void OnACQ8BitsModeSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetEnable8BitsMode(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                 new ivF1RequestObjectShot(channel.ActiveShot),
                                                 ACQ8BitsModeSwitch.Value);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the compression on/off state for the channel's active shot. The refresh later
        /// enables or disables the decimation edit to match.
        /// </summary>
        private void OnACQCompressSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetEnableCompressionMode(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                       new ivF1RequestObjectShot(channel.ActiveShot),
                                                       ACQCompressSwitch.Value);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the decimation factor as the compression factor for the active shot. The edit
        /// coerces it to the range 1 to 64 first.
        /// </summary>
        private void OnASCANDecimationEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetCompressionFactor(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                     new ivF1RequestObjectShot(channel.ActiveShot),
                                                     e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on user selection and not when the refresh sets
        /// SelectedIndex, so this handler needs no Programmatic check.
        /// </summary>
        private void OnSignalTypeComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            // The list index is sent as the waveform mode number.
            command_processor.SetWaveform(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                          SignalTypeComboBox.SelectedIndex);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the gate delay exactly as displayed, in the current unit. The refresh may have
        /// divided that value by the compression factor.
        /// </summary>
        private void OnInterfaceGateDelayEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetInterfaceGateDelay(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                    e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the displayed gate width, in the current unit, as the interface gate width.
        /// </summary>
        private void OnInterfaceGateFieldEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetInterfaceGateWidth(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                    e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the displayed threshold, which may be in percent or dB depending on the format the
        /// refresh chose.
        /// </summary>
        private void OnInterfaceGateThresholdEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetInterfaceGateThreshold(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                        e.NewValue);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// As with the waveform list, this is a commit-only event, so programmatic index changes do
        /// not reach it.
        /// </summary>
        private void OnInterfaceGatePolarityComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetInterfaceGatePolarity(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                       InterfaceGatePolarityComboBox.SelectedIndex);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Sends the switch's new state as the gate enable. Post-trigger visibility changes only on
        /// the next refresh.
        /// </summary>
        private void OnInterfaceGateEnableSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetInterfaceGateEnabled(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                    InterfaceGateEnableSwitch.Value);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Handles the frequency list. It converts the 0-based index back to the 1-based prescaler
        /// that the knob handler sends. For example, the "62.5" entry at index 1 sends 2.
        /// </summary>
        private void OnFrequencyPreescalerChange(object sender, EventArgs e)
        {
            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                    (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            this.UseWaitCursor = true;
            CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetFrecuencyPrescaler(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                                                    FrequencyComboBox.SelectedIndex + 1);
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Switches the user-editable controls on or off together. The decimation edit, smoothing
        /// level edit and inversion switch are not touched; RefreshADConversion sets those from the
        /// stored setting. A later refresh also turns the compression switch off again while 8-bit
        /// mode is on.
        /// </summary>
        public void EnableUI(bool enable)
        {
            //Frequency
            KnobADFrequencyPreescaler.Enabled = enable;
            FrequencyComboBox.Enabled = enable;

            //Field
            PostTriggerEdit.Enabled = enable;
            StartACQEdit.Enabled = enable;
            FieldACQEdit.Enabled = enable;

            //Interface Gate
            InterfaceGateEnableSwitch.Enabled = enable;
            InterfaceGateDelayEdit.Enabled = enable;
            InterfaceGateFieldEdit.Enabled = enable;
            InterfaceGateThresholdEdit.Enabled = enable;
            InterfaceGatePolarityComboBox.Enabled = enable;

            //A-Scan Mode
            ACQ8BitsModeSwitch.Enabled = enable;
            ACQCompressSwitch.Enabled = enable;

            //Signal Mode
            SignalTypeComboBox.Enabled = enable;
            SwitchPostRectifier.Enabled = enable;
        }

        /// <summary>
        /// Converts the edited level back into the stored smoothing with ceil(1 + 11·(10 − level)).
        /// Level 10.0 gives 1, level 1.0 gives 100, and level 9.9 gives 3 after rounding up. Unlike
        /// the command handlers, this writes the setting directly and then asks the electronic
        /// system to program it.
        /// </summary>
        private void PostRectSmoothingLevelAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if((m_electronic_system.ActivePhysicalChannel >= 0) &&
                (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
            {
                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                    return;
                ivSettingFTT2 setting_rx = (ivSettingFTT2)channel.SettingRX;
                setting_rx.PostRectifiedSmoothing = (uint)Math.Ceiling(1f + 11f * (10 - PostRectSmoothingLevelEdit.Value) );
                m_electronic_system.ProgramSettingFTT2PostRectifiedSmoothing(channel);
            }
        }

        /// <summary>
        /// Writes the inversion flag into the setting and programs it, but only for user actions
        /// and only on a valid FTT2 channel.
        /// </summary>
        private void OnSignalInversionSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action != Action.Programmatic)
            {
                if ((m_electronic_system.ActivePhysicalChannel >= 0) &&
                     (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
                {
                    ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                    if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                        return;
                    ivSettingFTT2 setting_rx = (ivSettingFTT2)channel.SettingRX;
                    setting_rx.SignalInversion = SignalInversionSwitch.Value;
                    m_electronic_system.ProgramSettingFTT2SignalInversion(channel);
                }
            }
        }

        /// <summary>
        /// Switching off stores 0, which the refresh reads as "off". Switching on derives a
        /// starting smoothing value from the receive probe's frequency.
        /// </summary>
        private void OnSwitchPostRectifierStateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;
            if ((m_electronic_system.ActivePhysicalChannel < 0) ||
                    (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            uint aux_smooth=0;
            if (SwitchPostRectifier.Value == true)
            {
                // Turning smoothing on uses the same level-to-smoothing formula, with the probe
                // frequency (at most 10) taken as the level. For example, 5 gives 56. With no probe, 1 is used,
                // which the refresh shows as level 10.0.
                if (channel.RXProbe != null)
                    aux_smooth = (uint)Math.Ceiling(  1 + 11 * (10 - Math.Min(10.0, channel.RXProbe.Frequency)) );
                else
                    aux_smooth = 1;
            }

            ivSettingFTT2 setting_rx = (ivSettingFTT2)channel.SettingRX;
            // The setting is written before the program call, which takes only the channel.
            setting_rx.PostRectifiedSmoothing = aux_smooth;
            m_electronic_system.ProgramSettingFTT2PostRectifiedSmoothing(channel);
        }
    }
}
