namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that create device failed / not a valid variable name
    /// 16820 "Invalid variable name '%1' specified."
    /// </summary>
    public class IDS_CREATE_DEVICE_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: undocumented</param>
        public IDS_CREATE_DEVICE_FAILED(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the argument is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 36 identifies this message; code 35 is not used by any class here.
            this.MessageCode = 36;
            this.DialogFormat = DialogFormat.Question;
            // The single argument is attached as the only parameter.
            this.AddParameter(param1);
        }
    }
}
