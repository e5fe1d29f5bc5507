using System.Diagnostics;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Realizes the plugin.
    /// </summary>
    [torneTec.HostCoreServer.HWSystem.HWSystemPlugin("Connector plugin", "Description", 0)]
    public class DS1671Plugin : torneTec.HostCoreServer.HWSystem.IConnectorPlugin, IVersionCompare
    {
        #region implementation

        /// <summary>
        /// Initializes a new DS1671.
        /// </summary>
        public DS1671Plugin()
        {
        }

        /// <summary>
        /// Gets the RequiredVersion string.
        /// </summary>
        public string RequiredVersion
        {
            // The lookup uses the fixed "DS1671" key, which is listed with an empty restriction
            // list, so this returns "".
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }

        /// <summary>
        /// Init the Config Element.
        /// </summary>
        /// <param name="obj">The ConfigBlock object.</param>
        public void InitConfigElement(
            torneTec.HostCoreServer.HWSystem.IGeneralConfigBlock obj)
        {
            // This only writes a trace line and leaves the config block unchanged.
            Trace.WriteLine("1671 InitConfig " + obj);
        }

        /// <summary>
        /// Creates the plugin's connector pins.
        /// </summary>
        /// <param name="ConnPins">Reserve array to fill.</param>
        /// <param name="newPin">Method which is used to create a new pin entry.</param>
        public void CreateConnectorPins(torneTec.HostCoreServer.HWSystem.ReserveArray ConnPins, torneTec.HostCoreServer.HWSystem.AddPin newPin)
        {
            // Reserve space for connector pins.
            ConnPins(PinsPerConnectorPart[0] + PinsPerConnectorPart[1]);

            // Add each pin to the added pins.
            uint ix = 1;
            // Connector parts are numbered 1 and 2 for the pin IDs, so the array index is connPart
            // - 1.
            for (uint connPart = 1; connPart <= 2; connPart++)
            {
                for (uint i = 0; i < PinsPerConnectorPart[connPart - 1]; i++)
                {
                    // Every pin is created with the zero pin type.
                    torneTec.HostCoreServer.HWSystem.ConnectorPinType type = 0x0;
                    // IDs are zero-padded to three digits. The first pin of part 2 becomes "F2,
                    // 001".
                    string pinID = "F" + connPart.ToString() + ", " + (i + 1).ToString("D3");

                    // take the name from the mapping
                    string pinName = ConnTable160105[ix - 1];
                    // The pin function repeats the name, so the host shows the same text for both.
                    string pinFunction = pinName;

                    // the last two pins of the first connector part get special naming
                    if (connPart == 1 && i == 41)
                    {
                        pinID = "A1";
                    }
                    if (connPart == 1 && i == 42)
                    {
                        pinID = "A2";
                    }

                    // The last argument is the 0-based position that matches the order the pins
                    // were reserved in.
                    newPin(pinID, pinName, pinFunction, type, ix - 1);
                    ix = ix + 1;
                }
            }
        }

        #endregion implementation

        #region private members

        #region static text

        /// <summary>
        /// Identifier from which plugin can be matched and which is
        /// used together with the RequiredVersion field in version checks.
        /// </summary>
        private static string identifier = "DS1671";

        #endregion static text

        #region static definitions

        /// <summary>
        /// Each position matches a running pin index: entries 0..42 are part F1, entries 43..92 are
        /// part F2.
        /// </summary>
        private static string[] ConnTable160105 =
          { "IO0", "IO1", "IO2", "IO3", "IO4", "IO5", "IO6", "IO7", "IO8", "IO9",
            "IO10", "IO11", "IO12", "IO13", "IO14", "IO15", "IO16", "IO17", "IO18", "IO19", 
            "IO20", "IO21", "IO22", "IO23", "IO24", "IO25", "IO26", "IO27", "IO28", "IO29", 
            "IO30", "IO31", "S1_IO1", "S1_IO2", "S1_IO3", "S1_IO4", "S1_IO5", "S1_IO6", "S1_IO7", "S1_IO8",
            "S1_IO9", "IO41", "IO42", "IO43", "IO44", "S2_IO3", "S2_IO6", "S2_IO9", "S3_IO3", "S3_IO6", 
            "S3_IO9", "S4_IO3", "S4_IO6", "S4_IO9", "S5_IO3", "S5_IO6", "S5_IO9", "S6_IO3", "S6_IO6", "S6_IO9", 
            "IO60", "S2_IO2", "S2_IO5", "S2_IO8", "S3_IO2", "S3_IO5", "S3_IO8", "S4_IO2", "S4_IO5", "S4_IO8", 
            "S5_IO2", "S5_IO5", "S5_IO8", "S6_IO2", "S6_IO5", "S6_IO8", "IO76", "IO77", "S2_IO1", "S2_IO4", 
            "S2_IO7", "S3_IO1", "S3_IO4", "S3_IO7", "S4_IO1", "S4_IO4", "S4_IO7", "S5_IO1", "S5_IO4", "S5_IO7", 
            "S6_IO1", "S6_IO4", "S6_IO7"
        };

        private static string[] DescTable160104 =
          { "SPI: data input (master out - slave in)", "SPI: data output (master in - slave out)", "SPI: clock output", "SPI: chip select channel 1",
		    "SPI: chip select channel 2", "SPI: chip select channel 3", "SPI: chip select channel 4", "CAN bus line dominant high (slot 1)",
		    "CAN bus line dominant low (slot 1)", "CAN bus line dominant high (slot 2)", "CAN bus line dominant low (slot 2)",
		    "CAN bus line dominant high (slot 3)", "CAN bus line dominant low (slot 3)", "CAN bus ground", "Serial interface 1 input (slot 4)",
		    "Serial interface 1 output (slot 4)", "Serial interface 1 ground (slot 4)", "Serial interface 2 input (slot 4)",
		    "Serial interface 2 output (slot 4)", "Serial interface 2 ground (slot 4)", "Serial interface 3 input (slot 5)",
		    "Serial interface 3 output (slot 5)", "Serial interface 3 ground (slot 5)", "Serial interface 4 input (slot 5)",
		    "Serial interface 4 output (slot 5)", "Serial interface 4 ground (slot 5)", "Power supply ground", "Remote control input",
		    "Power supply output for continuous operation", "Power supply input", "For internal use", "For internal use", "For internal use",
		    "+5 V sensor supply output", "+5 V sensor supply ground", "NC", "+12 V sensor supply output", "+12 V sensor supply ground", "SPI_GND"
        };

        /// <summary>
        /// The sum of these counts is what gets reserved and must equal the length of
        /// ConnTable160105.
        /// </summary>
        private static uint[] PinsPerConnectorPart = {
            43, // F1
		    50  // F2
        };

        #endregion

        #endregion private members
    }
}
