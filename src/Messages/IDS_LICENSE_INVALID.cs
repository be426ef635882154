namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message that license for ECU is invalid or can not be checked.
    /// 16825 "Cannot run ECU %1 because the needed license is invalid or cannot be checked out."
    /// </summary>
    public class IDS_LICENSE_INVALID : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: ECU</param>
        public IDS_LICENSE_INVALID(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the ECU is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 41 identifies the licence message within sub module 300.
            this.MessageCode = 41;
            this.DialogFormat = DialogFormat.Question;
            // The ECU that cannot run is attached as the single parameter.
            this.AddParameter(param1);
        }
    }
}
