using System.Linq;
using System.Windows.Forms;
using ivF1.MachineTool.Implementations;
using Xunit;

namespace ivF1.Tests
{
    public class ChannelsTests
    {
        /// <summary>
        /// The General panel's Channels tab: two channels added with the Add button, the second
        /// moved to the FPR8A board by the TX/RX commands, the mode set to Parallel (No DDR) and
        /// "Program" pressed: two physical channels sharing one time slot, as their receivers
        /// are on different boards, and nothing left pending; a deleted channel comes back when
        /// the changes are discarded.
        /// </summary>
        [Fact]
        public void ProgramButtonBuildsTheChannelTableInParallelMode()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (Form form = new Form())
                {
                    ivF1GeneralControl panel = SystemFixture.ShowGeneralPanel(system, form);
                    SystemFixture.Find<Button>(panel, "NewChannelStripButton").PerformClick();
                    SystemFixture.Find<Button>(panel, "NewChannelStripButton").PerformClick();
                    Assert.Equal("2", SystemFixture.Find<Control>(panel, "NumbersOfChannels").Text);
                    SystemFixture.Find<Control>(panel, "NumbersOfChannels").Text = "200";   // above 128: refused with Return, then the field is left
                    SystemFixture.Call(panel, "NumbersOfChannels_KeyDown", null, new KeyEventArgs(Keys.Return));
                    SystemFixture.Call(panel, "OnNumbersOfChannelsLeave", null, System.EventArgs.Empty);
                    Assert.Equal(2, WrapperFixture.Channels(system).Count);
                    Assert.Equal("0", SystemFixture.Command(system, "10", "1", "8"));   // SetRxPhysicalChannel: channel 2 on FPR8A input 1
                    Assert.Equal("0", SystemFixture.Command(system, "8", "1", "8"));    // SetTxPhysicalChannel
                    Assert.Equal("0", SystemFixture.Command(system, "19", "1"));        // SetChannelsMode: Parallel No DDR
                    Assert.Equal(1, SystemFixture.Find<ComboBox>(panel, "ComboModeSettings").SelectedIndex);
                    Assert.True(panel.ChannelsChanged);

                    SystemFixture.Find<Button>(panel, "ApplyChannelsButton").PerformClick();

                    Assert.Equal(2, system.PhysicalChannels.Count);
                    Assert.Single(system.F1Configuration.ElectronicConfiguration.TimeSlots);
                    Assert.Equal(2, system.F1Configuration.ElectronicConfiguration.TimeSlots[0].Settings.Count);
                    Assert.False(panel.ChannelsChanged);

                    SystemFixture.Find<Button>(panel, "DeleteChannelStripButton").PerformClick();
                    Assert.Equal("1", SystemFixture.Find<Control>(panel, "NumbersOfChannels").Text);
                    Assert.Equal("0", SystemFixture.Command(system, "4"));              // DiscardChannelChanges
                    Assert.Equal("2", SystemFixture.Find<Control>(panel, "NumbersOfChannels").Text);
                    Assert.False(panel.ChannelsChanged);
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    
        /// <summary>Programming a table whose last channel was removed leaves no channel, setting or time slot.</summary>
        [Fact]
        public void ProgramChannelsWithAnEmptyTableClearsTheChannels()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", ""));   // AddChannel
                Assert.Equal("0", SystemFixture.Command(system, "3"));                   // ProgramChannels
                Assert.Equal("0", SystemFixture.Command(system, "2", "0"));              // RemoveChannel
                Assert.Equal("0", SystemFixture.Command(system, "3"));
                Assert.Empty(system.PhysicalChannels);
                Assert.Empty(system.F1Configuration.ElectronicConfiguration.Settings);
                Assert.Empty(system.F1Configuration.ElectronicConfiguration.TimeSlots);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        /// <summary>
        /// The console alone, no General panel: a tool condition before any channel table does
        /// not stop Program(); two channels on different boards programmed in Parallel, then in
        /// Parallel DDR, share one time slot, and each metachannel keeps one entry per channel.
        /// </summary>
        [Fact]
        public void ProgramChannelsCommandInParallelModesSharesOneTimeSlot()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                system.ActiveChannelConditionManager.AddCondition(new ivF1MachineToolActiveChannelCondition("T1", F1Enums.F1_MACHINE_TOOL_ENUM.F1_MT_TOOL_1, F1Enums.F1_MACHINE_TOOL_ENUM.ANY));
                Assert.True(system.Program());
                Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", ""));   // AddChannel: FPR8 input 1
                Assert.Equal("0 1", SystemFixture.Command(system, "1", "8", "8", ""));   // AddChannel: FPR8A input 1
                foreach (string mode in new[] { "1", "2" })                               // SetChannelsMode: Parallel, Parallel DDR
                {
                    Assert.Equal("0", SystemFixture.Command(system, "19", mode));
                    Assert.Equal("0", SystemFixture.Command(system, "3"));                // ProgramChannels
                    Assert.Equal(2, system.F1Configuration.ElectronicConfiguration.TimeSlots.Single().Settings.Count);
                }
                Assert.All(system.AcquisitionManager.AcquisitionProjects, project => Assert.Equal(2, project.MetaChannel.ChannelsCount()));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
