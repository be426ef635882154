namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that all variable descriptors belonging to variables owned by device are physically deleted.
    /// 16815 "All variable descriptors for variables owned by ECU %1 will be physically deleted in the variable description map of the MAP file for the current application. The new ECU name %2 will also be saved to the MAP file if you save your changes."
    /// </summary>
    public class IDS_VARDESC_PROCNAME_CHANGED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Processor name</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: File name</param>
        public IDS_VARDESC_PROCNAME_CHANGED(object param1, object param2)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used because the user must confirm
            // before descriptors are deleted.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 31 identifies this message; code 47 is a second class with the same two
            // parameters.
            this.MessageCode = 31;
            this.DialogFormat = DialogFormat.Question;
            // The processor name is attached first.
            this.AddParameter(param1);
            // The second argument is attached second; the parameter order follows the order of
            // these calls.
            this.AddParameter(param2);
        }
    }
}
