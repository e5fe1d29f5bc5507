using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    /// <summary>
    /// Reads the result of a custom measurement action (e.g. a self test started by an action
    /// button) and hands it to the plugin; the action's event type selects the measurement.
    /// </summary>
    [Online]
    internal class CustomActionTask : AbstractPluginMonitoringTask
    {
        private string action;

        internal CustomActionTask(IMeasurementDataPluginBase plugin)
            : base(plugin, "SelfTest")
        {
        }

        /// <summary>Event type of the custom action, e.g. "SelfTest1"; without one the task's own type is used.</summary>
        [Parameter("CustomAction", Required = false)]
        public string Action
        {
            get { return this.action; }
            set { this.action = value; }
        }

        protected override string Info
        {
            get { return string.IsNullOrEmpty(this.action) ? base.Info : this.action; }
        }
    }
}
