using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Enumerator for the possible link states.
    /// </summary>
    [ComVisible(true), Guid("0E7EBBCF-55F5-4c0e-9301-86B4698EA934")]
    public enum LinkState
    {
        /// <summary>Ports may be linked.</summary>
        OK = 1,

        /// <summary>Ports may be linked.</summary>
        WARNING = 2,

        /// <summary>Ports are not compatible, link not allowed.</summary>
        ERROR = 3,

        // The names the system configuration and its link extensions use; a higher value is worse.
        Okay = OK,
        Warning = WARNING,
        Error = ERROR,
        /// <summary>The external wiring connects the linked ports as mapped.</summary>
        Connected = 0,
        /// <summary>The external wiring does not connect the linked ports completely.</summary>
        NotFullyConnected = 4,
        /// <summary>A link extension check failed.</summary>
        Failed = 5,
        /// <summary>A link extension check found errors.</summary>
        ErrorsFound = 6,
        // The names the configuration desk's editing layer (054) uses.
        Incompatible = ERROR,
        Existing = 7,
    }
}
