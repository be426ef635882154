// Stand-in for the host program: the register infos of its platform objects library (what the host
// registers of a platform: type, port, connection, names, serial number and its children).
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;

namespace torneTec.PlatformManagement.PlatformObjects.RegisterInfo
{
    /// <summary>
    /// The registration of a platform; the host keeps it as a platform object of its own.
    /// </summary>
    public class RegisterInfoBase : IPlatformObject, IPlatformRegisterInfo
    {
        private Dictionary<string, object> m_configuration = new Dictionary<string, object>();
        private int m_portAddress;
        private InterfaceConnectionType m_connectionType;
        private string m_netClient;

        public virtual bool Create(object featureManager, object configuration)
        {
            IFeatureManager manager = featureManager as IFeatureManager;
            PlatformObjectAccessInt = manager != null ? manager.GetPlatformObjectAccess() as IPlatformObjectAccess : null;
            Name = configuration as string ?? Name;
            return true;
        }

        public IPlatformObjectAccess PlatformObjectAccessInt { get; private set; }

        public RegisterInfoBase Parent { get; set; }

        public virtual PlatformType Type { get { return PlatformType.Unknown; } }

        public IDictionary<string, object> Configuration { get { return m_configuration; } }

        public virtual IEnumerable<IPlatformRegisterInfo> Children { get { return new IPlatformRegisterInfo[0]; } }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string SerialNumber { get; set; }
        public string MACAddress { get; set; }
        public string BoardName { get; set; }
        public bool Active { get; set; }

        public virtual int PortAddress
        {
            get { return m_portAddress; }
            set { m_portAddress = value; }
        }

        public virtual InterfaceConnectionType ConnectionTypeInternal
        {
            get { return m_connectionType; }
            set { m_connectionType = value; }
        }

        public virtual string NetClientInternal
        {
            get { return m_netClient; }
            set { m_netClient = value; }
        }

        public InterfaceConnectionType ConnectionType
        {
            get { return ConnectionTypeInternal; }
            set { ConnectionTypeInternal = value; }
        }

        public string NetClient
        {
            get { return NetClientInternal; }
            set { NetClientInternal = value; }
        }

        public string IPAddress
        {
            get { return NetClientInternal; }
            set { NetClientInternal = value; }
        }

        public string ProcessorName
        {
            get
            {
                object name;
                return m_configuration.TryGetValue("ProcessorName", out name) ? name as string : null;
            }
            set { m_configuration["ProcessorName"] = value; }
        }

        string IPlatformRegisterInfo.PlatformType { get { return Type.ToString(); } }

        #region IPlatformObject
        string IPlatformObject.PoName { get { return Name; } }
        string IPlatformObject.PoExperimentName { get { return Name; } }
        object IPlatformObject.PoInternalInterfaces { get { return this; } }
        PlatformType IPlatformObject.ProvidedPlatformType { get { return Type; } }

        int IPlatformObject.GetProperty(PlatformProperty property, out object value)
        {
            return m_configuration.TryGetValue(property.ToString(), out value) ? 0 : 1;
        }

        int IPlatformObject.SetProperty(PlatformProperty property, object value)
        {
            m_configuration[property.ToString()] = value;
            return 0;
        }

        public void Dispose()
        {
        }
        #endregion
    }

    /// <summary>The register infos of a group's members.</summary>
    public class RegisterInfoCollection : IEnumerable<IPlatformRegisterInfo>
    {
        private List<IPlatformRegisterInfo> m_items = new List<IPlatformRegisterInfo>();

        public void Add(IPlatformObject registerInfo)
        {
            m_items.Add((IPlatformRegisterInfo)registerInfo);
        }

        public bool Contains(int portAddress)
        {
            return m_items.Exists(item => item.PortAddress == portAddress);
        }

        public bool Contains(string processorName)
        {
            return m_items.Exists(item =>
            {
                object name;
                return item.Configuration.TryGetValue("ProcessorName", out name)
                    && string.Equals(name as string, processorName, StringComparison.OrdinalIgnoreCase);
            });
        }

        public int Count { get { return m_items.Count; } }

        public IEnumerator<IPlatformRegisterInfo> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}

namespace torneTec.PlatformManagement.Foundation
{
    /// <summary>The register info of one platform, with its type kept as a string.</summary>
    public class PlatformRegisterInfo : RegisterInfoBase, IPlatformRegisterInfo
    {
        private List<IPlatformRegisterInfo> m_children = new List<IPlatformRegisterInfo>();

        public string PlatformType { get; set; }

        public override PlatformType Type
        {
            get
            {
                PlatformType type;
                return Enum.TryParse(PlatformType, out type) ? type : Automation.PlatformType.Unknown;
            }
        }

        public override IEnumerable<IPlatformRegisterInfo> Children { get { return m_children; } }

        /// <summary>The register info an assignment describes, with one child per sub-assignment.</summary>
        public static IPlatformRegisterInfo Create(IAssignmentInfo assignment)
        {
            PlatformRegisterInfo info = new PlatformRegisterInfo();
            info.Active = true;
            info.PlatformType = assignment.PlatformType.ToString();
            info.ConnectionType = assignment.ConnectionType;
            info.IPAddress = assignment.NetClient;
            info.PortAddress = assignment.PortAddress;
            info.SerialNumber = assignment.SerialNumber;
            info.MACAddress = assignment.MACAddress;
            info.BoardName = assignment.BoardName;
            if (assignment.ProcessorName != null)
                info.ProcessorName = assignment.ProcessorName;
            foreach (IAssignmentInfo child in assignment.Children)
                info.m_children.Add(Create(child));
            return info;
        }
    }
}
