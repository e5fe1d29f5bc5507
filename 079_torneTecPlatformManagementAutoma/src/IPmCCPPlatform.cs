/*
 * Flattens the COM surface of a CCP platform from members tagged with eleven internal interfaces
 * into one dispatch-only list. It covers the CAN and CCP settings objects, the image path, the
 * base platform members, calibration, plug and measurement state, memory segments, variable
 * descriptions, the ECU information also found on IPmCCPECUInformation, and the two IPmCCPMethodes
 * actions. COM interop exports only an interface's own members, so these are redeclared rather
 * than inherited. A member added to one of those smaller interfaces does not appear here until it
 * is declared here too. Every property here is get-only; writable settings are reached through the
 * returned settings objects.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPPlatform interface exposes the following members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPPlatform
    {
        /// <summary>
        /// Same name and type as on IPmCANMonitoringPlatform, but tagged with
        /// IPmCCPPlatformInternal as its origin.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Returns the IPmCANSettings object; the baud rate and bit-timing registers are changed on
        /// that object, not here.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCANSettings CANSettings
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// CCPSettings returns IPmCCPSettings, while GeneralSettings returns IPmCCPGeneralSettings,
        /// which holds the page switching, cross read and online-calibration behavior options.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPSettings CCPSettings
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPGeneralSettings GeneralSettings
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// A get-only path string from the image-supporting origin; this interface has no member
        /// that changes it.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmImageSupportingPlatform))]
        string ECUImageFullPath
        {
            [Description("Gets the path to the ECU image file")]
            get;
        }

        /// <summary>
        /// Connect and Disconnect return nothing, so a script reads the state properties below to
        /// see the platform's condition after calling them.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        void Connect();

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        void Disconnect();

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        string Name
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// ConnectionState, Capabilities and Type are get-only values from the base origin and
        /// share their names with IPmCANMonitoringPlatform.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        torneTec.PlatformManagement.Automation.ConnectionState ConnectionState
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        torneTec.PlatformManagement.Automation.Capabilities Capabilities
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        torneTec.PlatformManagement.Automation.PlatformType Type
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// CalibrationState and ProposedCalibrationState use distinct types,
        /// PlatformCalibrationState and PlatformProposedCalibrationState, so their values are not
        /// interchangeable.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCalibrationPlatform))]
        torneTec.PlatformManagement.Automation.PlatformCalibrationState CalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCalibrationPlatform))]
        torneTec.PlatformManagement.Automation.PlatformProposedCalibrationState ProposedCalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }

        /// <summary>
        /// PlugState comes from a separate hot-plug origin and is exposed as its own property,
        /// apart from ConnectionState.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmHotPlugPlatform))]
        torneTec.PlatformManagement.Automation.PlugState PlugState
        {
            [Description("Returns the platform's plug state")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmMeasurementPlatform))]
        torneTec.PlatformManagement.Automation.MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns an IPmMemorySegments object; the segments are reached through that object's own
        /// members.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmMemorySegmentSupportingPlatform))]
        torneTec.PlatformManagement.Automation.IPmMemorySegments MemorySegments
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Typed as object, so script clients get an untyped VARIANT; ActiveVariableDescription
        /// below is typed the same way.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// From here to EPK_A2L the members repeat IPmCCPECUInformation one for one, with the same
        /// names, types and origin tags, so an edit to either list needs the same edit in the
        /// other.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        string EPK_ECU
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.PageConcept PageConcept
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        string SlaveIdentification
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// These three return further dispatch objects; a script chains property gets to read the
        /// session, protection and resource details.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPSessionStates SessionStates
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPResourceProtectionStates ResourceProtectionStates
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPResources Resources
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// EPK_Image and EPK_A2L come from the base ECU information origin, unlike EPK_ECU above.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmECUInformationBaseInternal))]
        string EPK_Image
        {
            [Description("")]
            get;
        }

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmECUInformationBaseInternal))]
        string EPK_A2L
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Repeats the two parameterless actions of IPmCCPMethodes with the same origin, so script
        /// clients can call them directly on the platform object.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPMethodesInternal))]
        void ActivateDataPageFreezing();

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPMethodesInternal))]
        void PrepareECUForQuickStart();
    }
}
