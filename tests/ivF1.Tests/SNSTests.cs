using System.Linq;
using System.Xml;
using ivF1.SNS.Entities;
using ivF1.SNS.Implementations;
using Xunit;

namespace ivF1.Tests
{
    public class SNSTests
    {
        [Fact]
        public void ABuiltInSNSIFileCalibratesTheChannelAndItsSNSSavesAndLoads()
        {
            ivF1 system = WrapperFixture.WithTwoFTT2Channels();
            try
            {
                Assert.Equal(new[] { "Example", "Example 2" }, ivF1BuiltInSNSIFileDetector.Instance.GetBuiltInSNSIFiles().Select(f => f.Name).OrderBy(n => n));
                ivF1SNSIFile snsi = ivF1BuiltInSNSIFileDetector.Instance.GetSNSIFileById(2);
                ivF1SNS sns = ((ivSettingFTT2)((ivF1PhysicalChannel)system.PhysicalChannels[0]).SettingRX).SNS;
                Assert.True(sns.CalibrateSNS(50, snsi));
                Assert.True(sns.EnableSNS(true));

                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.AppendChild(doc.CreateElement("Setting"));
                sns.Serialize(root, doc);
                ivF1SNS loaded = new ivF1SNS(new ivF1SNSElectronicManager(null), (ivSettingFTT2)((ivF1PhysicalChannel)system.PhysicalChannels[0]).SettingRX);
                loaded.DeSerialize(root);
                Assert.Equal(sns, loaded);
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }
    }
}
