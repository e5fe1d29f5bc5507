using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManager
{
    /// <summary>
    /// What the GUI reads of an installation set. A custom user installation set is listed in
    /// CustomInstallationSets.xml only: it has no release version or platform, cannot be
    /// activated or reset, and can be removed from the list.
    /// </summary>
    public partial class InstallationSet
    {
        public string DisplayName
        {
            get { return Path.GetFileName(RootDirectory.TrimEnd('\\', '/')); }
        }

        /// <summary>
        /// A stable id made from the root folder; names the set's folder under the program data folder.
        /// </summary>
        public string GUID
        {
            get
            {
                using (var md5 = MD5.Create())
                {
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(RootDirectory.ToLowerInvariant()))).ToString("B").ToUpperInvariant();
                }
            }
        }

        public IEnumerable<string> LicenseFilePaths
        {
            get
            {
                return Directory.Exists(RootDirectory)
                    ? Directory.GetFiles(RootDirectory, "*.lic", SearchOption.AllDirectories).OrderBy(p => p).ToList()
                    : new List<string>();
            }
        }

        public string Version { get; internal set; } = string.Empty;

        public bool IsPreRelease { get; internal set; }

        public PlatformType PlatformType { get; internal set; }

        public bool IsActive { get { return false; } }

        public bool SupportsActivation { get { return false; } }

        public bool AllowsActivation { get { return false; } }

        public bool AllowsDeactivation { get { return false; } }

        public bool SupportsRestoreToFactorySettings { get { return false; } }

        public bool CanRestoreToFactorySettings { get { return false; } }

        public bool CanRemove { get { return Type == InstallationSetKind.CustomUserInstallationSet; } }

        public bool IsRCPAndHILLess72() { return IsVersionLess(7, 2); }

        public bool IsMOCLess22() { return IsVersionLess(2, 2); }

        public bool IsPyExtLess12() { return IsVersionLess(1, 2); }

        public bool IsAUDLess35() { return IsVersionLess(3, 5); }

        public bool IsSynectLess13() { return IsVersionLess(1, 3); }

        /// <summary>
        /// Removes the set from CustomInstallationSets.xml; its files stay on the disk.
        /// </summary>
        public void Remove()
        {
            string path = InstallationSetServer.CustomInstallationSetsFile;
            XElement root = XElement.Load(path);
            root.Elements("CustomInstallationSet").Where(e => string.Equals((string)e.Attribute("InstallationRoot"), RootDirectory, StringComparison.OrdinalIgnoreCase)).Remove();
            root.Save(path);
            SessionManagerLogging.WriteInfoLogEntry(GetType(), "Removed installation set '" + RootDirectory + "'.", "Remove");
        }

        private bool IsVersionLess(int major, int minor)
        {
            System.Version version;
            return System.Version.TryParse(Version, out version) && version < new System.Version(major, minor);
        }
    }
}
