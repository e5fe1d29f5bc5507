namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Class VendorNames.
    /// </summary>
    public class VendorNames
    {
        /// <summary>
        /// Vendor is torneTec
        /// </summary>
        public const string Tornetec = "torneTec";

        /// <summary>
        /// Vendor is Kvaser
        /// </summary>
        public const string Kvaser = "Kvaser";

        /// <summary>
        /// Vendor is PEAK-System
        /// </summary>
        public const string Peak = "PEAK-System";

        /// <summary>
        /// Vendor is unknown
        /// </summary>
        public const string Unknown = "Unknown vendor";

        /// <summary>
        /// Vendor is Eberspaecher
        /// </summary>
        public const string Eberspaecher = "Eberspaecher";

        /// <summary>
        /// Vendor is Vector Informatik
        /// </summary>
        public const string Vector = "Vector Informatik";
    }
}
