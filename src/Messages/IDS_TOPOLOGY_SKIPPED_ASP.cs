namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that topology detection was skipped due to DS1006 RCP and HIL API protocol.
    /// 16842 "Device properties cannot be detected for %1. This is because you are using the DS1006 RCP and HIL API protocol."
    /// </summary>
    public class IDS_TOPOLOGY_SKIPPED_ASP : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_SKIPPED_ASP()
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used here.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 58 identifies this message. The constructor attaches no parameters.
            this.MessageCode = 58;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
