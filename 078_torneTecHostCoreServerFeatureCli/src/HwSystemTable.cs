using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// System table to look up different types of information for CN and CLP hardware.
    /// </summary>
    public static class HwSystemTable
    {
        /// <summary>
        /// Defines the supported hardware generations.
        /// </summary>
        public enum HwGeneration
        {
            /// <summary>
            /// The hardware generation is unknown.
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// The hardware generation is RapidPro.
            /// </summary>
            RapidPro = 1,
            /// <summary>
            /// The hardware generation is SmartHIL.
            /// </summary>
            SmartHil = 2
        }

        /// <summary>
        /// Provides the lookup of hardware generations.
        /// </summary>
        public interface IHwSystemTable
        {
            /// <summary>
            /// Gets the generation of the hardware which is addressed by cnDsNumber.
            /// </summary>
            /// <param name="cnDsNumber">The ds-number of the hardware.</param>
            /// <returns>The hardware generation which cnDsNumber address.</returns>
            HwGeneration GetHwGeneration(UInt32 cnDsNumber);
        }
        
        /// <summary>
        /// The table is created once by name when the type is first used; if creation fails, every
        /// lookup fails.
        /// </summary>
        private static IHwSystemTable internalTable = AssemblyLoader.CreateObject<IHwSystemTable>(HcsClass.HwSystemTableInternal);

        /// <summary>
        /// Gets the generation of the hardware which is addressed by cnDsNumber.
        /// </summary>
        /// <param name="cnDsNumber">The ds-number of the hardware.</param>
        /// <returns>The hardware generation which cnDsNumber address.</returns>
        public static HwGeneration GetHwGeneration(UInt32 cnDsNumber)
        {
            // The answer depends entirely on the loaded internal table.
            return internalTable.GetHwGeneration(cnDsNumber);
        }
    }
}
