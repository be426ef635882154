using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Host;
using torneTec.PlatformObjects;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>A stand-in host project with one MP platform created as the host creates it.</summary>
    public class GroupFixture
    {
        public HostProject Host = new HostProject();
        public MPPlatform Mp;

        public GroupFixture(string name = "MP1")
        {
            Mp = Host.Create(new MPPlatform(), name);
        }

        public Device MpDevice { get { return (Device)Mp.Device; } }

        public BoardPlatform Board(string name, PlatformType type = PlatformType.DS1006)
        {
            return Host.Create(new BoardPlatform(type), name);
        }

        /// <summary>Hands a new board to the group as the device layer does.</summary>
        public BoardPlatform Member(string name, PlatformType type = PlatformType.DS1006)
        {
            BoardPlatform board = Board(name, type);
            ((torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPGroupDataSink)Mp).AddPlatform(board);
            return board;
        }

        public IPlatformGroup Group { get { return Mp; } }
    }
}
