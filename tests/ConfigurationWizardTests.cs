/*
 * Drives the configuration wizard's two pages the way a user would, through their property grids,
 * buttons and combo box. The tests check the member rows, the member page's completeness flag and
 * the assignment written on finish. The Wizard helper builds a fixture, runs an optional project
 * callback and sets whether variable descriptions configure the group. It can also feed the device
 * a member count so the host creates the boards. Only then does it ask the coordinator for the
 * pages, so the pages start from that state.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.Wizard;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Configuration;
using torneTec.PlatformObjects.Configuration.GeneralConfiguration;
using torneTec.PlatformObjects.Configuration.MemberConfiguration;
using torneTec.Visualization.PropertyGrid;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>J4: the configuration wizard's general and member pages.</summary>
    public class ConfigurationWizardTests
    {
        private class Wizard
        {
            public GroupFixture F;
            public UserControl General;
            public UserControl Members;

            /// <summary>
            /// A members value of 0 leaves the group empty; a positive count sets a DS1006
            /// assignment with no names given and has the host create the boards.
            /// </summary>
            public Wizard(int members, bool variableDescriptions = false, System.Action<GroupFixture> project = null)
            {
                F = new GroupFixture();
                if (project != null)
                    project(F);
                F.MpDevice.SetProperty("AutoConfigurationEnabled", variableDescriptions ? 1 : 0);
                if (members > 0)
                {
                    ((IMPGroupDataSink)F.Mp).SetMpSystemAssingmentInfo(members, "DS1006", "");
                    ((IMPGroupDataSink)F.Mp).TriggerChildrenRequested();
                }
                // The casts assume page 0 is the general page and page 1 the member page.
                object[] pages = new MPConfigurationCoordinator(F.Mp, F.Host).ProvideWizardPages();
                General = (UserControl)pages[0];
                Members = (UserControl)pages[1];
            }

            public MPGeneralConfigurationItem Settings { get { return (MPGeneralConfigurationItem)Grid(General).SelectedObject; } }

            public MPMemberList List
            {
                get
                {
                    // The member grid's selected object wraps the list, and its Members property
                    // is read through TypeDescriptor so the container can be handled as a plain
                    // object.
                    object container = Grid(Members).SelectedObject;
                    return (MPMemberList)TypeDescriptor.GetProperties(container)["Members"].GetValue(container);
                }
            }

            public bool Complete { get { return ((IWizardPaneFlowControl)Members).PaneConfigurationComplete; } }

            public static XGrid Grid(Control page)
            {
                // Single throws unless exactly one control named Grid exists below the page, so a
                // missing or duplicated grid fails the test at once.
                return (XGrid)page.Controls.Find("Grid", true).Single();
            }

            public Button Button(string name)
            {
                return (Button)Members.Controls.Find(name, true).Single();
            }

            public void RemoveRow(int index)
            {
                // Clearing the selection first leaves only the given row selected, so the remove
                // button acts on that row alone.
                Grid(Members).Rows.SelectedIndices.Clear();
                Grid(Members).Rows.SelectedIndex = index;
                Button("removeButton").PerformClick();
            }
        }

        [Fact]
        public void SettingsAndMembersChosenInThePages_RebuildTheAssignmentOnFinish()
        {
            Wizard w = new Wizard(0);
            w.Settings.ConnectionType = InterfaceConnectionType.TcpIpNetwork;
            w.Settings.NetClient = "rack-1";
            w.Settings.MultiprocessorType = PlatformType.DS1202;

            // The list shows 2 rows although the group has no members; adding one makes 3 and
            // removing row 0 leaves 2 for the finished assignment.
            Assert.Equal(2, w.List.Count);
            w.Button("addButton").PerformClick();
            string removed = ((MPMemberItems)w.List.Item(0)).ProcessorName;
            w.RemoveRow(0);
            Assert.True(w.Complete);
            // DS1202 is accepted as a multiprocessor type and DS1007 is rejected.
            Assert.True(w.Settings.IsValidEnumValue("MultiprocessorType", typeof(PlatformType), PlatformType.DS1202));
            Assert.False(w.Settings.IsValidEnumValue("MultiprocessorType", typeof(PlatformType), PlatformType.DS1007));
            ((IWizardPane)w.General).WizardFinished();

            // Finishing the general page writes the assignment, where every child takes the chosen
            // type and net client and the topology check stays on.
            IAssignmentInfo assignment = w.F.Mp.AssignmentInfo;
            Assert.Equal(2, assignment.Children.Count());
            Assert.DoesNotContain(removed, assignment.Children.Select(c => c.ProcessorName));
            Assert.All(assignment.Children, c => Assert.Equal(PlatformType.DS1202, c.PlatformType));
            Assert.All(assignment.Children, c => Assert.Equal("rack-1", c.NetClient));
            Assert.Equal(InterfaceConnectionType.TcpIpNetwork, assignment.ConnectionType);
            Assert.True(((MPAssignmentInfo)assignment).TopologyCheck);
        }

        [Fact]
        public void MembersPageIsCompleteOnlyWithDistinctRows()
        {
            // Three generated rows start out distinct, so the page is complete.
            Wizard w = new Wizard(3);
            MPMemberItems[] rows = w.List.Members.ToArray();
            Assert.Equal(3, rows.Length);
            Assert.True(w.Complete);

            // A duplicated port address, or a processor name that differs only in case, makes the
            // page incomplete. Equal serial numbers are accepted until the assignment mode is
            // UseIdenticalPlatform.
            rows[1].PortAddress = rows[0].PortAddress;
            Assert.False(w.Complete);
            rows[1].PortAddress = "0x3A0";
            rows[2].ProcessorName = rows[0].ProcessorName.ToLowerInvariant();
            Assert.False(w.Complete);
            rows[2].ProcessorName = "Other";
            rows[0].SerialNumber = rows[1].SerialNumber = "42";
            Assert.True(w.Complete);
            w.Settings.AssignmentMode = AssignmentMode.UseIdenticalPlatform;
            Assert.False(w.Complete);

            // Two removals of row 0 leave the list at 2 rows.
            w.RemoveRow(0);
            w.RemoveRow(0);
            Assert.Equal(2, w.List.Count);
        }

        [Fact]
        public void ChoosingARegisteredSystemWithFewerBoards_GivesOneRowPerBoard()
        {
            // The callback registers a second system, MP2, with two DS1006 boards before the pages
            // are built, so MP2 is offered in the general page's combo box.
            Wizard w = new Wizard(3, project: f =>
            {
                MPPlatform other = f.Host.Create(new MPPlatform(), "MP2");
                IPmMultiprocessorRegisterInfo info = new MPRegisterInfo();
                ((MPRegisterInfo)info).Create(f.Host, "MP2");
                info.AddWithCustomName(PlatformType.DS1006, "R1");
                info.AddWithCustomName(PlatformType.DS1006, "R2");
                other.Register((IPlatformRegisterInfo)info);
            });
            string[] names = w.F.Mp.AssignmentInfo.Children.Select(c => c.ProcessorName).ToArray();
            ComboBox systems = (ComboBox)w.General.Controls.Find("availableComboBox", true).Single();

            // Choosing MP2 trims the three rows to its two boards. The rows keep the group's first
            // two processor names rather than R1 and R2, and they get ports 0x300 and 0x310.
            systems.SelectedItem = systems.Items.Cast<object>().Single(i => i.ToString() == "MP2");

            Assert.Equal(new[] { names[0], names[1] }, w.List.Members.Select(m => m.ProcessorName));
            Assert.Equal(new[] { "0x300", "0x310" }, w.List.Members.Select(m => m.PortAddress));
        }

        [Fact]
        public void WithVariableDescriptions_NothingIsRemovedOrAddedAndTheTypeIsFixed()
        {
            // With variable descriptions on, add and remove are disabled and the type cannot be
            // edited; the last line shows remove is enabled in the same setup without them.
            Wizard w = new Wizard(3, true);

            Assert.False(w.Button("removeButton").Enabled);
            Assert.False(w.Button("addButton").Enabled);
            Assert.False(w.Settings.MultiprocessorTypeEditable);
            Assert.True(new Wizard(3).Button("removeButton").Enabled);
        }
    }
}
