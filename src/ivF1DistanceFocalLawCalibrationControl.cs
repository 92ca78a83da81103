/*
 * Provides a Windows Forms panel for calibrating the sound-path distance of the active shot of a
 * scan calibration on an ivF1 system. FillProperties loads the active focal law's FW channel
 * settings into the editors, and FillMeasures refreshes the echo amplitude and sample readings and
 * tracks which shot is active. The reflector type and the depth or sound-path choice for each echo
 * go through GetSoundPath, which turns an entered position into a sound path.
 * UpdateSoundPathTextbox previews that path, and CalibrateButton_Click passes it to the one-echo
 * or two-echo calibration. ElectronicSystem and Calibration are read by most handlers without a
 * null check, so both should be set before the controls are used.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Glass;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using C1.Win.C1TrueDBGrid;
using NationalInstruments.UI;
using CustomControls;

using MutGUIKernel;
using mutKernel;
using ivF1.FPA128M;
using ivKernel;

#endregion


namespace ivF1
{
	/// <summary>
	/// Kept out of the designer toolbox; the control is created and fed from code through
	/// FillProperties, FillMeasures, EnableUI and the two properties.
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1DistanceFocalLawCalibrationControl : UserControl
	{
        /// <summary>
        /// Scan calibration being edited; null until the Calibration setter runs, which also moves
        /// the OnCalibrationChanged subscription onto it. CalibrateButton_Click and
        /// pictureBox1_Click dereference it directly.
        /// </summary>
        private ivF1ScanCalibration m_calibration = null;
        /// <summary>
        /// Selects which acquisition channels receive mode and velocity edits: RAW only, the
        /// interface gates of FW/AT/RAW (IG), FW only, or FW, AT and RAW for any other value.
        /// FillProperties resets it to ALL, so the default branches apply unless CalibrationChannel
        /// is set after each fill.
        /// </summary>
        private ivFPACalibrationChannel m_calibration_channel;
		private ivF1 m_electronic_system;
        /// <summary>
        /// Channel last passed to FillProperties, null until then; only the units handler consults
        /// it, while the other handlers look up the active physical channel through
        /// m_electronic_system each time.
        /// </summary>
        private ivF1PhysicalChannel m_physical_channel;
		/// <summary>
		/// Source of the active physical channel for every handler; OnCalibrationMode,
		/// CalibrateButton_Click and the velocity handlers dereference it without checking, and
		/// UpdateSoundPathTextbox returns early while it is null.
		/// </summary>
		public ivF1 ElectronicSystem
		{
			get { return m_electronic_system; }
			set { m_electronic_system = value; }
		}

		/// <summary>
		/// Index into m_calibration.Shots and the shot passed to GetSoundPath. It starts at -1 so
		/// that the first FillMeasures sees a difference from any real shot index, and it changes
		/// only while a calibration is set.
		/// </summary>
		private int m_active_shot = -1;

        

        /// <summary>
        /// Fills the combo boxes from the nested enums and preselects CURSOR and FBH. Any handler
        /// reached from these selections does not touch the physical channel, because
        /// UpdateSoundPathTextbox returns while m_electronic_system is still null.
        /// </summary>
        public ivF1DistanceFocalLawCalibrationControl()
        {
            
            InitializeComponent();

            m_calibration_channel = ivFPACalibrationChannel.ALL;
            m_physical_channel = null;

            // The measuring-tool combo is hidden and disabled in the designer, and EnableUI always
            // keeps it disabled, so this selection is never changed by the user.
            mutGUIUtils.SetEnumToComboBox(MeasuringToolComboBox, typeof(CalibrationMeasuringTool));
            mutGUIUtils.SetComboBoxSelectedEnum(MeasuringToolComboBox, CalibrationMeasuringTool.CURSOR);

            // The third argument to SetEnumToComboBox is passed only for the reflector combos;
            // every later read of these combos treats an unselected value as FBH.
            mutGUIUtils.SetEnumToComboBox(ReflectorComboBox1, typeof(CalibrationReflector), true);
            mutGUIUtils.SetEnumToComboBox(ReflectorComboBox2, typeof(CalibrationReflector), true);
            mutGUIUtils.SetComboBoxSelectedEnum(ReflectorComboBox1, CalibrationReflector.FBH);
            mutGUIUtils.SetComboBoxSelectedEnum(ReflectorComboBox2, CalibrationReflector.FBH);
        }


        /// <summary>
        /// Refreshes the echo 1 and echo 2 readouts from the active focal law. RAW and IG read the
        /// RAW channel's cursor measures, and FW and every other mode read the FW channel. Each
        /// measures array is indexed by that cursor's current mode. When the channel's active shot
        /// differs from m_active_shot, it updates the shot label and the sound-path preview.
        /// </summary>
        public void FillMeasures(ivF1PhysicalChannel channel)
        {
            mutUnit sound_path_unit = channel.SoundPathUnit;
            mutUnit amplitude_unit = channel.AmplitudeUnit;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            mutUnit sound_velocity_unit = ((mutProject)focal_law.MainProject).MeasureUnits.GetDefault(mutUnit.UnitsType.MATERIAL_VELOCITY);

            switch (m_calibration_channel)
            {
                case ivFPACalibrationChannel.RAW:
                case ivFPACalibrationChannel.IG:
                    // The cursor mode enum, cast to int, selects the slot in the measures array;
                    // for example, a Cursor1Mode with value 1 reads MeasuresCursor1Amplitude[1].
                    AmplitudeEcho1TextBox.Text = amplitude_unit.FromBaseToString(focal_law.ChannelRAW.MeasuresCursor1Amplitude[(int)focal_law.ChannelRAW.Cursor1Mode], true);
                    AmplitudeEcho2TextBox.Text = amplitude_unit.FromBaseToString(focal_law.ChannelRAW.MeasuresCursor2Amplitude[(int)focal_law.ChannelRAW.Cursor2Mode], true);
                    SampleEcho1TextBox.Text = focal_law.ChannelRAW.MeasuresCursor1Samples[(int) focal_law.ChannelRAW.Cursor1Mode].ToString();
                    SampleEcho2TextBox.Text = focal_law.ChannelRAW.MeasuresCursor2Samples[(int)focal_law.ChannelRAW.Cursor2Mode].ToString();
                    break;

                case ivFPACalibrationChannel.FW:
                    AmplitudeEcho1TextBox.Text = amplitude_unit.FromBaseToString(focal_law.ChannelFW.MeasuresCursor1Amplitude[(int)focal_law.ChannelFW.Cursor1Mode], true);
                    AmplitudeEcho2TextBox.Text = amplitude_unit.FromBaseToString(focal_law.ChannelFW.MeasuresCursor2Amplitude[(int)focal_law.ChannelFW.Cursor2Mode], true);
                    SampleEcho1TextBox.Text = focal_law.ChannelFW.MeasuresCursor1Samples[(int)focal_law.ChannelFW.Cursor1Mode].ToString();
                    SampleEcho2TextBox.Text = focal_law.ChannelFW.MeasuresCursor2Samples[(int)focal_law.ChannelFW.Cursor2Mode].ToString();
                    break;

                default:
                    AmplitudeEcho1TextBox.Text = amplitude_unit.FromBaseToString(focal_law.ChannelFW.MeasuresCursor1Amplitude[(int)focal_law.ChannelFW.Cursor1Mode], true);
                    AmplitudeEcho2TextBox.Text = amplitude_unit.FromBaseToString(focal_law.ChannelFW.MeasuresCursor2Amplitude[(int)focal_law.ChannelFW.Cursor2Mode], true);
                    SampleEcho1TextBox.Text = focal_law.ChannelFW.MeasuresCursor1Samples[(int)focal_law.ChannelFW.Cursor1Mode].ToString();
                    SampleEcho2TextBox.Text = focal_law.ChannelFW.MeasuresCursor2Samples[(int)focal_law.ChannelFW.Cursor2Mode].ToString();
                    break;
            }
            
            // With a calibration set, m_active_shot follows the channel, and the label is
            // one-based: ActiveShot 2 shows "Calibrating Shot 3". Without a calibration,
            // m_active_shot stays unchanged, so this block runs again on every call.
            if(m_active_shot != channel.ActiveShot)
            {
                if(m_calibration != null)
                {
                    m_active_shot = channel.ActiveShot;

                    labelShot.Text = String.Format("Calibrating Shot {0}", m_active_shot + 1);

                }

                // The preview depends on the shot because depth positions are divided by that
                // shot's beam orientation in GetSoundPath.
                UpdateSoundPathTextbox();
            }

        }
        /// <summary>
        /// Swapping calibrations unhooks the old instance's OnCalibrationChanged before hooking the
        /// new one. The reference check keeps a repeated assignment of the same object from
        /// subscribing twice. Assigning null only unsubscribes.
        /// </summary>
        public ivF1ScanCalibration Calibration
		{
            get { return m_calibration; }
            set
            {
                if (!object.ReferenceEquals(m_calibration, value))
                {
                    if (m_calibration != null)
                    {
                        m_calibration.OnCalibrationChanged -= new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_calibration_OnCalibrationChanged);
                    }

                    if (value != null)
                    {
                        value.OnCalibrationChanged += new ivF1ScanCalibration.ivF1ScanCalibrationChanged(m_calibration_OnCalibrationChanged);
                    }

                    m_calibration = value;
                }

            }
        }

		/// <summary>
		/// Only meaningful when set after FillProperties, which overwrites it with ALL.
		/// </summary>
		internal ivFPACalibrationChannel CalibrationChannel
		{
			get { return m_calibration_channel; }
			set { m_calibration_channel = value; }
		}
		/// <summary>
		/// Loads editable settings from the channel's active focal law, always from its FW channel.
		/// A null channel clears m_physical_channel and returns without touching the UI.
		/// </summary>
		public void FillProperties(ivF1PhysicalChannel channel)
        {
            m_physical_channel = channel;
            if (m_physical_channel == null)
                return;

            mutUnit sound_path_unit = channel.SoundPathUnit;
            mutUnit amplitude_unit = channel.AmplitudeUnit;
            ivF1FocalLaw focal_law = channel.ActiveFocalLaw;
            mutUnit sound_velocity_unit = ((mutProject)focal_law.MainProject).MeasureUnits.GetDefault(mutUnit.UnitsType.MATERIAL_VELOCITY);

            //Always show FW data
            m_calibration_channel = ivFPACalibrationChannel.ALL;
            
            VelocityTextBox.Value = sound_velocity_unit.ConvertFromBase(focal_law.ChannelFW.MaterialSoundSpeed);
            // Combo indexes are the enum values cast to int, so the item order in
            // InitializeComponent must match the enum order. When the index changes, WinForms
            // raises SelectedIndexChanged, so OnCalibrationMode runs here and writes the mode back
            // to the channels.
            CalibrationModeComboBox.SelectedIndex = (int)focal_law.ChannelFW.CalibrationMode;
            TechniqueComboBox.SelectedIndex = (int)focal_law.ChannelFW.CalibrationTechnique;

            // The velocity is typed in only for one-echo calibration; the two-echo path computes
            // it and writes it back after calibrating.
            if (focal_law.ChannelFW.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
            {
                VelocityTextBox.Enabled = true;
            }
            else
            {
                VelocityTextBox.Enabled = false;
            }

            // The interface offset starts at zero on every fill.
            InterfaceTextBox.Value = 0;

            // Every position and sound-path unit label shows the channel's sound-path unit,
            // replacing the designer's placeholder text.
            LabelUnit1.Text = sound_path_unit.Label;
			LabelUnit2.Text = sound_path_unit.Label;
            LabelSoundPathUnit1.Text = sound_path_unit.Label;
            LabelSoundPathUnit2.Text = sound_path_unit.Label;
            LabelUnit3.Text = sound_path_unit.Label;
        }

        /// <summary>
        /// Enables or disables every input at once, except the measuring tool, which always stays
        /// disabled. Passing true enables VelocityTextBox and PositionEcho2TextBox regardless of
        /// mode, so mode-dependent enabling from OnCalibrationMode or FillProperties holds only if
        /// it runs after this call.
        /// </summary>
        public void EnableUI(bool p)
        {
            TechniqueComboBox.Enabled = p;
            CalibrationModeComboBox.Enabled = p;
            MeasuringToolComboBox.Enabled = false;
            VelocityTextBox.Enabled = p;
            InterfaceTextBox.Enabled = p;
            

            SoundPathRadioButton1.Enabled = p;
            DepthRadioButton1.Enabled = p;
            PositionEcho1TextBox.Enabled = p;
            AmplitudeEcho1TextBox.Enabled = p;
            SampleEcho1TextBox.Enabled = p;
            ReflectorComboBox1.Enabled = p;
            textBoxRadius1.Enabled = p;
            textBoxSoundPath1.Enabled = p;

            SoundPathRadioButton2.Enabled = p;
            DepthRadioButton2.Enabled = p;
            PositionEcho2TextBox.Enabled = p;
            AmplitudeEcho2TextBox.Enabled = p;
            SampleEcho2TextBox.Enabled = p;
            ReflectorComboBox2.Enabled = p;
            textBoxRadius2.Enabled = p;
            textBoxSoundPath2.Enabled = p;

            CalibrateButton.Enabled = p;
        }

        /// <summary>
        /// Handles mode changes. It stores the mode on the active physical channel and on the
        /// channels selected by m_calibration_channel, then shows the echo 2 group only for
        /// two-echo calibration. It ends by calling the reflector handler with a null sender, which
        /// falls into that handler's reflector 2 branch and then refreshes the radius fields and
        /// the sound-path preview.
        /// </summary>
        private void OnCalibrationMode(object sender, EventArgs e)
		{
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            ivF1FocalLaw focal_law = physical_channel.ActiveFocalLaw;


            // The combo index is taken as the CALIBRATION_MODE value: index 0 for "One Echo +
            // Speed" and 1 for "Two Echoes". UpdateSoundPathTextbox tests index 1 directly.
            physical_channel.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

            switch (m_calibration_channel)
			{
				case ivFPACalibrationChannel.RAW:
					if (focal_law.ChannelRAW != null)
						focal_law.ChannelRAW.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;
					break;

				// In IG mode the mode is stored on each channel's interface gate, not on the
				// channel itself. Each channel is skipped if null.
				case ivFPACalibrationChannel.IG:
					if (focal_law.ChannelFW != null)
						((ivF1InterfaceGate)focal_law.ChannelFW.InterfaceGate).CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					if (focal_law.ChannelAT != null)
						((ivF1InterfaceGate)focal_law.ChannelAT.InterfaceGate).CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					if (focal_law.ChannelRAW != null)
						((ivF1InterfaceGate)focal_law.ChannelRAW.InterfaceGate).CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					break;

				case ivFPACalibrationChannel.FW:
					if (focal_law.ChannelFW != null)
						focal_law.ChannelFW.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					break;

				default:
					if (focal_law.ChannelFW != null)
						focal_law.ChannelFW.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					if (focal_law.ChannelAT != null)
						focal_law.ChannelAT.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					if (focal_law.ChannelRAW != null)
						focal_law.ChannelRAW.CalibrationMode = (ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex;

					break;
			}



			// One-echo mode hides and locks echo 2 and unlocks the velocity field; two-echo mode
			// does the reverse.
			if (CalibrationModeComboBox.SelectedIndex == (int)ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
			{
				GroupBoxEcho2.Visible = false;

				PositionEcho2TextBox.Enabled = false;
				VelocityTextBox.Enabled = true;
			}
			else
			{
				GroupBoxEcho2.Visible = true;

				PositionEcho2TextBox.Enabled = true;
				VelocityTextBox.Enabled = false;
			}

            ReflectorComboBox_SelectedIndexChanged(null, null);
		}


		/// <summary>
		/// Forwards the technique to the calibration for the current channel selection. The combo
		/// index is cast to ivACQChannel.CALIBRATION_TECHNIQUE, so the four items must follow that
		/// enum's order. Nothing happens while no calibration is set.
		/// </summary>
		private void OnTechnique(object sender, EventArgs e)
		{
			if (m_calibration != null)
			{
                m_calibration.SetCalibrationTechnique(m_calibration_channel, (ivACQChannel.CALIBRATION_TECHNIQUE)TechniqueComboBox.SelectedIndex);
			}
		}


        /// <summary>
        /// Clears the interface offset once a channel has been loaded, so a value typed in a
        /// previous unit is not carried over.
        /// </summary>
        private void UnitsComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_physical_channel == null)
                return;

            ivF1FocalLaw focal_law = m_physical_channel.ActiveFocalLaw;
            mutUnit sound_path_unit = m_physical_channel.SoundPathUnit;

            InterfaceTextBox.Value = 0;
        }

        /// <summary>
        /// Converts the typed velocity to base units and writes the display value back from that
        /// base value. Only in one-echo mode does it push the value to the channels chosen by
        /// m_calibration_channel; in IG mode it goes to each interface gate's MaterialVelocity.
        /// </summary>
        private void VelocityTextBox_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];

            if (physicalChannel == null)
                return;

            ivF1FocalLaw focal_law = physicalChannel.ActiveFocalLaw;

            mutUnit unit = ((mutProject)focal_law.MainProject).MeasureUnits.GetDefault(mutUnit.UnitsType.MATERIAL_VELOCITY);

            double value = unit.ConvertToBase(VelocityTextBox.Value);
            VelocityTextBox.Value = unit.ConvertFromBase(value);

            // The mode is read from the physical channel, not from the combo, so it follows what
            // OnCalibrationMode last stored.
            if (physicalChannel.CalibrationMode == ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO)
			{
				switch (m_calibration_channel)
				{
					case ivFPACalibrationChannel.RAW:
						if (focal_law.ChannelRAW != null)
							focal_law.ChannelRAW.MaterialSoundSpeed = value;

						break;

					case ivFPACalibrationChannel.IG:
						if (focal_law.ChannelFW != null)
							focal_law.ChannelFW.InterfaceGate.MaterialVelocity = value;

						if (focal_law.ChannelAT != null)
							focal_law.ChannelAT.InterfaceGate.MaterialVelocity =value;

						if (focal_law.ChannelRAW != null)
							focal_law.ChannelRAW.InterfaceGate.MaterialVelocity = value;

						break;

					case ivFPACalibrationChannel.FW:
						if (focal_law.ChannelFW != null)
							focal_law.ChannelFW.MaterialSoundSpeed = value;

						break;

					default:
						if (focal_law.ChannelFW != null)
							focal_law.ChannelFW.MaterialSoundSpeed = value;

						if (focal_law.ChannelAT != null)
							focal_law.ChannelAT.MaterialSoundSpeed = value;

						if (focal_law.ChannelRAW != null)
							focal_law.ChannelRAW.MaterialSoundSpeed = value;

						break;
				}
				
			}

		}


        /// <summary>
        /// Keeps each echo's position-criterion radios consistent with its reflector. Any sender
        /// other than ReflectorComboBox1, including null, is treated as reflector 2. An unselected
        /// reflector counts as FBH. The Depth CheckedChanged handler is detached while the radios
        /// are forced, so the refresh runs once at the end instead of midway.
        /// </summary>
        private void ReflectorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ReflectorComboBox1 == sender)
            {
                CalibrationReflector? selected = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox1);
                if (selected == null)
                    selected = CalibrationReflector.FBH;

                DepthRadioButton1.CheckedChanged -= DepthRadioButton_CheckedChanged;

                // A bottom wall (BW) can be positioned only by sound path, so Depth is cleared and
                // both radios are locked. Other reflectors unlock them without changing the
                // choice.
                if (selected.Value == CalibrationReflector.BW)
                {
                    DepthRadioButton1.Checked = false;
                    SoundPathRadioButton1.Checked = true;

                    DepthRadioButton1.Enabled = false;
                    SoundPathRadioButton1.Enabled = false;
                }
                else
                {
                    DepthRadioButton1.Enabled = true;
                    SoundPathRadioButton1.Enabled = true;
                }

                DepthRadioButton1.CheckedChanged += DepthRadioButton_CheckedChanged;
            }
            else
            {

                CalibrationReflector? selected2 = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox2);
                if (selected2 == null)
                    selected2 = CalibrationReflector.FBH;

                DepthRadioButton2.CheckedChanged -= DepthRadioButton2_CheckedChanged;

                if (selected2.Value == CalibrationReflector.BW)
                {
                    DepthRadioButton2.Checked = false;
                    SoundPathRadioButton2.Checked = true;

                    DepthRadioButton2.Enabled = false;
                    SoundPathRadioButton2.Enabled = false;
                }
                else
                {
                    DepthRadioButton2.Enabled = true;
                    SoundPathRadioButton2.Enabled = true;
                }
                DepthRadioButton2.CheckedChanged += DepthRadioButton2_CheckedChanged;
            }

            ShowRadius();
            UpdateSoundPathTextbox();
        }
        /// <summary>
        /// Runs one calibration of the active shot. It validates reflector 1 and the
        /// force-interface option, then asks before overwriting an existing calibration. Frame
        /// writing is disabled while the calibration runs, and the finally block turns it back on
        /// even after an early return or an exception inside the try. Returns before the try leave
        /// frame writing untouched.
        /// </summary>
        private void CalibrateButton_Click(object sender, EventArgs e)
		{
			ivF1PhysicalChannel physicalChannel = m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel] as ivF1PhysicalChannel;

            CalibrationReflector? reflectorToCalibrate = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox1);
            if(reflectorToCalibrate == null)
            {
                MessageForm.ShowMessageForm(this, "Please, select a reflector type");
                return;
            }

            //check forcing interface mode
            if(checkBoxForceInterface.Checked && m_calibration.InterfaceGate)
            {
                MessageForm.ShowMessageForm(this, "'Force interface to' only applies when Interface Gate is disabled");
                return;
            }

            // m_active_shot must already be a valid index, which requires an earlier FillMeasures
            // with a calibration set; at -1 this indexing fails.
            ivF1FocalLaw ivF1FocalLaw = m_calibration.Shots[m_active_shot].FocalLaw;
            if (ivF1FocalLaw.Calibrated && MessageForm.ShowMessageForm(this, "The channel has been calibrated.\n¿Do you calibrate now, losing the current calibration?", "Calibrate channel", MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            mutUnit soundPathUnit = physicalChannel.SoundPathUnit;
            mutUnit velocityUnit = ((mutProject)ivF1FocalLaw.MainProject).MeasureUnits.GetDefault(mutUnit.UnitsType.MATERIAL_VELOCITY);
			bool shotsModified = false;
            double newShotRepresentationOrigin;
			double newSoundVelocity;
			double newPathEcho1;
			double newPathEcho2;
			double gateSample;
			double echoSample;
			// Converted once up front. It is passed to the one-echo calibration and, if the
			// checkbox is ticked, to ForceInterfaceTo by reference in either mode.
			double newInterfaceGate = soundPathUnit.ConvertToBase(InterfaceTextBox.Value);
			try
			{
				m_calibration.EnableWriteFrames(false);

				switch ((ivF1Channel.CALIBRATION_MODE)CalibrationModeComboBox.SelectedIndex)
				{
					case ivF1Channel.CALIBRATION_MODE.CAL_ONE_ECHO:
						newSoundVelocity = velocityUnit.ConvertToBase(VelocityTextBox.Value);

                        newPathEcho1 = soundPathUnit.ConvertToBase(PositionEcho1TextBox.Value);
                        newPathEcho1 = GetSoundPath(DepthRadioButton1.Checked, physicalChannel, m_active_shot, newPathEcho1, reflectorToCalibrate.Value, textBoxRadius1.Value);
                        // The sample text is what FillMeasures wrote; double.Parse throws
                        // FormatException on empty text, and the finally block still restores
                        // frame writing.
                        echoSample = double.Parse(SampleEcho1TextBox.Text);
                        this.Cursor = Cursors.WaitCursor;
                        // The first call passes true. If it returns false and the calibration has
                        // more than one shot, the operator confirms the change to other shots
                        // before the call is repeated with false. With a single shot, it is
                        // repeated without asking.
                        if (!m_calibration.CalibrateShotOneEcho(m_active_shot, newSoundVelocity, newPathEcho1, echoSample, newInterfaceGate,true, out shotsModified, out newShotRepresentationOrigin))
                        {
                            this.Cursor = Cursors.Default;
                            if (m_calibration.Shots.Count > 1 && MessageForm.ShowMessageForm(this, "This calibration implies modifying the rest of the shots (sound velocity or representation origin).\n¿Proceed in calibration proccess?", "Calibrate channel", MessageBoxButtons.YesNo) == DialogResult.No)
                                return;

                            this.Cursor = Cursors.WaitCursor;
                            m_calibration.CalibrateShotOneEcho(m_active_shot, newSoundVelocity, newPathEcho1, echoSample, newInterfaceGate, false, out shotsModified, out newShotRepresentationOrigin);
                            this.Cursor = Cursors.Default;                            
                        }

                        // After forcing the interface, the offset box and the checkbox are reset,
                        // so the force applies to this calibration only.
                        if (checkBoxForceInterface.Checked)
                        {
                            m_calibration.ForceInterfaceTo(ref newInterfaceGate);
                            InterfaceTextBox.Value = 0;
                            checkBoxForceInterface.Checked = false;
                        }
                        this.Cursor = Cursors.Default;

                        // When the receive setting has an FW metachannel, its project's
                        // reconstruction setup is refreshed so that it picks up the new
                        // calibration.
                        if (((ivSettingFPA128M)physicalChannel.SettingRX).MetachannelFW != null)
                            ((ivSettingFPA128M)physicalChannel.SettingRX).MetachannelFW.Project.ReconstructerManager.UpdateSetup();

						// Notifies listeners of a CALIBRATION change on the active channel; the -1
						// is passed unchanged to the electronic system.
						m_electronic_system.OnActivePhysicalChannelPropertiesChanged(physicalChannel, ivPhysicalChannel.Changes.CALIBRATION, -1);
						break;

					case ivF1Channel.CALIBRATION_MODE.CAl_TWO_ECHOES:
                        // Reflector 2 is checked only in this branch, and this return happens
                        // inside the try, so frame writing is still restored.
                        CalibrationReflector? reflectorToCalibrate2 = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox2);
                        if (reflectorToCalibrate2 == null)
                        {
                            MessageForm.ShowMessageForm(this, "Please, select a reflector type");
                            return;
                        }

                        newPathEcho1 = soundPathUnit.ConvertToBase(PositionEcho1TextBox.Value);
                        newPathEcho2 = soundPathUnit.ConvertToBase(PositionEcho2TextBox.Value);
                        newPathEcho1 = GetSoundPath(DepthRadioButton1.Checked, physicalChannel, m_active_shot, newPathEcho1, reflectorToCalibrate.Value, textBoxRadius1.Value);
                        newPathEcho2 = GetSoundPath(DepthRadioButton2.Checked, physicalChannel, m_active_shot, newPathEcho2, reflectorToCalibrate2.Value, textBoxRadius2.Value);

                        // Equal sound paths cannot determine a velocity, so the method logs a
                        // warning and returns without showing a message.
                        if (newPathEcho1==newPathEcho2)
                        {
                            mutLog.Add(mutLog.MessageTypes.WARNING, "Can't calibrate distances error ", mutLog.CategoryTypes.SYSTEM);
                            return;
                        }

						gateSample = double.Parse(SampleEcho1TextBox.Text);
						echoSample = double.Parse(SampleEcho2TextBox.Text);

						// The two echoes are passed in time order. The echo with the smaller
						// sample must also have the smaller path. For example, samples 100 and 300
						// with paths 10 and 30 pass as (10, 30, 100, 300). Samples 300 and 100
						// with paths 30 and 10 are swapped to the same call. A mismatch shows a
						// message, and equal samples only log a warning.
						if (gateSample < echoSample)
						{
                            if (newPathEcho1 > newPathEcho2)
                            {
                                mutLog.Add(mutLog.MessageTypes.WARNING, "Can't calibrate distances error ", mutLog.CategoryTypes.SYSTEM);
                                MessageForm.ShowMessageForm(this, "Can't calibrate. Distances error");
                                return;
                            }

                            this.Cursor = Cursors.WaitCursor;
                            // As with one echo, a false result triggers a repeat with false, but
                            // here without asking the operator.
                            if (!m_calibration.CalibrateShotTwoEchoes(m_active_shot, out newSoundVelocity, newPathEcho1, newPathEcho2, gateSample, echoSample, true, out shotsModified, out newShotRepresentationOrigin))
                            {
                                this.Cursor = Cursors.Default;
                                this.Cursor = Cursors.WaitCursor;
                                m_calibration.CalibrateShotTwoEchoes(m_active_shot, out newSoundVelocity, newPathEcho1, newPathEcho2, gateSample, echoSample, false, out shotsModified, out newShotRepresentationOrigin);
                                this.Cursor = Cursors.Default;
                            }

                            if (checkBoxForceInterface.Checked)
                            {
                                m_calibration.ForceInterfaceTo(ref newInterfaceGate);
                                InterfaceTextBox.Value = 0;
                                checkBoxForceInterface.Checked = false;
                            }
                            this.Cursor = Cursors.Default;
						}
						else if (gateSample > echoSample)
						{
                            if (newPathEcho1 < newPathEcho2)
                            {
                                mutLog.Add(mutLog.MessageTypes.WARNING, "Can't calibrate distances error ", mutLog.CategoryTypes.SYSTEM);
                                MessageForm.ShowMessageForm(this, "Can't calibrate. Distances error");
                                return;
                            }

                            this.Cursor = Cursors.WaitCursor;
							if (!m_calibration.CalibrateShotTwoEchoes(m_active_shot, out newSoundVelocity, newPathEcho2, newPathEcho1, echoSample, gateSample, true, out shotsModified, out newShotRepresentationOrigin))
							{
                                this.Cursor = Cursors.Default;
                                this.Cursor = Cursors.WaitCursor;
                                m_calibration.CalibrateShotTwoEchoes(m_active_shot, out newSoundVelocity, newPathEcho2, newPathEcho1, echoSample, gateSample, false, out shotsModified, out newShotRepresentationOrigin);
                                this.Cursor = Cursors.Default;
							}

                            if (checkBoxForceInterface.Checked)
                            {
                                m_calibration.ForceInterfaceTo(ref newInterfaceGate);
                                InterfaceTextBox.Value = 0;
                                checkBoxForceInterface.Checked = false;
                            }
                            this.Cursor = Cursors.Default;
                        }
						else
						{
                            mutLog.Add(mutLog.MessageTypes.WARNING, "Can't calibrate distances error ", mutLog.CategoryTypes.SYSTEM);
                            return;
						}

                        // The velocity returned by the two-echo calibration is shown in display
                        // units.
                        VelocityTextBox.Value = velocityUnit.ConvertFromBase(newSoundVelocity);


                        if (((ivSettingFPA128M)physicalChannel.SettingRX).MetachannelFW != null)
                            ((ivSettingFPA128M)physicalChannel.SettingRX).MetachannelFW.Project.ReconstructerManager.UpdateSetup();

                        m_electronic_system.OnActivePhysicalChannelPropertiesChanged(physicalChannel, ivPhysicalChannel.Changes.CALIBRATION, -1);
						break;
				}
			}
			finally
			{
				m_calibration.EnableWriteFrames(true);
			}
		}

        /// <summary>
        /// Radius, position and depth-mode changes all recompute the sound-path preview; the depth
        /// handlers also refresh radius visibility.
        /// </summary>
        private void textBoxRadius1_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            UpdateSoundPathTextbox();
        }

        private void textBoxRadius2_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            UpdateSoundPathTextbox();
        }
        private void DepthRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ShowRadius();
            UpdateSoundPathTextbox();
        }
        private void PositionEcho1TextBox_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            UpdateSoundPathTextbox();
        }

        private void PositionEcho2TextBox_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            UpdateSoundPathTextbox();
        }


        private void DepthRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            ShowRadius();
            UpdateSoundPathTextbox();
        }



        /// <summary>
        /// Events from a calibration that is no longer current are ignored. SoundVelocity is
        /// multiplied by 1000 before ConvertFromBase; for example, 5.9 becomes 5900 base units,
        /// which are then converted to the display unit.
        /// </summary>
        private void m_calibration_OnCalibrationChanged(ivF1ScanCalibration sender)
        {
            if (object.ReferenceEquals(sender, m_calibration))
            {
                ivF1PhysicalChannel physicalChannel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
                mutUnit unit = ((mutProject)physicalChannel.ActiveFocalLaw.MainProject).MeasureUnits.GetDefault(mutUnit.UnitsType.MATERIAL_VELOCITY);
                VelocityTextBox.Value = unit.ConvertFromBase(m_calibration.SoundVelocity * 1000);
            }
        }
        /// <summary>
        /// Opens the sound-velocity dialog for the selected shot only while the velocity field is
        /// editable, and puts the dialog's Result straight into the velocity field.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (VelocityTextBox.Enabled)
            {
                ivF1ShotCalibration shot = m_calibration.GetSelectedShot();
                ivF1SoundVelocityControl form = new ivF1SoundVelocityControl(shot);
                form.ShowDialog(this);
                VelocityTextBox.Value = form.Result;
            }
        }
        /// <summary>
        /// Shows the radius input only for SDH reflectors; FBH and BW hide it, and BW also forces
        /// sound-path positioning. An unselected combo counts as FBH, and any other enum value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void ShowRadius()
        {
            CalibrationReflector? selected = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox1);
            CalibrationReflector? selected2 = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox2);
            if(selected == null)
                selected = CalibrationReflector.FBH;
            if(selected2 == null)
                selected2 = CalibrationReflector.FBH;
           

            switch (selected.Value)
            {
                case CalibrationReflector.FBH:
                    labelRadius1.Visible = false;
                    labelRadiusMM1.Visible = false;
                    textBoxRadius1.Visible = false;
                    
                    break;

                case CalibrationReflector.SDH:
                    labelRadius1.Visible = true;
                    labelRadiusMM1.Visible = true;
                    textBoxRadius1.Visible = true;
                    break;

                case CalibrationReflector.BW:
                    labelRadius1.Visible = false;
                    labelRadiusMM1.Visible = false;
                    textBoxRadius1.Visible = false;
                    SoundPathRadioButton1.Checked = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (selected2.Value)
            {
                case CalibrationReflector.FBH:
                    labelRadius2.Visible = false;
                    labelRadiusMM2.Visible = false;
                    textBoxRadius2.Visible = false;
                    break;

                case CalibrationReflector.SDH:
                    labelRadius2.Visible = true;
                    labelRadiusMM2.Visible = true;
                    textBoxRadius2.Visible = true;
                    break;

                case CalibrationReflector.BW:
                    labelRadius2.Visible = false;
                    labelRadiusMM2.Visible = false;
                    textBoxRadius2.Visible = false;
                    SoundPathRadioButton2.Checked = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Converts an entered position (in base units) into a sound path. For depth input, the
        /// divisor is the Z component of the shot's UT path orientation, and for sound-path input
        /// it is 1. FBH returns depth / Z, SDH also subtracts the radius, and BW or any other value
        /// returns the input unchanged. Example: depth 20 and Z 0.5 give 40 for FBH, or 38.5 for
        /// SDH with radius 1.5. A Z of 0 gives infinity or NaN, because double division does not
        /// throw.
        /// </summary>
        private double GetSoundPath(bool isDepth, ivF1PhysicalChannel channel, int activeShot, double depth, CalibrationReflector reflectorType, double refectorRadius)
        {
            double sin = isDepth ? channel.Scan.Shot(activeShot).UTPath.Orientation.Z : 1;

            switch (reflectorType)
            {
                case CalibrationReflector.FBH:
                    return (depth) / sin;
                case CalibrationReflector.SDH:
                    return depth / sin - refectorRadius;
                default:
                    return depth;
            }
        }
        /// <summary>
        /// Refreshes the labels and the computed sound paths for both echoes. The preview rows are
        /// visible when depth positioning or an SDH reflector makes the sound path differ from the
        /// typed position. Echo 2 is recomputed only when the mode combo is at index 1 (two
        /// echoes); otherwise its text keeps the previous value.
        /// </summary>
        private void UpdateSoundPathTextbox()
        {
            if (m_electronic_system == null)
                return;

            double s;
            double s2;

            CalibrationReflector? selected = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox1);
            CalibrationReflector? selected2 = mutGUIUtils.GetSelectedEnum<CalibrationReflector>(ReflectorComboBox2);
            if (selected == null)
                selected = CalibrationReflector.FBH;
            if (selected2 == null)
                selected2 = CalibrationReflector.FBH;

            bool show1 = DepthRadioButton1.Checked || (selected == CalibrationReflector.SDH);
            bool show2 = DepthRadioButton2.Checked || selected2 == CalibrationReflector.SDH;

            // The position label names what the typed value means, which is what GetSoundPath
            // receives as isDepth.
            labelPosition1.Text = DepthRadioButton1.Checked ? "Depth" : "Sound path";
            labelPosition2.Text = DepthRadioButton2.Checked ? "Depth" : "Sound path";

            labelSoundPath1.Visible = show1;
            labelSoundPath2.Visible = show2;

            LabelSoundPathUnit1.Visible = show1;
            LabelSoundPathUnit2.Visible = show2;

            textBoxSoundPath1.Visible = show1;
            textBoxSoundPath2.Visible = show2;

            ivF1PhysicalChannel physicalChannel = m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel] as ivF1PhysicalChannel;
            s = physicalChannel.SoundPathUnit.ConvertToBase(PositionEcho1TextBox.Value);
            s = GetSoundPath(DepthRadioButton1.Checked, physicalChannel, m_active_shot, s, selected.Value, textBoxRadius1.Value);
            textBoxSoundPath1.Text = physicalChannel.SoundPathUnit.FromBaseToStringNoLabel(s);

            if (CalibrationModeComboBox.SelectedIndex == 1)
            {
                s2 = physicalChannel.SoundPathUnit.ConvertToBase(PositionEcho2TextBox.Value);
                s2 = GetSoundPath(DepthRadioButton2.Checked, physicalChannel, m_active_shot, s2, selected2.Value, textBoxRadius2.Value);
                textBoxSoundPath2.Text = physicalChannel.SoundPathUnit.FromBaseToStringNoLabel(s2);
            }
        }

        /// <summary>
        /// Display names come from mutDataEnumDisplayValue; the values feed only the hidden
        /// measuring-tool combo.
        /// </summary>
        private enum CalibrationMeasuringTool
        {
            [mutDataEnumDisplayValue("Cursor")]
            CURSOR = 0,

            [mutDataEnumDisplayValue("Gate")]
            GATE = 1
        }

        /// <summary>
        /// Reflector kinds offered for each echo. GetSoundPath handles FBH and SDH explicitly and
        /// treats every other value as BW, while ShowRadius throws for values outside these three.
        /// </summary>
        public enum CalibrationReflector
        {
            [mutDataEnumDisplayValue("FBH")]
            [mutDataEnumTooltipValue("It is a flat reflector drilled from the bottom of the piece. For ultrasonic calibration purposes, it is considered a point reflector.")]
            FBH = 0,

            [mutDataEnumDisplayValue("SDH")]
            [mutDataEnumTooltipValue("It is a reflector drilled from the side of the piece. It is considered a spherical reflector, the radius must be provided by the user.")]
            SDH = 1,

            [mutDataEnumDisplayValue("BW")]
            [mutDataEnumTooltipValue("It is the bottom wall of the piece, which may be flat or curved(in this case, the positioning approach can only be the sound path).")]
            BW = 2
        }

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose skips it unless other code
        /// fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelDistanceFocalLaw;
        private System.Windows.Forms.Label labelRadiusMM1;
        private System.Windows.Forms.GroupBox GroupBoxEcho1;
        private NationalInstruments.UI.WindowsForms.NumericEdit PositionEcho1TextBox;
        private System.Windows.Forms.Label LabelUnit1;
        private System.Windows.Forms.TextBox SampleEcho1TextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox AmplitudeEcho1TextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelPosition1;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxRadius1;
        private System.Windows.Forms.GroupBox GroupBoxVelocity;
        private System.Windows.Forms.Label label18;
        private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceTextBox;
        private NationalInstruments.UI.WindowsForms.NumericEdit VelocityTextBox;
        private System.Windows.Forms.Label LabelUnit3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelReflector1;
        private System.Windows.Forms.GroupBox GroupBoxEcho2;
        private NationalInstruments.UI.WindowsForms.NumericEdit PositionEcho2TextBox;
        private System.Windows.Forms.Label LabelUnit2;
        private System.Windows.Forms.TextBox SampleEcho2TextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox AmplitudeEcho2TextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelPosition2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox MeasuringToolComboBox;
        private System.Windows.Forms.ComboBox CalibrationModeComboBox;
        private System.Windows.Forms.Panel PositionCriteriumPanel1;
        private System.Windows.Forms.RadioButton DepthRadioButton1;
        private System.Windows.Forms.RadioButton SoundPathRadioButton1;
        private System.Windows.Forms.ComboBox TechniqueComboBox;
        private System.Windows.Forms.ComboBox ReflectorComboBox1;
        private System.Windows.Forms.Label label15;
        private Glass.GlassButton CalibrateButton;
        private System.Windows.Forms.Label LabelSoundPathUnit1;
        private System.Windows.Forms.TextBox textBoxSoundPath1;
        private System.Windows.Forms.Label labelSoundPath1;
        private System.Windows.Forms.Label LabelSoundPathUnit2;
        private System.Windows.Forms.TextBox textBoxSoundPath2;
        private System.Windows.Forms.Label labelSoundPath2;
        private System.Windows.Forms.Label labelRadiusMM2;
        private NationalInstruments.UI.WindowsForms.NumericEdit textBoxRadius2;
        private System.Windows.Forms.Label labelReflector2;
        private System.Windows.Forms.Label labelRadius1;
        private System.Windows.Forms.Label labelRadius2;
        private System.Windows.Forms.ComboBox ReflectorComboBox2;
        private System.Windows.Forms.Panel PositionCriteriumPanel2;
        private System.Windows.Forms.RadioButton DepthRadioButton2;
        private System.Windows.Forms.RadioButton SoundPathRadioButton2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelShot;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox checkBoxForceInterface;

        /// <summary>
        /// Standard designer disposal: the container is disposed only on explicit disposal, and the
        /// base class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers. Both reflector combos share
        /// ReflectorComboBox_SelectedIndexChanged, and the mode and technique combos drive
        /// OnCalibrationMode and OnTechnique. Most inputs, including the Calibrate button, start
        /// disabled until EnableUI(true) is called, and the two mode items must stay in
        /// CALIBRATION_MODE order.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDistanceFocalLaw = new System.Windows.Forms.Panel();
            this.labelShot = new System.Windows.Forms.Label();
            this.CalibrateButton = new Glass.GlassButton();
            this.GroupBoxEcho1 = new System.Windows.Forms.GroupBox();
            this.labelRadius1 = new System.Windows.Forms.Label();
            this.LabelSoundPathUnit1 = new System.Windows.Forms.Label();
            this.textBoxSoundPath1 = new System.Windows.Forms.TextBox();
            this.labelSoundPath1 = new System.Windows.Forms.Label();
            this.labelRadiusMM1 = new System.Windows.Forms.Label();
            this.PositionEcho1TextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit1 = new System.Windows.Forms.Label();
            this.SampleEcho1TextBox = new System.Windows.Forms.TextBox();
            this.PositionCriteriumPanel1 = new System.Windows.Forms.Panel();
            this.DepthRadioButton1 = new System.Windows.Forms.RadioButton();
            this.SoundPathRadioButton1 = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.AmplitudeEcho1TextBox = new System.Windows.Forms.TextBox();
            this.textBoxRadius1 = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelPosition1 = new System.Windows.Forms.Label();
            this.labelReflector1 = new System.Windows.Forms.Label();
            this.ReflectorComboBox1 = new System.Windows.Forms.ComboBox();
            this.GroupBoxVelocity = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label18 = new System.Windows.Forms.Label();
            this.InterfaceTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.VelocityTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.GroupBoxEcho2 = new System.Windows.Forms.GroupBox();
            this.PositionCriteriumPanel2 = new System.Windows.Forms.Panel();
            this.DepthRadioButton2 = new System.Windows.Forms.RadioButton();
            this.SoundPathRadioButton2 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.labelRadius2 = new System.Windows.Forms.Label();
            this.LabelSoundPathUnit2 = new System.Windows.Forms.Label();
            this.PositionEcho2TextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.ReflectorComboBox2 = new System.Windows.Forms.ComboBox();
            this.textBoxSoundPath2 = new System.Windows.Forms.TextBox();
            this.labelSoundPath2 = new System.Windows.Forms.Label();
            this.labelRadiusMM2 = new System.Windows.Forms.Label();
            this.LabelUnit2 = new System.Windows.Forms.Label();
            this.SampleEcho2TextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxRadius2 = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.AmplitudeEcho2TextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labelPosition2 = new System.Windows.Forms.Label();
            this.labelReflector2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.MeasuringToolComboBox = new System.Windows.Forms.ComboBox();
            this.CalibrationModeComboBox = new System.Windows.Forms.ComboBox();
            this.TechniqueComboBox = new System.Windows.Forms.ComboBox();
            this.checkBoxForceInterface = new System.Windows.Forms.CheckBox();
            this.panelDistanceFocalLaw.SuspendLayout();
            this.GroupBoxEcho1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEcho1TextBox)).BeginInit();
            this.PositionCriteriumPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadius1)).BeginInit();
            this.GroupBoxVelocity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VelocityTextBox)).BeginInit();
            this.GroupBoxEcho2.SuspendLayout();
            this.PositionCriteriumPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEcho2TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadius2)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDistanceFocalLaw
            // 
            this.panelDistanceFocalLaw.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panelDistanceFocalLaw.Controls.Add(this.labelShot);
            this.panelDistanceFocalLaw.Controls.Add(this.CalibrateButton);
            this.panelDistanceFocalLaw.Controls.Add(this.GroupBoxEcho1);
            this.panelDistanceFocalLaw.Controls.Add(this.GroupBoxVelocity);
            this.panelDistanceFocalLaw.Controls.Add(this.GroupBoxEcho2);
            this.panelDistanceFocalLaw.Controls.Add(this.label8);
            this.panelDistanceFocalLaw.Controls.Add(this.label17);
            this.panelDistanceFocalLaw.Controls.Add(this.label1);
            this.panelDistanceFocalLaw.Controls.Add(this.MeasuringToolComboBox);
            this.panelDistanceFocalLaw.Controls.Add(this.CalibrationModeComboBox);
            this.panelDistanceFocalLaw.Controls.Add(this.TechniqueComboBox);
            this.panelDistanceFocalLaw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDistanceFocalLaw.Location = new System.Drawing.Point(0, 0);
            this.panelDistanceFocalLaw.Name = "panelDistanceFocalLaw";
            this.panelDistanceFocalLaw.Size = new System.Drawing.Size(420, 740);
            this.panelDistanceFocalLaw.TabIndex = 1;
            // 
            // labelShot
            // 
            this.labelShot.AutoSize = true;
            this.labelShot.ForeColor = System.Drawing.Color.Gold;
            this.labelShot.Location = new System.Drawing.Point(19, 37);
            this.labelShot.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelShot.Name = "labelShot";
            this.labelShot.Size = new System.Drawing.Size(110, 16);
            this.labelShot.TabIndex = 54;
            this.labelShot.Text = "Calibrating Shot 1";
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.BackColor = System.Drawing.Color.Gray;
            this.CalibrateButton.Enabled = false;
            this.CalibrateButton.FadeOnFocus = true;
            this.CalibrateButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.CalibrateButton.GlowColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.CalibrateButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.CalibrateButton.Location = new System.Drawing.Point(173, 706);
            this.CalibrateButton.Margin = new System.Windows.Forms.Padding(4);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(90, 25);
            this.CalibrateButton.TabIndex = 52;
            this.CalibrateButton.Text = "Calibrate";
            this.CalibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // GroupBoxEcho1
            // 
            this.GroupBoxEcho1.Controls.Add(this.labelRadius1);
            this.GroupBoxEcho1.Controls.Add(this.LabelSoundPathUnit1);
            this.GroupBoxEcho1.Controls.Add(this.textBoxSoundPath1);
            this.GroupBoxEcho1.Controls.Add(this.labelSoundPath1);
            this.GroupBoxEcho1.Controls.Add(this.labelRadiusMM1);
            this.GroupBoxEcho1.Controls.Add(this.PositionEcho1TextBox);
            this.GroupBoxEcho1.Controls.Add(this.LabelUnit1);
            this.GroupBoxEcho1.Controls.Add(this.SampleEcho1TextBox);
            this.GroupBoxEcho1.Controls.Add(this.PositionCriteriumPanel1);
            this.GroupBoxEcho1.Controls.Add(this.label7);
            this.GroupBoxEcho1.Controls.Add(this.AmplitudeEcho1TextBox);
            this.GroupBoxEcho1.Controls.Add(this.textBoxRadius1);
            this.GroupBoxEcho1.Controls.Add(this.label15);
            this.GroupBoxEcho1.Controls.Add(this.label3);
            this.GroupBoxEcho1.Controls.Add(this.labelPosition1);
            this.GroupBoxEcho1.Controls.Add(this.labelReflector1);
            this.GroupBoxEcho1.Controls.Add(this.ReflectorComboBox1);
            this.GroupBoxEcho1.ForeColor = System.Drawing.Color.White;
            this.GroupBoxEcho1.Location = new System.Drawing.Point(22, 185);
            this.GroupBoxEcho1.Margin = new System.Windows.Forms.Padding(4);
            this.GroupBoxEcho1.Name = "GroupBoxEcho1";
            this.GroupBoxEcho1.Padding = new System.Windows.Forms.Padding(4);
            this.GroupBoxEcho1.Size = new System.Drawing.Size(385, 252);
            this.GroupBoxEcho1.TabIndex = 38;
            this.GroupBoxEcho1.TabStop = false;
            this.GroupBoxEcho1.Text = "Reflector 1";
            // 
            // labelRadius1
            // 
            this.labelRadius1.AutoSize = true;
            this.labelRadius1.ForeColor = System.Drawing.Color.White;
            this.labelRadius1.Location = new System.Drawing.Point(168, 34);
            this.labelRadius1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelRadius1.Name = "labelRadius1";
            this.labelRadius1.Size = new System.Drawing.Size(16, 16);
            this.labelRadius1.TabIndex = 52;
            this.labelRadius1.Text = "R";
            this.labelRadius1.Visible = false;
            // 
            // LabelSoundPathUnit1
            // 
            this.LabelSoundPathUnit1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelSoundPathUnit1.ForeColor = System.Drawing.Color.White;
            this.LabelSoundPathUnit1.Location = new System.Drawing.Point(170, 219);
            this.LabelSoundPathUnit1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelSoundPathUnit1.Name = "LabelSoundPathUnit1";
            this.LabelSoundPathUnit1.Size = new System.Drawing.Size(59, 25);
            this.LabelSoundPathUnit1.TabIndex = 19;
            this.LabelSoundPathUnit1.Text = "samples";
            this.LabelSoundPathUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSoundPath1
            // 
            this.textBoxSoundPath1.BackColor = System.Drawing.Color.Black;
            this.textBoxSoundPath1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSoundPath1.Enabled = false;
            this.textBoxSoundPath1.ForeColor = System.Drawing.Color.Red;
            this.textBoxSoundPath1.Location = new System.Drawing.Point(98, 216);
            this.textBoxSoundPath1.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSoundPath1.Name = "textBoxSoundPath1";
            this.textBoxSoundPath1.ReadOnly = true;
            this.textBoxSoundPath1.Size = new System.Drawing.Size(64, 26);
            this.textBoxSoundPath1.TabIndex = 18;
            this.textBoxSoundPath1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSoundPath1
            // 
            this.labelSoundPath1.AutoSize = true;
            this.labelSoundPath1.Location = new System.Drawing.Point(9, 226);
            this.labelSoundPath1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSoundPath1.Name = "labelSoundPath1";
            this.labelSoundPath1.Size = new System.Drawing.Size(76, 16);
            this.labelSoundPath1.TabIndex = 17;
            this.labelSoundPath1.Text = "New S. Path";
            // 
            // labelRadiusMM1
            // 
            this.labelRadiusMM1.AutoSize = true;
            this.labelRadiusMM1.ForeColor = System.Drawing.Color.White;
            this.labelRadiusMM1.Location = new System.Drawing.Point(241, 34);
            this.labelRadiusMM1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelRadiusMM1.Name = "labelRadiusMM1";
            this.labelRadiusMM1.Size = new System.Drawing.Size(30, 16);
            this.labelRadiusMM1.TabIndex = 51;
            this.labelRadiusMM1.Text = "mm";
            this.labelRadiusMM1.Visible = false;
            // 
            // PositionEcho1TextBox
            // 
            this.PositionEcho1TextBox.BackColor = System.Drawing.Color.Black;
            this.PositionEcho1TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PositionEcho1TextBox.Enabled = false;
            this.PositionEcho1TextBox.ForeColor = System.Drawing.Color.Lime;
            this.PositionEcho1TextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(3);
            this.PositionEcho1TextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.PositionEcho1TextBox.Location = new System.Drawing.Point(97, 99);
            this.PositionEcho1TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.PositionEcho1TextBox.Name = "PositionEcho1TextBox";
            this.PositionEcho1TextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PositionEcho1TextBox.Size = new System.Drawing.Size(64, 26);
            this.PositionEcho1TextBox.TabIndex = 16;
            this.PositionEcho1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PositionEcho1TextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.PositionEcho1TextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PositionEcho1TextBox_AfterChangeValue);
            // 
            // LabelUnit1
            // 
            this.LabelUnit1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelUnit1.ForeColor = System.Drawing.Color.White;
            this.LabelUnit1.Location = new System.Drawing.Point(169, 101);
            this.LabelUnit1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelUnit1.Name = "LabelUnit1";
            this.LabelUnit1.Size = new System.Drawing.Size(59, 25);
            this.LabelUnit1.TabIndex = 10;
            this.LabelUnit1.Text = "mm";
            this.LabelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SampleEcho1TextBox
            // 
            this.SampleEcho1TextBox.BackColor = System.Drawing.Color.Black;
            this.SampleEcho1TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SampleEcho1TextBox.Enabled = false;
            this.SampleEcho1TextBox.ForeColor = System.Drawing.Color.Red;
            this.SampleEcho1TextBox.Location = new System.Drawing.Point(97, 179);
            this.SampleEcho1TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.SampleEcho1TextBox.Name = "SampleEcho1TextBox";
            this.SampleEcho1TextBox.ReadOnly = true;
            this.SampleEcho1TextBox.Size = new System.Drawing.Size(64, 26);
            this.SampleEcho1TextBox.TabIndex = 5;
            this.SampleEcho1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PositionCriteriumPanel1
            // 
            this.PositionCriteriumPanel1.Controls.Add(this.DepthRadioButton1);
            this.PositionCriteriumPanel1.Controls.Add(this.SoundPathRadioButton1);
            this.PositionCriteriumPanel1.Location = new System.Drawing.Point(139, 57);
            this.PositionCriteriumPanel1.Name = "PositionCriteriumPanel1";
            this.PositionCriteriumPanel1.Size = new System.Drawing.Size(163, 38);
            this.PositionCriteriumPanel1.TabIndex = 45;
            // 
            // DepthRadioButton1
            // 
            this.DepthRadioButton1.AutoSize = true;
            this.DepthRadioButton1.Enabled = false;
            this.DepthRadioButton1.Location = new System.Drawing.Point(99, 11);
            this.DepthRadioButton1.Name = "DepthRadioButton1";
            this.DepthRadioButton1.Size = new System.Drawing.Size(61, 20);
            this.DepthRadioButton1.TabIndex = 1;
            this.DepthRadioButton1.TabStop = true;
            this.DepthRadioButton1.Text = "Depth";
            this.DepthRadioButton1.UseVisualStyleBackColor = true;
            this.DepthRadioButton1.CheckedChanged += new System.EventHandler(this.DepthRadioButton_CheckedChanged);
            // 
            // SoundPathRadioButton1
            // 
            this.SoundPathRadioButton1.AutoSize = true;
            this.SoundPathRadioButton1.Checked = true;
            this.SoundPathRadioButton1.Enabled = false;
            this.SoundPathRadioButton1.Location = new System.Drawing.Point(3, 11);
            this.SoundPathRadioButton1.Name = "SoundPathRadioButton1";
            this.SoundPathRadioButton1.Size = new System.Drawing.Size(90, 20);
            this.SoundPathRadioButton1.TabIndex = 0;
            this.SoundPathRadioButton1.TabStop = true;
            this.SoundPathRadioButton1.Text = "Sound Path";
            this.SoundPathRadioButton1.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 182);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 16);
            this.label7.TabIndex = 4;
            this.label7.Text = "Sample";
            // 
            // AmplitudeEcho1TextBox
            // 
            this.AmplitudeEcho1TextBox.BackColor = System.Drawing.Color.Black;
            this.AmplitudeEcho1TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AmplitudeEcho1TextBox.Enabled = false;
            this.AmplitudeEcho1TextBox.ForeColor = System.Drawing.Color.Red;
            this.AmplitudeEcho1TextBox.Location = new System.Drawing.Point(97, 141);
            this.AmplitudeEcho1TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.AmplitudeEcho1TextBox.Name = "AmplitudeEcho1TextBox";
            this.AmplitudeEcho1TextBox.ReadOnly = true;
            this.AmplitudeEcho1TextBox.Size = new System.Drawing.Size(64, 26);
            this.AmplitudeEcho1TextBox.TabIndex = 3;
            this.AmplitudeEcho1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxRadius1
            // 
            this.textBoxRadius1.BackColor = System.Drawing.Color.Black;
            this.textBoxRadius1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRadius1.ForeColor = System.Drawing.Color.Lime;
            this.textBoxRadius1.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.textBoxRadius1.Location = new System.Drawing.Point(184, 28);
            this.textBoxRadius1.Name = "textBoxRadius1";
            this.textBoxRadius1.Range = new NationalInstruments.UI.Range(0D, double.PositiveInfinity);
            this.textBoxRadius1.Size = new System.Drawing.Size(51, 26);
            this.textBoxRadius1.TabIndex = 50;
            this.textBoxRadius1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxRadius1.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.textBoxRadius1.Visible = false;
            this.textBoxRadius1.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.textBoxRadius1_AfterChangeValue);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(8, 69);
            this.label15.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(109, 16);
            this.label15.TabIndex = 43;
            this.label15.Text = "Position Criterium";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 144);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Amplitude";
            // 
            // labelPosition1
            // 
            this.labelPosition1.AutoSize = true;
            this.labelPosition1.Location = new System.Drawing.Point(8, 105);
            this.labelPosition1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPosition1.Name = "labelPosition1";
            this.labelPosition1.Size = new System.Drawing.Size(81, 16);
            this.labelPosition1.TabIndex = 0;
            this.labelPosition1.Text = "New Position";
            // 
            // labelReflector1
            // 
            this.labelReflector1.AutoSize = true;
            this.labelReflector1.ForeColor = System.Drawing.Color.White;
            this.labelReflector1.Location = new System.Drawing.Point(7, 34);
            this.labelReflector1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelReflector1.Name = "labelReflector1";
            this.labelReflector1.Size = new System.Drawing.Size(37, 16);
            this.labelReflector1.TabIndex = 49;
            this.labelReflector1.Text = "Type";
            // 
            // ReflectorComboBox1
            // 
            this.ReflectorComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReflectorComboBox1.Enabled = false;
            this.ReflectorComboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ReflectorComboBox1.FormattingEnabled = true;
            this.ReflectorComboBox1.Location = new System.Drawing.Point(96, 29);
            this.ReflectorComboBox1.Margin = new System.Windows.Forms.Padding(5);
            this.ReflectorComboBox1.Name = "ReflectorComboBox1";
            this.ReflectorComboBox1.Size = new System.Drawing.Size(56, 24);
            this.ReflectorComboBox1.TabIndex = 44;
            this.ReflectorComboBox1.SelectedIndexChanged += new System.EventHandler(this.ReflectorComboBox_SelectedIndexChanged);
            // 
            // GroupBoxVelocity
            // 
            this.GroupBoxVelocity.Controls.Add(this.checkBoxForceInterface);
            this.GroupBoxVelocity.Controls.Add(this.pictureBox1);
            this.GroupBoxVelocity.Controls.Add(this.label18);
            this.GroupBoxVelocity.Controls.Add(this.InterfaceTextBox);
            this.GroupBoxVelocity.Controls.Add(this.VelocityTextBox);
            this.GroupBoxVelocity.Controls.Add(this.LabelUnit3);
            this.GroupBoxVelocity.Controls.Add(this.label6);
            this.GroupBoxVelocity.ForeColor = System.Drawing.Color.White;
            this.GroupBoxVelocity.Location = new System.Drawing.Point(22, 67);
            this.GroupBoxVelocity.Margin = new System.Windows.Forms.Padding(4);
            this.GroupBoxVelocity.Name = "GroupBoxVelocity";
            this.GroupBoxVelocity.Padding = new System.Windows.Forms.Padding(4);
            this.GroupBoxVelocity.Size = new System.Drawing.Size(385, 110);
            this.GroupBoxVelocity.TabIndex = 40;
            this.GroupBoxVelocity.TabStop = false;
            this.GroupBoxVelocity.Text = "Data";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::ivF1.Properties.Resources.Calibre1;
            this.pictureBox1.Location = new System.Drawing.Point(137, 66);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 33);
            this.pictureBox1.TabIndex = 55;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(98, 70);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(33, 25);
            this.label18.TabIndex = 21;
            this.label18.Text = "mm";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InterfaceTextBox
            // 
            this.InterfaceTextBox.BackColor = System.Drawing.Color.Black;
            this.InterfaceTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InterfaceTextBox.Enabled = false;
            this.InterfaceTextBox.ForeColor = System.Drawing.Color.Lime;
            this.InterfaceTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(3);
            this.InterfaceTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.InterfaceTextBox.Location = new System.Drawing.Point(198, 68);
            this.InterfaceTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.InterfaceTextBox.Name = "InterfaceTextBox";
            this.InterfaceTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.InterfaceTextBox.Size = new System.Drawing.Size(64, 26);
            this.InterfaceTextBox.TabIndex = 20;
            this.InterfaceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.InterfaceTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // VelocityTextBox
            // 
            this.VelocityTextBox.BackColor = System.Drawing.Color.Black;
            this.VelocityTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.VelocityTextBox.Enabled = false;
            this.VelocityTextBox.ForeColor = System.Drawing.Color.Lime;
            this.VelocityTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.VelocityTextBox.Location = new System.Drawing.Point(26, 68);
            this.VelocityTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.VelocityTextBox.Name = "VelocityTextBox";
            this.VelocityTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.VelocityTextBox.Range = new NationalInstruments.UI.Range(1D, double.PositiveInfinity);
            this.VelocityTextBox.Size = new System.Drawing.Size(64, 26);
            this.VelocityTextBox.TabIndex = 17;
            this.VelocityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VelocityTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.VelocityTextBox.Value = 1D;
            // 
            // LabelUnit3
            // 
            this.LabelUnit3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelUnit3.ForeColor = System.Drawing.Color.White;
            this.LabelUnit3.Location = new System.Drawing.Point(270, 70);
            this.LabelUnit3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelUnit3.Name = "LabelUnit3";
            this.LabelUnit3.Size = new System.Drawing.Size(42, 25);
            this.LabelUnit3.TabIndex = 11;
            this.LabelUnit3.Text = "mm/s";
            this.LabelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelUnit3.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 34);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 16);
            this.label6.TabIndex = 6;
            this.label6.Text = "Sound Velocity";
            // 
            // GroupBoxEcho2
            // 
            this.GroupBoxEcho2.Controls.Add(this.PositionCriteriumPanel2);
            this.GroupBoxEcho2.Controls.Add(this.label2);
            this.GroupBoxEcho2.Controls.Add(this.labelRadius2);
            this.GroupBoxEcho2.Controls.Add(this.LabelSoundPathUnit2);
            this.GroupBoxEcho2.Controls.Add(this.PositionEcho2TextBox);
            this.GroupBoxEcho2.Controls.Add(this.ReflectorComboBox2);
            this.GroupBoxEcho2.Controls.Add(this.textBoxSoundPath2);
            this.GroupBoxEcho2.Controls.Add(this.labelSoundPath2);
            this.GroupBoxEcho2.Controls.Add(this.labelRadiusMM2);
            this.GroupBoxEcho2.Controls.Add(this.LabelUnit2);
            this.GroupBoxEcho2.Controls.Add(this.SampleEcho2TextBox);
            this.GroupBoxEcho2.Controls.Add(this.label9);
            this.GroupBoxEcho2.Controls.Add(this.textBoxRadius2);
            this.GroupBoxEcho2.Controls.Add(this.AmplitudeEcho2TextBox);
            this.GroupBoxEcho2.Controls.Add(this.label4);
            this.GroupBoxEcho2.Controls.Add(this.labelPosition2);
            this.GroupBoxEcho2.Controls.Add(this.labelReflector2);
            this.GroupBoxEcho2.ForeColor = System.Drawing.Color.White;
            this.GroupBoxEcho2.Location = new System.Drawing.Point(22, 445);
            this.GroupBoxEcho2.Margin = new System.Windows.Forms.Padding(4);
            this.GroupBoxEcho2.Name = "GroupBoxEcho2";
            this.GroupBoxEcho2.Padding = new System.Windows.Forms.Padding(4);
            this.GroupBoxEcho2.Size = new System.Drawing.Size(385, 253);
            this.GroupBoxEcho2.TabIndex = 39;
            this.GroupBoxEcho2.TabStop = false;
            this.GroupBoxEcho2.Text = "Reflector 2";
            // 
            // PositionCriteriumPanel2
            // 
            this.PositionCriteriumPanel2.Controls.Add(this.DepthRadioButton2);
            this.PositionCriteriumPanel2.Controls.Add(this.SoundPathRadioButton2);
            this.PositionCriteriumPanel2.Location = new System.Drawing.Point(137, 59);
            this.PositionCriteriumPanel2.Name = "PositionCriteriumPanel2";
            this.PositionCriteriumPanel2.Size = new System.Drawing.Size(163, 37);
            this.PositionCriteriumPanel2.TabIndex = 54;
            // 
            // DepthRadioButton2
            // 
            this.DepthRadioButton2.AutoSize = true;
            this.DepthRadioButton2.Enabled = false;
            this.DepthRadioButton2.Location = new System.Drawing.Point(99, 11);
            this.DepthRadioButton2.Name = "DepthRadioButton2";
            this.DepthRadioButton2.Size = new System.Drawing.Size(61, 20);
            this.DepthRadioButton2.TabIndex = 1;
            this.DepthRadioButton2.TabStop = true;
            this.DepthRadioButton2.Text = "Depth";
            this.DepthRadioButton2.UseVisualStyleBackColor = true;
            this.DepthRadioButton2.CheckedChanged += new System.EventHandler(this.DepthRadioButton2_CheckedChanged);
            // 
            // SoundPathRadioButton2
            // 
            this.SoundPathRadioButton2.AutoSize = true;
            this.SoundPathRadioButton2.Checked = true;
            this.SoundPathRadioButton2.Enabled = false;
            this.SoundPathRadioButton2.Location = new System.Drawing.Point(3, 11);
            this.SoundPathRadioButton2.Name = "SoundPathRadioButton2";
            this.SoundPathRadioButton2.Size = new System.Drawing.Size(90, 20);
            this.SoundPathRadioButton2.TabIndex = 0;
            this.SoundPathRadioButton2.TabStop = true;
            this.SoundPathRadioButton2.Text = "Sound Path";
            this.SoundPathRadioButton2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(9, 70);
            this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 16);
            this.label2.TabIndex = 53;
            this.label2.Text = "Position Criterium";
            // 
            // labelRadius2
            // 
            this.labelRadius2.AutoSize = true;
            this.labelRadius2.ForeColor = System.Drawing.Color.White;
            this.labelRadius2.Location = new System.Drawing.Point(169, 34);
            this.labelRadius2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelRadius2.Name = "labelRadius2";
            this.labelRadius2.Size = new System.Drawing.Size(16, 16);
            this.labelRadius2.TabIndex = 53;
            this.labelRadius2.Text = "R";
            this.labelRadius2.Visible = false;
            // 
            // LabelSoundPathUnit2
            // 
            this.LabelSoundPathUnit2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelSoundPathUnit2.ForeColor = System.Drawing.Color.White;
            this.LabelSoundPathUnit2.Location = new System.Drawing.Point(182, 219);
            this.LabelSoundPathUnit2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelSoundPathUnit2.Name = "LabelSoundPathUnit2";
            this.LabelSoundPathUnit2.Size = new System.Drawing.Size(59, 25);
            this.LabelSoundPathUnit2.TabIndex = 22;
            this.LabelSoundPathUnit2.Text = "samples";
            this.LabelSoundPathUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PositionEcho2TextBox
            // 
            this.PositionEcho2TextBox.BackColor = System.Drawing.Color.Black;
            this.PositionEcho2TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PositionEcho2TextBox.Enabled = false;
            this.PositionEcho2TextBox.ForeColor = System.Drawing.Color.Lime;
            this.PositionEcho2TextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(3);
            this.PositionEcho2TextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.PositionEcho2TextBox.Location = new System.Drawing.Point(98, 100);
            this.PositionEcho2TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.PositionEcho2TextBox.Name = "PositionEcho2TextBox";
            this.PositionEcho2TextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PositionEcho2TextBox.Size = new System.Drawing.Size(64, 26);
            this.PositionEcho2TextBox.TabIndex = 17;
            this.PositionEcho2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PositionEcho2TextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.PositionEcho2TextBox.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PositionEcho2TextBox_AfterChangeValue);
            // 
            // ReflectorComboBox2
            // 
            this.ReflectorComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReflectorComboBox2.Enabled = false;
            this.ReflectorComboBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ReflectorComboBox2.FormattingEnabled = true;
            this.ReflectorComboBox2.Location = new System.Drawing.Point(97, 29);
            this.ReflectorComboBox2.Margin = new System.Windows.Forms.Padding(5);
            this.ReflectorComboBox2.Name = "ReflectorComboBox2";
            this.ReflectorComboBox2.Size = new System.Drawing.Size(56, 24);
            this.ReflectorComboBox2.TabIndex = 53;
            this.ReflectorComboBox2.SelectedIndexChanged += new System.EventHandler(this.ReflectorComboBox_SelectedIndexChanged);
            // 
            // textBoxSoundPath2
            // 
            this.textBoxSoundPath2.BackColor = System.Drawing.Color.Black;
            this.textBoxSoundPath2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSoundPath2.Enabled = false;
            this.textBoxSoundPath2.ForeColor = System.Drawing.Color.Red;
            this.textBoxSoundPath2.Location = new System.Drawing.Point(97, 216);
            this.textBoxSoundPath2.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSoundPath2.Name = "textBoxSoundPath2";
            this.textBoxSoundPath2.ReadOnly = true;
            this.textBoxSoundPath2.Size = new System.Drawing.Size(64, 26);
            this.textBoxSoundPath2.TabIndex = 21;
            this.textBoxSoundPath2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSoundPath2
            // 
            this.labelSoundPath2.AutoSize = true;
            this.labelSoundPath2.Location = new System.Drawing.Point(8, 223);
            this.labelSoundPath2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSoundPath2.Name = "labelSoundPath2";
            this.labelSoundPath2.Size = new System.Drawing.Size(76, 16);
            this.labelSoundPath2.TabIndex = 20;
            this.labelSoundPath2.Text = "New S. Path";
            // 
            // labelRadiusMM2
            // 
            this.labelRadiusMM2.AutoSize = true;
            this.labelRadiusMM2.ForeColor = System.Drawing.Color.White;
            this.labelRadiusMM2.Location = new System.Drawing.Point(243, 35);
            this.labelRadiusMM2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelRadiusMM2.Name = "labelRadiusMM2";
            this.labelRadiusMM2.Size = new System.Drawing.Size(30, 16);
            this.labelRadiusMM2.TabIndex = 54;
            this.labelRadiusMM2.Text = "mm";
            this.labelRadiusMM2.Visible = false;
            // 
            // LabelUnit2
            // 
            this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelUnit2.ForeColor = System.Drawing.Color.White;
            this.LabelUnit2.Location = new System.Drawing.Point(183, 99);
            this.LabelUnit2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(59, 25);
            this.LabelUnit2.TabIndex = 11;
            this.LabelUnit2.Text = "samples";
            this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SampleEcho2TextBox
            // 
            this.SampleEcho2TextBox.BackColor = System.Drawing.Color.Black;
            this.SampleEcho2TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SampleEcho2TextBox.Enabled = false;
            this.SampleEcho2TextBox.ForeColor = System.Drawing.Color.Orange;
            this.SampleEcho2TextBox.Location = new System.Drawing.Point(98, 180);
            this.SampleEcho2TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.SampleEcho2TextBox.Name = "SampleEcho2TextBox";
            this.SampleEcho2TextBox.ReadOnly = true;
            this.SampleEcho2TextBox.Size = new System.Drawing.Size(62, 26);
            this.SampleEcho2TextBox.TabIndex = 5;
            this.SampleEcho2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 184);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 16);
            this.label9.TabIndex = 4;
            this.label9.Text = "Sample";
            // 
            // textBoxRadius2
            // 
            this.textBoxRadius2.BackColor = System.Drawing.Color.Black;
            this.textBoxRadius2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRadius2.ForeColor = System.Drawing.Color.Lime;
            this.textBoxRadius2.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
            this.textBoxRadius2.Location = new System.Drawing.Point(185, 27);
            this.textBoxRadius2.Name = "textBoxRadius2";
            this.textBoxRadius2.Range = new NationalInstruments.UI.Range(0D, double.PositiveInfinity);
            this.textBoxRadius2.Size = new System.Drawing.Size(51, 26);
            this.textBoxRadius2.TabIndex = 53;
            this.textBoxRadius2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxRadius2.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.textBoxRadius2.Visible = false;
            this.textBoxRadius2.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.textBoxRadius2_AfterChangeValue);
            // 
            // AmplitudeEcho2TextBox
            // 
            this.AmplitudeEcho2TextBox.BackColor = System.Drawing.Color.Black;
            this.AmplitudeEcho2TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AmplitudeEcho2TextBox.Enabled = false;
            this.AmplitudeEcho2TextBox.ForeColor = System.Drawing.Color.Orange;
            this.AmplitudeEcho2TextBox.Location = new System.Drawing.Point(98, 141);
            this.AmplitudeEcho2TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.AmplitudeEcho2TextBox.Name = "AmplitudeEcho2TextBox";
            this.AmplitudeEcho2TextBox.ReadOnly = true;
            this.AmplitudeEcho2TextBox.Size = new System.Drawing.Size(62, 26);
            this.AmplitudeEcho2TextBox.TabIndex = 3;
            this.AmplitudeEcho2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 144);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "Amplitude";
            // 
            // labelPosition2
            // 
            this.labelPosition2.AutoSize = true;
            this.labelPosition2.Location = new System.Drawing.Point(9, 105);
            this.labelPosition2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPosition2.Name = "labelPosition2";
            this.labelPosition2.Size = new System.Drawing.Size(81, 16);
            this.labelPosition2.TabIndex = 0;
            this.labelPosition2.Text = "New Position";
            // 
            // labelReflector2
            // 
            this.labelReflector2.AutoSize = true;
            this.labelReflector2.ForeColor = System.Drawing.Color.White;
            this.labelReflector2.Location = new System.Drawing.Point(8, 34);
            this.labelReflector2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelReflector2.Name = "labelReflector2";
            this.labelReflector2.Size = new System.Drawing.Size(37, 16);
            this.labelReflector2.TabIndex = 52;
            this.labelReflector2.Text = "Type";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(144, 13);
            this.label8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 16);
            this.label8.TabIndex = 35;
            this.label8.Text = "Technique";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(532, 34);
            this.label17.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(96, 16);
            this.label17.TabIndex = 48;
            this.label17.Text = "Measuring Tool";
            this.label17.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(274, 13);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 16);
            this.label1.TabIndex = 34;
            this.label1.Text = "Method";
            // 
            // MeasuringToolComboBox
            // 
            this.MeasuringToolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MeasuringToolComboBox.Enabled = false;
            this.MeasuringToolComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.MeasuringToolComboBox.FormattingEnabled = true;
            this.MeasuringToolComboBox.Location = new System.Drawing.Point(496, 93);
            this.MeasuringToolComboBox.Margin = new System.Windows.Forms.Padding(5);
            this.MeasuringToolComboBox.Name = "MeasuringToolComboBox";
            this.MeasuringToolComboBox.Size = new System.Drawing.Size(146, 24);
            this.MeasuringToolComboBox.TabIndex = 47;
            this.MeasuringToolComboBox.Visible = false;
            // 
            // CalibrationModeComboBox
            // 
            this.CalibrationModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CalibrationModeComboBox.Enabled = false;
            this.CalibrationModeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.CalibrationModeComboBox.FormattingEnabled = true;
            this.CalibrationModeComboBox.Items.AddRange(new object[] {
            "One Echo + Speed",
            "Two Echoes"});
            this.CalibrationModeComboBox.Location = new System.Drawing.Point(277, 34);
            this.CalibrationModeComboBox.Margin = new System.Windows.Forms.Padding(5);
            this.CalibrationModeComboBox.Name = "CalibrationModeComboBox";
            this.CalibrationModeComboBox.Size = new System.Drawing.Size(128, 24);
            this.CalibrationModeComboBox.TabIndex = 32;
            this.CalibrationModeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnCalibrationMode);
            // 
            // TechniqueComboBox
            // 
            this.TechniqueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TechniqueComboBox.Enabled = false;
            this.TechniqueComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.TechniqueComboBox.FormattingEnabled = true;
            this.TechniqueComboBox.Items.AddRange(new object[] {
            "Pulse echo inmersion",
            "Pulse echo contact",
            "Transmision inmersion",
            "Transmision contact"});
            this.TechniqueComboBox.Location = new System.Drawing.Point(146, 34);
            this.TechniqueComboBox.Margin = new System.Windows.Forms.Padding(5);
            this.TechniqueComboBox.Name = "TechniqueComboBox";
            this.TechniqueComboBox.Size = new System.Drawing.Size(128, 24);
            this.TechniqueComboBox.TabIndex = 33;
            this.TechniqueComboBox.SelectedIndexChanged += new System.EventHandler(this.OnTechnique);
            // 
            // checkBoxForceInterface
            // 
            this.checkBoxForceInterface.AutoSize = true;
            this.checkBoxForceInterface.Location = new System.Drawing.Point(198, 34);
            this.checkBoxForceInterface.Name = "checkBoxForceInterface";
            this.checkBoxForceInterface.Size = new System.Drawing.Size(131, 20);
            this.checkBoxForceInterface.TabIndex = 56;
            this.checkBoxForceInterface.Text = "Force interface to:";
            this.checkBoxForceInterface.UseVisualStyleBackColor = true;
            // 
            // ivF1DistanceFocalLawCalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.panelDistanceFocalLaw);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ivF1DistanceFocalLawCalibrationControl";
            this.Size = new System.Drawing.Size(420, 740);
            this.panelDistanceFocalLaw.ResumeLayout(false);
            this.panelDistanceFocalLaw.PerformLayout();
            this.GroupBoxEcho1.ResumeLayout(false);
            this.GroupBoxEcho1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEcho1TextBox)).EndInit();
            this.PositionCriteriumPanel1.ResumeLayout(false);
            this.PositionCriteriumPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadius1)).EndInit();
            this.GroupBoxVelocity.ResumeLayout(false);
            this.GroupBoxVelocity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VelocityTextBox)).EndInit();
            this.GroupBoxEcho2.ResumeLayout(false);
            this.GroupBoxEcho2.PerformLayout();
            this.PositionCriteriumPanel2.ResumeLayout(false);
            this.PositionCriteriumPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEcho2TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadius2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
