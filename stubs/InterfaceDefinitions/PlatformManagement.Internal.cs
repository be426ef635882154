// Stand-in for the host program: the internal interfaces of
// torneTec.InterfaceDefinitions.PlatformManagement.Internal.
using System.Collections.Generic;

namespace torneTec.InterfaceDefinitions.PlatformManagement.Internal
{
    /// <summary>
    /// An object that offers the network clients used recently (for a drop-down in the property grid).
    /// </summary>
    public interface IRecentNetworkClients
    {
        List<string> RecentNetworkClients { get; set; }
    }
}
