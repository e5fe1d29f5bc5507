using System.Diagnostics;

using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  [HWSystemPlugin("Connector plugin", "Description", 0)]
  public class DS1693Plugin : IConnectorPlugin, IVersionCompare
  {

    static string identifier = "DS1693";


    public DS1693Plugin()
    {
    }

    #region IVersionCompare Member

    /// <summary>
    /// Gets the required version string for a specific hardware. 
    /// </summary>
    /// <remarks>
    /// This plugin implements the IVersionCompare interface to e.g. relate a plugin (usually a connector plugin) 
    /// to a hardware current. An example (DS1401) neeeds the i/o platform version 0.9.
    /// You can simply concat the GetVersionInfo requests which are implemenmted by the io platform plugins.
    /// </remarks>
    public string RequiredVersion
    {
      get { return RequiredVersionTable.GetVersionInfo(identifier); }
    }

    #endregion



    #region Interface Members

    public void InitConfigElement(IGeneralConfigBlock obj)
    {
      Trace.WriteLine("1693 InitConfig " + obj);
    }


    /// <summary>
    /// Creates active fixed (software) PANIOP connector pins (IGeneralAddInfos.ActPinType == PinAddInfos.ConnectorPinType.PANIOPPin)
    /// </summary>
    public void CreateConnectorPins(ReserveArray ConnPins, AddPin newPin)
    {
      // Must equal the sum of the four pin ranges below: 40 + 10 + 40 + 10.
      uint numPins= 100;
      ConnPins(numPins);
      // Connector 1 holds pins 1 to 50 and connector 2 holds pins 51 to 100; offsets must keep
      // these ranges contiguous.
      CreatePins("DIG", "Digital", 1, 40, ConnectorPinType.ActiveFixed, 1, newPin);
      CreatePins("SYS", "System", 41, 10, ConnectorPinType.PANIOPPin, 1, newPin);
      CreatePins("ANA", "Analog", 51, 40, ConnectorPinType.ActiveFixed, 2, newPin);
      CreatePins("SYS", "System", 91, 10, ConnectorPinType.PANIOPPin, 2, newPin);
    }

    private static void CreatePins(string SignalName, string SignalDesc, uint offset, int numChannels, ConnectorPinType ActPinType,
      int connector, AddPin newPin)
    {
      for (uint i = 0; i < numChannels; i++)
      {
        uint pinindex = offset + i;
        // Numbers restart per connector, e.g. overall pin 51 becomes R2, 001 and pin 100 becomes
        // R2, 050.
        uint pinno = pinindex > 50 ? pinindex - 50 : pinindex;
        string devname = "R" + connector.ToString() + ", " + pinno.ToString("D3");
        // The index passed on is zero-based, one less than the overall pin number.
        newPin(devname, SignalName, SignalDesc, ActPinType, pinindex-1);
      }
    }
    #endregion
  }
}
