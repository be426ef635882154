/*
 * Checks that an MP group saves through its device and loads back from that text, and that the
 * hardware export writes one XML block per member. Serialize asks the device to serialize and
 * writes its output, Deserialize restores the device settings and reorders the members, and
 * SerializeHardware appends elements under the node it is given.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J15: saving and loading a group.</summary>
    public class SavingTests
    {
        [Fact]
        public void Serialize_WritesTheDeviceSerialization()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            StringWriter saved = new StringWriter();

            Assert.True(f.Mp.Serialize(saved, null));

            Assert.Contains("Serialize", f.MpDevice.Calls);
            // MPSystemType=DS1006 appears after one DS1006 member was added, with no system type
            // set by the test.
            Assert.Contains("MPSystemType=DS1006", saved.ToString());
        }

        [Fact]
        public void Deserialize_SortsMembersByExperimentName_UnnamedLast_AndLoadsTheDevice()
        {
            GroupFixture f = new GroupFixture();
            // Experiment names B, empty and A are saved; after loading the order is A, B, with the
            // empty name last.
            f.Member("M1").PoExperimentName = "B";
            f.Member("M2").PoExperimentName = "";
            f.Member("M3").PoExperimentName = "A";
            // Saved as false, then set to true before loading, so the false read afterwards can
            // only come from the saved text.
            f.Mp.TopologyCheckEnabled = false;
            StringWriter saved = new StringWriter();
            f.Mp.Serialize(saved, null);
            f.Mp.TopologyCheckEnabled = true;

            Assert.True(f.Mp.Deserialize(new StringReader(saved.ToString())));

            Assert.Equal(new[] { "A", "B", "" }, f.Group.GetChildren().Select(p => p.PoExperimentName));
            Assert.False(f.Mp.TopologyCheckEnabled);
            Assert.Equal(torneTec.PlatformManagement.Automation.PlatformType.DS1006, f.Mp.SystemType);
        }

        [Fact]
        public void SerializeHardware_WritesTheTopologyCheckAndOneMemberElementPerMember()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            f.Member("B2");
            f.Mp.TopologyCheckEnabled = false;
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("PLATFORM"));

            f.Mp.SerializeHardware(root);

            // The flag is written as "False" here, while each member's Active element holds
            // lowercase "true".
            Assert.Equal("False", root.SelectSingleNode("TopologyCheckEnabled").InnerText);
            XmlNodeList members = root.SelectNodes("MEMBER");
            Assert.Equal(new[] { "B1", "B2" }, members.Cast<XmlNode>().Select(m => m.SelectSingleNode("Name").InnerText));
            Assert.All(members.Cast<XmlNode>(), m => Assert.Equal("300", m.SelectSingleNode("SubModuleNumber").InnerText));
            Assert.All(members.Cast<XmlNode>(), m => Assert.Equal("true", m.SelectSingleNode("Active").InnerText));
            Assert.All(members.Cast<XmlNode>(), m => Assert.Equal("DS1006", m.SelectSingleNode("Type").InnerText));
        }
    }
}
