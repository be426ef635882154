/*
 * Drives the ConfigureMultiprocessorControl wizard page as a user would: choosing the member type,
 * clicking Add and Remove, renaming rows and editing row properties through TypeDescriptor as the
 * property grid does. Each row is the DataObject of a tree node. IsSwitchToNextPageAllowed applies
 * the checks and shows a separate message for each refusal, and WizardFinished writes the rows
 * into the group's AssignmentInfo. Choosing another MP platform in the assignables box reloads the
 * rows and locks editing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Dialogs.Controls;
using torneTec.PlatformManagement.Host;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J2 and J3: the new-group wizard page, driven through its control as the host shows it.</summary>
    public class NewGroupWizardTests
    {
        /// <summary>
        /// ProvideWizardPages must return the page control first and the group itself second; the
        /// cast and the Same check depend on that order.
        /// </summary>
        private static ConfigureMultiprocessorControl Page(GroupFixture f)
        {
            object[] pages = f.Mp.ProvideWizardPages(WizardPurpose.NewPlatform, 0);
            Assert.Same(f.Mp, pages[1]);
            return (ConfigureMultiprocessorControl)pages[0];
        }

        private static object Row(ConfigureMultiprocessorControl page, int index)
        {
            // Index follows the order of the tree's nodes.
            return ((ConfigureMultiprocessorTreeNode)page.Tree.Nodes[index]).DataObject;
        }

        /// <summary>Edits a row's property as the property grid of the page does.</summary>
        private static void Set(object row, string property, object value)
        {
            // Goes through the property descriptor, so the row receives values the way the grid
            // sends them, such as a PortAddress given as the string "0x340".
            TypeDescriptor.GetProperties(row)[property].SetValue(row, value);
        }

        private static object Get(object row, string property)
        {
            return TypeDescriptor.GetProperties(row)[property].GetValue(row);
        }

        /// <summary>
        /// Clears the shared Shown list first so that only messages from this check count; true
        /// only when Next is refused and a message of type T was shown.
        /// </summary>
        private static bool NextRefusedWith<T>(ConfigureMultiprocessorControl page)
        {
            MessageWrapper.Shown.Clear();
            return !page.IsSwitchToNextPageAllowed && MessageWrapper.Shown.OfType<T>().Any();
        }

        [Fact]
        public void AddRenameSetNetClientAndFinish_SetTheGroupsAssignment()
        {
            GroupFixture f = new GroupFixture();
            ConfigureMultiprocessorControl page = Page(f);
            Assert.True(page.MpTypeComboBox.Enabled);
            // The type is chosen before any row is added, and both rows then carry DS1202 through
            // to the finished assignment.
            page.MpTypeComboBox.SelectedItem = PlatformType.DS1202;
            page.AddButton.PerformClick();
            page.AddButton.PerformClick();

            page.RenameNode(Row(page, 0), "Master");
            Set(Row(page, 0), "ConnectionType", InterfaceConnectionType.TcpIpNetwork);
            Set(Row(page, 0), "NetClient", "board-host");
            Set(Row(page, 1), "PortAddress", "0x340");

            Assert.Equal(2, page.Tree.Nodes.Count);
            // ConnectionType and NetClient were set on row 0 but read back from row 1, so those
            // settings apply to every row, while ports stay per row: row 0 keeps its default 0x300
            // and row 1 gets 0x340.
            Assert.Equal("board-host", (string)Get(Row(page, 1), "NetClient"));
            Assert.Equal(InterfaceConnectionType.TcpIpNetwork, Get(Row(page, 1), "ConnectionType"));
            Assert.True(page.IsSwitchToNextPageAllowed);
            page.WizardFinished();

            IAssignmentInfo[] children = f.Mp.AssignmentInfo.Children.ToArray();
            Assert.Equal("Master", children[0].ProcessorName);
            Assert.Equal(new[] { 0x300, 0x340 }, children.Select(c => c.PortAddress));
            Assert.All(children, c => Assert.Equal("board-host", c.NetClient));
            Assert.All(children, c => Assert.Equal(PlatformType.DS1202, c.PlatformType));
            // The group's own assignment has type MultiProcessor, even though every child is
            // DS1202.
            Assert.Equal(PlatformType.MultiProcessor, f.Mp.AssignmentInfo.PlatformType);
        }

        [Fact]
        public void RenamingChecksTheName_RemoveDropsTheSelectedRow()
        {
            GroupFixture f = new GroupFixture();
            ConfigureMultiprocessorControl page = Page(f);
            page.AddButton.PerformClick();
            page.AddButton.PerformClick();
            page.AddButton.PerformClick();
            string name = (string)Get(Row(page, 0), "ProcessorName");

            MessageWrapper.Shown.Clear();
            // The test expects "1st" to be refused: the old name stays and exactly one
            // IDS_PROCESSOR_NAME_INVALID message is shown.
            page.RenameNode(Row(page, 0), "1st");
            Assert.Equal(name, (string)Get(Row(page, 0), "ProcessorName"));
            Assert.IsType<Messages.IDS_PROCESSOR_NAME_INVALID>(MessageWrapper.Shown.Single());

            object second = Row(page, 1);
            page.SelectNode(second);
            // Remove drops the selected row, not the last one: of three rows the middle one goes
            // and two remain.
            page.RemoveButton.PerformClick();
            Assert.Equal(2, page.Tree.Nodes.Count);
            Assert.DoesNotContain(second, page.Tree.Nodes.Cast<ConfigureMultiprocessorTreeNode>().Select(n => n.DataObject));
        }

        [Fact]
        public void NextIsRefusedForEachRuleWithItsMessage()
        {
            GroupFixture f = new GroupFixture();
            ConfigureMultiprocessorControl page = Page(f);
            page.AddButton.PerformClick();
            // A single row alone is refused as an invalid MP configuration.
            Assert.True(NextRefusedWith<PlatformBase.Messages.IDS_INVALID_ASSIGNMENT_MP_CONFIGURATION>(page));

            page.AddButton.PerformClick();
            // Writing row 1's BoardName into its PortAddress gets Next refused with the any-equal
            // message, and the port then reads "0x310", the next free port after 0x300.
            Set(Row(page, 1), "PortAddress", Get(Row(page, 1), "BoardName"));
            Assert.True(NextRefusedWith<PlatformBase.Messages.IDS_INVALID_ASSIGNMENT_PARAMS_ANYEQUAL>(page));
            Assert.Equal("0x310", (string)Get(Row(page, 1), "PortAddress"));

            Set(Row(page, 0), "ConnectionType", InterfaceConnectionType.TcpIpNetwork);
            // TCP/IP on row 0 with no NetClient set is refused with the net-client message.
            Assert.True(NextRefusedWith<PlatformBase.Messages.IDS_INVALID_ASSIGNMENT_PARAMS_NET_CLIENT>(page));

            Set(Row(page, 0), "ConnectionType", InterfaceConnectionType.USB);
            // The Mode property's enum type is not referenced here, so the value is parsed by name
            // from the runtime type of the current value.
            Set(Row(page, 1), "Mode", Enum.Parse(Get(Row(page, 1), "Mode").GetType(), "UseIdenticalPlatform"));
            Assert.True(NextRefusedWith<PlatformBase.Messages.IDS_INVALID_ASSIGNMENT_PARAMS_IDENTICAL>(page));

            Set(Row(page, 1), "Mode", Enum.Parse(Get(Row(page, 1), "Mode").GetType(), "UseEqualPlatform"));
            // Once the mode is valid again, giving row 1 the same processor name as row 0 is
            // refused with the group's own invalid-configuration message.
            Set(Row(page, 1), "ProcessorName", (string)Get(Row(page, 0), "ProcessorName"));
            Assert.True(NextRefusedWith<Messages.IDS_INVALID_CONFIGURATION>(page));
        }

        [Fact]
        public void CopyingFromAnotherMpPlatform_ReloadsTheRowsAndLocksTheEditing()
        {
            GroupFixture f = new GroupFixture();
            f.Member("S1");
            f.Member("S2");
            // MP2 gets three registered DS1006 units and a three-unit system assignment, MP3 gets
            // neither, and both are set inactive.
            MPPlatform other = f.Host.Create(new MPPlatform(), "MP2");
            other.PoActive = false;
            IPmMultiprocessorRegisterInfo info = new MPRegisterInfo();
            ((MPRegisterInfo)info).Create(f.Host, "MP2");
            info.AddWithCustomName(PlatformType.DS1006, "R1");
            info.AddWithCustomName(PlatformType.DS1006, "R2");
            info.AddWithCustomName(PlatformType.DS1006, "R3");
            other.Register((IPlatformRegisterInfo)info);
            ((torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPGroupDataSink)other).SetMpSystemAssingmentInfo(3, "DS1006", "R1 R2 R3");
            ((torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPGroupDataSink)other).TriggerChildrenRequested();
            MPPlatform small = f.Host.Create(new MPPlatform(), "MP3");
            small.PoActive = false;
            ConfigureMultiprocessorControl page = Page(f);

            // MP2 is offered, but MP3, which has no register or assignment info, and MP1, the
            // group being configured, are not.
            object[] offered = page.AssignablesComboBox.Items.Cast<object>().ToArray();
            Assert.Contains("MP2", offered);
            Assert.DoesNotContain("MP3", offered);
            Assert.DoesNotContain("MP1", offered);
            page.AssignablesComboBox.SelectedItem = "MP2";

            // After choosing MP2 the page has two rows carrying the group's own processor names
            // for its members S1 and S2, not MP2's three units, and Add, Remove and the type box
            // are disabled.
            Assert.Equal(2, page.Tree.Nodes.Count);
            Assert.Equal(new[] { f.Mp.GetProcessorName(0), f.Mp.GetProcessorName(1) }, new[] { (string)Get(Row(page, 0), "ProcessorName"), (string)Get(Row(page, 1), "ProcessorName") });
            Assert.False(page.AddButton.Enabled);
            Assert.False(page.RemoveButton.Enabled);
            Assert.False(page.MpTypeComboBox.Enabled);
        }
    }
}
