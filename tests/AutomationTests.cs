/*
 * Drives the multiprocessor group through its automation interfaces the way a script would. Each
 * test checks the effects on the fixture's fake group device, its member boards and the host.
 * Adding, removing and renaming members shows up in the device's Members map and properties, and
 * connect, load, measurement and calibration calls show up in order in the device's Calls log.
 * DeviceProperty and Members are shared helpers, also used by the error tests. The last test shows
 * that calls made from a worker thread still reach the group and return its values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Host;
using torneTec.PlatformManagement.PlatformObjects.PlatformDetector;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J5–J10: MPPlatform driven as an automation script and the host drive it.</summary>
    [Collection("Automation")]
    public class AutomationTests
    {
        /// <summary>
        /// Turns the out parameter of GetProperty into a return value so assertions can compare it
        /// directly; EnableTopologyCheck comes back as the int 0 or 1.
        /// </summary>
        public static object DeviceProperty(Device device, string name)
        {
            object value;
            device.GetProperty(name, out value);
            return value;
        }

        public static List<IPlatformObject> Members(IPmPlatforms platforms)
        {
            List<IPlatformObject> members = new List<IPlatformObject>();
            // Enumerating IPmPlatforms yields plain objects, and each one is cast so the list can
            // be compared with the fixture's board objects.
            foreach (object member in platforms)
            {
                members.Add((IPlatformObject)member);
            }
            return members;
        }

        [Fact]
        public void J5_EnableTopologyCheck_IsWrittenOffAndOnThroughTheDeviceProperty()
        {
            GroupFixture f = new GroupFixture();
            IPmMultiprocessorGeneralSettings settings = ((IPmMultiProcessorPlatform)f.Mp).GeneralSettings;

            // The bool setting is stored on the device as int 0 or 1, and the getter reads it back
            // from there.
            settings.EnableTopologyCheck = false;
            Assert.Equal(0, DeviceProperty(f.MpDevice, "EnableTopologyCheck"));
            Assert.False(settings.EnableTopologyCheck);

            settings.EnableTopologyCheck = true;
            Assert.Equal(1, DeviceProperty(f.MpDevice, "EnableTopologyCheck"));
            Assert.True(settings.EnableTopologyCheck);
        }

        [Fact]
        public void J6_AddTwice_HostCreatesTwoMembersWithFreeNamesAndPorts()
        {
            GroupFixture f = new GroupFixture();
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;

            // For two Adds of the same type, the host gives ports 0x300 and then 0x310, distinct
            // processor names and hidden boards, and the group's SystemType follows the added
            // type.
            platforms.Add(PlatformType.DS1006);
            platforms.Add(PlatformType.DS1006);

            List<IPlatformObject> members = Members(platforms);
            Assert.Equal(new[] { 0x300, 0x310 }, members.Select(m => ((IPlatformAssignment)m).AssignmentInfo.PortAddress));
            Assert.NotEqual(f.Mp.GetProcessorName(0), f.Mp.GetProcessorName(1));
            Assert.All(members, m => Assert.True(f.Host.IsHidden(m.PoName)));
            Assert.Equal(PlatformType.DS1006, f.Mp.SystemType);
        }

        [Fact]
        public void J6_AddWithCustomName_GivesTheNewMemberThatName()
        {
            GroupFixture f = new GroupFixture();
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;

            // The returned object is the new member itself, found by its custom name, and as the
            // first member it sits at index 0.
            object added = platforms.AddWithCustomName(PlatformType.DS1202, "Master");

            Assert.Same(added, platforms.Item("Master"));
            Assert.Equal("Master", f.Mp.GetProcessorName(0));
        }

        [Fact]
        public void J6_AddProjectPlatform_MakesABoardOfTheProjectAHiddenMember()
        {
            GroupFixture f = new GroupFixture();
            // Board1 starts as an ordinary project board; AddProjectPlatform moves it into the
            // group, hides it in the host and files its device under its name in the group device.
            BoardPlatform board = f.Board("Board1");

            Assert.True(((IPmMultiProcessorPlatform)f.Mp).Platforms.AddProjectPlatform("Board1"));

            Assert.Same(board, f.Mp.Platforms.Item(0));
            Assert.True(f.Host.IsHidden("Board1"));
            Assert.Same(board.Device, f.MpDevice.Members["Board1"]);
        }

        [Fact]
        public void J6_AddExistingPlatform_MakesAShadowedMemberActiveAgain()
        {
            GroupFixture f = new GroupFixture();
            // Visibility state 0 shadows B1, so Count drops to 0; AddExistingPlatform makes it an
            // active member again and leaves no shadowed child.
            BoardPlatform board = f.Member("B1");
            ((torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPGroupDataSink)f.Mp).SetMemberVisibilityState("B1", 0);
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;
            Assert.Equal(0, platforms.Count);

            Assert.True(platforms.AddExistingPlatform("B1"));

            Assert.Equal(new IPlatformObject[] { board }, Members(platforms));
            Assert.Empty(f.Group.GetChildren(ChildrenSelection.ExistingOnes));
        }

        [Fact]
        public void J6_ItemContainsCountAndEnumeration_SeeTheMembers()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform b1 = f.Member("B1");
            BoardPlatform b2 = f.Member("B2");
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;

            // Item takes either a name or a zero-based index, and B2 is index 1 because members
            // keep the order they were added in.
            Assert.Same(b2, platforms.Item("B2"));
            Assert.Same(b2, platforms.Item(1));
            Assert.True(platforms.Contains("B1"));
            Assert.False(platforms.Contains("B3"));
            Assert.Equal(2, platforms.Count);
            Assert.Equal(new IPlatformObject[] { b1, b2 }, Members(platforms));
        }

        [Fact]
        public void J6_RemoveAndRemoveAll_DropMembersFromTheGroupAndItsDevice()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            BoardPlatform b2 = f.Member("B2");
            f.Member("B3");
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;

            // After B1 is removed, index 1 holds the former third member, so later members move
            // down; the device drops the B1 key as well.
            platforms.Remove("B1");
            Assert.Equal(new IPlatformObject[] { b2, f.Mp.Platforms.Item(1) }, Members(platforms));
            Assert.False(f.MpDevice.Members.ContainsKey("B1"));

            // RemoveAll returns true and empties both the group and the device's member map.
            Assert.True(platforms.RemoveAll());
            Assert.Equal(0, platforms.Count);
            Assert.Empty(f.MpDevice.Members);
        }

        [Fact]
        public void J7_SetProcessorNameByIndex_IsReadBackByName()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            f.Member("B2");
            IPmMultiProcessorPlatform mp = f.Mp;

            // Renaming index 1 writes the new name into the board device's ProcessorName property,
            // and GetProcessorName then finds the member by that name.
            mp.SetProcessorName(1, "Slave");

            Assert.Equal("Slave", mp.GetProcessorName("Slave"));
            Assert.Equal("Slave", DeviceProperty(((BoardPlatform)f.Mp.Platforms.Item(1)).BoardDevice, "ProcessorName"));
        }

        [Fact]
        public void J8_Connect_BuildsTheAssignmentFromNamedMembersAndDetectsTheirBoards()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform b1 = f.Member("B1");
            BoardPlatform b2 = f.Member("B2");
            BoardPlatform b3 = f.Member("B3");
            // With an empty experiment name, B2 is left out of the assignment Connect builds, yet
            // its board is still detected, as the Contains checks below show.
            b2.PoExperimentName = "";
            // Turning the topology check off on the device carries into the assignment's
            // TopologyCheck.
            f.MpDevice.SetProperty("EnableTopologyCheck", 0);
            IPmMultiProcessorPlatform mp = f.Mp;

            mp.Connect();

            Assert.Equal(ConnectionState.Connected, mp.ConnectionState);
            Assert.Equal(new[] { "B1", "B3" }, f.Mp.AssignmentInfo.Children.Select(c => c.ProcessorName));
            Assert.False(f.Mp.AssignmentInfo.TopologyCheck);
            Assert.Equal(PlatformType.MultiProcessor, f.Mp.AssignmentInfo.PlatformType);
            // Detected is reached through the type, so it is shared state; Contains holds whatever
            // other entries it has.
            Assert.Contains(b1, DS230xDetection.Detected);
            Assert.Contains(b2, DS230xDetection.Detected);
            Assert.Contains(b3, DS230xDetection.Detected);

            // Disconnect clears the device's Connected flag as well as the group's state.
            mp.Disconnect();
            Assert.Equal(ConnectionState.Disconnected, mp.ConnectionState);
            Assert.False(f.MpDevice.Connected);
        }

        [Fact]
        public void J9_LoadRealtimeApplication_TheDeviceLoadsTheFileWithOrWithoutFlash()
        {
            GroupFixture f = new GroupFixture();
            // GetTempFileName creates a real file, which is needed because LoadRTApplication gives
            // null for a missing path; the finally block deletes it.
            string path = Path.GetTempFileName();
            try
            {
                IPmMultiProcessorPlatform mp = f.Mp;

                // The plain load sets only LoadedApplication and the flash load sets
                // FlashApplication, and the Calls log records them as Load: and LoadToFlash:
                // followed by the path.
                mp.LoadRealtimeApplication(path);
                Assert.Equal(path, f.MpDevice.LoadedApplication);
                Assert.Null(f.MpDevice.FlashApplication);

                mp.LoadRealTimeApplicationToFlash(path);
                Assert.Equal(path, f.MpDevice.FlashApplication);
                Assert.Equal(new[] { "Load:" + path, "LoadToFlash:" + path }, f.MpDevice.Calls.Where(c => c.StartsWith("Load")));

                // The returned application keeps a reference to the group platform itself.
                IRealTimeApplication application = f.Mp.LoadRTApplication(path, LoadOption.None);
                Assert.Same(f.Mp, ((torneTec.PlatformObjects.RDV.RealTimeApplication)application).Platform);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void J9_LoadRTApplication_GivesNothingForAMissingFileOrABusyHost()
        {
            GroupFixture f = new GroupFixture();
            string path = Path.GetTempFileName();
            try
            {
                // A missing file gives null, and so does an existing file while the host's
                // RealtimeApplicationExecutionMode is 1; the empty Calls log shows neither case
                // reached the device.
                Assert.Null(f.Mp.LoadRTApplication(path + ".missing", LoadOption.None));
                f.Host.RealtimeApplicationExecutionMode = 1;
                Assert.Null(f.Mp.LoadRTApplication(path, LoadOption.RT_APPLICATION_FLASH));
                Assert.Empty(f.MpDevice.Calls);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void J9_StopRtp_IsTrueOnlyForSuccess()
        {
            GroupFixture f = new GroupFixture();

            // ResultCode 0 gives true and 1 gives false; the log shows the device is called both
            // times.
            Assert.True(f.Mp.StopRtp());
            f.MpDevice.ResultCode = 1;
            Assert.False(f.Mp.StopRtp());
            Assert.Equal(new[] { "StopRTP", "StopRTP" }, f.MpDevice.Calls);
        }

        [Fact]
        public void J9_ClearCompleteFlash_ClearsEveryMember()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform b1 = f.Member("B1");
            BoardPlatform b2 = f.Member("B2");
            // Both boards get a flash application first, so clearing has to reach every member,
            // and the second board's log records ClearFlash.
            b1.BoardDevice.FlashApplication = "app1";
            b2.BoardDevice.FlashApplication = "app2";

            ((IPmMultiProcessorPlatform)f.Mp).ClearCompleteFlash();

            Assert.Null(b1.BoardDevice.FlashApplication);
            Assert.Null(b2.BoardDevice.FlashApplication);
            Assert.Contains("ClearFlash", b2.BoardDevice.Calls);
        }

        [Fact]
        public void J10_MeasurementAndCalibration_AreForwardedToTheDevice()
        {
            GroupFixture f = new GroupFixture();

            // Each call is forwarded once in the order made, with the raster name after a colon
            // where the method takes one; PostStartMeasurement's time does not appear in the log.
            f.Mp.PreStartMeasurement("raster");
            f.Mp.StartMeasurement("raster");
            f.Mp.PostStartMeasurement(DateTime.Now, "raster");
            f.Mp.FetchData();
            f.Mp.StopMeasurement("raster");
            f.Mp.Synchronize();
            f.Mp.Download();
            f.Mp.Upload();
            f.Mp.StartCalibration();
            f.Mp.StopCalibration();

            Assert.Equal(new[] { "PreStartMeasurement:raster", "StartMeasurement:raster", "PostStartMeasurement:raster", "FetchData",
                "StopMeasurement:raster", "Synchronize", "Download", "Upload", "StartOnlineCalibration", "StopOnlineCalibration" },
                f.MpDevice.Calls);
        }

        [Fact]
        public void J10_MemoryImageCalls_AnswerNone()
        {
            GroupFixture f = new GroupFixture();
            int imageId;

            // Every memory-image call answers false, -1 or null, and none of them reaches the
            // device.
            Assert.False(f.Mp.AddMemoryImage(1, 0, out imageId));
            Assert.Equal(-1, imageId);
            Assert.Equal(-1, f.Mp.GetActiveMemoryImage());
            Assert.Equal(-1, f.Mp.GetMemoryImageId(1));
            Assert.Null(f.Mp.GetMemoryImageAttribute(1, 0));
            Assert.False(f.Mp.LoadMemoryImage(1, "image.hex", default(HexFileFormats)));
            Assert.False(f.Mp.RemoveMemoryImage(1));
            Assert.Empty(f.MpDevice.Calls);
        }

        [Fact]
        public void CallsFromAnotherThread_GoThroughTheSTAInvoker()
        {
            GroupFixture f = new GroupFixture();
            IPmMultiProcessorPlatform mp = f.Mp;
            string name = null;
            IPmMultiprocessorGeneralSettings settings = null;
            Exception failure = null;

            // The worker is a separate thread, and its exceptions are caught into failure because
            // an unhandled exception there would end the process instead of failing the test.
            Thread thread = new Thread(() =>
            {
                try
                {
                    mp.Platforms.Add(PlatformType.DS1006);
                    name = mp.Name;
                    settings = mp.GeneralSettings;
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.Start();
            thread.Join();

            Assert.Null(failure);
            Assert.Equal(1, f.Mp.Platforms.Count);
            // The fixture names its group MP1, and a new group starts with the topology check on.
            Assert.Equal("MP1", name);
            Assert.True(settings.EnableTopologyCheck);
        }
    }
}
