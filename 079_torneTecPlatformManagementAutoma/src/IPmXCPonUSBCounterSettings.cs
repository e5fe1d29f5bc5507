/*
 * Exposes a single read-write flag for packet counter validation to COM scripting clients.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBCounterSettings
    {
        /// <summary>
        /// A plain bool, which late-bound clients see as a COM boolean.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPCounterSettingsInternal))]
        bool PacketCounterValidation
        {
            [Description("")]
            get;
            set;
        }
    }
}
