/*
 * Extends IStoragePart with named configuration units, which an application registers by name,
 * path, package type and integrity, then fetches again by name.
 */
using System;

namespace torneTec.HostCoreServer.DataStoring
{
    public interface IApplicationStorage : IStoragePart
    {
        IStoragePart RegisterConfigurationUnit(string name, string path, PackageType type, PackageIntegrity integrity);
        /// <summary>Registers a unit with incremental integrity.</summary>
        IStoragePart RegisterConfigurationUnit(string name, string path, PackageType type);
        IStoragePart GetConfigurationUnit(string name);
        #region Obsolete       
        /// <summary>
        /// With the error flag set to true, any call to this bool overload is a compile error, so
        /// callers must pass a PackageType and a PackageIntegrity.
        /// </summary>
        [Obsolete("Use RegisterConfigurationUnit(string, string, PackageType, PackageIntegrity) instead", true)]
        IStoragePart RegisterConfigurationUnit(string name, string path, bool compressed);
        #endregion
    }
}
