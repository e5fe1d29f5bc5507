using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the diagnosis of a hardware object.
  /// </summary>
  [CLSCompliant(false)]
  public interface IHWDiagnosis
  {
    /// <summary>
    /// Raised when a diagnosis event occurs.
    /// </summary>
    event EventHandler<DiagnosisEventArgs> HWDiagnosis;

    /// <summary>
    /// Diagnostic entries of the object.
    /// </summary>
    ICollection<IDiagnosticEntry> DiagnosticEntries { get; }

    /// <summary>
    /// Gets the diagnostic entries of the object and its children.
    /// </summary>
    IDictionary<IDiagnosticEntry, DiagnosisType> GetVirtualDiagnosisEntries();

    /// <summary>
    /// Resets the module.
    /// </summary>
    void ResetModule();

    /// <summary>
    /// Resets all modules.
    /// </summary>
    void ResetAllModules();

    /// <summary>
    /// Clears all acknowledged messages.
    /// </summary>
    void ClearAcknowlegedMessages();

    /// <summary>
    /// Clears a single acknowledged message.
    /// </summary>
    /// <param name="entry">Entry to be cleared.</param>
    [CLSCompliant(false)]
    void ClearAcknowlegedMessage(IDiagnosticEntry entry);

    /// <summary>
    /// Information about the diagnosis capabilities.
    /// </summary>
    IDiagnosisInfo DiagnosisInfo { get; }

    /// <summary>
    /// Name of the diagnosis.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Raised when the name has changed.
    /// </summary>
    event EventHandler NameChanged;

    /// <summary>
    /// Enables or disables the diagnosis.
    /// </summary>
    /// <param name="enable">True to enable the diagnosis.</param>
    void SetDiagnosis(bool enable);

    /// <summary>
    /// Changes the write access.
    /// </summary>
    /// <param name="readOnly">True for read only access.</param>
    void ChangeWriteAccessTo(bool readOnly);
  }
}
