/*
 * Vendor name strings, one for each vendor grouped in InterfaceNames, plus an "Unknown vendor"
 * fallback.
 */
namespace torneTec.BusAccess.Lin
{
    public class VendorNames
    {
        public const string Unknown = "Unknown vendor";
        public const string Tornetec = "torneTec";
        public const string Vector = "Vector Informatik";
        public const string Kvaser = "Kvaser";
    }
}
