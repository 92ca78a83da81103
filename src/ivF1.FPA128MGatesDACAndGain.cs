/*
 * Pushes FPA128M receive and transmit settings for one physical channel to hardware: gates, the
 * A-scan window, DAC curve points, the interface gate, the RAW window, gains, mute, pulse width
 * and the frequency prescaler. The public methods first return early unless the channel's module
 * type is FPA128M, clamp the user-edited values in place, program them through the setting or
 * focal-law Program calls, then refresh the derived state of each shot's FW, AT or RAW channels
 * and raise OnActivePhysicalChannelPropertiesChanged. The receive setting is one object shared by
 * all shots, while each shot has its own focal law and gates. Changes that alter frame layout sit
 * between BlockWriteFrames and ReleaseWriteFrames on the reconstructor managers, with
 * AutoAdjustTimeSlotsDuration called while writes are blocked.
 */
namespace ivF1
{
	using ivCommands;
	using global::ivF1.LogicalSignals.Interfaces;
	using ivKernel;
	using mutApplication;
	using mutKernel;
	using NationalInstruments.Analysis.SpectralMeasurements;
	using System;
	using System.Windows.Forms;
	using WivF1;

	public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
	{
		#region Private Gate Methods
		/// <summary>
		/// Programa un gate de la ley para FPA128M
		/// </summary>
		/// <param name="gate_programming">Número de gate físico a programar</param>
		private void ProgramFocalLawFPA128MGate(
			int gate_programming,
			ivF1PhysicalChannel channel,
			int shot_id)
		{
			//Salvar si es FPA128M

			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				// Other module types leave the gate untouched, with no notification.
				return;
			}

			// The shot's RX law must be an ivF1FocalLaw; the 'as' cast yields null otherwise, and
			// the member access that follows would then throw.
			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			// This direct cast throws if the setting is not an ivSettingFPA128M; the module-type
			// check above screens for that case.
			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;
			ivFPA128MFocalLaw focalLaw = rx_focal_law_ivF1.FocalLaw;



			//Realiza los cálculos
			mutGate g1 = rx_focal_law_ivF1.ChannelAT.GatesHW(gate_programming);
			// Converts the user gate's sound-path limits into sample positions of the AT channel.
			// The results are doubles that are rounded further down.
			double soundPathStart = focalLaw.ChannelAT.SoundPathToSample(g1.Start);
			double soundPathEnd = focalLaw.ChannelAT.SoundPathToSample(g1.End);

			// The post-trigger offset is taken off only while the interface gate is disabled, so
			// toggling that gate changes where the gate lands in samples. Worked example:
			// PostTrigger 2000 and DigitalizationFrequency 50 give 2000 * 50 / 1000 = 100 samples
			// removed from both ends.
			if (!setting_rx.InterfaceGate.Enable)
			{
				soundPathStart -= focalLaw.PostTrigger * rx_focal_law_ivF1.ChannelAT.DigitalizationFrequency / 1000;
				soundPathEnd -= focalLaw.PostTrigger * rx_focal_law_ivF1.ChannelAT.DigitalizationFrequency / 1000;
			}






			//Elige el gate lógico
			ivF1Gate logicalGate = focalLaw.Gates[gate_programming];

			logicalGate.Enable = g1.EnableHW;
			// Negative positions become 0 before the ceiling and the unsigned cast. Worked
			// example: 12.3 becomes 13, and -4.0 becomes 0.
			logicalGate.Start = (UInt32)(Math.Ceiling(Math.Max(soundPathStart, 0.0)));
			logicalGate.End = (UInt32)(Math.Ceiling(Math.Max(soundPathEnd, 0.0)));

			logicalGate.NumberOfEchoes = (g1.EchoesNumber - 1);

			// The threshold is read from the side that matches the gate's polarity. For negative
			// polarity the magnitude of the lower threshold is used: -25.4 rounds up to -25 and
			// becomes 25. Positive, both and any other mode take the upper threshold.
			switch (logicalGate.Polarity)
			{
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
					logicalGate.Threshold = (UInt32)(Math.Ceiling(g1.UpperThreshold));
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
					logicalGate.Threshold = (UInt32)(Math.Abs(Math.Ceiling(g1.LowerThreshold)));
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
					logicalGate.Threshold = (UInt32)(Math.Ceiling(g1.UpperThreshold));
					break;
				default:
					logicalGate.Threshold = (UInt32)(Math.Ceiling(g1.UpperThreshold));
					break;
			}


			// Logical echoes are kept within 0..8, which means 1..9 on the user side.
			if (logicalGate.NumberOfEchoes > 8)
			{
				logicalGate.NumberOfEchoes = 8;
			}
			if (logicalGate.NumberOfEchoes < 0)
			{
				logicalGate.NumberOfEchoes = 0;
			}
			if (logicalGate.Start < 0)
			{
				logicalGate.Start = 0;
			}
			// 2048 * 16 - 2 = 32766 caps Start and 2048 * 16 - 1 = 32767 caps End, so a start at
			// the cap still lies below the end cap.
			if (logicalGate.Start > 2048 * 16 - 2)
			{
				logicalGate.Start = 2048 * 16 - 2;
			}
			if (logicalGate.End > 2048 * 16 - 1)
			{
				logicalGate.End = 2048 * 16 - 1;
			}
			//Anti-Sugus
			if (logicalGate.Start > logicalGate.End)
			{
				// An inverted window is not rejected. The gate is programmed disabled with the
				// clamped limits it already has.
				logicalGate.Enable = false;
			}

			// The threshold is forced into 1..100. For example, 0 becomes 1 and 250 becomes 100.
			if (logicalGate.Threshold <= 0)
			{
				logicalGate.Threshold = 1;
			}
			if (logicalGate.Threshold > 100)
			{
				logicalGate.Threshold = 100;
			}

			//Programa el gate lógico
			focalLaw.Program(logicalGate);

			//Programa el objeto de usuario para el gate físico
			mutGate g = rx_focal_law_ivF1.ChannelAT.GatesHW(gate_programming);

			// The clamped and rounded sample positions are converted back to sound path, so the
			// user gate shows what was programmed. Worked example: 12.3 samples went out as 13, so
			// Start now reads SampleToSoundPath(13).
			soundPathStart = rx_focal_law_ivF1.ChannelAT.SampleToSoundPath(logicalGate.Start);
			soundPathEnd = rx_focal_law_ivF1.ChannelAT.SampleToSoundPath(logicalGate.End);

			g.EnableHW = logicalGate.Enable;
			g.EchoesNumber = logicalGate.NumberOfEchoes + 1;
			g.Start = soundPathStart;
			g.End = soundPathEnd;

			// Thresholds are written back by polarity: positive sets ±threshold, negative sets the
			// upper threshold to 0, and both sets the lower threshold to 0. Any other polarity
			// value leaves the thresholds and Polarity of g as they were.
			switch (logicalGate.Polarity)
			{
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
					g.UpperThreshold = logicalGate.Threshold;
					g.LowerThreshold = -logicalGate.Threshold;
					g.Polarity = mutGate.PolarityType.POSITIVE;
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
					g.UpperThreshold = 0.0;
					g.LowerThreshold = -logicalGate.Threshold;
					g.Polarity = mutGate.PolarityType.NEGATIVE;
					break;
				case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
					g.UpperThreshold = logicalGate.Threshold;
					g.LowerThreshold = 0.0;
					g.Polarity = mutGate.PolarityType.BOTH;
					break;
			}

			// When an FW channel exists, its gate copies the AT gate field by field, including
			// EnableSW, which this method never sets.
			if (rx_focal_law_ivF1.ChannelFW != null)
			{
				mutGate g2 = rx_focal_law_ivF1.ChannelFW.GatesHW(gate_programming);
				g2.EnableHW = g.EnableHW;
				g2.EnableSW = g.EnableSW;
				g2.EchoesNumber = g.EchoesNumber;
				g2.Start = g.Start;
				g2.End = g.End;
				g2.UpperThreshold = g.UpperThreshold;
				g2.LowerThreshold = g.LowerThreshold;
				g2.Polarity = g.Polarity;
			}

			// With ApplyToAllShots set, the already clamped logical gate is copied to the same
			// gate index in every other shot's law. The source law is skipped by reference
			// comparison, and the copied values need no further clamping.
			if (m_acquisition_manager.ApplyToAllShots)
			{
				foreach (mutShot shot in channel.Scan.Shots)
				{
					rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;
					ivFPA128MFocalLaw data_law = rx_focal_law_ivF1.FocalLaw;

					if (data_law != focalLaw)
					{
						//Elige el gate lógico
						ivF1Gate logicalGateAux = data_law.Gates[gate_programming];

						logicalGateAux.CalibrationEnable = logicalGate.CalibrationEnable;
						logicalGateAux.Threshold = logicalGate.Threshold;
						logicalGateAux.TOFMode = logicalGate.TOFMode;
						logicalGateAux.Start = logicalGate.Start;
						logicalGateAux.End = logicalGate.End;
						logicalGateAux.NumberOfEchoes = logicalGate.NumberOfEchoes;
						logicalGateAux.Enable = logicalGate.Enable;
						logicalGateAux.MSE = logicalGate.MSE;
						logicalGateAux.Polarity = logicalGate.Polarity;

						//Programa el gate lógico
						data_law.Program(logicalGateAux);

						//Programa el objeto de usuario para el gate físico
						g = rx_focal_law_ivF1.ChannelAT.GatesHW(gate_programming);

						// Each copied gate is converted back to sound path through its own shot's
						// AT channel, so shots with different sampling can show different
						// sound-path values.
						soundPathStart = rx_focal_law_ivF1.ChannelAT.SampleToSoundPath(logicalGateAux.Start);
						soundPathEnd = rx_focal_law_ivF1.ChannelAT.SampleToSoundPath(logicalGateAux.End);

						g.EnableHW = logicalGateAux.Enable;
						g.EchoesNumber = logicalGateAux.NumberOfEchoes + 1;
						g.Start = soundPathStart;
						g.End = soundPathEnd;

						// The switch uses the source gate's polarity, which was just copied into
						// logicalGateAux, so the chosen branch is the same.
						switch (logicalGate.Polarity)
						{
							case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
								g.UpperThreshold = logicalGateAux.Threshold;
								g.LowerThreshold = -logicalGateAux.Threshold;

								g.Polarity = mutGate.PolarityType.POSITIVE;
								break;
							case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
								g.UpperThreshold = 0.0;
								g.LowerThreshold = -logicalGateAux.Threshold;

								g.Polarity = mutGate.PolarityType.NEGATIVE;
								break;
							case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
								g.UpperThreshold = logicalGateAux.Threshold;
								g.LowerThreshold = 0.0;

								g.Polarity = mutGate.PolarityType.BOTH;
								break;
						}

						if (rx_focal_law_ivF1.ChannelFW != null)
						{
							mutGate g2 = rx_focal_law_ivF1.ChannelFW.GatesHW(gate_programming);
							g2.EnableHW = g.EnableHW;
							g2.EnableSW = g.EnableSW;
							g2.EchoesNumber = g.EchoesNumber;
							g2.Start = g.Start;
							g2.End = g.End;
							g2.UpperThreshold = g.UpperThreshold;
							g2.LowerThreshold = g.LowerThreshold;
							g2.Polarity = g.Polarity;
						}
					}
				}
			}
		}

		#endregion


		#region Private Other Methods
		/// <summary>
		/// Programa el perfil ASCAN para FPA128M
		/// </summary>
		private void ProgramASCANSettingFPA128M(
			ivF1PhysicalChannel channel,
			int shot_id)
		{
			// This method has no module-type check of its own, and the cast below requires an
			// FPA128M setting.
			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;
			ivFPA128MFocalLaw focalLaw = rx_focal_law_ivF1.FocalLaw;


			BlockWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectFW).ReconstructerManager);
			BlockWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectAT).ReconstructerManager);

			// The A-scan window is kept non-empty. Worked example: Start 500 with End 500 becomes
			// End 501.
			if (focalLaw.AcqASCAN.Start >= focalLaw.AcqASCAN.End)
			{
				focalLaw.AcqASCAN.End = focalLaw.AcqASCAN.Start + 1;
			}

			// The window is programmed before the post-trigger. The FW and AT fields are then
			// rebuilt from the setting, which recomputes the post-trigger shift in both logical
			// and physical gates.
			focalLaw.Program(focalLaw.AcqASCAN);
			focalLaw.ProgramPostTrigger(focalLaw.PostTrigger);

			//Reliquidación de desplazamiento post-trigger en gates lógicos y físicos
			rx_focal_law_ivF1.ChannelFW.UpateFieldFromSetting(true);
			rx_focal_law_ivF1.ChannelAT.UpateFieldFromSetting(true);





			// The DAC views are refreshed after the field update, so they follow the new field.
			rx_focal_law_ivF1.ChannelFW.UpdateDAC();
			rx_focal_law_ivF1.ChannelAT.UpdateDAC();

			// Frame definitions are rebuilt for the current calibration mode and then handed to
			// each reconstructor, so new frames use the new layout.
			rx_focal_law_ivF1.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			rx_focal_law_ivF1.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
			rx_focal_law_ivF1.ProjectAT.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectAT.MetaChannel);
			rx_focal_law_ivF1.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectFW.MetaChannel);

			// Time slots are resized while writes are still blocked.
			AutoAdjustTimeSlotsDuration(true);

			ReleaseWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectAT).ReconstructerManager);
			ReleaseWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectFW).ReconstructerManager);

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.RxTxChannel, shot_id);
		}



		#endregion


		#region Public API's
		/// <summary>
		/// Añade un punto a la DAC para FPA128M
		/// </summary>
		public void ProgramSettingFPA128MNewDACPoint(
			ivF1PhysicalChannel channel,
			ref WDACFPR8_POINT point,
			int focal_law_index)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[focal_law_index].FocalLawRX as ivF1FocalLaw;

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;
			ivFPA128MFocalLaw focalLaw = rx_focal_law_ivF1.FocalLaw;

			// A curve already holding 16 points silently ignores the add, with no notification.
			if (setting_rx.DAC.PointsNumber == 16)
			{
				return;
			}

			// A Time of 0 asks for automatic placement. The first point goes at 12 with gain 0.
			// Any later point goes 50 after the last one with the last point's gain. Example: a
			// last point at 1000 with gain 6 gives 1050 with gain 6. Because point is passed by
			// ref, the caller sees the chosen values.
			if (point.Time == 0)
			{
				if (setting_rx.DAC.PointsNumber == 0)
				{
					point.Time = 12;
					point.Gain = 0;
				}
				else
				{
					WDACFPR8_POINT point_aux = setting_rx.DAC.GetPoint(setting_rx.DAC.PointsNumber - 1);
					point.Time = point_aux.Time + 50;
					if (point.Time > 1048574)
					{
						point.Time = 1048574;
					}
					point.Gain = point_aux.Gain;
				}
			}

			// The whole DAC is programmed after the point is added. The curve belongs to the
			// shared setting, so the loop below refreshes the FW and AT DAC of every shot and
			// skips null channels.
			setting_rx.DAC.AddPoint(point, setting_rx);

			setting_rx.Program(setting_rx.DAC);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw data_law = shot.FocalLawRX as ivF1FocalLaw;

				if (data_law.ChannelFW != null)
					data_law.ChannelFW.UpdateDAC();

				if (data_law.ChannelAT != null)
					data_law.ChannelAT.UpdateDAC();
			}

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.LawProperties, focal_law_index);
		}

		/// <summary>
		/// Edita un punto de la DAC para FPA128M
		/// </summary>
		public bool ProgramSettingFPA128MEditDACPoint(
			ivF1PhysicalChannel channel,
			uint point_index,
			ref WDACFPR8_POINT point,
			int focal_law_index)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return false;
			}

			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[focal_law_index].FocalLawRX as ivF1FocalLaw;

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;
			ivFPA128MFocalLaw focalLaw = rx_focal_law_ivF1.FocalLaw;

			// If the point is rejected, the stored curve stays unchanged. Every shot's DAC view is
			// still refreshed and a notification is raised before the method returns false.
			if (!VerifyDACPoint(point_index, point, setting_rx))
			{
				foreach (mutShot shot in channel.Scan.Shots)
				{
					ivF1FocalLaw data_law = shot.FocalLawRX as ivF1FocalLaw;

					if (data_law.ChannelFW != null)
						data_law.ChannelFW.UpdateDAC();

					if (data_law.ChannelAT != null)
						data_law.ChannelAT.UpdateDAC();
				}

				//Lanza notificación
				OnActivePhysicalChannelPropertiesChanged(channel,
					ivPhysicalChannel.Changes.LawProperties, focal_law_index);

				return false;
			}

			// An accepted point replaces the one at point_index and is programmed as a whole DAC.
			setting_rx.DAC.SetPoint(point_index, point, setting_rx);

			setting_rx.Program(setting_rx.DAC);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw data_law = shot.FocalLawRX as ivF1FocalLaw;

				if (data_law.ChannelFW != null)
					data_law.ChannelFW.UpdateDAC();

				if (data_law.ChannelAT != null)
					data_law.ChannelAT.UpdateDAC();
			}
			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.LawProperties, focal_law_index);

			return true;
		}

		/// <summary>
		/// Comprueba que el punto DAC queda entre sus vecinos y dentro de rango
		/// </summary>
		private bool VerifyDACPoint(
			uint point_index,
			WDACFPR8_POINT point,
			ivSettingFPA128M setting_rx)
		{
			// Neighbours are found by index: the first point has no previous point and the last
			// has no next point.
			WDACFPR8_POINT prev_point = null;
			if (point_index > 0)
			{
				prev_point = setting_rx.DAC.GetPoint(point_index - 1);
			}

			WDACFPR8_POINT next_point = null;
			if (point_index < setting_rx.DAC.PointsNumber - 1)
			{
				next_point = setting_rx.DAC.GetPoint(point_index + 1);
			}

			// The first point may not come before 12, and the last may not come after 1000000. A
			// single point has neither neighbour, so both limits apply to it.
			if (prev_point == null && point.Time < 12)
			{
				return false;
			}

			if (next_point == null && point.Time > 1000000)
			{
				return false;
			}

			// An inner point must lie strictly between its neighbours. Worked example: with
			// neighbours at 100 and 200, 150 passes but 100 or 200 fails. Edge points are checked
			// only against their single neighbour.
			if (prev_point != null && next_point != null)
			{
				if (point.Time <= prev_point.Time || point.Time >= next_point.Time)
				{
					return false;
				}
			}
			if (prev_point != null && next_point == null)
			{
				if (point.Time <= prev_point.Time)
				{
					return false;
				}
			}
			if (prev_point == null && next_point != null)
			{
				if (point.Time >= next_point.Time)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Programa la DAC de referencia para FPA128M
		/// </summary>
		public bool ProgramSettingFPA128MDACReference(ivF1PhysicalChannel channel, int shot_id)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return false;
			}

			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;

			// The whole DAC is reprogrammed from the setting, and then every shot's FW and AT DAC
			// view is refreshed.
			setting_rx.Program(setting_rx.DAC);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw data_law = shot.FocalLawRX as ivF1FocalLaw;

				if (data_law.ChannelFW != null)
					data_law.ChannelFW.UpdateDAC();

				if (data_law.ChannelAT != null)
					data_law.ChannelAT.UpdateDAC();
			}
			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.LawProperties, shot_id);

			return true;
		}

		/// <summary>
		/// Programa la habilitación de la DAC para FPA128M
		/// </summary>
		public void ProgramSettingFPA128MDACEnable(ivF1PhysicalChannel channel, int shot_id)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;

			// The enable flag is not sent on its own; the whole DAC is reprogrammed from the
			// setting.
			setting_rx.Program(setting_rx.DAC);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw data_law = shot.FocalLawRX as ivF1FocalLaw;

				if (data_law.ChannelFW != null)
					data_law.ChannelFW.UpdateDAC();

				if (data_law.ChannelAT != null)
					data_law.ChannelAT.UpdateDAC();
			}
			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.LawProperties, shot_id);
		}

		/// <summary>
		/// Programa interface gate
		/// </summary>
		public void ProgramSettingFPA128MInterfaceGate(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;

			// Writes are blocked for every shot before any change and released only after all
			// shots are updated.
			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 =
				shot.FocalLawRX as ivF1FocalLaw;

				BlockWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectFW).ReconstructerManager);
				BlockWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectAT).ReconstructerManager);
			}

			// Start is kept in 0..999999 and End in 1..1000000, which leaves room for a one-unit
			// window at either edge. The threshold is kept in 0..100.
			if (setting_rx.InterfaceGate.Start < 0)
			{
				setting_rx.InterfaceGate.Start = 0;
			}
			if (setting_rx.InterfaceGate.Start > 999999)
			{
				setting_rx.InterfaceGate.Start = 999999;
			}
			if (setting_rx.InterfaceGate.End < 1)
			{
				setting_rx.InterfaceGate.End = 1;
			}
			if (setting_rx.InterfaceGate.End > 1000000)
			{
				setting_rx.InterfaceGate.End = 1000000;
			}
			if (setting_rx.InterfaceGate.Threshold < 0)
			{
				setting_rx.InterfaceGate.Threshold = 0;
			}
			if (setting_rx.InterfaceGate.Threshold > 100)
			{
				setting_rx.InterfaceGate.Threshold = 100;
			}

			// The interface polarity is checked against the signal mode after the limits are
			// clamped.
			setting_rx.CheckInterfacePolarityAccordingSignalMode();

			channel.HWInterfaceGateDetectedACK = true;

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;
				rx_focal_law_ivF1.InterfaceGate.EnableHW = setting_rx.InterfaceGate.Enable;
				double delta = rx_focal_law_ivF1.ChannelRAW.CalSoundPathResolution / rx_focal_law_ivF1.ChannelRAW.CurrentFactorCompression;
				double origin = rx_focal_law_ivF1.ChannelRAW.CalSoundPathOrigin;
				rx_focal_law_ivF1.UpdateInterfaceGate();

				//Reliquidación de desplazamiento post-trigger en gates lógicos y físicos
				rx_focal_law_ivF1.ChannelFW.UpateFieldFromSetting(true);
				rx_focal_law_ivF1.ChannelAT.UpateFieldFromSetting(true);

				rx_focal_law_ivF1.ChannelFW.UpdateDAC();
				rx_focal_law_ivF1.ChannelAT.UpdateDAC();
			}

			AutoAdjustTimeSlotsDuration(true);

			// Only the first shot's projects receive their meta channels again, and the count
			// check guards an empty scan.
			if (channel.Scan.Shots.Count > 0)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = channel.Scan.Shots[0].FocalLawRX as ivF1FocalLaw;
				rx_focal_law_ivF1.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectFW.MetaChannel);
				rx_focal_law_ivF1.ProjectAT.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectAT.MetaChannel);
			}

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 =
				shot.FocalLawRX as ivF1FocalLaw;

				ReleaseWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectFW).ReconstructerManager);
				ReleaseWriteFrames(((mutKernel.mutProject)rx_focal_law_ivF1.ProjectAT).ReconstructerManager);
			}

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.Sampling, -1);
		}

		/// <summary>
		/// Programa RAW
		/// </summary>
		public void ProgramSettingFPA128MFieldRAW(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;

			// Start is capped at 999999 and End at 1000000.
			if (setting_rx.RawSCAN.Start > 999999)
			{
				setting_rx.RawSCAN.Start = 999999;
			}
			if (setting_rx.RawSCAN.End > 1000000)
			{
				setting_rx.RawSCAN.End = 1000000;
			}
			if (setting_rx.RawSCAN.Start > setting_rx.RawSCAN.End)
			{
				// An inverted window pulls Start to one below End, or to 0 when End is 0. Worked
				// example: Start 800 with End 500 becomes 499.
				setting_rx.RawSCAN.Start = setting_rx.RawSCAN.End > 0 ? setting_rx.RawSCAN.End - 1 : 0;
				if (setting_rx.RawSCAN.Start < 0)
				{
					setting_rx.RawSCAN.Start = 0;
				}
			}
			// The compressed length is the window span, capped at 2048. Worked example: 100..600
			// gives 500, and 0..3000 gives 2048.
			if (setting_rx.RawSCAN.End - setting_rx.RawSCAN.Start > 2048)
				setting_rx.RawSCAN.LengthAfterCompression = 2048;
			else
				setting_rx.RawSCAN.LengthAfterCompression =
					setting_rx.RawSCAN.End - setting_rx.RawSCAN.Start;

			// For each shot, the RAW reconstructor is blocked before its field and frame
			// definition change. The setting is programmed once after the loop, and the shots are
			// released only after the time slots are resized.
			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				BlockWriteFrames(rx_focal_law_ivF1.ProjectRAW.ReconstructerManager);
				rx_focal_law_ivF1.ChannelRAW.UpateFieldFromSetting(true);
				rx_focal_law_ivF1.ProjectRAW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				rx_focal_law_ivF1.ProjectRAW.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectRAW.MetaChannel);
			}
			setting_rx.Program(setting_rx.RawSCAN);

			AutoAdjustTimeSlotsDuration(true);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				ReleaseWriteFrames(rx_focal_law_ivF1.ProjectRAW.ReconstructerManager);
			}

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.RxTxChannel, -1);


		}

		/// <summary>
		/// Programa RAW
		/// </summary>
		public void ProgramSettingFPA128MEnableRaw(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivSettingFPA128M setting_rx =
				(ivSettingFPA128M)channel.SettingRX;

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				BlockWriteFrames(rx_focal_law_ivF1.ProjectRAW.ReconstructerManager);
				// Each shot's RAW channel becomes active exactly when the shared RAW enable flag
				// is set.
				rx_focal_law_ivF1.ChannelRAW.Active = setting_rx.RawSCAN.Enable;
			}
			setting_rx.Program(setting_rx.RawSCAN);

			AutoAdjustTimeSlotsDuration(true);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				ReleaseWriteFrames(rx_focal_law_ivF1.ProjectRAW.ReconstructerManager);
			}

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.RxTxChannel, -1);
		}

		/// <summary>
		/// Programa ganancia
		/// </summary>
		public void ProgramSettingFPA128MGain(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivFPA128MFocalLaw focalLaw = channel.ActiveFocalLaw.FocalLaw;

			ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;



			// The gain is clamped to 0..1000 before it is programmed.
			if (setting_rx.Gain < 0)
			{
				setting_rx.Gain = 0;
			}
			if (setting_rx.Gain > 1000)
			{
				setting_rx.Gain = 1000;
			}

			setting_rx.ProgramGain(setting_rx.Gain);

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.ReceptionSettingControls, -1);
		}

		/// <summary>
		/// Programa ganancia digital
		/// </summary>
		public void ProgramSettingFPA128MDigitalGain(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;



			// The digital gain is clamped to 0..400.
			if (setting_rx.DigitalGain < 0)
			{
				setting_rx.DigitalGain = 0;
			}
			if (setting_rx.DigitalGain > 400)
			{
				setting_rx.DigitalGain = 400;
			}

			setting_rx.ProgramDigitalGain(setting_rx.DigitalGain);

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.ReceptionSettingControls, -1);
		}

		/// <summary>
		/// Programa mute
		/// </summary>
		public void ProgramSettingFPA128MMute(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;



			// The mute length is clamped to 1..1024, so it is never zero.
			if (setting_rx.Mute.Length < 1)
			{
				setting_rx.Mute.Length = 1;
			}
			if (setting_rx.Mute.Length > 1024)
			{
				setting_rx.Mute.Length = 1024;
			}

			setting_rx.Program(setting_rx.Mute);

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.ReceptionSettingControls, -1);
		}

		/// <summary>
		/// Programa ganancia de correccion
		/// </summary>
		public void ProgramFocalLawFPA128MCorrectionGain(
			ivF1PhysicalChannel channel,
			int shot_id)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivF1FocalLaw rx_focal_law_ivF1 =
				channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			ivFPA128MFocalLaw focalLaw = rx_focal_law_ivF1.FocalLaw;

			// Only an upper cap of 400 applies. The gain is programmed into this shot's law alone,
			// even though the notification passes -1.
			if (focalLaw.CorrectionGain > 400)
				focalLaw.CorrectionGain = 400;

			rx_focal_law_ivF1.FocalLaw.ProgramCorrectionGain(
				rx_focal_law_ivF1.FocalLaw.CorrectionGain);

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.ReceptionSettingControls, -1);
		}

		/// <summary>
		/// Programa el ancho de pulso
		/// </summary>
		public void ProgramSettingFPA128MPulseWidth(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingTX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}

			ivSettingFPA128M setting_tx = (ivSettingFPA128M)channel.SettingTX;

			// An odd width is lowered to the even value below it, for example 35 becomes 34. The
			// width is then clamped to 20..500, both of which are even.
			if (setting_tx.PulseWidth % 2 != 0)
				setting_tx.PulseWidth -= 1;

			if (setting_tx.PulseWidth < 20)
			{
				setting_tx.PulseWidth = 20;
			}
			if (setting_tx.PulseWidth > 500)
			{
				setting_tx.PulseWidth = 500;
			}

			Int32 rest_division = 0;
			// Integer halving and doubling give an even result. Worked example: 34 / 2 = 17, and
			// 17 * 2 = 34.
			int div = Math.DivRem((int)setting_tx.PulseWidth, 2, out rest_division);
			setting_tx.PulseWidth = (UInt32)(div * 2);

			setting_tx.ProgramPulseWidth(setting_tx.PulseWidth);

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.ReceptionSettingControls, 0);
		}

		/// <summary>
		/// Programa el preescaler de frecuencia
		/// </summary>
		public void ProgramSettingFPA128MFrequencyPreescaler(ivF1PhysicalChannel channel)
		{
			//Salvar si es FPA128M
			if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
			{
				return;
			}


			ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;

			// The prescaler is kept in 1..16.
			if (setting_rx.FrequencyPreescaler < 1)
			{
				setting_rx.FrequencyPreescaler = 1;
			}
			if (setting_rx.FrequencyPreescaler > 16)
			{
				setting_rx.FrequencyPreescaler = 16;
			}


			// The new sampling value is computed before the prescaler is programmed. It uses the
			// current frequency of the active law's FW channel. Worked example: prescaler 2 with
			// CurrentFrequency 1 gives 125 / 2 / 1 = 62.5.
			double digitalization_frequency = 125.0 / setting_rx.FrequencyPreescaler / channel.ActiveFocalLaw.ChannelFW.CurrentFrequency;


			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				// FW, RAW (where the law has one) and AT are all blocked, because the change in
				// sampling alters every frame.
				BlockWriteFrames(rx_focal_law_ivF1.ProjectFW.ReconstructerManager);
				if (rx_focal_law_ivF1.ProjectRAW != null)
					BlockWriteFrames(rx_focal_law_ivF1.ProjectRAW.ReconstructerManager);
				BlockWriteFrames(rx_focal_law_ivF1.ProjectAT.ReconstructerManager);
			}

			// The prescaler is programmed only after every shot's frames are blocked.
			setting_rx.ProgramFrequencyPreescaler(setting_rx.FrequencyPreescaler);

			// Each law first takes the new frequency and then reprograms its A-scan window. The
			// shared setting's frequency and DAC are updated after all laws.
			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				rx_focal_law_ivF1.FocalLaw.UpdateFrequencyProperties(digitalization_frequency);
				rx_focal_law_ivF1.FocalLaw.Program(rx_focal_law_ivF1.FocalLaw.AcqASCAN);
			}
			setting_rx.UpdateFrequencyProperties(digitalization_frequency);
			setting_rx.Program(setting_rx.DAC);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				// With the new sampling in place, every gate of every law is reprogrammed. The
				// fields, frame definitions and reconstructor meta channels are then rebuilt in
				// that order.
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw; for (int i = 0; i < rx_focal_law_ivF1.FocalLaw.Gates.Count; i++)
				{
					rx_focal_law_ivF1.FocalLaw.Program(rx_focal_law_ivF1.FocalLaw.Gates[i]);
				}
				rx_focal_law_ivF1.ChannelFW.UpateFieldFromSetting(true);
				rx_focal_law_ivF1.ChannelAT.UpateFieldFromSetting(true);
				rx_focal_law_ivF1.ProjectFW.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
				rx_focal_law_ivF1.ProjectAT.MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);


				rx_focal_law_ivF1.ProjectFW.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectFW.MetaChannel);
				rx_focal_law_ivF1.ProjectAT.ReconstructerManager.SetMetaChannel(rx_focal_law_ivF1.ProjectAT.MetaChannel);
			}

			AutoAdjustTimeSlotsDuration(true);

			foreach (mutShot shot in channel.Scan.Shots)
			{
				ivF1FocalLaw rx_focal_law_ivF1 = shot.FocalLawRX as ivF1FocalLaw;

				ReleaseWriteFrames(rx_focal_law_ivF1.ProjectFW.ReconstructerManager);
				if (rx_focal_law_ivF1.ProjectRAW != null)
					ReleaseWriteFrames(rx_focal_law_ivF1.ProjectRAW.ReconstructerManager);
				ReleaseWriteFrames(rx_focal_law_ivF1.ProjectAT.ReconstructerManager);
			}

			//Lanza notificación
			OnActivePhysicalChannelPropertiesChanged(channel,
				ivPhysicalChannel.Changes.RxTxChannel, -1);
		}
		#endregion
	}
}
