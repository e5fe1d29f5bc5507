/*
 * Exposes three read-write integer timeout values, T1, T2 and T7, to COM clients through
 * IDispatch, each tagged with IPmXCPTimeoutSettingsInternal as origin. The interface states no
 * unit or range for them, so any validation rests with the implementing class.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPTimeoutSettings
    {
        [MethodOrigin(typeof(IPmXCPTimeoutSettingsInternal))]
        int T1
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPTimeoutSettingsInternal))]
        int T2
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPTimeoutSettingsInternal))]
        int T7
        {
            [Description("")]
            get;
            set;
        }
    }
}
