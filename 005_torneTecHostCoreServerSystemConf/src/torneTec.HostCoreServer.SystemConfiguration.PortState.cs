/*
 * Flag set describing a port's state, exposed to COM under a fixed GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    [Flags]
    [Guid("1D5F5E1F-4EC9-4e33-9B95-BAF78FF8F3AA")]
    [ComVisible(true)]
    public enum PortState
    {
        Ok = 1,
        Unresolved = 2,
        Obsolete = 4,
        Warning = 8,
        // The names the configuration desk's property layer (022) reads.
        Incomplete = Unresolved,
        Unsupported = 16,
        ConsistentlyResolved = 32,
        /// <summary>
        /// ErrorMask is 18 (2 | 16). A state such as Ok | Unsupported, which is 17, gives 17 &amp;
        /// 18 = 16, which is not 0, so it counts as an error. Incomplete has the same value as
        /// Unresolved and is covered too.
        /// </summary>
        ErrorMask = Unresolved | Unsupported,
    }
}
