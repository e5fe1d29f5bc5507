using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    /// <summary>
    /// Lets a module plugin turn the module's inventory data into its channel maps and masks.
    /// Added even without a plugin: then the inventory data is kept as it is.
    /// </summary>
    public class HWModuleInitRole : ITask
    {
        private readonly IHWModulePlugin plugin;
        private IHWModule module;
        private HWModuleInitParameter initParameter;

        internal HWModuleInitRole(IHWModulePlugin plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get { return "Init.InitModule"; }
        }

        [Parameter("HardwareObject")]
        public IHWModule Module
        {
            get { return this.module; }
            set { this.module = value; }
        }

        /// <summary>The inventory data before, the plugin's init parameters after <see cref="Execute"/>.</summary>
        [Parameter("InitParameter", Required = false)]
        public HWModuleInitParameter InitParameter
        {
            get { return this.initParameter; }
            set { this.initParameter = value; }
        }

        public bool Execute()
        {
            if (this.plugin != null && this.module != null)
            {
                this.initParameter = this.plugin.InitHWModule(this.module, this.initParameter);
            }

            return false;
        }
    }
}
