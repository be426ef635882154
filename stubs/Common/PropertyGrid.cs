// Stand-in for the host program: the localizable enum description of torneTec.Common.PropertyGrid.
using System;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Common.PropertyGrid
{
    /// <summary>
    /// Description of an enum value, read from the named resource (the id where the assembly,
    /// the resource or the key cannot be found).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizableEnumDescriptionAttribute : LocalizableDescriptionAttribute
    {
        public LocalizableEnumDescriptionAttribute(string resourceId, string resourceBaseName, string assemblyName)
            : base(resourceId, resourceBaseName, assemblyName)
        {
        }
    }
}
