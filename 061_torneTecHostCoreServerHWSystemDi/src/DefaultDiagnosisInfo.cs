using System;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
    /// <summary>
    /// This DiagInfo implementation is used if a used module does not implements his own DiagInfo implementation.
    /// It tells the API that diagnosis is not possible but any setting can be changed.
    /// </summary>
    [Serializable]
    public struct DefaultDiagnosisInfo : torneTec.HostCoreServer.HWSystem.Frame.IDiagnosisInfo
    {
        /// <summary>
        /// Diagnosis is never possible
        /// </summary>
        public bool DiagnosePossible
        {
            // Returned for every channel, module-level included.
            get { return false; }
        }

        /// <summary>
        /// Every setting can be changed.
        /// </summary>
        public bool Prio1Possible
        {
            get { return false; }
        }

        /// <summary>
        /// Every setting can be changed.
        /// </summary>
        public bool Prio2Disabled
        {
            // Matches HWDiagnosisInfo, which also reports true when it finds no setting.
            get { return true; }
        }

        /// <summary>
        /// Every setting can be changed.
        /// </summary>
        public bool Prio2Possible
        {
            get { return false; }
        }
    }
}
