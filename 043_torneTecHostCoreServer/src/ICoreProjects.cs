/*
 * Error codes for the project manager, declared twice with the same values, and the COM interface
 * of the project collection.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Summary description for ICoreProjects.
	/// </summary>
	public enum tagProjectManagerErrors
	{
		/// <summary>
		/// The unchecked casts are needed because these HRESULT values are above int's maximum.
		/// </summary>
		PROJECTMAN_E_PROJECTSNOTAVAILABLE = unchecked((int)0x80040202),
		COREPROJECT_E_NOAPPLICATIONS = unchecked((int)0x80040203)
	};

	[Guid("95537FA3-5E85-4926-B26E-66B55113D51D")]
	public enum ProjectManagerErrors
	{
		PROJECTMAN_E_PROJECTSNOTAVAILABLE = unchecked((int)0x80040202),
		COREPROJECT_E_NOAPPLICATIONS = unchecked((int)0x80040203)
	};

	[Guid("617FB37E-4E36-4B36-BBD1-3E038B59FD34")]
	[TypeLibType((short)4160)]
	[ComVisible(true)]
	[DefaultMember("Item")]
	public interface ICoreProjects : ICoreNamedBaseCollection
	{
		/// <summary>
		/// Hides the base Item and Remove with typed versions; DefaultMember makes Item the default
		/// member for late-bound callers.
		/// </summary>
		new ICoreProject Item(object Index);

		[DispId(300)]
		ICoreProject Create(string Name, string Path);

		[DispId(301)]
		ICoreProject Open([In] [MarshalAs(UnmanagedType.BStr)] string Path);

		[DispId(302)]
		new void Remove(object Index);

	};
}
