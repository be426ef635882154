// Stand-in for the host program: the platform base classes of its foundation library
// (BasePlatform with the navigator tree, COMUsingPlatform with the device's property bag) and the
// small foundation types the plug-in names.
using System;
using System.Collections.Generic;
using System.IO;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Foundation.PlatformNodes;

namespace torneTec.PlatformManagement.Foundation
{
    /// <summary>
    /// A platform with a name and a navigator tree: a top node, a node of type "Device" below it,
    /// and the device's own nodes below that.
    /// </summary>
    public class BasePlatform
    {
        private PlatformTree<INavigatorNodes2> m_tree;

        public virtual string PoName { get; set; }

        /// <summary>The name of the platform in the experiment; the object name unless set.</summary>
        public virtual string PoExperimentName { get; set; }

        public virtual IPlatformTree PlatformTree
        {
            get
            {
                if (m_tree == null)
                    RefreshPlatformTree();
                return m_tree;
            }
        }

        public virtual bool RefreshPlatformTree()
        {
            PlatformNode<INavigatorNodes2> top = new PlatformNode<INavigatorNodes2>(PoName, "Platform");
            PlatformNode<INavigatorNodes2> device = new PlatformNode<INavigatorNodes2>(PoName, "Device");
            top.Add(device);
            device.Add(new PlatformNode<INavigatorNodes2>(PoName + " Variables", "Variables"));
            device.Add(new PlatformNode<INavigatorNodes2>(PoName + " Application", "RealTimeApplication"));
            m_tree = new PlatformTree<INavigatorNodes2>();
            ((BasicForest<object>)m_tree.Forest).Add(top);
            return true;
        }
    }

    /// <summary>A platform whose data lives in a COM device's property bag.</summary>
    public class COMUsingPlatform : BasePlatform
    {
        protected object m_device;

        public object Device
        {
            get { return m_device; }
        }

        public object PoInternalInterfaces
        {
            get { return m_device; }
        }

        public int GetProperty(PlatformProperty property, out object value)
        {
            value = null;
            IDeviceProperties properties = m_device as IDeviceProperties;
            return properties != null ? properties.GetProperty(property.ToString(), out value) : 1;
        }

        public int SetProperty(PlatformProperty property, object value)
        {
            IDeviceProperties properties = m_device as IDeviceProperties;
            return properties != null ? properties.SetProperty(property.ToString(), value) : 1;
        }

        public int GetDevicePropertyValue(string name, out object value)
        {
            value = null;
            IDeviceProperties properties = m_device as IDeviceProperties;
            return properties != null ? properties.GetProperty(name, out value) : 1;
        }

        public int SetDevicePropertyValue(string name, object value)
        {
            IDeviceProperties properties = m_device as IDeviceProperties;
            return properties != null ? properties.SetProperty(name, value) : 1;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigureAttribute : Attribute
    {
        public ConfigureAttribute(bool configure)
        {
            Configure = configure;
        }

        public bool Configure { get; private set; }
    }

    /// <summary>The real-time applications of a platform: the host keeps none for a group.</summary>
    public class RealTimeApplications : List<IRealTimeApplication>, IRealTimeApplications
    {
    }
}
