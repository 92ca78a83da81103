/*
 * Shows an interpolated scan calibration as a grid of its shots and their delays, two labels for
 * whether the reference shots are calibrated, and a button that runs the interpolation. Setting
 * Calibration moves the change subscription to the new instance and calls FillData. FillData asks
 * the calibration for its interpolation points, hooks each point's shot so the labels follow its
 * Calibrated flag, and binds the grid. The click handler checks its preconditions and warns about
 * uncalibrated points. It then interpolates with frame writing switched off and reports the new RX
 * setting to the reconstructer and the electronic system.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ivKernel;

using ivF1.FPA128M;

namespace ivF1
{
    public partial class ivF1ScanInterpolatedCalibrationControl : UserControl
    {
        /// <summary>
        /// The click handler calls into this after a successful interpolation without a null check,
        /// so it must be assigned before the button is enabled.
        /// </summary>
        ivF1 m_electronic_system;

        ivF1ScanCalibration m_calibration;
        ivFPACalibrationChannel m_calibration_channel;
        /// <summary>
        /// Zero-based shot indices from FindInterpolationPoints, and null until FillData has run
        /// with a calibration. The first two drive the labels, and the whole list goes to
        /// InterpolateScan.
        /// </summary>
        List<int> m_interpolation_points;

        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        internal ivFPACalibrationChannel CalibrationChannel
        {
            get { return m_calibration_channel; }
            set
            {
                m_calibration_channel = value;
            }
        }

        public ivF1ScanCalibration Calibration
        {
            get { return m_calibration; }
            set
            {
                // Reassigning the same instance does nothing, so the change handler is never
                // attached twice and the grid is not rebuilt. A previous calibration is unhooked
                // first so its changes stop calling FillData.
                if (!object.ReferenceEquals(m_calibration, value))
                {
                    if (m_calibration != null)
                        m_calibration.OnCalibrationChanged -= new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_calibration_OnCalibrationChanged);

                    if (value != null)
                        value.OnCalibrationChanged += new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_calibration_OnCalibrationChanged);

                    m_calibration = value;
                    // When value is null, FillData returns at once, and the grid stays bound to
                    // the previous calibration's shots.
                    FillData();
                }
            }
        }

        public ivF1ScanInterpolatedCalibrationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the Interpolate button is affected. The grid and labels stay as they are.
        /// </summary>
        public void EnableUI(bool enabled)
        {
            CalibrateButton.Enabled = enabled;
        }

        internal void FillMeasures(ivF1PhysicalChannel channel)
        {
        }

        internal void FillProperties(ivF1PhysicalChannel channel)
        {
        }

        void FillData()
        {
            if (m_calibration == null)
                return;
            // Finding the points can take a while, so the wait cursor shows during the search.
            this.Cursor = Cursors.WaitCursor;
            m_interpolation_points = m_calibration.FindInterpolationPoints();
            this.Cursor = Cursors.Default;
            // The labels are refreshed from the PropertyChanged handler, so only these shots are
            // hooked and not every shot in the calibration.
            foreach (int index in m_interpolation_points)
                m_calibration.Shots[index].PropertyChanged += new PropertyChangedEventHandler(ivF1ScanInterpolatedCalibrationControl_PropertyChanged);
            UpdateLabelCalibrated();
            CreateDataGrid();
        }

        void CreateDataGrid()
        {
            // With auto-generation off, only the four columns built below appear, whatever
            // properties the shot type exposes.
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.DataError += dataGridView1_DataError;
            dataGridView1.DataSource = m_calibration.Shots;
            dataGridView1.Invalidate();
            // Columns are built only on the first call. Later calls just rebind DataSource to the
            // current shot list and reuse them.
            if (dataGridView1.Columns.Count == 0)
            {
                DataGridViewColumn col;

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Each DataPropertyName must match a property name on the shot type, or the column
                // stays empty.
                col.DataPropertyName = "ShotIndexBase1";
                col.Frozen = false;
                col.HeaderText = "Index";
                col.Resizable = DataGridViewTriState.False;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Shot index";
                col.ValueType = typeof(int);
                col.Visible = true;
                col.ReadOnly = true;
                dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "BaseDelay";
                col.ReadOnly = true;
                col.Frozen = false;
                col.HeaderText = "Base delay";
                col.Resizable = DataGridViewTriState.False;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Base delay of the focal law (ns)";
                col.ValueType = typeof(uint);
                col.Visible = true;
                dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.DataPropertyName = "DelayCorrection";
                col.ReadOnly = true;
                col.Frozen = false;
                col.HeaderText = "Delay correction";
                col.Resizable = DataGridViewTriState.False;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Delay correction of the focal law (ns)";
                col.ValueType = typeof(int);
                col.Visible = true;
                dataGridView1.Columns.Add(col);

                col = new DataGridViewColumn(new DataGridViewTextBoxCell());
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // The tooltip describes this column as base delay plus delay correction. A base of
                // 1000 and a correction of -20 would show 980.
                col.DataPropertyName = "TotalDelay";
                col.ReadOnly = true;
                col.HeaderText = "Total delay";
                col.Resizable = DataGridViewTriState.False;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ToolTipText = "Total delay of the focal law, base delay + delay correction";
                col.ValueType = typeof(uint);
                col.Visible = true;
                dataGridView1.Columns.Add(col);
            }
        }

        void ivF1ScanInterpolatedCalibrationControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on the hooked shots are ignored. Only the Calibrated flag
            // affects the labels.
            if (String.Equals(e.PropertyName, "Calibrated"))
                UpdateLabelCalibrated();
        }

        void UpdateLabelCalibrated()
        {
            // With fewer than two points the labels keep their designer text, and they are never
            // cleared.
            if (m_interpolation_points.Count >= 2)
            {
                // The +1 shows the base-1 numbering of the Index column. Points [0, 7] give "Shot
                // 1" and "Shot 8".
                labelShot1.Text = String.Format("Shot {0}", m_interpolation_points[0] + 1);
                labelShot2.Text = String.Format("Shot {0}", m_interpolation_points[1] + 1);
                if (m_calibration.Shots[m_interpolation_points[0]].Calibrated)
                {
                    labelCalibrated1.ForeColor = Color.Green;
                    labelCalibrated1.Text = "Calibrated";
                }
                else
                {
                    labelCalibrated1.ForeColor = Color.Red;
                    labelCalibrated1.Text = "Not calibrated";
                }
                if (m_calibration.Shots[m_interpolation_points[1]].Calibrated)
                {
                    labelCalibrated2.ForeColor = Color.Green;
                    labelCalibrated2.Text = "Calibrated";
                }
                else
                {
                    labelCalibrated2.ForeColor = Color.Red;
                    labelCalibrated2.Text = "Not calibrated";
                }
            }
        }

        void m_calibration_OnCalibrationChanged(ivF1ScanCalibration sender)
        {
            FillData();
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Setting Cancel stops the grid from treating the bad value as committed.
            anError.Cancel = true;
            string context = "Error happened in " + anError.Context.ToString();
            if (anError.Context == DataGridViewDataErrorContexts.Commit)
                context += ". Commit error";
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
                context += "Cell change";
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
                context += "parsing error";
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
                context += "leave control error";
            // For a constraint failure, the row and cell get error text and the exception is
            // suppressed, so the grid shows its error marks instead of throwing.
            if (anError.Exception is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                view.Rows[anError.RowIndex].ErrorText = "an error";
                view.Rows[anError.RowIndex].Cells[anError.ColumnIndex].ErrorText = "an error";

                anError.ThrowException = false;
            }
        }

        private void CalibrateButton_Click(object sender, EventArgs e)
        {
            if (m_calibration == null)
                return;

            // Interpolation is refused while the interface gate is on, and the calibration is left
            // untouched.
            if (m_calibration.InterfaceGate)
            {
                CustomControls.MessageForm.ShowMessageForm(this, "This tool is only available when interface gate is not enabled");
                return;
            }
            // At least three shots are required. A calibration with exactly 2 shots is rejected
            // here.
            if (m_calibration.Shots.Count <= 2)
            {
                CustomControls.MessageForm.ShowMessageForm("Interpolation can only be applied when the number of shots is greater than 2");
                return;
            }
            List<int> lstPoints = m_interpolation_points;

            bool DataNotCalibrated = false;
            StringBuilder str = new StringBuilder("The folowing shots are not calibrated: ");
            // Builds a comma-separated, base-1 list of uncalibrated points. For points [0, 7] with
            // both uncalibrated, the text ends "1, 8 . Continue?".
            for (int idx_point = 0; idx_point < lstPoints.Count; idx_point++)
            {
                if (!m_calibration.Shots[lstPoints[idx_point]].Calibrated)
                {
                    if (!DataNotCalibrated)
                    {
                        str.Append(lstPoints[idx_point] + 1);
                        DataNotCalibrated = true;
                    }
                    else
                    {
                        str.Append(", ");
                        str.Append(lstPoints[idx_point] + 1);
                    }
                }
            }
            str.Append(" . Continue?");

            // The short-circuit skips the dialog when every point is calibrated. Otherwise
            // interpolation runs only on a Yes answer.
            if (!DataNotCalibrated || CustomControls.MessageForm.ShowMessageForm(this, str.ToString(), "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    // Frame writing stays off while interpolating and notifying. The finally block
                    // turns it back on even if either of them throws.
                    m_calibration.EnableWriteFrames(false);

                    this.Cursor = Cursors.WaitCursor;
                    m_calibration.InterpolateScan(lstPoints);
                    this.Cursor = Cursors.Default;

                    // The reconstructer setup is refreshed only when the RX setting has a
                    // metachannel, so that it picks up the interpolated delays.
                    if ((m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW != null)
                        (m_calibration.Channel.SettingRX as ivSettingFPA128M).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
                    // Reports a Setting_RX change for the calibration's channel so the electronic
                    // system reacts to the new delays.
                    m_electronic_system.OnActivePhysicalChannelPropertiesChanged(m_calibration.Channel, ivPhysicalChannel.Changes.Setting_RX, -1);
                }
                finally
                {
                    m_calibration.EnableWriteFrames(true);
                }
            }
        }
    }
}
