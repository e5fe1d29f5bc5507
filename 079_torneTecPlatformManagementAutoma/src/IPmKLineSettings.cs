/*
 * Exposes K-Line communication settings to COM clients. The baud rate is the only member; it can
 * be read and written as a plain int, and this interface states no range for it.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineSettings
    {
        [MethodOrigin(typeof(IPmKLineSettingsInternal))]
        int BaudRate
        {
            [Description("")]
            get;
            set;
        }

    }
}
