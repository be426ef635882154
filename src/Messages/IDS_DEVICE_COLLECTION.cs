namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show a message box with message
    /// 16781 "No ECU Download Unit exists. Add the ECU Download Unit first."
    /// </summary>
    public class IDS_DEVICE_COLLECTION : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_DEVICE_COLLECTION()
            : base(Severity.Information)
        {
            // Same module, main module and sub module as every other message in this group. The
            // message code alone must stay distinct from the others.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 3 identifies this message within sub module 300; this class adds no parameters.
            this.MessageCode = 3;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
