using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Defines the available system configuration components.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("A14FC2D1-E0C7-4773-9EFD-C7938BC907C7")]
    public enum ComponentType
    {
        /// <summary>The component builds the hardware topology configuration.</summary>
        HardwareTopology = 0,

        /// <summary>The spelling the application frame (024) uses for <see cref="HardwareTopology"/>.</summary>
        Hardware = HardwareTopology,

        /// <summary>The component builds the model topology configuration.</summary>
        ModelTopology,

        /// <summary>The component builds the IOFunctionLib configuration.</summary>
        IOFunctionLib,

        /// <summary>The component builds the device topology configuration.</summary>
        DeviceTopology,

        /// <summary>The component builds the ExternalWiring configuration.</summary>
        ExternalWiring,
        Device = DeviceTopology,
        ConfigurationDesk = ExternalWiring + 1
    }
}
