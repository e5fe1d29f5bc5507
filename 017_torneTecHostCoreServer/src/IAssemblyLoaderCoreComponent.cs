using torneTec.Hcs.CoreFrame;
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Interface to access the AssemblyLoaderCoreComponent
	/// </summary>
	[ComVisible(true)]
	[Guid("BB350DEC-D390-4c6b-9FDC-75B9BF3766A7")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAssemblyLoaderCoreComponent: ICoreComponent
	{
        /// <summary>
        /// Create the assemble loader 
        /// </summary>
        /// <returns></returns>
        [DispId(300)]
		IComAssemblyLoader CreateAssemblyLoader();
	}
}
