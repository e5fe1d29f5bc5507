using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Delegate which is used to change the pin properties
    /// </summary>
    /// <param name="pin">The pin.</param>
    /// <param name="name">The pin name. String.Empty if not applicable.</param>
    /// <param name="description">The pin description. String.Empty if not applicable.</param>
    /// <param name="type">The type. Use ConnectorPinType.Unknown if not applicable.</param>
    [CLSCompliant(false)]
    public delegate void PinPropertiesSetter(IConnectorPin pin, string name, string description, ConnectorPinType type);
    /// <summary>
    /// Interface which is needed to provide pin routing information for validation and routing evaluation.
    /// Must be implemented by all Channel-plugins if a wiring is needed.
    /// </summary>
    [CLSCompliant(false)]
    public interface IRoutingPlugin
    {
        /// <summary>
        /// Returns all pins which are routed with this pin (without itself)
        /// </summary>
        /// <param name="position">The pin from which the routing is to be determined</param>
        /// <returns>All pins connected to the given pin</returns>
        IPinPosition[] GetConnectedPins(IPinPosition position);

        /// <summary>
        /// Sets the pin descriptions.
        /// This function may be used to convert SCALEXIO specific pin name and description properties to
        /// clear text versions. Other plugins may have determined pin specifiations by request user inputs.
        /// Plugins which are not able to give descriptions can ignore this function.
        /// </summary>
        /// <param name="connectors">The connectors.</param>
        /// <param name="setter">The delegate used to change the properties.</param>
        /// <param name="parent">The parent (probably the PIO).</param>
        void SetPinDescriptions(System.Collections.Generic.ICollection<IConnector> connectors, PinPropertiesSetter setter, IHardwareObject parent);
    }
}
