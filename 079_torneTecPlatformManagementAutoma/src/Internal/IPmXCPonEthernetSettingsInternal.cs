using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Settings specific to the XCP on Ethernet protocol.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonEthernetSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonEthernetSettingsInternal
    {
        /// <summary>
        /// XCP slave IP address
        /// </summary>
        string ECUIPAddress { [Description("")] get; set; }

        /// <summary>
        /// XCP slave Port
        /// </summary>
        int ECUPort { [Description("")] get; set; }
    }
}
