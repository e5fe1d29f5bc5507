using System;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Defines what aspects of a block can be modified by a client.
    /// </summary>
    [Flags]
    public enum BlockModifications
    {
        /// <summary>No allowed modifications.</summary>
        None = 0,
        /// <summary>Allows to rename the block.</summary>
        Name = 1,
        /// <summary>Allows to set the state of the block</summary>
        State = 2,
        /// <summary>Allows to add/remove ports.</summary>
        Ports = 4,
        /// <summary>Allows to add/remove slaves.</summary>
        Structure = 8
    }
}
