// Stand-in for the F1 hardware and its driver: the driver handle, the system (connection, discovery, acquisition,
// signal status, standard messages) and the FSC that holds settings and time slots of a simulated F1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace WivF1
{
    public class WivF1Driver
    {
        public bool IsConnected { get; set; }
        public bool Simulation { get; set; }
    }

    public partial class WivTimeSlotF1
    {
        protected List<WivSetting> m_settings = new List<WivSetting>();

        public WivTimeSlotF1() { Repetitions = 0; Duration = 1000; }

        public IEnumerable<WivSetting> Settings { get { return m_settings; } }
        public void AddSetting(WivSetting setting) { m_settings.Add(setting); }
        /// <summary>As AddSetting(setting): the driver API takes the setting's id too, the simulated board does not keep it.</summary>
        public void AddSetting(WivSetting setting, uint id) { AddSetting(setting); }
        public void RemoveSetting(long index) { m_settings.RemoveAt((int)index); }
        public void ClearSettings() { m_settings.Clear(); }
    }

    /// <summary>The FSC: boards, settings, time slots, trigger and synchronisation of one F1.</summary>
    public partial class WivFSC : WivF1Module
    {
        /// <summary>Time base of the FSC in MHz: durations and periods count its ticks.</summary>
        public const double CLOCK_MHZ = 62.5;

        protected List<WivSetting> m_settings = new List<WivSetting>();
        protected List<WivTimeSlotF1> m_time_slots = new List<WivTimeSlotF1>();

        public WivFSC(WivF1Driver driver) : base(driver)
        {
            ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FSC;
            MaxTimeSlots = 32;
            Trigger = new WivFSCTrigger();
            SyncIn = new WivFSCSyncIn();
            SyncOut = new WivFSCSyncOut();
            MachineFrame = new WivMachineFrameFSC();
            EncoderSimulation = new WivEncoderSimulation();
        }

        public WivFSC(WivFSC right) : base(right)
        {
            MaxTimeSlots = right.MaxTimeSlots;
            FPR8ModulesNumber = right.FPR8ModulesNumber; FPR8AModulesNumber = right.FPR8AModulesNumber; FTT2ModulesNumber = right.FTT2ModulesNumber;
            FPRHF1ModulesNumber = right.FPRHF1ModulesNumber; FPA128MModulesNumber = right.FPA128MModulesNumber;
            FMI12ModulesNumber = right.FMI12ModulesNumber; FDH4ModulesNumber = right.FDH4ModulesNumber;
            AutoAdjustTimeSlotsFreeTime = right.AutoAdjustTimeSlotsFreeTime;
            Trigger = right.Trigger.Clone(); SyncIn = new WivFSCSyncIn(right.SyncIn); SyncOut = new WivFSCSyncOut(right.SyncOut);
            MachineFrame = right.MachineFrame.Clone(); EncoderSimulation = right.EncoderSimulation;
            m_settings.AddRange(right.m_settings);
            m_time_slots.AddRange(right.m_time_slots);
        }

        public WivFSCTrigger Trigger { get; set; }
        public WivFSCSyncIn SyncIn { get; set; }
        public WivFSCSyncOut SyncOut { get; set; }
        public WivMachineFrameFSC MachineFrame { get; set; }
        public WivEncoderSimulation EncoderSimulation { get; set; }

        /// <summary>Board counts; Discover() fills them from the tree of boards below the FSC.</summary>
        public uint FPR8ModulesNumber { get; set; }
        public uint FPR8AModulesNumber { get; set; }
        public uint FTT2ModulesNumber { get; set; }
        public uint FPRHF1ModulesNumber { get; set; }
        public uint FPA128MModulesNumber { get; set; }
        public uint FMI12ModulesNumber { get; set; }
        public uint FDH4ModulesNumber { get; set; }

        public uint CountModules(WF1_MODULE_TYPE type) { return (uint)AllModules(this).Count(m => m.ModuleType == type); }
        public void CountModules()
        {
            FPR8ModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FPR8);
            FPR8AModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FPR8A);
            FTT2ModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FTT2);
            FPRHF1ModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FPRHF1);
            FPA128MModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FPA128M);
            FMI12ModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FMI12);
            FDH4ModulesNumber = CountModules(WF1_MODULE_TYPE.WF1_MODULE_FDH4);
        }
        internal static IEnumerable<WivF1Module> AllModules(WivF1Module m)
        {
            for (uint i = 0; i < m.GetNumModules(); i++)
            {
                WivF1Module sub = m.GetModule(i);
                yield return sub;
                foreach (WivF1Module s in AllModules(sub)) yield return s;
            }
        }

        // Settings
        public uint GetNumSettings() { return (uint)m_settings.Count; }
        public WivSetting GetSettingIndex(long i) { return m_settings[(int)i]; }
        public bool AddSetting(WivSetting setting) { setting.Id = (uint)m_settings.Count; m_settings.Add(setting); return true; }
        public bool RemoveSetting(WivSetting setting) { bool removed = m_settings.Remove(setting); RenumberSettings(); return removed; }
        public bool RemoveSetting(long index) { m_settings.RemoveAt((int)index); RenumberSettings(); return true; }
        void RenumberSettings() { for (int i = 0; i < m_settings.Count; i++) m_settings[i].Id = (uint)i; }
        public void ClearSettings() { m_settings.Clear(); }
        public bool ProgramSettings() { return true; }
        public bool ReleaseSettings() { return true; }
        public bool ReleaseSetting(long id) { return m_settings.Any(s => s.Id == id); }

        // Time slots
        public uint GetNumTimeSlots() { return (uint)m_time_slots.Count; }
        public WivTimeSlotF1 GetTimeSlot(long i) { return m_time_slots[(int)i]; }
        public bool AddTimeSlot(WivTimeSlotF1 timeSlot) { m_time_slots.Add(timeSlot); return true; }
        public bool RemoveTimeSlot(WivTimeSlotF1 timeSlot) { return m_time_slots.Remove(timeSlot); }
        public bool RemoveTimeSlot(long index) { m_time_slots.RemoveAt((int)index); return true; }
        public void ClearTimeSlots() { m_time_slots.Clear(); }
        /// <summary>Resets the board before its time slots and settings are programmed again; the lists stay, as ClearSettings/ClearTimeSlots empty them.</summary>
        public bool ClearSettingsAndTimeSlots() { return true; }
        public void ClearFocalLaws()
        {
            foreach (WivFPA128M board in AllModules(this).OfType<WivFPA128M>()) board.ClearFocalLaws();
        }
        public bool ProgramTimeSlots() { return true; }
        public bool ProgramTimeSlot(long id) { return m_time_slots.Any(t => t.ID == id); }
        public bool ProgramTimeSlotsDuration() { return true; }
        public bool ReleaseTimeSlots() { return true; }

        WivTimeSlotF1 TimeSlotById(long id) { return m_time_slots.FirstOrDefault(t => t.ID == id); }
        WivSetting SettingById(long id) { return m_settings.FirstOrDefault(s => s.Id == id); }

        public bool AssociateSetting(long timeSlotId, long settingId)
        {
            WivTimeSlotF1 ts = TimeSlotById(timeSlotId); WivSetting s = SettingById(settingId);
            if (ts == null || s == null) return false;
            ts.AddSetting(s); s.TimeSlot = ts; s.TimeSlotId = ts.ID;
            return true;
        }
        public bool AssociateSetting(WivTimeSlotF1 timeSlot, WivSetting setting) { return AssociateSetting(timeSlot.ID, setting.Id); }
        public bool DisassociateSetting(long timeSlotId, long settingId)
        {
            WivTimeSlotF1 ts = TimeSlotById(timeSlotId);
            if (ts == null) return false;
            List<WivSetting> list = ts.Settings.ToList();
            int index = list.FindIndex(s => s.Id == settingId);
            if (index < 0) return false;
            ts.RemoveSetting(index);
            return true;
        }
        public bool DisassociateSetting(WivTimeSlotF1 timeSlot, WivSetting setting) { return DisassociateSetting(timeSlot.ID, setting.Id); }

        /// <summary>Ticks a time slot needs: the longest acquisition of its settings plus their recovery.</summary>
        public uint RequiredDuration(WivTimeSlotF1 ts)
        {
            uint need = 0;
            foreach (WivSetting s in ts.Settings) need = Math.Max(need, s.GetMaximumDuration());
            return need;
        }
        public bool IsTimeSlotCorrect(long index)
        {
            WivTimeSlotF1 ts = m_time_slots[(int)index];
            return ts.Duration >= RequiredDuration(ts);
        }
        /// <summary>True when the time slots fit in the trigger period; gives their total duration.</summary>
        public bool IsTimeSlotsDurationCorrect(ref uint totalDuration)
        {
            ulong total = 0;
            foreach (WivTimeSlotF1 ts in m_time_slots) total += SlotTicks(ts, ts.Duration);
            totalDuration = (uint)Math.Min(total, uint.MaxValue);
            return Trigger.Period1 == 0 || total <= Trigger.Period1;
        }
        /// <summary>Ticks a time slot takes in a period: duration ticks for each of its Repetitions + 1 shots.</summary>
        static ulong SlotTicks(WivTimeSlotF1 ts, uint duration) { return (ulong)duration * ((ulong)ts.Repetitions + 1); }
        /// <summary>Highest PRF (Hz) at which every time slot still fits.</summary>
        public double GetMaximumPRF() { return MaximumPRF(m_time_slots.Select(RequiredDuration).ToArray()); }
        /// <summary>GetMaximumPRF with the RequiredDuration of each time slot already known.</summary>
        double MaximumPRF(uint[] required)
        {
            ulong total = 0;
            for (int i = 0; i < m_time_slots.Count; i++) total += SlotTicks(m_time_slots[i], Math.Max(m_time_slots[i].Duration, required[i]));
            if (total == 0) return CLOCK_MHZ * 1e6;
            return CLOCK_MHZ * 1e6 / total;
        }
        /// <summary>Shares the trigger period equally among count time slots; returns the duration given to each.</summary>
        public uint AutoAdjustTimeSlotDurationToPRF(uint count)
        {
            if (count == 0) return 0;
            uint each = Trigger.Period1 / count;
            foreach (WivTimeSlotF1 ts in m_time_slots) ts.Duration = each;
            return each;
        }
        /// <summary>Gives each time slot the duration its settings need.</summary>
        public bool AutoAdjustTimeSlotDurationToSettings(bool program)
        {
            foreach (WivTimeSlotF1 ts in m_time_slots) ts.Duration = Math.Max(1u, RequiredDuration(ts));
            return true;
        }
        /// <summary>Spreads the free time of a period at prf (Hz, at most GetMaximumPRF) over the time slots;
        /// returns the PRF the time slots then give.</summary>
        public double AdjustTimeSlotsFreeTime(double prf)
        {
            if (prf <= 0 || m_time_slots.Count == 0) return prf;
            uint[] required = m_time_slots.Select(RequiredDuration).ToArray();
            prf = Math.Min(prf, MaximumPRF(required));
            ulong period = (ulong)(CLOCK_MHZ * 1e6 / prf), used = 0, repetitions = 0;
            for (int i = 0; i < m_time_slots.Count; i++)
            {
                used += SlotTicks(m_time_slots[i], required[i]);
                repetitions += ((ulong)m_time_slots[i].Repetitions + 1);
            }
            uint extra = (uint)((period - Math.Min(period, used)) / repetitions);
            ulong total = 0;
            for (int i = 0; i < m_time_slots.Count; i++)
            {
                WivTimeSlotF1 ts = m_time_slots[i];
                ts.Duration = required[i] + extra;
                ts.FreeTimePercentage = ts.Duration == 0 ? 0 : extra * 100 / ts.Duration;
                total += SlotTicks(ts, ts.Duration);
            }
            return total == 0 ? prf : CLOCK_MHZ * 1e6 / total;
        }

        public bool EnableTimeSlotSyncOut(int timeSlotId) { return true; }
        public bool DisableTimeSlotsSyncOut() { return true; }

        public bool ProgramTrigger() { return true; }
        public bool ProgramSyncIn() { return true; }
        public bool ProgramSyncOut() { return true; }
        public bool ProgramMachineFrame() { return true; }
        public bool ProgramEncoderSimulation() { return true; }
        public bool VerifyPulserStatus() { return true; }
        public bool ResetTriggerCounter() { Trigger.Counter = 0; return true; }
    }

    /// <summary>
    /// The F1 system: a simulated F1 (simulation != 0) that on Discover() holds one FSC with one board of each kind.
    /// </summary>
    public class WivF1 : IDisposable
    {
        protected WivF1Driver m_driver = new WivF1Driver();
        protected int m_simulation;
        protected bool m_acquiring;
        protected bool m_retain_commands;
        protected Queue<F1.F1_STANDARD_MESSAGE_S> m_messages = new Queue<F1.F1_STANDARD_MESSAGE_S>();
        protected List<bool> m_signal_snapshot = new List<bool>();
        protected List<bool> m_signal_previous = new List<bool>();
        protected HashSet<KeyValuePair<uint, uint>> m_store_off_signals = new HashSet<KeyValuePair<uint, uint>>();
        protected Dictionary<byte, uint> m_message_sequence = new Dictionary<byte, uint>();
        protected bool m_unexpected_disconnection;
        protected uint m_frame_counter;

        public WivF1(int simulation, WutKernel.WWorldCoordinatesProvider kinematics)
        {
            m_simulation = simulation;
            m_driver.Simulation = simulation != 0;
            ElectronicConfiguration = new WivFSC(m_driver);
            DiscoveredSystem = new WivFSC(m_driver);
            Name = "F1";
        }

        public WivF1Driver Driver { get { return m_driver; } }
        public WivFSC ElectronicConfiguration { get; set; }
        public WivFSC DiscoveredSystem { get; set; }
        public string Name { get; set; }
        public string RawFileName { get; set; }
        public F1Enums.F1_MACHINE_TOOL_ENUM MasterTool { get; protected set; }
        public F1Enums.F1_MACHINE_TOOL_ENUM SlaveTool { get; protected set; }

        public bool Connect()
        {
            m_driver.IsConnected = m_simulation != 0;
            m_unexpected_disconnection = false;
            // The simulated F1 that connects feeds the frames of the host's reconstructers.
            if (m_driver.IsConnected)
                mutKernel.mutReconstructerManager.DefaultFrameSource = GetFrame;
            return m_driver.IsConnected;
        }
        public bool Disconnect() { m_driver.IsConnected = false; m_acquiring = false; return true; }
        public bool CheckConnection() { return m_driver.IsConnected; }
        public bool IsUnexpectedDisconnectionDetected() { return m_unexpected_disconnection; }
        /// <summary>The link to the F1 drops without a Disconnect: reported by IsUnexpectedDisconnectionDetected until the next Connect.</summary>
        public void SimulateUnexpectedDisconnection() { m_driver.IsConnected = false; m_acquiring = false; m_unexpected_disconnection = true; }

        /// <summary>Finds the boards: one FSC holding FPR8, FPR8A, FTT2, FPRHF1, FPA128M, FMI12 and FDH4.</summary>
        public bool Discover()
        {
            if (!m_driver.IsConnected) return false;
            WivFSC fsc = new WivFSC(m_driver);
            fsc.Populate(WF1_MODULE_TYPE.WF1_MODULE_FSC, 0, 0x00F10000, 4, 8, 8, 0, 4);
            uint id = 0;
            fsc.AddModule(Board(new WivFPR8(m_driver), WF1_MODULE_TYPE.WF1_MODULE_FPR8, id++));
            fsc.AddModule(Board(new WivFPR8A(m_driver), WF1_MODULE_TYPE.WF1_MODULE_FPR8A, id++));
            fsc.AddModule(Board(new WivFTT2(m_driver), WF1_MODULE_TYPE.WF1_MODULE_FTT2, id++));
            fsc.AddModule(Board(new WivFPRHF1(m_driver), WF1_MODULE_TYPE.WF1_MODULE_FPRHF1, id++));
            fsc.AddModule(Board(new WivFPA128M(m_driver), WF1_MODULE_TYPE.WF1_MODULE_FPA128M, id++));
            WivFMI12 fmi = new WivFMI12(m_driver);
            fmi.Populate(WF1_MODULE_TYPE.WF1_MODULE_FMI12, 0, 0x00F10000 + id + 1, 2, 12, 8, 0, 4, 4); id++;
            fsc.AddModule(fmi);
            fsc.AddModule(Board(new WivFDH4(m_driver), WF1_MODULE_TYPE.WF1_MODULE_FDH4, id++));
            fsc.CountModules();
            DiscoveredSystem = fsc;
            List<bool> levels = Enumerable.Repeat(false, ReadSignals().Count).ToList();
            m_signal_snapshot = new List<bool>(levels);
            m_signal_previous = new List<bool>(levels);
            return true;
        }

        /// <summary>A board in the given slot: ids count from 0 within each module type (one board of each kind here),
        /// the MAC follows the slot.</summary>
        WivF1Module Board(WivF1Module board, WF1_MODULE_TYPE type, uint slot)
        {
            board.Populate(type, 0, 0x00F10000 + slot + 1, 2, 4, 4, 8, 0);
            board.FSCId = 0;
            return board;
        }

        /// <summary>The discovered boards become the configuration, with their settings and time slots emptied.</summary>
        public void CopyDiscoveredToConfiguration()
        {
            WivFSC copy = new WivFSC(DiscoveredSystem);
            copy.ClearSettings();
            copy.ClearTimeSlots();
            ElectronicConfiguration = copy;
        }

        public bool RefreshModules() { return m_driver.IsConnected; }
        public bool Program() { return m_driver.IsConnected; }
        public bool StartACQ() { m_acquiring = m_driver.IsConnected; return m_acquiring; }
        public bool StopACQ() { m_acquiring = false; return true; }
        public void BlockWriteFrames() { }
        public void ReleaseWriteFrames() { }
        public void FlushFramesBuffer() { }
        public void EnableDMATransferFrames(bool enable) { DMATransferFramesEnabled = enable; }
        public void EnableRawFrames(bool enable) { RawFramesEnabled = enable; }
        public void EnableWaitForFrames(bool enable) { WaitForFramesEnabled = enable; }
        public bool DMATransferFramesEnabled { get; private set; }
        public bool RawFramesEnabled { get; private set; }
        public bool WaitForFramesEnabled { get; private set; }
        public bool OpenRawFile() { return OpenRawFile(RawFileName); }
        public bool OpenRawFile(string name) { RawFileName = name; return !string.IsNullOrEmpty(name); }
        public bool CloseRawFile() { return true; }
        public bool SetRetainCommandMode(bool retain) { m_retain_commands = retain; return true; }
        public bool IsRetainCommandModeEnabled() { return m_retain_commands; }
        public bool ForceStopReleasingCommands() { m_retain_commands = false; return true; }
        public bool SetDriverServerLogLevel(int level) { return true; }

        /// <summary>Version of the simulated driver server (1.0.0.0, not beta).</summary>
        public bool GetServerVersion(ref ushort major, ref ushort minor, ref ushort build, ref ushort privatePart, ref ushort isBeta)
        {
            major = 1; minor = 0; build = 0; privatePart = 0; isBeta = 0;
            return m_driver.IsConnected;
        }

        public void SetMasterTool(F1Enums.F1_MACHINE_TOOL_ENUM tool) { MasterTool = tool; }
        public void SetSlaveTool(F1Enums.F1_MACHINE_TOOL_ENUM tool) { SlaveTool = tool; }

        // Physical signals: the levels of the digital inputs of every discovered board, in board order.
        List<bool> ReadSignals()
        {
            return new WivF1Module[] { DiscoveredSystem }.Concat(WivFSC.AllModules(DiscoveredSystem)).SelectMany(m => m.ReadDigitalInputs()).ToList();
        }
        /// <summary>Takes a snapshot of the physical signals; edges compare it with the previous snapshot.</summary>
        public void RefreshSignalStatus()
        {
            m_signal_previous = m_signal_snapshot;
            m_signal_snapshot = ReadSignals();
        }
        public int GetNumberOfSignals() { return m_signal_snapshot.Count; }
        public bool IsPhysicalSignalActive(int i) { return m_signal_snapshot[i]; }
        public bool RisingEdgeDetectedInPhysicalSignal(int i) { return m_signal_snapshot[i] && i < m_signal_previous.Count && !m_signal_previous[i]; }
        public bool FallingEdgeDetectedInPhysicalSignal(int i) { return !m_signal_snapshot[i] && i < m_signal_previous.Count && m_signal_previous[i]; }
        public void AddStoreOffSignal(uint mac, uint input) { m_store_off_signals.Add(new KeyValuePair<uint, uint>(mac, input)); }
        public void RemoveStoreOffSignal(uint mac, uint input) { m_store_off_signals.Remove(new KeyValuePair<uint, uint>(mac, input)); }
        /// <summary>True while frames are discarded when the digital input (board MAC, local index) is active.</summary>
        public bool IsStoreOffSignal(uint mac, uint input) { return m_store_off_signals.Contains(new KeyValuePair<uint, uint>(mac, input)); }

        /// <summary>Queues a standard message, filling its sequence number (counted per source, from 0 again after a
        /// bus reset) and checksum.</summary>
        public void PushStandardMessage(F1.F1_STANDARD_MESSAGE_S msg)
        {
            uint sequence;
            if (msg.id == (uint)F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_SCBUS_RESET || !m_message_sequence.TryGetValue(msg.source, out sequence))
                sequence = 0;
            m_message_sequence[msg.source] = sequence + 1;
            msg.seq_index = (int)sequence;
            long sum = ((uint)msg.source | ((uint)msg.level << 8) | ((uint)msg.type << 16)) + (long)msg.msg_size + (uint)msg.seq_index + msg.id
                + (uint)msg.intParam0 + (uint)msg.intParam1 + (uint)msg.intParam2 + (uint)msg.intParam3
                + Bits(msg.floatParam0) + Bits(msg.floatParam1) + Bits(msg.floatParam2) + Bits(msg.floatParam3);
            msg.checkMsg = (uint)sum;
            lock (m_messages)
            {
                m_messages.Enqueue(msg);
                System.Threading.Monitor.Pulse(m_messages);
            }
        }
        static uint Bits(float f) { return BitConverter.ToUInt32(BitConverter.GetBytes(f), 0); }
        /// <summary>Takes the oldest queued message, waiting up to 10 ms for one.</summary>
        public bool PopStandardMessage(ref F1.F1_STANDARD_MESSAGE_S msg)
        {
            lock (m_messages)
            {
                if (m_messages.Count == 0) System.Threading.Monitor.Wait(m_messages, 10);
                if (m_messages.Count == 0) return false;
                msg = m_messages.Dequeue();
                return true;
            }
        }

        /// <summary>Writes F1Info.xml: the commands the driver offers.</summary>
        public bool GetCommandsDescription(string path)
        {
            F1Information.F1Information info = new F1Information.F1Information();
            foreach (F1.DRVF1_COMMAND_T c in Enum.GetValues(typeof(F1.DRVF1_COMMAND_T)))
            {
                F1Information.Command cmd = new F1Information.Command { Id = (int)c, Name = c.ToString(), IsValid = true };
                cmd.DataStructure.Type = c == F1.DRVF1_COMMAND_T.DRVF1_COMMAND_FTT2M_RX_PROBE_PREAMPLIFIER_SUPPLY_ON || c == F1.DRVF1_COMMAND_T.DRVF1_COMMAND_SET_SNS_ENABLE
                    ? F1Information.DataStructureType.CarteBool : F1Information.DataStructureType.CarteUint;
                info.Commands.Add(cmd);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(F1Information.F1Information));
            using (FileStream stream = new FileStream(path, FileMode.Create))
                serializer.Serialize(stream, info);
            return true;
        }

        /// <summary>
        /// Frame of the setting (or FPA128M focal law) acquiring into meta_channel: its synthesised A-scan in % of full
        /// screen with the time (us) of each sample, the highest echo inside each enabled gate, and the FSC encoders its machine frame's encoder mask enables.
        /// </summary>
        public mutKernel.mutReconstructerFrame GetFrame(mutKernel.mutMetaChannel metaChannel, uint frame, uint channel)
        {
            if (!m_driver.IsConnected || metaChannel == null || ElectronicConfiguration == null)
                return null;
            WutKernel.WMetaChannelUT wrapper = metaChannel.Wrapper;
            IEnumerable<WivSetting> settings = Enumerable.Range(0, (int)ElectronicConfiguration.GetNumSettings()).Select(i => ElectronicConfiguration.GetSettingIndex(i));
            settings = settings.Concat(settings.OfType<WivSettingFPA128M>().SelectMany(s => Enumerable.Range(0, s.GetFocalLawsSizeRX()).Select(i => (WivSetting)s.GetFocalLawIndexRX(i))));
            WivSetting setting = settings.FirstOrDefault(s => s.MetachannelRF == wrapper || s.MetachannelAT == wrapper || s.MetachannelRAW == wrapper);
            if (setting == null)
                return null;
            if (frame == uint.MaxValue)
                frame = m_frame_counter;
            if (m_acquiring)
                m_frame_counter++;
            int samples = (int)Math.Max(16, Math.Min(8192, setting.AcqASCAN.End > setting.AcqASCAN.Start ? setting.AcqASCAN.End - setting.AcqASCAN.Start : 1000));
            double[] times;
            double[] amplitudes = WivAScanSynthesizer.Synthesize(setting, samples, out times);
            // The sample of the highest amplitude between two sample positions (clamped to the trace).
            Func<uint, uint, int> peak = (first, last) =>
            {
                int from = (int)Math.Min(first, (uint)(samples - 1)), to = (int)Math.Min(Math.Max(last, first), (uint)(samples - 1));
                int best = from;
                for (int i = from; i <= to; i++) if (Math.Abs(amplitudes[i]) > Math.Abs(amplitudes[best])) best = i;
                return best;
            };
            // One peak list for the interface gate, then one per gate (empty when disabled).
            List<int[]> peaks = new List<int[]>();
            peaks.Add(setting.InterfaceGate.Enable ? new[] { peak(setting.InterfaceGate.Start, setting.InterfaceGate.End) } : new int[0]);
            List<mutKernel.mutEcho> echoes = new List<mutKernel.mutEcho>();
            for (uint g = 0; g < setting.GetMaxNumGates(); g++)
            {
                WivGate gate = setting.GetGate(g);
                peaks.Add(gate.Enable ? new[] { peak(gate.Start, gate.End) } : new int[0]);
                if (!gate.Enable) continue;
                int best = peaks[peaks.Count - 1][0];
                echoes.Add(new mutKernel.mutEcho { Amplitude = Math.Abs(amplitudes[best]), Time = times[best], Sample = best });
            }
            mutKernel.mutReconstructerFrame data = new mutKernel.mutReconstructerFrame();
            data.Frame = frame;
            data.Amplitudes.Add(amplitudes);
            data.SoundPaths.Add(times);
            data.Ranges.Add(new double[] { -100.0, 100.0 });
            data.ValidValues.Add((uint)samples);
            foreach (int[] p in peaks)
            {
                data.Amplitudes.Add(p.Select(i => amplitudes[i]).ToArray());
                data.SoundPaths.Add(p.Select(i => times[i]).ToArray());
                data.Ranges.Add(new double[] { -100.0, 100.0 });
                data.ValidValues.Add((uint)p.Length);
            }
            data.Echoes.Add(echoes.ToArray());
            data.Encoders = Enumerable.Range(0, (int)ElectronicConfiguration.GetNumEncoders()).Where(i => (ElectronicConfiguration.MachineFrame.EncoderMask & (1u << i)) != 0).Select(i => ElectronicConfiguration.GetEncoder(i).Value).ToArray();
            return data;
        }

        public void Dispose()
        {
            Disconnect();
            if (mutKernel.mutReconstructerManager.DefaultFrameSource == (mutKernel.mutFrameSource)GetFrame)
                mutKernel.mutReconstructerManager.DefaultFrameSource = null;
        }
    }
}
