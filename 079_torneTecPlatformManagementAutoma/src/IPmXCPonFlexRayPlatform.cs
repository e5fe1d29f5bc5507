/*
 * Declares the late-bound COM automation surface of an XCP-on-FlexRay platform, built from
 * read-only getters and parameterless void methods. The members fall into groups: six settings
 * sub-objects, an image path, connect and disconnect, several state enums, memory segments and
 * variable descriptions, ECU information, and five XCP page and quick-start operations. Each
 * member's MethodOrigin attribute names the interface it comes from. Configuration is changed only
 * through the returned sub-objects, because no property here has a setter.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    /// <summary>
    /// ComVisible(true) together with InterfaceIsIDispatch exposes this interface to COM as
    /// dispatch-only, so scripting clients look up every member by name at run time. Renaming or
    /// removing a member therefore breaks existing scripts silently, while C# callers would at
    /// least get a compile error.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayPlatform
    {
        /// <summary>
        /// The settings getters hand out sub-objects rather than values. A caller keeps the
        /// returned object and changes configuration through that object's own setters.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRayPlatformInternal))]
        IPmFlexRayInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayPlatformInternal))]
        IPmFlexRaySettings FlexRaySettings
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayPlatformInternal))]
        IPmXCPonFlexRaySettings XCPonFlexRaySettings
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayPlatformInternal))]
        IPmXCPSettings XCPSettings
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayPlatformInternal))]
        IPmXCPonFlexRayTransportLayerSettings XCPonFlexRayTransportLayerSettings
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayPlatformInternal))]
        IPmXCPonFlexRayGeneralSettings GeneralSettings
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmImageSupportingPlatform))]
        string ECUImageFullPath
        {
            [Description("Gets the path to the ECU image file")]
            get;
        }
        /// <summary>
        /// Connect and Disconnect take no arguments and return nothing, so a script cannot read an
        /// outcome from the call itself.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Disconnect();
        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }
        /// <summary>
        /// ConnectionState, CalibrationState, ProposedCalibrationState, PlugState and
        /// MeasurementState are all enum-typed. Late-bound clients receive each one as its
        /// underlying integer value.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }
        [MethodOrigin(typeof(IPmHotPlugPlatform))]
        PlugState PlugState
        {
            [Description("Returns the platform's plug state")]
            get;
        }
        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmMemorySegmentSupportingPlatform))]
        IPmMemorySegments MemorySegments
        {
            [Description("")]
            get;
        }
        /// <summary>
        /// VariableDescriptions and ActiveVariableDescription are typed as object, so they cross
        /// COM as VARIANTs. A caller gets no static type and must inspect the returned value before
        /// using it.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }
        /// <summary>
        /// The ECU information members mix plain strings with collection-style objects: slave
        /// identifications, session states, resource protection states and resources. The three EPK
        /// strings are split across two origin interfaces: EPK_ECU comes from the XCP one, and
        /// EPK_Image and EPK_A2L come from the base one.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        string EPK_ECU
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        PageConcept PageConcept
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPSlaveIdentifications SlaveIdentification
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        string TransportLayerVersion
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPSessionStates SessionStates
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPResourceProtectionStates ResourceProtectionStates
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
        IPmXCPResources Resources
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_Image
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_A2L
        {
            [Description("")]
            get;
        }
        /// <summary>
        /// The five XCP operations here are parameterless and void, so each acts on the platform's
        /// current state. This interface does not fix an order in which they have to be called.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPMethodsInternal))]
        void ActivateDataPageFreezing();
        [Description("")]
        [MethodOrigin(typeof(IPmXCPMethodsInternal))]
        void PrepareECUForQuickStart();
        [Description("")]
        [MethodOrigin(typeof(IPmXCPMethodsInternal))]
        void ClearQuickStartConfiguration();
        [Description("")]
        [MethodOrigin(typeof(IPmXCPMethodsInternal))]
        void CopyWorkingPageToReferencePage();
        [Description("")]
        [MethodOrigin(typeof(IPmXCPMethodsInternal))]
        void CopyReferencePageToWorkingPage();
    }
}
