/*
 * Provides a diagnostics panel, hidden when first docked, that lets the user pick a raw output
 * file and switch three kinds of frame storage on the acquisition system it is attached to. The
 * host assigns ElectronicSystem, which is kept as an ivF1, and every event handler then forwards
 * user input to that object. Choosing a file stores the new name on the system, shows it in a
 * read-only text box and opens the file. Each check box passes its new state on every change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ivKernel;

namespace ivF1
{
    [ToolboxItem(false)]
    public class ivF1DiagnosticControl : UserControl, ivPanelControl
    {
        #region ivPanelControl Members

        ivF1 m_electronic_system;

        public System.Drawing.Icon Icon { get; set; }

        public System.Drawing.Image LargeImage { get; set; }

        public System.Drawing.Image SmallImage { get; set; }

        public PanelGoup GroupType { get; set; }

        public ivF1DiagnosticControl()
        {
			Caption = "Diagnostics";
			
			DockState = WeifenLuo.WinFormsUI.Docking.DockState.Hidden;

			GroupType = PanelGoup.Diagnostic;
			
			LargeImage = global::ivF1.Properties.Resources.Diagnostics;
            
            InitializeComponent();
		}

        public ivKernel.ivAcquisitionSystem ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }

            set
            {
                // The cast throws InvalidCastException when the assigned system is not an ivF1,
                // while a null value passes and leaves the handlers with no target.
                m_electronic_system = (ivF1) value;
            }
        }

        public string Caption { get; set; }

        public WeifenLuo.WinFormsUI.Docking.DockState DockState { get; set; }

        #endregion

        private void OnRawFile(object sender, EventArgs e)
        {
            // Seeds the dialog with the current name; if the user cancels, the name, the text box
            // and the open file all stay unchanged.
            SaveFileDialog.FileName = m_electronic_system.RawFileName;

            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_electronic_system.RawFileName = SaveFileDialog.FileName;

                RawFileNameTextBox.Text = m_electronic_system.RawFileName;

                m_electronic_system.OpenRawFile();
            }
        }

        private void OnStoreRaw(object sender, EventArgs e)
        {
            // Runs on every CheckedChanged, including changes made from code, and throws
            // NullReferenceException if ElectronicSystem has not been set yet.
            m_electronic_system.EnableRawFrames(StoreRawCheckBox.Checked);
        }

        private void OnStoreDMA(object sender, EventArgs e)
        {
            m_electronic_system.EnableDMATransferFrames(StoreDMACheckBox.Checked);
        }

        private void OnStoreWaitForFrames(object sender, EventArgs e)
        {
            m_electronic_system.EnableWaitForFrames(StoreWaitForFramesCheckBox.Checked);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox RawFileNameTextBox;
        private Glass.GlassButton RawFileNameButton;
        private System.Windows.Forms.CheckBox StoreRawCheckBox;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.CheckBox StoreDMACheckBox;
        private System.Windows.Forms.CheckBox StoreWaitForFramesCheckBox;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.RawFileNameTextBox = new System.Windows.Forms.TextBox();
            this.RawFileNameButton = new Glass.GlassButton();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.StoreWaitForFramesCheckBox = new System.Windows.Forms.CheckBox();
            this.StoreDMACheckBox = new System.Windows.Forms.CheckBox();
            this.StoreRawCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Raw File";
            // 
            // RawFileNameTextBox
            // 
            this.RawFileNameTextBox.Location = new System.Drawing.Point(78, 15);
            this.RawFileNameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.RawFileNameTextBox.Name = "RawFileNameTextBox";
            this.RawFileNameTextBox.ReadOnly = true;
            this.RawFileNameTextBox.Size = new System.Drawing.Size(289, 26);
            this.RawFileNameTextBox.TabIndex = 1;
            // 
            // RawFileNameButton
            // 
            this.RawFileNameButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RawFileNameButton.Location = new System.Drawing.Point(373, 15);
            this.RawFileNameButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.RawFileNameButton.Name = "RawFileNameButton";
            this.RawFileNameButton.Size = new System.Drawing.Size(82, 28);
            this.RawFileNameButton.TabIndex = 2;
            this.RawFileNameButton.Text = "File ...";
            this.RawFileNameButton.Click += new System.EventHandler(this.OnRawFile);
            // 
            // StoreWaitForFramesCheckBox
            // 
            this.StoreWaitForFramesCheckBox.AutoSize = true;
            this.StoreWaitForFramesCheckBox.ForeColor = System.Drawing.Color.White;
            this.StoreWaitForFramesCheckBox.Location = new System.Drawing.Point(324, 64);
            this.StoreWaitForFramesCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.StoreWaitForFramesCheckBox.Name = "StoreWaitForFramesCheckBox";
            this.StoreWaitForFramesCheckBox.Size = new System.Drawing.Size(139, 20);
            this.StoreWaitForFramesCheckBox.TabIndex = 5;
            this.StoreWaitForFramesCheckBox.Text = "Save WaitforFrames";
            this.StoreWaitForFramesCheckBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.StoreWaitForFramesCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.StoreWaitForFramesCheckBox.UseVisualStyleBackColor = true;
            this.StoreWaitForFramesCheckBox.CheckedChanged += new System.EventHandler(this.OnStoreWaitForFrames);
            // 
            // StoreDMACheckBox
            // 
            this.StoreDMACheckBox.AutoSize = true;
            this.StoreDMACheckBox.ForeColor = System.Drawing.Color.White;
            this.StoreDMACheckBox.Location = new System.Drawing.Point(166, 64);
            this.StoreDMACheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.StoreDMACheckBox.Name = "StoreDMACheckBox";
            this.StoreDMACheckBox.Size = new System.Drawing.Size(137, 20);
            this.StoreDMACheckBox.TabIndex = 4;
            this.StoreDMACheckBox.Text = "Save DMA Transfer";
            this.StoreDMACheckBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.StoreDMACheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.StoreDMACheckBox.UseVisualStyleBackColor = true;
            this.StoreDMACheckBox.CheckedChanged += new System.EventHandler(this.OnStoreDMA);
            // 
            // StoreRawCheckBox
            // 
            this.StoreRawCheckBox.AutoSize = true;
            this.StoreRawCheckBox.ForeColor = System.Drawing.Color.White;
            this.StoreRawCheckBox.Location = new System.Drawing.Point(19, 64);
            this.StoreRawCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.StoreRawCheckBox.Name = "StoreRawCheckBox";
            this.StoreRawCheckBox.Size = new System.Drawing.Size(119, 20);
            this.StoreRawCheckBox.TabIndex = 3;
            this.StoreRawCheckBox.Text = "Save to Raw File";
            this.StoreRawCheckBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.StoreRawCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.StoreRawCheckBox.UseVisualStyleBackColor = true;
            this.StoreRawCheckBox.CheckedChanged += new System.EventHandler(this.OnStoreRaw);
            // 
            // ivF1DiagnosticControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.StoreWaitForFramesCheckBox);
            this.Controls.Add(this.StoreDMACheckBox);
            this.Controls.Add(this.StoreRawCheckBox);
            this.Controls.Add(this.RawFileNameButton);
            this.Controls.Add(this.RawFileNameTextBox);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1DiagnosticControl";
            this.Size = new System.Drawing.Size(475, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
