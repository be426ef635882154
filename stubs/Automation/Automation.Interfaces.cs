// Stand-in for the host program: the automation (COM) interfaces of
// torneTec.PlatformManagement.Automation that the multiprocessor platform implements.
using System.Collections;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The real-time application of a platform, as automation clients see it.
    /// </summary>
    public interface IPmRealTimeApplication
    {
    }

    public interface IPmMultiprocessorGeneralSettings
    {
        bool EnableTopologyCheck { get; set; }

        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }

        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
    }

    public interface IPmMultiprocessorRegisterInfo
    {
        bool TopologyCheck { get; set; }

        object RegisterInfos { get; }

        string NetClient { get; set; }

        InterfaceConnectionType ConnectionType { get; set; }

        PlatformType Type { get; }

        /// <returns>The register info of the new member.</returns>
        object Add(PlatformType platformType);

        object AddWithCustomName(PlatformType platformType, string processorName);
    }

    /// <summary>
    /// The members of a multiprocessor platform, as automation clients see them.
    /// </summary>
    public interface IPmPlatforms
    {
        IEnumerator GetEnumerator();

        /// <param name="index">A member's name or position.</param>
        void Remove(object index);

        bool RemoveAll();

        bool Contains(object index);

        object Add(PlatformType platformType);

        /// <param name="index">The name or position of a platform of the project.</param>
        bool AddProjectPlatform(object index);

        /// <param name="index">The name or position of a hidden member.</param>
        bool AddExistingPlatform(object index);

        bool AddExistingWithCustomName(object index, string platformName);

        object AddWithCustomName(PlatformType platformType, string platformName);

        object Item(object index);

        int Count { get; }
    }

    /// <summary>
    /// The automation interface of a multiprocessor platform. Its full name,
    /// torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform, is part of the names of
    /// the explicit implementations that the platform looks up by reflection.
    /// </summary>
    public interface IPmMultiProcessorPlatform
    {
        IPmMultiprocessorGeneralSettings GeneralSettings { get; }

        /// <summary>The <see cref="PlatformType"/> of the members, as int.</summary>
        int MultiprocessorType { get; }

        object ActiveVariableDescription { get; }

        object VariableDescriptions { get; }

        IPmPlatforms Platforms { get; }

        string Name { get; }

        string DisplayName { get; }

        string UniqueName { get; }

        bool IsAssignable { get; }

        ConnectionState ConnectionState { get; }

        Capabilities Capabilities { get; }

        PlatformType Type { get; }

        PlatformCalibrationState CalibrationState { get; }

        PlatformProposedCalibrationState ProposedCalibrationState { get; }

        MeasurementState MeasurementState { get; }

        IPmRealTimeApplication RealTimeApplication { get; }

        /// <param name="index">A member's name or position.</param>
        string GetProcessorName(object index);

        void SetProcessorName(object index, string processorName);

        void Connect();

        void Disconnect();

        void ClearCompleteFlash();

        void LoadRealTimeApplicationToFlash(string applicationFullPath);

        void LoadRealtimeApplication(string applicationFullPath);

        void StopRTP();

        bool CanStartMeasurement();

        bool CanStopMeasurement();

        void StartMeasurement();

        void StopMeasurement();

        bool CanStartOnlineCalibration();

        bool CanStopOnlineCalibration();

        void StartOnlineCalibration();

        void StopOnlineCalibration();
    }
}
