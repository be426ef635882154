namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown if the automatic topology detection was skipped
    /// 16800 "Automatic topology detection was skipped."
    /// </summary>
    public class IDS_TOPOLOGY_CHECKSKIPPED : BaseMessage
    {
        /// <summary>
        ///  Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_CHECKSKIPPED()
            : base(Severity.Warning)
        {
            // Same group identity as the others; this class uses Severity.Warning rather than
            // Information.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 16 is unique in this group and no parameter is attached.
            this.MessageCode = 16;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
