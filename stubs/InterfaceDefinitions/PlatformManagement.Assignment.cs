// Stand-in for the host program: the assignment interfaces of
// torneTec.InterfaceDefinitions.PlatformManagement.Assignment (which board a platform is assigned to).
using System;
using System.Collections.Generic;
using torneTec.PlatformManagement.Automation;

namespace torneTec.InterfaceDefinitions.PlatformManagement.Assignment
{
    /// <summary>
    /// The board a platform is assigned to; a group's assignment holds one child per member.
    /// </summary>
    public interface IAssignmentInfo : ICloneable
    {
        IEnumerable<IAssignmentInfo> Children { get; }

        void Add(IAssignmentInfo child);

        AssignmentMode Mode { get; set; }

        PlatformType PlatformType { get; set; }

        InterfaceConnectionType ConnectionType { get; set; }

        string NetClient { get; set; }

        int PortAddress { get; set; }

        string SerialNumber { get; set; }

        string MACAddress { get; set; }

        string BoardName { get; set; }

        string ProcessorName { get; set; }

        bool TopologyCheck { get; set; }
    }

    public interface IPlatformAssignment
    {
        IAssignmentInfo AssignmentInfo { get; set; }

        void AssignFromRegisterInfo(AssignmentMode mode, IPlatformRegisterInfo registerInfo);

        object GetPlatformInformation(PlatformInformation information);
    }
}
