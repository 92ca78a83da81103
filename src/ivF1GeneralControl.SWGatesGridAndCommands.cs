/*
 * Edits from the SW-gate grids are written into the SW gates of the active physical channel's
 * active focal law, and the results of finished commands are pushed back into the panel's channel,
 * PRF and mode controls. Both gate-grid edit handlers follow the same pattern: check that an
 * active physical channel exists, find the gate, lock the project's ReconstructerManager, change
 * the gate, notify m_electronic_system, and unlock in a finally block. Cell styling is guarded by
 * the m_lock_gate_grid counter so that nested style fetches do nothing. Teardown detaches and
 * disposes the tab panels before the configuration and channel list are dropped, and the save
 * button writes the gates of the active channel to an XML file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.Data;
using mutKernel;

using ivKernel;
using ivF1;
using ivF1.CommandServer;

namespace ivF1
{
    public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
    {
        /// <summary>
        /// Runs after a cell edit in the back-wall filtering grid. The edited value goes into one
        /// SW gate of the active focal law's ChannelFW, then the change is signalled and the grid
        /// is refilled. Columns other than 1 to 3 change nothing, but they still trigger the signal
        /// and the refill.
        /// </summary>
        private void OnGridBackWallFilteringAfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            if (m_electronic_system == null)
                return;

            // A negative or out-of-range index means there is no usable active channel, so
            // returning here avoids an index exception on PhysicalChannels.
            if (m_electronic_system.ActivePhysicalChannel < 0 ||
                m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw flPC = pc.ActiveFocalLaw;
            // ChannelAT is needed only for the unit conversion in the Gap column. Returning on
            // null still blocks edits to every column, not just Gap.
            ivF1Channel ch = (ivF1Channel)flPC.ChannelAT;
            if (ch == null)
                return;

            // This is the unit the grid shows sound paths in. ConvertSoundPathToBase uses it to
            // turn a typed gap into the base unit.
            mutUnit cUnit = pc.SoundPathUnit;

            // Column 0 holds a 1-based gate number, so one is subtracted to get the GatesSW index.
            // A row showing 3 edits gate index 2.
            int rowSW = (int)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, 0] - 1;
            // A gate number past the channel's gate count is ignored.
            if (rowSW >= flPC.ChannelFW.GatesSWCount)
                return;
            mutSWGate gSwPCFw = flPC.ChannelFW.GatesSW(rowSW);
            if (gSwPCFw == null)
                return;

            double value = 0.0;
            try
            {
                // The manager stays locked for the edit and both notifications. The finally block
                // unlocks it even when a cast or parse throws.
                flPC.ProjectFW.ReconstructerManager.Lock();

                switch (e.ColIndex)
                {
                    case 1://Gap (B echo)
                        // A DBNull cell, such as a cleared cell, leaves the gate as it was.
                        if (object.Equals(GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex], System.DBNull.Value) == false)
                        {
                            string sValue = (string)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex];
                            // The text is cut at the first space so that a trailing suffix is
                            // dropped before parsing. For example, "2.5 mm" becomes "2.5".
                            sValue = sValue.Split(' ')[0];

                            // Text that does not parse leaves Gap unchanged. The refill further
                            // down then shows the stored value again.
                            if (ivCultureHelper.TryParseDouble(sValue, out value))
                            {
                                // A negative gap after conversion is clamped to 0, so the gap
                                // never goes below zero.
                                double gateStart = ch.ConvertSoundPathToBase(value, cUnit);
                                if (gateStart < 0)
                                    gateStart = 0;
                                gSwPCFw.Gap = gateStart;
                            }
                        }
                        break;
                    case 2://lost echoes before removing the reflector echo
                        if (object.Equals(GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex], System.DBNull.Value) == false)
                        {
                            // The cell is cast straight to uint, so a cell of any other type
                            // throws InvalidCastException. The finally block still unlocks in that
                            // case.
                            if ((uint)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex] >= 0)
                                gSwPCFw.RejectedValuesNumber = (uint)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex];
                        }
                        break;
                    case 3://previous echoes considered in BW
                        if (object.Equals(GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex], System.DBNull.Value) == false)
                        {
                            // Only 0 to 10 is accepted. A value such as 12 is dropped, and the
                            // refill shows the previous value.
                            if ((uint)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex] >= 0 &&
                                (uint)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex] <= 10)
                                gSwPCFw.PreviousValuesBwEchoNumber = (uint)GridBackWallFilteringParameters[GridBackWallFilteringParameters.Row, e.ColIndex];
                        }
                        break;
                    default:
                        break;
                }

                // This runs for every column, including ignored edits, while the manager is still
                // locked.
                flPC.ProjectFW.ReconstructerManager.SetMetaChannel(flPC.ProjectFW.MetaChannel);
                // Listeners are told that the SW-gate configuration of the active shot changed.
                // This happens before the grid is refilled.
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(pc, ivPhysicalChannel.Changes.SWGatesConfiguration, pc.ActiveShot);
                // The grid is refilled from pc, so it shows whatever the gate now holds.
                FillSWGatesBackWallFilteringParameters(pc);
            }
            finally
            {
                flPC.ProjectFW.ReconstructerManager.Unlock();
            }
        }

        /// <summary>
        /// Handles a cell button in the SW-gates grid. The color column changes the gate and then
        /// copies and notifies. The list columns 9, 14 and 15 only rebuild their drop-down items
        /// and return. Every return inside the try still unlocks through the finally block.
        /// </summary>
        private void OnSWGatesGridButtonClick(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            if (m_electronic_system == null)
                return;
            if (m_electronic_system.ActivePhysicalChannel < 0 ||
                m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw flPC = pc.ActiveFocalLaw;
            ivF1Channel ch = (ivF1Channel)flPC.ChannelAT;
            if (ch == null)
                return;

            // Here the grid row itself is the gate index. The back-wall grid, by contrast, reads
            // the gate number from column 0.
            if (GatesSWGrid.Row >= flPC.ChannelFW.GatesSWCount)
                return;
            mutSWGate gSwPCFw = flPC.ChannelFW.GatesSW(GatesSWGrid.Row);
            if (gSwPCFw == null)
                return;

            try
            {
                flPC.ProjectFW.ReconstructerManager.Lock();

                switch (e.ColIndex)
                {
                    case 6:    //color
                        int color;
                        // The cell holds an ARGB integer as text. When it parses, the dialog opens
                        // on the current color; otherwise the dialog keeps its last color.
                        if (Int32.TryParse(GatesSWGrid[GatesSWGrid.Row, e.ColIndex].ToString(), out color))
                        {
                            this.SWGatesColorDialogSelector.Color = System.Drawing.Color.FromArgb(color);
                        }

                        if (this.SWGatesColorDialogSelector.ShowDialog(this) == DialogResult.OK)
                        {
                            // The cell stores the same ARGB integer form that
                            // OnSWGatesOwnerDrawCell reads back when painting.
                            GatesSWGrid[GatesSWGrid.Row, e.ColIndex] = this.SWGatesColorDialogSelector.Color.ToArgb();
                            // The grid cursor moves to the previous row and back, ending on the
                            // same row after the cell is written.
                            GatesSWGrid.MovePrevious();
                            GatesSWGrid.MoveNext();

                            // The gate changes only on OK. A cancelled dialog still falls through
                            // to the copy and the notifications below, with the color unchanged.
                            gSwPCFw.Color = this.SWGatesColorDialogSelector.Color;
                        }
                        break;
                    case 5:    //label
                        // Clicking the label button changes nothing and sends no notification.
                        return;

                    case 9:    //detection type
                        // The list is rebuilt on every click so that it matches the gate type
                        // currently in column 2 of this row.
                        GatesSWGrid.Columns[9].ValueItems.Values.Clear();
                        GatesSWGrid.Columns[9].ValueItems.Values = new C1.Win.C1TrueDBGrid.ValueItemCollection();

                        //validate value. Only in Gate type Search detection Type can be first or largest
                        Array detectionTypes = Enum.GetValues(typeof(mutSWGate.Detection));
                        // When column 2 of the row is 1, four detection types are taken out of the
                        // list. The cast requires the cell to hold a uint.
                        if ((uint)GatesSWGrid[GatesSWGrid.Row, 2] == 1)
                        {
                            List<mutSWGate.Detection> invalidTypesForSearch = new List<mutSWGate.Detection>() {
                                     mutSWGate.Detection.DETECTION_NONE,
                                     mutSWGate.Detection.SLOPE_VALUE,
                                     mutSWGate.Detection.SLOPE_MAXIMUM,
                                     mutSWGate.Detection.SLOPE_MINIMUM };
                            detectionTypes = detectionTypes.Cast<mutSWGate.Detection>().Except(invalidTypesForSearch).ToArray();
                        }
                        foreach (mutSWGate.Detection item in detectionTypes)
                        {
                            // Negative enum values are not offered. The shown text swaps
                            // underscores for spaces while the stored value keeps the enum name,
                            // so SLOPE_VALUE shows as "SLOPE VALUE".
                            if ((int)item >= 0)
                            {
                                C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem(item.ToString().Replace("_", " "), item.ToString());
                                GatesSWGrid.Columns[9].ValueItems.Values.Add(gridValueItem);
                            }
                        }
                        return;
                    case 11:    //synchronization
                        // Columns 11 to 13 get their lists once in IniGatesSWGrid, so a click on
                        // them does nothing.
                        return;
                    case 12:    //echoLossOfSyncTestStart
                        return;
                    case 13:    //echoLossOfSyncTestEnd
                        return;
                    case 14://validIndex for StartSynch
                        // The start-sync list holds an empty item and then one item for each row
                        // above the current one whose column 2 is 1. For current row 3 with rows 0
                        // and 2 of that type, the items are "", "1"→0 and "3"→2: the text is
                        // 1-based and the value 0-based.
                        GatesSWGrid.Columns[14].ValueItems.Values.Clear();
                        GatesSWGrid.Columns[14].ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem());
                        for (int j = 0; j < GatesSWGrid.Row; j++)
                        {
                            if (j >= 0 && (uint)GatesSWGrid[j, 2] == 1)//Only for detection gates
                            {
                                int key = j + 1;
                                C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem(key.ToString(), j);
                                GatesSWGrid.Columns[14].ValueItems.Values.Add(gridValueItem);
                            }
                        }
                        return;
                    case 15://validIndex for EndSynch
                        // This builds the same list as column 14, from the rows above the current
                        // one, for the end-sync index.
                        GatesSWGrid.Columns[15].ValueItems.Values.Clear();
                        GatesSWGrid.Columns[15].ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem());
                        for (int j = 0; j < GatesSWGrid.Row; j++)
                        {
                            if (j >= 0 && (uint)GatesSWGrid[j, 2] == 1)//Only for detection gates
                            {
                                C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem((j + 1).ToString(), j);
                                GatesSWGrid.Columns[15].ValueItems.Values.Add(gridValueItem);
                            }
                        }
                        return;
                    default:
                        break;
                }

                // When ApplyToAllShots is set, the gate with the same index on every other shot's
                // focal law receives all settings of the edited gate. The copy runs before the
                // notifications, so listeners see every shot already updated.
                if (m_electronic_system.AcquisitionManager.ApplyToAllShots == true)
                {
                    foreach (mutShot fl_shot in pc.Scan.Shots)
                    {
                        ivF1FocalLaw flShot = fl_shot.FocalLawRX as ivF1FocalLaw;
                        // The active focal law is the source of the copy, so it is skipped.
                        if (flPC != (ivF1FocalLaw)flShot)
                        {
                            ivF1Channel chShot = (ivF1Channel)(flShot.ChannelFW);
                            if (chShot != null)
                            {
                                mutSWGate gSwShotFw = flShot.ChannelFW.GatesSW(GatesSWGrid.Row);

                                // Every listed property is copied, not only the one just edited.
                                // Any setting added to mutSWGate that should follow the other
                                // shots must be added here as well.
                                gSwShotFw.Start = gSwPCFw.Start;
                                gSwShotFw.End = gSwPCFw.End;
                                gSwShotFw.EchoesNumber = gSwPCFw.EchoesNumber;
                                gSwShotFw.Polarity = gSwPCFw.Polarity;
                                gSwShotFw.UpperThreshold = gSwPCFw.UpperThreshold;
                                gSwShotFw.LowerThreshold = gSwPCFw.LowerThreshold;
                                gSwShotFw.Color = gSwPCFw.Color;
                                gSwShotFw.MSE = gSwPCFw.MSE;
                                gSwShotFw.DetectionType = gSwPCFw.DetectionType;
                                gSwShotFw.SynchronizationType = gSwPCFw.SynchronizationType;
                                gSwShotFw.EchoLossOfSyncStartOfGate = gSwPCFw.EchoLossOfSyncStartOfGate;
                                gSwShotFw.EchoLossOfSyncEndOfGate = gSwPCFw.EchoLossOfSyncEndOfGate;
                                gSwShotFw.IndexGateStartSynchronization = gSwPCFw.IndexGateStartSynchronization;
                                gSwShotFw.IndexGateEndSynchronization = gSwPCFw.IndexGateEndSynchronization;
                                gSwShotFw.SelectedEchoes = gSwPCFw.SelectedEchoes;
                                gSwShotFw.GateEchoesEnabled = gSwPCFw.GateEchoesEnabled;
                            }
                        }
                    }
                }
                // Both the grid-change event and the channel-properties event fire, whether or not
                // the color dialog was confirmed.
                m_electronic_system.OnSWGatesGridChange();
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(pc, ivPhysicalChannel.Changes.SWGatesConfiguration, pc.ActiveShot);
            }
            finally
            {
                flPC.ProjectFW.ReconstructerManager.Unlock();
            }
        }

        /// <summary>
        /// Styles the synchronization columns 11 to 15. Row 0 is locked and dim gray; the index
        /// lists for columns 14 and 15 offer only rows above the current one, so gate 0 has nothing
        /// to sync to. In other rows the cell is unlocked; the current row gets a dotted marquee
        /// and the others take their gate's color.
        /// </summary>
        private void GridSwGates_FetchCellStyle(object sender, C1.Win.C1TrueDBGrid.FetchCellStyleEventArgs e)
        {
            // While the counter is above zero, the event returns at once, so a style fetch raised
            // during another does nothing.
            if (IsLockedGateGrid() == true)
                return;

            // Every exit below must call UnlockGateGrid. A new early return without it would leave
            // the counter above zero and stop all later style fetches.
            LockGateGrid();
            if (m_electronic_system.ActivePhysicalChannel < 0 ||
                m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
            {
                UnlockGateGrid();
                return;
            }

            ivF1PhysicalChannel currentPhysicalChannel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw currentFocalLaw = currentPhysicalChannel.ActiveFocalLaw;

            if (currentFocalLaw.ChannelFW == null)
            {
                UnlockGateGrid();
                return;
            }

            switch (e.Col)
            {
                case 11:    //sincronizar gates
                case 12:    //fecho do sincronismo
                case 13:    //echoLossOfSyncTestEnd
                case 14:    //validIndex for StartSynch
                case 15:    //validIndex for EndSynch
                    if (e.Row == 0)
                    {
                        e.CellStyle.Locked = true;
                        e.CellStyle.BackColor = System.Drawing.Color.DimGray;
                        e.CellStyle.BackColor2 = System.Drawing.Color.DimGray;
                    }
                    else
                    {
                        e.CellStyle.Locked = false;
                        if (e.Row == GatesSWGrid.Row)
                        {
                            GatesSWGrid.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.DottedCellBorder;
                        }
                        else
                        {
                            // The grid row is used directly as the GatesSW index of ChannelFW.
                            e.CellStyle.BackColor = currentFocalLaw.ChannelFW.GatesSW(e.Row).Color;
                        }
                    }
                    break;
                default:
                    break;
            }
            UnlockGateGrid();
        }

        private void LockGateGrid()
        {
            // The lock is a counter, so nested Lock/Unlock pairs balance out.
            m_lock_gate_grid++;
        }

        private void UnlockGateGrid()
        {
            // The counter is clamped at 0. Otherwise an extra Unlock would leave -1, and the next
            // Lock would only bring it back to 0, which IsLockedGateGrid reports as unlocked.
            m_lock_gate_grid--;
            if (m_lock_gate_grid < 0)
                m_lock_gate_grid = 0;
        }

        private bool IsLockedGateGrid()
        {
            return m_lock_gate_grid > 0;
        }

        /// <summary>
        /// Paints the color column as a solid block of the ARGB value in the cell text, with no
        /// text. Other columns keep the grid's default drawing because Handled stays false.
        /// </summary>
        private void OnSWGatesOwnerDrawCell(object sender, C1.Win.C1TrueDBGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                // No default parts are drawn for the cell; only the rectangle filled below appears
                // in it.
                e.DrawCellFlags = C1.Win.C1TrueDBGrid.Styles.DrawCellFlags.None;
                e.Handled = false;

                System.Drawing.Brush brush;

                switch (e.Col)
                {
                    case 6://color
                        // If the text is not a number, Convert throws before Handled is set. The
                        // catch swallows the exception, and the cell falls back to default
                        // drawing.
                        brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(Convert.ToInt32(e.Text)));
                        e.Graphics.FillRectangle(brush, e.CellRect);
                        brush.Dispose();
                        e.Handled = true;

                        break;
                }
            }
            catch
            {
            }
        }

        protected override void DestroyHandle()
        {
            // Tab panels are detached and disposed before the configuration and the channel list
            // are dropped, and all of this happens before the base handle is destroyed.
            ClearTabs();
            m_configuration = null;
            // The channel list is emptied here; DestroyControlPanels detaches the system first.
            if (m_electronic_system != null)
                m_electronic_system.Channels.Clear();
            base.DestroyHandle();
        }

        /// <summary>
        /// For each tab page with controls, the first child loses its ElectronicSystem and
        /// ProbeHolder when it is one of five panel types. That child is then disposed, the page's
        /// controls are cleared and the page is disposed. At the end the tab collection is emptied.
        /// </summary>
        private void ClearTabs()
        {
            foreach (TabPage page in this.FPRTabControl.TabPages)
            {
                if (page.Controls.Count > 0)
                {
                    // Each panel type is handled by its own branch. A first child of another type
                    // is still disposed, but its references are left in place.
                    if (page.Controls[0] is ivFPR8Control)
                    {
                        (page.Controls[0] as ivFPR8Control).ElectronicSystem = null;
                        (page.Controls[0] as ivFPR8Control).ProbeHolder = null;
                    }
                    else if (page.Controls[0] is ivFPR8AControl)
                    {
                        (page.Controls[0] as ivFPR8AControl).ElectronicSystem = null;
                        (page.Controls[0] as ivFPR8AControl).ProbeHolder = null;
                    }
                    else if (page.Controls[0] is ivFTT2Control)
                    {
                        (page.Controls[0] as ivFTT2Control).ElectronicSystem = null;
                        (page.Controls[0] as ivFTT2Control).ProbeHolder = null;
                    }
                    else if (page.Controls[0] is ivFPRHF1Control)
                    {
                        (page.Controls[0] as ivFPRHF1Control).ElectronicSystem = null;
                        (page.Controls[0] as ivFPRHF1Control).ProbeHolder = null;
                    }
                    else if (page.Controls[0] is ivFPA128MControl)
                    {
                        (page.Controls[0] as ivFPA128MControl).ElectronicSystem = null;
                        (page.Controls[0] as ivFPA128MControl).ProbeHolder = null;
                    }

                    // The child is disposed before the page that holds it. Only Controls[0] is
                    // disposed explicitly.
                    page.Controls[0].Dispose();
                    page.Controls.Clear();
                    page.Dispose();
                }
            }

            // Pages with no controls are not disposed in the loop; they are only removed here.
            this.FPRTabControl.TabPages.Clear();
        }

        /// <summary>
        /// Runs when the command server finishes a command and updates the control that matches the
        /// command ID. Most cases act only when the result is Ok. SetCalPRF, SetAcqPRF and the two
        /// GezCm1100 cases refresh whatever the result.
        /// </summary>
        private void OnProcessCommandFinished(object sender, ivCommands.Logic.Server.ivProcessCommandFinishedEventArgs<ivF1Commands.Entities.ivF1CommandId, ivF1Commands.Entities.ivF1CommandError> e)
        {
            #region Preparation
            switch (e.CommandId)
            {
                case ivF1Commands.Entities.ivF1CommandId.SetCalPRF:
                    // The shown value is 62.5E6 divided by Period1, rounded up. Period1 = 60000
                    // gives 1041.67, shown as 1042.
                    CALPRFTextBox.Value = (int)Math.Ceiling(1.0 / m_configuration.ElectronicConfiguration.Trigger.Period1 * 62.5E6);
                    UpdateCALPRFTextBoxForecolor();
                    this.ivF1SettingTimeSlotsControl.RefreshSettingsTimeSlots();
                    break;
                case ivF1Commands.Entities.ivF1CommandId.SetAcqPRF:
                    ACQPRFTextBox.Value = m_configuration.AcquisitionPRF;
                    break;
                case ivF1Commands.Entities.ivF1CommandId.AddChannel:
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        // AddRows returns the new row's index, which also indexes
                        // m_electronic_system.Channels. Grid rows and channels must stay in the
                        // same order for this to hold.
                        int linha = ChannelsGrid.AddRows(1);

                        this.NumbersOfChannels.Text = string.Format("{0}", ChannelsGrid.Rows.Count);
                        this.NumbersOfChannels.BackColor = System.Drawing.Color.Black;
                        this.NumbersOfChannels.ForeColor = System.Drawing.Color.White;
                        // ChannelsChanged marks channel edits that are not yet programmed.
                        // ProgramChannels or DiscardChannelChanges clears it on Ok.
                        ChannelsChanged = true;

                        //Fill channels with default values
                        ivF1ChannelTable t = m_electronic_system.Channels[linha];
                        FillSerialChannel(t, linha);
                        UpdateTimeSlotTable();
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.RemoveChannel:
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        // The first command parameter is the removed channel's index, read through
                        // ToString and int.Parse.
                        this.ChannelsGrid.Rows.RemoveAt(int.Parse(((object[])e.Parameters)[0].ToString()));

                        // The remaining rows are renumbered from 1 in column 0. Removing the first
                        // of three rows leaves rows numbered 1 and 2.
                        for (int i = 0; i < ChannelsGrid.Rows.Count; i++) { ChannelsGrid[i, 0] = i + 1; }
                        this.NumbersOfChannels.Text = string.Format("{0}", ChannelsGrid.Rows.Count);
                        this.NumbersOfChannels.BackColor = System.Drawing.Color.Black;
                        this.NumbersOfChannels.ForeColor = System.Drawing.Color.White;
                        ChannelsChanged = true;

                        UpdateTimeSlotTable();
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.ProgramChannels:
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        ChannelsChanged = false;
                        UpdateCALPRFTextBoxForecolor();
                    }
                    else if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.CommandNotAllowedInDisplay ||
                             e.Result.Error == ivF1Commands.Entities.ivF1CommandError.CommandNotAllowedInFreeze ||
                             e.Result.Error == ivF1Commands.Entities.ivF1CommandError.CommandNotAllowedInTransaction ||
                             e.Result.Error == ivF1Commands.Entities.ivF1CommandError.CommandNotAllowedInGeneralSettingsPanel)
                    {
                        // Only these four "not allowed" errors show the command's notes to the
                        // user. Other errors pass silently.
                        CustomControls.MessageForm.ShowMessageForm(this, e.Result.Notes);
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.DiscardChannelChanges:
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        // The grid is rebuilt from the system's channels, and the count, change
                        // flag and colors are reset to match.
                        FillChannels();
                        UpdateTimeSlotTable();

                        this.NumbersOfChannels.Text = string.Format("{0}", ChannelsGrid.Rows.Count);
                        ChannelsChanged = false;
                        this.NumbersOfChannels.BackColor = System.Drawing.Color.Black;
                        this.NumbersOfChannels.ForeColor = System.Drawing.Color.White;
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.SetChannelsMode:
                    // The current mode is read back from the command processor whatever the
                    // command result was. The mode value is used directly as the combo index.
                    ivF1CommandProcessor cProcessor = this.m_electronic_system.CommandServer.CommandProcessor as ivF1CommandProcessor;
                    var channelsModeResult = cProcessor.GetChannelsMode();

                    if (channelsModeResult.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        this.ComboModeSettings.SelectedIndex = channelsModeResult.Value;
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.SetAcqTriggerSource:
                    //always change channels
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        ChannelsChanged = true;
                        // The trigger enum value is used as the combo index, so the combo items
                        // must follow the enum order.
                        TriggerSourceComboBox.SelectedIndex = (int)m_configuration.AcquisitionTrigger;
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.GezCm1100SetTxRxElementsMap:
                case ivF1Commands.Entities.ivF1CommandId.GezCm1100SetDelaysAndRefs:
                    UpdateCALPRFTextBoxForecolor();
                    break;
                case ivF1Commands.Entities.ivF1CommandId.SetTxPhysicalChannel:
                case ivF1Commands.Entities.ivF1CommandId.SetRxPhysicalChannel:
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        // The first parameter is an ivF1RequestObjectChannel whose Value is the
                        // changed channel's index.
                        int changedChannelNumber = ((ivF1Commands.Entities.ivF1RequestObjectChannel)((object[])e.Parameters)[0]).Value;
                        ivF1ChannelTable changedChannel = m_electronic_system.Channels[changedChannelNumber];
                        ChannelsChanged = true;

                        // The edit handler is detached while FillSerialChannel writes the row so
                        // that those writes do not run OnChannelsSerialModeAfterColEdit. If the
                        // fill throws, the handler stays detached.
                        ChannelsGrid.AfterColEdit -= new C1.Win.C1TrueDBGrid.ColEventHandler(OnChannelsSerialModeAfterColEdit);
                        FillSerialChannel(changedChannel, changedChannelNumber);
                        ChannelsGrid.AfterColEdit += new C1.Win.C1TrueDBGrid.ColEventHandler(OnChannelsSerialModeAfterColEdit);
                        UpdateTimeSlotTable();
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.SetAutoAdjustChannelsDuration:
                    // This reads back the current auto-adjust flag, like the SetChannelsMode case,
                    // whatever the command result was.
                    ivF1CommandProcessor cp = this.m_electronic_system.CommandServer.CommandProcessor as ivF1CommandProcessor;
                    var autoAdjustChannelsFlagResult = cp.GetAutoAdjustChannelsDuration();

                    if (autoAdjustChannelsFlagResult.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        this.AutoAdjustTimeSlotsCheckBox.Checked = autoAdjustChannelsFlagResult.Value;
                    }
                    break;
                case ivF1Commands.Entities.ivF1CommandId.SetChannelScan:
                    if (e.Result.Error == ivF1Commands.Entities.ivF1CommandError.Ok)
                    {
                        // não existe evento que notifique uma alteração automática da duração dos canais...
                        int channelNumber = ((ivF1Commands.Entities.ivF1RequestObjectChannel)((object[])e.Parameters)[0]).Value;
                        ivF1ChannelTable channel = m_electronic_system.Channels[channelNumber];
                        C1.Win.C1TrueDBGrid.C1DataColumn gridDataColumn = this.ChannelsGrid.Columns[4];

                        if (channel.ScanId != null)
                            m_electronic_system.ScanManager.GetScanById(new Guid(channel.ScanId));
                        // A null ScanId shows as an empty string in column 4.
                        gridDataColumn.Value = channel.ScanId ?? string.Empty;
                    }
                    break;

                default:
                    break;
            }
            #endregion Preparation
        }

        /// <summary>
        /// Opens the timeslot association editor on the current table. A new table is stored only
        /// when the dialog returns a different reference. The Apply button then turns red to mark
        /// unapplied changes.
        /// </summary>
        private void OnButtonManualMode_Click(object sender, EventArgs e)
        {
            ivF1LogicChannelTimeslotAssociationControl dialog = new ivF1LogicChannelTimeslotAssociationControl(this,
                m_configuration.TimeslotsAssociation, m_configuration.TimeslotsAssociation.ActiveChannelConditionManager);
            dialog.ShowDialog(this);
            // Result is the table passed in unless Ok stored a new one.
            if (dialog.Result != m_configuration.TimeslotsAssociation)
            {
                m_configuration.TimeslotsAssociation = dialog.Result;

                // The colors are set only when the button is not already red, so repeated changes
                // leave it as it is.
                if (this.ApplyChannelsButton.BackColor != System.Drawing.Color.Red)
                {
                    this.ApplyChannelsButton.BackColor = System.Drawing.Color.Red;
                    this.ApplyChannelsButton.ForeColor = System.Drawing.Color.White;
                }
            }
        }

        /// <summary>
        /// Fills the drop-down lists of columns 9, 11, 12 and 13 from their enums, skipping
        /// negative values. Columns 11 to 13 start with an empty item so that no choice can be
        /// selected. Column 9 is rebuilt again on each button click.
        /// </summary>
        private void IniGatesSWGrid()
        {
            //detection type
            this.GatesSWGrid.Columns[9].ValueItems.Values = new C1.Win.C1TrueDBGrid.ValueItemCollection();
            Array detectionTypes = Enum.GetValues(typeof(mutSWGate.Detection));
            foreach (mutSWGate.Detection item in detectionTypes)
            {
                if ((int)item >= 0)
                {
                    C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem(item.ToString().Replace("_", " "), item.ToString());
                    this.GatesSWGrid.Columns[9].ValueItems.Values.Add(gridValueItem);
                }
            }
            //selecao da sincronização
            this.GatesSWGrid.Columns[11].ValueItems.Values = new C1.Win.C1TrueDBGrid.ValueItemCollection();
            // The empty first item lets the cell hold no synchronization choice.
            this.GatesSWGrid.Columns[11].ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem());

            Array synchronization = Enum.GetValues(typeof(mutSWGate.SynchronizationOfGates));
            foreach (mutSWGate.SynchronizationOfGates item in synchronization)
            {
                if ((int)item >= 0)
                {
                    C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem(item.ToString().Replace("_", " "), item.ToString());
                    this.GatesSWGrid.Columns[11].ValueItems.Values.Add(gridValueItem);
                }
            }
            //selecao "fecho sync inicio"
            this.GatesSWGrid.Columns[12].ValueItems.Values = new C1.Win.C1TrueDBGrid.ValueItemCollection();
            this.GatesSWGrid.Columns[12].ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem());

            Array echoSync = Enum.GetValues(typeof(mutSWGate.EchoLossOfSynchronization));
            foreach (mutSWGate.EchoLossOfSynchronization item in echoSync)
            {
                if ((int)item >= 0)
                {
                    C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem(item.ToString().Replace("_", " "), item.ToString());
                    this.GatesSWGrid.Columns[12].ValueItems.Values.Add(gridValueItem);
                }
            }
            //selecao "fecho sync fim"
            this.GatesSWGrid.Columns[13].ValueItems.Values = new C1.Win.C1TrueDBGrid.ValueItemCollection();
            this.GatesSWGrid.Columns[13].ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem());

            // The end-of-gate list uses the same enum as the start list, so both offer the same
            // choices.
            Array echoSync2 = Enum.GetValues(typeof(mutSWGate.EchoLossOfSynchronization));
            foreach (mutSWGate.EchoLossOfSynchronization item in echoSync2)
            {
                if ((int)item >= 0)
                {
                    C1.Win.C1TrueDBGrid.ValueItem gridValueItem = new C1.Win.C1TrueDBGrid.ValueItem(item.ToString().Replace("_", " "), item.ToString());
                    this.GatesSWGrid.Columns[13].ValueItems.Values.Add(gridValueItem);
                }
            }
        }

        /// <summary>
        /// These three methods forward straight to m_electronic_system and add no checks of their
        /// own.
        /// </summary>
        public uint GetMacOfPhysicalChannel(int channel)
        {
            return m_electronic_system.GetMacOfPhysicalChannel(channel);
        }

        public string GetModuleNameOfPhysicalChannel(int channel)
        {
            return m_electronic_system.GetModuleNameOfPhysicalChannel(channel);
        }

        public IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> GetLogicalChannelList()
        {
            return m_electronic_system.GetLogicalChannelList();
        }

        /// <summary>
        /// Writes the SW gates of the active physical channel to an XML file chosen by the user.
        /// Only -1 is treated as "no active channel"; other indices are not range-checked here.
        /// </summary>
        private void buttonSaveSwGates_Click(object sender, EventArgs e)
        {
            if (m_electronic_system.ActivePhysicalChannel == -1)
                return;

            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw flPC = pc.ActiveFocalLaw;
            // Without a ProjectFW there is no meta channel to read gates from, so no dialog is
            // shown.
            if(flPC.ProjectFW != null)
            {
                SaveFileDialog.Filter = "xml files (*.xml)|*.xml";
                SaveFileDialog.DefaultExt = "xml";
                SaveFileDialog.FileName = "SwGatesConfig";
                if(SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The channel is looked up in the meta channel by the physical channel's ID,
                    // not by the active index.
                    mutChannel rxChannel = flPC.ProjectFW.MetaChannel.Channels((int)pc.ID);
                    XmlDocument doc = new XmlDocument();
                    rxChannel.SerializeSWGates(doc, doc);
                    doc.Normalize();
                    // With PreserveWhitespace false, XmlDocument.Save writes the document
                    // indented.
                    doc.PreserveWhitespace = false;
                    doc.Save(SaveFileDialog.FileName);
                    // The success message follows Save, so an exception while writing skips it.
                    CustomControls.MessageForm.ShowMessageForm(this.TopLevelControl, Properties.Resources.ivF1GeneralControlSaveSWGatesSuccessMessage);
                }
            }
        }
    }
}
