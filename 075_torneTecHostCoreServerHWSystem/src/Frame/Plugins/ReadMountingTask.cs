/*
 * Reads a module's mounting parameters through a module plugin. Execute calls
 * ReadMountingParameters. That method skips the module when there is no plugin, the position is
 * null, or the first address is 0. Otherwise it asks the plugin which memory blocks hold the
 * mounting parameters, based on the module's properties, reads those blocks, and lets the plugin
 * initialise the parameters from them. Any exception is turned into a message.
 */
using System;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using RapidPro = torneTec.HostCoreServer.HWSystem.RapidProPlugin;


namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    class ReadMountingTask : ITask
    {
        /// <summary>
        /// Name of the properties node that holds the mounting parameters. WriteMountingTask looks
        /// the node up by this name.
        /// </summary>
        internal const string MountingParameters = "Mounting Parameters";
        private readonly IHWModulePlugin plugin;
        private IHardwareAccess hardwareAccess;
        private IHWModule module;

        internal ReadMountingTask(IHWModulePlugin plugin)
        {
            this.plugin = plugin;
        }

        /// <summary>
        /// Gets the full name of the hardware access.
        /// </summary>
        public string FullName
        {
            get { return "Read.Mounting"; }
        }

        /// <summary>
        /// Gets or sets the hardware access.
        /// </summary>
        [Parameter("HardwareAccess")]
        public IHardwareAccess HardwareAccess
        {
            get { return hardwareAccess; }
            set { hardwareAccess = value; }
        }

        /// <summary>
        /// Gets or sets the hardware object.
        /// </summary>
        [Parameter("HardwareObject")]
        public IHWModule HardwareObject
        {
            get { return this.module; }
            set { this.module = value; }
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool Execute()
        {
            this.ReadMountingParameters(this.module);
            return false;
        }

        private void ReadMountingParameters(IHardwareObject module)
        {
            try
            {
                if (this.plugin != null)
                {
                    // Throws InvalidCastException, which the catch reports, if the position is not
                    // a RapidProPosition.
                    HWSystem.RapidProPlugin.RapidProPosition position = (RapidPro.RapidProPosition)module.ModulePosition;

                    // A first address of 0 ends the method with no read and no message.
                    if ((position == null) || (position.Address[0] == 0))
                    {
                        return;
                    }

                    // The module must be an IFrameHardwareObject. Its properties are converted
                    // once here for the plugin and again for InitMountingParameters.
                    RapidProMemoryBlock[] memory = this.plugin.GetMountingParameterMemory(DataHelper.Convert(((IFrameHardwareObject)module).Properties));

                    if (memory != null)
                    {
                        HardwareAccess.ReadFromHardware(module, RapidPro.RapidProMemoryWrapper.Convert(memory));
                    }

                    // Runs even when the plugin returned null blocks, in which case no hardware
                    // read happened.
                    this.plugin.InitMountingParameters(memory, DataHelper.Convert(((IFrameHardwareObject)module).Properties));
                }
            }
            catch (System.IO.IOException)
            {
                MessageHelper.CommitReadMountingParametersMessage(this.module);
            }
            catch (System.Exception)
            {
                MessageHelper.CommitReadMountingParametersMessage(this.module);
            }
        }
    }
}
