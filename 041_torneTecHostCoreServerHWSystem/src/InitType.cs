namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Indicates the reason why a plugin's method is called. Used in <see cref="IDevicePlugin.PostInitialization"/>
  /// </summary>
  public enum InitType
  {
    /// <summary>
    /// PostInitialization of module blocks creation requested
    /// </summary>
    Post,
    /// <summary>
    /// Method called to get a reference to diagnosis block containing error pattern
    /// </summary>
    Diagnosis,
    /// <summary>
    /// Method called to get a reference to a parent node for user monitoring items.
    /// </summary>
    Monitoring
  }
}
