namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show a message box with message
    /// 16782 "You need a connection to the system for this operation."
    /// </summary>
    public class IDS_ACCESS_NOTPOSSIBLE_IF_DISCONNECTED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_ACCESS_NOTPOSSIBLE_IF_DISCONNECTED()
            : base(Severity.Information)
        {
            // These values are the same group identity as all other messages here; only the
            // message code below differs.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 6 distinguishes this message; the constructor takes no arguments, so the text
            // carries no parameters.
            this.MessageCode = 6;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
