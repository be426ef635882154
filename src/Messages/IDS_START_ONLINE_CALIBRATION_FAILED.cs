namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that transition to online calibration state failed.
    /// 16824 "Transition to online calibration state failed."
    /// </summary>
    public class IDS_START_ONLINE_CALIBRATION_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_START_ONLINE_CALIBRATION_FAILED()
            : base(Severity.Information)
        {
            // Shared group identity for the failed transition to online calibration.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 40 identifies this message; no parameter is attached.
            this.MessageCode = 40;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
