using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Board details of a board that is addressed through its port address.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmBoardDetailsWithPortAddress
    {
        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        int PortAddress { get; set; }
    }
}
