/*
 * Exposes two read-only string properties of ECU information to COM scripts through IDispatch.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Represents information about an ECU describing its memory layout.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUInformationBase
    {
        /// <summary>
        /// Both properties are get-only, so scripts can read these values but not assign them.
        /// </summary>
        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_Image { [Description("TODO: Add scripting description here.")] get; }

        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_A2L { [Description("TODO: Add scripting description here.")] get; }
    }
}
