using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ivF1.LogicalSignals.GUI;
using ivF1.MachineTool.Implementations;
using Xunit;

namespace ivF1.Tests
{
    public class TimeSlotsTests
    {
        static void Click(Form form, string name)
        {
            ToolStripContainer container = form.Controls.OfType<ToolStripContainer>().First();
            ToolStrip strip = container.TopToolStripPanel.Controls.OfType<ToolStrip>().First();
            strip.Items[name].PerformClick();
        }

        /// <summary>
        /// The time-slot editor opened from the FSC's TimeSlots property: Add appends a slot,
        /// "Adjust to PRF" shares the PRF period among the slots, each slot counting its
        /// Repetitions + 1 firings, and Delete removes the last slot from the board too.
        /// </summary>
        [Fact]
        public void TimeSlotEditorAddsSlotsAndAdjustsThemToThePRF()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                ivFSC fsc = system.F1Configuration.ElectronicConfiguration;
                fsc.Trigger.Period1 = 62500;
                using (ivTimeSlotsFormEditor editor = new ivTimeSlotsFormEditor())
                {
                    editor.FSC = fsc;
                    editor.TimeSlots = fsc.TimeSlots;
                    Click(editor, "AddButton");
                    Click(editor, "AddButton");
                    Assert.Equal(2, fsc.TimeSlots.Count);
                    // A slot with no repetition fires once (as the channel table builds them).
                    fsc.TimeSlots[0].Repetitions = 0;
                    fsc.TimeSlots[1].Repetitions = 1;
                    editor.TimeSlots = fsc.TimeSlots;
                    Click(editor, "AdjustToPRFBttn");
                    Assert.Equal(31250u, fsc.TimeSlots[0].Duration);
                    Assert.Equal(15625u, fsc.TimeSlots[1].Duration);
                    Click(editor, "DeleteButton");
                    Assert.Equal(1u, ((WivF1.WivFSC)fsc.Wrapper).GetNumTimeSlots());
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    
        /// <summary>
        /// The machine-tool conditions dialog: its tool lists hold tools 1..8, "Any" and "0" (no
        /// tool); the last item gives a condition on NONE, never F1_MT_UNKNOWN.
        /// </summary>
        [Fact]
        public void ConditionsDialogMapsTheLastToolItemToNone()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (ivF1MachineToolActiveChannelConditionsControl dialog = new ivF1MachineToolActiveChannelConditionsControl(system.ActiveChannelConditionManager))
                {
                    ComboBox master = (ComboBox)dialog.Controls.Find("ConditionMasterToolComboBox", true)[0];
                    ComboBox slave = (ComboBox)dialog.Controls.Find("ConditionSlaveToolComboBox", true)[0];
                    master.SelectedIndex = 0;
                    slave.SelectedIndex = slave.Items.Count - 1;
                    ((Button)dialog.Controls.Find("SuggestNameButton", true)[0]).PerformClick();
                    ((Button)dialog.Controls.Find("AddButton", true)[0]).PerformClick();
                    ivF1MachineToolActiveChannelCondition condition = (ivF1MachineToolActiveChannelCondition)system.ActiveChannelConditionManager.GetConditions().Single();
                    Assert.Equal(F1Enums.F1_MACHINE_TOOL_ENUM.F1_MT_TOOL_1, condition.MasterTool);
                    Assert.Equal(F1Enums.F1_MACHINE_TOOL_ENUM.NONE, condition.SlaveTool);
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    
        /// <summary>
        /// Advanced mode with active-channel conditions: two channels on one FPR8 board put in
        /// the same time slot by the manual association dialog, each under its own tool
        /// condition, are programmed together (the Settings viewer lists both); setting the
        /// active tool leaves only that tool's channel in the slot.
        /// </summary>
        [Fact]
        public void ActiveToolKeepsOnlyItsChannelInASharedTimeSlot()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (Form form = new Form())
                {
                    ivF1GeneralControl panel = SystemFixture.ShowGeneralPanel(system, form);
                    system.ActiveChannelConditionManager.AddCondition(new ivF1MachineToolActiveChannelCondition("T1", F1Enums.F1_MACHINE_TOOL_ENUM.F1_MT_TOOL_1, F1Enums.F1_MACHINE_TOOL_ENUM.ANY));
                    system.ActiveChannelConditionManager.AddCondition(new ivF1MachineToolActiveChannelCondition("T2", F1Enums.F1_MACHINE_TOOL_ENUM.F1_MT_TOOL_2, F1Enums.F1_MACHINE_TOOL_ENUM.ANY));
                    SystemFixture.Find<Button>(panel, "NewChannelStripButton").PerformClick();
                    SystemFixture.Find<Button>(panel, "NewChannelStripButton").PerformClick();
                    Assert.Equal("0", SystemFixture.Command(system, "19", "3"));   // SetChannelsMode: Advanced

                    // The manual association dialog is modal: a timer fills it in and presses Ok.
                    Timer timer = new Timer { Interval = 50 };
                    timer.Tick += (sender, e) =>
                    {
                        ivF1LogicChannelTimeslotAssociationControl dialog = Application.OpenForms.OfType<ivF1LogicChannelTimeslotAssociationControl>().FirstOrDefault();
                        if (dialog == null)
                            return;
                        timer.Stop();
                        List<ivF1LogicChannelTimeslotAssociationTableItem> items = ((IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem>)SystemFixture.Find<DataGridView>(dialog, "dataGridView1").DataSource).ToList();
                        items[1].Timeslot = 1;
                        items[0].ConditionName = "T1";
                        items[1].ConditionName = "T2";
                        SystemFixture.Find<Button>(dialog, "buttonOk").PerformClick();
                    };
                    timer.Start();
                    SystemFixture.Find<Button>(panel, "buttonManualMode").PerformClick();
                    timer.Dispose();
                    SystemFixture.Find<Button>(panel, "ApplyChannelsButton").PerformClick();

                    ivTimeSlotF1 slot = system.F1Configuration.ElectronicConfiguration.TimeSlots.Single();
                    Assert.Equal(2, slot.Settings.Count);
                    Assert.Equal(2, ((C1.Win.C1TrueDBGrid.C1TrueDBGrid)panel.Controls.Find("SettingsTrueDBGrid", true)[0]).RowCount);
                    ivSetting first = ((ivF1PhysicalChannel)system.PhysicalChannels[0]).SettingRX;
                    ivSetting second = ((ivF1PhysicalChannel)system.PhysicalChannels[1]).SettingRX;
                    Assert.NotEqual(first.Id, second.Id);

                    Assert.Equal("0", SystemFixture.Command(system, "171", "0", "8"));  // SetActiveTool: master tool 1, any slave
                    Assert.Equal(new[] { first.Id }, slot.Wrapper.Settings.Select(setting => setting.Id));
                    Assert.Equal("0", SystemFixture.Command(system, "171", "1", "8"));  // master tool 2
                    Assert.Equal(new[] { second.Id }, slot.Wrapper.Settings.Select(setting => setting.Id));

                    // A loaded table given the manager later still forgets a removed condition.
                    ivF1LogicChannelTimeslotAssociationTable table = system.F1Configuration.TimeslotsAssociation;
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    table.Serialize(doc.AppendChild(doc.CreateElement("Configuration")), doc);
                    ivF1LogicChannelTimeslotAssociationTable loaded = new ivF1LogicChannelTimeslotAssociationTable();
                    loaded.DeSerialize(doc.DocumentElement);
                    loaded.ActiveChannelConditionManager = system.ActiveChannelConditionManager;
                    system.ActiveChannelConditionManager.RemoveCondition(system.ActiveChannelConditionManager.GetConditionByName("T1"));
                    Assert.All(loaded.Channels, channel => Assert.Empty(channel.ConditionName));
                    // Removing a condition puts each channel alone in its slot, emitting.
                    table.Channels[1].TxOn = false;
                    system.ActiveChannelConditionManager.RemoveCondition(system.ActiveChannelConditionManager.GetConditionByName("T2"));
                    Assert.Empty(table.Validate());
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
