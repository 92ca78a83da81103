namespace ivF1
{
	using ivKernel;
	using mutKernel;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using F1Information;
	using C1.Win.C1TrueDBGrid;
	using System.DirectoryServices;
	using System.Drawing.Drawing2D;

	#region Class ivF1GeneralControl
	public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
	{
		#region InitializeComponent
		/// <summary>
		/// Layout stays suspended and grids stay in BeginInit until every property is set; grid
		/// columns come from PropBag resources, so edit them in the designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1GeneralControl));
			this.TabSettings = new System.Windows.Forms.TabControl();
			this.TabPageChannels = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.ChannelsGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.ContextMenuChannels = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CopyChannelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyValueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel3 = new System.Windows.Forms.Panel();
			this.DebugButton = new Glass.GlassButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ACQTestBttn = new Glass.GlassButton();
			this.ImageListACQ = new System.Windows.Forms.ImageList(this.components);
			this.ACQPRFTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.MaximuPRFLabel = new System.Windows.Forms.Label();
			this.MaximumPRFTextBox = new System.Windows.Forms.MaskedTextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.CALPRFTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.AutoAdjustTimeSlotsCheckBox = new System.Windows.Forms.CheckBox();
			this.TriggerSourceComboBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonManualMode = new System.Windows.Forms.Button();
			this.NumbersOfChannels = new System.Windows.Forms.MaskedTextBox();
			this.ComboModeSettings = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.OneFilePerChannelBttn = new System.Windows.Forms.CheckBox();
			this.DeleteChannelStripButton = new System.Windows.Forms.Button();
			this.NewChannelStripButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.ApplyChannelsButton = new Glass.GlassButton();
			this.TabPagePulserReceiver = new System.Windows.Forms.TabPage();
			this.PulserReceiverSplitContainer = new System.Windows.Forms.SplitContainer();
			this.m_panel_receiver = new System.Windows.Forms.Panel();
			this.m_panel_pulser = new System.Windows.Forms.Panel();
			this.TabPageAD = new System.Windows.Forms.TabPage();
			this.m_panel_ad = new System.Windows.Forms.Panel();
			this.TabPageHWGates = new System.Windows.Forms.TabPage();
			this.m_panel_gates = new System.Windows.Forms.Panel();
			this.TabPageSWGates = new System.Windows.Forms.TabPage();
			this.tableLayoutSoftwareGates = new System.Windows.Forms.TableLayoutPanel();
			this.splitContainerSoftwareGates = new System.Windows.Forms.SplitContainer();
			this.buttonSaveSwGates = new System.Windows.Forms.Button();
			this.buttonLoadSwGates = new System.Windows.Forms.Button();
			this.GatesSWGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.GridBackWallFilteringParameters = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.TabPageIterativeFilters = new System.Windows.Forms.TabPage();
			this.m_panel_iterative_filters = new System.Windows.Forms.Panel();
			this.TabPageIIRFilters = new System.Windows.Forms.TabPage();
			this.m_panel_iir_filters = new System.Windows.Forms.Panel();
			this.TabPageDAC = new System.Windows.Forms.TabPage();
			this.m_panel_dac = new System.Windows.Forms.Panel();
			this.TabPageRAW = new System.Windows.Forms.TabPage();
			this.m_panel_raw = new System.Windows.Forms.Panel();
			this.TabPageEncoders = new System.Windows.Forms.TabPage();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.EncodersGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.ApplyBttn = new System.Windows.Forms.ToolStripButton();
			this.TabPageSettings = new System.Windows.Forms.TabPage();
			this.ivF1SettingTimeSlotsControl = new ivF1SettingTimeSlotsControl();
			this.TabPageScanManager = new System.Windows.Forms.TabPage();
			this.m_panel_scan_manager = new System.Windows.Forms.Panel();
			this.TabPageSNS = new System.Windows.Forms.TabPage();
			this.m_panel_sns = new System.Windows.Forms.Panel();
			this.FPRTabControl = new System.Windows.Forms.TabControl();
			this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
			this.SWGatesColorDialogSelector = new System.Windows.Forms.ColorDialog();
			this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.TabSettings.SuspendLayout();
			this.TabPageChannels.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ChannelsGrid)).BeginInit();
			this.ContextMenuChannels.SuspendLayout();
			this.panel3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ACQPRFTextBox)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CALPRFTextBox)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.TabPagePulserReceiver.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PulserReceiverSplitContainer)).BeginInit();
			this.PulserReceiverSplitContainer.Panel1.SuspendLayout();
			this.PulserReceiverSplitContainer.Panel2.SuspendLayout();
			this.PulserReceiverSplitContainer.SuspendLayout();
			this.TabPageAD.SuspendLayout();
			this.TabPageHWGates.SuspendLayout();
			this.TabPageSWGates.SuspendLayout();
			this.tableLayoutSoftwareGates.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerSoftwareGates)).BeginInit();
			this.splitContainerSoftwareGates.Panel1.SuspendLayout();
			this.splitContainerSoftwareGates.Panel2.SuspendLayout();
			this.splitContainerSoftwareGates.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GatesSWGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridBackWallFilteringParameters)).BeginInit();
			this.TabPageIterativeFilters.SuspendLayout();
			this.TabPageIIRFilters.SuspendLayout();
			this.TabPageDAC.SuspendLayout();
			this.TabPageRAW.SuspendLayout();
			this.TabPageEncoders.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EncodersGrid)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.TabPageSettings.SuspendLayout();
			this.TabPageScanManager.SuspendLayout();
			this.TabPageSNS.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).BeginInit();
			this.SplitContainer1.Panel1.SuspendLayout();
			this.SplitContainer1.Panel2.SuspendLayout();
			this.SplitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// TabSettings
			// 
			this.TabSettings.Controls.Add(this.TabPageChannels);
			this.TabSettings.Controls.Add(this.TabPagePulserReceiver);
			this.TabSettings.Controls.Add(this.TabPageAD);
			this.TabSettings.Controls.Add(this.TabPageHWGates);
			this.TabSettings.Controls.Add(this.TabPageSWGates);
			this.TabSettings.Controls.Add(this.TabPageIterativeFilters);
			this.TabSettings.Controls.Add(this.TabPageIIRFilters);
			this.TabSettings.Controls.Add(this.TabPageDAC);
			this.TabSettings.Controls.Add(this.TabPageRAW);
			this.TabSettings.Controls.Add(this.TabPageEncoders);
			this.TabSettings.Controls.Add(this.TabPageSettings);
			this.TabSettings.Controls.Add(this.TabPageScanManager);
			this.TabSettings.Controls.Add(this.TabPageSNS);
			this.TabSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabSettings.HotTrack = true;
			this.TabSettings.Location = new System.Drawing.Point(0, 0);
			this.TabSettings.Margin = new System.Windows.Forms.Padding(0);
			this.TabSettings.Name = "TabSettings";
			this.TabSettings.SelectedIndex = 0;
			this.TabSettings.ShowToolTips = true;
			this.TabSettings.Size = new System.Drawing.Size(667, 383);
			this.TabSettings.TabIndex = 0;
			this.TabSettings.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnTabSettingsSelected);
			this.TabSettings.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.OnTabSettingsDeselecting);
			// 
			// TabPageChannels
			// 
			this.TabPageChannels.AutoScroll = true;
			this.TabPageChannels.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageChannels.Controls.Add(this.tableLayoutPanel2);
			this.TabPageChannels.Location = new System.Drawing.Point(4, 25);
			this.TabPageChannels.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageChannels.Name = "TabPageChannels";
			this.TabPageChannels.Size = new System.Drawing.Size(659, 354);
			this.TabPageChannels.TabIndex = 3;
			this.TabPageChannels.Text = "Channels";
			this.TabPageChannels.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.ChannelsGrid, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.panel3, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 162F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(659, 354);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// ChannelsGrid
			//
			this.ChannelsGrid.AllowColMove = false;
			this.ChannelsGrid.AllowFilter = false;
			this.ChannelsGrid.AllowSort = false;
			this.ChannelsGrid.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.ChannelsGrid.CaptionHeight = 17;
			this.ChannelsGrid.ContextMenuStrip = this.ContextMenuChannels;
			this.ChannelsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ChannelsGrid.FetchRowStyles = true;
			this.ChannelsGrid.ForeColor = System.Drawing.Color.White;
			this.ChannelsGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("ChannelsGrid.Images"))));
			this.ChannelsGrid.Location = new System.Drawing.Point(0, 162);
			this.ChannelsGrid.Margin = new System.Windows.Forms.Padding(0);
			this.ChannelsGrid.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRowRaiseCell;
			this.ChannelsGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.ChannelsGrid.Name = "ChannelsGrid";
			this.ChannelsGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.ChannelsGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.ChannelsGrid.PreviewInfo.ZoomFactor = 75;
			this.ChannelsGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("ChannelsGrid.PrintInfo.PageSettings")));
			this.ChannelsGrid.PropBag = resources.GetString("ChannelsGrid.PropBag");
			this.ChannelsGrid.RecordSelectors = false;
			this.ChannelsGrid.RowHeight = 18;
			this.ChannelsGrid.Size = new System.Drawing.Size(659, 192);
			this.ChannelsGrid.TabIndex = 1;
			this.ChannelsGrid.Text = "Channels List";
			this.ChannelsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnChannelsSerialModeAfterColEdit);
			this.ChannelsGrid.BeforeColEdit += new C1.Win.C1TrueDBGrid.BeforeColEditEventHandler(this.OnChannelsSerialModeBeforeColEdit);
			this.ChannelsGrid.FetchCellStyle += new C1.Win.C1TrueDBGrid.FetchCellStyleEventHandler(ChannelsTrueDBGrid_FetchCellStyle);
			//
			// ContextMenuChannels
			//
			this.ContextMenuChannels.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.CopyChannelMenuItem, this.CopyValueMenuItem });
			this.ContextMenuChannels.Name = "ContextMenuChannels";
			this.ContextMenuChannels.Size = new System.Drawing.Size(181, 48);
			//
			// CopyChannelMenuItem
			//
			this.CopyChannelMenuItem.Image = global::ivF1.Properties.Resources.Copy_files;
			this.CopyChannelMenuItem.Name = "CopyChannelMenuItem";
			this.CopyChannelMenuItem.Size = new System.Drawing.Size(180, 22);
			this.CopyChannelMenuItem.Text = "Copy channel down";
			this.CopyChannelMenuItem.Click += new System.EventHandler(this.CopyChannelDown);
			//
			// CopyValueMenuItem
			//
			this.CopyValueMenuItem.Image = global::ivF1.Properties.Resources.Modify_File1;
			this.CopyValueMenuItem.Name = "CopyValueMenuItem";
			this.CopyValueMenuItem.Size = new System.Drawing.Size(180, 22);
			this.CopyValueMenuItem.Text = "Copy value down";
			this.CopyValueMenuItem.Click += new System.EventHandler(this.CopyValueDown);
			//
			// panel3
			//
			this.panel3.AutoScroll = true;
			this.panel3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.panel3.Controls.Add(this.DebugButton);
			this.panel3.Controls.Add(this.groupBox2);
			this.panel3.Controls.Add(this.groupBox3);
			this.panel3.Controls.Add(this.groupBox1);
			this.panel3.Controls.Add(this.ApplyChannelsButton);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Margin = new System.Windows.Forms.Padding(0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(659, 162);
			this.panel3.TabIndex = 0;
			// 
			// DebugButton
			// 
			this.DebugButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.DebugButton.GlowColor = System.Drawing.Color.FromArgb(255, 128, 0);
			this.DebugButton.Image = global::ivF1.Properties.Resources.EXPERIMENT;
			this.DebugButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DebugButton.InnerBorderColor = System.Drawing.Color.Gray;
			this.DebugButton.Location = new System.Drawing.Point(438, 125);
			this.DebugButton.Name = "DebugButton";
			this.DebugButton.OuterBorderColor = System.Drawing.Color.Black;
			this.DebugButton.Size = new System.Drawing.Size(98, 32);
			this.DebugButton.TabIndex = 6;
			this.DebugButton.Text = "   Debug";
			this.DebugButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ToolTip.SetToolTip(this.DebugButton, "Button to debug, it will not appear in release");
			this.DebugButton.Click += new System.EventHandler(this.OnDebugButtonClick);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ACQTestBttn);
			this.groupBox2.Controls.Add(this.ACQPRFTextBox);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.MaximuPRFLabel);
			this.groupBox2.Controls.Add(this.MaximumPRFTextBox);
			this.groupBox2.ForeColor = System.Drawing.Color.White;
			this.groupBox2.Location = new System.Drawing.Point(438, 5);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(214, 114);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Acquisition Test";
			// 
			// ACQTestBttn
			// 
			this.ACQTestBttn.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.ACQTestBttn.GlowColor = System.Drawing.Color.FromArgb(255, 128, 0);
			this.ACQTestBttn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ACQTestBttn.ImageIndex = 0;
			this.ACQTestBttn.ImageList = this.ImageListACQ;
			this.ACQTestBttn.Location = new System.Drawing.Point(116, 78);
			this.ACQTestBttn.Name = "ACQTestBttn";
			this.ACQTestBttn.Size = new System.Drawing.Size(78, 32);
			this.ACQTestBttn.TabIndex = 2;
			this.ACQTestBttn.Text = "ACQ";
			this.ACQTestBttn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ACQTestBttn.Click += new System.EventHandler(this.OnACQTest);
			// 
			// ImageListACQ
			// 
			this.ImageListACQ.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListACQ.ImageStream")));
			this.ImageListACQ.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageListACQ.Images.SetKeyName(0, "Interface Builder.ico");
			this.ImageListACQ.Images.SetKeyName(1, "Activity Monitor.ico");
			// 
			// ACQPRFTextBox
			// 
			this.ACQPRFTextBox.BackColor = System.Drawing.Color.Black;
			this.ACQPRFTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ACQPRFTextBox.ForeColor = System.Drawing.Color.White;
			this.ACQPRFTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 \"Hz\"");
			this.ACQPRFTextBox.Location = new System.Drawing.Point(116, 21);
			this.ACQPRFTextBox.Name = "ACQPRFTextBox";
			this.ACQPRFTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
			this.ACQPRFTextBox.Range = new NationalInstruments.UI.Range(1, double.PositiveInfinity);
			this.ACQPRFTextBox.Size = new System.Drawing.Size(78, 26);
			this.ACQPRFTextBox.TabIndex = 0;
			this.ACQPRFTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ACQPRFTextBox.Value = 1;
			this.ACQPRFTextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnACQPRFAfterChangeValue);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 27);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(107, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "Acquisition P.R.F.";
			// 
			// MaximuPRFLabel
			// 
			this.MaximuPRFLabel.AutoSize = true;
			this.MaximuPRFLabel.Location = new System.Drawing.Point(46, 54);
			this.MaximuPRFLabel.Name = "MaximuPRFLabel";
			this.MaximuPRFLabel.Size = new System.Drawing.Size(64, 16);
			this.MaximuPRFLabel.TabIndex = 4;
			this.MaximuPRFLabel.Text = "Maximum";
			this.MaximuPRFLabel.Visible = false;
			// 
			// MaximumPRFTextBox
			// 
			this.MaximumPRFTextBox.BackColor = System.Drawing.Color.Black;
			this.MaximumPRFTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MaximumPRFTextBox.ForeColor = System.Drawing.Color.White;
			this.MaximumPRFTextBox.Location = new System.Drawing.Point(116, 51);
			this.MaximumPRFTextBox.Mask = "00000 Hz";
			this.MaximumPRFTextBox.Name = "MaximumPRFTextBox";
			this.MaximumPRFTextBox.ReadOnly = true;
			this.MaximumPRFTextBox.Size = new System.Drawing.Size(78, 26);
			this.MaximumPRFTextBox.TabIndex = 1;
			this.MaximumPRFTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.MaximumPRFTextBox.Visible = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.CALPRFTextBox);
			this.groupBox3.Controls.Add(this.AutoAdjustTimeSlotsCheckBox);
			this.groupBox3.Controls.Add(this.TriggerSourceComboBox);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.ForeColor = System.Drawing.Color.White;
			this.groupBox3.Location = new System.Drawing.Point(218, 4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(214, 114);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Trigger";
			// 
			// CALPRFTextBox
			// 
			this.CALPRFTextBox.BackColor = System.Drawing.Color.Black;
			this.CALPRFTextBox.ForeColor = System.Drawing.Color.White;
			this.CALPRFTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 \"Hz\"");
			this.CALPRFTextBox.Location = new System.Drawing.Point(119, 49);
			this.CALPRFTextBox.Name = "CALPRFTextBox";
			this.CALPRFTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceValue;
			this.CALPRFTextBox.Range = new NationalInstruments.UI.Range(1, double.PositiveInfinity);
			this.CALPRFTextBox.Size = new System.Drawing.Size(83, 26);
			this.CALPRFTextBox.TabIndex = 1;
			this.CALPRFTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.CALPRFTextBox.Value = 1;
			this.CALPRFTextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnCALPRFAfterChangeValue);
			// 
			// AutoAdjustTimeSlotsCheckBox
			// 
			this.AutoAdjustTimeSlotsCheckBox.AutoSize = true;
			this.AutoAdjustTimeSlotsCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.AutoAdjustTimeSlotsCheckBox.Location = new System.Drawing.Point(9, 83);
			this.AutoAdjustTimeSlotsCheckBox.Name = "AutoAdjustTimeSlotsCheckBox";
			this.AutoAdjustTimeSlotsCheckBox.Size = new System.Drawing.Size(193, 20);
			this.AutoAdjustTimeSlotsCheckBox.TabIndex = 2;
			this.AutoAdjustTimeSlotsCheckBox.Text = "Auto adjust channel duration";
			this.AutoAdjustTimeSlotsCheckBox.UseVisualStyleBackColor = true;

			this.TriggerSourceComboBox.BackColor = System.Drawing.Color.Black;
			this.TriggerSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TriggerSourceComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.TriggerSourceComboBox.ForeColor = System.Drawing.Color.White;
			this.TriggerSourceComboBox.FormattingEnabled = true;
			this.TriggerSourceComboBox.Items.AddRange(new object[] { "P.R.F.", "Coordinates", "External" });
			this.TriggerSourceComboBox.Location = new System.Drawing.Point(71, 18);
			this.TriggerSourceComboBox.Name = "TriggerSourceComboBox";
			this.TriggerSourceComboBox.Size = new System.Drawing.Size(131, 24);
			this.TriggerSourceComboBox.TabIndex = 0;
			this.TriggerSourceComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnTriggerSourceSelectionChangeCommitted);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(46, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Source";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 53);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(107, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Calibration P.R.F.";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonManualMode);
			this.groupBox1.Controls.Add(this.NumbersOfChannels);
			this.groupBox1.Controls.Add(this.ComboModeSettings);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.OneFilePerChannelBttn);
			this.groupBox1.Controls.Add(this.DeleteChannelStripButton);
			this.groupBox1.Controls.Add(this.NewChannelStripButton);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.ForeColor = System.Drawing.Color.White;
			this.groupBox1.Location = new System.Drawing.Point(7, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(205, 115);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Channels";
			// 
			// buttonManualMode
			//
			this.buttonManualMode.Image = global::ivF1.Properties.Resources.Modify_File1;
			this.buttonManualMode.Location = new System.Drawing.Point(161, 52);
			this.buttonManualMode.Name = "buttonManualMode";
			this.buttonManualMode.Size = new System.Drawing.Size(26, 25);
			this.buttonManualMode.TabIndex = 7;
			this.buttonManualMode.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonManualMode.UseVisualStyleBackColor = true;
			this.buttonManualMode.Visible = false;
			this.buttonManualMode.Click += new System.EventHandler(this.OnButtonManualMode_Click);

			// 
			// NumbersOfChannels
			// 
			this.NumbersOfChannels.BackColor = System.Drawing.Color.Black;
			this.NumbersOfChannels.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.NumbersOfChannels.ForeColor = System.Drawing.Color.White;
			this.NumbersOfChannels.Location = new System.Drawing.Point(69, 18);
			this.NumbersOfChannels.Name = "NumbersOfChannels";
			this.NumbersOfChannels.Size = new System.Drawing.Size(46, 26);
			this.NumbersOfChannels.TabIndex = 1;
			this.NumbersOfChannels.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NumbersOfChannels.TextChanged += new System.EventHandler(this.OnNumbersOfChannelsChanged);
			this.NumbersOfChannels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumbersOfChannels_KeyDown);
			// 
			// ComboModeSettings
			//
			this.ComboModeSettings.BackColor = System.Drawing.Color.Black;
			this.ComboModeSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboModeSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboModeSettings.ForeColor = System.Drawing.Color.White;
			this.ComboModeSettings.FormattingEnabled = true;
			this.ComboModeSettings.Location = new System.Drawing.Point(54, 52);
			this.ComboModeSettings.Name = "ComboModeSettings";
			this.ComboModeSettings.Size = new System.Drawing.Size(101, 24);
			this.ComboModeSettings.TabIndex = 6;
			this.ComboModeSettings.SelectedIndexChanged += new System.EventHandler(this.OnModeSettingsChanged);
			this.ComboModeSettings.SelectionChangeCommitted += new System.EventHandler(this.ComboModeSettings_SelectionChangeCommitted);

			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 55);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 16);
			this.label8.TabIndex = 6;
			this.label8.Text = "Mode";
			// 
			// OneFilePerChannelBttn
			// 
			this.OneFilePerChannelBttn.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.OneFilePerChannelBttn.Checked = true;
			this.OneFilePerChannelBttn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OneFilePerChannelBttn.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.OneFilePerChannelBttn.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
			this.OneFilePerChannelBttn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OneFilePerChannelBttn.Location = new System.Drawing.Point(11, 79);
			this.OneFilePerChannelBttn.Name = "OneFilePerChannelBttn";
			this.OneFilePerChannelBttn.Size = new System.Drawing.Size(176, 32);
			this.OneFilePerChannelBttn.TabIndex = 5;
			this.OneFilePerChannelBttn.Text = "One File per Channel";
			this.OneFilePerChannelBttn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.OneFilePerChannelBttn.UseVisualStyleBackColor = false;
			this.OneFilePerChannelBttn.Click += new System.EventHandler(this.OneFilePerChannelClick);
			// 
			// DeleteChannelStripButton
			// 
			this.DeleteChannelStripButton.Image = global::ivF1.Properties.Resources.DeleteHS;
			this.DeleteChannelStripButton.Location = new System.Drawing.Point(155, 13);
			this.DeleteChannelStripButton.Name = "DeleteChannelStripButton";
			this.DeleteChannelStripButton.Size = new System.Drawing.Size(32, 32);
			this.DeleteChannelStripButton.TabIndex = 3;
			this.DeleteChannelStripButton.UseVisualStyleBackColor = true;
			this.DeleteChannelStripButton.Click += new System.EventHandler(this.OnDeleteChannel);
			// 
			// NewChannelStripButton
			// 
			this.NewChannelStripButton.Image = global::ivF1.Properties.Resources.NewDocumentHS;
			this.NewChannelStripButton.Location = new System.Drawing.Point(123, 13);
			this.NewChannelStripButton.Name = "NewChannelStripButton";
			this.NewChannelStripButton.Size = new System.Drawing.Size(32, 32);
			this.NewChannelStripButton.TabIndex = 2;
			this.NewChannelStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.NewChannelStripButton.UseVisualStyleBackColor = true;
			this.NewChannelStripButton.Click += new System.EventHandler(this.OnAddChannel);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(55, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Number";
			// 
			// ApplyChannelsButton
			// 
			this.ApplyChannelsButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.ApplyChannelsButton.GlowColor = System.Drawing.Color.FromArgb(255, 128, 0);
			this.ApplyChannelsButton.Image = global::ivF1.Properties.Resources.ProgramRed_24x24;
			this.ApplyChannelsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ApplyChannelsButton.InnerBorderColor = System.Drawing.Color.Gray;
			this.ApplyChannelsButton.Location = new System.Drawing.Point(544, 125);
			this.ApplyChannelsButton.Name = "ApplyChannelsButton";
			this.ApplyChannelsButton.OuterBorderColor = System.Drawing.Color.Black;
			this.ApplyChannelsButton.Size = new System.Drawing.Size(98, 32);
			this.ApplyChannelsButton.TabIndex = 0;
			this.ApplyChannelsButton.Text = "Program";
			this.ApplyChannelsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ApplyChannelsButton.Click += new System.EventHandler(this.OnApplyChannels);
			// 
			// TabPagePulserReceiver
			// 
			this.TabPagePulserReceiver.AutoScroll = true;
			this.TabPagePulserReceiver.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPagePulserReceiver.Controls.Add(this.PulserReceiverSplitContainer);
			this.TabPagePulserReceiver.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TabPagePulserReceiver.ForeColor = System.Drawing.Color.White;
			this.TabPagePulserReceiver.Location = new System.Drawing.Point(4, 22);
			this.TabPagePulserReceiver.Margin = new System.Windows.Forms.Padding(0);
			this.TabPagePulserReceiver.Name = "TabPagePulserReceiver";
			this.TabPagePulserReceiver.Size = new System.Drawing.Size(659, 357);
			this.TabPagePulserReceiver.TabIndex = 5;
			this.TabPagePulserReceiver.Text = "Pulser/Receiver";
			this.TabPagePulserReceiver.UseVisualStyleBackColor = true;
			// 
			// PulserReceiverSplitContainer
			//
			this.PulserReceiverSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PulserReceiverSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.PulserReceiverSplitContainer.IsSplitterFixed = true;
			this.PulserReceiverSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.PulserReceiverSplitContainer.Margin = new System.Windows.Forms.Padding(0);
			this.PulserReceiverSplitContainer.Name = "PulserReceiverSplitContainer";
			this.PulserReceiverSplitContainer.Panel1.Controls.Add(this.m_panel_receiver);
			this.PulserReceiverSplitContainer.Panel2.Controls.Add(this.m_panel_pulser);
			this.PulserReceiverSplitContainer.Size = new System.Drawing.Size(659, 357);
			this.PulserReceiverSplitContainer.SplitterDistance = 444;
			this.PulserReceiverSplitContainer.SplitterWidth = 1;
			this.PulserReceiverSplitContainer.TabIndex = 23;
			//
			// m_panel_receiver
			//
			this.m_panel_receiver.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_receiver.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_receiver.Location = new System.Drawing.Point(0, 0);
			this.m_panel_receiver.Name = "m_panel_receiver";
			this.m_panel_receiver.Size = new System.Drawing.Size(444, 357);
			this.m_panel_receiver.TabIndex = 0;
			//
			// m_panel_pulser
			//
			this.m_panel_pulser.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_pulser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_pulser.Location = new System.Drawing.Point(0, 0);
			this.m_panel_pulser.Name = "m_panel_pulser";
			this.m_panel_pulser.Size = new System.Drawing.Size(214, 357);
			this.m_panel_pulser.TabIndex = 0;
			// 
			// TabPageAD
			// 
			this.TabPageAD.AutoScroll = true;
			this.TabPageAD.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageAD.Controls.Add(this.m_panel_ad);
			this.TabPageAD.Location = new System.Drawing.Point(4, 22);
			this.TabPageAD.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageAD.Name = "TabPageAD";
			this.TabPageAD.Size = new System.Drawing.Size(659, 357);
			this.TabPageAD.TabIndex = 0;
			this.TabPageAD.Text = "A/D conversion";
			this.TabPageAD.UseVisualStyleBackColor = true;
			// 
			// m_panel_ad
			// 
			this.m_panel_ad.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_ad.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_ad.Location = new System.Drawing.Point(0, 0);
			this.m_panel_ad.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_ad.Name = "m_panel_ad";
			this.m_panel_ad.Size = new System.Drawing.Size(659, 357);
			this.m_panel_ad.TabIndex = 18;
			//
			// TabPageHWGates
			//
			this.TabPageHWGates.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageHWGates.Controls.Add(this.m_panel_gates);
			this.TabPageHWGates.Location = new System.Drawing.Point(4, 22);
			this.TabPageHWGates.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageHWGates.Name = "TabPageHWGates";
			this.TabPageHWGates.Size = new System.Drawing.Size(659, 357);
			this.TabPageHWGates.TabIndex = 1;
			this.TabPageHWGates.Text = "HW Gates";
			this.TabPageHWGates.UseVisualStyleBackColor = true;
			// 
			// m_panel_gates
			// 
			this.m_panel_gates.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_gates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_gates.Location = new System.Drawing.Point(0, 0);
			this.m_panel_gates.Name = "m_panel_gates";
			this.m_panel_gates.Size = new System.Drawing.Size(659, 357);
			this.m_panel_gates.TabIndex = 17;
			// 
			// TabPageSWGates
			// 
			this.TabPageSWGates.Controls.Add(this.tableLayoutSoftwareGates);
			this.TabPageSWGates.Location = new System.Drawing.Point(4, 22);
			this.TabPageSWGates.Name = "TabPageSWGates";
			this.TabPageSWGates.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageSWGates.Size = new System.Drawing.Size(659, 357);
			this.TabPageSWGates.TabIndex = 11;
			this.TabPageSWGates.Text = "SW Gates";
			this.TabPageSWGates.UseVisualStyleBackColor = true;
			// 
			// tableLayoutSoftwareGates
			// 
			this.tableLayoutSoftwareGates.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.tableLayoutSoftwareGates.ColumnCount = 1;
			this.tableLayoutSoftwareGates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutSoftwareGates.Controls.Add(this.splitContainerSoftwareGates, 0, 0);
			this.tableLayoutSoftwareGates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutSoftwareGates.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutSoftwareGates.Name = "tableLayoutSoftwareGates";
			this.tableLayoutSoftwareGates.RowCount = 1;
			this.tableLayoutSoftwareGates.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutSoftwareGates.Size = new System.Drawing.Size(653, 351);
			this.tableLayoutSoftwareGates.TabIndex = 8;
			// 
			// splitContainerSoftwareGates
			// 
			this.splitContainerSoftwareGates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerSoftwareGates.Location = new System.Drawing.Point(5, 5);
			this.splitContainerSoftwareGates.Name = "splitContainerSoftwareGates";
			this.splitContainerSoftwareGates.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainerSoftwareGates.Panel1
			// 
			this.splitContainerSoftwareGates.Panel1.Controls.Add(this.buttonSaveSwGates);
			this.splitContainerSoftwareGates.Panel1.Controls.Add(this.buttonLoadSwGates);
			this.splitContainerSoftwareGates.Panel1.Controls.Add(this.GatesSWGrid);
			// 
			// splitContainerSoftwareGates.Panel2
			// 
			this.splitContainerSoftwareGates.Panel2.Controls.Add(this.GridBackWallFilteringParameters);
			this.splitContainerSoftwareGates.Size = new System.Drawing.Size(985, 341);
			this.splitContainerSoftwareGates.SplitterDistance = 163;
			this.splitContainerSoftwareGates.TabIndex = 5;
			// 
			// buttonSaveSwGates
			// 
			this.buttonSaveSwGates.Image = ((System.Drawing.Image)(resources.GetObject("buttonSaveSwGates.Image")));
			this.buttonSaveSwGates.Location = new System.Drawing.Point(32, 1);
			this.buttonSaveSwGates.Margin = new System.Windows.Forms.Padding(0);
			this.buttonSaveSwGates.Name = "buttonSaveSwGates";
			this.buttonSaveSwGates.Size = new System.Drawing.Size(32, 22);
			this.buttonSaveSwGates.TabIndex = 5;
			this.buttonSaveSwGates.UseVisualStyleBackColor = true;
			this.buttonSaveSwGates.Click += new System.EventHandler(this.buttonSaveSwGates_Click);
			// 
			// buttonLoadSwGates
			// 
			this.buttonLoadSwGates.Image = ((System.Drawing.Image)(resources.GetObject("buttonLoadSwGates.Image")));
			this.buttonLoadSwGates.Location = new System.Drawing.Point(0, 1);
			this.buttonLoadSwGates.Margin = new System.Windows.Forms.Padding(0);
			this.buttonLoadSwGates.Name = "buttonLoadSwGates";
			this.buttonLoadSwGates.Size = new System.Drawing.Size(32, 22);
			this.buttonLoadSwGates.TabIndex = 4;
			this.buttonLoadSwGates.UseVisualStyleBackColor = true;
			this.buttonLoadSwGates.Click += new System.EventHandler(this.buttonLoadSwGates_Click);
			//
			// GatesSWGrid
			//
			this.GatesSWGrid.AllowColMove = false;
			this.GatesSWGrid.AllowColSelect = false;
			this.GatesSWGrid.AllowDelete = true;
			this.GatesSWGrid.AllowFilter = false;
			this.GatesSWGrid.AllowSort = false;
			this.GatesSWGrid.AlternatingRows = true;
			this.GatesSWGrid.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.GatesSWGrid.Caption = "SW Gates";
			this.GatesSWGrid.CaptionHeight = 24;
			this.GatesSWGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GatesSWGrid.EmptyRows = true;
			this.GatesSWGrid.Enabled = false;
			this.GatesSWGrid.ExtendRightColumn = true;
			this.GatesSWGrid.FetchRowStyles = true;
			this.GatesSWGrid.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.GatesSWGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("GatesSWGrid.Images"))));
			this.GatesSWGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.GatesSWGrid.LinesPerRow = 3;
			this.GatesSWGrid.Location = new System.Drawing.Point(0, 0);
			this.GatesSWGrid.Name = "GatesSWGrid";
			this.GatesSWGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.GatesSWGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.GatesSWGrid.PreviewInfo.ZoomFactor = 75;
			this.GatesSWGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GatesSWGrid.PrintInfo.PageSettings")));
			this.GatesSWGrid.PropBag = resources.GetString("GatesSWGrid.PropBag");
			this.GatesSWGrid.RowHeight = 15;
			this.GatesSWGrid.Size = new System.Drawing.Size(985, 163);
			this.GatesSWGrid.TabIndex = 3;
			this.GatesSWGrid.Text = "c1TrueDBGrid2";
			this.GatesSWGrid.AfterDelete += new System.EventHandler(this.OnSWGatesGridAfterDelete);
			this.GatesSWGrid.OwnerDrawCell += new C1.Win.C1TrueDBGrid.OwnerDrawCellEventHandler(this.OnSWGatesOwnerDrawCell);
			this.GatesSWGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnSWGatesGridAfterColEdit);
			this.GatesSWGrid.ButtonClick += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnSWGatesGridButtonClick);
			this.GatesSWGrid.FetchCellStyle += new C1.Win.C1TrueDBGrid.FetchCellStyleEventHandler(GridSwGates_FetchCellStyle);
			this.GatesSWGrid.FetchRowStyle += new C1.Win.C1TrueDBGrid.FetchRowStyleEventHandler(GatesSWGrid_FetchRowStyle);
			//
			// GridBackWallFilteringParameters
			//
			this.GridBackWallFilteringParameters.AllowColMove = false;
			this.GridBackWallFilteringParameters.AllowColSelect = false;
			this.GridBackWallFilteringParameters.AllowDelete = true;
			this.GridBackWallFilteringParameters.AllowFilter = false;
			this.GridBackWallFilteringParameters.AllowSort = false;
			this.GridBackWallFilteringParameters.AlternatingRows = true;
			this.GridBackWallFilteringParameters.Caption = "Back Wall Filtering Parameters";
			this.GridBackWallFilteringParameters.CaptionHeight = 17;
			this.GridBackWallFilteringParameters.CellTips = C1.Win.C1TrueDBGrid.CellTipEnum.Floating;
			this.GridBackWallFilteringParameters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridBackWallFilteringParameters.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GridBackWallFilteringParameters.Images.Add(((System.Drawing.Image)(resources.GetObject("GridBackWallFilteringParameters.Images"))));
			this.GridBackWallFilteringParameters.Location = new System.Drawing.Point(0, 0);
			this.GridBackWallFilteringParameters.Margin = new System.Windows.Forms.Padding(4);
			this.GridBackWallFilteringParameters.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.GridBackWallFilteringParameters.Name = "GridBackWallFilteringParameters";
			this.GridBackWallFilteringParameters.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.GridBackWallFilteringParameters.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.GridBackWallFilteringParameters.PreviewInfo.ZoomFactor = 75;
			this.GridBackWallFilteringParameters.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("GridBackWallFilteringParameters.PrintInfo.PageSettings")));
			this.GridBackWallFilteringParameters.PropBag = resources.GetString("GridBackWallFilteringParameters.PropBag");
			this.GridBackWallFilteringParameters.RowHeight = 15;
			this.GridBackWallFilteringParameters.Size = new System.Drawing.Size(985, 174);
			this.GridBackWallFilteringParameters.TabIndex = 5;
			this.GridBackWallFilteringParameters.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnGridBackWallFilteringAfterColEdit);
			// 
			// TabPageIterativeFilters
			//
			this.TabPageIterativeFilters.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageIterativeFilters.Controls.Add(this.m_panel_iterative_filters);
			this.TabPageIterativeFilters.Location = new System.Drawing.Point(4, 25);
			this.TabPageIterativeFilters.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageIterativeFilters.Name = "TabPageIterativeFilters";
			this.TabPageIterativeFilters.Size = new System.Drawing.Size(659, 354);
			this.TabPageIterativeFilters.TabIndex = 8;
			this.TabPageIterativeFilters.Text = "Iterative Filters";
			this.TabPageIterativeFilters.UseVisualStyleBackColor = true;
			// 
			// m_panel_iterative_filters
			// 
			this.m_panel_iterative_filters.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_iterative_filters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_iterative_filters.Location = new System.Drawing.Point(0, 0);
			this.m_panel_iterative_filters.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_iterative_filters.Name = "m_panel_iterative_filters";
			this.m_panel_iterative_filters.Size = new System.Drawing.Size(659, 354);
			this.m_panel_iterative_filters.TabIndex = 18;
			//
			// TabPageIIRFilters
			//
			this.TabPageIIRFilters.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageIIRFilters.Controls.Add(this.m_panel_iir_filters);
			this.TabPageIIRFilters.Location = new System.Drawing.Point(4, 22);
			this.TabPageIIRFilters.Name = "TabPageIIRFilters";
			this.TabPageIIRFilters.Size = new System.Drawing.Size(659, 357);
			this.TabPageIIRFilters.TabIndex = 9;
			this.TabPageIIRFilters.Text = "I.I.R. Filters";
			this.TabPageIIRFilters.UseVisualStyleBackColor = true;
			// 
			// m_panel_iir_filters
			// 
			this.m_panel_iir_filters.AutoScroll = true;
			this.m_panel_iir_filters.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_iir_filters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_iir_filters.Location = new System.Drawing.Point(0, 0);
			this.m_panel_iir_filters.Name = "m_panel_iir_filters";
			this.m_panel_iir_filters.Size = new System.Drawing.Size(659, 357);
			this.m_panel_iir_filters.TabIndex = 0;
			// 
			// TabPageDAC
			//
			this.TabPageDAC.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageDAC.Controls.Add(this.m_panel_dac);
			this.TabPageDAC.Location = new System.Drawing.Point(4, 22);
			this.TabPageDAC.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageDAC.Name = "TabPageDAC";
			this.TabPageDAC.Size = new System.Drawing.Size(659, 357);
			this.TabPageDAC.TabIndex = 2;
			this.TabPageDAC.Text = "T.C.G.";
			this.TabPageDAC.UseVisualStyleBackColor = true;
			// 
			// m_panel_dac
			// 
			this.m_panel_dac.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_dac.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_dac.Location = new System.Drawing.Point(0, 0);
			this.m_panel_dac.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_dac.Name = "m_panel_dac";
			this.m_panel_dac.Size = new System.Drawing.Size(659, 357);
			this.m_panel_dac.TabIndex = 19;
			//
			// TabPageRAW
			//
			this.TabPageRAW.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageRAW.Controls.Add(this.m_panel_raw);
			this.TabPageRAW.Location = new System.Drawing.Point(4, 22);
			this.TabPageRAW.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageRAW.Name = "TabPageRAW";
			this.TabPageRAW.Size = new System.Drawing.Size(659, 357);
			this.TabPageRAW.TabIndex = 6;
			this.TabPageRAW.Text = "Raw ASCAN";
			this.TabPageRAW.UseVisualStyleBackColor = true;
			// 
			// m_panel_raw
			// 
			this.m_panel_raw.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_raw.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_raw.Location = new System.Drawing.Point(0, 0);
			this.m_panel_raw.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_raw.Name = "m_panel_raw";
			this.m_panel_raw.Size = new System.Drawing.Size(659, 357);
			this.m_panel_raw.TabIndex = 20;
			//
			// TabPageEncoders
			//
			this.TabPageEncoders.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageEncoders.Controls.Add(this.toolStripContainer1);
			this.TabPageEncoders.Location = new System.Drawing.Point(4, 22);
			this.TabPageEncoders.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageEncoders.Name = "TabPageEncoders";
			this.TabPageEncoders.Size = new System.Drawing.Size(659, 357);
			this.TabPageEncoders.TabIndex = 7;
			this.TabPageEncoders.Text = "Encoders";
			this.TabPageEncoders.UseVisualStyleBackColor = true;
			//
			// toolStripContainer1
			//
			this.toolStripContainer1.BottomToolStripPanelVisible = false;
			this.toolStripContainer1.ContentPanel.Controls.Add(this.EncodersGrid);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(659, 357);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.Size = new System.Drawing.Size(659, 357);
			this.toolStripContainer1.TabIndex = 1;
			this.toolStripContainer1.Text = "toolStripContainer1";
			//
			// toolStripContainer1.TopToolStripPanel
			//
			this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
			//
			// EncodersGrid
			//
			this.EncodersGrid.AllowColMove = false;
			this.EncodersGrid.AllowColSelect = false;
			this.EncodersGrid.AllowSort = false;
			this.EncodersGrid.AlternatingRows = true;
			this.EncodersGrid.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.EncodersGrid.CaptionHeight = 17;
			this.EncodersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EncodersGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("EncodersGrid.Images"))));
			this.EncodersGrid.Location = new System.Drawing.Point(0, 0);
			this.EncodersGrid.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRowRaiseCell;
			this.EncodersGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.EncodersGrid.Name = "EncodersGrid";
			this.EncodersGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.EncodersGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.EncodersGrid.PreviewInfo.ZoomFactor = 75;
			this.EncodersGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("EncodersGrid.PrintInfo.PageSettings")));
			this.EncodersGrid.PropBag = resources.GetString("EncodersGrid.PropBag");
			this.EncodersGrid.RecordSelectors = false;
			this.EncodersGrid.RowHeight = 15;
			this.EncodersGrid.Size = new System.Drawing.Size(659, 357);
			this.EncodersGrid.TabIndex = 0;
			this.EncodersGrid.Text = "Encoders";
			this.EncodersGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
			this.EncodersGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnEncodersGridAfterColEdit);			
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ApplyBttn });
			this.toolStrip1.Location = new System.Drawing.Point(3, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(61, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Visible = false;
			//
			// ApplyBttn
			// 
			this.ApplyBttn.Image = global::ivF1.Properties.Resources.TaskHS;
			this.ApplyBttn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ApplyBttn.Name = "ApplyBttn";
			this.ApplyBttn.Size = new System.Drawing.Size(58, 22);
			this.ApplyBttn.Text = "Apply";
			// 
			// TabPageSettings
			// 
			this.TabPageSettings.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageSettings.Controls.Add(this.ivF1SettingTimeSlotsControl);
			this.TabPageSettings.Location = new System.Drawing.Point(4, 22);
			this.TabPageSettings.Name = "TabPageSettings";
			this.TabPageSettings.Size = new System.Drawing.Size(659, 357);
			this.TabPageSettings.TabIndex = 4;
			this.TabPageSettings.Text = "Settings";
			this.TabPageSettings.UseVisualStyleBackColor = true;
			// 
			// ivF1SettingTimeSlotsControl
			// 
			this.ivF1SettingTimeSlotsControl.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.ivF1SettingTimeSlotsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ivF1SettingTimeSlotsControl.Editable = false;
			this.ivF1SettingTimeSlotsControl.ElectronicSystem = null;
			this.ivF1SettingTimeSlotsControl.Location = new System.Drawing.Point(0, 0);
			this.ivF1SettingTimeSlotsControl.Name = "ivF1SettingTimeSlotsControl";
			this.ivF1SettingTimeSlotsControl.Settings = null;
			this.ivF1SettingTimeSlotsControl.Size = new System.Drawing.Size(659, 357);
			this.ivF1SettingTimeSlotsControl.TabIndex = 0;
			//
			// TabPageScanManager
			//
			this.TabPageScanManager.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageScanManager.Controls.Add(this.m_panel_scan_manager);
			this.TabPageScanManager.Location = new System.Drawing.Point(4, 22);
			this.TabPageScanManager.Name = "TabPageScanManager";
			this.TabPageScanManager.Size = new System.Drawing.Size(659, 357);
			this.TabPageScanManager.TabIndex = 10;
			this.TabPageScanManager.Text = "Scan Manager";
			this.TabPageScanManager.UseVisualStyleBackColor = true;
			// 
			// m_panel_scan_manager
			// 
			this.m_panel_scan_manager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_scan_manager.Location = new System.Drawing.Point(0, 0);
			this.m_panel_scan_manager.Name = "m_panel_scan_manager";
			this.m_panel_scan_manager.Size = new System.Drawing.Size(659, 357);
			this.m_panel_scan_manager.TabIndex = 0;
			// 
			// TabPageSNS
			// 
			this.TabPageSNS.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.TabPageSNS.Controls.Add(this.m_panel_sns);
			this.TabPageSNS.Location = new System.Drawing.Point(4, 22);
			this.TabPageSNS.Margin = new System.Windows.Forms.Padding(0);
			this.TabPageSNS.Name = "TabPageSNS";
			this.TabPageSNS.Size = new System.Drawing.Size(659, 357);
			this.TabPageSNS.TabIndex = 12;
			this.TabPageSNS.Text = "SNS";
			this.TabPageSNS.UseVisualStyleBackColor = true;
			// 
			// m_panel_sns
			// 
			this.m_panel_sns.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.m_panel_sns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_sns.Location = new System.Drawing.Point(0, 0);
			this.m_panel_sns.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_sns.Name = "m_panel_sns";
			this.m_panel_sns.Size = new System.Drawing.Size(659, 357);
			this.m_panel_sns.TabIndex = 19;
			// 
			// FPRTabControl
			//
			this.FPRTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FPRTabControl.HotTrack = true;
			this.FPRTabControl.Location = new System.Drawing.Point(0, 0);
			this.FPRTabControl.Name = "FPRTabControl";
			this.FPRTabControl.SelectedIndex = 0;
			this.FPRTabControl.ShowToolTips = true;
			this.FPRTabControl.Size = new System.Drawing.Size(219, 383);
			this.FPRTabControl.TabIndex = 0;
			//
			// SplitContainer1
			// 
			this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitContainer1.Location = new System.Drawing.Point(0, 0);
			this.SplitContainer1.Name = "SplitContainer1";
			// 
			// SplitContainer1.Panel1
			// 
			this.SplitContainer1.Panel1.Controls.Add(this.FPRTabControl);
			// 
			// SplitContainer1.Panel2
			// 
			this.SplitContainer1.Panel2.Controls.Add(this.TabSettings);
			this.SplitContainer1.Size = new System.Drawing.Size(890, 383);
			this.SplitContainer1.SplitterDistance = 219;
			this.SplitContainer1.TabIndex = 3;

			// OpenFileDialog
			this.OpenFileDialog.FileName = "openFileDialog1";
			// 
			// ivF1GeneralControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.Controls.Add(this.SplitContainer1);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Name = "ivF1GeneralControl";
			this.Size = new System.Drawing.Size(890, 383);
			this.TabSettings.ResumeLayout(false);
			this.TabPageChannels.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ChannelsGrid)).EndInit();
			this.ContextMenuChannels.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ACQPRFTextBox)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.CALPRFTextBox)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.TabPagePulserReceiver.ResumeLayout(false);
			this.PulserReceiverSplitContainer.Panel1.ResumeLayout(false);
			this.PulserReceiverSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PulserReceiverSplitContainer)).EndInit();
			this.PulserReceiverSplitContainer.ResumeLayout(false);
			this.TabPageAD.ResumeLayout(false);
			this.TabPageHWGates.ResumeLayout(false);
			this.TabPageSWGates.ResumeLayout(false);
			this.tableLayoutSoftwareGates.ResumeLayout(false);
			this.splitContainerSoftwareGates.Panel1.ResumeLayout(false);
			this.splitContainerSoftwareGates.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerSoftwareGates)).EndInit();
			this.splitContainerSoftwareGates.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GatesSWGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridBackWallFilteringParameters)).EndInit();
			this.TabPageIterativeFilters.ResumeLayout(false);
			this.TabPageIIRFilters.ResumeLayout(false);
			this.TabPageDAC.ResumeLayout(false);
			this.TabPageRAW.ResumeLayout(false);
			this.TabPageEncoders.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EncodersGrid)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.TabPageSettings.ResumeLayout(false);
			this.TabPageScanManager.ResumeLayout(false);
			this.TabPageSNS.ResumeLayout(false);
			this.SplitContainer1.Panel1.ResumeLayout(false);
			this.SplitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).EndInit();
			this.SplitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
	#endregion
}
