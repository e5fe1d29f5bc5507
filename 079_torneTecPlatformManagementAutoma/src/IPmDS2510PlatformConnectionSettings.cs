using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access connection settings of a platform of type PlatformType.DS2510.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS2510PlatformConnectionSettings
    {

        /// <summary>
        /// Gets/sets the board name used for platform connection.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformConnectionSettingsInternal))]
        string BoardName
        {
            // The board name, IP address, alias and serial number are all writable here; they form
            // the connection target for later Connect calls.
            get; set;
        }

        /// <summary>
        /// Gets/sets the IP address used for platform connection.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformConnectionSettingsInternal))]
        string IPAddress
        {
            get; set;
        }

        /// <summary>
        /// Gets/sets the user defined alias name used for platform connection.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformConnectionSettingsInternal))]
        string AliasName
        {
            // The alias is user defined, so it does not have to match the board name reported by
            // the board.
            get; set;
        }

        /// <summary>
        /// Gets/sets the serial number used for platform connection.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510PlatformConnectionSettingsInternal))]
        int SerialNumber
        {
            // An int, matching IPmDS2510IdentificationInformation.SerialNumber.
            get; set;
        }

    }
}
