/*
 * Counts the installations under the machine's installations registry key whose product subkey
 * holds the given major.minor Version, logs that count and reports whether it is at most one.
 */
using Microsoft.Win32;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;

namespace torneTec.Common.Help.HelpAbsLayerHelper
{
    /// <summary>
    /// Looks at the installations on this machine. Each subkey of HKLM\SOFTWARE\torneTec\Installations
    /// is one installation; its subkey "Products\&lt;name&gt;" holds the installed "Version" as "major.minor".
    /// </summary>
    public static class PathHelper
    {
        private const string InstallationsKey = @"SOFTWARE\torneTec\Installations";

        public static bool IsProductWithVersionUniqueAccrossInstallations(ILogger logger, string productUniqueId,
            int major, int minor)
        {
            var version = major + "." + minor;
            var found = 0;

            using (var installations = Registry.LocalMachine.OpenSubKey(InstallationsKey))
            {
                // A missing installations key gives no subkeys, so the count stays 0 and the
                // result is true.
                foreach (var installation in installations?.GetSubKeyNames() ?? new string[0])
                {
                    using (var product = installations.OpenSubKey(installation + @"\Products\" + productUniqueId))
                    {
                        // The match is exact text: for 2 and 5 only "2.5" counts, and a missing
                        // product key or non-string value gives null, which never matches.
                        if (version == product?.GetValue("Version") as string)
                        {
                            found++;
                        }
                    }
                }
            }

            logger.Log($"{productUniqueId} {version} is installed {found} time(s).", MessageType.Info);
            return found <= 1;
        }
    }
}
