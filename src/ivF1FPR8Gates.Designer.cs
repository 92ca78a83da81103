#pragma warning disable CA1303
#pragma warning disable CA1707
#pragma warning disable CA1724
#pragma warning disable CA1805
namespace ivF1
{
    using System;
    using System.Globalization;
    using C1.Win.C1TrueDBGrid;
    using ivF1Commands;
    using mutKernel;
    using MutGUIKernel;
    using WivF1;

    [System.ComponentModel.ToolboxItem(false)]
    public class ivF1FPR8Gates : ivCustomizableFormatUserControl
    {
        /// <summary>
        /// the columns of the Gates Grid
        /// </summary>
        private enum FPR8GatesColumns
        {
            /// <summary>
            /// represent the number of the gate
            /// </summary>
            NUMBER = 0,

            /// <summary>
            /// represent the column that enables the gate
            /// </summary>
            ENABLE = 1,

            /// <summary>
            /// represent the column for the number of echoes of gates
            /// </summary>
            ECHOES = 2,

            /// <summary>
            /// represent the column for the MSE value
            /// </summary>
            MSE = 3,

            /// <summary>
            /// represent the column for the Start of gates
            /// </summary>
            START = 4,

            /// <summary>
            /// represent the column for the Width of gates
            /// </summary>
            WIDTH = 5,

            /// <summary>
            /// represent the column for the polarity of gates
            /// </summary>
            POLARITY = 6,

            /// <summary>
            /// represent the column for the threshold of gates
            /// </summary>
            THRESHOLD = 7,

            /// <summary>
            /// represent the column for the TOF_mode of gates
            /// </summary>
            DETECTION_MODE = 8
        }

        /// <summary>
        /// m_electronic_system is a reference to the main Electronic System
        /// </summary>
        private ivF1 m_electronic_system = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// the grid that shows the gates
        /// </summary>
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid GatesGrid;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ivF1FPR8Gates()
        {
            this.InitializeComponent();

            this.GatesGrid.DataSource = null;
            this.GatesGrid.DataMember = null;

            this.GatesGrid.SetDataBinding();
        }
        #endregion

        #region Properties ---------------------------------------------------------
        /// <summary>
        /// the reference to the main ivF1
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
        #endregion Properties ---------------------------------------------------------

        #region Methods ---------------------------------------------------------
        /// <summary>
        /// FillGates
        /// </summary>
        /// <param name="channel">Channel Setting to fill Gate Grid</param>
        public void FillGates(ivF1PhysicalChannel channel)
        {
            // Update Display
            ivF1FocalLaw focalLawAT = channel.ActiveFocalLaw;
            if (focalLawAT.ChannelAT == null)
            {
                return;
            }

            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
            {
                return;
            }

            ivSettingFPR8 rxSetting = (ivSettingFPR8)channel.SettingRX;

            this.GatesGrid.Rows.Clear();

            if (this.m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                if (!this.GatesGrid.Enabled)
                {
                    this.GatesGrid.Enabled = true;
                }
            }

            // The sound path unit of the Grid
            mutUnit soundPathUnit = channel.SoundPathUnit;
            mutUnit amplitudeUnit = channel.AmplitudeUnit;

            // add the values of the gates of the channel to the grid
            double amplitudeLowerBund = 0;
            double amplitudeUpperBund = 100;
            focalLawAT.ChannelAT.GetAmplitudeLimits(ref amplitudeLowerBund, ref amplitudeUpperBund, amplitudeUnit);

            this.GatesGrid.Caption = channel.Name + " - Gates";

            string unit = string.Empty;
            if (soundPathUnit.SubType == mutUnit.SubTypeUnit.Sample)
            {
                unit = string.Format(" ({0:F1} MHz)", focalLawAT.ChannelAT.SamplingFrequency);
            }

            int nextRow;
            foreach (ivF1Gate gate in rxSetting.Gates)
            {
                nextRow = this.GatesGrid.AddRows(1);

                this.GatesGrid[nextRow, (int)FPR8GatesColumns.NUMBER] = nextRow + 1;
                this.GatesGrid[nextRow, (int)FPR8GatesColumns.ENABLE] = gate.Enable;
                this.GatesGrid[nextRow, (int)FPR8GatesColumns.ECHOES] = gate.NumberOfEchoes;

                if (focalLawAT.ChannelAT != null)
                {
                    double offset = rxSetting.InterfaceGate.Enable ? 0 : rxSetting.PostTrigger;
                    double start = focalLawAT.ChannelAT.SampleToSoundPath(gate.Start + (offset * (2.0 / rxSetting.FrequencyPreescaler)));
                    double end = focalLawAT.ChannelAT.SampleToSoundPath(gate.End + (offset * (2.0 / rxSetting.FrequencyPreescaler)));
                    double width = end - start;
                    double mse = focalLawAT.ChannelAT.SoundPathResolution * gate.MSE;
                    this.GatesGrid[nextRow, (int)FPR8GatesColumns.MSE] = ivCultureHelper.DoubleToString("{0:F2} {1}", focalLawAT.ChannelAT.ConvertSoundPathToUnit(mse, soundPathUnit), soundPathUnit.Label + unit);
                    this.GatesGrid[nextRow, (int)FPR8GatesColumns.START] = ivCultureHelper.DoubleToString("{0:F1} {1}", focalLawAT.ChannelAT.ConvertSoundPathToUnit(start, soundPathUnit), soundPathUnit.Label + unit);
                    this.GatesGrid[nextRow, (int)FPR8GatesColumns.WIDTH] = ivCultureHelper.DoubleToString("{0:F1} {1}", focalLawAT.ChannelAT.ConvertSoundPathToUnit(width, soundPathUnit), soundPathUnit.Label + unit);
                }
                else
                {
                    this.GatesGrid[nextRow, (int)FPR8GatesColumns.MSE] = soundPathUnit.FromBaseToString(gate.MSE, true);
                    this.GatesGrid[nextRow, (int)FPR8GatesColumns.START] = soundPathUnit.FromBaseToString(gate.Start, true);
                    this.GatesGrid[nextRow, (int)FPR8GatesColumns.WIDTH] = soundPathUnit.FromBaseToString((int)(gate.End - gate.Start), true);
                }

                this.GatesGrid[nextRow, (int)FPR8GatesColumns.POLARITY] = (int)gate.Polarity;

                double threshold = gate.Threshold;
                switch (rxSetting.SignalMode)
                {
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                        if (amplitudeUnit.SubType != mutUnit.SubTypeUnit.None)
                        {
                            double coeff = (amplitudeUpperBund - amplitudeLowerBund) / 100;
                            threshold = amplitudeLowerBund + (gate.Threshold * coeff);
                        }

                        break;
                    default:

                        if (amplitudeUnit.SubType != mutUnit.SubTypeUnit.None)
                        {
                            if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.Decibel)
                            {
                                double db = amplitudeUpperBund + (20 * Math.Log10(gate.Threshold / 100d));

                                threshold = db;
                            }
                            else if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.Neper)
                            {
                                double neper = 20d * Math.Log10(gate.Threshold / 100d);

                                threshold = neper;
                            }
                        }

                        break;
                }

                this.GatesGrid[nextRow, (int)FPR8GatesColumns.THRESHOLD] = ivCultureHelper.DoubleToString("{0:F1} {1}", threshold, amplitudeUnit.Label);
                this.GatesGrid[nextRow, (int)FPR8GatesColumns.DETECTION_MODE] = (int)gate.TOFMode;
            }

            if (rxSetting.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF)
            {
                this.GatesGrid.Splits[0].DisplayColumns[(int)FPR8GatesColumns.POLARITY].Locked = false;
            }
            else
            {
                this.GatesGrid.Splits[0].DisplayColumns[(int)FPR8GatesColumns.POLARITY].Locked = true;
            }
        }

        /// <summary>
        /// Event executed after the user modify a cell of the grid Gates
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">Arguments of the event</param>
        private void OnGatesGridAfterColEdit(object sender, ColEventArgs e)
        {
            if (this.m_electronic_system == null)
            {
                return;
            }

            ivF1PhysicalChannel activePhysicalChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (activePhysicalChannel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
            {
                return;
            }

            ivF1FocalLaw focalLawAT = activePhysicalChannel.ActiveFocalLaw;
            if (focalLawAT.ChannelAT == null)
            {
                return;
            }

            ivSettingFPR8 rx = (ivSettingFPR8)activePhysicalChannel.SettingRX;
            mutUnit soundPathUnit = activePhysicalChannel.SoundPathUnit;
            mutUnit amplitudeUnit = activePhysicalChannel.AmplitudeUnit;

            ivF1Gate gate = rx.Gates[this.GatesGrid.Row];
            if (gate == null)
            {
                return;
            }

            double value = 0;

            // Updates the gate
            var processor = m_electronic_system.CommandServer.CommandProcessor;
            int colIndex = e.ColIndex;
            switch (colIndex)
            {
                case (int)FPR8GatesColumns.ENABLE:
                    {
                        processor.SetEnableHWGate(m_electronic_system.ActivePhysicalChannel, activePhysicalChannel.ActiveShot, this.GatesGrid.Row, (bool)this.GatesGrid[this.GatesGrid.Row, e.ColIndex]);
                        break;
                    }

                case (int)FPR8GatesColumns.ECHOES:
                    {
                        processor.SetHWGateEchoes(m_electronic_system.ActivePhysicalChannel, activePhysicalChannel.ActiveShot, this.GatesGrid.Row, (int)this.GatesGrid[this.GatesGrid.Row, e.ColIndex]);
                        break;
                    }
                case (int)FPR8GatesColumns.MSE:
                    {
                        string temp = (string)this.GatesGrid[this.GatesGrid.Row, e.ColIndex];
                        temp = temp.Split(' ')[0];

                        if (ivCultureHelper.TryParseDouble(temp, out value))
                        {
                            processor.SetHWGateMse(m_electronic_system.ActivePhysicalChannel, activePhysicalChannel.ActiveShot, this.GatesGrid.Row, value);
                        }

                        break;
                    }

                case (int)FPR8GatesColumns.START:
                    {
                        string temp = (string)this.GatesGrid[this.GatesGrid.Row, e.ColIndex];
                        temp = temp.Split(' ')[0];

                        if (double.TryParse(temp, NumberStyles.Any, null, out value))
                        {
                            double start = value;
                            processor.SetHWGateDelay(m_electronic_system.ActivePhysicalChannel, activePhysicalChannel.ActiveShot, this.GatesGrid.Row, start);
                        }

                        break;
                    }

                case (int)FPR8GatesColumns.WIDTH:
                    {
                        string temp = (string)this.GatesGrid[this.GatesGrid.Row, e.ColIndex];
                        temp = temp.Split(' ')[0];

                        if (ivCultureHelper.TryParseDouble(temp, out value))
                        {
                            double end = focalLawAT.ChannelAT.ConvertSoundPathToBase(value, soundPathUnit);
                            processor.SetHWGateWidth(m_electronic_system.ActivePhysicalChannel, activePhysicalChannel.ActiveShot, this.GatesGrid.Row, end);
                        }

                        break;
                    }

                case (int)FPR8GatesColumns.POLARITY:
                    {
                        gate.Polarity = (WF1_FPR8_GATE_POLARITY_MODE)(uint)this.GatesGrid[this.GatesGrid.Row, e.ColIndex];
                        this.m_electronic_system.ProgramSettingFPR8Gate(activePhysicalChannel, gate, this.GatesGrid.Row);
                        break;
                    }

                case (int)FPR8GatesColumns.THRESHOLD:
                    {
                        string temp = (string)this.GatesGrid[this.GatesGrid.Row, e.ColIndex];
                        temp = temp.Split(' ')[0];

                        if (ivCultureHelper.TryParseDouble(temp, out value))
                        {
                            processor.SetHWGateThreshold(m_electronic_system.ActivePhysicalChannel, activePhysicalChannel.ActiveShot, this.GatesGrid.Row, value);
                        }

                        break;
                    }

                case (int)FPR8GatesColumns.DETECTION_MODE:
                    {
                        gate.TOFMode = (WF1_FPR8_TOF_MODE)(uint)this.GatesGrid[this.GatesGrid.Row, e.ColIndex];
                        this.m_electronic_system.ProgramSettingFPR8Gate(activePhysicalChannel, gate, this.GatesGrid.Row);

                        break;
                    }

                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// enable/disable the UI
        /// </summary>
        /// <param name="enable">iff the UI should be enabled</param>
        public void EnableUI(bool enable)
        {
            this.GatesGrid.Enabled = enable;
        }

        /// <summary>
        /// These methods are executed when a Row of a grid is fetched
        /// It sets the Background color of the row
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the arguments of the event</param>
        private void GatesGrid_FetchRowStyle(object sender, FetchRowStyleEventArgs e)
        {
            if (m_electronic_system.PhysicalChannels.Count <= m_electronic_system.ActivePhysicalChannel)
            {
                return;
            }

            ivF1PhysicalChannel iChannel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (iChannel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
            {
                return;
            }

            ivSettingFPR8 rx = (ivSettingFPR8)iChannel.SettingRX;

            ivF1Gate gate = rx.Gates[e.Row];
            if (gate == null)
            {
                return;
            }

            e.CellStyle.BackColor = gate.Color;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FPR8Gates));
            this.GatesGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            ((System.ComponentModel.ISupportInitialize)this.GatesGrid).BeginInit();
            this.SuspendLayout();

            // GatesGrid
            this.GatesGrid.AllowColMove = false;
            this.GatesGrid.AllowColSelect = false;
            this.GatesGrid.AllowFilter = false;
            this.GatesGrid.AllowSort = false;
            this.GatesGrid.AlternatingRows = true;
            this.GatesGrid.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.GatesGrid.Caption = "Gates";
            this.GatesGrid.CaptionHeight = 17;
            this.GatesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GatesGrid.EmptyRows = true;
            this.GatesGrid.Enabled = false;
            this.GatesGrid.ExtendRightColumn = true;
            this.GatesGrid.FetchRowStyles = true;
            this.GatesGrid.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.GatesGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.GatesGrid.Images.Add((System.Drawing.Image)resources.GetObject("GatesGrid.Images"));
            this.GatesGrid.Location = new System.Drawing.Point(0, 0);
            this.GatesGrid.Name = "GatesGrid";
            this.GatesGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.GatesGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.GatesGrid.PreviewInfo.ZoomFactor = 75D;
            this.GatesGrid.PrintInfo.PageSettings = (System.Drawing.Printing.PageSettings)resources.GetObject("GatesGrid.PrintInfo.PageSettings");
            this.GatesGrid.RowHeight = 15;
            this.GatesGrid.Size = new System.Drawing.Size(628, 249);
            this.GatesGrid.TabIndex = 1;
            this.GatesGrid.Text = "c1TrueDBGrid2";
            this.GatesGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGatesGridAfterColEdit);
            this.GatesGrid.FetchRowStyle += new C1.Win.C1TrueDBGrid.FetchRowStyleEventHandler(this.GatesGrid_FetchRowStyle);
            this.GatesGrid.PropBag = resources.GetString("GatesGrid.PropBag");

            // ivF1FPR8Gates
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.GatesGrid);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivF1FPR8Gates";
            this.Size = new System.Drawing.Size(628, 249);
            ((System.ComponentModel.ISupportInitialize)this.GatesGrid).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
#pragma warning restore CA1303
#pragma warning restore CA1707
#pragma warning restore CA1724
#pragma warning restore CA1805
