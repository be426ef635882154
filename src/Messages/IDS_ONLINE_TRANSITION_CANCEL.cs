namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that transition into online state was cancelled, because license is missing for a device.
    /// 16835 "The transition into online state was cancelled, because a license is missing for device %1."
    /// </summary>
    public class IDS_ONLINE_TRANSITION_CANCEL : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the device name</param>
        public IDS_ONLINE_TRANSITION_CANCEL(string param1)
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used for the cancelled transition into
            // online state.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 51 identifies this message.
            this.MessageCode = 51;
            this.DialogFormat = DialogFormat.Question;
            // The device name fills the text's placeholder.
            this.AddParameter(param1);
        }
    }
}
