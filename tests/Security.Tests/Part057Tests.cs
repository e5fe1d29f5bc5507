/*
 * Tests the installation manager's view models, whose services are supplied through a
 * CommonServiceLocator provider. ShellServices maps each service type to one instance and installs
 * itself as the global locator, so every call to Install replaces the locator set by an earlier
 * test. Because the tests share that static state, the collection definition turns off parallel
 * runs for them. StatusBar counts how often it is cleared. The tests cover the rows read from a
 * custom installation sets file, the tab's activation events, and the resetting of column
 * visibility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using Prism.Events;
using torneTec.InstallationManager.Core.ViewModels;
using torneTec.InstallationManager.Events;
using torneTec.InstallationManager.Interfaces;
using torneTec.SessionManager;
using torneTec.SessionManagerInterfaces;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The shell's services as the installation manager's bootstrapper would register them.
    /// </summary>
    internal class ShellServices : ServiceLocatorImplBase
    {
        public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        /// <summary>
        /// A lookup of an unregistered type throws KeyNotFoundException from the dictionary. The
        /// key argument is ignored.
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key) => Services[serviceType];

        /// <summary>
        /// Gives only the one instance registered for the type.
        /// </summary>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new[] { Services[serviceType] };

        public static ShellServices Install()
        {
            var services = new ShellServices();
            // The locator provider is process-wide, so the most recent Install wins.
            ServiceLocator.SetLocatorProvider(() => services);
            return services;
        }
    }

    internal class StatusBar : IStatusBar
    {
        public string Info { get; set; }
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// Counts the calls to Clear, so a test can check that leaving the tab cleared the status
        /// bar exactly once.
        /// </summary>
        public int Cleared;
        public void Clear() { Cleared++; Info = null; }
    }

    /// <summary>
    /// Tests in this collection never run in parallel with one another. They set the global service
    /// locator and an environment variable.
    /// </summary>
    [CollectionDefinition("InstallationManagerShell", DisableParallelization = true)]
    public class InstallationManagerShellCollection
    {
    }

    [Collection("InstallationManagerShell")]
    public class Part057Tests
    {
        // The overview view model itself holds a WPF ListCollectionView, which Mono cannot load;
        // its rows come from the base it derives from, which this stands for.
        private class Overview : InstallationsBaseViewModel
        {
            /// <summary>
            /// Overridden to do nothing; only the rows are under test here.
            /// </summary>
            protected override void WriteToStatusBar() { }
            /// <summary>
            /// Copies the base's inner collection into a new list each time the property is read.
            /// </summary>
            public List<InstallationViewModel> Rows => InnerCollection.ToList();
        }

        [Fact]
        public void InstallationsOfTheSetsAreListedInactiveWithoutLicence()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Part057-" + Guid.NewGuid().ToString("N"));
            // Set a gets an archive and its extracted folder for product P1, while set b has no
            // products. The XML lists a before b, and that is the row order the asserts expect.
            string a = Path.Combine(dir, "a"), b = Path.Combine(dir, "b");
            Directory.CreateDirectory(Path.Combine(dir, "pd", "CustomInstallationSets"));
            Directory.CreateDirectory(Path.Combine(a, "Extracted", "P1"));
            File.WriteAllText(Path.Combine(a, "P1.arc"), "x");
            File.WriteAllText(Path.Combine(a, "Extracted", "P1", "f.txt"), "x");
            File.WriteAllText(Path.Combine(dir, "pd", "CustomInstallationSets", "CustomInstallationSets.xml"),
                "<CustomInstallationSets><CustomInstallationSet InstallationRoot=\"" + a + "\" Release=\"2017-A\">" +
                "<Product UniqueName=\"P1\"><EncryptedArchive SourcePath=\"P1.arc\" TargetFolderPath=\"Extracted/P1\"/></Product></CustomInstallationSet>" +
                "<CustomInstallationSet InstallationRoot=\"" + b + "\" Release=\"2016-B\"/></CustomInstallationSets>");
            var server = new InstallationSetServer();
            // The variable names the folder that holds CustomInstallationSets, and it is set
            // before Initialize is called.
            Environment.SetEnvironmentVariable("TORNETEC_PROGRAMDATA", Path.Combine(dir, "pd"));
            server.Initialize();
            // The server is registered as the ISessionManager service before the Overview view
            // model is created.
            ShellServices.Install().Services[typeof(ISessionManager)] = server;

            List<InstallationViewModel> rows = new Overview().Rows;

            Assert.Equal(new[] { a, b }, rows.Select(row => row.Path));
            Assert.Equal(new[] { "2017-A", "2016-B" }, rows.Select(row => row.Release));
            Assert.Equal("CustomUserInstallationSet", rows[0].Type);
            // P1 is installed and extracted, but activating it needs its licence: none is granted.
            Assert.False(rows[0].Active);
            // The attempt to activate does not change the row: it stays Inactive.
            rows[0].ActivateIfPossible();
            Assert.Equal("Inactive", rows[0].State);
            // A set without products has nothing left to activate.
            Assert.True(rows[1].Active);
        }

        [Fact]
        public void ActivatingTheTabPublishesItsRegionAndLeavingItClearsTheStatusBar()
        {
            ShellServices services = ShellServices.Install();
            var statusBar = new StatusBar { Info = "x" };
            var events = new EventAggregator();
            services.Services[typeof(IStatusBar)] = statusBar;
            services.Services[typeof(IEventAggregator)] = events;
            var published = new List<string>();
            events.GetEvent<ParentRegionActivated>().Subscribe(published.Add);
            var tab = new InstallationsViewModel();
            int changed = 0;
            tab.IsActiveChanged += (sender, args) => changed++;

            // Activation publishes the region name once and leaves the status bar alone.
            tab.IsActive = true;
            Assert.Equal(new[] { "InstallationManager.MainView.Installations" }, published);
            Assert.Equal(0, statusBar.Cleared);

            // Deactivation clears the status bar once and sets Info to null. IsActiveChanged has
            // fired for both changes.
            tab.IsActive = false;
            Assert.Equal(1, statusBar.Cleared);
            Assert.Null(statusBar.Info);
            Assert.Equal(2, changed);
        }

        [Fact]
        public void ResetMakesEveryColumnVisibleAgain()
        {
            var visibility = new InstallationsVisisbilityViewModel();
            // Two columns are hidden first, so the reset has something to undo. Afterwards all
            // five columns, in this order, are visible.
            visibility.Release.Value = false;
            visibility.Path.Value = false;

            Assert.True(visibility.ResetCommand.CanExecute(null));
            visibility.ResetCommand.Execute(null);

            Assert.Equal(new[] { "Type", "Version", "State", "Release", "Path" }, visibility.PropertyItems.Select(item => item.Name));
            Assert.All(visibility.PropertyItems, item => Assert.True(item.Value));
        }
    }
}
