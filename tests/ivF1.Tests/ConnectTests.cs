using System.Linq;
using Xunit;

namespace ivF1.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectCopiesTheDiscoveredModuleTreeIntoTheConfiguration()
        {
            ivF1 system = SystemFixture.Connected();
            Assert.Equal(1u, system.F1Configuration.ElectronicConfiguration.FPA128MModulesNumber);
            Assert.True(system.F1Configuration.ElectronicConfiguration.ContainsArrayModules());
            Assert.NotEmpty(system.RXTX);
            system.Disconnect();
            system.PhysicalDisconnected();
        }
    }
}
