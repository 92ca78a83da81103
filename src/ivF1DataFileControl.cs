namespace ivF1
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using C1.Win.C1TrueDBGrid;
    using ivAcquisitionUT.Acquisition;
    using ivKernel;
    using mutApplication;
    using mutKernel;
    using WeifenLuo.WinFormsUI.Docking;

    [ToolboxItem(false)]
    public class ivF1DataFileControl : UserControl, ivPanelControl
    {
        public Icon Icon { get; set; }

        public string Caption { get; set; }
        public DockState DockState { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public PanelGoup GroupType { get; set; }


        private ivF1 m_electronic_system = null;
        private DriveInfo m_info_driver;
        private System.ComponentModel.IContainer components;

        public ivAcquisitionSystem ElectronicSystem
        {
            get { return (ivAcquisitionSystem)m_electronic_system; }
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.PhysicalChannelsCreated -= OnPhisicalChannelsCreated;

                        m_electronic_system.ActivePhysicalChannelPropertiesChanged -= OnActivePhysicalChannelPropertiesChanged;

                        m_electronic_system.AfterProgram -= OnProgrammed;

                        if (m_electronic_system.AcquisitionManager is ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager)
                        {
                            ivAcquisitionStoreManager AcquisitionStoreManager = (ivAcquisitionStoreManager)m_electronic_system.AcquisitionManager;
                            AcquisitionStoreManager.AfterRecordStart -= OnRecordingStarted;
                            AcquisitionStoreManager.RecordStopped -= OnRecordingStopped;
                            AcquisitionStoreManager.RecordPaused -= OnRecordingPaused;
                            AcquisitionStoreManager.RecordResumed -= OnRecordingResumed;
                        }
                    }

                    m_electronic_system = null;
                    return;
                }

                m_electronic_system = (ivF1)value;

                // register to the physical channels event
                m_electronic_system.PhysicalChannelsCreated += OnPhisicalChannelsCreated;

                // register to the active physical channel properties changed event to meet display changes event from the settings interface
                m_electronic_system.ActivePhysicalChannelPropertiesChanged += OnActivePhysicalChannelPropertiesChanged;

                // register the "program" event to reflect new project configuration
                m_electronic_system.AfterProgram += OnProgrammed;


                this.FileFolderComboBox.Text = this.m_electronic_system.AcquisitionManager.Planning.DirectoryPaths.DataPath;


                FillMetaChannelsGrid();


                // register to the record state change to disable changes during record times
                if (m_electronic_system.AcquisitionManager is ivAcquisitionStoreManager)
                {
                    ivAcquisitionStoreManager AcquisitionStoreManager = (ivAcquisitionStoreManager)m_electronic_system.AcquisitionManager;
                    AcquisitionStoreManager.AfterRecordStart += OnRecordingStarted;
                    AcquisitionStoreManager.RecordStopped += OnRecordingStopped;
                    AcquisitionStoreManager.RecordPaused += OnRecordingPaused;
                    AcquisitionStoreManager.RecordResumed += OnRecordingResumed;
                }
            }
        }

        private void OnProgrammed(object sender, EventArgs e)
        {
            // fill the grid when program the instrument
            FillMetaChannelsGrid();
        }


        private void OnRecordingResumed(object sender, EventArgs e)
        {
        }


        private void OnRecordingPaused(object sender, EventArgs e)
        {
        }


        private void OnRecordingStopped(object sender, EventArgs e)
        {
            MetaChannelGrid.Enabled = true;
        }


        private void OnRecordingStarted(object sender, EventArgs e)
        {
            MetaChannelGrid.Enabled = false;
        }


        public ivF1DataFileControl()
        {
            Caption = "Data Files";
            DockState = DockState.DockRightAutoHide;
            GroupType = PanelGoup.Operation;
            LargeImage = global::ivF1.Properties.Resources.hard_disk1;
            this.InitializeComponent();

            // Reset grid data source before suspending data binding to prevent caption from displaying the dataview count and retrain grid datasource
            this.MetaChannelGrid.DataSource = null;
            this.MetaChannelGrid.DataMember = null;
            this.MetaChannelGrid.SetDataBinding();
        }


        private void FillMetaChannelsGrid()
        {
            this.MetaChannelGrid.Rows.Clear();
            if (null == m_electronic_system)
            {
                return;
            }

            int RowIndex;
            foreach (mutAppProject applicationProject in m_electronic_system.AcquisitionManager.AcquisitionProjects)
            {
                ivF1MetaChannel metachannel = (ivF1MetaChannel) applicationProject.MetaChannel;
                RowIndex = this.MetaChannelGrid.AddRows(1);
                this.MetaChannelGrid[RowIndex, 0] = applicationProject.Name;
                this.MetaChannelGrid[RowIndex, 1] = metachannel.Technique;
                this.MetaChannelGrid[RowIndex, 2] = metachannel.Store;
                this.MetaChannelGrid[RowIndex, 3] = metachannel.Reconstruction;
                this.MetaChannelGrid[RowIndex, 4] = Path.GetFileName(metachannel.FileName);
            }

            this.m_info_driver = new DriveInfo(Directory.GetDirectoryRoot(m_electronic_system.AcquisitionManager.Planning.DirectoryPaths.DataPath));
        }


        private void OnActivePhysicalChannelPropertiesChanged(object sender, ivPhysicalChannelEventsArgs eventargs)
        {
            switch (eventargs.Changed)
            {
                case ivPhysicalChannel.Changes.GateB1Start:
                    FillMetaChannelsGrid();
                    break;
                default:
                    break;
            }
        }


        // fill the grid when a physical channel is inserted from the data
        private void OnPhisicalChannelsCreated(object sender, EventArgs e)
        {
            FillMetaChannelsGrid();
        }


        private void OnMetaChannelGridAfterColEdit(object sender, ColEventArgs e)
        {
            if (null == m_electronic_system)
            {
                return;
            }

            ivF1MetaChannel current_metachannel = (ivF1MetaChannel) m_electronic_system.AcquisitionManager.AcquisitionProjects[MetaChannelGrid.Row].MetaChannel;

            switch (e.ColIndex)
            {
                case 0: // idproject name has changed
                    current_metachannel.Project.Name = (string) MetaChannelGrid[MetaChannelGrid.Row, e.ColIndex];
                    string dataPath = current_metachannel.Project.DirectoryPaths.DataPath;
                    if (!string.IsNullOrEmpty(current_metachannel.Project.Piece.Identifier))
                    {
                        dataPath += "\\" + current_metachannel.Project.Piece.Identifier;
                    }
                    if (!string.IsNullOrEmpty(current_metachannel.Project.InspectionPlanning.DataFolder))
                    {
                        dataPath += "\\" + current_metachannel.Project.InspectionPlanning.DataFolder;
                    }
                    current_metachannel.FileName = string.Format("{0}\\{1}.{2}.iaf", dataPath,
                                                                    current_metachannel.Project.Name, current_metachannel.Technique.ToString());
                    this.MetaChannelGrid[this.MetaChannelGrid.Row, 4] = Path.GetFileName(current_metachannel.FileName);
                    break;
                case 1: // technique no longer edited with this control
                    break;
                case 2:
                    current_metachannel.Store = (bool) this.MetaChannelGrid[this.MetaChannelGrid.Row, e.ColIndex];
                    break;
                case 3:
                    current_metachannel.Reconstruction = (bool) this.MetaChannelGrid[this.MetaChannelGrid.Row, e.ColIndex];
                    break;
                default:
                    break;
            }
        }


        private void OnOpenFolder(object sender, EventArgs e)
        {
            // Ouvrir la boite de dialogue
            if (!string.IsNullOrEmpty(this.FileFolderComboBox.Text) && Directory.Exists(this.FileFolderComboBox.Text))
            {
                this.OpenFolderDialog.SelectedPath = FileFolderComboBox.Text;
            }
            else if (m_electronic_system.AcquisitionManager.Planning.DirectoryPaths.DataPath != null && System.IO.Directory.Exists(m_electronic_system.AcquisitionManager.Planning.DirectoryPaths.DataPath))
            {
                this.OpenFolderDialog.SelectedPath = m_electronic_system.AcquisitionManager.Planning.DirectoryPaths.DataPath;
            }
            else
            {
                this.OpenFolderDialog.SelectedPath = Application.StartupPath + "\\Data";
            }

            // s'il y a ok
            if (this.OpenFolderDialog.ShowDialog() == DialogResult.OK)
            {
                this.FileFolderComboBox.Text = this.OpenFolderDialog.SelectedPath;

                UpdateDataPath(this.OpenFolderDialog.SelectedPath);
            }
        }

        // update the data path because the user choose one
        private void OnFileFolderChangeCommitted(object sender, EventArgs e)
        {
            // si chemin valide
            if (!string.IsNullOrEmpty(this.FileFolderComboBox.Text) && System.IO.Directory.Exists(this.FileFolderComboBox.Text))
            {
                UpdateDataPath(this.FileFolderComboBox.Text);
            }
        }


        // update the data path because the user hit the return key
        private void OnFileFolderKeyDown(object sender, KeyEventArgs e)
        {
            // si touche retour et chemin valide
            if ((e.KeyCode == Keys.Return) && !string.IsNullOrEmpty(this.FileFolderComboBox.Text) && System.IO.Directory.Exists(this.FileFolderComboBox.Text))
            {
                UpdateDataPath(this.FileFolderComboBox.Text);
            }
        }


        private void UpdateDataPath(string path)
        {
            // update the physicalChannel data path
            m_electronic_system.AcquisitionManager.Planning.DirectoryPaths.DataPath = path;

            // update channels procedure data path
            foreach (mutAppProject applicationProject in m_electronic_system.AcquisitionManager.AcquisitionProjects)
            {
                // update the Procedure data path
                applicationProject.DirectoryPaths.DataPath = path;

                // and then the file name
                ivF1MetaChannel metachannel = (ivF1MetaChannel) applicationProject.MetaChannel;

                string subFolder = metachannel.Project.DirectoryPaths.DataPath + "\\" + metachannel.Project.Piece.Identifier;
                string dataPath = metachannel.Project.DirectoryPaths.DataPath;
                if (!string.IsNullOrEmpty(metachannel.Project.Piece.Identifier))
                {
                    dataPath = subFolder;
                }

                if (!String.IsNullOrEmpty(metachannel.Project.Piece.Identifier) && !Directory.Exists(subFolder))
                {
                    Directory.CreateDirectory(subFolder);
                }

                subFolder = dataPath + "\\" + metachannel.Project.InspectionPlanning.DataFolder;
                if (!string.IsNullOrEmpty(metachannel.Project.InspectionPlanning.DataFolder))
                {
                    dataPath = subFolder;
                }

                if (!String.IsNullOrEmpty(metachannel.Project.InspectionPlanning.DataFolder) && !Directory.Exists(subFolder))
                {
                    Directory.CreateDirectory(subFolder);
                }

                metachannel.FileName = string.Format("{0}\\{1}.{2}.iaf", dataPath, applicationProject.Name, metachannel.Technique.ToString());
            }

            // update the grid
            FillMetaChannelsGrid();
        }


        private void OnTimerRecording(object sender, EventArgs e)
        {

        }

        private void OnValidateDataFiles(object sender, EventArgs e)
        {
        }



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


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1DataFileControl));
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.MetaChannelGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.OpenFolderButton = new System.Windows.Forms.PictureBox();
            this.FileFolderComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.OpenFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.TimerRecording = new System.Windows.Forms.Timer(this.components);
            this.TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MetaChannelGrid)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OpenFolderButton)).BeginInit();
            this.SuspendLayout();


            this.TableLayoutPanel.ColumnCount = 1;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.Controls.Add(this.MetaChannelGrid, 0, 1);
            this.TableLayoutPanel.Controls.Add(this.panel1, 0, 0);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 2;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(608, 218);
            this.TableLayoutPanel.TabIndex = 0;

            this.MetaChannelGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.MetaChannelGrid.Caption = "Files";
            this.MetaChannelGrid.CaptionHeight = 17;
            this.MetaChannelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MetaChannelGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MetaChannelGrid.ForeColor = System.Drawing.Color.White;
            this.MetaChannelGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.MetaChannelGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("MetaChannelGrid.Images"))));
            this.MetaChannelGrid.Location = new System.Drawing.Point(3, 53);
            this.MetaChannelGrid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.MetaChannelGrid.Name = "MetaChannelGrid";
            this.MetaChannelGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.MetaChannelGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.MetaChannelGrid.PreviewInfo.ZoomFactor = 75;
            this.MetaChannelGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("MetaChannelGrid.PrintInfo.PageSettings")));
            this.MetaChannelGrid.RowHeight = 17;
            this.MetaChannelGrid.Size = new System.Drawing.Size(602, 162);
            this.MetaChannelGrid.TabIndex = 2;
            this.MetaChannelGrid.TabStop = false;
            this.MetaChannelGrid.Text = "c1TrueDBGrid1";
            this.MetaChannelGrid.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Black;
            this.MetaChannelGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnMetaChannelGridAfterColEdit);
            this.MetaChannelGrid.PropBag = resources.GetString("MetaChannelGrid.PropBag");

            this.panel1.Controls.Add(this.OpenFolderButton);
            this.panel1.Controls.Add(this.FileFolderComboBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(602, 44);
            this.panel1.TabIndex = 3;

            this.OpenFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.OpenFolderButton.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.OpenFolderButton.Enabled = false;
            this.OpenFolderButton.Image = global::ivF1.Properties.Resources.OpenFile;
            this.OpenFolderButton.Location = new System.Drawing.Point(553, 5);
            this.OpenFolderButton.Margin = new System.Windows.Forms.Padding(9, 8, 3, 3);
            this.OpenFolderButton.Name = "OpenFolderButton";
            this.OpenFolderButton.Size = new System.Drawing.Size(36, 36);
            this.OpenFolderButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.OpenFolderButton.TabIndex = 15;
            this.OpenFolderButton.TabStop = false;
            this.OpenFolderButton.Visible = false;
            this.OpenFolderButton.Click += new System.EventHandler(this.OnOpenFolder);

            this.FileFolderComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.FileFolderComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.FileFolderComboBox.Enabled = false;
            this.FileFolderComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileFolderComboBox.FormattingEnabled = true;
            this.FileFolderComboBox.Location = new System.Drawing.Point(109, 9);
            this.FileFolderComboBox.Name = "FileFolderComboBox";
            this.FileFolderComboBox.Size = new System.Drawing.Size(432, 26);
            this.FileFolderComboBox.TabIndex = 14;
            this.FileFolderComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnFileFolderChangeCommitted);
            this.FileFolderComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFileFolderKeyDown);

            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Data directory";

            this.OpenFolderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.TimerRecording.Interval = 500;
            this.TimerRecording.Tick += new System.EventHandler(this.OnTimerRecording);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.TableLayoutPanel);
            this.Name = "ivF1DataFileControl";
            this.Size = new System.Drawing.Size(608, 218);
            this.TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MetaChannelGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OpenFolderButton)).EndInit();
            this.ResumeLayout(false);
        }


        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private C1TrueDBGrid MetaChannelGrid;
        private Panel panel1;
        private Label label1;
        private ComboBox FileFolderComboBox;
        private PictureBox OpenFolderButton;
        private FolderBrowserDialog OpenFolderDialog;
        private Timer TimerRecording;
    }
}
