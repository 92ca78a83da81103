using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using ivF1.LogicalSignals.Entities;
using ivF1.LogicalSignals.Exceptions;
using Xunit;

namespace ivF1.Tests
{
    /// <summary>Reaches what the plug-in keeps internal: its wrapper, its command processor and its channel table.</summary>
    static class WrapperFixture
    {
        public static WivF1.WivF1 Wrapper(ivF1 system)
        {
            return (WivF1.WivF1)typeof(ivF1).GetField("m_wrapper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
        }

        public static CommandServer.ivF1CommandProcessor Commands(ivF1 system)
        {
            object server = system.GetLogicCommandServer();
            return (CommandServer.ivF1CommandProcessor)server.GetType().GetField("CommandProcessor").GetValue(server);
        }

        /// <summary>Connected system with one A-scan channel per FTT2 receiver (table keys 16, 17), programmed.</summary>
        public static ivF1 WithTwoFTT2Channels()
        {
            ivF1 system = SystemFixture.Connected();
            CommandServer.ivF1CommandProcessor commands = Commands(system);
            commands.AddChannel(16, 16, "");
            commands.AddChannel(17, 17, "");
            foreach (ivF1ChannelTable channel in (List<ivF1ChannelTable>)typeof(ivF1).GetField("Channels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system))
                channel.ACQAscan = true;
            commands.ProgramChannels();
            return system;
        }

        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(10);
            return condition();
        }
    }

    public class SignalsTests
    {
        [Fact]
        public void ChannelSelectorUpPulseSelectsTheNextChannelAndSurvivesSaveAndLoad()
        {
            ivF1 system = WrapperFixture.WithTwoFTT2Channels();
            try
            {
                var types = system.SignalManager.GetRegisteredTypes();
                Assert.Contains(types, t => t.UniqueId == ivF1LogicalSignalType.Id.GainControlUpDown);
                ivF1LogicalSignalType up = types.First(t => t.UniqueId == ivF1LogicalSignalType.Id.ChannelSelectorUp);
                system.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(up, "up", new ivF1PhysicalSignalRange(3, 3)));
                Assert.Throws<ivF1LogicalSignalUniqueException>(() => system.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(up, "up2", new ivF1PhysicalSignalRange(5, 5))));
                Assert.Throws<ivF1LogicalSignalRangeException>(() => system.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(types[0], "off", new ivF1PhysicalSignalRange(2, 3))));

                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.AppendChild(doc.CreateElement("Calibration"));
                system.Serialize(root, doc);
                system.SignalManager.RemoveAllLogicalSignals();
                system.DeSerialize(root);
                Assert.Equal("up", system.SignalManager.GetLogicalSignals().Single().Name);

                Assert.Equal(0, system.ActivePhysicalChannel);
                WrapperFixture.Wrapper(system).DiscoveredSystem.GetDigitalInput(3).Value = 1;
                Assert.True(WrapperFixture.WaitFor(() => system.ActivePhysicalChannel == 1));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        [Fact]
        public void TheLogicalSignalsPanelAddsAStoreOffSignalThatReachesTheWrapper()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                // Created as the panel sets create it: after the system connected; then a reconnect.
                LogicalSignals.GUI.ivF1LogicalSignalsControl panel = new LogicalSignals.GUI.ivF1LogicalSignalsControl { ElectronicSystem = system };
                system.Disconnect();
                system.PhysicalDisconnected();
                system.Connect();
                system.PhysicalConnected();
                System.Windows.Forms.ComboBox types = (System.Windows.Forms.ComboBox)panel.Controls.Find("LogicalSignalTypeComboBox", true).Single();
                Assert.Equal(system.SignalManager.GetRegisteredTypes().Count, types.Items.Count);
                types.SelectedIndex = 0;
                ((System.Windows.Forms.ComboBox)panel.Controls.Find("PhysicalSignalFirstComboBox", true).Single()).SelectedIndex = 5;
                ((System.Windows.Forms.ComboBox)panel.Controls.Find("PhysicalSignalLastComboBox", true).Single()).SelectedIndex = 5;
                panel.Controls.Find("LogicalSignalNameTextBox", true).Single().Text = "store off";
                typeof(LogicalSignals.GUI.ivF1LogicalSignalsControl).GetMethod("AddButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty });

                Assert.Equal(ivF1LogicalSignalType.Id.StoreOff, system.SignalManager.GetLogicalSignals().Single().Type.UniqueId);
                ivF1Module board = system.F1Configuration.ElectronicConfiguration.GetAllModules()[1];
                Assert.True(WrapperFixture.Wrapper(system).IsStoreOffSignal(board.InfoModule.MAC, 1));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
