/*
 * Shows and edits the IIR filter of the active receiver channel, for one module type. A subclass
 * writes a channel's stored values into the controls through ShowFilter, with m_refreshing set so
 * the control events raised by those writes send nothing back. A user edit goes to a handler that
 * keeps the band rules, calls EnableBands to set which inputs are editable, then calls SendBands.
 * SendBands sends nothing unless ActiveFilter finds a system and a valid active channel of this
 * module type. Otherwise it issues one command per affected band to the command processor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MutGUIKernel;
using NationalInstruments.UI;
using ivF1.CommandServer;
using ivF1Commands.Entities;

namespace ivF1
{
	/// <summary>
	/// Shows and edits the IIR filter of the active receiver channel of one module type (enable,
	/// high-pass, low-pass or band-pass, order, family, ripple); each edit goes to the command
	/// processor, which stores it in the setting and reprograms the filter. One subclass a module.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class ivF1ReceiverIIRFilters : ivCustomizableFormatUserControl
	{
		/// <summary>
		/// Fixed at construction; ActiveFilter compares it with the active channel's receiver
		/// module type to decide whether this panel may send.
		/// </summary>
		private readonly WivF1.WF1_MODULE_TYPE m_module_type;
		/// <summary>
		/// Stays null until ElectronicSystem is set, and while it is null ActiveFilter returns
		/// null, so no edit is sent.
		/// </summary>
		private ivF1 m_electronic_system = null;
		// Set while RefreshFilters writes the controls, so their events send nothing back.
		private bool m_refreshing = false;

		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.CheckBox HighPassCheckButton;
		protected System.Windows.Forms.CheckBox LowPassCheckButton;
		protected System.Windows.Forms.CheckBox BandPassCheckButton;
		protected NationalInstruments.UI.WindowsForms.NumericEdit HighPassEdit;
		protected NationalInstruments.UI.WindowsForms.NumericEdit LowPassEdit;
		protected NationalInstruments.UI.WindowsForms.NumericEdit BandPassEdit;
		protected System.Windows.Forms.RadioButton NarrowRadioButton;
		protected System.Windows.Forms.RadioButton WideRadioButton;
		protected System.Windows.Forms.GroupBox groupBox2;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.NumericUpDown OrderNumericUpDown;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.ComboBox FilterTypeComboBox;
		protected System.Windows.Forms.Label label4;
		protected NationalInstruments.UI.WindowsForms.NumericEdit PassBandRippleEdit;
		protected NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;

		public ivF1 ElectronicSystem
		{
			get { return this.m_electronic_system; }
			set { this.m_electronic_system = value; }
		}

		/// <summary>
		/// InitializeComponent creates every input disabled, so the panel is inert until
		/// EnableUI(true) is called.
		/// </summary>
		protected ivF1ReceiverIIRFilters(WivF1.WF1_MODULE_TYPE module_type)
		{
			this.m_module_type = module_type;
			this.InitializeComponent();
		}

		// The IIR filter of a receiver setting of this panel's module type.
		protected abstract object FilterOf(ivSetting setting);

		#region Updates

		/// <summary>
		/// Copies a channel's stored IIR settings into the controls (RefreshFilters of each subclass).
		/// </summary>
		protected void ShowFilter(bool enable, bool high_pass, bool low_pass, bool pass_band, double upper, double lower,
			double central, bool narrow, int order, int filter_type, double ripple)
		{
			// Every assignment below can raise a control event; while this flag is set,
			// ActiveFilter returns null, so those events reach no command.
			m_refreshing = true;
			this.FilterEnableSwitch.Value = enable;
			this.HighPassCheckButton.Checked = high_pass;
			this.LowPassCheckButton.Checked = low_pass;
			this.BandPassCheckButton.Checked = pass_band;
			this.HighPassEdit.Value = upper;
			this.LowPassEdit.Value = lower;
			this.BandPassEdit.Value = central;
			this.NarrowRadioButton.Checked = narrow;
			this.WideRadioButton.Checked = !narrow;
			// The order must be 1 or 2, the range set on this control in InitializeComponent;
			// NumericUpDown throws ArgumentOutOfRangeException for a value outside it.
			this.OrderNumericUpDown.Value = (decimal)order;
			// The enum value is the list index: Bessel, Butterworth, Chebyshev I, Chebyshev II.
			this.FilterTypeComboBox.SelectedIndex = filter_type;
			this.PassBandRippleEdit.Value = ripple;
			m_refreshing = false;
			// Runs after the flag is cleared because it only changes Enabled states and sends
			// nothing.
			EnableBands();
		}

		// A cutoff edit is editable only while its band is checked; Wide/Narrow only for band-pass;
		// the family only above order 1; the ripple only for Chebyshev I.
		private void EnableBands()
		{
			// After EnableUI(false) the switch is disabled; returning here keeps the band rules
			// from re-enabling inputs on a locked panel.
			if (!this.FilterEnableSwitch.Enabled)
				return;
			this.HighPassEdit.Enabled = this.HighPassCheckButton.Checked;
			this.LowPassEdit.Enabled = this.LowPassCheckButton.Checked;
			this.BandPassEdit.Enabled = this.NarrowRadioButton.Enabled = this.WideRadioButton.Enabled = this.BandPassCheckButton.Checked;
			// For example, order 1 disables the family list and order 2 enables it.
			this.FilterTypeComboBox.Enabled = this.OrderNumericUpDown.Value > 1;
			this.PassBandRippleEdit.Enabled = this.FilterTypeComboBox.SelectedIndex == (int)ivIIRFilterFPR8.FILTER_TYPE.CHEBYSHEV_I;	// the same index in every module's FILTER_TYPE
		}

		/// <summary>
		/// Sets every input to the same state; RefreshFilters then narrows it down to the bands in use.
		/// </summary>
		internal void EnableUI(bool enable)
		{
			// Only the inputs are listed; labels and group boxes keep their state.
			foreach (Control control in new Control[] { this.FilterEnableSwitch, this.HighPassCheckButton, this.LowPassCheckButton,
				this.BandPassCheckButton, this.HighPassEdit, this.LowPassEdit, this.BandPassEdit, this.NarrowRadioButton,
				this.WideRadioButton, this.OrderNumericUpDown, this.FilterTypeComboBox, this.PassBandRippleEdit })
				control.Enabled = enable;
			// Called only when enabling, so that EnableBands can narrow the full enable down to
			// the bands in use; disabling leaves everything off.
			if (enable)
				EnableBands();
		}

		#endregion Updates

		#region Controls notification

		// The active channel's filter, or null when the active channel is not a receiver of this
		// panel's module type or the change comes from RefreshFilters.
		private object ActiveFilter()
		{
			if (m_refreshing || m_electronic_system == null || m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
				return null;
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			if (channel.SettingRX.ModuleType != m_module_type)
				return null;
			// Callers in this class only test the result against null, as a gate before sending.
			return FilterOf(channel.SettingRX);
		}

		// Sends every band that is checked on the panel with the panel's cutoffs, width, order,
		// family and ripple; the processor stores them in the setting and reprograms the filter.
		private void SendBands(bool high, bool low, bool band)
		{
			if (ActiveFilter() == null)
				return;
			ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;
			ivF1RequestObjectChannel channel = (ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel;
			int order = (int)this.OrderNumericUpDown.Value;
			// SelectedIndex is -1 when nothing is selected; Math.Max sends 0, the first family, in
			// that case.
			int type = Math.Max(0, this.FilterTypeComboBox.SelectedIndex);
			if (high)
				processor.SetHighPassFilter(channel, this.HighPassCheckButton.Checked, this.HighPassEdit.Value, order, type, this.PassBandRippleEdit.Value);
			if (low)
				processor.SetLowPassFilter(channel, this.LowPassCheckButton.Checked, this.LowPassEdit.Value, order, type, this.PassBandRippleEdit.Value);
			if (band)
				processor.SetBandPassFilter(channel, this.BandPassCheckButton.Checked, this.BandPassEdit.Value,
					this.NarrowRadioButton.Checked ? 1 : 0, order, type, this.PassBandRippleEdit.Value);
		}

		// High-pass and low-pass can be active together, but either one clears band-pass; the last
		// band cannot be unchecked.
		private void OnHighLowPassClick(object sender, EventArgs e)
		{
			// The click has already toggled the box. For example, with low-pass off, unchecking
			// high-pass leaves both clear, so the clicked box is checked again and one band always
			// stays active.
			if (this.HighPassCheckButton.Checked || this.LowPassCheckButton.Checked)
				this.BandPassCheckButton.Checked = false;
			else
				((CheckBox)sender).Checked = true;
			EnableBands();
			// Only the clicked band is sent.
			SendBands(sender == this.HighPassCheckButton, sender == this.LowPassCheckButton, false);
		}

		// Band-pass excludes the other two bands and cannot be switched off on its own.
		private void OnBandPassClick(object sender, EventArgs e)
		{
			// Forcing the box back to checked undoes a click that would otherwise uncheck
			// band-pass.
			this.BandPassCheckButton.Checked = true;
			this.HighPassCheckButton.Checked = false;
			this.LowPassCheckButton.Checked = false;
			EnableBands();
			SendBands(false, false, true);
		}

		private void OnCutoffAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
		{
			// ShowFilter writes values programmatically; only user edits are sent, and only for
			// the band whose edit changed.
			if (e.Action != NationalInstruments.UI.Action.Programmatic)
				SendBands(sender == this.HighPassEdit, sender == this.LowPassEdit, sender == this.BandPassEdit);
		}

		private void OnWidthClick(object sender, EventArgs e)
		{
			// Only band-pass uses the width, so only it is sent.
			SendBands(false, false, true);
		}

		// Order, family and ripple are parameters of each band command, so every checked band is
		// sent again.
		private void OnDesignChanged(object sender, EventArgs e)
		{
			EnableBands();
			// For example, with high-pass and low-pass checked, two commands are issued, each
			// carrying the new order, family and ripple.
			SendBands(this.HighPassCheckButton.Checked, this.LowPassCheckButton.Checked, this.BandPassCheckButton.Checked);
		}

		private void OnRippleAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
		{
			// Programmatic ripple writes from ShowFilter are filtered out here, because this
			// control's event is not otherwise blocked by an Action check.
			if (e.Action != NationalInstruments.UI.Action.Programmatic)
				OnDesignChanged(sender, e);
		}

		private void OnFilterEnable(object sender, ActionEventArgs e)
		{
			// The enable state goes by its own command, apart from the band commands.
			if (e.Action == NationalInstruments.UI.Action.Programmatic || ActiveFilter() == null)
				return;
			ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;
			processor.SetEnableIIRFilters((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, this.FilterEnableSwitch.Value);
		}

		#endregion Controls notification

		protected override void Dispose(bool disposing)
		{
			// Releases the designer container before the base control disposes its child controls.
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds a disabled numeric edit that starts at its minimum and coerces out-of-range
		/// entries. For example, 30 typed into the high-pass edit (0.6 to 20 MHz) becomes 20.
		/// </summary>
		private NationalInstruments.UI.WindowsForms.NumericEdit NewEdit(string name, string format, double min, double max, int y, int tab)
		{
			NationalInstruments.UI.WindowsForms.NumericEdit edit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			((System.ComponentModel.ISupportInitialize)(edit)).BeginInit();
			edit.BackColor = System.Drawing.Color.Black;
			edit.ForeColor = System.Drawing.Color.White;
			edit.Enabled = false;
			edit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode(format);
			edit.Location = new System.Drawing.Point(112, y);
			edit.Name = name;
			edit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			edit.Range = new NationalInstruments.UI.Range(min, max);
			edit.Size = new System.Drawing.Size(90, 26);
			edit.TabIndex = tab;
			edit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			edit.Value = min;
			((System.ComponentModel.ISupportInitialize)(edit)).EndInit();
			return edit;
		}

		/// <summary>
		/// Shared by the check boxes and radio buttons, which are created disabled with the same
		/// size and colours.
		/// </summary>
		private T NewButton<T>(string name, string text, int x, int y, int tab) where T : ButtonBase, new()
		{
			T button = new T();
			button.Enabled = false;
			button.ForeColor = System.Drawing.Color.White;
			button.Location = new System.Drawing.Point(x, y);
			button.Name = name;
			button.Size = new System.Drawing.Size(100, 24);
			button.TabIndex = tab;
			button.Text = text;
			return button;
		}

		/// <summary>
		/// Each handler is attached after its control's starting value is set, so building the
		/// panel raises no command.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.HighPassCheckButton = NewButton<CheckBox>("HighPassCheckButton", "High pass", 8, 22, 0);
			this.LowPassCheckButton = NewButton<CheckBox>("LowPassCheckButton", "Low pass", 8, 54, 2);
			this.BandPassCheckButton = NewButton<CheckBox>("BandPassCheckButton", "Band pass", 8, 86, 4);
			this.HighPassEdit = NewEdit("HighPassEdit", "0.0 'MHz'", 0.6, 20, 22, 1);
			this.LowPassEdit = NewEdit("LowPassEdit", "0.0 'MHz'", 1, 25, 54, 3);
			this.BandPassEdit = NewEdit("BandPassEdit", "0.0 'MHz'", 1, 15, 86, 5);
			this.WideRadioButton = NewButton<RadioButton>("WideRadioButton", "Wide", 8, 118, 6);
			this.NarrowRadioButton = NewButton<RadioButton>("NarrowRadioButton", "Narrow", 112, 118, 7);
			this.label2 = new System.Windows.Forms.Label();
			this.OrderNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.FilterTypeComboBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.PassBandRippleEdit = NewEdit("PassBandRippleEdit", "0.0 'dB'", 0.1, 2.9, 86, 3);
			this.FilterEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OrderNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).BeginInit();
			this.SuspendLayout();
			//
			// groupBox1
			//
			this.groupBox1.Controls.AddRange(new Control[] { this.HighPassCheckButton, this.HighPassEdit, this.LowPassCheckButton,
				this.LowPassEdit, this.BandPassCheckButton, this.BandPassEdit, this.WideRadioButton, this.NarrowRadioButton });
			this.groupBox1.ForeColor = System.Drawing.Color.White;
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(210, 150);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Bands";
			this.HighPassCheckButton.Click += new System.EventHandler(this.OnHighLowPassClick);
			this.LowPassCheckButton.Click += new System.EventHandler(this.OnHighLowPassClick);
			this.BandPassCheckButton.Click += new System.EventHandler(this.OnBandPassClick);
			this.HighPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnCutoffAfterChangeValue);
			this.LowPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnCutoffAfterChangeValue);
			this.BandPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnCutoffAfterChangeValue);
			this.WideRadioButton.Click += new System.EventHandler(this.OnWidthClick);
			this.NarrowRadioButton.Click += new System.EventHandler(this.OnWidthClick);
			//
			// groupBox2
			//
			this.groupBox2.Controls.AddRange(new Control[] { this.label2, this.OrderNumericUpDown, this.label3, this.FilterTypeComboBox,
				this.label4, this.PassBandRippleEdit });
			this.groupBox2.ForeColor = System.Drawing.Color.White;
			this.groupBox2.Location = new System.Drawing.Point(219, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(210, 150);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Design";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(8, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 24);
			this.label2.Text = "Order";
			//
			// OrderNumericUpDown
			//
			this.OrderNumericUpDown.BackColor = System.Drawing.Color.Black;
			this.OrderNumericUpDown.Enabled = false;
			this.OrderNumericUpDown.ForeColor = System.Drawing.Color.White;
			this.OrderNumericUpDown.Location = new System.Drawing.Point(112, 22);
			this.OrderNumericUpDown.Maximum = new decimal(2);
			this.OrderNumericUpDown.Minimum = new decimal(1);
			this.OrderNumericUpDown.Name = "OrderNumericUpDown";
			this.OrderNumericUpDown.Size = new System.Drawing.Size(90, 24);
			this.OrderNumericUpDown.TabIndex = 1;
			this.OrderNumericUpDown.Value = new decimal(1);
			this.OrderNumericUpDown.ValueChanged += new System.EventHandler(this.OnDesignChanged);
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(8, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 24);
			this.label3.Text = "Type";
			//
			// FilterTypeComboBox
			//
			this.FilterTypeComboBox.BackColor = System.Drawing.Color.Black;
			this.FilterTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FilterTypeComboBox.Enabled = false;
			this.FilterTypeComboBox.ForeColor = System.Drawing.Color.White;
			this.FilterTypeComboBox.Items.AddRange(new object[] { "Bessel", "Butterworth", "Chebyshev I", "Chebyshev II" });
			this.FilterTypeComboBox.Location = new System.Drawing.Point(112, 54);
			this.FilterTypeComboBox.Name = "FilterTypeComboBox";
			this.FilterTypeComboBox.Size = new System.Drawing.Size(90, 24);
			this.FilterTypeComboBox.TabIndex = 2;
			this.FilterTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnDesignChanged);
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(8, 86);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 24);
			this.label4.Text = "Ripple";
			this.PassBandRippleEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnRippleAfterChangeValue);
			//
			// FilterEnableSwitch
			//
			this.FilterEnableSwitch.Caption = "Enable";
			this.FilterEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.FilterEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.FilterEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.FilterEnableSwitch.Enabled = false;
			this.FilterEnableSwitch.Location = new System.Drawing.Point(440, 10);
			this.FilterEnableSwitch.Name = "FilterEnableSwitch";
			this.FilterEnableSwitch.OffColor = System.Drawing.Color.Black;
			this.FilterEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.FilterEnableSwitch.Size = new System.Drawing.Size(97, 85);
			this.FilterEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.FilterEnableSwitch.TabIndex = 2;
			this.FilterEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnFilterEnable);
			//
			// ivF1ReceiverIIRFilters (named after the subclass)
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.FilterEnableSwitch);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Name = this.GetType().Name;
			this.Size = new System.Drawing.Size(545, 160);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.OrderNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
