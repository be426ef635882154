namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that loading application failed.
    /// 16808 "Loading the application failed.\n\nError Information (%1):"
    /// </summary>
    public class IDS_LOADAPP_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: error information</param>
        public IDS_LOADAPP_FAILED(object param1)
            : base(Severity.Information)
        {
            // Shared group identity. The argument is an object, so any error information value can
            // be passed.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 24 identifies this message within sub module 300.
            this.MessageCode = 24;
            this.DialogFormat = DialogFormat.Question;
            // The error information is attached as the single parameter.
            this.AddParameter(param1);
        }
    }
}
