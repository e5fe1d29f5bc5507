/*
 * Checks the session manager GUI's licence overview, borrowing and borrowing-settings validation
 * on a machine with no licence runtime, dongle or reachable licence server. Set and Manager are
 * minimal property holders that supply one installation set whose licence file is written to a
 * fresh temp folder. RuntimeLicenseViewModel.Table is static, so each test that reads licences
 * clears it before ReadToCache fills it from the manager's licence file paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.SessionManagerGUI;
using torneTec.SessionManagerGUI.Dongles;
using torneTec.SessionManagerGUI.LicenseBorrowing;
using torneTec.SessionManagerGUI.LicenseInfoView;
using torneTec.SessionManagerGUI.LicenseLifeAccessor;
using torneTec.SessionManagerGUI.Validator;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;
using Xunit;

namespace Security.Tests
{
    public class Part055Tests
    {
        /// <summary>
        /// Plain auto-properties, of which the tests set only RootDirectory, DisplayName and
        /// LicenseFilePaths.
        /// </summary>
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

        /// <summary>
        /// Initialize does nothing; only InstallationSets is read.
        /// </summary>
        private class Manager : ISessionManager
        {
            public void Initialize() { }
            public IEnumerable<IInstallationSet> InstallationSets { get; set; }
        }

        // Job 3: the licence overview and borrowing, with no licence runtime, dongle or licence server here.
        [Fact]
        public void LicenceOverviewAndBorrowingShowNoLicenceWithoutLicenceRuntime()
        {
            string root = Path.Combine(Path.GetTempPath(), "Part055-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            string lic = Path.Combine(root, "bin", "runtime.lic");
            // One file with two features, Sim and Net, which the assertions below look up by name.
            File.WriteAllText(lic, "FEATURE Sim torneTec 1.0 permanent uncounted HOSTID=WIBU=12345\nINCREMENT Net torneTec 2.0 permanent 5 HOSTID=ANY\n");
            var manager = new Manager { InstallationSets = new[] { new Set { RootDirectory = root, DisplayName = "Set1", LicenseFilePaths = new[] { lic } } } };

            RuntimeLicenseViewModel.Table.Clear();
            Assert.True(RuntimeLicenseViewModel.ReadToCache(manager));
            // With no dongle present, the computed dongle list stays empty.
            RuntimeLicenseViewModel.ComputeAvailableDongles();

            Assert.Empty(DongleContentProvider.Dongles);
            RuntimeLicenseViewModel dongleLicense = RuntimeLicenseViewModel.Table.Single(m => m.Name == "Sim");
            // Sim's dongle is reported missing with this info text, while Net's DongleAvailable is
            // left null.
            Assert.False(dongleLicense.DongleAvailable);
            Assert.Equal("WIBU execution key not found or invalid.", dongleLicense.Info);
            Assert.Null(RuntimeLicenseViewModel.Table.Single(m => m.Name == "Net").DongleAvailable);

            Assert.False(ApplicationState.Instance.IsConfiguredForLicenseBorrowing());
            // The borrowing server is still not valid after Initialize.
            LicenseBorrowingServer.Instance.Initialize(ApplicationState.Instance.LicenseBorrowingConfig);
            Assert.False(LicenseBorrowingServer.Instance.IsValid);
            // Borrowing fails with code -1 and a message naming the missing back-end library.
            Assert.False(LicenseBorrowingServer.Instance.BorrowLicense("Net", "2.0", false, null, DateTime.Today.AddDays(7), out string message, out int code));
            Assert.Contains("CmnDSNLBackendx86.dll is not installed.", message);
            Assert.Equal(-1, code);
            Assert.Empty(LicenseBorrowingServer.Instance.GetLocalBorrowingInfo());
        }

        // Job 4: with the network-licence back end installed, a licence server it cannot reach
        // (-15) leaves the licence unconfirmed and sets the "cannot connect" flag.
        [Fact]
        public void FlexNetCheckReportsUnreachableLicenceServer()
        {
            string root = Path.Combine(Path.GetTempPath(), "Part055-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string lic = Path.Combine(root, "net.lic");
            File.WriteAllText(lic, "INCREMENT Net torneTec 2.0 permanent 5 HOSTID=ANY\n");
            RuntimeLicenseViewModel.Table.Clear();
            RuntimeLicenseViewModel.ReadToCache(new Manager { InstallationSets = new[] { new Set { RootDirectory = root, DisplayName = "Set2", LicenseFilePaths = new[] { lic } } } });

            // An empty file with the back end's name goes into the application bin folder so it
            // counts as installed. The finally block deletes it again.
            Directory.CreateDirectory(ApplicationState.Instance.AppDirBin);
            string installed = Path.Combine(ApplicationState.Instance.AppDirBin, "CmnDSNLBackendx86.dll");
            File.WriteAllText(installed, string.Empty);
            try
            {
                using (var flexNet = new FlexNetLifeAccessor())
                {
                    // Initialised with the single licence read above.
                    flexNet.Initialize(RuntimeLicenseViewModel.Table.Single());
                    // IsAvailable returns null rather than false, and only the cannot-connect flag
                    // is set, not the server-down one.
                    Assert.Null(flexNet.IsAvailable());
                    Assert.True(flexNet.IsErrorCannotConnectLicenseServer);
                    Assert.False(flexNet.IsErrorLicenseServerDown);
                    Assert.Contains("Cannot connect to license server", flexNet.Error);
                }
            }
            finally
            {
                File.Delete(installed);
            }
        }

        // Job 3: the borrowing server settings the administrator enters are refused with the reason.
        [Fact]
        public void BorrowingServerSettingsAreValidated()
        {
            // Verify returns the refusal text, or null when the settings are accepted. Here an
            // empty server name and port 70000 are both refused.
            Assert.Equal("The server name must not be empty or contain blanks.", LicBSettingsValidator.Verify("", "27000", "", "14"));
            Assert.Equal("The port must be a number from 1 to 65535.", LicBSettingsValidator.Verify("srv", "70000", "", "14"));
            Assert.Null(LicBSettingsValidator.Verify("srv", "27000", "admin@localhost", "14"));
        }
    }
}
