namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Access rights of a core parameter.
  /// </summary>
  public enum ParameterAccessibility
  {
    /// <summary>
    /// The parameter can only be read.
    /// </summary>
    Readable = 0,
    /// <summary>
    /// The parameter can be read and written.
    /// </summary>
    ReadWritable = 1
  }
}
