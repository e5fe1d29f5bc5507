using System;
using System.Collections.Generic;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// This class stores the required version information of a HS module
    /// </summary>
    internal static class RequiredVersionTable
    {
        /// <summary>
        /// Guards every read and write of the table so lookups and appends for the same identifier
        /// never interleave.
        /// </summary>
        private static object lockTable = new object();

        /// <summary>
        /// Static initializers run in textual order, so lockTable is already set when
        /// InitializeTable locks on it; moving this field above lockTable would lock on null.
        /// </summary>
        private static IDictionary<string, string> table = InitializeTable();

        /// <summary>
        /// This method returns the version information associated with the Asic or Ioplugin.
        /// </summary>
        /// <param name="dsIdentifier">Asic or Ioplugin identifier</param>
        /// <returns>String containing version info or empty string</returns>
        public static string GetVersionInfo(string dsIdentifier)
        {
            // Stays empty for an unknown identifier, so callers get "" rather than null.
            string versionInfo = "";
            lock (lockTable)
            {
                // A null identifier makes TryGetValue throw ArgumentNullException instead of
                // returning "".
                if (table.TryGetValue(dsIdentifier, out versionInfo))
                {
                    return versionInfo;
                }
            }
            // TryGetValue sets the out value to null on a miss, so the coalesce is what turns "not
            // found" into "".
            return versionInfo ?? "";
        }

        /// <summary>
        /// This method fills the hashtable with ds identifier(IoPl or ASIC) and version information.
        /// These version informations contain version parameter and required version nuber.
        /// </summary>
        private static void InitializeVersionInfo()
        {
            // Identifiers listed with no entries still get a key, mapped to "", so lookups for
            // them match an empty requirement rather than an unknown module.
            AddVersionInfo("DS1601", Map(@"Version\PICVer", "1.3"), Map(@"Version\IoPlFwVer", "1.3"));
            AddVersionInfo("DS1621", Map(@"Version\PICVer", "1.3"));
            AddVersionInfo("DS1651", Map(@"Version\PICVer", "1.3"));
            AddVersionInfo("DS1602", Map(@"Version\BfWVer", "1.3"), Map(@"Version\IoPLVer", "1.0"));
            AddVersionInfo("DS1603", Map(@"Version\BfWVer", "1.2"), Map(@"Version\IoPLVer", "1.2"));
            AddVersionInfo("DS1606", Map(@"Version\PLVer", "1.1"));
            AddVersionInfo("DS1607", Map(@"Version\SWVer", "1.2"), Map(@"Version\MicroControllerVersion", "1.1"));
            AddVersionInfo("DS1609", Map(@"Version\PLVer", "1.0"));
            AddVersionInfo("DS1626", Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1631", Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1633", Map(@"Version\SWVer", "1.5"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1634", Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1635", Map(@"Version\SWVer", "1.3"), Map("missing constant", "0.11"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1637", Map(@"Version\SWVer", "1.3"));
            AddVersionInfo("DS1638", Map(@"Version\SWVer", "1.0"), Map("missing constant", "0.7"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1642", Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1645", Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1646", Map(@"Version\SWVer", "1.3"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1647", Map(@"Version\SWVer", "0.7"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1661", Map(@"Version\SWVer", "1.5"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1662", Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1663", Map(@"Version\SWVer", "1.4"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1664", Map(@"Version\SWVer", "1.4"), Map(@"Version\PLVer", "1.2"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1667", Map(@"Version\SWVer", "1.7"), Map(@"missing constant", "1.1"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1668", Map(@"Version\SWVer", "1.7"), Map(@"missing constant", "1.1"), Map(@"Info\VariantVer", "1"));
            AddVersionInfo("DS1615", Map(@"Version\SWVer", "1.3"));
            AddVersionInfo("DS1618", Map(@"Version\SWVer", "1.0"));
            AddVersionInfo("DS1619", Map(@"Version\SWVer", "1.3"));
            AddVersionInfo("DS1675");
            AddVersionInfo("DS1676");
            AddVersionInfo("DS1677");
            AddVersionInfo("DS1678");
            AddVersionInfo("DS1671");
            AddVersionInfo("DS1672");
            AddVersionInfo("DS1673");
            AddVersionInfo("DS1693");
        }

        /// <summary>
        /// This method updates the hashtable with identifier and version info.
        /// </summary>
        /// <param name="dsIdentifier">ds identifier</param>
        /// <param name="versionInformation">version info</param>
        private static void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
        {
            // Builds "Type=Number" pairs joined by '|', e.g. two entries give
            // @"Version\PICVer=1.3|Version\IoPlFwVer=1.3".
            StringBuilder txt = new StringBuilder("");

            foreach (VersionInfo version in versionInformation)
            {
                // The separator goes only between pairs, so a single entry has no leading or
                // trailing '|'.
                if (txt.Length != 0)
                {
                    txt.Append("|");
                }
                txt.AppendFormat("{0}={1}", version.VersionType, version.VersionNumber);
            }
            lock (lockTable)
            {
                string versionInfoTable;
                // A repeated identifier does not throw: the new pairs come first and the older
                // text is appended after a '|'.
                if (table.TryGetValue(dsIdentifier, out versionInfoTable))
                {
                    // If the new call had no entries, txt is empty and the result starts with '|'.
                    txt.AppendFormat("|{0}", versionInfoTable);
                    // Remove then Add, because Dictionary.Add throws on a duplicate key.
                    table.Remove(dsIdentifier);
                }
                table.Add(dsIdentifier, txt.ToString());
            }
        }

        /// <summary>
        /// This methos fills the version info object with version type and version number
        /// </summary>
        /// <param name="versionType"> version type</param>
        /// <param name="versionNumber">version number</param>
        /// <returns>version info object</returns>
        private static VersionInfo Map(string versionType, string versionNumber)
        {
            return new VersionInfo(versionType, versionNumber);
        }

        /// <summary>
        /// Creates the hashtable and fills it with the version information
        /// </summary>
        /// <returns></returns>
        private static IDictionary<string, string> InitializeTable()
        {
            lock (lockTable)
            {
                // Assigns the field directly because AddVersionInfo reads and writes the static
                // table while the initializer is still running.
                table = new Dictionary<string, string>();
                InitializeVersionInfo();
                // The field initializer then assigns this same instance to table again, so the
                // entries survive.
                return table;
            }
        }
    }

    /// <summary>
    /// This class stores version relevant informations.
    /// </summary>
    internal class VersionInfo
    {
        /// <summary>
        /// Holds one requirement: the version parameter path and the minimum version, both as plain
        /// strings with no parsing.
        /// </summary>
        public VersionInfo(string versionType, string versionNumber)
        {
            this.versionType = versionType;
            this.versionNumber = versionNumber;
        }

        private string versionType;
        public string VersionType
        {
            get
            {
                return versionType;
            }
        }

        private string versionNumber;
        public string VersionNumber
        {
            get
            {
                return versionNumber;
            }
        }
    }
}
