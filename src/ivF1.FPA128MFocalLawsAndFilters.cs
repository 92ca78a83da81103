/*
 * Programs the FPA128M receiver of a physical channel: post-trigger, A-scan acquisition modes
 * (8-bit, compression, prescaler), gates, iterative and IIR filters, and the DAC curve. Each
 * public method first compares the channel's module type with FPA128M and returns at once when it
 * differs. Most methods follow one sequence: block frame writes on the focal law's reconstructer
 * managers, clamp the edited values, copy them to the other shots' focal laws when the acquisition
 * manager's ApplyToAllShots is set, program the hardware, refresh the FW/AT channel fields and
 * DAC, hand the meta channel back to its reconstructer manager, re-adjust time slot durations,
 * release the frame writes, and raise OnActivePhysicalChannelPropertiesChanged so the active chart
 * redraws. The Gates method drives the gate overload with refreshAllShots false so that blocking,
 * release and the event happen once for the whole loop.
 */
using System.Linq;
using ivCommands;
using ivKernel;
using mutKernel;
using mutApplication;
using ivF1;
using WivF1;
using ivF1Commands;
using ivF1.LogicalSignals.Interfaces;
using NationalInstruments.UI;
using System.Windows.Forms;
namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        #region FPA128M

        /// <summary>
        /// Reprograms the post-trigger of the focal law of one shot and refreshes both of its
        /// channels and their DAC curves.
        /// </summary>
        public void ProgramFocalLawFPA128MPostTrigger(ivF1PhysicalChannel channel, int shot_id)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw rx_focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw focal_law = rx_focal_law.FocalLaw as ivFPA128MFocalLaw;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;
            // Clamps the post-trigger to 0..16,000,000, so for example -5 becomes 0 and 2e7
            // becomes 16000000 before it reaches the hardware.
            if (focal_law.PostTrigger < 0) focal_law.PostTrigger = 0;
            if (focal_law.PostTrigger > 16e6) focal_law.PostTrigger = 16000000;

            // The FW and AT managers are blocked for the whole reprogramming, and each block is
            // matched by a ReleaseWriteFrames on the same manager at the end of the method, in
            // reverse order.
            BlockWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);
            BlockWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);

            focal_law.ProgramPostTrigger(focal_law.PostTrigger);

            // Each channel refreshes its fields from the setting before its DAC is updated, the
            // same order the prescaler method uses.
            rx_focal_law.ChannelFW.UpateFieldFromSetting(true);
            rx_focal_law.ChannelFW.UpdateDAC();
            rx_focal_law.ChannelAT.UpateFieldFromSetting(true);
            rx_focal_law.ChannelAT.UpdateDAC();

            // The meta channel is handed back to each reconstructer manager after the channel
            // fields change, while writes are still blocked.
            rx_focal_law.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectFW.MetaChannel);
            rx_focal_law.ProjectAT.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectAT.MetaChannel);

            // Time slot durations are recomputed before frame writes resume, since the
            // post-trigger length feeds into them.
            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.NO_CHANGE, shot_id); // provider event so active chart gets updated
        }

        /// <summary>
        /// Applies a change of the 8-bit acquisition flag to one shot, and to every other shot when
        /// ApplyToAllShots is set, then reprograms the acquisitions and rebuilds the FW frame
        /// definition.
        /// </summary>
        public void ProgramFocalLawFPA128MACQ8BitsMode(ivF1PhysicalChannel channel, int shot_id)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw rx_focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw focal_law = rx_focal_law.FocalLaw as ivFPA128MFocalLaw;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            // When 8-bit mode and compression are both on, 8-bit wins: with Mode8 on, compression
            // on and prescaler 4, the result is compression off and prescaler 1.
            if (focal_law.AcqASCAN.Mode8BitsOn && focal_law.AcqASCAN.CompressionOn) // Compression is not compatible with Mode8
            {
                focal_law.AcqASCAN.CompressionOn = false;
                focal_law.AcqASCAN.Preescaler = 1;

            }

            // The three acquisition values are copied to the other shots before any of them is
            // programmed; the reference comparison skips the law being edited.
            if (m_acquisition_manager.ApplyToAllShots)
            {
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                    if (_FocalLaw != focal_law)
                    {
                        _FocalLaw.AcqASCAN.Mode8BitsOn = focal_law.AcqASCAN.Mode8BitsOn;
                        _FocalLaw.AcqASCAN.CompressionOn = focal_law.AcqASCAN.CompressionOn;
                        _FocalLaw.AcqASCAN.Preescaler = focal_law.AcqASCAN.Preescaler;
                    }
                }
            }
            
            // Only the FW and AT managers are blocked here; the RAW project is left untouched by
            // this method.
            BlockWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);
            BlockWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);
            // The edited law is programmed first; no DAC update follows in this method, only the
            // channel field refresh.
            focal_law.Program(focal_law.AcqASCAN);

            ((ivF1Channel)focal_law.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)focal_law.ChannelAT).UpateFieldFromSetting(true);
            
            // Second pass: each other law is programmed with the values copied above and its FW
            // and AT fields are refreshed.
            if (m_acquisition_manager.ApplyToAllShots)
            {
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                    if (_FocalLaw != focal_law)
                    {
                        _FocalLaw.Program(_FocalLaw.AcqASCAN);
                        ((ivF1Channel)_FocalLaw.ChannelFW).UpateFieldFromSetting(true);
                        ((ivF1Channel)_FocalLaw.ChannelAT).UpateFieldFromSetting(true);
                    }
                }
            }

            // The FW frame definition is rebuilt for the current calibration mode and then handed
            // to its reconstructer manager.
            rx_focal_law.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            rx_focal_law.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectFW.MetaChannel);
            
            ReleaseWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);

            // The FW reference system is re-initialized after frame writes are released, just
            // before the chart event is raised.
            rx_focal_law.ProjectFW.InitializeReferenceSystem();
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.NO_CHANGE, shot_id); // provider event so active chart gets updated



        }

        /// <summary>
        /// Applies a change of the compression flag and normalizes the related acquisition values,
        /// then programs every shot's focal law and rebuilds the FW frame definition.
        /// </summary>
        public void ProgramFocalLawFPA128MACQCompressMode(ivF1PhysicalChannel channel, int shot_id)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw rx_focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw focal_law = rx_focal_law.FocalLaw as ivFPA128MFocalLaw;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;
            // Only the FW manager is blocked here; it is released after the reference system is
            // re-initialized.
            BlockWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);

            // After these three checks, compression off always means prescaler 1 and 8-bit off,
            // and compression on always means prescaler at least 2 and 8-bit off, so the two modes
            // are never both on.
            if (!focal_law.AcqASCAN.CompressionOn)
            {
                focal_law.AcqASCAN.Preescaler = 1;
                focal_law.AcqASCAN.Mode8BitsOn = false;
            }
            // For example, compression on with prescaler 1 becomes prescaler 2, while compression
            // on with prescaler 8 stays at 8.
            if (focal_law.AcqASCAN.CompressionOn && focal_law.AcqASCAN.Preescaler <=1)
            {
                focal_law.AcqASCAN.Preescaler = 2; // FOR COMPRESSION MODE, Preescaler must be at least 2
            }

            if (focal_law.AcqASCAN.CompressionOn) // Compression is not compatible with 8 bits mode
            {
                focal_law.AcqASCAN.Mode8BitsOn = false;
            }

            // This copy runs without checking ApplyToAllShots, so every shot's law takes the
            // edited law's 8-bit flag, compression flag and prescaler.
            foreach (mutShot shot in channel.Scan.Shots)
            {
                ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                if (_FocalLaw != focal_law)
                {
                    _FocalLaw.AcqASCAN.Mode8BitsOn = focal_law.AcqASCAN.Mode8BitsOn;
                    _FocalLaw.AcqASCAN.CompressionOn = focal_law.AcqASCAN.CompressionOn;
                    _FocalLaw.AcqASCAN.Preescaler = focal_law.AcqASCAN.Preescaler;
                }
            }

            // The edited law is programmed and its FW fields refreshed before the other laws are
            // programmed in the loop below.
            focal_law.Program(focal_law.AcqASCAN);

            ((ivF1Channel)focal_law.ChannelFW).UpateFieldFromSetting(true);
            foreach (mutShot shot in channel.Scan.Shots)
            {
                ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                if (_FocalLaw != focal_law)
                {
                    _FocalLaw.Program(_FocalLaw.AcqASCAN);
                    ((ivF1Channel)_FocalLaw.ChannelFW).UpateFieldFromSetting(true);
                }
            }

            // Frame definition, meta channel and reference system are all renewed while FW writes
            // are still blocked.
            rx_focal_law.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            rx_focal_law.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectFW.MetaChannel);
            rx_focal_law.ProjectFW.InitializeReferenceSystem();
            ReleaseWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.NO_CHANGE, shot_id); // provider event so active chart gets updated

        
        }

        /// <summary>
        /// Clamps the prescaler to 2..64 when compression is on and to 1..64 otherwise. Then it
        /// programs the prescaler and refreshes the RAW (where the law has one), FW and AT channels
        /// together with their DAC curves.
        /// </summary>
        public void ProgramFocalLawFPA128MPreescalerACQ(ivF1PhysicalChannel channel, int shot_id)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw rx_focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw focal_law = rx_focal_law.FocalLaw as ivFPA128MFocalLaw;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;
            
            // RAW, where the law has one, is blocked as well here, because a prescaler change
            // alters the RAW channel's sampling too.
            if (rx_focal_law.ProjectRAW != null) BlockWriteFrames(rx_focal_law.ProjectRAW.ReconstructerManager);
            BlockWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);
            BlockWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);

            // Examples: compression on with prescaler 1 becomes 2, compression on with 100 becomes
            // 64, compression off with 0 becomes 1.
            if (focal_law.AcqASCAN.CompressionOn)
            {
                if (focal_law.AcqASCAN.Preescaler < 2) focal_law.AcqASCAN.Preescaler = 2;
                if (focal_law.AcqASCAN.Preescaler > 64) focal_law.AcqASCAN.Preescaler = 64;
            }
            else
            {
                if (focal_law.AcqASCAN.Preescaler < 1) focal_law.AcqASCAN.Preescaler = 1;
                if (focal_law.AcqASCAN.Preescaler > 64) focal_law.AcqASCAN.Preescaler = 64;
            }

            // With ApplyToAllShots set, the edited law's 8-bit flag, compression flag and clamped
            // prescaler are copied to every other shot before programming.
            if (m_acquisition_manager.ApplyToAllShots)
            {
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                    if (_FocalLaw != focal_law)
                    {
                        _FocalLaw.AcqASCAN.Mode8BitsOn = focal_law.AcqASCAN.Mode8BitsOn;
                        _FocalLaw.AcqASCAN.CompressionOn = focal_law.AcqASCAN.CompressionOn;
                        _FocalLaw.AcqASCAN.Preescaler = focal_law.AcqASCAN.Preescaler;
                    }
                }
            }
            // The edited law is programmed, then its FW, RAW (when present) and AT fields are
            // refreshed, and only then are the FW and AT DAC curves updated.
            focal_law.Program(focal_law.AcqASCAN);
             
            ((ivF1Channel)focal_law.ChannelFW).UpateFieldFromSetting(true);
            if (focal_law.ChannelRAW != null) ((ivF1Channel)focal_law.ChannelRAW).UpateFieldFromSetting(true);
            ((ivF1Channel)focal_law.ChannelAT).UpateFieldFromSetting(true);
            
            ((ivF1Channel)focal_law.ChannelFW).UpdateDAC();
            ((ivF1Channel)focal_law.ChannelAT).UpdateDAC();

            // Each other law is programmed and refreshed the same way, RAW included where it has
            // one.
            if (m_acquisition_manager.ApplyToAllShots)
            {
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                    if (_FocalLaw != focal_law)
                    {
                        _FocalLaw.Program(_FocalLaw.AcqASCAN);
                        if (_FocalLaw.ChannelRAW != null) ((ivF1Channel)_FocalLaw.ChannelRAW).UpateFieldFromSetting(true);
                        ((ivF1Channel)_FocalLaw.ChannelFW).UpateFieldFromSetting(true);
                        ((ivF1Channel)_FocalLaw.ChannelFW).UpdateDAC();
                        ((ivF1Channel)_FocalLaw.ChannelAT).UpateFieldFromSetting(true);
                        ((ivF1Channel)_FocalLaw.ChannelAT).UpdateDAC();
                    }
                }
            }
            // Only the FW frame definition is rebuilt and handed back to its reconstructer
            // manager.
            rx_focal_law.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            rx_focal_law.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectFW.MetaChannel);
            
            // Time slot durations are re-adjusted before any manager is released; the RAW manager
            // is released only when it was blocked above.
            AutoAdjustTimeSlotsDuration(true);
            if (rx_focal_law.ProjectRAW != null) ReleaseWriteFrames(rx_focal_law.ProjectRAW.ReconstructerManager);
            ReleaseWriteFrames(rx_focal_law.ProjectFW.ReconstructerManager);
            ReleaseWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.NO_CHANGE, shot_id); // provider event so active chart gets updated

        
        }

        /// <summary>
        /// Programs one gate index on every shot: each shot's gate goes through the five-argument
        /// overload with refreshAllShots false, so that overload skips its own blocking, meta
        /// channel reset, time slot adjustment, release and event, and this method does them once
        /// around the loop. The projects of shot 0's focal law are the ones blocked and released,
        /// so the scan needs at least one shot and every law needs a gate at gate_index.
        /// </summary>
        public void ProgramFocalLawFPA128MGates(ivF1PhysicalChannel channel, int gate_index)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw focal_law_st = (channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw);
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            BlockWriteFrames(focal_law_st.ProjectAT.ReconstructerManager);
            BlockWriteFrames(focal_law_st.ProjectFW.ReconstructerManager);
            
            {
                for (int shot_index = 0; shot_index < channel.Scan.Shots.Count; shot_index++)
                {
                    ivF1FocalLaw focal_law = (channel.Scan.Shots[shot_index].FocalLawRX as ivF1FocalLaw);
                    ivFPA128MFocalLaw fla = focal_law.FocalLaw as ivFPA128MFocalLaw;
                    ivF1Gate gate = fla.Gates[gate_index];
                    // With ApplyToAllShots set, the shot 0 call already copies its clamped gate to
                    // every other shot and reprograms them, so later iterations program the same
                    // values again.
                    ProgramFocalLawFPA128MGate(channel, shot_index, gate, gate_index, false);
                }
            }

            // Both meta channels are reset once after all gates are programmed, before time slots
            // are re-adjusted and writes resume.
            focal_law_st.ProjectAT.ReconstructerManager.SetMetaChannel(focal_law_st.ProjectAT.MetaChannel);
            focal_law_st.ProjectFW.ReconstructerManager.SetMetaChannel(focal_law_st.ProjectFW.MetaChannel);

            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focal_law_st.ProjectFW.ReconstructerManager);
            ReleaseWriteFrames(focal_law_st.ProjectAT.ReconstructerManager);
            // The event reports GATE_OR_MARKER_MODIFIED for shot 0, whatever gate index was
            // changed.
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.GATE_OR_MARKER_MODIFIED, 0); // provider event so active chart gets updated
        }

        /// <summary>
        /// Single-gate entry point: passes refreshAllShots true, so the call blocks, re-adjusts,
        /// releases and raises the event on its own.
        /// </summary>
        public void ProgramFocalLawFPA128MGate(ivF1PhysicalChannel channel, int shot_id, ivF1Gate gate, int gate_index)
        {
            ProgramFocalLawFPA128MGate(channel, shot_id, gate, gate_index, true);
        }

        /// <summary>
        /// Clamps one gate, optionally copies it to the same gate index on every other shot,
        /// programs it, and mirrors the result into the channel-side hardware gates of AT and FW.
        /// When refreshAllShots is false the caller must do the blocking, meta channel reset, time
        /// slot adjustment, release and event.
        /// </summary>
        public void ProgramFocalLawFPA128MGate(ivF1PhysicalChannel channel, int shot_id, ivF1Gate gate, int gate_index, bool refreshAllShots)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw rx_focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivFPA128MFocalLaw focal_law = rx_focal_law.FocalLaw as ivFPA128MFocalLaw;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;
            // The null-conditional on ProjectFW passes null instead of throwing when the law has
            // no FW project.
            if (refreshAllShots)
            {
                BlockWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);
                BlockWriteFrames(rx_focal_law.ProjectFW?.ReconstructerManager);
            }

            // Echo count is kept in 1..8.
            if (gate.NumberOfEchoes > 8) gate.NumberOfEchoes = 8;
            if (gate.NumberOfEchoes < 1) gate.NumberOfEchoes = 1;

            // Start is kept in 0..32766 and End in 1..32767, so a Start strictly below End stays
            // possible even at the upper limit.
            if (gate.Start < 0) gate.Start = 0;
            if (gate.Start > 32766) gate.Start = 32766;

            if (gate.End < 1) gate.End = 1;
            if (gate.End > 32767) gate.End = 32767;

            // A reversed gate is disabled instead of swapped: Start 40000 clamps to 32766 and,
            // with End 100, the gate is switched off; Start equal to End keeps the gate enabled.
            if (gate.Start > gate.End) gate.Enable = false;
            // Threshold is kept in 1..100 (zero or negative becomes 1) and MSE in 2..64; the
            // calibration enable then follows the gate enable.
            if (gate.Threshold <= 0) gate.Threshold = 1;
            if (gate.Threshold > 100) gate.Threshold = 100;
            if (gate.MSE < 2) gate.MSE = 2;
            if (gate.MSE > 64) gate.MSE = 64;
            gate.CalibrationEnable = gate.Enable;


            // Nine gate fields are copied after clamping, so the other shots receive values
            // already in range.
            if (m_acquisition_manager.ApplyToAllShots)
            {
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;
                    if (_FocalLaw != focal_law)
                    {
                        _FocalLaw.Gates[gate_index].Start = focal_law.Gates[gate_index].Start;
                        _FocalLaw.Gates[gate_index].End = focal_law.Gates[gate_index].End;
                        _FocalLaw.Gates[gate_index].Threshold = focal_law.Gates[gate_index].Threshold;
                        _FocalLaw.Gates[gate_index].MSE = focal_law.Gates[gate_index].MSE;
                        _FocalLaw.Gates[gate_index].TOFMode = focal_law.Gates[gate_index].TOFMode;
                        _FocalLaw.Gates[gate_index].NumberOfEchoes = focal_law.Gates[gate_index].NumberOfEchoes;
                        _FocalLaw.Gates[gate_index].Polarity = focal_law.Gates[gate_index].Polarity;
                        _FocalLaw.Gates[gate_index].Enable = focal_law.Gates[gate_index].Enable;
                        _FocalLaw.Gates[gate_index].CalibrationEnable = focal_law.Gates[gate_index].CalibrationEnable;
                    }
                }
            }
            

            // The channel-side gates and meta channels are updated only when Program reports
            // success; on failure, with refreshAllShots true, time slots are still adjusted,
            // writes released and the event raised.
            if (focal_law.Program(gate))
            {



                // Update HW Gates AT 
                mutKernel.mutGate gAT = rx_focal_law.ChannelAT.GatesHW(gate_index);
                // Gate limits are kept in samples on the focal law but the channel gate works in
                // sound path, so both ends are converted through the AT channel.
                double from_at = rx_focal_law.ChannelAT.SampleToSoundPath(gate.Start);
                double to_at = rx_focal_law.ChannelAT.SampleToSoundPath(gate.End);
                gAT.EnableHW = gate.Enable;
                // The channel gate takes one more echo than the focal law gate: 8 echoes becomes
                // 9.
                gAT.EchoesNumber = gate.NumberOfEchoes + 1;
                gAT.Start = from_at;
                gAT.End = to_at;
                // Threshold 40 gives +40/-40 for BOTH, 0/-40 for NEGATIVE and +40/0 for POSITIVE;
                // any other polarity value leaves the previous thresholds and polarity in place.
                switch (gate.Polarity)
                {

                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                        gAT.UpperThreshold = gate.Threshold;
                        gAT.LowerThreshold = -gate.Threshold;
                        gAT.Polarity = mutKernel.mutGate.PolarityType.BOTH;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                        gAT.UpperThreshold = 0;
                        gAT.LowerThreshold = -gate.Threshold;
                        gAT.Polarity = mutKernel.mutGate.PolarityType.NEGATIVE;
                        break;
                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                        gAT.UpperThreshold = gate.Threshold;
                        gAT.LowerThreshold = 0;
                        gAT.Polarity = mutKernel.mutGate.PolarityType.POSITIVE;
                        break;
                }

                // Update HW Gates FW
                if (rx_focal_law.ChannelFW != null)
                {
                    // The FW gate is a field-by-field copy of the AT gate, including EnableSW,
                    // which keeps whatever value the AT gate already held.
                    mutKernel.mutGate gFW = rx_focal_law.ChannelFW.GatesHW(gate_index);
                    gFW.EnableHW = gAT.EnableHW;
                    gFW.EnableSW = gAT.EnableSW;
                    gFW.EchoesNumber = gAT.EchoesNumber;
                    gFW.Start = gAT.Start;
                    gFW.End = gAT.End;
                    gFW.UpperThreshold = gAT.UpperThreshold;
                    gFW.LowerThreshold = gAT.LowerThreshold;
                    gFW.Polarity = gAT.Polarity;
                }

                (rx_focal_law.ChannelAT as ivF1Channel).UpdateGatesField(true);



                // Each other law programs its own copied gate and converts samples through its own
                // AT channel, so sound-path limits can differ per shot.
                if (m_acquisition_manager.ApplyToAllShots)
                {
                    foreach (mutShot shot in channel.Scan.Shots)
                    {
                        ivFPA128MFocalLaw _FocalLaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw as ivFPA128MFocalLaw;

                        if (_FocalLaw != focal_law)
                        {
                            ivF1Gate _Gate = _FocalLaw.Gates[gate_index];
                            if (_FocalLaw.Program(_Gate))
                            {
                                gAT = _FocalLaw.ChannelAT.GatesHW(gate_index);
                                from_at = _FocalLaw.ChannelAT.SampleToSoundPath(_Gate.Start);
                                to_at = _FocalLaw.ChannelAT.SampleToSoundPath(_Gate.End);
                                gAT.EnableHW = _Gate.Enable;
                                gAT.EchoesNumber = _Gate.NumberOfEchoes + 1;
                                gAT.Start = from_at;
                                gAT.End = to_at;

                                // The switch reads the edited gate's polarity; the copy made
                                // earlier under ApplyToAllShots gave both gates the same polarity,
                                // so it matches _Gate.
                                switch (gate.Polarity)
                                {

                                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                        gAT.UpperThreshold = _Gate.Threshold;
                                        gAT.LowerThreshold = -_Gate.Threshold;
                                        gAT.Polarity = mutKernel.mutGate.PolarityType.BOTH;
                                        break;
                                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                        gAT.UpperThreshold = 0;
                                        gAT.LowerThreshold = -_Gate.Threshold;
                                        gAT.Polarity = mutKernel.mutGate.PolarityType.NEGATIVE;
                                        break;
                                    case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                        gAT.UpperThreshold = _Gate.Threshold;
                                        gAT.LowerThreshold = 0;
                                        gAT.Polarity = mutKernel.mutGate.PolarityType.POSITIVE;
                                        break;
                                }


                                // Update HW Gates FW
                                if (_FocalLaw.ChannelFW != null)
                                {
                                    mutKernel.mutGate gFW = _FocalLaw.ChannelFW.GatesHW(gate_index);
                                    gFW.EnableHW = gAT.EnableHW;
                                    gFW.EnableSW = gAT.EnableSW;
                                    gFW.EchoesNumber = gAT.EchoesNumber;
                                    gFW.Start = gAT.Start;
                                    gFW.End = gAT.End;
                                    gFW.UpperThreshold = gAT.UpperThreshold;
                                    gFW.LowerThreshold = gAT.LowerThreshold;
                                    gFW.Polarity = gAT.Polarity;
                                }

                                (_FocalLaw.ChannelAT as ivF1Channel).UpdateGatesField(true);
                            }


                        }
                    }

                }

                // Meta channels are handed back only on a standalone call; when driven by the
                // Gates loop, that method does it once at the end.
                if (refreshAllShots)
                {
                    rx_focal_law.ProjectAT.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectAT.MetaChannel);
                    rx_focal_law.ProjectFW?.ReconstructerManager.SetMetaChannel(rx_focal_law.ProjectFW.MetaChannel);
                }
            }
        
            // Standalone calls re-adjust time slots, release FW and then AT, and raise the event
            // for the edited shot.
            if (refreshAllShots)
            {
                AutoAdjustTimeSlotsDuration(true);
                ReleaseWriteFrames(rx_focal_law.ProjectFW?.ReconstructerManager);
                ReleaseWriteFrames(rx_focal_law.ProjectAT.ReconstructerManager);
                OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.GATE_OR_MARKER_MODIFIED, shot_id); // provider event so active chart gets updated
            }
        }


        #endregion

        #region FPRHF1
        /// <summary>
        /// Programs the iterative filter of the channel's RX setting and grows or resets the
        /// repetition count of its time slot to fit the highest filter order in that slot. Projects
        /// come from the active focal law.
        /// </summary>
        public void ProgramSettingFPA128MIterativeFilter(ivF1PhysicalChannel channel)
        {
            if (channel.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            BlockWriteFrames(focal_law.ProjectFW.ReconstructerManager);
            BlockWriteFrames(focal_law.ProjectAT.ReconstructerManager);

            // The order is clamped to 2..16 only while the filter is enabled; a disabled filter
            // keeps whatever order it had.
            if (setting.IterativeFilter.Enable)
            {
                if (setting.IterativeFilter.Order < 2) setting.IterativeFilter.Order = 2;
                if (setting.IterativeFilter.Order > 16) setting.IterativeFilter.Order = 16;
            }
            
            setting.Program(setting.IterativeFilter);

            uint max_order = 0;

            // Scans every setting in the same time slot, including this one, and keeps the largest
            // (Order - 1) among enabled iterative filters of FPR8, FPRHF1 and FPA128M settings;
            // other module types are ignored.
            foreach (ivSetting st in setting.TimeSlot.Settings)
            {
                switch (st.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        if (((ivSettingFPR8)st).IterativeFilter.Enable)
                        {
                            if (max_order < (((ivSettingFPR8)st).IterativeFilter.Order - 1))
                                max_order = ((ivSettingFPR8)st).IterativeFilter.Order - 1;
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        if (((ivSettingFPRHF1)st).IterativeFilter.Enable)
                        {
                            if (max_order < (((ivSettingFPRHF1)st).IterativeFilter.Order - 1))
                                max_order = ((ivSettingFPRHF1)st).IterativeFilter.Order - 1;
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        if (((ivSettingFPA128M)st).IterativeFilter.Enable)
                        {
                            if (max_order < (((ivSettingFPA128M)st).IterativeFilter.Order - 1))
                                max_order = ((ivSettingFPA128M)st).IterativeFilter.Order - 1;
                        }
                        break;
                }
            }

            // Example: enabled orders 4 and 9 give 8; with Repetitions 3 the slot becomes 8.
            // Repetitions are only lowered when the slot holds a single setting, in which case
            // they follow max_order exactly, down to 0 when no filter is enabled.
            if (max_order > setting.TimeSlot.Repetitions)
                setting.TimeSlot.Repetitions = (int)max_order;
            else if (setting.TimeSlot.Settings.Count == 1)
                setting.TimeSlot.Repetitions = (int)max_order;


            // Repetitions change the slot timing, so durations are re-adjusted before writes
            // resume.
            AutoAdjustTimeSlotsDuration(true);
            
            ReleaseWriteFrames(focal_law.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(focal_law.ProjectFW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.ITERATIVE_FILTER_CHANGED, channel.ActiveShot); // provider event so active chart gets updated
        }

        /// <summary>
        /// Recomputes the IIR filter coefficients and programs them; unlike the other filter
        /// method, no frame writes are blocked and no time slots are adjusted.
        /// </summary>
        public void ProgramSettingFPA128MIIRFilter(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            ivIIRFilterFPR8 iir = setting.IIRFilter;
            // The sampling frequency is assigned before Compute so the coefficients are computed
            // for 62.5.
            iir.SamplingFrequency = 62.5;
            iir.Compute();
            setting.Program(iir);
            
            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.IIR_FILTER_CHANGED, channel.ActiveShot); // provider event so active chart gets updated
        }
        #endregion

        #region Common

        /// <summary>
        /// Programs the DAC setting, then redraws the DAC curve of the FW and AT channels of every
        /// shot, skipping any channel that is null.
        /// </summary>
        public void ProgramSettingFPA128MDACEnable(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;

            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            setting.Program(setting.DAC);
            foreach (mutShot shot in channel.Scan.Shots)
            {
                ivF1FocalLaw focal_law = (shot.FocalLawRX as ivF1FocalLaw);
                if (focal_law.ChannelFW != null)
                    focal_law.ChannelFW.UpdateDAC();
                if (focal_law.ChannelAT != null)
                    focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.DAC_CHANGED, channel.ActiveShot); // provider event so active chart gets updated
        }

        /// <summary>
        /// Appends one DAC point, up to 16; at 16 the call returns without change or event.
        /// </summary>
        public void ProgramSettingFPA128MNewDACPoint(ivF1PhysicalChannel channel, ref WDACFPR8_POINT point)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            if (setting.DAC.PointsNumber == 16) return;

            // A Time of 0 asks for automatic placement. Because point is passed by ref, the chosen
            // time and gain are seen by the caller.
            if (point.Time == 0)
            {
                if (setting.DAC.PointsNumber == 0)
                {
                    // The first point goes to time 12 with gain 0.
                    point.Time = 12;
                    point.Gain = 0;
                }
                else
                {
                    WDACFPR8_POINT prev_point = setting.DAC.GetPoint(setting.DAC.PointsNumber - 1);
                    // Later points go 50 after the last one with its gain, capped at 1048574: a
                    // last point at 1000 with gain 6 gives 1050 with gain 6.
                    point.Time = prev_point.Time + 50;
                    if (point.Time > 1048574) point.Time = 1048574;
                    point.Gain = prev_point.Gain;
                }
            }

            // The point is added and the whole DAC is programmed before every shot's FW and AT DAC
            // curve is refreshed.
            setting.DAC.AddPoint(point, setting);
            setting.Program(setting.DAC);
            foreach (mutShot shot in channel.Scan.Shots)
            {
                ivF1FocalLaw focal_law = (shot.FocalLawRX as ivF1FocalLaw);
                if (focal_law.ChannelFW != null)
                    focal_law.ChannelFW.UpdateDAC();
                if (focal_law.ChannelAT != null)
                    focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.DAC_CHANGED, channel.ActiveShot); // provider event so active chart gets updated
        }

        /// <summary>
        /// Replaces one DAC point after it passes VerifyDACPoint. Returns true on success and false
        /// when the module type differs or the point is rejected.
        /// </summary>
        public bool ProgramSettingFPA128MEditDACPoint(ivF1PhysicalChannel channel, uint point_index, ref WDACFPR8_POINT point)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return false;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;

            // On rejection nothing is stored or programmed; the DAC curves are still refreshed and
            // the event raised for shot 0, so the display can drop the rejected edit, then false
            // is returned.
            if (!VerifyDACPoint(point_index, point, setting))
            {
                foreach (mutShot shot in channel.Scan.Shots)
                {
                    ivF1FocalLaw focal_law = (shot.FocalLawRX as ivF1FocalLaw);
                    if (focal_law.ChannelFW != null)
                        focal_law.ChannelFW.UpdateDAC();
                    if (focal_law.ChannelAT != null)
                        focal_law.ChannelAT.UpdateDAC();
                }
                OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.DAC_CHANGED, 0); // provider event so active chart gets updated
                return false;
            }

            // The point is stored and the whole DAC programmed before the channel curves are
            // refreshed and the event is raised for the active shot.
            setting.DAC.SetPoint(point_index, point, setting);
            setting.Program(setting.DAC);

            foreach (mutShot shot in channel.Scan.Shots)
            {
                ivF1FocalLaw focal_law = (shot.FocalLawRX as ivF1FocalLaw);
                if (focal_law.ChannelFW != null)
                    focal_law.ChannelFW.UpdateDAC();
                if (focal_law.ChannelAT != null)
                    focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.DAC_CHANGED, channel.ActiveShot); // provider event so active chart gets updated
            
            return true;
        }

        /// <summary>
        /// Programs a DAC mode change. Returns false only when the module type differs and true
        /// otherwise.
        /// </summary>
        public bool ProgramSettingFPA128MDACMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M) return false;
            ivSettingFPA128M setting = channel.SettingRX as ivSettingFPA128M;
            setting.Program(setting.DAC);
            foreach (mutShot shot in channel.Scan.Shots)
            {
                // The mode is written into each non-null channel's hardware DAC as a uint before
                // its curve is refreshed, so UpdateDAC sees the new mode.
                ivF1FocalLaw focal_law = (shot.FocalLawRX as ivF1FocalLaw);
                if (focal_law.ChannelFW != null)
                    focal_law.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode;
                if (focal_law.ChannelAT != null)
                    focal_law.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode;
                if (focal_law.ChannelFW != null)
                    focal_law.ChannelFW.UpdateDAC();
                if (focal_law.ChannelAT != null)
                    focal_law.ChannelAT.UpdateDAC();
            }

            OnActivePhysicalChannelPropertiesChanged(channel as ivPhysicalChannel, ivPhysicalChannel.Changes.DAC_CHANGED, channel.ActiveShot); // provider event so active chart gets updated
            return true;
        }
        
        #endregion

        #region GigaOpm
        #endregion
    }
}
