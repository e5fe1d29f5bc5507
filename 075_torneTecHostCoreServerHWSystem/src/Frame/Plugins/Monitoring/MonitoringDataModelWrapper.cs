/*
 * Finds the nearest enclosing "System Monitoring" or "Signal Monitoring" node of a working
 * element, collects that node's children as writable wrappers keyed by name, and derives the
 * channel number from the nearest ancestor named "Channel N". All the work happens in the
 * constructor, and the properties only expose the results. If the node is not found or has a
 * different name, the wrapper stays empty with channel 0.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using System;
    using System.Collections.Generic;

    internal class MonitoringDataModelWrapper
    {
        private readonly uint channelNo;
        private readonly Dictionary<string, DataModelSetWrapper> monitoringPorts;
        private readonly IWorkingNode workingNode;

        /// <summary>
        /// Takes the monitoring node of that name above (or at) the given element; its values are the
        /// monitored ports by name, and its channel is the "Channel N" above it.
        /// </summary>
        internal MonitoringDataModelWrapper(IWorkingNode node, string monitoringName)
        {
            this.monitoringPorts = new Dictionary<string, DataModelSetWrapper>();
            IWorkingNode monitoringNode = GetSystemMonitoringNode(node);
            // The lookup stops at the first ancestor with either monitoring name, so asking for
            // "Signal Monitoring" where the nearest match is "System Monitoring" finds nothing.
            if (monitoringNode != null && monitoringNode.Name == monitoringName)
            {
                this.workingNode = monitoringNode;
                foreach (IWorkingElement port in monitoringNode)
                {
                    // A stored wrapper can be null when Create rejects a child; a later child with
                    // the same name overwrites the earlier entry.
                    this.monitoringPorts[port.Name] = DataModelSetWrapper.Create(port);
                }
            }

            // Passing null makes the channel come from the working node; with no node, the channel
            // is 0.
            this.channelNo = GetMonitoredChannel(null);
        }

        internal uint ChannelNo
        {
            get
            {
                return this.channelNo;
            }
        }

        internal bool IsValid
        {
            get
            {
                return this.workingNode != null || this.monitoringPorts.Count != 0;
            }
        }

        internal IDictionary<string, DataModelSetWrapper> MonitoredSignals
        {
            get
            {
                return this.monitoringPorts;
            }
        }

        internal IWorkingNode WorkingNode
        {
            get
            {
                return this.workingNode;
            }
        }

        private uint GetChannelNo(IConsistentElement element)
        {
            if (element != null)
            {
                if (element.Name.StartsWith("Channel "))
                {
                    // The text after the first space must parse as an unsigned number: "Channel 3"
                    // gives 3, while "Channel x" throws a FormatException.
                    return Convert.ToUInt32(element.Name.Split(new[] { ' ' })[1]);
                }

                return GetChannelNo(element.Parent);
            }

            return 0;
        }

        private uint GetChannelNoForWorking(IWorkingElement element)
        {
            if (element != null)
            {
                if (element.Name.StartsWith("Channel "))
                {
                    return Convert.ToUInt32(element.Name.Split(new[] { ' ' })[1]);
                }

                return GetChannelNoForWorking(element.Parent);
            }

            return 0;
        }

        private uint GetMonitoredChannel(ReadOnlyValue readOnlyValue)
        {
            uint monitoredChannel = 0;
            if (readOnlyValue != null)
            {
                monitoredChannel = GetChannelNo(readOnlyValue);
            }
            else if (this.workingNode != null)
            {
                monitoredChannel = GetChannelNoForWorking(workingNode);
            }

            return monitoredChannel;
        }

        /// <summary>
        /// Walks up through Parent starting at the element itself; returns null past the root, or
        /// when the matching element is not an IWorkingNode.
        /// </summary>
        private IWorkingNode GetSystemMonitoringNode(IWorkingElement element)
        {
            if (element != null)
            {
                if (element.Name == "System Monitoring" || element.Name == "Signal Monitoring")
                {
                    return element as IWorkingNode;
                }

                return GetSystemMonitoringNode(element.Parent);
            }

            return null;
        }
    }
}
