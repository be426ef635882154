// Stand-in for the host program: the update flags of
// torneTec.PlatformManagement.Foundation.SpecializedPlatformNotifications (what changed on a platform).
namespace torneTec.PlatformManagement.Foundation.SpecializedPlatformNotifications
{
    public enum UpdateFlags
    {
        DEVICE_PLATFORM_COLLECTION_CHANGED = 1,
        DEVICE_PROPERTIES_CHANGED = 2
    }
}
