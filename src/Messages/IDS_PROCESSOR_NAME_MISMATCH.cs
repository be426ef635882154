namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the processor name does not match
    /// 16838 "Select an SDF file that was generated for a processor named %1."
    /// </summary>
    public class IDS_PROCESSOR_NAME_MISMATCH : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Processor name</param>
        public IDS_PROCESSOR_NAME_MISMATCH(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the processor name is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 54 identifies this message within sub module 300.
            this.MessageCode = 54;
            this.DialogFormat = DialogFormat.Question;
            // The expected processor name is the only parameter.
            this.AddParameter(param1);
        }
    }
}
