/*
 * Keeps a process-wide map from board identifier to one string listing the required versions of
 * that board. The map is filled once, during static initialization, by InitializeTable, which
 * calls InitializeVersionInfo, which registers each board through AddVersionInfo with pairs built
 * by Map. Each pair is written as "type=number" and pairs are joined with "|". GetVersionInfo
 * reads the map under the same lock that guards writes, and VersionInfo only carries one
 * type/number pair.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// This class manages the version table for all board it handles. As default their is currently no plugin defined
    /// a set of items. If a plugin for a board is implemented it has to be added into the table.
    /// </summary>
    internal static class RequiredVersionTable
    {
        #region publics
        /// <summary>
        /// This method returns the version informations of a given board.
        /// </summary>
        /// <param name="dsIdentifier">Identifies the hardware, e.g. DS1641</param>
        public static string GetVersionInfo(string dsIdentifier)
        {
            // For a known identifier the stored string is returned. For an unknown one,
            // TryGetValue sets versioninfos to null, so null is returned, not this initial value.
            // A null identifier makes the dictionary throw ArgumentNullException.
            string versioninfos = "";

            lock (lockTable)
            {
                if (table.TryGetValue(dsIdentifier, out versioninfos))
                    return versioninfos;
                else
                    return versioninfos;
            }
        }
        #endregion

        #region internals
        #region private static fields

        /// <summary>
        /// Must stay declared before table, because static initializers run in text order and
        /// InitializeTable locks on this object, which would otherwise still be null and make lock
        /// throw.
        /// </summary>
        private static object lockTable = new object();
        /// <summary>
        /// Runs InitializeTable during type initialization, so every board below is registered
        /// before the first lookup.
        /// </summary>
        private static IDictionary<string, string> table = InitializeTable();
        #endregion

        #region private method
        /// <summary>
        /// Registers every known board in call order. Each identifier appears once here, so
        /// AddVersionInfo never takes its merge branch during this fill. Boards passed an empty
        /// array are stored with no pairs.
        /// </summary>
        private static void InitializeVersionInfo()
        {
            // 1104
            AddVersionInfo("DS1601", Map(@"Version\PICVer", "1.3"), Map(@"Version\IoPlFwVer", "1.3"));
            AddVersionInfo("DS1621", Map(@"Version\PICVer", "1.3"));
            AddVersionInfo("DS1651", Map(@"Version\PICVer", "1.3"));

            // Example: DS1602 is stored as "Version\BfWVer=1.3|Version\IoPLVer=1.0".
            AddVersionInfo("DS1602", Map(@"Version\BfWVer", "1.3"), Map(@"Version\IoPLVer", "1.0"));
            AddVersionInfo("DS1603", Map(@"Version\BfWVer", "1.2"), Map(@"Version\IoPLVer", "1.2"));

            AddVersionInfo("DS1606", Map(@"Version\PLVer", "1.1"));

            // 1202
            AddVersionInfo("DS1607", Map(@"Version\SWVer", "1.2"), Map(@"Version\MicroControllerVersion", "1.1"));
            AddVersionInfo("DS1609", Map(@"Version\PLVer", "1.0"));
            AddVersionInfo("DS1626", Map(@"Version\SWVer", "1.4"), Map("Info\\VariantVer", "1"));

            // 1301
            AddVersionInfo("DS1631", Map(@"Version\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1633", Map(@"Version\SWVer", "1.5"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1634", Map(@"Version\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1635", Map(@"Version\SWVer", "1.3"), Map("missing constant", "0.11"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1637", Map(@"Version\SWVer", "1.3"));
            AddVersionInfo("DS1638", Map(@"Version\SWVer", "1.0"), Map("missing constant", "0.7"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1642", Map(@"Version\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1645", Map(@"Version\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1646", Map(@"Version\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1647", Map(@"Version\SWVer", "0.7"), Map("Info\\VariantVer", "1"));

            // 1401
            AddVersionInfo("DS1661", Map(@"Version\SWVer", "1.5"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1662", Map(@"Version\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1663", Map(@"Version\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1664", Map(@"Version\SWVer", "1.4"), Map(@"Version\PLVer", "1.2"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1667", Map(@"Version\SWVer", "1.7"), Map("missing constant", "1.1"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1668", Map(@"Version\SWVer", "1.7"), Map("missing constant", "1.1"), Map("Info\\VariantVer", "1"));

            AddVersionInfo("DS1615", Map(@"Version\SWVer", "1.3"));

            AddVersionInfo("DS1618", Map(@"Version\SWVer", "1.0"));

            AddVersionInfo("DS1619", Map(@"Version\SWVer", "1.3"));

            // 1506
            AddVersionInfo("DS1675", new VersionInfo[0]);
            AddVersionInfo("DS1676", new VersionInfo[0]);
            AddVersionInfo("DS1677", new VersionInfo[0]);
            AddVersionInfo("DS1678", new VersionInfo[0]);

            // 1701 / 1702
            AddVersionInfo("DS1671", new VersionInfo[0]); // 1701
            AddVersionInfo("DS1672", new VersionInfo[0]); // 1702

        // 1704
            AddVersionInfo("DS1673", new VersionInfo[0]);

            AddVersionInfo("DS1693", new VersionInfo[0]);
        }

        private static void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
        {
            // Joins the pairs in argument order, with "|" only between pairs; an empty array
            // leaves the builder empty.
            StringBuilder sb = new StringBuilder("");
            foreach (VersionInfo vi in versionInformation)
            {
                if (sb.Length != 0)
                    sb.Append("|");
                sb.AppendFormat("{0}={1}", vi.VersionType, vi.VersionNumber);
            }

            // Monitor locks are reentrant for the same thread, so this also works when reached
            // from InitializeTable while it already holds lockTable.
            lock (lockTable)
            {
                string prevVersion;
                // check if already exists and delete the entry only if exists
                if (table.TryGetValue(dsIdentifier, out prevVersion))
                {
                    // An identifier added again keeps both sets: the new pairs come first, then
                    // "|", then the old string. Adding DS1609 again with Map("X", "2") would store
                    // "X=2|Version\PLVer=1.0". With no new pairs, the result starts with "|".
                    sb.AppendFormat("|{0}", prevVersion);
                    table.Remove(dsIdentifier);
                }
                table.Add(dsIdentifier, sb.ToString());
            }
        }

        /// <summary>
        /// Created an entry for the version table
        /// </summary>
        /// <param name="versionType">tag</param>
        /// <param name="versionNumber">tag value</param>
        /// <returns>an entry of one board</returns>
        private static VersionInfo Map(string versionType, string versionNumber)
        {
            return new VersionInfo(versionType, versionNumber);
        }

        /// <summary>
        /// This method initializes the version table
        /// </summary>
        /// <returns></returns>
        private static IDictionary<string, string> InitializeTable()
        {
            lock (lockTable)
            {
                // Assigns the static field before filling it, because AddVersionInfo writes
                // through table rather than through a returned value; the same instance is then
                // returned to the field initializer.
                table = new Dictionary<string, string>();
                InitializeVersionInfo();
                return table;
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// This class represents one entry in the migrate table
    /// </summary>
    internal class VersionInfo
    {
        #region private fields
        /// <summary>
        /// Set only in the constructor; AddVersionInfo formats the pair as type=number.
        /// </summary>
        private string versionType;
        private string versionNumber;
        #endregion

        #region constructors/destructors
        /// <summary>
        /// This instance initializes the instance
        /// </summary>
        /// <param name="versionType">version type</param>
        /// <param name="versionNumber">version number</param>
        public VersionInfo(string versionType, string versionNumber)
        {
            this.versionType = versionType;
            this.versionNumber = versionNumber;
        }
        #endregion

        #region public properties
        /// <summary>
        /// returns the version type
        /// </summary>
        public string VersionType { get { return versionType; } }

        /// <summary>
        /// returns the associated version number
        /// </summary>
        public string VersionNumber { get { return versionNumber; } }
        #endregion
    }
}
