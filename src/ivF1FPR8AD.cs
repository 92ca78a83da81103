/*
 * Shows and edits the A/D conversion settings of the active receive channel when its module type
 * is FPR8. RefreshADConversion pulls values from the channel's settings and active focal law,
 * converts sample counts into the channel's sound-path unit, and sets the visibility and enabled
 * state that depend on the signal mode. The event handlers go the other way: each checks that the
 * active channel index is in range and that the module is FPR8. Most then send a command through
 * the electronic system's command processor; the smoothing and inversion handlers instead write
 * the setting object and call a Program method. ElectronicSystem must be assigned before any user
 * interaction, because the handlers use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using mutKernel;
using MutGUIKernel;   
using ivKernel;
using ivF1Commands;
using ivF1Commands.Entities;
using ivF1.CommandServer;
using WivF1;

using Action = NationalInstruments.UI.Action;
 
namespace ivF1
{
	/// <summary>
	/// Kept out of the designer toolbox, because the control only works once the host assigns
	/// ElectronicSystem.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class ivF1FPR8AD : ivCustomizableFormatUserControl
	{
		/// <summary>
		/// Supplies the active channel index, the channel list and the command server that every
		/// handler reads. It is null until the ElectronicSystem setter runs.
		/// </summary>
		ivF1 m_electronic_system;

		/// <summary>
		/// Disposed only when not null. InitializeComponent here never assigns it, so it stays null
		/// unless other code sets it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label18;
		/// <summary>
		/// Range 1 to 64, starting at 1. RefreshADConversion enables it only while compression is
		/// on, whatever EnableUI passed.
		/// </summary>
		private NationalInstruments.UI.WindowsForms.NumericEdit ASCANDecimationEdit;
		private System.Windows.Forms.ComboBox SignalTypeComboBox;
		private NationalInstruments.UI.WindowsForms.Switch ACQCompressSwitch;
		private NationalInstruments.UI.WindowsForms.Switch ACQ8BitsModeSwitch;
		private System.Windows.Forms.GroupBox groupBox5;
		/// <summary>
		/// Range 1 to 16, kept in step with FrequencyComboBox, whose 16 entries sit at index
		/// prescaler minus 1.
		/// </summary>
		private NationalInstruments.UI.WindowsForms.Knob KnobADFrequencyPreescaler;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox InterfaceGatePolarityComboBox;
		private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceGateThresholdEdit;
		private System.Windows.Forms.Label label15;
		private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceGateFieldEdit;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private NationalInstruments.UI.WindowsForms.NumericEdit InterfaceGateDelayEdit;
		private NationalInstruments.UI.WindowsForms.Switch InterfaceGateEnableSwitch;
		private System.Windows.Forms.GroupBox groupBox2;
		private NationalInstruments.UI.WindowsForms.NumericEdit PostTriggerEdit;
		private NationalInstruments.UI.WindowsForms.NumericEdit FieldACQEdit;
		private System.Windows.Forms.Label labelPosttrigger;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private NationalInstruments.UI.WindowsForms.NumericEdit StartACQEdit;
		private System.Windows.Forms.ComboBox FrequencyComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label LabelUnit3;
		private System.Windows.Forms.Label LabelUnit2;
		private System.Windows.Forms.Label LabelUnitPosttrigger;
		private System.Windows.Forms.Label LabelUnit5;
		private System.Windows.Forms.Label LabelUnit4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Range 1 to 10 in steps of 0.1. It maps to and from the integer PostRectifiedSmoothing
		/// value by the formulas in RefreshADConversion and PostRectSmoothingLevelAfterChangeValue.
		/// </summary>
		private NationalInstruments.UI.WindowsForms.NumericEdit PostRectSmoothingLevelEdit;
		private System.Windows.Forms.Label PostRectSmoothLabel;
		private NationalInstruments.UI.WindowsForms.Switch LogarithmicSmoothingSwitch;
		private NationalInstruments.UI.WindowsForms.Switch SignalInversionSwitch;
		private NationalInstruments.UI.WindowsForms.Switch SwitchPostRectifier;

        public ivF1 ElectronicSystem
        {
            get { return m_electronic_system; }
            set { m_electronic_system = value; }
        }
		#region Constructor
		
		public ivF1FPR8AD()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Pushes one channel's FPR8 settings into the controls. Any other module type, or a focal
		/// law missing its FW or RAW channel, leaves every control untouched. Post trigger and
		/// interface-gate positions are converted through the RAW channel; the acquisition window
		/// goes through the FW channel.
		/// </summary>
		public void RefreshADConversion( ivF1PhysicalChannel channel )
		{
			if ( channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8 ) 				
				return;

			ivSettingFPR8 settings = (ivSettingFPR8)channel.SettingRX;
			ivF1FocalLaw focalLaw = channel.ActiveFocalLaw;

			if ( focalLaw.ChannelFW == null || focalLaw.ChannelRAW == null )
				return;

			mutUnit signalPathUnit = channel.SoundPathUnit;
			mutUnit amplitudeUnit = channel.AmplitudeUnit;
			// These are the starting values passed by ref to GetAmplitudeLimits. The resulting
			// range drives the logarithmic threshold mapping below, and the dB FSH case uses the
			// maximum.
			double minAmplitude = 0;
			double maxAmplitude = 100;
			focalLaw.ChannelFW.GetAmplitudeLimits( ref minAmplitude, ref maxAmplitude, amplitudeUnit );

			// Actualiza los controles
			KnobADFrequencyPreescaler.Value = settings.FrequencyPreescaler;
			// The frequency list holds 16 entries, so prescalers 1 to 16 select indexes 0 to 15.
			FrequencyComboBox.SelectedIndex = (Int32)settings.FrequencyPreescaler-1;
			PostTriggerEdit.Value = focalLaw.ChannelRAW.ConvertSampleToUnit(settings.PostTrigger, signalPathUnit, null);

			// The post-trigger edit and its labels are shown only while the interface gate is
			// disabled.
			RefreshPostTriggerVisibility( !settings.InterfaceGate.Enable );
			
			StartACQEdit.Value = focalLaw.ChannelFW.ConvertSampleToUnit(settings.AcqASCAN.Start, signalPathUnit, null);
			// The window is inclusive: Start 100 and End 1099 give a field of 1000 samples. The
			// interface-gate width further down uses End minus Start with no plus one.
			FieldACQEdit.Value = focalLaw.ChannelFW.ConvertSampleToUnit(settings.AcqASCAN.End-settings.AcqASCAN.Start+1, signalPathUnit, null);
			
			// In sample units the RAW count is divided by the current compression factor. For
			// example, 400 samples with a factor of 4 display as 100.
			if ( signalPathUnit.SubType == mutUnit.SubTypeUnit.eSample )
				PostTriggerEdit.Value = PostTriggerEdit.Value / focalLaw.ChannelRAW.CurrentFactorCompression;

			InterfaceGateEnableSwitch.Value = settings.InterfaceGate.Enable;
			InterfaceGateDelayEdit.Value = focalLaw.ChannelRAW.ConvertSampleToUnit(settings.InterfaceGate.Start, signalPathUnit, null);
			InterfaceGateFieldEdit.Value = focalLaw.ChannelRAW.ConvertSampleToUnit(settings.InterfaceGate.End-settings.InterfaceGate.Start, signalPathUnit, null);
			InterfaceGatePolarityComboBox.SelectedIndex = (Int32)settings.InterfaceGate.Polarity;

			// Starts as the stored percentage. Each branch below re-expresses it in the amplitude
			// unit; unit subtypes not listed keep this raw value.
			double threshold = settings.InterfaceGate.Threshold;

			switch (settings.SignalMode)
			{
				// For the logarithmic modes with a non-percentage unit, the percentage maps
				// linearly onto the amplitude range. With limits 0 and 80 dB, 50 % gives 0 + 50 ×
				// 0.8 = 40 dB.
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
				case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
					if ( amplitudeUnit.SubType == mutUnit.SubTypeUnit.ePERCENTAGE )
						InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
					else
					{
						InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB"); 
						
						double factor = (maxAmplitude - minAmplitude) / 100;
						threshold = minAmplitude + settings.InterfaceGate.Threshold * factor;
					}
					break;
				default:
					if ( amplitudeUnit.SubType == mutUnit.SubTypeUnit.ePERCENTAGE )
						InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0 '%'");
					else if ( amplitudeUnit.SubType == mutUnit.SubTypeUnit.eDB_FSH )
					{
						// With dB FSH the threshold is measured relative to the maximum amplitude.
						// With a maximum of 0 and a threshold of 50 %, it shows 20·log10(0.5) ≈
						// −6.0 dB. A 0 % threshold makes Math.Log10 return negative infinity.
						double UmaxAmplitude = maxAmplitude + 20 * System.Math.Log10( settings.InterfaceGate.Threshold / 100.0 );
						threshold = UmaxAmplitude;
						InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
					}
					else if (amplitudeUnit.SubType == mutUnit.SubTypeUnit.eVOLT)
					{
                        // With volts the threshold is shown in dB relative to full scale, ignoring
                        // the limits: 10 % gives −20 dB.
                        double VoltageThreshold = 20*System.Math.Log10(settings.InterfaceGate.Threshold / 100.0);
						threshold = VoltageThreshold;
						InterfaceGateThresholdEdit.FormatMode = NumericFormatMode.CreateGenericMode("0.0 dB");
					}
					break;
			}
            // Wraps whichever format the branches above left in place, then assigns the value, so
            // the number is formatted with that wrapper.
            InterfaceGateThresholdEdit.FormatMode =new DecimalPointFormatMode(InterfaceGateThresholdEdit.FormatMode);
			InterfaceGateThresholdEdit.Value = threshold;
			
			// Same compression scaling as the post trigger, applied to the gate delay and width,
			// which were converted through the RAW channel.
			if ( signalPathUnit.SubType == mutUnit.SubTypeUnit.eSample )
			{
				InterfaceGateDelayEdit.Value = InterfaceGateDelayEdit.Value / focalLaw.ChannelRAW.CurrentFactorCompression;
				InterfaceGateFieldEdit.Value = InterfaceGateFieldEdit.Value / focalLaw.ChannelRAW.CurrentFactorCompression;
			}
			
			// Actualiza las unidades
			if ( signalPathUnit.SubType == mutUnit.SubTypeUnit.eSample )
			{
				// In sample units each label also shows the sampling frequency of the channel that
				// produced its value, such as "samples (125.0 MHz)". The acquisition labels use
				// the FW channel; the post-trigger and gate labels use the RAW channel.
				string unit = String.Format( " ({0:F1} {1})", focalLaw.ChannelFW.SamplingFrequency,"MHz");
				LabelUnit2.Text = signalPathUnit.Label + unit;
				LabelUnit3.Text = signalPathUnit.Label + unit;

				unit = String.Format( " ({0:F1} {1})", focalLaw.ChannelRAW.SamplingFrequency,"MHz");
				LabelUnitPosttrigger.Text = signalPathUnit.Label + unit;
				LabelUnit4.Text = signalPathUnit.Label + unit;
				LabelUnit5.Text = signalPathUnit.Label + unit;
			}
			else 
			{
				LabelUnitPosttrigger.Text = signalPathUnit.Label;
				LabelUnit2.Text = signalPathUnit.Label;
				LabelUnit3.Text = signalPathUnit.Label;
				LabelUnit4.Text = signalPathUnit.Label;
				LabelUnit5.Text = signalPathUnit.Label;
			}

			// Actualiza la compresion
			ACQ8BitsModeSwitch.Value = settings.AcqASCAN.Mode8BitsOn;
			// The caption follows the stored mode, replacing the designer's "16 Bit" text.
			if ( settings.AcqASCAN.Mode8BitsOn ) 
				ACQ8BitsModeSwitch.Caption = "8 Bit Mode";
			else
				ACQ8BitsModeSwitch.Caption = "16 Bit Mode";

            // In 8-bit mode compression cannot be toggled from here.
            if ( settings.AcqASCAN.Mode8BitsOn && ACQCompressSwitch.Enabled ) 
                ACQCompressSwitch.Enabled = false;
            // Out of 8-bit mode the switch follows EnableUI again, as the frequency list does.
            else if ( !settings.AcqASCAN.Mode8BitsOn ) 
                ACQCompressSwitch.Enabled = FrequencyComboBox.Enabled;
            
			ACQCompressSwitch.Value = settings.AcqASCAN.CompressionOn;
			ASCANDecimationEdit.Value = settings.AcqASCAN.Preescaler;

			if ( settings.AcqASCAN.CompressionOn && ACQ8BitsModeSwitch.Enabled == false ) 
				ACQ8BitsModeSwitch.Enabled = false;
			
			// The decimation factor is editable only with compression on. The next check disables
			// it again when compression is off.
			if ( settings.AcqASCAN.CompressionOn && ASCANDecimationEdit.Enabled == false ) 
				ASCANDecimationEdit.Enabled = true;

			if ( settings.AcqASCAN.CompressionOn == false ) 
				ASCANDecimationEdit.Enabled = false;


            // Relies on the combo's item order matching the numeric values of the signal mode.
            // OnSignalTypeComboBoxSelectionChangeCommitted sends SelectedIndex back with the same
            // mapping.
            SignalTypeComboBox.SelectedIndex = (Int32)settings.SignalMode;

            // Inversion is offered only for RF; every other mode hides and disables the switch.
            if (settings.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF)
            {
                SignalInversionSwitch.Enabled = true;
                SignalInversionSwitch.Visible = true;
                SignalInversionSwitch.Value = settings.SignalInversion;
            }
            else
            {
                SignalInversionSwitch.Enabled = false;
                SignalInversionSwitch.Visible = false;
            }

            // Smoothing is offered only for the plain logarithmic mode, not for the logarithmic
            // full-wave or true-envelope modes.
            if (settings.SignalMode == WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC)
            {
                LogarithmicSmoothingSwitch.Enabled = true;
                LogarithmicSmoothingSwitch.Visible = true;
                LogarithmicSmoothingSwitch.Value = settings.LogSmoothingOn;
            }
            else
            {
                LogarithmicSmoothingSwitch.Enabled = false;
                LogarithmicSmoothingSwitch.Visible = false;
            }

            // The post-rectifier controls exist for every non-RF mode. A stored smoothing of 0
            // means off: the switch shows off and the level edit is disabled.
            if (settings.SignalMode != WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF)
            {
                PostRectSmoothingLevelEdit.Enabled = ( settings.PostRectifiedSmoothing == 0 ) ? false : true;
                PostRectSmoothingLevelEdit.Visible = true;
                PostRectSmoothLabel.Visible = true;
                SwitchPostRectifier.Value = ( settings.PostRectifiedSmoothing == 0 ) ? false : true;
                SwitchPostRectifier.Visible = true;
            }
            else
            {
                PostRectSmoothingLevelEdit.Enabled = false;
                PostRectSmoothingLevelEdit.Visible = false;
                PostRectSmoothLabel.Visible = false;
                SwitchPostRectifier.Visible = false;
            }
            // Maps the stored value onto the 1 to 10 level scale. 1 shows 10.0, 12 gives ceil(100
            // − 10)/10 = 9.0, and 100 shows 1.0. PostRectSmoothingLevelAfterChangeValue inverts
            // this mapping.
            PostRectSmoothingLevelEdit.Value = System.Math.Ceiling(100 -  90*( settings.PostRectifiedSmoothing - 1.0)/99)  / 10;
		}
		#endregion
		/// <summary>
		/// Toggles the post-trigger edit together with its caption and unit labels, so they never
		/// show separately.
		/// </summary>
		private void RefreshPostTriggerVisibility( bool visible )
		{
			PostTriggerEdit.Visible = visible;
			labelPosttrigger.Visible = visible;
			LabelUnitPosttrigger.Visible = visible;
		}

		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) ) 
				components.Dispose();
			
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Builds the layout and wires every handler. Editable controls start disabled until
		/// EnableUI(true). The ranges set here are knob 1–16, decimation 1–64 and smoothing level
		/// 1–10 in steps of 0.1.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.ACQ8BitsModeSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.label18 = new System.Windows.Forms.Label();
			this.ASCANDecimationEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.SignalTypeComboBox = new System.Windows.Forms.ComboBox();
			this.ACQCompressSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.FrequencyComboBox = new System.Windows.Forms.ComboBox();
			this.KnobADFrequencyPreescaler = new NationalInstruments.UI.WindowsForms.Knob();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.LabelUnit5 = new System.Windows.Forms.Label();
			this.LabelUnit4 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.InterfaceGatePolarityComboBox = new System.Windows.Forms.ComboBox();
			this.InterfaceGateThresholdEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.label15 = new System.Windows.Forms.Label();
			this.InterfaceGateFieldEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.InterfaceGateDelayEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.InterfaceGateEnableSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.LabelUnit3 = new System.Windows.Forms.Label();
			this.LabelUnit2 = new System.Windows.Forms.Label();
			this.LabelUnitPosttrigger = new System.Windows.Forms.Label();
			this.PostTriggerEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.FieldACQEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.labelPosttrigger = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.StartACQEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SwitchPostRectifier = new NationalInstruments.UI.WindowsForms.Switch();
			this.PostRectSmoothingLevelEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.PostRectSmoothLabel = new System.Windows.Forms.Label();
			this.LogarithmicSmoothingSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.SignalInversionSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ACQ8BitsModeSwitch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ASCANDecimationEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ACQCompressSwitch)).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.KnobADFrequencyPreescaler)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateThresholdEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateFieldEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateDelayEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateEnableSwitch)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PostTriggerEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FieldACQEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StartACQEdit)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SwitchPostRectifier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PostRectSmoothingLevelEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LogarithmicSmoothingSwitch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SignalInversionSwitch)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox6
			// 
			this.groupBox6.BackColor = System.Drawing.Color.Transparent;
			this.groupBox6.Controls.Add(this.ACQ8BitsModeSwitch);
			this.groupBox6.ForeColor = System.Drawing.Color.White;
			this.groupBox6.Location = new System.Drawing.Point(471, 4);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(102, 93);
			this.groupBox6.TabIndex = 16;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Data Format";
			// 
			// ACQ8BitsModeSwitch
			// 
			this.ACQ8BitsModeSwitch.Caption = "16 Bit";
			this.ACQ8BitsModeSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.ACQ8BitsModeSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.ACQ8BitsModeSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.ACQ8BitsModeSwitch.Enabled = false;
			this.ACQ8BitsModeSwitch.Location = new System.Drawing.Point(4, 19);
			this.ACQ8BitsModeSwitch.Name = "ACQ8BitsModeSwitch";
			this.ACQ8BitsModeSwitch.OffColor = System.Drawing.Color.Black;
			this.ACQ8BitsModeSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.ACQ8BitsModeSwitch.Size = new System.Drawing.Size(88, 68);
			this.ACQ8BitsModeSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.ACQ8BitsModeSwitch.TabIndex = 0;
			this.ACQ8BitsModeSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnACQ8BitsModeSwitchStateChanged);
			// 
			// label18
			// 
			this.label18.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label18.ForeColor = System.Drawing.Color.White;
			this.label18.Location = new System.Drawing.Point(100, 31);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(44, 20);
			this.label18.TabIndex = 19;
			this.label18.Text = "Factor";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ASCANDecimationEdit
			// 
			this.ASCANDecimationEdit.BackColor = System.Drawing.Color.Black;
			this.ASCANDecimationEdit.Enabled = false;
			this.ASCANDecimationEdit.ForeColor = System.Drawing.Color.White;
			this.ASCANDecimationEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("");
			this.ASCANDecimationEdit.Location = new System.Drawing.Point(150, 31);
			this.ASCANDecimationEdit.Name = "ASCANDecimationEdit";
			this.ASCANDecimationEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.ASCANDecimationEdit.Range = new NationalInstruments.UI.Range(1, 64);
			this.ASCANDecimationEdit.Size = new System.Drawing.Size(39, 26);
			this.ASCANDecimationEdit.TabIndex = 20;
			this.ASCANDecimationEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ASCANDecimationEdit.Value = 1;
			this.ASCANDecimationEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnASCANDecimationEditAfterChangeValue);
			// 
			// SignalTypeComboBox
			// 
			this.SignalTypeComboBox.BackColor = System.Drawing.Color.Black;
			this.SignalTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SignalTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SignalTypeComboBox.ForeColor = System.Drawing.Color.White;
			this.SignalTypeComboBox.Items.AddRange(new object[] {
            "LOGARITHMIC (ANALOG.)",
            "RF",
            "TRUE ENVELOPE",
            "RECTIFIED FULL WAVE",
            "RECTIFIED POSITIVE WAVE",
            "RECTIFIED NEGATIVE WAVE",
            "LOGARITHMIC FULL WAVE",
            "LOGARITHMIC TRUE ENVELOPE"});
			this.SignalTypeComboBox.Location = new System.Drawing.Point(7, 19);
			this.SignalTypeComboBox.Name = "SignalTypeComboBox";
			this.SignalTypeComboBox.Size = new System.Drawing.Size(201, 24);
			this.SignalTypeComboBox.TabIndex = 17;
			this.SignalTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnSignalTypeComboBoxSelectionChangeCommitted);
			// 
			// ACQCompressSwitch
			// 
			this.ACQCompressSwitch.Caption = "Compress";
			this.ACQCompressSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.ACQCompressSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.ACQCompressSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.ACQCompressSwitch.Enabled = false;
			this.ACQCompressSwitch.ForeColor = System.Drawing.Color.White;
			this.ACQCompressSwitch.Location = new System.Drawing.Point(6, 19);
			this.ACQCompressSwitch.Name = "ACQCompressSwitch";
			this.ACQCompressSwitch.OffColor = System.Drawing.Color.Black;
			this.ACQCompressSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.ACQCompressSwitch.Size = new System.Drawing.Size(88, 68);
			this.ACQCompressSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.ACQCompressSwitch.TabIndex = 1;
			this.ACQCompressSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnACQCompressSwitchStateChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.BackColor = System.Drawing.Color.Transparent;
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.FrequencyComboBox);
			this.groupBox5.Controls.Add(this.KnobADFrequencyPreescaler);
			this.groupBox5.ForeColor = System.Drawing.Color.White;
			this.groupBox5.Location = new System.Drawing.Point(3, 3);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(192, 257);
			this.groupBox5.TabIndex = 15;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Sampling Frequency";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(6, 223);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(98, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Frequency Mhz";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrequencyComboBox
			// 
			this.FrequencyComboBox.BackColor = System.Drawing.Color.Black;
			this.FrequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FrequencyComboBox.Enabled = false;
			this.FrequencyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FrequencyComboBox.ForeColor = System.Drawing.Color.White;
			this.FrequencyComboBox.FormatString = "0.0 \"Mhz\"";
			this.FrequencyComboBox.FormattingEnabled = true;
			this.FrequencyComboBox.Items.AddRange(new object[] {
            "125.0",
            "62.5",
            "42.6",
            "31.2",
            "25.0",
            "20.8",
            "17.8",
            "15.2",
            "13.8",
            "12.5",
            "11.3",
            "10.4",
            "9.6",
            "8.9 ",
            "8.3",
            "7.8"});
			this.FrequencyComboBox.Location = new System.Drawing.Point(110, 222);
			this.FrequencyComboBox.Name = "FrequencyComboBox";
			this.FrequencyComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FrequencyComboBox.Size = new System.Drawing.Size(77, 24);
			this.FrequencyComboBox.TabIndex = 3;
			this.FrequencyComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnFrequencyPreescalerChange);
			// 
			// KnobADFrequencyPreescaler
			// 
			this.KnobADFrequencyPreescaler.AutoDivisionSpacing = false;
			this.KnobADFrequencyPreescaler.Caption = "Frequency Preescaler";
			this.KnobADFrequencyPreescaler.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.KnobADFrequencyPreescaler.CaptionForeColor = System.Drawing.Color.White;
			this.KnobADFrequencyPreescaler.DialColor = System.Drawing.Color.Black;
			this.KnobADFrequencyPreescaler.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("F0");
			this.KnobADFrequencyPreescaler.Enabled = false;
			this.KnobADFrequencyPreescaler.ForeColor = System.Drawing.Color.White;
			this.KnobADFrequencyPreescaler.KnobStyle = NationalInstruments.UI.KnobStyle.RaisedWithThinNeedle;
			this.KnobADFrequencyPreescaler.Location = new System.Drawing.Point(15, 14);
			this.KnobADFrequencyPreescaler.MajorDivisions.Interval = 1;
			this.KnobADFrequencyPreescaler.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
			this.KnobADFrequencyPreescaler.Name = "KnobADFrequencyPreescaler";
			this.KnobADFrequencyPreescaler.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.KnobADFrequencyPreescaler.PointerColor = System.Drawing.Color.Red;
			this.KnobADFrequencyPreescaler.Range = new NationalInstruments.UI.Range(1, 16);
			this.KnobADFrequencyPreescaler.ScaleBaseLineVisible = true;
			this.KnobADFrequencyPreescaler.Size = new System.Drawing.Size(164, 205);
			this.KnobADFrequencyPreescaler.TabIndex = 0;
			this.KnobADFrequencyPreescaler.ToolTipFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
			this.KnobADFrequencyPreescaler.Value = 1;
			this.KnobADFrequencyPreescaler.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnADFrequencyPreescalerAfterChangeValue);
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.LabelUnit5);
			this.groupBox4.Controls.Add(this.LabelUnit4);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Controls.Add(this.InterfaceGatePolarityComboBox);
			this.groupBox4.Controls.Add(this.InterfaceGateThresholdEdit);
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.InterfaceGateFieldEdit);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.label14);
			this.groupBox4.Controls.Add(this.InterfaceGateDelayEdit);
			this.groupBox4.Controls.Add(this.InterfaceGateEnableSwitch);
			this.groupBox4.ForeColor = System.Drawing.Color.White;
			this.groupBox4.Location = new System.Drawing.Point(471, 103);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(330, 157);
			this.groupBox4.TabIndex = 14;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Interface Gate";
			// 
			// LabelUnit5
			// 
			this.LabelUnit5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.LabelUnit5.ForeColor = System.Drawing.Color.White;
			this.LabelUnit5.Location = new System.Drawing.Point(218, 54);
			this.LabelUnit5.Name = "LabelUnit5";
			this.LabelUnit5.Size = new System.Drawing.Size(106, 20);
			this.LabelUnit5.TabIndex = 18;
			this.LabelUnit5.Text = "samples";
			this.LabelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelUnit4
			// 
			this.LabelUnit4.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.LabelUnit4.ForeColor = System.Drawing.Color.White;
			this.LabelUnit4.Location = new System.Drawing.Point(218, 26);
			this.LabelUnit4.Name = "LabelUnit4";
			this.LabelUnit4.Size = new System.Drawing.Size(106, 20);
			this.LabelUnit4.TabIndex = 17;
			this.LabelUnit4.Text = "samples";
			this.LabelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label16.ForeColor = System.Drawing.Color.White;
			this.label16.Location = new System.Drawing.Point(86, 112);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(66, 21);
			this.label16.TabIndex = 16;
			this.label16.Text = "Polarity";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InterfaceGatePolarityComboBox
			// 
			this.InterfaceGatePolarityComboBox.BackColor = System.Drawing.Color.Black;
			this.InterfaceGatePolarityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.InterfaceGatePolarityComboBox.Enabled = false;
			this.InterfaceGatePolarityComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.InterfaceGatePolarityComboBox.ForeColor = System.Drawing.Color.White;
			this.InterfaceGatePolarityComboBox.Items.AddRange(new object[] {
            "Positive",
            "Negative",
            "Bipolar"});
			this.InterfaceGatePolarityComboBox.Location = new System.Drawing.Point(158, 112);
			this.InterfaceGatePolarityComboBox.Name = "InterfaceGatePolarityComboBox";
			this.InterfaceGatePolarityComboBox.Size = new System.Drawing.Size(82, 24);
			this.InterfaceGatePolarityComboBox.TabIndex = 15;
			this.InterfaceGatePolarityComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnInterfaceGatePolarityComboBoxSelectionChangeCommitted);
			// 
			// InterfaceGateThresholdEdit
			// 
			this.InterfaceGateThresholdEdit.BackColor = System.Drawing.Color.Black;
			this.InterfaceGateThresholdEdit.Enabled = false;
			this.InterfaceGateThresholdEdit.ForeColor = System.Drawing.Color.White;
			this.InterfaceGateThresholdEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 '%'");
			this.InterfaceGateThresholdEdit.Location = new System.Drawing.Point(158, 83);
			this.InterfaceGateThresholdEdit.Name = "InterfaceGateThresholdEdit";
			this.InterfaceGateThresholdEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.InterfaceGateThresholdEdit.Size = new System.Drawing.Size(82, 26);
			this.InterfaceGateThresholdEdit.TabIndex = 14;
			this.InterfaceGateThresholdEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.InterfaceGateThresholdEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnInterfaceGateThresholdEditAfterChangeValue);
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label15.ForeColor = System.Drawing.Color.White;
			this.label15.Location = new System.Drawing.Point(86, 85);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(66, 20);
			this.label15.TabIndex = 13;
			this.label15.Text = "Threshold";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InterfaceGateFieldEdit
			// 
			this.InterfaceGateFieldEdit.BackColor = System.Drawing.Color.Black;
			this.InterfaceGateFieldEdit.Enabled = false;
			this.InterfaceGateFieldEdit.ForeColor = System.Drawing.Color.White;
			this.InterfaceGateFieldEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
			this.InterfaceGateFieldEdit.Location = new System.Drawing.Point(158, 54);
			this.InterfaceGateFieldEdit.Name = "InterfaceGateFieldEdit";
			this.InterfaceGateFieldEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.InterfaceGateFieldEdit.Size = new System.Drawing.Size(59, 26);
			this.InterfaceGateFieldEdit.TabIndex = 12;
			this.InterfaceGateFieldEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.InterfaceGateFieldEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.InterfaceGateFieldEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnInterfaceGateFieldEditAfterChangeValue);
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label13.ForeColor = System.Drawing.Color.White;
			this.label13.Location = new System.Drawing.Point(86, 54);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(66, 20);
			this.label13.TabIndex = 11;
			this.label13.Text = "Width";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label14.ForeColor = System.Drawing.Color.White;
			this.label14.Location = new System.Drawing.Point(86, 26);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(66, 20);
			this.label14.TabIndex = 9;
			this.label14.Text = "Delay";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InterfaceGateDelayEdit
			// 
			this.InterfaceGateDelayEdit.BackColor = System.Drawing.Color.Black;
			this.InterfaceGateDelayEdit.Enabled = false;
			this.InterfaceGateDelayEdit.ForeColor = System.Drawing.Color.White;
			this.InterfaceGateDelayEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
			this.InterfaceGateDelayEdit.Location = new System.Drawing.Point(158, 25);
			this.InterfaceGateDelayEdit.Name = "InterfaceGateDelayEdit";
			this.InterfaceGateDelayEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.InterfaceGateDelayEdit.Size = new System.Drawing.Size(59, 26);
			this.InterfaceGateDelayEdit.TabIndex = 10;
			this.InterfaceGateDelayEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.InterfaceGateDelayEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.InterfaceGateDelayEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnInterfaceGateDelayEditAfterChangeValue);
			// 
			// InterfaceGateEnableSwitch
			// 
			this.InterfaceGateEnableSwitch.Caption = "Enable";
			this.InterfaceGateEnableSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.InterfaceGateEnableSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.InterfaceGateEnableSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.InterfaceGateEnableSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.TopToBottom;
			this.InterfaceGateEnableSwitch.Enabled = false;
			this.InterfaceGateEnableSwitch.Location = new System.Drawing.Point(4, 19);
			this.InterfaceGateEnableSwitch.Name = "InterfaceGateEnableSwitch";
			this.InterfaceGateEnableSwitch.OffColor = System.Drawing.Color.Black;
			this.InterfaceGateEnableSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.InterfaceGateEnableSwitch.Size = new System.Drawing.Size(88, 68);
			this.InterfaceGateEnableSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.InterfaceGateEnableSwitch.TabIndex = 0;
			this.InterfaceGateEnableSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnInterfaceGateEnableSwitchStateChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.LabelUnit3);
			this.groupBox2.Controls.Add(this.LabelUnit2);
			this.groupBox2.Controls.Add(this.LabelUnitPosttrigger);
			this.groupBox2.Controls.Add(this.PostTriggerEdit);
			this.groupBox2.Controls.Add(this.FieldACQEdit);
			this.groupBox2.Controls.Add(this.labelPosttrigger);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.StartACQEdit);
			this.groupBox2.ForeColor = System.Drawing.Color.White;
			this.groupBox2.Location = new System.Drawing.Point(201, 156);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(264, 104);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Field";
			// 
			// LabelUnit3
			// 
			this.LabelUnit3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.LabelUnit3.ForeColor = System.Drawing.Color.White;
			this.LabelUnit3.Location = new System.Drawing.Point(135, 76);
			this.LabelUnit3.Name = "LabelUnit3";
			this.LabelUnit3.Size = new System.Drawing.Size(121, 20);
			this.LabelUnit3.TabIndex = 11;
			this.LabelUnit3.Text = "samples";
			this.LabelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelUnit2
			// 
			this.LabelUnit2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.LabelUnit2.ForeColor = System.Drawing.Color.White;
			this.LabelUnit2.Location = new System.Drawing.Point(135, 47);
			this.LabelUnit2.Name = "LabelUnit2";
			this.LabelUnit2.Size = new System.Drawing.Size(121, 20);
			this.LabelUnit2.TabIndex = 10;
			this.LabelUnit2.Text = "samples";
			this.LabelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelUnitPosttrigger
			// 
			this.LabelUnitPosttrigger.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.LabelUnitPosttrigger.ForeColor = System.Drawing.Color.White;
			this.LabelUnitPosttrigger.Location = new System.Drawing.Point(135, 19);
			this.LabelUnitPosttrigger.Name = "LabelUnitPosttrigger";
			this.LabelUnitPosttrigger.Size = new System.Drawing.Size(121, 20);
			this.LabelUnitPosttrigger.TabIndex = 9;
			this.LabelUnitPosttrigger.Text = "samples";
			this.LabelUnitPosttrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PostTriggerEdit
			// 
			this.PostTriggerEdit.BackColor = System.Drawing.Color.Black;
			this.PostTriggerEdit.Enabled = false;
			this.PostTriggerEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PostTriggerEdit.ForeColor = System.Drawing.Color.White;
			this.PostTriggerEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
			this.PostTriggerEdit.Location = new System.Drawing.Point(84, 17);
			this.PostTriggerEdit.Name = "PostTriggerEdit";
			this.PostTriggerEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.PostTriggerEdit.Size = new System.Drawing.Size(50, 21);
			this.PostTriggerEdit.TabIndex = 4;
			this.PostTriggerEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PostTriggerEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.PostTriggerEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnPostTriggerEditAfterChangeValue);
			// 
			// FieldACQEdit
			// 
			this.FieldACQEdit.BackColor = System.Drawing.Color.Black;
			this.FieldACQEdit.Enabled = false;
			this.FieldACQEdit.ForeColor = System.Drawing.Color.White;
			this.FieldACQEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
			this.FieldACQEdit.Location = new System.Drawing.Point(84, 74);
			this.FieldACQEdit.Name = "FieldACQEdit";
			this.FieldACQEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.FieldACQEdit.Size = new System.Drawing.Size(50, 26);
			this.FieldACQEdit.TabIndex = 8;
			this.FieldACQEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.FieldACQEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.FieldACQEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnFieldACQEditAfterChangeValue);
			// 
			// labelPosttrigger
			// 
			this.labelPosttrigger.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.labelPosttrigger.ForeColor = System.Drawing.Color.White;
			this.labelPosttrigger.Location = new System.Drawing.Point(6, 19);
			this.labelPosttrigger.Name = "labelPosttrigger";
			this.labelPosttrigger.Size = new System.Drawing.Size(88, 20);
			this.labelPosttrigger.TabIndex = 3;
			this.labelPosttrigger.Text = "Post Trigger";
			this.labelPosttrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label12.ForeColor = System.Drawing.Color.White;
			this.label12.Location = new System.Drawing.Point(6, 76);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(59, 20);
			this.label12.TabIndex = 7;
			this.label12.Text = "Field";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label11.ForeColor = System.Drawing.Color.White;
			this.label11.Location = new System.Drawing.Point(6, 47);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(59, 20);
			this.label11.TabIndex = 5;
			this.label11.Text = "Delay";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StartACQEdit
			// 
			this.StartACQEdit.BackColor = System.Drawing.Color.Black;
			this.StartACQEdit.Enabled = false;
			this.StartACQEdit.ForeColor = System.Drawing.Color.White;
			this.StartACQEdit.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.Text;
			this.StartACQEdit.Location = new System.Drawing.Point(84, 45);
			this.StartACQEdit.Name = "StartACQEdit";
			this.StartACQEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.StartACQEdit.Size = new System.Drawing.Size(50, 26);
			this.StartACQEdit.TabIndex = 6;
			this.StartACQEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.StartACQEdit.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.StartACQEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnDelayACQEditAfterChangeValue);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.SwitchPostRectifier);
			this.groupBox1.Controls.Add(this.PostRectSmoothingLevelEdit);
			this.groupBox1.Controls.Add(this.PostRectSmoothLabel);
			this.groupBox1.Controls.Add(this.LogarithmicSmoothingSwitch);
			this.groupBox1.Controls.Add(this.SignalInversionSwitch);
			this.groupBox1.Controls.Add(this.SignalTypeComboBox);
			this.groupBox1.ForeColor = System.Drawing.Color.White;
			this.groupBox1.Location = new System.Drawing.Point(201, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 146);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Waveform";
			// 
			// SwitchPostRectifier
			// 
			this.SwitchPostRectifier.Caption = "P. Rectifier";
			this.SwitchPostRectifier.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.SwitchPostRectifier.CaptionForeColor = System.Drawing.Color.White;
			this.SwitchPostRectifier.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.SwitchPostRectifier.Enabled = false;
			this.SwitchPostRectifier.Location = new System.Drawing.Point(9, 43);
			this.SwitchPostRectifier.Name = "SwitchPostRectifier";
			this.SwitchPostRectifier.OffColor = System.Drawing.Color.Black;
			this.SwitchPostRectifier.OnColor = System.Drawing.Color.YellowGreen;
			this.SwitchPostRectifier.Size = new System.Drawing.Size(75, 68);
			this.SwitchPostRectifier.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.SwitchPostRectifier.TabIndex = 22;
			this.SwitchPostRectifier.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnSwitchPostRectifierStateChanged);
			// 
			// PostRectSmoothingLevelEdit
			// 
			this.PostRectSmoothingLevelEdit.BackColor = System.Drawing.Color.Black;
			this.PostRectSmoothingLevelEdit.CoercionInterval = 0.1;
			this.PostRectSmoothingLevelEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
			this.PostRectSmoothingLevelEdit.Enabled = false;
			this.PostRectSmoothingLevelEdit.ForeColor = System.Drawing.Color.White;
			this.PostRectSmoothingLevelEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
			this.PostRectSmoothingLevelEdit.Location = new System.Drawing.Point(112, 112);
			this.PostRectSmoothingLevelEdit.Name = "PostRectSmoothingLevelEdit";
			this.PostRectSmoothingLevelEdit.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
			this.PostRectSmoothingLevelEdit.Range = new NationalInstruments.UI.Range(1, 10);
			this.PostRectSmoothingLevelEdit.Size = new System.Drawing.Size(84, 26);
			this.PostRectSmoothingLevelEdit.TabIndex = 21;
			this.PostRectSmoothingLevelEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PostRectSmoothingLevelEdit.Value = 1;
			this.PostRectSmoothingLevelEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.PostRectSmoothingLevelAfterChangeValue);
			// 
			// PostRectSmoothLabel
			// 
			this.PostRectSmoothLabel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.PostRectSmoothLabel.ForeColor = System.Drawing.Color.White;
			this.PostRectSmoothLabel.Location = new System.Drawing.Point(11, 118);
			this.PostRectSmoothLabel.Name = "PostRectSmoothLabel";
			this.PostRectSmoothLabel.Size = new System.Drawing.Size(95, 20);
			this.PostRectSmoothLabel.TabIndex = 20;
			this.PostRectSmoothLabel.Text = "Post Rectifier Smooth";
			this.PostRectSmoothLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LogarithmicSmoothingSwitch
			// 
			this.LogarithmicSmoothingSwitch.Caption = "Smoothing";
			this.LogarithmicSmoothingSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.LogarithmicSmoothingSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.LogarithmicSmoothingSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.LogarithmicSmoothingSwitch.Enabled = false;
			this.LogarithmicSmoothingSwitch.Location = new System.Drawing.Point(96, 43);
			this.LogarithmicSmoothingSwitch.Name = "LogarithmicSmoothingSwitch";
			this.LogarithmicSmoothingSwitch.OffColor = System.Drawing.Color.Black;
			this.LogarithmicSmoothingSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.LogarithmicSmoothingSwitch.Size = new System.Drawing.Size(75, 68);
			this.LogarithmicSmoothingSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.LogarithmicSmoothingSwitch.TabIndex = 19;
			this.LogarithmicSmoothingSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnLogarithmicSmoothingSwitchStateChanged);
			// 
			// SignalInversionSwitch
			// 
			this.SignalInversionSwitch.Caption = "Inversion";
			this.SignalInversionSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.SignalInversionSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.SignalInversionSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Below;
			this.SignalInversionSwitch.Enabled = false;
			this.SignalInversionSwitch.Location = new System.Drawing.Point(8, 43);
			this.SignalInversionSwitch.Name = "SignalInversionSwitch";
			this.SignalInversionSwitch.OffColor = System.Drawing.Color.Black;
			this.SignalInversionSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.SignalInversionSwitch.Size = new System.Drawing.Size(82, 68);
			this.SignalInversionSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.SignalInversionSwitch.TabIndex = 18;
			this.SignalInversionSwitch.StateChanged += new NationalInstruments.UI.ActionEventHandler(this.OnSignalInversionSwitchStateChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label18);
			this.groupBox3.Controls.Add(this.ASCANDecimationEdit);
			this.groupBox3.Controls.Add(this.ACQCompressSwitch);
			this.groupBox3.ForeColor = System.Drawing.Color.White;
			this.groupBox3.Location = new System.Drawing.Point(579, 5);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(222, 93);
			this.groupBox3.TabIndex = 18;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Data Compression";
			// 
			// ivF1FPR8AD
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox2);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ivF1FPR8AD";
			this.Size = new System.Drawing.Size(807, 268);
			this.groupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ACQ8BitsModeSwitch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ASCANDecimationEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ACQCompressSwitch)).EndInit();
			this.groupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.KnobADFrequencyPreescaler)).EndInit();
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateThresholdEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateFieldEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateDelayEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InterfaceGateEnableSwitch)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PostTriggerEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FieldACQEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StartACQEdit)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SwitchPostRectifier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PostRectSmoothingLevelEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LogarithmicSmoothingSwitch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SignalInversionSwitch)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

        #region Eventos

        /// <summary>
        /// Ignores programmatic changes, so that RefreshADConversion setting the knob does not send
        /// a command back. It sends the knob value as the prescaler for the active channel.
        /// </summary>
        void OnADFrequencyPreescalerAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

            //### Configurar la unidad

            ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
            commandProcessor.SetFrecuencyPrescaler(m_electronic_system.ActivePhysicalChannel, e.NewValue);
            
            UseWaitCursor = false;
        }

        void OnPostTriggerEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Only typed entries are forwarded; the edit is text-only. The value goes out as
            // displayed, in the control's current unit, and requires the focal law's RAW channel.
            if (e.Action != Action.ByKeyboard)
                return;

            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            if (channel.ActiveFocalLaw.ChannelRAW == null)
                return;

            UseWaitCursor = true;

            //### Configurar la unidad

            ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
            commandProcessor.SetPosttrigger(m_electronic_system.ActivePhysicalChannel, e.NewValue);

            UseWaitCursor = false;
        }
		
        /// <summary>
        /// Sets the acquisition start for shot 0 of the active channel, and needs the focal law's
        /// FW channel.
        /// </summary>
        void OnDelayACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.ByKeyboard)
                return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            if (channel.ActiveFocalLaw.ChannelFW == null)
                return;

			UseWaitCursor = true;

			//### Configurar la unidad

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
            commandProcessor.SetDelay(m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)0, e.NewValue);

			UseWaitCursor = false;
        }

		/// <summary>
		/// Sets the acquisition field width for shot 0 of the active channel from a typed value.
		/// </summary>
		void OnFieldACQEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action != Action.ByKeyboard)
                return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

			UseWaitCursor = true;

			//### Configurar la unidad
			
			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;

			commandProcessor.SetField(m_electronic_system.ActivePhysicalChannel, (ivF1RequestObjectShot)0, e.NewValue);

			UseWaitCursor = false;
        }

		/// <summary>
		/// Reads the switch's own Value rather than the event arguments, and applies it to the
		/// channel's active shot.
		/// </summary>
		void OnACQ8BitsModeSwitchStateChanged(object sender, ActionEventArgs e)
		{
			if ( e.Action == Action.Programmatic )
				return;

            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetEnable8BitsMode(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, ACQ8BitsModeSwitch.Value);

			UseWaitCursor = false;
		}
		
		/// <summary>
		/// Sends the compression on/off state for the active shot. The decimation edit's enabled
		/// state follows only on the next RefreshADConversion.
		/// </summary>
		void OnACQCompressSwitchStateChanged(object sender, ActionEventArgs e)
		{
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetEnableCompressionMode(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, ACQCompressSwitch.Value);

			UseWaitCursor = false;
		}

        /// <summary>
        /// Sends the decimation factor, already coerced to 1–64 by the edit's range, for the active
        /// shot.
        /// </summary>
        void OnASCANDecimationEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            if (e.Action == Action.Programmatic)
                return;

            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

            ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

            ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
            commandProcessor.SetCompressionFactor(m_electronic_system.ActivePhysicalChannel, channel.ActiveShot, e.NewValue);

            UseWaitCursor = false;
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on user commits, so no action check is needed. The
        /// index is sent as the waveform code.
        /// </summary>
        void OnSignalTypeComboBoxSelectionChangeCommitted(object sender, EventArgs e)
		{
			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetWaveform(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), SignalTypeComboBox.SelectedIndex);

			UseWaitCursor = false;
		}

		/// <summary>
		/// Sends the gate delay as displayed, ignoring programmatic refreshes.
		/// </summary>
		void OnInterfaceGateDelayEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			//### Configurar la unidad
			
			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetInterfaceGateDelay(m_electronic_system.ActivePhysicalChannel, e.NewValue);

			UseWaitCursor = false;
        }

		/// <summary>
		/// Sends the gate width as displayed, ignoring programmatic refreshes.
		/// </summary>
		void OnInterfaceGateFieldEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			//### Configurar la unidad
			
			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetInterfaceGateWidth(m_electronic_system.ActivePhysicalChannel, e.NewValue);

			UseWaitCursor = false;
        }

		/// <summary>
		/// Sends the threshold in the displayed unit, which may be %, or dB after
		/// RefreshADConversion's conversion.
		/// </summary>
		void OnInterfaceGateThresholdEditAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			//### Configurar la unidad
			
			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetInterfaceGateThreshold(m_electronic_system.ActivePhysicalChannel, e.NewValue);

			UseWaitCursor = false;
        }

		/// <summary>
		/// Index order follows the combo items Positive, Negative, Bipolar, which
		/// RefreshADConversion fills from the stored polarity value.
		/// </summary>
		void OnInterfaceGatePolarityComboBoxSelectionChangeCommitted(object sender, EventArgs e)
		{
			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetInterfaceGatePolarity(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), InterfaceGatePolarityComboBox.SelectedIndex);

			UseWaitCursor = false;
		}

		/// <summary>
		/// Toggles the gate. The post-trigger edit's visibility, which depends on this state,
		/// changes only on the next RefreshADConversion.
		/// </summary>
		void OnInterfaceGateEnableSwitchStateChanged(object sender, ActionEventArgs e)
		{
			if ( e.Action == Action.Programmatic )
				return;

            if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetInterfaceGateEnabled(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel), InterfaceGateEnableSwitch.Value);

			UseWaitCursor = false;
		}

		/// <summary>
		/// Index 0, the first listed frequency, sends prescaler 1, and the last entry sends 16.
		/// This matches the knob route, which sends its value directly.
		/// </summary>
		void OnFrequencyPreescalerChange(object sender, EventArgs e)
		{
			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

            UseWaitCursor = true;

            //### Configurar la unidad

			ivF1CommandProcessor commandProcessor = m_electronic_system.CommandServer.CommandProcessor;
			commandProcessor.SetFrecuencyPrescaler(new ivF1RequestObjectChannel(m_electronic_system.ActivePhysicalChannel),(FrequencyComboBox.SelectedIndex + 1));

			UseWaitCursor = false;
			
		}
        #endregion

		/// <summary>
		/// Leaves the decimation edit, the inversion and smoothing switches, and the smoothing
		/// level edit alone. RefreshADConversion controls those from the stored settings.
		/// ACQCompressSwitch can later be re-disabled there in 8-bit mode.
		/// </summary>
		public void EnableUI( bool enable )
		{
			KnobADFrequencyPreescaler.Enabled = enable;
			FrequencyComboBox.Enabled = enable;
			PostTriggerEdit.Enabled = enable;
			StartACQEdit.Enabled = enable;
			FieldACQEdit.Enabled = enable;
			InterfaceGateEnableSwitch.Enabled = enable;
			InterfaceGateDelayEdit.Enabled = enable;
			InterfaceGateFieldEdit.Enabled = enable;
			InterfaceGateThresholdEdit.Enabled = enable;
			InterfaceGatePolarityComboBox.Enabled = enable;
			ACQ8BitsModeSwitch.Enabled = enable;
			ACQCompressSwitch.Enabled = enable;
			SignalTypeComboBox.Enabled = enable;
			SwitchPostRectifier.Enabled = enable;
		}

        /// <summary>
        /// Writes the setting directly, then asks the electronic system to program it. There is no
        /// wait cursor and no command processor call.
        /// </summary>
        void PostRectSmoothingLevelAfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

			ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
            // Inverse of the display mapping: level 9.0 gives ceil(1 + 11 × 1) = 12, level 10
            // gives 1, and level 1 gives 100.
            setting.PostRectifiedSmoothing = (UInt32) ( System.Math.Ceiling( 1 + 11 * ( 10 - PostRectSmoothingLevelEdit.Value ) ) );
			m_electronic_system.ProgramSettingFPR8PostRectifiedSmoothing( channel );
        }
        
		/// <summary>
		/// Stores the switch state in the channel settings, then programs it through the electronic
		/// system.
		/// </summary>
		void OnSignalInversionSwitchStateChanged(object sender, ActionEventArgs e)
		{
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

			ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
			setting.SignalInversion = SignalInversionSwitch.Value;
			m_electronic_system.ProgramSettingFPR8SignalInversion( channel );
		}

        /// <summary>
        /// Stores the switch state in the channel settings, then programs it through the electronic
        /// system.
        /// </summary>
        void OnLogarithmicSmoothingSwitchStateChanged(object sender, ActionEventArgs e)
		{
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

			ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
			setting.LogSmoothingOn = LogarithmicSmoothingSwitch.Value;
			m_electronic_system.ProgramSettingFPR8LogSmoothing( channel );
		}

        /// <summary>
        /// Off stores 0, which RefreshADConversion reads as disabled. On derives the value from the
        /// receive probe's frequency, capped at 10. A 5 MHz probe gives 1 + 11 × 5 = 56 (level
        /// 5.0), 10 MHz or more gives 1 (level 10.0), and no probe gives 1.
        /// </summary>
        void OnSwitchPostRectifierStateChanged(object sender, ActionEventArgs e)
		{
			if ( e.Action == Action.Programmatic )
				return;

			if (m_electronic_system.ActivePhysicalChannel < 0 || m_electronic_system.ActivePhysicalChannel >= m_electronic_system.PhysicalChannels.Count)
                return;

			ivF1PhysicalChannel channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			
            if (channel.SettingRX.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPR8)
                return;

			UInt32 factor = 0;
			if ( SwitchPostRectifier.Value == true ) 
			{
				if ( channel.RXProbe != null )
					factor = (UInt32)( System.Math.Ceiling( 1 + 11 * ( 10 - System.Math.Min( 10.0, channel.RXProbe.Frequency ) ) ) );
				else factor=1;
			}

			ivSettingFPR8 setting = (ivSettingFPR8)channel.SettingRX;
			setting.PostRectifiedSmoothing = factor;
			m_electronic_system.ProgramSettingFPR8PostRectifiedSmoothing( channel );
		}
    }
}
