namespace torneTec.BusAccess.Ethernet
{
    /// <summary>
    /// Specifies constants for the Ethernet bus access API library.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// The value of an interface handle that does not refer to an interface object.
        /// </summary>
        public const int InvalidInterfaceHandle = -1;
        /// <summary>
        /// The maximum length in characters for filter expressions.
        /// </summary>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.SetFilter"/>
        public const int MaxFilterLength = 1024;
        /// <summary>
        /// The maximum length in characters of additional texts like error or access provider specific error texts.
        /// </summary>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.GetErrorText"/>
        public const int MaxTextLength = 2048;
        /// <summary>
        /// The maximum length in characters for name texts.
        /// </summary>
        public const int MaxNameLength = 256;
        /// <summary>
        /// The size of the MAC address 6 byte array.
        /// </summary>
        /// <seealso cref="torneTec.BusAccess.Ethernet.InterfaceInfo"/>
        public const int MaxMacAddressLength = 6;
    }
}
