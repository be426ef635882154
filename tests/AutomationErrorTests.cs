/*
 * Checks what the multiprocessor automation interfaces refuse and how they refuse it. The cases
 * are a host veto, an open connection, a mixed or unsuitable board type, configuration by variable
 * descriptions, a taken or invalid name, an unknown index and a failing device result code. Each
 * test builds its own GroupFixture, provokes the refusal and then checks that the group's state
 * did not change. AssertForbiddenByHost puts a veto into an application-domain slot, expects the
 * change to throw InvalidOperationException carrying the veto's text, and then clears the slot.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Host;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J5–J10: what the automation interfaces refuse, and how.</summary>
    /// <remarks>The host's ConfigurationAllowed slot is process-wide: the collection keeps these tests in sequence.</remarks>
    [Collection("Automation")]
    public class AutomationErrorTests
    {
        /// <summary>
        /// Key of the AppDomain data slot the tests fill with an allowed flag and a reason text.
        /// </summary>
        private const string ConfigurationAllowed = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

        private static void AssertForbiddenByHost(Action change)
        {
            // Element 0 set to false forbids the change; element 1 must come back as the
            // exception's message.
            AppDomain.CurrentDomain.SetData(ConfigurationAllowed, new object[] { false, "reason" });
            try
            {
                Assert.Equal("reason", Assert.Throws<InvalidOperationException>(change).Message);
            }
            finally
            {
                // Clearing in finally lifts the veto even when the assertion fails, so no later
                // test in the process inherits it.
                AppDomain.CurrentDomain.SetData(ConfigurationAllowed, null);
            }
        }

        [Fact]
        public void J5_GeneralSettings_RefusedWhileConnectedOrForbiddenByTheHost()
        {
            GroupFixture f = new GroupFixture();
            IPmMultiProcessorPlatform mp = f.Mp;
            IPmMultiprocessorGeneralSettings settings = mp.GeneralSettings;

            // Both general-settings setters must consult the host veto before anything is written.
            AssertForbiddenByHost(() => settings.EnableTopologyCheck = false);
            AssertForbiddenByHost(() => settings.StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.Upload);

            // Once connected, the same setter is refused with a COMException instead, and the
            // device property stays at 1, so the refused write never reached the device.
            mp.Connect();
            Assert.Throws<COMException>(() => settings.EnableTopologyCheck = false);
            Assert.Equal(1, AutomationTests.DeviceProperty(f.MpDevice, "EnableTopologyCheck"));
        }

        [Fact]
        public void J6_Add_RefusesAnotherTypeThanTheFirstMembersAndNonMPTypes()
        {
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)new GroupFixture().Mp).Platforms;
            // The first Add fixes the group's board type to DS1006.
            platforms.Add(PlatformType.DS1006);

            // A second type is refused, and so is DS1007 on an empty group; Count 1 shows the
            // refused Add left no member behind.
            Assert.Throws<COMException>(() => platforms.Add(PlatformType.DS1202));
            Assert.Throws<COMException>(() => ((IPmMultiProcessorPlatform)new GroupFixture().Mp).Platforms.Add(PlatformType.DS1007));
            Assert.Equal(1, platforms.Count);
        }

        [Fact]
        public void J6_Changes_RefusedWhileConnectedOrConfiguredByVariableDescriptions()
        {
            GroupFixture connected = new GroupFixture();
            connected.Member("B1");
            ((IPmMultiProcessorPlatform)connected.Mp).Connect();
            Assert.Throws<COMException>(() => ((IPmMultiProcessorPlatform)connected.Mp).Platforms.Remove("B1"));

            GroupFixture configured = new GroupFixture();
            // AutoConfigurationEnabled 1 means the group is configured by variable descriptions,
            // which refuses Add even without a connection.
            configured.MpDevice.SetProperty("AutoConfigurationEnabled", 1);
            Assert.Throws<COMException>(() => ((IPmMultiProcessorPlatform)configured.Mp).Platforms.Add(PlatformType.DS1006));

            // Both groups keep their member counts, so neither refusal changed anything.
            Assert.Equal(1, connected.Mp.Platforms.Count);
            Assert.Equal(0, configured.Mp.Platforms.Count);
        }

        [Fact]
        public void J6_Item_RefusesAnUnknownIndex()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");

            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;

            // With one member, index 1 is past the end and B2 is an unknown name; both throw
            // rather than return null.
            Assert.Throws<COMException>(() => platforms.Item(1));
            Assert.Throws<COMException>(() => platforms.Item("B2"));
        }

        [Fact]
        public void J6_Changes_ForbiddenByTheHostRaiseItsReason()
        {
            GroupFixture f = new GroupFixture();
            f.Member("B1");
            IPmPlatforms platforms = ((IPmMultiProcessorPlatform)f.Mp).Platforms;

            // Add and Remove both check the host veto, and the count stays 1 afterwards.
            AssertForbiddenByHost(() => platforms.Add(PlatformType.DS1006));
            AssertForbiddenByHost(() => platforms.Remove("B1"));

            Assert.Equal(1, platforms.Count);
        }

        [Fact]
        public void J7_SetProcessorName_RefusesTakenOrInvalidNamesAndLoadedVariableDescriptions()
        {
            GroupFixture f = new GroupFixture();
            BoardPlatform b1 = f.Member("B1");
            f.Member("B2");
            IPmMultiProcessorPlatform mp = f.Mp;

            // B2 is already taken by the second member, and "2nd" is expected to fail as an
            // invalid name.
            Assert.Throws<COMException>(() => mp.SetProcessorName(0, "B2"));
            Assert.Throws<COMException>(() => mp.SetProcessorName(0, "2nd"));
            // Any non-null VariableDescription on the board blocks renaming it, here when the
            // board is addressed by name instead of index.
            b1.BoardDevice.VariableDescription = new object();
            Assert.Throws<COMException>(() => mp.SetProcessorName("B1", "Master"));

            Assert.Equal("B1", mp.GetProcessorName(0));
        }

        [Fact]
        public void J10_AFailingDeviceReturnCode_IsRaised()
        {
            GroupFixture f = new GroupFixture();
            // A nonzero ResultCode on the group device is raised as the COMException's ErrorCode,
            // here 5.
            f.MpDevice.ResultCode = 5;

            Assert.Equal(5, Assert.Throws<COMException>(() => f.Mp.StartMeasurement("raster")).ErrorCode);
        }
    }
}
