/*
 * Runs the wizard page where the members of a multiprocessor platform are listed and edited. The
 * constructor connects the coordinator's selected-system event to a list rebuild and the page's
 * add and remove buttons to list operations. It also gives the page one validation check. Each
 * change to the list is passed on to the coordinator and then to the page, so validity is checked
 * again. A rebuild fills rows from the current assignment, from the selected registered system, or
 * from both matched by position. It detaches the change handler while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.MemberConfiguration;

internal class MPMemberConfiguration
{
    /// <summary>
    /// The one page object returned by both ProvidedWizardPage and ProvideWizardPage.
    /// </summary>
    private MemberConfigurationControl control = new MemberConfigurationControl();

    public ListContainer container = new ListContainer();

    public object ProvidedWizardPage
    {
        get
        {
            return control;
        }
    }

    private MPConfigurationCoordinator Coordinator { get; set; }

    public MPMemberConfiguration(MPConfigurationCoordinator coordinator)
    {
        Coordinator = coordinator;
        Coordinator.SelectedSystemChanged += OnSelectedSystemChanged;
        container.Members = new MPMemberList(coordinator);
        control.CaptionStringFunctor = () => "Member Configuration";
        // The same check decides whether the wizard may move to the next page and whether the
        // configuration counts as complete.
        control.NextPageAllowedFunctor = IsValidConfiguration;
        control.ConfigurationCompleteFunctor = IsValidConfiguration;
        control.AddButtonClicked += AddButtonClicked;
        control.RemoveButtonClicked += RemoveButtonClicked;
        control.GridObject = container;
        // Subscribed last, once Members exists. InitializeList detaches and reattaches this
        // handler around each rebuild.
        container.Members.ListChanged += Members_ListChanged;
    }

    /// <summary>
    /// Reached through MPMemberList.ListChanged for adds, removes, clears, edits to any row and
    /// assignment-mode changes. The coordinator is told first and the page second.
    /// </summary>
    private void Members_ListChanged(object sender, EventArgs e)
    {
        Coordinator.OnPlatformConfigurationChanged();
        control.OnConfigurationChanged(control, new EventArgs());
    }

    /// <summary>
    /// Needs at least two rows, distinct port addresses and processor names that are distinct
    /// ignoring case. Serial numbers must also be distinct when the mode is identical-platform.
    /// Example: names "A" and "a" count as one, so 2 rows against 1 distinct name gives false.
    /// </summary>
    private bool IsValidConfiguration()
    {
        if (container.Members.Count < 2)
        {
            return false;
        }
        // Duplicate serial numbers are accepted in any mode other than identical-platform.
        if (container.Members.Count != container.Members.Members.Select(x => x.SerialNumber).Distinct()
            .Count() && Coordinator.AssignmentMode == AssignmentMode.UseIdenticalPlatform)
        {
            return false;
        }
        // Port addresses are compared by exact string equality, so two spellings of the same
        // number count as different.
        if (container.Members.Count != container.Members.Members.Select(x => x.PortAddress).Distinct()
            .Count())
        {
            return false;
        }
        if (container.Members.Count != container.Members.Members.Select(x => x.ProcessorName)
            .Distinct(StringComparer.InvariantCultureIgnoreCase).Count())
        {
            return false;
        }
        return true;
    }

    private void AddButtonClicked(object sender, EventArgs e)
    {
        // A new row gets a generated name and port before it joins the list. RemoveAllowed is read
        // again because the count changed.
        container.Members.Add(new MPMemberItems(container.Members));
        control.RemoveAllowed = RemoveAllowed;
    }

    private void RemoveButtonClicked(object sender, EventArgs e)
    {
        // Removes the rows last reported through MPMemberList.SelectionChanged. It does nothing
        // when no selection is stored.
        container.Members.RemoveSelected();
        control.RemoveAllowed = RemoveAllowed;
    }

    /// <summary>
    /// False while VarDescPresent is set, or while the count is at or below both
    /// RequiredMemberCount and 2. Example: RequiredMemberCount 3 with 4 rows gives true, and with 3
    /// rows gives false. The page keeps the value it was last given, so each change to the count
    /// must assign it again.
    /// </summary>
    private bool RemoveAllowed
    {
        get
        {
            if (Coordinator.VarDescPresent)
            {
                return false;
            }
            if (container.Members.Count <= Coordinator.RequiredMemberCount || container.Members.Count <= 2)
            {
                return false;
            }
            return true;
        }
    }

    private void InitializeList(IPlatformObject platform)
    {
        // Detached so the clear and the row adds below don't notify the coordinator once per row.
        // The page gets one OnConfigurationChanged at the end instead.
        container.Members.ListChanged -= Members_ListChanged;
        container.Members.Clear();
        control.AddAllowed = true;
        // Read against the list just cleared, so this is false. It is read again once the list is
        // filled.
        control.RemoveAllowed = RemoveAllowed;
        // With no other system selected, the rows come from the current system's assignment
        // children.
        if (Coordinator.CurrentSystem == Coordinator.SelectedSystem || Coordinator.SelectedSystem == null)
        {
            IAssignmentInfo assignmentInfo = Coordinator.CurrentSystem.AssignmentInfo;
            if (assignmentInfo != null && assignmentInfo.Children != null)
            {
                foreach (IAssignmentInfo child in assignmentInfo.Children)
                {
                    container.Members.Add(new MPMemberItems(container.Members)
                    {
                        PortAddress = FormatHelper.GetHexString(child.PortAddress),
                        SerialNumber = child.SerialNumber,
                        ProcessorName = child.ProcessorName
                    });
                }
            }
            // With no children, two default rows are added, the minimum IsValidConfiguration
            // accepts. The second one's generated name and port already see the first row, so they
            // differ.
            if (container.Members.Count == 0)
            {
                container.Members.Add(new MPMemberItems(container.Members));
                container.Members.Add(new MPMemberItems(container.Members));
            }
        }
        else
        {
            // A different registered system is selected. If the current assignment has children,
            // their processor names are kept by position and paired with the selected system's
            // register children for port and serial. SelectedSystem must be an IPlatformRegister,
            // or the cast throws InvalidCastException.
            IPlatformAssignment currentSystem = Coordinator.CurrentSystem;
            if (currentSystem.AssignmentInfo != null && currentSystem.AssignmentInfo.Children != null && currentSystem.AssignmentInfo.Children.Count() > 0)
            {
                IEnumerable<string> processorNames = currentSystem.AssignmentInfo.Children.Select(x => x.ProcessorName);
                for (int k = 0; k < processorNames.Count(); k++)
                {
                    // A registered system with fewer children than the assignment gives only as
                    // many rows as it has children.
                    IPlatformRegisterInfo memberRegisterInfo = ((IPlatformRegister)Coordinator.SelectedSystem).RegisterInfo.Children.ElementAtOrDefault(k);
                    if (memberRegisterInfo == null)
                    {
                        break;
                    }
                    container.Members.Add(new MPMemberItems(container.Members)
                    {
                        PortAddress = FormatHelper.GetHexString(memberRegisterInfo.PortAddress),
                        SerialNumber = memberRegisterInfo.SerialNumber,
                        ProcessorName = processorNames.ElementAtOrDefault(k)
                    });
                }
            }
            else
            {
                // Without assignment children, every row comes from the register children. The
                // processor name is read from the "ProcessorName" configuration entry. A missing
                // or non-string entry gives null, and the ProcessorName setter ignores null, so
                // the row keeps its generated name.
                IPlatformRegisterInfo registerInfo = ((IPlatformRegister)Coordinator.SelectedSystem).RegisterInfo;
                if (registerInfo != null && registerInfo.Children != null)
                {
                    foreach (IPlatformRegisterInfo registerChild in registerInfo.Children)
                    {
                        container.Members.Add(new MPMemberItems(container.Members)
                        {
                            PortAddress = FormatHelper.GetHexString(registerChild.PortAddress),
                            SerialNumber = registerChild.SerialNumber,
                            ProcessorName = (registerChild.Configuration["ProcessorName"] as string)
                        });
                    }
                }
            }
        }
        // Recomputed now that the rows are in place.
        control.RemoveAllowed = RemoveAllowed;
        // VarDescPresent also blocks adding rows. It already blocks removal through RemoveAllowed
        // and processor-name editing in MPMemberItems.
        if (Coordinator.VarDescPresent)
        {
            control.AddAllowed = false;
        }
        control.OnConfigurationChanged(control, new EventArgs());
        // Reattached last so later edits reach the coordinator again.
        container.Members.ListChanged += Members_ListChanged;
    }

    private void OnSelectedSystemChanged(object o, EventArgs e)
    {
        // A null selection leaves the current rows unchanged.
        if (Coordinator.SelectedSystem != null)
        {
            InitializeList(Coordinator.SelectedSystem);
        }
    }

    public object ProvideWizardPage()
    {
        return control;
    }
}
