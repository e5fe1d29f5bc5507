namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the platform object of a torneTec RapidPRO.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmRapidProPlatform
    {
        /// <summary>
        /// This property provides access to the interface selection of the platform. It is not
        /// supported for standard platforms, otherwise it lists all network interfaces of the host
        /// PC to select one for the communication to the platform.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProPlatformInternal))]
        IPmMeInterfaceSelection InterfaceSelection { [Description("")] get; }

        /// <summary>
        /// This property provides access to the general settings of the RapidPRO.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProPlatformInternal))]
        IPmRapidProGeneralSettings GeneralSettings { [Description("")] get; }
        /// <summary>
        /// This property provides the path to the ECU image file. The path always is absolute and
        /// contains the Windows format. It is not supported for platforms that have not been
        /// connected yet or offline platforms.
        /// </summary>
        [MethodOrigin(typeof(IPmImageSupportingPlatform))]
        string ECUImageFullPath { [Description("Gets the path to the ECU image file")] get; }

        /// <summary>
        /// This method establishes the network connection and then stores the ActiveApplication.
        /// </summary>
        /// <remarks>
        /// To connect to an xPC target platform, you also need to use the Reboot-method to reboot
        /// the ECU.
        /// </remarks>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();

        /// <summary>
        /// This method closes the network connection that was established via
        /// <see cref="IPmStandardPlatform.Connect"/>.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Disconnect();

        /// <summary>
        /// This property provides the name of the platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }

        /// <summary>
        /// This property provides the platform's display name used in VEOS Console.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }

        /// <summary>
        /// This property provides the current connection state of the platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }

        /// <summary>
        /// This property provides the current platform's capabilities.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }

        /// <summary>
        /// This property provides the platform's <see cref="PlatformType"/>.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }

        /// <summary>
        /// This property provides the current status of the calibration on platform and the
        /// calibration data to flash. It is e.g. provided for <see cref="IPmRapidProPlatform"/> or
        /// still running platforms of <see cref="IPmXCPBypassingPlatform"/>.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }

        /// <summary>
        /// This property provides the proposed calibration status of the platform.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState { [Description("TODO: Add scripting description here.")] get; }

        /// <summary>
        /// This property provides the current state of the ECU's plug state.
        /// </summary>
        [MethodOrigin(typeof(IPmHotPlugPlatform))]
        PlugState PlugState { [Description("Returns the platform's plug state")] get; }

        /// <summary>
        /// This property provides the current measurement state.
        /// </summary>
        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }
        /// <summary>
        /// This property provides access to the collection of memory segments. It is not supported
        /// for standard platforms, RapidIO platforms (MPC5675 and MPC574x), and non-XCP bypassing
        /// platforms (multi-controlled).
        /// </summary>
        [MethodOrigin(typeof(IPmMemorySegmentSupportingPlatform))]
        IPmMemorySegments MemorySegments { [Description("")] get; }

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






        /// <summary>
        /// This property provides information about the collection of variable descriptions.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }

        /// <summary>
        /// This property provides access to the active variable description of the application.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }

    }
}
