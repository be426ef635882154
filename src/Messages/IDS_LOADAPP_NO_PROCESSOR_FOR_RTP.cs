namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that due to a changed index the processor for the RTP was not found.
    /// 16837 "The processor for the RTP cannot be found. The index for processor '%1' might have changed. To rectify this, open the SDF file of the processor."
    /// </summary>
    public class IDS_LOADAPP_NO_PROCESSOR_FOR_RTP : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: ECU</param>
        public IDS_LOADAPP_NO_PROCESSOR_FOR_RTP(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the ECU is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 53 identifies this message within sub module 300.
            this.MessageCode = 53;
            this.DialogFormat = DialogFormat.Question;
            // The processor whose index might have changed is the only parameter.
            this.AddParameter(param1);
        }
    }
}
