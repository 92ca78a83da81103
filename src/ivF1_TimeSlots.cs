/*
 * Edits an FSC's time slots in an unbound grid, beside a property grid that shows the selected
 * slot's settings. Each row is one slot, with columns for number, duration, free time percentage,
 * repetitions, sync out and an error flag. Setting TimeSlots fills the grid. Each toolbar handler
 * first copies grid cells back into the slot objects, then calls the FSC to add, remove, program
 * or auto-adjust slots, and refills the grid. Verification marks failing rows and colours the PRF
 * label, which shows the trigger period, its frequency and the total slot length. The type editor
 * opens this form modally from a property window for an ivFSC's slot list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;


using mutKernel;
using ivKernel;
using ivF1;
using ivGUIKernel;

namespace ivF1
{
    /// <summary>
    /// Editor for time slots
    /// </summary>
    public class ivTimeSlotsFormEditor : System.Windows.Forms.Form
    {

        /// <summary>
        /// FSC that owns the slots and supplies the trigger period. FillTimeSlots skips the label
        /// when it is null, but the Add, Delete and Adjust handlers need it set.
        /// </summary>
        protected   ivFSC                          m_fsc;
        public      ivFSC                                    FSC
        {
            get { return m_fsc; }
            set { m_fsc = value; }
        }
        /// <summary>
        /// Slot list shown in the grid. Row i stands for element i, which ReadTimeSlotsData and the
        /// selection handler rely on.
        /// </summary>
        protected ivElectronicList<ivTimeSlotF1> m_new_time_slots;
        public ivElectronicList<ivTimeSlotF1> TimeSlots
        {
            get { return m_new_time_slots; }
            set
            {
                m_new_time_slots = value;
                // The grid is refilled at once, so FSC must be assigned before this setter for the
                // PRF label to be drawn.
                FillTimeSlots();
        }
    }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid TimeSlotsTrueDBGrid;
        private System.Windows.Forms.PropertyGrid TimeSlotPropertyGrid;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddButton;
        private System.Windows.Forms.ToolStripButton DeleteButton;
        private System.Windows.Forms.ToolStripButton ProgrammButton;
        private System.Windows.Forms.ToolStripButton AdjustToPRFBttn;
        private System.Windows.Forms.ToolStripLabel PRFLabel;
        private System.Windows.Forms.ToolStripButton VerifyButton;

        /// <summary>
        /// Rebuilds the grid from m_new_time_slots and first clears the property grid, so it no
        /// longer shows the settings of a row that is being removed.
        /// </summary>
        private void FillTimeSlots()
        {

            TimeSlotPropertyGrid.SelectedObject = null;
            // Rows counter
            TimeSlotsTrueDBGrid.Rows.Clear();
            // Total TimeSlot working length
            long TimeSlotLength = 0;
            // Rows Addition Pointer
            int Pointer;
            // For each TimeSlot
            foreach (ivTimeSlotF1 ts in m_new_time_slots)
            {
                // Add Frame
                Pointer = TimeSlotsTrueDBGrid.AddRows(1);
                // Number Column
                TimeSlotsTrueDBGrid[Pointer, 0] = Pointer + 1;
                // Duration in cklk
                TimeSlotsTrueDBGrid[Pointer, 1] = ts.Duration;
                // Free time percentage
                TimeSlotsTrueDBGrid[Pointer, 2] = ts.FreeTimePercentage;
                // Repetitions
                TimeSlotsTrueDBGrid[Pointer, 3] = ts.Repetitions;
                // Sync Out
                TimeSlotsTrueDBGrid[Pointer, 4] = ts.EnableSyncOut;
                // The error flag starts false and is set only by VerifyTimeSlots. Below, each slot
                // counts once plus once per repetition: Duration 100 with Repetitions 2 adds 300
                // to the total.
                TimeSlotsTrueDBGrid[Pointer, 5] = false;
                // Increment counter
                TimeSlotLength += (ts.Duration * (ts.Repetitions + 1));
            }
            if (m_fsc != null)
            {
                // A slot total above the trigger period turns the label red.
                if (TimeSlotLength >m_fsc.Trigger.Period1)
                    PRFLabel.ForeColor = System.Drawing.Color.Red;
                else
                    PRFLabel.ForeColor = System.Drawing.Color.Black;
                // Period1 times 16 ns gives the period in seconds, and the extra factor 1000 puts
                // the reciprocal in kHz: Period1 1000 gives 16 µs, so 62.5 kHz.
                double Freq = 1 / ((m_fsc.Trigger.Period1) * 16 * 1E-9 * 1000);
                PRFLabel.Text = "PRF: " + m_fsc.Trigger.Period1 + "(" + Freq + "Khz)" + " Time Slots: " + TimeSlotLength;
        }
        }
        public ivTimeSlotsFormEditor()
        {
            InitializeComponent();

            // Detaching any data source leaves the grid unbound, where rows are created with
            // AddRows and filled through the cell indexer.
            TimeSlotsTrueDBGrid.DataSource = null;
            TimeSlotsTrueDBGrid.DataMember = null;
            TimeSlotsTrueDBGrid.SetDataBinding();
        }

        /// <summary>
        /// Add time slot button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddButton(object sender, EventArgs e)
        {
            // Slots are capped at 16. Once that many exist, the click is refused and the button
            // disabled.
            if (m_new_time_slots.Count >= 16)
            {
                AddButton.Enabled = false;
                return;
            }
            // Grid edits are copied into the slot objects first, because FillTimeSlots below
            // rebuilds the grid from those objects and would otherwise drop them.
            ReadTimeSlotsData();
            // new time slot
            ivTimeSlotF1 ts = new ivTimeSlotF1();
            // The new slot is linked to the FSC and given the current count as ID: with three
            // slots it gets ID 3, its zero-based position once added.
            ts.FSC = m_fsc;
            // id to be auto assigned
            ts.ID = (uint)m_new_time_slots.Count;
            // add it to FSC
            m_fsc.AddTimeSlot(ts);
            // program fsc
            m_fsc.ProgramTimeSlots();
            // update dialog
            FillTimeSlots();
            // Rechecked after the add and refill, so the button turns off without waiting for
            // another click.
            if (m_new_time_slots.Count >= 16)
            {
                AddButton.Enabled = false;
            }
        }

        /// <summary>
        /// Delete time slot button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteButton(object sender, EventArgs e)
        {
            // Only the last slot can be deleted. Grid edits are read in first so the refill keeps
            // them.
            ReadTimeSlotsData();
            if (m_new_time_slots.Count == 0)
                return;
            // Every setting included in this slot is removed from the FSC by Id before the slot
            // itself, and then the slot's own list is cleared.
            ivTimeSlotF1 ts = m_new_time_slots[m_new_time_slots.Count-1];
            // Byl time slot included in setting ?
            if (ts.Settings.Count > 0)
            {
                // remove all settings included 
                for (int i = 0; i < ts.Settings.Count; i++)
                    m_fsc.RemoveSetting((int)ts.Settings[i].Id);
                ts.ClearSettings();
            }
            // remove time slot
            m_fsc.RemoveTimeSlot(m_new_time_slots.Count - 1);
            // reorganize and program
            m_fsc.ProgramTimeSlots();
            // refilr
            FillTimeSlots();
        }

        /// <summary>
        /// Programm Button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProgramm(object sender, EventArgs e)
        {
            // Read data
            ReadTimeSlotsData();
            // Program FSC ?
            if (m_fsc != null)
            {
                // Slots are programmed before verification, so the check runs against what the FSC
                // now holds. On failure the property grid stays disabled.
                m_fsc.ProgramTimeSlots();
                if (!VerifyTimeSlots())
                    return;
            }
            // Also reached when there is no FSC. This re-enables the settings panel that any cell
            // edit disables in OnTimeSlotsAfterColEdit.
            TimeSlotPropertyGrid.Enabled = true;
        }

        /// <summary>
        /// Copies each grid row back into the slot at the same index, so the grid must not hold
        /// more rows than the list.
        /// </summary>
        private void ReadTimeSlotsData()
        {
            // Read data from grid
            for (int itr = 0; itr < TimeSlotsTrueDBGrid.RowCount; itr++)
            {
                // get time slots
                ivTimeSlotF1 ts = m_new_time_slots[itr];
                // Update
                ts.Duration = (uint)TimeSlotsTrueDBGrid[itr, 1];
                ts.FreeTimePercentage = (uint)TimeSlotsTrueDBGrid[itr, 2];
                ts.Repetitions = (int)TimeSlotsTrueDBGrid[itr, 3];
                ts.EnableSyncOut = (bool)TimeSlotsTrueDBGrid[itr, 4];
            }
        }

        // Verify programmed time slots        
        private bool VerifyTimeSlots()
        {
            // Assume OK
            bool Ok = false;
            // Verify one by one
            //Verify Tts
            int i = 0;
            // Ok is set whenever a check fails, so it records that an error was found. The method
            // returns its negation: true only if every slot and the total pass. Failing slots get
            // their column 5 flag set, and passing ones have it cleared.
            for (i = 0; i < m_fsc.TimeSlots.Count; i++)
            {
                if (m_fsc.IsTimeSlotCorrect(i) == false)
                {
                    TimeSlotsTrueDBGrid[i, 5] = true;
                    Ok = true;
                }
                else
                {
                    TimeSlotsTrueDBGrid[i, 5] = false;
                }
            }
            // Verify total free space
            uint dur = 0;
            // The FSC reports the total duration through dur, and the label shows that value
            // rather than the grid-based sum from FillTimeSlots.
            if (m_fsc.IsTimeSlotsDurationCorrect(ref dur) == false)
            {
                PRFLabel.ForeColor = System.Drawing.Color.Red;
                Ok = true;
            }
            else
            {
                PRFLabel.ForeColor = System.Drawing.Color.Black;
            }
            double Freq = 1 / ((m_fsc.Trigger.Period1) * 16 * 1E-9 * 1000);
            PRFLabel.Text = "PRF: " + m_fsc.Trigger.Period1 + "(" + Freq + "Khz)" + " Time Slots: " + dur;
            return !Ok;
        }

        /// <summary>
        /// Shows the Settings collection of the current row's slot. Row indexes m_new_time_slots
        /// directly.
        /// </summary>
        private void OnTimeSlotsTrueDBGridSelChange(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
        {
            // Update property 
            TimeSlotPropertyGrid.SelectedObject = m_new_time_slots[TimeSlotsTrueDBGrid.Row].Settings;
        }

        private void OnTimeSlotsTrueDBGridRowColChange(object sender, C1.Win.C1TrueDBGrid.RowColChangeEventArgs e)
        {
            // Show/Hide Double Row Image
            TimeSlotsTrueDBGrid.SelectedRows.Clear();
            // Clearing first and adding a single row keeps at most one row selected.
            TimeSlotsTrueDBGrid.SelectedRows.Add(e.LastRow);

        }

        /// <summary>
        /// Grid values are saved first so each slot's Repetitions is current, since the write-back
        /// below divides by it.
        /// </summary>
        private void OnAdjustToPRF(object sender, EventArgs e)
        {
            // Read all from grid
            ReadTimeSlotsData();
            // Verify PRF
            uint timeslotDuration = m_fsc.AutoAdjustTimeSlotDurationToPRF((uint)(m_new_time_slots.Count));
            // Write back
            foreach (ivTimeSlotF1 ts in m_new_time_slots)
            {
                // The FSC returns one duration per slot, which is split across that slot's
                // Repetitions + 1 firings. Example: 1000 with 3 repetitions gives 250. Integer
                // division drops the remainder.
                ts.Duration = (uint)(timeslotDuration / (ts.Repetitions + 1));
            }
            // and to dialog
            FillTimeSlots();
        }

        /// <summary>
        /// Only refreshes the error flags and the PRF label; the pass or fail result is not used.
        /// </summary>
        private void OnVerify(object sender, EventArgs e)
        {
            VerifyTimeSlots();
        }

        private void OnTimeSlotsAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            // Any cell edit disables the settings panel. OnProgramm re-enables it only after a
            // successful verification, or when there is no FSC.
            TimeSlotPropertyGrid.Enabled = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivTimeSlotsFormEditor));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TimeSlotsTrueDBGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.TimeSlotPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.ProgrammButton = new System.Windows.Forms.ToolStripButton();
            this.VerifyButton = new System.Windows.Forms.ToolStripButton();
            this.AdjustToPRFBttn = new System.Windows.Forms.ToolStripButton();
            this.PRFLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeSlotsTrueDBGrid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(671, 269);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(671, 294);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TimeSlotsTrueDBGrid);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TimeSlotPropertyGrid);
            this.splitContainer1.Size = new System.Drawing.Size(671, 269);
            this.splitContainer1.SplitterDistance = 448;
            this.splitContainer1.TabIndex = 0;
            // 
            // TimeSlotsTrueDBGrid
            // 
            this.TimeSlotsTrueDBGrid.AllowColMove = false;
            this.TimeSlotsTrueDBGrid.AllowColSelect = false;
            this.TimeSlotsTrueDBGrid.AllowFilter = false;
            this.TimeSlotsTrueDBGrid.AllowSort = false;
            this.TimeSlotsTrueDBGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TimeSlotsTrueDBGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.TimeSlotsTrueDBGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("TimeSlotsTrueDBGrid.Images"))));
            this.TimeSlotsTrueDBGrid.Location = new System.Drawing.Point(0, 0);
            this.TimeSlotsTrueDBGrid.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRowRaiseCell;
            this.TimeSlotsTrueDBGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.TimeSlotsTrueDBGrid.Name = "TimeSlotsTrueDBGrid";
            this.TimeSlotsTrueDBGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.TimeSlotsTrueDBGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.TimeSlotsTrueDBGrid.PreviewInfo.ZoomFactor = 75D;
            this.TimeSlotsTrueDBGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("TimeSlotsTrueDBGrid.PrintInfo.PageSettings")));
            this.TimeSlotsTrueDBGrid.Size = new System.Drawing.Size(448, 269);
            this.TimeSlotsTrueDBGrid.TabIndex = 0;
            this.TimeSlotsTrueDBGrid.Text = "c1TrueDBGrid1";
            this.TimeSlotsTrueDBGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2007Black;
            this.TimeSlotsTrueDBGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnTimeSlotsAfterColEdit);
            this.TimeSlotsTrueDBGrid.SelChange += new C1.Win.C1TrueDBGrid.CancelEventHandler(this.OnTimeSlotsTrueDBGridSelChange);
            this.TimeSlotsTrueDBGrid.RowColChange += new C1.Win.C1TrueDBGrid.RowColChangeEventHandler(this.OnTimeSlotsTrueDBGridRowColChange);
            this.TimeSlotsTrueDBGrid.PropBag = resources.GetString("TimeSlotsTrueDBGrid.PropBag");
            // 
            // TimeSlotPropertyGrid
            // 
            this.TimeSlotPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TimeSlotPropertyGrid.HelpVisible = false;
            this.TimeSlotPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.TimeSlotPropertyGrid.Name = "TimeSlotPropertyGrid";
            this.TimeSlotPropertyGrid.Size = new System.Drawing.Size(219, 269);
            this.TimeSlotPropertyGrid.TabIndex = 0;
            this.TimeSlotPropertyGrid.ToolbarVisible = false;
            this.TimeSlotPropertyGrid.ViewBackColor = System.Drawing.Color.Black;
            this.TimeSlotPropertyGrid.ViewForeColor = System.Drawing.Color.White;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddButton,
            this.DeleteButton,
            this.ProgrammButton,
            this.VerifyButton,
            this.AdjustToPRFBttn,
            this.PRFLabel});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(419, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // AddButton
            // 
            this.AddButton.Image = global::ivF1.Properties.Resources.NewDocumentHS;
            this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(49, 22);
            this.AddButton.Text = "Add";
            this.AddButton.Click += new System.EventHandler(this.OnAddButton);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Image = global::ivF1.Properties.Resources.DeleteHS;
            this.DeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(60, 22);
            this.DeleteButton.Text = "Delete";
            this.DeleteButton.Click += new System.EventHandler(this.OnDeleteButton);
            // 
            // ProgrammButton
            // 
            this.ProgrammButton.Image = global::ivF1.Properties.Resources.rehab;
            this.ProgrammButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ProgrammButton.Name = "ProgrammButton";
            this.ProgrammButton.Size = new System.Drawing.Size(84, 22);
            this.ProgrammButton.Text = "Programm";
            this.ProgrammButton.Click += new System.EventHandler(this.OnProgramm);
            // 
            // VerifyButton
            // 
            this.VerifyButton.Image = global::ivF1.Properties.Resources.SYSTEM_LOG;
            this.VerifyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.VerifyButton.Name = "VerifyButton";
            this.VerifyButton.Size = new System.Drawing.Size(57, 22);
            this.VerifyButton.Text = "Verify";
            this.VerifyButton.Click += new System.EventHandler(this.OnVerify);
            // 
            // AdjustToPRFBttn
            // 
            this.AdjustToPRFBttn.Image = global::ivF1.Properties.Resources.APPARATUS;
            this.AdjustToPRFBttn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AdjustToPRFBttn.Name = "AdjustToPRFBttn";
            this.AdjustToPRFBttn.Size = new System.Drawing.Size(98, 22);
            this.AdjustToPRFBttn.Text = "Adjust to FPR";
            this.AdjustToPRFBttn.Click += new System.EventHandler(this.OnAdjustToPRF);
            // 
            // PRFLabel
            // 
            this.PRFLabel.Name = "PRFLabel";
            this.PRFLabel.Size = new System.Drawing.Size(59, 22);
            this.PRFLabel.Text = "PRF Value";
            // 
            // ivTimeSlotsFormEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(671, 294);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "ivTimeSlotsFormEditor";
            this.Text = "Time Slots Editor";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TimeSlotsTrueDBGrid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

    }

    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    internal class ivTimeSlotsTypeEditor : UITypeEditor
    {
        // Needed to implement the modal dialog box.
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property window show an ellipsis button whose click calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
        // Displays the UI for value selection.

        public override System.Object EditValue(ITypeDescriptorContext context,System.IServiceProvider provider, Object value)
        {
            // Exit if value is not compatible
            if ((value != null) && (value.GetType() != typeof(ivElectronicList<ivTimeSlotF1>)))
                return value;

            // Uses the IWindowsFormsEditorService to display a 
            // modal dialog in the Properties window.
            ivTimeSlotsFormEditor theForm = new ivTimeSlotsFormEditor();
            // Fill time slots
            theForm.FSC = (ivFSC)context.Instance;
            // FSC is set first because this setter fills the grid and draws the PRF label from it.
            // context.Instance must be the ivFSC being edited.
            theForm.TimeSlots = (ivElectronicList<ivTimeSlotF1>)value;
            // Display dialog
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService )provider.GetService(typeof(IWindowsFormsEditorService));
            // Without an editor service, or if the dialog is not closed with OK, the original
            // value is returned.
            if ((edSvc != null)&&(edSvc.ShowDialog(theForm) == System.Windows.Forms.DialogResult.OK))
            {
                // TimeSlots returns the same list that was passed in, now holding whatever changes
                // the form made to its slots.
                return theForm.TimeSlots;
            }
            // return same
            return value;
        }
    }
}
