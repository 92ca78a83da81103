/*
 * Builds calibration reports, switches board trigger inputs and encoders, persists the SettingsUp
 * configuration, and runs AT-signal reads and two-echo calibration for this acquisition system.
 * Any change that touches frame layout follows one order. Frame writing is blocked on every
 * project's reconstructer manager, then the boards and channels are updated and frame definitions
 * rebuilt. Next, `m_wpc_provider` re-resolves identifiers, and writing is released last. Two-echo
 * calibration uses the same block-and-release pattern on the AT, FW and RAW projects of a focal
 * law, releasing them in a finally block. Default TX and RX values for a channel table are chosen
 * per module type, and unknown types throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using mutKernel;
using mutApplication;
using WivF1;
using ivKernel;
using F1Information;
using ivF1.LogicalSignals.Interfaces;

namespace ivF1
{
	public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
	{
		/// <summary>
		/// Builds a report with two fixed header nodes, then one node per physical channel. RX
		/// details are added according to the concrete type of SettingRX, and TX details are added
		/// in a separate pass according to SettingTX. The two passes are independent, so RX and TX
		/// entries can come from different setting types. A channel whose settings match none of
		/// the types still gets a node holding only its name.
		/// </summary>
		public override mutCalibrationReport CreateCalibrationReport()
		{
			mutCalibrationReport m_report = new mutCalibrationReport();
			m_report.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SUMIAD.ToString(), "SUMIAD" ) );
			m_report.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.F1.ToString(), "F1" ) );
			mutCalibrationReportNode node_channel;
			foreach ( ivF1PhysicalChannel phys_channel in PhysicalChannels )
			{
				node_channel = new mutCalibrationReportNode( CALIBRATION_REPORT_ID.CHANNEL.ToString(), phys_channel.Name );
				if ( phys_channel.SettingRX is ivSettingFPR8 )
				{
					ivSettingFPR8 setting = ( ivSettingFPR8 )phys_channel.SettingRX;
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RX.ToString(), setting.RX.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RXMODE.ToString(), setting.SignalMode.ToString() ) );
					// Sampling frequency is 125 divided by the preescaler, so a preescaler of 5
					// reports 25. Because 125.0 is a double, a zero preescaler produces an
					// infinity string rather than an exception.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SAMPFREQ.ToString(), ( 125.0 / setting.FrequencyPreescaler ).ToString() ) );
					// Gain and digital gain are stored in tenths, so a stored 125 is reported as
					// 12.5.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.GAIN.ToString(), ( setting.Gain / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.DIGITALGAIN.ToString(), ( setting.DigitalGain / 10.0 ).ToString() ) );
					// Maps PostRectifiedSmoothing from the range 1..100 onto 10.0..1.0, rounding
					// up to one decimal. A value of 1 gives ceil(100)/10 = 10. A value of 100
					// gives ceil(10)/10 = 1. A value of 50 gives 100 - 90*49/99 = 55.45, which
					// rounds up to 56 and reports as 5.6.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SMOOTHING.ToString(), ( Math.Ceiling( 100 - 90 * ( setting.PostRectifiedSmoothing - 1.0 ) / ( 100.0 - 1 ) ) / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODE8BITS.ToString(), setting.AcqASCAN.Mode8BitsOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODECOMPRESSION.ToString(), setting.AcqASCAN.CompressionOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANPREESCALER.ToString(), setting.AcqASCAN.Preescaler.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.MUTEENABLE.ToString(), setting.Mute.Enable.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.MUTELENGTH.ToString(), setting.Mute.Length.ToString() ) );
				} else if ( phys_channel.SettingRX is ivSettingFPR8A )
				{
					ivSettingFPR8A setting = ( ivSettingFPR8A )phys_channel.SettingRX;
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RX.ToString(), setting.RX.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RXMODE.ToString(), setting.SignalMode.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SAMPFREQ.ToString(), ( 125.0 / setting.FrequencyPreescaler ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.GAIN.ToString(), ( setting.Gain / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.DIGITALGAIN.ToString(), ( setting.DigitalGain / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SMOOTHING.ToString(), ( Math.Ceiling( 100 - 90 * ( setting.PostRectifiedSmoothing - 1.0 ) / ( 100.0 - 1 ) ) / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODE8BITS.ToString(), setting.AcqASCAN.Mode8BitsOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODECOMPRESSION.ToString(), setting.AcqASCAN.CompressionOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANPREESCALER.ToString(), setting.AcqASCAN.Preescaler.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.MUTEENABLE.ToString(), setting.Mute.Enable.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.MUTELENGTH.ToString(), setting.Mute.Length.ToString() ) );
				} else if ( phys_channel.SettingRX is ivSettingFTT2 )
				{
					ivSettingFTT2 setting = ( ivSettingFTT2 )phys_channel.SettingRX;
					// FTT2 reports no analog GAIN and no mute entries, only digital gain and the
					// A-scan fields.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RX.ToString(), setting.RX.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RXMODE.ToString(), setting.SignalMode.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SAMPFREQ.ToString(), ( 125.0 / setting.FrequencyPreescaler ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.DIGITALGAIN.ToString(), ( setting.DigitalGain / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SMOOTHING.ToString(), ( Math.Ceiling( 100 - 90 * ( setting.PostRectifiedSmoothing - 1.0 ) / ( 100.0 - 1 ) ) / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODE8BITS.ToString(), setting.AcqASCAN.Mode8BitsOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODECOMPRESSION.ToString(), setting.AcqASCAN.CompressionOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANPREESCALER.ToString(), setting.AcqASCAN.Preescaler.ToString() ) );
				} else if ( phys_channel.SettingRX is ivSettingFPRHF1 )
				{
					ivSettingFPRHF1 setting = ( ivSettingFPRHF1 )phys_channel.SettingRX;
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RX.ToString(), setting.RX.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.RXMODE.ToString(), setting.SignalMode.ToString() ) );
					// This module divides 2000 rather than 125 by its preescaler, so a preescaler
					// of 4 reports 500. It has no digital gain or mute entries.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SAMPFREQ.ToString(), ( 2000.0 / setting.FrequencyPreescaler ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.GAIN.ToString(), ( setting.Gain / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.SMOOTHING.ToString(), ( Math.Ceiling( 100 - 90 * ( setting.PostRectifiedSmoothing - 1.0 ) / ( 100.0 - 1 ) ) / 10.0 ).ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODE8BITS.ToString(), setting.AcqASCAN.Mode8BitsOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANMODECOMPRESSION.ToString(), setting.AcqASCAN.CompressionOn.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.ASCANPREESCALER.ToString(), setting.AcqASCAN.Preescaler.ToString() ) );
				} else if ( phys_channel.SettingRX is ivSettingFPA128M )
				{
					ivSettingFPA128M setting = ( ivSettingFPA128M )phys_channel.SettingRX;
					ivSettingFPA128M setting2 = ( ivSettingFPA128M )phys_channel.SettingTX;
				}
				if ( phys_channel.SettingTX is ivSettingFPR8 )
				{
					ivSettingFPR8 setting = ( ivSettingFPR8 )phys_channel.SettingTX;
					// TX entries are the transmitter index and the pulser voltage, which is read
					// from the module the setting belongs to, cast to that module's concrete type.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.TX.ToString(), setting.TX.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.PULSERVOLTAGE.ToString(), ( setting.F1Module as ivFPR8 ).PulserVoltage.ToString() ) );
				} else if ( phys_channel.SettingTX is ivSettingFPR8A )
				{
					ivSettingFPR8A setting = ( ivSettingFPR8A )phys_channel.SettingTX;
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.TX.ToString(), setting.TX.ToString() ) );
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.PULSERVOLTAGE.ToString(), ( setting.F1Module as ivFPR8A ).PulserVoltage.ToString() ) );
				} else if ( phys_channel.SettingTX is ivSettingFTT2 )
				{
					ivSettingFTT2 setting = ( ivSettingFTT2 )phys_channel.SettingTX;
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.TX.ToString(), setting.TX.ToString() ) );
					// FTT2 modules expose their voltage through PulserVoltageCpp instead of
					// PulserVoltage.
					node_channel.Add( new mutCalibrationReportNode( CALIBRATION_REPORT_ID.PULSERVOLTAGE.ToString(), ( setting.F1Module as ivFTT2 ).PulserVoltageCpp.ToString() ) );
				} else if ( phys_channel.SettingTX is ivSettingFPRHF1 )
				{
					ivSettingFPRHF1 setting = ( ivSettingFPRHF1 )phys_channel.SettingTX;
				} else if ( phys_channel.SettingTX is ivSettingFPA128M )
				{
					ivSettingFPA128M setting = ( ivSettingFPA128M )phys_channel.SettingTX;
				}
				// The channel node is added after both passes, so each physical channel yields
				// exactly one node.
				m_report.Add( node_channel );
			}


			return m_report;
		}
		#region Digital Inputs
		// Enables / disabled the digital inputs of the selected board
		public void EnableDigitalInputs( ivF1Module board, bool enable )
		{
			// Writing is blocked on every project before any of them is touched, and released only
			// at the very end. As a result, no project writes frames while frame definitions and
			// board programming are out of step.
			foreach ( mutAppProject project in m_acquisition_manager.AcquisitionProjects )
			{
				BlockWriteFrames( project.ReconstructerManager );// Blocks the writing of the frame
			}

			foreach ( mutAppProject project in m_acquisition_manager.AcquisitionProjects )
			{
				// Each channel refreshes its digital-input view first. The frame definition is
				// then rebuilt for the current calibration mode and handed back to the
				// reconstructer manager, so it decodes frames with the new layout.
				for ( int i = 0; i < project.MetaChannel.ChannelsCount(); i++ )
				{
					ivF1Channel channel = ( ivF1Channel )project.MetaChannel.Channels( i );
					channel.UpateDigitalInputs();
				}
				project.MetaChannel.UpdateFrameDefinition( m_acquisition_manager.CalibrationMode );
				project.ReconstructerManager.SetMetaChannel( project.MetaChannel );
			}
			// Identifiers are re-solved once, after all projects have new frame definitions.
			if ( m_wpc_provider != null )
			{
				m_wpc_provider.SolveIdentifiers();
			}
			// Only FSC and FMI12 boards are reprogrammed. For other module types, the frame
			// definitions are still rebuilt and writing released, but no board is programmed and
			// no change is raised.
			switch ( board.ModuleType )
			{
			case WF1_MODULE_TYPE.WF1_MODULE_FSC:
				ivFSC board1 = ( ivFSC )board;
				if ( enable )	// Si habilitar digs señales true
				{
					// Enabling writes TriggerSource into the trigger flags and programs the board
					// immediately.
					board1.MachineFrame.TriggerFlags = ( uint )TriggerSource;					// Se habilita este modo y configura la máscara de selección
					board1.Program( board1.MachineFrame );
				} else
				{
					// On disable, the trigger flags are cleared only when no encoder bit is set,
					// since active encoders still depend on them. With an encoder active, the
					// board is not reprogrammed at all.
					if ( board1.MachineFrame.EncoderMask == 0 )
					{
						board1.MachineFrame.TriggerFlags = 0;
						board1.Program( board1.MachineFrame );
					}
				}
				// Raises a PRFType change with no specific channel and index -1.
				OnActivePhysicalChannelPropertiesChanged( null, ivPhysicalChannel.Changes.PRFType, -1 );
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
				ivFMI12 board2 = ( ivFMI12 )board;
				if ( enable )	// Si habilitar digs señales true
				{
					board2.MachineFrame.TriggerFlags = ( uint )TriggerSource;					// Se habilita este modo y configura la máscara de selección
					board2.Program( board2.MachineFrame );
				} else
				{
					if ( board2.MachineFrame.EncoderMask == 0 )
					{
						board2.MachineFrame.TriggerFlags = 0;
						board2.Program( board2.MachineFrame );
					}
				}
				OnActivePhysicalChannelPropertiesChanged( null, ivPhysicalChannel.Changes.PRFType, -1 );
				break;
			}
			foreach ( mutAppProject project in m_acquisition_manager.AcquisitionProjects )
			{
				ReleaseWriteFrames( project.ReconstructerManager ); // Desbloquea escritura de reconstructor manager
			}
		}  //  End method EnableDigitalInputs
		#endregion
		// ////////////////////////////////////////////////////////////////////////////////////
		// Enables / disabled the selected encoder
		public void EnableEncoder( ivF1EncoderInBoard encoder, bool enable )
		{
			// Same blocking pattern as EnableDigitalInputs. Here the board is programmed before
			// the channel frame definitions are rebuilt.
			foreach ( mutAppProject project in m_acquisition_manager.AcquisitionProjects )
			{
				BlockWriteFrames( project.ReconstructerManager );// Blocks the writing of the frame
			}
			switch ( encoder.Board.ModuleType )
			{
			case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
				ivFMI12 board = ( ivFMI12 )encoder.Board;
				// Each encoder owns one bit of EncoderMask, chosen by its position in the board's
				// Encoders list. Index 2 gives 0x4, which enabling ORs in and disabling clears
				// with AND NOT.
				uint mask = 0x00000001;
				if ( enable )  // If habilitar encoder true
				{
					board.MachineFrame.EncoderMask |= mask << board.Encoders.IndexOf( encoder.Encoder );
				} else
				{
					board.MachineFrame.EncoderMask &= ~( mask << board.Encoders.IndexOf( encoder.Encoder ) );
				}
				// Any set bit keeps the trigger source active. With no encoder left, the flags are
				// cleared only if every digital input is also disabled; otherwise they stay as
				// they were.
				if ( board.MachineFrame.EncoderMask > 0 ) // Si alguno de los 8 canales están activos
				{
					board.MachineFrame.TriggerFlags = ( uint )TriggerSource;    // Se habilita este modo y configura la máscara de selección
				} else // si no está activo ningún encoder
				{
					// se comprueban los digitales
					int dig = 0;
					for ( int i = 0; i < board.DigitalInputs.Count; i++ )
					{
						if ( board.DigitalInputs[i].Enable )
							dig++;
					}
					if ( dig == 0 )
					{
						board.MachineFrame.TriggerFlags = 0;
					}

				}
				// The board is programmed with the updated frame before the encoder object's
				// Enable flag is changed.
				board.Program( board.MachineFrame );
				encoder.Encoder.Enable = enable;
				// Raises a SamplingType change, unlike the PRFType change raised for digital
				// inputs.
				OnActivePhysicalChannelPropertiesChanged( null, ivPhysicalChannel.Changes.SamplingType, -1 );
				break;

			// Identical to the FMI12 case, but for FSC boards.
			case WF1_MODULE_TYPE.WF1_MODULE_FSC:
				ivFSC board1 = ( ivFSC )encoder.Board;
				uint mask1 = 0x00000001;
				if ( enable )  // If habilitar encoder true
				{
					board1.MachineFrame.EncoderMask |= mask1 << board1.Encoders.IndexOf( encoder.Encoder );
				} else
				{
					board1.MachineFrame.EncoderMask &= ~( mask1 << board1.Encoders.IndexOf( encoder.Encoder ) );
				}
				if ( board1.MachineFrame.EncoderMask > 0 ) // Si alguno de los 8 canales están activos
				{
					board1.MachineFrame.TriggerFlags = ( uint )TriggerSource;    // Se habilita este modo y configura la máscara de selección
				} else // si no está activo ningún encoder
				{
					// se comprueban los digitales
					int dig = 0;
					for ( int i = 0; i < board1.DigitalInputs.Count; i++ )
					{
						if ( board1.DigitalInputs[i].Enable )
							dig++;
					}
					if ( dig == 0 )
					{
						board1.MachineFrame.TriggerFlags = 0;
					}

				}
				board1.Program( board1.MachineFrame );
				encoder.Encoder.Enable = enable;
				OnActivePhysicalChannelPropertiesChanged( null, ivPhysicalChannel.Changes.SamplingType, -1 );
				break;
			}

			foreach ( mutAppProject project in m_acquisition_manager.AcquisitionProjects )
			{
				// Channels refresh their encoder view only after the board has been programmed,
				// and then frame definitions are rebuilt for each project.
				for ( int i = 0; i < project.MetaChannel.ChannelsCount(); i++ )
				{
					ivF1Channel channel = ( ivF1Channel )project.MetaChannel.Channels( i );
					channel.UpateEncoders();
				}
				project.MetaChannel.UpdateFrameDefinition( m_acquisition_manager.CalibrationMode );
				project.ReconstructerManager.SetMetaChannel( project.MetaChannel );
			}
			// Identifiers are re-solved once, after every project has its new meta channel.
			if ( m_wpc_provider != null )
			{
				m_wpc_provider.SolveIdentifiers();
			}
			// Releases writing on every project blocked at the start of the method.
			foreach ( mutAppProject project in m_acquisition_manager.AcquisitionProjects )
			{
				ReleaseWriteFrames( project.ReconstructerManager );		// Desbloquea escritura de reconstructor manager
			}


			// After writing is released, the board is programmed again from the encoder mask
			// and digital inputs. Here a zero mask clears the trigger flags only when no digital
			// input is enabled.
			switch ( encoder.Board.ModuleType )
			{
			case WF1_MODULE_TYPE.WF1_MODULE_FSC:
				ivFSC board1 = ( ivFSC )encoder.Board;
				if ( board1.MachineFrame.EncoderMask > 0 ) // Si alguno de los 8 canales están activos 
				{
					board1.MachineFrame.TriggerFlags = ( uint )TriggerSource;    // Se habilita este modo y configura la máscara de selección
					board1.Program( board1.MachineFrame );
				} else // si no está activo ningún encoder
				{
					// Counts the enabled digital inputs. A non-zero count means the trigger flags
					// must stay set, so the board is left as programmed earlier.
					int dig = 0;
					for ( int i = 0; i < board1.DigitalInputs.Count; i++ )
					{
						if ( board1.DigitalInputs[i].Enable )
							dig++;
					}
					if ( dig == 0 )
					{
						board1.MachineFrame.TriggerFlags = 0;
						board1.Program( board1.MachineFrame );
					}
				}
				break;

			case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
				ivFMI12 board = ( ivFMI12 )encoder.Board;
				if ( board.MachineFrame.EncoderMask > 0 ) // Si alguno de los 8 canales están activos 
				{
					board.MachineFrame.TriggerFlags = ( uint )TriggerSource;    // Se habilita este modo y configura la máscara de selección
					board.Program( board.MachineFrame );
				} else // si no está activo ningún encoder
				{
					int dig = 0;
					for ( int i = 0; i < board.DigitalInputs.Count; i++ )
					{
						if ( board.DigitalInputs[i].Enable )
							dig++;
					}
					// The board is programmed again only when the flags are actually cleared here.
					if ( dig == 0 )
					{
						board.MachineFrame.TriggerFlags = 0;
						board.Program( ( ( ivFMI12 )encoder.Board ).MachineFrame );
					}
				}
				break;
			}

		} // End method EnableEncoder
		// Saves the setting configurations to the SettingsUp file
		public void SaveSettingsUp()
		{
			// The path is fixed under the Equipments folder of the startup directory. Each save
			// replaces the whole file.
			string SettingsUpFile = Application.StartupPath + "\\Equipments\\SettingsUp.setting";  // default SettingsUp.setting
			XmlDocument xml = new XmlDocument();
			// XmlDocument.Save with a file name writes in the encoding named in this declaration,
			// so the file is UTF-16.
			xml.AppendChild( xml.CreateXmlDeclaration( "1.0", "UTF-16", null ) );
			F1Configuration.ElectronicConfiguration.SerializeSettingsUp( xml, xml );
			xml.Normalize();
			xml.PreserveWhitespace = false;
			// Unlike LoadSettingsUp, this method catches nothing, so I/O errors reach the caller.
			xml.Save( SettingsUpFile );
		}
		public void LoadSettingsUp()
		{
			string SettingsUpFile = Application.StartupPath + "\\Equipments\\SettingsUp.setting";  // default SettingsUp.setting
			try
			{
				XmlDocument xml = new XmlDocument();
				// A missing file is not an error: nothing is loaded, nothing is logged, and the
				// configuration keeps its current values.
				if ( System.IO.File.Exists( SettingsUpFile ) )
				{
					xml.Load( SettingsUpFile );
					F1Configuration.ElectronicConfiguration.DeSerializeSettingsUp( xml );
				}
			} catch ( Exception )
			{
				// Any failure, whether reading XML or deserializing, is logged and swallowed, so
				// callers cannot tell it from success.
				mutLog.Add( mutLog.MessageTypes.Exception, "The SettingsUp.setting file can't be readed", mutLog.CategoryTypes.Equipment );
			}
		}
		// Method to clear all frame buffers
		public void FlushFramesBuffer()
		{
			mutLog.Add( mutLog.MessageTypes.Status, "ivF1: Flushing buffers", mutLog.CategoryTypes.Equipment );
			// Delegates directly to the wrapper; the log line records each flush request.
			m_wrapper.FlushFramesBuffer();
		}
		public override void GetATSignal( ivPhysicalChannel phys_channel, out List< mutEcho[] > signals_at, out List< uint > valid_values, int shot_id )
		{
			// The AT channel comes from the receive focal law of the requested shot. `shot_id`
			// must be a valid index into the scan's shots.
			ivF1FocalLaw focal_law = ( phys_channel as ivF1PhysicalChannel ).Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
			// Both outputs are set to null first, so each early return leaves them null.
			signals_at = null;
			valid_values = null;
			if ( focal_law == null )
			{
				mutLog.Add( mutLog.MessageTypes.Error, "GetATSignal: There is not focal law", mutLog.CategoryTypes.Equipment );
				return;
			}
			if ( focal_law.ProjectAT == null || focal_law.ProjectAT.ReconstructerManager == null || focal_law.ChannelAT == null )
			{
				mutLog.Add( mutLog.MessageTypes.Error, "GetATSignal: The focal law does not have AT channel", mutLog.CategoryTypes.Equipment );
				return;
			}
			if ( !( phys_channel is ivF1PhysicalChannel ) )
			{
				mutLog.Add( mutLog.MessageTypes.Error, "GetATSignal: No valid Physical Channel", mutLog.CategoryTypes.Equipment );	// "No valid Physical Channel"
				return;
			}
			bool result = false;
			int retrys = 0;
			// Polls up to 11 times, sleeping 150 ms after each failure. A complete miss blocks the
			// calling thread for about 1.65 seconds. Neither a timeout nor success is reported to
			// the caller, so callers must inspect the outputs themselves.
			do
			{
				// Asks the AT project's reconstructer for the current signals of this focal law's
				// AT channel.
				result = focal_law.ProjectAT.ReconstructerManager.GetSignalAT( focal_law.ChannelAT.Id, -1, out signals_at, out valid_values );
				if ( result )
					return;
				System.Threading.Thread.Sleep( 150 );
				retrys++;
				if ( retrys > 10 )
					return;
			} while ( !result );
		}

		/// <summary>
		/// Calibrates every pipeline of the shot's focal law (AT, FW and RAW) that has a project, a
		/// reconstructer manager and a channel. Each one is blocked and paused before it is
		/// changed. `material_speed` is passed by reference through the AT and FW calibrations, so
		/// a value updated by AT is the input seen by FW.
		/// </summary>
		public override bool CalibrateTwoEchoes( ref double material_speed, int gate, double distance, ivPhysicalChannel phys_channel, ivACQChannel.CALIBRATION_TECHNIQUE technique, mutEcho echo1, mutEcho echo2, int shot_id )
		{
			if ( !( phys_channel is ivF1PhysicalChannel ) )
			{
				mutLog.Add( mutLog.MessageTypes.Error, "Calibrating with two echoes: No valid Physical Channel", mutLog.CategoryTypes.Equipment );	// "No valid Physical Channel"
				return false;
			}
			ivF1PhysicalChannel ivf1_channel = ( phys_channel as ivF1PhysicalChannel );
			ivF1FocalLaw focal_law = ivf1_channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
			// The gate must be a valid hardware gate index of the AT channel and must hold at
			// least two echoes. Both echo positions are taken from that pair.
			if ( focal_law == null || focal_law.ChannelAT == null || gate < 0 || gate >= focal_law.ChannelAT.GatesHWCount || focal_law.ChannelAT.GatesHW( gate ).EchoesNumber < 2 )
			{
				mutLog.Add( mutLog.MessageTypes.Error, "Calibrating with two echoes: No valid Physical Channel", mutLog.CategoryTypes.Equipment );	// "No valid Physical Channel"
				return false;
			}
			bool result = false;
			try
			{
				if ( focal_law.ProjectAT != null && focal_law.ProjectAT.ReconstructerManager != null && focal_law.ChannelAT != null )
				{
					// Writes are blocked and the reconstructer paused before the calibration
					// technique is changed. This keeps frames from being processed under a
					// half-applied calibration.
					BlockWriteFrames( focal_law.ProjectAT.ReconstructerManager );	// Block writing of acquisition frames
					focal_law.ProjectAT.ReconstructerManager.Pause();               // The reconstructor works with the 2 channels simultaneously
					focal_law.ChannelAT.CalibrationTechnique = technique;
					focal_law.CalibrateTwoEchoesAT( ref material_speed, 0, distance, echo1.Sample, echo2.Sample );
				}
				if ( focal_law.ProjectFW != null && focal_law.ProjectFW.ReconstructerManager != null && focal_law.ChannelFW != null )
				{
					BlockWriteFrames( focal_law.ProjectFW.ReconstructerManager );	// Block writing of acquisition frames
					focal_law.ProjectFW.ReconstructerManager.Pause();               // The reconstructor works with the 2 channels simultaneously
					focal_law.ChannelFW.CalibrationTechnique = technique;
					focal_law.CalibrateTwoEchoesFW( ref material_speed, 0, distance, echo1.Sample, echo2.Sample );
				}
				if ( focal_law.ProjectRAW != null && focal_law.ProjectRAW.ReconstructerManager != null && focal_law.ChannelRAW != null )
				{
					BlockWriteFrames( focal_law.ProjectRAW.ReconstructerManager );	// Block writing of acquisition frames
					focal_law.ProjectRAW.ReconstructerManager.Pause();  //Pause the reconstructor for changes
					focal_law.ChannelRAW.CalibrationTechnique = technique;
					// The RAW calibration takes no material speed, only the distance and the two
					// echo sample positions.
					focal_law.CalibrateTwoEchoesRAW( 0, distance, echo1.Sample, echo2.Sample );
				}
				// `result` becomes true only when all calibrations return without throwing.
				result = true;
			} finally
			{
				// The finally block resumes and releases each project that has a reconstructer
				// manager, so pipelines are not left paused if a calibration throws.
				if ( focal_law.ProjectAT != null && focal_law.ProjectAT.ReconstructerManager != null )
				{
					focal_law.ProjectAT.ReconstructerManager.Resume();	// Resume the reconstructor
					ReleaseWriteFrames( focal_law.ProjectAT.ReconstructerManager );
				}
				if ( focal_law.ProjectFW != null && focal_law.ProjectFW.ReconstructerManager != null )
				{
					focal_law.ProjectFW.ReconstructerManager.Resume();	// Resume the reconstructor
					ReleaseWriteFrames( focal_law.ProjectFW.ReconstructerManager );
				}
				if ( focal_law.ProjectRAW != null && focal_law.ProjectRAW.ReconstructerManager != null )
				{
					focal_law.ProjectRAW.ReconstructerManager.Resume();     // Resume the reconstructor
					ReleaseWriteFrames( focal_law.ProjectRAW.ReconstructerManager );
				}
			}
			// This line is reached only on success. An exception propagates after the finally
			// block and leaves Calibrated and the change notification untouched.
			focal_law.Calibrated = result;
			// Raises a CalImpactPointApex_1Value change for this physical channel with index 0.
			OnActivePhysicalChannelPropertiesChanged( phys_channel, ivPhysicalChannel.Changes.CalImpactPointApex_1Value, 0 );
			return result;
		}

		/// <summary>
		/// Every supported module type gets a pulse width of 100. Any other module type throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void SetElectronicChannelDefaultTxValues( ivF1ChannelTable channel, WF1_MODULE_TYPE moduleType, uint? row )
		{
			switch ( moduleType )
			{
			case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
				channel.PulseWidth = 100;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
				channel.PulseWidth = 100;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
				channel.PulseWidth = 100;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
				channel.PulseWidth = 100;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
				channel.PulseWidth = 100;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// All supported module types default to RF signal mode, zero gain, A-scan acquisition only
		/// (AT, raw A-scan and monitor off). When a row is given, it becomes the time slot.
		/// </summary>
		public void SetElectronicChannelDefaultRxValues( ivF1ChannelTable channel, WF1_MODULE_TYPE moduleType, uint? row )
		{
			switch ( moduleType )
			{
			case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
				channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
				channel.Gain = 0;
				channel.Frequency = 125;
				channel.ACQAscan = true;
				channel.AT = false; channel.RawAscan = false;
				channel.Monitor = false;
				if ( row.HasValue )
					channel.TimeSlot = row.Value;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
				channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
				channel.Gain = 0;
				channel.Frequency = 125;
				channel.ACQAscan = true;
				channel.AT = false; channel.RawAscan = false;
				channel.Monitor = false;
				if ( row.HasValue )
					channel.TimeSlot = row.Value;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
				channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
				channel.Gain = 0;
				channel.Frequency = 125;
				channel.ACQAscan = true;
				channel.AT = false; channel.RawAscan = false;
				channel.Monitor = false;
				if ( row.HasValue )
					channel.TimeSlot = row.Value;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
				channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
				channel.Gain = 0;
				// FPRHF1 defaults to 2000 and the others to 125, the same bases the calibration
				// report divides by the preescaler.
				channel.Frequency = 2000;
				channel.ACQAscan = true;
				channel.AT = false; channel.RawAscan = false;
				channel.Monitor = false;
				if ( row.HasValue )
					channel.TimeSlot = row.Value;
				break;
			case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
				channel.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
				channel.Gain = 0;
				channel.Frequency = 125;
				channel.ACQAscan = true;
				channel.AT = false; channel.RawAscan = false;
				channel.Monitor = false;
				if ( row.HasValue )
					channel.TimeSlot = row.Value;
				break;
			// Unknown module types throw instead of leaving the channel partly initialised.
			default:
				throw new ArgumentOutOfRangeException();
			}
		}


	}  // End class
} // End namespace
