/*
 * Records which MATLAB installations each installation set is integrated with, and which one it
 * prefers, in MatlabIntegration.xml: the private constructor loads the file once and Save rewrites
 * it whole after every change. The same object serves as the integration info and as the query,
 * since MatlabIntegrationInfo and CreateMatlabQuery both return it. CreateInstallService wraps a
 * MATLAB folder in a private MatlabInstallation that reads the disk on each call. Roots are
 * compared ignoring case, by Same for the pair list and by the preferred dictionary's comparer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.Common.Matlab;

namespace torneTec.SessionManager
{
    /// <summary>
    /// The MATLAB integration settings: which MATLAB installations each installation set is
    /// integrated into and which one it prefers.
    /// </summary>
    public interface IMatlabIntegrationInfo
    {
    }

    /// <summary>
    /// Answers which MATLAB installation belongs to an installation set.
    /// </summary>
    public interface IMatlabQuery
    {
        bool GetMatlabInstallationForClassicTornetecInstallation(string installationSetRoot, out string matlabRoot);
    }

    /// <summary>
    /// One MATLAB installation.
    /// </summary>
    public interface IInstallService
    {
        string MatlabRootFullPath { get; }

        string MatlabRelease { get; }

        bool IsNative64Bit { get; }

        bool VerifyMatlabInstallation();
    }

    /// <summary>
    /// Keeps the MATLAB integration settings in MatlabIntegration.xml under the program data folder:
    /// &lt;Integration InstallationSet="..." Matlab="..." Preferred="true|false"/&gt; elements.
    /// </summary>
    public class MatlabIntegrationManager : IMatlabIntegrationInfo, IMatlabQuery
    {
        private readonly InstallationSetServer server;
        /// <summary>
        /// Pairs of (installation set root, MATLAB root); one set may be integrated with several
        /// MATLAB installations, and the constructor adds each file element as read.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> integrated = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// At most one preferred MATLAB per set root; when the file marks several for one set, the
        /// last one read wins.
        /// </summary>
        private readonly Dictionary<string, string> preferred = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private MatlabIntegrationManager(InstallationSetServer server)
        {
            this.server = server;
            // Without the file the manager starts empty; malformed XML makes XElement.Load throw
            // out of the constructor.
            if (File.Exists(SettingsFile))
            {
                foreach (XElement element in XElement.Load(SettingsFile).Elements("Integration"))
                {
                    string set = (string)element.Attribute("InstallationSet");
                    string matlab = (string)element.Attribute("Matlab");
                    integrated.Add(new KeyValuePair<string, string>(set, matlab));
                    // A missing Preferred attribute casts to null, so only a value parsing as true
                    // marks the pair preferred; a value that is not a boolean makes the cast throw
                    // FormatException.
                    if ((bool?)element.Attribute("Preferred") == true)
                    {
                        preferred[set] = matlab;
                    }
                }
            }
        }

        /// <summary>
        /// Each call loads the file again, so two instances hold separate copies and the later Save
        /// overwrites the earlier one.
        /// </summary>
        public static MatlabIntegrationManager CreateInstance(InstallationSetServer server)
        {
            return new MatlabIntegrationManager(server);
        }

        private static string SettingsFile
        {
            get { return Path.Combine(Constants.ProgramDataTornetecFolder, "MatlabIntegration.xml"); }
        }

        public IMatlabIntegrationInfo MatlabIntegrationInfo
        {
            get { return this; }
        }

        public IMatlabQuery CreateMatlabQuery()
        {
            return this;
        }

        public IInstallService CreateInstallService(string matlabRoot)
        {
            return new MatlabInstallation(matlabRoot);
        }

        public bool GetMatlabInstallationForClassicTornetecInstallation(string installationSetRoot, out string matlabRoot)
        {
            // Takes the first matching pair in list order, not the preferred one; with pairs
            // (C:\A, M1) and (c:\a, M2) the query for C:\A gives M1, and with no match matlabRoot
            // is null and the result false.
            matlabRoot = integrated.Where(i => Same(i.Key, installationSetRoot)).Select(i => i.Value).FirstOrDefault();
            return matlabRoot != null;
        }

        public bool IsPreferredMatlabInstallation(string installationSetRoot, string matlabRoot)
        {
            string value;
            return preferred.TryGetValue(installationSetRoot, out value) && Same(value, matlabRoot);
        }

        public void SetPreferredMatlabInstallationAndSave(string installationSetRoot, string matlabRoot)
        {
            // The preferred entry is set before saving so the pair is written with
            // Preferred="true"; a set's earlier preferred MATLAB is replaced and its pair is then
            // saved as false.
            preferred[installationSetRoot] = matlabRoot;
            AddIntegratedAndSave(installationSetRoot, matlabRoot);
        }

        public bool IsIntegrated(string installationSetRoot, string matlabRoot)
        {
            return integrated.Any(i => Same(i.Key, installationSetRoot) && Same(i.Value, matlabRoot));
        }

        public void AddIntegratedAndSave(string installationSetRoot, string matlabRoot)
        {
            // Keeps a pair from being listed twice; Save runs even when nothing was added.
            if (!IsIntegrated(installationSetRoot, matlabRoot))
            {
                integrated.Add(new KeyValuePair<string, string>(installationSetRoot, matlabRoot));
            }
            Save();
        }

        public void ClearIntegratedAndSave(string installationSetRoot, string matlabRoot, bool clearPreferred)
        {
            // Removes every matching pair, whatever its letter case.
            integrated.RemoveAll(i => Same(i.Key, installationSetRoot) && Same(i.Value, matlabRoot));
            // Without clearPreferred the preferred entry stays in memory, but Save writes only
            // pairs still in integrated, so that entry is not written to the file.
            if (clearPreferred && IsPreferredMatlabInstallation(installationSetRoot, matlabRoot))
            {
                preferred.Remove(installationSetRoot);
            }
            Save();
        }

        /// <summary>
        /// No release list ships with the sets, so a MATLAB installation that verifies is supported,
        /// none officially.
        /// </summary>
        public MatlabVersionSupport GetMatlabVersionSupport(InstallationSet installationSet, IInstallService installService)
        {
            // The result depends only on whether the folder verifies as a MATLAB installation.
            return installService.VerifyMatlabInstallation() ? MatlabVersionSupport.Supported : MatlabVersionSupport.NotSupported;
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            // The Preferred attribute of each pair is computed from the preferred dictionary at
            // save time.
            new XElement("MatlabIntegrations", integrated.Select(i => new XElement("Integration",
                new XAttribute("InstallationSet", i.Key),
                new XAttribute("Matlab", i.Value),
                new XAttribute("Preferred", IsPreferredMatlabInstallation(i.Key, i.Value))))).Save(SettingsFile);
        }

        private static bool Same(string a, string b)
        {
            // Ordinal and ignoring case; two nulls compare as equal.
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A MATLAB installation folder: bin\matlab(.exe) marks it, VersionInfo.xml names its release.
        /// </summary>
        private class MatlabInstallation : IInstallService
        {
            public MatlabInstallation(string root)
            {
                MatlabRootFullPath = root;
            }

            public string MatlabRootFullPath { get; private set; }

            public string MatlabRelease
            {
                get
                {
                    string file = Path.Combine(MatlabRootFullPath, "VersionInfo.xml");
                    // A missing VersionInfo.xml gives an empty string, while a file whose root has
                    // no release child gives null.
                    return File.Exists(file) ? (string)XElement.Load(file).Element("release") : string.Empty;
                }
            }

            public bool IsNative64Bit
            {
                get { return Directory.Exists(Path.Combine(MatlabRootFullPath, "bin", "win64")); }
            }

            public bool VerifyMatlabInstallation()
            {
                // Accepts the Windows executable or an extensionless matlab file in bin.
                return File.Exists(Path.Combine(MatlabRootFullPath, "bin", "matlab.exe")) || File.Exists(Path.Combine(MatlabRootFullPath, "bin", "matlab"));
            }
        }
    }
}
