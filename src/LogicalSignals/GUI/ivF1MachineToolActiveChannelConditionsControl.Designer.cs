namespace ivF1.LogicalSignals.GUI
{
    partial class ivF1MachineToolActiveChannelConditionsControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.ActiveChannelConditionsDataGridView = new System.Windows.Forms.DataGridView();
            this.AddButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuggestNameButton = new System.Windows.Forms.Button();
            this.ConditionSlaveToolLabel = new System.Windows.Forms.Label();
            this.ConditionMasterToolLabel = new System.Windows.Forms.Label();
            this.ConditionSlaveToolComboBox = new System.Windows.Forms.ComboBox();
            this.ConditionMasterToolComboBox = new System.Windows.Forms.ComboBox();
            this.ConditionNameTextBox = new System.Windows.Forms.TextBox();
            this.ConditionNameLabel = new System.Windows.Forms.Label();
            this.LogicalSignalDescriptionToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ActiveChannelConditionsDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox3.Controls.Add(this.RemoveButton);
            this.groupBox3.Controls.Add(this.ActiveChannelConditionsDataGridView);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(8, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(556, 256);
            this.groupBox3.TabIndex = 29;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Active Channel Conditions";
            // 
            // RemoveButton
            // 
            this.RemoveButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.RemoveButton.Image = global::ivF1.Properties.Resources.DeleteHS;
            this.RemoveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RemoveButton.Location = new System.Drawing.Point(465, 212);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(76, 32);
            this.RemoveButton.TabIndex = 9;
            this.RemoveButton.Text = "Remove";
            this.RemoveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // ActiveChannelConditionsDataGridView
            // 
            this.ActiveChannelConditionsDataGridView.AllowUserToAddRows = false;
            this.ActiveChannelConditionsDataGridView.AllowUserToDeleteRows = false;
            this.ActiveChannelConditionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ActiveChannelConditionsDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.ActiveChannelConditionsDataGridView.Location = new System.Drawing.Point(12, 19);
            this.ActiveChannelConditionsDataGridView.Name = "ActiveChannelConditionsDataGridView";
            this.ActiveChannelConditionsDataGridView.Size = new System.Drawing.Size(529, 188);
            this.ActiveChannelConditionsDataGridView.TabIndex = 0;
            // 
            // AddButton
            // 
            this.AddButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.AddButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AddButton.Image = global::ivF1.Properties.Resources.NewDocumentHS;
            this.AddButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AddButton.Location = new System.Drawing.Point(122, 212);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(75, 32);
            this.AddButton.TabIndex = 8;
            this.AddButton.Text = " Add";
            this.AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(889, 300);
            this.panel1.TabIndex = 30;
            // 
            // buttonClose
            // 
            this.buttonClose.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonClose.Location = new System.Drawing.Point(417, 265);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(76, 32);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Close";
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox1.Controls.Add(this.SuggestNameButton);
            this.groupBox1.Controls.Add(this.ConditionSlaveToolLabel);
            this.groupBox1.Controls.Add(this.ConditionMasterToolLabel);
            this.groupBox1.Controls.Add(this.ConditionSlaveToolComboBox);
            this.groupBox1.Controls.Add(this.ConditionMasterToolComboBox);
            this.groupBox1.Controls.Add(this.ConditionNameTextBox);
            this.groupBox1.Controls.Add(this.ConditionNameLabel);
            this.groupBox1.Controls.Add(this.AddButton);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(570, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 256);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Add New";
            // 
            // SuggestNameButton
            // 
            this.SuggestNameButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SuggestNameButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SuggestNameButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.SuggestNameButton.Location = new System.Drawing.Point(213, 125);
            this.SuggestNameButton.Name = "SuggestNameButton";
            this.SuggestNameButton.Size = new System.Drawing.Size(57, 25);
            this.SuggestNameButton.TabIndex = 21;
            this.SuggestNameButton.Text = "Suggest";
            this.SuggestNameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SuggestNameButton.UseVisualStyleBackColor = true;
            this.SuggestNameButton.Click += new System.EventHandler(this.SuggestNameButton_Click);
            // 
            // ConditionSlaveToolLabel
            // 
            this.ConditionSlaveToolLabel.AutoSize = true;
            this.ConditionSlaveToolLabel.Location = new System.Drawing.Point(25, 80);
            this.ConditionSlaveToolLabel.Name = "ConditionSlaveToolLabel";
            this.ConditionSlaveToolLabel.Size = new System.Drawing.Size(58, 13);
            this.ConditionSlaveToolLabel.TabIndex = 20;
            this.ConditionSlaveToolLabel.Text = "Slave Tool";
            // 
            // ConditionMasterToolLabel
            // 
            this.ConditionMasterToolLabel.AutoSize = true;
            this.ConditionMasterToolLabel.Location = new System.Drawing.Point(20, 31);
            this.ConditionMasterToolLabel.Name = "ConditionMasterToolLabel";
            this.ConditionMasterToolLabel.Size = new System.Drawing.Size(63, 13);
            this.ConditionMasterToolLabel.TabIndex = 19;
            this.ConditionMasterToolLabel.Text = "Master Tool";
            // 
            // ConditionSlaveToolComboBox
            // 
            this.ConditionSlaveToolComboBox.FormattingEnabled = true;
            this.ConditionSlaveToolComboBox.Location = new System.Drawing.Point(113, 77);
            this.ConditionSlaveToolComboBox.Name = "ConditionSlaveToolComboBox";
            this.ConditionSlaveToolComboBox.Size = new System.Drawing.Size(84, 21);
            this.ConditionSlaveToolComboBox.TabIndex = 18;
            // 
            // ConditionMasterToolComboBox
            // 
            this.ConditionMasterToolComboBox.FormattingEnabled = true;
            this.ConditionMasterToolComboBox.Location = new System.Drawing.Point(113, 28);
            this.ConditionMasterToolComboBox.Name = "ConditionMasterToolComboBox";
            this.ConditionMasterToolComboBox.Size = new System.Drawing.Size(84, 21);
            this.ConditionMasterToolComboBox.TabIndex = 17;
            // 
            // ConditionNameTextBox
            // 
            this.ConditionNameTextBox.Location = new System.Drawing.Point(113, 127);
            this.ConditionNameTextBox.Name = "ConditionNameTextBox";
            this.ConditionNameTextBox.Size = new System.Drawing.Size(94, 20);
            this.ConditionNameTextBox.TabIndex = 15;
            // 
            // ConditionNameLabel
            // 
            this.ConditionNameLabel.AutoSize = true;
            this.ConditionNameLabel.Location = new System.Drawing.Point(48, 130);
            this.ConditionNameLabel.Name = "ConditionNameLabel";
            this.ConditionNameLabel.Size = new System.Drawing.Size(35, 13);
            this.ConditionNameLabel.TabIndex = 14;
            this.ConditionNameLabel.Text = "Name";
            // 
            // LogicalSignalDescriptionToolTip
            // 
            this.LogicalSignalDescriptionToolTip.Tag = "pictureBox1";
            // 
            // ivF1MachineToolActiveChannelConditionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.MaximumSize = new System.Drawing.Size(889, 300);
            this.MinimumSize = new System.Drawing.Size(889, 300);
            this.Name = "ivF1MachineToolActiveChannelConditionsControl";
            this.Size = new System.Drawing.Size(889, 300);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ActiveChannelConditionsDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.DataGridView ActiveChannelConditionsDataGridView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox ConditionNameTextBox;
        private System.Windows.Forms.Label ConditionNameLabel;
        private System.Windows.Forms.Label ConditionSlaveToolLabel;
        private System.Windows.Forms.Label ConditionMasterToolLabel;
        private System.Windows.Forms.ComboBox ConditionSlaveToolComboBox;
        private System.Windows.Forms.ComboBox ConditionMasterToolComboBox;
        private System.Windows.Forms.ToolTip LogicalSignalDescriptionToolTip;
        private System.Windows.Forms.Button SuggestNameButton;
        private System.Windows.Forms.Button buttonClose;
    }
}
