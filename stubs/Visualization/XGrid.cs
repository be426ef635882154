// Stand-in for the host program: the XGrid property grid control of torneTec.Visualization.PropertyGrid.
namespace torneTec.Visualization.PropertyGrid
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using WinFormsPropertyGrid = System.Windows.Forms.PropertyGrid;

    /// <summary>
    /// A property grid that also shows lists: where the selected object, or one of its browsable
    /// properties, is an <see cref="IPropertyGridBaseList"/>, its rows are listed above the grid
    /// and a selected row is shown through the properties of the list's ListItemType.
    /// </summary>
    public class XGrid : UserControl
    {
        private readonly ListBox m_rows;
        private readonly WinFormsPropertyGrid m_grid;
        private readonly EventHandler m_listChangedHandler;
        private readonly ObjectChangedEventHandler m_objectChangedHandler;

        private object m_selectedObject;
        private object[] m_selectedObjects;
        private IPropertyGridBaseList m_list;
        private object[] m_shownRows = new object[0];
        private Type m_shownItemType;
        private bool m_updating;

        private Color m_cellBackgroundColor = SystemColors.Window;
        private Color m_tableCellBackgroundColor = SystemColors.Window;
        private DisplayMode m_displayMode;
        private ViewMode m_viewMode;
        private int m_footerHeight;
        private bool m_footerVisible = true;
        private bool m_headerVisible = true;
        private bool m_isReadOnly;
        private bool m_isStoreExpandableStateActive;
        private int m_propertyChangeCounter;
        private object m_undoStack;
        private bool m_viewSerial;

        public XGrid()
        {
            m_listChangedHandler = OnSourceChanged;
            m_objectChangedHandler = OnSourceChanged;
            m_rows = new ListBox { Dock = DockStyle.Top, Height = 100, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended, Visible = false };
            m_rows.SelectedIndexChanged += OnRowsSelectedIndexChanged;
            m_grid = new WinFormsPropertyGrid { Dock = DockStyle.Fill };
            m_grid.PropertyValueChanged += (sender, e) => m_propertyChangeCounter++;
            Controls.Add(m_grid);
            Controls.Add(m_rows);
        }

        public WinFormsPropertyGrid Grid
        {
            get { return m_grid; }
        }

        /// <summary>
        /// The rows of the shown list (hidden when no list is shown).
        /// </summary>
        public ListBox Rows
        {
            get { return m_rows; }
        }

        public object SelectedObject
        {
            get
            {
                return m_selectedObject;
            }

            set
            {
                m_selectedObjects = value == null ? null : new object[] { value };
                ShowObject(value);
            }
        }

        public object[] SelectedObjects
        {
            get
            {
                return m_selectedObjects;
            }

            set
            {
                if (value == null || value.Length == 0)
                {
                    SelectedObject = null;
                }
                else if (value.Length == 1)
                {
                    SelectedObject = value[0];
                }
                else
                {
                    ShowObject(null);
                    m_selectedObjects = value;
                    m_grid.SelectedObjects = value;
                }
            }
        }

        public object UndoStack
        {
            get { return m_undoStack; }
            set { m_undoStack = value; }
        }

        public Color CellBackgroundColor
        {
            get
            {
                return m_cellBackgroundColor;
            }

            set
            {
                m_cellBackgroundColor = value;
                m_grid.ViewBackColor = value;
            }
        }

        public Color TableCellBackgroundColor
        {
            get
            {
                return m_tableCellBackgroundColor;
            }

            set
            {
                m_tableCellBackgroundColor = value;
                m_rows.BackColor = value;
            }
        }

        public DisplayMode DisplayMode
        {
            get { return m_displayMode; }
            set { m_displayMode = value; }
        }

        public ViewMode ViewMode
        {
            get { return m_viewMode; }
            set { m_viewMode = value; }
        }

        public int FooterHeight
        {
            get { return m_footerHeight; }
            set { m_footerHeight = value; }
        }

        public bool FooterVisible
        {
            get
            {
                return m_footerVisible;
            }

            set
            {
                m_footerVisible = value;
                m_grid.HelpVisible = value;
            }
        }

        public bool HeaderVisible
        {
            get
            {
                return m_headerVisible;
            }

            set
            {
                m_headerVisible = value;
                m_grid.ToolbarVisible = value;
            }
        }

        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
            set { m_isReadOnly = value; }
        }

        public bool IsStoreExpandableStateActive
        {
            get { return m_isStoreExpandableStateActive; }
            set { m_isStoreExpandableStateActive = value; }
        }

        /// <summary>
        /// Counts the values changed through the grid.
        /// </summary>
        public int PropertyChangeCounter
        {
            get { return m_propertyChangeCounter; }
            set { m_propertyChangeCounter = value; }
        }

        public bool ViewSerial
        {
            get { return m_viewSerial; }
            set { m_viewSerial = value; }
        }

        public void SetSelectedObject(object selectedObject, object undoStack)
        {
            UndoStack = undoStack;
            SelectedObject = selectedObject;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Detach();
            }

            base.Dispose(disposing);
        }

        private void ShowObject(object selectedObject)
        {
            Detach();
            m_selectedObject = selectedObject;
            Attach();
            FillRows(new object[0]);
            ShowSelection();
        }

        /// <summary>
        /// The list shown for <paramref name="selectedObject"/>: the object itself or its first
        /// browsable property holding a list.
        /// </summary>
        private static IPropertyGridBaseList FindList(object selectedObject)
        {
            if (selectedObject == null)
            {
                return null;
            }

            IPropertyGridBaseList list = selectedObject as IPropertyGridBaseList;
            if (list != null)
            {
                return list;
            }

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(selectedObject, new Attribute[] { BrowsableAttribute.Yes }))
            {
                list = property.GetValue(selectedObject) as IPropertyGridBaseList;
                if (list != null)
                {
                    return list;
                }
            }

            return null;
        }

        private void Attach()
        {
            m_list = FindList(m_selectedObject);
            foreach (object source in Sources())
            {
                INotifyObjectChanged objectChanged = source as INotifyObjectChanged;
                if (objectChanged != null)
                {
                    objectChanged.ObjectChanged += m_objectChangedHandler;
                }

                INotifyListChanged listChanged = source as INotifyListChanged;
                if (listChanged != null)
                {
                    listChanged.ListChanged += m_listChangedHandler;
                }
            }
        }

        private void Detach()
        {
            foreach (object source in Sources())
            {
                INotifyObjectChanged objectChanged = source as INotifyObjectChanged;
                if (objectChanged != null)
                {
                    objectChanged.ObjectChanged -= m_objectChangedHandler;
                }

                INotifyListChanged listChanged = source as INotifyListChanged;
                if (listChanged != null)
                {
                    listChanged.ListChanged -= m_listChangedHandler;
                }
            }

            m_list = null;
        }

        private IEnumerable<object> Sources()
        {
            if (m_selectedObject != null)
            {
                yield return m_selectedObject;
            }

            if (m_list != null && !ReferenceEquals(m_list, m_selectedObject))
            {
                yield return m_list;
            }
        }

        /// <summary>
        /// Lists the rows of the shown list and selects those holding one of
        /// <paramref name="selectedRows"/>.
        /// </summary>
        private void FillRows(object[] selectedRows)
        {
            m_updating = true;
            try
            {
                m_rows.BeginUpdate();
                m_rows.Items.Clear();
                if (m_list != null)
                {
                    Type itemType = m_list.ListItemType;
                    for (int i = 0; i < m_list.Count; i++)
                    {
                        object row = m_list.Item(i);
                        m_rows.Items.Add(new RowEntry(row, RowText(row, itemType, i)));
                    }

                    for (int i = 0; i < m_rows.Items.Count; i++)
                    {
                        object row = ((RowEntry)m_rows.Items[i]).Row;
                        if (row != null && selectedRows.Contains(row))
                        {
                            m_rows.SetSelected(i, true);
                        }
                    }
                }

                m_rows.EndUpdate();
                m_rows.Visible = m_list != null;
            }
            finally
            {
                m_updating = false;
            }
        }

        private object[] SelectedRows()
        {
            return m_rows.SelectedItems.Cast<RowEntry>().Select(entry => entry.Row).ToArray();
        }

        /// <summary>
        /// Shows the selected rows, or the selected object when no row is selected.
        /// </summary>
        private void ShowSelection()
        {
            object[] rows = SelectedRows();
            Type itemType = m_list == null ? null : m_list.ListItemType;
            if (rows.Length == 0)
            {
                m_shownRows = rows;
                m_shownItemType = null;
                if (m_grid.SelectedObject != m_selectedObject || m_grid.SelectedObjects.Length > 1)
                {
                    m_grid.SelectedObject = m_selectedObject;
                }
                else
                {
                    m_grid.Refresh();
                }

                return;
            }

            if (itemType == m_shownItemType && rows.SequenceEqual(m_shownRows))
            {
                m_grid.Refresh();
                return;
            }

            m_shownRows = rows;
            m_shownItemType = itemType;
            m_grid.SelectedObjects = rows.Select(row => RowView.Wrap(row, itemType)).ToArray();
        }

        private void OnRowsSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_updating)
            {
                return;
            }

            ReportSelection();
            ShowSelection();
        }

        private void ReportSelection()
        {
            ISelectionChangedCallback callback = m_list as ISelectionChangedCallback;
            if (callback != null)
            {
                callback.SelectionChanged(m_rows.SelectedIndices.Cast<int>().ToArray());
            }
        }

        /// <summary>
        /// The object or its list changed: the list is looked up again, its rows relisted (the
        /// same row objects stay selected) and the grid redrawn.
        /// </summary>
        private void OnSourceChanged(object sender, EventArgs e)
        {
            object[] selectedRows = SelectedRows();
            int[] selectedIndices = m_rows.SelectedIndices.Cast<int>().ToArray();
            IPropertyGridBaseList oldList = m_list;
            Detach();
            Attach();
            FillRows(ReferenceEquals(oldList, m_list) ? selectedRows : new object[0]);
            if (!selectedIndices.SequenceEqual(m_rows.SelectedIndices.Cast<int>()))
            {
                ReportSelection();
            }

            ShowSelection();
        }

        /// <summary>
        /// The row's own text (where it has one) followed by its shown properties, as the table
        /// of the host's grid shows them in columns.
        /// </summary>
        private static string RowText(object row, Type itemType, int index)
        {
            if (row == null)
            {
                return "(" + index + ")";
            }

            string text = row.ToString();
            object view = RowView.Wrap(row, itemType);
            IEnumerable<string> values = TypeDescriptor.GetProperties(view, new Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>()
                .OrderBy(property => property.Attributes[typeof(SortOrderAttribute)] is SortOrderAttribute order ? order.Order : int.MaxValue)
                .ThenBy(property => property.Name)
                .Select(property => property.DisplayName + "=" + Convert.ToString(property.GetValue(view)));
            string columns = string.Join("; ", values);
            return text == row.GetType().ToString() ? columns : text + "  " + columns;
        }

        private class RowEntry
        {
            private readonly string m_text;

            public RowEntry(object row, string text)
            {
                Row = row;
                m_text = text;
            }

            public object Row { get; private set; }

            public override string ToString()
            {
                return m_text;
            }
        }

        /// <summary>
        /// Shows a row through the properties of an interface it implements, and no others.
        /// </summary>
        private class RowView : ICustomTypeDescriptor
        {
            private readonly object m_row;
            private readonly Type m_itemType;

            private RowView(object row, Type itemType)
            {
                m_row = row;
                m_itemType = itemType;
            }

            /// <summary>
            /// A view of <paramref name="row"/> when <paramref name="itemType"/> is an interface
            /// it implements; otherwise the row itself.
            /// </summary>
            public static object Wrap(object row, Type itemType)
            {
                if (row != null && itemType != null && itemType.IsInterface && itemType.IsInstanceOfType(row))
                {
                    return new RowView(row, itemType);
                }

                return row;
            }

            public static object Unwrap(object component)
            {
                RowView view = component as RowView;
                return view == null ? component : view.m_row;
            }

            public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                foreach (Type type in new Type[] { m_itemType }.Concat(m_itemType.GetInterfaces()))
                {
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type, attributes))
                    {
                        if (!properties.Any(p => p.Name == property.Name))
                        {
                            properties.Add(new RowPropertyDescriptor(property));
                        }
                    }
                }

                return new PropertyDescriptorCollection(properties.ToArray());
            }

            public PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public object GetPropertyOwner(PropertyDescriptor pd)
            {
                return m_row;
            }

            public AttributeCollection GetAttributes()
            {
                return TypeDescriptor.GetAttributes(m_itemType);
            }

            public string GetClassName()
            {
                return m_itemType.Name;
            }

            public string GetComponentName()
            {
                return null;
            }

            public TypeConverter GetConverter()
            {
                return new TypeConverter();
            }

            public EventDescriptor GetDefaultEvent()
            {
                return null;
            }

            public PropertyDescriptor GetDefaultProperty()
            {
                return null;
            }

            public object GetEditor(Type editorBaseType)
            {
                return null;
            }

            public EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return EventDescriptorCollection.Empty;
            }

            public EventDescriptorCollection GetEvents()
            {
                return EventDescriptorCollection.Empty;
            }

            public override string ToString()
            {
                return Convert.ToString(m_row);
            }
        }

        /// <summary>
        /// An interface property read and written on the row behind a <see cref="RowView"/>.
        /// </summary>
        private class RowPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor m_inner;

            public RowPropertyDescriptor(PropertyDescriptor inner)
                : base(inner)
            {
                m_inner = inner;
            }

            public override Type ComponentType
            {
                get { return typeof(RowView); }
            }

            public override bool IsReadOnly
            {
                get { return m_inner.IsReadOnly; }
            }

            public override Type PropertyType
            {
                get { return m_inner.PropertyType; }
            }

            public override TypeConverter Converter
            {
                get { return m_inner.Converter; }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return m_inner.GetEditor(editorBaseType);
            }

            public override bool CanResetValue(object component)
            {
                return m_inner.CanResetValue(RowView.Unwrap(component));
            }

            public override object GetValue(object component)
            {
                return m_inner.GetValue(RowView.Unwrap(component));
            }

            public override void ResetValue(object component)
            {
                m_inner.ResetValue(RowView.Unwrap(component));
            }

            public override void SetValue(object component, object value)
            {
                m_inner.SetValue(RowView.Unwrap(component), value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return m_inner.ShouldSerializeValue(RowView.Unwrap(component));
            }
        }
    }
}
