/*
 * Defines the one dispatch interface through which COM clients, such as scripts, reach an
 * XCP-on-USB platform. ComVisible with InterfaceIsIDispatch means clients call members by name
 * through IDispatch rather than through an early-bound vtable. The interface pulls together
 * members from several interfaces, and each member's MethodOriginAttribute names the interface it
 * comes from: settings objects, base connection members, calibration, hot-plug, measurement,
 * memory-segment, variable-description and ECU-information state, and XCP page commands. Every
 * property is get-only at this level, so configuration can change only through the objects these
 * properties return.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBPlatform
    {
        /// <summary>
        /// These five getters hand out settings objects for this transport. With no setter, a
        /// client edits the object it receives and cannot assign a different one.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmXCPonUSBPlatformInternal))]
        IPmXCPonUSBDeviceSelection ECUSelection { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBPlatformInternal))]
        IPmXCPonUSBSettings XCPonUSBSettings { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBPlatformInternal))]
        IPmXCPSettings XCPSettings { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBPlatformInternal))]
        IPmXCPonUSBTransportLayerSettings XCPonUSBTransportLayerSettings { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBPlatformInternal))]
        IPmXCPonUSBGeneralSettings GeneralSettings { [Description("")] get; }

        /// <summary>
        /// This is the only member whose origin is IPmImageSupportingPlatform, and it yields a path
        /// string rather than the file contents.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmImageSupportingPlatform))]
        string ECUImageFullPath { [Description("Gets the path to the ECU image file")] get; }

        /// <summary>
        /// Connect and Disconnect take no arguments and return void, so the call itself reports no
        /// status. An exception thrown inside reaches COM callers as a failed HRESULT.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        [Description("")]
        void Connect();

        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        [Description("")]
        void Disconnect();

        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }

        /// <summary>
        /// CalibrationState and ProposedCalibrationState use two distinct enums that share the
        /// values Stopped = 0 and Started = 1. Comparing them needs a cast, either to int or from
        /// one enum type to the other.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }

        [MethodOriginAttribute(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState
        { [Description("TODO: Add scripting description here.")] get; }

        [MethodOriginAttribute(typeof(IPmHotPlugPlatform))]
        PlugState PlugState { [Description("Returns the platform's plug state")] get; }

        [MethodOriginAttribute(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmMemorySegmentSupportingPlatform))]
        IPmMemorySegments MemorySegments { [Description("")] get; }

        /// <summary>
        /// Both variable-description properties are typed as object. COM clients receive a VARIANT
        /// and .NET callers must cast, because the interface fixes no element type.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }

        /// <summary>
        /// EPK_ECU here, and EPK_Image and EPK_A2L below, are three separate strings from two
        /// origin interfaces. Nothing in this interface compares them.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        string EPK_ECU { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        PageConcept PageConcept { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        IPmXCPSlaveIdentifications SlaveIdentification { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        string TransportLayerVersion { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        IPmXCPSessionStates SessionStates { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        IPmXCPResourceProtectionStates ResourceProtectionStates { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPECUInformationInternal))]
        IPmXCPResources Resources { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmECUInformationBaseInternal))]
        string EPK_Image { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmECUInformationBaseInternal))]
        string EPK_A2L { [Description("")] get; }

        /// <summary>
        /// The five XCP commands from here on take no arguments and return void. Each is tagged
        /// with IPmXCPMethodsInternal as its origin.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmXCPMethodsInternal))]
        [Description("")]
        void ActivateDataPageFreezing();

        [MethodOriginAttribute(typeof(IPmXCPMethodsInternal))]
        [Description("")]
        void PrepareECUForQuickStart();

        [MethodOriginAttribute(typeof(IPmXCPMethodsInternal))]
        [Description("")]
        void ClearQuickStartConfiguration();

        [MethodOriginAttribute(typeof(IPmXCPMethodsInternal))]
        [Description("")]
        void CopyWorkingPageToReferencePage();

        [MethodOriginAttribute(typeof(IPmXCPMethodsInternal))]
        [Description("")]
        void CopyReferencePageToWorkingPage();
    }
}
