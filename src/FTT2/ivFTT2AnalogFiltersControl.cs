/*
 * Shows and sets the high-pass analog filter frequency of the two receive channels of one board
 * through two drop-down lists. Setting ElectronicSystem subscribes to the command processor's
 * events for finished frequency sets, and Board must also be set before any handler or RefreshData
 * reaches the hardware. Picking an entry sends that value through the command processor, then
 * reads both channels back so the lists show what the board reports. The list index and the enum
 * value are used as the same number, so the order of names from the name provider has to match the
 * enum order.
 */
using System;
using ivCommands.Logic.Server;
using ivF1Commands.Entities;
using System.ComponentModel;
using System.Windows.Forms;
using ivF1.CommandServer;
using ivF1;

namespace ivF1.FTT2
{
    public class ivFTT2AnalogFiltersControl : UserControl
    {
        public ivFTT2AnalogFiltersControl()
        {
            InitializeComponent();
            // Both channels start at 0 Hz here until the first RefreshData reads the board.
            CurrentStatus = new Status() { Channel1Freq = F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T.FTT2_HPAF_0_HZ, Channel2Freq = F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T.FTT2_HPAF_0_HZ };
            InitializeComboBoxes();
        }

        private void InitializeComboBoxes()
        {
            HiighPassAnalogFilterFreqRx1.Items.AddRange(ivFTT2AnalogFilterFrequencyNameProvider.GetAllNames());
            HiighPassAnalogFilterFreqRx2.Items.AddRange(ivFTT2AnalogFilterFrequencyNameProvider.GetAllNames());
            // Setting SelectedIndex raises the change handlers, but during construction Board and
            // ElectronicSystem are still null, so Initialized is false and nothing is sent.
            HiighPassAnalogFilterFreqRx1.SelectedIndex = 0;
            HiighPassAnalogFilterFreqRx2.SelectedIndex = 0;
        }

        /// <summary>
        /// Both lists are created disabled in InitializeComponent, so they stay unusable until the
        /// owner calls this with true.
        /// </summary>
        public void EnableUI(bool enable)
        {
            HiighPassAnalogFilterFreqRx1.Enabled = enable;
            HiighPassAnalogFilterFreqRx2.Enabled = enable;
        }

        public void RefreshData()
        {
            if (Initialized == true)
            {
                ivF1CommandProcessor cmd_processor = ElectronicSystem.CommandServer.CommandProcessor;
                // Channel numbers 1 and 2 match the Rx 1 and Rx 2 lists, and the returned Value is
                // cast straight to the enum.
                CurrentStatus.Channel1Freq = (F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T)cmd_processor.GetHighPassAnalogFilterFrequency(Board.InfoModule.MAC, 1).Value;
                CurrentStatus.Channel2Freq = (F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T)cmd_processor.GetHighPassAnalogFilterFrequency(Board.InfoModule.MAC, 2).Value;
                // If the read index differs from the current selection, this raises the change
                // handler, which writes the value back and refreshes once more.
                HiighPassAnalogFilterFreqRx1.SelectedIndex = (int)CurrentStatus.Channel1Freq;
                HiighPassAnalogFilterFreqRx2.SelectedIndex = (int)CurrentStatus.Channel2Freq;                
            }
        }

        private void HiighPassAnalogFilterFreqRx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Initialized == true)
            {
                ivF1CommandProcessor cmd_processor = ElectronicSystem.CommandServer.CommandProcessor;
                CurrentStatus.Channel1Freq=(F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T)HiighPassAnalogFilterFreqRx1.SelectedIndex;
                // RefreshData then reads both channels, so the list ends up showing what the board
                // reports rather than only what was picked.
                cmd_processor.SetHighPassAnalogFilterFrequency(Board.InfoModule.MAC, 1,(int)CurrentStatus.Channel1Freq);              
                RefreshData();
            }
        }

        private void HiighPassAnalogFilterFreqRx2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Initialized == true)
            {
                ivF1CommandProcessor cmd_processor = ElectronicSystem.CommandServer.CommandProcessor;                
                CurrentStatus.Channel2Freq=(F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T)HiighPassAnalogFilterFreqRx2.SelectedIndex;
                cmd_processor.SetHighPassAnalogFilterFrequency(Board.InfoModule.MAC, 2, (int)CurrentStatus.Channel2Freq);              
                RefreshData();
            }
        }

        /// <summary>
        /// Refreshes when a set of the filter frequency finishes, so changes made elsewhere
        /// also show up in the panel.
        /// </summary>
        private void OnCommandFinished(object sender, ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e)
        {
            // The handler is registered for this command id in the ElectronicSystem setter, and
            // this check keeps any other id from causing a refresh.
            if (e.CommandId == ivF1CommandId.SetHighPassAnalogFilterFrequency)
            {
                RefreshData();
            }
        }

        private ivF1 m_electronic_system = null;
        /// <summary>
        /// Every hardware call in this control is gated on this, which is true only once both
        /// ElectronicSystem and Board are set.
        /// </summary>
        private bool Initialized
        {
            get { return ElectronicSystem != null && Board != null; }
        }
        public ivFTT2 Board { get; set; }
        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                // Assigning null unsubscribes OnCommandFinished from the current system before
                // dropping it.
                if (value == null)
                {
                    if (m_electronic_system != null)
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.SetHighPassAnalogFilterFrequency,OnCommandFinished);
                    m_electronic_system = null;                   
                }
                else
                {
                    m_electronic_system = value;
                    // From here on, each finished frequency set triggers RefreshData, whether it
                    // came from this panel or from elsewhere.
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.SetHighPassAnalogFilterFrequency, OnCommandFinished);
                }
            }
        }


        /// <summary>
        /// Readonly fixes only the reference, and its properties change on every refresh and
        /// selection.
        /// </summary>
        public readonly Status CurrentStatus;
        public class Status
        {
            public F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T Channel1Freq { get; set; }
            public F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T Channel2Freq { get; set; }
        }

        private IContainer components = null;
        private GroupBox groupBoxHighPassFilter;
        private Label label6;
        private Label label5;
        private ComboBox HiighPassAnalogFilterFreqRx2;
        private ComboBox HiighPassAnalogFilterFreqRx1;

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
            this.groupBoxHighPassFilter = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.HiighPassAnalogFilterFreqRx2 = new System.Windows.Forms.ComboBox();
            this.HiighPassAnalogFilterFreqRx1 = new System.Windows.Forms.ComboBox();
            this.groupBoxHighPassFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxHighPassFilter
            // 
            this.groupBoxHighPassFilter.Controls.Add(this.label6);
            this.groupBoxHighPassFilter.Controls.Add(this.label5);
            this.groupBoxHighPassFilter.Controls.Add(this.HiighPassAnalogFilterFreqRx2);
            this.groupBoxHighPassFilter.Controls.Add(this.HiighPassAnalogFilterFreqRx1);
            this.groupBoxHighPassFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxHighPassFilter.ForeColor = System.Drawing.SystemColors.Control;
            this.groupBoxHighPassFilter.Location = new System.Drawing.Point(0, 0);
            this.groupBoxHighPassFilter.Name = "groupBoxHighPassFilter";
            this.groupBoxHighPassFilter.Size = new System.Drawing.Size(251, 150);
            this.groupBoxHighPassFilter.TabIndex = 30;
            this.groupBoxHighPassFilter.TabStop = false;
            this.groupBoxHighPassFilter.Text = "High Pass Analog Filter Frequency";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(17, 79);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 20);
            this.label6.TabIndex = 24;
            this.label6.Text = "Rx 2";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(17, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 20);
            this.label5.TabIndex = 24;
            this.label5.Text = "Rx 1";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HiighPassAnalogFilterFreqRx2
            // 
            this.HiighPassAnalogFilterFreqRx2.BackColor = System.Drawing.Color.Black;
            this.HiighPassAnalogFilterFreqRx2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HiighPassAnalogFilterFreqRx2.Enabled = false;
            this.HiighPassAnalogFilterFreqRx2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HiighPassAnalogFilterFreqRx2.ForeColor = System.Drawing.Color.White;
            this.HiighPassAnalogFilterFreqRx2.Location = new System.Drawing.Point(73, 78);
            this.HiighPassAnalogFilterFreqRx2.Name = "HiighPassAnalogFilterFreqRx2";
            this.HiighPassAnalogFilterFreqRx2.Size = new System.Drawing.Size(95, 21);
            this.HiighPassAnalogFilterFreqRx2.TabIndex = 24;
            this.HiighPassAnalogFilterFreqRx2.SelectedIndexChanged += new System.EventHandler(this.HiighPassAnalogFilterFreqRx2_SelectedIndexChanged);
            // 
            // HiighPassAnalogFilterFreqRx1
            // 
            this.HiighPassAnalogFilterFreqRx1.BackColor = System.Drawing.Color.Black;
            this.HiighPassAnalogFilterFreqRx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HiighPassAnalogFilterFreqRx1.Enabled = false;
            this.HiighPassAnalogFilterFreqRx1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HiighPassAnalogFilterFreqRx1.ForeColor = System.Drawing.Color.White;
            this.HiighPassAnalogFilterFreqRx1.Location = new System.Drawing.Point(73, 34);
            this.HiighPassAnalogFilterFreqRx1.Name = "HiighPassAnalogFilterFreqRx1";
            this.HiighPassAnalogFilterFreqRx1.Size = new System.Drawing.Size(95, 21);
            this.HiighPassAnalogFilterFreqRx1.TabIndex = 22;
            this.HiighPassAnalogFilterFreqRx1.SelectedIndexChanged += new System.EventHandler(this.HiighPassAnalogFilterFreqRx1_SelectedIndexChanged);
            // 
            // ivFTT2AnalogFiltersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.groupBoxHighPassFilter);
            this.Name = "ivFTT2AnalogFiltersControl";
            this.Size = new System.Drawing.Size(251, 150);
            this.groupBoxHighPassFilter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
