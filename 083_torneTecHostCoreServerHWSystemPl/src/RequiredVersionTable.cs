/*
 * Maps board identifiers such as "DS1603" to a required-version string of "type=number" pairs
 * joined by "|", which DS1603Plugin.RequiredVersion reads through GetVersionInfo. The dictionary
 * is built once during static initialization: the field initializer calls InitializeTable, which
 * creates the dictionary, lets InitializeVersionInfo add each board through AddVersionInfo, and
 * returns it. Reads and writes all lock the same object.
 */
using System.Collections.Generic;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    internal static class RequiredVersionTable
    {
        /// <summary>
        /// Must stay above table: static field initializers run in textual order, and
        /// InitializeTable locks on this object while table is being initialized.
        /// </summary>
        private static readonly object lockTable = new object();
        /// <summary>
        /// Assigned twice during initialization: InitializeTable sets it first so AddVersionInfo
        /// can write into it, then the initializer stores the same instance that InitializeTable
        /// returns.
        /// </summary>
        private static IDictionary<string, string> table = InitializeTable();

        /// <summary>
        /// A null identifier makes Dictionary.TryGetValue throw ArgumentNullException; any other
        /// unknown identifier yields an empty string.
        /// </summary>
        public static string GetVersionInfo(string dsIdentifier)
        {
            string versionString = "";

            // The lock covers only the lookup; the fallback after it reads no shared state.
            lock (lockTable)
            {
                // On a miss TryGetValue resets versionString to null; the return below gives "".
                if (table.TryGetValue(dsIdentifier, out versionString)) return versionString;
            }

            return versionString ?? "";
        }

        /// <summary>
        /// Each board is added once here. A board added with no pairs maps to an empty string.
        /// </summary>
        private static void InitializeVersionInfo()
        {
            // DS1601 from RS1620
            AddVersionInfo("DS1601",
              Map(@"Version\PICVer", "1.3"),
              Map(@"Version\IoPlFwVer", "1.3"));

            // DS1621 PIC-DLL Version 1.3
            AddVersionInfo("DS1621",
              Map(@"Version\PICVer", "1.3"));

            // DS1651 PIC-DLL Version 1.3
            AddVersionInfo("DS1651",
              Map(@"Version\PICVer", "1.3"));

            // DS1602 from RS1715 using a special BfW for DS1723
            AddVersionInfo("DS1602",
              Map(@"Version\BfWVer", "1.3"),
              Map(@"Version\IoPLVer", "1.0"));

            // DS1603 from RS1715
            AddVersionInfo("DS1603",
              Map(@"Version\BfWVer", "1.2"),
              Map(@"Version\IoPLVer", "1.2"));

            // DS1606 from RS1710
            AddVersionInfo("DS1606",
              Map(@"Version\PLVer", "1.1"));

            // DS1607 from RS1720
            AddVersionInfo("DS1607",
              Map(@"Version\SWVer", "1.2"),
              Map(@"Version\MicroControllerVersion", "1.1"));

            // DS1609 from RS1710
            AddVersionInfo("DS1609",
              Map(@"Version\PLVer", "1.0"));

            // DS1626 using the SWVer of ds1626f.bin, the variant-version in NvRam is set to 1
            AddVersionInfo("DS1626",
              Map(@"Version\SWVer", "1.4"),
              Map(@"Info\VariantVer", "1"));


            // DS1631 using SWVer of ds1631f.bin
            AddVersionInfo("DS1631",
              Map(@"Version\SWVer", "1.4"),
              Map(@"Info\VariantVer", "1"));

            // DS1633 using SWVer of ds1633f.bin
            AddVersionInfo("DS1633",
              Map(@"Version\SWVer", "1.5"),
              Map(@"Info\VariantVer", "1"));

            // DS1634 SWVer 1.3, according to ds1634f.bin
            AddVersionInfo("DS1634",
              Map(@"Version\SWVer", "1.3"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1635",
              Map(@"Version\SWVer", "1.3"),
              Map("missing constant", "0.11"),
              Map(@"Info\VariantVer", "1"));


            AddVersionInfo("DS1637",
              Map(@"Version\SWVer", "1.3"));

            // DS1638 SWVer1.0, according to ds1638f.bin
            AddVersionInfo("DS1638",
              Map(@"Version\SWVer", "1.0"),
              Map("missing constant", "0.7"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1642",
              Map(@"Version\SWVer", "1.3"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1645",
              Map(@"Version\SWVer", "1.3"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1646",
              Map(@"Version\SWVer", "1.3"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1647",
              Map(@"Version\SWVer", "0.7"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1661",
              Map(@"Version\SWVer", "1.5"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1662",
              Map(@"Version\SWVer", "1.4"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1663",
              Map(@"Version\SWVer", "1.4"),
              Map(@"Info\VariantVer", "1"));

            // Pairs join in call order, so the stored value is
            // "Version\SWVer=1.4|Version\PLVer=1.2|Info\VariantVer=1".
            AddVersionInfo("DS1664",
              Map(@"Version\SWVer", "1.4"),
              Map(@"Version\PLVer", "1.2"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1667",
              Map(@"Version\SWVer", "1.7"),
              Map("missing constant", "1.1"),
              Map(@"Info\VariantVer", "1"));

            AddVersionInfo("DS1668",
              Map(@"Version\SWVer", "1.7"),
              Map("missing constant", "1.1"),
              Map(@"Info\VariantVer", "1"));
            // DS1615 from RS1810
            AddVersionInfo("DS1615", Map(@"Version\SWVer", "1.3"));
            // DS1618 from RS1810
            AddVersionInfo("DS1618", Map(@"Version\SWVer", "1.0"));
            // DS1619 from RS1810
            AddVersionInfo("DS1619", Map(@"Version\SWVer", "1.3"));
            // DS1671 from P2183
            AddVersionInfo("DS1671");
            // DS1672 from P2183
            AddVersionInfo("DS1672");
            // DS1673 from P2183
            AddVersionInfo("DS1673");
            // DS1693 from P2294
            AddVersionInfo("DS1693");
            // DS1675 from P2294
            AddVersionInfo("DS1675");
            // DS1676 from P2294
            AddVersionInfo("DS1676");
            // DS1677 from P2294
            AddVersionInfo("DS1677");
            // DS1678 from P2294
            AddVersionInfo("DS1678");
        }

        /// <summary>
        /// Builds one "type=number" segment per pair, in argument order, and stores the joined
        /// string under the identifier.
        /// </summary>
        private static void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
        {
            StringBuilder builder = new StringBuilder("");

            foreach (VersionInfo cI in versionInformation)
            {
                // A bar goes before every pair but the first, so DS1601 gives
                // "Version\PICVer=1.3|Version\IoPlFwVer=1.3" with no leading or trailing bar.
                if (builder.Length != 0) builder.Append("|");

                builder.AppendFormat("{0}={1}", cI.VersionType, cI.VersionNumber);
            }

            lock (lockTable)
            {
                string oldValue;
                // An identifier seen before keeps its older pairs: the old string is appended
                // after a bar and the entry is replaced, so new pairs come first. With no new
                // pairs the result starts with "|".
                if (table.TryGetValue(dsIdentifier, out oldValue))
                {
                    builder.AppendFormat("|{0}", oldValue);
                    // Removal is needed because Dictionary.Add throws ArgumentException on a key
                    // that already exists.
                    table.Remove(dsIdentifier);
                }

                table.Add(dsIdentifier, builder.ToString());
            }
        }

        private static VersionInfo Map(string versionType, string versionNumber)
        {
            return new VersionInfo(versionType, versionNumber);
        }

        private static IDictionary<string, string> InitializeTable()
        {
            lock (lockTable)
            {
                // Assigned to the field before filling, because AddVersionInfo writes through the
                // static field rather than a parameter.
                table = new Dictionary<string, string>();

                InitializeVersionInfo();

                return table;
            }
        }
    }

    /// <summary>
    /// Read by AddVersionInfo: VersionType becomes the text left of "=", VersionNumber the text
    /// right of it.
    /// </summary>
    internal class VersionInfo
    {
        private string versionType;
        private string versionNumber;

        public VersionInfo(string versionType, string versionNumber)
        {
            this.versionType = versionType;
            this.versionNumber = versionNumber;
        }

        public string VersionType { get { return this.versionType; } }
        public string VersionNumber { get { return this.versionNumber; } }
    }
}
