namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that a unknown board was found.
    /// </summary>
    public class IDS_TOPOLOGY_BOARD_UNKNOWN : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Device name</param>
        public IDS_TOPOLOGY_BOARD_UNKNOWN(string param1)
            : base(Severity.Information)
        {
            // Shared group identity. This is one of three messages here that use
            // DialogFormat.Cancel.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 60 identifies this message within sub module 300.
            this.MessageCode = 60;
            this.DialogFormat = DialogFormat.Cancel;
            // The device name is the only parameter.
            this.AddParameter(param1);
        }
    }
}
