/*
 * Shows the receive gates of an FPR8A module's physical channel in an unbound grid and sends cell
 * edits back to the hardware. FillGates reads the active focal law and the module's gates and
 * converts each gate's sample positions and threshold into the channel's sound-path and amplitude
 * units, writing one row per gate. After a cell edit, the edit handler takes the grid's current
 * row as the gate index and issues the matching command-server call or reprograms the gate. The
 * row-style handler colours each row with its gate's colour, so rows must stay in the order of
 * settingRX.Gates, and ElectronicSystem must be set before the grid paints rows.
 */
using System;
using mutKernel;
using MutGUIKernel;
using ivF1.CommandServer;
using ivF1Commands.Entities;

namespace ivF1
{
	[System.ComponentModel.ToolboxItem(false)]
	public class ivF1FPR8AGates : ivCustomizableFormatUserControl
	{
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid GatesGrid;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each value is cast to int and used as a grid column index, so the order must match the
		/// column layout loaded from the grid's PropBag.
		/// </summary>
		private enum FPR8AGatesColumns
		{
			NUMBER,
			ENABLE,
			ECHOES,
			MSE,
			START,
			WIDTH,
			POLARITY,
			THRESHOLD,
			DETECTION_MODE,
		}

		private ivF1 m_electronic_system;
		public ivF1 ElectronicSystem
		{
			get
			{
				return m_electronic_system;
			}
			set
			{
				m_electronic_system = value;
			}
		}

		public ivF1FPR8AGates()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Clearing the data source leaves the grid unbound; rows exist only through the
			// AddRows calls in FillGates.
			GatesGrid.DataSource = null;
			GatesGrid.DataMember = null;
			GatesGrid.SetDataBinding();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPR8AGates));
			this.GatesGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			((System.ComponentModel.ISupportInitialize)(this.GatesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// GatesGrid
			// 
			this.GatesGrid.AllowColMove = false;
			this.GatesGrid.AllowColSelect = false;
			this.GatesGrid.AllowFilter = false;
			this.GatesGrid.AllowSort = false;
			this.GatesGrid.AlternatingRows = true;
			this.GatesGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.GatesGrid.Caption = "Gates";
			this.GatesGrid.CaptionHeight = 17;
			this.GatesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GatesGrid.EmptyRows = true;
			this.GatesGrid.Enabled = false;
			this.GatesGrid.ExtendRightColumn = true;
			this.GatesGrid.FetchRowStyles = true;
			this.GatesGrid.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.GatesGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.GatesGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("GatesGrid.Images"))));
			this.GatesGrid.Location = new System.Drawing.Point(0, 0);
			this.GatesGrid.Name = "GatesGrid";
			this.GatesGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.GatesGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.GatesGrid.PreviewInfo.ZoomFactor = 75;
			this.GatesGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GatesGrid.PrintInfo.PageSettings")));
			this.GatesGrid.RowHeight = 15;
			this.GatesGrid.Size = new System.Drawing.Size(628, 249);
			this.GatesGrid.TabIndex = 1;
			this.GatesGrid.Text = "c1TrueDBGrid2";
			this.GatesGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGatesGridAfterColEdit);
			this.GatesGrid.FetchRowStyle += new C1.Win.C1TrueDBGrid.FetchRowStyleEventHandler(this.GatesGrid_FetchRowStyle);
			this.GatesGrid.PropBag = resources.GetString("GatesGrid.PropBag");
			// 
			// ivF1FPR8AGates
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.DimGray;
			this.Controls.Add(this.GatesGrid);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Name = "ivF1FPR8AGates";
			this.Size = new System.Drawing.Size(628, 249);
			((System.ComponentModel.ISupportInitialize)(this.GatesGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns without touching the grid when the focal law has no ChannelAT or the receive
		/// module is not an FPR8A.
		/// </summary>
		public void FillGates(ivF1PhysicalChannel channel)
		{
			ivF1FocalLaw fl = channel.ActiveFocalLaw;
			if (fl.ChannelAT == null)
			{
				return;
			}
			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
			{
				return;
			}
			ivSettingFPR8A settingRX = (ivSettingFPR8A)channel.SettingRX;

			// Rows are rebuilt on every fill so that row index n always maps to
			// settingRX.Gates[n], which the edit and style handlers rely on.
			GatesGrid.Rows.Clear();
			// This only ever enables the grid, and only in calibration mode; disabling it is left
			// to EnableUI.
			if (m_electronic_system.AcquisitionManager.CalibrationMode && !GatesGrid.Enabled)
			{
				GatesGrid.Enabled = true;
			}

			mutUnit unit_st = channel.SoundPathUnit;
			mutUnit unit_a = channel.AmplitudeUnit;
			// Limits default to 0 and 100 and are passed by ref, so GetAmplitudeLimits can replace
			// them for the amplitude unit.
			double min_a = 0;
			double max_a = 100;
			fl.ChannelAT.GetAmplitudeLimits(ref min_a, ref max_a, unit_a);

			GatesGrid.Caption = channel.Name + " - Gates";

			// For time units a sampling-frequency suffix is added to every sound-path label, e.g.
			// " (100.0 MHz)".
			string label_formula_speed = "";
			if (unit_st.SubType == mutUnit.SubTypeUnit.TIME)
			{
				label_formula_speed = string.Format(" ({0:F1} MHz)", ((mutChannel)fl.ChannelAT).SamplingFrequency);
			}
			int row;
			double temp = 0;
			foreach (ivF1Gate gate in settingRX.Gates)
			{
				row = GatesGrid.AddRows(1);
				// The displayed gate number is 1-based: row 0 shows 1.
				GatesGrid[row, (int)FPR8AGatesColumns.NUMBER] = row + 1;

				GatesGrid[row, (int)FPR8AGatesColumns.ENABLE] = gate.Enable;

				GatesGrid[row, (int)FPR8AGatesColumns.ECHOES] = gate.NumberOfEchoes;

				if (fl.ChannelAT != null)
				{
					// When the interface gate is off, the post-trigger is added to both gate edges
					// as PostTrigger * 2 / FrequencyPreescaler samples; PostTrigger 10 with
					// prescaler 4 adds 5 samples.
					double pre_trigger = settingRX.InterfaceGate.Enable ? 0 : settingRX.PostTrigger;
					double start = ((mutChannel)fl.ChannelAT).SampleToSoundPath(gate.Start + pre_trigger * (2.0 / settingRX.FrequencyPreescaler));
					double end = ((mutChannel)fl.ChannelAT).SampleToSoundPath(gate.End + pre_trigger * (2.0 / settingRX.FrequencyPreescaler));
					double width = end - start;

					// MSE is scaled by the sound-path resolution instead of going through
					// SampleToSoundPath, so it is taken as a length, not a position.
					double mse = ((mutChannel)fl.ChannelAT).SoundPathResolution * gate.MSE;

					GatesGrid[row, (int)FPR8AGatesColumns.MSE] = ivCultureHelper.DoubleToString("{0:F2} {1}", ((mutChannel)fl.ChannelAT).ConvertSoundPathToUnit(mse, unit_st), unit_st.Label + label_formula_speed);
					GatesGrid[row, (int)FPR8AGatesColumns.START] = ivCultureHelper.DoubleToString("{0:F1} {1}", ((mutChannel)fl.ChannelAT).ConvertSoundPathToUnit(start, unit_st), unit_st.Label + label_formula_speed);
					GatesGrid[row, (int)FPR8AGatesColumns.WIDTH] = ivCultureHelper.DoubleToString("{0:F1} {1}", ((mutChannel)fl.ChannelAT).ConvertSoundPathToUnit(width, unit_st), unit_st.Label + label_formula_speed);
				}
				else
				{
					GatesGrid[row, (int)FPR8AGatesColumns.MSE] = unit_st.FromBaseToString(gate.MSE, true);
					GatesGrid[row, (int)FPR8AGatesColumns.START] = unit_st.FromBaseToString(gate.Start, true);
					GatesGrid[row, (int)FPR8AGatesColumns.WIDTH] = unit_st.FromBaseToString((int)(gate.End - gate.Start), true);
				}

				GatesGrid[row, (int)FPR8AGatesColumns.POLARITY] = (int)gate.Polarity;

				temp = gate.Threshold;

				// The stored threshold is on a 0–100 scale and is shown in the channel's amplitude
				// unit; for a SHINGLE unit, or any unit the branches do not match, the raw value
				// is shown.
				switch (settingRX.SignalMode)
				{
					case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
					case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
					case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
						if (unit_a.SubType != mutUnit.SubTypeUnit.SHINGLE)
						{
							// Rectified modes map the threshold linearly onto the limits: min 0,
							// max 80, threshold 50 gives step 0.8 and 40.
							double step_a = (max_a - min_a) / 100;
							temp = min_a + (gate.Threshold * step_a);
						}
						break;
					default:
						if (unit_a.SubType != mutUnit.SubTypeUnit.SHINGLE)
						{
							if (unit_a.SubType == mutUnit.SubTypeUnit.PERCENT)
							{
								// Non-rectified modes use a dB scale: threshold 50 with max_a 100
								// gives 100 + 20·log10(0.5) ≈ 93.98, and the voltage branch gives
								// about -6.0.
								double percent = max_a + 20 * Math.Log10(gate.Threshold / 100d);
								temp = percent;
							}
							else if (unit_a.SubType == mutUnit.SubTypeUnit.VOLTAGE)
							{
								double voltage = 20 * Math.Log10(gate.Threshold / 100d);
								temp = voltage;
							}
						}
						break;
				}

				GatesGrid[row, (int)FPR8AGatesColumns.THRESHOLD] = ivCultureHelper.DoubleToString("{0:F1} {1}", temp, unit_a.Label);
				GatesGrid[row, (int)FPR8AGatesColumns.DETECTION_MODE] = (int)gate.TOFMode;
			}
			// Polarity is editable only in the rectified-negative signal mode; in every other mode
			// the column is locked.
			if (settingRX.SignalMode == WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE)
			{
				GatesGrid.Splits[0].DisplayColumns[(int)FPR8AGatesColumns.POLARITY].Locked = false;
			}
			else
			{
				GatesGrid.Splits[0].DisplayColumns[(int)FPR8AGatesColumns.POLARITY].Locked = true;
			}
		}

        /// <summary>
        /// Applies an edited cell to the gate of the grid's current row on the active physical
        /// channel; it does nothing until ElectronicSystem is set.
        /// </summary>
        private void OnGatesGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
			if (m_electronic_system == null)
			{
				return;
			}
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
			{
				return;
			}
			ivF1FocalLaw fl = channel.ActiveFocalLaw;
			if (fl.ChannelAT == null)
			{
				return;
			}
			ivSettingFPR8A settingRX = (ivSettingFPR8A)channel.SettingRX;
            mutUnit unit_st = channel.SoundPathUnit;
			mutUnit unit_a = channel.AmplitudeUnit;
			
			// The grid's current row is used directly as the gate index, relying on the row order
			// built by FillGates.
			ivF1Gate gate = settingRX.Gates[GatesGrid.Row];
			if (gate == null)
			{
				return;
			}
            double new_value = 0;
            string str_value;
            switch (e.ColIndex)
            {
				// The NUMBER column and any other column not listed below leave the hardware
				// unchanged.
				default:
					return;
                case (int)FPR8AGatesColumns.ENABLE:
					// ENABLE and ECHOES cells hold typed values, so they are unboxed and sent
					// without parsing.
					m_electronic_system.CommandServer.CommandProcessor.SetEnableHWGate((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)channel.ActiveShot, GatesGrid.Row, (bool)GatesGrid[GatesGrid.Row, e.ColIndex]);
                    return;

                case (int)FPR8AGatesColumns.ECHOES:
					m_electronic_system.CommandServer.CommandProcessor.SetHWGateEchoes((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)channel.ActiveShot, GatesGrid.Row, (int)GatesGrid[GatesGrid.Row, e.ColIndex]);
                    return;

                case (int)FPR8AGatesColumns.MSE:
                    str_value = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					// Text cells read back as "value unit", so only the text before the first
					// space is parsed: "12.5 mm (100.0 MHz)" becomes "12.5". If parsing fails, no
					// command is sent.
					str_value = str_value.Split(' ')[0];
					if (ivCultureHelper.TryParseDouble(str_value, out new_value))
					{
						m_electronic_system.CommandServer.CommandProcessor.SetHWGateMse((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)channel.ActiveShot, GatesGrid.Row, new_value);
					}
                    break;

                case (int)FPR8AGatesColumns.START:
                    str_value = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					str_value = str_value.Split(' ')[0];
					if (ivCultureHelper.TryParseDouble(str_value, out new_value))
					{
						double delay = new_value;
						
						m_electronic_system.CommandServer.CommandProcessor.SetHWGateDelay((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)channel.ActiveShot, GatesGrid.Row, delay);
                    }
                    break;

                case (int)FPR8AGatesColumns.WIDTH:
                    str_value = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					str_value = str_value.Split(' ')[0];
					if (ivCultureHelper.TryParseDouble(str_value, out new_value))
					{
						double width = new_value;
						m_electronic_system.CommandServer.CommandProcessor.SetHWGateWidth((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)channel.ActiveShot, GatesGrid.Row, width);
                    }
                    break;

                case (int)FPR8AGatesColumns.POLARITY:
					// Polarity and detection mode are written into the gate object, then the whole
					// gate is reprogrammed instead of sending a single-field command; the cell
					// must hold a boxed uint for this cast.
					gate.Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)((uint)GatesGrid[GatesGrid.Row, e.ColIndex]);
					m_electronic_system.ProgramSettingFPR8AGate(channel, gate, GatesGrid.Row);
					break;

				case (int)FPR8AGatesColumns.THRESHOLD:
                    str_value = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					str_value = str_value.Split(' ')[0];
					if (ivCultureHelper.TryParseDouble(str_value, out new_value))
					{
						double level = new_value;
						m_electronic_system.CommandServer.CommandProcessor.SetHWGateThreshold((ivF1RequestObjectChannel)m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)channel.ActiveShot, GatesGrid.Row, level);
					}
                    break;

				case (int)FPR8AGatesColumns.DETECTION_MODE:
					gate.TOFMode = (WivF1.WF1_FPR8_TOF_MODE)((uint)GatesGrid[GatesGrid.Row, e.ColIndex]);
					m_electronic_system.ProgramSettingFPR8AGate(channel, gate, GatesGrid.Row);
					break;
			}
        }

		/// <summary>
		/// Enables or disables the whole grid for editing.
		/// </summary>
		public void EnableUI(bool enable)
		{
			GatesGrid.Enabled = enable;
		}

		private void GatesGrid_FetchRowStyle(object sender, C1.Win.C1TrueDBGrid.FetchRowStyleEventArgs e)
		{
			// Skips styling when the active channel index is past the end of the channel list.
			if (m_electronic_system.PhysicalChannels.Count <= m_electronic_system.ActivePhysicalChannel)
			{
				return;
			}
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
			{
				return;
			}
			ivSettingFPR8A settingRX = (ivSettingFPR8A)channel.SettingRX;
			// e.Row is used as the gate index, so each row takes the colour of the gate at the
			// same position.
			ivF1Gate gate = settingRX.Gates[e.Row];
			if (gate == null)
			{
				return;
			}
			e.CellStyle.BackColor = gate.Color;
		}
	}
}
