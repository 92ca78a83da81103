/*
 * A WinForms user control for one channel. It shows a number label, a connector button that
 * switches between single and non-single mode, and two connector images for TX and RX whose
 * picture shows whether that side is on and whether it has a probe. Right-clicking an image opens
 * a menu built from the probe holder, and picking an entry assigns that probe to the side the menu
 * was opened from. The menu's Tag records which image opened it, so it is set just before the menu
 * is shown. Tooltip text builds up line by line for each image until TooltipReset clears it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MutGUIKernel;
using ivKernel;
using mutKernel;

namespace ivF1
{
    [ToolboxItem(false)]
    public class ivFPR8ChannelControl : ivCustomizableFormatUserControl
    {
        /// <summary>
        /// Raised after the connector button has flipped Single, with this control as sender and
        /// null event arguments.
        /// </summary>
        public event EventHandler SingleModeChanged;
        /// <summary>
        /// Raised after a menu pick has assigned the TX or RX probe, even when the same probe is
        /// picked again; the event arguments are null.
        /// </summary>
        public event EventHandler ProbeChanged;

        public string ChannelId
        {
            // Write-only; the id is both stored and shown in the label.
            set { m_channel_id = value; NumberLabel.Text = value; }
        }

        public bool Single
        {
            get { return m_single; }
            set
            {
                m_single = value;

                // Image 0 or 1 of the two-image ImageList, so the button picture follows the mode.
                ConectorBttn.ImageIndex = m_single ? 1 : 0;
            }
        }

        public bool TX{
            set
            {
                m_tx_on = value;
                // Three pictures are possible: Lemo when off whatever the probe, Lemo_On1 when on
                // with no probe, and Lemo_On when on with a probe.
                if (m_tx_on)
                {
                    if (m_probeTX == null)
                        TXImage.Image = Properties.Resources.Lemo_On1;
                    else
                        TXImage.Image = Properties.Resources.Lemo_On;
                }
                else
                {
                    TXImage.Image = Properties.Resources.Lemo;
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
                        RXImage.Image = Properties.Resources.Lemo_On1;
                    else
                        RXImage.Image = Properties.Resources.Lemo_On;
                }
                else
                {
                    RXImage.Image = Properties.Resources.Lemo;
                }
            }
        }

        
        public mutProbe ProbeTX
        {
            get { return m_probeTX; }
            // Setting TX again with its stored value redraws the image for the new probe without
            // changing the on/off state.
            set { m_probeTX = value; this.TX = m_tx_on; }
        }

        public mutProbe ProbeRX
        {
            get { return m_probeRX; }
            set { m_probeRX = value; this.RX = m_rx_on; }
        }


        public mutProbeHolder ProbeHolder
        {
            get { return m_probe_holder; }
            set
            {
                m_probe_holder = value;

                // A null holder is stored, but the menu keeps whatever items it already had.
                if (value != null)
                {
                    // Clearing first keeps entries from doubling when a holder is assigned more
                    // than once.
                    ProbeContextMenuStrip.Items.Clear();

                    ToolStripLabel item1 = new ToolStripLabel();
                    item1.Text = "Probes";
                    item1.Font = new Font("Lucida Console", 12, FontStyle.Bold);
                    item1.TextAlign = ContentAlignment.MiddleCenter;
                    ProbeContextMenuStrip.Items.Add(item1);

                    // Probes from all modules are listed in one flat run after the header. For
                    // example, two modules with 3 and 1 probes give a header plus 4 buttons, and
                    // each button's Tag carries its probe.
                    for (int i=0; i<m_probe_holder.ProbeModulesCount; i++)
                    {
                        mutProbeModule module = m_probe_holder.ProbeModules(i);
                        for (int j = 0; j < module.ProbesCount; j++)
                        {
                            mutProbe probe = module.ProbesByIndex(j);
                            ToolStripButton item = new ToolStripButton();
                            item.Text = probe.Name;
                            item.Tag = probe;
                            item.Click += new System.EventHandler(this.OnMenuItemClick);
                            ProbeContextMenuStrip.Items.Add(item);
                        }
                    }
                }
            }
        }

        public void EnableUI(bool enable)
        {
            // Only the connector button is affected; the right-click probe menus stay available.
            ConectorBttn.Enabled = enable;
        }


        void OnMenuItemClick(object sender, EventArgs e)
        {
            // The probe goes to the image the menu was opened from, and that image is refreshed.
            if (ProbeContextMenuStrip.Tag == TXImage) ProbeTX = (sender as ToolStripButton).Tag as mutProbe;
            else ProbeRX = (sender as ToolStripButton).Tag as mutProbe;
            if (ProbeChanged != null)
                ProbeChanged(this, null);
        }


        public void TooltipReset()
        {
            ToolTip.RemoveAll();
        }

        public void AddToolTipTX(string text)
        {
            string old_txt = ToolTip.GetToolTip(TXImage);
            // Each call adds one line, so adding "A" and then "B" gives "A\nB\n".
            text = old_txt + text + "\n";
            ToolTip.SetToolTip(TXImage, text);
        }

        public void AddToolTipRX(string text)
        {
            string old_txt = ToolTip.GetToolTip(RXImage);
            text = old_txt + text + "\n";
            ToolTip.SetToolTip(RXImage, text);
        }

        string m_channel_id;
        bool m_single;
        bool m_tx_on;
        bool m_rx_on;
        

        mutProbeHolder m_probe_holder;
        mutProbe m_probeTX;
        mutProbe m_probeRX;

        public ivFPR8ChannelControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The defaults go through the properties so that the label and the images match the
            // fields. With TX and RX on and no probes, both images show Lemo_On1.
            ChannelId = "1";
            Single = false;
            TX = true;
            RX = true;
            m_probe_holder = null;
            m_probeTX = null;
            m_probeRX = null;
        }

        






        private void OnConectorBttn(object sender, EventArgs e)
        {
            // Single is flipped before the event is raised, so handlers read the new mode.
            Single = !Single;
            if (SingleModeChanged != null)
                SingleModeChanged(this, null);
        }

        private void OnRXImageMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // OnMenuItemClick reads this Tag to send the chosen probe to RX; anything other
                // than TXImage is treated as RX.
                ProbeContextMenuStrip.Tag = RXImage;
                ProbeContextMenuStrip.Show(RXImage, e.Location);
            }
        }

        private void OnTXImageMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ProbeContextMenuStrip.Tag = TXImage;
                ProbeContextMenuStrip.Show(TXImage, e.Location);
            }
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the ImageList, the ToolTip and the context menu, so
            // disposing it releases them along with the control.
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button ConectorBttn;
        private System.Windows.Forms.Label NumberLabel;
        private System.Windows.Forms.ImageList ImageList;
        private System.Windows.Forms.PictureBox TXImage;
        private System.Windows.Forms.PictureBox RXImage;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ContextMenuStrip ProbeContextMenuStrip;
        
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ivFPR8ChannelControl));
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
            // ivFPR8ChannelControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.RXImage);
            this.Controls.Add(this.TXImage);
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.ConectorBttn);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.Name = "ivFPR8ChannelControl";
            this.Size = new System.Drawing.Size(56, 107);
            ((System.ComponentModel.ISupportInitialize)(this.RXImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TXImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
