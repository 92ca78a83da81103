/*
 * Shows and edits the time-corrected gain points of the active physical channel when its receive
 * module is FTT2. RefreshDAC reads the channel's setting and rebuilds the switch, mode box,
 * reference field and grid from it. Most handlers do not change that setting directly; they send
 * each user action (add, remove, point value, mode, enable) through the command processor of
 * ElectronicSystem, addressed by the active physical channel index. ElectronicSystem must be
 * assigned before the user can interact, since the handlers read it directly. A grid edit saves
 * the row's old text first so that a failed parse can restore it.
 */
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
	[ToolboxItem(false)]
	public partial class ivF1FTT2DAC : ivCustomizableFormatUserControl
	{
		// constructor

		public ivF1FTT2DAC()
		{
			InitializeComponent();
			
			// With no data source or member, the grid is unbound, so RefreshDAC fills it row by
			// row by index.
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
		

		public void RefreshDAC(ivF1PhysicalChannel channel)
		{
			// Only FTT2 settings can be cast to ivSettingFTT2 below; for other module types the
			// control is left as it is.
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
				return;
			ivF1FocalLaw law = channel.ActiveFocalLaw;
			// At least one channel of the active law must exist before the curve can be drawn; FW is
			// preferred below for the time-to-depth conversion.
			if ((law.ChannelFW == null) && (law.ChannelAT == null))
				return;
			
			ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
			
			// Controls are only switched on here in calibration mode; otherwise they keep their
			// designer-disabled state or whatever EnableUI last set.
			if(m_electronic_system.AcquisitionManager.CalibrationMode)
			{
				if (!this.EnableDACSwitch.Enabled)
					this.EnableDACSwitch.Enabled = true;
				if (!this.DACGrid.Enabled)
					this.DACGrid.Enabled = true;
			}

			// A programmatic Value change reports Action.ValuePropertyChanged, which OnEnableDAC
			// ignores, so a refresh does not send a command back.
			this.EnableDACSwitch.Value = setting.DAC.Enable;
			// The mode's numeric value is used as the item index, so the order Gain, Attenuation
			// in TypeComboBox must match the enum.
			this.TypeComboBox.SelectedIndex = (int)setting.DAC.Mode;
			if (setting.DAC.Mode == ivF1DAC.MODE.DAC_ATTENUATION)
			{
				this.ReferenceTextBox.Text = setting.DAC.ReferenceLevel.ToString();
				if (!this.ReferenceTextBox.Visible)
					this.ReferenceTextBox.Visible = true;
			}
			else
			{
				if (this.ReferenceTextBox.Visible)
					this.ReferenceTextBox.Visible = false;
			}

			// vide grille
			this.DACGrid.Rows.Clear();
			
			// affichage dans la grille

			mutUnit unit = channel.SoundPathUnit;
			ivF1Channel chan = law.ChannelFW;
			if (chan == null)
				chan = law.ChannelAT;
			if (chan == null)
				return;

			// Factor from a point's Time to a sample index; with a SamplingFrequency of 100 it is
			// 1.6, so Time 10 maps to sample 16.
			double resolution = chan.SamplingFrequency / 62.5;
			for (uint i = 0; i < setting.DAC.PointsNumber; i++)
			{
				int index = this.DACGrid.AddRows(1);	// ajout d'une ligne dans la grille				
				WDACFPR8_POINT dac_point = setting.DAC.GetPoint(i);
				
				double r = dac_point.Time * resolution;
				// The sample is made relative to the A-scan start before it is converted to sound
				// path and then to the channel's display unit.
				r = chan.SampleToSoundPath(r - setting.AcqASCAN.Start, true);
				r = chan.ConvertSoundPathToUnit(r, unit);

				// Column 0 is the 1-based point number. Column 1 is the gain, stored in tenths
				// (125 shows as 12.5). Column 2 is the position followed by the unit label.
				this.DACGrid[index, 0] = i + 1;
				this.DACGrid[index, 1] = ivCultureHelper.DoubleToString(dac_point.Gain / 10.0, 1); 
				this.DACGrid[index, 2] = ivCultureHelper.DoubleToString("{0:F1} {1}", r, unit.Label);

			}		
		}
		
		private void OnDACGridAddNew(object sender, EventArgs e)
		{
			if (this.DACGrid.RowCount > 16)
				return;	// 16 = 16 points
		

			// Bounds check on the active channel index before it is used to index
			// PhysicalChannels.
			if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
			{
				ivF1PhysicalChannel channel =(ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
				if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
					return;

				ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
				mutUnit unit = channel.SoundPathUnit;
				
				// A default point is passed by ref to the electronic system, which programs it on
				// the channel.
				WDACFPR8_POINT dac_point = new WDACFPR8_POINT();
				m_electronic_system.ProgramSettingFTT2NewDACPoint(channel, ref dac_point);
			}	
		}

		private string m_old_text_gain_dac_grid;
		private string m_old_text_delay_dac_grid;

		/// <summary>
		/// Keeps the current row's gain and delay text so OnDACGridAfterColEdit can put it back if
		/// the new text does not parse.
		/// </summary>
		private void OnDACGridBeforeColEdit(object sender, C1.Win.C1TrueDBGrid.BeforeColEditEventArgs e)
		{
			// enregistrement des valeurs texte
			m_old_text_gain_dac_grid = this.DACGrid[this.DACGrid.Row, 1].ToString();
			m_old_text_delay_dac_grid = this.DACGrid[this.DACGrid.Row, 2].ToString();
		}
		
		private void OnEnableDAC(object sender, EventArgs e)
		{
		}
		
		private void OnDACGridBeforeInsert(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
		{
			// Cancels the insert once the grid holds 16 rows.
			if (this.DACGrid.RowCount >= 16)
			{
				e.Cancel = true;
			}
		}

		
		private void OnDACGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
		{
			if (this.DACGrid.RowCount > 16)	// 16 = 16 points
				return;
		
			if (m_electronic_system == null)
				return;

			String text_gain;
			String text_delay;

			// enregistrement des valeurs texte
			text_gain = (String)this.DACGrid[this.DACGrid.Row, 1];
			// Cells may carry a unit after a space, so only the first token is parsed; for example
			// "12.5 mm" becomes "12.5".
			String[] elements = text_gain.Split(' ');
			text_gain = elements[0];
		
			text_delay = (String)this.DACGrid[this.DACGrid.Row, 2];
			elements = text_delay.Split(' ');
			text_delay = elements[0];


			double gain;
			bool ok = ivCultureHelper.TryParseDouble(text_gain, out gain);

			// Given a value because the && below can skip the call that would set it.
			double delay=0;	

			ok = ok && ivCultureHelper.TryParseDouble(text_delay, out delay);

			if (ok)
			{
				ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
				// The grid row index is used as the point index on the active channel.
				command_processor.SetTCGPointValue((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel,this.DACGrid.Row,gain,delay);
			}
			else
			{
				//rétablissement des valeurs texte
				this.DACGrid[this.DACGrid.Row, 1] = m_old_text_gain_dac_grid;
				// Both cells are restored even if only one failed to parse.
				this.DACGrid[this.DACGrid.Row, 2] = m_old_text_delay_dac_grid;
			}

		}

		private void OnTypeDACSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Any index above 0, which is Attenuation, shows the reference field and its label.
			this.ReferenceTextBox.Visible = (this.TypeComboBox.SelectedIndex > 0);
			this.ReferenceLabel.Visible = (this.TypeComboBox.SelectedIndex > 0);
			
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			// The mode and the current reference value are always sent together.
			command_processor.SetTCGMode((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex, this.ReferenceTextBox.Value);
		}

		private void OnReferenceAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			// Skips changes made in code, such as RefreshDAC setting Text, so only user edits send
			// a command.
			if (e.Action != NationalInstruments.UI.Action.ValuePropertyChanged)
			{
				ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
				command_processor.SetTCGMode((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex, this.ReferenceTextBox.Value);
			}
		}

		private void OnDACGridAfterDelete(object sender, EventArgs e)
		{
		}
		
		private void OnDACGridBeforeDelete(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
		{
		}
		
		
		private void OnButtonAdd(object sender, EventArgs e)
		{
			
			if (this.DACGrid.RowCount > 16)	// 16 = 16 points
				return;
		
			
			if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
			{
				ivF1PhysicalChannel channel =(ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
				if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
					return;
			
				ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
				// The new point is added through the command processor, and the grid changes only
				// when RefreshDAC runs again.
				command_processor.AddTCGPoint((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel);
			}
		}

		private void OnButtonRemove(object sender, EventArgs e)
		{
		
			// A row must be selected and within range; its index names the point to remove.
			if ((this.DACGrid.Row >=0) && this.DACGrid.Row < this.DACGrid.Rows.Count)
				if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
				{
					ivF1PhysicalChannel channel =(ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
					if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
						return;
				
					ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
					command_processor.RemoveTCGPoint((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.DACGrid.Row);
				}
			
		}

		/// <summary>
		/// Turns all editing controls on or off together; RefreshDAC may turn the switch and grid
		/// back on in calibration mode.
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
			// Ignores the event raised when RefreshDAC sets Value, so only user toggles send
			// SetEnableTCG.
			if (e.Action == NationalInstruments.UI.Action.ValuePropertyChanged)
				return;
			
			if ((m_electronic_system.ActivePhysicalChannel >= 0) && (m_electronic_system.ActivePhysicalChannel < m_electronic_system.PhysicalChannels.Count))
			{
				ivF1PhysicalChannel channel =(ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
				if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FTT2)
					return;
			
				ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
				command_processor.SetEnableTCG((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.EnableDACSwitch.Value);
			}
		}

	}

}
