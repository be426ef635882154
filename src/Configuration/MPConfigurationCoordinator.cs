/*
 * Coordinates the configuration of a multiprocessor platform. It holds the current platform and
 * builds a general and a member configuration object, each given a reference back to this
 * coordinator, then supplies wizard pages from them. The first existing child assignment sets the
 * starting assignment mode; with no children it is UseCustomizedPlatform. Setting AssignmentMode
 * or SelectedSystem raises the matching change event, and PlatformConfigurationChanged is raised
 * through OnPlatformConfigurationChanged. RebuildAssignmentInfo replaces the platform's assignment
 * info with a new root, filled from the general grid settings, with one child per configured
 * member.
 */
using System;
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformObjects.Configuration.GeneralConfiguration;
using torneTec.PlatformObjects.Configuration.MemberConfiguration;

namespace torneTec.PlatformObjects.Configuration
{
    public class MPConfigurationCoordinator
    {
        private AssignmentMode assignmentMode;
        private torneTec.InterfaceDefinitions.PlatformManagement.IPlatformObject selectedSystem;

        public event EventHandler AssignmentModeChanged;

        public event EventHandler PlatformConfigurationChanged;

        public event EventHandler SelectedSystemChanged;

        public MPConfigurationCoordinator(MPPlatform currentSystem, torneTec.InterfaceDefinitions.PlatformManagement.IFeatureManager featureManager)
        {
            // A ConfigurationMode of SdfContent switches on VarDescPresent, which ties
            // RequiredMemberCount to the existing child count.
            this.VarDescPresent = currentSystem.ConfigurationMode == AllPlatformConfigurationModes.SdfContent;
            this.CurrentSystem = currentSystem;
            // The two configuration objects are built before AssignmentMode and SelectedSystem are
            // set, so the change events raised here can reach only handlers attached during those
            // two constructors.
            this.MemberConfiguration = new MPMemberConfiguration(this);
            this.GeneralConfiguration = new MPGeneralConfiguration(this, featureManager);
            this.AssignmentMode = AssignmentMode.UseCustomizedPlatform;

            // Children is checked for null before Count(), so a platform without child assignments
            // keeps UseCustomizedPlatform. Otherwise only the first child's Mode is used, whatever
            // the other children hold.
            if (currentSystem.AssignmentInfo.Children != null && currentSystem.AssignmentInfo.Children.Count() > 0)
            {
                this.AssignmentMode = currentSystem.AssignmentInfo.Children.FirstOrDefault().Mode;
            }

            this.SelectedSystem = currentSystem;
        }

        public MPPlatform CurrentSystem
        {
            get;
            set;
        }

        private MPGeneralConfiguration GeneralConfiguration
        {
            get;
            set;
        }

        private MPMemberConfiguration MemberConfiguration
        {
            get;
            set;
        }

        /// <summary>
        /// Every assignment raises AssignmentModeChanged, even when the new mode equals the old
        /// one.
        /// </summary>
        public AssignmentMode AssignmentMode
        {
            get
            {
                return this.assignmentMode;
            }
            set
            {
                this.assignmentMode = value;
                if (this.AssignmentModeChanged != null)
                {
                    this.AssignmentModeChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Every assignment raises SelectedSystemChanged, even when the same object is assigned
        /// again.
        /// </summary>
        public torneTec.InterfaceDefinitions.PlatformManagement.IPlatformObject SelectedSystem
        {
            get
            {
                return this.selectedSystem;
            }
            set
            {
                this.selectedSystem = value;
                if (this.SelectedSystemChanged != null)
                {
                    this.SelectedSystemChanged(this, new EventArgs());
                }
            }
        }

        public bool VarDescPresent
        {
            get;
            set;
        }

        /// <summary>
        /// Read at call time from CurrentSystem.AssignmentInfo, so after RebuildAssignmentInfo it
        /// counts the rebuilt children. For example, three members give 3, and with VarDescPresent
        /// false it is always 0.
        /// </summary>
        public int RequiredMemberCount
        {
            get
            {
                int count = 0;
                if (this.VarDescPresent)
                {
                    count = this.CurrentSystem.AssignmentInfo.Children.Count();
                }
                return count;
            }
        }

        /// <summary>
        /// Returns three entries in a fixed order: the general page, the member page, then the
        /// platform object itself.
        /// </summary>
        public object[] ProvideWizardPages()
        {
            return new object[] { this.GeneralConfiguration.ProvideWizardPage(), this.MemberConfiguration.ProvideWizardPage(), this.CurrentSystem };
        }

        /// <summary>
        /// Replaces CurrentSystem.AssignmentInfo with a new root instead of editing the old one, so
        /// earlier children are dropped. Connection type, mode and net client come from the general
        /// grid and are copied to the root and to every child alike.
        /// </summary>
        internal void RebuildAssignmentInfo()
        {
            MPAssignmentInfo rootInfo = new MPAssignmentInfo();
            this.CurrentSystem.AssignmentInfo = rootInfo;
            rootInfo.ClearChildren();
            rootInfo.ConnectionType = this.GeneralConfiguration.GridObject.ConnectionType;
            rootInfo.Mode = this.GeneralConfiguration.GridObject.AssignmentMode;
            rootInfo.NetClient = this.GeneralConfiguration.GridObject.NetClient;
            // The root is always marked MultiProcessor, while each child takes the grid's
            // MultiprocessorType.
            rootInfo.PlatformType = PlatformType.MultiProcessor;
            rootInfo.TopologyCheck = this.CurrentSystem.TopologyCheckEnabled;

            // One child per member, in container order; an empty container leaves the root with no
            // children.
            foreach (MPMemberItems member in this.MemberConfiguration.container.Members.Members)
            {
                torneTec.PlatformManagement.PlatformObjects.AssignmentInfo memberInfo = new torneTec.PlatformManagement.PlatformObjects.AssignmentInfo();
                memberInfo.ConnectionType = this.GeneralConfiguration.GridObject.ConnectionType;
                memberInfo.Mode = this.GeneralConfiguration.GridObject.AssignmentMode;
                memberInfo.NetClient = this.GeneralConfiguration.GridObject.NetClient;
                memberInfo.PlatformType = this.GeneralConfiguration.GridObject.MultiprocessorType;
                // The member's port address is converted by FormatHelper.GetHexValue before it is
                // stored on the child.
                memberInfo.PortAddress = FormatHelper.GetHexValue(member.PortAddress, 0);
                memberInfo.ProcessorName = member.ProcessorName;
                memberInfo.SerialNumber = member.SerialNumber;
                rootInfo.Add(memberInfo);
            }
        }

        internal void OnPlatformConfigurationChanged()
        {
            // The null check lets the event be raised safely when nobody has subscribed.
            if (this.PlatformConfigurationChanged != null)
            {
                this.PlatformConfigurationChanged(this, new EventArgs());
            }
        }
    }
}
