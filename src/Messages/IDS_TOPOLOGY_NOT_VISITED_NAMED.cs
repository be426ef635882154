namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that the named ECU was not visited yet.
    /// </summary>
    public class IDS_TOPOLOGY_NOT_VISITED_NAMED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: Device name</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: Device type</param>
        public IDS_TOPOLOGY_NOT_VISITED_NAMED(string param1, string param2)
            : base(Severity.Information)
        {
            // Shared group identity with DialogFormat.Cancel; both arguments are strings.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 62 identifies this message within sub module 300.
            this.MessageCode = 62;
            this.DialogFormat = DialogFormat.Cancel;
            // The device name is attached first.
            this.AddParameter(param1);
            // The device type is attached second; the order of these calls sets the parameter
            // order.
            this.AddParameter(param2);
        }
    }
}
