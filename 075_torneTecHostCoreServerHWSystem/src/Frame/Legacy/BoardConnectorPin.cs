/*
 * Wraps a connector pin so that its signal name, description and pin type can be written back
 * through IUpdateInventory. The constructor keeps the pin only when it implements that interface.
 * Each internal setter forwards one value under a fixed key, and does nothing when the cast gave
 * null.
 */
using System;
using torneTec.HostCoreServer;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;

    internal class BoardConnectorPin : HostCoreServer.HWSystem.IConnectorPin
    {
        #region Member variables
        /// <summary>
        /// This field is null when the wrapped pin does not implement IUpdateInventory or was null.
        /// Every setter checks it before calling Update.
        /// </summary>
        readonly IUpdateInventory pin;
        #endregion //Member variables

        internal BoardConnectorPin(IConnectorPin pin)
        {
            this.pin = pin as IUpdateInventory;
        }

        #region IConnectorPin Properties

        public ConnectorPinType ConnectorPinType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string Name
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string SignalDescription
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string SignalName
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        /// <summary>
        /// The keys match the IConnectorPin property names, not the method names. For example,
        /// SetName stores under "SignalName" rather than "Name", and SetDescription stores under
        /// "SignalDescription".
        /// </summary>
        internal void SetConnectorPinType(ConnectorPinType type)
        {
            if (pin != null)
                pin.Update("ConnectorPinType", type);
        }

        internal void SetDescription(string description)
        {
            if (pin != null)
                pin.Update("SignalDescription", description);
        }

        internal void SetName(string name)
        {
            if (pin != null)
                pin.Update("SignalName", name);
        }
    }
}
