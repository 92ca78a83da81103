/*
 * Places a new detection gate at a requested sound path for one shot of an acquisition channel,
 * either on the acquisition module or as a software gate. AddNewGate first scans a gate list for
 * the first disabled slot. For the FPA128M module that list belongs to the shot's receive focal
 * law; for the other modules it belongs to the receive setting. The method gives up when eight or
 * more gates are already enabled. Otherwise it converts the sound path to samples, programs the
 * slot, mirrors it to a separate transmit setting where one exists, and copies the result back
 * into the AT channel's hardware gate in sound-path units, all while frame writing on the
 * project's reconstructer manager is blocked. AddNewGateSW skips the slot search, picks thresholds
 * from the bipolar flag and hands off to an overload.
 */
using System;

using ivKernel;
using mutKernel;
using mutGUIKernel;


namespace ivF1
{
    /// <summary>
    ///  System acquisition class. ivF1
    /// </summary>
    public partial class ivF1 : ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Works on shot shot_id of channel. SoundPathToSample turns sp into a sample position on
        /// the AT channel. Nothing changes and frame writing is never blocked when any of these
        /// holds: the AT channel is null, the receive setting is null, the module type is not one
        /// of the five handled, or eight or more gates are already enabled.
        /// </summary>
        public override void AddNewGate(ivKernel.ivPhysicalChannel channel, double sp, int shot_id)
        {
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)channel;
            // The receive focal law of the shot supplies three things used below: the AT channel
            // that owns the hardware gates, the RAW channel whose digitalization frequency scales
            // the post trigger, and the project whose reconstructer manager is blocked during the
            // edit.
            ivF1FocalLaw focal_law_rx = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivF1Channel channel_at = focal_law_rx.ChannelAT;
            
            // Both guards run before any gate is read or written, so an early return here leaves
            // every setting and hardware gate as it was.
            if (channel_at == null) return;
            if (physical_channel.SettingRX == null) return;
            
            // free_gate_index stays -1 until a scan meets a disabled gate. free_gate_exists is
            // decided only by the count of enabled gates, not by whether an index was found.
            bool free_gate_exists = false;
            int free_gate_index = -1;

            // Find a gate to use
            switch (physical_channel.SettingRX.ModuleType)
            {
                // Each module case scans the same way: every enabled gate is counted, and the
                // index of the first disabled one is kept. Example: Enable flags true, true,
                // false, true, false give active_gates 3 and free_gate_index 2, so slot 2 is the
                // one reused below.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                {
                    uint active_gates = 0;
                    for (int i = 0; i < ((ivSettingFPR8)physical_channel.SettingRX).Gates.Count; i++)
                    {
                        var gate = ((ivSettingFPR8)physical_channel.SettingRX).Gates[i];
                        if (gate.Enable) active_gates++;
                        else if (free_gate_index == -1) free_gate_index = i;
                    }

                    // Eight enabled gates is the limit in all five module cases. At 8 or more,
                    // free_gate_exists stays false and the method ends without blocking frames or
                    // programming anything.
                    if (active_gates >= 8) free_gate_exists = false;
                    else                   free_gate_exists = true;
                    break;
                }
                // Same scan as the FPR8 case, done on the gate list of the FPR8A receive setting.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                {
    
                    uint active_gates = 0;
                    for (int i = 0; i < ((ivSettingFPR8A)physical_channel.SettingRX).Gates.Count; i++)
                    {
                        var gate = ((ivSettingFPR8A)physical_channel.SettingRX).Gates[i];
                        if (gate.Enable) active_gates++;
                        else if (free_gate_index == -1) free_gate_index = i;
                    }

                    if (active_gates >= 8) free_gate_exists = false;
                    else                   free_gate_exists = true;
                    break;
                }
                // Same scan, done on the gate list of the FTT2 receive setting.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                {
                    uint active_gates = 0;
                    for (int i = 0; i < ((ivSettingFTT2)physical_channel.SettingRX).Gates.Count; i++)
                    {
                        var gate = ((ivSettingFTT2)physical_channel.SettingRX).Gates[i];
                        if (gate.Enable) active_gates++;
                        else if (free_gate_index == -1) free_gate_index = i;
                    }

                    if (active_gates >= 8) free_gate_exists = false;
                    else                   free_gate_exists = true;
                    break;
                }
                // Same scan, done on the gate list of the FPRHF1 receive setting.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                {
                    uint active_gates = 0;
                    for (int i = 0; i < ((ivSettingFPRHF1)physical_channel.SettingRX).Gates.Count; i++)
                    {
                        var gate = ((ivSettingFPRHF1)physical_channel.SettingRX).Gates[i];
                        if (gate.Enable) active_gates++;
                        else if (free_gate_index == -1) free_gate_index = i;
                    }

                    if (active_gates >= 8) free_gate_exists = false;
                    else                   free_gate_exists = true;
                    break;
                }
                // For FPA128M the gates belong to the shot's receive focal law rather than to the
                // receive setting. The second switch fetches this same focal law again, so the
                // free index addresses the list that was scanned here.
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                {
                    ivFPA128MFocalLaw focal_law = (channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw).FocalLaw;
                
                    uint active_gates = 0;
                    for (int i = 0; i < focal_law.Gates.Count; i++)
                    {
                        var gate = focal_law.Gates[i];
                        if (gate.Enable) active_gates++;
                        else if (free_gate_index == -1) free_gate_index = i;
                    }

                    if (active_gates >= 8) free_gate_exists = false;
                    else                   free_gate_exists = true;
                    break;
                }
                // Any other module type returns before BlockWriteFrames is called, so there is no
                // block to release.
                default:
                {
                    return;
                }
            }

            if (free_gate_exists)
            {
                // Frame writes stay blocked from here until ReleaseWriteFrames at the end of this
                // block. That release runs after the gates field, the meta channel and the change
                // event have all been updated.
                BlockWriteFrames(focal_law_rx.ProjectAT.ReconstructerManager);
                
                // Every branch of the switch below assigns gate. The switch needs no default
                // because the first switch already returned for any other module type.
                ivF1Gate gate = null;
                switch (physical_channel.SettingRX.ModuleType)
                {
                    // FPR8 branch: the free slot found by the scan is taken from the receive
                    // setting's gate list and is filled in field by field.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivSettingFPR8 setting_fw = (ivSettingFPR8)physical_channel.SettingRX;

                        gate = setting_fw.Gates[free_gate_index];

                        // Programar compuerta hw                        
                        double gate_start_path = channel_at.SoundPathToSample(sp);
                        // Start and end are computed from the same sample position. The gate's
                        // width comes only from the fixed offset added to End below.
                        double gate_end_path = channel_at.SoundPathToSample(sp);
                        // When the interface gate is disabled, the post trigger is subtracted from
                        // both positions after scaling by the AT-to-RAW frequency ratio. Example:
                        // PostTrigger 40, AT at 100 and RAW at 50 give a ratio of 2, so 80 samples
                        // come off and 1500.2 becomes 1420.2. With the interface gate enabled, no
                        // shift is applied.
                        if (!setting_fw.InterfaceGate.Enable)
                        {
                            gate_start_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / focal_law_rx.ChannelRAW.DigitalizationFrequency);
                            gate_end_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / focal_law_rx.ChannelRAW.DigitalizationFrequency);
                        }

                        gate.Enable = true;
                        // Math.Ceiling rounds up to the next whole sample before the cast to uint.
                        // A negative path is held at 0 before the cast, so the gate starts at the
                        // first sample.
                        gate.Start = (uint)Math.Max(0, Math.Ceiling(gate_start_path));
                        // The gate ends 100 samples after the requested start, and not below 0.
                        // Example: a start of 1200.3 rounds to Start 1201 and End 1301.
                        gate.End = (uint)Math.Max(0, Math.Ceiling(gate_end_path) + 100);
                        // One echo is set on the module gate. The hardware gate copy below
                        // receives NumberOfEchoes + 1.
                        gate.NumberOfEchoes = 1;
                        // Polarity follows the signal mode. RF gives BOTH, rectified negative
                        // gives NEGATIVE, and every other listed mode gives POSITIVE. A mode that
                        // is not listed leaves the slot's earlier polarity in place.
                        switch (setting_fw.SignalMode)
                        {
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:     gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE; break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;     break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:     gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                        }
                        // The threshold is a fixed 25 in all five branches. The hardware gate copy
                        // turns it into upper and lower levels according to polarity.
                        gate.Threshold = 25;
                        if (gate.Start < 0)            gate.Start = 0;
                        // Start is held to at most 32766 and End to at most 32767. Example: a
                        // computed Start of 40000 and End of 40100 become 32766 and 32767, a
                        // one-sample gate.
                        if (gate.Start > 32766)        gate.Start = 32766;
                        if (gate.End   > 32767)        gate.End   = 32767;
                        if (gate.Start > gate.End)     gate.Enable = false;
                        // The receive setting is programmed only after every field, clamps
                        // included, has its final value.
                        setting_fw.Program(gate);
                        // This is a reference comparison. When RX and TX are separate setting
                        // objects, the TX slot with the same index gets every field copied from
                        // the receive gate and is programmed too. The copy includes MSE and
                        // TOFMode, which this method does not set, so they carry over from the
                        // receive slot. When RX and TX are one object, this step is skipped.
                        if (physical_channel.SettingRX != physical_channel.SettingTX)
                        {
                            ivSettingFPR8 setting_fw_rf = (ivSettingFPR8)physical_channel.SettingTX;
                            var gate_tx = setting_fw_rf.Gates[free_gate_index];
                            gate_tx.Enable          = gate.Enable;
                            gate_tx.MSE             = gate.MSE;
                            gate_tx.Start           = gate.Start;
                            gate_tx.End             = gate.End;
                            gate_tx.NumberOfEchoes  = gate.NumberOfEchoes;
                            gate_tx.Polarity        = gate.Polarity;
                            gate_tx.TOFMode         = gate.TOFMode;
                            gate_tx.Threshold       = gate.Threshold;
                            setting_fw_rf.Program(gate_tx);
                        }

                        // The AT channel's hardware gate with the same index is filled from the
                        // clamped sample positions converted back to sound path. It therefore
                        // reflects what was actually programmed, not the sp that was asked for.
                        mutGate gate_hw = channel_at.GatesHW(free_gate_index);
                        gate_start_path = channel_at.SampleToSoundPath(gate.Start);
                        gate_end_path   = channel_at.SampleToSoundPath(gate.End);

                        gate_hw.EnableHW = gate.Enable;
                        // With NumberOfEchoes at 1, EchoesNumber becomes 2.
                        gate_hw.EchoesNumber = gate.NumberOfEchoes + 1;                        
                        gate_hw.Start = gate_start_path;
                        gate_hw.End = gate_end_path;

                        // Hardware thresholds follow polarity. With Threshold 25, BOTH gives upper
                        // 25 and lower -25, NEGATIVE gives 0 and -25, and POSITIVE gives 25 and 0.
                        // A polarity outside these three leaves the thresholds and polarity of the
                        // hardware gate untouched.
                        switch(gate.Polarity)
                        {
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:       gate_hw.UpperThreshold = gate.Threshold; gate_hw.LowerThreshold = -gate.Threshold; gate_hw.Polarity = mutGate.PolarityType.BOTH;        break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:   gate_hw.UpperThreshold = 0; gate_hw.LowerThreshold = -gate.Threshold;    gate_hw.Polarity = mutGate.PolarityType.NEGATIVE;    break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:   gate_hw.UpperThreshold = gate.Threshold;  gate_hw.LowerThreshold = 0;          gate_hw.Polarity = mutGate.PolarityType.POSITIVE;    break;
                        }
                        break;
                    }
                    // FPR8A branch: matches the FPR8 branch step for step, but takes the FPR8A
                    // setting type and signal modes, which map onto the FPR8 polarity values.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivSettingFPR8A setting_fw = (ivSettingFPR8A)physical_channel.SettingRX;

                        gate = setting_fw.Gates[free_gate_index];

                        // Programar compuerta hw                        
                        double gate_start_path = channel_at.SoundPathToSample(sp);
                        double gate_end_path = channel_at.SoundPathToSample(sp);
                        // The post trigger shift uses the same AT-to-RAW frequency ratio as FPR8
                        // and applies only while the interface gate is disabled.
                        if (!setting_fw.InterfaceGate.Enable)
                        {
                            gate_start_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / focal_law_rx.ChannelRAW.DigitalizationFrequency);
                            gate_end_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / focal_law_rx.ChannelRAW.DigitalizationFrequency);
                        }

                        gate.Enable = true;
                        gate.Start = (uint)Math.Max(0, Math.Ceiling(gate_start_path));
                        // End lies 100 samples past the rounded start before clamping. Example: a
                        // start path of -30 gives Start 0 and End 70.
                        gate.End = (uint)Math.Max(0, Math.Ceiling(gate_end_path) + 100);
                        gate.NumberOfEchoes = 1;
                        // Same polarity mapping as FPR8: RF to BOTH, rectified negative to
                        // NEGATIVE, other listed modes to POSITIVE.
                        switch (setting_fw.SignalMode)
                        {
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:     gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE; break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;     break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:     gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                        }
                        gate.Threshold = 25;
                        if (gate.Start < 0)            gate.Start = 0;
                        if (gate.Start > 32766)        gate.Start = 32766;
                        if (gate.End   > 32767)        gate.End   = 32767;
                        if (gate.Start > gate.End)     gate.Enable = false;
                        setting_fw.Program(gate);
                        // When TX is a separate setting object, its slot with the same index is
                        // mirrored from the receive gate and programmed, as in the FPR8 branch.
                        if (physical_channel.SettingRX != physical_channel.SettingTX)
                        {
                            ivSettingFPR8A setting_fw_rf = (ivSettingFPR8A)physical_channel.SettingTX;
                            var gate_tx = setting_fw_rf.Gates[free_gate_index];
                            gate_tx.Enable          = gate.Enable;
                            gate_tx.MSE             = gate.MSE;
                            gate_tx.Start           = gate.Start;
                            gate_tx.End             = gate.End;
                            gate_tx.NumberOfEchoes  = gate.NumberOfEchoes;
                            gate_tx.Polarity        = gate.Polarity;
                            gate_tx.TOFMode         = gate.TOFMode;
                            gate_tx.Threshold       = gate.Threshold;
                            setting_fw_rf.Program(gate_tx);
                        }

                        // The hardware gate gets the clamped positions back in sound-path units
                        // and the thresholds chosen by polarity.
                        mutGate gate_hw = channel_at.GatesHW(free_gate_index);
                        gate_start_path = channel_at.SampleToSoundPath(gate.Start);
                        gate_end_path = channel_at.SampleToSoundPath(gate.End);

                        gate_hw.EnableHW = gate.Enable;
                        gate_hw.EchoesNumber = gate.NumberOfEchoes + 1;
                        gate_hw.Start = gate_start_path;
                        gate_hw.End = gate_end_path;

                        switch(gate.Polarity)
                        {
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:       gate_hw.UpperThreshold = gate.Threshold; gate_hw.LowerThreshold = -gate.Threshold; gate_hw.Polarity = mutGate.PolarityType.BOTH;        break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:   gate_hw.UpperThreshold = 0; gate_hw.LowerThreshold = -gate.Threshold;    gate_hw.Polarity = mutGate.PolarityType.NEGATIVE;    break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:   gate_hw.UpperThreshold = gate.Threshold;  gate_hw.LowerThreshold = 0;          gate_hw.Polarity = mutGate.PolarityType.POSITIVE;    break;
                        }
                        break;
                    }
                    // FTT2 branch: follows the FPR8 sequence with the FTT2 setting type. Its mode
                    // switch maps RF to BOTH, rectified negative to NEGATIVE and its other listed
                    // modes to POSITIVE.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivSettingFTT2 setting_fw = (ivSettingFTT2)physical_channel.SettingRX;

                        gate = setting_fw.Gates[free_gate_index];

                        // Programar compuerta hw
                        double gate_start_path = channel_at.SoundPathToSample(sp);
                        double gate_end_path = channel_at.SoundPathToSample(sp);
                        // The post trigger is scaled by the AT-to-RAW frequency ratio and
                        // subtracted only while the interface gate is disabled.
                        if (!setting_fw.InterfaceGate.Enable)
                        {
                            gate_start_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / focal_law_rx.ChannelRAW.DigitalizationFrequency);
                            gate_end_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / focal_law_rx.ChannelRAW.DigitalizationFrequency);
                        }

                        gate.Enable = true;
                        gate.Start = (uint)Math.Max(0, Math.Ceiling(gate_start_path));
                        // As in the other branches, End is the rounded start plus 100 samples,
                        // held at 0 or more.
                        gate.End = (uint)Math.Max(0, Math.Ceiling(gate_end_path) + 100);
                        gate.NumberOfEchoes = 1;
                        switch (setting_fw.SignalMode)
                        {
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_POSITIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_NEGATIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE; break;
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF:     gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;     break;
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_TRUE_ENVELOPE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RECTIFIED_FULL_WAVE:     gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                        }
                        gate.Threshold = 25;
                        if (gate.Start < 0)            gate.Start = 0;
                        if (gate.Start > 32766)        gate.Start = 32766;
                        if (gate.End   > 32767)        gate.End   = 32767;
                        if (gate.Start > gate.End)     gate.Enable = false;

                        // The receive setting is programmed first, then the transmit setting when
                        // it is a separate object.
                        setting_fw.Program(gate);
                        if (physical_channel.SettingRX != physical_channel.SettingTX)
                        {
                            ivSettingFTT2 setting_fw_tt = (ivSettingFTT2)physical_channel.SettingTX;
                            var gate_tx = setting_fw_tt.Gates[free_gate_index];
                            gate_tx.Enable          = gate.Enable;
                            gate_tx.MSE             = gate.MSE;
                            gate_tx.Start           = gate.Start;
                            gate_tx.End             = gate.End;
                            gate_tx.NumberOfEchoes  = gate.NumberOfEchoes;
                            gate_tx.Polarity        = gate.Polarity;
                            gate_tx.TOFMode         = gate.TOFMode;
                            gate_tx.Threshold       = gate.Threshold;
                            setting_fw_tt.Program(gate_tx);
                        }

                        // The hardware gate mirrors the programmed slot, converted from samples
                        // back to sound path.
                        mutGate gate_hw = channel_at.GatesHW(free_gate_index);
                        gate_start_path = channel_at.SampleToSoundPath(gate.Start);
                        gate_end_path   = channel_at.SampleToSoundPath(gate.End);
                        
                        gate_hw.EnableHW = gate.Enable;
                        gate_hw.EchoesNumber = gate.NumberOfEchoes + 1;
                        gate_hw.Start = gate_start_path;
                        gate_hw.End = gate_end_path;

                        switch(gate.Polarity)
                        {
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:       gate_hw.UpperThreshold = gate.Threshold; gate_hw.LowerThreshold = -gate.Threshold; gate_hw.Polarity = mutGate.PolarityType.BOTH;        break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:   gate_hw.UpperThreshold = 0; gate_hw.LowerThreshold = -gate.Threshold;    gate_hw.Polarity = mutGate.PolarityType.NEGATIVE;    break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:   gate_hw.UpperThreshold = gate.Threshold;  gate_hw.LowerThreshold = 0;          gate_hw.Polarity = mutGate.PolarityType.POSITIVE;    break;
                        }
                        break;
                    }
                    // FPRHF1 branch: differs from FPR8 in two ways. The post trigger is scaled by
                    // the AT frequency over a fixed 2000 instead of over the RAW channel's
                    // frequency, and the gate is 1000 samples wide instead of 100.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivSettingFPRHF1 setting_fw = (ivSettingFPRHF1)physical_channel.SettingRX;

                        gate = setting_fw.Gates[free_gate_index];

                        // Programar compuerta hw                        
                        double gate_start_path = channel_at.SoundPathToSample(sp);
                        double gate_end_path   = channel_at.SoundPathToSample(sp);
                        if (!setting_fw.InterfaceGate.Enable)
                        {
                            // Example: an AT frequency of 4000 gives a factor of 2, so a
                            // PostTrigger of 40 takes 80 samples off both positions.
                            gate_start_path -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / 2000);
                            gate_end_path   -= setting_fw.PostTrigger * (channel_at.DigitalizationFrequency / 2000);
                        }

                        gate.Enable = true;
                        gate.Start = (uint)Math.Max(0, Math.Ceiling(gate_start_path));
                        // Example: a start path of 1200.3 rounds to Start 1201 and End 2201,
                        // before the 32766 and 32767 clamps apply.
                        gate.End = (uint)Math.Max(0, Math.Ceiling(gate_end_path) + 1000);
                        gate.NumberOfEchoes = 1;

                        // Only four FPRHF1 modes are mapped. Any other mode leaves the slot's
                        // earlier polarity, which then also decides the hardware thresholds.
                        switch (setting_fw.SignalMode)
                        {
                            case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE; break;
                            case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE    : gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF    : gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;     break;
                        }
                        gate.Threshold = 25;
                        if (gate.Start < 0)            gate.Start = 0;
                        if (gate.Start > 32766)        gate.Start = 32766;
                        if (gate.End   > 32767)        gate.End   = 32767;
                        if (gate.Start > gate.End)     gate.Enable = false;
                        setting_fw.Program(gate);

                        // A separate transmit setting gets its slot with the same index mirrored
                        // from the receive gate and programmed.
                        if (physical_channel.SettingRX != physical_channel.SettingTX)
                        {
                            ivSettingFPRHF1 setting_fw_rf = (ivSettingFPRHF1)physical_channel.SettingTX;
                            var gate_tx = setting_fw_rf.Gates[free_gate_index];
                            gate_tx.Enable          = gate.Enable;
                            gate_tx.MSE             = gate.MSE;
                            gate_tx.Start           = gate.Start;
                            gate_tx.End             = gate.End;
                            gate_tx.NumberOfEchoes  = gate.NumberOfEchoes;
                            gate_tx.Polarity        = gate.Polarity;
                            gate_tx.TOFMode         = gate.TOFMode;
                            gate_tx.Threshold       = gate.Threshold;
                            setting_fw_rf.Program(gate_tx);
                        }

                        // The hardware gate takes the clamped positions converted back to sound
                        // path, EchoesNumber 2 and thresholds by polarity.
                        mutGate gate_hw = channel_at.GatesHW(free_gate_index);
                        gate_start_path = channel_at.SampleToSoundPath(gate.Start);
                        gate_end_path   = channel_at.SampleToSoundPath(gate.End);

                        gate_hw.EnableHW = gate.Enable;
                        gate_hw.EchoesNumber = gate.NumberOfEchoes + 1;
                        gate_hw.Start = gate_start_path;
                        gate_hw.End = gate_end_path;

                        switch(gate.Polarity)
                        {
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:       gate_hw.UpperThreshold = gate.Threshold; gate_hw.LowerThreshold = -gate.Threshold; gate_hw.Polarity = mutGate.PolarityType.BOTH;        break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:   gate_hw.UpperThreshold = 0; gate_hw.LowerThreshold = -gate.Threshold;    gate_hw.Polarity = mutGate.PolarityType.NEGATIVE;    break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:   gate_hw.UpperThreshold = gate.Threshold;  gate_hw.LowerThreshold = 0;          gate_hw.Polarity = mutGate.PolarityType.POSITIVE;    break;
                        }
                        break;
                    }
                    // FPA128M branch: the gate, its programming and the post trigger come from the
                    // shot's focal law. Only the interface gate flag and the signal mode come from
                    // the receive setting. No transmit setting is mirrored in this branch.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        // This is the same focal law scanned earlier, so free_gate_index addresses
                        // that list.
                        ivFPA128MFocalLaw focal_law = (channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw).FocalLaw;
                        ivSettingFPA128M setting_fw = (ivSettingFPA128M)physical_channel.SettingRX;

                        gate = focal_law.Gates[free_gate_index];

                        // Programar compuerta hw
                        double gate_start_path = channel_at.SoundPathToSample(sp);
                        double gate_end_path   = channel_at.SoundPathToSample(sp);
                        // The focal law's post trigger is multiplied by the AT frequency, divided
                        // by 1000 and rounded up to whole samples. Example: PostTrigger 20 at
                        // frequency 100 gives 2000 / 1000 = 2 samples. It is subtracted only while
                        // the interface gate is disabled.
                        double post_trigger = Math.Ceiling(focal_law.PostTrigger * channel_at.DigitalizationFrequency / 1000);
                        if (!setting_fw.InterfaceGate.Enable)
                        {
                            gate_start_path -= post_trigger;
                            gate_end_path   -= post_trigger;
                        }

                        gate.Enable = true;
                        gate.Start = (uint)Math.Max(0, Math.Ceiling(gate_start_path));
                        gate.End = (uint)Math.Max(0, Math.Ceiling(gate_end_path) + 100);
                        gate.NumberOfEchoes = 1;

                        // Polarity mapping: RF to BOTH, rectified negative to NEGATIVE, other
                        // listed modes to POSITIVE. An unlisted mode keeps the earlier polarity.
                        switch (setting_fw.SignalMode)
                        {
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE; break;
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF    : gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;     break;
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE: gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE    : gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                            case WivF1.WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:gate.Polarity = WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE; break;
                        }
                        gate.Threshold = 25;
                        if (gate.Start < 0)            gate.Start = 0;
                        if (gate.Start > 32766)        gate.Start = 32766;
                        if (gate.End   > 32767)        gate.End   = 32767;
                        if (gate.Start > gate.End)     gate.Enable = false;
                                                
                        // The gate is programmed through the focal law rather than through the
                        // setting.
                        focal_law.Program(gate);

                        // The hardware gate with the same index on the AT channel takes the
                        // programmed positions in sound-path units.
                        mutGate gate_hw = channel_at.GatesHW(free_gate_index);
                        gate_start_path = channel_at.SampleToSoundPath(gate.Start);
                        gate_end_path   = channel_at.SampleToSoundPath(gate.End);

                        gate_hw.EnableHW = gate.Enable;
                        gate_hw.EchoesNumber = gate.NumberOfEchoes + 1;
                        gate_hw.Start = gate_start_path;
                        gate_hw.End = gate_end_path;

                        switch(gate.Polarity)
                        {
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:       gate_hw.UpperThreshold = gate.Threshold; gate_hw.LowerThreshold = -gate.Threshold; gate_hw.Polarity = mutGate.PolarityType.BOTH;        break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:   gate_hw.UpperThreshold = 0; gate_hw.LowerThreshold = -gate.Threshold;    gate_hw.Polarity = mutGate.PolarityType.NEGATIVE;    break;
                            case WivF1.WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:   gate_hw.UpperThreshold = gate.Threshold;  gate_hw.LowerThreshold = 0;          gate_hw.Polarity = mutGate.PolarityType.POSITIVE;    break;
                        }
                        break;
                    }
                }

                // By this point one branch has set both the module gate and the AT channel's
                // hardware gate. The channel's gates field is refreshed with true, and the
                // project's meta channel is passed again to the reconstructer manager.
                channel_at.UpdateGatesField(true);
                focal_law_rx.ProjectAT.ReconstructerManager.SetMetaChannel(focal_law_rx.ProjectAT.MetaChannel);

                // The change event carries the channel, the Gates change kind and the shot id, and
                // it is raised while frame writes are still blocked.
                OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Gates, shot_id);

                // Matches the BlockWriteFrames call above on the same reconstructer manager. Both
                // calls run only when a free gate existed.
                ReleaseWriteFrames(focal_law_rx.ProjectAT.ReconstructerManager);
            }
        }

        /// <summary>
        /// Software variant: there is no slot search or eight-gate limit. The thresholds come from
        /// the Bipolar flag of the shot's FW channel. The gate then spans sp to sp + 100 in sp's
        /// own units, unlike the hardware path, which adds 100 after conversion to samples. The
        /// result is whatever the overload returns.
        /// </summary>
        public override mutSWGate AddNewGateSW(ivKernel.ivPhysicalChannel channel, double sp, int shot_id)
        {
            double uth, lth;

            // A bipolar channel gets levels 25 and -25, as for BOTH polarity in hardware. Any
            // other channel gets 25 and 0, as for POSITIVE.
            if ((channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw).ChannelFW.Bipolar)
            {
                uth = 25;
                lth = -25;
            }
            else
            {
                uth = 25;
                lth = 0;
            }
            // The arguments go in the order start, end, lower threshold, upper threshold, shot.
            // Example: sp 50 on a bipolar channel passes 50, 150, -25, 25.
            return AddNewGateSW(channel, sp, sp + 100, lth, uth, shot_id);
        }
    }    
}
