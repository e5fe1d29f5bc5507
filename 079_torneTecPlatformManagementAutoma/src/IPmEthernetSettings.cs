using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Gives access to the low-level settings for XCP on Ethernet communication.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmEthernetSettings
    {
        [MethodOrigin(typeof(IPmEthernetSettingsInternal))]
        EthernetProtocol EthernetProtocol { [Description("")] get; set; }
    }
}
