using torneTec.HostCoreServer.Helpers;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Handles information about the signal inversion given by the signal inversion feature.
    /// It contains the slot and the pin associated with the inverted value.
    /// </summary>
    public interface IConsistentSignalInversionAccess : IConsistentValue
    {
        /// <summary>
        /// Slot and pin that identify where the inverted signal is located.
        /// </summary>
        uint Slot { get; }

        uint SlotPinNumber { get; }
    }
}
