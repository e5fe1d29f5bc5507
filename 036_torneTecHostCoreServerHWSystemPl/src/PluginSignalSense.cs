namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Direction and kind of a plugin signal.
  /// </summary>
  public enum PluginSignalSense
  {
    /// <summary>
    /// Digital input.
    /// </summary>
    DigIn = 0,
    /// <summary>
    /// Digital output.
    /// </summary>
    DigOut = 1,
    /// <summary>
    /// Analog signal.
    /// </summary>
    Analog = 2
  }
}
