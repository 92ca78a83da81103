/*
 * Keeps the encoder, software-gate, back-wall filtering and logical-channel grids of the general
 * control in step with the loaded electronic system, and writes user edits back to it. Fill
 * methods copy values from m_electronic_system and from the active focal law's channel firmware
 * into the TrueDBGrids. Edit, key and selection handlers read cells or combo indexes back, update
 * the model objects and, where needed, send commands through the command server's processor. The
 * back-wall filtering methods share m_gap_list, which holds one gap per displayed row. Several
 * handlers set ChannelsChanged to flag pending channel edits, and several return early when no
 * electronic system is loaded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using mutKernel;
using ivKernel;
using ivF1Commands;
using WivF1;
using ivF1;
using ivF1.CommandServer;


using Glass;
using CustomControls;
using C1.Win.C1TrueDBGrid;

using ivF1Commands.Entities;
using ivCommands.Logic.Utils;
using mutApplication;
using System.Linq;

namespace ivF1
{
    /// <summary>
    /// Summary description for ivF1GeneralControl.
    /// </summary>
    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivKernel.ivPanelControl, IivF1LogicChannelProvider
    {
        /// Functions that are invoked when the number of channels (logic channels) is changed in the GUI
        private void CreateNewChannels()
        {
            // if there are no modules, then we cannot create new channels
            if (m_electronic_system != null && m_electronic_system.RXTX.Count == 0)
            {
                // Only a loaded system with an empty RXTX map gets here; with no system at all,
                // this check is skipped and the null case further down resets the field instead.
                MessageForm.ShowMessageForm(this, "No modules connected. Cannot create new channels");
                return;
            }



            int number_of_channels = 0;
            // Non-numeric text is ignored, and the field keeps whatever the user typed.
            if (!Int32.TryParse(NumbersOfChannels.Text, out number_of_channels))
            {
                return;
            }

            // With no electronic system loaded the field is reset to 0 and nothing else changes.
            if (m_electronic_system == null)
            {
                NumbersOfChannels.Text = string.Format("{0}", 0);
                return;
            }

            // If none of the five listed module kinds is configured, no channel can be routed, so
            // the request is cancelled by forcing the field back to 0.
            if ((m_configuration.ElectronicConfiguration.FPR8ModulesNumber <= 0) &&
                (m_configuration.ElectronicConfiguration.FPRHF1ModulesNumber <= 0) &&
                 (m_configuration.ElectronicConfiguration.FPA128MModulesNumber <= 0) &&
                  (m_configuration.ElectronicConfiguration.FPR8AModulesNumber <= 0) &&
                   (m_configuration.ElectronicConfiguration.FTT2ModulesNumber <= 0))

            {
                NumbersOfChannels.Text = string.Format("{0}", 0);
                return;

            }
            // 128 is the upper bound on logical channels; a larger or negative request restores
            // the field to the current count and changes nothing.
            if (number_of_channels > 128 || number_of_channels < 0)
            {
                NumbersOfChannels.Text = string.Format("{0}", m_electronic_system.Channels.Count);
                return;
            }

            int old_number_of_channels = m_electronic_system.Channels.Count;
            // Both the Leave and Return handlers call this method, so pressing Return and then
            // leaving the box runs it twice; the second call stops here because the count already
            // matches.
            if (old_number_of_channels == number_of_channels)
            {
                return;
            }

            if (number_of_channels > old_number_of_channels)
            {
                // Example: going from 3 to 5 channels adds rows 3 and 4, each passed through
                // CheckRow before it is used as both arguments of AddChannel.
                int number_of_channels_to_add = number_of_channels - old_number_of_channels;
                for (int i = 0; i < number_of_channels_to_add; i++)
                {
                    int row = old_number_of_channels + i;
                    row = CheckRow(row);
                    ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
                    ivCommandValueResult<ivF1CommandError, int> result = command_processor.AddChannel(row, row, "");
                    // A null result or any error other than ALL_OK stops the loop at once;
                    // channels already added stay, the grid is not refilled and ChannelsChanged is
                    // not set.
                    if ((null == result) || (result.Error != ivF1CommandError.ALL_OK))
                    {
                        MessageForm.ShowMessageForm("There was an error adding channels");

                        return;
                    }

                }
                // After adding, every channel row from 0 to the new count is refilled, not only
                // the new ones.
                for (int i = 0; i < number_of_channels; i++)
                {

                    FillSerialChannel(m_electronic_system.Channels[i], i);
                }
            }
            else if (number_of_channels < old_number_of_channels)
            {
                // Channels are removed from the highest index down, so earlier indexes stay valid.
                // Example: going from 5 to 3 deletes index 4, then index 3.
                int number_of_channels_to_delete = old_number_of_channels - number_of_channels;
                for (int i = 0; i < number_of_channels_to_delete; i++)
                {
                    DeleteElectronicChannel(old_number_of_channels - 1 - i);
                }
                for (int i = 0; i < number_of_channels_to_delete; i++)
                {
                    // The grid's last row is removed once per deleted channel, so the grid row
                    // count drops by the same amount as the channel count.
                    ChannelsGrid.Rows.RemoveAt(ChannelsGrid.RowCount - 1);

                }
                for (int i = 0; i < number_of_channels; i++)
                {


                    FillSerialChannel(m_electronic_system.Channels[i], i);
                }
            }
            // White on black marks the field as accepted; this is reached only when the count
            // actually changed and every add succeeded.
            NumbersOfChannels.BackColor = Color.Black;
            NumbersOfChannels.ForeColor = Color.White;
            ChannelsChanged = true;

        }

        private void OnNumbersOfChannelsLeave(object sender, EventArgs e)
        {
            CreateNewChannels();
        }

        private void NumbersOfChannels_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                CreateNewChannels();
            }
        }


        private void OneFilePerChannelClick(object sender, EventArgs e)
        {
            // Copies the checkbox state straight into the system and flags the channel settings as
            // changed.
            m_electronic_system.OneFilePerChannel = OneFilePerChannelBttn.Checked;
            ChannelsChanged = true;
        }

        #region Encoders TrueDBGrid

        private void FillEncoders()
        {
            // The grid is cleared before the null check, so with no electronic system loaded it is
            // left empty.
            EncodersGrid.Rows.Clear();
            if (m_electronic_system == null)
                return;


            // Columns 16 and 17 hold the trigger grid and trigger mode; they are shown and
            // editable only when acquisition is triggered by coordinates, and are otherwise hidden
            // and locked.
            if (m_configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES)
            {
                EncodersGrid.Splits[0].DisplayColumns[16].Locked = false;
                EncodersGrid.Splits[0].DisplayColumns[16].Visible = true;
                EncodersGrid.Splits[0].DisplayColumns[17].Locked = false;
                EncodersGrid.Splits[0].DisplayColumns[17].Visible = true;
            }
            else
            {

                EncodersGrid.Splits[0].DisplayColumns[16].Locked = true;
                EncodersGrid.Splits[0].DisplayColumns[16].Visible = false;
                EncodersGrid.Splits[0].DisplayColumns[17].Locked = true;
                EncodersGrid.Splits[0].DisplayColumns[17].Visible = false;
            }

            int i;
            uint flag;
            foreach (ivF1EncoderInBoard encoder_in_board in m_electronic_system.Encoders)
            {
                // One row is added per encoder, in the order of m_electronic_system.Encoders, and
                // the returned index is used as the row; OnEncodersGridAfterColEdit depends on
                // this one-to-one order.
                i = EncodersGrid.AddRows(1);
                EncodersGrid[i, 0] = (i + 1);
                // The board label shows the board id as 1-based, so board id 0 shows as "-1" after
                // the module type.
                EncodersGrid[i, 1] = encoder_in_board.Board.ModuleType + "-" + (encoder_in_board.Board.Id + 1);
                flag = 1;
                switch (encoder_in_board.Board.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FMI12: ;
                        // The bit tested is the encoder's position in its board's encoder list.
                        // Example: the third encoder has index 2, so flag = 1 << 2 = 4, and column
                        // 2 is checked when bit 2 of the frame's EncoderMask is set.
                        flag = flag << (ushort)((ivFMI12)encoder_in_board.Board).Encoders.IndexOf(encoder_in_board.Encoder);
                        if ((((ivFMI12)encoder_in_board.Board).MachineFrame.EncoderMask & flag) != 0)
                            EncodersGrid[i, 2] = true;
                        else
                            EncodersGrid[i, 2] = false;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                        flag = flag << (ushort)((ivFSC)encoder_in_board.Board).Encoders.IndexOf(encoder_in_board.Encoder);
                        if ((((ivFSC)encoder_in_board.Board).MachineFrame.EncoderMask & flag) != 0)
                            EncodersGrid[i, 2] = true;
                        else
                            EncodersGrid[i, 2] = false;
                        // Only FMI12 and FSC boards set the enable cell; encoders on any other
                        // module type leave column 2 unset.
                        break;
                }
                EncodersGrid[i, 3] = encoder_in_board.Encoder.Value;
                EncodersGrid[i, 4] = encoder_in_board.Encoder.ValueOnC;
                EncodersGrid[i, 5] = encoder_in_board.Encoder.Type;
                EncodersGrid[i, 6] = encoder_in_board.Encoder.ABSwap;
                EncodersGrid[i, 7] = encoder_in_board.Encoder.CInvert;
                EncodersGrid[i, 8] = encoder_in_board.Encoder.CAssignment;
                EncodersGrid[i, 9] = encoder_in_board.Encoder.BackwardPreset;
                EncodersGrid[i, 10] = encoder_in_board.Encoder.ForwardPreset;
                EncodersGrid[i, 11] = encoder_in_board.Encoder.Filter;
                EncodersGrid[i, 12] = encoder_in_board.Encoder.CircularModeOn;
                EncodersGrid[i, 13] = encoder_in_board.Encoder.CircularModeMaxValue;
                EncodersGrid[i, 14] = encoder_in_board.Encoder.PhotoReadOutOn;
                EncodersGrid[i, 15] = encoder_in_board.Encoder.PresetOnCMode;
                EncodersGrid[i, 16] = encoder_in_board.Encoder.TriggerGrid;
                EncodersGrid[i, 17] = encoder_in_board.Encoder.TriggerMode;
            }

        }

        #endregion

        #region SW gates TrueDBGrid

        private void FillSWGates(ivF1PhysicalChannel channel)
        {


            ivF1FocalLaw active_focal_law = channel.ActiveFocalLaw;
            // With no channel firmware on the active focal law, the method returns before the grid
            // is cleared, so rows from an earlier fill stay visible.
            if (null == active_focal_law.ChannelFW)
            {
                return;
            }
            GatesSWGrid.SuspendLayout();

            GatesSWGrid.Rows.Clear();
            if (active_focal_law.ChannelFW.GatesSWCount > 0)
            {
                GatesSWGrid.AddRows(active_focal_law.ChannelFW.GatesSWCount);
            }

            mutUnit sound_path_unit = channel.SoundPathUnit;
            mutUnit amplitude_unit = channel.AmplitudeUnit;
            double min_amp = 0;
            double max_amp = 100;
            // The limits start at 0 and 100 and are then replaced by the firmware's limits for the
            // channel's amplitude unit; both threshold converters below use them.
            active_focal_law.ChannelFW.GetAmplitudeLimits(ref min_amp, ref max_amp, amplitude_unit);


            for (int i = 0; i < active_focal_law.ChannelFW.GatesSWCount; i++)
            {
                mutSWGate sw_gate = active_focal_law.ChannelFW.GatesSW(i);

                GatesSWGrid[i, 0] = (i + 1);
                GatesSWGrid[i, 1] = sw_gate.EnableSW;
                GatesSWGrid[i, 2] = sw_gate.EchoesNumber;
                GatesSWGrid[i, 3] = sound_path_unit.FromBaseToString(sw_gate.Start, true);
                // Column 4 shows the gate length (End minus Start) rather than the end position,
                // in the sound-path unit.
                GatesSWGrid[i, 4] = sound_path_unit.FromBaseToString(sw_gate.End - sw_gate.Start, true);
                GatesSWGrid[i, 5] = sw_gate.Polarity;
                GatesSWGrid[i, 10] = sound_path_unit.FromBaseToString(sw_gate.MSE, true);
                // The colour is stored as an ARGB integer for the colour column.
                GatesSWGrid[i, 6] = sw_gate.Color.ToArgb();
                // Enum names are shown with underscores turned into spaces. For the sync columns
                // below, a NONE value becomes DBNull so that the cell appears empty.
                GatesSWGrid[i, 9] = sw_gate.DetectionType.ToString().Replace("_", " ");
                if (sw_gate.SynchronizationType != mutSWGate.SynchronizationOfGates.NONE)
                {
                    GatesSWGrid[i, 11] = sw_gate.SynchronizationType.ToString().Replace("_", " ");
                }
                else
                {
                    GatesSWGrid[i, 11] = DBNull.Value;
                }
                if (sw_gate.EchoLossOfSyncStartOfGate != mutSWGate.EchoLossOfSynchronization.NONE)
                {
                    GatesSWGrid[i, 12] = sw_gate.EchoLossOfSyncStartOfGate.ToString().Replace("_", " ");
                }
                else
                {
                    GatesSWGrid[i, 12] = DBNull.Value;
                }
                if (sw_gate.EchoLossOfSyncEndOfGate != mutSWGate.EchoLossOfSynchronization.NONE)
                {
                    GatesSWGrid[i, 13] = sw_gate.EchoLossOfSyncEndOfGate.ToString().Replace("_", " ");
                }
                else
                {
                    GatesSWGrid[i, 13] = DBNull.Value;
                }

                // A synchronisation gate index of -1 means no gate, and it is shown as an empty
                // cell.
                if (sw_gate.IndexGateStartSynchronization != -1)
                {
                    GatesSWGrid[i, 14] = sw_gate.IndexGateStartSynchronization;
                }
                else
                {
                    GatesSWGrid[i, 14] = DBNull.Value;
                }
                if (sw_gate.IndexGateEndSynchronization != -1)
                {
                    GatesSWGrid[i, 15] = sw_gate.IndexGateEndSynchronization;
                }
                else
                {
                    GatesSWGrid[i, 15] = DBNull.Value;
                }

                // The raw stored threshold is the default; each converter below replaces it only
                // for certain unit subtypes and otherwise leaves it as is.
                double value_thr_upper = sw_gate.UpperThreshold;

                if (active_focal_law.ChannelFW.Logarithmic == true)
                {

                    GetUpperThresholdLogSignal(min_amp, max_amp, amplitude_unit, sw_gate, ref value_thr_upper);

                }
                else
                {

                    GetUpperThresholdNotLogSignal(min_amp, max_amp, amplitude_unit, sw_gate, ref value_thr_upper);

                }

                // The polarity column is editable only for bipolar signals. The lock is set on
                // every pass through the loop with the same value, so with zero gates it keeps its
                // previous state.
                if (active_focal_law.ChannelFW.Bipolar == true)
                {
                    GatesSWGrid.Splits[0].DisplayColumns[5].Locked = false;
                }
                else
                {
                    GatesSWGrid.Splits[0].DisplayColumns[5].Locked = true;
                }


                switch (sw_gate.Polarity)
                {
                    case mutSWGate.PolarityType.POSITIVE:
                        // POSITIVE fills only the upper threshold column, NEGATIVE only the lower
                        // one, and BOTH fills both. The lower threshold is negated before
                        // formatting, so a stored -20 shows as 20 in the amplitude unit.
                        GatesSWGrid[i, 7] = ivCultureHelper.DoubleToString("{0:F1} {1}", value_thr_upper, amplitude_unit.Label);
                        break;
                    case mutSWGate.PolarityType.NEGATIVE:
                        GatesSWGrid[i, 8] = amplitude_unit.FromBaseToString(-sw_gate.LowerThreshold, true);
                        break;
                    case mutSWGate.PolarityType.BOTH:
                        GatesSWGrid[i, 7] = ivCultureHelper.DoubleToString("{0:F1} {1}", value_thr_upper, amplitude_unit.Label);
                        GatesSWGrid[i, 8] = amplitude_unit.FromBaseToString(-sw_gate.LowerThreshold, true);
                        break;
                }

            }
            // Paired with the SuspendLayout above, so all cell writes are laid out in one pass.
            GatesSWGrid.ResumeLayout(true);
        }



        private void FillSWGatesBackWallFilteringParameters(ivF1PhysicalChannel channel)
        {


            ivF1FocalLaw active_focal_law = channel.ActiveFocalLaw;
            if (null == active_focal_law.ChannelFW)
            {
                return;
            }
            GridBackWallFilteringParameters.SuspendLayout();


            // A gate gets a filtering row if either its start or its end loss-of-sync mode is
            // BACKWALL. Example: gates 0 and 2 set to BACKWALL give a count of 2.
            int filteringParametersCount = active_focal_law.ChannelFW.GatesSWList().Count(a => a.EchoLossOfSyncStartOfGate == mutSWGate.EchoLossOfSynchronization.BACKWALL || a.EchoLossOfSyncEndOfGate == mutSWGate.EchoLossOfSynchronization.BACKWALL);
            // m_gap_list is created on first use and then kept across calls; row n of this grid
            // reads its gap from entry n.
            if (m_gap_list == null)
            {
                m_gap_list = new List<double>();
            }
            // The grid is resized to the count: extra rows are appended, or the surplus rows from
            // index count onward are deleted. When the sizes already match, Delete is called with
            // a length of 0.
            int diff = filteringParametersCount - GridBackWallFilteringParameters.RowCount;
            if (diff > 0)
            {
                GridBackWallFilteringParameters.AddRows(diff);
            }
            else
            {
                GridBackWallFilteringParameters.Delete(filteringParametersCount, Math.Abs(diff));
                // When shrinking, only the single gap entry at index count is dropped, and only if
                // the list is long enough to have one.
                if (m_gap_list != null && m_gap_list.Count >= filteringParametersCount + 1)
                {
                    m_gap_list.RemoveAt(filteringParametersCount);
                }

            }

            int row = 0;
            for (int i = 0; i < active_focal_law.ChannelFW.GatesSWCount; i++)
            {
                if (active_focal_law.ChannelFW.GatesSW(i).EchoLossOfSyncStartOfGate == mutSWGate.EchoLossOfSynchronization.BACKWALL ||
                    active_focal_law.ChannelFW.GatesSW(i).EchoLossOfSyncEndOfGate == mutSWGate.EchoLossOfSynchronization.BACKWALL)
                {
                    // Matching gates fill rows 0, 1, 2… in gate order; the row guard keeps writes
                    // inside the resized grid.
                    if (row < GridBackWallFilteringParameters.RowCount)
                    {
                        UpdateGridFilteringParameter(i, row, active_focal_law.ChannelFW.GatesSW(i), channel.SoundPathUnit);
                        row++;
                    }
                }
            }
            GridBackWallFilteringParameters.Refresh();
            GridBackWallFilteringParameters.ResumeLayout(true);
        }

        private void UpdateGridFilteringParameter(int gateIndex, int row, mutSWGate gate, mutUnit sound_path_unit)
        {
            // Overwrites the gap for an existing row, or appends one. Appending lands on the right
            // index because rows are filled in order starting from 0.
            if (m_gap_list.Count >= row + 1)
            {
                m_gap_list[row] = gate.Gap;
            }
            else
            {
                m_gap_list.Add(gate.Gap);
            }

            // Column 0 shows the gate number as 1-based, so gate index 2 shows as 3.
            GridBackWallFilteringParameters[row, 0] = gateIndex + 1;

            if (sound_path_unit != null)
            {
                // With no sound-path unit, the gap falls back to the raw value's default ToString.
                GridBackWallFilteringParameters[row, 1] = sound_path_unit.FromBaseToString(m_gap_list[row], true);
            }
            else
            {
                GridBackWallFilteringParameters[row, 1] = m_gap_list[row].ToString();
            }

            GridBackWallFilteringParameters[row, 2] = gate.RejectedValuesNumber.ToString();
            GridBackWallFilteringParameters[row, 3] = gate.PreviousValuesBwEchoNumber.ToString();
        }

        #endregion
        /// <summary>
        /// For a log signal, a non-percentage unit maps the 0–100 threshold linearly onto the
        /// amplitude limits. Example: min 0, max 80 and threshold 50 give inc 0.8 and a result of
        /// 40. A percentage unit leaves the value unchanged.
        /// </summary>
        private void GetUpperThresholdLogSignal(double min_amp, double max_amp, mutUnit amp_unit, mutSWGate gate, ref double value_thr_upper)
        {
            if (amp_unit.SubType != mutUnit.SubTypeUnit.PERCENTAGE)
            {
                double inc = (max_amp - min_amp) / 100;
                value_thr_upper = min_amp + gate.UpperThreshold * inc;
            }

        }
        /// <summary>
        /// For a linear signal, DB uses max_amp + 20·log10(threshold/100); for example, max 0 and
        /// threshold 50 give about -6.0. DBREF drops max_amp, so 10 gives -20. Other subtypes keep
        /// the raw value. A threshold of 0 gives Math.Log10(0), which is negative infinity.
        /// </summary>
        private void GetUpperThresholdNotLogSignal(double min_amp, double max_amp, mutUnit amp_unit, mutSWGate gate, ref double value_thr_upper)
        {

            if (amp_unit.SubType == mutUnit.SubTypeUnit.DB)
            {
                double value = max_amp + 20 * Math.Log10(gate.UpperThreshold / 100);
                value_thr_upper = value;
            }
            else if (amp_unit.SubType == mutUnit.SubTypeUnit.DBREF)
            {
                double value = 20 * Math.Log10(gate.UpperThreshold / 100);
                value_thr_upper = value;
            }

        }
        /// Functions that are invoked when the Encoders TrueDBGrid changes a cell
        private void OnEncodersGridAfterColEdit(object sender, ColEventArgs e)
        {


            if (m_electronic_system == null)
            {
                return;
            }

            // The grid row is used directly as the index into Encoders, which relies on
            // FillEncoders adding rows in that same order.
            ivF1EncoderInBoard encoder_in_board = m_electronic_system.Encoders[EncodersGrid.Row];
            bool enabled;
            switch (e.ColIndex)
            {
                // Toggling column 2 only enables or disables the encoder; editing any other column
                // reads the whole row back into the model and then reprograms the encoder.
                case 2: //enable encoder
                    enabled = (bool)EncodersGrid[EncodersGrid.Row, e.ColIndex];
                    m_electronic_system.EnableEncoder(encoder_in_board, enabled);
                    break;
                default:
                    ReadEncoderGrid(encoder_in_board, EncodersGrid.Row);
                    m_electronic_system.ProgramEncoder(encoder_in_board);
                    break;
            }
        }

        public void ReadEncoderGrid(ivF1EncoderInBoard encoder, int p)
        {
            // Each cast unboxes a cell value, so the cell must hold exactly the boxed type cast to
            // (int, bool, or uint for column 16); any other stored type throws
            // InvalidCastException. The enum columns are read as int and then converted.
            encoder.Encoder.Value = (int)EncodersGrid[p, 3];
            encoder.Encoder.ValueOnC = (int)EncodersGrid[p, 4];
            encoder.Encoder.Type = (WF1_ENCODER_MODE)(int)EncodersGrid[p, 5];
            encoder.Encoder.ABSwap = (bool)EncodersGrid[p, 6];
            encoder.Encoder.CInvert = (bool)EncodersGrid[p, 7];
            encoder.Encoder.CAssignment = (int)EncodersGrid[p, 8];
            encoder.Encoder.BackwardPreset = (int)EncodersGrid[p, 9];
            encoder.Encoder.ForwardPreset = (int)EncodersGrid[p, 10];
            encoder.Encoder.Filter = (int)EncodersGrid[p, 11];
            encoder.Encoder.CircularModeOn = (bool)EncodersGrid[p, 12];
            encoder.Encoder.CircularModeMaxValue = (int)EncodersGrid[p, 13];
            encoder.Encoder.PhotoReadOutOn = (bool)EncodersGrid[p, 14];
            encoder.Encoder.PresetOnCMode = (WF1_ENCODER_PRESET_ON_C)(int)EncodersGrid[p, 15];
            encoder.Encoder.TriggerGrid = (uint)EncodersGrid[p, 16];
            encoder.Encoder.TriggerMode = (WF1_ENCODER_TRIGGER_MODE)(int)EncodersGrid[p, 17];
        }



        #region CALPRF
        private void OnCALPRFTKeyDown(object sender, KeyEventArgs e)
        {

            // The value is sent only when Return is pressed; text that does not parse as an
            // integer is ignored.
            if (e.KeyCode == Keys.Return)
            {
                int value = 0;
                if (Int32.TryParse(CALPRFTextBox.Text, out value))
                {
                    ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
                    command_processor.SetCalPRF(value);
                }

            }
        }

        #endregion CALPRF
        #region Channels
        private void OnChannelComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox combo = (ComboBox)sender;
                // The combo's selected index becomes the active physical channel index as is,
                // including -1 when nothing is selected.
                m_electronic_system.ActivePhysicalChannel = combo.SelectedIndex;
            }
        }




        private void OnTriggerSourceSelectionChangeCommitted(object sender, EventArgs e)
        {
            ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            // The trigger source combo index is passed to the command unchanged, so item order in
            // the combo must match what the command expects.
            command_processor.SetAcqTriggerSource(TriggerSourceComboBox.SelectedIndex);

        }
        #endregion Channels

        #region Channels TrueDBGrid

        private void OnElectronicSystemProbeConnexionChange(object sender, EventArgs e)
        {
            // A probe connection change rebuilds the TX and RX choice lists from the current RXTX
            // map.
            CreateValueItemsRXTX();

        }

        private void OnElectronicSystemArrayProbeConnexionChange(object sender, EventArgs e)
        {
            // Turns the Apply button red with white text to show that channel settings need
            // applying; it is recoloured only if it is not red already.
            if (ApplyChannelsButton.BackColor != Color.Red)
            {
                ApplyChannelsButton.BackColor = Color.Red;
                ApplyChannelsButton.ForeColor = Color.White;
            }

        }

        private void CreateValueItemsRXTX()
        {


            // Columns 2 (TX) and 3 (RX) are cleared and rebuilt as translated combo lists, so each
            // cell stores an RXTX key and displays its DisplayValue.
            ChannelsGrid.Columns[2].ValueItems.Values.Clear();
            ChannelsGrid.Columns[3].ValueItems.Values.Clear();
            ChannelsGrid.Columns[2].ValueItems.Presentation = PresentationEnum.ComboBox;
            ChannelsGrid.Columns[2].ValueItems.Translate = true;
            ChannelsGrid.Columns[3].ValueItems.Presentation = PresentationEnum.ComboBox;
            ChannelsGrid.Columns[3].ValueItems.Translate = true;

            foreach (KeyValuePair<int, ivF1.BoardChannelRXTX> board_channel_item in m_electronic_system.RXTX)
            {
                switch (board_channel_item.Value.Board.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        ValueItem valueItem_rx = new ValueItem();
                        ValueItem valueItem_tx = new ValueItem();
                        // The stored value is the RXTX key as text, and the display is the key
                        // plus one. Example: key 0 is stored as "0" and shown as "1". Both columns
                        // get the same entry.
                        valueItem_rx.Value = board_channel_item.Key.ToString();
                        valueItem_tx.Value = board_channel_item.Key.ToString();
                        ivFPR8 board_fpr8 = (ivFPR8)board_channel_item.Value.Board;
                        valueItem_rx.DisplayValue = (board_channel_item.Key + 1).ToString();
                        valueItem_tx.DisplayValue = (board_channel_item.Key + 1).ToString();
                        ChannelsGrid.Columns[2].ValueItems.Values.Add(valueItem_tx);
                        ChannelsGrid.Columns[3].ValueItems.Values.Add(valueItem_rx);

                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        ValueItem valueItem_rx_fpr8a = new ValueItem();
                        ValueItem valueItem_tx_fpr8a = new ValueItem();
                        valueItem_rx_fpr8a.Value = board_channel_item.Key.ToString();
                        valueItem_tx_fpr8a.Value = board_channel_item.Key.ToString();
                        ivFPR8A board_fpr8a = (ivFPR8A)board_channel_item.Value.Board;
                        valueItem_rx_fpr8a.DisplayValue = (board_channel_item.Key + 1).ToString();
                        valueItem_tx_fpr8a.DisplayValue = (board_channel_item.Key + 1).ToString();
                        ChannelsGrid.Columns[2].ValueItems.Values.Add(valueItem_tx_fpr8a);
                        ChannelsGrid.Columns[3].ValueItems.Values.Add(valueItem_rx_fpr8a);

                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        ValueItem valueItem_rx_ftt2 = new ValueItem();
                        ValueItem valueItem_tx_ftt2 = new ValueItem();
                        valueItem_rx_ftt2.Value = board_channel_item.Key.ToString();
                        valueItem_tx_ftt2.Value = board_channel_item.Key.ToString();
                        ivFTT2 board_ftt2 = (ivFTT2)board_channel_item.Value.Board;
                        valueItem_rx_ftt2.DisplayValue = (board_channel_item.Key + 1).ToString();
                        valueItem_tx_ftt2.DisplayValue = (board_channel_item.Key + 1).ToString();
                        ChannelsGrid.Columns[2].ValueItems.Values.Add(valueItem_tx_ftt2);
                        ChannelsGrid.Columns[3].ValueItems.Values.Add(valueItem_rx_ftt2);

                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        ValueItem valueItem_rx_fprhf1 = new ValueItem();
                        ValueItem valueItem_tx_fprhf1 = new ValueItem();
                        valueItem_rx_fprhf1.Value = board_channel_item.Key.ToString();
                        valueItem_tx_fprhf1.Value = board_channel_item.Key.ToString();
                        ivFPRHF1 board_fprhf1 = (ivFPRHF1)board_channel_item.Value.Board;

                        valueItem_rx_fprhf1.DisplayValue = (board_channel_item.Key + 1).ToString();
                        valueItem_tx_fprhf1.DisplayValue = (board_channel_item.Key + 1).ToString();
                        ChannelsGrid.Columns[2].ValueItems.Values.Add(valueItem_tx_fprhf1);
                        ChannelsGrid.Columns[3].ValueItems.Values.Add(valueItem_rx_fprhf1);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        ValueItem valueItem_rx_fpa = new ValueItem();
                        ValueItem valueItem_tx_fpa = new ValueItem();
                        valueItem_rx_fpa.Value = board_channel_item.Key.ToString();
                        valueItem_tx_fpa.Value = board_channel_item.Key.ToString();
                        ivFPA128M board_fpa128m = (ivFPA128M)board_channel_item.Value.Board;
                        valueItem_rx_fpa.DisplayValue = (board_channel_item.Key + 1).ToString();
                        valueItem_tx_fpa.DisplayValue = (board_channel_item.Key + 1).ToString();
                        ChannelsGrid.Columns[2].ValueItems.Values.Add(valueItem_tx_fpa);
                        ChannelsGrid.Columns[3].ValueItems.Values.Add(valueItem_rx_fpa);
                        break;


                    // Entries whose module type is not one of the five listed above are left out
                    // of both lists.
                    default:
                        break;
                }
            }

        }

        private void CreateValueItemsScan()
        {
            // Column 4 is reset before the null check, so with no system loaded the scan column
            // offers an empty list.
            ChannelsGrid.Columns[4].ValueItems.Values.Clear();
            ChannelsGrid.Columns[4].ValueItems.Presentation = PresentationEnum.ComboBox;
            ChannelsGrid.Columns[4].ValueItems.Translate = true;
            if (m_electronic_system == null)
            {
                return;
            }
            foreach (ivDataScan ivDataScan in m_electronic_system.ScanManager.ScanList)
            {
                ValueItem item = new ValueItem();
                // Each scan is stored by its ScanId as text and shown by its Label.
                item.Value = ivDataScan.ScanId.ToString();
                item.DisplayValue = ivDataScan.Label;

                ChannelsGrid.Columns[4].ValueItems.Values.Add(item);
            }
        }

        private void CopyChannelDown(object sender, EventArgs e)
        {
            int row = ChannelsGrid.Row;
            // Copies the selected row's columns 2 to 8 into every row below it, and copies the
            // matching channel properties in the model. Both loops index grid rows and channels by
            // the same number.
            if (row >= ChannelsGrid.RowCount)
            {
                return;
            }
            for (int i = row + 1; i < ChannelsGrid.RowCount; i++)
            {
                for (int col = 2; col <= 8; col++)
                {
                    ChannelsGrid[i, col] = ChannelsGrid[row, col];
                }
                // The model copy includes Frequency, SignalMode, PulseWidth, Gain and
                // IsEqualisationScan, which are not among the grid columns copied above.
                m_electronic_system.Channels[i].ACQAscan = m_electronic_system.Channels[row].ACQAscan;
                m_electronic_system.Channels[i].AT = m_electronic_system.Channels[row].AT;
                m_electronic_system.Channels[i].RawAscan = m_electronic_system.Channels[row].RawAscan;
                m_electronic_system.Channels[i].Monitor = m_electronic_system.Channels[row].Monitor;
                m_electronic_system.Channels[i].Frequency = m_electronic_system.Channels[row].Frequency;
                m_electronic_system.Channels[i].SignalMode = m_electronic_system.Channels[row].SignalMode;
                m_electronic_system.Channels[i].PulseWidth = m_electronic_system.Channels[row].PulseWidth;
                m_electronic_system.Channels[i].RX = m_electronic_system.Channels[row].RX;
                m_electronic_system.Channels[i].TX = m_electronic_system.Channels[row].TX;
                m_electronic_system.Channels[i].Gain = m_electronic_system.Channels[row].Gain;
                m_electronic_system.Channels[i].ScanId = m_electronic_system.Channels[row].ScanId;
                m_electronic_system.Channels[i].IsEqualisationScan = m_electronic_system.Channels[row].IsEqualisationScan;

            }
        }

        private void CopyValueDown(object sender, EventArgs e)
        {
            int row = ChannelsGrid.Row;
            if (row >= ChannelsGrid.RowCount)
            {
                return;
            }
            int col = ChannelsGrid.Col;
            // Columns 0 and 1 are never copied down.
            if (col < 2)
            {
                return;
            }


            // The grid copy runs to the last grid row, while the model copy below stops at the
            // channel count.
            for (int i = row + 1; i < ChannelsGrid.RowCount; i++)
            {
                ChannelsGrid[i, col] = ChannelsGrid[row, col];
            }

            for (int i = row + 1; i < m_electronic_system.Channels.Count; i++)
            {
                // Columns map to properties as 2 TX, 3 RX, 4 ScanId, 5 ACQAscan, 6 AT, 7 RawAscan
                // and 8 Monitor; any other column is copied in the grid only.
                switch (col)
                {
                    case 5:
                        m_electronic_system.Channels[i].ACQAscan = m_electronic_system.Channels[row].ACQAscan;
                        break;
                    case 6:
                        m_electronic_system.Channels[i].AT = m_electronic_system.Channels[row].AT;
                        break;
                    case 7:
                        m_electronic_system.Channels[i].RawAscan = m_electronic_system.Channels[row].RawAscan;
                        break;
                    case 8:
                        m_electronic_system.Channels[i].Monitor = m_electronic_system.Channels[row].Monitor;
                        break;
                    case 3:
                        m_electronic_system.Channels[i].RX = m_electronic_system.Channels[row].RX;
                        break;
                    case 2:
                        m_electronic_system.Channels[i].TX = m_electronic_system.Channels[row].TX;
                        break;
                    case 4:
                        m_electronic_system.Channels[i].ScanId = m_electronic_system.Channels[row].ScanId;
                        break;
                    default:
                        break;
                }
            }

        }

        private void ChannelsTrueDBGrid_FetchCellStyle(object sender, FetchCellStyleEventArgs e)
        {
            // If the column's current value is DBNull, the cell keeps its default style.
            if (e.Column.DataColumn.Value is DBNull)
            {
                return;
            }
            int column = e.Col;
            // Only the scan column is styled; its state depends on the board chosen in the TX
            // column (column 2) of the same row.
            if (e.Col == 4)
            {
                uint board_id;
                // The TX cell holds an RXTX key as text. If it does not parse, or is not below the
                // RXTX count, the cell is left unstyled.
                if (!UInt32.TryParse(((Object)ChannelsGrid[e.Row, 2]).ToString(), out board_id))
                {
                    return;
                }
                if ((UInt32)board_id >= m_electronic_system.RXTX.Count)
                {
                    return;
                }
                uint channel_id = (uint)m_electronic_system.RXTX[(int)board_id].Channel;
                switch (m_electronic_system.RXTX[(int)board_id].Board.ModuleType)
                {
                    // Scan choice is grey and locked for FPR8, FPR8A, FTT2 and FPRHF1 boards and
                    // is white and editable only for FPA128M. FMI12, FFBS and other types keep
                    // their style.
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        e.CellStyle.BackColor = Color.LightGray;
                        e.CellStyle.Locked = true;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        e.CellStyle.BackColor = Color.LightGray;
                        e.CellStyle.Locked = true;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        e.CellStyle.BackColor = Color.LightGray;
                        e.CellStyle.Locked = true;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        e.CellStyle.BackColor = Color.LightGray;
                        e.CellStyle.Locked = true;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        e.CellStyle.BackColor = Color.White;
                        e.CellStyle.Locked = false;
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                        break;
                    case WF1_MODULE_TYPE.FFBS:
                        break;
                    default:
                        break;
                }
            }

        }

        private void ComboModeSettings_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_electronic_system == null)
                return;
            // With a system loaded, the change is flagged before the mode command is sent, and the
            // combo index is passed to SetChannelsMode as is.
            ChannelsChanged = true;

            ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.SetChannelsMode(ComboModeSettings.SelectedIndex);
        }
        #endregion Channels TrueDBGrid

    }
}
