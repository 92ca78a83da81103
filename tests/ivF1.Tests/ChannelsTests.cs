using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ivF1.Tests
{
    public class ChannelsTests
    {
        /// <summary>Sends one text command, as the host's console does, and gives the reply.</summary>
        internal static string Command(ivF1 system, params string[] words)
        {
            return system.GetLogicCommandServer().ProcessCommand(new[] { "CMD_F1" }.Concat(words).ToArray());
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Shows the licensed General panel of the system in a form.</summary>
        internal static ivF1GeneralControl ShowGeneralPanel(ivF1 system, Form form)
        {
            ivF1GeneralControl panel = new ivF1GeneralControl();
            panel.ElectronicSystem = system;
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }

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
                    ivF1GeneralControl panel = ShowGeneralPanel(system, form);
                    Find<Button>(panel, "NewChannelStripButton").PerformClick();
                    Find<Button>(panel, "NewChannelStripButton").PerformClick();
                    Assert.Equal("2", Find<Control>(panel, "NumbersOfChannels").Text);
                    Assert.Equal("0", Command(system, "10", "1", "8"));   // SetRxPhysicalChannel: channel 2 on FPR8A input 1
                    Assert.Equal("0", Command(system, "8", "1", "8"));    // SetTxPhysicalChannel
                    Assert.Equal("0", Command(system, "19", "1"));        // SetChannelsMode: Parallel No DDR
                    Assert.Equal(1, Find<ComboBox>(panel, "ComboModeSettings").SelectedIndex);
                    Assert.True(panel.ChannelsChanged);

                    Find<Button>(panel, "ApplyChannelsButton").PerformClick();

                    Assert.Equal(2, system.PhysicalChannels.Count);
                    Assert.Single(system.F1Configuration.ElectronicConfiguration.TimeSlots);
                    Assert.Equal(2, system.F1Configuration.ElectronicConfiguration.TimeSlots[0].Settings.Count);
                    Assert.False(panel.ChannelsChanged);

                    Find<Button>(panel, "DeleteChannelStripButton").PerformClick();
                    Assert.Equal("1", Find<Control>(panel, "NumbersOfChannels").Text);
                    Assert.Equal("0", Command(system, "4"));              // DiscardChannelChanges
                    Assert.Equal("2", Find<Control>(panel, "NumbersOfChannels").Text);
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
                Assert.Equal("0 0", Command(system, "1", "0", "0", ""));   // AddChannel
                Assert.Equal("0", Command(system, "3"));                   // ProgramChannels
                Assert.Equal("0", Command(system, "2", "0"));              // RemoveChannel
                Assert.Equal("0", Command(system, "3"));
                Assert.Empty(system.PhysicalChannels);
                Assert.Empty(system.F1Configuration.ElectronicConfiguration.Settings);
                Assert.Empty(system.F1Configuration.ElectronicConfiguration.TimeSlots);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
