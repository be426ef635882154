namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown if the system configuration file could not be read
    /// 16833 "The information could not be read from the system configuration file."
    /// </summary>
    public class IDS_TOPOLOGY_INF_FILE_FAILED : BaseMessage
    {
        /// <summary>
        ///  Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_INF_FILE_FAILED()
            : base(Severity.Warning)
        {
            // Shared group identity. This is the counterpart of code 48 and takes no parameter.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 49 identifies this message; no file path is attached.
            this.MessageCode = 49;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
