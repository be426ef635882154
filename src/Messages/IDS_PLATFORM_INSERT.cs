namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that user must restart the PC board. Addphysical device was successfull.
    /// If the byte array has no data the message is identical with "16771".
    /// 16827 "Run '%1' to ensure the firmware is up to date, then switch OFF and ON your PC ECU system."
    /// </summary>
    public class IDS_PLATFORM_INSERT : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: e.g. Download.exe</param>
        public IDS_PLATFORM_INSERT(string param1)
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used because the user must act on the
            // hardware after the board was added.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 43 identifies this message within sub module 300.
            this.MessageCode = 43;
            this.DialogFormat = DialogFormat.Question;
            // The tool name, for example Download.exe, is the single parameter attached.
            this.AddParameter(param1);
        }
    }
}
