// Stand-in for the host program: the COM interfaces of the boards' device layer (torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib).
using System.Runtime.InteropServices;

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    // All methods return a device return code: 0 = success.

    public interface IDeviceProperties
    {
        int GetProperty(string name, out object value);

        int SetProperty(string name, object value);
    }

    public interface _Device
    {
        object VariableDescription { get; }

        int ExecuteCommand(int cmd, ref object a, ref object b, ref object c, ref object d);
    }

    /// <summary>
    /// Event sink a group device calls back into (advised through the device's connection point).
    /// </summary>
    [Guid("5B0E2C71-3D1A-4A7E-9E55-1C2B3A4D5E61")]
    [ComVisible(true)]
    public interface IMPGroupDataSink
    {
        int CreateNamedPlatform(int platformType, string platformName);

        int CreatePlatform(int deviceType, out string platformName);

        int RemoveAllPlatforms();

        int RemovePlatform(string platformName);

        int AddPlatform(object platform);

        int SetMpSystemAssingmentInfo(int NrOfMembers, string memberPlatformType, string ProcessorNames);

        int TriggerChildrenRequested();

        int TriggerApplyAssignment();

        int RebuildAssignmentInfoFromCurrentConfiguration();

        int SetMemberVisibilityState(string PlatformName, int VisibilityState);
    }

    public interface IMPGroupMeasurement
    {
        int StartMeasurement(string rasterName);

        int StopMeasurement(string rasterName);

        int PreStartMeasurement(string rasterName);

        int PostStartMeasurement(object startTime, string rasterName);

        int FetchData();

        int Synchronize();
    }

    public interface IMPGroupCalibration
    {
        int Download();

        int StartOnlineCalibration();

        int StopOnlineCalibration();

        int Upload();
    }

    public interface IMPDeviceGroup
    {
        int AddDevice(string name, object device);

        int RemoveDeviceByReference(object device);
    }

    public interface IMpGroupSerialization
    {
        int SerializeStreamExt(object stream, object options);
    }

    public interface IDeviceFlashManagement
    {
        int LoadRealtimeApplicationToFlash(string path);
    }

    public interface IDeviceRealtimeApplication
    {
        int LoadRealtimeApplication(string path);

        int StopRTP();
    }

    public interface IMPTopologyInformationSupport
    {
        int get_TopologyInformation(out IMPTopologyInformation info);
    }

    public interface IMPTopologyInformation
    {
        int find_ItemByDeviceName(string deviceName, out IMPTopologyData data);

        int get_DeviceNameBySerialNumber(int serialNumber, out string deviceName);
    }

    /// <summary>
    /// Gigalink topology of one device: for each of its ports, the port, serial number, type and
    /// state of the device on the other end.
    /// </summary>
    public interface IMPTopologyData
    {
        int get_TopologyEntry(int port, out int foreignPort, out int serialNumber, out int foreignType, out int state);
    }
}
