namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the there is a conflict between an SDF file created for a multiprocessor system
    /// and a non-multiprocessor download unit.
    /// 16811 "Select an SDF file that was generated for a single processor system."
    /// </summary>
    public class IDS_LOADAPP_NOTMULTIPROCESSOR : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_LOADAPP_NOTMULTIPROCESSOR()
            : base(Severity.Information)
        {
            // Shared group identity. This message carries no parameters.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 27 identifies this message; code 28 is the variant that names the processor.
            this.MessageCode = 27;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
