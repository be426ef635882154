/*
 * Holds the editable settings of one member of a multiprocessor group for display in a property
 * grid: processor name, connection type, assignment mode, port address, net client, serial number
 * and board name. The Is...Editable properties named in DependencyInvokeBinding attributes work
 * out from Mode or ConnectionType which fields may be edited. Setters check their input and
 * quietly ignore what fails. ProcessorName, PortAddress, ConnectionType and NetClient raise
 * DataChanged only when the value really changes. SetProcessorName, SetConnectionType,
 * SetNetClient and the ...AsInt properties write fields directly, with no checks and no events.
 * Accepted net clients are also added to a recent clients list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Dialogs.Controls;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformObjects.Common;
using torneTec.PlatformObjects.Controls;
using torneTec.PlatformObjects.RDV.Resources;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects
{
    internal class MpGroupMemberDialogObject : IConfigureMultiprocessorDataObjectEvents, IRecentNetworkClients
    {
        /// <summary>
        /// The NetClient setter accepts this default text as well as valid addresses, and never
        /// adds it to the recent clients list.
        /// </summary>
        private String m_NetClient = RDVResources.IDS_DEFAULT_VALUE;
        private String m_ProcessorName;
        private AssignmentModeMp m_Mode;
        private int m_PortAddress;
        private int m_SerialNumber;
        private InterfaceConnectionType m_ConnectionType;
        private String m_BoardName;

        private IPlatformObject m_thePlaform;

        private EventHandler<DataChangedEventArgs> m_DataChanged;
        private EventHandler<DataChangingEventArgs> m_DataChanging;

        public MpGroupMemberDialogObject()
        {
        }

        /// <summary>
        /// ProcessorName, ConnectionType, Mode and NetClient go through their setters, so an
        /// invalid name or net client is dropped and the net client keeps its default text. Port
        /// address and board name are stored raw and skip their setters' checks. No handler can be
        /// attached yet, so no event fires.
        /// </summary>
        public MpGroupMemberDialogObject(string ProcessorName, InterfaceConnectionType ConnectionType, AssignmentModeMp Mode, int PortAddress, string NetClient, int SerialNumber, string BoardName)
        {
            this.ProcessorName = ProcessorName;
            this.ConnectionType = ConnectionType;
            this.Mode = Mode;
            this.NetClient = NetClient;
            this.SerialNumberAsInt = SerialNumber;
            this.m_PortAddress = PortAddress;
            this.m_BoardName = BoardName;
        }

        /// <summary>
        /// Returns true if the string holds any character from a fixed punctuation list, after the
        /// allowed ones are taken off that list. For example, with '.', '-' and '_' allowed,
        /// "board_1.a" passes but "board#1" is flagged. Letters, digits, spaces and any character
        /// not on the list are never flagged.
        /// </summary>
        private bool ContainsSpecialChars(string StringToCheck, List<String> ListOfAllowedChars)
        {
            var specialCharList = new List<string>() { ",", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*", "'", "\"", ";", "-", "_", "(", ")", ":", "|", "[", "]" };
            foreach (string AllowedChar in ListOfAllowedChars)
            {
                if (specialCharList.Contains(AllowedChar))
                    specialCharList.Remove(AllowedChar);
            }

            foreach (string SpecialChar in specialCharList)
            {
                if (StringToCheck.Contains(SpecialChar))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Null until a valid processor name has been set.
        /// </summary>
        [Browsable(false)]
        public override String ToString()
        {
            return m_ProcessorName;
        }

        #region IConfigureMultiprocessorDataObjectEvents Members

        [Browsable(false)]
        public IPlatformObject Platform
        {
            get
            {
                return m_thePlaform;
            }
            set
            {
                m_thePlaform = value;
            }
        }

        [Browsable(false)]
        public bool IsProcessorNameEditable
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 1000)]
        [DependencyInvokeBinding("IsProcessorNameEditable", true)]
        public String ProcessorName
        {
            get
            {
                return m_ProcessorName;
            }
            // Null, empty or whitespace-only input is ignored, as is any name that
            // ProcessorNameGenerator.IsValidProcessorName rejects; in these cases the old name
            // stays. Surrounding spaces are trimmed before the check.
            set
            {
                if (String.IsNullOrEmpty(value))
                    return;

                value = value.Trim();

                if (String.IsNullOrEmpty(value))
                    return;

                if (!ProcessorNameGenerator.IsValidProcessorName(value))
                    return;

                DataChangedEventArgs theArgs = new DataChangedEventArgs("ProcessorName");
                theArgs.OldValue = m_ProcessorName;
                theArgs.NewValue = value;
                // The field is updated before the event is raised, so handlers read the new name.
                SetProcessorName(value);
                if (m_DataChanged != null)
                {
                    // The values are compared by value, so an equal name raises no event.
                    if (!object.Equals(theArgs.NewValue, theArgs.OldValue))
                        m_DataChanged(this, theArgs);
                }
            }
        }

        public void SetProcessorName(object ProcessorName)
        {
            this.m_ProcessorName = ProcessorName as String;
        }

        [Browsable(true)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_MODE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [Editor(typeof(RestrictedEnumUITypeEditor), typeof(UITypeEditor))]
        [HelpID(50384909)]
        [SortOrder(400)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_MODE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 400)]
        public AssignmentModeMp Mode
        {
            get
            {
                return m_Mode;
            }
            set
            {
                m_Mode = value;
            }
        }

        [Browsable(false)]
        public int PortAddressAsInt
        {
            get
            {
                return m_PortAddress;
            }
            set
            {
                m_PortAddress = value;
            }
        }

        /// <summary>
        /// True for both UseEqualPlatform and UseIdenticalPlatform; any other mode gives false.
        /// </summary>
        [Browsable(false)]
        public bool IsPortAddressEditable
        {
            get
            {
                bool theValue = false;
                switch (Mode)
                {
                    case AssignmentModeMp.UseEqualPlatform:
                        theValue = true;
                        break;
                    case AssignmentModeMp.UseIdenticalPlatform:
                        theValue = true;
                        break;
                }
                return theValue;
            }
        }

        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_PORTADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [SortOrder(300)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_PORTADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [DependencyInvokeBinding("IsPortAddressEditable", true)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 300)]
        [Editor(typeof(RotarySwitchTypeEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [HelpID(50384910)]
        public String PortAddress
        {
            // Shows the value as uppercase hex with a "0x" prefix, but only if
            // RotarySwitch.IsValidPortString accepts the bare hex digits; for example, 26 gives
            // "1A", then "0x1A". Otherwise the default text is shown.
            get
            {
                string theValue = RDVResources.IDS_DEFAULT_VALUE;
                string strPortValue = m_PortAddress.ToString("X");

                if (RotarySwitch.IsValidPortString(strPortValue))
                {
                    theValue = "0x" + m_PortAddress.ToString("X");
                }
                return theValue;
            }
            set
            {
                // OldValue and NewValue both start as the current display text. Input that is
                // neither accepted by IsValidPortString nor equal to the default text therefore
                // changes nothing and raises no event.
                DataChangedEventArgs theArgs = new DataChangedEventArgs("PortAddress");
                theArgs.OldValue = this.PortAddress;
                theArgs.NewValue = this.PortAddress;

                if (RotarySwitch.IsValidPortString(value))
                {
                    string theValue = value;
                    // Only a lowercase "0x" prefix is stripped before hex parsing. The stored
                    // value is then formatted again, so accepted input "1a" is stored as 26 and
                    // reported as "0x1A".
                    if (theValue.StartsWith("0x"))
                    {
                        theValue = theValue.Substring(2);
                    }
                    this.m_PortAddress = int.Parse(theValue, NumberStyles.HexNumber);
                    theArgs.NewValue = "0x" + this.m_PortAddress.ToString("X");
                }
                else if (value == RDVResources.IDS_DEFAULT_VALUE)
                {
                    // The default text clears the port to 0. If the display text was already the
                    // default, no event follows.
                    this.m_PortAddress = 0;
                    theArgs.NewValue = value;
                }
                if (m_DataChanged != null)
                {
                    // Compared by value, because the getter and the parse branch each build a new
                    // string.
                    if (!object.Equals(theArgs.OldValue, theArgs.NewValue))
                        m_DataChanged(this, theArgs);
                }
            }
        }

        /// <summary>
        /// The prefix is stripped first and the bare digits are checked afterwards. Anything
        /// rejected, including the default text, sets the port to 0. No DataChanged event is
        /// raised.
        /// </summary>
        public void SetPortAddress(String strPortAddress)
        {
            if (strPortAddress.StartsWith("0x"))
                strPortAddress = strPortAddress.Substring(2);
            if (RotarySwitch.IsValidPortString(strPortAddress))
                this.m_PortAddress = Int32.Parse(strPortAddress, NumberStyles.HexNumber);
            else
                this.m_PortAddress = 0;
        }

        /// <summary>
        /// Only UseEqualPlatform allows editing; UseIdenticalPlatform and any other mode give
        /// false.
        /// </summary>
        [Browsable(false)]
        public bool IsBoardNameEditable
        {
            get
            {
                bool theValue = false;
                switch (Mode)
                {
                    case AssignmentModeMp.UseEqualPlatform:
                        theValue = true;
                        break;
                    case AssignmentModeMp.UseIdenticalPlatform:
                        theValue = false;
                        break;
                }
                return theValue;
            }
        }

        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_BOARDNAME", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_BOARDNAME", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [SortOrder(200)]
        [HelpID(50384906)]
        [Browsable(true)]
        [DependencyInvokeBinding("IsBoardNameEditable", true)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 20000)]
        public String BoardName
        {
            get
            {
                return m_BoardName;
            }
            set
            {
                // Null or empty input is stored as given and clears the name. Other input is
                // trimmed, and whitespace-only text is ignored. Text over 100 characters is cut to
                // its first 100 before the special character check. No event is raised.
                String newValue = value;
                if (!String.IsNullOrEmpty(newValue))
                {
                    newValue = newValue.Trim();
                    if (String.IsNullOrEmpty(newValue))
                        return;
                    if (newValue.Length > 100)
                        newValue = newValue.Remove(100);
                    // Text containing a listed special character other than '.', '-' or '_' is
                    // ignored, and the old name stays.
                    if (ContainsSpecialChars(newValue, new List<String>() { "." ,"-","_"}))
                        return;
                }
                m_BoardName = newValue;
            }
        }

        /// <summary>
        /// Only UseIdenticalPlatform allows editing, the reverse of the board name rule for these
        /// two modes.
        /// </summary>
        [Browsable(false)]
        public bool IsSerialNumberEditable
        {
            get
            {
                bool theValue = false;
                switch (Mode)
                {
                    case AssignmentModeMp.UseEqualPlatform:
                        theValue = false;
                        break;
                    case AssignmentModeMp.UseIdenticalPlatform:
                        theValue = true;
                        break;
                }
                return theValue;
            }
        }

        [SortOrder(100)]
        [DependencyInvokeBinding("IsSerialNumberEditable", true)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_SERIALNUMBER", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 100)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_SERIALNUMBER", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [Browsable(true)]
        [HelpID(50384907)]
        public String SerialNumber
        {
            get
            {
                // A stored 0 is shown as the default text, so 0 and "not set" look the same in the
                // grid.
                if (this.m_SerialNumber == 0)
                    return RDVResources.IDS_DEFAULT_VALUE;
                else
                    return m_SerialNumber.ToString();
            }
            set
            {
                int theValue;
                // TryParse leaves 0 when parsing fails, so non-numeric text, including the default
                // text, clears the serial number. For example, "1234" stores 1234 and "abc" stores
                // 0. No event is raised.
                Int32.TryParse(value, out theValue);
                m_SerialNumber = theValue;
            }
        }

        [Browsable(false)]
        public int SerialNumberAsInt
        {
            get
            {
                return this.m_SerialNumber;
            }
            set
            {
                this.m_SerialNumber = value;
            }
        }

        [SortOrder(50)]
        [Browsable(true)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 50)]
        public InterfaceConnectionType ConnectionType
        {
            get
            {
                return m_ConnectionType;
            }
            // The boxed enum values are compared by value, so only a real change raises the event.
            set
            {
                DataChangedEventArgs theArgs = new DataChangedEventArgs("ConnectionType");
                theArgs.OldValue = m_ConnectionType;
                m_ConnectionType = value;
                theArgs.NewValue = value;
                if (m_DataChanged != null)
                {
                    if (!object.Equals(theArgs.NewValue, theArgs.OldValue))
                        m_DataChanged(this, theArgs);
                }
            }
        }

        /// <summary>
        /// Bypasses the event, though IsNetClientEditable still follows the new value.
        /// </summary>
        public void SetConnectionType(InterfaceConnectionType ConnectionType)
        {
            this.m_ConnectionType = ConnectionType;
        }

        [Browsable(false)]
        public bool IsNetClientEditable
        {
            get
            {
                // A net client can be entered only for a TcpIpNetwork connection.
                if (m_ConnectionType == InterfaceConnectionType.TcpIpNetwork)
                    return true;
                else
                    return false;
            }
        }

        [Browsable(true)]
        [Editor(typeof(RecentNetworkClientsTypeEditor), typeof(UITypeEditor))]
        [DependencyInvokeBinding("IsNetClientEditable", true)]
        [SortOrder(25)]
        [HelpID(50384908)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 25)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_NETCLIENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_NETCLIENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        public String NetClient
        {
            get
            {
                return m_NetClient;
            }
            // IsValidIpAddressOrHostName takes the value by ref and may rewrite it before it is
            // stored. Input that is neither valid nor the default text is dropped without an
            // event.
            set
            {
                DataChangedEventArgs theArgs = new DataChangedEventArgs("NetClient");
                if (NetworkClientsHelper.IsValidIpAddressOrHostName(ref value) || RDVResources.IDS_DEFAULT_VALUE == value)
                {
                    theArgs.OldValue = m_NetClient;
                    m_NetClient = value;
                    theArgs.NewValue = value;
                    if (m_DataChanged != null)
                    {
                        if (!object.Equals(theArgs.NewValue, theArgs.OldValue))
                            m_DataChanged(this, theArgs);
                    }
                    // The recent list is updated after the event. Any accepted value other than
                    // the default text is added, even when it equals the current value.
                    if (RDVResources.IDS_DEFAULT_VALUE != value)
                        RecentNetworkClientsUCDHelper.AddToRecentNetworkClientsInUCD(value, RecentNetworkClientsUCDIdentifier);
                }
            }
        }

        /// <summary>
        /// No check, no event, and no entry in the recent clients list.
        /// </summary>
        public void SetNetClient(String strNetClient)
        {
            this.m_NetClient = strNetClient;
        }

        /// <summary>
        /// The key comes from PlatformManagementSettings and not from this instance, so the recent
        /// list is not kept per member.
        /// </summary>
        [Browsable(false)]
        public String RecentNetworkClientsUCDIdentifier
        {
            get
            {
                return PlatformManagementSettings.SettingRecentPhsBoardNetClients;
            }
        }

        #endregion
        #region INotifyDataChanged Members

        /// <summary>
        /// Handlers are stored in m_DataChanged, which the setters invoke after updating their
        /// field.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> DataChanged
        {
            add
            {
                m_DataChanged += value;
            }
            remove
            {
                m_DataChanged -= value;
            }
        }

        public event EventHandler<DataChangingEventArgs> DataChanging
        {
            add
            {
                m_DataChanging += value;
            }
            remove
            {
                m_DataChanging -= value;
            }
        }

        #endregion
        #region IRecentNetworkClients Members
        /// <summary>
        /// Each access reads or writes through RecentNetworkClientsUCDHelper, so no copy is cached
        /// here; the NetClient setter adds to the same list.
        /// </summary>
        [Browsable(false)]
        public List<string> RecentNetworkClients
        {
            get
            {
                return RecentNetworkClientsUCDHelper.ReadRecentNetworkClientsFromUCD(RecentNetworkClientsUCDIdentifier);
            }
            set
            {
                RecentNetworkClientsUCDHelper.WriteRecentNetworkClientsToUCD(value, RecentNetworkClientsUCDIdentifier);
            }
        }

        #endregion
    }
}
