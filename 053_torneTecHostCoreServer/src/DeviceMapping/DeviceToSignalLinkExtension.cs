/*
 * Checks a link between a device port and a signal port and adds warnings or errors to the link's
 * composite state. Init must run first: it stores the system configuration and casts its
 * consistency inspector, which CheckWiring uses later. ExtendCheckResults works out which port is
 * on the device side, rejects a signal port with an undefined direction, then runs the direction
 * check and the wiring check in that order. Both checks add their results to the same linkState.
 */
using System.Collections.Generic;

using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.Translation;
using torneTec.HostCoreServer.CoreMessages;

namespace torneTec.HostCoreServer.DeviceMapping
{
    /// <summary>
    /// The attribute names, by assembly-qualified type name, the two port types this extension is
    /// declared for.
    /// </summary>
    [LinkManagerExtension("torneTec.HostCoreServer.DeviceTopology.DevicePort, torneTec.Hcs.DeviceTopology", "torneTec.HostCoreServer.IOFunctionLibrary.SignalPort, torneTec.Hcs.IOFcnLib")]
    public class DeviceToSignalLinkExtension : ICoreLinkManagerExtension
    {
        ISystemConfiguration systemConfig;
        Inspector inspector;


        #region ILinkExtension Members

        public void Init(ISystemConfiguration systemConfig)
        {
            this.systemConfig = systemConfig;
            // The cast throws InvalidCastException if the configuration's inspector is not an
            // Inspector.
            this.inspector = (Inspector)systemConfig.ConsistencyInspector;
        }

        public void ExtendCheckResults(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {
            ICorePort devicePort, signalPort;
            // The outer port counts as the device port only if its main block belongs to the
            // Device component. Otherwise the inner port is treated as the device port, even when
            // neither port is on a device.
            if (outerPort.MainBlock.Component == ComponentType.Device)
            {
                devicePort = outerPort;
                signalPort = innerPort;
            }
            else
            {
                devicePort = innerPort;
                signalPort = outerPort;
            }
            // This throws instead of recording a link state, so linkState is left unchanged
            // because neither check has run yet.
            if (signalPort.Direction == SignalDirection.Undefined)
            {
                throw new SystemConfigurationException("A signal port must not have direction 'Undefined'.");
            }
            CheckPortDirections(devicePort, signalPort, ref linkState);
            CheckWiring(devicePort, signalPort, ref linkState);
        }

        private void CheckPortDirections(ICorePort devicePort, ICorePort signalPort, ref ICoreCompositeLinkState linkState)
        {
            string signalPortName = SystemConfiguration.SystemConfiguration.Translate(signalPort, TranslatableProperty.Description);
            string devicePortName = SystemConfiguration.SystemConfiguration.Translate(devicePort, TranslatableProperty.Description);

            // Device directions with no case here add nothing. Example: a device Outport with a
            // signal OutportInverted gives an Error, with a signal InportPort gives a Warning, and
            // with a signal Outport passes.
            switch (devicePort.Direction)
            {
                // Any signal direction other than InportPort, including Outport, adds a warning.
                case SignalDirection.InportPort:

                    if (signalPort.Direction != SignalDirection.InportPort)
                    {
                        linkState.Combine(
                            LinkState.Warning,
                            new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(devicePortName, signalPortName)));
                    }
                    break;

                // A plain Outport on the signal side is an error, and a matching OutportInverted
                // passes with no message.
                case SignalDirection.OutportInverted:

                    if (signalPort.Direction == SignalDirection.Outport)
                    {
                        linkState.Combine(
                            LinkState.Error,
                            new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(devicePortName, signalPortName)));
                    }
                    else if (signalPort.Direction == SignalDirection.OutportNegated || signalPort.Direction == SignalDirection.Bidirectional
                        || signalPort.Direction == SignalDirection.InportPort)
                    {
                        linkState.Combine(
                           LinkState.Warning,
                           new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(devicePortName, signalPortName)));
                    }
                    break;

                case SignalDirection.Outport:

                    if (signalPort.Direction == SignalDirection.OutportInverted)
                    {
                        linkState.Combine(
                            LinkState.Error,
                            new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(devicePortName, signalPortName)));
                    }
                    else if (signalPort.Direction == SignalDirection.OutportNegated || signalPort.Direction == SignalDirection.Bidirectional
                        || signalPort.Direction == SignalDirection.InportPort)
                    {
                        linkState.Combine(
                            LinkState.Warning,
                            new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(devicePortName, signalPortName)));
                    }
                    break;

                // InportPort, OutportInverted and Outport each add the same warning, while
                // Bidirectional and OutportNegated pass.
                case SignalDirection.OutportNegated:

                    if (signalPort.Direction == SignalDirection.InportPort)
                    {
                        linkState.Combine(
                           LinkState.Warning,
                           new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(devicePortName, signalPortName)));
                    }
                    else if (signalPort.Direction == SignalDirection.OutportInverted || signalPort.Direction == SignalDirection.Outport)
                    {
                        linkState.Combine(
                           LinkState.Warning,
                           new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(devicePortName, signalPortName)));
                    }
                    break;
            }
        }

        private void CheckWiring(ICorePort devicePort, ICorePort signalPort, ref ICoreCompositeLinkState linkState)
        {
            // Wiring is only examined once the inspector reports the signal chain as closed.
            if (inspector.IsSignalChainClosed())
            {
                IBucket bucket = inspector.GetBucket(BucketType.IntraModels);
                // The signal port's id is turned into a node of the Functions bucket so it can be
                // looked up against the IntraModels bucket.
                INode node = inspector.GetBucket(BucketType.Functions).CreateNodeObject(signalPort.GetId());

                // MoveNext returning true means at least one connected node was found. Only then
                // are the device and signal ports checked for external wiring.
                if (inspector.GetConnectedNodes(new List<INode>(new INode[] { node }), bucket, true).GetEnumerator().MoveNext())
                {
                    inspector.CheckExternalWiring(devicePort, signalPort, ref linkState);
                }
            }
        }

        #endregion
    }
}
