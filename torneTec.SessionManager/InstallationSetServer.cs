using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;
using torneTec.SessionManagerInterfaces.Exceptions;

namespace torneTec.SessionManager
{
    /// <summary>
    /// Serves the installation sets of this machine. The custom user installation sets are listed
    /// in CustomInstallationSets.xml under Constants.ProgramDataTornetecFolder:
    /// &lt;CustomInstallationSet InstallationRoot="..." Release="..."&gt; with &lt;Product UniqueName="..."&gt; children, each
    /// with &lt;EncryptedArchive SourcePath="..." TargetFolderPath="..." RequiredToStart="true|false"/&gt;
    /// children; relative archive paths are taken below the installation root.
    /// </summary>
    public class InstallationSetServer : ISessionManager
    {
        private readonly List<IInstallationSet> installationSets = new List<IInstallationSet>();

        public IEnumerable<IInstallationSet> InstallationSets
        {
            get { return installationSets; }
        }

        /// <summary>
        /// The licence files are listed from the disk on each read, so refreshing the licence
        /// information reads the installation sets again.
        /// </summary>
        public void RefreshLicenseInformation()
        {
            Initialize();
        }

        internal static string CustomInstallationSetsFile
        {
            get { return Path.Combine(Constants.ProgramDataTornetecFolder, "CustomInstallationSets", "CustomInstallationSets.xml"); }
        }

        public void Initialize()
        {
            installationSets.Clear();

            string path = Path.Combine(Constants.ProgramDataTornetecFolder, "CustomInstallationSets", "CustomInstallationSets.xml");
            if (!File.Exists(path))
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "No file " + path + " found. There are no custom installation sets.", "Initialize");
                return;
            }

            try
            {
                foreach (XElement element in XElement.Load(path).Elements("CustomInstallationSet"))
                {
                    string root = element.Attribute("InstallationRoot").Value;
                    List<IProduct> products = element.Elements("Product").Select(product => (IProduct)new Product(
                        product.Attribute("UniqueName").Value,
                        product.Elements("EncryptedArchive").Select(archive => (IEncryptedArchive)new EncryptedArchive(
                            Path.Combine(root, archive.Attribute("SourcePath").Value),
                            Path.Combine(root, archive.Attribute("TargetFolderPath").Value),
                            (bool?)archive.Attribute("RequiredToStart") ?? false)).ToList())).ToList();
                    installationSets.Add(new InstallationSet(InstallationSetKind.CustomUserInstallationSet, root, products) { Release = (string)element.Attribute("Release") });
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "Found installation set '" + root + "'.", "Initialize");
                }
            }
            catch (Exception e)
            {
                installationSets.Clear();
                throw new SessionManagerException("The installation sets could not be read from '" + path + "'.", e);
            }
        }
    }
}
