// Stand-in for the F1 hardware and its driver: the native driver constants and message structure (namespace F1),
// the machine tool numbers (F1Enums) and the schema of F1Info.xml (F1Information).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace F1
{
    public enum DRVF1_ERROR_T : uint
    {
        DRVF1_ERROR_OK = 0,
        DRVF1_ERROR_NONE = DRVF1_ERROR_OK,
        DRVF1_SUCCESS = DRVF1_ERROR_OK,
        DRVF1_ERROR_GENERIC = 1,
        DRVF1_ERROR_NOT_CONNECTED = 2,
        DRVF1_ERROR_TIMEOUT = 3,
        DRVF1_ERROR_INVALID_PARAMETER = 4,
    }

    public enum DRVF1_COMMAND_ACCESS_T : uint
    {
        DRVF1_COMMAND_ACCESS_R = 0,
        DRVF1_COMMAND_ACCESS_W = 1,
        DRVF1_COMMAND_ACCESS_CONST = 2,
        DRVF1_COMMAND_SET = DRVF1_COMMAND_ACCESS_W,
    }

    public enum DRVF1_COMMAND_T : uint
    {
        DRVF1_COMMAND_FTT2M_HIGH_PASS_ANALOG_FILTER_FREQUENCY = 1,
        DRVF1_COMMAND_FTT2M_RX_PROBE_PREAMPLIFIER_SUPPLY_ON = 2,
        DRVF1_COMMAND_FTT2_HR_SIGNAL_SMOOTH_STEP = 3,
        DRVF1_COMMAND_SET_SNS_ENABLE = 4,
        DRVF1_COMMAND_SET_SNS_EFFORT = 5,
        DRVF1_COMMAND_SNS_CALIBRATE = 6,
        DRVF1_COMMAND_SET_SNS_CALIBRATION = 7,
    }

    public enum F1_FUNCTIONALITY_TYPE_T
    {
        F1_FT_ALARMS = 0,
        F1_FT_GET_FIRMWARE = 1,
    }

    public enum F1_MESSAGE_LEVEL_T : byte
    {
        F1_STLVL_INFO = 0,
        F1_STLVL_WARNING = 1,
        F1_STLVL_ERROR = 2,
    }

    public enum F1_MESSAGE_SOURCE_T : byte
    {
        F1_MSOURCE_LL = 0,
        F1_MSOURCE_HL = 1,
        F1_MSOURCE_INSP_SERVER = 2,
        F1_MSOURCE_INSP_CLIENT = 3,
    }

    public enum F1_STANDARD_MESSAGE_ID_T : uint
    {
        F1_STM_ID_H2H_SCBUS_RESET = 1,
        F1_STM_ID_H2H_VERSION_COMPATIBILITY_DRV = 2,
        F1_STM_ID_H2H_VERSION_COMPATIBILITY_FW = 3,
        F1_STM_ID_H2H_FUNCTION_NOT_AVAIABLE = 4,
        F1_STM_ID_H2H_VERSION_RECOMMENDED = 5,
        F1_STM_ID_P2H_VERSION_FWP = 6,
    }

    public enum FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T
    {
        FTT2_HPAF_0_HZ = 0,
        FTT2_HPAF_1_MHZ = 1,
        FTT2_HPAF_5_MHZ = 2,
    }

    public enum FTT2_HR_SIGNAL_SMOOTH_STEP_T
    {
        FTT2_HR_SIGNAL_SMOOTH_1_STEP = 0,
        FTT2_HR_SIGNAL_SMOOTH_2_STEPS = 1,
        FTT2_HR_SIGNAL_SMOOTH_4_STEPS = 2,
    }

    /// <summary>Standard message the system queues for the client (see WivF1.PopStandardMessage).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F1_STANDARD_MESSAGE_S
    {
        public byte source;
        public byte level;
        public UInt16 type;
        public UInt32 msg_size;
        public Int32 seq_index;
        public UInt32 id;
        public Int32 intParam0;
        public Int32 intParam1;
        public Int32 intParam2;
        public Int32 intParam3;
        public float floatParam0;
        public float floatParam1;
        public float floatParam2;
        public float floatParam3;
        public UInt32 checkMsg;
    }
}

namespace F1Enums
{
    /// <summary>Tools of the machine; a tool's number shown to the user is its value + 1.</summary>
    public enum F1_MACHINE_TOOL_ENUM
    {
        NONE = -1,
        F1_MT_TOOL_1 = 0,
        F1_MT_TOOL_2 = 1,
        F1_MT_TOOL_3 = 2,
        F1_MT_TOOL_4 = 3,
        F1_MT_TOOL_5 = 4,
        F1_MT_TOOL_6 = 5,
        F1_MT_TOOL_7 = 6,
        F1_MT_TOOL_8 = 7,
        ANY = 8,
        F1_MT_UNKNOWN = 9,
    }
}

namespace F1Information
{
    public enum DataStructureType
    {
        CarteFunctyionVoid,
        CarteVoid,
        CarteUint,
        CarteBool,
        CarteDouble,
        CarteFunctionSetParam,
        CarteDoubleParameter,
        CarteDoubleParameterDouble,
        CarteGetParameterStatus,
        CarteGetParamResultUint,
        CarteGetParamResultDouble,
        CarteSetParamUint,
        CarteSetParamDoble,
        DataStructureDefinedFunction,
        DataStructINDZACYXSRS,
    }

    public class DataStructure
    {
        [XmlAttribute] public DataStructureType Type;
    }

    public class Command
    {
        [XmlAttribute] public int Id;
        [XmlAttribute] public string Name;
        [XmlAttribute] public bool IsValid;
        public DataStructure DataStructure = new DataStructure();
    }

    /// <summary>Root of F1Info.xml: the commands the driver describes.</summary>
    [XmlRoot("F1Information")]
    public class F1Information
    {
        [XmlArray("Commands"), XmlArrayItem("Command")]
        public List<Command> Commands = new List<Command>();
    }
}
