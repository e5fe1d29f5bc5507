/*
 * Serves as the top-level COM automation interface of an XCP-on-CAN platform. It flattens members
 * from many internal interfaces, each named by a MethodOrigin attribute, into one IDispatch
 * interface for scripting clients. Read-only properties hand out the settings objects for CAN
 * interface selection, CAN, XCP-on-CAN, XCP and general settings. Base members cover Connect,
 * Disconnect, naming, connection state and capabilities, and further groups report calibration,
 * plug and measurement state, memory segments, variable descriptions and ECU information. Every
 * property here is get-only, so a script changes configuration only through the settings objects
 * it gets back, and the closing void methods start page and quick-start operations.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonCANPlatform
    {
        /// <summary>
        /// None of these five settings properties has a setter, so a client cannot swap a settings
        /// object; it can only use the members of the object each property returns.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonCANPlatformInternal))]
        IPmCANInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPonCANPlatformInternal))]
        IPmCANSettings CANSettings
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPonCANPlatformInternal))]
        IPmXCPonCANSettings XCPonCANSettings
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// XCPSettings returns IPmXCPSettings, whose Advanced property leads on to timeouts, time
        /// stamps and the other deeper protocol options.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonCANPlatformInternal))]
        IPmXCPSettings XCPSettings
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPonCANPlatformInternal))]
        IPmXCPonCANGeneralSettings GeneralSettings
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmImageSupportingPlatform))]
        string ECUImageFullPath
        {
            [Description("Gets the path to the ECU image file")]
            get;
        }

        /// <summary>
        /// Connect and Disconnect return nothing. ConnectionState is the member that shows a script
        /// the connection status, and any exception the implementation throws reaches COM callers
        /// as a failed call.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        void Connect();

        [Description("")]
        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        void Disconnect();

        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        string Name
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        ConnectionState ConnectionState
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        Capabilities Capabilities
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmBasePlatform))]
        PlatformType Type
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// CalibrationState and ProposedCalibrationState come from the calibration platform
        /// interface as two separate read-only states, each with its own enum type.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmHotPlugPlatform))]
        PlugState PlugState
        {
            [Description("Returns the platform's plug state")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmMemorySegmentSupportingPlatform))]
        IPmMemorySegments MemorySegments
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// VariableDescriptions and ActiveVariableDescription are typed object, so COM clients
        /// receive a variant and must know which concrete type the implementation returns.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// EPK_ECU, PageConcept, SlaveIdentification, TransportLayerVersion and the three state
        /// collections come from the XCP ECU information interface; EPK_Image and EPK_A2L below
        /// come from the base ECU information interface instead.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        string EPK_ECU
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        PageConcept PageConcept
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// SlaveIdentification returns the IPmXCPSlaveIdentifications collection, which scripts can
        /// walk with for-each or index through Item.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        IPmXCPSlaveIdentifications SlaveIdentification
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        string TransportLayerVersion
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        IPmXCPSessionStates SessionStates
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        IPmXCPResourceProtectionStates ResourceProtectionStates
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmXCPECUInformationInternal))]
        IPmXCPResources Resources
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmECUInformationBaseInternal))]
        string EPK_Image
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(Internal.IPmECUInformationBaseInternal))]
        string EPK_A2L
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// These five methods take no arguments, return nothing and come from
        /// IPmXCPMethodsInternal, so any precondition on calling them is enforced by the
        /// implementation, not by this interface.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPMethodsInternal))]
        void ActivateDataPageFreezing();

        /// <summary>
        /// PrepareECUForQuickStart and ClearQuickStartConfiguration sit beside the QuickStart flag
        /// of IPmXCPSettings, which is reached through XCPSettings.
        /// </summary>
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
