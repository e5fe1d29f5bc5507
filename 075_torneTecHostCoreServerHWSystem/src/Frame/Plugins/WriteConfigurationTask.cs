/*
 * Writes a module's configuration parameters to the hardware through a configuration plugin.
 * Execute passes the configured element to WriteConfiguration, which wraps it. The plugin converts
 * the wrapper's config data into memory blocks, and those are written through HardwareAccess.
 * Unlike ReadConfigurationTask, no check is made on the position type. Any exception becomes a
 * write-failure message for the module's position.
 */
using System;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using torneTec.HostCoreServer.SystemConfiguration;


namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    public class WriteConfigurationTask : ITask
    {
        private torneTec.HostCoreServer.HWSystem.Frame.IHWObjectConfiguration block;
        private IHardwareAccess hardwareAccess;
        private IConfigPluginBase plugin;

        internal WriteConfigurationTask(IConfigPluginBase plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get
            {
                return "Write.Configuration";
            }
        }

        [Parameter("HardwareAccess")]
        public IHardwareAccess HardwareAccess
        {
            get { return hardwareAccess; }
            set { hardwareAccess = value; }
        }

        [Parameter("ConfigurationElement")]
        public IHWObjectConfiguration Module
        {
            get { return block; }
            set { block = value; }
        }

        /// <summary>
        /// Returns false in every case. With no element, nothing is written.
        /// </summary>
        public bool Execute()
        {
            if (this.block != null)
            {
                this.WriteConfiguration(this.block);
            }

            return false;
        }

        public void WriteConfiguration(IHWObjectConfiguration module)
        {
            try
            {
                var adaptedModule = new HWSystem.Legacy.ModuleBlockWrapper(module);
                // With no plugin, the blocks are null and are still passed to the converter and
                // the write.
                RapidProMemoryBlock[] memory = (this.plugin != null) ? this.plugin.ConvertConfigParametersToModuleMem(adaptedModule.ConfigData) : null;

                hardwareAccess.WriteToHardware(module, RapidProMemoryWrapper.Convert(memory));
            }
            catch (System.IO.IOException)
            {
                // Failures are reported by module position, while the read task reports them by
                // module.
                MessageHelper.WritingConfigurationFailed(module.ModulePosition);
            }

            catch (System.Exception)
            {
                MessageHelper.WritingConfigurationFailed(module.ModulePosition);
            }
        }
    }
}
