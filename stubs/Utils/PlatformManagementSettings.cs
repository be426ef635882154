// Stand-in for the host program: the user-setting keys of the platform management (torneTec.PlatformManagement.Foundation.Utils).
namespace torneTec.PlatformManagement.Foundation.Utils
{
    public static class PlatformManagementSettings
    {
        /// <summary>
        /// Key of the recently used net clients of boards.
        /// </summary>
        public static string SettingRecentPhsBoardNetClients
        {
            get { return "RecentPhsBoardNetClients"; }
        }
    }
}
