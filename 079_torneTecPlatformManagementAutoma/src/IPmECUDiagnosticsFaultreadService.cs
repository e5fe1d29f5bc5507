/*
 * Exposes one fault-read service to COM scripts and acts as the hub for the fault-handling entries
 * tied to it. Like the other entries, it has names, a read-only selection flag and Select. It also
 * returns three collections: environment reads, single-fault clears and clear-all entries. A
 * script usually selects a service first and then picks entries from these collections.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultreadService interface
    //
    /// <summary>
    /// Used to read faults and their environment.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultreadService
    {
        /// <summary>
        /// Selection is changed only through this method, because Selected is get-only.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        void Select();

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        string DisplayName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        string Description { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        string UniqueName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        string ShortName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        string LongName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        bool Selected { [Description("")] get; }

        /// <summary>
        /// These three properties return the collections whose Item methods yield the
        /// environment-read, single-clear and clear-all entry interfaces.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        IPmECUDiagnosticsEnvreads EnvreadServices { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        IPmECUDiagnosticsFaultclearSingles FaultclearSingleServices { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceInternal))]
        IPmECUDiagnosticsFaultclearAlls FaultclearAllServices { [Description("")] get; }
    }
}
