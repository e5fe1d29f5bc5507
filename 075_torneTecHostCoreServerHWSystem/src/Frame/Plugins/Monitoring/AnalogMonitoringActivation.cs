/*
 * Turns on the enable bit of every "Analog" signal with a single read-modify-write of the module's
 * enable block, whose length equals the module's address count.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using System.Collections.Generic;
    using torneTec.HostCoreServer.HWSystem.Frame;

    /// <summary>
    /// Task to enable analog monitoring
    /// </summary>
    [OnlineAttribute]
    class AnalogMonitoringActivation : AbstractMonitoringTask
    {
        public override string FullName
        {
            get
            {
                return "Monitoring.Activation.Analog";
            }
        }

        public override bool Execute()
        {
            var analogSignalSet = GetSignals("Analog");
            if (analogSignalSet != null)
            {
                var activationMap = GetActivationMap(analogSignalSet);
                // Reading first and OR-ing keeps enable bits that are already set for other
                // signals; the loop indexes the map by the read's length, so the read must return
                // exactly Address.Length bytes.
                var valueBytes = HardwareAccess.ReadHardware(this.module, 0, CalculateEnablePosition(), (uint)this.module.Address.Length);
                for (int i = 0; i < valueBytes.Length; i++)
                {
                    valueBytes[i] = (byte)(valueBytes[i] | activationMap[i]);
                }

                HardwareAccess.WriteHardware(this.module, 0, CalculateEnablePosition(), valueBytes);
            }

            return false;
        }

        private byte[] GetActivationMap(Dictionary<SignalPosition, DataModelSetWrapper> analogSignalMap)
        {
            byte[] result = new byte[this.module.Address.Length];
            foreach (var signal in analogSignalMap.Keys)
            {
                // Slot selects the byte and must be below Address.Length; the shift applies after
                // the subtraction, so pin 1 sets 0x01 and pin 3 sets 0x04.
                result[signal.Slot] |= (byte)(1 << (int)signal.SlotPinNumber - 1);
            }

            return result;
        }
    }
}
