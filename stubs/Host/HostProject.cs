// Stand-in for the host program: its project (the platforms it holds, hidden or shown), its
// feature manager with the project/experiment events and the global state, and its part in
// creating a group's member boards (what the host does on a group's ChildrenRequested).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.ServiceProviderInterfaces;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Foundation.Utils;

namespace torneTec.PlatformManagement.Host
{
    public class HostProject : IFeatureManager, IPlatformObjectAccess, IProjectExperimentSupportEvents,
        IGlobalStateProvider, ISpServiceProvider
    {
        private Dictionary<string, IPlatformObject> m_platforms = new Dictionary<string, IPlatformObject>();
        private HashSet<string> m_hidden = new HashSet<string>();

        public event ProjectExperimentEventHandler OnExperimentClosed;
        public event ProjectExperimentEventHandler OnProjectClosed;

        /// <summary>The value the global state reports for RealtimeApplicationExecutionMode.</summary>
        public int RealtimeApplicationExecutionMode { get; set; }

        public object GetFeature(string featureId)
        {
            if (featureId == PlatformManagementConstants.s_FeatureProviderProjectExperimentSupport
                || featureId == PlatformManagementConstants.s_FeatureProviderGlobaleStateManager)
                return this;
            return null;
        }

        public object GetPlatformObjectAccess()
        {
            return this;
        }

        public object GetService(Guid serviceId)
        {
            return null;
        }

        public int GetGlobalState(GlobalState state, out int value)
        {
            value = state == GlobalState.RealtimeApplicationExecutionMode ? RealtimeApplicationExecutionMode : 0;
            return 0;
        }

        public void CloseExperiment()
        {
            if (OnExperimentClosed != null)
                OnExperimentClosed(this, new ProjectExperimentEventArgs());
        }

        public void CloseProject()
        {
            if (OnProjectClosed != null)
                OnProjectClosed(this, new ProjectExperimentEventArgs());
        }

        #region project
        /// <summary>Creates a platform as the host does and puts it into the project.</summary>
        public T Create<T>(T platform, string name) where T : DeviceExtensionBase
        {
            platform.Create(this, name);
            Add(platform);
            return platform;
        }

        /// <summary>Puts a platform into the project; a group's collection is subscribed to.</summary>
        public void Add(IPlatformObject platform)
        {
            m_platforms[platform.PoName] = platform;
            PropertyInfo platformsProperty = platform.GetType().GetProperty("Platforms", typeof(IPlatformObjectGroup));
            if (platformsProperty == null)
                return;
            object group = platformsProperty.GetValue(platform, null);
            EventInfo childrenRequested = group.GetType().GetEvent("ChildrenRequested");
            EventInfo setVisibility = group.GetType().GetEvent("SetPlatformVisibility");
            if (childrenRequested != null)
                childrenRequested.AddEventHandler(group, new EventHandler<CollectionEventArgs>(OnChildrenRequested));
            if (setVisibility != null)
                setVisibility.AddEventHandler(group, new EventHandler<SetVisibilityEventArgs>(OnSetPlatformVisibility));
        }

        public bool IsHidden(string name)
        {
            return m_hidden.Contains(name);
        }

        public void AddHiddenPlatformObject(string name)
        {
            m_hidden.Add(name);
        }

        public void RemoveHiddenPlatformObject(string name)
        {
            m_hidden.Remove(name);
        }

        /// <summary>The platforms the project shows, by name.</summary>
        public object GetPlatformObjects()
        {
            return m_platforms.Where(p => !m_hidden.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value);
        }

        public IPlatformObject CreatePlatformRegisterInfo(PlatformType type, string name)
        {
            PlatformRegisterInfo info = new PlatformRegisterInfo();
            info.Create(this, name);
            info.PlatformType = type.ToString();
            info.PortAddress = 0x300;
            return info;
        }

        private string FreeName(PlatformType type)
        {
            int index = 1;
            while (m_platforms.ContainsKey(type + "_" + index))
                index++;
            return type + "_" + index;
        }
        #endregion

        #region group members
        /// <summary>
        /// Creates a board for each child of the group's assignment that no member has yet, and
        /// hands it to the group as the device layer does.
        /// </summary>
        private void OnChildrenRequested(object sender, CollectionEventArgs e)
        {
            IPlatformObjectGroup group = (IPlatformObjectGroup)sender;
            IAssignmentInfo assignment = ((IPlatformAssignment)e.Platform).AssignmentInfo;
            foreach (IAssignmentInfo child in assignment.Children.ToList())
            {
                if (HasMember(group, child.ProcessorName))
                    continue;
                BoardPlatform board = Create(new BoardPlatform(child.PlatformType), FreeName(child.PlatformType));
                board.AssignmentInfo = (IAssignmentInfo)child.Clone();
                ((IMPGroupDataSink)e.Platform).AddPlatform(board);
            }
        }

        private static bool HasMember(IPlatformObjectGroup group, string processorName)
        {
            foreach (IPlatformObject member in group)
            {
                object name;
                member.GetProperty(PlatformProperty.ProcessorName, out name);
                if (string.Equals(name as string, processorName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private void OnSetPlatformVisibility(object sender, SetVisibilityEventArgs e)
        {
            if (e.Visible)
                RemoveHiddenPlatformObject(e.Platform.PoName);
            else
                AddHiddenPlatformObject(e.Platform.PoName);
        }
        #endregion
    }
}
