// Stand-in for the host program: the data types around ConfigureMultiprocessorControl (torneTec.PlatformManagement.Dialogs.Controls).
namespace torneTec.PlatformManagement.Dialogs.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Columns of the member list.
    /// </summary>
    public enum ColumnIndex
    {
        Name = 0,
        Port = 1
    }

    /// <summary>
    /// A member data object changed one of its values.
    /// </summary>
    public class DataChangedEventArgs : EventArgs
    {
        public DataChangedEventArgs(string changedData)
        {
            ChangedData = changedData;
        }

        /// <summary>
        /// Name of the changed value (a property name such as "PortAddress").
        /// </summary>
        public string ChangedData { get; private set; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }
    }

    /// <summary>
    /// A member data object is about to change one of its values.
    /// </summary>
    public class DataChangingEventArgs : DataChangedEventArgs
    {
        public DataChangingEventArgs(string changedData)
            : base(changedData)
        {
        }
    }

    /// <summary>
    /// Marks a data object whose DataChanged/DataChanging events the control listens to.
    /// </summary>
    public interface IConfigureMultiprocessorDataObjectEvents
    {
    }

    public interface IConfigureMultiprocessorTreeNode
    {
        object DataObject { get; }
    }

    /// <summary>
    /// A node of the member tree, carrying its data object.
    /// </summary>
    public class ConfigureMultiprocessorTreeNode : TreeNode, IConfigureMultiprocessorTreeNode
    {
        private readonly object m_dataObject;

        public ConfigureMultiprocessorTreeNode(object dataObject)
        {
            m_dataObject = dataObject;
            Text = Convert.ToString(dataObject);
        }

        public object DataObject
        {
            get { return m_dataObject; }
        }
    }
}
