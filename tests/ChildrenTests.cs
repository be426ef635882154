/*
 * Checks how a group reports its members to the host once one of them is shadowed. GetChildren
 * returns the active members by default, the shadowed ones under ExistingOnes and both under All.
 * A shadowed member is found by its experiment name through GetChild but not through
 * ContainsChild, and it stays hidden in the host.
 */
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J13: the group's children for the host, active and shadowed.</summary>
    public class ChildrenTests
    {
        [Fact]
        public void ShadowedMembersAreExistingOnes_GetChildFindsThemByExperimentName()
        {
            GroupFixture f = new GroupFixture();
            var b1 = f.Member("B1");
            var b2 = f.Member("B2");
            // Visibility is addressed by experiment name, so B2 is shadowed through Exp2.
            b2.PoExperimentName = "Exp2";

            ((IMPGroupDataSink)f.Mp).SetMemberVisibilityState("Exp2", 0);

            Assert.Equal(new IPlatformObject[] { b1 }, f.Group.GetChildren());
            Assert.Equal(new IPlatformObject[] { b2 }, f.Group.GetChildren(ChildrenSelection.ExistingOnes));
            Assert.Equal(new IPlatformObject[] { b1, b2 }, f.Group.GetChildren(ChildrenSelection.All));
            Assert.True(f.Group.ContainsChild("B1"));
            Assert.False(f.Group.ContainsChild("Exp2"));
            Assert.Same(b2, f.Group.GetChild("Exp2"));
            Assert.Same(b1, f.Group.GetChild("B1"));
            // An unknown name gives null rather than an exception.
            Assert.Null(f.Group.GetChild("none"));
            Assert.True(f.Host.IsHidden("B2"));
        }
    }
}
