/*
 * Builds and programs the per-channel settings of FPR8A and FPR8 ultrasound acquisition modules.
 * CreateFPR8ASetting takes one channel-table row and either reuses the channel's existing RX or TX
 * setting or creates one. It fills in the setting's signal mode, frequency, gates and trigger
 * flags. It then ties FW, AT and RAW logical channels to their metachannels, shot and focal law,
 * and adds a new physical channel to the system list. The four ProgramSettingFPR8* methods each
 * follow the same sequence on an FPR8 setting: block frame writes on the project reconstructers,
 * clamp or adjust the A-scan or gate values, push them with Program, refresh the dependent channel
 * fields, release the frames, and raise a change notification.
 */
using System;
using System.Xml.Serialization;

using mutKernel;
using ivKernel;
using WutKernel;
using WivF1;
using ivF1.LogicalSignals.Interfaces;

namespace ivF1
{
  public partial class ivF1 : ivAcquisitionSystem, IivF1PhysicalSignalHighLevelStatusProvider
  {
    /// <summary>
    /// Returns the setting for one channel-table row. mode is a flag set, so RX and TX may both be
    /// present; most branches test only the RX flag, while attaching to the TX side also checks the
    /// TX flag. The created flag (set when nothing is reused) decides whether the calibration raw
    /// window, IIR defaults and iterative-filter repetitions are touched.
    /// </summary>
    private ivSetting CreateFPR8ASetting( ivF1ChannelTable channel, 
                                          ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger_source,
                                          ivTimeSlotF1 time_slot, 
                                          ivF1PhysicalChannel physical_channel, 
                                          ivFSC fsc, 
                                          ivF1MetaChannel metachannel_rf,
                                          ivF1MetaChannel metachannel_at,
                                          ivF1MetaChannel metachannel_raw,
                                          ivF1Configuration cfg,
                                          CreateSettingMode mode )
    {
      //-----------------------------------------------------------------
      ivSettingFPR8A setting = null;

      // A row that already has a channel reuses its RX setting (or its TX setting when RX is
      // absent). The `as` cast yields null when that setting is not an FPR8A, and that case falls
      // through to creating a new one.
      if( channel.Channel != null )
      {
        if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
        {
          setting = channel.Channel.SettingRX as ivSettingFPR8A;
        }
        else
        {
          setting = channel.Channel.SettingTX as ivSettingFPR8A;
        }
      }

      bool created = false;

      if( setting == null )
      {
        // A fresh setting is registered with the FSC before anything else refers to it.
        setting = new ivSettingFPR8A( m_driver );
        fsc.AddSetting( setting );

        created = true;
      }

      // Acquisition enables copy the table row only on the receive side; a TX-only setting has
      // every acquisition path switched off.
      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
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

      // The link is made in both directions: the time slot lists the setting and the setting
      // points back at the slot.
      time_slot.AddSetting( setting );
      setting.TimeSlot = time_slot;

      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        // The board is taken from the m_rx_tx entry indexed by the RX or TX number of the row,
        // depending on the mode.
        setting.F1Module = m_rx_tx[(int)channel.RX].Board;
        setting.ModuleId = m_rx_tx[(int)channel.RX].Board.Id;

      }
      else
      {
        setting.F1Module = m_rx_tx[(int)channel.TX].Board;
        setting.ModuleId = m_rx_tx[(int)channel.TX].Board.Id;
      }

      physical_channel.Name = channel.Label;

      // Both channel numbers are written in every mode, whichever board was chosen above.
      setting.RX = (uint)m_rx_tx[(int)channel.RX].Channel;
      setting.TX = (uint)m_rx_tx[(int)channel.TX].Channel;

      // The FPR8 signal mode of the table maps one-to-one onto the FPR8A enum; any other value
      // falls back to full-wave rectified.
      switch( channel.SignalMode)
      {
        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_NEGATIVE:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_POSITIVE:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE;
          break;

        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_TRUE_ENVELOPE:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE;
          break;

        default:
          setting.SignalMode = WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE;
          break;

      }

      setting.Gain = channel.Gain;
      setting.PulseWidth = channel.PulseWidth;

      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        // Calibration mode forces both A-scan paths on. A monitored channel also needs the
        // acquisition A-scan even when ACQAscan is off.
        setting.AcqASCAN.Enable = channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode;
        setting.RawSCAN.Enable = channel.RawAscan || m_acquisition_manager.CalibrationMode;
      }
      else
      {
        setting.AcqASCAN.Enable = false;
        setting.RawSCAN.Enable = false;
      }

      // Establishing frequency...
      //------------------------------------------------------
      if( channel.Frequency > 125.0 )
        channel.Frequency = 125.0;
      else if( channel.Frequency < 7.8125 )
        channel.Frequency = 7.8125;

      // The frequency is first clamped into [7.8125, 125] and written back to the table. The
      // prescaler is floor(125 / f): f = 125 gives 1, f = 10 gives floor(12.5) = 12, and f =
      // 7.8125 gives 16, so the value is always between 1 and 16.
      setting.FrequencyPreescaler = (uint)Math.Floor( 125.0 / channel.Frequency );
      // The three logarithmic modes use amplitude unit index 1 of the planning's measure units;
      // every other mode uses index 2.
      switch( channel.SignalMode )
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


      // Only a newly created setting takes the raw window from RawStart/RawEnd, so a reused
      // setting keeps its own window. The compressed length is capped at 2048: a window of
      // 100..1100 gives 1000, and 0..4000 gives 2048.
      if( m_acquisition_manager.CalibrationMode )
      {
        if( created )
        {
          setting.RawSCAN.Start = this.RawStart;
          setting.RawSCAN.End = this.RawEnd;

          if( this.RawEnd - this.RawStart < 2048 )
            setting.RawSCAN.LengthAfterCompression = this.RawEnd - this.RawStart;
          else
            setting.RawSCAN.LengthAfterCompression = 2048;
        }
      }

      // Set inside the gate loop whenever any gate ends up enabled; it later drives EnableUT and
      // the AT trigger flags.
      bool enableGates = false;


      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        // For each gate: with neither AT nor calibration mode, the gate is switched off. In
        // calibration mode, gates marked CalibrationEnable are switched on and the others are left
        // as they are. With AT on outside calibration, Enable is not touched.
        for( int i = 0; i < (int)setting.Gates.Count; ++i )
        {
          if( !channel.AT && !m_acquisition_manager.CalibrationMode)
          {
            if( setting.Gates[i].Enable )
            {
              setting.Gates[i].Enable = false;
            }
          }
          else if( m_acquisition_manager.CalibrationMode )
          {
            if( setting.Gates[i].CalibrationEnable )
            {
              setting.Gates[i].Enable = true;
            }
          }
          // Full-wave rectified is the only mode that gives BOTH polarity; every other mode,
          // including RF and rectified negative, gives a positive gate.
          switch( setting.SignalMode )
          {
            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RF:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_POSITIVE:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_NEGATIVE:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
              break;


            case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_TRUE_ENVELOPE:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

            default:
              setting.Gates[i].Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE;
              break;

          }

          if( setting.Gates[i].Enable )
          {
            enableGates = true;
          }
        }
      }

      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        // The UT frame is enabled whenever the A-scan is acquired; otherwise it is enabled only if
        // at least one gate survived the loop.
        setting.UTFrame.EnableUT =  setting.AcqASCAN.Enable ?  true : enableGates;
        setting.UTFrame.EnableRAW = setting.RawSCAN.Enable;
      }
      else
      {
        enableGates = false;
        setting.UTFrame.EnableUT = false;
        setting.UTFrame.EnableRAW = false;
      }

      // A-scan trigger on RX: in calibration mode, trigger_source alone; for a monitored channel,
      // PRF2 alone; otherwise trigger_source plus PRF2 when the A-scan is enabled, or no flags at
      // all. TX always gets 0.
      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        if( m_acquisition_manager.CalibrationMode )
        {
          setting.UTFrame.AcqAscanTriggerFlags = trigger_source;
        }
        else if( channel.Monitor )
        {
          setting.UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
        }
        else
        {
            if (setting.AcqASCAN.Enable)
          setting.UTFrame.AcqAscanTriggerFlags = trigger_source | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
            else
          setting.UTFrame.AcqAscanTriggerFlags = 0;
        }
      }
      else
      {
        setting.UTFrame.AcqAscanTriggerFlags = 0;
      }


      // The AT trigger is trigger_source in calibration mode or when any gate is enabled, and 0
      // otherwise, including for TX.
      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        if( m_acquisition_manager.CalibrationMode )
        {
          setting.UTFrame.ATTriggerFlags = trigger_source;
        }
        else if( enableGates )
        {
          setting.UTFrame.ATTriggerFlags = trigger_source;
        }
        else
        {
            setting.UTFrame.ATTriggerFlags = 0;
        }
      }
      else
      {
        setting.UTFrame.ATTriggerFlags = 0;
      }



      // The raw trigger is trigger_source only in RX calibration mode; in every other case, TX
      // included, it is PRF2.
      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        if( m_acquisition_manager.CalibrationMode )
        {
          setting.UTFrame.RawAscanTriggerFlags = trigger_source;
        }
        else
        {
          setting.UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
        }
      }
      else
      {
        setting.UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
      }

      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        // A reused setting with the iterative filter on needs Order − 1 extra repetitions. The
        // slot is only ever raised: with Order 4, a slot at 1 becomes 3, and a slot at 5 stays 5.
        if( !created && setting.IterativeFilter.Enable )
        {
          int repetitions = (int)setting.IterativeFilter.Order - 1;
          if( time_slot.Repetitions < repetitions )
            time_slot.Repetitions = repetitions;
        }

        if( created )
        {
          setting.IIRFilter.Narrow = false;
          // The central frequency is 1000 / (2 × PulseWidth), truncated: a PulseWidth of 50 gives
          // 10, and 30 gives 16.
          setting.IIRFilter.CentralFrequency = (int)( 1000.0 / ( 2.0 * channel.PulseWidth ) );
        }
      }

      // TXOn is cleared first so that only a call carrying the TX flag leaves it on; the same
      // flags decide which side of the physical channel holds the setting.
      setting.TXOn = false;

      if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
      {
        physical_channel.SettingRX = setting;
      }

      if( ( mode & CreateSettingMode.TX ) == CreateSettingMode.TX )
      {
        setting.TXOn = true;
        physical_channel.SettingTX = setting;
      }

      // The direct cast throws if the board is not an ivFPR8A. Every digital input of the board is
      // then switched on.
      ivFPR8A module = (ivFPR8A)setting.F1Module;

      foreach( ivF1DigitalInput input in module.DigitalInputs )
      {
        if( !input.Enable )
          input.Enable = true;
      }
      //-----------------------------------------------------------------
      ivF1Channel chFW = null;
      ivF1Channel chAT = null;
      ivF1Channel chRAW = null;

      // These flags tell UpatePropertiesFromSettings whether each logical channel is new. They
      // start true and become false when the row already has a channel whose active focal law
      // supplies them.
      bool m_bNewChannelFW = true;
      bool m_bNewChannelAT = true;
      bool m_bNewChannelRAW = true;

      {
        ivF1FocalLaw focal = null;

        if( channel.Channel != null )
        {
          // The existing channel's active focal law is read without a null check and supplies the
          // FW, AT and RAW channels to reuse.
          focal = channel.Channel.ActiveFocalLaw;

          chFW = focal.ChannelFW;
          chAT = focal.ChannelAT;
          chRAW = focal.ChannelRAW;

          m_bNewChannelFW = false;
          m_bNewChannelAT = false;
          m_bNewChannelRAW = false;
        }
        //-----------------------------------------------------------------
        if( channel.ACQAscan || channel.Monitor || m_acquisition_manager.CalibrationMode )
        {
          // On RX, a missing FW channel is registered in the metachannel under the physical
          // channel's name and tagged FW, while an existing one is added back to the metachannel.
          // In TX-only mode chFW can remain null here.
          setting.MetachannelFW = metachannel_rf;

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            if( chFW == null )
            {
              chFW = (ivF1Channel)RegisterChannel( setting.MetachannelFW, physical_channel.Name );
              chFW.Technique = mutKernel.TechniqueType.FW;
              m_bNewChannelFW = true;
            }
            else
            {
              setting.MetachannelFW.ChannelsAdd( chFW );
              m_bNewChannelFW = false;
            }

            // The ID is the channel's position in the metachannel's list, so it depends on the
            // order in which channels were added.
            chFW.ID = (uint)setting.MetachannelFW.ChannelsList().IndexOf( chFW );
            chFW.SettingRX = setting;
          }

          setting.ChannelFW = chFW;

          if( ( mode & CreateSettingMode.TX ) == CreateSettingMode.TX )
          {
            chFW.SettingTX = setting;
          }

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            // Encoders and digital inputs are cleared before being re-added, so repeated calls
            // rebuild the lists rather than appending to them. Six virtual encoders are set only
            // when m_wpc_provider exists.
            chFW.ClearEncoders();

            foreach( ivF1EncoderInBoard encoder in m_encoders )
              chFW.AddEncoder( encoder );

            chFW.ClearVirtualEncoders();

            if( m_wpc_provider != null )
              chFW.VirtualEncoders = 6;

            chFW.ClearDigitalInputs();

            foreach( ivF1DigitalInputInBoard input in m_digital_inputs )
              chFW.AddDigitalInput( input );

            // The new-channel flag chosen above is passed here together with the calibration mode.
            chFW.UpatePropertiesFromSettings( m_factory_object, m_acquisition_manager.CalibrationMode, m_bNewChannelFW);

            chFW.Enable = true;
            chFW.Monitor = channel.Monitor;
          }
        }
        else if( chFW != null )
        {
          // When FW is not wanted, the channel is disabled but kept, both on the setting and in
          // chFW, so the focal law below still references it.
          setting.ChannelFW = chFW;
          chFW.Enable = false;
          chFW.Monitor = channel.Monitor;
        }

        //-----------------------------------------------------------------
        if( channel.AT || m_acquisition_manager.CalibrationMode )
        {
          // AT follows the same register-or-re-add pattern as FW, with the RX and TX settings
          // attached separately by flag.
          setting.MetachannelAT = metachannel_at;

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            if( chAT == null )
            {
              chAT = (ivF1Channel)RegisterChannel( setting.MetachannelAT, physical_channel.Name );
              chAT.Technique = mutKernel.TechniqueType.AT;
              m_bNewChannelAT = true;
            }
            else
            {
              setting.MetachannelAT.ChannelsAdd( chAT );
              m_bNewChannelAT = false;
            }

            chAT.ID = (uint)setting.MetachannelAT.ChannelsList().IndexOf( chAT );
          }

          setting.ChannelAT = chAT;

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            chAT.SettingRX = setting;
          }

          if( ( mode & CreateSettingMode.TX ) == CreateSettingMode.TX )
          {
            chAT.SettingTX = setting;
          }

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            chAT.ClearEncoders();

            foreach( ivF1EncoderInBoard encoder in m_encoders )
              chAT.AddEncoder( encoder );

            chAT.ClearVirtualEncoders();

            if( m_wpc_provider != null )
              chAT.VirtualEncoders = 6;

            chAT.ClearDigitalInputs();

            foreach( ivF1DigitalInputInBoard input in m_digital_inputs )
              chAT.AddDigitalInput( input );

            chAT.UpatePropertiesFromSettings( m_factory_object, m_acquisition_manager.CalibrationMode, m_bNewChannelAT );

            chAT.Enable = true;
          }
        }
        else if( chAT != null )
        {
          // A disabled AT channel stays on the setting, but the local is nulled, so the focal
          // law's ChannelAT becomes null below.
          chAT.Enable = false;
          setting.ChannelAT = chAT;
          chAT = null;
        }

        //-----------------------------------------------------------------
        if( channel.RawAscan || m_acquisition_manager.CalibrationMode )
        {
          // RAW follows the same pattern as AT.
          setting.MetachannelRAW = metachannel_raw;

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            if( chRAW == null )
            {
              chRAW = (ivF1Channel)RegisterChannel( setting.MetachannelRAW, physical_channel.Name );
              chRAW.Technique = mutKernel.TechniqueType.RAW;
              m_bNewChannelRAW = true;
            }
            else
            {
              setting.MetachannelRAW.ChannelsAdd( chRAW );
              m_bNewChannelRAW = false;
            }

            chRAW.ID = (uint)setting.MetachannelRAW.ChannelsList().IndexOf( chRAW );
          }

          setting.ChannelRAW = chRAW;

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            chRAW.SettingRX = setting;
          }

          if( ( mode & CreateSettingMode.TX ) == CreateSettingMode.TX )
          {
            chRAW.SettingTX = setting;
          }

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            chRAW.ClearEncoders();

            foreach( ivF1EncoderInBoard encoder in m_encoders )
              chRAW.AddEncoder( encoder );

            chRAW.ClearVirtualEncoders();

            if( m_wpc_provider != null )
              chRAW.VirtualEncoders = 6;

            chRAW.ClearDigitalInputs();

            foreach( ivF1DigitalInputInBoard input in m_digital_inputs )
              chRAW.AddDigitalInput( input );

            chRAW.UpatePropertiesFromSettings( m_factory_object, m_acquisition_manager.CalibrationMode, m_bNewChannelRAW );

            chRAW.Enable = true;
          }
        }
        else if( chRAW != null )
        {
          // As with AT: the disabled RAW channel stays on the setting, but the focal law loses it.
          setting.ChannelRAW = chRAW;
          chRAW.Enable = false;
          chRAW = null;
        }


        //-----------------------------------------------------------------
        {
          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            // A physical channel with no shots gets one with a new RX focal law and no TX focal
            // law, so Shots[0] can be read below.
            if( physical_channel.Scan.Shots.Count == 0 )
            {
              ivF1FocalLaw fw_lw = new ivF1FocalLaw();
              mutShot scan = new mutShot();
              scan.FocalLawRX = fw_lw;
              scan.FocalLawTX = null;
              physical_channel.Scan.Shots.Add( scan );
            }
          }


          focal = physical_channel.ActiveFocalLaw;

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            // A null metachannel, or a project that is not an mutAppProject, leaves the
            // corresponding focal project null.
            if( metachannel_rf != null )
              focal.ProjectFW = metachannel_rf.Project as mutApplication.mutAppProject;
            else
              focal.ProjectFW = null;

            if( metachannel_at != null )
              focal.ProjectAT = metachannel_at.Project as mutApplication.mutAppProject;
            else
              focal.ProjectAT = null;

            if( metachannel_raw != null )
              focal.ProjectRAW = metachannel_raw.Project as mutApplication.mutAppProject;
            else
              focal.ProjectRAW = null;

            focal.ChannelFW = chFW;
            focal.ChannelAT = chAT;
            focal.ChannelRAW = chRAW;

            // Every logical channel present is bound to the first shot.
            if( chFW != null )
              chFW.Shot = physical_channel.Scan.Shots[0];

            if( chAT != null )
              chAT.Shot = physical_channel.Scan.Shots[0];

            if( chRAW != null )
              chRAW.Shot = physical_channel.Scan.Shots[0];

            focal.SettingRX = physical_channel.SettingRX;
          }

          if( ( mode & CreateSettingMode.TX ) == CreateSettingMode.TX )
          {
            focal.SettingTX = physical_channel.SettingTX;
          }

          // These are called after the channels, projects and settings are assigned, so they see
          // the final state.
          focal.UpdateChannelsProjects();
          focal.UpdateProperties();

          if( ( mode & CreateSettingMode.RX ) == CreateSettingMode.RX )
          {
            // A row without an existing channel adds its physical channel to the list only on RX
            // and only if at least one logical channel exists. The ID is the count before adding:
            // with 3 channels listed, the new one gets ID 3.
            if( chFW != null || chAT != null || chRAW != null )
            {
              if( channel.Channel == null )
              {
                physical_channel.Name = channel.Label;
                physical_channel.ID = (uint)m_physical_channels.Count;

                m_physical_channels.Add( physical_channel );
              }
            }
          }
        }
      }

      // This is the reused or newly created setting, now attached to the time slot and the
      // physical channel.
      return setting;
    }



    /// <summary>
    /// Has no effect unless the RX board is an FPR8. When 8-bit mode and compression are both on,
    /// 8-bit wins: compression is switched off and the prescaler reset to 1. Frames on both the FW
    /// and AT reconstructers are held while the fields, FW frame definition and hardware are
    /// updated, and a Calibration change is reported at the end.
    /// </summary>
    public void ProgramSettingFPR8ACQ8BitsMode(ivF1PhysicalChannel channel)
    {
        if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
          return;

        ivF1FocalLaw focal = (ivF1FocalLaw)channel.ActiveFocalLaw;
        ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

        // Each BlockWriteFrames here is paired with a ReleaseWriteFrames at the end of the method.
        // Both projects are cast directly, so a null FW or AT project throws.
        BlockWriteFrames( ( (mutProject)focal.ProjectFW ).ReconstructerManager );
        BlockWriteFrames( ( (mutProject)focal.ProjectAT ).ReconstructerManager );

        if (setting.AcqASCAN.Mode8BitsOn && setting.AcqASCAN.CompressionOn)
        {
          setting.AcqASCAN.CompressionOn = false;
          setting.AcqASCAN.Preescaler = 1;
        }

        //-----------------------------------------------------------

        ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
        ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);

        ((mutProject)focal.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
        ((mutProject)focal.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal.ProjectFW).MetaChannel);

        //-----------------------------------------------------------

        setting.Program(setting.AcqASCAN);
        //-----------------------------------------------------------

        ReleaseWriteFrames( ( (mutProject)focal.ProjectFW ).ReconstructerManager );
        // Released in the same order they were blocked.
        ReleaseWriteFrames( ( (mutProject)focal.ProjectAT ).ReconstructerManager );

        OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Calibration, 0);
    }

    /// <summary>
    /// Has no effect unless the RX board is an FPR8. After this method, compression and 8-bit mode
    /// are never both on. Only the FW reconstructer is blocked, and Program runs before the channel
    /// fields and the frame definition are refreshed.
    /// </summary>
    public void ProgramSettingFPR8ACQCompressMode(ivF1PhysicalChannel channel)
    {
      if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
        return;

      ivF1FocalLaw focal = (ivF1FocalLaw)channel.ActiveFocalLaw;
      ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

      BlockWriteFrames( ( (mutProject)focal.ProjectFW ).ReconstructerManager );

      // With compression off, the prescaler returns to 1.
      if (!setting.AcqASCAN.CompressionOn)
      {
        setting.AcqASCAN.Preescaler = 1;
        setting.AcqASCAN.Mode8BitsOn = false;
      }

      // Compression needs a prescaler of at least 2: 1 or 0 becomes 2, while 5 is kept.
      if (setting.AcqASCAN.CompressionOn && setting.AcqASCAN.Preescaler <= 1)
      {
        setting.AcqASCAN.Preescaler = 2;
      }

      if (setting.AcqASCAN.CompressionOn)
      {
        setting.AcqASCAN.Mode8BitsOn = false;
      }


      //-----------------------------------------------------------

      setting.Program(setting.AcqASCAN);
      //-----------------------------------------------------------
      ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);
      ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);

      ((mutProject)focal.ProjectFW).MetaChannel.UpdateFrameDefinition(m_acquisition_manager.CalibrationMode);
      ((mutProject)focal.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal.ProjectFW).MetaChannel);

      ReleaseWriteFrames( ( (mutProject)focal.ProjectFW ).ReconstructerManager );
      
      // Reported as a Calibration change, the same kind as the other A-scan programming methods.
      OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Calibration, 0);
    }

    /// <summary>
    /// Has no effect unless the RX board is an FPR8. The prescaler is clamped to 2..64 with
    /// compression and to 1..64 without: 100 becomes 64, and 0 becomes 2 or 1. The RAW channel is
    /// refreshed only if present, the FW and AT DACs are updated, and the time slot durations are
    /// readjusted after programming.
    /// </summary>
    public void ProgramSettingFPR8PreescalerACQ(ivF1PhysicalChannel channel)
    {
        if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
          return;

        ivF1FocalLaw focal = (ivF1FocalLaw)channel.ActiveFocalLaw;
        ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

        BlockWriteFrames( ( (mutProject)focal.ProjectFW ).ReconstructerManager );
        BlockWriteFrames( ( (mutProject)focal.ProjectAT ).ReconstructerManager );

        if (setting.AcqASCAN.CompressionOn)
        {
          if (setting.AcqASCAN.Preescaler < 2) setting.AcqASCAN.Preescaler = 2;
          if (setting.AcqASCAN.Preescaler > 64) setting.AcqASCAN.Preescaler = 64;
        }
        else
        {
          if (setting.AcqASCAN.Preescaler < 1) setting.AcqASCAN.Preescaler = 1;
          if (setting.AcqASCAN.Preescaler > 64) setting.AcqASCAN.Preescaler = 64;
        }
        //-----------------------------------------------------------

        ((ivF1Channel)setting.ChannelFW).UpateFieldFromSetting(true);

        ((mutProject)focal.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal.ProjectFW).MetaChannel);


        //-----------------------------------------------------------
        if (setting.ChannelRAW != null) ((ivF1Channel)setting.ChannelRAW).UpateFieldFromSetting(true);
        ((ivF1Channel)setting.ChannelAT).UpateFieldFromSetting(true);

        //-----------------------------------------------------------
        ((ivF1Channel)setting.ChannelFW).UpdateDAC();
        ((ivF1Channel)setting.ChannelAT).UpdateDAC();

        //-----------------------------------------------------------
        setting.Program(setting.AcqASCAN);
        //-----------------------------------------------------------

        this.AutoAdjustTimeSlotsDuration(true);

        // Released in the reverse order of blocking.
        ReleaseWriteFrames( ( (mutProject)focal.ProjectAT ).ReconstructerManager );
        ReleaseWriteFrames( ( (mutProject)focal.ProjectFW ).ReconstructerManager );

        OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Calibration, 0);
    }

    /// <summary>
    /// Has no effect unless the RX board is an FPR8. The method clamps the gate in place, programs
    /// it, and on success mirrors it onto the AT hardware gate at gate_index and onto the FW gate
    /// when FW exists. The FW project is reached with null-conditional access, so the method also
    /// runs when it is absent.
    /// </summary>
    public void ProgramSettingFPR8Gate(ivF1PhysicalChannel channel, ivF1Gate gate, int gate_index)
    {
        if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
          return;

        ivF1FocalLaw focal = (ivF1FocalLaw)channel.ActiveFocalLaw;
        ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;

        BlockWriteFrames( ( (mutProject)focal.ProjectAT ).ReconstructerManager );
        BlockWriteFrames( ( (mutProject)focal.ProjectFW )?.ReconstructerManager );

        // The number of echoes is kept within 1..8.
        if( gate.NumberOfEchoes > 8 )
          gate.NumberOfEchoes = 8;

        if( gate.NumberOfEchoes < 1 )
          gate.NumberOfEchoes = 1;

        // Start is clamped to 0..32766 and End to 1..32767. A start beyond the end is not swapped;
        // the gate is disabled instead.
        if (gate.Start < 0)
          gate.Start = 0;


        if (gate.Start > 32766)
          gate.Start = 32766;

        if (gate.End < 1)
          gate.End = 1;

        if (gate.End > 32767)
          gate.End = 32767;

        if (gate.Start > gate.End)
          gate.Enable = false;

        // Threshold is kept within 1..100 and MSE within 2..64.
        if (gate.Threshold <= 0)
          gate.Threshold = 1;

        if (gate.Threshold > 100)
          gate.Threshold = 100;

        if (gate.MSE < 2)
          gate.MSE = 2;

        if (gate.MSE > 64)
          gate.MSE = 64;

        //Preprograming calibration gates activation
        //Change every gate activation during calibration is a lot much time expensive
        gate.CalibrationEnable = gate.Enable;

        // The display gates are updated only when Program reports success; otherwise they keep
        // their previous values.
        if (setting.Program(gate))
        {
          mutGate realGate = focal.ChannelAT.GatesHW(gate_index);

          // Gate limits are in samples on the hardware side. The display gates use sound-path
          // units converted through the AT channel, with the post-trigger shift the caller took
          // off (none with the interface gate on) added back.
          double post_trigger_shift = setting.InterfaceGate.Enable ? 0 : setting.PostTrigger * (2.0 / setting.FrequencyPreescaler);
          // For example, PostTrigger 100 with FrequencyPreescaler 4 adds 100 × 0.5 = 50 samples
          // before the conversion.
          double start = focal.ChannelAT.SampleToSoundPath(gate.Start + post_trigger_shift);
          double end = focal.ChannelAT.SampleToSoundPath(gate.End + post_trigger_shift);

          realGate.EnableHW = gate.Enable;
          // The echo count is stored one higher than the hardware value: 8 becomes 9.
          realGate.EchoesNumber = gate.NumberOfEchoes + 1;
          realGate.Start = start;
          realGate.End = end;

          // Thresholds are mirrored to match the polarity: threshold 40 gives +40/−40 for BOTH,
          // 0/−40 for NEGATIVE and +40/0 for POSITIVE.
          switch (gate.Polarity)
          {
            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
              realGate.UpperThreshold = gate.Threshold;
              realGate.LowerThreshold = -gate.Threshold;
              realGate.Polarity = mutGate.PolarityType.BOTH;
              break;

            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
              realGate.UpperThreshold = 0;
              realGate.LowerThreshold = -gate.Threshold;
              realGate.Polarity = mutGate.PolarityType.NEGATIVE;
              break;

            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
              realGate.UpperThreshold = gate.Threshold;
              realGate.LowerThreshold = 0;
              realGate.Polarity = mutGate.PolarityType.POSITIVE;
              break;
          }

          // The FW gate copies every value from the AT gate, including the EnableSW flag the AT
          // gate already had.
          if (focal.ChannelFW != null)
          {
            mutGate virtualGate = focal.ChannelFW.GatesHW(gate_index);

            virtualGate.EnableHW = realGate.EnableHW;
            virtualGate.EnableSW = realGate.EnableSW;
            virtualGate.EchoesNumber = realGate.EchoesNumber;
            virtualGate.Start = realGate.Start;
            virtualGate.End = realGate.End;
            virtualGate.UpperThreshold = realGate.UpperThreshold;
            virtualGate.LowerThreshold = realGate.LowerThreshold;
            virtualGate.Polarity = realGate.Polarity;
          }

          // The AT gate field and both reconstructers are refreshed only after both gates hold
          // their final values.
          focal.ChannelAT.UpdateGatesField( true);

          ((mutProject)focal.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)focal.ProjectAT).MetaChannel);
          ((mutProject)focal.ProjectFW)?.ReconstructerManager.SetMetaChannel(((mutProject)focal.ProjectFW).MetaChannel);
        }

        //-----------------------------------------------------------
        {
          // Time slots are readjusted whether or not Program succeeded.
          this.AutoAdjustTimeSlotsDuration( true);
        }
        // Released in the reverse order of blocking, with the same null-conditional access on the
        // FW project.
        ReleaseWriteFrames( ( (mutProject)focal.ProjectFW )?.ReconstructerManager );
        ReleaseWriteFrames( ( (mutProject)focal.ProjectAT ).ReconstructerManager );

        // Reported as a Gates change, unlike the A-scan methods, which report a Calibration
        // change.
        OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Gates, 0);
    }

  }

}
