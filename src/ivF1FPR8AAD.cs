/*
 * Binds a receiver panel for FPR8A acquisition modules to the active physical channel of an ivF1
 * electronic system. RefreshADConversion reads the channel's ivSettingFPR8A and fills every
 * control with unit-converted values, and shows, hides, enables or disables the controls that
 * depend on signal mode, compression and 8-bit mode. Each control's change handler goes the other
 * way. It checks that the active channel index is in range and that the module is FPR8A, then
 * either sends one command through the command server's processor or writes the setting and asks
 * the electronic system to program it. Handlers ignore value changes made in code, so a refresh
 * does not send its own values back as commands. ElectronicSystem must be assigned before any
 * handler or refresh runs, because every handler reads it without a null check.
 */
namespace ivF1
{
    using C1.Win.C1TrueDBGrid;
    using global::ivF1.CommandServer;
    using ivF1Commands.Entities;
    using MutGUIKernel;
    using mutKernel;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;
    using WivF1;

    /// <summary>
    /// A docked panel control kept out of the designer toolbox. It holds no state of its own beyond
    /// the controls and the electronic system reference. What the panel shows is rebuilt from the
    /// channel setting on each RefreshADConversion call.
    /// </summary>
    [ToolboxItem(false)]
    public class ivF1FPR8AAD : ivCustomizableFormatUserControl
    {
        /// <summary>
        /// Shared by every handler to find the active physical channel and its command processor.
        /// It stays null until the ElectronicSystem setter runs.
        /// </summary>
        private ivF1 m_electronic_system;
        private IContainer components;
        private GroupBox groupBox6;
        private Label label18;
        private NumericEdit ASCANDecimationEdit;
        private ComboBox SignalTypeComboBox;
        private Switch ACQCompressSwitch;
        private Switch ACQ8BitsModeSwitch;
        private GroupBox groupBox5;
        private Knob KnobADFrequencyPreescaler;
        private GroupBox groupBox4;
        private Label label16;
        private ComboBox InterfaceGatePolarityComboBox;
        private NumericEdit InterfaceGateThresholdEdit;
        private Label label15;
        private NumericEdit InterfaceGateFieldEdit;
        private Label label13;
        private Label label14;
        private NumericEdit InterfaceGateDelayEdit;
        private Switch InterfaceGateEnableSwitch;
        private GroupBox groupBox2;
        private NumericEdit PostTriggerEdit;
        private NumericEdit FieldACQEdit;
        private Label labelPosttrigger;
        private Label label12;
        private Label label11;
        private NumericEdit StartACQEdit;
        private System.Windows.Forms.ComboBox FrequencyComboBox;
        private Label label1;
        private Label LabelUnit3;
        private Label LabelUnit2;
        private Label LabelUnitPosttrigger;
        private Label LabelUnit5;
        private Label LabelUnit4;
        private GroupBox groupBox1;
        private GroupBox groupBox3;
        private NumericEdit PostRectSmoothingLevelEdit;
        private Label PostRectSmoothLabel;
        private Switch LogarithmicSmoothingSwitch;
        private Switch SignalInversionSwitch;
        private Switch SwitchPostRectifier;

        /// <summary>
        /// Plain accessor with no validation. Assigning null leaves the handlers with nothing to
        /// dereference.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                this.m_electronic_system = value;
            }
        }

        /// <summary>
        /// Only builds the controls. Until EnableUI(true) is called, all input controls stay
        /// disabled as InitializeComponent leaves them.
        /// </summary>
        public ivF1FPR8AAD()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Copies one channel's FPR8A receive setting into the controls. Sample-based positions are
        /// converted to the channel's sound-path unit, and the gate threshold is converted to the
        /// amplitude unit. Channels of any other module type are ignored, and so is a focal law
        /// lacking either its FW or RAW channel; in both cases the panel keeps its previous values.
        /// </summary>
        public void RefreshADConversion(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
            {
                return;
            }
            // The cast depends on the module type check just above.
            ivSettingFPR8A setting = (ivSettingFPR8A) channel.SettingRX;
            ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
            // Both derived channels are needed below: FW converts the A-scan window, and RAW
            // converts the post trigger and the interface gate.
            if ((activeFocalLaw.ChannelFW != null) && (activeFocalLaw.ChannelRAW != null))
            {
                ivF1Channel channelFW = (ivF1Channel) activeFocalLaw.ChannelFW;
                mutUnit unit = channel.SoundPathUnit;
                mutUnit amplitudeUnit = channel.AmplitudeUnit;
                // Defaults used if GetAmplitudeLimits leaves the references untouched. They become
                // the axis range for the dB threshold conversions further down.
                double axisLimMin = 0.0;
                double axisLimMax = 100.0;
                channelFW.GetAmplitudeLimits(ref axisLimMin, ref axisLimMax, amplitudeUnit);
                this.KnobADFrequencyPreescaler.Value = setting.FrequencyPreescaler;
                // The frequency list is indexed from zero while the preescaler starts at 1.
                // Preescaler 1 selects the first entry, and OnFrequencyPreescalerChange adds the 1
                // back.
                this.FrequencyComboBox.SelectedIndex = ((int) setting.FrequencyPreescaler) - 1;
                // Post trigger and the gate use the RAW channel's conversion, while the A-scan
                // start and field use channelFW.
                this.PostTriggerEdit.Value = activeFocalLaw.ChannelRAW.ConvertSampleToUnit(setting.PostTrigger, unit, null);
                // Post trigger is shown only while the interface gate is disabled.
                this.RefreshPostTriggerVisibility(!setting.InterfaceGate.Enable);
                this.StartACQEdit.Value = channelFW.ConvertSampleToUnit(setting.AcqASCAN.Start, unit, null);
                // The A-scan window's End is inclusive, so the field is End - Start + 1. Example:
                // Start 100 and End 1099 give 1000 samples before conversion.
                this.FieldACQEdit.Value = channelFW.ConvertSampleToUnit(uint.Parse((setting.AcqASCAN.End - setting.AcqASCAN.Start + 1u).ToString()), unit, null);
                // In sample units the RAW-based value is divided by the RAW channel's compression
                // factor. Example: a post trigger of 400 samples with factor 4 displays as 100.
                // StartACQEdit and FieldACQEdit are not divided here.
                if (unit.SubType == mutUnit.SubTypeUnit.SAMPLES)
                {
                    this.PostTriggerEdit.Value /= activeFocalLaw.ChannelRAW.CurrentFactorCompression;
                }
                this.InterfaceGateEnableSwitch.Value = setting.InterfaceGate.Enable;
                this.InterfaceGateDelayEdit.Value = activeFocalLaw.ChannelRAW.ConvertSampleToUnit(setting.InterfaceGate.Start, unit, null);
                this.InterfaceGateFieldEdit.Value = activeFocalLaw.ChannelRAW.ConvertSampleToUnit(setting.InterfaceGate.End - setting.InterfaceGate.Start, unit, null);
                // The enum value maps directly onto the list order Positive, Negative, Bipolar.
                this.InterfaceGatePolarityComboBox.SelectedIndex = (int) setting.InterfaceGate.Polarity;
                // Starts from the raw threshold. Only the branches below that need a unit
                // conversion replace it.
                double thresholdAsPercentage = setting.InterfaceGate.Threshold;
                // The threshold's display format and value depend on both the signal mode and the
                // amplitude unit. The three logarithmic modes share one branch; every other mode
                // goes to the default branch.
                switch (setting.SignalMode)
                {
                    case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                    case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    {
                        // With a percentage unit the raw threshold is shown unchanged, with a
                        // percent format.
                        if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.PERCENTAGE)
                        {
                            this.InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
                            break;
                        }
                        this.InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                        // In the log modes with a dB amplitude unit, the raw threshold is
                        // placed on the axis scale. Example: limits -40..0 give a step of 0.4, so a
                        // threshold of 50 shows as -20 dB.
                        double step = (axisLimMax - axisLimMin) / 100.0;
                        thresholdAsPercentage = axisLimMin + (setting.InterfaceGate.Threshold * step);
                        break;
                    }
                    // Linear modes. Percentage shows the raw value. dB full scale and dB relative
                    // both convert with 20·log10 of the threshold taken as a fraction of 100. Any
                    // other amplitude subtype keeps the raw value and the edit's previous format.
                    default:
                    {
                        if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.PERCENTAGE)
                        {
                            this.InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
                        }
                        else if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.DB_FULL_SCALE)
                        {
                            // Offset from the axis maximum. Example: a threshold of 50 with an
                            // axis maximum of 0 gives 20·log10(0.5) ≈ -6.0 dB. A threshold of 0
                            // makes Math.Log10 return negative infinity.
                            double num = axisLimMax + (20.0 * Math.Log10(setting.InterfaceGate.Threshold / 100.0));
                            thresholdAsPercentage = num;
                            this.InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                        }
                        else if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.DB_REL)
                        {
                            // Relative to full amplitude with no axis offset. Example: a threshold
                            // of 10 gives 20·log10(0.1) = -20.0 dB.
                            double num2 = 20.0 * Math.Log10(setting.InterfaceGate.Threshold / 100.0);
                            thresholdAsPercentage = num2;
                            this.InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
                        }
                        break;
                    }
                }
                // Assigned after FormatMode so the value is shown in the format chosen above.
                this.InterfaceGateThresholdEdit.Value = thresholdAsPercentage;
                // Same compression division as the post trigger, because the gate delay and width
                // also come from the RAW channel.
                if (unit.SubType == mutUnit.SubTypeUnit.SAMPLES)
                {
                    this.InterfaceGateDelayEdit.Value /= activeFocalLaw.ChannelRAW.CurrentFactorCompression;
                    this.InterfaceGateFieldEdit.Value /= activeFocalLaw.ChannelRAW.CurrentFactorCompression;
                }
                // In sample units each label also shows the sampling frequency its samples refer
                // to, formatted with one decimal, for example " (62.5 MHz)". The A-scan labels use
                // the FW channel's frequency, and the post trigger and gate labels use the RAW
                // channel's.
                if (unit.SubType == mutUnit.SubTypeUnit.SAMPLES)
                {
                    string frequencyStr = $" ({channelFW.SamplingFrequency:F1} MHz)";
                    this.LabelUnit2.Text = unit.Label + frequencyStr;
                    this.LabelUnit3.Text = unit.Label + frequencyStr;
                    frequencyStr = $" ({activeFocalLaw.ChannelRAW.SamplingFrequency:F1} MHz)";
                    this.LabelUnitPosttrigger.Text = unit.Label + frequencyStr;
                    this.LabelUnit4.Text = unit.Label + frequencyStr;
                    this.LabelUnit5.Text = unit.Label + frequencyStr;
                }
                else
                {
                    this.LabelUnitPosttrigger.Text = unit.Label;
                    this.LabelUnit2.Text = unit.Label;
                    this.LabelUnit3.Text = unit.Label;
                    this.LabelUnit4.Text = unit.Label;
                    this.LabelUnit5.Text = unit.Label;
                }
                // The caption tracks the stored mode so the rocker switch reads as the active data
                // format.
                this.ACQ8BitsModeSwitch.Value = setting.AcqASCAN.Mode8BitsOn;
                if (setting.AcqASCAN.Mode8BitsOn)
                {
                    this.ACQ8BitsModeSwitch.Caption = "8 Bit Mode";
                }
                else
                {
                    this.ACQ8BitsModeSwitch.Caption = "16 Bit Mode";
                }
                // Compression cannot be toggled while 8-bit mode is on. The switch is disabled
                // only when it is currently enabled.
                if (setting.AcqASCAN.Mode8BitsOn && this.ACQCompressSwitch.Enabled)
                {
                    this.ACQCompressSwitch.Enabled = false;
                }
                else if (!setting.AcqASCAN.Mode8BitsOn)
                {
                    // Out of 8-bit mode the switch follows EnableUI again, as the frequency list does.
                    this.ACQCompressSwitch.Enabled = this.FrequencyComboBox.Enabled;
                }
                // The switch value is set even while the switch is disabled, so it still reflects
                // the stored compression state.
                this.ACQCompressSwitch.Value = setting.AcqASCAN.CompressionOn;
                this.ASCANDecimationEdit.Value = setting.AcqASCAN.Preescaler;
                if (setting.AcqASCAN.CompressionOn && (this.ACQ8BitsModeSwitch.Enabled == false))
                {
                    this.ACQ8BitsModeSwitch.Enabled = false;
                }
                // The decimation factor edit is enabled exactly when compression is on. EnableUI
                // never touches it, so only this refresh controls it.
                if (setting.AcqASCAN.CompressionOn && (this.ASCANDecimationEdit.Enabled == false))
                {
                    this.ASCANDecimationEdit.Enabled = true;
                }
                if (setting.AcqASCAN.CompressionOn == false)
                {
                    this.ASCANDecimationEdit.Enabled = false;
                }
                // The signal mode enum value is used directly as the list index. This matches the
                // order of SignalTypeComboBox.Items and the index sent by SetWaveform.
                this.SignalTypeComboBox.SelectedIndex = (int) setting.SignalMode;
                // Inversion applies only in RF mode. In any other mode the switch is hidden and
                // its value is left untouched.
                if (setting.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF)
                {
                    this.SignalInversionSwitch.Enabled = true;
                    this.SignalInversionSwitch.Visible = true;
                    this.SignalInversionSwitch.Value = setting.SignalInversion;
                }
                else
                {
                    this.SignalInversionSwitch.Enabled = false;
                    this.SignalInversionSwitch.Visible = false;
                }
                // Smoothing is offered only for the plain LOGARITHMIC mode, not for the
                // logarithmic full-wave or true-envelope variants.
                if (setting.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC)
                {
                    this.LogarithmicSmoothingSwitch.Enabled = true;
                    this.LogarithmicSmoothingSwitch.Visible = true;
                    this.LogarithmicSmoothingSwitch.Value = setting.LogSmoothingOn;
                }
                else
                {
                    this.LogarithmicSmoothingSwitch.Enabled = false;
                    this.LogarithmicSmoothingSwitch.Visible = false;
                }
                // Post-rectifier smoothing applies to every mode except RF. A stored smoothing
                // value of 0 means the post rectifier is off: the switch reads off and the level
                // edit is disabled.
                if (setting.SignalMode != WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF)
                {
                    this.PostRectSmoothingLevelEdit.Visible = true;
                    this.PostRectSmoothLabel.Visible = true;
                    this.SwitchPostRectifier.Visible = true;
                    this.PostRectSmoothingLevelEdit.Enabled = setting.PostRectifiedSmoothing == 0 ? false : true;
                    this.SwitchPostRectifier.Value = (setting.PostRectifiedSmoothing == 0) ? false : true;
                }
                else
                {
                    this.PostRectSmoothingLevelEdit.Enabled = false;
                    this.PostRectSmoothingLevelEdit.Visible = false;
                    this.PostRectSmoothLabel.Visible = false;
                    this.SwitchPostRectifier.Visible = false;
                }
                // Maps the stored smoothing value s (1..100) to a level of 1.0..10.0 MHz, the
                // inverse of the conversion in PostRectSmoothingLevelAfterChangeValue. Examples:
                // s=1 gives ceil(100)/10 = 10.0; s=12 gives ceil(100 - 90·11/99) = 90, so 9.0;
                // s=100 gives 1.0. s=0 computes 10.1, which is above the edit's 1..10 range, and
                // the edit's OutOfRangeMode is Clip.
                this.PostRectSmoothingLevelEdit.Value = Math.Ceiling((double) (100.0 - (90.0 * ((setting.PostRectifiedSmoothing - 1.0) / 99.0)))) / 10.0;
            }
        }

        /// <summary>
        /// Toggles the post trigger edit and both of its labels together so they never show partly.
        /// </summary>
        private void RefreshPostTriggerVisibility(bool visible)
        {
            this.PostTriggerEdit.Visible = visible;
            this.labelPosttrigger.Visible = visible;
            this.LabelUnitPosttrigger.Visible = visible;
        }

        /// <summary>
        /// The knob path to the frequency preescaler. Changes whose Action is SetPropertyValue come
        /// from code such as RefreshADConversion and are not sent. The active channel index is
        /// range-checked before PhysicalChannels is indexed.
        /// </summary>
        private void OnADFrequencyPreescalerAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    // The wait cursor covers the synchronous command call and is cleared once the
                    // call returns.
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    // The active channel index is cast to a request object, and the knob's new
                    // value is sent as the preescaler.
                    commandProcessor.SetFrecuencyPrescaler((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Unlike most handlers, this one sends only when Action is Undefined, which is a narrower
        /// filter than excluding SetPropertyValue. It also needs the focal law's RAW channel, which
        /// RefreshADConversion uses to convert the post trigger.
        /// </summary>
        private void OnPostTriggerEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action == NationalInstruments.UI.Action.Undefined) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    ivF1FocalLaw activeFocalLaw = objectToUpdate.ActiveFocalLaw;
                    if (activeFocalLaw.ChannelRAW != null)
                    {
                        base.UseWaitCursor = true;
                        ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                        commandProcessor.SetPosttrigger((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
                        base.UseWaitCursor = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the A-scan start (delay) for shot 0 rather than the active shot. It needs the FW
        /// channel, which RefreshADConversion uses to convert this value, and it has the same
        /// Undefined-only filter as the post trigger handler.
        /// </summary>
        private void OnDelayACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action == NationalInstruments.UI.Action.Undefined) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    ivF1FocalLaw activeFocalLaw = objectToUpdate.ActiveFocalLaw;
                    if (activeFocalLaw.ChannelFW != null)
                    {
                        base.UseWaitCursor = true;
                        ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                        commandProcessor.SetDelay((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot) 0, e.NewValue);
                        base.UseWaitCursor = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the A-scan field for shot 0 under the same FW-channel and Undefined-only
        /// conditions as the delay handler.
        /// </summary>
        private void OnFieldACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action == NationalInstruments.UI.Action.Undefined) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    ivF1FocalLaw activeFocalLaw = objectToUpdate.ActiveFocalLaw;
                    if (activeFocalLaw.ChannelFW != null)
                    {
                        base.UseWaitCursor = true;
                        ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                        commandProcessor.SetField((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot) 0, e.NewValue);
                        base.UseWaitCursor = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the 8-bit mode for the channel's active shot. The switch's current Value is read
        /// rather than taking a value from the event arguments.
        /// </summary>
        private void OnACQ8BitsModeSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetEnable8BitsMode((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot) objectToUpdate.ActiveShot, this.ACQ8BitsModeSwitch.Value);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the compression on/off state for the active shot. Which other controls are enabled
        /// as a result is settled only by the next RefreshADConversion.
        /// </summary>
        private void OnACQCompressSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetEnableCompressionMode((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot) objectToUpdate.ActiveShot, this.ACQCompressSwitch.Value);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the decimation factor for the active shot. The edit itself limits the value to
        /// 1..64 by clipping.
        /// </summary>
        private void OnASCANDecimationEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetCompressionFactor((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot) objectToUpdate.ActiveShot, e.NewValue);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires for user selections only, so no Action filter is needed
        /// here. The selected index is sent as the waveform mode, in the same order as the enum
        /// that RefreshADConversion casts.
        /// </summary>
        private void OnSignalTypeComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetWaveform(new ivF1RequestObjectChannel(this.m_electronic_system.ActivePhysicalChannel), this.SignalTypeComboBox.SelectedIndex);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the gate delay as entered. The value goes back without the unit or compression
        /// conversion applied in RefreshADConversion.
        /// </summary>
        private void OnInterfaceGateDelayEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetInterfaceGateDelay((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the width shown in InterfaceGateFieldEdit to the command processor as the gate
        /// width.
        /// </summary>
        private void OnInterfaceGateFieldEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetInterfaceGateWidth((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the threshold as entered, in whatever unit format RefreshADConversion last chose
        /// for the edit.
        /// </summary>
        private void OnInterfaceGateThresholdEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetInterfaceGateThreshold((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, e.NewValue);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the list index as the polarity, using the same Positive, Negative, Bipolar order
        /// as the enum cast in RefreshADConversion.
        /// </summary>
        private void OnInterfaceGatePolarityComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetInterfaceGatePolarity(new ivF1RequestObjectChannel(this.m_electronic_system.ActivePhysicalChannel), this.InterfaceGatePolarityComboBox.SelectedIndex);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Sends the gate enable state. The post trigger controls do not change visibility here;
        /// that happens on the next RefreshADConversion.
        /// </summary>
        private void OnInterfaceGateEnableSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetInterfaceGateEnabled(new ivF1RequestObjectChannel(this.m_electronic_system.ActivePhysicalChannel), this.InterfaceGateEnableSwitch.Value);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// The list alternative to the knob. The zero-based index plus 1 is sent as the preescaler,
        /// so the first entry sends 1.
        /// </summary>
        private void OnFrequencyPreescalerChange(object sender, System.EventArgs e)
        {
            if ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    base.UseWaitCursor = true;
                    ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;
                    commandProcessor.SetFrecuencyPrescaler((ivF1RequestObjectChannel) this.m_electronic_system.ActivePhysicalChannel, FrequencyComboBox.SelectedIndex+1);
                    base.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Turns the user-editable controls on or off together. The decimation edit, smoothing
        /// level edit, inversion switch and logarithmic smoothing switch are left alone, because
        /// RefreshADConversion sets their state from the setting. FrequencyComboBox.Enabled also
        /// serves as the stored flag that RefreshADConversion copies to the compression switch.
        /// </summary>
        public void EnableUI(bool enable)
        {
            this.KnobADFrequencyPreescaler.Enabled = enable;
            this.FrequencyComboBox.Enabled = enable;
            this.PostTriggerEdit.Enabled = enable;
            this.StartACQEdit.Enabled = enable;
            this.FieldACQEdit.Enabled = enable;
            this.InterfaceGateEnableSwitch.Enabled = enable;
            this.InterfaceGateDelayEdit.Enabled = enable;
            this.InterfaceGateFieldEdit.Enabled = enable;
            this.InterfaceGateThresholdEdit.Enabled = enable;
            this.InterfaceGatePolarityComboBox.Enabled = enable;
            this.ACQ8BitsModeSwitch.Enabled = enable;
            this.ACQCompressSwitch.Enabled = enable;
            this.SignalTypeComboBox.Enabled = enable;
            this.SwitchPostRectifier.Enabled = enable;
        }

        /// <summary>
        /// Unlike the command-processor handlers, this one writes the setting object directly and
        /// then asks the electronic system to program that one field.
        /// </summary>
        private void PostRectSmoothingLevelAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    ivSettingFPR8A settingFPR8A = (ivSettingFPR8A) objectToUpdate.SettingRX;
                    // The inverse of the display formula in RefreshADConversion: s = ceil(1 +
                    // 11·(10 - level)). Example: level 9.0 gives 12, level 10.0 gives 1, and level
                    // 1.0 gives 100. The edit coerces the level to 0.1 steps within 1..10.
                    settingFPR8A.PostRectifiedSmoothing = (uint) Math.Ceiling((double) 1.0 + (11.0 * (10.0 - PostRectSmoothingLevelEdit.Value)));
                    this.m_electronic_system.ProgramSettingFPR8APostRectifiedSmoothing(objectToUpdate);
                }
            }
        }

        /// <summary>
        /// Stores the inversion flag on the setting and programs it. RefreshADConversion shows this
        /// switch only in RF mode.
        /// </summary>
        private void OnSignalInversionSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    ivSettingFPR8A settingFPR8A = (ivSettingFPR8A) objectToUpdate.SettingRX;
                    settingFPR8A.SignalInversion = this.SignalInversionSwitch.Value;
                    this.m_electronic_system.ProgramSettingFPR8ASignalInversion(objectToUpdate);
                }
            }
        }

        /// <summary>
        /// Stores the log smoothing flag on the setting and programs it. RefreshADConversion shows
        /// this switch only in plain logarithmic mode.
        /// </summary>
        private void OnLogarithmicSmoothingSwitchStateChanged(object sender, ActionEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    ivSettingFPR8A settingFPR8A = (ivSettingFPR8A) objectToUpdate.SettingRX;
                    settingFPR8A.LogSmoothingOn = this.LogarithmicSmoothingSwitch.Value;
                    this.m_electronic_system.ProgramSettingFPR8ALogSmoothing(objectToUpdate);
                }
            }
        }

        /// <summary>
        /// Turning the post rectifier on picks a starting smoothing value from the receive probe's
        /// frequency. Turning it off stores 0, which RefreshADConversion reads as off.
        /// </summary>
        private void OnSwitchPostRectifierStateChanged(object sender, ActionEventArgs e)
        {
            if ((e.Action != NationalInstruments.UI.Action.SetPropertyValue) && ((this.m_electronic_system.ActivePhysicalChannel >= 0) && (this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)))
            {
                ivF1PhysicalChannel objectToUpdate = (ivF1PhysicalChannel) this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                
                if (objectToUpdate.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    uint value = 0;
                    if (this.SwitchPostRectifier.Value)
                    {
                        if (objectToUpdate.RXProbe != null)
                        {
                            // Same level-to-value formula as the smoothing edit, with the probe
                            // frequency capped at 10 MHz used as the level. Example: a 5 MHz probe
                            // gives ceil(1 + 11·5) = 56, and any probe of 10 MHz or more gives 1.
                            value = (uint) Math.Ceiling((double) 1.0 + (11.0 * (10.0 - Math.Min(10.0, (double) objectToUpdate.RXProbe.Frequency))));
                        }
                        else
                        {
                            // Without a receive probe the value is 1, which RefreshADConversion
                            // displays as a 10.0 MHz level.
                            value = 1;
                        }
                    }
                    ivSettingFPR8A settingFPR8A = (ivSettingFPR8A) objectToUpdate.SettingRX;
                    settingFPR8A.PostRectifiedSmoothing = value;
                    this.m_electronic_system.ProgramSettingFPR8APostRectifiedSmoothing(objectToUpdate);
                }
            }
        }

        

        /// <summary>
        /// Standard disposal: releases the components container when disposing from code, then lets
        /// the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout in six group boxes. It sets value ranges (knob 1..16, decimation
        /// 1..64, smoothing level 1..10 in 0.1 steps), starts every input control disabled, and
        /// connects each control's change event to its handler. The order of the frequency and
        /// signal-mode list items matters, because handlers and the refresh convert between these
        /// indices and setting values.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox6 = new GroupBox();
            this.ACQ8BitsModeSwitch = new Switch();
            this.label18 = new Label();
            this.ASCANDecimationEdit = new NumericEdit();
            this.SignalTypeComboBox = new System.Windows.Forms.ComboBox();
            this.ACQCompressSwitch = new Switch();
            this.groupBox5 = new GroupBox();
            this.label1 = new Label();
            this.FrequencyComboBox = new System.Windows.Forms.ComboBox();
            this.KnobADFrequencyPreescaler = new Knob();
            this.groupBox4 = new GroupBox();
            this.LabelUnit5 = new Label();
            this.LabelUnit4 = new Label();
            this.label16 = new Label();
            this.InterfaceGatePolarityComboBox = new System.Windows.Forms.ComboBox();
            this.InterfaceGateThresholdEdit = new NumericEdit();
            this.label15 = new Label();
            this.InterfaceGateFieldEdit = new NumericEdit();
            this.label13 = new Label();
            this.label14 = new Label();
            this.InterfaceGateDelayEdit = new NumericEdit();
            this.InterfaceGateEnableSwitch = new Switch();
            this.groupBox2 = new GroupBox();
            this.LabelUnit3 = new Label();
            this.LabelUnit2 = new Label();
            this.LabelUnitPosttrigger = new Label();
            this.PostTriggerEdit = new NumericEdit();
            this.FieldACQEdit = new NumericEdit();
            this.labelPosttrigger = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.StartACQEdit = new NumericEdit();
            this.groupBox1 = new GroupBox();
            this.SwitchPostRectifier = new Switch();
            this.PostRectSmoothingLevelEdit = new NumericEdit();
            this.PostRectSmoothLabel = new Label();
            this.LogarithmicSmoothingSwitch = new Switch();
            this.SignalInversionSwitch = new Switch();
            this.groupBox3 = new GroupBox();
            this.groupBox6.SuspendLayout();
            ((ISupportInitialize) this.ACQ8BitsModeSwitch).BeginInit();
            ((ISupportInitialize) this.ASCANDecimationEdit).BeginInit();
            ((ISupportInitialize) this.ACQCompressSwitch).BeginInit();
            this.groupBox5.SuspendLayout();
            ((ISupportInitialize) this.KnobADFrequencyPreescaler).BeginInit();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize) this.InterfaceGateThresholdEdit).BeginInit();
            ((ISupportInitialize) this.InterfaceGateFieldEdit).BeginInit();
            ((ISupportInitialize) this.InterfaceGateDelayEdit).BeginInit();
            ((ISupportInitialize) this.InterfaceGateEnableSwitch).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize) this.PostTriggerEdit).BeginInit();
            ((ISupportInitialize) this.FieldACQEdit).BeginInit();
            ((ISupportInitialize) this.StartACQEdit).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize) this.SwitchPostRectifier).BeginInit();
            ((ISupportInitialize) this.PostRectSmoothingLevelEdit).BeginInit();
            ((ISupportInitialize) this.LogarithmicSmoothingSwitch).BeginInit();
            ((ISupportInitialize) this.SignalInversionSwitch).BeginInit();
            this.groupBox3.SuspendLayout();
            base.SuspendLayout();
            this.groupBox6.BackColor = Color.Transparent;
            this.groupBox6.Controls.Add(this.ACQ8BitsModeSwitch);
            this.groupBox6.ForeColor = Color.White;
            this.groupBox6.Location = new Point(0x1d7, 4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(0x66, 0x5d);
            this.groupBox6.TabIndex = 0x10;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Data Format";
            this.ACQ8BitsModeSwitch.Caption = "16 Bit";
            this.ACQ8BitsModeSwitch.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.ACQ8BitsModeSwitch.CaptionForeColor = Color.White;
            this.ACQ8BitsModeSwitch.CaptionPosition = CaptionPosition.Left;
            this.ACQ8BitsModeSwitch.Enabled = false;
            this.ACQ8BitsModeSwitch.Location = new Point(4, 0x13);
            this.ACQ8BitsModeSwitch.Name = "ACQ8BitsModeSwitch";
            this.ACQ8BitsModeSwitch.OffColor = Color.Black;
            this.ACQ8BitsModeSwitch.OnColor = Color.YellowGreen;
            this.ACQ8BitsModeSwitch.Size = new Size(0x58, 0x44);
            this.ACQ8BitsModeSwitch.SwitchStyle = SwitchStyle.HorizontalRocker3D;
            this.ACQ8BitsModeSwitch.TabIndex = 0;
            this.ACQ8BitsModeSwitch.StateChanged += new ActionEventHandler(this.OnACQ8BitsModeSwitchStateChanged);
            this.label18.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label18.ForeColor = Color.White;
            this.label18.Location = new Point(100, 0x1f);
            this.label18.Name = "label18";
            this.label18.Size = new Size(0x2c, 20);
            this.label18.TabIndex = 0x13;
            this.label18.Text = "Factor";
            this.label18.TextAlign = ContentAlignment.MiddleLeft;
            this.ASCANDecimationEdit.BackColor = Color.Black;
            this.ASCANDecimationEdit.Enabled = false;
            this.ASCANDecimationEdit.ForeColor = Color.White;
            this.ASCANDecimationEdit.FormatMode = NumericFormatMode.CreateGenericMode("");
            this.ASCANDecimationEdit.Location = new Point(150, 0x1f);
            this.ASCANDecimationEdit.Name = "ASCANDecimationEdit";
            this.ASCANDecimationEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.ASCANDecimationEdit.Range = new NationalInstruments.UI.Range(1.0, 64.0);
            this.ASCANDecimationEdit.Size = new Size(0x27, 0x1a);
            this.ASCANDecimationEdit.TabIndex = 20;
            this.ASCANDecimationEdit.TextAlign = HorizontalAlignment.Right;
            this.ASCANDecimationEdit.Value = 1.0;
            this.ASCANDecimationEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnASCANDecimationEditAfterChangeValue);
            this.SignalTypeComboBox.BackColor = Color.Black;
            this.SignalTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SignalTypeComboBox.FlatStyle = FlatStyle.Flat;
            this.SignalTypeComboBox.ForeColor = Color.White;
            this.SignalTypeComboBox.Items.AddRange(new object[] { "LOGARITHMIC (ANALOG.)", "RF", "TRUE ENVELOPE", "RECTIFIED FULL WAVE", "RECTIFIED POSITIVE WAVE", "RECTIFIED NEGATIVE WAVE", "LOGARITHMIC FULL WAVE", "LOGARITHMIC TRUE ENVELOPE" });
            this.SignalTypeComboBox.Location = new Point(7, 0x13);
            this.SignalTypeComboBox.Name = "SignalTypeComboBox";
            this.SignalTypeComboBox.Size = new Size(0xc9, 0x18);
            this.SignalTypeComboBox.TabIndex = 0x11;
            this.SignalTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnSignalTypeComboBoxSelectionChangeCommitted);
            this.ACQCompressSwitch.Caption = "Compress";
            this.ACQCompressSwitch.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.ACQCompressSwitch.CaptionForeColor = Color.White;
            this.ACQCompressSwitch.CaptionPosition = CaptionPosition.Left;
            this.ACQCompressSwitch.Enabled = false;
            this.ACQCompressSwitch.ForeColor = Color.White;
            this.ACQCompressSwitch.Location = new Point(6, 0x13);
            this.ACQCompressSwitch.Name = "ACQCompressSwitch";
            this.ACQCompressSwitch.OffColor = Color.Black;
            this.ACQCompressSwitch.OnColor = Color.YellowGreen;
            this.ACQCompressSwitch.Size = new Size(0x58, 0x44);
            this.ACQCompressSwitch.SwitchStyle = SwitchStyle.HorizontalRocker3D;
            this.ACQCompressSwitch.TabIndex = 1;
            this.ACQCompressSwitch.StateChanged += new ActionEventHandler(this.OnACQCompressSwitchStateChanged);
            this.groupBox5.BackColor = Color.Transparent;
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.FrequencyComboBox);
            this.groupBox5.Controls.Add(this.KnobADFrequencyPreescaler);
            this.groupBox5.ForeColor = Color.White;
            this.groupBox5.Location = new Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(0xc0, 0x101);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Sampling Frequency";
            this.label1.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label1.Font = new Font("Lucida Sans Unicode", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(6, 0xdf);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x62, 0x17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Frequency Mhz";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.FrequencyComboBox.BackColor = Color.Black;
            this.FrequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FrequencyComboBox.Enabled = false;
            this.FrequencyComboBox.FlatStyle = FlatStyle.Flat;
            this.FrequencyComboBox.ForeColor = Color.White;	
            this.FrequencyComboBox.FormatString = "0.0 \"Mhz\"";
            this.FrequencyComboBox.FormattingEnabled = true;
            this.FrequencyComboBox.Items.AddRange(new object[] { "125.0", "62.5", "42.6", "31.2","25.0", "20.8", "17.8", "15.2","13.8", "12.5", "11.3", "10.4","9.6", "8.9 ", "8.3", "7.8" });
            this.FrequencyComboBox.Location = new Point(110, 0xde);
            this.FrequencyComboBox.Name = "FrequencyComboBox";
            this.FrequencyComboBox.RightToLeft = RightToLeft.No;
            this.FrequencyComboBox.Size = new Size(0x4d, 0x18);
            this.FrequencyComboBox.TabIndex = 3;
            this.FrequencyComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnFrequencyPreescalerChange);
            this.KnobADFrequencyPreescaler.AutoDivisionSpacing = false;
            this.KnobADFrequencyPreescaler.Caption = "Frequency Preescaler";
            this.KnobADFrequencyPreescaler.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.KnobADFrequencyPreescaler.CaptionForeColor = Color.White;
            this.KnobADFrequencyPreescaler.DialColor = Color.Black;
            this.KnobADFrequencyPreescaler.EditRangeNumericFormatMode = NumericFormatMode.CreateGenericMode("F0");
            this.KnobADFrequencyPreescaler.Enabled = false;
            this.KnobADFrequencyPreescaler.ForeColor = Color.White;
            this.KnobADFrequencyPreescaler.KnobStyle = KnobStyle.RaisedWithThinNeedle;
            this.KnobADFrequencyPreescaler.Location = new Point(15, 14);
            this.KnobADFrequencyPreescaler.MajorDivisions.Interval = 1.0;
            this.KnobADFrequencyPreescaler.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "F0");
            this.KnobADFrequencyPreescaler.Name = "KnobADFrequencyPreescaler";
            this.KnobADFrequencyPreescaler.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.KnobADFrequencyPreescaler.PointerColor = Color.Red;
            this.KnobADFrequencyPreescaler.Range = new NationalInstruments.UI.Range(1.0, 16.0);
            this.KnobADFrequencyPreescaler.ScaleBaseLineVisible = true;
            this.KnobADFrequencyPreescaler.Size = new Size(0xa4, 0xcd);
            this.KnobADFrequencyPreescaler.TabIndex = 0;
            this.KnobADFrequencyPreescaler.ToolTipFormat = new FormatString(FormatStringMode.Numeric, "F0");
            this.KnobADFrequencyPreescaler.Value = 1.0;
            this.KnobADFrequencyPreescaler.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnADFrequencyPreescalerAfterChangeValue);
            this.groupBox4.BackColor = Color.Transparent;
            this.groupBox4.Controls.Add(this.LabelUnit5);
            this.groupBox4.Controls.Add(this.LabelUnit4);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.InterfaceGatePolarityComboBox);
            this.groupBox4.Controls.Add(this.InterfaceGateThresholdEdit);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.InterfaceGateFieldEdit);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.InterfaceGateDelayEdit);
            this.groupBox4.Controls.Add(this.InterfaceGateEnableSwitch);
            this.groupBox4.ForeColor = Color.White;
            this.groupBox4.Location = new Point(0x1d7, 103);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(330, 0x9d);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Interface Gate";
            this.LabelUnit5.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.LabelUnit5.ForeColor = Color.White;
            this.LabelUnit5.Location = new Point(0xda, 0x36);
            this.LabelUnit5.Name = "LabelUnit5";
            this.LabelUnit5.Size = new Size(0x6a, 20);
            this.LabelUnit5.TabIndex = 0x12;
            this.LabelUnit5.Text = "samples";
            this.LabelUnit5.TextAlign = ContentAlignment.MiddleLeft;
            this.LabelUnit4.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.LabelUnit4.ForeColor = Color.White;
            this.LabelUnit4.Location = new Point(0xda, 0x1a);
            this.LabelUnit4.Name = "LabelUnit4";
            this.LabelUnit4.Size = new Size(0x6a, 20);
            this.LabelUnit4.TabIndex = 0x11;
            this.LabelUnit4.Text = "samples";
            this.LabelUnit4.TextAlign = ContentAlignment.MiddleLeft;
            this.label16.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label16.ForeColor = Color.White;
            this.label16.Location = new Point(0x56, 0x70);
            this.label16.Name = "label16";
            this.label16.Size = new Size(0x42, 0x15);
            this.label16.TabIndex = 0x10;
            this.label16.Text = "Polarity";
            this.label16.TextAlign = ContentAlignment.MiddleLeft;
            this.InterfaceGatePolarityComboBox.BackColor = Color.Black;
            this.InterfaceGatePolarityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InterfaceGatePolarityComboBox.Enabled = false;
            this.InterfaceGatePolarityComboBox.FlatStyle = FlatStyle.Flat;
            this.InterfaceGatePolarityComboBox.ForeColor = Color.White;
            this.InterfaceGatePolarityComboBox.Items.AddRange(new object[] { "Positive", "Negative", "Bipolar" });
            this.InterfaceGatePolarityComboBox.Location = new Point(0x9e, 0x70);
            this.InterfaceGatePolarityComboBox.Name = "InterfaceGatePolarityComboBox";
            this.InterfaceGatePolarityComboBox.Size = new Size(0x52, 0x18);
            this.InterfaceGatePolarityComboBox.TabIndex = 15;
            this.InterfaceGatePolarityComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnInterfaceGatePolarityComboBoxSelectionChangeCommitted);
            this.InterfaceGateThresholdEdit.BackColor = Color.Black;
            this.InterfaceGateThresholdEdit.Enabled = false;
            this.InterfaceGateThresholdEdit.ForeColor = Color.White;
            this.InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
            this.InterfaceGateThresholdEdit.Location = new Point(0x9e, 0x53);
            this.InterfaceGateThresholdEdit.Name = "InterfaceGateThresholdEdit";
            this.InterfaceGateThresholdEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.InterfaceGateThresholdEdit.Size = new Size(0x52, 0x1a);
            this.InterfaceGateThresholdEdit.TabIndex = 14;
            this.InterfaceGateThresholdEdit.TextAlign = HorizontalAlignment.Right;
            this.InterfaceGateThresholdEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnInterfaceGateThresholdEditAfterChangeValue);
            this.label15.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label15.ForeColor = Color.White;
            this.label15.Location = new Point(0x56, 0x55);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x42, 20);
            this.label15.TabIndex = 13;
            this.label15.Text = "Threshold";
            this.label15.TextAlign = ContentAlignment.MiddleLeft;
            this.InterfaceGateFieldEdit.BackColor = Color.Black;
            this.InterfaceGateFieldEdit.Enabled = false;
            this.InterfaceGateFieldEdit.ForeColor = Color.White;
            this.InterfaceGateFieldEdit.InteractionMode = NumericEditInteractionModes.AutoIncrementValueUsingUpDownButtons;
            this.InterfaceGateFieldEdit.Location = new Point(0x9e, 0x36);
            this.InterfaceGateFieldEdit.Name = "InterfaceGateFieldEdit";
            this.InterfaceGateFieldEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.InterfaceGateFieldEdit.Size = new Size(0x3b, 0x1a);
            this.InterfaceGateFieldEdit.TabIndex = 12;
            this.InterfaceGateFieldEdit.TextAlign = HorizontalAlignment.Right;
            this.InterfaceGateFieldEdit.UpDownAlign = LeftRightAlignment.Left;
            this.InterfaceGateFieldEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnInterfaceGateFieldEditAfterChangeValue);
            this.label13.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label13.ForeColor = Color.White;
            this.label13.Location = new Point(0x56, 0x36);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x42, 20);
            this.label13.TabIndex = 11;
            this.label13.Text = "Width";
            this.label13.TextAlign = ContentAlignment.MiddleLeft;
            this.label14.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label14.ForeColor = Color.White;
            this.label14.Location = new Point(0x56, 0x1a);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x42, 20);
            this.label14.TabIndex = 9;
            this.label14.Text = "Delay";
            this.label14.TextAlign = ContentAlignment.MiddleLeft;
            this.InterfaceGateDelayEdit.BackColor = Color.Black;
            this.InterfaceGateDelayEdit.Enabled = false;
            this.InterfaceGateDelayEdit.ForeColor = Color.White;
            this.InterfaceGateDelayEdit.InteractionMode = NumericEditInteractionModes.AutoIncrementValueUsingUpDownButtons;
            this.InterfaceGateDelayEdit.Location = new Point(0x9e, 0x19);
            this.InterfaceGateDelayEdit.Name = "InterfaceGateDelayEdit";
            this.InterfaceGateDelayEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.InterfaceGateDelayEdit.Size = new Size(0x3b, 0x1a);
            this.InterfaceGateDelayEdit.TabIndex = 10;
            this.InterfaceGateDelayEdit.TextAlign = HorizontalAlignment.Right;
            this.InterfaceGateDelayEdit.UpDownAlign = LeftRightAlignment.Left;
            this.InterfaceGateDelayEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnInterfaceGateDelayEditAfterChangeValue);
            this.InterfaceGateEnableSwitch.Caption = "Enable";
            this.InterfaceGateEnableSwitch.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.InterfaceGateEnableSwitch.CaptionForeColor = Color.White;
            this.InterfaceGateEnableSwitch.CaptionPosition = CaptionPosition.Left;
            this.InterfaceGateEnableSwitch.CaptionVerticalOrientation = VerticalCaptionOrientation.RotateCounterclockwise;
            this.InterfaceGateEnableSwitch.Enabled = false;
            this.InterfaceGateEnableSwitch.Location = new Point(4, 0x13);
            this.InterfaceGateEnableSwitch.Name = "InterfaceGateEnableSwitch";
            this.InterfaceGateEnableSwitch.OffColor = Color.Black;
            this.InterfaceGateEnableSwitch.OnColor = Color.YellowGreen;
            this.InterfaceGateEnableSwitch.Size = new Size(0x58, 0x44);
            this.InterfaceGateEnableSwitch.SwitchStyle = SwitchStyle.HorizontalRocker3D;
            this.InterfaceGateEnableSwitch.TabIndex = 0;
            this.InterfaceGateEnableSwitch.StateChanged += new ActionEventHandler(this.OnInterfaceGateEnableSwitchStateChanged);
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Controls.Add(this.LabelUnit3);
            this.groupBox2.Controls.Add(this.LabelUnit2);
            this.groupBox2.Controls.Add(this.LabelUnitPosttrigger);
            this.groupBox2.Controls.Add(this.PostTriggerEdit);
            this.groupBox2.Controls.Add(this.FieldACQEdit);
            this.groupBox2.Controls.Add(this.labelPosttrigger);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.StartACQEdit);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(0xc9, 0x9c);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x108, 0x68);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Field";
            this.LabelUnit3.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.LabelUnit3.ForeColor = Color.White;
            this.LabelUnit3.Location = new Point(0x87, 0x4c);
            this.LabelUnit3.Name = "LabelUnit3";
            this.LabelUnit3.Size = new Size(0x79, 20);
            this.LabelUnit3.TabIndex = 11;
            this.LabelUnit3.Text = "samples";
            this.LabelUnit3.TextAlign = ContentAlignment.MiddleLeft;
            this.LabelUnit2.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.LabelUnit2.ForeColor = Color.White;
            this.LabelUnit2.Location = new Point(0x87, 0x2f);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new Size(0x79, 20);
            this.LabelUnit2.TabIndex = 10;
            this.LabelUnit2.Text = "samples";
            this.LabelUnit2.TextAlign = ContentAlignment.MiddleLeft;
            this.LabelUnitPosttrigger.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.LabelUnitPosttrigger.ForeColor = Color.White;
            this.LabelUnitPosttrigger.Location = new Point(0x87, 0x13);
            this.LabelUnitPosttrigger.Name = "LabelUnitPosttrigger";
            this.LabelUnitPosttrigger.Size = new Size(0x79, 20);
            this.LabelUnitPosttrigger.TabIndex = 9;
            this.LabelUnitPosttrigger.Text = "samples";
            this.LabelUnitPosttrigger.TextAlign = ContentAlignment.MiddleLeft;
            this.PostTriggerEdit.BackColor = Color.Black;
            this.PostTriggerEdit.Enabled = false;
            this.PostTriggerEdit.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PostTriggerEdit.ForeColor = Color.White;
            this.PostTriggerEdit.InteractionMode = NumericEditInteractionModes.AutoIncrementValueUsingUpDownButtons;
            this.PostTriggerEdit.Location = new Point(0x54, 0x11);
            this.PostTriggerEdit.Name = "PostTriggerEdit";
            this.PostTriggerEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.PostTriggerEdit.Size = new Size(50, 0x15);
            this.PostTriggerEdit.TabIndex = 4;
            this.PostTriggerEdit.TextAlign = HorizontalAlignment.Right;
            this.PostTriggerEdit.UpDownAlign = LeftRightAlignment.Left;
            this.PostTriggerEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnPostTriggerEditAfterChangeValue);
            this.FieldACQEdit.BackColor = Color.Black;
            this.FieldACQEdit.Enabled = false;
            this.FieldACQEdit.ForeColor = Color.White;
            this.FieldACQEdit.InteractionMode = NumericEditInteractionModes.AutoIncrementValueUsingUpDownButtons;
            this.FieldACQEdit.Location = new Point(0x54, 0x4a);
            this.FieldACQEdit.Name = "FieldACQEdit";
            this.FieldACQEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.FieldACQEdit.Size = new Size(50, 0x1a);
            this.FieldACQEdit.TabIndex = 8;
            this.FieldACQEdit.TextAlign = HorizontalAlignment.Right;
            this.FieldACQEdit.UpDownAlign = LeftRightAlignment.Left;
            this.FieldACQEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnFieldACQEditAfterChangeValue);
            this.labelPosttrigger.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.labelPosttrigger.ForeColor = Color.White;
            this.labelPosttrigger.Location = new Point(6, 0x13);
            this.labelPosttrigger.Name = "labelPosttrigger";
            this.labelPosttrigger.Size = new Size(0x58, 20);
            this.labelPosttrigger.TabIndex = 3;
            this.labelPosttrigger.Text = "Post Trigger";
            this.labelPosttrigger.TextAlign = ContentAlignment.MiddleLeft;
            this.label12.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label12.ForeColor = Color.White;
            this.label12.Location = new Point(6, 0x4c);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x3b, 20);
            this.label12.TabIndex = 7;
            this.label12.Text = "Field";
            this.label12.TextAlign = ContentAlignment.MiddleLeft;
            this.label11.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label11.ForeColor = Color.White;
            this.label11.Location = new Point(6, 0x2f);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x3b, 20);
            this.label11.TabIndex = 5;
            this.label11.Text = "Delay";
            this.label11.TextAlign = ContentAlignment.MiddleLeft;
            this.StartACQEdit.BackColor = Color.Black;
            this.StartACQEdit.Enabled = false;
            this.StartACQEdit.ForeColor = Color.White;
            this.StartACQEdit.InteractionMode = NumericEditInteractionModes.AutoIncrementValueUsingUpDownButtons;
            this.StartACQEdit.Location = new Point(0x54, 0x2d);
            this.StartACQEdit.Name = "StartACQEdit";
            this.StartACQEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.StartACQEdit.Size = new Size(50, 0x1a);
            this.StartACQEdit.TabIndex = 6;
            this.StartACQEdit.TextAlign = HorizontalAlignment.Right;
            this.StartACQEdit.UpDownAlign = LeftRightAlignment.Left;
            this.StartACQEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.OnDelayACQEditAfterChangeValue);
            this.groupBox1.Controls.Add(this.SwitchPostRectifier);
            this.groupBox1.Controls.Add(this.PostRectSmoothingLevelEdit);
            this.groupBox1.Controls.Add(this.PostRectSmoothLabel);
            this.groupBox1.Controls.Add(this.LogarithmicSmoothingSwitch);
            this.groupBox1.Controls.Add(this.SignalInversionSwitch);
            this.groupBox1.Controls.Add(this.SignalTypeComboBox);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(0xc9, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x108, 0x92);
            this.groupBox1.TabIndex = 0x11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Waveform";
            this.SwitchPostRectifier.Caption = "P. Rectifier";
            this.SwitchPostRectifier.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.SwitchPostRectifier.CaptionForeColor = Color.White;
            this.SwitchPostRectifier.CaptionPosition = CaptionPosition.Left;
            this.SwitchPostRectifier.Enabled = false;
            this.SwitchPostRectifier.Location = new Point(9, 0x2b);
            this.SwitchPostRectifier.Name = "SwitchPostRectifier";
            this.SwitchPostRectifier.OffColor = Color.Black;
            this.SwitchPostRectifier.OnColor = Color.YellowGreen;
            this.SwitchPostRectifier.Size = new Size(0x4b, 0x44);
            this.SwitchPostRectifier.SwitchStyle = SwitchStyle.HorizontalRocker3D;
            this.SwitchPostRectifier.TabIndex = 0x16;
            this.SwitchPostRectifier.StateChanged += new ActionEventHandler(this.OnSwitchPostRectifierStateChanged);
            this.PostRectSmoothingLevelEdit.BackColor = Color.Black;
            this.PostRectSmoothingLevelEdit.CoercionInterval = 0.1;
            this.PostRectSmoothingLevelEdit.CoercionMode = NumericCoercionMode.ToInterval;
            this.PostRectSmoothingLevelEdit.Enabled = false;
            this.PostRectSmoothingLevelEdit.ForeColor = Color.White;
            this.PostRectSmoothingLevelEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 MHz");
            this.PostRectSmoothingLevelEdit.Location = new Point(0x70, 0x70);
            this.PostRectSmoothingLevelEdit.Name = "PostRectSmoothingLevelEdit";
            this.PostRectSmoothingLevelEdit.OutOfRangeMode = NumericOutOfRangeMode.Clip;
            this.PostRectSmoothingLevelEdit.Range = new NationalInstruments.UI.Range(1.0, 10.0);
            this.PostRectSmoothingLevelEdit.Size = new Size(0x54, 0x1a);
            this.PostRectSmoothingLevelEdit.TabIndex = 0x15;
            this.PostRectSmoothingLevelEdit.TextAlign = HorizontalAlignment.Right;
            this.PostRectSmoothingLevelEdit.Value = 1.0;
            this.PostRectSmoothingLevelEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(this.PostRectSmoothingLevelAfterChangeValue);
            this.PostRectSmoothLabel.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.PostRectSmoothLabel.ForeColor = Color.White;
            this.PostRectSmoothLabel.Location = new Point(11, 0x76);
            this.PostRectSmoothLabel.Name = "PostRectSmoothLabel";
            this.PostRectSmoothLabel.Size = new Size(0x5f, 20);
            this.PostRectSmoothLabel.TabIndex = 20;
            this.PostRectSmoothLabel.Text = "Post Rectifier Smooth";
            this.PostRectSmoothLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.LogarithmicSmoothingSwitch.Caption = "Smoothing";
            this.LogarithmicSmoothingSwitch.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.LogarithmicSmoothingSwitch.CaptionForeColor = Color.White;
            this.LogarithmicSmoothingSwitch.CaptionPosition = CaptionPosition.Left;
            this.LogarithmicSmoothingSwitch.Enabled = false;
            this.LogarithmicSmoothingSwitch.Location = new Point(0x60, 0x2b);
            this.LogarithmicSmoothingSwitch.Name = "LogarithmicSmoothingSwitch";
            this.LogarithmicSmoothingSwitch.OffColor = Color.Black;
            this.LogarithmicSmoothingSwitch.OnColor = Color.YellowGreen;
            this.LogarithmicSmoothingSwitch.Size = new Size(0x4b, 0x44);
            this.LogarithmicSmoothingSwitch.SwitchStyle = SwitchStyle.HorizontalRocker3D;
            this.LogarithmicSmoothingSwitch.TabIndex = 0x13;
            this.LogarithmicSmoothingSwitch.StateChanged += new ActionEventHandler(this.OnLogarithmicSmoothingSwitchStateChanged);
            this.SignalInversionSwitch.Caption = "Inversion";
            this.SignalInversionSwitch.CaptionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.SignalInversionSwitch.CaptionForeColor = Color.White;
            this.SignalInversionSwitch.CaptionPosition = CaptionPosition.Left;
            this.SignalInversionSwitch.Enabled = false;
            this.SignalInversionSwitch.Location = new Point(8, 0x2b);
            this.SignalInversionSwitch.Name = "SignalInversionSwitch";
            this.SignalInversionSwitch.OffColor = Color.Black;
            this.SignalInversionSwitch.OnColor = Color.YellowGreen;
            this.SignalInversionSwitch.Size = new Size(0x52, 0x44);
            this.SignalInversionSwitch.SwitchStyle = SwitchStyle.HorizontalRocker3D;
            this.SignalInversionSwitch.TabIndex = 0x12;
            this.SignalInversionSwitch.StateChanged += new ActionEventHandler(this.OnSignalInversionSwitchStateChanged);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.ASCANDecimationEdit);
            this.groupBox3.Controls.Add(this.ACQCompressSwitch);
            this.groupBox3.ForeColor = Color.White;
            this.groupBox3.Location = new Point(0x243, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0xde, 0x5d);
            this.groupBox3.TabIndex = 0x12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Data Compression";
            base.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.groupBox6);
            base.Controls.Add(this.groupBox5);
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.groupBox2);
            this.Font = new Font("Lucida Sans Unicode", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "ivF1FPR8AAD";
            base.Size = new Size(0x327, 0x10c);
            this.groupBox6.ResumeLayout(false);
            ((ISupportInitialize) this.ACQ8BitsModeSwitch).EndInit();
            ((ISupportInitialize) this.ASCANDecimationEdit).EndInit();
            ((ISupportInitialize) this.ACQCompressSwitch).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((ISupportInitialize) this.KnobADFrequencyPreescaler).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((ISupportInitialize) this.InterfaceGateThresholdEdit).EndInit();
            ((ISupportInitialize) this.InterfaceGateFieldEdit).EndInit();
            ((ISupportInitialize) this.InterfaceGateDelayEdit).EndInit();
            ((ISupportInitialize) this.InterfaceGateEnableSwitch).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((ISupportInitialize) this.PostTriggerEdit).EndInit();
            ((ISupportInitialize) this.FieldACQEdit).EndInit();
            ((ISupportInitialize) this.StartACQEdit).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((ISupportInitialize) this.SwitchPostRectifier).EndInit();
            ((ISupportInitialize) this.PostRectSmoothingLevelEdit).EndInit();
            ((ISupportInitialize) this.LogarithmicSmoothingSwitch).EndInit();
            ((ISupportInitialize) this.SignalInversionSwitch).EndInit();
            this.groupBox3.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
