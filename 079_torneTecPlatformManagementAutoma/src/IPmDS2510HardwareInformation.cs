using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access board hardware information of a platform of type PlatformType.DS2510.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS2510HardwareInformation
    {
        /// <summary>
        /// Returns the product version of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510HardwareInformationInternal))]
        string ProductVersion
        {
            // All hardware values are read-only; this interface has no setters.
            get;
        }

        /// <summary>
        /// Returns the frequency of this platform in MHz.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510HardwareInformationInternal))]
        double Frequency
        {
            // Given in MHz as a double, so fractional clock rates are kept, for example 1.5 for
            // 1500 kHz.
            get;
        }

        /// <summary>
        /// Returns the CPU type of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510HardwareInformationInternal))]
        string CPU
        {
            get;
        }

        /// <summary>
        /// Returns the RAM size of this platform in MB.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510HardwareInformationInternal))]
        int RAMSize
        {
            // Given in whole MB; for example 2048 means 2 GB.
            get;
        }

        /// <summary>
        /// Returns the flash drive size of this platform in MB.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510HardwareInformationInternal))]
        int FlashDriveSize
        {
            // Also given in whole MB, in the same unit as RAMSize.
            get;
        }


    }
}
