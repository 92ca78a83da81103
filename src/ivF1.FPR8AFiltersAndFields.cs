using System.Linq;
using System.Xml.Schema;
using System.Xml.XPath;

using mutKernel;
using mutApplication;
using ivKernel;
using ivF1Commands;
using WivF1;
using ivGUIKernel;
using ivF1.LogicalSignals.Interfaces;
using WutKernel;

namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {

        /// <summary>
        /// Applies the iterative filter to all timeslots
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8AIterativeFilter(ivF1PhysicalChannel channel)
        {
            // Only FPR8A receivers are handled here; any other module type returns without
            // touching hardware, frames or time slots.
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // Block writings
            BlockWriteFrames(law.ProjectFW.ReconstructerManager);
            // Frame writing on both projects stays blocked until the slot durations are
            // readjusted, so reconstructors never see a half-applied change.
            BlockWriteFrames(law.ProjectAT.ReconstructerManager);

            // Check boundaries in filter
            if (setting.IterativeFilter.Enable)
            {
                // The order is clamped to [2, 16] only while the filter is enabled, so a disabled
                // filter keeps whatever order it had.
                if (setting.IterativeFilter.Order < 2) setting.IterativeFilter.Order = 2;
                if (setting.IterativeFilter.Order > 16) setting.IterativeFilter.Order = 16;
            }

            // Application
            setting.Program(setting.IterativeFilter);
           
            // See if any other setting has an iterative filter turned on, and with higher order
            uint maxOrder = 0;
            // Every setting sharing this time slot counts, not just this channel's, because they
            // all share one repetition count. Each enabled filter asks for Order - 1 repetitions.
            // For example, orders 4 and 9 give maxOrder 8.
            foreach (ivSetting set in setting.TimeSlot.Settings)
            {
                // Module types not listed here add nothing to maxOrder.
                switch(set.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        if (((ivSettingFPR8)set).IterativeFilter.Enable == true && maxOrder < ((ivSettingFPR8)set).IterativeFilter.Order-1)
                            maxOrder = ((ivSettingFPR8)set).IterativeFilter.Order - 1;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        if (((ivSettingFPR8A)set).IterativeFilter.Enable == true && maxOrder < ((ivSettingFPR8A)set).IterativeFilter.Order-1)
                            maxOrder = ((ivSettingFPR8A)set).IterativeFilter.Order - 1;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        if (((ivSettingFTT2)set).IterativeFilter.Enable == true && maxOrder < ((ivSettingFTT2)set).IterativeFilter.Order-1)
                            maxOrder = ((ivSettingFTT2)set).IterativeFilter.Order - 1;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        if (((ivSettingFPRHF1)set).IterativeFilter.Enable == true && maxOrder < ((ivSettingFPRHF1)set).IterativeFilter.Order-1)
                            maxOrder = ((ivSettingFPRHF1)set).IterativeFilter.Order - 1;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        if (((ivSettingFPA128M)set).IterativeFilter.Enable == true && maxOrder < ((ivSettingFPA128M)set).IterativeFilter.Order-1)
                            maxOrder = ((ivSettingFPA128M)set).IterativeFilter.Order - 1;
                        break;
                }
            }
            // Correction in repetition base
            if (maxOrder > setting.TimeSlot.Repetitions)
            {
                // The repetition count is raised whenever any enabled filter needs more. When
                // several settings share the slot, it is never lowered here.
                setting.TimeSlot.Repetitions = (int)maxOrder;
            }
            else if (setting.TimeSlot.Settings.Count == 1)
            {
                // With only this setting in the slot, the repetition count follows its own filter
                // exactly, even downwards. A disabled filter gives 0.
                setting.TimeSlot.Repetitions = (int)maxOrder;
            }            

            // Adjust duration timeslots
            AutoAdjustTimeSlotsDuration(true);

            // Free writings of AT, FW project frames.
            ReleaseWriteFrames(law.ProjectAT.ReconstructerManager);
            // Blocks are released in the reverse order of acquisition.
            ReleaseWriteFrames(law.ProjectFW.ReconstructerManager);

            // Report changes
            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.Filter);
        }

        /// <summary>
        /// Applies the DAC reference level value contained in the setting object to the hardware. 
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public bool ProgramSettingFPR8ADACReference(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return false;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // The DAC block is programmed before its values are copied to the FW and AT hardware
            // objects. UpdateDAC then pushes those copies.
            setting.Program(setting.DAC);
            // The FW and AT channels always get the same reference level.
            if (law.ChannelFW != null) law.ChannelFW.DACHW.ReferenceLevelLinear = setting.DAC.ReferenceLevel;
            if (law.ChannelAT != null) law.ChannelAT.DACHW.ReferenceLevelLinear = setting.DAC.ReferenceLevel;
            if (law.ChannelFW != null) law.ChannelFW.UpdateDAC();
            if (law.ChannelAT != null) law.ChannelAT.UpdateDAC();

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.DAC);
            return true;
        }

        /// <summary>
        /// Applies the DAC mode contained in the setting object to the hardware. 
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public bool ProgramSettingFPR8ADACMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return false;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            setting.Program(setting.DAC);
            // The FW and AT channels always get the same DAC mode.
            if (law.ChannelFW != null) law.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode;
            if (law.ChannelAT != null) law.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode;
            if (law.ChannelFW != null) law.ChannelFW.UpdateDAC();
            if (law.ChannelAT != null) law.ChannelAT.UpdateDAC();

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.DAC);
            return true;
        }

        /// <summary>
        /// Deletes a point of the DAC associated to the channel contained in the setting object. 
        /// </summary>
        /// <param name="channel">Physical channel</param>
        /// <param name="p">DAC point index - 1</param>
        public bool ProgramSettingFPR8ADeleteDACPoint(ivF1PhysicalChannel channel, uint p)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return false;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // p is passed through unchanged. The hardware is reprogrammed only after the point is
            // removed, so it never receives the old curve.
            setting.DAC.RemovePoint(p);
            setting.Program(setting.DAC);
            // After a point is removed, only the mode is recopied to the hardware objects before
            // UpdateDAC.
            if (law.ChannelFW != null) law.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode;
            if (law.ChannelAT != null) law.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode;
            if (law.ChannelFW != null) law.ChannelFW.UpdateDAC();
            if (law.ChannelAT != null) law.ChannelAT.UpdateDAC();

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.DAC);
            return true;
        }

        /// <summary>
        /// Applies the FPR8 digital gain in the setting object to the hardware. 
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8ADigitalGain(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // The digital gain is clamped to [0, 400] before programming. The clamped value is
            // also written back to the setting.
            if (setting.DigitalGain < 0) setting.DigitalGain = 0;
            if (setting.DigitalGain > 400) setting.DigitalGain = 400;
            setting.ProgramDigitalGain(setting.DigitalGain);

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.Filter);
        }

        /// <summary>
        /// Applies the FPR8 post rectified smoothing in the setting object to the hardware. 
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8APostRectifiedSmoothing(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // The post-rectified smoothing is clamped to [0, 100] and the clamped value is stored
            // back.
            if (setting.PostRectifiedSmoothing < 0) setting.PostRectifiedSmoothing = 0;
            if (setting.PostRectifiedSmoothing > 100) setting.PostRectifiedSmoothing = 100;
            setting.ProgramPostRectifiedSmoothing(setting.PostRectifiedSmoothing);

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.Filter);
        }

        /// <summary>
        /// Applies the Signal Inversion property of the FPR8 A to the hardware.
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8ASignalInversion(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // Inversion is allowed only in FPR8_ASIGNAL_MODE. In any other mode it is forced off
            // and that off state is programmed.
            if (setting.SignalMode != WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF) setting.SignalInversion = false;
            setting.ProgramSignalInversion(setting.SignalInversion);

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.Filter);
        }

        /// <summary>
        /// Applies the Logarithmic Smoothing on/off property of the FPR8 A to the hardware.
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8ALogSmoothing(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // Log smoothing is allowed only in FPR8_RAWSIGNAL_MODE. In any other mode it is forced
            // off before programming.
            if (setting.SignalMode != WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC) setting.LogSmoothingOn = false;
            setting.ProgramLogSmoothingOn(setting.LogSmoothingOn);

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.Filter);
        }

        /// <summary>
        /// Applies a second order IIR filter to the FPR8 A, but not to its raw module. The user is responsible
        /// for configuring its parameters: normalized cutoff frequency [0.0, 1.0], type (lowpass, highpass, or bandpass), 
        /// and enabling.
        /// This parameters are included into the module's setting (property IIRFilter). The SamplingFrequency parameter is 
        /// set to a fixed value.
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8AIIRFilter(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            ivIIRFilterFPR8 filter = setting.IIRFilter;
            // The sampling frequency is fixed before Compute because the filter coefficients are
            // derived from it. Compute must run before Program, or stale coefficients are sent.
            filter.SamplingFrequency = 62.5;
            filter.Compute();
            setting.Program(filter);
            // The IIR change is reported under its own change kind rather than Filter.
            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.IIRFilter);
        }

        /// <summary>
        /// Applies the post-trigger command contained by the module's setting.
        /// The actual delay is limitated by the time base period.
        /// NOTE: used for FPR8A
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8APostTrigger(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // The post-trigger is clamped to [0, 1000000] and stored back before programming.
            if (setting.PostTrigger < 0) setting.PostTrigger = 0;
            if (setting.PostTrigger > (1000000*1)) setting.PostTrigger = (1000000*1);

            // Block writings
            BlockWriteFrames(law.ProjectFW.ReconstructerManager);
            BlockWriteFrames(law.ProjectAT.ReconstructerManager);

            // The post-trigger is programmed first. The FW and AT fields and DAC are then rebuilt
            // from the new timing.
            setting.ProgramPostTrigger(setting.PostTrigger);

            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();

            // Both reconstructers get their meta channels again after the fields change.
            law.ProjectFW.ReconstructerManager.SetMetaChannel(law.ProjectFW.MetaChannel);
            law.ProjectAT.ReconstructerManager.SetMetaChannel(law.ProjectAT.MetaChannel);

            // Now adjust timeslots
            AutoAdjustTimeSlotsDuration(true);

            // Free writings
            ReleaseWriteFrames(law.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(law.ProjectFW.ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.ASCAN_Timing);
        }

        /// <summary>
        /// Applies the field acquisition command in ascan contained by the module's setting.
        /// NOTE: used for FPR8A
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8AFieldACQ(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // Start is capped at 32766 and End at 32767, so a non-empty window always fits.
            if (setting.AcqASCAN.Start > 32766) setting.AcqASCAN.Start = 32766;
            if (setting.AcqASCAN.End > 32767) setting.AcqASCAN.End = 32767;
            // An inverted window is repaired by moving Start, never End. For example, Start 500
            // and End 300 become Start 299. End 0 gives Start 0, an empty window.
            if (setting.AcqASCAN.Start > setting.AcqASCAN.End)
            {
                if (setting.AcqASCAN.End > 0) setting.AcqASCAN.Start = setting.AcqASCAN.End - 1;
                else setting.AcqASCAN.Start = 0;
            }

            // Block writings
            BlockWriteFrames(law.ProjectFW.ReconstructerManager);
            BlockWriteFrames(law.ProjectAT.ReconstructerManager);

            // Application of changed values
            setting.Program(setting.AcqASCAN);

            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();

            // Only the FW frame definition is rebuilt here. The AT project just keeps its blocked
            // state.
            law.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            law.ProjectFW.ReconstructerManager.SetMetaChannel(law.ProjectFW.MetaChannel);

            // Now adjust timeslots
            AutoAdjustTimeSlotsDuration(true);

            // Free writings
            ReleaseWriteFrames(law.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(law.ProjectFW.ReconstructerManager);

            // Report changes
            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.ASCAN_Timing);
        }

        /// <summary>
        /// Applies the field acquisition command in raw scan contained by the module's setting.
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8AFieldRAW(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // The raw window uses the same repair rule as the A-scan window, with limits of 999999
            // and 1000000.
            if (setting.RawSCAN.Start > 999999) setting.RawSCAN.Start = 999999;
            if (setting.RawSCAN.End > 1000000) setting.RawSCAN.End = 1000000;
            if (setting.RawSCAN.Start > setting.RawSCAN.End)
            {
                if (setting.RawSCAN.End > 0) setting.RawSCAN.Start = setting.RawSCAN.End - 1;
                else setting.RawSCAN.Start = 0;
            }

            // Raw interval should be inside 2048 points
            if (setting.RawSCAN.End - setting.RawSCAN.Start > 2048)
                setting.RawSCAN.LengthAfterCompression = 2048;
            else
                setting.RawSCAN.LengthAfterCompression = setting.RawSCAN.End - setting.RawSCAN.Start;

            // Block writings
            BlockWriteFrames(law.ProjectRAW.ReconstructerManager);

            ((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);

            // The RAW frame definition and meta channel are refreshed before the raw window is
            // programmed to the hardware.
            law.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            law.ProjectRAW.ReconstructerManager.SetMetaChannel(law.ProjectRAW.MetaChannel);

            // Application of changed values
            setting.Program(setting.RawSCAN);

            // Now adjust timeslots
            AutoAdjustTimeSlotsDuration(true);

            // Free writings
            ReleaseWriteFrames(law.ProjectRAW.ReconstructerManager);

            // Raw window changes are reported as ASCAN_Timing like the other timing changes.
            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.ASCAN_Timing);
        }


        /// <summary>
        /// Applies the Enable raw status contained by the module's setting.
        /// NOTE: used for FPR8A
        /// </summary>
        /// <param name="channel">Physical channel</param>
        public void ProgramSettingFPR8AEnableRaw(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // Block writings
            if(law.ProjectRAW != null) BlockWriteFrames(law.ProjectRAW.ReconstructerManager);

            // Application of changed values
            setting.Program(setting.RawSCAN);
            // The RAW channel is active exactly when raw capture is enabled in the setting.
            law.ChannelRAW.Active = setting.RawSCAN.Enable;

            // Now adjust timeslots
            AutoAdjustTimeSlotsDuration(true);

            // Free writings
            if (law.ProjectRAW != null) ReleaseWriteFrames(law.ProjectRAW.ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.ASCAN_Timing);
        }

        /// <summary>
        /// Updates all fields related to frequency preescaler contained by the module's setting.
        /// </summary>
        public void ProgramSettingFPR8AFrequencyPreescaler(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;
            ivF1FocalLaw law = channel.ActiveFocalLaw;
            ivSettingFPR8A setting = (ivSettingFPR8A)channel.SettingRX;

            // The prescaler is clamped to [1, 16] and stored back before programming.
            if (setting.FrequencyPreescaler < 1) setting.FrequencyPreescaler = 1;
            if (setting.FrequencyPreescaler > 16) setting.FrequencyPreescaler = 16;

            // Block writings
            BlockWriteFrames(law.ProjectFW.ReconstructerManager);
            // The FW, RAW (where the law has one) and AT projects are all blocked, because the
            // prescaler changes the timing of every one of them.
            if (law.ProjectRAW != null) BlockWriteFrames(law.ProjectRAW.ReconstructerManager);
            BlockWriteFrames(law.ProjectAT.ReconstructerManager);

            // Application
            setting.ProgramFrequencyPreescaler(setting.FrequencyPreescaler);
            // The frequency properties are derived from the new prescaler and the FW channel's
            // current frequency. The A-scan window, DAC and every gate are then reprogrammed so
            // they use the new time base.
            setting.UpdateFrequencyProperties(((ivF1Channel)setting.ChannelFW).CurrentFrequency);
            setting.Program(setting.AcqASCAN);
            setting.Program(setting.DAC);
            // Each gate is reprogrammed in turn. An empty gate list simply skips this step.
            for (int i = 0; i < setting.Gates.Count; i++) setting.Program(setting.Gates[i]);

            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);

            // The frame definitions are rebuilt before the meta channels are handed back to the
            // reconstructers.
            law.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            law.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            law.ProjectFW.ReconstructerManager.SetMetaChannel(law.ProjectFW.MetaChannel);
            law.ProjectAT.ReconstructerManager.SetMetaChannel(law.ProjectAT.MetaChannel);
               
            // Check timeslots
            AutoAdjustTimeSlotsDuration(true);

            // Free writings
            ReleaseWriteFrames(law.ProjectFW.ReconstructerManager);
            // All three projects are released only after the slot durations are readjusted.
            if (law.ProjectRAW != null) ReleaseWriteFrames(law.ProjectRAW.ReconstructerManager);
            ReleaseWriteFrames(law.ProjectAT.ReconstructerManager);

            // Listeners are notified only after every write has been released.
            OnActivePhysicalChannelPropertiesChanged(channel, ivF1PhysicalChannel.Changes.ASCAN_Timing);
        }
    }
}
