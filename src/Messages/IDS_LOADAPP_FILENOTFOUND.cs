namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that a selected sdf file or an xml file required by the selected sdf file was not found.
    /// 16809 "The following file cannot be found: %1."
    /// </summary>
    public class IDS_LOADAPP_FILENOTFOUND : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: file name</param>
        public IDS_LOADAPP_FILENOTFOUND(object param1)
            : base(Severity.Information)
        {
            // Shared group identity; the file name is passed as an object.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 25 identifies this message within sub module 300.
            this.MessageCode = 25;
            this.DialogFormat = DialogFormat.Question;
            // The name of the file that was not found is the only parameter; it may be a selected
            // SDF file or a file it requires.
            this.AddParameter(param1);
        }
    }
}
