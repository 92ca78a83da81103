/*
 * Drives the serial-mode channel table. FillSerialChannels sizes the grid to the system's physical
 * channels, rebuilds m_electronic_system.Channels from each channel's RX and TX module settings,
 * and writes one grid row per channel through FillSerialChannel. Grid edits are type-checked
 * before editing and then written back into the channel table entry for the current grid row. ACQ
 * and Monitor are kept exclusive, scan assignment is guarded, and module defaults are reset when
 * TX or RX moves to another module type. Adding, removing, applying and discarding channels go
 * through the command server's command processor. Red grid text, a red Apply button, a yellow
 * channel count and the ChannelsChanged flag together mark edits not yet applied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using CustomControls;
using ivF1Commands.Entities;
using WivF1;

namespace ivF1
{
    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl,
       ivKernel.ivPanelControl,
       IivF1LogicChannelProvider
    {
        #region Serial mode Handling

        /// <summary>
        /// Rebuilds the serial channel view from the electronic system: the grid gets one row per
        /// physical channel, and each channel's RX and TX settings are turned into a new
        /// ivF1ChannelTable that is added to Channels and shown in its row.
        /// </summary>
        private void FillSerialChannels()
        {
            // With no electronic system there is nothing to show; the grid, the colours and
            // m_configuration are left as they were.
            if (m_electronic_system == null)
                return;
            // m_configuration is assigned here, and UpdateTimeSlotTable does nothing until it is
            // set.
            m_configuration = (ivF1Configuration)m_electronic_system.Configuration;
            // The grid is resized to this count without clearing it: rows are added at the end or
            // removed from the end, so surviving rows keep their position before being rewritten
            // below.
            int num1 = m_electronic_system.PhysicalChannels.Count;
            if (num1 > ChannelsGrid.Rows.Count)
            {
                ChannelsGrid.AddRows(num1 - ChannelsGrid.Rows.Count);
            }
            else if (num1 < ChannelsGrid.Rows.Count)
            {
                // Example: 6 grid rows and 4 physical channels gives num2 = 2, and the last row is
                // removed twice, leaving rows 0 to 3.
                int num2 = ChannelsGrid.Rows.Count - num1;
                for (int index = 0; index < num2; ++index)
                {
                    ChannelsGrid.Rows.RemoveAt(ChannelsGrid.Rows.Count - 1);
                }
            }
            // Setting the count text can raise the box's change event, whose handler sets
            // ChannelsChanged and turns the box yellow. Saving and restoring the flag keeps a
            // refresh from counting as a user edit, and the colours are reset right after.
            bool bFlag = this.ChannelsChanged;
            this.NumbersOfChannels.Text = string.Format("{0}", ChannelsGrid.Rows.Count);
            this.ChannelsChanged = bFlag;
            this.NumbersOfChannels.BackColor = Color.Black;
            this.NumbersOfChannels.ForeColor = Color.White; // just syle things
            // Channels is emptied and refilled below in physical-channel order. The after-edit
            // handler indexes it by grid row.
            m_electronic_system.Channels.Clear();
            // Black grid text and a black Apply button mean no pending edits; the edit handlers
            // and UpdateTimeSlotTable turn them red.
            if (this.ChannelsGrid.Styles["Normal"].ForeColor != Color.Black)
            {
                this.ChannelsGrid.Styles["Normal"].ForeColor = Color.Black;
            }
            if (this.ApplyChannelsButton.BackColor != Color.Black)
            {
                this.ApplyChannelsButton.BackColor = Color.Black;
                this.ApplyChannelsButton.ForeColor = Color.White;
            }
            for (int nRow = 0; nRow < num1; ++nRow)
            {
                ivF1ChannelTable electronic_channel = new ivF1ChannelTable();
                // The cast assumes every entry of PhysicalChannels is an ivF1PhysicalChannel; any
                // other type throws InvalidCastException.
                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[nRow];
                // A channel without a DataScan keeps the new table's ScanId and
                // IsEqualisationScan, and FillSerialChannel shows a null ScanId as an empty cell.
                if (channel.DataScan != null)
                {
                    electronic_channel.ScanId = channel.DataScan.ScanId.ToString();
                    electronic_channel.IsEqualisationScan = channel.DataScan.IsEqualisationScan;
                }
                electronic_channel.Channel = channel;
                electronic_channel.Label = channel.Name;
                // Only channels with both an RX and a TX setting get a table entry and a filled
                // grid row; for any other channel the loop adds nothing to Channels and leaves its
                // grid row as it was.
                if (channel.SettingRX != null && channel.SettingTX != null)
                {
                    // Each supported RX module type is handled the same way: find the global RX
                    // index, convert the module's signal mode to the FPR8 enum, then copy gain,
                    // frequency, pulse width and the four enable flags. Module types not listed
                    // leave these fields at the new table's values.
                    switch (channel.SettingRX.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8: // FPR8
                            var castSettings = (ivSettingFPR8)channel.SettingRX;
                            // RXTX maps a global channel index to a board and a board-local
                            // channel. The first key whose board id, module type and local channel
                            // match this setting becomes the RX. Example: if key 10 holds board 2
                            // channel 2 and the setting names module 2 with RX 2, then RX becomes
                            // 10. With no match, RX keeps the new table's value.
                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettings.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8 && keyValuePair.Value.Channel == (long)castSettings.RX)
                                {
                                    electronic_channel.RX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            electronic_channel.SignalMode = castSettings.SignalMode;
                            // In logarithmic mode the stored gain is forced to 0 whatever the
                            // module setting holds; every other mode copies the module's gain.
                            if (electronic_channel.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
                            {
                                electronic_channel.Gain = 0U;
                            }
                            else
                            {
                                electronic_channel.Gain = castSettings.Gain;
                            }

                            // The frequency is 125.0 divided by the prescaler, computed as a
                            // double. Example: prescaler 5 gives 25.0.
                            electronic_channel.Frequency = 125.0 / castSettings.FrequencyPreescaler;
                            electronic_channel.PulseWidth = castSettings.PulseWidth;
                            electronic_channel.ACQAscan = castSettings.ACQEnable;
                            electronic_channel.AT = castSettings.ATEnable;
                            electronic_channel.RawAscan = castSettings.RAWEnable;
                            electronic_channel.Monitor = castSettings.MonitorEnable;
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A: // FPR8A
                            var castSettingsFPR8A = (ivSettingFPR8A)channel.SettingRX;
                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettingsFPR8A.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A && keyValuePair.Value.Channel == (long)castSettingsFPR8A.RX)
                                {
                                    electronic_channel.RX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }

                            // The FPR8A signal mode is copied one-to-one onto the FPR8 enum of the
                            // same name. RF is the starting value, so a mode missing from the
                            // switch below shows as RF.
                            WF1_FPR8_SIGNAL_MODE convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;

                            switch (castSettingsFPR8A.SignalMode)
                            {
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:
                                    convertedMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                                    break;
                            }

                            // The logarithmic check runs on the converted FPR8 value, so only the
                            // plain FPR8A logarithmic mode zeroes the gain; the full-wave and
                            // true-envelope logarithmic modes keep it.
                            electronic_channel.SignalMode = convertedMode;
                            if (electronic_channel.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
                            {
                                electronic_channel.Gain = 0U;
                            }
                            else
                            {
                                electronic_channel.Gain = castSettingsFPR8A.Gain;
                            }
                            electronic_channel.Frequency = 125.0 / castSettingsFPR8A.FrequencyPreescaler;
                            electronic_channel.PulseWidth = castSettingsFPR8A.PulseWidth;
                            electronic_channel.ACQAscan = castSettingsFPR8A.ACQEnable;
                            electronic_channel.AT = castSettingsFPR8A.ATEnable;
                            electronic_channel.RawAscan = castSettingsFPR8A.RAWEnable;
                            electronic_channel.Monitor = castSettingsFPR8A.MonitorEnable;
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2: // FTT2
                            var castSettingsFTT2 = (ivSettingFTT2)channel.SettingRX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                var candidateBoard = keyValuePair.Value.Board;
                                if (candidateBoard.Id == castSettingsFTT2.F1Module.Id &&
                                    candidateBoard.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FTT2 &&
                                    keyValuePair.Value.Channel == castSettingsFTT2.RX)
                                {
                                    electronic_channel.RX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            // FTT2 modes map by name onto the FPR8 enum, with RF used for anything
                            // not listed. No gain is copied for this module type, so Gain keeps
                            // the new table's value.
                            var selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;

                            switch (castSettingsFTT2.SignalMode)
                            {
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                                    break;
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                                    break;
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                                    break;
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                    break;
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                                    break;
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                                    break;
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                                    selectedModeFTT2 = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                                    break;
                            }

                            electronic_channel.SignalMode = selectedModeFTT2;
                            // Same 125.0 over prescaler rule as FPR8. Example: prescaler 25 gives
                            // 5.0.
                            electronic_channel.Frequency = (125.0 / castSettingsFTT2.FrequencyPreescaler);
                            electronic_channel.PulseWidth = castSettingsFTT2.PulseWidth;
                            electronic_channel.ACQAscan = castSettingsFTT2.ACQEnable;
                            electronic_channel.AT = castSettingsFTT2.ATEnable;
                            electronic_channel.RawAscan = castSettingsFTT2.RAWEnable;
                            electronic_channel.Monitor = castSettingsFTT2.MonitorEnable;
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1: // FPRHF1
                            var castSettingsFPRHF1 = (ivSettingFPRHF1)channel.SettingRX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {

                                if (keyValuePair.Value.Board.Id == castSettingsFPRHF1.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPRHF1 && keyValuePair.Value.Channel == (long)castSettingsFPRHF1.RX)
                                {
                                    electronic_channel.RX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }

                            // Only four FPRHF1 modes are handled here. Any other mode leaves
                            // SignalMode at the new table's value, and that value then decides the
                            // gain check below.
                            switch (castSettingsFPRHF1.SignalMode)
                            {
                                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                                    break;
                                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                                    break;
                                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                    break;
                                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC;
                                    break;
                            }

                            if (electronic_channel.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
                            {
                                electronic_channel.Gain = 0U;
                            }
                            else
                            {
                                electronic_channel.Gain = castSettingsFPRHF1.Gain;
                            }
                            // FPRHF1 uses 2000.0 over its prescaler instead of 125.0. Example:
                            // prescaler 100 gives 20.0. Pulse width is fixed at 0, and Monitor is
                            // not set for this module type.
                            electronic_channel.Frequency = 2000.0 / castSettingsFPRHF1.FrequencyPreescaler;
                            electronic_channel.PulseWidth = 0U;
                            electronic_channel.ACQAscan = castSettingsFPRHF1.ACQEnable;
                            electronic_channel.AT = castSettingsFPRHF1.ATEnable;
                            electronic_channel.RawAscan = castSettingsFPRHF1.RAWEnable;
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M: // FPA128M
                            var castSettingsFPA128M = (ivSettingFPA128M)channel.SettingRX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettingsFPA128M.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M && keyValuePair.Value.Channel == (long)castSettingsFPA128M.RX)
                                {
                                    electronic_channel.RX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }

                            // FPA128M modes map by name onto the FPR8 enum. There is no default
                            // case, so an unlisted mode leaves the new table's SignalMode in
                            // place.
                            switch (castSettingsFPA128M.SignalMode)
                            {
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                                    break;
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                                    break;
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                                    break;
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                                    break;
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                                    break;
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                                    break;
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                    electronic_channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                    break;
                            }

                            if (electronic_channel.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
                            {
                                electronic_channel.Gain = 0U;
                            }
                            else
                            {
                                electronic_channel.Gain = castSettingsFPA128M.Gain;
                            }

                            electronic_channel.Frequency = 125.0 / castSettingsFPA128M.FrequencyPreescaler;
                            electronic_channel.PulseWidth = castSettingsFPA128M.PulseWidth;
                            electronic_channel.ACQAscan = castSettingsFPA128M.ACQEnable;
                            electronic_channel.AT = castSettingsFPA128M.ATEnable;
                            electronic_channel.RawAscan = castSettingsFPA128M.RAWEnable;
                            electronic_channel.Monitor = castSettingsFPA128M.MonitorEnable;
                            break;
                    }
                    // TX resolution uses the same RXTX search as RX, but it matches the TX
                    // setting's own module, which can be a different board and type than the RX.
                    // No other TX field is copied.
                    switch (channel.SettingTX.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8: // FPR8
                            var castSettings = (ivSettingFPR8)channel.SettingTX;
                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettings.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8 && keyValuePair.Value.Channel == (long)castSettings.TX)
                                {
                                    electronic_channel.TX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A: // FPR8A
                            var castSettingsFPR8A = (ivSettingFPR8A)channel.SettingTX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettingsFPR8A.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPR8A && keyValuePair.Value.Channel == (long)castSettingsFPR8A.TX)
                                {
                                    electronic_channel.TX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2: // FTT2
                            var castSettingsFTT2 = (ivSettingFTT2)channel.SettingTX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettingsFTT2.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FTT2 && keyValuePair.Value.Channel == (long)castSettingsFTT2.TX)
                                {
                                    electronic_channel.TX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1: // FPRHF1
                            var castSettingsFPRHF1 = (ivSettingFPRHF1)channel.SettingTX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettingsFPRHF1.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPRHF1 && keyValuePair.Value.Channel == (long)castSettingsFPRHF1.TX)
                                {
                                    electronic_channel.TX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            break;


                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M: // FPA128M
                            var castSettingsFPA128M = (ivSettingFPA128M)channel.SettingTX;

                            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> keyValuePair in this.m_electronic_system.RXTX)
                            {
                                if (keyValuePair.Value.Board.Id == castSettingsFPA128M.F1Module.Id && keyValuePair.Value.Board.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M && keyValuePair.Value.Channel == (long)castSettingsFPA128M.TX)
                                {
                                    electronic_channel.TX = (uint)keyValuePair.Key;
                                    break;
                                }
                            }
                            break;
                    }
                    // The table entry is appended before the row is filled, so the entry's index
                    // in Channels grows with each channel that has both settings.
                    this.m_electronic_system.Channels.Add(electronic_channel);
                    // nRow, not the Channels index, chooses the grid row, so the row always
                    // matches the physical channel's position.
                    this.FillSerialChannel(electronic_channel, nRow);
                }
            }
        }

        /// <summary>
        /// Guards NewSerialChannel, whose CheckRow calls Max on the RXTX keys. Max throws on an
        /// empty collection, so the zero-module case must stop here.
        /// </summary>
        private void OnAddChannel(object sender, EventArgs e) {
            // if no modules, do nothing
            if (this.m_electronic_system.RXTX.Count == 0)
            {
                MessageForm.ShowMessageForm(this, "No modules connected. Cannot create new channels");
                return;
            }
            this.NewSerialChannel();
        }

        /// <summary>
        /// A plain call always resets the time-slot association. The edit, delete and mode-change
        /// paths rely on this overload.
        /// </summary>
        private void UpdateTimeSlotTable()
        {
            UpdateTimeSlotTable(true);
        }

        /// <summary>
        /// The reset parameter decides whether the time-slot association is rebuilt or only
        /// refreshed for the programming mode of the combo.
        /// </summary>
        private void UpdateTimeSlotTable(bool reset)
        {
            if (this.m_configuration != null)
            {
                // The combo's selected index is cast straight to F1_PROGRAMMING_MODE, so the combo
                // items must stay in the enum's order.
                this.m_electronic_system.UpdateTimeslotsAssociation((ivF1Configuration.F1_PROGRAMMING_MODE)this.ComboModeSettings.SelectedIndex, reset);
                // Advanced mode cannot survive a reset: the combo is moved to index 2, the DDR
                // parallel association the reset applied.
                if (reset && this.ComboModeSettings.SelectedIndex == (int)ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_ADVANCED)
                {
                    // If the combo's change handler is wired, this assignment runs
                    // OnModeSettingsChanged again for index 2, which takes its reset path.
                    this.ComboModeSettings.SelectedIndex = 2;
                }
                // Only a reset marks the Apply button red; a non-reset refresh from advanced mode
                // leaves its colour alone.
                if (reset)
                {
                    if (this.ApplyChannelsButton.BackColor != Color.Red)
                    {
                        this.ApplyChannelsButton.BackColor = Color.Red;
                        this.ApplyChannelsButton.ForeColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the command processor to create a channel instead of adding a grid row here. The
        /// new channel index is the current row count, or the highest RXTX key if that count is not
        /// a valid index.
        /// </summary>
        private void NewSerialChannel()
        {
            int row = ChannelsGrid.Rows.Count; // get whats the channel id of the new channel we are going to add
            row = this.CheckRow(row);
            var commandProcessor =  this.m_electronic_system.CommandServer.CommandProcessor;
            // The same index is passed for both of the first two arguments, together with an empty
            // string.
            commandProcessor.AddChannel(row, row, "");
        }

        /// <summary>
        /// Example: with RXTX keys 0 to 7 and 9 grid rows, 9 is not a key, so the result is 7. With
        /// 3 rows, 3 is a key and is returned unchanged.
        /// </summary>
        private int CheckRow(int row)
        {
            if (!this.m_electronic_system.RXTX.ContainsKey(row))
            {
                // Max requires a non-empty key set; OnAddChannel makes sure of this before this
                // runs.
                row = this.m_electronic_system.RXTX.Keys.Max();
            }

            return row;
        }

        /// <summary>
        /// Writes one table entry into the grid row given, in the column order the edit handlers
        /// expect: number, label, TX, RX, scan, ACQ, AT, raw, monitor.
        /// </summary>
        private void FillSerialChannel(ivF1ChannelTable electronic_channel, int row)
        {
            // Setting the current row first matters because the after-edit handler, which calls
            // this method, reads ChannelsGrid.Row.
            ChannelsGrid.Row = row;
            // The first column shows a 1-based number. Example: row 0 shows "1".
            ChannelsGrid[row, 0] = (object)(row + 1).ToString();
            ChannelsGrid[row, 1] = electronic_channel.Label;
            // TX and RX are stored as uint values, so the uint casts in the edit handlers succeed
            // on cells filled here.
            ChannelsGrid[row, 2] = electronic_channel.TX;
            ChannelsGrid[row, 3] = electronic_channel.RX;

            ChannelsGrid[row, 4] = electronic_channel.ScanId ?? string.Empty;
            ChannelsGrid[row, 5] = electronic_channel.ACQAscan;
            ChannelsGrid[row, 6] = electronic_channel.AT;
            ChannelsGrid[row, 7] = electronic_channel.RawAscan;
            ChannelsGrid[row, 8] = electronic_channel.Monitor;
        }


        /// <summary>
        /// Removes the channel at the current grid row through the command processor. The grid and
        /// Channels are not changed here.
        /// </summary>
        private void OnDeleteChannel(object sender, EventArgs e)
        {
            if (this.ChannelsGrid.Rows.Count <= 0) return;     // no channel to delete

            var commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Only the equalisation-channel error gets a message; any other failure result passes
            // silently.
            var result = commandProcessor.RemoveChannel(new ivF1RequestObjectChannel(this.ChannelsGrid.Row));

            if (result.Error == ivF1CommandError.EQUALISATION_CHANNEL)
            {
                MessageForm.ShowMessageForm(this, "This is an equalisation channel. Please, use button 'Delete' in electronic equalisation form");
            }
        }



        /// <summary>
        /// Order matters: the grid row and the Channels entry at the same index are removed
        /// together, and the time-slot table is then reset, which also marks Apply red.
        /// </summary>
        private void DeleteChannel(int row)
        {
            this.ChannelsGrid.Rows.RemoveAt(row);
            this.DeleteElectronicChannel(row);
            this.UpdateTimeSlotTable();
        }

        /// <summary>
        /// Assumes Channels[row] is the entry shown in grid row row. An index past the end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void DeleteElectronicChannel(int row)
        {
            this.m_electronic_system.Channels.RemoveAt(row);
        }

        /// <summary>
        /// Event wrapper; the success result of the apply is discarded.
        /// </summary>
        private void OnApplyChannels(object sender, EventArgs e)
        {
            OnApplyChannels();
        }

        /// <summary>
        /// Sends the auto-adjust setting and then programs the channels. If either step fails or
        /// returns null, false is returned, and only a failure of the first step shows a message.
        /// The wait cursor is reset on every path.
        /// </summary>
        private bool OnApplyChannels()
        {
            this.Cursor = Cursors.WaitCursor;
            var commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

            // The auto-adjust checkbox is sent before programming, so the programming step runs
            // with the current checkbox state.
            var result = commandProcessor.SetAutoAdjustChannelsDuration(this.AutoAdjustTimeSlotsCheckBox.Checked);

            if (result == null ||
                result.Error != ivF1CommandError.SUCCESS)
            {
                this.Cursor = Cursors.Default;
                MessageForm.ShowMessageForm("Error programming channels");
                return false;
            }

            result = commandProcessor.ProgramChannels();

            this.Cursor = Cursors.Default;
            if (result == null ||
                result.Error != ivF1CommandError.SUCCESS)
            {
                return false;
            }
            // After a successful apply that leaves no channels, the general panels are disabled.
            if (this.m_electronic_system.Channels.Count == 0)
            {
                this.EnableGeneralPanels(false);
            }
            return true;
        }


        /// <summary>
        /// Advanced mode refreshes the time-slot association without a reset and shows the
        /// manual-mode button. Every other mode hides the button and runs a full reset.
        /// </summary>
        private void OnModeSettingsChanged(object sender, EventArgs e)
        {
            ivF1Configuration.F1_PROGRAMMING_MODE selectedIndex = (ivF1Configuration.F1_PROGRAMMING_MODE)ComboModeSettings.SelectedIndex;

            if (selectedIndex == ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_ADVANCED)
            {
                // Passing false is needed here: a reset while advanced is selected would move the
                // combo to index 2.
                UpdateTimeSlotTable(false);
                this.buttonManualMode.Visible = true;
                return;
            }

            this.buttonManualMode.Visible = false;
            this.UpdateTimeSlotTable();
        }


        /// <summary>
        /// Cancels an edit before it starts when the current cell value cannot be unboxed to the
        /// column's type. Unboxing must match the exact type: a boxed int in the TX column throws
        /// InvalidCastException and cancels the edit, even though the number would fit in a uint.
        /// </summary>
        private void OnChannelsSerialModeBeforeColEdit(object sender, C1.Win.C1TrueDBGrid.BeforeColEditEventArgs e)
        {
            C1.Win.C1TrueDBGrid.C1DataColumn dataColumn = (e.Column as C1.Win.C1TrueDBGrid.C1DisplayColumn).DataColumn;
            object cellValue = dataColumn.CellValue(this.ChannelsGrid.Row);

            try
            {
                // The column index is cast to SerialModeColumns, so the enum values must match the
                // grid's column positions. The scan column and unlisted columns are never
                // cancelled.
                switch ((ivF1GeneralControl.SerialModeColumns)e.ColIndex)
                {
                    case ivF1GeneralControl.SerialModeColumns.COL_LABEL:
                        var cellLabel = (string)cellValue;
                        break;
                    case ivF1GeneralControl.SerialModeColumns.COL_ACQ:
                    case ivF1GeneralControl.SerialModeColumns.COL_AT:
                    case ivF1GeneralControl.SerialModeColumns.COL_RAW:
                    case ivF1GeneralControl.SerialModeColumns.COL_MONITOR:
                        var cellBool = (bool)cellValue;
                        break;
                    case ivF1GeneralControl.SerialModeColumns.COL_SCAN:
                        break;
                    case ivF1GeneralControl.SerialModeColumns.COL_TX:
                    case ivF1GeneralControl.SerialModeColumns.COL_RX:
                        var cellUint = (uint)cellValue;
                        break;
                }
            }
            catch (InvalidCastException)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies a finished cell edit to the Channels entry at the current grid row, marks the
        /// table as changed, and resets module defaults when TX or RX moves to a board of another
        /// module type.
        /// </summary>
        private void OnChannelsSerialModeAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            // Without an electronic system there is no channel table to update.
            if (m_electronic_system == null)
                return;

            // this is a serial mode channel table line that has been edited
            var electronic_table = this.m_electronic_system.Channels[this.ChannelsGrid.Row];

            // data stored in this cell/line
            C1.Win.C1TrueDBGrid.C1DataColumn dataColumn = (e.Column as C1.Win.C1TrueDBGrid.C1DisplayColumn).DataColumn;
            // value is the cell value for the edited row; several cases read dataColumn.Value
            // instead.
            object value = dataColumn.CellValue(this.ChannelsGrid.Row);

            // notify that changes have been made
            if (this.ChannelsGrid.Styles["Normal"].ForeColor != Color.Red)
            {
                // The red text and red Apply button are set before the edit is checked, so even a
                // rejected or early-returning edit leaves them red.
                this.ChannelsGrid.Styles["Normal"].ForeColor = Color.Red;
            }
            if (this.ApplyChannelsButton.BackColor != Color.Red)
            {
                this.ApplyChannelsButton.BackColor = Color.Red;
                this.ApplyChannelsButton.ForeColor = Color.White;
            }

            // The two flags record whether TX or RX moved to a board of a different module type;
            // only the TX and RX cases can set them.
            bool bTXEdit = false;
            bool bRXEdit = false;
            ivF1Module module1 = e.ColIndex == 3 || e.ColIndex == 2 ? null : this.m_electronic_system.RXTX[Convert.ToInt32((uint)this.ChannelsGrid.Columns[2].Value)].Board;

            ivF1Module module2 = e.ColIndex == 3 || e.ColIndex == 2 ? null : this.m_electronic_system.RXTX[Convert.ToInt32((uint)this.ChannelsGrid.Columns[3].Value)].Board;

            WF1_MODULE_TYPE defaultTXModule = WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN;
            WF1_MODULE_TYPE electronicTXModule = WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN;
            WF1_MODULE_TYPE defaultRXModule = WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN;
            WF1_MODULE_TYPE electronicRXModule = WF1_MODULE_TYPE.WF1_MODULE_UNKNOWN;

            try
            {
                switch ((ivF1GeneralControl.SerialModeColumns)e.ColIndex)
                {
                    case ivF1GeneralControl.SerialModeColumns.COL_LABEL:
                        // Renaming updates both the table label and the physical channel's name,
                        // and then raises the acquisition manager's name-changed notification.
                        electronic_table.Label            = (string)dataColumn.Value;
                        if (electronic_table.Channel != null)
                        {
                            electronic_table.Channel.Name = (string)dataColumn.Value;
                        }
                        this.m_electronic_system.AcquisitionManager.RaisePhysicalChannelNameChanged();
                        break;

                    case ivF1GeneralControl.SerialModeColumns.COL_ACQ:
                        // ACQ and Monitor are kept exclusive: turning ACQ on clears Monitor in the
                        // table and in grid column 8.
                        electronic_table.ACQAscan = (bool)value;
                        if (electronic_table.ACQAscan && electronic_table.Monitor)
                        {
                            electronic_table.Monitor = false;
                            this.ChannelsGrid.Columns[8].Value = false;
                        }
                        break;

                    case ivF1GeneralControl.SerialModeColumns.COL_AT:
                        electronic_table.AT = (bool)value;
                        break;

                    case ivF1GeneralControl.SerialModeColumns.COL_RAW:
                        electronic_table.RawAscan = (bool)value;
                        break;

                    case ivF1GeneralControl.SerialModeColumns.COL_MONITOR:
                        // While ACQ is on, Monitor cannot be switched on: a checked cell is set
                        // back to false and the method returns. This skips setting ChannelsChanged
                        // and leaves the table's Monitor unchanged.
                        if (electronic_table.ACQAscan)
                        {
                            if ((bool)value)
                            {
                                this.ChannelsGrid.Columns[8].Value = false;
                            }
                            return;
                        }
                        electronic_table.Monitor = (bool)value;
                        break;

                    case ivF1GeneralControl.SerialModeColumns.COL_SCAN:
                        // The cell text is parsed as a Guid. A malformed string is swallowed and
                        // leaves scan null, so typing "abc" on a normal channel clears its ScanId.
                        ivKernel.ivDataScan scan = null;

                        if (dataColumn.Value != null)
                        {
                            string scanIdStr = (string)dataColumn.Value;

                            if (!string.IsNullOrEmpty(scanIdStr))
                            {
                                try
                                {
                                    scan = this.m_electronic_system.ScanManager.GetScanById(new Guid(scanIdStr));
                                }
                                catch (FormatException)
                                {
                                    //suppress
                                }
                            }
                        }

                        // A normal channel can take only non-equalisation scans, and an
                        // equalisation channel's scan cannot be changed from this grid. In both
                        // blocked cases the cell is set back to the stored ScanId and nothing else
                        // changes.
                        if (!electronic_table.IsEqualisationScan)
                        {
                            if (scan != null)
                            {
                                // Re-entering the scan the channel already has leaves ScanId
                                // untouched.
                                if (!object.Equals(electronic_table.ScanId, scan.ScanId.ToString()))
                                {
                                    if (scan.IsEqualisationScan)
                                    {
                                        //can not assign an eq scan to a non-eq channel
                                        dataColumn.Value = electronic_table.ScanId ?? string.Empty;
                                        // Returning here skips setting ChannelsChanged as well as
                                        // the TX and RX default handling below.
                                        return;
                                    }
                                    else
                                    {
                                        electronic_table.ScanId = scan.ScanId.ToString();
                                    }
                                }
                            }
                            else
                            {
                                // An empty cell, or an id with no matching scan, unassigns the
                                // scan on a normal channel.
                                electronic_table.ScanId = string.Empty;
                            }
                        }
                        else
                        {
                            //can not deassign an eq scan from an eq channel here
                            dataColumn.Value = electronic_table.ScanId ?? string.Empty;
                        }
                        break;

                    case ivF1GeneralControl.SerialModeColumns.COL_TX:
                        // A TX index at or past the number of physical inputs is clamped to the
                        // last one. Example: with 16 inputs, entering 20 stores 15.
                        if ((uint)this.ChannelsGrid.Columns[2].Value >= this.m_configuration.ElectronicConfiguration.GetNumPhysicalInputs())
                            this.ChannelsGrid.Columns[2].Value = (object)(this.m_configuration.ElectronicConfiguration.GetNumPhysicalInputs() - 1U);
                        // Both the new and the old index must be RXTX keys, or the lookups throw
                        // KeyNotFoundException. bTXEdit is true only when the board's module type
                        // changes.
                        defaultTXModule = this.m_electronic_system.RXTX[Convert.ToInt32((uint)this.ChannelsGrid.Columns[2].Value)].Board.ModuleType;
                        electronicTXModule = this.m_electronic_system.RXTX[Convert.ToInt32(electronic_table.TX)].Board.ModuleType;
                        electronic_table.TX = (uint)this.ChannelsGrid.Columns[2].Value;
                        bTXEdit = electronicTXModule != defaultTXModule;
                        // Changing TX or RX resets the time-slot association, which marks Apply
                        // red. If advanced mode is selected, the combo moves to index 2.
                        this.UpdateTimeSlotTable();
                        break;
                    case ivF1GeneralControl.SerialModeColumns.COL_RX:
                        // Same clamp as TX. Here electronicRXModule holds the new board's type and
                        // defaultRXModule the old one, the reverse of the TX case's naming.
                        if ((uint)this.ChannelsGrid.Columns[3].Value >= this.m_configuration.ElectronicConfiguration.GetNumPhysicalInputs())
                            this.ChannelsGrid.Columns[3].Value = (object)(this.m_configuration.ElectronicConfiguration.GetNumPhysicalInputs() - 1U);
                        electronicRXModule = this.m_electronic_system.RXTX[Convert.ToInt32((uint)this.ChannelsGrid.Columns[3].Value)].Board.ModuleType;
                        defaultRXModule = this.m_electronic_system.RXTX[Convert.ToInt32(electronic_table.RX)].Board.ModuleType;
                        electronic_table.RX = (uint)this.ChannelsGrid.Columns[3].Value;
                        bRXEdit = defaultRXModule != electronicRXModule;
                        this.UpdateTimeSlotTable();
                        break;
                }
            }
            catch (InvalidCastException)
            {
            }
            // In both calls the module type passed is the new board's type, together with the grid
            // row as the channel index.
            if (bTXEdit)
                this.m_electronic_system.SetElectronicChannelDefaultTxValues(electronic_table, defaultTXModule, new uint?((uint)this.ChannelsGrid.Row));
            if (bRXEdit)
                this.m_electronic_system.SetElectronicChannelDefaultRxValues(electronic_table, electronicRXModule, new uint?((uint)this.ChannelsGrid.Row));
            if (bTXEdit || bRXEdit)
            {
                // Both module types are read again from the updated table, because the default
                // setters may have changed TX or RX.
                electronicRXModule = defaultRXModule = this.m_electronic_system.RXTX[Convert.ToInt32(electronic_table.RX)].Board.ModuleType;
                defaultTXModule = electronicTXModule = this.m_electronic_system.RXTX[Convert.ToInt32(electronic_table.TX)].Board.ModuleType;
                // The scan assignment survives the module change only when the RX or the TX board
                // is an FPA128M; otherwise the scan and the equalisation flag are cleared.
                if (electronicRXModule != WF1_MODULE_TYPE.WF1_MODULE_FPA128M && defaultTXModule != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                {
                    electronic_table.ScanId = string.Empty;
                    electronic_table.IsEqualisationScan = false;
                }
                // The handler is detached while the row is rewritten, so writing the cells does
                // not run this method again.
                this.ChannelsGrid.AfterColEdit -= new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnChannelsSerialModeAfterColEdit);
                this.FillSerialChannel(electronic_table, this.ChannelsGrid.Row);
                this.ChannelsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(this.OnChannelsSerialModeAfterColEdit);
            }
            // Every path that reaches this point counts as a pending change, and leaving the
            // channels tab will then ask whether to discard it.
            this.ChannelsChanged = true;
        }



        /// <summary>
        /// The check runs only when there are unapplied changes and the channels tab is the one
        /// being left.
        /// </summary>
        private void OnTabSettingsDeselecting(object sender, TabControlCancelEventArgs e)
        {
            if (!this.ChannelsChanged || this.TabSettings.SelectedTab != (object)this.TabPageChannels)
                return;
            // No keeps the user on the tab by cancelling the switch. Yes discards the changes
            // through the command processor.
            if (MessageForm.ShowMessageForm((IWin32Window)this, "The channel list has been changed. Discard the changes?", "Warning", MessageBoxButtons.YesNo) == DialogResult.No)
                e.Cancel = true;
            else
                this.m_electronic_system.CommandServer.CommandProcessor.DiscardChannelChanges();
        }

        /// <summary>
        /// The yellow box and ChannelsChanged mark a changed channel count. FillSerialChannels
        /// restores the black box and the previous flag after writing the count itself.
        /// </summary>
        private void OnNumbersOfChannelsChanged(object sender, EventArgs e)
        {
            this.NumbersOfChannels.BackColor = Color.Yellow;
            this.NumbersOfChannels.ForeColor = Color.Black;
            this.ChannelsChanged = true;
        }

        #endregion

    }
}
