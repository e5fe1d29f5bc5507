namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// The interface specifies a special group of core values which have to be able to declare
  /// the slotnumber and pin number of the accociated pin.
  /// </summary>
  public interface IConsistentSignalInversionAccess : IConsistentValue
  {
    /// <summary>
    /// Slot number of the assigned pin.
    /// </summary>
    uint Slot { get;}
    /// <summary>
    /// Pin number of the assigned pin.
    /// </summary>
    uint SlotPinNumber { get;}
  }
}
