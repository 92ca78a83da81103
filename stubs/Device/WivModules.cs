// Stand-in for the F1 hardware and its driver: the boards of a simulated F1 (FSC, FPR8, FPR8A, FTT2, FPRHF1, FPA128M,
// FMI12, FDH4) with their resources. Program* calls hand the stored registers to the simulated board and succeed for an existing resource.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WivF1
{
    public class WDACFPR8_POINT
    {
        public uint Time;
        public int Gain;

        public WDACFPR8_POINT() { }
        public WDACFPR8_POINT(uint time, int gain) { Time = time; Gain = gain; }
    }

    public partial class WivLed { }
    public partial class WivTimer { }
    public partial class WivInputFC { public uint Value { get; set; } }
    public partial class WivOutputFC { public uint Value { get; set; } }
    public partial class WivCPUF1 { }
    public partial class WivAnalogInputF1 { }
    public partial class WivDigitalInputF1 { }
    public partial class WivDigitalOutputF1 { }
    public partial class WivGateAlarm { }
    public partial class WivEncoderF1 { }
    public partial class WivEncoderSimulation { }
    public partial class WivMachineFrameFSC { public WivMachineFrameFSC Clone() { return (WivMachineFrameFSC)MemberwiseClone(); } }
    public partial class WivMachineFrameFMI12 { }
    public partial class WivAlarmError { }

    public partial class WivInfoModuleF1
    {
        public WivInfoModuleF1() { }
    }

    public partial class WivFSCTrigger
    {
        public WivFSCTrigger() { Period1 = 12500; Period2 = 12500; Enable = true; }
        public WivFSCTrigger Clone() { return (WivFSCTrigger)MemberwiseClone(); }
    }

    public partial class WivFSCSyncIn
    {
        public WivFSCSyncIn() { }
        public WivFSCSyncIn(WivFSCSyncIn right) { Filter = right.Filter; Mode = right.Mode; }
    }

    public partial class WivFSCSyncOut
    {
        public WivFSCSyncOut() { }
        public WivFSCSyncOut(WivFSCSyncOut right) { Mode = right.Mode; PulseLength = right.PulseLength; ActiveLevel = right.ActiveLevel; }
    }

    /// <summary>Base of every board: its identity, sub-boards and resources.</summary>
    public partial class WivF1Module : IDisposable
    {
        protected WivF1Driver m_driver;
        protected WivInfoModuleF1 m_info = new WivInfoModuleF1();
        protected List<WivF1Module> m_modules = new List<WivF1Module>();
        protected List<WivLed> m_leds = new List<WivLed>();
        protected List<WivInputFC> m_fc_inputs = new List<WivInputFC>();
        protected List<WivOutputFC> m_fc_outputs = new List<WivOutputFC>();
        protected List<WivDigitalInputF1> m_digital_inputs = new List<WivDigitalInputF1>();
        protected List<WivDigitalOutputF1> m_digital_outputs = new List<WivDigitalOutputF1>();
        protected List<WivGateAlarm> m_gate_alarms = new List<WivGateAlarm>();
        protected List<WivEncoderF1> m_encoders = new List<WivEncoderF1>();
        protected List<WivAnalogInputF1> m_analog_inputs = new List<WivAnalogInputF1>();
        protected uint m_max_physical_inputs = 8;

        public WivF1Module(WivF1Driver driver) { m_driver = driver; TimerTx = new WivTimer(); TimerRx = new WivTimer(); }

        public WivF1Module(WivF1Module right) : this(right.m_driver)
        {
            Id = right.Id; FSCId = right.FSCId; ModuleType = right.ModuleType;
            m_info = right.m_info;
            m_modules.AddRange(right.m_modules);
            m_leds.AddRange(right.m_leds); m_fc_inputs.AddRange(right.m_fc_inputs); m_fc_outputs.AddRange(right.m_fc_outputs);
            m_digital_inputs.AddRange(right.m_digital_inputs); m_digital_outputs.AddRange(right.m_digital_outputs);
            m_gate_alarms.AddRange(right.m_gate_alarms); m_encoders.AddRange(right.m_encoders); m_analog_inputs.AddRange(right.m_analog_inputs);
            m_max_physical_inputs = right.m_max_physical_inputs;
        }

        public WivF1Driver Driver { get { return m_driver; } set { m_driver = value; } }
        public WivTimer TimerTx { get; set; }
        public WivTimer TimerRx { get; set; }

        /// <summary>Gives the board the resources a board of its kind has.</summary>
        public void Populate(WF1_MODULE_TYPE type, uint id, uint mac, uint leds, uint digitalInputs, uint digitalOutputs, uint gateAlarms, uint encoders, uint analogInputs = 0)
        {
            ModuleType = type; Id = id;
            m_info.Type = type; m_info.MAC = mac; m_info.FirmwareVersion = 0x00010000; m_info.ExpansionPorts = 0;
            for (uint i = 0; i < leds; i++) m_leds.Add(new WivLed());
            for (uint i = 0; i < 2; i++) { m_fc_inputs.Add(new WivInputFC()); m_fc_outputs.Add(new WivOutputFC()); }
            for (uint i = 0; i < digitalInputs; i++) m_digital_inputs.Add(new WivDigitalInputF1 { Id = i });
            for (uint i = 0; i < digitalOutputs; i++) m_digital_outputs.Add(new WivDigitalOutputF1());
            for (uint i = 0; i < gateAlarms; i++) m_gate_alarms.Add(new WivGateAlarm());
            for (uint i = 0; i < encoders; i++) m_encoders.Add(new WivEncoderF1());
            for (uint i = 0; i < analogInputs; i++) m_analog_inputs.Add(new WivAnalogInputF1());
        }

        public WivInfoModuleF1 GetInfoModule() { return m_info; }

        public uint GetNumModules() { return (uint)m_modules.Count; }
        public WivF1Module GetModule(long i) { return m_modules[(int)i]; }
        public void AddModule(WivF1Module module) { m_modules.Add(module); }
        public void ClearModules() { m_modules.Clear(); }

        public uint GetNumLeds() { return (uint)m_leds.Count; }
        public WivLed GetLed(long i) { return m_leds[(int)i]; }
        public void ClearLeds() { m_leds.Clear(); }
        public uint GetNumFCInputs() { return (uint)m_fc_inputs.Count; }
        public WivInputFC GetInputFC(long i) { return m_fc_inputs[(int)i]; }
        public void ClearFCInputs() { m_fc_inputs.Clear(); }
        public uint GetNumFCOutputs() { return (uint)m_fc_outputs.Count; }
        public WivOutputFC GetOutputFC(long i) { return m_fc_outputs[(int)i]; }
        public void ClearFCOutputs() { m_fc_outputs.Clear(); }

        public uint GetNumDigitalInputs() { return (uint)m_digital_inputs.Count; }
        public WivDigitalInputF1 GetDigitalInput(long i) { return m_digital_inputs[(int)i]; }
        public uint GetNumDigitalOutputs() { return (uint)m_digital_outputs.Count; }
        public uint GetNumDigitalOuputs() { return GetNumDigitalOutputs(); }
        public WivDigitalOutputF1 GetDigitalOutput(long i) { return m_digital_outputs[(int)i]; }
        public uint GetNumGateAlarms() { return (uint)m_gate_alarms.Count; }
        public WivGateAlarm GetGateAlarm(long i) { return m_gate_alarms[(int)i]; }
        public uint GetNumEncoders() { return (uint)m_encoders.Count; }
        public WivEncoderF1 GetEncoder(long i) { return m_encoders[(int)i]; }
        public uint GetNumAnalogInputs() { return (uint)m_analog_inputs.Count; }
        public WivAnalogInputF1 GetAnalogInput(long i) { return m_analog_inputs[(int)i]; }

        public uint GetMaxPhysicalInputs() { return m_max_physical_inputs; }

        /// <summary>Levels of the digital inputs: an input is high when its stored value is not 0.</summary>
        public bool[] ReadDigitalInputs() { return m_digital_inputs.Select(d => d.Value != 0).ToArray(); }

        public bool ProgramTimer() { return true; }
        public bool ProgramConfig() { return true; }
        public bool ProgramLed(long i) { return i >= 0 && i < m_leds.Count; }
        public bool ProgramDigitalInput(long i) { return i >= 0 && i < m_digital_inputs.Count; }
        public bool ProgramDigitalOutput(long i) { return i >= 0 && i < m_digital_outputs.Count; }
        public bool ProgramGateAlarm(long i) { return i >= 0 && i < m_gate_alarms.Count; }
        public bool ProgramEncoder(long i) { return i >= 0 && i < m_encoders.Count; }

        public void Dispose() { }
    }

    public class WivNoBoard : WivF1Module
    {
        public WivNoBoard(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_NOBOARD; }
    }

    /// <summary>Pulser/receiver boards with one pulse-echo switch per physical input.</summary>
    public partial class WivPulserBoard : WivF1Module
    {
        protected bool[] m_pulse_echo = new bool[8];

        public WivPulserBoard(WivF1Driver driver) : base(driver) { }
        public WivPulserBoard(WivPulserBoard right) : base(right) { m_pulse_echo = (bool[])right.m_pulse_echo.Clone(); }

        public bool GetPulseEchoModeOn(long channel) { return m_pulse_echo[(int)channel]; }
        public void SetPulseEchoModeOn(long channel, bool on) { m_pulse_echo[(int)channel] = on; }
        public bool ProgramPulseEchoModeOn(long channel) { return channel >= 0 && channel < m_pulse_echo.Length; }
    }

    public partial class WivFPR8 : WivPulserBoard
    {
        public WivFPR8(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPR8; }
    }

    public partial class WivFPR8A : WivPulserBoard
    {
        public WivFPR8A(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPR8A; }
    }

    public partial class WivFTT2 : WivPulserBoard
    {
        public WivFTT2(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FTT2; m_max_physical_inputs = 2; }
    }

    public partial class WivFPRHF1 : WivPulserBoard
    {
        public WivFPRHF1(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPRHF1; m_max_physical_inputs = 1; }
    }

    public partial class WivFPA128M : WivF1Module
    {
        protected List<WivFPA128MPhysicalChannel> m_channels = new List<WivFPA128MPhysicalChannel>();
        protected List<WivFPA128MFocalLaw> m_focal_laws = new List<WivFPA128MFocalLaw>();

        public WivFPA128M(WivF1Driver driver) : base(driver)
        {
            ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FPA128M;
            m_max_physical_inputs = 128;
            for (int i = 0; i < 128; i++) m_channels.Add(new WivFPA128MPhysicalChannel());
        }

        public uint GetMaxPhysicalChannels() { return (uint)m_channels.Count; }
        public WivFPA128MPhysicalChannel GetChannel(long i) { return m_channels[(int)i]; }

        public uint GetFocalLawsSize() { return (uint)m_focal_laws.Count; }
        public WivFPA128MFocalLaw GetFocalLawIndex(long i) { return m_focal_laws[(int)i]; }
        public WivFPA128MFocalLaw GetFocalLawById(long id) { return m_focal_laws.FirstOrDefault(f => f.Id == id); }
        public bool AddFocalLaw(WivFPA128MFocalLaw focalLaw) { m_focal_laws.Add(focalLaw); return true; }
        public bool RemoveFocalLaw(WivFPA128MFocalLaw focalLaw) { return m_focal_laws.Remove(focalLaw); }
        public bool RemoveFocalLaw(int index) { m_focal_laws.RemoveAt(index); return true; }
        public void ClearFocalLaws() { m_focal_laws.Clear(); }

        public bool ProgramCalibrationParameters() { return true; }
        public bool ProgramCalibrationParameters(int channel) { return channel >= 0 && channel < m_channels.Count; }
    }

    public partial class WivFPA128MPhysicalChannel
    {
    }

    public partial class WivFMI12 : WivF1Module
    {
        public WivFMI12(WivF1Driver driver) : base(driver)
        {
            ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FMI12;
            MachineFrame = new WivMachineFrameFMI12();
            EncoderSimulation = new WivEncoderSimulation();
        }

        public WivMachineFrameFMI12 MachineFrame { get; set; }
        public WivEncoderSimulation EncoderSimulation { get; set; }
        public bool ProgramMachineFrame() { return true; }
        public bool ProgramEncoderSimulation() { return true; }
    }

    public partial class WivFDH4 : WivF1Module
    {
        public WivFDH4(WivF1Driver driver) : base(driver) { ModuleType = WF1_MODULE_TYPE.WF1_MODULE_FDH4; }
    }
}
