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

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemPluginAttribute"/> class with priority 0.
        /// </summary>
        /// <param name="pluginType">Type of the plugin.</param>
        /// <param name="description">The description.</param>
        public HWSystemPluginAttribute(string pluginType, string description)
            : this(pluginType, description, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemPluginAttribute"/> class with priority 0.
        /// </summary>
        /// <param name="pluginType">Type of the plugin.</param>
        /// <param name="description">The description.</param>
        /// <param name="internalUse">Whether the plugin is for internal use only.</param>
        public HWSystemPluginAttribute(string pluginType, string description, HWSystemPluginInternalUse internalUse)
            : this(pluginType, description, 0)
        {
            this.InternalUse = internalUse;
        }

        /// <summary>
        /// Gets whether the plugin is for internal use only.
        /// </summary>
        public HWSystemPluginInternalUse InternalUse { get; private set; }
    }
}
