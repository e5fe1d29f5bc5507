/*
 * Asks the plugin to build measurement action memory for this channel with the flag set to true.
 * If the plugin returns any, the result is converted and written to the module.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using System;
    using torneTec.HostCoreServer.HWSystem.Legacy;
    using torneTec.HostCoreServer.HWSystem.Plugin;
    using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

    internal class CustomActivationTask : CustomActionTask
    {
        internal CustomActivationTask(IMeasurementDataPluginBase plugin) : base(plugin)
        {
        }

        public override string FullName
        {
            get { return "Monitoring.Activation.SelfTest"; }
        }

        public override bool Execute()
        {
            // HardwareObject.ModulePosition must be a RapidProPosition; otherwise this cast
            // throws.
            var result = Plugin.UpdateMeasurementActionMemory(HWChannel, null, Info, true, new ModulePositionWrapper((RapidProPosition)HardwareObject.ModulePosition));
            if (result != null)
            {
                this.HardwareAccess.WriteToHardware(this.HardwareObject, RapidProMemoryWrapper.Convert(result));
            }

            return false;
        }
    }
}
