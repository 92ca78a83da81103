/*
 * Applies FPR8 receiver settings of a physical channel to the hardware. Every public method
 * returns early (the DAC ones return false) unless the channel's receiver module is FPR8.
 * Otherwise it casts SettingRX to ivSettingFPR8, clamps or normalises the relevant value in place,
 * programs it and raises OnActivePhysicalChannelPropertiesChanged with a change kind. Methods that
 * move acquisition windows or timing first block frame writing on the affected projects'
 * reconstructer managers. They then refresh channel fields and frame definitions, hand each meta
 * channel back to its reconstructer and call AutoAdjustTimeSlotsDuration, and only then release
 * writing.
 */
using System.Windows.Forms;

using mutKernel;
using ivKernel;
using ivCommands;
using WivF1;
using F1Information;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.Drawing.Imaging;



using mutGUIKernel;









using ivF1.LogicalSignals.Interfaces;
using System.ComponentModel.Design;
using System.Windows;
using System.Runtime.CompilerServices;


namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Programs the DAC curve and copies its mode into the hardware DAC state of whichever of
        /// the FW and AT channels exist. Both modes are written before either UpdateDAC call.
        /// Returns true once this is done.
        /// </summary>
        public bool ProgramSettingFPR8DACMode(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
            {
                return false;
            }

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            setting.Program(setting.DAC);

            // A focal law may have no FW or no AT channel; the missing one is skipped here and in
            // the UpdateDAC calls below.
            if (focalLaw.ChannelFW != null) { focalLaw.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode; }
            if (focalLaw.ChannelAT != null) { focalLaw.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode; }

            if (focalLaw.ChannelFW != null) { focalLaw.ChannelFW.UpdateDAC(); }
            if (focalLaw.ChannelAT != null) { focalLaw.ChannelAT.UpdateDAC(); }
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.DAC, 0);

            return true;
        }

        /// <summary>
        /// Removes DAC point p, then runs the same program, mode copy and refresh sequence as the
        /// DAC mode method. It returns true whenever the module is FPR8.
        /// </summary>
        public bool ProgramSettingFPR8DeleteDACPoint(ivF1PhysicalChannel channel, uint p)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
            {
                return false;
            }

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
            // The point is removed before programming, so the curve sent to the hardware no longer
            // contains it.
            setting.DAC.RemovePoint(p);
            setting.Program(setting.DAC);

            if (focalLaw.ChannelFW != null) { focalLaw.ChannelFW.DACHW.Mode = (uint)setting.DAC.Mode; }
            if (focalLaw.ChannelAT != null) { focalLaw.ChannelAT.DACHW.Mode = (uint)setting.DAC.Mode; }

            if (focalLaw.ChannelFW != null) { focalLaw.ChannelFW.UpdateDAC(); }
            if (focalLaw.ChannelAT != null) { focalLaw.ChannelAT.UpdateDAC(); }
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.DAC, 0);

            return true;
        }

        /// <summary>
        /// Digital gain is kept within 0 to 400 before programming, e.g. 450 becomes 400 and -5
        /// becomes 0. The clamped value is written back, so the setting matches what was
        /// programmed.
        /// </summary>
        public void ProgramSettingFPR8DigitalGain(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
            if (setting.DigitalGain < 0) { setting.DigitalGain = 0; }
            if (setting.DigitalGain > 400) { setting.DigitalGain = 400; }
            setting.ProgramDigitalGain(setting.DigitalGain);
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.General, 0);
        }

        public void ProgramSettingFPR8PostRectifiedSmoothing(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
            // Same pattern with a 0 to 100 range, e.g. 120 is stored and programmed as 100.
            if (setting.PostRectifiedSmoothing < 0) { setting.PostRectifiedSmoothing = 0; }
            if (setting.PostRectifiedSmoothing > 100) { setting.PostRectifiedSmoothing = 100; }
            setting.ProgramPostRectifiedSmoothing(setting.PostRectifiedSmoothing);
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.General, 0);
        }

        public void ProgramSettingFPR8SignalInversion(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // Inversion survives only in RF signal mode; in any other mode the flag is forced to
            // false and that false is programmed.
            if (setting.SignalMode != WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF)
            {
                setting.SignalInversion = false;
            }

            setting.ProgramSignalInversion(setting.SignalInversion);
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.General, 0);
        }

        public void ProgramSettingFPR8LogSmoothing(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // Log smoothing survives only in logarithmic signal mode; otherwise it is forced off
            // before programming.
            if (setting.SignalMode != WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
            {
                setting.LogSmoothingOn = false;
            }

            setting.ProgramLogSmoothingOn(setting.LogSmoothingOn);
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.General, 0);
        }

        public void ProgramSettingFPR8IIRFilter(ivF1PhysicalChannel channel)
        {           
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
            {
                return;
            }

            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            ivIIRFilterFPR8 iirfilter = setting.IIRFilter;

            // The sampling frequency is fixed to 62.5 here, whatever the prescaler setting.
            // Compute runs after it is set and before Program, so the programmed filter uses this
            // rate.
            iirfilter.SamplingFrequency = 62.5;

            iirfilter.Compute();

            setting.Program(iirfilter);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.IIRFilter, 0);
        }

       

        public void ProgramSettingFPR8PostTrigger(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // Post trigger is kept within 0 to 1,000,000.
            if (setting.PostTrigger < 0) { setting.PostTrigger = 0; }
            if (setting.PostTrigger > 1000000) { setting.PostTrigger = 1000000; }

            // FW and AT frame writing is blocked before the hardware value changes and stays
            // blocked until the fields, DAC and meta channels below are refreshed.
            BlockWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
            BlockWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

            setting.ProgramPostTrigger(setting.PostTrigger);

            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();

            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();

            // Meta channels are handed back to the reconstructers only after both channels have
            // re-read their fields from the setting.
            focalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw.ProjectFW.MetaChannel);
            focalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(focalLaw.ProjectAT.MetaChannel);
            AutoAdjustTimeSlotsDuration(true);
            // Release runs in the opposite order to blocking: AT first, then FW.
            ReleaseWriteFrames(focalLaw.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(focalLaw.ProjectFW.ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Shutter, 0);
        }

        public void ProgramSettingFPR8FieldACQ(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // Start is capped one below End's cap, so a valid Start below End always remains
            // possible.
            if (setting.AcqASCAN.Start > 32766)
            {
                setting.AcqASCAN.Start = 32766;
            }
            if (setting.AcqASCAN.End > 32767)
            {
                setting.AcqASCAN.End = 32767;
            }

            // If Start still exceeds End, Start becomes End minus one, or 0 when End is 0. For
            // example, Start 40000 with End 100 is first capped to 32766, then set to 99. Equal
            // Start and End are left unchanged.
            if (setting.AcqASCAN.Start > setting.AcqASCAN.End)
            {
                setting.AcqASCAN.Start = setting.AcqASCAN.End > 0 ? setting.AcqASCAN.End - 1 : 0;
            }

            BlockWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
            BlockWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

            setting.Program(setting.AcqASCAN);
            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelFW).UpdateDAC();
            ((ivF1Channel)setting.ChannelAT).UpdateDAC();
            // Only the FW project's frame definition is rebuilt and reattached here; AT frames are
            // still blocked and released around the change.
            focalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw.ProjectFW.MetaChannel);
            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focalLaw.ProjectAT.ReconstructerManager);
            ReleaseWriteFrames(focalLaw.ProjectFW.ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Shutter, 0);
        }

        public void ProgramSettingFPR8FieldRAW(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // Same ordering rule as the acquisition window, with caps of 999999 and 1000000.
            if (setting.RawSCAN.Start > 999999)
            {
                setting.RawSCAN.Start = 999999;
            }
            if (setting.RawSCAN.End > 1000000)
            {
                setting.RawSCAN.End = 1000000;
            }

            if (setting.RawSCAN.Start > setting.RawSCAN.End)
            {
                setting.RawSCAN.Start = setting.RawSCAN.End > 0 ? setting.RawSCAN.End - 1 : 0;
            }

            // LengthAfterCompression is the window length limited to 2048. For example, Start 1000
            // and End 5000 give 4000, stored as 2048, while Start 100 and End 600 give 500.
            if (setting.RawSCAN.End - setting.RawSCAN.Start > 2048)
            {
                setting.RawSCAN.LengthAfterCompression = 2048;
            }
            else
            {
                setting.RawSCAN.LengthAfterCompression = setting.RawSCAN.End - setting.RawSCAN.Start;
            }

            // Only the RAW project is blocked, because only the RAW channel and frame definition
            // are touched.
            BlockWriteFrames(focalLaw.ProjectRAW.ReconstructerManager);

            ((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);

            focalLaw.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focalLaw.ProjectRAW.ReconstructerManager.SetMetaChannel(focalLaw.ProjectRAW.MetaChannel);

            // Unlike the acquisition window method, the RAW window is programmed after the frame
            // definition is rebuilt and reattached.
            setting.Program(setting.RawSCAN);

            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focalLaw.ProjectRAW.ReconstructerManager);

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Shutter, 0);
        }

        public void ProgramSettingFPR8EnableRaw(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // The law may have no RAW project, so blocking and releasing are skipped in that case.
            // The RAW window is still programmed.
            if (focalLaw.ProjectRAW != null)
            {
                BlockWriteFrames(focalLaw.ProjectRAW.ReconstructerManager);
            }

            setting.Program(setting.RawSCAN);

            // The RAW channel's Active flag follows the window's Enable flag and is set before
            // AutoAdjustTimeSlotsDuration runs.
            focalLaw.ChannelRAW.Active = setting.RawSCAN.Enable;
            AutoAdjustTimeSlotsDuration(true);
            if (focalLaw.ProjectRAW != null)
            {
                ReleaseWriteFrames(focalLaw.ProjectRAW.ReconstructerManager);
            }

            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Shutter, 0);
        }

        public void ProgramSettingFPR8FrequencyPreescaler(ivF1PhysicalChannel channel)
        {
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;
            ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

            // The prescaler is kept within 1 to 16, e.g. 0 becomes 1 and 20 becomes 16.
            if (setting.FrequencyPreescaler < 1) { setting.FrequencyPreescaler = 1; }
            if (setting.FrequencyPreescaler > 16) { setting.FrequencyPreescaler = 16; }

            // All three projects (RAW only where the law has one) pause frame writing here, because
            // the prescaler change rebuilds the FW and AT frame definitions and reprograms RAW-related timing.
            BlockWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
            if (focalLaw.ProjectRAW != null) { BlockWriteFrames(focalLaw.ProjectRAW.ReconstructerManager); }
            BlockWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

            // After the prescaler is programmed, the frequency properties are recomputed from the
            // FW channel's CurrentFrequency. The acquisition window, DAC and every gate are then
            // reprogrammed after that update.
            setting.ProgramFrequencyPreescaler(setting.FrequencyPreescaler);
            setting.UpdateFrequencyProperties(((ivF1Channel)setting.ChannelFW).CurrentFrequency);
            setting.Program(setting.AcqASCAN);
            setting.Program(setting.DAC);
            // Gates are reprogrammed in index order; an empty list programs none.
            for (int i = 0; i < setting.Gates.Count; i++)
            {
                setting.Program(setting.Gates[i]);
            }

            ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
            ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);

            // Both FW and AT frame definitions are rebuilt with the current calibration mode
            // before either meta channel is reattached.
            focalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focalLaw.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
            focalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(focalLaw.ProjectFW.MetaChannel);
            focalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(focalLaw.ProjectAT.MetaChannel);
            AutoAdjustTimeSlotsDuration(true);
            ReleaseWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
            if (focalLaw.ProjectRAW != null) { ReleaseWriteFrames(focalLaw.ProjectRAW.ReconstructerManager); }
            ReleaseWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

            // Reported as a Shutter change, like the other window and timing methods in this file.
            OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Shutter, 0);
        }
    }
}
