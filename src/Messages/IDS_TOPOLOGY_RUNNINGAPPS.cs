namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown before a topology check if running applications have to be closed
    /// 16801 "In order to carry out a topology test, the Automation has to be closed. Do you want to continue?"
    /// </summary>
    public class IDS_TOPOLOGY_RUNNINGAPPS : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_RUNNINGAPPS()
            : base(Severity.Warning)
        {
            // Shared group identity. This class passes Severity.Warning, as the other messages
            // here that ask before an action do.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 17 identifies the question asked before a topology check while applications are
            // running: text 16801, as code 16 is text 16800.
            this.MessageCode = 17;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
