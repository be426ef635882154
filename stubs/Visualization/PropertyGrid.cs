// Stand-in for the host program: the property grid attributes and interfaces of torneTec.Visualization.PropertyGrid (XGrid is in its own file).
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>
    /// Reads a text from a resource class of a loaded assembly.
    /// </summary>
    internal static class ResourceText
    {
        /// <summary>
        /// The text of <paramref name="id"/> in resource <paramref name="resourceBaseName"/> of
        /// the loaded assembly named <paramref name="assemblyName"/>, or the id where none of
        /// them is found.
        /// </summary>
        public static string Get(string id, string resourceBaseName, string assemblyName)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
            if (assembly == null || id == null || resourceBaseName == null)
            {
                return id;
            }
            try
            {
                string text = new ResourceManager(resourceBaseName, assembly).GetString(id);
                return text ?? id;
            }
            catch (MissingManifestResourceException)
            {
                return id;
            }
        }
    }

    /// <summary>
    /// Category read from the named resource; <see cref="Order"/> sorts the categories.
    /// </summary>
    public class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly string m_resourceBaseName;
        private readonly string m_assemblyName;

        public LocalizableCategoryAttribute(string id, string resBaseName, string assembly)
            : this(id, resBaseName, assembly, 0)
        {
        }

        public LocalizableCategoryAttribute(string id, string resBaseName, string assembly, int order)
            : base(id)
        {
            m_resourceBaseName = resBaseName;
            m_assemblyName = assembly;
            Order = order;
        }

        public int Order { get; private set; }

        protected override string GetLocalizedString(string value)
        {
            return ResourceText.Get(value, m_resourceBaseName, m_assemblyName);
        }
    }

    /// <summary>
    /// Description read from the named resource.
    /// </summary>
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_id;
        private readonly string m_resourceBaseName;
        private readonly string m_assemblyName;
        private string m_text;

        public LocalizableDescriptionAttribute(string id, string resBaseName, string assembly)
            : base(id)
        {
            m_id = id;
            m_resourceBaseName = resBaseName;
            m_assemblyName = assembly;
        }

        public override string Description
        {
            get
            {
                if (m_text == null)
                {
                    m_text = ResourceText.Get(m_id, m_resourceBaseName, m_assemblyName);
                }
                return m_text;
            }
        }
    }

    /// <summary>
    /// Display name read from the named resource.
    /// </summary>
    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string m_id;
        private readonly string m_resourceBaseName;
        private readonly string m_assemblyName;
        private string m_text;

        public LocalizableDisplayNameAttribute(string id, string resBaseName, string assembly)
            : base(id)
        {
            m_id = id;
            m_resourceBaseName = resBaseName;
            m_assemblyName = assembly;
        }

        public override string DisplayName
        {
            get
            {
                if (m_text == null)
                {
                    m_text = ResourceText.Get(m_id, m_resourceBaseName, m_assemblyName);
                }
                return m_text;
            }
        }
    }

    /// <summary>
    /// The property is editable only while the boolean property <see cref="PropertyName"/> of the
    /// same object has the value <see cref="Value"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Interface)]
    public class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, bool value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }

        public bool Value { get; private set; }
    }

    /// <summary>
    /// Position of a property within its category (lower first).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Interface)]
    public class SortOrderAttribute : Attribute
    {
        public SortOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }

    public delegate void ObjectChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// An object whose shown values changed (the grid redraws it).
    /// </summary>
    public interface INotifyObjectChanged
    {
        event ObjectChangedEventHandler ObjectChanged;
    }

    /// <summary>
    /// A list whose rows changed (the grid redraws it).
    /// </summary>
    public interface INotifyListChanged
    {
        event EventHandler ListChanged;
    }

    /// <summary>
    /// A list shown by the grid as rows; each row is shown through the properties of
    /// <see cref="ListItemType"/>.
    /// </summary>
    public interface IPropertyGridBaseList
    {
        Type ListItemType { get; }

        int Count { get; }

        object Item(int index);
    }

    /// <summary>
    /// Told by the grid which rows of a list are selected.
    /// </summary>
    public interface ISelectionChangedCallback
    {
        void SelectionChanged(int[] indices);
    }

    /// <summary>
    /// Restricts the values an enum property offers in the grid.
    /// </summary>
    public interface IRestrictEnumeration
    {
        bool IsValidEnumValue(string propertyName, Type enumType, object value);
    }

    public enum DisplayMode
    {
        TwoColumnsInOne,
        Boolean
    }

    public enum ViewMode
    {
        Standard,
        Custom
    }
}
