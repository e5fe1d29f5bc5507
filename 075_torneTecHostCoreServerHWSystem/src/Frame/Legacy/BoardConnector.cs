/*
 * Adapts a connector from the plugin layer to the HWSystem IConnector interface that the frame
 * code works with. The constructor converts the source's RapidProPosition through
 * ModulePositionWrapper.Convert, keeps the source's connector type, and wraps each source pin in a
 * BoardConnectorPin, keeping the source's order. ConnectorType, ModulePosition and Pins then hand
 * back these stored values. State is constant and no field refers back to the source connector.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem.Legacy;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;

    /// <summary>
    /// Wraps a plugin-side connector, copying its position, its connector type and the pins once at
    /// construction. Later changes to the source are not reflected.
    /// </summary>
    internal class BoardConnector : HostCoreServer.HWSystem.IConnector
    {
        #region Member variables

        /// <summary>
        /// This field is readonly, so the converted position stays fixed for the wrapper's
        /// lifetime.
        /// </summary>
        private readonly HostCoreServer.HWSystem.ModulePosition position;

        /// <summary>
        /// Pins returns this list itself, not a copy, so anything a caller adds or removes is seen
        /// by every later caller.
        /// </summary>
        private readonly List<HostCoreServer.HWSystem.IConnectorPin> pins = new List<HostCoreServer.HWSystem.IConnectorPin>();

        /// <summary>
        /// Only the constructor assigns this field, so ConnectorType keeps the value the source had
        /// at construction time.
        /// </summary>
        private ConnectorType type;

        #endregion //Member variables

        #region Constructor
        internal BoardConnector(IConnector connector)
        {
            // The cast requires the source's ModulePosition to be a RapidProPosition; a position
            // of any other type makes the constructor throw InvalidCastException before any pin is
            // wrapped.
            position = ModulePositionWrapper.Convert((RapidProPosition)connector.ModulePosition);

            // The type is the connector's own, as its board's plugin gave it.
            type = connector.ConnectorType;
            // Every source pin is wrapped, even one that is not an IUpdateInventory; that
            // wrapper's setters then do nothing. With no source pins the list stays empty.
            foreach (IConnectorPin pin in connector.Pins)
                pins.Add(new BoardConnectorPin(pin));
        }
        #endregion //Constructor

        #region IConnector members

        public ComponentType Component
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ConnectorType ConnectorType
        {
            get { return type; }
        }

        public uint DSNumber
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public System.Collections.IList ExistingBlocks
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public HostCoreServer.HWSystem.ITopology HWTopology
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public HostCoreServer.HWSystem.ModulePosition ModulePosition
        {
            get { return position; }
        }

        public string Name
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ITreeItem Parent
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IList<HostCoreServer.HWSystem.IConnectorPin> Pins
        {
            get { return pins; }
        }

        public IConsistentNode Properties
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// This is None whatever state the source connector reports.
        /// </summary>
        public ItemState State
        {
            get { return ItemState.None; }
        }

        public System.Collections.ICollection SubTreeItems
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string TreeItemType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool UpdateRequired
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public HostCoreServer.HWSystem.Plugin.IVersionCompare VersionPlugin
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IDiagnosisHelper DiagnoseHelper
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ISignal GetSignal(SignalPosition position)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsBlockCreatable()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

    }
}
