// Stand-in for the host program: the constants of the platform management (torneTec.PlatformManagement.Foundation.Utils).
namespace torneTec.PlatformManagement.Foundation.Utils
{
    public static class PlatformManagementConstants
    {
        /// <summary>
        /// Module number of the platform management in the host's message handler.
        /// </summary>
        public const int s_PlatformManagement = 6;

        /// <summary>
        /// Feature id (for IFeatureManager.GetFeature) of the project/experiment events.
        /// </summary>
        public const string s_FeatureProviderProjectExperimentSupport = "ProjectExperimentSupport";

        /// <summary>
        /// Feature id (for IFeatureManager.GetFeature) of the global state provider.
        /// </summary>
        public const string s_FeatureProviderGlobaleStateManager = "GlobalStateManager";

        private const string c_componentName = "PlatformManagement";

        public static string GetComponentName()
        {
            return c_componentName;
        }
    }
}
