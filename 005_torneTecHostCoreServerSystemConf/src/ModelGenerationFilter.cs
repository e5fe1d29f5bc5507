namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a filter value for graph generation
  /// </summary>
  /// <example><see cref="IModelGenerator.GenerateModel(ITreeItem, ModelGenerationFilter)"/></example>
  public enum ModelGenerationFilter
  {
    /// <summary>
    /// Do not filter generation (This is the default if signatures don't contain a filter).
    /// </summary>
    All,

    /// <summary>
    /// Generate only physically present blocks and ports (that are logically configured, but not based on used).
    /// </summary>
    Constructed,

    /// <summary>
    /// Generate only physically present and logically used blocks and ports.
    /// </summary>
    ConstructedAndUsed,
  }
}
