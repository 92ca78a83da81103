using Xunit;

namespace ivF1.Tests
{
    public class GeneralCommandsTests
    {
        /// <summary>
        /// General commands from the console: a channel added and programmed becomes a physical
        /// channel; the PRF and the sound velocity are stored, the velocity in m/s as the two-echo
        /// calibration answers it; the A-scan of the simulated frame and the echo of an enabled gate
        /// come back; a removal is undone by discarding the changes; a bad channel answers
        /// InvalidChannel.
        /// </summary>
        [Fact]
        public void GeneralCommandsActOnTheSystem()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", "-"));   // AddChannel
                Assert.Equal("0", SystemFixture.Command(system, "3"));                    // ProgramChannels
                Assert.Single(system.PhysicalChannels);
                Assert.Equal("0 1", SystemFixture.Command(system, "24", "0"));            // GetNumShots
                Assert.Equal("0", SystemFixture.Command(system, "17", "500"));            // SetAcqPRF
                Assert.Equal("0 500", SystemFixture.Command(system, "21"));               // GetAcqPRF
                Assert.Equal("0", SystemFixture.Command(system, "154", "0", "5900"));     // SetACQSoundVelocity
                Assert.Equal("0 5900", SystemFixture.Command(system, "155", "0"));
                Assert.Equal("0 2960", SystemFixture.Command(system, "163", "0", "100", "350", "10", "15.92", "False"));   // CalibrateACQTwoEchoes, m/s
                Assert.Equal("0 2960", SystemFixture.Command(system, "155", "0"));
                string[] ascan = SystemFixture.Command(system, "152", "0", "0").Split(' ');  // GetAscan
                Assert.Equal("0", ascan[0]);
                Assert.True(ascan.Length > 100);
                Assert.Equal("0", SystemFixture.Command(system, "83", "0", "0", "0", "true"));  // SetEnableHWGate G1
                Assert.StartsWith("0 1 ", SystemFixture.Command(system, "153", "0", "0"));     // GetEchoes: G1's echo

                Assert.Equal("0", SystemFixture.Command(system, "2", "0"));               // RemoveChannel
                Assert.Equal("0 0", SystemFixture.Command(system, "5"));
                Assert.Equal("0", SystemFixture.Command(system, "4"));                    // DiscardChannelChanges
                Assert.Equal("0 1", SystemFixture.Command(system, "5"));
                Assert.Equal("10", SystemFixture.Command(system, "2", "3"));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
