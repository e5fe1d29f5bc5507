/*
 * Exposes one platform of this kind to COM scripting clients through a dispatch-only interface
 * whose members come from the interfaces named in MethodOrigin. It covers connection, calibration
 * and measurement state, inventory information, real-time application loading and stopping, and
 * variable descriptions. Unlike the DS1005 and DS1006 interfaces, it has no flash loading and no
 * IOPlatforms member.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// Dispatch-only, so scripts bind by member name at run time and a rename breaks them silently.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1103Platform
    {
        [MethodOrigin(typeof(IPmDS1103PlatformInternal))]
        string NetClient { get; set; }

        [MethodOrigin(typeof(IPmDS1103PlatformInternal))]
        InterfaceConnectionType ConnectionType { get; set; }

        [MethodOrigin(typeof(IPmDS1103PlatformInternal))]
        IPmDS1103MemoryInfo MemoryInfo { get; }

        [MethodOrigin(typeof(IPmDS1103PlatformInternal))]
        IPmDS1103BoardDetails BoardDetails { get; }

        [MethodOrigin(typeof(IPmDS1103PlatformInternal))]
        IPmDS1103GeneralSettings GeneralSettings { get; }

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

        [MethodOrigin(typeof(IPmInventoryInformationSupportingPlatform))]
        IPmInventoryInformation InventoryInformation { get; }

        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }

        /// <summary>
        /// Takes the application's full path as a string; StopRTP takes no arguments and
        /// RealTimeApplication returns the loaded application object.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication { get; }

        /// <summary>
        /// Both are typed object, so callers must cast or use late binding to reach their members.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }

        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }
    }
}
