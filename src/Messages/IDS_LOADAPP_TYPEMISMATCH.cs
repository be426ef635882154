namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the download unit types do not match.
    /// 16804 "Select an SDF file that was generated for a %1 download unit."
    /// </summary>
    public class IDS_LOADAPP_TYPEMISMATCH : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the Download unit type</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: Download unit type 2</param>
        public IDS_LOADAPP_TYPEMISMATCH(string param1, object param2)
            : base(Severity.Information)
        {
            // Shared group identity. The first argument is a string and the second an object; both
            // are attached.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 20 identifies this message among the load application checks.
            this.MessageCode = 20;
            this.DialogFormat = DialogFormat.Question;
            // Parameters are attached in call order, so the download unit type becomes the first
            // parameter.
            this.AddParameter(param1);
            // Download unit type 2 is attached second, after param1.
            this.AddParameter(param2);
        }
    }
}
