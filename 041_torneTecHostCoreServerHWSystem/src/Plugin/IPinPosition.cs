using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Interface describing the position of a hardware pin.
    /// </summary>
    [CLSCompliant(false)]
    public interface IPinPosition
    {
        /// <summary>
        /// System number
        /// </summary>
        uint System { get; }

        /// <summary>
        /// Rack number
        /// </summary>
        uint Rack { get; }

        /// <summary>
        /// Layer number
        /// </summary>
        uint Layer { get; }

        /// <summary>
        /// Board number
        /// </summary>
        uint Board { get; }

        /// <summary>
        /// Slot number. 
        /// Constants: UnknownSlot
        /// </summary>
        uint Slot { get; }

        /// <summary>
        /// Pin Number
        /// </summary>
        uint PinNumber { get; }

        /// <summary>
        /// Type of the connection.
        /// </summary>
        torneTec.HostCoreServer.SystemConfiguration.PortType Type { get; }

        /// <summary>
        /// Gets or sets the parent hardware device the port is linked to
        /// </summary>
        IHardwareObject Parent { get; set; }
    }
}
