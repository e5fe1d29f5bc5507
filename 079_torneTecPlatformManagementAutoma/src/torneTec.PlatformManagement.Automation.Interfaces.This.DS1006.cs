/*
 * Exposes one platform of this kind to COM scripting clients as a dispatch-only interface. Its
 * members are copied from several interfaces, each named by MethodOrigin. It offers the same
 * connection, calibration, measurement, flash, real-time application and variable description
 * members as the DS1005 interface, but has no flight recorder members. Memory info, board details
 * and general settings are returned as separate automation objects specific to this platform.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// Dispatch-only binding means clients look members up by name, so member names form the
    /// contract with existing scripts.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1006Platform
    {
        [MethodOrigin(typeof(IPmDS1006PlatformInternal))]
        string NetClient { get; set; }

        [MethodOrigin(typeof(IPmDS1006PlatformInternal))]
        InterfaceConnectionType ConnectionType { get; set; }

        [MethodOrigin(typeof(IPmDS1006PlatformInternal))]
        IPmDS1006MemoryInfo MemoryInfo { get; }

        [MethodOrigin(typeof(IPmDS1006PlatformInternal))]
        IPmDS1006BoardDetails BoardDetails { get; }

        [MethodOrigin(typeof(IPmDS1006PlatformInternal))]
        IPmDS1006GeneralSettings GeneralSettings { get; }

        /// <summary>
        /// Connect and Disconnect take no arguments; ConnectionState below is the read-only
        /// property that reports the result.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();

        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Disconnect();

        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }

        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }

        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }

        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }

        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }

        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }

        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState { [Description("TODO: Add scripting description here.")] get; }

        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void ClearCompleteFlash();

        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void LoadRealTimeApplicationToFlash(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmInventoryInformationSupportingPlatform))]
        IPmInventoryInformation InventoryInformation { get; }

        [MethodOrigin(typeof(IPmIOPlatformSupportingPlatform))]
        IPmIOPlatforms IOPlatforms { get; }

        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }

        /// <summary>
        /// The string is the application's full path. Note the lowercase t here compared with
        /// LoadRealTimeApplicationToFlash.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication { get; }

        /// <summary>
        /// Typed object, so the returned description type is not fixed by this interface and
        /// callers need late binding or a cast.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }

        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }
    }
}
