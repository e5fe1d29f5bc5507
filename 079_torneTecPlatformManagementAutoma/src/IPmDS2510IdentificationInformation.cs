using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    /// <summary>
    /// Interface to access identification information of a platform of type PlatformType.DS2510.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS2510IdentificationInformation
    {

        /// <summary>
        /// Returns the board type of this DS2510 platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510IdentificationInformationInternal))]
        string BoardType
        {
            // These identification values are reported by the board; the writable values live in
            // the connection settings.
            get;
        }

        /// <summary>
        /// Returns the serial number of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510IdentificationInformationInternal))]
        int SerialNumber
        {
            // Returned as an int, to match the serial number used by the connection settings.
            get;
        }

        /// <summary>
        /// Returns the board name of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510IdentificationInformationInternal))]
        string BoardName
        {
            get;
        }

        /// <summary>
        /// Returns the IP address of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510IdentificationInformationInternal))]
        string IPAddress
        {
            // This is the address the board reports; the connection settings IPAddress is the
            // address used to connect.
            get;
        }

    }
}
