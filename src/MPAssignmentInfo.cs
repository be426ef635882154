/*
 * Extends AssignmentInfo for multiprocessor platforms. It sets defaults for a new instance and
 * adds "EnableTopologyCheck" to the property names the base filter matches. It can also empty the
 * child list.
 */
using torneTec.PlatformObjects;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformObjects;

public class MPAssignmentInfo : AssignmentInfo
{
    /// <summary>
    /// Defaults for a new assignment: multiprocessor platform, equal-platform mode, and topology check
    /// switched on.
    /// </summary>
    public MPAssignmentInfo()
    {
        base.PlatformType = PlatformType.MultiProcessor;
        base.Mode = AssignmentMode.UseEqualPlatform;
        base.TopologyCheck = true;
    }

    /// <summary>
    /// Leaves every setting to the base constructor, so the defaults of the parameterless
    /// constructor don't apply.
    /// </summary>
    public MPAssignmentInfo(AssignmentMode mode, torneTec.InterfaceDefinitions.PlatformManagement.IPlatformRegisterInfo info)
        : base(mode, info)
    {
    }

    protected override bool FilterProperty(string name)
    {
        if (base.FilterProperty(name))
        {
            return true;
        }
        // The exact name "EnableTopologyCheck" is added to the names for which the base filter
        // returns true.
        return name == "EnableTopologyCheck";
    }

    public void ClearChildren()
    {
        // Empties the base SubItems collection.
        base.SubItems.Clear();
    }
}
