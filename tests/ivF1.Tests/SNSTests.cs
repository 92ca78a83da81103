/*
 * Checks that a channel calibrated from a built-in SNSI file and enabled through text commands
 * remembers which built-in file it used, and that its SNS state, written to XML, reads back equal.
 * Channel 0 is calibrated and enabled; channel 1 is only enabled, so the saved states cover both
 * the calibrated and the uncalibrated case.
 */
using System.Linq;
using System.Xml;
using ivF1.SNS.Entities;
using ivF1.SNS.Implementations;
using ivF1Commands.Entities;
using Xunit;

namespace ivF1.Tests
{
    public class SNSTests
    {
        [Fact]
        public void ABuiltInSNSIFileCalibratesTheChannelByCommandAndItsSNSSavesAndLoads()
        {
            ivF1 system = WrapperFixture.WithTwoFTT2Channels();
            try
            {
                // Sorted by name so the order in which the detector finds the two files does not
                // matter.
                Assert.Equal(new[] { "Example", "Example 2" }, ivF1BuiltInSNSIFileDetector.Instance.GetBuiltInSNSIFiles().Select(f => f.Name).OrderBy(n => n));
                Assert.Equal("0", SystemFixture.Command(system, "172", "0", "2", "50"));   // CalibrateSNSFromBuiltInFile
                Assert.Equal("0", SystemFixture.Command(system, "174", "0", "true"));      // SetEnableSNS
                Assert.Equal("0 True", SystemFixture.Command(system, "175", "0"));        // GetEnableSNS

                ivSettingFTT2 setting = (ivSettingFTT2)((ivF1PhysicalChannel)system.PhysicalChannels[0]).SettingRX;
                // The id 2 is the third word of the calibrate command above.
                Assert.Equal(2, setting.SNS.LastCalibrationSNSIFile.BuiltInId);
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.AppendChild(doc.CreateElement("Setting"));
                setting.SNS.Serialize(root, doc);
                // A fresh SNS over the same setting, so the equality below rests on what the XML
                // carried.
                ivF1SNS loaded = new ivF1SNS(new ivF1SNSElectronicManager(null), setting);
                loaded.DeSerialize(root);
                Assert.Equal(setting.SNS, loaded);

                // Enabled on a channel never calibrated: the saved state has no SNSI/SNSO and must load again.
                ivSettingFTT2 other = (ivSettingFTT2)((ivF1PhysicalChannel)system.PhysicalChannels[1]).SettingRX;
                Assert.Equal("0", SystemFixture.Command(system, "174", "1", "true"));
                // The child goes under the "Setting" root, so channel 0's root now holds it too;
                // only otherRoot is read back.
                XmlNode otherRoot = doc.DocumentElement.AppendChild(doc.CreateElement("Other"));
                other.SNS.Serialize(otherRoot, doc);
                ivF1SNS otherLoaded = new ivF1SNS(new ivF1SNSElectronicManager(null), other);
                otherLoaded.DeSerialize(otherRoot);
                Assert.Equal(other.SNS, otherLoaded);
                Assert.True(otherLoaded.Enabled);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
