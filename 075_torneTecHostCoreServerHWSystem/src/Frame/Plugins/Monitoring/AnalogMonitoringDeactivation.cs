/*
 * Clears the enable bit of every "Analog" signal, doing a separate read, bit clear and write of
 * the whole enable block for each signal.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using torneTec.HostCoreServer.HWSystem.Frame;

    /// <summary>
    /// Task to disable analog monitoring
    /// </summary>
    [OnlineAttribute]
    class AnalogMonitoringDeactivation : AbstractMonitoringTask
    {
        public override string FullName
        {
            get
            {
                return "Monitoring.Deactivation.Analog";
            }
        }

        public override bool Execute()
        {
            var analogSignalSet = GetSignals("Analog");
            if (analogSignalSet != null)
            {
                foreach (var signal in analogSignalSet.Keys)
                {
                    // Re-reading on each pass makes every write start from the block the previous
                    // pass wrote.
                    var enableRegisteAddress = CalculateEnablePosition();
                    var valueBytes = HardwareAccess.ReadHardware(this.module, 0, enableRegisteAddress, (uint)this.module.Address.Length);
                    // Only bit SlotPinNumber - 1 of byte Slot is cleared: pin 2 masks with ~0x02
                    // and leaves all other bits as they were read.
                    valueBytes[signal.Slot] = (byte)((uint)valueBytes[signal.Slot] & ((uint)~(1 << (int)signal.SlotPinNumber - 1)));
                    HardwareAccess.WriteHardware(this.module, 0, enableRegisteAddress, valueBytes);
                }
            }

            return false;
        }
    }
}
