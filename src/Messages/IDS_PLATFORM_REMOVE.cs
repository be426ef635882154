namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that user must restart the PC board. Removephysical device was successfull.
    /// If the byte array has no data the message is identical with "IDS_RESTART_CONFIGURATION".
    /// 16834 "Use '%1' to trigger firmware update for removal of board, then switch OFF and ON your PC ECU system. !!! Otherwise, automatic topology detection will never see the adress space change !!!"
    /// </summary>
    public class IDS_PLATFORM_REMOVE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: e.g. Download.exe</param>
        public IDS_PLATFORM_REMOVE(string param1)
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used because the user must act on the
            // hardware after removal.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 50 identifies the removal message, as opposed to code 43 for insertion.
            this.MessageCode = 50;
            this.DialogFormat = DialogFormat.Question;
            // The tool name, for example Download.exe, is the single parameter.
            this.AddParameter(param1);
        }
    }
}
