namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// No topology detection was possible for device.
    /// 16841 "Topology check for device %1 not possible."
    /// </summary>
    public class IDS_TOPOLOGY_CHECK_NOT_POSSIBLE_DEVICE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: device name</param>
        public IDS_TOPOLOGY_CHECK_NOT_POSSIBLE_DEVICE(object param1)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used for this per-device message.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 57 is the per-device variant; code 15 covers the whole topology check.
            this.MessageCode = 57;
            this.DialogFormat = DialogFormat.Question;
            // The device name is the only parameter.
            this.AddParameter(param1);
        }
    }
}
