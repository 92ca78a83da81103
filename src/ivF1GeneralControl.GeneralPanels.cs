/*
 * Swaps the per-module pulser and receiver control sets in and out of shared host panels,
 * according to the module types in a physical channel's transmit and receive settings. Each module
 * family has a Show/Hides pair keyed by a reception flag. False touches only the pulser panel.
 * True touches the receiver, AD, gates, DAC, raw and filter panels, and the show side also moves
 * the pulser/receiver splitter. RefreshGeneralPanels drives the pairs for the transmit module type
 * and then the receive module type: it hides the other families, shows the matching one and calls
 * that family's refresh with the same flag. It then refills gates and time slots, and sets the
 * enabled state of the general and module panels from the acquisition manager's calibration mode.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ivKernel;
using ivGUIKernel;
using mutGUIKernel;
using mutApplication;
using mutKernel;
using ivF1;
using ivCommands;
using ivF1Commands;

namespace ivF1
{
    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivKernel.ivPanelControl, IivF1LogicChannelProvider
    {
        #region FPR8 GENERAL PANELS CONTROL

        // Muestra los paneles de FPR8 generales.
        private void ShowFPR8GeneralPanels(bool reception)
        {
            // With reception true, the seven FPR8 receive-side controls go into their host panels;
            // with false, only the pulser control goes into the pulser panel, so the transmit and
            // receive sides are switched independently.
            if (reception)
            {
                // Each control has its own host panel, but every module family uses these same
                // host panels, which is why RefreshGeneralPanels calls the other families' Hides
                // methods before this one.
                m_panel_receiver.Controls.Add(m_fpr8_receiver_ctrl);
                m_panel_ad.Controls.Add(m_fpr8_ad_ctrl);
                m_panel_gates.Controls.Add(m_fpr8_gates_ctrl);
                m_panel_dac.Controls.Add(m_fpr8_dac_ctrl);
                m_panel_raw.Controls.Add(m_fpr8_raw_ctrl);
                m_panel_iterative_filters.Controls.Add(m_fpr8_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Add(m_fpr8_iir_filters_ctrl);

                // Visibility is set after the controls are parented, so each control ends up
                // visible whatever state an earlier hide left it in.
                if (!m_fpr8_receiver_ctrl.Visible)
                    m_fpr8_receiver_ctrl.Visible = true;
                if (!m_fpr8_ad_ctrl.Visible)
                    m_fpr8_ad_ctrl.Visible = true;
                if (!m_fpr8_gates_ctrl.Visible) 
                    m_fpr8_gates_ctrl.Visible = true;
                if (!m_fpr8_dac_ctrl.Visible) 
                    m_fpr8_dac_ctrl.Visible = true;
                if (!m_fpr8_raw_ctrl.Visible) 
                    m_fpr8_raw_ctrl.Visible = true;
                if (!m_fpr8_iterative_filters_ctrl.Visible) 
                    m_fpr8_iterative_filters_ctrl.Visible = true;
                if (!m_fpr8_iir_filters_ctrl.Visible)
                    m_fpr8_iir_filters_ctrl.Visible = true;

                // The splitter is moved to the receiver control's maximum width; for example, a
                // MaximumSize.Width of 600 places the splitter 600 pixels from the container's
                // leading edge.
                PulserReceiverSplitContainer.SplitterDistance = m_fpr8_receiver_ctrl.MaximumSize.Width;
            }
            else
            {
                // Transmit side: only the FPR8 pulser control is placed, in the shared pulser
                // panel, and the splitter is not touched.
                m_panel_pulser.Controls.Add(m_fpr8_pulser_ctrl);
                if (!m_fpr8_pulser_ctrl.Visible)
                    m_fpr8_pulser_ctrl.Visible = true;
            }
        }

        // Esconde los paneles de FPR8 generales.
        private void HidesFPR8GeneralPanels(bool reception)
        {
            // Mirror of the show method with the same reception split: each FPR8 control is
            // removed from its host panel and then hidden.
            if (reception)
            {
                // RefreshGeneralPanels calls this for every non-matching module type on each
                // refresh, so it also runs when these controls are not currently in the panels.
                m_panel_receiver.Controls.Remove(m_fpr8_receiver_ctrl);
                m_panel_ad.Controls.Remove(m_fpr8_ad_ctrl);
                m_panel_gates.Controls.Remove(m_fpr8_gates_ctrl);
                m_panel_dac.Controls.Remove(m_fpr8_dac_ctrl);
                m_panel_raw.Controls.Remove(m_fpr8_raw_ctrl);
                m_panel_iterative_filters.Controls.Remove(m_fpr8_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Remove(m_fpr8_iir_filters_ctrl);

                // Hiding after removal leaves the control invisible, which is why the show method
                // sets Visible back to true explicitly.
                if (m_fpr8_receiver_ctrl.Visible)
                    m_fpr8_receiver_ctrl.Visible = false;

                if (m_fpr8_ad_ctrl.Visible)
                    m_fpr8_ad_ctrl.Visible = false;

                if (m_fpr8_gates_ctrl.Visible)
                    m_fpr8_gates_ctrl.Visible = false;

                if (m_fpr8_dac_ctrl.Visible)
                    m_fpr8_dac_ctrl.Visible = false;

                if (m_fpr8_raw_ctrl.Visible)
                    m_fpr8_raw_ctrl.Visible = false;

                if (m_fpr8_iterative_filters_ctrl.Visible)
                    m_fpr8_iterative_filters_ctrl.Visible = false;

                if (m_fpr8_iir_filters_ctrl.Visible)
                    m_fpr8_iir_filters_ctrl.Visible = false;
            }
            else
            {
                // Pulser side only; the receive-side controls are left as they are.
                m_panel_pulser.Controls.Remove(m_fpr8_pulser_ctrl);
                if (m_fpr8_pulser_ctrl.Visible)
                    m_fpr8_pulser_ctrl.Visible = false;
            }
        }

        #endregion
        #region FPR8A GENERAL PANELS CONTROL

        // Muestra los paneles de FPR8A generales.
        private void ShowFPR8AGeneralPanels(bool reception)
        {
            // Same pattern as the FPR8 show method, using the FPR8A control set.
            if (reception)
            {
                m_panel_receiver.Controls.Add(m_fpr8A_receiver_ctrl);
                m_panel_ad.Controls.Add(m_fpr8A_ad_ctrl);
                m_panel_gates.Controls.Add(m_fpr8A_gates_ctrl);
                m_panel_dac.Controls.Add(m_fpr8A_dac_ctrl);
                m_panel_raw.Controls.Add(m_fpr8A_raw_ctrl);
                m_panel_iterative_filters.Controls.Add(m_fpr8A_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Add(m_fpr8A_iir_filters_ctrl);

                if (!m_fpr8A_receiver_ctrl.Visible)
                    m_fpr8A_receiver_ctrl.Visible = true;
                if (!m_fpr8A_ad_ctrl.Visible)
                    m_fpr8A_ad_ctrl.Visible = true;
                if (!m_fpr8A_gates_ctrl.Visible)
                    m_fpr8A_gates_ctrl.Visible = true;
                if (!m_fpr8A_dac_ctrl.Visible)
                    m_fpr8A_dac_ctrl.Visible = true;
                if (!m_fpr8A_raw_ctrl.Visible)
                    m_fpr8A_raw_ctrl.Visible = true;
                if (!m_fpr8A_iterative_filters_ctrl.Visible)
                    m_fpr8A_iterative_filters_ctrl.Visible = true;
                if (!m_fpr8A_iir_filters_ctrl.Visible)
                    m_fpr8A_iir_filters_ctrl.Visible = true;

                // When RefreshGeneralPanels follows this with ShowFPR8GeneralPanels(true) for an
                // FPR8A receive module, that later call overwrites this splitter distance with the
                // FPR8 receiver control's maximum width.
                PulserReceiverSplitContainer.SplitterDistance = m_fpr8A_receiver_ctrl.MaximumSize.Width;
            }
            else
            {
                // For an FPR8A transmit module, RefreshGeneralPanels also shows the FPR8 pulser
                // control, so the pulser panel then holds both pulser controls.
                m_panel_pulser.Controls.Add(m_fpr8A_pulser_ctrl);
                if (!m_fpr8A_pulser_ctrl.Visible)
                    m_fpr8A_pulser_ctrl.Visible = true;
            }
        }

        // Esconde los paneles de FPR8A generales.
        private void HidesFPR8AGeneralPanels(bool reception)
        {
            // Same pattern as the FPR8 hide method, using the FPR8A control set.
            if (reception)
            {
                m_panel_receiver.Controls.Remove(m_fpr8A_receiver_ctrl);
                m_panel_ad.Controls.Remove(m_fpr8A_ad_ctrl);
                m_panel_gates.Controls.Remove(m_fpr8A_gates_ctrl);
                m_panel_dac.Controls.Remove(m_fpr8A_dac_ctrl);
                m_panel_raw.Controls.Remove(m_fpr8A_raw_ctrl);
                m_panel_iterative_filters.Controls.Remove(m_fpr8A_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Remove(m_fpr8A_iir_filters_ctrl);

                if (m_fpr8A_receiver_ctrl.Visible)
                    m_fpr8A_receiver_ctrl.Visible = false;

                if (m_fpr8A_ad_ctrl.Visible)
                    m_fpr8A_ad_ctrl.Visible = false;

                if (m_fpr8A_gates_ctrl.Visible)
                    m_fpr8A_gates_ctrl.Visible = false;

                if (m_fpr8A_dac_ctrl.Visible)
                    m_fpr8A_dac_ctrl.Visible = false;

                if (m_fpr8A_raw_ctrl.Visible)
                    m_fpr8A_raw_ctrl.Visible = false;

                if (m_fpr8A_iterative_filters_ctrl.Visible)
                    m_fpr8A_iterative_filters_ctrl.Visible = false;

                if (m_fpr8A_iir_filters_ctrl.Visible)
                    m_fpr8A_iir_filters_ctrl.Visible = false;
            }
            else
            {
                // Pulser side only, as in the FPR8 hide method.
                m_panel_pulser.Controls.Remove(m_fpr8A_pulser_ctrl);
                if (m_fpr8A_pulser_ctrl.Visible)
                    m_fpr8A_pulser_ctrl.Visible = false;
            }
        }

        #endregion
        #region FTT2 GENERAL PANELS CONTROL

        // Muestra los paneles de FTT2 generales.
        private void ShowFTT2GeneralPanels(bool reception)
        {
            // Same pattern as FPR8; for FTT2 modules, RefreshGeneralPanels pairs this with
            // ShowFPR8GeneralPanels on both sides.
            if (reception)
            {
                m_panel_receiver.Controls.Add(m_ftt2_receiver_ctrl);
                m_panel_ad.Controls.Add(m_ftt2_ad_ctrl);
                m_panel_gates.Controls.Add(m_ftt2_gates_ctrl);
                m_panel_dac.Controls.Add(m_ftt2_dac_ctrl);
                m_panel_raw.Controls.Add(m_ftt2_raw_ctrl);
                m_panel_iterative_filters.Controls.Add(m_ftt2_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Add(m_ftt2_iir_filters_ctrl);

                if (!m_ftt2_receiver_ctrl.Visible)
                    m_ftt2_receiver_ctrl.Visible = true;
                if (!m_ftt2_ad_ctrl.Visible)
                    m_ftt2_ad_ctrl.Visible = true;
                if (!m_ftt2_gates_ctrl.Visible)
                    m_ftt2_gates_ctrl.Visible = true;
                if (!m_ftt2_dac_ctrl.Visible)
                    m_ftt2_dac_ctrl.Visible = true;
                if (!m_ftt2_raw_ctrl.Visible)
                    m_ftt2_raw_ctrl.Visible = true;
                if (!m_ftt2_iterative_filters_ctrl.Visible)
                    m_ftt2_iterative_filters_ctrl.Visible = true;
                if (!m_ftt2_iir_filters_ctrl.Visible)
                    m_ftt2_iir_filters_ctrl.Visible = true;

                // As with FPR8A, the FPR8 show call that follows for an FTT2 receive module
                // replaces this splitter distance.
                PulserReceiverSplitContainer.SplitterDistance = m_ftt2_receiver_ctrl.MaximumSize.Width;
            }
            else
            {
                m_panel_pulser.Controls.Add(m_ftt2_pulser_ctrl);
                if (!m_ftt2_pulser_ctrl.Visible)
                    m_ftt2_pulser_ctrl.Visible = true;
            }
        }

        // Esconde los paneles de FTT2 generales.
        private void HidesFTT2GeneralPanels(bool reception)
        {
            // Same pattern as the FPR8 hide method, using the FTT2 control set.
            if (reception)
            {
                m_panel_receiver.Controls.Remove(m_ftt2_receiver_ctrl);
                m_panel_ad.Controls.Remove(m_ftt2_ad_ctrl);
                m_panel_gates.Controls.Remove(m_ftt2_gates_ctrl);
                m_panel_dac.Controls.Remove(m_ftt2_dac_ctrl);
                m_panel_raw.Controls.Remove(m_ftt2_raw_ctrl);
                m_panel_iterative_filters.Controls.Remove(m_ftt2_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Remove(m_ftt2_iir_filters_ctrl);

                if (m_ftt2_receiver_ctrl.Visible)
                    m_ftt2_receiver_ctrl.Visible = false;

                if (m_ftt2_ad_ctrl.Visible)
                    m_ftt2_ad_ctrl.Visible = false;

                if (m_ftt2_gates_ctrl.Visible)
                    m_ftt2_gates_ctrl.Visible = false;

                if (m_ftt2_dac_ctrl.Visible)
                    m_ftt2_dac_ctrl.Visible = false;

                if (m_ftt2_raw_ctrl.Visible)
                    m_ftt2_raw_ctrl.Visible = false;

                if (m_ftt2_iterative_filters_ctrl.Visible)
                    m_ftt2_iterative_filters_ctrl.Visible = false;

                if (m_ftt2_iir_filters_ctrl.Visible)
                    m_ftt2_iir_filters_ctrl.Visible = false;
            }
            else
            {
                m_panel_pulser.Controls.Remove(m_ftt2_pulser_ctrl);
                if (m_ftt2_pulser_ctrl.Visible)
                    m_ftt2_pulser_ctrl.Visible = false;
            }
        }

        #endregion 
        #region FPRHF1 GENERAL PANELS CONTROL

        // Muestra los paneles de FPRHF1 generales.
        private void ShowFPRHF1GeneralPanels(bool reception)
        {
            // FPRHF1 has only five receive-side controls and adds nothing to the DAC or IIR filter
            // panels, so when RefreshGeneralPanels selects FPRHF1 those two panels are left empty
            // after the other families are hidden.
            if (reception)
            {
                m_panel_receiver.Controls.Add(m_fprhf1_receiver_ctrl);
                m_panel_ad.Controls.Add(m_fprhf1_ad_ctrl);
                m_panel_gates.Controls.Add(m_fprhf1_gates_ctrl);
                m_panel_raw.Controls.Add(m_fprhf1_raw_ctrl);
                m_panel_iterative_filters.Controls.Add(m_fprhf1_iterative_filters_ctrl);

                if (!m_fprhf1_receiver_ctrl.Visible)
                    m_fprhf1_receiver_ctrl.Visible = true;
                if (!m_fprhf1_ad_ctrl.Visible)
                    m_fprhf1_ad_ctrl.Visible = true;
                if (!m_fprhf1_gates_ctrl.Visible)
                    m_fprhf1_gates_ctrl.Visible = true;
                if (!m_fprhf1_raw_ctrl.Visible)
                    m_fprhf1_raw_ctrl.Visible = true;
                if (!m_fprhf1_iterative_filters_ctrl.Visible)
                    m_fprhf1_iterative_filters_ctrl.Visible = true;

                // Splitter set from the FPRHF1 receiver control; no other show call follows in the
                // FPRHF1 case, so this width stands.
                PulserReceiverSplitContainer.SplitterDistance = m_fprhf1_receiver_ctrl.MaximumSize.Width;
            }
            else
            {
                m_panel_pulser.Controls.Add(m_fprhf1_pulser_ctrl);
                if (!m_fprhf1_pulser_ctrl.Visible)
                    m_fprhf1_pulser_ctrl.Visible = true;
            }
        }

        // Esconde los paneles de FPRHF1 generales.
        private void HidesFPRHF1GeneralPanels(bool reception)
        {
            // Removes and hides only the five controls the show method added, leaving the DAC and
            // IIR filter panels untouched.
            if (reception)
            {
                m_panel_receiver.Controls.Remove(m_fprhf1_receiver_ctrl);
                m_panel_ad.Controls.Remove(m_fprhf1_ad_ctrl);
                m_panel_gates.Controls.Remove(m_fprhf1_gates_ctrl);
                m_panel_raw.Controls.Remove(m_fprhf1_raw_ctrl);
                m_panel_iterative_filters.Controls.Remove(m_fprhf1_iterative_filters_ctrl);

                if (m_fprhf1_receiver_ctrl.Visible)
                    m_fprhf1_receiver_ctrl.Visible = false;

                if (m_fprhf1_ad_ctrl.Visible)
                    m_fprhf1_ad_ctrl.Visible = false;

                if (m_fprhf1_gates_ctrl.Visible)
                    m_fprhf1_gates_ctrl.Visible = false;

                if (m_fprhf1_raw_ctrl.Visible)
                    m_fprhf1_raw_ctrl.Visible = false;

                if (m_fprhf1_iterative_filters_ctrl.Visible)
                    m_fprhf1_iterative_filters_ctrl.Visible = false;
            }
            else
            {
                m_panel_pulser.Controls.Remove(m_fprhf1_pulser_ctrl);
                if (m_fprhf1_pulser_ctrl.Visible)
                    m_fprhf1_pulser_ctrl.Visible = false;
            }
        }
        #endregion
        #region FPA128M GENERAL PANELS CONTROL

        // Muestra los paneles de FPA128M generales.
        private void ShowFPA128MGeneralPanels(bool reception)
        {
            // Same seven-panel pattern as FPR8, plus the scan manager control's visibility.
            if (reception)
            {
                m_panel_receiver.Controls.Add(m_fpa128m_receiver_ctrl);
                m_panel_ad.Controls.Add(m_fpa128m_ad_ctrl);
                m_panel_gates.Controls.Add(m_fpa128m_gates_ctrl);
                m_panel_dac.Controls.Add(m_fpa128m_dac_ctrl);
                m_panel_raw.Controls.Add(m_fpa128m_raw_ctrl);
                m_panel_iterative_filters.Controls.Add(m_fpa128m_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Add(m_fpa128m_iir_filters_ctrl);

                if (!m_fpa128m_receiver_ctrl.Visible)
                    m_fpa128m_receiver_ctrl.Visible = true;
                if (!m_fpa128m_ad_ctrl.Visible)
                    m_fpa128m_ad_ctrl.Visible = true;
                if (!m_fpa128m_gates_ctrl.Visible)
                    m_fpa128m_gates_ctrl.Visible = true;
                if (!m_fpa128m_dac_ctrl.Visible)
                    m_fpa128m_dac_ctrl.Visible = true;
                if (!m_fpa128m_raw_ctrl.Visible)
                    m_fpa128m_raw_ctrl.Visible = true;
                if (!m_fpa128m_iterative_filters_ctrl.Visible)
                    m_fpa128m_iterative_filters_ctrl.Visible = true;
                if (!m_fpa128m_iir_filters_ctrl.Visible)
                    m_fpa128m_iir_filters_ctrl.Visible = true;

                // The scan manager control is only set visible here; this method gives it no host
                // panel, and HidesFPA128MGeneralPanels does not change its visibility.
                if (!m_fpa128m_scan_manager_ctrl.Visible)
                    m_fpa128m_scan_manager_ctrl.Visible = true;

                // Splitter set from the FPA128M receiver control's maximum width, and it stands
                // because no other show call follows in that case.
                PulserReceiverSplitContainer.SplitterDistance = m_fpa128m_receiver_ctrl.MaximumSize.Width;
            }
            else
            {
                m_panel_pulser.Controls.Add(m_fpa128m_pulser_ctrl);
                if (!m_fpa128m_pulser_ctrl.Visible)
                    m_fpa128m_pulser_ctrl.Visible = true;
            }
        }

        // Esconde los paneles de FPA128M generales.
        private void HidesFPA128MGeneralPanels(bool reception)
        {
            // Same pattern as the FPR8 hide method, using the FPA128M control set; the scan
            // manager control is not included.
            if (reception)
            {
                m_panel_receiver.Controls.Remove(m_fpa128m_receiver_ctrl);
                m_panel_ad.Controls.Remove(m_fpa128m_ad_ctrl);
                m_panel_gates.Controls.Remove(m_fpa128m_gates_ctrl);
                m_panel_dac.Controls.Remove(m_fpa128m_dac_ctrl);
                m_panel_raw.Controls.Remove(m_fpa128m_raw_ctrl);
                m_panel_iterative_filters.Controls.Remove(m_fpa128m_iterative_filters_ctrl);
                m_panel_iir_filters.Controls.Remove(m_fpa128m_iir_filters_ctrl);

                if (m_fpa128m_receiver_ctrl.Visible)
                    m_fpa128m_receiver_ctrl.Visible = false;

                if (m_fpa128m_ad_ctrl.Visible)
                    m_fpa128m_ad_ctrl.Visible = false;

                if (m_fpa128m_gates_ctrl.Visible)
                    m_fpa128m_gates_ctrl.Visible = false;

                if (m_fpa128m_dac_ctrl.Visible)
                    m_fpa128m_dac_ctrl.Visible = false;

                if (m_fpa128m_raw_ctrl.Visible)
                    m_fpa128m_raw_ctrl.Visible = false;

                if (m_fpa128m_iterative_filters_ctrl.Visible)
                    m_fpa128m_iterative_filters_ctrl.Visible = false;

                if (m_fpa128m_iir_filters_ctrl.Visible)
                    m_fpa128m_iir_filters_ctrl.Visible = false;
            }
            else
            {
                m_panel_pulser.Controls.Remove(m_fpa128m_pulser_ctrl);
                if (m_fpa128m_pulser_ctrl.Visible)
                    m_fpa128m_pulser_ctrl.Visible = false;
            }
        }

        #endregion
        /// <summary>
        /// Rebuilds the general panels for the selected physical channel; separate switches for the
        /// transmit and receive sides let each side show a different module family.
        /// </summary>
        private void RefreshGeneralPanels(ivF1PhysicalChannel channel)
        {
            // The enabled state is first aligned with this control's own Enabled value; in
            // calibration mode the general panels keep this state, since the end of the method
            // only changes it outside calibration mode.
            this.EnableGeneralPanels(this.Enabled);

            #region FÁBRICA - FPR8 &  FPR8A & FTT2 & FPRHF1 & FPA128M             

            // The transmit side is chosen from SettingTX.ModuleType; a value matching none of the
            // cases changes nothing, leaving the pulser panel as the previous refresh set it.
            WivF1.WF1_MODULE_TYPE module_type = channel.SettingTX.ModuleType;

            switch (module_type)
            {
                // Each case hides the four other families' pulser controls before showing its own,
                // so only the matching set remains in the pulser panel.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:

                    HidesFPR8AGeneralPanels(false);
                    HidesFTT2GeneralPanels(false);
                    HidesFPRHF1GeneralPanels(false);
                    HidesFPA128MGeneralPanels(false);
                    ShowFPR8GeneralPanels(false);
                    RefreshFPR8GeneralPanels(channel, false);
                    break;

                // FPR8A hides FPR8 and then shows it again after its own pulser control, so both
                // the FPR8A and FPR8 pulser controls end up in the pulser panel, while only the
                // FPR8A refresh routine runs.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:

                    HidesFPR8GeneralPanels(false);
                    HidesFTT2GeneralPanels(false);
                    HidesFPRHF1GeneralPanels(false);
                    HidesFPA128MGeneralPanels(false);
                    ShowFPR8AGeneralPanels(false);
                    ShowFPR8GeneralPanels(false);
                    RefreshFPR8AGeneralPanels(channel, false);
                    break;

                // FTT2 follows the same pairing as FPR8A: its own pulser control plus the FPR8
                // one, refreshed through the FTT2 routine.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:

                    HidesFPR8AGeneralPanels(false);
                    HidesFPR8GeneralPanels(false);
                    HidesFPRHF1GeneralPanels(false);
                    HidesFPA128MGeneralPanels(false);
                    ShowFTT2GeneralPanels(false);
                    ShowFPR8GeneralPanels(false);
                    RefreshFTT2GeneralPanels(channel, false);
                    break;

                // FPRHF1 shows only its own pulser control after hiding the other four families.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:

                    HidesFPR8GeneralPanels(false);
                    HidesFPR8AGeneralPanels(false);
                    HidesFTT2GeneralPanels(false);
                    HidesFPA128MGeneralPanels(false);
                    ShowFPRHF1GeneralPanels(false);
                    RefreshFPRHF1GeneralPanels(channel, false);
                    break;

                // FPA128M likewise shows only its own pulser control and refreshes through its own
                // routine.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:

                    HidesFPR8GeneralPanels(false);
                    HidesFPR8AGeneralPanels(false);
                    HidesFTT2GeneralPanels(false);
                    HidesFPRHF1GeneralPanels(false);
                    ShowFPA128MGeneralPanels(false);
                    RefreshFPA128MGeneralPanels(channel, false);
                    break;
            }

            // The receive side is chosen separately from SettingRX.ModuleType, so a channel can
            // show a pulser set from one family and a receiver set from another; an unmatched
            // value again leaves the receive panels unchanged.
            module_type = channel.SettingRX.ModuleType;

            switch (module_type)
            {
                // Same hide-then-show order with reception true, acting on the receiver, AD,
                // gates, DAC, raw and filter panels and on the splitter.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:

                    HidesFPR8AGeneralPanels(true);
                    HidesFTT2GeneralPanels(true);
                    HidesFPRHF1GeneralPanels(true);
                    HidesFPA128MGeneralPanels(true);
                    ShowFPR8GeneralPanels(true);
                    RefreshFPR8GeneralPanels(channel, true);
                    break;

                // For an FPR8A receive module, ShowFPR8AGeneralPanels(true) sets the splitter from
                // the FPR8A receiver width, then ShowFPR8GeneralPanels(true) sets it again from
                // the FPR8 receiver width, so the FPR8 value is kept; each host panel then holds
                // both families' controls.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:

                    HidesFPR8GeneralPanels(true);
                    HidesFTT2GeneralPanels(true);
                    HidesFPRHF1GeneralPanels(true);
                    HidesFPA128MGeneralPanels(true);
                    ShowFPR8AGeneralPanels(true);
                    ShowFPR8GeneralPanels(true);
                    RefreshFPR8AGeneralPanels(channel, true);
                    break;

                // FTT2 pairs with FPR8 in the same way, so the FPR8 receiver width also decides
                // the splitter here.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:

                    HidesFPR8AGeneralPanels(true);
                    HidesFPR8GeneralPanels(true);
                    HidesFPRHF1GeneralPanels(true);
                    HidesFPA128MGeneralPanels(true);
                    ShowFTT2GeneralPanels(true);
                    ShowFPR8GeneralPanels(true);
                    RefreshFTT2GeneralPanels(channel, true);
                    break;

                // After the FPRHF1 show, the DAC and IIR filter panels stay empty because FPRHF1
                // adds nothing to them.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:

                    HidesFPR8GeneralPanels(true);
                    HidesFPR8AGeneralPanels(true);
                    HidesFTT2GeneralPanels(true);
                    HidesFPA128MGeneralPanels(true);
                    ShowFPRHF1GeneralPanels(true);
                    RefreshFPRHF1GeneralPanels(channel, true);
                    break;

                // FPA128M shows its full seven-panel set alone, so its own receiver width sets the
                // splitter.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:

                    HidesFPR8GeneralPanels(true);
                    HidesFPR8AGeneralPanels(true);
                    HidesFTT2GeneralPanels(true);
                    HidesFPRHF1GeneralPanels(true);
                    ShowFPA128MGeneralPanels(true);
                    RefreshFPA128MGeneralPanels(channel, true);
                    break;
            }

            #endregion    	

            // Gate and time-slot content is refilled after the panel sets are swapped, whatever
            // module types were found.
            FillSWGates(channel);
            FillSWGatesBackWallFilteringParameters(channel);
            this.ivF1SettingTimeSlotsControl.RefreshSettingsTimeSlots();

            // Calibration mode is read from the electronic system's acquisition manager; outside
            // it, both general and module panels are disabled and the method returns early.
            if (!m_electronic_system.AcquisitionManager.CalibrationMode)
            {
                EnableGeneralPanels(false);
                EnableModulePanels(false);
                return;
            }

            // Only calibration mode reaches this point: the module panels are enabled, and the
            // general panels keep the state set at the start.
            EnableModulePanels(true);
        }

        // Muestra/Esconde los paneles de modulos.
        private void EnableModulePanels(bool enable)
        {
            // Only the first control on each tab page is examined; pages with no controls are
            // skipped, and a first control of none of the five listed types is left unchanged.
            foreach (TabPage tp in FPRTabControl.TabPages)
            {
                if (tp.Controls.Count > 0)
                {
                    // The type tests run in a fixed order and the first match gets
                    // EnableUI(enable), so each page gets at most one call.
                    if (tp.Controls[0] is ivFPR8Control)
                        (tp.Controls[0] as ivFPR8Control).EnableUI(enable);
                    else
                        if (tp.Controls[0] is ivFPR8AControl)
                            (tp.Controls[0] as ivFPR8AControl).EnableUI(enable);
                        else
                            if (tp.Controls[0] is ivFTT2Control)
                                (tp.Controls[0] as ivFTT2Control).EnableUI(enable);
                            else
                                if (tp.Controls[0] is ivFPRHF1Control)
                                    (tp.Controls[0] as ivFPRHF1Control).EnableUI(enable);
                                else
                                    if (tp.Controls[0] is ivFPA128MControl)
                                        (tp.Controls[0] as ivFPA128MControl).EnableUI(enable);
                }
            }
        }
    }
}
