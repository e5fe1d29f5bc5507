/*
 * Handles licence borrowing through two channels. The first is a native back end, reached by
 * ordinal entry points and used in each call as a create, initialize, query and destroy sequence.
 * The second is lmutil.exe, run as a hidden child process whose standard output is parsed line by
 * line. Error and LastErrorCode hold the most recent failure. Borrowing is an ordinary
 * availability check made while LM_BORROW is set for this process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicBServerAccessor
{
    /// <summary>
    /// Borrows and returns network licences of the licence borrowing server. Availability and
    /// borrowing are checked out through the network-licence back end CmnDSNLBackendx86.dll
    /// (borrowing sets LM_BORROW for the checkout); return, local borrow state and server usage
    /// run the licence utility lmutil.exe of AppDirLicUtil.
    /// </summary>
    internal class LicBorrowLifeAccessor : IDisposable
    {
        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#1", CharSet = CharSet.Unicode)]
        private static extern int CreateNLObject();

        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#2", CharSet = CharSet.Unicode)]
        private static extern bool DestroyNLObject(int lCookie);

        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#3", CharSet = CharSet.Ansi)]
        private static extern bool InitializeNLObject(int lCookie, string sName, string sVersion, int iUnused, string sLocation, int iUnused2);

        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#6", CharSet = CharSet.Unicode)]
        private static extern int NLObjectProbablyValid(int lCookie);

        [DllImport("CmnDSNLBackendx86.dll", EntryPoint = "#8", CharSet = CharSet.Unicode)]
        private static extern IntPtr NLObjectLastError(int lCookie);

        internal class LicenseConfig
        {
            internal string Name;
            internal string Version;
            internal int Count;
            internal string FlexError;
            internal int ErrorCode;
        }

        internal class BorrowInfo
        {
            internal string LicenseName;
            internal DateTime StartDate;
            internal DateTime EndDate;
        }

        internal class UserConfig
        {
            internal string UserName;
            internal string Host;
            internal string LicenseName;
            internal DateTime StartDate;
            internal DateTime EndDate;
            internal string FlexError;
        }

        /// <summary>
        /// Overwritten by each failing call and left unchanged by a successful one, so it may still
        /// describe an earlier failure.
        /// </summary>
        internal string Error { get; private set; } = string.Empty;

        internal int LastErrorCode { get; private set; }

        /// <summary>
        /// Becomes true once an IsAvailable call returns -96; nothing in the class sets it back to
        /// false.
        /// </summary>
        internal bool IsErrorLicenseServerDown { get; private set; }

        internal bool IsErrorCannotConnectLicenseServer { get; private set; }

        /// <summary>
        /// True when the back end is installed in AppDirBin and loads.
        /// </summary>
        internal bool Initialize()
        {
            try
            {
                // A missing file returns false with code -1 before any native call is made.
                if (!File.Exists(Path.Combine(ApplicationState.Instance.AppDirBin, "CmnDSNLBackendx86.dll")))
                {
                    Error = "CmnDSNLBackendx86.dll is not installed.";
                    LastErrorCode = -1;
                    return false;
                }
                // A throwaway object is created and destroyed only to show that the library loads
                // and returns a non-zero cookie. A load or entry point failure throws and is
                // handled by the catch.
                int cookie = CreateNLObject();
                DestroyNLObject(cookie);
                return cookie != 0;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("LicBorrowLifeAccessor: loading the back end failed.", ex, true);
                Error = ex.Message;
                LastErrorCode = -1;
                return false;
            }
        }

        /// <summary>
        /// Checks a licence out of the server named in the licence file; 0 or the back end's error code.
        /// </summary>
        internal int IsAvailable(string name, string version, string location)
        {
            int cookie = CreateNLObject();
            try
            {
                InitializeNLObject(cookie, name, version, 0, location, 0);
                // Zero means the checkout succeeded; any other value is returned unchanged as the
                // error code.
                int result = NLObjectProbablyValid(cookie);
                if (result != 0)
                {
                    // The back end's error text is read as an ANSI string and copied into a
                    // managed string before finally destroys the object.
                    Error = Marshal.PtrToStringAnsi(NLObjectLastError(cookie));
                    LastErrorCode = result;
                    // The |= operator keeps a flag once it is set. For example, a -15 followed
                    // later by a -96 leaves both flags true.
                    IsErrorCannotConnectLicenseServer |= result == -15;
                    IsErrorLicenseServerDown |= result == -96;
                }
                return result;
            }
            finally
            {
                // Runs even when a native call throws, so each created object is destroyed.
                DestroyNLObject(cookie);
            }
        }

        internal LicenseConfig GetLicenseInfo(string name, string version, string location)
        {
            int result = IsAvailable(name, version, location);
            // Count is 1 on success. On failure it is LicenseBorrowingServer.DateTimeInvalid, and
            // FlexError and ErrorCode carry the text and code of the failed check.
            return new LicenseConfig { Name = name, Version = version, Count = result == 0 ? 1 : LicenseBorrowing.LicenseBorrowingServer.DateTimeInvalid, FlexError = result == 0 ? string.Empty : Error, ErrorCode = result };
        }

        /// <summary>
        /// Borrows the licence until the given date (FlexNet date format).
        /// </summary>
        internal bool BorrowLicenseObject(string name, string version, string location, string until)
        {
            // The previous value is kept so finally can restore it; restoring null removes the
            // variable. This limits the borrow request to this single check.
            string old = Environment.GetEnvironmentVariable("LM_BORROW");
            // The value is today's date as dd-mmm-yyyy with the invariant month abbreviation in
            // lower case, then a fixed tag, then the until text, joined by colons.
            Environment.SetEnvironmentVariable("LM_BORROW", DateTime.Today.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToLowerInvariant() + ":torneTec:" + until);
            try
            {
                return IsAvailable(name, version, location) == 0;
            }
            finally
            {
                Environment.SetEnvironmentVariable("LM_BORROW", old);
            }
        }

        internal int ReturnBorrowedLicense(string name, string version, string location)
        {
            string output;
            // location is quoted so a path with spaces passes as one argument; name is passed
            // without quotes.
            int exitCode = RunLmUtil("lmborrow -return -c \"" + location + "\" " + name, out output);
            if (exitCode != 0)
            {
                // On a non-zero exit, the tool's whole standard output becomes the error text.
                Error = output;
                LastErrorCode = exitCode;
            }
            return exitCode;
        }

        /// <summary>
        /// The licences borrowed to this machine ("lmborrow -status": name, start and end date per line).
        /// </summary>
        internal List<BorrowInfo> GetLocalBorrowingState()
        {
            var result = new List<BorrowInfo>();
            string output;
            // Any non-zero exit, including -1 when lmutil.exe is missing, gives an empty list.
            if (RunLmUtil("lmborrow -status", out output) == 0)
            {
                foreach (string line in output.Split('\n'))
                {
                    string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    DateTime start, end;
                    // Only lines whose last two tokens parse as dates in the current culture are
                    // kept, and their first token is taken as the licence name. Headers and other
                    // lines are skipped.
                    if (parts.Length >= 3 && DateTime.TryParse(parts[parts.Length - 2], out start) && DateTime.TryParse(parts[parts.Length - 1], out end))
                    {
                        result.Add(new BorrowInfo { LicenseName = parts[0], StartDate = start, EndDate = end });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Who uses which licence of the server ("lmstat -a": "user host licence start end" per line).
        /// </summary>
        internal List<UserConfig> GetOverallUsageUsingLmstat(string location)
        {
            var result = new List<UserConfig>();
            string output;
            if (RunLmUtil("lmstat -a -c \"" + location + "\"", out output) == 0)
            {
                foreach (string line in output.Split('\n'))
                {
                    string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    DateTime start, end;
                    // Only lines with exactly five tokens and dates in the fourth and fifth
                    // positions count, for example "user1 host1 feat <start> <end>". FlexError is
                    // always empty.
                    if (parts.Length == 5 && DateTime.TryParse(parts[3], out start) && DateTime.TryParse(parts[4], out end))
                    {
                        result.Add(new UserConfig { UserName = parts[0], Host = parts[1], LicenseName = parts[2], StartDate = start, EndDate = end, FlexError = string.Empty });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Each call destroys its own back end object, so there is nothing left here to release.
        /// </summary>
        public void Dispose()
        {
        }

        private int RunLmUtil(string arguments, out string output)
        {
            string tool = Path.Combine(ApplicationState.Instance.AppDirLicUtil, "lmutil.exe");
            if (!File.Exists(tool))
            {
                output = "lmutil.exe is not installed.";
                return -1;
            }
            // Only standard output is redirected. It is read to the end before WaitForExit, which
            // keeps the child from blocking on a full pipe.
            var startInfo = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
            using (Process process = Process.Start(startInfo))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
