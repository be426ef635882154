// Stand-in for the host program: the platform event interfaces of
// torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces. The *Events interfaces are
// the events the host listens to; the *DeviceEvents interfaces are the device's callbacks, each
// returning 0 on success.
using System;

namespace torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces
{
    /// <summary>
    /// The details of a real-time application event.
    /// </summary>
    public class RTPEventArgs : EventArgs
    {
        private readonly string m_name;
        private readonly string m_path;
        private readonly object m_date;
        private readonly bool m_inFlash;

        public RTPEventArgs(string name, string path, object date, bool inFlash)
        {
            m_name = name;
            m_path = path;
            m_date = date;
            m_inFlash = inFlash;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Path
        {
            get { return m_path; }
        }

        public object Date
        {
            get { return m_date; }
        }

        public bool InFlash
        {
            get { return m_inFlash; }
        }
    }

    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;

        event EventHandler<EventArgs> PlatformDisconnected;

        event EventHandler<EventArgs> PlatformPlugged;

        event EventHandler<EventArgs> PlatformUnplugged;
    }

    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();

        int OnPlatformDisconnected();

        int OnPlatformPlugged();

        int OnPlatformUnplugged();
    }

    public interface ICalibrationEvents
    {
        event EventHandler<EventArgs> PlatformOnlineCalibrationStarted;

        event EventHandler<EventArgs> PlatformOnlineCalibrationStarting;

        event EventHandler<EventArgs> PlatformOnlineCalibrationStartingFailed;

        event EventHandler<EventArgs> PlatformOnlineCalibrationStopped;
    }

    public interface ICalibrationDeviceEvents
    {
        int OnPlatformOnlineCalibrationStarted();

        int OnPlatformOnlineCalibrationStarting();

        int OnPlatformOnlineCalibrationStartingFailed();

        int OnPlatformOnlineCalibrationStopped();
    }

    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;

        event EventHandler<EventArgs> PlatformMeasurementStarted;

        event EventHandler<EventArgs> PlatformMeasurementStarting;

        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;

        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }

    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();

        int OnPlatformMeasurementStarted();

        int OnPlatformMeasurementStarting();

        int OnPlatformMeasurementStartingFailed();

        int OnPlatformMeasurementStopped();
    }

    public interface IRTPEvents
    {
        event EventHandler<RTPEventArgs> RealTimeApplicationLoaded;

        event EventHandler<RTPEventArgs> RealTimeApplicationStarted;

        event EventHandler<RTPEventArgs> RealTimeApplicationStopped;

        event EventHandler<RTPEventArgs> RealTimeApplicationUnloaded;
    }

    public interface IRTPDeviceEvents
    {
        int OnRealTimeApplicationLoaded(string name, string path, object date, bool inFlash);

        int OnRealTimeApplicationStarted(string name, string path, object date, bool inFlash);

        int OnRealTimeApplicationStopped(string name, string path, object date, bool inFlash);

        int OnRealTimeApplicationUnloaded(string name, string path, object date, bool inFlash);
    }
}
