// Stand-in for the host program: the hex formatting helper of torneTec.PlatformManagement.Foundation.Utils.
using System.Globalization;

namespace torneTec.PlatformManagement.Foundation.Utils
{
    public static class FormatHelper
    {
        /// <summary>
        /// "0x" followed by the value in upper-case hex digits, e.g. 0x300 → "0x300".
        /// </summary>
        public static string GetHexString(int value)
        {
            return "0x" + value.ToString("X", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value of a hex string with or without "0x"/"0X" (surrounding blanks ignored), or
        /// <paramref name="defaultValue"/> where the text is no hex number.
        /// </summary>
        public static int GetHexValue(string text, int defaultValue)
        {
            if (text == null)
            {
                return defaultValue;
            }
            string digits = text.Trim();
            if (digits.StartsWith("0x") || digits.StartsWith("0X"))
            {
                digits = digits.Substring(2);
            }
            int value;
            if (digits.Length == 0 || !int.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                return defaultValue;
            }
            return value;
        }
    }
}
