namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the \"Processor name\" property is not editable if a device objects belongs to a multhipocessor system.
    /// </summary>
    public class IDS_PROCESSORNAME_NOT_EDITABLE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_PROCESSORNAME_NOT_EDITABLE()
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used when the processor name cannot be
            // edited.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 65 is the highest code used in this group; a new message needs a code not used
            // by any class here.
            this.MessageCode = 65;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
