/*
 * Task registered as Init.Configuration that passes its bound configuration element, wrapped in a
 * legacy ModuleBlockWrapper, to the board plugin's InitConfigElement.
 */
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    /// <summary>
    /// Lets a board plugin set up the configuration element of its board.
    /// </summary>
    public class InitBoardTask : ITask
    {
        private readonly IGeneralConfigPlugin plugin;
        private IHWObjectConfiguration block;

        internal InitBoardTask(IGeneralConfigPlugin plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get { return "Init.Configuration"; }
        }

        /// <summary>
        /// Bound from the task parameter ConfigurationElement despite the property's name.
        /// </summary>
        [Parameter("ConfigurationElement")]
        public IHWObjectConfiguration Module
        {
            get { return this.block; }
            set { this.block = value; }
        }

        public bool Execute()
        {
            // Without a bound configuration element the plugin is not called; both paths return
            // false.
            if (this.block != null)
            {
                this.plugin.InitConfigElement(new HWSystem.Legacy.ModuleBlockWrapper(this.block));
            }

            return false;
        }
    }
}
