/*
 * Applies edits of FPRHF1 module settings on a physical channel to its acquisition settings and
 * the data pipeline that reads them. Each public method returns at once unless the channel's
 * setting is an FPRHF1 one, clamps the edited values in the RX setting and programs them. Where
 * the TX setting is a separate object, it copies the values across and programs them there too.
 * Most methods then refresh the RF, AT or RAW channel fields and point each project's
 * reconstructer at its meta channel while frame writing is blocked, resize the time slots and
 * raise a properties-changed notification for the channel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ivCommands;
using ivF1.LogicalSignals.Interfaces;
using ivGUIKernel;
using ivKernel;
using mutApplication;
using mutKernel;
using WivF1;

namespace ivF1
{
	public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
	{
		/// <summary>
		/// Clamps the post-trigger to at most 1000000, programs it on RX and TX, and rebuilds the
		/// FW and AT projects' field layout around it.
		/// </summary>
		public void ProgramSettingFPRHF1PostTrigger(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			if (setting.PostTrigger < 0)
			{
				setting.PostTrigger = 0u;
			}
			if (setting.PostTrigger > 1000000)
			{
				setting.PostTrigger = 1000000u;
			}
			// Frame writing is held on both FW and AT reconstructers until their meta channels
			// have been re-set, so no frame is written against a half-updated layout.
			BlockWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			BlockWriteFrames(activeFocalLaw.ProjectAT.ReconstructerManager);
			setting.ProgramPostTrigger(setting.PostTrigger);
			// RX and TX may be the same setting object; the copy and second program call only
			// happen when they are distinct, so a shared setting is programmed once.
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.PostTrigger = setting.PostTrigger;
				settingTX.ProgramPostTrigger(settingTX.PostTrigger);
			}
			((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			// Re-set after the channel fields are refreshed so each reconstructer picks up the
			// field layout that follows from the new post-trigger.
			activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
			activeFocalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectAT.MetaChannel);
			AutoAdjustTimeSlotsDuration(true);
			// Releases in the reverse order of the blocks above.
			ReleaseWriteFrames(activeFocalLaw.ProjectAT.ReconstructerManager);
			ReleaseWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Blank, 0);
		}

		/// <summary>
		/// Clamps the A-scan acquisition window, programs it and rebuilds only the FW project's
		/// frame definition from it.
		/// </summary>
		public void ProgramSettingFPRHF1FieldACQ(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			// Start is capped one below End's cap (32766 vs 32767) so a window at the upper limit
			// still holds at least two points.
			if (setting.AcqASCAN.Start > 32766)
			{
				setting.AcqASCAN.Start = 32766u;
			}
			if (setting.AcqASCAN.End > 32767)
			{
				setting.AcqASCAN.End = 32767u;
			}
			// An inverted window is repaired by pulling Start to End - 1, e.g. Start 500, End 200
			// gives Start 199.
			if (setting.AcqASCAN.Start > setting.AcqASCAN.End)
			{
				setting.AcqASCAN.Start = setting.AcqASCAN.End - 1;
				// Only true if End - 1 did not come out below End, as when End is 0 and the
				// unsigned subtraction wraps; Start then falls back to 0.
				if (setting.AcqASCAN.Start > setting.AcqASCAN.End)
				{
					setting.AcqASCAN.Start = 0u;
				}
			}
			BlockWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			setting.Program(setting.AcqASCAN);
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.AcqASCAN.Start = setting.AcqASCAN.Start;
				settingTX.AcqASCAN.End = setting.AcqASCAN.End;
				settingTX.Program(settingTX.AcqASCAN);
			}
			((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			// The frame definition is rebuilt before the reconstructer is given the meta channel,
			// so it sees the new window length.
			activeFocalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
			AutoAdjustTimeSlotsDuration(true);
			ReleaseWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Blank, 0);
		}

		/// <summary>
		/// Enforces the pairing of compression with the prescaler: off forces prescaler 1, on
		/// forces prescaler at least 2, and 8-bit mode ends up off in either case.
		/// </summary>
		public void ProgramSettingFPRHF1ACQCompressMode(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			BlockWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			// With compression off, a prescaler of 1 is kept as 1; with compression on, 0 or 1 is
			// raised to 2 while 2 and above are kept.
			if (!setting.AcqASCAN.CompressionOn)
			{
				setting.AcqASCAN.Preescaler = 1u;
				setting.AcqASCAN.Mode8BitsOn = false;
			}
			if (setting.AcqASCAN.CompressionOn && setting.AcqASCAN.Preescaler <= 1)
			{
				setting.AcqASCAN.Preescaler = 2u;
			}
			if (setting.AcqASCAN.CompressionOn)
			{
				setting.AcqASCAN.Mode8BitsOn = false;
			}
			// Programs RX after the adjustments so the hardware never sees compression with a
			// prescaler below 2.
			setting.Program(setting.AcqASCAN);
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.AcqASCAN.CompressionOn = setting.AcqASCAN.CompressionOn;
				settingTX.AcqASCAN.Preescaler = setting.AcqASCAN.Preescaler;
				settingTX.AcqASCAN.Mode8BitsOn = setting.AcqASCAN.Mode8BitsOn;
				settingTX.Program(settingTX.AcqASCAN);
			}
			((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			activeFocalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
			ReleaseWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Blank, 0);
		}

		/// <summary>
		/// Clamps the prescaler to 2..64 with compression on or 1..64 with it off, e.g. 100 becomes
		/// 64 and 0 becomes 2 or 1.
		/// </summary>
		public void ProgramSettingFPRHF1PreescalerACQ(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			BlockWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			if (setting.AcqASCAN.CompressionOn)
			{
				if (setting.AcqASCAN.Preescaler < 2)
				{
					setting.AcqASCAN.Preescaler = 2u;
				}
				if (setting.AcqASCAN.Preescaler > 64)
				{
					setting.AcqASCAN.Preescaler = 64u;
				}
			}
			else
			{
				if (setting.AcqASCAN.Preescaler < 1)
				{
					setting.AcqASCAN.Preescaler = 1u;
				}
				if (setting.AcqASCAN.Preescaler > 64)
				{
					setting.AcqASCAN.Preescaler = 64u;
				}
			}
			((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
			// Here the fields are refreshed and the reconstructer re-set before the hardware is
			// programmed below, unlike the other methods.
			activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
			// The RAW channel is refreshed only when one is attached to the setting.
			if (setting.ChannelRAW != null)
			{
				((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
			}
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			setting.Program(setting.AcqASCAN);
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.AcqASCAN.Preescaler = setting.AcqASCAN.Preescaler;
				settingTX.Program(settingTX.AcqASCAN);
			}
			AutoAdjustTimeSlotsDuration(true);
			ReleaseWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Blank, 0);
		}

		/// <summary>
		/// Changes the signal mode, which alters gate polarities and, unless one file per channel
		/// is used, replaces the FW, AT and RAW meta channels and projects of the active focal law.
		/// </summary>
		public void ProgramSettingFPRHF1SignalMode(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
			// The acquisition timer is stopped and all frame writing blocked (not just one
			// reconstructer) because projects may be removed and created below; both are resumed
			// at the end.
			m_acquisition_manager.StopTimer();
			BlockWriteFrames();
			setting.ProgramSignalMode(setting.SignalMode);
			// Every gate gets a polarity for the new mode: RECTIFIED_NEGATIVE gives BOTH, every
			// other mode gives POSITIVE.
			for (int i = 0; i < setting.Gates.Count; i++)
			{
				switch (setting.SignalMode)
				{
				case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF:
					setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
					break;
				case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
					setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
					break;
				case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE:
					setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
					break;
				case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE:
					setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
					break;
				default:
					setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
					break;
				}
				// Disabled gates keep the new polarity in the setting but are not programmed to
				// the hardware.
				if (setting.Gates[i].Enable)
				{
					setting.Program(setting.Gates[i]);
				}
			}
			setting.CheckInterfacePolarityAccordingSignalMode();
			// Meta channels here are registered by signal mode, so the channels must move to meta
			// channels matching the new mode.
			if (!OneFilePerChannel)
			{
				// Detaches the focal law's channels from their current meta channels before new
				// ones are registered.
				activeFocalLaw.ProjectFW.MetaChannel.ChannelsRemove(activeFocalLaw.ChannelFW);
				activeFocalLaw.ProjectAT.MetaChannel.ChannelsRemove(activeFocalLaw.ChannelAT);
				activeFocalLaw.ProjectRAW.MetaChannel.ChannelsRemove(activeFocalLaw.ChannelRAW);
				// A project left with no channels is removed from the acquisition; one still used
				// by other channels has its frame definition rebuilt without this channel.
				if (activeFocalLaw.ProjectFW.MetaChannel.ChannelsCount() <= 0)
				{
					m_acquisition_manager.AcquisitionProjects.Remove(activeFocalLaw.ProjectFW);
				}
				else
				{
					activeFocalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
					activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
				}
				if (activeFocalLaw.ProjectAT.MetaChannel.ChannelsCount() <= 0)
				{
					m_acquisition_manager.AcquisitionProjects.Remove(activeFocalLaw.ProjectAT);
				}
				else
				{
					activeFocalLaw.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
					activeFocalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectAT.MetaChannel);
				}
				if (activeFocalLaw.ProjectRAW.MetaChannel.ChannelsCount() <= 0)
				{
					m_acquisition_manager.AcquisitionProjects.Remove(activeFocalLaw.ProjectRAW);
				}
				else
				{
					activeFocalLaw.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
					activeFocalLaw.ProjectRAW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectRAW.MetaChannel);
				}
				// New meta channels are registered for FW, AT and RAW with the new signal mode
				// cast to the FPR8 mode type.
				ivF1MetaChannel mcFW = RegisterNewMetachannel(TechniqueType.FW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, (WF1_FPR8_SIGNAL_MODE)setting.SignalMode);
				ivF1MetaChannel mcAT = RegisterNewMetachannel(TechniqueType.AT, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, (WF1_FPR8_SIGNAL_MODE)setting.SignalMode);
				ivF1MetaChannel mcRAW = RegisterNewMetachannel(TechniqueType.RAW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, (WF1_FPR8_SIGNAL_MODE)setting.SignalMode);
				// The focal law is rebound to the new projects before UpdateChannelsProjects so
				// the channel picks up the new ones.
				activeFocalLaw.ProjectFW = (mutAppProject)mcFW.Project;
				activeFocalLaw.ProjectAT = (mutAppProject)mcAT.Project;
				activeFocalLaw.ProjectRAW = (mutAppProject)mcRAW.Project;
				channel.UpdateChannelsProjects();
				mcFW.ChannelsAdd(activeFocalLaw.ChannelFW);
				mcAT.ChannelsAdd(activeFocalLaw.ChannelAT);
				mcRAW.ChannelsAdd(activeFocalLaw.ChannelRAW);
				// The setting keeps references to its meta channels and channels; they are updated
				// so later field refreshes target the new ones.
				setting.MetachannelFW = mcFW;
				setting.MetachannelAT = mcAT;
				setting.MetachannelRAW = mcRAW;
				setting.ChannelRF = activeFocalLaw.ChannelFW;
				setting.ChannelAT = activeFocalLaw.ChannelAT;
				setting.ChannelRAW = activeFocalLaw.ChannelRAW;
				((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
				activeFocalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				activeFocalLaw.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				activeFocalLaw.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				// Reconstructer managers are null-checked here since the projects may have just
				// been created.
				if (activeFocalLaw.ProjectFW.ReconstructerManager != null)
				{
					activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
				}
				if (activeFocalLaw.ProjectAT.ReconstructerManager != null)
				{
					activeFocalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectAT.MetaChannel);
				}
				if (activeFocalLaw.ProjectRAW.ReconstructerManager != null)
				{
					activeFocalLaw.ProjectRAW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectRAW.MetaChannel);
				}
				// New meta channels are registered first and committed together once all three are
				// wired up.
				m_acquisition_manager.CommitNewMetachannels();
			}
			else
			{
				((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
				activeFocalLaw.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				activeFocalLaw.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				activeFocalLaw.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
				activeFocalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectAT.MetaChannel);
				activeFocalLaw.ProjectRAW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectRAW.MetaChannel);
			}
			// The amplitude unit is reset after a mode change; the notification below includes
			// AmplitudeUnit so listeners reread it.
			channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
			ReleaseWriteFrames();
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.AmplitudeUnit | ivPhysicalChannel.Changes.UnmsUnit | ivPhysicalChannel.Changes.ActiveChannel | ivPhysicalChannel.Changes.SettingFPRHF1_SignalMode, 0);
			// The channel is made the active one again before the timer restarts, since its
			// projects may have changed.
			m_acquisition_manager.ActivePhysicalChannel(channel);
			m_acquisition_manager.StartTimer();
		}

		/// <summary>
		/// Clamps the interface gate to Start 0..999999, End 1..1000000 and Threshold 0..100, then
		/// applies it on RX and TX.
		/// </summary>
		public void ProgramSettingFPRHF1InterfaceGate(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			BlockWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			BlockWriteFrames(activeFocalLaw.ProjectAT.ReconstructerManager);
			if (setting.InterfaceGate.Start < 0)
			{
				setting.InterfaceGate.Start = 0u;
			}
			if (setting.InterfaceGate.Start > 999999)
			{
				setting.InterfaceGate.Start = 999999u;
			}
			if (setting.InterfaceGate.End < 1)
			{
				setting.InterfaceGate.End = 1u;
			}
			if (setting.InterfaceGate.End > 1000000)
			{
				setting.InterfaceGate.End = 1000000u;
			}
			if (setting.InterfaceGate.Threshold < 0)
			{
				setting.InterfaceGate.Threshold = 0u;
			}
			if (setting.InterfaceGate.Threshold > 100)
			{
				setting.InterfaceGate.Threshold = 100u;
			}
			// Sets the gate polarity from the current signal mode before TX copies it.
			setting.CheckInterfacePolarityAccordingSignalMode();
			// CheckInterfacePolarityAccordingSignalMode has programmed the gate through the RX
			// setting; the TX setting is programmed as well when it differs from RX.
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.InterfaceGate.Enable = setting.InterfaceGate.Enable;
				settingTX.InterfaceGate.Start = setting.InterfaceGate.Start;
				settingTX.InterfaceGate.End = setting.InterfaceGate.End;
				settingTX.InterfaceGate.Polarity = setting.InterfaceGate.Polarity;
				settingTX.InterfaceGate.Threshold = setting.InterfaceGate.Threshold;
				settingTX.Program(settingTX.InterfaceGate);
			}
			// Marks the interface gate detection as acknowledged; the notification below reports
			// HWInterfaceGateDetected.
			channel.HWInterfaceGateDetectedACK = true;
			// The focal law updates its interface gate before the channel fields are refreshed and
			// the time slots resized.
			activeFocalLaw.UpdateInterfaceGate();
			AutoAdjustTimeSlotsDuration(true);
			((ivF1Channel)setting.ChannelRF).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			activeFocalLaw.ProjectFW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectFW.MetaChannel);
			activeFocalLaw.ProjectAT.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectAT.MetaChannel);
			ReleaseWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			ReleaseWriteFrames(activeFocalLaw.ProjectAT.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.HWInterfaceGateDetected | ivPhysicalChannel.Changes.Gate_Mode, 0);
		}

		/// <summary>
		/// Clamps smoothing to 0..100 and programs RX and TX; no frame data layout is touched, so
		/// no write blocking or reconstructer update is done.
		/// </summary>
		public void ProgramSettingFPRHF1PostRectifiedSmoothing(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			if (setting.PostRectifiedSmoothing < 0)
			{
				setting.PostRectifiedSmoothing = 0u;
			}
			if (setting.PostRectifiedSmoothing > 100)
			{
				setting.PostRectifiedSmoothing = 100u;
			}
			setting.ProgramPostRectifiedSmoothing(setting.PostRectifiedSmoothing);
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.PostRectifiedSmoothing = setting.PostRectifiedSmoothing;
				settingTX.ProgramPostRectifiedSmoothing(settingTX.PostRectifiedSmoothing);
			}
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.PostRectifiedSmoothing, 0);
		}

		/// <summary>
		/// Clamps the RAW scan window, derives its stored length and rebuilds the RAW project's
		/// layout from it.
		/// </summary>
		public void ProgramSettingFPRHF1FieldRAW(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			// Start is capped at 999984, 16 below End's cap of 1000000.
			if (setting.RawSCAN.Start > 999984)
			{
				setting.RawSCAN.Start = 999984u;
			}
			if (setting.RawSCAN.End > 1000000)
			{
				setting.RawSCAN.End = 1000000u;
			}
			// Same inverted-window repair as the A-scan window: Start becomes End - 1, or 0 if End
			// is 0 and the subtraction wraps.
			if (setting.RawSCAN.Start > setting.RawSCAN.End)
			{
				setting.RawSCAN.Start = setting.RawSCAN.End - 1;
				if (setting.RawSCAN.Start > setting.RawSCAN.End)
				{
					setting.RawSCAN.Start = 0u;
				}
			}
			// Length after compression is the window length capped at 2048: Start 100, End 1099
			// gives 1000; Start 100, End 5000 gives 4901, stored as 2048.
			if (setting.RawSCAN.End - setting.RawSCAN.Start + 1 > 2048)
			{
				setting.RawSCAN.LengthAfterCompression = 2048u;
			}
			else
			{
				setting.RawSCAN.LengthAfterCompression = setting.RawSCAN.End - setting.RawSCAN.Start + 1;
			}
			BlockWriteFrames(activeFocalLaw.ProjectRAW.ReconstructerManager);
			((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
			activeFocalLaw.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			activeFocalLaw.ProjectRAW.ReconstructerManager.SetMetaChannel(activeFocalLaw.ProjectRAW.MetaChannel);
			setting.Program(setting.RawSCAN);
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				// Only Start and End are copied to TX; the length after compression is kept on RX.
				settingTX.RawSCAN.Start = setting.RawSCAN.Start;
				settingTX.RawSCAN.End = setting.RawSCAN.End;
				settingTX.Program(settingTX.RawSCAN);
			}
			AutoAdjustTimeSlotsDuration(true);
			ReleaseWriteFrames(activeFocalLaw.ProjectRAW.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Blank, 0);
		}

		/// <summary>
		/// Programs the RAW scan enable flag on RX and TX and mirrors it onto the focal law's RAW
		/// channel.
		/// </summary>
		public void ProgramSettingFPRHF1EnableRaw(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			BlockWriteFrames(activeFocalLaw.ProjectRAW.ReconstructerManager);
			setting.Program(setting.RawSCAN);
			if (channel.SettingRX != channel.SettingTX)
			{
				ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
				settingTX.RawSCAN.Enable = setting.RawSCAN.Enable;
				settingTX.Program(settingTX.RawSCAN);
			}
			// Setting the RAW channel's Active flag after programming keeps the channel in step
			// with the hardware flag.
			activeFocalLaw.ChannelRAW.Active = setting.RawSCAN.Enable;
			AutoAdjustTimeSlotsDuration(true);
			ReleaseWriteFrames(activeFocalLaw.ProjectRAW.ReconstructerManager);
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Blank, 0);
		}

		/// <summary>
		/// This method checks the TX setting's module type instead of RX before programming the
		/// iterative filter.
		/// </summary>
		public void ProgramSettingFPRHF1IterativeFilter(ivF1PhysicalChannel channel)
		{
			if (channel.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivF1FocalLaw activeFocalLaw = channel.ActiveFocalLaw;
			ivSettingFPRHF1 settingTX = (ivSettingFPRHF1)channel.SettingTX;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;
			BlockWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			BlockWriteFrames(activeFocalLaw.ProjectAT.ReconstructerManager);
			// An enabled filter is clamped to order 2..16; a disabled one is programmed with its
			// order unchanged.
			if (setting.IterativeFilter.Enable)
			{
				if (setting.IterativeFilter.Order < 2)
				{
					setting.IterativeFilter.Order = 2u;
				}
				if (setting.IterativeFilter.Order > 16)
				{
					setting.IterativeFilter.Order = 16u;
				}
			}
			setting.Program(setting.IterativeFilter);
			// Finds the largest Order - 1 among enabled FPR8 and FPRHF1 iterative filters in the
			// time slot, e.g. orders 5 and 3 give 4; other module types are skipped.
			uint maxRepetitions = 0u;
			foreach (ivSetting timeSlotSetting in setting.TimeSlot.Settings)
			{
				switch (timeSlotSetting.ModuleType)
				{
				case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
					if (((ivSettingFPR8)timeSlotSetting).IterativeFilter.Enable && maxRepetitions < ((ivSettingFPR8)timeSlotSetting).IterativeFilter.Order - 1)
					{
						maxRepetitions = ((ivSettingFPR8)timeSlotSetting).IterativeFilter.Order - 1;
					}
					break;
				case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
					if (((ivSettingFPRHF1)timeSlotSetting).IterativeFilter.Enable && maxRepetitions < ((ivSettingFPRHF1)timeSlotSetting).IterativeFilter.Order - 1)
					{
						maxRepetitions = ((ivSettingFPRHF1)timeSlotSetting).IterativeFilter.Order - 1;
					}
					break;
				}
			}
			// Repetitions are raised to fit the largest filter but not lowered while other
			// settings share the slot; with a single setting they track it exactly, so disabling
			// its filter sets them to 0.
			if (maxRepetitions > setting.TimeSlot.Repetitions)
			{
				setting.TimeSlot.Repetitions = (int)maxRepetitions;
			}
			else if (setting.TimeSlot.Settings.Count == 1)
			{
				setting.TimeSlot.Repetitions = (int)maxRepetitions;
			}
			AutoAdjustTimeSlotsDuration(true);
			ReleaseWriteFrames(activeFocalLaw.ProjectAT.ReconstructerManager);
			ReleaseWriteFrames(activeFocalLaw.ProjectFW.ReconstructerManager);
			// Raised with the PostRectifiedSmoothing change flag.
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.PostRectifiedSmoothing, 0);
		}
	}
}
