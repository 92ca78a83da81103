namespace ivF1
{
  partial class ivF1FTT2RAW
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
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
      this.RawEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.RawEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
      this.RawEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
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
      this.CompressionEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Indicator;
      this.CompressionEdit.Location = new System.Drawing.Point(82, 98);
      this.CompressionEdit.Name = "CompressionEdit";
      this.CompressionEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.CompressionEdit.Size = new System.Drawing.Size(56, 26);
      this.CompressionEdit.TabIndex = 16;
      this.CompressionEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.CompressionEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      // 
      // label2
      // 
      this.label2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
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
      this.SamplesEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Indicator;
      this.SamplesEdit.Location = new System.Drawing.Point(82, 73);
      this.SamplesEdit.Name = "SamplesEdit";
      this.SamplesEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.SamplesEdit.Size = new System.Drawing.Size(56, 26);
      this.SamplesEdit.TabIndex = 14;
      this.SamplesEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.SamplesEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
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
      this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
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
      this.LabelUnit1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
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
      this.RawFieldEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.RawFieldEdit.Location = new System.Drawing.Point(82, 47);
      this.RawFieldEdit.Name = "RawFieldEdit";
      this.RawFieldEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.RawFieldEdit.Size = new System.Drawing.Size(56, 26);
      this.RawFieldEdit.TabIndex = 8;
      this.RawFieldEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.RawFieldEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.RawFieldEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFieldRAWEditAfterChangeValue);
      // 
      // label27
      // 
      this.label27.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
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
      this.label28.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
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
      this.RawStartEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
      this.RawStartEdit.Location = new System.Drawing.Point(82, 19);
      this.RawStartEdit.Name = "RawStartEdit";
      this.RawStartEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
      this.RawStartEdit.Size = new System.Drawing.Size(56, 26);
      this.RawStartEdit.TabIndex = 6;
      this.RawStartEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.RawStartEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.RawStartEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnDelayRAWEditAfterChangeValue);
      // 
      // ivF1FTT2RAW
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.Controls.Add(this.groupBox12);
      this.Controls.Add(this.groupBox11);
      this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
      this.Name = "ivF1FTT2RAW";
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

    private System.Windows.Forms.GroupBox groupBox12;
    private NationalInstruments.UI.WindowsForms.Switch RawEnableSwitch;
    private System.Windows.Forms.GroupBox groupBox11;
    private NationalInstruments.UI.WindowsForms.NumericEdit RawFieldEdit;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.Label label28;
    private NationalInstruments.UI.WindowsForms.NumericEdit RawStartEdit;
    private System.Windows.Forms.Label LabelUnit2;
    private System.Windows.Forms.Label LabelUnit1;
    private NationalInstruments.UI.WindowsForms.NumericEdit CompressionEdit;
    private System.Windows.Forms.Label label2;
    private NationalInstruments.UI.WindowsForms.NumericEdit SamplesEdit;
    private System.Windows.Forms.Label label1;
  }
}
