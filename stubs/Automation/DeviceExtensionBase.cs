// Stand-in for the host program: the base class of every device platform (DeviceExtensionBase)
// and of a platform's general settings (GeneralSettingsBase), as the host's automation library
// gives them to a plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using torneTec.Common.Automation;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Foundation.PlatformNodes;
using torneTec.PlatformManagement.Host;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// A platform backed by a device: creation, connection, properties, events and the calls the
    /// host makes on every platform. Derived platforms override what they handle themselves.
    /// </summary>
    public class DeviceExtensionBase : COMUsingPlatform, IPlatformObject, IPlatformProperties
    {
        private static int s_created;
        private IFeatureManager m_featureManager;
        private ConnectionState m_connectionState = ConnectionState.Disconnected;
        private PlatformCalibrationState m_calibrationState;
        private List<int> m_updates = new List<int>();
        protected object m_serviceProvider;
        protected IPlatformRegisterInfo m_RegisterInfo;

        public virtual bool Create(object featureManager, object configuration)
        {
            m_featureManager = featureManager as IFeatureManager;
            m_serviceProvider = featureManager;
            PoName = configuration as string ?? ProvidedPlatformType + "_" + (++s_created);
            PoExperimentName = PoName;
            CreateDevice();
            PoActive = true;
            return m_device != null;
        }

        protected virtual void CreateDevice()
        {
            Device device = new Device();
            device.PropertyChanged += name => OnSingleDevicePropertyChanged(name);
            m_device = device;
        }

        protected virtual Guid GetDeviceGuid() { return Guid.Empty; }

        protected virtual int GetSubModuleNumber() { return 0; }

        public virtual PlatformType ProvidedPlatformType { get { return PlatformType.Unknown; } }

        public virtual object[] ProvideWizardPages(WizardPurpose purpose, int commandID) { return null; }

        public virtual int OnMultipleDevicePropertiesChanged(ref string[] propertyNames)
        {
            foreach (string name in propertyNames)
                OnSingleDevicePropertyChanged(name);
            return 0;
        }

        public virtual int OnSingleDevicePropertyChanged(string propertyName) { return 0; }

        #region names and state
        public IFeatureManager FeatureManager { get { return m_featureManager; } }

        /// <summary>Whether the platform is active in the experiment: the device's Active property (1 or 0).</summary>
        public bool PoActive
        {
            get
            {
                object active;
                GetProperty(PlatformProperty.Active, out active);
                return active is int && (int)active != 0;
            }
            set { SetProperty(PlatformProperty.Active, value ? 1 : 0); }
        }

        public string Name { get { return PoName; } }

        public string UniqueName { get { return PoName; } }

        public virtual string TypeInternal { get { return ProvidedPlatformType.ToString(); } }

        public virtual string DisplayName { get { return PoName; } }

        public PlatformType Type { get { return ProvidedPlatformType; } }

        public bool IsAssignable { get { return IsAssignablePlatform(m_featureManager); } }

        /// <summary>A platform is assignable once the host has registered it.</summary>
        public bool IsAssignablePlatform(IFeatureManager featureManager)
        {
            return featureManager != null && m_RegisterInfo != null;
        }

        public ConnectionState ConnectionState { get { return m_connectionState; } }

        public Capabilities Capabilities { get; protected set; }

        public PlatformCalibrationState CalibrationState { get { return GetCalibrationState(); } }

        public PlatformProposedCalibrationState ProposedCalibrationState { get; protected set; }

        public MeasurementState MeasurementState { get; protected set; }

        public bool IsAutomated { get { return AutomationFlag.IsAutomated; } }

        public object ActiveVariableDescriptionInternal
        {
            get
            {
                _Device device = m_device as _Device;
                return device != null ? device.VariableDescription : null;
            }
        }

        public object ActiveVariableDescription { get { return ActiveVariableDescriptionInternal; } }

        public object VariableDescriptions
        {
            get { return ActiveVariableDescriptionInternal == null ? new object[0] : new object[] { ActiveVariableDescriptionInternal }; }
        }

        /// <summary>The update flags the platform reported to the host, in order.</summary>
        public List<int> Updates { get { return m_updates; } }

        public void Update(int flags)
        {
            m_updates.Add(flags);
        }
        #endregion

        #region connection
        public void Connect()
        {
            ConnectInternal();
        }

        protected virtual void ConnectInternal()
        {
            if (RdvAutomationConnect())
                m_connectionState = ConnectionState.Connected;
        }

        protected virtual bool RdvAutomationConnect()
        {
            Device device = m_device as Device;
            if (device == null)
                return false;
            device.Connected = true;
            return true;
        }

        public void Disconnect()
        {
            Device device = m_device as Device;
            if (device != null)
                device.Connected = false;
            m_connectionState = ConnectionState.Disconnected;
        }

        public void CheckDeviceStateDisconnected()
        {
            if (m_connectionState != ConnectionState.Disconnected)
                throw new COMException(PoName + " is connected: disconnect it first.");
        }

        /// <summary>Applies the platform's assignment: the host registers what it assigns.</summary>
        public void ApplyAssignment()
        {
            IPlatformAssignment assignment = this as IPlatformAssignment;
            if (assignment != null && assignment.AssignmentInfo != null)
                m_RegisterInfo = PlatformRegisterInfo.Create(assignment.AssignmentInfo);
        }
        #endregion

        #region real-time application
        public void LoadRealtimeApplication(string path)
        {
            INonControllableRTApplicationSupportingPlatform platform = this as INonControllableRTApplicationSupportingPlatform;
            if (platform != null)
                platform.LoadRTApplication(path, 0);
        }

        public void LoadRealTimeApplicationToFlash(string path)
        {
            INonControllableRTApplicationSupportingPlatform platform = this as INonControllableRTApplicationSupportingPlatform;
            if (platform != null)
                platform.LoadRTApplication(path, LoadOption.RT_APPLICATION_FLASH);
        }

        public void StopRTP()
        {
            IRTApplicationSupportingPlatform platform = this as IRTApplicationSupportingPlatform;
            if (platform != null)
                platform.StopRtp();
        }

        public void ClearCompleteFlash()
        {
            IFlashSupportingPlatform platform = this as IFlashSupportingPlatform;
            if (platform != null)
                platform.ClearFlash(default(FlashOption));
        }
        #endregion

        #region measurement and calibration
        public bool CanStartMeasurement() { return m_connectionState == ConnectionState.Connected && MeasurementState != MeasurementState.Running; }
        public bool CanStopMeasurement() { return MeasurementState == MeasurementState.Running; }

        public void StartMeasurement()
        {
            StartMeasurement("");
            MeasurementState = MeasurementState.Running;
        }

        public void StopMeasurement()
        {
            StopMeasurement("");
            MeasurementState = MeasurementState.Stopped;
        }

        public virtual void StartMeasurement(string rasterName) { }
        public virtual void StopMeasurement(string rasterName) { }
        public virtual void PreStartMeasurement(string rasterName) { }
        public virtual void PostStartMeasurement(object startTime, string rasterName) { }
        public virtual void FetchData() { }
        public virtual void Synchronize() { }

        public bool CanStartOnlineCalibration() { return m_connectionState == ConnectionState.Connected && GetCalibrationState() != PlatformCalibrationState.Online; }
        public bool CanStopOnlineCalibration() { return GetCalibrationState() == PlatformCalibrationState.Online; }

        public void StartOnlineCalibration()
        {
            StartCalibration();
            m_calibrationState = PlatformCalibrationState.Online;
        }

        public void StopOnlineCalibration()
        {
            StopCalibration();
            m_calibrationState = PlatformCalibrationState.Offline;
        }

        public virtual bool AddMemoryImage(int imageType, int sourceImage, out int imageId) { imageId = -1; return false; }
        public virtual void Download() { }
        public virtual void ExportMemoryImage(int imageId, string pathName, HexFileFormats format) { }
        public virtual int GetActiveMemoryImage() { return -1; }
        public virtual object GetMemoryImageAttribute(int imageId, int attribute) { return null; }
        public virtual int GetMemoryImageId(int imageType) { return -1; }
        public virtual bool LoadMemoryImage(int imageId, string pathName, HexFileFormats format) { return false; }
        public virtual bool RemoveMemoryImage(int imageId) { return false; }
        public virtual void StartCalibration() { }
        public virtual void StopCalibration() { }
        public virtual void Upload() { }
        public virtual void PredefinedOnlineTransition() { m_calibrationState = PlatformCalibrationState.Online; }
        public virtual bool VerifyCalibrationMemoryCmd(int command) { return m_connectionState == ConnectionState.Connected; }
        public virtual void ExecuteCalibrationMemoryCmd(int commandID, int pageType) { HandleStack(VerifyCalibrationMemoryCmd(commandID) ? 0 : 1); }
        public virtual PlatformCalibrationState GetCalibrationState() { return m_calibrationState; }
        #endregion

        #region events and errors
        public int FireEvent(EventHandler<EventArgs> handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
            return 0;
        }

        public int FireRealTimeEvent(EventHandler<RTPEventArgs> handler, string name, string path, object date, bool inFlash)
        {
            if (handler != null)
                handler(this, new RTPEventArgs(name, path, date, inFlash));
            return 0;
        }

        /// <summary>Raises a device return code other than 0 as a COMException.</summary>
        public void HandleStack(int returnCode)
        {
            if (returnCode != 0)
                throw new COMException(PoName + ": the device answered 0x" + returnCode.ToString("X8") + ".", returnCode);
        }
        #endregion

        #region platform objects, information and saving
        /// <summary>Finds the node of the platform's tree with the given name and type.</summary>
        public virtual object GetPlatformObjectByName(string name, string type)
        {
            foreach (object top in ((BasicForest<object>)PlatformTree.Forest).TopNodes)
            {
                object found = FindNode((PlatformNode<INavigatorNodes2>)top, name, type);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static object FindNode(PlatformNode<INavigatorNodes2> node, string name, string type)
        {
            if (node.Name == name && node.Type == type)
                return node;
            foreach (IPlatformNode child in node.Children)
            {
                object found = FindNode((PlatformNode<INavigatorNodes2>)child, name, type);
                if (found != null)
                    return found;
            }
            return null;
        }

        public virtual bool HasPlatformInformation(PlatformInformation information)
        {
            return GetPlatformInformation(information) != null;
        }

        public virtual object GetPlatformInformation(PlatformInformation information)
        {
            if (information == PlatformInformation.ActiveVariableDescription)
                return ActiveVariableDescriptionInternal;
            object value;
            GetDevicePropertyValue(information.ToString(), out value);
            return value;
        }

        /// <summary>Writes the device's properties as "name=value" lines.</summary>
        public virtual bool Serialize(object stream, object options)
        {
            IMpGroupSerialization serialization = m_device as IMpGroupSerialization;
            return serialization != null && serialization.SerializeStreamExt(stream, options) == 0;
        }

        /// <summary>Reads "name=value" lines back into the device's properties, each in the type it holds.</summary>
        public virtual bool Deserialize(object stream)
        {
            TextReader reader = stream is Stream ? new StreamReader((Stream)stream) : stream as TextReader;
            if (reader == null)
                return false;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    SetDevicePropertyValue(line.Substring(0, separator), LoadedValue(line.Substring(0, separator), line.Substring(separator + 1)));
            }
            return true;
        }

        /// <summary>A loaded text in the type the property holds now (an enum, an int, ...); text for a new one.</summary>
        private object LoadedValue(string name, string text)
        {
            object current;
            GetDevicePropertyValue(name, out current);
            if (current is Enum)
                return Enum.Parse(current.GetType(), text);
            if (current is IConvertible && !(current is string))
                return Convert.ChangeType(text, current.GetType());
            return text;
        }

        public virtual void SerializeHardware(XmlNode parentNode)
        {
            XmlNode name = parentNode.OwnerDocument.CreateElement("Name");
            name.InnerText = PoName;
            parentNode.AppendChild(name);
            XmlNode type = parentNode.OwnerDocument.CreateElement("Type");
            type.InnerText = TypeInternal;
            parentNode.AppendChild(type);
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Disconnect();
        }
    }

    /// <summary>The general settings every platform shows; kept in the platform's device.</summary>
    public class GeneralSettingsBase
    {
        public GeneralSettingsBase(DeviceExtensionBase deviceExtension)
        {
            DeviceExtension = deviceExtension;
        }

        public DeviceExtensionBase DeviceExtension { get; private set; }

        public ConnectionState ConnectionState { get { return DeviceExtension.ConnectionState; } }

        public virtual OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get
            {
                object value;
                DeviceExtension.GetDevicePropertyValue("StartOnlineCalibrationBehavior", out value);
                return value is OnlineCalibrationBehavior ? (OnlineCalibrationBehavior)value : default(OnlineCalibrationBehavior);
            }
            set
            {
                if (!SupportsStartOnlineCalibrationBehavior(value))
                    throw new COMException("The behavior " + value + " is not supported.");
                DeviceExtension.SetDevicePropertyValue("StartOnlineCalibrationBehavior", value);
            }
        }

        public bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
        {
            return Enum.IsDefined(typeof(OnlineCalibrationBehavior), behavior);
        }

        /// <summary>Offers the calibration behaviours the platform supports, and any defined value else.</summary>
        public bool IsValidEnumValue(string propertyName, Type enumType, object value)
        {
            if (enumType == typeof(OnlineCalibrationBehavior))
                return SupportsStartOnlineCalibrationBehavior((OnlineCalibrationBehavior)value);
            return Enum.IsDefined(enumType, value);
        }
    }
}
