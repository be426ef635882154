// Stand-in for the host program: the net client check of torneTec.PlatformManagement.Foundation.Utils.
using System.Globalization;

namespace torneTec.PlatformManagement.Foundation.Utils
{
    public static class NetworkClientsHelper
    {
        /// <summary>
        /// Trims <paramref name="value"/> (written back) and tells whether it is an IPv4 address
        /// (four decimal numbers 0-255) or a host name (dot-separated labels of letters, digits
        /// and '-', 1-63 characters, not starting or ending with '-'; the last label not all
        /// digits; at most 253 characters). No name lookup is made.
        /// </summary>
        public static bool IsValidIpAddressOrHostName(ref string value)
        {
            if (value == null)
            {
                return false;
            }
            value = value.Trim();
            if (value.Length == 0)
            {
                return false;
            }
            return IsIPv4Address(value) || IsHostName(value);
        }

        private static bool IsIPv4Address(string text)
        {
            string[] parts = text.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                if (part.Length == 0 || part.Length > 3 || !IsDigits(part))
                {
                    return false;
                }
                if (int.Parse(part, CultureInfo.InvariantCulture) > 255)
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsHostName(string text)
        {
            if (text.Length > 253)
            {
                return false;
            }
            string[] labels = text.Split('.');
            foreach (string label in labels)
            {
                if (label.Length == 0 || label.Length > 63 || label[0] == '-' || label[label.Length - 1] == '-')
                {
                    return false;
                }
                foreach (char c in label)
                {
                    bool letterOrDigit = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9');
                    if (!letterOrDigit && c != '-')
                    {
                        return false;
                    }
                }
            }
            // A name of numbers only is a malformed address, not a host name.
            return !IsDigits(labels[labels.Length - 1]);
        }

        private static bool IsDigits(string text)
        {
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
