/*
 * Exposes a multiprocessor platform as a group of member platforms held in an
 * MPPlatformCollection, serving both COM automation clients and the platform-management framework
 * through many interfaces. Automation members pass through m_STAInvoker and an AutomationFlag
 * scope before reaching shared implementations, so SetProcessorName validates only for automation
 * callers. The device calls back through the IMPGroupDataSink connection point, which CreateDevice
 * advises and Dispose unadvises, to add, remove, hide and rename members. Collection insert and
 * remove events then update the device group and re-raise member connection events from this
 * object. AssignmentInfo prefers the stored configuration, then register info, then the live
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using torneTec.Common.Automation;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.ServiceProviderInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Dialogs;
using torneTec.PlatformManagement.Dialogs.Controls;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Foundation.PlatformNodes;
using torneTec.PlatformManagement.Foundation.SpecializedPlatformNotifications;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.PlatformDetector;
using torneTec.PlatformObjects.RDV.Resources;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using IAssignmentInfo = torneTec.InterfaceDefinitions.PlatformManagement.Assignment.IAssignmentInfo;
using IPlatformObject = torneTec.InterfaceDefinitions.PlatformManagement.IPlatformObject;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// ClassInterface(ClassInterfaceType.AutoDispatch) is used for late binding
    /// ComDefaultInterface(typeof(IPmMultiProcessorPlatform)) is used for early binding
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ConfigureAttribute(false)]
    [ComDefaultInterface(typeof(IPmMultiProcessorPlatform))]
    [ComVisible(true)]
    public sealed class MPPlatform : DeviceExtensionBase,
                                 IPmMultiProcessorPlatform,    // Automation interface of [torneTec.PlatformManagement]
                                 IPlatformGroup,
                                 IMPGroupDataSink,             // Events
                                 IPlatformGroupEvents,
                                 IMPConfiguration,             // Properties and Methods to support MPPlatformGroup
                                 IConnectionEvents,
                                 IConnectionDeviceEvents,
                                 ICalibrationEvents,
                                 ICalibrationDeviceEvents,
                                 IRTPEvents,
                                 IRTPDeviceEvents,
                                 IMeasurementEvents,
                                 IMeasurementDeviceEvents,
                                 IPlatformRegister,
                                 IPlatformAssignment,
                                 IFlashSupportingPlatform,
                                 INonControllableRTApplicationSupportingPlatform,
                                 IRTApplicationSupportingPlatform,
                                 IMultiprocessorPlatform,
                                 ICommonPlatform
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MPPlatform()
        {
            // With no stored configuration, the AssignmentInfo getter derives a value from
            // register info or from the members until something sets one.
            m_AssignmentInfoCurrentConfig = null;
        }

        /// <summary>
        /// Builds a fresh MP assignment before connecting. The topology flag comes from the
        /// platform property, and each member with an experiment name adds a clone of its own
        /// assignment. The group copies connection type and net client from the first such member.
        /// The result is stored through SetAssignmentInfo, and only after that does the base
        /// connect run.
        /// </summary>
        protected override bool RdvAutomationConnect()
        {
            MPAssignmentInfo mpAssignment = new MPAssignmentInfo();
            object topologyCheckValue;
            MpExtensionHelpers.GetPlatformPropertyValue(this, PlatformPropertyNames.EnableTopologyCheck, out topologyCheckValue);
            // Unboxing to int needs the property to come back as a boxed int; nonzero means
            // enabled, so 1 gives true and 0 gives false.
            mpAssignment.TopologyCheck = (int)topologyCheckValue != 0;

            foreach (IPlatformObject member in Platforms)
            {
                // Members with no experiment name are skipped, so the assignment can hold fewer
                // children than Platforms has members.
                if (!string.IsNullOrEmpty(member.PoExperimentName))
                {
                    // Cloning keeps later edits to the group assignment off the member's own
                    // AssignmentInfo object. The chain needs each member to implement
                    // IPlatformAssignment and its assignment to implement ICloneable.
                    IAssignmentInfo memberAssignment = ((ICloneable)(member as IPlatformAssignment).AssignmentInfo).Clone() as IAssignmentInfo;
                    mpAssignment.Add(memberAssignment);
                }
            }

            // When no member qualified, FirstOrDefault yields null and the group's connection type
            // and net client keep their MPAssignmentInfo defaults.
            IAssignmentInfo firstMember = mpAssignment.Children.FirstOrDefault();
            if (firstMember != null)
            {
                mpAssignment.ConnectionType = firstMember.ConnectionType;
                mpAssignment.NetClient = firstMember.NetClient;
            }
            SetAssignmentInfo(mpAssignment);
            return base.RdvAutomationConnect();
        }

        /// <summary>
        /// After the base creates the device, this object registers itself as the device's
        /// IMPGroupDataSink through the COM connection-point protocol. It then starts listening to
        /// member insertions and removals. The cookie from Advise is the one Dispose later passes
        /// to Unadvise.
        /// </summary>
        protected override void CreateDevice()
        {
            base.CreateDevice();
            Guid uidGroupDataSink = typeof(IMPGroupDataSink).GUID;

            // A device that is not a connection-point container skips the advise step, but the
            // collection handlers below are still attached.
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = this.Device as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
            if (null != cpc)
            {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint cp;
                // The sink's connection point is looked up by interface GUID; if the device
                // returns no point, Advise is skipped and the cookie stays unset.
                cpc.FindConnectionPoint(ref uidGroupDataSink, out cp);

                if (null != cp)
                    cp.Advise(this, out m_groupDataSinkCookie);
            }
            // These two handlers keep the device group and the member event subscriptions in step
            // with the collection. Reading Platforms here also creates m_MPPlatformCollection if
            // it does not exist yet.
            Platforms.PlatformInserted += new EventHandler<CollectionEventArgs>(OnPlatformInserted);
            Platforms.PlatformRemoved += new EventHandler<CollectionEventArgs>(OnPlatformRemoved);
        }

        /// <summary>
        /// Subscribes to project-closed and experiment-closed notifications from the feature
        /// manager after base creation. Dispose removes the same two handlers. The base result is
        /// returned whether or not the feature exists.
        /// </summary>
        public override bool Create(object featureManager, object configuration)
        {
            bool result = base.Create(featureManager, configuration);
            // A missing feature gives null and skips the subscription. A feature of another type
            // makes the direct cast throw InvalidCastException.
            IProjectExperimentSupportEvents projExpEvts = (IProjectExperimentSupportEvents)FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderProjectExperimentSupport);
            if (projExpEvts != null)
            {
                projExpEvts.OnExperimentClosed += new ProjectExperimentEventHandler(ProjExpEvents_OnExperimentClosed);
                projExpEvts.OnProjectClosed += new ProjectExperimentEventHandler(ProjExpEvents_OnProjectClosed);
            }
            return result;
        }

        /// <summary>
        /// When the project closes, the shadow member list is always emptied and the device is sent
        /// command 517, the same command used on experiment close.
        /// </summary>
        private void ProjExpEvents_OnProjectClosed(object sender, ProjectExperimentEventArgs e)
        {
            _Device device = this.PoInternalInterfaces as _Device;
            if (device != null)
            {
                m_MPPlatformCollection.ShadowPlatforms.Clear();
                // One placeholder object fills all four ref parameters, and none of the outputs is
                // read afterwards.
                object dummy = new object();
                device.ExecuteCommand(517, ref dummy, ref dummy, ref dummy, ref dummy);
            }
        }

        /// <summary>
        /// Unlike project close, this clears the shadow list and sends the command only when this
        /// platform's membership is NoMember or Standalone. Any other membership value leaves both
        /// untouched.
        /// </summary>
        private void ProjExpEvents_OnExperimentClosed(object sender, ProjectExperimentEventArgs e)
        {
            _Device device = this.PoInternalInterfaces as _Device;
            if (device != null)
            {
                object membership;
                this.GetProperty(PlatformProperty.DeviceMembership, out membership);
                // The property must hold a boxed DeviceMembershipValue, or a boxed value of its
                // underlying type, for this unboxing cast to work.
                DeviceMembershipValue membershipValue = (DeviceMembershipValue)membership;
                if (membershipValue == DeviceMembershipValue.NoMember || membershipValue == DeviceMembershipValue.Standalone)
                {
                    m_MPPlatformCollection.ShadowPlatforms.Clear();
                    object dummy = new object();
                    device.ExecuteCommand(517, ref dummy, ref dummy, ref dummy, ref dummy);
                }
            }
        }

        #region COMDevicePlatform implementation
        /// <summary>
        /// Gets the device guid.
        /// </summary>
        /// <returns>The GUId of the device.</returns>
        protected override Guid GetDeviceGuid()
        {
            // Every instance reports the same static GUID field as its device GUID.
            return m_DeviceGuid;
        }
        /// <summary>
        /// Gets the module number.
        /// </summary>
        /// <returns>The number of the device.</returns>
        protected override int GetSubModuleNumber()
        {
            // Every instance reports the same static number, 300. AppendNodesToPlatform also
            // writes this number into each MEMBER node's SubModuleNumber tag.
            return m_siSubModuleNumber;
        }

        #region Activation Methods: STA Invoker
        /// <summary>
        /// Each automation member in this region follows one pattern. When m_STAInvoker reports
        /// InvokeRequired, a delegate to this same explicit interface member is built and run
        /// through the invoker. Otherwise the shared implementation runs inside an
        /// AutomationFlag(true) scope. The re-entered call has to see InvokeRequired as false, or
        /// it would route through the invoker again.
        /// </summary>
        IPmMultiprocessorGeneralSettings IPmMultiProcessorPlatform.GeneralSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string names this explicit interface accessor exactly as reflection sees
                    // it. If the interface, its namespace or the property is renamed without
                    // updating the string, CreateDelegate throws ArgumentException at runtime
                    // rather than failing the build.
                    STAInvoker.STACallWrapper<IPmMultiprocessorGeneralSettings> call = (STAInvoker.STACallWrapper<IPmMultiprocessorGeneralSettings>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmMultiprocessorGeneralSettings>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_GeneralSettings");
                    return m_STAInvoker.Call<IPmMultiprocessorGeneralSettings>(call);
                }
                // The flag scope marks the call as coming from automation, and it lasts only until
                // the using block ends. SetProcessorName reads AutomationFlag.IsAutomated to
                // decide whether to validate.
                using (new AutomationFlag(true))
                {
                    // Each read yields a new MPGeneralSettings wrapper around this platform.
                    return GeneralSettings;
                }
            }
        }

        int IPmMultiProcessorPlatform.MultiprocessorType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_MultiprocessorType");
                    return m_STAInvoker.Call<int>(call);
                }
                using (new AutomationFlag(true))
                {
                    // This is the first member's ProvidedPlatformType as an int, or Unknown when
                    // the collection is empty.
                    return MultiprocessorType;
                }
            }
        }

        object IPmMultiProcessorPlatform.ActiveVariableDescription
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> call = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_ActiveVariableDescription");
                    return m_STAInvoker.Call<object>(call);
                }
                using (new AutomationFlag(true))
                {
                    return ActiveVariableDescription;
                }
            }
        }

        object IPmMultiProcessorPlatform.VariableDescriptions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> call = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_VariableDescriptions");
                    return m_STAInvoker.Call<object>(call);
                }
                using (new AutomationFlag(true))
                {
                    return VariableDescriptions;
                }
            }
        }

        IPmPlatforms IPmMultiProcessorPlatform.Platforms
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmPlatforms> call = (STAInvoker.STACallWrapper<IPmPlatforms>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmPlatforms>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_Platforms");
                    return m_STAInvoker.Call<IPmPlatforms>(call);
                }
                using (new AutomationFlag(true))
                {
                    // The 'as' cast returns null, rather than throwing, if the collection does not
                    // implement IPmPlatforms.
                    return Platforms as IPmPlatforms;
                }
            }
        }

        string IPmMultiProcessorPlatform.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_Name");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return base.Name;
                }
            }
        }

        string IPmMultiProcessorPlatform.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_DisplayName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    // This resolves to the DisplayName override below, which only passes through
                    // to the base value.
                    return DisplayName;
                }
            }
        }

        string IPmMultiProcessorPlatform.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_UniqueName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return UniqueName;
                }
            }
        }

        bool IPmMultiProcessorPlatform.IsAssignable
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_IsAssignable");
                    return m_STAInvoker.Call<bool>(call);
                }
                using (new AutomationFlag(true))
                {
                    return base.IsAssignable;
                }
            }
        }

        ConnectionState IPmMultiProcessorPlatform.ConnectionState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ConnectionState> call = (STAInvoker.STACallWrapper<ConnectionState>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<ConnectionState>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_ConnectionState");
                    return m_STAInvoker.Call<ConnectionState>(call);
                }
                using (new AutomationFlag(true))
                {
                    return base.ConnectionState;
                }
            }
        }

        Capabilities IPmMultiProcessorPlatform.Capabilities
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Capabilities> call = (STAInvoker.STACallWrapper<Capabilities>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<Capabilities>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_Capabilities");
                    return m_STAInvoker.Call<Capabilities>(call);
                }
                using (new AutomationFlag(true))
                {
                    return base.Capabilities;
                }
            }
        }

        PlatformType IPmMultiProcessorPlatform.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformType> call = (STAInvoker.STACallWrapper<PlatformType>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<PlatformType>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_Type");
                    return m_STAInvoker.Call<PlatformType>(call);
                }
                using (new AutomationFlag(true))
                {
                    // This reads base.Type. ProvidedPlatformType, which is fixed at
                    // MultiProcessor, is a separate member.
                    return base.Type;
                }
            }
        }

        PlatformCalibrationState IPmMultiProcessorPlatform.CalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformCalibrationState> call = (STAInvoker.STACallWrapper<PlatformCalibrationState>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<PlatformCalibrationState>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_CalibrationState");
                    return m_STAInvoker.Call<PlatformCalibrationState>(call);
                }
                using (new AutomationFlag(true))
                {
                    return CalibrationState;
                }
            }
        }

        PlatformProposedCalibrationState IPmMultiProcessorPlatform.ProposedCalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformProposedCalibrationState> call = (STAInvoker.STACallWrapper<PlatformProposedCalibrationState>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<PlatformProposedCalibrationState>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_ProposedCalibrationState");
                    return m_STAInvoker.Call<PlatformProposedCalibrationState>(call);
                }
                using (new AutomationFlag(true))
                {
                    return base.ProposedCalibrationState;
                }
            }
        }

        MeasurementState IPmMultiProcessorPlatform.MeasurementState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<MeasurementState> call = (STAInvoker.STACallWrapper<MeasurementState>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<MeasurementState>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_MeasurementState");
                    return m_STAInvoker.Call<MeasurementState>(call);
                }
                using (new AutomationFlag(true))
                {
                    return base.MeasurementState;
                }
            }
        }

        IPmRealTimeApplication IPmMultiProcessorPlatform.RealTimeApplication
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmRealTimeApplication> call = (STAInvoker.STACallWrapper<IPmRealTimeApplication>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmRealTimeApplication>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.get_RealTimeApplication");
                    return m_STAInvoker.Call<IPmRealTimeApplication>(call);
                }
                using (new AutomationFlag(true))
                {
                    // The RealTimeApplication property in this class always returns null, so
                    // automation clients also get null here.
                    return RealTimeApplication;
                }
            }
        }

        /// <summary>
        /// The index is an object so that a member can be addressed by name or by integer position.
        /// The two-argument wrapper carries it unchanged into the re-entered call.
        /// </summary>
        string IPmMultiProcessorPlatform.GetProcessorName(object index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string, object> call = (STAInvoker.STACallWrapper<string, object>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<string, object>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.GetProcessorName");
                return m_STAInvoker.Call<string, object>(call, index);
            }
            using (new AutomationFlag(true))
            {
                return GetProcessorName(index);
            }
        }

        void IPmMultiProcessorPlatform.SetProcessorName(object index, string processorName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid<object, string> call = (STAInvoker.STACallWrapperVoid<object, string>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<object, string>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.SetProcessorName");
                m_STAInvoker.Call<object, string>(call, index, processorName);
                return;
            }
            // Because SetProcessorName runs inside this flag scope, it applies its
            // variable-description, validity and uniqueness checks and throws COMException when
            // one fails.
            using (new AutomationFlag(true))
            {
                SetProcessorName(index, processorName);
            }
        }

        void IPmMultiProcessorPlatform.Connect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid call = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.Connect");
                m_STAInvoker.Call(call);
                return;
            }
            using (new AutomationFlag(true))
            {
                base.Connect();
            }
        }

        void IPmMultiProcessorPlatform.Disconnect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid call = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.Disconnect");
                m_STAInvoker.Call(call);
                return;
            }
            using (new AutomationFlag(true))
            {
                base.Disconnect();
            }
        }

        void IPmMultiProcessorPlatform.ClearCompleteFlash()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid call = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.ClearCompleteFlash");
                m_STAInvoker.Call(call);
                return;
            }
            using (new AutomationFlag(true))
            {
                // This calls the base implementation, not this class's
                // IFlashSupportingPlatform.ClearFlash, which loops over the members.
                base.ClearCompleteFlash();
            }
        }

        void IPmMultiProcessorPlatform.LoadRealTimeApplicationToFlash(string ApplicationFullPath)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid<string> call = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.LoadRealTimeApplicationToFlash");
                m_STAInvoker.Call<string>(call, ApplicationFullPath);
                return;
            }
            using (new AutomationFlag(true))
            {
                // This uses the base flash load, not LoadRTApplication below with the flash option
                // set.
                base.LoadRealTimeApplicationToFlash(ApplicationFullPath);
            }
        }

        void IPmMultiProcessorPlatform.LoadRealtimeApplication(string ApplicationFullPath)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid<string> call = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.LoadRealtimeApplication");
                m_STAInvoker.Call<string>(call, ApplicationFullPath);
                return;
            }
            using (new AutomationFlag(true))
            {
                base.LoadRealtimeApplication(ApplicationFullPath);
            }
        }

        void IPmMultiProcessorPlatform.StopRTP()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid call = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmMultiProcessorPlatform.StopRTP");
                m_STAInvoker.Call(call);
                return;
            }
            using (new AutomationFlag(true))
            {
                // This calls base.StopRTP, which is separate from the public StopRtp below;
                // StopRtp calls the device directly and throws when the interface is absent.
                base.StopRTP();
            }
        }
        #endregion STA Invoker

        /// <summary>
        /// The measurement and online-calibration members from here on use neither the STA invoker
        /// nor the AutomationFlag scope; they call the base directly on the caller's thread.
        /// </summary>
        bool IPmMultiProcessorPlatform.CanStartMeasurement()
        {
            return base.CanStartMeasurement();
        }

        bool IPmMultiProcessorPlatform.CanStopMeasurement()
        {
            return base.CanStopMeasurement();
        }

        void IPmMultiProcessorPlatform.StartMeasurement()
        {
            base.StartMeasurement();
        }

        void IPmMultiProcessorPlatform.StopMeasurement()
        {
            base.StopMeasurement();
        }

        bool IPmMultiProcessorPlatform.CanStartOnlineCalibration()
        {
            return base.CanStartOnlineCalibration();
        }

        bool IPmMultiProcessorPlatform.CanStopOnlineCalibration()
        {
            return base.CanStopOnlineCalibration();
        }

        void IPmMultiProcessorPlatform.StartOnlineCalibration()
        {
            base.StartOnlineCalibration();
        }

        void IPmMultiProcessorPlatform.StopOnlineCalibration()
        {
            base.StopOnlineCalibration();
        }
		#endregion COMDevicePlatform implementation
        [Browsable(false)]
        public override PlatformType ProvidedPlatformType
        {
            get
            {
                // This is fixed at MultiProcessor whatever the members are. MultiprocessorType
                // reports the members' type instead.
                return PlatformType.MultiProcessor;
            }
        }
        #region RDV specific Implementations
        #region Platform Manager stuff

        #region Realtime Application
        [Browsable(false)]
        [LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_REALTIME_APPLICATION", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDescriptionAttribute("IDS_DESCRIPTION_REALTIME_APPLICATION", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [HelpIDAttribute(50384905)]
        public IPmRealTimeApplication RealTimeApplication
        {
            // This always returns null. Loading goes through LoadRTApplication, which creates its
            // own RealTimeApplication object.
            get { return null; }
        }
        #endregion
        #region General Settings
        [LocalizableCategoryAttribute("IDS_CATEGORY_GENERAL_SETTINGS", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", -10000)]
        public IPmMultiprocessorGeneralSettings GeneralSettings
        {
            get
            {
                // Settings are not cached: each read wraps this platform anew. AssignmentInfo and
                // AppendSpecialMpTags both read EnableTopologyCheck through this property.
                return new MPGeneralSettings(this);
            }
        }
        #endregion


        #region IProvideWizard Members
        /// <summary>
        /// Only the NewPlatform purpose yields pages. Element 0 is the configuration control and
        /// element 1 is this platform, and any other purpose returns null. commandID is not read.
        /// </summary>
        public override object[] ProvideWizardPages(WizardPurpose purpose, int commandID)
        {
            if (purpose == WizardPurpose.NewPlatform)
            {
                object[] returnArray = new object[2];
                ConfigureMultiprocessorControl control = new ConfigureMultiprocessorControl();
                ConfigureMultiProcControlModel model = new ConfigureMultiProcControlModel(this, FeatureManager);
                // The controller is constructed with this platform, the control, the model and the
                // feature manager. This method keeps no reference to it.
                ConfigureMulitiProcControlController controller = new ConfigureMulitiProcControlController(this, control, model, FeatureManager);
                returnArray[0] = control;
                returnArray[1] = this;

                return returnArray;
            }
            return null;
        }
        #endregion
        #endregion
        #region MP Object Model
        #region TopologyDataList
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [CategoryAttribute("Gigalink Topology")]
        public MPTopologyGridList TopologyDataList
        {
            get
            {
                // When the device lacks topology support, topologyInformation stays null and the
                // grid list is still built with it.
                torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformationSupport mptopSupport = this.Device as torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformationSupport;
                torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformation topologyInformation = null;
                if (mptopSupport != null)
                    mptopSupport.get_TopologyInformation(out topologyInformation);
                // The list handed out last is kept, so that a refresh reaches the list the grid shows.
                return m_TopologyDataList = new MPTopologyGridList(this, topologyInformation);
            }
        }
        #endregion
        #region Platforms
        [Browsable(false)]
        public IPlatformObjectGroup Platforms
        {
            get
            {
                // The collection is created on first read. Members that use m_MPPlatformCollection
                // directly therefore depend on Platforms having been read earlier, which
                // CreateDevice does when it attaches the collection events.
                if (m_MPPlatformCollection == null)
                    m_MPPlatformCollection = new MPPlatformCollection(this);
                return m_MPPlatformCollection;
            }
        }
        #endregion
        #region IPmPLatformGroup
        bool IPlatformGroup.ContainsChild(string childsName)
        {
            // Only the visible collection is searched, so shadow members are not found here,
            // unlike in GetChild.
            return Platforms.ContainsKey(childsName);
        }

        IPlatformObject IPlatformGroup.GetChild(string childsName)
        {
            // The visible collection is searched by key first. If that fails, the shadow list is
            // searched by PoExperimentName, which is a different field from the key.
            if (Platforms.ContainsKey(childsName))
                return Platforms.Item(childsName);

            return ((MPPlatformCollection)Platforms).ShadowPlatforms.Find(
                delegate(IPlatformObject x) { return x.PoExperimentName == childsName; });
        }

        IPlatformObject[] IPlatformGroup.GetChildren()
        {
            // The parameterless form returns only the visible members.
            return ((IPlatformGroup)this).GetChildren(ChildrenSelection.DefaultOnes);
        }

        IPlatformObject[] IPlatformGroup.GetChildren(ChildrenSelection selector)
        {
            // A selector value the switch does not handle produces an empty array.
            List<IPlatformObject> childs = new List<IPlatformObject>();
            switch (selector)
            {
                case ChildrenSelection.DefaultOnes:
                    {
                        foreach (IPlatformObject obj in Platforms)
                            childs.Add(obj);
                        break;
                    }
                case ChildrenSelection.ExistingOnes:
                    {
                        foreach (IPlatformObject obj in ((MPPlatformCollection)Platforms).ShadowPlatforms)
                            childs.Add(obj);
                        break;
                    }
                case ChildrenSelection.All:
                    {
                        // For All, the visible members come first, followed by the shadow members,
                        // each group in its own list order.
                        childs.AddRange(((IPlatformGroup)this).GetChildren(ChildrenSelection.DefaultOnes));
                        childs.AddRange(((IPlatformGroup)this).GetChildren(ChildrenSelection.ExistingOnes));
                        break;
                    }
            }
            return childs.ToArray();
        }
        #endregion
        #region hide MP device stuff
        /// <summary>
        /// Intercepts the method call by the base class, because we don't want to have any
        /// properties interpreted here.
        /// </summary>
        /// <param name="propertyNames">reference must be there for correct interop</param>
        /// <returns>performs nothing, always returns 0</returns>
        public override int OnMultipleDevicePropertiesChanged(ref string[] propertyNames)
        {
            return 0;
        }
        /// <summary>
        /// Intercepts the method call by the base class, because we don't want to have any
        /// properties interpreted here.
        /// </summary>
        /// <param name="propertyName">the name of the device property</param>
        /// <returns>Always returns 0</returns>
        public override int OnSingleDevicePropertyChanged(string propertyName)
        {
            // Only a change to GigalinkConnectionStatus has any effect, and only once
            // TopologyDataList has been read, because that read sets m_TopologyDataList. Every
            // other property name is ignored and 0 is returned.
            if ("GigalinkConnectionStatus" == propertyName && m_TopologyDataList != null)
            {
                m_TopologyDataList.RefreshList();
            }
            return 0;
        }
        #endregion
        #region IMPGroupDataSink Members
        int IMPGroupDataSink.CreateNamedPlatform(int platformType, string platformName)
        {
            // This creates nothing and returns a fixed nonzero code, while the other sink methods
            // return 0.
            return unchecked((int)0x80004001);
        }

        int IMPGroupDataSink.CreatePlatform(int deviceType, out string platformName)
        {
            // This hands back an empty name and returns 0 without creating a platform.
            platformName = "";
            return 0;
        }

        int IMPGroupDataSink.RemoveAllPlatforms()
        {
            // Removal goes through the collection, whose PlatformRemoved event this class handles
            // in OnPlatformRemoved.
            Platforms.RemoveAll();
            return 0;
        }

        int IMPGroupDataSink.RemovePlatform(string platformName)
        {
            Platforms.Remove(platformName);
            return 0;
        }

        /// <summary>
        /// The platform is first registered as hidden under its PoName with the platform-object
        /// access feature, then inserted into the collection. OnPlatformInserted handles the
        /// collection's PlatformInserted event. RemoveHiddenPlatform undoes the hidden registration
        /// by the same name.
        /// </summary>
        int IMPGroupDataSink.AddPlatform(object platform)
        {
            if (platform != null)
            {
                IPlatformObject platformObject = platform as IPlatformObject;
                if (platformObject != null)
                {
                    IPlatformObjectAccess platformAccess = FeatureManager.GetPlatformObjectAccess() as IPlatformObjectAccess;
                    platformAccess.AddHiddenPlatformObject(platformObject.PoName);
                    Platforms.Insert(platformObject);
                }
                else
                {
                    // A non-null argument that is not an IPlatformObject raises ArgumentException.
                    // COM interop passes that back to the caller as a failure HRESULT.
                    throw new ArgumentException("Query IPlatformObject interface failed");
                }
            }
            else
            {
                // A null argument raises NullReferenceException, which also reaches the COM caller
                // as a failure HRESULT.
                throw new NullReferenceException();
            }
            return 0;
        }

        /// <summary>
        /// Builds an automated assignment with NrOfMembers children, all active and of
        /// memberPlatformType, and stores it through SetAssignmentInfo. Names come from the
        /// space-separated list only when its entry count equals NrOfMembers exactly; otherwise
        /// every member gets a generated name.
        /// </summary>
        int IMPGroupDataSink.SetMpSystemAssingmentInfo(int NrOfMembers, string memberPlatformType, string ProcessorNames)
        {
            // Trimming first keeps leading or trailing spaces from adding empty entries to the
            // split. A null ProcessorNames throws here.
            ProcessorNames = ProcessorNames.Trim();
            char[] delimiters = { ' ' };
            // Split keeps empty entries, so "A  B" with two spaces gives three entries. With
            // NrOfMembers 2 the counts differ and generated names are used. An empty string gives
            // one empty entry, so one member would get an empty name.
            string[] names = ProcessorNames.Split(delimiters);
            MPAssignmentInfo mpAssignment = new MPAssignmentInfo();
            bool useGivenNames = false;
            if (NrOfMembers == names.GetLength(0))
            {
                useGivenNames = true;
            }

            // Each member gets the current port and then the port steps by 0x10. For three members
            // that gives 0x300, 0x310 and 0x320, each cast to int when assigned.
            long portAddress = 0x300;
            for (int memberIndex = 0; memberIndex < NrOfMembers; memberIndex++)
            {
                string processorName;
                PlatformRegisterInfo memberInfo = new PlatformRegisterInfo();
                memberInfo.Active = true;
                memberInfo.PlatformType = memberPlatformType;
                memberInfo.PortAddress = (int)portAddress;
                portAddress += 0x10;
                if (useGivenNames)
                {
                    processorName = names[memberIndex];
                }
                else
                {
                    // The predicate passed in answers false for any name, so no existing name is
                    // reported to the generator and the result depends on memberIndex and the
                    // generator alone.
                    processorName = ProcessorNameGenerator.GetProcessorName(memberIndex, delegate(string name) { return false; });
                }
                memberInfo.Configuration.Add(PlatformPropertyNames.ProcessorName, processorName);
                // Each child is an automated AssignmentInfo built from its register info.
                // TopologyCheck and the connection fields of the group assignment keep their
                // MPAssignmentInfo defaults.
                AssignmentInfo memberAssignment = new AssignmentInfo(AssignmentMode.Automated, memberInfo);
                mpAssignment.Add(memberAssignment);
            }
            SetAssignmentInfo(mpAssignment);
            return 0;
        }

        int IMPGroupDataSink.TriggerChildrenRequested()
        {
            // This uses the field directly, so Platforms must have been read before the device
            // triggers it.
            m_MPPlatformCollection.FireChildrenRequestedEvent(this);
            return 0;
        }

        int IMPGroupDataSink.TriggerApplyAssignment()
        {
            // The wait form's owner is the application window when the component-services service
            // is available; otherwise the owner stays null.
            IWin32Window owner = null;
            Guid componentServicesGuid = typeof(IComponentServices).GUID;
            if (Guid.Empty != componentServicesGuid)
            {
                // The direct cast throws if m_serviceProvider is not an ISpServiceProvider. The
                // 'as' cast that follows lets a missing service fall through with a null owner.
                object service = ((ISpServiceProvider)m_serviceProvider).GetService(componentServicesGuid);
                IComponentServices componentServices = service as IComponentServices;
                if (componentServices != null)
                {
                    owner = new NativeWindowWrapper(componentServices.ApplicationWindow);
                }
            }
            // The wait form is shown before ApplyAssignment runs. The using block disposes it even
            // when ApplyAssignment throws.
            using (WaitFormHelper waitForm = new WaitFormHelper(owner, Point.Empty, string.Format(torneTec.PlatformManagement.PlatformObjects.Properties.Resources.IDS_APPLY_ASSIGNMENT, this.PoExperimentName)))
            {
                waitForm.ShowWaitForm(200);
                ApplyAssignment();
            }
            return 0;
        }

        /// <summary>
        /// Replaces the children of the current assignment with the visible members' own assignment
        /// objects, in collection order. Unlike RdvAutomationConnect, these are not clones. The
        /// cast below requires the getter to return an MPAssignmentInfo.
        /// </summary>
        int IMPGroupDataSink.RebuildAssignmentInfoFromCurrentConfiguration()
        {
            // Read once and set back: without a set configuration each read builds a new object.
            IAssignmentInfo assignmentInfo = AssignmentInfo;
            (assignmentInfo as MPAssignmentInfo).ClearChildren();
            foreach (IPlatformObject platform in Platforms)
            {
                assignmentInfo.Add((platform as IPlatformAssignment).AssignmentInfo);
            }
            // Setting the value back stores it as the current configuration and stamps its
            // PlatformType as MultiProcessor. Later reads return this same object.
            AssignmentInfo = assignmentInfo;
            return 0;
        }

        int IMPGroupDataSink.SetMemberVisibilityState(string PlatformName, int VisibilityState)
        {
            // Only 1 means visible. Any other value, including 0, moves the member to the shadow
            // list.
            if (1 == VisibilityState)
            {
                m_MPPlatformCollection.MovePlatformToActiveCollection(PlatformName);
            }
            else
            {
                m_MPPlatformCollection.MovePlatformToShadowCollection(PlatformName);
            }
            return 0;
        }
        #endregion
        [Browsable(true)]
        public override string TypeInternal
        {
            get
            {
                // The override only changes grid visibility to shown; the value is the base one.
                return base.TypeInternal;
            }
        }

        [Browsable(false)]
        public override string DisplayName
        {
            get
            {
                // The override only hides the property from the grid; the value is the base one.
                return base.DisplayName;
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        [LocalizableDescriptionAttribute("IDS_DESCRIPTION_MPSYSTEM_TYPE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_MPSYSTEM_TYPE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableCategoryAttribute("IDS_CATEGORY_COMMON", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", 99000)]
        [HelpIDAttribute(50384904)]
        public PlatformType SystemType
        {
            // Reads the device's MPSystemType and maps it to a PlatformType only when
            // MPPlatformCollection accepts it as an MP device type. Any other value gives Unknown.
            get
            {
                object mpSystemType = null;
                base.GetDevicePropertyValue("MPSystemType", out mpSystemType);
                if (MPPlatformCollection.isValidMPDeviceType(mpSystemType))
                    return MPPlatformCollection.ConvertDeviceType(mpSystemType);
                else
                    return PlatformType.Unknown;
            }
            set
            {
                // The PlatformType is converted back to a device type before it is written. The
                // ReadOnly attribute affects only the grid, so code can still call this setter.
                DeviceTypes deviceType = MPPlatformCollection.ConvertPlatformType(value);
                base.SetDevicePropertyValue("MPSystemType", deviceType);
            }
        }
        #region Measurement Layer Methods

        /// <summary>
        /// Each measurement method in this region forwards to the device's IMPGroupMeasurement and
        /// passes the returned code to HandleStack. On a device without that interface the call
        /// does nothing and raises no error.
        /// </summary>
        public override void StartMeasurement(string bstrRasterName)
        {
            IMPGroupMeasurement impgroup = this.Device as IMPGroupMeasurement;
            if (null != impgroup)
            {
                int returnVal = impgroup.StartMeasurement(bstrRasterName);
                this.HandleStack(returnVal);
            }
        }

        public override void StopMeasurement(string bstrRasterName)
        {
            IMPGroupMeasurement impgroup = this.Device as IMPGroupMeasurement;
            if (null != impgroup)
            {
                int returnVal = impgroup.StopMeasurement(bstrRasterName);
                this.HandleStack(returnVal);
            }
        }

        public override void PreStartMeasurement(string bstrRasterName)
        {
            IMPGroupMeasurement impgroup = this.Device as IMPGroupMeasurement;
            if (null != impgroup)
            {
                int returnVal = impgroup.PreStartMeasurement(bstrRasterName);
                this.HandleStack(returnVal);
            }
        }

        public override void PostStartMeasurement(object vaStartTime, string bstrRasterName)
        {
            IMPGroupMeasurement impgroup = this.Device as IMPGroupMeasurement;
            if (null != impgroup)
            {
                // The start time is passed to the device as the same object, without conversion.
                int returnVal = impgroup.PostStartMeasurement(vaStartTime, bstrRasterName);
                this.HandleStack(returnVal);
            }
        }

        public override void FetchData()
        {
            IMPGroupMeasurement impgroup = this.Device as IMPGroupMeasurement;
            if (null != impgroup)
            {
                int returnVal = impgroup.FetchData();
                this.HandleStack(returnVal);
            }
        }

        public override void Synchronize()
        {
            IMPGroupMeasurement impgroup = this.Device as IMPGroupMeasurement;
            if (null != impgroup)
            {
                int returnVal = impgroup.Synchronize();
                this.HandleStack(returnVal);
            }
        }
        #endregion

        #region Calibration Layer Methods
        /// <summary>
        /// The memory-image members here are not forwarded to the device or to the members. They
        /// return fixed results, such as id -1, false or null, or do nothing at all.
        /// </summary>
        public override bool AddMemoryImage(int imageType, int sourceImage, out int imageId)
        {
            imageId = -1;
            return false;
        }

        /// <summary>
        /// Upload and Download go to the device's IMPGroupCalibration, and the return code is
        /// passed to HandleStack. Without that interface the call does nothing.
        /// </summary>
        public override void Download()
        {
            IMPGroupCalibration impgroup = this.Device as IMPGroupCalibration;
            if (null != impgroup)
            {
                int returnVal = impgroup.Download();
                this.HandleStack(returnVal);
            }
        }

        public override void ExportMemoryImage(int lImageId, string bstrPathName, HexFileFormats hefifoFileFormat)
        {
        }

        public override int GetActiveMemoryImage()
        {
            return -1;
        }

        public override object GetMemoryImageAttribute(int lImageId, int lAttribute)
        {
            return null;
        }

        public override int GetMemoryImageId(int lImageType)
        {
            return -1;
        }

        public override bool LoadMemoryImage(int lImageId, string bstrPathName, HexFileFormats hefifoFormat)
        {
            return false;
        }

        public override bool RemoveMemoryImage(int lImageId)
        {
            return false;
        }

        /// <summary>
        /// StartCalibration maps to the device's StartOnlineCalibration, and StopCalibration maps
        /// to StopOnlineCalibration.
        /// </summary>
        public override void StartCalibration()
        {
            IMPGroupCalibration impgroup = this.Device as IMPGroupCalibration;
            if (null != impgroup)
            {
                int returnVal = impgroup.StartOnlineCalibration();
                this.HandleStack(returnVal);
            }
        }
        public override void StopCalibration()
        {
            IMPGroupCalibration impgroup = this.Device as IMPGroupCalibration;
            if (null != impgroup)
            {
                int returnVal = impgroup.StopOnlineCalibration();
                this.HandleStack(returnVal);
            }
        }

        public override void Upload()
        {
            IMPGroupCalibration impgroup = this.Device as IMPGroupCalibration;
            if (null != impgroup)
            {
                int returnVal = impgroup.Upload();
                this.HandleStack(returnVal);
            }
        }

        /// <summary>
        /// This and the following overrides only pass through to the base.
        /// </summary>
        public override void PredefinedOnlineTransition()
        {
            base.PredefinedOnlineTransition();
        }

        public override bool VerifyCalibrationMemoryCmd(int iCmnd)
        {
            return base.VerifyCalibrationMemoryCmd(iCmnd);
        }
        public override void ExecuteCalibrationMemoryCmd(int cmdID, int PageType)
        {
            base.ExecuteCalibrationMemoryCmd(cmdID, PageType);
        }

        public override PlatformCalibrationState GetCalibrationState()
        {
            return base.GetCalibrationState();
        }
        #endregion
        #endregion
        #region MP Device Events
        #region PlatformCollectionChanged
        /// <summary>
        /// Raised from OnPlatformInserted after the device group has been updated, unless the
        /// insert arguments ask for it to be suppressed.
        /// </summary>
        public event ChildAddedEventHandler ChildAdded;

        /// <summary>
        /// Event occurs for each child which has been removed from this platform.
        /// </summary>
        public event ChildRemovedEventHandler ChildRemoved;

        /// <summary>
        /// Subscribers to ChildRemoved hear first. The device group then drops the member, this
        /// object unsubscribes from the member's connection events, and finally Update runs with
        /// the collection-changed flag. If the device throws a COMException, a failure message is
        /// submitted and the remaining steps still run.
        /// </summary>
        private void OnPlatformRemoved(object sender, CollectionEventArgs e)
        {
            if (ChildRemoved != null)
            {
                ChildRemoved(this, e.Platform);
            }
            IMPDeviceGroup devGroup = this.Device as IMPDeviceGroup;
            if (null != e.Platform && devGroup != null)
            {
                try
                {
                    // The removal notice is posted before the device call, so it appears even when
                    // removal fails; the failure message then follows it.
                    MessageWrapper.SubmitAndForget(new Messages.IDS_PLATFORM_REMOVE(e.Platform.PoExperimentName));
                    // The device finds the member by its internal interfaces, whereas AddDevice is
                    // also given the name.
                    devGroup.RemoveDeviceByReference(e.Platform.PoInternalInterfaces);
                }
                catch (COMException)
                {
                    MessageWrapper.Submit(new Messages.IDS_PLATFORM_REMOVE_FAILED(e.Platform.PoName));
                }
            }
            // This runs even when e.Platform is null or the device is not a group.
            // DisconnectFromMemberEvents ignores objects that are not IConnectionEvents, and null
            // is one of them.
            DisconnectFromMemberEvents(e.Platform);
            Update((int)UpdateFlags.DEVICE_PLATFORM_COLLECTION_CHANGED);
        }
        /// <summary>
        /// This runs in reverse order to removal. The device group gets the member first, and the
        /// member's events are subscribed only if AddDevice succeeds. ChildAdded fires next unless
        /// suppressed, and the collection-changed update comes last.
        /// </summary>
        private void OnPlatformInserted(object sender, CollectionEventArgs e)
        {
            IMPDeviceGroup devGroup = this.Device as IMPDeviceGroup;
            if (null != e.Platform && devGroup != null)
            {
                // A null or empty PoName becomes an empty string in the messages, but AddDevice
                // still receives the raw PoName.
                string platformName = string.IsNullOrEmpty(e.Platform.PoName) ? "" : e.Platform.PoName;
                MessageWrapper.SubmitAndForget(new torneTec.PlatformObjects.Messages.IDS_PLATFORM_INSERT(platformName));

                try
                {
                    devGroup.AddDevice(e.Platform.PoName, e.Platform.PoInternalInterfaces);
                    ConnectToMemberEvents(e.Platform);
                }
                catch (COMException)
                {
                    MessageWrapper.SubmitAndForget(new torneTec.PlatformObjects.Messages.IDS_PLATFORM_ADDDEVICE_FAILED(platformName));
                }
            }
            // Plain CollectionEventArgs always raise ChildAdded. Only a CollectionEventArgs2 with
            // SendAddChildEvent set to false suppresses it.
            bool sendAddChildEvent = true;
            CollectionEventArgs2 argument = e as CollectionEventArgs2;
            if (argument != null)
            {
                sendAddChildEvent = argument.SendAddChildEvent;
            }

            if (ChildAdded != null)
            {
                if (sendAddChildEvent) ChildAdded(this, e.Platform);
            }

            Update((int)UpdateFlags.DEVICE_PLATFORM_COLLECTION_CHANGED);
        }

        /// <summary>
        /// Hooks the four member connection events to handlers that re-raise them from this
        /// platform's own events.
        /// </summary>
        private void ConnectToMemberEvents(object memberPlatform)
        {
            IConnectionEvents connectionEvent = memberPlatform as IConnectionEvents;
            if (connectionEvent != null)
            {
                connectionEvent.PlatformConnected += new EventHandler<EventArgs>(Member_PlatformConnected);
                connectionEvent.PlatformDisconnected += new EventHandler<EventArgs>(Member_PlatformDisconnected);
                connectionEvent.PlatformPlugged += new EventHandler<EventArgs>(Member_PlatformPlugged);
                connectionEvent.PlatformUnplugged += new EventHandler<EventArgs>(Member_PlatformUnplugged);
            }

        }

        /// <summary>
        /// Removing with new delegate instances works because delegate equality compares target and
        /// method, not instance identity.
        /// </summary>
        private void DisconnectFromMemberEvents(object memberPlatform)
        {
            IConnectionEvents connectionEvent = memberPlatform as IConnectionEvents;
            if (connectionEvent != null)
            {
                connectionEvent.PlatformConnected -= new EventHandler<EventArgs>(Member_PlatformConnected);
                connectionEvent.PlatformDisconnected -= new EventHandler<EventArgs>(Member_PlatformDisconnected);
                connectionEvent.PlatformPlugged -= new EventHandler<EventArgs>(Member_PlatformPlugged);
                connectionEvent.PlatformUnplugged -= new EventHandler<EventArgs>(Member_PlatformUnplugged);
            }
        }

        private void Member_PlatformUnplugged(object sender, EventArgs e)
        {
            // The member is passed on as sender, so subscribers to this platform can tell which
            // member's state changed.
            this.ForwardEvent<EventArgs>(sender, PlatformUnplugged, e);
        }

        private void Member_PlatformPlugged(object sender, EventArgs e)
        {
            this.ForwardEvent<EventArgs>(sender, PlatformPlugged, e);
        }

        private void Member_PlatformConnected(object sender, EventArgs e)
        {
            this.ForwardEvent<EventArgs>(sender, PlatformConnected, e);
        }

        private void Member_PlatformDisconnected(object sender, EventArgs e)
        {
            this.ForwardEvent<EventArgs>(sender, PlatformDisconnected, e);
        }

        /// <summary>
        /// Calls each subscriber in turn and catches any exception it throws, so one failing
        /// handler does not stop the rest of the list from running.
        /// </summary>
        private void ForwardEvent<T>(object sender, EventHandler<T> evt, T eventArgs) where T : EventArgs
        {
            // The caller passes the event's current delegate, so handlers removed during
            // invocation do not affect this call.
            if (evt != null)
            {
                foreach (Delegate item in evt.GetInvocationList())
                {
                    // An EventHandler<T> invocation list holds only EventHandler<T> entries, so
                    // this cast cannot fail.
                    EventHandler<T> invokable = (EventHandler<T>)item;
                    try
                    {
                        invokable(sender, eventArgs);
                    }
                    catch (Exception exc)
                    {
                        string message = exc.Message;
                    }
                }
            }
        }
        #endregion PlatformCollection events
        #endregion
        /// <summary>
        /// Undoes the setup from Create and CreateDevice. It removes the project and experiment
        /// close handlers, disposes the member collection when disposing is true, and unadvises the
        /// group data sink with the stored cookie, then lets the base dispose. The unsubscribe and
        /// unadvise steps run whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            IProjectExperimentSupportEvents projExpEvts = (IProjectExperimentSupportEvents)FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderProjectExperimentSupport);
            if (projExpEvts != null)
            {
                projExpEvts.OnExperimentClosed -= new ProjectExperimentEventHandler(ProjExpEvents_OnExperimentClosed);
                projExpEvts.OnProjectClosed -= new ProjectExperimentEventHandler(ProjExpEvents_OnProjectClosed);
            }

            // The sink GUID finds the same connection point that CreateDevice advised, which
            // Unadvise needs together with the stored cookie.
            Guid uidGroupDataSink = typeof(IMPGroupDataSink).GUID;

            if (disposing)
            {
                m_MPPlatformCollection.Dispose();
            }
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc = this.Device as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
            if (null != cpc)
            {
                System.Runtime.InteropServices.ComTypes.IConnectionPoint cp;
                cpc.FindConnectionPoint(ref uidGroupDataSink, out cp);

                if (null != cp)
                    cp.Unadvise(m_groupDataSinkCookie);
            }
            base.Dispose(disposing);
        }
        #endregion
        #region MP-specific hacks
        /// <summary>
        /// Topology check of the multiprocessor system.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool CheckMpTopology()
        {
            return true;
        }

        public void RemoveHiddenPlatform(string platformName)
        {
            // This undoes the hidden registration made in IMPGroupDataSink.AddPlatform. Without
            // the platform-object access feature it does nothing.
            IPlatformObjectAccess platformAccess = FeatureManager.GetPlatformObjectAccess() as IPlatformObjectAccess;
            if (platformAccess != null)
                platformAccess.RemoveHiddenPlatformObject(platformName);
        }
        #endregion

        #region IMPConfiguration Members
        [Browsable(false)]
        public bool TopologyCheckEnabled
        {
            get
            {
                // The property is stored as an int: the setter writes 1 or 0. Convert.ToBoolean
                // turns any nonzero value into true, and a null value into false.
                object Value;
                this.GetProperty(PlatformProperty.EnableTopologyCheck, out Value);
                return Convert.ToBoolean(Value);
            }
            set { this.SetProperty(PlatformProperty.EnableTopologyCheck, Convert.ToInt32(value)); }
        }

        [Browsable(false)]
        public int MultiprocessorType
        {
            get
            {
                // Only the first member is consulted, so later members of another type do not
                // change the result.
                if (0 == Platforms.Count)
                    return (int)PlatformType.Unknown;
                else
                {
                    IPlatformObject po = Platforms.Item(0);
                    return (int)po.ProvidedPlatformType;
                }
            }
        }

        public string GetProcessorName(object index)
        {
            // When Platforms.Item yields null for the index, the result is null and no exception
            // is thrown.
            string result = null;
            IPlatformObject platform = Platforms.Item(index);
            if (platform != null)
            {
                result = MpExtensionHelpers.GetProcessorNameProperty(platform);
            }
            return result;
        }
        /// <summary>
        /// Rename processor name of one child
        /// </summary>
        /// <param name="index">index of child platform either name or integer index</param>
        /// <param name="newName">Processor name</param>
        /// <exception cref="System.Runtime.InteropServices.COMException">if automated then if <see cref="ContainsVariableDescriptionProperty">ActiveVariableDescription
        ///  or VariableDescriptions</see> properties contain valid contents then an exception is thrown </exception>
        public void SetProcessorName(object index, string newName)
        {
            IPlatformObject platform = Platforms.Item(index);
            if (platform != null)
            {
                // These checks apply only inside an AutomationFlag scope. A member with variable
                // descriptions cannot be renamed, and the name must pass IsValidProcessorName. A
                // name that differs from the current one must also be unique in the collection, so
                // keeping the same name does not fail uniqueness against itself.
                if (AutomationFlag.IsAutomated)
                {
                    if (MpExtensionHelpers.PlatformVariableDescriptionPresent(platform))
                    {
                        throw new COMException(RDVResources.IDS_EXCEPTION_MP_RENAME_NOT_ALLOWED_EXP_CONFIG);
                    }
                    if (!ProcessorNameGenerator.IsValidProcessorName(newName))
                    {
                        throw new COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_PROCESSORNAME_INVALID,
                            newName));
                    }
                    if (MpExtensionHelpers.GetProcessorNameProperty(platform) != newName)
                    {
                        if (!MpExtensionHelpers.IsProcessorNameUnique(m_MPPlatformCollection, newName))
                            throw new COMException(RDVResources.IDS_EXCEPTION_MP_RENAME_PROCESSOR_NOT_UNIQUE);
                    }
                }
                else
                {
                    System.Console.WriteLine("is not automated");
                }
                // The name is set once the automated checks pass; callers outside automation can
                // set any name.
                MpExtensionHelpers.SetProcessorNameProperty(platform, newName);
            }
            else
            {
                // A member not found throws only when this.IsAutomated is true, which is a
                // different check from AutomationFlag.IsAutomated used above.
                if (this.IsAutomated)
                {
                    throw new COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_NO_DEVICE_AT_INDEX, index));
                }
            }
            // The topology grid refreshes after every call, even when no member matched, provided
            // TopologyDataList has been read at least once.
            if (m_TopologyDataList != null)
                m_TopologyDataList.RefreshList();
        }

        /// <summary>
        /// Gets or sets the value for configuration mode.
        /// </summary>
        [Browsable(false)]
        public int ConfigurationMode
        {
            get
            {
                object modeValue = null;
                // The device's AutoConfigurationEnabled value is unboxed directly as int, so it
                // must be a boxed int.
                base.GetDevicePropertyValue("AutoConfigurationEnabled", out modeValue);
                return (int)modeValue;
            }
            set
            {
                throw new NotSupportedException(); // device can't process it
            }
        }

        bool IMPConfiguration.IsAutomated
        {
            get
            {
                return base.IsAutomated;
            }
        }

        /// <summary>
        /// Splitting the type on '[' and ']' into exactly three parts selects a visible member by
        /// the middle part and continues the lookup there with the last part. For example,
        /// "Var[CPU1]Param" asks member CPU1 with type "Param", and "Var[CPU1]" asks it with an
        /// empty type. Any other shape, or a middle part that matches no PoName, falls to the base
        /// lookup.
        /// </summary>
        public override object GetPlatformObjectByName(string name, string type)
        {
            char[] delimiters = { '[', ']' };
            string[] typeParts = type.Split(delimiters);

            if (typeParts.Length == 3)
            {
                foreach (IPlatformObject po in Platforms)
                {

                    if (po.PoName == typeParts[1])
                    {
                        // Members found here are expected to derive from DeviceExtensionBase,
                        // because the delegated call needs that type.
                        DeviceExtensionBase deb = po as DeviceExtensionBase;
                        return deb.GetPlatformObjectByName(name, typeParts[2]);
                    }

                }
            }
            return base.GetPlatformObjectByName(name, type);
        }
        #endregion

        #region Configuration
        public void SetAssignmentInfo(IAssignmentInfo newConfiguration)
        {
            // This goes through the AssignmentInfo setter so that the MultiProcessor type stamp
            // applies.
            AssignmentInfo = newConfiguration;
        }

        /// <summary>
        /// Gets the configuration as assignment info for the children, refreshes one before return value will be delivered.
        /// </summary>
        /// <returns>returns the current configuration</returns>
        [Browsable(false)]
        public IAssignmentInfo AssignmentInfo
        {
            get
            {
                // Three sources are tried in order. A stored configuration is returned as is.
                // Otherwise register info builds a new automated assignment with one child per
                // registered unit. Otherwise a new assignment is assembled from the visible
                // members' own assignment objects, with the topology flag from GeneralSettings.
                // The last two build a new object on each read, so edits to it persist only if it
                // is set back.
                if (m_AssignmentInfoCurrentConfig != null)
                {
                    return m_AssignmentInfoCurrentConfig;
                }
                // No assignment information available, because no RDV platform is in the context.
                else
                {
                    if (m_RegisterInfo != null)
                    {
                        IAssignmentInfo result = new MPAssignmentInfo(AssignmentMode.Automated, m_RegisterInfo);

                        foreach (IPlatformRegisterInfo currentUnit in m_RegisterInfo.Children)
                        {
                            IAssignmentInfo childAssignment = new AssignmentInfo(AssignmentMode.Automated, currentUnit);
                            result.Add(childAssignment);
                        }
                        return result;
                    }

                    AssignmentInfo membersAssignment = new MPAssignmentInfo();
                    membersAssignment.Mode = AssignmentMode.Automated;
                    membersAssignment.TopologyCheck = GeneralSettings.EnableTopologyCheck;

                    if (m_MPPlatformCollection.Count > 0)
                    {
                        foreach (IPlatformObject platform in m_MPPlatformCollection)
                        {
                            membersAssignment.Add(((IPlatformAssignment)platform).AssignmentInfo);
                        }
                    }


                    return membersAssignment;
                }
            }
            set
            {
                // Setting null clears the stored configuration, so later reads fall back to the
                // derived forms. A non-null value is stamped MultiProcessor, overwriting whatever
                // type it carried.
                m_AssignmentInfoCurrentConfig = value;
                if (m_AssignmentInfoCurrentConfig != null)
                {
                    m_AssignmentInfoCurrentConfig.PlatformType = PlatformType.MultiProcessor;
                }
            }
        }
        #endregion
        #region Registration
        [Browsable(false)]
        public void Register(IPlatformRegisterInfo registerInfo)
        {
            // With info, the topology setting is copied if present, and each child info is
            // registered with the visible member whose PoName equals the child's Name; a child
            // with no matching member is ignored. With null, every member is registered with null.
            // Both paths then keep the info for AssignmentInfo and AssignFromRegisterInfo.
            if (registerInfo != null)
            {
                object info;
                if (registerInfo.Configuration.TryGetValue(PlatformPropertyNames.EnableTopologyCheck, out info))
                {
                    // The configuration value goes to SetProperty as it is, whereas the
                    // TopologyCheckEnabled setter converts with Convert.ToInt32 first.
                    this.SetProperty(PlatformProperty.EnableTopologyCheck, info);
                }

                foreach (IPlatformRegisterInfo currentChild in registerInfo.Children)
                {
                    // This uses the field directly, so the collection must already exist.
                    IPlatformRegister childRegister = m_MPPlatformCollection.GetChildByPoName(currentChild.Name) as IPlatformRegister;
                    if (childRegister != null)
                    {
                        childRegister.Register(currentChild);
                    }
                }
            }
            else
            {
                foreach (IPlatformObject po in m_MPPlatformCollection)
                {
                    IPlatformRegister registerPo = po as IPlatformRegister;
                    if (registerPo != null)
                    {
                        registerPo.Register(null);
                    }
                }
            }
            m_RegisterInfo = registerInfo;
        }

        [Browsable(false)]
        public IPlatformRegisterInfo RegisterInfo
        {
            get
            {
                return m_RegisterInfo;
            }
        }
        #endregion
        #region custom events
        public event EventHandler<EventArgs> PlatformConnected;
        public event EventHandler<EventArgs> PlatformDisconnected;
        public event EventHandler<EventArgs> PlatformPlugged;
        public event EventHandler<EventArgs> PlatformUnplugged;

        public int OnPlatformConnected()
        {
            // Each On* method here hands the current delegate of its event to FireEvent and
            // returns FireEvent's result to the caller.
            return FireEvent(PlatformConnected);
        }

        public int OnPlatformDisconnected()
        {
            return FireEvent(PlatformDisconnected);
        }

        public int OnPlatformPlugged()
        {
            return FireEvent(PlatformPlugged);
        }

        public int OnPlatformUnplugged()
        {
            return FireEvent(PlatformUnplugged);
        }

        public event EventHandler<EventArgs> PlatformOnlineCalibrationStarted;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStarting;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStartingFailed;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStopped;

        public int OnPlatformOnlineCalibrationStarted()
        {
            return FireEvent(PlatformOnlineCalibrationStarted);
        }

        public int OnPlatformOnlineCalibrationStarting()
        {
            return FireEvent(PlatformOnlineCalibrationStarting);
        }

        public int OnPlatformOnlineCalibrationStartingFailed()
        {
            return FireEvent(PlatformOnlineCalibrationStartingFailed);
        }

        public int OnPlatformOnlineCalibrationStopped()
        {
            return FireEvent(PlatformOnlineCalibrationStopped);
        }

        public event EventHandler<EventArgs> PlatformMeasurementDataLost;
        public event EventHandler<EventArgs> PlatformMeasurementStarted;
        public event EventHandler<EventArgs> PlatformMeasurementStarting;
        public event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        public event EventHandler<EventArgs> PlatformMeasurementStopped;

        public int OnPlatformMeasurementDataLost()
        {
            return FireEvent(PlatformMeasurementDataLost);
        }

        public int OnPlatformMeasurementStarted()
        {
            return FireEvent(PlatformMeasurementStarted);
        }

        public int OnPlatformMeasurementStarting()
        {
            return FireEvent(PlatformMeasurementStarting);
        }

        public int OnPlatformMeasurementStartingFailed()
        {
            return FireEvent(PlatformMeasurementStartingFailed);
        }

        public int OnPlatformMeasurementStopped()
        {
            return FireEvent(PlatformMeasurementStopped);
        }

        public event EventHandler<RTPEventArgs> RealTimeApplicationLoaded;
        public event EventHandler<RTPEventArgs> RealTimeApplicationStarted;
        public event EventHandler<RTPEventArgs> RealTimeApplicationStopped;
        public event EventHandler<RTPEventArgs> RealTimeApplicationUnloaded;

        public int OnRealTimeApplicationLoaded(string realTimeApplicationName, string realTimeApplicationPath, object realTimeApplicationDate, bool realTimeApplicationInFlash)
        {
            // The name, path, date and flash flag reach FireRealTimeEvent unchanged.
            return FireRealTimeEvent(RealTimeApplicationLoaded, realTimeApplicationName, realTimeApplicationPath, realTimeApplicationDate, realTimeApplicationInFlash);
        }

        public int OnRealTimeApplicationStarted(string realTimeApplicationName, string realTimeApplicationPath, object realTimeApplicationDate, bool realTimeApplicationInFlash)
        {
            return FireRealTimeEvent(RealTimeApplicationStarted, realTimeApplicationName, realTimeApplicationPath, realTimeApplicationDate, realTimeApplicationInFlash);
        }

        public int OnRealTimeApplicationStopped(string realTimeApplicationName, string realTimeApplicationPath, object realTimeApplicationDate, bool realTimeApplicationInFlash)
        {
            return FireRealTimeEvent(RealTimeApplicationStopped, realTimeApplicationName, realTimeApplicationPath, realTimeApplicationDate, realTimeApplicationInFlash);
        }

        public int OnRealTimeApplicationUnloaded(string realTimeApplicationName, string realTimeApplicationPath, object realTimeApplicationDate, bool realTimeApplicationInFlash)
        {
            return FireRealTimeEvent(RealTimeApplicationUnloaded, realTimeApplicationName, realTimeApplicationPath, realTimeApplicationDate, realTimeApplicationInFlash);
        }
        #endregion
        #region serialization
        public override bool Serialize(object stream, object options)
        {
            // Serialization goes to the device's IMpGroupSerialization. True is returned after
            // HandleStack has processed the returned code. False is returned when the internal
            // interfaces are null or do not include that interface.
            IMpGroupSerialization serMembers = this.PoInternalInterfaces as IMpGroupSerialization;
            if (null != this.PoInternalInterfaces)
            {
                if (null != serMembers)
                {
                    int returnVal = serMembers.SerializeStreamExt(stream, options);
                    this.HandleStack(returnVal);
                    return true;
                }
            }
            return false;
        }

        public override bool Deserialize(object stream)
        {
            // Before the base reads the stream, the members are sorted: those with experiment
            // names come first in string.Compare order, and those without come last. For example,
            // "B", "", "A" becomes "A", "B", "".
            m_MPPlatformCollection.Sort(delegate(IPlatformObject x, IPlatformObject y)
            {
                if (string.IsNullOrEmpty(x.PoExperimentName))
                    return (string.IsNullOrEmpty(y.PoExperimentName)) ? 0 : 1;
                return (string.IsNullOrEmpty(y.PoExperimentName)) ? -1 : string.Compare(x.PoExperimentName, y.PoExperimentName);
            });
            return base.Deserialize(stream);
        }
        #endregion
        #region Platform tree handling
        public override bool RefreshPlatformTree()
        {
            // Rebuilds this platform's tree, then descends from the first top node through first
            // children until it reaches a node of type "Device". Each visible member refreshes its
            // own tree, and that tree's root-level nodes are grafted under the device node. If no
            // "Device" node lies on that first-child path, First() throws
            // InvalidOperationException.
            base.RefreshPlatformTree();
            // The cache is replaced with the base's current tree, so that the PlatformTree getter
            // returns the rebuilt one.
            m_PlatformTree = (PlatformTree<INavigatorNodes2>)base.PlatformTree;
            BasicForest<Object> platformTree = (BasicForest<Object>)((BasePlatform)this).PlatformTree.Forest;
            object rootNode = platformTree.TopNodes.FirstOrDefault();
            while (((PlatformNode<INavigatorNodes2>)rootNode).Type != "Device")
            {
                rootNode = ((PlatformNode<INavigatorNodes2>)rootNode).Children.First();
            }

            PlatformNode<INavigatorNodes2> deviceNode = (PlatformNode<INavigatorNodes2>)rootNode;

            foreach (IPlatformObject currentPlatform in Platforms)
            {
                IPlatformNodes currentPlatformNode = currentPlatform as IPlatformNodes;
                currentPlatformNode.RefreshPlatformTree();
                foreach (object node in ((BasicForest<Object>)currentPlatformNode.PlatformTree.Forest).TopNodes)
                {
                    foreach (IPlatformNode rootLevelNode in ((PlatformNode<INavigatorNodes2>)node).Children)
                    {
                        deviceNode.Add((PlatformNode<INavigatorNodes2>)rootLevelNode);
                    }
                }
            }
            return true;
        }

        public override IPlatformTree PlatformTree
        {
            get
            {
                // The base tree is cached on first read; RefreshPlatformTree later replaces the
                // cache.
                if (m_PlatformTree == null)
                {
                    m_PlatformTree = (PlatformTree<INavigatorNodes2>)base.PlatformTree;
                }
                return m_PlatformTree;
            }
        }
        #endregion
        #region assignment
        public void AssignFromRegisterInfo(AssignmentMode mode, IPlatformRegisterInfo registerInfo)
        {
            // Merges register info into the stored configuration and creates an empty one in the
            // given mode if none exists. An explicit registerInfo takes precedence over
            // m_RegisterInfo, and with neither nothing happens. Only units with a ProcessorName
            // entry are processed. Each unit is matched to an existing assignment child by
            // processor name and to a visible member by serial number.
            IPlatformRegisterInfo currentInfo = registerInfo != null ? registerInfo : m_RegisterInfo;

            if (currentInfo != null)
            {
                if (m_AssignmentInfoCurrentConfig == null)
                {
                    m_AssignmentInfoCurrentConfig = new MPAssignmentInfo();
                    m_AssignmentInfoCurrentConfig.Mode = mode;
                }

                object enableTopologyCheckValue;
                if (currentInfo.Configuration.TryGetValue(PlatformPropertyNames.EnableTopologyCheck, out enableTopologyCheckValue))
                {
                    // The unboxing cast needs the value to be a boxed int; nonzero gives true.
                    m_AssignmentInfoCurrentConfig.TopologyCheck = Convert.ToBoolean((int)enableTopologyCheckValue);
                }

                foreach (IPlatformRegisterInfo currentUnit in currentInfo.Children)
                {
                    object processorNameValue;
                    if (currentUnit.Configuration.TryGetValue(PlatformPropertyNames.ProcessorName, out processorNameValue))
                    {
                        IAssignmentInfo assignment = m_AssignmentInfoCurrentConfig.Children.FirstOrDefault(
                            delegate(IAssignmentInfo x)
                            {
                                // Comparing the string against the boxed value with Equals
                                // succeeds only when that value is a string with the same
                                // characters.
                                return !string.IsNullOrEmpty(x.ProcessorName) && x.ProcessorName.Equals(processorNameValue);
                            });
                        IPlatformAssignment childPlatformAssignment = null;
                        foreach (IPlatformObject platform in m_MPPlatformCollection)
                        {
                            // Every member's RegisterInfo is read for its serial number, so each
                            // member needs IPlatformRegister with RegisterInfo set.
                            if (((IPlatformRegister)platform).RegisterInfo.SerialNumber == currentUnit.SerialNumber)
                            {
                                childPlatformAssignment = platform as IPlatformAssignment;
                                break;
                            }
                        }
                        if (childPlatformAssignment != null)
                        {
                            // The member's processor name is read before AssignFromRegisterInfo
                            // and written back afterwards. The member therefore keeps its current
                            // name even when the unit carries a different one.
                            string processorName = childPlatformAssignment.GetPlatformInformation(PlatformInformation.ProcessorName) as string;
                            // An existing entry's mode takes precedence over the mode argument for
                            // this member.
                            AssignmentMode childMode = assignment != null ? assignment.Mode : mode;
                            childPlatformAssignment.AssignFromRegisterInfo(childMode, currentUnit);
                            ((BasePlatform)childPlatformAssignment as COMUsingPlatform).SetProperty(PlatformProperty.ProcessorName, processorName);
                        }


                        // The cases are as follows. With no existing entry, the live
                        // member's assignment is added. With both an entry and a live member, the
                        // entry copies from the member. With only an entry, it is filled from the
                        // register info. With neither, nothing changes.
                        if (assignment == null)
                        {
                            if (childPlatformAssignment != null)
                            {
                                m_AssignmentInfoCurrentConfig.Add(childPlatformAssignment.AssignmentInfo);
                            }
                        }
                        else if (childPlatformAssignment != null)
                        {
                            assignment.MACAddress = childPlatformAssignment.AssignmentInfo.MACAddress;
                            assignment.BoardName = childPlatformAssignment.AssignmentInfo.BoardName;
                            assignment.ConnectionType = childPlatformAssignment.AssignmentInfo.ConnectionType;
                            assignment.NetClient = childPlatformAssignment.AssignmentInfo.NetClient;
                            assignment.PortAddress = childPlatformAssignment.AssignmentInfo.PortAddress;
                            assignment.SerialNumber = childPlatformAssignment.AssignmentInfo.SerialNumber;
                            assignment.PlatformType = childPlatformAssignment.AssignmentInfo.PlatformType;
                            assignment.Mode = childPlatformAssignment.AssignmentInfo.Mode;
                            assignment.ProcessorName = childPlatformAssignment.AssignmentInfo.ProcessorName;
                        }
                        else
                        {
                            assignment.MACAddress = currentUnit.MACAddress;
                            assignment.BoardName = currentUnit.BoardName;
                            assignment.ConnectionType = currentUnit.ConnectionType;
                            assignment.NetClient = currentUnit.IPAddress;
                            assignment.PortAddress = currentUnit.PortAddress;
                            assignment.SerialNumber = currentUnit.SerialNumber;
                            // Enum.Parse throws ArgumentException when the unit's type string
                            // names no PlatformType member.
                            assignment.PlatformType = (PlatformType)Enum.Parse(typeof(PlatformType), currentUnit.PlatformType);
                            assignment.Mode = mode;
                            assignment.ProcessorName = processorNameValue as string;
                        }
                    }
                }
            }
        }
        #endregion
        #region FlashSupportingPlatform
        #region IFlashSupportingPlatform Members
        bool IFlashSupportingPlatform.ClearFlash(FlashOption options)
        {
            // Every visible member is cleared with the same options, and the method returns true
            // whatever the members report.
            foreach (IPlatformObject platform in Platforms)
            {
                (platform as IFlashSupportingPlatform).ClearFlash(options);
            }
            return true;
        }

        FlashOption IFlashSupportingPlatform.Options
        {
            get
            {
                // Options and RTApplication report the values of the first visible member.
                return GetFirstSingleFlashSupportingPlatform().Options;
            }
        }

        string IFlashSupportingPlatform.RTApplication
        {
            get
            {
                return GetFirstSingleFlashSupportingPlatform().RTApplication;
            }
        }
        #endregion

        private IFlashSupportingPlatform GetFirstSingleFlashSupportingPlatform()
        {
            // The loop returns on its first item, so this yields the first member cast to
            // IFlashSupportingPlatform. The result is null if that member lacks the interface or
            // if there are no members.
            foreach (IPlatformObject platform in Platforms)
            {
                return platform as IFlashSupportingPlatform;
            }
            return null;
        }
        #endregion


        #region IInitializableConnectedRealTimeApplicationSupportingPlatform Members
        public IRealTimeApplication LoadRTApplication(string applicationFullPath, LoadOption options)
        {
            // Returns null without touching the device when no platform is connected, the path is
            // empty, no file exists at it, or the global state reports a nonzero real-time
            // execution mode. A zero device result yields a new RealTimeApplication for this
            // platform. A nonzero result goes to HandleStack, and null follows if HandleStack
            // returns.
            if (base.ConnectionState == ConnectionState.NoPlatform)
            {
                return null;
            }

            if (string.IsNullOrEmpty(applicationFullPath) || !File.Exists(applicationFullPath))
            {
                return null;
            }

            IGlobalStateProvider globalStateFeature = base.FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderGlobaleStateManager) as IGlobalStateProvider;
            int busy;

            if (globalStateFeature != null)
            {
                globalStateFeature.GetGlobalState(GlobalState.RealtimeApplicationExecutionMode, out busy);
                if (busy != 0)
                {
                    return null;
                }
            }
            int result = 0;

            // The flash bit alone decides the path; other option bits set alongside it do not
            // change the choice.
            if ((options & LoadOption.RT_APPLICATION_FLASH) == LoadOption.RT_APPLICATION_FLASH)
            {
                IDeviceFlashManagement appLoaderInterface = this.Device as IDeviceFlashManagement;
                if (appLoaderInterface != null)
                {
                    result = appLoaderInterface.LoadRealtimeApplicationToFlash(applicationFullPath);
                }
            }
            else
            {
                IDeviceRealtimeApplication appLoaderInterface = this.Device as IDeviceRealtimeApplication;
                if (appLoaderInterface != null)
                {
                    result = appLoaderInterface.LoadRealtimeApplication(applicationFullPath);
                }
            }

            if (result != 0)
            {
                HandleStack(result);
            }
            else
            {
                return new torneTec.PlatformObjects.RDV.RealTimeApplication(this);
            }

            return null;
        }

        [Browsable(false)]
        public IRealTimeApplications RTApplications
        {
            get
            {
                // Each read returns a new RealTimeApplications object built without reference to
                // this platform.
                return new RealTimeApplications();
            }
        }

        public bool StopRtp()
        {
            // The result is true only when the device returns RV_NO_ERROR. Any other code gives
            // false without calling HandleStack. A device lacking IDeviceRealtimeApplication makes
            // this throw COMException naming the interface.
            bool result = false;

            IDeviceRealtimeApplication deviceInterface = this.Device as IDeviceRealtimeApplication;
            if (deviceInterface != null)
            {
                int invokeResult = deviceInterface.StopRTP();

                if (invokeResult == (int)ReturnValue.RV_NO_ERROR)
                {
                    result = true;
                }
            }
            else
            {
                throw new COMException(string.Format(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPTION_INTERFACE_NOT_AVAILABLE, "IDeviceRealtimeApplication"));
            }

            return result;
        }
        #endregion

        IPlatformCollection IMultiprocessorPlatform.Platforms
        {
            get
            {
                // The collection field is returned directly, and it is null until Platforms has
                // been read once.
                return m_MPPlatformCollection;
            }
        }

        public override bool HasPlatformInformation(PlatformInformation poInformation)
        {
            bool hasInfo = false;

            // ActiveVariableDescription is answered by this class and every other query goes to
            // the base; GetPlatformInformation uses the same split.
            switch (poInformation)
            {
                
                case PlatformInformation.ActiveVariableDescription:
                    hasInfo = true;
                    break;

                default:
                    {
                        hasInfo = base.HasPlatformInformation(poInformation);
                        break;
                    }
            }

            return hasInfo;
        }

        public override object GetPlatformInformation(PlatformInformation poInformation)
        {
            object result = null;
            switch (poInformation)
            {
                case PlatformInformation.ActiveVariableDescription:
                    result = ActiveVariableDescriptionInternal;
                    break;

                default:
                    {
                        result = base.GetPlatformInformation(poInformation);
                        break;
                    }
            }
            return result;
        }
        #region NotComVisible, only for Reuse

        /// <summary>
        /// Ableitung einer allgemeinen Plattform muss diese Methode reimplementiert werden
        /// </summary>
        /// <param name="parentNode">Node to serialize this hardware in </param>
        /// <remarks>only for reuse within .NET CF, is invisible for COM automation clients</remarks>
        public override void SerializeHardware(System.Xml.XmlNode parentNode)
        {
            // Writes the base hardware data and a TopologyCheckEnabled tag into parentNode, then
            // one MEMBER element per visible member. The SubModuleNumber and Active values in each
            // MEMBER come from this group, so every MEMBER carries the same two values before the
            // member's own hardware data.
            base.SerializeHardware(parentNode);
            AppendSpecialMpTags(parentNode);

            IMPConfiguration platform = this as IMPConfiguration;

            if (platform != null)
            {
                foreach (IPlatformObject currentMember in platform.Platforms)
                {
                    XmlNode memberNode = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element, "MEMBER", null);
                    // The group tags are appended before the member serializes itself, so they
                    // come first inside each MEMBER element.
                    this.AppendNodesToPlatform(memberNode);

                    ((DeviceExtensionBase)currentMember).SerializeHardware(memberNode);
                    parentNode.AppendChild(memberNode);
                }
            }
        }

        private void AppendSpecialMpTags(XmlNode mpSpecialNodes)
        {
            XmlNode topologyNode = mpSpecialNodes.OwnerDocument.CreateNode(XmlNodeType.Element, "TopologyCheckEnabled", null);
            // The tag is written as "True" or "False" with a capital letter, while the Active tag
            // uses lowercase.
            topologyNode.InnerText = this.GeneralSettings.EnableTopologyCheck ? "True" : "False";
            mpSpecialNodes.AppendChild(topologyNode);
        }

        /// <summary>
        /// Appends some additional string to the node parentNode. The parentNode belongs to a platform.
        /// </summary>
        /// <param name="mpNode">Node to serialize the children in </param>
        /// <remarks>only for reuse within .NET CF, is invisible for COM automation clients</remarks>
        private void AppendNodesToPlatform(XmlNode mpNode)
        {
            XmlNode subModuleNode = mpNode.OwnerDocument.CreateNode(XmlNodeType.Element, "SubModuleNumber", null);
            subModuleNode.InnerText = m_siSubModuleNumber.ToString();
            mpNode.AppendChild(subModuleNode);

            XmlNode activeNode = mpNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Active", null);
            activeNode.InnerText = PoActive ? "true" : "false";
            mpNode.AppendChild(activeNode);
        }
        protected override void ConnectInternal()
        {
            base.ConnectInternal();
            // only perform detection when connection is successful
            if (ConnectionState == ConnectionState.Connected)
            {
                // The detection object is created with a null message wrapper and a null seeker,
                // and is reused for every visible member in collection order.
                DS230xDetection detection = new DS230xDetection((IMessageWrapper)null, this.FeatureManager, (IPlatformSeeker)null);
                foreach (IPlatformObject currentMPChild in m_MPPlatformCollection)
                {
                    detection.DetectDs230xBoards(currentMPChild);
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Holds the cookie from Advise in CreateDevice, which Unadvise in Dispose needs; it stays
        /// 0 until Advise succeeds.
        /// </summary>
        private int m_groupDataSinkCookie;
        /// <summary>
        /// Holds the cached tree, filled by the PlatformTree getter and replaced by
        /// RefreshPlatformTree.
        /// </summary>
        private PlatformTree<INavigatorNodes2> m_PlatformTree;
        /// <summary>
        /// Holds the last list handed out by TopologyDataList. It is null until that property is
        /// first read, and while it is null the refreshes in OnSingleDevicePropertyChanged and
        /// SetProcessorName are skipped.
        /// </summary>
        private MPTopologyGridList m_TopologyDataList;
        /// <summary>
        /// Holds the stored configuration; while it is null, AssignmentInfo derives a new one on
        /// each read.
        /// </summary>
        private IAssignmentInfo m_AssignmentInfoCurrentConfig;
        /// <summary>
        /// Created lazily by Platforms; many members here use the field directly.
        /// </summary>
        private MPPlatformCollection m_MPPlatformCollection;
        /// <summary>
        /// One invoker per instance decides, for each automation call, whether to re-dispatch it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Static and shared by all instances; GetSubModuleNumber and AppendNodesToPlatform read
        /// it.
        /// </summary>
        private static int m_siSubModuleNumber = 300;
        /// <summary>
        /// Static and shared by all instances; GetDeviceGuid returns it.
        /// </summary>
        private static Guid m_DeviceGuid = new Guid("(C22B066D-CC43-4885-9122-7DB3E30FF7E2)");
        #endregion
    }
}
