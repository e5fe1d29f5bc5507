/*
 * Declares the COM dispatch interface named IPmKLineSettings, whose one member is a read-write
 * integer baud rate. No range is declared, so any int can be passed to the setter.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineSettingsInternal
    {
        int BaudRate
        {
            [Description("")]
            get;
            set;
        } // end of Property BaudRate

    } // end of interface IPmKLineSettingsInternal
}
