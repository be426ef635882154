// Stand-in for the host program: the enums of its automation interface,
// torneTec.PlatformManagement.Automation.
namespace torneTec.PlatformManagement.Automation
{
    public enum PlatformType
    {
        Unknown = 0,
        /// <summary>A group of boards working as one multiprocessor system.</summary>
        MultiProcessor = 1,
        DS1006 = 2,
        DS1202 = 3,
        DS1005 = 4,
        DS1007 = 5,
        DS1104 = 6,
        DS1103 = 7
    }

    public enum InterfaceConnectionType
    {
        Local = 0,
        USB = 1,
        TcpIpNetwork = 2
    }

    public enum AssignmentMode
    {
        NotSet = 0,
        UseEqualPlatform = 1,
        UseIdenticalPlatform = 2,
        UseCustomizedPlatform = 3,
        Automated = 4,
        UserDefined = 5,
        FCFW = 6
    }

    public enum ConnectionState
    {
        NoPlatform,
        Disconnected,
        Connected
    }

    public enum Capabilities
    {
        None,
        Measurement,
        Calibration,
        RealTimeApplication
    }

    public enum PlatformCalibrationState
    {
        Offline,
        Online
    }

    public enum PlatformProposedCalibrationState
    {
        None,
        Offline,
        Online
    }

    public enum MeasurementState
    {
        Stopped,
        Starting,
        Running
    }

    public enum OnlineCalibrationBehavior
    {
        Download,
        Upload,
        Ask
    }
}
