namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message with one parameter, the board type, under code 18 of sub module 300.
    /// </summary>
    public class IDS_TOPOLOGY_CORRUPTDATA : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: the board type</param>
        public IDS_TOPOLOGY_CORRUPTDATA(string param1)
            : base(Severity.Information)
        {
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 18 identifies this message within the shared group identity; code 17 is the
            // question of IDS_TOPOLOGY_RUNNINGAPPS.
            this.MessageCode = 18;
            this.DialogFormat = DialogFormat.Question;
            // The board type is the only parameter attached.
            this.AddParameter(param1);
        }
    }
}
