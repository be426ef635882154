/*
 * Checks the group properties the host shows: the system type as the device's MPSystemType, a
 * topology grid with one row per member and one column per Gigalink port, lookup of platform
 * objects by name, and platform information taken from the device. Links are made on the device's
 * topology and read back through TypeDescriptor as the property grid does.
 */
using System;
using System.ComponentModel;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation.PlatformNodes;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J17: the group's properties for the host's property grid, its topology and its platform objects.</summary>
    public class TopologyTests
    {
        /// <summary>A topology row's column as the property grid shows it.</summary>
        private static string Cell(MPTopologyGridList list, int row, string column)
        {
            // The column's value is already display text such as "Slave:3" or "NC".
            object item = list.Item(row);
            return (string)TypeDescriptor.GetProperties(item)[column].GetValue(item);
        }

        [Fact]
        public void SystemType_RoundTripsThroughTheDevicesMPSystemType()
        {
            GroupFixture f = new GroupFixture();
            // The system type stays Unknown until it is set.
            Assert.Equal(PlatformType.Unknown, f.Mp.SystemType);

            f.Mp.SystemType = PlatformType.DS1202;

            object deviceType;
            f.MpDevice.GetProperty("MPSystemType", out deviceType);
            Assert.Equal(DeviceTypes.DS1202, deviceType);
            Assert.Equal(PlatformType.DS1202, f.Mp.SystemType);
            // DS1007 throws ArgumentOutOfRangeException and DS1202 stays in place.
            Assert.Throws<ArgumentOutOfRangeException>(() => f.Mp.SystemType = PlatformType.DS1007);
            Assert.Equal(PlatformType.DS1202, f.Mp.SystemType);
        }

        [Fact]
        public void TopologyDataList_OneRowPerMember_LinkedPortsShowProcessorAndPort()
        {
            GroupFixture f = new GroupFixture();
            f.Member("P1");
            f.Member("P2");
            f.Member("P3");
            f.Mp.SetProcessorName("P2", "Slave");
            f.MpDevice.Topology.Link("P1", 0, "P2", 3);

            MPTopologyGridList list = f.Mp.TopologyDataList;

            Assert.Equal(3, list.Count);
            // A row reads as member name with processor name in brackets; P1's processor name is
            // P1.
            Assert.Equal("P1 (P1)", list.Item(0).ToString());
            // The link from P1 port 0 to P2 port 3 shows on both rows: P1's Gigalink0 holds
            // "Slave:3", using P2's processor name, and P2's Gigalink3 holds "P1:0"; unlinked
            // ports hold "NC".
            Assert.Equal("Slave:3", Cell(list, 0, "Gigalink0"));
            Assert.Equal("NC", Cell(list, 0, "Gigalink1"));
            Assert.Equal("P1:0", Cell(list, 1, "Gigalink3"));
            Assert.All(new[] { "Gigalink0", "Gigalink1", "Gigalink2", "Gigalink3" }, c => Assert.Equal("NC", Cell(list, 2, c)));
        }

        [Fact]
        public void TopologyDataList_IsRefreshedWhenTheDeviceReportsGigalinkConnectionStatus()
        {
            GroupFixture f = new GroupFixture();
            f.Member("P1");
            MPTopologyGridList list = f.Mp.TopologyDataList;
            int changes = 0;
            list.ListChanged += (s, e) => changes++;
            f.Member("P2");
            f.MpDevice.Topology.Link("P1", 1, "P2", 0);

            // Only GigalinkConnectionStatus rebuilds the list; another status property leaves it
            // unchanged.
            f.MpDevice.SetProperty("OtherStatus", 1);
            Assert.Equal(0, changes);
            f.MpDevice.SetProperty("GigalinkConnectionStatus", 1);

            // One ListChanged for the rebuild, which also picks up P2, added after the list was
            // taken.
            Assert.Equal(1, changes);
            Assert.Equal(2, list.Count);
            Assert.Equal("P2:0", Cell(list, 0, "Gigalink1"));
        }

        [Fact]
        public void GetPlatformObjectByName_LooksUpTheBracketedMember_ElseTheGroup()
        {
            GroupFixture f = new GroupFixture();
            f.Member("P1");
            f.Member("P2");

            // The bracketed part of the path picks the member and the node is found by name inside
            // it; P1 has no "P2 Variables" node and P9 is not a member, so both give null.
            var node = (PlatformNode<INavigatorNodes2>)f.Mp.GetPlatformObjectByName("P2 Variables", "x[P2]Variables");

            Assert.Equal("P2 Variables", node.Name);
            Assert.Null(f.Mp.GetPlatformObjectByName("P2 Variables", "x[P1]Variables"));
            Assert.Null(f.Mp.GetPlatformObjectByName("P2 Variables", "x[P9]Variables"));
            // A path without brackets is looked up in the group itself.
            Assert.NotNull(f.Mp.GetPlatformObjectByName("MP1", "Device"));
        }

        [Fact]
        public void PlatformInformation_ActiveVariableDescriptionAlwaysOffered_AndTakenFromTheDevice()
        {
            GroupFixture f = new GroupFixture();
            object description = new object();

            // ActiveVariableDescription counts as available even while the device has no
            // description, and reading it then gives null.
            Assert.True(f.Mp.HasPlatformInformation(PlatformInformation.ActiveVariableDescription));
            Assert.Null(f.Mp.GetPlatformInformation(PlatformInformation.ActiveVariableDescription));
            Assert.False(f.Mp.HasPlatformInformation(PlatformInformation.ProcessorName));

            f.MpDevice.VariableDescription = description;

            Assert.Same(description, f.Mp.GetPlatformInformation(PlatformInformation.ActiveVariableDescription));
        }
    }
}
