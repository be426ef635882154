namespace torneTec.PlatformObjects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using torneTec.Common.MessageHandler;
    using torneTec.Common.MessageHandler.MessageWrapper;
    using torneTec.InterfaceDefinitions.PlatformManagement;
    using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
    using torneTec.PlatformBase.Messages;
    using torneTec.PlatformManagement.Dialogs.Controls;
    using torneTec.PlatformManagement.Dialogs.Register;
    using torneTec.PlatformManagement.Foundation.Utils;
    using torneTec.PlatformManagement.PlatformObjects;
    using torneTec.PlatformObjects.Messages;
    using torneTec.PlatformObjects.RDV.Resources;

    /// <summary>
    /// Controller for the multiprocessor configuration control.
    /// </summary>
    class ConfigureMulitiProcControlController
    {
        /// <summary>
        /// Local variable m_theModel of ConfigureMultiProcControlModel type.
        /// </summary>
        private ConfigureMultiProcControlModel m_theModel;

        /// <summary>
        /// Local variable m_theView of ConfigureMultiprocessorControl type.
        /// </summary>
        private ConfigureMultiprocessorControl m_theView;

        /// <summary>
        /// Local variable m_thePlatform of MPPlatform type.
        /// </summary>
        private MPPlatform m_thePlatform;

        /// <summary>
        /// the platform manager feature manager.
        /// </summary>
        private IFeatureManager m_thePmFeatureManager;

        /// <summary>
        /// Initializes a new instance of the ConfigureMulitiProcControlController class.
        /// </summary>
        /// <param name="thePlatform">Platform</param>
        /// <param name="theView">Control</param>
        /// <param name="theModel">Model</param>
        /// <param name="theFeatureManager">the current pm feature manager</param>
        public ConfigureMulitiProcControlController(MPPlatform thePlatform, ConfigureMultiprocessorControl theView, ConfigureMultiProcControlModel theModel, IFeatureManager theFeatureManager)
        {
            // The model and all callbacks are set before RefreshData and ConfigureGuiStates at the
            // end of this constructor, which read the model to fill the view and set the control
            // states.
            m_theView = theView;
            m_theModel = theModel;
            m_thePlatform = thePlatform;
            m_thePmFeatureManager = theFeatureManager;

            // setting m_theModel as model for property m_theView.Model
            m_theView.Model = m_theModel;
     
            // setcaption = configure platforms
            m_theView.CaptionString = RDVResources.IDS_CAPTION_CONFIGURE_PLATFORMS;
            
            // new commands
            // add a processor to the list of used boards
            m_theView.AddClickedFunctor = addClicked;

            // removes a processor from the list of used boards
            m_theView.RemoveClickedFunctor = removeClicked;

            // configures the GUI for the selected processor
            m_theView.NodeSelectedFunctor = nodeSelected;

            // paneEntered, paneLeft and wizardCanceled are empty; only wizardFinished writes the
            // assignment back to the platform.
            m_theView.PaneEnteredFunctor = paneEntered;
            m_theView.PaneLeftFunctor = paneLeft;
            m_theView.WizardCanceledFunctor = wizardCanceled;
            m_theView.WizardFinishedFunctor = wizardFinished;

            // changes the assigned platform
            m_theView.MpTypeChangedFunctor = ComboBoxMpTypeChanged;
            // Choosing an existing platform reloads the model from that platform and locks the
            // member list, see AssignedPlatformChanged.
            m_theView.AssignedPlatformChangedFunctor = AssignedPlatformChanged;
            
            // The assignables combo box is enabled once here; ConfigureGuiStates and
            // SetControlStates do not touch it.
            m_theView.EnableAssignablesComboBox(true);

            // post the changes made to a multiprocessor element
            m_theView.DataChangingFunctor = PreDataChanged;
            // Only the post-change handler acts; it mirrors port edits and keeps net client and
            // connection type equal across members.
            m_theView.DataChangedFunctor = PostDataChanged;

            // enable editing for the processor node
            m_theView.AllowLabelEdit = true;

            // Supplies a cell value for the Port column only, see GetCellValue.
            m_theView.GetValueFunctor = GetCellValue;
            
            // Name edits are validated and may be rejected with a message instead of being stored.
            m_theView.ProcessorNameChangedFunctor = ProcessorNameChangedHandler;

            // only able to go to next pane when the configuration is valid
            m_theView.WizardInhibitNextPageFunctor = IsNextPaneAllowed;

            // initial settings -> group address, port address 
            m_theView.ShowGroupAssignment(true);
            m_theView.ShowPortAddresses(true);

            // get the data
            m_theView.RefreshData();

            // configure GUI states
            ConfigureGuiStates();
        }

        /// <summary>
        /// initializes the model, when added from a sdf file (for global group processors)
        /// </summary>
        public void InitializeModel()
        {
        }

        /// <summary>
        /// Configures the st of the controls (gui) for adding / removing boards.
        /// </summary>
        private void ConfigureGuiStates()
        {
            // at the moment, for sdf file devices only member configuration is allowed
            if (m_theModel.DataObjects.Count == 0)
            {
                // With no members yet, the group type can still be chosen and members added;
                // remove is off as there is nothing to remove.
                SetControlStates(true, false, true);
            }
            else
            {
                // processor groups defined via sdf are not allowed to add remove boards
                // because otherwise additional processor names are needed
                if (m_theModel.IsConfiguredViaSDF)
                {
                    // Members defined by an SDF file are fixed, so type, remove and add are all
                    // disabled.
                    SetControlStates(false, false, false);
                }
                else if (m_theModel.IsConfiguredViaAssignablePlaform)
                {
                    // The same lock applies when the members come from an assigned existing
                    // platform.
                    SetControlStates(false, false, false);
                }
                else
                {
                    // A manually built group with members keeps its type locked but can still gain
                    // and lose members.
                    SetControlStates(false, true, true);
                }
            }
        }

        /// <summary>
        /// sets the control states, depending on the parameters
        /// </summary>
        /// <param name="bMpTypeComboBoxEnabled">mp type combo box state</param>
        /// <param name="bRemoveButtonEnabled">remove button state</param>
        /// <param name="bAddButtonEnabled">add button state</param>
        private void SetControlStates(bool bMpTypeComboBoxEnabled, bool bRemoveButtonEnabled, bool bAddButtonEnabled)
        {
            // Argument order is type combo box, remove, add; every call in ConfigureGuiStates
            // depends on it.
            m_theView.EnableMpTypeComboBox(bMpTypeComboBoxEnabled);
            m_theView.EnableRemoveButton(bRemoveButtonEnabled);
            m_theView.EnableAddButton(bAddButtonEnabled);
        }

        /// <summary>
        /// Add data to the list of used boards
        /// </summary>
        private void addClicked()
        {
            // Ensure not too many hardware groups were added
            if (m_theModel.DataObjects.Count < 80)
            {
                // Add new data with newly calculated port address
                m_theModel.NewDataObject();
                
                // now get the data from the model
                m_theView.RefreshData();
                
                // configure gui state members
                ConfigureGuiStates();              
            }
        }

        /// <summary>
        /// Remove data from the list of used boards.
        /// </summary>
        private void removeClicked()
        {
            // get the selected node from the gui
            object selectedNode = m_theView.GetSelectedProcessorNode();
            // RemoveDataObject is never handed null; with no selection it gets a new object that
            // is none of the listed data objects.
            if (selectedNode != null)
            {
                m_theModel.RemoveDataObject(selectedNode);                
            }
            else
            {
                m_theModel.RemoveDataObject(new object());
            }

            // now get the data from the model
            m_theView.RefreshData();

            // configure gui state members
            ConfigureGuiStates();           
        }

        /// <summary>
        /// Configures the GUI for the selected processor node
        /// </summary>
        /// <param name="selectedNode">The selected node.</param>
        private void nodeSelected(IConfigureMultiprocessorTreeNode selectedNode)
        {
            // selected node is null when no child is selected
            if (selectedNode != null)
            {
                // update property grid (with the data object of this node)
                m_theView.SetSelectedPGridObject(selectedNode.DataObject, null);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////-
        // begin group name handling

        /// <summary>
        /// Checks if label editing is allowed for the selected processor node.
        /// </summary>
        /// <param name="label">The new label.</param>
        /// <param name="node">The edited node.</param>
        /// <returns>A value indicating whether editing is allowde .</returns>
        private bool beforeLabelEdit(string label, IConfigureMultiprocessorTreeNode node)
        {
            // Every label edit is accepted.
            return true;
        }

        /// <summary>
        /// Handler for post editing the node name
        /// </summary>
        /// <param name="label">The new label.</param>
        /// <param name="node">The edited node.</param>
        /// <returns>A value indicating whether editing is allowde .</returns>
        private bool afterLabelEdit(string label, IConfigureMultiprocessorTreeNode node)
        {
            return true;
        }

        // end group name handling
        ////////////////////////////////////////////////////////////////////////////////////////////-

        #region Wizard pane event handlers
        /// <summary>
        /// Handler for entering the wizard pane
        /// </summary>
        /// <param name="sender">Parameter out of no use</param>
        /// <param name="e">Parameter out of use</param>
        private void paneEntered(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handler for leaving the wizard pane
        /// </summary>
        /// <param name="sender">Parameter out of no use</param>
        /// <param name="e">Parameter out of use</param>
        private void paneLeft(object sender, EventArgs e)
        {
           //// no special handling needed
        }

        /// <summary>
        /// Handler for canceling the wizard
        /// </summary>
        /// <param name="sender">Parameter out of no use</param>
        /// <param name="e">Parameter out of use</param>
        private void wizardCanceled(object sender, EventArgs e)
        {
           //// no special handling needed
        }
        
        /// <summary>
        /// update the model and store the configuration values if wizards ends
        /// </summary>
        /// <param name="sender">Parameter out of no use</param>
        /// <param name="e">Parameter out of use</param>
        private void wizardFinished(object sender, EventArgs e)
        {
            // Only a finish raised by this controller's own view is handled; any other sender is
            // ignored.
            if (m_theView == sender)
            {
                // generate assignment info object for MpPlatform object
                IAssignmentInfo assignmentInfoObject = m_theModel.GenerateAssingmentInfoOjb();
                // A null assignment leaves the platform and its shadow platforms unchanged.
                if (assignmentInfoObject != null)
                {
                    // The master platform gets the new assignment before the shadow platforms are
                    // aligned to it. Platforms must be an MPPlatformCollection here, otherwise the
                    // cast below throws.
                    m_thePlatform.SetAssignmentInfo(assignmentInfoObject);

                    // update also the assignment infos of the slave platforms to current settings
                    // necessary in the case of in-process hil api for cloning
                    foreach (IPlatformObject platformObject in ((MPPlatformCollection)m_thePlatform.Platforms).ShadowPlatforms)
                    {
                        // A shadow platform is updated only if it implements IPlatformAssignment,
                        // already has an AssignmentInfo, and the new assignment has at least one
                        // child; all others stay as they are.
                        if (platformObject as IPlatformAssignment != null
                            && (platformObject as IPlatformAssignment).AssignmentInfo != null
                            && assignmentInfoObject.Children.Count() > 0)
                        {
                            // The shadow platform's own info is copied and only connection type,
                            // net client and platform type are overwritten. Taking the first two
                            // from the first child is enough because PostDataChanged keeps them
                            // equal across all members.
                            IAssignmentInfo newAssignmentInfoToBeSetOnSlavePlatform = new AssignmentInfo((platformObject as IPlatformAssignment).AssignmentInfo);
                            newAssignmentInfoToBeSetOnSlavePlatform.ConnectionType = assignmentInfoObject.Children.FirstOrDefault().ConnectionType;
                            newAssignmentInfoToBeSetOnSlavePlatform.NetClient = assignmentInfoObject.Children.FirstOrDefault().NetClient;
                            newAssignmentInfoToBeSetOnSlavePlatform.PlatformType = assignmentInfoObject.Children.FirstOrDefault().PlatformType;

                            (platformObject as IPlatformAssignment).AssignmentInfo = newAssignmentInfoToBeSetOnSlavePlatform;
                        }
                    }
                }
            }
        }
        #endregion

        #region change events
       
        /// <summary>
        /// Changes the model and setting target is changed.
        /// </summary>
        /// <param name="sender">The sender combo box</param>
        private void ComboBoxMpTypeChanged(object sender)
        {
            // The sender must be a ComboBox whose SelectedItem is a PlatformType; any other sender
            // leaves comboBox null and the next line throws.
            ComboBox comboBox = sender as ComboBox;
            m_theModel.SelectedMpType = (torneTec.PlatformManagement.Automation.PlatformType)comboBox.SelectedItem;
        }

        /// <summary>
        /// on assigned platform changed,
        /// update setting target text boxes and controls
        /// </summary>
        /// <param name="sender">The sender control.</param>
        private void AssignedPlatformChanged(object sender)
        {
            // The selection is read from the view, not from sender; a selection that is not a
            // string yields a null name.
            object selectedPlatform = m_theView.GetSelectedAssignablePlatform();
            string assignedPlatformName = selectedPlatform as string;

            // The model is loaded from the chosen platform first; setting the flag afterwards
            // makes ConfigureGuiStates lock type, add and remove.
            m_theModel.InitializeModelFromGivenMpPlatformName(assignedPlatformName);
            m_theModel.AssignedPlatform = assignedPlatformName;
            m_theModel.IsConfiguredViaAssignablePlaform = true;

            // now get the data from the model
            m_theView.RefreshData();

            // configure gui state members
            ConfigureGuiStates();
        }

        /// <summary>
        /// Pre handling of changing data
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event parameters</param>
        private void PreDataChanged(object sender, DataChangedEventArgs e)
        {
        }

        /// <summary>
        /// Post handling of changing data
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event parameters</param>
        private void PostDataChanged(object sender, DataChangedEventArgs e)
        {
            // ChangedData holds the property name as a string, so renaming a property means
            // updating these literals. A new port address is echoed into the Port column of the
            // edited row.
            if (e.ChangedData == "PortAddress")
            {
                m_theView.SetValue(sender, ColumnIndex.Port, e.NewValue);
            }
            else if (e.ChangedData == "NetClient")
            {
                // set for all dataobjects the netclient of the changed one 
                foreach (MpGroupMemberDialogObject dataObject in m_theModel.DataObjects)
                {
                    // do not set to changed dataobject again
                    if (!sender.Equals(dataObject))
                    {
                        // All members share one net client, so the new value is copied to every
                        // other member; the edited one already holds it.
                        dataObject.SetNetClient(e.NewValue as string);
                    }
                }
            }
            else if (e.ChangedData == "ConnectionType")
            {
                // The model also keeps the latest connection type; then every other member is set
                // to the same type.
                m_theModel.CurrentInterfaceConnectionType = (torneTec.PlatformManagement.Automation.InterfaceConnectionType)e.NewValue;

                foreach (MpGroupMemberDialogObject dataObject in m_theModel.DataObjects)
                {
                    // do not set to changed dataobject again
                    if (!sender.Equals(dataObject))
                    {
                        dataObject.SetConnectionType((torneTec.PlatformManagement.Automation.InterfaceConnectionType)e.NewValue);
                    }
                }
            }
        }

        #endregion

        #region edit events
        /// <summary>
        /// the processor name changed handler
        /// </summary>
        /// <param name="value">the new value</param>
        /// <param name="dataObject">the changed model data object</param>
        private void ProcessorNameChangedHandler(object value, object dataObject)
        {
            // Names of SDF-defined members cannot be changed, and the edit is dropped with a
            // message. In every branch the view is refreshed afterwards, so a rejected name is
            // replaced by the stored one.
            if (!m_theModel.IsConfiguredViaSDF)
            {
                string newProcessorName = value as string;
                MpGroupMemberDialogObject changedModelDataObject = dataObject as MpGroupMemberDialogObject;

                // An invalid name leaves the stored name as it was; the message shows the rejected
                // text.
                if (ProcessorNameGenerator.IsValidProcessorName(newProcessorName))
                {
                    // dataObject must be an MpGroupMemberDialogObject, otherwise
                    // changedModelDataObject is null and this line throws.
                    changedModelDataObject.ProcessorName = newProcessorName;
                }
                else
                {
                    var msgWrapper = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(PlatformManagementConstants.s_PlatformManagement, 2001, PlatformManagementConstants.GetComponentName());
                    using (IContext context = msgWrapper.CreateLazyContext(new IDS_PROCESSOR_NAME_INVALID(newProcessorName)))
                    {
                        context.Show();
                    }
                }
            }
            else
            {
                var msgWrapper = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(PlatformManagementConstants.s_PlatformManagement, 2001, PlatformManagementConstants.GetComponentName());
                using (IContext context = msgWrapper.CreateLazyContext(new IDS_PROCESSORNAME_NOT_EDITABLE()))
                {
                    context.Show();
                }
            }
            
            // now get the data from the model
            m_theView.RefreshData();
        }

        /// <summary>
        /// Get the appended data when a cell of the table is edited.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="column">The column index.</param>
        /// <returns>The cell string</returns>
        private object GetCellValue(object dataObject, ColumnIndex column)
        {
            // Only the Port column has a value; every other column, or a data object of another
            // type, yields null.
            if (ColumnIndex.Port == column)
            {
                MpGroupMemberDialogObject theCurrentData = dataObject as MpGroupMemberDialogObject;
                if (theCurrentData != null)
                {
                    return theCurrentData.PortAddress;
                }
            }

            return null;
        }
        #endregion edit events

        #region next pane control
        /// <summary>
        /// Is switch to next wizard page allowed?
        /// </summary>
        /// <returns>True if allowed; otherwise false</returns>
        private bool IsNextPaneAllowed()
        {
            // Starts true and turns false on any failing check; each failing check shows its own
            // message before returning.
            bool wizardPageAllowed = true;

            // minimum count of processors in a group needed is 2
            if (m_theModel.DataObjects.Count < 2)
            {
                // show an error message here
                torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper msgWrapper = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(PlatformManagementConstants.s_PlatformManagement, 2001, PlatformManagementConstants.GetComponentName());
                // With fewer than two members the method stops here, and neither the per-member
                // nor the duplicate check runs.
                using (IContext context = msgWrapper.CreateLazyContext(new IDS_INVALID_ASSIGNMENT_MP_CONFIGURATION()))
                {
                    context.Show();
                }
                wizardPageAllowed = false;
            }
            else
            {
                // at least two processors are in the group, now check if there are wrong settings
                // collect error message here
                BaseMessage errorMessage = null;

                // check the conditions we defined in the requirements, dont allow the user to proceed with the next pane
                bool ok = false;
                // The loop stops at the first failing member, so only that member's message is
                // shown.
                foreach (var dataObject in m_theModel.DataObjects)
                {
                    MpGroupMemberDialogObject groupMemberDataObject = dataObject as MpGroupMemberDialogObject;

                    // when group member is null at this point, something is wrong ... just be careful
                    if (groupMemberDataObject != null)
                    {
                        switch (groupMemberDataObject.Mode)
                        {
                            case AssignmentModeMp.UseEqualPlatform:
                                // if any equal platform is selected, setting target has to be not default, and property board name shouldnt be empty
                                ok = groupMemberDataObject.PortAddressAsInt != 0 || !string.IsNullOrEmpty(groupMemberDataObject.BoardName) && !RDVResources.IDS_DEFAULT_VALUE.Equals(groupMemberDataObject.BoardName);

                                if (ok)
                                {
                                    // TCP/IP members must also name a net client that is neither
                                    // empty nor the default text.
                                    if (groupMemberDataObject.ConnectionType == torneTec.PlatformManagement.Automation.InterfaceConnectionType.TcpIpNetwork)
                                    {
                                        var netClient = groupMemberDataObject.NetClient;
                                        ok = !string.IsNullOrEmpty(netClient) && !RDVResources.IDS_DEFAULT_VALUE.Equals(netClient);

                                        if (!ok)
                                        {
                                            errorMessage = new IDS_INVALID_ASSIGNMENT_PARAMS_NET_CLIENT();
                                        }
                                    }
                                }
                                else
                                {
                                    errorMessage = new IDS_INVALID_ASSIGNMENT_PARAMS_ANYEQUAL();

                                    // reset to unused port address
                                    string unusedPortAddress = "0x" + m_theModel.GetNextUnusedDefaultPortAddress().ToString("X");
                                    // Validation changes the failing member: its port becomes the
                                    // next unused default in hex, e.g. 768 gives "0x300", while
                                    // the page stays blocked.
                                    groupMemberDataObject.PortAddress = unusedPortAddress;
                                }

                                break;

                            case AssignmentModeMp.UseIdenticalPlatform:
                                // Identical platform case: check if  the serial number is valid, setting target can be empty or not
                                ok = groupMemberDataObject.SerialNumberAsInt > 0; 

                                if (ok)
                                {
                                    if (groupMemberDataObject.ConnectionType == torneTec.PlatformManagement.Automation.InterfaceConnectionType.TcpIpNetwork)
                                    {
                                        var netClient = groupMemberDataObject.NetClient;
                                        ok = !string.IsNullOrEmpty(netClient) && !RDVResources.IDS_DEFAULT_VALUE.Equals(netClient);

                                        if (!ok)
                                        {
                                            errorMessage = new IDS_INVALID_ASSIGNMENT_PARAMS_NET_CLIENT();
                                        }
                                    }
                                }
                                else
                                {
                                    errorMessage = new IDS_INVALID_ASSIGNMENT_PARAMS_IDENTICAL();
                                }

                                break;

                            default:
                                // Any other mode passes without checks.
                                ok = true;
                                break;
                        }
                    }
                    
                    if (!ok)
                    {
                        if (errorMessage != null)
                        {
                            var msgWrapper = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(PlatformManagementConstants.s_PlatformManagement, 2001, PlatformManagementConstants.GetComponentName());
                            using (IContext context = msgWrapper.CreateLazyContext(errorMessage))
                            {
                                context.Show();
                            }
                        }
                        
                        break;
                    }
                }

                // Cast throws InvalidCastException during enumeration if any data object is not an
                // MpGroupMemberDialogObject.
                IEnumerable<MpGroupMemberDialogObject> dataObjects = m_theModel.DataObjects.Cast<MpGroupMemberDialogObject>();

                // Port 0 means no port and is left out of the duplicate check, so several members
                // may have it. Example: ports 0x300, 0x300 and 0 give 2 with a port but 1
                // distinct, which fails.
                IEnumerable<MpGroupMemberDialogObject> dataObjectsWithPortAddress = dataObjects.Where(x => x.PortAddressAsInt != 0);
                // Names are compared across all members, including those without a port.
                IEnumerable<MpGroupMemberDialogObject> distinctObjectsWithName     = dataObjects.Distinct(new MpGroupMemberDialogObjectNameComparer());
                IEnumerable<MpGroupMemberDialogObject> distinctObjectsWithPort     = dataObjectsWithPortAddress.Distinct(new MpGroupMemberDialogObjectPortComparer());

                // check for duplicate names or port addresses
                // show message
                if ((dataObjectsWithPortAddress.Count() != distinctObjectsWithPort.Count()) || (dataObjects.Count() != distinctObjectsWithName.Count()))
                {
                    // This check runs even when the member loop already failed, so two messages
                    // can appear one after the other.
                    var msgWrapper = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(PlatformManagementConstants.s_PlatformManagement, 2001, PlatformManagementConstants.GetComponentName());
                    using (IContext context = msgWrapper.CreateLazyContext(new IDS_INVALID_CONFIGURATION()))
                    {
                        context.Show();
                    }

                    ok = false;
                }

                // The result combines the member loop and the duplicate check; either one failing
                // blocks the page.
                wizardPageAllowed = ok;
            }

            return wizardPageAllowed;
        }
        #endregion next pane control
    }
}
