using System.Runtime.InteropServices;

using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface represents a CAN channel object.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANChannel
	{
		/// <summary>
		/// Selects this CAN channel for communication.
		/// </summary>
		[Description("")]
		[MethodOrigin(typeof(IPmCANChannelInternal))]
		void Select();
		
		/// <summary>
		/// Returns the corresponding CAN interface object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANChannelInternal))]
		IPmCANInterface Interface
		{
			// Every member reports failure by throwing an AutomationException, so COM callers see
			// an error rather than a null result.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the corresponding CAN controller index.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANChannelInternal))]
		int ControllerIndex
		{
			// This index is the key that IPmCANChannels.ItemByControllerIndex looks up.
			[Description("")]
			get;
		}
	}
}
