namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show a message box with message
    /// "The device %1 is disconnected"
    /// </summary>
    public class IDS_DEVICE_DISCONNECTED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the device name</param>
        public IDS_DEVICE_DISCONNECTED(string param1)
            : base(Severity.Information)
        {
            // Shared group identity.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 63 identifies this message within sub module 300.
            this.MessageCode = 63;
            this.DialogFormat = DialogFormat.Question;
            // The device name fills the text's placeholder.
            this.AddParameter(param1);
        }
    }
}
