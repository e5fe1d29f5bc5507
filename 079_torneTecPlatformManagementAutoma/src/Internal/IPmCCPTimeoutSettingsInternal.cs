/*
 * Holds two integer timeouts, one for commands and one for BUILD_CHECKSUM; both are readable and
 * writable.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPTimeoutSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPTimeoutSettingsInternal
    {
        int Commands { [Description("")] get; set; }
        int BUILD_CHECKSUM { [Description("")] get; set; }
    }
}
