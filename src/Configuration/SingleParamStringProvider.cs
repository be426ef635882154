/*
 * Declares a callback type that maps one object argument to a string.
 */
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformObjects.Configuration;

public delegate string SingleParamStringProvider(object Parameter);
