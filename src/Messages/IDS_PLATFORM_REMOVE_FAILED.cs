namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that removal of the PC board failed.
    /// 16828 "The board %1 cannot be removed, because it is used by a project device."
    /// </summary>
    public class IDS_PLATFORM_REMOVE_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: board name</param>
        public IDS_PLATFORM_REMOVE_FAILED(string param1)
            : base(Severity.Information)
        {
            // Shared group identity; the board name is passed as a string.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 44 identifies this message within sub module 300.
            this.MessageCode = 44;
            this.DialogFormat = DialogFormat.Question;
            // The name of the board still used by a project device is the only parameter.
            this.AddParameter(param1);
        }
    }
}
