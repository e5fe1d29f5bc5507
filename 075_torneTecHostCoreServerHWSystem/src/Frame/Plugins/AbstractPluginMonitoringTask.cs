/*
 * Runs one monitoring cycle for one hardware object through a measurement-data plugin. Execute
 * asks the plugin which memory blocks hold the data for this monitoring type, reads those blocks
 * through HardwareAccess, and passes them to UpdateDataModel, where the plugin turns them into
 * working data. The hardware access, hardware object and monitoring node come in through the
 * Parameter properties and must be set before Execute runs. The plugin and the type string are
 * fixed when the task is built. Subclasses choose the type string and may override UpdateDataModel
 * or Info.
 */
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.Plugins.Monitoring;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    abstract class AbstractPluginMonitoringTask : ITask
    {
        /// <summary>
        /// Null means no channel. It is set only through the Channel property.
        /// </summary>
        private HWSystem.IHWChannel channel;
        private IHardwareAccess hardwareAccess;
        private IHardwareObject hwObject;
        /// <summary>
        /// Monitoring type given by the subclass. It is used as Info and as the end of FullName:
        /// "Signal Monitoring" gives "Monitoring.Execution.Signal Monitoring".
        /// </summary>
        private readonly string info;
        private readonly IMeasurementDataPluginBase plugin;
        private IWorkingNode monitoring;

        internal AbstractPluginMonitoringTask(IMeasurementDataPluginBase plugin, string monitoringType)
        {
            this.plugin = plugin;
            this.info = monitoringType;
        }

        protected HWSystem.IHWChannel HWChannel
        {
            get { return this.channel; }
        }

        [Parameter("Channel", Required = false)]
        public uint Channel
        {
            get
            {
                return 0;
            }
            // A non-zero number becomes an HwChannel for the plugin call in Execute, and zero sets
            // the channel back to null. The getter returns 0 whatever was set.
            set
            {
                if (value != 0)
                {
                    this.channel = new HwChannel(value);
                    return;
                }

                this.channel = null;
            }
        }

        public virtual string FullName
        {
            get { return "Monitoring.Execution." + this.info; }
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
        public IHardwareObject HardwareObject
        {
            get { return hwObject; }
            set { hwObject = value; }
        }

        [Parameter("Monitoring")]
        public IWorkingNode MonitoringNode
        {
            get { return monitoring; }
            set { monitoring = value; }
        }

        protected virtual string Info
        {
            get { return this.info; }
        }

        protected IMeasurementDataPluginBase Plugin
        {
            get { return this.plugin; }
        }

        public virtual bool Execute()
        {
            // The plugin chooses the blocks from the channel, the type and the module position.
            // The cast throws InvalidCastException if ModulePosition is not a RapidProPosition.
            HWSystem.RapidProMemoryBlock[] memory = this.Plugin.GetMeasurementDataMemory(
                this.HWChannel,
                this.Info,
                new HWSystem.Legacy.ModulePositionWrapper((RapidProPosition)this.hwObject.ModulePosition));
            // The result is true only when the plugin returned blocks. With null, nothing is read
            // and the data model is not touched.
            bool result = false;
            if (memory != null)
            {
                result = true;
                IWorkingNode monitor = this.monitoring;
                // For a board, the target becomes the root of the monitoring tree (see
                // ReturnMonitoringNode).
                monitor = this.ReturnMonitoringNode(monitor);
                // The hardware read comes before UpdateDataModel, which converts the same memory
                // array the plugin returned.
                this.hardwareAccess.ReadFromHardware(this.hwObject, RapidProMemoryWrapper.Convert(memory));
                this.UpdateDataModel(memory, monitor);
            }

            return result;
        }

        protected virtual void UpdateDataModel(HWSystem.RapidProMemoryBlock[] memoryData, IWorkingNode monitor)
        {
            this.Plugin.ConvertMeasurementDataToWorkingData(memoryData, monitor, this.Info);
        }

        /// <summary>
        /// Module type "Board" redirects to the Root of the monitoring element. The casts throw if
        /// the monitoring node is not an IWorkingElement or its root is not an IWorkingNode. Any
        /// other type returns the node that was passed in, unchanged.
        /// </summary>
        private IWorkingNode ReturnMonitoringNode(IWorkingNode monitor)
        {
            if (this.hwObject.ModulePosition.ModuleType == "Board")
            {
                monitor = (IWorkingNode)((IWorkingElement)this.monitoring).Root;
            }

            return monitor;
        }
    }
}
