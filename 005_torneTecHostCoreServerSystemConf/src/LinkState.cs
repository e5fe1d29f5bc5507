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
    }
}
