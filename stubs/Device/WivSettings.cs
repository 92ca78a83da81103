// Stand-in for the F1 hardware and its driver: settings (one acquisition of one board input) with their A-scan,
// RAW, DAC, gates, interface gate, UT frame, filters and mute; FPA128M focal laws, scan and focusing.
// Program* calls answer success; timings are computed from the stored values.
using System;
using System.Collections.Generic;
using System.Linq;
using mutKernel;
using WutKernel;

namespace WivF1
{
    public partial class WivACQAscan { }
    public partial class WivRawAscan { }
    public partial class WivUTFrame
    {
        public uint AcqAscanTriggerFlags { get; set; }
        public uint ATTriggerFlags { get; set; }
        public uint RawAscanTriggerFlags { get; set; }
    }
    public partial class WivGate { public WivGate() { NumberOfEchoes = 1; } }
    public partial class WivInterfaceGate { }
    public partial class WivMuteFPR8 { }
    public partial class WivIterativeFilterFPR8 { }
    public partial class WivIIRFilterFPR8 { public WivIIRFilterFPR8() { Coeficients = new int[0]; } }
    public partial class WivIIRFilterFTT2 { public WivIIRFilterFTT2() { Coeficients = new int[0]; } }

    /// <summary>DAC (time-corrected gain) curve: points ordered by time.</summary>
    public partial class WivDAC
    {
        protected List<WDACFPR8_POINT> m_points = new List<WDACFPR8_POINT>();

        public WDACFPR8_POINT GetPoint(long index) { return index >= 0 && index < m_points.Count ? m_points[(int)index] : null; }
        public bool AddPoint(WDACFPR8_POINT point) { m_points.Add(point); m_points.Sort((a, b) => a.Time.CompareTo(b.Time)); PointsNumber = (uint)m_points.Count; return true; }
        public bool AddPoint(WDACFPR8_POINT point, WivSetting setting) { return AddPoint(point); }
        public bool SetPoint(long index, WDACFPR8_POINT point) { m_points[(int)index] = point; return true; }
        public bool SetPoint(long index, WDACFPR8_POINT point, WivSetting setting) { return SetPoint(index, point); }
        public bool RemovePoint(long index) { m_points.RemoveAt((int)index); PointsNumber = (uint)m_points.Count; return true; }
        public void ClearPoints() { m_points.Clear(); PointsNumber = 0; }
    }

    /// <summary>Base of the settings: what every board's setting holds.</summary>
    public partial class WivSetting
    {
        /// <summary>Base sampling clock of the boards in MHz.</summary>
        public const double BASE_SAMPLING_MHZ = 125.0;
        /// <summary>Recovery time (ticks) a setting needs after its acquisition window.</summary>
        public const uint RECOVERY_TICKS = 200;

        protected WivF1Driver m_driver;
        protected List<WivGate> m_gates = new List<WivGate>();

        public WivSetting(WivF1Driver driver)
        {
            m_driver = driver;
            Enable = true;
            AcqASCAN = new WivACQAscan { Start = 0, End = 1000, Preescaler = 1 };
            RawASCAN = new WivRawAscan { Start = 0, End = 1000, LengthAfterCompression = 1000 };
            UTFrame = new WivUTFrame();
            InterfaceGate = new WivInterfaceGate();
            DAC = new WivDAC();
            for (int i = 0; i < 4; i++) m_gates.Add(new WivGate());
        }

        public WivSetting(WivSetting right) : this(right.m_driver)
        {
            Id = right.Id; ModuleId = right.ModuleId; TimeSlotId = right.TimeSlotId; Enable = right.Enable; ModuleType = right.ModuleType;
            F1Module = right.F1Module; TimeSlot = right.TimeSlot; PhysicalChannel = right.PhysicalChannel;
            AcqASCAN = right.AcqASCAN; RawASCAN = right.RawASCAN; UTFrame = right.UTFrame; InterfaceGate = right.InterfaceGate; DAC = right.DAC;
            m_gates = new List<WivGate>(right.m_gates);
            MetachannelRF = right.MetachannelRF; MetachannelAT = right.MetachannelAT; MetachannelRAW = right.MetachannelRAW;
            ChannelRF = right.ChannelRF; ChannelAT = right.ChannelAT; ChannelRAW = right.ChannelRAW;
        }

        public WivF1Driver Driver { get { return m_driver; } }
        public WivF1Module F1Module { get; set; }
        public WivTimeSlotF1 TimeSlot { get; set; }
        public WivF1PhysicalChannel PhysicalChannel { get; set; }
        public WivACQAscan AcqASCAN { get; set; }
        public WivRawAscan RawASCAN { get; set; }
        public WivUTFrame UTFrame { get; set; }
        public WivInterfaceGate InterfaceGate { get; set; }
        public WivDAC DAC { get; set; }
        public WMetaChannelUT MetachannelRF { get; set; }
        public WMetaChannelUT MetachannelAT { get; set; }
        public WMetaChannelUT MetachannelRAW { get; set; }
        public WChannelUT ChannelRF { get; set; }
        public WChannelUT ChannelAT { get; set; }
        public WChannelUT ChannelRAW { get; set; }

        /// <summary>Ticks of the base clock per sample.</summary>
        protected virtual uint TicksPerSample { get { return 1; } }
        protected virtual uint Delay { get { return 0; } }

        public uint GetMaxNumGates() { return (uint)m_gates.Count; }
        public WivGate GetGate(long k) { return m_gates[(int)k]; }

        /// <summary>Start and end of the A-scan in base-clock ticks from the pulse.</summary>
        public void GetStartEndTime(ref uint start, ref uint end)
        {
            start = (Delay + AcqASCAN.Start) * TicksPerSample;
            end = (Delay + Math.Max(AcqASCAN.End, RawASCAN.End)) * TicksPerSample;
        }

        /// <summary>Ticks the setting occupies in its time slot: the acquisition plus its recovery.</summary>
        public uint GetMaximumDuration()
        {
            uint start = 0, end = 0;
            GetStartEndTime(ref start, ref end);
            return end + RECOVERY_TICKS;
        }

        /// <summary>Acquisition window in microseconds from the pulse.</summary>
        public bool GetAcquisitionWindow(ref double start, ref double end, TechniqueType clock, TechniqueType referenceClock, int focalLawIndex)
        {
            uint s = 0, e = 0;
            GetStartEndTime(ref s, ref e);
            start = s / BASE_SAMPLING_MHZ;
            end = e / BASE_SAMPLING_MHZ;
            return end >= start;
        }

        public bool ProgramACQASCAN() { return true; }
        public bool ProgramRAWASCAN() { return true; }
        public bool ProgramUTFrame() { return true; }
        public bool ProgramInterfaceGate() { return true; }
        public bool ProgramGate(long k) { return k >= 0 && k < m_gates.Count; }
        public bool ProgramDAC() { return true; }
        public bool ProgramIIRFilter() { return true; }
        public bool ProgramIterativeFilter() { return true; }
        public bool ProgramMute() { return true; }
    }

    /// <summary>Settings of the 8-channel pulser/receiver boards: the registers of one input.</summary>
    public class WivSettingPR<TMode> : WivSetting
    {
        public WivSettingPR(WivF1Driver driver) : base(driver) { FrequencyPreescaler = 1; }
        public WivSettingPR(WivSettingPR<TMode> right) : base(right)
        {
            Gain = right.Gain; DigitalGain = right.DigitalGain; FrequencyPreescaler = right.FrequencyPreescaler; PostTrigger = right.PostTrigger;
            PulseWidth = right.PulseWidth; RX = right.RX; TX = right.TX; TXOn = right.TXOn; SignalMode = right.SignalMode;
            SignalInversion = right.SignalInversion; PostRectifiedSmoothing = right.PostRectifiedSmoothing; ExtendedRange = right.ExtendedRange;
            LogSmoothingOn = right.LogSmoothingOn; IterativeFilter = right.IterativeFilter; Mute = right.Mute;
        }

        public uint Gain { get; set; }
        public uint DigitalGain { get; set; }
        public uint FrequencyPreescaler { get; set; }
        public uint PostTrigger { get; set; }
        public uint PulseWidth { get; set; }
        public uint RX { get; set; }
        public uint TX { get; set; }
        public bool TXOn { get; set; }
        public TMode SignalMode { get; set; }
        public bool SignalInversion { get; set; }
        public uint PostRectifiedSmoothing { get; set; }
        public bool ExtendedRange { get; set; }
        public bool LogSmoothingOn { get; set; }
        public WivIterativeFilterFPR8 IterativeFilter { get; set; } = new WivIterativeFilterFPR8();
        public WivMuteFPR8 Mute { get; set; } = new WivMuteFPR8();

        protected override uint TicksPerSample { get { return Math.Max(1u, FrequencyPreescaler); } }
        protected override uint Delay { get { return PostTrigger; } }

        public bool ProgramGain(uint v) { Gain = v; return true; }
        public bool ProgramDigitalGain(uint v) { DigitalGain = v; return true; }
        public bool ProgramFrequencyPreescaler(uint v) { FrequencyPreescaler = v; return true; }
        public bool ProgramPostTrigger(uint v) { PostTrigger = v; return true; }
        public bool ProgramPulseWidth(uint v) { PulseWidth = v; return true; }
        public bool ProgramRX(uint v) { RX = v; return true; }
        public bool ProgramTX(uint v) { TX = v; return true; }
        public bool ProgramTXOn(bool v) { TXOn = v; return true; }
        public bool ProgramSignalMode(TMode v) { SignalMode = v; return true; }
        public bool ProgramSignalInversion(bool v) { SignalInversion = v; return true; }
        public bool ProgramPostRectifiedSmoothing(uint v) { PostRectifiedSmoothing = v; return true; }
        public bool ProgramExtendedRange(bool v) { ExtendedRange = v; return true; }
        public bool ProgramLogSmoothing(bool v) { LogSmoothingOn = v; return true; }
    }

    public class WivSettingFPR8 : WivSettingPR<WF1_FPR8_SIGNAL_MODE>
    {
        public WivSettingFPR8(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPR8; }
        public WivSettingFPR8(WivSettingFPR8 right) : base(right) { IIRFilter = right.IIRFilter; }
        public WivIIRFilterFPR8 IIRFilter { get; set; } = new WivIIRFilterFPR8();
    }

    public class WivSettingFPR8A : WivSettingPR<WF1_FPR8A_SIGNAL_MODE>
    {
        public WivSettingFPR8A(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPR8A; }
        public WivSettingFPR8A(WivSettingFPR8A right) : base(right) { IIRFilter = right.IIRFilter; }
        public WivIIRFilterFPR8 IIRFilter { get; set; } = new WivIIRFilterFPR8();
    }

    public class WivSettingFPRHF1 : WivSettingPR<WF1_FPRHF1_SIGNAL_MODE>
    {
        public WivSettingFPRHF1(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPRHF1; }
        public WivSettingFPRHF1(WivSettingFPRHF1 right) : base(right) { }
    }

    public class WivSettingFTT2 : WivSettingPR<WF1_FTT2_SIGNAL_MODE>
    {
        public WivSettingFTT2(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FTT2; }
        public WivSettingFTT2(WivSettingFTT2 right) : base(right) { IIRFilter = right.IIRFilter; }
        public WivIIRFilterFTT2 IIRFilter { get; set; } = new WivIIRFilterFTT2();
    }

    public partial class WivFocusingFPA128M
    {
        public WivFocusingFPA128M() { DynamicFocusingTOF = new uint[15]; }
        public WivFocusingFPA128M(WivF1Driver driver) : this() { }
    }

    public partial class WivScanFPA128M { }

    /// <summary>One focal law of the FPA128M: its delays, apodisation, gates and A-scan.</summary>
    public partial class WivFPA128MFocalLaw : WivSetting
    {
        public WivFPA128MFocalLaw(WivF1Driver driver) : base(driver)
        {
            FocalLawDelays = new ushort[128]; RXApodizationFactors = new ushort[128];
            ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPA128M;
        }
        public WivFPA128MFocalLaw(WivFPA128MFocalLaw right) : base(right)
        {
            FocalLawDelays = (ushort[])right.FocalLawDelays.Clone(); RXApodizationFactors = (ushort[])right.RXApodizationFactors.Clone();
            ApertureMask = right.ApertureMask; CorrectionGain = right.CorrectionGain; PostTrigger = right.PostTrigger; MustProgramRx = right.MustProgramRx;
        }
        protected override uint Delay { get { return PostTrigger; } }
        public bool ProgramPostTrigger(uint v) { PostTrigger = v; return true; }
        public bool ProgramCorrectionGain(uint v) { CorrectionGain = v; return true; }
        public bool ReverseFocalisation() { Array.Reverse(FocalLawDelays); Array.Reverse(RXApodizationFactors); return true; }
    }

    public class WivSettingFPA128M : WivSettingPR<WF1_FPA128M_SIGNAL_MODE>
    {
        protected List<WivFPA128MFocalLaw> m_rx = new List<WivFPA128MFocalLaw>();
        protected List<WivFPA128MFocalLaw> m_tx = new List<WivFPA128MFocalLaw>();

        public WivSettingFPA128M(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPA128M; }
        public WivSettingFPA128M(WivSettingFPA128M right) : base(right)
        {
            IIRFilter = right.IIRFilter; Scan = right.Scan; Focusing = right.Focusing;
            m_rx.AddRange(right.m_rx); m_tx.AddRange(right.m_tx);
        }
        public WivIIRFilterFPR8 IIRFilter { get; set; } = new WivIIRFilterFPR8();
        public WivScanFPA128M Scan { get; set; } = new WivScanFPA128M();
        public WivFocusingFPA128M Focusing { get; set; } = new WivFocusingFPA128M();

        public bool IsEmissionSetting() { return m_tx.Count > 0; }
        public bool IsReceptionSetting() { return m_rx.Count > 0; }
        public int GetFocalLawsSizeRX() { return m_rx.Count; }
        public int GetFocalLawsSizeTX() { return m_tx.Count; }
        public WivFPA128MFocalLaw GetFocalLawIndexRX(long i) { return m_rx[(int)i]; }
        public WivFPA128MFocalLaw GetFocalLawIndexTX(long i) { return m_tx[(int)i]; }
        public bool AddFocalLawRX(WivFPA128MFocalLaw f) { m_rx.Add(f); return true; }
        public bool AddFocalLawTX(WivFPA128MFocalLaw f) { m_tx.Add(f); return true; }
        public bool RemoveFocalLawRX(WivFPA128MFocalLaw f) { return m_rx.Remove(f); }
        public bool RemoveFocalLawTX(WivFPA128MFocalLaw f) { return m_tx.Remove(f); }
        public bool RemoveFocalLawRX(int index) { m_rx.RemoveAt(index); return true; }
        public bool RemoveFocalLawTX(int index) { m_tx.RemoveAt(index); return true; }
        public void ClearRxFocalLaws() { m_rx.Clear(); }
        public void ClearTxFocalLaws() { m_tx.Clear(); }
        public bool ProgramScan() { return true; }
        public bool ProgramFocusing() { return true; }
    }
}
