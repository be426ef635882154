namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the there is a conflict between an SDF file created for a multiprocessor system
    /// or a single processor system and a wrong download unit.
    /// 16812 "Select an SDF file that was generated for processor %1."
    /// </summary>
    public class IDS_LOADAPP_NOTMULTIPROCESSOR2 : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: list of single inconsistencies</param>
        public IDS_LOADAPP_NOTMULTIPROCESSOR2(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the argument is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 28 is the parameterised variant of code 27.
            this.MessageCode = 28;
            this.DialogFormat = DialogFormat.Question;
            // The single object argument is attached as the only parameter.
            this.AddParameter(param1);
        }
    }
}
