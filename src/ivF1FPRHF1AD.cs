/*
 * A Windows Forms panel that mirrors the receive settings of a physical channel whose receive
 * module is FPRHF1 and turns user edits into commands. RefreshADConversion copies the channel's
 * setting and active focal law into the controls, converting sample counts into the channel's
 * sound-path unit. Each event handler checks that the active channel index is in range and that
 * its module is FPRHF1, then calls the matching method on the system's command processor. Handlers
 * skip programmatic changes, so a refresh does not echo values back as commands. ElectronicSystem
 * must be assigned before user input reaches any handler, because each handler reads it without a
 * null check.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using MutGUIKernel;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using mutKernel;
using ivF1Commands.Entities;

namespace ivF1
{
  [ToolboxItem(false)]
  public partial class ivF1FPRHF1AD : ivCustomizableFormatUserControl
  {
    /// <summary>
    /// Shared by every handler to find the active physical channel, its settings and the command
    /// processor; it stays null until ElectronicSystem is set.
    /// </summary>
    private ivF1 m_electronic_system = null;

    /// <summary>
    /// Plain pass-through to the field; setting it does not refresh the controls, so
    /// RefreshADConversion must be called separately.
    /// </summary>
    public ivF1 ElectronicSystem
    {
      get { return m_electronic_system; }
      set
      {
        m_electronic_system = value;
      }
    }

    public ivF1FPRHF1AD()
    {
      InitializeComponent();
    }

    //-------------------------------------------------------------------------
    public void RefreshADConversion(ivF1PhysicalChannel channel)
    {
      // Channels with any other receive module are ignored, which leaves the controls showing
      // their previous values.
      if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      // The cast relies on the module-type check above; it would throw for a setting of another
      // type.
      ivSettingFPRHF1 fprhf1_setting_rx = (ivSettingFPRHF1)channel.SettingRX;

      ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
      // Both converted channels are used below (RAW for post-trigger and interface gate, FW for
      // the acquisition window), so the refresh stops if either one is missing.
      if (focal_law.ChannelFW == null || focal_law.ChannelRAW == null)
        return;
      mutUnit unit = channel.SoundPathUnit;

      KnobADFrequencyPreescaler.Value = (double)fprhf1_setting_rx.FrequencyPreescaler;

      // The frequency list is indexed from zero while the prescaler starts at 1, so prescaler 1
      // selects index 0 and prescaler 16 selects index 15, the last of the sixteen items; this
      // matches the knob's 1 to 16 range.
      FrequencyComboBox.SelectedIndex = (int)fprhf1_setting_rx.FrequencyPreescaler - 1;

      PostTriggerEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(fprhf1_setting_rx.PostTrigger, unit, null);
      // Rescales the converted value by the RAW channel's digitalization frequency; with
      // DigitalizationFrequency 500 the divisor is 2000 / 500 = 4, so a converted 400 is shown as
      // 100.
      PostTriggerEdit.Value /= (2000.0 / focal_law.ChannelRAW.DigitalizationFrequency);
      // The post-trigger row is shown only while the interface gate is disabled.
      RefreshPostTriggerVisibility(!fprhf1_setting_rx.InterfaceGate.Enable);

      // In time units the value is also divided by the current compression factor; in other unit
      // types it is left as scaled above.
      if (unit.SubType == mutUnit.SubTypeUnit.TIME)
        PostTriggerEdit.Value /= focal_law.ChannelRAW.CurrentFactorCompression;

      StartACQEdit.Value = focal_law.ChannelFW.ConvertSampleToUnit(fprhf1_setting_rx.AcqASCAN.Start, unit, null);
      // The acquisition window is stored as inclusive start and end samples, hence the + 1: Start
      // 100 and End 199 give a field of 100 samples before conversion.
      FieldACQEdit.Value = focal_law.ChannelFW.ConvertSampleToUnit((fprhf1_setting_rx.AcqASCAN.End - fprhf1_setting_rx.AcqASCAN.Start + 1), unit, null);

      InterfaceGateEnableSwitch.Value = fprhf1_setting_rx.InterfaceGate.Enable;
      InterfaceGateDelayEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(fprhf1_setting_rx.InterfaceGate.Start, unit, null);
      // Unlike the acquisition field, the gate width is End - Start with no + 1, so a gate from
      // 100 to 199 gives 99 samples.
      InterfaceGateFieldEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(fprhf1_setting_rx.InterfaceGate.End - fprhf1_setting_rx.InterfaceGate.Start, unit, null);
      // Same rescaling as the post-trigger value, applied to both gate values before the optional
      // compression division below.
      InterfaceGateDelayEdit.Value /= (2000.0 / focal_law.ChannelRAW.DigitalizationFrequency);
      InterfaceGateFieldEdit.Value /= (2000.0 / focal_law.ChannelRAW.DigitalizationFrequency);

      if (unit.SubType == mutUnit.SubTypeUnit.TIME)
      {
        InterfaceGateDelayEdit.Value /= focal_law.ChannelRAW.CurrentFactorCompression;
        InterfaceGateFieldEdit.Value /= focal_law.ChannelRAW.CurrentFactorCompression;
      }

      InterfaceGateThresholdEdit.Value = (double)fprhf1_setting_rx.InterfaceGate.Threshold;
      // The index is the polarity's integer value, so the combo's item order (Positive, Negative,
      // Bipolar) must match that order.
      InterfaceGatePolarityComboBox.SelectedIndex = (int)fprhf1_setting_rx.InterfaceGate.Polarity;

      // In time units each label gets the sampling frequency of the channel its value came from:
      // FW for the delay and field rows, RAW for post-trigger and the gate rows. A frequency of
      // 100 appends " (100.0 MHz)".
      if (unit.SubType == mutUnit.SubTypeUnit.TIME)
      {
        string label_frequency = String.Format(" ({0:F1} MHz)", focal_law.ChannelFW.SamplingFrequency);
        LabelUnit2.Text = unit.Label + label_frequency;
        LabelUnit3.Text = unit.Label + label_frequency;

        label_frequency = String.Format(" ({0:F1} MHz)", focal_law.ChannelRAW.SamplingFrequency);
        LabelUnitPosttrigger.Text = unit.Label + label_frequency;
        LabelUnit4.Text = unit.Label + label_frequency;
        LabelUnit5.Text = unit.Label + label_frequency;
      }
      else
      {
        LabelUnitPosttrigger.Text = unit.Label;
        LabelUnit2.Text = unit.Label;
        LabelUnit3.Text = unit.Label;
        LabelUnit4.Text = unit.Label;
        LabelUnit5.Text = unit.Label;
      }

      // In 8-bit mode the compression switch is disabled; the Enabled check only avoids a
      // redundant assignment when it is already off.
      if (fprhf1_setting_rx.AcqASCAN.Mode8BitsOn && ACQCompressSwitch.Enabled)
        ACQCompressSwitch.Enabled = false;
      // Out of 8-bit mode the switch follows EnableUI again, as the frequency list does.
      else if (!fprhf1_setting_rx.AcqASCAN.Mode8BitsOn)
        ACQCompressSwitch.Enabled = FrequencyComboBox.Enabled;

      // Setting the switch here is programmatic, so OnACQCompressSwitchStateChanged returns
      // without sending a command.
      ACQCompressSwitch.Value = fprhf1_setting_rx.AcqASCAN.CompressionOn;
      ASCANDecimationEdit.Value = fprhf1_setting_rx.AcqASCAN.Preescaler;
      // The decimation factor can be edited only while compression is on; EnableUI never touches
      // this control, so these two checks alone decide its state.
      if (fprhf1_setting_rx.AcqASCAN.CompressionOn && !ASCANDecimationEdit.Enabled)
        ASCANDecimationEdit.Enabled = true;

      if (!fprhf1_setting_rx.AcqASCAN.CompressionOn)
        ASCANDecimationEdit.Enabled = false;

      // The index is the signal mode's integer value, so the four list items must stay in the
      // enum's order.
      SignalTypeComboBox.SelectedIndex = (int)fprhf1_setting_rx.SignalMode;
      // Any rectified mode shows and enables the post-rectifier smoothing edit; RF hides it and
      // its label.
      if(fprhf1_setting_rx.SignalMode != WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF)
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
      // Maps a stored smoothing of 1 to 100 onto the 10 to 1 scale shown: 1 gives ceil(100) / 10 =
      // 10.0, 100 gives ceil(10) / 10 = 1.0, and 50 gives ceil(55.45) / 10 = 5.6.
      // PostRectSmoothingLevelAfterChangeValue applies the inverse mapping.
      PostRectSmoothingLevelEdit.Value = Math.Ceiling((100.0 - 90.0 * (fprhf1_setting_rx.PostRectifiedSmoothing - 1.0) / 99.0)) / 10.0;
    }

    //-------------------------------------------------------------------------
    private void RefreshPostTriggerVisibility(bool visible)
    {
      // Hides or shows the post-trigger edit together with its caption and unit label.
      PostTriggerEdit.Visible = visible;
      labelPosttrigger.Visible = visible;
      LabelUnitPosttrigger.Visible = visible;
    }

    //-------------------------------------------------------------------------
    private void OnADFrequencyPreescalerAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // Only knob turns made by the user reach the command processor; values written by
      // RefreshADConversion are skipped.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      // The active channel index may be negative or past the end of the list; either case is
      // ignored.
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // Sends the knob's new prescaler value directly, using the same 1-based numbering as
      // OnFrequencyPreescalerChange.
      command.SetFrecuencyPrescaler(m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnPostTriggerEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // The edit accepts typed text only, so anything other than a keyboard change, including a
      // refresh, is ignored.
      if (e.Action != NationalInstruments.UI.Action.ByKeyboard) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      ivF1FocalLaw focal_law = electronic_channel.ActiveFocalLaw;
      // Needs the RAW channel, the one RefreshADConversion uses to display this value; without it
      // no command is sent.
      if (focal_law.ChannelRAW == null) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // The value goes out in the displayed unit; the edit applies no conversion.
      command.SetPosttrigger(m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnDelayACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // Wired to StartACQEdit, the "Delay" box of the Field group; only typed changes are sent.
      if (e.Action != NationalInstruments.UI.Action.ByKeyboard) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      ivF1FocalLaw focal_law = electronic_channel.ActiveFocalLaw;
      // The acquisition window is displayed through the FW channel, so the command is skipped when
      // it is missing.
      if (focal_law.ChannelFW == null) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      command.SetDelay(m_electronic_system.ActivePhysicalChannel, 0, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnFieldACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      if (e.Action != NationalInstruments.UI.Action.ByKeyboard) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      ivF1FocalLaw focal_law = electronic_channel.ActiveFocalLaw;
      if (focal_law.ChannelFW == null) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // Sends the window length as typed; RefreshADConversion displays it as End - Start + 1
      // samples.
      command.SetField(m_electronic_system.ActivePhysicalChannel, 0, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnACQCompressSwitchStateChanged(object sender, ActionEventArgs e)
    {
      // Ignores the programmatic set made during a refresh, so only a user toggle changes
      // compression.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // Compression is set for the channel's active shot and reads the switch's current state
      // rather than the event arguments.
      command.SetEnableCompressionMode(m_electronic_system.ActivePhysicalChannel, electronic_channel.ActiveShot, ACQCompressSwitch.Value);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnASCANDecimationEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // Programmatic writes of the decimation factor during a refresh are skipped; the edit's
      // range 1 to 64 is coerced before this runs.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // Applies to the channel's active shot, as the compression switch does.
      command.SetCompressionFactor(m_electronic_system.ActivePhysicalChannel, electronic_channel.ActiveShot, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnSignalTypeComboBoxSelectionChangeCommitted(object sender, System.EventArgs e)
    {
      // SelectionChangeCommitted fires only for user selections, so no Programmatic check is
      // needed here.
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // Sends the selected index as the waveform, relying on the list order matching the
      // signal-mode values used in RefreshADConversion.
      command.SetWaveform(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), SignalTypeComboBox.SelectedIndex);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnInterfaceGateDelayEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // Skips programmatic writes; the value is sent in the unit the edit displays.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      command.SetInterfaceGateDelay(m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnInterfaceGateFieldEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // Skips programmatic writes; the width goes out as shown, without the sample conversion the
      // refresh applies.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      command.SetInterfaceGateWidth(m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnInterfaceGateThresholdEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      // Skips programmatic writes; the threshold is shown and sent as a percentage.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      command.SetInterfaceGateThreshold(m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnInterfaceGatePolarityComboBoxSelectionChangeCommitted(object sender, System.EventArgs e)
    {
      // Raised only by a user selection, as with the signal-type combo.
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // The selected index is sent as the polarity, matching the order RefreshADConversion relies
      // on.
      command.SetInterfaceGatePolarity(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), InterfaceGatePolarityComboBox.SelectedIndex);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnInterfaceGateEnableSwitchStateChanged(object sender, ActionEventArgs e)
    {
      // Only a user toggle is sent; the post-trigger row's visibility changes only on the next
      // RefreshADConversion.
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      command.SetInterfaceGateEnabled(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), InterfaceGateEnableSwitch.Value);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    private void OnFrequencyPreescalerChange(object sender, System.EventArgs e)
    {
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor command = m_electronic_system.CommandServer.CommandProcessor;
      // Converts the zero-based list index back to the 1-based prescaler, so index 0 sends 1 and
      // index 15 sends 16.
      command.SetFrecuencyPrescaler(m_electronic_system.ActivePhysicalChannel, FrequencyComboBox.SelectedIndex + 1);
      this.UseWaitCursor = false;
    }

    //-------------------------------------------------------------------------
    public void EnableUI(bool enable)
    {
      KnobADFrequencyPreescaler.Enabled = enable;
      FrequencyComboBox.Enabled = enable;

      PostTriggerEdit.Enabled = enable;

      StartACQEdit.Enabled = enable;
      FieldACQEdit.Enabled = enable;

      InterfaceGateEnableSwitch.Enabled = enable;
      InterfaceGateDelayEdit.Enabled = enable;
      InterfaceGateFieldEdit.Enabled = enable;
      InterfaceGateThresholdEdit.Enabled = enable;
      InterfaceGatePolarityComboBox.Enabled = enable;

      // Enabling here ignores 8-bit mode; a later RefreshADConversion disables the switch again
      // when 8-bit mode is on.
      ACQCompressSwitch.Enabled = enable;
      SignalTypeComboBox.Enabled = enable;
    }

    /// <summary>
    /// Writes the smoothing straight into the channel's receive setting and reprograms it, instead
    /// of going through the command processor as the other handlers do.
    /// </summary>
    private void PostRectSmoothingLevelAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
    {
      if (e.Action == NationalInstruments.UI.Action.Programmatic) return;
      if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count) return;

      ivF1PhysicalChannel electronic_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (electronic_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) return;

      this.UseWaitCursor = true;
      ivSettingFPRHF1 setting_rx = (ivSettingFPRHF1)electronic_channel.SettingRX;
      ivSettingFPRHF1 setting_tx = (ivSettingFPRHF1)electronic_channel.SettingTX;

      // Inverse of the display mapping: shown 10 gives 1, shown 1 gives 1 + 99 = 100, and shown
      // 5.6 gives ceil(49.4) = 50, so a stored value survives a round trip through the display.
      setting_rx.PostRectifiedSmoothing = ((uint)Math.Ceiling(1 + 11 * (10.0 - PostRectSmoothingLevelEdit.Value)));
      // The setting is updated first, so the new smoothing is already in place when the channel is
      // passed for programming.
      m_electronic_system.ProgramSettingFPRHF1PostRectifiedSmoothing(electronic_channel);

      this.UseWaitCursor = false;
    }
  }
}
