/*
 * Tests for the ivF1 WinForms panels. Each test builds its own connected system through
 * SystemFixture and attaches a panel through ElectronicSystem. It then calls private handlers by
 * name with SystemFixture.Call instead of raising UI events, reads private fields with
 * SystemFixture.Get, and checks the effect on the system, the driver wrapper or the panel. Answer
 * dismisses the modal dialogs a handler opens, and Programmed supplies one programmed channel.
 * Every test ends with Disconnect, PhysicalDisconnected and Dispose in that order, after any panel
 * has been detached or the system's control panels destroyed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ivF1.Tests
{
    /// <summary>
    /// The tests share no fields. Each one creates, uses and disposes its own system, so they do
    /// not depend on the order they run in.
    /// </summary>
    public class PanelsTests
    {
        /// <summary>
        /// Answers the modal dialogs a click opens: a message is closed, a file dialog gets the path, then Save/Open/OK is pressed.
        /// The given file dialog opens in the path's folder: Mono's would otherwise open in the folder it used last, which
        /// may be gone, and then refuse every path.
        /// </summary>
        static Timer Answer(string path, FileDialog dialog = null)
        {
            // A null dialog skips this step, which is how Answer(null) answers a dialog without a
            // path. Path.GetDirectoryName is then never called with the null path.
            if (dialog != null)
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(path);
            // A Windows Forms timer ticks through the message loop. The modal dialog's own loop
            // pumps it while the handler under test is blocked in ShowDialog. The caller disposes
            // the returned timer with using, which stops the ticks.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Each tick handles at most one form and then returns, while the timer keeps
                // running. A chain of dialogs, such as a message followed by a file dialog, is
                // therefore answered over successive ticks, about 100 ms apart.
                foreach (Form form in Application.OpenForms)
                {
                    // Setting DialogResult on a modal form ends its ShowDialog. The message is
                    // acknowledged without pressing any button on it.
                    if (form is CustomControls.MessageForm)
                    {
                        form.DialogResult = DialogResult.OK;
                        return;
                    }
                    // Forms without a Save, Open or OK button are skipped, so windows that are not
                    // dialogs are left alone.
                    Button ok = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK");
                    if (ok == null)
                        continue;
                    // The editable combo box is the file-name box. A box with the DropDownList
                    // style, such as a file-type selector, cannot take free text and is passed
                    // over.
                    ComboBox name = form.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                    if (name != null)
                        name.Text = path;
                    // BeginInvoke posts the click to run after this tick handler returns, so
                    // closing the dialog does not happen inside the timer callback.
                    form.BeginInvoke((Action)ok.PerformClick);
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>One conventional channel (A-scan and AT, as the Channels tab sets them) added and programmed through the General commands.</summary>
        static ivF1 Programmed(ivF1 system)
        {
            // The first command is expected to reply "0 0" and the programming command "0". The
            // channel table entry is changed between the two, so the flags are in place when "3"
            // programs the channel.
            Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", "x"));
            // Index 0 is the table entry of the channel the first command just added.
            ivF1ChannelTable channel = WrapperFixture.Channels(system)[0];
            channel.ACQAscan = true;
            channel.AT = true;
            Assert.Equal("0", SystemFixture.Command(system, "3"));
            return system;
        }

        [Fact]
        public void InterfaceGateAlarmBlinksPerChannelAndAClickAcknowledgesIt()
        {
            // The panel is attached and created before Programmed adds the channel. The single LED
            // and its "Channel 1" label therefore show that the panel picks up channels added
            // after it was built.
            ivF1 system = SystemFixture.Connected();
            using (ivInterfaceGateAlarmsControl panel = new ivInterfaceGateAlarmsControl())
            {
                panel.ElectronicSystem = system;
                panel.CreateControl();
                Programmed(system);
                var leds = (System.Collections.Generic.List<NationalInstruments.UI.WindowsForms.Led>)SystemFixture.Get(panel, "m_leds");
                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)Assert.Single(system.PhysicalChannels);
                Assert.Single(leds);
                Assert.Equal("Channel 1", ((System.Collections.Generic.List<Label>)SystemFixture.Get(panel, "m_labels"))[0].Text);
                // A hardware interface gate that is enabled but has not detected anything is the
                // alarm case, and the LED is expected to turn on and blink.
                channel.ActiveFocalLaw.InterfaceGate.EnableHW = true;
                channel.HWInterfaceGateDetected = false;
                // The timer handler is called directly with a null sender instead of waiting for
                // the panel's timer to fire.
                SystemFixture.Call(panel, "OnTimerTick", null, EventArgs.Empty);
                Assert.True(leds[0].Value);
                Assert.Equal(NationalInstruments.UI.LedBlinkMode.BlinkWhenOn, leds[0].BlinkMode);
                // The LED itself is passed as the sender. The handler uses it to find the channel
                // to acknowledge, and this clears the LED.
                SystemFixture.Call(panel, "OnLeedClick", leds[0], EventArgs.Empty);
                Assert.True(channel.HWInterfaceGateDetectedACK);
                Assert.False(leds[0].Value);
                // The panel is detached before it is disposed and before the system is torn down.
                panel.ElectronicSystem = null;
            }
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void DataFilesKeepThePieceAndDataFoldersWhenTheDataPathChangesOrAProjectIsRenamed()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder
            // under the temp path.
            ivF1 system = Programmed(SystemFixture.Connected());
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ivF1DataFiles" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(data);
            mutApplication.mutAppProject project = system.AcquisitionManager.AcquisitionProjects[0];
            ivF1MetaChannel metachannel = (ivF1MetaChannel)project.MetaChannel;
            metachannel.Project.Piece.Identifier = "P1";
            metachannel.Project.InspectionPlanning.DataFolder = "D1";
            // DataPath starts at the temp folder, so the value typed into the combo box later is a
            // real change that the test can see arrive.
            system.AcquisitionManager.Planning.DirectoryPaths.DataPath = System.IO.Path.GetTempPath();
            using (ivF1DataFileControl panel = new ivF1DataFileControl())
            {
                panel.ElectronicSystem = system;
                ((ComboBox)SystemFixture.Get(panel, "FileFolderComboBox")).Text = data;
                // A Return key press in the folder combo box commits the typed path to the
                // planning's DataPath.
                SystemFixture.Call(panel, "OnFileFolderKeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.Equal(data, system.AcquisitionManager.Planning.DirectoryPaths.DataPath);
                // The expected layout is data path, then piece identifier, then data folder, with
                // Windows separators. For example, <data>\P1\D1\<project>.<technique>.iaf.
                string folder = data + "\\P1\\D1\\";
                Assert.Equal(folder + project.Name + "." + metachannel.Technique + ".iaf", metachannel.FileName);
                // Changing the path also creates the piece and data-folder directories on disk.
                Assert.True(System.IO.Directory.Exists(System.IO.Path.Combine(data, "P1", "D1")));

                C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(panel, "MetaChannelGrid");
                grid.Row = 0;
                // Column 0 of the meta-channel grid holds the project name, and the after-edit
                // handler is called with that column index.
                grid[0, 0] = "Renamed";
                SystemFixture.Call(panel, "OnMetaChannelGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(0, null));
                Assert.Equal("Renamed", project.Name);
                // Renaming the project changes only the file's base name and keeps it in the same
                // P1\D1 folder.
                Assert.Equal(folder + "Renamed." + metachannel.Technique + ".iaf", metachannel.FileName);
                // Column 4 shows only the file-name part of the full path.
                Assert.Equal(System.IO.Path.GetFileName(metachannel.FileName), grid[0, 4]);
                panel.ElectronicSystem = null;
            }
            // The folder is deleted recursively because the panel created the P1\D1 subfolders
            // inside it.
            System.IO.Directory.Delete(data, true);
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void IOPanelLedsFollowTheSimulatedDigitalInputs()
        {
            ivF1 system = SystemFixture.Connected();
            ivFSC fsc = system.F1Configuration.ElectronicConfiguration;
            // Only input 1 is set on the wrapper, so LED 0 is expected off and LED 1 on.
            fsc.DigitalInputs[1].Wrapper.Value = 1;
            using (ivF1IOControl panel = new ivF1IOControl())
            {
                panel.ElectronicSystem = system;
                panel.CreateControl();
                // The refresh handler is called directly, so the LEDs read the inputs without
                // waiting for the panel's timer.
                SystemFixture.Call(panel, "OnTimer", null, EventArgs.Empty);
                TabControl tabs = (TabControl)SystemFixture.Get(panel, "BoardsTabControl");
                // The panel builds one tab per board, named after the board with a number, holding
                // an LED array with one LED per digital input.
                Assert.Equal("FSC#1", tabs.TabPages[0].Text);
                NationalInstruments.UI.WindowsForms.LedArray leds = (NationalInstruments.UI.WindowsForms.LedArray)tabs.TabPages[0].Controls[0];
                Assert.Equal(fsc.DigitalInputs.Count, leds.Count);
                Assert.False(leds[0].Value);
                Assert.True(leds[1].Value);
                panel.ElectronicSystem = null;
            }
            // Switching the last encoder off keeps the trigger while a digital input of the board is on.
            system.CreateSerialSettings(new ivF1ChannelTable[0].ToList());    // trigger source: PRF1
            // Digital input 0 is enabled before the encoder is switched on and off, so the board
            // still has a trigger source when its last encoder goes.
            fsc.DigitalInputs[0].Enable = true;
            ivF1EncoderInBoard encoder = system.Encoders.First(e => e.Board == fsc);
            system.EnableEncoder(encoder, true);
            system.EnableEncoder(encoder, false);
            // Nonzero trigger flags show that the trigger survived the encoder being disabled.
            Assert.NotEqual(0u, fsc.MachineFrame.TriggerFlags);
            using (ivF1AdvancedF1Control panel = new ivF1AdvancedF1Control())
            {
                panel.ElectronicSystem = system;
                panel.CreateControl();
                C1.Win.C1TrueDBGrid.C1TrueDBGrid inputs = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(panel, "DigitalInputsGrid");
                inputs.Row = 0;
                // An entry of 20 in column 6 is expected to be stored as a filter of 15, so the
                // stored value is not always what was typed.
                inputs[0, 6] = 20u;
                SystemFixture.Call(panel, "OnDigitalInputsGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(6, null));
                Assert.Equal(15u, system.DigitalInputs[0].Input.Filter);
                C1.Win.C1TrueDBGrid.C1TrueDBGrid outputs = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(panel, "DigitalOutputsGrid");
                outputs.Row = 0;
                outputs[0, 6] = 2u;
                SystemFixture.Call(panel, "OnDigitalOutputsGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(6, null));
                // The output keeps 125 while the grid keeps showing 2, so this column and the
                // stored pulse delay use different scales.
                Assert.Equal(125u, system.DigitalOutputs[0].Output.PulseDelay);
                Assert.Equal(2u, outputs[0, 6]);
                panel.ElectronicSystem = null;
            }
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void DiagnosticSwitchesReachTheDriverWrapper()
        {
            ivF1 system = SystemFixture.Connected();
            // The wrapper is fetched once and read after each switch to check that the panel
            // passed the setting down.
            WivF1.WivF1 wrapper = WrapperFixture.Wrapper(system);
            using (ivF1DiagnosticControl panel = new ivF1DiagnosticControl())
            {
                panel.ElectronicSystem = system;
                ((CheckBox)SystemFixture.Get(panel, "StoreRawCheckBox")).Checked = true;
                ((CheckBox)SystemFixture.Get(panel, "StoreDMACheckBox")).Checked = true;
                ((CheckBox)SystemFixture.Get(panel, "StoreWaitForFramesCheckBox")).Checked = true;
                // Only Checked is set and no handler is called, so these checks rely on the
                // panel's CheckedChanged handlers, which are wired by the time the system is
                // attached.
                Assert.True(wrapper.RawFramesEnabled);
                Assert.True(wrapper.DMATransferFramesEnabled);
                Assert.True(wrapper.WaitForFramesEnabled);
                // A unique file name under the temp folder keeps runs from colliding.
                string raw = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ivF1Raw" + Guid.NewGuid().ToString("N") + ".raw");
                // The panel's own SaveFileDialog is handed to Answer so it opens in the temp
                // folder. The using block stops the timer once OnRawFile returns.
                using (Answer(raw, (FileDialog)SystemFixture.Get(panel, "SaveFileDialog")))
                    SystemFixture.Call(panel, "OnRawFile", null, EventArgs.Empty);
                // The chosen path is expected both in the wrapper and in the panel's text box.
                Assert.Equal(raw, wrapper.RawFileName);
                Assert.Equal(raw, ((TextBox)SystemFixture.Get(panel, "RawFileNameTextBox")).Text);
            }
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void KUKAPanelDrivesTheFSDHandedInAsWorldCoordinatesProviderAndTheMachinePositionIsShown()
        {
            // The driver is created here and passed in, so the test can query it directly after
            // each panel action.
            ivF1KUKADriver kuka = new ivF1KUKADriver();
            ivF1 system = SystemFixture.ConnectedWithByPlanePlanning(kuka);
            Programmed(system);
            // Reduced mode builds the system's control panels into ControlPanelsVisuals. Exactly
            // one KUKA panel and one machine-position panel are expected among them.
            Assert.True(system.CreateControlPanels(ivKernel.CONTROLS_PANELS_MODE.Reduced));
            ivKUKAControl panel = Assert.Single(system.ControlPanelsVisuals.OfType<ivKUKAControl>());
            ivF1MachinePositionControl position = Assert.Single(system.ControlPanelsVisuals.OfType<ivF1MachinePositionControl>());

            panel.CreateControl();
            Assert.False(kuka.Syncronize());   // not connected yet: the failed synchronization is reported
            // The connect handler gets the ConnectCheckBox as its sender, as it would from a real
            // click.
            SystemFixture.Call(panel, "OnConnect", SystemFixture.Get(panel, "ConnectCheckBox"), EventArgs.Empty);
            ((CheckBox)SystemFixture.Get(panel, "EnableFSDCheckBox")).Checked = true;
            // FSD is enabled before synchronization, and the driver is then expected to be
            // connected, enabled and synchronized.
            SystemFixture.Call(panel, "OnSyncronizeKUKAFSD", null, EventArgs.Empty);
            Assert.True(kuka.IsConnected() && kuka.IsEnabled() && kuka.IsSyncronized());

            // Encoders 1 and 2 are enabled first so they can be chosen as clock and trigger.
            system.Encoders[1].Encoder.Enable = true;
            system.Encoders[2].Encoder.Enable = true;
            ((ComboBox)SystemFixture.Get(panel, "ComboBoxClock")).SelectedIndex = 1;
            SystemFixture.Call(panel, "OnEncoderClock", null, EventArgs.Empty);
            ((ComboBox)SystemFixture.Get(panel, "ComboBoxTrigger")).SelectedIndex = 2;
            SystemFixture.Call(panel, "OnEncoderTrigger", null, EventArgs.Empty);
            ((ComboBox)SystemFixture.Get(panel, "ComboBoxActiveScan")).SelectedIndex = 0;
            SystemFixture.Call(panel, "OnInputActiveScan", null, EventArgs.Empty);
            // With clock index 1 and trigger index 2, the clock is Encoders[1] and the trigger id
            // is 2. The clock sits at frame position 0 and the trigger at position 1.
            Assert.Same(system.Encoders[1], kuka.Clock);
            Assert.Equal(2, kuka.TriggerEncoderId);
            Assert.Equal(0, kuka.ClockFramePosition);
            Assert.Equal(1, kuka.TriggerFramePosition);
            Assert.Same(system.DigitalInputs[0], kuka.ScanActive);

            // An encoder on another board than the clock is refused and the selection cleared.
            ComboBox other = (ComboBox)SystemFixture.Get(panel, "ComboBoxTrigger");
            // The last encoder is chosen as the trigger. The handler is expected to reset the
            // selection to -1 and keep the earlier trigger, Encoders[2].
            other.SelectedIndex = system.Encoders.Count - 1;
            SystemFixture.Call(panel, "OnEncoderTrigger", null, EventArgs.Empty);
            Assert.Equal(-1, other.SelectedIndex);
            Assert.Same(system.Encoders[2], kuka.Trigger);

            ((ComboBox)SystemFixture.Get(panel, "AcqModeComboBox")).SelectedItem = WivF1.WivF1KUKADriver.WFSD_ACQ_MODE.WFSD_ACQ_MODE_PERIOD;
            ((ComboBox)SystemFixture.Get(panel, "ACQPeriodComboBox")).SelectedIndex = 2;
            ((TextBox)SystemFixture.Get(panel, "PositionGridTextBox")).Text = "5";
            // These three controls are set without calling any handler, so the driver learns of
            // them through the controls' change events. Period index 2 is expected to give 6, and
            // the typed "5" gives a grid of 5.
            Assert.Equal(WivF1.WivF1KUKADriver.WFSD_ACQ_MODE.WFSD_ACQ_MODE_PERIOD, kuka.ACQMode);
            Assert.Equal(6u, kuka.ACQPeriod);
            Assert.Equal(5u, kuka.PositionGrid);

            // The cylindrical position of a rotation plan comes from the world coordinates of the active channel's frames.
            mutApplication.mutAppProject project = system.AcquisitionManager.AcquisitionProjects[0];
            // A rotation plan makes the machine-position panel show cylindrical coordinates.
            project.InspectionPlanning.Type = mutKernel.mutInspectionPlanning.InspectionPlanningType.ROTATION;
            // FrameSource is replaced by a lambda that returns one fixed frame. Its three
            // positions should appear as rho, theta and zeta, and its encoder values 7 and 8 in
            // the Coordinates panel.
            project.ReconstructerManager.FrameSource = (metachannel, frame, channel) => new mutKernel.mutReconstructerFrame { Positions = new[] { 100.0, 1.5, 20.0 }, Encoders = new[] { 7, 8 } };
            position.CreateControl();
            // The refresh reads the frame through the replaced FrameSource, so no acquisition
            // needs to run.
            position.RefreshLastFrame();
            ivF1WCPCylindricalMachinePositionControl shown = (ivF1WCPCylindricalMachinePositionControl)SystemFixture.Get(position, "WCPCylindricalMachinePositionControl");
            Assert.Equal(100.0, shown.RhoPosition);
            Assert.Equal(1.5, shown.ThetaPosition);
            Assert.Equal(20.0, shown.ZetaPosition);

            // With a world-coordinates provider the Coordinates panel shows the frame's world coordinates.
            ivF1EncodersControl coordinates = Assert.Single(system.ControlPanelsVisuals.OfType<ivF1EncodersControl>());
            coordinates.CreateControl();
            // UpdateLastFrame is called before RefreshLastFrame, so the refresh shows the frame
            // that was just fetched.
            coordinates.UpdateLastFrame();
            coordinates.RefreshLastFrame();
            Assert.Equal(new[] { 7, 8 }, ((ivF1WCPControl)SystemFixture.Get(coordinates, "m_wcp_control")).Coordinates);

            // The panels were built by the system, so the system destroys them before it is
            // disconnected.
            system.DestroyControlPanels();
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        /// <summary>A property-grid item as the grid hands it to PropertyValueChanged.</summary>
        class Item : GridItem
        {
            /// <summary>
            /// Value is returned as the changed value.
            /// </summary>
            readonly object m_value;
            /// <summary>
            /// Parent is what the handler uses to find the object that owns the edited property.
            /// </summary>
            readonly GridItem m_parent;
            public Item(object value, GridItem parent) { m_value = value; m_parent = parent; }
            /// <summary>
            /// Only Value, Parent and GridItemType carry data. The other members return null, an
            /// empty label or false.
            /// </summary>
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override string Label { get { return ""; } }
            public override GridItem Parent { get { return m_parent; } }
            public override PropertyDescriptor PropertyDescriptor { get { return null; } }
            public override object Value { get { return m_value; } }
            public override bool Select() { return false; }
        }

        [Fact]
        public void AdvancedPanelShowsTheModuleTreeAndReprogramsTheEditedResourceOnly()
        {
            ivF1 system = Programmed(SystemFixture.Connected());
            // The settings-up file is deleted in finally even if an assertion fails. The system
            // teardown after it runs only on success.
            string settingsUp = SystemFixture.SettingsUpFile();
            try
            {
                using (ivF1AdvancedF1Control panel = new ivF1AdvancedF1Control())
                {
                    panel.ElectronicSystem = system;
                    panel.CreateControl();
                    TreeView tree = (TreeView)SystemFixture.Get(panel, "ConfigurationTreeView");
                    Assert.Equal("FSC", tree.Nodes[0].Text);
                    // The module nodes are expected under the FSC root in exactly this order.
                    Assert.Equal(new[] { "FPR8", "FPR8A", "FTT2", "FPRHF1", "FPA128M", "FMI12", "FDH4" },
                        tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    PropertyGrid grid = (PropertyGrid)SystemFixture.Get(panel, "ConfigurationBoardGrid");
                    Assert.Same(system.F1Configuration.ElectronicConfiguration, grid.SelectedObject);

                    ivF1Encoder edited = system.Encoders[0].Encoder, other = system.Encoders[1].Encoder;
                    edited.TriggerGrid = 0;
                    other.TriggerGrid = 0;
                    // The changed item's parent is the edited encoder, with an old value of 1.
                    // Both encoders start at 0, and afterwards only the edited one reads 1, so the
                    // handler reprograms just that resource.
                    SystemFixture.Call(panel, "OnBoardValueChanged", grid, new PropertyValueChangedEventArgs(new Item(0u, new Item(edited, null)), 1u));
                    Assert.Equal(1u, edited.TriggerGrid);
                    Assert.Equal(0u, other.TriggerGrid);

                    // Fetching the configuration fills the discovered-board tree, which should
                    // list the same seven modules.
                    SystemFixture.Call(panel, "OnGetConfiguration", null, EventArgs.Empty);
                    Assert.Equal(7, ((TreeView)SystemFixture.Get(panel, "BoardTreeView")).Nodes[0].Nodes.Count);
                    ivFSC before = system.F1Configuration.ElectronicConfiguration;
                    // The copy replaces the configuration with a new object, and the configuration
                    // tree's root tag is expected to follow it.
                    SystemFixture.Call(panel, "OnCopyDiscoveredToConfiguration", null, EventArgs.Empty);
                    Assert.NotSame(before, system.F1Configuration.ElectronicConfiguration);
                    Assert.Same(system.F1Configuration.ElectronicConfiguration, tree.Nodes[0].Tag);

                    // Statistics: one row per channel of every acquisition project; the resets clear the counters.
                    SystemFixture.Call(panel, "FillChannelsStatistics");
                    Assert.Equal(2, ((C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(panel, "ChannelsStatisticsGrid")).RowCount);
                    ivF1Channel counted = (ivF1Channel)system.AcquisitionManager.AcquisitionProjects[0].MetaChannel.Channels(0);
                    counted.LostAcqFrames = 3;
                    // 1024 × 1024 gives a flow of 1,048,576, which is clearly nonzero. Each reset
                    // then clears one of the two counters.
                    counted.FramesACQFlow = 1024 * 1024;
                    SystemFixture.Call(panel, "OnResetLosts", null, EventArgs.Empty);
                    SystemFixture.Call(panel, "OnResetStatics", null, EventArgs.Empty);
                    Assert.Equal(0u, counted.LostAcqFrames);
                    Assert.Equal(0.0, counted.FramesACQFlow);

                    // Setting up: saved, changed, opened again.
                    ivF1Encoder encoder = system.Encoders[0].Encoder;
                    encoder.Filter = 3;
                    SystemFixture.Call(panel, "SaveSettingsUpButton_Click", null, EventArgs.Empty);
                    encoder.Filter = 5;
                    SystemFixture.Call(panel, "OpenSettingUpButton_Click", null, EventArgs.Empty);
                    // The encoder is read again through system.Encoders, so the value restored by
                    // Open is checked wherever it now lives.
                    Assert.Equal(3, system.Encoders[0].Encoder.Filter);

                    // Versions tab and specific settings tab.
                    Assert.NotEqual(0, ((TreeView)SystemFixture.Get(SystemFixture.Get(panel, "ivF1SystemVersionPanel1"), "versionTreeView")).Nodes.Count);
                    ivF1SpecificSettingsControl specific = (ivF1SpecificSettingsControl)SystemFixture.Get(panel, "m_f1_specific_settings_control");
                    object shown = ((PropertyGrid)SystemFixture.Get(specific, "propertyGrid1")).SelectedObject;
                    // The default button is expected to put a new settings object in place and
                    // show that object in the property grid.
                    SystemFixture.Call(specific, "defaultButton_Click", null, EventArgs.Empty);
                    Assert.NotSame(shown, system.SpecificF1Settings);
                    Assert.Same(system.SpecificF1Settings, ((PropertyGrid)SystemFixture.Get(specific, "propertyGrid1")).SelectedObject);
                    panel.ElectronicSystem = null;
                }
            }
            finally { File.Delete(settingsUp); }
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void EncodersAreEnabledProgrammedAndShownConvertedByTheMachineAxes()
        {
            ivF1 system = Programmed(SystemFixture.Connected());
            // Encoder 0 drives reference axis 0 at 0.5 units per pulse. The grid plan scans that
            // axis from 0 to 100.
            mutKernel.mutMachineAxis axis = new mutKernel.mutMachineAxis { Encoder = 0, PulsesToUnits = 0.5, ReferenceAxis = 0 };
            system.AcquisitionManager.Planning.Machine.Axes.Add(axis);
            mutKernel.mutInspectionPlanningGrid plan = new mutKernel.mutInspectionPlanningGrid { ScanRefAxis = 0, ScanMin = 0, ScanMax = 100 };
            system.AcquisitionManager.Planning.InspectionPlanning = plan;
            // The panel is not in a using block. It is detached and then disposed explicitly after
            // the braces.
            ivF1GeneralControl general = new ivF1GeneralControl();
            {
                general.ElectronicSystem = system;
                general.CreateControl();
                C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(general, "EncodersGrid");
                Assert.Equal(system.Encoders.Count, grid.RowCount);
                Assert.Equal<object>(false, grid[grid.RowCount - 1, 2]);      // the last encoder, on the FMI12, is off
                grid.Row = 0;
                // Column 2 is the enable flag. Enabling encoder 0 is expected to set bit 0 of the
                // board's encoder mask.
                grid[0, 2] = true;
                SystemFixture.Call(general, "OnEncodersGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(2, null));
                Assert.True(system.Encoders[0].Encoder.Enable);
                Assert.Equal(1u, system.F1Configuration.ElectronicConfiguration.MachineFrame.EncoderMask & 1u);
                // Column 3 writes the encoder's value, which the encoders panel later shows.
                grid[0, 3] = 30;
                SystemFixture.Call(general, "OnEncodersGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(3, null));
                Assert.Equal(30, system.Encoders[0].Encoder.Value);
            }
            general.ElectronicSystem = null;
            general.Dispose();
            // A trigger grid of 10 pulses at 0.5 units per pulse gives a scan resolution of 5.0.
            // Scanning 0 to 100 in steps of 5 gives 21 positions, counting both ends.
            Assert.Equal("0", SystemFixture.Command(system, "115", "0", "10"));
            Assert.Equal(10u, axis.TriggerGrid);
            Assert.Equal(5.0, plan.ScanRes);
            Assert.Equal(21u, plan.ScanNumber);

            using (ivF1EncodersControl panel = new ivF1EncodersControl())
            {
                panel.ElectronicSystem = system;
                panel.CreateControl();
                // Exactly one encoder control is expected in the flow layout panel.
                ivF1EncoderControl shown = (ivF1EncoderControl)Assert.Single(((Control)SystemFixture.Get(panel, "FlowLayoutPanel")).Controls);
                panel.UpdateLastFrame();
                panel.RefreshLastFrame();
                Assert.Equal(30, shown.Value);
                Assert.Equal("Encoder 1", ((GroupBox)SystemFixture.Get(shown, "EncoderGroupBox")).Text);
                Assert.Equal(axis.PulsesToUnits, shown.EncoderConversor.ConversionFactor);
                // 30 pulses × 0.5 gives 15 units. This is formatted by the reference axis unit, so
                // the test compares text rather than a number.
                Assert.Equal(system.AcquisitionManager.Planning.ReferenceSystem.Axes[0].Unit.FromBaseToString(15.0, true), ((TextBox)SystemFixture.Get(shown, "PositionTextBox")).Text);
                panel.ElectronicSystem = null;
            }
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void GeneralPanelsShowTheReceiverPanelsOfTheActiveChannelsModuleOnly()
        {
            ivF1 system = ModulesTests.FourModuleChannels();
            ivF1GeneralControl general = new ivF1GeneralControl();
            general.ElectronicSystem = system;
            general.CreateControl();
            // The collection is live, so after each change of active channel it shows the receiver
            // panels the general panel has just swapped in.
            Control.ControlCollection ad = ((Panel)SystemFixture.Get(general, "m_panel_ad")).Controls;
            system.ActivePhysicalChannel = 1;      // FPR8A
            Assert.Contains((Control)SystemFixture.Get(general, "m_fpr8A_ad_ctrl"), ad.Cast<Control>());
            system.ActivePhysicalChannel = 2;      // FTT2: the FPR8A receiver panels go
            Assert.Contains((Control)SystemFixture.Get(general, "m_ftt2_ad_ctrl"), ad.Cast<Control>());
            Assert.DoesNotContain((Control)SystemFixture.Get(general, "m_fpr8A_ad_ctrl"), ad.Cast<Control>());
            general.ElectronicSystem = null;
            general.Dispose();
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void PostRectifierSwitchDoesNothingWhileNoChannelIsActive()
        {
            ivF1 system = SystemFixture.Connected();
            // -1 means no physical channel is active, which is the case these handlers must
            // survive.
            Assert.Equal(-1, system.ActivePhysicalChannel);
            // Each receiver panel's switch gets a click with no active channel. The test passes if
            // nothing throws, and using disposes each panel.
            foreach (Control ad in new Control[] { new ivF1FPR8AD { ElectronicSystem = system }, new ivF1FPR8AAD { ElectronicSystem = system }, new ivF1FTT2AD { ElectronicSystem = system } })
                using (ad)
                    SystemFixture.Call(SystemFixture.Get(ad, "SwitchPostRectifier"), "OnClick", EventArgs.Empty);
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void ATransmitProbePickedOnABoardReachesTheChannelsTransmittingThereWhateverModuleReceives()
        {
            ivF1 system = SystemFixture.Connected();     // channels: FPR8A -> FPR8, FPR8 -> FPR8A, FPRHF1 -> FPR8, FPR8 -> FPR8, FPR8A -> FPR8A, FTT2 -> FPR8
            // Each pair gives a channel's TX and RX numbers. All six channels get the same
            // frequency, pulse width and acquisition flags.
            system.CreateSerialSettings(new[] { new[] { 8u, 0u }, new[] { 0u, 8u }, new[] { 18u, 1u }, new[] { 0u, 0u }, new[] { 8u, 8u }, new[] { 16u, 2u } }.Select(k => new ivF1ChannelTable { TX = k[0], RX = k[1], Frequency = 125.0, PulseWidth = 100, ACQAscan = true, AT = true, RawAscan = true }).ToList());
            foreach (ivF1PhysicalChannel empty in system.PhysicalChannels.Skip(3).Take(2))     // these two scans lose their shots
                empty.Scan.ShotClear();
            mutKernel.mutProbeModule probes = new mutKernel.mutProbeModule();
            probes.AddProbe(new mutKernel.mutProbe { Id = 0, Name = "P0" });
            probes.AddProbe(new mutKernel.mutProbe { Id = 1, Name = "P1" });
            system.ProbeHolder = new mutKernel.mutProbeHolder();
            system.ProbeHolder.AddProbeModule(probes);
            // The counter records how many probe picks raise ProbeConnexionChange.
            int probe_connexion_changes = 0;
            system.ProbeConnexionChange += delegate { probe_connexion_changes++; };
            using (Form form = new Form())
            {
                // Each board id is looked up through RXTX at a TX or RX number used in the channel
                // list, so the panels sit on the boards those channels use.
                ivFPR8AControl fpr8a = new ivFPR8AControl { ElectronicSystem = system, FPR8ABoardId = system.RXTX[8].Board.Id, ProbeHolder = system.ProbeHolder };
                ivFPR8Control fpr8 = new ivFPR8Control { ElectronicSystem = system, FPR8BoardId = system.RXTX[0].Board.Id, ProbeHolder = system.ProbeHolder };
                ivFPRHF1Control fprhf1 = new ivFPRHF1Control { ElectronicSystem = system, FPRHF1BoardId = system.RXTX[18].Board.Id, ProbeHolder = system.ProbeHolder };
                form.Controls.AddRange(new Control[] { fpr8a, fpr8, fprhf1 });
                // The form is shown so the panels get window handles before RefreshValues fills
                // them.
                form.Show();
                fpr8a.RefreshValues();
                fpr8.RefreshValues();
                fprhf1.RefreshValues();
                ivFTT2Control ftt2 = new ivFTT2Control { ElectronicSystem = system, FTT2BoardId = system.RXTX[16].Board.Id, ProbeHolder = system.ProbeHolder };
                form.Controls.Add(ftt2);
                ftt2.RefreshValues();
                foreach (Control panel in new Control[] { fpr8a, fpr8 })      // right click on the TX image of input 1, then the probe
                {
                    Control input = (Control)((System.Collections.IList)SystemFixture.Get(panel, "m_channels_ctrl"))[0];
                    // This is a single right click at (2, 2) on the TX image of the first input,
                    // which opens the probe menu that the next line clicks.
                    SystemFixture.Call(input, "OnTXImageMouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                    ((ContextMenuStrip)SystemFixture.Get(input, "ProbeContextMenuStrip")).Items.OfType<ToolStripButton>().Single(b => b.Text == "P0").PerformClick();
                }
                C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(fprhf1, "InputsGrid");
                grid.Row = 0;
                grid[0, 2] = 0;
                // Column 2 of the FPRHF1 inputs grid is the TX probe, and its after-edit handler
                // is called with that column.
                SystemFixture.Call(fprhf1, "InputsGrid_AfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(2, grid.Splits[0].DisplayColumns[2]));
                grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(ftt2, "InputsGrid");
                grid.Row = 0;
                grid[0, 2] = 0;
                SystemFixture.Call(ftt2, "InputsGrid_AfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(2, grid.Splits[0].DisplayColumns[2]));
                Assert.Equal(4, probe_connexion_changes);     // every pick ran on past its frame-write release
                // Four picks on four boards give TX probe 0 to all six channels, including the two
                // whose scans lost their shots.
                Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, system.PhysicalChannels.Cast<ivF1PhysicalChannel>().Select(c => c.TXProbeId));
                grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(fpr8a, "InputsGrid");     // an RX probe picked in the FPR8A inputs grid reaches the channel receiving there
                grid.Row = 0;
                // Column 3 is the RX probe. Channel 1 transmits on 0 and receives on 8, the FPR8A
                // board, so it alone is checked for probe 1.
                grid[0, 3] = 1;
                SystemFixture.Call(fpr8a, "InputsGrid_AfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(3, grid.Splits[0].DisplayColumns[3]));
                Assert.Equal(1, ((ivF1PhysicalChannel)system.PhysicalChannels[1]).RXProbeId);
            }
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }

        [Fact]
        public void SoftwareGatesTabEditsTheActiveFocalLawGatesAndDeletesRows()
        {
            ivF1 system = Programmed(SystemFixture.Connected());
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)system.PhysicalChannels[0];
            ivF1GeneralControl general = new ivF1GeneralControl();
            general.ElectronicSystem = system;
            general.CreateControl();
            // The first gate starts at 10 and the last at 30. The start of the last gate is
            // checked again after the file reload.
            mutKernel.mutSWGate first = system.AddNewGateSW(pc, 10, 20, 0, 50, 0);
            mutKernel.mutSWGate last = system.AddNewGateSW(pc, 30, 40, 0, 50, 0);
            SystemFixture.Call(general, "FillSWGates", pc);
            C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(general, "GatesSWGrid");
            Assert.Equal(2, grid.RowCount);

            // Two echoes on the first gate: its detection type, read from its row, goes to that gate.
            last.DetectionType = mutKernel.mutSWGate.Detection.Minimum;
            grid.Row = 0;
            // The detection type is set in the row before the handler runs, so one edit of column
            // 2 carries both values to the first gate only.
            grid[0, 2] = 2u;
            grid[0, 9] = "Maximum";
            SystemFixture.Call(general, "OnSWGatesGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(2, null));
            Assert.Equal(2u, first.EchoesNumber);
            Assert.Equal(mutKernel.mutSWGate.Detection.Maximum, first.DetectionType);
            Assert.Equal(mutKernel.mutSWGate.Detection.Minimum, last.DetectionType);

            // On a linear channel an upper threshold in dB below the maximum amplitude: 6 dB below is about 50 %.
            pc.ActiveFocalLaw.ChannelFW.Logarithmic = false;
            pc.AmplitudeUnit = new mutKernel.mutUnit { SubType = mutKernel.mutUnit.SubTypeUnit.dB_Prefered, ConversionFactorToBase = 1, Label = "dB" };
            grid[0, 7] = "94 dB";
            // The assertion keeps one decimal place. 100 × 10^(-6/20) is about 50.12, which rounds
            // to 50.1.
            SystemFixture.Call(general, "OnSWGatesGridAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(7, null));
            Assert.Equal(50.1, first.UpperThreshold, 1);

            // The colour picked in the dialog goes to the gate.
            grid[0, 6] = System.Drawing.Color.Red.ToArgb();
            // Answer with a null path only presses OK, so the colour already written in column 6
            // is what reaches the gate.
            using (Answer(null))
                SystemFixture.Call(general, "OnSWGatesGridButtonClick", null, new C1.Win.C1TrueDBGrid.ColEventArgs(6, null));
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), first.Color.ToArgb());

            // The back-wall grid lists the gates losing synchronisation on the back wall and edits them.
            last.EchoLossOfSyncStartOfGate = mutKernel.mutSWGate.EchoLossOfSynchronization.BACKWALL;
            SystemFixture.Call(general, "FillSWGatesBackWallFilteringParameters", pc);
            C1.Win.C1TrueDBGrid.C1TrueDBGrid backwall = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)SystemFixture.Get(general, "GridBackWallFilteringParameters");
            Assert.Equal(1, backwall.RowCount);
            backwall.Row = 0;
            // Column 3 of the back-wall grid sets the number of previous back-wall echoes for that
            // gate.
            backwall[0, 3] = 4u;
            SystemFixture.Call(general, "OnGridBackWallFilteringAfterColEdit", null, new C1.Win.C1TrueDBGrid.ColEventArgs(3, null));
            Assert.Equal(4u, last.PreviousValuesBwEchoNumber);

            // Deleting the first row removes its gate.
            grid.Delete(0, 1);
            SystemFixture.Call(general, "OnSWGatesGridAfterDelete", null, EventArgs.Empty);
            Assert.Same(last, Assert.Single(pc.ActiveFocalLaw.ChannelFW.GatesSWList()));

            // The gate file saved from the tab loads back into the channel.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SwGates" + Guid.NewGuid().ToString("N") + ".xml");
            using (Answer(file, (FileDialog)SystemFixture.Get(general, "SaveFileDialog")))
                SystemFixture.Call(general, "buttonSaveSwGates_Click", null, EventArgs.Empty);
            // The start is changed between save and load, so the reload can be seen restoring 30.
            last.Start = 35;
            using (Answer(file, (FileDialog)SystemFixture.Get(general, "OpenFileDialog")))
                SystemFixture.Call(general, "buttonLoadSwGates_Click", null, EventArgs.Empty);
            // The file is deleted before the assertions, so a failing check leaves no file behind.
            System.IO.File.Delete(file);
            Assert.Equal(30.0, Assert.Single(pc.ActiveFocalLaw.ChannelFW.GatesSWList()).Start);
            // Loading also refreshes the gates grid, which is back to a single row.
            Assert.Equal(1, grid.RowCount);

            general.ElectronicSystem = null;
            general.Dispose();
            system.Disconnect();
            system.PhysicalDisconnected();
            system.Dispose();
        }
    }
}
