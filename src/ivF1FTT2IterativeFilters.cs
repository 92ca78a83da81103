/*
 * Shows and edits the iterative filter settings of an FTT2 receive channel.
 * RefreshIterativeFilters copies the stored settings into an enable switch, a type combo box and
 * an order box. Each user edit is sent for the channel at ElectronicSystem.ActivePhysicalChannel
 * through the command processor. Before sending, each handler checks that the active index is
 * valid and that the channel's receive module is FTT2. The controls start disabled and become
 * usable only through EnableUI.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using MutGUIKernel;
using mutKernel;
using ivKernel;
using ivGUIKernel;
using ivCommands;
using System.Collections.Generic;
using mutApplication;
using NationalInstruments;
using ivF1;
using ivF1.CommandServer;
using ivF1Commands;
using ivF1Commands.Entities;
using System.Linq;
using WivF1;

namespace ivF1
	{
	/// <summary>
	/// Descripción breve de ivF1FTT2IterativeFilters.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class ivF1FTT2IterativeFilters : ivCustomizableFormatUserControl
		{
        private ivF1 m_electronic_system;
        /// <summary>
        /// Every event handler reads this field for the active channel, the channel list and the
        /// command processor without a null check, so it must be assigned before EnableUI turns the
        /// controls on.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get { return this.m_electronic_system; }
            set 
            {  
                this.m_electronic_system = value;

                var app_ctrl = this.m_electronic_system; //just to not receive a warning
            }
        }
        #region Campos

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// The designer limits the order to 2..16, coerces out-of-range input and shows it with no
        /// decimals.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.NumericEdit OrderEdit;
        private NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;
        /// <summary>
        /// Item order, EMI at 0 and AVERAGE at 1, is both the index sent as the filter type and the
        /// index the stored mode is written to, so reordering the items changes the meaning of
        /// both.
        /// </summary>
        private ComboBox TypeComboBox;
        private GroupBox groupBox1;
        private GroupBox groupBox2;

        #endregion

        public ivF1FTT2IterativeFilters()
			{
            this.InitializeComponent();
            }

        /// <summary>
        /// Refresh controls on iterative filters group with current settings
        /// </summary>
        public void RefreshIterativeFilters(ivF1PhysicalChannel channel)
        {
            // Only FTT2 receive settings are cast to ivSettingFTT2 here; for any other module type
            // the controls keep their previous values.
            if(channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            var settings = (ivSettingFTT2)channel.SettingRX;
            this.RefreshValues(settings);
        }

        #region UI Events

        private void OnFilterEnable(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // RefreshValues sets the switch programmatically, so returning here stops a refresh
            // from being sent back to the device as a new command.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            // The active index picks the channel from PhysicalChannels on the next line, so an
            // index outside the list turns the user action into a no-op.
            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
            {
                return;
            }

            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (ch.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            ivF1CommandProcessor cp = this.m_electronic_system.CommandServer.CommandProcessor;
            // The active channel index is cast to the request channel type, and the switch's
            // current state is sent as the enable flag.
            cp.SetEnableIterattiveFilters((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, this.FilterEnableSwitch.Value);
        }

        /// <summary>
        /// There is no Programmatic check because this runs on SelectionChangeCommitted, which
        /// WinForms raises only for user selections, so the SelectedIndex write in RefreshValues
        /// does not trigger it.
        /// </summary>
        private void OnTypeChanged(object sender, EventArgs e)
        {
            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
            {
                return;
            }

            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (ch.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            ivF1CommandProcessor cp = this.m_electronic_system.CommandServer.CommandProcessor;
            cp.SetIterativeFilterType((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex);
        }

        private void OrderAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
            {
                return;
            }

            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
            {
                return;
            }

            ivF1PhysicalChannel ch = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (ch.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            ivF1CommandProcessor cp = this.m_electronic_system.CommandServer.CommandProcessor;
            // Math.Ceiling turns the double value into an int and rounds any fraction up, so 2.3
            // is sent as 3.
            cp.SetIterattiveFilterOrder((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, (int)Math.Ceiling(this.OrderEdit.Value));
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// The caller has already checked the module type. Mode is used as the combo index
        /// directly, so a mode outside 0..1 makes SelectedIndex throw ArgumentOutOfRangeException.
        /// </summary>
        private void RefreshValues(ivSettingFTT2 setting_rx)
        {
            this.FilterEnableSwitch.Value = setting_rx.IterativeFilter.Enable;
            this.TypeComboBox.SelectedIndex = (int)setting_rx.IterativeFilter.Mode;
            this.OrderEdit.Value = setting_rx.IterativeFilter.Order;
        }

        /// <summary>
        /// The designer creates all three controls disabled, and this method is the only code in
        /// the class that turns them on or off.
        /// </summary>
        public void EnableUI(bool enable)
        {
            this.FilterEnableSwitch.Enabled = enable;
            this.TypeComboBox.Enabled = enable;
            this.OrderEdit.Enabled = enable;
        }
        #endregion

        #region "Código generado por el Diseñador de Windows Forms"

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.label14 = new System.Windows.Forms.Label();
            this.OrderEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.FilterEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.TypeComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.OrderEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(7, 79);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(50, 25);
            this.label14.TabIndex = 12;
            this.label14.Text = "Order";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OrderEdit
            // 
            this.OrderEdit.BackColor = System.Drawing.Color.Black;
            this.OrderEdit.Enabled = false;
            this.OrderEdit.ForeColor = System.Drawing.Color.White;
            this.OrderEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("F0");
            this.OrderEdit.Location = new System.Drawing.Point(64, 79);
            this.OrderEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.OrderEdit.Name = "OrderEdit";
            this.OrderEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.Coerce;
            this.OrderEdit.Range = new NationalInstruments.UI.Range(2D, 16D);
            this.OrderEdit.Size = new System.Drawing.Size(52, 26);
            this.OrderEdit.TabIndex = 13;
            this.OrderEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OrderEdit.Value = 2D;
            this.OrderEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OrderAfterChangeValue);
            // 
            // FilterEnableSwitch
            // 
            this.FilterEnableSwitch.Caption = "Enable";
            this.FilterEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.FilterEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.FilterEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
            this.FilterEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Bottom;
            this.FilterEnableSwitch.Enabled = false;
            this.FilterEnableSwitch.Location = new System.Drawing.Point(17, 27);
            this.FilterEnableSwitch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FilterEnableSwitch.Name = "FilterEnableSwitch";
            this.FilterEnableSwitch.OffColor = System.Drawing.Color.Black;
            this.FilterEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
            this.FilterEnableSwitch.Size = new System.Drawing.Size(97, 85);
            this.FilterEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.FilterEnableSwitch.TabIndex = 11;
            this.FilterEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnFilterEnable);
            // 
            // TypeComboBox
            // 
            this.TypeComboBox.BackColor = System.Drawing.Color.Black;
            this.TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TypeComboBox.ForeColor = System.Drawing.Color.White;
            this.TypeComboBox.FormattingEnabled = true;
            this.TypeComboBox.Items.AddRange(new object[] {
            "EMI",
            "AVERAGE"});
            this.TypeComboBox.Location = new System.Drawing.Point(7, 28);
            this.TypeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TypeComboBox.Name = "TypeComboBox";
            this.TypeComboBox.Size = new System.Drawing.Size(171, 24);
            this.TypeComboBox.TabIndex = 14;
            this.TypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnTypeChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TypeComboBox);
            this.groupBox1.Controls.Add(this.OrderEdit);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(12, 4);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(188, 123);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter type";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FilterEnableSwitch);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(206, 4);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Size = new System.Drawing.Size(132, 123);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            // 
            // ivF1FTT2IterativeFilters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1FTT2IterativeFilters";
            this.Size = new System.Drawing.Size(348, 135);
            ((System.ComponentModel.ISupportInitialize)(this.OrderEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
