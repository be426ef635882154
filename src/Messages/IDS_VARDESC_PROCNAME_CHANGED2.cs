namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the definitions for ECU %1 in the MAP file for the current application will be physically deleted.
    /// 16831 "All variable descriptors for variables owned by ECU %1 will be physically deleted in the variable description map of the MAP file for the current application. The new ECU name %2 will also be saved to the MAP file if you save the changes."
    /// </summary>
    public class IDS_VARDESC_PROCNAME_CHANGED2 : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Processor name</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: File name</param>
        public IDS_VARDESC_PROCNAME_CHANGED2(object param1, object param2)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used, with the same two parameters as
            // code 31.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 47 keeps this class distinct from code 31 even though both take the same
            // parameters.
            this.MessageCode = 47;
            this.DialogFormat = DialogFormat.Question;
            // The processor name is attached first.
            this.AddParameter(param1);
            // The second argument is attached second; the order of these calls sets the parameter
            // order.
            this.AddParameter(param2);
        }
    }
}
