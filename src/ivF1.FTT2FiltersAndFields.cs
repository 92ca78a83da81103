/*
 * Programs FTT2 receiver-module settings for a physical channel and its active focal law. Each
 * public method first returns early (or returns false) when the channel's RX setting is not an
 * FTT2 module. It then clamps the value the caller already stored on the setting object, writing
 * the clamped value back, sends it through the setting's Program methods, and raises
 * OnActivePhysicalChannelPropertiesChanged. Methods that change acquisition windows or sample
 * timing also wrap their work in BlockWriteFrames/ReleaseWriteFrames on the focal law's
 * reconstructer managers, refresh the FW, AT or RAW channels and meta-channel frame definitions,
 * and call AutoAdjustTimeSlotsDuration before releasing.
 */
using NationalInstruments.UI;
using NationalInstruments.Analysis.Math;

using mut = mutKernel;
using iv = ivKernel;

using ivF1.LogicalSignals.Interfaces;

namespace ivF1
{
    public partial class ivF1 : ivKernel.ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Removes DAC point p and programs the updated DAC. It returns false only when the channel
        /// is not FTT2; otherwise it returns true, whatever RemovePoint did with p.
        /// </summary>
        public bool ProgramSettingFTT2DeleteDACPoint(ivF1PhysicalChannel channel, uint p)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return false;

            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            setting.DAC.RemovePoint(p);
            setting.Program(setting.DAC);

            // The DAC mode is copied into each existing FW/AT channel's DACHW before UpdateDAC
            // runs on it, so the refresh uses the mode the setting now holds.
            if (focallaw.ChannelFW != null) focallaw.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode;
            if (focallaw.ChannelAT != null) focallaw.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode;
            if (focallaw.ChannelFW != null) focallaw.ChannelFW.UpdateDAC();
            if (focallaw.ChannelAT != null) focallaw.ChannelAT.UpdateDAC();
            // DAC edits report ChannelDAC, while scalar settings below report Setting and window
            // or timing edits report Channel.
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.ChannelDAC, 0);
            return true;
        }

        public void ProgramSettingFTT2DigitalGain(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // The gain is clamped in place to 0..1200, so a request of 1500 is stored and
            // programmed as 1200.
            if (setting.DigitalGain < 0)
                setting.DigitalGain = 0;
            if (setting.DigitalGain > 1200)
                setting.DigitalGain = 1200;
            setting.ProgramDigitalGain(setting.DigitalGain);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Setting, 0);
        }

        public void ProgramSettingFTT2PostRectifiedSmoothing(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // The value is clamped in place to 0..100 before programming, so the stored and
            // programmed values always match.
            if (setting.PostRectifiedSmoothing < 0)
                setting.PostRectifiedSmoothing = 0;
            if (setting.PostRectifiedSmoothing > 100)
                setting.PostRectifiedSmoothing = 100;
            setting.ProgramPostRectifiedSmoothing(setting.PostRectifiedSmoothing);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Setting, 0);
        }

        public void ProgramSettingFTT2SignalInversion(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // Inversion is kept only in RF signal mode; in any other mode the flag is forced to
            // false, so false is what gets programmed.
            if (setting.SignalMode != WivF1.WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_RF)
                setting.SignalInversion = false;
            setting.ProgramSignalInversion(setting.SignalInversion);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Setting, 0);
        }

        public void ProgramSettingFTT2IIRFilter(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            ivIIRFilterFTT2 iir_filter = setting.IIRFilter;
            // The sampling frequency is fixed at 62.5 before Compute, so the filter is always
            // recomputed at this rate whatever value it held before.
            iir_filter.SamplingFrequency = 62.5f;
            iir_filter.Compute();
            setting.Program(iir_filter);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.SettingFilter, 0);
        }

        public void ProgramSettingFTT2PostTrigger(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;

            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // PostTrigger is clamped to 0..1000000, and the FW and AT reconstructers are blocked
            // before the value is programmed.
            if (setting.PostTrigger < 0)
                setting.PostTrigger = 0;
            if (setting.PostTrigger > 1000000)
                setting.PostTrigger = 1000000;
            BlockWriteFrames(focallaw.ProjectFW.ReconstructerManager);
            BlockWriteFrames(focallaw.ProjectAT.ReconstructerManager);
            // After programming, both channels rebuild their fields and DAC from the setting, and
            // each reconstructer is handed its project's meta-channel again before the time slots
            // are resized.
            setting.ProgramPostTrigger(setting.PostTrigger);
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();
            focallaw.ProjectFW.ReconstructerManager.SetMetaChannel(focallaw.ProjectFW.MetaChannel);
            focallaw.ProjectAT.ReconstructerManager.SetMetaChannel(focallaw.ProjectAT.MetaChannel);
            AutoAdjustTimeSlotsDuration(true);
            // Release runs in the reverse order of the blocks above (AT, then FW).
            ReleaseWriteFrames(focallaw.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(focallaw.ProjectFW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Channel, 0);
        }


        public void ProgramSettingFTT2FieldACQ(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // Start is capped at 32766 and End at 32767, leaving room for Start to stay below End.
            if (setting.AcqASCAN.Start > 32766)
                setting.AcqASCAN.Start = 32766;
            if (setting.AcqASCAN.End > 32767)
                setting.AcqASCAN.End = 32767;
            if (setting.AcqASCAN.Start > setting.AcqASCAN.End)
            {
                // When Start passes End, Start becomes End - 1. For example, Start 200 and End 100
                // give Start 99. When End is 0, Start becomes 0, giving an empty window.
                setting.AcqASCAN.Start = setting.AcqASCAN.End > 0 ? setting.AcqASCAN.End - 1 : 0;
            }
            BlockWriteFrames(focallaw.ProjectFW.ReconstructerManager);
            BlockWriteFrames(focallaw.ProjectAT.ReconstructerManager);
            // The window is programmed first, and then channels, DAC and frame definitions are
            // refreshed so the reconstructers receive meta-channels that match the new window.
            setting.Program(setting.AcqASCAN);
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();
            // Frame definitions are rebuilt with the acquisition manager's current calibration
            // mode before SetMetaChannel passes them to the reconstructers.
            focallaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focallaw.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focallaw.ProjectFW.ReconstructerManager.SetMetaChannel(focallaw.ProjectFW.MetaChannel);
            focallaw.ProjectAT.ReconstructerManager.SetMetaChannel(focallaw.ProjectAT.MetaChannel);
            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focallaw.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(focallaw.ProjectFW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Channel, 0);
        }

        public void ProgramSettingFTT2FieldRAW(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // This uses the same clamping as the acquisition window, but over the raw range: Start
            // up to 999999 and End up to 1000000.
            if (setting.RawSCAN.Start > 999999)
                setting.RawSCAN.Start = 999999;
            if (setting.RawSCAN.End > 1000000)
                setting.RawSCAN.End = 1000000;
            if (setting.RawSCAN.Start > setting.RawSCAN.End)
            {
                setting.RawSCAN.Start = setting.RawSCAN.End > 0 ? setting.RawSCAN.End - 1 : 0;
            }
            // The compressed length is the window length capped at 2048. For example, Start 1000
            // and End 5000 give 4000, which becomes 2048, while Start 100 and End 600 give 500.
            if (setting.RawSCAN.End - setting.RawSCAN.Start > 2048)
                setting.RawSCAN.LengthAfterCompression = 2048;
            else
                setting.RawSCAN.LengthAfterCompression = setting.RawSCAN.End - setting.RawSCAN.Start;
            // Only the RAW reconstructer is blocked. Here the RAW channel and its frame definition
            // are refreshed before setting.Program sends the raw window.
            BlockWriteFrames(focallaw.ProjectRAW.ReconstructerManager);
            ((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
            focallaw.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focallaw.ProjectRAW.ReconstructerManager.SetMetaChannel(focallaw.ProjectRAW.MetaChannel);
            setting.Program(setting.RawSCAN);
            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focallaw.ProjectRAW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Channel, 0);
        }

        public void ProgramSettingFTT2EnableRaw(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // ProjectRAW may be null, so blocking and releasing are skipped then; the raw window
            // is still programmed.
            if (focallaw.ProjectRAW != null)
                BlockWriteFrames(focallaw.ProjectRAW.ReconstructerManager);
            setting.Program(setting.RawSCAN);
            // The RAW channel's Active flag follows RawSCAN.Enable, and the time slots are then
            // re-sized for the changed set of active channels.
            focallaw.ChannelRAW.Active = setting.RawSCAN.Enable;
            AutoAdjustTimeSlotsDuration(true);
            if (focallaw.ProjectRAW != null)
                ReleaseWriteFrames(focallaw.ProjectRAW.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Channel, 0);
        }

        public void ProgramSettingFTT2FrequencyPreescaler(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2)
                return;
            ivF1FocalLaw focallaw = channel.ActiveFocalLaw;
            ivSettingFTT2 setting = (ivSettingFTT2)channel.SettingRX;
            // The divider is clamped to 1..16, so 0 becomes 1 and 20 becomes 16.
            if (setting.FrequencyPreescaler < 1)
                setting.FrequencyPreescaler = 1;
            if (setting.FrequencyPreescaler > 16)
                setting.FrequencyPreescaler = 16;

            // All three reconstructers (the raw one only where the law has a raw project) are
            // paused because the divider changes the sample timing that every view depends on.
            BlockWriteFrames(focallaw.ProjectFW.ReconstructerManager);
            if (focallaw.ProjectRAW != null)
                BlockWriteFrames(focallaw.ProjectRAW.ReconstructerManager);
            BlockWriteFrames(focallaw.ProjectAT.ReconstructerManager);
            setting.ProgramFrequencyPreescaler(setting.FrequencyPreescaler);
            // Frequency properties are recomputed from the FW channel's CurrentFrequency after the
            // divider is programmed.
            setting.UpdateFrequencyProperties(((ivF1Channel)setting.ChannelFW).CurrentFrequency);
            // The acquisition window, the DAC and each gate in setting.Gates are then programmed
            // again, so all of them are written with the new frequency properties in effect.
            setting.Program(setting.AcqASCAN);
            setting.Program(setting.DAC);
            for (int i = 0; i < setting.Gates.Count; i++)
                setting.Program(setting.Gates[i]);
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            // The FW and AT frame definitions are rebuilt and passed on, but the RAW project's
            // definition is not touched here, even though its reconstructer was blocked.
            focallaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focallaw.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focallaw.ProjectFW.ReconstructerManager.SetMetaChannel(focallaw.ProjectFW.MetaChannel);
            focallaw.ProjectAT.ReconstructerManager.SetMetaChannel(focallaw.ProjectAT.MetaChannel);
            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focallaw.ProjectFW.ReconstructerManager);
            if (focallaw.ProjectRAW != null)
                ReleaseWriteFrames(focallaw.ProjectRAW.ReconstructerManager);
            ReleaseWriteFrames(focallaw.ProjectAT.ReconstructerManager);
            OnActivePhysicalChannelPropertiesChanged(channel, iv.ivPhysicalChannel.Changes.Channel, 0);
        }
    }
}
