using System;

namespace torneTec.HostCoreServer.DataAccess.ImportExport
{
    /// <summary>
    /// This custom attribute is intended to be used with an exact combination of a topology type and an export type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ExportProviderAttribute : Attribute
    {
        /// <summary>
        /// Export type that is supported by the class being annotated
        /// </summary>
        private string exportType;
        /// <summary>
        /// Topology type that is supported by the class being annotated
        /// </summary>
        private string topologyType;

        /// <summary>
        /// Initializes a new instance, using the supplied values for the required properties
        /// </summary>
        /// <param name="topologyType">topology type that is supported by the class being annotated</param>
        /// <param name="exportType">export type that is supported by the class being annotated</param>
        public ExportProviderAttribute(string topologyType, string exportType)
        {
            // Both values are stored exactly as passed; null is accepted here and only affects
            // matching later, where two null topology types compare equal.
            this.topologyType = topologyType;
            this.exportType = exportType;
        }

        /// <summary>
        /// Returns the export type that is supported by the class being annotated
        /// </summary>
        public string ExportType
        {
            get
            {
                return this.exportType;
            }
        }

        /// <summary>
        /// Returns the topology type that is supported by the class being annotated
        /// </summary>
        public string TopologyType
        {
            get
            {
                return this.topologyType;
            }
        }

        /// <summary>
        /// Determines whether or not the object passed as a parameter is a match with the current instance
        /// </summary>
        /// <param name="obj">the object that this custom attribute is checked against</param>
        /// <returns>returns <c>true</c> if both parameters are the same object or the object being passed as a parameter is non-null and a match with the current instance</returns>
        public override bool Match(object obj)
        {
            // Reference identity short-circuits the comparison, so an attribute always matches
            // itself even when its own fields are null.
            if (obj == this)
            {
                return true;
            }

            // Any object that is not an ExportProviderAttribute, including null, becomes null here
            // and the method returns false.
            ExportProviderAttribute other = obj as ExportProviderAttribute;

            // Topology type uses ordinal, case-sensitive equality, while export type ignores case;
            // "Model" with "CSV" matches "Model" with "csv" but not "model" with "csv".
            return (other != null &&
                this.TopologyType == other.TopologyType &&
                string.Compare(this.ExportType, other.ExportType, ignoreCase: true) == 0);
        }
    }
}
