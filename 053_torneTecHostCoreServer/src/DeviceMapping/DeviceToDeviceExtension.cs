/*
 * Adds device-specific checks to the link check for a pair of ports; the attribute names the same
 * DevicePort type for both ends. Init must run first, because it stores the configuration and
 * casts its consistency inspector to Inspector, which the wiring check needs. ExtendCheckResults
 * then runs the direction check and the wiring check in that order. Both checks only add findings
 * to the same composite link state, which is passed by reference.
 */
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.Maestro.Utils;
using torneTec.HostCoreServer.Migration;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.HostCoreServer.Translation;

namespace torneTec.HostCoreServer.DeviceMapping
{
    [LinkManagerExtension("torneTec.HostCoreServer.DeviceTopology.DevicePort, torneTec.Hcs.DeviceTopology", "torneTec.HostCoreServer.DeviceTopology.DevicePort, torneTec.Hcs.DeviceTopology")]
    public class DeviceToDeviceExtension : ICoreLinkManagerExtension

    {
        private ISystemConfiguration systemConfig;

        private Inspector inspector;

        public void Init(ISystemConfiguration systemConfig)
        {
            this.systemConfig = systemConfig;
            // The explicit cast throws InvalidCastException if the configuration's inspector is
            // not an Inspector, so Init fails at once instead of at the first wiring check.
            this.inspector = (Inspector)systemConfig.ConsistencyInspector;
        }

        public void ExtendCheckResults(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {
            this.CheckPortDirections(innerPort, outerPort, ref linkState);
            this.CheckWiring(innerPort, outerPort, ref linkState);
        }



        /// <summary>
        /// Compares the inner port's direction with the outer one's. A matching pair adds nothing;
        /// Input with Input or Output with Output adds ErrorsFound with an error message; any other
        /// mismatch adds Failed with a warning message. For example, inner Input with outer Duplex
        /// is neither Output nor Input, so it ends as Failed.
        /// </summary>
        private void CheckPortDirections(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {
            string innerPortFullName = SystemConfiguration.SystemConfiguration.Translate(innerPort, TranslatableProperty.FullName);
            string outerPortFullName = SystemConfiguration.SystemConfiguration.Translate(outerPort, TranslatableProperty.FullName);
            // If either port has no defined direction, this check returns early and the link gets
            // no direction finding; the translated names computed above go unused in that case.
            if (innerPort.Direction == SignalDirection.Undefined || outerPort.Direction == SignalDirection.Undefined)
            {
                return;
            }
            switch (innerPort.Direction)
            {
                case SignalDirection.Duplex:
                    if (outerPort.Direction != SignalDirection.Duplex)
                    {
                        linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                    }
                    break;
                case SignalDirection.Input:
                    if (outerPort.Direction != SignalDirection.Output)
                    {
                        if (outerPort.Direction == SignalDirection.Input)
                        {
                            linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                        }
                        else
                        {
                            linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                        }
                    }
                    break;
                case SignalDirection.Output:
                    if (outerPort.Direction != SignalDirection.Input)
                    {
                        if (outerPort.Direction == SignalDirection.Output)
                        {
                            linkState.Combine(LinkState.ErrorsFound, new CoreMessageContainer(new DevMappingPortDirectionErrorMsg(innerPortFullName, outerPortFullName)));
                        }
                        else
                        {
                            linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                        }
                    }
                    break;
                // Inner directions not listed in this switch, such as Inherited, add nothing.
                case SignalDirection.Variable:
                    if (outerPort.Direction != SignalDirection.Variable)
                    {
                        linkState.Combine(LinkState.Failed, new CoreMessageContainer(new DevMappingPortDirectionWarningMsg(innerPortFullName, outerPortFullName)));
                    }
                    break;
            }
        }

        private void CheckWiring(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState)
        {
            // External wiring is only checked once the inspector reports the signal chain as
            // closed; before that, this step leaves the link state unchanged.
            if(inspector.IsSignalChainClosed())
            {
                inspector.CheckExternalWiring(innerPort, outerPort, ref linkState);
            }

            
            return;
        }
    }
}
