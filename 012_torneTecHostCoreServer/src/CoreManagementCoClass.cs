using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// The core management as its clients create it (<c>new CoreManagement()</c>). There is no COM
	/// server here: the core runs in-process, so this class is the <see cref="CoreManagementClass"/> itself.
	/// </summary>
	[ComVisible(true)]
	public class CoreManagement : CoreManagementClass
	{
	}

	/// <summary>Object type indices of the core frame's objects.</summary>
	public static class CoreBaseObjectClassIndices
	{
		// the core management is the root of the core object tree
		public const int CoreManagement = GlobalConstants.otRoot;
		public const int CoreComponents = 1;
	}

	/// <summary>Outgoing event interface of the core management (it declares no events).</summary>
	[ComVisible(true)]
	[Guid("6e3db2ea-5eb7-4792-88b7-9d4cba445978")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _ICoreManagementEvents
	{
	}

	/// <summary>Event side of <see cref="_ICoreManagementEvents"/> for .NET clients.</summary>
	[ComVisible(false)]
	public interface _ICoreManagementEvents_Event
	{
	}
}
