/*
 * Builds MP register info through the automation interface and checks how children may be added.
 * The first Add fixes the member type for the whole info: a later Add of another type throws
 * COMException, and each child gets the next free port and a processor name of its own.
 * ConnectionType and NetClient set on the parent reach every child, while the parent's own port
 * stays 0.
 */
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Host;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J18: MP register info as automation builds it.</summary>
    public class RegisterInfoTests
    {
        private static IPmMultiprocessorRegisterInfo Create()
        {
            MPRegisterInfo info = new MPRegisterInfo();
            info.Create(new HostProject(), "MPReg");
            return info;
        }

        [Fact]
        public void Add_FixesTheMemberType_GivesFreePortsAndNames_RefusesOtherTypes()
        {
            IPmMultiprocessorRegisterInfo info = Create();
            info.ConnectionType = InterfaceConnectionType.TcpIpNetwork;
            info.NetClient = "host1";

            var first = (IPlatformRegisterInfo)info.Add(PlatformType.DS1006);
            var second = (IPlatformRegisterInfo)info.Add(PlatformType.DS1006);

            // Ports start at 0x300 and rise by 0x10 for each child.
            Assert.Equal(new[] { 0x300, 0x310 }, new[] { first.PortAddress, second.PortAddress });
            Assert.NotEqual(first.Configuration["ProcessorName"], second.Configuration["ProcessorName"]);
            Assert.Equal(PlatformType.DS1006.ToString(), second.PlatformType);
            Assert.Throws<COMException>(() => info.Add(PlatformType.DS1202));
            // A fresh info refuses DS1007 too, so that type is rejected even with no children yet.
            Assert.Throws<COMException>(() => Create().Add(PlatformType.DS1007));

            info.NetClient = "host2";
            // Changing NetClient after the children exist updates every child's IPAddress as well.
            Assert.All(((MPRegisterInfo)info).Children, c => Assert.Equal("host2", c.IPAddress));
            Assert.All(((MPRegisterInfo)info).Children, c => Assert.Equal(InterfaceConnectionType.TcpIpNetwork, c.ConnectionType));
            Assert.Equal(0, ((MPRegisterInfo)info).PortAddress);
            Assert.True(info.TopologyCheck);
        }

        [Fact]
        public void AddWithCustomName_RefusesTakenAndInvalidNames()
        {
            IPmMultiprocessorRegisterInfo info = Create();
            var named = (IPlatformRegisterInfo)info.AddWithCustomName(PlatformType.DS1202, "Master");

            Assert.Equal("Master", named.Configuration["ProcessorName"]);
            // "master" clashes with "Master", so names are compared ignoring case; "9lives" is
            // refused as invalid, and neither failed call leaves a child behind.
            Assert.Throws<COMException>(() => info.AddWithCustomName(PlatformType.DS1202, "master"));
            Assert.Throws<COMException>(() => info.AddWithCustomName(PlatformType.DS1202, "9lives"));
            Assert.Single(((MPRegisterInfo)info).Children);

            info.TopologyCheck = false;
            // TopologyCheck false is stored in the configuration as EnableTopologyCheck 0.
            Assert.Equal(0, ((MPRegisterInfo)info).Configuration["EnableTopologyCheck"]);
        }
    }
}
