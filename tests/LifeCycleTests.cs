/*
 * Drives an MP group through the host's close events and checks what it does with its shadow
 * members and what it sends to its device. Each test builds the group with GroupFixture, closes
 * the experiment or the project through the host, then reads the group's children and the device's
 * recorded calls. The device's DeviceMembership property decides which close clears the shadows,
 * and disposing the group detaches it from both the device and the project.
 */
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J1: the group's life cycle as the host drives it.</summary>
    public class LifeCycleTests
    {
        /// <summary>
        /// B1 and B2 arrive by the device-layer path, then the sink sets B2's visibility state to
        /// 0, which these tests treat as the shadow member.
        /// </summary>
        private static GroupFixture GroupWithShadowMember()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            f.Member("B2");
            ((IMPGroupDataSink)f.Mp).SetMemberVisibilityState("B2", 0);
            return f;
        }

        [Fact]
        public void Create_AdvisesTheSink_ExperimentClosedWhileStandalone_ClearsShadowsAndSends517()
        {
            GroupFixture f = GroupWithShadowMember();
            // The group has to be among the device's group data sinks before any close event
            // reaches it.
            Assert.Contains(f.Mp, f.MpDevice.GroupDataSinks);

            f.Host.CloseExperiment();

            // After an experiment close while standalone, the ExistingOnes selection is empty but
            // the default selection still holds one platform, and the device gets command 517.
            Assert.Empty(f.Group.GetChildren(ChildrenSelection.ExistingOnes));
            Assert.Single(f.Group.GetChildren());
            Assert.Contains("ExecuteCommand:517", f.MpDevice.Calls);
        }

        [Fact]
        public void WhileAMember_ExperimentClosedKeepsShadows_ProjectClosedClearsThem()
        {
            GroupFixture f = GroupWithShadowMember();
            // As a Member, an experiment close leaves the children alone; only the project close
            // clears them and sends 517.
            f.MpDevice.SetProperty("DeviceMembership", DeviceMembershipValue.Member);

            f.Host.CloseExperiment();

            Assert.Single(f.Group.GetChildren(ChildrenSelection.ExistingOnes));
            Assert.DoesNotContain("ExecuteCommand:517", f.MpDevice.Calls);

            f.Host.CloseProject();

            Assert.Empty(f.Group.GetChildren(ChildrenSelection.ExistingOnes));
            Assert.Contains("ExecuteCommand:517", f.MpDevice.Calls);
        }

        [Fact]
        public void Dispose_UnadvisesTheSinkAndNoLongerHearsTheProject()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");

            // Dispose runs before the project close, so the close must not reach the group.
            f.Mp.Dispose();
            f.Host.CloseProject();

            Assert.Empty(f.MpDevice.GroupDataSinks);
            Assert.Empty(f.MpDevice.Members);
            Assert.DoesNotContain("ExecuteCommand:517", f.MpDevice.Calls);
        }
    }
}
