namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to warn when changing processor names
    /// 16839 "Changing processor names in the Tree.\n\nYou are changing the processor name of a device called '%1' for an ECU called '%2'."
    /// </summary>
    public class IDS_PROCESSOR_NAME_SINGLE_CHANGE_WARNING : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Processor name</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: ECU description</param>
        public IDS_PROCESSOR_NAME_SINGLE_CHANGE_WARNING(string param1, string param2)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used because the name change must be
            // confirmed; both arguments are strings.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 55 is the single-device variant; code 56 covers several devices.
            this.MessageCode = 55;
            this.DialogFormat = DialogFormat.Question;
            // The processor name is attached first.
            this.AddParameter(param1);
            // The ECU description is attached second; swapping the two calls would swap the names
            // shown.
            this.AddParameter(param2);
        }
    }
}
