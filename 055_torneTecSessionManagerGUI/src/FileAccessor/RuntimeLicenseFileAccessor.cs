/*
 * Models runtime licence files as an ordered mix of parsed licence entries and raw text lines, so
 * a file can be edited and written back with its other lines in place. RuntimeLicenseItem splits a
 * line into fields after removing leading '#' and spaces, and reads type, expiry, count and dongle
 * binding from fixed field positions. The accessor keeps valid entries as items and all other
 * lines as strings in one list. Edits act on the items, and Save writes both kinds back in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.FileAccessor
{
    /// <summary>
    /// One licence line of a runtime licence file:
    /// "FEATURE|INCREMENT &lt;name&gt; &lt;vendor&gt; &lt;version&gt; &lt;expiration: dd-mmm-yyyy|permanent&gt; &lt;count|uncounted&gt; [HOSTID=...] ...".
    /// A line commented out with '#' is a licence excluded from the licence check.
    /// </summary>
    internal class RuntimeLicenseItem
    {
        private readonly string[] fields;

        internal RuntimeLicenseItem(string line)
        {
            Line = line;
            string text = line.TrimStart();
            // A leading '#' marks the entry as inactive, and ToLine writes the '#' back.
            IsActive = !text.StartsWith("#");
            // Splitting drops runs of spaces and tabs, so ToLine rejoins the fields with single
            // spaces and does not keep the original spacing.
            fields = text.TrimStart('#', ' ').Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Valid needs at least six fields, a FEATURE or INCREMENT keyword, and an expiry that
            // is "permanent" or parses. For example, "FEATURE x v 1.0 31-Dec-2030 5" is valid, but
            // the same line with 2030-12-31 is not.
            Valid = fields.Length >= 6 && (fields[0] == "FEATURE" || fields[0] == "INCREMENT") && (IsPermanent || ExpirationDateValue.HasValue);
        }

        internal string Line { get; private set; }

        internal bool Valid { get; private set; }

        internal bool IsActive { get; set; }

        internal string TypeAsString { get { return Field(0); } }

        internal string Name { get { return Field(1); } }

        internal string Vendor { get { return Field(2); } }

        internal string Version { get { return Field(3); } }

        internal string ExpirationDate { get { return Field(4); } }

        internal string Count { get { return Field(5); } }

        /// <summary>
        /// The licence id of the dongle the licence is bound to (HOSTID=...=&lt;id&gt;), empty if none.
        /// </summary>
        internal string DongleNumber
        {
            get
            {
                string hostId = fields.FirstOrDefault(f => f.StartsWith("HOSTID=", StringComparison.OrdinalIgnoreCase));
                // Takes the text after the last '='. For example, "HOSTID=ID=12345" gives "12345",
                // and a bare "HOSTID=" gives an empty string.
                return hostId == null ? string.Empty : hostId.Substring(hostId.LastIndexOf('=') + 1);
            }
        }

        internal bool IsPermanent
        {
            get { return string.Equals(ExpirationDate, "permanent", StringComparison.OrdinalIgnoreCase); }
        }

        internal DateTime? ExpirationDateValue
        {
            get
            {
                DateTime date;
                return DateTime.TryParseExact(ExpirationDate, "d-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
            }
        }

        internal bool IsExpired
        {
            // An expiry that is neither "permanent" nor a parsable date counts as expired.
            get { return !IsPermanent && (!ExpirationDateValue.HasValue || ExpirationDateValue.Value < DateTime.Today); }
        }

        /// <summary>
        /// A counted licence is served by a licence server.
        /// </summary>
        internal bool IsNetworkLicense
        {
            // "uncounted", "0", a negative number or a missing count all give false.
            get { int count; return int.TryParse(Count, out count) && count > 0; }
        }

        /// <summary>
        /// True if the other entry is the same licence (name, version, dongle, type) and lasts longer.
        /// </summary>
        internal bool IsOtherIdenticalButStronger(RuntimeLicenseItem other)
        {
            // Entries that differ in name, version, dongle or type never compare as identical, and
            // a permanent entry is never outranked.
            if (other.Name != Name || other.Version != Version || other.DongleNumber != DongleNumber || other.TypeAsString != TypeAsString || IsPermanent)
            {
                return false;
            }
            // For example, if this entry expires 1-Jan-2030, another entry expiring 1-Jun-2030 or
            // marked permanent gives true. If this entry's date does not parse, any other entry
            // with a parsable date wins.
            return other.IsPermanent || (other.ExpirationDateValue.HasValue && (!ExpirationDateValue.HasValue || other.ExpirationDateValue > ExpirationDateValue));
        }

        internal string ToLine()
        {
            return (IsActive ? string.Empty : "#") + string.Join(" ", fields);
        }

        private string Field(int index)
        {
            return index < fields.Length ? fields[index] : string.Empty;
        }
    }

    /// <summary>
    /// A runtime licence file (*.lic): its licence lines, kept in order with the other lines.
    /// </summary>
    internal class RuntimeLicenseFileAccessor
    {
        private readonly List<object> lines = new List<object>();

        internal string FilePath { get; private set; }

        internal IList<RuntimeLicenseItem> RuntimeLicenseItems
        {
            // Builds a new list on every call, so adding to or removing from it leaves the file
            // contents unchanged; use Add, Remove or Replace instead.
            get { return lines.OfType<RuntimeLicenseItem>().ToList(); }
        }

        internal bool TryLoad(string path)
        {
            // FilePath is set before reading, so Save targets this path even when the read fails
            // and the old lines are already gone.
            lines.Clear();
            FilePath = path;
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    var item = new RuntimeLicenseItem(line);
                    // Comments, blank lines and other invalid lines stay as raw strings, so Save
                    // writes them back unchanged.
                    lines.Add(item.Valid ? (object)item : line);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Reading the license file failed: " + path, ex, true);
                return false;
            }
        }

        internal bool ContainsNetworkLicenses()
        {
            return RuntimeLicenseItems.Any(i => i.IsNetworkLicense);
        }

        /// <summary>
        /// Drops later lines that repeat an earlier licence line.
        /// </summary>
        internal void RemoveDuplicates()
        {
            var seen = new HashSet<string>();
            // The key strips a leading '#', so an inactive copy of an active entry also counts as
            // a duplicate. The first occurrence is kept, whether it is active or not.
            lines.RemoveAll(l => l is RuntimeLicenseItem && !seen.Add(((RuntimeLicenseItem)l).ToLine().TrimStart('#')));
        }

        internal void Add(RuntimeLicenseItem item)
        {
            lines.Add(item);
        }

        internal void Remove(RuntimeLicenseItem item)
        {
            lines.Remove(item);
        }

        internal void Replace(RuntimeLicenseItem oldItem, RuntimeLicenseItem newItem)
        {
            // The search matches the same item object. If oldItem is not in the list, the new item
            // is appended at the end.
            int index = lines.IndexOf(oldItem);
            if (index < 0)
            {
                lines.Add(newItem);
            }
            else
            {
                lines[index] = newItem;
            }
        }

        internal bool Save()
        {
            try
            {
                // Items are rewritten through ToLine, which normalises their spacing, while raw
                // lines are written exactly as read.
                File.WriteAllLines(FilePath, lines.Select(l => l is RuntimeLicenseItem ? ((RuntimeLicenseItem)l).ToLine() : (string)l));
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Writing the license file failed: " + FilePath, ex, true);
                return false;
            }
        }
    }
}
