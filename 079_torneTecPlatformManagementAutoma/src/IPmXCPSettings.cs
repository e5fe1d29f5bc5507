/*
 * Exposes a platform's XCP settings to COM automation clients as a late-bound IDispatch interface.
 * Three read-only properties hand out further settings objects, and QuickStart is the only value
 * here that a client can both read and write. Every member carries a MethodOrigin attribute that
 * names IPmXCPSettingsInternal.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSettings
    {
        [MethodOrigin(typeof(IPmXCPSettingsInternal))]
        IPmXCPSeedAndKeySettings SeedAndKeySettings
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsInternal))]
        IPmXCPChecksumCalculation ChecksumCalculation
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsInternal))]
        bool QuickStart
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Advanced returns the object that holds the deeper protocol options, such as timeouts,
        /// time stamps and communication modes.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSettingsInternal))]
        IPmXCPSettingsAdvanced Advanced
        {
            [Description("")]
            get;
        }
    }
}
