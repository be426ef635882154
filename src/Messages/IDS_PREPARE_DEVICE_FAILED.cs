namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that prepare device failed.
    /// 16826 "Cannot prepare ECU %1 due to technical reasons. You can only work with disconnected ECU."
    /// </summary>
    public class IDS_PREPARE_DEVICE_FAILED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: ECU</param>
        public IDS_PREPARE_DEVICE_FAILED(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the ECU is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 42 identifies this message within sub module 300.
            this.MessageCode = 42;
            this.DialogFormat = DialogFormat.Question;
            // The ECU that could not be prepared is the only parameter.
            this.AddParameter(param1);
        }
    }
}
