using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access database files to configure an ECU diagnostics database of a diagnostics platform.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmECUDiagnosticsDatabaseFiles
    {
        /// <summary>
        /// Gets the enumerator object to listing all package instances.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFilesInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an PmECUDiagnosticsDatabaseFile instance.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFilesInternal))]
        IPmECUDiagnosticsDatabaseFile Add();

        /// <summary>
        /// Adds all database files from the specified directory.
        /// </summary>
        /// <param name="directoryName">The directory to add files from.</param>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFilesInternal))]
        void AddFilesFromDirectory(string directoryName);

        /// <summary>
        /// Removes all database files.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFilesInternal))]
        void Remove();

        /// <summary>
        /// Returns the specified PmECUDiagnosticsDatabaseFile instance.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFilesInternal))]
        IPmECUDiagnosticsDatabaseFile Item(object Index);

        /// <summary>
        /// Gets the number of PmECUDiagnosticsDatabaseFile instances within this collection.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFilesInternal))]
        int Count
        {
            // The count matches the entries seen through GetEnumerator and Item.
            [Description("")]
            get;
        }
    }
}
