/*
 * Edits a logic-channel-to-timeslot association table in a modal dialog. The constructor clones
 * the table it receives, binds a DataGridView to the clone's Channels list, and sets Result to the
 * untouched original, so closing the dialog any way but a successful Ok returns the table as it
 * was. The three Auto buttons rewrite the clone through the table's own association methods and
 * repaint the grid. Ok validates the clone, then prunes unused timeslots and publishes it as
 * Result. Events from the condition manager keep the Active Condition combo items and that
 * column's visibility in step with the manager's conditions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ivF1.ActiveChannelCondition.Interfaces;
using ivF1.LogicalSignals.GUI;
using MutGUIKernel;

namespace ivF1
{
    public partial class ivF1LogicChannelTimeslotAssociationControl : Form
    {
        /// <summary>
        /// Kept so ResizeColumns can pick these two columns out by reference; both are assigned
        /// only when InitializeDatagridView builds the columns.
        /// </summary>
        DataGridViewColumn m_channel_name_column;
        DataGridViewColumn m_condition_column;
        /// <summary>
        /// Values must match the order in which InitializeDatagridView adds the columns, because
        /// the condition handlers index row cells with COL_CONDITIONS (6).
        /// </summary>
        private enum TimeslotColumns
        {
            COL_INDEX = 0,
            COL_NAME = 1,
            COL_TX = 2,
            COL_RX = 3,
            COL_TIMESLOT = 4,
            COL_TXON = 5,
            COL_CONDITIONS = 6,
        }

        /// <summary>
        /// The clone that the grid binds to and edits; m_oldChannelTable keeps the caller's
        /// instance unchanged.
        /// </summary>
        ivF1LogicChannelTimeslotAssociationTable m_channelTable;
        ivF1LogicChannelTimeslotAssociationTable m_oldChannelTable;
        /// <summary>
        /// Holds the original table until Ok passes validation, after which it holds the edited
        /// clone.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTable Result { get; private set; }

        IivF1LogicChannelProvider m_provider;
        IivF1ActiveChannelConditionManager m_activeChannelConditionManager;

        /// <summary>
        /// InitializeComponent must run first because it creates dataGridView1. If Clone returns an
        /// object that is not an ivF1LogicChannelTimeslotAssociationTable, the as-cast yields null
        /// and InitializeDatagridView then fails when it reads Channels.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationControl(IivF1LogicChannelProvider provider,
                                                          ivF1LogicChannelTimeslotAssociationTable channelTable,
                                                          IivF1ActiveChannelConditionManager activeChannelConditionManager)
        {
            InitializeComponent();
            m_provider = provider;
            m_oldChannelTable = channelTable;
            m_activeChannelConditionManager = activeChannelConditionManager;
            m_channelTable = channelTable.Clone() as ivF1LogicChannelTimeslotAssociationTable;
            Result = m_oldChannelTable;

            InitializeDatagridView();

            // The designer hides this button, and the constructor makes it visible.
            ActiveChannelConditionsButton.Visible = true;
        }

        private void InitializeDatagridView()
        {
            // With auto-generation off, only the columns built below appear, each bound through
            // its DataPropertyName to a property of the items in Channels.
            dataGridView1.AutoGenerateColumns = false;
            // Hooked before DataSource is set, so binding errors raised during the first fill
            // already reach the handler.
            dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);

            dataGridView1.DataSource = m_channelTable.Channels;
            dataGridView1.Invalidate();

            // Columns are built only if the grid has none, which also means the condition-manager
            // subscriptions below are made only in that case.
            if (dataGridView1.Columns.Count == 0)
            {
                // All four read-only text columns take this one cell object as their template, so
                // all of them show gray text.
                var cell = new DataGridViewTextBoxCell();
                cell.Style.ForeColor = Color.Gray;

                DataGridViewColumn column = new DataGridViewColumn(cell);
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "LogicChannel";
                column.Frozen = false;
                column.HeaderText = "#";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "IV Logic channel index";
                column.ValueType = typeof(Int32);
                column.Visible = true;
                column.ReadOnly = true;
                dataGridView1.Columns.Add(column);

                column = new DataGridViewColumn(cell);
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "LogicChannelName";
                column.Frozen = false;
                column.HeaderText = "Name";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "IV Logic channel name";
                column.ValueType = typeof(String);
                column.Visible = true;
                column.ReadOnly = true;
                m_channel_name_column = column;
                dataGridView1.Columns.Add(column);

                column = new DataGridViewColumn(cell);
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "ChannelTx";
                column.Frozen = false;
                column.HeaderText = "Tx";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "Physical channel used for Tx";
                column.ValueType = typeof(Int32);
                column.Visible = true;
                column.ReadOnly = true;
                dataGridView1.Columns.Add(column);

                column = new DataGridViewColumn(cell);
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "ChannelRx";
                column.Frozen = false;
                column.HeaderText = "Rx";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "Physical channel used for Rx";
                column.ValueType = typeof(Int32);
                column.Visible = true;
                column.ReadOnly = true;
                dataGridView1.Columns.Add(column);

                // Timeslot choices are read once, when the columns are built. A bound Timeslot
                // value that is missing from this list makes the combo cell raise DataError.
                var cell2 = new DataGridViewComboBoxCell();
                foreach (Int32 slot in m_channelTable.GetTimeslotsIndexes())
                {
                    cell2.Items.Add(slot);
                }
                cell2.Style.ForeColor = Color.Black;

                column = new DataGridViewColumn(cell2);
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "Timeslot";
                column.Frozen = false;
                column.HeaderText = "Timeslot";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "Timeslot used for the logic channel";
                column.ValueType = typeof(Int32);
                column.Visible = true;
                dataGridView1.Columns.Add(column);

                // A checkbox cell created with false is two-state, matching the bool TxOn
                // property.
                column = new DataGridViewColumn(new DataGridViewCheckBoxCell(false));
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "TxOn";
                column.Frozen = false;
                column.HeaderText = "TX On";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "Indicates whether this channel has emission in parallel mode";
                column.ValueType = typeof(bool);
                column.Visible = true;
                dataGridView1.Columns.Add(column);

                var cell3 = new DataGridViewComboBoxCell();
                // The empty first item lets a row have no condition. The remove handler also falls
                // back to this value.
                cell3.Items.Add("");
                foreach(IivF1ActiveChannelCondition condition in m_activeChannelConditionManager.GetConditions())
                {
                    cell3.Items.Add(condition.Name);
                }

                // From here on, conditions added or removed in the manager, including from the
                // dialog opened by ActiveChannelConditionsButton, are mirrored into the rows'
                // combo cells.
                m_activeChannelConditionManager.ConditionAdded += m_activeChannelConditionManager_ConditionAdded;
                m_activeChannelConditionManager.ConditionRemoved += m_activeChannelConditionManager_ConditionRemoved;

                cell3.Style.ForeColor = Color.Black;
                column = new DataGridViewColumn(cell3);
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.DataPropertyName = "ConditionName";
                column.Frozen = false;
                column.HeaderText = "Active Condition";
                column.Resizable = DataGridViewTriState.True;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ToolTipText = "Shows a list of conditions to be satisfied to set Channel as active.";
                column.ValueType = typeof(String);
                // The column is hidden while the manager has no conditions, and the add and remove
                // handlers recompute this.
                column.Visible = (m_activeChannelConditionManager.GetConditions().Count() > 0);
                column.Width = 200;
                m_condition_column = column;
                dataGridView1.Columns.Add(column);
            }
            ResizeColumns();
        }

        /// <summary>
        /// Appends the new name to each existing row's combo cell items, not to the column
        /// template, then shows the column, since the manager now holds at least one condition.
        /// </summary>
        void m_activeChannelConditionManager_ConditionAdded(IivF1ActiveChannelCondition condition)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                var combobox = dataGridView1.Rows[i].Cells[(int)TimeslotColumns.COL_CONDITIONS];
                (combobox as DataGridViewComboBoxCell).Items.Add(condition.Name);
            }
            dataGridView1.Columns[(int)TimeslotColumns.COL_CONDITIONS].Visible = (m_activeChannelConditionManager.GetConditions().Count() > 0);
        }

        /// <summary>
        /// Mirror of the add handler. The combo item is removed; a row whose bound
        /// ConditionName holds the removed name is reset to the empty entry.
        /// </summary>
        void m_activeChannelConditionManager_ConditionRemoved(IivF1ActiveChannelCondition condition)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                var combobox = dataGridView1.Rows[i].Cells[(int)TimeslotColumns.COL_CONDITIONS];
                // The value is reset before its item is removed, so the cell never keeps a value
                // missing from its items, which the combo cell would report as a DataError.
                // object.Equals also handles a null Value.
                if (object.Equals(combobox.Value, condition.Name))
                    combobox.Value = "";
                (combobox as DataGridViewComboBoxCell).Items.Remove(condition.Name);
            }
            dataGridView1.Columns[(int)TimeslotColumns.COL_CONDITIONS].Visible = (m_activeChannelConditionManager.GetConditions().Count() > 0);
        }

        void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        { 
            // Cancel is set for every context, so a bad value never ends the edit with an
            // exception from this handler.
            anError.Cancel = true;
            string errorMsg = "Error happened in " + anError.Context.ToString();

            if (anError.Context == DataGridViewDataErrorContexts.Commit)
            {
                errorMsg += ". Commit error";
            }
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
            {
                errorMsg += "Cell change";
            }
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
            {
                errorMsg += "parsing error";
            }
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                errorMsg += "leave control error";
            }

            // For a constraint violation, error text on both the row and the cell makes the grid
            // show its error marker there, and ThrowException is cleared.
            if ((anError.Exception) is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                view.Rows[anError.RowIndex].ErrorText = "an error";
                view.Rows[anError.RowIndex].Cells[anError.ColumnIndex].ErrorText = "an error";
                anError.ThrowException = false;
            }
        }

        private void buttonAutoSerial_Click(object sender, EventArgs e)
        {
            // Each Auto handler changes the bound clone in place; Invalidate repaints the grid so
            // the new values appear.
            m_channelTable.AutoAssociateSerialMode();
            dataGridView1.Invalidate();
        }

        private void buttonAutoParallelNoDDR_Click(object sender, EventArgs e)
        {
            // Passing false selects the mode without DDR, and the DDR button below passes true.
            m_channelTable.AutoAssociateParallelMode(false);
            dataGridView1.Invalidate();
        }

        private void buttonAutoParallelDDR_Click(object sender, EventArgs e)
        {
            m_channelTable.AutoAssociateParallelMode(true);
            dataGridView1.Invalidate();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A non-empty string from Validate is the message to show. The dialog then stays open
            // with the edits intact.
            string result = m_channelTable.Validate();
            if (!string.IsNullOrEmpty(result))
            {
                CustomControls.MessageForm.ShowMessageForm(this, result);
                return;
            }
            // Pruning runs on the same object the grid is bound to, and only after validation has
            // passed.
            m_channelTable.RemoveAllNotUsedTimeslots();
            Result = m_channelTable;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Result still refers to the original table, so the caller gets no edits.
            Close();
        }

        /// <summary>
        /// Gives the name column and the condition column 130 pixels each and splits the rest of
        /// the grid width evenly among the other columns. For a 585-pixel grid with 7 columns and a
        /// visible condition column, (585 - 130 - 130) / 5 = 65. If the condition column is hidden,
        /// it gets 0 and the others get 455 / 5 = 91. It relies on m_condition_column having been
        /// assigned.
        /// </summary>
        private void ResizeColumns()
        {
            int name_length = 130;
            int conditions_length = m_condition_column.Visible ? 130 : 0;
            // Integer division drops the remainder, so the widths can sum to slightly less than
            // the grid width.
            int otherWidth = (dataGridView1.Width - name_length - conditions_length) / (dataGridView1.Columns.Count - 2);
            foreach (DataGridViewColumn chCol in dataGridView1.Columns)
            {
                if (object.ReferenceEquals(chCol, m_channel_name_column))
                {
                    chCol.Width = name_length; //this column will have it fixed to be longer, as names are longer in general
                }
                else if (object.ReferenceEquals(chCol, m_condition_column))
                {
                    chCol.Width = conditions_length; //this column will have it fixed
                }
                else
                {
                    chCol.Width = otherWidth;
                }
            }
        }

        private void ActiveChannelConditionsButton_Click(object sender, EventArgs e)
        {
            // The control shares m_activeChannelConditionManager, so changes made in it reach this
            // grid through the ConditionAdded and ConditionRemoved handlers while it is open.
            ivF1MachineToolActiveChannelConditionsControl controlActiveChannelConditions = new ivF1MachineToolActiveChannelConditionsControl(m_activeChannelConditionManager);
            Form formActiveChannelConditions = new Form();
            formActiveChannelConditions.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            formActiveChannelConditions.Text = "Active Channel Conditions";
            formActiveChannelConditions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            formActiveChannelConditions.AutoSize = true;
            formActiveChannelConditions.ShowInTaskbar = false;
            formActiveChannelConditions.MaximizeBox = false;
            formActiveChannelConditions.Controls.Add(controlActiveChannelConditions);
            // The control's close request is routed through mutGUIUtils.InvokeIfRequired on this
            // form before it closes the host form.
            controlActiveChannelConditions.CloseCommandSent += (param0, param1) => mutGUIUtils.InvokeIfRequired(this, new MethodInvoker(formActiveChannelConditions.Close));

            // Shown modally with this form as owner, so this dialog waits until the conditions
            // window closes.
            formActiveChannelConditions.ShowDialog(this);

        }

    }
}
