/*
 * Shows the gates of the active focal law of an FPA128M receive channel in a grid and sends cell
 * edits back to the hardware. FillGates fills one row per gate, reading delay and width from the
 * command processor and converting them, the MSE and the threshold into the channel's sound-path
 * and amplitude units, then formatting them as text with unit labels. OnGatesGridAfterColEdit
 * reads the edited cell, strips the label and pushes the value through the command processor, or
 * for polarity and detection mode updates the gate and reprograms it. Grid row index and gate
 * index are the same number throughout. ElectronicSystem must be set before FillGates or row
 * styling run, since both dereference it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using mutKernel;
using MutGUIKernel;
using System.Drawing;
using WivF1;
using ivF1;
using ivF1.CommandServer;
using ivCommands;

namespace ivF1
{
	[ToolboxItem(false)]
	public class ivF1FPA128MGates : ivCustomizableFormatUserControl
	{
		private ivF1 m_electronic_system;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid GatesGrid;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each value is used directly as a grid column index, so the order must match the grid's
		/// column layout.
		/// </summary>
		private enum FPA128GatesColumns
		{
			NUMBER			= 0,
			ENABLE			= 1,
			ECHOES			= 2,
			MSE				= 3,
			START			= 4,
			WIDTH			= 5,
			POLARITY		= 6,
			THRESHOLD		= 7,
			DETECTION_MODE	= 8
		}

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

		public ivF1FPA128MGates()
		{
			InitializeComponent();
			// Detach any data source so that FillGates can add rows with AddRows and set cells one
			// by one.
			GatesGrid.DataSource = null;
			GatesGrid.DataMember = null;
			GatesGrid.SetDataBinding();
		}
	
		public void FillGates(ivF1PhysicalChannel channel)
		{
			// The cast to ivSettingFPA128M below relies on this module check.
			if(channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
				return;

			ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;

			// Rows are cleared before the focal-law checks, so an early return below leaves an
			// empty grid rather than stale gates.
			GatesGrid.Rows.Clear();
			// In calibration mode the grid is switched back on even if EnableUI(false) had
			// disabled it.
			if(m_electronic_system.AcquisitionManager.CalibrationMode && GatesGrid.Enabled == false)
				GatesGrid.Enabled = true;
			if(setting.FocalLawsRX.Count <= 0)
				return;

			ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;

			mutUnit unitSP = channel.SoundPathUnit;
			mutUnit unitAmp = channel.AmplitudeUnit;
			// Start values of the amplitude range that GetAmplitudeLimits receives by reference
			// and fills for unitAmp.
			double ampInMin = 0;
			double ampInMax = 100;
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivFPA128MFocalLaw focalLaw = activeFocalLaw.FocalLaw;
			ivF1Channel ch = activeFocalLaw.ChannelAT;

			if(ch == null)
				return;

			ch.GetAmplitudeLimits(ref ampInMin, ref ampInMax, unitAmp);
			GatesGrid.Caption = channel.Name + " - Gates";

			string sampleFreqText = "";
			// The sampling frequency is appended to the unit label only when the sound path is
			// shown in time, e.g. " (100.0 MHz)".
			if(unitSP.SubType == mutUnit.SubTypeUnit.Time)
			{
				sampleFreqText = String.Format(" ({0:F1} MHz)", ch.SamplingFrequency);
			}

			for(int i=0; i<focalLaw.Gates.Count; i++)
			{
				ivF1Gate gate = focalLaw.Gates[i];
				// The row number from AddRows doubles as the gate index for the hardware queries;
				// the NUMBER column shows it 1-based.
				int row = GatesGrid.AddRows(1);
				GatesGrid[row, (int)FPA128GatesColumns.NUMBER] = row + 1;
				GatesGrid[row, (int)FPA128GatesColumns.ENABLE] = gate.Enable;
				GatesGrid[row, (int)FPA128GatesColumns.ECHOES] = gate.NumberOfEchoes;
				// Delay and width come from the command processor for this row, not from the gate
				// object, and are converted to the display unit below.
				double dGateDelay_us = processor.GetHWGateDelay(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, row).Value;
				double dGateWidth_us = processor.GetHWGateWidth(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, row).Value;
				// The gate's MSE is scaled by the sound-path resolution before unit conversion.
				double mse = ch.SoundPathResolution * gate.MSE;
				GatesGrid[row, (int)FPA128GatesColumns.MSE] = ivCultureHelper.DoubleToString("{0:F2} {1}", ch.ConvertSoundPathToUnit(mse, unitSP), unitSP.Label + sampleFreqText);
				GatesGrid[row, (int)FPA128GatesColumns.START] = ivCultureHelper.DoubleToString("{0:F1} {1}", ch.ConvertSoundPathToUnit(dGateDelay_us, unitSP), unitSP.Label + sampleFreqText);
				GatesGrid[row, (int)FPA128GatesColumns.WIDTH] = ivCultureHelper.DoubleToString("{0:F1} {1}", ch.ConvertSoundPathToUnit(dGateWidth_us, unitSP), unitSP.Label+sampleFreqText);
				GatesGrid[row, (int)FPA128GatesColumns.POLARITY] = (int)gate.Polarity; 

				// The threshold is treated as a percentage of full scale. Rectified modes map it
				// linearly: range 0 to 80, threshold 50 gives 0 + 50 × 0.8 = 40. Other modes in dB
				// give ampInMax + 20·log10(50/100), so max 40 gives about 34.0; NNPercentage gives
				// 20·log10(0.5) ≈ -6.0. Any other non-percentage subtype shows the raw value.
				double dThr = gate.Threshold;								
				switch(setting.SignalMode)
				{
					case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
					case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
						if(unitAmp.SubType != mutUnit.SubTypeUnit.Percentage)
						{
							double factor = (ampInMax - ampInMin) / 100;
							dThr = ampInMin + gate.Threshold * factor;
						}
						break;						
					default:
						if(unitAmp.SubType != mutUnit.SubTypeUnit.Percentage)
						{
							if(unitAmp.SubType == mutUnit.SubTypeUnit.DB)
							{
								double dTGC_Ref = ampInMax + 20.0 * System.Math.Log10(gate.Threshold/100);
								dThr = dTGC_Ref;
							}
							else if(unitAmp.SubType == mutUnit.SubTypeUnit.NNPercentage)
							{
								double dTGC_Ref = 20.0 * System.Math.Log10(gate.Threshold/100);
								dThr = dTGC_Ref;
							}
						}
						break;
				}
				GatesGrid[row, (int)FPA128GatesColumns.THRESHOLD] = ivCultureHelper.DoubleToString("{0:F1} {1}", dThr, unitAmp.Label);
				GatesGrid[row, (int)FPA128GatesColumns.DETECTION_MODE] = (int)gate.TOFMode;
			}

			// Polarity can be edited only in rectified-negative signal mode; every other mode
			// locks the column.
			if(setting.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE)
			{
				GatesGrid.Splits[0].DisplayColumns[(int)(FPA128GatesColumns.POLARITY)].Locked = false;
			}
			else
			{
				GatesGrid.Splits[0].DisplayColumns[(int)(FPA128GatesColumns.POLARITY)].Locked = true;
			}
		}	

		private void OnGatesGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
		{
			if(m_electronic_system == null)
				return;

			// Uses the system's active physical channel, not a channel passed in, so it must be
			// the one FillGates last displayed.
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];			
			if(channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
				return;
			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
			ivFPA128MFocalLaw fpa128meFocalLaw = focalLaw.FocalLaw;
			ivF1Channel ch = focalLaw.ChannelAT;
			if(ch == null)
				return;

			ivSettingFPA128M setting = (ivSettingFPA128M)channel.SettingRX;
			mutUnit unitSP = channel.SoundPathUnit;
			// The current grid row selects the gate, matching the row-to-gate mapping set up in
			// FillGates.
			ivF1Gate gate = fpa128meFocalLaw.Gates[GatesGrid.Row];
			if(gate == null)
				return;

			double dValue = 0;

			ivF1CommandProcessor processor = m_electronic_system.CommandServer.CommandProcessor;
			// Enable and echoes cells are cast directly; text columns parse only the text before
			// the first space, dropping the unit label, and send nothing if parsing fails.
			switch(e.ColIndex)
			{
				case (int)FPA128GatesColumns.ENABLE:
					processor.SetEnableHWGate(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, (bool)GatesGrid[GatesGrid.Row, e.ColIndex]);
					break;
				
				case (int)FPA128GatesColumns.ECHOES:
					processor.SetHWGateEchoes(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, (int)GatesGrid[GatesGrid.Row, e.ColIndex]);
					break;

				case (int)FPA128GatesColumns.MSE:
				{
					string textValue = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					string[] tokens = textValue.Split(' ');
					textValue = tokens[0];
					if(ivCultureHelper.TryParseDouble(textValue, out dValue))
					{
						processor.SetHWGateMse(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, dValue);
					}
					break;
				}
				case (int)FPA128GatesColumns.START:
				{
					string textValue = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					string[] tokens = textValue.Split(' ');
					textValue = tokens[0];
					if(ivCultureHelper.TryParseDouble(textValue, out dValue))
					{
						// The typed start is converted back to base units before being sent to the
						// hardware.
						double dGateDelay_us = ch.ConvertSoundPathToBase(dValue, unitSP);
						processor.SetHWGateDelay(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, dGateDelay_us);
					}
					break;
				}
				case (int)FPA128GatesColumns.WIDTH:
				{
					string textValue = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					string[] tokens = textValue.Split(' ');
					textValue = tokens[0];
					if(ivCultureHelper.TryParseDouble(textValue, out dValue))
					{
						// The typed width is converted to base units by the sound-path unit
						// itself.
						double dGateWidth_us = unitSP.ConvertToBase(dValue);
						processor.SetHWGateWidth(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, dGateWidth_us);
					}
					break;
				}
				case (int)FPA128GatesColumns.POLARITY:
				{
					// The cell holds a boxed uint, so it is unboxed as uint before the enum cast;
					// the gate is updated and then reprogrammed as a whole.
					gate.Polarity = (WF1_FPR8_GATE_POLARITY_MODE)(int)(uint)GatesGrid[GatesGrid.Row, e.ColIndex];
					m_electronic_system.ProgramFocalLawFPA128MGate(channel, channel.ActiveShot, gate, GatesGrid.Row);
					break;
				}
				case (int)FPA128GatesColumns.THRESHOLD:
				{
					string textValue = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					string[] tokens = textValue.Split(' ');
					textValue = tokens[0];
					if(ivCultureHelper.TryParseDouble(textValue, out dValue))
					{
						processor.SetHWGateThreshold(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, dValue);
					}
					break;
				}
				case (int)FPA128GatesColumns.DETECTION_MODE:
				{
					// Same pattern as polarity: write the gate field, then reprogram the whole
					// gate.
					gate.TOFMode = (WF1_FPR8_TOF_MODE)(int)(uint)GatesGrid[GatesGrid.Row, e.ColIndex];
					m_electronic_system.ProgramFocalLawFPA128MGate(channel, channel.ActiveShot, gate, GatesGrid.Row);
					break;
				}
			}
		}

		public void EnableUI(bool enable)
		{
			// FillGates may turn the grid back on in calibration mode.
			GatesGrid.Enabled = enable;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPA128MGates));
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
			this.GatesGrid.BackColor = System.Drawing.Color.FromArgb(((byte)(64)), ((byte)(64)), ((byte)(64)));
			this.GatesGrid.Caption = "Gates";
		    this.GatesGrid.CaptionHeight = 17;
            this.GatesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.GatesGrid.Enabled = false;
            this.GatesGrid.FetchRowStyles = true;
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
			// ivF1FPA128MGates
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.DimGray;
			this.Controls.Add(this.GatesGrid);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Name = "ivF1FPA128MGates";
			this.Size = new System.Drawing.Size(628, 249);
			((System.ComponentModel.ISupportInitialize)(this.GatesGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Colours each row with its gate's colour, using the row number as the gate index.
        /// </summary>
        private void GatesGrid_FetchRowStyle(object sender, C1.Win.C1TrueDBGrid.FetchRowStyleEventArgs e)
        {
            // Skips styling while the active channel index lies outside the channel list.
            if (m_electronic_system.PhysicalChannels.Count <= m_electronic_system.ActivePhysicalChannel)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            // Only FPA128M channels have gates with a colour here; other module types leave the
            // default style.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                return;            
            ivF1Gate gate = channel.ActiveFocalLaw.FocalLaw.Gates[e.Row];
            if (gate == null)
                return;

            e.CellStyle.BackColor = gate.Color;
        }
    }
}
