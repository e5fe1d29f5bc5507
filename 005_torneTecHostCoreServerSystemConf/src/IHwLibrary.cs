namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Gets e.g. a concrete <see cref="ITreeItem"/>.
  /// </summary>
  public interface IHwLibrary
  {
    /// <summary>
    /// Gets a specific system's configuration
    /// </summary>
    torneTec.HostCoreServer.SystemConfiguration.ITreeItem Get(string system);

  }
}
