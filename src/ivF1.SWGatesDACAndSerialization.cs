/*
 * Adds and removes software gates and DAC points on the channels of single shots, checks and
 * adapts channels against the electronic configuration, and saves and restores the system's
 * optional managers as XML. The DAC methods share one pattern: they switch on the receive
 * setting's module type, convert a sound path and an amplitude into an integer time and gain, and
 * pass the point to a programming routine for that module. Gate creation holds frame writes on the
 * project's reconstructer manager while gates are added and the meta channel is re-sent.
 * DeSerialize also picks the trigger source that both AdapToAcquisition overloads later hand to
 * settings and encoder boards, so it must run before them. The remaining public methods forward to
 * the native wrapper.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using mutKernel;
using ivKernel;
using WivF1;
using static ivF1.ivUTFrame;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
    {
        #region Converted functions

        /// <summary>
        /// Creates one software gate on the channel of the shot's receive focal law and returns it.
        /// When ApplyToAllShots is set, separate copies with the same window and thresholds go to
        /// the channels of the other shots' focal laws, but only the first gate is returned.
        /// Returns null, with nothing changed, when that focal law has no channel.
        /// </summary>
        public override mutSWGate AddNewGateSW(ivPhysicalChannel channel, double p_start, double p_end, double lower_threshold, double upper_threshold, int shot_id)
        {
            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            ivF1FocalLaw focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            ivF1Channel mchannel = focal_law.ChannelFW;
            if (mchannel == null)
            {
                // This return comes before BlockWriteFrames, so no release is owed on this path.
                return null;
            }

            // Paired with ReleaseWriteFrames just before the return; any new exit added between
            // the two must release as well.
            BlockWriteFrames(focal_law.ProjectFW.ReconstructerManager);

            mutSWGate g = new mutSWGate();
            g.EnableSW = true;
            g.EnableHW = false;
            g.Start = p_start;
            g.End = p_end;
            g.EchoesNumber = 1;
            // Bipolar channels get gates that react to both polarities, others only to positive.
            g.Polarity = (mchannel.Bipolar ? mutGate.PolarityType.BOTH : mutGate.PolarityType.POSITIVE);
            g.UpperThreshold = upper_threshold;
            g.LowerThreshold = lower_threshold;
            // The colour is picked by how many gates the channel already holds, before this one is
            // added. Example with five predefined colours: a channel with 2 gates gets colour 2,
            // and one with 7 gates is clamped to colour 4, so later gates share the last colour.
            int color_index = mchannel.GatesSWCount;
            if (color_index >= mutGate.PredefinedColors.Length)
                color_index = mutGate.PredefinedColors.Length - 1;
            g.Color = mutGate.PredefinedColors[color_index];
            g.Fill = false;
            mchannel.GatesSWAdd(g);

            // Each copy is a new gate object, so later edits or deletes of the returned gate do
            // not reach the copies.
            if (m_acquisition_manager.ApplyToAllShots)
            {
                foreach (mutShot s in channel.Scan.Shots)
                {
                    ivF1FocalLaw f_law = s.FocalLawRX as ivF1FocalLaw;
                    // Reference comparison: any shot whose receive focal law is the one already
                    // handled is skipped, so that channel does not get a second gate.
                    if (focal_law == f_law)
                        continue;

                    // mchannel is reused for the current shot; its Bipolar flag and gate count
                    // decide the copy's polarity and colour independently of the first channel.
                    mchannel = f_law.ChannelFW;

                    if (mchannel == null)
                        continue;
                            
                    mutSWGate g2 = new mutSWGate();
                    g2.EnableSW = true;
                    g2.EnableHW = false;
                    g2.Start = p_start;
                    g2.End = p_end;
                    g2.EchoesNumber = 1;
                    g2.Polarity = (mchannel.Bipolar ? mutGate.PolarityType.BOTH : mutGate.PolarityType.POSITIVE);
                    g2.UpperThreshold = upper_threshold;
                    g2.LowerThreshold = lower_threshold;
                    color_index = mchannel.GatesSWCount;
                    if (color_index >= mutGate.PredefinedColors.Length)
                        color_index = mutGate.PredefinedColors.Length - 1;
                    g2.Color = mutGate.PredefinedColors[color_index];
                    g2.Fill = false;
                    mchannel.GatesSWAdd(g2);
                }
            }

            // Notifications and the meta-channel update run once, after all gates exist and still
            // inside the write block.
            OnSWGatesGridChange();
            // Re-sends the project's meta channel to the reconstructer manager so it works with
            // the new gates.
            focal_law.ProjectFW.ReconstructerManager.SetMetaChannel(focal_law.ProjectFW.MetaChannel);
            OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.GATE_SW, shot_id);
            ReleaseWriteFrames(focal_law.ProjectFW.ReconstructerManager);
            return g;
        }

        /// <summary>
        /// A null gate is ignored. Only the given shot's channel loses the gate; copies added to
        /// other shots by AddNewGateSW are distinct objects and stay. No frame-write block is taken
        /// here, unlike gate creation.
        /// </summary>
        public override void DeleteGateSW(ivPhysicalChannel channel, int shot_id, mutSWGate gate)
        {
            if (gate != null)
            {
                ivF1FocalLaw f_law = ((ivF1PhysicalChannel)channel).Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
                f_law.ChannelFW.GatesSWRemove(gate);
                OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.GATE_SW, shot_id);
            }
        }

        /// <summary>
        /// Adds a DAC point at sound path sp with amplitude amp for the four module types in the
        /// switch; for any other module type nothing is computed or programmed.
        /// </summary>
        public override void AddNewDACPoint(ivPhysicalChannel channel, double sp, double amp, int shot_id)
        {
            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            ivF1FocalLaw focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            mutUnit axis_u = focal_law.ProjectFW.ReferenceSystem.Axes[5].Unit;
            WDACFPR8_POINT dp = new WDACFPR8_POINT();

            // The four cases differ only in the setting type cast, where the A-scan start is read
            // from, and which programming routine is called.
            switch (pch.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivSettingFPR8 s = (ivSettingFPR8)pch.SettingRX;

                        // In gain mode amp is scaled by 10 and truncated, so 12.37 gives 123.
                        // Otherwise the gain is 200·log10(reference/amp) truncated toward zero:
                        // reference 100 with amp 10 gives 200, and with amp 50 gives 60.
                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        // The time is built in sample units: the sound path converted to a sample,
                        // plus the A-scan start, then scaled by 62.5 over the sampling frequency.
                        // With sampling frequency 125, sample 70 and start 4.6 give 74.6 × 0.5 =
                        // 37.3.
                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += s.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        // The time is rounded up, then down to an even value: 37.3 becomes 38 and
                        // stays 38, while 38.2 becomes 39 and then 38, because uint division drops
                        // the remainder.
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFPR8NewDACPoint(pch, ref dp);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivSettingFPR8A s = (ivSettingFPR8A)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += s.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFPR8ANewDACPoint(pch, ref dp);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivSettingFTT2 s = (ivSettingFTT2)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += s.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFTT2NewDACPoint(pch, ref dp);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        // For this module the A-scan start is read from the focal law, not from
                        // the setting, and the point is programmed per shot.
                        ivFPA128MFocalLaw fpa = focal_law.FocalLaw;
                        ivSettingFPA128M s = (ivSettingFPA128M)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += fpa.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFPA128MNewDACPoint(pch, ref dp, shot_id);

                        break;
                    }
            }
        }

        /// <summary>
        /// Same conversion as AddNewDACPoint, but the result replaces the point at index instead of
        /// being added; index is passed to the module routine as given.
        /// </summary>
        public override void ModifyDACPoint(ivPhysicalChannel channel, uint index, double sp,
                double amp, int shot_id)
        {
            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            ivF1FocalLaw focal_law = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            mutUnit axis_u = focal_law.ProjectFW.ReferenceSystem.Axes[5].Unit;
            WDACFPR8_POINT dp = new WDACFPR8_POINT();

            switch (pch.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivSettingFPR8 s = (ivSettingFPR8)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += s.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFPR8EditDACPoint(pch, index, ref dp);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivSettingFPR8A s = (ivSettingFPR8A)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += s.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFPR8AEditDACPoint(pch, index, ref dp);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivSettingFTT2 s = (ivSettingFTT2)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));

                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        st += s.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFTT2EditDACPoint(pch, index, ref dp);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivFPA128MFocalLaw fpa = focal_law.FocalLaw;
                        ivSettingFPA128M s = (ivSettingFPA128M)pch.SettingRX;

                        if (s.DAC.Mode == ivF1DAC.MODE.DAC_GAIN)
                            dp.Gain = (int)(amp * 10);
                        else
                            dp.Gain = (int)(200 * Math.Log10(s.DAC.ReferenceLevel / amp));


                        double st = focal_law.ChannelFW.SoundPathToSample(sp, true);
                        // Same start value as the fpa local in AddNewDACPoint, read here through
                        // focal_law.FocalLaw.
                        st += focal_law.FocalLaw.AcqASCAN.Start;
                        st *= (62.5 / focal_law.ChannelFW.SamplingFrequency);
                        dp.Time = (uint)Math.Ceiling(st);
                        dp.Time = (dp.Time / 2) * 2;

                        ProgramSettingFPA128MEditDACPoint(pch, index, ref dp, shot_id);

                        break;
                    }
            }
        }

        /// <summary>
        /// Changes the DAC reference level and shifts every stored point's gain by the integer
        /// difference between the old and new levels, so the points keep their relation to the
        /// reference. reference is passed by ref because values below 1 are raised to 1 and the
        /// caller sees the clamped value.
        /// </summary>
        public override void SetDACReferenceLevel(ivPhysicalChannel channel, ref double reference, int shot_id)
        {
            // The clamp keeps log10(reference) at zero or above, so the new level's rounding below
            // never works on a negative or undefined logarithm.
            if (reference < 1)
                reference = 1;

            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            ivF1FocalLaw focal_law = (channel.Scan.Shots[shot_id].FocalLawRX) as ivF1FocalLaw;
            switch (pch.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivSettingFPR8 s = (ivSettingFPR8)pch.SettingRX;

                        // A zero stored level leaves nothing to shift from, so points stay as they
                        // are and only the new level is stored and programmed.
                        if (s.DAC.ReferenceLevel != 0.0)
                        {
                            // Each level becomes 200·log10(level), rounded half away from zero by
                            // adding ±0.5 and truncating. Example: new reference 10 gives 200.5,
                            // truncated to 200; old reference 5 gives 139.79 + 0.5, truncated to
                            // 140; ref_db is then 60.
                            double new_ref = 200.0 * Math.Log10(reference); new_ref += Math.Sign(new_ref) * 0.5;
                            double old_ref = 200.0 * Math.Log10(s.DAC.ReferenceLevel); old_ref += Math.Sign(old_ref) * 0.5;

                            int ref_db = (int)(new_ref) - (int)(old_ref);

                            // When the rounded levels match, the method returns at once: the
                            // stored reference keeps its old value and nothing is programmed, even
                            // if the two double values differ.
                            if (ref_db == 0)
                                return;

                            // Each point goes through SetPoint with the setting, so the DAC table
                            // is updated point by point before the new reference is stored and
                            // programmed.
                            for (uint i = 0; i < s.DAC.PointsNumber; ++i)
                            {
                                WDACFPR8_POINT p = s.DAC.GetPoint(i);
                                p.Gain += ref_db;
                                s.DAC.SetPoint(i, p, s);
                            }
                        }

                        s.DAC.ReferenceLevel = reference;

                        // Programming runs after the stored level is updated, so the routine reads
                        // the new value.
                        ProgramSettingFPR8DACReference(pch);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivSettingFPR8A s = (ivSettingFPR8A)pch.SettingRX;

                        if (s.DAC.ReferenceLevel != 0.0)
                        {
                            double new_ref = 200.0 * Math.Log10(reference); new_ref += Math.Sign(new_ref) * 0.5;
                            double old_ref = 200.0 * Math.Log10(s.DAC.ReferenceLevel); old_ref += Math.Sign(old_ref) * 0.5;

                            int ref_db = (int)(new_ref) - (int)(old_ref);

                            if (ref_db == 0)
                                return;

                            for (uint i = 0; i < s.DAC.PointsNumber; ++i)
                            {
                                WDACFPR8_POINT p = s.DAC.GetPoint(i);
                                p.Gain += ref_db;
                                s.DAC.SetPoint(i, p, s);
                            }
                        }

                        s.DAC.ReferenceLevel = reference;

                        ProgramSettingFPR8ADACReference(pch);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivSettingFTT2 s = (ivSettingFTT2)pch.SettingRX;

                        if (s.DAC.ReferenceLevel != 0.0)
                        {
                            double new_ref = 200.0 * Math.Log10(reference); new_ref += Math.Sign(new_ref) * 0.5;
                            double old_ref = 200.0 * Math.Log10(s.DAC.ReferenceLevel); old_ref += Math.Sign(old_ref) * 0.5;

                            int ref_db = (int)(new_ref) - (int)(old_ref);

                            if (ref_db == 0)
                                return;

                            for (uint i = 0; i < s.DAC.PointsNumber; ++i)
                            {
                                WDACFPR8_POINT p = s.DAC.GetPoint(i);
                                p.Gain += ref_db;
                                s.DAC.SetPoint(i, p, s);
                            }
                        }

                        s.DAC.ReferenceLevel = reference;

                        ProgramSettingFTT2DACReference(pch);

                        break;
                    }
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivSettingFPA128M s = (ivSettingFPA128M)pch.SettingRX;

                        if (s.DAC.ReferenceLevel != 0.0)
                        {
                            double new_ref = 200.0 * Math.Log10(reference); new_ref += Math.Sign(new_ref) * 0.5;
                            double old_ref = 200.0 * Math.Log10(s.DAC.ReferenceLevel); old_ref += Math.Sign(old_ref) * 0.5;

                            int ref_db = (int)(new_ref) - (int)(old_ref);

                            if (ref_db == 0)
                                return;

                            for (uint i = 0; i < s.DAC.PointsNumber; ++i)
                            {
                                WDACFPR8_POINT p = s.DAC.GetPoint(i);
                                p.Gain += ref_db;
                                s.DAC.SetPoint(i, p, s);
                            }
                        }

                        s.DAC.ReferenceLevel = reference;

                        // Of the four cases, only this module's programming call takes the shot
                        // id.
                        ProgramSettingFPA128MDACReference(pch, shot_id);

                        break;
                    }
            }
        }

        /// <summary>
        /// Reads the enable flag from the receive setting; shot_id is not used, and module types
        /// outside the four listed report false.
        /// </summary>
        public override bool IsDACEnable(ivPhysicalChannel channel, int shot_id)
        {
            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            switch (pch.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    return ((ivSettingFPR8)pch.SettingRX).DAC.Enable;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    return ((ivSettingFPR8A)pch.SettingRX).DAC.Enable;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    return ((ivSettingFTT2)pch.SettingRX).DAC.Enable;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    return ((ivSettingFPA128M)pch.SettingRX).DAC.Enable;
            }
            return false;
        }

        /// <summary>
        /// Stores the flag in the setting and then programs it for the four module types; any other
        /// type is left alone, and the method returns true in every case.
        /// </summary>
        public override bool DACEnable(ivPhysicalChannel channel, bool enable, int shot_id)
        {
            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            switch (pch.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    ((ivSettingFPR8)pch.SettingRX).DAC.Enable = enable;
                    ProgramSettingFPR8DACEnable(pch);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    ((ivSettingFPR8A)pch.SettingRX).DAC.Enable = enable;
                    ProgramSettingFPR8ADACEnable(pch);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    ((ivSettingFTT2)pch.SettingRX).DAC.Enable = enable;
                    ProgramSettingFTT2DACEnable(pch);
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    ((ivSettingFPA128M)pch.SettingRX).DAC.Enable = enable;
                    ProgramSettingFPA128MDACEnable(pch, shot_id);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Presence depends only on the receive setting's module type: exactly the four types that
        /// the DAC methods handle report true.
        /// </summary>
        public override bool IsDACPresent(ivPhysicalChannel channel, int shot_id)
        {
            ivF1PhysicalChannel pch = (ivF1PhysicalChannel)channel;
            switch (pch.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    return true;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    return true;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    return true;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Scans the configuration's settings and returns true only when both the channel's RXId
        /// and TXId match some setting's Id; both may match the same setting. An empty settings
        /// list gives false.
        /// </summary>
        public override bool VerifyResources(ivPhysicalChannel channel)
        {
            ivF1PhysicalChannel _channel = (ivF1PhysicalChannel)channel;
            ivF1Configuration conf = (ivF1Configuration)m_configuration;
            bool exist_rx = false, exist_tx = false;

            for (int i = 0; i < conf.ElectronicConfiguration.Settings.Count; i++)
            {
                if (conf.ElectronicConfiguration.Settings[i].Id == _channel.RXId)
                {
                    exist_rx = true;
                }
                if (conf.ElectronicConfiguration.Settings[i].Id == _channel.TXId)
                {
                    exist_tx = true;
                }
            }
            if ((exist_rx == false) || (exist_tx == false))
                return false;
            return true;
        }

        /// <summary>
        /// Same check as the physical-channel overload, using the acquisition channel's SettingRXId
        /// and SettingTXId.
        /// </summary>
        public override bool VerifyResources(ivACQChannel channel)
        {
            ivF1Channel chan = (ivF1Channel)channel;
            ivF1Configuration conf = (ivF1Configuration)m_configuration;
            bool exist_rx = false, exist_tx = false;

            for (int i = 0; i < conf.ElectronicConfiguration.Settings.Count; i++)
            {
               ivSetting set =  conf.ElectronicConfiguration.Settings[i]; 
                if ( set.Id == chan.SettingRXId)
                {
                    exist_rx = true;
                }
                if (set.Id == chan.SettingTXId)
                {
                    exist_tx = true;
                }
            }
            if ((exist_rx == false) || (exist_tx == false))
                return false;
            return true;
        }

        /// <summary>
        /// Delegates to the first setting whose Id equals the channel's SettingRXId and whose
        /// module type is one of the five handled, passing the current trigger source. A matching
        /// setting of another type does not stop the loop; false comes back when no setting
        /// qualifies.
        /// </summary>
        public override bool AdapToAcquisition(ivACQChannel channel)
        {
            ivF1Channel chan = (ivF1Channel)channel;
            ivF1Configuration conf = (ivF1Configuration)m_configuration;

            for (int i = 0; i < conf.ElectronicConfiguration.Settings.Count; i++)
            {
                ivSetting set = conf.ElectronicConfiguration.Settings[i];
                if (set.Id == chan.SettingRXId)
                {
                    switch (set.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            ivSettingFPR8 fpr8= (ivSettingFPR8)set;
                            return fpr8.AdapToAcquisition(channel, this.TriggerSource);
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            ivSettingFPR8A fpr8a = (ivSettingFPR8A)set;
                            return fpr8a.AdapToAcquisition(channel, this.TriggerSource);
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            ivSettingFTT2 ftt2 = (ivSettingFTT2)set;
                            return ftt2.AdapToAcquisition(channel, this.TriggerSource);
                        // This module type is handled here although the DAC methods above do not
                        // cover it.
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            ivSettingFPRHF1 fprhf1 = (ivSettingFPRHF1)set;
                            return fprhf1.AdapToAcquisition(channel, this.TriggerSource);
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            ivSettingFPA128M fpa128 = (ivSettingFPA128M)set;
                            return fpa128.AdapToAcquisition(channel, this.TriggerSource);
                    }
                }
            }
            return false;
        }

        #endregion

        #region Serialize / DeSerialize

        /// <summary>
        /// Each optional manager writes under the node made by the base class, and only when it
        /// exists. DeSerialize reads back from the same node.
        /// </summary>
        public override System.Xml.XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {
            // Managers write in a fixed order: version manager, provider, channel conditions,
            // signals. DeSerialize below reads back the last three but not the version manager.
            System.Xml.XmlNode nd = base.Serialize(parent, doc);

            if (m_system_version_manager != null)
                m_system_version_manager.Serialize(nd, doc);

            if (m_wpc_provider != null)
                m_wpc_provider.Serialize(nd, doc);

            if (m_active_channel_condition_manager != null)
                m_active_channel_condition_manager.Serialize(nd, doc);

            if (m_signal_manager != null)
                m_signal_manager.Serialize(nd, doc);

            return nd;
        }

        public override System.Xml.XmlNode DeSerialize(System.Xml.XmlNode parent)
        {
            // All managers read from the node the base class returns. A manager that throws
            // mutXMLFileException only logs an error, and the rest still load.
            System.Xml.XmlNode nd = base.DeSerialize(parent);

            if (m_wpc_provider != null)
            {
                try
                {
                    // If this call throws, the encoder and input links below are skipped and keep
                    // their previous values.
                    m_wpc_provider.DeSerialize(nd);

                    // Only this driver type carries ids that must be turned into object references
                    // after reading.
                    if (m_wpc_provider as ivF1KUKADriver != null)
                    {
                        ivF1KUKADriver driver = (ivF1KUKADriver)m_wpc_provider;
                        
                        // An id of -1 means no link and clears the reference; any other id indexes
                        // Encoders directly, so Encoders must already hold the restored encoders
                        // at this point.
                        if (driver.ClockEncoderId != -1)
                            driver.Clock = this.Encoders[driver.ClockEncoderId];
                        else
                            driver.Clock = null;

                        if (driver.TriggerEncoderId != -1)
                            driver.Trigger = this.Encoders[driver.TriggerEncoderId];
                        else
                            driver.Trigger = null;

                        // Same rule for the scan-active input, indexed into DigitalInputs.
                        if (driver.ScanActiveInputId != -1)
                            driver.ScanActive = this.DigitalInputs[driver.ScanActiveInputId];
                        else
                            driver.ScanActive = null;
                    }
                }
                catch(mutXMLFileException)
                {
                    mutLog.Add(mutLog.MessageTypes.ERROR, "KUKA FSD not present", mutLog.CategoryTypes.XML);
                }
            }

            if (m_active_channel_condition_manager != null)
            {
                try
                {
                    // Existing conditions are cleared first so reading does not add to them; if
                    // reading fails the list can end up empty or partly filled.
                    m_active_channel_condition_manager.RemoveAllConditions();
                    m_active_channel_condition_manager.DeSerialize(nd);
                }
                catch (mutXMLFileException)
                {
                    mutLog.Add(mutLog.MessageTypes.ERROR, "Error deserializing the active channel conditions", mutLog.CategoryTypes.XML);
                }
            }

            ivF1Configuration conf = (ivF1Configuration)m_configuration;

            // Calibration mode forces the PRF1 flag whatever the configuration says.
            if (m_acquisition_manager.CalibrationMode)
            {
                m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
            }
            else
            {
                // PRF and any unlisted value give PRF1, coordinates give the machine flag, and
                // external gives sync-in; m_trigger_source is set on every path through this
                // block.
                switch (conf.AcquisitionTrigger)
                {
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_PRF:
                        m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                        break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES:
                        m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_MACHINE_FLAG;
                        break;
                    case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL:
                        m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_SYNC_IN_FLAG;
                        break;
                    default:
                        m_trigger_source = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                        break;
                }
            }

            if (m_signal_manager != null)
            {
                // Cleared outside the try, so a failed read leaves the manager with no logical
                // signals rather than the old ones.
                m_signal_manager.RemoveAllLogicalSignals();

                try
                {
                    m_signal_manager.DeSerialize(nd);
                }
                catch (mutXMLFileException)
                {
                    mutLog.Add(mutLog.MessageTypes.ERROR, "Error deserializing logical signal manager", mutLog.CategoryTypes.XML);
                }
            }

            return nd;
        }


        #endregion
    
        #region Wrapper public functions

        public override void ApplyPRFConditions()
        {
            AutoAdjustTimeSlotsDuration(false);
        }

        /// <summary>
        /// This and the following wrapper methods forward straight to m_wrapper and return its
        /// result unchanged.
        /// </summary>
        public void EnableDMATransferFrames(bool enable)
        {
            m_wrapper.EnableDMATransferFrames(enable);
        }

        public void EnableWaitForFrames(bool enable)
        {
            m_wrapper.EnableWaitForFrames(enable);
        }

        public bool SetRetainCommandMode(bool enableRetainMode)
        {
            return m_wrapper.SetRetainCommandMode(enableRetainMode);
        }

        public bool ForceStopReleasingCommands()
        {
            return m_wrapper.ForceStopReleasingCommands();
        }

        public bool IsRetainCommandModeEnabled()
        {
            return m_wrapper.IsRetainCommandModeEnabled();
        }


        /// <summary>
        /// Returns null when the wrapper call reports failure; otherwise the five out values become
        /// an ivF1Version, with any nonzero beta flag meaning beta.
        /// </summary>
        public ivF1Version? GetServerVersion()
        {
            ushort major = 0, minor = 0, build = 0, private_part = 0, is_beta = 0;
            if (m_wrapper.GetServerVersion(ref major, ref minor, ref build, ref private_part, ref is_beta))
            {
                return new ivF1Version((int)major, (int)minor, (int)build, (int)private_part, (is_beta != 0 ? true : false));
            }
            return null;            
        }

        /// <summary>
        /// Reads the file version of the driver DLL under the application's startup folder; beta is
        /// detected by a case-sensitive search for "BETA" in the product version. Any exception,
        /// such as a missing file, yields null instead of propagating.
        /// </summary>
        public ivF1Version? GetClientVersion()
        {
            try
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, Path.Combine(Application.StartupPath, "Equipments\\drvf1.dll")));
                return new ivF1Version(info.ProductMajorPart, info.ProductMinorPart, info.ProductBuildPart, info.ProductPrivatePart, info.ProductVersion.Contains("BETA"));
            }
            catch
            {
                return null;
            }
        }

        public bool SetDriverServerLogLevel(int level)
        {
            return m_wrapper.SetDriverServerLogLevel(level);
        }

        public bool GetCommandsDescription(string path)
        {
            return m_wrapper.GetCommandsDescription(path);
        }
        #endregion

        #region Other functions

        /// <summary>
        /// Sets the chosen trigger source as trigger flags only on enabled encoders on FSC or
        /// FMI12 boards. Always returns true.
        /// </summary>
        public override bool AdapToAcquisition()
        {
            // Disabled encoders, and enabled ones on other board types, keep whatever trigger
            // flags they already had.
            foreach (ivF1EncoderInBoard encoder_board in m_encoders)
            {
                if (encoder_board.Encoder.Enable)
                {
                    switch (encoder_board.Board.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                            ivFSC fsc = (ivFSC)encoder_board.Board;
                            // The same TriggerSource value is written to every qualifying board,
                            // cast to the unsigned flags field.
                            fsc.MachineFrame.TriggerFlags = (uint)this.TriggerSource;
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                            ivFMI12 fmi12 = (ivFMI12)encoder_board.Board;
                            fmi12.MachineFrame.TriggerFlags = (uint)this.TriggerSource;
                            break;
                    }
                }
            }
            return true;
        }

        #endregion

    }
}
