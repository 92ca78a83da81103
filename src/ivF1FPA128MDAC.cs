using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using mutKernel;
using ivF1Commands.Entities;
using ivF1.CommandServer;

using WivF1;

namespace ivF1
{
	/// <summary>
	/// T.C.G. (DAC) panel of the FPA128M: mode, reference level, enable and the point list of the
	/// active channel's RX setting. Edits are sent as commands.
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPA128MDAC : MutGUIKernel.ivCustomizableFormatUserControl
	{
		private NationalInstruments.UI.WindowsForms.Switch EnableDACSwitch;
		private ComboBox TypeComboBox;
		private NationalInstruments.UI.WindowsForms.NumericEdit ReferenceTextBox;
		private Label ReferenceLabel;
		private Button ButtonAdd;
		private Button ButtonRemove;
		private DataGridView DACGrid;

		public ivF1FPA128MDAC()
		{
			InitializeComponent();
		}

		// -- Electronic System -------------
		ivF1 m_electronic_system;
		public ivF1 ElectronicSystem
		{
			set { m_electronic_system = value; }
			get { return m_electronic_system; }
		}

		private bool IsActiveChannelFPA128M()
		{
			if ((m_electronic_system == null) || (m_electronic_system.ActivePhysicalChannel < 0) || (m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count))
				return false;
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			return channel.SettingRX.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M;
		}

		public void RefreshDAC(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
				return;
			ivF1FocalLaw law = channel.ActiveFocalLaw;
			if (law == null)
				return;
			ivF1Channel chan = law.ChannelFW;
			if (chan == null)
				chan = law.ChannelAT;
			if (chan == null)
				return;

			ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;

			// In calibration mode the switch and grid are turned on here, whatever EnableUI last
			// set.
			if (m_electronic_system.AcquisitionManager.CalibrationMode)
			{
				this.EnableDACSwitch.Enabled = true;
				this.DACGrid.Enabled = true;
			}

			this.EnableDACSwitch.Value = setting.DAC.Enable;
			// The mode index follows the combo order: 0 is Gain, 1 is Attenuation.
			this.TypeComboBox.SelectedIndex = (int)setting.DAC.Mode;
			bool attenuation = setting.DAC.Mode == ivF1DAC.MODE.DAC_ATTENUATION;
			if (attenuation)
				this.ReferenceTextBox.Value = setting.DAC.ReferenceLevel;
			this.ReferenceTextBox.Visible = attenuation;
			this.ReferenceLabel.Visible = attenuation;

			this.DACGrid.Rows.Clear();

			mutUnit unit = channel.SoundPathUnit;
			// Point times are in DAC ticks of 62.5 per sampling frequency; the focal law's A-scan
			// start is taken away so the depth counts from the first displayed sample, as the
			// TCG point commands do.
			double resolution = chan.SamplingFrequency / 62.5;
			for (uint i = 0; i < setting.DAC.PointsNumber; i++)
			{
				WDACFPR8_POINT dac_point = setting.DAC.GetPoint(i);
				double r = chan.SampleToSoundPath(dac_point.Time * resolution - law.FocalLaw.AcqASCAN.Start, true);
				r = chan.ConvertSoundPathToUnit(r, unit);
				this.DACGrid.Rows.Add(i + 1, ivCultureHelper.DoubleToString(dac_point.Gain / 10.0, 1), ivCultureHelper.DoubleToString("{0:F1} {1}", r, unit.Label));
			}
		}

		private string m_old_text_gain_dac_grid;
		private string m_old_text_delay_dac_grid;

		private void OnDACGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			m_old_text_gain_dac_grid = Convert.ToString(this.DACGrid[1, e.RowIndex].Value);
			m_old_text_delay_dac_grid = Convert.ToString(this.DACGrid[2, e.RowIndex].Value);
		}

		private void OnDACGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (!IsActiveChannelFPA128M())
				return;

			// Only the first word is parsed; the depth cell holds the value followed by its unit
			// label, as written by RefreshDAC.
			double gain;
			double delay = 0;
			bool ok = ivCultureHelper.TryParseDouble(Convert.ToString(this.DACGrid[1, e.RowIndex].Value).Split(' ')[0], out gain);
			ok = ok && ivCultureHelper.TryParseDouble(Convert.ToString(this.DACGrid[2, e.RowIndex].Value).Split(' ')[0], out delay);

			if (ok)
			{
				ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
				command_processor.SetTCGPointValue((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, e.RowIndex, gain, delay);
			}
			else
			{
				this.DACGrid[1, e.RowIndex].Value = m_old_text_gain_dac_grid;
				this.DACGrid[2, e.RowIndex].Value = m_old_text_delay_dac_grid;
			}
		}

		private void OnTypeDACSelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ReferenceTextBox.Visible = (this.TypeComboBox.SelectedIndex > 0);
			this.ReferenceLabel.Visible = (this.TypeComboBox.SelectedIndex > 0);
			if (!IsActiveChannelFPA128M())
				return;

			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.SetTCGMode((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex, this.ReferenceTextBox.Value);
		}

		private void OnReferenceAfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
		{
			// Changes made in code, such as those from RefreshDAC, are not sent back.
			if (e.Action == NationalInstruments.UI.Action.ValuePropertyChanged || !IsActiveChannelFPA128M())
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.SetTCGMode((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.TypeComboBox.SelectedIndex, this.ReferenceTextBox.Value);
		}

		private void OnButtonAdd(object sender, EventArgs e)
		{
			if (this.DACGrid.RowCount >= 16 || !IsActiveChannelFPA128M())
				return;	// 16 = 16 points
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.AddTCGPoint((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel);
		}

		private void OnButtonRemove(object sender, EventArgs e)
		{
			if (this.DACGrid.CurrentCell == null || !IsActiveChannelFPA128M())
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.RemoveTCGPoint((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.DACGrid.CurrentCell.RowIndex);
		}

		private void OnEnableDAC(object sender, NationalInstruments.UI.ActionEventArgs e)
		{
			if (e.Action == NationalInstruments.UI.Action.ValuePropertyChanged || !IsActiveChannelFPA128M())
				return;
			ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
			command_processor.SetEnableTCG((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, this.EnableDACSwitch.Value);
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

		private void InitializeComponent()
		{
			Color back = Color.FromArgb(64, 64, 64);
			Panel panel = new Panel { Dock = DockStyle.Left, Width = 215, BackColor = back, ForeColor = Color.White };
			this.TypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(105, 10), Size = new Size(100, 24) };
			this.TypeComboBox.Items.AddRange(new object[] { "Gain", "Attenuation" });
			this.TypeComboBox.SelectionChangeCommitted += OnTypeDACSelectionChangeCommitted;
			this.ReferenceLabel = new Label { Text = "Reference level", Location = new Point(5, 40), Size = new Size(100, 20), Visible = false };
			this.ReferenceTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit { Location = new Point(105, 40), Size = new Size(100, 24), Visible = false };
			this.ReferenceTextBox.Range = new NationalInstruments.UI.Range(-100, 100);
			this.ReferenceTextBox.AfterChangeValue += OnReferenceAfterChangeValue;
			this.ButtonAdd = new Button { Text = "Add", Image = global::ivF1.Properties.Resources.NewDocumentHS, TextImageRelation = TextImageRelation.ImageBeforeText, ForeColor = Color.Black, Location = new Point(10, 75), Size = new Size(90, 32) };
			this.ButtonAdd.Click += OnButtonAdd;
			this.ButtonRemove = new Button { Text = "Remove", Image = global::ivF1.Properties.Resources.DeleteHS, TextImageRelation = TextImageRelation.ImageBeforeText, ForeColor = Color.Black, Location = new Point(110, 75), Size = new Size(90, 32) };
			this.ButtonRemove.Click += OnButtonRemove;
			this.EnableDACSwitch = new NationalInstruments.UI.WindowsForms.Switch { Location = new Point(10, 115), Size = new Size(83, 56), Enabled = false };
			this.EnableDACSwitch.StateChanged += OnEnableDAC;
			panel.Controls.AddRange(new Control[] { new Label { Text = "Mode", Location = new Point(5, 10), Size = new Size(100, 20) }, this.TypeComboBox, this.ReferenceLabel, this.ReferenceTextBox,
				this.ButtonAdd, this.ButtonRemove, this.EnableDACSwitch, new Label { Text = "Enable", Location = new Point(100, 135), Size = new Size(73, 23) } });

			this.DACGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, Enabled = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = back };
			this.DACGrid.Columns.Add("Point", "Point");
			this.DACGrid.Columns.Add("Gain", "Gain (dB)");
			this.DACGrid.Columns.Add("Depth", "Depth");
			this.DACGrid.Columns[0].ReadOnly = true;
			this.DACGrid.CellBeginEdit += OnDACGridCellBeginEdit;
			this.DACGrid.CellEndEdit += OnDACGridCellEndEdit;

			this.BackColor = back;
			this.Controls.Add(this.DACGrid);
			this.Controls.Add(panel);
			this.Name = "ivF1FPA128MDAC";
			this.Size = new Size(740, 225);
		}
	}
}
