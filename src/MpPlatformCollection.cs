/*
 * Keeps the boards of a multiprocessor configuration in two lists, active members and hidden
 * shadow members, and exposes them through several collection interfaces plus a COM automation
 * surface. Name lookups try the processor name first, then the experiment name, then the platform
 * name. Adding a board works in three steps: build an assignment description of the current
 * members, apply a temporary one that holds only the new board while ChildrenRequested is raised,
 * then apply the full description. Inserting keeps processor names distinct, and the first member
 * sets the system type. Automation members re-dispatch through an STA invoker, honour a
 * configuration lock stored in the AppDomain, and run state and type guards before they delegate
 * to the group methods.
 */
namespace torneTec.PlatformObjects
{
    using torneTec.Common.Automation;
    using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
    using torneTec.InterfaceDefinitions.PlatformManagement;
    using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
    using torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces;
    using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformManagement.Foundation;
    using torneTec.PlatformManagement.PlatformObjects;
    using torneTec.PlatformObjects.RDV.Resources;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComDefaultInterface(typeof(IPmPlatforms))]
    public sealed partial class MPPlatformCollection : IPlatformObjectGroup, IPmPlatforms, IPlatformCollection, IDisposable
    {
        /// <summary>
        /// Members that are currently part of the group. Count, enumeration, index access and name
        /// lookups see only this list.
        /// </summary>
        private List<IPlatformObject> m_activePlatforms = new List<IPlatformObject>();
        /// <summary>
        /// Configuration this collection belongs to. It supplies SystemType, IsAutomated and
        /// ConfigurationMode to the guards, and it receives the system type of the first inserted
        /// member.
        /// </summary>
        private IMPConfiguration m_mpConfig;
        /// <summary>
        /// The same configuration as an MPPlatform, or null when it is another type. Add, the
        /// visibility events and the project lookup go through it.
        /// </summary>
        private MPPlatform m_MpPlatform;
        /// <summary>
        /// Raised after a member leaves the active list by removal, replacement or disposal. Moving
        /// a member into the shadow list raises SetPlatformVisibility instead.
        /// </summary>
        public event EventHandler<CollectionEventArgs> PlatformRemoved;
        /// <summary>
        /// Raised after InsertInternal or Replace adds a member to the active list. InsertInternal
        /// passes a CollectionEventArgs2 that carries whether a child event should follow.
        /// </summary>
        public event EventHandler<CollectionEventArgs> PlatformInserted;
        /// <summary>
        /// Raised by Add, through FireChildrenRequestedEvent, while the platform temporarily holds
        /// an assignment with only the new board.
        /// </summary>
        public event EventHandler<CollectionEventArgs> ChildrenRequested;
        /// <summary>
        /// Raised when the first member of an empty collection sets the configuration's system
        /// type.
        /// </summary>
        public event EventHandler<CollectionEventArgs> PlatformTypeChanged;
        /// <summary>
        /// Raised with the MPPlatform as sender when a member moves between the lists. The flag is
        /// false when the member is hidden and true when it is shown.
        /// </summary>
        public event EventHandler<SetVisibilityEventArgs> SetPlatformVisibility;

        /// <summary>
        /// Decides whether an automation call must be re-dispatched, and performs that call. Every
        /// IPmPlatforms member checks it first.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Exposes the shadow list itself, not a copy, so callers' changes affect this collection.
        /// The setter replaces the list that the move, find, sort and dispose methods work on.
        /// </summary>
        public List<IPlatformObject> ShadowPlatforms
        {
            get
            {
                return m_shadowPlatforms;
            }
            set
            {
                m_shadowPlatforms = value;
            }
        }

        /// <summary>
        /// Members hidden from view but still owned by the group. Count and name lookups leave them
        /// out, while Find, FindAll, Sort and Dispose include them.
        /// </summary>
        private List<IPlatformObject> m_shadowPlatforms = new List<IPlatformObject>();

        /// <summary>
        /// The configuration is kept twice: once as the interface for the guards, and once, when
        /// the cast succeeds, as MPPlatform for assignment work.
        /// </summary>
        public MPPlatformCollection(IMPConfiguration mpConfig)
        {
            m_mpConfig = mpConfig;
            m_MpPlatform = m_mpConfig as MPPlatform;
        }

        /// <summary>
        /// Only DS1006 and DS1202 boards can form a multiprocessor group. Every other type returns
        /// false.
        /// </summary>
        public static bool IsValidMPPlatformType(PlatformType platformType)
        {
            switch (platformType)
            {
                case PlatformType.DS1006:
                    return true;
                case PlatformType.DS1202:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Takes a boxed device type. A value that cannot be unboxed to DeviceTypes is caught and
        /// treated as invalid, as is every type other than the two multiprocessor ones.
        /// </summary>
        public static bool isValidMPDeviceType(object dtype)
        {
            try
            {
                switch ((DeviceTypes)dtype)
                {
                    case DeviceTypes.DS1006:
                        return true;
                    case DeviceTypes.DS1202:
                        return true;
                }
            }
            catch (InvalidCastException) { }
            return false;
        }

        /// <summary>
        /// Maps a boxed device type to the matching platform type. Any other value, including one
        /// that cannot be unboxed, ends in ArgumentOutOfRangeException.
        /// </summary>
        public static PlatformType ConvertDeviceType(object dType)
        {
            try
            {
                switch ((DeviceTypes)dType)
                {
                    case DeviceTypes.DS1006:
                        return PlatformType.DS1006;
                    case DeviceTypes.DS1202:
                        return PlatformType.DS1202;
                }
            }
            catch (InvalidCastException) { }
            throw new ArgumentOutOfRangeException("Unknown DeviceType");
        }

        /// <summary>
        /// Inverse of ConvertDeviceType for the two multiprocessor types. Any other platform type
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static DeviceTypes ConvertPlatformType(PlatformType platformType)
        {
            switch (platformType)
            {
                case PlatformType.DS1006:
                    return DeviceTypes.DS1006;
                case PlatformType.DS1202:
                    return DeviceTypes.DS1202;
                default:
                    throw new ArgumentOutOfRangeException("Unknown PlatformType");
            }
        }

        /// <summary>
        /// Searches the active list three times, in order of precedence: processor name ignoring
        /// case, then exact experiment name, then exact platform name. Example: member A has
        /// processor name CPU1 and member B has platform name cpu1, so cpu1 returns A. Returns null
        /// when no pass matches. Shadow members are never found.
        /// </summary>
        public IPlatformObject ItemByName(string name)
        {
            IPlatformObject result = GetChildByProcessorName(name);
            if (result != null)
                return result;
            result = GetChildByPoExperimentName(name);
            if (result != null)
                return result;
            return GetChildByPoName(name);
        }

        public IPlatformObject GetChildByProcessorName(string name)
        {
            foreach (IPlatformObject platform in m_activePlatforms)
            {
                string processorName = MpExtensionHelpers.GetProcessorNameProperty(platform);
                // Members without a processor name are skipped, so an empty processor name never
                // matches.
                if (!string.IsNullOrEmpty(processorName) && processorName.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    return platform;
            }
            return null;
        }

        public IPlatformObject GetChildByPoExperimentName(string name)
        {
            foreach (IPlatformObject platform in m_activePlatforms)
            {
                // Ordinal comparison, so case must match here, unlike in the processor name pass.
                if (platform.PoExperimentName == name) return platform;
            }
            return null;
        }

        public IPlatformObject GetChildByPoName(string name)
        {
            foreach (IPlatformObject platform in m_activePlatforms)
            {
                if (platform.PoName == name) return platform;
            }
            return null;
        }

        /// <summary>
        /// Enumerates the active list directly. The List enumerator throws if the collection
        /// changes while enumeration is in progress.
        /// </summary>
        public IEnumerator<IPlatformObject> GetEnumerator()
        {
            return m_activePlatforms.GetEnumerator();
        }

        /// <summary>
        /// Counts active members only; shadow members are not included.
        /// </summary>
        public int Count
        {
            get
            {
                return m_activePlatforms.Count;
            }

        }

        /// <summary>
        /// Normal insert path. Listeners receive the flag that asks for a child event.
        /// </summary>
        public void Insert(IPlatformObject NewMember)
        {
            InsertInternal(NewMember, true);
        }

        /// <summary>
        /// Used to prevent adding a platform without child Event, e.g. while loading the initconfig
        /// </summary>
        /// <param name="NewMember"></param>
        public void InsertNoAddChildEvent(IPlatformObject NewMember)
        {
            InsertInternal(NewMember, false);
        }

        /// <summary>
        /// adds a new LDS to the internal collection of NDS platforms
        /// the processor name is made unique
        /// </summary>
        /// <param name="NewMember">new platform</param>
        private void InsertInternal(IPlatformObject NewMember, bool SendAddChildEvent)
        {
            // When the configuration is not an MPPlatform, the member is not added, although the
            // system type below is still set for an empty collection.
            MPPlatform theMpPlatform = m_mpConfig as MPPlatform;
            // The first member decides the system type of the whole group. Later CheckPlatformType
            // calls compare against it.
            if (Count == 0)
            {
                m_mpConfig.SystemType = NewMember.ProvidedPlatformType;
                if (PlatformTypeChanged != null)
                    PlatformTypeChanged(this, new CollectionEventArgs(NewMember));
            }
            if (NewMember != null && theMpPlatform != null)
            {
                // A processor name already used by another member is replaced by a default name
                // from the helper, so active processor names stay distinct.
                string processorName = MpExtensionHelpers.GetProcessorNameProperty(NewMember);
                if (!MpExtensionHelpers.IsProcessorNameUnique(this, processorName))
                {
                    processorName = MpExtensionHelpers.CreateFreeDefaultProcessorName(this);
                    MpExtensionHelpers.SetProcessorNameProperty(NewMember, processorName);
                }
                object currentMode;
                // A user-defined assignment mode is switched to FCFW before the member joins.
                // Other modes are kept.
                NewMember.GetProperty((PlatformProperty)PlatformPropertyID.AssignmentMode, out currentMode);
                if (object.Equals(AssignmentMode.UserDefined, currentMode))
                {
                    NewMember.SetProperty((PlatformProperty)PlatformPropertyID.AssignmentMode, AssignmentMode.FCFW);
                }
                // The member is appended first and announced only then, so PlatformInserted
                // handlers already see it in the collection.
                m_activePlatforms.Add(NewMember);
                if (PlatformInserted != null)
                    PlatformInserted(this, new CollectionEventArgs2(NewMember, SendAddChildEvent));
            }
        }

        /// <summary>
        /// Adds a Platform to the Platformlist
        /// A new Device will be added to configuration. The Settings of this Device are derivered from the already added
        /// devices.
        /// </summary>
        /// <param name="PlatformType"> Type of the platform to add </param>
        /// <returns> null </returns>
        IPlatformObject IPlatformObjectGroup.Add(PlatformType PlatformType)
        {
            // Outside automation an invalid type does nothing; under automation it raises a
            // COMException. In both cases the method returns null, so callers find the new board
            // only by looking at the collection afterwards.
            if (IsValidMPPlatformType(PlatformType))
            {
                MPAssignmentInfo prototypeInfo = null;
                try
                {
                    // Describes the current members. It is the template for the new board and also
                    // the full assignment that is applied again at the end.
                    prototypeInfo = GenerateMpAssignmentInfoFromMpPlatform(m_MpPlatform);
                    AssignmentMode prototypeMode = AssignmentMode.FCFW;
                    // This will be the register info of the new MpPlatform
                    PlatformRegisterInfo RegInfo = new PlatformRegisterInfo();
                    // Check if we already have a platform inside that we can use as a prototype
                    int numUsedPlatforms = prototypeInfo.Children.Count();
                    // With existing members, the first child supplies the mode, connection type
                    // and IP address of the new board. For an empty group the board is local, with
                    // FCFW mode.
                    if (numUsedPlatforms > 0)
                    {
                        AssignmentInfo templateAssignment = prototypeInfo.Children.First() as AssignmentInfo;
                        prototypeMode = templateAssignment.Mode;
                        RegInfo.ConnectionType = templateAssignment.RegisterInfo.ConnectionType;
                        RegInfo.IPAddress = templateAssignment.RegisterInfo.IPAddress;
                    }
                    else // This is the first platform
                    {
                        // No prototype platform exists, so all parameters are set to their defaults
                        prototypeMode = AssignmentMode.FCFW;
                        RegInfo.ConnectionType = InterfaceConnectionType.Local;
                    }

                    RegInfo.PlatformType = PlatformType.ToString();
                    // set free portAddress from our helper methods
                    RegInfo.PortAddress = MpExtensionHelpers.GetNextUnusedDefaultPortAddress(prototypeInfo);
                    // set free processor name
                    RegInfo.Configuration.Add("ProcessorName",
                        MpExtensionHelpers.CreateFreeDefaultProcessorName(prototypeInfo));
                    // register info to the new MP Platform
                    AssignmentInfo assignment = new AssignmentInfo(prototypeMode, RegInfo);
                    // A second group assignment that holds only the new board is applied before
                    // ChildrenRequested, so handlers of that event see just that board. It keeps
                    // the mode of the current group.
                    PlatformRegisterInfo RegInfoNew = new PlatformRegisterInfo();
                    RegInfoNew.Active = true;
                    RegInfoNew.PlatformType = PlatformType.MultiProcessor.ToString();
                    MPAssignmentInfo newMpAssignmentInfo = new MPAssignmentInfo(prototypeInfo.Mode, RegInfoNew);
                    newMpAssignmentInfo.Add(assignment);
                    m_MpPlatform.SetAssignmentInfo(newMpAssignmentInfo);
                    // let the MP-Master class handle the add. In this way all children are automatically selected
                    FireChildrenRequestedEvent(m_MpPlatform);
                    // Add the new Assignment in the MpPlatform
                    prototypeInfo.Add(assignment);
                    // The full description, the current members plus the new board, replaces the
                    // temporary one-board assignment.
                    m_MpPlatform.SetAssignmentInfo(prototypeInfo);
                }
                catch (Exception)
                {
                    // The temporary one-board assignment gives way to the members' own, and the
                    // failure reaches the caller.
                    if (prototypeInfo != null)
                        m_MpPlatform.SetAssignmentInfo(prototypeInfo);
                    throw;
                }
            }
            else
            {
                if (m_mpConfig.IsAutomated)
                {
                    throw new COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_UNABLE_TO_ADD_NO_MP_DEVICE, PlatformType));
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a group assignment from the platform's name, display name and topology check
        /// setting, with one child per member. The setting is unboxed to int, so it must be stored
        /// as an int. Each child carries the member's processor name, mode and connection details.
        /// The first member's connection type and IP address also become the group's: with member
        /// IPs A then B, the group gets A.
        /// </summary>
        public static MPAssignmentInfo GenerateMpAssignmentInfoFromMpPlatform(MPPlatform theMpPlatform)
        {
            PlatformRegisterInfo RegInfo = new PlatformRegisterInfo();
            RegInfo.Active = true;
            RegInfo.PlatformType = PlatformType.MultiProcessor.ToString();
            RegInfo.DisplayName = theMpPlatform.DisplayName;
            RegInfo.Name = theMpPlatform.Name;
            object topologyCheckValue = null;
            MpExtensionHelpers.GetPlatformPropertyValue(theMpPlatform, "EnableTopologyCheck", out topologyCheckValue);
            int enableTopologyCheck = (int)topologyCheckValue;
            RegInfo.Configuration.Add("EnableTopologyCheck", enableTopologyCheck);
            // Records whether the group connection was already taken from a member, so only the
            // first member sets it.
            bool firstPart = false;
            // This will be the assignment info for the new MP-Platform, we will return this later and also add all MP sub platforms in it
            MPAssignmentInfo prototypeInfo = new MPAssignmentInfo(AssignmentMode.FCFW, RegInfo);
            // for each sub platform we will generate an AssignmentInfo. At the end store them in the prototype info which we will then return to the caller
            foreach (IPlatformObject platform in theMpPlatform.Platforms)
            {
                var cutRegInfo = new PlatformRegisterInfo();
                var processorName = MpExtensionHelpers.GetProcessorNameProperty(platform);
                // set ProcessorName here also, otherwise the MPDevices will not have correct processor names!
                cutRegInfo.Configuration.Add("ProcessorName", processorName);
                // For a system type other than DS1006 and DS1202, neither branch runs, so the
                // child gets only the processor name and FCFW mode.
                AssignmentMode mode = AssignmentMode.FCFW;
                // Check if we have a master/slave configuration
                if (theMpPlatform.SystemType == PlatformType.DS1006)
                {
                    IPlatformAssignment assignment = platform as IPlatformAssignment;
                    // copy the assignment info so we can modify it safely
                    IAssignmentInfo assignmentInfo = assignment.AssignmentInfo.Clone() as IAssignmentInfo;
                    // cut away registry info so that ressources can be deleted
                    IPlatformRegisterInfo subRegInfo = PlatformRegisterInfo.Create(assignmentInfo);
                    // get information that is used for the MP-Platform
                    mode = assignmentInfo.Mode;
                    cutRegInfo.ConnectionType = subRegInfo.ConnectionType;
                    cutRegInfo.IPAddress = subRegInfo.IPAddress;
                    cutRegInfo.PortAddress = subRegInfo.PortAddress;
                    cutRegInfo.SerialNumber = subRegInfo.SerialNumber;
                    cutRegInfo.BoardName = subRegInfo.BoardName;
                    cutRegInfo.PlatformType = PlatformType.DS1006.ToString();
                    if (!firstPart)
                    {
                        RegInfo.ConnectionType = subRegInfo.ConnectionType;
                        RegInfo.IPAddress = subRegInfo.IPAddress;
                        prototypeInfo.ConnectionType = subRegInfo.ConnectionType;
                        prototypeInfo.NetClient = subRegInfo.IPAddress;
                        firstPart = true;
                    }
                }
                else if (theMpPlatform.SystemType == PlatformType.DS1202)
                {
                    IPlatformAssignment assignment = platform as IPlatformAssignment;
                    // Unlike the DS1006 branch, the member's own assignment object is used here
                    // without cloning.
                    IAssignmentInfo assignmentInfo = assignment.AssignmentInfo;
                    // cut away registry info so that ressources can be deleted
                    IPlatformRegisterInfo subRegInfo = PlatformRegisterInfo.Create(assignmentInfo);
                    // get information that is used for the MP-Platform
                    mode = assignmentInfo.Mode;
                    cutRegInfo.ConnectionType = subRegInfo.ConnectionType;
                    cutRegInfo.IPAddress = subRegInfo.IPAddress;
                    cutRegInfo.PortAddress = subRegInfo.PortAddress;
                    cutRegInfo.SerialNumber = subRegInfo.SerialNumber;
                    cutRegInfo.BoardName = subRegInfo.BoardName;
                    cutRegInfo.PlatformType = PlatformType.DS1202.ToString();
                    if (!firstPart)
                    {
                        RegInfo.ConnectionType = subRegInfo.ConnectionType;
                        RegInfo.IPAddress = subRegInfo.IPAddress;
                        prototypeInfo.ConnectionType = subRegInfo.ConnectionType;
                        prototypeInfo.NetClient = subRegInfo.IPAddress;
                        firstPart = true;
                    }
                }
                // Children are added in member order, so child order follows the platform's member
                // list.
                AssignmentInfo newAssignment = new AssignmentInfo(mode, cutRegInfo);
                prototypeInfo.Add(newAssignment);
            }
            return prototypeInfo;
        }

        /// <summary>
        /// returns a platform that is named by its index
        /// </summary>
        /// <param name="index">name or index of the platform</param>
        /// <returns>the platform</returns>
        IPlatformObject IPlatformObjectGroup.Item(object index)
        {
            // A string goes through ItemByName. Any other value is unboxed to int and used as a
            // position in the active list. Null, a non-int value or a position out of range gives
            // null, which becomes a COMException under automation. Example: with two members, 1
            // returns the second and 2 returns null.
            IPlatformObject result = null;
            if (index != null)
            {
                TypeCode typeCode = System.Convert.GetTypeCode(index);
                if (TypeCode.String == typeCode)
                {
                    result = ItemByName((string)index);
                }
                else
                {
                    try
                    {
                        result = m_activePlatforms[(int)index];
                    }
                    catch (InvalidCastException) { }
                    catch (ArgumentOutOfRangeException) { }
                }

            }
            if ((result == null) && (m_mpConfig.IsAutomated))
            {
                throw new COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_NO_DEVICE_AT_INDEX, index));
            }
            return result;
        }

        /// <summary>
        /// Removes a platform from platformlist by the platform name/index 
        /// </summary>
        /// <param name="Index"> The name or index of the platform to remove. </param>
        bool IPlatformObjectGroup.Remove(object Index)
        {
            // A string removes by name, a member object by its position, and any other value is
            // unboxed to int as a position. A value that cannot be unboxed, or an object not in
            // the list, returns false.
            bool removed = false;
            TypeCode typeCode = System.Convert.GetTypeCode(Index);
            if (TypeCode.String == typeCode)
            {
                removed = RemoveByName((string)Index);
            }
            else if (Index is IPlatformObject)
            {
                // IndexOf gives -1 for an object not in the active list, and RemoveByIndex rejects
                // -1.
                int i = m_activePlatforms.IndexOf(Index as IPlatformObject);
                removed = RemoveByIndex(i);
            }
            else
            {
                try
                {
                    removed = RemoveByIndex((int)Index);
                }
                catch (InvalidCastException) { }
            }
            return removed;
        }

        bool IPlatformObjectGroup.RemoveAll()
        {
            // The first element is removed as many times as there were members at the start, each
            // time through Remove with a boxed 0. PlatformRemoved therefore fires once per member,
            // in list order. The result tells whether the list ended up empty.
            int iCountPlatforms = m_activePlatforms.Count;
            for (int i = 0; i < iCountPlatforms; i++)
            {
                ((IPlatformObjectGroup)this).Remove(0);
            }
            return (m_activePlatforms.Count == 0);
        }

        /// <summary>
        /// Replaces a platform by a new one
        /// </summary>
        /// <param name="key">The LDS to be replaced</param>
        /// <param name="NewPlatform">The new LDS</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool Replace(string key, IPlatformObject NewPlatform)
        {
            if (!ContainsKey(key))
            {
                return false;
            }
            IPlatformObject platform = ItemByName(key);
            // The old member's position is read before removal, so the new member takes the same
            // place. Unlike InsertInternal, this path leaves the new member's processor name and
            // assignment mode unchanged.
            int index = m_activePlatforms.IndexOf(platform);
            m_activePlatforms.Remove(platform);
            m_activePlatforms.Insert(index, NewPlatform);
            // Removal is announced before insertion. Both announcements happen after the list
            // already holds the new member.
            if (PlatformRemoved != null)
                PlatformRemoved(this, new CollectionEventArgs(platform));
            if (PlatformInserted != null)
                PlatformInserted(this, new CollectionEventArgs(NewPlatform));
            return true;
        }

        public bool UpdateKey(IPlatformObject ExistingPlatform, string NewKey)
        {
            // set new processor name property, this can fail if the name is not unique
            // Returns the helper's result. False means the name was not accepted, for example
            // because it was not unique.
            return MpExtensionHelpers.SetProcessorNameProperty(ExistingPlatform, NewKey);
        }

        /// <summary>
        /// Checks, wether a object with a given name is in platformlist
        /// </summary>
        /// <param name="key"> The object name.</param>
        /// <returns> returns true if object is in collection, otherwise false. </returns>
        public bool ContainsKey(string key)
        {
            // Uses the same three-pass lookup as ItemByName, so a processor, experiment or
            // platform name of an active member counts. Shadow members do not.
            if (ItemByName(key) != null)
            {
                return true;
            }
            return false;
        }

        private bool RemoveAll()
        {
            // Guards run first: the device must be disconnected, and the configuration must not be
            // in SdfContent mode.
            this.CheckDisconnectedState();
            this.CheckConfigurationType();
            return ((IPlatformObjectGroup)this).RemoveAll();
        }

        private object Add(PlatformType PlatformType)
        {
            this.CheckDisconnectedState();
            this.CheckConfigurationType();
            // The type check is added to the common guards, so a mismatch or a non-multiprocessor
            // type fails before any assignment is built. The returned value is the group Add
            // result, which is null.
            this.CheckPlatformType(PlatformType);

            return ((IPlatformObjectGroup)this).Add(PlatformType);
        }

        private bool Contains(object Index)
        {
            // The index is cast to string, so a non-string value throws InvalidCastException
            // instead of returning false.
            return ContainsKey((string)Index);
        }

        public object Item(object Index)
        {
            // Public pass-through to the group Item. IPlatformCollection.Item and the automation
            // Item both use it.
            return ((IPlatformObjectGroup)this).Item(Index);
        }

        private void Remove(object Index)
        {
            // Same guards as RemoveAll. The removal result is discarded.
            this.CheckDisconnectedState();
            this.CheckConfigurationType();
            ((IPlatformObjectGroup)this).Remove(Index);
        }

        private object AddWithCustomName(PlatformType PlatformType, string PlatformName)
        {
            // The guards of Add run first. The name is checked before anything is added, so a
            // rejected name leaves the collection unchanged.
            this.CheckDisconnectedState();
            this.CheckConfigurationType();
            this.CheckPlatformType(PlatformType);
            this.CheckCustomProcessorName(PlatformName);

            // The count before the call shows whether Add produced a new member. If it did not,
            // nothing is renamed and null is returned.
            int countBefore = m_activePlatforms.Count;
            ((IPlatformObjectGroup)this).Add(PlatformType);
            // The new board is inserted at the end of the list while Add runs. It takes the given
            // name in place of the generated one.
            IPlatformObject newPlatform = null;
            if (m_activePlatforms.Count > countBefore)
            {
                newPlatform = m_activePlatforms[m_activePlatforms.Count - 1];
                // The name was already checked for validity and uniqueness above. The rename
                // result is not checked.
                UpdateKey(newPlatform, PlatformName);
            }
            return newPlatform;
        }

        /// <summary>
        /// A platform of the host's project, given by name or by position, becomes a member. It is
        /// hidden in the project and inserted, as IMPGroupDataSink.AddPlatform does. Returns false
        /// when there is no such platform or it is already a member.
        /// </summary>
        private bool AddProjectPlatform(object Index)
        {
            this.CheckDisconnectedState();
            this.CheckConfigurationType();

            // The host's platform objects are read as a dictionary keyed by name. A position index
            // counts through its values in their enumeration order.
            IPlatformObjectAccess platformAccess = m_MpPlatform.FeatureManager.GetPlatformObjectAccess() as IPlatformObjectAccess;
            IDictionary<string, IPlatformObject> projectPlatforms = platformAccess.GetPlatformObjects() as IDictionary<string, IPlatformObject>;
            IPlatformObject platform = null;
            if (Index is string)
            {
                projectPlatforms.TryGetValue((string)Index, out platform);
            }
            else if (Index is int)
            {
                platform = projectPlatforms.Values.ElementAtOrDefault((int)Index);
            }
            // A platform that is already active or hidden in this group is rejected, so it never
            // sits in both lists or twice in one.
            if ((platform == null) || m_activePlatforms.Contains(platform) || m_shadowPlatforms.Contains(platform))
            {
                return false;
            }
            // The type check runs after the lookup because the type is known only from the
            // platform that was found.
            this.CheckPlatformType(platform.ProvidedPlatformType);

            // The platform is hidden in the project before Insert. Insert then renames it if
            // needed and raises PlatformInserted with the child event flag set.
            platformAccess.AddHiddenPlatformObject(platform.PoName);
            Insert(platform);
            return true;
        }

        private bool AddExistingPlatform(object Index)
        {
            // Reports only whether a shadow member could be reactivated.
            return ActivateShadowPlatform(Index) != null;
        }

        private bool AddExistingWithCustomName(object Index, string PlatformName)
        {
            // The custom name is validated before activation, so a rejected name leaves the shadow
            // list unchanged. The later rename result is ignored.
            this.CheckCustomProcessorName(PlatformName);
            IPlatformObject platform = ActivateShadowPlatform(Index);
            if (platform == null)
            {
                return false;
            }
            UpdateKey(platform, PlatformName);
            return true;
        }

        /// <summary>
        /// A shadowed member, given by experiment name, name or position in the shadow list,
        /// becomes active again and is shown. Returns null when there is no such member.
        /// </summary>
        private IPlatformObject ActivateShadowPlatform(object Index)
        {
            this.CheckDisconnectedState();
            this.CheckConfigurationType();

            IPlatformObject platform = null;
            if (Index is string)
            {
                // A string matches the experiment name or the platform name, case-sensitively. An
                // int is a position in the shadow list, and ElementAtOrDefault returns null
                // outside its range.
                platform = m_shadowPlatforms.Find(x => (x.PoExperimentName == (string)Index) || (x.PoName == (string)Index));
            }
            else if (Index is int)
            {
                platform = m_shadowPlatforms.ElementAtOrDefault((int)Index);
            }
            // The move looks the member up again by experiment name, appends it to the active list
            // and raises SetPlatformVisibility with true.
            if ((platform == null) || !MovePlatformToActiveCollection(platform.PoExperimentName))
            {
                return null;
            }
            // As in InsertInternal, a clashing processor name is replaced by a free default name.
            if (m_activePlatforms.Count(x => MpExtensionHelpers.GetProcessorNameProperty(x).Equals(MpExtensionHelpers.GetProcessorNameProperty(platform), StringComparison.InvariantCultureIgnoreCase)) > 1)
            {
                MpExtensionHelpers.SetProcessorNameProperty(platform, MpExtensionHelpers.CreateFreeDefaultProcessorName(this));
            }
            return platform;
        }

        /// <summary>
        /// Throws the COMExceptions of MPRegisterInfo.AddWithCustomName for an invalid or a
        /// non-unique processor name.
        /// </summary>
        private void CheckCustomProcessorName(string processorName)
        {
            // Validity is checked first, so a name that is both invalid and taken fails with the
            // invalid-name message.
            if (!torneTec.PlatformManagement.Foundation.Utils.ProcessorNameGenerator.IsValidProcessorName(processorName))
            {
                throw new COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_PROCESSORNAME_INVALID, processorName));
            }
            if (!MpExtensionHelpers.IsProcessorNameUnique(this, processorName))
            {
                throw new COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_RENAME_PROCESSOR_NOT_UNIQUE, processorName));
            }
        }


        private void CheckDisconnectedState()
        {
            // The configuration is expected to be a DeviceExtensionBase. Its own check decides
            // whether the device state allows changes.
            DeviceExtensionBase deviceExt = m_mpConfig as DeviceExtensionBase;
            deviceExt.CheckDeviceStateDisconnected();
        }

        private void CheckConfigurationType()
        {
            // Changing boards is rejected while ConfigurationMode is SdfContent.
            if (m_mpConfig.ConfigurationMode == AllPlatformConfigurationModes.SdfContent)
            {
                throw new COMException(torneTec.PlatformObjects.RDV.Resources.RDVResources.IDS_EXCEPTION_MP_UNABLE_TO_REMOVE_DEV_VARDESC_ADDED);
            }
        }

        private void CheckPlatformType(PlatformType platformtype)
        {
            // The type is constrained only when the configuration already has platforms: the first
            // board may be either multiprocessor type, later ones must equal SystemType. Example:
            // SystemType DS1006 with two boards and DS1202 requested gives the mismatch message.
            if ((m_mpConfig.Platforms.Count > 0) && (m_mpConfig.SystemType != platformtype))
            {
                throw new COMException(string.Format(torneTec.PlatformObjects.RDV.Resources.RDVResources.IDS_EXCEPTION_MP_UNABLE_TO_ADD_TYPE_MISSMATCH, m_mpConfig.SystemType, platformtype));
            }
            if (!IsValidMPPlatformType(platformtype))
            {
                throw new COMException(string.Format(torneTec.PlatformObjects.RDV.Resources.RDVResources.IDS_EXCEPTION_MP_UNABLE_TO_ADD_NO_MP_DEVICE, platformtype));
            }
        }

        public void FireChildrenRequestedEvent(MPPlatform thePlatform)
        {
            if (ChildrenRequested != null)
            {
                // The sender is the collection, and the argument carries the MPPlatform whose
                // assignment was just set.
                ChildrenRequested(this, new CollectionEventArgs(thePlatform));
            }
        }



        #region IDisposable Members

        public void Dispose()
        {
            // Each active member is taken from the front, removed, announced through
            // PlatformRemoved and only then disposed, so handlers still receive a live object.
            while (m_activePlatforms.Count > 0)
            {
                IPlatformObject lds = m_activePlatforms[0];
                m_activePlatforms.RemoveAt(0);
                if (PlatformRemoved != null)
                    PlatformRemoved(this, new CollectionEventArgs(lds));
                lds.Dispose();
            }
            // Hidden boards belong to the collection as well.
            foreach (IPlatformObject lds in m_shadowPlatforms)
                lds.Dispose();
            m_shadowPlatforms.Clear();
        }
        #endregion

        private bool RemoveByIndex(int i)
        {
            // An index outside 0 to Count-1, including the -1 from IndexOf, returns false without
            // an event.
            if ((i >= 0) && (i < m_activePlatforms.Count))
            {
                IPlatformObject lds = m_activePlatforms[i];
                m_activePlatforms.RemoveAt(i);
                if (PlatformRemoved != null)
                    PlatformRemoved(this, new CollectionEventArgs(lds));
                return true;
            }
            else return false;
        }

        private bool RemoveByName(string name)
        {
            IPlatformObject lds = ItemByName(name);
            // When no member matches, the null lookup result removes nothing and no event fires.
            bool removed = m_activePlatforms.Remove(lds);
            if ((removed) && (PlatformRemoved != null))
                PlatformRemoved(this, new CollectionEventArgs(lds));
            return removed;
        }

        public bool MovePlatformToShadowCollection(string PlatformName)
        {
            // Finds the member with the three-pass lookup, moves it to the end of the shadow list
            // and raises SetPlatformVisibility with false. No PlatformRemoved event is raised.
            IPlatformObject pf = ItemByName(PlatformName);
            if (pf != null)
            {
                m_shadowPlatforms.Add(pf);
                m_activePlatforms.Remove(pf);
                if (SetPlatformVisibility != null)
                    SetPlatformVisibility(m_MpPlatform, new SetVisibilityEventArgs(pf, false));
                return true;
            }
            return false;
        }

        public bool MovePlatformToActiveCollection(string PlatformName)
        {
            IPlatformObject pf = null;
            try
            {
                // Only the experiment name is matched here, case-sensitively, and the first shadow
                // member with that name is moved. First throws InvalidOperationException when
                // there is none, and that becomes false.
                pf = m_shadowPlatforms.Where(x => x.PoExperimentName == PlatformName).First();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            // The member is appended, so it does not regain any earlier position in the active
            // list.
            m_activePlatforms.Add(pf);
            m_shadowPlatforms.Remove(pf);
            if (SetPlatformVisibility != null)
                SetPlatformVisibility(m_MpPlatform, new SetVisibilityEventArgs(pf, true));
            return true;
        }

        public IEnumerable<string> GetShadowPlatformNames()
        {
            // Both name lists are lazy LINQ projections over the live lists, so they reflect later
            // changes. They must not be enumerated while the lists change.
            return m_shadowPlatforms.Select(x => x.PoName);
        }

        public IEnumerable<string> GetActivePlatformNames()
        {
            return m_activePlatforms.Select(x => x.PoName);
        }


        bool IPlatformCollection.Contains(object index)
        {
            // Goes to the private Contains, so a non-string index throws InvalidCastException.
            return Contains(index);
        }

        IEnumerator IPlatformCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        ICommonPlatform IPlatformCollection.Item(object index)
        {
            // Returns null when the found member does not implement ICommonPlatform.
            return Item(index) as ICommonPlatform;
        }


        #region IMpPlatformCollection Members

        public IEnumerable<IPlatformObject> FindAll(Predicate<IPlatformObject> match)
        {
            // Searches a new list of active members followed by shadow members, so hidden members
            // are found too. Changing the result does not affect this collection.
            List<IPlatformObject> tmpList = new List<IPlatformObject>();
            tmpList.AddRange(m_activePlatforms);
            tmpList.AddRange(m_shadowPlatforms);
            return tmpList.FindAll(match);
        }

        IPlatformObject IPlatformObjectGroup.Find(Predicate<IPlatformObject> match)
        {
            // The active list is copied first, so an active match wins over a shadow match.
            List<IPlatformObject> tmpList = new List<IPlatformObject>();
            tmpList.AddRange(m_activePlatforms);
            tmpList.AddRange(m_shadowPlatforms);
            return tmpList.Find(match);
        }

        public void Sort(Comparison<IPlatformObject> sort)
        {
            // Each list is sorted on its own, so members never move between them, and no events
            // are raised. List.Sort is not stable, so members that compare equal may change order.
            m_activePlatforms.Sort(sort);
            m_shadowPlatforms.Sort(sort);
        }


        #endregion


        #region IPmPlatforms Members

        IEnumerator IPmPlatforms.GetEnumerator()
        {
            STAInvoker.STACallWrapper<IEnumerator> d;
            // Every automation member follows one pattern. When the STA invoker reports that a
            // switch is needed, the same interface method is called again through it. Otherwise
            // the work runs inside an AutomationFlag scope, which is disposed even when an
            // exception is thrown.
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<IEnumerator>(((IPmPlatforms)this).GetEnumerator);
                return m_STAInvoker.Call<IEnumerator>(d);
            }
            IEnumerator functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                functionReturnValue = this.GetEnumerator();
            }

            return functionReturnValue;
        }

        void IPmPlatforms.Remove(object Index)
        {
            STAInvoker.STACallWrapperVoid<Object> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapperVoid<Object>(((IPmPlatforms)this).Remove);
                m_STAInvoker.Call<Object>(d, Index);
                return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Configuration lock: an AppDomain value with exactly two elements, false followed
                // by a message string, makes every changing call throw InvalidOperationException
                // with that message. Any other shape, or a non-string message, lets the call go
                // on.
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // The private Remove adds the disconnected and configuration-mode guards. The
                // removal result is not returned to the automation caller.
                this.Remove(Index);
            }

        }

        bool IPmPlatforms.RemoveAll()
        {
            STAInvoker.STACallWrapper<bool> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<bool>(((IPmPlatforms)this).RemoveAll);
                return m_STAInvoker.Call<bool>(d);
            }
            bool functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // Runs the same lock check as Remove, then the guarded private RemoveAll.
                functionReturnValue = this.RemoveAll();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Checks, wether a platform with a given name is in platformlist
        /// </summary>
        /// <param name="Index"> The platform name.</param>
        /// <returns> Returns <c>true</c> if platform is in collection, otherwise <c>false</c>. </returns>
        bool IPmPlatforms.Contains(object Index)
        {
            STAInvoker.STACallWrapper<bool, object> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<bool, object>(((IPmPlatforms)this).Contains);
                return m_STAInvoker.Call<bool, object>(d, Index);
            }
            bool functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // Read-only members skip the lock check. A non-string index makes the private
                // Contains throw InvalidCastException.
                functionReturnValue = this.Contains(Index);
            }

            return functionReturnValue;
        }

        object IPmPlatforms.Add(PlatformType PlatformType)
        {
            STAInvoker.STACallWrapper<object, PlatformType> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<object, PlatformType>(((IPmPlatforms)this).Add);
                return m_STAInvoker.Call<object, PlatformType>(d, PlatformType);
            }
            object functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // The private Add returns null, so automation callers receive null and must look
                // up the new board in the collection.
                functionReturnValue = this.Add(PlatformType);
            }

            return functionReturnValue;
        }

        bool IPmPlatforms.AddProjectPlatform(object Index)
        {
            STAInvoker.STACallWrapper<bool, object> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<bool, object>(((IPmPlatforms)this).AddProjectPlatform);
                return m_STAInvoker.Call<bool, object>(d, Index);
            }
            bool functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // Returns false for an unknown platform or one that is already in the group. Guard
                // and type failures throw COMException.
                functionReturnValue = this.AddProjectPlatform(Index);
            }

            return functionReturnValue;
        }

        bool IPmPlatforms.AddExistingPlatform(object Index)
        {
            STAInvoker.STACallWrapper<bool, object> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<bool, object>(((IPmPlatforms)this).AddExistingPlatform);
                return m_STAInvoker.Call<bool, object>(d, Index);
            }
            bool functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // Reactivates a hidden member, or returns false when no shadow member matches.
                functionReturnValue = this.AddExistingPlatform(Index);
            }

            return functionReturnValue;
        }

        bool IPmPlatforms.AddExistingWithCustomName(object Index, string PlatformName)
        {
            STAInvoker.STACallWrapper<bool, object, string> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<bool, object, string>(((IPmPlatforms)this).AddExistingWithCustomName);
                return m_STAInvoker.Call<bool, object, String>(d, Index, PlatformName);
            }
            bool functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // An invalid or taken name throws COMException before any member is moved.
                functionReturnValue = this.AddExistingWithCustomName(Index, PlatformName);
            }

            return functionReturnValue;
        }




        object IPmPlatforms.AddWithCustomName(PlatformType PlatformType, string PlatformName)
        {
            STAInvoker.STACallWrapper<object, PlatformType, string> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<object, PlatformType, string>(((IPmPlatforms)this).AddWithCustomName);
                return m_STAInvoker.Call<object, PlatformType, String>(d, PlatformType, PlatformName);
            }
            object functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                object[] tmpValue = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((tmpValue != null) && (tmpValue.Length == 2)) && (((tmpValue[0] is bool) && (!((bool)tmpValue[0])))))
                {
                    string exceptionText = tmpValue[1] as string;
                    if (exceptionText != null)
                    {
                        throw new InvalidOperationException(exceptionText);
                    }
                }
                // Returns the new member, or null when Add did not grow the collection.
                functionReturnValue = this.AddWithCustomName(PlatformType, PlatformName);
            }

            return functionReturnValue;
        }

        object IPmPlatforms.Item(object Index)
        {
            STAInvoker.STACallWrapper<object, object> d;
            if (m_STAInvoker.InvokeRequired)
            {
                d = new STAInvoker.STACallWrapper<object, object>(((IPmPlatforms)this).Item);
                return m_STAInvoker.Call<object, Object>(d, Index);
            }
            object functionReturnValue;
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // No lock check runs here, but a missing member still throws COMException when the
                // configuration is automated.
                functionReturnValue = this.Item(Index);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Gets the number of platforms in platformlist
        /// </summary>
        /// <returns> the number of platforms </returns>
        int IPmPlatforms.Count
        {
            get
            {
                STAInvoker.STACallWrapper<int> d;
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters this same property through the interface, just as the
                    // method groups do for the other members.
                    d = new STAInvoker.STACallWrapper<int>(() => ((IPmPlatforms)this).Count);
                    return m_STAInvoker.Call<int>(d);
                }
                int functionReturnValue;
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Counts active members only; shadow members are not included.
                    functionReturnValue = this.Count;
                }

                return functionReturnValue;
            }


        }

        #endregion
    }
}
