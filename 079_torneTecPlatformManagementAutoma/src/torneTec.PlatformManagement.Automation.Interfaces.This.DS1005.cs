/*
 * Exposes one platform of this kind to COM automation clients as a single flat interface. It
 * gathers members from several interfaces, and each member's MethodOrigin attribute names the
 * interface it comes from. Through this one type, scripts reach connection control, real-time
 * application and flash loading, flight recorder memory, calibration and measurement state, and
 * nested objects for memory, board details and settings. No base interfaces are declared, so a
 * member added to an origin interface appears here only if it is also listed here.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// Because the interface is dispatch-only, scripting callers bind to members by name at run
    /// time. Renaming or removing a member therefore breaks them, even though .NET code still
    /// compiles.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1005Platform
    {
        /// <summary>
        /// NetClient and ConnectionType are the only settable members at this level, and both come
        /// from the platform-specific internal interface rather than the shared base.
        /// </summary>
        [MethodOrigin(typeof(IPmDS1005PlatformInternal))]
        string NetClient { get; set; }

        [MethodOrigin(typeof(IPmDS1005PlatformInternal))]
        InterfaceConnectionType ConnectionType { get; set; }

        /// <summary>
        /// These three properties return nested automation objects typed to this platform, so their
        /// members are reached through a second dispatch call on the returned object.
        /// </summary>
        [MethodOrigin(typeof(IPmDS1005PlatformInternal))]
        IPmDS1005MemoryInfo MemoryInfo { get; }

        [MethodOrigin(typeof(IPmDS1005PlatformInternal))]
        IPmDS1005GeneralSettings GeneralSettings { get; }

        [MethodOrigin(typeof(IPmDS1005PlatformInternal))]
        IPmDS1005BoardDetails BoardDetails { get; }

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

        /// <summary>
        /// Takes the application's full path as a string. It is declared separately from
        /// LoadRealtimeApplication below, whose name has a lowercase t, and scripts must use each
        /// spelling as declared.
        /// </summary>
        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void LoadRealTimeApplicationToFlash(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void ClearFlashApplicationMemory();

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void ClearFlightRecorderMemory();

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void ClearNonvolatileData();

        [MethodOrigin(typeof(IPmFlightRecorderSupportingPlatform))]
        void UploadFlightRecorderData();

        [MethodOrigin(typeof(IPmInventoryInformationSupportingPlatform))]
        IPmInventoryInformation InventoryInformation { get; }

        [MethodOrigin(typeof(IPmIOPlatformSupportingPlatform))]
        IPmIOPlatforms IOPlatforms { get; }

        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication { get; }

        /// <summary>
        /// These two are typed object, so this interface does not fix the concrete type returned;
        /// callers must cast or use late binding.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }

        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }
    }
}
