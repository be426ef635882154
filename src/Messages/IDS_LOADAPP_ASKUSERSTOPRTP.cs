namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that when loading an SDF file the real time processing is stopped
    /// 16807 "The real-time processing will be stopped in order to load the application.\nDo you want to continue?"
    /// </summary>
    public class IDS_LOADAPP_ASKUSERSTOPRTP : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_LOADAPP_ASKUSERSTOPRTP()
            : base(Severity.Warning)
        {
            // Shared group identity. This class uses Severity.Warning because it asks before the
            // real-time processing is stopped.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 23 identifies this message; no parameter is attached.
            this.MessageCode = 23;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
