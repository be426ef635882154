/*
 * Static helpers for multiprocessor platform setup. They pick processor names that are not yet in
 * use, check whether a name is unique, read and write named device properties through a platform's
 * internal interfaces, and find the next free port address. The name creators give
 * ProcessorNameGenerator a predicate built from the matching IsProcessorNameUnique overload. The
 * collection overload reads each name through GetProcessorNameProperty, which relies on
 * GetPlatformPropertyValue. Property access reports failure as false instead of throwing: a
 * non-zero return code or a COMException gives false.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using torneTec.PlatformManagement.Foundation.Utils;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.PlatformObjects;

using AssignmentInfo = torneTec.PlatformManagement.PlatformObjects.AssignmentInfo;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using System.Runtime.InteropServices;

#endregion

namespace torneTec.PlatformObjects
{
    #region internal class MpExtensionHelpers
    /// <summary>
    /// Stateless: every member is static and works only on the objects passed in.
    /// </summary>
    internal class MpExtensionHelpers
    {
        #region public static string CreateFreeDefaultProcessorName(MPAssignmentInfo theMpAssignmentInfo)
        public static string CreateFreeDefaultProcessorName(MPAssignmentInfo theMpAssignmentInfo)
        {
            // The predicate returns true when a candidate name is already taken by a value in the
            // children's register configurations. How candidates are formed from the start value 0
            // is left to ProcessorNameGenerator.
            return ProcessorNameGenerator.GetProcessorName(0, 
                    delegate(string name)
                    {
                        return !MpExtensionHelpers.IsProcessorNameUnique(theMpAssignmentInfo, name);
                    });
        }
        #endregion

        #region public static string CreateFreeDefaultProcessorName(MPPlatformCollection platforms)
        public static string CreateFreeDefaultProcessorName(MPPlatformCollection platforms)
        {
            // Here a candidate counts as taken when any platform in the collection already has
            // that ProcessorName, ignoring case.
            return ProcessorNameGenerator.GetProcessorName(0,
                    delegate(string name)
                    {
                        return !MpExtensionHelpers.IsProcessorNameUnique(platforms, name);
                    });
        }
        #endregion

        #region public static bool IsProcessorNameUnique(MPAssignmentInfo MpAssignmentInfo, string Name)
        /// <summary>
        /// Returns true when there are no children.
        /// </summary>
        public static bool IsProcessorNameUnique(MPAssignmentInfo theMPAssignmentInfo, string Name)
        {
            foreach (AssignmentInfo theAssignmentInfo in theMPAssignmentInfo.Children)
            {
                // Matches the name against every value of the configuration dictionary, not one
                // particular key, using default equality, so this check is case-sensitive, unlike
                // the collection overload. Configuration must implement IDictionary<string,
                // object> or the cast throws.
                if (((IDictionary<string, object>)theAssignmentInfo.RegisterInfo.Configuration).Values.Contains(Name))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region public static bool IsProcessorNameUnique(MPPlatformCollection MpPlatforms, string Name)
        /// <summary>
        /// Both sides are lowercased with the invariant culture, so "CPU1" and "cpu1" collide. An
        /// empty collection returns true.
        /// </summary>
        public static bool IsProcessorNameUnique(MPPlatformCollection MpPlatforms, string Name)
        {
            foreach (IPlatformObject platform in MpPlatforms)
            {
                // A platform whose property can't be read or holds no string yields "", so it only
                // matches an empty Name.
                if (MpExtensionHelpers.GetProcessorNameProperty(platform).ToLowerInvariant() == Name.ToLowerInvariant())
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        #region public static string GetProcessorNameProperty(IPlatformObject thePlatform)
        /// <summary>
        /// Gets the processor name property value as string.
        /// If it's not accessable the return value will be empty.
        /// </summary>
        /// <param name="thePlatform"></param>
        /// <returns></returns>
        public static string GetProcessorNameProperty(IPlatformObject thePlatform)
        {
            // Stays "" when the property can't be read.
            string processorName = "";
            object propValue;
            if (GetPlatformPropertyValue(thePlatform, "ProcessorName", out propValue))
            {
                // A stored value that is not a string gives "" as well.
                processorName = propValue as string ?? "";
            }
            return processorName;
        }
        #endregion

        #region public static bool SetProcessorNameProperty(IPlatformObject thePlatform, string Name)
        /// <summary>
        /// Sets the processor name.
        /// </summary>
        /// <param name="thePlatform"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static bool SetProcessorNameProperty(IPlatformObject thePlatform, string Name)
        {
            return SetPlatformPropertyValue(thePlatform, "ProcessorName", Name);
        }
        #endregion

        #region public static bool GetPlatformPropertyValue(IPlatformObject thePlatform, string propName, out object propValue)
        /// <summary>
        /// Gets the given property value from the given IPlatformObject.
        /// </summary>
        /// <param name="thePlatform"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        /// <returns></returns>
        public static bool GetPlatformPropertyValue(IPlatformObject thePlatform, string propName, out object propValue)
        {
            // True only when the platform exposes IDeviceProperties and GetProperty returns 0.
            bool result = false;
            // Gives the out parameter a value even when the interface is missing.
            propValue = null;
            try
            {
                // A null platform throws outside the try, since only COMException is caught.
                IDeviceProperties theDevice = thePlatform.PoInternalInterfaces as IDeviceProperties;
                if (theDevice != null)
                {
                    int res = theDevice.GetProperty(propName, out propValue);
                    if (res == 0)
                    {
                        result = true;
                    }
                }
            }
            catch (COMException)
            {
                //swallowed
            }

            return result;
        }
        #endregion

        #region public static bool SetPlatformPropertyValue(IPlatformObject platformObject, string propName, object propValue)
        /// <summary>
        /// Sets the property value on the given IPlatformObject.
        /// </summary>
        /// <param name="platformObject"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        /// <returns></returns>
        public static bool SetPlatformPropertyValue(IPlatformObject platformObject, string propName, object propValue)
        {
            // Same success rule as GetPlatformPropertyValue: the interface must be present and
            // SetProperty must return 0.
            bool result = false;
            try
            {
                IDeviceProperties theDevice = platformObject.PoInternalInterfaces as IDeviceProperties;
                if (theDevice != null)
                {
                    // Any non-zero code counts as failure, and the code itself is not passed on to
                    // the caller.
                    int res = theDevice.SetProperty(propName, propValue);
                    if (res == 0)
                    {
                        result = true;
                    }
                }
            }
            catch (COMException)
            {
                //swallowed
            }

            return result;
        }
        #endregion

        #region public static int GetNextUnusedDefaultPortAddress(MPAssignmentInfo theMpAssignmentInfo)
        /// <summary>
        /// Gets the next unused standard port address.
        /// </summary>
        /// <param name="theMpAssignmentInfo">The assignment info to check.</param>
        /// <returns>The next unused standard port address.</returns>
        public static int GetNextUnusedDefaultPortAddress(MPAssignmentInfo theMpAssignmentInfo)
        {
            // Ports are collected into a list first so the search below can test each candidate
            // against all children.
            List<int> usedPorts = new List<int>();
            // Candidates start at 0x300 and step by 16 (0x10).
            int nextPortAddress = 0x300;
            bool addressFound = false;

            foreach (AssignmentInfo child in theMpAssignmentInfo.Children)
            {
                usedPorts.Add(child.RegisterInfo.PortAddress);
            }

            while (!addressFound)
            {
                // Example: children at 0x300 and 0x310 give 0x300, which is used, then 0x310,
                // which is used, then 0x320, which is returned. Duplicate or scattered used ports
                // don't matter, and the loop ends because the list is finite.
                if (usedPorts.Contains(nextPortAddress))
                {
                    nextPortAddress += 16;
                }
                else
                {
                    addressFound = true;
                }
            }

            return nextPortAddress;
        }
        #endregion
        #region public static bool PlatformVariableDescriptionPresent(IPlatformObject Platform)
        public static bool PlatformVariableDescriptionPresent(IPlatformObject Platform)
        {
            // The platform's internal interfaces must implement _Device. Otherwise the as-cast
            // gives null and reading VariableDescription throws.
            _Device theDevice = Platform.PoInternalInterfaces as _Device;
            if (theDevice.VariableDescription == null)
            {
                return false;
            }

            return true;
        }
		#endregion
    }
    #endregion
}
