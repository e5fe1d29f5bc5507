/*
 * The COM interface of the project manager, which adds only the Projects collection to the
 * component interface.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Summary description for ICoreProjectManager.
	/// </summary>
	[Guid("8597A802-1D73-4FFA-89B4-FE61814931DB")]
	[TypeLibType((short)4160)]
	[ComVisible(true)]
	public interface ICoreProjectManager : ICoreComponent
	{
		[DispId(300)]
		ICoreProjects Projects
		{
			get;
		}
	};
}
