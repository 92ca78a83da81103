namespace ivF1
{
    partial class ivKUKAControl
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.KukaActionsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ledEnabled = new NationalInstruments.UI.WindowsForms.Led();
            this.ConnectCheckBox = new System.Windows.Forms.CheckBox();
            this.EnableFSDCheckBox = new System.Windows.Forms.CheckBox();
            this.ledConnect = new NationalInstruments.UI.WindowsForms.Led();
            this.ledSyncronize = new NationalInstruments.UI.WindowsForms.Led();
            this.SynchronizeButton = new System.Windows.Forms.Button();
            this.IPTextBox = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ComboBoxClock = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ComboBoxTrigger = new System.Windows.Forms.ComboBox();
            this.ComboBoxActiveScan = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ACQPeriodComboBox = new System.Windows.Forms.ComboBox();
            this.PositionGridTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.AcqModeComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.timerStatusKuka = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.KukaActionsLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ledEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledSyncronize)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Clock Encoder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Trigger Encoder";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.DimGray;
            this.groupBox1.Controls.Add(this.KukaActionsLayoutPanel);
            this.groupBox1.Controls.Add(this.IPTextBox);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(255, 437);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "KUKA Fast Send Driver";
            // 
            // KukaActionsLayoutPanel
            // 
            this.KukaActionsLayoutPanel.AutoSize = true;
            this.KukaActionsLayoutPanel.ColumnCount = 3;
            this.KukaActionsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.KukaActionsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.KukaActionsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.KukaActionsLayoutPanel.Controls.Add(this.ledEnabled, 2, 1);
            this.KukaActionsLayoutPanel.Controls.Add(this.ConnectCheckBox, 0, 0);
            this.KukaActionsLayoutPanel.Controls.Add(this.EnableFSDCheckBox, 2, 0);
            this.KukaActionsLayoutPanel.Controls.Add(this.ledConnect, 0, 1);
            this.KukaActionsLayoutPanel.Controls.Add(this.ledSyncronize, 1, 1);
            this.KukaActionsLayoutPanel.Controls.Add(this.SynchronizeButton, 1, 0);
            this.KukaActionsLayoutPanel.Location = new System.Drawing.Point(6, 277);
            this.KukaActionsLayoutPanel.Name = "KukaActionsLayoutPanel";
            this.KukaActionsLayoutPanel.RowCount = 2;
            this.KukaActionsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.KukaActionsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.KukaActionsLayoutPanel.Size = new System.Drawing.Size(243, 80);
            this.KukaActionsLayoutPanel.TabIndex = 14;
            // 
            // ledEnabled
            // 
            this.ledEnabled.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
            this.ledEnabled.Location = new System.Drawing.Point(165, 43);
            this.ledEnabled.Name = "ledEnabled";
            this.ledEnabled.OffColor = System.Drawing.Color.DarkRed;
            this.ledEnabled.Size = new System.Drawing.Size(34, 34);
            this.ledEnabled.TabIndex = 15;
            // 
            // ConnectCheckBox
            // 
            this.ConnectCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.ConnectCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ConnectCheckBox.Location = new System.Drawing.Point(3, 3);
            this.ConnectCheckBox.Name = "ConnectCheckBox";
            this.ConnectCheckBox.Size = new System.Drawing.Size(75, 23);
            this.ConnectCheckBox.TabIndex = 12;
            this.ConnectCheckBox.Text = "Connect";
            this.ConnectCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ConnectCheckBox.UseVisualStyleBackColor = true;
            this.ConnectCheckBox.Click += new System.EventHandler(this.OnConnect);
            // 
            // EnableFSDCheckBox
            // 
            this.EnableFSDCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.EnableFSDCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.EnableFSDCheckBox.Location = new System.Drawing.Point(165, 3);
            this.EnableFSDCheckBox.Name = "EnableFSDCheckBox";
            this.EnableFSDCheckBox.Size = new System.Drawing.Size(75, 23);
            this.EnableFSDCheckBox.TabIndex = 7;
            this.EnableFSDCheckBox.Text = "Enable";
            this.EnableFSDCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.EnableFSDCheckBox.UseVisualStyleBackColor = true;
            this.EnableFSDCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableKUKAFSD);
            // 
            // ledConnect
            // 
            this.ledConnect.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
            this.ledConnect.Location = new System.Drawing.Point(3, 43);
            this.ledConnect.Name = "ledConnect";
            this.ledConnect.OffColor = System.Drawing.Color.DarkRed;
            this.ledConnect.Size = new System.Drawing.Size(34, 34);
            this.ledConnect.TabIndex = 13;
            // 
            // ledSyncronize
            // 
            this.ledSyncronize.LedStyle = NationalInstruments.UI.LedStyle.Round3D;
            this.ledSyncronize.Location = new System.Drawing.Point(84, 43);
            this.ledSyncronize.Name = "ledSyncronize";
            this.ledSyncronize.OffColor = System.Drawing.Color.DarkRed;
            this.ledSyncronize.Size = new System.Drawing.Size(34, 34);
            this.ledSyncronize.TabIndex = 14;
            // 
            // SynchronizeButton
            // 
            this.SynchronizeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.SynchronizeButton.Location = new System.Drawing.Point(84, 3);
            this.SynchronizeButton.Name = "SynchronizeButton";
            this.SynchronizeButton.Size = new System.Drawing.Size(75, 23);
            this.SynchronizeButton.TabIndex = 6;
            this.SynchronizeButton.Text = "Synchronize";
            this.SynchronizeButton.UseVisualStyleBackColor = true;
            this.SynchronizeButton.Click += new System.EventHandler(this.OnSyncronizeKUKAFSD);
            // 
            // IPTextBox
            // 
            this.IPTextBox.Location = new System.Drawing.Point(78, 20);
            this.IPTextBox.Name = "IPTextBox";
            this.IPTextBox.ReadOnly = true;
            this.IPTextBox.Size = new System.Drawing.Size(171, 20);
            this.IPTextBox.TabIndex = 13;
            this.IPTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IPTextBox_MouseDown);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ComboBoxClock);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.ComboBoxTrigger);
            this.groupBox3.Controls.Add(this.ComboBoxActiveScan);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(6, 167);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(243, 104);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Configuration";
            // 
            // ComboBoxClock
            // 
            this.ComboBoxClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxClock.FormattingEnabled = true;
            this.ComboBoxClock.Location = new System.Drawing.Point(110, 19);
            this.ComboBoxClock.Name = "ComboBoxClock";
            this.ComboBoxClock.Size = new System.Drawing.Size(121, 21);
            this.ComboBoxClock.TabIndex = 3;
            this.ComboBoxClock.SelectionChangeCommitted += new System.EventHandler(this.OnEncoderClock);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Scan Active Input";
            // 
            // ComboBoxTrigger
            // 
            this.ComboBoxTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxTrigger.FormattingEnabled = true;
            this.ComboBoxTrigger.Location = new System.Drawing.Point(110, 46);
            this.ComboBoxTrigger.Name = "ComboBoxTrigger";
            this.ComboBoxTrigger.Size = new System.Drawing.Size(121, 21);
            this.ComboBoxTrigger.TabIndex = 4;
            this.ComboBoxTrigger.SelectionChangeCommitted += new System.EventHandler(this.OnEncoderTrigger);
            // 
            // ComboBoxActiveScan
            // 
            this.ComboBoxActiveScan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxActiveScan.FormattingEnabled = true;
            this.ComboBoxActiveScan.Location = new System.Drawing.Point(110, 73);
            this.ComboBoxActiveScan.Name = "ComboBoxActiveScan";
            this.ComboBoxActiveScan.Size = new System.Drawing.Size(121, 21);
            this.ComboBoxActiveScan.TabIndex = 5;
            this.ComboBoxActiveScan.SelectionChangeCommitted += new System.EventHandler(this.OnInputActiveScan);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ACQPeriodComboBox);
            this.groupBox2.Controls.Add(this.PositionGridTextBox);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.AcqModeComboBox);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(6, 50);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(243, 111);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Acq Mode";
            // 
            // ACQPeriodComboBox
            // 
            this.ACQPeriodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ACQPeriodComboBox.FormattingEnabled = true;
            this.ACQPeriodComboBox.Items.AddRange(new object[] {
            "2 ms",
            "4 ms",
            "6 ms",
            "12 ms"});
            this.ACQPeriodComboBox.Location = new System.Drawing.Point(73, 49);
            this.ACQPeriodComboBox.Name = "ACQPeriodComboBox";
            this.ACQPeriodComboBox.Size = new System.Drawing.Size(78, 21);
            this.ACQPeriodComboBox.TabIndex = 6;
            this.ACQPeriodComboBox.SelectedIndexChanged += new System.EventHandler(this.ACQPeriodComboBox_SelectedIndexChanged);
            // 
            // PositionGridTextBox
            // 
            this.PositionGridTextBox.Location = new System.Drawing.Point(73, 76);
            this.PositionGridTextBox.Name = "PositionGridTextBox";
            this.PositionGridTextBox.Size = new System.Drawing.Size(78, 20);
            this.PositionGridTextBox.TabIndex = 5;
            this.PositionGridTextBox.TextChanged += new System.EventHandler(this.PositionGridTextBox_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Grid mm";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Period";
            // 
            // AcqModeComboBox
            // 
            this.AcqModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AcqModeComboBox.FormattingEnabled = true;
            this.AcqModeComboBox.Items.AddRange(new object[] {
            "Time",
            "Grid"});
            this.AcqModeComboBox.Location = new System.Drawing.Point(73, 21);
            this.AcqModeComboBox.Name = "AcqModeComboBox";
            this.AcqModeComboBox.Size = new System.Drawing.Size(78, 21);
            this.AcqModeComboBox.TabIndex = 1;
            this.AcqModeComboBox.SelectedIndexChanged += new System.EventHandler(this.AcqModeComboBox_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Mode";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Configuration:";
            // 
            // timerStatusKuka
            // 
            this.timerStatusKuka.Enabled = true;
            // 
            // ivKUKAControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.groupBox1);
            this.Name = "ivKUKAControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(261, 443);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.KukaActionsLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ledEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledSyncronize)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox ComboBoxActiveScan;
        private System.Windows.Forms.ComboBox ComboBoxTrigger;
        private System.Windows.Forms.ComboBox ComboBoxClock;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button SynchronizeButton;
        private System.Windows.Forms.CheckBox EnableFSDCheckBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox ACQPeriodComboBox;
        private System.Windows.Forms.TextBox PositionGridTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox AcqModeComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox ConnectCheckBox;
        private System.Windows.Forms.TextBox IPTextBox;
        private System.Windows.Forms.TableLayoutPanel KukaActionsLayoutPanel;
        private NationalInstruments.UI.WindowsForms.Led ledConnect;
        private NationalInstruments.UI.WindowsForms.Led ledEnabled;
        private NationalInstruments.UI.WindowsForms.Led ledSyncronize;
        private System.Windows.Forms.Timer timerStatusKuka;
    }
}
