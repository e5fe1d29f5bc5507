using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes the interface for a link between two ports.
    /// </summary>
    [ComVisible(true), Guid("5424857C-D9FE-4294-818F-A018813AFBA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILink: ISignalChainElement
    {

        /// <summary>
        /// Gets the inner <see cref="IPort">port</see> of the link.
        /// </summary>
        [DispId(1)]
        IPort InnerPort
        {
            // A link always joins exactly one inner port and one outer port, and each is reached
            // only through these two getters.
            get;
        }

        /// <summary>
        /// Gets the outer <see cref="IPort">port</see> of the link.
        /// </summary>
        [DispId(2)]
        IPort OuterPort
        {
            // The outer port belongs to another module or device of the signal chain, as
            // IPort.IsInnerPort describes.
            get;
        }

        /// <summary>
        /// Gets the <see cref="LinkState">state</see> of the link.
        /// </summary>
        [DispId(6)]
        LinkState State
        {
            // State uses LinkState, where ERROR means the ports are not compatible and the link is
            // not allowed.
            get;
        }
    }
}
