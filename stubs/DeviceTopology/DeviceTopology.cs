// Stand-in for the device topology component of the system configuration (torneTec.Hcs.DeviceTopology), which 053 creates by
// type name for a "BDH" application. Its device catalogue is not in this code base: it holds the devices (element classes)
// given to it and the device blocks made of them, whose ports are DevicePorts (see stubs/SystemConfigurationComponents).
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfigurationComponents;

namespace torneTec.HostCoreServer.DeviceTopology
{
    /// <summary>The device topology: device blocks (BlockType Device) of the devices given to it.</summary>
    public class DeviceTopology : ConfigurationComponent
    {
        public DeviceTopology(ISystemConfiguration systemConfiguration)
            : base(systemConfiguration, ComponentType.DeviceTopology, "Device Topology", BlockType.Device)
        {
        }

        protected override Port CreatePort(Block block, PortDefinition definition) { return new DevicePort(block, definition); }
    }

    /// <summary>A port of a device block; the link manager's device-mapping extensions (053) are registered for it.</summary>
    public class DevicePort : Port
    {
        public DevicePort(Block block, PortDefinition definition) : base(block, definition) { }
    }

    /// <summary>The inspector's node set of the device ports (ids of DevicePorts).</summary>
    [Bucket(BucketType.DevicePorts)]
    public class DevicePortBucket : Bucket
    {
        public DevicePortBucket() : base(BucketType.DevicePorts) { }
    }
}
