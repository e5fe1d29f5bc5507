using System.Runtime.InteropServices;

using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface represents an CAN interface selection object.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANInterfaceSelection
	{
		/// <summary>
		/// Returns or sets a value that indicates whether to perform automatic selection.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceSelectionInternal))]
		bool AutomaticAssignment
		{
			// When this is true, the channel is chosen automatically, so an explicit selection may
			// not be the one used.
			[Description("")]
			get;
			set;
		}
		
		/// <summary>
		/// Returns the selected CAN channel object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceSelectionInternal))]
		IPmCANSelectedChannel SelectedChannel
		{
			// This holds the channel currently in effect, which may have been chosen
			// automatically.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the collection of the CAN interface vendor objects.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceSelectionInternal))]
		IPmCANInterfaceVendors Vendors
		{
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the collection of almost all available channel objects independent of any filter settings
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANInterfaceSelectionInternal))]
		IPmCANChannels AvailableChannels
		{
			// This collection ignores filter settings, so it can list channels that the filtered
			// vendor and interface collections leave out. As with Channels, it holds almost all
			// channels, not necessarily every one.
			[Description("")]
			get;
		}
	}
}
