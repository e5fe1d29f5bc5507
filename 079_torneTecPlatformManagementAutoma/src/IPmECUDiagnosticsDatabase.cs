using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access ECU diagnostics database settings of a diagnostics platform.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmECUDiagnosticsDatabase
    {
        /// <summary>
        /// Updates the database.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseInternal))]
        void Update();

        /// <summary>
        /// Accesses the database files.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseInternal))]
        IPmECUDiagnosticsDatabaseFiles DatabaseFiles
        {
            // The file collection is edited here; Update is then called to apply the changes to
            // the database.
            [Description("")]
            get;
        }

        /// <summary>
        /// Accesses the selected vehicle file.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseInternal))]
        IPmECUDiagnosticsVehicleSelection VehicleSelection
        {
            // The vehicle selection is a separate object from the file list.
            [Description("")]
            get;
        }

        /// <summary>
        /// Gets/sets the database name.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseInternal))]
        string Name
        {
            [Description("")]
            get;
            // The name has a setter, while the file and vehicle objects above are get-only.
            set;
        }

    }
}
