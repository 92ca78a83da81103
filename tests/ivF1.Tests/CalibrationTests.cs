using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ivKernel;
using mutKernel;
using Xunit;

namespace ivF1.Tests
{
    public class CalibrationTests
    {
        /// <summary>
        /// Adds one FPR8 channel with its RAW A-scan on (the Channels grid's RAW cell) and programs it.
        /// </summary>
        internal static ivF1PhysicalChannel ProgramOneChannel(ivF1 system)
        {
            Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", ""));   // AddChannel
            WrapperFixture.Channels(system)[0].RawAscan = true;
            Assert.Equal("0", SystemFixture.Command(system, "3"));                    // ProgramChannels
            return (ivF1PhysicalChannel)system.PhysicalChannels[0];
        }

        /// <summary>
        /// The licensed calibration panel shows the conventional view for the programmed FPR8 channel and
        /// calibrates it by one echo with the typed velocity; the one- and two-echo commands (velocities
        /// in m/s) for ACQ, RAW and interface gate set the sound-path origin, resolution and velocity; the sound-speed calibration halves the speed for the ECHO2
        /// techniques; two echoes are measured on the AT channel; the report and the save status; the interface gate target shows the gate's own echo mode.
        /// </summary>
        [Fact]
        public void ConventionalChannelIsCalibratedByOneAndTwoEchoes()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (Form form = new Form())
                {
                    ivF1CalibrationControl panel = new ivF1CalibrationControl();
                    panel.ElectronicSystem = system;
                    form.Controls.Add(panel);
                    form.Show();
                    ivF1PhysicalChannel channel = ProgramOneChannel(system);
                    Assert.True(SystemFixture.Find<Control>(panel, "ivF1ConventionalChannelCalibration").Visible);
                    Assert.False(SystemFixture.Find<Control>(panel, "ivF1ArrayChannelCalibration").Visible);
                    ivF1FocalLaw law = channel.ActiveFocalLaw;
                    double fs = law.ChannelFW.DigitalizationFrequency * 1e6;

                    // On the panel: 3230 m/s typed, the echo at sample 200 lies at 25 mm; the base unit is mm/s.
                    Control conventional = SystemFixture.Find<Control>(panel, "ivF1ConventionalChannelCalibration");
                    SystemFixture.Find<ComboBox>(conventional, "CalibrationModeComboBox").SelectedIndex = 0;   // one echo
                    SystemFixture.Call(conventional, "OnCalibrationMode", null, System.EventArgs.Empty);
                    SystemFixture.Find<NationalInstruments.UI.WindowsForms.NumericEdit>(conventional, "VelocityTextBox").Value = 3230;
                    SystemFixture.Find<NationalInstruments.UI.WindowsForms.NumericEdit>(conventional, "SampleEchoNumericUpDown").Value = 200;
                    SystemFixture.Find<Control>(conventional, "PositionEchoTextBox").Text = "25";
                    SystemFixture.Call(conventional, "OnCalibrate", null, System.EventArgs.Empty);
                    Assert.Equal(3230000 / fs, law.ChannelFW.CalSoundPathResolution, 9);

                    Assert.Equal("0", SystemFixture.Command(system, "162", "0", "5920", "100", "10", "False"));   // CalibrateACQOneEcho, m/s
                    Assert.Equal(5920000 / fs, law.ChannelFW.CalSoundPathResolution, 9);
                    Assert.Equal(10 - 100 * 5920000 / fs, law.ChannelFW.SoundPathOrigin, 9);

                    // Edited echo samples put the cursors at their sound paths: sample 100 at 10 mm, 300 two hundred resolutions on.
                    SystemFixture.Find<ComboBox>(conventional, "CalibrationModeComboBox").SelectedIndex = 1;   // two echoes
                    SystemFixture.Call(conventional, "OnCalibrationMode", null, System.EventArgs.Empty);
                    SystemFixture.Find<NationalInstruments.UI.WindowsForms.NumericEdit>((Control)SystemFixture.Get(conventional, "m_echo1"), "SampleEchoNumericUpDown").Value = 100;
                    SystemFixture.Find<NationalInstruments.UI.WindowsForms.NumericEdit>((Control)SystemFixture.Get(conventional, "m_echo2"), "SampleEchoNumericUpDown").Value = 300;
                    Assert.Equal(10, law.ChannelFW.SoundPathCursor1, 9);
                    Assert.Equal(10 + 200 * 5920000 / fs, law.ChannelFW.SoundPathCursor2, 9);
                    SystemFixture.Find<ComboBox>(conventional, "CalibrationModeComboBox").SelectedIndex = 0;   // back to one echo
                    SystemFixture.Call(conventional, "OnCalibrationMode", null, System.EventArgs.Empty);
                    Assert.Equal("0 12500", SystemFixture.Command(system, "163", "0", "100", "300", "10", "30", "False"));
                    Assert.Equal("0 0", SystemFixture.Command(system, "168", "0"));                             // GetACQSoundPathOrigin
                    Assert.Equal(0.1, law.ChannelAT.CalSoundPathResolution, 9);
                    Assert.Equal("0", SystemFixture.Command(system, "164", "0", "5920", "100", "10"));         // RAW one echo
                    Assert.StartsWith("0 ", SystemFixture.Command(system, "165", "0", "100", "300", "10", "30"));
                    Assert.Equal(10, law.ChannelRAW.SampleToSoundPath(100 * law.ChannelRAW.DigitalizationFrequency / law.ChannelFW.DigitalizationFrequency / law.ChannelRAW.CurrentFactorCompression), 6);
                    Assert.Equal("0", SystemFixture.Command(system, "166", "0", "5920", "100", "10"));         // IG one echo
                    Assert.StartsWith("0 ", SystemFixture.Command(system, "167", "0", "100", "300", "10", "30"));
                    Assert.Equal("12", SystemFixture.Command(system, "163", "0", "100", "100", "10", "30", "False").Split(' ')[0]);

                    double distance;
                    Assert.True(system.MeasureTwoEchoes(channel, 0, new mutEcho { Sample = 100 }, new mutEcho { Sample = 300 }, out distance, 0));
                    Assert.Equal(20, distance, 9);
                    Assert.True(system.CalibrateWithSoundSpeed(5920000, channel, law.ChannelFW, ivACQChannel.CALIBRATION_TECHNIQUE.AUTO_MAX_ECHO2, 0));
                    Assert.Equal(2960000 / fs, law.ChannelFW.CalSoundPathResolution, 9);
                    Assert.Equal(5920000, law.ChannelFW.MaterialSoundSpeed);

                    // A sample and its sound path map onto each other with an extra delay too.
                    law.ChannelFW.SoundPathExtraDelay = 3;
                    Assert.Equal(250, law.ChannelFW.SoundPathToSample(law.ChannelFW.SampleToSoundPath(250, true), true), 9);

                    Assert.Equal("0", SystemFixture.Command(system, "26", "0", "23.5"));                           // SetAnalogGain
                    mutCalibrationReportNode node = system.CreateCalibrationReport().Nodes.Last();
                    Assert.Equal("125", node.Nodes.First(n => n.Id == "SAMPFREQ").Value);
                    Assert.Equal((23.5).ToString(), node.Nodes.First(n => n.Id == "GAIN").Value);
                    Assert.Equal((10.1).ToString(), node.Nodes.First(n => n.Id == "SMOOTHING").Value);   // smoothing 0, as the AD panel shows it
                    Assert.True(system.GetSaveCalibrationStatus().CanSave);

                    // With the interface gate on, the IG target shows the gate's two echoes although RAW is in one echo.
                    ((ivSettingFPR8)channel.SettingRX).InterfaceGate.Enable = true;
                    law.ChannelRAW.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                    ((ivF1InterfaceGate)law.ChannelRAW.InterfaceGate).CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAl_TWO_ECHOES;
                    SystemFixture.Find<ComboBox>(conventional, "ComboBoxChannelCalibrated").SelectedIndex = 2;   // IG
                    SystemFixture.Call(conventional, "ComboBoxChannelCalibrated_SelectionChangeCommitted", null, System.EventArgs.Empty);
                    Assert.Equal(2, SystemFixture.Find<Control>(conventional, "EchoPanels").Controls.Count);
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>
        /// The save-calibration status refuses while the General panel (licensed, created here) holds an
        /// equalisation channel; its correction deletes them and saving may go on.
        /// </summary>
        [Fact]
        public void SaveIsRefusedWhileEqualisationChannelsExist()
        {
            ivF1 system = PhasedArrayTests.ConnectedWithArrayProbe();
            try
            {
                system.AcquisitionManager.Planning.DirectoryPaths.DataPath = System.IO.Path.GetTempPath();   // as the host sets it
                Assert.True(system.CreateControlPanels(CONTROLS_PANELS_MODE.Default));
                ivF1GeneralControl general = system.ControlPanelsVisuals.OfType<ivF1GeneralControl>().Single();
                Assert.NotNull(general.CreateElectronicEqualisationChannel(PhasedArrayTests.Board(system), 0, 15));
                ivSaveCalibrationStatus status = system.GetSaveCalibrationStatus();
                Assert.False(status.CanSave);
                status.CorrectionAction();
                Assert.True(system.GetSaveCalibrationStatus().CanSave);
            }
            finally
            {
                List<UserControl> panels = system.ControlPanelsVisuals.ToList();   // the host disposes the panels it took
                system.DestroyControlPanels();
                panels.ForEach(p => p.Dispose());
                system.Disconnect(); system.PhysicalDisconnected();
            }
        }
    }
}
