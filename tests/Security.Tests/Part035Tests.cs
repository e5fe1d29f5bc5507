/*
 * Checks that the logger's file output starts with a header line naming the process, and that
 * after LogFilePath is moved to a fresh temp file, lines from this logger and from a second new
 * logger both land there. Writes arrive asynchronously, so each expectation polls the file through
 * WaitForLine before asserting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using InstallationManager.Logging;
using Xunit;

namespace Security.Tests
{
    public class Part035Tests
    {
        // The file target writes asynchronously: wait (bounded) for a matching line.
        private static bool WaitForLine(string path, Func<string, bool> match)
        {
            // 100 polls with a 100 ms sleep bound the wait to roughly ten seconds before the
            // method gives up with false.
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(path))
                {
                    // Shared ReadWrite and Delete access lets the test read the file while the
                    // logger still holds it open for writing.
                    using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                    {
                        // Splitting on '\n' alone can leave a trailing '\r' on each line, so
                        // callers match with Contains and StartsWith rather than whole-line
                        // equality.
                        if (reader.ReadToEnd().Split('\n').Any(match))
                        {
                            return true;
                        }
                    }
                }
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void LogLinesLandInTheLogFileAfterTheHeader()
        {
            // The trailing space stops a process id such as 12 from matching a line written for
            // 123.
            string procId = "ProcID=" + Process.GetCurrentProcess().Id + " ";
            var logger = new NLogLogger();
            Assert.True(WaitForLine(logger.LogFilePath, l => l.Contains(procId) && l.Contains("Type=Info   ") && l.Contains("Message=LogFileInfo: ")));

            string path = Path.Combine(Path.GetTempPath(), "Part035-" + Guid.NewGuid().ToString("N") + ".log");
            // The header has already been seen in the old file before the path changes, so the new
            // file is expected to lack one.
            logger.LogFilePath = path;
            string marker = Guid.NewGuid().ToString("N");
            logger.LogInfo("hello " + marker);
            logger.LogUserResponse("Q " + marker, true, "Yes");
            new NLogLogger().LogInfo("second " + marker);

            Assert.True(WaitForLine(path, l => l.StartsWith("<LogItem>") && l.Contains("Message=hello " + marker)));
            // A user response is expected under Type=Error, with the answer appended after ".
            // UserResponse: ".
            Assert.True(WaitForLine(path, l => l.Contains("Type=Error  ") && l.Contains("Message=Q " + marker + ". UserResponse: Yes")));
            Assert.True(WaitForLine(path, l => l.Contains("Message=second " + marker)));
            // The second logger shares the target and writes no second header.
            Assert.DoesNotContain("LogFileInfo", File.ReadAllText(path));
        }
    }
}
