namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Provides access to the comparer factory
  /// </summary>
  public interface ISystemConfigComparerFactory
  {
    /// <summary>
    /// Returns the comparer that runs IConfigurationCompare.Match.
    /// </summary>
    IConfigurationCompare GetConfigurationComparer();
  }
}
