using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.ViewModels;
using torneTec.SessionManager;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace torneTec.InstallationManager.Licensing.Misc
{
  /// <summary>
  /// Some extension methods.
  /// </summary>
  internal static class ExtensionMethods
  {

    /// <summary>
    /// Extension method for <see cref="LicenseViewModel"/> list that returns a text list seperated by the <see cref="CultureInfo" /> language dependent list seperator.
    /// </summary>
    /// <param name="value">The current <see cref="LicenseViewModel"/> list.</param>
    /// <returns>The list seperator separated ticket IDs or empty string if the current found <see cref="LicenseViewModel"/> list is empty or an exception is thrown.</returns>
    internal static string GetCsvSeparatedTicketIds(this List<LicenseViewModel> value)
    {
      try
      {
        StringBuilder builder = new StringBuilder();
        // A null list throws here, and the catch then returns an empty string.
        foreach (LicenseViewModel license in value)
        {
          builder.Append(license.TicketIdentification);
          builder.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
        }
        // TrimEnd removes every trailing character found in the separator, not just one separator.
        // For "A;B;" with ";" this gives "A;B".
        return builder.ToString().TrimEnd(CultureInfo.CurrentCulture.TextInfo.ListSeparator.ToCharArray());
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(List<LicenseViewModel>), true, "Method will return an empty string.", ex, "GetCsvSeparatedTicketIds");
      }
      return string.Empty;
    }

    /// <summary>
    /// Extension method for <see cref="string"/> that returns a list of ticket identifications.
    /// </summary>
    /// <param name="value">The current string.</param>
    /// <returns>The list of filtered out ticket IDs or null if no ticket ID is found in the current string or an exception is thrown.</returns>
    internal static List<string> CsvSeparatedToList(this string value)
    {
      try
      {
        // The whole entry must be five groups of five ASCII letters or digits joined by hyphens,
        // with nothing before or after.
        Regex pattern = new Regex("^[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}$");
        // Every character of the list separator splits on its own. Entries keep any surrounding
        // spaces, so with separator "," the text "A, B" yields " B", which fails the anchored
        // pattern and is dropped.
        List<string> licenses = new List<string>(value.Split(CultureInfo.CurrentCulture.TextInfo.ListSeparator.ToCharArray()));
        // Walks backwards so RemoveAt never shifts an entry that has not been checked yet.
        for (int i = licenses.Count - 1; i >= 0; i--)
        {
          string ticket = licenses[i];
          if (!pattern.IsMatch(ticket))
          {
            licenses.RemoveAt(i);
          }
        }
        // When nothing matches, this returns null rather than an empty list, so callers must check
        // for null.
        if (licenses.Count > 0)
        {
          return licenses;
        }
      }     
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(string), true, "Method will return an empty string.", ex, "CsvSeparatedToList");
      }
      return null;
    }

    /// <summary>
    /// Extension method for <see cref="WibuBox"/> that returns the <see cref="WibuBox.LicenseId"/> as string in hex format like [DEC] ([HEX]).
    /// </summary>
    /// <param name="wibuBox">The current <see cref="WibuBox"/>.</param>
    /// <returns>The string in hex format or empty string if an exception is thrown.</returns>
    internal static string GetLicenseIdAsString(this WibuBox wibuBox)
    {
      try
      {
        // "X" gives uppercase hex with no padding, so 255 becomes "255 (0xFF)".
        string licenseIdInHex = wibuBox.LicenseId.ToString("X");
        return wibuBox.LicenseId.ToString() + " (0x" + licenseIdInHex + ")";
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(WibuBox), true, "Property will return an empty string.", ex, "GetLicenseIdAsString");
      }
      return string.Empty;
    }

  }
}
