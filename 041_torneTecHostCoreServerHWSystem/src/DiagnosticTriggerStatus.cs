namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Defines the state of a diagnostic event. Possible values are defined by DiagnosticTriggerStatus.
  /// </summary>
  public enum DiagnosticTriggerStatus
  {
    /// <summary>
    /// Diagnostic event is activated.
    /// Just one event can be in this state for a channel.
    /// </summary>
    Triggered,

    /// <summary>
    /// Diagnostics event is acknowledged confirming that the problem is still active.
    /// Up to 32 diagnostic events could be in this state.
    /// </summary>
    Acknowledged,

    /// <summary>
    /// Diagnostic event is new and has no state yet.
    /// </summary>
    None
  }
}
