/*
 * Calls the IMPGroupDataSink callbacks the way the device layer does and checks the group's
 * assignment, its members and the host's view. SetMpSystemAssingmentInfo builds one child per
 * requested member. AddPlatform takes over a project board, and TriggerChildrenRequested makes the
 * host create the boards the assignment asks for.
 */
using System;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J11: the device layer's callbacks through IMPGroupDataSink.</summary>
    public class DeviceCallbackTests
    {
        [Fact]
        public void SetMpSystemAssingmentInfo_UsesGivenNamesWhenTheCountFits()
        {
            GroupFixture f = new GroupFixture();
            // Taking the sink from the device's registered sinks shows the group registered itself
            // there.
            IMPGroupDataSink sink = f.MpDevice.GroupDataSinks.OfType<IMPGroupDataSink>().Single();

            // Names are split on spaces with the outer spaces ignored; three names for a count of
            // 3 are used as given, ports step by 0x10 from 0x300, and the call returns 0.
            Assert.Equal(0, sink.SetMpSystemAssingmentInfo(3, "DS1006", " A B C "));

            IAssignmentInfo[] children = f.Mp.AssignmentInfo.Children.ToArray();
            Assert.Equal(new[] { "A", "B", "C" }, children.Select(c => c.ProcessorName));
            Assert.Equal(new[] { 0x300, 0x310, 0x320 }, children.Select(c => c.PortAddress));
            Assert.All(children, c => Assert.Equal(PlatformType.DS1006, c.PlatformType));
            Assert.Equal(PlatformType.MultiProcessor, f.Mp.AssignmentInfo.PlatformType);
        }

        [Fact]
        public void SetMpSystemAssingmentInfo_GeneratesNamesWhenTheCountDoesNotFit()
        {
            GroupFixture f = new GroupFixture();

            ((IMPGroupDataSink)f.Mp).SetMpSystemAssingmentInfo(2, "DS1202", "A B C");

            // Three names for two members do not fit, so the names are generated instead; none of
            // them is A and the two differ.
            string[] names = f.Mp.AssignmentInfo.Children.Select(c => c.ProcessorName).ToArray();
            Assert.Equal(2, names.Length);
            Assert.DoesNotContain("A", names);
            Assert.NotEqual(names[0], names[1]);
        }

        [Fact]
        public void AddPlatform_HidesTheBoardAndInsertsIt_NullAndNonPlatformsFail()
        {
            GroupFixture f = new GroupFixture();
            var board = f.Board("Board1");

            ((IMPGroupDataSink)f.Mp).AddPlatform(board);

            Assert.True(f.Host.IsHidden("Board1"));
            Assert.Same(board, f.Mp.Platforms.Item(0));
            Assert.Same(board.Device, f.MpDevice.Members["Board1"]);
            Assert.Equal(PlatformType.DS1006, f.Mp.SystemType);
            var unnamed = f.Board("Board2");
            // A board whose ProcessorName is null is still added, at the next index.
            unnamed.BoardDevice.SetProperty("ProcessorName", null);
            ((IMPGroupDataSink)f.Mp).AddPlatform(unnamed);
            Assert.Same(unnamed, f.Mp.Platforms.Item(1));
            // A null argument fails with NullReferenceException, and a string that is not a
            // platform fails with ArgumentException.
            Assert.Throws<NullReferenceException>(() => ((IMPGroupDataSink)f.Mp).AddPlatform(null));
            Assert.Throws<ArgumentException>(() => ((IMPGroupDataSink)f.Mp).AddPlatform("no platform"));
        }

        [Fact]
        public void TriggerChildrenRequested_MakesTheHostCreateTheMissingBoards()
        {
            GroupFixture f = new GroupFixture();
            IMPGroupDataSink sink = f.Mp;
            sink.SetMpSystemAssingmentInfo(2, "DS1006", "P1 P2");

            // Calling it twice still gives two members, so a repeated request only creates boards
            // that are missing; the second member takes the given name P2.
            sink.TriggerChildrenRequested();
            sink.TriggerChildrenRequested();

            Assert.Equal(2, f.Mp.Platforms.Count);
            Assert.Equal("P2", f.Mp.GetProcessorName(1));
        }
    }
}
