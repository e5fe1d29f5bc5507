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
        Structure = 8,

        // The names the system configuration reads in BlockChanged events.
        /// <summary>Ports were added to or removed from the block.</summary>
        AddedPorts = Ports,
        /// <summary>Ports of the block were added, removed or changed.</summary>
        ModifiedPorts = Ports,
        /// <summary>The parents (the structure above the block) changed.</summary>
        ModifiedParents = Structure,
        /// <summary>The location of the block changed.</summary>
        ModifiedLocation = 16,
        DisplayName = Name
    }
}
