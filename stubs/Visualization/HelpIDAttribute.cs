// Stand-in for the host program: the help-topic attribute of torneTec.Visualization.
using System;

namespace torneTec.Visualization
{
    /// <summary>
    /// Help topic shown for a property or type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpId)
        {
            HelpID = helpId;
        }

        public int HelpID { get; private set; }
    }
}
