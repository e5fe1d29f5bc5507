namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Kind of a plugin data file.
  /// </summary>
  public enum FileType
  {
    /// <summary>
    /// Configuration file.
    /// </summary>
    Configuration = 0,
    /// <summary>
    /// In/out circuit file.
    /// </summary>
    InOutCircuit = 1
  }
}
