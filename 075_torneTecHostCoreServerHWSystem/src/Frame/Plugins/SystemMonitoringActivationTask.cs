/*
 * Plugin monitoring task for type "System Monitoring". It uses the base read and data-model update
 * unchanged.
 */
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    [Cyclic]
    [Online]
    class SystemMonitoringActivationTask : AbstractPluginMonitoringTask
    {
        internal SystemMonitoringActivationTask(IMeasurementDataPluginBase plugin)
            : base(plugin, "System Monitoring")
        {
        }
    }
}
