namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The <c>SignalInversionAccess</c> interface is used to expose signalinversion parameters.
    /// If a plugin method is registered for filling pack or tidy modifiers the appropriate methods are called.
    /// </summary>
    public interface IConsistentSignalInversionAccess : IConsistentValue
    {
        /// <summary>Gets the name of the slot belonging to the target entry.</summary>
        uint Slot { get; }

        /// <summary>Gets the name of the pin number belonging to the target entry.</summary>
        uint SlotPinNumber { get; }
    }
}
