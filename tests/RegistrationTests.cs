/*
 * Checks how an MP group takes register info and derives its assignment from it. Register passes
 * the topology check to the device and gives each register child to the member of the same name;
 * members with no match keep their own info, and null clears every member. AssignFromRegisterInfo
 * joins, for each unit, an existing assignment entry matched by processor name, a member matched
 * by name and the register child. Reading AssignmentInfo returns a set value first, else one built
 * from register info, else the members' own assignments.
 */
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Host;
using torneTec.PlatformManagement.PlatformObjects;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J14: registration of a group and its assignment from register info.</summary>
    public class RegistrationTests
    {
        /// <summary>MP register info as the host makes it, one DS1006 child per (name, processor name, serial).</summary>
        private static MPRegisterInfo Info(HostProject host, params string[][] children)
        {
            // Each triple is (name, processor name, serial); the child is created with the
            // processor name, then renamed and given its serial.
            MPRegisterInfo info = new MPRegisterInfo();
            info.Create(host, "Reg");
            foreach (string[] child in children)
            {
                PlatformRegisterInfo unit = (PlatformRegisterInfo)info.AddWithCustomName(PlatformType.DS1006, child[1]);
                unit.Name = child[0];
                unit.SerialNumber = child[2];
            }
            return info;
        }

        /// <summary>
        /// Port 0x3F0 differs from the register info's first port 0x300, so reading 0x300 later
        /// shows the entry was overwritten.
        /// </summary>
        private static IAssignmentInfo Entry(string processorName, AssignmentMode mode)
        {
            AssignmentInfo entry = new AssignmentInfo();
            entry.ProcessorName = processorName;
            entry.Mode = mode;
            entry.PortAddress = 0x3F0;
            MPAssignmentInfo mp = new MPAssignmentInfo();
            mp.Add(entry);
            return mp;
        }

        [Fact]
        public void Register_SetsTheTopologyCheck_AndRegistersEachChildByName()
        {
            GroupFixture f = new GroupFixture();
            var b1 = f.Member("B1");
            var b2 = f.Member("B2");
            IPlatformRegisterInfo b2Own = b2.RegisterInfo;
            // Only B1 has a child of the same name; B9 matches no member, and B2 must keep the
            // register info it had before.
            MPRegisterInfo info = Info(f.Host, new[] { "B1", "P1", "S1" }, new[] { "B9", "P9", "S9" });
            info.TopologyCheck = false;

            f.Mp.Register(info);

            object topologyCheck;
            f.MpDevice.GetProperty("EnableTopologyCheck", out topologyCheck);
            // TopologyCheck false reaches the device as EnableTopologyCheck 0.
            Assert.Equal(0, topologyCheck);
            Assert.Same(info.Children.First(), b1.RegisterInfo);
            Assert.Same(b2Own, b2.RegisterInfo);
            Assert.Same(info, f.Mp.RegisterInfo);
        }

        [Fact]
        public void RegisterNull_ClearsEveryMembersRegistration()
        {
            GroupFixture f = new GroupFixture();
            var b1 = f.Member("B1");
            var b2 = f.Member("B2");
            f.Mp.Register(Info(f.Host, new[] { "B1", "P1", "S1" }));

            // Null clears the registration of the group and of every member, including B2, which
            // had no matching child.
            f.Mp.Register(null);

            Assert.Null(b1.RegisterInfo);
            Assert.Null(b2.RegisterInfo);
            Assert.Null(f.Mp.RegisterInfo);
        }

        [Fact]
        public void AssignFromRegisterInfo_WithoutEntry_AddsTheMembersAssignment_KeepingItsProcessorName()
        {
            GroupFixture f = new GroupFixture();
            var b1 = f.Member("B1");
            MPRegisterInfo info = Info(f.Host, new[] { "B1", "Other", "S1" });
            info.TopologyCheck = false;
            f.Mp.Register(info);

            // With no entry and a null argument, the registered info is used: B1's own assignment
            // is adopted and keeps processor name B1 instead of "Other", with the mode from the
            // call and topology check off from the info.
            f.Mp.AssignFromRegisterInfo(AssignmentMode.FCFW, null);

            IAssignmentInfo assignment = f.Mp.AssignmentInfo;
            Assert.Same(b1.AssignmentInfo, assignment.Children.Single());
            Assert.Equal("B1", assignment.Children.Single().ProcessorName);
            Assert.Equal(AssignmentMode.FCFW, assignment.Mode);
            Assert.False(assignment.TopologyCheck);
        }

        [Fact]
        public void AssignFromRegisterInfo_EntryAndMember_EntryCopiesTheMember()
        {
            GroupFixture f = new GroupFixture();
            var b1 = f.Member("B1");
            // Entry P1 exists before the register info arrives; the entry matches the unit by
            // processor name P1, and B1 matches it by name.
            f.Mp.SetAssignmentInfo(Entry("P1", AssignmentMode.UseIdenticalPlatform));
            IAssignmentInfo entry = f.Mp.AssignmentInfo.Children.Single();
            f.Mp.Register(Info(f.Host, new[] { "B1", "P1", "S1" }));

            f.Mp.AssignFromRegisterInfo(AssignmentMode.FCFW, null);

            // The existing entry object stays and takes name B1, serial S1 and port 0x300 from the
            // member, but its own mode UseIdenticalPlatform wins over FCFW and is copied to B1.
            Assert.Same(entry, f.Mp.AssignmentInfo.Children.Single());
            Assert.Equal("B1", entry.ProcessorName);
            Assert.Equal("S1", entry.SerialNumber);
            Assert.Equal(0x300, entry.PortAddress);
            Assert.Equal(AssignmentMode.UseIdenticalPlatform, entry.Mode);
            Assert.Equal(AssignmentMode.UseIdenticalPlatform, b1.AssignmentInfo.Mode);
        }

        [Fact]
        public void AssignFromRegisterInfo_EntryOnly_IsFilledFromTheRegisterInfo_UnitWithNeitherIsSkipped()
        {
            GroupFixture f = new GroupFixture();
            f.Mp.SetAssignmentInfo(Entry("P1", AssignmentMode.UseIdenticalPlatform));
            // With no members, unit P1 fills the existing entry, while P2 has neither entry nor
            // member and adds nothing.
            MPRegisterInfo info = Info(f.Host, new[] { "B1", "P1", "S1" }, new[] { "B2", "P2", "S2" });
            info.NetClient = "host1";

            f.Mp.AssignFromRegisterInfo(AssignmentMode.Automated, info);

            IAssignmentInfo entry = f.Mp.AssignmentInfo.Children.Single();
            Assert.Equal("P1", entry.ProcessorName);
            Assert.Equal("S1", entry.SerialNumber);
            Assert.Equal(0x300, entry.PortAddress);
            Assert.Equal("host1", entry.NetClient);
            Assert.Equal(PlatformType.DS1006, entry.PlatformType);
            // Without a member, the call's mode Automated replaces the entry's mode, unlike the
            // case above.
            Assert.Equal(AssignmentMode.Automated, entry.Mode);
        }

        [Fact]
        public void AssignmentInfo_SetOneFirst_ElseFromRegisterInfo_ElseFromMembers()
        {
            GroupFixture f = new GroupFixture();
            var b1 = f.Member("B1");
            var b2 = f.Member("B2");
            // With neither a set value nor register info, the children are the members' own
            // assignment objects in member order.
            Assert.Equal(new[] { b1.AssignmentInfo, b2.AssignmentInfo }, f.Mp.AssignmentInfo.Children);

            f.Mp.Register(Info(f.Host, new[] { "R1", "P1", "S1" }, new[] { "R2", "P2", "S2" }, new[] { "R3", "P3", "S3" }));
            // Registering three units replaces that list with the units' entries, although only
            // two members exist.
            Assert.Equal(new[] { "P1", "P2", "P3" }, f.Mp.AssignmentInfo.Children.Select(c => c.ProcessorName));
            Assert.Equal(PlatformType.MultiProcessor, f.Mp.AssignmentInfo.PlatformType);

            IAssignmentInfo set = Entry("X", AssignmentMode.FCFW);
            set.PlatformType = PlatformType.DS1006;
            f.Mp.AssignmentInfo = set;
            Assert.Same(set, f.Mp.AssignmentInfo);
            // A set assignment is returned as the same object, but its type is forced to
            // MultiProcessor.
            Assert.Equal(PlatformType.MultiProcessor, set.PlatformType);
        }
    }
}
