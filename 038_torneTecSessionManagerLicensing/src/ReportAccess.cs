/*
 * Writes licence and ticket lists to report files and reads ticket ids back from them. Both
 * generators turn their items into string rows that follow a column list and hand them to one
 * writer. The writer chooses CSV or XML from the path's extension, and the reader makes the same
 * choice. The reader finds ticket ids through the TicketId column name that both reports share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SessionManager.Licensing.Report
{
    /// <summary>
    /// Licence and ticket reports: an XML file, or a CSV file when the path ends with ".csv".
    /// Ticket ids are read back from either kind.
    /// </summary>
    internal static class ReportAccess
    {
        /// <summary>
        /// Shared by both reports and the reader, so either report can be read back; a file whose
        /// id column has another name yields no ids.
        /// </summary>
        private const string TicketIdColumn = "TicketId";

        internal static void GenerateLicenseReport(List<CmLicenseEntry> licenseEntries, string filePath)
        {
            // Row cells must follow this column order. Dates use the sortable "s" pattern
            // (yyyy-MM-ddTHH:mm:ss) and are left empty when they are not defined.
            string[] columns = { "Name", TicketIdColumn, "ProductCode", "CmContainer", "LicenseQuantity", "ExpirationTime", "MaintenancePeriodEnd" };
            WriteReport("LicenseReport", "License", columns, licenseEntries.Select(license => new[]
            {
                license.Text, license.TicketId, license.ProductCode.ToString(), license.Container != null ? license.Container.SerialNumber : string.Empty,
                license.LicenseQuantity.ToString(), license.ExpirationTimeDefined ? license.ExpirationTime.ToString("s") : string.Empty,
                license.MaintenancePeriodDefined ? license.MaintenancePeriodEnd.ToString("s") : string.Empty,
            }), filePath);
        }

        internal static void GenerateTicketReport(List<CmTicket> tickets, string filePath)
        {
            // A ticket without licences gets an empty ProductCode cell.
            string[] columns = { TicketIdColumn, "ProductCode", "CurrentCmContainer", "ConfirmationState" };
            WriteReport("TicketReport", "Ticket", columns, tickets.Select(ticket => new[]
            {
                ticket.Identification, ticket.MainLicense != null ? ticket.MainLicense.ProductCode.ToString() : string.Empty,
                ticket.GetCurrentContainerSerial(), ticket.GetConfirmationState().ToString(),
            }), filePath);
        }

        /// <summary>
        /// Reads the ticket ids of a report; false (with errorString) when the file holds none.
        /// </summary>
        internal static bool GetTicketsFromReport(string filePath, out List<string> ticketIdentifiers, out string errorString)
        {
            ticketIdentifiers = new List<string>();
            errorString = string.Empty;
            if (IsCsv(filePath))
            {
                string[] lines = File.ReadAllLines(filePath);
                // The header is the first line split at ';'. An empty file, or a header without
                // TicketId, gives -1.
                int column = lines.Length > 0 ? Array.IndexOf(lines[0].Split(';'), TicketIdColumn) : -1;
                if (column < 0)
                {
                    errorString = "The file '" + filePath + "' has no column '" + TicketIdColumn + "'.";
                    return false;
                }

                // Data rows too short to reach the column are skipped, and cells are taken exactly
                // as written because the writer adds no quoting.
                ticketIdentifiers.AddRange(lines.Skip(1).Select(line => line.Split(';')).Where(cells => cells.Length > column).Select(cells => cells[column]));
            }
            else
            {
                // Each child of the root is one item; an item without a TicketId attribute gives
                // null, which is removed below.
                ticketIdentifiers.AddRange(XDocument.Load(filePath).Root.Elements().Select(element => (string)element.Attribute(TicketIdColumn)));
            }

            // Empty and missing ids are dropped, so a report that has only blank TicketId cells
            // returns false with errorString left empty.
            ticketIdentifiers.RemoveAll(string.IsNullOrEmpty);
            return ticketIdentifiers.Count > 0;
        }

        private static bool IsCsv(string filePath)
        {
            // Case is ignored, so ".CSV" also counts; any other path, including one with no
            // extension, is treated as XML.
            return string.Equals(Path.GetExtension(filePath), ".csv", StringComparison.OrdinalIgnoreCase);
        }

        private static void WriteReport(string rootName, string itemName, string[] columns, IEnumerable<string[]> rows, string filePath)
        {
            if (IsCsv(filePath))
            {
                // Writes a header line, then one line per row with cells joined by ';'; a null
                // cell becomes an empty field.
                File.WriteAllLines(filePath, new[] { string.Join(";", columns) }.Concat(rows.Select(row => string.Join(";", row))));
            }
            else
            {
                // Each row becomes one element with one attribute per column, paired by index, so
                // a row must hold a cell for every column; a null cell becomes empty.
                new XDocument(new XElement(rootName, rows.Select(row => new XElement(itemName, columns.Select((column, i) => new XAttribute(column, row[i] ?? string.Empty)))))).Save(filePath);
            }
        }
    }
}
