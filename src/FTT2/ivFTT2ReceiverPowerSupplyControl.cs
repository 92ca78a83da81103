/*
 * A WinForms user control with two rocker switches that turn the pre-amplifier power supply on or
 * off for receive channels 1 and 2 of one board. The switches do nothing until both
 * ElectronicSystem and Board are set. When a switch is turned on, the handler checks that the
 * channel's probe has a pre-amplifier and asks the user to confirm, then sends the resulting state
 * through the command processor. RefreshData reads the state back into CurrentStatus and the
 * switches, and it runs after every PulseAlignment command finishes. Probes are looked up by
 * zero-based index 0 or 1, while supply commands use channel numbers 1 and 2.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using ivF1.CommandServer;
using ivF1.Properties;
using ivF1Commands.Entities;
using ivCommands.Logic.Server;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using mutKernel;

namespace ivF1.FTT2
{
    public class ivFTT2ReceiverPowerSupplyControl : UserControl
    {
        /// <summary>
        /// Used as the tooltip on both caution icons, and with " Continue?" appended as the text of
        /// the yes/no confirmation dialog.
        /// </summary>
        public static readonly string MessageWarning =
            "This only applies to probes with pre-amplifier. Applying current/voltage to a probe without pre-amplifier could damage it.";

        /// <summary>
        /// The reference is fixed but its flags change; it holds the last state read from or sent
        /// to the hardware, and both flags are false at construction.
        /// </summary>
        public readonly Status CurrentStatus;


        private IContainer components;
        private ivF1 m_electronic_system;
        private GroupBox groupBoxPowerSupply;
        private Switch EnablePowerSupplySwitchRx2;
        private Switch EnablePowerSupplySwitchRx1;
        private PictureBox caution2;
        private PictureBox caution1;


        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            // Setting a system subscribes OnCommandFinished to its PulseAlignment completions.
            // Setting null removes that subscription from the current system before clearing the
            // field.
            set
            {
                if (value == null)
                {
                    if (m_electronic_system != null)
                        m_electronic_system.CommandServer.CommandProcessor
                            .DeassociateToCommandEvent(ivF1CommandId.PulseAlignment,
                                OnCommandFinished);
                    m_electronic_system = null;
                    return;
                }

                m_electronic_system = value;
                m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(
                    ivF1CommandId.PulseAlignment, OnCommandFinished);
            }
        }


        public ivFTT2 Board { get; set; }

        /// <summary>
        /// Guards the handlers and RefreshData, which need both the command processor and the
        /// board's MAC.
        /// </summary>
        private bool Initialized { get { return ElectronicSystem != null && Board != null; } }

        public ivFTT2ReceiverPowerSupplyControl()
        {
            InitializeComponent();
            CurrentStatus = new Status
            {
                Channel1Enabled = false,
                Channel2Enabled = false,
            };

            InitializeToolTips();
        }

        /// <summary>
        /// The designer creates both switches disabled, so they stay inert until this is called
        /// with true.
        /// </summary>
        public void EnableUI(bool enable)
        {
            EnablePowerSupplySwitchRx1.Enabled = enable;
            EnablePowerSupplySwitchRx2.Enabled = enable;
        }

        /// <summary>
        /// Returns silently when not initialized; otherwise it queries supply channels 1 and 2 for
        /// the board's MAC.
        /// </summary>
        public void RefreshData()
        {
            if (!Initialized)
                return;

            var cp = ElectronicSystem.CommandServer.CommandProcessor;

            CurrentStatus.Channel1Enabled = cp.GetRxProbePreamplifierSupplyOn(Board.InfoModule.MAC, 1).Value;
            CurrentStatus.Channel2Enabled = cp.GetRxProbePreamplifierSupplyOn(Board.InfoModule.MAC, 2).Value;

            // Any exception raised while pushing the values into the switches is swallowed;
            // CurrentStatus has already been updated by then.
            try
            {
                EnablePowerSupplySwitchRx1.Value = CurrentStatus.Channel1Enabled;
                EnablePowerSupplySwitchRx2.Value = CurrentStatus.Channel2Enabled;
            }
            catch (Exception)
            {
                //  it doesn't matter, we just let the exception be silenced.
            }
        }

        /// <summary>
        /// The channel is a zero-based probe index: 0 maps to Rx1 and supply channel 1, and any
        /// other value maps to Rx2 and supply channel 2. The method acts only when that channel
        /// lacks a pre-amplifier probe, and it shows no message. For example, channel 1 holding a
        /// probe without a pre-amplifier sets switch Rx2 off and sends off for supply channel 2.
        /// </summary>
        public void UpdatePowerSupplyStatus(int channel)
        {
            if (!CheckChannelHasProbeWithPreamplifier(channel, false))
            {
                var cp = ElectronicSystem.CommandServer.CommandProcessor;
                if (channel == 0)
                {
                    EnablePowerSupplySwitchRx1.Value = false;
                    CurrentStatus.Channel1Enabled = EnablePowerSupplySwitchRx1.Value;

                    cp.SetRxProbePreamplifierSupplyOn(Board.InfoModule.MAC, 1, CurrentStatus.Channel1Enabled);
                }
                else
                {
                    EnablePowerSupplySwitchRx2.Value = false;
                    CurrentStatus.Channel2Enabled = EnablePowerSupplySwitchRx2.Value;

                    cp.SetRxProbePreamplifierSupplyOn(Board.InfoModule.MAC, 2, CurrentStatus.Channel2Enabled);
                }
            }
        }

        /// <summary>
        /// A missing board, an empty probe slot and a probe without a pre-amplifier all return
        /// false with the same message, which is shown only if showMessage is true.
        /// </summary>
        private bool CheckChannelHasProbeWithPreamplifier(int channelIndex, bool showMessage = true)
        {
            var message = "This electronic channel does not have a powered pre-amplifier probe";

            if (Board == null)
            {
                if (showMessage)
                    MessageForm.ShowMessageForm(message);
                return false;
            }

            var probe = Board.RXProbes[channelIndex];

            if (probe == null)
            {
                if (showMessage)
                    MessageForm.ShowMessageForm(message);
                return false;
            }

            if (!probe.HasPreamplifier())
            {
                if (showMessage)
                    MessageForm.ShowMessageForm(message);
                return false;
            }

            return true;
        }

        private void InitializeToolTips()
        {
            ToolTip tooltip = new ToolTip();
            tooltip.SetToolTip(caution1, MessageWarning);
            tooltip.SetToolTip(caution2, MessageWarning);
        }

        private bool ConfirmOperation()
        {
            return MessageForm.ShowMessageForm(MessageWarning + " Continue?", "Warning", MessageBoxButtons.YesNo)
                   ==
                   DialogResult.Yes;
        }


        private void OnEnablePowerSupplySwitchRx1StateChanged(object sender, ActionEventArgs e)
        {
            // Events raised as the switch finishes initializing are ignored, so no supply command
            // is sent then.
            if (e.Action == NationalInstruments.UI.Action.InitializeComplete)
                return;

            if (!Initialized)
            {
                return;
            }


            // Only turning on is checked. If the probe check fails or the user declines, the
            // switch reverts to off, and off is what gets sent.
            if (EnablePowerSupplySwitchRx1.Value &&
                (!CheckChannelHasProbeWithPreamplifier(0, true) || !ConfirmOperation()))
            {
                EnablePowerSupplySwitchRx1.Value = false;
            }

            CurrentStatus.Channel1Enabled = EnablePowerSupplySwitchRx1.Value;

            var cp = ElectronicSystem.CommandServer.CommandProcessor;
            cp.SetRxProbePreamplifierSupplyOn(Board.InfoModule.MAC, 1, CurrentStatus.Channel1Enabled);
        }

        /// <summary>
        /// Mirrors the Rx1 handler, using probe index 1 and supply channel 2.
        /// </summary>
        private void OnEnablePowerSupplySwitchRx2StateChanged(object sender, ActionEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.InitializeComplete)
                return;

            if (!Initialized)
            {
                return;
            }

            if (EnablePowerSupplySwitchRx2.Value &&
                (!CheckChannelHasProbeWithPreamplifier(1, true) || !ConfirmOperation()))
            {
                EnablePowerSupplySwitchRx2.Value = false;
            }

            CurrentStatus.Channel2Enabled = EnablePowerSupplySwitchRx2.Value;

            var cp = ElectronicSystem.CommandServer.CommandProcessor;
            cp.SetRxProbePreamplifierSupplyOn(Board.InfoModule.MAC, 2, CurrentStatus.Channel2Enabled);
        }

        /// <summary>
        /// Re-reads the supply state after each PulseAlignment completion, keeping the switches in
        /// step with the hardware.
        /// </summary>
        private void OnCommandFinished(Object sender,
            ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e)
        {
            if (e.CommandId == ivF1CommandId.PulseAlignment)
                RefreshData();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxPowerSupply = new System.Windows.Forms.GroupBox();
            this.EnablePowerSupplySwitchRx2 = new NationalInstruments.UI.WindowsForms.Switch();
            this.EnablePowerSupplySwitchRx1 = new NationalInstruments.UI.WindowsForms.Switch();
            this.caution1 = new System.Windows.Forms.PictureBox();
            this.caution2 = new System.Windows.Forms.PictureBox();
            this.groupBoxPowerSupply.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EnablePowerSupplySwitchRx2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EnablePowerSupplySwitchRx1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caution1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caution2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPowerSupply
            // 
            this.groupBoxPowerSupply.Controls.Add(this.caution2);
            this.groupBoxPowerSupply.Controls.Add(this.caution1);
            this.groupBoxPowerSupply.Controls.Add(this.EnablePowerSupplySwitchRx2);
            this.groupBoxPowerSupply.Controls.Add(this.EnablePowerSupplySwitchRx1);
            this.groupBoxPowerSupply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPowerSupply.ForeColor = System.Drawing.SystemColors.Control;
            this.groupBoxPowerSupply.Location = new System.Drawing.Point(0, 0);
            this.groupBoxPowerSupply.Name = "groupBoxPowerSupply";
            this.groupBoxPowerSupply.Size = new System.Drawing.Size(298, 117);
            this.groupBoxPowerSupply.TabIndex = 28;
            this.groupBoxPowerSupply.TabStop = false;
            this.groupBoxPowerSupply.Text = "Pre- Amplifier Power Supply";
            // 
            // EnablePowerSupplySwitchRx2
            // 
            this.EnablePowerSupplySwitchRx2.Caption = "Rx 2";
            this.EnablePowerSupplySwitchRx2.CaptionBackColor = System.Drawing.Color.Black;
            this.EnablePowerSupplySwitchRx2.CaptionForeColor = System.Drawing.Color.Lime;
            this.EnablePowerSupplySwitchRx2.Enabled = false;
            this.EnablePowerSupplySwitchRx2.Location = new System.Drawing.Point(152, 25);
            this.EnablePowerSupplySwitchRx2.Name = "EnablePowerSupplySwitchRx2";
            this.EnablePowerSupplySwitchRx2.OffColor = System.Drawing.Color.Black;
            this.EnablePowerSupplySwitchRx2.OnColor = System.Drawing.Color.YellowGreen;
            this.EnablePowerSupplySwitchRx2.Size = new System.Drawing.Size(83, 78);
            this.EnablePowerSupplySwitchRx2.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.EnablePowerSupplySwitchRx2.TabIndex = 26;
            this.EnablePowerSupplySwitchRx2.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnEnablePowerSupplySwitchRx2StateChanged);
            // 
            // EnablePowerSupplySwitchRx1
            // 
            this.EnablePowerSupplySwitchRx1.Caption = "Rx 1";
            this.EnablePowerSupplySwitchRx1.CaptionBackColor = System.Drawing.Color.Black;
            this.EnablePowerSupplySwitchRx1.CaptionForeColor = System.Drawing.Color.Lime;
            this.EnablePowerSupplySwitchRx1.Enabled = false;
            this.EnablePowerSupplySwitchRx1.Location = new System.Drawing.Point(19, 25);
            this.EnablePowerSupplySwitchRx1.Name = "EnablePowerSupplySwitchRx1";
            this.EnablePowerSupplySwitchRx1.OffColor = System.Drawing.Color.Black;
            this.EnablePowerSupplySwitchRx1.OnColor = System.Drawing.Color.YellowGreen;
            this.EnablePowerSupplySwitchRx1.Size = new System.Drawing.Size(83, 78);
            this.EnablePowerSupplySwitchRx1.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
            this.EnablePowerSupplySwitchRx1.TabIndex = 25;
            this.EnablePowerSupplySwitchRx1.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnEnablePowerSupplySwitchRx1StateChanged);
            // 
            // caution1
            // 
            this.caution1.BackColor = System.Drawing.Color.Transparent;
            this.caution1.Image = global::ivF1.Properties.Resources.warning;
            this.caution1.Location = new System.Drawing.Point(108, 58);
            this.caution1.Name = "caution1";
            this.caution1.Size = new System.Drawing.Size(26, 29);
            this.caution1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.caution1.TabIndex = 27;
            this.caution1.TabStop = false;
            // 
            // caution2
            // 
            this.caution2.BackColor = System.Drawing.Color.Transparent;
            this.caution2.Image = global::ivF1.Properties.Resources.warning;
            this.caution2.Location = new System.Drawing.Point(241, 57);
            this.caution2.Name = "caution2";
            this.caution2.Size = new System.Drawing.Size(26, 29);
            this.caution2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.caution2.TabIndex = 28;
            this.caution2.TabStop = false;
            // 
            // ivFTT2ReceiverPowerSupplyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.groupBoxPowerSupply);
            this.Name = "ivFTT2ReceiverPowerSupplyControl";
            this.Size = new System.Drawing.Size(298, 117);
            this.groupBoxPowerSupply.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EnablePowerSupplySwitchRx2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EnablePowerSupplySwitchRx1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caution1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caution2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// A mutable snapshot of the on/off state of both pre-amplifier supplies, exposed through
        /// CurrentStatus.
        /// </summary>
        public class Status
        {
            public bool Channel1Enabled { get; set; }
            public bool Channel2Enabled { get; set; }
        }
    }
}
