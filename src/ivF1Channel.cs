/*
 * ivF1Channel turns the module setting held in SettingRX into the generic acquisition properties
 * of its ivACQChannel base: sample count, sampling and digitalization frequency, amplitude code
 * range, hardware gates, the DACHW curve and the sound-path calibration.
 * UpatePropertiesFromSettings is the entry point. It counts enabled encoders and digital inputs,
 * optionally resets the calibration, and switches on ModuleType to a per-module UpdateProperties
 * method, which calls the matching UpateField method, then UpdateDAC for most module types, and
 * finally rebuilds the hardware gates. Every path shares CalSoundPathOrigin,
 * CalSoundPathResolution and CalFirstSampleAcquisition, whose setters recompute SoundPathOrigin
 * and SoundPathResolution, so the steps that scale or replace them run in a fixed order. Frame
 * counters and data-format flags live in the WivF1Channel wrapper, and the map-building methods
 * push encoder and digital-input bit layouts into it.
 */
using System.Collections.Generic;
using WivF1;
using ivKernel;
using mutKernel;
using System;
using System.Xml;
using ivF1.CommandServer.Utils;
using WutKernel;

namespace ivF1
{
    /// <summary>
    /// The channel keeps two setting references and their ids, the encoder and digital-input lists
    /// with the maps built from them, the post-trigger in samples and the calibration pair. It
    /// overrides CalFirstSampleAcquisition, Monitor, the frame-flow properties, the sample and
    /// sound-path conversions, the acquisition window and serialization, so base-class code that
    /// calls these gets the module-specific behaviour defined here.
    /// </summary>
    public class ivF1Channel : ivACQChannel
    {
        #region
        /// <summary>
        /// Two calibration modes. The default constructor picks CAl_TWO_ECHOES and the copy
        /// constructor carries the other channel's value. Serialize writes the member name with
        /// ToString and AssignMembers reads it back with Enum.Parse, so renaming a member makes
        /// saved files unreadable for this attribute; the parse failure is swallowed and the mode
        /// keeps its current value.
        /// </summary>
        public enum CALIBRATION_MODE
        {
            CAL_ONE_ECHO,
            CAl_TWO_ECHOES
        }

        #endregion
        #region Atributos
        /// <summary>
        /// Count of virtual encoders, changed in this class only by AddVirtualEncoder,
        /// ClearVirtualEncoders, the VirtualEncoders setter and the constructors. UpateEncoders
        /// does not add it to NCoordinates, which counts only enabled entries in m_encoders.
        /// </summary>
        protected int m_virtual_encoders;

        /// <summary>
        /// Encoder entries in insertion order. The order matters: CreateEnconderMapByMAC walks this
        /// list front to back and derives each board's offset from the number of enabled encoders
        /// seen before it, so reordering the list changes the offsets sent to the wrapper.
        /// </summary>
        protected List<ivF1EncoderInBoard> m_encoders;
        /// <summary>
        /// Per-board encoder layout keyed by the board's MAC. CreateEnconderMapByMAC clears and
        /// rebuilds it from m_encoders each time, then hands it to the wrapper, so entries never
        /// survive a rebuild.
        /// </summary>
        protected Dictionary<uint, WivF1Channel.EncoderBoardInfo> m_encoders_map_by_mac;

        /// <summary>
        /// Digital-input entries in insertion order; both map builders walk this list front to
        /// back, so the position of each enabled input decides its byte offset and bit shift.
        /// </summary>
        protected List<ivF1DigitalInputInBoard> m_digital_inputs;
        /// <summary>
        /// Per-board digital-input layout keyed by MAC, rebuilt from m_digital_inputs by
        /// CreateDigitalInputsMapByMAC. Only the first enabled input of a board creates its entry,
        /// and that entry covers all of the board's inputs.
        /// </summary>
        protected Dictionary<uint, WivF1Channel.DigitalInputsBoardInfo> m_digital_inputs_map_by_mac;
        /// <summary>
        /// Per-input bit position keyed by the input's Id, rebuilt by
        /// CreatesDigitalInputsFrameInfo. Unlike the MAC map, each enabled input takes exactly one
        /// bit here.
        /// </summary>
        protected Dictionary<uint, WivF1Channel.DigitalInputsFrameInfo> m_digital_inputs_frame_info;

        /// <summary>
        /// The setting objects used by every update path. m_setting_rx decides the module type in
        /// every dispatch switch; the update and DAC methods cast it to the concrete setting class,
        /// so the object must match its own ModuleType.
        /// </summary>
        protected ivSetting m_setting_rx;
        protected ivSetting m_setting_tx;
        /// <summary>
        /// The ids can be set without the setting objects: the SettingRX and SettingTX setters copy
        /// them from the objects, while AssignMembers reads them from XML and leaves the references
        /// untouched, so after loading a file only the ids are known until the objects are
        /// assigned.
        /// </summary>
        protected uint m_setting_rx_id;
        protected uint m_setting_tx_id;

        /// <summary>
        /// Post-trigger in samples at the current SamplingFrequency. The UpateField methods set it
        /// from the setting's PostTrigger scaled by SamplingFrequency / 62.5 (by / 2000 for FPRHF1,
        /// with a further / 16 for the FPA128M focal law) and zero it for RAW and, except for
        /// FPA128M, when the interface gate is enabled. Example: PostTrigger 30 at
        /// SamplingFrequency 125 gives 60. The gate updates add it to sample positions before
        /// converting to sound path.
        /// </summary>
        protected double m_posttrigger;
        /// <summary>
        /// Backing fields of the calibration pair. They are written through the properties below,
        /// so each change also refreshes SoundPathOrigin and SoundPathResolution.
        /// </summary>
        protected double m_cal_sp_origin;
        protected double m_cal_sp_resolution;
        #endregion
        #region Propiedad
        public int VirtualEncoders
        {
            get { return m_virtual_encoders; }
            set { m_virtual_encoders = value; }
        }

        /// <summary>
        /// Material sound speed, stored and serialized as "MaterialVelocity"; no calculation in
        /// this class reads it.
        /// </summary>
        public double MaterialSoundSpeed { get; set; }
        /// <summary>
        /// Compression factor of the last RAW update: raw window length divided by NSamples.
        /// UpatePropertiesFromSettings resets it to 1.0 before dispatch; the RAW branches divide
        /// CalSoundPathResolution by it before multiplying by the new factor, and
        /// ConvertSampleToUnit, ConvertUnitToSample and GetPostTriger use it to undo compression.
        /// </summary>
        public double CurrentFactorCompression { get; set; }
        public double CurrentFactorPreescaler { get; set; }
        /// <summary>
        /// Sampling frequency of the previous FW or AT update. UpatePropertiesFromSettings sets it
        /// to -1 so that the next FW or AT branch skips the rescale of CalSoundPathResolution; a
        /// later direct call to UpateFieldFromSetting finds the previous frequency and scales the
        /// resolution by old / new. Example: 125 then 62.5 doubles the resolution.
        /// </summary>
        public double CurrentFrequency { get; set; }
        /// <summary>
        /// Starts at 1.0. FW and AT updates set it equal to SamplingFrequency; RAW sets it to a
        /// fixed 62.5 (125 for FPRHF1). ConvertSampleToUnit, ConvertUnitToSample and GetPostTriger
        /// compare it between channels to rescale sample counts.
        /// </summary>
        public double DigitalizationFrequency { get; set; }

        /// <summary>
        /// Current calibration mode, exposed through CalibrationMode and round-tripped through XML
        /// by enum name.
        /// </summary>
        protected CALIBRATION_MODE m_calibration_mode;

        /// <summary>
        /// Each of the three Cal setters stores its value and then recomputes SoundPathOrigin as
        /// SampleToSoundPath(CalFirstSampleAcquisition), which uses CalSoundPathOrigin plus
        /// SoundPathExtraDelay, and copies CalSoundPathResolution into SoundPathResolution.
        /// Example: origin 0, extra delay 0, first sample 10, resolution 0.5 gives SoundPathOrigin
        /// 5. Because every setter recomputes, the derived values are consistent after whichever of
        /// the three is assigned last.
        /// </summary>
        public double CalSoundPathOrigin
        {
            get { return m_cal_sp_origin; }
            set
            {
                m_cal_sp_origin = value;
                SoundPathOrigin = SampleToSoundPath(CalFirstSampleAcquisition);
                SoundPathResolution = CalSoundPathResolution;
            }
        }

        /// <summary>
        /// Several paths change this value in place with *= and /= (technique scaling, frequency
        /// change, RAW compression), so it accumulates across calls until
        /// UpatePropertiesFromSettings with reset_calibration puts it back to 1.0. Example: 1.0
        /// after a RAW scale of 0.5 and a compression factor of 4 becomes 2.0.
        /// </summary>
        public double CalSoundPathResolution
        {
            get { return m_cal_sp_resolution; }
            set
            {
                m_cal_sp_resolution = value;
                SoundPathOrigin = SampleToSoundPath(CalFirstSampleAcquisition);
                SoundPathResolution = CalSoundPathResolution;
            }
        }

        /// <summary>
        /// First acquired sample used as the calibration anchor. The reset paths set it to the
        /// acquisition start plus the rounded-up post-trigger; FPA128M gate updates may store a
        /// fractional value. Writing it moves SoundPathOrigin to the sound path of this sample.
        /// </summary>
        public override double CalFirstSampleAcquisition
        {
            get { return m_cal_first_sample_acq; }
            set
            {
                m_cal_first_sample_acq = value;
                SoundPathOrigin = SampleToSoundPath(CalFirstSampleAcquisition);
                SoundPathResolution = CalSoundPathResolution;
            }
        }

        /// <summary>
        /// Read-only here; the value comes from the SettingRX setter or from the SettingRXId XML
        /// attribute.
        /// </summary>
        public uint SettingRXId
        {
            get { return m_setting_rx_id; }
        }

        /// <summary>
        /// Read-only here; the value comes from the SettingTX setter or from the SettingTXId XML
        /// attribute.
        /// </summary>
        public uint SettingTXId
        {
            get { return m_setting_tx_id; }
        }

        /// <summary>
        /// Exposes m_posttrigger in samples; the setter does not touch the calibration, and the
        /// next UpateField call overwrites the value from the setting.
        /// </summary>
        public double PostTrigger
        {
            get { return m_posttrigger; }
            set { m_posttrigger = value; }
        }

        #endregion

        /// <summary>
        /// AT returns false whatever the setting says. Otherwise the getter casts SettingRX to its
        /// concrete class and reads MonitorEnable; with no setting or an unlisted module type it
        /// falls back to base.Monitor. The setter writes only base.Monitor, so for the listed
        /// module types a value set here is not what the getter later returns.
        /// </summary>
        public override bool Monitor
        {
            get
            {
                if (Technique == TechniqueType.AT)
                    return false;
                if (m_setting_rx != null)
                    switch (m_setting_rx.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            return (m_setting_rx as ivSettingFPR8).MonitorEnable;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            return (m_setting_rx as ivSettingFPR8A).MonitorEnable;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            return (m_setting_rx as ivSettingFTT2).MonitorEnable;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            return (m_setting_rx as ivSettingFPRHF1).MonitorEnable;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            return (m_setting_rx as ivSettingFPA128M).MonitorEnable;
                        default:
                            break;
                    }

                return base.Monitor;
            }

            set
            {
                base.Monitor = value;
            }
        }

        #region Constructores
        /// <summary>
        /// Defaults: enabled, no encoders or inputs, REFERENCEECHO calibration, two-echo mode, zero
        /// ids and post-trigger. DigitalizationFrequency, origin 0 and resolution 1 are assigned
        /// through their properties so SoundPathOrigin and SoundPathResolution start consistent.
        /// InterfaceGate is an ivF1InterfaceGate because Serialize and AssignMembers1 cast it to
        /// that type.
        /// </summary>
        public ivF1Channel()
        {
            m_virtual_encoders = 0;

            Enable = true;
            m_encoders = new List<ivF1EncoderInBoard>();
            m_encoders_map_by_mac = new Dictionary<uint, WivF1Channel.EncoderBoardInfo>();

            m_digital_inputs = new List<ivF1DigitalInputInBoard>();
            m_digital_inputs_map_by_mac = new Dictionary<uint, WivF1Channel.DigitalInputsBoardInfo>();

            m_digital_inputs_frame_info = new Dictionary<uint, WivF1Channel.DigitalInputsFrameInfo>();

            // m_calibration_technique is not declared in this class; Serialize writes it and
            // AssignMembers maps it to UTTechnique.
            m_calibration_technique = CALIBRATION_TECHNIQUE.REFERENCEECHO;

            m_calibration_mode = CALIBRATION_MODE.CAl_TWO_ECHOES;

            m_setting_rx_id = 0;
            m_setting_tx_id = 0;

            m_posttrigger = 0.0;

            DigitalizationFrequency = 1.0;
            CalSoundPathOrigin = 0.0;
            CalSoundPathResolution = 1.0;

            InterfaceGate = new ivF1InterfaceGate();
        }

        /// <summary>
        /// Copies scalar state and ids but starts with empty encoder and input lists and maps, and
        /// leaves m_setting_rx and m_setting_tx null. Until SettingRX is assigned, Monitor falls
        /// back to the base value and UpatePropertiesFromSettings returns without changes.
        /// </summary>
        public ivF1Channel(ivF1Channel other)
            : base(other)
        {
            m_virtual_encoders = other.m_virtual_encoders;

            Enable = other.Enable;
            m_encoders = new List<ivF1EncoderInBoard>();
            m_encoders_map_by_mac = new Dictionary<uint, WivF1Channel.EncoderBoardInfo>();

            m_digital_inputs = new List<ivF1DigitalInputInBoard>();
            m_digital_inputs_map_by_mac = new Dictionary<uint, WivF1Channel.DigitalInputsBoardInfo>();

            m_digital_inputs_frame_info = new Dictionary<uint, WivF1Channel.DigitalInputsFrameInfo>();

            m_calibration_technique = other.m_calibration_technique;

            m_calibration_mode = other.m_calibration_mode;

            m_setting_rx_id = other.m_setting_rx_id;
            m_setting_tx_id = other.m_setting_tx_id;

            m_posttrigger = other.m_posttrigger;

            // The three Cal values are copied through their setters; after the last one
            // SoundPathOrigin and SoundPathResolution match the copied calibration.
            CalSoundPathOrigin = other.CalSoundPathOrigin;
            CalSoundPathResolution = other.CalSoundPathResolution;
            CalFirstSampleAcquisition = other.CalFirstSampleAcquisition;

            DigitalizationFrequency = other.DigitalizationFrequency;

            // The interface gate is rebuilt from the other channel's gate seen as an
            // ivF1InterfaceGate, so the copy gets its own gate object.
            InterfaceGate = new ivF1InterfaceGate(other.InterfaceGate as ivF1InterfaceGate);
        }
        #endregion
        #region Implementing mutObject Interface
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// The wrapper is always a WivF1Channel here; every forwarding property below casts Wrapper
        /// to that type and depends on this.
        /// </summary>
        protected override WChannelUT CreateWrapper()
        {
            return new WivF1Channel();
        }

        /// <summary>
        /// The direct cast requires other.Wrapper to be a WivF1Channel, otherwise it throws
        /// InvalidCastException; the new wrapper is built from the other channel's wrapper.
        /// </summary>
        protected override WChannelUT CreateWrapper(mutChannel other)
        {
            WivF1Channel wch = (WivF1Channel)other.Wrapper;
            return new WivF1Channel(wch);
        }

        #endregion

        #region Propiedades
        public CALIBRATION_MODE CalibrationMode
        {
            get { return m_calibration_mode; }
            set { m_calibration_mode = value; }
        }
        /// <summary>
        /// ID and the properties that follow store nothing in this object: each reads or writes the
        /// WivF1Channel wrapper, so their values follow the wrapper rather than this class's
        /// fields.
        /// </summary>
        public uint ID
        {
            get { return ((WivF1Channel)Wrapper).ID; }
            set { ((WivF1Channel)Wrapper).ID = value; }
        }

        public uint FrameComponentID
        {
            get { return ((WivF1Channel)Wrapper).FrameComponentID; }
            set { ((WivF1Channel)Wrapper).FrameComponentID = value; }
        }

        public int FrameSize
        {
            get { return ((WivF1Channel)Wrapper).FrameSize; }
            set { ((WivF1Channel)Wrapper).FrameSize = value; }
        }

        public int FrameRXSize
        {
            get { return ((WivF1Channel)Wrapper).FrameRXSize; }
            set { ((WivF1Channel)Wrapper).FrameRXSize = value; }
        }

        /// <summary>
        /// Compressed, _8BitsMode and Unsigned are written by the UpateField methods from the
        /// acquisition flags and signal mode; the amplitude code ranges chosen in those methods
        /// assume the same flags.
        /// </summary>
        public bool Compressed
        {
            get { return ((WivF1Channel)Wrapper).Compressed; }
            set { ((WivF1Channel)Wrapper).Compressed = value; }
        }

        /// <summary>
        /// Preescaler is copied from the setting's FrequencyPreescaler at the start of each
        /// UpateField method.
        /// </summary>
        public uint Preescaler
        {
            get { return ((WivF1Channel)Wrapper).Preescaler; }
            set { ((WivF1Channel)Wrapper).Preescaler = value; }
        }

        /// <summary>
        /// DecimationPreescaler is set only in the FW branches, from the A-scan acquisition
        /// settings.
        /// </summary>
        public uint DecimationPreescaler
        {
            get { return ((WivF1Channel)Wrapper).DecimationPreescaler; }
            set { ((WivF1Channel)Wrapper).DecimationPreescaler = value; }
        }

        public bool _8BitsMode
        {
            get { return ((WivF1Channel)Wrapper)._8BitsMode; }
            set { ((WivF1Channel)Wrapper)._8BitsMode = value; }
        }

        public bool Unsigned
        {
            get { return ((WivF1Channel)Wrapper).Unsigned; }
            set { ((WivF1Channel)Wrapper).Unsigned = value; }
        }

        /// <summary>
        /// Assigning a setting does not recompute anything; the caller must run
        /// UpatePropertiesFromSettings or UpateFieldFromSetting afterwards. Assigning null clears
        /// the id to 0, and every dispatch switch then fails or returns early on the null
        /// reference.
        /// </summary>
        public ivSetting SettingRX
        {
            get { return m_setting_rx; }
            set
            {
                m_setting_rx = value;

                // The stored id is the setting's own Id, the same value Serialize writes.
                m_setting_rx_id = value != null ? (uint)value.Id : 0u;
            }
        }

        /// <summary>
        /// Same pattern as SettingRX; null stores id 0. The FPRHF1 and FPA128M field updates cast
        /// this setting to their own setting class, so a non-null value must be of that class.
        /// </summary>
        public ivSetting SettingTX
        {
            get { return m_setting_tx; }
            set
            {
                m_setting_tx = value;
                m_setting_tx_id = value != null ? (uint)value.Id : 0u;
            }
        }

        /// <summary>
        /// FramesACQFlow and the frame counters below are read and written on the wrapper;
        /// ResetFramesDataFlows and ResetFramesLoses clear them there.
        /// </summary>
        public override double FramesACQFlow
        {
            get
            {
                return ((WivF1Channel)Wrapper).FramesACQFlow;
            }
            set
            {
                ((WivF1Channel)Wrapper).FramesACQFlow = value;
            }
        }

        public override double FramesRXACQFlow
        {
            get
            {
                return ((WivF1Channel)Wrapper).FramesRXACQFlow;
            }
            set
            {
                ((WivF1Channel)Wrapper).FramesRXACQFlow = value;
            }
        }

        public double FramesACQSpeed
        {
            get
            {
                return ((WivF1Channel)Wrapper).FramesACQSpeed;
            }
            set
            {
                ((WivF1Channel)Wrapper).FramesACQSpeed = value;
            }
        }

        public uint FramesACQ
        {
            get
            {
                return ((WivF1Channel)Wrapper).FramesACQ;
            }
            set
            {
                ((WivF1Channel)Wrapper).FramesACQ = value;
            }
        }

        public uint LastAcqFrame
        {
            get
            {
                return ((WivF1Channel)Wrapper).LastAcqFrame;
            }
            set
            {
                ((WivF1Channel)Wrapper).LastAcqFrame = value;
            }
        }

        public uint LastLostFrame
        {
            get
            {
                return ((WivF1Channel)Wrapper).LastLostFrame;
            }
            set
            {
                ((WivF1Channel)Wrapper).LastLostFrame = value;
            }
        }

        public uint LostAcqFrames
        {
            get
            {
                return ((WivF1Channel)Wrapper).LostAcqFrames;
            }
            set
            {
                ((WivF1Channel)Wrapper).LostAcqFrames = value;
            }
        }

        #endregion

        #region Packs
        /// <summary>
        /// Returns the live list, so changes made by callers are what UpateEncoders and
        /// CreateEnconderMapByMAC see next.
        /// </summary>
        public List<ivF1EncoderInBoard> Encoders
        {
            get { return m_encoders; }
        }

        /// <summary>
        /// No duplicate check: adding the same entry twice counts it twice in UpateEncoders and
        /// advances the map offset twice in CreateEnconderMapByMAC.
        /// </summary>
        public void AddEncoder(ivF1EncoderInBoard encoder)
        {
            m_encoders.Add(encoder);
        }

        public void ClearEncoders()
        {
            m_encoders.Clear();
        }

        /// <summary>
        /// Only increments the counter; nothing else in this class reacts to it.
        /// </summary>
        public void AddVirtualEncoder()
        {
            m_virtual_encoders++;
        }

        public void ClearVirtualEncoders()
        {
            m_virtual_encoders = 0;
        }

        /// <summary>
        /// Live list shared with the two map builders and UpateDigitalInputs.
        /// </summary>
        public List<ivF1DigitalInputInBoard> DigitalInputs
        {
            get { return m_digital_inputs; }
        }

        /// <summary>
        /// No duplicate check; CreatesDigitalInputsFrameInfo keeps the first entry for a repeated
        /// Input.Id but still advances its bit counter for the repeat.
        /// </summary>
        public void AddDigitalInput(ivF1DigitalInputInBoard input)
        {
            m_digital_inputs.Add(input);
        }

        public void ClearDigitalInputs()
        {
            m_digital_inputs.Clear();
        }

        #endregion

        #region Updating Settings

        /// <summary>
        /// Called from the AT branches of the UpateField methods after m_posttrigger and
        /// SamplingFrequency are set, since the gate positions depend on both. m_setting_rx must
        /// not be null; module types outside the switch leave gates and sample count unchanged.
        /// </summary>
        public void UpdateGatesField(bool reset_calibration)
        {
            switch (m_setting_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    UpdateGatesFieldFromFPR8Setting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    UpdateGatesFieldFromFPR8ASetting(reset_calibration);
                    break;

                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    UpdateGatesFieldFromFTT2Setting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    UpdateGatesFieldFromFPRHF1Setting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    UpdateGatesFieldFromFPA128MSetting(reset_calibration);
                    break;
            }
        }

        /// <summary>
        /// Three steps. First, scan enabled gates for the smallest Start and largest End, in
        /// samples. Second, derive NSamples and DelayRF from that span and, on reset, set
        /// CalFirstSampleAcquisition. Third, rewrite each hardware gate's sound-path limits and
        /// thresholds. Example: enabled gates 100..300 and 250..500 give delay 100 and NSamples
        /// 401.
        /// </summary>
        private void UpdateGatesFieldFromFPR8Setting(bool reset_calibration)
        {
            ivSettingFPR8 setting = (ivSettingFPR8)m_setting_rx;

            // eval  gates limits
            uint delay_rf = UInt32.MaxValue;
            uint nsamples = 0;

            // Disabled gates are skipped, so they do not widen the acquired span.
            for (int g = 0; g < setting.Gates.Count; g++)
            {
                if (setting.Gates[g].Enable)
                {
                    if (setting.Gates[g].Start < delay_rf)
                        delay_rf = setting.Gates[g].Start;
                    if (setting.Gates[g].End > nsamples)
                        nsamples = setting.Gates[g].End;
                }
            }
            // No enabled gate leaves delay_rf at UInt32.MaxValue; an all-zero End leaves nsamples
            // 0. Either case falls back to delay 0 and NSamples 2.
            if (delay_rf == UInt32.MaxValue || nsamples == 0)
            {
                delay_rf = 0;
                nsamples = 100;
                NSamples = 2;
            }
            else
            {
                NSamples = nsamples - delay_rf + 1;
            }

            // The calibration anchor is the first gated sample, shifted by the rounded-up
            // post-trigger when the interface gate is off. Example: delay 100, m_posttrigger 12.4
            // gives 113.
            if (reset_calibration)
            {
                CalFirstSampleAcquisition = delay_rf;

                if (!setting.InterfaceGate.Enable)
                    CalFirstSampleAcquisition += (int)Math.Ceiling(m_posttrigger);
            }

            DelayRF = (int)delay_rf; // change in the system

            // With the interface gate enabled the gate positions are not offset by the
            // post-trigger, matching the anchor rule above.
            double gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;


            // Gate limits are converted through SampleToSoundPath without the post-trigger origin,
            // so they use CalSoundPathOrigin plus the extra delay. Example: Start 200,
            // post-trigger 60, resolution 0.5, origin 0 gives 130.
            for (int g = 0; g < GatesHWCount; g++)
            {
                mutGate gate = GatesHW(g);

                gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);
                // BOTH gives symmetric thresholds (T and -T), NEGATIVE gives 0 and -T, POSITIVE
                // and any other value give T and 0. Example: Threshold 40 with BOTH gives 40 and
                // -40.
                switch (setting.Gates[g].Polarity)
                {
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        gate.Polarity = mutGate.PolarityType.BOTH;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        gate.Polarity = mutGate.PolarityType.NEGATIVE;
                        gate.UpperThreshold = 0;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                    default:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Same three steps as the FPR8 variant, reading an ivSettingFPR8A. Example: enabled gates
        /// 50..120 and 80..400 give delay 50 and NSamples 351; with post-trigger 3.2 and the
        /// interface gate off, a reset anchor becomes 54.
        /// </summary>
        private void UpdateGatesFieldFromFPR8ASetting(bool reset_calibration)
        {
            ivSettingFPR8A setting = (ivSettingFPR8A)m_setting_rx;

            // eval  gates limits
            uint delay_rf = UInt32.MaxValue;
            uint nsamples = 0;

            for (int g = 0; g < setting.Gates.Count; g++)
            {
                if (setting.Gates[g].Enable)
                {
                    if (setting.Gates[g].Start < delay_rf)
                        delay_rf = setting.Gates[g].Start;
                    if (setting.Gates[g].End > nsamples)
                        nsamples = setting.Gates[g].End;
                }
            }
            // No enabled gate, or an End of 0, falls back to delay 0 and NSamples 2.
            if (delay_rf == UInt32.MaxValue || nsamples == 0)
            {
                delay_rf = 0;
                nsamples = 100;
                NSamples = 2;
            }
            else
            {
                NSamples = nsamples - delay_rf + 1;
            }

            if (reset_calibration)
            {
                CalFirstSampleAcquisition = delay_rf;

                if (!setting.InterfaceGate.Enable)
                    CalFirstSampleAcquisition += (int)Math.Ceiling(m_posttrigger);
            }

            DelayRF = (int)delay_rf; // change in the system

            double gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;


            for (int g = 0; g < GatesHWCount; g++)
            {
                mutGate gate = GatesHW(g);

                gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);
                // The FPR8A gates use the FPR8 polarity enum; the mapping to thresholds is the
                // same.
                switch (setting.Gates[g].Polarity)
                {
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        gate.Polarity = mutGate.PolarityType.BOTH;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        gate.Polarity = mutGate.PolarityType.NEGATIVE;
                        gate.UpperThreshold = 0;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                    default:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Same three steps for an ivSettingFTT2. Example: one enabled gate 0..999 gives delay 0
        /// and NSamples 1000.
        /// </summary>
        private void UpdateGatesFieldFromFTT2Setting(bool reset_calibration)
        {
            ivSettingFTT2 setting = (ivSettingFTT2)m_setting_rx;

            // eval  gates limits
            uint delay_rf = UInt32.MaxValue;
            uint nsamples = 0;

            for (int g = 0; g < setting.Gates.Count; g++)
            {
                if (setting.Gates[g].Enable)
                {
                    if (setting.Gates[g].Start < delay_rf)
                        delay_rf = setting.Gates[g].Start;
                    if (setting.Gates[g].End > nsamples)
                        nsamples = setting.Gates[g].End;
                }
            }
            // Fallback when no gate is enabled: delay 0, NSamples 2.
            if (delay_rf == UInt32.MaxValue || nsamples == 0)
            {
                delay_rf = 0;
                nsamples = 100;
                NSamples = 2;
            }
            else
            {
                NSamples = nsamples - delay_rf + 1;
            }

            if (reset_calibration)
            {
                CalFirstSampleAcquisition = delay_rf;

                if (!setting.InterfaceGate.Enable)
                    CalFirstSampleAcquisition += (int)Math.Ceiling(m_posttrigger);
            }

            DelayRF = (int)delay_rf; // change in the system

            double gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;


            for (int g = 0; g < GatesHWCount; g++)
            {
                mutGate gate = GatesHW(g);

                gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);
                switch (setting.Gates[g].Polarity)
                {
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        gate.Polarity = mutGate.PolarityType.BOTH;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        gate.Polarity = mutGate.PolarityType.NEGATIVE;
                        gate.UpperThreshold = 0;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                    default:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Same three steps for an ivSettingFPRHF1. m_posttrigger here is scaled against 2000
        /// rather than 62.5 by the FPRHF1 field update, so the offsets added to gate positions come
        /// from that scale.
        /// </summary>
        private void UpdateGatesFieldFromFPRHF1Setting(bool reset_calibration)
        {
            ivSettingFPRHF1 setting = (ivSettingFPRHF1)m_setting_rx;

            // eval  gates limits
            uint delay_rf = UInt32.MaxValue;
            uint nsamples = 0;

            for (int g = 0; g < setting.Gates.Count; g++)
            {
                if (setting.Gates[g].Enable)
                {
                    if (setting.Gates[g].Start < delay_rf)
                        delay_rf = setting.Gates[g].Start;
                    if (setting.Gates[g].End > nsamples)
                        nsamples = setting.Gates[g].End;
                }
            }
            // Fallback when no gate is enabled: delay 0, NSamples 2.
            if (delay_rf == UInt32.MaxValue || nsamples == 0)
            {
                delay_rf = 0;
                nsamples = 100;
                NSamples = 2;
            }
            else
            {
                NSamples = nsamples - delay_rf + 1;
            }

            if (reset_calibration)
            {
                CalFirstSampleAcquisition = delay_rf;

                if (!setting.InterfaceGate.Enable)
                    CalFirstSampleAcquisition += (int)Math.Ceiling(m_posttrigger);
            }
            DelayRF = (int)delay_rf; // change in the system
            double gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;
            for (int g = 0; g < GatesHWCount; g++)
            {
                mutGate gate = GatesHW(g);

                gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);
                switch (setting.Gates[g].Polarity)
                {
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        gate.Polarity = mutGate.PolarityType.BOTH;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        gate.Polarity = mutGate.PolarityType.NEGATIVE;
                        gate.UpperThreshold = 0;
                        gate.LowerThreshold = -setting.Gates[g].Threshold;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                    default:
                        gate.Polarity = mutGate.PolarityType.POSITIVE;
                        gate.UpperThreshold = setting.Gates[g].Threshold;
                        gate.LowerThreshold = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Differs from the other gate updates: gates come from the RX focal law of m_shot rather
        /// than the setting; the reset anchor is delay plus m_posttrigger, not rounded and not
        /// gated by the interface gate; the loop covers at most the smaller of the focal law's
        /// maximum gate count and GatesHWCount and skips null gates. Example: delay 200,
        /// post-trigger 8.5 gives anchor 208.5.
        /// </summary>
        private void UpdateGatesFieldFromFPA128MSetting(bool reset_calibration)
        {
            // TryCreate may return null; when it does, gate limits fall back to SampleToSoundPath
            // with the post-trigger added.
            var helper = ivF1SoundPathHelper.TryCreate(this);
            
            ivSettingFPA128M setting = (ivSettingFPA128M)m_setting_rx;

            // eval  gates limits
            uint delay_rf = UInt32.MaxValue;
            uint nsamples = 0;
            // m_shot must be set and its FocalLawRX must be an ivF1FocalLaw; the cast with "as"
            // gives null otherwise and the next member access throws.
            ivFPA128MFocalLaw fl = (m_shot.FocalLawRX as ivF1FocalLaw).FocalLaw;
            for (int g = 0; g < fl.Gates.Count; g++)
            {
                if (fl.Gates[g].Enable)
                {
                    if (fl.Gates[g].Start < delay_rf)
                        delay_rf = fl.Gates[g].Start;
                    if (fl.Gates[g].End > nsamples)
                        nsamples = fl.Gates[g].End;
                }
            }
            if (delay_rf == UInt32.MaxValue || nsamples == 0)
            {
                delay_rf = 0;
                nsamples = 100;
                NSamples = 2;
            }
            else
            {
                NSamples = nsamples - delay_rf + 1;
            }

            if (reset_calibration)
            {
                CalFirstSampleAcquisition = delay_rf + m_posttrigger;
            }

            DelayRF = (int)delay_rf; //change in the system

            // Limiting the loop keeps the index inside both the focal law's gate list and the
            // hardware gate list.
            int limit = Math.Min((int)fl.GetMaxNumGates(), this.GatesHWCount);
            for (int g = 0; g < limit; g++)
            {
                mutGate gate = GatesHW(g);
                if (gate != null)
                {
                    if (helper != null)
                    {
                        gate.Start = helper.F1AscanSamplesFromTriggerToAscanRealUnits(fl.Gates[g].Start);
                        gate.End = helper.F1AscanSamplesFromTriggerToAscanRealUnits(fl.Gates[g].End);
                    }
                    else
                    {
                        gate.Start = SampleToSoundPath(m_posttrigger + fl.Gates[g].Start);
                        gate.End = SampleToSoundPath(m_posttrigger + fl.Gates[g].End);
                    }

                    switch (fl.Gates[g].Polarity)
                    {
                        case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                            gate.Polarity = mutGate.PolarityType.BOTH;
                            gate.UpperThreshold = fl.Gates[g].Threshold;
                            gate.LowerThreshold = -fl.Gates[g].Threshold;
                            break;
                        case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                            gate.Polarity = mutGate.PolarityType.NEGATIVE;
                            gate.UpperThreshold = 0;
                            gate.LowerThreshold = -fl.Gates[g].Threshold;
                            break;
                        case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                            gate.Polarity = mutGate.PolarityType.POSITIVE;
                            gate.UpperThreshold = fl.Gates[g].Threshold;
                            gate.LowerThreshold = 0;
                            break;
                        default:
                            gate.Polarity = mutGate.PolarityType.POSITIVE;
                            gate.UpperThreshold = fl.Gates[g].Threshold;
                            gate.LowerThreshold = 0;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds DACHW from the setting's DAC table for four module types; module types without
        /// a case, such as FPRHF1, leave DACHW as it was. m_setting_rx must not be null.
        /// </summary>
        public void UpdateDAC()
        {
            switch (m_setting_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    UpdateDACFromFPR8Setting();
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    UpdateDACFromFPR8ASetting();
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    UpdateDACFromFTT2Setting();
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    UpdateDACFromFPA128MSetting();
                    break;
            }
        }

        /// <summary>
        /// Clears DACHW and adds one point per DAC entry. Each time is scaled by SamplingFrequency
        /// / 62.5, shifted back by the A-scan start and converted with considerPosttrigger true, so
        /// positions are relative to SoundPathOrigin. Example: SamplingFrequency 125 gives factor
        /// 2; Time 300, start 100 give sample 500. Gain 125 becomes 12.5. Must run after the
        /// calibration and SamplingFrequency are updated.
        /// </summary>
        private void UpdateDACFromFPR8Setting()
        {
            ivSettingFPR8 setting = (ivSettingFPR8)m_setting_rx;
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            DACHW.Clear();
            for (uint p = 0; p < setting.DAC.PointsNumber; p++)
            {
                WDACFPR8_POINT point = setting.DAC.GetPoint(p);
                DACHW.AddPoint(SampleToSoundPath((point.Time) * fsampling - setting.AcqASCAN.Start, true), point.Gain / 10.0);
            }

            // Enable, mode and reference level are copied as-is; gain limits are fixed at plus and
            // minus 80.
            DACHW.Actived = setting.DAC.Enable;
            DACHW.Mode = (uint)setting.DAC.Mode;
            DACHW.ReferenceLevelLog = setting.DAC.ReferenceLevel;
            DACHW.UpperGain = 80.0;
            DACHW.LowerGain = -80.0;
        }

        /// <summary>
        /// Same rebuild for an ivSettingFPR8A. Example: SamplingFrequency 62.5 gives factor 1; Time
        /// 150 with A-scan start 40 gives sample 110, converted relative to SoundPathOrigin.
        /// </summary>
        private void UpdateDACFromFPR8ASetting()
        {
            ivSettingFPR8A setting = (ivSettingFPR8A)m_setting_rx;
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            DACHW.Clear();
            for (uint p = 0; p < setting.DAC.PointsNumber; p++)
            {
                WDACFPR8_POINT point = setting.DAC.GetPoint(p);
                DACHW.AddPoint(SampleToSoundPath((point.Time) * fsampling - setting.AcqASCAN.Start, true), point.Gain / 10.0);
            }

            DACHW.Actived = setting.DAC.Enable;
            DACHW.Mode = (uint)setting.DAC.Mode;
            DACHW.ReferenceLevelLog = setting.DAC.ReferenceLevel;
            DACHW.UpperGain = 80.0;
            DACHW.LowerGain = -80.0;
        }

        /// <summary>
        /// Same rebuild for an ivSettingFTT2, using its own DAC table and A-scan start.
        /// </summary>
        private void UpdateDACFromFTT2Setting()
        {
            ivSettingFTT2 setting = (ivSettingFTT2)m_setting_rx;
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            DACHW.Clear();
            for (uint p = 0; p < setting.DAC.PointsNumber; p++)
            {
                WDACFPR8_POINT point = setting.DAC.GetPoint(p);
                DACHW.AddPoint(SampleToSoundPath((point.Time) * fsampling - setting.AcqASCAN.Start, true), point.Gain / 10.0);
            }

            DACHW.Actived = setting.DAC.Enable;
            DACHW.Mode = (uint)setting.DAC.Mode;
            DACHW.ReferenceLevelLog = setting.DAC.ReferenceLevel;
            DACHW.UpperGain = 80.0;
            DACHW.LowerGain = -80.0;
        }

        /// <summary>
        /// Same rebuild for an ivSettingFPA128M, but the start offset comes from the active focal
        /// law of the setting's physical channel, and the reference level is copied to both the
        /// logarithmic and the linear reference.
        /// </summary>
        private void UpdateDACFromFPA128MSetting()
        {
            ivSettingFPA128M setting = (ivSettingFPA128M)m_setting_rx;
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            DACHW.Clear();
            for (uint p = 0; p < setting.DAC.PointsNumber; p++)
            {
                WDACFPR8_POINT point = setting.DAC.GetPoint(p);
                DACHW.AddPoint(SampleToSoundPath((point.Time) * fsampling - setting.PhysicalChannel.ActiveFocalLaw.FocalLaw.AcqASCAN.Start, true), point.Gain / 10.0);
            }

            DACHW.Actived = setting.DAC.Enable;
            DACHW.Mode = (uint)setting.DAC.Mode;
            DACHW.ReferenceLevelLog = setting.DAC.ReferenceLevel;
            DACHW.ReferenceLevelLinear = setting.DAC.ReferenceLevel;
            DACHW.UpperGain = 80.0;
            DACHW.LowerGain = -80.0;
        }


        /// <summary>
        /// Returns with nothing changed when SettingRX is null. Otherwise it sets the wave type to
        /// RF, refreshes NCoordinates and NDigitalInputs, optionally resets origin to 0 and
        /// resolution to 1, and resets the compression factor, prescaler factor and previous
        /// frequency so the module code scales from neutral values. calibration_mode forces NEchoes
        /// to 72 in FW and AT.
        /// </summary>
        public void UpatePropertiesFromSettings(mutObjectFactory factory_object, bool calibration_mode, bool reset_calibration)
        {
            if (m_setting_rx == null)
                return;
            Wave = WaveType.UT_RF;
            UpateEncoders();
            UpateDigitalInputs();

            // The reset happens before dispatch because the module methods multiply
            // CalSoundPathResolution in place; without it their factors would stack on the old
            // calibration.
            if (reset_calibration)
            {
                CalSoundPathOrigin = 0.0;
                CalSoundPathResolution = 1.0;
            }

            CurrentFactorCompression = 1.0;
            CurrentFactorPreescaler = 1.0;
            CurrentFrequency = -1;
            // Module types outside this switch get only the common steps above.
            switch (SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    UpdatePropertiesFromFPR8Setting(factory_object, calibration_mode, reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    UpdatePropertiesFromFPR8ASetting(factory_object, calibration_mode, reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    UpdatePropertiesFromFTT2Setting(factory_object, calibration_mode, reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    UpdatePropertiesFromFPRHF1Setting(factory_object, calibration_mode, reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    UpdatePropertiesFromFPA128MSetting(factory_object, calibration_mode, reset_calibration);
                    break;

            }
        }

        /// <summary>
        /// On reset in RAW, the resolution is first scaled by 125 / FrequencyPreescaler / 62.5
        /// (preescaler 4 gives 0.5); the field update then applies the compression factor on top.
        /// After the field update and UpdateDAC, hardware gates are cleared and recreated from the
        /// setting for FW and AT; in RAW they stay cleared.
        /// </summary>
        private void UpdatePropertiesFromFPR8Setting(mutObjectFactory factory_object, bool calibration_mode, bool reset_calibration)
        {
            ivSettingFPR8 setting = (ivSettingFPR8)m_setting_rx;

            double gate_post_trigger;

            switch (Technique)
            {
                case TechniqueType.RAW:

                    if (reset_calibration)
                        CalSoundPathResolution *= (125.0 / setting.FrequencyPreescaler / 62.5);

                    break;

                case TechniqueType.FW:
                case TechniqueType.AT:

                    break;
            }
            // Sets NSamples, frequencies, post-trigger, amplitude range and, in AT, DelayRF and
            // the anchor; the gate rebuild below needs m_posttrigger from this call.
            UpateFieldFromFPR8Setting(reset_calibration);
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            UpdateDAC();
            // Gates written by UpdateGatesField during the AT field update are discarded here and
            // recreated from the factory; NSamples, DelayRF and the calibration anchor it set are
            // kept.
            this.GatesHWClear();

            switch (Technique)
            {
                case TechniqueType.FW:
                case TechniqueType.AT:

                    uint nechoes = 0;

                    // Same post-trigger rule as UpdateGatesField: no offset when the interface
                    // gate is enabled.
                    gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;

                    for (int g = 0; g < setting.Gates.Count; g++)
                    {
                        // Every setting gate gets a new hardware gate, enabled or not, so gate
                        // indices stay aligned with setting.Gates.
                        mutGate gate = factory_object.CreateGate();
                        gate.EnableHW = setting.Gates[g].Enable;
                        // EchoesNumber is the setting's extra echo count plus one; only enabled
                        // gates add it to the total. Example: enabled gates with 0 and 2 extra
                        // echoes and a disabled one with 1 give a total of 4.
                        gate.EchoesNumber = (uint)(setting.Gates[g].NumberOfEchoes + 1);
                        if (gate.EnableHW)
                            nechoes += gate.EchoesNumber;

                        gate.Color = setting.Gates[g].Color;
                        gate.Fill = setting.Gates[g].Fill;
                        gate.FillColor = setting.Gates[g].FillColor;

                        gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                        gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);

                        switch (setting.Gates[g].Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                gate.Polarity = mutGate.PolarityType.BOTH;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                gate.Polarity = mutGate.PolarityType.NEGATIVE;
                                gate.UpperThreshold = 0;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                            default:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                        }

                        GatesHWAdd(gate);
                    }
                    // In calibration mode NEchoes is a fixed 72 regardless of the gates; otherwise
                    // it is the echo total of enabled gates.
                    if (calibration_mode)
                        NEchoes = 72;
                    else
                        NEchoes = nechoes;
                    break;
            }
        }

        /// <summary>
        /// Same flow as the FPR8 variant for an ivSettingFPR8A: RAW scaling on reset, field update,
        /// DAC rebuild, gate clear, then gate recreation with echo totals for FW and AT.
        /// </summary>
        private void UpdatePropertiesFromFPR8ASetting(mutObjectFactory factory_object, bool calibration_mode, bool reset_calibration)
        {
            ivSettingFPR8A setting = (ivSettingFPR8A)m_setting_rx;

            double gate_post_trigger;

            switch (Technique)
            {
                case TechniqueType.RAW:

                    // Example: FrequencyPreescaler 1 gives a factor of 2 on the reset resolution.
                    if (reset_calibration)
                        CalSoundPathResolution *= (125.0 / setting.FrequencyPreescaler / 62.5);

                    break;

                case TechniqueType.FW:
                case TechniqueType.AT:

                    break;
            }
            UpateFieldFromFPR8ASetting(reset_calibration);
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            UpdateDAC();
            this.GatesHWClear();

            switch (Technique)
            {
                case TechniqueType.FW:
                case TechniqueType.AT:

                    uint nechoes = 0;

                    // Gate positions skip the post-trigger offset when the interface gate is
                    // enabled.
                    gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;

                    for (int g = 0; g < setting.Gates.Count; g++)
                    {
                        mutGate gate = factory_object.CreateGate();
                        gate.EnableHW = setting.Gates[g].Enable;
                        gate.EchoesNumber = (uint)(setting.Gates[g].NumberOfEchoes + 1);
                        if (gate.EnableHW)
                            nechoes += gate.EchoesNumber;

                        gate.Color = setting.Gates[g].Color;
                        gate.Fill = setting.Gates[g].Fill;
                        gate.FillColor = setting.Gates[g].FillColor;

                        gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                        gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);

                        switch (setting.Gates[g].Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                gate.Polarity = mutGate.PolarityType.BOTH;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                gate.Polarity = mutGate.PolarityType.NEGATIVE;
                                gate.UpperThreshold = 0;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                            default:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                        }

                        GatesHWAdd(gate);
                    }
                    if (calibration_mode)
                        NEchoes = 72;
                    else
                        NEchoes = nechoes;
                    break;
            }
        }

        /// <summary>
        /// Same flow for an ivSettingFTT2, with the FPR8 polarity enum for its gates.
        /// </summary>
        private void UpdatePropertiesFromFTT2Setting(mutObjectFactory factory_object, bool calibration_mode, bool reset_calibration)
        {
            ivSettingFTT2 setting = (ivSettingFTT2)m_setting_rx;

            double gate_post_trigger;

            switch (Technique)
            {
                case TechniqueType.RAW:

                    // Example: FrequencyPreescaler 2 gives 125 / 2 / 62.5 = 1, so the reset
                    // resolution is unchanged.
                    if (reset_calibration)
                        CalSoundPathResolution *= (125.0 / setting.FrequencyPreescaler / 62.5);

                    break;

                case TechniqueType.FW:
                case TechniqueType.AT:

                    break;
            }
            UpateFieldFromFTT2Setting(reset_calibration);
            double fsampling = SamplingFrequency / 62.5;//MSamp/s
            UpdateDAC();
            this.GatesHWClear();

            switch (Technique)
            {
                case TechniqueType.FW:
                case TechniqueType.AT:

                    uint nechoes = 0;

                    gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;

                    for (int g = 0; g < setting.Gates.Count; g++)
                    {
                        mutGate gate = factory_object.CreateGate();
                        gate.EnableHW = setting.Gates[g].Enable;
                        gate.EchoesNumber = (uint)(setting.Gates[g].NumberOfEchoes + 1);
                        if (gate.EnableHW)
                            nechoes += gate.EchoesNumber;

                        gate.Color = setting.Gates[g].Color;
                        gate.Fill = setting.Gates[g].Fill;
                        gate.FillColor = setting.Gates[g].FillColor;

                        gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                        gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);

                        switch (setting.Gates[g].Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                gate.Polarity = mutGate.PolarityType.BOTH;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                gate.Polarity = mutGate.PolarityType.NEGATIVE;
                                gate.UpperThreshold = 0;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                            default:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                        }

                        GatesHWAdd(gate);
                    }
                    if (calibration_mode)
                        NEchoes = 72;
                    else
                        NEchoes = nechoes;
                    break;
            }
        }

        /// <summary>
        /// FPRHF1 uses 2000 and 125 in its RAW scale instead of 125 and 62.5, and this path does
        /// not call UpdateDAC. Otherwise gates and echo totals are rebuilt as in the other modules.
        /// </summary>
        private void UpdatePropertiesFromFPRHF1Setting(mutObjectFactory factory_object, bool calibration_mode, bool reset_calibration)
        {
            ivSettingFPRHF1 setting = (ivSettingFPRHF1)m_setting_rx;

            double gate_post_trigger;

            switch (Technique)
            {
                case TechniqueType.RAW:

                    // Example: FrequencyPreescaler 8 gives 2000 / 8 / 125 = 2.
                    if (reset_calibration)
                        CalSoundPathResolution *= (2000.0 / setting.FrequencyPreescaler / 125.0);

                    break;

                case TechniqueType.FW:
                case TechniqueType.AT:

                    break;
            }
            UpateFieldFromFPRHF1Setting(reset_calibration);
            double fsampling = SamplingFrequency / 2000.0;//MSamp/s
            this.GatesHWClear();

            switch (Technique)
            {
                case TechniqueType.FW:
                case TechniqueType.AT:


                    uint nechoes = 0;

                    gate_post_trigger = setting.InterfaceGate.Enable ? 0 : m_posttrigger;

                    for (int g = 0; g < setting.Gates.Count; g++)
                    {
                        mutGate gate = factory_object.CreateGate();
                        gate.EnableHW = setting.Gates[g].Enable;
                        gate.EchoesNumber = (uint)(setting.Gates[g].NumberOfEchoes + 1);
                        if (gate.EnableHW)
                            nechoes += gate.EchoesNumber;

                        gate.Color = setting.Gates[g].Color;
                        gate.Fill = setting.Gates[g].Fill;
                        gate.FillColor = setting.Gates[g].FillColor;

                        gate.Start = SampleToSoundPath(gate_post_trigger + setting.Gates[g].Start);
                        gate.End = SampleToSoundPath(gate_post_trigger + setting.Gates[g].End);

                        switch (setting.Gates[g].Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                gate.Polarity = mutGate.PolarityType.BOTH;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                gate.Polarity = mutGate.PolarityType.NEGATIVE;
                                gate.UpperThreshold = 0;
                                gate.LowerThreshold = -setting.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                            default:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = setting.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                        }

                        GatesHWAdd(gate);
                    }
                    if (calibration_mode)
                        NEchoes = 72;
                    else
                        NEchoes = nechoes;
                    break;
            }
        }

        /// <summary>
        /// Gates and echo counts come from the RX focal law of m_shot rather than from the setting.
        /// When a sound-path helper can be created it converts gate limits; otherwise the
        /// post-trigger is added unconditionally, with no interface-gate check.
        /// </summary>
        private void UpdatePropertiesFromFPA128MSetting(mutObjectFactory factory_object, bool calibration_mode, bool reset_calibration)
        {
            var helper = ivF1SoundPathHelper.TryCreate(this);
            
            ivSettingFPA128M setting = (ivSettingFPA128M)m_setting_rx;
            ivFPA128MFocalLaw fpa128mFL;

            switch (Technique)
            {
                case TechniqueType.RAW:

                    if (reset_calibration)
                        CalSoundPathResolution *= (125.0 / setting.FrequencyPreescaler / 62.5);

                    break;

                case TechniqueType.FW:
                case TechniqueType.AT:

                    break;
            }

            UpateFieldFromFPA128MSetting(reset_calibration);
            double fsampling = SamplingFrequency / 62.5;//MSamp/s


            UpdateDAC();
            this.GatesHWClear();


            // Read after the field update, which also depends on m_shot; both need FocalLawRX to
            // be an ivF1FocalLaw.
            fpa128mFL = (m_shot.FocalLawRX as ivF1FocalLaw).FocalLaw;

            switch (Technique)
            {
                case TechniqueType.FW:
                case TechniqueType.AT:


                    uint nechoes = 0;


                    for (int g = 0; g < fpa128mFL.Gates.Count; g++)
                    {
                        mutGate gate = factory_object.CreateGate();
                        gate.EnableHW = fpa128mFL.Gates[g].Enable;
                        gate.EchoesNumber = (uint)(fpa128mFL.Gates[g].NumberOfEchoes + 1);
                        if (gate.EnableHW)
                            nechoes += gate.EchoesNumber;

                        gate.Color = fpa128mFL.Gates[g].Color;
                        gate.Fill = fpa128mFL.Gates[g].Fill;
                        gate.FillColor = fpa128mFL.Gates[g].FillColor;

                        // The helper branch and the fallback must agree on units, since both write
                        // gate.Start and gate.End in sound path.
                        if (helper != null)
                        {
                            gate.Start = helper.F1AscanSamplesFromTriggerToAscanRealUnits(fpa128mFL.Gates[g].Start);
                            gate.End = helper.F1AscanSamplesFromTriggerToAscanRealUnits(fpa128mFL.Gates[g].End);   
                        }
                        else
                        {
                            gate.Start = SampleToSoundPath(m_posttrigger + fpa128mFL.Gates[g].Start);
                            gate.End = SampleToSoundPath(m_posttrigger + fpa128mFL.Gates[g].End);                            
                        }

                        switch (fpa128mFL.Gates[g].Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                gate.Polarity = mutGate.PolarityType.BOTH;
                                gate.UpperThreshold = fpa128mFL.Gates[g].Threshold;
                                gate.LowerThreshold = -fpa128mFL.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                gate.Polarity = mutGate.PolarityType.NEGATIVE;
                                gate.UpperThreshold = 0;
                                gate.LowerThreshold = -fpa128mFL.Gates[g].Threshold;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = fpa128mFL.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                            default:
                                gate.Polarity = mutGate.PolarityType.POSITIVE;
                                gate.UpperThreshold = fpa128mFL.Gates[g].Threshold;
                                gate.LowerThreshold = 0;
                                break;
                        }

                        GatesHWAdd(gate);
                    }
                    if (calibration_mode)
                        NEchoes = 72;
                    else
                        NEchoes = nechoes;
                    break;
            }
        }


        #endregion

        #region Packs in mapping
        /// <summary>
        /// NCoordinates is the number of enabled encoder entries; virtual encoders are not added.
        /// </summary>
        public void UpateEncoders()
        {
            uint active_encoders = 0;
            foreach (ivF1EncoderInBoard encoder in Encoders)
                if (encoder.Encoder.Enable)
                    active_encoders++;
            NCoordinates = active_encoders;
        }

        /// <summary>
        /// Public entry to the field update alone; it reads SettingRX, so a null setting throws
        /// here. Called outside UpatePropertiesFromSettings, CurrentFrequency still holds the last
        /// sampling frequency, so FW and AT rescale the resolution when reset_calibration is set
        /// and the frequency changed.
        /// </summary>
        public void UpateFieldFromSetting(bool reset_calibration)
        {
            switch (SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    UpateFieldFromFPR8Setting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    UpateFieldFromFPR8ASetting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    UpateFieldFromFTT2Setting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    UpateFieldFromFPRHF1Setting(reset_calibration);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    UpateFieldFromFPA128MSetting(reset_calibration);
                    break;
            }
        }

        /// <summary>
        /// First maps the signal mode to the Logarithmic, Bipolar and Unsigned flags, then fills
        /// technique-specific values: FW takes the A-scan window, AT takes the gates, RAW takes the
        /// raw scan with compression. The amplitude origin, resolution and code range follow from
        /// the flags, the data width and the mode.
        /// </summary>
        private void UpateFieldFromFPR8Setting(bool reset_calibration)
        {
            ivSettingFPR8 setting = (ivSettingFPR8)m_setting_rx;

            Preescaler = setting.FrequencyPreescaler;
            double fsampling;
            // Only RF sets Bipolar; the three logarithmic modes set Logarithmic; every other
            // listed mode is unsigned linear. A mode outside the switch leaves the three flags as
            // they were.
            switch (setting.SignalMode)
            {
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
                    Logarithmic = false;
                    Bipolar = true;
                    Unsigned = false;
                    break;
                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;
            }

            switch (Technique)
            {
                case TechniqueType.FW:



                    // NSamples is the inclusive window length. Example: Start 1000, End 2999 give
                    // 2000.
                    NSamples = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
                    DecimationPreescaler = setting.AcqASCAN.Preescaler;

                    // Example: FrequencyPreescaler 2 gives 62.5; 1 gives 125.
                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    // Anchor on reset: A-scan start plus the post-trigger in samples rounded up,
                    // left out when the interface gate is enabled. Example: Start 100, PostTrigger
                    // 30, SamplingFrequency 125 gives 100 + 60 = 160.
                    if (reset_calibration)
                    {
                        CalFirstSampleAcquisition = (int)setting.AcqASCAN.Start;

                        if (!setting.InterfaceGate.Enable)
                            CalFirstSampleAcquisition += (int)Math.Ceiling(setting.PostTrigger * (SamplingFrequency / 62.5));
                    }

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 62.5;

                    // Skipped after UpatePropertiesFromSettings because CurrentFrequency is -1
                    // there; see CurrentFrequency.
                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    Compressed = setting.AcqASCAN.CompressionOn;
                    _8BitsMode = setting.AcqASCAN.Mode8BitsOn;

                    // Compressed data uses 10-bit codes: signed -512..511 with 100/512 per code,
                    // unsigned 0..1023 with 100/1024. The LOGARITHMIC mode starts at -100; the two
                    // logarithmic variants use an 80-wide scale from -80. Example: unsigned linear
                    // code 512 gives 50.
                    if (setting.AcqASCAN.CompressionOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                        else if (Unsigned)
                        {
                            // Example: LOGARITHMIC_FULL_WAVE, code 1023 gives -80 + 1023 * 80/1024
                            // = about -0.08.
                            switch (setting.SignalMode)
                            {
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                                    AmplitudeOrigin = -100.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                                    break;
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -10.0);
                                    break;

                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 10.0)) - 1;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                    }
                    else if (setting.AcqASCAN.Mode8BitsOn)
                    {
                        // 8-bit data: signed -128..127 with 100/128 per code, unsigned 0..255 with
                        // 100/256, with the same logarithmic origins as above. When neither flag
                        // is set, the signed layout is used.
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                                    AmplitudeOrigin = -100.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                    break;
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -8.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 255;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                    }
                    else
                    {
                        // 16-bit data: signed -32768..32767 with 100/32768 per code, unsigned
                        // 0..65535 with 100/65536.
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                                    AmplitudeOrigin = -100.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -16.0);
                                    break;
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -16.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -16.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 65535;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                    }

                    // The cast binds before the multiply, so Start is truncated to int and then
                    // doubled: Start 50 gives 100. The gate's own frequencies are fixed at 125
                    // regardless of the prescaler.
                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    // Zeroing after the anchor is computed keeps both consistent: neither includes
                    // the post-trigger when the interface gate is on.
                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    // Runs after NSamples is set, because it clamps the FFT window to NSamples.
                    AdjustFFTFilterWindow();

                    break;

                // AT sets frequency and post-trigger before UpdateGatesField, which reads both and
                // sets NSamples and DelayRF. The zeroing of m_posttrigger for the interface gate
                // comes after, but UpdateGatesField already ignores the post-trigger in that case.
                case TechniqueType.AT:

                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 62.5;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    UpdateGatesField(reset_calibration);

                    UpdateDAC();

                    // AT data is always on the 16-bit scale; unsigned AT codes stop at 32767, not
                    // 65535.
                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }
                    else if (Unsigned)
                    {
                        switch (setting.SignalMode)
                        {
                            case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                                AmplitudeOrigin = -100.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                                break;
                            case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -80.0;
                                AmplitudeResolution = 80.0 * Math.Pow(2.0, -15.0);
                                break;
                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 32767;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    break;

                // RAW reads the raw scan: NSamples is the length after compression and the
                // compression factor is the window length over NSamples. Example: window 0..3999
                // and length 1000 give factor 4, SamplingFrequency 15.625, DigitalizationFrequency
                // 62.5.
                case TechniqueType.RAW:

                    Active = setting.RawSCAN.Enable;
                    NSamples = setting.RawSCAN.LengthAfterCompression;

                    double factor = (setting.RawSCAN.End - setting.RawSCAN.Start + 1.0);

                    // The old factor is divided out before the new one is applied, so repeated RAW
                    // updates with reset do not stack factors.
                    if (reset_calibration)
                    {
                        CalSoundPathResolution /= CurrentFactorCompression;
                        CalSoundPathResolution *= (factor / NSamples);
                    }

                    CurrentFactorCompression = factor / NSamples;


                    SamplingFrequency = 62.5 / CurrentFactorCompression;
                    DigitalizationFrequency = 62.5;

                    m_posttrigger = 0.0;

                    // Anchor is the raw start in compressed samples. Example: Start 800, factor 4
                    // gives 200.
                    if (reset_calibration)
                        CalFirstSampleAcquisition = (int)(setting.RawSCAN.Start / CurrentFactorCompression);

                    // RAW redefines the flags from the mode: RF is signed, all else unsigned,
                    // overriding the first switch; Logarithmic is kept from that switch.
                    if (Technique == TechniqueType.RAW)
                        if (setting.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF)
                        {
                            Bipolar = true;
                            Unsigned = false;
                        }
                        else
                        {
                            Bipolar = false;
                            Unsigned = true;
                        }

                    // RAW data is on the 8-bit scale.
                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    else if (Unsigned)

                    {
                        switch (setting.SignalMode)
                        {
                            case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                                AmplitudeOrigin = -100.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                break;
                            case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -80.0;
                                AmplitudeResolution = 80.0 * Math.Pow(2.0, -8.0);
                                break;
                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 255;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }

                    break;
            }
        }

        /// <summary>
        /// Same structure as the FPR8 field update, using the FPR8A signal-mode enum. Example: FW
        /// with FrequencyPreescaler 4 gives SamplingFrequency 31.25, and PostTrigger 40 gives
        /// m_posttrigger 20.
        /// </summary>
        private void UpateFieldFromFPR8ASetting(bool reset_calibration)
        {
            ivSettingFPR8A setting = (ivSettingFPR8A)m_setting_rx;

            Preescaler = setting.FrequencyPreescaler;
            double fsampling;
            switch (setting.SignalMode)
            {
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:
                    Logarithmic = false;
                    Bipolar = true;
                    Unsigned = false;
                    break;
                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;
            }


            switch (Technique)
            {
                case TechniqueType.FW:



                    // Inclusive window: Start 0, End 511 give 512 samples.
                    NSamples = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
                    DecimationPreescaler = setting.AcqASCAN.Preescaler;

                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    if (reset_calibration)
                    {
                        // Example: Start 20, PostTrigger 10, SamplingFrequency 31.25 gives 20 +
                        // ceil(5) = 25, unless the interface gate is on.
                        CalFirstSampleAcquisition = (int)setting.AcqASCAN.Start;

                        if (!setting.InterfaceGate.Enable)
                            CalFirstSampleAcquisition += (int)Math.Ceiling(setting.PostTrigger * (SamplingFrequency / 62.5));
                    }

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 62.5;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    Compressed = setting.AcqASCAN.CompressionOn;
                    _8BitsMode = setting.AcqASCAN.Mode8BitsOn;

                    // Code ranges are the same as for FPR8: 10-bit compressed, 8-bit, or 16-bit,
                    // with the logarithmic origins -100 or -80.
                    if (setting.AcqASCAN.CompressionOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                    AmplitudeOrigin = -100.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -10.0);
                                    break;

                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 10.0)) - 1;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                    }
                    else if (setting.AcqASCAN.Mode8BitsOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                    AmplitudeOrigin = -100.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -8.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 255;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                    }
                    else
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                    AmplitudeOrigin = -100.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -16.0);
                                    break;
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -16.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -16.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 65535;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    AdjustFFTFilterWindow();

                    break;

                case TechniqueType.AT:

                    // As in FPR8, UpdateGatesField reads the post-trigger computed just above.
                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 62.5;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    UpdateGatesField(reset_calibration);

                    UpdateDAC();

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }
                    else if (Unsigned)
                    {
                        switch (setting.SignalMode)
                        {
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                AmplitudeOrigin = -100.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -80.0;
                                AmplitudeResolution = 80.0 * Math.Pow(2.0, -15.0);
                                break;
                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 32767;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    break;

                case TechniqueType.RAW:

                    Active = setting.RawSCAN.Enable;
                    NSamples = setting.RawSCAN.LengthAfterCompression;

                    // Example: window 100..2099 and length 500 give factor 4; a reset then divides
                    // the resolution by the old factor and multiplies by 4.
                    double factor = (setting.RawSCAN.End - setting.RawSCAN.Start + 1.0);

                    if (reset_calibration)
                    {
                        CalSoundPathResolution /= CurrentFactorCompression;
                        CalSoundPathResolution *= (factor / NSamples);
                    }

                    CurrentFactorCompression = factor / NSamples;


                    SamplingFrequency = 62.5 / CurrentFactorCompression;
                    DigitalizationFrequency = 62.5;

                    m_posttrigger = 0.0;

                    if (reset_calibration)
                        CalFirstSampleAcquisition = (int)(setting.RawSCAN.Start / CurrentFactorCompression);

                    if (Technique == TechniqueType.RAW)
                        if (setting.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF)
                        {
                            Bipolar = true;
                            Unsigned = false;
                        }
                        else
                        {
                            Bipolar = false;
                            Unsigned = true;
                        }

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    else if (Unsigned)

                    {
                        switch (setting.SignalMode)
                        {
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                                AmplitudeOrigin = -100.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                break;
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -80.0;
                                AmplitudeResolution = 80.0 * Math.Pow(2.0, -8.0);
                                break;
                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 255;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }

                    break;
            }
        }
        /// <summary>
        /// Same structure as the FPR8 field update for FTT2. FTT2 has no plain LOGARITHMIC mode,
        /// and its two logarithmic modes use a 180-wide scale starting at -180.
        /// </summary>
        private void UpateFieldFromFTT2Setting(bool reset_calibration)
        {
            ivSettingFTT2 setting = (ivSettingFTT2)m_setting_rx;

            Preescaler = setting.FrequencyPreescaler;
            double fsampling;
            // Only RF is signed; the two logarithmic modes set Logarithmic; the rest are unsigned
            // linear.
            switch (setting.SignalMode)
            {
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:
                    Logarithmic = false;
                    Bipolar = true;
                    Unsigned = false;
                    break;
                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;
            }

            switch (Technique)
            {
                case TechniqueType.FW:
                    NSamples = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
                    DecimationPreescaler = setting.AcqASCAN.Preescaler;

                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    if (reset_calibration)
                    {
                        CalFirstSampleAcquisition = (int)setting.AcqASCAN.Start;

                        if (!setting.InterfaceGate.Enable)
                            CalFirstSampleAcquisition += (int)Math.Ceiling(setting.PostTrigger * (SamplingFrequency / 62.5));
                    }

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 62.5;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    Compressed = setting.AcqASCAN.CompressionOn;
                    _8BitsMode = setting.AcqASCAN.Mode8BitsOn;

                    if (setting.AcqASCAN.CompressionOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                        else if (Unsigned)
                        {
                            // Example, compressed: code 1023 gives -180 + 1023 * 180/1024 = about
                            // -0.18.
                            switch (setting.SignalMode)
                            {
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -180.0;
                                    AmplitudeResolution = 180.0 * Math.Pow(2.0, -10.0);
                                    break;

                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 10.0)) - 1;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                    }
                    else if (setting.AcqASCAN.Mode8BitsOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                        else if (Unsigned)
                        {
                            // Example, 8-bit: 180/256 = 0.703125 per code, so code 128 gives -90.
                            switch (setting.SignalMode)
                            {

                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -180.0;
                                    AmplitudeResolution = 180.0 * Math.Pow(2.0, -8.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 255;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                    }
                    else
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                        else if (Unsigned)
                        {
                            // 16-bit unsigned logarithmic data uses 180/65536 per code from -180.
                            switch (setting.SignalMode)
                            {

                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -180.0;
                                    AmplitudeResolution = 180.0 * Math.Pow(2.0, -16.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -16.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 65535;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    AdjustFFTFilterWindow();

                    break;

                case TechniqueType.AT:

                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 62.5;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    UpdateGatesField(reset_calibration);

                    UpdateDAC();

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }
                    else if (Unsigned)
                    {
                        // AT logarithmic: 180/32768 per code from -180, with codes 0..32767.
                        switch (setting.SignalMode)
                        {
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -180.0;
                                AmplitudeResolution = 180.0 * Math.Pow(2.0, -15.0);
                                break;
                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 32767;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    break;

                case TechniqueType.RAW:

                    Active = setting.RawSCAN.Enable;
                    NSamples = setting.RawSCAN.LengthAfterCompression;

                    // Inclusive raw window divided by NSamples gives the compression factor;
                    // SamplingFrequency becomes 62.5 over it.
                    double factor = (setting.RawSCAN.End - setting.RawSCAN.Start + 1.0);

                    if (reset_calibration)
                    {
                        CalSoundPathResolution /= CurrentFactorCompression;
                        CalSoundPathResolution *= (factor / NSamples);
                    }

                    CurrentFactorCompression = factor / NSamples;


                    SamplingFrequency = 62.5 / CurrentFactorCompression;
                    DigitalizationFrequency = 62.5;

                    m_posttrigger = 0.0;

                    if (reset_calibration)
                        CalFirstSampleAcquisition = (int)(setting.RawSCAN.Start / CurrentFactorCompression);

                    if (Technique == TechniqueType.RAW)
                        if (setting.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF)
                        {
                            Bipolar = true;
                            Unsigned = false;
                        }
                        else
                        {
                            Bipolar = false;
                            Unsigned = true;
                        }

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    else if (Unsigned)

                    {
                        switch (setting.SignalMode)
                        {

                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -180.0;
                                AmplitudeResolution = 180.0 * Math.Pow(2.0, -8.0);
                                break;
                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 255;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }

                    break;
            }
        }

        /// <summary>
        /// FPRHF1 scales against 2000 rather than 62.5, has only rectified and RF modes, never sets
        /// Logarithmic, and uses no mode-dependent amplitude origin. Its interface gate codes are
        /// not doubled and its gate frequencies are 2000.
        /// </summary>
        private void UpateFieldFromFPRHF1Setting(bool reset_calibration)
        {
            ivSettingFPRHF1 setting = (ivSettingFPRHF1)m_setting_rx;

            // Only the cast runs; it throws if SettingTX is not null and not an ivSettingFPRHF1.
            ivSettingFPRHF1 setting_tx = (ivSettingFPRHF1)m_setting_tx;

            Preescaler = setting.FrequencyPreescaler;
            switch (setting.SignalMode)
            {
                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF:
                    Logarithmic = false;
                    Bipolar = true;
                    Unsigned = false;
                    break;
            }


            switch (Technique)
            {
                case TechniqueType.FW:

                    NSamples = setting.AcqASCAN.End - setting.AcqASCAN.Start + 1;
                    DecimationPreescaler = setting.AcqASCAN.Preescaler;

                    // Example: FrequencyPreescaler 4 gives 500, and PostTrigger 100 then gives
                    // m_posttrigger 25.
                    SamplingFrequency = 2000.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    if (reset_calibration)
                    {
                        CalFirstSampleAcquisition = (int)setting.AcqASCAN.Start;

                        if (!setting.InterfaceGate.Enable)
                            CalFirstSampleAcquisition += (int)Math.Ceiling(setting.PostTrigger * (SamplingFrequency / 2000.0));
                    }

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 2000.0;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    Compressed = setting.AcqASCAN.CompressionOn;
                    _8BitsMode = setting.AcqASCAN.Mode8BitsOn;

                    // Without compression this chain goes straight to the 8-bit layouts whatever
                    // Mode8BitsOn holds; _8BitsMode is still forwarded to the wrapper above.
                    if (setting.AcqASCAN.CompressionOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                        else if (Unsigned)
                        {

                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                            MinCode = 0;
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 10.0)) - 1;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }

                    }
                    else if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    else if (Unsigned)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                        MinCode = 0;
                        MaxCode = 255;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    // Start and End are used as codes directly.
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End;
                    InterfaceGate.SamplingFrequency = 2000.0;
                    InterfaceGate.DigitalizationFrequency = 2000.0;

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;
                    AdjustFFTFilterWindow();

                    break;

                case TechniqueType.AT:

                    // AT for FPRHF1: 16-bit scale, with unsigned codes 0..32767 and origin 0.
                    SamplingFrequency = 2000.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    m_posttrigger = setting.PostTrigger * SamplingFrequency / 2000.0;

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    UpdateGatesField(reset_calibration);

                    UpdateDAC();

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }
                    else if (Unsigned)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = 0;
                        MaxCode = 32767;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End;
                    InterfaceGate.SamplingFrequency = 2000.0;
                    InterfaceGate.DigitalizationFrequency = 2000.0;

                    if (setting.InterfaceGate.Enable)
                        m_posttrigger = 0.0;

                    break;

                case TechniqueType.RAW:

                    Active = setting.RawSCAN.Enable;
                    NSamples = setting.RawSCAN.LengthAfterCompression;

                    // The raw window is divided by 16 before compression. Example: window 0..63999
                    // gives 4000; length 1000 gives factor 4, SamplingFrequency 125 / 4 = 31.25,
                    // DigitalizationFrequency 125.
                    double factor = ((setting.RawSCAN.End - setting.RawSCAN.Start + 1.0) / 16.0);

                    if (reset_calibration)
                    {
                        CalSoundPathResolution /= CurrentFactorCompression;
                        CalSoundPathResolution *= (factor / NSamples);
                    }

                    CurrentFactorCompression = factor / NSamples;


                    SamplingFrequency = 125.0 / CurrentFactorCompression;
                    DigitalizationFrequency = 125.0;

                    m_posttrigger = 0.0;

                    // Example: Start 3200, factor 4 gives 3200 / 16 / 4 = 50.
                    if (reset_calibration)
                        CalFirstSampleAcquisition = (int)(setting.RawSCAN.Start / 16 / CurrentFactorCompression);

                    if (Technique == TechniqueType.RAW)
                        if (setting.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF)
                        {
                            Bipolar = true;
                            Unsigned = false;
                        }
                        else
                        {
                            Bipolar = false;
                            Unsigned = true;
                        }

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    else if (Unsigned)

                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                        MinCode = 0;
                        MaxCode = 255;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    break;
            }
        }
        /// <summary>
        /// FW and AT read acquisition and post-trigger values from the RX focal law of m_shot,
        /// while the signal mode and interface gate come from the setting. Unlike the other
        /// modules, the interface gate never zeroes m_posttrigger or drops it from the anchor. At
        /// the end every shot's RX focal law in m_scan refreshes its interface gate.
        /// </summary>
        private void UpateFieldFromFPA128MSetting(bool reset_calibration)
        {
            ivSettingFPA128M setting = (ivSettingFPA128M)m_setting_rx;

            ivSettingFPA128M setting_tx = (ivSettingFPA128M)m_setting_tx;

            // Both focal laws must be ivF1FocalLaw, and m_shot must be set, or the member access
            // after the "as" cast throws.
            ivFPA128MFocalLaw fpa128mFL_rx = (m_shot.FocalLawRX as ivF1FocalLaw).FocalLaw;

            ivFPA128MFocalLaw fpa128mFL_tx = (m_shot.FocalLawTX as ivF1FocalLaw).FocalLaw;

            Preescaler = setting.FrequencyPreescaler;
            double fsampling;
            switch (setting.SignalMode)
            {
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                    Logarithmic = false;
                    Bipolar = false;
                    Unsigned = true;
                    break;
                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF:
                    Logarithmic = false;
                    Bipolar = true;
                    Unsigned = false;
                    break;

                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;

                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                    Logarithmic = true;
                    Bipolar = false;
                    Unsigned = true;
                    break;
            }

            switch (Technique)
            {
                case TechniqueType.FW:

                    // Example: focal-law window 0..1023 gives NSamples 1024.
                    NSamples = fpa128mFL_rx.AcqASCAN.End - fpa128mFL_rx.AcqASCAN.Start + 1;
                    DecimationPreescaler = fpa128mFL_rx.AcqASCAN.Preescaler;

                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    if (reset_calibration)
                    {
                        // The focal-law post-trigger is divided by 16 before scaling. Example:
                        // Start 10, PostTrigger 320, SamplingFrequency 125 gives 10 + ceil(40) =
                        // 50.
                        CalFirstSampleAcquisition = (int)fpa128mFL_rx.AcqASCAN.Start +
                            (int)Math.Ceiling(fpa128mFL_rx.PostTrigger / 16.0 * (SamplingFrequency / 62.5));
                    }

                    m_posttrigger = fpa128mFL_rx.PostTrigger / 16.0 * (SamplingFrequency / 62.5);

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    // Compression and 8-bit flags come from the RX focal law, not the setting.
                    Compressed = fpa128mFL_rx.AcqASCAN.CompressionOn;
                    _8BitsMode = fpa128mFL_rx.AcqASCAN.Mode8BitsOn;

                    if (fpa128mFL_rx.AcqASCAN.CompressionOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                        else if (Unsigned)
                        {
                            // There is no plain LOGARITHMIC case here; the two logarithmic modes
                            // use the 80-wide scale from -80.
                            switch (setting.SignalMode)
                            {
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -10.0);
                                    break;

                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -10.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 10.0)) - 1;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -9.0);
                            MinCode = (int)Math.Ceiling(-1.0 * Math.Pow(2.0, 9.0));
                            MaxCode = (int)Math.Ceiling(Math.Pow(2.0, 9.0)) - 1;
                        }
                    }
                    else if (fpa128mFL_rx.AcqASCAN.Mode8BitsOn)
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -8.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 255;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                            MinCode = -128;
                            MaxCode = 127;
                        }
                    }
                    else
                    {
                        if (Bipolar)
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                        else if (Unsigned)
                        {
                            switch (setting.SignalMode)
                            {
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                                case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                    AmplitudeOrigin = -80.0;
                                    AmplitudeResolution = 80.0 * Math.Pow(2.0, -16.0);
                                    break;
                                default:
                                    AmplitudeOrigin = 0.0;
                                    AmplitudeResolution = 100.0 * Math.Pow(2.0, -16.0);
                                    break;
                            }

                            MinCode = 0;
                            MaxCode = 65535;
                        }
                        else
                        {
                            AmplitudeOrigin = 0.0;
                            AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                            MinCode = -32768;
                            MaxCode = 32767;
                        }
                    }

                    // The post-trigger is not zeroed here when the interface gate is enabled.
                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz
                    AdjustFFTFilterWindow();

                    break;

                case TechniqueType.AT:

                    SamplingFrequency = 125.0 / setting.FrequencyPreescaler;
                    DigitalizationFrequency = SamplingFrequency;

                    // UpdateGatesField then adds this value to the calibration anchor without
                    // rounding.
                    m_posttrigger = fpa128mFL_rx.PostTrigger / 16.0 * (SamplingFrequency / 62.5);

                    if (reset_calibration && CurrentFrequency > 0.0)
                        CalSoundPathResolution *= (CurrentFrequency / SamplingFrequency);

                    CurrentFrequency = SamplingFrequency;

                    UpdateGatesField(reset_calibration);

                    UpdateDAC();

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }
                    else if (Unsigned)
                    {
                        switch (setting.SignalMode)
                        {
                            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -80.0;
                                AmplitudeResolution = 80.0 * Math.Pow(2.0, -15.0);
                                break;

                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                                break;
                        }
                        MinCode = 0;
                        MaxCode = 32767;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -15.0);
                        MinCode = -32768;
                        MaxCode = 32767;
                    }

                    InterfaceGate.Enable = setting.InterfaceGate.Enable;
                    InterfaceGate.MinCodeSP = (int)setting.InterfaceGate.Start * 2;
                    InterfaceGate.MaxCodeSP = (int)setting.InterfaceGate.End * 2;
                    InterfaceGate.SamplingFrequency = 125.0;//MHz
                    InterfaceGate.DigitalizationFrequency = 125.0;//MHz

                    break;

                case TechniqueType.RAW:

                    // RAW works as in FPR8: the inclusive raw window over the compressed length
                    // gives the factor, and SamplingFrequency is 62.5 over it.
                    Active = setting.RawSCAN.Enable;
                    NSamples = setting.RawSCAN.LengthAfterCompression;

                    double factor = (setting.RawSCAN.End - setting.RawSCAN.Start + 1.0);

                    if (reset_calibration)
                    {
                        CalSoundPathResolution /= CurrentFactorCompression;
                        CalSoundPathResolution *= (factor / NSamples);
                    }

                    CurrentFactorCompression = factor / NSamples;

                    SamplingFrequency = 62.5 / CurrentFactorCompression;
                    DigitalizationFrequency = 62.5;

                    m_posttrigger = 0.0;

                    if (reset_calibration)
                        CalFirstSampleAcquisition = (int)(setting.RawSCAN.Start / CurrentFactorCompression);

                    if (Technique == TechniqueType.RAW)
                        if (setting.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF)
                        {
                            Bipolar = true;
                            Unsigned = false;
                        }
                        else
                        {
                            Bipolar = false;
                            Unsigned = true;
                        }

                    if (Bipolar)
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    else if (Unsigned)

                    {
                        switch (setting.SignalMode)
                        {
                            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                                AmplitudeOrigin = -80.0;
                                AmplitudeResolution = 80.0 * Math.Pow(2.0, -8.0);
                                break;

                            default:
                                AmplitudeOrigin = 0.0;
                                AmplitudeResolution = 100.0 * Math.Pow(2.0, -8.0);
                                break;
                        }

                        MinCode = 0;
                        MaxCode = 255;
                    }
                    else
                    {
                        AmplitudeOrigin = 0.0;
                        AmplitudeResolution = 100.0 * Math.Pow(2.0, -7.0);
                        MinCode = -128;
                        MaxCode = 127;
                    }
                    break;
            }

            //update picture object used for drawing sound path:
            if (m_scan != null)
            {
                // Every shot in the scan is assumed to carry an ivF1FocalLaw as FocalLawRX.
                foreach (mutShot s in m_scan.Shots)
                {
                    (s.FocalLawRX as ivF1FocalLaw).UpdateInterfaceGate();
                }
            }
        }
        #endregion

        #region Packs mapping
        /// <summary>
        /// Each enabled encoder advances the offset by 4. The first enabled encoder of each board
        /// MAC records the offset reached so far and the board's encoder mask, then the map goes to
        /// the wrapper. Example: enabled encoders A1, A2, B1 give A offset 0 and B offset 8.
        /// </summary>
        public void CreateEnconderMapByMAC()
        {
            m_encoders_map_by_mac.Clear();

            uint offset = 0;

            foreach (ivF1EncoderInBoard encoder_board in m_encoders)
            {
                if (encoder_board.Encoder.Enable)
                {
                    // Later encoders of an already mapped board add no entry but still move the
                    // offset.
                    if (!m_encoders_map_by_mac.ContainsKey(encoder_board.Board.InfoModule.MAC))
                    {
                        var info = new WivF1Channel.EncoderBoardInfo();
                        info.Offset = offset;
                        // Only FMI12 and FSC boards provide a mask; other board types keep the
                        // default mask of a new EncoderBoardInfo.
                        switch (encoder_board.Board.ModuleType)
                        {
                            case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                                info.Mask = ((ivFMI12)encoder_board.Board).MachineFrame.EncoderMask;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                                info.Mask = ((ivFSC)encoder_board.Board).MachineFrame.EncoderMask;
                                break;
                        }
                        m_encoders_map_by_mac.Add(encoder_board.Board.InfoModule.MAC, info);
                    }

                    offset += 4;
                }
            }
            (Wrapper as WivF1Channel).UpdateEncoderMapByMAC(m_encoders_map_by_mac);
        }

        /// <summary>
        /// Packs boards bit by bit. For the first enabled input of each board, the current bit
        /// count gives the byte offset and bit shift; the board's full input count, enabled or not,
        /// is then added, and Size is the number of bytes the board spans from that shift. Example:
        /// a 12-input board gives offset 0, shift 0, size 2; a following 6-input board gives offset
        /// 1, shift 4, size 2.
        /// </summary>
        public void CreateDigitalInputsMapByMAC()
        {
            m_digital_inputs_map_by_mac.Clear();

            int width = 0;
            int shift = 0;
            int size = 0;

            for (int i = 0; i < m_digital_inputs.Count; i++)
            {
                ivF1DigitalInputInBoard digital_input_board = m_digital_inputs[i];

                if (digital_input_board.Input.Enable)
                {
                    if (!m_digital_inputs_map_by_mac.ContainsKey(digital_input_board.Board.InfoModule.MAC))
                    {
                        var info = new WivF1Channel.DigitalInputsBoardInfo();

                        // Math.DivRem returns the byte index and puts the bit remainder in shift.
                        info.Offset = (uint)Math.DivRem(width, 8, out shift);
                        info.Shift = (uint)shift;
                        switch (digital_input_board.Board.ModuleType)
                        {
                            case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                                width += ((ivFMI12)digital_input_board.Board).DigitalInputs.Count;
                                // Bytes spanned: (inputs + shift) / 8, plus one when a remainder
                                // is left. Example: 6 inputs at shift 4 give 10 bits, so 1
                                // remainder 2, hence 2 bytes.
                                size = Math.DivRem(((ivFMI12)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                                width += ((ivFPR8)digital_input_board.Board).DigitalInputs.Count;
                                size = Math.DivRem(((ivFPR8)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                                width += ((ivFPR8A)digital_input_board.Board).DigitalInputs.Count;
                                size = Math.DivRem(((ivFPR8A)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                                width += ((ivFTT2)digital_input_board.Board).DigitalInputs.Count;
                                size = Math.DivRem(((ivFTT2)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                                width += ((ivFPA128M)digital_input_board.Board).DigitalInputs.Count;
                                size = Math.DivRem(((ivFPA128M)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                                width += ((ivFPRHF1)digital_input_board.Board).DigitalInputs.Count;
                                size = Math.DivRem(((ivFPRHF1)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                            case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                                width += ((ivFSC)digital_input_board.Board).DigitalInputs.Count;
                                size = Math.DivRem(((ivFSC)digital_input_board.Board).DigitalInputs.Count + (int)info.Shift, 8, out shift);
                                if (shift > 0)
                                    size++;
                                break;
                        }
                        // Only the first enabled input of a board reaches this point for that
                        // board, so each board appears once.
                        info.Size = (uint)size;
                        m_digital_inputs_map_by_mac.Add(digital_input_board.Board.InfoModule.MAC, info);
                    }
                }
            }

            (Wrapper as WivF1Channel).UpdateDigitalInputsMapByMAC(m_digital_inputs_map_by_mac);
        }

        /// <summary>
        /// One bit per enabled input, in list order: byte offset = count / 8, shift = count % 8,
        /// mask = 1 shifted by that amount. Example: the tenth enabled input (count 9) gets offset
        /// 1, shift 1, mask 2. The map goes to the wrapper.
        /// </summary>
        public void CreatesDigitalInputsFrameInfo()
        {
            m_digital_inputs_frame_info.Clear();

            int width = 0;
            int pin_offset;

            for (int i = 0; i < m_digital_inputs.Count; i++)
            {
                ivF1DigitalInputInBoard digital_input_board = m_digital_inputs[i];

                if (digital_input_board.Input.Enable)
                {

                    if (!m_digital_inputs_frame_info.ContainsKey(digital_input_board.Input.Id))
                    {
                        var info = new WivF1Channel.DigitalInputsFrameInfo();
                        info.Offset = (uint)Math.DivRem(width, 8, out pin_offset);
                        info.Shift = (uint)pin_offset;
                        info.Mask = (uint)1 << pin_offset;

                        m_digital_inputs_frame_info.Add(digital_input_board.Input.Id, info);
                    }
                    // The counter moves for every enabled input, including repeated Ids that add
                    // no entry.
                    width++;
                }
            }

            (Wrapper as WivF1Channel).UpdateDigitalInputsMapFrameInfo(m_digital_inputs_frame_info);
        }
        #endregion

        #region Np packs

        /// <summary>
        /// Counts enabled encoder entries, as UpateEncoders does, but returns the count instead of
        /// setting NCoordinates.
        /// </summary>
        public int GetActiveEncoders()
        {
            int number = 0;

            foreach (ivF1EncoderInBoard encoder in m_encoders)
            {
                if (encoder.Encoder.Enable)
                    number++;
            }

            return number;
        }

        /// <summary>
        /// Counts enabled digital inputs, as UpateDigitalInputs does, without setting
        /// NDigitalInputs.
        /// </summary>
        public int GetActiveDigitalInputs()
        {
            int number = 0;

            foreach (ivF1DigitalInputInBoard input in m_digital_inputs)
            {
                if (input.Input.Enable)
                    number++;
            }

            return number;
        }

        #endregion
        #region Acquisition window

        /// <summary>
        /// Delegates to the RX setting with this channel's technique and the reference channel's
        /// technique; reference and SettingRX must not be null. FPA128M also passes the index of
        /// the current RX focal law, all other types pass 0.
        /// </summary>
        public override bool GetAcquisitionWindow(out double start, out double end, mutChannel reference)
        {
            switch (m_setting_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    return m_setting_rx.GetAcquisitionWindow(out start, out end, Technique, reference.Technique, 0);
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    return m_setting_rx.GetAcquisitionWindow(out start, out end, Technique, reference.Technique, (Shot.FocalLawRX as ivF1FocalLaw).FocalLaw.IndexId);
                default:
                    return m_setting_rx.GetAcquisitionWindow(out start, out end, Technique, reference.Technique, 0);
            }
        }

        #endregion

        /// <summary>
        /// The single-argument form uses CalSoundPathOrigin plus the extra delay. Gate updates add
        /// the post-trigger to the sample themselves before calling it; the DAC updates use the
        /// two-argument form with true instead.
        /// </summary>
        public override double SampleToSoundPath(double sample)
        {
            return SampleToSoundPath(sample, false);
        }

        public double SampleToSoundPath(double sample, bool considerPosttrigger)
        {
            // Sample-to-sound-path mapping: CalSoundPathOrigin + SoundPathExtraDelay + sample *
            // CalSoundPathResolution. With considerPosttrigger the origin is SoundPathOrigin,
            // which the Cal* setters keep equal to the path at CalFirstSampleAcquisition and which
            // already includes SoundPathExtraDelay. Example: origin 0, resolution 0.5, sample 40 gives 20.
            return (considerPosttrigger? SoundPathOrigin : CalSoundPathOrigin + SoundPathExtraDelay) + sample * CalSoundPathResolution;
        }

        /// <summary>
        /// Inverse of SampleToSoundPath with the same origin choice.
        /// </summary>
        public override double SoundPathToSample(double sp)
        {
            return SoundPathToSample(sp, false);
        }

        /// <summary>
        /// Example: origin 0, extra delay 0, resolution 0.5, sound path 20 gives sample 40. A
        /// resolution of 0 divides by zero and gives an infinite or NaN double.
        /// </summary>
        public double SoundPathToSample(double sp, bool considerPosttrigger)
        {
            return (sp - (considerPosttrigger ? SoundPathOrigin : (CalSoundPathOrigin + SoundPathExtraDelay))) / CalSoundPathResolution;
        }

        #region Serialization

        /// <summary>
        /// Adds a child "F1Channel" node marked "2" under the node returned by the base, and writes
        /// the attributes that AssignMembers and AssignMembers1 read back. Both SettingRX and
        /// SettingTX must be set, since their Ids are read.
        /// </summary>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode xmlNode = base.Serialize(parent, doc);
            XmlNode node = mutXMLTools.AddObjectNode("F1Channel", "2", GetType(), doc);
            xmlNode.AppendChild(node);

            mutXMLTools.CreateAttribute("SettingRXId", node, doc).Value = m_setting_rx.Id.ToString();
            mutXMLTools.CreateAttribute("SettingTXId", node, doc).Value = m_setting_tx.Id.ToString();
            mutXMLTools.CreateAttribute("CalibrationMode", node, doc).Value = (m_calibration_mode).ToString();
            mutXMLTools.CreateAttribute("CalibrationTechnique", node, doc).Value = m_calibration_technique.ToString();
            mutXMLTools.CreateAttribute("CalSoundPathOrigin", node, doc).Value = ivCultureHelper.DoubleToString(CalSoundPathOrigin);
            // Resolution is written with four significant digits, so 0.123456 is saved as 0.1235
            // and a reloaded calibration can differ slightly.
            mutXMLTools.CreateAttribute("CalSoundPathResolution", node, doc).Value = ivCultureHelper.DoubleToString("{0:G4}", CalSoundPathResolution);
            mutXMLTools.CreateAttribute("CalFirstSampleAcquisition", node, doc).Value = ivCultureHelper.DoubleToString(CalFirstSampleAcquisition);
            mutXMLTools.CreateAttribute("PostTrigger", node, doc).Value = ivCultureHelper.DoubleToString(PostTrigger);
            mutXMLTools.CreateAttribute("DigitalizationFrequency", node, doc).Value = ivCultureHelper.DoubleToString(DigitalizationFrequency);
            mutXMLTools.CreateAttribute("MaterialVelocity", node, doc).Value = ivCultureHelper.DoubleToString(MaterialSoundSpeed);

            // The interface gate writes itself under the same node; AssignMembers1 reads it back
            // from there.
            if (InterfaceGate != null)
                ((ivF1InterfaceGate)InterfaceGate).Serialize(node, doc);
            mutXMLTools.CreateAttribute("Cursor1Mode", node, doc).Value = (Cursor1Mode).ToString();
            mutXMLTools.CreateAttribute("RangeCursor1", node, doc).Value = RangeCursor1.ToString();
            mutXMLTools.CreateAttribute("Cursor2Mode", node, doc).Value = (Cursor2Mode).ToString();
            mutXMLTools.CreateAttribute("RangeCursor2", node, doc).Value = RangeCursor2.ToString();
            mutXMLTools.CreateAttribute("AverageSignals", node, doc).Value = AverageSignals.ToString();


            return node;
        }

        /// <summary>
        /// Calls the base first, then locates the F1Channel node: result 1 uses AssignMembers, 2
        /// uses AssignMembers1, which adds the interface gate and cursors; anything else assigns
        /// nothing. Returns the node that was used.
        /// </summary>
        public override XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode my_parent = base.DeSerialize(parent);
            XmlNode node_to_use = my_parent;

            switch (mutXMLTools.VerifyNode(my_parent, "F1Channel", ref node_to_use))
            {
                case 1:
                    AssignMembers(node_to_use);
                    break;
                case 2:
                    AssignMembers1(node_to_use);
                    break;
                default:
                    break;
            }
            return node_to_use;
        }

        /// <summary>
        /// Only ids are restored for the settings; the objects must be assigned later. Every value
        /// is kept unchanged when its attribute is absent or does not parse.
        /// </summary>
        protected void AssignMembers(XmlNode node)
        {
            XmlAttribute attribute  = node.Attributes["SettingRXId"];
            uint uid;
            if (attribute != null && uint.TryParse(attribute .Value, out uid))
            {
                m_setting_rx_id = uid ;
            }
            attribute  = node.Attributes["SettingTXId"];
            if (attribute != null && uint.TryParse(attribute.Value, out uid))
            {
                m_setting_tx_id = uid;
            }

            // A missing attribute or unknown name throws inside this block and is swallowed; if
            // CalibrationMode fails, CalibrationTechnique and UTTechnique are not read either.
            try
            {
                attribute = node.Attributes["CalibrationMode"];
                CalibrationMode = (CALIBRATION_MODE)Enum.Parse(typeof(CALIBRATION_MODE), attribute.Value);

                attribute = node.Attributes["CalibrationTechnique"];
                CalibrationTechnique = (CALIBRATION_TECHNIQUE)Enum.Parse(typeof(CALIBRATION_TECHNIQUE), attribute.Value);
                // Each calibration technique maps to the UTTechnique of the same name; any other
                // value maps to RAILS.
                switch (CalibrationTechnique)
                {
                    case CALIBRATION_TECHNIQUE.REFERENCEECHO:
                        UTTechnique = UTTechniqueType.REFERENCEECHO;
                        break;
                    case CALIBRATION_TECHNIQUE.KNOWNMATERIALVELOCITY:
                        UTTechnique = UTTechniqueType.KNOWNMATERIALVELOCITY;
                        break;
                    case CALIBRATION_TECHNIQUE.TWOKNOWREFLECTOR:
                        UTTechnique = UTTechniqueType.TWOKNOWREFLECTOR;
                        break;
                    case CALIBRATION_TECHNIQUE.KNOWNDELAYLINEMATERIALVELOCITY:
                        UTTechnique = UTTechniqueType.KNOWNDELAYLINEMATERIALVELOCITY;
                        break;
                    default:
                        UTTechnique = UTTechniqueType.RAILS;
                        break;
                }
            }
            catch
            {
            }


            // Origin, resolution and first sample are assigned through their setters in this
            // order, so SoundPathOrigin matches the loaded calibration after the third.
            attribute = node.Attributes["CalSoundPathOrigin"];
            double dvalue;
            if (attribute != null && ivCultureHelper.TryParseDouble(attribute.Value, out dvalue))
                CalSoundPathOrigin = dvalue;

            attribute = node.Attributes["CalSoundPathResolution"];
            if (attribute != null && ivCultureHelper.TryParseDouble(attribute.Value, out dvalue))
                CalSoundPathResolution = dvalue;

            attribute = node.Attributes["CalFirstSampleAcquisition"];
            if (attribute != null && ivCultureHelper.TryParseDouble(attribute.Value, out dvalue))
                CalFirstSampleAcquisition = dvalue;

            attribute = node.Attributes["PostTrigger"];
            if (attribute != null && ivCultureHelper.TryParseDouble(attribute.Value, out dvalue))
                PostTrigger = dvalue;

            // The attribute is named MaterialVelocity but fills MaterialSoundSpeed, matching what
            // Serialize writes.
            attribute = node.Attributes["MaterialVelocity"];
            if (attribute != null && ivCultureHelper.TryParseDouble(attribute.Value, out dvalue))
                MaterialSoundSpeed = dvalue;
        }

        /// <summary>
        /// Reads the version-1 members first, then the interface gate, ignoring only
        /// mutXMLFileException from it, then the cursor and averaging values.
        /// </summary>
        protected void AssignMembers1(XmlNode node)
        {
            AssignMembers(node);
            if (InterfaceGate != null)
            {
                try
                {
                    ((ivF1InterfaceGate)InterfaceGate).DeSerialize(node);
                }
                catch (mutXMLFileException)
                {
                }
            }
            // Cursor modes use Enum.Parse; a missing or unknown Cursor1Mode or Cursor2Mode throws,
            // the exception is swallowed, and the later range and averaging attributes are then
            // not read.
            try
            {
                XmlAttribute attribute;
                attribute = node.Attributes["Cursor1Mode"];
                Cursor1Mode = (CursorMode)Enum.Parse(typeof(CursorMode), attribute.Value);


                attribute = node.Attributes["Cursor2Mode"];
                Cursor2Mode = (CursorMode)Enum.Parse(typeof(CursorMode), attribute.Value);

                int ivalue;

                attribute = node.Attributes["RangeCursor1"];
                if (attribute != null && int.TryParse(attribute.Value, out ivalue))
                    RangeCursor1 = ivalue;

                attribute = node.Attributes["RangeCursor2"];
                if (attribute != null && int.TryParse(attribute.Value, out ivalue))
                    RangeCursor2 = ivalue;

                attribute = node.Attributes["AverageSignals"];
                if (attribute != null && int.TryParse(attribute.Value, out ivalue))
                    AverageSignals = ivalue;

            }
            catch
            {
            }
        }
        #endregion

        #region Conversions

        /// <summary>
        /// Sound-path point units and unlisted units use the unit's own conversion. Time units
        /// first turn the sound path into a sample relative to CalSoundPathOrigin (without the
        /// extra delay), then divide by SamplingFrequency * 1e6.
        /// </summary>
        public override double ConvertSoundPathToUnit(double sp, mutUnit unit)
        {
            switch (unit.SubType)
            {
                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT1:
                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT2:

                    return unit.ConvertFromBase(sp);

                case mutUnit.SubTypeUnit.UT_TIMEPATH_T0:

                    // Example: sound path 30, origin 0, resolution 0.5 gives sample 60; at
                    // SamplingFrequency 62.5 the time is 60 / 62.5e6 = 9.6e-7 before
                    // ConvertFromBase.
                    double sample = (sp - CalSoundPathOrigin) / SoundPathResolution;
                    return unit.ConvertFromBase(sample / (SamplingFrequency * 1e6));

                case mutUnit.SubTypeUnit.UT_TIMEPATH_SAMPLE:

                    return (sp - CalSoundPathOrigin) / SoundPathResolution;

                default:
                    return unit.ConvertFromBase(sp);
            }
        }
        /// <summary>
        /// Inverse of ConvertSoundPathToUnit: time or sample is mapped back to CalSoundPathOrigin
        /// plus resolution times sample.
        /// </summary>
        public override double ConvertSoundPathToBase(double sp, mutUnit unit)
        {
            switch (unit.SubType)
            {
                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT1:
                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT2:

                    return unit.ConvertToBase(sp);

                case mutUnit.SubTypeUnit.UT_TIMEPATH_T0:

                    // Example: 9.6e-7 at SamplingFrequency 62.5 gives sample 60, and with
                    // resolution 0.5 the sound path is 30.
                    double sample = unit.ConvertToBase(sp) * (SamplingFrequency * 1e6);
                    return (CalSoundPathOrigin + SoundPathResolution * sample);

                case mutUnit.SubTypeUnit.UT_TIMEPATH_SAMPLE:

                    return CalSoundPathOrigin + SoundPathResolution * sp;
                default:
                    return unit.ConvertToBase(sp);
            }
        }

        /// <summary>
        /// The three amplitude unit types convert here only when the data's Logarithmic flag calls
        /// for it; otherwise, and for all other units, the unit's own conversion is used.
        /// </summary>
        public override double ConvertAmplitudeToUnit(double amp, mutUnit unit)
        {
            switch (unit.SubType)
            {
                case mutUnit.SubTypeUnit.UT_AMPLITUDE_PERCENTUAL_TO_DECIBEL:
                    if (!Logarithmic)
                    {
                        // Example: amp 50, MaxAmplitude 100 gives 100 + 20 * log10(0.5) = about
                        // 93.98. Amp 0 gives negative infinity, replaced by 0.
                        double dB = MaxAmplitude + 20.0 * Math.Log10(Math.Abs(amp / MaxAmplitude));

                        if (dB == double.NegativeInfinity)
                            dB = 0;
                        return dB;
                    }
                    else return unit.ConvertFromBase(amp);
                case mutUnit.SubTypeUnit.UT_AMPLITUDE_DECIBEL_TO_PERCENTUAL:
                    if (!Logarithmic)
                    {
                        // Example: amp 50, MaxAmplitude 100 gives about -6.02; amp 0 gives -100
                        // instead of negative infinity.
                        double dB = 20.0 * Math.Log10(Math.Abs(amp / MaxAmplitude));
                        if (dB == double.NegativeInfinity)
                            dB = -100;
                        return dB;
                    }
                    else return unit.ConvertFromBase(amp);
                // Example: amp -20 gives 10^-1 * 100 = 10.
                case mutUnit.SubTypeUnit.UT_AMPLITUDE_DB_TO_LINEAR:
                    if (Logarithmic)
                        return Math.Pow(10.0, amp / 20.0) * 100.0;
                    else return unit.ConvertFromBase(amp);
                default:
                    return unit.ConvertFromBase(amp);
            }
        }


        /// <summary>
        /// A sample of this channel is first rescaled to the reference's rate. Sound-path units
        /// give a length with no origin: sample times resolution over the compression factor. Time
        /// units divide by DigitalizationFrequency * 1e6.
        /// </summary>
        public double ConvertSampleToUnit(double sample, mutUnit unit, ivF1Channel reference)
        {
            // Example: own 125, reference 62.5, sample 100 gives 200.
            if (reference != null)
                sample *= (DigitalizationFrequency / reference.DigitalizationFrequency);

            switch (unit.SubType)
            {

                // The technique in this case is PE

                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT1:

                    // Example: sample 200, resolution 0.5, compression 4 gives 25 before
                    // ConvertFromBase.
                    return unit.ConvertFromBase(sample * CalSoundPathResolution / CurrentFactorCompression);

                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT2:

                    return unit.ConvertFromBase(sample * CalSoundPathResolution / CurrentFactorCompression);

                // The technique in this case is TOFD

                case mutUnit.SubTypeUnit.UT_TIMEPATH_T0:

                    // Uses DigitalizationFrequency, not SamplingFrequency, so in RAW the divisor
                    // stays at 62.5 (or 125) regardless of compression.
                    return unit.ConvertFromBase(sample / (DigitalizationFrequency * 1e6));

                case mutUnit.SubTypeUnit.UT_TIMEPATH_SAMPLE:

                    return sample;

                default:

                    return unit.ConvertFromBase(sample);
            }
        }

        /// <summary>
        /// Inverse of ConvertSampleToUnit: converts to a sample at this channel's rate, then
        /// rescales to the reference's rate with the inverse ratio, so a round trip with the same
        /// reference returns the input.
        /// </summary>
        public double ConvertUnitToSample(double value, mutUnit unit, ivF1Channel reference)
        {
            double sample;

            switch (unit.SubType)
            {

                // The technique in this case is PE

                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT1:

                    // Example: value 25, compression 4, resolution 0.5 gives 200.
                    sample = unit.ConvertToBase(value * CurrentFactorCompression / CalSoundPathResolution);
                    break;

                case mutUnit.SubTypeUnit.UT_SOUNDPATH_POINT2:

                    sample = unit.ConvertToBase(value * CurrentFactorCompression / CalSoundPathResolution);
                    break;

                // The technique in this case is TOFD

                case mutUnit.SubTypeUnit.UT_TIMEPATH_T0:

                    sample = unit.ConvertToBase(value * (DigitalizationFrequency * 1e+6));
                    break;

                case mutUnit.SubTypeUnit.UT_TIMEPATH_SAMPLE:

                    sample = value;
                    break;

                default:

                    sample = unit.ConvertToBase(value);
                    break;
            }

            // Example: reference 62.5, own 125, sample 200 gives 100.
            if (reference != null)
                sample *= (reference.DigitalizationFrequency / DigitalizationFrequency);

            return sample;
        }

        /// <summary>
        /// Unit ids 0, 1 and 2 get fixed ranges depending on Logarithmic: 0..100, -100..0 and
        /// 0..100. Every other case converts MinAmplitude and MaxAmplitude through
        /// ConvertAmplitudeToUnit.
        /// </summary>
        public override void GetAmplitudeLimits(ref double min_amp, ref double max_amp, mutUnit unit)
        {
            if (!Logarithmic && unit.Id == 0) // linear e % aplitud
            {
                min_amp = 0;
                max_amp = 100;
            }
            else if (!Logarithmic && unit.Id == 1) // dB do linear
            {
                min_amp = -100;
                max_amp = 0;
            }
            else if (Logarithmic && unit.Id == 2) // Linear do dB
            {
                min_amp = 0;
                max_amp = 100;
            }
            else
            {
                min_amp = ConvertAmplitudeToUnit(MinAmplitude, unit);
                max_amp = ConvertAmplitudeToUnit(MaxAmplitude, unit);
            }
        }
        #endregion

        public void ResetFramesDataFlows()
        {
            (Wrapper as WivF1Channel).ResetFramesDataFlows();
        }

        public void ResetFramesLoses()
        {
            (Wrapper as WivF1Channel).ResetFramesLoses();
        }

        #region Posttrigger

        /// <summary>
        /// Converts PostTrigger from samples to sound path. With a reference channel it first
        /// rescales to the reference's rate and removes the reference's compression, then uses the
        /// reference's calibration; the reference must be an ivF1Channel. Example: PostTrigger 40,
        /// own 125, reference 62.5, compression 1 gives 20 samples. The return value is always
        /// true.
        /// </summary>
        public override bool GetPostTriger(out double posttriger, ivACQChannel ref_channel)
        {
            posttriger = PostTrigger;

            if (ref_channel != null)
            {
                ivF1Channel ch = ref_channel as ivF1Channel;
                posttriger /= (DigitalizationFrequency / ch.DigitalizationFrequency);
                posttriger /= ch.CurrentFactorCompression;
                posttriger = ch.SampleToSoundPath(posttriger);
            }
            else
                posttriger = SampleToSoundPath(posttriger);


            return true;
        }
        #endregion

        /// <summary>
        /// NDigitalInputs is the number of enabled digital-input entries.
        /// </summary>
        public void UpateDigitalInputs()
        {
            uint active_inputs = 0;
            foreach (ivF1DigitalInputInBoard input in DigitalInputs)
                if (input.Input.Enable)
                    active_inputs++;
            NDigitalInputs = active_inputs;
        }

        /// <summary>
        /// Clamps the FFT filter window to 0..NSamples. Example with NSamples 500: Start -5 and End
        /// 0 become 0 and 500; Start 600 becomes 0; Start 300 with End 200 resets to 0..500.
        /// </summary>
        public void AdjustFFTFilterWindow()
        {
            // adjust minimum
            if (FFTFilterWindow.StartSignal < 0)
                FFTFilterWindow.StartSignal = 0;
            // A start past the end of the data resets to 0 rather than clamping to NSamples.
            if (FFTFilterWindow.StartSignal > NSamples)
                FFTFilterWindow.StartSignal = 0;

            // adjust maximum
            if (FFTFilterWindow.EndSignal <= 0)
                FFTFilterWindow.EndSignal = NSamples;
            if (FFTFilterWindow.EndSignal > NSamples)
                FFTFilterWindow.EndSignal = NSamples;

            // adjust min/max
            if (FFTFilterWindow.StartSignal >= FFTFilterWindow.EndSignal)
            {
                // An empty or inverted window falls back to the full range.
                FFTFilterWindow.StartSignal = 0;
                FFTFilterWindow.EndSignal = NSamples;
            }
        }

    }
}
