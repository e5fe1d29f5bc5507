using System.Runtime.InteropServices;

using System;
using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// This interface is a dedicated hardware platform interface for data output platforms with CAN controllers (e.g. MicroLabBox with CAN bus). 
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmCANDataOutputPlatform
	{
		/// <summary>
		/// Returns the interface selection object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANDataOutputPlatformInternal))]
		IPmCANInterfaceSelection InterfaceSelection
		{
			// The CAN interface and channel to use are chosen through this object, using automatic
			// assignment or an explicitly selected channel.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the CAN settings object.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(IPmCANDataOutputPlatformInternal))]
		IPmCANSettings CANSettings
		{
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Connects the hardware platform or AutoBox with the MAPort.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[Description("")]
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		void Connect();
		
		/// <summary>
		/// Disconnects the hardware platform or AutoBox from the MAPort.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[Description("")]
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		void Disconnect();
		
		/// <summary>
		/// Returns the logical name of the hardware platform or AutoBox.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		string Name
		{
			// Name is the logical name. DisplayName is a separate property, so the two may differ,
			// and lookups should use Name.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the display name of the hardware platform or AutoBox.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		string DisplayName
		{
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the connection state of the hardware platform or AutoBox.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		ConnectionState ConnectionState
		{
			// Check this value before calling Connect or Disconnect. Whether a repeated call
			// throws depends on the implementation.
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the capabilities of the hardware platform or AutoBox.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		Capabilities Capabilities
		{
			[Description("")]
			get;
		}
		
		/// <summary>
		/// Returns the type of the hardware platform or AutoBox.
		/// If the method invocation fails, an AutomationException is thrown.
		/// </summary>
		[MethodOrigin(typeof(Internal.IPmBasePlatform))]
		PlatformType Type
		{
			[Description("")]
			get;
		}
	}
}
