/*
 * Reads a module's configuration parameters from the hardware through a configuration plugin.
 * Execute passes the configured element to ReadConfiguration. That method checks that the position
 * is a RapidProPosition and wraps the module. It then asks the plugin for the memory blocks to
 * read, reads them through HardwareAccess, and has the plugin convert them into the wrapper's
 * config data. Failures are reported as messages and are not rethrown.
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
    class ReadConfigurationTask : ITask
    {
        private torneTec.HostCoreServer.HWSystem.Frame.IHWObjectConfiguration block;
        private IHardwareAccess hardwareAccess;
        private IConfigPluginBase plugin;

        internal ReadConfigurationTask(IConfigPluginBase plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get
            {
                return "Read.Configuration";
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
        /// Returns false in every case. With no configuration element, nothing is read.
        /// </summary>
        public bool Execute()
        {
            if (this.block != null)
            {
                this.ReadConfiguration(this.block);
            }

            return false;
        }

        public void ReadConfiguration(IHWObjectConfiguration module)
        {
            try
            {
                // A position of another type lands in the generic catch below and is reported like
                // any read failure.
                if (!(module.ModulePosition is RapidProPosition))
                {
                    throw new Exception("ModulePosition is wrong");
                }

                var adaptedModule = new HWSystem.Legacy.ModuleBlockWrapper(module);
                RapidProMemoryBlock[] memory = (this.plugin != null) ? this.plugin.GetConfigParameterMemory(adaptedModule) : null;
                // HardwareAccess must be set. If it is null, this call throws and the catch
                // reports it.
                hardwareAccess.ReadFromHardware(module, RapidProMemoryWrapper.Convert(memory));

                // Conversion runs only after the hardware read has returned without an exception.
                this.plugin.ConvertModuleMemToConfigParameters(memory, adaptedModule.ConfigData);
            }
            catch (System.IO.IOException)
            {
                MessageHelper.ReadConfigurationFailed(module);
            }
            catch (Exception)
            {
                // should be catched only for plugin execution.
                MessageHelper.ReadConfigurationFailed(module);
            }
        }
    }
}
