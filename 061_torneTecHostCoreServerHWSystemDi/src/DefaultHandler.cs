/*
 * Gives hardware objects that are not IHWModule a do-nothing diagnosis helper; the RapidPro
 * DiagnosisHandler hands out this one shared instance. It reports no diagnosis entries and a
 * DefaultDiagnosisInfo for every channel, and its clear, reset and new-diagnosis calls have no
 * effect.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
    internal class DefaultHandler : IInternalDiagnosisHelper
    {
        private static DefaultHandler instance;

        public event EventHandler<DiagnosisEventArgs> HWDiagnosis;

        private DefaultHandler()
        { }

        public void ClearDiagnosisEntries()
        { }

        public void ClearDiagnosisEntry(IDiagnosticEntry entry)
        {
        }

        public IDiagnosisInfo GetDiagInfo(uint channel)
        {
            return new DefaultDiagnosisInfo();
        }

        public ICollection<IDiagnosticEntry> GetDiagnosticEntries(uint channelNo)
        {
            // An empty array rather than null, so callers can enumerate the result without a null
            // check.
            return new IDiagnosticEntry[0];
        }

        public void NewDiagnosis(object args)
        { }

        public void ResetModule()
        { }

        /// <summary>
        /// Creates the single instance on first access; every later access returns that same
        /// object.
        /// </summary>
        internal static DefaultHandler Instance
        {
            get
            {
                if (instance == null)
                    instance = new DefaultHandler();

                return instance;
            }
        }

        void IInternalDiagnosisHelper.ClearDiagnosisOnIdle()
        {
        }
    }
}
