using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    /// <summary>
    /// Interface to access automation features of a platform of type PlatformType.DS1104.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public partial interface IPmDS1104Platform
    {

        /// <summary>
        /// Returns an IPmDS1104MemoryInfo object providing information about the platform memory.
        /// </summary>
        [MethodOrigin(typeof(IPmDS1104PlatformInternal))]
        IPmDS1104MemoryInfo MemoryInfo
        {
            // The object comes from the internal DS1104 interface named in MethodOrigin; the base
            // platform members further down stay valid when this sub-object is absent.
            get;
        }

        /// <summary>
        /// Returns an IPmDS1104BoardDetails object providing information about the platform's PHS bus details.
        /// </summary>
        [MethodOrigin(typeof(IPmDS1104PlatformInternal))]
        IPmDS1104BoardDetails BoardDetails
        {
            // These details are exposed as a separate object so that PHS bus data can be read
            // without going through the base platform members.
            get;
        }

        /// <summary>
        /// Returns an IPmDS1104GeneralSettings object providing general settings like how to act for online calibration and FTPs.
        /// </summary>
        [MethodOrigin(typeof(IPmDS1104PlatformInternal))]
        IPmDS1104GeneralSettings GeneralSettings
        {
            // The settings object carries the online calibration and FTP choices; writes go
            // through its own setters, not through this property.
            get;
        }

        /// <summary>
        /// Connects to the platform.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();

        /// <summary>
        /// Disconnects from the platform.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Disconnect();

        /// <summary>
        /// Returns the name of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name
        {
            // The empty Description attributes leave scripting help blank; MethodOrigin alone
            // marks which base interface supplies the member.
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the display name of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the connection state of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState
        {
            // Callers should read this before Connect or Disconnect rather than assume the state
            // from an earlier call.
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the capabilities of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the type of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the calibration state of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState
        {
            // The Description text here is a placeholder, so scripting help for this member shows
            // no real description.
            [Description("TODO: Add scripting description here.")]
            get;
        }

        /// <summary>
        /// Returns the proposed calibration state of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState
        {
            // This is read separately from CalibrationState, so the two values can differ at any
            // moment.
            [Description("TODO: Add scripting description here.")]
            get;
        }

        /// <summary>
        /// Clears the complete flash memory of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void ClearCompleteFlash();

        /// <summary>
        /// Loads the specified real-time application to the flash memory of this platform.
        /// </summary>
        /// <param name="ApplicationFullPath">The full path of the real-time application.</param>
        [MethodOrigin(typeof(IPmFlashRealTimeApplicationSupportingPlatform))]
        void LoadRealTimeApplicationToFlash(string ApplicationFullPath);

        /// <summary>
        /// Returns the inventory information of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmInventoryInformationSupportingPlatform))]
        IPmInventoryInformation InventoryInformation
        {
            // This member comes from the inventory-supporting interface, not from the base
            // platform.
            get;
        }

        /// <summary>
        /// Returns the measurement state of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            // The measurement state is read-only here; scripts cannot change it through this
            // property.
            [Description("")]
            get;
        }

        /// <summary>
        /// Loads the specified real-time application.
        /// </summary>
        /// <param name="ApplicationFullPath">The full path of the real-time application.</param>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        /// <summary>
        /// Stops the real-time application.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        /// <summary>
        /// Returns the real-time application of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication
        {
            // Only a read-only accessor is exposed; loading and stopping go through
            // LoadRealtimeApplication and StopRTP.
            get;
        }

        /// <summary>
        /// Returns the variable descriptions of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            // Typed as object so that COM late binding can hand back whatever collection the
            // implementation uses.
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the active variable description of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            // Also typed as object; callers must use late binding to reach its members.
            [Description("")]
            get;
        }

    }
}
