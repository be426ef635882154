/*
 * Holds the member rows behind the property grid and tracks which of them the grid has selected
 * for removal. Row edits and coordinator mode changes are all raised as ListChanged. Add, Remove
 * and Clear keep the per-row subscriptions in step. ListItemType chooses which interface the grid
 * shows from the assignment mode, so the serial number appears only outside equal-platform mode.
 * New rows get default names and ports from the generators here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.MemberConfiguration;

[TypeConverter(typeof(ExpandableObjectConverter))]
public class MPMemberList : IPropertyGridBaseList, INotifyListChanged, ISelectionChangedCallback, INotifyObjectChanged
{
    /// <summary>
    /// Set by SelectionChanged, then consumed and reset to null by RemoveSelected.
    /// </summary>
    private IEnumerable<MPMemberItems> selectedMembers;

    [Browsable(false)]
    public List<MPMemberItems> Members { get; set; }

    [Browsable(false)]
    public MPConfigurationCoordinator Coordinator { get; set; }

    public MPMemberList(MPConfigurationCoordinator coordinator)
    {
        Coordinator = coordinator;
        Coordinator.AssignmentModeChanged += Coordinator_AssignmentModeChanged;
        Members = new List<MPMemberItems>();
    }

    /// <summary>
    /// Raises both events because the mode decides which row interface the grid uses and whether
    /// serial numbers must be distinct.
    /// </summary>
    private void Coordinator_AssignmentModeChanged(object sender, EventArgs e)
    {
        if (this.ObjectChanged != null)
        {
            this.ObjectChanged(this, new EventArgs());
        }
        OnListChanged();
    }

    /// <summary>
    /// Asks the generator, starting from 0, for a name that no existing row already uses, ignoring
    /// case.
    /// </summary>
    public string GenerateProcessorName()
    {
        return ProcessorNameGenerator.GetProcessorName(0, delegate(string value)
        {
            return Members.Where(x => x.ProcessorName.Equals(value, StringComparison.InvariantCultureIgnoreCase)).Count() > 0;
        });
    }

    public object Item(int index)
    {
        // An index out of range gives null instead of throwing.
        return Members.ElementAtOrDefault(index);
    }

    Type IPropertyGridBaseList.ListItemType
    {
        get
        {
            // Example: in equal-platform mode the grid gets IDialogMemberPortName, and in any
            // other mode it gets IDialogMemberPortNameSerial.
            if (Coordinator.AssignmentMode == AssignmentMode.UseEqualPlatform)
            {
                return typeof(IDialogMemberPortName);
            }
            return typeof(IDialogMemberPortNameSerial);
        }
    }

    public event EventHandler ListChanged;

    /// <summary>
    /// Subscribes to the item so its edits reach listeners; Remove and Clear unsubscribe.
    /// </summary>
    public void Add(MPMemberItems item)
    {
        Members.Add(item);
        item.ObjectChanged += item_ObjectChanged;
        OnListChanged();
    }

    private void item_ObjectChanged(object sender, EventArgs e)
    {
        OnListChanged();
    }

    public bool Remove(MPMemberItems item)
    {
        bool result = Members.Remove(item);
        if (result)
        {
            item.ObjectChanged -= item_ObjectChanged;
        }
        // ListChanged is raised even when the item was not in the list.
        OnListChanged();
        return result;
    }

    public void Clear()
    {
        // Unsubscribes from every row first, so cleared rows no longer raise list events.
        Members.ForEach(x => x.ObjectChanged -= item_ObjectChanged);
        Members.Clear();
        OnListChanged();
    }

    private void OnListChanged()
    {
        if (this.ListChanged != null)
        {
            this.ListChanged(this, new EventArgs());
        }
    }

    public int Count
    {
        get
        {
            return Members.Count;
        }
    }

    public void SelectionChanged(int[] indices)
    {
        List<MPMemberItems> list = new List<MPMemberItems>();
        foreach (int index in indices)
        {
            // An index out of range stores a null entry. Remove later fails to find it but still
            // raises ListChanged.
            list.Add(Members.ElementAtOrDefault(index));
        }
        selectedMembers = list;
    }

    public void RemoveSelected()
    {
        if (selectedMembers != null)
        {
            foreach (MPMemberItems selectedMember in selectedMembers)
            {
                // Each removal raises its own ListChanged. The selection is reset afterwards, so a
                // second click does nothing.
                Remove(selectedMember);
            }
            selectedMembers = null;
        }
    }

    /// <summary>
    /// Tries addresses from 0x300 upward in steps of 0x10 (0x300, 0x310, 0x320 ...) and returns
    /// the first unused hex string, or null once all below 0x10000 are taken.
    /// </summary>
    internal string GeneratePortAddress()
    {
        for (int i = 0x300; i < 0x10000; i += 0x10)
        {
            string hexString = FormatHelper.GetHexString(i);
            // The match is exact, so an address typed with different formatting isn't seen as
            // taken.
            if (Members.Where(x => x.PortAddress == hexString).Count() == 0)
            {
                return hexString;
            }
        }
        return null;
    }

    /// <summary>
    /// Raised here only when the coordinator's assignment mode changes.
    /// </summary>
    public event ObjectChangedEventHandler ObjectChanged;
}
