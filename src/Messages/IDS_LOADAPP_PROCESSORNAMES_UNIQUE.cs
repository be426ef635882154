namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the processor names of the selected SDF files must be unique.
    /// That means that e. g. two PPCs must not have the same processor name.
    /// To be shown in the MP load application dialog (SD04624)
    /// 16803 "The processor names in the selected SDF files must be unique. E. g. two PPCs must not have the same processor name."
    /// </summary>
    public class IDS_LOADAPP_PROCESSORNAMES_UNIQUE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the processor names</param>
        public IDS_LOADAPP_PROCESSORNAMES_UNIQUE(object param1)
            : base(Severity.Information)
        {
            // Shared group identity. The constructor takes an object, so any value can be passed
            // as the processor names.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 19 identifies this message; it is the first of the load application codes,
            // which run up to 29.
            this.MessageCode = 19;
            this.DialogFormat = DialogFormat.Question;
            // The processor names are attached as the single parameter, whatever object the caller
            // passes.
            this.AddParameter(param1);
        }
    }
}
