/*
 * Two tests over the logical-signal manager. The first puts a ChannelSelectorUp signal on physical
 * input 3 and checks that the manager rejects both a second signal of that type and a range that
 * overlaps it. It then saves and reloads the system, raises input 3 on the wrapper's simulated
 * system, and waits for the active channel to move from 0 to 1. The second test fills in the
 * logical signals panel's controls by name to add a StoreOff signal, then checks that the wrapper
 * marks the input on the second module.
 */
using System;
using System.Linq;
using System.Xml;
using ivF1.LogicalSignals.Entities;
using ivF1.LogicalSignals.Exceptions;
using Xunit;

namespace ivF1.Tests
{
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
                // Rejected even on the free range 5..5, because a ChannelSelectorUp signal already
                // exists.
                Assert.Throws<ivF1LogicalSignalUniqueException>(() => system.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(up, "up2", new ivF1PhysicalSignalRange(5, 5))));
                // Range 2..3 overlaps the 3..3 already held by "up", so this add is rejected
                // whatever the type.
                Assert.Throws<ivF1LogicalSignalRangeException>(() => system.SignalManager.AddLogicalSignal(new ivF1LogicalSignal(types[0], "off", new ivF1PhysicalSignalRange(2, 3))));

                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.AppendChild(doc.CreateElement("Calibration"));
                system.Serialize(root, doc);
                // Cleared before loading, so the single signal found afterwards comes from the
                // XML; Single also shows that neither rejected add was kept.
                system.SignalManager.RemoveAllLogicalSignals();
                system.DeSerialize(root);
                Assert.Equal("up", system.SignalManager.GetLogicalSignals().Single().Name);

                Assert.Equal(0, system.ActivePhysicalChannel);
                WrapperFixture.Wrapper(system).DiscoveredSystem.GetDigitalInput(3).Value = 1;
                // The channel change does not happen at once, so WaitFor polls up to 200 times at
                // 10 ms intervals.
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
                // Reconnecting after the panel is created makes the panel's type list reflect the
                // types registered after the reconnect.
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
                // The add handler is private, so it is called through reflection, with no sender.
                SystemFixture.Call(panel, "AddButton_Click", null, EventArgs.Empty);

                // Index 0 of the type list is the StoreOff type.
                Assert.Equal(ivF1LogicalSignalType.Id.StoreOff, system.SignalManager.GetLogicalSignals().Single().Type.UniqueId);
                ivF1Module board = system.F1Configuration.ElectronicConfiguration.GetAllModules()[1];
                Assert.True(WrapperFixture.Wrapper(system).IsStoreOffSignal(board.InfoModule.MAC, 1));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
