/*
 * Cyclic "System Monitoring" task whose only own step is handing raw memory blocks to the plugin
 * for conversion into working data.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using torneTec.HostCoreServer.HWSystem.Frame;
    using torneTec.HostCoreServer.HWSystem.Plugin;
    using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
    using RapidProMemoryBlock = torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock;

    [CyclicAttribute]
    [OnlineAttribute]
    internal class ModuleSystemMonitoring : AbstractPluginMonitoringTask
    {
        internal ModuleSystemMonitoring(IMeasurementDataPluginBase plugin) : base(plugin, "System Monitoring")
        {
        }

        protected override void UpdateDataModel(RapidProMemoryBlock[] memoryData, IWorkingNode monitor)
        {
            // Conversion starts at the root of MonitoringNode, not at the monitor node passed in.
            this.Plugin.ConvertMeasurementDataToWorkingData(memoryData, (IWorkingNode)MonitoringNode.Root, Info);
        }
    }
}
