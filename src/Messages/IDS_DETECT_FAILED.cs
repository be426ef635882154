namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show a message box with message
    /// 16779 "Automatic detection of connected devices failed. Check the setup of your system."
    /// </summary>
    public class IDS_DETECT_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_DETECT_FAILED()
            : base(Severity.Information)
        {
            // Module name, main module and sub module are shared by all messages in this group.
            // The message code distinguishes them.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 5 is unique among these messages; no parameter is attached.
            this.MessageCode = 5;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
