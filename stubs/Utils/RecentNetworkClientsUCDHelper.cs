// Stand-in for the host program: the store of recently used net clients (the host keeps them in user settings; the stand-in in memory).
using System;
using System.Collections.Generic;

namespace torneTec.PlatformManagement.Foundation.Utils
{
    /// <summary>
    /// Lists of recently used net clients, one per key, newest first, each client once
    /// (compared without regard to case). Kept in memory for the life of the process.
    /// </summary>
    public static class RecentNetworkClientsUCDHelper
    {
        private static readonly Dictionary<string, List<string>> s_lists = new Dictionary<string, List<string>>();

        /// <summary>
        /// Puts <paramref name="client"/> first in the list of <paramref name="ucdId"/>
        /// (moving it there if it is already listed).
        /// </summary>
        public static void AddToRecentNetworkClientsInUCD(string client, string ucdId)
        {
            if (string.IsNullOrEmpty(client))
            {
                return;
            }
            lock (s_lists)
            {
                List<string> list = GetList(ucdId);
                list.RemoveAll(c => string.Equals(c, client, StringComparison.OrdinalIgnoreCase));
                list.Insert(0, client);
            }
        }

        /// <summary>
        /// A copy of the list of <paramref name="ucdId"/> (empty if none was stored).
        /// </summary>
        public static List<string> ReadRecentNetworkClientsFromUCD(string ucdId)
        {
            lock (s_lists)
            {
                return new List<string>(GetList(ucdId));
            }
        }

        /// <summary>
        /// Replaces the list of <paramref name="ucdId"/> by a copy of <paramref name="clients"/>
        /// (null or empty entries and repeats dropped).
        /// </summary>
        public static void WriteRecentNetworkClientsToUCD(List<string> clients, string ucdId)
        {
            lock (s_lists)
            {
                List<string> list = GetList(ucdId);
                list.Clear();
                if (clients == null)
                {
                    return;
                }
                foreach (string client in clients)
                {
                    if (!string.IsNullOrEmpty(client) && !list.Exists(c => string.Equals(c, client, StringComparison.OrdinalIgnoreCase)))
                    {
                        list.Add(client);
                    }
                }
            }
        }

        private static List<string> GetList(string ucdId)
        {
            string key = ucdId ?? string.Empty;
            List<string> list;
            if (!s_lists.TryGetValue(key, out list))
            {
                list = new List<string>();
                s_lists.Add(key, list);
            }
            return list;
        }
    }
}
