using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a single diagnostic event.
  /// </summary>
  [CLSCompliant(false)]
  public interface IDiagnosticEntry
  {
    /// <summary>
    /// State of the diagnostic event.
    /// </summary>
    DiagnosticTriggerStatus State { get; }

    /// <summary>
    /// Error code of the diagnostic event.
    /// </summary>
    uint ErrorCode { get; }

    /// <summary>
    /// High part of the time stamp.
    /// </summary>
    uint TimestampHigh { get; }

    /// <summary>
    /// Low part of the time stamp.
    /// </summary>
    uint TimestampLow { get; }

    /// <summary>
    /// Message text of the diagnostic event.
    /// </summary>
    string Message { get; }

    /// <summary>
    /// Diagnosis the entry belongs to.
    /// </summary>
    IHWDiagnosis Parent { get; }

    /// <summary>
    /// Layer of the module that reported the diagnostic event.
    /// </summary>
    uint Layer { get; }

    /// <summary>
    /// Slot of the module that reported the diagnostic event.
    /// </summary>
    uint Slot { get; }
  }
}
