namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Provides information about the diagnosis capabilities of a hardware object.
  /// </summary>
  public interface IDiagnosisInfo
  {
    /// <summary>
    /// Gets a value indicating whether diagnosis is possible.
    /// </summary>
    bool DiagnosePossible { get; }

    /// <summary>
    /// Gets a value indicating whether priority 2 diagnosis is disabled.
    /// </summary>
    bool Prio2Disabled { get; }

    /// <summary>
    /// Gets a value indicating whether priority 1 diagnosis is possible.
    /// </summary>
    bool Prio1Possible { get; }

    /// <summary>
    /// Gets a value indicating whether priority 2 diagnosis is possible.
    /// </summary>
    bool Prio2Possible { get; }
  }
}
