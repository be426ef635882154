/*
 * Checks the group's navigator tree: one top node with a single Device child, under which come the
 * group's own Variables and Application nodes and then each member's tree in member order.
 * RefreshPlatformTree runs twice, and the names asserted afterwards show that nothing was added
 * twice.
 */
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.PlatformManagement.Foundation.PlatformNodes;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J16: the group's navigator tree.</summary>
    public class NavigatorTreeTests
    {
        /// <summary>
        /// Single throws if the forest has more than one top node or the top node more than one
        /// child.
        /// </summary>
        private static PlatformNode<INavigatorNodes2> DeviceNode(MPPlatform mp)
        {
            var top = (PlatformNode<INavigatorNodes2>)((BasicForest<object>)mp.PlatformTree.Forest).TopNodes.Single();
            return (PlatformNode<INavigatorNodes2>)top.Children.Single();
        }

        [Fact]
        public void RefreshPlatformTree_HangsEachMembersTreeUnderTheGroupsDeviceNode()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            f.Member("B2");

            Assert.True(f.Mp.RefreshPlatformTree());
            f.Mp.RefreshPlatformTree();

            PlatformNode<INavigatorNodes2> device = DeviceNode(f.Mp);
            Assert.Equal("Device", device.Type);
            var children = device.Children.Cast<PlatformNode<INavigatorNodes2>>().ToArray();
            Assert.Equal(new[] { "MP1 Variables", "MP1 Application", "B1", "B2" }, children.Select(n => n.Name));
            Assert.Equal("Device", children[2].Type);
            Assert.Equal(new[] { "B1 Variables", "B1 Application" }, children[2].Children.Cast<PlatformNode<INavigatorNodes2>>().Select(n => n.Name));
        }
    }
}
