/*
 * A dialog for adding or editing a probe: the user picks one of the helper's available probes and
 * a one-based connector range, and Ok checks the choice before storing it in Result and closing.
 * When an existing ivF1ArrayProbe is passed, the form is in modify mode. The combo box and both
 * spinners then start from that probe, and it is handed to the helper's availability check and to
 * the result. Result stays null after Cancel or closing the window, so callers should test it
 * after the dialog returns. ivF1ArrayProbeFormResult compares the old and new probe to report what
 * changed.
 */
using System;
using System.Windows.Forms;
using ivF1.Properties;
using System.Collections.Generic;
using static ivKernel.ivDataScan;
using mutKernel;

namespace ivF1.FPA128M
{
    /// <summary>
    /// Form to edit and add probes of the FPA128M
    /// </summary>
    public partial class ivF1ArrayProbeForm : Form
    {
        #region public properties

        /// <summary>
        /// Set only when Ok passes every check; it stays null after Cancel, after closing the
        /// window, or after an Ok that failed validation.
        /// </summary>
        public ivF1ArrayProbeFormResult Result { get; private set; }

        /// <summary>
        /// True when no existing probe was given, which means the form is adding a probe rather
        /// than modifying one.
        /// </summary>
        public bool NewProbe
        {
            get
            {
                return m_current_probe == null;
            }
        }
        #endregion

        #region contructors
        public ivF1ArrayProbeForm(ivF1ArrayProbeHelper helper) : this(helper, null) { }

        /// <summary>
        /// probe may be null, which means add mode. Both fields must be set before InitControls,
        /// because it reads m_helper and NewProbe.
        /// </summary>
        public ivF1ArrayProbeForm(ivF1ArrayProbeHelper helper, ivF1ArrayProbe probe)
        {
            InitializeComponent();
            m_helper = helper;
            m_current_probe = probe;

            InitControls();

            this.ShowInTaskbar = false;
        }
        #endregion

        #region private methods
        private void InitControls()
        {
            this.Text = NewProbe ? "Add probe" : "Modify probe";

            comboBoxProbe.DisplayMember = "Text";
            comboBoxProbe.ValueMember = "Value";
            // Each entry wraps a probe with a "Name/ Item" caption. In modify mode, the entry
            // whose probe compares equal to the current probe is selected; if none matches,
            // nothing is selected.
            List<mutProbe> probes = m_helper.GetAvailableProbes();
            for (int i = 0; i < probes.Count ; i++)
            {
                comboBoxProbe.Items.Add(new ivF1ComboboxItem<mutProbe>(probes[i], probes[i].Name+"/ "+probes[i].Item));
                if (!NewProbe && probes[i] == m_current_probe.Probe)
                {
                    comboBoxProbe.SelectedIndex = i;
                }
            }

            // The spinners are one-based (1 to the connector count), while PinRange holds
            // zero-based indices. For example, stored pins 0..15 are shown as 1..16.
            numericUpDownFrom.Minimum = 1;
            numericUpDownFrom.Maximum = m_helper.GetNumberOfConnectors();

            numericUpDownTo.Minimum = 1;
            numericUpDownTo.Maximum = m_helper.GetNumberOfConnectors();

            if (!NewProbe)
            {
                // NumericUpDown throws if Value falls outside Minimum..Maximum, so the stored
                // range must fit within the current connector count.
                numericUpDownFrom.Value = m_current_probe.PinRange.GetMinElement()+1;
                numericUpDownTo.Value = m_current_probe.PinRange.GetMaxElement()+1;
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // A missing selection and an entry holding a null probe both get the same message.
            ivF1ComboboxItem<mutProbe> item = comboBoxProbe.SelectedItem as ivF1ComboboxItem<mutProbe>;
            if (item == null)
            {
                CustomControls.MessageForm.ShowMessageForm(this,"Please, select a Probe.");
                return;
            }
            mutProbe probe = item.Value;
            if (probe == null)
            {
                CustomControls.MessageForm.ShowMessageForm(this, "Please, select a Probe.");
                return;
            }
            int start = (int)numericUpDownFrom.Value;
            int end = (int)numericUpDownTo.Value;
            if (end < start)
            {
                CustomControls.MessageForm.ShowMessageForm(this, "'Pinout to' must be greater or equal to 'Pinout from'.");
                return;
            }
            // Example: from 5 to 12 gives a length of 8. A non-array probe counts as one element,
            // so any range wider than a single connector raises the Yes/No question, and only Yes
            // lets the code continue.
            int length = end - start + 1;
            uint num_cristals = (uint)(probe.IsArray() ? (int)probe.NumCristals : 1);
            if (num_cristals != length && CustomControls.MessageForm.ShowMessageForm(this,String.Format("The number of elements of the probe ({0}) is different to the number of selected connectors ({1}). Continue?", num_cristals, length), "Warning!", MessageBoxButtons.YesNo) != DialogResult.Yes)            
            {   
                return;
            }

            // The probe being edited is passed along with the range; it is null when adding.
            if (!m_helper.IsRangeAvailable(start, end, m_current_probe))
            {
                CustomControls.MessageForm.ShowMessageForm(this, "The selected connectors are used by other probe.");  
                return;
            }

            // The range is shifted back to zero-based, so 5..12 becomes 4..11. The original probe
            // goes in alongside it so the result can tell what changed.
            Result = new ivF1ArrayProbeFormResult(m_current_probe, new ivF1ArrayProbe() {Probe = probe, ProbeId = probe.Id, PinRange = new ivDataPhasedArrayChannelRange(start - 1, end - 1) });

            // DialogResult is not set here; a non-null Result is what signals success.
            Close();   
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region private fields
        private ivF1ArrayProbeHelper m_helper;
        private ivF1ArrayProbe m_current_probe;
        #endregion
    }

    #region ivF1ArrayProbeFormResult

    public class ivF1ArrayProbeFormResult
    {
        public ivF1ArrayProbe Probe = null;
        public bool HasRangeChanged { get; set; }
        public bool HasProbeChanged { get; set; }

        /// <summary>
        /// If both probes are null, nothing changed. If only one is null (adding), both flags are
        /// true. Otherwise, the probe counts as changed only when it is a different object, and the
        /// range counts as changed when PinRange.Equals says so.
        /// </summary>
        public ivF1ArrayProbeFormResult(ivF1ArrayProbe oldProbe, ivF1ArrayProbe newProbe)
        {
            if (oldProbe == null && newProbe == null)
            {
                this.HasProbeChanged = false;
                this.HasRangeChanged = false;
            }
            else if ((oldProbe == null) || (newProbe == null))
            {
                this.HasProbeChanged = true;
                this.HasRangeChanged = true;
            }
            else
            {
                this.HasProbeChanged = !(Object.ReferenceEquals(oldProbe.Probe,newProbe.Probe));
                this.HasRangeChanged = !oldProbe.PinRange.Equals(newProbe.PinRange);
            }
            // Probe is always the new probe, whichever branch ran.
            this.Probe = newProbe;
        }
    }
    #endregion
}
