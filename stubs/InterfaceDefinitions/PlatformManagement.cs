// Stand-in for the host program: the platform-object interfaces of
// torneTec.InterfaceDefinitions.PlatformManagement (platform objects, groups, registration,
// properties and the enums and names that go with them).
using System;
using System.Collections.Generic;
using torneTec.PlatformManagement.Automation;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    /// <summary>
    /// Read access to a platform's properties.
    /// </summary>
    public interface IPlatformProperties
    {
        /// <returns>0 on success.</returns>
        int GetProperty(PlatformProperty property, out object value);
    }

    /// <summary>
    /// A platform of the host's project.
    /// </summary>
    public interface IPlatformObject : IDisposable
    {
        string PoName { get; }

        string PoExperimentName { get; }

        /// <summary>The platform's device object.</summary>
        object PoInternalInterfaces { get; }

        PlatformType ProvidedPlatformType { get; }

        /// <returns>0 on success.</returns>
        int GetProperty(PlatformProperty property, out object value);

        /// <returns>0 on success.</returns>
        int SetProperty(PlatformProperty property, object value);
    }

    /// <summary>
    /// What the host knows of a registered platform. <see cref="PlatformType"/> is the name of a
    /// <see cref="torneTec.PlatformManagement.Automation.PlatformType"/> value.
    /// </summary>
    public interface IPlatformRegisterInfo
    {
        IDictionary<string, object> Configuration { get; }

        IEnumerable<IPlatformRegisterInfo> Children { get; }

        string Name { get; }

        string SerialNumber { get; }

        string MACAddress { get; }

        string BoardName { get; }

        InterfaceConnectionType ConnectionType { get; }

        string IPAddress { get; }

        int PortAddress { get; }

        string PlatformType { get; }
    }

    public interface IPlatformRegister
    {
        void Register(IPlatformRegisterInfo registerInfo);

        IPlatformRegisterInfo RegisterInfo { get; }
    }

    /// <summary>
    /// The members of a group platform. Enumerating it gives the active members.
    /// </summary>
    public interface IPlatformObjectGroup
    {
        IEnumerator<IPlatformObject> GetEnumerator();

        int Count { get; }

        bool ContainsKey(string key);

        void Insert(IPlatformObject newMember);

        IPlatformObject Add(PlatformType platformType);

        /// <param name="index">A name or a position.</param>
        IPlatformObject Item(object index);

        bool Remove(object index);

        bool RemoveAll();

        IPlatformObject Find(Predicate<IPlatformObject> match);

        event EventHandler<CollectionEventArgs> PlatformInserted;

        event EventHandler<CollectionEventArgs> PlatformRemoved;
    }

    public class CollectionEventArgs : EventArgs
    {
        private readonly IPlatformObject m_platform;

        public CollectionEventArgs(IPlatformObject platform)
        {
            m_platform = platform;
        }

        public IPlatformObject Platform
        {
            get { return m_platform; }
        }
    }

    public enum ChildrenSelection
    {
        DefaultOnes,
        ExistingOnes,
        All
    }

    public interface IPlatformGroup
    {
        bool ContainsChild(string childsName);

        IPlatformObject GetChild(string childsName);

        IPlatformObject[] GetChildren();

        IPlatformObject[] GetChildren(ChildrenSelection selector);
    }

    public delegate void ChildAddedEventHandler(IPlatformObject parent, IPlatformObject child);

    public delegate void ChildRemovedEventHandler(IPlatformObject parent, IPlatformObject child);

    public interface IPlatformGroupEvents
    {
        event ChildAddedEventHandler ChildAdded;

        event ChildRemovedEventHandler ChildRemoved;
    }

    /// <summary>
    /// Platform properties. The host keeps them in the device's property bag under the value's
    /// name.
    /// </summary>
    public enum PlatformProperty
    {
        Active = 0,
        DeviceMembership = 1,
        EnableTopologyCheck = 2,
        ProcessorName = 3,
        AssignmentMode = 4
    }

    /// <summary>
    /// Property numbers; each has the value of the <see cref="PlatformProperty"/> of the same name.
    /// </summary>
    public enum PlatformPropertyID
    {
        AssignmentMode = (int)PlatformProperty.AssignmentMode
    }

    /// <summary>
    /// Names of platform properties as register-info configuration keys.
    /// </summary>
    public static class PlatformPropertyNames
    {
        public const string EnableTopologyCheck = "EnableTopologyCheck";

        public const string ProcessorName = "ProcessorName";
    }

    public enum PlatformInformation
    {
        ActiveVariableDescription,
        ProcessorName
    }

    public enum WizardPurpose
    {
        NewPlatform,
        ConfigurePlatform
    }
}
