/*
 * Checks the licence expiration scan and the logging of the user notification program. The first
 * test runs the scan and expects neither warning flag to be set. The second test starts the
 * notification executable under mono as a separate process with its own temporary folder. It polls
 * the log file for a known line and kills the process at the end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using InstallationManager.UserNotification;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Shares a named collection with other tests on licence alert settings, so those tests never
    /// run in parallel with these.
    /// </summary>
    [Collection("LicenceAlertSettings")]
    public class Part058Tests : IClassFixture<X11Display>
    {
        [Fact]
        public void LicenceScanWithoutContainersFindsNothingToWarnAbout()
        {
            LicenseExpirationInfo.Initialize();
            Assert.False(LicenseExpirationInfo.WarnNotificationgRequired);
            Assert.False(LicenseExpirationInfo.MaintenanceEndInfoRequired);
        }

        /// <summary>The notifier's start installs the NLog logger: its log lines are NLog's items.</summary>
        [Fact]
        public void TheNotifierLogsThroughNLog()
        {
            string temp = Path.Combine(Path.GetTempPath(), "Part058-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            // UseShellExecute must be false so that the environment variables set on the start
            // info reach the child process.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "058_InstallationManagerUserNotificat.exe") + "\"") { UseShellExecute = false };
            // TMPDIR points the child's temporary path at the new folder, and the log path below
            // is built under that folder.
            start.EnvironmentVariables["TMPDIR"] = temp;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            string log = Path.Combine(temp, "torneTec", "SessionManager", "SessionManager.log");
            bool found = false;
            using (Process notifier = Process.Start(start))
            {
                try
                {
                    // Polls every 100 ms for up to 200 rounds, about 20 seconds in all, and stops
                    // as soon as the line is found.
                    for (int wait = 0; wait < 200 && !found; wait++)
                    {
                        Thread.Sleep(100);
                        if (File.Exists(log))
                        {
                            // FileShare.ReadWrite lets the log be read while the running notifier
                            // still has it open.
                            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                            {
                                // A line counts only if it starts with the LogItem tag and also
                                // carries the constructor's end message.
                                found = reader.ReadToEnd().Split('\n').Any(l => l.StartsWith("<LogItem>") && l.Contains("CustomApplicationContext..ctor: End."));
                            }
                        }
                    }
                }
                finally
                {
                    // The kill sits in finally, so the process never outlives the test, even when
                    // reading the log throws.
                    notifier.Kill();
                }
            }
            Assert.True(found);
        }
    }
}
