namespace torneTec.PlatformBase.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Warning message that a processor assigned to an equal platform has neither a port address nor a board name
    /// </summary>
    public class IDS_INVALID_ASSIGNMENT_PARAMS_ANYEQUAL : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_INVALID_ASSIGNMENT_PARAMS_ANYEQUAL()
            : base(Severity.Warning)
        {
            // Shared group identity of the multiprocessor messages.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 69 identifies this message; no parameter is attached.
            this.MessageCode = 69;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
