using System;
using System.Linq;

using mutApplication;

using mutKernel;

using ivKernel;
using static ivF1.ivUTFrame;
using WivF1;

using System.Windows.Forms;


#if !CALFUS
using ivGUIKernel;
using mutGUIKernel;
#else
#endif

using System.Threading;


namespace ivF1
{
	public partial class ivF1 : ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
	{
		private ivSetting CreateFPA128MSetting(ivF1ChannelTable channel, ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source, ivTimeSlotF1 time_slot, ivF1PhysicalChannel physical_channel,
												ivFSC fsc, ivF1MetaChannel metachannel_rf, ivF1MetaChannel metachannel_at, ivF1MetaChannel metachannel_raw, ivF1Configuration cfg,
												CreateSettingMode mode)
		{
			
			ivSettingFPA128M setting = null;
			
			if(channel.Channel != null)
			{
				//Trying to load the setting object of the psysichal channel
				if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
				{
					setting = channel.Channel.SettingRX as ivSettingFPA128M;
				}
				else
				{
					setting = channel.Channel.SettingTX as ivSettingFPA128M;
				}
			}
			
			bool new_sent=false;
			if(setting == null)
			{
				//It will be created a new setting object since the channel does not exits or does not have a setting object
				setting = new ivSettingFPA128M(m_driver);
				fsc.AddSetting(setting);
				new_sent=true;
			}
			
			//Adding the setting object to the timeslot
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				setting.ACQEnable = channel.ACQAscan;
				setting.ATEnable = channel.AT;
				setting.RAWEnable = channel.RawAscan;
				setting.MonitorEnable = channel.Monitor;
			}
			else
			{
				setting.ACQEnable = false;
				setting.ATEnable = false;
				setting.RAWEnable = false;
				setting.MonitorEnable = false;
			}
			time_slot.AddSetting(setting);
			setting.TimeSlot = time_slot;
			
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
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
			
			switch(channel.SignalMode)
			{
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE;
					break;
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE;
					break;
				default:
					setting.SignalMode = WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE;
					break;
			}
			
			setting.Gain = channel.Gain;
			setting.PulseWidth = channel.PulseWidth;
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				setting.RawSCAN.Enable = channel.RawAscan || (m_acquisition_manager.CalibrationMode);
			}
			else
			{
				setting.RawSCAN.Enable = false;
			}
			

			if(channel.Frequency > 125.0)
			{
				channel.Frequency = 125.0;
			}
			else if(channel.Frequency < 7.8125)
			{
				channel.Frequency = 7.8125;
			}
			setting.FrequencyPreescaler = (uint)Math.Floor(125.0 / channel.Frequency);
			
			switch(channel.SignalMode)
			{
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
					physical_channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[1];
					break;
				default:
					physical_channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[2];
					break;
			}
			
			// --- Calibration Scan ---
			if (m_acquisition_manager.CalibrationMode) 
			{
				if(new_sent)
				{
					setting.RawSCAN.Start = 0;
					setting.RawSCAN.End = 4096;
					if((RawEnd - RawStart) < 2048)
					{
						setting.RawSCAN.LengthAfterCompression=(RawEnd - RawStart);
					}
					else
					{
						setting.RawSCAN.LengthAfterCompression=2048;
					}
				}
			}
			
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				if(!new_sent && setting.IterativeFilter.Enable)
				{
					int the_repetitions = ((int)setting.IterativeFilter.Order)-1;
					if(time_slot.Repetitions < the_repetitions)
					{
						time_slot.Repetitions = the_repetitions;
					}
				}
			
				if(new_sent)
				{
					setting.IIRFilter.Narrow = false;
					setting.IIRFilter.CentralFrequency = (int)(1000.0 / (2.0 * channel.PulseWidth));
				}
			}
			
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				physical_channel.SettingRX = setting;
			}
			if((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
			{
				physical_channel.SettingTX = setting;
			}
			
			if((mode & CreateSettingMode.TX) == CreateSettingMode.TX)
			{
				setting.Scan.EnableTX=true;
			}
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				setting.Scan.EnableRX=true;
			}
			
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				setting.UTFrame.EnableUT = channel.ACQAscan || channel.Monitor || channel.AT || m_acquisition_manager.CalibrationMode;
				setting.UTFrame.EnableRAW = channel.RawAscan || m_acquisition_manager.CalibrationMode;
				setting.RAWEnable = channel.RawAscan;
			}
			else
			{
				setting.UTFrame.EnableUT = false;
				setting.UTFrame.EnableRAW = false;
				setting.RAWEnable = false;
			}
			
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				if (m_acquisition_manager.CalibrationMode)
				{
					setting.UTFrame.AcqAscanTriggerFlags = trigger_source;
				}
				else if (channel.Monitor)
				{
					setting.UTFrame.AcqAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
				}
				else if (setting.ACQEnable)
				{
					setting.UTFrame.AcqAscanTriggerFlags = trigger_source | ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
				}
				else
				{
					setting.UTFrame.AcqAscanTriggerFlags = 0;
				}
			}
			else
			{
				setting.UTFrame.AcqAscanTriggerFlags = 0;
			}
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				setting.UTFrame.ATTriggerFlags = trigger_source;
			}
			else
			{
				setting.UTFrame.ATTriggerFlags = 0;
			}
			if((mode & CreateSettingMode.RX) == CreateSettingMode.RX)
			{
				if (m_acquisition_manager.CalibrationMode)
				{
					setting.UTFrame.RawAscanTriggerFlags = trigger_source;
				}
				else
				{
					setting.UTFrame.RawAscanTriggerFlags = ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
				}
			}
			else
			{
				setting.UTFrame.RawAscanTriggerFlags = 0;
			}
			
			//Enabling digital inputs
			foreach (ivF1DigitalInput digital_input in ((ivFPA128M)setting.F1Module).DigitalInputs)
			{
				if (!digital_input.Enable) digital_input.Enable = true;
			}
			
			return setting;
		}

		private void ProgramScan(ivF1PhysicalChannel physical_channel, ivF1ChannelTable channel, ivF1MetaChannel metachannel_rf, ivF1MetaChannel metachannel_at,
			ivF1MetaChannel metachannel_raw)
		{
			ivSettingFPA128M setting_rx = physical_channel.SettingRX as ivSettingFPA128M;
			ivSettingFPA128M setting_tx = physical_channel.SettingTX as ivSettingFPA128M;

			if ((setting_rx == null) || (setting_tx == null)) return;
			
			ivDataScan data_scan_copy=physical_channel.DataScan;
			
			//Uploading the scan to the scan manager and updating the shots
			(m_scan_manager as ivF1ScanManager).ProgrammScan(physical_channel, new Guid(channel.ScanId));
			
			//Checking if the scan is new
			bool is_new=(!ReferenceEquals(data_scan_copy, physical_channel.DataScan));

			//The probes of the module whose pins cover the scan's elements; without a scan or a probe over it, the probes given stay
			ivFPA128M fpa = (ivFPA128M)setting_rx.F1Module;
			if (physical_channel.DataScan != null)
			{
				channel.RxProbe = fpa.FindProbeInRange(physical_channel.DataScan.GetRxChannelRange(fpa.ApertureSize, true)).FirstOrDefault() ?? channel.RxProbe;
				channel.TxProbe = fpa.FindProbeInRange(physical_channel.DataScan.GetTxChannelRange(fpa.ApertureSize, true)).FirstOrDefault() ?? channel.TxProbe;
			}

			//Adding the scan to the meta channel
			if (metachannel_rf != null) metachannel_rf.ScansAdd(physical_channel.Scan);
			if (metachannel_at != null) metachannel_at.ScansAdd(physical_channel.Scan);
			if (metachannel_raw != null) metachannel_raw.ScansAdd(physical_channel.Scan);

			ivDataScan setting = physical_channel.DataScan;

			bool acq_fw_gates_detected = false;
			bool acq_at_gates_detected = false;

			for (int focal_law_shot_id = 0; focal_law_shot_id < setting_rx.FocalLawsRX.Count; focal_law_shot_id++)
			{
				//Firmware
				setting_rx.FocalLawsRX[focal_law_shot_id].AcqASCAN.Enable = channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode;
				
				//Gates
				for (int gate_id = 0; gate_id < setting_rx.FocalLawsRX[focal_law_shot_id].Gates.Count; gate_id++)
				{
					//Firmware and Monitor
					if (setting_rx.FocalLawsRX[focal_law_shot_id].AcqASCAN.Enable) acq_fw_gates_detected = true;

					//A-Transferido
					if (!channel.AT && !m_acquisition_manager.CalibrationMode)
					{
						if (setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Enable)
						{
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Enable = false;
						}
					}
					else if (m_acquisition_manager.CalibrationMode && setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].CalibrationEnable)
					{
						setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Enable = true;
					}

					switch (setting_rx.SignalMode)
					{
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
							break;
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
						default:
							setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
							break;
					}
					//A-Transferido
					if (setting_rx.FocalLawsRX[focal_law_shot_id].Gates[gate_id].Enable) acq_at_gates_detected = true;	
				}
			
			}
			
			setting_rx.CheckInterfacePolarityAccordingSignalMode();
			
			if (!m_acquisition_manager.CalibrationMode)
			{
				if (!acq_fw_gates_detected)
				{
					setting_rx.UTFrame.AcqAscanTriggerFlags = 0;
					if (!acq_at_gates_detected)
					{
						setting_rx.UTFrame.EnableUT = false;
					}
				}
				if (!acq_at_gates_detected) setting_rx.UTFrame.ATTriggerFlags = 0;
			}
			
			bool is_av_channel = false;

			for (int shot_id = 0; shot_id < setting_rx.Scan.Shots; shot_id++)
			{
				mutShot shot = physical_channel.Scan.Shots[shot_id];
				ivF1FocalLaw focal_law_rx = shot.FocalLawRX as ivF1FocalLaw;
				ivF1FocalLaw focal_law_tx = shot.FocalLawTX as ivF1FocalLaw;
				ivF1Channel channel_fw = null;
				ivF1Channel channel_at = null;
				ivF1Channel channel_raw = null;
				bool new_metachannel_rf = true;
				bool new_metachannel_at = true;
				bool new_metachannel_raw = true;
				
				if (focal_law_rx.ChannelFW != null)
				{
					channel_fw = focal_law_rx.ChannelFW;
					new_metachannel_rf = false;
				}
				if (focal_law_rx.ChannelAT != null)
				{
					channel_at = focal_law_rx.ChannelAT;
					new_metachannel_at = false;
				}
				if (focal_law_rx.ChannelRAW != null)
				{
					channel_raw = focal_law_rx.ChannelRAW;
					new_metachannel_raw = false;
				}
				
				//Channel FW
				if (channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode)
				{
					setting_rx.MetachannelFW = metachannel_rf;
					if(!ReferenceEquals(setting_rx, setting_tx))
					{
						setting_tx.MetachannelFW = setting_rx.MetachannelFW;
					}
					if (channel_fw == null)
					{
						channel_fw = RegisterChannel(setting_rx.MetachannelFW, physical_channel.Name) as ivF1Channel;
						channel_fw.Technique = TechniqueType.FW;
						new_metachannel_rf = true;
					}
					else
					{
						setting_rx.MetachannelFW.ChannelsAdd(channel_fw);
						new_metachannel_rf = false;
					}
					//Fixing the channel id
					channel_fw.ID = (uint)setting_rx.MetachannelFW.ChannelsList().IndexOf(channel_fw);
					//Others
					focal_law_rx.ChannelFW = channel_fw;
					focal_law_tx.ChannelFW = channel_fw;
					channel_fw.SettingRX = setting_rx;
					channel_fw.SettingTX = setting_tx;
					channel_fw.Shot = shot;
					//Encoders
					channel_fw.ClearEncoders();
					foreach (ivF1EncoderInBoard encoder in m_encoders)
					{
						channel_fw.AddEncoder(encoder);
					}
					//Virtual encoders
					channel_fw.ClearVirtualEncoders();
					if (m_wpc_provider != null) channel_fw.VirtualEncoders = 6;
					//Digital inputs
					channel_fw.ClearDigitalInputs();
					foreach (ivF1DigitalInputInBoard digital_input in m_digital_inputs)
					{
						channel_fw.AddDigitalInput(digital_input);
					}
					//Update properties
					channel_fw.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, (is_new ? true : new_metachannel_rf));
					channel_fw.Enable = true;
					//Monitor mode
					channel_fw.Monitor = channel.Monitor;
				}
				else
				{
					if (channel_fw != null)
					{
						focal_law_rx.ChannelFW = channel_fw;
						channel_fw.Enable = false;
						channel_fw.Monitor = channel.Monitor;
						channel_fw = null;
					}
				}

				//Channel AT
				if (channel.AT || m_acquisition_manager.CalibrationMode)
				{
					setting_rx.MetachannelAT = metachannel_at;
					if(!ReferenceEquals(setting_rx, setting_tx))
					{
						setting_tx.MetachannelAT = setting_rx.MetachannelAT;
					}
					if (channel_at == null)
					{
						channel_at = RegisterChannel(setting_rx.MetachannelAT, physical_channel.Name) as ivF1Channel;
						channel_at.Technique = TechniqueType.AT;
						new_metachannel_at = true;
					}
					else
					{
						setting_rx.MetachannelAT.ChannelsAdd(channel_at);
						new_metachannel_at = false;
					}
					//Fixing channel id
					channel_at.ID=(uint)setting_rx.MetachannelAT.ChannelsList().IndexOf(channel_at);
					//Others
					focal_law_rx.ChannelAT = channel_at;
					focal_law_tx.ChannelAT = channel_at;
					channel_at.SettingRX = setting_rx;
					channel_at.SettingTX = setting_tx;
					channel_at.Shot = shot;
					//Encoders
					channel_at.ClearEncoders();
					foreach (ivF1EncoderInBoard encoder in m_encoders)
					{
						channel_at.AddEncoder(encoder);
					}
					//Virtual encoders
					channel_at.ClearVirtualEncoders();
					if (m_wpc_provider != null) channel_at.VirtualEncoders = 6;
					//Digital inputs
					channel_at.ClearDigitalInputs();
					foreach (ivF1DigitalInputInBoard digital_input in m_digital_inputs)
					{
						channel_at.AddDigitalInput(digital_input);
					}
					//Update properties
					channel_at.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, (is_new ? true : new_metachannel_at));
					channel_at.Enable = true;
				}
				else
				{
					if (channel_at != null)
					{
						channel_at.Enable = false;
						focal_law_rx.ChannelAT = channel_at;
						channel_at = null;
					}
				}

				//Channel RAW
				if (channel.RawAscan || m_acquisition_manager.CalibrationMode)
				{
					setting_rx.MetachannelRAW = metachannel_raw;
					if(!ReferenceEquals(setting_rx, setting_tx))
					{
						setting_tx.MetachannelRAW = metachannel_raw;
					}
					if (channel_raw == null)
					{
						channel_raw = RegisterChannel(setting_rx.MetachannelRAW, physical_channel.Name) as ivF1Channel;
						channel_raw.Technique = TechniqueType.RAW;
						new_metachannel_raw = true;
					}
					else
					{
						setting_rx.MetachannelRAW.ChannelsAdd(channel_raw);
						new_metachannel_raw = false;
					}
					//Fixing channel id
					channel_raw.ID=(uint)setting_rx.MetachannelRAW.ChannelsList().IndexOf(channel_raw);
					//Others
					focal_law_rx.ChannelRAW = channel_raw;
					focal_law_tx.ChannelRAW = channel_raw;
					channel_raw.SettingRX = setting_rx;
					channel_raw.SettingTX = setting_tx;
					channel_raw.Shot = shot;
					//Encoders
					channel_raw.ClearEncoders();
					foreach (ivF1EncoderInBoard encoder in m_encoders)
					{
						channel_raw.AddEncoder(encoder);
					}
					//Virtual encoders
					channel_raw.ClearVirtualEncoders();
					if (m_wpc_provider != null) channel_raw.VirtualEncoders = 6;
					//Digital inputs
					channel_raw.ClearDigitalInputs();
					foreach (ivF1DigitalInputInBoard digital_input in m_digital_inputs)
					{
						channel_raw.AddDigitalInput(digital_input);
					}
					//Update properties
					channel_raw.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, (is_new ? true : new_metachannel_raw));
					channel_raw.Enable = true;
				}
				else
				{
					if (channel_raw != null)
					{
						focal_law_rx.ChannelRAW = channel_raw;
						channel_raw.Enable = false;
						channel_raw = null;
					}
				}

				//Projects
				if (metachannel_rf != null)
				{
					focal_law_rx.ProjectFW = metachannel_rf.Project as mutAppProject;
					focal_law_tx.ProjectFW = metachannel_rf.Project as mutAppProject;
				}
				else
				{
					focal_law_rx.ProjectFW = null;
					focal_law_tx.ProjectFW = null;
				}
				if (metachannel_at != null)
				{
					focal_law_rx.ProjectAT = metachannel_at.Project as mutAppProject;
					focal_law_tx.ProjectAT = metachannel_at.Project as mutAppProject;
				}
				else
				{
					focal_law_rx.ProjectAT = null;
					focal_law_tx.ProjectAT = null;
				}
				if (metachannel_raw != null)
				{
					focal_law_rx.ProjectRAW = metachannel_raw.Project as mutAppProject;
					focal_law_tx.ProjectRAW = metachannel_raw.Project as mutAppProject;
				}
				else
				{
					focal_law_rx.ProjectRAW = null;
					focal_law_tx.ProjectRAW = null;
				}
				focal_law_rx.UpdateChannelsProjects();
				focal_law_rx.UpdateProperties();
				focal_law_tx.UpdateChannelsProjects();
				
				//Active
				if((channel_fw != null) || (channel_at != null) || (channel_raw != null)) is_av_channel=true;

				//Calibration
				if (((new_metachannel_rf == true) || (is_new)) && (channel_fw != null))
				{
					focal_law_rx.CalibrateFWOneEcho(shot.UTPath.LongitudinalSoundSpeed, 0.0, (focal_law_rx.FocalLaw.PostTrigger / (1000.0 / channel_fw.DigitalizationFrequency)), false);
					focal_law_rx.Calibrated = !setting.CreatedByACQ;
				}
				if (((new_metachannel_at == true) || (is_new)) && (channel_at != null))
				{
					focal_law_rx.CalibrateATOneEcho(shot.UTPath.LongitudinalSoundSpeed, 0.0, (focal_law_rx.FocalLaw.PostTrigger / (1000.0 / channel_at.DigitalizationFrequency)), false);
					focal_law_rx.Calibrated = !setting.CreatedByACQ;
				}
				if (((new_metachannel_raw == true) || (is_new)) && (channel_raw != null))
				{
					focal_law_rx.CalibrateRAWOneEcho(shot.UTPath.LongitudinalSoundSpeed, 0.0, (focal_law_rx.FocalLaw.PostTrigger / (1000.0 / channel_raw.DigitalizationFrequency)), false);
					focal_law_rx.Calibrated = !setting.CreatedByACQ;
				}
			}
			
			if(is_av_channel)
			{
				//Registering the channel in the acquisition system
				if ((channel.Channel == null) || (!m_physical_channels.Contains(physical_channel)))
				{
					physical_channel.Name = channel.Label;
					physical_channel.ID = (uint)m_physical_channels.Count;
					m_physical_channels.Add(physical_channel);
				}
			}
		}
		
		public void ProgramSettingFPA128MFieldACQ(ivF1PhysicalChannel channel, int shot_id)
		{
			
			if(channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}
			
			ivSettingFPA128M current_setting = (channel.SettingRX as ivSettingFPA128M);
			
			ivF1FocalLaw current_focallaw = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
			ivFPA128MFocalLaw current_am2000_focallaw = current_focallaw.FocalLaw;
			
			//Start and end
			if (current_am2000_focallaw.AcqASCAN.Start > 32766u)
			{
				current_am2000_focallaw.AcqASCAN.Start = 32766u;
			}
			if (current_am2000_focallaw.AcqASCAN.End > 32767u)
			{
				current_am2000_focallaw.AcqASCAN.End = 32767u;
			}
			if (current_am2000_focallaw.AcqASCAN.Start > current_am2000_focallaw.AcqASCAN.End)
			{
				current_am2000_focallaw.AcqASCAN.Start = current_am2000_focallaw.AcqASCAN.End-1;
				if (current_am2000_focallaw.AcqASCAN.Start < 0)
				{
					current_am2000_focallaw.AcqASCAN.Start = 0;
				}
			}
			
			if(m_acquisition_manager.ApplyToAllShots)
			{
				foreach (mutShot shot in channel.Scan.Shots)
				{
					ivFPA128MFocalLaw shot_am2000_focallaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw;
					if (!ReferenceEquals(shot_am2000_focallaw, current_am2000_focallaw))
					{
						shot_am2000_focallaw.AcqASCAN.Start = current_am2000_focallaw.AcqASCAN.Start;
						shot_am2000_focallaw.AcqASCAN.End = current_am2000_focallaw.AcqASCAN.End;
					}
				}
			}
			
			BlockWriteFrames((current_focallaw.ProjectFW as mutApplication.mutAppProject).ReconstructerManager);
			BlockWriteFrames((current_focallaw.ProjectAT as mutApplication.mutAppProject).ReconstructerManager);
			
			current_am2000_focallaw.Program(current_am2000_focallaw.AcqASCAN);
			
			(current_am2000_focallaw.ChannelFW as ivF1Channel).UpateFieldFromSetting(true);
			(current_am2000_focallaw.ChannelAT as ivF1Channel).UpateFieldFromSetting(true);
			(current_am2000_focallaw.ChannelFW as ivF1Channel).UpdateDAC();
			(current_am2000_focallaw.ChannelAT as ivF1Channel).UpdateDAC();
			
			if(m_acquisition_manager.ApplyToAllShots)
			{
				foreach (mutShot shot in channel.Scan.Shots)
				{
					ivFPA128MFocalLaw shot_am2000_focallaw = (shot.FocalLawRX as ivF1FocalLaw).FocalLaw;
					if (!ReferenceEquals(shot_am2000_focallaw, current_am2000_focallaw))
					{
						shot_am2000_focallaw.Program(shot_am2000_focallaw.AcqASCAN);
						(shot_am2000_focallaw.ChannelFW as ivF1Channel).UpateFieldFromSetting(true);
						(shot_am2000_focallaw.ChannelAT as ivF1Channel).UpateFieldFromSetting(true);
						
						(shot_am2000_focallaw.ChannelFW as ivF1Channel).UpdateDAC();
						(shot_am2000_focallaw.ChannelAT as ivF1Channel).UpdateDAC();
					}
				}
			}

			(current_focallaw.ProjectFW as mutApplication.mutAppProject).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			(current_focallaw.ProjectFW as mutApplication.mutAppProject).ReconstructerManager.SetMetaChannel((current_focallaw.ProjectFW as mutApplication.mutAppProject).MetaChannel);

			AutoAdjustTimeSlotsDuration(true);
			
			ReleaseWriteFrames((current_focallaw.ProjectAT as mutApplication.mutAppProject).ReconstructerManager);
			ReleaseWriteFrames((current_focallaw.ProjectFW as mutApplication.mutAppProject).ReconstructerManager);
			
			OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.ACQ_ASCAN, shot_id);
		}
	}
}
