/*
 * Writes user-facing text to standard output: the usage summary, the version details and single
 * lines passed in by Main. All output goes through WriteText, so each message ends with a line
 * break.
 */
using System;
using System.Text;

namespace torneTec.SessionManager.RepairPlugins
{
    internal static class ConsoleWriter
    {
        internal static void WriteUsage()
        {
            StringBuilder usage = new StringBuilder();
            usage.AppendLine();
            usage.AppendLine("SYNTAX:");
            usage.AppendLine("RepairPlugins [-Command:<command_arg>] [-Version] [-Help]");
            usage.AppendLine();
            usage.AppendLine("[-Command:<command_arg>]:");
            usage.AppendLine("    -Command:execute: Replaces the SessionManagerPlugin assemblies of those installations for which a corrected version is available.");
            usage.AppendLine("    -Command:info: Lists the paths of the SessionManagerPlugin assemblies which would be replaced by the execute command.");
            usage.AppendLine("[-Version]: Displays version information.");
            usage.AppendLine("[-Help]: Displays usage information.");
            usage.AppendLine();
            // These codes mirror the Success, SyntaxError and Error constants that Program.Main
            // returns.
            usage.AppendLine("RETURN VALUES:");
            usage.AppendLine("'0':    Success.");
            usage.AppendLine("'-1':   Syntax error.");
            usage.AppendLine("'-2':   Other errors.");

            // The built text already ends with a newline and WriteText adds another, so a blank
            // line follows the usage.
            ConsoleWriter.WriteText(usage.ToString());
        }

        internal static void WriteText(string text)
        {
            Console.WriteLine(text);
        }

        internal static void WriteVersionInfo()
        {
            ConsoleWriter.WriteText("RepairPlugins torneTec InstallationManager utility.");
            // Both values are read from the entry assembly's file version resource each time they
            // are accessed.
            ConsoleWriter.WriteText("Product version: " + Program.ProductVersion);
            ConsoleWriter.WriteText("File version: " + Program.FileVersion);
        }
    }
}
