// Stand-in for the host application's framework (ivGUIKernel): the base control of acquisition-system panels and the
// host panels the plug-in shows (channels, echoes, cursor measures, TOFD parameters).
using System;
using System.Drawing;
using System.Windows.Forms;
using mutKernel;
using ivKernel;

namespace ivGUIKernel
{
    /// <summary>A UserControl bound to an acquisition system of type T.</summary>
    public class ivAcquisitionSystemControl<T> : UserControl where T : ivAcquisitionSystem
    {
        protected T m_electronic_system;
        /// <summary>Handlers a derived panel sets, run (on the panel's thread) when the system connects or disconnects.</summary>
        protected EventHandler Connected;
        protected EventHandler Disconnected;

        public virtual T ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }
    }

    /// <summary>A host panel that shows the state of the acquisition system's physical channels.</summary>
    public class ivHostPanel : UserControl, ivPanelControl
    {
        protected ivAcquisitionSystem m_electronic_system;
        protected readonly ListBox m_list = new ListBox();

        public ivHostPanel(string caption)
        {
            Caption = caption;
            Name = caption;
            m_list.Dock = DockStyle.Fill;
            Controls.Add(m_list);
            GroupType = PanelGoup.Acquisition;
        }

        public Icon Icon { get; set; }
        public string Caption { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public PanelGoup GroupType { get; set; }

        public virtual ivAcquisitionSystem ElectronicSystem
        {
            get { return m_electronic_system; }
            set
            {
                if (m_electronic_system != null)
                {
                    m_electronic_system.PhysicalChannelsCreated -= OnSystemChanged;
                    m_electronic_system.ActivePhysicalChannelChanged -= OnSystemChanged;
                }
                m_electronic_system = value;
                if (m_electronic_system != null)
                {
                    m_electronic_system.PhysicalChannelsCreated += OnSystemChanged;
                    m_electronic_system.ActivePhysicalChannelChanged += OnSystemChanged;
                }
                RefreshLastFrame();
            }
        }

        private void OnSystemChanged(object sender, EventArgs e)
        {
            if (InvokeRequired) BeginInvoke(new Action(RefreshLastFrame));
            else RefreshLastFrame();
        }

        public virtual void UpdateLastFrame() { }

        /// <summary>Lists the text of each line again.</summary>
        public virtual void RefreshLastFrame()
        {
            m_list.BeginUpdate();
            m_list.Items.Clear();
            if (m_electronic_system != null)
                foreach (string line in GetLines()) m_list.Items.Add(line);
            m_list.EndUpdate();
        }

        protected virtual System.Collections.Generic.IEnumerable<string> GetLines()
        {
            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
                yield return (i == m_electronic_system.ActivePhysicalChannel ? "> " : "  ") + m_electronic_system.PhysicalChannels[i].Name;
        }
    }

    /// <summary>The list of physical channels; the active one is marked.</summary>
    public class ivChannelsControl : ivHostPanel
    {
        public ivChannelsControl() : base("Channels") { }
    }

    /// <summary>The echoes the gates of the active channel select.</summary>
    public class ivEchoesControl : ivHostPanel
    {
        private readonly ComboBox m_hw_gates = new ComboBox();
        private readonly ComboBox m_sw_gates = new ComboBox();

        public ivEchoesControl() : base("Echoes")
        {
            m_hw_gates.Dock = DockStyle.Top;
            m_sw_gates.Dock = DockStyle.Top;
            m_hw_gates.DropDownStyle = ComboBoxStyle.DropDownList;
            m_sw_gates.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(m_sw_gates);
            Controls.Add(m_hw_gates);
        }

        private mutChannel ActiveChannel()
        {
            if (m_electronic_system == null) return null;
            int active = m_electronic_system.ActivePhysicalChannel;
            if (active < 0 || active >= m_electronic_system.PhysicalChannels.Count) return null;
            ivPhysicalChannel pch = m_electronic_system.PhysicalChannels[active];
            if (pch.Scan == null || pch.ActiveShot < 0 || pch.ActiveShot >= pch.Scan.Shots.Count) return null;
            ivFocalLaw law = pch.Scan.Shots[pch.ActiveShot].FocalLawRX as ivFocalLaw;
            return law == null || law.LogicalChannels.Count == 0 ? null : law.LogicalChannels[0].Channel;
        }

        /// <summary>One item per echo of each hardware gate of the active channel.</summary>
        public void FillHWGatesEchoesSelection()
        {
            mutChannel channel = ActiveChannel();
            FillGatesEchoesSelection(m_hw_gates, "HW", channel == null ? 0 : channel.GatesHWCount, g => channel.GatesHW(g));
        }

        /// <summary>One item per echo of each software gate of the active channel.</summary>
        public void FillSWGatesEchoesSelection()
        {
            mutChannel channel = ActiveChannel();
            FillGatesEchoesSelection(m_sw_gates, "SW", channel == null ? 0 : channel.GatesSWCount, g => channel.GatesSW(g));
        }

        /// <summary>Lists in box one item per echo of each of the count gates.</summary>
        private static void FillGatesEchoesSelection(ComboBox box, string kind, int count, Func<int, mutGate> gate)
        {
            box.Items.Clear();
            for (int g = 0; g < count; g++)
                for (int e = 0; e < gate(g).EchoesNumber; e++)
                    box.Items.Add(string.Format("{0} gate {1} echo {2}", kind, g + 1, e + 1));
        }
    }

    /// <summary>The measures between the cursors of the active channel.</summary>
    public class ivCursorsMeasuresControl : ivHostPanel
    {
        public ivCursorsMeasuresControl() : base("Cursors measures") { }
    }

    /// <summary>Edits the TOFD geometry (probe separation, depth) of a channel and shows the sound path it gives.</summary>
    public class ivTOFDParametersControl : UserControl
    {
        private readonly GroupBox m_group = new GroupBox();
        private readonly NumericUpDown m_separation = new NumericUpDown();
        private readonly NumericUpDown m_depth = new NumericUpDown();
        private readonly Label m_distance = new Label();
        private bool m_refreshing;

        public event EventHandler DistanceChanged;

        public ivTOFDParametersControl()
        {
            m_group.Text = "TOFD";
            m_group.Dock = DockStyle.Fill;
            foreach (NumericUpDown edit in new[] { m_depth, m_separation })
            {
                edit.Dock = DockStyle.Top;
                edit.DecimalPlaces = 2;
                edit.Maximum = 100000;
                edit.ValueChanged += OnValueChanged;
            }
            m_distance.Dock = DockStyle.Top;
            m_group.Controls.Add(m_distance);
            m_group.Controls.Add(m_depth);
            m_group.Controls.Add(m_separation);
            Controls.Add(m_group);
        }

        public bool EnableGroup { get { return m_group.Enabled; } set { m_group.Enabled = value; } }
        public ivACQChannel Channel { get; set; }
        public mutMeasureUnits Units { get; set; }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (m_refreshing || Channel == null) return;
            Channel.TOFDParameters.ProbeSeparation = (double)m_separation.Value;
            Channel.TOFDParameters.Depth = (double)m_depth.Value;
            Channel.TOFDParameters.Compute();
            m_distance.Text = Channel.TOFDParameters.Distance.ToString("F2");
            DistanceChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Shows the channel's parameters again.</summary>
        public void RefreshParameters(bool enable)
        {
            EnableGroup = enable;
            if (Channel == null) return;
            m_refreshing = true;
            m_separation.Value = (decimal)Math.Max(0, Math.Min(100000, Channel.TOFDParameters.ProbeSeparation));
            m_depth.Value = (decimal)Math.Max(0, Math.Min(100000, Channel.TOFDParameters.Depth));
            m_distance.Text = Channel.TOFDParameters.Distance.ToString("F2");
            m_refreshing = false;
        }
    }
}
