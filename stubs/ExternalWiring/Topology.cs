// Stand-in for the external wiring component of the system configuration (torneTec.HostCoreServer.ExternalWiring), which 053
// creates by type name for a "BDH" application: the wiring between the hardware's connector pins and the devices. The wiring
// itself (its file) is not in this code base: the component holds only the element classes given to it and their blocks
// (see stubs/SystemConfigurationComponents), and knows no wire.
using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfigurationComponents;

namespace torneTec.HostCoreServer.ExternalWiring
{
    /// <summary>The external wiring topology.</summary>
    public class Topology : ConfigurationComponent
    {
        public Topology(ISystemConfiguration systemConfiguration)
            : base(systemConfiguration, ComponentType.ExternalWiring, "External Wiring", BlockType.DevicePortBlock)
        {
        }
    }

    /// <summary>The inspector's node set of the hardware's connector pins (ids of the pins of the hardware channels).</summary>
    [Bucket(BucketType.ConnectorPins)]
    public class ConnectorPinBucket : Bucket
    {
        public ConnectorPinBucket() : base(BucketType.ConnectorPins) { }
    }

    /// <summary>The wires between connector pins and device ports, both ways: the stand-in knows no wire, so nothing is
    /// connected through it.</summary>
    [LinkCondition(BucketType.ConnectorPins, BucketType.DevicePorts, true)]
    [LinkCondition(BucketType.DevicePorts, BucketType.ConnectorPins, false)]
    public class WiringLinkCondition : LinkCondition
    {
        protected override IEnumerable<string> ConnectedIds(string id) { return new string[0]; }
    }
}
