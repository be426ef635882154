namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that the device type was changed from mprcp to mprcpi. If the operation is confirmed the changes will be saved in physically deleted variable descriptors.
    /// 16816 "In the variable description map of the MAP file for the current application, ECU %1 will be changed into ECU of a higher subclass, marked by %2."
    /// </summary>
    public class IDS_VARDESC_TYPE_CHANGED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: processor name</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: ECU</param>
        public IDS_VARDESC_TYPE_CHANGED(object param1, object param2)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used because the type change must be
            // confirmed.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 32 identifies this message within sub module 300.
            this.MessageCode = 32;
            this.DialogFormat = DialogFormat.Question;
            // The processor name is attached first.
            this.AddParameter(param1);
            // The ECU value is attached second, after the processor name.
            this.AddParameter(param2);
        }
    }
}
