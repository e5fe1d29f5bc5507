// Stand-in for the WIBU-KEY licence runtime (WibuKey boxes), which no registry here serves. It
// holds only what the session manager GUI calls. The runtime it stands for finds no box on this
// machine: ListBoxes answers an empty list and the last error says no box was found.
namespace WibuKey
{
    /// <summary>A WibuKey box: its licence id and serial number.</summary>
    public class WkBoxInfo
    {
        public uint LicenseId { get; set; }
        public uint SerialHigh { get; set; }
        public uint SerialLow { get; set; }
    }

    public static class WkRuntime
    {
        public const int NoError = 0;
        public const int ErrorNoBox = 1;

        public static int LastError { get; private set; }

        /// <summary>Lists the boxes plugged in; there are none.</summary>
        public static WkBoxInfo[] ListBoxes()
        {
            LastError = ErrorNoBox;
            return new WkBoxInfo[0];
        }
    }
}
