using System.Windows.Forms;
using Xunit;

namespace ivF1.Tests
{
    public class FFTTests
    {
        /// <summary>
        /// The licensed FFT panel shows the amplitude spectrum of the active channel's frame (the
        /// simulated echoes are 5 MHz bursts) and, for a 5 MHz band-pass IIR setting, the width of
        /// the designed response at the -3 dB cursor level and at a reference level set to -10 dB.
        /// </summary>
        [Fact]
        public void SpectrumPeakAndFilterBandwidth()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (Form form = new Form())
                {
                    ivF1IIRFilterControl panel = new ivF1IIRFilterControl();
                    panel.ElectronicSystem = system;
                    panel.Dock = DockStyle.Fill;
                    form.Size = new System.Drawing.Size(900, 700);
                    form.Controls.Add(panel);
                    form.Show();
                    CalibrationTests.ProgramOneChannel(system);
                    Assert.Equal("0", SystemFixture.Command(system, "96", "0", "True", "5", "0", "2", "0", "0.5"));   // SetBandPassFilter
                    system.ActivePhysicalChannel = 0;

                    panel.UpdateLastFrame();
                    panel.RefreshLastFrame();

                    Assert.Equal("5.0 Mhz", SystemFixture.Find<Control>(panel, "MaximumTextBox").Text);
                    Assert.Equal("6.4 Mhz", SystemFixture.Find<Control>(panel, "BandWidthTextBox").Text);
                    SystemFixture.Find<NationalInstruments.UI.WindowsForms.NumericEdit>(panel, "BandWidthNumericEdit").Value = -10;
                    Assert.Equal("11.9 Mhz", SystemFixture.Find<Control>(panel, "BandWidthTextBox").Text);
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
