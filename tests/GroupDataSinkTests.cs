/*
 * Covers the remaining IMPGroupDataSink callbacks: removing members, applying and rebuilding the
 * assignment, and shadowing or showing members. Each test checks the callback's result code of 0.
 * It then checks the effect on the group's children, the device's member map, the registered info
 * and the host's hidden flags.
 */
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Dialogs;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J11 (rest): the device's callbacks that remove members, apply and rebuild the assignment and show members.</summary>
    public class GroupDataSinkTests
    {
        [Fact]
        public void RemovePlatform_AndRemoveAllPlatforms_DropMembersFromGroupAndDevice()
        {
            GroupFixture f = new GroupFixture();
            IMPGroupDataSink sink = f.Mp;
            f.Member("B1");
            f.Member("B2");
            f.Member("B3");

            Assert.Equal(0, sink.RemovePlatform("B2"));
            // An unknown name also returns 0 and changes nothing.
            Assert.Equal(0, sink.RemovePlatform("none"));

            Assert.Equal(new[] { "B1", "B3" }, f.Group.GetChildren().Select(p => p.PoName));
            // The keys are sorted before comparing, so the check does not depend on the map's
            // order.
            Assert.Equal(new[] { "B1", "B3" }, f.MpDevice.Members.Keys.OrderBy(k => k));

            Assert.Equal(0, sink.RemoveAllPlatforms());

            Assert.Equal(0, f.Mp.Platforms.Count);
            Assert.Empty(f.MpDevice.Members);
        }

        [Fact]
        public void TriggerApplyAssignment_ShowsTheWaitFormThenRegistersTheAssignment()
        {
            // The group is named MPApply so the text the wait form showed, kept in
            // WaitFormHelper.LastText, can be checked.
            GroupFixture f = new GroupFixture("MPApply");
            IMPGroupDataSink sink = f.Mp;
            sink.SetMpSystemAssingmentInfo(2, "DS1202", "P1 P2");

            Assert.Equal(0, sink.TriggerApplyAssignment());

            Assert.Equal("Applying the assignment of MPApply ...", WaitFormHelper.LastText);
            IPlatformRegisterInfo registered = f.Mp.RegisterInfo;
            // Applying registers platform type MultiProcessor, each child's name under
            // ProcessorName in its Configuration, and ports 0x300 and 0x310.
            Assert.Equal("MultiProcessor", registered.PlatformType);
            Assert.Equal(new[] { "P1", "P2" }, registered.Children.Select(c => c.Configuration["ProcessorName"]));
            Assert.Equal(new[] { 0x300, 0x310 }, registered.Children.Select(c => c.PortAddress));
        }

        [Fact]
        public void RebuildAssignmentInfoFromCurrentConfiguration_TakesTheMembersAssignments()
        {
            GroupFixture f = new GroupFixture();
            IMPGroupDataSink sink = f.Mp;
            var b1 = f.Member("B1");
            var b2 = f.Member("B2");
            // The device's three-member assignment X Y Z is replaced by the two real members' own
            // assignment objects.
            sink.SetMpSystemAssingmentInfo(3, "DS1006", "X Y Z");

            Assert.Equal(0, sink.RebuildAssignmentInfoFromCurrentConfiguration());

            Assert.Equal(new[] { b1.AssignmentInfo, b2.AssignmentInfo }, f.Mp.AssignmentInfo.Children);
            Assert.Equal(new[] { "B1", "B2" }, f.Mp.AssignmentInfo.Children.Select(c => c.ProcessorName));
        }

        [Fact]
        public void SetMemberVisibilityState_ZeroShadowsThenOneShowsTheMemberAgain()
        {
            GroupFixture f = new GroupFixture();
            IMPGroupDataSink sink = f.Mp;
            var b1 = f.Member("B1");
            var b2 = f.Member("B2");

            // Shadowing and then showing B1 puts it back after B2, so a member shown again goes to
            // the end; it is no longer hidden in the host while B2 still is, and showing an
            // unknown name raises nothing.
            sink.SetMemberVisibilityState("B1", 0);
            Assert.Equal(0, sink.SetMemberVisibilityState("B1", 1));
            sink.SetMemberVisibilityState("none", 1);

            Assert.Equal(new IPlatformObject[] { b2, b1 }, f.Group.GetChildren());
            Assert.Empty(f.Group.GetChildren(ChildrenSelection.ExistingOnes));
            Assert.False(f.Host.IsHidden("B1"));
            Assert.True(f.Host.IsHidden("B2"));

            // A group that the host has created but not yet put into its project: nobody listens.
            MPPlatform alone = new MPPlatform();
            // For this group, shadowing C1 takes it out of Platforms and showing it puts it back,
            // and both calls return 0.
            alone.Create(f.Host, "MP2");
            IMPGroupDataSink aloneSink = alone;
            aloneSink.AddPlatform(f.Board("C1"));
            Assert.Equal(0, aloneSink.SetMemberVisibilityState("C1", 0));
            Assert.Equal(0, alone.Platforms.Count);
            Assert.Equal(0, aloneSink.SetMemberVisibilityState("C1", 1));
            Assert.Equal(1, alone.Platforms.Count);
        }
    }
}
