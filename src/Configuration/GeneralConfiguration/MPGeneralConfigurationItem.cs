using System;
using System.ComponentModel;
using System.Drawing.Design;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformManagement.Foundation.Utils;

namespace torneTec.PlatformObjects.Configuration.GeneralConfiguration
{
    #region Public Class MPGeneralConfigurationItem : IRestrictEnumeration

    /// <summary>
    /// The object which is bound to the <see cref="XGrid"/> of the general configuration page
    /// of the Multiprocessor extension.
    /// </summary>
    public class MPGeneralConfigurationItem
        : IRestrictEnumeration, INotifyObjectChanged
    {
        #region public MPGeneralConfiguration Parent

        /// <summary>
        /// Gets or sets the <see cref="MPGeneralConfiguration"/> element that contains this object.
        /// </summary>
        [Browsable(false)]
        public MPGeneralConfiguration Parent { get; set; }

        #endregion

        /// <summary>
        /// Holds the default enum value until set; changing it decides whether NetClient is
        /// editable.
        /// </summary>
        private InterfaceConnectionType connectionType;

        /// <summary>
        /// Starts empty so the getter never returns null before a valid address is set.
        /// </summary>
        private string netClient = "";

        /// <summary>
        /// Gets or sets the connection type.
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBindingAttribute("ConnectionTypeEditable", true)]
        [SortOrder(20600)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 20000)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_CONNECTIONTYPE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_CONNECTIONTYPE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        public InterfaceConnectionType ConnectionType
        {
            get
            {
                return connectionType;
            }
            set
            {
                connectionType = value;

                this.OnObjectChanged();
            }
        }

        /// <summary>
        /// Gets or sets the assignment mode.
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding("AssignmentModeEditable", true)]
        [SortOrder(20800)]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 20000)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT_MODE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT_MODE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [Editor(typeof(RestrictedEnumUITypeEditor), typeof(UITypeEditor))]
        public AssignmentMode AssignmentMode
        {
            get
            {
                // Not stored here; reads and writes go to the parent's coordinator, so Parent must
                // be set before the grid shows this object.
                return this.Parent.Coordinator.AssignmentMode;
            }
            set
            {
                this.Parent.Coordinator.AssignmentMode = value;

                // Raised after the coordinator has taken the value so that listeners see the new
                // mode.
                this.OnObjectChanged();
            }
        }

        /// <summary>
        /// Gets or sets the connection ether.net client.
        /// </summary>
        [LocalizableDescriptionAttribute("IDS_DESCRIPTION_ASSIGNMENT_NETCLIENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDisplayNameAttribute("IDS_DISPLAY_NAME_IPADDRESS", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [Browsable(true)]
        [DependencyInvokeBinding("NetClientEditable", true)]
        [Editor(typeof(RecentNetworkClientsTypeEditor), typeof(UITypeEditor))]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 20000)]
        [SortOrder(20400)]
        public string NetClient
        {
            get
            {
                return this.netClient;
            }
            set
            {
                // An invalid address or host name is dropped silently: the old value stays and no
                // change event is raised. The validator may rewrite the value through ref, and the
                // rewritten form is stored.
                if (NetworkClientsHelper.IsValidIpAddressOrHostName(ref value))
                {
                    this.netClient = value;
                    this.OnObjectChanged();
                }
            }
        }

        #region public bool NetClientEditable { get; }

        /// <summary>
        /// Defines if the NetClient property is currently editable.
        /// </summary>
        [Browsable(false)]
        public bool NetClientEditable
        {
            get
            {
                // Only a remote connection needs an address, so the grid locks the field for all
                // other connection types.
                return this.ConnectionType == InterfaceConnectionType.TcpIpNetwork;
            }
        }

        #endregion

        #region public PlatformType MultiprocessorType

        /// <summary>
        /// Starts as DS1006, one of the two types IsValidEnumValue accepts.
        /// </summary>
        private PlatformType multiprocessorType = PlatformType.DS1006; // default

        /// <summary>
        /// Gets or sets the multi processor system type to use.
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding("MultiprocessorTypeEditable", true)]
        [LocalizableDescription("IDS_DESCRIPTION_MPSYSTEM_TYPE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MPSYSTEM_TYPE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [Editor(typeof(RestrictedEnumUITypeEditor), typeof(UITypeEditor))]
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 20000)]
        [SortOrder(20000)]
        public PlatformType MultiprocessorType
        {
            get
            {
                return this.multiprocessorType;
            }
            set
            {
                this.multiprocessorType = value;
                this.OnObjectChanged();
            }
        }

        #endregion

        #region public bool IsValidEnumValue(...)
        /// <summary>
        /// Called by RestrictedEnumUITypeEditor to filter enum choices. Any property not named here
        /// gets no valid values.
        /// </summary>
        public bool IsValidEnumValue(string propertyName, Type enumType, object enumValue)
        {
            switch (propertyName)
            {
                case "AssignmentMode":
                    // NotSet is hidden so the user can't pick an unassigned mode; every other
                    // AssignmentMode value is allowed.
                    if ((AssignmentMode)enumValue == AssignmentMode.NotSet)
                    {
                        return false;
                    }

                    return true;
                case "MultiprocessorType":
                    // Only DS1006 and DS1202 are offered as multiprocessor system types.
                    if ((PlatformType)enumValue == PlatformType.DS1006
                        || (PlatformType)enumValue == PlatformType.DS1202)
                    {
                        return true;
                    }

                    return false;
            }

            return false;
        }
        #endregion

        #region public bool MultiprocessorTypeEditable { get; }
        /// <summary>
        /// Gets the MultiprocessorTypeEditable.
        /// </summary>
        [Browsable(false)]
        public bool MultiprocessorTypeEditable
        {
            get
            {
                // Editable by default. Once a functor is assigned, its result decides.
                return ((ProcessortypeEditableFunctor == null) || ProcessortypeEditableFunctor());
            }
        }
        #endregion

        #region public BoolProvider ProcessortypeEditableFunctor { get; set; }

        /// <summary>
        /// Gets or sets the BoolProvider which can be used to determine whether the property
        /// <see cref="MultiprocessorType"/> is editable or not.
        /// </summary>
        /// <remarks>
        /// Used by the property grid to determine if the property value should be editable.
        /// </remarks>
        [Browsable(false)]
        public BoolProvider ProcessortypeEditableFunctor { get; set; }

        #endregion

        #region public void OnObjectChanged()

        /// <summary>
        /// Raises the ObjectChanged event.
        /// </summary>
        public void OnObjectChanged()
        {
            // Creates new EventArgs on each call. Every setter except a rejected NetClient raises
            // this, even when the value is unchanged.
            if (this.ObjectChanged != null)
            {
                this.ObjectChanged(this, new EventArgs());
            }
        }

        #endregion

        #region ObjectChanged Event

        /// <summary>
        /// Is raised whenever the content of the instance is changed.
        /// </summary>
        public event ObjectChangedEventHandler ObjectChanged;
        #endregion
    }

    #endregion
}
