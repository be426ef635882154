/*
 * Describes the rows a property grid shows for a member when the mode is not equal-platform:
 * MPMemberList.ListItemType returns this type in every other case. It repeats the processor name
 * and port address of IDialogMemberPortName and adds a serial number. Each editable value is
 * paired with a hidden boolean that its DependencyInvokeBinding names as a string. Serial numbers
 * matter here because MPMemberConfiguration requires them to be distinct only in
 * identical-platform mode.
 */
using System.ComponentModel;
using System.Drawing.Design;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.MemberConfiguration;

public interface IDialogMemberPortNameSerial
{
    [Browsable(false)]
    bool IsProcessorNameEditable { get; }

    [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 1000)]
    [SortOrder(500)]
    [Browsable(true)]
    [LocalizableDescription("IDS_DESCRIPTION_MP_PROCESSORNAME", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_MP_PROCESSORNAME", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [DependencyInvokeBinding("IsProcessorNameEditable", true)]
    string ProcessorName { get; set; }

    /// <summary>
    /// Hidden from the grid and named by the binding on PortAddress, so both must be renamed
    /// together.
    /// </summary>
    [Browsable(false)]
    bool IsPortAddressEditable { get; }

    [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 300)]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_PORTADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [SortOrder(300)]
    [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_PORTADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [Browsable(true)]
    [DependencyInvokeBinding("IsPortAddressEditable", true)]
    [Editor(typeof(RotarySwitchTypeEditor), typeof(UITypeEditor))]
    [HelpID(50384910)]
    string PortAddress { get; set; }

    /// <summary>
    /// Hidden flag named by the binding on SerialNumber. MPMemberItems always returns true for it.
    /// </summary>
    [Browsable(false)]
    bool IsSerialNumberEditable { get; }

    /// <summary>
    /// SortOrder 100, with category order 100, is the lowest of the three, so the serial number
    /// sorts ahead of port address (300) and processor name (500).
    /// </summary>
    [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_SERIALNUMBER", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [SortOrder(100)]
    [HelpID(50384907)]
    [DependencyInvokeBinding("IsSerialNumberEditable", true)]
    [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 100)]
    [Browsable(true)]
    [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_SERIALNUMBER", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    string SerialNumber { get; set; }
}
