// Stand-in for the host program: the enumerations of the boards' device layer (torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums).
namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums
{
    /// <summary>
    /// Board type of a device. <see cref="Unknown"/> is what a group device reports before its
    /// first member sets the type.
    /// </summary>
    public enum DeviceTypes
    {
        Unknown = 0,
        DS1006,
        DS1202
    }

    public enum DeviceMembershipValue
    {
        NoMember = 0,
        Standalone,
        Member
    }

    /// <summary>
    /// Return codes of device calls (0 = success).
    /// </summary>
    public enum ReturnValue
    {
        RV_NO_ERROR = 0,
        RV_ERROR = 1
    }

    public enum HexFileFormats
    {
        IntelHex = 0,
        MotorolaS,
        Binary
    }
}
