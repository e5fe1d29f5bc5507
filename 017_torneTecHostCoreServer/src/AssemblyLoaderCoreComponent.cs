using System;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using torneTec.Hcs.CoreFrame;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Represents the CoreComponent for the assembly loader on the Core Server
	/// </summary>
	[ComVisible(true)]
	[Guid("625E1A68-F39A-43d8-85FA-5CA0DFB84CA6")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("torneTecCore.AssemblyLoaderCoreComponent")]
    [ComDefaultInterface(typeof(IAssemblyLoaderCoreComponent))]
    public class AssemblyLoaderCoreComponent : CoreNamedBaseObject, IAssemblyLoaderCoreComponent
	{
        /// <summary>
        /// Initializes a new instance of the AssemblyLoaderCoreComponent
        /// </summary>
        public AssemblyLoaderCoreComponent() : base(null , 0, "AssemblyLoader")
        {
        }

        /// <summary>
        /// Create the assemble loader 
        /// </summary>
        /// <returns></returns>
        public IComAssemblyLoader CreateAssemblyLoader()
        {
            // Each call returns a new loader, so callers never share loader state through this
            // component.
            return new ComAssemblyLoader();
        }

        /// <summary>
        /// This dummy function is only included for testing COM external interfaces from VB6
        /// </summary>
        public void Dummy()
        {
        }

        #region Core
        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_Begin (see ICoreFrame
        /// </summary>
        public void CompleteStartup()
        {
            // No actions are necessary
        }

        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_End (see ICoreFrame for details).
        /// At this point in the startup cycle, the connection between the core component and the core has been established.
        /// No core components dependent actions can be implemented here
        /// </summary>
        /// <param name="CoreFrame">Internal interface between HCS and HCS bundles.</param>
        public void Connect(object CoreFrame)
        {
            // We don't need the CoreFrame in this component.
            // Allow the system to release it now.
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(CoreFrame);
        }

        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_Connections (see ICoreFrame for details). 
        ///  All dependent actions between core components can be implemented here
        /// </summary>
        public void ConnectToCoreComponents()
        {
        }

        /// <summary>
        /// Set the language on this component
        /// </summary>
        /// <param name="LanguageCode">Language code</param>
        public void SetLanguage(string LanguageCode)
        {
        }

        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_CoreFrameConnectionReleased (see ICoreFrame
        /// for details). No connections to core components can no longer be  established. Release
        /// all connections to other core components.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_ConnectionReleased (see
        /// ICoreFrame for details). Connection to the core frame has been released, so the core
        /// component must be prepared to be disconnected from the core. ALL connections must be
        /// disconnected
        /// </summary>
        public void RemoveComponentConnections()
        {
            // No actions are necessary
        }

        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_ShutdownRequest (see ICoreFrame for
        /// details). Returns, if shutdown can be done immediately or not.
        /// </summary>
        /// <param name="CanShutdown">(OUT) Set it to true, if the component can shut
        /// down now.</param>
        /// <remarks>No actions are necessary</remarks>
        public void RequestShutdown(out sbyte CanShutdown)
        {
            // The out parameter is an sbyte flag where 1 means true, so the component always
            // allows an immediate shutdown because it holds no resources.
            CanShutdown = 1;
        }

        /// <summary>
        /// Called by eCoreStartupPhase.eCoreStartup_ShutdownProceed (see ICoreFrame for
        /// details)
        /// Returns if the component cancels shutdown process, after it is already started
        /// </summary>
        /// <param name="Cancel">(OUT) Set it to TRUE, if shutdown is canceled now.</param>
        public void StartShutdown(out sbyte Cancel)
        {
            // No actions are necessary
            Cancel = 0;
        }

        /// <summary>
        /// Register the component
        /// </summary>
        /// <param name="type"></param>
        [ComRegisterFunction()]
        public static void Register(Type type) 
        {
            // Called by regasm during COM registration, so it needs write access to
            // HKEY_LOCAL_MACHINE and fails when run without administrative rights.
            RegistryKey keyHklm = Registry.LocalMachine;

            // The key name must match the name passed to the base constructor, and the ProgID
            // value must match the class's ProgId attribute, so the host server can find and
            // create this component from its component list.
            RegistryKey key = keyHklm.CreateSubKey("SOFTWARE\\torneTec\\Core\\Components\\" + "AssemblyLoader");
            key.SetValue("ProgID", "torneTecCore.AssemblyLoaderCoreComponent");
        }

        /// <summary>
        /// Unregister the component
        /// </summary>
        /// <param name="type"></param>
		[ComUnregisterFunction()]
		public static void Unregister(Type type) 
		{
            // Mirrors Register: it deletes the same key that Register creates.
            RegistryKey keyHklm = Registry.LocalMachine;
            RegistryKey key = keyHklm.OpenSubKey("SOFTWARE\\torneTec\\Core\\Components\\", true);
            // DeleteSubKeyTree removes the component's key with all its values and subkeys; the
            // parent Components key is opened writable and is left in place for other components.
            key.DeleteSubKeyTree("AssemblyLoader");
		}
		#endregion
	}
}
