namespace torneTec.PlatformBase.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Warning message that a multiprocessor system needs at least two processors
    /// </summary>
    public class IDS_INVALID_ASSIGNMENT_MP_CONFIGURATION : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_INVALID_ASSIGNMENT_MP_CONFIGURATION()
            : base(Severity.Warning)
        {
            // Shared group identity of the multiprocessor messages.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 67 identifies this message; no parameter is attached.
            this.MessageCode = 67;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
