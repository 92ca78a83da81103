using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ivKernel;
using mutKernel;
using ivF1.FPA128M;
using Xunit;

namespace ivF1.Tests
{
    public class PhasedArrayTests
    {
        /// <summary>
        /// The host's part for an array: its probe holder holds a 128-element example array probe
        /// before the connection, so the FPA128M gets it on all its pins.
        /// </summary>
        internal static ivF1 ConnectedWithArrayProbe()
        {
            ivF1 system = new ivF1(1, null);
            system.AcquisitionManager = new ivAcquisitionManager(system);
            mutProbeModule module = new mutProbeModule { Name = "Arrays" };
            module.AddProbe(new mutProbe { Id = 7, Name = "PA 5MHz", NumCristals = 128, Frequency = 5.0, IsExample = true });
            system.AcquisitionManager.Planning.ProbeHolder.AddProbeModule(module);
            system.Connect();
            system.PhysicalConnected();
            return system;
        }

        internal static ivFPA128M Board(ivF1 system)
        {
            return (ivFPA128M)system.RXTX.Values.First(p => p.Board.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M).Board;
        }

        /// <summary>The FPA128M channel: RX and TX on the board's first input, programmed from the scan given.</summary>
        internal static ivF1PhysicalChannel ProgramArrayChannel(ivF1 system, string scanId)
        {
            ivFPA128M fpa = Board(system);
            uint input = (uint)system.RXTX.First(p => ReferenceEquals(p.Value.Board, fpa)).Key;
            system.CreateSerialSettings(new[] { new ivF1ChannelTable { TX = input, RX = input, Frequency = 125.0, PulseWidth = 100, ACQAscan = true, AT = true, RawAscan = true,
                ScanId = scanId, RxProbe = fpa.Probes[0], TxProbe = fpa.Probes[0] } }.ToList());
            return (ivF1PhysicalChannel)system.PhysicalChannels[0];
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c)) yield return d;
            }
        }

        static string CreateScan(ivF1 system)
        {
            // CreateScan: name, pulse-echo, 4 shots, first TX/RX element 1, aperture 16/16, step 1/1, 1 mm, offset 0, wedge delay 0
            string[] reply = SystemFixture.Command(system, "117", "S1", "true", "4", "1", "1", "16", "16", "1", "1", "1.0", "0", "0").Split(' ');
            Assert.Equal("0", reply[0]);
            return reply[1];
        }

        /// <summary>The FPA128M board tab shows the probe placed on the board, and the per-element calibration commands program the element.</summary>
        [Fact]
        public void BoardTabAndElementCalibrationCommands()
        {
            ivF1 system = ConnectedWithArrayProbe();
            try
            {
                ivFPA128M fpa = Board(system);
                ProgramArrayChannel(system, CreateScan(system));
                using (Form form = new Form())
                {
                    ivF1GeneralControl panel = SystemFixture.ShowGeneralPanel(system, form);   // its FPA128M panels show the active array channel
                    ivFPA128MControl tab = Descendants(panel).OfType<ivFPA128MControl>().Single();
                    Assert.Same(fpa, tab.Board);
                    DataGridView grid = Descendants(tab).OfType<DataGridView>().First();   // Probes tab: probe, pins from, to
                    Assert.Equal(new object[] { "PA 5MHz/ ", 1, 128 }, grid.Rows.Cast<DataGridViewRow>().Single().Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                    panel.ElectronicSystem = null;
                }
                string mac = fpa.InfoModule.MAC.ToString();
                Assert.Equal("0", SystemFixture.Command(system, "134", mac, "5", "1.25"));   // SetElementCalibrationGain
                Assert.Equal("0 1.3", SystemFixture.Command(system, "135", mac, "5"));
                Assert.Equal("0", SystemFixture.Command(system, "138", mac, "5", "7.9"));    // SetElementCalibrationRxDelay
                Assert.Equal("0 7", SystemFixture.Command(system, "139", mac, "5"));
                Assert.Equal(13, fpa.GetChannel(5).Wrapper.CalibrationDigitalGain);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>A scan created by command shows in the scan manager tree, a shot clicked there is charted with its elements, and the
        /// scan programs the FPA128M channel (one RX law per shot with its aperture and apodizations); saved, deleted, loaded back.</summary>
        [Fact]
        public void ScanCreatedByCommandProgramsTheFPA128M()
        {
            ivF1 system = ConnectedWithArrayProbe();
            string file = Path.Combine(Path.GetTempPath(), "ivF1PhasedArrayScan.xml");
            try
            {
                using (Form form = new Form())
                {
                    FPA128M.ivF1ScanManagerControl manager = new FPA128M.ivF1ScanManagerControl();
                    form.Controls.Add(manager);
                    form.Show();
                    manager.ElectronicSystem = system;
                    CreateScan(system);
                    Assert.StartsWith("0 ", SystemFixture.Command(system, "117", "S3", "true", "4", "20", "20", "8", "8", "2", "2", "1.0", "0", "0"));   // first elements 20, step 2
                    Application.DoEvents();
                    TreeView tree = Descendants(manager).OfType<TreeView>().Single();
                    TreeNode node = tree.Nodes[0];   // scan > Emission/Reception > shots
                    Assert.StartsWith("S1 (", node.Text);
                    Assert.Equal(4, node.Nodes[1].Nodes.Count);
                    FPA128M.ivFocalLawChart chart = Descendants(manager).OfType<FPA128M.ivFocalLawChart>().Single();
                    tree.SelectedNode = node.Nodes[1].Nodes[2];             // S1 reception shot 3
                    Assert.Equal(3, chart.CurrentShot);
                    Assert.False(chart.IsEmissionSelected);
                    tree.SelectedNode = tree.Nodes[1].Nodes[1].Nodes[2];    // S3 reception shot 3: elements from 19 + 2 * 2, counted from 0
                    Assert.Equal(23, Descendants(chart).OfType<System.Windows.Forms.DataVisualization.Charting.Chart>().Single().Series[0].Points[0].XValue);
                    manager.ElectronicSystem = null;
                }
                string id = system.ScanManager.ScanList[0].ScanId.ToString();
                ivF1PhysicalChannel channel = ProgramArrayChannel(system, id);
                ivSettingFPA128M rx = (ivSettingFPA128M)channel.SettingRX;
                Assert.Equal(4, rx.FocalLawsRX.Count);
                Assert.All(rx.FocalLawsRX, law => Assert.Equal(0xFFFFu, law.ApertureMask));                       // 16 elements open
                Assert.Equal(Enumerable.Repeat((ushort)32767, 16), rx.FocalLawsRX[0].RXApodizationFactors.Take(16));
                // The A-scan acquisition commands of shot 1 act on shot 1: compression on it stays on, a prescaler
                // of 100 is held to 64, and 8-bit on it turns its compression off.
                Assert.Equal("0", SystemFixture.Command(system, "64", "0", "1", "true"));   // SetEnableCompressionMode
                Assert.Equal("0 True", SystemFixture.Command(system, "65", "0", "1"));
                Assert.Equal("0", SystemFixture.Command(system, "66", "0", "1", "100"));    // SetCompressionFactor
                Assert.Equal("0 64", SystemFixture.Command(system, "67", "0", "1"));
                Assert.Equal("0", SystemFixture.Command(system, "62", "0", "1", "true"));   // SetEnable8BitsMode
                Assert.Equal("0 False", SystemFixture.Command(system, "65", "0", "1"));
                // The hardware gate MSE of shot 1 reads back in the channel's sound-path unit (cm here), as it was set.
                channel.SoundPathUnit = channel.SoundPathUnits.First(u => u.Label == "cm");
                Assert.Equal("0", SystemFixture.Command(system, "74", "0", "1", "0", "0.1"));
                Assert.InRange(double.Parse(SystemFixture.Command(system, "75", "0", "1", "0").Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture), 0.09, 0.11);
                channel.SoundPathUnit = channel.SoundPathUnits.First(u => u.Label == "mm");
                Assert.Equal("0", SystemFixture.Command(system, "120", id, file, "false"));   // SaveScan
                Assert.Equal("0", SystemFixture.Command(system, "118", id));                  // DeleteScan
                Assert.Null(system.ScanManager.GetScanById(new Guid(id)));
                Assert.Equal("0 " + id, SystemFixture.Command(system, "119", "S2", file));    // LoadScan
                Assert.Equal("S2", system.ScanManager.GetScanById(new Guid(id)).Label);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); File.Delete(file); }
        }

        /// <summary>An FPA128M channel added on the board's input with a scan and programmed by the General commands gets the probe over the scan's elements.</summary>
        [Fact]
        public void ArrayChannelProgrammedByGeneralCommands()
        {
            ivF1 system = ConnectedWithArrayProbe();
            try
            {
                ivFPA128M fpa = Board(system);
                string input = system.RXTX.First(p => ReferenceEquals(p.Value.Board, fpa)).Key.ToString();
                Assert.Equal("0 0", SystemFixture.Command(system, "1", input, input, CreateScan(system)));   // AddChannel
                Assert.Equal("0", SystemFixture.Command(system, "3"));                                      // ProgramChannels
                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)system.PhysicalChannels[0];
                Assert.Equal(fpa.Probes[0].ProbeId, channel.RXProbeId);
                Assert.Equal(fpa.Probes[0].ProbeId, channel.TXProbeId);
                Assert.Equal("0", SystemFixture.Command(system, "6", "0", "0"));          // active channel 0; the RAW switch, with no RAW A-scan, changes nothing
                using (ivF1FPA128MRAW raw = new ivF1FPA128MRAW { ElectronicSystem = system })
                    SystemFixture.Call(SystemFixture.Get(raw, "RawEnableSwitch"), "OnClick", EventArgs.Empty);
                Assert.False(((ivSettingFPA128M)channel.SettingRX).RawSCAN.Enable);
                Assert.Equal("0", SystemFixture.Command(system, "49", "0", "3"));          // with no RAW A-scan: the frequency prescaler, and the compression factor on every shot
                Assert.Equal("0 3", SystemFixture.Command(system, "50", "0"));
                system.AcquisitionManager.ApplyToAllShots = true;
                Assert.Equal("0", SystemFixture.Command(system, "66", "0", "0", "4"));
                system.AcquisitionManager.ApplyToAllShots = false;
                Assert.Equal("0 4", SystemFixture.Command(system, "67", "0", "3"));
                // A gate start typed in the gates panel in microseconds reads back as typed.
                channel.SoundPathUnit = new mutUnit { Type = mutUnit.UnitsType.utSoundPath, SubType = mutUnit.SubTypeUnit.subUF2PathTime, ConversionFactorToBase = 0.000001, Label = "µs" };
                using (ivF1FPA128MGates gates = new ivF1FPA128MGates { ElectronicSystem = system })
                {
                    C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(gates, "GatesGrid");
                    gates.FillGates(channel);
                    grid[0, 4] = "5.0 µs";
                    SystemFixture.Call(gates, "OnGatesGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(4, null));
                    gates.FillGates(channel);
                    Assert.InRange(double.Parse(grid[0, 4].ToString().Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture), 4.9, 5.1);
                }
                // With AT but no A-scan, so with no FW channel, the array channel takes a gate too.
                system.CreateSerialSettings(new[] { new ivF1ChannelTable { TX = uint.Parse(input), RX = uint.Parse(input), Frequency = 125.0, PulseWidth = 100, AT = true, RawAscan = true,
                    ScanId = channel.DataScan.ScanId.ToString(), RxProbe = fpa.Probes[0], TxProbe = fpa.Probes[0] } }.ToList());
                ivF1PhysicalChannel atOnly = (ivF1PhysicalChannel)system.PhysicalChannels[0];
                Assert.Null(atOnly.ActiveFocalLaw.ChannelFW);
                system.ProgramGate(atOnly, 0, false, 0);
                system.ProgramFocalLawFPA128MGate(atOnly, 0, atOnly.ActiveFocalLaw.FocalLaw.Gates[0], 0);    // as the gates panel does
                Assert.Equal("0", SystemFixture.Command(system, "99", "0", "1", "50"));    // TCG mode, and a point added and removed
                Assert.Equal("0", SystemFixture.Command(system, "101", "0"));
                Assert.Equal("0", SystemFixture.Command(system, "102", "0", "0"));
                // A TCG point edited on the array channel while an FPR8 channel is the active one goes to the array channel.
                system.CreateSerialSettings(new[] { new ivF1ChannelTable { TX = 0, RX = 0, Frequency = 125.0, PulseWidth = 100, ACQAscan = true },
                    new ivF1ChannelTable { TX = uint.Parse(input), RX = uint.Parse(input), Frequency = 125.0, PulseWidth = 100, ACQAscan = true,
                    ScanId = channel.DataScan.ScanId.ToString(), RxProbe = fpa.Probes[0], TxProbe = fpa.Probes[0] } }.ToList());
                Assert.Equal(0, system.ActivePhysicalChannel);
                Assert.Equal("0", SystemFixture.Command(system, "101", "1"));
                Assert.Equal("0", SystemFixture.Command(system, "103", "1", "0", "6", "60"));
                Assert.StartsWith("0 6 60", SystemFixture.Command(system, "104", "1", "0"));   // 60 rounded to the DAC grid
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>The array calibration panel over the scan's shots: a gain correction of 2.5 dB programmed on each law, saved to a .scal file and read back; a time calibration past the 16 ms delay limit programs the lowered delays.</summary>
        [Fact]
        public void ArrayCalibrationGainSavedToScalFile()
        {
            ivF1 system = ConnectedWithArrayProbe();
            string file = Path.Combine(Path.GetTempPath(), "ivF1PhasedArray.scal");
            try
            {
                ivF1PhysicalChannel channel = ProgramArrayChannel(system, CreateScan(system));
                using (ivF1ArrayChannelCalibration panel = new ivF1ArrayChannelCalibration())
                {
                    panel.ElectronicSystem = system;
                    panel.FillProperties(channel);                    // the five tabs share one scan calibration
                    ivF1ScanCalibration calibration = panel.Calibration;
                    double gain = 2.5;
                    Assert.True(calibration.PresetGainCorrection(ref gain));
                    SystemFixture.Find<Button>(panel, "buttonConfirmCalibration").PerformClick();
                    Assert.All(((ivSettingFPA128M)channel.SettingRX).FocalLawsRX, law => Assert.Equal(25u, law.CorrectionGain));
                    Assert.True(new ivF1ScanCalibrationFile(calibration).SaveToFile(ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.ALL, file));
                    gain = 0;
                    calibration.PresetGainCorrection(ref gain);
                    Assert.True(calibration.CopyDataFromScanCalibrationFile(new ivF1ScanCalibrationFile(file), ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.GAIN_CORRECTION));
                    Assert.All(calibration.Shots, s => Assert.Equal(2.5, s.GainCorrection));

                    // This unsteered scan's shots all have base delay 0: the mixed extrapolations give each the reference correction.
                    calibration.Shots[0].DelayCorrection = 300;
                    Assert.True(calibration.MixedExtrapolation(0, 50.0));
                    Assert.True(calibration.MixedExtrapolation(0, 100));
                    Assert.All(calibration.Shots, s => Assert.Equal(300, s.DelayCorrection));

                    // A time calibration that would push the delays past the 16 ms limit programs the lowered delays.
                    uint baseDelay = 15999000;
                    calibration.PresetBaseDelay(ref baseDelay);
                    Assert.True(calibration.ScanTimeCalibration(ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.SDH, 10, false, 0, calibration.SoundVelocity));
                    Assert.All(calibration.Shots, s => Assert.Equal(16000000u, s.FocalLaw.FocalLaw.PostTrigger));
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); File.Delete(file); }
        }

        /// <summary>
        /// The probe placement frees pins for a second probe; then, from the FPA128M board tab outside calibration mode,
        /// an equalisation channel over the 128 elements (only half of them under the probe) shown (its RAW A-scan off), a gate,
        /// echoes taken and a gain correction; an element gain set afterwards is discarded back to the equalisation's baseline.
        /// </summary>
        [Fact]
        public void ElectronicEqualisationAndProbePlacement()
        {
            ivF1 system = ConnectedWithArrayProbe();
            try
            {
                ivFPA128M fpa = Board(system);
                Assert.False(fpa.IsRangeAvailable(65, 128, null));   // pins counted from 1
                ivF1ArrayProbe half = (ivF1ArrayProbe)fpa.Probes[0].Clone();
                half.PinRange = new ivDataScan.ivDataPhasedArrayChannelRange(0, 63);
                fpa.ReplaceProbe(fpa.Probes[0], half);
                Assert.True(fpa.IsRangeAvailable(65, 128, null));
                using (Form form = new Form())
                {
                    ivF1GeneralControl panel = SystemFixture.ShowGeneralPanel(system, form);
                    ivFPA128MElectronicEqualisationControl tab = Descendants(panel).OfType<ivFPA128MElectronicEqualisationControl>().Single();
                    for (Control c = tab; c != null; c = c.Parent)
                        if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
                    SystemFixture.Find<Button>(tab, "createEqualisationChannelButton").PerformClick();
                    Assert.True(panel.ContainsEqualisationChannels());
                    Assert.Equal(128, system.ScanManager.ElectronicEqualisationScan.Swept.Emission.Shots.Count);
                    Assert.Null(((ivSettingFPA128M)((ivF1PhysicalChannel)system.PhysicalChannels[0]).SettingRX).MetachannelRAW);

                    SystemFixture.Find<NationalInstruments.UI.WindowsForms.NumericEdit>(tab, "textBoxEnd").Value = 40;
                    SystemFixture.Find<Button>(tab, "buttonSetGate").PerformClick();
                    SystemFixture.Find<Button>(tab, "buttonStartCalibration").PerformClick();   // Start, then Finish
                    SystemFixture.Find<Button>(tab, "buttonStartCalibration").PerformClick();
                    SystemFixture.Find<CheckBox>(tab, "checkBoxGainEqualisation").Checked = true;
                    SystemFixture.Find<Button>(tab, "buttonApplyCorrection").PerformClick();
                    Assert.Equal("0", SystemFixture.Command(system, "134", fpa.InfoModule.MAC.ToString(), "3", "2.5"));   // SetElementCalibrationGain
                    Assert.Equal(25, fpa.GetChannel(3).Wrapper.CalibrationDigitalGain);
                    SystemFixture.Find<Button>(tab, "buttonDiscard").PerformClick();
                    Assert.Equal(0, fpa.GetChannel(3).Wrapper.CalibrationDigitalGain);
                    ((ivF1ElectronicEqualisation)SystemFixture.Get(tab, "m_equalisation")).Elements[3].CalibrationDigitalGain = -0.5;   // below 0 dB, then confirmed
                    SystemFixture.Find<Button>(tab, "buttonConfirm").PerformClick();
                    Assert.Equal(0, fpa.GetChannel(3).Wrapper.CalibrationDigitalGain);
                    system.AcquisitionManager.CalibrationMode = true;   // the board tab is editable: the channel is deleted from it
                    system.OnActivePhysicalChannelChanged();
                    SystemFixture.Find<Button>(tab, "deleteEqualisationChannelButton").PerformClick();
                    SystemFixture.Find<Button>(tab, "buttonSetGate").PerformClick();   // the channel is gone: nothing to set a gate on

                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>
        /// The FPA128M setting's XML keeps what the scan programmed: DDF times of flight above 16 bits
        /// and the first RX focal law apart from the first TX one.
        /// </summary>
        [Fact]
        public void ArraySettingXmlKeepsDDFTimesAndFirstRxLaw()
        {
            ivF1 system = ConnectedWithArrayProbe();
            try
            {
                ivSettingFPA128M rx = (ivSettingFPA128M)ProgramArrayChannel(system, CreateScan(system)).SettingRX;
                rx.Focusing.DynamicFocusingTOF = Enumerable.Repeat(125008u, 15).ToArray();
                rx.Scan.FirstTXFocalLawId = 1;
                rx.Scan.FirstRXFocalLawId = 3;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlNode root = doc.AppendChild(doc.CreateElement("Settings"));
                rx.Serialize(root, doc);
                rx.Focusing.DynamicFocusingTOF = new uint[15];
                rx.Scan.FirstRXFocalLawId = 0;
                rx.DeSerialize(root);
                Assert.Equal(Enumerable.Repeat(125008u, 15), rx.Focusing.DynamicFocusingTOF);
                Assert.Equal(3, rx.Scan.FirstRXFocalLawId);
                Assert.Equal(1, rx.Scan.FirstTXFocalLawId);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
