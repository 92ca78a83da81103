/*
 * Shows the gates of an FPRHF1 receive setting in a grid and sends cell edits to the hardware.
 * FillGates clears the grid and adds one row per gate, in the order of the setting's Gates list.
 * It converts sample positions to sound-path text and percent thresholds to the channel's
 * amplitude unit. The edit and row-style handlers index Gates by grid row, so rows must stay in
 * that order. Both handlers read the active physical channel of ElectronicSystem, which must be
 * set before the grid shows rows.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ivF1.CommandServer;

namespace ivF1
{
	/// <summary>
	/// User control to display gates parameters.
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPRHF1Gates : MutGUIKernel.ivCustomizableFormatUserControl
	{
		//---------------------------------------------------------------------
		// "Class constants"
		//---------------------------------------------------------------------
		private enum FPRHF1GatesColumns
		{
			/// <summary>
			/// Enum values are used directly as grid column indices, so their order must match the
			/// column layout stored in the grid's PropBag.
			/// </summary>
			NUMBER = 0,
			ENABLE,
			ECHOES,
			MSE,
			START,
			WIDTH,
			POLARITY,
			THRESHOLD,
			DETECTION_MODE
		};

		//---------------------------------------------------------------------
		// Attributes
		//---------------------------------------------------------------------
		private ivF1 m_electronic_system;
		private System.ComponentModel.IContainer components;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid GatesGrid;

		//---------------------------------------------------------------------
		// Properties
		//---------------------------------------------------------------------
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
		
		//---------------------------------------------------------------------
		// Constructors
		//---------------------------------------------------------------------
		public ivF1FPRHF1Gates()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Clear the dataGridView
			GatesGrid.DataSource = null;
			GatesGrid.DataMember = null;
			GatesGrid.SetDataBinding();
		}
		
		//---------------------------------------------------------------------
		// Methodes
		//---------------------------------------------------------------------
		public void FillGates(ivF1PhysicalChannel channel)
		{
			// Gates are read from the receive focal law of the channel's active shot.
			ivF1FocalLaw focallaw = channel.Scan.Shots[channel.ActiveShot].FocalLawRX as ivF1FocalLaw;
			ivF1Channel channelat = focallaw.ChannelAT;

			if (channelat == null)
			{
				return;
			}

			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			// The cast depends on the module type check just above.
			ivSettingFPRHF1 psetting = (ivSettingFPRHF1)channel.SettingRX;

			GatesGrid.Rows.Clear();

			// In calibration mode the grid is switched on here; otherwise its enabled state is
			// left to EnableUI.
			if (m_electronic_system.AcquisitionManager.CalibrationMode && !GatesGrid.Enabled)			
			{
				GatesGrid.Enabled = true;
			}

			mutKernel.mutUnit soundpathunit = channel.SoundPathUnit;
			mutKernel.mutUnit amplitudeunit = channel.AmplitudeUnit;

			// Update corresponding thresholds min/max
			double minval = 0, maxval = 100;
			// The 0 and 100 defaults are replaced by the channel's limits; maxval then serves as
			// the reference for dB thresholds below.
			channelat.GetAmplitudeLimits(ref minval, ref maxval, amplitudeunit);
			GatesGrid.Caption = channel.Name + " - Gates";
			String unit2string = "";
			// For the mm/µs sound-path unit every length label also shows the sampling frequency,
			// for example " (100.0 MHz)".
			if(soundpathunit.SubType == mutKernel.mutUnit.SubTypeUnit.mmmicroseconds)
			{				
				unit2string = string.Format(" ({0:F1} MHz)", channelat.SamplingFrequency);
			}
			foreach (ivF1Gate gate in ((ivSettingFPRHF1)channel.SettingRX).Gates)
			{
				int row = GatesGrid.AddRows(1);
				GatesGrid[row, (int)FPRHF1GatesColumns.NUMBER] = row + 1;
				GatesGrid[row, (int)FPRHF1GatesColumns.ENABLE] = gate.Enable;
				GatesGrid[row, (int)FPRHF1GatesColumns.ECHOES] = gate.NumberOfEchoes;
				if(focallaw.ChannelAT!=null) 
				{
					// Without an interface gate, the post-trigger is divided by the prescaler and
					// added to both gate ends in samples: PostTrigger 200 with prescaler 2 shifts
					// Start and End by 100 samples.
					double gatedelay = psetting.InterfaceGate.Enable ? 0 : psetting.PostTrigger;

					double delay =
						focallaw.ChannelAT.SampleToSoundPath(
						gate.Start + gatedelay/(float)psetting.FrequencyPreescaler);
					double end =
						focallaw.ChannelAT.SampleToSoundPath(
						gate.End + (gatedelay/(float)psetting.FrequencyPreescaler));
					// Width is taken after converting both ends, so it is a sound-path difference
					// rather than a sample count.
					double width = end-delay;
					// The MSE sample count is scaled by the channel's sound-path resolution; it is
					// shown with two decimals, while start and width use one.
					double mse = channelat.SoundPathResolution*(float)gate.MSE;
					GatesGrid[row, (int)FPRHF1GatesColumns.MSE] =
						mutKernel.ivCultureHelper.DoubleToString("{0:F2} {1}",
						channelat.ConvertSoundPathToUnit(mse, soundpathunit),soundpathunit.Label + unit2string);
					GatesGrid[row, (int)FPRHF1GatesColumns.START] =
						mutKernel.ivCultureHelper.DoubleToString("{0:F1} {1}",
						channelat.ConvertSoundPathToUnit(delay, soundpathunit),soundpathunit.Label + unit2string);
					GatesGrid[row, (int)FPRHF1GatesColumns.WIDTH] =
						mutKernel.ivCultureHelper.DoubleToString("{0:F1} {1}",
						channelat.ConvertSoundPathToUnit(width, soundpathunit),soundpathunit.Label + unit2string);
				}
				else
				{
					GatesGrid[row, (int)FPRHF1GatesColumns.MSE] = soundpathunit.FromBaseToString((float)gate.MSE, true);
					GatesGrid[row, (int)FPRHF1GatesColumns.START] = soundpathunit.FromBaseToString((float)gate.Start, true);
					GatesGrid[row, (int)FPRHF1GatesColumns.WIDTH] = soundpathunit.FromBaseToString((float)(gate.End - gate.Start), true);
				}
				GatesGrid[row, (int)FPRHF1GatesColumns.POLARITY] = (int)gate.Polarity;

				// Thresholds are stored in percent; other amplitude unit subtypes show the raw
				// value unchanged.
				double thres = gate.Threshold;
				if (amplitudeunit.SubType != mutKernel.mutUnit.SubTypeUnit.percent)
				{
					if (amplitudeunit.SubType == mutKernel.mutUnit.SubTypeUnit.dB)
					{
						// In dB the value is relative to the upper amplitude limit: 50% with
						// maxval 80 gives 80 + (−6.0) = 74.0.
						double dbthres = maxval + 20.0 * Math.Log10(gate.Threshold / 100.0);
						thres = dbthres;
					}
					else if (amplitudeunit.SubType == mutKernel.mutUnit.SubTypeUnit.dBperCent)
					{
						// In dB per cent it is relative to full scale: 50% gives −6.0, and 0%
						// gives negative infinity.
						double dbthres = 20.0 * Math.Log10(gate.Threshold / 100.0);
						thres = dbthres;
					}
				}
				GatesGrid[row, (int)FPRHF1GatesColumns.THRESHOLD] = 
					mutKernel.ivCultureHelper.DoubleToString("{0:F1} {1}", thres, amplitudeunit.Label);

				GatesGrid[row, (int)FPRHF1GatesColumns.DETECTION_MODE] = (int)gate.TOFMode;
			}

			// Gates mode
			if (((ivSettingFPRHF1)channel.SettingRX).SignalMode == WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF)
			{
				// Display column 6 is POLARITY; it stays editable only in RF signal mode.
				GatesGrid.Splits[0].DisplayColumns[6].Locked = false;
			}
			else
			{
				GatesGrid.Splits[0].DisplayColumns[6].Locked = true;
			}
		}

		private void OnGatesGridAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
		{
			if (m_electronic_system == null)
			{
				return;
			}
			// Edits apply to the active physical channel, so the grid is expected to show that
			// channel.
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
			mutKernel.mutChannel channelat = focallaw.ChannelAT;

			if (channelat == null)
			{
				return;
			}

			ivSettingFPRHF1 pSetting = (ivSettingFPRHF1)channel.SettingRX;
			mutKernel.mutUnit soundpathunit = channel.SoundPathUnit;
			mutKernel.mutUnit amplitudeunit = channel.AmplitudeUnit;

			// The grid row is the gate index, because FillGates adds rows in Gates order.
			ivF1Gate pGate = pSetting.Gates[GatesGrid.Row];
			ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;


			if (pGate == null)
			{
				return;
			}

			double val = 0.0;
			string strval;
			switch (e.ColIndex)
			{
				case (int)FPRHF1GatesColumns.ENABLE:
					// The ENABLE cell holds a bool and ECHOES an int, as written by FillGates.
					cmd.SetEnableHWGate(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, (bool)GatesGrid[GatesGrid.Row, e.ColIndex]);
					break;
				case (int)FPRHF1GatesColumns.ECHOES:
					cmd.SetHWGateEchoes(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, (int)GatesGrid[GatesGrid.Row, e.ColIndex]);
					break;
				case (int)FPRHF1GatesColumns.MSE:
					strval = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					// Cell text such as "12.5 mm (100.0 MHz)" is split on spaces so that only
					// "12.5" is parsed. If parsing fails, nothing is sent and the cell keeps its
					// typed text until the next FillGates.
					strval = strval.Split(new char[] { ' ' })[0];
					if (mutKernel.ivCultureHelper.TryParseDouble(strval, out val))
					{
						cmd.SetHWGateMse(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, val);
					}
					break;
				case (int)FPRHF1GatesColumns.START:
					strval = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					strval = strval.Split(new char[] { ' ' })[0];
					if (mutKernel.ivCultureHelper.TryParseDouble(strval, out val))
					{
						double currentspdelay = val;
						cmd.SetHWGateDelay(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, currentspdelay);
					}
					break;
				case (int)FPRHF1GatesColumns.WIDTH:
					strval = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					strval = strval.Split(new char[] { ' ' })[0];
					if (mutKernel.ivCultureHelper.TryParseDouble(strval, out val))
					{
						// Width is converted from the displayed unit to base sound path before
						// sending; MSE, start and threshold are sent as parsed.
						double currentspwidth = focallaw.ChannelAT.ConvertSoundPathToBase(val, soundpathunit);
						cmd.SetHWGateWidth(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, currentspwidth);
					}
					break;
				case (int)FPRHF1GatesColumns.POLARITY:
					// Polarity and detection mode are stored on the gate object, and the whole
					// gate is then reprogrammed. Other columns go through single command-processor
					// calls.
					pGate.Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)(uint)GatesGrid[GatesGrid.Row, e.ColIndex];
					m_electronic_system.ProgramSettingFPRHF1Gate(channel, pGate, GatesGrid.Row);
					break;
				case (int)FPRHF1GatesColumns.THRESHOLD:
					strval = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
					strval = strval.Split(new char[] { ' ' })[0];
					if (mutKernel.ivCultureHelper.TryParseDouble(strval, out val))
					{
						cmd.SetHWGateThreshold(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, GatesGrid.Row, val);
					}
					break;
				case (int)FPRHF1GatesColumns.DETECTION_MODE:
					pGate.TOFMode = (WivF1.WF1_FPR8_TOF_MODE)(uint)GatesGrid[GatesGrid.Row, e.ColIndex];
					m_electronic_system.ProgramSettingFPRHF1Gate(channel, pGate, GatesGrid.Row);				
					break;
				default:
					break;
			}
		}

		public void EnableUI(bool enable)
		{
			GatesGrid.Enabled = enable;
		}
		private void GatesGrid_FetchRowStyle(object sender, C1.Win.C1TrueDBGrid.FetchRowStyleEventArgs e)
		{
			// Skips styling when the active channel index is past the end of the list, for example
			// when there are no channels.
			if (m_electronic_system.PhysicalChannels.Count <= m_electronic_system.ActivePhysicalChannel)
			{
				return;
			}
			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivSettingFPRHF1 psetting = (ivSettingFPRHF1)channel.SettingRX;
			ivF1Gate pGate = psetting.Gates[e.Row];

			if (pGate == null)
			{
				return;
			}

			// Each row takes its gate's colour.
			e.CellStyle.BackColor = pGate.Color;
		}
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPRHF1Gates));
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
			this.GatesGrid.Enabled = false;
			this.GatesGrid.FetchRowStyles = true;
			this.GatesGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.GatesGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("GatesGrid.Images"))));
			this.GatesGrid.Location = new System.Drawing.Point(0, 0);
			this.GatesGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.GatesGrid.Name = "GatesGrid";
			this.GatesGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.GatesGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.GatesGrid.PreviewInfo.ZoomFactor = 75;
			this.GatesGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GatesGrid.PrintInfo.PageSettings")));
			this.GatesGrid.RowHeight = 15;
			this.GatesGrid.Size = new System.Drawing.Size(734, 302);
			this.GatesGrid.TabIndex = 1;
			this.GatesGrid.Text = "c1TrueDBGrid2";
			this.GatesGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGatesGridAfterColEdit);
			this.GatesGrid.FetchRowStyle += new C1.Win.C1TrueDBGrid.FetchRowStyleEventHandler(this.GatesGrid_FetchRowStyle);
			this.GatesGrid.PropBag = resources.GetString("GatesGrid.PropBag");
			// 
			// ivF1FPRHF1Gates
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GatesGrid);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ivF1FPRHF1Gates";
			this.Size = new System.Drawing.Size(734, 302);
			((System.ComponentModel.ISupportInitialize)(this.GatesGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
