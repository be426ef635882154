/*
 * Holds one member row: processor name, serial number and port address. Each accepted change
 * raises ObjectChanged, which the parent MPMemberList turns into ListChanged. The constructor
 * fills the name and port from the parent's generators, so a new row doesn't collide with existing
 * ones. ToString labels the row by its 1-based position in the parent.
 */
using System;
using System.ComponentModel;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.MemberConfiguration;

public class MPMemberItems : IDialogMemberPortNameSerial, IDialogMemberPortName, INotifyObjectChanged
{
    private string processorName;

    private string serialNumber;

    private string portAddress;

    /// <summary>
    /// The owning list, used for the coordinator's VarDescPresent flag, for generating default
    /// values and for finding this row's position.
    /// </summary>
    [Browsable(false)]
    private MPMemberList Parent { get; set; }

    public bool IsSerialNumberEditable
    {
        get
        {
            return true;
        }
    }

    public string SerialNumber
    {
        get
        {
            return serialNumber;
        }
        set
        {
            // Any value is stored, including null, and a change event is always raised.
            serialNumber = value;
            OnObjectChanged();
        }
    }

    public bool IsProcessorNameEditable
    {
        get
        {
            // Read from the coordinator on every call, so editability follows VarDescPresent as it
            // changes.
            return !Parent.Coordinator.VarDescPresent;
        }
    }

    public string ProcessorName
    {
        get
        {
            return processorName;
        }
        set
        {
            // Surrounding spaces are removed, so "  X  " is stored as "X". Null, empty names and
            // names that IsValidProcessorName rejects are dropped silently: the old value stays
            // and no event is raised.
            value = value?.Trim();
            if (!string.IsNullOrEmpty(value) && ProcessorNameGenerator.IsValidProcessorName(value))
            {
                processorName = value;
                OnObjectChanged();
            }
        }
    }

    public bool IsPortAddressEditable
    {
        get
        {
            return true;
        }
    }

    public string PortAddress
    {
        get
        {
            return portAddress;
        }
        set
        {
            portAddress = value;
            OnObjectChanged();
        }
    }

    public MPMemberItems(MPMemberList parent)
    {
        // The row is not yet in the parent's list and has no subscribers. The generators therefore
        // see only the existing rows, and these two assignments raise no list event.
        Parent = parent;
        ProcessorName = parent.GenerateProcessorName();
        PortAddress = parent.GeneratePortAddress();
    }

    public override string ToString()
    {
        for (int i = 0; i < Parent.Count; i++)
        {
            // MPMemberItems doesn't override Equals, so this matches by reference. Example: the
            // third row returns "[3]", and a row not in the list falls back to the type name.
            if (Parent.Item(i).Equals(this))
            {
                return "[" + (i + 1) + "]";
            }
        }
        return base.ToString();
    }

    public event ObjectChangedEventHandler ObjectChanged;

    private void OnObjectChanged()
    {
        if (this.ObjectChanged != null)
        {
            this.ObjectChanged(this, new EventArgs());
        }
    }
}
