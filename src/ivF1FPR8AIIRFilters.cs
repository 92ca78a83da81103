/*
 * Shows one receiver channel's FPR8A IIR filter settings in a panel of WinForms and Measurement
 * Studio controls, and turns each user edit into a command for the instrument. RefreshFilters
 * copies a channel's stored settings into the controls. EnableUI switches every input at once when
 * the signal mode leaves the filter unusable. Each control handler finds the active channel
 * through ElectronicSystem, builds band commands from a mix of control values and stored settings,
 * and sends them through the command server's processor. Only the stop-band rejection handler
 * writes into the stored settings itself, and it then reprograms the whole filter.
 * ElectronicSystem must be assigned before any handler runs, and the controls pick up new stored
 * values only when RefreshFilters is called again.
 */
using MutGUIKernel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;
using ivF1.CommandServer;
using ivF1Commands.Entities;


namespace ivF1
{
	/// <summary>
	/// User control that shows and edits the IIR filter of the active receiver channel; it only
	/// works with FPR8A modules and pushes each edit to the instrument through the command
	/// processor.
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPR8AIIRFilters : ivCustomizableFormatUserControl
	{
		/// <summary>
		/// Every control handler dereferences this field without a null check, so ElectronicSystem
		/// must be assigned before the user can touch any control.
		/// </summary>
		private ivF1 m_electronic_system = null;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Panel1 holds the band, width, enable and configuration controls; Panel2 holds the
		/// advanced group and the coefficient grid, and is collapsed while "Basic" is selected.
		/// </summary>
		private System.Windows.Forms.SplitContainer SplitContainer;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox BandPassCheckButton;
		private System.Windows.Forms.CheckBox LowPassCheckButton;
		private System.Windows.Forms.CheckBox HighPassCheckButton;
		/// <summary>
		/// The three cutoff edits show values as "0.0 MHz" and snap to a 0.1 interval; only the
		/// edit of an active band is left enabled.
		/// </summary>
		private NationalInstruments.UI.WindowsForms.NumericEdit BandPassEdit;
		private NationalInstruments.UI.WindowsForms.NumericEdit LowPassEdit;
		private NationalInstruments.UI.WindowsForms.NumericEdit HighPassEdit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox ConfigurationComboBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton NarrowRadioButton;
		private System.Windows.Forms.RadioButton WideRadioButton;
		private NationalInstruments.UI.WindowsForms.NumericEdit StopBandRejectionEdit;
		private System.Windows.Forms.Label label5;
		private NationalInstruments.UI.WindowsForms.NumericEdit PassBandRippleEdit;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox FilterTypeComboBox;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Order is limited to 1 or 2 by the designer Minimum and Maximum, and RefreshFilters locks
		/// the family list at order 1.
		/// </summary>
		private System.Windows.Forms.NumericUpDown OrderNumericUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Its Value is sent as the enable state of the IIR filters; it starts disabled and is
		/// first enabled by RefreshFilters for a channel that is not in true-envelope mode.
		/// </summary>
		private NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;
		private System.Windows.Forms.GroupBox groupBox4;
		/// <summary>
		/// Read-only two-column grid of filter coefficients, filled by row index from
		/// RefreshFilters.
		/// </summary>
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid CoeficientsGrid;

		/// <summary>
		/// A plain field wrapper: assigning it raises no event and refreshes no control, so
		/// RefreshFilters must still be called for the panel to show that system's settings.
		/// </summary>
		public ivF1 ElectronicSystem
		{
			get
			{
				return this.m_electronic_system;
			}
			set
			{
				this.m_electronic_system = value;
			}
		}


		/// <summary>
		/// The designer setup has to run first, because every step below works on controls it
		/// creates.
		/// </summary>
		public ivF1FPR8AIIRFilters()
		{
			this.InitializeComponent();

            // Clearing DataSource and DataMember and then calling SetDataBinding removes any
            // binding before rows are added, so AddRows works on the grid's own rows.
            this.CoeficientsGrid.DataSource = null;
            this.CoeficientsGrid.DataMember = null;
            this.CoeficientsGrid.SetDataBinding();
            // The grid is unbound and gets 11 empty rows so RefreshFilters can write cells by row
            // index; more than 11 coefficients would need more rows here.
            this.CoeficientsGrid.AddRows(11);

			// Starts with the advanced panel hidden, matching index 0 ("Basic") selected below.
			this.SplitContainer.Panel2Collapsed = true;
			// These ranges are set after InitializeComponent, so they replace the designer ranges
			// of the same controls; values outside them are coerced because OutOfRangeMode is
			// CoerceToRange.
			this.HighPassEdit.Range = new NationalInstruments.UI.Range(0.6, 20);
			// With the 0.1 coercion interval set in InitializeComponent, a typed 12.34 is stored
			// as 12.3, and a typed 30 in the low-pass edit becomes 25.
			this.LowPassEdit.Range = new NationalInstruments.UI.Range(1, 25);
            this.BandPassEdit.Range = new NationalInstruments.UI.Range(1, 15);

			// For example, a ripple of 5 is coerced to 2.9 dB and a rejection of 2 to 3.1 dB, so
			// the two ranges never overlap.
			this.PassBandRippleEdit.Range = new NationalInstruments.UI.Range(0.1,2.9);
			this.StopBandRejectionEdit.Range = new NationalInstruments.UI.Range(3.1,100);

			// Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
			// collapse above is what makes the first view consistent.
			this.ConfigurationComboBox.SelectedIndex = 0;
		}

        #region Updates

        /// <summary>
        /// Copies the channel's stored IIR settings into the controls; call it whenever the active
        /// channel or its settings change.
        /// </summary>
        internal void RefreshFilters(ivF1PhysicalChannel channel)
        {
            // Other module types leave the panel exactly as it was.
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
                return;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPR8AIIRFilters));
            // This cast is reached only after the module-type test above; if SettingRX were
            // another type it would throw InvalidCastException.
            ivSettingFPR8A current_settings = (ivSettingFPR8A)channel.SettingRX;
            // With no signal mode everything is disabled and the method returns before any value
            // is copied, so the controls keep the previous channel's values.
            if (current_settings.SignalMode == WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE)
            {
                // EnableUI(false) also disables the enable switch and the configuration list, so
                // the whole panel is inert for this channel.
                EnableUI(false);
                return;
            }
            // These six controls are re-enabled one by one to undo an earlier EnableUI(false); the
            // remaining inputs get their enabled state from the stored settings below.
            if(!this.HighPassCheckButton.Enabled)
                this.HighPassCheckButton.Enabled = true;
            if (!this.LowPassCheckButton.Enabled)
                this.LowPassCheckButton.Enabled = true;
            if (!this.BandPassCheckButton.Enabled)
                this.BandPassCheckButton.Enabled = true;
            if (!this.FilterEnableSwitch.Enabled)
                this.FilterEnableSwitch.Enabled = true;
            if (!this.ConfigurationComboBox.Enabled)
                this.ConfigurationComboBox.Enabled = true;
            if (!this.OrderNumericUpDown.Enabled)
                this.OrderNumericUpDown.Enabled = true;

            // A cutoff edit is editable only while its band is active in the stored settings.
            this.HighPassEdit.Enabled = current_settings.IIRFilter.HighPass;
            this.LowPassEdit.Enabled = current_settings.IIRFilter.LowPass;
            this.BandPassEdit.Enabled = current_settings.IIRFilter.PassBand;
            
            // Checked is set in code here, and that raises no Click event, so none of the band
            // handlers send anything during a refresh.
            this.HighPassCheckButton.Checked = current_settings.IIRFilter.HighPass;
            this.LowPassCheckButton.Checked = current_settings.IIRFilter.LowPass;
            this.BandPassCheckButton.Checked = current_settings.IIRFilter.PassBand;

            // Wide and Narrow apply only to band-pass, so they are enabled only when band-pass is
            // active.
            if (current_settings.IIRFilter.PassBand)
            {
                if (!this.NarrowRadioButton.Enabled)
                    this.NarrowRadioButton.Enabled = true;
                if (!this.WideRadioButton.Enabled)
                    this.WideRadioButton.Enabled = true;
            }
            else
            {
                if (this.NarrowRadioButton.Enabled)
                    this.NarrowRadioButton.Enabled = false;
                if (this.WideRadioButton.Enabled)
                    this.WideRadioButton.Enabled = false;
            }
	
            // The radio states are copied even while disabled, so they show the stored width when
            // band-pass is turned on later.
            this.NarrowRadioButton.Checked = current_settings.IIRFilter.Narrow;
            this.WideRadioButton.Checked = !current_settings.IIRFilter.Narrow;
            
            // UpperFrequency feeds the high-pass edit and LowerFrequency the low-pass edit; the
            // handlers read the same pairing back.
            this.HighPassEdit.Value = current_settings.IIRFilter.UpperFrequency;
            this.LowPassEdit.Value = current_settings.IIRFilter.LowerFrequency;
            this.BandPassEdit.Value = current_settings.IIRFilter.CentralFrequency;
            
            this.PassBandRippleEdit.Value = current_settings.IIRFilter.PassBandRipple;
            this.StopBandRejectionEdit.Value = current_settings.IIRFilter.StopBandRejection;

            // A first-order filter has no selectable family, so the type list is locked at order
            // 1.
            if (current_settings.IIRFilter.Order == 1)
                this.FilterTypeComboBox.Enabled = false;
            else
                this.FilterTypeComboBox.Enabled = true;

            // The enum value is used directly as the list index, so the item order Bessel,
            // Butterworth, Chebyshev I, Chebyshev II must match FILTER_TYPE.
            this.FilterTypeComboBox.SelectedIndex = (int)current_settings.IIRFilter.FilterType;
            this.FilterEnableSwitch.Value = current_settings.IIRFilter.Enable;
            // Assigning a different value here raises ValueChanged, whose handler sends the active
            // bands to the instrument again with this order.
            this.OrderNumericUpDown.Value = (decimal)current_settings.IIRFilter.Order;
            
            this.PassBandRippleEdit.Enabled = current_settings.IIRFilter.FilterType == ivIIRFilterFPR8.FILTER_TYPE.CHEBYSHEV_I;
            this.StopBandRejectionEdit.Enabled = current_settings.IIRFilter.FilterType == ivIIRFilterFPR8.FILTER_TYPE.CHEBYSHEV_II;

            int[] coeficients = current_settings.IIRFilter.Coeficients;
            // The loop runs once for each stored coefficient, so an empty array leaves the grid as
            // it was.
            for (int i = 0; i < coeficients.Length; i++)
            {
                // Column 0 holds the coefficient index and column 1 its scaled value; rows past
                // coeficients.Length keep whatever was written before.
                this.CoeficientsGrid[i, 0] = i;
                // Stored coefficients are fixed-point with 15 fractional bits, so scaling by 2^-15
                // gives the real value; for example, 16384 shows as 0.5 and -32768 as -1.0.
                this.CoeficientsGrid[i, 1] = coeficients[i] * System.Math.Pow(2, -15);
            }
        }

        /// <summary>
        /// Sets every input to the same state, including the switch and the band buttons that
        /// RefreshFilters re-enables individually.
        /// </summary>
        internal void EnableUI(bool enable)
        {
            // Unlike RefreshFilters, this ignores which bands are active: EnableUI(true) enables
            // all three cutoff edits and both width buttons.
            this.HighPassCheckButton.Enabled = enable;
            this.LowPassCheckButton.Enabled = enable;
            this.BandPassCheckButton.Enabled = enable;
            this.WideRadioButton.Enabled = enable;
            this.NarrowRadioButton.Enabled = enable;
            this.ConfigurationComboBox.Enabled = enable;
            this.OrderNumericUpDown.Enabled = enable;
            this.FilterTypeComboBox.Enabled = enable;
            this.PassBandRippleEdit.Enabled = enable;
            this.StopBandRejectionEdit.Enabled = enable;
            this.HighPassEdit.Enabled = enable;
            this.LowPassEdit.Enabled = enable;
            this.BandPassEdit.Enabled = enable;
            this.PassBandRippleEdit.Enabled = enable;
            this.StopBandRejectionEdit.Enabled = enable;
            this.FilterEnableSwitch.Enabled = enable;
        }

        #endregion Updates

        #region Controls notification

        /// <summary>
        /// Index 0 is "Basic" and hides the advanced panel; any other index shows it.
        /// </summary>
        private void ConfigurationComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Only a user commit reaches this handler, so the constructor's SelectedIndex = 0 does
            // not pass through here.
            if (this.ConfigurationComboBox.SelectedIndex == 0)
            {
                SplitContainer.Panel2Collapsed = true;
                return;
            }
            SplitContainer.Panel2Collapsed = false;
        }


        /// <summary>
        /// Runs after the check box has toggled. High-pass and low-pass can be active together, but
        /// either one clears band-pass.
        /// </summary>
        private void HighPassRadioButton_Click(object sender, System.EventArgs e)
	    {
            // Checked has already toggled when Click runs. Example: with low-pass off, unchecking
            // high-pass leaves both boxes clear, the else branch re-checks high-pass, and the
            // command is sent with true, so the last of the two cannot be turned off here.
            if (this.HighPassCheckButton.Checked || this.LowPassCheckButton.Checked)
            {
                this.BandPassCheckButton.Checked = false;
                this.BandPassEdit.Enabled = false;
            }
            else if (!this.LowPassCheckButton.Checked)
                this.HighPassCheckButton.Checked = true;

            // The cutoff edit follows the box's final state, after any re-check above.
            this.HighPassEdit.Enabled = this.HighPassCheckButton.Checked;
            
            // The same ActivePhysicalChannel value indexes the channel list and is also cast to
            // the request channel passed to the processor.
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            // Only order, family and ripple are read from these stored settings; the band flag and
            // cutoff come from the controls.
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            // Every handler reaches the processor through this same chain from ElectronicSystem.
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Only the on/off state and the cutoff come from the controls; order, family and
            // ripple come from the stored settings.
            processor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                this.HighPassCheckButton.Checked, this.HighPassEdit.Value,
                current_settings.IIRFilter.Order, (int) current_settings.IIRFilter.FilterType,
                current_settings.IIRFilter.PassBandRipple);
        }

		/// <summary>
		/// Mirrors the high-pass handler: either of high- or low-pass clears band-pass, and
		/// unchecking the last one re-checks low-pass.
		/// </summary>
		private void LowPassRadioButton_Click(object sender, System.EventArgs e)
		{
            // Example: with high-pass off, unchecking low-pass leaves both boxes clear, so
            // low-pass is checked again and sent as on.
            if (this.HighPassCheckButton.Checked || this.LowPassCheckButton.Checked)
            {
                this.BandPassCheckButton.Checked = false;
                this.BandPassEdit.Enabled = false;
            }
            else if (!this.HighPassCheckButton.Checked)
                this.LowPassCheckButton.Checked = true;

            this.LowPassEdit.Enabled = this.LowPassCheckButton.Checked;
            
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            processor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                this.LowPassCheckButton.Checked, this.LowPassEdit.Value,
                current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                current_settings.IIRFilter.PassBandRipple);
		}

		/// <summary>
		/// Band-pass excludes the other two bands; clicking it while checked re-checks it, so it
		/// cannot be switched off on its own.
		/// </summary>
		private void BandPassRadioButton_Click(object sender, System.EventArgs e)
		{
            // Checking band-pass clears the other two boxes, but only the band-pass command is
            // sent, so no command here turns the other bands off.
            if (this.BandPassCheckButton.Checked)
            {
                this.HighPassCheckButton.Checked = false;
                this.LowPassCheckButton.Checked = false;
                this.HighPassEdit.Enabled = false; 
                this.LowPassEdit.Enabled = false;
            }
            else
                this.BandPassCheckButton.Checked = true;

            // After the branch above band-pass is always checked, so this always enables the
            // centre-frequency edit.
            this.BandPassEdit.Enabled = this.BandPassCheckButton.Checked;
            
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Width is sent as 1 for narrow and 0 for wide, taken from the stored Narrow flag
            // rather than the radio buttons.
            processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                this.BandPassCheckButton.Checked, this.BandPassEdit.Value,
                current_settings.IIRFilter.Narrow ? 1 : 0,
                current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                current_settings.IIRFilter.PassBandRipple);
		}

		/// <summary>
		/// DiscardChanges means the edit was cancelled, so nothing is sent.
		/// </summary>
		private void HighPassEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
            // Each accepted change sends at once; there is no batching, so stepping the value
            // sends one command per step.
            if (e.Action != NationalInstruments.UI.Action.DiscardChanges)
            {
                ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
                ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

                // The active flag is read from the stored settings, so changing the cutoff of an
                // inactive band sends the new value without enabling that band.
                processor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.HighPass, this.HighPassEdit.Value,
                    current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                    current_settings.IIRFilter.PassBandRipple);
            }
		}

		/// <summary>
		/// Same as the high-pass edit handler: a non-discarded change sends the new lower cutoff
		/// with the stored low-pass flag, order, family and ripple.
		/// </summary>
		private void LowPassEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
            if (e.Action != NationalInstruments.UI.Action.DiscardChanges)
            {
                ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
                ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

                processor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.LowPass, this.LowPassEdit.Value,
                    current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                    current_settings.IIRFilter.PassBandRipple);
            }
		}

		/// <summary>
		/// Sends the new centre frequency with the stored band-pass flag and stored width, so it
		/// does not enable band-pass by itself.
		/// </summary>
		private void BandPassEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
            if (e.Action != NationalInstruments.UI.Action.DiscardChanges)
            {
                ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
                ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

                processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.PassBand, this.BandPassEdit.Value,
                    current_settings.IIRFilter.Narrow ? 1 : 0,
                    current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                    current_settings.IIRFilter.PassBandRipple);
            }
		}

		/// <summary>
		/// Sends 0 (wide) when Wide is checked; the centre frequency is the stored one, not the
		/// edit's value.
		/// </summary>
		private void WideRadioButton_Click(object sender, System.EventArgs e)
		{
            // Runs on every click, including a click on an already checked button, which sends the
            // same width again.
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // The band-pass flag sent is the stored one, so choosing a width while band-pass is
            // off does not switch it on.
            processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                current_settings.IIRFilter.PassBand, current_settings.IIRFilter.CentralFrequency,
                this.WideRadioButton.Checked ? 0 : 1,
                current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                current_settings.IIRFilter.PassBandRipple);
		}

		/// <summary>
		/// Sends 1 when Narrow is checked, the same encoding used elsewhere in this class.
		/// </summary>
		private void NarrowRadioButton_Click(object sender, System.EventArgs e)
		{
            // Same path as the Wide handler, with the encoding taken from this button.
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                current_settings.IIRFilter.PassBand, current_settings.IIRFilter.CentralFrequency,
                this.NarrowRadioButton.Checked ? 1 : 0,
                current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                current_settings.IIRFilter.PassBandRipple);
		}

        private void FilterEnableSwitch_StateChanged(object sender, ActionEventArgs e)
        {
            // DiscardChanges means the switch change was cancelled, so nothing is sent.
            if (e.Action != NationalInstruments.UI.Action.DiscardChanges)
            {
                // The command goes out as a single enable state, not once per band.
                ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

                // The switch value goes out as the enable state of all IIR filters on the active
                // channel.
                processor.SetEnableIIRFilters((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, this.FilterEnableSwitch.Value);
            }
        }

        /// <summary>
        /// The order is a parameter of each band command, so every active band is sent again with
        /// the new order; if no band is active, nothing is sent.
        /// </summary>
        private void OrderNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // This runs on any change of Value, user or code, and it is the handler that
            // RefreshFilters can trigger when it writes a different order.
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Each band's cutoff comes from the stored settings, so unsent edits in the controls
            // are not included here.
            if (current_settings.IIRFilter.HighPass)
                processor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.HighPass, current_settings.IIRFilter.UpperFrequency,
                    (int)this.OrderNumericUpDown.Value, (int)current_settings.IIRFilter.FilterType,
                    current_settings.IIRFilter.PassBandRipple);

            // Each active band gets its own command; for example, with high-pass and low-pass both
            // on, one order change sends two commands.
            if (current_settings.IIRFilter.LowPass)
                processor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.LowPass, current_settings.IIRFilter.LowerFrequency,
                    (int)this.OrderNumericUpDown.Value, (int)current_settings.IIRFilter.FilterType,
                    current_settings.IIRFilter.PassBandRipple);

            // Ripple and family stay the stored values, so only the order changes in these
            // commands.
            if (current_settings.IIRFilter.PassBand)
                processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.PassBand, current_settings.IIRFilter.CentralFrequency,
                    current_settings.IIRFilter.Narrow ? 1 : 0,
                    (int)this.OrderNumericUpDown.Value, (int)current_settings.IIRFilter.FilterType,
                    current_settings.IIRFilter.PassBandRipple);
        }

        /// <summary>
        /// The list index is sent as the family code, which relies on the same item order as
        /// FILTER_TYPE.
        /// </summary>
        private void FilterTypeComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for user choices, so the SelectedIndex written
            // by RefreshFilters sends nothing.
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
            ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Example: choosing "Chebyshev I", index 2, with only band-pass active sends one
            // band-pass command carrying family code 2.
            if (current_settings.IIRFilter.HighPass)
                processor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.HighPass, current_settings.IIRFilter.UpperFrequency,
                    current_settings.IIRFilter.Order, this.FilterTypeComboBox.SelectedIndex,
                    current_settings.IIRFilter.PassBandRipple);

            if (current_settings.IIRFilter.LowPass)
                processor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.LowPass, current_settings.IIRFilter.LowerFrequency,
                    current_settings.IIRFilter.Order, this.FilterTypeComboBox.SelectedIndex,
                    current_settings.IIRFilter.PassBandRipple);

            if (current_settings.IIRFilter.PassBand)
                processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                    current_settings.IIRFilter.PassBand, current_settings.IIRFilter.CentralFrequency,
                    current_settings.IIRFilter.Narrow ? 1 : 0,
                    current_settings.IIRFilter.Order, this.FilterTypeComboBox.SelectedIndex,
                    current_settings.IIRFilter.PassBandRipple);
        }

        /// <summary>
        /// Ripple is carried by each band command, so all active bands are sent again with the new
        /// value.
        /// </summary>
        private void PassBandRippleEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // The ripple edit is enabled only for Chebyshev I, but the value is sent with whatever
            // family is stored.
            if (e.Action != NationalInstruments.UI.Action.DiscardChanges)
            {
                ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
                ivF1CommandProcessor processor = this.m_electronic_system.CommandServer.CommandProcessor;

                // Cutoffs, order and family here are stored values; only the ripple comes from the
                // edit.
                if (current_settings.IIRFilter.HighPass)
                    processor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                        current_settings.IIRFilter.HighPass, current_settings.IIRFilter.UpperFrequency,
                        current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                        this.PassBandRippleEdit.Value);

                if (current_settings.IIRFilter.LowPass)
                    processor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                        current_settings.IIRFilter.LowPass, current_settings.IIRFilter.LowerFrequency,
                        current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                        this.PassBandRippleEdit.Value);

                if (current_settings.IIRFilter.PassBand)
                    processor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel,
                        current_settings.IIRFilter.PassBand, current_settings.IIRFilter.CentralFrequency,
                        current_settings.IIRFilter.Narrow ? 1 : 0,
                        current_settings.IIRFilter.Order, (int)current_settings.IIRFilter.FilterType,
                        this.PassBandRippleEdit.Value);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one skips the update when the active channel index is
        /// out of range instead of indexing the list.
        /// </summary>
        private void StopBandRejectionEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // The active channel index is checked against the channel list before indexing.
            if (e.Action != NationalInstruments.UI.Action.DiscardChanges && this.m_electronic_system.ActivePhysicalChannel >= 0 && this.m_electronic_system.ActivePhysicalChannel < this.m_electronic_system.PhysicalChannels.Count)
            {
                // Order, family and band flags already stored for the channel go into the
                // programming along with the new rejection value.
                ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                ivSettingFPR8A current_settings = (ivSettingFPR8A)physicalChannel.SettingRX;
                // The rejection is written into the stored settings as a float, and then the whole
                // filter of that channel is programmed from them, not through one band command.
                current_settings.IIRFilter.StopBandRejection = (float)this.StopBandRejectionEdit.Value;
                // Programming from the settings object means the new rejection reaches the
                // instrument together with every other stored filter parameter.
                this.m_electronic_system.ProgramSettingFPR8AIIRFilter(physicalChannel);
            }
        }

        #endregion Controls notification

		/// <summary>
		/// Disposes the designer container only when called from Dispose, not from the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-owned components; the child controls are disposed by the
			// base Control.Dispose.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer-generated setup. Each value handler is subscribed only after the control's
		/// initial Value is set, so those first assignments never reach the handlers before
		/// ElectronicSystem exists. The constructor then overrides the ranges set here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPR8AIIRFilters));
			this.SplitContainer = new System.Windows.Forms.SplitContainer();
			this.FilterEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.label1 = new System.Windows.Forms.Label();
			this.ConfigurationComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.NarrowRadioButton = new System.Windows.Forms.RadioButton();
			this.WideRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BandPassEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.LowPassEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.HighPassEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.BandPassCheckButton = new System.Windows.Forms.CheckBox();
			this.LowPassCheckButton = new System.Windows.Forms.CheckBox();
			this.HighPassCheckButton = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.CoeficientsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.FilterTypeComboBox = new System.Windows.Forms.ComboBox();
			this.OrderNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.PassBandRippleEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.StopBandRejectionEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SplitContainer.Panel1.SuspendLayout();
			this.SplitContainer.Panel2.SuspendLayout();
			this.SplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BandPassEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LowPassEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HighPassEdit)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CoeficientsGrid)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OrderNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PassBandRippleEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StopBandRejectionEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// SplitContainer
			// 
			this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.SplitContainer.Location = new System.Drawing.Point(0, 0);
			this.SplitContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.SplitContainer.Name = "SplitContainer";
			this.SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.SplitContainer.Panel1.AutoScroll = true;
			this.SplitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.SplitContainer.Panel1.Controls.Add(this.FilterEnableSwitch);
			this.SplitContainer.Panel1.Controls.Add(this.label1);
			this.SplitContainer.Panel1.Controls.Add(this.ConfigurationComboBox);
			this.SplitContainer.Panel1.Controls.Add(this.groupBox2);
			this.SplitContainer.Panel1.Controls.Add(this.groupBox1);
			this.SplitContainer.Panel2.AutoScroll = true;
			this.SplitContainer.Panel2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.SplitContainer.Panel2.Controls.Add(this.groupBox4);
			this.SplitContainer.Panel2.Controls.Add(this.groupBox3);
			this.SplitContainer.Size = new System.Drawing.Size(676, 372);
			this.SplitContainer.SplitterDistance = 221;
			this.SplitContainer.SplitterWidth = 1;
			this.SplitContainer.TabIndex = 0;
			// 
			// FilterEnableSwitch
			// 
			this.FilterEnableSwitch.Border = NationalInstruments.UI.Border.SunkenLite;
			this.FilterEnableSwitch.Caption = "Enable";
			this.FilterEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.FilterEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.FilterEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
			this.FilterEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
			this.FilterEnableSwitch.Enabled = false;
			this.FilterEnableSwitch.Location = new System.Drawing.Point(310, 124);
			this.FilterEnableSwitch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FilterEnableSwitch.Name = "FilterEnableSwitch";
			this.FilterEnableSwitch.OffColor = System.Drawing.Color.Black;
			this.FilterEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.FilterEnableSwitch.Size = new System.Drawing.Size(110, 85);
			this.FilterEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.FilterEnableSwitch.TabIndex = 4;
			this.FilterEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.FilterEnableSwitch_StateChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(15, 186);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Configuration";
			// 
			// ConfigurationComboBox
			// 
			this.ConfigurationComboBox.BackColor = System.Drawing.Color.Black;
			this.ConfigurationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ConfigurationComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ConfigurationComboBox.ForeColor = System.Drawing.Color.White;
			this.ConfigurationComboBox.FormattingEnabled = true;
			this.ConfigurationComboBox.Items.AddRange(new object[] {
			"Basic",
			"Advanced"});
			this.ConfigurationComboBox.Location = new System.Drawing.Point(103, 182);
			this.ConfigurationComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ConfigurationComboBox.Name = "ConfigurationComboBox";
			this.ConfigurationComboBox.Size = new System.Drawing.Size(140, 24);
			this.ConfigurationComboBox.TabIndex = 2;
			this.ConfigurationComboBox.SelectionChangeCommitted += new System.EventHandler(this.ConfigurationComboBox_SelectionChangeCommitted);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.NarrowRadioButton);
			this.groupBox2.Controls.Add(this.WideRadioButton);
			this.groupBox2.ForeColor = System.Drawing.Color.White;
			this.groupBox2.Location = new System.Drawing.Point(310, 5);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox2.Size = new System.Drawing.Size(110, 110);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Type";
			// 
			// NarrowRadioButton
			// 
			this.NarrowRadioButton.AutoSize = true;
			this.NarrowRadioButton.Location = new System.Drawing.Point(19, 78);
			this.NarrowRadioButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.NarrowRadioButton.Name = "NarrowRadioButton";
			this.NarrowRadioButton.Size = new System.Drawing.Size(68, 20);
			this.NarrowRadioButton.TabIndex = 1;
			this.NarrowRadioButton.TabStop = true;
			this.NarrowRadioButton.Text = "Narrow";
			this.NarrowRadioButton.UseVisualStyleBackColor = true;
			this.NarrowRadioButton.Click += new System.EventHandler(this.NarrowRadioButton_Click);
			// 
			// WideRadioButton
			// 
			this.WideRadioButton.AutoSize = true;
			this.WideRadioButton.Location = new System.Drawing.Point(19, 37);
			this.WideRadioButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.WideRadioButton.Name = "WideRadioButton";
			this.WideRadioButton.Size = new System.Drawing.Size(54, 20);
			this.WideRadioButton.TabIndex = 0;
			this.WideRadioButton.TabStop = true;
			this.WideRadioButton.Text = "Wide";
			this.WideRadioButton.UseVisualStyleBackColor = true;
			this.WideRadioButton.Click += new System.EventHandler(this.WideRadioButton_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.BandPassEdit);
			this.groupBox1.Controls.Add(this.LowPassEdit);
			this.groupBox1.Controls.Add(this.HighPassEdit);
			this.groupBox1.Controls.Add(this.BandPassCheckButton);
			this.groupBox1.Controls.Add(this.LowPassCheckButton);
			this.groupBox1.Controls.Add(this.HighPassCheckButton);
			this.groupBox1.ForeColor = System.Drawing.Color.White;
			this.groupBox1.Location = new System.Drawing.Point(3, 4);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox1.Size = new System.Drawing.Size(300, 161);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "I.I.R Filter Band";
			// 
			// BandPassEdit
			// 
			this.BandPassEdit.BackColor = System.Drawing.Color.Black;
			this.BandPassEdit.CoercionInterval = 0.1;
			this.BandPassEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.BandPassEdit.Enabled = false;
			this.BandPassEdit.ForeColor = System.Drawing.Color.White;
			this.BandPassEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.BandPassEdit.Location = new System.Drawing.Point(182, 121);
			this.BandPassEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.BandPassEdit.Name = "BandPassEdit";
			this.BandPassEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.BandPassEdit.Range = new NationalInstruments.UI.Range(1, 15);
			this.BandPassEdit.Size = new System.Drawing.Size(97, 26);
			this.BandPassEdit.TabIndex = 24;
			this.BandPassEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BandPassEdit.Value = 1;
			this.BandPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.BandPassEdit_AfterChangeValue);
			// 
			// LowPassEdit
			// 
			this.LowPassEdit.BackColor = System.Drawing.Color.Black;
			this.LowPassEdit.CoercionInterval = 0.1;
			this.LowPassEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.LowPassEdit.Enabled = false;
			this.LowPassEdit.ForeColor = System.Drawing.Color.White;
			this.LowPassEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.LowPassEdit.Location = new System.Drawing.Point(182, 75);
			this.LowPassEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.LowPassEdit.Name = "LowPassEdit";
			this.LowPassEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.LowPassEdit.Range = new NationalInstruments.UI.Range(1, 25);
			this.LowPassEdit.Size = new System.Drawing.Size(97, 26);
			this.LowPassEdit.TabIndex = 23;
			this.LowPassEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.LowPassEdit.Value = 1;
			this.LowPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.LowPassEdit_AfterChangeValue);
			// 
			// HighPassEdit
			// 
			this.HighPassEdit.BackColor = System.Drawing.Color.Black;
			this.HighPassEdit.CoercionInterval = 0.1;
			this.HighPassEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.HighPassEdit.Enabled = false;
			this.HighPassEdit.ForeColor = System.Drawing.Color.White;
			this.HighPassEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.HighPassEdit.Location = new System.Drawing.Point(182, 34);
			this.HighPassEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.HighPassEdit.Name = "HighPassEdit";
			this.HighPassEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.HighPassEdit.Range = new NationalInstruments.UI.Range(0, 20);
			this.HighPassEdit.Size = new System.Drawing.Size(97, 26);
			this.HighPassEdit.TabIndex = 22;
			this.HighPassEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.HighPassEdit.Value = 1;
			this.HighPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.HighPassEdit_AfterChangeValue);
			// 
			// BandPassCheckButton
			// 
			this.BandPassCheckButton.ForeColor = System.Drawing.Color.White;
			this.BandPassCheckButton.Image = ((System.Drawing.Image)(resources.GetObject("BandPassCheckButton.Image")));
			this.BandPassCheckButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.BandPassCheckButton.Location = new System.Drawing.Point(9, 110);
			this.BandPassCheckButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.BandPassCheckButton.Name = "BandPassCheckButton";
			this.BandPassCheckButton.Size = new System.Drawing.Size(166, 44);
			this.BandPassCheckButton.TabIndex = 2;
			this.BandPassCheckButton.Text = "Band-Pass";
			this.BandPassCheckButton.UseVisualStyleBackColor = true;
			this.BandPassCheckButton.Click += new System.EventHandler(this.BandPassRadioButton_Click);
			// 
			// LowPassCheckButton
			// 
			this.LowPassCheckButton.ForeColor = System.Drawing.Color.White;
			this.LowPassCheckButton.Image = ((System.Drawing.Image)(resources.GetObject("LowPassCheckButton.Image")));
			this.LowPassCheckButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.LowPassCheckButton.Location = new System.Drawing.Point(9, 66);
			this.LowPassCheckButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.LowPassCheckButton.Name = "LowPassCheckButton";
			this.LowPassCheckButton.Size = new System.Drawing.Size(166, 44);
			this.LowPassCheckButton.TabIndex = 1;
			this.LowPassCheckButton.Text = "Low-Pass";
			this.LowPassCheckButton.UseVisualStyleBackColor = true;
			this.LowPassCheckButton.Click += new System.EventHandler(this.LowPassRadioButton_Click);
			// 
			// HighPassCheckButton
			// 
			this.HighPassCheckButton.ForeColor = System.Drawing.Color.White;
			this.HighPassCheckButton.Image = ((System.Drawing.Image)(resources.GetObject("HighPassCheckButton.Image")));
			this.HighPassCheckButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.HighPassCheckButton.Location = new System.Drawing.Point(9, 23);
			this.HighPassCheckButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.HighPassCheckButton.Name = "HighPassCheckButton";
			this.HighPassCheckButton.Size = new System.Drawing.Size(166, 44);
			this.HighPassCheckButton.TabIndex = 0;
			this.HighPassCheckButton.Text = "High-Pass";
			this.HighPassCheckButton.UseVisualStyleBackColor = true;
			this.HighPassCheckButton.Click += new System.EventHandler(this.HighPassRadioButton_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.CoeficientsGrid);
			this.groupBox4.ForeColor = System.Drawing.Color.White;
			this.groupBox4.Location = new System.Drawing.Point(429, 6);
			this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox4.Size = new System.Drawing.Size(244, 135);
			this.groupBox4.TabIndex = 27;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Coeficients";
			// 
			// CoeficientsGrid
			// 
			this.CoeficientsGrid.AllowColMove = false;
			this.CoeficientsGrid.AllowColSelect = false;
			this.CoeficientsGrid.AllowFilter = false;
			this.CoeficientsGrid.AllowRowSelect = false;
			this.CoeficientsGrid.AllowSort = false;
			this.CoeficientsGrid.AllowUpdate = false;
			this.CoeficientsGrid.CaptionHeight = 17;
			this.CoeficientsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CoeficientsGrid.EmptyRows = true;
			this.CoeficientsGrid.ExtendRightColumn = true;
			this.CoeficientsGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.CoeficientsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("CoeficientsGrid.Images"))));
			this.CoeficientsGrid.Location = new System.Drawing.Point(3, 23);
			this.CoeficientsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.CoeficientsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.CoeficientsGrid.Name = "CoeficientsGrid";
			this.CoeficientsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.CoeficientsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.CoeficientsGrid.PreviewInfo.ZoomFactor = 75;
			this.CoeficientsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("CoeficientsGrid.PrintInfo.PageSettings")));
			this.CoeficientsGrid.RecordSelectors = false;
			this.CoeficientsGrid.RowHeight = 15;
			this.CoeficientsGrid.Size = new System.Drawing.Size(238, 108);
			this.CoeficientsGrid.TabIndex = 0;
			this.CoeficientsGrid.Text = "c1TrueDBGrid1";
			this.CoeficientsGrid.PropBag = resources.GetString("CoeficientsGrid.PropBag");
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.FilterTypeComboBox);
			this.groupBox3.Controls.Add(this.OrderNumericUpDown);
			this.groupBox3.Controls.Add(this.PassBandRippleEdit);
			this.groupBox3.Controls.Add(this.StopBandRejectionEdit);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.ForeColor = System.Drawing.Color.White;
			this.groupBox3.Location = new System.Drawing.Point(3, 6);
			this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox3.Size = new System.Drawing.Size(417, 135);
			this.groupBox3.TabIndex = 26;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Advanced";
			// 
			// FilterTypeComboBox
			// 
			this.FilterTypeComboBox.BackColor = System.Drawing.Color.Black;
			this.FilterTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FilterTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FilterTypeComboBox.ForeColor = System.Drawing.Color.White;
			this.FilterTypeComboBox.FormattingEnabled = true;
			this.FilterTypeComboBox.Items.AddRange(new object[] {
			"Bessel",
			"Butterworth",
			"Chebyshev I",
			"Chebyshev II"});
			this.FilterTypeComboBox.Location = new System.Drawing.Point(280, 19);
			this.FilterTypeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FilterTypeComboBox.Name = "FilterTypeComboBox";
			this.FilterTypeComboBox.Size = new System.Drawing.Size(131, 24);
			this.FilterTypeComboBox.TabIndex = 3;
			this.FilterTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.FilterTypeComboBox_SelectionChangeCommitted);
			// 
			// OrderNumericUpDown
			// 
			this.OrderNumericUpDown.BackColor = System.Drawing.Color.Black;
			this.OrderNumericUpDown.ForeColor = System.Drawing.Color.White;
			this.OrderNumericUpDown.Location = new System.Drawing.Point(65, 23);
			this.OrderNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.OrderNumericUpDown.Maximum = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this.OrderNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.OrderNumericUpDown.Name = "OrderNumericUpDown";
			this.OrderNumericUpDown.Size = new System.Drawing.Size(44, 26);
			this.OrderNumericUpDown.TabIndex = 1;
			this.OrderNumericUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.OrderNumericUpDown.ValueChanged += new System.EventHandler(this.OrderNumericUpDown_ValueChanged);
			// 
			// PassBandRippleEdit
			// 
			this.PassBandRippleEdit.BackColor = System.Drawing.Color.Black;
			this.PassBandRippleEdit.CoercionInterval = 0.1;
			this.PassBandRippleEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.PassBandRippleEdit.Enabled = false;
			this.PassBandRippleEdit.ForeColor = System.Drawing.Color.White;
			this.PassBandRippleEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
			this.PassBandRippleEdit.Location = new System.Drawing.Point(163, 69);
			this.PassBandRippleEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.PassBandRippleEdit.Name = "PassBandRippleEdit";
			this.PassBandRippleEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.PassBandRippleEdit.Range = new NationalInstruments.UI.Range(0, 20);
			this.PassBandRippleEdit.Size = new System.Drawing.Size(97, 26);
			this.PassBandRippleEdit.TabIndex = 23;
			this.PassBandRippleEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PassBandRippleEdit.Value = 1;
			this.PassBandRippleEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PassBandRippleEdit_AfterChangeValue);
			// 
			// StopBandRejectionEdit
			// 
			this.StopBandRejectionEdit.BackColor = System.Drawing.Color.Black;
			this.StopBandRejectionEdit.CoercionInterval = 0.1;
			this.StopBandRejectionEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.StopBandRejectionEdit.Enabled = false;
			this.StopBandRejectionEdit.ForeColor = System.Drawing.Color.White;
			this.StopBandRejectionEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
			this.StopBandRejectionEdit.Location = new System.Drawing.Point(163, 101);
			this.StopBandRejectionEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.StopBandRejectionEdit.Name = "StopBandRejectionEdit";
			this.StopBandRejectionEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.StopBandRejectionEdit.Range = new NationalInstruments.UI.Range(0, 20);
			this.StopBandRejectionEdit.Size = new System.Drawing.Size(97, 26);
			this.StopBandRejectionEdit.TabIndex = 25;
			this.StopBandRejectionEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.StopBandRejectionEdit.Value = 1;
			this.StopBandRejectionEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.StopBandRejectionEdit_AfterChangeValue);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(20, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Order";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(20, 103);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(126, 16);
			this.label5.TabIndex = 24;
			this.label5.Text = "Stop-Band Rejection";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(237, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(37, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Type";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(20, 71);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(111, 16);
			this.label4.TabIndex = 4;
			this.label4.Text = "Pass-Band Ripple";
			// 
			// ivF1FPR8AIIRFilters
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.Controls.Add(this.SplitContainer);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ivF1FPR8AIIRFilters";
			this.Size = new System.Drawing.Size(676, 372);
			this.SplitContainer.Panel1.ResumeLayout(false);
			this.SplitContainer.Panel1.PerformLayout();
			this.SplitContainer.Panel2.ResumeLayout(false);
			this.SplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FilterEnableSwitch)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BandPassEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LowPassEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HighPassEdit)).EndInit();
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CoeficientsGrid)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.OrderNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PassBandRippleEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StopBandRejectionEdit)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
