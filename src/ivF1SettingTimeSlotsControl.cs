/*
 * Shows the electronic configuration's settings as rows of a grid and, below it, draws one digital
 * waveform plot per time slot that marks when the slot and each of its settings are active within
 * a 2048-sample frame. FillSettings is the central step: it builds the combo-box value lists for
 * the channel, module and time-slot columns, writes one row per setting read from
 * m_electronic_system's configuration, and ends by calling PlotSettingsAndTimeSlots, so every grid
 * refresh also redraws the graph. Assigning Settings or calling RefreshSettingsTimeSlots rebuilds
 * the rows from scratch. The property-change handlers program a changed value into the setting at
 * the current row and then rewrite the existing rows in place. ElectronicSystem must be set first;
 * while it is null, filling and plotting return at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1TrueDBGrid;

using NationalInstruments;
using NationalInstruments.UI;

using WivF1;

/// <summary>
/// ivF1 User Control for F1 Settings & Time Slots visualization
/// </summary>
namespace ivF1
{
    /// <summary>
    /// ivF1 User Control for F1 Settings & Time Slots visualization
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ivF1SettingTimeSlotsControl : UserControl
    {
        #region Private  members

        /// <summary>
        /// Source of the configuration, time slots, settings and physical channels that the grid
        /// and graph read; while it is null, FillSettings, PlotSettingsAndTimeSlots and
        /// CreateChannelsColumns return without doing anything.
        /// </summary>
        ivF1                                m_electronic_system = null;

        /// <summary>
        /// Ids taken from copies of the settings made when Settings was last assigned; replaced by
        /// a new list on each assignment, a null one included.
        /// </summary>
        List<UInt32>                        m_old_settings = null;
        /// <summary>
        /// The list exactly as passed to Settings. The property-grid handler indexes it by the
        /// grid's current row, so its order is expected to match the row order FillSettings
        /// produces from the configuration's settings.
        /// </summary>
        ivElectronicList<ivSetting>         m_new_settings = null;

        /// <summary>
        /// Mirrors the grid's AllowUpdate flag; the Editable setter changes both together.
        /// </summary>
        bool                                m_editable = false;

        #endregion

        #region Public members

        /// <summary>
        /// Plain accessor with no side effects: assigning it does not refresh the grid, so it is
        /// set before Settings is assigned or before RefreshSettingsTimeSlots is called.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }

        public ivElectronicList<ivSetting> Settings
        {
            get
            {
                return m_new_settings;
            }
            // Assigning replaces the stored list, records the Ids and triggers a full rebuild of
            // grid and graph. The rows themselves are read from the configuration held by
            // ElectronicSystem, not from the assigned list.
            set
            {
                m_new_settings = value;
                // A new list is made even for null, so m_old_settings never keeps Ids from an
                // earlier assignment.
                m_old_settings = new List<UInt32>();

                // With a null list there is nothing to record and no refresh runs; the grid keeps
                // whatever rows it showed before.
                if (m_new_settings == null) return; ;

                foreach (ivSetting setting in m_new_settings)
                {
                    // Builds a copy through a constructor of the setting's own runtime type that
                    // takes a setting; a type lacking such a public constructor makes Activator
                    // throw MissingMethodException. Only the copy's Id is kept.
                    ivSetting temp = (ivSetting)Activator.CreateInstance(setting.GetType(), new object[] { setting });
                    m_old_settings.Add(temp.Id);
                }

                // Runs after the Ids are recorded, so the rebuild happens with the new list
                // already stored.
                RefreshSettingsTimeSlots();
            }
        }

        public bool Editable
        {
            get { return m_editable; }
            // Setting the flag also switches editing on the grid, so the two stay in step when
            // changed through this property.
            set { m_editable = value; SettingsTrueDBGrid.AllowUpdate = m_editable; }
        }

        #endregion

        #region Constructors & Destructor

        /// <summary>
        /// InitializeComponent must run first because the following lines and the Editable setter
        /// use SettingsTrueDBGrid, which it creates.
        /// </summary>
        public ivF1SettingTimeSlotsControl()
        {
            InitializeComponent();

            // Detaches any design-time data source so the grid runs unbound and FillSettings can
            // add rows by hand with AddRows.
            SettingsTrueDBGrid.DataSource = null;
            SettingsTrueDBGrid.DataMember = null;
            SettingsTrueDBGrid.SetDataBinding();

            // Starts read-only; through the setter this also sets the grid's AllowUpdate to false.
            Editable = false;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Full rebuild: clears every row, writes one row per setting and redraws the graph.
        /// </summary>
        public void RefreshSettingsTimeSlots()
        {
            FillSettings(true);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Draws one DigitalWaveformPlot per time slot over a fixed frame of 2048 samples spanning
        /// one Trigger.Period1. Signal 0 of each plot is high while the time slot itself runs,
        /// repeated Repetitions + 1 times back to back; signal s (from 1) is high inside the
        /// start-end window of the slot's s-th setting, shifted into each repetition. Slots are
        /// laid out one after another through the running start_time. Indices past the frame are
        /// clamped to the last sample, so overflowing windows are cut short rather than wrapped.
        /// </summary>
        void PlotSettingsAndTimeSlots()
        {
            // Nothing to draw without a system.
            if (m_electronic_system == null) return;

            ivFSC electronic_configuration = m_electronic_system.F1Configuration.ElectronicConfiguration;

            // Sample positions below are scaled by dividing by Period1, so a zero period returns
            // before any division and leaves the graph as it was.
            if (electronic_configuration.Trigger.Period1 == 0) return;

            // Fixed frame length; every computed sample index is clamped into 0..2047.
            UInt32 total_samples_number = 2048;

            // In sample mode the axis spans the sample indices; in time mode the upper limit is
            // Period1 / 62.5 / 10000000, e.g. Period1 = 125000 gives 2000 / 10000000 = 0.0002.
            if (DigitalWaveformSettings.XAxis.DisplayMode == DigitalAxisDisplayMode.Sample)
                DigitalWaveformSettings.XAxis.Range = new Range(0, total_samples_number);
            else DigitalWaveformSettings.XAxis.Range = new Range(0,
                (electronic_configuration.Trigger.Period1 / 62.5) / 10000000);

            // Old plots are removed first so the plots added below line up index for index with
            // the waveforms array.
            DigitalWaveformSettings.Plots.Clear();

            // One waveform per time slot, stored at index j in the same order as the plots are
            // added.
            DigitalWaveform[] waveforms = new DigitalWaveform[electronic_configuration.TimeSlots.Count];

            // Spacing between samples in TimeSpan ticks: 10 * Period1 / 62.5 / 2048, truncated by
            // the Int64 cast. For Period1 = 125000 that is 10 * 2000 / 2048 = 9.77, so 9 ticks.
            TimeSpan time_increment = new TimeSpan((Int64)(10 *
                ((electronic_configuration.Trigger.Period1 / 62.5) / total_samples_number)));

            // Converts a length in Period1 units into samples: 2048 / Period1. With Period1 =
            // 125000 the factor is 0.016384, so a duration of 50000 becomes 819.2 samples.
            double factor = (1.0 / electronic_configuration.Trigger.Period1 * total_samples_number);

            // Index into waveforms, advanced once per time slot.
            Int32 j = 0;
            // First sample of the current time slot; grows by each slot's full length, all
            // repetitions included, so the slots follow one another.
            UInt32 start_time = 0;

            foreach (ivTimeSlotF1 timeSlot in electronic_configuration.TimeSlots)
            {
                DigitalWaveformPlot plot = new DigitalWaveformPlot();
                plot.LineColor = System.Drawing.Color.Yellow;
                plot.Label = "Time Slot:" + (timeSlot.ID + 1);
                                
                // Signal 0 is the time slot itself and signals 1..Count are its settings, hence
                // Count + 1 signals; every sample starts low.
                DigitalWaveform waveform = new DigitalWaveform((Int32)total_samples_number, timeSlot.Settings.Count + 1, DigitalState.ForceDown);
                // Timing starts at DateTime tick 0 with time_increment between samples, so
                // time-axis labels count from zero.
                waveform.Timing = WaveformTiming.CreateWithRegularInterval(time_increment, new DateTime(0));
                
                // Added first so it labels signal 0, the row set by the repetition loop below.
                DigitalSignalPlot signal_plot = new DigitalSignalPlot();
                signal_plot.Label = "Time Slot:" + (timeSlot.ID + 1);
                signal_plot.Visible = true;
                signal_plot.LineColor = System.Drawing.Color.Red;
                plot.SignalPlots.Add(signal_plot);

                // One labelled signal per setting, in list order, matching the index s used when
                // the states are filled below.
                foreach (ivSetting setting in timeSlot.Settings)
                {
                    DigitalSignalPlot signal_plot1 = new DigitalSignalPlot();
                    signal_plot1.Label = "Setting:" + (setting.Id + 1);
                    signal_plot1.Visible = true;
                    plot.SignalPlots.Add(signal_plot1);
                }

                // The slot's first window runs from start_time for Duration * factor samples,
                // rounded to nearest by the + 0.5.
                UInt32 previous_start = start_time;
                UInt32 previous_end = (UInt32)(timeSlot.Duration * factor + 0.5);

                previous_end += start_time;

                // Window length in samples, reused to step each repetition forward. Example:
                // start_time 0, Duration 50000 and factor 0.016384 give previous_end 819 and
                // duration 819.
                UInt32 duration = previous_end - previous_start;

                // Runs Repetitions + 1 times because ll goes up to Repetitions inclusive. With
                // duration 819 and Repetitions 2 the windows are [0,819), [819,1638) and
                // [1638,2457), the last clamped to [1638,2047).
                for (Int32 ll = 0; ll <= (Int32)timeSlot.Repetitions; ll++)
                {
                    // Clamping to 2047 keeps indices inside Samples; once both ends are clamped
                    // the window is empty, and because the loop stops before the end index, sample
                    // 2047 is never set high.
                    if (previous_start >= total_samples_number) previous_start = total_samples_number - 1;
                    if (previous_end >= total_samples_number) previous_end = total_samples_number - 1;

                    for (Int32 k = (Int32)previous_start; k < (Int32)previous_end; k++)
                        waveform.Samples[k].States[0] = DigitalState.ForceUp;

                    // The next window starts where this one ended. The unclamped duration is
                    // added, so once the frame is passed every later window stays at or beyond the
                    // last index and draws nothing.
                    previous_start = previous_end;
                    previous_end = previous_start + duration;
                }

                // Signal index for settings starts at 1 because signal 0 is the time slot row.
                Int32 s = 1;

                foreach (ivSetting setting in timeSlot.Settings)
                {
                    // Stays 1.0, and start and end stay 0, for module types with no case below, so
                    // such a setting gets an empty window but still takes its row.
                    double decimation = 1.0;

                    UInt32 start = 0;
                    UInt32 end = 0;

                    // GetStartEndTime fills start and end through ref in the module's own units;
                    // decimation scales them to samples of the 2048-sample frame. Each cast needs
                    // the setting's runtime type to match ModuleType, otherwise an
                    // InvalidCastException is thrown.
                    switch (setting.ModuleType)
                    {
                        // 0.0625 * 2048 / Period1; for Period1 = 125000 this is 0.001024, so a
                        // start of 10000 maps to sample 10.
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            decimation = 0.0625 * (double)total_samples_number / (double)electronic_configuration.Trigger.Period1;
                            ((ivSettingFPR8)setting).GetStartEndTime(ref start, ref end);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            decimation = 0.0625 * (double)total_samples_number / (double)electronic_configuration.Trigger.Period1;
                            ((ivSettingFPR8A)setting).GetStartEndTime(ref start, ref end);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            decimation = 0.0625 * (double)total_samples_number / (double)electronic_configuration.Trigger.Period1;
                            ((ivSettingFTT2)setting).GetStartEndTime(ref start, ref end);
                            break;
                        // Times of this module type are scaled 32 times more than the others (2.0
                        // instead of 0.0625), e.g. 0.032768 per unit for Period1 = 125000.
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            decimation = 2.0 * (double)total_samples_number / (double)electronic_configuration.Trigger.Period1;
                            ((ivSettingFPRHF1)setting).GetStartEndTime(ref start, ref end);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            // Only reception settings of this module get a window. For the rest,
                            // start and end stay 0, so the row stays low but keeps its index.
                            if (((ivSettingFPA128M)setting).IsReceptionSetting() == false) break;
                            decimation = 0.0625 * (double)total_samples_number / (double)electronic_configuration.Trigger.Period1;
                            ((ivSettingFPA128M)setting).GetStartEndTime(ref start, ref end);
                            break;
                    }

                    // The casts truncate; these bounds give the setting's window relative to the
                    // start of each repetition.
                    UInt32 start_of_time_slice = (UInt32)((double)start * decimation);
                    UInt32 end_of_time_slice = (UInt32)((double)end * decimation);

                    // Uses the same Repetitions + 1 count as the time slot row, so each setting
                    // window repeats inside every repetition of its slot.
                    for (UInt32 ll = 0; ll <= timeSlot.Repetitions; ll++)
                    {
                        // Repetition ll of the slot begins ll * duration samples after the slot's
                        // start_time; e.g. start_time 1638, duration 819 and ll = 1 give an offset
                        // of 2457, so the window lands past the frame and the clamp below moves it
                        // to 2047.
                        UInt32 start_time_offset = ll * duration + start_time;

                        start = start_of_time_slice + start_time_offset;
                        end = end_of_time_slice + start_time_offset;

                        // Same clamp as for the slot row; a window whose start and end both pass
                        // the frame draws nothing.
                        if (start >= total_samples_number) start = total_samples_number - 1;
                        if (end >= total_samples_number) end = total_samples_number - 1;

                        for (Int32 k = (Int32)start; k < (Int32)end; k++)
                            waveform.Samples[k].States[s] = DigitalState.ForceUp;
                    }

                    // Moves to the next setting's row whether or not its window was drawn.
                    s++;
                }

                // Stored at j so it pairs with the plot added just below.
                waveforms[j] = waveform;
                plot.Visible = true;
                DigitalWaveformSettings.Plots.Add(plot);

                j++;
                // Moves the next slot past every repetition of this one: Duration * (Repetitions +
                // 1) * factor, multiplied in UInt64 and then truncated, unlike the rounded windows
                // above. Duration 50000 with Repetitions 1 and factor 0.016384 gives 1638.
                start_time += (UInt32)(((UInt64)timeSlot.Duration * (UInt64)(timeSlot.Repetitions + 1)) * factor);
            }

            // Hands all waveforms to the graph at once; the array order matches the order in which
            // the plots were added to Plots in the loop.
            DigitalWaveformSettings.PlotWaveforms(waveforms);

        }

        /// <summary>
        /// Writes the configuration's settings into the grid, then redraws the graph. With clear
        /// true the rows are emptied and one row is appended per setting; with clear false rows
        /// 0..n-1 are overwritten in place, which expects the grid to already hold a row for each
        /// setting, as after an earlier full fill. Columns: 0 row number from 1, 1 module value, 2
        /// time slot ID, 3 RX, 4 TX, 5 TXOn, 6 gain divided by 10, 7 pulse width, 8 signal mode as
        /// the FPR8 mode type, 9 prescaler, 10 AcqASCAN enable, 11 RawSCAN enable, 12 whether any
        /// gate is enabled.
        /// </summary>
        void FillSettings(bool clear)
        {
            // Of the column builders called next, only CreateChannelsColumns checks for a null
            // system itself; the others rely on this return.
            if (m_electronic_system == null) return;

            // The combo value lists are set up before any cell is written, so the module and time
            // slot values written below have display text to match.
            CreateChannelsColumns();
            CeateModulesColumn();
            CreateTimeSlotsColumn();
            CreateRxTxColumns();

            if (clear) SettingsTrueDBGrid.Rows.Clear();

            ivFSC fsc = m_electronic_system.F1Configuration.ElectronicConfiguration;

            // In clear mode AddRows supplies the index; otherwise it counts from 0 and is advanced
            // at the end of each pass.
            int row_index = 0;

            foreach (ivSetting setting in fsc.Settings)
            {
                if (clear) row_index = SettingsTrueDBGrid.AddRows(1);

                // Column 0 holds a 1-based position, e.g. row index 0 shows 1.
                SettingsTrueDBGrid[row_index, 0] = (row_index + 1);

                // A setting without a time slot leaves column 2 as it was: empty on a new row, the
                // earlier value when rewriting in place.
                if (setting.TimeSlot != null)
                    SettingsTrueDBGrid[row_index, 2] = setting.TimeSlot.ID.ToString();

                // One case per module type; any other ModuleType fills only columns 0 and 2. Each
                // case casts to the matching setting class, so ModuleType must agree with the
                // runtime type.
                switch (setting.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        // The lookup can return null, in which case column 1 is left as it was.
                        // The value written is the Id as text, the same unoffset value
                        // AddChildModules gives FPR8, FPR8A and FTT2 modules.
                        ivFPR8 fpr8 = fsc.GetFPR8Module(fsc, setting.ModuleId);
                        if (fpr8 != null) SettingsTrueDBGrid[row_index, 1] = fpr8.Id.ToString();
                        ivSettingFPR8 settingFPR8 = (ivSettingFPR8)setting;
                        SettingsTrueDBGrid[row_index, 3] = settingFPR8.RX;
                        SettingsTrueDBGrid[row_index, 4] = settingFPR8.TX;
                        SettingsTrueDBGrid[row_index, 5] = settingFPR8.TXOn;
                        SettingsTrueDBGrid[row_index, 6] = settingFPR8.Gain / 10;
                        SettingsTrueDBGrid[row_index, 7] = settingFPR8.PulseWidth;
                        SettingsTrueDBGrid[row_index, 8] = settingFPR8.SignalMode;
                        SettingsTrueDBGrid[row_index, 9] = settingFPR8.FrequencyPreescaler;
                        SettingsTrueDBGrid[row_index, 10] = settingFPR8.AcqASCAN.Enable;
                        SettingsTrueDBGrid[row_index, 11] = settingFPR8.RawSCAN.Enable;
                        // Becomes true as soon as any gate is enabled; an empty gate list leaves
                        // it false.
                        bool enableGate = false;
                        for (int i = 0; i < settingFPR8.Gates.Count; i++)
                        {
                            if (settingFPR8.Gates[i].Enable == true) enableGate = true;
                        }
                        SettingsTrueDBGrid[row_index, 12] = enableGate;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        ivFPR8A fpr8A = fsc.GetFPR8AModule(fsc, setting.ModuleId);
                        if (fpr8A != null) SettingsTrueDBGrid[row_index, 1] = fpr8A.Id.ToString();
                        ivSettingFPR8A settingFPR8A = (ivSettingFPR8A)setting;
                        SettingsTrueDBGrid[row_index, 3] = settingFPR8A.RX;
                        SettingsTrueDBGrid[row_index, 4] = settingFPR8A.TX;
                        SettingsTrueDBGrid[row_index, 5] = settingFPR8A.TXOn;
                        SettingsTrueDBGrid[row_index, 6] = settingFPR8A.Gain / 10;
                        SettingsTrueDBGrid[row_index, 7] = settingFPR8A.PulseWidth;

                        // Maps the FPR8A mode onto the FPR8 mode type so column 8 holds one enum
                        // type for every module. A mode with no case leaves the cell unchanged.
                        switch (settingFPR8A.SignalMode)
                        {
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                                break;
                        }

                        SettingsTrueDBGrid[row_index, 9] = settingFPR8A.FrequencyPreescaler;
                        SettingsTrueDBGrid[row_index, 10] = settingFPR8A.AcqASCAN.Enable;
                        SettingsTrueDBGrid[row_index, 11] = settingFPR8A.RawSCAN.Enable;
                        bool enableGateA = false;
                        for (int i = 0; i < settingFPR8A.Gates.Count; i++)
                        {
                            if (settingFPR8A.Gates[i].Enable == true) enableGateA = true;
                        }
                        SettingsTrueDBGrid[row_index, 12] = enableGateA;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        ivFTT2 ftt2 = fsc.GetFTT2Module(fsc, setting.ModuleId);
                        if (ftt2 != null) SettingsTrueDBGrid[row_index, 1] = ftt2.Id.ToString();
                        ivSettingFTT2 settingFTT2 = (ivSettingFTT2)setting;
                        SettingsTrueDBGrid[row_index, 3] = settingFTT2.RX;
                        SettingsTrueDBGrid[row_index, 4] = settingFTT2.TX;
                        SettingsTrueDBGrid[row_index, 5] = settingFTT2.TXOn;
                        // FTT2 rows fill column 6 from DigitalGain rather than Gain, likewise
                        // divided by 10.
                        SettingsTrueDBGrid[row_index, 6] = settingFTT2.DigitalGain / 10;
                        SettingsTrueDBGrid[row_index, 7] = settingFTT2.PulseWidth;

                        switch (settingFTT2.SignalMode)
                        {
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                                break;
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
                                break;
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                break;
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                                break;
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                                break;
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                                break;
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
                                break;
                        }

                        SettingsTrueDBGrid[row_index, 9] = settingFTT2.FrequencyPreescaler;
                        SettingsTrueDBGrid[row_index, 10] = settingFTT2.AcqASCAN.Enable;
                        SettingsTrueDBGrid[row_index, 11] = settingFTT2.RawSCAN.Enable;
                        bool enableGateT = false;
                        for (int i = 0; i < settingFTT2.Gates.Count; i++)
                        {
                            if (settingFTT2.Gates[i].Enable == true) enableGateT = true;
                        }
                        SettingsTrueDBGrid[row_index, 12] = enableGateT;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        ivFPRHF1 fprhf1 = fsc.GetFPRHF1Module(fsc, setting.ModuleId);
                        // FPRHF1 modules are written as 100 + Id, the same value AddChildModules
                        // gives them; e.g. Id 2 becomes 102.
                        if (fprhf1 != null) SettingsTrueDBGrid[row_index, 1] =
                            (100 + fprhf1.Id).ToString();
                        ivSettingFPRHF1 settingFPRHF1 = (ivSettingFPRHF1)setting;
                        SettingsTrueDBGrid[row_index, 3] = settingFPRHF1.RX;
                        SettingsTrueDBGrid[row_index, 4] = settingFPRHF1.TX;
                        SettingsTrueDBGrid[row_index, 5] = settingFPRHF1.TXOn;
                        SettingsTrueDBGrid[row_index, 6] = settingFPRHF1.Gain / 10;
                        // No pulse width is read for this module type; the column is set to 0.
                        SettingsTrueDBGrid[row_index, 7] = 0;

                        // A mode with no case below leaves column 8 unchanged.
                        switch (settingFPRHF1.SignalMode)
                        {
                            case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
                                break;
                            case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
                                break;
                            case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
                                break;
                            case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                                SettingsTrueDBGrid[row_index, 8] = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
                                break;
                        }

                        SettingsTrueDBGrid[row_index, 9] = settingFPRHF1.FrequencyPreescaler;
                        SettingsTrueDBGrid[row_index, 10] = settingFPRHF1.AcqASCAN.Enable;
                        SettingsTrueDBGrid[row_index, 11] = settingFPRHF1.RawSCAN.Enable;
                        bool enableGateHF1 = false;
                        for (int i = 0; i < settingFPRHF1.Gates.Count; i++)
                        {
                            if (settingFPRHF1.Gates[i].Enable == true) enableGateHF1 = true;
                        }
                        SettingsTrueDBGrid[row_index, 12] = enableGateHF1;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        ivFPA128M fpa128M = fsc.GetFPA128MModule(fsc, setting.ModuleId);
                        // FPA128M modules use 300 + Id, again matching AddChildModules; e.g. Id 0
                        // becomes 300.
                        if (fpa128M != null) SettingsTrueDBGrid[row_index, 1] =
                            (300 + fpa128M.Id).ToString();
                        ivSettingFPA128M settingFPA128M = (ivSettingFPA128M)setting;
                        SettingsTrueDBGrid[row_index, 3] = settingFPA128M.RX;
                        SettingsTrueDBGrid[row_index, 4] = settingFPA128M.TX;
                        // TXOn, the AcqASCAN column and the gate column are written as fixed true
                        // for this module type rather than read from the setting.
                        SettingsTrueDBGrid[row_index, 5] = true;
                        SettingsTrueDBGrid[row_index, 6] = settingFPA128M.Gain / 10;
                        SettingsTrueDBGrid[row_index, 7] = settingFPA128M.PulseWidth;
                        SettingsTrueDBGrid[row_index, 8] = settingFPA128M.SignalMode;
                        SettingsTrueDBGrid[row_index, 9] = settingFPA128M.FrequencyPreescaler;
                        SettingsTrueDBGrid[row_index, 10] = true;
                        SettingsTrueDBGrid[row_index, 11] = settingFPA128M.RawSCAN.Enable;
                        bool enableGateA128M = true;
                        SettingsTrueDBGrid[row_index, 12] = enableGateA128M;
                        break;
                }

                // Only the in-place mode advances the index here; in clear mode AddRows returns
                // the next one.
                if (clear == false) row_index++;
            }

            // Every fill ends with a replot, so each property edit that refreshes the grid also
            // redraws the time slots.
            PlotSettingsAndTimeSlots();
        }

        private void OnSettingsTrueDBGridSelChange(object sender, CancelEventArgs e)
        {
            if (m_electronic_system == null) return;
            ivFSC electronic_configuration = m_electronic_system.F1Configuration.ElectronicConfiguration;
        }

        /// <summary>
        /// Adds the row index the event reports in e.LastRow to the grid's selected rows.
        /// </summary>
        private void OnSettingsTrueDBGridRowColChange(object sender, RowColChangeEventArgs e)
        {
            SettingsTrueDBGrid.SelectedRows.Add(e.LastRow);
        }

        /// <summary>
        /// Fills the value list of column 13 with the names of the system's physical channels, each
        /// name serving as both stored and shown value.
        /// </summary>
        void CreateChannelsColumns()
        {
            if (m_electronic_system == null) return;

            C1.Win.C1TrueDBGrid.C1DataColumn column = SettingsTrueDBGrid.Columns[13];

            // Translate shows an item's DisplayValue in place of a matching stored value; with
            // CycleOnClick and the ComboBox presentation the cell offers these items to choose
            // from.
            column.ValueItems.Translate = true;
            column.ValueItems.CycleOnClick = true;
            column.ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;

            for (int i = 0; i < m_electronic_system.PhysicalChannels.Count; i++)
            {
                ValueItem item = new ValueItem();

                item.DisplayValue = m_electronic_system.PhysicalChannels[i].Name;
                item.Value = m_electronic_system.PhysicalChannels[i].Name;

                column.ValueItems.Values.Add(item);
            }
        }

        void CreateRxTxColumns()
        {
        }

        /// <summary>
        /// Lists every time slot of the configuration. The stored value is the ID as text, the same
        /// string FillSettings writes into column 2, and the shown text is 1-based, so ID 0 appears
        /// as Time slot:1.
        /// </summary>
        void CreateTimeSlotsColumn()
        {
            C1.Win.C1TrueDBGrid.C1DataColumn column = SettingsTrueDBGrid.Columns[2];

            column.ValueItems.Translate = true;
            column.ValueItems.CycleOnClick = true;
            column.ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;

            for (int i = 0; i < m_electronic_system.F1Configuration.ElectronicConfiguration.TimeSlots.Count; i++)
            {
                ValueItem item = new ValueItem();

                item.DisplayValue = "Time slot:" +
                    (m_electronic_system.F1Configuration.ElectronicConfiguration.TimeSlots[i].ID + 1);
                item.Value = m_electronic_system.F1Configuration.ElectronicConfiguration.TimeSlots[i].ID.ToString();

                column.ValueItems.Values.Add(item);
            }
        }

        /// <summary>
        /// Column 1's value list is built by walking the module tree from the electronic
        /// configuration itself.
        /// </summary>
        void CeateModulesColumn()
        {
            C1.Win.C1TrueDBGrid.C1DataColumn column = SettingsTrueDBGrid.Columns[1];

            column.ValueItems.Translate = true;
            column.ValueItems.CycleOnClick = true;
            column.ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.ComboBox;

            AddChildModules(m_electronic_system.F1Configuration.ElectronicConfiguration, column.ValueItems);
        }

        /// <summary>
        /// Walks the children of module depth-first. The five recognised module classes become
        /// value items; the checks run in the listed order and the first match wins. Any other
        /// child is treated as a container and searched recursively, so nested modules are reached,
        /// and recursion stops at children with no modules. Stored values are the Id for FPR8,
        /// FPR8A and FTT2, which share that unoffset range, 100 + Id for FPRHF1 and 300 + Id for
        /// FPA128M, matching what FillSettings writes into column 1; e.g. FPRHF1 Id 2 is stored as
        /// 102 and shown as FPRHF1:3.
        /// </summary>
        void AddChildModules(ivF1Module module, C1.Win.C1TrueDBGrid.ValueItems valueItems)
        {
            for (UInt32 i = 0; i < module.ModulesNumber; i++)
            {
                ivF1Module moduleChild = module.GetModule(i);

                if (moduleChild is ivFPR8)
                {
                    ValueItem item = new ValueItem();
                    item.DisplayValue = "FPR8:" + (moduleChild.Id + 1);
                    item.Value = moduleChild.Id.ToString();
                    valueItems.Values.Add(item);
                }
                else if (moduleChild is ivFPR8A)
                {
                    ValueItem item = new ValueItem();
                    item.DisplayValue = "FPR8A:" + (moduleChild.Id + 1);
                    item.Value = moduleChild.Id.ToString();
                    valueItems.Values.Add(item);
                }
                else if (moduleChild is ivFTT2)
                {
                    ValueItem item = new ValueItem();
                    item.DisplayValue = "FTT2:" + (moduleChild.Id + 1);
                    item.Value = moduleChild.Id.ToString();
                    valueItems.Values.Add(item);
                }
                else if (moduleChild is ivFPRHF1)
                {
                    ValueItem item = new ValueItem();
                    item.DisplayValue = "FPRHF1:" + (moduleChild.Id + 1);
                    item.Value = (100 + moduleChild.Id).ToString();
                    valueItems.Values.Add(item);
                }
                else if (moduleChild is ivFPA128M)
                {
                    ValueItem item = new ValueItem();
                    item.DisplayValue = "FPA128M:" + (moduleChild.Id + 1);
                    item.Value = (300 + moduleChild.Id).ToString();
                    valueItems.Values.Add(item);
                }
                else AddChildModules(moduleChild, valueItems);
            }
        }

        private void OnSettingsTrueDBGridAfterColEdit(object sender, ColEventArgs e)
        {
        }


        /// <summary>
        /// Handles a property-grid edit. e.ChangedItem.Parent.Value is the object owning the
        /// changed property, and only ivProgrammableResource objects are acted on. Setting classes
        /// go to the per-module ProgramSetting methods, which switch on the property name;
        /// sub-resources such as A-scan, raw scan, frame, filters, mute and gates are passed whole
        /// to the setting's Program overload chosen by ModuleType, after which the rows are
        /// rewritten in place. The type checks run in order and the first assignable one wins.
        /// </summary>
        private void OnSettingPropertyGridValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The null check comes first because calling GetType on a null parent value would
            // throw.
            if ((e.ChangedItem.Parent.Value != null) &&
                (typeof(ivProgrammableResource).IsAssignableFrom(e.ChangedItem.Parent.Value.GetType())))
            {
                ivProgrammableResource programmable = (ivProgrammableResource)e.ChangedItem.Parent.Value;
                Type programmableType = programmable.GetType();
                // The target setting is taken from m_new_settings at the grid's current row, so
                // that list must be set and in grid order; it is read once and shared by every
                // branch below.
                ivSetting setting = m_new_settings[SettingsTrueDBGrid.Row];

                // Each setting-class branch returns after delegating, so a setting object never
                // reaches the sub-resource checks.
                if (typeof(ivSettingFPR8).IsAssignableFrom(programmableType))
                {
                    ProgramSettingFPR8((ivSettingFPR8)setting, e, programmableType);
                    return;
                }
                if (typeof(ivSettingFPR8A).IsAssignableFrom(programmableType))
                {
                    ProgramSettingFPR8A((ivSettingFPR8A)setting, e, programmableType);
                    return;
                }
                if (typeof(ivSettingFTT2).IsAssignableFrom(programmableType))
                {
                    ProgramSettingFTT2((ivSettingFTT2)setting, e, programmableType);
                    return;
                }
                if (typeof(ivSettingFPRHF1).IsAssignableFrom(programmableType))
                {
                    ProgramSettingFPRHF1((ivSettingFPRHF1)setting, e, programmableType);
                    return;
                }

                if (typeof(ivF1ACQAscan).IsAssignableFrom(programmableType))
                {
                    ivF1ACQAscan param = (ivF1ACQAscan)programmable;

                    // Only the four listed module types are programmed; for any other ModuleType,
                    // FPA128M included, nothing is programmed but the grid is still rewritten.
                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ((ivSettingFPRHF1)setting).Program(param);
                            break;
                    }

                    // Rewrites the existing rows in place rather than clearing and rebuilding
                    // them.
                    FillSettings(false);
                    return;
                }
                if (typeof(ivRawAscan).IsAssignableFrom(programmableType))
                {
                    ivRawAscan param = (ivRawAscan)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ((ivSettingFPRHF1)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }
                if (typeof(ivUTFrame).IsAssignableFrom(programmableType))
                {
                    ivUTFrame param = (ivUTFrame)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ((ivSettingFPRHF1)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }

                if (typeof(ivIterativeFilterFPR8).IsAssignableFrom(programmableType))
                {
                    ivIterativeFilterFPR8 param = (ivIterativeFilterFPR8)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ((ivSettingFPRHF1)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }

                // This filter type is forwarded to FPR8 and FPR8A settings only.
                if (typeof(ivIIRFilterFPR8).IsAssignableFrom(programmableType))
                {
                    ivIIRFilterFPR8 param = (ivIIRFilterFPR8)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }

                // Only FTT2 settings receive this filter type.
                if (typeof(ivIIRFilterFTT2).IsAssignableFrom(programmableType))
                {
                    ivIIRFilterFTT2 param = (ivIIRFilterFTT2)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }

                // Mute is forwarded to FPR8 and FPR8A settings only.
                if (typeof(ivMuteFPR8).IsAssignableFrom(programmableType))
                {
                    ivMuteFPR8 param = (ivMuteFPR8)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }

                // Checked before ivF1Gate, so if a type were assignable to both, this branch would
                // take it.
                if (typeof(ivInterfaceGate).IsAssignableFrom(programmableType))
                {
                    ivInterfaceGate param = (ivInterfaceGate)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ((ivSettingFPRHF1)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }
                if (typeof(ivF1Gate).IsAssignableFrom(programmableType))
                {
                    ivF1Gate param = (ivF1Gate)programmable;

                    switch (setting.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ((ivSettingFPR8)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ((ivSettingFPR8A)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ((ivSettingFTT2)setting).Program(param);
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ((ivSettingFPRHF1)setting).Program(param);
                            break;
                    }

                    FillSettings(false);
                    return;
                }
            }
        }

        /// <summary>
        /// Maps the changed property name to the matching Program call on an FPR8 setting. The type
        /// test repeats the caller's, so the method acts only when the resource is an FPR8 setting.
        /// Names not listed are ignored.
        /// </summary>
        private void ProgramSettingFPR8(ivSettingFPR8 setting, PropertyValueChangedEventArgs e,
          Type programable_resource_type)
        {
            if (typeof(ivSettingFPR8).IsAssignableFrom(programable_resource_type))
            {
                if (e.ChangedItem.PropertyDescriptor.Name == "Gain")
                {
                    setting.ProgramGain(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                // Returns without calling FillSettings, so neither grid nor graph is redrawn after
                // this change.
                if (e.ChangedItem.PropertyDescriptor.Name == "DigitalGain")
                {
                    setting.ProgramDigitalGain(e.ChangedItem.Value);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "RX")
                {
                    setting.ProgramRX(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TX")
                {
                    setting.ProgramTX(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TXOn")
                {
                    setting.ProgramTXOn(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalMode")
                {
                    setting.ProgramSignalMode(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                // Also returns without a refresh of grid or graph.
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalInversion")
                {
                    setting.ProgramSignalInversion(e.ChangedItem.Value);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PulseWidth")
                {
                    setting.ProgramPulseWidth(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostTrigger")
                {
                    setting.ProgramPostTrigger(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "FrequencyPreescaler")
                {
                    setting.ProgramFrequencyPreescaler(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "ExtendedRange")
                {
                    setting.ProgramExtendedRange(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostRectifiedSmoothing")
                {
                    setting.ProgramPostRectifiedSmoothing(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                // Last branch; like DigitalGain and SignalInversion it does not call FillSettings.
                if (e.ChangedItem.PropertyDescriptor.Name == "LogSmoothingOn")
                {
                    setting.ProgramLogSmoothingOn(e.ChangedItem.Value);
                }
            }
        }

        /// <summary>
        /// Same name-to-call mapping as for FPR8, applied to FPR8A settings, including which
        /// properties skip the refresh.
        /// </summary>
        private void ProgramSettingFPR8A(ivSettingFPR8A setting, PropertyValueChangedEventArgs e,
          Type programable_resource_type)
        {
            if (typeof(ivSettingFPR8A).IsAssignableFrom(programable_resource_type))
            {
                if (e.ChangedItem.PropertyDescriptor.Name == "Gain")
                {
                    setting.ProgramGain(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "DigitalGain")
                {
                    setting.ProgramDigitalGain(e.ChangedItem.Value);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "RX")
                {
                    setting.ProgramRX(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TX")
                {
                    setting.ProgramTX(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TXOn")
                {
                    setting.ProgramTXOn(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalMode")
                {
                    setting.ProgramSignalMode(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalInversion")
                {
                    setting.ProgramSignalInversion(e.ChangedItem.Value);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PulseWidth")
                {
                    setting.ProgramPulseWidth(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostTrigger")
                {
                    setting.ProgramPostTrigger(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "FrequencyPreescaler")
                {
                    setting.ProgramFrequencyPreescaler(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "ExtendedRange")
                {
                    setting.ProgramExtendedRange(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostRectifiedSmoothing")
                {
                    setting.ProgramPostRectifiedSmoothing(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "LogSmoothingOn")
                {
                    setting.ProgramLogSmoothingOn(e.ChangedItem.Value);
                }
            }
        }

        /// <summary>
        /// FTT2 variant: it has no Gain, ExtendedRange or LogSmoothingOn branch, so those names are
        /// ignored.
        /// </summary>
        private void ProgramSettingFTT2(ivSettingFTT2 setting, PropertyValueChangedEventArgs e,
         Type programable_resource_type)
        {
            if (typeof(ivSettingFTT2).IsAssignableFrom(programable_resource_type))
            {
                // Returns without FillSettings; the grid and graph show the new value only after a
                // later refresh.
                if (e.ChangedItem.PropertyDescriptor.Name == "DigitalGain")
                {
                    setting.ProgramDigitalGain(e.ChangedItem.Value);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "RX")
                {
                    setting.ProgramRX(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TX")
                {
                    setting.ProgramTX(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TXOn")
                {
                    setting.ProgramTXOn(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalMode")
                {
                    setting.ProgramSignalMode(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalInversion")
                {
                    setting.ProgramSignalInversion(e.ChangedItem.Value);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PulseWidth")
                {
                    setting.ProgramPulseWidth(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostTrigger")
                {
                    setting.ProgramPostTrigger(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "FrequencyPreescaler")
                {
                    setting.ProgramFrequencyPreescaler(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostRectifiedSmoothing")
                {
                    setting.ProgramPostRectifiedSmoothing(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
            }
        }

        /// <summary>
        /// FPRHF1 variant covering Gain, TXOn, SignalMode, PostTrigger, FrequencyPreescaler and
        /// PostRectifiedSmoothing; each handled name rewrites the grid, any other name is ignored.
        /// </summary>
        private void ProgramSettingFPRHF1(ivSettingFPRHF1 setting, PropertyValueChangedEventArgs e,
           Type programable_resource_type)
        {
            if (typeof(ivSettingFPRHF1).IsAssignableFrom(programable_resource_type))
            {
                if (e.ChangedItem.PropertyDescriptor.Name == "Gain")
                {
                    setting.ProgramGain(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "TXOn")
                {
                    setting.ProgramTXOn(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "SignalMode")
                {
                    setting.ProgramSignalMode(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostTrigger")
                {
                    setting.ProgramPostTrigger(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "FrequencyPreescaler")
                {
                    setting.ProgramFrequencyPreescaler(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
                if (e.ChangedItem.PropertyDescriptor.Name == "PostRectifiedSmoothing")
                {
                    setting.ProgramPostRectifiedSmoothing(e.ChangedItem.Value);
                    FillSettings(false);
                    return;
                }
            }
        }

        #endregion
    }
}
