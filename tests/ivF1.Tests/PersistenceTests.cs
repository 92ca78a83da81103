using System.IO;
using System.Linq;
using System.Xml;
using ivF1.LogicalSignals.Entities;
using ivKernel;
using Xunit;

namespace ivF1.Tests
{
    public class PersistenceTests
    {
        /// <summary>
        /// A configured system (two channels in serial mode, PRF, KUKA encoders, a logical signal) saved with
        /// ivF1Configuration.SaveFile and ivF1.Serialize loads back into a new system with the same configuration.
        /// </summary>
        [Fact]
        public void ASavedCalibrationLoadsBackIntoANewSystem()
        {
            string file = Path.Combine(Path.GetTempPath(), "ivF1PersistenceTest.cfg");
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("Calibration"));
            ivF1 saved = SystemFixture.Connected(new ivF1KUKADriver());
            try
            {
                saved.AcquisitionManager.CalibrationMode = true;   // calibrations are edited and saved in calibration mode
                Assert.Equal("0 0", SystemFixture.Command(saved, "1", "0", "0", ""));
                Assert.Equal("0 1", SystemFixture.Command(saved, "1", "8", "8", ""));
                Assert.Equal("0", SystemFixture.Command(saved, "3"));           // ProgramChannels
                Assert.Equal("0", SystemFixture.Command(saved, "17", "200"));   // SetAcqPRF
                ((ivF1KUKADriver)saved.WPCProvider).ClockEncoderId = 1;
                ivF1LogicalSignalType up = saved.SignalManager.GetRegisteredTypes().First(t => t.UniqueId == ivF1LogicalSignalType.Id.ChannelSelectorUp);
                saved.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(up, "up", new ivF1PhysicalSignalRange(3, 3)));
                Assert.True(saved.F1Configuration.SaveFile(file));
                saved.Serialize(root, doc);
                saved.PhysicalChannels[1].Serialize(root, doc);
            }
            finally { saved.Disconnect(); saved.PhysicalDisconnected(); saved.Dispose(); }

            ivF1 loaded = SystemFixture.Connected(new ivF1KUKADriver());
            try
            {
                Assert.True(loaded.F1Configuration.LoadFile(file));
                loaded.DeSerialize(root);
                loaded.SolveIdentifiers();
                Assert.True(loaded.Program());
                ivFSC fsc = loaded.F1Configuration.ElectronicConfiguration;
                Assert.Equal(200, loaded.F1Configuration.AcquisitionPRF);
                Assert.Equal(2, fsc.Settings.Count);
                Assert.Equal(2, fsc.TimeSlots.Count);
                Assert.Equal(1, ((ivF1KUKADriver)loaded.WPCProvider).ClockEncoderId);
                Assert.Equal("up", loaded.SignalManager.GetLogicalSignals().Single().Name);
                ivF1PhysicalChannel channel = new ivF1PhysicalChannel(loaded, new mutKernel.mutMeasureUnits());
                channel.DeSerialize(root);
                Assert.Equal(root["PhysicalChannel"]["F1PhysicalChannel"].Attributes["SettingRxId"].Value, channel.RXId.ToString());
            }
            finally { loaded.Disconnect(); loaded.PhysicalDisconnected(); loaded.Dispose(); File.Delete(file); }
        }

        /// <summary>The Advanced panel's SettingsUp file: saved by one system, read again when a system connects in calibration mode.</summary>
        [Fact]
        public void TheSettingsUpFileIsReadOnAConnectInCalibrationMode()
        {
            string folder = Path.Combine(System.Windows.Forms.Application.StartupPath, "Equipments");
            Directory.CreateDirectory(folder);   // the host's installation folder of the driver
            ivF1 saved = SystemFixture.Connected();
            try
            {
                saved.F1Configuration.ElectronicConfiguration.DigitalInputs[2].Filter = 7;
                saved.SaveSettingsUp();
            }
            finally { saved.Disconnect(); saved.PhysicalDisconnected(); saved.Dispose(); }

            ivF1 loaded = new ivF1(1, null);
            loaded.AcquisitionManager = new ivAcquisitionManager(loaded);
            loaded.AcquisitionManager.CalibrationMode = true;
            try
            {
                loaded.Connect();
                loaded.PhysicalConnected();
                Assert.Equal(7u, loaded.F1Configuration.ElectronicConfiguration.DigitalInputs[2].Filter);
            }
            finally { loaded.Disconnect(); loaded.PhysicalDisconnected(); loaded.Dispose(); File.Delete(Path.Combine(folder, "SettingsUp.setting")); }
        }
    }
}
