/*
 * Runs a module plugin's configuration step: the task holds the plugin from construction and
 * receives the module's configuration element through the Module parameter. Execute hands that
 * element, wrapped in ModuleBlockWrapper, to the plugin's InitConfigElement.
 */
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    /// <summary>
    /// Lets a module plugin attach its parameters to the configuration element of its module.
    /// </summary>
    public class ModuleBlockInitTask : ITask
    {
        private readonly IHWModulePlugin plugin;
        private IHWObjectConfiguration block;

        internal ModuleBlockInitTask(IHWModulePlugin plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get { return "Init.Configuration"; }
        }

        [Parameter("ConfigurationElement")]
        public IHWObjectConfiguration Module
        {
            get { return this.block; }
            set { this.block = value; }
        }

        public bool Execute()
        {
            // Without an element set, Execute does nothing; either way it returns false.
            if (this.block != null)
            {
                this.plugin.InitConfigElement(new HWSystem.Legacy.ModuleBlockWrapper(this.block));
            }

            return false;
        }
    }
}
