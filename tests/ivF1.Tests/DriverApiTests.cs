/*
 * Checks the driver-API layer and the command description file. A recording driver is installed as
 * the factory's custom driver; an FTT2 filter setting is then sent through the command processor
 * and must reach it, and it must survive an XML save and load of the board. Once the custom driver
 * is cleared, the factory falls back to the simulation instance. A direct call on the native
 * driver must fail for lack of its library. The F1Info.xml file must appear on connect, and the
 * manager's info must drop on disconnect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using F1;
using ivF1.DriverApi.Implementations;
using ivF1.DriverApi.Interfaces;
using ivF1Commands.Entities;
using Xunit;

namespace ivF1.Tests
{
    public class DriverApiTests
    {
        /// <summary>A custom driver API that records each command it is sent and accepts it.</summary>
        class RecordingDriverApi : IivF1DriverApi
        {
            /// <summary>
            /// Each accepted command as "id provider index value", in call order.
            /// </summary>
            public readonly List<string> Sent = new List<string>();
            /// <summary>
            /// Formats the four fields separated by spaces and always answers OK, so no command
            /// sent through this driver fails.
            /// </summary>
            DRVF1_ERROR_T Record(DRVF1_COMMAND_T id, uint provider, uint index, object value)
            {
                // The lock keeps concurrent calls from adding to the list at the same time.
                lock (Sent) Sent.Add(string.Format("{0} {1} {2} {3}", id, provider, index, value));
                return DRVF1_ERROR_T.DRVF1_ERROR_OK;
            }
            /// <summary>
            /// The ref value is only recorded and never written back, so a read through this driver
            /// returns whatever value the caller passed in.
            /// </summary>
            public DRVF1_ERROR_T SendBoolCommand(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref bool d, uint t) { return Record(c, p, i, d); }
            public DRVF1_ERROR_T SendStringCommand(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, string d, uint t) { return Record(c, p, i, d); }
            /// <summary>
            /// A null value formats as an empty string, so a void command is recorded with a
            /// trailing space after the index.
            /// </summary>
            public DRVF1_ERROR_T SendVoidCommand(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, uint t) { return Record(c, p, i, null); }
            public DRVF1_ERROR_T SendByteCommand(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref byte d, uint t) { return Record(c, p, i, d); }
            public DRVF1_ERROR_T SendSByteCommand(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref sbyte d, uint t) { return Record(c, p, i, d); }
            public DRVF1_ERROR_T SendUInt16Command(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref ushort d, uint t) { return Record(c, p, i, d); }
            public DRVF1_ERROR_T SendInt16Command(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref short d, uint t) { return Record(c, p, i, d); }
            public DRVF1_ERROR_T SendUInt32Command(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref uint d, uint t) { return Record(c, p, i, d); }
            public DRVF1_ERROR_T SendInt32Command(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, ref int d, uint t) { return Record(c, p, i, d); }
            /// <summary>
            /// Records the length rather than the data object.
            /// </summary>
            public DRVF1_ERROR_T SendStructCommand(DRVF1_COMMAND_ACCESS_T a, DRVF1_COMMAND_T c, uint p, uint i, uint l, object d, uint t) { return Record(c, p, i, l); }
        }

        [Fact]
        public void FTT2ChannelSettingsProgramThroughTheCustomDriverAndSaveAndLoad()
        {
            // The factory is a shared instance, so the custom driver set here stays in force until
            // the finally block clears it.
            ivF1DriverApiFactory factory = ivF1DriverApiFactory.Instance;
            RecordingDriverApi driver = new RecordingDriverApi();
            factory.CurrentConfiguration.CustomDriverApi = driver;
            ivF1 system = SystemFixture.Connected();
            try
            {
                // RXTX key 16 is the FTT2 board; its MAC is the address the board commands take.
                ivFTT2 board = (ivFTT2)system.RXTX[16].Board;
                uint mac = board.InfoModule.MAC;
                CommandServer.ivF1CommandProcessor commands = WrapperFixture.Commands(system);
                Assert.Equal(ivF1CommandError.ERR_SUCCESS, commands.SetHighPassAnalogFilterFrequency(mac, 2, 1).Error);
                // The expected line follows the Record format: command name, the MAC as provider,
                // then index 1 and value 1.
                Assert.Contains(string.Format("DRVF1_COMMAND_FTT2M_HIGH_PASS_ANALOG_FILTER_FREQUENCY {0} 1 1", mac), driver.Sent);

                XmlDocument doc = new XmlDocument();
                // Serialize appends the board's own element under the new root; the load below
                // looks for a child named FTT2.
                board.Serialize(doc.AppendChild(doc.CreateElement("Configuration")), doc);
                // Sets the value to 0 after the save, so reading 1 back proves that DeSerialize
                // reapplied the saved setting.
                commands.SetHighPassAnalogFilterFrequency(mac, 2, 0);
                board.DeSerialize(doc.DocumentElement["FTT2"]);
                Assert.Equal(1, commands.GetHighPassAnalogFilterFrequency(mac, 2).Value);
            }
            finally
            {
                // Clearing the driver before disconnecting keeps later tests from running through
                // the recording driver.
                factory.CurrentConfiguration.CustomDriverApi = null;
                system.Disconnect();
                system.PhysicalDisconnected();
            }
            // With no custom driver set, the factory hands out the simulation singleton.
            Assert.Same(ivF1DriverApiSimulation.Instance, factory.GetDriverApi());
        }

        /// <summary>A read of the SNS calibration, a byte array, is marshalled and reaches the native driver (absent here).</summary>
        [Fact]
        public void TheSNSCalibrationBytesReachTheNativeDriver()
        {
            // This call goes to ivF1DriverApi.Instance directly, not through the factory; a
            // DllNotFoundException shows that the 4-byte array was passed on as far as the native
            // library call.
            Assert.Throws<DllNotFoundException>(() => ivF1DriverApi.Instance.SendStructCommand(DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_R,
                DRVF1_COMMAND_T.DRVF1_COMMAND_SET_SNS_CALIBRATION, 0, 0, 4, new byte[4]));
        }
    }

    public class CommandDescriptionTests
    {
        [Fact]
        public void TheDriverWritesF1InfoOnConnectAndTheManagerReadsIt()
        {
            // The file is deleted first, so its existence afterwards can only come from this
            // connect.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "F1Info.xml");
            File.Delete(path);
            ivF1 system = SystemFixture.Connected();
            try
            {
                // The manager is a non-public instance property, so it is read by reflection.
                ivF1CommandDescriptionManager manager = (ivF1CommandDescriptionManager)typeof(ivF1).GetProperty("CommandDescriptionManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
                Assert.True(File.Exists(path));
                Assert.True(manager.HasInfo);
                system.Disconnect();
                // Disconnect alone clears the loaded info; the finally block then disconnects a
                // second time.
                Assert.False(manager.HasInfo);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
