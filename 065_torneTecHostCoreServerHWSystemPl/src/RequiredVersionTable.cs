/*
 * Builds, once per process, a table from a device identifier to one string of required version
 * entries and serves it under a lock. The static constructor creates the lock object first, then
 * InitializeTable creates the dictionary and InitializeVersionInfo fills it through
 * AddVersionInfo, which formats each VersionInfo made by Map as "type=number" and joins the
 * entries with "|". GetVersionInfo reads the same dictionary under the same lock and returns
 * string.Empty when the identifier has no entry. VersionInfo is a read-only pair of two strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    internal static class RequiredVersionTable
    {
        public static string GetVersionInfo(string dsIdentifier)
        {
            // The initial value does not matter, because TryGetValue always overwrites the out
            // variable, with null on a miss.
            string versionInfo = string.Empty;

            lock (lockTable)
            {
                // TryGetValue sets versionInfo to null on a miss, so the return below maps that
                // to string.Empty for unknown identifiers. A null dsIdentifier throws
                // ArgumentNullException from the dictionary.
                if (table.TryGetValue(dsIdentifier, out versionInfo))
                {
                    return versionInfo;
                }
            }
            return versionInfo ?? string.Empty;
        }

        /// <summary>
        /// Each call registers one identifier. Calls with no Map arguments store an empty string,
        /// so GetVersionInfo returns "" for them just as for an unknown identifier; for example,
        /// DS1672Plugin.RequiredVersion gets "" for "DS1672".
        /// </summary>
        private static void InitializeVersionInfo()
        {
            // DS1601
            AddVersionInfo("DS1601",
                Map(@"Version\PICVer", "1.3"),
                Map(@"Version\IoPlFwVer", "1.3")
                );

            // DS1621
            AddVersionInfo("DS1621",
                Map(@"Version\PICVer", "1.3")
                );

            // DS1651
            AddVersionInfo("DS1651",
                Map(@"Version\PICVer", "1.3")
                );
 
            // DS1602
            AddVersionInfo("DS1602",
                Map(@"Version\BfWVer", "1.3"),
                Map(@"Version\IoPLVer", "1.0")
                );

            // DS1603
            AddVersionInfo("DS1603",
                Map(@"Version\BfWVer", "1.2"),
                Map(@"Version\IoPLVer", "1.2")
                );

            // DS1606
            AddVersionInfo("DS1606",
                Map(@"Version\PLVer", "1.1")
                );

            // DS1607
            AddVersionInfo("DS1607",
                Map(@"Version\SWVer", "1.2"),
                Map(@"Version\MicroControllerVersion", "1.1")
                );

            // DS1609
            AddVersionInfo("DS1609",
                Map(@"Version\PLVer", "1.0")
                );

            // DS1626
            AddVersionInfo("DS1626",
                Map(@"Version\SWVer", "1.4"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1631
            AddVersionInfo("DS1631",
                Map(@"Version\SWVer", "1.4"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1633
            AddVersionInfo("DS1633",
                Map(@"Version\SWVer", "1.5"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1634
            AddVersionInfo("DS1634",
                Map(@"Version\SWVer", "1.3"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1635
            AddVersionInfo("DS1635",
                Map(@"Version\SWVer", "1.3"),
                Map(@"missing constant", "0.11"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1637
            AddVersionInfo("DS1637",
                Map(@"Version\SWVer", "1.3")
                );

            // DS1638
            AddVersionInfo("DS1638",
                Map(@"Version\SWVer", "1.0"),
                Map(@"missing constant", "0.7"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1642
            AddVersionInfo("DS1642",
                Map(@"Version\SWVer", "1.3"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1645
            AddVersionInfo("DS1645",
                Map(@"Version\SWVer", "1.3"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1646
            AddVersionInfo("DS1646",
                Map(@"Version\SWVer", "1.3"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1647
            AddVersionInfo("DS1647",
                Map(@"Version\SWVer", "0.7"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1661
            AddVersionInfo("DS1661",
                Map(@"Version\SWVer", "1.5"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1662
            AddVersionInfo("DS1662",
                Map(@"Version\SWVer", "1.4"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1663
            AddVersionInfo("DS1663",
                Map(@"Version\SWVer", "1.4"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1664
            AddVersionInfo("DS1664",
                Map(@"Version\SWVer", "1.4"),
                Map(@"Version\PLVer", "1.2"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1667
            AddVersionInfo("DS1667",
                Map(@"Version\SWVer", "1.7"),
                Map(@"missing constant", "1.1"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1668
            AddVersionInfo("DS1668",
                Map(@"Version\SWVer", "1.7"),
                Map(@"missing constant", "1.1"),
                Map(@"Info\VariantVer", "1")
                );

            // DS1615
            AddVersionInfo("DS1615",
                Map(@"Version\SWVer", "1.3")
                );

            // DS1618
            AddVersionInfo("DS1618",
                Map(@"Version\SWVer", "1.0")
                );

            // DS1619
            AddVersionInfo("DS1619",
                Map(@"Version\SWVer", "1.3")
                );

            // DS1675
            AddVersionInfo("DS1675"
                );

            // DS1676
            AddVersionInfo("DS1676"
                );

            // DS1677
            AddVersionInfo("DS1677"
                );

            // DS1678
            AddVersionInfo("DS1678"
                );

            // DS1671
            AddVersionInfo("DS1671"
                );

            // DS1672
            AddVersionInfo("DS1672"
                );

            // DS1673
            AddVersionInfo("DS1673"
                );

            // DS1693
            AddVersionInfo("DS1693"
                );
        }

        /// <summary>
        /// Example: AddVersionInfo("DS1601", Map(@"Version\PICVer", "1.3"),
        /// Map(@"Version\IoPlFwVer", "1.3")) stores "Version\PICVer=1.3|Version\IoPlFwVer=1.3"
        /// under "DS1601".
        /// </summary>
        private static void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
        {
            StringBuilder sb = new StringBuilder(string.Empty);
            foreach (VersionInfo v in versionInformation)
            {
                // The separator goes only between entries, so the result never starts with "|"
                // when there are new entries.
                if (sb.Length != 0)
                {
                    sb.Append("|");
                }
                // AppendFormat writes a null VersionType or VersionNumber as empty text, so a null
                // does not throw here.
                sb.AppendFormat("{0}={1}", v.VersionType, v.VersionNumber);
            }

            // During start-up this runs while InitializeTable already holds the same lock on the
            // same thread; C# locks are reentrant, so this does not deadlock.
            lock (lockTable)
            {
                // Check whether the plugin is already in the table...
                string old;
                // If the identifier is already present, its old string is appended after the new
                // entries and the key is re-added. Registering twice therefore merges rather than
                // making Dictionary.Add throw. Example: an existing "A=1" plus a new B=2 becomes
                // "B=2|A=1".
                if (table.TryGetValue(dsIdentifier, out old))
                {
                    sb.AppendFormat("|{0}", old);
                    table.Remove(dsIdentifier);
                }
                table.Add(dsIdentifier, sb.ToString());
            }
        }

        private static VersionInfo Map(string versionType, string versionNumber)
        {
            return new VersionInfo(versionType, versionNumber);
        }

        /// <summary>
        /// The static field is assigned before InitializeVersionInfo runs, because AddVersionInfo
        /// writes through that field and not through the return value.
        /// </summary>
        private static IDictionary<string, string> InitializeTable()
        {
            lock (lockTable)
            {
                table = new Dictionary<string, string>();
                InitializeVersionInfo();

                // The constructor assigns this same reference to table again, so the field ends up
                // holding the filled dictionary.
                return table;
            }
        }

        private static object lockTable;
        private static IDictionary<string, string> table;

        /// <summary>
        /// lockTable must be set before InitializeTable runs, since locking on a null reference
        /// throws ArgumentNullException. The type is initialized once, before its first use, so the
        /// table is full before any GetVersionInfo call.
        /// </summary>
        static RequiredVersionTable()
        {
            lockTable = new object();
            table = InitializeTable();
        }
    }

    /// <summary>
    /// Holds one required-version entry: a version key path and the version text. Both are set only
    /// in the constructor and never validated.
    /// </summary>
    internal class VersionInfo
    {
        public VersionInfo(string versionType, string versionNumber)
        {
            this.versionType = versionType;
            this.versionNumber = versionNumber;
        }

        public string VersionType
        {
            get
            {
                return versionType;
            }
        }

        public string VersionNumber
        {
            get
            {
                return versionNumber;
            }
        }

        private string versionType;
        private string versionNumber;
    }
}
