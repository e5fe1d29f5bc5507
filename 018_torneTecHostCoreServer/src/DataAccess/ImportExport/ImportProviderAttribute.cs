using System;

namespace torneTec.HostCoreServer.DataAccess.ImportExport
{
    /// <summary>
    /// This custom attribute is intended to be used with an exact combination of a topology type and an import type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ImportProviderAttribute : Attribute
    {
        /// <summary>
        /// Import type that is supported by the class being annotated
        /// </summary>
        private string importType;
        // Topology type or the class being annotated supports
        private string topologyType;

        /// <summary>
        /// Initializes a new instance, using the supplied values for the required properties
        /// </summary>
        /// <param name="topologyType">Topology type that is supported by the class being annotated</param>
        /// <param name="importType">Import type that is supported by the class being annotated</param>
        public ImportProviderAttribute(string topologyType, string importType)
        {
            // Values are kept as given without validation; a null import type still matches
            // another null import type through string.Compare.
            this.importType = importType;
            this.topologyType = topologyType;
        }
       
        /// <summary>
        /// Returns the import type that is supported by the class being annotated
        /// </summary>
        public string ImportType
        {
            get
            {
                return this.importType;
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
            // An instance always matches itself, and this check runs before any field comparison.
            if (obj == this)
            {
                return true;
            }

            // A null argument or an attribute of another type, including ExportProviderAttribute,
            // yields false.
            ImportProviderAttribute other = obj as ImportProviderAttribute;

            // Matching is exact on topology type but case-insensitive on import type, so "Tree"
            // with "XML" equals "Tree" with "xml" but not "tree" with "xml".
            return (other != null && 
                this.TopologyType == other.TopologyType &&
                string.Compare(this.ImportType, other.ImportType, ignoreCase: true) == 0);
        }
    }
}
