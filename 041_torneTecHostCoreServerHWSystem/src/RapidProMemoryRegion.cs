namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents bit masks for memory regions of a Platform module.
  /// </summary>
  public enum RapidProMemoryRegion
  {
    /// <summary>
    /// Undefined region.
    /// </summary>
    None = 0,

    /// <summary>
    /// Specific region.
    /// </summary>
    Specific = 1,

    /// <summary>
    /// Specific read write region.
    /// </summary>
    SpecificReadWrite = 2,

    /// <summary>
    /// User region.
    /// </summary>
    User = 3,

    /// <summary>
    /// Virtual region (MC8860)
    /// </summary>
    Virtual = 4
  }
}
