// Stand-in for the host program: the assignment data of its platform objects library (which board
// a platform is assigned to, and how), and the text resource of that library.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformManagement.PlatformObjects
{
    /// <summary>
    /// How a platform is assigned to hardware, with one child per member for a group.
    /// </summary>
    [TypeConverter(typeof(AssignmentInfo.Converter))]
    public class AssignmentInfo : IAssignmentInfo
    {
        private List<IAssignmentInfo> m_subItems = new List<IAssignmentInfo>();

        public AssignmentInfo()
        {
        }

        /// <summary>Takes the assignment from a register info and keeps that info.</summary>
        public AssignmentInfo(AssignmentMode mode, IPlatformRegisterInfo registerInfo)
        {
            Mode = mode;
            RegisterInfo = registerInfo;
            if (registerInfo == null)
                return;
            ConnectionType = registerInfo.ConnectionType;
            NetClient = registerInfo.IPAddress;
            PortAddress = registerInfo.PortAddress;
            SerialNumber = registerInfo.SerialNumber;
            MACAddress = registerInfo.MACAddress;
            BoardName = registerInfo.BoardName;
            if (!string.IsNullOrEmpty(registerInfo.PlatformType))
                PlatformType = (PlatformType)Enum.Parse(typeof(PlatformType), registerInfo.PlatformType);
            object processorName;
            if (registerInfo.Configuration.TryGetValue("ProcessorName", out processorName))
                ProcessorName = processorName as string;
        }

        /// <summary>A deep copy of another assignment.</summary>
        public AssignmentInfo(IAssignmentInfo source)
        {
            Mode = source.Mode;
            PlatformType = source.PlatformType;
            ConnectionType = source.ConnectionType;
            NetClient = source.NetClient;
            PortAddress = source.PortAddress;
            SerialNumber = source.SerialNumber;
            MACAddress = source.MACAddress;
            BoardName = source.BoardName;
            ProcessorName = source.ProcessorName;
            AssignmentInfo info = source as AssignmentInfo;
            if (info != null)
            {
                TopologyCheck = info.TopologyCheck;
                RegisterInfo = info.RegisterInfo;
            }
            foreach (IAssignmentInfo child in source.Children)
                Add((IAssignmentInfo)child.Clone());
        }

        public AssignmentMode Mode { get; set; }
        public PlatformType PlatformType { get; set; }
        public InterfaceConnectionType ConnectionType { get; set; }
        public string NetClient { get; set; }
        public int PortAddress { get; set; }
        public string SerialNumber { get; set; }
        public string MACAddress { get; set; }
        public string BoardName { get; set; }
        public string ProcessorName { get; set; }
        public bool TopologyCheck { get; set; }

        [Browsable(false)]
        public IPlatformRegisterInfo RegisterInfo { get; private set; }

        [Browsable(false)]
        public IEnumerable<IAssignmentInfo> Children
        {
            get { return m_subItems; }
        }

        protected List<IAssignmentInfo> SubItems
        {
            get { return m_subItems; }
        }

        public void Add(IAssignmentInfo child)
        {
            m_subItems.Add(child);
        }

        public object Clone()
        {
            return new AssignmentInfo(this);
        }

        /// <summary>True for a property that the property grid does not show.</summary>
        protected virtual bool FilterProperty(string name)
        {
            return name == "RegisterInfo" || name == "Children";
        }

        /// <summary>Shows an assignment in the property grid without its filtered properties.</summary>
        private class Converter : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor property in base.GetProperties(context, value, attributes))
                {
                    if (!((AssignmentInfo)value).FilterProperty(property.Name))
                        shown.Add(property);
                }
                return new PropertyDescriptorCollection(shown.ToArray());
            }
        }
    }
}

namespace torneTec.PlatformManagement.PlatformObjects.Properties
{
    public static class Resources
    {
        public static string IDS_APPLY_ASSIGNMENT
        {
            get { return "Applying the assignment of {0} ..."; }
        }
    }
}
