using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.CoreFrame.Messages
{
	/// <summary>
	///  <para lang="en">
	///   Message class for <see cref="torneTec.Common.MessageHandler"/> and <see cref="torneTec.Common.MessageHandler.MessageWrapper"/>
	///  </para>
	///  <para lang="de">
	///   Meldungsklasse für <see cref="torneTec.Common.MessageHandler"/> und <see cref="torneTec.Common.MessageHandler.MessageWrapper"/>
	///  </para>
	/// </summary>
	public class FallbackLoaderLicense : BaseMessage
	{
		/// <summary>
		/// Uses severity All, unlike the other messages; the argument becomes the first message
		/// parameter.
		/// </summary>
		public FallbackLoaderLicense(object WibuErrorMessage) : base(Severity.All)
		{
			base.ModuleName = "CoreFrame";
			// Module 211, submodule 1 and the MessageCode together identify the message, so each
			// code must stay unique within this module.
			base.MainModuleNumber = 211;
			base.SubModuleNumber = 1;
			base.MessageCode = 1;
			base.DialogFormat = DialogFormat.Show_OnlyLastOccur_OnlyInputDeviceOk_Exclamation;
			base.AddParameter(WibuErrorMessage);
		}
	}

	/// <summary>
	///  <para lang="en">
	///   Message class for <see cref="torneTec.Common.MessageHandler"/> and <see cref="torneTec.Common.MessageHandler.MessageWrapper"/>
	///  </para>
	///  <para lang="de">
	///   Meldungsklasse für <see cref="torneTec.Common.MessageHandler"/> und <see cref="torneTec.Common.MessageHandler.MessageWrapper"/>
	///  </para>
	/// </summary>
	public class CannotLoadComponent : BaseMessage
	{
		public CannotLoadComponent(object component) : base(Severity.Error)
		{
			base.ModuleName = "CoreFrame";
			base.MainModuleNumber = 211;
			base.SubModuleNumber = 1;
			// Code 2 is shown as an exclamation dialog, with only the last occurrence shown and
			// only an OK button.
			base.MessageCode = 2;
			base.DialogFormat = DialogFormat.Show_OnlyLastOccur_OnlyInputDeviceOk_Exclamation;
			base.AddParameter(component);
		}
	}

	/// <summary>
	///  <para lang="en">
	///   Message class for <see cref="torneTec.Common.MessageHandler"/> and <see cref="torneTec.Common.MessageHandler.MessageWrapper"/>
	///  </para>
	///  <para lang="de">
	///   Meldungsklasse für <see cref="torneTec.Common.MessageHandler"/> und <see cref="torneTec.Common.MessageHandler.MessageWrapper"/>
	///  </para>
	/// </summary>
	public class FailedToStartHostCoreServer : BaseMessage
	{
		public FailedToStartHostCoreServer(object systemmessage) : base(Severity.Error)
		{
			base.ModuleName = "CoreFrame";
			base.MainModuleNumber = 211;
			base.SubModuleNumber = 1;
			base.MessageCode = 3;
			// The Stop icon marks a start-up failure; this is thrown from the CoreManagementClass
			// constructor.
			base.DialogFormat = DialogFormat.Show_OnlyLastOccur_OnlyInputDeviceOk_Stop;
			// Receives the message text of the exception that was caught, not the exception
			// itself.
			base.AddParameter(systemmessage);
		}
	}
}
