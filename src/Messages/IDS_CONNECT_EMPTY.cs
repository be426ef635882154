namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show a message box with message
    /// 16774 "Cannot connect, since '%1' is empty."
    /// </summary>
    public class IDS_CONNECT_EMPTY : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the property</param>
        public IDS_CONNECT_EMPTY(string param1)
            : base(Severity.Information)
        {
            // These three identifying values are the same for every message in this group and
            // should not be changed here alone.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 4 is the distinct part of this message's identity within the group.
            this.MessageCode = 4;
            this.DialogFormat = DialogFormat.Question;
            // The property name is the only parameter, so it is the first and only value the
            // message text receives.
            this.AddParameter(param1);
        }
    }
}
