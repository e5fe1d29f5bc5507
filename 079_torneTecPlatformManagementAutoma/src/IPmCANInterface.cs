using System.Runtime.InteropServices;

using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface represents an external CAN interface object.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANInterface
	{
		/// <summary>
		/// Returns the logical name of the specific CAN interface (Unique device identifier in MAPort).
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceInternal))]
		string Name
		{
			// The name is the unique device identifier within the MAPort, so it is the stable key
			// for finding this interface.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// (Read-only property) Returns the serial number of the CAN interface.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceInternal))]
		string SerialNumber
		{
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the corresponding CAN interface vendor object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceInternal))]
		IPmCANInterfaceVendor Vendor
		{
			[Description("")]
			get;
		}
		
		/// <summary>
		/// (Read-only property)Returns a value indicating whether the individual user identifier is supported for the CAN interface.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceInternal))]
		bool FlashUserIdentifierSupported
		{
			// Check this flag before setting UserIdentifier. The setter may fail with an
			// AutomationException where the flag is false.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// (Read-write property) Returns or sets an individual user identifier.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceInternal))]
		string UserIdentifier
		{
			// Unlike Name, this identifier is user-settable, so it is not a stable key.
			[Description("")]
			get;
			set;
		}
		
		/// <summary>
		/// Returns the collection of almost all channel objects of the interface
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceInternal))]
		IPmCANChannels Channels
		{
			// The collection holds almost all of the interface's channels, not necessarily every
			// one. Do not assume its Count equals the hardware channel count.
			[Description("")]
			get;
		}
	}
}
