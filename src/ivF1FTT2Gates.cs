/*
 * A WinForms control that shows the gates of an FTT2 receive setting in a grid and sends cell
 * edits back to the electronics. FillGates reads the channel's active focal law and FTT2 setting,
 * converts each gate's sample-based start, end and MSE into sound-path units and its threshold
 * into the amplitude unit, and writes one row per gate. When a cell is edited,
 * OnGatesGridAfterColEdit resolves the active physical channel of ElectronicSystem and either
 * changes the gate object and reprograms it, or sends a command through the command processor.
 * FetchRowStyle paints each row with its gate's colour. ElectronicSystem must be set before
 * FillGates or row styling run, since both dereference it without a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using mutKernel;
using ivF1.CommandServer;
using ivF1Commands.Entities;
using C1.Win.C1TrueDBGrid;

namespace ivF1
{
    [ToolboxItemAttribute(false)]
    public class ivF1FTT2Gates : MutGUIKernel.ivCustomizableFormatUserControl
    {
        /// <summary>
        /// The values are used as column indices into the grid cells and into the first split's
        /// DisplayColumns, so their order must match the column layout the grid loads from its
        /// resources in InitializeComponent.
        /// </summary>
        private enum FTT2GatesColumns
        {
            NUMBER,
            ENABLE,
            ECHOES,
            MSE,
            START,
            WIDTH,
            POLARITY,
            THRESHOLD,
            DETECTION_MODE
        }

        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid GatesGrid;

        /// <summary>
        /// Stays null until ElectronicSystem is set; only the edit handler tolerates null and
        /// returns early.
        /// </summary>
        private ivF1 m_electronic_system = null;
        public ivF1 ElectronicSystem { 
            set 
            {
                m_electronic_system = value;
            }
            get { return m_electronic_system; } 
        }

        /// <summary>
        /// Detaches any data source so the grid holds only the rows that FillGates adds with
        /// AddRows.
        /// </summary>
        public ivF1FTT2Gates()
        {
            InitializeComponent();
            GatesGrid.DataSource = null;
            GatesGrid.DataMember = null;
            GatesGrid.SetDataBinding();
        }

        /// <summary>
        /// Leaves the grid untouched when the focal law has no AT configuration or the receive
        /// module is not FTT2; otherwise it clears all rows and rebuilds them. It may enable the
        /// grid in calibration mode but never disables it.
        /// </summary>
        public void FillGates(ivF1PhysicalChannel channel)
        {
            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;

            // Precondition: channel AT
            if (focallaw.ChannelAT == null) return;

            // Precondition: settings RX as FTT2
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2) return;
            ivSettingFTT2 settingFTT2 = (ivSettingFTT2)channel.SettingRX;

            GatesGrid.Rows.Clear();
            if (m_electronic_system.AcquisitionManager.CalibrationMode && GatesGrid.Enabled == false)
            {
                GatesGrid.Enabled = true;
            }

            mutUnit pathUnit = channel.SoundPathUnit;
            mutUnit ampUnit = channel.AmplitudeUnit;

            // The 0 and 100 values are only starting values passed by ref; GetAmplitudeLimits may
            // overwrite them with the channel's amplitude range in ampUnit.
            double startAmpDB = 0;
            double endAmpDB = 100;
            focallaw.ChannelAT.GetAmplitudeLimits(ref startAmpDB, ref endAmpDB, ampUnit);

            GatesGrid.Caption = channel.Name + " - " + ivCustomLiterals.GetCustomText("GATES");
            string extraInfo = "";
            // In time units the label gains the sampling frequency, giving cells such as "12.5 us
            // (100.0 MHz)"; the edit handler parses only the text before the first space, so this
            // suffix does not disturb parsing.
            if (pathUnit.SubType == mutUnit.SubTypeUnit.Time)
            {
                extraInfo = string.Format(" ({0:F1} MHz)", focallaw.ChannelAT.SamplingFrequency);
            }

            int row;
            foreach (var gate in settingFTT2.Gates)
            {
                row = GatesGrid.AddRows(1);
                // Row numbers are shown 1-based while the grid row index stays 0-based and equals
                // the gate index.
                GatesGrid[row, (int)FTT2GatesColumns.NUMBER] = (row + 1).ToString();
                GatesGrid[row, (int)FTT2GatesColumns.ENABLE] = gate.Enable;
                GatesGrid[row, (int)FTT2GatesColumns.ECHOES] = gate.NumberOfEchoes;

                if (focallaw.ChannelAT != null)
                {
                    // With the interface gate disabled, the post-trigger points are added to the
                    // gate position, scaled by 2 / FrequencyPreescaler. Example: PostTrigger 100
                    // and prescaler 4 add 50 samples, so a gate starting at sample 200 is
                    // converted as sample 250.
                    double offset = (settingFTT2.InterfaceGate.Enable) ? 0 : settingFTT2.PostTrigger; // still in pts
                    double mseInSound = focallaw.ChannelAT.SampleToSoundPath(gate.Start + offset * (2.0 / settingFTT2.FrequencyPreescaler));
                    double endInSound = focallaw.ChannelAT.SampleToSoundPath(gate.End + offset * (2.0 / settingFTT2.FrequencyPreescaler));
                    double width = (endInSound - mseInSound);

                    // MSE is a sample count, so it is a length and is scaled by the resolution
                    // with no trigger offset; the edit handler reverses this by dividing by the
                    // same resolution.
                    double mseWidthInSoundPath = focallaw.ChannelAT.SoundPathResolution * gate.MSE;

                    GatesGrid[row, (int)FTT2GatesColumns.MSE] = ivCultureHelper.DoubleToString("{0:F2} {1}", focallaw.ChannelAT.ConvertSoundPathToUnit(mseWidthInSoundPath, pathUnit), pathUnit.Label + extraInfo);
                    GatesGrid[row, (int)FTT2GatesColumns.START] = ivCultureHelper.DoubleToString("{0:F1} {1}", focallaw.ChannelAT.ConvertSoundPathToUnit(mseInSound, pathUnit), pathUnit.Label + extraInfo);
                    GatesGrid[row, (int)FTT2GatesColumns.WIDTH] = ivCultureHelper.DoubleToString("{0:F1} {1}", focallaw.ChannelAT.ConvertSoundPathToUnit(width, pathUnit), pathUnit.Label + extraInfo);
                }
                else
                {
                    GatesGrid[row, (int)FTT2GatesColumns.MSE] = pathUnit.FromBaseToString(gate.MSE, true);
                    GatesGrid[row, (int)FTT2GatesColumns.START] = pathUnit.FromBaseToString(gate.Start, true);
                    GatesGrid[row, (int)FTT2GatesColumns.WIDTH] = pathUnit.FromBaseToString(gate.End - gate.Start, true);
                }
                
                GatesGrid[row, (int)FTT2GatesColumns.POLARITY] = (int)gate.Polarity;

                // For rectified signals the threshold is a percentage mapped linearly into the
                // amplitude limits: limits 0 to 80 and threshold 50 give 0 + 50 × 0.8 = 40.
                // Otherwise PercentFSH keeps the raw value, UmPa gives endAmpDB + 20·log10(t/100)
                // (50% gives the end value minus about 6.02), MPa gives 20·log10(t/100) (50% gives
                // about −6.0), and any other unit keeps the raw value.
                double param = gate.Threshold;
                switch (settingFTT2.SignalMode)
                {
                    case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                        {
                            double percentOfRange = (endAmpDB - startAmpDB) / 100.0;
                            param = startAmpDB + gate.Threshold * percentOfRange;
                        }
                        break;
                    default:
                        if (ampUnit.SubType != mutUnit.SubTypeUnit.PercentFSH)
                        {
                            if (ampUnit.SubType == mutUnit.SubTypeUnit.UmPa)
                            {
                                double umpaPercent = endAmpDB + 20.0 * Math.Log10(gate.Threshold / 100.0);
                                param = umpaPercent;
                            }
                            else if (ampUnit.SubType == mutUnit.SubTypeUnit.MPa)
                            {
                                double mpaPercent = 20*Math.Log10(gate.Threshold / 100.0);
                                param = mpaPercent;
                            }
                        }
                        break;
                }
                GatesGrid[row, (int)FTT2GatesColumns.THRESHOLD] = ivCultureHelper.DoubleToString("{0:F1} {1}", param, ampUnit.Label);
                GatesGrid[row, (int)FTT2GatesColumns.DETECTION_MODE] = (int)gate.TOFMode;
            }

            // Polarity can be edited only for RF signals; in every other signal mode the column is
            // locked.
            if (settingFTT2.SignalMode == WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF)
            {
                GatesGrid.Splits[0].DisplayColumns[(int)FTT2GatesColumns.POLARITY].Locked = false;
            }
            else
            {
                GatesGrid.Splits[0].DisplayColumns[(int)FTT2GatesColumns.POLARITY].Locked = true;
            }
        }

        /// <summary>
        /// Works on the currently active physical channel, not on the channel last passed to
        /// FillGates. ENABLE, START, WIDTH and THRESHOLD go to the command processor with the
        /// active channel and shot, while ECHOES, MSE, POLARITY and DETECTION_MODE change the gate
        /// object and then reprogram it through ProgramSettingFTT2Gate.
        /// </summary>
        private void OnGatesGridAfterColEdit(object sender, ColEventArgs e)
        {
            if (m_electronic_system == null) return;

            ivF1PhysicalChannel pichannel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            // precondition: F1 PA FTT2
            if (pichannel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2) return;
            ivF1FocalLaw focallaw = pichannel.ActiveFocalLaw;

            // ensure that an AT configuration exists
            if (focallaw.ChannelAT == null) return;

            ivSettingFTT2 settingFTT2 = (ivSettingFTT2)pichannel.SettingRX;
            mutUnit pathUnit = pichannel.SoundPathUnit;
            mutUnit ampUnit = pichannel.AmplitudeUnit;

            // The current grid row is used as the gate index, which relies on FillGates having
            // added one row per gate in list order.
            ivF1Gate gate = settingFTT2.Gates[GatesGrid.Row];
            if (gate == null) return;

            double doubleResult = 0;

            ivF1CommandProcessor cmd = m_electronic_system.CommandServer.CommandProcessor;
            switch (e.ColIndex)
            {
                case (int)FTT2GatesColumns.ENABLE:
                    cmd.SetEnableHWGate(
                        new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                        new ivF1RequestObjectShot(pichannel.ActiveShot),
                        GatesGrid.Row, (bool)GatesGrid[GatesGrid.Row, e.ColIndex]);
                    break;
                case (int)FTT2GatesColumns.ECHOES:
                    gate.NumberOfEchoes = (uint)GatesGrid[GatesGrid.Row, e.ColIndex];
                    m_electronic_system.ProgramSettingFTT2Gate(pichannel, gate, GatesGrid.Row);
                    break;
                case (int)FTT2GatesColumns.MSE: // some unit or Sample
                    // Cells hold text such as "1.25 mm"; only the number before the first space is
                    // parsed. If parsing fails nothing is sent and the cell keeps the typed text
                    // until the next FillGates.
                    string str = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
                    string[] splits = str.Split(' '); // we need the first part
                    if (ivCultureHelper.TryParseDouble(splits[0], out doubleResult))
                    {
                        if (focallaw.ChannelAT != null)
                        {
                            // Example: 1.25 mm becomes 0.00125 m; with a 0.0005 m resolution that
                            // is 2.5 samples, rounded up to 3. Rounding up means any non-whole
                            // result yields the next larger sample count.
                            double sp = focallaw.ChannelAT.ConvertSoundPathToBase(doubleResult, pathUnit); // in m
                            sp /= focallaw.ChannelAT.SoundPathResolution; // num samples
                            gate.MSE = (uint)Math.Ceiling(sp);
                        }
                        else
                        {
                            gate.MSE = (uint)Math.Ceiling(pathUnit.ConvertToBase(doubleResult));
                        }

                        m_electronic_system.ProgramSettingFTT2Gate(pichannel, gate, GatesGrid.Row);
                    }
                    break;
                case (int)FTT2GatesColumns.START:
                    str = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
                    splits = str.Split(' '); // we need the first part
                    if (ivCultureHelper.TryParseDouble(splits[0], out doubleResult))
                    {
                        double mseLocation = (double)doubleResult;

                        // The typed start is passed in the unit shown in the grid, with no
                        // conversion to base and no trigger offset.
                        cmd.SetHWGateDelay(
                            new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                            new ivF1RequestObjectShot(pichannel.ActiveShot),
                            GatesGrid.Row, mseLocation);
                    }
                    break;
                case (int)FTT2GatesColumns.WIDTH: // some unit or sample
                    str = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
                    splits = str.Split(' '); // we need the first part
                    if (ivCultureHelper.TryParseDouble(splits[0], out doubleResult))
                    {
                        // Unlike START, the width is converted to the base sound-path unit before
                        // it is sent.
                        double width = focallaw.ChannelAT.ConvertSoundPathToBase(doubleResult, pathUnit);

                        cmd.SetHWGateWidth(
                            new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                            new ivF1RequestObjectShot(pichannel.ActiveShot),
                            GatesGrid.Row, width);
                    }
                    break;
                case (int)FTT2GatesColumns.POLARITY:
                    // The cell value is turned back into the polarity enum, and the whole gate is
                    // then reprogrammed.
                    gate.Polarity = (WivF1.WF1_FPR8_GATE_POLARITY_MODE)(uint)GatesGrid[GatesGrid.Row, e.ColIndex];
                    m_electronic_system.ProgramSettingFTT2Gate(pichannel, gate, GatesGrid.Row);
                    break;
                case (int)FTT2GatesColumns.THRESHOLD:
                    str = (string)GatesGrid[GatesGrid.Row, e.ColIndex];
                    splits = str.Split(' '); // we need the first part
                    if (ivCultureHelper.TryParseDouble(splits[0], out doubleResult))
                    {
                        double threshold = (double)doubleResult;
                        // The typed threshold is sent as entered, without the percentage or
                        // logarithmic mapping FillGates applies for display.
                        cmd.SetHWGateThreshold(
                            new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),
                            new ivF1RequestObjectShot(pichannel.ActiveShot),
                            GatesGrid.Row, threshold);
                    }
                    break;
                case (int)FTT2GatesColumns.DETECTION_MODE:
                    gate.TOFMode = (WivF1.WF1_FPR8_TOF_MODE)(uint)GatesGrid[GatesGrid.Row, e.ColIndex];
                    m_electronic_system.ProgramSettingFTT2Gate(pichannel, gate, GatesGrid.Row);
                    break;
            }
        }

        /// <summary>
        /// A later FillGates call in calibration mode can enable the grid again after it was
        /// disabled here.
        /// </summary>
        public void EnableUI(bool enable)
        {
            GatesGrid.Enabled = enable;
        }

        /// <summary>
        /// Called by the grid for each row because FetchRowStyles is turned on in
        /// InitializeComponent. It returns without styling when the active channel index is out of
        /// range or the module is not FTT2, and otherwise uses the row index as the gate index to
        /// set the row's back colour.
        /// </summary>
        private void GatesGrid_FetchRowStyle(object sender, FetchRowStyleEventArgs e)
        {
            if (m_electronic_system.PhysicalChannels.Count <= m_electronic_system.ActivePhysicalChannel) return;
            ivF1PhysicalChannel pichannel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            // precondition: F1 PA FTT2
            if (pichannel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2) return;
            ivSettingFTT2 settingFTT2 = (ivSettingFTT2)pichannel.SettingRX;

            ivF1Gate gate = settingFTT2.Gates[e.Row];
            if (gate == null) return;

            e.CellStyle.BackColor = gate.Color;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid starts disabled, takes its column layout from the PropBag resource, and is
        /// wired to the edit and row-style handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FTT2Gates));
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
            this.GatesGrid.PreviewInfo.ZoomFactor = 75D;
            this.GatesGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GatesGrid.PrintInfo.PageSettings")));
            this.GatesGrid.RowHeight = 15;
            this.GatesGrid.Size = new System.Drawing.Size(628, 249);
            this.GatesGrid.TabIndex = 1;
            this.GatesGrid.Text = "c1TrueDBGrid2";
            this.GatesGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGatesGridAfterColEdit);
            this.GatesGrid.FetchRowStyle += new C1.Win.C1TrueDBGrid.FetchRowStyleEventHandler(this.GatesGrid_FetchRowStyle);
            this.GatesGrid.PropBag = resources.GetString("GatesGrid.PropBag");
            // 
            // ivF1FTT2Gates
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.GatesGrid);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FTT2Gates";
            this.Size = new System.Drawing.Size(628, 249);
            ((System.ComponentModel.ISupportInitialize)(this.GatesGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
