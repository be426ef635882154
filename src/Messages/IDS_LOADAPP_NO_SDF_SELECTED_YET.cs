namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that no sdf file was selected yet
    /// 16813 "No SDF files are selected."
    /// </summary>
    public class IDS_LOADAPP_NO_SDF_SELECTED_YET : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        public IDS_LOADAPP_NO_SDF_SELECTED_YET()
            : base(Severity.Information)
        {
            // Shared group identity for the message shown when no SDF file is selected.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 29 identifies this message and is the last of the load application codes; no
            // parameter is attached.
            this.MessageCode = 29;
            this.DialogFormat = DialogFormat.Question;
        }
    }
}
