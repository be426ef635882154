namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that a calibration file cannot be loaded.
    /// 16823 "Cannot load calibration file (%1). Reinitializing ECU traffic failed."
    /// </summary>
    public class IDS_DEVICE_CPOINT_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: calbration folder</param>
        public IDS_DEVICE_CPOINT_FAILED(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the calibration folder is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 39 identifies this message within sub module 300.
            this.MessageCode = 39;
            this.DialogFormat = DialogFormat.Question;
            // The calibration folder is attached as the only parameter.
            this.AddParameter(param1);
        }
    }
}
