/*
 * Tests the installation manager's licence pages with no licence runtime and no reachable licence
 * central. Background work runs synchronously through ImmediateBackgroundOperation, which the
 * constructor registers in the shell services before each test. The tests cover the container
 * overview refresh, the activation start page's navigation check and the ticket-id parser. The
 * parser test pins the current culture to invariant and restores it afterwards.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Prism.Regions;
using torneTec.InstallationManager;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.ViewModels;
using torneTec.SessionManager;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The shell's background operation service: runs the work at once, then its completion.
    /// </summary>
    internal class ImmediateBackgroundOperation : ILaunchBackgroundOperation
    {
        /// <summary>
        /// A shared instance, so a test can read LastResult of the most recent operation started
        /// through the shell.
        /// </summary>
        public static readonly ImmediateBackgroundOperation Instance = new ImmediateBackgroundOperation();

        public object LastResult;

        /// <summary>
        /// Runs doWork on the calling thread, then runWorkerCompleted with its result, no error and
        /// no cancellation. The description, flags and progressChanged are ignored, so nothing is
        /// still running when the call returns.
        /// </summary>
        public void StartOperation(string description, bool reportsProgress, bool supportsCancellation, DoWorkEventHandler doWork,
            ProgressChangedEventHandler progressChanged, RunWorkerCompletedEventHandler runWorkerCompleted, object argument)
        {
            var args = new DoWorkEventArgs(argument);
            doWork(this, args);
            // Kept so a test can inspect what the work produced.
            LastResult = args.Result;
            runWorkerCompleted(this, new RunWorkerCompletedEventArgs(args.Result, null, false));
        }
    }

    /// <summary>
    /// Tests that share this collection run one after another, not in parallel, over the same
    /// static shell services.
    /// </summary>
    [Collection("InstallationManagerShell")]
    public class Part047Tests
    {
        public Part047Tests()
        {
            // Registered before every test and replacing any other launcher, so each background
            // operation finishes before the tested call returns.
            ShellServices.Install().Services[typeof(ILaunchBackgroundOperation)] = ImmediateBackgroundOperation.Instance;
        }

        [Fact]
        public void WithoutLicenceRuntimeTheOverviewFindsNoContainers()
        {
            int changes = 0;
            // Counts property-change notifications raised during the refresh. The handler is
            // removed in finally so the singleton keeps no reference to this test.
            PropertyChangedEventHandler changed = (sender, args) => changes++;
            LicenseContainers.Instance.PropertyChanged += changed;
            try
            {
                LicenseContainers.Instance.RefreshAll(false);
            }
            finally
            {
                LicenseContainers.Instance.PropertyChanged -= changed;
            }

            // One refresh with nothing to find raises exactly one notification and marks both
            // local and LAN collection as done.
            Assert.Equal(1, changes);
            Assert.True(LicenseContainers.Instance.LocalContainersCollected);
            Assert.True(LicenseContainers.Instance.LanContainersCollected);
            Assert.Empty(LicenseContainers.Instance.AllContainers);
            Assert.Empty(LicenseContainers.Instance.LocalBorrowContainers);
        }

        [Fact]
        public void ActivationPagesAreRefusedWhileTheLicenceCentralIsUnreachable()
        {
            var scenario = new LicenseActivationStartupViewModel();
            bool? allowed = null;

            // Asks the startup page whether navigation to the ticket entry view may go ahead; the
            // callback records the answer.
            scenario.ConfirmNavigationRequest(new NavigationContext(null, new Uri("LicenseActivationEnterTicketsView", UriKind.Relative)), ok => allowed = ok);

            Assert.False(allowed);
            Assert.False(scenario.TornetecServerAvailable);
            Assert.Equal(0, scenario.State);
            // The check's result is an object array: slot 3 holds the call result, and slot 4 is
            // null when the connection fails.
            var check = (object[])ImmediateBackgroundOperation.Instance.LastResult;
            var result = (CallResult)check[3];
            Assert.Equal(CallResultType.InterfaceError, result.Type);
            Assert.Null(check[4]);
            // The combined message puts the given text first and the call result's message on the
            // next line.
            Assert.Equal("It is currently not possible to connect to the torneTec License Central. License administration is not possible." + Environment.NewLine + result.Message,
                CallResult.GenerateMessageString(result, "It is currently not possible to connect to the torneTec License Central. License administration is not possible.", false));
        }

        [Fact]
        public void OnlyWellFormedTicketIdsAreTaken()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Pinned to invariant culture so the parse does not depend on the machine's culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Input with no well-formed id gives null, not an empty list, and one bad
                // character spoils a whole id.
                Assert.Null("bad".CsvSeparatedToList());
                Assert.Null("ABCDE-12345-ABCDE-12345-ABCD!".CsvSeparatedToList());
                // Only the first entry survives: both "bad" and the entry after ", " are left out.
                Assert.Equal(new[] { "ABCDE-12345-ABCDE-12345-ABCDE" }, "ABCDE-12345-ABCDE-12345-ABCDE,bad, QWERT-12345-ABCDE-12345-ABCDE".CsvSeparatedToList());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
