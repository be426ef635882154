namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown that TopologyCheck was not able to be executed
    /// 16799 "Topology check not possible."
    /// </summary>
    public class IDS_TOPOLOGY_CHECKNOTPOSSIBLE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_CHECKNOTPOSSIBLE()
            : base(Severity.Information)
        {
            // Shared group identity; the message code below is what sets this message apart.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 15 identifies this message; the constructor adds no parameters.
            this.MessageCode = 15;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
