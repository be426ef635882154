namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show a message box with message
    /// 16780 "There are no connected devices to configure the topology for."
    /// </summary>
    public class IDS_DEVICES_DISCONNECTED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_DEVICES_DISCONNECTED()
            : base(Severity.Information)
        {
            // All messages in this group share module name "MPDeviceGroup", main module 6 and sub
            // module 300, so only the message code tells them apart.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 2 is the lowest used in this group. Each class here takes its own code, and
            // reusing one would give two messages the same identity.
            this.MessageCode = 2;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
