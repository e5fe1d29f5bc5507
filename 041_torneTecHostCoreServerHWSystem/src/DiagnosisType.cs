namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Indicates the type of diagnosis entry.
  /// </summary>
  public enum DiagnosisType
  {
    /// <summary>
    /// The diagnosis entry is returned by the parent object itself.
    /// </summary>
    FromParent,
    /// <summary>
    /// The diagnosis entry is returned by the child objects.
    /// </summary>
    FromChild
  }
}
