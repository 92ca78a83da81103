/*
 * A Windows Forms control that shows and edits the digital gain of a physical channel whose
 * receiver module is FTT2. RefreshReceiver copies the channel's stored gain into a knob and a
 * numeric box. User edits to either control go to the command processor's SetDigitalGain for the
 * active channel. ElectronicSystem must be set before any refresh or edit, since every path
 * dereferences it. Both controls start disabled until EnableUI or calibration mode turns them on.
 */
namespace ivF1
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ivF1FTT2Receiver : MutGUIKernel.ivCustomizableFormatUserControl
    {
        private ivF1 m_electronic_system = null;
        private System.ComponentModel.IContainer components = null;
        private NationalInstruments.UI.WindowsForms.Knob KnobDigitalDB;
        private NationalInstruments.UI.WindowsForms.NumericEdit NumericEditDigitalDB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;

        public ivF1FTT2Receiver()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shortcut to the global electronic system object.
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
        /// <summary>
        /// The refresh method.
        /// </summary>
        public void RefreshReceiver(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw fl = channel.ActiveFocalLaw;
            // Skips the whole refresh while the active focal law's ChannelFW or ChannelRAW is
            // null.
            if (fl.ChannelFW == null || fl.ChannelRAW == null)
                return;
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            // The cast is only reached once the module type check above has confirmed FTT2.
            ivSettingFTT2 settingRX = (ivSettingFTT2)channel.SettingRX;
            // Calibration mode turns the controls on, but nothing here turns them off; only
            // EnableUI(false) does.
            if (m_electronic_system.AcquisitionManager.CalibrationMode == true)
            {
                if (!NumericEditDigitalDB.Enabled)
                    NumericEditDigitalDB.Enabled = true;
                if (!KnobDigitalDB.Enabled)
                    KnobDigitalDB.Enabled = true;
            }
            // DigitalGain is held in tenths of a dB, so a stored 235 shows as 23.5 dB.
            KnobDigitalDB.Value = settingRX.DigitalGain / 10.0;
            NumericEditDigitalDB.Value = settingRX.DigitalGain / 10.0;
        }
        public void EnableUI(bool enable)
        {
            NumericEditDigitalDB.Enabled = enable;
            KnobDigitalDB.Enabled = enable;
        }

        private void OnKnobDigitalDBAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // Values set from code, as RefreshReceiver does, are ignored, so only user edits send
            // a command.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;
            // ActivePhysicalChannel is used as a list index; a negative or too large value sends
            // nothing.
            if (m_electronic_system.ActivePhysicalChannel < 0 ||
                m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;
            ivF1PhysicalChannel channel =
                (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            CommandServer.ivF1CommandProcessor cp = m_electronic_system.CommandServer.CommandProcessor;
            // The value goes out in dB as shown, for example 23.5, without the tenths scaling that
            // RefreshReceiver applies when reading.
            cp.SetDigitalGain((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
        }

        private void OnNumericEditDigitalDBAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // Same path as the knob handler, so both controls send identical commands.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;
            if (m_electronic_system.ActivePhysicalChannel < 0 ||
                m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;
            ivF1PhysicalChannel channel =
                (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            CommandServer.ivF1CommandProcessor cp = m_electronic_system.CommandServer.CommandProcessor;
            cp.SetDigitalGain((ivF1Commands.Entities.ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.NewValue);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both controls accept 0 to 120 dB, snap input to 0.1 dB steps and clamp out-of-range
        /// values; the numeric box validates typed text when it loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.KnobDigitalDB = new NationalInstruments.UI.WindowsForms.Knob();
            this.NumericEditDigitalDB = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.KnobDigitalDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDigitalDB)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // KnobDigitalDB
            // 
            this.KnobDigitalDB.Caption = "Digital Gain dB";
            this.KnobDigitalDB.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.KnobDigitalDB.CaptionForeColor = System.Drawing.Color.LightGray;
            this.KnobDigitalDB.CoercionInterval = 0.1;
            this.KnobDigitalDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.KnobDigitalDB.DialColor = System.Drawing.Color.Black;
            this.KnobDigitalDB.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.KnobDigitalDB.Enabled = false;
            this.KnobDigitalDB.ForeColor = System.Drawing.Color.White;
            this.KnobDigitalDB.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
            this.KnobDigitalDB.Location = new System.Drawing.Point(6, 23);
            this.KnobDigitalDB.MajorDivisions.Interval = 1;
            this.KnobDigitalDB.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.KnobDigitalDB.Name = "KnobDigitalDB";
            this.KnobDigitalDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.KnobDigitalDB.PointerColor = System.Drawing.Color.Red;
            this.KnobDigitalDB.Range = new NationalInstruments.UI.Range(0, 120);
            this.KnobDigitalDB.ScaleBaseLineVisible = true;
            this.KnobDigitalDB.Size = new System.Drawing.Size(164, 167);
            this.KnobDigitalDB.TabIndex = 6;
            this.KnobDigitalDB.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "0.0 dB");
            this.KnobDigitalDB.Value = 10;
            this.KnobDigitalDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnKnobDigitalDBAfterChangeValue);
            // 
            // NumericEditDigitalDB
            // 
            this.NumericEditDigitalDB.BackColor = System.Drawing.Color.Black;
            this.NumericEditDigitalDB.CoercionInterval = 0.1;
            this.NumericEditDigitalDB.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.NumericEditDigitalDB.Enabled = false;
            this.NumericEditDigitalDB.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NumericEditDigitalDB.ForeColor = System.Drawing.Color.White;
            this.NumericEditDigitalDB.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
            this.NumericEditDigitalDB.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Buttons | NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.NumericEditDigitalDB.Location = new System.Drawing.Point(95, 208);
            this.NumericEditDigitalDB.Name = "NumericEditDigitalDB";
            this.NumericEditDigitalDB.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.NumericEditDigitalDB.Range = new NationalInstruments.UI.Range(0, 120);
            this.NumericEditDigitalDB.Size = new System.Drawing.Size(75, 26);
            this.NumericEditDigitalDB.TabIndex = 7;
            this.NumericEditDigitalDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NumericEditDigitalDB.ValidationMode = NationalInstruments.UI.NumericEditValidationMode.ValidateOnLeave;
            this.NumericEditDigitalDB.Value = 80;
            this.NumericEditDigitalDB.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnNumericEditDigitalDBAfterChangeValue);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(10, 211);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "Digital Gain";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.KnobDigitalDB);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.NumericEditDigitalDB);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(9, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(176, 265);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            // 
            // ivF1FTT2Receiver
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.MaximumSize = new System.Drawing.Size(531, 280);
            this.Name = "ivF1FTT2Receiver";
            this.Size = new System.Drawing.Size(531, 280);
            ((System.ComponentModel.ISupportInitialize)(this.KnobDigitalDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEditDigitalDB)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
