namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the platform object of a torneTec RapidPROIO (multi-controlled).
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmRapidProIOPlatform
    {
        /// <summary>
        /// This property provides access to the interface selection of the platform. It is not
        /// supported for standard platforms, otherwise it lists all network interfaces of the host
        /// PC to select one for the communication to the platform.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProIOPlatformInternal))]
        IPmMeInterfaceSelection InterfaceSelection { [Description("")] get; }

        /// <summary>
        /// This property provides the current platform's state. It is not supported for
        /// <see cref="IPmStandardPlatform"/>.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProIOPlatformInternal))]
        RapidProIOState IOState { [Description("")] get; }

        /// <summary>
        /// This property provides access to the general settings of the RapidPROIO.
        /// </summary>
        [MethodOrigin(typeof(IPmRapidProIOPlatformInternal))]
        IPmRapidProIOGeneralSettings GeneralSettings { [Description("")] get; }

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


        /// <summary>
        /// This method resets the channel configuration of all enabled IO channels of a RapidPRO
        /// IO platform.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmRapidProIOMethodsInternal))]
        void ResetIOChannels();
    }
}
