/*
 * Cyclically reads each signal of the "Analog" set as a signed 16-bit raw value and stores it,
 * divided by 1000, through the signal's data-model wrapper.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using System;
    using torneTec.HostCoreServer.HWSystem.Frame;

    /// <summary>
    /// Task to read analog monitoring values
    /// </summary>
    [OnlineAttribute]
    [CyclicAttribute]
    class AnalogMonitoring : AbstractMonitoringTask
    {
        public override string FullName
        {
            get
            {
                return "Monitioring.Execution.Analog";
            }
        }

        public override bool Execute()
        {
            var analogSignalSets = GetSignals("Analog");
            var result = false;

            if (analogSignalSets != null)
            {
                result = true;
                foreach (var signalSetPack in analogSignalSets)
                {
                    var valueBytes = HardwareAccess.ReadHardware(this.module, 0, CalculateModuleOffset(signalSetPack.Key) + CalculateSignalOffset(signalSetPack.Key), 2);
                    // BitConverter uses the machine's byte order; a raw value of 2500 becomes 2.5,
                    // so results range from -32.768 to 32.767.
                    var value = (double)BitConverter.ToInt16(valueBytes, 0) / 1000.0;
                    signalSetPack.Value.SetValue(value);
                }
            }

            // True whenever an Analog set exists, even an empty one; false only when GetSignals
            // returns null.
            return result;
        }
    }
}
