namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that the ECU at this position was not visited yet.
    /// </summary>
    public class IDS_TOPOLOGY_NOT_VISITED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Device name</param>
        public IDS_TOPOLOGY_NOT_VISITED(string param1)
            : base(Severity.Information)
        {
            // Shared group identity. Like codes 60 and 62, this message uses DialogFormat.Cancel.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 61 is the unnamed variant; code 62 also passes a device type.
            this.MessageCode = 61;
            this.DialogFormat = DialogFormat.Cancel;
            // The device name is attached as the single parameter.
            this.AddParameter(param1);
        }
    }
}
