namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show add physical device
    /// 16829 "%1 cannot be added. There is a very low percentage chance that it is incompatible with the selected hardware configuration. If you do not want to take that chance you should consider adding virtual ECUs via MPDeviceGroup Automation object."
    /// </summary>
    public class IDS_PLATFORM_ADDDEVICE_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: board name</param>
        public IDS_PLATFORM_ADDDEVICE_FAILED(string param1)
            : base(Severity.Information)
        {
            // Shared group identity; the board name is passed as a string.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 45 identifies this message within sub module 300.
            this.MessageCode = 45;
            this.DialogFormat = DialogFormat.Question;
            // The board name is attached as the single parameter.
            this.AddParameter(param1);
        }
    }
}
