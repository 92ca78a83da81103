/*
 * Presents and edits the IIR filter settings of a receiver physical channel as a WinForms user
 * control. RefreshFilters copies a channel's stored IIR filter setting into the controls. Each
 * control's event handler sends the changed value to the device for the active physical channel
 * through the electronic system's command processor. It fills every parameter it does not change
 * from the stored setting, not from the other controls. The only shared state is the
 * ElectronicSystem reference, which the handlers dereference, so it must be assigned before the
 * user can interact; a Basic/Advanced selector hides or shows the lower panel with order, type,
 * ripple, rejection and the coefficient table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ivF1.CommandServer;
using MutGUIKernel;
using WivF1;
using ivF1Commands;
using ivCommands;
using ivF1Commands.Entities;
using System.Drawing.Drawing2D;

namespace ivF1
{
	/// <summary>
	/// Control para mostrar/configurar los parametros del Receptor.
	/// Support for WF1_MODULE_TYPE.WF1_MODULE_FPA128_MII.
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPA128MIIRFilters : ivCustomizableFormatUserControl
	{

		#region Atributos

		/// <summary>
		/// Variable miembro de la propiedad <see cref="ElectronicSystem"/>.
		/// </summary>
		private ivF1 m_electronic_system;

		#endregion

		#region Propiedades

		/// <summary>
		/// Determina el <see cref="ivF1"/> sobre el que actua.
		/// </summary>
		public ivF1 ElectronicSystem
		{
			get { return m_electronic_system; }
			set
			{
				// Only the reference is swapped; the controls keep showing the previous values
				// until RefreshFilters is called for a channel of the new system.
				m_electronic_system = value;
			}
		}

		#endregion

		#region Contructores y finalizadores

		/// <summary>
		/// Inicializar una nueva instancia de la clase <see cref="ivF1FPA128MIIRFilters"/>.
		/// </summary>
		public ivF1FPA128MIIRFilters()
		{
			// Must run first, because every control touched below is created inside it.
			InitializeComponent();

			// The grid is left unbound so that rows can be added by hand and cells written by row
			// and column index in RefreshFilters.
			CoeficientsGrid.DataSource = null;
			CoeficientsGrid.DataMember = null;
			CoeficientsGrid.SetDataBinding();
			// Eleven rows are created once here; RefreshFilters only overwrites cells and never
			// adds rows.
			CoeficientsGrid.AddRows(11);

			// Starts in Basic mode to match index 0 below; assigning SelectedIndex in code does
			// not raise SelectionChangeCommitted, so the panel must be collapsed explicitly.
			SplitContainer.Panel2Collapsed = true;

			// These ranges replace the ones set in InitializeComponent, e.g. the high-pass minimum
			// becomes 0.6 instead of 0, and ripple and rejection become 0.1 to 2.9 and 3.1 to 100
			// instead of 0 to 20. With CoerceToRange, out-of-range entries are clamped to these
			// bounds.
			HighPassEdit.Range = new NationalInstruments.UI.Range(0.6, 20);
			LowPassEdit.Range = new NationalInstruments.UI.Range(1, 25);
			BandPassEdit.Range = new NationalInstruments.UI.Range(1, 15);
			PassBandRippleEdit.Range = new NationalInstruments.UI.Range(0.1, 2.9);
			StopBandRejectionEdit.Range = new NationalInstruments.UI.Range(3.1, 100);

			this.ConfigurationComboBox.SelectedIndex = 0;
		}

		#endregion

		#region Metodos

		/// <summary>
		/// Reads everything from channel.SettingRX and writes only to controls; it sends no command
		/// itself, so the controls reflect whatever the stored setting holds at call time.
		/// </summary>
		internal void RefreshFilters(ivF1PhysicalChannel channel)
		{
			// Only WF1_MODULE_FPA128M continues; any other module type returns with the controls
			// untouched, which also guarantees the cast to ivSettingFPA128M below succeeds.
			switch (channel.SettingRX.ModuleType)
			{
				case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
					break;
				default:
					return;
			}

			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)channel.SettingRX;

			// Re-enables selectors that EnableUI(false) may have disabled; FilterEnableSwitch also
			// starts disabled from the designer.
			if (HighPassCheckButton.Enabled == false)
				HighPassCheckButton.Enabled = true;

			if (LowPassCheckButton.Enabled == false)
				LowPassCheckButton.Enabled = true;

			if (BandPassCheckButton.Enabled == false)
				BandPassCheckButton.Enabled = true;

			if (FilterEnableSwitch.Enabled == false)
				FilterEnableSwitch.Enabled = true;

			if (ConfigurationComboBox.Enabled == false)
				ConfigurationComboBox.Enabled = true;

			// A frequency edit is editable only while its band is switched on in the stored
			// setting.
			HighPassEdit.Enabled = ivSettingFPA128M.IIRFilter.HighPass;
			LowPassEdit.Enabled = ivSettingFPA128M.IIRFilter.LowPass;
			BandPassEdit.Enabled = ivSettingFPA128M.IIRFilter.PassBand;

			HighPassCheckButton.Checked = ivSettingFPA128M.IIRFilter.HighPass;
			LowPassCheckButton.Checked = ivSettingFPA128M.IIRFilter.LowPass;
			BandPassCheckButton.Checked = ivSettingFPA128M.IIRFilter.PassBand;

			// The Narrow/Wide choice only applies to band-pass, so both buttons are locked
			// whenever band-pass is off, while still showing the stored choice.
			if (ivSettingFPA128M.IIRFilter.PassBand == true)
			{
				if (NarrowRadioButton.Enabled == false)
					NarrowRadioButton.Enabled = true;

				if (WideRadioButton.Enabled == false)
					WideRadioButton.Enabled = true;
			}
			else
			{
				if (NarrowRadioButton.Enabled == true)
					NarrowRadioButton.Enabled = false;

				if (WideRadioButton.Enabled == true)
					WideRadioButton.Enabled = false;
			}

			NarrowRadioButton.Checked = ivSettingFPA128M.IIRFilter.Narrow;
			WideRadioButton.Checked = !ivSettingFPA128M.IIRFilter.Narrow;

			// The high-pass edit shows UpperFrequency and the low-pass edit shows LowerFrequency;
			// the handlers send these same fields back for the same bands.
			HighPassEdit.Value = ivSettingFPA128M.IIRFilter.UpperFrequency;
			LowPassEdit.Value = ivSettingFPA128M.IIRFilter.LowerFrequency;
			BandPassEdit.Value = ivSettingFPA128M.IIRFilter.CentralFrequency;
			PassBandRippleEdit.Value = ivSettingFPA128M.IIRFilter.PassBandRipple;
			StopBandRejectionEdit.Value = ivSettingFPA128M.IIRFilter.StopBandRejection;

			// With order 1 the type selector is locked but still shows the stored type.
			if (ivSettingFPA128M.IIRFilter.Order == 1)
				this.FilterTypeComboBox.Enabled = false;
			else
				this.FilterTypeComboBox.Enabled = true;

			// The combo index is the enum value, so the item order Bessel, Butterworth, Chebyshev
			// I, Chebyshev II must follow the FILTER_TYPE numbering;
			// FilterTypeComboBox_SelectionChangeCommitted relies on the same mapping in reverse.
			this.FilterTypeComboBox.SelectedIndex = (int)ivSettingFPA128M.IIRFilter.FilterType;
			this.FilterEnableSwitch.Value = ivSettingFPA128M.IIRFilter.Enable;
			// Order must lie within the control's 1 to 2 range or NumericUpDown throws; assigning
			// a different value raises ValueChanged, which runs OrderNumericUpDown_ValueChanged
			// and resends every enabled band.
			this.OrderNumericUpDown.Value = ivSettingFPA128M.IIRFilter.Order;
			this.PassBandRippleEdit.Enabled = ivSettingFPA128M.IIRFilter.FilterType == ivIIRFilterFPR8.FILTER_TYPE.CHEBYSHEV_I;
			this.StopBandRejectionEdit.Enabled = ivSettingFPA128M.IIRFilter.FilterType == ivIIRFilterFPR8.FILTER_TYPE.CHEBYSHEV_II;

			// Column 0 gets the index, column 1 the stored integer scaled by 2^-15, e.g. 16384
			// becomes 0.5 and -32768 becomes -1.0.
			for (int i = 0; i < ivSettingFPA128M.IIRFilter.Coeficients.Length; i++)
			{
				this.CoeficientsGrid[i, 0] = i;
				this.CoeficientsGrid[i, 1] = ivSettingFPA128M.IIRFilter.Coeficients[i] * Math.Pow(2, -15);
			}
		}

		/// <summary>
		/// Sets every input to the same state regardless of the stored filter; a later
		/// RefreshFilters re-derives the per-band enables, such as the frequency edits and
		/// Narrow/Wide.
		/// </summary>
		internal void EnableUI(bool enable)
		{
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

		#endregion

		#region Eventos

		/// <summary>
		/// Index 0 is Basic and hides Panel2 with the advanced parameters and coefficients; any
		/// other index, i.e. Advanced, shows it.
		/// </summary>
		private void ConfigurationComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (ConfigurationComboBox.SelectedIndex == 0)
				SplitContainer.Panel2Collapsed = true;
			else
				SplitContainer.Panel2Collapsed = false;
		}

		/// <summary>
		/// The CheckBox has already toggled when Click fires. High-pass and low-pass may be on
		/// together but exclude band-pass. E.g. high on, low off, user clicks high: both are off,
		/// so high is forced back on and the last band cannot be cleared.
		/// </summary>
		private void HighPassRadioButton_Click(object sender, EventArgs e)
		{
			if (HighPassCheckButton.Checked == true || LowPassCheckButton.Checked == true)
			{
				BandPassCheckButton.Checked = false;
				BandPassEdit.Enabled = false;
			}
			else
				if (LowPassCheckButton.Checked == false) HighPassCheckButton.Checked = true;

			// Only the high-pass command is sent; the band-pass checkbox and edit are changed
			// locally here.
			HighPassEdit.Enabled = HighPassCheckButton.Checked;

			// The active channel's stored setting supplies order, type and ripple, so only the
			// on/off state and frequency come from the controls.
			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			commandProcessor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, HighPassCheckButton.Checked, HighPassEdit.Value, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
		}

		private void LowPassRadioButton_Click(object sender, EventArgs e)
		{
			if (HighPassCheckButton.Checked == true || LowPassCheckButton.Checked == true)
			{
				BandPassCheckButton.Checked = false;
				BandPassEdit.Enabled = false;
			}
			else
				if (HighPassCheckButton.Checked == false) LowPassCheckButton.Checked = true;

			LowPassEdit.Enabled = LowPassCheckButton.Checked;

			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			commandProcessor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, LowPassCheckButton.Checked, LowPassEdit.Value, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
		}

		/// <summary>
		/// Band-pass excludes both other bands. Clicking it while it is on leaves it unchecked
		/// after the toggle, so the else branch checks it again, and it cannot be switched off by
		/// clicking it.
		/// </summary>
		private void BandPassRadioButton_Click(object sender, EventArgs e)
		{
			if (BandPassCheckButton.Checked == true)
			{
				HighPassCheckButton.Checked = false;
				LowPassCheckButton.Checked = false;
				HighPassEdit.Enabled = false;
				LowPassEdit.Enabled = false;
			}
			else
				BandPassCheckButton.Checked = true;

			BandPassEdit.Enabled = BandPassCheckButton.Checked;

			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			// The width flag is sent as 1 for narrow and 0 for wide, taken from the stored
			// setting.
			commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, BandPassCheckButton.Checked, BandPassEdit.Value, (ivSettingFPA128M.IIRFilter.Narrow) ? 1 : 0, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
		}

		/// <summary>
		/// Ignores value changes reported with the Error action; otherwise it resends high-pass
		/// with the stored on/off flag, so editing the frequency never switches the band.
		/// </summary>
		private void HighPassEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			switch (e.Action)
			{
				case NationalInstruments.UI.Action.Error:
					break;
				default:
					ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
					ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

					ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

					commandProcessor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.HighPass, HighPassEdit.Value, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
					break;
			}
		}

		/// <summary>
		/// Same pattern as the high-pass edit: Error is ignored, and only the frequency comes from
		/// the control.
		/// </summary>
		private void LowPassEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			switch (e.Action)
			{
				case NationalInstruments.UI.Action.Error:
					break;
				default:
					ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
					ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

					ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

					commandProcessor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.LowPass, LowPassEdit.Value, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);

					break;
			}
		}

		/// <summary>
		/// Same pattern for band-pass; the stored Narrow flag and PassBand state are sent along
		/// with the new central frequency.
		/// </summary>
		private void BandPassEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			switch (e.Action)
			{
				case NationalInstruments.UI.Action.Error:
					break;
				default:
					ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
					ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

					ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

					commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.PassBand, BandPassEdit.Value, (ivSettingFPA128M.IIRFilter.Narrow) ? 1 : 0, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
					break;
			}

		}

		/// <summary>
		/// Sends 0 when Wide is checked. The central frequency comes from the stored setting, not
		/// from BandPassEdit, so an edited but unsent value is not picked up here.
		/// </summary>
		private void WideRadioButton_Click(object sender, EventArgs e)
		{
			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.PassBand, ivSettingFPA128M.IIRFilter.CentralFrequency, (WideRadioButton.Checked) ? 0 : 1, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);

		}

		/// <summary>
		/// Mirror of the Wide handler: 1 when Narrow is checked, with stored central frequency and
		/// band-pass state.
		/// </summary>
		private void NarrowRadioButton_Click(object sender, EventArgs e)
		{
			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.PassBand, ivSettingFPA128M.IIRFilter.CentralFrequency, (NarrowRadioButton.Checked) ? 1 : 0, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
		}

		/// <summary>
		/// Apart from Error actions, the switch value is sent as-is as the enable flag for the
		/// active channel's IIR filters.
		/// </summary>
		private void FilterEnableSwitch_StateChanged(object sender, NationalInstruments.UI.ActionEventArgs e)
		{
			switch (e.Action)
			{
				case NationalInstruments.UI.Action.Error:
					break;
				default:
					ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

					commandProcessor.SetEnableIIRFilters((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, this.FilterEnableSwitch.Value);
					break;
			}
		}

		/// <summary>
		/// A new order applies to every band, so each band that is on in the stored setting is
		/// resent. E.g. with high-pass and low-pass on, two commands go out, both using the UI
		/// order cast from decimal to int.
		/// </summary>
		private void OrderNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			if (ivSettingFPA128M.IIRFilter.HighPass)
			{
				commandProcessor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.HighPass, ivSettingFPA128M.IIRFilter.UpperFrequency, (int)OrderNumericUpDown.Value, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
			}

			if (ivSettingFPA128M.IIRFilter.LowPass)
			{
				commandProcessor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.LowPass, ivSettingFPA128M.IIRFilter.LowerFrequency, (int)OrderNumericUpDown.Value, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
			}

			if (ivSettingFPA128M.IIRFilter.PassBand)
			{
				commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.PassBand, ivSettingFPA128M.IIRFilter.CentralFrequency, (ivSettingFPA128M.IIRFilter.Narrow) ? 1 : 0, (int)OrderNumericUpDown.Value, (int)ivSettingFPA128M.IIRFilter.FilterType, ivSettingFPA128M.IIRFilter.PassBandRipple);
			}
		}

		/// <summary>
		/// The selected index is sent as the filter type for each enabled band; it matches the
		/// FILTER_TYPE numbering used in RefreshFilters.
		/// </summary>
		private void FilterTypeComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
			ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

			ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

			if (ivSettingFPA128M.IIRFilter.HighPass)
			{
				commandProcessor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.HighPass, ivSettingFPA128M.IIRFilter.UpperFrequency, ivSettingFPA128M.IIRFilter.Order, FilterTypeComboBox.SelectedIndex, ivSettingFPA128M.IIRFilter.PassBandRipple);
			}

			if (ivSettingFPA128M.IIRFilter.LowPass)
			{
				commandProcessor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.LowPass, ivSettingFPA128M.IIRFilter.LowerFrequency, ivSettingFPA128M.IIRFilter.Order, FilterTypeComboBox.SelectedIndex, ivSettingFPA128M.IIRFilter.PassBandRipple);
			}

			if (ivSettingFPA128M.IIRFilter.PassBand)
			{
				commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.PassBand, ivSettingFPA128M.IIRFilter.CentralFrequency, (ivSettingFPA128M.IIRFilter.Narrow) ? 1 : 0, ivSettingFPA128M.IIRFilter.Order, FilterTypeComboBox.SelectedIndex, ivSettingFPA128M.IIRFilter.PassBandRipple);
			}
		}

		/// <summary>
		/// Skips Error actions; otherwise it resends each enabled band with the edited ripple and
		/// all other parameters from the stored setting.
		/// </summary>
		private void PassBandRippleEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			switch (e.Action)
			{
				case NationalInstruments.UI.Action.Error:
					break;
				default:
					ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
					ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

					ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

					if (ivSettingFPA128M.IIRFilter.HighPass)
					{
						commandProcessor.SetHighPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.HighPass, ivSettingFPA128M.IIRFilter.UpperFrequency, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, PassBandRippleEdit.Value);
					}

					if (ivSettingFPA128M.IIRFilter.LowPass)
					{
						commandProcessor.SetLowPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.LowPass, ivSettingFPA128M.IIRFilter.LowerFrequency, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, PassBandRippleEdit.Value);
					}

					if (ivSettingFPA128M.IIRFilter.PassBand)
					{
						commandProcessor.SetBandPassFilter((ivF1RequestObjectChannel)this.m_electronic_system.ActivePhysicalChannel, ivSettingFPA128M.IIRFilter.PassBand, ivSettingFPA128M.IIRFilter.CentralFrequency, (ivSettingFPA128M.IIRFilter.Narrow) ? 1 : 0, ivSettingFPA128M.IIRFilter.Order, (int)ivSettingFPA128M.IIRFilter.FilterType, PassBandRippleEdit.Value);
					}
					break;
			}
		}

		/// <summary>
		/// Unlike the other handlers, this one writes the value into the stored setting and then
		/// reprograms the whole filter through the electronic system instead of the command
		/// processor.
		/// </summary>
		private void StopBandRejectionEdit_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			switch (e.Action)
			{
				case NationalInstruments.UI.Action.Error:
					break;
				default:

					// An active channel index outside the list, e.g. -1 when none is selected,
					// makes the change a no-op.
					if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
						break;

					ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
					ivSettingFPA128M ivSettingFPA128M = (ivSettingFPA128M)physicalChannel.SettingRX;

					// Must be stored before the next call, which programs the filter from the
					// setting; the double is narrowed to float.
					ivSettingFPA128M.IIRFilter.StopBandRejection = (float)StopBandRejectionEdit.Value;

					m_electronic_system.ProgramSettingFPA128MIIRFilter(physicalChannel);
					break;
			}
		}

		#endregion

		#region Disposing
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only for explicit disposal; base.Dispose runs in
			// both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPA128MIIRFilters));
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
			// 
			// SplitContainer.Panel1
			// 
			this.SplitContainer.Panel1.AutoScroll = true;
			this.SplitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.SplitContainer.Panel1.Controls.Add(this.FilterEnableSwitch);
			this.SplitContainer.Panel1.Controls.Add(this.label1);
			this.SplitContainer.Panel1.Controls.Add(this.ConfigurationComboBox);
			this.SplitContainer.Panel1.Controls.Add(this.groupBox2);
			this.SplitContainer.Panel1.Controls.Add(this.groupBox1);
			// 
			// SplitContainer.Panel2
			// 
			this.SplitContainer.Panel2.AutoScroll = true;
			this.SplitContainer.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.SplitContainer.Panel2.Controls.Add(this.groupBox4);
			this.SplitContainer.Panel2.Controls.Add(this.groupBox3);
			this.SplitContainer.Size = new System.Drawing.Size(539, 386);
			this.SplitContainer.SplitterDistance = 220;
			this.SplitContainer.SplitterWidth = 1;
			this.SplitContainer.TabIndex = 0;
			// 
			// FilterEnableSwitch
			// 
			this.FilterEnableSwitch.Border = NationalInstruments.UI.Border.SunkenLite;
			this.FilterEnableSwitch.Caption = "Enable";
			this.FilterEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.FilterEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.FilterEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Top;
			this.FilterEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Clockwise;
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
			this.BandPassEdit.CoercionInterval = 0.1D;
			this.BandPassEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.BandPassEdit.Enabled = false;
			this.BandPassEdit.ForeColor = System.Drawing.Color.White;
			this.BandPassEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.BandPassEdit.Location = new System.Drawing.Point(182, 121);
			this.BandPassEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.BandPassEdit.Name = "BandPassEdit";
			this.BandPassEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.BandPassEdit.Range = new NationalInstruments.UI.Range(1D, 15D);
			this.BandPassEdit.Size = new System.Drawing.Size(97, 26);
			this.BandPassEdit.TabIndex = 24;
			this.BandPassEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BandPassEdit.Value = 1D;
			this.BandPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.BandPassEdit_AfterChangeValue);
			// 
			// LowPassEdit
			// 
			this.LowPassEdit.BackColor = System.Drawing.Color.Black;
			this.LowPassEdit.CoercionInterval = 0.1D;
			this.LowPassEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.LowPassEdit.Enabled = false;
			this.LowPassEdit.ForeColor = System.Drawing.Color.White;
			this.LowPassEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.LowPassEdit.Location = new System.Drawing.Point(182, 75);
			this.LowPassEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.LowPassEdit.Name = "LowPassEdit";
			this.LowPassEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.LowPassEdit.Range = new NationalInstruments.UI.Range(1D, 25D);
			this.LowPassEdit.Size = new System.Drawing.Size(97, 26);
			this.LowPassEdit.TabIndex = 23;
			this.LowPassEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.LowPassEdit.Value = 1D;
			this.LowPassEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.LowPassEdit_AfterChangeValue);
			// 
			// HighPassEdit
			// 
			this.HighPassEdit.BackColor = System.Drawing.Color.Black;
			this.HighPassEdit.CoercionInterval = 0.1D;
			this.HighPassEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.HighPassEdit.Enabled = false;
			this.HighPassEdit.ForeColor = System.Drawing.Color.White;
			this.HighPassEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.HighPassEdit.Location = new System.Drawing.Point(182, 34);
			this.HighPassEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.HighPassEdit.Name = "HighPassEdit";
			this.HighPassEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.HighPassEdit.Range = new NationalInstruments.UI.Range(0D, 20D);
			this.HighPassEdit.Size = new System.Drawing.Size(97, 26);
			this.HighPassEdit.TabIndex = 22;
			this.HighPassEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.HighPassEdit.Value = 1D;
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
			this.groupBox4.Location = new System.Drawing.Point(331, 6);
			this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox4.Size = new System.Drawing.Size(204, 150);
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
			this.CoeficientsGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.CoeficientsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("CoeficientsGrid.Images"))));
			this.CoeficientsGrid.Location = new System.Drawing.Point(8, 25);
			this.CoeficientsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.CoeficientsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.CoeficientsGrid.Name = "CoeficientsGrid";
			this.CoeficientsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.CoeficientsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.CoeficientsGrid.PreviewInfo.ZoomFactor = 75;
			this.CoeficientsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("CoeficientsGrid.PrintInfo.PageSettings")));
			this.CoeficientsGrid.RecordSelectors = false;
			this.CoeficientsGrid.RowHeight = 15;
			this.CoeficientsGrid.Size = new System.Drawing.Size(189, 118);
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
			this.groupBox3.Size = new System.Drawing.Size(320, 150);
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
			this.FilterTypeComboBox.Location = new System.Drawing.Point(168, 23);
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
			this.OrderNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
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
			this.PassBandRippleEdit.CoercionInterval = 0.1D;
			this.PassBandRippleEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.PassBandRippleEdit.Enabled = false;
			this.PassBandRippleEdit.ForeColor = System.Drawing.Color.White;
			this.PassBandRippleEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
			this.PassBandRippleEdit.Location = new System.Drawing.Point(149, 68);
			this.PassBandRippleEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.PassBandRippleEdit.Name = "PassBandRippleEdit";
			this.PassBandRippleEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.PassBandRippleEdit.Range = new NationalInstruments.UI.Range(0D, 20D);
			this.PassBandRippleEdit.Size = new System.Drawing.Size(97, 26);
			this.PassBandRippleEdit.TabIndex = 23;
			this.PassBandRippleEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PassBandRippleEdit.Value = 1D;
			this.PassBandRippleEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PassBandRippleEdit_AfterChangeValue);
			// 
			// StopBandRejectionEdit
			// 
			this.StopBandRejectionEdit.BackColor = System.Drawing.Color.Black;
			this.StopBandRejectionEdit.CoercionInterval = 0.1D;
			this.StopBandRejectionEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.StopBandRejectionEdit.Enabled = false;
			this.StopBandRejectionEdit.ForeColor = System.Drawing.Color.White;
			this.StopBandRejectionEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 dB");
			this.StopBandRejectionEdit.Location = new System.Drawing.Point(149, 100);
			this.StopBandRejectionEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.StopBandRejectionEdit.Name = "StopBandRejectionEdit";
			this.StopBandRejectionEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.StopBandRejectionEdit.Range = new NationalInstruments.UI.Range(0D, 20D);
			this.StopBandRejectionEdit.Size = new System.Drawing.Size(97, 26);
			this.StopBandRejectionEdit.TabIndex = 25;
			this.StopBandRejectionEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.StopBandRejectionEdit.Value = 1D;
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
			this.label3.Location = new System.Drawing.Point(125, 27);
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
			// ivF1FPA128MIIRFilters
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.Controls.Add(this.SplitContainer);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ivF1FPA128MIIRFilters";
			this.Size = new System.Drawing.Size(539, 386);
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

		/// <summary>
		/// Panel1 holds the band selection, Narrow/Wide, configuration selector and enable switch;
		/// Panel2 holds the Advanced group and the coefficient grid.
		/// </summary>
		private System.Windows.Forms.SplitContainer SplitContainer;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox BandPassCheckButton;
		private System.Windows.Forms.CheckBox LowPassCheckButton;
		private System.Windows.Forms.CheckBox HighPassCheckButton;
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
		private System.Windows.Forms.NumericUpDown OrderNumericUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox3;
		private NationalInstruments.UI.WindowsForms.Switch FilterEnableSwitch;
		private System.Windows.Forms.GroupBox groupBox4;
		/// <summary>
		/// Read-only grid whose eleven unbound rows get an index in column 0 and a scaled
		/// coefficient in column 1 from RefreshFilters.
		/// </summary>
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid CoeficientsGrid;

		#endregion

	}
}
