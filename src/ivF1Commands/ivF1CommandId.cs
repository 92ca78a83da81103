// The plug-in's own command contract (ivF1Commands).
namespace ivF1Commands.Entities
{
    /// <summary>
    /// The F1 commands. Each command carries the name of the processor method that runs it and
    /// the kind of routing it takes. The value is the id sent in the text command.
    /// </summary>
    public enum ivF1CommandId
    {
        /// <summary>
        /// Ids start at 1, so the default value 0 of this enum names no command. Each value is the
        /// number carried by the text command, so renumbering a member changes what clients send.
        /// GeneralCommand entries such as ids 1–25 are not routed by their first argument.
        /// </summary>
        [ivF1CommandDescription("AddChannel", ivF1CommandType.GeneralCommand)]
        AddChannel = 1,
        /// <summary>
        /// Each attribute string here equals its member name. The processor method is found by the
        /// string, so renaming the member alone leaves the lookup as it was. Editing the string
        /// needs a processor method of exactly the new name.
        /// </summary>
        [ivF1CommandDescription("RemoveChannel", ivF1CommandType.GeneralCommand)]
        RemoveChannel = 2,
        /// <summary>
        /// Like the rest of ids 1–25, these are GeneralCommand, so none of their arguments picks a
        /// module.
        /// </summary>
        [ivF1CommandDescription("ProgramChannels", ivF1CommandType.GeneralCommand)]
        ProgramChannels = 3,
        [ivF1CommandDescription("DiscardChannelChanges", ivF1CommandType.GeneralCommand)]
        DiscardChannelChanges = 4,
        [ivF1CommandDescription("GetNumChannels", ivF1CommandType.GeneralCommand)]
        GetNumChannels = 5,
        [ivF1CommandDescription("SetActiveChannelShot", ivF1CommandType.GeneralCommand)]
        SetActiveChannelShot = 6,
        [ivF1CommandDescription("GetActiveChannel", ivF1CommandType.GeneralCommand)]
        GetActiveChannel = 7,
        /// <summary>
        /// The physical channel commands 8–11 mention channels but are GeneralCommand. Routing
        /// follows the Type in the attribute, not the member name.
        /// </summary>
        [ivF1CommandDescription("SetTxPhysicalChannel", ivF1CommandType.GeneralCommand)]
        SetTxPhysicalChannel = 8,
        [ivF1CommandDescription("GetTxPhysicalChannel", ivF1CommandType.GeneralCommand)]
        GetTxPhysicalChannel = 9,
        [ivF1CommandDescription("SetRxPhysicalChannel", ivF1CommandType.GeneralCommand)]
        SetRxPhysicalChannel = 10,
        [ivF1CommandDescription("GetRxPhysicalChannel", ivF1CommandType.GeneralCommand)]
        GetRxPhysicalChannel = 11,
        [ivF1CommandDescription("SetChannelScan", ivF1CommandType.GeneralCommand)]
        SetChannelScan = 12,
        [ivF1CommandDescription("GetChannelScan", ivF1CommandType.GeneralCommand)]
        GetChannelScan = 13,
        /// <summary>
        /// The Get comes before its Set partner here. Source order has no effect; only the values
        /// are sent.
        /// </summary>
        [ivF1CommandDescription("GetAutoAdjustChannelsDuration", ivF1CommandType.GeneralCommand)]
        GetAutoAdjustChannelsDuration = 14,
        [ivF1CommandDescription("SetAutoAdjustChannelsDuration", ivF1CommandType.GeneralCommand)]
        SetAutoAdjustChannelsDuration = 15,
        /// <summary>
        /// The PRF, trigger source and channel mode ids 16–23 are GeneralCommand, with the Set ids
        /// 16–19 grouped before the Get ids 20–23.
        /// </summary>
        [ivF1CommandDescription("SetCalPRF", ivF1CommandType.GeneralCommand)]
        SetCalPRF = 16,
        [ivF1CommandDescription("SetAcqPRF", ivF1CommandType.GeneralCommand)]
        SetAcqPRF = 17,
        [ivF1CommandDescription("SetAcqTriggerSource", ivF1CommandType.GeneralCommand)]
        SetAcqTriggerSource = 18,
        [ivF1CommandDescription("SetChannelsMode", ivF1CommandType.GeneralCommand)]
        SetChannelsMode = 19,
        [ivF1CommandDescription("GetCalPRF", ivF1CommandType.GeneralCommand)]
        GetCalPRF = 20,
        [ivF1CommandDescription("GetAcqPRF", ivF1CommandType.GeneralCommand)]
        GetAcqPRF = 21,
        [ivF1CommandDescription("GetAcqTriggerSource", ivF1CommandType.GeneralCommand)]
        GetAcqTriggerSource = 22,
        [ivF1CommandDescription("GetChannelsMode", ivF1CommandType.GeneralCommand)]
        GetChannelsMode = 23,
        /// <summary>
        /// GetNumShots and GetActiveShot close the first general block. From id 26 the routing
        /// moves to the channel's modules.
        /// </summary>
        [ivF1CommandDescription("GetNumShots", ivF1CommandType.GeneralCommand)]
        GetNumShots = 24,
        [ivF1CommandDescription("GetActiveShot", ivF1CommandType.GeneralCommand)]
        GetActiveShot = 25,
        /// <summary>
        /// First RXCommand: the receiver module of the physical channel given first handles it. Ids
        /// 26–111 are RXCommand except the two pulse width ids and GetInterfacePoint.
        /// </summary>
        [ivF1CommandDescription("SetAnalogGain", ivF1CommandType.RXCommand)]
        SetAnalogGain = 26,
        [ivF1CommandDescription("GetAnalogGain", ivF1CommandType.RXCommand)]
        GetAnalogGain = 27,
        [ivF1CommandDescription("SetDigitalGain", ivF1CommandType.RXCommand)]
        SetDigitalGain = 28,
        [ivF1CommandDescription("GetDigitalGain", ivF1CommandType.RXCommand)]
        GetDigitalGain = 29,
        [ivF1CommandDescription("SetAnalogGainCorrection", ivF1CommandType.RXCommand)]
        SetAnalogGainCorrection = 30,
        [ivF1CommandDescription("GetAnalogGainCorrection", ivF1CommandType.RXCommand)]
        GetAnalogGainCorrection = 31,
        /// <summary>
        /// SetPulseWidth and GetPulseWidth are the only TXCommand entries. The channel in their
        /// first argument picks its transmitter module instead of its receiver.
        /// </summary>
        [ivF1CommandDescription("SetPulseWidth", ivF1CommandType.TXCommand)]
        SetPulseWidth = 32,
        [ivF1CommandDescription("GetPulseWidth", ivF1CommandType.TXCommand)]
        GetPulseWidth = 33,
        [ivF1CommandDescription("SetMuteEnable", ivF1CommandType.RXCommand)]
        SetMuteEnable = 34,
        [ivF1CommandDescription("GetMuteEnable", ivF1CommandType.RXCommand)]
        GetMuteEnable = 35,
        [ivF1CommandDescription("SetMuteLength", ivF1CommandType.RXCommand)]
        SetMuteLength = 36,
        [ivF1CommandDescription("GetMuteLength", ivF1CommandType.RXCommand)]
        GetMuteLength = 37,
        [ivF1CommandDescription("SetExtendedRangeEnable", ivF1CommandType.RXCommand)]
        SetExtendedRangeEnable = 38,
        [ivF1CommandDescription("GetExtendedRangeEnable", ivF1CommandType.RXCommand)]
        GetExtendedRangeEnable = 39,
        [ivF1CommandDescription("SetWaveform", ivF1CommandType.RXCommand)]
        SetWaveform = 40,
        [ivF1CommandDescription("GetWaveform", ivF1CommandType.RXCommand)]
        GetWaveform = 41,
        [ivF1CommandDescription("SetPosttrigger", ivF1CommandType.RXCommand)]
        SetPosttrigger = 42,
        [ivF1CommandDescription("GetPosttrigger", ivF1CommandType.RXCommand)]
        GetPosttrigger = 43,
        [ivF1CommandDescription("SetDelay", ivF1CommandType.RXCommand)]
        SetDelay = 44,
        [ivF1CommandDescription("GetDelay", ivF1CommandType.RXCommand)]
        GetDelay = 45,
        [ivF1CommandDescription("SetField", ivF1CommandType.RXCommand)]
        SetField = 46,
        [ivF1CommandDescription("GetField", ivF1CommandType.RXCommand)]
        GetField = 47,
        /// <summary>
        /// GetBaseSamplingFrequency has no Set partner, yet it is still routed by the receiver of
        /// the channel given first.
        /// </summary>
        [ivF1CommandDescription("GetBaseSamplingFrequency", ivF1CommandType.RXCommand)]
        GetBaseSamplingFrequency = 48,
        /// <summary>
        /// The string keeps the member's own spelling, so a processor method must carry exactly
        /// this name for id 49 and its Get at 50 to resolve.
        /// </summary>
        [ivF1CommandDescription("SetFrecuencyPrescaler", ivF1CommandType.RXCommand)]
        SetFrecuencyPrescaler = 49,
        [ivF1CommandDescription("GetFrecuencyPrescaler", ivF1CommandType.RXCommand)]
        GetFrecuencyPrescaler = 50,
        /// <summary>
        /// GetInterfacePoint is GeneralCommand inside the RXCommand interface gate block, so its
        /// first argument does not choose a module.
        /// </summary>
        [ivF1CommandDescription("GetInterfacePoint", ivF1CommandType.GeneralCommand)]
        GetInterfacePoint = 51,
        /// <summary>
        /// The interface gate settings 52–61 come in Set/Get pairs, with an even id for each Set
        /// and the next odd id for its Get.
        /// </summary>
        [ivF1CommandDescription("SetInterfaceGateEnabled", ivF1CommandType.RXCommand)]
        SetInterfaceGateEnabled = 52,
        [ivF1CommandDescription("GetInterfaceGateEnabled", ivF1CommandType.RXCommand)]
        GetInterfaceGateEnabled = 53,
        [ivF1CommandDescription("SetInterfaceGateDelay", ivF1CommandType.RXCommand)]
        SetInterfaceGateDelay = 54,
        [ivF1CommandDescription("GetInterfaceGateDelay", ivF1CommandType.RXCommand)]
        GetInterfaceGateDelay = 55,
        [ivF1CommandDescription("SetInterfaceGateWidth", ivF1CommandType.RXCommand)]
        SetInterfaceGateWidth = 56,
        [ivF1CommandDescription("GetInterfaceGateWidth", ivF1CommandType.RXCommand)]
        GetInterfaceGateWidth = 57,
        [ivF1CommandDescription("SetInterfaceGateThreshold", ivF1CommandType.RXCommand)]
        SetInterfaceGateThreshold = 58,
        [ivF1CommandDescription("GetInterfaceGateThreshold", ivF1CommandType.RXCommand)]
        GetInterfaceGateThreshold = 59,
        [ivF1CommandDescription("SetInterfaceGatePolarity", ivF1CommandType.RXCommand)]
        SetInterfaceGatePolarity = 60,
        [ivF1CommandDescription("GetInterfaceGatePolarity", ivF1CommandType.RXCommand)]
        GetInterfaceGatePolarity = 61,
        /// <summary>
        /// The 8-bit and compression ids 62–67 keep the same pattern of an even Set and an odd Get.
        /// </summary>
        [ivF1CommandDescription("SetEnable8BitsMode", ivF1CommandType.RXCommand)]
        SetEnable8BitsMode = 62,
        [ivF1CommandDescription("GetEnable8BitsMode", ivF1CommandType.RXCommand)]
        GetEnable8BitsMode = 63,
        [ivF1CommandDescription("SetEnableCompressionMode", ivF1CommandType.RXCommand)]
        SetEnableCompressionMode = 64,
        [ivF1CommandDescription("GetEnableCompressionMode", ivF1CommandType.RXCommand)]
        GetEnableCompressionMode = 65,
        [ivF1CommandDescription("SetCompressionFactor", ivF1CommandType.RXCommand)]
        SetCompressionFactor = 66,
        [ivF1CommandDescription("GetCompressionFactor", ivF1CommandType.RXCommand)]
        GetCompressionFactor = 67,
        /// <summary>
        /// The per-channel hardware gate settings 68–77 pair each Set with the Get that follows it.
        /// </summary>
        [ivF1CommandDescription("SetHWGateDelay", ivF1CommandType.RXCommand)]
        SetHWGateDelay = 68,
        [ivF1CommandDescription("GetHWGateDelay", ivF1CommandType.RXCommand)]
        GetHWGateDelay = 69,
        [ivF1CommandDescription("SetHWGateWidth", ivF1CommandType.RXCommand)]
        SetHWGateWidth = 70,
        [ivF1CommandDescription("GetHWGateWidth", ivF1CommandType.RXCommand)]
        GetHWGateWidth = 71,
        [ivF1CommandDescription("SetHWGateThreshold", ivF1CommandType.RXCommand)]
        SetHWGateThreshold = 72,
        [ivF1CommandDescription("GetHWGateThreshold", ivF1CommandType.RXCommand)]
        GetHWGateThreshold = 73,
        [ivF1CommandDescription("SetHWGateMse", ivF1CommandType.RXCommand)]
        SetHWGateMse = 74,
        [ivF1CommandDescription("GetHWGateMse", ivF1CommandType.RXCommand)]
        GetHWGateMse = 75,
        [ivF1CommandDescription("SetHWGateEchoes", ivF1CommandType.RXCommand)]
        SetHWGateEchoes = 76,
        [ivF1CommandDescription("GetHWGateEchoes", ivF1CommandType.RXCommand)]
        GetHWGateEchoes = 77,
        /// <summary>
        /// The Global variants 78–82 and 85 have no Get partner. They are still RXCommand, so even
        /// a global change is routed through the receiver of the channel in the first argument.
        /// </summary>
        [ivF1CommandDescription("SetGlobalHWGateDelay", ivF1CommandType.RXCommand)]
        SetGlobalHWGateDelay = 78,
        [ivF1CommandDescription("SetGlobalHWGateWidth", ivF1CommandType.RXCommand)]
        SetGlobalHWGateWidth = 79,
        [ivF1CommandDescription("SetGlobalHWGateThreshold", ivF1CommandType.RXCommand)]
        SetGlobalHWGateThreshold = 80,
        [ivF1CommandDescription("SetGlobalHWGateMse", ivF1CommandType.RXCommand)]
        SetGlobalHWGateMse = 81,
        [ivF1CommandDescription("SetGlobalHWGateEchoes", ivF1CommandType.RXCommand)]
        SetGlobalHWGateEchoes = 82,
        /// <summary>
        /// The per-channel enable is the 83/84 pair, and its Global form follows at 85.
        /// </summary>
        [ivF1CommandDescription("SetEnableHWGate", ivF1CommandType.RXCommand)]
        SetEnableHWGate = 83,
        [ivF1CommandDescription("GetEnableHWGate", ivF1CommandType.RXCommand)]
        GetEnableHWGate = 84,
        [ivF1CommandDescription("SetGlobalEnableHWGate", ivF1CommandType.RXCommand)]
        SetGlobalEnableHWGate = 85,
        /// <summary>
        /// The Set string spells "Iterattive" while its Get partner at 87 spells "Iterative". Each
        /// string matches its own member, so pairing Set and Get by name does not line up.
        /// </summary>
        [ivF1CommandDescription("SetEnableIterattiveFilters", ivF1CommandType.RXCommand)]
        SetEnableIterattiveFilters = 86,
        [ivF1CommandDescription("GetEnableIterativeFilters", ivF1CommandType.RXCommand)]
        GetEnableIterativeFilters = 87,
        [ivF1CommandDescription("SetIterativeFilterType", ivF1CommandType.RXCommand)]
        SetIterativeFilterType = 88,
        [ivF1CommandDescription("GetIterativeFilterType", ivF1CommandType.RXCommand)]
        GetIterativeFilterType = 89,
        /// <summary>
        /// The same spelling split as at 86: the Set uses "Iterattive" and the Get at 91 uses
        /// "Iterative".
        /// </summary>
        [ivF1CommandDescription("SetIterattiveFilterOrder", ivF1CommandType.RXCommand)]
        SetIterattiveFilterOrder = 90,
        [ivF1CommandDescription("GetIterativeFilterOrder", ivF1CommandType.RXCommand)]
        GetIterativeFilterOrder = 91,
        /// <summary>
        /// The IIR enable pair 92/93 is the only IIR id with a Get.
        /// </summary>
        [ivF1CommandDescription("SetEnableIIRFilters", ivF1CommandType.RXCommand)]
        SetEnableIIRFilters = 92,
        [ivF1CommandDescription("GetEnableIIRFilters", ivF1CommandType.RXCommand)]
        GetEnableIIRFilters = 93,
        /// <summary>
        /// SetHighPassFilter, SetLowPassFilter and SetBandPassFilter (94–96) have no Get ids.
        /// </summary>
        [ivF1CommandDescription("SetHighPassFilter", ivF1CommandType.RXCommand)]
        SetHighPassFilter = 94,
        [ivF1CommandDescription("SetLowPassFilter", ivF1CommandType.RXCommand)]
        SetLowPassFilter = 95,
        [ivF1CommandDescription("SetBandPassFilter", ivF1CommandType.RXCommand)]
        SetBandPassFilter = 96,
        /// <summary>
        /// The TCG ids 97–105 are all RXCommand, so enabling, mode and every point edit go to the
        /// receiver of the channel given first.
        /// </summary>
        [ivF1CommandDescription("SetEnableTCG", ivF1CommandType.RXCommand)]
        SetEnableTCG = 97,
        [ivF1CommandDescription("GetEnableTCG", ivF1CommandType.RXCommand)]
        GetEnableTCG = 98,
        [ivF1CommandDescription("SetTCGMode", ivF1CommandType.RXCommand)]
        SetTCGMode = 99,
        [ivF1CommandDescription("GetTCGMode", ivF1CommandType.RXCommand)]
        GetTCGMode = 100,
        [ivF1CommandDescription("AddTCGPoint", ivF1CommandType.RXCommand)]
        AddTCGPoint = 101,
        [ivF1CommandDescription("RemoveTCGPoint", ivF1CommandType.RXCommand)]
        RemoveTCGPoint = 102,
        [ivF1CommandDescription("SetTCGPointValue", ivF1CommandType.RXCommand)]
        SetTCGPointValue = 103,
        [ivF1CommandDescription("GetTCGPointValue", ivF1CommandType.RXCommand)]
        GetTCGPointValue = 104,
        [ivF1CommandDescription("GetNumberOfTCGPoints", ivF1CommandType.RXCommand)]
        GetNumberOfTCGPoints = 105,
        /// <summary>
        /// The raw A-scan ids 106–111 are the last RXCommand block before the SNS ids at 172.
        /// </summary>
        [ivF1CommandDescription("SetEnableRawASCAN", ivF1CommandType.RXCommand)]
        SetEnableRawASCAN = 106,
        [ivF1CommandDescription("GetEnableRawASCAN", ivF1CommandType.RXCommand)]
        GetEnableRawASCAN = 107,
        [ivF1CommandDescription("SetRawASCANDelay", ivF1CommandType.RXCommand)]
        SetRawASCANDelay = 108,
        [ivF1CommandDescription("GetRawASCANDelay", ivF1CommandType.RXCommand)]
        GetRawASCANDelay = 109,
        [ivF1CommandDescription("SetRawASCANField", ivF1CommandType.RXCommand)]
        SetRawASCANField = 110,
        [ivF1CommandDescription("GetRawASCANField", ivF1CommandType.RXCommand)]
        GetRawASCANField = 111,
        /// <summary>
        /// The encoder ids 112–116 return to GeneralCommand.
        /// </summary>
        [ivF1CommandDescription("GetNumberEncoders", ivF1CommandType.GeneralCommand)]
        GetNumberEncoders = 112,
        [ivF1CommandDescription("SetEncoderValue", ivF1CommandType.GeneralCommand)]
        SetEncoderValue = 113,
        [ivF1CommandDescription("GetEncoderValue", ivF1CommandType.GeneralCommand)]
        GetEncoderValue = 114,
        [ivF1CommandDescription("SetEncoderGrid", ivF1CommandType.GeneralCommand)]
        SetEncoderGrid = 115,
        [ivF1CommandDescription("GetEncoderGrid", ivF1CommandType.GeneralCommand)]
        GetEncoderGrid = 116,
        /// <summary>
        /// CreateScan, DeleteScan, SaveScan, LoadScan and LoadScanFromDB each have an eCommand
        /// alias below with the same value. Only these fields carry the attribute.
        /// </summary>
        [ivF1CommandDescription("CreateScan", ivF1CommandType.GeneralCommand)]
        CreateScan = 117,
        [ivF1CommandDescription("DeleteScan", ivF1CommandType.GeneralCommand)]
        DeleteScan = 118,
        [ivF1CommandDescription("LoadScan", ivF1CommandType.GeneralCommand)]
        LoadScan = 119,
        [ivF1CommandDescription("SaveScan", ivF1CommandType.GeneralCommand)]
        SaveScan = 120,
        [ivF1CommandDescription("LoadScanFromDB", ivF1CommandType.GeneralCommand)]
        LoadScanFromDB = 121,
        [ivF1CommandDescription("GetScanId", ivF1CommandType.GeneralCommand)]
        GetScanId = 122,
        /// <summary>
        /// GetModules is GeneralCommand and comes just before the ModuleCommand block 124–143.
        /// </summary>
        [ivF1CommandDescription("GetModules", ivF1CommandType.GeneralCommand)]
        GetModules = 123,
        /// <summary>
        /// First ModuleCommand: the first argument is a module MAC, not a channel index.
        /// ModuleCommand also covers 146–151.
        /// </summary>
        [ivF1CommandDescription("SetPulserVoltage", ivF1CommandType.ModuleCommand)]
        SetPulserVoltage = 124,
        [ivF1CommandDescription("GetPulserVoltage", ivF1CommandType.ModuleCommand)]
        GetPulserVoltage = 125,
        [ivF1CommandDescription("SetPulserMode", ivF1CommandType.ModuleCommand)]
        SetPulserMode = 126,
        [ivF1CommandDescription("GetPulserMode", ivF1CommandType.ModuleCommand)]
        GetPulserMode = 127,
        [ivF1CommandDescription("SetPulserCycles", ivF1CommandType.ModuleCommand)]
        SetPulserCycles = 128,
        [ivF1CommandDescription("GetPulserCycles", ivF1CommandType.ModuleCommand)]
        GetPulserCycles = 129,
        /// <summary>
        /// The high-pass analog filter ids take the module MAC first, like the pulser settings
        /// before them.
        /// </summary>
        [ivF1CommandDescription("SetHighPassAnalogFilterFrequency", ivF1CommandType.ModuleCommand)]
        SetHighPassAnalogFilterFrequency = 130,
        [ivF1CommandDescription("GetHighPassAnalogFilterFrequency", ivF1CommandType.ModuleCommand)]
        GetHighPassAnalogFilterFrequency = 131,
        [ivF1CommandDescription("SetRxProbePreamplifierSupplyOn", ivF1CommandType.ModuleCommand)]
        SetRxProbePreamplifierSupplyOn = 132,
        [ivF1CommandDescription("GetRxProbePreamplifierSupplyOn", ivF1CommandType.ModuleCommand)]
        GetRxProbePreamplifierSupplyOn = 133,
        /// <summary>
        /// The element calibration ids 134–139 pair a Set and a Get for gain, Tx delay and Rx
        /// delay, all routed by module MAC.
        /// </summary>
        [ivF1CommandDescription("SetElementCalibrationGain", ivF1CommandType.ModuleCommand)]
        SetElementCalibrationGain = 134,
        [ivF1CommandDescription("GetElementCalibrationGain", ivF1CommandType.ModuleCommand)]
        GetElementCalibrationGain = 135,
        [ivF1CommandDescription("SetElementCalibrationTxDelay", ivF1CommandType.ModuleCommand)]
        SetElementCalibrationTxDelay = 136,
        [ivF1CommandDescription("GetElementCalibrationTxDelay", ivF1CommandType.ModuleCommand)]
        GetElementCalibrationTxDelay = 137,
        [ivF1CommandDescription("SetElementCalibrationRxDelay", ivF1CommandType.ModuleCommand)]
        SetElementCalibrationRxDelay = 138,
        [ivF1CommandDescription("GetElementCalibrationRxDelay", ivF1CommandType.ModuleCommand)]
        GetElementCalibrationRxDelay = 139,
        /// <summary>
        /// The element enable pair and the single probe mode pair 140–143 end the first
        /// ModuleCommand run.
        /// </summary>
        [ivF1CommandDescription("SetElementEnabled", ivF1CommandType.ModuleCommand)]
        SetElementEnabled = 140,
        [ivF1CommandDescription("GetElementEnabled", ivF1CommandType.ModuleCommand)]
        GetElementEnabled = 141,
        [ivF1CommandDescription("SetSingleProbeMode", ivF1CommandType.ModuleCommand)]
        SetSingleProbeMode = 142,
        [ivF1CommandDescription("GetSingleProbeMode", ivF1CommandType.ModuleCommand)]
        GetSingleProbeMode = 143,
        /// <summary>
        /// GetRXModule and GetTXModule (144, 145) sit between the two ModuleCommand runs but are
        /// GeneralCommand, so no MAC routes them.
        /// </summary>
        [ivF1CommandDescription("GetRXModule", ivF1CommandType.GeneralCommand)]
        GetRXModule = 144,
        [ivF1CommandDescription("GetTXModule", ivF1CommandType.GeneralCommand)]
        GetTXModule = 145,
        /// <summary>
        /// Ids 146–151 are the second ModuleCommand run: three Set/Get pairs, each taking a MAC
        /// first.
        /// </summary>
        [ivF1CommandDescription("SetHighVoltageOff", ivF1CommandType.ModuleCommand)]
        SetHighVoltageOff = 146,
        [ivF1CommandDescription("GetHighVoltageOff", ivF1CommandType.ModuleCommand)]
        GetHighVoltageOff = 147,
        [ivF1CommandDescription("SetGlobalTXEnable", ivF1CommandType.ModuleCommand)]
        SetGlobalTXEnable = 148,
        [ivF1CommandDescription("GetGlobalTXEnable", ivF1CommandType.ModuleCommand)]
        GetGlobalTXEnable = 149,
        [ivF1CommandDescription("SetNearFieldMatchingOn", ivF1CommandType.ModuleCommand)]
        SetNearFieldMatchingOn = 150,
        [ivF1CommandDescription("GetNearFieldMatchingOn", ivF1CommandType.ModuleCommand)]
        GetNearFieldMatchingOn = 151,
        /// <summary>
        /// GetAscan and GetEchoes are GeneralCommand, unlike the per-channel RX settings.
        /// </summary>
        [ivF1CommandDescription("GetAscan", ivF1CommandType.GeneralCommand)]
        GetAscan = 152,
        [ivF1CommandDescription("GetEchoes", ivF1CommandType.GeneralCommand)]
        GetEchoes = 153,
        /// <summary>
        /// The sound velocity ids 154–159 are Set/Get pairs for ACQ, RAW and IG, with even ids for
        /// Set.
        /// </summary>
        [ivF1CommandDescription("SetACQSoundVelocity", ivF1CommandType.GeneralCommand)]
        SetACQSoundVelocity = 154,
        [ivF1CommandDescription("GetACQSoundVelocity", ivF1CommandType.GeneralCommand)]
        GetACQSoundVelocity = 155,
        [ivF1CommandDescription("SetRAWSoundVelocity", ivF1CommandType.GeneralCommand)]
        SetRAWSoundVelocity = 156,
        [ivF1CommandDescription("GetRAWSoundVelocity", ivF1CommandType.GeneralCommand)]
        GetRAWSoundVelocity = 157,
        [ivF1CommandDescription("SetIGSoundVelocity", ivF1CommandType.GeneralCommand)]
        SetIGSoundVelocity = 158,
        [ivF1CommandDescription("GetIGSoundVelocity", ivF1CommandType.GeneralCommand)]
        GetIGSoundVelocity = 159,
        /// <summary>
        /// There are sample cursor ids for ACQ and RAW only, none for IG.
        /// </summary>
        [ivF1CommandDescription("GetACQSampleCursor", ivF1CommandType.GeneralCommand)]
        GetACQSampleCursor = 160,
        [ivF1CommandDescription("GetRAWSampleCursor", ivF1CommandType.GeneralCommand)]
        GetRAWSampleCursor = 161,
        /// <summary>
        /// The calibrations 162–167 come as one-echo and two-echo ids for each of ACQ, RAW and IG,
        /// all GeneralCommand.
        /// </summary>
        [ivF1CommandDescription("CalibrateACQOneEcho", ivF1CommandType.GeneralCommand)]
        CalibrateACQOneEcho = 162,
        [ivF1CommandDescription("CalibrateACQTwoEchoes", ivF1CommandType.GeneralCommand)]
        CalibrateACQTwoEchoes = 163,
        [ivF1CommandDescription("CalibrateRAWOneEcho", ivF1CommandType.GeneralCommand)]
        CalibrateRAWOneEcho = 164,
        [ivF1CommandDescription("CalibrateRAWTwoEchoes", ivF1CommandType.GeneralCommand)]
        CalibrateRAWTwoEchoes = 165,
        [ivF1CommandDescription("CalibrateIGOneEcho", ivF1CommandType.GeneralCommand)]
        CalibrateIGOneEcho = 166,
        [ivF1CommandDescription("CalibrateIGTwoEchoes", ivF1CommandType.GeneralCommand)]
        CalibrateIGTwoEchoes = 167,
        [ivF1CommandDescription("GetACQSoundPathOrigin", ivF1CommandType.GeneralCommand)]
        GetACQSoundPathOrigin = 168,
        [ivF1CommandDescription("GetCurrentSoundPathUnit", ivF1CommandType.GeneralCommand)]
        GetCurrentSoundPathUnit = 169,
        [ivF1CommandDescription("GetCurrentAmplitudeUnit", ivF1CommandType.GeneralCommand)]
        GetCurrentAmplitudeUnit = 170,
        /// <summary>
        /// SetActiveTool (171) is the last GeneralCommand with an attribute.
        /// </summary>
        [ivF1CommandDescription("SetActiveTool", ivF1CommandType.GeneralCommand)]
        SetActiveTool = 171,
        /// <summary>
        /// The SNS ids 172–175 return to RXCommand, so SNS calibration is routed by the receiver of
        /// the channel in the first argument, unlike the velocity calibrations above.
        /// </summary>
        [ivF1CommandDescription("CalibrateSNSFromBuiltInFile", ivF1CommandType.RXCommand)]
        CalibrateSNSFromBuiltInFile = 172,
        [ivF1CommandDescription("CalibrateSNSFromPath", ivF1CommandType.RXCommand)]
        CalibrateSNSFromPath = 173,
        [ivF1CommandDescription("SetEnableSNS", ivF1CommandType.RXCommand)]
        SetEnableSNS = 174,
        /// <summary>
        /// 175 is the highest id with an attribute, and no member uses 176–1008.
        /// </summary>
        [ivF1CommandDescription("GetEnableSNS", ivF1CommandType.RXCommand)]
        GetEnableSNS = 175,

        // Ids the panels test for that no processor method answers.
        GezCm1100SetTxRxElementsMap = 1009,
        /// <summary>
        /// These fields carry no ivF1CommandDescriptionAttribute, so reading it by reflection gives
        /// null for every id from 1009 up.
        /// </summary>
        GezCm1100SetDelaysAndRefs = 1010,
        /// <summary>
        /// The calibration ids 1201–1206 share no values with the attributed calibration ids
        /// 162–167.
        /// </summary>
        SetCalibrationMode = 1201,
        CalibrateACQ = 1202,
        CalibrateRAW = 1203,
        GetCalibratedVelocityEcho = 1204,
        GetCalibratedVelocityIG = 1205,
        GetCalibratedVelocityRAW = 1206,
        /// <summary>
        /// Only 1301 and 1303 are used among the 13xx ids.
        /// </summary>
        PulseAlignment = 1301,
        ELECTRONIC_SET_FPR8A = 1303,

        // Other spellings of the scan commands.
        eCommandCreateScan = CreateScan,
        /// <summary>
        /// Each alias shares the value of the command on its right, so parsing either name gives
        /// the same id. Reflection over the fields meets that value twice, and only the original
        /// name's field has the attribute.
        /// </summary>
        eCommandEraseScan = DeleteScan,
        /// <summary>
        /// Converting the value 120 back to text may give either SaveScan or this alias, because
        /// .NET does not specify which name wins for shared values.
        /// </summary>
        eCommandSaveScan = SaveScan,
        /// <summary>
        /// Same value as LoadScan (119). A name lookup on this field finds no attribute.
        /// </summary>
        eCommandLoadScan = LoadScan,
        /// <summary>
        /// Same value as LoadScanFromDB (121), the last alias. No aliases exist for the other
        /// commands.
        /// </summary>
        eCommandLoadScanFromDB = LoadScanFromDB,
    }
}
