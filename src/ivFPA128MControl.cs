using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mutKernel;
using ivF1.FPA128M;

namespace ivF1
{
    /// <summary>
    /// FPA128M board tab: the probes placed on the board's pins and the electronic (per-element)
    /// equalisation.
    /// </summary>
    [ToolboxItem(false)]
    public class ivFPA128MControl : ivF1AcquisitionSystemControl, ivF1ArrayProbeHelper
    {
        private mutProbeHolder m_probe_holder = null;
        private ivFPA128M m_board = null;
        private uint m_board_id;

        private Label StatusLabel;
        private DataGridView ProbesGrid;
        private Button ButtonAddProbe;
        private Button ButtonModifyProbe;
        private Button ButtonRemoveProbe;
        private ivFPA128MElectronicEqualisationControl m_equalisation_control;

        public mutProbeHolder ProbeHolder
        {
            get { return m_probe_holder; }
            set { m_probe_holder = value; }
        }

        public CreateElectronicEqualisationChannelDelegate CreateElectronicEqualisationChannelDelegate
        {
            get { return m_equalisation_control.ElectronicEqualisationChannelCreated; }
            set { m_equalisation_control.ElectronicEqualisationChannelCreated = value; }
        }

        public DeleteElectronicEqualisationChannelDelegate DeleteElectronicEqualisationChannelDelegate
        {
            get { return m_equalisation_control.ElectronicEqualisationChannelDeleted; }
            set { m_equalisation_control.ElectronicEqualisationChannelDeleted = value; }
        }

        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system as ivF1; }
            set
            {
                // Null detaches the handlers from the current system before clearing it.
                if (value == null)
                {
                    if (m_electronic_system != null)
                    {
                        m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);
                        m_electronic_system.Disconnected -= new EventHandler(OnElectronicSystemDisconnected);
                        m_electronic_system.AfterProgram -= new EventHandler(OnElectronicSystemProgrammed);
                    }
                    m_electronic_system = null;
                }
                else
                {
                    m_electronic_system = value;
                    m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                    m_electronic_system.Disconnected += new EventHandler(OnElectronicSystemDisconnected);
                    m_electronic_system.AfterProgram += new EventHandler(OnElectronicSystemProgrammed);
                }
                m_equalisation_control.ElectronicSystem = value;
            }
        }

        public ivFPA128M Board
        {
            get { return m_board; }
        }

        public uint FPA128MBoardId
        {
            get { return m_board_id; }
            set
            {
                m_board_id = value;

                if (m_electronic_system == null)
                    return;

                // The equalisation control, which has the same system, looks the board up, enables
                // its UI and refreshes; the board is taken from it, so only this control's own part
                // is done here. When the id is not found, m_board becomes null and the UI is
                // disabled.
                m_equalisation_control.FPA128MBoardId = value;
                m_board = m_equalisation_control.Board;

                EnableProbesUI(m_board != null);

                RefreshProbes();
            }
        }

        public ivFPA128MControl()
        {
            InitializeComponent();

            Connected = new EventHandler(OnConnected);
            Disconnected = new EventHandler(OnDisconnected);
        }

        private void OnElectronicSystemDisconnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(Disconnected);
        }

        private void OnElectronicSystemConnected(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(Connected);
        }

        void OnConnected(object sender, EventArgs e)
        {
            EnableUI(true);
            if (m_board == null)
                return;
            FPA128MBoardId = m_board_id;
        }

        void OnDisconnected(object sender, EventArgs e)
        {
            EnableUI(false);
        }

        void OnElectronicSystemProgrammed(object sender, EventArgs e)
        {
            if (m_board == null)
                return;
            RefreshValues();
        }

        public void EnableUI(bool enable)
        {
            EnableProbesUI(enable);
            m_equalisation_control.EnableUI(enable);
        }

        private void EnableProbesUI(bool enable)
        {
            ProbesGrid.Enabled = enable;
            ButtonAddProbe.Enabled = enable;
            ButtonModifyProbe.Enabled = enable;
            ButtonRemoveProbe.Enabled = enable;
        }

        public void RefreshValues()
        {
            RefreshProbes();
            if (m_board != null)
                m_equalisation_control.RefreshValues();
        }

        private void RefreshProbes()
        {
            ProbesGrid.Rows.Clear();

            if (m_board == null)
                return;

            StatusLabel.Text = string.Format("TX enabled: {0}    High voltage off: {1}    Pulser voltage: {2} V", m_board.GlobalTXEnable, m_board.HighVoltageOff, m_board.PulserVoltage);
            // Pins are shown one-based, so a stored range 0..15 appears as 1..16.
            foreach (ivF1ArrayProbe probe in m_board.Probes)
            {
                ProbesGrid.Rows.Add(probe.Probe == null ? probe.ProbeId.ToString() : probe.Probe.Name + "/ " + probe.Probe.Item,
                                    probe.PinRange.GetMinElement() + 1, probe.PinRange.GetMaxElement() + 1);
            }
        }

        public void UpdateLastFrame()
        {
            m_equalisation_control.UpdateLastFrame();
        }

        #region ivF1ArrayProbeHelper

        public List<mutProbe> GetAvailableProbes()
        {
            List<mutProbe> probes = new List<mutProbe>();
            if (m_probe_holder == null)
                return probes;
            for (int j = 0; j < m_probe_holder.ProbeModulesCount; j++)
            {
                mutProbeModule pmod = m_probe_holder.ProbeModules(j);
                for (int k = 0; k < pmod.ProbesCount; k++)
                    probes.Add(pmod.ProbesByIndex(k));
            }
            return probes;
        }

        public int GetNumberOfConnectors()
        {
            return m_board.NumberOfChannels;
        }

        public bool IsRangeAvailable(int minPin, int maxPin, ivF1ArrayProbe excludedProbe)
        {
            return m_board.IsRangeAvailable(minPin, maxPin, excludedProbe);
        }

        #endregion

        #region GUI events

        private ivF1ArrayProbe SelectedProbe()
        {
            if (ProbesGrid.CurrentCell == null || ProbesGrid.CurrentCell.RowIndex >= m_board.Probes.Count)
                return null;
            return m_board.Probes[ProbesGrid.CurrentCell.RowIndex];
        }

        private void OnProbesChanged()
        {
            RefreshValues();
            m_electronic_system.OnProbeConnexionChange();
        }

        private void OnButtonAddProbe(object sender, EventArgs e)
        {
            if (m_board == null)
                return;
            if (!m_board.CheckAreThereFreePins())
            {
                CustomControls.MessageForm.ShowMessageForm(this, "There are no free connectors.");
                return;
            }
            ivF1ArrayProbeForm form = new ivF1ArrayProbeForm(this);
            form.ShowDialog(this);
            if (form.Result == null)
                return;
            m_board.Probes.Add(form.Result.Probe);
            OnProbesChanged();
        }

        private void OnButtonModifyProbe(object sender, EventArgs e)
        {
            ivF1ArrayProbe probe = m_board == null ? null : SelectedProbe();
            if (probe == null)
                return;
            ivF1ArrayProbeForm form = new ivF1ArrayProbeForm(this, probe);
            form.ShowDialog(this);
            if (form.Result == null || !(form.Result.HasProbeChanged || form.Result.HasRangeChanged))
                return;
            m_board.ReplaceProbe(probe, form.Result.Probe);
            OnProbesChanged();
        }

        private void OnButtonRemoveProbe(object sender, EventArgs e)
        {
            ivF1ArrayProbe probe = m_board == null ? null : SelectedProbe();
            if (probe == null)
                return;
            m_board.Probes.Remove(probe);
            OnProbesChanged();
        }

        #endregion

        private void InitializeComponent()
        {
            Color back = Color.FromArgb(64, 64, 64);
            StatusLabel = new Label { Dock = DockStyle.Top, Height = 24, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleLeft };
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            TabPage probesPage = new TabPage("Probes") { BackColor = back };
            TabPage equalisationPage = new TabPage("Electronic equalisation") { BackColor = back };

            ProbesGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersVisible = false,
                MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = back };
            ProbesGrid.Columns.Add("Probe", "Probe");
            ProbesGrid.Columns.Add("From", "Pinout from");
            ProbesGrid.Columns.Add("To", "Pinout to");
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 110, FlowDirection = FlowDirection.TopDown };
            ButtonAddProbe = new Button { Text = "Add", Image = global::ivF1.Properties.Resources.NewDocumentHS, TextImageRelation = TextImageRelation.ImageBeforeText, Size = new Size(100, 32) };
            ButtonAddProbe.Click += OnButtonAddProbe;
            ButtonModifyProbe = new Button { Text = "Modify", Size = new Size(100, 32) };
            ButtonModifyProbe.Click += OnButtonModifyProbe;
            ButtonRemoveProbe = new Button { Text = "Remove", Image = global::ivF1.Properties.Resources.DeleteHS, TextImageRelation = TextImageRelation.ImageBeforeText, Size = new Size(100, 32) };
            ButtonRemoveProbe.Click += OnButtonRemoveProbe;
            buttons.Controls.AddRange(new Control[] { ButtonAddProbe, ButtonModifyProbe, ButtonRemoveProbe });
            probesPage.Controls.Add(ProbesGrid);
            probesPage.Controls.Add(buttons);

            m_equalisation_control = new ivFPA128MElectronicEqualisationControl { Dock = DockStyle.Fill };
            equalisationPage.Controls.Add(m_equalisation_control);

            tabs.TabPages.Add(probesPage);
            tabs.TabPages.Add(equalisationPage);

            this.BackColor = back;
            this.Controls.Add(tabs);
            this.Controls.Add(StatusLabel);
            this.Name = "ivFPA128MControl";
            this.Size = new Size(740, 400);
        }
    }
}
