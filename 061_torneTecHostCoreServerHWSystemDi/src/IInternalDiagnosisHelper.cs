using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
  /// <summary>
  ///   Extentions for the DiagnosisHelper.
  /// </summary>
  internal interface IInternalDiagnosisHelper : IDiagnosisHelper
  {
    /// <summary>Clears all diagnosis on idle.</summary>
    void ClearDiagnosisOnIdle();
  }

}
