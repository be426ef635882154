namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Warning message that there is an invalid configuration in the topology tree
    /// </summary>
    public class IDS_INVALID_CONFIGURATION : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_INVALID_CONFIGURATION()
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used for the invalid topology tree
            // configuration.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 64 identifies this message; no parameter is attached.
            this.MessageCode = 64;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
