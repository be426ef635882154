// Stand-in for the host program: the platform capability interfaces of
// torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces (flash, real-time
// applications, multiprocessor collections).
using System;
using System.Collections;

namespace torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces
{
    public enum FlashOption
    {
        None,
        RealTimeApplication,
        CompleteFlash
    }

    [Flags]
    public enum LoadOption
    {
        None = 0,
        RT_APPLICATION_FLASH = 1
    }

    public interface IFlashSupportingPlatform
    {
        bool ClearFlash(FlashOption options);

        FlashOption Options { get; }

        /// <summary>The real-time application in the flash.</summary>
        string RTApplication { get; }
    }

    /// <summary>
    /// Marks a platform the host's common platform services can handle.
    /// </summary>
    public interface ICommonPlatform
    {
    }

    public interface IPlatformCollection
    {
        bool Contains(object index);

        IEnumerator GetEnumerator();

        /// <param name="index">A member's name or position.</param>
        ICommonPlatform Item(object index);
    }

    public interface IMultiprocessorPlatform
    {
        IPlatformCollection Platforms { get; }
    }

    /// <summary>
    /// A real-time application loaded to a platform.
    /// </summary>
    public interface IRealTimeApplication
    {
    }

    /// <summary>
    /// The real-time applications of a platform.
    /// </summary>
    public interface IRealTimeApplications
    {
    }

    /// <summary>
    /// A platform that can load real-time applications.
    /// </summary>
    public interface INonControllableRTApplicationSupportingPlatform
    {
        /// <returns>The loaded application, or null when none was loaded.</returns>
        IRealTimeApplication LoadRTApplication(string applicationFullPath, LoadOption options);

        IRealTimeApplications RTApplications { get; }
    }

    /// <summary>
    /// A platform that can load real-time applications and stop them.
    /// </summary>
    public interface IRTApplicationSupportingPlatform : INonControllableRTApplicationSupportingPlatform
    {
        bool StopRtp();
    }
}
