using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
    /// <summary>
    /// Builds the tree to children relationship between Ports and Pin.
    /// </summary>
    public class ExternalCableHarnessForest<T> : ForestBase<T>
    {
        /// <summary>
        /// SystemConfiguration object
        /// </summary>
        private ISystemConfiguration m_SystemConfiguration;
        /// <summary>
        /// Direction between Device to HW (Pin to Port)
        /// </summary>
        private bool m_DeviceToHWDirection;
        /// <summary>
        /// Direction between Device to Device (Port to Port)
        /// </summary>
        private bool m_DeviceToDeviceDirection;
        /// <summary>
        /// Direction between HW to Device (Port to Pin)
        /// </summary>
        private bool m_HWToDeviceDirection;
        /// <summary>
        ///  Direction between HW to HW (Pin to Pin)
        /// </summary>
        private bool m_HWToHWDirection;

        /// <summary>
        /// Gets or sets the system configuration corresponding to this forest
        /// </summary>
        public ISystemConfiguration SystemConfiguration
        {
            get { return m_SystemConfiguration; }
            set
            {
                // The handler is detached from the old configuration before the swap, so no
                // replaced configuration keeps this forest alive or keeps raising its change
                // event.
                if (m_SystemConfiguration != null)
                {
                    m_SystemConfiguration.TreesChanged -= CableHarnessChangedEventHandler;
                }
                m_SystemConfiguration = value;
                if (m_SystemConfiguration != null)
                {
                    m_SystemConfiguration.TreesChanged += CableHarnessChangedEventHandler;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Device to HW direction
        /// </summary>
        public bool DeviceToHWDirection
        {
            get { return m_DeviceToHWDirection; }
            set { m_DeviceToHWDirection = value; }
        }
        /// <summary>
        /// Gets or sets the Device to Device direction
        /// </summary>
        public bool DeviceToDeviceDirection
        {
            get { return m_DeviceToDeviceDirection; }
            set { m_DeviceToDeviceDirection = value; }
        }
        /// <summary>
        /// Gets or sets the HW to Device direction
        /// </summary>
        public bool HWToDeviceDirection
        {
            get { return m_HWToDeviceDirection; }
            set { m_HWToDeviceDirection = value; }
        }

        /// <summary>
        /// Gets or sets the HW to HW direction
        /// </summary>
        public bool HWToHWDirection
        {
            get { return m_HWToHWDirection; }
            set { m_HWToHWDirection = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sC">System configuration object</param>
        public ExternalCableHarnessForest(ISystemConfiguration sC)
            : base()
        {
            // The value goes through the property rather than the field so the TreesChanged
            // subscription is made at construction.
            SystemConfiguration = sC;
        }

        /// <summary>
        /// Retrieves children for the node.t
        /// </summary>
        /// <param name="t">Node in the forest.</param>
        /// <returns>Children of the tree item.</returns>
        public override IEnumerable<T> Children(T t)
        {
            //Return empty enumerable if the system configuration is null.
            if (m_SystemConfiguration == null)
            {
                // With no configuration every node is a leaf; Dispose sets it to null, so a
                // disposed forest yields no children.
                return new EmptyEnumerable<T>();
            }
            // Connections of type External Cable Harness is stored as a collection of lists. 
            List<IEnumerable<T>> children = new List<IEnumerable<T>>();
            // Port nodes are expanded only in the device-side directions and pin nodes only in the
            // hardware-side ones; a node can gain children from both blocks only if it is both an
            // IPort and an IPin.
            if (m_DeviceToDeviceDirection || m_DeviceToHWDirection)
            {
                IPort port = t as IPort;
                // If the node type is IPort.
                if (port != null)
                {
                    IEnumerable<IPin> pins;
                    IEnumerable<IPort> ports;
                    // Retrives ports and pins connected to the node. 
                    m_SystemConfiguration.GetDevicePortConnections(port, out pins, out ports);
                    if (m_DeviceToDeviceDirection)
                    {
                        IList<T> allPorts = new List<T>();
                        foreach (IPort p in ports)
                        {
                            // Port-to-port children are wrapped in ToStringWrapper, so a connected
                            // port shows up as a distinct node instead of the same object reached
                            // again, which could loop in the tree.
                            allPorts.Add((T)
                                (object)new ToStringWrapper<T>(((T)
                                (object)p))
                                );
                        }
                        // Each enabled direction adds its own list, so with both flags set the
                        // ports come before the pins.
                        children.Add(allPorts);
                    }
                    if (m_DeviceToHWDirection)
                    {
                        // Pins in the device-to-hardware direction are not wrapped, unlike the
                        // pins in the pin-to-pin branch.
                        children.Add(WrapTypelessEnumerable<T>.Create(pins));
                    }
                }
            }
            if (m_HWToDeviceDirection || m_HWToHWDirection)
            {
                IPin pin = t as IPin;
                // If the node type is IPin
                if (pin != null)
                {
                    IEnumerable<IPin> pins;
                    IEnumerable<IPort> ports;
                    // Retrives ports and pins connected to the node.
                    m_SystemConfiguration.GetConnectorPinConnections(pin, out pins, out ports);
                    if (m_HWToDeviceDirection)
                    {
                        // Ports reached from a pin are added unwrapped, so they keep their
                        // identity as the port objects themselves.
                        children.Add(WrapTypelessEnumerable<T>.Create(ports));
                    }
                    if (m_HWToHWDirection)
                    {
                        IList<T> allPins = new List<T>();
                        foreach (IPin p in pins)
                        {
                            // Pin-to-pin children are wrapped like port-to-port ones, so a pin
                            // connected back to its source appears as a new node and not as a
                            // repeat of the parent.
                            T et = (T)
                                (object)p;
                            allPins.Add((T)
                                (object)new ToStringWrapper<T>(et));
                        }
                        children.Add(allPins);
                    }
                }
            }
            // When no list was added, for example when no flag is set or the node is neither port
            // nor pin, this joins an empty list and gives an empty sequence.
            return JoinEnumerables<T>.Create(children);
        }
        /// <summary>
        /// Event handler for TreesChanged event of Systemconfiguration.
        /// </summary>
        /// <param name="sender">the object that raised the event.</param>
        /// <param name="e">additional event arguments</param>
        private void CableHarnessChangedEventHandler(object sender, EventArgs e)
        {
            // Any tree change in the configuration raises a general change event with no node
            // named, so listeners rebuild the whole forest.
            RaiseEvent(null);
        }
        /// <summary>
        /// Releases the system configuration and the base resources.
        /// </summary>
        public override void Dispose()
        {
            // Setting the property to null unhooks TreesChanged before base cleanup, so a disposed
            // forest gets no further change callbacks.
            SystemConfiguration = null;
            base.Dispose();
        }
    }
}
