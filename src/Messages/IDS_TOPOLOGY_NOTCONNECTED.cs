namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown that a board is not connected
    /// 16797 "Board not connected."
    /// </summary>
    public class IDS_TOPOLOGY_NOTCONNECTED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_NOTCONNECTED()
            : base(Severity.Information)
        {
            // Group identity shared with all other messages here; only the message code differs
            // between classes.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 13 identifies this message and carries no parameter.
            this.MessageCode = 13;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
