using System.Runtime.InteropServices;

using System;
using System.Collections;
using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface represents a collection of CAN channel objects.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANChannels
	{
		/// <summary>
		/// Returns an enumerator over the CAN channel objects in the collection.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[Description("")]
		[MethodOrigin(typeof(IPmCANChannelsInternal))]
		IEnumerator GetEnumerator();
		
		/// <summary>
		/// Returns the CAN channel object specified by its channel port address and controller index.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[Description("")]
		[MethodOrigin(typeof(IPmCANChannelsInternal))]
		IPmCANChannel Item(object Index);
		
		/// <summary>
		/// Returns the CAN channel object specified by its controller index.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[Description("")]
		[MethodOrigin(typeof(IPmCANChannelsInternal))]
		IPmCANChannel ItemByControllerIndex(int ControllerIndex);
		
		/// <summary>
		/// Returns the number of CAN channel objects in the collection.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANChannelsInternal))]
		int Count
		{
			// Count is the number of entries in this collection, which IPmCANInterface.Channels
			// describes as almost all of the interface's channels.
			[Description("")]
			get;
		}
	}
}
