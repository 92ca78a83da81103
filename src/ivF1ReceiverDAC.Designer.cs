namespace ivF1
{
	partial class ivF1ReceiverDAC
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1FTT2DAC)); // same grid layout as ivF1FTT2DAC
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.EnableDACSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ButtonRemove = new System.Windows.Forms.Button();
			this.ButtonAdd = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.TypeComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ReferenceTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.ReferenceLabel = new System.Windows.Forms.Label();
			this.DACGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EnableDACSwitch)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ReferenceTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DACGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 215F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.DACGrid, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 283F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(740, 225);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(209, 277);
			this.panel1.TabIndex = 19;
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.EnableDACSwitch);
			this.groupBox3.ForeColor = System.Drawing.Color.White;
			this.groupBox3.Location = new System.Drawing.Point(4, 149);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(200, 66);
			this.groupBox3.TabIndex = 27;
			this.groupBox3.TabStop = false;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(99, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 23);
			this.label2.TabIndex = 20;
			this.label2.Text = "Enable";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// EnableDACSwitch
			// 
			this.EnableDACSwitch.Caption = "8 Bit Mode";
			this.EnableDACSwitch.CaptionBackColor = System.Drawing.Color.Black;
			this.EnableDACSwitch.CaptionForeColor = System.Drawing.Color.Lime;
			this.EnableDACSwitch.CaptionVisible = false;
			this.EnableDACSwitch.Enabled = false;
			this.EnableDACSwitch.Location = new System.Drawing.Point(17, 7);
			this.EnableDACSwitch.Name = "EnableDACSwitch";
			this.EnableDACSwitch.OffColor = System.Drawing.Color.Black;
			this.EnableDACSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.EnableDACSwitch.Size = new System.Drawing.Size(83, 56);
			this.EnableDACSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.EnableDACSwitch.TabIndex = 19;
			this.EnableDACSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnEnableDAC);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.groupBox2.Controls.Add(this.ButtonRemove);
			this.groupBox2.Controls.Add(this.ButtonAdd);
			this.groupBox2.ForeColor = System.Drawing.Color.White;
			this.groupBox2.Location = new System.Drawing.Point(4, 88);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 55);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Points";
			// 
			// ButtonRemove
			// 
			this.ButtonRemove.ForeColor = System.Drawing.Color.Black;
			this.ButtonRemove.Image = global::ivF1.Properties.Resources.DeleteHS;
			this.ButtonRemove.Location = new System.Drawing.Point(104, 16);
			this.ButtonRemove.Name = "ButtonRemove";
			this.ButtonRemove.Size = new System.Drawing.Size(90, 32);
			this.ButtonRemove.TabIndex = 24;
			this.ButtonRemove.Text = "Remove";
			this.ButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ButtonRemove.UseVisualStyleBackColor = true;
			this.ButtonRemove.Click += new System.EventHandler(this.OnButtonRemove);
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.ForeColor = System.Drawing.Color.Black;
			this.ButtonAdd.Image = global::ivF1.Properties.Resources.NewDocumentHS;
			this.ButtonAdd.Location = new System.Drawing.Point(19, 16);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(72, 32);
			this.ButtonAdd.TabIndex = 23;
			this.ButtonAdd.Text = "Add";
			this.ButtonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ButtonAdd.UseVisualStyleBackColor = true;
			this.ButtonAdd.Click += new System.EventHandler(this.OnButtonAdd);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.groupBox1.Controls.Add(this.TypeComboBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ReferenceTextBox);
			this.groupBox1.Controls.Add(this.ReferenceLabel);
			this.groupBox1.ForeColor = System.Drawing.Color.White;
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 79);
			this.groupBox1.TabIndex = 25;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "T.C.G. Mode";
			// 
			// TypeComboBox
			// 
			this.TypeComboBox.BackColor = System.Drawing.Color.Black;
			this.TypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.TypeComboBox.ForeColor = System.Drawing.Color.White;
			this.TypeComboBox.FormattingEnabled = true;
			this.TypeComboBox.Items.AddRange(new object[] {
			"Gain",
			"Attenuation"});
			this.TypeComboBox.Location = new System.Drawing.Point(105, 19);
			this.TypeComboBox.Name = "TypeComboBox";
			this.TypeComboBox.Size = new System.Drawing.Size(91, 24);
			this.TypeComboBox.TabIndex = 19;
			this.TypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnTypeDACSelectionChangeCommitted);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(54, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 22;
			this.label1.Text = "Mode";
			// 
			// ReferenceTextBox
			// 
			this.ReferenceTextBox.BackColor = System.Drawing.Color.Black;
			this.ReferenceTextBox.CoercionInterval = 0.1;
			this.ReferenceTextBox.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.ReferenceTextBox.ForeColor = System.Drawing.Color.White;
			this.ReferenceTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 \'%\'");
			this.ReferenceTextBox.Location = new System.Drawing.Point(105, 46);
			this.ReferenceTextBox.Name = "ReferenceTextBox";
			this.ReferenceTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.ReferenceTextBox.Range = new NationalInstruments.UI.Range(-100, 100);
			this.ReferenceTextBox.Size = new System.Drawing.Size(91, 26);
			this.ReferenceTextBox.TabIndex = 21;
			this.ReferenceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ReferenceTextBox.Visible = false;
			this.ReferenceTextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnReferenceAfterChangeValue);
			// 
			// ReferenceLabel
			// 
			this.ReferenceLabel.AutoSize = true;
			this.ReferenceLabel.ForeColor = System.Drawing.Color.White;
			this.ReferenceLabel.Location = new System.Drawing.Point(8, 46);
			this.ReferenceLabel.Name = "ReferenceLabel";
			this.ReferenceLabel.Size = new System.Drawing.Size(96, 16);
			this.ReferenceLabel.TabIndex = 20;
			this.ReferenceLabel.Text = "Reference level";
			this.ReferenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ReferenceLabel.Visible = false;
			// 
			// DACGrid
			// 
			this.DACGrid.AllowColMove = false;
			this.DACGrid.AllowColSelect = false;
			this.DACGrid.AllowFilter = false;
			this.DACGrid.AllowSort = false;
			this.DACGrid.AlternatingRows = true;
			this.DACGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.DACGrid.Caption = "T.C.G Points";
			this.DACGrid.CaptionHeight = 17;
			this.DACGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DACGrid.EmptyRows = true;
			this.DACGrid.Enabled = false;
			this.DACGrid.ExtendRightColumn = true;
			this.DACGrid.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.DACGrid.GroupByCaption = "Drag a column header here to group by that column";
			this.DACGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("DACGrid.Images"))));
			this.DACGrid.Location = new System.Drawing.Point(218, 3);
			this.DACGrid.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRowRaiseCell;
			this.DACGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.DACGrid.Name = "DACGrid";
			this.DACGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.DACGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.DACGrid.PreviewInfo.ZoomFactor = 75D;
			this.DACGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("DACGrid.PrintInfo.PageSettings")));
			this.DACGrid.RecordSelectors = false;
			this.DACGrid.RowHeight = 17;
			this.DACGrid.Size = new System.Drawing.Size(519, 277);
			this.DACGrid.TabIndex = 1;
			this.DACGrid.Text = "T.C.G Points";
			this.DACGrid.BeforeColEdit += new C1.Win.C1TrueDBGrid.BeforeColEditEventHandler(this.OnDACGridBeforeColEdit);
			this.DACGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnDACGridAfterColEdit);
			this.DACGrid.BeforeInsert += new C1.Win.C1TrueDBGrid.CancelEventHandler(this.OnDACGridBeforeInsert);
			this.DACGrid.PropBag = resources.GetString("DACGrid.PropBag");
			// 
			// ivF1ReceiverDAC (named after the subclass)
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Name = this.GetType().Name;
			this.Size = new System.Drawing.Size(740, 225);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.EnableDACSwitch)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ReferenceTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DACGrid)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid DACGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label ReferenceLabel;
		private System.Windows.Forms.ComboBox TypeComboBox;
		private NationalInstruments.UI.WindowsForms.NumericEdit ReferenceTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button ButtonRemove;
		private System.Windows.Forms.Button ButtonAdd;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private NationalInstruments.UI.WindowsForms.Switch EnableDACSwitch;
		private System.Windows.Forms.Label label2;
	}
}
