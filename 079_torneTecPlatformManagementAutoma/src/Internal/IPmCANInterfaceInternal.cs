/*
 * Describes one CAN interface: identity strings, its vendor, a user identifier and the channels it
 * exposes.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANInterface", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANInterfaceInternal
    {
        string Name { [Description("")] get; }
        string SerialNumber { [Description("")] get; }
        IPmCANInterfaceVendor Vendor { [Description("")] get; }
        /// <summary>
        /// Callers can read this flag before writing UserIdentifier, whose setter is the only
        /// writable member here.
        /// </summary>
        bool FlashUserIdentifierSupported { [Description("")] get; }
        string UserIdentifier { [Description("")] get; set; }
        IPmCANChannels Channels { [Description("")] get; }
    }
}
