using System;
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.Configuration.GeneralConfiguration
{
    /// <summary>
    /// Builds the general configuration wizard page: the system whose members are configured, and
    /// the grid with the connection, the assignment mode and the system type.
    /// </summary>
    public class MPGeneralConfiguration
    {
        #region Member variables

        /// <summary>
        /// The wizard page.
        /// </summary>
        private GeneralConfigurationControl control = new GeneralConfigurationControl();

        /// <summary>
        /// Gives access to the platforms of the host's project.
        /// </summary>
        private IFeatureManager featureManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new <see cref="MPGeneralConfiguration"/> object.
        /// </summary>
        /// <param name="coordinator">The coordinator of the wizard pages.</param>
        /// <param name="featureManager">The feature manager of the host.</param>
        public MPGeneralConfiguration(MPConfigurationCoordinator coordinator, IFeatureManager featureManager)
        {
            this.Coordinator = coordinator;
            this.featureManager = featureManager;
            this.GridObject = new MPGeneralConfigurationItem();
            this.GridObject.Parent = this;

            // The grid starts from the current system. It is filled before the change handler is
            // attached, so filling it does not mark the platform configuration as changed.
            IAssignmentInfo assignmentInfo = coordinator.CurrentSystem.AssignmentInfo;
            if (assignmentInfo != null)
            {
                this.GridObject.ConnectionType = assignmentInfo.ConnectionType;
                if (!string.IsNullOrEmpty(assignmentInfo.NetClient))
                {
                    this.GridObject.NetClient = assignmentInfo.NetClient;
                }
            }
            // A system without members has no valid type yet and keeps the default.
            if (MPPlatformCollection.IsValidMPPlatformType(coordinator.CurrentSystem.SystemType))
            {
                this.GridObject.MultiprocessorType = coordinator.CurrentSystem.SystemType;
            }
            this.GridObject.ProcessortypeEditableFunctor = () => !this.Coordinator.VarDescPresent;
            this.GridObject.ObjectChanged += this.GridObject_ObjectChanged;

            this.control.CaptionStringFunctor = () => "General Configuration";
            this.control.GridObject = this.GridObject;
            this.control.SelectedPlatformChanged += this.Control_SelectedPlatformChanged;
            this.control.PaneAction += this.Control_PaneAction;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the coordinator of the wizard pages.
        /// </summary>
        public MPConfigurationCoordinator Coordinator { get; private set; }

        /// <summary>
        /// Gets the object shown in the grid of the page.
        /// </summary>
        public MPGeneralConfigurationItem GridObject { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the wizard page, its combo box listing the current system and the other
        /// multiprocessor platforms of the host's project.
        /// </summary>
        public object ProvideWizardPage()
        {
            List<object> items = new List<object>();
            MPSelectablePlatform selected = new MPSelectablePlatform(this.Coordinator.CurrentSystem, this.GetPlatformName);
            items.Add(selected);
            IPlatformObjectAccess platformAccess = this.featureManager != null ? this.featureManager.GetPlatformObjectAccess() as IPlatformObjectAccess : null;
            IDictionary<string, IPlatformObject> platforms = platformAccess != null ? platformAccess.GetPlatformObjects() as IDictionary<string, IPlatformObject> : null;
            if (platforms != null)
            {
                foreach (IPlatformObject platform in platforms.Values)
                {
                    if (platform.ProvidedPlatformType == PlatformType.MultiProcessor && !object.Equals(platform, this.Coordinator.CurrentSystem))
                    {
                        MPSelectablePlatform item = new MPSelectablePlatform(platform, this.GetPlatformName);
                        items.Add(item);
                        if (object.Equals(platform, this.Coordinator.SelectedSystem))
                        {
                            selected = item;
                        }
                    }
                }
            }

            this.control.ComboBoxItems = items.ToArray();
            this.control.SelectedPlatform = selected;
            return this.control;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Choosing another system rebuilds the member page from it.
        /// </summary>
        private void Control_SelectedPlatformChanged(object sender, EventArgs e)
        {
            MPSelectablePlatform selected = this.control.SelectedPlatform as MPSelectablePlatform;
            if (selected != null && !object.Equals(selected.Platform, this.Coordinator.SelectedSystem))
            {
                this.Coordinator.SelectedSystem = selected.Platform;
            }
        }

        /// <summary>
        /// Any edit in the grid marks the platform configuration as changed.
        /// </summary>
        private void GridObject_ObjectChanged(object sender, EventArgs e)
        {
            this.Coordinator.OnPlatformConfigurationChanged();
            this.control.OnConfigurationChanged(this.control, new EventArgs());
        }

        /// <summary>
        /// The platform's assignment data is rebuilt from both pages only when the wizard finishes.
        /// </summary>
        private void Control_PaneAction(object sender, WizardPaneEventArgs e)
        {
            if (e.Action == WizardPaneAction.WizardFinished)
            {
                this.Coordinator.RebuildAssignmentInfo();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Display text of a platform in the combo box.
        /// </summary>
        private string GetPlatformName(object platform)
        {
            return ((IPlatformObject)platform).PoName;
        }

        #endregion
    }
}
