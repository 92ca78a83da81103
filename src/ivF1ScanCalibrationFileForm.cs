/*
 * A dialog that either loads a scan calibration file into an existing ivF1ScanCalibration or saves
 * that calibration to a .scal file, with checkboxes choosing which kinds of data take part. The
 * path button runs a file dialog and builds m_calibration_file: in load mode it is read from the
 * chosen file, in save mode it is built from m_calibration. The same handler enables and checks
 * the option boxes. OK then combines the checked boxes into an options flag set and either copies
 * from the file into the calibration or writes the file. The mode in IsLoadForm drives both
 * handlers, so it should not change after a file has been picked.
 */
namespace ivF1
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CustomControls;

    using global::ivF1.FPA128M;

    public class ivF1ScanCalibrationFileForm : Form
    {
        private IContainer components;
        private Button ButtonCancel;
        private Button ButtonOk;
        private GroupBox groupBoxLoadSaveScan;
        private Button buttonPath;
        private TextBox textBoxPath;
        private Label label2;
        private CheckBox checkBoxGainCorretion;
        private Label labelSaveLoad;
        private CheckBox checkBoxSoundPathOrigin;
        private CheckBox checkBoxBaseDelay;
        private CheckBox checkBoxDelayCorrection;

        /// <summary>
        /// The calibration that loading writes into and saving reads from. Only the two-argument
        /// constructor sets it; the parameterless one leaves it null.
        /// </summary>
        private ivF1ScanCalibration m_calibration;

        /// <summary>
        /// Built by buttonPath_Click and set back to null whenever path selection fails.
        /// ButtonOk_Click refuses to proceed while it is null.
        /// </summary>
        private ivF1ScanCalibrationFile m_calibration_file;

        /// <summary>
        /// Setting this always runs UpdateSaveLoad, so the title, group caption and OK image follow
        /// the mode at once.
        /// </summary>
        public bool IsLoadForm
        {
            get { return m_isLoadForm; }
            set
            {
                m_isLoadForm = value;
                UpdateSaveLoad();
            }
        } private bool m_isLoadForm = true;

        private System.DirectoryServices.DirectoryEntry directoryEntry1;

        private CheckBox checkBoxCalibrated;

        /// <summary>
        /// Explains why the path box turned red; buttonPath_Click clears it at the start of each
        /// new selection.
        /// </summary>
        private ToolTip m_tool_tip = new ToolTip();

        /// <summary>
        /// Starts in load mode with no calibration attached.
        /// </summary>
        public ivF1ScanCalibrationFileForm()
        {
            this.InitializeComponent();

            m_calibration = null;
            this.IsLoadForm = true;
        }

        public ivF1ScanCalibrationFileForm(ivF1ScanCalibration calibration, bool load)
        {
            this.InitializeComponent();

            // The check runs after InitializeComponent, so the controls are already created when
            // the exception is thrown.
            if (calibration == null) throw new ArgumentNullException("calibration");

            m_calibration = calibration;
            // Goes through the property rather than the field so the captions match the requested
            // mode.
            this.IsLoadForm = load;
        }

        /// <summary>
        /// Example: with m_isLoadForm false, the window and group box both read "Save Scan
        /// Calibration" and OK shows the Save image.
        /// </summary>
        private void UpdateSaveLoad()
        {
            this.Text = (m_isLoadForm ? "Load" : "Save") + " Scan Calibration";
            this.groupBoxLoadSaveScan.Text = this.Text;

            this.ButtonOk.Image = m_isLoadForm ? Properties.Resources.folder3 : Properties.Resources.Save;
        }

        /// <summary>
        /// The guards run in order: a path was chosen, then the file exists (load only), then a
        /// file object was built. Only after all three pass is any data touched.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.textBoxPath.Text))
            {
                MessageForm.ShowMessageForm(this, "Select a path for the file");
                return;
            }

            // In save mode the target file need not exist yet.
            if (this.IsLoadForm && !System.IO.File.Exists(this.textBoxPath.Text))
            {
                MessageForm.ShowMessageForm(this, "The file path is not valid");
                return;
            }

            if (m_calibration_file == null)
            {
                MessageForm.ShowMessageForm(this, "Please, select a file to " + (IsLoadForm ? "load" : "save") + " the calibration");
                return;
            }

            // Each checked box adds its flag with |=. For example, Delay Correction and Gain
            // Correction checked give DELAY_CORRECTION | GAIN_CORRECTION, and nothing checked
            // leaves NONE.
            ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions options = ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.NONE;
            if (this.checkBoxBaseDelay.Checked) options |= ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.BASE_DELAY;
            if (this.checkBoxDelayCorrection.Checked) options |= ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.DELAY_CORRECTION;
            if (this.checkBoxGainCorretion.Checked) options |= ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.GAIN_CORRECTION;
            if (this.checkBoxSoundPathOrigin.Checked) options |= ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.SOUND_PATH_ORIGIN;
            if (this.checkBoxCalibrated.Checked) options |= ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.CALIBRATED;

            bool correct = true;
            if (this.IsLoadForm)
            {
                // Going by the prompts, a positive result means the file has more shots than the
                // scan and a negative one fewer. If the user answers No, correct stays true, so
                // the dialog closes without copying anything.
                int comp = m_calibration_file.Compare(m_calibration);
                if (comp > 0)
                {
                    if (MessageForm.ShowMessageForm(this, "The file has more shots than the current scan. The remaining shots will be ignored. Continue?", "Warning",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        correct = m_calibration.CopyDataFromScanCalibrationFile(m_calibration_file, options);
                    }
                }
                else if (comp < 0)
                {
                    if (MessageForm.ShowMessageForm(this, "The file has less shots than the current scan. Only the first " + m_calibration_file.Shots.Count + " shots will be modified. Continue?", "Warning",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        correct = correct = m_calibration.CopyDataFromScanCalibrationFile(m_calibration_file, options);
                    }
                }
                else
                {
                    correct = correct = m_calibration.CopyDataFromScanCalibrationFile(m_calibration_file, options);
                }
            }
            else
            {
                // Saving uses the same options, so only the checked kinds of data are passed to
                // the file writer.
                correct = m_calibration_file.SaveToFile(options, this.textBoxPath.Text);
            }

            // On failure the dialog stays open, so the user can change the options or the path and
            // try again.
            if (!correct)
            {
                MessageForm.ShowMessageForm(this, "There has been an error while trying to {0} the calibration", (IsLoadForm ? "load" : "save"));
                return;
            }

            this.Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clears the red highlight and tooltip first, so the error state only reflects the new
        /// selection.
        /// </summary>
        private void buttonPath_Click(object sender, EventArgs e)
        {
            this.textBoxPath.BackColor = System.Drawing.SystemColors.Control;
            m_tool_tip.SetToolTip(textBoxPath, "");
            m_tool_tip.Hide(this);

            if (this.IsLoadForm)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.CheckFileExists = true;
                dlg.Filter = "Scan Calibration (*.scal)|*.scal;";

                // The dialog result is not checked. A cancelled dialog leaves FileName empty, so
                // the previous path is kept and then validated and read again.
                dlg.ShowDialog();

                if (!String.IsNullOrEmpty(dlg.FileName))
                {
                    this.textBoxPath.Text = dlg.FileName;
                }

                // Also catches a previously chosen file that has since been removed. Clearing
                // m_calibration_file makes OK refuse.
                if (!System.IO.File.Exists(this.textBoxPath.Text))
                {
                    textBoxPath.BackColor = System.Drawing.Color.Red;
                    m_tool_tip.SetToolTip(textBoxPath, "The file path is not valid");
                    m_calibration_file = null;
                    return;
                }

                try
                {
                    // Any exception while reading or probing the file is treated as a wrong format
                    // by the catch below.
                    m_calibration_file = new ivF1ScanCalibrationFile(this.textBoxPath.Text);

                    // A box is enabled only when the file holds that kind of data. Base delay
                    // starts unchecked even when available, while the other kinds start checked.
                    if (m_calibration_file.IsAvailableInfo(ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.BASE_DELAY))
                    {
                        this.checkBoxBaseDelay.Enabled = true;
                        this.checkBoxBaseDelay.Checked = false;
                    }
                    else
                    {
                        this.checkBoxBaseDelay.Enabled = false;
                        this.checkBoxBaseDelay.Checked = false;
                    }

                    if (m_calibration_file.IsAvailableInfo(ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.DELAY_CORRECTION))
                    {
                        this.checkBoxDelayCorrection.Enabled = true;
                        this.checkBoxDelayCorrection.Checked = true;
                    }
                    else
                    {
                        this.checkBoxDelayCorrection.Enabled = false;
                        this.checkBoxDelayCorrection.Checked = false;
                    }

                    if (m_calibration_file.IsAvailableInfo(ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.GAIN_CORRECTION))
                    {
                        this.checkBoxGainCorretion.Enabled = true;
                        this.checkBoxGainCorretion.Checked = true;
                    }
                    else
                    {
                        this.checkBoxGainCorretion.Enabled = false;
                        this.checkBoxGainCorretion.Checked = false;
                    }

                    if (m_calibration_file.IsAvailableInfo(ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.SOUND_PATH_ORIGIN))
                    {
                        this.checkBoxSoundPathOrigin.Enabled = true;
                        this.checkBoxSoundPathOrigin.Checked = true;
                    }
                    else
                    {
                        this.checkBoxSoundPathOrigin.Enabled = false;
                        this.checkBoxSoundPathOrigin.Checked = false;
                    }

                    if (m_calibration_file.IsAvailableInfo(ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.CALIBRATED))
                    {
                        this.checkBoxCalibrated.Enabled = true;
                        this.checkBoxCalibrated.Checked = true;
                    }
                    else
                    {
                        this.checkBoxCalibrated.Enabled = false;
                        this.checkBoxCalibrated.Checked = false;
                    }
                }
                catch
                {
                    // Nulling the file object makes OK refuse until a readable file is chosen.
                    textBoxPath.BackColor = System.Drawing.Color.Red;
                    m_tool_tip.SetToolTip(textBoxPath, "Format of the selected file is wrong");
                    m_calibration_file = null;
                }
            }
            else
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.CheckPathExists = true;
                dlg.Filter = "Scan Calibration (*.scal)|*.scal;";

                dlg.ShowDialog();

                if (!String.IsNullOrEmpty(dlg.FileName))
                {
                    this.textBoxPath.Text = dlg.FileName;
                }

                // Only reached when the dialog was cancelled and no path had been chosen before.
                if (String.IsNullOrEmpty(this.textBoxPath.Text))
                {
                    textBoxPath.BackColor = System.Drawing.Color.Red;
                    m_tool_tip.SetToolTip(textBoxPath, "Select a file");
                    m_calibration_file = null;
                    return;
                }

                // The file object is built from m_calibration here, so it uses the calibration the
                // form currently holds.
                m_calibration_file = new ivF1ScanCalibrationFile(m_calibration);

                // In save mode every option is offered. The defaults match load mode: base delay
                // off, everything else on.
                this.checkBoxBaseDelay.Enabled = true;
                this.checkBoxBaseDelay.Checked = false;

                this.checkBoxDelayCorrection.Enabled = true;
                this.checkBoxDelayCorrection.Checked = true;

                this.checkBoxGainCorretion.Enabled = true;
                this.checkBoxGainCorretion.Checked = true;

                this.checkBoxSoundPathOrigin.Enabled = true;
                this.checkBoxSoundPathOrigin.Checked = true;

                this.checkBoxCalibrated.Enabled = true;
                this.checkBoxCalibrated.Checked = true;
            }
        }

        /// <summary>
        /// Releases the designer components container before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every option checkbox starts disabled and stays so until a path is
        /// selected, and OK starts with the load image until UpdateSaveLoad replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivF1ScanCalibrationFileForm));
            this.groupBoxLoadSaveScan = new System.Windows.Forms.GroupBox();
            this.checkBoxSoundPathOrigin = new System.Windows.Forms.CheckBox();
            this.checkBoxBaseDelay = new System.Windows.Forms.CheckBox();
            this.checkBoxDelayCorrection = new System.Windows.Forms.CheckBox();
            this.checkBoxGainCorretion = new System.Windows.Forms.CheckBox();
            this.labelSaveLoad = new System.Windows.Forms.Label();
            this.buttonPath = new System.Windows.Forms.Button();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.checkBoxCalibrated = new System.Windows.Forms.CheckBox();
            this.groupBoxLoadSaveScan.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLoadSaveScan
            // 
            this.groupBoxLoadSaveScan.Controls.Add(this.checkBoxCalibrated);
            this.groupBoxLoadSaveScan.Controls.Add(this.checkBoxSoundPathOrigin);
            this.groupBoxLoadSaveScan.Controls.Add(this.checkBoxBaseDelay);
            this.groupBoxLoadSaveScan.Controls.Add(this.checkBoxDelayCorrection);
            this.groupBoxLoadSaveScan.Controls.Add(this.checkBoxGainCorretion);
            this.groupBoxLoadSaveScan.Controls.Add(this.labelSaveLoad);
            this.groupBoxLoadSaveScan.Controls.Add(this.buttonPath);
            this.groupBoxLoadSaveScan.Controls.Add(this.textBoxPath);
            this.groupBoxLoadSaveScan.Controls.Add(this.label2);
            this.groupBoxLoadSaveScan.Controls.Add(this.ButtonCancel);
            this.groupBoxLoadSaveScan.Controls.Add(this.ButtonOk);
            this.groupBoxLoadSaveScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxLoadSaveScan.ForeColor = System.Drawing.Color.Snow;
            this.groupBoxLoadSaveScan.Location = new System.Drawing.Point(5, 5);
            this.groupBoxLoadSaveScan.Name = "groupBoxLoadSaveScan";
            this.groupBoxLoadSaveScan.Size = new System.Drawing.Size(386, 259);
            this.groupBoxLoadSaveScan.TabIndex = 7;
            this.groupBoxLoadSaveScan.TabStop = false;
            this.groupBoxLoadSaveScan.Text = "Load Scan calibration";
            // 
            // checkBoxSoundPathOrigin
            // 
            this.checkBoxSoundPathOrigin.AutoSize = true;
            this.checkBoxSoundPathOrigin.Enabled = false;
            this.checkBoxSoundPathOrigin.Location = new System.Drawing.Point(57, 168);
            this.checkBoxSoundPathOrigin.Name = "checkBoxSoundPathOrigin";
            this.checkBoxSoundPathOrigin.Size = new System.Drawing.Size(112, 17);
            this.checkBoxSoundPathOrigin.TabIndex = 16;
            this.checkBoxSoundPathOrigin.Text = "Sound Path Origin";
            this.checkBoxSoundPathOrigin.UseVisualStyleBackColor = true;
            // 
            // checkBoxBaseDelay
            // 
            this.checkBoxBaseDelay.AutoSize = true;
            this.checkBoxBaseDelay.Enabled = false;
            this.checkBoxBaseDelay.Location = new System.Drawing.Point(57, 145);
            this.checkBoxBaseDelay.Name = "checkBoxBaseDelay";
            this.checkBoxBaseDelay.Size = new System.Drawing.Size(80, 17);
            this.checkBoxBaseDelay.TabIndex = 15;
            this.checkBoxBaseDelay.Text = "Base Delay";
            this.checkBoxBaseDelay.UseVisualStyleBackColor = true;
            // 
            // checkBoxDelayCorrection
            // 
            this.checkBoxDelayCorrection.AutoSize = true;
            this.checkBoxDelayCorrection.Enabled = false;
            this.checkBoxDelayCorrection.Location = new System.Drawing.Point(57, 122);
            this.checkBoxDelayCorrection.Name = "checkBoxDelayCorrection";
            this.checkBoxDelayCorrection.Size = new System.Drawing.Size(104, 17);
            this.checkBoxDelayCorrection.TabIndex = 14;
            this.checkBoxDelayCorrection.Text = "Delay Correction";
            this.checkBoxDelayCorrection.UseVisualStyleBackColor = true;
            // 
            // checkBoxGainCorretion
            // 
            this.checkBoxGainCorretion.AutoSize = true;
            this.checkBoxGainCorretion.Enabled = false;
            this.checkBoxGainCorretion.Location = new System.Drawing.Point(57, 99);
            this.checkBoxGainCorretion.Name = "checkBoxGainCorretion";
            this.checkBoxGainCorretion.Size = new System.Drawing.Size(99, 17);
            this.checkBoxGainCorretion.TabIndex = 13;
            this.checkBoxGainCorretion.Text = "Gain Correction";
            this.checkBoxGainCorretion.UseVisualStyleBackColor = true;
            // 
            // labelSaveLoad
            // 
            this.labelSaveLoad.AutoSize = true;
            this.labelSaveLoad.Location = new System.Drawing.Point(19, 70);
            this.labelSaveLoad.Name = "labelSaveLoad";
            this.labelSaveLoad.Size = new System.Drawing.Size(118, 13);
            this.labelSaveLoad.TabIndex = 12;
            this.labelSaveLoad.Text = "Information to be saved";
            // 
            // buttonPath
            // 
            this.buttonPath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonPath.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPath.Location = new System.Drawing.Point(322, 27);
            this.buttonPath.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new System.Drawing.Size(27, 20);
            this.buttonPath.TabIndex = 11;
            this.buttonPath.Text = "...";
            this.buttonPath.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new System.EventHandler(this.buttonPath_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPath.Location = new System.Drawing.Point(72, 27);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ReadOnly = true;
            this.textBoxPath.Size = new System.Drawing.Size(247, 20);
            this.textBoxPath.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "File path:";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonCancel.Image = global::ivF1.Properties.Resources.DeleteHS;
            this.ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonCancel.Location = new System.Drawing.Point(194, 214);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(70, 32);
            this.ButtonCancel.TabIndex = 6;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOk
            // 
            this.ButtonOk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonOk.Image = global::ivF1.Properties.Resources.folder3;
            this.ButtonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonOk.Location = new System.Drawing.Point(113, 214);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(70, 32);
            this.ButtonOk.TabIndex = 5;
            this.ButtonOk.Text = "Ok";
            this.ButtonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // checkBoxCalibrated
            // 
            this.checkBoxCalibrated.AutoSize = true;
            this.checkBoxCalibrated.Enabled = false;
            this.checkBoxCalibrated.Location = new System.Drawing.Point(57, 191);
            this.checkBoxCalibrated.Name = "checkBoxCalibrated";
            this.checkBoxCalibrated.Size = new System.Drawing.Size(73, 17);
            this.checkBoxCalibrated.TabIndex = 17;
            this.checkBoxCalibrated.Text = "Calibrated";
            this.checkBoxCalibrated.UseVisualStyleBackColor = true;
            // 
            // ivF1ScanCalibrationFileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(396, 269);
            this.Controls.Add(this.groupBoxLoadSaveScan);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ivF1ScanCalibrationFileForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "Load Scan Calibration";
            this.groupBoxLoadSaveScan.ResumeLayout(false);
            this.groupBoxLoadSaveScan.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
