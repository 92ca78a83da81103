namespace ivF1
{
    partial class ivF1LogicChannelTimeslotAssociationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ActiveChannelConditionsButton = new System.Windows.Forms.Button();
            this.buttonAutoParallelDDR = new System.Windows.Forms.Button();
            this.buttonAutoSerial = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAutoParallelNoDDR = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ActiveChannelConditionsToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Location = new System.Drawing.Point(6, 50);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(585, 157);
            this.dataGridView1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Auto:";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox3.Controls.Add(this.ActiveChannelConditionsButton);
            this.groupBox3.Controls.Add(this.buttonAutoParallelDDR);
            this.groupBox3.Controls.Add(this.buttonAutoSerial);
            this.groupBox3.Controls.Add(this.buttonCancel);
            this.groupBox3.Controls.Add(this.buttonOk);
            this.groupBox3.Controls.Add(this.buttonAutoParallelNoDDR);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.dataGridView1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(5, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(598, 252);
            this.groupBox3.TabIndex = 28;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Channel Mode Manual Configuration";
            // 
            // ActiveChannelConditionsButton
            // 
            this.ActiveChannelConditionsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ActiveChannelConditionsButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ActiveChannelConditionsButton.Location = new System.Drawing.Point(478, 21);
            this.ActiveChannelConditionsButton.Name = "ActiveChannelConditionsButton";
            this.ActiveChannelConditionsButton.Size = new System.Drawing.Size(113, 23);
            this.ActiveChannelConditionsButton.TabIndex = 12;
            this.ActiveChannelConditionsButton.Text = "Act. Ch. Conditions";
            this.ActiveChannelConditionsToolTip.SetToolTip(this.ActiveChannelConditionsButton, "Active Channel Conditions");
            this.ActiveChannelConditionsButton.UseVisualStyleBackColor = true;
            this.ActiveChannelConditionsButton.Visible = false;
            this.ActiveChannelConditionsButton.Click += new System.EventHandler(this.ActiveChannelConditionsButton_Click);
            // 
            // buttonAutoParallelDDR
            // 
            this.buttonAutoParallelDDR.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonAutoParallelDDR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAutoParallelDDR.Location = new System.Drawing.Point(266, 21);
            this.buttonAutoParallelDDR.Name = "buttonAutoParallelDDR";
            this.buttonAutoParallelDDR.Size = new System.Drawing.Size(102, 23);
            this.buttonAutoParallelDDR.TabIndex = 11;
            this.buttonAutoParallelDDR.Text = "Parallel (DDR)";
            this.buttonAutoParallelDDR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAutoParallelDDR.UseVisualStyleBackColor = true;
            this.buttonAutoParallelDDR.Click += new System.EventHandler(this.buttonAutoParallelDDR_Click);
            // 
            // buttonAutoSerial
            // 
            this.buttonAutoSerial.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonAutoSerial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAutoSerial.Location = new System.Drawing.Point(50, 21);
            this.buttonAutoSerial.Name = "buttonAutoSerial";
            this.buttonAutoSerial.Size = new System.Drawing.Size(102, 23);
            this.buttonAutoSerial.TabIndex = 10;
            this.buttonAutoSerial.Text = "Serial";
            this.buttonAutoSerial.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAutoSerial.UseVisualStyleBackColor = true;
            this.buttonAutoSerial.Click += new System.EventHandler(this.buttonAutoSerial_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonCancel.Image = global::ivF1.Properties.Resources.DeleteHS;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(521, 213);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(70, 32);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonOk.Image = global::ivF1.Properties.Resources.Save;
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(445, 213);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(70, 32);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "Ok";
            this.buttonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAutoParallelNoDDR
            // 
            this.buttonAutoParallelNoDDR.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonAutoParallelNoDDR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAutoParallelNoDDR.Location = new System.Drawing.Point(158, 21);
            this.buttonAutoParallelNoDDR.Name = "buttonAutoParallelNoDDR";
            this.buttonAutoParallelNoDDR.Size = new System.Drawing.Size(102, 23);
            this.buttonAutoParallelNoDDR.TabIndex = 7;
            this.buttonAutoParallelNoDDR.Text = "Parallel (No DDR)";
            this.buttonAutoParallelNoDDR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAutoParallelNoDDR.UseVisualStyleBackColor = true;
            this.buttonAutoParallelNoDDR.Click += new System.EventHandler(this.buttonAutoParallelNoDDR_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(608, 262);
            this.panel1.TabIndex = 7;
            // 
            // ivF1LogicChannelTimeslotAssociationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 262);
            this.Controls.Add(this.panel1);
            this.Name = "ivF1LogicChannelTimeslotAssociationControl";
            this.Text = "Channel Mode Manual Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonAutoParallelDDR;
        private System.Windows.Forms.Button buttonAutoSerial;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAutoParallelNoDDR;
        private System.Windows.Forms.Button ActiveChannelConditionsButton;
        private System.Windows.Forms.ToolTip ActiveChannelConditionsToolTip;
    }
}
