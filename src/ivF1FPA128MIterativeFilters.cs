/*
 * Shows and edits the iterative filter settings of the active physical channel when its receive
 * module is an FPA128M. RefreshIterativeFilters copies a channel's stored filter enable flag, mode
 * and order into the three controls. The three event handlers each send one user change to the
 * command processor of ElectronicSystem for the active channel. ElectronicSystem must be set
 * before the user can act, because every handler reads it directly. The controls stay disabled
 * until EnableUI(true) is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ivF1
{
	/// <summary>
	/// Summary description for ivF1FPA128MIterativeFilters.
	/// </summary>
    [ToolboxItem(false)]
	public class ivF1FPA128MIterativeFilters : MutGUIKernel.ivCustomizableFormatUserControl
	{
        #region Class Atributes

        /// <summary>
        /// Supplies the active channel index, the channel list and the command processor, and is
        /// assigned only through ElectronicSystem.
        /// </summary>
        private ivF1 m_electronic_system;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Class Properties

        public ivF1 ElectronicSystem
        {
            get { return this.m_electronic_system;  }
            set 
            { 
                this.m_electronic_system = value;
            }
        }

        #endregion

        #region Class Constructors

        public ivF1FPA128MIterativeFilters() : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Does nothing for a channel whose receive module is not FPA128M, so the cast below is
        /// reached only for that module type.
        /// </summary>
        public void RefreshIterativeFilters(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;

            this.RefreshValues(setting_rx);
        }

        private void OnFilterEnable(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // Skips changes made in code, such as the assignment in RefreshValues, so refreshing
            // the view does not send the stored value back as a new command.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            // An index outside 0..Count-1 means there is no valid active channel, so nothing is
            // sent.
            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel active_channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];

            if (active_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            CommandServer.ivF1CommandProcessor command_processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // The channel index is cast directly to the request channel type, so that type's
            // values must line up with positions in PhysicalChannels.
            command_processor.SetEnableIterattiveFilters((ivF1Commands.Entities.ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                this.FilterEnableSwitch.Value);
        }

        /// <summary>
        /// Needs no Programmatic check because it is wired to SelectionChangeCommitted, which
        /// WinForms raises for user selections but not when SelectedIndex is set in RefreshValues.
        /// </summary>
        private void OnTypeChanged(object sender, EventArgs e)
        {
                if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                    this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
                    return;

                ivF1PhysicalChannel active_channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];

                if (active_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                    return;

                CommandServer.ivF1CommandProcessor command_processor = this.m_electronic_system.CommandServer.CommandProcessor;

                // Sends the list position: 0 for EMI and 1 for AVERAGE, in the order the items are
                // added in InitializeComponent.
                command_processor.SetIterativeFilterType((ivF1Commands.Entities.ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    this.TypeComboBox.SelectedIndex);
        }

        private void OrderAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            if (this.m_electronic_system.ActivePhysicalChannel < 0 ||
                this.m_electronic_system.ActivePhysicalChannel >= this.m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel active_channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];

            if (active_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;

            CommandServer.ivF1CommandProcessor command_processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // OrderEdit is coerced to 2..16 and shown without decimals, and Ceiling rounds any
            // fractional value upward, so 3.2 becomes 4.
            command_processor.SetIterattiveFilterOrder((ivF1Commands.Entities.ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, (int)System.Math.Ceiling(this.OrderEdit.Value));
        }
        #endregion

        #region Internal Methods

        private void RefreshValues(ivSettingFPA128M setting_rx)
        {
            this.FilterEnableSwitch.Value = setting_rx.IterativeFilter.Enable;

            // Uses the mode's integer value as the list position, so the mode values and the
            // EMI/AVERAGE item order must agree.
            this.TypeComboBox.SelectedIndex =(int)setting_rx.IterativeFilter.Mode;
            this.OrderEdit.Value = (double)setting_rx.IterativeFilter.Order;
        }

        /// <summary>
        /// All three controls start disabled in InitializeComponent, so passing true is what makes
        /// them editable.
        /// </summary>
        public void EnableUI(bool enable)
        {
            this.FilterEnableSwitch.Enabled = enable;
            this.TypeComboBox.Enabled       = enable;
            this.OrderEdit.Enabled          = enable;
        }
        #endregion

        #region Clean up any resources being used

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here, and the base call disposes the child
			// controls.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
        
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.OrderEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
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
            this.FilterEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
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
            // ivF1FPA128MIterativeFilters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1FPA128MIterativeFilters";
            this.Size = new System.Drawing.Size(348, 135);
            ((System.ComponentModel.ISupportInitialize)(this.OrderEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


        private System.Windows.Forms.Label label14;
        private NationalInstruments.UI.WindowsForms.NumericEdit OrderEdit;
        private NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;
        private System.Windows.Forms.ComboBox TypeComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
	}
}
