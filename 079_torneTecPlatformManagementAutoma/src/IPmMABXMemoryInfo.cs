/*
 * Reports three memory sizes for a board: global RAM, local RAM and FlashEProm. Each is a
 * read-only int, so each value is capped at Int32.MaxValue, and this interface states no unit.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMABXMemoryInfo
    {
        [MethodOrigin(typeof(IPmMABXMemoryInfoInternal))]
        int GlobalRamSize
        {
            get;
        }

        [MethodOrigin(typeof(IPmMABXMemoryInfoInternal))]
        int LocalRamSize
        {
            get;
        }

        [MethodOrigin(typeof(IPmMABXMemoryInfoInternal))]
        int FlashEPromSize
        {
            get;
        }

    }
}
