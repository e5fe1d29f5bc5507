using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>The diagnosis of one hardware object: its entries, its diagnosis capability and its reset.</summary>
    [CLSCompliant(false)]
    public interface IDiagnosisHelper
    {
        event EventHandler<DiagnosisEventArgs> HWDiagnosis;

        void ClearDiagnosisEntries();

        void ClearDiagnosisEntry(IDiagnosticEntry entry);

        torneTec.HostCoreServer.HWSystem.IDiagnosisInfo GetDiagInfo(uint channel);

        ICollection<IDiagnosticEntry> GetDiagnosticEntries(uint channelNo);

        void NewDiagnosis(object args);

        void ResetModule();
    }
}
