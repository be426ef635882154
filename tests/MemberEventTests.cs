/*
 * Checks what an MP group does when platforms enter or leave its Platforms collection and when
 * members report a connection. Insert and Remove call AddDevice or RemoveDevice on the group's
 * device, show a message naming the platform and raise ChildAdded or ChildRemoved with the group
 * and the board. A member's connection event reaches the group's own PlatformConnected handlers
 * unless the device refused that member. Shown messages are read back from the static
 * MessageWrapper.Shown list under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Host;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J12: members inserted and removed by the host, and the events of members and device.</summary>
    public class MemberEventTests
    {
        /// <summary>
        /// Searches every message shown so far, not only this test's, for a T whose first parameter
        /// is the name; the names J12Insert, J12Remove and J12Refused each appear in one test only,
        /// so a message left over from another test cannot match.
        /// </summary>
        private static bool WasShown<T>(string parameter) where T : BaseMessage
        {
            lock (MessageWrapper.Shown)
            {
                return MessageWrapper.Shown.OfType<T>().Any(m => Equals(m.Parameters[0], parameter));
            }
        }

        [Fact]
        public void Insert_AddsTheDevice_ShowsTheMessage_RaisesChildAdded()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform board = f.Board("J12Insert");
            var added = new List<IPlatformObject>();
            // The handler records the parent, then the child, so the list must read group first,
            // then board.
            f.Mp.ChildAdded += (parent, child) => added.AddRange(new[] { parent, child });

            f.Mp.Platforms.Insert(board);

            Assert.Contains("AddDevice:J12Insert", f.MpDevice.Calls);
            Assert.Same(board.Device, f.MpDevice.Members["J12Insert"]);
            Assert.True(WasShown<Messages.IDS_PLATFORM_INSERT>("J12Insert"));
            Assert.Equal(new IPlatformObject[] { f.Mp, board }, added);
        }

        [Fact]
        public void InsertNoAddChildEvent_AddsTheDeviceWithoutChildAdded()
        {
            GroupFixture f = new GroupFixture();
            bool added = false;
            f.Mp.ChildAdded += (parent, child) => added = true;

            ((MPPlatformCollection)f.Mp.Platforms).InsertNoAddChildEvent(f.Board("B1"));

            // InsertNoAddChildEvent still adds the device and counts the board, but ChildAdded
            // stays silent.
            Assert.False(added);
            Assert.Contains("AddDevice:B1", f.MpDevice.Calls);
            Assert.Equal(1, f.Mp.Platforms.Count);
        }

        [Fact]
        public void MemberConnected_IsForwardedWithTheMemberAsSender_PastAFailingHandler()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform board = f.Member("B1");
            var senders = new List<object>();
            // The first handler throws; the test expects the second handler still to get the
            // event, with the board, not the group, as sender.
            f.Mp.PlatformConnected += (sender, e) => { throw new InvalidOperationException(); };
            f.Mp.PlatformConnected += (sender, e) => senders.Add(sender);

            board.OnPlatformConnected(true);

            Assert.Equal(new object[] { board }, senders);
        }

        [Fact]
        public void Remove_RaisesChildRemoved_AndRemovesTheDevice()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform board = f.Member("J12Remove");
            var removed = new List<IPlatformObject>();
            f.Mp.ChildRemoved += (parent, child) => removed.AddRange(new[] { parent, child });

            // Remove by name returns true when a platform of that name was in the collection.
            Assert.True(f.Mp.Platforms.Remove("J12Remove"));

            Assert.Equal(new IPlatformObject[] { f.Mp, board }, removed);
            Assert.Contains("RemoveDevice:J12Remove", f.MpDevice.Calls);
            Assert.Empty(f.MpDevice.Members);
            Assert.True(WasShown<Messages.IDS_PLATFORM_REMOVE>("J12Remove"));
        }

        [Fact]
        public void RefusedAddDevice_IsReported_MemberNotForwarded_ItsRemovalFailureReported()
        {
            GroupFixture f = new GroupFixture();
            // RefuseMembers makes the device reject AddDevice: Insert still keeps the board in the
            // collection, the device ends with no members, and the board's later connection is not
            // passed on.
            f.MpDevice.RefuseMembers = true;
            BoardPlatform board = f.Board("J12Refused");
            bool forwarded = false;
            f.Mp.PlatformConnected += (sender, e) => forwarded = true;

            f.Mp.Platforms.Insert(board);
            board.OnPlatformConnected(true);

            Assert.True(WasShown<Messages.IDS_PLATFORM_ADDDEVICE_FAILED>("J12Refused"));
            Assert.False(forwarded);
            Assert.Empty(f.MpDevice.Members);

            // The device never held the board, so the removal is reported as failed, yet the
            // collection still drops it to count 0.
            f.Mp.Platforms.Remove(board);

            Assert.True(WasShown<Messages.IDS_PLATFORM_REMOVE_FAILED>("J12Refused"));
            Assert.Equal(0, f.Mp.Platforms.Count);
        }

        [Fact]
        public void OnPlatformConnected_RaisesTheGroupsEventWithTheGroupAsSender()
        {
            GroupFixture f = new GroupFixture();
            object sender = null;
            f.Mp.PlatformConnected += (s, e) => sender = s;

            // Called on the group itself, OnPlatformConnected returns 0 and the group is the
            // sender, unlike the member-forwarded case above.
            Assert.Equal(0, f.Mp.OnPlatformConnected());

            Assert.Same(f.Mp, sender);
        }
    }
}
