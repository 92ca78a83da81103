using System.Windows.Forms;
using NationalInstruments.UI.WindowsForms;
using Xunit;

namespace ivF1.Tests
{
    public class AcquisitionTests
    {
        /// <summary>
        /// PRF, trigger source and the ACQ/CAL switch on a programmed channel: the trigger
        /// periods are the PRF in 62.5 MHz ticks (rounded up), the sources follow the trigger
        /// choice, the label tells what triggers, the General panel shows what the commands set,
        /// and stopping the acquisition disables the PRF.
        /// </summary>
        [Fact]
        public void PRFTriggerSourceAndCalibrationSwitchProgramTheTrigger()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (Form form = new Form())
                {
                    ivF1GeneralControl panel = SystemFixture.ShowGeneralPanel(system, form);
                    Assert.Equal("0 0", SystemFixture.Command(system, "1", "0", "0", ""));
                    Assert.Equal("0", SystemFixture.Command(system, "3"));           // ProgramChannels starts the acquisition
                    ivFSCTrigger trigger = system.F1Configuration.ElectronicConfiguration.Trigger;

                    Assert.Equal("0", SystemFixture.Command(system, "17", "1000"));  // SetAcqPRF
                    Assert.Equal(62500u, trigger.Period1);
                    Assert.Equal(2500000u, trigger.Period2);
                    Assert.Equal("Trigger: PRF (1000 Hz)", system.GetElectronicPRFLabel());
                    Assert.Equal(1000.0, SystemFixture.Find<NumericEdit>(panel, "ACQPRFTextBox").Value);

                    Assert.Equal("0", SystemFixture.Command(system, "18", "1"));     // SetAcqTriggerSource: coordinates
                    Assert.Equal(6u, trigger.TriggerSourceFlags);                    // machine + PRF2
                    Assert.Equal(WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_BOTH_PERIODS, trigger.Mode);
                    Assert.Equal("Trigger: Coordinates", system.GetElectronicPRFLabel());
                    Assert.Equal(1, SystemFixture.Find<ComboBox>(panel, "TriggerSourceComboBox").SelectedIndex);

                    SystemFixture.Find<Button>(panel, "ACQTestBttn").PerformClick();  // to calibration: reprograms on PRF1
                    Assert.True(system.AcquisitionManager.CalibrationMode);
                    Assert.Equal(1u, trigger.TriggerSourceFlags);
                    Assert.Equal("0", SystemFixture.Command(system, "16", "500"));   // SetCalPRF
                    Assert.Equal(125000u, trigger.Period1);
                    Assert.Equal(125000u, trigger.Period2);
                    Assert.Equal("Trigger: PRF (500 Hz)", system.GetElectronicPRFLabel());
                    Assert.Equal(500.0, SystemFixture.Find<NumericEdit>(panel, "CALPRFTextBox").Value);
                    Assert.True(system.Program());

                    Assert.True(system.StopAcquisition());
                    Assert.False(trigger.Enable);
                    Assert.True(system.StartAcquisition());
                    Assert.True(trigger.Enable);
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
