/*
 * Shows the logical signals of an ivF1 acquisition system in a grid and lets the user add or
 * remove them through a small form. Assigning ElectronicSystem subscribes to the system's connect
 * and disconnect events. On connect the control takes the system's signal manager, builds a
 * physical signal detector from the electronic configuration and fills the grid and combo boxes;
 * on disconnect it clears the grid. Adds and removals go through the signal manager, whose
 * LogicalSignalAdded and LogicalSignalRemoved events refresh the grid and, for the StoreOff type,
 * register or drop a store-off input on the system. The grid, combo and button code reads the
 * manager and detector, which are set only on connect.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ivF1.LogicalSignals.Entities;
using ivF1.LogicalSignals.Exceptions;
using ivF1.LogicalSignals.Implementations;
using ivF1.LogicalSignals.Interfaces;
using ivKernel;
using WeifenLuo.WinFormsUI.Docking;

namespace ivF1.LogicalSignals.GUI
{
	public class ivF1LogicalSignalsControl : ivF1AcquisitionSystemControl, ivPanelControl
	{
		private ivF1Configuration m_configuration;
		/// <summary>
		/// Taken from the system's SignalManager on each connect and null until then, so the grid,
		/// combo and button code must not run before a connect.
		/// </summary>
		private IivF1LogicalSignalManager m_logical_signal_manager;
		/// <summary>
		/// Rebuilt on each connect from the system's electronic configuration; it supplies the
		/// physical signals listed in the combos and shown in the grid.
		/// </summary>
		private IivF1PhysicalSignalDetector m_physical_signal_detector;
		private System.ComponentModel.IContainer components;

		public Icon Icon { get; set; }
		public string Caption { get; set; }
		public DockState DockState { get; set; }
		public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public PanelGoup GroupType { get; set; }
		public ivAcquisitionSystem ElectronicSystem 
		{ 
			get
			{
				return m_electronic_system;
			}
			set
			{
				// Null detaches both handlers from the current system before dropping it.
				if (value == null)
				{
					if (m_electronic_system != null)
					{
						m_electronic_system.Connected -= OnElectronicSystemConnected; 
						m_electronic_system.Disconnected -= OnElectronicSystemDisconnected;
					}
					m_electronic_system = null;
				}
				else
				{
					// The cast throws for any acquisition system that is not an ivF1.
					m_electronic_system = (ivF1)value;
					m_electronic_system.Connected += OnElectronicSystemConnected;
					m_electronic_system.Disconnected += OnElectronicSystemDisconnected;
					m_configuration = (ivF1Configuration)m_electronic_system.Configuration;
					// A system that connected before this panel was given to it is set up at once.
					if (m_electronic_system.IsConnected)
						OnElectronicSystemConnected(this, EventArgs.Empty);
				}	
			}
		} 

		public ivF1LogicalSignalsControl()
		{
			Caption = "Logical Signals";
			DockState = DockState.DockRightAutoHide;
			GroupType = PanelGoup.Signals;
			LargeImage = Properties.Resources.LogicalSignals;
			InitializeComponent();

			// The connect and disconnect handlers queue these delegates onto the UI thread through
			// BeginInvoke.
			Connected = delegate { UpdateIvF1LogicalSignalsControl(); };
			Disconnected = delegate { LogicalSignalsDataGridView.DataSource = null; };
		}

		/// <summary>
		/// For a StoreOff signal, Range.First is a flat index over the digital inputs of all
		/// modules, counted in GetAllModules order. The loop counts inputs module by module until
		/// the count reaches that index, then registers that module's MAC with the input's local
		/// index. Example: with modules of 4 and 8 inputs, First = 6 gives the second module, input
		/// 2. Last is not used. A First past the total input count throws ArgumentException.
		/// </summary>
		private void LogicalSignalAdded(ivF1LogicalSignal signal)
		{
			UpdateIvF1LogicalSignalsControl();
			if (signal.Type.UniqueId == ivF1LogicalSignalType.Id.StoreOff)
			{
				int logicalSignalIndexInFunctionList = 0;

				foreach(ivF1Module module in m_electronic_system.F1Configuration.ElectronicConfiguration.GetAllModules())
				{
					for (uint index = 0; index < module.GetNumberOfDigitalInputs(); index++)
					{
						// The postfix increment compares the count before it advances, so the
						// first input of the first module is index 0.
						if (signal.Range.First == logicalSignalIndexInFunctionList++)
						{
							m_electronic_system.AddStoreOffSignal(module.InfoModule.MAC, index);
							return;
						}
					}
				}

				throw new ArgumentException("Bad range in logical signal");
			}
		}
		/// <summary>
		/// Uses the same flat-index walk as LogicalSignalAdded to find the module and input, then
		/// unregisters that store-off input.
		/// </summary>
		private void LogicalSignalRemoved(ivF1LogicalSignal signal)
		{
			UpdateIvF1LogicalSignalsControl();

			if (signal.Type.UniqueId == ivF1LogicalSignalType.Id.StoreOff)
			{
				int logicalSignalIndexInFunctionList = 0;

				foreach(ivF1Module module in m_electronic_system.F1Configuration.ElectronicConfiguration.GetAllModules())
				{
					for (uint index = 0; index < module.GetNumberOfDigitalInputs(); index++)
					{
						if (signal.Range.First == logicalSignalIndexInFunctionList++)
						{
							m_electronic_system.RemoveStoreOffSignal(module.InfoModule.MAC, index);
							return;
						}
					}
				}
				throw new ArgumentException("Bad range in logical signal");
			}
		}

		private void UpdateIvF1LogicalSignalsControl()
		{
			// Reassigning DataSource rebinds the grid to the manager's current list.
			LogicalSignalsDataGridView.DataSource = m_logical_signal_manager.GetLogicalSignals();
		}

		private void InitializeDatagridView()
		{
			// With auto-generation off, only the three columns built below appear.
			LogicalSignalsDataGridView.AutoGenerateColumns = false;
			LogicalSignalsDataGridView.DataSource = m_logical_signal_manager.GetLogicalSignals();
			LogicalSignalsDataGridView.Invalidate();

			// Detaching before attaching leaves a single formatting handler, however often this
			// runs.
			LogicalSignalsDataGridView.CellFormatting -= new DataGridViewCellFormattingEventHandler(dataGridView1_CellFormatting);
			LogicalSignalsDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView1_CellFormatting);

			if (LogicalSignalsDataGridView.Columns.Count == 0)
			{
				// All three columns are built from this template cell, so each shows gray text.
				DataGridViewCell dd = new DataGridViewTextBoxCell();
				dd.Style.ForeColor = Color.Gray;
				// The columns are added in the order Name, Type, Range, giving indices 0, 1 and 2,
				// which the enum below and the formatting handler rely on.
				DataGridViewColumn columnName = new DataGridViewColumn(dd);
				columnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				columnName.DataPropertyName = "Name";
				columnName.Frozen = false;
				columnName.HeaderText = "Logical Signal";
				columnName.Resizable = DataGridViewTriState.True;
				columnName.SortMode = DataGridViewColumnSortMode.NotSortable;
				columnName.ToolTipText = "Logical signal name";
				columnName.ValueType = typeof(string);
				columnName.Visible = true;
				columnName.ReadOnly = true;
				LogicalSignalsDataGridView.Columns.Add(columnName);

				DataGridViewColumn columnPhysicalSignals = new DataGridViewColumn(dd);
				columnPhysicalSignals.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				columnPhysicalSignals.DataPropertyName = "Type";
				columnPhysicalSignals.Frozen = false;
				columnPhysicalSignals.HeaderText = "Type";
				columnPhysicalSignals.Resizable = DataGridViewTriState.True;
				columnPhysicalSignals.SortMode = DataGridViewColumnSortMode.NotSortable;
				columnPhysicalSignals.ToolTipText = "Logical signal type";
				columnPhysicalSignals.ValueType = typeof(string);
				columnPhysicalSignals.Visible = true;
				columnPhysicalSignals.ReadOnly = true;
				LogicalSignalsDataGridView.Columns.Add(columnPhysicalSignals);

				DataGridViewColumn columnLogicalSignalType = new DataGridViewColumn(dd);
				columnLogicalSignalType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				columnLogicalSignalType.DataPropertyName = "Range";
				columnLogicalSignalType.Frozen = false;
				columnLogicalSignalType.HeaderText = "Physical Signal";
				columnLogicalSignalType.Resizable = DataGridViewTriState.True;
				columnLogicalSignalType.SortMode = DataGridViewColumnSortMode.NotSortable;
				columnLogicalSignalType.ToolTipText = "Associated physical signals";
				columnLogicalSignalType.ValueType = typeof(string);
				columnLogicalSignalType.Visible = true;
				columnLogicalSignalType.ReadOnly = true;
				LogicalSignalsDataGridView.Columns.Add(columnLogicalSignalType);
			}
		}

		private void InitializePictureBox()
		{
			// Draws the system information icon at 20 by 20; the 16 by 16 picture box stretches it
			// to fit.
			LogicalSignalDescriptionInfoPictureBox.Image = new Icon(SystemIcons.Information, new Size(20, 20)).ToBitmap();	
		}

		/// <summary>
		/// Cell indices of the grid columns, matching the order in which they are added.
		/// </summary>
		enum LogicalSignalsColumns
		{
			COL_NAME,
			COL_TYPE,
			COL_PHYSICAL_SIGNALS
		}

		private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Range cells show both ends, each with the module of the detected physical signal
			// whose Index matches; a range from 3 to 5 reads as "3(module) to 5(module)".
			// Detection runs again for every formatted cell.
			if (e.ColumnIndex == 2 && e.Value != null)
			{
				ivF1PhysicalSignalRange range = (ivF1PhysicalSignalRange)e.Value;
				List<ivF1PhysicalSignal> physicalSignals = m_physical_signal_detector.DetectAllPhysicalSignals();
				e.Value = range.First + "(" + physicalSignals.Find(p => p.Index == range.First).Module + ")" + " to " + range.Last + "(" + physicalSignals.Find(p => p.Index == range.Last).Module + ")";
			}

			if (e.ColumnIndex == 1 && e.Value != null)
			{
				// Type cells show the type's Name instead of the object.
				ivF1LogicalSignalType type = (ivF1LogicalSignalType)e.Value;
				e.Value = type.Name;
			}
		}

		private void InitializeComboboxes()
		{
			// DropDownList lets the user pick only listed items, so the texts that AddButton_Click
			// parses have the form built here.
			LogicalSignalTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			PhysicalSignalFirstComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			PhysicalSignalLastComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			LogicalSignalTypeComboBox.Items.Clear();
			PhysicalSignalFirstComboBox.Items.Clear();
			PhysicalSignalLastComboBox.Items.Clear();

			// Type names are added in GetRegisteredTypes order, so a SelectedIndex indexes that
			// list directly in the Add and tooltip handlers.
			foreach (ivF1LogicalSignalType type in m_logical_signal_manager.GetRegisteredTypes())
			{
				LogicalSignalTypeComboBox.Items.Add(type.Name);
			}

			foreach (ivF1PhysicalSignal physical_signal in m_physical_signal_detector.DetectAllPhysicalSignals())
			{
				// The item text is "Index (Module)"; AddButton_Click reads the index back from the
				// part before '('.
				PhysicalSignalFirstComboBox.Items.Add(physical_signal.Index + " (" + physical_signal.Module + ")");
				PhysicalSignalLastComboBox.Items.Add(physical_signal.Index + " (" + physical_signal.Module + ")");
			}
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			// Nothing reaches the manager unless a type and both range ends are selected and the
			// name is non-empty.
			if (LogicalSignalTypeComboBox.SelectedIndex == -1 || PhysicalSignalFirstComboBox.SelectedIndex == -1 || PhysicalSignalLastComboBox.SelectedIndex == -1 || LogicalSignalNameTextBox.Text.Equals(""))
			{
                MessageForm.ShowMessageForm(this, "All fields must be filled in");
                return;
			}

			ivF1LogicalSignalType type = m_logical_signal_manager.GetRegisteredTypes()[LogicalSignalTypeComboBox.SelectedIndex];

            
			uint first;
			// Splitting "12 (name)" at '(' leaves "12 ", which uint.TryParse reads as 12 because
			// trailing white space is allowed.
			bool first_ok = uint.TryParse(((string)PhysicalSignalFirstComboBox.SelectedItem).Split('(')[0], out first);

			uint last;
			bool last_ok = uint.TryParse(((string)PhysicalSignalLastComboBox.SelectedItem).Split('(')[0], out last);

			string name = LogicalSignalNameTextBox.Text;

			if (!first_ok || !last_ok)
			{
                MessageForm.ShowMessageForm(this, "First and last physical inputs of the range must be correctly selected");
                return;
			}

			// Any listed exception shows its own message. ClearAddControls runs only after a
			// successful add, so on failure the form keeps its entries for correction.
			try
			{
				ivF1PhysicalSignalRange psr = new ivF1PhysicalSignalRange(first, last);
				ivF1LogicalSignal logical_signal = new ivF1LogicalSignal(type, name, psr);
				m_logical_signal_manager.AddLogicalSignal(logical_signal);
				ClearAddControls();
			}
			catch(ivF1LogicalSignalRangeException ex)
			{
                MessageForm.ShowMessageForm(this, ex.Message);
            }
			catch(ivF1LogicalSignalNameException ex)
			{
                MessageForm.ShowMessageForm(this, ex.Message);
            }
			catch(ivF1LogicalSignalUniqueException ex)
			{
                MessageForm.ShowMessageForm(this, ex.Message);
            }
			catch(ivF1WrongPhysicalSignalRangeException ex)
			{
                MessageForm.ShowMessageForm(this, ex.Message);
            }
			catch(Exception)
			{
                MessageForm.ShowMessageForm(this, "Unexpected Error");
			}
		}
			
		private void RemoveButton_Click(object sender, EventArgs e)
		{
			if (LogicalSignalsDataGridView.CurrentRow != null)
			{
				// Cell COL_NAME holds the bound Name, which is used to find the signals to remove.
				string name = (string)LogicalSignalsDataGridView.CurrentRow.Cells[(int)LogicalSignalsColumns.COL_NAME].Value;

				// Every signal with that name is removed, not only the object in the selected row.
				foreach(ivF1LogicalSignal logical_signal in m_logical_signal_manager.GetLogicalSignals().Where(ls => ls.Name == name))
				{
					m_logical_signal_manager.RemoveLogicalSignal(logical_signal);
				}
			}
		}

		private void LogicalSignalTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A real selection puts that type's Description on the info icon's tooltip; -1 removes
			// all tooltips.
			if (((ComboBox)sender).SelectedIndex != -1)
			{
				LogicalSignalDescriptionToolTip.SetToolTip(LogicalSignalDescriptionInfoPictureBox, m_logical_signal_manager.GetRegisteredTypes()[((ComboBox)sender).SelectedIndex].Description);	
			}
			else
			{
				LogicalSignalDescriptionToolTip.RemoveAll();
			}
		}

		private void ClearAddControls()
		{
			// When a type was selected, setting -1 raises SelectedIndexChanged, which clears the
			// description tooltip.
			LogicalSignalTypeComboBox.SelectedIndex = -1;
			PhysicalSignalFirstComboBox.SelectedIndex = -1;
			PhysicalSignalLastComboBox.SelectedIndex = -1;
			LogicalSignalNameTextBox.Text = "";
		}

		private void OnElectronicSystemConnected(object sender, EventArgs e)
		{
            // Without a window handle BeginInvoke cannot be used, so the grid refresh is skipped;
            // the setup below still runs.
            if (IsHandleCreated)
            {
                BeginInvoke(Connected);
            }

            m_logical_signal_manager = m_electronic_system.SignalManager;
			// Detaching and then attaching keeps one subscription per event over repeated
			// connects.
			m_logical_signal_manager.LogicalSignalAdded -= LogicalSignalAdded;
			m_logical_signal_manager.LogicalSignalRemoved -= LogicalSignalRemoved;
			m_logical_signal_manager.LogicalSignalAdded += LogicalSignalAdded;
			m_logical_signal_manager.LogicalSignalRemoved += LogicalSignalRemoved;
			// The detector is built anew so that it reflects the current electronic configuration.
			m_physical_signal_detector = new ivF1PhysicalSignalDetector(new ivF1PhysicalSignalModuleProvider(m_electronic_system.F1Configuration.ElectronicConfiguration));

			// Reconnecting calls these again. The columns are guarded by a count check, the
			// handlers are attached once and the combo boxes are filled anew.
			InitializeDatagridView();
			InitializeComboboxes();
			InitializePictureBox();
		}

		private void OnElectronicSystemDisconnected(object sender, EventArgs e)
		{
            // Without a handle the grid is left as it is.
            if (IsHandleCreated)
            {
                BeginInvoke(Disconnected);
            }
		}

		protected override void Dispose(bool disposing)
		{
			// components holds the description tooltip, which is created with it as its container.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the grid with Remove on the left and the Add New form on the right,
		/// both on a dark panel that fills the control. It also wires the Add, Remove and
		/// type-selection events.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.LogicalSignalsDataGridView = new System.Windows.Forms.DataGridView();
            this.AddButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LogicalSignalDescriptionInfoPictureBox = new System.Windows.Forms.PictureBox();
            this.PhysicalSignalLastLabel = new System.Windows.Forms.Label();
            this.PhysicalSignalFirstLabel = new System.Windows.Forms.Label();
            this.PhysicalSignalLastComboBox = new System.Windows.Forms.ComboBox();
            this.PhysicalSignalFirstComboBox = new System.Windows.Forms.ComboBox();
            this.PhysicalSignalLabel = new System.Windows.Forms.Label();
            this.LogicalSignalNameTextBox = new System.Windows.Forms.TextBox();
            this.LogicalSignalNameLabel = new System.Windows.Forms.Label();
            this.LogicalSignalTypeLabel = new System.Windows.Forms.Label();
            this.LogicalSignalTypeComboBox = new System.Windows.Forms.ComboBox();
            this.LogicalSignalDescriptionToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogicalSignalsDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogicalSignalDescriptionInfoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox3.Controls.Add(this.RemoveButton);
            this.groupBox3.Controls.Add(this.LogicalSignalsDataGridView);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(8, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(556, 256);
            this.groupBox3.TabIndex = 29;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Logical Signals and Associated Physical Signals";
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
            // LogicalSignalsDataGridView
            // 
            this.LogicalSignalsDataGridView.AllowUserToAddRows = false;
            this.LogicalSignalsDataGridView.AllowUserToDeleteRows = false;
            this.LogicalSignalsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.LogicalSignalsDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.LogicalSignalsDataGridView.Location = new System.Drawing.Point(12, 19);
            this.LogicalSignalsDataGridView.Name = "LogicalSignalsDataGridView";
            this.LogicalSignalsDataGridView.Size = new System.Drawing.Size(529, 188);
            this.LogicalSignalsDataGridView.TabIndex = 0;
            // 
            // AddButton
            // 
            this.AddButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.AddButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AddButton.Image = global::ivF1.Properties.Resources.NewDocumentHS;
            this.AddButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AddButton.Location = new System.Drawing.Point(77, 212);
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
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(800, 276);
            this.panel1.TabIndex = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox1.Controls.Add(this.LogicalSignalDescriptionInfoPictureBox);
            this.groupBox1.Controls.Add(this.PhysicalSignalLastLabel);
            this.groupBox1.Controls.Add(this.PhysicalSignalFirstLabel);
            this.groupBox1.Controls.Add(this.PhysicalSignalLastComboBox);
            this.groupBox1.Controls.Add(this.PhysicalSignalFirstComboBox);
            this.groupBox1.Controls.Add(this.PhysicalSignalLabel);
            this.groupBox1.Controls.Add(this.LogicalSignalNameTextBox);
            this.groupBox1.Controls.Add(this.LogicalSignalNameLabel);
            this.groupBox1.Controls.Add(this.LogicalSignalTypeLabel);
            this.groupBox1.Controls.Add(this.LogicalSignalTypeComboBox);
            this.groupBox1.Controls.Add(this.AddButton);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(570, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(223, 256);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Add New";
            // 
            // LogicalSignalDescriptionInfoPictureBox
            // 
            this.LogicalSignalDescriptionInfoPictureBox.Location = new System.Drawing.Point(195, 34);
            this.LogicalSignalDescriptionInfoPictureBox.Name = "LogicalSignalDescriptionInfoPictureBox";
            this.LogicalSignalDescriptionInfoPictureBox.Size = new System.Drawing.Size(16, 16);
            this.LogicalSignalDescriptionInfoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LogicalSignalDescriptionInfoPictureBox.TabIndex = 22;
            this.LogicalSignalDescriptionInfoPictureBox.TabStop = false;
            // 
            // PhysicalSignalLastLabel
            // 
            this.PhysicalSignalLastLabel.AutoSize = true;
            this.PhysicalSignalLastLabel.Location = new System.Drawing.Point(17, 169);
            this.PhysicalSignalLastLabel.Name = "PhysicalSignalLastLabel";
            this.PhysicalSignalLastLabel.Size = new System.Drawing.Size(30, 13);
            this.PhysicalSignalLastLabel.TabIndex = 20;
            this.PhysicalSignalLastLabel.Text = "Last:";
            // 
            // PhysicalSignalFirstLabel
            // 
            this.PhysicalSignalFirstLabel.AutoSize = true;
            this.PhysicalSignalFirstLabel.Location = new System.Drawing.Point(18, 134);
            this.PhysicalSignalFirstLabel.Name = "PhysicalSignalFirstLabel";
            this.PhysicalSignalFirstLabel.Size = new System.Drawing.Size(29, 13);
            this.PhysicalSignalFirstLabel.TabIndex = 19;
            this.PhysicalSignalFirstLabel.Text = "First:";
            // 
            // PhysicalSignalLastComboBox
            // 
            this.PhysicalSignalLastComboBox.FormattingEnabled = true;
            this.PhysicalSignalLastComboBox.Location = new System.Drawing.Point(68, 166);
            this.PhysicalSignalLastComboBox.Name = "PhysicalSignalLastComboBox";
            this.PhysicalSignalLastComboBox.Size = new System.Drawing.Size(121, 21);
            this.PhysicalSignalLastComboBox.TabIndex = 18;
            // 
            // PhysicalSignalFirstComboBox
            // 
            this.PhysicalSignalFirstComboBox.FormattingEnabled = true;
            this.PhysicalSignalFirstComboBox.Location = new System.Drawing.Point(68, 131);
            this.PhysicalSignalFirstComboBox.Name = "PhysicalSignalFirstComboBox";
            this.PhysicalSignalFirstComboBox.Size = new System.Drawing.Size(121, 21);
            this.PhysicalSignalFirstComboBox.TabIndex = 17;
            // 
            // PhysicalSignalLabel
            // 
            this.PhysicalSignalLabel.AutoSize = true;
            this.PhysicalSignalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PhysicalSignalLabel.Location = new System.Drawing.Point(12, 105);
            this.PhysicalSignalLabel.Name = "PhysicalSignalLabel";
            this.PhysicalSignalLabel.Size = new System.Drawing.Size(93, 13);
            this.PhysicalSignalLabel.TabIndex = 16;
            this.PhysicalSignalLabel.Text = "Physical Signal";
            // 
            // LogicalSignalNameTextBox
            // 
            this.LogicalSignalNameTextBox.Location = new System.Drawing.Point(68, 63);
            this.LogicalSignalNameTextBox.Name = "LogicalSignalNameTextBox";
            this.LogicalSignalNameTextBox.Size = new System.Drawing.Size(121, 20);
            this.LogicalSignalNameTextBox.TabIndex = 15;
            // 
            // LogicalSignalNameLabel
            // 
            this.LogicalSignalNameLabel.AutoSize = true;
            this.LogicalSignalNameLabel.Location = new System.Drawing.Point(12, 66);
            this.LogicalSignalNameLabel.Name = "LogicalSignalNameLabel";
            this.LogicalSignalNameLabel.Size = new System.Drawing.Size(35, 13);
            this.LogicalSignalNameLabel.TabIndex = 14;
            this.LogicalSignalNameLabel.Text = "Name";
            // 
            // LogicalSignalTypeLabel
            // 
            this.LogicalSignalTypeLabel.AutoSize = true;
            this.LogicalSignalTypeLabel.Location = new System.Drawing.Point(16, 34);
            this.LogicalSignalTypeLabel.Name = "LogicalSignalTypeLabel";
            this.LogicalSignalTypeLabel.Size = new System.Drawing.Size(31, 13);
            this.LogicalSignalTypeLabel.TabIndex = 11;
            this.LogicalSignalTypeLabel.Text = "Type";
            // 
            // LogicalSignalTypeComboBox
            // 
            this.LogicalSignalTypeComboBox.FormattingEnabled = true;
            this.LogicalSignalTypeComboBox.Location = new System.Drawing.Point(68, 31);
            this.LogicalSignalTypeComboBox.Name = "LogicalSignalTypeComboBox";
            this.LogicalSignalTypeComboBox.Size = new System.Drawing.Size(121, 21);
            this.LogicalSignalTypeComboBox.TabIndex = 10;
            this.LogicalSignalTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.LogicalSignalTypeComboBox_SelectedIndexChanged);
            // 
            // LogicalSignalDescriptionToolTip
            // 
            this.LogicalSignalDescriptionToolTip.Tag = "pictureBox1";
            // 
            // ivF1LogicalSignalsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ivF1LogicalSignalsControl";
            this.Size = new System.Drawing.Size(800, 276);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogicalSignalsDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogicalSignalDescriptionInfoPictureBox)).EndInit();
            this.ResumeLayout(false);

		}

		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.DataGridView LogicalSignalsDataGridView;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label LogicalSignalTypeLabel;
		private System.Windows.Forms.ComboBox LogicalSignalTypeComboBox;
		private System.Windows.Forms.TextBox LogicalSignalNameTextBox;
		private System.Windows.Forms.Label LogicalSignalNameLabel;
		private System.Windows.Forms.Label PhysicalSignalLabel;
		private System.Windows.Forms.Label PhysicalSignalLastLabel;
		private System.Windows.Forms.Label PhysicalSignalFirstLabel;
		private System.Windows.Forms.ComboBox PhysicalSignalLastComboBox;
		private System.Windows.Forms.ComboBox PhysicalSignalFirstComboBox;
		private System.Windows.Forms.PictureBox LogicalSignalDescriptionInfoPictureBox;
		private System.Windows.Forms.ToolTip LogicalSignalDescriptionToolTip;
	}
}
