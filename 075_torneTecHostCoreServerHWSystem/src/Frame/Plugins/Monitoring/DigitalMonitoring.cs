/*
 * Cyclically reads one byte per "Digital" signal and stores that signal's bit as 0.0 or 1.0.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using torneTec.HostCoreServer.HWSystem.Frame;

    [OnlineAttribute]
    [CyclicAttribute]
    class DigitalMonitoring : AbstractMonitoringTask
    {
        public override string FullName
        {
            get
            {
                return "Monitioring.Execution.Digital";
            }
        }

        public override bool Execute()
        {
            var digitalSignalSets = GetSignals("Digital");
            var result = false;
            if (digitalSignalSets != null)
            {
                result = true;
                foreach (var signalSetPack in digitalSignalSets)
                {
                    var valueBytes = HardwareAccess.ReadHardware(module, 0, CalculateDigitalModuleOffset(signalSetPack.Key), 1);
                    // Pin numbers are 1-based: for byte 0x05, pin 3 gives (0x05 >> 2) & 1 = 1, and
                    // pin 2 gives 0.
                    double value = (1 & (valueBytes[0] >> ((int)signalSetPack.Key.SlotPinNumber - 1)));
                    signalSetPack.Value.SetValue(value);
                }
            }

            // True when the Digital set exists, even if it is empty.
            return result;
        }
    }
}
