/*
 * Wraps the member list in one property so a property grid shows it under a localized category.
 */
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.MemberConfiguration;

internal class ListContainer
{
    [LocalizableCategory("IDS_DISPLAY_NAME_MP_MEMBER_CONFIGURATION", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
    public MPMemberList Members { get; set; }
}
