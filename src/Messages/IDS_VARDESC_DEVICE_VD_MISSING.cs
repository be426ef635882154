namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the map file for the current application contains no information for ECU [Name].
    /// 16818 "The variable description map of the MAP file for the current application does not contain any information for ECU %1. Therefore, a variable descriptor object cannot be created for this ECU."
    /// </summary>
    public class IDS_VARDESC_DEVICE_VD_MISSING : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: ECU</param>
        public IDS_VARDESC_DEVICE_VD_MISSING(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the ECU is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 34 identifies the per-ECU message, as opposed to code 33 for the whole group.
            this.MessageCode = 34;
            this.DialogFormat = DialogFormat.Question;
            // The ECU is attached as the single parameter.
            this.AddParameter(param1);
        }
    }
}
