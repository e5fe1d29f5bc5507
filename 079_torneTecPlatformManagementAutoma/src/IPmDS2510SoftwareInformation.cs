using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access software information of a platform of type PlatformType.DS2510.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS2510SoftwareInformation
    {
        /// <summary>
        /// Returns the firmware version of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510SoftwareInformationInternal))]
        string FirmwareVersion
        {
            get;
        }

        /// <summary>
        /// Returns the last firmware update date of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510SoftwareInformationInternal))]
        string LastFirmwareUpdate
        {
            // The update date comes back as a string, not a DateTime, so callers must parse it
            // themselves.
            get;
        }

        /// <summary>
        /// Returns the FPGA version of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510SoftwareInformationInternal))]
        string FPGAVersion
        {
            get;
        }

        /// <summary>
        /// Returns the last FPGA update date of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510SoftwareInformationInternal))]
        string LastFPGAUpdate
        {
            // The FPGA update date is also a string, the same as LastFirmwareUpdate.
            get;
        }

        /// <summary>
        /// Returns the FPGA core version of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510SoftwareInformationInternal))]
        string FPGACoreVersion
        {
            // This core version is reported apart from FPGAVersion, so the two can differ.
            get;
        }

        /// <summary>
        /// Returns the BIOS version of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510SoftwareInformationInternal))]
        string BIOSVersion
        {
            // All versions are strings, so comparisons between them are plain text comparisons.
            get;
        }

    }
}
