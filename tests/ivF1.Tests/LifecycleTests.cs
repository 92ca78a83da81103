/*
 * Drives the system through its life cycle as a host would. It builds the panel sets, connects,
 * and shows every panel on a tab of a form. It checks the panel captions in order, pushes frames
 * to the panels, and destroys the panels. It also disconnects and connects again and checks that
 * modules and managers are found anew. Every form shown is kept in a list so that Close can shut
 * it in the finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ivKernel;
using Xunit;

namespace ivF1.Tests
{
    public class LifecycleTests
    {
        /// <summary>Shows each panel of the list on a tab of one window, as the example host does; the window is closed by Close.</summary>
        static List<string> Show(IEnumerable<UserControl> panels, List<Form> forms)
        {
            // Captions are collected in tab order for the callers to compare with their expected
            // lists.
            List<string> captions = new List<string>();
            Form form = new Form();
            forms.Add(form);
            {
                TabControl tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (UserControl panel in panels)
                {
                    // Every panel must be an ivPanelControl, or the cast throws.
                    captions.Add(((ivPanelControl)panel).Caption);
                    TabPage page = new TabPage(captions.Last());
                    panel.Dock = DockStyle.Fill;
                    page.Controls.Add(panel);
                    tabs.TabPages.Add(page);
                }
                form.Controls.Add(tabs);
                form.Show();
                // A tab page's controls are created only when the page is first shown, so each tab
                // is selected in turn and the message queue pumped; this forces every panel to
                // build.
                for (int i = 0; i < tabs.TabCount; i++)
                {
                    tabs.SelectedIndex = i;
                    Application.DoEvents();
                }
            }
            return captions;
        }

        static void Close(List<Form> forms)
        {
            foreach (Form form in forms)
                form.Close();
        }

        /// <summary>The start: the Reduced panel set built, connected and shown as the example host does; a command line gets its reply.</summary>
        [Fact]
        public void TheStartShowsTheReducedPanelSetAndAnswersACommandLine()
        {
            // A bare system, so that the panels can be created before Connect, as the host does
            // it.
            ivF1 system = new ivF1(1, null);
            List<Form> forms = new List<Form>();
            // The acquisition manager is set before connecting, and data files go to the temp
            // directory.
            system.AcquisitionManager = new ivAcquisitionManager(system);
            system.AcquisitionManager.Planning.DirectoryPaths.DataPath = System.IO.Path.GetTempPath();
            try
            {
                Assert.True(system.CreateControlPanels(CONTROLS_PANELS_MODE.Reduced));
                Assert.True(system.Connect());
                Assert.True(system.PhysicalConnected());
                // The Reduced mode gives these seven panels in this order.
                Assert.Equal(new[] { "Channels", "Echoes", "Coordinates", "Data Files", "IO", "Logical Signals", "IG Alarms" }, Show(system.ControlPanelsVisuals, forms));
                // No PRF has been set, so 25 is the value the system has after connect.
                Assert.Equal("0 25", SystemFixture.Command(system, "21"));  // GetAcqPRF
            }
            finally { system.DestroyControlPanels(); Close(forms); system.Disconnect(); system.PhysicalDisconnected(); system.Dispose(); }
        }

        /// <summary>Disconnect then a second connect discovers again: the managers work and Program runs.</summary>
        [Fact]
        public void ASecondConnectDiscoversAgainAndPrograms()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                // Kept so the module count found on the second discovery can be compared with the
                // first.
                int rxtx = system.RXTX.Count;
                Assert.True(system.Disconnect());
                Assert.True(system.PhysicalDisconnected());
                // With the link down, a module refresh fails.
                Assert.False(system.RefreshModules());

                Assert.True(system.Connect());
                Assert.True(system.PhysicalConnected());
                // A new discovery finds one FPA128M module again and the same number of RXTX
                // entries.
                Assert.Equal(1u, system.F1Configuration.ElectronicConfiguration.FPA128MModulesNumber);
                Assert.Equal(rxtx, system.RXTX.Count);
                Assert.NotEmpty(system.SignalManager.GetRegisteredTypes());
                // An empty fourth field is accepted: AddChannel answers success with channel id 0.
                Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", ""));
                Assert.Equal("0", SystemFixture.Command(system, "3"));
                Assert.True(system.Program());
                Assert.Single(system.PhysicalChannels);

                // Disconnect alone, then connect again: discovered again too.
                Assert.True(system.Disconnect());
                // Here only Disconnect is called, without PhysicalDisconnected, and the next
                // connect must still register the signal types again.
                Assert.True(system.Connect());
                Assert.True(system.PhysicalConnected());
                Assert.NotEmpty(system.SignalManager.GetRegisteredTypes());
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); system.Dispose(); }
        }

        /// <summary>
        /// Default (licensed) panel sets, docked and as forms, with a KUKA provider and a by-plane plan: every panel
        /// builds and shows, frames fan out, and after Destroy no panel is reached any more.
        /// </summary>
        [Fact]
        public void DefaultPanelSetsBuildShowTakeFramesAndAreDestroyed()
        {
            // The KUKA driver and the by-plane plan add the last two captions of the docked list.
            ivF1 system = SystemFixture.ConnectedWithByPlanePlanning(new ivF1KUKADriver());
            List<Form> forms = new List<Form>();
            try
            {
                Assert.True(system.CreateControlPanels(CONTROLS_PANELS_MODE.Default));
                Assert.True(system.CreateControlPanelsForms(CONTROLS_PANELS_MODE.Default));
                Assert.Equal(new[] { "General", "Advanced", "Channels", "Echoes", "Coordinates", "Calibration", "Diagnostics", "F.F.T",
                    "Cursors measures", "Data Files", "IO", "Logical Signals", "IG Alarms", "Thickness", "TCP Cylindrical Position", "KUKA F.S.D" }, Show(system.ControlPanelsVisuals, forms));
                // The form set has 15 panels, one fewer than the 16 docked ones.
                Assert.Equal(15, Show(system.ControlPanelsForms, forms).Count);
                // Frames fan out to every live panel.
                system.UpdateLastFrame();
                system.RefreshLastFrame();

                Assert.True(system.DestroyControlPanels());
                Assert.True(system.DestroyControlPanelsForms());
                // Destroy empties the list of docked panels.
                Assert.Empty(system.ControlPanelsVisuals);
                Close(forms);
                // A frame sent after Destroy must reach no panel; the test passes if no disposed
                // control is touched.
                system.UpdateLastFrame();
                system.RefreshLastFrame();
            }
            finally { Close(forms); system.Disconnect(); system.PhysicalDisconnected(); system.Dispose(); }
        }
    }
}
