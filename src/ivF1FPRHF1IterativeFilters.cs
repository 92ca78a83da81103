/*
 * Shows and edits the iterative filter settings of a channel whose receiver module is FPRHF1: an
 * enable switch, a filter type list and a filter order. RefreshIterativeFilters copies a channel's
 * stored settings into the controls. Each user change on a control is sent as a command for the
 * system's active physical channel through its command processor. The handlers read the active
 * channel, the channel list and the command processor from the object set through
 * ElectronicSystem, so it has to be assigned before the user can touch any control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;

using ivF1.CommandServer;
using ivF1Commands.Entities;


namespace ivF1
{
    [ToolboxItem(false)]
    public class ivF1FPRHF1IterativeFilters : MutGUIKernel.ivCustomizableFormatUserControl
    {
        /// <summary>
        /// Every handler reads this object without a null check, so ElectronicSystem must be set
        /// before any user event can fire.
        /// </summary>
        private ivF1 m_electronic_system = null;
        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        public ivF1FPRHF1IterativeFilters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Channels with any other module type are ignored, so the controls keep whatever values
        /// they showed before.
        /// </summary>
        public void RefreshIterativeFilters(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                return;

            ivSettingFPRHF1 setting_fprh_f1 = (ivSettingFPRHF1)channel.SettingRX;
            RefreshValues(setting_fprh_f1);
        }

        // FILTERS
        private IContainer components;
        private GroupBox groupBox2;
        private NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;
        private GroupBox groupBox1;
        private ComboBox TypeComboBox;
        private NationalInstruments.UI.WindowsForms.NumericEdit OrderEdit;
        private Label label14;

        // FILTERS

        //---------------------------------
        private void OnFilterEnable(object sender, ActionEventArgs e)
        {
            // Changes made by code, such as the assignment in RefreshValues, arrive as
            // Programmatic and are dropped here, so refreshing the display does not send the same
            // setting back as a command.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            // The active index has to fall inside the channel list. An index out of range, such as
            // -1, sends nothing.
            if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                // "run command and exit".

                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                    return;

                ivF1CommandProcessor cpr = m_electronic_system.CommandServer.CommandProcessor;
                cpr.SetEnableIterattiveFilters((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, FilterEnableSwitch.Value);
            }
        }

        /// <summary>
        /// Wired to SelectionChangeCommitted, which WinForms raises only for selections made by the
        /// user, so setting SelectedIndex in RefreshValues does not reach this handler and no
        /// Programmatic check is needed. The selected index, 0 or 1, is sent as the filter type.
        /// </summary>
        private void OnTypeChanged(object sender, System.EventArgs e)
        {
            if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                // "run command and exit".

                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                    return;

                ivF1CommandProcessor cpr = m_electronic_system.CommandServer.CommandProcessor;
                cpr.SetIterativeFilterType((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, TypeComboBox.SelectedIndex);
            }
        }

        private void OrderAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            if (m_electronic_system.ActivePhysicalChannel >= 0 && m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count)
            {
                // "run command and exit".

                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
                    return;

                ivF1CommandProcessor cpr = m_electronic_system.CommandServer.CommandProcessor;
                // The edit shows no decimals and coerces its value to 2–16, but the value is still
                // a double. Rounding up turns 3.2 into 4 before it is sent as the order.
                cpr.SetIterattiveFilterOrder((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, Convert.ToInt32(Math.Ceiling(OrderEdit.Value)));
            }

        }

        //--------------------------------
        private void RefreshValues(ivSettingFPRHF1 setting_rx)
        {
            FilterEnableSwitch.Value = setting_rx.IterativeFilter.Enable;

            // The mode's integer value is used directly as the list index, so mode values must
            // follow the item order EMI = 0, AVERAGE = 1.
            TypeComboBox.SelectedIndex = (int)setting_rx.IterativeFilter.Mode;

            OrderEdit.Value = setting_rx.IterativeFilter.Order;
        }

        /// <summary>
        /// The switch and the order edit start disabled in InitializeComponent, so they become
        /// usable only after this call.
        /// </summary>
        public void EnableUI(bool enable)
        {
            FilterEnableSwitch.Enabled = enable;
            TypeComboBox.Enabled = enable;
            OrderEdit.Enabled = enable;
        }

        //---------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox2 = new System.Windows.Forms.GroupBox();
            FilterEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            groupBox1 = new System.Windows.Forms.GroupBox();
            TypeComboBox = new System.Windows.Forms.ComboBox();
            OrderEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            label14 = new System.Windows.Forms.Label();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)(FilterEnableSwitch)).BeginInit();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)(OrderEdit)).BeginInit();
            SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(FilterEnableSwitch);
            groupBox2.ForeColor = System.Drawing.Color.White;
            groupBox2.Location = new System.Drawing.Point(198, 4);
            groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox2.Size = new System.Drawing.Size(96, 102);
            groupBox2.TabIndex = 18;
            groupBox2.TabStop = false;
            // 
            // FilterEnableSwitch
            // 
            FilterEnableSwitch.Caption = "Enable";
            FilterEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            FilterEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
            FilterEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Top;
            FilterEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Normal;
            FilterEnableSwitch.Enabled = false;
            FilterEnableSwitch.Location = new System.Drawing.Point(6, 18);
            FilterEnableSwitch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            FilterEnableSwitch.Name = "FilterEnableSwitch";
            FilterEnableSwitch.OffColor = System.Drawing.Color.Black;
            FilterEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
            FilterEnableSwitch.Size = new System.Drawing.Size(81, 76);
            FilterEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            FilterEnableSwitch.TabIndex = 11;
            FilterEnableSwitch.StateChanged += new ActionEventHandler(OnFilterEnable);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(TypeComboBox);
            groupBox1.Controls.Add(OrderEdit);
            groupBox1.Controls.Add(label14);
            groupBox1.ForeColor = System.Drawing.Color.White;
            groupBox1.Location = new System.Drawing.Point(3, 4);
            groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox1.Size = new System.Drawing.Size(188, 102);
            groupBox1.TabIndex = 17;
            groupBox1.TabStop = false;
            groupBox1.Text = "Filter type";
            // 
            // TypeComboBox
            // 
            TypeComboBox.BackColor = System.Drawing.Color.Black;
            TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            TypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            TypeComboBox.ForeColor = System.Drawing.Color.White;
            TypeComboBox.FormattingEnabled = true;
            TypeComboBox.Items.AddRange(new object[] { "EMI", "AVERAGE" });
            TypeComboBox.Location = new System.Drawing.Point(7, 28);
            TypeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            TypeComboBox.Name = "TypeComboBox";
            TypeComboBox.Size = new System.Drawing.Size(171, 24);
            TypeComboBox.TabIndex = 14;
            TypeComboBox.SelectionChangeCommitted += new System.EventHandler(OnTypeChanged);
            // 
            // OrderEdit
            // 
            OrderEdit.BackColor = System.Drawing.Color.Black;
            OrderEdit.Enabled = false;
            OrderEdit.ForeColor = System.Drawing.Color.White;
            OrderEdit.FormatMode = NumericFormatMode.CreateGenericMode("F0");
            OrderEdit.Location = new System.Drawing.Point(60, 65);
            OrderEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            OrderEdit.Name = "OrderEdit";
            OrderEdit.OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
            OrderEdit.Range = new Range(2D, 16D);
            OrderEdit.Size = new System.Drawing.Size(48, 26);
            OrderEdit.TabIndex = 13;
            OrderEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            OrderEdit.Value = 2D;
            OrderEdit.AfterChangeValue += new AfterChangeNumericValueEventHandler(OrderAfterChangeValue);
            // 
            // label14
            // 
            label14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            label14.ForeColor = System.Drawing.Color.White;
            label14.Location = new System.Drawing.Point(6, 65);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(57, 25);
            label14.TabIndex = 12;
            label14.Text = "Order";
            label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ivF1FPRHF1IterativeFilters
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "ivF1FPRHF1IterativeFilters";
            Size = new System.Drawing.Size(305, 118);
            groupBox2.ResumeLayout(false);
            ((ISupportInitialize)(FilterEnableSwitch)).EndInit();
            groupBox1.ResumeLayout(false);
            ((ISupportInitialize)(OrderEdit)).EndInit();
            ResumeLayout(false);
        }


    }
}
