/*
 * A Windows Forms control for one channel: a number label, a button that toggles single mode, and
 * two 24-pixel connector images for TX and RX. Right-clicking either image opens one shared
 * context menu, built from the probe holder's modules, and its Tag records which image opened it
 * so the chosen probe goes to TX or RX. Each image depends on both its on flag and whether a probe
 * is assigned, so the probe setters reapply the stored flag to redraw. Owners are told through
 * SingleModeChanged and ProbeChanged, both raised with null event args.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using mutKernel;
using System.Drawing;

namespace ivF1
{
    [ToolboxItem(false)]
    public class ivFPR8AChannelControl : MutGUIKernel.ivCustomizableFormatUserControl
    {
        #region Members

        private string m_channel_id;

        private bool m_single;
        /// <summary>
        /// Stored so the ProbeTX setter can reapply the current on state when the probe changes.
        /// </summary>
        private bool m_tx_on;
        private bool m_rx_on;

        private mutProbeHolder m_probe_holder;
        private mutProbe m_probe;
        /// <summary>
        /// Probe on the TX connector; null means none is assigned and changes which "on" image is
        /// shown.
        /// </summary>
        private mutProbe m_probeTX;
        private mutProbe m_probeRX;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ConectorBttn;
        private System.Windows.Forms.Label NumberLabel;
        private System.Windows.Forms.PictureBox TXImage;
        private System.Windows.Forms.PictureBox RXImage;
        private System.Windows.Forms.ImageList ImageList;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ContextMenuStrip ProbeContextMenuStrip;

        #endregion

        #region Events

        public event EventHandler SingleModeChanged;
        public event EventHandler ProbeChanged;

        #endregion

        #region Constructor


        public ivFPR8AChannelControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Defaults go through the setters so the controls update, which is why
            // InitializeComponent must run first; with TX and RX on and no probes, both images
            // start as Lemo_On1.
            this.ChannelId = "1";

            this.Single = false;
            this.TX = true;
            this.RX = true;

            m_probe_holder = null;
            m_probe = null;
        }

        #endregion

        #region Properties

        public string ChannelId
        {
            set
            {
                m_channel_id = value;
                this.NumberLabel.Text = value;
            }
        }

        public bool Single
        {
            set
            {
                m_single = value;
                // Index 0 and 1 select the ImageList entries keyed "Contacto Pos1.png" and
                // "Contacto Pos2.png".
                this.ConectorBttn.ImageIndex = m_single ? 1 : 0;
            }
            get
            {
                return m_single;
            }
        }

        public bool TX
        {
            set
            {
                m_tx_on = value;
                // Three states: off shows Lemo, on with no probe shows Lemo_On1, on with a probe
                // shows Lemo_On.
                if (m_tx_on)
                {
                    if (m_probeTX == null)
                    {
                        this.TXImage.Image = global::ivF1.Properties.Resources.Lemo_On1;
                    }
                    else
                    {
                        this.TXImage.Image = global::ivF1.Properties.Resources.Lemo_On;
                    }
                }
                else
                {
                    this.TXImage.Image = global::ivF1.Properties.Resources.Lemo;
                }
            }
        }

        public bool RX
        {
            set
            {
                m_rx_on = value;
                if (m_rx_on)
                {
                    if (m_probeRX == null)
                    {
                        this.RXImage.Image = global::ivF1.Properties.Resources.Lemo_On1;
                    }
                    else
                    {
                        this.RXImage.Image = global::ivF1.Properties.Resources.Lemo_On;
                    }
                }
                else
                {
                    this.RXImage.Image = global::ivF1.Properties.Resources.Lemo;
                }
            }
        }

        public mutProbe ProbeTX
        {
            set
            {
                m_probeTX = value;
                // Reassigning the stored flag only redraws the image for the new probe; the on
                // state is unchanged.
                TX = m_tx_on;
            }
            get
            {
                return m_probeTX;
            }
        }

        public mutProbe ProbeRX
        {
            set
            {
                m_probeRX = value;
                RX = m_rx_on;
            }
            get
            {
                return m_probeRX;
            }
        }

        public mutProbeHolder ProbeHolder
        {
            set
            {
                m_probe_holder = value;
                // Setting null stores null but leaves the previous menu items in place.
                if (value != null)
                {
                    // Cleared first so setting a holder again does not duplicate entries.
                    this.ProbeContextMenuStrip.Items.Clear();

                    //** Create a dummy label
                    ToolStripLabel dl = new ToolStripLabel();
                    dl.Text = "Probes";
                    dl.Font = new Font("Lucida Console", 12, FontStyle.Bold);
                    dl.TextAlign = ContentAlignment.MiddleCenter;
                    // A label item has no click handler attached, so the header cannot select a
                    // probe.
                    this.ProbeContextMenuStrip.Items.Add(dl);


                    // One button per probe across all modules, in order; with modules holding 3
                    // and 2 probes, the menu gets the header plus 5 buttons.
                    for (int i = 0; i < m_probe_holder.ProbeModulesCount; i++)
                    {
                        mutProbeModule pm = m_probe_holder.ProbeModules(i);

                        for (int j = 0; j < pm.ProbesCount; j++)
                        {
                            mutProbe pb = pm.ProbesByIndex(j);

                            ToolStripButton b = new ToolStripButton();
                            b.Text = pb.Name;
                            // The Tag carries the probe itself, which OnMenuItemClick reads back
                            // when the button is clicked.
                            b.Tag = pb;
                            b.Click += new EventHandler(OnMenuItemClick);
                            this.ProbeContextMenuStrip.Items.Add(b);

                        }
                    }
                }
            }

            get
            {
                return m_probe_holder;
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the connector button is affected; right-clicking the images still opens the probe
        /// menu.
        /// </summary>
        public void EnableUI(bool enable)
        {
            ConectorBttn.Enabled = enable;
        }

        #endregion

        #region Private Methods

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // The probe goes to the image the menu was opened from, and that image is refreshed.
            if (this.ProbeContextMenuStrip.Tag == this.TXImage) ProbeTX = (sender as ToolStripButton).Tag as mutProbe;
            else ProbeRX = (sender as ToolStripButton).Tag as mutProbe;
            // Raised after the property setter has redrawn the image, and with null EventArgs, so
            // handlers must not read e.
            if (ProbeChanged != null)
            {
                ProbeChanged(this, null);
            }
        }

        public void TooltipReset()
        {
            // Clears the text on both images, so the next AddToolTip call starts from an empty
            // tooltip.
            this.ToolTip.RemoveAll();
        }

        public void AddToolTipTX(String text)
        {
            // GetToolTip gives an empty string when nothing is set, so calls accumulate lines:
            // adding "A" then "B" yields "A\nB\n".
            String current = this.ToolTip.GetToolTip(TXImage);
            text = current + text + "\n";
            this.ToolTip.SetToolTip(this.TXImage, text);
        }

        public void AddToolTipRX(String text)
         {
            String current = this.ToolTip.GetToolTip(RXImage);
            text = current + text + "\n";
            this.ToolTip.SetToolTip(this.RXImage, text);
        }

        #endregion

        #region Event Handlers

        private void OnConectorBttn(object sender, EventArgs e)
        {
            // Toggling through the property keeps the button image in step before listeners are
            // notified.
            this.Single = !this.Single;
            if (SingleModeChanged != null)
            {
                SingleModeChanged(this, null);
            }
        }

        #endregion

        private void OnRXImageMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The Tag must be set before Show because the click handler uses it to choose
                // between RX and TX.
                this.ProbeContextMenuStrip.Tag = this.RXImage;
                this.ProbeContextMenuStrip.Show(this.RXImage, e.Location);
            }
        }

        private void OnTXImageMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.ProbeContextMenuStrip.Tag = this.TXImage;
                this.ProbeContextMenuStrip.Show(this.TXImage, e.Location);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// The components container owns the ImageList, ToolTip and context menu, and disposing it
        /// disposes them; child controls are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both images start as Lemo here, and the constructor's TX and RX setters then replace
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivFPR8AChannelControl));
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.NumberLabel = new System.Windows.Forms.Label();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ProbeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RXImage = new System.Windows.Forms.PictureBox();
            this.TXImage = new System.Windows.Forms.PictureBox();
            this.ConectorBttn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.RXImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TXImage)).BeginInit();
            this.SuspendLayout();
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "Contacto Pos1.png");
            this.ImageList.Images.SetKeyName(1, "Contacto Pos2.png");
            // 
            // NumberLabel
            // 
            this.NumberLabel.AutoSize = true;
            this.NumberLabel.ForeColor = System.Drawing.Color.White;
            this.NumberLabel.Location = new System.Drawing.Point(6, 86);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(17, 16);
            this.NumberLabel.TabIndex = 3;
            this.NumberLabel.Text = "N";
            // 
            // ToolTip
            // 
            this.ToolTip.IsBalloon = true;
            this.ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ToolTip.ToolTipTitle = "Channels";
            // 
            // ProbeContextMenuStrip
            // 
            this.ProbeContextMenuStrip.Font = new System.Drawing.Font("Lucida Console", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProbeContextMenuStrip.Name = "ProbeContextMenuStrip";
            this.ProbeContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.ProbeContextMenuStrip.Text = "Probes";
            // 
            // RXImage
            // 
            this.RXImage.Image = global::ivF1.Properties.Resources.Lemo;
            this.RXImage.InitialImage = global::ivF1.Properties.Resources.Lemo;
            this.RXImage.Location = new System.Drawing.Point(0, 59);
            this.RXImage.Name = "RXImage";
            this.RXImage.Size = new System.Drawing.Size(24, 24);
            this.RXImage.TabIndex = 5;
            this.RXImage.TabStop = false;
            this.RXImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnRXImageMouseClick);
            // 
            // TXImage
            // 
            this.TXImage.Image = global::ivF1.Properties.Resources.Lemo;
            this.TXImage.Location = new System.Drawing.Point(0, 3);
            this.TXImage.Name = "TXImage";
            this.TXImage.Size = new System.Drawing.Size(24, 24);
            this.TXImage.TabIndex = 4;
            this.TXImage.TabStop = false;
            this.TXImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTXImageMouseClick);
            // 
            // ConectorBttn
            // 
            this.ConectorBttn.FlatAppearance.BorderSize = 0;
            this.ConectorBttn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.ConectorBttn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ConectorBttn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ConectorBttn.ImageIndex = 0;
            this.ConectorBttn.ImageList = this.ImageList;
            this.ConectorBttn.Location = new System.Drawing.Point(26, 9);
            this.ConectorBttn.Margin = new System.Windows.Forms.Padding(0);
            this.ConectorBttn.Name = "ConectorBttn";
            this.ConectorBttn.Size = new System.Drawing.Size(24, 72);
            this.ConectorBttn.TabIndex = 2;
            this.ConectorBttn.UseVisualStyleBackColor = false;
            this.ConectorBttn.Click += new System.EventHandler(this.OnConectorBttn);
            // 
            // ivFPR8AChannelControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.RXImage);
            this.Controls.Add(this.TXImage);
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.ConectorBttn);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivFPR8AChannelControl";
            this.Size = new System.Drawing.Size(56, 107);
            ((System.ComponentModel.ISupportInitialize)(this.RXImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TXImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
