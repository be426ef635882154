namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that topology detection of multi corez boards was skipped.
    /// 16836 "Multicore clusters are detected first. Cores could not be detected for ECU firmware of selected PC board."
    /// </summary>
    public class IDS_TOPOLOGY_SKIPPED_MC_BOARD : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_TOPOLOGY_SKIPPED_MC_BOARD()
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used for the skipped multicore detection.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 52 identifies this message; no parameter is attached.
            this.MessageCode = 52;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
