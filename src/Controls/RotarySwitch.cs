namespace torneTec.PlatformObjects.Controls
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The rotary switch that sets the port address of a board.
    /// </summary>
    public static class RotarySwitch
    {
        #region Port string check
        /// <summary>
        /// Checks a port address given as hex digits, with or without the "0x" prefix.
        /// </summary>
        /// <param name="portString">The port address, e.g. "300" or "0x300"</param>
        /// <returns><c>true</c> for a value from 1 to 0xFFFF; 0 means no port</returns>
        public static bool IsValidPortString(string portString)
        {
            if (portString == null)
            {
                return false;
            }

            // Only the lowercase prefix is stripped, as the callers strip it before parsing.
            string digits = portString.StartsWith("0x", StringComparison.Ordinal) ? portString.Substring(2) : portString;
            int value;
            if (!int.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }

            return value >= 1 && value <= 0xFFFF;
        }
        #endregion Port string check
    }
}
