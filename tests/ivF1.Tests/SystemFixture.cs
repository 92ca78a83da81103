using ivKernel;

namespace ivF1.Tests
{
    /// <summary>Builds the plug-in as the example host does: a simulated F1, its acquisition manager, connected.</summary>
    static class SystemFixture
    {
        public static ivF1 Connected()
        {
            ivF1 system = new ivF1(1, null);
            system.AcquisitionManager = new ivAcquisitionManager(system);
            system.Connect();
            system.PhysicalConnected();
            return system;
        }
    }
}
