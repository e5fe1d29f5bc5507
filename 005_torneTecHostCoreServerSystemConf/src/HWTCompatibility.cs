using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Enumerator for the possible states of a component.
    /// </summary>
    [ComVisible(true), Guid("1F15C7B7-F405-449c-A525-54EA8AADE04F")]
    public enum HWTCompatibility
    {
        /// <summary>Components are identical.</summary>
        Identical = 0,

        /// <summary>Components are compatible.</summary>
        Compatible,

        /// <summary>Components are compatible, besides some differences in the configuration.</summary>
        CompatibleDifferences,

        /// <summary>Components are incompatible, due to differences in mounting parameters.</summary>
        DifferentMountingParameters,

        /// <summary>Components are incompatible.</summary>
        Incompatible,

        /// <summary>The spelling the application frame (024) uses for <see cref="Identical"/>.</summary>
        HWTEqual = Identical,

        /// <summary>The spelling the application frame (024) uses for <see cref="CompatibleDifferences"/>.</summary>
        HWTDiffer = CompatibleDifferences
    }
}
