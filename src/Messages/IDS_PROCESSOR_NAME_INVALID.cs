using torneTec.Common.MessageHandler;
using torneTec.PlatformObjects.RDV.Resources;

namespace torneTec.PlatformObjects.Messages
{
	/// <summary>
	/// Class to hold a <see cref="BaseMessage"/> holding
	/// <see cref="RDVResources.IDS_PROCESSOR_NAME_INVALID"/>.
	/// </summary>
	public class IDS_PROCESSOR_NAME_INVALID : BaseMessage
	{
		/// <summary>
		/// Creates a <see cref="BaseMessage"/>.
		/// </summary>
		/// <param name="param1">Parameter 1.</param>
		public IDS_PROCESSOR_NAME_INVALID(
			object param1) : base(Severity.ERROR)
		{
			// The numbers identify this message. Changing them breaks anything that recognizes it
			// by these numbers.
			this.ModuleName = "MPDeviceGroup";
			this.MainModuleNumber = 6;
			this.SubModuleNumber = 300;
			this.MessageCode = 66;
			// This error shows only the message text in a message box. The single parameter is
			// added below as the first placeholder value.
			this.DialogFormat = DialogFormat.MESSAGE_BOX_WITH_MESSAGE_ONLY;

			//register parameters
			AddParameter(param1);
		}
	}
}
