namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// The interface specifies a special group of core values which have to be able to declare
  /// the the channel and mapping style to the hardware.
  /// </summary>
  public interface IConsistentMapEntry : IConsistentValue
  {
    /// <summary>
    /// Name of the linked channel.
    /// </summary>
    string Channel { get;}
    /// <summary>
    /// Mapping style of the current channel.
    /// </summary>
    string Style { get;}
    /// <summary>
    /// Determines the behavior during an eec start transition.
    /// </summary>
    bool AutoGenerate { get;}
  }
}
