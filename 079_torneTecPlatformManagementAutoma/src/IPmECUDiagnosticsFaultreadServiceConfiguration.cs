/*
 * Entry point for fault-read configuration from COM scripts. It gives access to the full list of
 * fault-read services and to the one that is currently selected.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultreadServiceConfiguration interface
    //
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultreadServiceConfiguration
    {
        /// <summary>
        /// This is a method, not a property, so scripts call it to fetch the selected service
        /// instead of reading a value.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceConfigurationInternal))]
        [Description("")]
        IPmECUDiagnosticsFaultreadService Selected();

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServiceConfigurationInternal))]
        IPmECUDiagnosticsFaultreadServices FaultreadServices { [Description("")] get; }
    }
}
