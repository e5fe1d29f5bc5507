using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The class which provides the mapping between HOST-CORE wrapper classes and their implementation.
    /// </summary>
    /// <remarks>
    /// A dataflow API class maps to an HOST-CORE backend class in this context. Note that these mapping 
    /// is somewhat incomplete in some cases, some methods are intentionally not mapped due to technical reasons.
    /// </remarks>
    internal static class HcsClass
    {
        /// <summary>
        /// These are full type names, handed to AssemblyLoader so the types are created by name at
        /// run time.
        /// </summary>
        internal static String HwSystemTableInternal = "torneTec.HostCoreServer.FeatureClientWrapper.HwSystemTableInternal";
        internal static String HimFilter = "torneTec.HostCoreServer.FeatureClientWrapper.HimFilter";
        internal static String InventoryCategoryManager = "torneTec.HostCoreServer.FeatureClientWrapper.Constants.InventoryCategoryManager";
    }
}
