namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that transition into online state was cancelled, because license is missing for a device.
    /// 16835 "The transition into online state was cancelled, because a license is missing for device %1."
    /// </summary>
    public class IDS_ONLINE_TRANSITION_CANCEL : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_ONLINE_TRANSITION_CANCEL()
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used for the cancelled transition into
            // online state.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 51 identifies this message. The constructor attaches no parameters.
            this.MessageCode = 51;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
