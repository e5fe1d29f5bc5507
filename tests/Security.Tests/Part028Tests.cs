/*
 * Runs the RepairPlugins tool as a separate Mono process against a program-data folder built in a
 * temporary directory. The tests check its console output, its exit code and the plugin files it
 * leaves. MakeSets lays out two installation roots listed in a CustomInstallationSets.xml, one of
 * them holding a plugin file with file major version 1. Run starts the tool and passes it the
 * program-data path through an environment variable. The tests cover help and version output, the
 * info command, replacement with and without keeping the old file, logging to a file, command-line
 * errors and a set list the tool cannot use.
 */
using System;
using System.Diagnostics;
using System.IO;
using torneTec.SessionManagerInterfaces;
using Xunit;

namespace Security.Tests
{
    public class Part028Tests
    {
        // An installation root with an outdated (1.x) plugin, one without a plugin, both listed
        // in CustomInstallationSets.xml under a data folder of their own; broken adds an entry
        // without InstallationRoot.
        private static string MakeSets(out string outdatedPlugin, bool broken = false)
        {
            // A fresh GUID-named directory per call keeps tests from seeing each other's sets or
            // replaced files.
            string dir = Path.Combine(Path.GetTempPath(), "Part028-" + Guid.NewGuid().ToString("N"));
            string setA = Path.Combine(dir, "setA"), setB = Path.Combine(dir, "setB");
            outdatedPlugin = Path.Combine(setA, "InstallationSet", "SessionManagerPlugins", "SessionManagerPlugin.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(outdatedPlugin));
            Directory.CreateDirectory(setB);
            // The interface assembly serves as the outdated plugin; the tests rely on its file
            // major version being 1.
            File.Copy(typeof(ISessionManager).Assembly.Location, outdatedPlugin);
            Directory.CreateDirectory(Path.Combine(dir, "pd", "CustomInstallationSets"));
            // The set list sits under pd/CustomInstallationSets, and pd is the folder the method
            // returns as program data.
            File.WriteAllText(Path.Combine(dir, "pd", "CustomInstallationSets", "CustomInstallationSets.xml"),
                "<CustomInstallationSets><CustomInstallationSet InstallationRoot=\"" + setA + "\"/>" +
                "<CustomInstallationSet InstallationRoot=\"" + setB + "\"/>" +
                (broken ? "<CustomInstallationSet/>" : string.Empty) + "</CustomInstallationSets>");
            return Path.Combine(dir, "pd");
        }

        private static int Run(string programData, string args, out string output)
        {
            // The full path of RepairPlugins.exe, found next to the test assembly, is quoted so a
            // directory with spaces stays one argument to mono.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RepairPlugins.exe") + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Lets Mono map Windows-style paths, with backslashes and any letter case, onto the
            // file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Points the tool at the folder from MakeSets instead of the machine's own program
            // data.
            start.EnvironmentVariables["TORNETEC_PROGRAMDATA"] = programData;
            using (Process process = Process.Start(start))
            {
                // Standard output is read to its end before waiting, since a child blocked on a
                // full pipe would never exit.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The exit status arrives as an unsigned byte, so the cast restores negative
                // codes: 255 becomes -1 and 254 becomes -2.
                return (sbyte)process.ExitCode;
            }
        }

        [Fact]
        public void HelpAndVersionPrintUsageAndVersions()
        {
            Assert.Equal(0, Run(MakeSets(out _), "-Help -Version", out string output));
            Assert.Contains("RepairPlugins [-Command:<command_arg>] [-Version] [-Help]", output);
            Assert.Contains("File version: ", output);
        }

        [Fact]
        public void InfoListsOutdatedPluginsAndChangesNothing()
        {
            string programData = MakeSets(out string plugin);
            Assert.Equal(0, Run(programData, "-Command:info", out string output));
            Assert.Contains("No files will be replaced!", output);
            Assert.Contains(plugin, output);
            // Info must leave the plugin at major version 1.
            Assert.Equal(1, FileVersionInfo.GetVersionInfo(plugin).FileMajorPart);
        }

        [Fact]
        public void ExecuteReplacesOutdatedPluginsWithVersion2()
        {
            string programData = MakeSets(out string plugin);
            Assert.Equal(0, Run(programData, "-Command:execute", out string output));
            Assert.Contains("Processed file " + plugin, output);
            Assert.Equal("2.0.0.0", FileVersionInfo.GetVersionInfo(plugin).FileVersion);
            // Plain execute overwrites in place and leaves no .old copy behind.
            Assert.False(File.Exists(plugin + ".old"));
            // A second info run shows that the replaced file is no longer counted as outdated.
            Assert.Equal(0, Run(programData, "-Command:info", out output));
            Assert.Contains("There are no files to be replaced.", output);
        }

        [Fact]
        public void ExecuteCopyOriginalKeepsTheOldFile()
        {
            string programData = MakeSets(out string plugin);
            Assert.Equal(0, Run(programData, "-Command:executeCopyOriginal", out string output));
            Assert.Contains("Copied file to " + plugin + ".old", output);
            Assert.Equal(2, FileVersionInfo.GetVersionInfo(plugin).FileMajorPart);
            Assert.Equal(1, FileVersionInfo.GetVersionInfo(plugin + ".old").FileMajorPart);
        }

        [Fact]
        public void LogFilePathTakesTheLogOfTheRun()
        {
            string programData = MakeSets(out string plugin);
            string log = Path.Combine(programData, "logs", "repair.log");
            Assert.Equal(0, Run(programData, "-LogFilePath:" + log + " -Command:info", out string output));
            string text = File.ReadAllText(log);
            Assert.Contains("(Command:info): The following files would be replaced", text);
            Assert.Contains(plugin, text);

            // A log path under a plain file cannot be written: the run goes on as with a good path.
            Assert.Equal(0, Run(programData, "-LogFilePath:" + Path.Combine(log, "repair.log") + " -Command:info", out string unlogged));
            // The console output must match the first run exactly, so an unwritable log path
            // changes neither output nor exit code.
            Assert.Equal(output, unlogged);
        }

        [Fact]
        public void UnknownOptionAndSecondCommandAreSyntaxErrors()
        {
            string programData = MakeSets(out string plugin);
            Assert.Equal(-1, Run(programData, "-Bogus -Command:execute", out string output));
            Assert.Contains("Unknown command line option: '-Bogus'", output);
            Assert.Equal(-1, Run(programData, "-Command:info -Command:execute", out output));
            Assert.Contains("Failed parsing command line arguments.", output);
            // Neither failed parse touched the plugin.
            Assert.Equal(1, FileVersionInfo.GetVersionInfo(plugin).FileMajorPart);
        }

        [Fact]
        public void BrokenSetListModifiesNoPlugin()
        {
            string programData = MakeSets(out string plugin, broken: true);
            // The one entry without InstallationRoot makes the run end with -2 before any plugin
            // is replaced, including the valid set's.
            Assert.Equal(-2, Run(programData, "-Command:execute", out string output));
            Assert.Contains("An error occurred. Program will exit now.", output);
            Assert.Equal(1, FileVersionInfo.GetVersionInfo(plugin).FileMajorPart);
        }
    }
}
