namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that topology detection was skipped due to missing ECU firmware.
    /// 16843 "Device properties cannot be detected for %1. This is because the ECU firmware cannot be found."
    /// </summary>
    public class IDS_TOPOLOGY_SKIPPED_FIRMWARE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_SKIPPED_FIRMWARE()
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used here.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 59 identifies this message. The constructor attaches no parameters.
            this.MessageCode = 59;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
