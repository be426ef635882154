// Stand-in for the host program: the multiprocessor interfaces of
// torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces.
using System;
using torneTec.PlatformManagement.Automation;

namespace torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces
{
    /// <summary>
    /// A multiprocessor system as its member collection sees it.
    /// </summary>
    public interface IMPConfiguration
    {
        /// <summary>The board type all members share.</summary>
        PlatformType SystemType { get; set; }

        bool IsAutomated { get; }

        /// <summary>How the members were configured; see <see cref="AllPlatformConfigurationModes"/>.</summary>
        int ConfigurationMode { get; }

        IPlatformObjectGroup Platforms { get; }

        /// <param name="index">A member's name or position.</param>
        string GetProcessorName(object index);
    }

    /// <summary>
    /// Values of <see cref="IMPConfiguration.ConfigurationMode"/>.
    /// </summary>
    public static class AllPlatformConfigurationModes
    {
        /// <summary>The members were configured from a system description file.</summary>
        public const int SdfContent = 1;
    }

    public class CollectionEventArgs2 : CollectionEventArgs
    {
        private readonly bool m_sendAddChildEvent;

        public CollectionEventArgs2(IPlatformObject platform, bool sendAddChildEvent)
            : base(platform)
        {
            m_sendAddChildEvent = sendAddChildEvent;
        }

        /// <summary>Whether the group announces the new member as an added child.</summary>
        public bool SendAddChildEvent
        {
            get { return m_sendAddChildEvent; }
        }
    }

    public class SetVisibilityEventArgs : EventArgs
    {
        private readonly IPlatformObject m_platform;
        private readonly bool m_visible;

        public SetVisibilityEventArgs(IPlatformObject platform, bool visible)
        {
            m_platform = platform;
            m_visible = visible;
        }

        public IPlatformObject Platform
        {
            get { return m_platform; }
        }

        public bool Visible
        {
            get { return m_visible; }
        }
    }
}
