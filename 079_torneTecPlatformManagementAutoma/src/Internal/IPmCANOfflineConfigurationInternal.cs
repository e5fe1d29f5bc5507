/*
 * Holds a stored CAN channel choice made up of a vendor, a user identifier and a controller index.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANOfflineConfiguration", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANOfflineConfigurationInternal
    {
        IPmCANInterfaceVendor Vendor { [Description("")] get; }
        string UserIdentifier { [Description("")] get; }
        int ControllerIndex { [Description("")] get; }
        /// <summary>
        /// Select is the only member here that changes the two read-only properties, and it takes
        /// both values in one call.
        /// </summary>
        [Description("")]
        void Select(string UserIdentifier, int ControllerIndex);
    }
}
