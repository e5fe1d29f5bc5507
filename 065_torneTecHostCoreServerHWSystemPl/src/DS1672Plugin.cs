using System.Diagnostics;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Connector description for the DS1672. Its version requirements come from
    /// RequiredVersionTable under the same identifier.
    /// </summary>
    [HWSystemPlugin("Connector plugin", "Description")]
    public class DS1672Plugin : IConnectorPlugin, IVersionCompare
    {
        /// <summary>
        /// Must match the key registered in RequiredVersionTable. DS1672 is registered with no
        /// pairs, so RequiredVersion returns an empty string.
        /// </summary>
        private static string identifier = "DS1672";

        // Channel names of 162104 connector
        private static string[] ConnTable162104 = new string[]
        {
        "IO0",
        "IO1",
        "S1_IO3",
        "S1_IO6",
        "S1_IO9",
        "S2_IO3",
        "S2_IO6",
        "S2_IO9",
        "S3_IO3",
        "S3_IO6",
        "S3_IO9",
        "S4_IO3",
        "S4_IO6",
        "S4_IO9",
        "UNUSED1",
        "UNUSED2",
        "UNUSED3",
        "IO17",
        "S1_IO2",
        "S1_IO5",
        "S1_IO8",
        "S2_IO2",
        "S2_IO5",
        "S2_IO8",
        "S3_IO2",
        "IO25",
        "S3_IO8",
        "S4_IO2",
        "S4_IO5",
        "S4_IO8",
        "UNUSED5",
        "UNUSED7",
        "UNUSED9",
        "IO33",
        "UNUSED4",
        "S1_IO1",
        "S1_IO4",
        "S1_IO7",
        "S2_IO1",
        "S2_IO4",
        "S2_IO7",
        "S3_IO1",
        "S3_IO4",
        "S3_IO7",
        "S4_IO1",
        "S4_IO4",
        "S4_IO7",
        "UNUSED6",
        "UNUSED8",
        "UNUSED10",
        "IO50",
        "UNUSED12",
        "S5_IO3",
        "S5_IO6",
        "S5_IO9",
        "S6_IO3",
        "S6_IO6",
        "S6_IO9",
        "S7_IO3",
        "S7_IO6",
        "S7_IO9",
        "S8_IO3",
        "S8_IO6",
        "S8_IO9",
        "UNUSED13",
        "UNUSED14",
        "UNUSED15",
        "UNUSED17",
        "S5_IO2",
        "S5_IO5",
        "S5_IO8",
        "S6_IO2",
        "S6_IO5",
        "S6_IO8",
        "S7_IO2",
        "S7_IO5",
        "S7_IO8",
        "S8_IO2",
        "S8_IO5",
        "S8_IO8",
        "UNUSED19",
        "UNUSED22",
        "UNUSED23",
        "UNUSED16",
        "UNUSED18",
        "S5_IO1",
        "S5_IO4",
        "S5_IO7",
        "S6_IO1",
        "S6_IO4",
        "S6_IO7",
        "S7_IO1",
        "S7_IO4",
        "S7_IO7",
        "S8_IO1",
        "S8_IO4",
        "S8_IO7",
        "UNUSED20",
        "UNUSED22",
        "UNUSED24",
        "IO100",
        "IO101",
        "IO102",
        "IO103",
        };

        public DS1672Plugin()
        {
        }

        /// <summary>
        /// Gets the required version information of the plugin.
        /// </summary>
        /// 
        public string RequiredVersion
        {
            get
            {
                // The value is read from the shared static table on every access. Nothing is
                // cached per instance.
                return RequiredVersionTable.GetVersionInfo(identifier);
            }
        }

        /// <summary>
        /// Overrides IConnectorPlugin.InitConfigElement.
        /// </summary>
        /// 
        /// <param name="obj"> The new configuration block </param>
        /// 
        /// <remarks> Initialization of general configuration block </remarks>
        public void InitConfigElement(IGeneralConfigBlock obj)
        {
            Trace.WriteLine("1672 InitConfig " + obj);
        }

        /// <summary>
        /// Overrides IConnectorPlugin.CreateConnectorPins.
        /// </summary>
        /// 
        /// <param name="ConnPins"> Delegate of HCS: ConnPins.Reserve </param>
        /// <param name="newPin"> Delegate of HCS: ConnPins.CreatePin </param>
        /// <remarks> To create the pin the size of the connector should be defined with ConnPins.Reserve </remarks>
        // ConnectorPins are defined here in GDE order and can be assigned in any other order
        // and patched in any order to host pins
        public void CreateConnectorPins(ReserveArray ConnPins, AddPin newPin)
        {
            // The total pin count is derived from PinsPerConnectorPart: 50 + 50 + 4 = 104, which
            // is also the number of entries in ConnTable162104.
            uint AllPins = 0;
            uint i;
            foreach (uint number in PinsPerConnectorPart)
            {
                AllPins = AllPins + number;
            }
            // The array must be reserved before any newPin call.
            ConnPins(AllPins);
            // i is a 1-based running pin number across all parts. Pin indices passed to newPin are
            // i - 1, which gives 0..103.
            i = 1;
            uint nConnPart;
            uint j;
            ConnectorPinType pType;
            string GDEName;
            string Name;
            string VName;
            // The upper bound 3 is hard-coded and must match the length of PinsPerConnectorPart.
            for (nConnPart = 1; nConnPart <= 3; nConnPart++)
            {
                for (j = 0; j < PinsPerConnectorPart[nConnPart - 1]; j++)
                {
                    pType = (ConnectorPinType)0;
                    // Builds the GDE name from the part number and a 1-based, three-digit position
                    // within the part. For example, part 2 at j = 0 gives "F2, 001", and the last
                    // pin of part 3 gives "F3, 004".
                    GDEName = "F" + nConnPart.ToString() + ", " + (j + 1).ToString("D3");
                    // Names are taken in the flat table order. If ConnTable162104 is shorter than
                    // the pin total, this throws IndexOutOfRangeException.
                    Name = ConnTable162104[i - 1];
                    // The visible name is the same as the channel name.
                    VName = Name;
                    newPin(GDEName, Name, VName, pType, i - 1);
                    i++;
                }
            }
        }

        /// <summary>
        /// Defines the number of connector pins per connector part.
        /// The sum of all elements of this array defines the number of connector pins.
        /// </summary>
        private static uint[] PinsPerConnectorPart = new uint[]
        {
                50,
                50,
                4
        };
    }
}
