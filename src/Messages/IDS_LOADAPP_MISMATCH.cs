namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that in the chosen file some inconsistencies were detected.
    /// 16810 "%1\n\nThe type of the download unit does not match the selected SDF files. Also, the processor name and the processor type do not match. Therefore, communication problems may occur between the processors."
    /// </summary>
    public class IDS_LOADAPP_MISMATCH : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: list of single inconsistencies</param>
        public IDS_LOADAPP_MISMATCH(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the list of single inconsistencies is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 26 identifies this message within sub module 300.
            this.MessageCode = 26;
            this.DialogFormat = DialogFormat.Question;
            // The list of inconsistencies is the only parameter attached.
            this.AddParameter(param1);
        }
    }
}
