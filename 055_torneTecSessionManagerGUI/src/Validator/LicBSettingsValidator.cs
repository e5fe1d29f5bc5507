using System.Linq;
using System.Text.RegularExpressions;

namespace torneTec.SessionManagerGUI.Validator
{
    /// <summary>
    /// Checks the licence borrowing server settings the administrator enters.
    /// </summary>
    internal static class LicBSettingsValidator
    {
        /// <summary>
        /// The reason the settings are refused, or null if they may be saved.
        /// </summary>
        internal static string Verify(string serverAddress, string serverPort, string mail, string warningDays)
        {
            int port, days;
            if (string.IsNullOrWhiteSpace(serverAddress) || serverAddress.Any(char.IsWhiteSpace))
            {
                return "The server name must not be empty or contain blanks.";
            }
            if (!int.TryParse(serverPort, out port) || port < 1 || port > 65535)
            {
                return "The port must be a number from 1 to 65535.";
            }
            if (!string.IsNullOrEmpty(mail) && !Regex.IsMatch(mail, @"^[^@\s]+@[^@\s]+$"))
            {
                return "The mail address is not valid.";
            }
            if (!int.TryParse(warningDays, out days) || days < 0)
            {
                return "The warning period must be a number of days (0 or more).";
            }
            return null;
        }
    }
}
