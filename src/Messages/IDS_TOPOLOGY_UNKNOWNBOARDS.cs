namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown that a board is unknown
    /// 16798 "Board unknown."
    /// </summary>
    public class IDS_TOPOLOGY_UNKNOWNBOARDS : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_UNKNOWNBOARDS()
            : base(Severity.Information)
        {
            // Same module, main module and sub module as the other messages in this group.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 14 is the distinct identity of this message; no parameter is added.
            this.MessageCode = 14;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
