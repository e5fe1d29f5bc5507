namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Kind of a plugin string label.
  /// </summary>
  public enum PluginStringLabel
  {
    /// <summary>
    /// Hardware type label.
    /// </summary>
    HWT = 0,
    /// <summary>
    /// Name label.
    /// </summary>
    Name = 1,
    /// <summary>
    /// Description label.
    /// </summary>
    Desc = 2
  }
}
