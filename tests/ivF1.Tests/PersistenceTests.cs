/*
 * Two xUnit tests save a system's state and read it back into a new system. The first test
 * configures a connected system by command and writes it to a configuration file and to an
 * in-memory XML tree. It then disposes that system and loads both into a fresh one, rebuilding
 * physical channels from the XML before programming and checking them. The second test saves
 * SettingsUp from one system and checks that a second system, put in calibration mode before it
 * connects, reads the file back.
 */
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
        /// A configured system (two channels in serial mode with their gains, PRF, KUKA encoders, a logical signal) saved with
        /// ivF1Configuration.SaveFile, ivF1.Serialize and each physical channel's Serialize loads back into a new system
        /// with the same configuration, and its physical channels answer their settings by command.
        /// </summary>
        [Fact]
        public void ASavedCalibrationLoadsBackIntoANewSystem()
        {
            string file = Path.Combine(Path.GetTempPath(), "ivF1PersistenceTest.cfg");
            XmlDocument doc = new XmlDocument();
            // The XML document outlives the first system, and its root is what carries the
            // serialized state to the second one.
            XmlNode root = doc.AppendChild(doc.CreateElement("Calibration"));
            ivF1 saved = SystemFixture.Connected(new ivF1KUKADriver());
            try
            {
                Assert.True(saved.F1Configuration.SaveFile(file));   // no programming mode chosen yet: no timeslot association
                Assert.True(saved.F1Configuration.LoadFile(file));
                saved.AcquisitionManager.CalibrationMode = true;   // calibrations are edited and saved in calibration mode
                // Each add-channel reply is status 0 followed by the new channel's index, 0 for
                // the first and 1 for the second.
                Assert.Equal("0 0", SystemFixture.Command(saved, "1", "0", "0", ""));
                Assert.Equal("0 1", SystemFixture.Command(saved, "1", "8", "8", ""));
                Assert.Equal("0", SystemFixture.Command(saved, "3"));           // ProgramChannels
                Assert.Equal("0", SystemFixture.Command(saved, "26", "0", "23.5"));   // SetAnalogGain
                Assert.Equal("0", SystemFixture.Command(saved, "26", "1", "41"));
                Assert.Equal("0", SystemFixture.Command(saved, "17", "200"));   // SetAcqPRF
                ((ivF1KUKADriver)saved.WPCProvider).ClockEncoderId = 1;
                // First throws if no registered type has the ChannelSelectorUp id.
                ivF1LogicalSignalType up = saved.SignalManager.GetRegisteredTypes().First(t => t.UniqueId == ivF1LogicalSignalType.Id.ChannelSelectorUp);
                saved.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(up, "up", new ivF1PhysicalSignalRange(3, 3)));
                Assert.True(saved.F1Configuration.SaveFile(file));
                // The system node is written before the channel nodes, and the loading side reads
                // them back in that same order.
                saved.Serialize(root, doc);
                foreach (ivPhysicalChannel channel in saved.PhysicalChannels)
                    channel.Serialize(root, doc);
            }
            finally { saved.Disconnect(); saved.PhysicalDisconnected(); saved.Dispose(); }

            ivF1 loaded = SystemFixture.Connected(new ivF1KUKADriver());
            try
            {
                Assert.True(loaded.F1Configuration.LoadFile(file));
                // The system state is restored before any channel exists, because the channels are
                // rebuilt from the XML below.
                loaded.DeSerialize(root);
                // Each PhysicalChannel node becomes a new channel, added in document order, so
                // channel 0 again carries gain 23.5.
                foreach (XmlNode node in root.SelectNodes("PhysicalChannel"))
                {
                    ivF1PhysicalChannel channel = new ivF1PhysicalChannel(loaded, loaded.AcquisitionManager.Planning.MeasureUnits);
                    channel.DeSerialize(node);
                    loaded.PhysicalChannels.Add(channel);
                }
                // Identifiers are resolved only after every channel is in the list, and before
                // Program relies on them.
                loaded.SolveIdentifiers();
                Assert.True(loaded.Program());
                ivFSC fsc = loaded.F1Configuration.ElectronicConfiguration;
                Assert.Equal(200, loaded.F1Configuration.AcquisitionPRF);
                // The two added channels give two settings and two time slots.
                Assert.Equal(2, fsc.Settings.Count);
                Assert.Equal(2, fsc.TimeSlots.Count);
                Assert.Equal(1, ((ivF1KUKADriver)loaded.WPCProvider).ClockEncoderId);
                Assert.Equal("up", loaded.SignalManager.GetLogicalSignals().Single().Name);
                Assert.Equal("0 23.5", SystemFixture.Command(loaded, "27", "0"));   // GetAnalogGain of each loaded channel
                Assert.Equal("0 41", SystemFixture.Command(loaded, "27", "1"));
            }
            finally { loaded.Disconnect(); loaded.PhysicalDisconnected(); loaded.Dispose(); File.Delete(file); }
        }

        /// <summary>The Advanced panel's SettingsUp file: saved by one system, read again when a system connects in calibration mode.</summary>
        [Fact]
        public void TheSettingsUpFileIsReadOnAConnectInCalibrationMode()
        {
            string file = SystemFixture.SettingsUpFile();
            ivF1 saved = SystemFixture.Connected();
            try
            {
                // The filter of digital input 2 is set to 7, a value that the assertion below can
                // only see if it came from the file.
                saved.F1Configuration.ElectronicConfiguration.DigitalInputs[2].Filter = 7;
                saved.SaveSettingsUp();
            }
            finally { saved.Disconnect(); saved.PhysicalDisconnected(); saved.Dispose(); }

            // The system is built by hand rather than through SystemFixture.Connected, so
            // calibration mode is on before Connect reads the file.
            ivF1 loaded = new ivF1(1, null);
            loaded.AcquisitionManager = new ivAcquisitionManager(loaded);
            loaded.AcquisitionManager.CalibrationMode = true;
            try
            {
                loaded.Connect();
                loaded.PhysicalConnected();
                // The literal is unsigned because Filter is compared as a uint.
                Assert.Equal(7u, loaded.F1Configuration.ElectronicConfiguration.DigitalInputs[2].Filter);
            }
            finally { loaded.Disconnect(); loaded.PhysicalDisconnected(); loaded.Dispose(); File.Delete(file); }
        }
    }
}
