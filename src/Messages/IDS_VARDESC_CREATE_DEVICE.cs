namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the device type was not specified or changed so it has to be set to a valid option.
    /// 16822 "An invalid device type was specified.\n\nThe device type will be set to a valid option. As a consequence, a variable descriptor object may be created for the new device."
    /// </summary>
    public class IDS_VARDESC_CREATE_DEVICE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_VARDESC_CREATE_DEVICE()
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used because the device type will be
            // changed to a valid option.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 38 identifies this message; no parameter is attached.
            this.MessageCode = 38;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
