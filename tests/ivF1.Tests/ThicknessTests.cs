using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ivF1.Tests
{
    public class ThicknessTests
    {
        /// <summary>
        /// The licensed thickness panel takes the spectrum of the active channel's frame, finds its
        /// peak inside the 1..30 MHz band and turns it into a thickness with half the sound speed;
        /// the spline refinement gives its thickness too, with the resonance detector on.
        /// </summary>
        [Fact]
        public void ResonancePeakGivesTheThickness()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                using (Form form = new Form())
                {
                    ivThicknessMeasures panel = new ivThicknessMeasures();
                    panel.ElectronicSystem = system;
                    panel.Dock = DockStyle.Fill;
                    form.Size = new System.Drawing.Size(900, 700);
                    form.Controls.Add(panel);
                    form.Show();
                    ivF1PhysicalChannel channel = CalibrationTests.ProgramOneChannel(system);
                    Assert.Equal("0", SystemFixture.Command(system, "154", "0", "5920"));      // SetACQSoundVelocity, m/s
                    system.ActivePhysicalChannel = 0;
                    CheckBox detector = SystemFixture.Find<CheckBox>(panel, "CheckBoxPeakDetetctor");
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(detector, new object[] { EventArgs.Empty });

                    panel.UpdateLastFrame();
                    panel.RefreshLastFrame();

                    Assert.Equal("5.0 Mhz", SystemFixture.Find<Control>(panel, "MaximumTextBox").Text);
                    Assert.Equal("0.59 mm", SystemFixture.Find<Control>(panel, "ThicknessTextBox").Text);
                    // The refined peak halves the speed only for the wedge and pitch-catch techniques.
                    Assert.Equal("1.18 mm", SystemFixture.Find<Control>(panel, "InterpolatedThicknessTextBox").Text);
                    // An unparsable window start typed with Enter is ignored.
                    Control start = SystemFixture.Find<Control>(panel, "StartSignalTextBox");
                    start.Text = "abc";
                    SystemFixture.Call(panel, "StartSignalTextBox_KeyDown", start, new KeyEventArgs(Keys.Return));
                    panel.ElectronicSystem = null;
                }
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
