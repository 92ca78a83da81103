/*
 * Lists the active channel conditions held by the manager passed to the constructor, and lets the
 * user add or remove them. The grid is bound to a fresh list copied from the manager, and that
 * list is rebuilt after each add or remove. Both combo boxes are filled from s_combobox_tools in
 * the same order, so a selected position maps back to a tool enum by indexing that array. Adding
 * checks the fields, builds a condition and hands it to the manager. Removing asks for
 * confirmation until the first confirmed removal. Close only raises CloseCommandSent, and the host
 * decides what happens next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using F1Information;
using ivF1.ActiveChannelCondition.Exceptions;
using ivF1.ActiveChannelCondition.Interfaces;
using ivF1.MachineTool.Implementations;


namespace ivF1.LogicalSignals.GUI
{
    public partial class ivF1MachineToolActiveChannelConditionsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Grid column positions, matching the order in which InitializeDatagridView adds the
        /// columns. COL_NAME (0) is used to read the name cell of the current row when removing.
        /// </summary>
        private enum ActiveChannelConditionsColumns
        {
            COL_NAME,
            COL_MASTER_TOOL,
            COL_SLAVE_TOOL
        }
        
        /// <summary>
        /// Every condition this manager returns is cast to ivF1MachineToolActiveChannelCondition.
        /// Any other implementation in it makes the cast throw InvalidCastException.
        /// </summary>
        IivF1ActiveChannelConditionManager m_active_channel_condition_manager;
        /// <summary>
        /// True until the first confirmed removal. After that, RemoveButton_Click skips the Yes/No
        /// prompt for the rest of this control's life.
        /// </summary>
        bool m_show_removing_warning;

        #region Events
        /// <summary>
        /// Raised by the Close button with null event args.
        /// </summary>
        public event EventHandler CloseCommandSent;
        #endregion

        /// <summary>
        /// InitializeComponent must run first so the grid and combo boxes exist. The manager must
        /// be stored before InitializeDatagridView reads conditions from it.
        /// </summary>
        public ivF1MachineToolActiveChannelConditionsControl(IivF1ActiveChannelConditionManager manager)
        {
            InitializeComponent();
            m_active_channel_condition_manager = manager;
            m_show_removing_warning = true;
            this.InitializeDatagridView();
            this.InitializeComboboxes();
        }

        #region Initialization and Updating
        private void InitializeDatagridView()
        {
            // Turned off so the grid shows only the three columns defined below, not one column
            // per public property of the bound type.
            ActiveChannelConditionsDataGridView.AutoGenerateColumns = false;
            List<ivF1MachineToolActiveChannelCondition> toolConditions = new List<ivF1MachineToolActiveChannelCondition>();

            foreach (IivF1ActiveChannelCondition toolCondition in m_active_channel_condition_manager.GetConditions())
            {
                toolConditions.Add((ivF1MachineToolActiveChannelCondition)toolCondition);
            }

            // Binds a copy of the manager's conditions. The grid therefore changes only when
            // UpdateIvF1ActiveChannelConditionsControl rebinds it.
            ActiveChannelConditionsDataGridView.DataSource = toolConditions;
            ActiveChannelConditionsDataGridView.Invalidate();
            this.ActiveChannelConditionsDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView1_CellFormatting);
            #region Define Columns

            {
                DataGridViewCell cellTemplate;
                DataGridViewColumn column;

                //
                // Only define the columns when we do not have any yet
                //
                if (this.ActiveChannelConditionsDataGridView.Columns.Count == 0)
                {

                    // One gray-text cell template is shared by all three columns. Each column is
                    // read-only, fills the width and cannot be sorted.
                    cellTemplate = new DataGridViewTextBoxCell();
                    cellTemplate.Style.ForeColor = Color.Gray;
                    column = new DataGridViewColumn(cellTemplate);
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    //
                    // Column 1 Condition Name
                    //
                    column.DataPropertyName = "Name";
                    column.Frozen = false;
                    column.HeaderText = "Condition";
                    column.Resizable = DataGridViewTriState.True;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.ToolTipText = "Condition name";
                    column.ValueType = typeof(System.String);
                    column.Visible = true;
                    column.ReadOnly = true;
                    this.ActiveChannelConditionsDataGridView.Columns.Add(column);

                    // DataPropertyName binds each column to a property of
                    // ivF1MachineToolActiveChannelCondition by name. If that property is renamed,
                    // this column's cells stay empty.
                    column = new DataGridViewColumn(cellTemplate);
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    //
                    // Column 2 Master tool
                    //
                    column.DataPropertyName = "MasterTool";
                    column.Frozen = false;
                    column.HeaderText = "Master Tool";
                    column.Resizable = DataGridViewTriState.True;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.ToolTipText = "Index of the master tool";
                    column.ValueType = typeof(System.String);
                    column.Visible = true;
                    column.ReadOnly = true;
                    this.ActiveChannelConditionsDataGridView.Columns.Add(column);

                    column = new DataGridViewColumn(cellTemplate);
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    //
                    // Column 3 Slave Tool
                    //
                    column.DataPropertyName = "SlaveTool";
                    column.Frozen = false;
                    column.HeaderText = "Slave Tool";
                    column.Resizable = DataGridViewTriState.True;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.ToolTipText = "Index of the slave tool";
                    column.ValueType = typeof(System.String);
                    column.Visible = true;
                    column.ReadOnly = true;
                    this.ActiveChannelConditionsDataGridView.Columns.Add(column);
                }
            }
            #endregion
        }
        private void dataGridView1_CellFormatting(object sender,
    DataGridViewCellFormattingEventArgs e)
        {

            if (e.ColumnIndex > 0 && e.ColumnIndex <3 )
            {
                string value = e.Value as string;
            }

        }
        /// <summary>
        /// Must be called after every change to the manager, because the grid holds a copy of the
        /// conditions. Assigning a new list rebuilds the rows. The defined columns are kept because
        /// AutoGenerateColumns is false.
        /// </summary>
        private void UpdateIvF1ActiveChannelConditionsControl() 
        {
            List<ivF1MachineToolActiveChannelCondition> toolConditions = new List<ivF1MachineToolActiveChannelCondition>();

            foreach (IivF1ActiveChannelCondition toolCondition in m_active_channel_condition_manager.GetConditions())
            {
                toolConditions.Add((ivF1MachineToolActiveChannelCondition)toolCondition);
            }

            ActiveChannelConditionsDataGridView.DataSource = toolConditions;
        }
        /// <summary>
        /// DropDownList blocks free text. SelectedIndex is then either -1 or a valid position in
        /// s_combobox_tools.
        /// </summary>
        private void InitializeComboboxes()
        {
            ConditionMasterToolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            ConditionSlaveToolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            foreach (F1Enums.F1_MACHINE_TOOL_ENUM tool in s_combobox_tools)
            {
                // Both boxes get the same items in s_combobox_tools order. That order must stay
                // unchanged and unsorted, because AddButton_Click and SuggestNameButton_Click map
                // SelectedIndex back through the array. For example, position 0 is the first enum
                // value after F1_MT_UNKNOWN is dropped.
                ConditionMasterToolComboBox.Items.Add(global::ivF1.ActiveChannelCondition.Entities.ivF1MachineToolUtils.GetIndex(tool));
                ConditionSlaveToolComboBox.Items.Add(global::ivF1.ActiveChannelCondition.Entities.ivF1MachineToolUtils.GetIndex(tool));
            }
        }
        /// <summary>
        /// The tools of the combo boxes, position by position: Enum.GetValues order without
        /// F1_MT_UNKNOWN.
        /// </summary>
        private static readonly F1Enums.F1_MACHINE_TOOL_ENUM[] s_combobox_tools = Enum.GetValues(typeof(F1Enums.F1_MACHINE_TOOL_ENUM)).Cast<F1Enums.F1_MACHINE_TOOL_ENUM>().Where(tool => tool != F1Enums.F1_MACHINE_TOOL_ENUM.F1_MT_UNKNOWN).ToArray();
        #endregion

        #region Event Handlers (Buttons, Comboboxes, etc...)

        /// <summary>
        /// On success, the input fields are cleared and the grid is rebound. Rules such as
        /// duplicate names are enforced by the condition constructor or by the manager. Their
        /// ivF1ActiveChannelConditionException message is shown as is, and any other exception
        /// shows a generic message.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            // Only an exactly empty name is rejected; a name made only of spaces passes this
            // check.
            if (((ConditionMasterToolComboBox.SelectedIndex == -1) || (ConditionSlaveToolComboBox.SelectedIndex == -1)) || (ConditionNameTextBox.Text.Equals("")))
            {
                MessageForm.ShowMessageForm(this, "All fields must be filled in");
                return;
            }

            String newConditionName = ConditionNameTextBox.Text;
            // The selected position is read as a position in the combo box item list.
            F1Enums.F1_MACHINE_TOOL_ENUM newConditionMasterTool = s_combobox_tools[ConditionMasterToolComboBox.SelectedIndex];
            F1Enums.F1_MACHINE_TOOL_ENUM newConditionSlaveTool = s_combobox_tools[ConditionSlaveToolComboBox.SelectedIndex];

            try
            {
                ivF1MachineToolActiveChannelCondition newCondition = new ivF1MachineToolActiveChannelCondition(newConditionName, newConditionMasterTool, newConditionSlaveTool);
                m_active_channel_condition_manager.AddCondition(newCondition);
                // Runs only after AddCondition succeeds, so a failed add keeps the user's input
                // for correction.
                this.ClearAddControls();
                UpdateIvF1ActiveChannelConditionsControl();
            }
            catch (ivF1ActiveChannelConditionException ex)
            {
                MessageForm.ShowMessageForm(this, ex.Message);
            }
            catch (Exception)
            {
                MessageForm.ShowMessageForm(this, "Unexpected Error");
            }
        }

        

        /// <summary>
        /// The prompt appears only while m_show_removing_warning is true. Answering No removes
        /// nothing and leaves the flag set, so the next click asks again.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if ((!m_show_removing_warning) || MessageForm.ShowMessageForm(this, "Channels will be set to Serial Mode. Are you sure?", "Warning", MessageBoxButtons.YesNo).Equals(System.Windows.Forms.DialogResult.Yes))
            {
                List<IivF1ActiveChannelCondition> conditions = m_active_channel_condition_manager.GetConditions();

                // Matches by the name in the first cell of the current row. Every condition with
                // that name is removed, not just the selected row.
                IEnumerable<IivF1ActiveChannelCondition> query = conditions.Where(ls => ls.Name.Equals((string)ActiveChannelConditionsDataGridView.CurrentRow.Cells[(int)ActiveChannelConditionsColumns.COL_NAME].Value));

                foreach(ivF1MachineToolActiveChannelCondition condtion in query)
                {
                    m_active_channel_condition_manager.RemoveCondition(condtion);
                }
                // Cleared only after a confirmed removal, so later removals run without asking.
                m_show_removing_warning = false;
                UpdateIvF1ActiveChannelConditionsControl();
            }
        }

        /// <summary>
        /// Sets -1 and an empty name, the same "not filled in" values that AddButton_Click and
        /// SuggestNameButton_Click check for.
        /// </summary>
        private void ClearAddControls()
        {
            
            ConditionMasterToolComboBox.SelectedIndex = -1;
            ConditionSlaveToolComboBox.SelectedIndex = -1;
            ConditionNameTextBox.Text = "";
        }

        #endregion

        /// <summary>
        /// Needs both tools but no name. The suggestion overwrites any text already in the name
        /// box, and the user can still edit it before pressing Add.
        /// </summary>
        private void SuggestNameButton_Click(object sender, EventArgs e)
        {
            if ((ConditionMasterToolComboBox.SelectedIndex == -1) || (ConditionSlaveToolComboBox.SelectedIndex == -1))
            {
                MessageForm.ShowMessageForm(this, "Both master and slave tools must be selected");
                return;
            }
            F1Enums.F1_MACHINE_TOOL_ENUM m_tool= s_combobox_tools[ConditionMasterToolComboBox.SelectedIndex];
            F1Enums.F1_MACHINE_TOOL_ENUM s_tool = s_combobox_tools[ConditionSlaveToolComboBox.SelectedIndex];
            ConditionNameTextBox.Text = ivF1MachineToolActiveChannelConditionNameSuggester.SuggestName(m_tool, s_tool);
        }
        #region General Form Functions

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Raised only when a subscriber is attached; otherwise the click does nothing.
            if (CloseCommandSent != null)
                CloseCommandSent(this, null);
        }

        #endregion

    }
   
}
