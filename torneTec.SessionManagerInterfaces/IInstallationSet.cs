/*
 * Read-only view of one installation set, which groups products under a root folder; the session
 * manager hands these out through InstallationSets. Type tells which InstallationSetKind the set
 * is.
 */
using System.Collections.Generic;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManagerInterfaces
{
    public interface IInstallationSet
    {
        string RootDirectory { get; }

        InstallationSetKind Type { get; }

        IEnumerable<IProduct> Products { get; }

        string DisplayName { get; }

        string GUID { get; }

        bool IsActive { get; }

        /// <summary>
        /// The runtime licence files (*.lic) of the set.
        /// </summary>
        IEnumerable<string> LicenseFilePaths { get; }
    }
}
