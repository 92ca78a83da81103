/*
 * Handles the master acquisition controls and the software-gate grid of the general control panel.
 * OnACQTest switches the acquisition manager between calibration and acquisition mode, reprograms
 * the channels and shows or hides the PRF fields to match; the PRF edits forward user values to
 * the command processor. The grid handlers work on the gates held by ChannelFW in the active
 * physical channel's focal law. A delete removes the gate and renumbers the sync references, and a
 * column edit parses the cell text into the gate; both hold the reconstructer lock while they
 * work. When ApplyToAllShots is set, the change is repeated on the receive focal law of every
 * other shot, and listeners are then notified.
 */
namespace ivF1
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Security;
  using ivKernel;
  using ivF1Commands;
  using global::ivF1.CommandServer;
  using ivGUIKernel;
  using mutKernel;
  using mutGUIKernel;
  using mutApplication;
  using ivCommands;

  /// <summary>
  /// Acquisition system control class. <a href="F1-Control.htm">See Details</>
  /// </summary>
  public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
  {
    #region Code
    #region Masters
    /// <summary>
    /// Each call flips CalibrationMode and sets TestAdquisitionMode to its opposite, so after a
    /// click the two flags always differ. The button reads "ACQ" while in calibration and "CAL"
    /// otherwise.
    /// </summary>
    void OnACQTest(object sender,EventArgs e) 
    {
      if(m_electronic_system == null)
        return;
      
      m_electronic_system.AcquisitionManager.CalibrationMode  = !m_electronic_system.AcquisitionManager.CalibrationMode;
      
      if(m_electronic_system.AcquisitionManager.CalibrationMode) 
      {
        ACQTestBttn.ImageIndex = 0;
        ACQTestBttn.Text = "ACQ";
        m_electronic_system.AcquisitionManager.TestAdquisitionMode = false;
      }
      else
      {
        ACQTestBttn.ImageIndex = 1;
        ACQTestBttn.Text = "CAL";
        m_electronic_system.AcquisitionManager.TestAdquisitionMode = true;
      }
      
      ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;

      commandProcessor.ProgramChannels();
      // The maximum PRF comes from the electronic configuration and is shown with no decimals
      // (F0), after the channels have been reprogrammed for the new mode.
      MaximumPRFTextBox.Text = String.Format("{0:F0}",m_configuration.ElectronicConfiguration.GetMaximumPRF());
      UpdateACQPRFTextBoxForecolor();

      // The maximum PRF is shown only outside calibration, and the CAL PRF edit accepts input only
      // in calibration mode.
      MaximumPRFTextBox.Visible = !m_electronic_system.AcquisitionManager.CalibrationMode;
      MaximuPRFLabel.Visible = !m_electronic_system.AcquisitionManager.CalibrationMode;
      CALPRFTextBox.Enabled = m_electronic_system.AcquisitionManager.CalibrationMode;
    }

    void OnACQPRFAfterChangeValue(object sender,NationalInstruments.UI.AfterChangeNumericValueEventArgs e) 
    {
      // Programmatic changes are ignored so that setting the edit from code does not resend the
      // value.
      if(e.Action == NationalInstruments.UI.Action.Programmatic) 
        return;

      if(m_electronic_system == null)
        return;

      ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;

      commandProcessor.SetAcqPRF(e.NewValue);
    }

    void OnCALPRFAfterChangeValue(object sender,NationalInstruments.UI.AfterChangeNumericValueEventArgs e) 
    {
      if(e.Action == NationalInstruments.UI.Action.Programmatic) 
        return;

      if(m_electronic_system == null)
        return;

      // Besides the edit being disabled outside calibration, the mode is checked again here, so a
      // calibration PRF is only ever sent while calibration mode is on.
      if(!m_electronic_system.AcquisitionManager.CalibrationMode) 
        return;

      ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
      
      commandProcessor.SetCalPRF(e.NewValue);
    }

    void OnAcquisitionManagerCalibrationModeChanged(object sender,EventArgs e) 
    {
      if(m_electronic_system == null)
        return;

      // The panel's controls are enabled only in calibration mode, while the apply button is
      // re-enabled in both modes.
      EnableUI(m_electronic_system.AcquisitionManager.CalibrationMode);
      ApplyChannelsButton.Enabled = true;
    }
    
    #endregion Masters
    #region Control
    protected override void CreateHandle() 
    {
      // The base call runs first so the control has its window handle before SystemConnected and
      // then SystemPhysicalChannelChanged are called.
      base.CreateHandle();
      
      SystemConnected();
      SystemPhysicalChannelChanged();
    }

    void OnTabSettingsSelected(object sender,TabControlEventArgs e) 
    {
    }
    #endregion

    #region SW Gates

    private void GatesSWGrid_FetchRowStyle(object sender, C1.Win.C1TrueDBGrid.FetchRowStyleEventArgs e)
    {
      // Rows with no valid active channel, a law without ChannelFW, or a row past the gate count
      // keep the grid's default style. Any other row takes its gate's Color.
      if(m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
        return;
      ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      ivF1FocalLaw law        = pc.ActiveFocalLaw;
      if(law.ChannelFW == null)
        return;

      if(law.ChannelFW.GatesSWCount <= e.Row)
        return;

      e.CellStyle.BackColor = law.ChannelFW.GatesSW(e.Row).Color;
    }

    void OnSWGatesGridAfterDelete(object sender,EventArgs e)
    {
      // The row is already gone from the grid. This handler brings the gate list in the active
      // law's ChannelFW into line with the rows left and repairs the references between gates.
      if(m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
        return;
      ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      ivF1FocalLaw law        = pc.ActiveFocalLaw;
      ivF1Channel channel    = law.ChannelAT;
      
      if(channel == null)
        return;

      mutUnit mensurementunitsample = pc.SoundPathUnit;
      
      int deleteindex = 0;
      mutSWGate gate = null;

      try
      {
        // The lock is taken inside try so the finally block unlocks it even when a later step
        // throws.
        law.ProjectFW.ReconstructerManager.Lock();

        // The grid's current row is turned into a 1-based gate number, which is used below to drop
        // or shift sync references.
        int ActivePosition = GatesSWGrid.Row + 1;

        // Column 0 holds each row's 1-based gate number. The first row whose number is not its
        // position + 1 marks the gap, and the gate at that index is removed. Example: rows
        // numbered 1, 2, 4 match at positions 0 and 1 and fail at 2, so GatesSW(2) is removed and
        // deleteindex stays 2. If the last row was deleted, no gap is found, deleteindex ends at
        // RowCount, and the trailing loop below removes that gate.
        for(int i = 0;i < GatesSWGrid.RowCount ;i++)
        {
          if(deleteindex == (uint)GatesSWGrid[i,0] - 1)
            deleteindex++;
          else
          {
            gate = (mutSWGate)law.ChannelFW.GatesSW(i);
            law.ChannelFW.GatesSWRemove(gate);
            break;
          }
        }

        // Sync references are rebuilt for every remaining gate from the reference numbers in
        // columns 14 (start) and 15 (end).
        for(int i = 0; i < GatesSWGrid.RowCount;i++)
        {
          gate = (mutSWGate)law.ChannelFW.GatesSW(i);

		  // The first gate has its sync type and both echo-loss settings set to -1, the same value
		  // this file stores when a sync cell is empty.
		  if(i == 0)
		  {
			gate.SynchronizationType = (mutSWGate.SynchronizationOfGates)(-1);
			gate.EchoLossOfSyncStartOfGate = (mutSWGate.EchoLossOfSynchronization)(-1);
			gate.EchoLossOfSyncEndOfGate = (mutSWGate.EchoLossOfSynchronization)(-1);
		  }

          // A reference is kept only if four things hold: the cell is not empty, it does not point
          // at ActivePosition, it names a gate still in the list, and that gate has exactly one
          // echo. References after ActivePosition move down by one: with ActivePosition 2, a
          // reference to 3 becomes 2 and a reference to 1 stays 1. In every other case -1 is
          // stored.
          if(!object.Equals(GatesSWGrid[i,14],System.DBNull.Value) && ActivePosition != (int)GatesSWGrid[i,14] && law.ChannelFW.GatesSWCount > (int)GatesSWGrid[i,14]-1 && law.ChannelFW.GatesSW((int)GatesSWGrid[i,14]-1).EchoesNumber == 1)
          {
            if(ActivePosition > -1 && ActivePosition < (int)GatesSWGrid[i,14])
              law.ChannelFW.GatesSW(i).IndexGateStartSynchronization = (int)GatesSWGrid[i,14]-1;
            else
              law.ChannelFW.GatesSW(i).IndexGateStartSynchronization = (int)GatesSWGrid[i,14];
          }
          else
            law.ChannelFW.GatesSW(i).IndexGateStartSynchronization = -1;

          // The same rule applies to the end-of-gate reference in column 15.
          if(!object.Equals(GatesSWGrid[i,15],System.DBNull.Value) && ActivePosition != (int)GatesSWGrid[i,15] && law.ChannelFW.GatesSWCount > (int)GatesSWGrid[i,15]-1 && law.ChannelFW.GatesSW((int)GatesSWGrid[i,15]-1).EchoesNumber == 1)
          {
            if(ActivePosition > -1 && ActivePosition < (int)GatesSWGrid[i,15])
              law.ChannelFW.GatesSW(i).IndexGateEndSynchronization = (int)GatesSWGrid[i,15]-1;
            else
              law.ChannelFW.GatesSW(i).IndexGateEndSynchronization = (int)GatesSWGrid[i,15];
          }
          else
            law.ChannelFW.GatesSW(i).IndexGateEndSynchronization = -1;
        }

        // With no rows left the first loop does not run, so one gate is removed here.
        if(GatesSWGrid.RowCount < 1 && law.ChannelFW.GatesSWCount > GatesSWGrid.RowCount)
        {
          gate = (mutSWGate)law.ChannelFW.GatesSW(0);
          law.ChannelFW.GatesSWRemove(gate);
        }
        
        // Gates still beyond the row count are removed from the end of the list, which covers
        // deleting the last row.
        while(GatesSWGrid.RowCount > 0 && law.ChannelFW.GatesSWCount > GatesSWGrid.RowCount)
        {
          gate = (mutSWGate)law.ChannelFW.GatesSW(law.ChannelFW.GatesSWCount-1);
          law.ChannelFW.GatesSWRemove(gate);
        }
        
        // The gate at deleteindex is also removed from every other shot's receive law. The active
        // law is skipped because it was already updated.
        if(m_electronic_system.AcquisitionManager.ApplyToAllShots)
        {
          foreach(mutShot shot in pc.Scan.Shots)
          {
            ivF1FocalLaw currentlaw = shot.FocalLawRX as ivF1FocalLaw;
            if(law != currentlaw)
            {
              ivF1Channel currentchannel = (ivF1Channel)currentlaw.ChannelFW;
              if(currentchannel != null)
              {
                mutSWGate currentgate = currentlaw.ChannelFW.GatesSW(deleteindex);
                currentlaw.ChannelFW.GatesSWRemove(currentgate);
              }
            }
          }
        }
      
        // Listeners hear of the gate change before the back-wall filtering parameters are refilled
        // and the grid-change event is raised.
        m_electronic_system.OnActivePhysicalChannelPropertiesChanged(pc,ivPhysicalChannel.Changes.Gates,pc.ActiveShot); 
      
        FillSWGatesBackWallFilteringParameters(pc);
      
        m_electronic_system.OnSWGatesGridChange();
      }
      finally
      {
        law.ProjectFW.ReconstructerManager.Unlock();
      }
    }

    /// <summary>
    /// Writes the edited cell of the current row into the matching gate of the active law's
    /// ChannelFW. Column 0 is the gate number and columns 1..15 map to gate fields; column 6 has no
    /// case, so edits to it change nothing. Number cells are text that may carry a unit after a
    /// space.
    /// </summary>
    void OnSWGatesGridAfterColEdit(object sender,C1.Win.C1TrueDBGrid.ColEventArgs e)
    {
      if(m_electronic_system == null)
        return;

      if(m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
        return;
      
      ivF1PhysicalChannel pc = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
      ivF1FocalLaw law        = pc.ActiveFocalLaw;
      ivF1Channel channel    = law.ChannelAT;    
      if(channel == null)
        return;

      mutUnit mensurementunitsample = pc.SoundPathUnit;

      // Rows with no gate behind them are ignored.
      if(GatesSWGrid.Row >= law.ChannelFW.GatesSWCount)
        return;
        
      mutSWGate gate = law.ChannelFW.GatesSW(GatesSWGrid.Row);
      if(gate == null)
        return;

      double d = 0.0;

      try
      {
        law.ProjectFW.ReconstructerManager.Lock();
      
        switch(e.ColIndex)
        {
          case 1:
            gate.EnableSW = (bool)(bool)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
            break;
          case 2:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,2],System.DBNull.Value)) 
            {
              // Only single-echo gates are accepted as sync references. So when the echo count
              // becomes anything else, every gate whose start or end reference equals this row's
              // gate number (column 0) has that reference cleared to -1.
              gate.EchoesNumber = (uint)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];

              if(gate.EchoesNumber != 1)
              {
                for(int i = 0;i < law.ChannelFW.GatesSWCount;i++)
                {
                  mutSWGate other = law.ChannelFW.GatesSW(i);
                  if(other.IndexGateStartSynchronization == (uint)GatesSWGrid[GatesSWGrid.Row,0])
                    other.IndexGateStartSynchronization = -1;
                  if(other.IndexGateEndSynchronization == (uint)GatesSWGrid[GatesSWGrid.Row,0])
                    other.IndexGateEndSynchronization = -1;
                }
              }
            
              // The detection type is taken again from column 9, whose text becomes an enum name
              // by replacing spaces with underscores, e.g. "Threshold Crossing" becomes
              // Threshold_Crossing. Enum.Parse throws if the text matches no name.
              mutSWGate.Detection  detectionmode = (mutSWGate.Detection)Enum.Parse(typeof(mutSWGate.Detection),((String)GatesSWGrid[GatesSWGrid.Row,9]).Replace(" ","_"));
            
              // With a single echo, Peak, Maximum and Minimum become their First_ variants, so
              // Peak becomes First_Peak. Other modes, and every mode with several echoes, are
              // stored as parsed.
              if(gate.EchoesNumber == 1)
              {
                switch(detectionmode)
                {
                  case mutSWGate.Detection.Threshold_Crossing:
                    gate.DetectionType = mutSWGate.Detection.Threshold_Crossing;
                    break;
                  case mutSWGate.Detection.Peak:
                    gate.DetectionType = mutSWGate.Detection.First_Peak;
                    break;
                  case mutSWGate.Detection.Maximum:
                    gate.DetectionType = mutSWGate.Detection.First_Maximum;
                    break;
                  case mutSWGate.Detection.Minimum:
                    gate.DetectionType = mutSWGate.Detection.First_Minimum;
                    break;
                  default:
                    gate.DetectionType = detectionmode;
                    break;
                }
              }
              else
                gate.DetectionType = detectionmode;
            }
            break;
          case 3:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,3],System.DBNull.Value)) 
            {
              String txtvalue = (String)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
              // Only the text before the first space is parsed, so a unit suffix such as "12.5 mm"
              // is dropped. Text that fails to parse leaves the gate unchanged.
              txtvalue = txtvalue.Split(' ')[0];

              if(ivCultureHelper.TryParseDouble(txtvalue,out d)) 
              {              
                // The value is converted from the channel's sound-path unit to base units and
                // floored at 0.
                double dstart = channel.ConvertSoundPathToBase(d,mensurementunitsample);
                if(dstart < 0)
                  dstart = 0;

                // The gate keeps its length when its start moves: start 10 and end 30 moved to
                // start 15 gives end 35.
                double dendcomp = gate.End - gate.Start;

                gate.Start = dstart;
                gate.End = gate.Start + dendcomp;
              }
            }
            break;
          case 4:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,4],System.DBNull.Value)) 
            {
              String txtvalue = (String)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
              txtvalue = txtvalue.Split(' ')[0];
              
              if(ivCultureHelper.TryParseDouble(txtvalue,out d)) 
              {
                // Column 4 holds the gate length, not the end position: start 10 with an entry of
                // 20 gives end 30. A negative length becomes 1.
                double dend = channel.ConvertSoundPathToBase(d,mensurementunitsample);
                if(dend < 0)
                  dend = 1;

                gate.End = gate.Start + dend;
              }
            }
            break;
          case 5:
          { 
            // The old polarity is kept so the thresholds can be carried from one sign to the other
            // after the new polarity is set.
            mutGate.PolarityType previouspolarity = mutGate.PolarityType.POSITIVE;
            switch(gate.Polarity)
            {
              case mutGate.PolarityType.POSITIVE:
                previouspolarity = mutGate.PolarityType.POSITIVE;
                break;
              case mutGate.PolarityType.NEGATIVE:
                previouspolarity = mutGate.PolarityType.NEGATIVE;
                break;
              case mutGate.PolarityType.BOTH:
                previouspolarity = mutGate.PolarityType.BOTH;
                break;
            }

            // Column 5 holds the polarity as a uint, which is cast straight to the enum.
            gate.Polarity = (mutGate.PolarityType)(uint)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
            switch(gate.Polarity)
            {
              // Switching to POSITIVE from NEGATIVE turns the negative lower threshold into the
              // upper one (lower -40 gives upper 40) and sets the lower to 0. Coming from BOTH,
              // only the lower is zeroed. If the thresholds end up equal, the upper is raised by 1
              // so the band is not empty.
              case mutGate.PolarityType.POSITIVE:
                switch(previouspolarity)
                {
                  case mutGate.PolarityType.NEGATIVE:
                    gate.UpperThreshold = -gate.LowerThreshold;
                    gate.LowerThreshold = 0;
                    break;
                  case mutGate.PolarityType.BOTH:
                    gate.LowerThreshold = 0;
                    break;
                  case mutGate.PolarityType.POSITIVE:
                    break;
                }
                
                if(gate.LowerThreshold == gate.UpperThreshold)
                  gate.UpperThreshold = gate.LowerThreshold + 1;
                break;

              // Switching to NEGATIVE mirrors this: the upper threshold becomes a negative lower
              // one and the upper is set to 0. Equal thresholds push the lower down by 1.
              case mutGate.PolarityType.NEGATIVE:
                switch(previouspolarity)
                {
                  case mutGate.PolarityType.POSITIVE:
                    gate.LowerThreshold = -gate.UpperThreshold;
                    gate.UpperThreshold = 0;
                    break;
                  case mutGate.PolarityType.BOTH:
                    gate.UpperThreshold = 0;
                    break;
                }

                if(gate.LowerThreshold == gate.UpperThreshold)
                  gate.LowerThreshold = gate.UpperThreshold - 1;
                break;

              // Switching to BOTH makes the band symmetric around zero from whichever side
              // existed, so upper 40 gives lower -40. Equal thresholds are split by 0.5 each way,
              // so 0 and 0 become -0.5 and 0.5.
              case mutGate.PolarityType.BOTH:
                switch(previouspolarity)
                {
                  case mutGate.PolarityType.NEGATIVE:
                    gate.UpperThreshold = -gate.LowerThreshold;
                    break;
                  case mutGate.PolarityType.POSITIVE:
                    gate.LowerThreshold = -gate.UpperThreshold;
                    break;                
                }
                
                if(gate.LowerThreshold == gate.UpperThreshold)
                {
                  gate.UpperThreshold = gate.LowerThreshold + 0.5;
                  gate.LowerThreshold = gate.LowerThreshold - 0.5;
                }
                break;
            }
            break;
          }
          case 7:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,7],System.DBNull.Value)) 
            {
              String txtvalue = (String)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
              txtvalue = txtvalue.Split(' ')[0];
              if(ivCultureHelper.TryParseDouble(txtvalue,out d)) 
              {              
                // The entry is mapped onto the gate's 0..100 threshold scale. The limits start at
                // 0..100, and GetAmplitudeLimits replaces them for the panel's amplitude unit.
                mutUnit law_unit  = pc.AmplitudeUnit;

                double amplitudeminimum = 0;
                double amplitudemaximum = 100;
                channel.GetAmplitudeLimits(ref amplitudeminimum,ref amplitudemaximum,law_unit);

                double val = d;

                // On a logarithmic channel the limits are stretched linearly onto 0..100: with
                // limits -40..0 and an entry of -20, k = 0.4 and val = 50. PDF units are used as
                // entered.
                if(law.ChannelFW.Logarithmic) 
                {
                  if(law_unit.SubType != mutUnit.SubTypeUnit.PDF) 
                  {
                    double k   = (amplitudemaximum - amplitudeminimum) / 100.0; 
                    val        = (d - amplitudeminimum) / k;
                  }
                }
                else 
                {
                  // On a linear channel, dB entries become percent. dB_Prefered is relative to the
                  // upper limit (limit 0 and entry -6 give about 50.1), and PoF is relative to 0
                  // dB. PDF and any other sub-type are used as entered.
                  if(law_unit.SubType != mutUnit.SubTypeUnit.PDF) 
                  {
                    if(law_unit.SubType == mutUnit.SubTypeUnit.dB_Prefered) 
                    {
                      val = 100.0 * Math.Pow(10.0,(d - amplitudemaximum) / 20.0);
                    }
                    else if(law_unit.SubType == mutUnit.SubTypeUnit.PoF) 
                      val = 100.0 * Math.Pow(10.0,d / 20.0);
                  }
                }
                
                // The result is clamped to 1..100, so zero or negative values become 1, not 0.
                if(val <= 0)
                  val = 1;
                else if(val > 100)
                  val = 100;

                // The value sets the upper threshold only for POSITIVE and BOTH; a NEGATIVE gate
                // has its upper threshold forced to 0.
                switch(gate.Polarity)
                {
                  case mutGate.PolarityType.POSITIVE:                    
                    gate.UpperThreshold = val;
                    break;
                  case mutGate.PolarityType.NEGATIVE:
                    gate.UpperThreshold = 0;
                    break;
                  case mutGate.PolarityType.BOTH:
                    gate.UpperThreshold = val;
                    break;
                }
              }
            }
            break;
          case 8:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,8],System.DBNull.Value)) 
            {
              String txtvalue = (String)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
              txtvalue = txtvalue.Split(' ')[0];

              if(ivCultureHelper.TryParseDouble(txtvalue,out d)) 
              {              
                // The lower threshold is entered as a magnitude, so a minus sign is dropped (-30
                // is read as 30) before the same conversion as column 7.
                if(d < 0)
                  d = Math.Abs(d);
              
                mutUnit law_unit  = pc.AmplitudeUnit;

                double amplitudeminimum = 0;
                double amplitudemaximum = 100;
                channel.GetAmplitudeLimits(ref amplitudeminimum,ref amplitudemaximum,law_unit);

                double val = d;

                if(law.ChannelFW.Logarithmic) 
                {
                  if(law_unit.SubType != mutUnit.SubTypeUnit.PDF) 
                  {
                    double k = (amplitudemaximum - amplitudeminimum) / 100.0;
                    val        = (d - amplitudeminimum) / k;
                  }
                }
                else 
                {
                  if(law_unit.SubType != mutUnit.SubTypeUnit.PDF) 
                  {
                    if(law_unit.SubType == mutUnit.SubTypeUnit.dB_Prefered)
                    {
                      val = 100.0 * Math.Pow(10.0,(d - amplitudemaximum) / 20.0);
                    }
                    else if(law_unit.SubType == mutUnit.SubTypeUnit.PoF)
                      val = 100.0 * Math.Pow(10.0,d / 20.0);
                  }
                }
                                
                if(val <= 0)
                  val = 1;
                else if(val > 100)
                  val = 100;

                // The lower threshold is stored as -val for NEGATIVE and BOTH, and forced to 0 for
                // POSITIVE.
                switch(gate.Polarity)
                {
                  case mutGate.PolarityType.POSITIVE:                    
                    gate.LowerThreshold = 0;
                    break;
                  case mutGate.PolarityType.NEGATIVE:
                    gate.LowerThreshold = -val;
                    break;
                  case mutGate.PolarityType.BOTH:
                    gate.LowerThreshold = -val;
                    break;
                }
              }
            }
            break;
          case 10:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,10],System.DBNull.Value)) 
            {
              String txtvalue = (String)GatesSWGrid[GatesSWGrid.Row,e.ColIndex];
              txtvalue = txtvalue.Split(' ')[0];
              if(ivCultureHelper.TryParseDouble(txtvalue,out d)) 
              {              
                // MSE is converted from the sound-path unit to base units and floored at 0.
                double dMSE = channel.ConvertSoundPathToBase(d,mensurementunitsample);
                  
                if(dMSE < 0)
                  dMSE = 0;
                  
                gate.MSE = dMSE;
              }
            }
            break;
          case 9:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,9],System.DBNull.Value)) 
            {            
              // Unlike column 2, this stores the parsed detection type as it is, without the
              // single-echo First_ mapping.
              gate.DetectionType = (mutSWGate.Detection)Enum.Parse(typeof(mutSWGate.Detection),((String)GatesSWGrid[GatesSWGrid.Row,9]).Replace(" ","_"));
            }
            break;
          case 11:
            // An empty or null cell stores -1 instead of a named value, and columns 12 and 13
            // follow the same rule.
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,11],System.DBNull.Value) && !String.IsNullOrEmpty((String)GatesSWGrid[GatesSWGrid.Row,11])) 
              gate.SynchronizationType = (mutSWGate.SynchronizationOfGates)Enum.Parse(typeof(mutSWGate.SynchronizationOfGates),((String)GatesSWGrid[GatesSWGrid.Row,11]).Replace(" ","_"));
            else
              gate.SynchronizationType = (mutSWGate.SynchronizationOfGates)(-1);
            break;
          case 12:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,12],System.DBNull.Value) && !String.IsNullOrEmpty((String)GatesSWGrid[GatesSWGrid.Row,12])) 
              gate.EchoLossOfSyncStartOfGate = (mutSWGate.EchoLossOfSynchronization)Enum.Parse(typeof(mutSWGate.EchoLossOfSynchronization),((String)GatesSWGrid[GatesSWGrid.Row,12]).Replace(" ","_"));
            else
              gate.EchoLossOfSyncStartOfGate = (mutSWGate.EchoLossOfSynchronization)(-1);
            break;
          case 13:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,13],System.DBNull.Value) && !String.IsNullOrEmpty((String)GatesSWGrid[GatesSWGrid.Row,13]))
              gate.EchoLossOfSyncEndOfGate = (mutSWGate.EchoLossOfSynchronization)Enum.Parse(typeof(mutSWGate.EchoLossOfSynchronization),((String)GatesSWGrid[GatesSWGrid.Row,13]).Replace(" ","_"));
            else
              gate.EchoLossOfSyncEndOfGate = (mutSWGate.EchoLossOfSynchronization)(-1);
            break;
          case 14:
            // The reference number is stored exactly as entered in the cell.
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,14],System.DBNull.Value))
              gate.IndexGateStartSynchronization = (int)GatesSWGrid[GatesSWGrid.Row,14];
            break;
          case 15:
            if(!object.Equals(GatesSWGrid[GatesSWGrid.Row,15],System.DBNull.Value))
              gate.IndexGateEndSynchronization = (int)GatesSWGrid[GatesSWGrid.Row,15];
            break;
        }

        // With ApplyToAllShots set, every field of the edited gate is copied, not just the edited
        // column. The copy goes to the gate at the same row in each other shot's receive law, and
        // the grid-change event is raised only in this case.
        if(m_electronic_system.AcquisitionManager.ApplyToAllShots)
        {
          foreach(mutShot shot in pc.Scan.Shots)
          {
            ivF1FocalLaw currentlaw = shot.FocalLawRX as ivF1FocalLaw;
            if(law != currentlaw)
            {
              ivF1Channel currentchannel = (ivF1Channel)currentlaw.ChannelFW;
              if(currentchannel != null)
              {
                mutSWGate currentgate = currentlaw.ChannelFW.GatesSW(GatesSWGrid.Row);
                currentgate.Start                       = gate.Start;
                currentgate.End                         = gate.End;
                currentgate.EchoesNumber                = gate.EchoesNumber;
                currentgate.Polarity                    = gate.Polarity;
                currentgate.UpperThreshold              = gate.UpperThreshold;
                currentgate.LowerThreshold              = gate.LowerThreshold;
                currentgate.Color                       = gate.Color;
                currentgate.MSE                         = gate.MSE;
                currentgate.DetectionType               = gate.DetectionType;
                currentgate.SynchronizationType         = gate.SynchronizationType;
                currentgate.EchoLossOfSyncStartOfGate   = gate.EchoLossOfSyncStartOfGate;
                currentgate.EchoLossOfSyncEndOfGate     = gate.EchoLossOfSyncEndOfGate;
                currentgate.IndexGateStartSynchronization = gate.IndexGateStartSynchronization;
                currentgate.IndexGateEndSynchronization = gate.IndexGateEndSynchronization;
                currentgate.SelectedEchoes              = gate.SelectedEchoes;
                currentgate.GateEchoesEnabled           = gate.GateEchoesEnabled;
                currentgate.Gap                         = gate.Gap;
                currentgate.RejectedValuesNumber        = gate.RejectedValuesNumber;
                currentgate.PreviousValuesBwEchoNumber  = gate.PreviousValuesBwEchoNumber;
              }
            }
          }

          m_electronic_system.OnSWGatesGridChange();
        }

        // While still locked, the reconstructer is given the project's meta channel before
        // listeners are notified and the back-wall filtering parameters are refilled.
        law.ProjectFW.ReconstructerManager.SetMetaChannel(law.ProjectFW.MetaChannel);

        m_electronic_system.OnActivePhysicalChannelPropertiesChanged(pc,ivPhysicalChannel.Changes.Gates,pc.ActiveShot); 
        
        FillSWGatesBackWallFilteringParameters(pc);
      }
      finally
      {
        // Runs on every path once the try block is entered, so the lock taken above is always
        // released.
        law.ProjectFW.ReconstructerManager.Unlock();
      }
    }
    #endregion SW Gates Grid

    #endregion Code
  }  
}
