namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to be shown if the TopologyInfer was successfully executed
    /// 16832 "The information could be read from the system configuration file (%1)."
    /// </summary>
    public class IDS_TOPOLOGY_INF_FILE_SUCCEEDED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: File path</param>
        public IDS_TOPOLOGY_INF_FILE_SUCCEEDED(object param1)
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used, the same as for the failed variant.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 48 identifies the success message for reading the system configuration file.
            this.MessageCode = 48;
            this.DialogFormat = DialogFormat.Question;
            // The file path is the only parameter attached.
            this.AddParameter(param1);
        }
    }
}
