using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// The GUID and ComVisible attribute expose this enum to COM clients under a fixed identity.
    /// </summary>
    [Guid("3E7B2EBB-A6D7-40b4-8C7D-7417BB20AA77")]
    [ComVisible(true)]
    public enum SignalDirection
    {
        In,
        Out,
        InOut,
        BiDirectional,
        Reference,
        Undefined,

        // The names the link extensions use.
        Input = In,
        Output = Out,
        Bidirectional = BiDirectional,
        Duplex,
        Sequence,
        Variable,
        Inherited,
        InportPort,
        Outport,
        OutportInverted,
        OutportNegated,
        // The name the configuration desk's property layer (022) reads.
        Ext = Reference
    }
}
