using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using ConsistencyInspector = torneTec.HostCoreServer.SystemConfiguration.Consistency.Inspector;
using torneTec.Common.Migration.RTPlatform;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// <see cref="ITopologyClass"/>-implementing class for arrangements.
    /// </summary>
    class ArrangementClass : ITopologyClass
    {
        /// <summary>
        /// The two shared instances are the only ones, since the constructor is private, so
        /// instances can be compared by reference.
        /// </summary>
        internal static ArrangementClass ARRANGEMENT = new ArrangementClass(ArrangementElementType.Arrangement);
        internal static ArrangementClass ARRANGEMENT_GROUP = new ArrangementClass(ArrangementElementType.ArrangementGroup);

        private readonly ArrangementElementType elementType;

        private ArrangementClass(ArrangementElementType elementType)
        {
            this.elementType = elementType;
        }

        /// <summary>
        /// Returns the name of the topology element representation class.
        /// </summary>
        public string Name
        {
            // The enum name doubles as the class name and, in ArrangementClassTranslator, as the
            // resource key, so renaming an enum member changes both.
            get { return elementType.ToString(); }
        }

        /// <summary>
        /// Returns the underlying element type.
        /// </summary>
        public ArrangementElementType ElementType
        {
            get { return elementType; }
        }
    }
}
