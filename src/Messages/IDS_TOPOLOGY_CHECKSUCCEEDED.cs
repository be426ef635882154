namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown if the TopologyCheck was successfully executed
    /// 16795 "Topology check succeeded."
    /// </summary>
    public class IDS_TOPOLOGY_CHECKSUCCEEDED : BaseMessage
    {
        /// <summary>
        ///  Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_CHECKSUCCEEDED()
            : base(Severity.Warning)
        {
            // Same group identity as the other messages. Unlike most of them, this class passes
            // Severity.Warning to the base.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 11 follows a gap after 6; codes 7 to 10 are not used by any class here.
            this.MessageCode = 11;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
