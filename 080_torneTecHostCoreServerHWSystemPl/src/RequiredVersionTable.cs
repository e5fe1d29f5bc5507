/*
 * Keeps a static dictionary, guarded by a lock, that maps a device identifier string to a single
 * flat text of required versions, built once by the static field initializer. InitializeTable
 * creates the dictionary and fills it through InitializeVersionInfo. InitializeVersionInfo calls
 * AddVersionInfo once per identifier, passing VersionInfo pairs made by Map. AddVersionInfo
 * flattens each pair list into "Type=Number" segments joined by "|". GetVersionInfo reads that
 * text back and gives "" for identifiers that are absent or have no entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Provides access to the version table.
    /// </summary>
    internal static class RequiredVersionTable
    {
        /// <summary>
        /// Gets the version info for the MSD at 'dsIdentifier'.
        /// </summary>
        /// <param name="dsIdentifier">The MSD identifier</param>
        /// <returns>The current version info.</returns>
        public static string GetVersionInfo(string dsIdentifier)
        {
            // TryGetValue sets found to null when the key is absent; a miss is returned as "".
            string found = "";

            // This is the same lock that AddVersionInfo takes for writes, so a lookup never sees a
            // row halfway through a remove-and-add.
            lock (lockTable)
            {
                // The dictionary uses its default comparer, which is ordinal and case-sensitive,
                // so "ds1671" misses where "DS1671" hits. A null identifier makes TryGetValue
                // throw ArgumentNullException.
                if (table.TryGetValue(dsIdentifier, out found) == true)
                {
                    // A hit can still be "", as for DS1671, whose entry list is empty. Callers
                    // therefore can't tell "no restrictions" from "unknown identifier" by the
                    // result alone.
                    return found;
                }
            }

            return found ?? "";
        }

        /// <summary>
        /// Builds our version table.
        /// </summary>
        private static void InitializeVersionInfo()
        {
            // any real module/io has the firmware version
            AddVersionInfo("DS1601", new VersionInfo[] { Map(@"Version\PICVer", "1.3"), Map(@"Version\IoPlFwVer", "1.3") });
            // Each call becomes one table row. For DS1601 the stored text is
            // "Version\PICVer=1.3|Version\IoPlFwVer=1.3".
            AddVersionInfo("DS1621", new VersionInfo[] { Map(@"Version\PICVer", "1.3") });
            AddVersionInfo("DS1651", new VersionInfo[] { Map(@"Version\PICVer", "1.3") });

            // special cases
            AddVersionInfo("DS1602", new VersionInfo[] { Map(@"Version\BfWVer", "1.3"), Map(@"Version\IoPLVer", "1.0") });
            AddVersionInfo("DS1603", new VersionInfo[] { Map(@"Version\BfWVer", "1.2"), Map(@"Version\IoPLVer", "1.2") });
            AddVersionInfo("DS1606", new VersionInfo[] { Map(@"Version\PLVer", "1.1") });
            AddVersionInfo("DS1607", new VersionInfo[] { Map(@"Version\SWVer", "1.2"), Map(@"Version\MicroControllerVersion", "1.1") });
            AddVersionInfo("DS1609", new VersionInfo[] { Map(@"Version\PLVer", "1.0") });

            // add used node with firmware/software version
            AddVersionInfo("DS1626", new VersionInfo[] { Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1631", new VersionInfo[] { Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1633", new VersionInfo[] { Map(@"Version\SWVer", "1.5"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1634", new VersionInfo[] { Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1635", new VersionInfo[] { Map(@"Version\SWVer", "1.3"), Map(@"missing constant", "0.11"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1637", new VersionInfo[] { Map(@"Version\SWVer", "1.3") });
            AddVersionInfo("DS1638", new VersionInfo[] { Map(@"Version\SWVer", "1.0"), Map(@"missing constant", "0.7"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1642", new VersionInfo[] { Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1645", new VersionInfo[] { Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1646", new VersionInfo[] { Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1647", new VersionInfo[] { Map(@"Version\SWVer", "0.7"), Map(@"Info\VariantVer", "1") });

            AddVersionInfo("DS1661", new VersionInfo[] { Map(@"Version\SWVer", "1.5"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1662", new VersionInfo[] { Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1663", new VersionInfo[] { Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1664", new VersionInfo[] { Map(@"Version\SWVer", "1.4"), Map(@"Version\PLVer", "1.2"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1667", new VersionInfo[] { Map(@"Version\SWVer", "1.7"), Map(@"missing constant", "1.1"), Map(@"Info\VariantVer", "1") });
            AddVersionInfo("DS1668", new VersionInfo[] { Map(@"Version\SWVer", "1.7"), Map(@"missing constant", "1.1"), Map(@"Info\VariantVer", "1") });

            AddVersionInfo("DS1615", new VersionInfo[] { Map(@"Version\SWVer", "1.3") });
            AddVersionInfo("DS1618", new VersionInfo[] { Map(@"Version\SWVer", "1.0") });
            AddVersionInfo("DS1619", new VersionInfo[] { Map(@"Version\SWVer", "1.3") });
            // An empty array yields an empty string, which is still added as a key, so the lookup
            // succeeds and returns "".
            AddVersionInfo("DS1675", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1676", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1677", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1678", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1671", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1672", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1673", new VersionInfo[] { }); // no version_restrictions
            AddVersionInfo("DS1693", new VersionInfo[] { }); // no version_restrictions
        }

        /// <summary>
        /// Add a version info line to our table.
        /// </summary>
        /// <param name="dsIdentifier">The dsIdentifier for the plugin</param>
        /// <param name="versionInformation">version infos</param>
        private static void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
        {
            StringBuilder sb = new StringBuilder("");

            foreach (VersionInfo item in versionInformation)
            {
                // The separator is written only before the second and later segments, so text
                // built by this loop never begins or ends with "|".
                if (sb.Length != 0)
                {
                    sb.Append("|");
                }

                // For example, Map(@"Version\SWVer", "1.4") appends "Version\SWVer=1.4".
                sb.AppendFormat("{0}={1}", item.VersionType, item.VersionNumber);
            }

            // During the initial build, InitializeTable already holds lockTable. Monitor locks are
            // reentrant for the owning thread, so this nested lock doesn't block.
            lock (lockTable)
            {
                string found;
                // If the identifier is already present, the new segments go first and the earlier
                // text is appended after a "|". For example, adding "A=1" to an existing "B=2"
                // stores "A=1|B=2". Every identifier in InitializeVersionInfo is distinct, so the
                // initial build never takes this branch.
                if (table.TryGetValue(dsIdentifier, out found))
                {
                    sb.AppendFormat("|{0}", found);
                    // The old key has to be removed first because Dictionary.Add throws
                    // ArgumentException on a duplicate key.
                    table.Remove(dsIdentifier);
                }

                table.Add(dsIdentifier, sb.ToString());
            }
        }

        /// <summary>
        /// Simple mapping method for ease of use.
        /// </summary>
        /// <param name="versionType"></param>
        /// <param name="versionNumber"></param>
        /// <returns></returns>
        private static VersionInfo Map(string versionType, string versionNumber)
        {
            return new VersionInfo(versionType, versionNumber);
        }

        /// <summary>
        /// Initializes the hashtable.
        /// </summary>
        /// <returns>The initialized hashtable.</returns>
        private static IDictionary<string, string> InitializeTable()
        {
            // lockTable is declared above table, and static field initializers run in textual
            // order. Its value therefore already exists here; with the order reversed, this lock
            // would get null and throw.
            lock (lockTable)
            {
                // The field must be assigned before InitializeVersionInfo runs, because
                // AddVersionInfo writes through the field and not through a local.
                table = new Dictionary<string, string>();
                InitializeVersionInfo();
                // The initializer then assigns this same reference back to table, so the filled
                // dictionary stays in place.
                return table;
            }
        }

        /// <summary>
        /// Synchronization object.
        /// </summary>
        private static object lockTable = new object();

        /// <summary>
        /// Version table.
        /// </summary>
        private static IDictionary<string, string> table = InitializeTable();
    }
}
