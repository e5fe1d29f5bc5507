/*
 * Describes the pins of a four-part connector to the host through two callbacks. It sums the part
 * sizes and reserves that many pins. It then walks the parts in order and reports one pin per
 * entry of a fixed signal table, consuming the table strictly in sequence, so the table order must
 * match parts 1 to 4 with 25, 25, 4 and 4 pins. Pins of the fourth part get fixed names and
 * function texts instead of generated ones, and the required version comes from
 * RequiredVersionTable under this board's identifier.
 */
using System.Diagnostics;
using torneTec;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Instances of this class represent the connector plugin of 1673.
    /// </summary>
    [HWSystemPluginAttribute("Connector plugin", "Description", 0)]
    public class DS1673Plugin : IVersionCompare, IConnectorPlugin
    {
        #region private static fields
        static private string identifier = "DS1673";
        /// <summary>
        /// Signal names in connector order, 58 entries, read by one running index across all four
        /// parts: entries 0 to 24 go to part 1, 25 to 49 to part 2, 50 to 53 to part 3 and 54 to 57
        /// to part 4. Inserting or removing an entry shifts the signal of every later pin.
        /// </summary>
        static private string[] ConnTable165105 = new string[] {
                    "IO0",
                    "S3_IO7",
                    "S3_IO5",
                    "S3_IO3",
                    "S3_IO1",
                    "S1_IO7",
                    "S1_IO5",
                    "S1_IO3",
                    "S1_IO1",
                    "S2_IO7",
                    "S2_IO5",
                    "S2_IO3",
                    "S2_IO1",

                    "S3_IO8",
                    "S3_IO6",
                    "S3_IO4",
                    "S3_IO2",
                    "S1_IO8",
                    "S1_IO6",
                    "S1_IO4",
                    "S1_IO2",
                    "S2_IO8",
                    "S2_IO6",
                    "S2_IO4",
                    "S2_IO2",
                    "IO25",

                    "S4_IO7",
                    "S4_IO5",
                    "S4_IO3",
                    "S4_IO1",
                    "S5_IO7",
                    "S5_IO5",
                    "S5_IO3",
                    "S5_IO1",
                    "S6_IO7",
                    "S6_IO5",
                    "S6_IO3",
                    "S6_IO1",

                    "S4_IO8",
                    "S4_IO6",
                    "S4_IO4",
                    "S4_IO2",
                    "S5_IO8",
                    "S5_IO6",
                    "S5_IO4",
                    "S5_IO2",
                    "S6_IO8",
                    "S6_IO6",
                    "S6_IO4",
                    "S6_IO2",

                    "IO50",
                    "IO51",
                    "IO52",
                    "IO53",
                    "GND1",
                    "UBAT1",
                    "GND2",
                    "UBAT2"

            };
        /// <summary>
        /// Pin count of each connector part, in part order. The sum (58) must not exceed the length
        /// of ConnTable165105, or CreateConnectorPins reads past its end; the loop there assumes
        /// exactly four entries.
        /// </summary>
        static private uint[] PinsPerConnectorPart = new uint[] { 	25 , 	25 , 			 4 , 		  4 };
        #endregion

        #region constructors/destructors
        /// <summary>
        /// Creates a new instance of the class DS1673Plugin.
        /// </summary>
        public DS1673Plugin()
        {
        }
        #endregion

        #region IVersionCompare Members

        public string RequiredVersion
        {
            // RequiredVersionTable registers DS1673 with no version items, so the joined string
            // returned here lists no pairs.
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }
        #endregion

        #region IConnectorPlugin Members

        public void InitConfigElement(IGeneralConfigBlock obj)
        {
            // Only traces the block; nothing on it is read or changed.
            Trace.WriteLine("1673 InitConfig " + obj);
        }

        public void CreateConnectorPins(ReserveArray ConnPins, AddPin newPin)
        {
            uint PinNbResvArray = 0;
            foreach (uint PinsPerConnectorPartZ in PinsPerConnectorPart) PinNbResvArray += PinsPerConnectorPartZ;
            // Reserves the total pin count (25 + 25 + 4 + 4 = 58) before any pin is added.
            ConnPins(PinNbResvArray);

            // One-based running position in ConnTable165105 across all parts; the zero-based pin
            // index handed to newPin is this value minus one.
            uint CurrentTable165105Index = 1;

            for (uint J = 1; J <= 4; J++)
            {
                for (uint I = 0; I < PinsPerConnectorPart[J - 1]; I++)
                {
                    // Every pin is reported with the default pin type.
                    ConnectorPinType cpt = default(ConnectorPinType);
                    string Name;
                    string Signal;
                    string Function;
                    // Example: J = 2, I = 0 gives the name "F2, 001", and since 25 pins came
                    // before it, it reads table entry 25, "IO25".
                    Name = "F" + J.ToString() + ", " + (I + 1).ToString("D3");
                    Signal = ConnTable165105[CurrentTable165105Index - 1];
                    Function = Signal;

                    // Pins of the fourth part keep their table signal (GND1, UBAT1, GND2, UBAT2)
                    // but get fixed names and function texts; J = 4, I = 0 reads entry 54 and is
                    // named "F1, A1".
                    if (J == 4)
                    {
                        switch (I)
                        {
                            case 0:
                                Function = "Power supply ground (rail 1)";
                                Name = "F1, A1";
                                break;
                            case 1:
                                Function = "Power supply input (rail 1)";
                                Name = "F1, A2";
                                break;
                            case 2:
                                Function = "Power supply ground (rail 2)";
                                Name = "F2, A1";
                                break;
                            case 3:
                                Function = "Power supply input (rail 2)";
                                Name = "F2, A2";
                                break;
                        }
                    }

                    newPin(Name, Signal, Function, cpt, CurrentTable165105Index - 1);
                    CurrentTable165105Index++;
                }
            }
        }


        #endregion
    }
}
