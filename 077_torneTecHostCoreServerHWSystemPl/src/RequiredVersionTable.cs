/*
 * Keeps a process-wide map from board identifier to required-version text, built once when the
 * class is first used. Each entry joins the identifier's name=value pairs with |, so DS1602 maps
 * to "Version\BfWVer=1.3|Version\IoPLVer=1.0". InitializeTable creates the dictionary and calls
 * InitializeVersionInfo, which feeds AddVersionInfo through Map; GetVersionInfo reads the result
 * afterwards. Reads and writes take the same lock on lockTable.
 */
using System.Collections.Generic;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    internal static class RequiredVersionTable
    {
        /// <summary>
        /// Must stay declared before table. Static field initializers run in textual order, and
        /// InitializeTable locks on this object while it builds table.
        /// </summary>
        static object lockTable = new object();

        /// <summary>
        /// InitializeTable assigns this field itself before filling the dictionary, because
        /// AddVersionInfo writes through table before this initializer has returned. The returned
        /// reference is that same dictionary.
        /// </summary>
        static IDictionary<string, string> table = InitializeTable();

        /// <summary>
        /// Returns the pipe-joined text for the identifier. An entry added with no version pairs
        /// gives "", and so does an unknown identifier.
        /// </summary>
        public static string GetVersionInfo(string dsIdentifier)
        {
            string versionInfo = "";
            lock (lockTable)
            {
                if (table.TryGetValue(dsIdentifier, out versionInfo))
                {
                    return versionInfo;
                }
            }
            // A failed TryGetValue sets versionInfo to null, so the fallback turns a miss into "".
            return versionInfo ?? "";
        }

        /// <summary>
        /// Call order matters only for a repeated identifier, where AddVersionInfo puts the later
        /// call's pairs first. The last eight calls pass no pairs, so "" is stored for those
        /// identifiers.
        /// </summary>
        static void InitializeVersionInfo()
        {
            AddVersionInfo("DS1601", Map("Version\\PICVer", "1.3"), Map("Version\\IoPlFwVer", "1.3"));
            AddVersionInfo("DS1621", Map("Version\\PICVer", "1.3"));
            AddVersionInfo("DS1651", Map("Version\\PICVer", "1.3"));
            AddVersionInfo("DS1602", Map("Version\\BfWVer", "1.3"), Map("Version\\IoPLVer", "1.0"));
            AddVersionInfo("DS1603", Map("Version\\BfWVer", "1.2"), Map("Version\\IoPLVer", "1.2"));
            AddVersionInfo("DS1606", Map("Version\\PLVer", "1.1"));
            AddVersionInfo("DS1607", Map("Version\\SWVer", "1.2"), Map("Version\\MicroControllerVersion", "1.1"));
            AddVersionInfo("DS1609", Map("Version\\PLVer", "1.0"));
            AddVersionInfo("DS1626", Map("Version\\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1631", Map("Version\\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1633", Map("Version\\SWVer", "1.5"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1634", Map("Version\\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1635", Map("Version\\SWVer", "1.3"), Map("missing constant", "0.11"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1637", Map("Version\\SWVer", "1.3"));
            AddVersionInfo("DS1638", Map("Version\\SWVer", "1.0"), Map("missing constant", "0.7"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1642", Map("Version\\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1645", Map("Version\\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1646", Map("Version\\SWVer", "1.3"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1647", Map("Version\\SWVer", "0.7"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1661", Map("Version\\SWVer", "1.5"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1662", Map("Version\\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1663", Map("Version\\SWVer", "1.4"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1664", Map("Version\\SWVer", "1.4"), Map("Version\\PLVer", "1.2"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1667", Map("Version\\SWVer", "1.7"), Map("missing constant", "1.1"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1668", Map("Version\\SWVer", "1.7"), Map("missing constant", "1.1"), Map("Info\\VariantVer", "1"));
            AddVersionInfo("DS1615", Map("Version\\SWVer", "1.3"));
            AddVersionInfo("DS1618", Map("Version\\SWVer", "1.0"));
            AddVersionInfo("DS1619", Map("Version\\SWVer", "1.3"));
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
        /// Pairs are joined with | only between items, so a single pair gives "Version\PLVer=1.1"
        /// with no separator. If the identifier already has text, the new pairs come first, the old
        /// text follows after |, and the entry is replaced. An empty new list then yields "|"
        /// followed by the old text.
        /// </summary>
        static void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
        {
            StringBuilder versionText = new StringBuilder("");
            foreach (VersionInfo info in versionInformation)
            {
                if (versionText.Length != 0)
                {
                    versionText.Append("|");
                }
                versionText.AppendFormat("{0}={1}", info.VersionType, info.VersionNumber);
            }

            lock (lockTable)
            {
                string existing;
                if (table.TryGetValue(dsIdentifier, out existing))
                {
                    versionText.AppendFormat("|{0}", existing);
                    table.Remove(dsIdentifier);
                }
                table.Add(dsIdentifier, versionText.ToString());
            }
        }

        /// <summary>
        /// Builds one VersionInfo from the two strings as given.
        /// </summary>
        static VersionInfo Map(string versionType, string versionNumber)
        {
            return new VersionInfo(versionType, versionNumber);
        }

        /// <summary>
        /// Holds lockTable while creating and filling the dictionary. AddVersionInfo takes the same
        /// lock again, which works because C# monitor locks are re-entrant on one thread.
        /// </summary>
        static IDictionary<string, string> InitializeTable()
        {
            lock (lockTable)
            {
                table = new Dictionary<string, string>();
                InitializeVersionInfo();
                return table;
            }
        }
    }

    /// <summary>
    /// Immutable name and value pair, which AddVersionInfo formats as VersionType=VersionNumber.
    /// </summary>
    internal class VersionInfo
    {
        string versionType;
        string versionNumber;

        public VersionInfo(string versionType, string versionNumber)
        {
            this.versionType = versionType;
            this.versionNumber = versionNumber;
        }

        public string VersionType
        {
            get { return versionType; }
        }

        public string VersionNumber
        {
            get { return versionNumber; }
        }
    }
}
