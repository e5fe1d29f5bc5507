using System;
using System.Runtime.InteropServices;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.CoreFrame.Messages;

namespace torneTec.HostCoreServer
{
	#region COM visible Class

	/// <summary>
	///   <para lang="en">Collection of CoreComponents.</para>
	///   <para lang="de">Liste der CoreComponents.</para>
	/// </summary>
	[ComVisible(true)]
	[Guid("35224dfb-9ad6-4d5b-8660-f375885931f1"), ClassInterface(ClassInterfaceType.None)]
	public class CoreComponentsClass : CoreNamedBaseCollection<ICoreComponent>, ICoreComponents, IComponentsManagement
	{
		/// <summary>
		///  <para lang="en">
		///   Instantiation of the collection Object for all CoreComponents. A typical programmer does not have to invent it.
		///  </para>
		///  <para lang="de">
		///   Instanziierung des Collection Object für alle CoreComponents. Ein typischer Programmierer muss diese nicht erfinden.
		///  </para>
		/// </summary>
		/// <param name="parent">
		///  <para lang="en">
		///   HostCoreServer reference on <see cref="CoreComponentsClass"/>.
		///  </para>
		///  <para lang="de">
		///   Referenz auf <see cref="CoreComponentsClass"/> des HostCoreServers.
		///  </para>
		/// </param>
		public CoreComponentsClass(ICoreBaseObject parent) : base(parent, CoreBaseObjectClassIndices.CoreComponents)
		{
		}
		/// <summary>
		/// Component takes the form "Namespace.Type, Assembly". An unknown or unloadable type name
		/// adds nothing and raises no error, and the same holds for a type that does not implement
		/// ICoreComponent.
		/// </summary>
		public void Create(string Component)
		{
			// Type.GetType without throwOnError returns null for a missing type, but it can still
			// throw for a malformed name or for an assembly that fails to load.
			System.Type componentType = System.Type.GetType(Component);
			if (componentType != null)
			{
				// CreateInstance needs a public parameterless constructor; any exception the
				// constructor raises goes to the caller.
				ICoreComponent component = System.Activator.CreateInstance(componentType) as ICoreComponent;
				// Calling Create twice with the same name adds a second instance, because nothing
				// here checks for duplicates.
				if (component != null)
					this.Add(component);
			}
		}

		/// <summary>
		/// All Init members are empty and do not forward the call to the collected components.
		/// </summary>
		public void InitConnect(object CoreFrame)
		{
		}

		public void InitSetLanguage(string LanguageCode)
		{
		}

		public void InitConnectToCoreComponents()
		{
		}

		public void InitCompleteStartup()
		{
		}

		public void FinalRequestShutdown(out sbyte CanShutdown)
		{
			// Reports that shut-down is allowed, whatever state the components are in.
			CanShutdown = 1;
		}

		public void FinalStartShutdown(out sbyte Cancel)
		{
			// A value of 0 means continue, so this object never cancels a shut-down.
			Cancel = 0;
		}

		public void FinalRemoveComponentConnections()
		{
		}

		public void FinalDisconnect()
		{
		}

		#region explicit interface implementation

		// We have to "re-implement" this method by exchanging the return value.
		ICoreComponent ICoreComponents.Item(object Index)
		{
			// Index is passed unchanged to the base collection, which decides whether it is
			// treated as a name or a position.
			return base.Item(Index);
		}

		#endregion
	}

	/// <summary>
	///  <para lang="en">
	///   Class of <see cref="ICoreManagement"/>, that manage and provide references to CoreComponents.
	///  </para>
	///  <para lang="de">
	///   Klasse von <see cref="ICoreManagement"/>, der die Referenz auf CoreComponents verwaltet und bereit stellt.
	///  </para>
	/// </summary>
	[ComVisible(true)]
	[Guid("3e7ab5de-bbf3-4f6a-8482-b890494418d6")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ICoreManagement))]
	[ProgId("torneTecCore.CoreManagement")]
	public class CoreManagementClass : CoreBaseObject, ICoreManagement
	{
		/// <summary>
		/// This stays null if CreateCoreComponents throws before the assignment, but the
		/// constructor then rethrows, so callers never see a half-built object.
		/// </summary>
		private CoreComponentsClass coreComponents;
		#region Constructors

		/// <summary>
		///  <para lang="en">
		///   Standard constructor
		///  </para>
		///  <para lang="de">
		///   Standard Konstruktor
		///  </para>
		/// </summary>
		public CoreManagementClass() : base(null, CoreBaseObjectClassIndices.CoreManagement)
		{
			// Any failure while creating the components, including a missing assembly, is wrapped
			// as FailedToStartHostCoreServer. Only the message text is kept; the original
			// exception and its stack are lost.
			try
			{
				CreateCoreComponents();
			}
			catch (Exception ex)
			{
				throw new MessageException(new FailedToStartHostCoreServer(ex.Message));
			}
		}

		#endregion

		/// <summary>
		///  <para lang="en">
		///   Provides reference on <see cref="CoreComponentsClass"/> that manage ans provide references to CoreComponents.
		///  </para>
		///  <para lang="de">
		///   Liefert Referenzen auf <see cref="CoreComponentsClass"/>, der die Referenzen auf CoreComponents verwaltet und bereitstellt.
		///  </para>
		/// </summary>
		public ICoreComponents Components
		{
			get
			{
				return this.coreComponents;
			}
		}

		public IVersion Version
		{
			get
			{
				return new VersionClass();
			}
		}

		public object GetEventHandlerInstaller()
		{
			// Callers must handle null, because no event installer is provided.
			return null;
		}

		public int License
		{
			get
			{
				return 0;
			}
		}

		public int CreateRuntime(string Id, int Allocate, int Chunk, int Count, string Name)
		{
			return 2;
		}

		#region private methods

		/// <summary>
		/// The collection must exist before Create is called on it, and it takes this object as its
		/// parent. The components are created in a fixed order, project management before the
		/// plugin loader.
		/// </summary>
		private void CreateCoreComponents()
		{
			this.coreComponents = new CoreComponentsClass(this);

			// CoreProjectManagement
			this.coreComponents.Create("torneTec.HostCoreServer.CoreProjectManagerClass, torneTec.Hcs.CoreProjectManagement.Export");

			// PluginLoaderComponent
			this.coreComponents.Create("torneTec.HostCoreServer.PluginLoaderCoreComponent, torneTec.Hcs.PluginLoaderCoreComponent");
		}

		#endregion
	}

	/// <summary>
	///  <para lang="en">
	///   Implements a version information.
	///  </para>
	///  <para lang="de">
	///   Implementiert eine Versions Information.
	///  </para>
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[Guid("89170877-71d2-4db4-bd58-390d69c3b8e2")]
	public class VersionClass : IVersion
	{
		private System.Version version = new System.Version(4, 0, 0, 0);

		#region IVersion Members

		public string String
		{
			get
			{
				// For example, Major 4, Minor 0 and Build 0 give "torneTec Core Version 4.0 Build
				// 0".
				return String.Format("torneTec Core Version {0}.{1} Build {2}",
					this.Major, this.Minor, this.Build);
			}
		}

		public int Major
		{
			get
			{
				return this.version.Major;
			}
		}

		public int Minor
		{
			get
			{
				return this.version.Minor;
			}
		}

		public int Build
		{
			get
			{
				return this.version.Build;
			}
		}

		#endregion
	}

	/// <summary>
	/// Tracks sink helpers and their advise cookies so that Dispose can unadvise each one from the
	/// connection point.
	/// </summary>
	internal sealed class _ICoreManagementEvents_EventProvider : _ICoreManagementEvents_Event, IDisposable
	{
		// = Fields ===================================================================================================
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		// = Methods ==================================================================================================
		public _ICoreManagementEvents_EventProvider(object eventSource)
		{
			// The cast throws InvalidCastException if eventSource does not implement
			// IConnectionPointContainer.
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)eventSource;
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Locks on this so that it cannot run at the same time as other code that locks the
		/// provider; all exceptions are swallowed so that finalization never throws.
		/// </summary>
		private void Dispose(bool disposing)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// m_ConnectionPoint stays null until Init runs, so disposing an uninitialised
				// provider does nothing.
				if(this.m_ConnectionPoint != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int index = 0;
					if(0 < count)
					{
						// A do-while loop, guarded by count > 0, unadvises every cookie before the
						// connection point is released.
						do
						{
							_ICoreManagementEvents_SinkHelper sinkHelper = (_ICoreManagementEvents_SinkHelper)this.m_aEventSinkHelpers[index];
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							index++;
						} while(index < count);
					}
					// Releases the runtime callable wrapper reference; the field is not cleared
					// afterwards.
					System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
				}
				return;
			}
			catch(System.Exception)
			{
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The finalizer passes false, but Dispose(bool) ignores that flag and still touches COM
		/// objects.
		/// </summary>
		~_ICoreManagementEvents_EventProvider()
		{
			this.Dispose(false);
		}

		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
			// The connection point is looked up by this interface ID, built from raw bytes in Guid
			// byte order.
			byte[] IID = new byte[] { 0xea, 0xb2, 0x3d, 0x6e, 0xb7, 0x5e, 0x92, 0x47, 0x88, 0xb7, 0x9d, 0x4c, 0xba, 0x44, 0x59, 0x78 };
			System.Guid iID = new Guid(IID);
			this.m_ConnectionPointContainer.FindConnectionPoint(ref iID, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ICoreManagementEvents_SinkHelper : _ICoreManagementEvents
	{
		/// <summary>
		/// The cookie returned by Advise, which Unadvise needs to detach this sink.
		/// </summary>
		public int m_dwCookie;
		// = Methods ==================================================================================================
		internal _ICoreManagementEvents_SinkHelper()
		{
		}
	}
	#endregion
}
