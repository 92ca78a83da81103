/*
 * Builds the acquisition frame layout for an F1 meta-channel and passes F1-specific settings
 * through to its wrapper object. UpdateFrameDefinition resets the shared frame definition and then
 * appends components in this sequence: a header, an optional trigger header for the enabled
 * encoders, and one data-unit component per enabled channel. For each channel it adds the common
 * elements and then hands the sample layout to a helper chosen by the receiver module type.
 * Component IDs from the definition are stored on the wrapper or on the channel. Channel
 * FrameRXSize values and ContainsSaturationBit are written during the pass, and the finished
 * definition goes to the wrapper last.
 */
using System;
using System.Collections.Generic;
using mutKernel;
using ivKernel;
using System.Windows.Forms;
using WutKernel;
using WivF1;
using static ivF1.ivUTFrame;


namespace ivF1
{
    /// <summary>
    /// Meta-channel for F1 electronics. Trigger flags, signal mode and attenuation are kept in this
    /// object, while PRF index and component IDs are read from and written to the wrapper.
    /// </summary>
    public class ivF1MetaChannel : ivACQMetaChannel
    {
        /// <summary>
        /// Encoders registered through AddEncoder. Only those with Enable set count toward the
        /// trigger-header EncoderValues element. Both constructors start it empty.
        /// </summary>
        protected List<ivF1Encoder> m_encoders;

        /// <summary>
        /// Defaults are F1 electronics, FW technique, attenuation off, true-envelope signal mode
        /// and the PRF1 trigger flag, with no encoders.
        /// </summary>
        public ivF1MetaChannel()
            : base()
        {
            Electronic = mutMetaChannel.ElectronicType.F1_ELECTRONIC;
            //add the line for define by default the technique and others properties
            Technique = mutKernel.TechniqueType.FW;
            Attenuation = false;
            SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
            TriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            m_encoders = new List<ivF1Encoder>();
        }

        /// <summary>
        /// Copies technique, attenuation, signal mode and trigger flags from the other
        /// meta-channel. The encoder list is not taken over and starts empty, so a copy that needs
        /// encoders gets them through AddEncoder again.
        /// </summary>
        public ivF1MetaChannel(ivF1MetaChannel other)
            : base(other)
        {
            Electronic = mutMetaChannel.ElectronicType.F1_ELECTRONIC;
            //add the line for define by default the technique and others properties
            Technique = other.Technique;
            Attenuation = other.Attenuation;
            SignalMode = other.SignalMode;
            TriggerFlags = other.TriggerFlags;
            m_encoders = new List<ivF1Encoder>();
        }

        #region "Properties"
        /// <summary>
        /// Each get and set casts Wrapper to WivF1MetaChannel and forwards to it. Nothing is cached
        /// here, and the cast throws InvalidCastException if Wrapper holds another type.
        /// </summary>
        public uint CurrentPRFIndex
        {
            get 
            {
                WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
                return wrapper.CurrentPRFIndex;
            }
            set
            {
                WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
                wrapper.CurrentPRFIndex = value;
            }
        }

        /// <summary>
        /// UpdateFrameDefinition sets this to the ID the frame definition returns for the header
        /// component.
        /// </summary>
        public uint HeaderComponentID
        {
            get
            {
                WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
                return wrapper.HeaderComponentID;
            }
            set
            {
                WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
                wrapper.HeaderComponentID = value;
            }
        }

        /// <summary>
        /// Written only when at least one encoder is enabled. Otherwise the wrapper keeps whatever
        /// value it last held.
        /// </summary>
        public uint EncoderComponentID
        {
            get
            {
                WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
                return wrapper.EncoderComponentID;
            }
            set
            {
                WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
                wrapper.EncoderComponentID = value;
            }
        }

        /// <summary>
        /// Compared by IsCompatible as a whole value, so two flag sets that share some bits but
        /// differ in others do not match.
        /// </summary>
        public ivF1_PRF_VALIDATION_SOURCE_FLAGS TriggerFlags { get; set; }
        public bool Attenuation { get; set; }
        public WF1_FPR8_SIGNAL_MODE SignalMode { get; set; }

        #endregion

        /// <summary>
        /// Returns true only when trigger and signal both match exactly, and also the technique
        /// when verify_tech is true. Any single mismatch makes it false. For example, with equal
        /// trigger and signal, tech AT against a stored FW gives false when verify_tech is true and
        /// true when it is false.
        /// </summary>
        public bool IsCompatible(ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger, TechniqueType tech, WF1_FPR8_SIGNAL_MODE signal, bool verify_tech)
        {
            bool result = true;
            if (trigger != TriggerFlags)
                result = false;
            

            if (verify_tech && tech != Technique)
                result = false;
            

            if (signal != SignalMode)
                result = false;

            return result;
        }

        /// <summary>
        /// Rebuilds the whole frame definition from the current state of channels, encoders and
        /// receiver settings. Sizes are read at call time, so settings changed afterwards are not
        /// reflected until the next call. The per-channel helpers also overwrite
        /// ContainsSaturationBit and each enabled channel's FrameRXSize.
        /// </summary>
        public override void UpdateFrameDefinition(bool calibration_mode)
        {
            base.UpdateFrameDefinition(calibration_mode);
            // Runs after the base step, so each call starts from an empty definition instead of
            // appending to components from an earlier call.
            m_frame_definition.Reset();

            //Creates the header component atributes
            mutFrameComponent header = new mutFrameComponent();
            header.Type = mutFrameComponent.TType.Header; //the order is important
            // A single element object is reconfigured with Set before every AddElement call on
            // this header.
            mutFrameElement he_element = new mutFrameElement();
            he_element.Set(mutFrameElement.TType.TimeStamp, mutFrameElement.TDataFormat.Single32BitU, 1);
            header.AddElement(he_element);
            he_element.Set(mutFrameElement.TType.SequenceNumber, mutFrameElement.TDataFormat.Single32BitU, 1);
            header.AddElement(he_element);
            // PRFList holds one 32-bit value per channel in m_channel_list, whether enabled or
            // not. With six channels this element has six entries.
            he_element.Set(mutFrameElement.TType.PRFList, mutFrameElement.TDataFormat.Single32BitU, m_channel_list.Count);
            header.AddElement(he_element);
            he_element.Set(mutFrameElement.TType.PGdelayOfPRF, mutFrameElement.TDataFormat.Single32BitU, 1);
            header.AddElement(he_element);
            HeaderComponentID = m_frame_definition.AddComponent(header);



            //Search for activated encoders
            int num_encoders = 0;
            // Only enabled encoders of this meta-channel are counted. Disabled ones add nothing to
            // the frame.
            foreach (ivF1Encoder enc in m_encoders)
            {
                if (enc.Enable)
                    num_encoders++;
            }

            // Skipped entirely when no encoder is enabled. The frame then has no TriggerHeader,
            // and EncoderComponentID is left unchanged.
            if (num_encoders > 0)
            {
                mutFrameComponent tri_head = new mutFrameComponent();
                tri_head.Type = mutFrameComponent.TType.TriggerHeader;
                mutFrameElement tri_element = new mutFrameElement();
                // One 64-bit double per enabled encoder, so three enabled encoders give three
                // values.
                tri_element.Set(mutFrameElement.TType.EncoderValues, mutFrameElement.TDataFormat.Double64Bit, num_encoders);
                tri_head.AddElement(tri_element);
                EncoderComponentID = m_frame_definition.AddComponent(tri_head);
            }


            // Shared by every channel and reconfigured with Set before each AddElement. It is also
            // passed to the module helper, which sets it once more for the sample or measurement
            // data.
            mutFrameElement log_element = new mutFrameElement();
            //Create dynamic channel header and channel frame structures
            foreach (ivF1Channel ch in m_channel_list)
            {
                // Every channel gets its list position as Id, disabled ones included, so Ids stay
                // 0, 1, 2 and so on even when some channels get no component.
                ch.Id = (UInt32)m_channel_list.IndexOf(ch);
                // Disabled channels add no DataUnit component and keep their previous
                // FrameComponentID and FrameRXSize.
                if (ch.Enable)
                {
                    mutFrameComponent log_header = new mutFrameComponent();//Log header contains the shot id 
                    // Elements follow in this sequence: time stamp, shot ID, one PRF entry,
                    // channel header, single values, then optional encoder, virtual encoder and
                    // digital input values, and last the data added by the module helper.
                    log_element.Set(mutFrameElement.TType.TimeStamp, mutFrameElement.TDataFormat.Single32BitU, 1);
                    log_header.AddElement(log_element);
                    log_element.Set(mutFrameElement.TType.ShotID, mutFrameElement.TDataFormat.Single32BitU, 1);
                    log_header.AddElement(log_element);
                    log_element.Set(mutFrameElement.TType.PRFList, mutFrameElement.TDataFormat.Single32BitU, 1);
                    log_header.AddElement(log_element);

                    //add information of  data unit format
                    switch (ch.Technique)
                    {
                        case TechniqueType.FW:
                            {
                                switch (ch.SettingRX.ModuleType)
                                {
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                                        log_element.Set(mutFrameElement.TType.ChannelHeader, mutFrameElement.TDataFormat.Double64Bit, 11);
                                        break;

                                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                                        log_element.Set(mutFrameElement.TType.ChannelHeader, mutFrameElement.TDataFormat.Double64Bit, 15);
                                        break;
                                }
                                log_header.AddElement(log_element);
                            }
                            break;

                        case TechniqueType.AT:
                            {
                                switch (ch.SettingRX.ModuleType)
                                {
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                                        log_element.Set(mutFrameElement.TType.ChannelHeader, mutFrameElement.TDataFormat.Double64Bit, 11);
                                        break;

                                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                                        log_element.Set(mutFrameElement.TType.ChannelHeader, mutFrameElement.TDataFormat.Double64Bit, 15);
                                        break;
                                }
                                log_header.AddElement(log_element);
                            }
                            break;

                        case TechniqueType.RAW:
                            {
                                switch (ch.SettingRX.ModuleType)
                                {
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                                        log_element.Set(mutFrameElement.TType.ChannelHeader, mutFrameElement.TDataFormat.Double64Bit, 11);
                                        break;

                                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                                        // RAW on FPA128M is the only combination with 16 header
                                        // values.
                                        log_element.Set(mutFrameElement.TType.ChannelHeader, mutFrameElement.TDataFormat.Double64Bit, 16);
                                        break;
                                }
                                log_header.AddElement(log_element);
                            }
                            break;
                    }
                    // Added for every enabled channel, right after the channel header.
                    log_element.Set(mutFrameElement.TType.SingleValuesNoAscan, mutFrameElement.TDataFormat.Single64Bit, 1);
                    log_header.AddElement(log_element);

                    // The count comes from the channel itself, not from this meta-channel's
                    // m_encoders list, which only sizes the trigger header.
                    int num_encoders_by= ch.GetActiveEncoders();
                    // The map is built even when the count is zero. The EncoderValues element is
                    // added only when the count is positive.
                    ch.CreateEnconderMapByMAC();///create the mapping functions
                    if (num_encoders_by > 0)
                    {
                        log_element.Set(mutFrameElement.TType.EncoderValues, mutFrameElement.TDataFormat.Double64Bit, num_encoders_by);
                        log_header.AddElement(log_element);
                    }

                    // One double per virtual encoder. A count of zero adds no element.
                    if (ch.VirtualEncoders > 0)
                    {
                        log_element.Set(mutFrameElement.TType.VirtualEncoderValues, mutFrameElement.TDataFormat.Double64Bit, ch.VirtualEncoders);
                        log_header.AddElement(log_element);
                    }

                    int num_active_ditgial_inputs = ch.GetActiveDigitalInputs();
                    // Mapping and frame info are created before the size check, so they exist even
                    // when no digital input is active.
                    ch.CreateDigitalInputsMapByMAC();///create the mapping functions
                    ch.CreatesDigitalInputsFrameInfo();
                    if (num_active_ditgial_inputs > 0)
                    {
                        int residue = 0;
                        // Digital inputs are packed one bit each and rounded up to whole bytes.
                        // For example, 10 active inputs give DivRem 1 with remainder 2, so 2
                        // bytes, while 16 inputs give exactly 2 bytes.
                        int num_bytes_digital_inputs = Math.DivRem(num_active_ditgial_inputs, 8, out residue);
                        if (residue != 0) num_bytes_digital_inputs++;///add aditional byte
                        log_element.Set(mutFrameElement.TType.DigitalInputValues, mutFrameElement.TDataFormat.Single8BitU, num_bytes_digital_inputs);
                        log_header.AddElement(log_element);
                    }
                    //add information of defined data format
                    switch (ch.SettingRX.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            UpdateChannelFrameDefinitionFromFPR8Setting(ch, calibration_mode, log_element, log_header);
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            UpdateChannelFrameDefinitionFromFPR8ASetting(ch, calibration_mode, log_element, log_header); 
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            UpdateChannelFrameDefinitionFromFTT2Setting(ch, calibration_mode, log_element, log_header);
                            break;

                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            UpdateChannelFrameDefinitionFromFPRHF1Setting(ch, calibration_mode, log_element, log_header);
                            break;

                         case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            UpdateChannelFrameDefinitionFromFPA128MSetting(ch, calibration_mode, log_element, log_header);
                            break;
                    }

                    // Type is assigned after all elements are in place, and the ID returned by
                    // AddComponent is kept on the channel.
                    log_header.Type = mutFrameComponent.TType.DataUnit;
                    ch.FrameComponentID = m_frame_definition.AddComponent(log_header);
                }
            }

            // Update runs on the local definition, and only then is the wrapper told to update its
            // frame definition, after every component has been added.
            m_frame_definition.Update();
            Wrapper.UpdateFrameDefinition();

            string name = string.Format("{0}\\{1}.raw", Project.DirectoryPaths.LogPath, Project.Name);

        }

        /// <summary>
        /// Appends the data element for an FPR8 receiver and records the data size in bytes in
        /// FrameRXSize. FW describes A-scan samples, AT describes gate measurements and RAW uses a
        /// precomputed compressed length. The caller invokes it only when ModuleType is FPR8, which
        /// the setting cast depends on.
        /// </summary>
        private void UpdateChannelFrameDefinitionFromFPR8Setting(ivF1Channel channel, bool calibration_mode, mutFrameElement element, mutFrameComponent component)
        {
            // Each helper call overwrites this flag, so after the channel loop it holds what the
            // last processed channel set.
            ContainsSaturationBit = false;
            ivSettingFPR8 rx_ch = (ivSettingFPR8)channel.SettingRX;
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    // The acquisition window is inclusive: Start 100 and End 1099 give 1000
                    // samples.
                    int samples = (int)(rx_ch.AcqASCAN.End - rx_ch.AcqASCAN.Start) + 1;
                    mutFrameElement.TDataFormat ascan_format = mutFrameElement.TDataFormat.Single16BitU;

                    // Compression is checked first, so it takes precedence over 8-bit mode when
                    // both flags are on.
                    if (rx_ch.AcqASCAN.CompressionOn)
                    {
                        // Compression divides the sample count by Preescaler and rounds up. For
                        // example, 1000 samples with Preescaler 3 give ceil(333.3) = 334 samples
                        // and a FrameRXSize of 668 bytes.
                        samples = (int)(Math.Ceiling((double)samples / rx_ch.AcqASCAN.Preescaler));
                        if (rx_ch.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Compressed16BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Compressed16BitU;
                        channel.FrameRXSize = samples * 2;
                    }
                    else if (rx_ch.AcqASCAN.Mode8BitsOn)
                    {
                        // 8-bit mode uses one byte per sample, and true envelope selects the
                        // signed format.
                        if (rx_ch.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single8BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Single8BitU;
                        channel.FrameRXSize = samples;
                    }
                    else
                    {
                        // Plain 16-bit samples use two bytes each. Here true envelope selects
                        // unsigned and every other mode selects signed.
                        if (rx_ch.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single16BitU;
                        else ascan_format = mutFrameElement.TDataFormat.Single16BitS;
                        channel.FrameRXSize = samples * 2;
                    }

                    if (calibration_mode)
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    else
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    component.AddElement(element);
                    break;

                // Without calibration, each enabled gate contributes its echo count plus one. For
                // example, gates with NumberOfEchoes 2 and 0 give 3 + 1 = 4 values, and disabled
                // gates add nothing. Calibration mode ignores the gates and uses a fixed 18 * 4 =
                // 72 values.
                case TechniqueType.AT:
                    int num_floats = 0;
                    mutFrameElement.TDataFormat cscan_format;
                    // True envelope reports signed 32-bit integers, and other modes report 32-bit
                    // floats.
                    if (rx_ch.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE) cscan_format = mutFrameElement.TDataFormat.Single32BitS;
                    else cscan_format = mutFrameElement.TDataFormat.Float32Bit;

                    if (calibration_mode)
                    {
                        num_floats = 18 * 4;
                    }
                    else
                    {
                        foreach (ivF1Gate g in rx_ch.Gates)
                        {
                            if (g.Enable) num_floats += ((int)g.NumberOfEchoes + 1);
                        }
                    }
                    element.Set(mutFrameElement.TType.MeasuredDistances, cscan_format, num_floats);
                    component.AddElement(element);
                    break;

                // The length is taken directly from RawSCAN.LengthAfterCompression. The formats
                // chosen below are 8-bit, so FrameRXSize equals the sample count.
                case TechniqueType.RAW:
                    int dsc_samples = (int)rx_ch.RawSCAN.LengthAfterCompression;
                    mutFrameElement.TDataFormat dscan_format = mutFrameElement.TDataFormat.Single16BitU;
                    if (rx_ch.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE) dscan_format = mutFrameElement.TDataFormat.Single8BitS;
                    else dscan_format = mutFrameElement.TDataFormat.Single8BitU;
                    element.Set(mutFrameElement.TType.SampleData, dscan_format, dsc_samples);
                    channel.FrameRXSize = dsc_samples;
                    component.AddElement(element);
                    break;
            }
        }

        /// <summary>
        /// Follows the same size and format rules as the FPR8 helper, using the FPR8A setting and
        /// signal-mode types.
        /// </summary>
        private void UpdateChannelFrameDefinitionFromFPR8ASetting(ivF1Channel channel, bool calibration_mode, mutFrameElement element, mutFrameComponent component)
        {
            ContainsSaturationBit = false;
            ivSettingFPR8A rx_ch = (ivSettingFPR8A)channel.SettingRX;
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    int samples = (int)(rx_ch.AcqASCAN.End - rx_ch.AcqASCAN.Start) + 1;
                    mutFrameElement.TDataFormat ascan_format = mutFrameElement.TDataFormat.Single16BitU;

                    if (rx_ch.AcqASCAN.CompressionOn)
                    {
                        samples = (int)(Math.Ceiling((double)samples / rx_ch.AcqASCAN.Preescaler));
                        if (rx_ch.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Compressed16BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Compressed16BitU;
                        channel.FrameRXSize = samples * 2;
                    }
                    else if (rx_ch.AcqASCAN.Mode8BitsOn)
                    {
                        if (rx_ch.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single8BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Single8BitU;
                        channel.FrameRXSize = samples;
                    }
                    else
                    {
                        if (rx_ch.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single16BitU;
                        else ascan_format = mutFrameElement.TDataFormat.Single16BitS;
                        channel.FrameRXSize = samples * 2;
                    }

                    if (calibration_mode)
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    else
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    component.AddElement(element);
                    break;

                case TechniqueType.AT:
                    int num_floats = 0;
                    mutFrameElement.TDataFormat cscan_format;
                    if (rx_ch.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE) cscan_format = mutFrameElement.TDataFormat.Single32BitS;
                    else cscan_format = mutFrameElement.TDataFormat.Float32Bit;

                    if (calibration_mode)
                    {
                        num_floats = 18 * 4;
                    }
                    else
                    {
                        foreach (ivF1Gate g in rx_ch.Gates)
                        {
                            if (g.Enable) num_floats += ((int)g.NumberOfEchoes + 1);
                        }
                    }
                    element.Set(mutFrameElement.TType.MeasuredDistances, cscan_format, num_floats);
                    component.AddElement(element);
                    break;

                case TechniqueType.RAW:
                    int dsc_samples = (int)rx_ch.RawSCAN.LengthAfterCompression;
                    mutFrameElement.TDataFormat dscan_format = mutFrameElement.TDataFormat.Single16BitU;
                    if (rx_ch.SignalMode == WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE) dscan_format = mutFrameElement.TDataFormat.Single8BitS;
                    else dscan_format = mutFrameElement.TDataFormat.Single8BitU;
                    element.Set(mutFrameElement.TType.SampleData, dscan_format, dsc_samples);
                    channel.FrameRXSize = dsc_samples;
                    component.AddElement(element);
                    break;
            }
        }

        /// <summary>
        /// Follows the same size and format rules as the FPR8 helper, using the FTT2 setting and
        /// signal-mode types.
        /// </summary>
        private void UpdateChannelFrameDefinitionFromFTT2Setting(ivF1Channel channel, bool calibration_mode, mutFrameElement element, mutFrameComponent component)
        {
            ContainsSaturationBit = false;
            ivSettingFTT2 rx_ch = (ivSettingFTT2)channel.SettingRX;
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    int samples = (int)(rx_ch.AcqASCAN.End - rx_ch.AcqASCAN.Start) + 1;
                    mutFrameElement.TDataFormat ascan_format = mutFrameElement.TDataFormat.Single16BitU;

                    if (rx_ch.AcqASCAN.CompressionOn)
                    {
                        samples = (int)(Math.Ceiling((double)samples / rx_ch.AcqASCAN.Preescaler));
                        if (rx_ch.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Compressed16BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Compressed16BitU;
                        channel.FrameRXSize = samples * 2;
                    }
                    else if (rx_ch.AcqASCAN.Mode8BitsOn)
                    {
                        if (rx_ch.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single8BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Single8BitU;
                        channel.FrameRXSize = samples;
                    }
                    else
                    {
                        if (rx_ch.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single16BitU;
                        else ascan_format = mutFrameElement.TDataFormat.Single16BitS;
                        channel.FrameRXSize = samples * 2;
                    }

                    if (calibration_mode)
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    else
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    component.AddElement(element);
                    break;

                case TechniqueType.AT:
                    int num_floats = 0;
                    mutFrameElement.TDataFormat cscan_format;
                    if (rx_ch.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE) cscan_format = mutFrameElement.TDataFormat.Single32BitS;
                    else cscan_format = mutFrameElement.TDataFormat.Float32Bit;

                    if (calibration_mode)
                    {
                        num_floats = 18 * 4;
                    }
                    else
                    {
                        foreach (ivF1Gate g in rx_ch.Gates)
                        {
                            if (g.Enable) num_floats += ((int)g.NumberOfEchoes + 1);
                        }
                    }
                    element.Set(mutFrameElement.TType.MeasuredDistances, cscan_format, num_floats);
                    component.AddElement(element);
                    break;

                case TechniqueType.RAW:
                    int dsc_samples = (int)rx_ch.RawSCAN.LengthAfterCompression;
                    mutFrameElement.TDataFormat dscan_format = mutFrameElement.TDataFormat.Single16BitU;
                    if (rx_ch.SignalMode == WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE) dscan_format = mutFrameElement.TDataFormat.Single8BitS;
                    else dscan_format = mutFrameElement.TDataFormat.Single8BitU;
                    element.Set(mutFrameElement.TType.SampleData, dscan_format, dsc_samples);
                    channel.FrameRXSize = dsc_samples;
                    component.AddElement(element);
                    break;
            }
        }

        /// <summary>
        /// Differs from the FPR8 helper in two ways. There is no 8-bit flag check, so uncompressed
        /// A-scans always take one byte per sample. Rectified full wave mode, rather than true
        /// envelope, selects the signed formats.
        /// </summary>
        private void UpdateChannelFrameDefinitionFromFPRHF1Setting(ivF1Channel channel, bool calibration_mode, mutFrameElement element, mutFrameComponent component)
        {
            ContainsSaturationBit = false;
            ivSettingFPRHF1 rx_ch = (ivSettingFPRHF1)channel.SettingRX;
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    int samples = (int)(rx_ch.AcqASCAN.End - rx_ch.AcqASCAN.Start) + 1;
                    mutFrameElement.TDataFormat ascan_format = mutFrameElement.TDataFormat.Single16BitU;

                    if (rx_ch.AcqASCAN.CompressionOn)
                    {
                        samples = (int)(Math.Ceiling((double)samples / rx_ch.AcqASCAN.Preescaler));
                        if (rx_ch.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE) ascan_format = mutFrameElement.TDataFormat.Compressed16BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Compressed16BitU;
                        channel.FrameRXSize = samples * 2;
                    }
                    else
                    {
                        // For example, 1000 uncompressed samples give a FrameRXSize of 1000 bytes.
                        if (rx_ch.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE) ascan_format = mutFrameElement.TDataFormat.Single8BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Single8BitU;
                        channel.FrameRXSize = samples;
                    }

                    if (calibration_mode)
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    else
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    component.AddElement(element);
                    break;

                case TechniqueType.AT:
                    int num_floats = 0;
                    mutFrameElement.TDataFormat cscan_format;
                    if (rx_ch.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE) cscan_format = mutFrameElement.TDataFormat.Single32BitS;
                    else cscan_format = mutFrameElement.TDataFormat.Float32Bit;

                    if (calibration_mode)
                    {
                        num_floats = 18 * 4;
                    }
                    else
                    {
                        foreach (ivF1Gate g in rx_ch.Gates)
                        {
                            if (g.Enable) num_floats += ((int)g.NumberOfEchoes + 1);
                        }
                    }
                    element.Set(mutFrameElement.TType.MeasuredDistances, cscan_format, num_floats);
                    component.AddElement(element);
                    break;

                case TechniqueType.RAW:
                    int dsc_samples = (int)rx_ch.RawSCAN.LengthAfterCompression;
                    mutFrameElement.TDataFormat dscan_format = mutFrameElement.TDataFormat.Single16BitU;
                    if (rx_ch.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE) dscan_format = mutFrameElement.TDataFormat.Single8BitS;
                    else dscan_format = mutFrameElement.TDataFormat.Single8BitU;
                    element.Set(mutFrameElement.TType.SampleData, dscan_format, dsc_samples);
                    channel.FrameRXSize = dsc_samples;
                    component.AddElement(element);
                    break;
            }
        }

        /// <summary>
        /// The A-scan window, compression settings and gates come from the receive focal law of the
        /// channel's shot. Signal mode and RAW length come from the FPA128M setting. This is the
        /// only helper that can set ContainsSaturationBit to true: for uncompressed 16-bit A-scans
        /// and for AT measurements.
        /// </summary>
        private void UpdateChannelFrameDefinitionFromFPA128MSetting(ivF1Channel channel, bool calibration_mode, mutFrameElement element, mutFrameComponent component)
        {
            ContainsSaturationBit = false;
            ivSettingFPA128M rx_ch = (ivSettingFPA128M)channel.SettingRX;
            // Window, compression and gate data below are read from this focal law rather than
            // from rx_ch.
            ivFPA128MFocalLaw fl = (channel.Shot.FocalLawRX as ivF1FocalLaw).FocalLaw;
            switch (channel.Technique)
            {
                case TechniqueType.FW:
                    int samples = (int)(fl.AcqASCAN.End - fl.AcqASCAN.Start) + 1;
                    mutFrameElement.TDataFormat ascan_format = mutFrameElement.TDataFormat.Single16BitU;

                    if (fl.AcqASCAN.CompressionOn)
                    {
                        samples = (int)(Math.Ceiling((double)samples / fl.AcqASCAN.Preescaler));
                        if (rx_ch.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Compressed16BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Compressed16BitU;
                        channel.FrameRXSize = samples * 2;
                    }
                    else if (fl.AcqASCAN.Mode8BitsOn)
                    {
                        if (rx_ch.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single8BitS;
                        else ascan_format = mutFrameElement.TDataFormat.Single8BitU;
                        channel.FrameRXSize = samples;
                    }
                    else
                    {
                        // Only this uncompressed 16-bit branch turns the flag on. Compressed and
                        // 8-bit A-scans leave it false.
                        ContainsSaturationBit = true;
                        if (rx_ch.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE) ascan_format = mutFrameElement.TDataFormat.Single16BitU;
                        else ascan_format = mutFrameElement.TDataFormat.Single16BitS;
                        channel.FrameRXSize = samples * 2;
                    }

                    if (calibration_mode)
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                        
                    }
                    else
                    {
                        element.Set(mutFrameElement.TType.SampleData, ascan_format, samples);
                    }
                    component.AddElement(element);
                    break;

                case TechniqueType.AT:
                    // AT measurements on this module always set the flag, in calibration mode as
                    // well.
                    ContainsSaturationBit = true;
                    int num_floats = 0;
                    mutFrameElement.TDataFormat cscan_format;
                    if (rx_ch.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE) cscan_format = mutFrameElement.TDataFormat.Single32BitS;
                    else cscan_format = mutFrameElement.TDataFormat.Float32Bit;

                    if (calibration_mode)
                    {
                        num_floats = 18 * 4;
                    }
                    else
                    {
                        // Gates come from the focal law, and the echo count rule is the same as in
                        // the other helpers.
                        foreach (ivF1Gate g in fl.Gates)
                        {
                            if (g.Enable) num_floats += ((int)g.NumberOfEchoes + 1);
                        }
                    }
                    element.Set(mutFrameElement.TType.MeasuredDistances, cscan_format, num_floats);
                    component.AddElement(element);
                    break;

                case TechniqueType.RAW:
                    ContainsSaturationBit = false;
                    int dsc_samples = (int)rx_ch.RawSCAN.LengthAfterCompression;
                    mutFrameElement.TDataFormat dscan_format = mutFrameElement.TDataFormat.Single16BitU;
                    if (rx_ch.SignalMode == WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE) dscan_format = mutFrameElement.TDataFormat.Single8BitS;
                    else dscan_format = mutFrameElement.TDataFormat.Single8BitU;
                    element.Set(mutFrameElement.TType.SampleData, dscan_format, dsc_samples);
                    channel.FrameRXSize = dsc_samples;
                    component.AddElement(element);
                    break;
            }
        }

       /// <summary>
       /// Encoders are appended without a duplicate check, so an encoder added twice is counted
       /// twice when enabled.
       /// </summary>
       public void AddEncoder(ivF1Encoder encoder)
       {
           m_encoders.Add(encoder);
       }

       /// <summary>
       /// After clearing, the next UpdateFrameDefinition adds no trigger header.
       /// </summary>
       public void ClearEncoders()
       {
           m_encoders.Clear();
       }

       /// <summary>
       /// Supplies the wrapper type that the property accessors and raw-file helpers cast Wrapper
       /// to.
       /// </summary>
       protected override WMetaChannelUT CreateWrapper()
        {
            return new WivF1MetaChannel();
        }

        /// <summary>
        /// Builds the new wrapper from the other meta-channel's wrapper. The cast throws if that
        /// wrapper is not a WivF1MetaChannel.
        /// </summary>
        protected override WMetaChannelUT CreateWrapper(mutMetaChannel other)
        {
            return new WivF1MetaChannel((WivF1MetaChannel)other.Wrapper);
        }

        /// <summary>
        /// Both raw-file helpers only forward to the wrapper after casting it.
        /// </summary>
        private void OpenRawFile(string name)
        {
            WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
            wrapper.OpenRawFile(name);
        }

        private void ClosesRawFile()
        {
            WivF1MetaChannel wrapper = (WivF1MetaChannel)Wrapper;
            wrapper.ClosesRawFile();
        }

        public override void AdaptoAcqusition()
        {

        }
    }
}
