/*
 * Declares a parameterless callback type that returns a string on demand.
 */
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformObjects.Configuration;

public delegate string StringProvider();
