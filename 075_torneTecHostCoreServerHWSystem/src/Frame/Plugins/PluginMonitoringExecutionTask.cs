/*
 * Signal-monitoring version of the plugin monitoring task: it reads with type "Signal Monitoring"
 * and writes the data under the monitoring node's parent.
 */
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.Plugins.Monitoring;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    [Cyclic]
    [Online]
    class PluginMonitoringExecutionTask : AbstractPluginMonitoringTask
    {
        internal PluginMonitoringExecutionTask(IMeasurementDataPluginBase plugin)
            : base(plugin, "Signal Monitoring")
        {
        }

        /// <summary>
        /// The node chosen by the base Execute is ignored, so the board-root redirect has no effect
        /// here. The parent must be an IWorkingNode.
        /// </summary>
        protected override void UpdateDataModel(HWSystem.RapidProMemoryBlock[] memoryData, IWorkingNode monitor)
        {
            Plugin.ConvertMeasurementDataToWorkingData(memoryData, (IWorkingNode)this.MonitoringNode.Parent, Info);
        }
    }
}
