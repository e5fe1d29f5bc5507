namespace torneTec.HostCoreServer.HWSystem
{
    using System;

    /// <summary>
    /// Event arguments used to signal that some HW data may only be retrieved at connection time - for announcing this the HWSystem raises an event containing these arguments (for upward compatibility)
    /// </summary>
    [CLSCompliant(false)]
    [Serializable()]
    public class DiagnosisEventArgs : EventArgs
    {
        /// <summary>
        /// The diagnosis data
        /// </summary>
        private readonly IDiagnosticEntry diagnosisData;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosisEventArgs"/> class.
        /// </summary>
        /// <param name="diagnosisData">The diagnosis data.</param>
        public DiagnosisEventArgs(IDiagnosticEntry diagnosisData)
        {
            // Stored without a null check; handlers must allow a null entry.
            this.diagnosisData = diagnosisData;
        }

        /// <summary>
        /// Gets the diagnosis data.
        /// </summary>
        /// <value>The diagnosis data.</value>
        public IDiagnosticEntry DiagnosisData
        {
            get
            {
                return this.diagnosisData;
            }
        }
    }
}
