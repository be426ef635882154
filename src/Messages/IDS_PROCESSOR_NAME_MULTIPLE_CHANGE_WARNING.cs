namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to warn when changing processor names
    /// 16840 "Changing processor names in the Tree.\n\nYou are changing the processor names of the following devices:%1..."
    /// </summary>
    public class IDS_PROCESSOR_NAME_MULTIPLE_CHANGE_WARNING : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Device names</param>
        public IDS_PROCESSOR_NAME_MULTIPLE_CHANGE_WARNING(object param1)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used, as for the single-device variant.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 56 is the multi-device variant of code 55.
            this.MessageCode = 56;
            this.DialogFormat = DialogFormat.Question;
            // All device names go in one object parameter, so the caller must assemble the list
            // before constructing the message.
            this.AddParameter(param1);
        }
    }
}
