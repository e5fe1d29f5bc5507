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
        ConfigurationDesk,

        // Further components the system configuration asks for.
        None,
        Library,
        Functions,
        InputSignalProcessing,
        OutputSignalProcessing,
        TraceBusComponent,
        TargetMachine,
        InterfaceSetup,

        // The names the system configuration and its services use for the components above.
        Model = ModelTopology,
        FunctionLibrary = IOFunctionLib,
        Device = DeviceTopology,
        Wiring = ExternalWiring,
        HardwareResourceAllocation = IOFunctionLib,
        // The consistency inspector's: the signal chain is closed once these two have their topology files.
        PlatformSetupComponent = DeviceTopology, LinkTraceComponent = ExternalWiring,
        // The names the configuration desk's editing layer (054) uses.
        ModelManager = ModelTopology, FunctionManager = IOFunctionLib, Processor = ModelTopology,
        SignalPath = IOFunctionLib, Node = DeviceTopology, Unknown = None,
        // The name the legacy HW-system wrappers (052) use.
        HWOnly = HardwareTopology,
        // The names the configuration desk's XML interpreter (048) uses.
        Module = HardwareTopology, Function = IOFunctionLib,
    }
}
