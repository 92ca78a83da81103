namespace ivF1
{
    partial class ivF1ScanInterpolatedCalibrationControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.labelCalibrated2 = new System.Windows.Forms.Label();
            this.labelCalibrated1 = new System.Windows.Forms.Label();
            this.labelShot2 = new System.Windows.Forms.Label();
            this.labelShot1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CalibrateButton = new Glass.GlassButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panelInterpolatedCalibration = new System.Windows.Forms.Panel();
            this.groupBoxGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panelInterpolatedCalibration.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.labelCalibrated2);
            this.groupBoxGeneral.Controls.Add(this.labelCalibrated1);
            this.groupBoxGeneral.Controls.Add(this.labelShot2);
            this.groupBoxGeneral.Controls.Add(this.labelShot1);
            this.groupBoxGeneral.Controls.Add(this.label1);
            this.groupBoxGeneral.ForeColor = System.Drawing.Color.White;
            this.groupBoxGeneral.Location = new System.Drawing.Point(5, 384);
            this.groupBoxGeneral.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxGeneral.Size = new System.Drawing.Size(412, 289);
            this.groupBoxGeneral.TabIndex = 44;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "Reference Shots";
            // 
            // labelCalibrated2
            // 
            this.labelCalibrated2.AutoSize = true;
            this.labelCalibrated2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCalibrated2.ForeColor = System.Drawing.Color.Red;
            this.labelCalibrated2.Location = new System.Drawing.Point(116, 111);
            this.labelCalibrated2.Name = "labelCalibrated2";
            this.labelCalibrated2.Size = new System.Drawing.Size(113, 18);
            this.labelCalibrated2.TabIndex = 4;
            this.labelCalibrated2.Text = "Not calibrated";
            // 
            // labelCalibrated1
            // 
            this.labelCalibrated1.AutoSize = true;
            this.labelCalibrated1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCalibrated1.ForeColor = System.Drawing.Color.Green;
            this.labelCalibrated1.Location = new System.Drawing.Point(116, 76);
            this.labelCalibrated1.Name = "labelCalibrated1";
            this.labelCalibrated1.Size = new System.Drawing.Size(84, 18);
            this.labelCalibrated1.TabIndex = 3;
            this.labelCalibrated1.Text = "Calibrated";
            // 
            // labelShot2
            // 
            this.labelShot2.AutoSize = true;
            this.labelShot2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShot2.Location = new System.Drawing.Point(39, 111);
            this.labelShot2.Name = "labelShot2";
            this.labelShot2.Size = new System.Drawing.Size(51, 18);
            this.labelShot2.TabIndex = 2;
            this.labelShot2.Text = "Shot 1";
            // 
            // labelShot1
            // 
            this.labelShot1.AutoSize = true;
            this.labelShot1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShot1.Location = new System.Drawing.Point(39, 76);
            this.labelShot1.Name = "labelShot1";
            this.labelShot1.Size = new System.Drawing.Size(51, 18);
            this.labelShot1.TabIndex = 1;
            this.labelShot1.Text = "Shot 1";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(275, 46);
            this.label1.TabIndex = 0;
            this.label1.Text = "The following shots must be calibrated in order to perform interpolation:";
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.BackColor = System.Drawing.Color.Gray;
            this.CalibrateButton.Enabled = false;
            this.CalibrateButton.FadeOnFocus = true;
            this.CalibrateButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalibrateButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.CalibrateButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.CalibrateButton.Location = new System.Drawing.Point(164, 691);
            this.CalibrateButton.Margin = new System.Windows.Forms.Padding(4);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(96, 25);
            this.CalibrateButton.TabIndex = 53;
            this.CalibrateButton.Text = "Interpolate";
            this.CalibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(414, 374);
            this.dataGridView1.TabIndex = 2;
            // 
            // panelInterpolatedCalibration
            // 
            this.panelInterpolatedCalibration.Controls.Add(this.dataGridView1);
            this.panelInterpolatedCalibration.Controls.Add(this.CalibrateButton);
            this.panelInterpolatedCalibration.Controls.Add(this.groupBoxGeneral);
            this.panelInterpolatedCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInterpolatedCalibration.Location = new System.Drawing.Point(0, 0);
            this.panelInterpolatedCalibration.Name = "panelInterpolatedCalibration";
            this.panelInterpolatedCalibration.Size = new System.Drawing.Size(420, 740);
            this.panelInterpolatedCalibration.TabIndex = 54;
            // 
            // ivF1ScanInterpolatedCalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Controls.Add(this.panelInterpolatedCalibration);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1ScanInterpolatedCalibrationControl";
            this.Size = new System.Drawing.Size(420, 740);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panelInterpolatedCalibration.ResumeLayout(false);
            this.panelInterpolatedCalibration.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private Glass.GlassButton CalibrateButton;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCalibrated2;
        private System.Windows.Forms.Label labelCalibrated1;
        private System.Windows.Forms.Label labelShot2;
        private System.Windows.Forms.Label labelShot1;
        private System.Windows.Forms.Panel panelInterpolatedCalibration;
    }
}
