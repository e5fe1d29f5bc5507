/*
 * Exposes plugin information to the host as a COM core component. ShowInstalledPlugins builds one
 * PluginStructure lazily and hands back the same instance on later calls. Three static registries
 * are filled while that structure is built; they map generated keys to providers, plugin types and
 * plugins, so that translators can resolve tree entries back to their objects. Most lifecycle
 * calls do nothing, shutdown is never refused, and COM registration adds or removes a registry key
 * that names the ProgID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataModelDisplay;
using torneTec.HostCoreServer.DataModelDisplay.Functions;
using torneTec.HostCoreServer.Plugins;
using torneTec.HostCoreServer.Runtime;
using Microsoft.Win32;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// Describes the component for loading and visualizing plugin information.
    /// </summary>
    public class PluginLoaderCoreComponent : CoreNamedBaseObject, ICoreComponent, IPluginLoaderCoreComponent
    {
        /// <summary>
        /// Created on the first ShowInstalledPlugins call and shared by every instance afterwards,
        /// so this path fills the registries below only once.
        /// </summary>
        private static PluginStructure PluginStructue;

        /// <summary>
        /// Filled by PluginStructure and read by the PluginLoader-domain translators; the keys are
        /// the same strings used as node and value names in the plugin tree.
        /// </summary>
        internal static Dictionary<string, IPluginProvider> ProviderRegistry { get; } = new Dictionary<string, IPluginProvider>();

        internal static Dictionary<string, ICfgDeskPluginType> TypeRegistry { get; } = new Dictionary<string, ICfgDeskPluginType>();

        internal static Dictionary<string, ICfgDeskPlugin> PluginRegistry { get; } = new Dictionary<string, ICfgDeskPlugin>();
      
        /// <summary>
        /// Initializes a new instance of the <see cref="PluginLoaderCoreComponent"/> class.
        /// </summary>
        public PluginLoaderCoreComponent()
          : base(null, 0, "PluginLoader")
        {
        }

        /// <inheritdoc/>
        public object ShowInstalledPlugins()
        {
            if (PluginStructue == null)
            {
                PluginStructue = new PluginStructure();
            }

            return PluginStructue;
        }

        /// <inheritdoc/>
        public void Dummy()
        {
        }

        /// <inheritdoc/>
        public void CompleteStartup()
        {
        }

        /// <inheritdoc/>
        public void Connect(object CoreFrame)
        {
            // Releases the runtime callable wrapper of the core frame immediately; the component
            // keeps no reference to it.
            Marshal.FinalReleaseComObject(CoreFrame);
        }

        /// <inheritdoc/>
        public void ConnectToCoreComponents()
        {
        }

        /// <inheritdoc/>
        public void SetLanguage(string LanguageCode)
        {
        }

        /// <inheritdoc/>
        public void Disconnect()
        {
        }

        /// <inheritdoc/>
        public void RemoveComponentConnections()
        {
        }

        /// <inheritdoc/>
        public void RequestShutdown(out sbyte CanShutdown)
        {
            CanShutdown = 1; // yes, can be closed
        }

        /// <inheritdoc/>
        public void StartShutdown(out sbyte Cancel)
        {
            Cancel = 0; // no, continue shutdown procedure
        }

        [ComRegisterFunction]
        public static void Register(Type type)
        {
            // CreateSubKey opens the machine-wide key or creates it if absent, then the ProgID
            // value is written into it.
            RegistryKey registryKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\torneTec\\Core\\Components\\PluginLoader");
            registryKey.SetValue("ProgID", "torneTecCore.PluginLoaderComponent");
        }

        [ComUnregisterFunction]
        public static void Unregister(Type type)
        {
            // The parent key is opened writable because DeleteSubKeyTree needs write access; it
            // removes the PluginLoader key with all its values and subkeys.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\torneTec\\Core\\Components\\", true);
            registryKey.DeleteSubKeyTree("PluginLoader");
        }
    }
}
