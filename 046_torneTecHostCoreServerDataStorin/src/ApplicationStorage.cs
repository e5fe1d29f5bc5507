/*
 * Hands configuration-unit registration and lookup to the base DirectoryPackage sub-part methods,
 * keyed by unit name.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    using System;

    /// <summary>
    /// The root folder package of one application; its configuration units are its sub-packages.
    /// </summary>
    internal class ApplicationStorage : DirectoryPackage, IApplicationStorage
    {
        /// <summary>
        /// The package is named "APPLICATION", uses incremental integrity and has a null parent,
        /// which makes it the top of its package tree.
        /// </summary>
        internal ApplicationStorage(string applicationPath)
            : base("APPLICATION", applicationPath, PackageIntegrity.Incremental, null)
        {
        }

        public IStoragePart RegisterConfigurationUnit(string name, string path, PackageType type, PackageIntegrity integrity)
        {
            return this.RegisterSubPart(name, path, type, integrity);
        }

        /// <summary>
        /// Same as the four-argument overload, with PackageIntegrity.Incremental as the integrity.
        /// </summary>
        public IStoragePart RegisterConfigurationUnit(string name, string path, PackageType type)
        {
            return this.RegisterSubPart(name, path, type, PackageIntegrity.Incremental);
        }

        public IStoragePart GetConfigurationUnit(string name)
        {
            return this.GetSubStoragePart(name);
        }

        public IStoragePart RegisterConfigurationUnit(string name, string path, bool compressed)
        {
            throw new NotImplementedException("Method will be removed.");
        }
    }
}
