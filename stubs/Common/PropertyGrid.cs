// Stand-in for the host program: the localizable enum description of torneTec.Common.PropertyGrid.
using System;
using System.ComponentModel;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Common.PropertyGrid
{
    /// <summary>
    /// Description of an enum value, read from the named resource (the id where the assembly,
    /// the resource or the key cannot be found).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizableEnumDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_resourceId;
        private readonly string m_resourceBaseName;
        private readonly string m_assemblyName;
        private string m_text;

        public LocalizableEnumDescriptionAttribute(string resourceId, string resourceBaseName, string assemblyName)
            : base(resourceId)
        {
            m_resourceId = resourceId;
            m_resourceBaseName = resourceBaseName;
            m_assemblyName = assemblyName;
        }

        public override string Description
        {
            get
            {
                if (m_text == null)
                {
                    m_text = ResourceText.Get(m_resourceId, m_resourceBaseName, m_assemblyName);
                }
                return m_text;
            }
        }
    }
}
