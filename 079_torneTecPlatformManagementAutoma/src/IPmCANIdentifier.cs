using System.Runtime.InteropServices;

using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface represents a CAN identifier.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANIdentifier
	{
		/// <summary>
		/// Returns or sets the value of a CAN identifier.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANIdentifierInternal))]
		int Value
		{
			// Whether Value uses the standard or extended identifier width depends on Extended.
			// Set both consistently.
			[Description("")]
			get;
			set;
		}
		
		/// <summary>
		/// Indicates whether a CAN identifier  is extended or not.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANIdentifierInternal))]
		bool Extended
		{
			// This flag changes how Value is interpreted, so toggling it without updating Value
			// can leave an identifier that does not fit its width.
			[Description("")]
			get;
			set;
		}
	}
}
