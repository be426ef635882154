/*
 * Describes the rows a property grid shows for a member in equal-platform mode, where
 * MPMemberList.ListItemType returns this type. Only a processor name and a port address appear,
 * both in the assignment category. Each one's editability is bound by name to a hidden boolean
 * property.
 */
using System.ComponentModel;
using System.Drawing.Design;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.MemberConfiguration;

public interface IDialogMemberPortName
{
    /// <summary>
    /// Hidden from the grid and named by the DependencyInvokeBinding on ProcessorName, so renaming
    /// it requires changing that string too.
    /// </summary>
    [Browsable(false)]
    bool IsProcessorNameEditable { get; }

    /// <summary>
    /// SortOrder 500 against 300 for PortAddress sets where the two rows appear relative to each
    /// other within the assignment category.
    /// </summary>
    [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 1000)]
    [DependencyInvokeBinding("IsProcessorNameEditable", true)]
    [Browsable(true)]
    [SortOrder(500)]
    [LocalizableDescription("IDS_DESCRIPTION_MP_PROCESSORNAME", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_MP_PROCESSORNAME", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    string ProcessorName { get; set; }

    [Browsable(false)]
    bool IsPortAddressEditable { get; }

    /// <summary>
    /// The port address is edited through RotarySwitchTypeEditor, and its editability is bound by
    /// name to IsPortAddressEditable.
    /// </summary>
    [DependencyInvokeBinding("IsPortAddressEditable", true)]
    [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 300)]
    [SortOrder(300)]
    [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_PORTADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_PORTADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    [Editor(typeof(RotarySwitchTypeEditor), typeof(UITypeEditor))]
    [Browsable(true)]
    [HelpID(50384910)]
    string PortAddress { get; set; }
}
