using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ivF1.Tests
{
    /// <summary>
    /// Per-channel parameters and board settings of the conventional modules, through the
    /// command server: channel 0 on the FPR8, 1 on the FPR8A, 2 on the FTT2, 3 on the FPRHF1.
    /// </summary>
    public class ModulesTests
    {
        /// <summary>A connected system with one channel (with a RAW A-scan) on each conventional board.</summary>
        internal static ivF1 FourModuleChannels()
        {
            ivF1 system = SystemFixture.Connected();
            system.CreateSerialSettings(new[] { 0u, 8u, 16u, 18u }.Select(k => new ivF1ChannelTable { TX = k, RX = k, Frequency = 125.0, PulseWidth = 100, ACQAscan = true, AT = true, RawAscan = true }).ToList());
            return system;
        }

        /// <summary>Sends each "set" line, then reads back with the "get" line and checks the reply.</summary>
        static void SetAndGet(ivF1 system, params string[][] lines)
        {
            for (int i = 0; i < lines.Length; i += 2)
            {
                Assert.Equal("0", SystemFixture.Command(system, lines[i]));
                string[] get = lines[i + 1].Take(lines[i + 1].Length - 1).ToArray();
                Assert.Equal("0 " + lines[i + 1].Last(), SystemFixture.Command(system, get));
            }
        }

        /// <summary>Sets an amplitude and reads it back: the register holds a whole percentage, so dB values come back within half a dB.</summary>
        static void SetAndGetAmplitude(ivF1 system, string[] set, string[] get)
        {
            Assert.Equal("0", SystemFixture.Command(system, set));
            string[] reply = SystemFixture.Command(system, get).Split(' ');
            Assert.Equal("0", reply[0]);
            Assert.InRange(double.Parse(reply[1], System.Globalization.CultureInfo.InvariantCulture), double.Parse(set.Last()) - 0.5, double.Parse(set.Last()) + 0.5);
        }

        static ivSetting Setting(ivF1 system, int channel) { return ((ivF1PhysicalChannel)system.PhysicalChannels[channel]).SettingRX; }

        [Fact]
        public void PulserAndReceiverCommandsReadBackWhatTheySet()
        {
            ivF1 system = FourModuleChannels();
            try
            {
                foreach (string c in new[] { "0", "1" })
                    SetAndGet(system, new[] { "26", c, "12.5" }, new[] { "27", c, "12.5" }, new[] { "28", c, "3" }, new[] { "29", c, "3" },
                        new[] { "32", c, "150" }, new[] { "33", c, "150" }, new[] { "34", c, "true" }, new[] { "35", c, "True" },
                        new[] { "36", c, "2" }, new[] { "37", c, "2" }, new[] { "38", c, "true" }, new[] { "39", c, "True" },
                        new[] { "40", c, "1" }, new[] { "41", c, "1" }, new[] { "42", c, "2" }, new[] { "43", c, "2" },
                        new[] { "49", c, "2" }, new[] { "50", c, "2" });
                SetAndGet(system, new[] { "28", "2", "3" }, new[] { "29", "2", "3" }, new[] { "32", "2", "150" }, new[] { "33", "2", "150" },
                    new[] { "40", "2", "1" }, new[] { "41", "2", "1" }, new[] { "42", "2", "2" }, new[] { "43", "2", "2" }, new[] { "49", "2", "2" }, new[] { "50", "2", "2" });
                SetAndGet(system, new[] { "26", "3", "12.5" }, new[] { "27", "3", "12.5" }, new[] { "40", "3", "1" }, new[] { "41", "3", "1" },
                    new[] { "42", "3", "1.5" }, new[] { "43", "3", "1.5" }, new[] { "49", "3", "2" }, new[] { "50", "3", "2" });
                Assert.Equal(125, (int)((ivSettingFPR8A)Setting(system, 1)).Gain);       // tenths of dB
                Assert.Equal(150u, ((ivSettingFTT2)Setting(system, 2)).PulseWidth);
                Assert.Equal(2u, ((ivSettingFPRHF1)Setting(system, 3)).FrequencyPreescaler);
                // The divider also on a channel made without a RAW A-scan (no raw project), on each board.
                foreach (uint board in new[] { 0u, 8u, 16u, 18u })
                {
                    system.CreateSerialSettings(new[] { new ivF1ChannelTable { TX = board, RX = board, Frequency = 125.0, PulseWidth = 100, ACQAscan = true, AT = true, RawAscan = false } }.ToList());
                    SetAndGet(system, new[] { "49", "0", "3" }, new[] { "50", "0", "3" }, new[] { "66", "0", "0", "4" }, new[] { "67", "0", "0", "4" });   // and the compression factor
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>
        /// Acquisition window, RAW A-scan and interface gate (delay, width, threshold, polarity)
        /// on each board, in the channel's units (mm; thresholds in dB, on the FPRHF1 in %).
        /// </summary>
        [Fact]
        public void AcquisitionWindowRawAndInterfaceGateReadBackWhatTheySet()
        {
            ivF1 system = FourModuleChannels();
            try
            {
                foreach (string c in new[] { "0", "1", "2", "3" })
                {
                    SetAndGet(system, new[] { "44", c, "0", "5" }, new[] { "45", c, "0", "5" }, new[] { "46", c, "0", "20" }, new[] { "47", c, "0", "20" },
                        new[] { "106", c, "true" }, new[] { "107", c, "True" }, new[] { "108", c, "4" }, new[] { "109", c, "4" }, new[] { "110", c, "10" }, new[] { "111", c, "10" },
                        new[] { "52", c, "true" }, new[] { "53", c, "True" }, new[] { "54", c, "2" }, new[] { "55", c, "2" }, new[] { "56", c, "4" }, new[] { "57", c, "4" });
                    SetAndGetAmplitude(system, new[] { "58", c, c == "3" ? "40" : "-6" }, new[] { "59", c });
                }
                // FTT2 compression factor 4: the A-scan read from the board shrinks to ceil(samples / 4) 16-bit values.
                SetAndGet(system, new[] { "64", "2", "0", "true" }, new[] { "65", "2", "0", "True" }, new[] { "66", "2", "0", "4" }, new[] { "67", "2", "0", "4" });
                ivSettingFTT2 ftt2 = (ivSettingFTT2)Setting(system, 2);
                Assert.Equal((int)System.Math.Ceiling((ftt2.AcqASCAN.End - ftt2.AcqASCAN.Start + 1) / 4.0) * 2, ((ivF1Channel)ftt2.ChannelFW).FrameRXSize);
                // The polarity is kept where the signal mode allows it: RF (waveform 1) on the FPR8 and FPR8A.
                SetAndGet(system, new[] { "40", "0", "1" }, new[] { "41", "0", "1" }, new[] { "40", "1", "1" }, new[] { "41", "1", "1" }, new[] { "60", "0", "1" }, new[] { "61", "0", "1" }, new[] { "60", "1", "2" }, new[] { "61", "1", "2" });
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>Hardware gate 0: delay, width, threshold, MSE, echoes and enable, read back.</summary>
        [Fact]
        public void HardwareGateCommandsReadBackWhatTheySet()
        {
            ivF1 system = FourModuleChannels();
            try
            {
                foreach (string c in new[] { "0", "1", "2", "3" })
                    SetAndGet(system, new[] { "68", c, "0", "0", "7" }, new[] { "69", c, "0", "0", "7" }, new[] { "70", c, "0", "0", "3" }, new[] { "71", c, "0", "0", "3" },
                        new[] { "83", c, "0", "0", "true" }, new[] { "84", c, "0", "0", "True" });
                foreach (string c in new[] { "0", "1", "3" })      // MSE (at least 2 samples) and echo count; the FTT2 has neither
                    SetAndGet(system, new[] { "74", c, "0", "0", "3" }, new[] { "75", c, "0", "0", "3" }, new[] { "76", c, "0", "0", "2" }, new[] { "77", c, "0", "0", "2" });
                foreach (string c in new[] { "0", "1", "2", "3" })
                {
                    SetAndGetAmplitude(system, new[] { "72", c, "0", "0", c == "3" ? "30" : "-6" }, new[] { "73", c, "0", "0" });
                }
                // The MSE reads back in the channel's sound-path unit also when that is not the base unit (cm here).
                foreach (int c in new[] { 0, 1, 3 })
                {
                    ivF1PhysicalChannel pc = (ivF1PhysicalChannel)system.PhysicalChannels[c];
                    pc.SoundPathUnit = pc.SoundPathUnits.First(u => u.Label == "cm");
                    Assert.Equal("0", SystemFixture.Command(system, "74", c.ToString(), "0", "0", "0.3"));
                    Assert.InRange(double.Parse(SystemFixture.Command(system, "75", c.ToString(), "0", "0").Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture), 0.29, 0.31);
                    pc.SoundPathUnit = pc.SoundPathUnits.First(u => u.Label == "mm");
                }
                // With the interface gate off, the FPR8A gates panel shows the gate start with the
                // post-trigger offset (post-trigger x 2 / prescaler), as the read-back command does.
                SetAndGet(system, new[] { "49", "1", "4" }, new[] { "50", "1", "4" }, new[] { "42", "1", "8" }, new[] { "43", "1", "8" });
                Assert.Equal("0", SystemFixture.Command(system, "68", "1", "0", "0", "40"));
                double delay = double.Parse(SystemFixture.Command(system, "69", "1", "0", "0").Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
                Assert.InRange(delay, 39, 41);
                using (ivF1FPR8AGates panel = new ivF1FPR8AGates())
                {
                    panel.ElectronicSystem = system;
                    panel.FillGates((ivF1PhysicalChannel)system.PhysicalChannels[1]);
                    C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(panel, "GatesGrid");
                    Assert.Equal(delay.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " mm", grid[0, 4].ToString());
                    Assert.InRange(double.Parse(grid[0, 7].ToString().Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture), -6.5, -5.5);    // threshold set at -6 dB
                }
                // After a post-trigger, the gate set by command and reprogrammed from the channel
                // gate sits at the same place on the AT and FW channels on every board.
                foreach (int c in new[] { 0, 1, 2, 3 })
                {
                    Assert.Equal("0", SystemFixture.Command(system, "42", c.ToString(), "4"));
                    Assert.Equal("0", SystemFixture.Command(system, "68", c.ToString(), "0", "0", "40"));
                    ivF1FocalLaw law = ((ivF1PhysicalChannel)system.PhysicalChannels[c]).ActiveFocalLaw;
                    Assert.Equal(law.ChannelAT.GatesHW(0).Start, law.ChannelFW.GatesHW(0).Start, 6);
                    system.ProgramGate(system.PhysicalChannels[c], 0, false, 0);
                    Assert.Equal(law.ChannelAT.GatesHW(0).Start, law.ChannelFW.GatesHW(0).Start, 6);
                }
                // A channel with AT but no A-scan, so with no FW channel, takes a gate too, also by command.
                foreach (uint k in new[] { 0u, 8u, 16u, 18u })
                {
                    system.CreateSerialSettings(new[] { new ivF1ChannelTable { TX = k, RX = k, Frequency = 125.0, PulseWidth = 100, AT = true, RawAscan = true } }.ToList());
                    Assert.Null(((ivF1PhysicalChannel)system.PhysicalChannels.Single()).ActiveFocalLaw.ChannelFW);
                    Assert.Equal("0", SystemFixture.Command(system, "68", "0", "0", "0", "7"));
                    system.ProgramGate(system.PhysicalChannels[0], 0, false, 0);
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>
        /// Iterative filter on every board; IIR high-pass then narrow band-pass on the FPR8, FPR8A
        /// and FTT2: each design gives its own coefficients, stored in the setting's filter.
        /// </summary>
        [Fact]
        public void FilterCommandsProgramTheIterativeAndIIRFilters()
        {
            ivF1 system = FourModuleChannels();
            try
            {
                foreach (string c in new[] { "0", "1", "2", "3" })
                    SetAndGet(system, new[] { "86", c, "true" }, new[] { "87", c, "True" }, new[] { "88", c, "1" }, new[] { "89", c, "1" }, new[] { "90", c, "3" }, new[] { "91", c, "3" });
                Assert.Equal(WivF1.WF1_FPR8_ITERATIVE_FILTER_MODE.WF1_FPR8_ITERATIVE_FILTER_MODE_AVERAGE, ((ivSettingFPR8A)Setting(system, 1)).IterativeFilter.Mode);   // type 1 is "AVERAGE" in the panels
                foreach (string c in new[] { "0", "1", "2" })
                {
                    SetAndGet(system, new[] { "92", c, "true" }, new[] { "93", c, "True" });
                    Assert.Equal("0", SystemFixture.Command(system, "94", c, "true", "2", "2", "1", "0"));     // high pass 2 MHz, order 2, Butterworth
                    int[] highPass = Coefficients(Setting(system, int.Parse(c)));
                    Assert.Contains(highPass, k => k != 0);
                    // Order 2 keeps the requested type; order 1 has no family to choose and is Bessel.
                    Assert.Equal("BUTTHERWORTH", FilterType(Setting(system, int.Parse(c))));
                    Assert.Equal("0", SystemFixture.Command(system, "94", c, "true", "2", "1", "1", "0"));     // order 1, Butterworth
                    Assert.Equal("BESSEL", FilterType(Setting(system, int.Parse(c))));
                    Assert.Equal("0", SystemFixture.Command(system, "96", c, "true", "5", "1", "2", "1", "0"));  // band pass 5 MHz, narrow
                    Assert.NotEqual(highPass, Coefficients(Setting(system, int.Parse(c))));
                }
                // The FPR8 IIR panel shows the band-pass design; a click on "High pass" sends the
                // high-pass design at the panel's cutoff, which replaces the coefficients.
                Assert.Equal("0", SystemFixture.Command(system, "6", "0", "0"));          // active channel 0 (FPR8)
                using (Form form = new Form())
                {
                    ivF1FPR8IIRFilters panel = new ivF1FPR8IIRFilters();
                    form.Controls.Add(panel);
                    panel.ElectronicSystem = system;
                    form.Show();
                    SystemFixture.Call(panel, "RefreshFilters", system.PhysicalChannels[0]);
                    Assert.True(((CheckBox)SystemFixture.Get(panel, "BandPassCheckButton")).Checked);
                    Assert.Equal(5.0, ((NationalInstruments.UI.WindowsForms.NumericEdit)SystemFixture.Get(panel, "BandPassEdit")).Value);
                    int[] bandPass = Coefficients(Setting(system, 0));
                    CheckBox high = (CheckBox)SystemFixture.Get(panel, "HighPassCheckButton");
                    typeof(CheckBox).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(high, new object[] { System.EventArgs.Empty });
                    ivIIRFilterFPR8 filter = ((ivSettingFPR8)Setting(system, 0)).IIRFilter;
                    Assert.True(filter.HighPass && !filter.PassBand);
                    Assert.NotEqual(bandPass, Coefficients(Setting(system, 0)));
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        static int[] Coefficients(ivSetting setting)
        {
            if (setting is ivSettingFPR8) return (int[])((ivSettingFPR8)setting).IIRFilter.Coeficients.Clone();
            if (setting is ivSettingFPR8A) return (int[])((ivSettingFPR8A)setting).IIRFilter.Coeficients.Clone();
            return (int[])((ivSettingFTT2)setting).IIRFilter.Coeficients.Clone();
        }

        static string FilterType(ivSetting setting)
        {
            if (setting is ivSettingFPR8) return ((ivSettingFPR8)setting).IIRFilter.FilterType.ToString();
            if (setting is ivSettingFPR8A) return ((ivSettingFPR8A)setting).IIRFilter.FilterType.ToString();
            return ((ivSettingFTT2)setting).IIRFilter.FilterType.ToString();
        }

        /// <summary>TCG: enable, mode with reference level, add a point, edit it, remove it.</summary>
        [Fact]
        public void TcgCommandsEditThePointList()
        {
            ivF1 system = FourModuleChannels();
            try
            {
                foreach (string c in new[] { "0", "1", "2" })
                {
                    SetAndGet(system, new[] { "97", c, "true" }, new[] { "98", c, "True" }, new[] { "99", c, "1", "50" }, new[] { "100", c, "1 50" });
                    Assert.Equal("0 0", SystemFixture.Command(system, "105", c));
                    Assert.Equal("0", SystemFixture.Command(system, "101", c));
                    Assert.Equal("0", SystemFixture.Command(system, "101", c));
                    Assert.Equal("0 2", SystemFixture.Command(system, "105", c));
                    SetAndGet(system, new[] { "103", c, "1", "6", "60" }, new[] { "104", c, "1", "6 60" });
                    Assert.Equal("0", SystemFixture.Command(system, "102", c, "1"));
                    Assert.Equal("0 1", SystemFixture.Command(system, "105", c));
                }
                // An FPR8, FPR8A, FTT2 channel with AT but no A-scan, so with no FW channel: mode with reference level, and a point removed.
                foreach (uint board in new[] { 0u, 8u, 16u })
                {
                    system.CreateSerialSettings(new[] { new ivF1ChannelTable { TX = board, RX = board, Frequency = 125.0, PulseWidth = 100, AT = true, RawAscan = true } }.ToList());
                    SetAndGet(system, new[] { "99", "0", "1", "50" }, new[] { "100", "0", "1 50" });
                    Assert.Equal("0", SystemFixture.Command(system, "101", "0"));
                    Assert.Equal("0", SystemFixture.Command(system, "102", "0", "0"));
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>
        /// Board settings by board MAC (pulser voltage, HV off, TX enable, near field, single
        /// probe; FTT2 pulser mode, burst cycles, analog high-pass and pre-amplifier supply), then
        /// the FPR8A board panel: a click on the near-field switch turns it off; a TX probe chosen
        /// from an input's connector menu reaches the physical channel on that input and turns its
        /// UT path by the probe's angle.
        /// </summary>
        [Fact]
        public void BoardSettingsAndProbeAssignment()
        {
            ivF1 system = FourModuleChannels();
            try
            {
                string FPR8 = Mac(system, 0), FPR8A = Mac(system, 8), FTT2 = Mac(system, 16), FPRHF1 = Mac(system, 18);
                foreach (string mac in new[] { FPR8, FPR8A })
                    SetAndGet(system, new[] { "124", mac, "150" }, new[] { "125", mac, "150" }, new[] { "142", mac, "1", "true" }, new[] { "143", mac, "1", "True" },
                        new[] { "150", mac, "true" }, new[] { "151", mac, "True" });
                foreach (string mac in new[] { FPR8, FPR8A, FTT2, FPRHF1 })
                    SetAndGet(system, new[] { "146", mac, "true" }, new[] { "147", mac, "True" }, new[] { "148", mac, "false" }, new[] { "149", mac, "False" });
                SetAndGet(system, new[] { "124", FTT2, "150" }, new[] { "125", FTT2, "150" }, new[] { "126", FTT2, "1" }, new[] { "127", FTT2, "1" },
                    new[] { "128", FTT2, "3" }, new[] { "129", FTT2, "3" }, new[] { "130", FTT2, "1", "2" }, new[] { "131", FTT2, "1", "2" },
                    new[] { "132", FTT2, "1", "true" }, new[] { "133", FTT2, "1", "True" });
                Assert.True(((ivFPR8A)system.RXTX[8].Board).HighVoltageOff);
                // A digital input filter above 15 goes to the board as 15; the input keeps its logical signal.
                ivF1DigitalInput input = ((ivFTT2)system.RXTX[16].Board).GetDigitalInput(0);
                input.LogicalSignalId = 7;
                input.Filter = 20;
                Assert.True(((ivFTT2)system.RXTX[16].Board).Program(input));
                Assert.Equal(new[] { 7u, 15u }, new[] { input.LogicalSignalId, input.Filter });

                mutKernel.mutProbeModule probes = new mutKernel.mutProbeModule();
                probes.AddProbe(new mutKernel.mutProbe { Id = 7, Name = "P7", AngleLongWave = 90 });
                system.ProbeHolder = new mutKernel.mutProbeHolder();
                system.ProbeHolder.AddProbeModule(probes);
                using (Form form = new Form())
                {
                    ivFPR8AControl panel = new ivFPR8AControl();
                    form.Controls.Add(panel);
                    panel.ElectronicSystem = system;
                    panel.FPR8ABoardId = system.RXTX[8].Board.Id;
                    panel.ProbeHolder = system.ProbeHolder;
                    form.Show();
                    panel.RefreshValues();
                    SystemFixture.Call(SystemFixture.Get(panel, "NearFieldSwitch"), "OnClick", System.EventArgs.Empty);      // near field on -> off
                    Assert.False(((ivFPR8A)system.RXTX[8].Board).NearFieldMatchinOn);
                    ivFPR8AChannelControl input0 = ((System.Collections.Generic.List<ivFPR8AChannelControl>)SystemFixture.Get(panel, "m_channels_ctrl"))[0];
                    ContextMenuStrip menu = (ContextMenuStrip)SystemFixture.Get(input0, "ProbeContextMenuStrip");
                    foreach (string image in new[] { "OnTXImageMouseClick", "OnRXImageMouseClick" })    // right click on the image, then the probe
                    {
                        SystemFixture.Call(input0, image, null, new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                        menu.Items.OfType<ToolStripButton>().Single(b => b.Text == "P7").PerformClick();
                    }
                    ivF1PhysicalChannel channel = (ivF1PhysicalChannel)system.PhysicalChannels[1];
                    Assert.Equal(7, channel.TXProbeId);
                    Assert.Equal(7, channel.RXProbeId);
                    Assert.Equal("1,0,0", string.Join(",", new[] { channel.Scan.Shots[0].UTPath.Orientation.X, channel.Scan.Shots[0].UTPath.Orientation.Y, channel.Scan.Shots[0].UTPath.Orientation.Z }.Select(v => System.Math.Round(v, 6).ToString(System.Globalization.CultureInfo.InvariantCulture))));
                    // Post-rectifier on with a 15 MHz RX probe on the FPR8, FPR8A and FTT2 AD panels: above 10 MHz the lightest smoothing, 1, is sent.
                    foreach (int ch in new[] { 0, 1, 2 })
                    {
                        ((ivF1PhysicalChannel)system.PhysicalChannels[ch]).RXProbe = new mutKernel.mutProbe { Frequency = 15 };
                        system.ActivePhysicalChannel = ch;
                        Control ad = ch == 0 ? new ivF1FPR8AD { ElectronicSystem = system } : ch == 1 ? new ivF1FPR8AAD { ElectronicSystem = system } : (Control)new ivF1FTT2AD { ElectronicSystem = system };
                        form.Controls.Add(ad);
                        SystemFixture.Call(SystemFixture.Get(ad, "SwitchPostRectifier"), "OnClick", System.EventArgs.Empty);
                        Assert.Equal(1u, ch == 0 ? ((ivSettingFPR8)Setting(system, 0)).PostRectifiedSmoothing : ch == 1 ? ((ivSettingFPR8A)Setting(system, 1)).PostRectifiedSmoothing : ((ivSettingFTT2)Setting(system, 2)).PostRectifiedSmoothing);
                    }
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        static string Mac(ivF1 system, int key) { return system.RXTX[key].Board.InfoModule.MAC.ToString(); }
    }
}
