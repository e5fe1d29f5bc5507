using System.Collections.Generic;

namespace torneTec.HostCoreServer.Plugins
{
    /// <summary>
    /// A ConfigurationDesk plugin profider.
    /// </summary>
    public interface IPluginProvider
    {
        /// <summary>
        /// Gets all plugins provided.
        /// </summary>
        IEnumerable<ICfgDeskPlugin> GetPlugins();
    }
}
