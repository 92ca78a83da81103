/*
 * Shows and edits the raw acquisition window of the active physical channel. RefreshRAW reads the
 * active focal law's raw channel setting and fills the switch and numeric fields, converting
 * sample positions into the channel's sound path unit. The three event handlers go the other way:
 * each checks the active channel index and the module type, then sends a single command through
 * the electronic system's command processor while a wait cursor is shown. ElectronicSystem must be
 * set before any handler runs, because every handler reads it directly. EnableUI toggles only the
 * switch and the two editable fields, while the samples and compression fields stay read-only.
 */
namespace ivF1
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;

  using mutKernel;

  using WivF1;

  /// <summary>
  /// Control to manage the properties of RAW acquisition.
  /// </summary>
  [ToolboxItem(false)]
  public partial class ivF1FTT2RAW : MutGUIKernel.ivCustomizableFormatUserControl
  {
    private ivF1 m_electronic_system;
    public ivF1 ElectronicSystem
    {
      get { return m_electronic_system; }
      set
      {
        m_electronic_system = value;
      }
    }

    public ivF1FTT2RAW()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Update the form with RAW parameters.
    /// </summary>
    public void RefreshRAW(ivF1PhysicalChannel channel)
    {
      ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
      // With no raw channel the method returns early, so the controls keep whatever values they
      // last showed.
      if (focal_law.ChannelRAW == null)
        return;

      ivSettingFTT2 setting_FTT2 = (ivSettingFTT2)focal_law.ChannelRAW.SettingRX;
      RawEnableSwitch.Value = setting_FTT2.RawSCAN.Enable;

      mutUnit sound_path_unit = channel.SoundPathUnit;
      // For a time unit, the sampling frequency of the firmware channel is added to the label with
      // one decimal, for example "µs (50.0 MHz)".
      if (sound_path_unit.SubType == mutUnit.SubTypeUnit.Time)
      {
        string text = string.Format(" ({0:F1} MHz)", ((mutChannel)focal_law.ChannelFW).SamplingFrequency);
        LabelUnit1.Text = sound_path_unit.Label + text;
        LabelUnit2.Text = sound_path_unit.Label + text;
      }
      else
      {
        LabelUnit1.Text = sound_path_unit.Label;
        LabelUnit2.Text = sound_path_unit.Label;
      }

      double start = setting_FTT2.RawSCAN.Start;
      double i_field = setting_FTT2.RawSCAN.End;
      RawStartEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(start, sound_path_unit, null);
      // Field is shown as a length, End minus Start converted to the unit, not as an absolute end
      // position.
      RawFieldEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(i_field - start, sound_path_unit, null);
      SamplesEdit.Value = setting_FTT2.RawSCAN.LengthAfterCompression;
      // Compression is the inclusive sample count divided by the compressed length, using double
      // division. For example, Start 100 and End 499 give 400 samples, and a compressed length of
      // 100 shows 4.
      CompressionEdit.Value = (double)(setting_FTT2.RawSCAN.End - setting_FTT2.RawSCAN.Start + 1) / setting_FTT2.RawSCAN.LengthAfterCompression;
    }

    /// <summary>
    /// Respond to user input in Delay RAW field.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnDelayRAWEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
    {
      // Only an accepted edit sends a command. Other change actions are ignored.
      if (e.Action != NationalInstruments.UI.Action.Accept)
        return;
      // This check rejects a negative active index and any index past the end of the channel list
      // before the list is read.
      if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
        return;
      ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      // Only FTT2 modules carry these raw settings, matching the ivSettingFTT2 cast in RefreshRAW.
      if (ch.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
        return;
      ivF1FocalLaw focal_law = ch.ActiveFocalLaw;
      if (focal_law.ChannelRAW == null)
        return;

      UseWaitCursor = true;
      global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
      // The value is sent as entered, in the displayed unit, without the sample conversion that
      // RefreshRAW applies.
      command_processor.SetRawASCANDelay((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
      UseWaitCursor = false;
    }

    /// <summary>
    /// Respond to user input in Field RAW field.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnFieldRAWEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
    {
      if (e.Action != NationalInstruments.UI.Action.Accept)
        return;
      if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
        return;
      ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (ch.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
        return;
      ivF1FocalLaw focal_law = ch.ActiveFocalLaw;

      UseWaitCursor = true;
      global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
      // Unlike the delay handler, this handler sends the command even when the focal law has no
      // raw channel.
      command_processor.SetRawASCANField((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
      UseWaitCursor = false;
    }

    /// <summary>
    /// Respond to user input in RAW Enable switch.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnRawEnable(object sender, System.EventArgs e)
    {
      if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
        return;
      ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (ch.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
        return;

      UseWaitCursor = true;
      global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
      // The switch's current Value is sent, rather than a value taken from the event arguments.
      command_processor.SetEnableRawASCAN((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, RawEnableSwitch.Value);
      UseWaitCursor = false;
    }

    /// <summary>
    /// Enable / Disable the whole user interface.
    /// </summary>
    /// <param name="enable"></param>
    public void EnableUI(bool enable)
    {
      RawEnableSwitch.Enabled = enable;
      RawStartEdit.Enabled = enable;
      RawFieldEdit.Enabled = enable;
    }
  }
}
