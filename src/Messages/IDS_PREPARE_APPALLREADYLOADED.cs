namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show preparing device failed, determining the correct startup phase failed
    /// 16830 "The correct ECU startup phase could not be determined using the specified SDF files.\n\nPreparing the ECU for correct execution is not possible, since the required model may be interrupted during startup.\n\nEither load other SDF files or step through the ECU manually."
    /// </summary>
    public class IDS_PREPARE_APPALLREADYLOADED : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: ECU (optional)</param>
        public IDS_PREPARE_APPALLREADYLOADED(object param1)
            : base(Severity.Warning)
        {
            // Shared group identity. Severity.Warning is used here; the ECU argument is described
            // as optional.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 46 identifies this message within sub module 300.
            this.MessageCode = 46;
            this.DialogFormat = DialogFormat.Question;
            // The argument is always attached, even when the caller has no ECU to name, since the
            // constructor adds it unconditionally.
            this.AddParameter(param1);
        }
    }
}
