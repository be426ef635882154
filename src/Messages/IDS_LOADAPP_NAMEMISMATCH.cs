namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the processor names do not match.
    /// 16805 "Select an SDF file for download unit %1."
    /// </summary>
    public class IDS_LOADAPP_NAMEMISMATCH : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the download unit</param>
        public IDS_LOADAPP_NAMEMISMATCH(string param1)
            : base(Severity.Information)
        {
            // Shared group identity for this load application message, which takes a single string
            // argument.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 21 identifies this message within sub module 300.
            this.MessageCode = 21;
            this.DialogFormat = DialogFormat.Question;
            // The download unit is attached as the only parameter.
            this.AddParameter(param1);
        }
    }
}
