/*
 * The COM interface of a project: its path, its applications, and loading from or saving to a
 * file; fixed DispIds give late-bound callers stable dispatch numbers.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.ApplicationFrame;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Summary description for ICoreProject.
	/// </summary>
	[Guid("18FA1132-837F-43D2-835A-6ABA29816220")]
	[ComVisible(true)]
	public interface ICoreProject : ICoreLabeledBaseObject
	{
		[DispId(300)]
		string Path
		{
			get;
			set;
		}

		[DispId(301)]
		ICoreApplications Applications
		{
			get;
		}

		[DispId(302)]
		void Load(string Filename);

		[DispId(303)]
		void Save(string Filename);
	};
}
