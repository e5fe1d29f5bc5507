/*
 * Exposes one MABX platform to COM scripting clients as a single late-bound IDispatch interface.
 * It gathers members from several capability groups: MABX settings, memory and board objects, base
 * connection and identity members, calibration and measurement state, flash and flight-recorder
 * upkeep, hot-plug state, inventory, I/O platforms, real-time application control and variable
 * descriptions. Each member carries a MethodOrigin attribute naming the interface its group
 * belongs to. Scripts find members by name at run time, so renaming any member here breaks scripts
 * that call it.
 */
using torneTec.Common.Metadata;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to a MABX platform
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMABXPlatform
    {
        /// <summary>
        /// These three getters hand out child objects for MABX general settings, memory information
        /// and board details. They have no setters, so a script can read these objects but cannot
        /// replace them.
        /// </summary>
        [MethodOrigin(typeof(IPmMABXPlatformInternal))]
        IPmMABXGeneralSettings GeneralSettings
        {
            get;
        }

        [MethodOrigin(typeof(IPmMABXPlatformInternal))]
        IPmMABXMemoryInfo MemoryInfo
        {
            get;
        }

        [MethodOrigin(typeof(IPmMABXPlatformInternal))]
        IPmMABXBoardDetails BoardDetails
        {
            get;
        }

        /// <summary>
        /// Connect and Disconnect take no arguments and return nothing. A script learns the result
        /// by reading ConnectionState afterward, or by a COM error raised from the call when the
        /// implementation throws.
        /// </summary>
        [Description(""), MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();

        [Description(""), MethodOrigin(typeof(IPmBasePlatform))]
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

        /// <summary>
        /// Both calibration states are read-only here; the platform reports them and a script
        /// cannot assign them.
        /// </summary>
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

        /// <summary>
        /// The flash group: clearing takes no arguments, while loading takes the application's full
        /// path as a string.
        /// </summary>
        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void ClearCompleteFlash();

        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void LoadRealTimeApplicationToFlash(string ApplicationFullPath);

        /// <summary>
        /// Four parameterless void operations make up the flight-recorder group, so none of them
        /// reports data back through its return value.
        /// </summary>
        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void ClearFlashApplicationMemory();

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void ClearFlightRecorderMemory();

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void ClearNonvolatileData();

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void UploadFlightRecorderData();

        [MethodOrigin(typeof(IPmHotPlugPlatform))]
        PlugState PlugState
        {
            [Description("Returns the platform's plug state")]
            get;
        }
    
        [MethodOrigin(typeof(IPmInventoryInformationSupportingPlatform))]
        IPmInventoryInformation InventoryInformation
        {
            get;
        }

        [MethodOrigin(typeof(IPmIOPlatformSupportingPlatform))]
        IPmIOPlatforms IOPlatforms
        {
            get;
        }

        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Loads from a path just as LoadRealTimeApplicationToFlash does, but it is a separate
        /// member and "time" is capitalized differently, which matters when calling by exact name.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication
        {
            get;
        }

        /// <summary>
        /// Both variable-description members are typed Object, so they reach scripts as VARIANTs
        /// and their own members are resolved only at run time.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        Object VariableDescriptions
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        Object ActiveVariableDescription
        {
            [Description("")]
            get;
        }
    }
}
