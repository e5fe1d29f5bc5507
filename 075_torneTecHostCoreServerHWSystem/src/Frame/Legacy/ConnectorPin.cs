using System;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IPinPosition = torneTec.HostCoreServer.HWSystem.Plugin.IPinPosition;

    /// <summary>
    /// Position type is always "Connector", and the pin takes the owner's module position.
    /// </summary>
    public class ConnectorPin : HostCoreServer.HWSystem.IConnectorPin
    {
        #region Members

        private ConnectorPinType mConnectorPinType;

        private string mName;

        private uint mRoutedSlotNo;

        private string mSignalDescription;

        private string mSignalName;

        private IPinPosition position;
        #endregion //Members

        #region Constructor

        internal ConnectorPin(HostCoreServer.HWSystem.IHardwareObject cnNode, string Name, string SignalName, string SignalDescription,
            ConnectorPinType MyConnectorPinType, uint PinNumber)
        {
            mName = Name;
            mSignalName = SignalName;
            mSignalDescription = SignalDescription;
            mConnectorPinType = MyConnectorPinType;
            // Starts at 0; only internal code can change it.
            mRoutedSlotNo = 0;
            position = new OldPinInfo(cnNode.ModulePosition.System, cnNode.ModulePosition.Rack,
                cnNode.ModulePosition.Layer, cnNode.ModulePosition.Board, cnNode.ModulePosition.Slot, PinNumber,
                "Connector", null, cnNode.ModulePosition.ModuleType, false);
        }
        #endregion //Constructor


        #region Properties

        /// <summary>
        /// Gets the type of the connector pin.
        /// </summary>
        /// <value>The type of the connector pin.</value>
        public ConnectorPinType ConnectorPinType
        {
            get { return mConnectorPinType; }
        }

        /// <summary>
        /// Gets the name of the connector pin.
        /// </summary>
        /// <value>The connector pin name.</value>
        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// Gets or sets the routed slot no.
        /// </summary>
        /// <value>The routed slot no.</value>
        public uint RoutedSlotNo
        {
            get { return mRoutedSlotNo; }
            internal set { mRoutedSlotNo = value; }
        }

        /// <summary>
        /// Gets the signal description.
        /// </summary>
        /// <value>The signal description.</value>
        public string SignalDescription
        {
            get { return mSignalDescription; }
        }

        /// <summary>
        /// Gets the signal name.
        /// </summary>
        /// <value>The signal name.</value>
        public string SignalName
        {
            get { return mSignalName; }
        }

        #endregion //Properties
        public override String ToString()
        {
            return "[" + mName + "]";
        }

        /// <summary>
        /// Sets all interconnect pin properties with one call.
        /// </summary>
        /// <param name="pin">The interconnect pin.</param>
        /// <param name="name">The interconnect pin name.</param>
        /// <param name="description">The signal description.</param>
        /// <param name="type">The connector pin type.</param>
        internal static void PinPropertiesSetter(IConnectorPin pin, string name, string description, ConnectorPinType type)
        {
            // The cast throws InvalidCastException for any IConnectorPin that is not a
            // ConnectorPin. Name is left unchanged; the name argument sets SignalName.
            ConnectorPin conn = ((ConnectorPin)pin);
            conn.mSignalName = name;
            conn.mSignalDescription = description;
            conn.mConnectorPinType = type;
        }
    }
}
