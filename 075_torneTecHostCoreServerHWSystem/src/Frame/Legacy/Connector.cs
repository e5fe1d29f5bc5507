using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem.Legacy;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;
    using IConnectorPlugin = torneTec.HostCoreServer.HWSystem.IConnectorPlugin;
    using IVersionCompare = torneTec.HostCoreServer.HWSystem.Plugin.IVersionCompare;
    using IPinPosition = torneTec.HostCoreServer.HWSystem.Plugin.IPinPosition;
    using VersionCompare = torneTec.HostCoreServer.HWSystem.Plugin.VersionCompare;

    /// <summary>
    /// connectorPins and plugin are not serialized. After deserialization, Pins holds null and the
    /// plugin is lost.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    internal class Connector : HardwareObject, HostCoreServer.HWSystem.IConnector
    {
        #region Members

        private Dictionary<IPinPosition, IConnectorPin> completePins = new Dictionary<IPinPosition, IConnectorPin>();

        private ConnectorType mConnectorType;

        [NonSerialized]
        private IConnectorPlugin plugin;

        private HostCoreServer.HWSystem.ModulePosition position;

        [NonSerialized]
        private ConnectorPin[] connectorPins = new ConnectorPin[0];
        #endregion //Members

        #region Constructor

        public Connector(IConnectorPlugin plugin, RapidProPosition position, string name)
            : base(position)
        {
            this.plugin = plugin;
            this.position = new ModulePositionWrapper(position);
            // Pins are created before the connector type is set. A null plugin leaves Pins as an
            // empty array.
            CreatePluginAndInitialize();
            // Only names starting with "FCON" count as FC, and the test is culture-sensitive. A
            // null name throws after the pins have been created.
            if (name.StartsWith("FCON"))
                mConnectorType = ConnectorType.FC;
            else
                mConnectorType = ConnectorType.CMC;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the connector type.
        /// </summary>
        /// <value>The type of the connector.</value>
        public ConnectorType ConnectorType
        {
            get { return mConnectorType; }
            set { mConnectorType = value; }
        }

        /// <summary>
        /// Gets a list of interconnect pins types.
        /// </summary>
        /// <value>A list of interconnect pin types.</value>
        /// 
        public IList<HostCoreServer.HWSystem.IConnectorPin> Pins
        {
            get { return connectorPins; }
        }

        public override IVersionCompare VersionPlugin
        {
            get { return plugin; }
        }

        internal IConnectorPlugin Plugin
        {
            get { return plugin; }
        }

        #endregion //Properties

        #region IConnector members

        /// <summary>
        /// Explicit interface members throw, so callers using IConnector get exceptions, while
        /// callers using the class see the real type and pins.
        /// </summary>
        ConnectorType HostCoreServer.HWSystem.IConnector.ConnectorType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        IList<HostCoreServer.HWSystem.IConnectorPin> HostCoreServer.HWSystem.IConnector.Pins
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates and pupulates the given pin with the new information.
        /// </summary>
        /// <param name="Name">The name.</param>
        /// <param name="SignalName">Name of the signal.</param>
        /// <param name="SignalDesc">The signal desc.</param>
        /// <param name="MyConnectorPinType">Type of my connector pin.</param>
        /// <param name="PinNo">The pin no.</param>
        /// <returns>Created Connector pin</returns>
        private HostCoreServer.HWSystem.IConnectorPin CreatePin(string Name, string SignalName, string SignalDesc, ConnectorPinType MyConnectorPinType, uint PinNo)
        {
            // PinNo is a zero-based array index, so the plugin must call ReservePinArray first
            // with a size above every PinNo. Otherwise this throws IndexOutOfRangeException.
            return connectorPins[PinNo] = new ConnectorPin(this, Name, SignalName, SignalDesc, MyConnectorPinType, PinNo);
        }

        /// <summary>
        /// Lets the connector plugin create the connector pins.
        /// </summary>
        private void CreatePluginAndInitialize()
        {
            if (plugin != null)
            {
                // The plugin must reserve the array before it adds pins; the class relies on that
                // call order.
                plugin.CreateConnectorPins(new ReserveArray(ReservePinArray), new AddPin(CreatePin));
            }
        }

        /// <summary>
        /// Returns the connector pin from the connectorPins array or null if the array doesn't exist.
        /// </summary>
        /// <param name="BoardSlotPinNo">The numeric pin index, usually in the range 1..70</param>
        /// <returns>Connector Pin at the specified index</returns>
        private ConnectorPin GetConnectorPin(Int32 BoardSlotPinNo)
        {
            if (connectorPins != null)
            {
                // Takes a one-based pin number, so 1 maps to index 0. A value of 0 or one above
                // the array size throws.
                return connectorPins[BoardSlotPinNo - 1];
            }
            return null;
        }
        private void ReservePinArray(uint size)
        {
            // Replaces any earlier array, so pins added before a second reservation are lost.
            connectorPins = new ConnectorPin[size];
        }

        #endregion
    }
}
