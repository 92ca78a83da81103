/*
 * Shows and edits the raw A-scan window of the active focal law on an FPRHF1 receive channel.
 * RefreshRAW reads the receive setting into the enable switch, the delay and field edits, and the
 * sample and compression indicators. The three input handlers look up the active physical channel
 * on the electronic system and send committed values through its command processor, indexed by
 * that channel number. ElectronicSystem must be set before any handler fires, because each handler
 * dereferences it.
 */
namespace ivF1
{
  // *****************************************************************************
  // ivF1FPRHF1RAW : ivF1FPRHF1RAW control
  // *****************************************************************************
  [System.ComponentModel.ToolboxItem(false)]
  public class ivF1FPRHF1RAW : System.Windows.Forms.UserControl
  {
    ivF1 m_electronic_system;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox12;
    private NationalInstruments.UI.WindowsForms.Switch RawEnableSwitch;
    private System.Windows.Forms.GroupBox groupBox11;
    private NationalInstruments.UI.WindowsForms.NumericEdit CompressionEdit;
    private System.Windows.Forms.Label label2;
    private NationalInstruments.UI.WindowsForms.NumericEdit SamplesEdit;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label LabelUnit2;
    private System.Windows.Forms.Label LabelUnit1;
    private NationalInstruments.UI.WindowsForms.NumericEdit RawFieldEdit;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.Label label28;
    private NationalInstruments.UI.WindowsForms.NumericEdit RawStartEdit;

    /// <summary>
    /// Supplies the channel list, the active channel index and the command server used by the three
    /// input handlers.
    /// </summary>
    public ivF1 ElectronicSystem { get { return m_electronic_system; } set { m_electronic_system = value; } }

    // *****************************************************************************
    // public ivF1FPRHF1RAW() : constructor
    // *****************************************************************************
    public ivF1FPRHF1RAW()
    {
      InitializeComponent();
    }

    // *****************************************************************************
    // RefreshRAW : Rafraichit la gui
    // *****************************************************************************
    /// <param name="channel">Voie </param>
    public void RefreshRAW(ivF1PhysicalChannel channel)
    {
      // RefreshRAW works on the channel's active focal law. When that law has no raw channel it
      // returns early and every control keeps its previous value.
      ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
      if (focallaw.ChannelRAW == null)
        return;

      // An explicit cast, so a receive setting of any other type throws InvalidCastException.
      ivSettingFPRHF1 set = (ivSettingFPRHF1)focallaw.ChannelRAW.SettingRX;
      RawEnableSwitch.Value = set.RawSCAN.Enable;

      // Refresh control
      mutKernel.mutUnit unit = channel.SoundPathUnit;

      // Time units get the digitization frequency appended to both unit labels. For example, a
      // frequency of 100 gives the suffix " (100.0 MHz)".
      if (unit.SubType == mutKernel.mutUnit.SubTypeUnit.TimeUnit)
      {
        string textFrequency = string.Format(" ({0:F1} MHz)", focallaw.ChannelRAW.DigitalizationFrequency);
        LabelUnit1.Text = unit.Label + textFrequency;
        LabelUnit2.Text = unit.Label + textFrequency;
      }
      else
      {
        LabelUnit1.Text = unit.Label;
        LabelUnit2.Text = unit.Label;
      }

      // Start and End are divided by 16 before being passed to ConvertSampleToUnit. For example,
      // Start 320 and End 1920 give 20 and 120, so the field shown is the converted value of 100.
      double start = (double)set.RawSCAN.Start / 16.0;
      double end = (double)set.RawSCAN.End / 16.0;
      RawStartEdit.Value = focallaw.ChannelRAW.ConvertSampleToUnit(start, unit, null);
      RawFieldEdit.Value = focallaw.ChannelRAW.ConvertSampleToUnit(end - start, unit, null);

      SamplesEdit.Value = set.RawSCAN.LengthAfterCompression;
      // Compression is the field divided by the compressed length: 100 over 50 gives 2. Because
      // end - start is a double, a length of 0 gives Infinity or NaN rather than an exception.
      CompressionEdit.Value = ((end - start) / set.RawSCAN.LengthAfterCompression);
    }

    // *****************************************************************************
    // OnDelayRAWEditAfterChangeValue : Event apres validation du champ
    // *****************************************************************************
    /// <param name="sender">evenement emetteur </param>
    /// <param name="e">Action sur l'evenement </param>
    private void OnDelayRAWEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
    {
      // Only a committed edit is acted on. The active index must also lie within PhysicalChannels,
      // or the lookup below would throw.
      if ((e.Action != NationalInstruments.UI.Action.Commit) || (m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
        return;

      // Only the FPRHF1 RX modules are concerned
      ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      // Any module type other than FPRHF1 is ignored.
      if (ch.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
        return;

      ivF1FocalLaw focalLaw = ch.ActiveFocalLaw;
      if (focalLaw.ChannelRAW == null)
        return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
      // The new value is sent as typed, in the unit RefreshRAW used to display it. The channel
      // index is cast to the request-object type that the command processor expects.
      cmd.SetRawASCANDelay((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    // *****************************************************************************
    // OnFieldRAWEditAfterChangeValue : Event apres validation du champ
    // *****************************************************************************
    /// <param name="sender">evenement emetteur </param>
    /// <param name="e">Action sur l'evenement </param>
    private void OnFieldRAWEditAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
    {
      // Same guards as the delay handler, applied to the field edit.
      if ((e.Action != NationalInstruments.UI.Action.Commit) || (m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
        return;

      // Only the FPRHF1 RX modules are concerned
      ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (ch.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
        return;

      ivF1FocalLaw focalLaw = ch.ActiveFocalLaw;
      if (focalLaw.ChannelRAW == null)
        return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
      // The field is sent as typed, in the display unit, not as a sample count.
      cmd.SetRawASCANField((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
      this.UseWaitCursor = false;
    }

    /// <summary>
    /// Wired to the switch's Click event, so it reads RawEnableSwitch.Value after the click has
    /// toggled it. Unlike the edit handlers, it has no Commit check and no raw-channel check.
    /// </summary>
    private void OnRawEnable(object sender, System.EventArgs e)
    {
      if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
        return;

      // Only the FPRHF1 RX modules are concerned
      ivF1PhysicalChannel ch = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      if (ch.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
        return;

      this.UseWaitCursor = true;
      CommandServer.ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
      cmd.SetEnableRawASCAN((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, RawEnableSwitch.Value);
      this.UseWaitCursor = false;
    }

    // *****************************************************************************
    // EnableUI : Active/desactive l'interface de l'utilisateur
    // *****************************************************************************
    public void EnableUI(bool enable)
    {
      // SamplesEdit and CompressionEdit are not touched here; they stay disabled indicators.
      RawEnableSwitch.Enabled = enable;
      RawStartEdit.Enabled = enable;
      RawFieldEdit.Enabled = enable;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires three handlers: RawStartEdit to the delay handler, RawFieldEdit
    /// to the field handler, and the switch's Click to OnRawEnable. The switch and both edits start
    /// disabled until EnableUI(true) is called.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox12 = new System.Windows.Forms.GroupBox();
      this.RawEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
      this.groupBox11 = new System.Windows.Forms.GroupBox();
      this.CompressionEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.label2 = new System.Windows.Forms.Label();
      this.SamplesEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.label1 = new System.Windows.Forms.Label();
      this.LabelUnit2 = new System.Windows.Forms.Label();
      this.LabelUnit1 = new System.Windows.Forms.Label();
      this.RawFieldEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.label27 = new System.Windows.Forms.Label();
      this.label28 = new System.Windows.Forms.Label();
      this.RawStartEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
      this.groupBox12.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RawEnableSwitch)).BeginInit();
      this.groupBox11.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CompressionEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SamplesEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RawFieldEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RawStartEdit)).BeginInit();
      this.SuspendLayout();
      //
      // groupBox12
      //
      this.groupBox12.BackColor = System.Drawing.Color.Transparent;
      this.groupBox12.Controls.Add(this.RawEnableSwitch);
      this.groupBox12.ForeColor = System.Drawing.Color.White;
      this.groupBox12.Location = new System.Drawing.Point(6, 4);
      this.groupBox12.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.groupBox12.Name = "groupBox12";
      this.groupBox12.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.groupBox12.Size = new System.Drawing.Size(126, 150);
      this.groupBox12.TabIndex = 24;
      this.groupBox12.TabStop = false;
      this.groupBox12.Text = "Mode";
      //
      // RawEnableSwitch
      //
      this.RawEnableSwitch.Caption = "Enable";
      this.RawEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.RawEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
      this.RawEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
      this.RawEnableSwitch.Enabled = false;
      this.RawEnableSwitch.Location = new System.Drawing.Point(17, 23);
      this.RawEnableSwitch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.RawEnableSwitch.Name = "RawEnableSwitch";
      this.RawEnableSwitch.OffColor = System.Drawing.Color.Black;
      this.RawEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
      this.RawEnableSwitch.Size = new System.Drawing.Size(97, 85);
      this.RawEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
      this.RawEnableSwitch.TabIndex = 0;
      this.RawEnableSwitch.Click += new System.EventHandler(this.OnRawEnable);
      //
      // groupBox11
      //
      this.groupBox11.BackColor = System.Drawing.Color.Transparent;
      this.groupBox11.Controls.Add(this.CompressionEdit);
      this.groupBox11.Controls.Add(this.label2);
      this.groupBox11.Controls.Add(this.SamplesEdit);
      this.groupBox11.Controls.Add(this.label1);
      this.groupBox11.Controls.Add(this.LabelUnit2);
      this.groupBox11.Controls.Add(this.LabelUnit1);
      this.groupBox11.Controls.Add(this.RawFieldEdit);
      this.groupBox11.Controls.Add(this.label27);
      this.groupBox11.Controls.Add(this.label28);
      this.groupBox11.Controls.Add(this.RawStartEdit);
      this.groupBox11.ForeColor = System.Drawing.Color.White;
      this.groupBox11.Location = new System.Drawing.Point(139, 4);
      this.groupBox11.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.groupBox11.Name = "groupBox11";
      this.groupBox11.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.groupBox11.Size = new System.Drawing.Size(299, 150);
      this.groupBox11.TabIndex = 23;
      this.groupBox11.TabStop = false;
      this.groupBox11.Text = "Field";
      //
      // CompressionEdit
      //
      this.CompressionEdit.BackColor = System.Drawing.Color.Black;
      this.CompressionEdit.Enabled = false;
      this.CompressionEdit.ForeColor = System.Drawing.Color.White;
      this.CompressionEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Indicator;
      this.CompressionEdit.Location = new System.Drawing.Point(98, 116);
      this.CompressionEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.CompressionEdit.Name = "CompressionEdit";
      this.CompressionEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.CompressionEdit.Size = new System.Drawing.Size(65, 26);
      this.CompressionEdit.TabIndex = 16;
      this.CompressionEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.CompressionEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      //
      // label2
      //
      this.label2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(7, 116);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(85, 25);
      this.label2.TabIndex = 15;
      this.label2.Text = "Compression";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // SamplesEdit
      //
      this.SamplesEdit.BackColor = System.Drawing.Color.Black;
      this.SamplesEdit.Enabled = false;
      this.SamplesEdit.ForeColor = System.Drawing.Color.White;
      this.SamplesEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(0);
      this.SamplesEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Indicator;
      this.SamplesEdit.Location = new System.Drawing.Point(98, 85);
      this.SamplesEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.SamplesEdit.Name = "SamplesEdit";
      this.SamplesEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.SamplesEdit.Size = new System.Drawing.Size(65, 26);
      this.SamplesEdit.TabIndex = 14;
      this.SamplesEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.SamplesEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      //
      // label1
      //
      this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Location = new System.Drawing.Point(7, 85);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(78, 25);
      this.label1.TabIndex = 13;
      this.label1.Text = "Samples";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // LabelUnit2
      //
      this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnit2.ForeColor = System.Drawing.Color.White;
      this.LabelUnit2.Location = new System.Drawing.Point(170, 53);
      this.LabelUnit2.Name = "LabelUnit2";
      this.LabelUnit2.Size = new System.Drawing.Size(124, 25);
      this.LabelUnit2.TabIndex = 12;
      this.LabelUnit2.Text = "samples";
      this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // LabelUnit1
      //
      this.LabelUnit1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.LabelUnit1.ForeColor = System.Drawing.Color.White;
      this.LabelUnit1.Location = new System.Drawing.Point(170, 19);
      this.LabelUnit1.Name = "LabelUnit1";
      this.LabelUnit1.Size = new System.Drawing.Size(124, 25);
      this.LabelUnit1.TabIndex = 11;
      this.LabelUnit1.Text = "samples";
      this.LabelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // RawFieldEdit
      //
      this.RawFieldEdit.BackColor = System.Drawing.Color.Black;
      this.RawFieldEdit.Enabled = false;
      this.RawFieldEdit.ForeColor = System.Drawing.Color.White;
      this.RawFieldEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.RawFieldEdit.Location = new System.Drawing.Point(98, 53);
      this.RawFieldEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.RawFieldEdit.Name = "RawFieldEdit";
      this.RawFieldEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.RawFieldEdit.Size = new System.Drawing.Size(65, 26);
      this.RawFieldEdit.TabIndex = 8;
      this.RawFieldEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.RawFieldEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.RawFieldEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFieldRAWEditAfterChangeValue);
      //
      // label27
      //
      this.label27.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label27.ForeColor = System.Drawing.Color.White;
      this.label27.Location = new System.Drawing.Point(7, 53);
      this.label27.Name = "label27";
      this.label27.Size = new System.Drawing.Size(78, 25);
      this.label27.TabIndex = 7;
      this.label27.Text = "Field";
      this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // label28
      //
      this.label28.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.label28.ForeColor = System.Drawing.Color.White;
      this.label28.Location = new System.Drawing.Point(7, 19);
      this.label28.Name = "label28";
      this.label28.Size = new System.Drawing.Size(78, 25);
      this.label28.TabIndex = 5;
      this.label28.Text = "Delay";
      this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // RawStartEdit
      //
      this.RawStartEdit.BackColor = System.Drawing.Color.Black;
      this.RawStartEdit.Enabled = false;
      this.RawStartEdit.ForeColor = System.Drawing.Color.White;
      this.RawStartEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.RawStartEdit.Location = new System.Drawing.Point(98, 19);
      this.RawStartEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.RawStartEdit.Name = "RawStartEdit";
      this.RawStartEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.RawStartEdit.Size = new System.Drawing.Size(65, 26);
      this.RawStartEdit.TabIndex = 6;
      this.RawStartEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.RawStartEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.RawStartEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnDelayRAWEditAfterChangeValue);
      //
      // ivF1FPRHF1RAW
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.Controls.Add(this.groupBox12);
      this.Controls.Add(this.groupBox11);
      this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "ivF1FPRHF1RAW";
      this.Size = new System.Drawing.Size(441, 162);
      this.groupBox12.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.RawEnableSwitch)).EndInit();
      this.groupBox11.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.CompressionEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SamplesEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RawFieldEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RawStartEdit)).EndInit();
      this.ResumeLayout(false);
    }
  } // End of public class ivF1FPRHF1RAW : System.Windows.Forms.UserControl
} // End of namespace ivF1
