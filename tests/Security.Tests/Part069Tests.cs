/*
 * Tests product information read from installation sets. UseSetList writes a set list into a new
 * temporary folder and points the program-data environment variable at it.
 * ProductInformation.Initialize either reads that file or takes a session manager object directly.
 * GetProducts and GetEncryptedArchives then find a set by its root directory and a product by its
 * name, and they report installed, extracted, required-to-start and in-sync states for each
 * archive. The private classes implement the session manager interfaces with plain properties so a
 * test can set archive states directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using torneTec.DsMint.ProductInformationProvider;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;
using Xunit;

namespace Security.Tests
{
    public class Part069Tests
    {
        // Points the session manager's data folder at a new folder holding the given set list.
        private static string UseSetList(string sets)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Part069-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "pd", "CustomInstallationSets"));
            File.WriteAllText(Path.Combine(dir, "pd", "CustomInstallationSets", "CustomInstallationSets.xml"),
                "<CustomInstallationSets>" + sets + "</CustomInstallationSets>");
            // The variable is process-wide and stays set for any later test in the process.
            Environment.SetEnvironmentVariable("TORNETEC_PROGRAMDATA", Path.Combine(dir, "pd"));
            return dir;
        }

        [Fact]
        public void ProductsAndArchivesOfAnInstallationSet()
        {
            string root = Path.Combine(Path.GetTempPath(), "Part069-set-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Archives"));
            Directory.CreateDirectory(Path.Combine(root, "Extracted", "P1"));
            File.WriteAllText(Path.Combine(root, "Archives", "P1.arc"), "x");
            File.WriteAllText(Path.Combine(root, "Extracted", "P1", "file.txt"), "x");
            // The root holds only P1.arc and the extracted P1 folder. P1b has neither, so the two
            // archives report different states.
            UseSetList("<CustomInstallationSet InstallationRoot=\"" + root + "\">" +
                "<Product UniqueName=\"P1\"><EncryptedArchive SourcePath=\"Archives/P1.arc\" TargetFolderPath=\"Extracted/P1\" RequiredToStart=\"true\"/>" +
                "<EncryptedArchive SourcePath=\"Archives/P1b.arc\" TargetFolderPath=\"Extracted/P1b\"/></Product>" +
                "<Product UniqueName=\"P2\"/></CustomInstallationSet>");

            var info = new ProductInformation();
            info.Initialize(out bool success, out string message);
            Assert.True(success, message);

            // An upper-cased root still finds the set, so root directories are compared without
            // regard to case.
            info.GetProducts(root.ToUpperInvariant(), out string[] names, out message);
            Assert.Equal(new[] { "P1", "P2" }, names);
            Assert.Equal(string.Empty, message);

            // Lower-case "p1" finds P1, and each archive's source path is the set root combined
            // with its relative path.
            info.GetEncryptedArchives(root, "p1", out List<ProductArchive> archives, out message);
            Assert.Equal(2, archives.Count);
            Assert.Equal(Path.Combine(root, "Archives/P1.arc"), archives[0].SourcePath);
            Assert.True(archives[0].IsInstalled && archives[0].IsExtracted && archives[0].RequiredToStart);
            // No licence activates the product here, so it is never in sync.
            Assert.False(archives[0].IsInSync);
            // An archive without the RequiredToStart attribute reports false.
            Assert.False(archives[1].IsInstalled || archives[1].IsExtracted || archives[1].RequiredToStart);

            // An unknown root gives an empty list and a message, not an exception.
            info.GetProducts("/no/such/root", out names, out message);
            Assert.Empty(names);
            Assert.Equal("No installation set found in root directory '/no/such/root'.", message);
        }

        [Fact]
        public void BrokenSetListFailsInitialize()
        {
            // A set element without its root attribute makes Initialize fail, and the message
            // names the set list file.
            UseSetList("<CustomInstallationSet/>");
            var info = new ProductInformation();
            info.Initialize(out bool success, out string message);
            Assert.False(success);
            Assert.Contains("CustomInstallationSets.xml", message);
        }

        private class Archive : IEncryptedArchive
        {
            public string SourcePath { get; set; }
            public string TargetFolderPath { get; set; }
            public EncryptedArchiveState State { get; set; }
        }

        private class Product : IProduct
        {
            public string UniqueName { get; set; }
            public IEnumerable<IEncryptedArchive> EncryptedArchives { get; set; }
            public bool DependsOnMatlab { get; set; }
        }

        private class Set : IInstallationSet
        {
            public string RootDirectory { get; set; }
            public InstallationSetKind Type { get; set; }
            public IEnumerable<IProduct> Products { get; set; }
            public string DisplayName { get; set; }
            public string GUID { get; set; }
            public bool IsActive { get; set; }
            public IEnumerable<string> LicenseFilePaths { get; set; }
        }

        private class Manager : ISessionManager
        {
            public void Initialize() { }
            public IEnumerable<IInstallationSet> InstallationSets { get; set; }
        }

        [Fact]
        public void InSyncOnlyWithActivatedInstalledAndExtracted()
        {
            const EncryptedArchiveState all = EncryptedArchiveState.ProductIsActivated | EncryptedArchiveState.ProductIsInstalled | EncryptedArchiveState.ProductIsExtracted;
            var manager = new Manager
            {
                InstallationSets = new[] { new Set { RootDirectory = "/r", Products = new[] { new Product { UniqueName = "P", EncryptedArchives = new[] {
                    new Archive { State = all }, new Archive { State = all & ~EncryptedArchiveState.ProductIsActivated } } } } } }
            };
            var info = new ProductInformation();
            // This overload takes the manager directly and reads no set list file.
            info.Initialize(manager, out bool success, out string message);
            info.GetEncryptedArchives("/r", "P", out List<ProductArchive> archives, out message);
            // The first archive has all three flags and is in sync. The second lacks only
            // activation and is not, so being in sync needs activation as well as installed and
            // extracted.
            Assert.True(archives[0].IsInSync);
            Assert.False(archives[1].IsInSync);
        }
    }
}
