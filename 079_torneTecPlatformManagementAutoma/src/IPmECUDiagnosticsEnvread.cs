/*
 * Exposes one environment-read entry to COM automation clients through late-bound IDispatch calls,
 * so scripts reach every member by name. An entry reports its names and whether it is selected. A
 * caller changes the selection by calling Select. Entries are obtained from the plural Envreads
 * collection through Item, enumeration or its Selected method.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsEnvread interface
    //
    /// <summary>
    /// Used to read the measurement environmental conditions.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsEnvread
    {
        /// <summary>
        /// Select is the only member here that changes state; every other member only reads.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        void Select();

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        string DisplayName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        string Description { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        string UniqueName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        string ShortName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        string LongName { [Description("")] get; }

        /// <summary>
        /// This flag has no setter, so a script can only change it by calling Select above.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadInternal))]
        bool Selected { [Description("")] get; }
    }
}
