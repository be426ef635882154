namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown if the TopologyCheck failed
    /// 16796 "Topology check failed. Check for connection setup of your system."
    /// </summary>
    public class IDS_TOPOLOGY_CHECKFAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_CHECKFAILED()
            : base(Severity.Information)
        {
            // Shared group identity; the message code below is the only value that separates this
            // from the other topology messages.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 12 identifies this message; no parameter is attached.
            this.MessageCode = 12;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
