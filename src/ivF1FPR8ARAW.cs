/*
 * Shows and edits the raw A-scan settings of the active focal law on the active physical channel.
 * RefreshRAW pulls the values from the focal law's RAW channel and fills the controls. Delay and
 * field edits and the enable switch send commands for the active channel through the command
 * processor, but only when that channel's receive module type is FPR8A. ElectronicSystem must be
 * set before any of these handlers runs, because they read it without a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using MutGUIKernel;

namespace ivF1
{
	[ToolboxItem(false)]
	public class ivF1FPR8ARAW : ivCustomizableFormatUserControl
	{
		#region Members

		/// <summary>
		/// Null until ElectronicSystem is assigned. Every event handler reads it to find the active
		/// channel and the command processor.
		/// </summary>
		ivF1 m_electronic_system = null;

		#endregion

		#region Construction/Destruction

		public ivF1FPR8ARAW()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public ivF1 ElectronicSystem
		{
			get { return m_electronic_system; }
			set
			{
				m_electronic_system = value;
			}
		}

		#endregion

		#region Interface

		/// <summary>
		/// Returns early and leaves every control unchanged when the active focal law has no RAW
		/// channel. It casts the receive setting to ivSettingFPR8A, so it expects a channel whose
		/// RAW setting is of that type.
		/// </summary>
		public void RefreshRAW(ivF1PhysicalChannel channel)
		{
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            if (focal_law.ChannelRAW == null)
            {
                return;
            }
            ivSettingFPR8A setting_rx = (ivSettingFPR8A)focal_law.ChannelRAW.SettingRX;

            RawEnableSwitch.Value = setting_rx.RawSCAN.Enable;

            mutKernel.mutUnit unit = channel.SoundPathUnit;

            // For sample units, the FW channel's sampling frequency is added to both unit labels
            // with one decimal. For example, a frequency of 100 gives "samples (100.0 MHz)",
            // assuming the unit label is "samples".
            if (unit.SubType == mutKernel.mutUnit.SubTypeUnit.SAMPLE)
            {
                mutKernel.mutChannel rxwf_channel = focal_law.ChannelFW;

                string add_string = String.Format(" ({0:F1} MHz)", rxwf_channel.SamplingFrequency);

                LabelUnit1.Text = unit.Label + add_string;
                LabelUnit2.Text = unit.Label + add_string;
            }
            else
            {
                LabelUnit1.Text = unit.Label;
                LabelUnit2.Text = unit.Label;
            }

            double start = setting_rx.RawSCAN.Start;
            double end = setting_rx.RawSCAN.End;

            // Start and End are stored in samples and converted to the display unit. The field is
            // the converted span End − Start, not the converted End.
            RawStartEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(start, unit, null);
            RawFieldEdit.Value = focal_law.ChannelRAW.ConvertSampleToUnit(end - start, unit, null);
            SamplesEdit.Value = (double)setting_rx.RawSCAN.LengthAfterCompression;
            // The ratio counts End and Start inclusively, so it adds 1 to the span. For example,
            // Start 100, End 1123 and 256 samples after compression give 1024 / 256 = 4.0.
            CompressionEdit.Value = (double)(setting_rx.RawSCAN.End - setting_rx.RawSCAN.Start + 1) / (double)setting_rx.RawSCAN.LengthAfterCompression;
        }

        private void OnDelayRAWEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Only user-initiated changes are acted on. RefreshRAW writes these edits in code, so
            // this check keeps a refresh from sending its own values back as commands. The index
            // must also fall within the PhysicalChannels list.
            if (e.Action == NationalInstruments.UI.Action.UserInitiated && m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (physical_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    return;
                }
                ivF1FocalLaw focal_law = physical_channel.ActiveFocalLaw;
                if (focal_law.ChannelRAW == null)
                {
                    return;
                }

                UseWaitCursor = true;

                CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

                // The value goes out in display units, the same units RefreshRAW used to fill the
                // control.
                command_processor.SetRawASCANDelay(m_electronic_system.ActivePhysicalChannel, e.NewValue);

                UseWaitCursor = false;
            }
        }

        private void OnFieldRAWEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.UserInitiated && m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (physical_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                {
                    return;
                }
                ivF1FocalLaw focal_law = physical_channel.ActiveFocalLaw;

                UseWaitCursor = true;

                CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

                command_processor.SetRawASCANField(m_electronic_system.ActivePhysicalChannel, e.NewValue);

                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Wired to the switch's Click event. It sends the switch's current Value for the active
        /// channel whenever the channel is FPR8A.
        /// </summary>
        private void OnRawEnable(object sender, EventArgs e)
        {
            if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
				if (physical_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
				{
					return;
				}
                UseWaitCursor = true;

                CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

                command_processor.SetEnableRawASCAN(m_electronic_system.ActivePhysicalChannel, RawEnableSwitch.Value);

                UseWaitCursor = false;
            }
        }

		/// <summary>
		/// Turns on or off only the switch and the two editable fields. The designer sets the
		/// Samples and Compression displays to NoEdit and leaves them disabled.
		/// </summary>
		public  void EnableUI(bool enable)
		{
			RawEnableSwitch.Enabled = enable;
			RawStartEdit.Enabled = enable;
			RawFieldEdit.Enabled = enable;
		}

		#endregion

		#region Windows Forms

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;

        private GroupBox groupBox12;
        private Switch RawEnableSwitch;
        private GroupBox groupBox11;
        private NumericEdit RawFieldEdit;
        private Label label27;
        private Label label28;
        private NumericEdit RawStartEdit;
        private Label LabelUnit2;
        private Label LabelUnit1;
        private NumericEdit CompressionEdit;
        private Label label2;
        private NumericEdit SamplesEdit;
        private Label label1;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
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
            this.groupBox12.Location = new System.Drawing.Point(3, 3);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(108, 130);
            this.groupBox12.TabIndex = 22;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Mode";
            // 
            // RawEnableSwitch
            // 
            this.RawEnableSwitch.Caption = "Enable";
            this.RawEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.RawEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.RawEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.RawEnableSwitch.Enabled = false;
            this.RawEnableSwitch.Location = new System.Drawing.Point(12, 25);
            this.RawEnableSwitch.Name = "RawEnableSwitch";
            this.RawEnableSwitch.OffColor = System.Drawing.Color.Black;
            this.RawEnableSwitch.OnColor = System.Drawing.Color.Lime;
            this.RawEnableSwitch.Size = new System.Drawing.Size(83, 69);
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
            this.groupBox11.Location = new System.Drawing.Point(117, 3);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(274, 130);
            this.groupBox11.TabIndex = 21;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Field";
            // 
            // CompressionEdit
            // 
            this.CompressionEdit.BackColor = System.Drawing.Color.Black;
            this.CompressionEdit.Enabled = false;
            this.CompressionEdit.ForeColor = System.Drawing.Color.White;
            this.CompressionEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.NoEdit;
            this.CompressionEdit.Location = new System.Drawing.Point(82, 98);
            this.CompressionEdit.Name = "CompressionEdit";
            this.CompressionEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.CompressionEdit.Size = new System.Drawing.Size(56, 26);
            this.CompressionEdit.TabIndex = 16;
            this.CompressionEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CompressionEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(8, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 20);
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
            this.SamplesEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.NoEdit;
            this.SamplesEdit.Location = new System.Drawing.Point(82, 73);
            this.SamplesEdit.Name = "SamplesEdit";
            this.SamplesEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.SamplesEdit.Size = new System.Drawing.Size(56, 26);
            this.SamplesEdit.TabIndex = 14;
            this.SamplesEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SamplesEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(7, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 20);
            this.label1.TabIndex = 13;
            this.label1.Text = "Samples";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelUnit2
            // 
            this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit2.ForeColor = System.Drawing.Color.White;
            this.LabelUnit2.Location = new System.Drawing.Point(144, 50);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(124, 20);
            this.LabelUnit2.TabIndex = 12;
            this.LabelUnit2.Text = "samples";
            this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelUnit1
            // 
            this.LabelUnit1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit1.ForeColor = System.Drawing.Color.White;
            this.LabelUnit1.Location = new System.Drawing.Point(144, 23);
            this.LabelUnit1.Name = "LabelUnit1";
            this.LabelUnit1.Size = new System.Drawing.Size(124, 20);
            this.LabelUnit1.TabIndex = 11;
            this.LabelUnit1.Text = "samples";
            this.LabelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RawFieldEdit
            // 
            this.RawFieldEdit.BackColor = System.Drawing.Color.Black;
            this.RawFieldEdit.Enabled = false;
            this.RawFieldEdit.ForeColor = System.Drawing.Color.White;
            this.RawFieldEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithButtons;
            this.RawFieldEdit.Location = new System.Drawing.Point(82, 47);
            this.RawFieldEdit.Name = "RawFieldEdit";
            this.RawFieldEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.RawFieldEdit.Size = new System.Drawing.Size(56, 26);
            this.RawFieldEdit.TabIndex = 8;
            this.RawFieldEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RawFieldEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.RawFieldEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFieldRAWEditAfterChangeValue);
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label27.ForeColor = System.Drawing.Color.White;
            this.label27.Location = new System.Drawing.Point(9, 50);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(67, 20);
            this.label27.TabIndex = 7;
            this.label27.Text = "Field";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label28.ForeColor = System.Drawing.Color.White;
            this.label28.Location = new System.Drawing.Point(9, 23);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(67, 20);
            this.label28.TabIndex = 5;
            this.label28.Text = "Delay";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RawStartEdit
            // 
            this.RawStartEdit.BackColor = System.Drawing.Color.Black;
            this.RawStartEdit.Enabled = false;
            this.RawStartEdit.ForeColor = System.Drawing.Color.White;
            this.RawStartEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.EditWithButtons;
            this.RawStartEdit.Location = new System.Drawing.Point(82, 19);
            this.RawStartEdit.Name = "RawStartEdit";
            this.RawStartEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
            this.RawStartEdit.Size = new System.Drawing.Size(56, 26);
            this.RawStartEdit.TabIndex = 6;
            this.RawStartEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RawStartEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.RawStartEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnDelayRAWEditAfterChangeValue);
            // 
            // ivF1FPR8ARAW
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox12);
            this.Controls.Add(this.groupBox11);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FPR8ARAW";
            this.Size = new System.Drawing.Size(394, 139);
            this.groupBox12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RawEnableSwitch)).EndInit();
            this.groupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CompressionEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SamplesEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RawFieldEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RawStartEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
