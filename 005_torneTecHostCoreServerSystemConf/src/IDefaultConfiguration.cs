namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// The plugin defines a default configuration.
  /// </summary>
  public interface IDefaultConfiguration
  {
    /// <summary>
    /// Initializes the default configuration.
    /// </summary>
    void CreateDefaultConfiguration();
  }
}
