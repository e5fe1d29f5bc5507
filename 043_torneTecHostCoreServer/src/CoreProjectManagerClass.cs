/*
 * A COM component that owns one project collection, created in the constructor and handed out
 * through Projects. Its lifecycle members do nothing, except that Connect releases the frame it is
 * given, RequestShutdown reports 1 and StartShutdown reports 0.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	[Guid("D173421A-9853-41AA-985B-FF2D004A14B6")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ICoreProjectManager))]
	[ProgId("torneTecCore.CoreProjectManager")]
	[TypeLibType((short)2)]
	[ComVisible(true)]
	public class CoreProjectManagerClass : CoreNamedBaseObject, ICoreComponent, ICoreProjectManager
	{
		/// <summary>
		/// Public and set once in the constructor; Projects returns this same instance each time.
		/// </summary>
		public ICoreProjects projects = null;

		public CoreProjectManagerClass()
			: base(null, 25, "CoreProjectManagement")
		{
			lock (this.CriticalSection)
			{
				projects = new CoreProjectsClass();
			}
		}

		/// <summary>
		/// Must match the ProgId attribute on the class.
		/// </summary>
		public static string GetProgID()
		{
			return "torneTecCore.CoreProjectManager";
		}

		#region ICoreProjectManager Members

		public ICoreProjects Projects
		{
			get
			{
				lock (this.CriticalSection)
				{
					return this.projects;
				}
			}
		}

		public void Dummy()
		{ }

		#endregion

		#region ICoreComponentInitialize Members

		public void CompleteStartup()
		{
		}

		#endregion

		#region ICoreComponent Members

		public void Connect(object CoreFrame)
		{
			// The frame reference is released at once and not kept; the argument must be a COM
			// object, or this call throws.
			Marshal.FinalReleaseComObject(CoreFrame);
			return;
		}

		public void ConnectToCoreComponents()
		{

		}

		public void SetLanguage(string LanguageCode)
		{
		}

		public void Disconnect()
		{
		}

		#endregion

		#region ICoreComponentFinalize Members

		public void RemoveComponentConnections()
		{
		}

		public void RequestShutdown(out sbyte CanShutdown)
		{
			CanShutdown = 1;
		}

		public void StartShutdown(out sbyte Cancel)
		{
			Cancel = 0;
		}

		#endregion

		#region COM Registration
		// This function is called when the DLL is registered:
		[ComRegisterFunction()]
		public static void Register(Type type)
		{
			return;
		}

		// This function is called when the DLL is unregistered:
		[ComUnregisterFunction()]
		public static void Unregister(Type type)
		{
		}

		#endregion
	}
}
