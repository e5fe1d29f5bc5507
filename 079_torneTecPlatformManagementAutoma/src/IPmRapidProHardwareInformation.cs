namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the static hardware information of torneTec RapidPRO.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmRapidProHardwareInformation
    {
        /// <summary>
        /// This property provides the state of the RapidPRO.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProHardwareInformationInternal))]
        RapidProState RapidProState { [Description("")] get; }

        /// <summary>
        /// This property provides the EPK of the RapidPRO TPU.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProHardwareInformationInternal))]
        string EPK_RapidPro { [Description("")] get; }

        /// <summary>
        /// This property provides the name of the current network topology.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProHardwareInformationInternal))]
        string TopologyIdentifier { [Description("")] get; }

        /// <summary>
        /// This property provides the name of the current network routing.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProHardwareInformationInternal))]
        string RoutingIdentifier { [Description("")] get; }

        /// <summary>
        /// This property provides the state of the current network routing.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProHardwareInformationInternal))]
        RapidProRoutingState RoutingState { [Description("")] get; }

        /// <summary>
        /// This property provides access to the EPK of the image file that is currently stored in
        /// the ECU's flash memory.
        /// </summary>
        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_Image { [Description("")] get; }

        /// <summary>
        /// This property provides the EPK of the A2L file that is currently used for measurement,
        /// calibration, and diagnosis.
        /// </summary>
        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_A2L { [Description("")] get; }
    }
}
