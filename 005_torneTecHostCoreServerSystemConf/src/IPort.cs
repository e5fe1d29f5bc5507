using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Enumerator for the possible port directions.
    /// </summary>
    [ComVisible(true), Guid("11B1A24E-EE43-4bc1-8505-D8B21AEC33E7")]
    public enum PortDirection
    {
        /// <summary>Port has got only inbound direction</summary>
        In = 0,
        Input = In,

        /// <summary>Port has got only outbound direction</summary>
        Out = 1,

        /// <summary>Port has got both directions, but each link has a clear input and output.</summary>
        InOut = 2,
        I_O = InOut,

        /// <summary>
        /// Port has got both directions and each link may set the direction for it e.g.: a bus slave channel
        /// can be input or output, therefore it has got this characteristic.
        /// </summary>
        BiDirectional = 3,

        /// <summary>Port is a reference port like an AD-ground port.</summary>
        Reference = 4,

        /// <summary>Undefined port direction.</summary>
        Undefined = 5,

        // The name the configuration desk's property layer (022) reads.
        Ext = Reference,
    }

    /// <summary>
    /// Enumerator for the possible port modifications.
    /// </summary>
    public enum PortModification
    {
        /// <summary>Port is changed (e.g.: renamed).</summary>
        Changed = 0,

        /// <summary> Port is new.</summary>
        Added = 1,

        /// <summary> Port is removed.</summary>
        Removed = 2,

        // The names the system configuration uses.
        AddPort = Added,
        DeletePort = Removed,
        EnabledProperty = 3
    }

    /// <summary>
    /// Describes the interface for an abstract port.
    /// </summary>
    [ComVisible(true), Guid("3D54D942-750C-43fa-AD1F-CC660BF9E114")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPort : ISignalChainElement
    {
        /// <summary>
        /// Gets the user defined name of the port.
        /// </summary>
        [DispId(1)]
        string Name
        {
            // Name is user defined, while OwnType is the module specific name; match ports by
            // OwnType when the user may have renamed them.
            get;
        }

        /// <summary>
        /// Gets all attached links to the port.
        /// </summary>
        [DispId(2)]
        ICollection Links
        {
            // Links is a non-generic collection; when MultipleLinksAllowed is false, a port is
            // meant to carry at most one link.
            get;
        }

        /// <summary>
        /// Gets the module specific name of the port.
        /// </summary>
        [DispId(3)]
        string OwnType
        {
            get;
        }

        /// <summary>
        /// Gets the port <see cref="PortDirection">direction</see>.
        /// </summary>
        [Obsolete("GUI should use the ViewDirection property.", false)]
        [DispId(4)]
        SignalDirection Direction
        {
            // Direction is obsolete and returns SignalDirection; views should read ViewDirection,
            // which uses PortDirection.
            get;
        }

        /// <summary>
        /// Gets the parameter width of the port.
        /// </summary>
        [DispId(5)]
        int Width
        {
            // Width is the parameter width of the port.
            get;
        }

        /// <summary>
        /// Gets whether the port supports multiple links of the modification and how much.
        /// </summary>
        [DispId(6)]
        bool MultipleLinksAllowed
        {
            get;
        }

        /// <summary>
        /// Gets a list of modifications which able to be applied on this port.
        /// </summary>
        [DispId(8)]
        IConsistentNode Properties
        {
            get;
        }

        /// <summary>
        /// Gets the parameter sample time/sample period of the port.
        /// </summary>
        [DispId(12)]
        PortState PortState
        {
            // PortState is the state of the port.
            get;
        }

        /// <summary>
        /// Gets the port <see cref="PortDirection">direction</see>.
        /// </summary>
        [DispId(14)]
        PortDirection ViewDirection
        {
            // ViewDirection replaces Direction for display, and its values range from In (0)
            // through Undefined (5).
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the port is used in the hardware configuration.
        /// </summary>
        [ComVisible(false)]
        bool Enabled
        {
            // Enabled, Parent, MainBlock and IsInnerPort are hidden from COM, so only managed
            // clients can read them.
            get;
        }

        /// <summary>
        /// Gets the parent sub block
        /// </summary>
        [ComVisible(false)]
        ISubBlock Parent
        {
            get;
        }

        /// <summary>
        /// Gets the block to which this port belongs. Null if the port is a subport
        /// </summary>
        [ComVisible(false)]
        IBlock MainBlock
        {
            // MainBlock is null for a subport, so code that walks a port upward must handle null
            // here.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the port is an inner port related to its parent block
        /// </summary>
        /// <value>True if the port is an inner port (P-X port), false if the port is an outer port  (X-P port)  or part of an outer port (i.e. subchannel port of an X-P port that represents a multi-channel port).</value>
        /// <remarks>
        /// <para>If the value is false, the port belongs to another module or device of the signal chain,
        /// If the value is true, the port belongs to the module or device represented by the parent block of this port.</para>
        /// <para>Even P-X ports of model blocks return false when this property is queried</para>
        /// </remarks>
        [ComVisible(false)]
        bool IsInnerPort
        {
            // P-X ports of model blocks still return false, so a true value cannot be used to
            // recognize model ports.
            get;
        }

    }
}
