/*
 * Shows and edits the iterative filter settings of a receiver channel that has an FPR8A module:
 * whether the filter is on, its type and its order. RefreshIterativeFilters copies the channel's
 * stored settings into the controls. The three event handlers work the other way: each sends one
 * setting for the active physical channel of the assigned ivF1 through its command processor.
 * Handlers ignore programmatic changes so that a refresh does not echo commands back. They do
 * nothing when there is no valid active FPR8A channel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ivF1Commands.Entities;
using NationalInstruments.UI;

namespace ivF1
{
    // Control para el ajuste de los parámetros asociados al filtro iterativo
    [System.ComponentModel.ToolboxItem(false)]
    public class  ivF1FPR8AIterativeFilters : MutGUIKernel.ivCustomizableFormatUserControl
    {
        /// <summary>
        /// The handlers read the active channel and the command processor from this without a null
        /// check, so it must be assigned through ElectronicSystem before the controls are enabled.
        /// </summary>
        ivF1 m_electronic_system;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label14;
        private NationalInstruments.UI.WindowsForms.NumericEdit OrderEdit;
        private NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;
        private System.Windows.Forms.ComboBox TypeComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;

        public ivF1 ElectronicSystem
        {
        	get
        	{ return  m_electronic_system; }

        	set
        	{
        		m_electronic_system = value;
        	}
        }

        public ivF1FPR8AIterativeFilters()
        {
            InitializeComponent();
        }

        // Refrescar los datos del control filtros iterativos
        public void RefreshIterativeFilters(ivF1PhysicalChannel channel)
        {
            // Only FPR8A receiver settings carry an iterative filter; for other module types the
            // controls keep whatever they showed before.
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            ivSettingFPR8A setting_rx = (ivSettingFPR8A) channel.SettingRX;

            RefreshValues(setting_rx);
        }

        // Habilitar/Deshabilitar los filtros iterativos
        private void OnFilterEnable(object sender, NationalInstruments.UI.ActionEventArgs e)
        {
            // When RefreshValues sets the switch from code, StateChanged is raised with a
            // programmatic action; returning here keeps a refresh from sending the value back to
            // the device.
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            // Rejects a negative index (no active channel) or one past the end of the channel list
            // before that list is indexed.
            if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel active_physical_channel = (ivF1PhysicalChannel) m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            if (active_physical_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                    return;

            global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            // The active channel index itself is cast to the request channel type to address the
            // command.
            command_processor.SetEnableIterattiveFilters((ivF1RequestObjectChannel) m_electronic_system.ActivePhysicalChannel, FilterEnableSwitch.Value);
        }

        // Tipo de filtro seleccionado
        private void OnTypeChanged(object sender, EventArgs e)
        {
            // No programmatic check is needed here because SelectionChangeCommitted is raised only
            // by a user selection, not when RefreshValues sets SelectedIndex.
            if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel active_physical_channel = (ivF1PhysicalChannel) m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            if (active_physical_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            // The list index is sent as the filter type, so item order must match the Mode values:
            // EMI is 0 and AVERAGE is 1, the same mapping RefreshValues reads back.
            command_processor.SetIterativeFilterType((ivF1RequestObjectChannel) m_electronic_system.ActivePhysicalChannel, 
                                                     (int) TypeComboBox.SelectedIndex);
        }

        // Cambio del orden del filtro iterativo
        private void OrderAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Programmatic)
                return;

            if ((m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
                return;

            ivF1PhysicalChannel active_physical_channel = (ivF1PhysicalChannel) m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            if (active_physical_channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                    return;

            global::ivF1.CommandServer.ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

            // The editor is coerced to 2..16 and shown without decimals, but Value can still hold
            // a fraction; Math.Ceiling rounds it up, so 3.2 is sent as 4.
            command_processor.SetIterattiveFilterOrder((ivF1RequestObjectChannel) m_electronic_system.ActivePhysicalChannel, 
                                                    (int) Math.Ceiling(OrderEdit.Value));
        }

        /// <summary>
        /// Writes all three controls from the stored setting; these writes do not reach the device,
        /// because the handlers skip programmatic changes and the combo box raises no commit event.
        /// </summary>
        private void RefreshValues(ivSettingFPR8A setting_rx)
        {
            FilterEnableSwitch.Value = setting_rx.IterativeFilter.Enable;

            // Mode is used directly as the list index, so any value outside 0..1 makes the
            // SelectedIndex setter throw.
            TypeComboBox.SelectedIndex = (int) setting_rx.IterativeFilter.Mode;

            OrderEdit        .Value = setting_rx.IterativeFilter.Order;
        }

        /// <summary>
        /// All three inputs are created disabled, so this call is what makes the panel editable.
        /// </summary>
        public void EnableUI(bool enable)
        {
            FilterEnableSwitch.Enabled = enable;
            TypeComboBox      .Enabled = enable;
            OrderEdit         .Enabled = enable;
        }

        /// <summary>
        /// components is released only on an explicit Dispose and only when it is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the type list and the order editor in one group and the enable switch in another.
        /// It also wires each control's event to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.label14            = new System.Windows.Forms.Label();
            this.OrderEdit          = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.FilterEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
            this.TypeComboBox       = new System.Windows.Forms.ComboBox();
            this.groupBox1          = new System.Windows.Forms.GroupBox();
            this.groupBox2          = new System.Windows.Forms.GroupBox();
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
            this.OrderEdit.Range = new NationalInstruments.UI.Range(2, 16);
            this.OrderEdit.Size = new System.Drawing.Size(52, 26);
            this.OrderEdit.TabIndex = 13;
            this.OrderEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OrderEdit.Value = 2;
            this.OrderEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OrderAfterChangeValue);
            //
            // FilterEnableSwitch
            //
            this.FilterEnableSwitch.Caption = "Enable";
            this.FilterEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.FilterEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
            this.FilterEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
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
            // ivF1FPR8AIterativeFilters
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1FPR8AIterativeFilters";
            this.Size = new System.Drawing.Size(348, 135);
            ((System.ComponentModel.ISupportInitialize)(this.OrderEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
