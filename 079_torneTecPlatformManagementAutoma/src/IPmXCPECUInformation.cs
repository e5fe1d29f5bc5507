namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the static hardware information of a XCP-bypassing platform.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPECUInformation
    {
        /// <summary>
        /// This property provides the ECU version number. This number is normally used as an ECU identification in XCP.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        string EPK_ECU { [Description("")] get; }

        /// <summary>
        /// This property indicates whether the ECU supports the master-slave concept.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        PageConcept PageConcept { [Description("")] get; }

        /// <summary>
        /// This property provides access to the individual ECU and EPK names.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPSlaveIdentifications SlaveIdentification { [Description("")] get; }

        /// <summary>
        /// This property specifies the XCP transport layer version.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        string TransportLayerVersion { [Description("")] get; }

        /// <summary>
        /// This property provides access to the XCP session status.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPSessionStates SessionStates { [Description("")] get; }

        /// <summary>
        /// This property provides access to the XCP Resource Protection Status data.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPResourceProtectionStates ResourceProtectionStates { [Description("")] get; }

        /// <summary>
        /// This property provides access to the XCP Resource data.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPResources Resources { [Description("")] get; }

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
