using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	#region COM Visible interfaces

	/// <summary>
	///  <para lang="en">
	///   Interface of the <see cref="CoreComponentsClass"/> that manage and provide references to the CoreComponents.
	///  </para>
	///  <para lang="de">
	///   Interface von <see cref="CoreComponentsClass"/>, der die Referenzen auf CoreComponents verwaltet und bereitstellt.
	///  </para>
	/// </summary>
	[ComVisible(true)]
	[Guid("2c4bd2c3-1378-4c71-86ae-0bdeaebef8a0")]
	[TypeLibType((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable))]
	[DefaultMemberAttribute("Item")]
	public interface ICoreComponents : ICoreNamedBaseCollection
	{
		/// <summary>
		/// The collection is exposed under DispId 0, so script clients get it by default; the "new"
		/// override hides the base Item and narrows the result to ICoreComponent.
		/// </summary>
		[DispId(0)]
		new ICoreComponent Item([MarshalAs(UnmanagedType.Struct)] object Index);
	}

	/// <summary>
	///  <para lang="en">
	///   To create a module as a CoreComponent, implement this interface.
	///  </para>
	///  <para lang="de">
	///   Um ein Modul als CoreComponent zu verwenden, muss das Interface implementiert werden.
	///  </para>
	/// </summary>
	/// <remarks>
	///  If the interface is not implemented then the HostCoreServer will ignore it.
	/// </remarks>
	[ComVisible(true)]
	[Guid("22f67843-2918-45f2-9286-44b1da296725")]
	[TypeLibType((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable))]
	public interface ICoreComponent : ICoreNamedBaseObject
	{
		/// <summary>
		/// This member keeps the interface non-empty for COM; CoreComponentsClass.Create adds only
		/// types that implement this interface and silently drops any other type.
		/// </summary>
		[DispId(200)]
		void Dummy();
	}

	/// <summary>
	///  <para lang="en">
	///   With this interface dynamically created modules as CoreComponents are initialized.
	///  </para>
	///  <para lang="de">
	///   Mit diesem Interface werden dynamisch erzeugten Module als Component initialisiert.
	///  </para>
	/// </summary>
	[ComVisible(true)]
	[Guid("2700d533-7494-4db6-a8b7-f5bfb1049930")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] // C++
	public interface ICoreComponentInitialize
	{
		/// <summary>
		///  <para lang="en">
		///   Passing a reference to the HostCoreServer <see cref="CoreComponentsClass"/> in this method allows you to create the handling of loading components by using plugins or whatever the component is designed for.
		///  </para>
		///  <para lang="de">
		///   Wenn man in dieser Methode eine Referenz auf <see cref="CoreComponentsClass"/> des HostCoreServers übergibt, kann das Handling der Pluginsladens erstellt werden.
		///  </para>
		/// </summary>
		/// <param name="CoreFrame">
		///  <para lang="en">
		///   Pointer to the HostCoreServers <see cref="CoreComponentsClass"/>.
		///  </para>
		///  <para lang="de">
		///   Referenz auf <see cref="CoreComponentsClass"/> des HostCoreServers.
		///  </para>
		/// </param>
		void Connect(object CoreFrame);
		/// <summary>
		///  <para lang="en">
		///   When this method is called, select the correct language for all displayed error messages.
		///  </para>
		///  <para lang="de">
		///   Wenn diese Methode aufgerufen wird, die Sprache für alle angzeigten Dialoge anpassen, falls zutreffend.
		///  </para>
		/// </summary>
		/// <param name="LanguageCode">
		///  <para lang="en">
		///   <c>EN</c> for English or <c>DE</c> for German or other...
		///  </para>
		///  <para lang="de">
		///   <c>EN</c> für Englisch, <c>DE</c> für Deutsch oder andere...
		///  </para>
		/// </param>
		void SetLanguage(string LanguageCode);
		/// <summary>
		///  <para lang="en">
		///   After this method has been called, connect to all important components.
		///  </para>
		///  <para lang="de">
		///   Nach dem aufrufen dieser Methode, die Verbindung zu wichtigem Komponenten herstellen, falls zutreffend.
		///  </para>
		/// </summary>
		void ConnectToCoreComponents();
		/// <summary>
		///  <para lang="en">
		///   When this method is called, perform the initialization and then wait until the CompleteStartup method is called.
		///  </para>
		///  <para lang="de">
		///   Wenn diese Methode aufgerufen wird, die Initialisierung durchfüren und darauf achten, bis die <see cref="CompleteStartup"/>Methode aufgerufen wird.
		///  </para>
		/// </summary>
		void CompleteStartup();
	}

	/// <summary>
	///  <para lang="en">
	///   With this interface dynamically created modules as CoreComponents are finalized.
	///  </para>
	///  <para lang="de">
	///   Mit diesem Interface werden dynamisch erzeugten Module als Components finalisiert.
	///  </para>
	/// </summary>
	[ComVisible(true)]
	[Guid("59de3419-8df5-4da7-80fb-85f9fe9c6998")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] // C++
	public interface ICoreComponentFinalize
	{
		/// <summary>
		///  <para lang="en">
		///   When this method is called, release any connections that may prevent the HostCoreServer from shutting down properly.
		///  </para>
		///  <para lang="de">
		///   Wenn diese Methode aufgerufen wird, werden alle Verbindungen freigegeben, die das ordnungsgemäße Herunterfahren des HostCoreServers verhindern könnten.
		///  </para>
		/// </summary>
		void RequestShutdown(out sbyte CanShutdown);
		/// <summary>
		///  <para lang="en">
		///   If the program should not shut down at the last minute, set Cancel = -1, otherwise continue.
		///  </para>
		///  <para lang="de">
		///   Wenn das Herunterfahren des Programmes doch nicht gewünscht ist, Cancel = -1 setzen und ausführung beenden, ansonsten weitermachen.
		///  </para>
		/// </summary>
		/// <param name="Cancel">
		///  <para lang="en">
		///   Returns -1 for canceling the shutdown or 0 for continuing the shutdown.
		///  </para>
		///  <para lang="de">
		///   Bei -1 wird das Herunterfahren abgebrochen, oder 0 für das Fortführen des Herunterfahren.
		///  </para>
		/// </param>
		void StartShutdown(out sbyte Cancel);
		/// <summary>
		///  <para lang="en">
		///   When this method is called, the components release all connections from the HostCoreServer - internal of the object.
		///  </para>
		///  <para lang="de">
		///   Wenn diese Methode aufgerufen wird, die Verbindungen zum HostCoreServer - intern im Objekt - loslösen.
		///  </para>
		/// </summary>
		void RemoveComponentConnections();
		/// <summary>
		///  <para lang="en">
		///   Last chance to call the COM methods of the HostCoreServer for cleanup.
		///  </para>
		///  <para lang="de">
		///   Letzte chance um die COM Methoden des HostCoreServers anzusprechen, um aufzuräumen.
		///  </para>
		/// </summary>
		void Disconnect();
	}

	/// <summary>
	///  <para lang="en">
	///   Interface of <see cref="CoreComponentsClass"/>, that manage and provide references to the CoreComponents.
	///  </para>
	///  <para lang="de">
	///   Interface von <see cref="CoreComponentsClass"/>, der die Referenzen auf CoreComponents verwaltet und bereitstellt.
	///  </para>
	/// </summary>
	[ComVisible(true)]
	[Guid("11287075-0d91-41d2-adf6-0f7aab98e938")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IComponentsManagement
	{
		/// <summary>
		///  <para lang="en">
		///   Dynamicaly create the passed component and added it to this collection.
		///  </para>
		///  <para lang="de">
		///   Dynamisch das übergegebene Komponente erzeugen und zur Collection hinzufügen.
		///  </para>
		/// </summary>
		/// <param name="Component">
		///  <para lang="en">
		///   Type of the Component using this Syntax: <c>TypenName, AssemblyName or full qualified class syntax</c>
		///  </para>
		///  <para lang="de">
		///   Typ des Komponents im folgendem Format: <c>TypenName, AssemblyName oder voll qualifizierter Namespace</c>
		///  </para>
		/// </param>
		/// <example>
		///  <code>
		///   using System;
		///   using System.Windows.Forms;
		///   using torneTec.HostCoreServer;
		///
		///   public class MyClass
		///	  {
		///    public void YourMethod()
		///    {
		///     try
		///     {
		///      CoreManagementClass coreManagement = new CoreManagementClass();
		///      ((IComponentsManagement)coreManagement.Components).Create("namespaceName.CoreComponentMemberClass, AssemblyFileName");
		///     }
		///     catch(SystemException ex)
		///     {
		///      MessageBox.Show(ex.GetType() + " " + ex.Source + "\n" + ex.Message, "Exception");
		///     }
		///    }
		///   }
		///  </code>
		/// </example>
		void Create([MarshalAs(UnmanagedType.BStr)] string Component);
		/// <summary>
		/// These members mirror ICoreComponentInitialize and ICoreComponentFinalize one for one, in
		/// the same order as the start-up and shut-down sequence.
		/// </summary>
		void InitConnect(object CoreFrame);
		/// <summary>
		/// Takes a language code such as EN or DE, passed on in the same form that
		/// ICoreComponentInitialize.SetLanguage expects.
		/// </summary>
		void InitSetLanguage(string LanguageCode);
		void InitConnectToCoreComponents();
		void InitCompleteStartup();
		/// <summary>
		/// CanShutdown is an out parameter and must be assigned on every path, including when there
		/// are no components.
		/// </summary>
		void FinalRequestShutdown(out sbyte CanShutdown);
		/// <summary>
		/// Cancel follows the StartShutdown rule: -1 cancels the shut-down, 0 lets it continue.
		/// </summary>
		void FinalStartShutdown(out sbyte Cancel);
		void FinalRemoveComponentConnections();
		void FinalDisconnect();
	}

	#endregion
}
