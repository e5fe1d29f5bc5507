/*
 * Declares three read-write int timeouts named T1, T2 and T7, reached through
 * IPmXCPSettingsAdvanced.TimeoutSettings. No unit or range is fixed by this declaration, so
 * callers need the implementation's unit before setting them.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPTimeoutSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPTimeoutSettingsInternal
    {
        int T1
        {
            [Description("")]
            get;
            set;
        }

        int T2
        {
            [Description("")]
            get;
            set;
        }

        int T7
        {
            [Description("")]
            get;
            set;
        }
    }
}
