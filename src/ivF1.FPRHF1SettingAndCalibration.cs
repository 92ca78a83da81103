/*
 * Programs FPRHF1 module settings and keeps the acquisition channels in step with them.
 * ProgramSettingFPRHF1Gate first blocks frame writes on the AT and FW reconstructer managers. It
 * then clamps one gate and programs it into the RX setting, copying it to a separate TX setting
 * when there is one. Next it turns the gate's sample positions into sound-path units for the AT
 * hardware gate and mirrors that gate onto the FW channel, releasing the frame writes last.
 * CreateFPRHF1Setting builds or reuses the setting for one channel-table row in RX and/or TX mode.
 * It registers that setting with the FSC and time slot, creates or reuses FW, AT and RAW channels
 * in their metachannels, and binds them all to the physical channel's active focal law. The
 * Calibration property exposes the array calibration when a calibration control is present.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using mutKernel;
using ivKernel;
using WivF1;
using ivF1;
using mutGUIKernel;
using ivGUIKernel;
using mutApplication;
using ivF1.LogicalSignals.Interfaces;
using System.Drawing.Drawing2D;
using static ivF1.ivUTFrame;
using NationalInstruments.UI;

namespace ivF1
{
	public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
	{
		/// <summary>
		/// Returns at once for non-FPRHF1 modules. ProjectAT is dereferenced directly, so the focal
		/// law must have an AT project, while ProjectFW may be null.
		/// </summary>
		public void ProgramSettingFPRHF1Gate(ivF1PhysicalChannel channel, ivF1Gate gate, int gate_index)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
				return;

			ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
			ivSettingFPRHF1 setting = (ivSettingFPRHF1)channel.SettingRX;

			// Writes on both reconstructer managers stay blocked while gates change. They are
			// released at the end in reverse order (FW, then AT), whether or not programming
			// succeeds.
			BlockWriteFrames(focal_law.ProjectAT.ReconstructerManager);
			BlockWriteFrames(focal_law.ProjectFW?.ReconstructerManager);

			// Clamps the gate: echoes to 1..8, start to 0..32766, end to 1..32767, threshold to
			// 1..100 and MSE to 2..64. The clamped values are written back into the caller's gate
			// object.
			if (gate.NumberOfEchoes > 8)
				gate.NumberOfEchoes = 8;
			if (gate.NumberOfEchoes < 1)
				gate.NumberOfEchoes = 1;
			if (gate.Start < 0)
				gate.Start = 0;
			if (gate.Start > 32766)
				gate.Start = 32766;
			if (gate.End < 1)
				gate.End = 1;
			if (gate.End > 32767)
				gate.End = 32767;
			// An inverted window is not swapped. For example, Start 500 and End 400 keep both
			// values but disable the gate.
			if (gate.Start > gate.End)
				gate.Enable = false;
			if (gate.Threshold <= 0)
				gate.Threshold = 1;
			if (gate.Threshold > 100)
				gate.Threshold = 100;

			if (gate.MSE < 2)
				gate.MSE = 2;
			if (gate.MSE > 64)
				gate.MSE = 64;

			// CalibrationEnable follows Enable, so in calibration mode CreateFPRHF1Setting
			// re-enables exactly the gates that were enabled here.
			gate.CalibrationEnable = gate.Enable;

			// The TX copy, the software gates and the change notification happen only when the RX
			// setting accepts the gate. Time-slot adjustment and the release of frame writes
			// happen either way.
			if (setting.Program(gate))
			{
				// When RX and TX use separate setting objects, the TX setting's gate at the same
				// index gets the same parameters and is programmed too. The result of that Program
				// call is not checked.
				if (channel.SettingRX != channel.SettingTX)
				{
					ivSettingFPRHF1 fprhf1_tx = (ivSettingFPRHF1)channel.SettingTX;
					ivF1Gate tx_gate = fprhf1_tx.Gates[gate_index] as ivF1Gate;
					tx_gate.Enable = gate.Enable;
					tx_gate.MSE = gate.MSE;
					tx_gate.Start = gate.Start;
					tx_gate.End = gate.End;
					tx_gate.NumberOfEchoes = gate.NumberOfEchoes;
					tx_gate.Polarity = gate.Polarity;
					tx_gate.TOFMode = gate.TOFMode;
					tx_gate.Threshold = gate.Threshold;
					fprhf1_tx.Program(tx_gate);
				}

				mutGate gate_at = focal_law.ChannelAT.GatesHW(gate_index);
				// The post-trigger shift (none with the interface gate on) is added back.
				double post_trigger_shift = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger * (focal_law.ChannelAT.DigitalizationFrequency / 2000);
				double gate_start = focal_law.ChannelAT.SampleToSoundPath(gate.Start + post_trigger_shift);
				double gate_end = focal_law.ChannelAT.SampleToSoundPath(gate.End + post_trigger_shift);

				gate_at.EnableHW = gate.Enable;
				// The software echo count is one above the hardware count, so after clamping it
				// ranges from 2 to 9.
				gate_at.EchoesNumber = gate.NumberOfEchoes + 1;
				gate_at.Start = gate_start;
				gate_at.End = gate_end;

				// Polarity decides which thresholds apply. With threshold 40, BOTH gives +40/−40,
				// NEGATIVE gives 0/−40 and POSITIVE gives +40/0. Any other value leaves the
				// previous thresholds and polarity in place.
				switch (gate.Polarity)
				{
					case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
						gate_at.UpperThreshold = gate.Threshold;
						gate_at.LowerThreshold = -gate.Threshold;
						gate_at.Polarity = mutGate.PolarityType.BOTH;
						break;
					case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
						gate_at.UpperThreshold = 0.0;
						gate_at.LowerThreshold = -gate.Threshold;
						gate_at.Polarity = mutGate.PolarityType.NEGATIVE;
						break;
					case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
						gate_at.UpperThreshold = gate.Threshold;
						gate_at.LowerThreshold = 0.0;
						gate_at.Polarity = mutGate.PolarityType.POSITIVE;
						break;
				}

				// The FW gate copies the AT gate field by field, including EnableSW, which this
				// method does not set itself.
				if (focal_law.ChannelFW != null)
				{
					mutGate gate_fw = focal_law.ChannelFW.GatesHW(gate_index);
					gate_fw.EnableHW = gate_at.EnableHW;
					gate_fw.EnableSW = gate_at.EnableSW;
					gate_fw.EchoesNumber = gate_at.EchoesNumber;
					gate_fw.Start = gate_at.Start;
					gate_fw.End = gate_at.End;
					gate_fw.UpperThreshold = gate_at.UpperThreshold;
					gate_fw.LowerThreshold = gate_at.LowerThreshold;
					gate_fw.Polarity = gate_at.Polarity;
				}

				focal_law.ChannelAT.UpdateGatesField(true);

				// Meta channels are reassigned to the reconstructer managers while their writes
				// are still blocked.
				focal_law.ProjectAT.ReconstructerManager.SetMetaChannel(focal_law.ProjectAT.MetaChannel);
				focal_law.ProjectFW?.ReconstructerManager.SetMetaChannel(focal_law.ProjectFW.MetaChannel);

				OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.ATGATES, 0);
			}

			// Time-slot durations are readjusted even when Program failed, before the frame writes
			// are released.
			AutoAdjustTimeSlotsDuration(true);

			ReleaseWriteFrames(focal_law.ProjectFW?.ReconstructerManager);
			ReleaseWriteFrames(focal_law.ProjectAT.ReconstructerManager);
		}

		/// <summary>
		/// The mode argument is a flag set: RX, TX or both. The returned setting is assigned to the
		/// physical channel's SettingRX and/or SettingTX to match.
		/// </summary>
		private ivSetting CreateFPRHF1Setting(ivF1ChannelTable channel,
												ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source,
												ivTimeSlotF1 time_slot,
												ivF1PhysicalChannel physical_channel,
												ivFSC fsc,
												ivF1MetaChannel metachannel_rf,
												ivF1MetaChannel metachannel_at,
												ivF1MetaChannel metachannel_raw,
												ivF1Configuration cfg,
												CreateSettingMode mode)
		{
			ivSettingFPRHF1 setting = null;
			// A row that already has a channel reuses that channel's RX setting (whenever the RX
			// bit is set) or its TX setting. If that setting is not an FPRHF1 one, the cast yields
			// null and a new setting is created.
			if (channel.Channel != null)
			{
				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
					setting = channel.Channel.SettingRX as ivSettingFPRHF1;
				else
					setting = channel.Channel.SettingTX as ivSettingFPRHF1;
			}

			bool new_setting = false;
			if (setting == null)
			{
				// Only new settings are added to the FSC. The new_setting flag later decides the
				// raw window defaults and whether the iterative-filter repetitions are checked.
				setting = new ivSettingFPRHF1(m_driver);
				fsc.AddSetting(setting);
				new_setting = true;
			}

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				setting.ACQEnable = channel.ACQAscan;
				setting.ATEnable = channel.AT;
				setting.RAWEnable = channel.RawAscan;
				setting.MonitorEnable = channel.Monitor;
			}
			else
			{
				// In TX-only use the setting acquires nothing: A-scan, AT, raw and monitor are all
				// off.
				setting.ACQEnable = false;
				setting.ATEnable = false;
				setting.RAWEnable = false;
				setting.MonitorEnable = false;
			}

			// The setting is added to the time slot on every call, whether it is reused or new.
			time_slot.AddSetting(setting);
			setting.TimeSlot = time_slot;

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// The module comes from the RX board in RX mode and from the TX board otherwise.
				// The RX and TX channel numbers below are taken from m_rx_tx in both modes.
				setting.F1Module = m_rx_tx[(int)channel.RX].Board;
				setting.ModuleId = m_rx_tx[(int)channel.RX].Board.Id;
			}
			else
			{
				setting.F1Module = m_rx_tx[(int)channel.TX].Board;
				setting.ModuleId = m_rx_tx[(int)channel.TX].Board.Id;
			}

			physical_channel.Name = channel.Label;

			setting.RX = (uint)m_rx_tx[(int)channel.RX].Channel;
			setting.TX = (uint)m_rx_tx[(int)channel.TX].Channel;

			// Maps the row's FPR8 signal mode to the FPRHF1 one. Any unlisted value falls back to
			// RF.
			switch (channel.SignalMode)
			{
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
					setting.SignalMode = WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
					setting.SignalMode = WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
					setting.SignalMode = WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
					setting.SignalMode = WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE;
					break;
				default:
					setting.SignalMode = WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF;
					break;
			}

			setting.Gain = channel.Gain;

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// The A-scan is also acquired for monitoring and in calibration mode, and the raw
				// scan is also acquired in calibration mode.
				setting.AcqASCAN.Enable = channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode;
				setting.RawSCAN.Enable = channel.RawAscan || m_acquisition_manager.CalibrationMode;
			}
			else
			{
				setting.AcqASCAN.Enable = false;
				setting.RawSCAN.Enable = false;
			}

			// The frequency is clamped into 125..2000 and written back into the row. The prescaler
			// is floor(2000 / f): 2000 gives 1, 300 gives 6 and 125 gives 16.
			if (channel.Frequency > 2000.0)
				channel.Frequency = 2000.0;
			else if (channel.Frequency < 125.0)
				channel.Frequency = 125.0;

			setting.FrequencyPreescaler = (uint)Math.Floor(2000.0 / channel.Frequency);

			if (setting.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF ||
				setting.SignalMode == WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE)
				physical_channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
			else
				physical_channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];

			// In calibration mode only a freshly created setting gets its raw window from RawStart
			// and RawEnd, each scaled by 16. A reused setting keeps its window.
			if (m_acquisition_manager.CalibrationMode)
			{
				//Raw
				if (new_setting)
				{
					setting.RawSCAN.Start = RawStart * 16;
					setting.RawSCAN.End = RawEnd * 16;

					// The compressed length is the inclusive span, capped at 2048. RawStart 0 and
					// RawEnd 999 give 1000, while RawEnd 4000 gives 2048.
					if (RawEnd - RawStart < 2048)
						setting.RawSCAN.LengthAfterCompression = RawEnd - RawStart + 1;
					else
						setting.RawSCAN.LengthAfterCompression = 2048;
				}
			}

			bool enable_any_gate = false;
			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// In RX mode, with no AT and outside calibration, every gate is disabled. In
				// calibration, gates with CalibrationEnable set are enabled and the rest are left
				// as they were.
				for (int i = 0; i < setting.Gates.Count; i++)
				{
					if (!channel.AT && !m_acquisition_manager.CalibrationMode)
					{
						if (setting.Gates[i].Enable)
							setting.Gates[i].Enable = false;
					}
					else if (m_acquisition_manager.CalibrationMode)
					{
						if (setting.Gates[i].CalibrationEnable)
							setting.Gates[i].Enable = true;
					}

					// Gate polarity is forced by signal mode: RF uses BOTH, and every rectified
					// mode, including negative rectification, uses POSITIVE.
					switch (setting.SignalMode)
					{
						case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RF:
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
							break;
						case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_POSITIVE:
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_NEGATIVE:
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPRHF1_SIGNAL_MODE.WF1_FPRHF1_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						default:
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
					}

					if (setting.Gates[i].Enable)
						enable_any_gate = true;
				}
			}

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// The UT frame runs when the A-scan is acquired or at least one gate is enabled.
				setting.UTFrame.EnableUT = setting.AcqASCAN.Enable ? true : enable_any_gate;
				setting.UTFrame.EnableRAW = setting.RawSCAN.Enable;
			}
			else
			{
				enable_any_gate = false;
				setting.UTFrame.EnableUT = false;
				setting.UTFrame.EnableRAW = false;
			}

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// The A-scan trigger is chosen in priority order. Calibration uses trigger_source,
				// monitoring uses PRF2, and otherwise trigger_source applies only when the A-scan
				// is enabled, else 0.
				if (m_acquisition_manager.CalibrationMode)
				{
					setting.UTFrame.AcqAscanTriggerFlags = trigger_source;
				}
				else if (channel.Monitor)
				{
					setting.UTFrame.AcqAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
				}
				else
				{
					if (setting.AcqASCAN.Enable)
						setting.UTFrame.AcqAscanTriggerFlags = trigger_source;
					else
						setting.UTFrame.AcqAscanTriggerFlags = 0;
				}
			}

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				if (m_acquisition_manager.CalibrationMode)
				{
					// AT triggers come from trigger_source in calibration or when a gate is
					// enabled. Outside calibration the raw trigger is always PRF2, even with the
					// raw scan off.
					setting.UTFrame.ATTriggerFlags = trigger_source;
				}
				else if (enable_any_gate)
				{
					setting.UTFrame.ATTriggerFlags = trigger_source;
				}
				else
				{
					setting.UTFrame.ATTriggerFlags = 0;
				}

				if (m_acquisition_manager.CalibrationMode)
				{
					setting.UTFrame.RawAscanTriggerFlags = trigger_source;
				}
				else
				{
					setting.UTFrame.RawAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
				}
			}

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// Ajustar repeticiones en el time slot para el filtrado iterativo. Evitamos tiempos muertos.
				if (!new_setting && setting.IterativeFilter.Enable)
				{
					// Repetitions are raised to the filter order minus one but never lowered. For
					// example, order 4 ensures at least 3 repetitions. This applies only to reused
					// settings.
					int iterativefilter_repetitions = (int)setting.IterativeFilter.Order - 1;
					if (time_slot.Repetitions < iterativefilter_repetitions)
						time_slot.Repetitions = iterativefilter_repetitions;
				}
			}

			// TXOn is cleared first, so a setting used in RX-only mode ends with TXOn false.
			setting.TXOn = false;

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				physical_channel.SettingRX = setting;

			if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
			{
				setting.TXOn = true;
				physical_channel.SettingTX = setting;
			}

			// Every digital input on the setting's FPRHF1 module is switched on.
			ivFPRHF1 module = (ivFPRHF1)setting.F1Module;
			foreach (ivF1DigitalInput digi_input in module.DigitalInputs)
				if (!digi_input.Enable)
					digi_input.Enable = true;

			ivF1Channel channel_fw = null;
			ivF1Channel channel_at = null;
			ivF1Channel channel_raw = null;

			bool new_F1Channel = true;
			bool new_ATChannel = true;
			bool new_RAWChannel = true;

			//Channel
			ivF1FocalLaw tmp_focal_law = null;
			
			// A row that already has a channel reuses its active focal law's FW, AT and RAW
			// channels, so none of them counts as new.
			if (channel.Channel != null)
			{
				tmp_focal_law = channel.Channel.ActiveFocalLaw;

				channel_fw = tmp_focal_law.ChannelFW;
				channel_at = tmp_focal_law.ChannelAT;
				channel_raw = tmp_focal_law.ChannelRAW;

				new_F1Channel = false;
				new_ATChannel = false;
				new_RAWChannel = false;
			}

			// The FW channel is needed for A-scan, monitoring or calibration. In RX mode a missing
			// channel is registered in the RF metachannel and an existing one is re-added. Its ID
			// is its index in that metachannel's list.
			if (channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode)
			{
				setting.MetachannelFW = metachannel_rf;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					if (channel_fw == null)
					{
						channel_fw = (ivF1Channel)RegisterChannel(setting.MetachannelFW, physical_channel.Name);
						channel_fw.Technique = TechniqueType.FW;
						new_F1Channel = true;
					}
					else
					{
						setting.MetachannelFW.ChannelsAdd(channel_fw);
						new_F1Channel = false;
					}

					channel_fw.ID = (uint)setting.MetachannelFW.ChannelsList().IndexOf(channel_fw);
					channel_fw.SettingRX = setting;
				}

				setting.ChannelRF = channel_fw;

				if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX && channel_fw != null)
					channel_fw.SettingTX = setting;

				// Encoders and digital inputs are rebuilt from the system lists. All 6 virtual
				// encoders are kept when m_wpc_provider is set. This happens before
				// UpatePropertiesFromSettings, which is told whether the channel is new.
				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					//Encoders
					channel_fw.ClearEncoders();
					foreach (ivF1EncoderInBoard encoder in m_encoders)
						channel_fw.AddEncoder(encoder);

					channel_fw.ClearVirtualEncoders();
					if (m_wpc_provider != null)
					{
						channel_fw.VirtualEncoders = 6;
					}

					//Entradas digitales
					channel_fw.ClearDigitalInputs();
					foreach (ivF1DigitalInputInBoard input in m_digital_inputs)
						channel_fw.AddDigitalInput(input);

					channel_fw.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_F1Channel);
					channel_fw.Enable = true;

					channel_fw.Monitor = channel.Monitor;

				}
			}
			else if (channel_fw != null)
			{
				// An FW channel that is no longer needed stays linked to the setting but is
				// disabled. The local reference is cleared so the focal law gets no FW channel.
				setting.ChannelRF = channel_fw;
				channel_fw.Enable = false;
				channel_fw.Monitor = channel.Monitor;
				channel_fw = null;
			}

			// The AT channel follows the same pattern as FW, keyed on the AT flag or calibration
			// mode.
			if (channel.AT || m_acquisition_manager.CalibrationMode)
			{
				setting.MetachannelAT = metachannel_at;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					if (channel_at == null)
					{
						channel_at = (ivF1Channel)RegisterChannel(setting.MetachannelAT, physical_channel.Name);
						channel_at.Technique = TechniqueType.AT;
						new_ATChannel = true;
					}
					else
					{
						setting.MetachannelAT.ChannelsAdd(channel_at);
						new_ATChannel = false;
					}

					channel_at.ID = (uint)setting.MetachannelAT.ChannelsList().IndexOf(channel_at);
				}

				setting.ChannelAT = channel_at;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
					channel_at.SettingRX = setting;

				if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
					channel_at.SettingTX = setting;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					//Encoders
					channel_at.ClearEncoders();
					foreach (ivF1EncoderInBoard encoder in m_encoders)
						channel_at.AddEncoder(encoder);

					channel_at.ClearVirtualEncoders();
					if (m_wpc_provider != null)
					{
						//Dejamos todos los encoders virtuales
						channel_at.VirtualEncoders = 6;
					}

					//Entradas digitales
					channel_at.ClearDigitalInputs();
					foreach (ivF1DigitalInputInBoard input in m_digital_inputs)
						channel_at.AddDigitalInput(input);

					channel_at.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_ATChannel);
					channel_at.Enable = true;
				}
			}
			else if (channel_at != null)
			{
				channel_at.Enable = false;
				setting.ChannelAT = channel_at;
				channel_at = null;
			}

			// The RAW channel follows the same pattern, keyed on the raw A-scan flag or
			// calibration mode.
			if (channel.RawAscan || m_acquisition_manager.CalibrationMode)
			{
				setting.MetachannelRAW = metachannel_raw;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					if (channel_raw == null)
					{
						channel_raw = (ivF1Channel)RegisterChannel(setting.MetachannelRAW, physical_channel.Name);
						channel_raw.Technique = TechniqueType.RAW;
						new_RAWChannel = true;
					}
					else
					{
						setting.MetachannelRAW.ChannelsAdd(channel_raw);
						new_RAWChannel = false;
					}

					channel_raw.ID = (uint)setting.MetachannelRAW.ChannelsList().IndexOf(channel_raw);
				}

				setting.ChannelRAW = channel_raw;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
					channel_raw.SettingRX = setting;

				if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
					channel_raw.SettingTX = setting;

				if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					//Encoders
					channel_raw.ClearEncoders();
					foreach (ivF1EncoderInBoard encoder in m_encoders)
						channel_raw.AddEncoder(encoder);

					channel_raw.ClearVirtualEncoders();
					if (m_wpc_provider != null)
					{
						channel_raw.VirtualEncoders = 6;
					}

					//Entradas digitales
					channel_raw.ClearDigitalInputs();
					foreach (ivF1DigitalInputInBoard input in m_digital_inputs)
						channel_raw.AddDigitalInput(input);

					channel_raw.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, new_RAWChannel);
					channel_raw.Enable = true;
				}
			}
			else if (channel_raw != null)
			{
				setting.ChannelRAW = channel_raw;
				channel_raw.Enable = false;
				channel_raw = null;
			}

			//Shot
			if (physical_channel.Scan.Shots.Count == 0)
			{
				mutShot shot = new mutShot();
				shot.FocalLawRX = new ivF1FocalLaw();
				shot.FocalLawTX = null;
				
				physical_channel.Scan.Shots.Add(shot);
			}

			//Focal law.
			tmp_focal_law = physical_channel.ActiveFocalLaw;

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// A project is null when its metachannel is missing or its Project is not a
				// mutAppProject. The focal law's channels are replaced by the ones resolved above,
				// including nulls.
				if (metachannel_rf != null)
					tmp_focal_law.ProjectFW = metachannel_rf.Project as mutAppProject;
				else
					tmp_focal_law.ProjectFW = null;

				if (metachannel_at != null)
					tmp_focal_law.ProjectAT = metachannel_at.Project as mutAppProject;
				else
					tmp_focal_law.ProjectAT = null;

				if (metachannel_raw != null)
					tmp_focal_law.ProjectRAW = metachannel_raw.Project as mutAppProject;
				else
					tmp_focal_law.ProjectRAW = null;

				tmp_focal_law.ChannelFW = channel_fw;
				tmp_focal_law.ChannelAT = channel_at;
				tmp_focal_law.ChannelRAW = channel_raw;

				if (channel_fw != null)
					channel_fw.Shot = physical_channel.Scan.Shots[0];

				if (channel_at != null)
					channel_at.Shot = physical_channel.Scan.Shots[0];

				if (channel_raw != null)
					channel_raw.Shot = physical_channel.Scan.Shots[0];

				tmp_focal_law.SettingRX = physical_channel.SettingRX;
			}

			if ((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
				tmp_focal_law.SettingTX = physical_channel.SettingTX;

			// Channel projects and properties are refreshed in every mode, after the RX and TX
			// settings are assigned.
			tmp_focal_law.UpdateChannelsProjects();
			tmp_focal_law.UpdateProperties();

			if ((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				// The physical channel joins m_physical_channels only on the first build of a row
				// and only if it has at least one channel. Its ID is the prior count, so three
				// existing channels give ID 3.
				if (channel_fw != null || channel_at != null || channel_raw != null)
				{
					if (channel.Channel == null)
					{
						physical_channel.Name = channel.Label;
						physical_channel.ID = (uint)m_physical_channels.Count;
						m_physical_channels.Add(physical_channel);
					}
				}
			}

			return setting;
		}

		#region Iv2 Members

		/// <summary>
		/// Acceso rápido a las calibraciones FPA
		/// </summary>
		public FPA128M.ivF1ScanCalibration Calibration
		{
			get
			{
				// Returns null when there is no calibration control or it has no array
				// calibration.
				if (m_calibration_control != null &&
					m_calibration_control.ArrayCalibration != null)
					return m_calibration_control.ArrayCalibration.Calibration;

				return null;
			}
		}

		#endregion
	}
}
