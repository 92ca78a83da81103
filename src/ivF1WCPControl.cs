/*
 * Shows an integer array as a column of labelled, read-only text boxes inside a group box, one row
 * per element. The Coordinates setter builds rows only when they are first needed and never
 * removes them, so the table grows to the longest array seen. Each later set rewrites the boxes
 * for the elements it carries.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ivF1
{
    /// <summary>
    /// Coordinates panel view of the world-coordinates provider: one read-only box per coordinate
    /// of the last world-coordinates frame (X, Y, Z, A, B, C, then C7…).
    /// </summary>
    [ToolboxItem(false)]
    public class ivF1WCPControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Names for rows 0 to 5; any later row is labelled by the fallback in the Coordinates
        /// setter.
        /// </summary>
        private static readonly string[] COORDINATE_NAMES = { "X", "Y", "Z", "A", "B", "C" };

        ivF1 m_electronic_system;
        int[] m_coordinates;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox CoordinatesGroupBox;
        private System.Windows.Forms.TableLayoutPanel CoordinatesTable;

        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        /// <summary>
        /// Last world coordinates; setting them updates the display (null leaves it as it was).
        /// </summary>
        public int[] Coordinates
        {
            get { return m_coordinates; }
            set
            {
                m_coordinates = value;
                if (value == null)
                    return;
                // One label and one box per coordinate, added the first time a frame carries it.
                while (CoordinatesTable.Controls.Count < 2 * value.Length)
                {
                    // Each row adds exactly two controls, label then box, so the control count
                    // divided by two is the next row index. A label therefore sits at an even
                    // index with its box right after it.
                    int index = CoordinatesTable.Controls.Count / 2;
                    Label label = new Label();
                    // Past the six named rows the index is made one-based: index 6 becomes "C7",
                    // index 7 becomes "C8".
                    label.Text = index < COORDINATE_NAMES.Length ? COORDINATE_NAMES[index] : "C" + (index + 1);
                    label.Size = new System.Drawing.Size(40, 22);
                    TextBox box = new TextBox();
                    box.BackColor = System.Drawing.Color.Black;
                    box.ForeColor = System.Drawing.Color.Lime;
                    box.ReadOnly = true;
                    box.Size = new System.Drawing.Size(140, 22);
                    box.TextAlign = HorizontalAlignment.Right;
                    CoordinatesTable.Controls.Add(label, 0, index);
                    CoordinatesTable.Controls.Add(box, 1, index);
                }
                // The box for element i is control 2*i+1. Rows beyond a shorter array keep their
                // old text, since this loop stops at value.Length.
                for (int i = 0; i < value.Length; i++)
                    CoordinatesTable.Controls[2 * i + 1].Text = value[i].ToString();
            }
        }

        public ivF1WCPControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CoordinatesGroupBox = new System.Windows.Forms.GroupBox();
            this.CoordinatesTable = new System.Windows.Forms.TableLayoutPanel();
            this.CoordinatesGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // CoordinatesGroupBox
            //
            this.CoordinatesGroupBox.Controls.Add(this.CoordinatesTable);
            this.CoordinatesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CoordinatesGroupBox.ForeColor = System.Drawing.Color.White;
            this.CoordinatesGroupBox.Name = "CoordinatesGroupBox";
            this.CoordinatesGroupBox.TabIndex = 0;
            this.CoordinatesGroupBox.TabStop = false;
            this.CoordinatesGroupBox.Text = "World coordinates";
            //
            // CoordinatesTable
            //
            this.CoordinatesTable.AutoSize = true;
            this.CoordinatesTable.ColumnCount = 2;
            this.CoordinatesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CoordinatesTable.Name = "CoordinatesTable";
            this.CoordinatesTable.TabIndex = 0;
            //
            // ivF1WCPControl
            //
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.CoordinatesGroupBox);
            this.MinimumSize = new System.Drawing.Size(200, 90);
            this.Name = "ivF1WCPControl";
            this.Size = new System.Drawing.Size(200, 200);
            this.CoordinatesGroupBox.ResumeLayout(false);
            this.CoordinatesGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
