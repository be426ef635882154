namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that problem occured during reading the map file and no variable descriptor objects could be created for any ECU.
    /// 16817 "An error occurred when reading in the variable description map of the MAP file for the current application.\n\nVariable descriptor objects cannot be created for any ECU."
    /// </summary>
    public class IDS_VARDESC_GROUP_VD_MISSING : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_VARDESC_GROUP_VD_MISSING()
            : base(Severity.Information)
        {
            // Shared group identity. This message covers the case where no descriptor object could
            // be created for any ECU.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 33 identifies this message; it takes no parameter because no single ECU is
            // meant.
            this.MessageCode = 33;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
