using System;
using System.Collections.Generic;
using System.IO;
using mutKernel;
using mutApplication;
using ivKernel;
using ivF1;
using WivF1;
using ivF1.LogicalSignals.Interfaces;

namespace ivF1
{
	public partial class ivF1 : ivKernel.ivAcquisitionSystem,
                        IivF1PhysicalSignalHighLevelStatusProvider
	{
		#region new FPR8A programing methods
		#region General
		/// <summary>
		/// Programa todo lo relacionado con el FPR8A GENERAL: El modo de la señal
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8ASignalMode(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			// The timer is stopped and frame writing blocked for the whole reconfiguration,
			// because metachannels and projects are rebuilt below. Both are restarted only at the
			// end, with no try/finally, so an exception leaves acquisition stopped.
			m_acquisition_manager.StopTimer();
			BlockWriteFrames();

			setting.ProgramSignalMode(setting.SignalMode);

			{
				int i = 0;

				switch (setting.SignalMode)
				{
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:

						// LP mode turns the IIR filter off and reprograms it before the gates.
						if (setting.IIRFilter.Enable == true)
						{
							setting.IIRFilter.Enable = false;
							setting.Program(setting.IIRFilter);
						}

						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;

					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;

					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;

					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;

					// LP_ENVELOPE is the only mode whose gates become DUAL. Every other mode,
					// including unknown ones, forces POSITIVE.
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
						break;

					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;

					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;

					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;
					default:
						for (i = 0; i < setting.Gates.Count; i++)
							setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
						break;
				}

				// Only enabled gates are reprogrammed, but the polarity change above applies to
				// all of them.
				for (i = 0; i < setting.Gates.Count; i++)
					if (setting.Gates[i].Enable == true) setting.Program(setting.Gates[i]); // Programamos las puertas de todas formas
			}

			// The interface gate polarity is checked only after the gates have been reprogrammed
			// for the new mode.
			setting.CheckInterfacePolarityAccordingSignalMode();
			// Actualizamos ahora la información del proyecto y canales que pueda verse modificada
			// Cojo las parejas de canales implicados, para modificarlos

			if (this.OneFilePerChannel == false) // Normal
			{
				// Dos proyectos por defecto, es decir, con un canal FW y otro AT cada uno

				// Remove del proyecto, el metachannel, FW y AT
				((mutProject)(focalLaw.ProjectFW)).MetaChannel.ChannelsRemove(focalLaw.ChannelFW);
				((mutProject)(focalLaw.ProjectAT)).MetaChannel.ChannelsRemove(focalLaw.ChannelAT);
				((mutProject)(focalLaw.ProjectRAW)).MetaChannel.ChannelsRemove(focalLaw.ChannelRAW);

				// Si no quedan canales en el proyecto, eliminarlo entero
				if (((mutProject)(focalLaw.ProjectFW)).MetaChannel.ChannelsCount() <= 0)
					m_acquisition_manager.AcquisitionProjects.Remove(focalLaw.ProjectFW);
				else
				{
					((mutProject)(focalLaw.ProjectFW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
					((mutProject)(focalLaw.ProjectFW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectFW)).MetaChannel);
				}

				// A project left with no channels after the removals is dropped from the
				// acquisition list. Otherwise its remaining channels get a rebuilt frame
				// definition.
				if (((mutProject)(focalLaw.ProjectAT)).MetaChannel.ChannelsCount() <= 0)
					m_acquisition_manager.AcquisitionProjects.Remove(focalLaw.ProjectAT);
				else
				{
					((mutProject)(focalLaw.ProjectAT)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
					((mutProject)(focalLaw.ProjectAT)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectAT)).MetaChannel);
				}

				if (((mutProject)(focalLaw.ProjectRAW)).MetaChannel.ChannelsCount() <= 0)
					m_acquisition_manager.AcquisitionProjects.Remove(focalLaw.ProjectRAW);
				else
				{
					((mutProject)(focalLaw.ProjectRAW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
					((mutProject)(focalLaw.ProjectRAW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectRAW)).MetaChannel);
				}

				// This defaults to LP_ENVELOPE if SignalMode matches none of the cases.
				WF1_FPR8_SIGNAL_MODE programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
				switch (setting.SignalMode)
				{
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
						break;
					case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
						programmedSigMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC;
						break;
				}

				// Metacanal 1
				ivF1MetaChannel met1 = RegisterNewMetachannel(TechniqueType.FW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, programmedSigMode);
				// Metacanal 2
				ivF1MetaChannel met2 = RegisterNewMetachannel(TechniqueType.AT, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, programmedSigMode);
				// Metacanal 3
				ivF1MetaChannel met3 = RegisterNewMetachannel(TechniqueType.RAW, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG, programmedSigMode);

				// Cambio el proyecto para los canales FW y AT del focalLaw
				focalLaw.ProjectFW = (mutAppProject)met1.Project;
				// The focal law is moved to the newly registered projects before
				// UpdateChannelsProjects, so the channels pick up the new projects.
				focalLaw.ProjectAT = (mutAppProject)met2.Project;
				focalLaw.ProjectRAW = (mutAppProject)met3.Project;

				channel.UpdateChannelsProjects();

				// Anadir los canales a los metacanales
				met1.ChannelsAdd(focalLaw.ChannelFW);
				met2.ChannelsAdd(focalLaw.ChannelAT);
				met3.ChannelsAdd(focalLaw.ChannelRAW);

				setting.MetachannelFW = met1;
				setting.MetachannelAT = met2;
				setting.MetachannelRAW = met3;
				setting.ChannelFW = focalLaw.ChannelFW;
				setting.ChannelAT = focalLaw.ChannelAT;
				setting.ChannelRAW = focalLaw.ChannelRAW;

				((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);

				((mutProject)(focalLaw.ProjectFW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				((mutProject)(focalLaw.ProjectAT)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				((mutProject)(focalLaw.ProjectRAW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

				if (((mutProject)(focalLaw.ProjectFW)).ReconstructerManager != null)
					((mutProject)(focalLaw.ProjectFW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectFW)).MetaChannel);
				if (((mutProject)(focalLaw.ProjectAT)).ReconstructerManager != null)
					((mutProject)(focalLaw.ProjectAT)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectAT)).MetaChannel);
				if (((mutProject)(focalLaw.ProjectRAW)).ReconstructerManager != null)
					((mutProject)(focalLaw.ProjectRAW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectRAW)).MetaChannel);

				// The new metachannels are committed only after the channels are added and the
				// reconstructors rebound.
				m_acquisition_manager.CommitNewMetachannels();
			}
			else // FPR8A contiguo (un canal por canal hardware)
			{
				((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
				((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);

				((mutProject)(focalLaw.ProjectFW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				((mutProject)(focalLaw.ProjectAT)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				((mutProject)(focalLaw.ProjectRAW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);

				((mutProject)(focalLaw.ProjectFW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectFW)).MetaChannel);
				((mutProject)(focalLaw.ProjectAT)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectAT)).MetaChannel);
				((mutProject)(focalLaw.ProjectRAW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectRAW)).MetaChannel);
			}

			// LP and the two low-gain LP modes display amplitude in volts. All other modes use
			// millivolts.
			switch (setting.SignalMode)
			{
				case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
				case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
				case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
					channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[(int)AMPLITUDE_TYPE.AMPLITUDE_TYPE_VOLT];
					break;
				default:
					channel.AmplitudeUnit = m_acquisition_manager.Planning.MeasureUnits.Amplitude[(int)AMPLITUDE_TYPE.AMPLITUDE_TYPE_MILLI_VOLT];
					break;
			}

			ReleaseWriteFrames();

			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.FORMAT);
			m_acquisition_manager.ActivePhysicalChannel(channel);

			m_acquisition_manager.StartTimer();
		}

		/// <summary>
		/// Programa todo lo relacionado con el FPR8A INTERFACE GATE
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8AInterfaceGate(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			// Only the FW and AT reconstructors are blocked, since only those projects are updated
			// below. Release happens in the same pair at the end.
			BlockWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
			BlockWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

			// The interface gate is limited to start 0..999999 and end 1..1000000. Start and end
			// are not checked against each other here.
			if (setting.InterfaceGate.Start < 0)
				setting.InterfaceGate.Start = 0;
			if (setting.InterfaceGate.Start > 999999)
				setting.InterfaceGate.Start = 999999;

			if (setting.InterfaceGate.End < 1)
				setting.InterfaceGate.End = 1;
			if (setting.InterfaceGate.End > 1000000)
				setting.InterfaceGate.End = 1000000;

			if (setting.InterfaceGate.Threshold < 0)
				setting.InterfaceGate.Threshold = 0;
			if (setting.InterfaceGate.Threshold > 100)
				setting.InterfaceGate.Threshold = 100;

			setting.CheckInterfacePolarityAccordingSignalMode();
			// This is set before UpdateInterfaceGate, which reprograms hardware gate 1 through
			// ProgramSettingFPR8AGate.
			channel.HWInterfaceGateDetectedACK = true;
			focalLaw.UpdateInterfaceGate();

			// Time slots are adjusted before the channels are refreshed, so they read the final
			// slot timing.
			AutoAdjustTimeSlotsDuration(true);

			// Actualizo el Metachannel, los canales internos y, finalmente, el reconstructor
			((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelFW).UpdateDAC();
			((ivF1Channel)setting.ChannelAT).UpdateDAC();
			((mutProject)(focalLaw.ProjectFW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectFW)).MetaChannel);
			((mutProject)(focalLaw.ProjectAT)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectAT)).MetaChannel);

			// Volvemos a permitir la escritura y notificamos los cambios
			ReleaseWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
			ReleaseWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.GATES);
		}

		/// <summary>
		/// Programa todo lo relacionado con el FPR8A Gain
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8AGain(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			// Gain is limited to 0..800 before programming.
			if (setting.Gain < 0)
				setting.Gain = 0;
			if (setting.Gain > 800)
				setting.Gain = 800;

			setting.ProgramGain(setting.Gain);

			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.CALIBRATION);
		}

		/// <summary>
		/// Programa todo lo relacionado con el FPR8A PulseWidth
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8APulseWidth(ivF1PhysicalChannel channel)
		{
			if (channel.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivSettingFPR8A setting = channel.SettingTX as ivSettingFPR8A;

			uint voltage_TX = (channel.SettingTX.F1Module as ivFPR8A).PulserVoltage;
			bool is_low_TX = voltage_TX < 40;
			// The minimum pulse width depends on the pulser voltage: 20 below 40 V and 15 at 40 V
			// or more. The maximum is 1000 either way.
			uint lower_range = is_low_TX ? (uint)20 : (uint)15;
			uint upper_range = is_low_TX ? (uint)1000 : (uint)1000;

			if (setting.PulseWidth < lower_range)
				setting.PulseWidth = lower_range;
			if (setting.PulseWidth > upper_range)
				setting.PulseWidth = upper_range;

			setting.ProgramPulseWidth(setting.PulseWidth);

			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.CALIBRATION);
		}

		/// <summary>
		/// Programa todo lo relacionado con el FPR8A Mute
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8AMute(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			// Mute length is limited to 1..1024.
			if (setting.Mute.Length < 1)
				setting.Mute.Length = 1;
			if (setting.Mute.Length > 1024)
				setting.Mute.Length = 1024;

			setting.Program(setting.Mute);

			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.CALIBRATION);
		}
		#endregion
		#region DAC
		/// <summary>
		/// Añade un nuevo punto al DAC (como función)
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8ANewDACPoint(ivF1PhysicalChannel channel, ref WDACFPR8_POINT point)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			// The table holds at most 16 points. Adding a 17th is ignored silently, with no
			// notification.
			if (setting.DAC.PointsNumber == 16)
				return; // No pueden añadirse más puntos

			// A zero Time means "choose a default". The first point goes to time 12 with gain 0.
			// Later points go 50 after the last point, keeping its gain, and are limited to
			// 1048574. Because point is passed by ref, the caller sees the chosen values.
			if (point.Time == 0)
			{
				if (setting.DAC.PointsNumber == 0)
				{
					point.Time = 12; // Tiempo minimo es...
					point.Gain = 0;
				}
				else
				{
					WDACFPR8_POINT lastPoint = setting.DAC.GetPoint(setting.DAC.PointsNumber - 1);

					point.Time = lastPoint.Time + 50;
					if (point.Time > 1048574)
						point.Time = 1048574;
					point.Gain = lastPoint.Gain;
				}
			}

			setting.DAC.AddPoint(point, setting);
			setting.Program(setting.DAC);
			//Actualizar DAC del metachannel y de los canales right/left (para que se redibuje) dependiendo del tipo de Frame del canal físico
			//Precondición: El canal físico debe de tener un metachannel asociado
			if (focalLaw.ChannelFW != null) focalLaw.ChannelFW.UpdateDAC();
			if (focalLaw.ChannelAT != null) focalLaw.ChannelAT.UpdateDAC();
			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.DAC);
		}

		/// <summary>
		/// Edita un punto del DAC (la librería comprobará también que el punto dado es válido)
		/// </summary>
		/// <param name="channel"></param>
		/// <param name="point_index"></param>
		/// <param name="point"></param>
		/// <returns></returns>
		public bool ProgramSettingFPR8AEditDACPoint(ivF1PhysicalChannel channel, uint point_index, ref WDACFPR8_POINT point)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return false;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;


			// On rejection the curves are still redrawn and DAC listeners notified, so an editor
			// that already shows the rejected value snaps back to the stored points.
			if (VerifyDACPoint(point_index, point, setting) == false)
			{
				if (focalLaw.ChannelFW != null) focalLaw.ChannelFW.UpdateDAC();
				if (focalLaw.ChannelAT != null) focalLaw.ChannelAT.UpdateDAC();
				OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.DAC);
				return false;
			}

			setting.DAC.SetPoint(point_index, point, setting);
			setting.Program(setting.DAC);
			//Actualizar DAC del metachannel y de los canales right/left (para que se redibuje) dependiendo del tipo de Frame del canal físico
			//Precondición: El canal físico debe de tener un metachannel asociado
			if (focalLaw.ChannelFW != null) focalLaw.ChannelFW.UpdateDAC();
			if (focalLaw.ChannelAT != null) focalLaw.ChannelAT.UpdateDAC();
			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.DAC);
			return true;
		}

		private bool VerifyDACPoint(uint point_index, WDACFPR8_POINT point,ivSettingFPR8A setting_rx)
		{
			WDACFPR8_POINT previous_point = null;
			if (point_index > 0)
				previous_point = setting_rx.DAC.GetPoint(point_index - 1);
			WDACFPR8_POINT next_point = null;
			// PointsNumber is presumably unsigned like point_index, so with an empty table
			// PointsNumber - 1 wraps around and the test is true. GetPoint is then called for
			// index point_index + 1.
			if (point_index < setting_rx.DAC.PointsNumber - 1)
				next_point = setting_rx.DAC.GetPoint(point_index + 1);

			// The first point may not be placed before time 12, the same minimum that line 385
			// uses for a new table. The last point may not go beyond 1000000. Interior points must
			// lie strictly between their neighbours, which keeps the times strictly increasing.
			if ((previous_point == null) && (point.Time < 12))
				return false;
			if ((next_point == null) && (point.Time > 1000000L))
				return false;
			if ((previous_point != null) && (next_point != null))
				if ((point.Time <= previous_point.Time) || (point.Time >= next_point.Time))
					return false;
			if ((previous_point != null) && (next_point == null))
				if (point.Time <= previous_point.Time)
					return false;
			if ((previous_point == null) && (next_point != null))
				if (point.Time >= next_point.Time)
					return false;
			return true;
		}

		/// <summary>
		/// Habilita o deshabilita el DAC
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8ADACEnable(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			setting.Program(setting.DAC);
			//Actualizar DAC del metachannel y de los canales right/left (para que se redibuje) dependiendo del tipo de Frame del canal físico
			//Precondición: El canal físico debe de tener un metachannel asociado
			if (focalLaw.ChannelFW != null) focalLaw.ChannelFW.UpdateDAC();
			if (focalLaw.ChannelAT != null) focalLaw.ChannelAT.UpdateDAC();
			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.DAC);
		}
		#endregion
		#region ESF (AT) Specific
		/// <summary>
		/// Programa todo lo relacionado con el Acq (ESF/AT) del FPR8A
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		private void ProgramASCANSettingFPR8A(ivF1PhysicalChannel channel)
		{
			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			BlockWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
			BlockWriteFrames(focalLaw.ProjectAT.ReconstructerManager);

			// An empty or inverted acquisition window is widened to one unit past Start instead of
			// being rejected.
			if (setting.AcqASCAN.Start >= setting.AcqASCAN.End)
				setting.AcqASCAN.End = setting.AcqASCAN.Start + 1;

			setting.Program(setting.AcqASCAN);

			// Actualizar la PostTrigger (al cambiar PRF, SRF upsampling y window start)
			setting.ProgramPostTrigger(setting.PostTrigger);

			((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);
			((ivF1Channel)setting.ChannelFW).UpdateDAC();
			((ivF1Channel)setting.ChannelAT).UpdateDAC();
			((mutProject)(focalLaw.ProjectFW)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			((mutProject)(focalLaw.ProjectAT)).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			((mutProject)(focalLaw.ProjectAT)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectAT)).MetaChannel);
			((mutProject)(focalLaw.ProjectFW)).ReconstructerManager.SetMetaChannel(((mutProject)(focalLaw.ProjectFW)).MetaChannel);

			AutoAdjustTimeSlotsDuration(true);

			// Volvemos a permitir la escritura y notificamos los cambios
			ReleaseWriteFrames(focalLaw.ProjectAT.ReconstructerManager);
			ReleaseWriteFrames(focalLaw.ProjectFW.ReconstructerManager);
			// Fuerzo ahora la lectura de las ganancias para actualizar los valores de Gate_Start y Gate_End
			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.NONE);
		}

		#endregion
		#region Puertas digitales
		/// <summary>
		/// Método encargado de programar una puerta del FPR8A
		/// integrando en el proceso los VT
		/// </summary>
		/// <param name="gate_programming">Índice de la puerta a programar</param>
		/// <param name="channel">Canal físico al que se le programa la puerta</param>
		private void ProgramSettingFPR8AGate(int gate_programming, ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw as ivF1FocalLaw;
			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			/*
				Para la programción de las puertas se tendrán en cuenta las siguientes consideraciones:
				1- El metacanal es el de ciclo completo (SE/PE/TT)
				2- Se modifican los esquemas del canal físico correspondiente
				3- Las condiciones son:
					a) La primera configuración activa define tipo de graficas
							- Samples -> 1-1000
							- Sound Path -> 0-1000
					b) El coeficiente relación entre puertas es
							Start (Samples) / Start (Sound Path) =
							End (Samples) / Start (Sound Path) = 17.99 = SR_HW c) Las puertas HW serán programadas en número de muestras
				4- El número de ecos estará comprendido entre 1 y 8
			 */
			mutGate gateFW = ((mutChannel)focalLaw.ChannelAT).GatesHW(gate_programming);

			/*
				Igualo los ESF (AT) a los SRF (FW)
				Teniendo en cuenta que los ESF funcionan a SRF/SR_HW Muestras/usec
			*/
			// Aunque este method se utiliza únicamente desde el FocalLaw.UpdateInterfaceGate
			// para preservar el valor de la puerta 1 de HW se extraen los valores actuales de la misma y
			// se substituyen por los actualizados, PERO CONVIRTIENDO DE HW A SW EN 
			// LA UNIDAD DE MEDIDA CORRESPONDIENTE

			double start = ((mutChannel)focalLaw.ChannelAT).SoundPathToSample(gateFW.Start);
			double end = ((mutChannel)focalLaw.ChannelAT).SoundPathToSample(gateFW.End);

			// Aplicar VT si la puerta 1 de HW no está activa, en caso contrario
			// será la puerta TOF
			if (setting.InterfaceGate.Enable == false)
			{
				// With the interface gate disabled, the post-trigger delay is subtracted from both
				// gate edges, scaled by the ratio of the AT to RAW digitalization frequencies. For
				// example, with PostTrigger 100 and a ratio of 0.5, a start of 300 samples becomes
				// 250. With the interface gate enabled, no shift is applied here.
				start = start - setting.PostTrigger * (focalLaw.ChannelAT.DigitalizationFrequency / focalLaw.ChannelRAW.DigitalizationFrequency);
				end = end - setting.PostTrigger * (focalLaw.ChannelAT.DigitalizationFrequency / focalLaw.ChannelRAW.DigitalizationFrequency);
			}

			ivF1Gate gateHW = setting.Gates[gate_programming];
			gateHW.Enable = gateFW.EnableHW;
			// Negative results after the post-trigger shift are floored at 0 before the cast to
			// uint, and fractional samples are rounded up. For example, -3.2 becomes 0 and 12.1
			// becomes 13.
			gateHW.Start = (uint)Math.Ceiling(Math.Max(start, 0));
			gateHW.End = (uint)Math.Ceiling(Math.Max(end, 0));
			// EchoesNumber is counted from 1 on the software gate and from 0 on the hardware gate.
			// For example, 3 echoes are sent as 2, and line 632 adds the 1 back. An EchoesNumber
			// of 0 would go negative before the uint cast.
			gateHW.NumberOfEchoes = (uint)(gateFW.EchoesNumber - 1); // El hardware empieza la cuenta desde cero
			switch (gateHW.Polarity)
			{
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
					gateHW.Threshold = (uint)Math.Ceiling(gateFW.UpperThreshold);
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
					// A negative-polarity gate takes its threshold from the lower (negative)
					// software threshold and sends its magnitude. For example, -20.4 rounds up to
					// -20 and is sent as 20.
					gateHW.Threshold = (uint)(Math.Abs(Math.Ceiling(gateFW.LowerThreshold)));
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
					gateHW.Threshold = (uint)Math.Ceiling(gateFW.UpperThreshold);
					break;
				default:
					gateHW.Threshold = (uint)Math.Ceiling(gateFW.UpperThreshold);
					break;
			}
			// Comprobar la validez de los valores del umbral, número de ecos, el start y el end

			if (gateHW.NumberOfEchoes > 8)
				gateHW.NumberOfEchoes = 8;
			if (gateHW.NumberOfEchoes < 0)
				gateHW.NumberOfEchoes = 0;

			if (gateHW.Start < 0)
				gateHW.Start = 0;
			// Start is capped one below the End limit, so a valid gate keeps at least Start 32766
			// / End 32767. A Start past End does not swap the edges; it disables the gate instead.
			if (gateHW.Start > 32766)
				gateHW.Start = 32766;
			if (gateHW.End > 32767)
				gateHW.End = 32767;
			if (gateHW.Start > gateHW.End)
				gateHW.Enable = false;

			// A threshold of 0 is raised to 1 and anything above 100 is cut to 100.
			if (gateHW.Threshold <= 0)
				gateHW.Threshold = 1;
			if (gateHW.Threshold > 100)
				gateHW.Threshold = 100;

			// Ahora programamos la nueva puerta del canal físico
			setting.Program(setting.Gates[gate_programming]);

			/*
				Ahora realizaremos lo propio en los metacanales, teniendo 
				en cuenta la relación existente entre las puertas AT y FW
			*/

			mutGate gateAT = ((mutChannel)focalLaw.ChannelAT).GatesHW(gate_programming);

			// The clamped hardware values are converted back to sound path before being written to
			// the AT gate, so the displayed gate matches what the hardware actually received,
			// including any clamping and rounding; the post-trigger shift taken off above (none with
			// the interface gate on) is added back.
			double post_trigger_shift = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger * (focalLaw.ChannelAT.DigitalizationFrequency / focalLaw.ChannelRAW.DigitalizationFrequency);
			start = ((mutChannel)focalLaw.ChannelAT).SampleToSoundPath(gateHW.Start + post_trigger_shift);
			end = ((mutChannel)focalLaw.ChannelAT).SampleToSoundPath(gateHW.End + post_trigger_shift);

			// Actualizar la puerta en el metachannel AT
			gateAT.EnableHW = gateHW.Enable;
			gateAT.EchoesNumber = gateHW.NumberOfEchoes + 1;
			gateAT.Start = start;
			gateAT.End = end;
			switch (gateHW.Polarity)
			{
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
					gateAT.UpperThreshold = gateHW.Threshold;
					gateAT.LowerThreshold = -gateHW.Threshold;
					// A DUAL gate is mirrored as a symmetric band. For example, a threshold of 30
					// gives upper 30 and lower -30.
					gateAT.Polarity = (mutGate.PolarityType)mutGate.PolarityType.BOTH;
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
					gateAT.UpperThreshold = 0;
					gateAT.LowerThreshold = -gateHW.Threshold;
					gateAT.Polarity = (mutGate.PolarityType)mutGate.PolarityType.NEGATIVE;
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
					gateAT.UpperThreshold = gateHW.Threshold;
					gateAT.LowerThreshold = 0;
					gateAT.Polarity = (mutGate.PolarityType)mutGate.PolarityType.POSITIVE;
					break;
			}

			// Actualizar la puerta en el metachannel FW

			if (focalLaw.ChannelFW != null)
			{
				mutGate gateFW2 = ((mutChannel)focalLaw.ChannelFW).GatesHW(gate_programming);
				gateFW2.EnableHW = gateAT.EnableHW;
				gateFW2.EnableSW = gateAT.EnableSW;
				gateFW2.EchoesNumber = gateAT.EchoesNumber;
				gateFW2.Start = gateAT.Start;
				gateFW2.End = gateAT.End;
				gateFW2.UpperThreshold = gateAT.UpperThreshold;
				gateFW2.LowerThreshold = gateAT.LowerThreshold;
				gateFW2.Polarity = gateAT.Polarity;
			}
		}
		#endregion
		#region Extension range
		/// <summary>
		/// Programa todo lo relacionado con el Extended range del FPR8A
		/// </summary>
		/// <param name="channel"></param>
		/// <remarks></remarks>
		public void ProgramSettingFPR8AExtendedRange(ivF1PhysicalChannel channel)
		{
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8A) return;

			ivSettingFPR8A setting = channel.SettingRX as ivSettingFPR8A;

			setting.ProgramExtendedRange(setting.ExtendedRange);

			OnActivePhysicalChannelPropertiesChanged(channel, ivKernel.ivPhysicalChannel.Changes.CALIBRATION);
		}
		#endregion
		#endregion
	}
}
