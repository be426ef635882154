namespace torneTec.PlatformBase.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Warning message that a processor connected through the network has no net client
    /// </summary>
    public class IDS_INVALID_ASSIGNMENT_PARAMS_NET_CLIENT : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_INVALID_ASSIGNMENT_PARAMS_NET_CLIENT()
            : base(Severity.Warning)
        {
            // Shared group identity of the multiprocessor messages.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 68 identifies this message; no parameter is attached.
            this.MessageCode = 68;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
