/*
 * Defines two assignment modes, numbered from 1. Each carries a localized description looked up by
 * resource key in a named resource set and assembly.
 */
using torneTec.Common.PropertyGrid;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformObjects;

public enum AssignmentModeMp
{
    [LocalizableEnumDescription("IDS_ENUM_ASSIGNMENT_MODE_EQUAL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation4")]
    UseEqualPlatform = 1,
    /// <summary>
    /// Takes the value 2 implicitly, one above UseEqualPlatform.
    /// </summary>
    [LocalizableEnumDescription("IDS_ENUM_ASSIGNMENT_MODE_IDENTICAL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation4")]
    UseIdenticalPlatform
}
