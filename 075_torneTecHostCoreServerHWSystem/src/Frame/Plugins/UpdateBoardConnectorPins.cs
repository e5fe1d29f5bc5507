/*
 * Gives a board plugin the board's connectors so it can set pin names, descriptions and types.
 * Execute collects each "CON" element of the board's topology that is on the board's layer. Each
 * one is tagged with a ConnectorType from the plugin and wrapped as a legacy BoardConnector. The
 * list goes to the plugin's SetPinDescriptions, with SetPinProperties as the callback that applies
 * each pin's values.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Legacy = torneTec.HostCoreServer.HWSystem.Frame.Legacy;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    class UpdateBoardConnectorPins : ITask
    {
        IHardwareObject module;
        private readonly IBoardPlugin plugin;

        internal UpdateBoardConnectorPins(IBoardPlugin plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get { return "Init.Mounting"; }
        }

        /// <summary>
        /// Gets or sets the hardware object.
        /// </summary>
        [Parameter("HardwareObject")]
        public IHardwareObject HardwareObject
        {
            get { return module; }
            set { module = value; }
        }

        public bool Execute()
        {
            // Building the list runs the iterator to the end, so every connector has its
            // ConnectorType before the plugin sees any of them. The plugin must also implement
            // IRoutingPlugin, or the cast throws. Execute returns false.
            ICollection<HWSystem.IConnector> connectors = new List<HWSystem.IConnector>(BoardConnectors());
            ((IRoutingPlugin)this.plugin).SetPinDescriptions(connectors, SetPinProperties, null);

            return false;
        }

        private IEnumerable<HWSystem.IConnector> BoardConnectors()
        {
            foreach (Frame.IConnector connector in this.module.HWTopology.GetElements("CON"))
            {
                var connModule = (IHardwareObject)connector;
                // Only connectors on the board's own layer are passed on. Each connector must also
                // be an IHardwareObject.
                if (connModule.ModulePosition.Layer == this.module.ModulePosition.Layer)
                {
                    // The board's plugin gives each of its connectors its type.
                    connector.Add("ConnectorType", this.plugin.GetConnectorType(connector));
                    yield return new Legacy.BoardConnector(connector);
                }
            }
        }

        /// <summary>
        /// Pins that are not legacy BoardConnectorPin wrappers are left unchanged.
        /// </summary>
        private void SetPinProperties(HWSystem.IConnectorPin pin, string name, string description, HWSystem.ConnectorPinType type)
        {
            var pinWrapper = pin as Legacy.BoardConnectorPin;
            if (pinWrapper != null)
            {
                pinWrapper.SetName(name);
                pinWrapper.SetDescription(description);
                pinWrapper.SetConnectorPinType(type);
            }
        }
    }
}
