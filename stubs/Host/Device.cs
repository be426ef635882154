// Stand-in for the host program: the boards' device layer (one device object per platform, with
// its property bag, its command channel, the group interfaces and the group-data connection point).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;

namespace torneTec.PlatformManagement.Host
{
    /// <summary>
    /// The device of one platform. Every call a platform makes is kept, so that the host (or a
    /// test) can see what reached the device.
    /// </summary>
    public class Device : IDeviceProperties, _Device, IMPDeviceGroup, IMPGroupMeasurement, IMPGroupCalibration,
        IMpGroupSerialization, IDeviceFlashManagement, IDeviceRealtimeApplication, IMPTopologyInformationSupport,
        IConnectionPointContainer
    {
        private Dictionary<string, object> m_properties = new Dictionary<string, object>();
        private Dictionary<string, object> m_members = new Dictionary<string, object>();
        private List<string> m_calls = new List<string>();
        private ConnectionPoint m_groupDataPoint;

        public Device()
        {
            m_properties["EnableTopologyCheck"] = 1;
            m_properties["AutoConfigurationEnabled"] = 0;
            m_properties["DeviceMembership"] = DeviceMembershipValue.NoMember;
            m_properties["MPSystemType"] = DeviceTypes.Unknown;
            m_groupDataPoint = new ConnectionPoint(this, typeof(IMPGroupDataSink).GUID);
            Topology = new TopologyInformation();
        }

        /// <summary>Raised after a property changed, with the property's name.</summary>
        public event Action<string> PropertyChanged;

        /// <summary>Every call that reached the device, as "Name:argument".</summary>
        public List<string> Calls { get { return m_calls; } }

        /// <summary>The return code the device answers its group calls with (0 = success).</summary>
        public int ResultCode { get; set; }

        /// <summary>When set, AddDevice fails with a COMException.</summary>
        public bool RefuseMembers { get; set; }

        public bool Connected { get; set; }

        public string LoadedApplication { get; private set; }

        public string FlashApplication { get; set; }

        public TopologyInformation Topology { get; private set; }

        public object VariableDescription { get; set; }

        public IDictionary<string, object> Members { get { return m_members; } }

        /// <summary>The sinks advised on the group-data connection point.</summary>
        public IEnumerable<object> GroupDataSinks { get { return m_groupDataPoint.Sinks; } }

        private int Record(string call)
        {
            m_calls.Add(call);
            return ResultCode;
        }

        #region IDeviceProperties
        public int GetProperty(string name, out object value)
        {
            return m_properties.TryGetValue(name, out value) ? 0 : 1;
        }

        public int SetProperty(string name, object value)
        {
            m_properties[name] = value;
            if (PropertyChanged != null)
                PropertyChanged(name);
            return 0;
        }
        #endregion

        public int ExecuteCommand(int cmd, ref object a, ref object b, ref object c, ref object d)
        {
            if (cmd == 517)
                m_members.Clear();
            return Record("ExecuteCommand:" + cmd);
        }

        #region IMPDeviceGroup
        public int AddDevice(string name, object device)
        {
            if (RefuseMembers)
                throw new COMException("The device group refused the member " + name + ".", unchecked((int)0x80004005));
            m_members[name ?? ""] = device;
            SetProperty("DeviceMembership", DeviceMembershipValue.Standalone);
            return Record("AddDevice:" + name);
        }

        public int RemoveDeviceByReference(object device)
        {
            foreach (KeyValuePair<string, object> member in m_members)
            {
                if (ReferenceEquals(member.Value, device))
                {
                    m_members.Remove(member.Key);
                    return Record("RemoveDevice:" + member.Key);
                }
            }
            throw new COMException("The device is no member of the group.", unchecked((int)0x80070490));
        }
        #endregion

        #region measurement, calibration, serialization
        public int StartMeasurement(string raster) { return Record("StartMeasurement:" + raster); }
        public int StopMeasurement(string raster) { return Record("StopMeasurement:" + raster); }
        public int PreStartMeasurement(string raster) { return Record("PreStartMeasurement:" + raster); }
        public int PostStartMeasurement(object startTime, string raster) { return Record("PostStartMeasurement:" + raster); }
        public int FetchData() { return Record("FetchData"); }
        public int Synchronize() { return Record("Synchronize"); }
        public int Download() { return Record("Download"); }
        public int StartOnlineCalibration() { return Record("StartOnlineCalibration"); }
        public int StopOnlineCalibration() { return Record("StopOnlineCalibration"); }
        public int Upload() { return Record("Upload"); }

        /// <summary>Writes the property bag as "name=value" lines to a Stream or TextWriter.</summary>
        public int SerializeStreamExt(object stream, object options)
        {
            TextWriter writer = stream is Stream ? new StreamWriter((Stream)stream) : stream as TextWriter;
            if (writer == null)
                return unchecked((int)0x80070057);
            foreach (KeyValuePair<string, object> property in m_properties)
                writer.WriteLine(property.Key + "=" + property.Value);
            writer.Flush();
            return Record("Serialize");
        }
        #endregion

        #region real-time application
        public int LoadRealtimeApplicationToFlash(string path)
        {
            int result = Record("LoadToFlash:" + path);
            if (result == 0)
                FlashApplication = LoadedApplication = path;
            return result;
        }

        public int LoadRealtimeApplication(string path)
        {
            int result = Record("Load:" + path);
            if (result == 0)
                LoadedApplication = path;
            return result;
        }

        public int StopRTP()
        {
            return Record("StopRTP");
        }
        #endregion

        public int get_TopologyInformation(out IMPTopologyInformation info)
        {
            info = Topology;
            return 0;
        }

        #region IConnectionPointContainer
        /// <summary>
        /// This gives back null instead of an enumerator, unlike a COM IConnectionPointContainer. A
        /// real container hands out an enumerator over its connection points. Here, the group-data
        /// point can be reached only through FindConnectionPoint.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            ppEnum = null;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // For an interface it does not know, this stub sets null and returns normally. A real
            // COM container answers CONNECT_E_NOCONNECTION there, which .NET interop raises as a
            // COMException.
            ppCP = riid == m_groupDataPoint.Iid ? m_groupDataPoint : null;
        }
        #endregion

        /// <summary>A connection point that keeps its sinks by cookie.</summary>
        private class ConnectionPoint : IConnectionPoint
        {
            private Dictionary<int, object> m_sinks = new Dictionary<int, object>();
            private int m_nextCookie = 1;
            private IConnectionPointContainer m_container;

            public ConnectionPoint(IConnectionPointContainer container, Guid iid)
            {
                m_container = container;
                Iid = iid;
            }

            public Guid Iid { get; private set; }

            public IEnumerable<object> Sinks { get { return m_sinks.Values; } }

            /// <summary>
            /// A COM connection point queries the sink for its outgoing interface and fails with
            /// CONNECT_E_CANNOTCONNECT if the sink lacks it. This stub stores any object under the
            /// next cookie, null included.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = m_nextCookie++;
                m_sinks[pdwCookie] = pUnkSink;
            }

            /// <summary>
            /// An unknown cookie is ignored here. A COM connection point answers it with
            /// CONNECT_E_NOCONNECTION, which interop raises as a COMException.
            /// </summary>
            public void Unadvise(int dwCookie)
            {
                m_sinks.Remove(dwCookie);
            }

            public void EnumConnections(out IEnumConnections ppEnum)
            {
                // This gives null without an error. A COM connection point either returns an
                // enumerator over its advised sinks or fails with E_NOTIMPL.
                ppEnum = null;
            }

            public void GetConnectionInterface(out Guid pIID)
            {
                pIID = Iid;
            }

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
            {
                ppCPC = m_container;
            }
        }
    }

    /// <summary>
    /// The Gigalink topology the device reports: which port of which member meets which port of
    /// another. Each device is known by its name and a serial number.
    /// </summary>
    public class TopologyInformation : IMPTopologyInformation
    {
        private Dictionary<string, TopologyData> m_devices = new Dictionary<string, TopologyData>();

        private TopologyData DeviceData(string deviceName)
        {
            TopologyData data;
            if (!m_devices.TryGetValue(deviceName, out data))
            {
                data = new TopologyData(m_devices.Count + 1);
                m_devices[deviceName] = data;
            }
            return data;
        }

        /// <summary>Links port portA of deviceA with port portB of deviceB.</summary>
        public void Link(string deviceA, int portA, string deviceB, int portB)
        {
            TopologyData a = DeviceData(deviceA);
            TopologyData b = DeviceData(deviceB);
            a.Ports[portA] = new int[] { portB, b.SerialNumber };
            b.Ports[portB] = new int[] { portA, a.SerialNumber };
        }

        public int find_ItemByDeviceName(string deviceName, out IMPTopologyData data)
        {
            TopologyData found;
            m_devices.TryGetValue(deviceName ?? "", out found);
            data = found;
            return found != null ? 0 : 1;
        }

        public int get_DeviceNameBySerialNumber(int serialNumber, out string deviceName)
        {
            deviceName = null;
            foreach (KeyValuePair<string, TopologyData> device in m_devices)
            {
                if (device.Value.SerialNumber == serialNumber)
                    deviceName = device.Key;
            }
            return deviceName != null ? 0 : 1;
        }

        private class TopologyData : IMPTopologyData
        {
            public TopologyData(int serialNumber)
            {
                SerialNumber = serialNumber;
            }

            public int SerialNumber { get; private set; }

            /// <summary>Port → { foreign port, foreign serial number }.</summary>
            public Dictionary<int, int[]> Ports = new Dictionary<int, int[]>();

            public int get_TopologyEntry(int port, out int foreignPort, out int serialNumber, out int foreignType, out int state)
            {
                int[] entry;
                bool linked = Ports.TryGetValue(port, out entry);
                foreignPort = linked ? entry[0] : 0;
                serialNumber = linked ? entry[1] : 0;
                foreignType = 0;
                state = linked ? 1 : 0;
                return 0;
            }
        }
    }
}
