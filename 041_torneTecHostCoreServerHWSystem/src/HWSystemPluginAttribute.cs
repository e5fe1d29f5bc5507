namespace torneTec.HostCoreServer.HWSystem
{
    using System;

    using torneTec.HostCoreServer.SystemConfiguration;

    /// <summary>
    /// Attribute for unit plugins
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HWSystemPluginAttribute : PluginAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemPluginAttribute"/> class.
        /// </summary>
        /// <param name="pluginType">Type of the plugin from <see cref="HWSystemPluginTypes"/>.</param>
        /// <param name="description">The description.</param>
        /// <param name="priority">The priority for choosing this plugin in case of multiple plugins for one unit.</param>
        public HWSystemPluginAttribute(string pluginType, string description, int priority)
            : base(pluginType, description, priority)
        {
        }
    }
}
