/*
 * Checks, on one connected fixture system, that the version manager decodes a module's raw
 * firmware version. It also checks that version and compatibility standard messages pushed through
 * the wrapper update that module's version info and the global compatibility level, and that the
 * version panel's tree root reports the errors.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ivF1.Tests
{
    public class VersionsTests
    {
        [Fact]
        public void FirmwareVersionsAndCompatibilityMessagesReachTheVersionPanel()
        {
            ivF1 system = SystemFixture.Connected();
            // Disconnect and PhysicalDisconnected run in the finally block, so the fixture
            // connection is released even when an assertion throws.
            try
            {
                ivF1SystemVersionManager manager = system.SystemVersionManager;
                ivF1Module module = manager.ModuleInfo[0].Module;
                module.InfoModule.FirmwareVersion = 0x00030201;
                manager.Initialize();
                Assert.Equal(new ivF1Version(3, 2, 1, 0, false), manager.GetModuleVersionInfo(module.InfoModule.MAC).FWVersion);

                WivF1.WivF1 wrapper = WrapperFixture.Wrapper(system);
                wrapper.PushStandardMessage(new F1.F1_STANDARD_MESSAGE_S { id = (uint)F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_P2H_VERSION_FWP, level = (byte)F1.F1_MESSAGE_LEVEL_T.F1_STLVL_ERROR, intParam0 = (int)module.InfoModule.MAC });
                wrapper.PushStandardMessage(new F1.F1_STANDARD_MESSAGE_S { id = (uint)F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_VERSION_COMPATIBILITY_DRV, level = (byte)F1.F1_MESSAGE_LEVEL_T.F1_STLVL_WARNING, intParam0 = (int)module.InfoModule.MAC });
                ivF1ModuleVersionInfo info = manager.GetModuleVersionInfo(module.InfoModule.MAC);
                // WaitFor polls until both pushed messages have been applied to the module's info,
                // rather than asserting immediately.
                Assert.True(WrapperFixture.WaitFor(() => info.FirmwareParametersCompatibility == false && info.DriverCompatibilityLevel != ivF1CompatibilityLevel.Unknown));
                Assert.Equal(ivF1CompatibilitySublevel.MustHDriverVersion, info.GetDriverCompatibility().Sublevel);
                // With both messages applied, the manager's overall level is expected to be
                // Incompatible.
                Assert.Equal(ivF1CompatibilityLevel.Incompatible, manager.GetModuleInfoGlobalCompatibilityLevel());

                // A function-not-available message before any firmware compatibility message is kept.
                wrapper.PushStandardMessage(new F1.F1_STANDARD_MESSAGE_S { id = (uint)F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_FUNCTION_NOT_AVAIABLE, intParam0 = (int)module.InfoModule.MAC, intParam3 = (int)F1.F1_FUNCTIONALITY_TYPE_T.F1_FT_ALARMS });
                Assert.True(WrapperFixture.WaitFor(() => info.FirmwareCompatibility != null));
                Assert.Equal("Not supported: Alarms", Assert.Single(info.FirmwareCompatibility.NotAvailableFunctions));

                using (ivF1SystemVersionPanel panel = new ivF1SystemVersionPanel { ElectronicSystem = system })
                {
                    panel.UpdateVersionTree(manager);
                    // Single asserts that exactly one control named versionTreeView exists
                    // anywhere under the panel.
                    TreeView tree = (TreeView)panel.Controls.Find("versionTreeView", true).Single();
                    Assert.Equal("System versions (Compatibility errors)", tree.Nodes[0].Text);
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
