// Stand-in for the host program: the processor-name generator of torneTec.PlatformManagement.Foundation.Utils.
using System;

namespace torneTec.PlatformManagement.Foundation.Utils
{
    /// <summary>
    /// Makes and checks processor names. A generated name is "CPU" followed by a number.
    /// </summary>
    public static class ProcessorNameGenerator
    {
        private const string c_prefix = "CPU";

        /// <summary>
        /// The name for the first index from <paramref name="startIndex"/> up whose name
        /// <paramref name="isTaken"/> does not report as taken.
        /// </summary>
        public static string GetProcessorName(int startIndex, Predicate<string> isTaken)
        {
            for (int index = Math.Max(startIndex, 0); index < int.MaxValue; index++)
            {
                string name = c_prefix + index;
                if (isTaken == null || !isTaken(name))
                {
                    return name;
                }
            }
            throw new InvalidOperationException("No free processor name.");
        }

        /// <summary>
        /// True for a letter or '_' followed by letters, digits and '_' (ASCII only).
        /// </summary>
        public static bool IsValidProcessorName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (!IsAsciiLetter(name[0]) && name[0] != '_')
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!IsAsciiLetter(c) && !(c >= '0' && c <= '9') && c != '_')
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsAsciiLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }
    }
}
