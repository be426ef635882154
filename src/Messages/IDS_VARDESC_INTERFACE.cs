namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that there is the possibility of changing the linkage and the device type
    /// 16814 "It may be necessary to define an alternative linkage for this ECU in the variable description map of the MAP file for the current application."
    /// </summary>
    public class IDS_VARDESC_INTERFACE : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_VARDESC_INTERFACE()
            : base(Severity.Information)
        {
            // Shared group identity. The variable description messages use codes 30 to 38, with
            // some gaps.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 30 identifies this message; it carries no parameters.
            this.MessageCode = 30;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
