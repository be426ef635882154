// Stand-in for the host program: the service provider interfaces of torneTec.Common.ServiceProviderInterfaces.
using System;
using System.Runtime.InteropServices;

namespace torneTec.Common.ServiceProviderInterfaces
{
    /// <summary>
    /// The host's services, looked up by the GUID of their interface.
    /// </summary>
    public interface ISpServiceProvider
    {
        object GetService(Guid serviceId);
    }

    /// <summary>
    /// Services of the host's main component.
    /// </summary>
    [Guid("3F6A9C2E-8B41-4D7A-A0C5-7E2D19B4F830")]
    [ComVisible(true)]
    public interface IComponentServices
    {
        /// <summary>
        /// Window handle of the host's main window.
        /// </summary>
        IntPtr ApplicationWindow { get; }
    }
}
