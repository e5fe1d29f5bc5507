using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access automation features of a platform of type PlatformType.DS2510.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS2510Platform
    {

        /// <summary>
        /// Returns an IPmDS2510PlatformConnectionSettings object providing all board connection specific information.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformInternal))]
        IPmDS2510PlatformConnectionSettings ConnectionSettings
        {
            // These are the values used to reach the board, so they may differ from the
            // Identification values the board reports.
            get;
        }

        /// <summary>
        /// Returns an IPmDS2510IdentificationInformation object providing all board identification information like serial number and board name of the board.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformInternal))]
        IPmDS2510IdentificationInformation Identification
        {
            // Read-only identification, separate from the writable ConnectionSettings.
            get;
        }

        /// <summary>
        /// Returns an IPmDS2510SoftwareInformation object providing all firmware version information.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformInternal))]
        IPmDS2510SoftwareInformation Software
        {
            // All firmware, FPGA and BIOS versions come together through this one object.
            get;
        }

        /// <summary>
        /// Returns an IPmDS2510HardwareInformation object providing all board specific hardware details.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformInternal))]
        IPmDS2510HardwareInformation BoardHardware
        {
            // Hardware details come as a separate object, the same way Software does.
            get;
        }

        /// <summary>
        /// Returns the IPmDS2510GeneralSettings object of this platform specifying its general settings.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformInternal))]
        IPmDS2510GeneralSettings GeneralSettings
        {
            // Start-after-load and observer choices are changed on this object.
            get;
        }

        /// <summary>
        /// Loads the specified real-time application.
        /// </summary>
        /// <param name="ApplicationFullPath">The full path of the real-time application.</param>
        [MethodOrigin(typeof(IPmControllableRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        /// <summary>
        /// Returns the controllable real-time application of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmControllableRealTimeApplicationSupportingPlatform))]
        IPmControllableRealTimeApplication RealTimeApplication
        {
            // Returns the controllable application type; DS1104 and DS230x return
            // IPmRealTimeApplication instead.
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
            // The empty Description attributes leave scripting help blank for these base members.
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
            // Callers should read this before Connect or Disconnect rather than assume the state.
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
            // The Description text is a placeholder, so scripting help for this member is empty.
            [Description("TODO: Add scripting description here.")]
            get;
        }

        /// <summary>
        /// Returns the proposed calibration state of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState
        {
            // This is read separately from CalibrationState, so the two values can differ.
            [Description("TODO: Add scripting description here.")]
            get;
        }

        /// <summary>
        /// Returns the IO platforms of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatformSupportingPlatform))]
        IPmIOPlatforms IOPlatforms
        {
            // The attached IO platforms, such as DS230x or DS4505, are reached through this
            // collection.
            get;
        }

        /// <summary>
        /// Returns the measurement state of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the variable descriptions of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            // Typed as object for COM late binding; callers must use late binding to reach its
            // members.
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the active variable description of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }
    }
}
