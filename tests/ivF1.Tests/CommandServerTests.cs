using System.Linq;
using ivF1.CommandServer;
using ivF1Commands.Entities;
using Xunit;

namespace ivF1.Tests
{
    public class CommandServerTests
    {
        /// <summary>
        /// Text commands as the host's console sends them: an RX command reaches the module of the
        /// channel and fires the callback registered for it; module commands to the FSC and the
        /// FDH4 answer NotSupported; a wrong flag, an unknown id and bad parameters give their
        /// error codes; on a channel made without AT the HW gate width and the read-backs are
        /// refused as the delay is.
        /// </summary>
        [Fact]
        public void TextCommandsAreRoutedAndAnswered()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", "-"));   // AddChannel on FPR8 input 0
                foreach (string k in new[] { "1", "8", "16", "18" })                      // channels 1-4 on FPR8, FPR8A, FTT2, FPRHF1, without AT
                    SystemFixture.Command(system, "1", k, k, "-");
                foreach (ivF1ChannelTable channel in WrapperFixture.Channels(system).Skip(1))
                    channel.AT = false;
                Assert.Equal("0", SystemFixture.Command(system, "3"));                    // ProgramChannels
                ivF1CommandProcessor processor = WrapperFixture.Commands(system);
                ivF1CommandId finished = 0;
                processor.AssociateToCommandEvent(ivF1CommandId.SetAnalogGain, (sender, e) => finished = e.CommandId);

                Assert.Equal("0", SystemFixture.Command(system, "26", "0", "12.5"));     // SetAnalogGain
                Assert.Equal(ivF1CommandId.SetAnalogGain, finished);
                Assert.Equal("0 12.5", SystemFixture.Command(system, "27", "0"));         // GetAnalogGain

                string[] modules = SystemFixture.Command(system, "123").Split(' ');       // GetModules: code, then MAC type id firmware
                string fsc = modules[1 + 4 * Enumerable.Range(0, modules.Length / 4).First(i => modules[2 + 4 * i] == "1")];
                string fdh4 = modules[1 + 4 * Enumerable.Range(0, modules.Length / 4).First(i => modules[2 + 4 * i] == "8")];
                Assert.Equal("1 False", SystemFixture.Command(system, "149", fsc));       // GetGlobalTXEnable: NotSupported
                Assert.Equal("1 False", SystemFixture.Command(system, "149", fdh4));

                foreach (string c in new[] { "1", "2", "3", "4" })
                {
                    string refused = SystemFixture.Command(system, "68", c, "0", "0", "7"); // SetHWGateDelay
                    Assert.Equal(c == "3" ? "17" : "14", refused);
                    Assert.Equal(refused, SystemFixture.Command(system, "70", c, "0", "0", "7"));
                    Assert.Equal(refused + " 0", SystemFixture.Command(system, "69", c, "0", "0"));
                    Assert.Equal(refused + " 0", SystemFixture.Command(system, "71", c, "0", "0"));
                }

                Assert.Equal("3", system.GetLogicCommandServer().ProcessCommand(new[] { "CMD_X", "5" }));
                Assert.Equal("4", SystemFixture.Command(system, "999"));
                Assert.Equal("2", SystemFixture.Command(system, "26", "0", "abc"));
                Assert.Equal("2", SystemFixture.Command(system, "26", "0"));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
