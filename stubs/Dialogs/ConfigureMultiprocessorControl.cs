// Stand-in for the host program: the multiprocessor group wizard page of torneTec.PlatformManagement.Dialogs.Controls.
namespace torneTec.PlatformManagement.Dialogs.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using torneTec.Common.Wizard;
    using torneTec.PlatformManagement.Dialogs.Register;

    /// <summary>
    /// Wizard page listing the members of a multiprocessor group (a tree of names with a Port
    /// column beside it), the member type, the group to take members from and a property grid for
    /// the selected member. Every user action goes to the functor the controller set.
    /// </summary>
    public class ConfigureMultiprocessorControl : UserControl, IWizardPane, IWizardInhibitNextPage, IWizardCaptionStringProvider
    {
        private readonly TreeView m_tree;
        private readonly ListView m_portList;
        private readonly ColumnHeader m_portColumn;
        private readonly Button m_addButton;
        private readonly Button m_removeButton;
        private readonly Label m_mpTypeLabel;
        private readonly ComboBox m_mpTypeComboBox;
        private readonly Label m_assignablesLabel;
        private readonly ComboBox m_assignablesComboBox;
        private readonly PropertyGrid m_grid;
        private readonly EventHandler<DataChangedEventArgs> m_dataChangedHandler;
        private readonly EventHandler<DataChangingEventArgs> m_dataChangingHandler;
        private readonly List<object> m_subscribed = new List<object>();

        private IConfigureMultiprocessorModel m_model;
        private object m_noneAssignable;
        private ConfigureMultiprocessorTreeNode m_selectedNode;
        private bool m_updating;
        private bool m_syncing;
        private bool m_selectNotified;
        private int m_portColumnWidth = 80;

        public ConfigureMultiprocessorControl()
        {
            m_dataChangedHandler = OnDataObjectChanged;
            m_dataChangingHandler = OnDataObjectChanging;

            m_mpTypeLabel = new Label { Text = "Processor type:", AutoSize = true, Anchor = AnchorStyles.Left };
            m_mpTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
            m_mpTypeComboBox.SelectedIndexChanged += OnMpTypeComboBoxChanged;
            m_assignablesLabel = new Label { Text = "Assign from:", AutoSize = true, Anchor = AnchorStyles.Left };
            m_assignablesComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            m_assignablesComboBox.SelectedIndexChanged += OnAssignablesComboBoxChanged;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            top.Controls.AddRange(new Control[] { m_mpTypeLabel, m_mpTypeComboBox, m_assignablesLabel, m_assignablesComboBox });

            m_addButton = new Button { Text = "Add" };
            m_addButton.Click += (sender, e) => AddClickedFunctor?.Invoke();
            m_removeButton = new Button { Text = "Remove" };
            m_removeButton.Click += (sender, e) => RemoveClickedFunctor?.Invoke();
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, WrapContents = false };
            bottom.Controls.AddRange(new Control[] { m_addButton, m_removeButton });

            m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            m_tree.AfterSelect += OnTreeAfterSelect;
            m_tree.AfterLabelEdit += OnTreeAfterLabelEdit;

            m_portList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            m_portList.Columns.Add("Name", 100);
            m_portColumn = m_portList.Columns.Add("Port", m_portColumnWidth);
            m_portList.SelectedIndexChanged += OnPortListSelectedIndexChanged;

            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

            TableLayoutPanel center = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            center.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            center.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            center.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            center.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            center.Controls.Add(m_tree, 0, 0);
            center.Controls.Add(m_portList, 1, 0);
            center.Controls.Add(m_grid, 2, 0);

            Controls.Add(center);
            Controls.Add(bottom);
            Controls.Add(top);
            Size = new Size(560, 320);
        }

        #region functors set by the controller

        public Action AddClickedFunctor { get; set; }

        public Action RemoveClickedFunctor { get; set; }

        public Action<IConfigureMultiprocessorTreeNode> NodeSelectedFunctor { get; set; }

        public EventHandler PaneEnteredFunctor { get; set; }

        public EventHandler PaneLeftFunctor { get; set; }

        public EventHandler WizardCanceledFunctor { get; set; }

        public EventHandler WizardFinishedFunctor { get; set; }

        /// <summary>
        /// Called with the MP-type combo box as argument (the controller reads its SelectedItem).
        /// </summary>
        public Action<object> MpTypeChangedFunctor { get; set; }

        /// <summary>
        /// Called with the assignables combo box as argument.
        /// </summary>
        public Action<object> AssignedPlatformChangedFunctor { get; set; }

        public Action<object, DataChangedEventArgs> DataChangingFunctor { get; set; }

        public Action<object, DataChangedEventArgs> DataChangedFunctor { get; set; }

        public Func<object, ColumnIndex, object> GetValueFunctor { get; set; }

        /// <summary>
        /// Called with (new name, data object) when a label edit finishes.
        /// </summary>
        public Action<object, object> ProcessorNameChangedFunctor { get; set; }

        public Func<bool> WizardInhibitNextPageFunctor { get; set; }

        #endregion

        public IConfigureMultiprocessorModel Model
        {
            get { return m_model; }
            set
            {
                m_model = value;
                m_noneAssignable = null;
            }
        }

        public string CaptionString { get; set; }

        public bool AllowLabelEdit
        {
            get { return m_tree.LabelEdit; }
            set { m_tree.LabelEdit = value; }
        }

        #region controls, for tests and the example host

        public TreeView Tree
        {
            get { return m_tree; }
        }

        /// <summary>
        /// The Name/Port rows beside the tree, one per node, each carrying its data object as Tag.
        /// </summary>
        public ListView PortList
        {
            get { return m_portList; }
        }

        public Button AddButton
        {
            get { return m_addButton; }
        }

        public Button RemoveButton
        {
            get { return m_removeButton; }
        }

        public ComboBox MpTypeComboBox
        {
            get { return m_mpTypeComboBox; }
        }

        public ComboBox AssignablesComboBox
        {
            get { return m_assignablesComboBox; }
        }

        public PropertyGrid Grid
        {
            get { return m_grid; }
        }

        #endregion

        public void EnableAssignablesComboBox(bool enable)
        {
            m_assignablesComboBox.Enabled = enable;
        }

        public void EnableMpTypeComboBox(bool enable)
        {
            m_mpTypeComboBox.Enabled = enable;
        }

        public void EnableRemoveButton(bool enable)
        {
            m_removeButton.Enabled = enable;
        }

        public void EnableAddButton(bool enable)
        {
            m_addButton.Enabled = enable;
        }

        public void ShowGroupAssignment(bool show)
        {
            m_assignablesLabel.Visible = show;
            m_assignablesComboBox.Visible = show;
        }

        public void ShowPortAddresses(bool show)
        {
            m_portColumn.Width = show ? m_portColumnWidth : 0;
        }

        /// <summary>
        /// Rebuilds nodes, rows and combo boxes from the model, keeping the selected data object
        /// selected when it is still there.
        /// </summary>
        public void RefreshData()
        {
            object selected = m_selectedNode == null ? null : m_selectedNode.DataObject;
            ConfigureMultiprocessorTreeNode newSelection = null;
            m_updating = true;
            try
            {
                Unsubscribe();
                m_tree.BeginUpdate();
                m_portList.BeginUpdate();
                m_tree.Nodes.Clear();
                m_portList.Items.Clear();
                if (m_model != null && m_model.DataObjects != null)
                {
                    foreach (object dataObject in m_model.DataObjects)
                    {
                        ConfigureMultiprocessorTreeNode node = new ConfigureMultiprocessorTreeNode(dataObject);
                        m_tree.Nodes.Add(node);
                        ListViewItem row = new ListViewItem(new string[] { node.Text, GetPortText(dataObject) });
                        row.Tag = dataObject;
                        m_portList.Items.Add(row);
                        Subscribe(dataObject);
                        if (selected != null && newSelection == null && selected.Equals(dataObject))
                        {
                            newSelection = node;
                        }
                    }
                }

                m_tree.EndUpdate();
                m_portList.EndUpdate();
                m_tree.SelectedNode = newSelection;
                m_selectedNode = newSelection;
                SyncRowSelection(newSelection);
                FillComboBoxes();
            }
            finally
            {
                m_updating = false;
            }

            if (newSelection == null && selected != null)
            {
                m_grid.SelectedObject = null;
                NodeSelectedFunctor?.Invoke(null);
            }
            else
            {
                m_grid.Refresh();
            }
        }

        public object GetSelectedProcessorNode()
        {
            return m_selectedNode;
        }

        public object GetSelectedAssignablePlatform()
        {
            return m_assignablesComboBox.SelectedItem;
        }

        public void SetSelectedPGridObject(object selectedObject, object undo)
        {
            m_grid.SelectedObject = selectedObject;
        }

        /// <summary>
        /// Shows <paramref name="value"/> in the given column of the data object's row.
        /// </summary>
        public void SetValue(object dataObject, ColumnIndex column, object value)
        {
            int index = IndexOf(dataObject);
            if (index < 0)
            {
                return;
            }

            string text = Convert.ToString(value);
            if (column == ColumnIndex.Port)
            {
                m_portList.Items[index].SubItems[(int)ColumnIndex.Port].Text = text;
            }
            else
            {
                m_portList.Items[index].Text = text;
                m_tree.Nodes[index].Text = text;
            }
        }

        /// <summary>
        /// Selects the node of the data object, as a click on it does.
        /// </summary>
        public void SelectNode(object dataObject)
        {
            int index = IndexOf(dataObject);
            if (index < 0)
            {
                return;
            }

            ConfigureMultiprocessorTreeNode node = (ConfigureMultiprocessorTreeNode)m_tree.Nodes[index];
            m_selectNotified = false;
            m_tree.SelectedNode = node;
            if (!m_selectNotified)
            {
                OnNodeSelected(node);
            }
        }

        /// <summary>
        /// Does what a finished label edit on the data object's node does.
        /// </summary>
        public void RenameNode(object dataObject, string newName)
        {
            ProcessorNameChangedFunctor?.Invoke(newName, dataObject);
            UpdateName(dataObject);
        }

        #region IWizardPane, IWizardInhibitNextPage

        public void PaneEntered()
        {
            PaneEnteredFunctor?.Invoke(this, EventArgs.Empty);
        }

        public void PaneLeft()
        {
            PaneLeftFunctor?.Invoke(this, EventArgs.Empty);
        }

        public void WizardCanceled()
        {
            WizardCanceledFunctor?.Invoke(this, EventArgs.Empty);
        }

        public void WizardFinished()
        {
            WizardFinishedFunctor?.Invoke(this, EventArgs.Empty);
        }

        public bool IsSwitchToNextPageAllowed
        {
            get { return WizardInhibitNextPageFunctor == null || WizardInhibitNextPageFunctor(); }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unsubscribe();
            }

            base.Dispose(disposing);
        }

        private void FillComboBoxes()
        {
            m_mpTypeComboBox.Items.Clear();
            m_assignablesComboBox.Items.Clear();
            if (m_model == null)
            {
                return;
            }

            if (m_model.MpTypes != null)
            {
                foreach (object mpType in m_model.MpTypes)
                {
                    m_mpTypeComboBox.Items.Add(mpType);
                }
            }

            m_mpTypeComboBox.SelectedItem = m_model.SelectedMpType;

            IConfigureMultiprocessorModel2 model2 = m_model as IConfigureMultiprocessorModel2;
            if (model2 != null)
            {
                // The list is read first: reading it may reset the assigned platform.
                ICollection assignables = model2.AssignablePlatforms;
                object assigned = model2.AssignedPlatform;
                if (assignables != null)
                {
                    foreach (object platform in assignables)
                    {
                        m_assignablesComboBox.Items.Add(platform);
                    }
                }

                // An assigned entry that is not in the list is the model's "none" entry: it is
                // offered first, also after another platform was chosen.
                if (assigned != null && !m_assignablesComboBox.Items.Contains(assigned) && m_noneAssignable == null)
                {
                    m_noneAssignable = assigned;
                }

                if (m_noneAssignable != null && !m_assignablesComboBox.Items.Contains(m_noneAssignable))
                {
                    m_assignablesComboBox.Items.Insert(0, m_noneAssignable);
                }

                if (assigned != null && !m_assignablesComboBox.Items.Contains(assigned))
                {
                    m_assignablesComboBox.Items.Insert(0, assigned);
                }

                m_assignablesComboBox.SelectedItem = assigned;
            }
        }

        private string GetPortText(object dataObject)
        {
            return GetValueFunctor == null ? string.Empty : Convert.ToString(GetValueFunctor(dataObject, ColumnIndex.Port));
        }

        private int IndexOf(object dataObject)
        {
            for (int i = 0; i < m_tree.Nodes.Count; i++)
            {
                object nodeData = ((ConfigureMultiprocessorTreeNode)m_tree.Nodes[i]).DataObject;
                if (nodeData != null && nodeData.Equals(dataObject))
                {
                    return i;
                }
            }

            return -1;
        }

        private void UpdateName(object dataObject)
        {
            int index = IndexOf(dataObject);
            if (index >= 0)
            {
                string name = Convert.ToString(dataObject);
                m_tree.Nodes[index].Text = name;
                m_portList.Items[index].Text = name;
            }
        }

        private void OnNodeSelected(ConfigureMultiprocessorTreeNode node)
        {
            m_selectedNode = node;
            SyncRowSelection(node);
            NodeSelectedFunctor?.Invoke(node);
        }

        private void SyncRowSelection(ConfigureMultiprocessorTreeNode node)
        {
            bool wasSyncing = m_syncing;
            m_syncing = true;
            try
            {
                int index = node == null ? -1 : node.Index;
                for (int i = 0; i < m_portList.Items.Count; i++)
                {
                    m_portList.Items[i].Selected = i == index;
                }
            }
            finally
            {
                m_syncing = wasSyncing;
            }
        }

        private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            m_selectNotified = true;
            if (!m_updating)
            {
                OnNodeSelected(e.Node as ConfigureMultiprocessorTreeNode);
            }
        }

        private void OnPortListSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_updating || m_syncing || m_portList.SelectedItems.Count != 1)
            {
                return;
            }

            m_syncing = true;
            try
            {
                SelectNode(m_portList.SelectedItems[0].Tag);
            }
            finally
            {
                m_syncing = false;
            }
        }

        private void OnTreeAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The shown text comes from the data object (the controller may reject the name).
            e.CancelEdit = true;
            ConfigureMultiprocessorTreeNode node = e.Node as ConfigureMultiprocessorTreeNode;
            if (e.Label == null || node == null)
            {
                return;
            }

            string label = e.Label;
            object dataObject = node.DataObject;
            if (IsHandleCreated)
            {
                // Deferred: the controller rebuilds the nodes, which must not happen inside the edit.
                BeginInvoke(new Action(() => RenameNode(dataObject, label)));
            }
            else
            {
                RenameNode(dataObject, label);
            }
        }

        private void OnMpTypeComboBoxChanged(object sender, EventArgs e)
        {
            if (!m_updating)
            {
                MpTypeChangedFunctor?.Invoke(m_mpTypeComboBox);
            }
        }

        private void OnAssignablesComboBoxChanged(object sender, EventArgs e)
        {
            if (!m_updating)
            {
                AssignedPlatformChangedFunctor?.Invoke(m_assignablesComboBox);
            }
        }

        private void OnDataObjectChanged(object sender, DataChangedEventArgs e)
        {
            DataChangedFunctor?.Invoke(sender, e);
            UpdateName(sender);
        }

        private void OnDataObjectChanging(object sender, DataChangingEventArgs e)
        {
            DataChangingFunctor?.Invoke(sender, e);
        }

        /// <summary>
        /// Listens to the DataChanged/DataChanging events of a data object marked with
        /// <see cref="IConfigureMultiprocessorDataObjectEvents"/> (found by name: the marker
        /// interface declares no members).
        /// </summary>
        private void Subscribe(object dataObject)
        {
            if (!(dataObject is IConfigureMultiprocessorDataObjectEvents))
            {
                return;
            }

            EventInfo changed = dataObject.GetType().GetEvent("DataChanged");
            if (changed != null && changed.EventHandlerType == typeof(EventHandler<DataChangedEventArgs>))
            {
                changed.AddEventHandler(dataObject, m_dataChangedHandler);
            }

            EventInfo changing = dataObject.GetType().GetEvent("DataChanging");
            if (changing != null && changing.EventHandlerType == typeof(EventHandler<DataChangingEventArgs>))
            {
                changing.AddEventHandler(dataObject, m_dataChangingHandler);
            }

            m_subscribed.Add(dataObject);
        }

        private void Unsubscribe()
        {
            foreach (object dataObject in m_subscribed)
            {
                EventInfo changed = dataObject.GetType().GetEvent("DataChanged");
                if (changed != null && changed.EventHandlerType == typeof(EventHandler<DataChangedEventArgs>))
                {
                    changed.RemoveEventHandler(dataObject, m_dataChangedHandler);
                }

                EventInfo changing = dataObject.GetType().GetEvent("DataChanging");
                if (changing != null && changing.EventHandlerType == typeof(EventHandler<DataChangingEventArgs>))
                {
                    changing.RemoveEventHandler(dataObject, m_dataChangingHandler);
                }
            }

            m_subscribed.Clear();
        }
    }
}
