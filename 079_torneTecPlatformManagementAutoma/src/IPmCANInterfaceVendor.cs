using System.Runtime.InteropServices;

using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface represents an external CAN interface vendor object.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANInterfaceVendor
	{
		/// <summary>
		/// Returns the name of the CAN interface vendor.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceVendorInternal))]
		string Name
		{
			// This is the vendor name, used to tell entries in IPmCANInterfaceVendors apart.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the corresponding CAN offline configuration object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceVendorInternal))]
		IPmCANOfflineConfiguration OfflineConfiguration
		{
			// The offline configuration belongs to the vendor, not to a single interface.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the collection of the CAN interface objects that are associated with this CAN interface vendor object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceVendorInternal))]
		IPmCANInterfaces AvailableInterfaces
		{
			// The collection lists only this vendor's interfaces, as opposed to AvailableChannels
			// on the selection object, which ignores filters.
			[Description("")]
			get;
		}
	}
}
