/*
 * Adds a direction check and a conditional external wiring check to the link check for a pair of
 * ports; the attribute names the SignalPort type for both ends. Init must run first, because it
 * casts the configuration's consistency inspector to Inspector, which the wiring check and its
 * bucket lookups use. ExtendCheckResults throws on undefined directions, then runs the direction
 * check and the wiring check in that order on the same link state. Each finding carries both
 * ports' translated full names.
 */
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.DeviceMapping;
using System.Collections.Generic;
using torneTec.HostCoreServer.Maestro.Utils;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.HostCoreServer.Translation;

namespace torneTec.HostCoreServer.DeviceMapping
{
    [LinkManagerExtension("torneTec.HostCoreServer.IOFunctionLibrary.SignalPort, torneTec.Hcs.IOFcnLib", "torneTec.HostCoreServer.IOFunctionLibrary.SignalPort, torneTec.Hcs.IOFcnLib")]
    public class SignalToSignalExtension: ICoreLinkManagerExtension
    {
        private ISystemConfiguration systemConfig;

        private Inspector inspector;

        public void Init(ISystemConfiguration systemConfig)
        {
            this.systemConfig = systemConfig;
            this.inspector = (Inspector)systemConfig.ConsistencyInspector;
        }

        public void ExtendCheckResults(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {

            // Here an undefined direction stops the whole check. The exception is thrown before
            // anything is combined, so the link state stays as it came in.
            if(innerPort.Direction == SignalDirection.Undefined || outerPort.Direction == SignalDirection.Undefined)
            {
                throw new SystemConfigurationException("A signal port must not have directorn 'undefined'.");
            }

            this.CheckPortDirections(innerPort, outerPort, ref linkState);

            this.CheckWiring(innerPort, outerPort, ref linkState);
        }

        /// <summary>
        /// Each pair ends in one of three outcomes: ErrorsFound with an error message, Failed with
        /// a warning message, or nothing. Duplex may only meet Duplex. Input pairs cleanly only
        /// with Output, and Output only with Input. Variable and Inherited pair cleanly with
        /// Variable or Inherited.
        /// </summary>
        private void CheckPortDirections(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {
            string innerPortFullName = SystemConfiguration.SystemConfiguration.Translate(innerPort, TranslatableProperty.FullName);
            string outerPortFullName = SystemConfiguration.SystemConfiguration.Translate(outerPort, TranslatableProperty.FullName);

            switch(innerPort.Direction)
            {
                // Any outer direction other than Duplex, including Variable and Inherited, makes a
                // Duplex inner port an error, where the device check gives only a warning.
                case SignalDirection.Duplex: // innerPort D
                        if (outerPort.Direction != SignalDirection.Duplex) // outerPort != D
                        {
                            linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                        }
                    break;

                // Example: inner Input with outer Output matches neither branch and adds nothing,
                // while inner Input with outer Inherited adds Failed with a warning.
                case SignalDirection.Input: // innerPort = I
                    if (outerPort.Direction == SignalDirection.Duplex || outerPort.Direction == SignalDirection.Input) // outerPort = D, I
                    {
                        linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                    }
                    else if (outerPort.Direction == SignalDirection.Variable || outerPort.Direction == SignalDirection.Inherited) // outerPort = V, H
                    {
                        linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                    }
                    break;

                case SignalDirection.Output: // innerPort = O
                    if (outerPort.Direction == SignalDirection.Duplex || outerPort.Direction == SignalDirection.Output)  // outerPort = D, O
                    {
                        linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                    }
                    else if (outerPort.Direction == SignalDirection.Variable || outerPort.Direction == SignalDirection.Inherited) // DevMappingPortDirectionWarning
                    {
                        linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                    }
                    break;

                // Variable here and Inherited below follow the same rule: an outer Input or Output
                // gives a warning, Duplex gives an error, and Variable or Inherited gives nothing.
                case SignalDirection.Variable: // innerPort = V
                    if (outerPort.Direction == SignalDirection.Input || outerPort.Direction == SignalDirection.Output) // outerPort = I, O
                    {
                        linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                    }
                    else if (outerPort.Direction == SignalDirection.Duplex)
                    {
                        linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                    }
                    break;

                case SignalDirection.Inherited: // innerPort = H
                    if (outerPort.Direction == SignalDirection.Output || outerPort.Direction == SignalDirection.Input)  // outerPort = O, I
                    {
                        linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                    }
                    else if (outerPort.Direction == SignalDirection.Duplex)
                    {
                        linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                    }
                    break;
            }
        }

        private void CheckWiring(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {
            

            // Wiring is only checked after the inspector reports the signal chain as closed.
            if (this.inspector.IsSignalChainClosed())
            {
                IBucket deviceMapping = this.inspector.GetBucket(BucketType.DeviceMapping);
                // Both port ids are wrapped as nodes of the IOFunctionPort bucket, so the
                // inspector can look up what they reach in the DeviceMapping bucket.
                INode deviceMappingInnerNode = this.inspector.GetBucket(BucketType.IOFunctionPort).CreateNodeObject(innerPort.GetId());
                INode deviceMappingOuterNode = this.inspector.GetBucket(BucketType.IOFunctionPort).CreateNodeObject(outerPort.GetId());

                IEnumerable<INode> device2deviceMappingInnerConnectedNodes = this.inspector.GetConnectedNodes(new List<INode>() { deviceMappingInnerNode }, deviceMapping, true);
                IEnumerable<INode> device2deviceMappingOuterConnectedNodes = this.inspector.GetConnectedNodes(new List<INode>() { deviceMappingOuterNode }, deviceMapping, true);

                // Calling MoveNext on a fresh enumerator only tests for at least one element.
                // External wiring is therefore checked only when both signal ports have a device
                // mapping connection; if either side has none, this step leaves the link state
                // unchanged.
                if (device2deviceMappingInnerConnectedNodes.GetEnumerator().MoveNext() && device2deviceMappingOuterConnectedNodes.GetEnumerator().MoveNext())
                {
                    this.inspector.CheckExternalWiring(innerPort, outerPort, ref linkState);

                }
            }
                        
            return;
        }
    }
}
