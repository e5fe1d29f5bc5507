namespace torneTec.BusAccess.Ethernet
{
    /// <summary>
    /// Defines constants for the names of known access providers.
    /// </summary>
    public class AccessProviderNames
    {
        /// <summary>
        /// The access provider name assigned to a driver provided by torneTec GmbH.
        /// </summary>
        public const string Tornetec = "torneTec";
        /// <summary>
        /// Unknown access provider.
        /// </summary>
        public const string Unknown = "Unknown access provider";

        // access provider specific name constants
        /// <summary>
        /// Host network interfaces provider of the torneTec GmbH Ethernet bus access API library.
        /// </summary>
        public const string HostInterfaces = "Host Network Interfaces";

        /// <summary>
        /// Vector hardware access provider of the torneTec GmbH Ethernet bus access API library.
        /// </summary>
        public const string Vector = "Vector Informatik";
    }
}
