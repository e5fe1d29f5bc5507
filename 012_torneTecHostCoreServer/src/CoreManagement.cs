using System;
using System.Reflection;
using System.Runtime.InteropServices;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.CoreFrame.Messages;

namespace torneTec.HostCoreServer
{
	#region COM Visible interfaces

	/// <summary>
	///  <para lang="en">
	///   Interface of <see cref="CoreManagementClass"/>, that manage and provide references to the CoreComponents.
	///  </para>
	///  <para lang="de">
	///   Interface von <see cref="CoreManagementClass"/>, der die Referenzen auf CoreComponents verwaltet und bereitstellt.
	///  </para>
	/// </summary>
	[ComVisible(true)]
	[Guid("ad8c1c78-a13b-49bf-a447-d3812a1c0b8e")]
	[TypeLibType((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable))]
	public interface ICoreManagement : ICoreBaseObject
	{
		/// <summary>
		///  <para lang="en">
		///   Getting the Properties <see cref="CoreComponentsClass"/> that manage and provide references to the CoreComponents.
		///  </para>
		///  <para lang="de">
		///   Getting the Properties von <see cref="CoreComponentsClass"/>, der die Referenzen auf CoreComponents verwaltet und bereitstellt.
		///  </para>
		/// </summary>
		[DispId(100)]
		ICoreComponents Components { get; }
		/// <summary>
		/// Each read returns a new VersionClass, so callers must not compare the returned objects
		/// by identity.
		/// </summary>
		[DispId(101)]
		IVersion Version { get; }
		/// <summary>
		/// DispId 199 is kept apart from the property range that starts at 100, so later properties
		/// can be added without clashing.
		/// </summary>
		[DispId(199)]
		object GetEventHandlerInstaller();
	}

	/// <summary>
	/// IUnknown-only interface for C++ callers; it is not visible through IDispatch.
	/// </summary>
	[ComVisible(true)]
	[Guid("8be8d45d-a196-4fdb-bd18-dff3444d42c5")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] // C++
	public interface IManager
	{
		/// <summary>
		/// The result is marshalled as a 32-bit status code; CoreManagementClass always returns 2
		/// and ignores every argument.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]
		int CreateRuntime([MarshalAs(UnmanagedType.BStr)] string Id,
						  [MarshalAs(UnmanagedType.I4)] int Allocate,
						  [MarshalAs(UnmanagedType.I4)] int Chunk,
						  [MarshalAs(UnmanagedType.I4)] int Count,
						  [MarshalAs(UnmanagedType.BStr)] string Name);
	}

	/// <summary>
	/// DefaultMember "String" together with DispId 0 lets script clients print the object and get
	/// the formatted version text.
	/// </summary>
	[ComVisible(true)]
	[Guid("0435a7a9-3098-4bcf-b424-c680ca4c8560")]
	[TypeLibType((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable))]
	[DefaultMemberAttribute("String")]
	public interface IVersion
	{
		[DispId(0)] string String { get; }
		[DispId(1)][return: MarshalAs(UnmanagedType.I4)] int Major { get; }
		[DispId(2)][return: MarshalAs(UnmanagedType.I4)] int Minor { get; }
		[DispId(3)][return: MarshalAs(UnmanagedType.I4)] int Build { get; }
	}

	/// <summary>
	/// IUnknown-based, so the DispId has no effect on vtable calls; the License getter in
	/// CoreManagementClass returns 0.
	/// </summary>
	[ComVisible(true)]
	[Guid("6c6c9f5e-466f-4746-a2c4-a998d9241bea")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] // C++
	public interface ICoreLicenseHandler
	{
		[DispId(unchecked((int)0x60010000))]
		[return: MarshalAs(UnmanagedType.I4)]
		int License { get; }
	}
	#endregion
}
