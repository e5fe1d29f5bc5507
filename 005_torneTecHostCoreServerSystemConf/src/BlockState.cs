using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Enumerator for the possible states of a block.
    /// </summary>
    [Flags]
    [ComVisible(true), Guid("F71708F0-D2DE-4ae2-80DD-772F933F3A62")]
    public enum BlockState
    {
        /// <summary>Block is ok.</summary>
        Ok = 1,
        /// <summary>Block is unresolved.</summary>
        Unresolved = 2,
        /// <summary>Block is in warning state.</summary>
        Warning = 4,
        NotMapped = 8,
        Constructed = 16,
        /// <summary>Block is deactivated; its links are kept (023).</summary>
        DisabledWithLinks = 32,
        // The name the legacy HW-system wrappers (052) use.
        Unchanged = Ok,
        // The names the configuration desk's property layer (022) reads.
        ResolveError = Unresolved,
        Incomplete = Unresolved,
        SemaphoreIsTaken = 32,
        KernelAssociationConflict = 64,
        PluginMissing = 128,
    }
}
