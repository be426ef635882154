// Stand-in for the host program: a single-board platform (DS1006, DS1202, ...) as the host's board
// plug-ins give it, so that a multiprocessor group has members to hold.
using System;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Foundation.PlatformNodes;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformManagement.Host
{
    public class BoardPlatform : DeviceExtensionBase, IPlatformAssignment, IPlatformRegister, IConnectionEvents,
        IFlashSupportingPlatform, IPlatformNodes
    {
        private static int s_serialNumber = 1000;
        private PlatformType m_type;
        private IAssignmentInfo m_assignment;

        public BoardPlatform(PlatformType type)
        {
            m_type = type;
        }

        public override PlatformType ProvidedPlatformType { get { return m_type; } }

        /// <summary>Creates the board; its processor name starts as its name, and it has a serial number of its own.</summary>
        public override bool Create(object featureManager, object configuration)
        {
            bool created = base.Create(featureManager, configuration);
            SetDevicePropertyValue("ProcessorName", PoName);
            PlatformRegisterInfo registerInfo = new PlatformRegisterInfo();
            registerInfo.Name = PoName;
            registerInfo.PlatformType = m_type.ToString();
            registerInfo.PortAddress = 0x300;
            registerInfo.ProcessorName = PoName;
            registerInfo.SerialNumber = (++s_serialNumber).ToString();
            m_RegisterInfo = registerInfo;
            m_assignment = new AssignmentInfo(AssignmentMode.FCFW, registerInfo);
            return created;
        }

        public Device BoardDevice { get { return (Device)Device; } }

        #region IPlatformAssignment
        /// <summary>The board's assignment; its processor name is the device's.</summary>
        public IAssignmentInfo AssignmentInfo
        {
            get
            {
                object name;
                GetDevicePropertyValue("ProcessorName", out name);
                m_assignment.ProcessorName = name as string;
                return m_assignment;
            }
            set
            {
                m_assignment = value;
                if (!string.IsNullOrEmpty(value.ProcessorName))
                    SetDevicePropertyValue("ProcessorName", value.ProcessorName);
            }
        }

        public void AssignFromRegisterInfo(AssignmentMode mode, IPlatformRegisterInfo registerInfo)
        {
            AssignmentInfo = new AssignmentInfo(mode, registerInfo);
        }
        #endregion

        #region IPlatformRegister
        public void Register(IPlatformRegisterInfo registerInfo)
        {
            m_RegisterInfo = registerInfo;
        }

        public IPlatformRegisterInfo RegisterInfo { get { return m_RegisterInfo; } }
        #endregion

        #region IConnectionEvents
        public event EventHandler<EventArgs> PlatformConnected;
        public event EventHandler<EventArgs> PlatformDisconnected;
        public event EventHandler<EventArgs> PlatformPlugged;
        public event EventHandler<EventArgs> PlatformUnplugged;

        /// <summary>The device reports the board connected (or, with false, disconnected).</summary>
        public int OnPlatformConnected(bool connected)
        {
            return FireEvent(connected ? PlatformConnected : PlatformDisconnected);
        }

        /// <summary>The device reports the board plugged in (or, with false, unplugged).</summary>
        public int OnPlatformPlugged(bool plugged)
        {
            return FireEvent(plugged ? PlatformPlugged : PlatformUnplugged);
        }
        #endregion

        #region IFlashSupportingPlatform
        public bool ClearFlash(FlashOption options)
        {
            BoardDevice.FlashApplication = null;
            BoardDevice.Calls.Add("ClearFlash");
            return true;
        }

        public FlashOption Options { get; set; }

        public string RTApplication { get { return BoardDevice.FlashApplication; } }
        #endregion
    }
}
