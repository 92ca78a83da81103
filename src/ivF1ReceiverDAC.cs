using System;
using System.ComponentModel;
using System.Windows.Forms;

using mutKernel;
using MutGUIKernel;

using ivF1Commands.Entities;
using ivF1.CommandServer;

using WivF1;

namespace ivF1
{
	/// <summary>
	/// T.C.G. (DAC) curve of the active receiver channel of one module type: enable, mode,
	/// reference level and points; each edit goes to the command processor, which reprograms the
	/// setting. One subclass a module; it gives the module's curve, A-scan start and, if it
	/// differs, the channel used for depth.
	/// </summary>
	[ToolboxItem(false)]
	public abstract partial class ivF1ReceiverDAC : ivCustomizableFormatUserControl
	{
		private readonly WF1_MODULE_TYPE m_module_type;

		// constructor

		protected ivF1ReceiverDAC(WF1_MODULE_TYPE module_type)
		{
			m_module_type = module_type;
			InitializeComponent();
			
			this.DACGrid.DataSource = null;
			this.DACGrid.DataMember = null;
			this.DACGrid.SetDataBinding();
		}
		// attributes
		
		// -- Electronic System -------------
		ivF1 m_electronic_system;
		public ivF1 ElectronicSystem
		{
			set
			{
				m_electronic_system = value;
			}
			
			get
			{
				return (m_electronic_system);
			}
		}
		

		// The T.C.G. curve of a receiver setting of this panel's module type.
		protected abstract ivF1DAC DACOf(ivSetting setting);

		// The A-scan acquisition whose start the point depths count from, for a physical channel of
		// this panel's module type.
		protected abstract ivF1ACQAscan AcqASCANOf(ivF1PhysicalChannel channel);

		// The channel whose sampling converts the point times to depths, or null to leave the
		// controls untouched. By default both the FW and AT channels must exist and FW is used.
		protected virtual ivF1Channel DepthChannelOf(ivF1FocalLaw law)
		{
			if ((law.ChannelFW == null) || (law.ChannelAT == null))
				return null;
			return law.ChannelFW;
		}

		public void RefreshDAC(ivF1PhysicalChannel channel)
		{
			// Only this module's receiver settings are shown; other modules leave the controls untouched.
			if (channel.SettingRX.ModuleType != m_module_type)
				return;
			ivF1Channel chan = DepthChannelOf(channel.ActiveFocalLaw);
			if (chan == null)
				return;
			
			ivF1DAC dac = DACOf(channel.SettingRX);
			
			// In calibration mode the switch and grid are turned on here, whatever EnableUI last
			// set.
			if(m_electronic_system.AcquisitionManager.CalibrationMode)
			{
				if (!this.EnableDACSwitch.Enabled)
					this.EnableDACSwitch.Enabled = true;
				if (!this.DACGrid.Enabled)
					this.DACGrid.Enabled = true;
			}

			this.EnableDACSwitch.Value = dac.Enable;
			// The mode index must follow the combo order: 0 is Gain, 1 is Attenuation.
			this.TypeComboBox.SelectedIndex = (int)dac.Mode;
			this.ReferenceTextBox.Visible = this.ReferenceLabel.Visible = (dac.Mode == ivF1DAC.MODE.DAC_ATTENUATION);
			if (dac.Mode == ivF1DAC.MODE.DAC_ATTENUATION)
				this.ReferenceTextBox.Value = dac.ReferenceLevel;

			this.DACGrid.Rows.Clear();
			
			mutUnit unit = channel.SoundPathUnit;

			// Point times are converted to samples by this factor before the start offset is taken
			// away, e.g. at 100 MHz sampling a point time of 10 gives 10 * 1.6 = 16 samples.
			double resolution = chan.SamplingFrequency / 62.5;
			for (uint i = 0; i < dac.PointsNumber; i++)
			{
				int index = this.DACGrid.AddRows(1);
				WDACFPR8_POINT dac_point = dac.GetPoint(i);
				
				double r = dac_point.Time * resolution;
				r = chan.SampleToSoundPath(r - AcqASCANOf(channel).Start, true);
				r = chan.ConvertSoundPathToUnit(r, unit);

				this.DACGrid[index, 0] = i + 1;
				// Gain is kept in tenths, so a stored 125 shows as "12.5".
				this.DACGrid[index, 1] = ivCultureHelper.DoubleToString(dac_point.Gain / 10.0, 1); 
				this.DACGrid[index, 2] = ivCultureHelper.DoubleToString("{0:F1} {1}", r, unit.Label);
			}		
		}
		
		private string m_old_text_gain_dac_grid;
		private string m_old_text_delay_dac_grid;

		private void OnDACGridBeforeColEdit(object sender, C1.Win.C1TrueDBGrid.BeforeColEditEventArgs e)
		{
			m_old_text_gain_dac_grid = this.DACGrid[this.DACGrid.Row, 1].ToString();
			m_old_text_delay_dac_grid = this.DACGrid[this.DACGrid.Row, 2].ToString();
		}
		
		private void OnDACGridBeforeInsert(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
		{
			// 16 points at most.
			if (this.DACGrid.RowCount >= 16)
				e.Cancel = true;
		}

		private bool IsActiveChannelOfModule()
		{
			if ((m_electronic_system == null) || (m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
				return false;
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			return channel.SettingRX.ModuleType == m_module_type;
		}
		
		private void OnDACGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
		{
			if (!IsActiveChannelOfModule())
				return;

			// Only the first word is parsed; the depth cell holds the value followed by its unit
			// label, as written by RefreshDAC.
			String text_gain = ((String)this.DACGrid[this.DACGrid.Row, 1]).Split(' ')[0];
			String text_delay = ((String)this.DACGrid[this.DACGrid.Row, 2]).Split(' ')[0];

			double gain;
			double delay = 0;
			bool ok = ivCultureHelper.TryParseDouble(text_gain, out gain);
			ok = ok && ivCultureHelper.TryParseDouble(text_delay, out delay);

			if (ok)
			{
				// The grid row index is the point index, as RefreshDAC wrote them in order.
				ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
				command_processor.SetTCGPointValue((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,this.DACGrid.Row,gain,delay);
			}
			else
			{
				this.DACGrid[this.DACGrid.Row, 1] = m_old_text_gain_dac_grid;
				this.DACGrid[this.DACGrid.Row, 2] = m_old_text_delay_dac_grid;
			}
		}

		private void OnTypeDACSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Any index above 0 is attenuation, the only mode that uses a reference level.
			this.ReferenceTextBox.Visible = (this.TypeComboBox.SelectedIndex > 0);
			this.ReferenceLabel.Visible = (this.TypeComboBox.SelectedIndex > 0);
			if (!IsActiveChannelOfModule())
				return;
			
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.SetTCGMode((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex, this.ReferenceTextBox.Value);
		}

		private void OnReferenceAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			// Changes made in code, such as those from RefreshDAC, are not sent back.
			if (e.Action == NationalInstruments.UI.Action.Programmatic || !IsActiveChannelOfModule())
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.SetTCGMode((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex, this.ReferenceTextBox.Value);
		}

		private void OnButtonAdd(object sender, EventArgs e)
		{
			if (this.DACGrid.RowCount >= 16 || !IsActiveChannelOfModule())	// 16 = 16 points
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.AddTCGPoint((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel);
		}

		private void OnButtonRemove(object sender, EventArgs e)
		{
			// Removal needs a selected row that exists in the grid and a valid active channel.
			if ((this.DACGrid.Row < 0) || (this.DACGrid.Row >= this.DACGrid.Rows.Count) || !IsActiveChannelOfModule())
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.RemoveTCGPoint((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.DACGrid.Row);
		}

		/// <summary>
		/// Turns all editing controls on or off together; RefreshDAC may still enable the switch
		/// and grid again in calibration mode.
		/// </summary>
		public void EnableUI(bool enable)
		{
			this.EnableDACSwitch.Enabled = enable;
			this.TypeComboBox.Enabled = enable;
			this.ReferenceTextBox.Enabled = enable;
			this.ButtonAdd.Enabled = enable;
			this.ButtonRemove.Enabled = enable;
			this.DACGrid.Enabled = enable;
		}

		private void OnEnableDAC(object sender, NationalInstruments.UI.ActionEventArgs e)
		{						
			// Changes made in code are ignored so that only a user toggle sends a command.
			if (e.Action == NationalInstruments.UI.Action.Programmatic || !IsActiveChannelOfModule())
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.SetEnableTCG((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.EnableDACSwitch.Value);
		}
	}
}
