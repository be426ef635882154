namespace torneTec.PlatformObjects.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message to show that when transitioning to offline, inconsistencies might occur.
    /// 16806 "The number of selected SDF files does not match the number of device objects.\nDepending on the required model supervision level, inconsistencies might occur when transitioning to offline."
    /// </summary>
    public class IDS_LOADAPP_COUNTMISMATCH : BaseMessage
    {
        /// <summary>
        /// Constructor. Sets the parameters of the message handling (module number, sub module number, message code and dialog format)
        /// </summary>
        /// <param name="param1">Parameter which is attached at the message. In this case: sdf file count</param>
        /// <param name="param2">Parameter which is attached at the message. In this case: Device count</param>
        public IDS_LOADAPP_COUNTMISMATCH(string param1, string param2)
            : base(Severity.Information)
        {
            // Shared group identity. Both arguments are strings, so callers must convert the
            // counts to text before constructing the message.
            this.ModuleName = "MPDeviceGroup";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 300;
            // Code 22 identifies this message within sub module 300.
            this.MessageCode = 22;
            this.DialogFormat = DialogFormat.Question;
            // The SDF file count is attached first.
            this.AddParameter(param1);
            // The device count is attached second; swapping the two calls would swap the numbers
            // the user sees.
            this.AddParameter(param2);
        }
    }
}
