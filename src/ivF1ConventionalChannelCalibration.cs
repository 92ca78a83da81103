/*
 * Lets the user calibrate the active focal law of a conventional channel. The user picks which
 * acquisition chain is targeted (FW, RAW, interface gate, or all chains together), plus the
 * calibration mode and technique; each choice is copied onto the focal law's chains, and Calibrate
 * sends one-echo or two-echo calibration commands to the command processor. ElectronicSystem is
 * set first: it fills the sound-path units and subscribes to command-finished events.
 * FillProperties then stores the physical channel, shows or hides the chain selector according to
 * the receiver module's interface gate, and loads velocity, mode, technique and wedge delay.
 * UpdateCalibrationMode keeps the echo and TOFD panels in step with the physical channel's mode
 * and technique, and FillMeasures copies cursor readings into those panels. The
 * m_calibration_channel field decides, in most handlers, which chain objects are read or written;
 * when a calibration or mode command finishes, the controls are reloaded from that chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using WivF1;
using ivKernel;
using ivCommands.Logic.Server;
using ivF1Commands.Entities;
using mutKernel;
using ivGUIKernel;
using Glass;

namespace ivF1
{
    [ToolboxItem(false)]
    public partial class ivF1ConventionalChannelCalibration : UserControl
    {
        /// <summary>
        /// Values 0 to 2 follow the item order of ComboBoxChannelCalibrated ("ASCAN + AT", "RAW",
        /// "Interface Gate"), because the selection handler casts SelectedIndex straight to this
        /// enum. ALL has no item in that list. Only code sets it (the constructor, and
        /// FillProperties when the chain selector is hidden), and the default branches of the
        /// switches handle it by writing to the FW, AT and RAW chains together.
        /// </summary>
        private enum CALIBRATIONCHANNEL
        {
            FW  = 0,
            RAW   = 1,
            IG    = 2,
            ALL   = 3,
        }

        /// <summary>
        /// The chain that calibration targets; most handlers switch on it. It starts as ALL even
        /// though the constructor shows the first combo item, so the two differ until the user
        /// commits a selection or FillProperties resets them.
        /// </summary>
        private ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL m_calibration_channel;

        /// <summary>
        /// Source of the planning units and the command processor. The mode, technique, velocity,
        /// echo and calibrate handlers also use it to look up the active physical channel, so it
        /// must be set before those events can fire.
        /// </summary>
        private ivF1 m_electronic_system;

        /// <summary>
        /// Stored by FillProperties, even when the value is null. UpdateCalibrationMode,
        /// SelectCalibrationChannel, OnTOFDDistanceChanged and the units handler return early while
        /// it is null.
        /// </summary>
        ivF1PhysicalChannel m_physical_channel;

        /// <summary>
        /// Echo panels are created lazily by UpdateCalibrationMode and then kept, so removing one
        /// from EchoPanels preserves its contents for the next mode switch. They stay null until
        /// the first UpdateCalibrationMode call, which is why FillMeasures and EnableUI check for
        /// null.
        /// </summary>
        ivF1EchoDataCalibration m_echo1;

        ivF1EchoDataCalibration m_echo2;

        /// <summary>
        /// TOFD parameter panel, created the first time a TOFD technique is shown in one-echo mode,
        /// and removed from EchoPanels (but kept) otherwise.
        /// </summary>
        ivTOFDParametersControl m_tofd;


        /// <summary>
        /// Setting null detaches OnProcessCommandFinished from the three calibration command events
        /// of the current system. Setting a system fills the units combo and attaches the handler,
        /// so calibration results refresh this control.
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get { return this.m_electronic_system; }
            set
            {
                if (value == null)
                {
                    // Deassociate to electronic sistem events
                    if (this.m_electronic_system != null)
                    {
                        this.m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.SetCalibrationMode, new global::ivF1.CommandServer.ivF1CommandProcessor.ProcessCommandFinishedEventHandler(this.OnProcessCommandFinished));
                        this.m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.CalibrateACQ, new global::ivF1.CommandServer.ivF1CommandProcessor.ProcessCommandFinishedEventHandler(this.OnProcessCommandFinished));
                        this.m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.CalibrateRAW, new global::ivF1.CommandServer.ivF1CommandProcessor.ProcessCommandFinishedEventHandler(this.OnProcessCommandFinished));
                    }
                    this.m_electronic_system = null;
                }
                else
                {
                    this.m_electronic_system = value;
                    // The unit list is kept in Tag. Items are added in list order, so a combo
                    // index is also an index into the list; FillProperties and the units handler
                    // depend on this when they read Tag as List<mutUnit>.
                    UnitsComboBox.Items.Clear();
                    UnitsComboBox.Tag = this.m_electronic_system.AcquisitionManager.Planning.MeasureUnits.SoundPath;
                    foreach(mutUnit unit in this.m_electronic_system.AcquisitionManager.Planning.MeasureUnits.SoundPath)
                    {
                        UnitsComboBox.Items.Add(unit.Label);
                    }
                    // Picks the second unit. A SelectedIndex set from code does not raise
                    // SelectionChangeCommitted, so DelayEdit is not recalculated here;
                    // FillProperties does that later.
                    UnitsComboBox.SelectedIndex = 1;

                    // Associate electronic events for shot synchronization
                    this.m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.SetCalibrationMode, new global::ivF1.CommandServer.ivF1CommandProcessor.ProcessCommandFinishedEventHandler(this.OnProcessCommandFinished));
                    this.m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.CalibrateACQ, new global::ivF1.CommandServer.ivF1CommandProcessor.ProcessCommandFinishedEventHandler(this.OnProcessCommandFinished));
                    this.m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.CalibrateRAW, new global::ivF1.CommandServer.ivF1CommandProcessor.ProcessCommandFinishedEventHandler(this.OnProcessCommandFinished));
                }
            }
        }

        public ivF1ConventionalChannelCalibration()
        {
            InitializeComponent();

            // Setting the index from code raises no SelectionChangeCommitted, so
            // m_calibration_channel is not updated from the combo and is set to ALL explicitly
            // below.
            this.ComboBoxChannelCalibrated.SelectedIndex = 0;
            this.m_calibration_channel = ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.ALL;
            this.m_physical_channel = null;
        }

        /// <summary>
        /// Copies the current cursor amplitudes and samples of the targeted chain into the echo
        /// panels. RAW and IG both read ChannelRAW; FW and ALL read ChannelFW.
        /// </summary>
        public void FillMeasures(ivF1PhysicalChannel channel)
        {
            mutUnit pathUnit    = channel.SoundPathUnit;
            mutUnit amplUnit    = channel.AmplitudeUnit;
            ivF1FocalLaw law    = channel.ActiveFocalLaw;
            mutUnit velUnit     = law.ProjectFW.MeasureUnits.GetDefault(mutUnit.UnitsType.Velocity);
            ivF1Channel acqchannel = null;

            switch (this.m_calibration_channel)
            {
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                    acqchannel = law.ChannelRAW;
                    break;
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                    acqchannel = law.ChannelFW;
                    break;
                default:
                    acqchannel = law.ChannelFW;
                    break;
            }

            // Each cursor's measurement arrays are indexed by that cursor's current mode, so the
            // values shown follow whatever measurement mode each cursor uses. Amplitudes are
            // turned from base units into display text by the channel's amplitude unit.
            string amplitude1   = amplUnit.FromBaseToString(acqchannel.MeasuresCursor1Amplitude[(int)acqchannel.Cursor1Mode], true);
            string amplitude2   = amplUnit.FromBaseToString(acqchannel.MeasuresCursor2Amplitude[(int)acqchannel.Cursor2Mode], true);
            int sample1         = acqchannel.MeasuresCursor1Samples[(int)acqchannel.Cursor1Mode];
            int sample2         = acqchannel.MeasuresCursor2Samples[(int)acqchannel.Cursor2Mode];

            // The mode is read from the physical channel that is passed in. One-echo mode fills
            // only echo 1, and two-echo mode fills both. Any other mode, or a panel that does not
            // exist yet, leaves the panels unchanged.
            switch (channel.CalibrationMode)
            {
                case ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO:
                    if (m_echo1 != null)
                    {
                         m_echo1.AmplitudeEcho          = amplitude1;
                         m_echo1.SampleEcho             = sample1;
                    }
                    break;

                case ivF1Channel.CALIBRATION_MODE.CAl_TWO_ECHOES:
                    if (m_echo1 != null)
                    {
                        m_echo1.AmplitudeEcho       = amplitude1;
                        m_echo1.SampleEcho          = sample1;
                    }
                    if (m_echo2 != null)
                    {
                        m_echo2.AmplitudeEcho       = amplitude2;
                        m_echo2.SampleEcho          = sample2;
                    }
                    break;
            }
        }

        /// <summary>
        /// Main refresh of the control, also called when the user changes the chain selector. It
        /// reads the planning units through m_electronic_system, so ElectronicSystem has to be set
        /// first. It finishes by rebuilding the panels and their colours.
        /// </summary>
        public void FillProperties(ivF1PhysicalChannel channel)
        {
            this.m_physical_channel = channel;

            // The channel is stored before this check, so passing null also clears the stored
            // channel and turns the other refresh methods into no-ops.
            if (this.m_physical_channel == null) return;

            // The chain selector is shown only for these four receiver module types, and only when
            // their interface gate is enabled. Any other module hides it, which sends the code
            // below into the all-chains branch.
            switch(channel.SettingRX.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    this.GroupBoxRaw.Visible = ((ivSettingFPR8)channel.SettingRX).InterfaceGate.Enable;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    this.GroupBoxRaw.Visible = ((ivSettingFPR8A)channel.SettingRX).InterfaceGate.Enable;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    this.GroupBoxRaw.Visible = ((ivSettingFTT2)channel.SettingRX).InterfaceGate.Enable;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    this.GroupBoxRaw.Visible = ((ivSettingFPRHF1)channel.SettingRX).InterfaceGate.Enable;
                    break;
                default:
                    this.GroupBoxRaw.Visible = false;
                    break;
            }  
        
           

            mutUnit pathUnit            = channel.SoundPathUnit;
            mutUnit amplUnit            = channel.AmplitudeUnit;
            ivF1FocalLaw    law         = channel.ActiveFocalLaw;
            mutUnit velUnit             = law.MainProject.MeasureUnits.GetDefault(mutUnit.UnitsType.Velocity);
            // Fallback delay unit: entry 5 of the planning sound-path list. It is replaced by the
            // unit chosen in UnitsComboBox whenever that combo has a selection and its unit list
            // in Tag.
            mutUnit defaultTimeUnit     = m_electronic_system.AcquisitionManager.Planning.MeasureUnits.SoundPath[5];
            if (this.UnitsComboBox.SelectedIndex != -1 &&
                this.UnitsComboBox.Tag != null)
            {
                defaultTimeUnit = (this.UnitsComboBox.Tag as List<mutUnit>)[this.UnitsComboBox.SelectedIndex];
            }

            // In WinForms, Visible also reads false while this control or one of its parents is
            // hidden; in that case the else branch runs and resets the target to ALL.
            if (this.GroupBoxRaw.Visible)
            {
                ivF1Channel acqchannel      = null;

                // If the target is ALL while the selector is visible, no case matches. acqchannel
                // then stays null, so the combos, velocity and delay keep their previous values.
                switch (m_calibration_channel)
                {
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                        acqchannel = law.ChannelRAW;

                        // Combo indices are set directly from enum values, so the CALIBRATION_MODE
                        // and CALIBRATION_TECHNIQUE orders must match the designer item lists.
                        // Setting them from code does not run OnCalibrationMode or OnTechnique.
                        VelocityTextBox.Value       = velUnit.ConvertFromBase(acqchannel.MaterialSoundSpeed);
                        CalibrationModeComboBox.SelectedIndex = (int)acqchannel.CalibrationMode;
                        TechniqueComboBox.SelectedIndex = (int)acqchannel.CalibrationTechnique;

                        // Velocity can be typed only in one-echo mode; the two-echo commands in
                        // OnCalibrate take no velocity argument.
                        if (acqchannel.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                        {
                            VelocityTextBox.Enabled = true;
                        }
                        else
                        {
                            VelocityTextBox.Enabled = false; 
                        }

                        break;

                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                        acqchannel = law.ChannelRAW;

                        // The interface-gate target reads from the RAW chain's interface gate. The
                        // velocity comes from MaterialVelocity, and the mode and technique from
                        // the gate cast to ivF1InterfaceGate.
                        ivF1InterfaceGate ig    = (acqchannel.InterfaceGate as ivF1InterfaceGate);

                        VelocityTextBox.Value = velUnit.ConvertFromBase(acqchannel.InterfaceGate.MaterialVelocity);
                        CalibrationModeComboBox.SelectedIndex   = (int)ig.CalibrationMode;
                        TechniqueComboBox.SelectedIndex         = (int)ig.CalibrationTechnique;
                        
                        if (ig.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                        {
                            VelocityTextBox.Enabled = true;
                        }
                        else
                        {
                            VelocityTextBox.Enabled = false;
                        }

                        break;

                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                        acqchannel = law.ChannelFW;

                        VelocityTextBox.Value       = velUnit.ConvertFromBase(acqchannel.MaterialSoundSpeed);
                        CalibrationModeComboBox.SelectedIndex = (int)acqchannel.CalibrationMode;
                        TechniqueComboBox.SelectedIndex = (int)acqchannel.CalibrationTechnique;

                        if (acqchannel.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                        {
                            VelocityTextBox.Enabled = true;
                        }
                        else
                        {
                            VelocityTextBox.Enabled = false;
                        }
                        break;
                }

                if (acqchannel != null)
                {
                    // The physical channel takes the mode of the chosen chain (or of its interface
                    // gate for IG), so UpdateCalibrationMode and SelectCalibrationChannel build
                    // panels for that chain. Only the mode is copied in this branch; the technique
                    // is not.
                    m_physical_channel.CalibrationMode = (m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG) ? (acqchannel.InterfaceGate as ivF1InterfaceGate).CalibrationMode : acqchannel.CalibrationMode;
                    // Delay = sound path at 0 minus sound path at SoundPathOrigin, both in the
                    // chosen unit; for example, 3.0 and 1.0 give 2.0. DelayEdit's range starts at
                    // 0 with coercion, so a negative difference is shown as 0.
                    double soundPath    = acqchannel.ConvertSoundPathToUnit(acqchannel.SoundPathOrigin, defaultTimeUnit);
                    double standOff     = acqchannel.ConvertSoundPathToUnit(0, defaultTimeUnit);
                    DelayEdit.Value = standOff - soundPath;
                }
            }
            else
            {
                // With the selector hidden, the combo goes back to its first item and the target
                // becomes ALL, so later edits go to the FW, AT and RAW chains together.
                this.ComboBoxChannelCalibrated.SelectedIndex = 0;
                this.m_calibration_channel = ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.ALL;

                VelocityTextBox.Value               = velUnit.ConvertFromBase(law.ChannelFW.MaterialSoundSpeed);
                CalibrationModeComboBox.SelectedIndex = (int)law.ChannelFW.CalibrationMode;
                TechniqueComboBox.SelectedIndex = (int)law.ChannelFW.CalibrationTechnique;

                if (law.ChannelFW.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                {
                    VelocityTextBox.Enabled = true;
                }
                else
                {
                    VelocityTextBox.Enabled = false;
                }


                double soundPath    = law.ChannelFW.ConvertSoundPathToUnit(law.ChannelFW.SoundPathOrigin, defaultTimeUnit);
                double standOff     = law.ChannelFW.ConvertSoundPathToUnit(0, defaultTimeUnit);
                // Here both mode and technique are copied from ChannelFW to the physical channel.
                m_physical_channel.CalibrationMode  = law.ChannelFW.CalibrationMode;
                m_physical_channel.CalibrationTechnique  = law.ChannelFW.CalibrationTechnique;
                DelayEdit.Value = standOff - soundPath;

               
                // TOFD techniques allow only "One Echo + Speed" (index 0), so the mode combo is
                // locked, as OnTechnique does. This only changes the combo, not the stored mode.
                switch (law.ChannelFW.CalibrationTechnique)
                {
                    case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_BACKWALL:
                    case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_LATWAVE:
                        CalibrationModeComboBox.SelectedIndex = 0;
                        CalibrationModeComboBox.Enabled = false;
                        break;
                    default:
                        if (!CalibrationModeComboBox.Enabled)
                        {
                            CalibrationModeComboBox.Enabled = true;
                        }
                        break;
                }
            }

            // Colours are applied before UpdateCalibrationMode creates any missing echo panels, so
            // a panel created during this call gets its colour on the next refresh.
            SelectCalibrationChannel();
            UpdateCalibrationMode();


            // Replaces the designer's placeholder text with the label of the velocity unit used
            // for VelocityTextBox.
            this.LabelUnit3.Text  = velUnit.Label;
        }
        
        
        


        /// <summary>
        /// Calibrates the active physical channel fetched from the electronic system, not
        /// m_physical_channel. The branch is chosen by the mode combo index and by
        /// m_calibration_channel. Commands are only queued here; the refreshed values arrive
        /// through OnProcessCommandFinished.
        /// </summary>
        private void OnCalibrate(object sender, EventArgs e)
        {
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (channel == null) return;

            ivF1FocalLaw law = channel.ActiveFocalLaw;
            global::ivF1.CommandServer.ivF1CommandProcessor commandProcessor = this.m_electronic_system.CommandServer.CommandProcessor;

            // Answering No leaves the existing calibration untouched and sends nothing.
            if (law.Calibrated)
            {
                if (CustomControls.MessageForm.ShowMessageForm(this,
                            "The channel has been calibrated.\n" +
                            "¿Do you calibrate now, losing the actual calibration?",
                            "Calibrate channel",
                            MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }

            mutUnit pathUnit        = channel.SoundPathUnit;
            mutUnit velUnit         = law.ProjectFW.MeasureUnits.GetDefault(mutUnit.UnitsType.Velocity);
            double velocity         = 0;
            double positionEcho1    = 0;
            double positionEcho2    = 0;

            // Calibrates
            switch (CalibrationModeComboBox.SelectedIndex)
            {
                // One-echo calibration sends the typed velocity, the echo's sample index and that
                // echo's known position in base units.
                case (int)ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO:
                    // The typed velocity goes to base units (mm/s) and on to the commands in m/s.
                    velocity = velUnit.ConvertToBase(VelocityTextBox.Value) / 1000.0;
                    // For TOFD techniques the known position comes from the TOFD distance computed
                    // by the parameters panel. Otherwise it is the echo 1 panel's text, converted
                    // from the sound-path unit to base units. The physical channel's technique
                    // makes the choice, not the target chain's.
                    switch (channel.CalibrationTechnique)
                    {
                        case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_BACKWALL:
                            positionEcho1 = law.ChannelFW.TOFDParameters.Distance;
                            break;
                        case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_LATWAVE:
                            positionEcho1 = law.ChannelFW.TOFDParameters.Distance;
                            break;
                        default:
                            positionEcho1 = pathUnit.ConvertToBase(this.m_echo1.PositionEcho, true);
                            break;
                    }

                 

                    // RAW uses the RAW chain's cursor 1 sample, and IG uses the focal law's
                    // interface gate sample. A negative sample means no usable echo, and break
                    // leaves the mode switch without sending anything.
                    if (m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW)
                    {
                        int echo1 = law.ChannelRAW.SoundPathCursor1Sample;
                        if (echo1 < 0) break;
                        commandProcessor.CalibrateRAWOneEcho((ivF1RequestObjectChannel)(int)channel.ID, velocity, echo1, positionEcho1);
                    }
                    else if (m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG)
                    {
                        int echo1 = (int)law.InterfaceGateSample;
                        if (echo1 < 0) break;
                        commandProcessor.CalibrateIGOneEcho((ivF1RequestObjectChannel)(int)channel.ID, velocity, echo1, positionEcho1);
                    }
                    else
                    {
                        // An explicit FW target calibrates only the ACQ chain. Otherwise (ALL) the
                        // FW cursor sample calibrates both ACQ and RAW. Only the ACQ commands
                        // receive the "Program Wedge Delay" checkbox state.
                        if (GroupBoxRaw.Visible && m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW)
                        {
                            int echo1 = law.ChannelFW.SoundPathCursor1Sample;
                            if (echo1 < 0) break;
  
                            commandProcessor.CalibrateACQOneEcho((ivF1RequestObjectChannel)(int)channel.ID, velocity, echo1, positionEcho1, this.ProgramDelayCheckBox.Checked);
                        }
                        else
                        {
                            int echo1 = law.ChannelFW.SoundPathCursor1Sample;
                            if (echo1 < 0) break;

                            commandProcessor.CalibrateACQOneEcho((ivF1RequestObjectChannel)(int)channel.ID, velocity, echo1, positionEcho1, this.ProgramDelayCheckBox.Checked);
                            commandProcessor.CalibrateRAWOneEcho((ivF1RequestObjectChannel)(int)channel.ID, velocity, echo1, positionEcho1);
                        }
                    }
                    break;

                // Two-echo calibration takes both known positions from the echo panels. No
                // velocity is sent.
                case (int)ivF1Channel.CALIBRATION_MODE.CAl_TWO_ECHOES:
                    
                    positionEcho1 = pathUnit.ConvertToBase(this.m_echo1.PositionEcho, true);
                    positionEcho2 = pathUnit.ConvertToBase(this.m_echo2.PositionEcho, true);

                    // Two echoes at the same known position give no distance between them, so the
                    // attempt is logged as an error and no command is sent.
                    if (positionEcho1 == positionEcho2)
                    {
                        mutLog.Add(mutLog.MessageTypes.Error, "Can't calibrate distances error ", mutLog.CategoryTypes.Informative);
                        break;
                    }

                    if (m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW)
                    {
                        int echo1 = law.ChannelRAW.SoundPathCursor1Sample;
                        int echo2 = law.ChannelRAW.SoundPathCursor2Sample;

                        commandProcessor.CalibrateRAWTwoEchoes((ivF1RequestObjectChannel)(int)channel.ID, echo1, echo2, positionEcho1, positionEcho2);
                    }
                    else if (m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG)
                    {
                        // In two-echo mode, the interface-gate target uses the RAW chain's two
                        // cursor samples, not the interface gate sample used in one-echo mode.
                        int echo1 = law.ChannelRAW.SoundPathCursor1Sample;
                        int echo2 = law.ChannelRAW.SoundPathCursor2Sample;

                        commandProcessor.CalibrateIGTwoEchoes((ivF1RequestObjectChannel)(int)channel.ID, echo1, echo2, positionEcho1, positionEcho2);
                    }
                    else
                    {
                        // Same split as in one-echo mode: FW alone sends only ACQ, and ALL sends
                        // ACQ and RAW with the FW cursor samples.
                        if (GroupBoxRaw.Visible && m_calibration_channel == ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW)
                        {
                            int echo1 = law.ChannelFW.SoundPathCursor1Sample;
                            int echo2 = law.ChannelFW.SoundPathCursor2Sample;
                            
                            commandProcessor.CalibrateACQTwoEchoes((ivF1RequestObjectChannel)(int)channel.ID, echo1,
                                              echo2, positionEcho1, positionEcho2, this.ProgramDelayCheckBox.Checked);
                        }
                        else
                        {
                            int echo1 = law.ChannelFW.SoundPathCursor1Sample; 
                            int echo2 = law.ChannelFW.SoundPathCursor2Sample;

                            commandProcessor.CalibrateACQTwoEchoes((ivF1RequestObjectChannel)(int)channel.ID, echo1,
                                              echo2, positionEcho1, positionEcho2, this.ProgramDelayCheckBox.Checked);

                            commandProcessor.CalibrateRAWTwoEchoes((ivF1RequestObjectChannel)(int)channel.ID, echo1,
                                              echo2, positionEcho1, positionEcho2);  
                        }
                        
                    }
                    break;
            }

        }

        /// <summary>
        /// Enables or disables the editing controls and any echo or TOFD panels that exist. The
        /// velocity box follows p whatever the mode; later calls to FillProperties or
        /// UpdateCalibrationMode set it again from the mode.
        /// </summary>
        public void EnableUI(bool p)
        {
            this.CalibrationModeComboBox.Enabled = p;
            this.TechniqueComboBox.Enabled       = p;
            this.CalibrateButton.Enabled = p;
            if (this.m_echo1 != null)
            {
                this.m_echo1.EnableGroup = p;
            }
            if (this.m_echo2 != null)
            {
                this.m_echo2.EnableGroup = p;
            }

            if (m_tofd != null)
            {
                m_tofd.EnableGroup = p;
            }

            VelocityTextBox.Enabled = p;

        }

        /// <summary>
        /// Runs when the user commits a mode. The combo index is cast to CALIBRATION_MODE and
        /// stored on the physical channel, then copied to the targets chosen by
        /// m_calibration_channel. IG updates the interface gate mode on FW, AT and RAW; FW updates
        /// only ChannelFW; ALL updates FW, AT and RAW. The panels are then rebuilt.
        /// </summary>
        private void OnCalibrationMode(object sender, EventArgs e)
        {
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw law    = channel.ActiveFocalLaw;

            // Modo para la cadena de medida FW
            channel.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;
            switch (m_calibration_channel)
            {
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                    if (law.ChannelRAW != null)
                    {
                        law.ChannelRAW.CalibrationMode  = channel.CalibrationMode;
                    }

                    break;

                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                    if (law.ChannelFW != null)
                    {
                        (law.ChannelFW.InterfaceGate as ivF1InterfaceGate).CalibrationMode = channel.CalibrationMode;
                    }
                    if (law.ChannelAT != null)
                    {
                        (law.ChannelAT.InterfaceGate as ivF1InterfaceGate).CalibrationMode = channel.CalibrationMode;
                    }
                    if (law.ChannelRAW != null)
                    {
                        (law.ChannelRAW.InterfaceGate as ivF1InterfaceGate).CalibrationMode = channel.CalibrationMode;
                    }
                    break;

                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                    if (law.ChannelFW != null)
                    {
                        law.ChannelFW.CalibrationMode   = channel.CalibrationMode;
                    }
                    break;
                default:
                    if (law.ChannelFW != null)
                    {
                        law.ChannelFW.CalibrationMode   = channel.CalibrationMode;
                    }
                    if (law.ChannelAT != null)
                    {
                         law.ChannelAT.CalibrationMode  = channel.CalibrationMode;
                    }
                    if (law.ChannelRAW != null)
                    {
                        law.ChannelRAW.CalibrationMode   = channel.CalibrationMode;
                    }
                    break;
            }

            UpdateCalibrationMode();
        }

        /// <summary>
        /// Reloads velocity, mode and technique from the targeted chain after a mode or calibration
        /// command finishes, so the UI shows the values the calibration produced.
        /// </summary>
        private void OnProcessCommandFinished(object sender, ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e)
        {
            if (e.CommandId == ivF1CommandId.SetCalibrationMode ||
                e.CommandId == ivF1CommandId.CalibrateACQ ||
                e.CommandId == ivF1CommandId.CalibrateRAW)
            {
                ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
                if (channel == null) return;

                ivF1FocalLaw law    = channel.ActiveFocalLaw;
                mutUnit velUnit     = law.ProjectFW.MeasureUnits.GetDefault(mutUnit.UnitsType.Velocity);
                ivF1Channel ch      = null;

                // Same reload as the visible branch of FillProperties, but without the delay or
                // physical-channel update. Its velocity unit comes from ProjectFW rather than
                // MainProject. An ALL target matches no case, so the controls keep their values.
                switch (m_calibration_channel)
                {
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                        ch  = law.ChannelRAW;

                        VelocityTextBox.Value       = velUnit.ConvertFromBase(ch.MaterialSoundSpeed);
                        CalibrationModeComboBox.SelectedIndex = (int)ch.CalibrationMode;
                        TechniqueComboBox.SelectedIndex = (int)ch.CalibrationTechnique;

                        if (ch.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                        {
                            VelocityTextBox.Enabled = true;
                        }
                        else
                        {
                            VelocityTextBox.Enabled = false;
                        }

                        break;

                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                        ch = law.ChannelRAW;

                        ivF1InterfaceGate ig    = (ch.InterfaceGate as ivF1InterfaceGate);

                        VelocityTextBox.Value = velUnit.ConvertFromBase(ch.InterfaceGate.MaterialVelocity);
                        CalibrationModeComboBox.SelectedIndex   = (int)ig.CalibrationMode;
                        TechniqueComboBox.SelectedIndex         = (int)ig.CalibrationTechnique;
                        
                        if (ig.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                        {
                            VelocityTextBox.Enabled = true;
                        }
                        else
                        {
                            VelocityTextBox.Enabled = false;
                        }

                        break;
                        
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                        ch  = law.ChannelFW;

                        VelocityTextBox.Value       = velUnit.ConvertFromBase(ch.MaterialSoundSpeed);
                        CalibrationModeComboBox.SelectedIndex = (int)ch.CalibrationMode;
                        TechniqueComboBox.SelectedIndex = (int)ch.CalibrationTechnique;

                        if (ch.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
                        {
                            VelocityTextBox.Enabled = true;
                        }
                        else
                        {
                            VelocityTextBox.Enabled = false;
                        }
                        break;
                }
            }
            else if (e.CommandId == ivF1CommandId.GetCalibratedVelocityEcho  ||
                     e.CommandId == ivF1CommandId.GetCalibratedVelocityIG    ||
                     e.CommandId == ivF1CommandId.GetCalibratedVelocityRAW   )    
            {
                ivF1CommandError error = e.Result.Error;
            }
        }

        /// <summary>
        /// Builds the panel set in EchoPanels from the stored physical channel's mode and
        /// technique. One-echo mode shows echo 1, plus the TOFD panel for TOFD techniques. Other
        /// modes show echo 1 and echo 2. Removed panels are kept in their fields, not disposed. The
        /// flow panel places controls in the order they were added, so echo 1 comes first.
        /// </summary>
        private void UpdateCalibrationMode()
        {
            if (this.m_physical_channel == null) return;

            mutUnit pathUnit = this.m_physical_channel.SoundPathUnit;

            if (this.m_physical_channel.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
            {
                // Remove controles para dos echos en caso que estén en la ventana
                if (m_echo2 != null && EchoPanels.Controls.Contains(m_echo2))
                {
                    EchoPanels.Controls.Remove(m_echo2);
                }

                // Crea el control para el echo 1 en caso que no exista
                if (m_echo1 == null)
                {
                    // The handler is attached only when the panel is created, so repeated calls
                    // never subscribe it twice.
                    m_echo1 = new ivF1EchoDataCalibration();
                    m_echo1.SampleEchoChanged += new ivF1EchoDataCalibration.SampleEchoChangedDelegate(m_echo1_SampleEchoChanged);
                    m_echo1.NameGroup = "Echo 1";
                    m_echo1.EnableGroup = true;
                }
                
                // Añade el control de echo 1 en caso de que no esté
                if(!EchoPanels.Controls.Contains(m_echo1))
                {
                    EchoPanels.Controls.Add(m_echo1);
                }
                // The unit label is refreshed on every call, so it follows changes to the
                // channel's sound-path unit.
                m_echo1.LabelUnitEcho = pathUnit.Label;

                VelocityTextBox.Enabled = true;

                switch (this.m_physical_channel.CalibrationTechnique)
                {
                    case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_BACKWALL:
                    case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_LATWAVE:
                        if (m_tofd == null)
                        {
                            m_tofd = new ivTOFDParametersControl();
                            m_tofd.EnableGroup = true;
                            m_tofd.DistanceChanged += OnTOFDDistanceChanged;
                        }
                        // The TOFD panel is rebound to the current FW chain and its units on each
                        // call, so switching focal law or channel takes effect.
                        m_tofd.Channel = this.m_physical_channel.ActiveFocalLaw.ChannelFW;
                        m_tofd.Units = this.m_physical_channel.ActiveFocalLaw.ProjectFW.MeasureUnits;
                        if (!EchoPanels.Controls.Contains(m_tofd))
                        {
                            EchoPanels.Controls.Add(m_tofd);
                        }

                        // Parameters are computed before the panel refresh so the panel shows
                        // up-to-date values, including the distance that OnCalibrate uses as the
                        // known position.
                        this.m_physical_channel.ActiveFocalLaw.ChannelFW.TOFDParameters.Compute();
                        m_tofd.RefreshParameters(true);
                        break;
                    default:
                        if (m_tofd != null && EchoPanels.Controls.Contains(m_tofd))
                        {
                            EchoPanels.Controls.Remove(m_tofd);
                        }
                        break;
                }
            }
            else 
            {
                // Remove controles para TOFD en caso que estén en la ventana
                if (m_tofd != null && EchoPanels.Controls.Contains(m_tofd))
                {
                    EchoPanels.Controls.Remove(m_tofd);
                }

                // Crea el control para el echo 1 en caso que no exista
                if (m_echo1 == null)
                {
                    m_echo1 = new ivF1EchoDataCalibration();
                    m_echo1.SampleEchoChanged += new ivF1EchoDataCalibration.SampleEchoChangedDelegate(m_echo1_SampleEchoChanged);
                    m_echo1.NameGroup = "Echo 1";
                    m_echo1.EnableGroup = true;
                }
                // Crea el control para el echo 2 en caso que no exista
                if (m_echo2 == null)
                {
                    m_echo2 = new ivF1EchoDataCalibration();
                    m_echo2.SampleEchoChanged += new ivF1EchoDataCalibration.SampleEchoChangedDelegate(m_echo2_SampleEchoChanged);
                    m_echo2.NameGroup = "Echo 2";
                    m_echo2.EnableGroup = true;
                }

                // Añade el control de echo 1 en caso de que no esté
                if (!EchoPanels.Controls.Contains(m_echo1))
                {
                    EchoPanels.Controls.Add(m_echo1);
                }
                // Añade el control de echo 2 en caso de que no esté
                if (!EchoPanels.Controls.Contains(m_echo2))
                {
                    EchoPanels.Controls.Add(m_echo2);
                }
                m_echo1.LabelUnitEcho = pathUnit.Label;
                m_echo2.LabelUnitEcho = pathUnit.Label;

                VelocityTextBox.Enabled = false;

                
            }
        }
        
        /// <summary>
        /// The user changed echo 2's sample. Cursor 2 of the active focal law's FW chain is moved
        /// to that sample whatever the target chain, and the system is notified so other views
        /// redraw.
        /// </summary>
        private void m_echo2_SampleEchoChanged(int newValue)
        {
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw law            = channel.ActiveFocalLaw;

            // The cursor takes the sample's sound path in base units; the raw sample is stored
            // separately in SoundPathCursor2Sample.
            law.ChannelFW.SoundPathCursor2 = law.ChannelFW.SampleToSoundPath(newValue);
            law.ChannelFW.SoundPathCursor2Sample = newValue;

        
             m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_physical_channel, ivPhysicalChannel.Changes.Method, this.m_physical_channel.ActiveShot);
        }

        /// <summary>
        /// Same as the echo 2 handler but for cursor 1: the FW chain's sound path and raw sample
        /// are both updated, then a change notification is raised for the stored physical channel.
        /// </summary>
        private void m_echo1_SampleEchoChanged(int newValue)
        {
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw law            = channel.ActiveFocalLaw;

            law.ChannelFW.SoundPathCursor1 = law.ChannelFW.SampleToSoundPath(newValue);
            law.ChannelFW.SoundPathCursor1Sample = newValue;
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_physical_channel, ivPhysicalChannel.Changes.Method, this.m_physical_channel.ActiveShot);
        }

        /// <summary>
        /// Keeps echo 1's position text equal to the TOFD distance, without a unit label, so
        /// OnCalibrate's panel fallback matches. It also assigns the FW chain's TOFD parameters to
        /// the RAW and AT chains where they exist. It assumes m_echo1 exists; the TOFD panel is
        /// only added after echo 1 has been created.
        /// </summary>
        private void OnTOFDDistanceChanged(object sender, EventArgs e)
        {
            if (this.m_physical_channel == null) return;

            mutUnit pathUnit = this.m_physical_channel.SoundPathUnit;

            switch (this.m_physical_channel.CalibrationTechnique)
            {
                case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_BACKWALL:
                case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_LATWAVE:
                    m_echo1.PositionEcho = pathUnit.FromBaseToStringNoLabel(this.m_physical_channel.ActiveFocalLaw.ChannelFW.TOFDParameters.Distance);

                    if (this.m_physical_channel.ActiveFocalLaw.ChannelRAW != null)
                    {
                        this.m_physical_channel.ActiveFocalLaw.ChannelRAW.TOFDParameters = this.m_physical_channel.ActiveFocalLaw.ChannelFW.TOFDParameters;
                    }

                    if (this.m_physical_channel.ActiveFocalLaw.ChannelAT != null)
                    {
                        this.m_physical_channel.ActiveFocalLaw.ChannelAT.TOFDParameters = this.m_physical_channel.ActiveFocalLaw.ChannelFW.TOFDParameters;
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs when the user commits a technique. The combo index is cast to CALIBRATION_TECHNIQUE
        /// and stored on the physical channel. A TOFD choice first forces one-echo mode, then the
        /// technique is written to the target chains, and the panels are rebuilt.
        /// </summary>
        private void OnTechnique(object sender, EventArgs e)
        {
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw law   = channel.ActiveFocalLaw;
            ivF1Channel.CALIBRATION_TECHNIQUE technique = (ivF1Channel.CALIBRATION_TECHNIQUE)this.TechniqueComboBox.SelectedIndex;

            channel.CalibrationTechnique = technique;

            switch (technique)
            {
                case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_BACKWALL:
                case ivF1Channel.CALIBRATION_TECHNIQUE.TOFD_LATWAVE:
                    channel.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                    // For TOFD, one-echo mode is forced on the target's chains: ALL sets FW, AT
                    // and RAW; FW sets FW and AT; RAW sets RAW. An IG target leaves chain and
                    // interface gate modes as they are.
                    switch (m_calibration_channel)
                    {
                        case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.ALL:
                            if (law.ChannelFW != null)
                            {
                                law.ChannelFW.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                            }
                            if (law.ChannelAT != null)
                            {
                                law.ChannelAT.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                            }
                            if (law.ChannelRAW != null)
                            {
                                law.ChannelRAW.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                            }
                            break;
                        case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                            if (law.ChannelFW != null)
                            {
                                law.ChannelFW.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                            }
                            if (law.ChannelAT != null)
                            {
                                law.ChannelAT.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                            }
                            break;
                        case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                            if (law.ChannelRAW != null)
                            {
                                law.ChannelRAW.CalibrationMode = ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO;
                            }
                            break;
                    }
                    
                    // Setting the index from code does not run OnCalibrationMode; the mode has
                    // already been written above.
                    CalibrationModeComboBox.SelectedIndex = 0;
                    CalibrationModeComboBox.Enabled = false;
                    break;
                default:
                    if (!CalibrationModeComboBox.Enabled)
                    {
                        CalibrationModeComboBox.Enabled = true;
                    }
                    break;
            }

            switch (m_calibration_channel)
            {
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                    if (law.ChannelRAW != null)
                    {
                        law.ChannelRAW.CalibrationTechnique = technique;
                    }
                    break;
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                    if (law.ChannelFW != null)
                    {
                        (law.ChannelFW.InterfaceGate as ivF1InterfaceGate).CalibrationTechnique = technique;
                    }
                    if (law.ChannelAT != null)
                    {
                        (law.ChannelAT.InterfaceGate as ivF1InterfaceGate).CalibrationTechnique = technique;
                    }
                    if (law.ChannelRAW != null)
                    {
                        (law.ChannelRAW.InterfaceGate as ivF1InterfaceGate).CalibrationTechnique = technique;
                    }
                    break;
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                    if (law.ChannelFW != null)
                    {
                        law.ChannelFW.CalibrationTechnique = technique;
                    }
                    break;
                default:
                    if (law.ChannelFW != null)
                    {
                        law.ChannelFW.CalibrationTechnique = technique;
                    }
                    if (law.ChannelAT != null)
                    {
                        law.ChannelAT.CalibrationTechnique = technique;
                    }
                    if (law.ChannelRAW != null)
                    {
                        law.ChannelRAW.CalibrationTechnique = technique;
                    }
                    break;
            }

            UpdateCalibrationMode();
        }

        /// <summary>
        /// Converts the displayed velocity to base units and writes the value converted back into
        /// the box. The base value is stored only in one-echo mode, on the chains chosen by the
        /// target. The box's range starts at 1 with coercion, so smaller entries become 1 before
        /// conversion.
        /// </summary>
        private void VelocityTextBox_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)this.m_electronic_system.PhysicalChannels[this.m_electronic_system.ActivePhysicalChannel];
            if (channel == null) return;

            ivF1FocalLaw law    = channel.ActiveFocalLaw;
            mutUnit velUnit     = law.ProjectFW.MeasureUnits.GetDefault(mutUnit.UnitsType.Velocity);

            double val = velUnit.ConvertToBase(VelocityTextBox.Value);
            VelocityTextBox.Value   = velUnit.ConvertFromBase(val);

            if (channel.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
            {
                // An IG target sets the interface gate velocity on FW, AT and RAW; FillProperties
                // reads it back from the RAW gate.
                switch (m_calibration_channel)
                {
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                        if (law.ChannelRAW != null)
                        {
                            law.ChannelRAW.MaterialSoundSpeed    = val;
                        }

                        break;

                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                        if (law.ChannelFW != null)
                        {
                            law.ChannelFW.InterfaceGate.MaterialVelocity    = val;
                        }
                        if (law.ChannelAT != null)
                        {
                            law.ChannelAT.InterfaceGate.MaterialVelocity = val;
                        }
                        if (law.ChannelRAW != null)
                        {
                            law.ChannelRAW.InterfaceGate.MaterialVelocity   = val;
                        }

                        break;

                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:

                        if (law.ChannelFW != null)
                        {
                            law.ChannelFW.MaterialSoundSpeed    = val;
                        }
                        break;

                    default:
                        if (law.ChannelFW != null)
                        {
                            law.ChannelFW.MaterialSoundSpeed    = val;
                        }
                        if (law.ChannelAT != null)
                        {
                            law.ChannelAT.MaterialSoundSpeed    = val;
                        }
                        if (law.ChannelRAW != null)
                        {
                            law.ChannelRAW.MaterialSoundSpeed   = val;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The index maps straight to FW, RAW or IG (0, 1, 2). The whole control is then reloaded
        /// from the stored channel, which also recolours it and rebuilds the panels.
        /// </summary>
        private void ComboBoxChannelCalibrated_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.m_calibration_channel = (ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL)this.ComboBoxChannelCalibrated.SelectedIndex;
            FillProperties(m_physical_channel);
        }

        /// <summary>
        /// Colour-codes the target: RAW is red, IG is lime, FW and ALL are white. For RAW and IG
        /// the selector is shown on a black background. Echo panels take the target colour
        /// according to the physical channel's mode; the TOFD panel is not recoloured.
        /// </summary>
        private void SelectCalibrationChannel()
        {
            if (this.m_physical_channel == null) return;

            Color color = Color.White;
            switch (m_calibration_channel)
            {
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                    color = Color.Red;
                    GroupBoxVelocity.ForeColor = Color.Red;
                    ComboBoxChannelCalibrated.ForeColor = Color.Red;
                    ComboBoxChannelCalibrated.BackColor = Color.Black;
                    CalibrateButton.ForeColor = Color.Red;
                    break;

                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                    color = Color.Lime;
                    GroupBoxVelocity.ForeColor = Color.Lime;
                    ComboBoxChannelCalibrated.ForeColor = Color.Lime;
                    ComboBoxChannelCalibrated.BackColor = Color.Black;
                    CalibrateButton.ForeColor = Color.Lime;
                    break;
                
                case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                    color = Color.White;
                    GroupBoxVelocity.ForeColor = Color.White;
                    ComboBoxChannelCalibrated.ForeColor = Color.Black;
                    ComboBoxChannelCalibrated.BackColor = Color.White;
                    CalibrateButton.ForeColor = Color.White;
                    break;

                default:
              
                    GroupBoxVelocity.ForeColor = Color.White;
                    ComboBoxChannelCalibrated.ForeColor = Color.Black;
                    ComboBoxChannelCalibrated.BackColor = Color.White;
                    CalibrateButton.ForeColor = Color.White;
                    break;
            }

            switch (m_physical_channel.CalibrationMode)
            {
                case ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO:

                    if (m_echo1 != null)
                    {
                        m_echo1.GroupColor = color;
                    }
                    break;

                case ivF1Channel.CALIBRATION_MODE.CAl_TWO_ECHOES:
                    if (m_echo1 != null)
                    {
                        m_echo1.GroupColor = color;
                    }
                    if (m_echo2 != null)
                    {
                        m_echo2.GroupColor = color;
                    }
                    break;
            }
        }

        /// <summary>
        /// Recalculates only the displayed wedge delay in the newly chosen unit, with the same
        /// formula as FillProperties. An ALL target with the selector visible leaves ch null, so
        /// the delay is not changed.
        /// </summary>
        private void UnitsComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.m_physical_channel == null) return;

            ivF1FocalLaw law = this.m_physical_channel.ActiveFocalLaw;

            // Same fallback as in FillProperties: entry 5 of the planning sound-path units, unless
            // the combo has a selection and its unit list in Tag.
            mutUnit defaultTimeUnit = this.m_electronic_system.AcquisitionManager.Planning.MeasureUnits.SoundPath[5];
            if (this.UnitsComboBox.SelectedIndex != -1 &&
                this.UnitsComboBox.Tag != null)
            {
                defaultTimeUnit = (this.UnitsComboBox.Tag as List<mutUnit>)[this.UnitsComboBox.SelectedIndex];
            }

            if (this.GroupBoxRaw.Visible)
            {
                ivF1Channel ch = null;
                switch (m_calibration_channel)
                {
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.RAW:
                        ch = law.ChannelRAW;
                        break;
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.IG:
                        ch = law.ChannelRAW;
                        break;
                    case ivF1ConventionalChannelCalibration.CALIBRATIONCHANNEL.FW:
                        ch = law.ChannelFW;
                        break;
                }

                if (ch != null)
                {
                    double soundPath = ch.ConvertSoundPathToUnit(ch.SoundPathOrigin, defaultTimeUnit);
                    double standOff = ch.ConvertSoundPathToUnit(0, defaultTimeUnit);
                    DelayEdit.Value = standOff - soundPath;
                }
            }
            else
            {
                double soundPath = law.ChannelFW.ConvertSoundPathToUnit(law.ChannelFW.SoundPathOrigin, defaultTimeUnit);
                double standOff = law.ChannelFW.ConvertSoundPathToUnit(0, defaultTimeUnit);
                DelayEdit.Value = standOff - soundPath;
            }
        }
    }
}
