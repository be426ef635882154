namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that all variable descriptors for variables owned by ECU are physically deleted.
    /// 16821 "All variable descriptors for variables owned by ECU %1 will be deleted."
    /// </summary>
    public class IDS_VARDESC_DELETE_DEVICE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: ECU</param>
        public IDS_VARDESC_DELETE_DEVICE(object param1)
            : base(Severity.Question)
        {
            // Shared group identity. Severity.Question is used because the deletion must be
            // confirmed.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 37 identifies this message within sub module 300.
            this.MessageCode = 37;
            this.DialogFormat = DialogFormat.Question;
            // The ECU whose variable descriptors are deleted is the only parameter.
            this.AddParameter(param1);
        }
    }
}
