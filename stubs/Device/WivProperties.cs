// Stand-in for the F1 hardware and its driver: the registers each wrapper resource holds (stored as set, read back as stored).
using System;

namespace WivF1
{
    public partial class WivACQAscan
    {
        public bool CompressionOn { get; set; }
        public bool Enable { get; set; }
        public uint End { get; set; }
        public bool Mode8BitsOn { get; set; }
        public uint Preescaler { get; set; }
        public uint Start { get; set; }
    }

    public partial class WivAnalogInputF1
    {
        public short Value { get; set; }
    }

    public partial class WivDAC
    {
        public bool Enable { get; set; }
        public uint PointsNumber { get; set; }
    }

    public partial class WivDigitalInputF1
    {
        public WF1_DIGITAL_INPUT_ACTIVE_LEVEL ActiveLevel { get; set; }
        public bool Enable { get; set; }
        public uint Filter { get; set; }
        public uint Id { get; set; }
        public bool LocalModeOn { get; set; }
        public uint LogicalSignalId { get; set; }
        public int LowerThreshold { get; set; }
        public uint MinimumSignallingPeriod { get; set; }
        public WF1_DIGITAL_INPUT_SIGNALLING_MODE SignallingMode { get; set; }
        public int UpperThreshold { get; set; }
        public uint Value { get; set; }
    }

    public partial class WivDigitalOutputF1
    {
        public WF1_DIGITAL_OUTPUT_ACTIVE_LEVEL ActiveLevel { get; set; }
        public uint LogicalSignalId { get; set; }
        public WF1_DIGITAL_OUTPUT_LOGICAL_SIGNAL_MODE LogicalSignalMode { get; set; }
        public uint MinimumTogglePeriod { get; set; }
        public uint PulseDelay { get; set; }
        public uint PulseDelayEncoderIndex { get; set; }
        public uint PulseDelayEncoderVariation { get; set; }
        public WF1_DIGITAL_OUTPUT_PULSE_DELAY_MODE PulseDelayMode { get; set; }
        public WF1_DIGITAL_OUTPUT_PULSE_RESET_MODE PulseResetMode { get; set; }
        public uint PulseResetSourceIndex { get; set; }
        public WF1_DIGITAL_OUTPUT_PULSE_RESET_SOURCE_MODE PulseResetSourceMode { get; set; }
        public uint PulseWidth { get; set; }
        public WF1_DIGITAL_OUTPUT_SOURCE Source { get; set; }
        public uint Value { get; set; }
    }

    public partial class WivEncoderF1
    {
        public bool ABSwap { get; set; }
        public int BackwardPreset { get; set; }
        public int CAssignment { get; set; }
        public bool CInvert { get; set; }
        public int CircularModeMaxValue { get; set; }
        public bool CircularModeOn { get; set; }
        public bool Enable { get; set; }
        public int Filter { get; set; }
        public int ForwardPreset { get; set; }
        public bool PhotoReadOutOn { get; set; }
        public WF1_ENCODER_PRESET_ON_C PresetOnCMode { get; set; }
        public uint TriggerGrid { get; set; }
        public WF1_ENCODER_TRIGGER_MODE TriggerMode { get; set; }
        public WF1_ENCODER_MODE Type { get; set; }
        public int Value { get; set; }
        public int ValueOnC { get; set; }
    }

    public partial class WivEncoderSimulation
    {
        public bool Enable { get; set; }
        public uint IndexLowerLimit { get; set; }
        public uint IndexStep { get; set; }
        public uint IndexUpperLimit { get; set; }
        public WF1_ENCODER_SIMULATION_MODE Mode { get; set; }
        public bool RepeatOn { get; set; }
        public uint ScanLowerLimit { get; set; }
        public uint ScanPeriod { get; set; }
        public uint ScanUpperLimit { get; set; }
    }

    public partial class WivF1Channel
    {
        public bool Compressed { get; set; }
        public uint DecimationPreescaler { get; set; }
        public uint FrameComponentID { get; set; }
        public int FrameRXSize { get; set; }
        public int FrameSize { get; set; }
        public uint FramesACQ { get; set; }
        public double FramesACQFlow { get; set; }
        public double FramesACQSpeed { get; set; }
        public double FramesRXACQFlow { get; set; }
        public uint ID { get; set; }
        public uint LastAcqFrame { get; set; }
        public uint LastLostFrame { get; set; }
        public uint LostAcqFrames { get; set; }
        public uint Preescaler { get; set; }
        public bool Unsigned { get; set; }
        public bool _8BitsMode { get; set; }
    }

    public partial class WivF1Module
    {
        public uint FSCId { get; set; }
        public uint Id { get; set; }
        public WF1_MODULE_TYPE ModuleType { get; set; }
        public double TemperatureRx { get; set; }
        public double TemperatureTx { get; set; }
    }

    public partial class WivF1PhysicalChannel
    {
        public bool InterfaceGateACKDetected { get; set; }
        public bool InterfaceGateDetected { get; set; }
    }

    public partial class WivFPA128M
    {
        public bool GlobalTXEnable { get; set; }
        public bool HighVoltageOff { get; set; }
        public uint PulserVoltage { get; set; }
    }

    public partial class WivFPA128MFocalLaw
    {
        public uint ApertureMask { get; set; }
        public uint CorrectionGain { get; set; }
        public ushort[] FocalLawDelays { get; set; }
        public uint Id { get; set; }
        public bool MustProgramRx { get; set; }
        public uint PostTrigger { get; set; }
        public ushort[] RXApodizationFactors { get; set; }
    }

    public partial class WivFPA128MPhysicalChannel
    {
        public int CalibrationDigitalGain { get; set; }
        public int CalibrationRXDelay { get; set; }
        public int CalibrationTXDelay { get; set; }
        public bool Disable { get; set; }
    }

    public partial class WivFPR8
    {
        public bool NearFieldMatchinOn { get; set; }
        public uint PulserVoltage { get; set; }
    }

    public partial class WivFPR8A
    {
        public bool NearFieldMatchinOn { get; set; }
        public uint PulserVoltage { get; set; }
    }

    public partial class WivFPRHF1
    {
        public WF1_FPRHF1_PULSE_ENERGY PulserEnergy { get; set; }
    }

    public partial class WivFSC
    {
        public bool AutoAdjustTimeSlotsFreeTime { get; set; }
        public short MaxTimeSlots { get; set; }
    }

    public partial class WivFSCSyncIn
    {
        public uint Filter { get; set; }
        public WF1_SYNC_IN_MODE Mode { get; set; }
    }

    public partial class WivFSCSyncOut
    {
        public WF1_SYNC_OUT_ACTIVE_LEVEL ActiveLevel { get; set; }
        public WF1_SYNC_OUT_MODE Mode { get; set; }
        public uint PulseLength { get; set; }
    }

    public partial class WivFSCTrigger
    {
        public uint Counter { get; set; }
        public bool Enable { get; set; }
        public bool HWEnable { get; set; }
        public WF1_SOURCE_TRIGGER_MODE HWEnableMode { get; set; }
        public WF1_SOURCE_TRIGGER HWEnableSource { get; set; }
        public uint LastCauseFlags { get; set; }
        public WF1_TRIGGER_MODE Mode { get; set; }
        public uint Period1 { get; set; }
        public uint Period2 { get; set; }
        public uint SourceFlags { get; set; }
    }

    public partial class WivFTT2
    {
        public uint PulserBurstCycles { get; set; }
        public bool PulserBurstEnable { get; set; }
        public WF1_PULSE_MODE PulserMode { get; set; }
        public uint PulserVoltageCpp { get; set; }
    }

    public partial class WivFocusingFPA128M
    {
        public bool DynamicFocusing { get; set; }
        public uint DynamicFocusingPoints { get; set; }
        public uint[] DynamicFocusingTOF { get; set; }
    }

    public partial class WivGate
    {
        public bool Enable { get; set; }
        public uint End { get; set; }
        public uint MSE { get; set; }
        public uint NumberOfEchoes { get; set; }
        public WF1_FPR8_GATE_POLARITY_MODE Polarity { get; set; }
        public uint Start { get; set; }
        public WF1_FPR8_TOF_MODE TOFMode { get; set; }
        public uint Threshold { get; set; }
    }

    public partial class WivGateAlarm
    {
        public uint AndMask { get; set; }
        public uint AndMaskMode { get; set; }
        public bool Enable { get; set; }
        public uint LogicalSignal { get; set; }
        public bool ModeLocalOn { get; set; }
        public uint OrMask { get; set; }
        public uint OrMaskMode { get; set; }
        public uint PersistenceFilter { get; set; }
        public bool SettingFilterOn { get; set; }
        public uint SettingId { get; set; }
    }

    public partial class WivIIRFilterFPR8
    {
        public int[] Coeficients { get; set; }
        public bool Enable { get; set; }
    }

    public partial class WivIIRFilterFTT2
    {
        public int[] Coeficients { get; set; }
        public WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR ConditioningFactor { get; set; }
        public bool Enable { get; set; }
    }

    public partial class WivAlarmError
    {
        public bool Enable { get; set; }
        public uint Timeout { get; set; }
    }

    public partial class WivIIRFilters
    {
        public float[] Amplitude { get; set; }
        public int[] Coefficients { get; set; }
        public float LowerFrequency { get; set; }
        public int Order { get; set; }
        public float[] Phase { get; set; }
        public int Points { get; set; }
        public WRESPONSE_TYPES Response { get; set; }
        public float Ripple { get; set; }
        public float SamplingFrequency { get; set; }
        public WFILTER_TYPES Type { get; set; }
        public float UpperFrequency { get; set; }
    }

    public partial class WivInfoModuleF1
    {
        public uint ExpansionPorts { get; set; }
        public uint FirmwareVersion { get; set; }
        public uint MAC { get; set; }
        public WF1_MODULE_TYPE Type { get; set; }
    }

    public partial class WivInterfaceGate
    {
        public bool Enable { get; set; }
        public uint End { get; set; }
        public WF1_FPR8_GATE_POLARITY_MODE Polarity { get; set; }
        public uint Start { get; set; }
        public uint Threshold { get; set; }
    }

    public partial class WivIterativeFilterFPR8
    {
        public bool Enable { get; set; }
        public WF1_FPR8_ITERATIVE_FILTER_MODE Mode { get; set; }
        public uint Order { get; set; }
    }

    public partial class WivLed
    {
        public bool EnableUserMode { get; set; }
        public bool State { get; set; }
    }

    public partial class WivMachineFrameFMI12
    {
        public uint AnalogInputMask { get; set; }
        public uint EncoderMask { get; set; }
        public uint TriggerFlags { get; set; }
    }

    public partial class WivMuteFPR8
    {
        public bool Enable { get; set; }
        public uint Length { get; set; }
    }

    public partial class WivPulserBoard
    {
        public bool GlobalTXEnable { get; set; }
        public bool HighVoltageOff { get; set; }
    }

    public partial class WivRawAscan
    {
        public bool Enable { get; set; }
        public uint End { get; set; }
        public uint LengthAfterCompression { get; set; }
        public uint Start { get; set; }
    }

    public partial class WivScanFPA128M
    {
        public bool EnableRX { get; set; }
        public bool EnableTX { get; set; }
        public uint FirstRXChannel { get; set; }
        public uint FirstRXFocalLaw { get; set; }
        public int FirstRXFocalLawId { get; set; }
        public uint FirstTXChannel { get; set; }
        public uint FirstTXFocalLaw { get; set; }
        public int FirstTXFocalLawId { get; set; }
        public uint PRF { get; set; }
        public int RXChannelStep { get; set; }
        public WF1_FPA128M_SCAN_TYPE Scan { get; set; }
        public uint Shots { get; set; }
        public int TXChannelStep { get; set; }
    }

    public partial class WivSetting
    {
        public bool Enable { get; set; }
        public uint Id { get; set; }
        public uint ModuleId { get; set; }
        public WF1_MODULE_TYPE ModuleType { get; set; }
        public uint TimeSlotId { get; set; }
    }

    public partial class WivTimeSlotF1
    {
        public uint Duration { get; set; }
        public bool EnableSyncOut { get; set; }
        public uint FreeTimePercentage { get; set; }
        public uint ID { get; set; }
        public int Repetitions { get; set; }
    }

    public partial class WivTimer
    {
        public bool HWResetEnable { get; set; }
        public uint Period { get; set; }
        public WF1_SOURCE_TRIGGER_MODE ResetMode { get; set; }
        public WF1_SOURCE_TRIGGER ResetSource { get; set; }
        public uint Value { get; set; }
    }

    public partial class WivUTFrame
    {
        public bool EnableRAW { get; set; }
        public bool EnableUT { get; set; }
        public uint UserData { get; set; }
    }

    public partial class WivMachineFrameFSC
    {
        public uint EncoderMask { get; set; }
        public uint TriggerFlags { get; set; }
    }
}
