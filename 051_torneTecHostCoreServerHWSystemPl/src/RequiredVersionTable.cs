using System;
using System.Collections.Generic;
using System.Text;


namespace torneTec.HostCoreServer.HWSystem.Plugin
{

  /// <summary>
  /// Table for required version of io platform to which plugin is associated
  /// </summary>
  static class RequiredVersionTable
  {
    /// <summary>
    /// Guards the dictionary during static setup and on every lookup.
    /// </summary>
    static private object lockTable = new object();
    static private IDictionary<string, string> table = InitializeTable(); // key = plugin identifier, value = coded version information


    /// <summary>
    /// Returns coded version information of an i/o platform
    /// </summary>
    /// <param name="dsIdentifier">Plugin identifier of an i/o platform</param>
    /// <returns>A string with all required versions of an i/o platform which is seperated by pipe char ('|'). Returns an empty string if no versions are required.</returns>
    /// <remarks>
    /// String format is '<formatexception cref="VersionType"/>=<paramref name="Number "/>|....'. 
    /// This allows to implement simple GetVersion().Split('|') methods, e.g. by IHWSystemManager.ComputeDependencies.
    /// </remarks>
    static public string GetVersionInfo(string dsIdentifier)
    {
      string result = "";
      lock (lockTable)
      {
        // An unknown identifier leaves result null after TryGetValue, so the empty string is
        // returned explicitly below.
        if (table.TryGetValue(dsIdentifier, out result))
        {
          return result;
        }
      }
      return "";
    }


    /// <summary>
    /// Initializes version information
    /// </summary>
    static private void InitializeVersionInfo()
    {

      // hardware

      // 1 channel
      AddVersionInfo("DS1601",
        Map("Version\\PICVer", "1.3"),
        Map("Version\\IoPlFwVer", "1.3"));

      // special modules for anatres
      AddVersionInfo("DS1621",
        Map("Version\\PICVer", "1.3"));
      AddVersionInfo("DS1651",
        Map("Version\\PICVer", "1.3"));

      // 4 channel
      AddVersionInfo("DS1602",
        Map("Version\\BfWVer", "1.3"),
        Map("Version\\IoPLVer", "1.0"));

      // 32 channel
      AddVersionInfo("DS1603",
        Map("Version\\BfWVer", "1.2"),
        Map("Version\\IoPLVer", "1.2"));

      // 8 channel
      AddVersionInfo("DS1606",
        Map("Version\\PLVer", "1.1"));
      AddVersionInfo("DS1607",
        Map("Version\\SWVer", "1.2"),
        Map("Version\\MicroControllerVersion", "1.1"));

      // 48 channel
      AddVersionInfo("DS1609",
        Map("Version\\PLVer", "1.0"));

      // interface
      AddVersionInfo("DS1626",
        Map("Version\\SWVer", "1.4"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1631",
        Map("Version\\SWVer", "1.4"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1633",
        Map("Version\\SWVer", "1.5"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1634",
        Map("Version\\SWVer", "1.3"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1635",
        Map("Version\\SWVer", "1.3"),
        Map("missing constant", "0.11"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1637",
        Map("Version\\SWVer", "1.3"));
      AddVersionInfo("DS1638",
        Map("Version\\SWVer", "1.0"),
        Map("missing constant", "0.7"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1642",
        Map("Version\\SWVer", "1.3"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1645",
        Map("Version\\SWVer", "1.3"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1646",
        Map("Version\\SWVer", "1.3"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1647",
        Map("Version\\SWVer", "0.7"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1661",
        Map("Version\\SWVer", "1.5"),
        Map("Info\\VariantVer", "1"));

      // rd
      AddVersionInfo("DS1662",
        Map("Version\\SWVer", "1.4"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1663",
        Map("Version\\SWVer", "1.4"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1664",
        Map("Version\\SWVer", "1.4"),
        Map("Version\\PLVer", "1.2"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1667",
        Map("Version\\SWVer", "1.7"),
        Map("missing constant", "1.1"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1668",
        Map("Version\\SWVer", "1.7"),
        Map("missing constant", "1.1"),
        Map("Info\\VariantVer", "1"));
      AddVersionInfo("DS1615",
        Map("Version\\SWVer", "1.3"));
      AddVersionInfo("DS1618",
        Map("Version\\SWVer", "1.0"));
      AddVersionInfo("DS1619",
        Map("Version\\SWVer", "1.3"));

      // Listed without pairs so lookups return an empty string instead of null.
      AddVersionInfo("DS1675");
      AddVersionInfo("DS1676");
      AddVersionInfo("DS1677");
      AddVersionInfo("DS1678");

      AddVersionInfo("DS1671");
      AddVersionInfo("DS1672");
      AddVersionInfo("DS1673");
      // connectors
      AddVersionInfo("DS1693");
    }


    /// <summary>
    /// Builds the pipe-separated string for one identifier and stores it, merging with any earlier
    /// entry for the same key.
    /// </summary>
    static private void AddVersionInfo(string dsIdentifier, params VersionInfo[] versionInformation)
    {
      StringBuilder sb = new StringBuilder("");
      foreach (VersionInfo curVersionInfo in versionInformation)
      {
        // Pipes go only between pairs, so an identifier added with no pairs stores an empty
        // string, meaning no versions are required.
        if (sb.Length != 0)
          sb.Append("|");
        // Each pair is written as type=number, e.g. "Version\PICVer=1.3|Version\IoPlFwVer=1.3" for
        // DS1601.
        sb.AppendFormat("{0}={1}", curVersionInfo.VersionType, curVersionInfo.VersionNumber);
      }

      lock (lockTable)
      {
        string originalVersionInfo;
        // A repeated identifier keeps its earlier entries: the new pairs come first, then the old
        // string, and the key is re-added.
        if (table.TryGetValue(dsIdentifier, out originalVersionInfo))
        {
          sb.AppendFormat("|{0}", originalVersionInfo);
          table.Remove(dsIdentifier);
        }

        table.Add(dsIdentifier, sb.ToString());
      }
    }


    /// <summary>
    /// Shorthand that keeps the long table above readable.
    /// </summary>
    static private VersionInfo Map(string versionType, string versionNumber)
    {
      return new VersionInfo(versionType, versionNumber);
    }


    /// <summary>
    /// The field initializer calls this, so lockTable must stay declared above table; reordering
    /// would leave the lock object null here.
    /// </summary>
    static private IDictionary<string, string> InitializeTable()
    {
      lock (lockTable)
      {
        // AddVersionInfo writes into the static field directly, so it is assigned before filling
        // rather than built in a local and returned.
        table = new Dictionary<string, string>();
        InitializeVersionInfo();
        return table;
      }
    }

  }



  /// <summary>
  /// A version info
  /// </summary>
  class VersionInfo
  {
    /// <summary>
    /// Both values are set once in the constructor and exposed read-only.
    /// </summary>
    string versionType;
    string versionNumber;

    /// <summary>
    /// Initializes an instance of this class
    /// </summary>
    /// <param name="versionType"></param>
    /// <param name="versionNumber"></param>
    public VersionInfo(string versionType, string versionNumber)
    {
      this.versionType = versionType;
      this.versionNumber = versionNumber;
    }


    /// <summary>
    /// Gets the version type, e.g. 'Version/PICVer'
    /// </summary>
    public string VersionType
    {
      get { return versionType; }
    }


    /// <summary>
    /// Gets the version number
    /// </summary>
    public string VersionNumber
    {
      get { return versionNumber; }
    }
  }

}
